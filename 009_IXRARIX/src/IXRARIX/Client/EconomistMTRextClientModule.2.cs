/*
 * Wires up client-side handling of hold ("удержание") actions for case and invoice entities.
 * ActionModule adds a menu command that opens a register form of held MTR_SCHET_LPU invoices.
 * AcionClientModule offers the "MarkAsDenied" and SetHoldDateClient commands depending on entity
 * type, context and selection mode. GetBEProcessingsForFeature ties those processing names to
 * entity tables, and ClientProcessing handles them all on the client. For the hold date, the date
 * is asked once and stored on the head process, the case may be linked to a matching unheld LPU
 * invoice, and then a separate "SetHoldDate" process is run.
 */
using IXRARIX.Entities;
using PriteTra.Expression;
using PriteTra.Reporting;
using PriteTra.UI.Common;
using PriteTra.UI.Controls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Xml.Serialization;
using PriteTra.Dorvifen.Common.UI.Controls;
using IXRARIX.UI.SchetFilter;
using PriteTra.Dorvifen.UI.Common;
using RaldaVia.Windows;
using System.Data.SqlTypes;

namespace IXRARIX.Client
{
    /// <summary>
    /// Implements both the ClientModuleBase overrides and IActionModule, so the same class builds
    /// menu commands, declares which processings it handles, and runs them in ClientProcessing.
    /// </summary>
    class EconomistMTRextClientModule : RaldaVia.Client.ClientModuleBase, IActionModule
    {
        /// <summary>
        /// Looks up the existing command group by its path string and adds one command to it; an
        /// unknown path would leave com without a usable group, so the key must match an existing
        /// group.
        /// </summary>
        public override void ActionModule(RaldaVia.Client.Command.CommandCollection commands, Hashtable features)
        {
            RaldaVia.Client.Command.CommandCollection com = commands["Счета-реестры/Межтерриториальные счета"];
            // The filter object is passed as the command's argument and comes back as
            // process.Object in the "OpenReestrFormMtrDn" branch of ClientProcessing, which builds
            // the form from it.
            RaldaVia.Client.Command.SelectFilterCommon reestrDn = new RaldaVia.Client.Command.SelectFilterCommon();
            reestrDn.CaptionText = "Удержано с МО";
            reestrDn.SelectObjectTableName = "IXRARIX.MTR_SCHET_LPU";
            reestrDn.ContextName = Context;
            reestrDn.ClosePage = true;
            reestrDn.ColorTypeColumnName = "COLOR_TYPE";
            EntityFilter reestrDnFilter = new EntityFilter();
            // Only invoices with IsHold equal to true are listed, the opposite of the selection
            // built in the hold-date branch, which accepts false or null.
            reestrDnFilter.Add(new RaldaVia.Expressions.EqualityPredicate(MTR_SCHET_LPU.siaIsHold, new RaldaVia.Query.UTConstant(true)));
            reestrDn.HorizontalPredicatesSelect = reestrDnFilter;

            com.Add(new RaldaVia.Client.Command.Command(reestrDn.CaptionText, "OpenReestrFormMtrDn", reestrDn));
        }
        /// <summary>
        /// Extends the base list so the framework routes these processing names for these tables to
        /// ClientProcessing; a name missing here would not reach the matching case.
        /// </summary>
        public override System.Collections.Generic.List<RaldaVia.Client.BEProcessingsForFeature> GetBEProcessingsForFeature()
        {
            List<RaldaVia.Client.BEProcessingsForFeature> list = base.GetBEProcessingsForFeature();
            list.Add(new RaldaVia.Client.BEProcessingsForFeature("MarkAsDenied", "IXRARIX.MTR_SCHET_SLUCH"));
            list.Add(new RaldaVia.Client.BEProcessingsForFeature("MarkAsDenied", "IXRARIX.SCHET_SLUCH_ACCOMPLISHED"));
            // The same SetHoldDateClient name is registered for three case tables, and
            // ClientProcessing tells them apart only by checking the entity type.
            list.Add(new RaldaVia.Client.BEProcessingsForFeature(SetHoldDateClient, "IXRARIX.OMS_SCHET_SLUCH"));
            list.Add(new RaldaVia.Client.BEProcessingsForFeature(SetHoldDateClient, "IXRARIX.MTR_SCHET_SLUCH"));
            list.Add(new RaldaVia.Client.BEProcessingsForFeature(SetHoldDateClient, "IXRARIX.SCHET_SLUCH_ACCOMPLISHED"));
            // Registered without a table, matching the menu command from ActionModule, whose
            // object is a filter rather than an entity.
            list.Add(new RaldaVia.Client.BEProcessingsForFeature("OpenReestrFormMtrDn"));
            return list;
        }

