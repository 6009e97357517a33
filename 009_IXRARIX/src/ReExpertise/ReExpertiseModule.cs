/*
 * Sets up the re-expertise client module. A licensing check decides whether the module may be
 * used. InitializeModule builds toolbar buttons, menu commands and act menu entries, steered by
 * the settings table and by the first registered command handler. GetCommandBindings declares
 * every command name these menus and the context menus use, each with its table or null. The
 * canDeleteSmoAct flag is set in InitializeModule and read in BuildContextMenu, so it only takes
 * effect once initialization has run.
 */
namespace ReExpertise
{
    using GEst.Client.ClientModules;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using RaldaVia.Client;

    internal partial class ReExpertiseModule : ClientModuleBase, IClientModule2
    {
        /// <summary>
        /// Returns the licensing service's answer for this module's key unchanged.
        /// </summary>
        public static bool IsModuleEnabled()
        {
            return AppServices.Licensing.IsModuleAllowed(new ModuleKey("IES", "ReExpertiseClientModule"));
        }

        /// <summary>
        /// Only keys present in settings add optional buttons or set the delete flag; the selection
        /// commands and the manual-load menu command are added in every case.
        /// </summary>
        public override void InitializeModule(MenuNode root, Hashtable settings)
        {
            MenuNode tree = AppServices.MenuTree.GetToolbar(root, "ТулбарДляОператоров");
            MenuNode entry2 = AppServices.MenuTree.GetMenuPath(root, @"Модуль реэкспертизы/Сервис/Загрузка");
            // Only the first handler in the index is read; its kind picks the label and the extra
            // commands, and its code picks the act table at the end.
            CommandHandler info = ((KeyedList<string, CommandHandler>) FolderIndex.Handlers).GetValues()[0];
            // The label stays empty when the kind is neither 1 nor 0, and that label is passed to
            // every Format call below.
            string input = string.Empty;
            // Kind 1 adds the bank-load command, plus the import toolbar button when settings
            // allow it; kind 0 only changes the label.
            if (AppServices.NumberHelper.ToInt(AppServices.ValueHelper.Normalize(AppServices.KindAccessor.GetKind(info))).Equals(1))
            {
                input = "СМО";
                // The button depends only on getting a non-null value for the key; what that value
                // is does not matter.
                if (AppServices.TableHelper.GetValue(settings, "loadReExpertise") != null)
                {
                    AppServices.ToolbarBuilder.AddButton(tree, new MenuCommand("Импортировать результаты реэкспертизы", "loadReExpertise"), "IES.Client", "IES.Client.Resources.document_revert.ico", ToolbarButtonStyle.ImageAndText);
                }
                AppServices.MenuBuilder.AddCommand(entry2, new MenuCommand("Загрузить сведения об исполнении по банку", "ManualLoadBank"));
            }
            else if (AppServices.NumberHelper.ToInt(AppServices.ValueHelper.Normalize(AppServices.KindAccessor.GetKind(info))).Equals(0))
            {
                input = "ТФОМС";
            }
            // These three selection commands are added whatever the handler kind is.
            MenuNode entry3 = AppServices.MenuTree.GetMenuPath(root, @"Модуль реэкспертизы/Сервис/Выбрать для реэкспертизы");
            AppServices.MenuBuilder.AddCommand(entry3, new MenuCommand("Создать отбор по элементам акта экспертизы", "SmoActSelectionProcess"));
            AppServices.MenuBuilder.AddCommand(entry3, new MenuCommand("Создать отбор по законченным случаям", "SchetSluchAccSelectionProcess"));
            AppServices.MenuBuilder.AddCommand(entry3, new MenuCommand("Создать отбор по сведениям о случае", "SchetSluchSelectionProcess"));
            // This is the only place the flag is set, and only ever to true; BuildContextMenu uses
            // it to leave out the Expertise2 item for expertise act files.
            if (AppServices.TableHelper.GetValue(settings, "CanDeleteSmoAct") != null)
            {
                this.canDeleteSmoAct = true;
            }
            // The toolbar button needs the setting, but the menu command with the same command
            // name below is added either way.
            if (AppServices.TableHelper.GetValue(settings, "ManualLoadSmoAct") != null)
            {
                AppServices.ToolbarBuilder.AddButton(tree, new MenuCommand(AppServices.TextHelper.Format(@"", input), "ManualLoadSmoAct"), "IES.Client", "IES.Client.Resources.document_revert.ico", ToolbarButtonStyle.ImageAndText);
            }
            AppServices.MenuBuilder.AddCommand(entry2, new MenuCommand(AppServices.TextHelper.Format(@"", input), "ManualLoadSmoAct"));
            AppServices.TreeLinks.GetPlacements().Add(new CommandPlacement(AppServices.TextHelper.Format(@"", input), "SetTreeLinks", string.Empty));
            // Both act entries built below are appended to this toolbar node, so they share the
            // label chosen above.
            MenuNode entry4 = AppServices.MenuTree.GetToolbar(root, AppServices.TextHelper.Format(@"", input));
            MenuEntry entry5 = new MenuEntry();
            entry5.Caption = "Акты экспертизы";
            entry5.IsVisible = true;
            // The main act table is used only when the handler exists, has a non-empty code, and
            // main-act mode is on for that code; otherwise the plain act table is used.
            if ((info != null) && (!AppServices.StringHelper.IsEmpty(AppServices.CodeAccessor.GetCode(info)) && AppServices.MainActSettings.IsMainActMode(AppServices.CodeAccessor.GetCode(info))))
            {
                ((ICodedObject) entry5).Code = "IES.MAIN_SMO_ACT";
                ((ICodedObject) entry5).LinkedTable = "IES.MAIN_SMO_ACT";
            }
            else
            {
                ((ICodedObject) entry5).Code = "IES.SMO_ACT";
                ((ICodedObject) entry5).LinkedTable = "IES.SMO_ACT";
            }
            ((Collection<IMenuEntry>) entry4).Add((IMenuEntry) AppServices.MenuEntryAdapter.Adapt(AppServices.MenuEntryWrapper.Wrap(entry5)));
            // A new object is created rather than reused, because the first entry has already been
            // wrapped and added to the toolbar.
            entry5 = new MenuEntry();
            entry5.Caption = "Файлы актов";
            ((ICodedObject) entry5).Code = "IES.SMO_EXPERTISE_ACT";
            ((ICodedObject) entry5).LinkedTable = "IES.SMO_EXPERTISE_ACT";
            entry5.IsVisible = true;
            ((Collection<IMenuEntry>) entry4).Add((IMenuEntry) AppServices.MenuEntryAdapter.Adapt(AppServices.MenuEntryWrapper.Wrap(entry5)));
        }

