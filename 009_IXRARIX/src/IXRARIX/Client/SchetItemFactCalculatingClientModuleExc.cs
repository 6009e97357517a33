/*
 * Adds pricing/planning menu entries for actual-indicator calculation and volume control, and
 * handles the requests those entries and bills raise. "SchetItemFactCalculating" gathers bill ids
 * into a list kept on the head process. Only the first such call under a head process builds the
 * list and starts the mass recalculation; later calls see the list and return. That recalculation
 * runs only when FactCalcSettingHolder yields a closed setting. RequestOpenForm prepares
 * FACT_CALC_SETTING and PLAN_CUT_DICTIONARY objects and opens their forms. Execute controls when
 * the recalculation command is offered and hides delete for fact items in one context.
 * IsMonthPeriodType asks the server configuration process for a boolean.
 */
using RaldaVia.Common;
using RaldaVia.Client;
using GEst.Client.ClientModules;
using System.Collections;
using IXRARIX.Entities;
using RaldaVia.SDProcessing;
using IXRARIX.Processes;
using IXRARIX.Processes.PlanFact;
using GEst.Client;
using RaldaVia.Entities;
using System;
using GEst.UI.Common;
using System.Collections.Generic;
using RaldaVia.WinForms.Controls;
using System.Collections.ObjectModel;
using GEst.UI.Common.Commands;

namespace IXRARIX.Client
{
    partial class SchetItemFactCalculatingClientModule : ClientModuleBase, IClientModule
    {
        public override void CreateMenuCommands(Collection<MenuCommand> commands, Hashtable features)
        {
            var commandGroup = commands["Ценообразование/Планирование"];

            // Both entries refresh data on every page, not only the current one, since
            // NeedToRefreshOnlyForCurrentPage is false.
            var menuCommand = new MenuCommand();
            menuCommand.Name = "Расчёт фактических показателей";
            menuCommand.BoType = FACT_CALC_SETTING.entityName;
            menuCommand.NeedToRefresh = true;
            menuCommand.NeedToRefreshOnlyForCurrentPage = false;
            commandGroup.Add(MenuCommand.Create(menuCommand));

            menuCommand = new MenuCommand();
            menuCommand.Name = "Контроль объемов";
            menuCommand.BoType = PLAN_CUT_DICTIONARY.entityName;
            menuCommand.NeedToRefresh = true;
            menuCommand.NeedToRefreshOnlyForCurrentPage = false;
            commandGroup.Add(MenuCommand.Create(menuCommand));


        }

        public static bool IsLoaded()
        {
            return ClientModulesProcessor.IsModuleLoaded(new Reference("IES", "SchetItemFactCalculatingClientModule"));
        }


        public override List<ClientRequest> ClientRequests
        {
            get
            {
                return (base.ClientRequests)
                .Add(new ClientRequest("SchetItemFactCalculating"))
                .Add(new ClientRequest(VCProcessCommand.RequestOpenForm, FACT_CALC_SETTING.entityName))
                    .Add(VCProcessCommand.RequestOpenForm, PLAN_CUT_DICTIONARY.entityName)
                ;
            }
        }

