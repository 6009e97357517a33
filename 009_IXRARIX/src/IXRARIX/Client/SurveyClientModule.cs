/*
 * Builds the "Анкетирование" menu from the child descriptions of IXRARIX.SURVEY found in server
 * metadata, and opens survey objects in an AutoDataForm. OnDefineProcesses binds COMMAND_OPEN_FORM
 * to IXRARIX.SURVEY. OnProcess answers that process by putting the process object into the form
 * and adding a nested open-form process. IsLoaded lets callers check whether this module is
 * registered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GEst.Client;
using GEst.Client.ClientModules;
using GEst.UI.Common;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.Client;
using IXRARIX.Entities;

namespace IXRARIX.Client
{
    internal class SurveyClientModule : ClientModuleBase, IObjectCommandsProvider
    {
        /// <summary>
        /// Checks the module processor for the identity ("IXRARIX", "SurveyClientModule"). The
        /// result depends on that registration, not on this instance.
        /// </summary>
        public static bool IsLoaded()
        {
            return ClientModulesProcessor.IsModuleLoaded(new Identity("IXRARIX", "SurveyClientModule"));
        }

        public override void DefineCommands(CommandSchemaCollection commands, Hashtable features)
        {
            // Each command built below is appended to the "Анкетирование" entry taken from the
            // collection.
            var menu = commands["Анкетирование"];
            var xCDscrSurvey = XBusinessObject.GetDescription("IXRARIX.SURVEY");
            // The survey menu gets items only when metadata lists child descriptions of
            // IXRARIX.SURVEY. Each child becomes one command, named after it and using its
            // description as the tooltip.
            if (AppServerConnector.Instance.Metadata.GetChildDescriptions(xCDscrSurvey).Count() > 0)
            {
                // Metadata is queried a second time here. Each child's XCommand is registered with
                // CommandFactory and wrapped as a plugin before it is added to the menu.
                foreach (XComponentDescription description in AppServerConnector.Instance.Metadata.GetChildDescriptions(xCDscrSurvey))
                {
                    var formCommand = new XCommand();
                    formCommand.ToolTip = description.Description;
                    formCommand.Name = description.Name;
                    menu.Add(PluginFactory.Create(CommandFactory.Register(formCommand)));
                }
            }
        }

        public override List<XProcessBinding> OnDefineProcesses()
        {
            var processes = base.OnDefineProcesses();
            processes.Add(new XProcessBinding("COMMAND_OPEN_FORM", "IXRARIX.SURVEY"));
            return processes;
        }

        public override void OnProcess(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            if (process.Name == "COMMAND_OPEN_FORM")
            {
                var context = process.GetParameter("Context");

                var processTarget = process.Object;

                // A process object that is not an XBusinessObject makes this cast throw
                // InvalidCastException, while a null object passes through as null form data.
                var processObject = (XBusinessObject)processTarget;
                IForm form = null;

                // Every survey object opens in the same AutoDataForm type, which gets the object
                // as its data and this module as its schema component.
                form = new AutoDataForm();
                form.Data = processObject;
                form.SchemaComponent = this;
                process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                // The nested process carries the form, and SendOnServer = false keeps the
                // open-form request off the server.
                process.SendOnServer = false;
            }
        }

        public void DefineCommands(CommandSchemaCollection collection, XBusinessObject bo, string context, ObjectCommandRequestTypeEnum requestType)
        {
        }
    }
}
