/*
 * Adds a "denied" registry folder entry to the main menu, declares which commands this module
 * handles for which object types, runs those commands, and adds the matching buttons to object
 * context menus. GetDependencyRules routes the three command names to ProcessCommand.
 * InitializeModule and AddContextMenuItems create the buttons that raise those commands.
 * ProcessCommand opens the denied registry form, marks a case or an account with status 3, or sets
 * a hold date. Setting a hold date first gets a date from the process parameters or from a dialog.
 * It may then let the user pick a matching GridEvent record, which is assigned as DenialReestr
 * before a separate SetHoldDate process is started.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using RaldaVia.Common;
using RaldaVia.Client;
using AppServices;
using OperationModels;
using ParameterFactory;
using ValueFactory;

namespace App.Billing.Registry
{
    /// <summary>
    /// Both contributes UI (a main-menu entry and context-menu buttons) and handles the commands
    /// those buttons raise; IClientModule2 supplies the context-menu hook AddContextMenuItems.
    /// </summary>
    internal class HoldDateClientModule : RaldaVia.Client.ClientModuleBase, IClientModule2
    {
        /// <summary>
        /// The MenuEntry built here is passed as the command's context object, and ProcessCommand
        /// builds the form from that same entry.
        /// </summary>
        public override void InitializeModule(MenuNode menu, Hashtable context)
        {
            var folder = menu.AddFolder("Счета-реестры/Межтерриториальные счета");
            var aForm = new MenuEntry();
            aForm.Caption = "Удержано с МО";
            ((ICodedObject)aForm).ObjectType = "IES.MTR_SCHET_LPU";
            ((ICodedObject)aForm).Component = "denied";
            // Rows are coloured from the COLOR_TYPE field, and the entry's filter keeps only rows
            // whose GridEvent.Denied is true.
            aForm.UseColoring = true;
            aForm.ColorField = "COLOR_TYPE";
            var colorRestrictions = new FilterGroup();
            colorRestrictions.Add(new FilterCondition(GridEvent.Denied, new BoolValue(true)));
            aForm.Filter = colorRestrictions;
            // The command name must match the binding in GetDependencyRules and the branch in
            // ProcessCommand, or the menu click reaches no handler.
            folder.Add(MenuCommand.Make(aForm.Caption, "OpenReestrFormMtrDn", aForm).AsMenuEntry());
        }

        public override List<CommandBinding> GetDependencyRules()
        {
            // Starts from the registry's list for this module and appends bindings; each pairs a
            // command name with an object type, so the same two commands apply to three case
            // types.
            List<CommandBinding> commands = OperationRegistry.CreateList(this);
            commands.Add(new CommandBinding("MarkAsDenied", "IES.OMS_SCHET_SLUCH"));
            commands.Add(new CommandBinding("MarkAsDenied", "IES.MTR_SCHET_SLUCH"));
            commands.Add(new CommandBinding("MarkAsDenied", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            commands.Add(new CommandBinding("SetHoldDateClient", "IES.OMS_SCHET_SLUCH"));
            commands.Add(new CommandBinding("SetHoldDateClient", "IES.MTR_SCHET_SLUCH"));
            commands.Add(new CommandBinding("SetHoldDateClient", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            // The form-opening command is bound without an object type; its context is a
            // MenuEntry, not a business object.
            commands.Add(new CommandBinding("OpenReestrFormMtrDn", (string)null));
            return commands;
        }

        /// <summary>
        /// Dispatches on the command name; every handled branch calls SetContinue(false), and
        /// unknown names fall through without effect.
        /// </summary>
        public override void ProcessCommand(Process proc, ProcessOutput output)
        {
            proc.HasContext("Context");
            BusinessObject contextObject = null;
            // contextObject stays null when the context is not a BusinessObject, as with the
            // MenuEntry of the open command, so SetFormContext then receives null.
            if (proc.GetContextObject() is BusinessObject) contextObject = (BusinessObject)proc.GetContextObject();
            //Проведение операции
            string command = proc.GetCommandName();
            if (command == "OpenReestrFormMtrDn")
            {
                GEst.UI.Common.IForm form = null;
                // Only a MenuEntry context yields a form; for any other context nothing opens, but
                // processing still stops.
                if (proc.GetContextObject() is MenuEntry)
                {
                    form = new DeniedReestrForm((MenuEntry)proc.GetContextObject());
                }
                if (form != null)
                {
                    form.SetFormContext(contextObject);
                    // The form is opened indirectly, by queuing a COMMAND_OPEN_FORM child process
                    // that carries it.
                    proc.AddProcess(new Process("COMMAND_OPEN_FORM", form));
                }
                proc.SetContinue(false);
                return;
            }
            if (command == "MarkAsDenied")
            {
                // Two context types are accepted: a CorrectableItem marks itself and its parent
                // account, while an OmsAccount marks itself and each linked record; any other type
                // is ignored.
                CorrectableItem item = proc.GetContextObject() as CorrectableItem;
                if (item != null)
                {
                    // The Account reference and its State path are loaded before editing so that
                    // item.Account.State can be set and saved afterwards.
                    item.Loader.Load(AccessRights.AccountField);
                    item.Loader.LoadPath(new AccessList(new AccessRightItem[] { AccessRights.AccountField, OmsAccount.StateField }));
                    // Both objects get the same value; the item is edited and saved first, and
                    // then the account is saved in a call of its own.
                    item.BeginEdit();
                    item.Status.Value = 3;
                    item.Save();
                    item.Account.State.Value = 3;
                    item.Account.Save();
                }
                else
                {
                    OmsAccount account = proc.GetContextObject() as OmsAccount;
                    if (account != null)
                    {
                        // The MtrAccounts collection must be loaded before the loop below iterates
                        // it; an empty collection leaves only the account updated.
                        account.Loader.Load(OmsAccount.MtrAccountsField);
                        account.Loader.LoadPath(new AccessList(OmsAccount.StateField));
                        account.BeginEdit();
                        account.State.Value = 3;
                        account.Save();
                        // Each linked record is saved one by one.
                        foreach (AccessRights mtrAccount in account.MtrAccounts)
                        {
                            mtrAccount.Status.Value = 3;
                            mtrAccount.Save();
                        }
                    }
                }
                proc.SetContinue(false);
                return;
            }
            if (command == "SetHoldDateClient")
            {
                // Continuation is cleared up front, so every exit below, including a cancelled
                // dialog, stops further handling.
                proc.SetContinue(false);

                // Any other context type falls through with no action.
                if (contextObject is AccessRights || contextObject is OmsAccount)
                {
                    AccessRights mtrSchetSl = null;
                    OmsAccount oms = null;

                    if (contextObject is OmsAccount)
                    {
                        oms = (OmsAccount)contextObject;
                        // For an account, the attribute rule, the MtrAccounts collection (used
                        // when assigning DenialReestr) and the path to the registry's Lpu
                        // InternalId (used in the filter) are loaded before editing begins.
                        oms.LoadAttributes(new ActAttributeRule());
                        oms.Loader.Load(OmsAccount.MtrAccountsField);
                        oms.Loader.LoadPath(new AccessList(new AccessRightItem[] { OmsAccount.ReestrField, ReestrFields.Items, new ConstantValue("IES.MTR_SCHET_LPU"), SelectionEvent.Lpu, LpuFields.InternalId }));
                        oms.BeginEdit();
                    }
                    else
                    {
                        mtrSchetSl = (AccessRights)contextObject;
                        // A single record loads the same Lpu InternalId path through its attribute
                        // rule.
                        mtrSchetSl.LoadAttributes(new ActAttributeRule(new AccessList(new AccessRightItem[] { AccessRights.ReestrField, ReestrFields.Items, new ConstantValue("IES.MTR_SCHET_LPU"), SelectionEvent.Lpu, LpuFields.InternalId })));
                        mtrSchetSl.BeginEdit();
                    }

                    // A caller may supply HoldDate in advance; the dialog is shown only when it is
                    // absent.
                    DateTime? holdDate = proc.Parameters["HoldDate"] as DateTime?;
                    if (holdDate == null)
                    {
                        CloseDateDialog dlg = new CloseDateDialog();
                        if (dlg.ShowDialog() == DialogResult.OK)
                        {
                            holdDate = dlg.SelectedDate;
                        }
                        else
                        {
                            holdDate = null;
                        }
                        // The dialog result is written back to the parameters; after a cancel the
                        // stored value is null, so it still reads as absent.
                        proc.Parameters["HoldDate"] = holdDate;
                    }

                    // With no date, the branch ends without starting SetHoldDate.
                    if (holdDate != null)
                    {
                        // Only when the registry value is a GridEvent is the user asked to pick a
                        // record; otherwise control goes straight to the direct SetHoldDate call
                        // at the end.
                        if ((mtrSchetSl != null && mtrSchetSl.Reestr.Value is GridEvent) ||
                            (oms != null && oms.Reestr.Value is GridEvent))
                        {
                            FilterGroup filter = new FilterGroup();
                            // All conditions in this group must hold: same Lpu InternalId as the
                            // context's registry, Number starting with H, matching year and month,
                            // Status 1, and Denied false or null.
                            FilterGroup conditions = new FilterGroup();
                            if (mtrSchetSl != null)
                            {
                                conditions.Add(new FilterCondition(new BoolValue(((GridEvent)mtrSchetSl.Reestr.Value).Lpu.InternalId.Value),
                                                                   new AccessList(new AccessRightItem[] { SelectionEvent.Lpu, LpuFields.InternalId })));
                            }
                            else
                            {
                                conditions.Add(new FilterCondition(new BoolValue(((GridEvent)oms.Reestr.Value).Lpu.InternalId.Value),
                                                                   new AccessList(new AccessRightItem[] { SelectionEvent.Lpu, LpuFields.InternalId })));
                            }
                            // Like with "H%" is a prefix match on the text of Number.
                            conditions.Add(new FilterCondition(new AccessList(new AccessRightItem[] { AccessRights.Number, PathKind.Text }),
                                                               new BoolValue("H%"),
                                                               ValueKind.Like));
                            ObjectArray yearArguments = new ObjectArray();
                            yearArguments.Add(new AccessList(AccessRights.Year));
                            yearArguments.Add(new BoolValue("Int32"));
                            // The year part of the hold date is compared with Year cast to Int32;
                            // for example, a hold date in March matches only records whose Month
                            // is 3 and whose cast Year equals the hold date's year.
                            conditions.Add(new FilterCondition(new DatePartValue(DateUnit.Year, new BoolValue(holdDate.Value)),
                                                               new CastExpression(yearArguments)));
                            conditions.Add(new FilterCondition(new DatePartValue(DateUnit.Month, new BoolValue(holdDate.Value)),
                                                               new AccessList(AccessRights.Month)));
                            conditions.Add(new FilterCondition(new AccessList(AccessRights.Status),
                                                               new IntegerValue(1, "IES.MTR_SCHET_LPU", "Status")));
                            // This OR group is nested inside the AND conditions, so it accepts
                            // records that are either not denied or have no Denied value.
                            FilterGroup deniedGroup = new FilterGroup(FilterOperation.Or);
                            deniedGroup.Add(new FilterCondition(new AccessList(GridEvent.Denied), new BoolValue(false)));
                            deniedGroup.Add(new FilterCondition(new AccessList(GridEvent.Denied), new BoolValue((BoolValue)null)));
                            conditions.Add(deniedGroup);
                            filter.Add(conditions);

                            MenuEntry selectEntry = new MenuEntry();
                            ((ICodedObject)selectEntry).ObjectType = "IES.MTR_SCHET_LPU";
                            // SelectMode turns the grid into a picker; a cancelled choice, or a
                            // pick that is not a GridEvent, gives null.
                            selectEntry.SelectMode = true;
                            selectEntry.Caption = "Укажите счёт по дате удержания";
                            selectEntry.Filter = filter;
                            GridEvent reestr = SelectionDialog.SelectObject(selectEntry) as GridEvent;
                            if (reestr != null)
                            {
                                // A single record gets the picked registry directly, while an
                                // account passes it to each of its linked MtrAccounts items.
                                if (mtrSchetSl != null)
                                {
                                    mtrSchetSl.DenialReestr = reestr;
                                }
                                else
                                {
                                    foreach (AccessRights item in oms.MtrAccounts)
                                    {
                                        item.DenialReestr = reestr;
                                    }
                                }
                                // No Save is called here; the objects with DenialReestr set are
                                // passed as the context of the SetHoldDate process, together with
                                // the date.
                                Process holdProcess = new Process("SetHoldDate", contextObject);
                                holdProcess.SetParameter("HoldDate", holdDate.Value);
                                holdProcess.Start();
                                return;
                            }
                            // Without a picked record the user is told so, and SetHoldDate is not
                            // started.
                            MessageBox.Show("Не выбран счёт на данную дату!");
                            return;
                        }
                        // For a registry value that is not a GridEvent, SetHoldDate runs with the
                        // date only, and DenialReestr is left unchanged.
                        Process setHoldDate = new Process("SetHoldDate", contextObject);
                        setHoldDate.SetParameter("HoldDate", holdDate.Value);
                        setHoldDate.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Four independent checks follow, each keyed by object type and component. With
        /// ActionContext.None the buttons are always added. Otherwise, the Work component needs an
        /// OutgoingInvoice registry, and the denied component needs a GridEvent registry.
        /// </summary>
        public void AddContextMenuItems(MenuNode menu, BusinessObject item, string component, ActionContext context)
        {
            CorrectableItem correctable = item as CorrectableItem;
            if (correctable != null && component == "Work")
            {
                if (context == ActionContext.None)
                {
                    menu.AddButton(MenuCommand.Make("Удержать с МО", "MarkAsDenied"), null, null);
                    menu.AddButton(MenuCommand.Make("Проставить дату удержания", "SetHoldDateClient"), null, null);
                }
                else if (correctable.Reestr != null && correctable.Reestr.Value is OutgoingInvoice)
                {
                    menu.AddButton(MenuCommand.Make("Удержать с МО", "MarkAsDenied"), null, null);
                    menu.AddButton(MenuCommand.Make("Проставить дату удержания", "SetHoldDateClient"), null, null);
                }
            }
            MtrCase mtrCase = item as MtrCase;
            // In the denied component only the hold-date button is offered; MarkAsDenied appears
            // only under Work.
            if (mtrCase != null && component == "denied")
            {
                if (context == ActionContext.None)
                {
                    menu.AddButton(MenuCommand.Make("Проставить дату удержания", "SetHoldDateClient"), null, null);
                }
                else if (mtrCase.Reestr != null && mtrCase.Reestr.Value is GridEvent)
                {
                    menu.AddButton(MenuCommand.Make("Проставить дату удержания", "SetHoldDateClient"), null, null);
                }
            }
            OmsAccount account = item as OmsAccount;
            if (account != null && component == "Work")
            {
                if (context == ActionContext.None)
                {
                    menu.AddButton(MenuCommand.Make("Удержать с МО", "MarkAsDenied"), null, null);
                    menu.AddButton(MenuCommand.Make("Проставить дату удержания", "SetHoldDateClient"), null, null);
                }
                else if (account.Reestr != null && account.Reestr.Value is OutgoingInvoice)
                {
                    menu.AddButton(MenuCommand.Make("Удержать с МО", "MarkAsDenied"), null, null);
                    menu.AddButton(MenuCommand.Make("Проставить дату удержания", "SetHoldDateClient"), null, null);
                }
            }
            // The same object is cast again; since the component cannot be both Work and denied,
            // at most one of the two OmsAccount blocks adds buttons.
            OmsAccount deniedAccount = item as OmsAccount;
            if (deniedAccount != null && component == "denied")
            {
                if (context == ActionContext.None)
                {
                    menu.AddButton(MenuCommand.Make("Проставить дату удержания", "SetHoldDateClient"), null, null);
                }
                else if (deniedAccount.Reestr != null && deniedAccount.Reestr.Value is GridEvent)
                {
                    menu.AddButton(MenuCommand.Make("Проставить дату удержания", "SetHoldDateClient"), null, null);
                }
            }
            // Applies in the denied component for GridEvent or AccessRights objects, independently
            // of the blocks above.
            if (item is GridEvent || item is AccessRights)
                if (component == "denied")
                {
                    menu.AddToBlackList(BusinessObject.Monitor);
                    menu.AddToBlackList(BusinessObject.Expertise2);
                }
        }
    }
}
