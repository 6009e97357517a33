/*
 * Declares a client module tied by its ClientModule attribute to its own type; it adds no commands
 * beyond what ClientModuleBase provides.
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
    /// Passes typeof of its own class to the attribute, as each client module declared alongside it
    /// does.
    /// </summary>
    [ClientModule(typeof(DnListClientModule))]
    internal class DnListClientModule : ClientModuleBase, IClientModule
    {
        /// <summary>
        /// Adds nothing; all arguments are ignored.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
        {
        }
    } 
}
