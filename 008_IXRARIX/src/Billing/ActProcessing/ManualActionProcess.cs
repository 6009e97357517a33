/*
 * Carries out four manual actions on billing act records, AcceptByHand, UnAcceptByHand,
 * ChangeReasonByHand and AddReasonByHand, and checks some of them before they run.
 * GetAvailableActions advertises these names for act items, cases and accomplished cases.
 * ValidateAction refuses some requests at the Before stage. ExecuteProcess turns its argument into
 * an act item, a case, an accomplished case and a schet, then queues each change into one batch
 * process. The batch goes to ProcessCompleter.hik only after the branch for the action name has
 * finished, and the work sits between two calls keyed on the schet id. A kernel update built by
 * BuildKernelUpdateProcess is passed to the output last.
 */
namespace Billing.ActProcessing
{
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using IXRARIX.Entities;
    using RaldaVia.Common;
    using FOMS.Entities;
    using RaldaVia.Entities;
    using FOMS.Expressions;
    using RaldaVia.Expressions;
    using GEst.Expression;

    /// <summary>
    /// Derives from ValidationCore.ProcessBase and overrides GetAvailableActions, ExecuteProcess
    /// and ValidateAction. It declares no fields, so each call works only from its process argument
    /// and the entities it loads from it. Nothing is carried from one action to the next inside
    /// this class.
    /// </summary>
    class ManualActionProcess : ValidationCore.ProcessBase
    {
        /// <summary>
        /// Starts from the list that ang.f7aea666fec94c4ba11b7e2d869c8cb8 returns for this process
        /// and appends twelve descriptors: each of the four action names for each of
        /// IES.SCHET_ACT_ITEM, IES.SCHET_SLUCH and IES.SCHET_SLUCH_ACCOMPLISHED. These are the same
        /// three types ExecuteProcess accepts as its argument and the same four names it compares
        /// against ProcessInfo2.jfx. A new action name or entity type therefore has to be added
        /// both here and there. The list returned by ang is appended to directly; no new list is
        /// made here.
        /// </summary>
        override public List<ActionDescriptor> GetAvailableActions()
        {
            List<ActionDescriptor> actions = BillingServices.ang.f7aea666fec94c4ba11b7e2d869c8cb8(this);

            actions.Add(new ActionDescriptor("AcceptByHand", "IES.SCHET_ACT_ITEM"));
            actions.Add(new ActionDescriptor("UnAcceptByHand", "IES.SCHET_ACT_ITEM"));
            actions.Add(new ActionDescriptor("ChangeReasonByHand", "IES.SCHET_ACT_ITEM"));
            actions.Add(new ActionDescriptor("AddReasonByHand", "IES.SCHET_ACT_ITEM"));

            actions.Add(new ActionDescriptor("AcceptByHand", "IES.SCHET_SLUCH"));
            actions.Add(new ActionDescriptor("UnAcceptByHand", "IES.SCHET_SLUCH"));
            actions.Add(new ActionDescriptor("ChangeReasonByHand", "IES.SCHET_SLUCH"));
            actions.Add(new ActionDescriptor("AddReasonByHand", "IES.SCHET_SLUCH"));

            actions.Add(new ActionDescriptor("AcceptByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            actions.Add(new ActionDescriptor("UnAcceptByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            actions.Add(new ActionDescriptor("ChangeReasonByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            actions.Add(new ActionDescriptor("AddReasonByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"));

            return actions;
        }
        /// <summary>
        /// Works in three phases. First it resolves the argument into actItem, sluch, accomplished
        /// and schet, throwing NotSupportedException for any other type. Then, between the two
        /// schet-keyed calls, it runs the branch for the action name. Each branch registers the
        /// paths it needs on an entity, calls ivy, changes values and queues each touched entity
        /// into batch through ProcessItemAdder. Last, it hands batch to hik and passes the kernel
        /// update to output. Several values are moved between pairs of fields, so the order of
        /// reads and writes inside each branch matters.
        /// </summary>
        public override void ExecuteProcess(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            // sluch and selectedSluch start as null because some argument kinds leave them unset:
            // an accomplished-case argument never sets sluch, and only that argument sets
            // selectedSluch. schet, actItem and accomplished are assigned on every path that does
            // not throw, which C# definite assignment needs before the try block reads them.
            // actItem can still hold null.
            IXRARIX.Entities.SCHET schet;
            IXRARIX.Entities.SCHET_ACT_ITEM actItem;
            IXRARIX.Entities.SCHET_SLUCH sluch = null;
            dba309a86dc24e7d87e5dbef94a98cee.__nf30c0bdad511e6fea92615df selectedSluch = null;
            IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED accomplished;
            // Every item queued by ProcessItemAdder in any branch goes into this one process,
            // named BLANK_PROCESS. It is submitted only through ProcessCompleter.hik near the end
            // of the try block. The three b0ad07d0 calls right after each get batch and true
            // before anything is queued.
            RaldaVia.Common.Process batch = new RaldaVia.Common.Process("BLANK_PROCESS");
            BillingServices.b0ad07d0f51c47e49fe4a9bd42ae6379.c0ceaa44c7414c3cb58ea263673a0182(batch, true);
            BillingServices.b0ad07d0f51c47e49fe4a9bd42ae6379.jfg(batch, true);
            BillingServices.b0ad07d0f51c47e49fe4a9bd42ae6379.f77f3e0698d549949314ca00b277e245(batch, true);
            new ColumnSet();

            // The process argument is tried as three entity types in turn, and the first 'as' cast
            // that succeeds picks the branch. Each branch gives its entity a fresh ColumnSet,
            // registers paths through PathAdder.gjm and then calls icl with false, before the
            // getters below follow those paths.
            IXRARIX.Entities.SCHET_ACT_ITEM argActItem = BillingServices.ProcessArguments.dbdace881bf74552ab545b74e0216cdf(process) as IXRARIX.Entities.SCHET_ACT_ITEM;
            if (argActItem != null)
            {
                BillingServices.c5e75a4a16784bbe95458a365af7c001.fd5d9c47788641c2a6422d8deaa1c193(argActItem, new ColumnSet());
                // Two paths are registered on the act item: its accomplished case, and the chain
                // case, zap, schet. The schet lookup below walks the second chain.
                BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(argActItem), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET_ACT_ITEM.sipSchetSluchAccomplished));
                BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(argActItem), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ACT_ITEM.sipSchetSluch, IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet }));

                BillingServices.e27b03fe51e04f7a960b67ac8269f15a.icl(argActItem, false);
                actItem = argActItem;
                // sluch comes from the act item through d172963f. The schet is reached by calling
                // d172963f again and passing the result through hdl and then hbw, which is the
                // same case, zap, schet chain registered above.
                sluch = BillingServices.a957d40896d54bed8e3bf01dcda4cc12.d172963f6b7844d8ae6ed6773e0d2d3e(argActItem);
                accomplished = BillingServices.anj.bddea072b28c43c28f211b6048391dc4(argActItem);
                schet = BillingServices.adl.hbw(BillingServices.aed.hdl(BillingServices.a957d40896d54bed8e3bf01dcda4cc12.d172963f6b7844d8ae6ed6773e0d2d3e(argActItem)));
            }
            else
            {
                // For a case argument, actItem is whatever ank.jfo returns for the case. It may be
                // null, as the null test on jfo in the UnAcceptByHand loop shows. The
                // UnAcceptByHand and AcceptByHand branches have separate paths for a null actItem.
                IXRARIX.Entities.SCHET_SLUCH argSluch = BillingServices.ProcessArguments.dbdace881bf74552ab545b74e0216cdf(process) as IXRARIX.Entities.SCHET_SLUCH;
                if (argSluch != null)
                {
                    BillingServices.c5e75a4a16784bbe95458a365af7c001.fd5d9c47788641c2a6422d8deaa1c193(argSluch, new ColumnSet());
                    // Three paths are registered on the case: its accomplished case, the
                    // zap-to-schet chain, and its act item link, which jfo reads below.
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(argSluch), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET_SLUCH.sipSchetSluchAccomplished));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(argSluch), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet }));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(argSluch), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET_SLUCH.silSchetActItem));
                    BillingServices.e27b03fe51e04f7a960b67ac8269f15a.icl(argSluch, false);

                    actItem = BillingServices.ank.jfo(argSluch);
                    sluch = argSluch;
                    accomplished = BillingServices.anl.jfq(argSluch);
                    schet = BillingServices.adl.hbw(BillingServices.aed.hdl(argSluch));
                }
                else
                {
                    // An accomplished case comes with two extra selections read from process under
                    // IES.SCHET_SLUCH and IES.SCHET_ACT_ITEM. selectedSluch later narrows the
                    // UnAcceptByHand loop to one case. The selected act item becomes actItem, and
                    // sluch stays null on this path.
                    IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED argAccomplished = BillingServices.ProcessArguments.dbdace881bf74552ab545b74e0216cdf(process) as IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED;
                    if (argAccomplished != null)
                    {
                        selectedSluch = (dba309a86dc24e7d87e5dbef94a98cee.__nf30c0bdad511e6fea92615df)BillingServices.anm.jfu(process, "IES.SCHET_SLUCH");
                        // This direct cast, unlike the 'as' casts above, throws
                        // InvalidCastException if jfu returns an entity of another type. A null
                        // result passes through and leaves actItem null.
                        IXRARIX.Entities.SCHET_ACT_ITEM selectedActItem = (IXRARIX.Entities.SCHET_ACT_ITEM)BillingServices.anm.jfu(process, "IES.SCHET_ACT_ITEM");

                        BillingServices.c5e75a4a16784bbe95458a365af7c001.fd5d9c47788641c2a6422d8deaa1c193(argAccomplished, new ColumnSet());
                        BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(argAccomplished), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet }));
                        BillingServices.e27b03fe51e04f7a960b67ac8269f15a.icl(argAccomplished, false);
                        actItem = selectedActItem;
                        accomplished = argAccomplished;
                        // Here schet is reached through hbu, the accomplished case's own zap, and
                        // not through a case. This matches the zap-to-schet path registered just
                        // above.
                        schet = BillingServices.adl.hbw(BillingServices.adk.hbu(argAccomplished));
                    }
                    else
                    {
                        // Any other argument is refused here. This happens before the try block,
                        // so neither the opening schet-keyed call nor the finally block runs for
                        // it.
                        throw new NotSupportedException();
                    }

                }

            }

            // The try block starts right after the arguments are resolved, so schet is known for
            // both the opening call and the one in finally.
            try
            {
                // __n9de4d66a705adc6e689d4d18 is called with the schet id before any work is done.
                // __nbdb116e1f5158ec8a5f43108 gets the same id in finally, so it runs whether the
                // branch completes or throws, including on each ClientInformationException below.
                // The Guid cast unboxes gxo's result and throws if that result is not a boxed
                // Guid.
                Billing.SchetProcessing.SchetActionHandler.drd.__n9de4d66a705adc6e689d4d18((Guid)BillingServices.acp.gxo(schet));
                // The action name from ProcessInfo2.jfx picks one of four branches. A name that
                // matches none of them queues nothing in batch, but still reaches hik and the
                // kernel update after the chain.
                if (BillingServices.StringUtil.fec(BillingServices.ProcessInfo2.jfx(process), "UnAcceptByHand"))
                {
                    // Later reads of schet in this branch rely on the paths registered here:
                    // SUMMAP, SANK_MEK, and the act's TotalCost and PayOut through silSchetAct.
                    BillingServices.c5e75a4a16784bbe95458a365af7c001.fd5d9c47788641c2a6422d8deaa1c193(schet, new ColumnSet());
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(schet), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET.siaSUMMAP));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(schet), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET.siaSANK_MEK));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(schet), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET.silSchetAct, IXRARIX.Entities.SCHET_ACT.siaTotalCost }));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(schet), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET.silSchetAct, IXRARIX.Entities.SCHET_ACT.siaPayOut }));

                    BillingServices.cb866936bce14c69b69eb286e6c97785.ivy(schet);

                    // The accepted and unaccepted links are registered only when an act item is
                    // known. Without one, the items are reached through the accomplished case's
                    // sicSchetActItems paths further down.
                    if (actItem != null)
                    {
                        BillingServices.c5e75a4a16784bbe95458a365af7c001.fd5d9c47788641c2a6422d8deaa1c193(actItem, new ColumnSet());
                        BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(actItem), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET_ACT_ITEM.silItemAcceptedByHand));
                        BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(actItem), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET_ACT_ITEM.silItemUnacceptedByHand));
                        BillingServices.cb866936bce14c69b69eb286e6c97785.ivy(actItem);
                    }
                    // The accomplished case gets its amounts, its act items with their accepted
                    // and unaccepted links, and each case's SL_ID, sums, act item and MTR result
                    // links. The loops below walk each of these from accomplished.
                    BillingServices.c5e75a4a16784bbe95458a365af7c001.fd5d9c47788641c2a6422d8deaa1c193(accomplished, new ColumnSet());
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaIDCASE));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaSUMV));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaSUMP));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEK));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEE));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaSANK_EKMP));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sipSchetZap));

                    // The three sicSchetActItems paths cover the act items the AcceptByHand loop
                    // also walks, registered here through the same fields.
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, IXRARIX.Entities.SCHET_ACT_ITEM.siaIsAddToAct }));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, IXRARIX.Entities.SCHET_ACT_ITEM.silItemUnacceptedByHand }));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, IXRARIX.Entities.SCHET_ACT_ITEM.silItemAcceptedByHand }));

                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.siaSL_ID }));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.siaSUMV }));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.siaSUMP }));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.siaSANK_MEK }));

                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetActItem, IXRARIX.Entities.SCHET_ACT_ITEM.silItemAcceptedByHand }));

                    // The EntityPathSegment for IES.MTR_SCHET_SLUCH registers the two results
                    // links that the MTR_SCHET_IN and MTR_SCHET_CORRECT loops read through jjf and
                    // jjg.
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new EntityPathSegment("IES.MTR_SCHET_SLUCH"), IXRARIX.Entities.MTR_SCHET_SLUCH.silSchetResultsSluchMain }));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new EntityPathSegment("IES.MTR_SCHET_SLUCH"), IXRARIX.Entities.MTR_SCHET_SLUCH.silSchetResults }));
                    // Only an MTR_SCHET_LPU schet needs the link from each OMS case to its MTR
                    // case. The LPU block at the end of this branch reads that link through jjl,
                    // and the same type test guards both places.
                    if (schet is IXRARIX.Entities.MTR_SCHET_LPU)
                    {
                        BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new EntityPathSegment("IES.OMS_SCHET_SLUCH"), IXRARIX.Entities.OMS_SCHET_SLUCH.sipMtrSchetSluch }));
                    }

                    BillingServices.cb866936bce14c69b69eb286e6c97785.ivy(accomplished);

                    // act is the schet's existing act from jga and may be null. A new act is
                    // created only in the branch without an act item. In the branch with one, act
                    // is used at the end as jga returned it.
                    IXRARIX.Entities.SCHET_ACT act = BillingServices.b6d808b3b182409daf315bf78902503f.jga(schet);
                    // With a single act item, only that item is marked. Its jgc value goes to a681
                    // with true, and its ITEM_ACCEPTED_BY_HAND record, read through ano.jgq, goes
                    // through jgj if it exists. Its ITEM_UNACCEPTED_BY_HAND record, read through
                    // anp.jgs, is reused or made new. No other case of the accomplished case gets
                    // records in this path.
                    if (actItem != null)
                    {
                        BillingServices.ajj.a6814afb75824142a57a639d210e0d46(BillingServices.c3ea9b29dd6d4e308d575d39f938ec6e.jgc(actItem), true);
                        BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.bb5d91022e6c4bc1ba0f8bfbfa4c1bc7(actItem));
                        if (BillingServices.ano.jgq(actItem) != null)
                        {
                            // jgj is the converter this action applies to the record of the
                            // opposite state. AcceptByHand sends an existing unaccepted record the
                            // same way.
                            BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.jgj(BillingServices.ano.jgq(actItem)));
                        }
                        if (BillingServices.anp.jgs(actItem) == null)
                        {
                            // When the item has no unaccepted record, anq.jgu makes one from the
                            // item's hgx value with the entity name, and jgw attaches it. It is
                            // then read back through anp.jgs and queued with jgk, the converter
                            // used here for entities just created. An existing record goes through
                            // bb5d instead.
                            BillingServices.eeea8d894bbe4bb9806eb77f86364fdf.jgw(actItem, (IXRARIX.Entities.ITEM_UNACCEPTED_BY_HAND)BillingServices.anq.jgu(BillingServices.aet.hgx(actItem), "IES.ITEM_UNACCEPTED_BY_HAND", true));
                            BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.jgk(BillingServices.anp.jgs(actItem)));
                        }
                        else
                        {
                            BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.bb5d91022e6c4bc1ba0f8bfbfa4c1bc7(BillingServices.anp.jgs(actItem)));
                        }
                        // The date from Clock.feo, the value from ans.jha and the value from
                        // anu.f6a148a4 are set on the record, whether it was just made or reused.
                        // ChangeReasonByHand and AddReasonByHand stamp their records with the same
                        // three sources.
                        BillingServices.DateSetter.gjf(BillingServices.anr.jgy(BillingServices.anp.jgs(actItem)), BillingServices.Clock.feo());
                        BillingServices.ant.jhc(BillingServices.anp.jgs(actItem), BillingServices.ans.jha());
                        BillingServices.b753c47f64b849b488b373a61b26b202.jhf(BillingServices.anp.jgs(actItem), BillingServices.anu.f6a148a41b33400d84c12f7df2edb4e2());
                        BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.bb5d91022e6c4bc1ba0f8bfbfa4c1bc7(actItem));
                    }
                    else
                    {
                        // Without an act item, items and unaccepted records are made for the cases
                        // of the accomplished case. The optional expertise error is read from the
                        // object anv.e8948d94 returns for process, not from process itself as in
                        // ChangeReasonByHand and AddReasonByHand.
                        IXRARIX.Entities.EXPERTISE_ERROR expertiseError = (IXRARIX.Entities.EXPERTISE_ERROR)BillingServices.anm.jfu(BillingServices.anv.e8948d9436dc4d21b52406ad11b4d703(process), "IES.EXPERTISE_ERROR");
                        // A schet with no act gets one here, before any item refers to it. jhj and
                        // jhk start at Decimal.Zero, and the number comes from
                        // SequenceGenerator.jhs with a key formatted as "{0}-{1}" from jhp(schet)
                        // and the literal IES.SCHET_ACT. The act is tied to schet by be0a1b76,
                        // dated, and queued with jgk.
                        if (act == null)
                        {
                            act = (IXRARIX.Entities.SCHET_ACT)BillingServices.anq.jgu(BillingServices.aet.hgx(accomplished), "IES.SCHET_ACT", true);
                            BillingServices.cdcd644e98f34aff8dddb19bb0f1e0f5.jhm(BillingServices.anw.jhj(act), Decimal.Zero);
                            // The sequence key includes jhp(schet), so acts for schets with
                            // different jhp values draw their numbers through different keys.
                            BillingServices.StopListCounter.def6d7439f1146e1982f01d99f57ee48(BillingServices.anx.e55f429cf7b3402e8dea20911a5cda94(act), BillingServices.SequenceGenerator.jhs("IES.SCHET_ACT", BillingServices.wm.frp("{0}-{1}", BillingServices.any.jhp(schet), "IES.SCHET_ACT")));
                            BillingServices.cdcd644e98f34aff8dddb19bb0f1e0f5.jhm(BillingServices.anw.jhk(act), Decimal.Zero);
                            BillingServices.aoa.be0a1b762fd84864a8bf0f0e1d691d1e(act, schet);
                            BillingServices.DateSetter.gjf(BillingServices.f4a104d96abe46efad0636c616b22e9c.jhx(act), BillingServices.Clock.feo());
                            BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.jgk(act));
                        }
                        // selectedSluch is null for case and act-item arguments, so every case of
                        // the accomplished case is processed. With an accomplished-case argument
                        // and a selected case, jii keeps only the matching one. For example, an
                        // accomplished case with cases A and B and a selected case B gets an act
                        // item and an unaccepted record for B only.
                        foreach (IXRARIX.Entities.SCHET_SLUCH sluchItem in BillingServices.aob.a6da7d8a667d497b89021cd76499cff2(accomplished))
                        {
                            if (selectedSluch == null || BillingServices.b576afa5205e46feb13b9ae62291a4aa.jii(selectedSluch, sluchItem))
                            {
                                IXRARIX.Entities.SCHET_ACT_ITEM item;
                                // A case without an act item gets a new SCHET_ACT_ITEM. Its jgc
                                // value is passed true at once, and it is linked to act, to
                                // accomplished and to the case before it is queued with jgk. An
                                // existing item gets the same true value, and its accepted record,
                                // if present, goes through jgj.
                                if (BillingServices.ank.jfo(sluchItem) == null)
                                {
                                    item = (IXRARIX.Entities.SCHET_ACT_ITEM)BillingServices.anq.jgu(BillingServices.aet.hgx(sluchItem), "IES.SCHET_ACT_ITEM", true);
                                    BillingServices.ajj.a6814afb75824142a57a639d210e0d46(BillingServices.c3ea9b29dd6d4e308d575d39f938ec6e.jgc(item), true);
                                    BillingServices.aoc.b75649010e9e4e4b886da1a6243915c7(item, act);
                                    BillingServices.bee06e4445be4998926ecb71c967cea6.jil(item, EntityConverter.__n0f14533d4712158635b37883<IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED>(accomplished, null));
                                    BillingServices.aod.jin(item, EntityConverter.__n0f14533d4712158635b37883<IXRARIX.Entities.SCHET_SLUCH>(sluchItem, null));
                                    BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.jgk(item));
                                }
                                else
                                {
                                    item = BillingServices.ank.jfo(sluchItem);
                                    BillingServices.ajj.a6814afb75824142a57a639d210e0d46(BillingServices.c3ea9b29dd6d4e308d575d39f938ec6e.jgc(item), true);
                                    if (BillingServices.ano.jgq(item) != null)
                                    {
                                        BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.jgj(BillingServices.ano.jgq(item)));
                                    }
                                    BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.bb5d91022e6c4bc1ba0f8bfbfa4c1bc7(item));
                                }
                                // In this loop the unaccepted record is made new for each
                                // processed item through anq.jgu, with no jgs lookup first, and
                                // aoe.jip links it back to the item. It is dated and stamped from
                                // the same three sources as in the single-item path.
                                IXRARIX.Entities.ITEM_UNACCEPTED_BY_HAND unaccepted = (IXRARIX.Entities.ITEM_UNACCEPTED_BY_HAND)BillingServices.anq.jgu(BillingServices.aet.hgx(item), "IES.ITEM_UNACCEPTED_BY_HAND", true);
                                BillingServices.DateSetter.gjf(BillingServices.anr.jgy(unaccepted), BillingServices.Clock.feo());
                                BillingServices.ant.jhc(unaccepted, BillingServices.ans.jha());
                                BillingServices.b753c47f64b849b488b373a61b26b202.jhf(unaccepted, BillingServices.anu.f6a148a41b33400d84c12f7df2edb4e2());
                                BillingServices.aoe.jip(unaccepted, EntityConverter.__n0f14533d4712158635b37883<IXRARIX.Entities.SCHET_ACT_ITEM>(item, null));
                                BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.jgk(unaccepted));
                                // An error record is added only when an expertise error was
                                // supplied. When the action started from a case, it is added only
                                // for that case. sluch is null for an accomplished-case argument,
                                // so there each processed case gets one. The ACT_ITEM_ERROR comes
                                // from hhp over the item's jis collection and is linked to the
                                // expertise error through jiu.
                                if (expertiseError != null)
                                {
                                    if (sluch == null || BillingServices.ecbff69a5c2842b7a073835ff9039af6.de27cde71c4c49679820d045043f6932(sluch, sluchItem))
                                    {
                                        IXRARIX.Entities.ACT_ITEM_ERROR actItemError = (IXRARIX.Entities.ACT_ITEM_ERROR)BillingServices.bc68a2500be04c66850325645bfb704c.hhp(BillingServices.aof.jis(item));
                                        BillingServices.be204ff957ce477fba3482ade38b7666.jiu(actItemError, EntityConverter.__n0f14533d4712158635b37883<IXRARIX.Entities.EXPERTISE_ERROR>(expertiseError, null));
                                        BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.jgk(actItemError));
                                    }
                                }
                            }
                        }
                    }

                    // A schet whose jiz name is IES.MTR_SCHET_IN passes each case's jjf result to
                    // jjj with null. For IES.MTR_SCHET_CORRECT the result comes from jjg, and only
                    // non-null ones are handled. Each foreach casts the elements of a6da to
                    // MTR_SCHET_SLUCH, so an element of another type throws InvalidCastException.
                    // AcceptByHand passes the case itself to jjj in the same position where this
                    // branch passes null.
                    if (BillingServices.StringUtil.fec(BillingServices.e3c14ac1b638463aa394bf985f1f0fb9.jiz(schet), "IES.MTR_SCHET_IN"))
                    {
                        foreach (IXRARIX.Entities.MTR_SCHET_SLUCH mtrSluch in BillingServices.aob.a6da7d8a667d497b89021cd76499cff2(accomplished))
                        {
                            IXRARIX.Entities.SCHET_RESULTS results = EntityConverter.__n0f14533d4712158635b37883<IXRARIX.Entities.SCHET_RESULTS>(BillingServices.f1fdd4b5155a4f2ba60c99a44601dacf.jjf(mtrSluch), null);
                            BillingServices.cacad739e61741db96b1717433886f47.jjj(results, null);
                            BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.bb5d91022e6c4bc1ba0f8bfbfa4c1bc7(results));
                        }
                    }
                    else if (BillingServices.StringUtil.fec(BillingServices.e3c14ac1b638463aa394bf985f1f0fb9.jiz(schet), "IES.MTR_SCHET_CORRECT"))
                    {
                        foreach (IXRARIX.Entities.MTR_SCHET_SLUCH mtrSluch in BillingServices.aob.a6da7d8a667d497b89021cd76499cff2(accomplished))
                        {
                            if (BillingServices.f1fdd4b5155a4f2ba60c99a44601dacf.jjg(mtrSluch) != null)
                            {
                                IXRARIX.Entities.SCHET_RESULTS results = EntityConverter.__n0f14533d4712158635b37883<IXRARIX.Entities.SCHET_RESULTS>(BillingServices.f1fdd4b5155a4f2ba60c99a44601dacf.jjg(mtrSluch), null);
                                BillingServices.cacad739e61741db96b1717433886f47.jjj(results, null);
                                BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.bb5d91022e6c4bc1ba0f8bfbfa4c1bc7(results));
                            }
                        }
                    }

                    // For an MTR_SCHET_LPU schet, each OMS case with an MTR counterpart through
                    // jjl has that counterpart's chain queued through jgj. For every case of the
                    // counterpart's accomplished case this covers its usl, ds and sank records,
                    // its jjn record if present, and the case itself, then the accomplished case
                    // and then the zap. Leaves are queued before the records that hold them.
                    if (schet is IXRARIX.Entities.MTR_SCHET_LPU)
                    {
                        foreach (IXRARIX.Entities.OMS_SCHET_SLUCH omsSluch in BillingServices.aob.a6da7d8a667d497b89021cd76499cff2(accomplished))
                        {
                            if (BillingServices.f44682a6c9614e7faa7549d71f77bf8a.jjl(omsSluch) != null)
                            {
                                IXRARIX.Entities.MTR_SCHET_SLUCH mtrSluch = EntityConverter.__n0f14533d4712158635b37883<IXRARIX.Entities.MTR_SCHET_SLUCH>(BillingServices.f44682a6c9614e7faa7549d71f77bf8a.jjl(omsSluch), null);

                                // The paths on the MTR case cover its schet's sums and zaps and,
                                // through its accomplished case, each sibling case's usl, ds, sank
                                // and KSG links. The nested loops below walk these links.
                                BillingServices.c5e75a4a16784bbe95458a365af7c001.fd5d9c47788641c2a6422d8deaa1c193(mtrSluch, new ColumnSet());
                                BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(mtrSluch), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet, IXRARIX.Entities.SCHET.siaSUMMAV }));
                                BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(mtrSluch), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet, IXRARIX.Entities.SCHET.siaSUMMAP }));
                                BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(mtrSluch), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet, IXRARIX.Entities.SCHET.siaSANK_MEK }));
                                BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(mtrSluch), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet, IXRARIX.Entities.SCHET.siaSANK_MEE }));
                                BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(mtrSluch), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet, IXRARIX.Entities.SCHET.siaSANK_EKMP }));
                                BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(mtrSluch), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet, IXRARIX.Entities.SCHET.sicSchetZaps }));

                                BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(mtrSluch), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH.sipSchetSluchAccomplished, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetUsls }));
                                BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(mtrSluch), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH.sipSchetSluchAccomplished, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetSluchDss }));
                                BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(mtrSluch), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH.sipSchetSluchAccomplished, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetSluchSanks }));
                                BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(mtrSluch), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH.sipSchetSluchAccomplished, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silKsgKpg }));
                                BillingServices.cb866936bce14c69b69eb286e6c97785.ivy(mtrSluch);
                                IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED mtrAccomplished = BillingServices.anl.jfq(mtrSluch);

                                // Each foreach casts the elements of the accomplished case, usl,
                                // ds and sank collections to the declared entity types, so an
                                // element of another type throws InvalidCastException.
                                foreach (IXRARIX.Entities.SCHET_SLUCH mtrSluchItem in BillingServices.aob.a6da7d8a667d497b89021cd76499cff2(mtrAccomplished))
                                {
                                    foreach (IXRARIX.Entities.SCHET_USL usl in BillingServices.aem.hfl(mtrSluchItem))
                                    {
                                        BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.jgj(usl));
                                    }
                                    foreach (IXRARIX.Entities.SCHET_SLUCH_DS ds in BillingServices.aem.hfm(mtrSluchItem))
                                    {
                                        BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.jgj(ds));
                                    }
                                    foreach (IXRARIX.Entities.SCHET_SLUCH_SANK sank in BillingServices.aem.hfn(mtrSluchItem))
                                    {
                                        BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.jgj(sank));
                                    }
                                    if (BillingServices.aog.jjn(mtrSluchItem) != null)
                                    {
                                        BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.jgj(BillingServices.aog.jjn(mtrSluchItem)));
                                    }
                                    BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.jgj(mtrSluchItem));
                                }
                                BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.jgj(mtrAccomplished));
                                BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.jgj(BillingServices.aed.hdl(mtrSluch)));
                                // The out schet is the schet of the MTR case's zap. The direct
                                // cast throws InvalidCastException if hbw returns a schet that is
                                // not an MTR_SCHET_OUT. Its sicSchetZaps path is registered and
                                // followed through icl before its count is checked.
                                IXRARIX.Entities.MTR_SCHET_OUT outSchet = (IXRARIX.Entities.MTR_SCHET_OUT)BillingServices.adl.hbw(BillingServices.aed.hdl(mtrSluch));

                                BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(outSchet), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET.sicSchetZaps));

                                BillingServices.e27b03fe51e04f7a960b67ac8269f15a.icl(outSchet, false);

                                // When iyz counts more than one for iwc(outSchet), outSchet stays
                                // and only its five totals are moved by this accomplished case's
                                // amounts. With a count of one or zero, outSchet itself goes
                                // through jgj instead. For example, a count of 2 adjusts the
                                // totals, queues outSchet through bb5d and queues
                                // sp_DeleteFreeMTRIds, while a count of 1 queues only
                                // jgj(outSchet).
                                if (BillingServices.amk.iyz(BillingServices.a9cd30f5d3b44cfabcdb33ed49f8ba1a.iwc(outSchet)) > 1)
                                {
                                    // Each total pairs an outSchet field with an accomplished
                                    // field: jju with jkg, abe6 with jkh, c097 with jki, jjv with
                                    // jkj, and jjw with e7525592. Either side reads as
                                    // Decimal.Zero when NullChecker.gkw reports it null, and
                                    // aoh.bbcddde2 combines the two. The accept branch uses
                                    // aoh.jks on jju and abe6 with the same accomplished fields.
                                    BillingServices.cdcd644e98f34aff8dddb19bb0f1e0f5.jhm(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.jju(outSchet), BillingServices.aoh.bbcddde2330e420d87687d50a8f61abe(BillingServices.NullChecker.gkw(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.jju(outSchet)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.jju(outSchet)), BillingServices.NullChecker.gkw(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jkg(accomplished)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jkg(accomplished))));
                                    BillingServices.cdcd644e98f34aff8dddb19bb0f1e0f5.jhm(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.abe6c79f5f414018a300234ee0afa690(outSchet), BillingServices.aoh.bbcddde2330e420d87687d50a8f61abe(BillingServices.NullChecker.gkw(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.abe6c79f5f414018a300234ee0afa690(outSchet)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.abe6c79f5f414018a300234ee0afa690(outSchet)), BillingServices.NullChecker.gkw(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jkh(accomplished)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jkh(accomplished))));
                                    BillingServices.cdcd644e98f34aff8dddb19bb0f1e0f5.jhm(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.c0979a6ad94e4af9b081516e9cfc483b(outSchet), BillingServices.aoh.bbcddde2330e420d87687d50a8f61abe(BillingServices.NullChecker.gkw(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.c0979a6ad94e4af9b081516e9cfc483b(outSchet)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.c0979a6ad94e4af9b081516e9cfc483b(outSchet)), BillingServices.NullChecker.gkw(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jki(accomplished)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jki(accomplished))));
                                    BillingServices.cdcd644e98f34aff8dddb19bb0f1e0f5.jhm(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.jjv(outSchet), BillingServices.aoh.bbcddde2330e420d87687d50a8f61abe(BillingServices.NullChecker.gkw(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.jjv(outSchet)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.jjv(outSchet)), BillingServices.NullChecker.gkw(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jkj(accomplished)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jkj(accomplished))));
                                    BillingServices.cdcd644e98f34aff8dddb19bb0f1e0f5.jhm(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.jjw(outSchet), BillingServices.aoh.bbcddde2330e420d87687d50a8f61abe(BillingServices.NullChecker.gkw(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.jjw(outSchet)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.jjw(outSchet)), BillingServices.NullChecker.gkw(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.e75255928fd0406d94e554ab5818eb7c(accomplished)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.e75255928fd0406d94e554ab5818eb7c(accomplished))));

                                    BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.bb5d91022e6c4bc1ba0f8bfbfa4c1bc7(outSchet));
                                    Hashtable parameters = new Hashtable();
                                    // Both ids are passed to the stored procedure as strings. That
                                    // call is added to the batch, so it runs when the batch is
                                    // completed.
                                    BillingServices.aoi.jkx(parameters, "MtrSchetLpuId", BillingServices.c41876e1669145d8b022fbb2ed1176f4.e76933248b244d89b994eb4b84edf4b4(BillingServices.ca1685429c86402581208ead09b64422.hau(schet)));
                                    BillingServices.aoi.jkx(parameters, "MtrSchetOutId", BillingServices.c41876e1669145d8b022fbb2ed1176f4.e76933248b244d89b994eb4b84edf4b4(BillingServices.ca1685429c86402581208ead09b64422.hau(outSchet)));
                                    BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.aoj.jkz("sp_DeleteFreeMTRIds", parameters));
                                }
                                else
                                {
                                    BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.jgj(outSchet));
                                }
                            }
                        }
                    }

                    // schet's abe6 and c097 totals are each combined with accomplished's jkh,
                    // through bbcd and jks respectively. Both reads come before jkh is set to zero
                    // further down. If these lines were moved below that reset, they would combine
                    // with zero.
                    BillingServices.cdcd644e98f34aff8dddb19bb0f1e0f5.jhm(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.abe6c79f5f414018a300234ee0afa690(schet), BillingServices.aoh.bbcddde2330e420d87687d50a8f61abe(BillingServices.NullChecker.gkw(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.abe6c79f5f414018a300234ee0afa690(schet)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.abe6c79f5f414018a300234ee0afa690(schet)), BillingServices.NullChecker.gkw(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jkh(accomplished)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jkh(accomplished))));
                    BillingServices.cdcd644e98f34aff8dddb19bb0f1e0f5.jhm(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.c0979a6ad94e4af9b081516e9cfc483b(schet), BillingServices.aoh.jks(BillingServices.NullChecker.gkw(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.c0979a6ad94e4af9b081516e9cfc483b(schet)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.c0979a6ad94e4af9b081516e9cfc483b(schet)), BillingServices.NullChecker.gkw(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jkh(accomplished)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jkh(accomplished))));
                    BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.bb5d91022e6c4bc1ba0f8bfbfa4c1bc7(schet));

                    // For each case, heo is given hep's current value, or zero when it is null,
                    // and hep is then given zero. The case's aok status gets 2. For example, hep
                    // 300 and heo 0 become heo 300 and hep 0. AcceptByHand moves the value back
                    // from heo to hep.
                    foreach (IXRARIX.Entities.SCHET_SLUCH sluchItem in BillingServices.aob.a6da7d8a667d497b89021cd76499cff2(accomplished))
                    {
                        BillingServices.cdcd644e98f34aff8dddb19bb0f1e0f5.jhm(BillingServices.fd6f1e0630474f51ae9bb87f9395c519.heo(sluchItem), BillingServices.NullChecker.gkw(BillingServices.fd6f1e0630474f51ae9bb87f9395c519.hep(sluchItem)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.fd6f1e0630474f51ae9bb87f9395c519.hep(sluchItem)));
                        BillingServices.cdcd644e98f34aff8dddb19bb0f1e0f5.jhm(BillingServices.fd6f1e0630474f51ae9bb87f9395c519.hep(sluchItem), Decimal.Zero);

                        BillingServices.afe.eedbbcd462c440309ffbecb170b2a29c(BillingServices.aok.bd979cf8b0684117ad48b1637044a745(sluchItem), 2);

                        BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.bb5d91022e6c4bc1ba0f8bfbfa4c1bc7(sluchItem));
                    }
                    // The accomplished case makes the same move: jki is given jkh's value and jkh
                    // is given zero, then jll is set to 2. For example, jkh 150 and jki null
                    // become jki 150 and jkh 0. The act totals below read jki after this move.
                    BillingServices.cdcd644e98f34aff8dddb19bb0f1e0f5.jhm(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jki(accomplished), BillingServices.NullChecker.gkw(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jkh(accomplished)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jkh(accomplished)));
                    BillingServices.cdcd644e98f34aff8dddb19bb0f1e0f5.jhm(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jkh(accomplished), Decimal.Zero);

                    BillingServices.afe.eedbbcd462c440309ffbecb170b2a29c(BillingServices.f02f6fb32ef742e491a549f855163ee7.jll(accomplished), 2);

                    BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.bb5d91022e6c4bc1ba0f8bfbfa4c1bc7(accomplished));

                    // The act's jhk is combined with jki through bbcd and its jhj through jks.
                    // Because jki now holds what jkh held, the act moves by the same value as the
                    // schet above. jga(schet) is read again for the queued update, so a newly
                    // created act is queued through both jgk and bb5d.
                    BillingServices.cdcd644e98f34aff8dddb19bb0f1e0f5.jhm(BillingServices.anw.jhk(act), BillingServices.aoh.bbcddde2330e420d87687d50a8f61abe(BillingServices.NullChecker.gkw(BillingServices.anw.jhk(act)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.anw.jhk(act)), BillingServices.NullChecker.gkw(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jki(accomplished)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jki(accomplished))));
                    BillingServices.cdcd644e98f34aff8dddb19bb0f1e0f5.jhm(BillingServices.anw.jhj(act), BillingServices.aoh.jks(BillingServices.NullChecker.gkw(BillingServices.anw.jhj(act)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.anw.jhj(act)), BillingServices.NullChecker.gkw(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jki(accomplished)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jki(accomplished))));
                    BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.bb5d91022e6c4bc1ba0f8bfbfa4c1bc7(BillingServices.b6d808b3b182409daf315bf78902503f.jga(schet)));
                }
                else if (BillingServices.StringUtil.fec(BillingServices.ProcessInfo2.jfx(process), "AcceptByHand"))
                {
                    BillingServices.c5e75a4a16784bbe95458a365af7c001.fd5d9c47788641c2a6422d8deaa1c193(schet, new ColumnSet());
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(schet), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET.siaVERSION));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(schet), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET.sichMONTH));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(schet), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET.siaYEAR));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(schet), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET.siaSUMMAV));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(schet), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET.siaSUMMAP));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(schet), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET.siaSANK_MEK));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(schet), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET.sipSchetMain));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(schet), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET.sichSchetType));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(schet), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET.silSchetAct, IXRARIX.Entities.SCHET_ACT.siaPayOut }));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(schet), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET.silSchetAct, IXRARIX.Entities.SCHET_ACT.siaTotalCost }));

                    // These two paths pass through an EntityPathSegment for IES.OMS_SCHET to reach
                    // the MO's IsSelfMtr and IDUMP values; the next one reaches ALRITOCheckStatus
                    // through IES.MTR_SCHET_LPU.
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(schet), new GEst.Expression.Path(new PathSegment[] { new EntityPathSegment("IES.OMS_SCHET"), IXRARIX.Entities.OMS_SCHET.sipCODE_MO, IXRARIX.Entities.F003_MO.siaIsSelfMtr }));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(schet), new GEst.Expression.Path(new PathSegment[] { new EntityPathSegment("IES.OMS_SCHET"), IXRARIX.Entities.OMS_SCHET.sipCODE_MO, IXRARIX.Entities.F003_MO.sipV006MedicalTerms, IXRARIX.Entities.V006_MEDICAL_TERMS.siaIDUMP }));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(schet), new GEst.Expression.Path(new PathSegment[] { new EntityPathSegment("IES.MTR_SCHET_LPU"), IXRARIX.Entities.MTR_SCHET_LPU.sichALRITOCheckStatus }));

                    BillingServices.cb866936bce14c69b69eb286e6c97785.ivy(schet);

                    BillingServices.c5e75a4a16784bbe95458a365af7c001.fd5d9c47788641c2a6422d8deaa1c193(accomplished, new ColumnSet());
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaIDCASE));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaSUMV));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaSUMP));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEK));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sipSchetZap));

                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, IXRARIX.Entities.SCHET_ACT_ITEM.siaIsAddToAct }));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, IXRARIX.Entities.SCHET_ACT_ITEM.silItemUnacceptedByHand }));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, IXRARIX.Entities.SCHET_ACT_ITEM.silItemAcceptedByHand }));

                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.siaSL_ID }));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.siaSUMV }));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.siaSUMP }));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.siaSANK_MEK }));

                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(accomplished), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new EntityPathSegment("IES.MTR_SCHET_SLUCH"), IXRARIX.Entities.MTR_SCHET_SLUCH.silSchetResultsSluchMain }));
                    BillingServices.cb866936bce14c69b69eb286e6c97785.ivy(accomplished);
                    // allAccepted decides whether totals and statuses move at all. With a single
                    // act item, it becomes false as soon as another item of the accomplished case
                    // has a jgc value for which igi holds. Accepting one item of several can
                    // therefore change only that item's records. Without an act item it stays
                    // true. For example, with items X and Y and Y still marked, accepting X leaves
                    // every total unchanged.
                    bool allAccepted = true;
                    if (actItem != null)
                    {
                        foreach (IXRARIX.Entities.SCHET_ACT_ITEM otherItem in BillingServices.aob.b10e2841e40948b38e9f04edb5efe883(accomplished))
                        {
                            // d5b2911b compares each item with actItem, so the item being accepted
                            // is skipped when the others are checked.
                            if (!BillingServices.fe0a32f0405d4ee898e46b3e43386b30.d5b2911b6eac4b87b6c493713b1ac3d0(otherItem, actItem) && BillingServices.f8421c50151546f8a326047e208b7783.igi(BillingServices.c3ea9b29dd6d4e308d575d39f938ec6e.jgc(otherItem)))
                            {
                                allAccepted = false;
                                break;
                            }
                        }
                    }
                    // Only the given act item is processed, or every item of the accomplished case
                    // when none is given. Each processed item has its unaccepted record, if any,
                    // sent through jgj and gets an accepted record, new through jgk or reused
                    // through bb5d. The record is dated and stamped, and the item's jgc value is
                    // passed to a681 with false, the reverse of UnAcceptByHand.
                    foreach (IXRARIX.Entities.SCHET_ACT_ITEM item in BillingServices.aob.b10e2841e40948b38e9f04edb5efe883(accomplished))
                    {
                        if (actItem == null || BillingServices.fe0a32f0405d4ee898e46b3e43386b30.d5b2911b6eac4b87b6c493713b1ac3d0(actItem, item))
                        {
                            if (BillingServices.anp.jgs(item) != null)
                            {
                                BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.jgj(BillingServices.anp.jgs(item)));
                            }
                            // When no accepted record exists, f2e31ed6 attaches a new one made by
                            // anq.jgu. It is then read back through ano.jgq, so the date and
                            // stamps below land on it.
                            if (BillingServices.ano.jgq(item) == null)
                            {
                                BillingServices.f2e31ed6abcb4c15bdcc3bd07cac7f74.d09262822e6948ff917276aeb3aa5fcc(item,
                                    (IXRARIX.Entities.ITEM_ACCEPTED_BY_HAND)
                                    BillingServices.anq.jgu(BillingServices.aet.hgx(item), "IES.ITEM_ACCEPTED_BY_HAND", true));
                                BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.jgk(BillingServices.ano.jgq(item)));
                            }
                            else
                            {
                                BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.bb5d91022e6c4bc1ba0f8bfbfa4c1bc7(BillingServices.ano.jgq(item)));
                            }

                            BillingServices.DateSetter.gjf(BillingServices.d60517a81d944953b1426223a3cb8371.jls(BillingServices.ano.jgq(item)), BillingServices.Clock.feo());
                            BillingServices.d46201af791a498e82e9a32bf5f0c90d.jlu(BillingServices.ano.jgq(item), BillingServices.ans.jha());
                            BillingServices.aol.e0aad96f451f424c9d47ddf3dc8b7f98(BillingServices.ano.jgq(item), BillingServices.anu.f6a148a41b33400d84c12f7df2edb4e2());

                            BillingServices.ajj.a6814afb75824142a57a639d210e0d46(BillingServices.c3ea9b29dd6d4e308d575d39f938ec6e.jgc(item), false);
                            BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.bb5d91022e6c4bc1ba0f8bfbfa4c1bc7(item));
                        }
                    }
                    // The totals move back only when allAccepted holds. schet's abe6 and c097 are
                    // combined with jki, through jks and bbcd, which is the reverse of the
                    // unaccept branch. Both reads come before jki is reset. Then jkh is given
                    // jki's value and jki is given zero.
                    if (allAccepted)
                    {

                        BillingServices.cdcd644e98f34aff8dddb19bb0f1e0f5.jhm(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.abe6c79f5f414018a300234ee0afa690(schet), BillingServices.aoh.jks(BillingServices.NullChecker.gkw(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.abe6c79f5f414018a300234ee0afa690(schet)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.abe6c79f5f414018a300234ee0afa690(schet)), BillingServices.NullChecker.gkw(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jki(accomplished)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jki(accomplished))));
                        BillingServices.cdcd644e98f34aff8dddb19bb0f1e0f5.jhm(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.c0979a6ad94e4af9b081516e9cfc483b(schet), BillingServices.aoh.bbcddde2330e420d87687d50a8f61abe(BillingServices.NullChecker.gkw(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.c0979a6ad94e4af9b081516e9cfc483b(schet)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.c0979a6ad94e4af9b081516e9cfc483b(schet)), BillingServices.NullChecker.gkw(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jki(accomplished)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jki(accomplished))));
                        BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.bb5d91022e6c4bc1ba0f8bfbfa4c1bc7(schet));

                        BillingServices.cdcd644e98f34aff8dddb19bb0f1e0f5.jhm(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jkh(accomplished), BillingServices.NullChecker.gkw(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jki(accomplished)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jki(accomplished)));
                        BillingServices.cdcd644e98f34aff8dddb19bb0f1e0f5.jhm(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jki(accomplished), Decimal.Zero);


                        // The accomplished case's jll status is 1 when adi.hbm holds for jkh and
                        // jkg, else 2 when it holds for jkh and zero, else 3. This test runs after
                        // jkh has received its new value. UnAcceptByHand sets 2 with no test.
                        if (BillingServices.adi.hbm(BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jkh(accomplished)), BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jkg(accomplished))))
                        {
                            BillingServices.afe.eedbbcd462c440309ffbecb170b2a29c(BillingServices.f02f6fb32ef742e491a549f855163ee7.jll(accomplished), 1);
                        }
                        else if (BillingServices.adi.hbm(BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jkh(accomplished)), Decimal.Zero))
                        {
                            BillingServices.afe.eedbbcd462c440309ffbecb170b2a29c(BillingServices.f02f6fb32ef742e491a549f855163ee7.jll(accomplished), 2);
                        }
                        else
                        {

                            BillingServices.afe.eedbbcd462c440309ffbecb170b2a29c(BillingServices.f02f6fb32ef742e491a549f855163ee7.jll(accomplished), 3);
                        }

                        BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.bb5d91022e6c4bc1ba0f8bfbfa4c1bc7(accomplished));

                        // For each case, hep is given heo's value, or zero when heo is null, and
                        // heo is given zero. The aok status then follows the same 1, 2, 3 rule,
                        // comparing hep with hem and then with zero. For example, heo 300 and hep
                        // 0 become hep 300 and heo 0 before the comparison.
                        foreach (IXRARIX.Entities.SCHET_SLUCH sluchItem in BillingServices.aob.a6da7d8a667d497b89021cd76499cff2(accomplished))
                        {
                            BillingServices.cdcd644e98f34aff8dddb19bb0f1e0f5.jhm(BillingServices.fd6f1e0630474f51ae9bb87f9395c519.hep(sluchItem), BillingServices.NullChecker.gkw(BillingServices.fd6f1e0630474f51ae9bb87f9395c519.heo(sluchItem)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.fd6f1e0630474f51ae9bb87f9395c519.heo(sluchItem)));
                            BillingServices.cdcd644e98f34aff8dddb19bb0f1e0f5.jhm(BillingServices.fd6f1e0630474f51ae9bb87f9395c519.heo(sluchItem), Decimal.Zero);
                            if (BillingServices.adi.hbm(BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.fd6f1e0630474f51ae9bb87f9395c519.hep(sluchItem)), BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.fd6f1e0630474f51ae9bb87f9395c519.hem(sluchItem))))
                            {
                                BillingServices.afe.eedbbcd462c440309ffbecb170b2a29c(BillingServices.aok.bd979cf8b0684117ad48b1637044a745(sluchItem), 1);
                            }
                            else if (BillingServices.adi.hbm(BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.fd6f1e0630474f51ae9bb87f9395c519.hep(sluchItem)), Decimal.Zero))
                            {
                                BillingServices.afe.eedbbcd462c440309ffbecb170b2a29c(BillingServices.aok.bd979cf8b0684117ad48b1637044a745(sluchItem), 2);
                            }
                            else
                            {

                                BillingServices.afe.eedbbcd462c440309ffbecb170b2a29c(BillingServices.aok.bd979cf8b0684117ad48b1637044a745(sluchItem), 3);
                            }
                            BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.bb5d91022e6c4bc1ba0f8bfbfa4c1bc7(sluchItem));
                        }

                        // act is read again here. Its jhk is combined with jkh through jks and its
                        // jhj through bbcd, after jkh received jki's former value. When jhk or jhj
                        // itself reads null, that field is set to zero rather than combined. In
                        // the unaccept branch a null act field counts as zero inside the
                        // combination.
                        IXRARIX.Entities.SCHET_ACT act = BillingServices.b6d808b3b182409daf315bf78902503f.jga(schet);

                        BillingServices.cdcd644e98f34aff8dddb19bb0f1e0f5.jhm(BillingServices.anw.jhk(act), BillingServices.NullChecker.gkw(BillingServices.anw.jhk(act)) ? Decimal.Zero : BillingServices.aoh.jks(BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.anw.jhk(act)), BillingServices.NullChecker.gkw(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jkh(accomplished)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jkh(accomplished))));
                        BillingServices.cdcd644e98f34aff8dddb19bb0f1e0f5.jhm(BillingServices.anw.jhj(act), BillingServices.NullChecker.gkw(BillingServices.anw.jhj(act)) ? Decimal.Zero : BillingServices.aoh.bbcddde2330e420d87687d50a8f61abe(BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.anw.jhj(act)), BillingServices.NullChecker.gkw(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jkh(accomplished)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jkh(accomplished))));
                        BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.bb5d91022e6c4bc1ba0f8bfbfa4c1bc7(act));

                        // An MTR_SCHET_LPU schet whose ba9ed31e value gives 1 through guf has the
                        // accomplished case's zap routed to an out schet chosen by aon.jod. Any
                        // other schet goes to the results handling in the else branch. The zap is
                        // cast directly to OMS_SCHET_ZAP, which throws InvalidCastException for
                        // another zap type.
                        IXRARIX.Entities.MTR_SCHET_LPU lpuSchet = schet as IXRARIX.Entities.MTR_SCHET_LPU;
                        if (lpuSchet != null && BillingServices.acg.guf(BillingServices.f41675905e5b4b3b8381dc3411901a08.ba9ed31ea05f43248fb669c3f984172c(lpuSchet)) == 1)
                        {
                            IXRARIX.Entities.OMS_SCHET_ZAP omsZap = (IXRARIX.Entities.OMS_SCHET_ZAP)BillingServices.adk.hbu(accomplished);

                            // The zap paths use FieldReference.__nb2208fbe4510c9bd02959f11 on the
                            // zap and on its nested collections: cases, usls, ONK records with
                            // their diagnoses, protocols, usls, drugs and dates, and the
                            // diagnoses, sanctions, consultations and referrals of each case.
                            // Further paths cover SMO and insurance codes, ENP, policy type, act
                            // item sums and deny reasons. icl follows all of them before the zap
                            // is checked and passed to jod.
                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path((FieldReference)FieldReference.__nb2208fbe4510c9bd02959f11));
                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, FieldReference.__nb2208fbe4510c9bd02959f11 }));
                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ZAP.sipSchet, new EntityPathSegment("IES.OMS_SCHET"), IXRARIX.Entities.OMS_SCHET.sipDISP }));
                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silKsgKpg, new ada52d5a801f4f34a24538b9e593173d.__n924becd269044a681dbd5be0() }));
                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silKsgKpg, IXRARIX.Entities.KSG.sicKslps, new ada52d5a801f4f34a24538b9e593173d.__n924becd269044a681dbd5be0() }));
                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silKsgKpg, IXRARIX.Entities.KSG.sicKsgCrits, new ada52d5a801f4f34a24538b9e593173d.__n924becd269044a681dbd5be0() }));
                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ZAP.silSchetSluchAccomplished, FieldReference.__nb2208fbe4510c9bd02959f11 }));
                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ZAP.silSchetSluchAccomplished, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks }));
                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, new EntityPathSegment("IES.OMS_SCHET_SLUCH"), FieldReference.__nb2208fbe4510c9bd02959f11 }));
                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetUsls, FieldReference.__nb2208fbe4510c9bd02959f11 }));
                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetSluchOnk, FieldReference.__nb2208fbe4510c9bd02959f11 }));
                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetSluchOnk, IXRARIX.Entities.SCHET_SLUCH_ONK.sicSchetSluchOnkDiags, FieldReference.__nb2208fbe4510c9bd02959f11 }));
                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetSluchOnk, IXRARIX.Entities.SCHET_SLUCH_ONK.sicSchetSluchOnkProts, FieldReference.__nb2208fbe4510c9bd02959f11 }));
                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetSluchOnk, IXRARIX.Entities.SCHET_SLUCH_ONK.sicSchetUslOnks, FieldReference.__nb2208fbe4510c9bd02959f11 }));
                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetSluchOnk, IXRARIX.Entities.SCHET_SLUCH_ONK.sicSchetUslOnks, IXRARIX.Entities.SCHET_USL_ONK.sicSchetUslOnkLekPrs, FieldReference.__nb2208fbe4510c9bd02959f11 }));
                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetSluchOnk, IXRARIX.Entities.SCHET_SLUCH_ONK.sicSchetUslOnks, IXRARIX.Entities.SCHET_USL_ONK.sicSchetUslOnkLekPrs, IXRARIX.Entities.SCHET_USL_ONK_LEK_PR.sicSchetUslOnkLekPrDates, FieldReference.__nb2208fbe4510c9bd02959f11 }));
                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetUsls, new EntityPathSegment("IES.OMS_SCHET_USL"), FieldReference.__nb2208fbe4510c9bd02959f11 }));

                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ZAP.sipSMO, IXRARIX.Entities.F002_SMO.siaTF_OKATO }));
                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ZAP.sipSMO, IXRARIX.Entities.F002_SMO.sipF001Tfoms, IXRARIX.Entities.F001_TFOMS.siaTF_OKATO }));
                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { new EntityPathSegment("IES.OMS_SCHET_ZAP"), IXRARIX.Entities.SCHET_ZAP.siaENP }));
                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { new EntityPathSegment("IES.OMS_SCHET_ZAP"), IXRARIX.Entities.OMS_SCHET_ZAP.siaSMO_OK }));

                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetSluchDss, FieldReference.__nb2208fbe4510c9bd02959f11 }));
                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetSluchSanks, FieldReference.__nb2208fbe4510c9bd02959f11 }));
                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetSluchConss, FieldReference.__nb2208fbe4510c9bd02959f11 }));
                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetUslNaprs, FieldReference.__nb2208fbe4510c9bd02959f11 }));

                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ZAP.sipVPOLIS, IXRARIX.Entities.F008_OMS_TYPE.siaIDDOC }));

                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ZAP.sipLastInsuranceAffilatiion, IXRARIX.Entities.INSURANCE_AFFILATIION.sipSMO, IXRARIX.Entities.F002_SMO.siaTF_OKATO }));
                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ZAP.sipLastInsuranceAffilatiion, IXRARIX.Entities.INSURANCE_AFFILATIION.siaTfomsCode }));
                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ZAP.sipLastInsuranceAffilatiion, IXRARIX.Entities.INSURANCE_AFFILATIION.siaEnpNumber }));

                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetActItem, IXRARIX.Entities.SCHET_ACT_ITEM.siaFineSum }));
                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetActItem, IXRARIX.Entities.SCHET_ACT_ITEM.siaRetentionSum }));

                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(omsZap), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetActItem, IXRARIX.Entities.SCHET_ACT_ITEM.sicActItemErrors, IXRARIX.Entities.ACT_ITEM_ERROR.sipExpertiseError, IXRARIX.Entities.EXPERTISE_ERROR.sipF014DenyReason }));

                            BillingServices.e27b03fe51e04f7a960b67ac8269f15a.icl(omsZap, false);

                            // The zap is refused here only when three sources are all missing:
                            // e6637a40 is null or its jmh value is null, jmo is null, and f0742bc6
                            // and d98f2205 are both null. The message says manual acceptance is
                            // impossible because the destination is unknown. If any source is
                            // present, the code goes on to jod.
                            if (BillingServices.e6637a40602b47079570d6a301fd3932.d3978779db76400bb245c8f0e5c42ad8(omsZap) == null || BillingServices.NullChecker.gkw(BillingServices.a3d768030ad24b6ba70c5606fed3dbae.jmh(BillingServices.e6637a40602b47079570d6a301fd3932.d3978779db76400bb245c8f0e5c42ad8(omsZap))))
                            {
                                if (BillingServices.ef5914651d32486aa8456e5083a0bea1.jmo(omsZap) == null)
                                {
                                    if (BillingServices.NullChecker.gkw(BillingServices.fbda95924b644ed3aee1785b51614ebf.f0742bc600524ba2b5361f5579af4d7a(omsZap)) && BillingServices.NullChecker.gkw(BillingServices.f2b1ff7a64a249d1858bcba6ba37310d.d98f2205a7b4426a844e84841f53e7f0(omsZap)))
                                    {
                                        throw new RaldaVia.Exceptions.ClientInformationException("Принятия вручную невозможно, неизвестно куда расскасировать!",
                                        "Принятие вручную", ErrorCode.Error, null, null);
                                    }

                                }

                            }
                            // outSchets starts from aom.d033134d with 0 and is passed to jod with
                            // the zap, the LPU schet and batch. A null result from jod raises the
                            // same message as the check above.
                            Dictionary<IXRARIX.Entities.OutSchet, IXRARIX.Entities.MTR_SCHET_OUT> outSchets = BillingServices.aom.d033134d8e1245a9b30157d5435f7f68(0);
                            IXRARIX.Entities.MTR_SCHET_OUT outSchet = BillingServices.aon.jod(omsZap, lpuSchet, batch, outSchets);
                            if (outSchet == null)
                            {
                                throw new RaldaVia.Exceptions.ClientInformationException("Принятия вручную невозможно, неизвестно куда расскасировать!",
                                                                    "Принятие вручную", ErrorCode.Error, null, null);
                            }
                            BillingServices.aoo.a134baeed0b44eaf89c3003d47f5bf8e(
                            BillingServices.aet.hgx(omsZap),
                            omsZap,
                            outSchet, batch);

                            // ivx(outSchet) gates two steps. When it holds, a new
                            // MTR_SCHET_OUT_LINK ties lpuSchet to outSchet and is queued with jgk,
                            // and outSchet gets no bb5d entry at the end of this block. When it
                            // does not hold, no link is made and outSchet is queued through bb5d
                            // after its totals change.
                            if (BillingServices.cb866936bce14c69b69eb286e6c97785.ivx(outSchet))
                            {
                                IXRARIX.Entities.MTR_SCHET_OUT_LINK outLink = (IXRARIX.Entities.MTR_SCHET_OUT_LINK)BillingServices.EntityFactory.hgv("IES.MTR_SCHET_OUT_LINK", true);
                                BillingServices.aop.jog(outLink, lpuSchet);
                                BillingServices.aoq.joi(outLink, outSchet);
                                BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.jgk(outLink));

                            }

                            BillingServices.c5e75a4a16784bbe95458a365af7c001.fd5d9c47788641c2a6422d8deaa1c193(outSchet, new ColumnSet());
                            BillingServices.ListAdder.hdd(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(outSchet), IXRARIX.Entities.SCHET.siaSUMMAV);
                            BillingServices.ListAdder.hdd(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(outSchet), IXRARIX.Entities.SCHET.siaSUMMAP);

                            BillingServices.cb866936bce14c69b69eb286e6c97785.ivy(outSchet);

                            // outSchet's jju and abe6 are combined through jks with accomplished's
                            // jkg and jkh, and jkh already holds the value moved from jki above.
                            // UnAcceptByHand combines these two pairs through bbcd. Only SUMMAV
                            // and SUMMAP are added to the column set before ivy.
                            BillingServices.cdcd644e98f34aff8dddb19bb0f1e0f5.jhm(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.jju(outSchet), BillingServices.aoh.jks(BillingServices.NullChecker.gkw(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.jju(outSchet)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.jju(outSchet)), BillingServices.NullChecker.gkw(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jkg(accomplished)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jkg(accomplished))));
                            BillingServices.cdcd644e98f34aff8dddb19bb0f1e0f5.jhm(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.abe6c79f5f414018a300234ee0afa690(outSchet), BillingServices.aoh.jks(BillingServices.NullChecker.gkw(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.abe6c79f5f414018a300234ee0afa690(outSchet)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.bb0b0722fd1a4d27b216fa0c4ee3ca70.abe6c79f5f414018a300234ee0afa690(outSchet)), BillingServices.NullChecker.gkw(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jkh(accomplished)) ? Decimal.Zero : BillingServices.a27d3c36b7ce42feacf06af457d47faa.hbe(BillingServices.a45987d02c18464fb9e80698d4c1a8a7.jkh(accomplished))));
                            if (!BillingServices.cb866936bce14c69b69eb286e6c97785.ivx(outSchet))
                            {
                                BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.bb5d91022e6c4bc1ba0f8bfbfa4c1bc7(outSchet));
                            }

                        }
                        else
                        {

                            // For an IES.MTR_SCHET_IN schet, each case's existing jjf result is
                            // passed the case through jjj. When jjf is null, a new SCHET_RESULTS
                            // is created for the case and the schet and queued with jgk.
                            if (BillingServices.StringUtil.fec(BillingServices.e3c14ac1b638463aa394bf985f1f0fb9.jiz(schet), "IES.MTR_SCHET_IN"))
                            {

                                foreach (IXRARIX.Entities.MTR_SCHET_SLUCH mtrSluch in BillingServices.aob.a6da7d8a667d497b89021cd76499cff2(accomplished))
                                {
                                    if (BillingServices.f1fdd4b5155a4f2ba60c99a44601dacf.jjf(mtrSluch) != null)
                                    {
                                        IXRARIX.Entities.SCHET_RESULTS results = EntityConverter.__n0f14533d4712158635b37883<IXRARIX.Entities.SCHET_RESULTS>(BillingServices.f1fdd4b5155a4f2ba60c99a44601dacf.jjf(mtrSluch), null);

                                        BillingServices.cacad739e61741db96b1717433886f47.jjj(results, EntityConverter.__n0f14533d4712158635b37883<IXRARIX.Entities.MTR_SCHET_SLUCH>(mtrSluch, null));
                                        BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.bb5d91022e6c4bc1ba0f8bfbfa4c1bc7(results));
                                    }
                                    else
                                    {
                                        // The new result is tied to the case through fae71e61 and
                                        // jjj, and to the schet through aor. schet is cast
                                        // directly to MTR_SCHET_IN, which relies on the jiz name
                                        // test above.
                                        IXRARIX.Entities.SCHET_RESULTS newResults = (IXRARIX.Entities.SCHET_RESULTS)BillingServices.EntityFactory.hgv("IES.SCHET_RESULTS", true);

                                        BillingServices.cacad739e61741db96b1717433886f47.fae71e61beeb4ced97dd69d33bdc348d(newResults, EntityConverter.__n0f14533d4712158635b37883<IXRARIX.Entities.MTR_SCHET_SLUCH>(mtrSluch, null));
                                        BillingServices.aor.e8352f4b31de4acd923a774f7718a698(newResults, (IXRARIX.Entities.MTR_SCHET_IN)EntityConverter.__n0f14533d4712158635b37883<IXRARIX.Entities.SCHET>(schet, null));
                                        BillingServices.cacad739e61741db96b1717433886f47.jjj(newResults, EntityConverter.__n0f14533d4712158635b37883<IXRARIX.Entities.MTR_SCHET_SLUCH>(mtrSluch, null));
                                        BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.jgk(newResults));
                                    }
                                }
                            }
                            else if (BillingServices.StringUtil.fec(BillingServices.e3c14ac1b638463aa394bf985f1f0fb9.jiz(schet), "IES.MTR_SCHET_CORRECT"))
                            {
                                // For a correction schet, each case looks up IES.SCHET_RESULTS
                                // rows whose main case has this accomplished case's IDCASE, as
                                // text from jom. The main case's SL_ID must equal this case's jox
                                // value or be null, and its schet id must match the one from
                                // has(schet). The OR group lets a result with no SL_ID match any
                                // case.
                                foreach (IXRARIX.Entities.SCHET_SLUCH correctSluch in BillingServices.aob.a6da7d8a667d497b89021cd76499cff2(accomplished))
                                {
                                    Lexems.EntityQuery query = new Lexems.EntityQuery("IES.SCHET_RESULTS");
                                    BillingServices.ListAdder.hdd(BillingServices.QueueAccessor.gjk(query), new ada52d5a801f4f34a24538b9e593173d.__n924becd269044a681dbd5be0());
                                    ConditionGroup conditions = new ConditionGroup();
                                    // All three parts are added to conditions, whose joining kind
                                    // comes from the default ConditionGroup constructor. Only
                                    // slIdConditions is built with ComparisonKind.Or.
                                    BillingServices.CriteriaBuilder.e4778d5872b242079d0cef8ffe4dc36b(conditions, new FieldCondition((PathSegment)new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_RESULTS.sipSchetSluchMain, IXRARIX.Entities.SCHET_SLUCH.sipSchetSluchAccomplished, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaIDCASE }), (PathSegment)new ConstantValue((object)BillingServices.Stringifier.gmb(BillingServices.aos.jom(accomplished)))));
                                    ConditionGroup slIdConditions = new ConditionGroup(ComparisonKind.Or);
                                    BillingServices.CriteriaBuilder.e4778d5872b242079d0cef8ffe4dc36b(slIdConditions, new FieldCondition((PathSegment)new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_RESULTS.sipSchetSluchMain, IXRARIX.Entities.SCHET_SLUCH.siaSL_ID }), (PathSegment)new ConstantValue((object)BillingServices.Stringifier.gmb(BillingServices.aot.jox(correctSluch)))));
                                    BillingServices.CriteriaBuilder.e4778d5872b242079d0cef8ffe4dc36b(slIdConditions, new FieldCondition((PathSegment)new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_RESULTS.sipSchetSluchMain, IXRARIX.Entities.SCHET_SLUCH.siaSL_ID }), (PathSegment)new ConstantValue((ConstantValue)null)));
                                    BillingServices.CriteriaBuilder.e4778d5872b242079d0cef8ffe4dc36b(conditions, slIdConditions);
                                    BillingServices.CriteriaBuilder.e4778d5872b242079d0cef8ffe4dc36b(conditions, new FieldCondition((PathSegment)new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_RESULTS.sipSchetSluchMain, IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet, IXRARIX.Entities.SCHET.siaSchetID }), (PathSegment)new ConstantValue((object)BillingServices.c41876e1669145d8b022fbb2ed1176f4.e76933248b244d89b994eb4b84edf4b4(BillingServices.ca1685429c86402581208ead09b64422.hau(BillingServices.c5c6b909339e4ea3bad4b52bff4d8b22.has(schet))))));
                                    ((ConditionHolder)query).ea4b2caf22714b899885befa48f99409 = conditions;
                                    dba309a86dc24e7d87e5dbef94a98cee.__nf30c0bdad511e6fea92615df found = BillingServices.QueryFactory.fd205cbf796d4513a4ce2982a58d848b(query);
                                    // No match raises a message saying the case was not found in
                                    // the main schet. With several matches, the item at position 0
                                    // is taken, in whatever order the query returned them.
                                    if (BillingServices.QueryCounter.gjp(found) == 0)
                                    {
                                        throw new RaldaVia.Exceptions.ClientInformationException("Принятия вручную невозможно, не найден случай в основном счёте!",
                                        "Принятие вручную", ErrorCode.Error, null, null);
                                    }
                                    IXRARIX.Entities.SCHET_RESULTS results = (IXRARIX.Entities.SCHET_RESULTS)BillingServices.QueryItemReader.gjr(found, 0);

                                    // The correcting case is cast to MTR_SCHET_SLUCH before being
                                    // passed to jjj, the same slot AcceptByHand fills with the
                                    // case for MTR_SCHET_IN schets.
                                    BillingServices.cacad739e61741db96b1717433886f47.jjj(results, (IXRARIX.Entities.MTR_SCHET_SLUCH)EntityConverter.__n0f14533d4712158635b37883<IXRARIX.Entities.SCHET_SLUCH>(correctSluch, null));
                                    BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.bb5d91022e6c4bc1ba0f8bfbfa4c1bc7(results));
                                }
                            }
                        }

                    }
                }
                else if (BillingServices.StringUtil.fec(BillingServices.ProcessInfo2.jfx(process), "ChangeReasonByHand"))
                {
                    // Every existing error from jis is queued through jgj. The
                    // ITEM_CHANGE_REASON_BY_HAND record is then made or reused and stamped, and
                    // one new ACT_ITEM_ERROR is linked to the expertise error read from process
                    // and to the act item. The branch works only on actItem, so it expects an act
                    // item argument, or a case or selection that resolves to one.
                    IXRARIX.Entities.EXPERTISE_ERROR changeError = (IXRARIX.Entities.EXPERTISE_ERROR)BillingServices.anm.jfu(process, "IES.EXPERTISE_ERROR");
                    // Unlike the other branches, no fresh ColumnSet is given to actItem before
                    // these two paths are added and ivy is called.
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(actItem), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET_ACT_ITEM.sicActItemErrors));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(actItem), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET_ACT_ITEM.silItemChangeReasonByHand));

                    BillingServices.cb866936bce14c69b69eb286e6c97785.ivy(actItem);

                    foreach (IXRARIX.Entities.ACT_ITEM_ERROR existingError in BillingServices.aof.jis(actItem))
                    {
                        BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.jgj(existingError));
                    }


                    // A missing change-reason record is made through anq.jgu, attached by aov.jph,
                    // read back through aou and queued with jgk. An existing one is queued through
                    // bb5d. Both are then stamped with the date, ans.jha and anu.f6a148a4.
                    if (BillingServices.aou.ffd3d1420ee646b3844dfebc444098e3(actItem) == null)
                    {
                        BillingServices.aov.jph(actItem, (IXRARIX.Entities.ITEM_CHANGE_REASON_BY_HAND)
                            BillingServices.anq.jgu(BillingServices.aet.hgx(actItem), "IES.ITEM_CHANGE_REASON_BY_HAND", true));
                        BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.jgk(BillingServices.aou.ffd3d1420ee646b3844dfebc444098e3(actItem)));
                    }
                    else
                    {
                        BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.bb5d91022e6c4bc1ba0f8bfbfa4c1bc7(BillingServices.aou.ffd3d1420ee646b3844dfebc444098e3(actItem)));
                    }

                    BillingServices.DateSetter.gjf(BillingServices.aow.e6603535e0d345c2a86aa49e98932c15(BillingServices.aou.ffd3d1420ee646b3844dfebc444098e3(actItem)), BillingServices.Clock.feo());
                    BillingServices.fd00a4e1ff144d48a836affa02a19f21.jpk(BillingServices.aou.ffd3d1420ee646b3844dfebc444098e3(actItem), BillingServices.ans.jha());
                    BillingServices.aox.b91831bf6db24543a4cb15bf8e19c7d8(BillingServices.aou.ffd3d1420ee646b3844dfebc444098e3(actItem), BillingServices.anu.f6a148a41b33400d84c12f7df2edb4e2());
                    // The new error is made from the act item's hgx value and linked on both
                    // sides: to the expertise error through jiu and to the act item through jpn.
                    IXRARIX.Entities.ACT_ITEM_ERROR actItemError = (IXRARIX.Entities.ACT_ITEM_ERROR)BillingServices.anq.jgu(BillingServices.aet.hgx(actItem), "IES.ACT_ITEM_ERROR", true);
                    BillingServices.be204ff957ce477fba3482ade38b7666.jiu(actItemError, EntityConverter.__n0f14533d4712158635b37883<IXRARIX.Entities.EXPERTISE_ERROR>(changeError, null));
                    BillingServices.fd1ee1d801044043b36e4fd6c4e87665.jpn(actItemError, EntityConverter.__n0f14533d4712158635b37883<IXRARIX.Entities.SCHET_ACT_ITEM>(actItem, null));
                    BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.jgk(actItemError));
                }
                else if (BillingServices.StringUtil.fec(BillingServices.ProcessInfo2.jfx(process), "AddReasonByHand"))
                {
                    // Like ChangeReasonByHand, except that existing errors are not queued through
                    // jgj. The ITEM_ADD_REASON_BY_HAND record is made or reused, linked to the
                    // expertise error through jpt and stamped. A new ACT_ITEM_ERROR is then linked
                    // to the expertise error and the act item.
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(actItem), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET_ACT_ITEM.silItemAddReasonByHand));
                    BillingServices.cb866936bce14c69b69eb286e6c97785.ivy(actItem);

                    IXRARIX.Entities.EXPERTISE_ERROR addError = (IXRARIX.Entities.EXPERTISE_ERROR)BillingServices.anm.jfu(process, "IES.EXPERTISE_ERROR");

                    if (BillingServices.db7073475b1f45dbbe0dd28ca8bf40d1.jpp(actItem) == null)
                    {
                        BillingServices.e4d05993314f4619b4bc1742082a3833.jpr(actItem, (IXRARIX.Entities.ITEM_ADD_REASON_BY_HAND)
                            BillingServices.anq.jgu(BillingServices.aet.hgx(actItem), "IES.ITEM_ADD_REASON_BY_HAND", true));
                        BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.jgk(BillingServices.db7073475b1f45dbbe0dd28ca8bf40d1.jpp(actItem)));
                    }
                    else
                    {
                        BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.bb5d91022e6c4bc1ba0f8bfbfa4c1bc7(BillingServices.db7073475b1f45dbbe0dd28ca8bf40d1.jpp(actItem)));
                    }
                    // The expertise error is linked to the add-reason record whether that record
                    // was just made or reused, so a repeated AddReasonByHand passes the newer
                    // error to jpt.
                    BillingServices.b7fa66d04aee48ec8a1e8c2fe90a3ad2.jpt(BillingServices.db7073475b1f45dbbe0dd28ca8bf40d1.jpp(actItem), EntityConverter.__n0f14533d4712158635b37883<IXRARIX.Entities.EXPERTISE_ERROR>(addError, null));

                    BillingServices.DateSetter.gjf(BillingServices.aoy.jpv(BillingServices.db7073475b1f45dbbe0dd28ca8bf40d1.jpp(actItem)), BillingServices.Clock.feo());
                    BillingServices.aoz.f5d2fb1701074db587adaa7af5a07a2d(BillingServices.db7073475b1f45dbbe0dd28ca8bf40d1.jpp(actItem), BillingServices.ans.jha());
                    BillingServices.ec041c046653435585aa190c3656f758.jpy(BillingServices.db7073475b1f45dbbe0dd28ca8bf40d1.jpp(actItem), BillingServices.anu.f6a148a41b33400d84c12f7df2edb4e2());
                    IXRARIX.Entities.ACT_ITEM_ERROR actItemError = (IXRARIX.Entities.ACT_ITEM_ERROR)BillingServices.anq.jgu(BillingServices.aet.hgx(actItem), "IES.ACT_ITEM_ERROR", true);
                    BillingServices.be204ff957ce477fba3482ade38b7666.jiu(actItemError, EntityConverter.__n0f14533d4712158635b37883<IXRARIX.Entities.EXPERTISE_ERROR>(addError, null));
                    BillingServices.fd1ee1d801044043b36e4fd6c4e87665.jpn(actItemError, EntityConverter.__n0f14533d4712158635b37883<IXRARIX.Entities.SCHET_ACT_ITEM>(actItem, null));
                    BillingServices.ProcessItemAdder.e863202c5e774891b9a0e288b54f16db(batch, BillingServices.TaskItemConverter.jgk(actItemError));

                }

                // hik receives batch once, after whichever branch ran, so every item queued above
                // goes through this single call. An exception thrown by a branch skips it, and the
                // finally block still runs.
                BillingServices.ProcessCompleter.hik(batch);
                // The kernel update is built from the same process argument, cast directly to
                // CalcContext; the cast throws InvalidCastException if the argument is not one.
                // jqb then gets output, process and the built update.
                BillingServices.f1be6f5da7d24a40b31a4c9f4a6e1f57.jqb(output, process, BuildKernelUpdateProcess((CalcContext)BillingServices.ProcessArguments.dbdace881bf74552ab545b74e0216cdf(process)));
            }
            finally
            {
                // Runs with the same schet id as the opening call once the try block completes or
                // throws.
                Billing.SchetProcessing.SchetActionHandler.drd.__nbdb116e1f5158ec8a5f43108((Guid)BillingServices.acp.gxo(schet));
            }
        }
        /// <summary>
        /// At the Before stage only, it resolves the act item and schet from the argument and
        /// throws ClientInformationException for requests the current state refuses. apc.jqj is
        /// called for every stage, after these checks, so a refused request never reaches it.
        /// </summary>
        public override void ValidateAction(ProcessStage stage, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            if (stage == ProcessStage.Before)
            {

                IXRARIX.Entities.SCHET_ACT_ITEM actItem = null;
                IXRARIX.Entities.SCHET schet = null;
                IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED accomplished = null;
                // The argument is tried as case, then act item, then accomplished case, the
                // reverse of the first two in ExecuteProcess. For a case, the act item comes from
                // jfo and may be null. The paths registered here are the act item's IsAddToAct
                // and, for an MTR_SCHET_IN schet, its sicCorrectSchets collection.
                IXRARIX.Entities.SCHET_SLUCH argSluch = BillingServices.ProcessArguments.dbdace881bf74552ab545b74e0216cdf(process) as IXRARIX.Entities.SCHET_SLUCH;
                if (argSluch != null)
                {
                    BillingServices.c5e75a4a16784bbe95458a365af7c001.fd5d9c47788641c2a6422d8deaa1c193(argSluch, new ColumnSet());
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(argSluch), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH.silSchetActItem, IXRARIX.Entities.SCHET_ACT_ITEM.siaIsAddToAct }));
                    BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(argSluch), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet, new EntityPathSegment("IES.MTR_SCHET_IN"), IXRARIX.Entities.SCHET.sicCorrectSchets }));

                    BillingServices.cb866936bce14c69b69eb286e6c97785.ivy(argSluch);

                    actItem = BillingServices.ank.jfo(argSluch);
                    schet = BillingServices.adl.hbw(BillingServices.aed.hdl(argSluch));
                }
                else
                {
                    IXRARIX.Entities.SCHET_ACT_ITEM argActItem = BillingServices.ProcessArguments.dbdace881bf74552ab545b74e0216cdf(process) as IXRARIX.Entities.SCHET_ACT_ITEM;
                    if (argActItem != null)
                    {
                        BillingServices.c5e75a4a16784bbe95458a365af7c001.fd5d9c47788641c2a6422d8deaa1c193(argActItem, new ColumnSet());
                        BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(argActItem), new GEst.Expression.Path((FieldReference)IXRARIX.Entities.SCHET_ACT_ITEM.siaIsAddToAct));
                        BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(argActItem), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_ACT_ITEM.sipSchetAct, IXRARIX.Entities.SCHET_ACT.sipSchet, new EntityPathSegment("IES.MTR_SCHET_IN"), IXRARIX.Entities.SCHET.sicCorrectSchets }));
                        BillingServices.cb866936bce14c69b69eb286e6c97785.ivy(argActItem);

                        actItem = argActItem;
                        // For an act item argument the schet is reached through jqd and then jqf,
                        // matching the path registered through sipSchetAct and sipSchet. It does
                        // not pass through the case as in ExecuteProcess.
                        schet = BillingServices.apb.jqf(BillingServices.apa.jqd(argActItem));
                    }
                    else
                    {
                        IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED argAccomplished = BillingServices.ProcessArguments.dbdace881bf74552ab545b74e0216cdf(process) as IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED;
                        if (argAccomplished != null)
                        {

                            BillingServices.c5e75a4a16784bbe95458a365af7c001.fd5d9c47788641c2a6422d8deaa1c193(argAccomplished, new ColumnSet());
                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(argAccomplished), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet }));

                            BillingServices.PathAdder.gjm(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(argAccomplished), new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, IXRARIX.Entities.SCHET_ACT_ITEM.siaIsAddToAct }));
                            BillingServices.cb866936bce14c69b69eb286e6c97785.ivy(argAccomplished);

                            // For an accomplished case no act item is resolved, and schet stays
                            // null when hbu returns null. The checks below that need a schet are
                            // then skipped.
                            if (BillingServices.adk.hbu(argAccomplished) != null)
                            {
                                schet = BillingServices.adl.hbw(BillingServices.adk.hbu(argAccomplished));
                            }
                        }
                    }
                }

                if (BillingServices.StringUtil.fec(BillingServices.ProcessInfo2.jfx(process), "UnAcceptByHand"))
                {
                    // An unaccept is refused when the act item's jgc value is set and igi holds
                    // for it. This is the value the UnAcceptByHand branch passes to a681 with
                    // true. The message asks the user to refresh the list because the case was
                    // already refused.
                    if (actItem != null && !BillingServices.NullChecker.gkw(BillingServices.c3ea9b29dd6d4e308d575d39f938ec6e.jgc(actItem)) && BillingServices.f8421c50151546f8a326047e208b7783.igi(BillingServices.c3ea9b29dd6d4e308d575d39f938ec6e.jgc(actItem)))
                    {
                        throw new RaldaVia.Exceptions.ClientInformationException("Случай уже отклонен, обновите список",
                        "Ручное редактирование акта", ErrorCode.Error, null, null);
                    }
                    if (accomplished != null)
                    {
                        foreach (IXRARIX.Entities.SCHET_ACT_ITEM item in BillingServices.aob.b10e2841e40948b38e9f04edb5efe883(accomplished))
                        {
                            if (!BillingServices.NullChecker.gkw(BillingServices.c3ea9b29dd6d4e308d575d39f938ec6e.jgc(item)) && BillingServices.f8421c50151546f8a326047e208b7783.igi(BillingServices.c3ea9b29dd6d4e308d575d39f938ec6e.jgc(item)))
                            {
                                throw new RaldaVia.Exceptions.ClientInformationException("Случай уже отклонен, обновите список",
                                "Ручное редактирование акта", ErrorCode.Error, null, null);
                            }
                        }
                    }
                    // Both actions are refused when iyz counts more than zero for the schet's iwd
                    // value. The message says the act for this schet cannot be edited because
                    // corrected schets exist.
                    if (schet != null && BillingServices.amk.iyz(BillingServices.a9cd30f5d3b44cfabcdb33ed49f8ba1a.iwd(schet)) > 0)
                    {
                        throw new RaldaVia.Exceptions.ClientInformationException("Нельзя редактировать акт к этому счету, у него имеются исправленные счета",
                       "Отказ вручную", ErrorCode.Error, null, null);
                    }
                }
                else if (BillingServices.StringUtil.fec(BillingServices.ProcessInfo2.jfx(process), "AcceptByHand"))
                {
                    if (schet != null && BillingServices.amk.iyz(BillingServices.a9cd30f5d3b44cfabcdb33ed49f8ba1a.iwd(schet)) > 0)
                    {
                        throw new RaldaVia.Exceptions.ClientInformationException("Нельзя редактировать акт к этому счету, у него имеются исправленные счета",
                        "Принятие вручную", ErrorCode.Error, null, null);
                    }


                    // An accept is refused when the act item's jgc value is set and igi does not
                    // hold for it. A null jgc passes, so an item never marked by unaccept is not
                    // stopped here.
                    if (actItem != null && !BillingServices.NullChecker.gkw(BillingServices.c3ea9b29dd6d4e308d575d39f938ec6e.jgc(actItem)) && !BillingServices.f8421c50151546f8a326047e208b7783.igi(BillingServices.c3ea9b29dd6d4e308d575d39f938ec6e.jgc(actItem)))
                    {
                        throw new RaldaVia.Exceptions.ClientInformationException("Случай уже отклонен, обновите список",
                        "Принятие вручную", ErrorCode.Error, null, null);
                    }
                    if (accomplished != null && !BillingServices.be32c293eb344e5683ac941d48e6ec0a.jqh(accomplished))
                    {
                        throw new RaldaVia.Exceptions.ClientInformationException("Законченный случай уже принят к оплате, обновите список",
                    "Принятие вручную", ErrorCode.Error, null, null);
                    }
                }
            }

            BillingServices.apc.jqj(this, stage, process, output);
        }
        /// <summary>
        /// Builds one KERNEL_UPDATE call carrying a single row. The entity type comes from the
        /// chain over context's ixz and iyc. The row is a Guid parsed from jja(context), and the
        /// table key is iyc applied to c60078b9 of that type. apd.a40a3c24 turns the arguments into
        /// the returned process, which ExecuteProcess passes to jqb.
        /// </summary>
        private RaldaVia.Common.Process BuildKernelUpdateProcess(CalcContext context)
        {
            EntityType entityType = BillingServices.ee93b6597aa54a0cb155c0a176b39a1f.ec6412cce0d646b397bfdae965c1c223(BillingServices.aip.bf72d42753e14839a609e38937d77e80(BillingServices.cbd5dfc1729d427cb04f22e24dd10a98.eaa12112c3194100b01eda8c92e5fa13(), BillingServices.amd.iyc(BillingServices.amc.ixz(context))));
            KernelCallArguments arguments = new KernelCallArguments();
            KernelInsertTable table = new KernelInsertTable();
            KernelRowList rows = new KernelRowList(entityType);
            // new Guid(string) throws FormatException for text that is not a Guid and
            // ArgumentNullException for null, so jja(context) must give a Guid string.
            rows.Add(new Guid(BillingServices.e3c14ac1b638463aa394bf985f1f0fb9.jja(context)));
            table.Add(BillingServices.amd.iyc(BillingServices.be4cef00a11a419bb270fefc160a10c9.c60078b91b414cb28b604765fdc63be2(entityType)), rows);
            arguments.Add("KERNEL_UPDATE", table);
            return BillingServices.apd.a40a3c2449fd4ec8810c7317c09808e3(arguments);
        }
    }


}
