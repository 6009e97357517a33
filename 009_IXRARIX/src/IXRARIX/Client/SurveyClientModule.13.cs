using System;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;

namespace IXRARIX.Client
{
    /// <summary>
    /// Client module for the survey menu. It registers the survey report form and opens the
    /// selected report in a generated data form.
    /// </summary>
    class SurveyClientModule : RaldaVia.Client.ClientModuleBase
    {
        public static bool IsLoaded()
        {
            return PriteTra.Client.ClientModules.ClientModulesProcessor.IsModuleLoaded(
                new RaldaVia.Client.ClientModuleBase.ModuleDescriptor("IES", "SurveyClientModule"));
        }

        public override void InitializeModule(RaldaVia.Commands.Commands commands, System.Collections.Hashtable features)
        {
            var report2 = commands.AddContextCommand("Анкетирование");
            IXRARIX.Vspo.VspoReport rep = IXRARIX.Vspo.VspoReport.FindOneByReportName("IES.SURVEY");
            // The report list query runs once here for the emptiness check and again in the loop
            // below. When nothing is linked to the survey report, no survey submenu entries are
            // created.
            if (IXRARIX.Vspo.ContextHelper.Profile<IXRARIX.Vspo.VPTable>().SelectOneObject().RelationProperty<IXRARIX.Vspo.VspoReport>(c => c.Report, rep).SelectObjects().Count() > 0)
            {
                foreach (IXRARIX.Vspo.VspoReport r in IXRARIX.Vspo.ContextHelper.Profile<IXRARIX.Vspo.VPTable>().SelectOneObject().RelationProperty<IXRARIX.Vspo.VspoReport>(c => c.Report, rep).SelectObjects())
                {
                    PriteTra.Client.ContextCommand r1 = new PriteTra.Client.ContextCommand();
                    // The form name goes in ActionName and the title in ActionParam, and the
                    // factory reads both back when it builds the command.
                    r1.ActionName = r.ReportFormName;
                    r1.ActionParam = r.ReportTitle;
                    report2.Add(PriteTra.Client.ContextHelper.Profile<PriteTra.UI.Common.ContextCommandsFactory>().SelectOneObject().CreateContextCommand("Анкетирование", CommandSurvey, r1));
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
                // The cast assumes the process object is a VspoReport. Any other object type
                // throws InvalidCastException.
                var bo = (IXRARIX.Vspo.VspoReport)process.Object;

                RaldaVia.Client.AutoDataForm form = new RaldaVia.Client.AutoDataForm();
                form.Data = bo;
                process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                // The form is opened on the client, so the request is kept from going to the
                // server.
                process.SendOnServer = false;
            }
        }

        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
        }
    }
}
