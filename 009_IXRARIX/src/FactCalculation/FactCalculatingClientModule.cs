/*
 * Provides the client side of recalculating actual indicators and of the volume-control
 * dictionary. InitializeModule adds menu entries, and BuildCommandList binds two calculation
 * commands and two card types. ProcessCommand handles three cases. A single or grouped
 * recalculation gathers object IDs and sends one request to the manager. A bulk calculation opens
 * an editable IES.FACT_CALC_SETTING object, reused from the context or newly filled with defaults.
 * COMMAND_OPEN_FORM picks the form for a setting or a plan section. HandleNotification adds the
 * recalculation item to context menus. GetMonthPeriodFlag asks the server for the
 * IsMonthPeriodType holder parameter and turns it into a nullable flag.
 */
namespace FactCalculation
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using GEst.UI.Common;
    using IXRARIX.Entities;
    using OperationModels;
    using RaldaVia.Client;
    using RaldaVia.Common;
    using RaldaVia.Entities;
    using RaldaVia.Expressions;

    /// <summary>
    /// Модуль расчёта фактических показателей и контроля объемов
    /// </summary>
    internal class FactCalculatingClientModule : ClientModuleBase, IClientModule2
    {
        #region ClientModule Members
        
        public override void InitializeModule(MenuNode menu, Hashtable ctxMenus)
        {
            // Both entries go under one submenu. The first is a server-side command that starts
            // "SchetItemFactCalculatingMass"; the second is a client-side dictionary entry keyed
            // by "IES.PLAN_CUT_DICTIONARY".
            MenuNode spravMenu = MenuHelper.CreateSubMenuItem(menu, "Ценообразование/Планирование");
            spravMenu.Add(Navigatior.CreateServerSideMenuItem(NavigatorFactory.CreateCommandItem("Расчёт фактических показателей за текущий период", "SchetItemFactCalculatingMass")));
            MenuEntry planCutEntry = new MenuEntry();
            planCutEntry.Caption = "Контроль объемов";
            ((ICodedObject)planCutEntry).Code = "IES.PLAN_CUT_DICTIONARY";
            planCutEntry.IsDictionary = true;
            planCutEntry.IsServerSide = false;
            spravMenu.Add(Navigatior.CreateEntryMenuItem(planCutEntry));

        }

        /// <summary>
        /// Проверка доступности модуля расчёта фактических показателей
        /// </summary>
        /// <returns>Доступность</returns>
        public static bool IsModuleRegistered()
        {
            // Returns true only when access is granted to the module named
            // IES.SchetItemFactCalculatingClientModule, and false in every other case.
            if (!AccessHelper.HasAccessToModule(new QualifiedName("IES", "SchetItemFactCalculatingClientModule")))
                return false;
            return true;
        }

        public override List<CommandBinding> BuildCommandList()
        {
            // Help items from the registry come first, followed by the module's two command
            // bindings and two COMMAND_OPEN_FORM card-type bindings.
            List<CommandBinding> items = AppServices.OperationRegistry.GetHelpItems(this);
            items.Add(new CommandBinding("SchetItemFactCalculating", null));
            items.Add(new CommandBinding("SchetItemFactCalculatingMass", null));
            items.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.FACT_CALC_SETTING"));
            items.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.PLAN_CUT_DICTIONARY"));

            return items;
        }

        public override void ProcessCommand(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            // The input is read once up front and stays null when it is not a BusinessObject. The
            // COMMAND_OPEN_FORM branch uses this value.
            BusinessObject simpleSchetdata = null;
            if (CommandHelper.GetCommandInputParameter(process) is BusinessObject)
                simpleSchetdata = (BusinessObject)CommandHelper.GetCommandInputParameter(process);
            
            string processName = CommandHelper.GetCommandName(process);

            switch (processName)
            {
                case "SchetItemFactCalculating":
                    {
                        Navigatior.ShowWaitCursor(process, false);
                        // If a list is already stored in the command's context under
                        // "ItemFactCalculating", this call returns without sending anything.
                        // Otherwise an empty list is stored first and filled afterwards, so the
                        // gathering and the request happen once for that stored context.
                        List<Guid> schetDataList = Navigatior.GetContextData(CommandHelper.GetCommand(process), "ItemFactCalculating") as List<Guid>;
                        if (schetDataList != null) return;

                        schetDataList = new List<Guid>();
                        Navigatior.SetContextData(CommandHelper.GetCommand(process), "ItemFactCalculating", schetDataList);

                        // Under a "GROUP" parent, the IDs of every sibling command whose input is
                        // a BusinessObject are collected, and other inputs are skipped. For
                        // example, three selected items give three Guids in one request. Outside a
                        // group, only this command's own input ID is added.
                        if (CommandHelper.GetParentCommand(process) != null && CommandHelper.GetCommandName(CommandHelper.GetParentCommand(process)) == "GROUP")
                        {
                            IEnumerator enumer = ObjectHelper.GetChildCommands(CommandHelper.GetParentCommand(process));
                            try
                            {
                                while (enumer.MoveNext())
                                {
                                    BusinessObject attDataEntity = CommandHelper.GetCommandInputParameter((RaldaVia.Common.Process)enumer.Current) as BusinessObject;

                                    if (attDataEntity != null)
                                        schetDataList.Add(attDataEntity.Id);
                                }
                            }
                            finally
                            {
                                // The enumerator is disposed only if it implements IDisposable,
                                // the same cleanup a foreach loop performs.
                                System.IDisposable disposable = enumer as System.IDisposable;
                                if (disposable != null) disposable.Dispose();
                            }
                        }
                        else
                            schetDataList.Add(((BusinessObject)CommandHelper.GetCommandInputParameter(process)).Id);

                        FormSettingKind currentSetting = null;
                        // The recalculation request is sent only when a FormSettingKind is found
                        // in the current context. It carries that setting's fact type code and the
                        // collected IDs. If no setting is found, nothing is sent.
                        if (ContextSearcher.TryFind(ProcessParameter.Current, ref currentSetting))
                        {
                            ClientHelper.SendProcessToManager(Command.GetProcessUpdateCalculatedFactsItemWorkers(FactTypeHelper.GetCode(currentSetting.CurrentFactType), schetDataList, true));
                        }
                    }
                    break;
                case "SchetItemFactCalculatingMass":
                    {
                        Navigatior.ShowWaitCursor(process, false);
                        FormSettingKind factCalcSetting = null;
                        // A setting found by TryFindLast is edited as it is. A new
                        // IES.FACT_CALC_SETTING object with defaults is built only when none is
                        // found.
                        if (!ContextSearcher.TryFindLast(ProcessParameter.Current, ref factCalcSetting))
                        {
                            factCalcSetting = (FormSettingKind)QSConfiguration.CreateValueObject("IES.FACT_CALC_SETTING", true);
                            // The name of the first registered handler is the fallback fact type.
                            // It is overwritten below when the context holds a current setting.
                            CommandHandler defaultHandler = FolderIndex.Handlers.GetValues()[0];
                            factCalcSetting.FactType.SetValue(defaultHandler.Name.ToString());

                            FormSettingKind currentSetting = null;
                            if (ContextSearcher.TryFind(ProcessParameter.Current, ref currentSetting))
                            {
                                factCalcSetting.FactType.SetValue(currentSetting.FactType.ToString());
                            }

                            FormSettingKind lastSetting = null;
                            // The period moves one step past the found setting: for example, code
                            // 5 becomes 6. When the found code is 12 or 16, the period of the new
                            // object is left unchanged.
                            if (ContextSearcher.TryFind(ProcessParameter.Current, ref lastSetting) && lastSetting.Period.Code != 12 && lastSetting.Period.Code != 16)
                            {
                                factCalcSetting.Period.Code = lastSetting.Period.Code + 1;
                            }
                        }
                        // In both cases the setting is opened through an edit process inserted
                        // into the output.
                        ProcessHelper.InsertOutput(process, DialogHelper.CreateEditProcess(factCalcSetting));
                    }
                    break;
                case "COMMAND_OPEN_FORM":
                    {
                        // The "Context" parameter, read as a string, chooses between the two
                        // plan-cut forms below; a non-string value yields null.
                        string openFormType = Navigatior.GetProcessParameter(process, "Context") as string;
                        IForm openform = null;
                        switch (DataObjectHelper.GetFullPath(simpleSchetdata.DataCardType))
                        {
                            case "IES.FACT_CALC_SETTING":
                                // The rule names the holder and period attributes and is applied
                                // before the form opens. The changed flag is then cleared, so
                                // applying the rule does not leave the setting marked as modified.
                                ActAttributeRule rule = new ActAttributeRule();
                                rule.Add(FormSettingKind.HolderAttribute);
                                rule.Add(FormSettingKind.PeriodAttribute);
                                AttributeRuleHelper.ApplyRule(simpleSchetdata, rule);
                                StateHelper.SetIsChanged(simpleSchetdata, false);
                                openform = new FactSettingForm();
                                break;
                            case "IES.PLAN_CUT_DICTIONARY":
                                // The overflow form opens only when Context equals
                                // "SelectPlanCutOverflowType" exactly; any other value opens the
                                // dictionary form.
                                if (openFormType == "SelectPlanCutOverflowType")
                                {
                                    openform = new PlanCutOverflowForm();
                                }
                                else
                                {
                                    openform = new PlanCutDictionaryForm();
                                    PlanSection planSection = (PlanSection)CommandHelper.GetCommandInputParameter(process);
                                    FormSettingKind currentSetting = null;
                                    // A new top-level plan section takes the current setting as
                                    // its holder, but only when that setting itself has no parent.
                                    // Existing or nested sections are left unchanged.
                                    if (planSection.IsNew && planSection.Parent == null && ContextSearcher.TryFind(ProcessParameter.Current, ref currentSetting) && currentSetting.Parent == null)
                                    {
                                        PlanSectionHelper.SetHolder(planSection, currentSetting);
                                    }
                                }
                                break;
                        }
                        if (openform != null)
                        {
                            DialogHelper.SetFormData(openform, simpleSchetdata);
                            ProcessHelper.InsertOutput(process, new RaldaVia.Common.Process("COMMAND_OPEN_FORM", openform));
                        }
                        Navigatior.ShowWaitCursor(process, false);
                    }
                    break;
            }
        }

        /// <summary>
        /// Добавляет в меню команду пересчёта фактических показателей.
        /// </summary>
        /// <param name="menu">Меню</param>
        /// <param name="data">Объект</param>
        /// <param name="tag">Тег</param>
        /// <param name="context">Контекст</param>
        public void HandleNotification(MenuNode menu, BusinessObject data, string tag, ActionContext context)
        {
            // A CutEvent starts the automatic calculation only with the tag "SchetItemFactCut". A
            // null tag is excluded before the comparison.
            if (data is CutEvent && tag != null && StringHelper.IsEqualsStrings(tag, "SchetItemFactCut"))
            {
                AutoProcessCalculation.RunProcess(menu, BusinessObject.Expertise2);
            }

            if (data is SelectionEvent || data is GridEvent)
            {
                // In the Create context the recalculation item is always added, and the method
                // returns at once. In other contexts it is added only when the event data has a
                // Holder.
                if (context == ActionContext.Create)
                {
                    DictionaryHelper.AddDictionary(menu, NavigatorFactory.CreateContextCommandItem("Пересчитать фактические показатели", "SchetItemFactCalculating"));
                    return;
                }
                else
                {
                    if ((data != null && ((AccessRights)data).Holder != null))
                    {
                        DictionaryHelper.AddDictionary(menu, NavigatorFactory.CreateContextCommandItem("Пересчитать фактические показатели", "SchetItemFactCalculating"));
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Флаг использования контроля месячного объема
        /// </summary>
        /// <returns>флаг</returns>
        internal static bool? GetMonthPeriodFlag()
        {
            // Builds a "GetServerHolderInfo" request for the IES.PlanSectionHolder holder and
            // sends it synchronously to the manager.
            RaldaVia.Common.Process getParameterProcess = new RaldaVia.Common.Process("GetServerHolderInfo");
            ProcessHelper.AddProcessInputParameter(getParameterProcess, "HolderName", (IParameterValue)new QualifiedName("IES", "PlanSectionHolder"));
            RaldaVia.Common.ProcessOutput ret = ClientHelper.SendProcessToManager(getParameterProcess);
            if (ret != null)
            {

                IDictionary<string, string> dict = ClientHelper.GetValue(ret, "Parameters") as IDictionary<string, string>;
                // Returns true only when IsMonthPeriodType exists and is neither "0" nor "false"
                // after lowercasing. For example, "1" gives true and "False" gives false. A
                // missing key or a missing dictionary also gives false.
                if (dict != null && dict.ContainsKey("IsMonthPeriodType")
                    && !StringHelper.IsEqualsStrings(dict["IsMonthPeriodType"], "0")
                    && !StringHelper.IsEqualsStrings(dict["IsMonthPeriodType"].ToLower(), "false"))
                    return true;
                return false;
            }
            // Null, as distinct from false, means the manager returned no output at all.
            return null;


        }
    }
}