        public override void ClientProcessing(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            process.GetParameter("Context");

            // Stays null when the processed object is not an EntityBase, for example the filter
            // passed by the register command.
            EntityBase entity = null;
            //  Выбранный объект
            if (process.Object is EntityBase)
            {
                entity = (EntityBase)process.Object;
            }

            // Every handled case sets SendOnServer to false, so these processings finish on the
            // client; any other name falls to default and leaves the flag untouched.
            switch (process.Name)
            {
                #region "OpenReestrFormMtrDn"
                case "OpenReestrFormMtrDn":
                    IForm form = null;

                    if (process.Object is RaldaVia.Client.Command.SelectFilterCommon)
                    {
                        // The form is only created when the object is the filter from
                        // ActionModule; any other object leaves form null and nothing is opened.
                        form = new IXRARIX.Client.ReestrListForm((RaldaVia.Client.Command.SelectFilterCommon)process.Object);
                    }

                    if (form != null)
                    {
                        form.Data = entity;
                        // Opening is delegated by adding a child "COMMAND_OPEN_FORM" process
                        // carrying the form instead of showing it directly.
                        process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                    }

                    process.SendOnServer = false;
                    break;
                #endregion

                #region "MarkAsDenied"

                case "MarkAsDenied":
                    if (process.Object is IXRARIX.Entities.MTR_SCHET_SLUCH)
                    {
                        IXRARIX.Entities.MTR_SCHET_SLUCH MarkSchetSluch = process.Object as IXRARIX.Entities.MTR_SCHET_SLUCH;
                        // The load options are set before Reload so the reload brings in the
                        // linked accomplished case and its medical request items, which the lines
                        // below touch.
                        MarkSchetSluch.LoadOptions.LoadCollection( SCHET_SLUCH.sipSchetSluchAccomplished);
                        MarkSchetSluch.LoadOptions.SetExpand(
                            new Path((BEPropertyInfo)SCHET_SLUCH.sipSchetSluchAccomplished, (BEPropertyInfo)SCHET_SLUCH_ACCOMPLISHED.sicMedicalRequestItems)
                        );
                        MarkSchetSluch.Reload();
                        // Both the case and its accomplished case are flagged as modified here;
                        // nothing is saved in this branch.
                        MarkSchetSluch.Corrected.Set(Modify.Modified);
                        MarkSchetSluch.SetModified();
                        MarkSchetSluch.SchetSluchAccomplished.Corrected.Set(Modify.Modified);
                        MarkSchetSluch.SchetSluchAccomplished.SetModified();
                    }
                    // Checked separately rather than with else, so an object matching both types
                    // would go through both blocks.
                    if (process.Object is IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED)
                    {
                        IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED MarkSchetSluchAcc = process.Object as IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED;
                        MarkSchetSluchAcc.LoadOptions.LoadCollection(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs);
                        MarkSchetSluchAcc.LoadOptions.SetExpand(
                            new Path(SCHET_SLUCH_ACCOMPLISHED.sicMedicalRequestItems)
                        ); 
                        MarkSchetSluchAcc.Reload();
                        MarkSchetSluchAcc.Corrected.Set(Modify.Modified);
                        MarkSchetSluchAcc.SetModified();

                        // Every case in the SchetSluchs collection, loaded by the reload above, is
                        // flagged as well, so the whole group carries the mark.
                        foreach (IXRARIX.Entities.SCHET_SLUCH schetSluch in MarkSchetSluchAcc.SchetSluchs)
                        {
                            schetSluch.Corrected.Set(Modify.Modified);
                            schetSluch.SetModified();
                        }
                    }
                    process.SendOnServer = false;
                    break;

                #endregion

                #region "SetHoldDate"
                default:
                    // default only serves the hold-date processing; any other unknown name exits
                    // without changes.
                    if (process.Name != SetHoldDateClient)
                        break;
                    process.SendOnServer = false;
                    if(entity is IXRARIX.Entities.SCHET_SLUCH||entity is SCHET_SLUCH_ACCOMPLISHED)
                    {
                        SCHET_SLUCH schetSluch = null;
                        SCHET_SLUCH_ACCOMPLISHED schetSluchAcc = null;
                        if (entity is SCHET_SLUCH_ACCOMPLISHED)
                        {
                            schetSluchAcc = (IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED)entity;

                            // Set to an empty PropFilter before the reload, whereas a single case
                            // gets a filter on the invoice path below.
                            schetSluchAcc.RowFilter = new PropFilter();

                            schetSluchAcc.LoadOptions.LoadCollection(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs);
                            // The expanded path loads the record, its invoice as MTR_SCHET_LPU,
                            // and that invoice's CODE_MO.MCOD, which the filter below reads
                            // through SchetZap.Schet.
                            schetSluchAcc.LoadOptions.SetExpand(
                                new Path(SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, new Schets("IXRARIX.MTR_SCHET_LPU"), OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD)
                            );
                            schetSluchAcc.Reload();

                        }
                        else
                        {
                            schetSluch = (IXRARIX.Entities.SCHET_SLUCH)entity;
                            // The case itself is reloaded with the same invoice path so that
                            // SchetZap.Schet and CODE_MO.MCOD are available for the type check and
                            // filter below.
                            schetSluch.RowFilter = new PropFilter(
                                new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, new Schets("IXRARIX.MTR_SCHET_LPU"), OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD)
                            );
                            schetSluch.Reload();
                        }

                        // The date is kept on the head process, so when one run covers several
                        // selected cases, only the first one opens the dialog and the rest reuse
                        // its date.
                        DateTime? holdDate = process.GetHeadProcess().GetParameterValue("HoldDate") as DateTime?;
                        
                        if (holdDate == null)
                        {
                            ChangeCloseDateForm f = new ChangeCloseDateForm();
                            // Cancelling stores null, so the next case in the same run will show
                            // the dialog again.
                            if (f.ShowDialog() == DialogResult.OK)
                                holdDate = f.Date;
                            else
                                holdDate = null;
                            process.GetHeadProcess().SetParameterValue("HoldDate", holdDate);
                        }
                        if (holdDate != null)
                        {
                            // Only cases whose invoice is an MTR_SCHET_LPU need a target invoice
                            // chosen; every other case goes straight to the SetHoldDate process in
                            // the else branch.
                            if ((schetSluch != null && schetSluch.SchetZap.Schet is IXRARIX.Entities.MTR_SCHET_LPU) ||
                                (schetSluchAcc != null && schetSluchAcc.SchetZap.Schet is IXRARIX.Entities.MTR_SCHET_LPU))
                            {
                                EntityFilter schetFilter = new EntityFilter();
                                EntityFilter schetFilterForCode = new EntityFilter();
                                if (schetSluch != null)
                                {
                                    // The candidate invoices must carry the same MCOD as the
                                    // case's own invoice; this reads through SchetZap.Schet and
                                    // CODE_MO without null checks, relying on the reload above.
                                    schetFilterForCode.Add(new RaldaVia.Expressions.EqualityPredicate(new RaldaVia.Query.UTConstant(((IXRARIX.Entities.MTR_SCHET_LPU)schetSluch.SchetZap.Schet).CODE_MO.MCOD.Value), new Path( OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD )));
                                }
                                else
                                {
                                    schetFilterForCode.Add(new RaldaVia.Expressions.EqualityPredicate(new RaldaVia.Query.UTConstant(((IXRARIX.Entities.MTR_SCHET_LPU)schetSluchAcc.SchetZap.Schet).CODE_MO.MCOD.Value), new Path(OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD)));
                                }

                                // A Like comparison on the attached file name with the pattern
                                // "H%", so only invoices whose file name starts with H qualify.
                                schetFilterForCode.Add(new RaldaVia.Expressions.EqualityPredicate(new Path(IXRARIX.Entities.SCHET.silSchetFile, RaldaVia.Entities.FILE.siaName), new RaldaVia.Query.UTConstant("H%"), SqlComparisonType.Like));

                                // The invoice's YEAR is cast to Int32 before it is compared with
                                // the year of the hold date, and the month is compared the same
                                // way on the next lines.
                                DatePartFunction holdYear = new DatePartFunction(DatePartType.Year, new RaldaVia.Query.UTConstant(holdDate.Value));
                                FunctionArguments yearArguments = new FunctionArguments();
                                yearArguments.Add(new Path(SCHET.siaYEAR));
                                yearArguments.Add(new RaldaVia.Query.UTConstant("Int32"));
                                schetFilterForCode.Add(new RaldaVia.Expressions.EqualityPredicate(holdYear, new CastFunction(yearArguments)));

                                // For example, a hold date in month 3 only matches invoices whose
                                // MONTH is 3 and whose cast YEAR equals that date's year.
                                schetFilterForCode.Add(new RaldaVia.Expressions.EqualityPredicate(new DatePartFunction(DatePartType.Month, new RaldaVia.Query.UTConstant(holdDate.Value)), new Path(SCHET.sichMONTH)));
                                // The status must equal the constant with value 1 that is defined
                                // for IXRARIX.MTR_SCHET_LPU.Status.
                                schetFilterForCode.Add(new RaldaVia.Expressions.EqualityPredicate(new Path(SCHET.sichStatus), new RaldaVia.Expressions.ConstantPredicate(1, "IXRARIX.MTR_SCHET_LPU", "Status")));

                                // Built with FilterOperation.Or, so an invoice passes when IsHold
                                // is false or is null.
                                EntityFilter holdFilter = new EntityFilter(FilterOperation.Or);
                                holdFilter.Add(new RaldaVia.Expressions.EqualityPredicate(
                                    new Path(MTR_SCHET_LPU.siaIsHold),
                                    new RaldaVia.Query.UTConstant(false)
                                ));
                                holdFilter.Add(new RaldaVia.Expressions.EqualityPredicate(new Path(MTR_SCHET_LPU.siaIsHold),
                                    new RaldaVia.Query.UTConstant(null)
                                ));
                                schetFilterForCode.Add(holdFilter);
                                // The code predicates, including the nested IsHold group, are
                                // wrapped in schetFilter, which becomes the horizontal filter of
                                // the selection.
                                schetFilter.Add(schetFilterForCode);
                                RaldaVia.Client.Command.SelectFilterCommon sf = new RaldaVia.Client.Command.SelectFilterCommon();

                                sf.HorizontalPredicatesSelect = schetFilter;
                                sf.SelectObjectTableName = "IXRARIX.MTR_SCHET_LPU";
                                sf.CaptionText = "Укажите счёт по дате удержания";
                                sf.ConsiderMasterPropVoid = true;

                                // The user's choice comes back as an object; no choice, or one
                                // that is not an MTR_SCHET_LPU, gives null and leads to the
                                // message branch.
                                IXRARIX.Entities.MTR_SCHET_LPU sLpu = sf.ExecuteSelectForCommand() as IXRARIX.Entities.MTR_SCHET_LPU;
                                if (sLpu != null)
                                {
                                    if (schetSluch != null)
                                    {
                                        schetSluch.MtrSchetLpu = sLpu;
                                    }
                                    else
                                    {
                                        // For an accomplished case, every case in its SchetSluchs
                                        // collection gets the chosen invoice, not the accomplished
                                        // record itself.
                                        foreach (IXRARIX.Entities.SCHET_SLUCH schSl in schetSluchAcc.SchetSluchs) 
                                        {
                                            schSl.MtrSchetLpu = sLpu;
                                        }
                                    }
                                    // The date is applied by a new "SetHoldDate" process on the
                                    // same entity, run only after the invoice link has been set.
                                    RaldaVia.Common.Process p = new RaldaVia.Common.Process("SetHoldDate", entity);
                                    p.SetParameterValue("HoldDate", holdDate.Value);
                                    p.Run();
                                }
                                else
                                {
                                    // Shown once per case without a chosen invoice; no SetHoldDate
                                    // process runs for that case.
                                    MessageBox.Show("Не выбран счёт на данную дату!");
                                }                               
                            }
                            else
                            {
                                RaldaVia.Common.Process p = new RaldaVia.Common.Process("SetHoldDate", entity);
                                p.SetParameterValue("HoldDate", holdDate.Value);
                                p.Run();
                            }
                        }
                    }                    
                    break;
                #endregion
            }
        }