        public override void ProcessClientCommand(Process process, ProcessOutput processOutput)
        {
            #region calc
            // item stays null when process.Object is not a BusinessObject; the recalculation
            // branch reads process.Object directly instead.
            BusinessObject item = null;
            if (process.Object is BusinessObject)
            {
                item = (BusinessObject)process.Object;
            }

            string processName = process.Name;

            switch (processName)
            {
                case ("SchetItemFactCalculating"):
                    process.SendOnServer = false;

                    // A list already on the head process means the ids were gathered by an earlier
                    // call under the same head process, so this call returns without starting
                    // another run.
                    var itemFactCalculating = process.GetHeadProcess().GetParameterValue("ItemFactCalculating") as List<Guid>;
                    if (itemFactCalculating != null)
                        return;
                    itemFactCalculating = new List<Guid>();
                    // The list is stored before it is filled; because the head process holds the
                    // same reference, ids added below are visible through it.
                    process.GetHeadProcess().SetParameterValue("ItemFactCalculating", itemFactCalculating);
                    // Under a GROUP parent every sibling's BusinessObject id is collected,
                    // skipping siblings without one. For example, three grouped bills give three
                    // ids and one mass process. Otherwise only this process's own object id is
                    // used.
                    if (process.ParentProcess != null && process.ParentProcess.Name == "GROUP")
                    {
                        foreach (Process schetProcess in process.ParentProcess)
                        {
                            var schet = schetProcess.Object as BusinessObject;
                            if (schet == null)
                                continue;

                            itemFactCalculating.Add(schet.GetId());
                        }
                    }
                    else
                    {
                        itemFactCalculating.Add(((BusinessObject)process.Object).GetId());
                    }

                    FACT_CALC_SETTING setting;

                    // Without a closed setting nothing runs, yet the list stays on the head
                    // process, so later calls under it still return early.
                    if (FactCalcSettingHolder.CurrentHolder.TryGetClosedSetting(out setting))
                    {
                        // The mass process gets the closed setting's id and every collected bill
                        // id, and it is run at once.
                        CreateSchetItemFactMassProcess.Create(setting.FactCalcSettingID.GetIdValue(), itemFactCalculating, true)
                            .Run();
                    }

                    break;
                case VCProcessCommand.RequestOpenForm:

                    var calcContext = process.GetParameter(VCProcessParameter.Context);

                    var itemEntityTypeName = item.EntityType.EntityTypeName;

                    IForm form = null;

                    switch (itemEntityTypeName)
                    {
                        case FACT_CALC_SETTING.entityName:
                            // The settings object is limited to its period year and period value
                            // fields before the calculating form opens on it.
                            FilterCollection filter = new FilterCollection();
                            filter.Add(FACT_CALC_SETTING.siaPeriodYear);
                            filter.Add(FACT_CALC_SETTING.sichPeriodValue);

                            item.SetFilter(filter);
                            item.HaveDataLoad(false);

                            form = new FactCalculatingForm();
                            break;
                        case PLAN_CUT_DICTIONARY.entityName:
                            form = new PlanCutDictionaryForm();
                            var cutFilter = (PLAN_CUT_DICTIONARY)process.Object;
                            FACT_CALC_SETTING closedSetting;

                            // item and cutFilter are the same object here. The closed setting is
                            // attached only when a filter is needed, none is set yet, and the
                            // closed setting has no PlanCutDictionary of its own.
                            if (cutFilter.NeedSetFilter() && cutFilter.FactCalcSetting == null)
                            {
                                if (FactCalcSettingHolder.CurrentHolder.TryGetClosedSetting(out closedSetting))
                                {
                                    if (closedSetting.PlanCutDictionary == null)
                                        cutFilter.FactCalcSetting = closedSetting;
                                }
                            }
                            break;
                    }

                    if (form != null)
                    {
                        form.Data = item;
                        process.Add(new Process(VCProcessCommand.RequestOpenForm, form));
                    }

                    process.SendOnServer = false;
                    break;
            }
            #endregion // calc
        }

        public void Execute(ContractorActions collection, BusinessObject bo, string context, MassRequestType requestType)
        {
            // The delete command is removed for SCHET_ITEM_FAKT only in the "SchetItemFactCut"
            // context; a null context keeps it.
            if ((bo is SCHET_ITEM_FAKT) && context != null && context.Equals("SchetItemFactCut"))
            {
                collection.Remove(BusinessObject.DeleteCommandName);
            }

            if (bo is OMS_SCHET || bo is MTR_SCHET_LPU)
            {
                // In context requests recalculation is always offered for these bills; in other
                // request types it appears only once the bill's ReestrCloseInfo is set.
                if (requestType == MassRequestType.Context)
                {
                    collection.Add(MenuCommand.Create("Пересчитать фактические показатели", "SchetItemFactCalculating"));
                }
                else
                {
                    if (bo != null && ((SCHET)bo).ReestrCloseInfo != null)
                    {
                        collection.Add(MenuCommand.Create("Пересчитать фактические показатели", "SchetItemFactCalculating"));
                    }
                }
            }
        }

        /// <summary>
        /// The server result is read from the output keyed by the process. A missing output or a
        /// non-bool result gives null, so callers see three states: true, false or unknown.
        /// </summary>
        internal static bool? IsMonthPeriodType()
        {
            var process = new Process("ServerConfigurationProcess", "GetPlanSectionPeriodType");
            var processOutput = process.Run();
            if (processOutput != null)
            {
                var result = processOutput[process];
                if (result is bool)
                    return (bool)result;
            }
            
            return null;
        }
    }
}
