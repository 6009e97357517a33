/*
 * Declares a client module registered by a ClientModule attribute that names its own type; its
 * sole method is empty, so the module supplies no commands and relies entirely on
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
using IXRARIX.Entities.FormAppModels.Dto.Clinic;
using static IXRARIX.Entities.FormAppModels.Dto.Clinic.MobileWorkerClinicEventRequest;

namespace IXRARIX.Client
{
    /// <summary>
    /// Представляет модуль клиента для внешних запросов диспансеризации
    /// </summary>        
    [ClientModule(typeof(DispDirectClientModule))]
    internal class DispDirectClientModule : ClientModuleBase, IClientModule
    {
        /// <summary>
        /// Ignores all four arguments, so no command is added for any request type.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
        {
        }
    } 
}
