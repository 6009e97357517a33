/*
 * Adds an open-list command for each entity description derived from IES.SURVEY to a named command
 * group, and opens survey forms on the client. Prepare answers a form-opening request by building
 * an AutoDataForm bound to the survey and queueing it as a nested process. IsLoaded lets other
 * code test whether this module is active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;

namespace IXRARIX.Client
{
    class SurveyClientModule : RaldaVia.Client.ClientModuleBase
    {
        /// <summary>
        /// Load state is checked by the component key IES / SurveyClientModule, not by type, so it
        /// is true only when the module is registered under that key.
        /// </summary>
        public static bool IsLoaded()
        {
            return GEst.Client.ClientModules.ClientModulesProcessor.IsModuleLoaded(
                new RaldaVia.Common.ComponentKey("IES", "SurveyClientModule"));
        }

        public override void InitializeModule(RaldaVia.Commands.Commands commands, System.Collections.Hashtable features)
        {
            var report2 = commands["Анкетирование"];
            GEst.Description.IObjectDescription rep = GEst.Common.BaseObject.GetObjectDescription("IES.SURVEY");
            // With no derived descriptions nothing is added, and the command group keeps only what
            // it already held.
            if (GEst.Description.ObjectDescriptionHelper.CurrentSet.DerivedDescriptions[rep].Count() > 0)
            {
                foreach (GEst.Description.IObjectDescription r in GEst.Description.ObjectDescriptionHelper.CurrentSet.DerivedDescriptions[rep])
                {
                    // The entity's name is the command's list and its caption the title.
                    report2.Add(new RaldaVia.Client.OpenListCommand(r.Caption ?? r.Name, r.Name));
                }
            }
        }
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> list = base.GetProcessKeys();
            // Registering COMMAND_OPEN_FORM for IXRARIX.SURVEY routes that request to
            // ProcessClientAction in this module.
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SURVEY"));
            return list;
        }
        public override void Prepare(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            if (process.Name == "COMMAND_OPEN_FORM")
            {
                var context = process.GetParameter("Context");
                // The cast assumes the process object is a SURVEY. Any other object type
                // throws InvalidCastException.
                var bo = (IXRARIX.Entities.SURVEY)process.Object;

                // The survey is bound to a generic AutoDataForm, which is carried by a nested
                // COMMAND_OPEN_FORM process; SendOnServer is cleared so the request is handled on
                // the client.
                RaldaVia.Client.AutoDataForm form = new RaldaVia.Client.AutoDataForm();
                form.Data = bo;
                process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                process.SendOnServer = false;
            }
        }

        /// <summary>
        /// No context commands are defined for surveys, so the collection is left as it was passed
        /// in.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
        }
    }
}
