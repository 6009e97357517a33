/*
 * Sets up a client module in three steps. InitializeModule turns the presence of module parameters
 * into feature flags, builds role-dependent filter groups, and binds an open-form action to a menu
 * node. GetCommandDescriptors appends command-to-class bindings to the base list. BuildContextMenu
 * then fills a context menu for one selected object, using those flags, the mode string, the
 * ActionContext and the object's own data. The flags are written only in InitializeModule, so
 * until it runs every flag stays false and every command gated on one is hidden.
 */
using System.Collections;
using System.Collections.Generic;
using RaldaVia.Client;

namespace Economist.Client
{
    /// <summary>
    /// Overrides InitializeModule and GetCommandDescriptors from ClientModuleBase. BuildContextMenu
    /// and the static IsEconomistModuleEnabled are declared here without override.
    /// </summary>
    internal class EconomistClientModule : ClientModuleBase, IClientModule2
    {
        #region Определения

        /// <summary>
        /// Each flag is written once in InitializeModule and read by BuildContextMenu; none is
        /// changed afterwards.
        /// </summary>
        private bool replaceErrorOnByHandEnabled;
        private bool closeMtrSchetOutEnabled;
        private bool recalcSchetEnabled;
        /// <summary>
        /// Read only when a schet has a non-null Owner in a non-default context, and only together
        /// with recalcSchetEnabled.
        /// </summary>
        private bool recalcSchetOnCloseReestrEnabled;
        private bool openOrCloseSchetEnabled;
        private bool expertiseSchetEnabled;
        private bool expertiseSchetByGroupEnabled;
        private bool reloadSchetEnabled;
        private bool unloadSchetEnabled;
        /// <summary>
        /// Works the opposite way from the other flags: when set, it stops a
        /// SchetModel.AccessRights object from getting the Expertise2 command.
        /// </summary>
        private bool deleteSchetEnabled;
        /// <summary>
        /// Filled from the key AddOrRemoveOrChangeReasonByHand. It gates the manual accept, deny
        /// and reason commands for act items, sluch objects and accomplished items.
        /// </summary>
        private bool changeReasonByHandEnabled;
        /// <summary>
        /// Lets the status-equals-zero checks in BuildContextMenu be bypassed, each time under
        /// extra type conditions.
        /// </summary>
        private bool reMekSchetEnabled;
        private bool currentDateIsDateEndEnabled;
        private bool sendAnswerFilesEnabled;
        #endregion

        #region ModuleInterfaces

