/*
 * Adds a client-side workflow for inter-territorial invoices: a register list of held invoices, a
 * "MarkAsDenied" action and a hold-date action for invoice cases. InitializeModule adds a menu
 * item that starts the register process. GetProcessKeys declares which process names and entity
 * types this module prepares. DefineCommands offers the actions on matching objects, and Prepare
 * carries them out, keeping each of its three handled processes on the client. The hold-date
 * action stores the chosen date on the head process so one answer serves a whole batch, then
 * starts a separate "SetHoldDate" process per object.
 */
using GEst.UI.Common;
using IXRARIX.Common;
using IXRARIX.Entities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;
using GEst.Expression;
using RaldaVia.Expressions;
using RaldaVia.Client;

namespace IXRARIX.Client
{
    /// <summary>
    /// Acts both as a client module, which handles processes in Prepare, and as a context command
    /// provider, which adds items to object menus in DefineCommands.
    /// </summary>
    class EconomistMTRextClientModule : RaldaVia.Client.ClientModuleBase, RaldaVia.Client.IContextCommandProvider
    {
        /// <summary>
        /// Serves both as the process name in GetProcessKeys and DefineCommands and as the case
        /// label in Prepare, so the menu item and its handler cannot drift apart.
        /// </summary>
        const string SetHoldDateClient = "SetHoldDateClient";

