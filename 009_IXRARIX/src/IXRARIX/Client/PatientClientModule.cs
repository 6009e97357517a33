/*
 * Adds the client commands and form handling for the patient-monitoring entities. DefineUICommands
 * adds an optional administrator service command, a command placement and an open-form command for
 * IES.PATIENT. GetProcessDescriptions declares the open-form and update processes that DoProc then
 * handles. In DoProc, a patient gets a read-only PatientForm. A PATIENT_SLUCH is re-sorted and
 * reselected, and its SchetSluch is opened in place of the record itself. The update command runs
 * the "PatientProcess" process and reports when it is done. DefineCommands gives delete and copy
 * group commands to patient entities only.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using AccessModel;
using CommandModel;
using CommandServices;
using CommandTypes;
using EntityModel;
using ModuleContracts;
using OpenFormModel;
using ProcessModel;
using SipModel;
using GEst.Client.Configuration;
using IXRARIX.Entities;

namespace IXRARIX.Client
{
    class PatientClientModule : RaldaVia.Client.ClientModuleBase, IDefinitionCustomUICommandsModule
    {
        public override void DefineUICommands(ClientCommandCollection commands, Hashtable features)
        {
            // The key only has to be present: any non-null value, even false, turns on the update
            // command.
            IsPatientMonitorUpdate = features["IsPatientMonitorUpdate"] != null;

            if (IsPatientMonitorUpdate)
            {
                commands.FindOrCreateUI("Модуль Администратора/Сервис").Add(new ProcessCommand(
                    "Обновить монитор застрахованных", PatientMonitorUpdate));
            }

            CommandPlacements.Add(new GEst.Client.ClientModules.CommandPlacement("Мониторинг застрахованных", "SetTreeLinks", string.Empty));

            OpenFormCommandData c = new OpenFormCommandData();
            c.Caption = "Мониторинг застрахованных";
            c.Form = "IES.PATIENT";
            c.Context = Context;

            commands.Add(CommandDecorator.Decorate(
                ProcessCommand.Create(c)));
        }

        public override List<ProcessDescription> GetProcessDescriptions()
        {
            List<ProcessDescription> descriptions = base.GetProcessDescriptions();

            descriptions.Add(new ProcessDescription("COMMAND_OPEN_FORM", "IES.PATIENT"));
            descriptions.Add(new ProcessDescription("COMMAND_OPEN_FORM", "IES.PATIENT_SLUCH"));
            // Unlike the two form entries, the update process is registered with no entity name.
            descriptions.Add(new ProcessDescription(PatientMonitorUpdate, (string)null));

            return descriptions;
        }

        public override void DoProc(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            if (process.Name == "COMMAND_OPEN_FORM")
            {
                BusinessObject context = process.GetParameter("Context") as BusinessObject;
                // Direct cast, so a process object that is not a BusinessObject throws here.
                BusinessObject entity = (BusinessObject)process.Object;

                GEst.UI.Common.IForm form = null;

                // Any other entity name leaves form null, so no child process is added, but the
                // process is still kept on the client.
                switch (entity.Description.Name)
                {
                    case "IES.PATIENT":
                        form = new PatientForm();
                        form.ForceReadOnly = true;
                        break;
                    case "IES.PATIENT_SLUCH":
                        PATIENT_SLUCH ps = (PATIENT_SLUCH)entity;

                        // Сортировка
                        ps.SetSortingComparer(new Comparer.PatientSlucSortingComparer());

                        // The conditions are cleared and the SchetSluch path is added to the
                        // selection before ReselectAll, so SchetSluch is loaded before it is read
                        // below.
                        ps.GetSipper().SetConditions(Sip.None);

                        ps.GetSipper().AddSelectAttribute(new GEst.Expression.Path(IXRARIX.Entities.PATIENT_SLUCH.sipSchetSluch));
                        ps.ReselectAll();

                        // This opens the related record's form directly, and form stays null, so
                        // no form is created for the PATIENT_SLUCH itself.
                        GEst.Processes.UI.OpenFormProcess.Run(ps.SchetSluch, false, Context);
                        break;
                }

                if (form != null)
                {
                    form.Data = entity;
                    form.SchemaComponent = this;
                    // The form travels in a child process that reuses the same process name.
                    process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                }

                // Open-form requests are completed on the client.
                process.SendOnServer = false;
            }
            else if (process.Name == PatientMonitorUpdate)
            {
                RaldaVia.Common.Process serverProcess = new RaldaVia.Common.Process("PatientProcess");
                // Shows the progress message while the process runs.
                serverProcess.SetIndicationMode(true, true, true, 100, "Обновление мониторинга застрахованных...");
                serverProcess.Run();
                // This message is shown as soon as Run returns.
                MessageBox.Show("Обновление мониторинга застрахованных завершено", "Обновление мониторинга застрахованных");
                process.SendOnServer = false;
            }
        }

        public void DefineCommands(ClientCommandCollection collection, BusinessObject bo, string context, AccessRight requestType)
        {
            // Other entity types get no extra commands.
            if (bo is IXRARIX.Entities.PATIENT || bo is IXRARIX.Entities.PATIENT_SLUCH)
            {
                collection.Add(BusinessObject.GroupCommandDelete);
                collection.Add(BusinessObject.GroupCommandCreateCopy);
            }
        }
    }
}
