/*
 * Registers a client module through a ClientModule attribute that names the class itself; its only
 * member of its own defines no commands, so any further behaviour comes from ClientModuleBase.
 */
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.WinForms.Controls;
using IXRARIX.Entities;
using Newtonsoft.Json;
using RaldaVia.Client.Extensions;
using IXRARIX.Client.Extensions;
using IXRARIX.Client.UserControls.Registry;
using IXRARIX.Entities.FormAppModels.Dto.Clinic;
using static IXRARIX.Entities.FormAppModels.Dto.Clinic.MobileCancerReestrRequest;

namespace IXRARIX.Client
{
    /// <summary>
    /// Представляет модуль клиента для внешних запросов заболеваний онкореестра
    /// </summary>        
    [ClientModule(typeof(CancerReestrClientModule))]
    internal class CancerReestrClientModule : ClientModuleBase, IClientModule
    {
        /// <summary>
        /// The body is empty: none of the four arguments is read, and the collection stays as the
        /// caller passed it.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
        {
        }
    } 
}
