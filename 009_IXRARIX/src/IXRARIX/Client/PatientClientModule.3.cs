/*
 * Registers a read-only monitoring list command and, when the features table has an
 * IsPatientMonitorUpdate entry, an extra service command, then handles the processes those
 * commands raise. GetProcessKeys declares the process name and data name pairs this module
 * answers, and Prepare acts on them by opening a patient in a read-only form, by redirecting a
 * case to its linked invoice case, or by running a separate refresh process. DefineCommands hides
 * the history navigation panels for patient and case objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.Client;

namespace IXRARIX.Client
{
    class PatientClientModule : ClientModuleBase, RaldaVia.Client.IContextCommandProvider
    {
        /// <summary>
        /// One constant serves as the custom command's process name, as the process key and as the
        /// Prepare case label, so the three always match.
        /// </summary>
        const string PatientMonitorUpdate = "PatientMonitorUpdate";
        bool IsPatientMonitorUpdate;

        public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
        {
            // The Hashtable indexer gives null for a missing key, so any stored value enables the
            // feature, even false.
            IsPatientMonitorUpdate = features["IsPatientMonitorUpdate"] != null;
            if (IsPatientMonitorUpdate)
            {
                commands["Модуль Администратора/Сервис"].
                    Add(new CustomCommand("Обновить монитор застрахованных", PatientMonitorUpdate));
            }
            // This placement is added whether or not the feature flag is set.
            GEst.Client.Configuration.CommandPlacements.Add(new GEst.Client.ClientModules.CommandPlacement("Мониторинг застрахованных", "SetTreeLinks", string.Empty));

            var tableExpr = new OpenListCommand("Мониторинг застрахованных", "IES.PATIENT");
            commands.Add(tableExpr);

        }     
        #region IClientModule Members

        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> result = base.GetProcessKeys();

            result.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.PATIENT"));
            result.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.PATIENT_SLUCH"));

            // The update key is declared even when the flag is off and no service command was
            // added.
            result.Add(new ProcessKey(PatientMonitorUpdate, (string)null));

            return result;
        }

        public override void Prepare(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                case "COMMAND_OPEN_FORM":
                    {
                        Hashtable context = process.GetParameter("Context") as Hashtable;
                        // The cast throws InvalidCastException if the process object is not a
                        // BaseObject.
                        GEst.Common.BaseObject bo = (GEst.Common.BaseObject)process.Object;

                        RaldaViaDataForm form = null;
                        switch (bo.DataName)
                        {
                            case "IES.PATIENT":
                                form = new PatientForm();
                                form.ForceReadOnly = true;
                                break;
                            case "IES.PATIENT_SLUCH":
                                // The cast relies on every IES.PATIENT_SLUCH object being a
                                // PATIENT_SLUCH.
                                IXRARIX.Entities.PATIENT_SLUCH pSluchBo = (IXRARIX.Entities.PATIENT_SLUCH)bo;
                                // The case's invoice case is loaded with it (as its copy
                                // PatientClientModule.cs does) and opens in its place.
                                pSluchBo.FetchAttributes.Add(new GEst.Expression.Path(IXRARIX.Entities.PATIENT_SLUCH.sipSchetSluch));
                                pSluchBo.Fetch(true);
                                // A case opens its invoice case instead of a form of its own, so
                                // form stays null.
                                process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", pSluchBo.SchetSluch));

                                break;

                        }

                        // Data names other than the two handled leave form null, so no follow-up
                        // process is queued, but the process is still kept off the server below.
                        if (form != null)
                        {
                            form.Data = bo;
                            process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                        }

                        // Keeps the handled process on the client.
                        process.SendOnServer = false;
                        break;
                    }
                // Matches the process raised by the service command registered in
                // InitializeModule.
                case string name when name == PatientMonitorUpdate:
                    {
                        RaldaVia.Common.Process p = new RaldaVia.Common.Process("PatientProcess");
                        p.SetIndicationMode(true, true, true, 100, $"Обновление мониторинга застрахованных...");
                        p.Run();
                        // This runs only after Run returns; if Run throws, the exception leaves
                        // Prepare and no message is shown.
                        System.Windows.Forms.MessageBox.Show($"Обновление мониторинга застрахованных завершено", $"Обновление мониторинга застрахованных");

                        process.SendOnServer = false;
                        break;
                    }
            }
        }

        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            // For any other object type, both history panels stay in the collection.
            if (bo is IXRARIX.Entities.PATIENT || bo is IXRARIX.Entities.PATIENT_SLUCH)
            {
                collection.RemoveByName(TablePanels.HistoryBackPanel);
                collection.RemoveByName(TablePanels.HistoryForwardPanel);
            }
        }

        #endregion
    }
}