        /// <summary>
        /// Adds commands for the selected object. Single selection always gets them, while other
        /// request types get them only when the case's invoice has the expected type.
        /// </summary>
        public void AcionClientModule(RaldaVia.Client.Command.CommandCollection collection, EntityBase bo, string context, RaldaVia.Client.ActionRequestType requestType)
        { 
            if (bo is IXRARIX.Entities.MTR_SCHET_SLUCH && context == "Work")
            {
                if (requestType == RaldaVia.Client.ActionRequestType.Single)
                {
                    collection.Add(RaldaVia.Client.CommandFactory.MakeClientCommand("Удержать с МО", "MarkAsDenied"));
                    collection.Add(RaldaVia.Client.CommandFactory.MakeClientCommand("Проставить дату удержания", SetHoldDateClient));
                }
                else
                {
                    // The SchetZap null check prevents a null dereference before the Schet type is
                    // tested.
                    if (((MTR_SCHET_SLUCH)bo).SchetZap != null && ((MTR_SCHET_SLUCH)bo).SchetZap.Schet is IXRARIX.Entities.MTR_SCHET_OUT)
                    {
                        collection.Add(RaldaVia.Client.CommandFactory.MakeClientCommand("Удержать с МО", "MarkAsDenied"));
                        collection.Add(RaldaVia.Client.CommandFactory.MakeClientCommand("Проставить дату удержания", SetHoldDateClient));
                    }
                }
            }
            // Uses the Context value rather than "Work", and only the hold-date command is offered
            // here.
            if (bo is IXRARIX.Entities.OMS_SCHET_SLUCH && context == Context)
            {
                if (requestType == RaldaVia.Client.ActionRequestType.Single)
                {
                    collection.Add(RaldaVia.Client.CommandFactory.MakeClientCommand("Проставить дату удержания", SetHoldDateClient));
                }
                else
                {
                    if (((OMS_SCHET_SLUCH)bo).SchetZap != null && ((OMS_SCHET_SLUCH)bo).SchetZap.Schet is IXRARIX.Entities.MTR_SCHET_LPU)
                    {
                        collection.Add(RaldaVia.Client.CommandFactory.MakeClientCommand("Проставить дату удержания", SetHoldDateClient));
                    }
                }
            }

            // SCHET_SLUCH_ACCOMPLISHED is checked for both "Work" and Context in separate blocks;
            // when Context equals "Work", both blocks add their commands.
            if (bo is IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED && context == "Work")
            {
                if (requestType == RaldaVia.Client.ActionRequestType.Single)
                {
                    collection.Add(RaldaVia.Client.CommandFactory.MakeClientCommand("Удержать с МО", "MarkAsDenied"));
                    collection.Add(RaldaVia.Client.CommandFactory.MakeClientCommand("Проставить дату удержания", SetHoldDateClient));
                }
                else
                {
                    if (((SCHET_SLUCH_ACCOMPLISHED)bo).SchetZap != null && ((SCHET_SLUCH_ACCOMPLISHED)bo).SchetZap.Schet is IXRARIX.Entities.MTR_SCHET_OUT)
                    {
                        collection.Add(RaldaVia.Client.CommandFactory.MakeClientCommand("Удержать с МО", "MarkAsDenied"));
                        collection.Add(RaldaVia.Client.CommandFactory.MakeClientCommand("Проставить дату удержания", SetHoldDateClient));
                    }
                }
            }
            if (bo is IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED && context == Context)
            {
                if (requestType == RaldaVia.Client.ActionRequestType.Single)
                {
                    collection.Add(RaldaVia.Client.CommandFactory.MakeClientCommand("Проставить дату удержания", SetHoldDateClient));
                }
                else
                {
                    if (((SCHET_SLUCH_ACCOMPLISHED)bo).SchetZap != null && ((SCHET_SLUCH_ACCOMPLISHED)bo).SchetZap.Schet is IXRARIX.Entities.MTR_SCHET_LPU)
                    {
                        collection.Add(RaldaVia.Client.CommandFactory.MakeClientCommand("Проставить дату удержания", SetHoldDateClient));
                    }
                }
            }

            // Invoices and cases in Context also get two command collections defined on
            // SCHET_SLUCH, appended whole.
            if (bo is IXRARIX.Entities.MTR_SCHET_LPU || bo is IXRARIX.Entities.SCHET_SLUCH)
            {
                if (context == Context)
                {
                    collection.Append(IXRARIX.Entities.SCHET_SLUCH.InsertReestrCollectionsToClientCommandCollection);
                    collection.Append(IXRARIX.Entities.SCHET_SLUCH.SendInsuranceEventListNotificationCollectionToClientCommandCollection);
                }
            } 
        }
    }
}
