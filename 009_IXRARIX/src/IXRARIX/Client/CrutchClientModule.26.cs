/*
 * Defines a client module whose ClientModule attribute points at the class itself; its one method
 * adds nothing, so everything else it does comes from ClientModuleBase.
 */
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.WinForms.Controls;
using IXRARIX.Entities;
using System.Linq.Expressions;
using RaldaVia.Expressions;
using System.Xml.Serialization;
using IXRARIX.Entities.FormAppModels;
using STUTablet.Add_ins;
using IXRARIX.Client.Extensions;
using RaldaVia.Client.Extensions;
using IXRARIX.Entities.FormAppModels.Dto;
using IXRARIX.Entities.Nsi;
using RaldaVia.SDProcessing;
using RaldaVia.SDProcessing.Implementations;
using IXRARIX.Entities.FormAppModels.Dto.Clinic;
using IXRARIX.Entities.FormAppModels.Models;
using IXRARIX.Client.UserControls.Registry;
using IXRARIX.Entities.FormAppModels.Responses;
using Newtonsoft.Json;

namespace IXRARIX.Client
{
    /// <summary>
    /// No access modifier is written, so the class is internal by C# default, the same visibility
    /// the other modules here declare explicitly.
    /// </summary>
    [ClientModule(typeof(CrutchClientModule))]
    class CrutchClientModule : ClientModuleBase, IClientModule
    {
        /// <summary>
        /// The body is empty: the command collection is left unchanged whatever business object,
        /// context or request type is passed.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
        {
        }
    }
}
