/*
 * Declares a client module, registered through a ClientModule attribute that names itself, whose
 * one method adds no commands.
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
using RaldaVia.Entities.Extensions;

namespace IXRARIX.Client
{
    [ClientModule(typeof(SurveyClientModule))]
    internal class SurveyClientModule : ClientModuleBase, IClientModule
    {
        /// <summary>
        /// The body is empty: the collection, business object, context and request type are never
        /// read.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
        {
	    }
    } 
}
