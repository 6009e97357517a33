/*
 * Adds the client-side economist tools for intermunicipal (MTR) accounts. At start-up it puts a
 * command into the account folder that opens a list of held accounts. It registers context menus
 * for marking a case as denied and for setting a hold date. ProcessClient runs those commands on
 * the client and always clears SendOnServer for them. The hold-date command asks for the date once
 * per head process, has the user pick a matching account when the case belongs to an
 * MTR_Schet_LPU, then runs a separate SetHoldDate process.
 */
namespace IXRARIX.Client
{
    using GEst.UI.Common;
    using IXRARIX.Expressions;
    using IXRARIX.Reestrs.Schets;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using RaldaVia.Client;
    using RaldaVia.Common;
    using RaldaVia.Entities;
    using RaldaVia.Expressions;

    /// <summary>
    /// Acts both as a module, through its overrides, and as a provider that adds or removes
    /// commands per form and context.
    /// </summary>
    internal class EconomistMTRextClientModule : ClientModuleBase, IContextMenuProvider
    {
        /// <summary>
        /// Creates the open-form command whose process object is the preconfigured form. The
        /// OpenReestrFormMtrDn case in ProcessClient unwraps that object into a ReestrListForm.
        /// </summary>
        public override void InitializeModule(ClientCommandCollection commands, Hashtable features)
        {
            var folder = commands.GetFolder("Счета-реестры/Межтерриториальные счета");

            var com = new Economist_MTR_FORM();
            com.Title = "Удержано с МО";
            com.Entity = "IXRARIX.MTR_SCHET_LPU";
            com.Context = this.Context;
            com.IsOpenForm = true;
            com.FilterColorOldName = "COLOR_TYPE";

            // Limits the list to accounts whose IsHeld flag is true.
            var filter = new FilterExpression();
            filter.Add(new ConditionExpression(MTR_Schet_LPU.pIsHeld, new ConstExpression(true)));
            com.FilterCondition = filter;

            ((Collection<ClientCommand>)folder).Add(CommandHelper.Prepare(Commands.CreateCommand(com.Title, "OpenReestrFormMtrDn", com)));
        }

        /// <summary>
        /// Extends the base menu list: MarkAsDenied for two case entities, the hold-date command
        /// for three, and OpenReestrFormMtrDn with no entity.
        /// </summary>
        public override List<ContextMenu> GetContextMenus()
        {
            var menus = base.GetContextMenus();

            menus.Add(new ContextMenu("MarkAsDenied", "IXRARIX.MTR_SCHET_SLUCH"));
            menus.Add(new ContextMenu("MarkAsDenied", "IXRARIX.SCHET_SLUCH_ACCOMPLISHED"));
            menus.Add(new ContextMenu(SetHoldDateClient, "IXRARIX.OMS_SCHET_SLUCH"));
            menus.Add(new ContextMenu(SetHoldDateClient, "IXRARIX.MTR_SCHET_SLUCH"));
            menus.Add(new ContextMenu(SetHoldDateClient, "IXRARIX.SCHET_SLUCH_ACCOMPLISHED"));

            menus.Add(new ContextMenu("OpenReestrFormMtrDn", null));

            return menus;
        }

