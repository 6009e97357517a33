/*
 * Builds a plan and fact result for one process: when the process passes a name check, it reads
 * the group-by and fact-calculation parameters, turns the fields of IES.PLAN_CLASSIFICATION and
 * IES.ITEM_FACT into column descriptors, and appends the expression behind each column to
 * planIndex (and to factIndex when grouping). The loops share planCols, factCols, planIndex and
 * the plansFact filter, and must run in their written order: sections, then positions, then each
 * position's Rest pair, then each position's five period queries. Each descriptor stores a value
 * read from planIndex just before its expression is appended. A final query over
 * IES.PLAN_CLASSIFICATION uses both index lists, and its rows go to the output with the column
 * lists.
 */
using GEst.Common;
using IXRARIX.Entities;
using IXRARIX.Entities.PlanFact;
using IXRARIX.Processes;
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.Tools;

namespace CutPreview
{
    /// <summary>
    /// Registers under the name "PlanCutPreviewProcess" and acts only on processes that pass the
    /// check on that same name.
    /// </summary>
    public class PlanCutPreviewProcess : ProcessHandlerBase
    {
        /// <summary>
        /// Takes the list from the command factory and appends one entry named
        /// "PlanCutPreviewProcess" with a null second argument. The name must match the string
        /// tested in BuildCutPreview.
        /// </summary>
        public override List<__n7c282a18c753941a379dfba6.__nf039d1e07dacf9f89e161697> GetProcessList()
        {
            List<__n7c282a18c753941a379dfba6.__nf039d1e07dacf9f89e161697> vals = DenialServices.CommandFactory.d6d90df78e86401fb9c570eed84d378c(this);
            vals.Add(new __n7c282a18c753941a379dfba6.__nf039d1e07dacf9f89e161697("PlanCutPreviewProcess", (string)null));
            return vals;
        }

        /// <summary>
        /// Pairs expr with a constant decimal zero whose scale is 1, that is 0.0. The decimal
        /// constructor's arguments are lo, mid, hi, sign and scale.
        /// </summary>
        private XmlValueNode CombineWithZero(XmlValueNode expr)
        {
            return new __n376a4f8e54cc4c0c9227bd80.__n231d3ef5d69330d9773b9025(expr, new ConstantValue(new decimal(0, 0, 0, false, 1)));
        }