        /// <summary>
        /// Starts from the default bindings for this module and appends the module's own; a null
        /// table binds a command without tying it to a table.
        /// </summary>
        public override List<OperationModels.CommandBinding> GetCommandBindings()
        {
            List<OperationModels.CommandBinding> list = AppServices.OperationRegistry.GetDefaultBindings(this);
            list.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.MAIN_SMO_ACT"));
            list.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.SMO_ACT"));
            list.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.SMO_ACT_ITEM"));
            list.Add(new OperationModels.CommandBinding("DropReExpertise", "IES.MEDICAL_REQUEST"));
            list.Add(new OperationModels.CommandBinding("ManualLoadSmoAct", (string) null));
            list.Add(new OperationModels.CommandBinding("ManualLoadBank", (string) null));
            list.Add(new OperationModels.CommandBinding("loadReExpertise", (string) null));
            list.Add(new OperationModels.CommandBinding("NewSelection", (string) null));
            list.Add(new OperationModels.CommandBinding("NewSelectionMain", (string) null));
            list.Add(new OperationModels.CommandBinding("NewSelectionFromSmoAct", (string) null));
            list.Add(new OperationModels.CommandBinding("NewSelectionFromSchetSluch", (string) null));
            list.Add(new OperationModels.CommandBinding("NewSelectionFromSchetSluchAccomplished", (string) null));
            list.Add(new OperationModels.CommandBinding("DoOpen", "IES.SMO_EXPERTISE_ACT"));
            list.Add(new OperationModels.CommandBinding("DoClose", "IES.SMO_EXPERTISE_ACT"));
            list.Add(new OperationModels.CommandBinding("SmoActSelectionProcess", (string) null));
            list.Add(new OperationModels.CommandBinding("SchetSluchAccSelectionProcess", (string) null));
            list.Add(new OperationModels.CommandBinding("SchetSluchSelectionProcess", (string) null));
            return list;
        }