        public override void InitializeModule(RaldaVia.Commands.Commands commands, System.Collections.Hashtable features)
        {
            RaldaVia.Commands.Commands storno = commands["Счета-реестры/Межтерриториальные счета"];
            // The filter carries the module's Context value, which is the same value
            // DefineCommands compares against, so the module's context-specific rules apply to the
            // list this opens.
            ReestrFilter filter = new ReestrFilter() { Text = "Удержано с МО", Entity = "IES.MTR_SCHET_LPU", Context = Context, chkPrmistory = true, ColorField = "COLOR_TYPE" };
            RaldaVia.Common.QFilterExpression expression = new RaldaVia.Common.QFilterExpression();
            // Only registers whose IsHold flag equals true are listed.
            expression.Add(new EqExpression(IXRARIX.Entities.MTR_SCHET_LPU.siaIsHold, new RaldaVia.Expressions.ConstExpression(true)));
            filter.Expression = expression;
            // The item's command name is the "OpenReestrFormMtrDn" process, and the filter becomes
            // that process's object, which Prepare later casts back to ReestrFilter.
            storno.Add(UIUtils.CreateListItemOnDemand(filter.Text, "OpenReestrFormMtrDn", filter));
        }
        public override List<ProcessKey> GetProcessKeys()
        {
            // Base keys are kept, and this module's keys are appended to them.
            List<ProcessKey> commands = base.GetProcessKeys();
            //Пометить отказанным 
            commands.Add(new ProcessKey("MarkAsDenied", "IES.MTR_SCHET_SLUCH"));
            // Registered for exactly the two entity types that the two branches of the
            // MarkAsDenied case in Prepare test for.
            commands.Add(new ProcessKey("MarkAsDenied", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            //Проставить дату удержания
            commands.Add(new ProcessKey(SetHoldDateClient, "IES.OMS_SCHET_SLUCH"));
            commands.Add(new ProcessKey(SetHoldDateClient, "IES.MTR_SCHET_SLUCH"));
            commands.Add(new ProcessKey(SetHoldDateClient, "IES.SCHET_SLUCH_ACCOMPLISHED"));
            //Открыть реестр удержаний
            commands.Add(new ProcessKey("OpenReestrFormMtrDn"));
            return commands;
        }
        public override void Prepare(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            Dictionary<object, object> context = (process.GetParameter("Context") as Dictionary<object, object>);
            
            // Stays null when the process object is not a BaseObject, and each case below must
            // cope with that.
            BaseObject procData = null;
            if (process.Object is BaseObject)
            {
                procData = (BaseObject)process.Object;
            }
            switch (process.Name)
            {
                case "OpenReestrFormMtrDn":
                    {
                        GEst.UI.Common.IForm frm = null;
                        // A form is built only for a ReestrFilter object. With any other object
                        // nothing opens, but the process is still kept off the server.
                        if (process.Object is ReestrFilter)
                            frm = new ReestrListForm((ReestrFilter)process.Object);

                        if (frm != null)
                        {
                            frm.Data = procData;
                            frm.SchemaComponent = this;
                            // Opening is handed to a child COMMAND_OPEN_FORM process rather than
                            // showing the form directly.
                            process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", frm));
                        }

                        process.SendOnServer = false;
                        break;
                    }

                case "MarkAsDenied":
                    {
                        //Пометить отказанным объекты
                        var sluch = process.Object as IXRARIX.Entities.MTR_SCHET_SLUCH;
                        if (sluch != null)
                        {
                            sluch.FetchAttributes.Add(new Path(SCHET_SLUCH.sipSchetSluchAccomplished));
                            sluch.FetchAttributes.Add(new Path(SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalRequestItems));
                            sluch.Fetch(true);
                            // Sets Corrected to 3 on the case and on its accomplished parent,
                            // recalculating the workflow of each. Nothing is saved or sent to the
                            // server here.
                            sluch.Corrected.Value = 3;
                            sluch.RecalculateWorkflow();
                            sluch.SchetSluchAccomplished.Corrected.Value = 3;
                            sluch.SchetSluchAccomplished.RecalculateWorkflow();
                        }
                        else
                        {
                            var sluchAcc = process.Object as IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED;
                            if (sluchAcc != null)
                            {
                                // Child cases are fetched so that the loop below can mark every
                                // one of them the same way as the parent.
                                sluchAcc.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs));
                                sluchAcc.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicMedicalRequestItems));
                                sluchAcc.Fetch(true);
                                sluchAcc.Corrected.Value = 3;
                                sluchAcc.RecalculateWorkflow();
                                foreach (IXRARIX.Entities.SCHET_SLUCH p in sluchAcc.SchetSluchs)
                                {
                                    p.Corrected.Value = 3;
                                    p.RecalculateWorkflow();
                                }
                            }
                        }

                        process.SendOnServer = false;
                        break;
                    }
                case string name when name == SetHoldDateClient:
                    {
                        // Set before any check, so every path, including objects of other types
                        // and a cancelled dialog, stays on the client.
                        process.SendOnServer = false;
                        if (procData is IXRARIX.Entities.SCHET_SLUCH || procData is IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED)
                        {
                            IXRARIX.Entities.SCHET_SLUCH sluch = null;
                            IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED sluchAcc = null;

                            if (procData is IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED)
                            {
                                sluchAcc = (IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED)procData;
                                sluchAcc.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs));
                                sluchAcc.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, new StepAs("IES.MTR_SCHET_LPU"),  OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD));
                                sluchAcc.Fetch(true);
                            }
                            else
                            {
                                sluch = (IXRARIX.Entities.SCHET_SLUCH)procData;
                                sluch.FetchAttributes.Add(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, new StepAs("IES.MTR_SCHET_LPU"), OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD));
                                sluch.Fetch(true);
                            }
                            // The date lives on the head process, so in a batch the first object
                            // prompts and later objects reuse the answer. A cancelled dialog
                            // stores null, so the next object in the batch asks again.
                            var holdDate = process.GetHeadProcess().GetParameterValue("HoldDate") as DateTime?;

                            if (!holdDate.HasValue)
                            {
                                ChangeCloseDateForm frm = new ChangeCloseDateForm();
                                if (frm.ShowDialog() == DialogResult.OK)
                                {
                                    holdDate = frm.Date;
                                }
                                else
                                    holdDate = null;
                                process.GetHeadProcess().SetParameterValue("HoldDate", holdDate);
                            }

                            // With no date, as after a cancelled dialog, nothing further happens
                            // for this object.
                            if (holdDate.HasValue)
                            {
                                if (((sluch != null && sluch.SchetZap.Schet is IXRARIX.Entities.MTR_SCHET_LPU) ||
                                     (sluchAcc != null && sluchAcc.SchetZap.Schet is IXRARIX.Entities.MTR_SCHET_LPU)))
                                {
                                    // The outer expression wraps a single group. That group ANDs
                                    // the MO, file-name, period and status conditions with the
                                    // IsHold OR-group built below.
                                    RaldaVia.Common.QFilterExpression conditions = new RaldaVia.Common.QFilterExpression();
                                    var conditionsGrp = new RaldaVia.Common.QFilterExpression();
                                    if (sluch != null)
                                        conditionsGrp.Add(new EqExpression(new Path(OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD), (sluch.SchetZap.Schet as MTR_SCHET_LPU).CODE_MO.MCOD.ToString()));
                                    else
                                        conditionsGrp.Add(new EqExpression(new Path(OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD), (sluchAcc.SchetZap.Schet as MTR_SCHET_LPU).CODE_MO.MCOD.ToString()));

                                    // The invoice file name must match the LIKE pattern "H%".
                                    conditionsGrp.Add(new EqExpression(new Path(SCHET.silSchetFile, RaldaVia.Entities.FILE.siaName), new RaldaVia.Expressions.ConstExpression("H%"), CompareType.Like));
                                    // The register's period must equal the hold date's. For a hold
                                    // date in March of year Y, a register matches only when YEAR
                                    // cast to Int32 equals Y and MONTH equals 3.
                                    conditionsGrp.Add(new EqExpression(new RaldaVia.Expressions.DatePart(DatePart.YEAR, new RaldaVia.Expressions.ConstExpression(holdDate.Value)), new RaldaVia.Expressions.CastExpression(new RaldaVia.Expressions.ExpressionCollection() { new Path(SCHET.siaYEAR), new RaldaVia.Expressions.ConstExpression("Int32") })));

                                    conditionsGrp.Add(new EqExpression(new RaldaVia.Expressions.DatePart(DatePart.MONTH, new RaldaVia.Expressions.ConstExpression(holdDate.Value)), new Path(SCHET.sichMONTH)));
                                    // Restricts candidates to the status whose key is 1 for the
                                    // IES.MTR_SCHET_LPU "Status" attribute.
                                    conditionsGrp.Add(new EqExpression(new Path(SCHET.sichStatus), new MetaObjectKey(1, "IES.MTR_SCHET_LPU", "Status")));
                                    // IsHold must equal false or the argument-less constant, which
                                    // is the inverse of the held-register list built in
                                    // InitializeModule.
                                    RaldaVia.Common.QFilterExpression typeC = new RaldaVia.Common.QFilterExpression(RaldaVia.Common.LogicalOperation.Or);
                                    typeC.Add(new EqExpression(new Path(IXRARIX.Entities.MTR_SCHET_LPU.siaIsHold), false));
                                    typeC.Add(new EqExpression(new Path(IXRARIX.Entities.MTR_SCHET_LPU.siaIsHold), new RaldaVia.Expressions.ConstExpression()));
                                    conditionsGrp.Add(typeC);

                                    conditions.Add(conditionsGrp);

                                    ReestrFilter filter = new ReestrFilter() { Entity = "IES.MTR_SCHET_LPU", Expression = conditions, IsSelect = true, Text = "Укажите счёт по дате удержания" };
                                    IXRARIX.Entities.MTR_SCHET_LPU mtrSchetLpu = UIUtils.SelectEntity(filter) as IXRARIX.Entities.MTR_SCHET_LPU;
                                    if (mtrSchetLpu != null)
                                    {
                                        // A single case is linked to the chosen register. For an
                                        // accomplished record, every child case is linked instead.
                                        if (sluch != null)
                                            sluch.MtrSchetLpu = mtrSchetLpu;
                                        else
                                        {
                                            foreach (var p in sluchAcc.SchetSluchs)
                                            {
                                                ((IXRARIX.Entities.SCHET_SLUCH)p).MtrSchetLpu = mtrSchetLpu;
                                            }
                                        }

                                        // Runs a separate SetHoldDate process on the original
                                        // object at once, passing the date as a non-nullable
                                        // value.
                                        RaldaVia.Common.Process proc = new RaldaVia.Common.Process("SetHoldDate", procData);
                                        proc.SetParameterValue("HoldDate", holdDate.Value);
                                        proc.Run();
                                    }
                                    else
                                        MessageBox.Show("Не выбран счёт на данную дату!");
                                }
                                else
                                {
                                    RaldaVia.Common.Process proc = new RaldaVia.Common.Process("SetHoldDate", procData);
                                    proc.SetParameterValue("HoldDate", holdDate.Value);
                                    proc.Run();
                                }
                            }
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Rules keyed on the literal "Work" context offer both actions when the invoice is
        /// MTR_SCHET_OUT. Rules keyed on the module's Context offer only the hold-date action when
        /// the invoice is MTR_SCHET_LPU. A request of type All adds the items without checking the
        /// invoice.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            if (bo is MTR_SCHET_SLUCH && context == "Work")
            {
                if (requestType == GEst.CommandsRequestType.All)
                {
                    collection.Add(UIUtils.CreateListItem("Удержать с МО", "MarkAsDenied"));
                    collection.Add(UIUtils.CreateListItem("Проставить дату удержания", SetHoldDateClient));
                }
                else
                {
                    // SchetZap is checked for null first, because the invoice is read through it.
                    if (((MTR_SCHET_SLUCH)bo).SchetZap != null && ((MTR_SCHET_SLUCH)bo).SchetZap.Schet is IXRARIX.Entities.MTR_SCHET_OUT)
                    {
                        collection.Add(UIUtils.CreateListItem("Удержать с МО", "MarkAsDenied"));
                        collection.Add(UIUtils.CreateListItem("Проставить дату удержания", SetHoldDateClient));
                    }
                }
            }

            // The module's own Context is the one given to the register filter in
            // InitializeModule.
            if (bo is IXRARIX.Entities.OMS_SCHET_SLUCH && context == Context)
            {
                if (requestType == GEst.CommandsRequestType.All)
                {
                    collection.Add(UIUtils.CreateListItem("Проставить дату удержания", SetHoldDateClient));
                }
                else
                {
                    if (((OMS_SCHET_SLUCH)bo).SchetZap != null && ((OMS_SCHET_SLUCH)bo).SchetZap.Schet is IXRARIX.Entities.MTR_SCHET_LPU)
                    {
                        collection.Add(UIUtils.CreateListItem("Проставить дату удержания", SetHoldDateClient));
                    }
                }
            }

            if (bo is SCHET_SLUCH_ACCOMPLISHED && context == "Work")
            {
                if (requestType == GEst.CommandsRequestType.All)
                {
                    collection.Add(UIUtils.CreateListItem("Удержать с МО", "MarkAsDenied"));
                    collection.Add(UIUtils.CreateListItem("Проставить дату удержания", SetHoldDateClient));
                }
                else
                {
                    if (((SCHET_SLUCH_ACCOMPLISHED)bo).SchetZap != null && ((SCHET_SLUCH_ACCOMPLISHED)bo).SchetZap.Schet is IXRARIX.Entities.MTR_SCHET_OUT)
                    {
                        collection.Add(UIUtils.CreateListItem("Удержать с МО", "MarkAsDenied"));
                        collection.Add(UIUtils.CreateListItem("Проставить дату удержания", SetHoldDateClient));
                    }
                }
            }

            // An accomplished record can match both this rule and the "Work" rule above only if
            // Context equals "Work".
            if (bo is SCHET_SLUCH_ACCOMPLISHED && context == Context)
            {
                if (requestType == GEst.CommandsRequestType.All)
                {
                    collection.Add(UIUtils.CreateListItem("Проставить дату удержания", SetHoldDateClient));
                }
                else
                {
                    if (((SCHET_SLUCH_ACCOMPLISHED)bo).SchetZap != null && ((SCHET_SLUCH_ACCOMPLISHED)bo).SchetZap.Schet is IXRARIX.Entities.MTR_SCHET_LPU)
                    {
                        collection.Add(UIUtils.CreateListItem("Проставить дату удержания", SetHoldDateClient));
                    }
                }
            }

            // Within the module's context, registers and cases lose their open-form and delete
            // commands, so they can only be handled through the actions added here.
            if (bo is IXRARIX.Entities.MTR_SCHET_LPU || bo is IXRARIX.Entities.SCHET_SLUCH)
            {
                if (context == Context)
                {
                    collection.RemoveByName(BaseObject.OpenFormCommandName);
                    collection.RemoveByName(BaseObject.DeleteObjectCommandName);
                }
            }
        }
    }
}