        /// <summary>
        /// Must run before BuildContextMenu, because it is the only place the flags get their
        /// values. It then builds the filters and menu binding for the "Заявки" node.
        /// </summary>
        public override void InitializeModule(MenuNode rootNode, Hashtable ModParams)
        {
            // This is a presence test only. A key mapped to any non-null value, even false or an
            // empty string, turns the flag on. A missing key makes the Hashtable indexer return
            // null, so the flag stays off.
            replaceErrorOnByHandEnabled = ModParams["ReplaceErrorOnByHand"] != null;
            closeMtrSchetOutEnabled = ModParams["CloseMtrSchetOut"] != null;
            recalcSchetEnabled = ModParams["RecalcSchet"] != null;
            recalcSchetOnCloseReestrEnabled = ModParams["RecalcSchetOnCloseReestr"] != null;
            openOrCloseSchetEnabled = ModParams["OpenOrCloseSchet"] != null;
            expertiseSchetEnabled = ModParams["ExpertiseSchet"] != null;
            expertiseSchetByGroupEnabled = ModParams["ExpertiseSchetByGroup"] != null;
            reloadSchetEnabled = ModParams["ReloadSchet"] != null;
            unloadSchetEnabled = ModParams["UnloadSchet"] != null;
            deleteSchetEnabled = ModParams["DeleteSchet"] != null;
            changeReasonByHandEnabled = ModParams["AddOrRemoveOrChangeReasonByHand"] != null;
            reMekSchetEnabled = ModParams["ReMEKSchet"] != null;
            currentDateIsDateEndEnabled = ModParams["CurrentDateIsDateEnd"] != null;
            sendAnswerFilesEnabled = ModParams["SendAnswerFiles"] != null;

            // Finds the top-level node titled "Медицинская экспертиза". The "Заявки" child is
            // looked up under it at the end of this method.
            MenuNode reportTreeNode = GetMainMenuTreeNode(rootNode, "Медицинская экспертиза");

            // Both groups start empty. For users who pass neither of the two service checks,
            // testGroupColor stays empty and parAndVerSchetGroup gets only the organization
            // condition.
            FilterGroup parAndVerSchetGroup = new FilterGroup();
            FilterGroup testGroupColor = new FilterGroup();
            if (SecurityService.IsFomsServicesUser() || SecurityService.IsTfomsServicesUser())
            {
                // This OR group matches claims whose IsHidden is false or null. Rows with IsHidden
                // true are excluded, and rows with no value are kept.
                FilterGroup foldersDef = new FilterGroup(FilterOperation.Or);
                foldersDef.AddExpr(new FilterCondition(ClaimFields.IsHidden, new BoolValue(false)));
                foldersDef.AddExpr(new FilterCondition(ClaimFields.IsHidden, new BoolValue((BoolValue)null)));
                parAndVerSchetGroup.AddExpr(foldersDef);
                // Restricts claims to those whose ExpertiseKind matches the object
                // "IES.MEDICAL_EXPERTISE". The condition is added for every service user, super
                // administrators included.
                parAndVerSchetGroup.AddExpr(new FilterCondition(new ParameterFactory.AccessList((AccessLevel)ClaimFields.ExpertiseKind), new ObjectValue("IES.MEDICAL_EXPERTISE", null, null), true));
                // Super administrators skip the organization restriction on parAndVerSchetGroup,
                // so they see claims of all organizations. testGroupColor is restricted for them
                // anyway.
                if (!SecurityService.IsSuperAdministrator())
                {
                    ExpertiseContext currentMo = ExpertiseContext.Current;
                    // When the current context has a parent organization, claims are matched
                    // against that parent through a three-item access path. Otherwise they are
                    // matched against the client's current organization.
                    if (currentMo != null && currentMo.ParentOrganization != null)
                    {
                        parAndVerSchetGroup.AddExpr(new FilterCondition(new ParameterFactory.AccessList(new AccessRightItem[] { ClaimFields.Organization, PeriodSettings.Organization, ExpertiseContext.ParentOrganizationField }), new ObjectValue(currentMo.ParentOrganization, null)));
                    }
                    else
                    {
                        parAndVerSchetGroup.AddExpr(new FilterCondition(new ParameterFactory.AccessList((AccessLevel)ClaimFields.Organization), new ObjectValue(ClientContext.CurrentOrganization, null)));
                    }
                }
                // Added whatever the administrator status, so testGroupColor always limits to the
                // current organization for service users.
                testGroupColor.AddExpr(new FilterCondition(new ParameterFactory.AccessList((AccessLevel)ClaimFields.Organization), new ObjectValue(ClientContext.CurrentOrganization, null)));
            }
            else
            {
                // Users who are neither kind of services user get just the current-organization
                // condition.
                parAndVerSchetGroup.AddExpr(new FilterCondition(new ParameterFactory.AccessList((AccessLevel)ClaimFields.Organization), new ObjectValue(ClientContext.CurrentOrganization, null)));
            }

            // Builds the definition the "Заявки" node opens. Its NodeName is also the key used for
            // FindChildNode below, so renaming it changes which node receives the action.
            MenuEntry mainMenuFormDefine = new MenuEntry();
            mainMenuFormDefine.NodeName = "Заявки";
            ((ICodedObject)mainMenuFormDefine).VcIconGroup_ObjName = "IES.MEDICAL_REQUEST";
            ((ICodedObject)mainMenuFormDefine).VcIconType_ObjName = "IES.MEDICAL_REQUEST";
            mainMenuFormDefine.ColorTypeObj_ObjName = "COLOR_TYPE";
            mainMenuFormDefine.IsExplorerOrAll = true;
            // The grouping slot receives testGroupColor and the sorting slot receives
            // parAndVerSchetGroup. Any change to either group changes the slot it is assigned to
            // here.
            mainMenuFormDefine.DefinedGroupingDef = testGroupColor;
            mainMenuFormDefine.DefinedSortingDef = parAndVerSchetGroup;
            // Attaches the open-form action to the child named after mainMenuFormDefine.NodeName,
            // so the object definition opens when that node is activated.
            FormActionDef.BindActionToCompositeDef(
                        reportTreeNode.FindChildNode(mainMenuFormDefine.NodeName),
                        new OpenDefinedObjectFormActionDef(mainMenuFormDefine));
        }


