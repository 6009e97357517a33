/*
 * Declares ten internal client modules that derive from ClientModuleBase and implement
 * IClientModule, but none of them adds behaviour of its own. Six of them define an empty public
 * BuildContextCommands, so the passed collection is left untouched. The other four override
 * InitializeModule with an empty body that does not call the base, so the base initialization is
 * skipped for those modules.
 */
using Client.Classes.Modules.GridView;
using CommonComponents;
using EntityHelpers;
using IEMK.UI.Classes;
using IXRARIX.Client.Client.Events;
using IXRARIX.Client.Components.CoreUI.Common;
using IES.Interfaces;
using IXRARIX.Client.Desktop;
using IES.Surveys.Client;
using System.Collections;
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Commands;
using RaldaVia.Entities.EntityBase;
using RaldaVia.Expressions;
using RaldaVia.Lookup;
using RaldaVia.SDProcessing;
using RaldaVia;
using RaldaVia.Client.Common;
using RaldaVia.Entities;
using IES.Components.CoreUI.PasportLPUEditors.PersonnelEditors;

namespace IXRARIX.Client
{
    internal class CrutchClientModule : ClientModuleBase, IClientModule
    {
        /// <summary>
        /// Adds nothing to collection and ignores bo, context and requestType, so a command list
        /// built through this module gets no entries from it.
        /// </summary>
        public void BuildContextCommands(CommandCollection collection, BusinessObject bo,
                                        string context, RequestType requestType)
        {
        }
    }

    internal class DispDirectClientModule : ClientModuleBase, IClientModule
    {
        public void BuildContextCommands(CommandCollection collection, BusinessObject bo,
                                        string context, RequestType requestType)
        {
        }
    }

    internal class CancerReestrClientModule : ClientModuleBase, IClientModule
    {
        public void BuildContextCommands(CommandCollection collection, BusinessObject bo,
                                        string context, RequestType requestType)
        {
        }
    }

    internal class DnListClientModule : ClientModuleBase, IClientModule
    {
        public void BuildContextCommands(CommandCollection collection, BusinessObject bo,
                                        string context, RequestType requestType)
        {
        }
    }

    internal class ViewForForeignSMOClientModule : ClientModuleBase, IClientModule
    {
        /// <summary>
        /// This override omits base.InitializeModule, so whatever ClientModuleBase does with
        /// commands and features does not run for this module.
        /// </summary>
        public override void InitializeModule(CommandCollection commands, Hashtable features)
        {
        }
    }

    internal class ControlRegistrationClientModule : ClientModuleBase, IClientModule
    {
        /// <summary>
        /// This one is also empty, and none of its parameters is read.
        /// </summary>
        public void BuildContextCommands(CommandCollection collection, BusinessObject bo,
                                        string context, RequestType requestType)
        {
        }
    }


    internal class SurveyClientModule : ClientModuleBase, IClientModule
    {
        public void BuildContextCommands(CommandCollection collection, BusinessObject bo,
                                        string context, RequestType requestType)
        {
        }
    }

    internal class EconomistCashieringClientModule : ClientModuleBase, IClientModule
    {
        /// <summary>
        /// This is the same empty override as the one above, and commands and features are not
        /// modified here.
        /// </summary>
        public override void InitializeModule(CommandCollection commands, Hashtable features)
        {
        }
    }

    internal class VCRSClientModule : ClientModuleBase, IClientModule
    {
        public override void InitializeModule(CommandCollection commands, Hashtable features)
        {
        }
    }

    internal class IEMKClientModule : ClientModuleBase, IClientModule
    {
        /// <summary>
        /// Like the other InitializeModule overrides, this one adds nothing to commands during
        /// initialization.
        /// </summary>
        public override void InitializeModule(CommandCollection commands, Hashtable features)
        {
        }
    }
}
