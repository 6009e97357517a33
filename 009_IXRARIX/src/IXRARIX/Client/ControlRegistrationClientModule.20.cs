/*
 * Declares a client module tagged with a ClientModule attribute that names its own type; its
 * single four-argument command method adds nothing, which leaves its behaviour to
 * ClientModuleBase.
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

namespace IXRARIX.Client
{
    /// <summary>
    /// Представляет модуль клиента для просмотра реестра контрольных карт
    /// </summary>        
    [ClientModule(typeof(ControlRegistrationClientModule))]
    internal class ControlRegistrationClientModule : ClientModuleBase, IClientModule
    {
        /// <summary>
        /// Adds no commands; the collection, business object, context and request type are all left
        /// unused.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
        {
        }
    }
}
