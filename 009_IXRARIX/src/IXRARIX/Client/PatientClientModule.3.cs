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
    /// <summary>
    /// Client module for insured persons and their treatment cases. It opens their forms, hides
    /// history navigation and, when the feature is on, adds an admin command that refreshes the
    /// insured-persons monitor.
    /// </summary>
    class PatientClientModule : ClientModuleBase, RaldaVia.Client.IContextCommandProvider
    {


        public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
        {
            // The feature only needs to be present as a key; its value is never read.
            IsPatientMonitorUpdate = features["IsPatientMonitorUpdate"] != null;
            if (IsPatientMonitorUpdate)
            {
                // This assumes the admin service command group already exists in the collection.
                commands["Модуль Администратора/Сервис"].
                    Add(new ClientCommand("Обновить монитор застрахованных", PatientMonitorUpdate));
            }
            PriteTra.Client.Configuration.CommandPlacements.Add(new CommandPlacement("Мониторинг застрахованных", "SetTreeLinks", string.Empty));

            Expression tableExpr = new TableExpression() { TableName = "Мониторинг застрахованных", BusinessTypeName = "IES.PATIENT", Context = Context };
            commands.Add(tableExpr.GetCommand());

        }     
        #region IClientModule Members

        /// <summary>
        /// The null business type on the monitor-update filter lets that command reach
        /// ReceivedProcess, where it is matched by name only.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> result = base.GetProcessKeys();

            result.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.PATIENT"));
            result.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.PATIENT_SLUCH"));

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
                        BusinessObject bo = (BusinessObject)process.Object;

                        IForm form = null;
                        switch (bo.BusinessType.Name)
                        {
                            case "IES.PATIENT":
                                form = new PatientForm();
                                form.ForceReadOnly = true;
                                break;
                            case "IES.PATIENT_SLUCH":
                                // The cast relies on every IES.PATIENT_SLUCH object being a
                                // PatientSluchBo.
                                PatientSluchBo pSluchBo = (PatientSluchBo)bo;
                                // Children must be loaded before the service list is sorted and
                                // filtered, or there is nothing to act on. Services come newest
                                // first, and only those with no SluchUsl_DirId are kept.
                                pSluchBo.LoadChildrenList(new FilterEvaluationContext());
                                pSluchBo.GetChildrenBoList(SluchUslBoList.BusinessType.Name).Sort(SluchUslBoList.BusinessType.DateBegProperty, ListSortDirection.Descending);
                                pSluchBo.GetChildrenBoList(SluchUslBoList.BusinessType.Name).Filter(new EqualFilter(SluchUslBoList.BusinessType.SluchUsl_DirIdProperty, new NullValue()));
                                pSluchBo.BrowseForms();
                                // A case opens its service grid here instead of a form, so form
                                // stays null and no nested open-form process is added.
                                FormHelper.OpenForm(pSluchBo.UslDataGrid, false, Context);

                                break;

                        }

                        if (form != null)
                        {
                            form.Data = bo;
                            process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                        }

                        // Both branches are handled entirely on the client, so the process is kept
                        // from going on to the server.
                        process.SendOnServer = false;
                        break;
                    }
                case string name when name == PatientMonitorUpdate:
                    {
                        Process p = new Process("PatientProcess");
                        // The indication runs with a limit of 100. The message box after Run
                        // appears once Run returns.
                        p.SetIndicationMode(true, true, true, 100, $"Обновление мониторинга застрахованных...");
                        p.Run();
                        MessageBox.Show($"Обновление мониторинга застрахованных завершено", $"Обновление мониторинга застрахованных");

                        process.SendOnServer = false;
                        break;
                    }
            }
        }

        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            // History back and forward panels are removed only for patients and their cases. Other
            // objects keep them.
            if (bo is PatientBo || bo is PatientSluchBo)
            {
                collection.Remove(TablePanels.HistoryBackPanel);
                collection.Remove(TablePanels.HistoryForwardPanel);
            }
        }

        #endregion
    }
}
