/*
 * Registers four manual actions (AcceptByHand, UnAcceptByHand, ChangeReasonByHand,
 * AddReasonByHand) for three entity types and carries them out. PrepareProcess runs first. On the
 * NotStarted event it reloads the target entity together with the links it needs, gathers the
 * schet, case, accomplished case and act item into a SchetData value, and throws
 * ClientInformationException for requests it refuses; it then stores that value on the process as
 * StructSchetData. ExecuteByHandAction reads the value back, branches on the command name and
 * queues each entity change into a separate BLANK_PROCESS through ProcessLog.lov; that process is
 * run once with ProcessRunner.jqp after the branch. The work sits between a pair of SchetActions
 * calls keyed by the schet's Guid, and the output finally gets a KERNEL_UPDATE process for the
 * original entity, built by CreateKernelUpdateProcess.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GEst.Expression;
using RaldaVia.Common;
using RaldaVia.Exceptions;
using IXRARIX.Entities;
using AttributeList = a407dd9bf20f41339904d9ff5f2a29b2.AttributeList;
using QueryResult = __n30d149901c42fb4f7d907eb4.QueryResult;
using AccomplishedFilter = __n2d04213ef8c7d27fc1e83c4f.AccomplishedFilter;
using ConditionGroup = __nc71d2f65224ae68d3ccae2a8.ConditionGroup;
using ClientErrorKind = df3374ac5b1542bd9312d7e97c34526b.ClientErrorKind;
using ProcessEvent = __n3f2337b405eacb9a8fe3b66a.ProcessEvent;
using HandlerKey = __n941caabadd16db0ddcda5f70.HandlerKey;
using KernelRequest = e3fb653149a1459884dbe2896c789597.KernelRequest;
using KernelParameters = c9ef32a3e2834fed8498307a7e171133.KernelParameters;
using KernelParameterList = __n9171119a1f6487e67bacd2e1.KernelParameterList;
using EntityMetadata = __n0733eecfe0b858755cfddac4.EntityMetadata;
using EntityItem = Evaluation.EntityItem;
using PathSegment = ExpressionCore.PathSegment;
using EntityReference = EntityTypeLookup.EntityReference;
using EntityRef = ResultModel.__n167e9edae725ad6cddb201f0;
using LoadOption = d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6;
using ConstantValue = ValueModel.ConstantValue;
using FilterCondition = FilterModel.FilterCondition;
namespace AcceptByHandProcesses
{
    internal partial class AcceptByHandProcessHandler : ProcessCore.ProcessHandlerBase
    {
        /// <summary>
        /// Declares twelve action/entity pairs: each of the four command names for each of
        /// IES.SCHET_ACT_ITEM, IES.SCHET_SLUCH and IES.SCHET_SLUCH_ACCOMPLISHED.
        /// ExecuteByHandAction only handles objects of these three types and throws
        /// NotImplementedException for anything else, and PrepareProcess only fills SchetData for
        /// them. An entity type added here therefore also needs a branch in both of those methods.
        /// </summary>
        public override List<ProcessModel.ProcessDescriptor> GetActionDefinitions()
        {
            // A new list is built on each call, so a caller that changes the returned list does
            // not affect later calls.
            return new List<ProcessModel.ProcessDescriptor>()
            {
                new ProcessModel.ProcessDescriptor("AcceptByHand", "IES.SCHET_ACT_ITEM"),
                new ProcessModel.ProcessDescriptor("UnAcceptByHand", "IES.SCHET_ACT_ITEM"),
                new ProcessModel.ProcessDescriptor("ChangeReasonByHand", "IES.SCHET_ACT_ITEM"),
                new ProcessModel.ProcessDescriptor("AddReasonByHand", "IES.SCHET_ACT_ITEM"),
                new ProcessModel.ProcessDescriptor("AcceptByHand", "IES.SCHET_SLUCH"),
                new ProcessModel.ProcessDescriptor("UnAcceptByHand", "IES.SCHET_SLUCH"),
                new ProcessModel.ProcessDescriptor("ChangeReasonByHand", "IES.SCHET_SLUCH"),
                new ProcessModel.ProcessDescriptor("AddReasonByHand", "IES.SCHET_SLUCH"),
                new ProcessModel.ProcessDescriptor("AcceptByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"),
                new ProcessModel.ProcessDescriptor("UnAcceptByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"),
                new ProcessModel.ProcessDescriptor("ChangeReasonByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"),
                new ProcessModel.ProcessDescriptor("AddReasonByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"),
            };
        }

        /// <summary>
        /// Appends the same twelve pairs that GetActionDefinitions returns to whatever the base
        /// handler reports, and removes no duplicates. When an action or entity type is added or
        /// dropped, this list and the one above must be changed together.
        /// </summary>
        public override List<ProcessModel.ProcessDescriptor> GetExtendedActionDefinitions()
        {
            // The pairs are added to the list object that the base call returns, and that same
            // object is returned.
            var l = base.GetExtendedActionDefinitions();
            l.Add(new ProcessModel.ProcessDescriptor("AcceptByHand", "IES.SCHET_ACT_ITEM"));
            l.Add(new ProcessModel.ProcessDescriptor("UnAcceptByHand", "IES.SCHET_ACT_ITEM"));
            l.Add(new ProcessModel.ProcessDescriptor("ChangeReasonByHand", "IES.SCHET_ACT_ITEM"));
            l.Add(new ProcessModel.ProcessDescriptor("AddReasonByHand", "IES.SCHET_ACT_ITEM"));
            l.Add(new ProcessModel.ProcessDescriptor("AcceptByHand", "IES.SCHET_SLUCH"));
            l.Add(new ProcessModel.ProcessDescriptor("UnAcceptByHand", "IES.SCHET_SLUCH"));
            l.Add(new ProcessModel.ProcessDescriptor("ChangeReasonByHand", "IES.SCHET_SLUCH"));
            l.Add(new ProcessModel.ProcessDescriptor("AddReasonByHand", "IES.SCHET_SLUCH"));
            l.Add(new ProcessModel.ProcessDescriptor("AcceptByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            l.Add(new ProcessModel.ProcessDescriptor("UnAcceptByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            l.Add(new ProcessModel.ProcessDescriptor("ChangeReasonByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            l.Add(new ProcessModel.ProcessDescriptor("AddReasonByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            return l;
        }

        /// <summary>
        /// Carries out one manual action. The steps run in a fixed order: resolve the entities from
        /// StructSchetData and the process parameters, open the SchetActions bracket, run the
        /// branch for the command, run bigProcess, then add the kernel update to output. If a
        /// branch throws, for example on one of its ClientInformationException checks, execution
        /// never reaches ProcessRunner.jqp or the output line. The finally block still makes the
        /// closing SchetActions call.
        /// </summary>
        public override void ExecuteByHandAction(Process process, ProcessOutput output)
        {
            SCHET schet;
            SCHET_ACT_ITEM schetContentItem;
            // schetSluch and schetSluchComponent start as null. The accomplished-case entry leaves
            // schetSluch null, so an expertise error reaches every processed case. Only that entry
            // sets schetSluchComponent, which narrows the UnAcceptByHand loop.
            SCHET_SLUCH schetSluch = null;
            QueryResult schetSluchComponent = null;
            SCHET_SLUCH_ACCOMPLISHED schetSluchAccomplished;
            // Collects every change this action queues through ProcessLog.lov. It is handed to
            // ProcessRunner.jqp only after the branch for the command has finished.
            Process bigProcess = new Process("BLANK_PROCESS");
            // Each of the three bah calls receives true, and all three are made before any change
            // is queued.
            Services2.bah.lni(bigProcess, true);
            Services2.bah.lnj(bigProcess, true);
            Services2.bah.d65d086f4ae44f028d22c7dce4af5539(bigProcess, true);
            // Reads the SchetData that PrepareProcess stored under the same key. On events other
            // than NotStarted PrepareProcess stores default(SchetData) without filling any field.
            SchetData data = (SchetData)Services2.bai.lnr(process, "StructSchetData");
            // The act-item and case entries take all four entities from SchetData. For an act
            // item, PrepareProcess set ActItem to the reloaded item and Sluch to its bds.mad case.
            // For a case, it set Sluch to the reloaded case and ActItem to that case's bbk.lqu act
            // item, which is null when the case has none yet; a null item sends the branches below
            // down their whole-case paths.
            if (Services2.baj.lnu(process) is SCHET_ACT_ITEM) {
                schetContentItem = data.ActItem;
                schetSluch = data.Sluch;
                schetSluchAccomplished = data.SluchAccomplished;
                schet = data.Schet;
            } else if (Services2.baj.lnu(process) is SCHET_SLUCH) {
                schetContentItem = data.ActItem;
                schetSluch = data.Sluch;
                schetSluchAccomplished = data.SluchAccomplished;
                schet = data.Schet;
            } else if (Services2.baj.lnu(process) is SCHET_SLUCH_ACCOMPLISHED) {
                QueryResult sluchs = (QueryResult)Services2.bai.lns(process, "IES.SCHET_SLUCH");
                SCHET_ACT_ITEM actItem = (SCHET_ACT_ITEM)Services2.bai.lns(process, "IES.SCHET_ACT_ITEM");
                schetSluchComponent = sluchs;
                schetContentItem = actItem;
                schetSluchAccomplished = data.SluchAccomplished;
                schet = data.Schet;
            } else {
                string message = "Выполнение процесса {0} по объекту {1} не реализовано";
                string command = Services2.bak.b291177c956c4c5192cc2ae5c2f923f4(process);
                object entity = Services2.baj.lnu(process);
                Type entityType;
                if (entity == null) {
                    entityType = null;
                } else {
                    entityType = Services2.adk.da77cc8fda224e14abecf1288958f728(entity);
                }
                throw new NotImplementedException(Services2.MessageFormatter.bcfaddd8aa30448fbc8d549cb42f43fa(message, command, entityType));
            }
            try {
                // Opening call of a pair keyed by the schet's Guid read through akj.jfz. Because
                // this call sits inside the try, the closing call in the finally block runs with
                // the same Guid whether the branches finish or throw, and even if this call itself
                // throws.
                IesSchetProcesses.SchetActions.d1b696a06519449c98dfdff049bea5e0.__n5fcc4a27b8432893267cac9e((Guid)Services2.akj.jfz(schet));
                // These locals are shared by the branches. enumerator is reassigned for each loop,
                // and each loop releases it in its own finally block.
                SCHET_ACT schetAct;
                EXPERTISE_ERROR expertiseError;
                IEnumerator<EntityItem> enumerator;
                // UnAcceptByHand branch. It sets the ban.lod flag and writes
                // ITEM_UNACCEPTED_BY_HAND records on one act item or on every processed case,
                // clears result links for MTR_SCHET_IN and MTR_SCHET_CORRECT schets, and adjusts
                // the linked MTR_SCHET_OUT records for an MTR_SCHET_LPU schet. It then moves each
                // case's jmv amount into its c38 field and sets the statuses to 2.
                if (Services2.xd.hlt(Services2.bak.b291177c956c4c5192cc2ae5c2f923f4(process), "UnAcceptByHand")) {
                    // Each entity gets a fresh attribute list, then every path this branch reads
                    // or writes further down is added to it, and only then is ldz called. A field
                    // or link that is used below must therefore also be listed here.
                    Services2.AttributeBinder.klv(schet, new AttributeList());
                    Services2.aht.isg(Services2.bal.lnz(schet), new Path(SCHET.siaSUMMAP));
                    Services2.aht.isg(Services2.bal.lnz(schet), new Path(SCHET.siaSANK_MEK));
                    Services2.aht.isg(Services2.bal.lnz(schet), new Path(new PathSegment[] { SCHET.silSchetAct, SCHET_ACT.siaTotalCost }));
                    Services2.aht.isg(Services2.bal.lnz(schet), new Path(new PathSegment[] { SCHET.silSchetAct, SCHET_ACT.siaPayOut }));
                    Services2.ProcessStateUpdater.ldz(schet);
                    // The act item's accepted-by-hand and unaccepted-by-hand links are listed only
                    // when an item was given. The whole-case path reaches the act items of the
                    // cases through the accomplished case's paths instead.
                    if (schetContentItem != null) {
                        Services2.AttributeBinder.klv(schetContentItem, new AttributeList());
                        Services2.aht.isg(Services2.bal.lnz(schetContentItem), new Path(SCHET_ACT_ITEM.silItemAcceptedByHand));
                        Services2.aht.isg(Services2.bal.lnz(schetContentItem), new Path(SCHET_ACT_ITEM.silItemUnacceptedByHand));
                        Services2.ProcessStateUpdater.ldz(schetContentItem);
                    }
                    Services2.AttributeBinder.klv(schetSluchAccomplished, new AttributeList());
                    Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(SCHET_SLUCH_ACCOMPLISHED.siaIDCASE));
                    Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(SCHET_SLUCH_ACCOMPLISHED.siaSUMV));
                    Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(SCHET_SLUCH_ACCOMPLISHED.siaSUMP));
                    Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEK));
                    Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEE));
                    Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(SCHET_SLUCH_ACCOMPLISHED.siaSANK_EKMP));
                    Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(SCHET_SLUCH_ACCOMPLISHED.sipSchetZap));
                    // Paths through sicSchetActItems and sicSchetSluchs reach the act items and
                    // cases under the accomplished case. ItemListQuery.lqp enumerates those act
                    // items and ItemListQuery.lqo those cases in the loops below.
                    Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(new PathSegment[] { SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, SCHET_ACT_ITEM.siaIsAddToAct }));
                    Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(new PathSegment[] { SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, SCHET_ACT_ITEM.silItemUnacceptedByHand }));
                    Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(new PathSegment[] { SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, SCHET_ACT_ITEM.silItemAcceptedByHand }));
                    Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(new PathSegment[] { SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSL_ID }));
                    Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(new PathSegment[] { SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSUMV }));
                    Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(new PathSegment[] { SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSUMP }));
                    Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(new PathSegment[] { SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSANK_MEK }));
                    Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(new PathSegment[] { SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.silItemAcceptedByHand }));
                    // These two paths pass through the IES.MTR_SCHET_SLUCH type to the result
                    // links. The MTR_SCHET_IN and MTR_SCHET_CORRECT loops below clear those links.
                    Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(new PathSegment[] { SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new EntityReference("IES.MTR_SCHET_SLUCH"), MTR_SCHET_SLUCH.silSchetResultsSluchMain }));
                    Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(new PathSegment[] { SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new EntityReference("IES.MTR_SCHET_SLUCH"), MTR_SCHET_SLUCH.silSchetResults }));
                    if (schet is MTR_SCHET_LPU) {
                        // Only an MTR_SCHET_LPU schet needs each OMS case's link to its MTR case,
                        // which the LPU loop below follows through bbv.lru.
                        Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(new PathSegment[] { SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new EntityReference("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch }));
                    }
                    Services2.ProcessStateUpdater.ldz(schetSluchAccomplished);
                    // Reads the schet's existing act, which may be null. Only the whole-case path
                    // creates a new one when it is missing.
                    schetAct = Services2.bam.lob(schet);
                    if (schetContentItem != null) {
                        // Sets the item's ban.lod flag to true. PrepareProcess refuses
                        // UnAcceptByHand when this flag is already set, and AcceptByHand writes
                        // false to it again.
                        Services2.avj.kvw(Services2.ban.lod(schetContentItem), true);
                        Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lom(schetContentItem));
                        // baq.loy is the ITEM_ACCEPTED_BY_HAND link that AcceptByHand creates.
                        // When it is present it is queued with lon, the same call used further
                        // down for child records of the MTR case.
                        if (Services2.baq.loy(schetContentItem) != null) {
                            Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lon(Services2.baq.loy(schetContentItem)));
                        }
                        // Reuses the item's existing ITEM_UNACCEPTED_BY_HAND record and queues it
                        // with lom. When there is none, it creates the record in the item's
                        // context through EntityLoader.lpc, links it with bat.lpe and queues it
                        // with loo.
                        if (Services2.bar.lpa(schetContentItem) == null) {
                            Services2.bat.lpe(schetContentItem, (ITEM_UNACCEPTED_BY_HAND)(object)Services2.EntityLoader.lpc(Services2.ang.jow(schetContentItem), "IES.ITEM_UNACCEPTED_BY_HAND", true));
                            Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.loo(Services2.bar.lpa(schetContentItem)));
                        } else {
                            Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lom(Services2.bar.lpa(schetContentItem)));
                        }
                        // Stamps the record with Clock.hmc, bav.lpi and bax's value. Every by-hand
                        // record written in this method (unaccepted, accepted, change-reason,
                        // add-reason) gets these same three values.
                        Services2.StringWriter2.irw(Services2.bau.lpg(Services2.bar.lpa(schetContentItem)), Services2.Clock.hmc());
                        Services2.baw.a3b2450fe07a4b4eae42b7e6746c8523(Services2.bar.lpa(schetContentItem), Services2.bav.lpi());
                        Services2.bay.lpm(Services2.bar.lpa(schetContentItem), Services2.bax.a128ac7c242140109ca3aefe3d5a4f6a());
                        // The item is queued with lom after its flag and its unaccepted-by-hand
                        // link have changed.
                        Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lom(schetContentItem));
                    } else {
                        // Whole-case path. The expertise error is read from the process that
                        // baz.lpo returns, not from this process, and it may be null; in that case
                        // no ACT_ITEM_ERROR is created in the loop.
                        expertiseError = (EXPERTISE_ERROR)Services2.bai.lns(Services2.baz.lpo(process), "IES.EXPERTISE_ERROR");
                        // A schet without an act gets a new SCHET_ACT. Both of its bba amounts
                        // start at zero, it is linked to the schet and stamped with Clock.hmc, and
                        // it is queued with loo. Its number comes from bbe.lpz for the
                        // IES.SCHET_ACT type, with a key of bbd.lpw of the schet, a dash and the
                        // type name; a schet whose lpw is 17 uses the key 17-IES.SCHET_ACT.
                        if (schetAct == null) {
                            schetAct = (SCHET_ACT)(object)Services2.EntityLoader.lpc(Services2.ang.jow(schetSluchAccomplished), "IES.SCHET_ACT", true);
                            Services2.DecimalWriter.lps(Services2.bba.a669abcf0232461a95720dd5ae16bc3e(schetAct), decimal.Zero);
                            Services2.NumberWriter.lqc(Services2.bbc.lpu(schetAct), Services2.bbe.lpz("IES.SCHET_ACT", Services2.MessageFormatter.bcfaddd8aa30448fbc8d549cb42f43fa("{0}-{1}", Services2.bbd.lpw(schet), "IES.SCHET_ACT")));
                            Services2.DecimalWriter.lps(Services2.bba.ab2d9520c4744190bb35dd951176eab0(schetAct), decimal.Zero);
                            Services2.bbg.lqe(schetAct, schet);
                            Services2.StringWriter2.irw(Services2.bbh.lqg(schetAct), Services2.Clock.hmc());
                            Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.loo(schetAct));
                        }
                        // Walks the cases of the accomplished case. Every loop in this method
                        // takes its enumerator from EnumeratorFactory, advances it with
                        // EnumeratorOps and releases it with EnumeratorDisposer in a finally
                        // block, so a throw inside the loop body still releases it.
                        enumerator = Services2.EnumeratorFactory.a6db4d72e8194dd393872a65e1ee92e9(Services2.ItemListQuery.lqo(schetSluchAccomplished));
                        try {
                            while (Services2.EnumeratorOps.e12fb570ed3f4e35951e34699e44ebb7(enumerator)) {
                                SCHET_SLUCH sluch = (SCHET_SLUCH)(object)enumerator.Current;
                                // For the act-item and case entries schetSluchComponent is null,
                                // so every case is processed. For an accomplished-case entry, only
                                // cases that the bbj check accepts against the selected result are
                                // processed.
                                if (schetSluchComponent == null || Services2.bbj.c4b27c3787c941a0bc6e37bed367e7fe(schetSluchComponent, sluch)) {
                                    SCHET_ACT_ITEM actItem;
                                    // A case without an act item gets a new one. It is flagged,
                                    // attached to the act through bbl.lqw, linked to the
                                    // accomplished case and to the case, and queued with loo. A
                                    // case that already has an item gets that item flagged, its
                                    // ITEM_ACCEPTED_BY_HAND record queued with lon when present,
                                    // and the item queued with lom.
                                    if (Services2.bbk.lqu(sluch) == null) {
                                        actItem = (SCHET_ACT_ITEM)(object)Services2.EntityLoader.lpc(Services2.ang.jow(sluch), "IES.SCHET_ACT_ITEM", true);
                                        Services2.avj.kvw(Services2.ban.lod(actItem), true);
                                        Services2.bbl.lqw(actItem, schetAct);
                                        Services2.bbm.c6ede30568024d718f0ea7ab222f5941(actItem, EntityRef.__ndf4774ca97e9725ce58099a8<SCHET_SLUCH_ACCOMPLISHED>(schetSluchAccomplished, (LoadOption)null));
                                        Services2.bbn.lqz(actItem, EntityRef.__ndf4774ca97e9725ce58099a8<SCHET_SLUCH>(sluch, (LoadOption)null));
                                        Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.loo(actItem));
                                    } else {
                                        actItem = Services2.bbk.lqu(sluch);
                                        Services2.avj.kvw(Services2.ban.lod(actItem), true);
                                        if (Services2.baq.loy(actItem) != null) {
                                            Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lon(Services2.baq.loy(actItem)));
                                        }
                                        Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lom(actItem));
                                    }
                                    // A new ITEM_UNACCEPTED_BY_HAND record is created for each
                                    // processed case, stamped with the three values used
                                    // throughout, linked to its act item through bbo and queued
                                    // with loo.
                                    ITEM_UNACCEPTED_BY_HAND itemUnacceptedByHand = (ITEM_UNACCEPTED_BY_HAND)(object)Services2.EntityLoader.lpc(Services2.ang.jow(actItem), "IES.ITEM_UNACCEPTED_BY_HAND", true);
                                    Services2.StringWriter2.irw(Services2.bau.lpg(itemUnacceptedByHand), Services2.Clock.hmc());
                                    Services2.baw.a3b2450fe07a4b4eae42b7e6746c8523(itemUnacceptedByHand, Services2.bav.lpi());
                                    Services2.bay.lpm(itemUnacceptedByHand, Services2.bax.a128ac7c242140109ca3aefe3d5a4f6a());
                                    Services2.bbo.a157d49621864d70859d1ec7e84b8d74(itemUnacceptedByHand, EntityRef.__ndf4774ca97e9725ce58099a8<SCHET_ACT_ITEM>(actItem, (LoadOption)null));
                                    Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.loo(itemUnacceptedByHand));
                                    // When an expertise error exists, a new ACT_ITEM_ERROR is made
                                    // through anp.jpq on the item's bbq.lre collection and linked
                                    // to that error. If the action started from a specific case,
                                    // only the case that passes bbp.lrc against schetSluch gets
                                    // it; the accomplished-case entry leaves schetSluch null, so
                                    // every processed case gets one.
                                    if (expertiseError != null) {
                                        if (schetSluch == null || Services2.bbp.lrc(schetSluch, sluch)) {
                                            ACT_ITEM_ERROR actItemError = (ACT_ITEM_ERROR)(object)Services2.anp.jpq(Services2.bbq.lre(actItem));
                                            Services2.bbr.c9f44fc5f2ad40a195f1a3f562c0990e(actItemError, EntityRef.__ndf4774ca97e9725ce58099a8<EXPERTISE_ERROR>(expertiseError, (LoadOption)null));
                                            Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.loo(actItemError));
                                        }
                                    }
                                }
                            }
                        } finally {
                            if (enumerator != null) {
                                Services2.EnumeratorDisposer.c82915cff2c14ccc949f38e4a5ffe8b0(enumerator);
                            }
                        }
                    }
                    // bbs.lrk gives the schet's type name. For MTR_SCHET_IN, each case's results
                    // record, reached through bbt.lrp, has its bbu link set to null. AcceptByHand
                    // later sets that same link back to the case.
                    if (Services2.xd.hlt(Services2.bbs.lrk(schet), "IES.MTR_SCHET_IN")) {
                        enumerator = Services2.EnumeratorFactory.a6db4d72e8194dd393872a65e1ee92e9(Services2.ItemListQuery.lqo(schetSluchAccomplished));
                        try {
                            while (Services2.EnumeratorOps.e12fb570ed3f4e35951e34699e44ebb7(enumerator)) {
                                // Every case under an MTR_SCHET_IN or MTR_SCHET_CORRECT schet is
                                // cast to MTR_SCHET_SLUCH, so a case of another type would raise
                                // InvalidCastException and stop the action before bigProcess runs.
                                MTR_SCHET_SLUCH sluch = (MTR_SCHET_SLUCH)(object)enumerator.Current;
                                if (Services2.bbt.lrp(sluch) != null) {
                                    SCHET_RESULTS results = EntityRef.__ndf4774ca97e9725ce58099a8<SCHET_RESULTS>(Services2.bbt.lrp(sluch), (LoadOption)null);
                                    Services2.bbu.f03ef66e692246978c9d6c5bc677b961(results, null);
                                    Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lom(results));
                                }
                            }
                        } finally {
                            if (enumerator != null) {
                                Services2.EnumeratorDisposer.c82915cff2c14ccc949f38e4a5ffe8b0(enumerator);
                            }
                        }
                    } else if (Services2.xd.hlt(Services2.bbs.lrk(schet), "IES.MTR_SCHET_CORRECT")) {
                        enumerator = Services2.EnumeratorFactory.a6db4d72e8194dd393872a65e1ee92e9(Services2.ItemListQuery.lqo(schetSluchAccomplished));
                        try {
                            while (Services2.EnumeratorOps.e12fb570ed3f4e35951e34699e44ebb7(enumerator)) {
                                MTR_SCHET_SLUCH sluch = (MTR_SCHET_SLUCH)(object)enumerator.Current;
                                // Same as the MTR_SCHET_IN loop, except that the results record is
                                // reached through bbt.lrq instead of bbt.lrp.
                                if (Services2.bbt.lrq(sluch) != null) {
                                    SCHET_RESULTS results = EntityRef.__ndf4774ca97e9725ce58099a8<SCHET_RESULTS>(Services2.bbt.lrq(sluch), (LoadOption)null);
                                    Services2.bbu.f03ef66e692246978c9d6c5bc677b961(results, null);
                                    Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lom(results));
                                }
                            }
                        } finally {
                            if (enumerator != null) {
                                Services2.EnumeratorDisposer.c82915cff2c14ccc949f38e4a5ffe8b0(enumerator);
                            }
                        }
                    }
                    // For an MTR_SCHET_LPU schet, each OMS case that has an MTR case through
                    // bbv.lru has that MTR case prepared with the totals and zap list of its schet
                    // and with the child collections of its accomplished case. Its accomplished
                    // case, that case's cases with their SCHET_USL, SCHET_SLUCH_DS and
                    // SCHET_SLUCH_SANK children, and the amn.jlu record are queued with lon. The
                    // out schet is then either adjusted or also queued with lon.
                    if (schet is MTR_SCHET_LPU) {
                        enumerator = Services2.EnumeratorFactory.a6db4d72e8194dd393872a65e1ee92e9(Services2.ItemListQuery.lqo(schetSluchAccomplished));
                        try {
                            while (Services2.EnumeratorOps.e12fb570ed3f4e35951e34699e44ebb7(enumerator)) {
                                OMS_SCHET_SLUCH sluch = (OMS_SCHET_SLUCH)(object)enumerator.Current;
                                if (Services2.bbv.lru(sluch) != null) {
                                    MTR_SCHET_SLUCH mtrSluch = EntityRef.__ndf4774ca97e9725ce58099a8<MTR_SCHET_SLUCH>(Services2.bbv.lru(sluch), (LoadOption)null);
                                    Services2.AttributeBinder.klv(mtrSluch, new AttributeList());
                                    Services2.aht.isg(Services2.bal.lnz(mtrSluch), new Path(new PathSegment[] { SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSUMMAV }));
                                    Services2.aht.isg(Services2.bal.lnz(mtrSluch), new Path(new PathSegment[] { SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSUMMAP }));
                                    Services2.aht.isg(Services2.bal.lnz(mtrSluch), new Path(new PathSegment[] { SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSANK_MEK }));
                                    Services2.aht.isg(Services2.bal.lnz(mtrSluch), new Path(new PathSegment[] { SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSANK_MEE }));
                                    Services2.aht.isg(Services2.bal.lnz(mtrSluch), new Path(new PathSegment[] { SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSANK_EKMP }));
                                    Services2.aht.isg(Services2.bal.lnz(mtrSluch), new Path(new PathSegment[] { SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.sicSchetZaps }));
                                    Services2.aht.isg(Services2.bal.lnz(mtrSluch), new Path(new PathSegment[] { SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sicSchetUsls }));
                                    Services2.aht.isg(Services2.bal.lnz(mtrSluch), new Path(new PathSegment[] { SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sicSchetSluchDss }));
                                    Services2.aht.isg(Services2.bal.lnz(mtrSluch), new Path(new PathSegment[] { SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sicSchetSluchSanks }));
                                    Services2.aht.isg(Services2.bal.lnz(mtrSluch), new Path(new PathSegment[] { SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.silKsgKpg }));
                                    Services2.ProcessStateUpdater.ldz(mtrSluch);
                                    // Within each MTR case, the nested loops queue the SCHET_USL,
                                    // SCHET_SLUCH_DS and SCHET_SLUCH_SANK children first, then the
                                    // bbx.lry link if present, then the case itself. The
                                    // accomplished case and the amn.jlu record follow after the
                                    // loop, so child records always come before their parents in
                                    // bigProcess.
                                    SCHET_SLUCH_ACCOMPLISHED mtrSluchAccomplished = Services2.bbw.lrw(mtrSluch);
                                    MTR_SCHET_OUT schetOut;
                                    IEnumerator<EntityItem> sluchEnumerator = Services2.EnumeratorFactory.a6db4d72e8194dd393872a65e1ee92e9(Services2.ItemListQuery.lqo(mtrSluchAccomplished));
                                    try {
                                        while (Services2.EnumeratorOps.e12fb570ed3f4e35951e34699e44ebb7(sluchEnumerator)) {
                                            SCHET_SLUCH accomplishedSluch = (SCHET_SLUCH)(object)sluchEnumerator.Current;
                                            IEnumerator<EntityItem> childEnumerator = Services2.EnumeratorFactory.a6db4d72e8194dd393872a65e1ee92e9(Services2.amy.b666d7b32ea14dac83cf372ca08b9fa2(accomplishedSluch));
                                            try {
                                                while (Services2.EnumeratorOps.e12fb570ed3f4e35951e34699e44ebb7(childEnumerator)) {
                                                    SCHET_USL usl = (SCHET_USL)(object)childEnumerator.Current;
                                                    Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lon(usl));
                                                }
                                            } finally {
                                                if (childEnumerator != null) {
                                                    Services2.EnumeratorDisposer.c82915cff2c14ccc949f38e4a5ffe8b0(childEnumerator);
                                                }
                                            }
                                            childEnumerator = Services2.EnumeratorFactory.a6db4d72e8194dd393872a65e1ee92e9(Services2.amy.jnq(accomplishedSluch));
                                            try {
                                                while (Services2.EnumeratorOps.e12fb570ed3f4e35951e34699e44ebb7(childEnumerator)) {
                                                    SCHET_SLUCH_DS ds = (SCHET_SLUCH_DS)(object)childEnumerator.Current;
                                                    Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lon(ds));
                                                }
                                            } finally {
                                                if (childEnumerator != null) {
                                                    Services2.EnumeratorDisposer.c82915cff2c14ccc949f38e4a5ffe8b0(childEnumerator);
                                                }
                                            }
                                            childEnumerator = Services2.EnumeratorFactory.a6db4d72e8194dd393872a65e1ee92e9(Services2.amy.jnr(accomplishedSluch));
                                            try {
                                                while (Services2.EnumeratorOps.e12fb570ed3f4e35951e34699e44ebb7(childEnumerator)) {
                                                    SCHET_SLUCH_SANK sank = (SCHET_SLUCH_SANK)(object)childEnumerator.Current;
                                                    Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lon(sank));
                                                }
                                            } finally {
                                                if (childEnumerator != null) {
                                                    Services2.EnumeratorDisposer.c82915cff2c14ccc949f38e4a5ffe8b0(childEnumerator);
                                                }
                                            }
                                            if (Services2.bbx.lry(accomplishedSluch) != null) {
                                                Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lon(Services2.bbx.lry(accomplishedSluch)));
                                            }
                                            Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lon(accomplishedSluch));
                                        }
                                    } finally {
                                        if (sluchEnumerator != null) {
                                            Services2.EnumeratorDisposer.c82915cff2c14ccc949f38e4a5ffe8b0(sluchEnumerator);
                                        }
                                    }
                                    Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lon(mtrSluchAccomplished));
                                    Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lon(Services2.amn.jlu(mtrSluch)));
                                    // The out schet is reached through als on amn.jlu of the MTR
                                    // case, the same chain PrepareProcess uses to get data.Schet
                                    // from a case. Its zap list is added to its attribute list
                                    // before ast.kly runs with false.
                                    schetOut = (MTR_SCHET_OUT)(object)Services2.als.eacbdbbff87140899fafb5558e67c4d5(Services2.amn.jlu(mtrSluch));
                                    Services2.aht.isg(Services2.bal.lnz(schetOut), new Path(SCHET.sicSchetZaps));
                                    Services2.ast.kly(schetOut, false);
                                    // The count that ayk.lhd returns for axk.lee of the out schet
                                    // decides the outcome. Above one, five bby amounts of the out
                                    // schet are each combined through lsz with the matching
                                    // SumQuery amount of the local accomplished case (not the MTR
                                    // one), the out schet is queued with lom, and a
                                    // sp_DeleteFreeMTRIds command is queued. At one or below, the
                                    // out schet is queued with lon like the records above it.
                                    if (Services2.ayk.lhd(Services2.axk.lee(schetOut)) > 1) {
                                        // On both sides a value that NullCheck.itq flags counts as
                                        // zero. An empty bby.lsf combined with an ad4b amount of
                                        // 250 is therefore computed as lsz(0, 250).
                                        Services2.DecimalWriter.lps(Services2.bby.lsf(schetOut), Services2.DecimalOps.lsz(Services2.NullCheck.itq(Services2.bby.lsf(schetOut)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.bby.lsf(schetOut)), Services2.NullCheck.itq(Services2.SumQuery.ad4b0f1c34224acaa3178f7eaaf2abb4(schetSluchAccomplished)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.SumQuery.ad4b0f1c34224acaa3178f7eaaf2abb4(schetSluchAccomplished))));
                                        Services2.DecimalWriter.lps(Services2.bby.f813dd4c09dc4afda34f225a5f9173c0(schetOut), Services2.DecimalOps.lsz(Services2.NullCheck.itq(Services2.bby.f813dd4c09dc4afda34f225a5f9173c0(schetOut)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.bby.f813dd4c09dc4afda34f225a5f9173c0(schetOut)), Services2.NullCheck.itq(Services2.SumQuery.lsq(schetSluchAccomplished)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.SumQuery.lsq(schetSluchAccomplished))));
                                        Services2.DecimalWriter.lps(Services2.bby.c38eb8c550be4ebc93ad92e6e00cb7a3(schetOut), Services2.DecimalOps.lsz(Services2.NullCheck.itq(Services2.bby.c38eb8c550be4ebc93ad92e6e00cb7a3(schetOut)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.bby.c38eb8c550be4ebc93ad92e6e00cb7a3(schetOut)), Services2.NullCheck.itq(Services2.SumQuery.c38eb8c550be4ebc93ad92e6e00cb7a3(schetSluchAccomplished)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.SumQuery.c38eb8c550be4ebc93ad92e6e00cb7a3(schetSluchAccomplished))));
                                        Services2.DecimalWriter.lps(Services2.bby.df5e0c2b66fc4acf9e12de839cf1a7bb(schetOut), Services2.DecimalOps.lsz(Services2.NullCheck.itq(Services2.bby.df5e0c2b66fc4acf9e12de839cf1a7bb(schetOut)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.bby.df5e0c2b66fc4acf9e12de839cf1a7bb(schetOut)), Services2.NullCheck.itq(Services2.SumQuery.df5e0c2b66fc4acf9e12de839cf1a7bb(schetSluchAccomplished)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.SumQuery.df5e0c2b66fc4acf9e12de839cf1a7bb(schetSluchAccomplished))));
                                        Services2.DecimalWriter.lps(Services2.bby.lsg(schetOut), Services2.DecimalOps.lsz(Services2.NullCheck.itq(Services2.bby.lsg(schetOut)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.bby.lsg(schetOut)), Services2.NullCheck.itq(Services2.SumQuery.lsr(schetSluchAccomplished)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.SumQuery.lsr(schetSluchAccomplished))));
                                        Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lom(schetOut));
                                        // The two parameters are named MtrSchetLpuId and
                                        // MtrSchetOutId. Each holds aia.isv of the alj id of its
                                        // schet, and StoredProcCommandBuilder.lth turns them into
                                        // the queued command.
                                        Hashtable parameters = new Hashtable();
                                        // Both ids go to sp_DeleteFreeMTRIds, run in the batch at
                                        // the end of the method.
                                        Services2.HashtableAdder.lte(parameters, "MtrSchetLpuId", (object)Services2.aia.isv(Services2.alj.cbb2e8c656a34d3b82c3ce5468fbf45f(schet)));
                                        Services2.HashtableAdder.lte(parameters, "MtrSchetOutId", (object)Services2.aia.isv(Services2.alj.cbb2e8c656a34d3b82c3ce5468fbf45f(schetOut)));
                                        Services2.ProcessLog.lov(bigProcess, Services2.StoredProcCommandBuilder.lth("sp_DeleteFreeMTRIds", parameters));
                                    } else {
                                        Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lon(schetOut));
                                    }
                                }
                            }
                        } finally {
                            if (enumerator != null) {
                                Services2.EnumeratorDisposer.c82915cff2c14ccc949f38e4a5ffe8b0(enumerator);
                            }
                        }
                    }
                    // The schet's f813 amount is combined through lsz and its c38 amount through
                    // the ae4a operation, both with the accomplished case's lsq amount. These
                    // lines must stay before the writes below, because those set lsq to zero and
                    // the schet would then receive zero.
                    Services2.DecimalWriter.lps(Services2.bby.f813dd4c09dc4afda34f225a5f9173c0(schet), Services2.DecimalOps.lsz(Services2.NullCheck.itq(Services2.bby.f813dd4c09dc4afda34f225a5f9173c0(schet)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.bby.f813dd4c09dc4afda34f225a5f9173c0(schet)), Services2.NullCheck.itq(Services2.SumQuery.lsq(schetSluchAccomplished)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.SumQuery.lsq(schetSluchAccomplished))));
                    Services2.DecimalWriter.lps(Services2.bby.c38eb8c550be4ebc93ad92e6e00cb7a3(schet), Services2.DecimalOps.ae4a40cb4d734fc2af6f9c06183491c9(Services2.NullCheck.itq(Services2.bby.c38eb8c550be4ebc93ad92e6e00cb7a3(schet)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.bby.c38eb8c550be4ebc93ad92e6e00cb7a3(schet)), Services2.NullCheck.itq(Services2.SumQuery.lsq(schetSluchAccomplished)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.SumQuery.lsq(schetSluchAccomplished))));
                    Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lom(schet));
                    enumerator = Services2.EnumeratorFactory.a6db4d72e8194dd393872a65e1ee92e9(Services2.ItemListQuery.lqo(schetSluchAccomplished));
                    try {
                        while (Services2.EnumeratorOps.e12fb570ed3f4e35951e34699e44ebb7(enumerator)) {
                            SCHET_SLUCH sluch = (SCHET_SLUCH)(object)enumerator.Current;
                            // Each case's jmv amount moves into its c38 field, with an empty value
                            // counting as zero. jmv is then set to zero and bcd.ltn to 2. For
                            // example jmv 120 and c38 0 become c38 120 and jmv 0, and AcceptByHand
                            // moves the 120 back.
                            Services2.DecimalWriter.lps(Services2.amv.c38eb8c550be4ebc93ad92e6e00cb7a3(sluch), Services2.NullCheck.itq(Services2.amv.jmv(sluch)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.amv.jmv(sluch)));
                            Services2.DecimalWriter.lps(Services2.amv.jmv(sluch), decimal.Zero);
                            Services2.IntWriter.jqk(Services2.bcd.ltn(sluch), 2);
                            Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lom(sluch));
                        }
                    } finally {
                        if (enumerator != null) {
                            Services2.EnumeratorDisposer.c82915cff2c14ccc949f38e4a5ffe8b0(enumerator);
                        }
                    }
                    // The accomplished case gets the same move: lsq goes into c38, lsq is set to
                    // zero, and ltv becomes 2. The copy must come before the zeroing; swapped, c38
                    // would receive zero and the amount would be lost.
                    Services2.DecimalWriter.lps(Services2.SumQuery.c38eb8c550be4ebc93ad92e6e00cb7a3(schetSluchAccomplished), Services2.NullCheck.itq(Services2.SumQuery.lsq(schetSluchAccomplished)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.SumQuery.lsq(schetSluchAccomplished)));
                    Services2.DecimalWriter.lps(Services2.SumQuery.lsq(schetSluchAccomplished), decimal.Zero);
                    Services2.IntWriter.jqk(Services2.IntQuery.ltv(schetSluchAccomplished), 2);
                    Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lom(schetSluchAccomplished));
                    // The act's ab2d amount is combined through lsz and its a669 amount through
                    // the ae4a operation, both with the accomplished case's c38 value written just
                    // above. For an act created in this call, both amounts start from zero.
                    Services2.DecimalWriter.lps(Services2.bba.ab2d9520c4744190bb35dd951176eab0(schetAct), Services2.DecimalOps.lsz(Services2.NullCheck.itq(Services2.bba.ab2d9520c4744190bb35dd951176eab0(schetAct)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.bba.ab2d9520c4744190bb35dd951176eab0(schetAct)), Services2.NullCheck.itq(Services2.SumQuery.c38eb8c550be4ebc93ad92e6e00cb7a3(schetSluchAccomplished)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.SumQuery.c38eb8c550be4ebc93ad92e6e00cb7a3(schetSluchAccomplished))));
                    Services2.DecimalWriter.lps(Services2.bba.a669abcf0232461a95720dd5ae16bc3e(schetAct), Services2.DecimalOps.ae4a40cb4d734fc2af6f9c06183491c9(Services2.NullCheck.itq(Services2.bba.a669abcf0232461a95720dd5ae16bc3e(schetAct)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.bba.a669abcf0232461a95720dd5ae16bc3e(schetAct)), Services2.NullCheck.itq(Services2.SumQuery.c38eb8c550be4ebc93ad92e6e00cb7a3(schetSluchAccomplished)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.SumQuery.c38eb8c550be4ebc93ad92e6e00cb7a3(schetSluchAccomplished))));
                    Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lom(schetAct));
                } else if (Services2.xd.hlt(Services2.bak.b291177c956c4c5192cc2ae5c2f923f4(process), "AcceptByHand")) {
                    // The schet's paths include fields reached through the IES.OMS_SCHET and
                    // IES.MTR_SCHET_LPU types next to the plain SCHET fields and act sums. As in
                    // the other branch, ldz is called only after the list is complete.
                    Services2.AttributeBinder.klv(schet, new AttributeList());
                    Services2.aht.isg(Services2.bal.lnz(schet), new Path(SCHET.siaVERSION));
                    Services2.aht.isg(Services2.bal.lnz(schet), new Path(SCHET.sichMONTH));
                    Services2.aht.isg(Services2.bal.lnz(schet), new Path(SCHET.siaYEAR));
                    Services2.aht.isg(Services2.bal.lnz(schet), new Path(SCHET.siaSUMMAV));
                    Services2.aht.isg(Services2.bal.lnz(schet), new Path(SCHET.siaSUMMAP));
                    Services2.aht.isg(Services2.bal.lnz(schet), new Path(SCHET.siaSANK_MEK));
                    Services2.aht.isg(Services2.bal.lnz(schet), new Path(SCHET.sipSchetMain));
                    Services2.aht.isg(Services2.bal.lnz(schet), new Path(SCHET.sichSchetType));
                    Services2.aht.isg(Services2.bal.lnz(schet), new Path(new PathSegment[] { SCHET.silSchetAct, SCHET_ACT.siaPayOut }));
                    Services2.aht.isg(Services2.bal.lnz(schet), new Path(new PathSegment[] { SCHET.silSchetAct, SCHET_ACT.siaTotalCost }));
                    Services2.aht.isg(Services2.bal.lnz(schet), new Path(new PathSegment[] { new EntityReference("IES.OMS_SCHET"), OMS_SCHET.sipCODE_MO, F003_MO.siaIsSelfMtr }));
                    Services2.aht.isg(Services2.bal.lnz(schet), new Path(new PathSegment[] { new EntityReference("IES.OMS_SCHET"), OMS_SCHET.sipCODE_MO, F003_MO.sipV006MedicalTerms, V006_MEDICAL_TERMS.siaIDUMP }));
                    Services2.aht.isg(Services2.bal.lnz(schet), new Path(new PathSegment[] { new EntityReference("IES.MTR_SCHET_LPU"), MTR_SCHET_LPU.sichALRITOCheckStatus }));
                    Services2.ProcessStateUpdater.ldz(schet);
                    Services2.AttributeBinder.klv(schetSluchAccomplished, new AttributeList());
                    Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(SCHET_SLUCH_ACCOMPLISHED.siaIDCASE));
                    Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(SCHET_SLUCH_ACCOMPLISHED.siaSUMV));
                    Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(SCHET_SLUCH_ACCOMPLISHED.siaSUMP));
                    Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEK));
                    Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(SCHET_SLUCH_ACCOMPLISHED.sipSchetZap));
                    Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(new PathSegment[] { SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, SCHET_ACT_ITEM.siaIsAddToAct }));
                    Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(new PathSegment[] { SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, SCHET_ACT_ITEM.silItemUnacceptedByHand }));
                    Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(new PathSegment[] { SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, SCHET_ACT_ITEM.silItemAcceptedByHand }));
                    Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(new PathSegment[] { SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSL_ID }));
                    Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(new PathSegment[] { SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSUMV }));
                    Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(new PathSegment[] { SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSUMP }));
                    Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(new PathSegment[] { SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSANK_MEK }));
                    Services2.aht.isg(Services2.bal.lnz(schetSluchAccomplished), new Path(new PathSegment[] { SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new EntityReference("IES.MTR_SCHET_SLUCH"), MTR_SCHET_SLUCH.silSchetResultsSluchMain }));
                    Services2.ProcessStateUpdater.ldz(schetSluchAccomplished);
                    // isLastItem starts true and turns false only when an act item other than the
                    // selected one still has its ban.lod flag set with kpz reporting true. With
                    // three items of which only the selected one is flagged, it stays true; if one
                    // other item is flagged, it becomes false and the amounts and statuses below
                    // are not touched. With no selected item the check is skipped, so the block
                    // always runs.
                    bool isLastItem = true;
                    if (schetContentItem != null) {
                        enumerator = Services2.EnumeratorFactory.a6db4d72e8194dd393872a65e1ee92e9(Services2.ItemListQuery.lqp(schetSluchAccomplished));
                        try {
                            while (Services2.EnumeratorOps.e12fb570ed3f4e35951e34699e44ebb7(enumerator)) {
                                SCHET_ACT_ITEM schetActItem = (SCHET_ACT_ITEM)(object)enumerator.Current;
                                // bcf compares the enumerated item with the selected one, and the
                                // loop stops at the first other item found still flagged.
                                if (!Services2.bcf.c41f827d8bf0449d9841aaab5af53d28(schetActItem, schetContentItem) && Services2.FileExistenceChecker.kpz(Services2.ban.lod(schetActItem))) {
                                    isLastItem = false;
                                    break;
                                }
                            }
                        } finally {
                            if (enumerator != null) {
                                Services2.EnumeratorDisposer.c82915cff2c14ccc949f38e4a5ffe8b0(enumerator);
                            }
                        }
                    }
                    enumerator = Services2.EnumeratorFactory.a6db4d72e8194dd393872a65e1ee92e9(Services2.ItemListQuery.lqp(schetSluchAccomplished));
                    try {
                        while (Services2.EnumeratorOps.e12fb570ed3f4e35951e34699e44ebb7(enumerator)) {
                            SCHET_ACT_ITEM schetActItem = (SCHET_ACT_ITEM)(object)enumerator.Current;
                            // With no selected item, every act item of the accomplished case is
                            // accepted. Otherwise only the item that bcf matches with
                            // schetContentItem is accepted.
                            if (schetContentItem == null || Services2.bcf.c41f827d8bf0449d9841aaab5af53d28(schetContentItem, schetActItem)) {
                                // An existing ITEM_UNACCEPTED_BY_HAND record is queued with lon.
                                // The ITEM_ACCEPTED_BY_HAND record is reused (queued with lom) or
                                // created (linked through bcg and queued with loo), stamped with
                                // the three usual values, and the item's ban.lod flag is then set
                                // to false.
                                if (Services2.bar.lpa(schetActItem) != null) {
                                    Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lon(Services2.bar.lpa(schetActItem)));
                                }
                                if (Services2.baq.loy(schetActItem) == null) {
                                    Services2.bcg.e56f27b3892948a5a181264cfde0ec8b(schetActItem, (ITEM_ACCEPTED_BY_HAND)(object)Services2.EntityLoader.lpc(Services2.ang.jow(schetActItem), "IES.ITEM_ACCEPTED_BY_HAND", true));
                                    Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.loo(Services2.baq.loy(schetActItem)));
                                } else {
                                    Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lom(Services2.baq.loy(schetActItem)));
                                }
                                Services2.StringWriter2.irw(Services2.bch.luc(Services2.baq.loy(schetActItem)), Services2.Clock.hmc());
                                Services2.bci.a3b2450fe07a4b4eae42b7e6746c8523(Services2.baq.loy(schetActItem), Services2.bav.lpi());
                                Services2.bcj.luf(Services2.baq.loy(schetActItem), Services2.bax.a128ac7c242140109ca3aefe3d5a4f6a());
                                Services2.avj.kvw(Services2.ban.lod(schetActItem), false);
                                Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lom(schetActItem));
                            }
                        }
                    } finally {
                        if (enumerator != null) {
                            Services2.EnumeratorDisposer.c82915cff2c14ccc949f38e4a5ffe8b0(enumerator);
                        }
                    }
                    if (isLastItem) {
                        // The schet's f813 amount is combined through the ae4a operation and its
                        // c38 amount through lsz, the reverse pairing of UnAcceptByHand, both with
                        // the accomplished case's c38 value. They are read here, before the writes
                        // below move c38 into lsq and set c38 to zero.
                        Services2.DecimalWriter.lps(Services2.bby.f813dd4c09dc4afda34f225a5f9173c0(schet), Services2.DecimalOps.ae4a40cb4d734fc2af6f9c06183491c9(Services2.NullCheck.itq(Services2.bby.f813dd4c09dc4afda34f225a5f9173c0(schet)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.bby.f813dd4c09dc4afda34f225a5f9173c0(schet)), Services2.NullCheck.itq(Services2.SumQuery.c38eb8c550be4ebc93ad92e6e00cb7a3(schetSluchAccomplished)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.SumQuery.c38eb8c550be4ebc93ad92e6e00cb7a3(schetSluchAccomplished))));
                        Services2.DecimalWriter.lps(Services2.bby.c38eb8c550be4ebc93ad92e6e00cb7a3(schet), Services2.DecimalOps.lsz(Services2.NullCheck.itq(Services2.bby.c38eb8c550be4ebc93ad92e6e00cb7a3(schet)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.bby.c38eb8c550be4ebc93ad92e6e00cb7a3(schet)), Services2.NullCheck.itq(Services2.SumQuery.c38eb8c550be4ebc93ad92e6e00cb7a3(schetSluchAccomplished)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.SumQuery.c38eb8c550be4ebc93ad92e6e00cb7a3(schetSluchAccomplished))));
                        Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lom(schet));
                        // lsq receives c38's value and c38 is then set to zero, which undoes the
                        // UnAcceptByHand move. This order keeps the value; swapped, lsq would
                        // receive zero.
                        Services2.DecimalWriter.lps(Services2.SumQuery.lsq(schetSluchAccomplished), Services2.NullCheck.itq(Services2.SumQuery.c38eb8c550be4ebc93ad92e6e00cb7a3(schetSluchAccomplished)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.SumQuery.c38eb8c550be4ebc93ad92e6e00cb7a3(schetSluchAccomplished)));
                        Services2.DecimalWriter.lps(Services2.SumQuery.c38eb8c550be4ebc93ad92e6e00cb7a3(schetSluchAccomplished), decimal.Zero);
                        // ltv becomes 1 when the alp check of the restored lsq against the ad4b
                        // amount passes, 2 when the check against zero passes, and 3 otherwise.
                        // Because 1 is tested first, it wins when both checks would pass.
                        if (Services2.alp.dbef7f4db059412aac85d9ee901cadab(Services2.DecimalConverter.jjo(Services2.SumQuery.lsq(schetSluchAccomplished)), Services2.DecimalConverter.jjo(Services2.SumQuery.ad4b0f1c34224acaa3178f7eaaf2abb4(schetSluchAccomplished)))) {
                            Services2.IntWriter.jqk(Services2.IntQuery.ltv(schetSluchAccomplished), 1);
                        } else if (Services2.alp.dbef7f4db059412aac85d9ee901cadab(Services2.DecimalConverter.jjo(Services2.SumQuery.lsq(schetSluchAccomplished)), decimal.Zero)) {
                            Services2.IntWriter.jqk(Services2.IntQuery.ltv(schetSluchAccomplished), 2);
                        } else {
                            Services2.IntWriter.jqk(Services2.IntQuery.ltv(schetSluchAccomplished), 3);
                        }
                        Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lom(schetSluchAccomplished));
                        enumerator = Services2.EnumeratorFactory.a6db4d72e8194dd393872a65e1ee92e9(Services2.ItemListQuery.lqo(schetSluchAccomplished));
                        try {
                            while (Services2.EnumeratorOps.e12fb570ed3f4e35951e34699e44ebb7(enumerator)) {
                                SCHET_SLUCH sluch = (SCHET_SLUCH)(object)enumerator.Current;
                                // Each case gets the same treatment: c38 moves back into jmv, c38
                                // is set to zero, and bcd.ltn becomes 1, 2 or 3 by the same two
                                // checks against the case's own ad4b amount. A case left at jmv
                                // 120 and c38 0 by UnAcceptByHand returns to jmv 120 and c38 0.
                                Services2.DecimalWriter.lps(Services2.amv.jmv(sluch), Services2.NullCheck.itq(Services2.amv.c38eb8c550be4ebc93ad92e6e00cb7a3(sluch)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.amv.c38eb8c550be4ebc93ad92e6e00cb7a3(sluch)));
                                Services2.DecimalWriter.lps(Services2.amv.c38eb8c550be4ebc93ad92e6e00cb7a3(sluch), decimal.Zero);
                                if (Services2.alp.dbef7f4db059412aac85d9ee901cadab(Services2.DecimalConverter.jjo(Services2.amv.jmv(sluch)), Services2.DecimalConverter.jjo(Services2.amv.ad4b0f1c34224acaa3178f7eaaf2abb4(sluch)))) {
                                    Services2.IntWriter.jqk(Services2.bcd.ltn(sluch), 1);
                                } else if (Services2.alp.dbef7f4db059412aac85d9ee901cadab(Services2.DecimalConverter.jjo(Services2.amv.jmv(sluch)), decimal.Zero)) {
                                    Services2.IntWriter.jqk(Services2.bcd.ltn(sluch), 2);
                                } else {
                                    Services2.IntWriter.jqk(Services2.bcd.ltn(sluch), 3);
                                }
                                Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lom(sluch));
                            }
                        } finally {
                            if (enumerator != null) {
                                Services2.EnumeratorDisposer.c82915cff2c14ccc949f38e4a5ffe8b0(enumerator);
                            }
                        }
                        // The act is read again through bam.lob. An act amount that NullCheck.itq
                        // flags is written as zero instead of being combined; otherwise ab2d goes
                        // through the ae4a operation and a669 through lsz, each with the restored
                        // lsq of the accomplished case.
                        SCHET_ACT act = Services2.bam.lob(schet);
                        Services2.DecimalWriter.lps(Services2.bba.ab2d9520c4744190bb35dd951176eab0(act), Services2.NullCheck.itq(Services2.bba.ab2d9520c4744190bb35dd951176eab0(act)) ? decimal.Zero : Services2.DecimalOps.ae4a40cb4d734fc2af6f9c06183491c9(Services2.DecimalConverter.jjo(Services2.bba.ab2d9520c4744190bb35dd951176eab0(act)), Services2.NullCheck.itq(Services2.SumQuery.lsq(schetSluchAccomplished)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.SumQuery.lsq(schetSluchAccomplished))));
                        Services2.DecimalWriter.lps(Services2.bba.a669abcf0232461a95720dd5ae16bc3e(act), Services2.NullCheck.itq(Services2.bba.a669abcf0232461a95720dd5ae16bc3e(act)) ? decimal.Zero : Services2.DecimalOps.lsz(Services2.DecimalConverter.jjo(Services2.bba.a669abcf0232461a95720dd5ae16bc3e(act)), Services2.NullCheck.itq(Services2.SumQuery.lsq(schetSluchAccomplished)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.SumQuery.lsq(schetSluchAccomplished))));
                        Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lom(act));
                        // lpu is null for every schet that is not an MTR_SCHET_LPU, so routing
                        // runs only for such schets whose bck.luh converts to 1. All other schets
                        // go to the MTR_SCHET_IN and MTR_SCHET_CORRECT relinking, and types other
                        // than these two get no further change.
                        MTR_SCHET_LPU lpu = schet as MTR_SCHET_LPU;
                        if (lpu != null && Services2.IntConverter.jcw(Services2.bck.luh(lpu)) == 1) {
                            // alr.jkb of the accomplished case is cast to OMS_SCHET_ZAP.
                            // PrepareProcess uses the same call to reach the schet from an
                            // accomplished case.
                            OMS_SCHET_ZAP lastAccomplishedItem = (OMS_SCHET_ZAP)(object)Services2.alr.jkb(schetSluchAccomplished);
                            // The paths list the zap, its cases and their nested records, the SMO,
                            // policy and insurance-affiliation fields, and the act-item sums and
                            // error reasons. bct.lxs and bcu.lxu below receive this zap after
                            // ast.kly has run with false.
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(ExpressionRoot.PathSegment.__n7c9dc89f004e7d7aa8bf3aef));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { SCHET_ZAP.sicSchetSluchs, ExpressionRoot.PathSegment.__n7c9dc89f004e7d7aa8bf3aef }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { SCHET_ZAP.sipSchet, new EntityReference("IES.OMS_SCHET"), OMS_SCHET.sipDISP }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silKsgKpg, new AccomplishedFilter() }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silKsgKpg, KSG.sicKslps, new AccomplishedFilter() }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silKsgKpg, KSG.sicKsgCrits, new AccomplishedFilter() }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { SCHET_ZAP.silSchetSluchAccomplished, ExpressionRoot.PathSegment.__n7c9dc89f004e7d7aa8bf3aef }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { SCHET_ZAP.sicSchetSluchs, new EntityReference("IES.OMS_SCHET_SLUCH"), ExpressionRoot.PathSegment.__n7c9dc89f004e7d7aa8bf3aef }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sicSchetUsls, ExpressionRoot.PathSegment.__n7c9dc89f004e7d7aa8bf3aef }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetSluchOnk, ExpressionRoot.PathSegment.__n7c9dc89f004e7d7aa8bf3aef }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetSluchOnkDiags, ExpressionRoot.PathSegment.__n7c9dc89f004e7d7aa8bf3aef }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetSluchOnkProts, ExpressionRoot.PathSegment.__n7c9dc89f004e7d7aa8bf3aef }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetUslOnks, ExpressionRoot.PathSegment.__n7c9dc89f004e7d7aa8bf3aef }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetUslOnks, SCHET_USL_ONK.sicSchetUslOnkLekPrs, ExpressionRoot.PathSegment.__n7c9dc89f004e7d7aa8bf3aef }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetUslOnks, SCHET_USL_ONK.sicSchetUslOnkLekPrs, SCHET_USL_ONK_LEK_PR.sicSchetUslOnkLekPrDates, ExpressionRoot.PathSegment.__n7c9dc89f004e7d7aa8bf3aef }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sicSchetUsls, new EntityReference("IES.OMS_SCHET_USL"), ExpressionRoot.PathSegment.__n7c9dc89f004e7d7aa8bf3aef }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { SCHET_ZAP.sipSMO, F002_SMO.siaTF_OKATO }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { SCHET_ZAP.sipSMO, F002_SMO.sipF001Tfoms, F001_TFOMS.siaTF_OKATO }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { new EntityReference("IES.OMS_SCHET_ZAP"), SCHET_ZAP.siaENP }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { new EntityReference("IES.OMS_SCHET_ZAP"), OMS_SCHET_ZAP.siaSMO_OK }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sicSchetSluchDss, ExpressionRoot.PathSegment.__n7c9dc89f004e7d7aa8bf3aef }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sicSchetSluchSanks, ExpressionRoot.PathSegment.__n7c9dc89f004e7d7aa8bf3aef }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sicSchetSluchConss, ExpressionRoot.PathSegment.__n7c9dc89f004e7d7aa8bf3aef }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sicSchetUslNaprs, ExpressionRoot.PathSegment.__n7c9dc89f004e7d7aa8bf3aef }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { SCHET_ZAP.sipVPOLIS, F008_OMS_TYPE.siaIDDOC }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { SCHET_ZAP.sipFrzlPolicyItem, FRZL_POLICY_ITEM.siaOkato }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { SCHET_ZAP.sipLastInsuranceAffilatiion, INSURANCE_AFFILATIION.sipSMO, F002_SMO.siaTF_OKATO }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { SCHET_ZAP.sipLastInsuranceAffilatiion, INSURANCE_AFFILATIION.siaTfomsCode }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { SCHET_ZAP.sipLastInsuranceAffilatiion, INSURANCE_AFFILATIION.siaEnpNumber }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.siaFineSum }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.siaRetentionSum }));
                            Services2.aht.isg(Services2.bal.lnz(lastAccomplishedItem), new Path(new PathSegment[] { SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.sicActItemErrors, ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.sipF014DenyReason }));
                            Services2.ast.kly(lastAccomplishedItem, false);
                            // The zap must carry at least one destination value. The exception is
                            // thrown only when bcl.luj is missing or its bcm value is empty,
                            // bcn.lvo is missing or its bco value is empty, bcp.lwf is null and
                            // both bcq and bcr values are empty. Any one of these values being
                            // present lets routing go on.
                            if (Services2.bcl.luj(lastAccomplishedItem) == null || Services2.NullCheck.itq(Services2.bcm.c123d110e3874986ae605a350095a52b(Services2.bcl.luj(lastAccomplishedItem)))) {
                                if (Services2.bcn.lvo(lastAccomplishedItem) == null || Services2.NullCheck.itq(Services2.bco.lvy(Services2.bcn.lvo(lastAccomplishedItem)))) {
                                    if (Services2.bcp.lwf(lastAccomplishedItem) == null && Services2.NullCheck.itq(Services2.bcq.e1a768f704304a38b16e49bb0973d957(lastAccomplishedItem)) && Services2.NullCheck.itq(Services2.bcr.lxo(lastAccomplishedItem))) {
                                        throw new ClientInformationException("Принятия вручную невозможно, неизвестно куда расскасировать!", "Принятие вручную", ClientErrorKind.Error, null, null);
                                    }
                                }
                            }
                            // dict starts from bcs.lxq(0) and is passed to bct.lxs with the zap,
                            // the LPU schet and bigProcess. That call returns the MTR_SCHET_OUT to
                            // route into, or null, which is refused with the same message as
                            // above.
                            Dictionary<OutSchet, MTR_SCHET_OUT> dict = Services2.bcs.lxq(0);
                            MTR_SCHET_OUT structSchet = Services2.bct.lxs(lastAccomplishedItem, lpu, bigProcess, dict);
                            if (null == structSchet) {
                                throw new ClientInformationException("Принятия вручную невозможно, неизвестно куда расскасировать!", "Принятие вручную", ClientErrorKind.Error, null, null);
                            }
                            // bcu.lxu receives the zap's context, the zap, the chosen out schet,
                            // bigProcess and null.
                            Services2.bcu.lxu(Services2.ang.jow(lastAccomplishedItem), lastAccomplishedItem, structSchet, bigProcess, null);
                            // When ProcessStateUpdater.ldy is true for the out schet, an
                            // MTR_SCHET_OUT_LINK joining the LPU schet and the out schet is
                            // created and queued with loo. The same test later skips queuing the
                            // out schet with lom.
                            if (Services2.ProcessStateUpdater.ldy(structSchet)) {
                                MTR_SCHET_OUT_LINK sol = (MTR_SCHET_OUT_LINK)(object)Services2.anf.jou("IES.MTR_SCHET_OUT_LINK", true);
                                Services2.bcv.lxw(sol, lpu);
                                Services2.bcw.lxy(sol, structSchet);
                                Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.loo(sol));
                            }
                            // The out schet gets a fresh attribute list with SUMMAV and SUMMAP
                            // added through amj.jlo before ldz. Its lsf amount is then combined
                            // with the accomplished case's ad4b amount, and its f813 amount with
                            // the restored lsq amount, both through the ae4a operation.
                            Services2.AttributeBinder.klv(structSchet, new AttributeList());
                            Services2.amj.jlo(Services2.bal.lnz(structSchet), SCHET.siaSUMMAV);
                            Services2.amj.jlo(Services2.bal.lnz(structSchet), SCHET.siaSUMMAP);
                            Services2.ProcessStateUpdater.ldz(structSchet);
                            Services2.DecimalWriter.lps(Services2.bby.lsf(structSchet), Services2.DecimalOps.ae4a40cb4d734fc2af6f9c06183491c9(Services2.NullCheck.itq(Services2.bby.lsf(structSchet)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.bby.lsf(structSchet)), Services2.NullCheck.itq(Services2.SumQuery.ad4b0f1c34224acaa3178f7eaaf2abb4(schetSluchAccomplished)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.SumQuery.ad4b0f1c34224acaa3178f7eaaf2abb4(schetSluchAccomplished))));
                            Services2.DecimalWriter.lps(Services2.bby.f813dd4c09dc4afda34f225a5f9173c0(structSchet), Services2.DecimalOps.ae4a40cb4d734fc2af6f9c06183491c9(Services2.NullCheck.itq(Services2.bby.f813dd4c09dc4afda34f225a5f9173c0(structSchet)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.bby.f813dd4c09dc4afda34f225a5f9173c0(structSchet)), Services2.NullCheck.itq(Services2.SumQuery.lsq(schetSluchAccomplished)) ? decimal.Zero : Services2.DecimalConverter.jjo(Services2.SumQuery.lsq(schetSluchAccomplished))));
                            if (!Services2.ProcessStateUpdater.ldy(structSchet)) {
                                Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lom(structSchet));
                            }
                        } else {
                            // For MTR_SCHET_IN, each case's existing results record gets its bbu
                            // link set back to the case and is queued with lom. A case without one
                            // gets a new SCHET_RESULTS whose d39 link points to the case and whose
                            // bcx link points to the schet cast to MTR_SCHET_IN; it gets the same
                            // bbu link and is queued with loo.
                            if (Services2.xd.hlt(Services2.bbs.lrk(schet), "IES.MTR_SCHET_IN")) {
                                enumerator = Services2.EnumeratorFactory.a6db4d72e8194dd393872a65e1ee92e9(Services2.ItemListQuery.lqo(schetSluchAccomplished));
                                try {
                                    while (Services2.EnumeratorOps.e12fb570ed3f4e35951e34699e44ebb7(enumerator)) {
                                        MTR_SCHET_SLUCH sluch = (MTR_SCHET_SLUCH)(object)enumerator.Current;
                                        if (Services2.bbt.lrp(sluch) != null) {
                                            SCHET_RESULTS results = EntityRef.__ndf4774ca97e9725ce58099a8<SCHET_RESULTS>(Services2.bbt.lrp(sluch), (LoadOption)null);
                                            Services2.bbu.f03ef66e692246978c9d6c5bc677b961(results, EntityRef.__ndf4774ca97e9725ce58099a8<MTR_SCHET_SLUCH>(sluch, (LoadOption)null));
                                            Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lom(results));
                                        } else {
                                            SCHET_RESULTS results = (SCHET_RESULTS)(object)Services2.anf.jou("IES.SCHET_RESULTS", true);
                                            Services2.bbu.d39f205c80704308beedb18aaa4fc9c1(results, EntityRef.__ndf4774ca97e9725ce58099a8<MTR_SCHET_SLUCH>(sluch, (LoadOption)null));
                                            Services2.bcx.lya(results, (MTR_SCHET_IN)(object)EntityRef.__ndf4774ca97e9725ce58099a8<SCHET>(schet, (LoadOption)null));
                                            Services2.bbu.f03ef66e692246978c9d6c5bc677b961(results, EntityRef.__ndf4774ca97e9725ce58099a8<MTR_SCHET_SLUCH>(sluch, (LoadOption)null));
                                            Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.loo(results));
                                        }
                                    }
                                } finally {
                                    if (enumerator != null) {
                                        Services2.EnumeratorDisposer.c82915cff2c14ccc949f38e4a5ffe8b0(enumerator);
                                    }
                                }
                            } else if (Services2.xd.hlt(Services2.bbs.lrk(schet), "IES.MTR_SCHET_CORRECT")) {
                                // For MTR_SCHET_CORRECT, each case's results record is looked up
                                // with an IES.SCHET_RESULTS query under an AccomplishedFilter. The
                                // conditions are the accomplished case's IDCASE, the case's SL_ID
                                // or an empty SL_ID, and the SchetID of the schet that ali.jjd
                                // returns. No match throws ClientInformationException; otherwise
                                // row 0 of the result has its bbu link set to this case.
                                enumerator = Services2.EnumeratorFactory.a6db4d72e8194dd393872a65e1ee92e9(Services2.ItemListQuery.lqo(schetSluchAccomplished));
                                try {
                                    while (Services2.EnumeratorOps.e12fb570ed3f4e35951e34699e44ebb7(enumerator)) {
                                        SCHET_SLUCH sluch = (SCHET_SLUCH)(object)enumerator.Current;
                                        QueryModel.EntityQuery resultsQuery = new QueryModel.EntityQuery("IES.SCHET_RESULTS");
                                        Services2.amj.jlo(Services2.ahs.ise(resultsQuery), new AccomplishedFilter());
                                        ConditionGroup conditions = new ConditionGroup();
                                        Services2.ahp.iry(conditions, new FilterCondition(new Path(new PathSegment[] { SCHET_RESULTS.sipSchetSluchMain, SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaIDCASE }), new ConstantValue((object)Services2.DateFormatter.iuw(Services2.DateService.f06a18e203ac46749526a3daff50f959(schetSluchAccomplished)))));
                                        // The Or group matches a result whose main case has this
                                        // case's SL_ID and also one whose main case has no SL_ID.
                                        // It is added inside the outer conditions, which are built
                                        // with the ConditionGroup default.
                                        ConditionGroup slIdConditions = new ConditionGroup(ConditionType.Or);
                                        Services2.ahp.iry(slIdConditions, new FilterCondition(new Path(new PathSegment[] { SCHET_RESULTS.sipSchetSluchMain, SCHET_SLUCH.siaSL_ID }), new ConstantValue((object)Services2.DateFormatter.iuw(Services2.bcz.lyn(sluch)))));
                                        Services2.ahp.iry(slIdConditions, new FilterCondition(new Path(new PathSegment[] { SCHET_RESULTS.sipSchetSluchMain, SCHET_SLUCH.siaSL_ID }), new ConstantValue((ConstantValue)null)));
                                        Services2.ahp.iry(conditions, slIdConditions);
                                        Services2.ahp.iry(conditions, new FilterCondition(new Path(new PathSegment[] { SCHET_RESULTS.sipSchetSluchMain, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSchetID }), new ConstantValue((object)Services2.aia.isv(Services2.alj.cbb2e8c656a34d3b82c3ce5468fbf45f(Services2.ali.jjd(schet))))));
                                        resultsQuery.c16b78cc2bc44c88983800d29c893abb = conditions;
                                        QueryResult foundResults = Services2.ahu.isi(resultsQuery);
                                        if (Services2.ahv.isl(foundResults) == 0) {
                                            throw new ClientInformationException("Принятия вручную невозможно, не найден случай в основном счёте!", "Принятие вручную", ClientErrorKind.Error, null, null);
                                        }
                                        SCHET_RESULTS sch_results = (SCHET_RESULTS)(object)Services2.ahw.d6b53041bce3481bbc18feacfcd814fa(foundResults, 0);
                                        Services2.bbu.f03ef66e692246978c9d6c5bc677b961(sch_results, (MTR_SCHET_SLUCH)(object)EntityRef.__ndf4774ca97e9725ce58099a8<SCHET_SLUCH>(sluch, (LoadOption)null));
                                        Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lom(sch_results));
                                    }
                                } finally {
                                    if (enumerator != null) {
                                        Services2.EnumeratorDisposer.c82915cff2c14ccc949f38e4a5ffe8b0(enumerator);
                                    }
                                }
                            }
                        }
                    }
                } else if (Services2.xd.hlt(Services2.bak.b291177c956c4c5192cc2ae5c2f923f4(process), "ChangeReasonByHand")) {
                    // ChangeReasonByHand works on schetContentItem, the act item taken from the
                    // entity or from the IES.SCHET_ACT_ITEM parameter, and on the EXPERTISE_ERROR
                    // parameter of this process. The item's existing ACT_ITEM_ERROR records are
                    // queued with lon before anything new is added.
                    EXPERTISE_ERROR error = (EXPERTISE_ERROR)Services2.bai.lns(process, "IES.EXPERTISE_ERROR");
                    Services2.aht.isg(Services2.bal.lnz(schetContentItem), new Path(SCHET_ACT_ITEM.sicActItemErrors));
                    Services2.aht.isg(Services2.bal.lnz(schetContentItem), new Path(SCHET_ACT_ITEM.silItemChangeReasonByHand));
                    Services2.ProcessStateUpdater.ldz(schetContentItem);
                    enumerator = Services2.EnumeratorFactory.a6db4d72e8194dd393872a65e1ee92e9(Services2.bbq.lre(schetContentItem));
                    try {
                        while (Services2.EnumeratorOps.e12fb570ed3f4e35951e34699e44ebb7(enumerator)) {
                            ACT_ITEM_ERROR ie = (ACT_ITEM_ERROR)(object)enumerator.Current;
                            Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lon(ie));
                        }
                    } finally {
                        if (enumerator != null) {
                            Services2.EnumeratorDisposer.c82915cff2c14ccc949f38e4a5ffe8b0(enumerator);
                        }
                    }
                    // The ITEM_CHANGE_REASON_BY_HAND record is reused (queued with lom) or created
                    // and linked through bdb (queued with loo), then stamped with the three usual
                    // values. A new ACT_ITEM_ERROR then ties the item to the given expertise
                    // error.
                    if (Services2.bda.lyv(schetContentItem) == null) {
                        Services2.bdb.eca52d93aa64409bb5853b2f1fcee185(schetContentItem, (ITEM_CHANGE_REASON_BY_HAND)(object)Services2.EntityLoader.lpc(Services2.ang.jow(schetContentItem), "IES.ITEM_CHANGE_REASON_BY_HAND", true));
                        Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.loo(Services2.bda.lyv(schetContentItem)));
                    } else {
                        Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lom(Services2.bda.lyv(schetContentItem)));
                    }
                    Services2.StringWriter2.irw(Services2.bdc.lyy(Services2.bda.lyv(schetContentItem)), Services2.Clock.hmc());
                    Services2.bdd.a3b2450fe07a4b4eae42b7e6746c8523(Services2.bda.lyv(schetContentItem), Services2.bav.lpi());
                    Services2.bde.lzb(Services2.bda.lyv(schetContentItem), Services2.bax.a128ac7c242140109ca3aefe3d5a4f6a());
                    ACT_ITEM_ERROR itemError = (ACT_ITEM_ERROR)(object)Services2.EntityLoader.lpc(Services2.ang.jow(schetContentItem), "IES.ACT_ITEM_ERROR", true);
                    Services2.bbr.c9f44fc5f2ad40a195f1a3f562c0990e(itemError, EntityRef.__ndf4774ca97e9725ce58099a8<EXPERTISE_ERROR>(error, (LoadOption)null));
                    Services2.bdf.a157d49621864d70859d1ec7e84b8d74(itemError, EntityRef.__ndf4774ca97e9725ce58099a8<SCHET_ACT_ITEM>(schetContentItem, (LoadOption)null));
                    Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.loo(itemError));
                } else if (Services2.xd.hlt(Services2.bak.b291177c956c4c5192cc2ae5c2f923f4(process), "AddReasonByHand")) {
                    // AddReasonByHand leaves the item's existing errors in place. It reuses or
                    // creates ITEM_ADD_REASON_BY_HAND, also sets the expertise error on that
                    // record through bdi, stamps it, and adds one new ACT_ITEM_ERROR for the
                    // error.
                    Services2.aht.isg(Services2.bal.lnz(schetContentItem), new Path(SCHET_ACT_ITEM.silItemAddReasonByHand));
                    Services2.ProcessStateUpdater.ldz(schetContentItem);
                    EXPERTISE_ERROR error = (EXPERTISE_ERROR)Services2.bai.lns(process, "IES.EXPERTISE_ERROR");
                    if (Services2.bdg.eeec6fdbcb1942ec98219bdeb3237e84(schetContentItem) == null) {
                        Services2.bdh.a1a878a459524472ab3235bfc36205fd(schetContentItem, (ITEM_ADD_REASON_BY_HAND)(object)Services2.EntityLoader.lpc(Services2.ang.jow(schetContentItem), "IES.ITEM_ADD_REASON_BY_HAND", true));
                        Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.loo(Services2.bdg.eeec6fdbcb1942ec98219bdeb3237e84(schetContentItem)));
                    } else {
                        Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.lom(Services2.bdg.eeec6fdbcb1942ec98219bdeb3237e84(schetContentItem)));
                    }
                    Services2.bdi.c9f44fc5f2ad40a195f1a3f562c0990e(Services2.bdg.eeec6fdbcb1942ec98219bdeb3237e84(schetContentItem), EntityRef.__ndf4774ca97e9725ce58099a8<EXPERTISE_ERROR>(error, (LoadOption)null));
                    Services2.StringWriter2.irw(Services2.bdj.lzh(Services2.bdg.eeec6fdbcb1942ec98219bdeb3237e84(schetContentItem)), Services2.Clock.hmc());
                    Services2.bdk.a3b2450fe07a4b4eae42b7e6746c8523(Services2.bdg.eeec6fdbcb1942ec98219bdeb3237e84(schetContentItem), Services2.bav.lpi());
                    Services2.bdl.lzk(Services2.bdg.eeec6fdbcb1942ec98219bdeb3237e84(schetContentItem), Services2.bax.a128ac7c242140109ca3aefe3d5a4f6a());
                    ACT_ITEM_ERROR itemError = (ACT_ITEM_ERROR)(object)Services2.EntityLoader.lpc(Services2.ang.jow(schetContentItem), "IES.ACT_ITEM_ERROR", true);
                    Services2.bbr.c9f44fc5f2ad40a195f1a3f562c0990e(itemError, EntityRef.__ndf4774ca97e9725ce58099a8<EXPERTISE_ERROR>(error, (LoadOption)null));
                    Services2.bdf.a157d49621864d70859d1ec7e84b8d74(itemError, EntityRef.__ndf4774ca97e9725ce58099a8<SCHET_ACT_ITEM>(schetContentItem, (LoadOption)null));
                    Services2.ProcessLog.lov(bigProcess, Services2.ProcessLogMessages.loo(itemError));
                }
                // The queued changes run only here, after the branch has finished without
                // throwing. The kernel update for the original entity goes into output after jqp
                // returns.
                Services2.ProcessRunner.jqp(bigProcess);
                Services2.bdn.lzo(output, process, this.CreateKernelUpdateProcess((EntityItem)Services2.baj.lnu(process)));
            } finally {
                // Closing call of the pair opened at the start of the try, with the schet's Guid
                // read again through akj.jfz.
                IesSchetProcesses.SchetActions.d1b696a06519449c98dfdff049bea5e0.__n0661d0bb69bc52c96c4b31a5((Guid)Services2.akj.jfz(schet));
            }
        }

        /// <summary>
        /// Builds SchetData for ExecuteByHandAction. On NotStarted it reloads the entity of the
        /// process with a per-type attribute list, derives the related schet, case, accomplished
        /// case and act item, and refuses UnAcceptByHand or AcceptByHand when the act item's flag
        /// or the schet's axk count forbids them. On every event it stores data on the process
        /// before handing over to the base class.
        /// </summary>
        public override void PrepareProcess(ProcessEvent processEvent, Process process, ProcessOutput output)
        {
            // The value starts as default(SchetData), and on events other than NotStarted it is
            // stored in that state.
            SchetData data = default(SchetData);
            if (processEvent == ProcessEvent.NotStarted)
            {
                AttributeList linkPredicateSchetActItem;
                AttributeList linkPredicateSluch;
                AttributeList linkPredicateSluchAccomplished;
                SCHET_SLUCH linkObjectSluch;
                // Three attribute lists are built, one for each entry type, naming the links that
                // the reload must bring back. linkPredicate is reused for all three, so each
                // finished list is saved to its own variable before a new list is made.
                AttributeList linkPredicate = new AttributeList();
                Services2.aht.isg(linkPredicate, new Path(SCHET_ACT_ITEM.sipSchetSluchAccomplished));
                Services2.aht.isg(linkPredicate, new Path(new PathSegment[] { SCHET_ACT_ITEM.sipSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet }));
                Services2.aht.isg(linkPredicate, new Path(SCHET_ACT_ITEM.siaIsAddToAct));
                Services2.aht.isg(linkPredicate, new Path(new PathSegment[] { SCHET_ACT_ITEM.sipSchetAct, SCHET_ACT.sipSchet, new EntityReference("IES.MTR_SCHET_IN"), SCHET.sicCorrectSchets }));
                linkPredicateSchetActItem = linkPredicate;
                linkPredicate = new AttributeList();
                Services2.aht.isg(linkPredicate, new Path(SCHET_SLUCH.sipSchetSluchAccomplished));
                Services2.aht.isg(linkPredicate, new Path(new PathSegment[] { SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.siaIsAddToAct }));
                Services2.aht.isg(linkPredicate, new Path(new PathSegment[] { SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, new EntityReference("IES.MTR_SCHET_IN"), SCHET.sicCorrectSchets }));
                linkPredicateSluch = linkPredicate;
                linkPredicate = new AttributeList();
                Services2.aht.isg(linkPredicate, new Path(new PathSegment[] { SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet }));
                Services2.aht.isg(linkPredicate, new Path(new PathSegment[] { SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, SCHET_ACT_ITEM.siaIsAddToAct }));
                linkPredicateSluchAccomplished = linkPredicate;
                // The entity is tried as a case, then as an act item, then as an accomplished
                // case. An entity of another type leaves data unfilled, and for such an entity the
                // checks below only find a null act item and schet. LoadEntity throws when the row
                // cannot be found again.
                linkObjectSluch = Services2.baj.lnu(process) as SCHET_SLUCH;
                if (linkObjectSluch != null)
                {
                    // The reload filters siaSchetSluchID by aia.isv of bdo.lzq of the entity. The
                    // result replaces the passed object, so the fields below are read from the
                    // freshly loaded case.
                    linkObjectSluch = (SCHET_SLUCH)(object)this.LoadEntity(linkObjectSluch, "IES.SCHET_SLUCH", Services2.bdp.lzv(SCHET_SLUCH.siaSchetSluchID, new ConstantValue((object)Services2.aia.isv(Services2.bdo.lzq(linkObjectSluch)))), linkPredicateSluch);
                    data.Sluch = linkObjectSluch;
                    // ActItem is the case's bbk.lqu link and is null when the case has no act item
                    // yet. In that case ExecuteByHandAction takes its whole-case paths, while
                    // Sluch stays set and limits the expertise error to this case.
                    data.ActItem = Services2.bbk.lqu(linkObjectSluch);
                    data.SluchAccomplished = Services2.bbw.lrw(linkObjectSluch);
                    data.Schet = Services2.als.eacbdbbff87140899fafb5558e67c4d5(Services2.amn.jlu(linkObjectSluch));
                    data.ActItem = Services2.bbk.lqu(linkObjectSluch);
                }
                else
                {
                    SCHET_ACT_ITEM linkObjectSchetContentItem = Services2.baj.lnu(process) as SCHET_ACT_ITEM;
                    if (linkObjectSchetContentItem != null)
                    {
                        // An act item is reloaded by siaSchetActItemID. Its case comes from
                        // bds.mad, its accomplished case from bdt.maf, and its schet from bdv on
                        // bdu.mah.
                        linkObjectSchetContentItem = (SCHET_ACT_ITEM)(object)this.LoadEntity(linkObjectSchetContentItem, "IES.SCHET_ACT_ITEM", Services2.bdp.lzv(SCHET_ACT_ITEM.siaSchetActItemID, new ConstantValue((object)Services2.aia.isv(Services2.bdr.a1fec18634b945508ab626dbad8d3e36(linkObjectSchetContentItem)))), linkPredicateSchetActItem);
                        data.Sluch = Services2.bds.mad(linkObjectSchetContentItem);
                        data.ActItem = linkObjectSchetContentItem;
                        data.SluchAccomplished = Services2.bdt.maf(linkObjectSchetContentItem);
                        data.Schet = Services2.bdv.eacbdbbff87140899fafb5558e67c4d5(Services2.bdu.mah(linkObjectSchetContentItem));
                        data.ActItem = linkObjectSchetContentItem;
                    }
                    else
                    {
                        SCHET_SLUCH_ACCOMPLISHED linkObjectSluchAccomplished = Services2.baj.lnu(process) as SCHET_SLUCH_ACCOMPLISHED;
                        if (linkObjectSluchAccomplished != null)
                        {
                            // An accomplished case is reloaded by siaSchetSluchAccomplishedID.
                            // Only SluchAccomplished and Schet are filled, with the schet reached
                            // through als on alr.jkb.
                            linkObjectSluchAccomplished = (SCHET_SLUCH_ACCOMPLISHED)(object)this.LoadEntity(linkObjectSluchAccomplished, "IES.SCHET_SLUCH_ACCOMPLISHED", Services2.bdp.lzv(SCHET_SLUCH_ACCOMPLISHED.siaSchetSluchAccomplishedID, new ConstantValue((object)Services2.aia.isv(Services2.bdw.mak(linkObjectSluchAccomplished)))), linkPredicateSluchAccomplished);
                            data.SluchAccomplished = linkObjectSluchAccomplished;
                            data.Schet = Services2.als.eacbdbbff87140899fafb5558e67c4d5(Services2.alr.jkb(linkObjectSluchAccomplished));
                        }
                    }
                }
                // UnAcceptByHand is refused when the act item's ban.lod flag is present and kpz
                // reports it true, or when the schet's count from ayk.lhd on axk.c8cc is above
                // zero. AcceptByHand runs the same count check first, then refuses when the flag
                // is present but kpz reports false. A missing act item or schet skips the check
                // that needs it.
                if (Services2.xd.hlt(Services2.bak.b291177c956c4c5192cc2ae5c2f923f4(process), "UnAcceptByHand"))
                {
                    if (null != data.ActItem && !Services2.NullCheck.itq(Services2.ban.lod(data.ActItem)) && Services2.FileExistenceChecker.kpz(Services2.ban.lod(data.ActItem)))
                    {
                        throw new ClientInformationException("Случай уже отклонен, обновите список", "Ручное редактирование акта", ClientErrorKind.Error, null, null);
                    }
                    if (null != data.Schet && Services2.ayk.lhd(Services2.axk.c8ccf1dcfe724d9789e9d8ddb22a0b1b(data.Schet)) > 0)
                    {
                        throw new ClientInformationException("Нельзя редактировать акт к этому счету, у него имеются исправленные счета", "Отказ вручную", ClientErrorKind.Error, null, null);
                    }
                }
                else if (Services2.xd.hlt(Services2.bak.b291177c956c4c5192cc2ae5c2f923f4(process), "AcceptByHand"))
                {
                    if (null != data.Schet && Services2.ayk.lhd(Services2.axk.c8ccf1dcfe724d9789e9d8ddb22a0b1b(data.Schet)) > 0)
                    {
                        throw new ClientInformationException("Нельзя редактировать акт к этому счету, у него имеются исправленные счета", "Принятие вручную", ClientErrorKind.Error, null, null);
                    }
                    if (null != data.ActItem && !Services2.NullCheck.itq(Services2.ban.lod(data.ActItem)) && !Services2.FileExistenceChecker.kpz(Services2.ban.lod(data.ActItem)))
                    {
                        throw new ClientInformationException("Случай уже отклонен, обновите список", "Принятие вручную", ClientErrorKind.Error, null, null);
                    }
                }
            }
            // data is stored under StructSchetData on every event, and ExecuteByHandAction casts
            // it back from that key. The base class is called only after the value has been
            // stored.
            Services2.ProcessParamAdder.de075a1f16194826941ad035d85c98bf(process, "StructSchetData", (object)data);
            base.PrepareProcess(processEvent, process, output);
        }

        /// <summary>
        /// Builds a request with a single KERNEL_UPDATE entry. Its parameters map the bdz.map name
        /// of the entity's metadata to a list holding the entity's Guid, and bea.mar turns the
        /// request into a Process. The metadata is looked up by the entity's type name, and new
        /// Guid throws FormatException when bbs.lrl does not return a Guid string.
        /// </summary>
        private Process CreateKernelUpdateProcess(EntityItem entity)
        {
            EntityMetadata metadata = Services2.bdy.man(Services2.aua.ksc(Services2.atz.kry(), Services2.ayc.b291177c956c4c5192cc2ae5c2f923f4(Services2.ayb.lgf(entity))));
            KernelRequest request = new KernelRequest();
            KernelParameters parameters = new KernelParameters();
            KernelParameterList ids = new KernelParameterList(metadata);
            ids.Add(new Guid(Services2.bbs.lrl(entity)));
            parameters.Add(Services2.ayc.b291177c956c4c5192cc2ae5c2f923f4(Services2.bdz.map(metadata)), ids);
            request.Add("KERNEL_UPDATE", parameters);
            return Services2.bea.mar(request);
        }

        /// <summary>
        /// Queries entityType with the given condition and attribute list, with
        /// __n58e7cf01fe189fda0e8957fa set to 1, and returns the first row. When nothing is found
        /// it throws a plain Exception whose message carries the entity's type name, its bbs.lrk
        /// value and its akj.jfz id.
        /// </summary>
        private EntityItem LoadEntity(EntityItem entity, string entityType, FilterCondition condition, AttributeList attributes)
        {
            QueryModel.EntityQuery query = new QueryModel.EntityQuery();
            Services2.ajy.jeg(query, entityType);
            query.c16b78cc2bc44c88983800d29c893abb = condition;
            query.__n58e7cf01fe189fda0e8957fa = 1;
            Services2.ahr.isc(query, attributes);
            QueryResult found = Services2.ahu.isi(query);
            if (Services2.ahv.isl(found) == 0)
            {
                throw new Exception(Services2.acc.bcfaddd8aa30448fbc8d549cb42f43fa("Объект '{0}' не найден в БД, либо был удален ({1}|{2}).", Services2.ayc.lgi(Services2.ayb.lgf(entity)), Services2.bbs.lrk(entity), Services2.akj.jfz(entity)));
            }
            return Enumerable.First<EntityItem>(Services2.beb.mat(found));
        }

        /// <summary>
        /// Sets processKey to the IES / AcceptByHandProcessHandler key. The runtime runs this once,
        /// before the type is first used.
        /// </summary>
        static AcceptByHandProcessHandler()
        {
            processKey = new HandlerKey("IES", "AcceptByHandProcessHandler");
        }
    }
}