        /// <summary>
        /// Routes by process name. Every handled branch clears SendOnServer, and names nothing here
        /// handles fall through untouched.
        /// </summary>
        public override void ProcessClient(Process process, ProcessOutput processOutput)
        {
            object context = process.GetParameter("Context");

            FormContext formContext = null;

            // formContext stays null when the process object is not a FormContext; the hold-date
            // branch then does nothing.
            if (process.Object is FormContext)
                formContext = (FormContext)process.Object;

            switch (process.Name)
            {
                case "OpenReestrFormMtrDn":
                    IForm form = null;

                    // Only a process carrying an Economist_MTR_FORM, as built in InitializeModule,
                    // yields a form; otherwise nothing opens.
                    if (process.Object is Economist_MTR_FORM)
                        form = new ReestrListForm((Economist_MTR_FORM)process.Object);

                    if (form != null)
                    {
                        form.Data = formContext;
                        process.Add(new Process("COMMAND_OPEN_FORM", form));
                    }
                    process.SendOnServer = false;
                    break;
                case "MarkAsDenied":
                    // MTR_Schet_Sluch is tried first; any other object falls through to the
                    // accomplished check, and an object of neither type is ignored.
                    var mtrSluch = process.Object as MTR_Schet_Sluch;

                    if (mtrSluch != null)
                    {
                        // The join and select load the linked accomplished record's status, so
                        // ACCOMPLISHED can be updated after Load. The case is saved before its
                        // accomplished record.
                        mtrSluch.Query.Join(Schet_SluchEntityExpression.pAccomplished);
                        mtrSluch.Query.Select(new PathExpression(Schet_SluchEntityExpression.pAccomplished, Schet_Sluch_Accomplished.pStatus));
                        mtrSluch.Load();
                        mtrSluch.STATUS.SetValue(3);
                        mtrSluch.Save();
                        mtrSluch.ACCOMPLISHED.STATUS.SetValue(3);
                        mtrSluch.ACCOMPLISHED.Save();
                    }
                    else
                    {
                        var accomplished = process.Object as Schet_Sluch_Accomplished;

                        if (accomplished != null)
                        {
                            // Joining the children makes GetChildren below return them, so every
                            // child gets the same status as the parent.
                            accomplished.Query.Join(Schet_Sluch_Accomplished.pChildren);
                            accomplished.Query.Select(new PathExpression(Schet_Sluch_Accomplished.pStatus));
                            accomplished.Load();
                            accomplished.STATUS.SetValue(3);
                            accomplished.Save();

                            foreach (Schet_SluchEntityExpression child in accomplished.GetChildren())
                            {
                                child.STATUS.SetValue(3);
                                child.Save();
                            }
                        }
                    }
                    process.SendOnServer = false;
                    break;
                default:
                    // Any unknown process name leaves SendOnServer as it was.
                    if (process.Name != SetHoldDateClient)
                        break;

                    process.SendOnServer = false;

                    if (formContext is Schet_SluchEntityExpression || formContext is Schet_Sluch_Accomplished)
                    { //удержание
                        Schet_SluchEntityExpression schetMO = null;
                        Schet_Sluch_Accomplished schetTER = null;

                        if (formContext is Schet_Sluch_Accomplished)
                        {
                            schetTER = (Schet_Sluch_Accomplished)formContext;
                            // The query is replaced, not extended. It loads the children together
                            // with the owner ID reached through the account target as an
                            // MTR_SCHET_LPU; the owner ID is read when the account filter is
                            // built.
                            schetTER.Query = new QueryExpression();
                            schetTER.Query.Join(Schet_Sluch_Accomplished.pChildren);
                            schetTER.Query.Select(new PathExpression(Schet_Sluch_Accomplished.pSchet, LinkExpression.pTarget, new EntityTypeExpression("IXRARIX.MTR_SCHET_LPU"), SchetExpression.pOwner, EntityFields.pID));
                            schetTER.Load();
                        }
                        else
                        {
                            schetMO = (Schet_SluchEntityExpression)formContext;
                            // Same owner-ID path as the accomplished branch, loaded directly on
                            // the case.
                            schetMO.Query = new QueryExpression(new PathExpression(Schet_SluchEntityExpression.pSchet, LinkExpression.pTarget, new EntityTypeExpression("IXRARIX.MTR_SCHET_LPU"), SchetExpression.pOwner, EntityFields.pID));
                            schetMO.Load();
                        }

                        // The date is kept on the head process so one dialog serves every row it
                        // runs for. A cancelled dialog stores null, which reads back like a
                        // missing value, so the next row asks again.
                        DateTime? holdDate = process.GetHeadProcess().GetParameterValue("HoldDate") as DateTime?;

                        if (!holdDate.HasValue)
                        {
                            var dateForm = new ChangeCloseDateForm();

                            if (dateForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                holdDate = dateForm.Date;
                            else
                                holdDate = null;

                            process.GetHeadProcess().SetParameterValue("HoldDate", holdDate);
                        }

                        if (holdDate.HasValue)
                        {
                            // && binds tighter than ||, so this is true when whichever of the two
                            // cases was loaded points to an MTR_Schet_LPU account.
                            if (schetMO != null && schetMO.SCHET.Value is MTR_Schet_LPU || schetTER != null && schetTER.SCHET.Value is MTR_Schet_LPU)
                            {
                                var filter = new FilterExpression();
                                var conditions = new FilterExpression();

                                // Restricts the choice to accounts with the same owner as the
                                // current case's account.
                                if (schetMO != null)
                                    conditions.Add(new ConditionExpression(new ConstExpression(((MTR_Schet_LPU)schetMO.SCHET.Value).OWNER.Entity.ID), new PathExpression(SchetExpression.pOwner, EntityFields.pID)));
                                else
                                    conditions.Add(new ConditionExpression(new ConstExpression(((MTR_Schet_LPU)schetTER.SCHET.Value).OWNER.Entity.ID), new PathExpression(SchetExpression.pOwner, EntityFields.pID)));

                                // NotLike with H% drops accounts whose color type code starts with
                                // H.
                                conditions.Add(new ConditionExpression(new PathExpression(SchetFields.pColorType, ColorTypeFields.pCode), new ConstExpression("H%"), CompareOperator.NotLike));

                                // The year field is converted to Int32 before it is compared with
                                // the hold date's year. For a hold date in March, only accounts
                                // with month 3 and that same year match.
                                var yearArguments = new ArgumentList();
                                yearArguments.Add(new PathExpression(SchetFields.pYear));
                                yearArguments.Add(new ConstExpression("Int32"));
                                conditions.Add(new ConditionExpression(new DatePartExpression(DatePart.Year, new ConstExpression(holdDate.Value)), new ConvertExpression(yearArguments)));
                                conditions.Add(new ConditionExpression(new DatePartExpression(DatePart.Month, new ConstExpression(holdDate.Value)), new PathExpression(SchetFields.pMonth)));
                                conditions.Add(new ConditionExpression(new PathExpression(SchetFields.pStatus), new EnumValueExpression(1, "IXRARIX.MTR_SCHET_LPU", "Status")));

                                // An OR group, so accounts whose IsHeld is false or not set both
                                // qualify.
                                var heldFilter = new FilterExpression(FilterGroupType.Or);
                                heldFilter.Add(new ConditionExpression(new PathExpression(MTR_Schet_LPU.pIsHeld), new ConstExpression(false)));
                                heldFilter.Add(new ConditionExpression(new PathExpression(MTR_Schet_LPU.pIsHeld), new ConstExpression(null)));
                                conditions.Add(heldFilter);

                                filter.Add(conditions);

                                var schetForm = new Economist_MTR_FORM();
                                schetForm.Entity = "IXRARIX.MTR_SCHET_LPU";
                                schetForm.IsSelectForm = true;
                                schetForm.Title = "Укажите счёт по дате удержания";
                                schetForm.FilterCondition = filter;
                                // The account form works as a picker. A result that is not an
                                // MTR_Schet_LPU counts as no choice and shows the warning.
                                var res = FormManagementService.ShowForm(schetForm) as MTR_Schet_LPU;

                                if (res != null)
                                {
                                    // A single case takes the chosen account itself; for an
                                    // accomplished record, each loaded child takes it instead.
                                    if (schetMO != null)
                                        schetMO.SetFormResult(res);
                                    else
                                        foreach (FormContext f in schetTER.GetChildren())
                                            ((Schet_SluchEntityExpression)f).SetFormResult(res);

                                    // The hold date goes to a separate SetHoldDate process, run
                                    // only after an account has been chosen.
                                    var p = new Process("SetHoldDate", formContext);
                                    p.SetParameterValue("HoldDate", holdDate.Value);
                                    p.Run();
                                }
                                else
                                    System.Windows.Forms.MessageBox.Show("Не выбран счёт на данную дату!");
                            }
                            else
                            {
                                // Cases whose account is not an MTR_Schet_LPU get the date without
                                // picking an account.
                                var p = new Process("SetHoldDate", formContext);
                                p.SetParameterValue("HoldDate", holdDate.Value);
                                p.Run();
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// For Execute requests the commands are added without checks. For other request types they
        /// appear only when the case's SCHET target has the expected type: Schet_MO_Expression in
        /// the Work context, MTR_Schet_LPU in the module's own Context.
        /// </summary>
        public void GetContextMenu(ClientCommandCollection collection, FormContext form, string context, ContextMenuRequestType requestType)
        {
            var schetEntity = form as MTR_Schet_Sluch;

            if (schetEntity != null && context == "Work")
            {
                if (requestType == ContextMenuRequestType.Execute)
                {
                    collection.Add(Commands.CreateCommand("Удержать с МО", "MarkAsDenied"));
                    collection.Add(Commands.CreateCommand("Проставить дату удержания", SetHoldDateClient));
                }
                else if (schetEntity.SCHET != null && schetEntity.SCHET.Value is Schet_MO_Expression)
                {
                    collection.Add(Commands.CreateCommand("Удержать с МО", "MarkAsDenied"));
                    collection.Add(Commands.CreateCommand("Проставить дату удержания", SetHoldDateClient));
                }
            }

            // OMS cases get only the hold-date command, and only in the module's own Context.
            var schetOms = form as OMS_Schet_Sluch;

            if (schetOms != null && context == Context)
            {
                if (requestType == ContextMenuRequestType.Execute)
                    collection.Add(Commands.CreateCommand("Проставить дату удержания", SetHoldDateClient));
                else if (schetOms.SCHET != null && schetOms.SCHET.Value is MTR_Schet_LPU)
                    collection.Add(Commands.CreateCommand("Проставить дату удержания", SetHoldDateClient));
            }

            var schetTer = form as Schet_Sluch_Accomplished;

            if (schetTer != null && context == "Work")
            {
                if (requestType == ContextMenuRequestType.Execute)
                {
                    collection.Add(Commands.CreateCommand("Удержать с МО", "MarkAsDenied"));
                    collection.Add(Commands.CreateCommand("Проставить дату удержания", SetHoldDateClient));
                }
                else if (schetTer.SCHET != null && schetTer.SCHET.Value is Schet_MO_Expression)
                {
                    collection.Add(Commands.CreateCommand("Удержать с МО", "MarkAsDenied"));
                    collection.Add(Commands.CreateCommand("Проставить дату удержания", SetHoldDateClient));
                }
            }

            // A Schet_Sluch_Accomplished can match both this block and the Work block above only
            // if Context equals Work. In that case it would get the commands from both blocks.
            if (schetTer != null && context == Context)
            {
                if (requestType == ContextMenuRequestType.Execute)
                    collection.Add(Commands.CreateCommand("Проставить дату удержания", SetHoldDateClient));
                else if (schetTer.SCHET != null && schetTer.SCHET.Value is MTR_Schet_LPU)
                    collection.Add(Commands.CreateCommand("Проставить дату удержания", SetHoldDateClient));
            }

            // Runs after all the additions above and removes the two status commands for accounts
            // and cases in the module's own Context.
            if (form is MTR_Schet_LPU || form is Schet_SluchEntityExpression)
            {
                if (context == Context)
                {
                    collection.RemoveContextMenu(Schet_SluchEntityExpression.MarkAsDenied);
                    collection.RemoveContextMenu(Schet_SluchEntityExpression.MarkAsAccepted);
                }
            }
        }
    }

}