        /// <summary>
        /// Starts from the base list and appends bindings, each pairing a command id with a class
        /// name. One id may appear several times for different classes, for example UnAcceptByHand
        /// for IES.SCHET_ACT_ITEM, IES.SCHET_SLUCH and IES.SCHET_SLUCH_ACCOMPLISHED. The command
        /// ids added by BuildContextMenu appear in this list.
        /// </summary>
        public override List<OperationModels.CommandBinding> GetCommandDescriptors()
        {
            List<OperationModels.CommandBinding> commands = base.GetCommandDescriptors();
            commands.Add(new OperationModels.CommandBinding("AcceptByHand", "IES.SCHET_ACT_ITEM"));
            commands.Add(new OperationModels.CommandBinding("UnAcceptByHand", "IES.SCHET_ACT_ITEM"));
            commands.Add(new OperationModels.CommandBinding("ChangeReasonByHand", "IES.SCHET_ACT_ITEM"));
            commands.Add(new OperationModels.CommandBinding("AddReasonByHand", "IES.SCHET_ACT_ITEM"));
            commands.Add(new OperationModels.CommandBinding("DeleteReasonByHand", "IES.SCHET_ACT_ITEM"));
            commands.Add(new OperationModels.CommandBinding("UnAcceptByHand", "IES.SCHET_SLUCH"));
            commands.Add(new OperationModels.CommandBinding("ChangeReasonByHand", "IES.SCHET_SLUCH"));
            commands.Add(new OperationModels.CommandBinding("AddReasonByHand", "IES.SCHET_SLUCH"));
            commands.Add(new OperationModels.CommandBinding("ExpertiseSluchBase", "IES.SCHET_SLUCH"));
            commands.Add(new OperationModels.CommandBinding("UnAcceptByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            commands.Add(new OperationModels.CommandBinding("ChangeReasonByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            commands.Add(new OperationModels.CommandBinding("AddReasonByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            // COMMAND_OPEN_FORM is bound once per class that should get an open-form command.
            // Adding a new class that needs one means adding a line here.
            commands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.FMO_SCHET"));
            commands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.FMO_SCHET_ZAP"));
            commands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.FMO_SCHET_SLUCH_ACCOMPLISHED"));
            commands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.FMO_SCHET_SLUCH"));
            commands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.FMO_NPR"));
            commands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.SCHET_ACT"));
            commands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.SCHET_ACT_ITEM"));
            commands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.OMS_SCHET_ZAP"));
            commands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.MTR_SCHET_ZAP"));
            commands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.SCHET_ZAP"));
            commands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH"));
            commands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.OMS_SCHET_SLUCH"));
            commands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            commands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_CONS"));
            commands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_ONK_DIAG"));
            commands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_ONK_PROT"));
            commands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.SCHET_USL_NAPR"));
            commands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.SCHET_USL_ONK"));
            commands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.SCHET_USL_ONK_LEK_PR"));
            commands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.SCHET_USL_ONK_LEK_PR_DATE"));
            commands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.OMS_SCHET_USL"));
            commands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.MTR_SCHET_USL"));
            commands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.KSG_CRIT"));
            commands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.KSLP"));
            commands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.MR_USL_N"));
            commands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.SCHET_DOCUMENT"));
            commands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_LEK_PR"));
            commands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.SCHET_USL_MED_DEV"));
            // This binding is the only one that passes null instead of a class name.
            commands.Add(new OperationModels.CommandBinding("SchetSluchCalculate", null));
            // These ids are the ones BuildContextMenu adds for SchetModel.AccessRights objects. A
            // command added to the menu there should also have a binding here.
            commands.Add(new OperationModels.CommandBinding("OpenReestrAct", "IES.SCHET"));
            commands.Add(new OperationModels.CommandBinding("CloseReestrBase", "IES.SCHET"));
            commands.Add(new OperationModels.CommandBinding("OpenReestrBase", "IES.SCHET"));
            commands.Add(new OperationModels.CommandBinding("CreateSchetAct", "IES.SCHET"));
            commands.Add(new OperationModels.CommandBinding("ReestrBaseExpertise", "IES.SCHET"));
            commands.Add(new OperationModels.CommandBinding("ReestrReMek", "IES.SCHET"));
            commands.Add(new OperationModels.CommandBinding("ReloadSchet", "IES.SCHET"));
            commands.Add(new OperationModels.CommandBinding("UnloadSchet", "IES.SCHET"));
            commands.Add(new OperationModels.CommandBinding("Recalc", "IES.SCHET"));
            commands.Add(new OperationModels.CommandBinding("SendAnswerFilesBySchet", "IES.SCHET"));
            // The navigation commands offered for sluch objects in BuildContextMenu.
            commands.Add(new OperationModels.CommandBinding("GoToSluchMain", "IES.SCHET_SLUCH"));
            commands.Add(new OperationModels.CommandBinding("GoToSchetMain", "IES.SCHET_SLUCH"));
            return commands;
        }

        /// <summary>
        /// Fills dataDefinition with commands for one selected object. mode is compared with
        /// "operator", "denied", "Work" and "reestrselect"; a null mode fails every Equals test but
        /// passes every != test. With ActionContext.Default, commands are added from the object's
        /// type, mode and flags alone. In any other context, the object's status, owner, deny
        /// reasons or related records decide which commands of a pair or set appear.
        /// </summary>
        public void BuildContextMenu(MenuNode dataDefinition, BusinessObject domainObject, string mode, ActionContext context)
        {
            // Fetched from index 0 of the handler map before any type test, so it runs for every
            // object. Its State is read only in the non-default branch for a schet with an Owner.
            CommandHandler handler = ((HandlerMap<string, CommandHandler>)FolderIndex.Handlers).GetValues()[0];
            // The first three if blocks are independent of each other and of the chain below. A
            // SchetActItem, for example, gets Expertise2 and Monitor here and can also get the
            // manual reason commands further down.
            if (domainObject is SchetZap || domainObject is SluchModel.AccessRights || domainObject is SchetActItem || domainObject is SchetUsl || domainObject is SchetSluchAccomplished)
            {
                dataDefinition.AddCommand(BusinessObject.Expertise2);
                dataDefinition.AddCommand(BusinessObject.Monitor);
            }
            if (domainObject is OutgoingInvoice || domainObject is SchetSluchCons || domainObject is SchetDocument)
            {
                dataDefinition.AddCommand(BusinessObject.Monitor);
            }
            // Expertise2 for a schet depends only on deleteSchetEnabled being off.
            if (domainObject is SchetModel.AccessRights && !deleteSchetEnabled)
            {
                dataDefinition.AddCommand(BusinessObject.Expertise2);
            }
            if (domainObject is SchetActItem && changeReasonByHandEnabled)
            {
                // In the default context all five manual commands are offered without reading the
                // act item.
                if (context == ActionContext.Default)
                {
                    CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Принять вручную", "AcceptByHand"), null, null);
                    CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Отказать в оплате", "UnAcceptByHand"), null, null);
                    CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Изменить причину отказа", "ChangeReasonByHand"), null, null);
                    CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Добавить причину отказа", "AddReasonByHand"), null, null);
                    CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Удалить причину отказа", "DeleteReasonByHand"), null, null);
                }
                else
                {
                    SchetActItem actItem = (SchetActItem)domainObject;
                    // The && binds tighter than the ||, so the test reads (status set and equal to
                    // 0) or reMekSchetEnabled. With reMek on and status 2, the menu is built. With
                    // reMek off, an empty status or status 1 adds nothing.
                    if (!ValueHelper.IsEmpty(actItem.Act.Schet.Status) && ValueHelper.ToInt32(actItem.Act.Schet.Status) == 0 || reMekSchetEnabled)
                    {
                        // Accept, change and add are offered only when the current DenyReason is
                        // set and ReasonManager classes it as deny-by-hand. Otherwise only
                        // UnAcceptByHand appears, so the two sets never appear together.
                        if (ValueHelper.IsSet(actItem.DenyReason) && ReasonManager.IsDenyByHand(actItem.DenyReason))
                        {
                            CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Принять вручную", "AcceptByHand"), null, null);
                            CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Изменить причину отказа", "ChangeReasonByHand"), null, null);
                            CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Добавить причину отказа", "AddReasonByHand"), null, null);
                            // DeleteReasonByHand needs at least two entries in DenyReasons. With
                            // exactly one reason it is not offered.
                            if (actItem.DenyReasons.Count > 1)
                            {
                                CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Удалить причину отказа", "DeleteReasonByHand"), null, null);
                            }
                        }
                        else
                        {
                            CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Отказать в оплате", "UnAcceptByHand"), null, null);
                        }
                    }
                }
            }

            // This starts an else-if chain. An object matching SchetModel.AccessRights never
            // reaches the sluch or accomplished branches, even though it may have matched the
            // independent if blocks above.
            if (domainObject is SchetModel.AccessRights)
            {
                // Reload and unload are decided before the context test, so they apply in every
                // context. They need both the SMO operator role and mode "operator".
                if (SecurityService.IsSmoOperator() && mode != null && mode.Equals("operator"))
                {
                    // Reload is excluded for three concrete types by type tests.
                    if (reloadSchetEnabled && !(domainObject is TempSchetEntry) && !(domainObject is OutgoingInvoice) && !(domainObject is TempSchetProxy))
                    {
                        CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Перезагрузить счет", "ReloadSchet"), null, null);
                    }
                    if (unloadSchetEnabled)
                    {
                        // Unload is chosen by the class-name string rather than by type. Only
                        // IES.TEMP_SCHET and IES.OMS_SCHET qualify.
                        if (domainObject.ClassInfo.Name.Equals("IES.TEMP_SCHET") || domainObject.ClassInfo.Name.Equals("IES.OMS_SCHET"))
                        {
                            CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Выгрузить счет", "UnloadSchet"), null, null);
                        }
                    }
                }

                if (context == ActionContext.Default)
                {
                    // In the default context, send-answer-files is offered without checking for
                    // attached answer files. The non-default branch does check for them.
                    if (sendAnswerFilesEnabled && !(domainObject is OutgoingInvoice) && !(domainObject is TempSchetProxy))
                    {
                        CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Отправить ответные файлы", "SendAnswerFilesBySchet"), null, null);
                    }

                    // A null mode passes this test, so Recalc appears with null mode as long as
                    // recalcSchetEnabled is set.
                    if (mode != "reestrselect" && recalcSchetEnabled)
                    {
                        CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Пересчитать", "Recalc"), null, null);
                    }

                    // Both open and close are offered because the schet is not inspected here. The
                    // non-default branch picks one of them from Owner.
                    if (openOrCloseSchetEnabled && mode != "Work" && mode != "reestrselect" && !(domainObject is TempSchetProxy))
                    {
                        CommandHelper.AddCommandToMenuWithIcon(dataDefinition, new CommandDef("Открыть счет", "OpenReestrBase"), "IES.Client", "IES.Client.Resources.unlock.ico");
                        CommandHelper.AddCommandToMenuWithIcon(dataDefinition, new CommandDef("Закрыть счет", "CloseReestrBase"), "IES.Client", "IES.Client.Resources.lock.ico");
                    }
                    if (mode != null && mode.Equals("operator") && !(domainObject is TempSchetProxy))
                    {
                        CommandHelper.AddCommandToMenuWithIcon(dataDefinition, new CommandDef("Открыть акт", "OpenReestrAct"), "IES.Client", "IES.Client.Resources.text_act.ico");
                        // Expertise and repeat MEK are always added as a pair, and only under mode
                        // "operator".
                        if (!(domainObject is OutgoingInvoice) && expertiseSchetEnabled)
                        {
                            CommandHelper.AddCommandToMenuWithIcon(dataDefinition, new CommandDef("Провести экспертизу", "ReestrBaseExpertise"), "IES.Client", "IES.Client.Resources.next2.ico");
                            CommandHelper.AddCommandToMenuWithIcon(dataDefinition, new CommandDef("Провести повторный МЭК", "ReestrReMek"), "IES.Client", "IES.Client.Resources.next2.ico");
                        }
                    }
                    // CreateSchetAct is offered in modes "operator" and "denied". It is excluded
                    // for OutgoingInvoice and TempSchetProxy.
                    if (mode != null && (mode.Equals("operator") || mode == "denied") && !(domainObject is OutgoingInvoice) && !(domainObject is TempSchetProxy))
                    {
                        CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Сформировать акт", "CreateSchetAct"), null, null);
                    }
                }
                else
                {
                    SchetModel.AccessRights schet = (SchetModel.AccessRights)domainObject;
                    // With a null Owner, this branch offers close and expertise. With a non-null
                    // Owner it offers open, and Recalc there also needs
                    // recalcSchetOnCloseReestrEnabled.
                    if (schet.Owner == null)
                    {
                        if (mode != "reestrselect" && recalcSchetEnabled)
                        {
                            CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Пересчитать", "Recalc"), null, null);
                        }
                        if (openOrCloseSchetEnabled && mode != "Work" && mode != "reestrselect")
                        {
                            CommandHelper.AddCommandToMenuWithIcon(dataDefinition, new CommandDef("Закрыть счет", "CloseReestrBase"), "IES.Client", "IES.Client.Resources.lock.ico");
                        }
                        if (expertiseSchetEnabled && mode != null && mode.Equals("operator") && !(domainObject is OutgoingInvoice))
                        {
                            GridEvent gridEvent = domainObject as GridEvent;
                            // A non-GridEvent object qualifies, and so does a GridEvent whose Kind
                            // is empty or converts to 8. Any other Kind hides expertise and repeat
                            // MEK.
                            if (gridEvent == null || ValueHelper.IsEmpty(gridEvent.Kind) || ValueHelper.ToInt32(gridEvent.Kind) == 8)
                            {
                                CommandHelper.AddCommandToMenuWithIcon(dataDefinition, new CommandDef("Провести экспертизу", "ReestrBaseExpertise"), "IES.Client", "IES.Client.Resources.next2.ico");
                                CommandHelper.AddCommandToMenuWithIcon(dataDefinition, new CommandDef("Провести повторный МЭК", "ReestrReMek"), "IES.Client", "IES.Client.Resources.next2.ico");
                            }
                        }
                    }
                    else
                    {
                        if (mode != "reestrselect" && recalcSchetEnabled && recalcSchetOnCloseReestrEnabled)
                        {
                            CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Пересчитать", "Recalc"), null, null);
                        }
                        // With a non-null Owner, expertise needs more than in the null-Owner
                        // branch. handler.State must be deny-by-hand, any GridEvent is excluded,
                        // and SecurityService.CanExamineSchet must pass.
                        if (expertiseSchetEnabled && ReasonManager.IsDenyByHand(handler.State)
                            && mode != null && mode.Equals("operator")
                            && !(domainObject is OutgoingInvoice) && !(domainObject is GridEvent)
                            && SecurityService.CanExamineSchet())
                        {
                            CommandHelper.AddCommandToMenuWithIcon(dataDefinition, new CommandDef("Провести экспертизу", "ReestrBaseExpertise"), "IES.Client", "IES.Client.Resources.next2.ico");
                            CommandHelper.AddCommandToMenuWithIcon(dataDefinition, new CommandDef("Провести повторный МЭК", "ReestrReMek"), "IES.Client", "IES.Client.Resources.next2.ico");
                        }
                        if (openOrCloseSchetEnabled && mode != "Work" && mode != "reestrselect")
                        {
                            CommandHelper.AddCommandToMenuWithIcon(dataDefinition, new CommandDef("Открыть счет", "OpenReestrBase"), "IES.Client", "IES.Client.Resources.unlock.ico");
                        }
                    }
                    // Applies whether or not Owner is null.
                    if (mode != null && mode.Equals("operator"))
                    {
                        // Offered only when FindAttachedFiles returns non-null for the
                        // AttachedFiles/AnswerFile path on this schet.
                        if (sendAnswerFilesEnabled && !(domainObject is OutgoingInvoice) && !(domainObject is TempSchetProxy)
                            && AttachedFileHelper.FindAttachedFiles(schet, new ParameterFactory.AccessList(new AccessRightItem[] { SchetModel.AccessRights.AttachedFiles, AttachedFileFields.AnswerFile })) != null)
                        {
                            CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Отправить ответные файлы", "SendAnswerFilesBySchet"), null, null);
                        }
                        // OpenReestrAct appears only if either act manager returns an act for this
                        // schet.
                        if (SchetActManager.GetSchetActBySchet(schet) != null || SchetActOnkManager.GetSchetActBySchet(schet) != null)
                        {
                            CommandHelper.AddCommandToMenuWithIcon(dataDefinition, new CommandDef("Открыть акт", "OpenReestrAct"), "IES.Client", "IES.Client.Resources.text_act.ico");
                        }
                    }
                    // Unlike the default branch, TempSchetProxy is not excluded here; only
                    // OutgoingInvoice is.
                    if (mode != null && (mode.Equals("operator") || mode == "denied") && !(domainObject is OutgoingInvoice))
                    {
                        CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Сформировать акт", "CreateSchetAct"), null, null);
                    }
                }
            }
            else if (domainObject is SluchModel.AccessRights)
            {
                // The manual commands need both mode "operator" and changeReasonByHandEnabled. The
                // navigation commands after this block are added regardless.
                if (mode != null && mode.Equals("operator") && changeReasonByHandEnabled)
                {
                    if (context == ActionContext.Default)
                    {
                        CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Экспертиза одного случая", "ExpertiseSluchBase"), null, null);
                        CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Отказать в оплате", "UnAcceptByHand"), null, null);
                        CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Изменить причину отказа", "ChangeReasonByHand"), null, null);
                        CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Добавить причину отказа", "AddReasonByHand"), null, null);
                    }
                    else
                    {
                        SluchModel.AccessRights schetSluch = (SluchModel.AccessRights)domainObject;
                        // The parent schet is loaded by IdSchet. The IsEmpty check guards the
                        // later ToInt32 call.
                        SchetModel.AccessRights schet = ManagerHelper.GetSchet(schetSluch.IdSchet);
                        if (!(schet is OutgoingInvoice) && !ValueHelper.IsEmpty(schet.Status))
                        {
                            // This reads as status equal to 0, or (not a CorrectableItem and reMek
                            // on). Status 3 with reMek on shows the menu for a plain object but
                            // hides it for a CorrectableItem.
                            if (ValueHelper.ToInt32(schet.Status) == 0 || !(domainObject is CorrectableItem) && reMekSchetEnabled)
                            {
                                CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Экспертиза одного случая", "ExpertiseSluchBase"), null, null);
                                // A missing ActItem counts as "not denied by hand", so
                                // UnAcceptByHand is offered. Unlike act items, no delete command
                                // exists on this path.
                                if (schetSluch.ActItem == null || !ReasonManager.IsDenyByHand(schetSluch.ActItem.DenyReason))
                                {
                                    CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Отказать в оплате", "UnAcceptByHand"), null, null);
                                }
                                else
                                {
                                    CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Изменить причину отказа", "ChangeReasonByHand"), null, null);
                                    CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Добавить причину отказа", "AddReasonByHand"), null, null);
                                }
                            }
                        }
                    }
                }
                // Outside the default context, the two navigation commands appear only when
                // GetMainSluch finds a main sluch.
                if (context == ActionContext.Default)
                {
                    CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Основной случай", "GoToSluchMain"), null, null);
                    CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Основной счёт", "GoToSchetMain"), null, null);
                }
                else if (SchetSluchHelper.GetMainSluch((SluchModel.AccessRights)domainObject) != null)
                {
                    CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Основной случай", "GoToSluchMain"), null, null);
                    CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Основной счёт", "GoToSchetMain"), null, null);
                }
            }
            else if (domainObject is SchetSluchAccomplished && mode != null && mode.Equals("operator") && changeReasonByHandEnabled)
            {
                if (context == ActionContext.Default)
                {
                    CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Отказать в оплате", "UnAcceptByHand"), null, null);
                    CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Изменить причину отказа", "ChangeReasonByHand"), null, null);
                    CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Добавить причину отказа", "AddReasonByHand"), null, null);
                }
                else
                {
                    SchetSluchAccomplished schetSluchAcomp = (SchetSluchAccomplished)domainObject;
                    // A null IdSchet leaves the manual commands out entirely.
                    if (schetSluchAcomp.IdSchet != null)
                    {
                        SchetModel.AccessRights schet = ManagerHelper.GetSchet(schetSluchAcomp.IdSchet);
                        if (!(schet is OutgoingInvoice))
                        {
                            // This reads as (status set and equal to 0) or (schet not a
                            // RepeatedSchet and reMek on). Here the type test is on the schet,
                            // whereas the sluch branch tests the selected object.
                            if (!ValueHelper.IsEmpty(schet.Status) && ValueHelper.ToInt32(schet.Status) == 0 || !(schet is RepeatedSchet) && reMekSchetEnabled)
                            {
                                bool hasDenyByHand = false;
                                // Scans the act items and stops at the first deny-by-hand reason.
                                // With three items where the second qualifies, the loop ends after
                                // two and change/add are offered. Each item is cast to
                                // SchetActItem.
                                foreach (BusinessObject item in schetSluchAcomp.ActItems)
                                {
                                    if (ReasonManager.IsDenyByHand(((SchetActItem)item).DenyReason))
                                    {
                                        hasDenyByHand = true;
                                        break;
                                    }
                                }
                                if (!hasDenyByHand)
                                {
                                    CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Отказать в оплате", "UnAcceptByHand"), null, null);
                                }
                                else
                                {
                                    CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Изменить причину отказа", "ChangeReasonByHand"), null, null);
                                    CommandHelper.AddCommandToMenu(dataDefinition, new CommandDef("Добавить причину отказа", "AddReasonByHand"), null, null);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks the module registry whether the module bound under "IES" and
        /// "EconomistClientModule" is enabled. It reads none of this class's instance state.
        /// </summary>
        public static bool IsEconomistModuleEnabled()
        {
            return ClientModuleRegistry.IsModuleEnabled(new ModuleBinderChecker("IES", "EconomistClientModule"));
        }

        #endregion
    }
}