        /// <summary>
        /// Does nothing unless the check on the process and "PlanCutPreviewProcess" passes. The
        /// explicit casts throw when GroupByParameter is not a string array, or when
        /// FactCalcItemIdParameter is missing or not a Guid.
        /// </summary>
        public override void BuildCutPreview(Process process, ProcessOutput output)
        {
            if (DenialServices.a5073ae143c44778828b3f679a14081c.fe87bb444be84ddc854524b55e429e4d(DenialServices.c76a0399e13c46e7af1ff8c40bd528b4.a85fd26335e643ad8f6d4ad9a678e280(process), "PlanCutPreviewProcess"))
            {
                string[] groupByParam = (string[])DenialServices.akj.iut(process, "GroupByParameter");
                Guid factCalcItemId = (Guid)DenialServices.akj.iut(process, "FactCalcItemIdParameter");
                FACT_CALC_SETTING fct = DenialServices.bya.b1975ce84c1845aba22972f6402c7e04(FactCalcSettingHolder.CurrentHolder, factCalcItemId);
                // Group-by mode is on whenever the GroupByParameter array exists, even if it is
                // empty. An empty array turns the mode on but matches no section at the Contains
                // check below.
                bool isGroupBy = groupByParam != null;
                List<PlanColumn> planCols = new List<PlanColumn>();
                List<PlanColumn> factCols = new List<PlanColumn>();
                __nd0d99fd73ccf8b0d7951c7e9.__n0138aa307588e791cf121911 planIndex = new __nd0d99fd73ccf8b0d7951c7e9.__n0138aa307588e791cf121911();
                // factIndex stays null outside group-by mode. That null is still assigned to the
                // final query below.
                __nd0d99fd73ccf8b0d7951c7e9.__n0138aa307588e791cf121911 factIndex = isGroupBy ? new __nd0d99fd73ccf8b0d7951c7e9.__n0138aa307588e791cf121911() : null;
                // Collects one condition for each section kept below. Every position query later
                // includes these conditions through buffer.
                FilterGroup plansFact = new FilterGroup();
                // Each field of IES.PLAN_CLASSIFICATION becomes a PlanSection descriptor. Only
                // fields that pass the two checks on kol are added to any list.
                foreach (__n32eda72293bb8f38cab9fd45.__nf1d67715f02380b458c61cff kol in DenialServices.acn.gyp(DenialServices.abz.gvy("IES.PLAN_CLASSIFICATION")))
                {
                    PlanSection plansection = new PlanSection();
                    DenialServices.c8b358ab31f04f8a93fdced34d47ac71.be9f3c53c289435c90263fb00a35cfff(plansection, DenialServices.bf62c04bda7e4da3b7d5cd54b2e1aaae.f04378deef9f4170b7b1f8a3654dffe1(kol));
                    DenialServices.c8b358ab31f04f8a93fdced34d47ac71.psh(plansection, DenialServices.bf62c04bda7e4da3b7d5cd54b2e1aaae.d44ca89404414f93a04fbc08354df4d0(kol));
                    // DisplayNameIndex is read from planIndex before this section's expression is
                    // appended below. Keep that read paired with the append that follows it.
                    plansection.DisplayNameIndex = DenialServices.aix.imk(planIndex);
                    DenialServices.c8b358ab31f04f8a93fdced34d47ac71.psi(plansection, "PlanSection");
                    var plans = plansection;
                    // Every section that passes these checks goes into factCols. It goes into
                    // planCols only when not grouping, or when its field name is one of the
                    // group-by names. string[].Contains uses case-sensitive ordinal equality.
                    if (DenialServices.anb.b8e3e8704d3a4f5c943b3363c4fb1a83(kol) && !DenialServices.anb.jig(kol))
                    {
                        factCols.Add(plans);
                        if (!isGroupBy || groupByParam.Contains(DenialServices.bf62c04bda7e4da3b7d5cd54b2e1aaae.f04378deef9f4170b7b1f8a3654dffe1(kol)))
                        {
                            planCols.Add(plans);
                            // Two-step field path: the section's field, then the shown member of
                            // ContextHolder.EntityItem.
                            var planSecExpr = new FieldSelectorFactory.FieldList(new FieldRef[]
                            {
                                new d87e98f771d94cbaaff0879e8fb94114.__nc93df9a5c02391f9b8c3e1f6(DenialServices.bf62c04bda7e4da3b7d5cd54b2e1aaae.f04378deef9f4170b7b1f8a3654dffe1(kol)),
                                ContextHolder.EntityItem.a01b70730de94c728ab98c69d6b9b726
                            });
                            DenialServices.a3595c880bc14024b0e45e404d19577c.f37f0723c57f472a898772d71f97ba59(planIndex, planSecExpr);
                            // In group-by mode factIndex receives the same path and also the bare
                            // field reference, so each kept section adds two entries there and one
                            // to planIndex.
                            if (isGroupBy)
                            {
                                DenialServices.a3595c880bc14024b0e45e404d19577c.f37f0723c57f472a898772d71f97ba59(factIndex, planSecExpr);
                                DenialServices.a3595c880bc14024b0e45e404d19577c.f37f0723c57f472a898772d71f97ba59(factIndex, new d87e98f771d94cbaaff0879e8fb94114.__nc93df9a5c02391f9b8c3e1f6(DenialServices.bf62c04bda7e4da3b7d5cd54b2e1aaae.f04378deef9f4170b7b1f8a3654dffe1(kol)));
                            }
                            // The condition compares the section's field with a field list built
                            // on the same field name, after adh is called on that list with 1. The
                            // result is added to plansFact.
                            var plansFactCondition = new d87e98f771d94cbaaff0879e8fb94114.__nc93df9a5c02391f9b8c3e1f6(DenialServices.bf62c04bda7e4da3b7d5cd54b2e1aaae.f04378deef9f4170b7b1f8a3654dffe1(kol));
                            var sectionPlanFact = new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)new d87e98f771d94cbaaff0879e8fb94114.__nc93df9a5c02391f9b8c3e1f6(DenialServices.bf62c04bda7e4da3b7d5cd54b2e1aaae.f04378deef9f4170b7b1f8a3654dffe1(kol)));
                            DenialServices.adh.f816b2d319c94b438959d54dba06ca89(sectionPlanFact, 1);
                            DenialServices.yl.fzp(plansFact, DenialServices.e1578db9b2b24aa89abf31e93799da14.prz(plansFactCondition, sectionPlanFact));
                        }
                    }
                }
                // Each field of IES.ITEM_FACT that passes the jil check and has DataType.Number
                // becomes a PlanPosition. Unlike sections, every position goes into both planCols
                // and factCols.
                foreach (__n32eda72293bb8f38cab9fd45.__nf1d67715f02380b458c61cff kol in DenialServices.acn.gyp(DenialServices.abz.gvy("IES.ITEM_FACT")))
                {
                    if (DenialServices.anb.jil(kol) && DenialServices.ff24006a9f084912907c2f2769e7d326.nhn(kol) == DataType.Number)
                    {
                        PlanPosition plansion = new PlanPosition();
                        DenialServices.c8b358ab31f04f8a93fdced34d47ac71.be9f3c53c289435c90263fb00a35cfff(plansion, DenialServices.bf62c04bda7e4da3b7d5cd54b2e1aaae.f04378deef9f4170b7b1f8a3654dffe1(kol));
                        DenialServices.c8b358ab31f04f8a93fdced34d47ac71.psh(plansion, DenialServices.bf62c04bda7e4da3b7d5cd54b2e1aaae.d44ca89404414f93a04fbc08354df4d0(kol));
                        // PlanIndex is taken before the item-fact expression is appended at the
                        // next add, so keep the two together.
                        plansion.PlanIndex = DenialServices.aix.imk(planIndex);
                        DenialServices.c8b358ab31f04f8a93fdced34d47ac71.psi(plansion, "PlanPosition");
                        PlanColumn factpose = plansion;
                        planCols.Add(factpose);
                        factCols.Add(factpose);
                        var expr = DenialServices.cje.psk(this, new FieldSelectorFactory.FieldList(new FieldRef[]
                        {
                            PLAN_CLASSIFICATION.silItemFact,
                            new d87e98f771d94cbaaff0879e8fb94114.__nc93df9a5c02391f9b8c3e1f6(DenialServices.bf62c04bda7e4da3b7d5cd54b2e1aaae.f04378deef9f4170b7b1f8a3654dffe1(kol))
                        }));
                        // In group-by mode the expression is wrapped in the shown node before it
                        // is appended. Otherwise it is appended as a plain FieldRef. The Rest pair
                        // below follows the same pattern.
                        DenialServices.a3595c880bc14024b0e45e404d19577c.f37f0723c57f472a898772d71f97ba59(planIndex, isGroupBy
                            ? new f56bcec4b27f4cd38b0c6d7dc762e4bc.__n72fda721d36be0aba382aa04(expr)
                            : (FieldRef)expr);
                    }
                }
                // Runs only after every section and position has appended its first expression.
                // The FactIndex and RestIndex values therefore come after all PlanIndex values, in
                // planCols order.
                foreach (var pos in planCols.OfType<PlanPosition>())
                {
                    pos.FactIndex = DenialServices.aix.imk(planIndex);
                    var item_fact = DenialServices.cje.psk(this, new FieldSelectorFactory.FieldList(new FieldRef[]
                    {
                        PLAN_CLASSIFICATION.silItemFact,
                        new d87e98f771d94cbaaff0879e8fb94114.__nc93df9a5c02391f9b8c3e1f6(DenialServices.fa56a84a8f6e410383ab1cc9e73d70b4.ccbcccc51b40493c8c2bd2e5e3069733(pos))
                    }));
                    // The item-plan field name comes from the position's value and "Rest", passed
                    // to sr.eys. It is read through silItemPlan, where the item-fact path uses
                    // silItemFact.
                    var item_plan = DenialServices.cje.psk(this, new FieldSelectorFactory.FieldList(new FieldRef[] { PLAN_CLASSIFICATION.silItemPlan, new d87e98f771d94cbaaff0879e8fb94114.__nc93df9a5c02391f9b8c3e1f6(DenialServices.sr.eys(DenialServices.fa56a84a8f6e410383ab1cc9e73d70b4.ccbcccc51b40493c8c2bd2e5e3069733(pos), "Rest"))}));
                    // item_univ combines the item-fact and item-plan expressions and is appended
                    // under FactIndex. item_plan alone is appended under RestIndex.
                    var item_univ = DenialServices.cjf.psn(item_fact, item_plan);
                    DenialServices.a3595c880bc14024b0e45e404d19577c.f37f0723c57f472a898772d71f97ba59(planIndex, isGroupBy
                        ? new f56bcec4b27f4cd38b0c6d7dc762e4bc.__n72fda721d36be0aba382aa04(item_univ)
                        : (FieldRef)item_univ);
                    pos.RestIndex = DenialServices.aix.imk(planIndex);
                    DenialServices.a3595c880bc14024b0e45e404d19577c.f37f0723c57f472a898772d71f97ba59(planIndex, isGroupBy
                        ? new f56bcec4b27f4cd38b0c6d7dc762e4bc.__n72fda721d36be0aba382aa04(item_plan)
                        : (FieldRef)item_plan);
                }
                // Shared filter that every position's buffer starts from. It always holds a year
                // condition and one period condition taken from the same value of fct.
                var itemPlanModCodition = new FilterGroup();
                DenialServices.yl.fzp(itemPlanModCodition, DenialServices.e1578db9b2b24aa89abf31e93799da14.prz(ITEM_PLAN_MODIFICATION.siaPeriodYear, new ConstantValue(DenialServices.f31b389cde6b4ae798d3692e0285d59b.geu(DenialServices.a66b6db4dd8548ada419f048f54c5a31.mpy(fct)))));
                // A value from 1 to 12 becomes a month condition, and any higher value becomes a
                // quarter condition on value − 12. For example, 14 gives quarter 2 and 7 gives
                // month 7. Values below 1 still take the month branch.
                if (DenialServices.c70c6972f6b24f72aec0739d400d33d0.gkj(DenialServices.blf.mpw(fct)) < 13)
                {
                    DenialServices.yl.fzp(itemPlanModCodition, DenialServices.e1578db9b2b24aa89abf31e93799da14.prz(ITEM_PLAN_MODIFICATION.sichPlanMonth, new ConstantValue(DenialServices.c70c6972f6b24f72aec0739d400d33d0.gkj(DenialServices.blf.mpw(fct)))));
                }
                else
                {
                    DenialServices.yl.fzp(itemPlanModCodition, DenialServices.e1578db9b2b24aa89abf31e93799da14.prz(ITEM_PLAN_MODIFICATION.sichPlanQuarter, new ConstantValue(DenialServices.c70c6972f6b24f72aec0739d400d33d0.gkj(DenialServices.blf.mpw(fct)) - 12)));
                }
                // Keeps only registry entries whose read value equals 1. Where is deferred, so the
                // filter runs again on each pass of the inner loop below.
                var planSections = ((ProcessInfoRegistryBase<string, PLAN_SECTION>)e5f36c41e87741eba9a36789c574845c.jm.dra).__n4f6abb972a81830b24c94075().Where(x => DenialServices.c70c6972f6b24f72aec0739d400d33d0.gkj(DenialServices.bkv.fedf74b6c15a44468b8ba1c040495f27(x)) == 1);
                foreach (var pos in planCols.OfType<PlanPosition>())
                {
                    // Built inside the loop, once per position, from the shared period filter and
                    // plansFact. The position's own Or group is then added to it.
                    FilterGroup buffer = DenialServices.cjg.cc5f82e847894261a8418c8df6e91627(itemPlanModCodition, plansFact);
                    // An Or group with one equality for each kept registry entry. Each compares a
                    // three-step field path ending in CLASSIFICATION_SETTING.siaFieldName with the
                    // position's own value.
                    FilterGroup bufferMekCondition = new FilterGroup(a51a7808c65f469b9f727823b5d1f891.__n0932fdb77f08979c1022def7.Or);
                    foreach (var planSec in planSections)
                    {
                        var rls = DenialServices.bkw.mou(DenialServices.ayt.c3c3e31a8f3c4077ada5b987e33c2bfc(DenialServices.de608b21c8784aa58442f9034f33f15f.cbc43b33b0ff44bb802e12031ec66e73(planSec)));
                        DenialServices.yl.fzp(bufferMekCondition, DenialServices.e1578db9b2b24aa89abf31e93799da14.prz(new FieldSelectorFactory.FieldList(new FieldRef[]
                        {
                            new d87e98f771d94cbaaff0879e8fb94114.__nc93df9a5c02391f9b8c3e1f6(DenialServices.yz.a36ca5fb833a45a7be852f16ef2dc383(DenialServices.b3cce02b648b4006aea9bd708d7b2854.a6f9bfca09f64d29b7ec0b43873d65c8(planSec))),
                            new d87e98f771d94cbaaff0879e8fb94114.__nc93df9a5c02391f9b8c3e1f6(rls.LinkName),
                            CLASSIFICATION_SETTING.siaFieldName
                        }), new ConstantValue(DenialServices.fa56a84a8f6e410383ab1cc9e73d70b4.ccbcccc51b40493c8c2bd2e5e3069733(pos))));
                    }
                    DenialServices.yl.fzp(buffer, bufferMekCondition);
                    // First of five queries per position, each appended to planIndex right after
                    // its index property is read. The order is PlanPeriod, FactPeriod, MekPeriod,
                    // PlanCutPeriod, AcceptedPeriod.
                    var plan_mod = new f2b1bf2bafb4403ca7afb4ef73e8c8d8.d9624eb4255e4e1ab4ded64d3294e2bc("IES.ITEM_PLAN_MODIFICATION", buffer);
                    plan_mod.__nf03be4dc1bf0c2e4e2d67231 = new f56bcec4b27f4cd38b0c6d7dc762e4bc.__n72fda721d36be0aba382aa04(ITEM_PLAN_MODIFICATION.siaValue);
                    pos.PlanPeriodIndex = DenialServices.aix.imk(planIndex);
                    DenialServices.a3595c880bc14024b0e45e404d19577c.f37f0723c57f472a898772d71f97ba59(planIndex, DenialServices.cje.psk(this, plan_mod));
                    // Same filter as plan_mod but over IES.SCHET_ITEM_FAKT. This one and the next
                    // three all select SCHET_ITEM_FAKT.siaValue through the same wrapper node.
                    var schet_fct = new f2b1bf2bafb4403ca7afb4ef73e8c8d8.d9624eb4255e4e1ab4ded64d3294e2bc("IES.SCHET_ITEM_FAKT", buffer);
                    schet_fct.__nf03be4dc1bf0c2e4e2d67231 = new f56bcec4b27f4cd38b0c6d7dc762e4bc.__n72fda721d36be0aba382aa04(SCHET_ITEM_FAKT.siaValue);
                    pos.FactPeriodIndex = DenialServices.aix.imk(planIndex);
                    DenialServices.a3595c880bc14024b0e45e404d19577c.f37f0723c57f472a898772d71f97ba59(planIndex, DenialServices.cje.psk(this, schet_fct));
                    // The Mek query joins buffer with siaIsMek equal to true by calling psq. The
                    // two cut queries below use siaIsMek equal to false instead.
                    var mek_Mod_condition = DenialServices.e1578db9b2b24aa89abf31e93799da14.prz(new d87e98f771d94cbaaff0879e8fb94114.__nc93df9a5c02391f9b8c3e1f6(SCHET_ITEM_FAKT.siaIsMek), new ConstantValue(true));
                    var schet_mek_Mod = new f2b1bf2bafb4403ca7afb4ef73e8c8d8.d9624eb4255e4e1ab4ded64d3294e2bc("IES.SCHET_ITEM_FAKT", DenialServices.bf63a909474d49cc9f0a811b226db5db.psq(buffer, mek_Mod_condition));
                    schet_mek_Mod.__nf03be4dc1bf0c2e4e2d67231 = new f56bcec4b27f4cd38b0c6d7dc762e4bc.__n72fda721d36be0aba382aa04(SCHET_ITEM_FAKT.siaValue);
                    pos.MekPeriodIndex = DenialServices.aix.imk(planIndex);
                    DenialServices.a3595c880bc14024b0e45e404d19577c.f37f0723c57f472a898772d71f97ba59(planIndex, DenialServices.cje.psk(this, schet_mek_Mod));
                    // The cast on null selects the ConstantValue constructor overload that takes a
                    // ConstantValue. This condition matches the next one except that it compares
                    // silPlanCutItem to null with psa, where the next uses prz.
                    var cut_condition = DenialServices.cjh.pss(DenialServices.e1578db9b2b24aa89abf31e93799da14.prz(new d87e98f771d94cbaaff0879e8fb94114.__nc93df9a5c02391f9b8c3e1f6(SCHET_ITEM_FAKT.siaIsMek), new ConstantValue(false)), DenialServices.e1578db9b2b24aa89abf31e93799da14.psa(new d87e98f771d94cbaaff0879e8fb94114.__nc93df9a5c02391f9b8c3e1f6(SCHET_ITEM_FAKT.silPlanCutItem), new ConstantValue((ConstantValue)null)));
                    var schet_plan_cut = new f2b1bf2bafb4403ca7afb4ef73e8c8d8.d9624eb4255e4e1ab4ded64d3294e2bc("IES.SCHET_ITEM_FAKT", DenialServices.cjg.cc5f82e847894261a8418c8df6e91627(buffer, cut_condition));
                    schet_plan_cut.__nf03be4dc1bf0c2e4e2d67231 = new f56bcec4b27f4cd38b0c6d7dc762e4bc.__n72fda721d36be0aba382aa04(SCHET_ITEM_FAKT.siaValue);
                    pos.PlanCutPeriodIndex = DenialServices.aix.imk(planIndex);
                    DenialServices.a3595c880bc14024b0e45e404d19577c.f37f0723c57f472a898772d71f97ba59(planIndex, DenialServices.cje.psk(this, schet_plan_cut));
                    var m_cut_condition = DenialServices.cjh.pss(DenialServices.e1578db9b2b24aa89abf31e93799da14.prz(new d87e98f771d94cbaaff0879e8fb94114.__nc93df9a5c02391f9b8c3e1f6(SCHET_ITEM_FAKT.siaIsMek), new ConstantValue(false)), DenialServices.e1578db9b2b24aa89abf31e93799da14.prz(new d87e98f771d94cbaaff0879e8fb94114.__nc93df9a5c02391f9b8c3e1f6(SCHET_ITEM_FAKT.silPlanCutItem), new ConstantValue((ConstantValue)null)));
                    var schet_m_plan_cut = new f2b1bf2bafb4403ca7afb4ef73e8c8d8.d9624eb4255e4e1ab4ded64d3294e2bc("IES.SCHET_ITEM_FAKT", DenialServices.cjg.cc5f82e847894261a8418c8df6e91627(buffer, m_cut_condition));
                    schet_m_plan_cut.__nf03be4dc1bf0c2e4e2d67231 = new f56bcec4b27f4cd38b0c6d7dc762e4bc.__n72fda721d36be0aba382aa04(SCHET_ITEM_FAKT.siaValue);
                    pos.AcceptedPeriodIndex = DenialServices.aix.imk(planIndex);
                    DenialServices.a3595c880bc14024b0e45e404d19577c.f37f0723c57f472a898772d71f97ba59(planIndex, DenialServices.cje.psk(this, schet_m_plan_cut));
                }