        /// <summary>
        /// Adds items to the context menu by item type; the SmoExpertiseAct check runs separately
        /// from the act and claim branches.
        /// </summary>
        public void BuildContextMenu(MenuNode menu, BusinessObject item, string formName, ActionContext context)
        {
            // Both act types get the monitor and Expertise2 items; a selection item is added only
            // when the medical expertise module allows selections, with the command name matching
            // the act type.
            if ((item is MainSmoAct) || (item is SmoAct))
            {
                AppServices.StandardItems.AddStandard(menu, BusinessObject.Monitor);
                AppServices.StandardItems.AddStandard(menu, BusinessObject.Expertise2);
                if (MedicalExpertise.MedicalExpertiseModule.CanCreateSelections)
                {
                    if (item is SmoAct)
                    {
                        AppServices.ContextMenuBuilder.AddItem(menu, AppServices.MenuItemFactory.Create("Создать отбор", "NewSelection"), null, null);
                    }
                    if (item is MainSmoAct)
                    {
                        AppServices.ContextMenuBuilder.AddItem(menu, AppServices.MenuItemFactory.Create("Создать отбор", "NewSelectionMain"), null, null);
                    }
                }
            }
            else if (item is ClaimFields)
            {
                // In list context the drop command is always offered; elsewhere it is offered only
                // when the claim has a re-expertise value.
                if (context == ActionContext.List)
                {
                    AppServices.ContextMenuBuilder.AddItem(menu, AppServices.MenuItemFactory.Create("Удалить импортированную обработку", "DropReExpertise"), null, null);
                }
                else if (AppServices.ClaimAccessor.GetReExpertise((ClaimFields) item) != null)
                {
                    AppServices.ContextMenuBuilder.AddItem(menu, AppServices.MenuItemFactory.Create("Удалить импортированную обработку", "DropReExpertise"), null, null);
                }
            }
            // This is a separate check, not another else-if, so it is evaluated after the branches
            // above.
            SmoExpertiseAct entity = item as SmoExpertiseAct;
            if (entity != null)
            {
                AppServices.StandardItems.AddStandard(menu, BusinessObject.Monitor);
                // Once canDeleteSmoAct is true, expertise act files lose the Expertise2 item but
                // keep monitor.
                if (!this.canDeleteSmoAct)
                {
                    AppServices.StandardItems.AddStandard(menu, BusinessObject.Expertise2);
                }
                // A list can hold files in different states, so both Open and Close are inserted
                // there.
                if (context == ActionContext.List)
                {
                    AppServices.ContextMenuBuilder.InsertItem(menu, AppServices.MenuItemFactory.Create("Открыть", "DoOpen"), null, null);
                    AppServices.ContextMenuBuilder.InsertItem(menu, AppServices.MenuItemFactory.Create("Закрыть", "DoClose"), null, null);
                }
                else if (AppServices.ActAccessor.GetState(entity) != null)
                {
                    // A state value of 1 gives Open; an empty value or any other number, such as
                    // 2, gives Close. When the state object is null, neither item is added.
                    if (!AppServices.StringHelper.IsEmpty(AppServices.StateAccessor.GetValue(AppServices.ActAccessor.GetState(entity))) && (AppServices.NumberHelper.ToInt(AppServices.StateAccessor.GetValue(AppServices.ActAccessor.GetState(entity))) == 1))
                    {
                        AppServices.ContextMenuBuilder.InsertItem(menu, AppServices.MenuItemFactory.Create("Открыть", "DoOpen"), null, null);
                    }
                    else
                    {
                        AppServices.ContextMenuBuilder.InsertItem(menu, AppServices.MenuItemFactory.Create("Закрыть", "DoClose"), null, null);
                    }
                }
            }
        }
    }
}
