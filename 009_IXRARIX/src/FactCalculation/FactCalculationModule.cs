/*
 * Adds fact calculation to the client: menu commands for two forms, a command that starts a
 * server-side recalculation, and context-menu entries that trigger it. InitializeModule registers
 * the two form commands, and GetCommands declares them together with "SchetItemFactCalculating".
 * DoCommand either collects entity IDs and runs a FactCalculatingProcess, or opens the form that
 * matches the edited entity's type. The config value "ItemFactCalculating" on the process is set
 * by the recalculation branch and blocks a second run on the same process. Two static helpers
 * query the server through ProcessProxy: one checks whether a plugin exists, the other reads a
 * holder parameter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using IXRARIX.Client.UI.StatementNS;
using IXRARIX.Common;
using IXRARIX.Entities;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;
using VC.Common.WCF.Service;
using VC.Common.WCF;
using VC.Common.WCF.Proxy;
using GEst.UI.Common;

namespace FactCalculation
{
    internal class FactCalculationModule : ClientModuleBase, IActionProviderModule
    {
        public static bool IsCalculatingModuleEnabled()
        {
            // The server's answer about the IES/SchetItemFactCalculatingClientModule holding is
            // returned unchanged.
            return ServiceFactory<ProcessProxy>.Service.IsPluginExists(new ServiceHolding("IES", "SchetItemFactCalculatingClientModule"));
        }

        public override void InitializeModule(ModuleDescriptor moduleDescriptor, Hashtable parameters)
        {
            // Both command descriptors below are added to the descriptor fetched with an empty
            // path.
            ModuleDescriptor mdRegistry = ModuleHelper.GetModuleDescriptor(moduleDescriptor, "");

            // Each descriptor names a form, is kept off the toolbar and is passed through
            // OverrideCommandDescriptor before it is added. Its FormName matches a
            // "COMMAND_OPEN_FORM" entry in GetCommands and a name that DoCommand checks.
            CommandDescriptor factCalculatingSetting = new CommandDescriptor();
            factCalculatingSetting.Text = "Расчёт фактических показателей";
            factCalculatingSetting.FormName = "IES.FACT_CALC_SETTING";
            factCalculatingSetting.GroupPath = true;
            factCalculatingSetting.AddToolBarCommand = false;
            mdRegistry.Add(ClientModuleHelper.OverrideCommandDescriptor(factCalculatingSetting));

            CommandDescriptor planCutDictionary = new CommandDescriptor();
            planCutDictionary.Text = "Контроль объемов";
            planCutDictionary.FormName = "IES.PLAN_CUT_DICTIONARY";
            planCutDictionary.GroupPath = true;
            planCutDictionary.AddToolBarCommand = false;
            mdRegistry.Add(ClientModuleHelper.OverrideCommandDescriptor(planCutDictionary));
        }

        public override List<CommandItem> GetCommands()
        {
            List<CommandItem> _commandDescriptors = base.GetCommands();
            _commandDescriptors.Add(new CommandItem("SchetItemFactCalculating", null));
            _commandDescriptors.Add(new CommandItem("COMMAND_OPEN_FORM", "IES.FACT_CALC_SETTING"));
            _commandDescriptors.Add(new CommandItem("COMMAND_OPEN_FORM", "IES.PLAN_CUT_DICTIONARY"));
            return _commandDescriptors;
        }

        public override void DoCommand(global::RaldaVia.Common.Process process, global::RaldaVia.Common.ProcessOutput processOutput)
        {
            ProcessEntity controlsContainer = null;
            // controlsContainer stays null when the edited object is not a ProcessEntity.
            if (process.GetEditingObject() is ProcessEntity)
            {
                controlsContainer = (ProcessEntity)process.GetEditingObject();
            }
            string commandName = process.GetCommand();
            string formName;

            if (commandName == "SchetItemFactCalculating")
            {
                // This is set before the guard below, so it also applies when the command returns
                // early.
                process.ProcessOutput.SetPreventDisplaying(false);

                //Проверяем наличие задачи в очереди
                List<Guid> taskIds = process.GetConfigValue("ItemFactCalculating") as List<Guid>;
                // If a list is already stored under this key, the run is skipped. Otherwise an
                // empty list is stored before any IDs are gathered. As a result, a repeat of the
                // command on the same process is ignored even when the run below never starts.
                if (taskIds != null)
                    return;
                taskIds = new List<Guid>();
                process.SetConfigValue("ItemFactCalculating", taskIds);

                // In a "GROUP" visual state, the ID of every selected ProcessEntity is collected
                // and other selected objects are skipped. Otherwise only the edited entity's ID is
                // used. Each ID is cast to Guid.
                if (process.GetVisualState() != null && process.GetVisualState().GetCommand() == "GROUP")
                {
                    foreach (RaldaVia.Common.Process selObj in process.GetVisualState().GetSelectedObjects())
                    {
                        var selEntryItem = selObj.GetEditingObject() as ProcessEntity;
                        if (selEntryItem != null)
                            taskIds.Add((Guid)selEntryItem.ID);
                    }
                }
                else
                {
                    taskIds.Add((Guid)((ProcessEntity)process.GetEditingObject()).ID);
                }

                DBConnection connection;
                // Without a common DB connection the method returns without running anything, and
                // the stored list stays in place.
                if (!ConnectionHelper.TryGetConnection(BaseConnectionNames.CommonDBConnection, out connection))
                    return;

                // The process receives the connection's name, the collected IDs and true.
                ServiceFactory<ProcessProxy>.Service.RunProcess(FactCalculatingProcess.Create(connection.GetInfo().Name, taskIds, true));
            }
            else
            {
                if (commandName != "COMMAND_OPEN_FORM")
                    return;

                process.GetClientContext("Context");
                IForm form = null;
                formName = controlsContainer.MType.Name;

                if (formName == "IES.FACT_CALC_SETTING")
                {
                    // controlsContainerClone is the same reference as controlsContainer. The
                    // context, which includes the Created and Completed state items, is therefore
                    // set on the edited entity itself.
                    ProcessEntity controlsContainerClone = controlsContainer;
                    ObjectContext context = new ObjectContext();
                    context.AddIncludedStateItem(ProcessEntity.StateDesc.Created);
                    context.AddIncludedStateItem(ProcessEntity.StateDesc.Completed);
                    controlsContainerClone.SetObjectContext(context);
                    UIHelper.MarkObjectAsTemp(controlsContainer, false);
                    form = new FactCalculationSettingForm();
                }
                else if (formName == "IES.PLAN_CUT_DICTIONARY")
                {
                    form = new PlanCutDictionaryForm();
                    PlanSection plSection = (PlanSection)process.GetEditingObject();
                    DBConnection connection;
                    // SetDBLongID runs only if all four tests pass: the section is for UI display,
                    // it has no MType ID, a common connection exists, and GetDBLongID returns null
                    // for that connection. Short-circuiting means the connection is fetched only
                    // after the first two tests pass.
                    if (UIHelper.IsForUIDisplay(plSection) && UIHelper.GetMTypeID(plSection) == null
                        && ConnectionHelper.TryGetConnection(BaseConnectionNames.CommonDBConnection, out connection) && UIHelper.GetDBLongID(connection) == null)
                        UIHelper.SetDBLongID(plSection, connection);
                }
                if (form != null)
                {
                    AssociateEntityWithForm(form, controlsContainer);
                    process.ProcessOutput.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                }
                // This runs after either form branch and also for unmatched type names.
                process.ProcessOutput.SetPreventDisplaying(false);
            }
        }

        public void ExtendContextMenu(ModuleDescriptor descriptor, ProcessEntity card, string toolBarTab, ControlCardMaterialObjectProcessFlag processFlag)
        {
            // The control-card button is added only for a SchetItemFactCut card on the tab of the
            // same name.
            if (card is SchetItemFactCut && toolBarTab != null && toolBarTab == "SchetItemFactCut")
            {
                ClientModuleHelper.AddControlCardButton(descriptor, ProcessEntity.ControlCardCommand);
            }
            // Plans and plan groups always get the recalculate command when the flag is None. With
            // any other flag they get it only when the card, cast to IPlanPeriodEntity, has a
            // ParentPeriod. For example, a Plan with a non-None flag and a null ParentPeriod gets
            // no command.
            if (card is Plan || card is PlanGroup)
            {
                if (processFlag == ControlCardMaterialObjectProcessFlag.None)
                {
                    ClientModuleHelper.AddCommand(descriptor, CommandHelper.CreateCommand("Пересчитать фактические показатели", "SchetItemFactCalculating"));
                    return;
                }

                if (card != null && ((IPlanPeriodEntity)card).ParentPeriod != null)
                {
                    ClientModuleHelper.AddCommand(descriptor, CommandHelper.CreateCommand("Пересчитать фактические показатели", "SchetItemFactCalculating"));
                }
            }
        }

        /// <summary>
        /// Returns true, false or null depending on the holder info for IES/PlanSectionHolder. The
        /// result is null when the server returns nothing. It is true only when the Parameters
        /// dictionary has an IsMonthPeriodType value other than "0" and other than "false" in any
        /// casing, so "1" gives true and "FALSE" gives false. A missing key or a missing dictionary
        /// also gives false.
        /// </summary>
        internal static bool? GetIsMonthPeriodType()
        {
            var pi = new RaldaVia.Common.Process("GetServerHolderInfo");
            pi.SetConfigValue("HolderName", (new ServiceHolding("IES", "PlanSectionHolder")));

            var result = ServiceFactory<ProcessProxy>.Service.RunProcess(pi);
            if (result != null)
            {
                IDictionary<string, string> hodlerParams = result.GetObject("Parameters") as IDictionary<string, string>;
                if (hodlerParams != null && hodlerParams.ContainsKey("IsMonthPeriodType") && (hodlerParams["IsMonthPeriodType"] != "0") && (hodlerParams["IsMonthPeriodType"].ToLower() != "false"))
                    return true;
                else return false;
            }
            return null;
        }
    }
}