                // planCols and factCols keep the order in which descriptors were added: sections
                // in field order, then positions.
                PlanFactList result = new PlanFactList();
                DenialServices.a9297da2209243cc860a1456acf35a6f.psv(result, planCols);
                DenialServices.a9297da2209243cc860a1456acf35a6f.psw(result, factCols);

                // persist is the same object as result, not a copy, so the rows added below land
                // in result.
                PlanFactList persist = result;
                // Final query over IES.PLAN_CLASSIFICATION with the shown filter property set to
                // null. It selects through planIndex, and through factIndex in group-by mode, or
                // null otherwise.
                var wrtr1 = new f2b1bf2bafb4403ca7afb4ef73e8c8d8.d9624eb4255e4e1ab4ded64d3294e2bc();
                DenialServices.zy.glz(wrtr1, "IES.PLAN_CLASSIFICATION");
                ((QueryWithFilter)wrtr1).__n6e267d848e55b8c2f0872231 = null;
                wrtr1.__nf03be4dc1bf0c2e4e2d67231 = planIndex;
                wrtr1.__n59d8037ead6f2df1995ef7b6 = factIndex;
                persist.AddRange(DenialServices.b7c3f50febe74cb9987f969768d7cfb0.ac6ec63b44ee4faaa52175f4a9ff1c24(wrtr1));

                // Hands the output, the process and the filled list, with its columns and rows, to
                // the shown service call.
                DenialServices.ca62d9a01f1e4676b2e50a21cf39e734.cea5fcc637364064ba386d960c559e97(output, process, persist);
            }
        }
    }
}
