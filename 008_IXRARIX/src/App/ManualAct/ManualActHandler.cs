/*
 * Builds, validates and runs the AcceptByHand, UnAcceptByHand, ChangeReasonByHand and
 * AddReasonByHand actions for SCHET_ACT_ITEM, SCHET_SLUCH and SCHET_SLUCH_ACCOMPLISHED objects
 * held by a process. BuildActions lists the action and type names. ValidateAction refuses some
 * UnAcceptByHand and AcceptByHand requests at the default stage, then hands on to amj.jfj.
 * ExecuteAction resolves the act item, SCHET_SLUCH, SCHET_SLUCH_ACCOMPLISHED and SCHET from the
 * process object and branches on the action name. It registers its changes on a separate
 * BLANK_PROCESS saveProcess, which acj.gxl receives once at the end of the try block. The Guid of
 * the SCHET goes to one cc.ik.dlh member before that work and to another in finally.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace App.ManualAct{
/// <summary>
/// The three overrides share the action names only as plain string literals. A name added in
/// BuildActions has no effect unless ExecuteAction and ValidateAction test for the same literal. A
/// name that matches none of ExecuteAction's four branches falls through them and still reaches the
/// gxl call and the output step.
/// </summary>
internal class ManualActHandler : ProcessHandlerBase {
/// <summary>
/// Returns the list from DenialServices.CommandFactory.itx with twelve entries appended. Each of
/// the four by-hand action names is paired with each of the type names IES.SCHET_ACT_ITEM,
/// IES.SCHET_SLUCH and IES.SCHET_SLUCH_ACCOMPLISHED. These are the same three types ExecuteAction
/// can resolve from the process.
/// </summary>
public override List<__n7c282a18c753941a379dfba6.__nf039d1e07dacf9f89e161697> BuildActions() 
{
// The Add calls below go onto the list object that itx returned; no new list is made here, so the
// caller receives that same object with the extra entries.
List<__n7c282a18c753941a379dfba6.__nf039d1e07dacf9f89e161697> actions = DenialServices.CommandFactory.itx(this);
// The four action names for IES.SCHET_ACT_ITEM. The next two blocks repeat them in the same order
// for IES.SCHET_SLUCH and IES.SCHET_SLUCH_ACCOMPLISHED, so 3 × 4 = 12 entries follow the base
// ones.
actions.Add(new __n7c282a18c753941a379dfba6.__nf039d1e07dacf9f89e161697("AcceptByHand","IES.SCHET_ACT_ITEM"));
actions.Add(new __n7c282a18c753941a379dfba6.__nf039d1e07dacf9f89e161697("UnAcceptByHand","IES.SCHET_ACT_ITEM"));
actions.Add(new __n7c282a18c753941a379dfba6.__nf039d1e07dacf9f89e161697("ChangeReasonByHand","IES.SCHET_ACT_ITEM"));
actions.Add(new __n7c282a18c753941a379dfba6.__nf039d1e07dacf9f89e161697("AddReasonByHand","IES.SCHET_ACT_ITEM"));

// Same four names for IES.SCHET_SLUCH, which ExecuteAction tests second, after the act item cast
// fails.
actions.Add(new __n7c282a18c753941a379dfba6.__nf039d1e07dacf9f89e161697("AcceptByHand","IES.SCHET_SLUCH"));
actions.Add(new __n7c282a18c753941a379dfba6.__nf039d1e07dacf9f89e161697("UnAcceptByHand","IES.SCHET_SLUCH"));
actions.Add(new __n7c282a18c753941a379dfba6.__nf039d1e07dacf9f89e161697("ChangeReasonByHand","IES.SCHET_SLUCH"));
actions.Add(new __n7c282a18c753941a379dfba6.__nf039d1e07dacf9f89e161697("AddReasonByHand","IES.SCHET_SLUCH"));

// Same four names for IES.SCHET_SLUCH_ACCOMPLISHED. For this type ExecuteAction also reads a
// SCHET_SLUCH collection and an act item from the process under the type names IES.SCHET_SLUCH and
// IES.SCHET_ACT_ITEM.
actions.Add(new __n7c282a18c753941a379dfba6.__nf039d1e07dacf9f89e161697("AcceptByHand","IES.SCHET_SLUCH_ACCOMPLISHED"));
actions.Add(new __n7c282a18c753941a379dfba6.__nf039d1e07dacf9f89e161697("UnAcceptByHand","IES.SCHET_SLUCH_ACCOMPLISHED"));
actions.Add(new __n7c282a18c753941a379dfba6.__nf039d1e07dacf9f89e161697("ChangeReasonByHand","IES.SCHET_SLUCH_ACCOMPLISHED"));
actions.Add(new __n7c282a18c753941a379dfba6.__nf039d1e07dacf9f89e161697("AddReasonByHand","IES.SCHET_SLUCH_ACCOMPLISHED"));


return actions;

}


/// <summary>
/// Resolves schet, actItem, sluch and accomplished, then runs the branch chosen by four action-name
/// checks inside try/finally. Branches load objects, set values through DenialServices calls and
/// register objects on saveProcess through akl.ivn, wrapped by f610e7a990bd45d4be05e9312eb8de7f.
/// New objects, such as those from akn.ivs and aby.gvw, go through ivh. Loaded objects go through
/// ff46c9173e5c4e42a8e2dc5adad6267f. The by-hand record of the opposite action, replaced errors and
/// the linked MTR records go through ivg.
/// </summary>
public override void ExecuteAction(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
{

                    // schet, actItem and accomplished can stay unassigned here because each of the
                    // three resolution branches assigns all three or throws, which satisfies C#
                    // definite assignment. sluch and selectedSluchs start as null because the
                    // SCHET_SLUCH_ACCOMPLISHED branch does not set sluch, and only that branch
                    // sets selectedSluchs.
                    IXRARIX.Entities.SCHET schet;
                    IXRARIX.Entities.SCHET_ACT_ITEM actItem;
                    IXRARIX.Entities.SCHET_SLUCH sluch = null;
                    EntityCollection selectedSluchs = null;
                    IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED accomplished;

                    // Collects the objects this call registers through akl.ivn; the incoming
                    // process is not used for that. It is also passed to the f9ea and c49f calls
                    // of the MTR_SCHET_LPU accept step, and acj.gxl receives it at the end of the
                    // try block.
                    RaldaVia.Common.Process saveProcess =
                        new RaldaVia.Common.Process("BLANK_PROCESS");

                    // The three ake calls receive saveProcess with true before anything is
                    // registered on it. They sit outside the try, so the finally call is not made
                    // if one of them throws.
                    DenialServices.ake.iue(saveProcess, true);
                    DenialServices.ake.f8930a05eb2d43e48867b432605a36a3(saveProcess, true);
                    DenialServices.ake.iuf(saveProcess, true);

                    // The process object is fetched through akf.b4ea05b7d24a48a8bf32dbb5b1aa494d
                    // and tested with as-casts in the order SCHET_ACT_ITEM, SCHET_SLUCH,
                    // SCHET_SLUCH_ACCOMPLISHED. The first non-null cast decides the branch. The
                    // fetch is repeated for each test and once more for the output at the end.
                    IXRARIX.Entities.SCHET_ACT_ITEM processActItem 
                        = DenialServices.akf.b4ea05b7d24a48a8bf32dbb5b1aa494d(process) as IXRARIX.Entities.SCHET_ACT_ITEM;
                    if (processActItem!=null)
                    {
                        // Each resolution branch follows one pattern: afb.hrf with fresh
                        // LookupArguments, then field paths passed to yn.fzw, then afc.hri with
                        // false. The paths name the same links that the assignments after hri
                        // follow.
                        DenialServices.afb.hrf(processActItem, new LookupFactory.LookupArguments());
                        DenialServices.yn.fzw(DenialServices.akg.iuj(processActItem), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET_ACT_ITEM.sipSchetSluchAccomplished));
                        // This path runs act item → SCHET_SLUCH → SCHET_ZAP → SCHET, the chain the
                        // schet assignment below steps along through akh.iul, abm.gsv and grl.
                        DenialServices.yn.fzw(DenialServices.akg.iuj(processActItem), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ACT_ITEM.sipSchetSluch, IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet}));
                        DenialServices.afc.hri(processActItem, false);

                        // On this path actItem is the process object itself and is therefore never
                        // null, so UnAcceptByHand takes its single-item route and never enters the
                        // per-SCHET_SLUCH loop.
                        actItem = processActItem;
                        sluch = DenialServices.akh.iul(processActItem);
                        accomplished = DenialServices.d07d1f0dc1364bb79a2c27707ebb18c9.iun(processActItem);
                        schet = DenialServices.ecd223d40fd94e8996495d0581432041.grl(DenialServices.abm.gsv(DenialServices.akh.iul(processActItem)));
                    }
                    else
                    {
                        // Second candidate: a SCHET_SLUCH. Its act item comes from
                        // aki.b6100cf469f74e948cacdc241aa0ea5a and may be null, so actItem can be
                        // null on this path. Every later use of actItem is behind a null check or
                        // a throw.
                        IXRARIX.Entities.SCHET_SLUCH processSluch = DenialServices.akf.b4ea05b7d24a48a8bf32dbb5b1aa494d(process) as IXRARIX.Entities.SCHET_SLUCH;
                        if (processSluch!=null)
                        {
                            DenialServices.afb.hrf(processSluch, new LookupFactory.LookupArguments());
                            DenialServices.yn.fzw(DenialServices.akg.iuj(processSluch), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET_SLUCH.sipSchetSluchAccomplished));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(processSluch), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet}));
                            // silSchetActItem is loaded because actItem is derived from the
                            // SCHET_SLUCH rather than taken from the process.
                            DenialServices.yn.fzw(DenialServices.akg.iuj(processSluch), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET_SLUCH.silSchetActItem));
                            DenialServices.afc.hri(processSluch, false);

                            actItem = DenialServices.aki.b6100cf469f74e948cacdc241aa0ea5a(processSluch);
                            sluch = processSluch;
                            accomplished = DenialServices.ef77b8bbdf8f4c94907a73ec8916e0a8.ad6e5feb34ed4b4789f378a8fbd76eeb(processSluch);
                            schet = DenialServices.ecd223d40fd94e8996495d0581432041.grl(DenialServices.abm.gsv(processSluch));
                        }
                        else
                        {
                            // Third candidate: a SCHET_SLUCH_ACCOMPLISHED. Its act item and its
                            // SCHET_SLUCH selection are not derived from it; they are read from
                            // the process by type name through akj.iut. The explicit casts let
                            // null through, and sluch stays null on this path.
                            IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED processAccomplished = DenialServices.akf.b4ea05b7d24a48a8bf32dbb5b1aa494d(process) as IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED;
                            if (processAccomplished!=null)
                            {
                                EntityCollection chosenSluchs = (EntityCollection)DenialServices.akj.iut(process,"IES.SCHET_SLUCH");
                                IXRARIX.Entities.SCHET_ACT_ITEM chosenActItem = (IXRARIX.Entities.SCHET_ACT_ITEM)DenialServices.akj.iut(process,"IES.SCHET_ACT_ITEM");

                                DenialServices.afb.hrf(processAccomplished, new LookupFactory.LookupArguments());
                                DenialServices.yn.fzw(DenialServices.akg.iuj(processAccomplished), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet}));
                                DenialServices.afc.hri(processAccomplished, false);

                                // selectedSluchs is set only here. In UnAcceptByHand a null
                                // selectedSluchs means the loop over SCHET_SLUCH items of
                                // accomplished is not filtered.
                                selectedSluchs = chosenSluchs;
                                actItem = chosenActItem;
                                accomplished = processAccomplished;
                                // schet is reached through abb.grj of the SCHET_SLUCH_ACCOMPLISHED
                                // and then grl, matching the sipSchetZap → sipSchet path loaded
                                // above.
                                schet = DenialServices.ecd223d40fd94e8996495d0581432041.grl(DenialServices.abb.grj(processAccomplished));
                            }
                            else
                            {
                                // Any other object type ends the call here, before the try. The
                                // finally call therefore does not run, and nothing reaches
                                // saveProcess or gxl.
                                throw new NotSupportedException();
                            }
                        }
                    }


                    try
                    {
                        // Passes the Guid of schet, read through ef2d073c5e9a4fc0a9a503468892afac,
                        // to a cc.ik.dlh member. The finally block passes the same expression to a
                        // second member. The two calls stay paired whether the branch completes or
                        // throws, including when this first call throws. schet is not reassigned
                        // in between, so both calls see the same value.
                        cc.ik.dlh.__n7b3fd2d596f316cb16492292((System.Guid)DenialServices.f067f72a659f41fd93b06141d5a23910.ef2d073c5e9a4fc0a9a503468892afac(schet));

                        //  Отказ
                        if (DenialServices.a5073ae143c44778828b3f679a14081c.fe87bb444be84ddc854524b55e429e4d(
                            DenialServices.c76a0399e13c46e7af1ff8c40bd528b4.a85fd26335e643ad8f6d4ad9a678e280(process),
                            "UnAcceptByHand" 
                            ))
                        {
                            // UnAcceptByHand: schet is loaded with SUMMAP, SANK_MEK and its act's
                            // TotalCost and PayOut, then read through
                            // f14992b96563406c908a1277beabf03d.ikn rather than afc.hri.
                            DenialServices.afb.hrf(schet, new LookupFactory.LookupArguments());
                            DenialServices.yn.fzw(DenialServices.akg.iuj(schet), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET.siaSUMMAP));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(schet), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET.siaSANK_MEK));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(schet), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET.silSchetAct, IXRARIX.Entities.SCHET_ACT.siaTotalCost}));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(schet), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET.silSchetAct, IXRARIX.Entities.SCHET_ACT.siaPayOut}));
                            DenialServices.f14992b96563406c908a1277beabf03d.ikn(schet);

                            // The act item's accepted- and unaccepted-by-hand links are loaded
                            // only when actItem is set. With a null actItem, the per-SCHET_SLUCH
                            // loop further down finds or builds act items instead.
                            if(actItem!=null)
                            {
                                DenialServices.afb.hrf(actItem, new LookupFactory.LookupArguments());
                                DenialServices.yn.fzw(DenialServices.akg.iuj(actItem), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET_ACT_ITEM.silItemAcceptedByHand));
                                DenialServices.yn.fzw(DenialServices.akg.iuj(actItem), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET_ACT_ITEM.silItemUnacceptedByHand));
                                DenialServices.f14992b96563406c908a1277beabf03d.ikn(actItem);
                            }

                            // accomplished is loaded with its IDCASE, its sums and sanctions, its
                            // act items with their by-hand links, and its SCHET_SLUCH list with
                            // SL_ID, sums and further links. The loops below walk
                            // b470ba69b1564182967c82dff0df777f of it.
                            DenialServices.afb.hrf(accomplished, new LookupFactory.LookupArguments());
                            DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaIDCASE));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaSUMV));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaSUMP));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEK));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEE));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaSANK_EKMP));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sipSchetZap));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, IXRARIX.Entities.SCHET_ACT_ITEM.siaIsAddToAct}));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, IXRARIX.Entities.SCHET_ACT_ITEM.silItemUnacceptedByHand}));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, IXRARIX.Entities.SCHET_ACT_ITEM.silItemAcceptedByHand}));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.siaSL_ID}));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.siaSUMV}));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.siaSUMP}));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.siaSANK_MEK}));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetActItem, IXRARIX.Entities.SCHET_ACT_ITEM.silItemAcceptedByHand}));
                            // These two MTR_SCHET_SLUCH paths go through the IES.MTR_SCHET_SLUCH
                            // type segment. They precede the MTR_SCHET_IN and MTR_SCHET_CORRECT
                            // loops, which read ale.b83c97afced74c73808e60f5cb48d3b2 and ale.iyi
                            // of each SCHET_SLUCH.
                            DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new __ne4b509182bf1269033716a3e.__n959b58d709ee9a30ab2ec359("IES.MTR_SCHET_SLUCH"), IXRARIX.Entities.MTR_SCHET_SLUCH.silSchetResultsSluchMain}));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new __ne4b509182bf1269033716a3e.__n959b58d709ee9a30ab2ec359("IES.MTR_SCHET_SLUCH"), IXRARIX.Entities.MTR_SCHET_SLUCH.silSchetResults}));

                            // The OMS_SCHET_SLUCH → sipMtrSchetSluch path is added only under the
                            // same MTR_SCHET_LPU test that guards the linked-MTR loop further
                            // down, where alg.iym of each OMS_SCHET_SLUCH is read.
                            if (schet is IXRARIX.Entities.MTR_SCHET_LPU)
                            {
                                DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new __ne4b509182bf1269033716a3e.__n959b58d709ee9a30ab2ec359("IES.OMS_SCHET_SLUCH"), IXRARIX.Entities.OMS_SCHET_SLUCH.sipMtrSchetSluch}));
                            }

                            DenialServices.f14992b96563406c908a1277beabf03d.ikn(accomplished);

                            // act is read from schet before the branch split and may be null. The
                            // null-actItem route creates one in that case, and the act sum updates
                            // at the end of this branch use this local.
                            IXRARIX.Entities.SCHET_ACT act = DenialServices.d0ea4feacf4842618a97c8cedb780416.iuy(schet);

                            if(actItem!=null)
                            {
                                // true is passed to iaa for akk of the act item here and for each
                                // act item in the SCHET_SLUCH loop, while AcceptByHand passes
                                // false. ValidateAction tests afr of the same akk value. It
                                // rejects UnAcceptByHand when afr holds and AcceptByHand when it
                                // fails.
                                DenialServices.fd666e837a5d456db556230b83273651.iaa(DenialServices.akk.da07109c977740c08fbe373498e2804f(actItem), true);
                                DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ff46c9173e5c4e42a8e2dc5adad6267f(actItem));
                                // An existing ITEM_ACCEPTED_BY_HAND record from ivp goes through
                                // ivg. AcceptByHand does the opposite: it sends the item's
                                // ITEM_UNACCEPTED_BY_HAND record through ivg.
                                if(DenialServices.b6fff9b44223401ca75e5818c523e0d9.ivp(actItem)!=null)
                                {
                                    DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivg(DenialServices.b6fff9b44223401ca75e5818c523e0d9.ivp(actItem)));
                                }

                                // The ITEM_UNACCEPTED_BY_HAND record is reused when akm returns
                                // one. Otherwise it is created with akn.ivs in the act item's
                                // context (the c0b434fb0cc74b56885d7cedd40a0be0 member of its
                                // EntityItem) and attached through ivu. A new record is registered
                                // with ivh and an existing one with
                                // ff46c9173e5c4e42a8e2dc5adad6267f.
                                if(DenialServices.akm.cad39d41fb704c09b3abbce0c7a34a59(actItem)==null)
                                {
                                    DenialServices.dc199ffbbada42bcb61d0a413c0d28f6.ivu(
                                        actItem,
                                        (IXRARIX.Entities.ITEM_UNACCEPTED_BY_HAND)DenialServices.akn.ivs(((ContextHolder.EntityItem)actItem).c0b434fb0cc74b56885d7cedd40a0be0,"IES.ITEM_UNACCEPTED_BY_HAND",true)
                                    );
                                    DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivh(DenialServices.akm.cad39d41fb704c09b3abbce0c7a34a59(actItem)));
                                }
                                else
                                {
                                    DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ff46c9173e5c4e42a8e2dc5adad6267f(DenialServices.akm.cad39d41fb704c09b3abbce0c7a34a59(actItem)));
                                }

                                // The same three-call pattern, one call taking
                                // rx.f0bac6d6e3fe4b6ab92386a0c688d8ec, one taking akp.ivx and one
                                // taking akq.iwa, is applied to every by-hand record in this file,
                                // new or reused.
                                DenialServices.yk.fzn(DenialServices.ako.e2d59af8faf84f9f8d192a47cbc596c7(DenialServices.akm.cad39d41fb704c09b3abbce0c7a34a59(actItem)), DenialServices.rx.f0bac6d6e3fe4b6ab92386a0c688d8ec());
                                DenialServices.a16e06063f8f40478da831be6f24db63.ee333d353e384e3ead21c1191b4b35ec(DenialServices.akm.cad39d41fb704c09b3abbce0c7a34a59(actItem), DenialServices.akp.ivx());
                                DenialServices.akr.iwc(DenialServices.akm.cad39d41fb704c09b3abbce0c7a34a59(actItem), DenialServices.akq.iwa());

                                // The act item is registered through
                                // ff46c9173e5c4e42a8e2dc5adad6267f both before and after its
                                // unaccepted-by-hand record is attached.
                                DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ff46c9173e5c4e42a8e2dc5adad6267f(actItem));
                            }
                            else
                            {
                                // No single act item: the EXPERTISE_ERROR comes from akj.iut on
                                // fff41eafd86d430f9084636121b71bfd.d4b3111ef7974df2b7160b600546611f
                                // of the process. ChangeReasonByHand and AddReasonByHand read it
                                // from the process directly. A null value here only skips the
                                // ACT_ITEM_ERROR step.
                                IXRARIX.Entities.EXPERTISE_ERROR expertiseError = (IXRARIX.Entities.EXPERTISE_ERROR)DenialServices.akj.iut(DenialServices.fff41eafd86d430f9084636121b71bfd.d4b3111ef7974df2b7160b600546611f(process), "IES.EXPERTISE_ERROR");

                                // With no act on schet, a SCHET_ACT is created in the context of
                                // accomplished and given decimal.Zero for both its iwg and iwh
                                // amounts. It also gets a value built by fht from the "{0}-{1}"
                                // pattern with e4fa of schet and the type name. It is tied to
                                // schet through iws and registered with ivh, so the act sum
                                // updates at the end of the branch have an object to work on.
                                if (act == null)
                                {
                                    act = (IXRARIX.Entities.SCHET_ACT)DenialServices.akn.ivs(((ContextHolder.EntityItem)accomplished).c0b434fb0cc74b56885d7cedd40a0be0, "IES.SCHET_ACT", true);
                                    DenialServices.akt.iwj(DenialServices.aks.iwg(act), decimal.Zero);
                                    DenialServices.b81babca9eb54a579ad9cbe6ae7cc483.f1f464c1685642108fd495e7d2fcbd52(
                                        DenialServices.aku.c9d9a43b7c50444b9e60f3f24bf310ca(act),
                                        DenialServices.akv.ffa188ac3e2241d6b590c7f6b9508f72("IES.SCHET_ACT", DenialServices.ace06a7f6fbd40f1ba03c377451a54b7.fht("{0}-{1}", (object)DenialServices.b6eebdcd215e42b8b4a5ae224390164d.e4fa79fa6f9d4dd49ecb92e8a7137f48(schet), "IES.SCHET_ACT")));
                                    DenialServices.akt.iwj(DenialServices.aks.iwh(act), decimal.Zero);
                                    DenialServices.fb9b392513954564aaba179464a81a70.iws(act, schet);
                                    DenialServices.yk.fzn(DenialServices.akw.iwu(act), DenialServices.rx.f0bac6d6e3fe4b6ab92386a0c688d8ec());
                                    DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivh(act));
                                }

                                // Walks every SCHET_SLUCH of accomplished. When selectedSluchs is
                                // set (SCHET_SLUCH_ACCOMPLISHED path), only items that pass
                                // akx.ixh against it are processed; with null, all of them are.
                                foreach(IXRARIX.Entities.SCHET_SLUCH sluchItem in DenialServices.b85fc2a956f247aea193738bf23f9378.b470ba69b1564182967c82dff0df777f(accomplished))
                                {
                                    if(selectedSluchs==null || DenialServices.akx.ixh(selectedSluchs, sluchItem))
                                    {
                                        IXRARIX.Entities.SCHET_ACT_ITEM sluchActItem;
                                        // A SCHET_SLUCH without an act item gets a new
                                        // SCHET_ACT_ITEM in its own context. The new item is
                                        // flagged with true through iaa and linked to act, to
                                        // accomplished and to the SCHET_SLUCH, each passed through
                                        // aky.c27d315c2d5e466fbc584f0411659206, then registered
                                        // with ivh.
                                        if(DenialServices.aki.b6100cf469f74e948cacdc241aa0ea5a(sluchItem)==null)
                                        {
                                            sluchActItem = (IXRARIX.Entities.SCHET_ACT_ITEM)DenialServices.akn.ivs(((ContextHolder.EntityItem)sluchItem).c0b434fb0cc74b56885d7cedd40a0be0, "IES.SCHET_ACT_ITEM", true);
                                            DenialServices.fd666e837a5d456db556230b83273651.iaa(DenialServices.akk.da07109c977740c08fbe373498e2804f(sluchActItem), true);
                                            DenialServices.ce51d353e4d04868a89f104182cfe153.d444567d5a9c41dab799ada00e629720(sluchActItem, act);
                                            DenialServices.d2e7e9270b7b469baa81c78472636fb9.cefc1eff4bb24740a6ffd23e67eb8259(sluchActItem, (IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED)DenialServices.aky.c27d315c2d5e466fbc584f0411659206(accomplished));
                                            DenialServices.akz.ixq(sluchActItem, (IXRARIX.Entities.SCHET_SLUCH)DenialServices.aky.c27d315c2d5e466fbc584f0411659206(sluchItem));
                                            DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivh(sluchActItem));
                                        }
                                        else
                                        {
                                            // An existing act item is flagged the same way. Its
                                            // ITEM_ACCEPTED_BY_HAND record, if ivp returns one,
                                            // goes through ivg, and the item itself goes through
                                            // ff46c9173e5c4e42a8e2dc5adad6267f.
                                            sluchActItem = DenialServices.aki.b6100cf469f74e948cacdc241aa0ea5a(sluchItem);
                                            DenialServices.fd666e837a5d456db556230b83273651.iaa(DenialServices.akk.da07109c977740c08fbe373498e2804f(sluchActItem), true);
                                            if(DenialServices.b6fff9b44223401ca75e5818c523e0d9.ivp(sluchActItem)!=null)
                                            {
                                                DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivg(DenialServices.b6fff9b44223401ca75e5818c523e0d9.ivp(sluchActItem)));
                                            }
                                            DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ff46c9173e5c4e42a8e2dc5adad6267f(sluchActItem));
                                        }

                                        // Unlike the single-item route, a new
                                        // ITEM_UNACCEPTED_BY_HAND is created for every processed
                                        // SCHET_SLUCH without consulting akm first. It is linked
                                        // to the act item through ala.ixs and registered with ivh.
                                        IXRARIX.Entities.ITEM_UNACCEPTED_BY_HAND unaccepted = (IXRARIX.Entities.ITEM_UNACCEPTED_BY_HAND)DenialServices.akn.ivs(((ContextHolder.EntityItem)sluchActItem).c0b434fb0cc74b56885d7cedd40a0be0, "IES.ITEM_UNACCEPTED_BY_HAND", true);

                                        DenialServices.yk.fzn(DenialServices.ako.e2d59af8faf84f9f8d192a47cbc596c7(unaccepted), DenialServices.rx.f0bac6d6e3fe4b6ab92386a0c688d8ec());
                                        DenialServices.a16e06063f8f40478da831be6f24db63.ee333d353e384e3ead21c1191b4b35ec(unaccepted, DenialServices.akp.ivx());
                                        DenialServices.akr.iwc(unaccepted, DenialServices.akq.iwa());
                                        DenialServices.ala.ixs(unaccepted, (IXRARIX.Entities.SCHET_ACT_ITEM)DenialServices.aky.c27d315c2d5e466fbc584f0411659206(sluchActItem));
                                        DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivh(unaccepted));

                                        // Only on the SCHET_SLUCH path whose SCHET_SLUCH had no
                                        // act item is sluch non-null at this point; there
                                        // aa7648e5f20c45379250829ac696f947.ixu narrows the error
                                        // to matching items. On the SCHET_SLUCH_ACCOMPLISHED path
                                        // sluch is null, so an ACT_ITEM_ERROR from acc.gwm is
                                        // added for each processed item.
                                        if(expertiseError!=null)
                                        {
                                            // Если это отказ случая то писать ошибку акта нужно только для ошибок связанных со случаем
                                            if(sluch==null || DenialServices.aa7648e5f20c45379250829ac696f947.ixu(sluch, sluchItem))
                                            {
                                                IXRARIX.Entities.ACT_ITEM_ERROR itemError = (IXRARIX.Entities.ACT_ITEM_ERROR)DenialServices.acc.gwm(DenialServices.alb.ixw(sluchActItem));
                                                DenialServices.alc.ixy(itemError, (IXRARIX.Entities.EXPERTISE_ERROR)DenialServices.aky.c27d315c2d5e466fbc584f0411659206(expertiseError));
                                                DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivh(itemError));
                                            }
                                        }
                                    }
                                }
                            }

                            // Tests ald.iyd of schet with the same fe87 check used for the action
                            // names, first against "IES.MTR_SCHET_IN" and then
                            // "IES.MTR_SCHET_CORRECT". At most one of the two loops runs.
                            if (DenialServices.a5073ae143c44778828b3f679a14081c.fe87bb444be84ddc854524b55e429e4d(DenialServices.ald.iyd(schet), "IES.MTR_SCHET_IN"))
                            {
                                // The typed foreach makes C# cast every SCHET_SLUCH of
                                // accomplished to MTR_SCHET_SLUCH, so an element of another type
                                // throws InvalidCastException. The result object from
                                // ale.b83c97afced74c73808e60f5cb48d3b2 is passed to alf.d1d6 with
                                // null as its second argument; AcceptByHand passes the
                                // MTR_SCHET_SLUCH in that place.
                                foreach(IXRARIX.Entities.MTR_SCHET_SLUCH mtrSluch in DenialServices.b85fc2a956f247aea193738bf23f9378.b470ba69b1564182967c82dff0df777f(accomplished))
                                {
                                    IXRARIX.Entities.SCHET_RESULTS results = (IXRARIX.Entities.SCHET_RESULTS)DenialServices.aky.c27d315c2d5e466fbc584f0411659206(DenialServices.ale.b83c97afced74c73808e60f5cb48d3b2(mtrSluch));
                                    DenialServices.alf.d1d6ec7f62e24a6db898541ae165e706(results, null);
                                    DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ff46c9173e5c4e42a8e2dc5adad6267f(results));
                                }
                            }
                            else if (DenialServices.a5073ae143c44778828b3f679a14081c.fe87bb444be84ddc854524b55e429e4d(DenialServices.ald.iyd(schet), "IES.MTR_SCHET_CORRECT"))
                            {
                                foreach(IXRARIX.Entities.MTR_SCHET_SLUCH mtrSluch in DenialServices.b85fc2a956f247aea193738bf23f9378.b470ba69b1564182967c82dff0df777f(accomplished))
                                {
                                    // Only SCHET_SLUCH items whose ale.iyi is non-null are
                                    // touched. Their result goes to alf.d1d6 with null and is
                                    // registered as a loaded object.
                                    if (DenialServices.ale.iyi(mtrSluch)!=null)
                                    {
                                        IXRARIX.Entities.SCHET_RESULTS results = (IXRARIX.Entities.SCHET_RESULTS)DenialServices.aky.c27d315c2d5e466fbc584f0411659206(DenialServices.ale.iyi(mtrSluch));
                                        DenialServices.alf.d1d6ec7f62e24a6db898541ae165e706(results, null);
                                        DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ff46c9173e5c4e42a8e2dc5adad6267f(results));
                                    }
                                }
                            }

                            // For an MTR_SCHET_LPU schet, each OMS_SCHET_SLUCH with a non-null
                            // alg.iym has its linked MTR_SCHET_SLUCH sent through ivg, along with
                            // that SCHET_SLUCH_ACCOMPLISHED, the zap and their child records. The
                            // MTR_SCHET_OUT above them is then either given new sums or sent
                            // through ivg as well.
                            if (schet is IXRARIX.Entities.MTR_SCHET_LPU)
                            {
                                foreach(IXRARIX.Entities.OMS_SCHET_SLUCH omsSluch in DenialServices.b85fc2a956f247aea193738bf23f9378.b470ba69b1564182967c82dff0df777f(accomplished))
                                {
                                    if(DenialServices.alg.iym(omsSluch)!=null)
                                    {
                                        IXRARIX.Entities.MTR_SCHET_SLUCH linkedMtrSluch = (IXRARIX.Entities.MTR_SCHET_SLUCH)DenialServices.aky.c27d315c2d5e466fbc584f0411659206(DenialServices.alg.iym(omsSluch));

                                        // linkedMtrSluch is loaded with its schet's sum and
                                        // sanction fields and SCHET_ZAP collection. Through its
                                        // SCHET_SLUCH_ACCOMPLISHED it also gets the USL, DS, SANK
                                        // and KsgKpg links of all SCHET_SLUCH items there, which
                                        // the inner loop walks.
                                        DenialServices.afb.hrf(linkedMtrSluch, new LookupFactory.LookupArguments());
                                        DenialServices.abj.e699fc972f694f0495599a20f5f3126d(DenialServices.akg.iuj(linkedMtrSluch), IXRARIX.Entities.SCHET_SLUCH.sipSchetZap);
                                        DenialServices.abj.e699fc972f694f0495599a20f5f3126d(DenialServices.akg.iuj(linkedMtrSluch), IXRARIX.Entities.SCHET_SLUCH.sipSchetSluchAccomplished);

                                        DenialServices.yn.fzw(DenialServices.akg.iuj(linkedMtrSluch), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet, IXRARIX.Entities.SCHET.siaSUMMAV}));
                                        DenialServices.yn.fzw(DenialServices.akg.iuj(linkedMtrSluch), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet, IXRARIX.Entities.SCHET.siaSUMMAP}));
                                        DenialServices.yn.fzw(DenialServices.akg.iuj(linkedMtrSluch), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet, IXRARIX.Entities.SCHET.siaSANK_MEK}));
                                        DenialServices.yn.fzw(DenialServices.akg.iuj(linkedMtrSluch), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet, IXRARIX.Entities.SCHET.siaSANK_MEE}));
                                        DenialServices.yn.fzw(DenialServices.akg.iuj(linkedMtrSluch), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet, IXRARIX.Entities.SCHET.siaSANK_EKMP}));
                                        DenialServices.yn.fzw(DenialServices.akg.iuj(linkedMtrSluch), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet, IXRARIX.Entities.SCHET.sicSchetZaps}));
                                        DenialServices.yn.fzw(DenialServices.akg.iuj(linkedMtrSluch), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH.sipSchetSluchAccomplished, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetUsls}));
                                        DenialServices.yn.fzw(DenialServices.akg.iuj(linkedMtrSluch), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH.sipSchetSluchAccomplished, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetSluchDss}));
                                        DenialServices.yn.fzw(DenialServices.akg.iuj(linkedMtrSluch), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH.sipSchetSluchAccomplished, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetSluchSanks}));
                                        DenialServices.yn.fzw(DenialServices.akg.iuj(linkedMtrSluch), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH.sipSchetSluchAccomplished, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silKsgKpg}));

                                        DenialServices.f14992b96563406c908a1277beabf03d.ikn(linkedMtrSluch);

                                        IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED mtrAccomplished = DenialServices.ef77b8bbdf8f4c94907a73ec8916e0a8.ad6e5feb34ed4b4789f378a8fbd76eeb(linkedMtrSluch);

                                        // Within each SCHET_SLUCH of mtrAccomplished, the child
                                        // records go through ivg first: SCHET_USL items from f70d,
                                        // SCHET_SLUCH_DS items from gup, SCHET_SLUCH_SANK items
                                        // from guq, then the iyo object when non-null. The
                                        // SCHET_SLUCH itself goes last.
                                        foreach(IXRARIX.Entities.SCHET_SLUCH mtrCaseSluch in DenialServices.b85fc2a956f247aea193738bf23f9378.b470ba69b1564182967c82dff0df777f(mtrAccomplished))
                                        {
                                            foreach(IXRARIX.Entities.SCHET_USL usl in DenialServices.abv.f70d5b91951944eca80c9e90a0fac5cf(mtrCaseSluch))
                                            {
                                                DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivg(usl));
                                            }

                                            foreach(IXRARIX.Entities.SCHET_SLUCH_DS sluchDs in DenialServices.abv.gup(mtrCaseSluch))
                                            {
                                                DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivg(sluchDs));
                                            }

                                            foreach(IXRARIX.Entities.SCHET_SLUCH_SANK sluchSank in DenialServices.abv.guq(mtrCaseSluch))
                                            {
                                                DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivg(sluchSank));
                                            }

                                            if(DenialServices.a612aced3dbb413bbff1d3f95d06703f.iyo(mtrCaseSluch)!=null)
                                            {
                                                DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivg(DenialServices.a612aced3dbb413bbff1d3f95d06703f.iyo(mtrCaseSluch)));
                                            }

                                            DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivg(mtrCaseSluch));
                                        }

                                        // After the children, linkedMtrSluch, mtrAccomplished and
                                        // the zap from abm.gsv go through ivg in that order. The
                                        // zap is read again on the next line to reach the
                                        // MTR_SCHET_OUT.
                                        DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivg(linkedMtrSluch));
                                        DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivg(mtrAccomplished));
                                        DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivg(DenialServices.abm.gsv(linkedMtrSluch)));
                                        // The explicit cast throws InvalidCastException if grl
                                        // returns a SCHET of another type for this zap.
                                        IXRARIX.Entities.MTR_SCHET_OUT outSchet = (IXRARIX.Entities.MTR_SCHET_OUT)DenialServices.ecd223d40fd94e8996495d0581432041.grl(DenialServices.abm.gsv(linkedMtrSluch));

                                        // The SCHET_ZAP collection of outSchet is loaded right
                                        // before the count test, which reads aim.iks of outSchet.
                                        DenialServices.yn.fzw(DenialServices.akg.iuj(outSchet), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET.sicSchetZaps));
                                        DenialServices.afc.hri(outSchet, false);

                                        // When the ajc count of aim.iks(outSchet) is above 1, five
                                        // sums of outSchet get values from ali.izs. Each combines
                                        // the current amount with the matching amount of
                                        // accomplished: iyv with izh, iyw with d3f7, d41d with
                                        // izi, d118 with izj, iyx with izk. outSchet is then
                                        // registered as loaded and sp_DeleteFreeMTRIds is queued.
                                        // With a count of 1 or less, outSchet goes through ivg.
                                        if(DenialServices.ajc.c2ad7c80e03e4168959f74272440d30f(DenialServices.aim.iks(outSchet))>1)
                                        {
                                            // Each operand follows the file's guard: decimal.Zero
                                            // when d1cab0963eb144bd9039dd0fcbd64073.gbg flags the
                                            // value, otherwise
                                            // d3f9bd74b8dc4e00a8256111cc5187fb.gqv of it. These
                                            // reads of d3f7 and izi come before the amount
                                            // transfer on accomplished further down, so they see
                                            // the values from before the transfer.
                                            DenialServices.akt.iwj(
                                                DenialServices.alh.iyv(outSchet),
                                                DenialServices.ali.izs(
                                                    DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.alh.iyv(outSchet)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.alh.iyv(outSchet)),
                                                    DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.a0fd89317f184dda8e933c681e35bf1c.izh(accomplished)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.a0fd89317f184dda8e933c681e35bf1c.izh(accomplished))));

                                            DenialServices.akt.iwj(
                                                DenialServices.alh.iyw(outSchet),
                                                DenialServices.ali.izs(
                                                    DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.alh.iyw(outSchet)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.alh.iyw(outSchet)),
                                                    DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.a0fd89317f184dda8e933c681e35bf1c.d3f7ae08fed04bf6ae0d7fb1ab0b2bba(accomplished)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.a0fd89317f184dda8e933c681e35bf1c.d3f7ae08fed04bf6ae0d7fb1ab0b2bba(accomplished))));

                                            DenialServices.akt.iwj(
                                                DenialServices.alh.d41d4e9c3cce453abf94950f13ff90f8(outSchet),
                                                DenialServices.ali.izs(
                                                    DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.alh.d41d4e9c3cce453abf94950f13ff90f8(outSchet)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.alh.d41d4e9c3cce453abf94950f13ff90f8(outSchet)),
                                                    DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.a0fd89317f184dda8e933c681e35bf1c.izi(accomplished)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.a0fd89317f184dda8e933c681e35bf1c.izi(accomplished))));

                                            DenialServices.akt.iwj(
                                                DenialServices.alh.d11839b5d3ed4048b5217c65b8cf1f03(outSchet),
                                                DenialServices.ali.izs(
                                                    DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.alh.d11839b5d3ed4048b5217c65b8cf1f03(outSchet)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.alh.d11839b5d3ed4048b5217c65b8cf1f03(outSchet)),
                                                    DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.a0fd89317f184dda8e933c681e35bf1c.izj(accomplished)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.a0fd89317f184dda8e933c681e35bf1c.izj(accomplished))));

                                            DenialServices.akt.iwj(
                                                DenialServices.alh.iyx(outSchet),
                                                DenialServices.ali.izs(
                                                    DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.alh.iyx(outSchet)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.alh.iyx(outSchet)),
                                                    DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.a0fd89317f184dda8e933c681e35bf1c.izk(accomplished)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.a0fd89317f184dda8e933c681e35bf1c.izk(accomplished))));

                                            DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ff46c9173e5c4e42a8e2dc5adad6267f(outSchet));

                                            // The two ids come from aav.fd36 of schet and of
                                            // outSchet through yr.gai. They are stored under the
                                            // keys MtrSchetLpuId and MtrSchetOutId and passed with
                                            // the procedure name to alk.e685.
                                            System.Collections.Hashtable parameters = new System.Collections.Hashtable();
                                            parameters.Add("MtrSchetLpuId", DenialServices.yr.gai(DenialServices.aav.fd36702ae7f048a8a3c150c865386f34(schet)));
                                            parameters.Add("MtrSchetOutId", DenialServices.yr.gai(DenialServices.aav.fd36702ae7f048a8a3c150c865386f34(outSchet)));

                                            // The procedure entry is registered on saveProcess
                                            // like the entity entries, so it is handed over
                                            // together with them at gxl.
                                            DenialServices.akl.ivn(saveProcess, DenialServices.alk.e685e27b8d23478b9cf9fa430e96484e("sp_DeleteFreeMTRIds", parameters));
                                        } 
                                        else
                                        {
                                            // With a count of 1 or less, outSchet is sent through
                                            // ivg together with the linked records above.
                                            DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivg(outSchet));
                                        }
                                    }
                                }
                            }

                            // The iyw and d41d amounts of schet are combined with the accomplished
                            // d3f7 amount through izs and izt respectively; AcceptByHand uses the
                            // reverse pair, izt for iyw and izs for d41d, with izi. These lines
                            // have to stay ahead of the transfer below, after which d3f7 has been
                            // passed decimal.Zero.
                            DenialServices.akt.iwj(
                                DenialServices.alh.iyw(schet),
                                DenialServices.ali.izs(
                                    DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.alh.iyw(schet)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.alh.iyw(schet)),
                                    DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.a0fd89317f184dda8e933c681e35bf1c.d3f7ae08fed04bf6ae0d7fb1ab0b2bba(accomplished)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.a0fd89317f184dda8e933c681e35bf1c.d3f7ae08fed04bf6ae0d7fb1ab0b2bba(accomplished))));

                            DenialServices.akt.iwj(
                                DenialServices.alh.d41d4e9c3cce453abf94950f13ff90f8(schet),
                                DenialServices.ali.izt(
                                    DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.alh.d41d4e9c3cce453abf94950f13ff90f8(schet)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.alh.d41d4e9c3cce453abf94950f13ff90f8(schet)),
                                    DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.a0fd89317f184dda8e933c681e35bf1c.d3f7ae08fed04bf6ae0d7fb1ab0b2bba(accomplished)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.a0fd89317f184dda8e933c681e35bf1c.d3f7ae08fed04bf6ae0d7fb1ab0b2bba(accomplished))));

                            DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ff46c9173e5c4e42a8e2dc5adad6267f(schet));

                            // For each SCHET_SLUCH of accomplished, the gty amount is passed to
                            // iwj for gtx, and then decimal.Zero is passed for gty. When gqv reads
                            // 700 from gty, the first call passes 700 for gtx and the second
                            // passes 0 for gty. Swapping the two calls would carry 0 over.
                            // AcceptByHand runs the same pair the other way, from gtx into gty.
                            foreach(IXRARIX.Entities.SCHET_SLUCH caseSluch in DenialServices.b85fc2a956f247aea193738bf23f9378.b470ba69b1564182967c82dff0df777f(accomplished))
                            {
                                DenialServices.akt.iwj(
                                    DenialServices.abt.gtx(caseSluch),
                                    DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.abt.gty(caseSluch)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.abt.gty(caseSluch)));

                                DenialServices.akt.iwj(DenialServices.abt.gty(caseSluch), decimal.Zero);

                                // The value 2 is passed to f9f0b72b536f4612b0ee61b02d704082.e8ef
                                // for all.d09c of the SCHET_SLUCH without any condition here.
                                // AcceptByHand chooses 1, 2 or 3 from the amounts instead.
                                DenialServices.f9f0b72b536f4612b0ee61b02d704082.e8ef5ea0f7c24ad8bf74ccb8ac5076e0(DenialServices.all.d09cf43ab1da42e395ecdeebbfcaa2a8(caseSluch), 2);

                                DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ff46c9173e5c4e42a8e2dc5adad6267f(caseSluch));
                            }

                            // The same transfer on accomplished: izi is passed the d3f7 amount
                            // (decimal.Zero when gbg flags it), then d3f7 is passed decimal.Zero.
                            // After that, jam of accomplished receives 2.
                            DenialServices.akt.iwj(
                                DenialServices.a0fd89317f184dda8e933c681e35bf1c.izi(accomplished),
                                DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.a0fd89317f184dda8e933c681e35bf1c.d3f7ae08fed04bf6ae0d7fb1ab0b2bba(accomplished)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.a0fd89317f184dda8e933c681e35bf1c.d3f7ae08fed04bf6ae0d7fb1ab0b2bba(accomplished)));

                            DenialServices.akt.iwj(DenialServices.a0fd89317f184dda8e933c681e35bf1c.d3f7ae08fed04bf6ae0d7fb1ab0b2bba(accomplished), decimal.Zero);

                            DenialServices.f9f0b72b536f4612b0ee61b02d704082.e8ef5ea0f7c24ad8bf74ccb8ac5076e0(DenialServices.d38f8e68247f41f88e87b2ff9ec28453.jam(accomplished), 2);

                            DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ff46c9173e5c4e42a8e2dc5adad6267f(accomplished));

                            // The act sums come after the transfer, so they read the moved amount
                            // from izi: iwh goes through izs and iwg through izt. AcceptByHand
                            // reverses this, running izt on iwh and izs on iwg with d3f7 after its
                            // own transfer.
                            DenialServices.akt.iwj(
                                DenialServices.aks.iwh(act),
                                DenialServices.ali.izs(
                                    DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.aks.iwh(act)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.aks.iwh(act)),
                                    DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.a0fd89317f184dda8e933c681e35bf1c.izi(accomplished)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.a0fd89317f184dda8e933c681e35bf1c.izi(accomplished))));

                            DenialServices.akt.iwj(
                                DenialServices.aks.iwg(act),
                                DenialServices.ali.izt(
                                    DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.aks.iwg(act)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.aks.iwg(act)),
                                    DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.a0fd89317f184dda8e933c681e35bf1c.izi(accomplished)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.a0fd89317f184dda8e933c681e35bf1c.izi(accomplished))));

                            // The act is registered through iuy of schet, read again here instead
                            // of using the local act from the sum updates above.
                            DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ff46c9173e5c4e42a8e2dc5adad6267f(DenialServices.d0ea4feacf4842618a97c8cedb780416.iuy(schet)));
                        }


                        // Признание
                        else if (DenialServices.a5073ae143c44778828b3f679a14081c.fe87bb444be84ddc854524b55e429e4d(
                            DenialServices.c76a0399e13c46e7af1ff8c40bd528b4.a85fd26335e643ad8f6d4ad9a678e280(process),
                            "AcceptByHand" 
                            ))
                        {
                            // AcceptByHand: schet is loaded with more fields than in
                            // UnAcceptByHand, including VERSION, MONTH, YEAR, SUMMAV, SchetMain
                            // and SchetType. It also gets paths through the IES.OMS_SCHET and
                            // IES.MTR_SCHET_LPU type segments.
                            DenialServices.afb.hrf(schet, new LookupFactory.LookupArguments());
                            DenialServices.yn.fzw(DenialServices.akg.iuj(schet), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET.siaVERSION));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(schet), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET.sichMONTH));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(schet), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET.siaYEAR));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(schet), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET.siaSUMMAV));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(schet), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET.siaSUMMAP));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(schet), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET.siaSANK_MEK));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(schet), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET.sipSchetMain));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(schet), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET.sichSchetType));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(schet), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET.silSchetAct, IXRARIX.Entities.SCHET_ACT.siaPayOut}));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(schet), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET.silSchetAct, IXRARIX.Entities.SCHET_ACT.siaTotalCost}));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(schet), new FieldSelectorFactory.FieldList(new FieldRef[]{new __ne4b509182bf1269033716a3e.__n959b58d709ee9a30ab2ec359("IES.OMS_SCHET"), IXRARIX.Entities.OMS_SCHET.sipCODE_MO, IXRARIX.Entities.F003_MO.siaIsSelfMtr}));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(schet), new FieldSelectorFactory.FieldList(new FieldRef[]{new __ne4b509182bf1269033716a3e.__n959b58d709ee9a30ab2ec359("IES.OMS_SCHET"), IXRARIX.Entities.OMS_SCHET.sipCODE_MO, IXRARIX.Entities.F003_MO.sipV006MedicalTerms, IXRARIX.Entities.V006_MEDICAL_TERMS.siaIDUMP}));
                            // результат проверки ФФОМС
                            DenialServices.yn.fzw(DenialServices.akg.iuj(schet), new FieldSelectorFactory.FieldList(new FieldRef[]{new __ne4b509182bf1269033716a3e.__n959b58d709ee9a30ab2ec359("IES.MTR_SCHET_LPU"), IXRARIX.Entities.MTR_SCHET_LPU.sichALRITOCheckStatus}));
                            DenialServices.f14992b96563406c908a1277beabf03d.ikn(schet);

                            // accomplished is loaded much as in UnAcceptByHand, but without
                            // SANK_MEE, SANK_EKMP, the silSchetResults path or the OMS_SCHET_SLUCH
                            // path.
                            DenialServices.afb.hrf(accomplished, new LookupFactory.LookupArguments());
                            DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaIDCASE));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaSUMV));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaSUMP));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEK));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sipSchetZap));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, IXRARIX.Entities.SCHET_ACT_ITEM.siaIsAddToAct}));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, IXRARIX.Entities.SCHET_ACT_ITEM.silItemUnacceptedByHand}));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, IXRARIX.Entities.SCHET_ACT_ITEM.silItemAcceptedByHand}));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.siaSL_ID}));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.siaSUMV}));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.siaSUMP}));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.siaSANK_MEK}));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(accomplished), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new __ne4b509182bf1269033716a3e.__n959b58d709ee9a30ab2ec359("IES.MTR_SCHET_SLUCH"), IXRARIX.Entities.MTR_SCHET_SLUCH.silSchetResultsSluchMain}));
                            DenialServices.f14992b96563406c908a1277beabf03d.ikn(accomplished);

                            // Учитывался ли случай в счетах полностью
                            bool fullyAccepted = true;

                            // fullyAccepted stays true when actItem is null. With a single act
                            // item, it turns false once another act item of accomplished (jar with
                            // actItem fails) still passes afr for its akk value. Example: with
                            // chosen item A and item B still passing afr, only A is switched. The
                            // sums, statuses and MTR steps below are then skipped.
                            if (actItem!=null)
                            {
                                foreach(IXRARIX.Entities.SCHET_ACT_ITEM otherItem in DenialServices.b85fc2a956f247aea193738bf23f9378.ixc(accomplished))
                                {
                                    if(!DenialServices.d22bc963f2b946c2a4faba74d67537ce.jar(otherItem, actItem) &&
                                        DenialServices.afr.f37c60b6542b450ea34b667538b7b437(DenialServices.akk.da07109c977740c08fbe373498e2804f(otherItem)))
                                    {
                                        fullyAccepted = false;
                                        break;
                                    }
                                }
                            }

                            // With a null actItem, every act item of accomplished is switched;
                            // otherwise only items for which jar(actItem, item) holds. For each
                            // one, an ITEM_UNACCEPTED_BY_HAND record goes through ivg, and an
                            // ITEM_ACCEPTED_BY_HAND record is reused or created through alm.jat.
                            // The three-call pattern is applied to that record, false is passed to
                            // iaa, and the item is registered as loaded.
                            foreach(IXRARIX.Entities.SCHET_ACT_ITEM item in DenialServices.b85fc2a956f247aea193738bf23f9378.ixc(accomplished))
                            {
                                if(actItem==null || DenialServices.d22bc963f2b946c2a4faba74d67537ce.jar(actItem, item))
                                {
                                    if(DenialServices.akm.cad39d41fb704c09b3abbce0c7a34a59(item)!=null)
                                    {
                                        DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivg(DenialServices.akm.cad39d41fb704c09b3abbce0c7a34a59(item)));
                                    }
                                    if(DenialServices.b6fff9b44223401ca75e5818c523e0d9.ivp(item)==null)
                                    {
                                        DenialServices.alm.jat(
                                            item,
                                            (IXRARIX.Entities.ITEM_ACCEPTED_BY_HAND)DenialServices.akn.ivs(((ContextHolder.EntityItem)item).c0b434fb0cc74b56885d7cedd40a0be0,"IES.ITEM_ACCEPTED_BY_HAND",true)
                                        );
                                        DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivh(DenialServices.b6fff9b44223401ca75e5818c523e0d9.ivp(item)));
                                    }
                                    else
                                    {
                                        DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ff46c9173e5c4e42a8e2dc5adad6267f(DenialServices.b6fff9b44223401ca75e5818c523e0d9.ivp(item)));
                                    }

                                    DenialServices.yk.fzn(DenialServices.d8feef66011e453f8294d412e79c947f.jav(DenialServices.b6fff9b44223401ca75e5818c523e0d9.ivp(item)), DenialServices.rx.f0bac6d6e3fe4b6ab92386a0c688d8ec());
                                    DenialServices.d3df8ed3e8c14177b937fc187a0fe7d5.c6a5349a42e045ea925d74783e1658c1(DenialServices.b6fff9b44223401ca75e5818c523e0d9.ivp(item), DenialServices.akp.ivx());
                                    DenialServices.aln.jay(DenialServices.b6fff9b44223401ca75e5818c523e0d9.ivp(item), DenialServices.akq.iwa());
                                    DenialServices.fd666e837a5d456db556230b83273651.iaa(DenialServices.akk.da07109c977740c08fbe373498e2804f(item), false);
                                    DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ff46c9173e5c4e42a8e2dc5adad6267f(item));
                                }
                            }

                            if (fullyAccepted)
                            {
                                // The iyw amount of schet goes through izt and d41d through izs
                                // with the izi amount. This reads izi before the transfer below
                                // moves it into d3f7 and passes decimal.Zero for izi.
                                DenialServices.akt.iwj(
                                    DenialServices.alh.iyw(schet),
                                    DenialServices.ali.izt(
                                        DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.alh.iyw(schet)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.alh.iyw(schet)),
                                        DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.a0fd89317f184dda8e933c681e35bf1c.izi(accomplished)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.a0fd89317f184dda8e933c681e35bf1c.izi(accomplished))));

                                DenialServices.akt.iwj(
                                    DenialServices.alh.d41d4e9c3cce453abf94950f13ff90f8(schet),
                                    DenialServices.ali.izs(
                                        DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.alh.d41d4e9c3cce453abf94950f13ff90f8(schet)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.alh.d41d4e9c3cce453abf94950f13ff90f8(schet)),
                                        DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.a0fd89317f184dda8e933c681e35bf1c.izi(accomplished)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.a0fd89317f184dda8e933c681e35bf1c.izi(accomplished))));

                                DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ff46c9173e5c4e42a8e2dc5adad6267f(schet));

                                // Reverse of the UnAcceptByHand transfer: d3f7 is passed the izi
                                // amount, then izi is passed decimal.Zero.
                                DenialServices.akt.iwj(
                                    DenialServices.a0fd89317f184dda8e933c681e35bf1c.d3f7ae08fed04bf6ae0d7fb1ab0b2bba(accomplished),
                                    DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.a0fd89317f184dda8e933c681e35bf1c.izi(accomplished)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.a0fd89317f184dda8e933c681e35bf1c.izi(accomplished)));

                                DenialServices.akt.iwj(DenialServices.a0fd89317f184dda8e933c681e35bf1c.izi(accomplished), decimal.Zero);

                                // The value for jam of accomplished is chosen after the transfer.
                                // It is 1 when aaz.grc holds for the d3f7 and izh amounts,
                                // otherwise 2 when grc holds for d3f7 and decimal.Zero, otherwise
                                // 3. Unlike the sum lines, these amounts are read through gqv
                                // without the gbg guard.
                                if (DenialServices.aaz.grc(DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.a0fd89317f184dda8e933c681e35bf1c.d3f7ae08fed04bf6ae0d7fb1ab0b2bba(accomplished)), DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.a0fd89317f184dda8e933c681e35bf1c.izh(accomplished))))
                                {
                                    DenialServices.f9f0b72b536f4612b0ee61b02d704082.e8ef5ea0f7c24ad8bf74ccb8ac5076e0(DenialServices.d38f8e68247f41f88e87b2ff9ec28453.jam(accomplished), 1);
                                }
                                else if (DenialServices.aaz.grc(DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.a0fd89317f184dda8e933c681e35bf1c.d3f7ae08fed04bf6ae0d7fb1ab0b2bba(accomplished)), decimal.Zero))
                                {
                                    DenialServices.f9f0b72b536f4612b0ee61b02d704082.e8ef5ea0f7c24ad8bf74ccb8ac5076e0(DenialServices.d38f8e68247f41f88e87b2ff9ec28453.jam(accomplished), 2);
                                }
                                else
                                {
                                    DenialServices.f9f0b72b536f4612b0ee61b02d704082.e8ef5ea0f7c24ad8bf74ccb8ac5076e0(DenialServices.d38f8e68247f41f88e87b2ff9ec28453.jam(accomplished), 3);
                                }

                                DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ff46c9173e5c4e42a8e2dc5adad6267f(accomplished));

                                // Per SCHET_SLUCH, gtx is moved into gty and gtx is passed
                                // decimal.Zero. The value is then chosen the same way as for
                                // accomplished: gty is compared through grc with af0b, then with
                                // decimal.Zero, giving 1, 2 or 3.
                                foreach(IXRARIX.Entities.SCHET_SLUCH caseSluch in DenialServices.b85fc2a956f247aea193738bf23f9378.b470ba69b1564182967c82dff0df777f(accomplished))
                                {
                                    DenialServices.akt.iwj(
                                        DenialServices.abt.gty(caseSluch),
                                        DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.abt.gtx(caseSluch)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.abt.gtx(caseSluch)));

                                    DenialServices.akt.iwj(DenialServices.abt.gtx(caseSluch), decimal.Zero);

                                    if (DenialServices.aaz.grc(DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.abt.gty(caseSluch)), DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.abt.af0b7209194a48a699b0518dde1abb0b(caseSluch))))
                                    {
                                        DenialServices.f9f0b72b536f4612b0ee61b02d704082.e8ef5ea0f7c24ad8bf74ccb8ac5076e0(DenialServices.all.d09cf43ab1da42e395ecdeebbfcaa2a8(caseSluch), 1);
                                    }
                                    else if (DenialServices.aaz.grc(DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.abt.gty(caseSluch)), decimal.Zero))
                                    {
                                        DenialServices.f9f0b72b536f4612b0ee61b02d704082.e8ef5ea0f7c24ad8bf74ccb8ac5076e0(DenialServices.all.d09cf43ab1da42e395ecdeebbfcaa2a8(caseSluch), 2);
                                    }
                                    else
                                    {
                                        DenialServices.f9f0b72b536f4612b0ee61b02d704082.e8ef5ea0f7c24ad8bf74ccb8ac5076e0(DenialServices.all.d09cf43ab1da42e395ecdeebbfcaa2a8(caseSluch), 3);
                                    }

                                    DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ff46c9173e5c4e42a8e2dc5adad6267f(caseSluch));
                                }

                                // The act is read from schet again. Its iwh goes through izt and
                                // its iwg through izs with the d3f7 amount, which now holds what
                                // izi held. When gbg flags the act's own amount, decimal.Zero is
                                // passed outright without calling izt or izs; the schet lines
                                // above only replace the flagged operand.
                                IXRARIX.Entities.SCHET_ACT schetAct = DenialServices.d0ea4feacf4842618a97c8cedb780416.iuy(schet);

                                DenialServices.akt.iwj(
                                    DenialServices.aks.iwh(schetAct),
                                    DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.aks.iwh(schetAct)) ? decimal.Zero :
                                    DenialServices.ali.izt(
                                        DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.aks.iwh(schetAct)),
                                        DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.a0fd89317f184dda8e933c681e35bf1c.d3f7ae08fed04bf6ae0d7fb1ab0b2bba(accomplished)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.a0fd89317f184dda8e933c681e35bf1c.d3f7ae08fed04bf6ae0d7fb1ab0b2bba(accomplished))));

                                DenialServices.akt.iwj(
                                    DenialServices.aks.iwg(schetAct),
                                    DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.aks.iwg(schetAct)) ? decimal.Zero :
                                    DenialServices.ali.izs(
                                        DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.aks.iwg(schetAct)),
                                        DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.a0fd89317f184dda8e933c681e35bf1c.d3f7ae08fed04bf6ae0d7fb1ab0b2bba(accomplished)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.a0fd89317f184dda8e933c681e35bf1c.d3f7ae08fed04bf6ae0d7fb1ab0b2bba(accomplished))));

                                DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ff46c9173e5c4e42a8e2dc5adad6267f(schetAct));

                                // This step runs only when schet is an MTR_SCHET_LPU and
                                // c70c6972f6b24f72aec0739d400d33d0.gkj of alo.jba(lpuSchet) equals
                                // 1. Otherwise the MTR_SCHET_IN and MTR_SCHET_CORRECT tests
                                // follow, and a schet matching none of them gets no MTR step.
                                IXRARIX.Entities.MTR_SCHET_LPU lpuSchet = schet as IXRARIX.Entities.MTR_SCHET_LPU;
                                if (lpuSchet != null && DenialServices.c70c6972f6b24f72aec0739d400d33d0.gkj(DenialServices.alo.jba(lpuSchet)) == 1)
                                {
                                    // The zap of accomplished is cast to OMS_SCHET_ZAP, which
                                    // throws InvalidCastException for another type. It is then
                                    // loaded with paths through its SCHET_SLUCH items,
                                    // SCHET_SLUCH_ONK, KSG, SMO, INSURANCE_AFFILATIION and
                                    // ACT_ITEM_ERROR data before afc.hri.
                                    IXRARIX.Entities.OMS_SCHET_ZAP zap = (IXRARIX.Entities.OMS_SCHET_ZAP)DenialServices.abb.grj(accomplished);

                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)ReflectionRoot.FieldReference.fb8abf07e44e4829b6eb9d00a5a788d5));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, ReflectionRoot.FieldReference.fb8abf07e44e4829b6eb9d00a5a788d5}));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ZAP.sipSchet, new __ne4b509182bf1269033716a3e.__n959b58d709ee9a30ab2ec359("IES.OMS_SCHET"), IXRARIX.Entities.OMS_SCHET.sipDISP}));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silKsgKpg, new __n8a8760131eafd1133442812d.c7df2a6293014964b7c8bb42fe8c3864()}));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silKsgKpg, IXRARIX.Entities.KSG.sicKslps, new __n8a8760131eafd1133442812d.c7df2a6293014964b7c8bb42fe8c3864()}));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silKsgKpg, IXRARIX.Entities.KSG.sicKsgCrits, new __n8a8760131eafd1133442812d.c7df2a6293014964b7c8bb42fe8c3864()}));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ZAP.silSchetSluchAccomplished, ReflectionRoot.FieldReference.fb8abf07e44e4829b6eb9d00a5a788d5}));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ZAP.silSchetSluchAccomplished, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks}));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, new __ne4b509182bf1269033716a3e.__n959b58d709ee9a30ab2ec359("IES.OMS_SCHET_SLUCH"), ReflectionRoot.FieldReference.fb8abf07e44e4829b6eb9d00a5a788d5}));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetUsls, ReflectionRoot.FieldReference.fb8abf07e44e4829b6eb9d00a5a788d5}));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetSluchOnk, ReflectionRoot.FieldReference.fb8abf07e44e4829b6eb9d00a5a788d5}));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetSluchOnk, IXRARIX.Entities.SCHET_SLUCH_ONK.sicSchetSluchOnkDiags, ReflectionRoot.FieldReference.fb8abf07e44e4829b6eb9d00a5a788d5}));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetSluchOnk, IXRARIX.Entities.SCHET_SLUCH_ONK.sicSchetSluchOnkProts, ReflectionRoot.FieldReference.fb8abf07e44e4829b6eb9d00a5a788d5}));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetSluchOnk, IXRARIX.Entities.SCHET_SLUCH_ONK.sicSchetUslOnks, ReflectionRoot.FieldReference.fb8abf07e44e4829b6eb9d00a5a788d5}));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetSluchOnk, IXRARIX.Entities.SCHET_SLUCH_ONK.sicSchetUslOnks, IXRARIX.Entities.SCHET_USL_ONK.sicSchetUslOnkLekPrs, ReflectionRoot.FieldReference.fb8abf07e44e4829b6eb9d00a5a788d5}));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetSluchOnk, IXRARIX.Entities.SCHET_SLUCH_ONK.sicSchetUslOnks, IXRARIX.Entities.SCHET_USL_ONK.sicSchetUslOnkLekPrs, IXRARIX.Entities.SCHET_USL_ONK_LEK_PR.sicSchetUslOnkLekPrDates, ReflectionRoot.FieldReference.fb8abf07e44e4829b6eb9d00a5a788d5}));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetUsls, new __ne4b509182bf1269033716a3e.__n959b58d709ee9a30ab2ec359("IES.OMS_SCHET_USL"), ReflectionRoot.FieldReference.fb8abf07e44e4829b6eb9d00a5a788d5}));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ZAP.sipSMO, IXRARIX.Entities.F002_SMO.siaTF_OKATO}));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ZAP.sipSMO, IXRARIX.Entities.F002_SMO.sipF001Tfoms, IXRARIX.Entities.F001_TFOMS.siaTF_OKATO}));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{new __ne4b509182bf1269033716a3e.__n959b58d709ee9a30ab2ec359("IES.OMS_SCHET_ZAP"), IXRARIX.Entities.OMS_SCHET_ZAP.siaENP}));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{new __ne4b509182bf1269033716a3e.__n959b58d709ee9a30ab2ec359("IES.OMS_SCHET_ZAP"), IXRARIX.Entities.OMS_SCHET_ZAP.siaSMO_OK}));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetSluchDss, ReflectionRoot.FieldReference.fb8abf07e44e4829b6eb9d00a5a788d5}));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetSluchSanks, ReflectionRoot.FieldReference.fb8abf07e44e4829b6eb9d00a5a788d5}));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetSluchConss, ReflectionRoot.FieldReference.fb8abf07e44e4829b6eb9d00a5a788d5}));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetUslNaprs, ReflectionRoot.FieldReference.fb8abf07e44e4829b6eb9d00a5a788d5}));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ZAP.sipVPOLIS, IXRARIX.Entities.F008_OMS_TYPE.siaIDDOC}));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ZAP.sipLastInsuranceAffilatiion, IXRARIX.Entities.INSURANCE_AFFILATIION.sipSMO, IXRARIX.Entities.F002_SMO.siaTF_OKATO}));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ZAP.sipLastInsuranceAffilatiion, IXRARIX.Entities.INSURANCE_AFFILATIION.siaTfomsCode}));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ZAP.sipLastInsuranceAffilatiion, IXRARIX.Entities.INSURANCE_AFFILATIION.siaEnpNumber}));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetActItem, IXRARIX.Entities.SCHET_ACT_ITEM.siaFineSum}));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetActItem, IXRARIX.Entities.SCHET_ACT_ITEM.siaRetentionSum}));
                                    DenialServices.yn.fzw(DenialServices.akg.iuj(zap), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetActItem, IXRARIX.Entities.SCHET_ACT_ITEM.sicActItemErrors, IXRARIX.Entities.ACT_ITEM_ERROR.sipExpertiseError, IXRARIX.Entities.EXPERTISE_ERROR.sipF014DenyReason}));
                                    DenialServices.afc.hri(zap, false);

                                    // A ClientInformationException is thrown when alp.d007 of zap
                                    // is null or gbg flags its alq.jbl value, and at the same time
                                    // alr.jbu is null and gbg flags both als.jcp and alt.jdb.
                                    // Because it is thrown inside the try, gxl is skipped but the
                                    // finally call still runs.
                                    if (DenialServices.alp.d007c492723f458c9a82b5a4af39e0b5(zap) == null || DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.alq.jbl(DenialServices.alp.d007c492723f458c9a82b5a4af39e0b5(zap))))
                                    {
                                        if (DenialServices.alr.jbu(zap) == null && DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.als.jcp(zap)) && DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.alt.jdb(zap)))
                                        {
                                            throw new RaldaVia.Exceptions.ClientInformationException(
                                                "Принятия вручную невозможно, неизвестно куда расскасировать!",
                                                "Принятие вручную",
                                                RaldaVia.Exceptions.IssueType.USER,
                                                null,
                                                null);
                                        }
                                    }

                                    // outSchets comes from alu.jdd(0) and is handed, with zap,
                                    // lpuSchet and saveProcess, to
                                    // eed1d9c4dafb43db93c54910d66ae73d.f9ea, which returns the
                                    // MTR_SCHET_OUT to use. A null result raises the same message
                                    // as the check above.
                                    Dictionary<IXRARIX.Entities.OutSchet, IXRARIX.Entities.MTR_SCHET_OUT> outSchets = DenialServices.alu.jdd(0);
                                    IXRARIX.Entities.MTR_SCHET_OUT targetOutSchet = DenialServices.eed1d9c4dafb43db93c54910d66ae73d.f9ea266a331a4f658795ccc8f7908e6f(zap, lpuSchet, saveProcess, outSchets);
                                    if (targetOutSchet == null)
                                    {
                                        throw new RaldaVia.Exceptions.ClientInformationException(
                                            "Принятия вручную невозможно, неизвестно куда расскасировать!",
                                            "Принятие вручную",
                                            RaldaVia.Exceptions.IssueType.USER,
                                            null,
                                            null);
                                    }

                                    DenialServices.c44ee5803be64aa999d44404fd12c6db.c49f27e38c9943a8aafd7fc5a6e6353f(((ContextHolder.EntityItem)zap).c0b434fb0cc74b56885d7cedd40a0be0, zap, targetOutSchet, saveProcess);

                                    // The two ikm tests on targetOutSchet mirror each other. When
                                    // ikm holds, a new MTR_SCHET_OUT_LINK from aby.gvw is tied to
                                    // lpuSchet and to the target and registered with ivh, and the
                                    // target is not registered here. When ikm fails, the target is
                                    // registered as loaded after its sums are set.
                                    if (DenialServices.f14992b96563406c908a1277beabf03d.ikm(targetOutSchet))
                                    {
                                        IXRARIX.Entities.MTR_SCHET_OUT_LINK outLink = (IXRARIX.Entities.MTR_SCHET_OUT_LINK)DenialServices.aby.gvw("IES.MTR_SCHET_OUT_LINK", true);
                                        DenialServices.alv.jdh(outLink, lpuSchet);
                                        DenialServices.alw.c6085c86f102496da546303e39520ac5(outLink, targetOutSchet);
                                        DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivh(outLink));
                                    }

                                    // SUMMAV and SUMMAP of the target are prepared through
                                    // abj.e699 and read with ikn. Then its iyv and iyw are
                                    // combined through izt with the izh amount and with the d3f7
                                    // amount, which already carries the former izi value.
                                    // UnAcceptByHand's matching out-schet lines use izs.
                                    DenialServices.afb.hrf(targetOutSchet, new LookupFactory.LookupArguments());
                                    DenialServices.abj.e699fc972f694f0495599a20f5f3126d(DenialServices.akg.iuj(targetOutSchet), IXRARIX.Entities.SCHET.siaSUMMAV);
                                    DenialServices.abj.e699fc972f694f0495599a20f5f3126d(DenialServices.akg.iuj(targetOutSchet), IXRARIX.Entities.SCHET.siaSUMMAP);
                                    DenialServices.f14992b96563406c908a1277beabf03d.ikn(targetOutSchet);

                                    DenialServices.akt.iwj(
                                        DenialServices.alh.iyv(targetOutSchet),
                                        DenialServices.ali.izt(
                                            DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.alh.iyv(targetOutSchet)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.alh.iyv(targetOutSchet)),
                                            DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.a0fd89317f184dda8e933c681e35bf1c.izh(accomplished)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.a0fd89317f184dda8e933c681e35bf1c.izh(accomplished))));

                                    DenialServices.akt.iwj(
                                        DenialServices.alh.iyw(targetOutSchet),
                                        DenialServices.ali.izt(
                                            DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.alh.iyw(targetOutSchet)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.alh.iyw(targetOutSchet)),
                                            DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.a0fd89317f184dda8e933c681e35bf1c.d3f7ae08fed04bf6ae0d7fb1ab0b2bba(accomplished)) ? decimal.Zero : DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.a0fd89317f184dda8e933c681e35bf1c.d3f7ae08fed04bf6ae0d7fb1ab0b2bba(accomplished))));

                                    if (!DenialServices.f14992b96563406c908a1277beabf03d.ikm(targetOutSchet))
                                    {
                                        DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ff46c9173e5c4e42a8e2dc5adad6267f(targetOutSchet));
                                    }
                                }
                                else if (DenialServices.a5073ae143c44778828b3f679a14081c.fe87bb444be84ddc854524b55e429e4d(DenialServices.ald.iyd(schet), "IES.MTR_SCHET_IN"))
                                {
                                    // For MTR_SCHET_IN, each SCHET_SLUCH of accomplished is cast
                                    // to MTR_SCHET_SLUCH. An existing result from ale.b83c is
                                    // passed to alf.d1d6 with the MTR_SCHET_SLUCH, where
                                    // UnAcceptByHand passed null. A missing one is created through
                                    // aby.gvw, tied to the SCHET_SLUCH and to schet as
                                    // MTR_SCHET_IN, and registered with ivh.
                                    foreach(IXRARIX.Entities.MTR_SCHET_SLUCH mtrSluch in DenialServices.b85fc2a956f247aea193738bf23f9378.b470ba69b1564182967c82dff0df777f(accomplished))
                                    {
                                        if(DenialServices.ale.b83c97afced74c73808e60f5cb48d3b2(mtrSluch) != null)
                                        {
                                            IXRARIX.Entities.SCHET_RESULTS results = (IXRARIX.Entities.SCHET_RESULTS)DenialServices.aky.c27d315c2d5e466fbc584f0411659206(DenialServices.ale.b83c97afced74c73808e60f5cb48d3b2(mtrSluch));
                                            DenialServices.alf.d1d6ec7f62e24a6db898541ae165e706(results, (IXRARIX.Entities.MTR_SCHET_SLUCH)DenialServices.aky.c27d315c2d5e466fbc584f0411659206(mtrSluch));
                                            DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ff46c9173e5c4e42a8e2dc5adad6267f(results));
                                        }
                                        else
                                        {
                                            IXRARIX.Entities.SCHET_RESULTS newResults = (IXRARIX.Entities.SCHET_RESULTS)DenialServices.aby.gvw("IES.SCHET_RESULTS", true);
                                            DenialServices.alf.beb5e840ecb446d5ab4694ec49ef9b62(newResults, (IXRARIX.Entities.MTR_SCHET_SLUCH)DenialServices.aky.c27d315c2d5e466fbc584f0411659206(mtrSluch));
                                            DenialServices.alx.jdk(newResults, (IXRARIX.Entities.MTR_SCHET_IN)DenialServices.aky.c27d315c2d5e466fbc584f0411659206(schet));
                                            DenialServices.alf.d1d6ec7f62e24a6db898541ae165e706(newResults, (IXRARIX.Entities.MTR_SCHET_SLUCH)DenialServices.aky.c27d315c2d5e466fbc584f0411659206(mtrSluch));
                                            DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivh(newResults));
                                        }
                                    }
                                }
                                else if (DenialServices.a5073ae143c44778828b3f679a14081c.fe87bb444be84ddc854524b55e429e4d(DenialServices.ald.iyd(schet), "IES.MTR_SCHET_CORRECT"))
                                {
                                    // For MTR_SCHET_CORRECT, a SCHET_RESULTS query is built per
                                    // SCHET_SLUCH. The outer FilterGroup, created with no operator
                                    // argument, holds three parts. The first compares the main
                                    // SCHET_SLUCH's SCHET_SLUCH_ACCOMPLISHED IDCASE with aly.jdn
                                    // of accomplished. The second is the SL_ID group. The third
                                    // compares the main schet's SchetID with the id from
                                    // f2a6f503bbc54014afb31f5ab0542ef6.gql of schet.
                                    foreach(IXRARIX.Entities.SCHET_SLUCH correctSluch in DenialServices.b85fc2a956f247aea193738bf23f9378.b470ba69b1564182967c82dff0df777f(accomplished))
                                    {
                                        __n24775cfc48073f48fadd628c.__n1c2531bfe788d6c55badb279 query = new __n24775cfc48073f48fadd628c.__n1c2531bfe788d6c55badb279("IES.SCHET_RESULTS");
                                        DenialServices.abj.e699fc972f694f0495599a20f5f3126d(DenialServices.ec66afbc450d4498bf46eb7a4841b6f7.abefbbef3e4e41a090c691c8d3c3e2ec(query), new __n8a8760131eafd1133442812d.c7df2a6293014964b7c8bb42fe8c3864());

                                        FilterGroup filter = new FilterGroup();
                                        DenialServices.yl.fzp(filter, new FilterClause(
                                            (FieldRef)new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_RESULTS.sipSchetSluchMain, IXRARIX.Entities.SCHET_SLUCH.sipSchetSluchAccomplished, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaIDCASE}),
                                            (FieldRef)new ConstantValue((object)DenialServices.yz.a36ca5fb833a45a7be852f16ef2dc383(DenialServices.aly.jdn(accomplished)))));

                                        // Built with the Or value, so either SL_ID clause can
                                        // match: one compares SL_ID with jdz of the current
                                        // SCHET_SLUCH, the other carries a null constant.
                                        FilterGroup idFilter = new FilterGroup(a51a7808c65f469b9f727823b5d1f891.__n0932fdb77f08979c1022def7.Or);
                                        DenialServices.yl.fzp(idFilter, new FilterClause(
                                            (FieldRef)new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_RESULTS.sipSchetSluchMain, IXRARIX.Entities.SCHET_SLUCH.siaSL_ID}),
                                            (FieldRef)new ConstantValue((object)DenialServices.yz.a36ca5fb833a45a7be852f16ef2dc383(DenialServices.f7e46e91ab4846ca9d6dc674edff2558.jdz(correctSluch)))));
                                        DenialServices.yl.fzp(idFilter, new FilterClause(
                                            (FieldRef)new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_RESULTS.sipSchetSluchMain, IXRARIX.Entities.SCHET_SLUCH.siaSL_ID}),
                                            (FieldRef)new ConstantValue((ConstantValue)null)));
                                        DenialServices.yl.fzp(filter, idFilter);

                                        DenialServices.yl.fzp(filter, new FilterClause(
                                            (FieldRef)new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_RESULTS.sipSchetSluchMain, IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet, IXRARIX.Entities.SCHET.siaSchetID}),
                                            (FieldRef)new ConstantValue((object)DenialServices.yr.gai(DenialServices.aav.fd36702ae7f048a8a3c150c865386f34(DenialServices.f2a6f503bbc54014afb31f5ab0542ef6.gql(schet))))));

                                        ((QueryWithFilter)query).__n6e267d848e55b8c2f0872231 = filter;

                                        // When c3cd3d808448401f9355b063c4e9c073.ff6a of found is
                                        // 0, a ClientInformationException is thrown. Otherwise
                                        // only element 0 is used, even if several match. It is
                                        // passed to alf.d1d6 with the current SCHET_SLUCH as
                                        // MTR_SCHET_SLUCH and registered as loaded.
                                        EntityCollection found = DenialServices.yo.fzy(query);

                                        if(DenialServices.c3cd3d808448401f9355b063c4e9c073.ff6a0ad3d9c54167931a874fd625f2b0(found)==0)
                                        {
                                            throw new RaldaVia.Exceptions.ClientInformationException(
                                                "Принятия вручную невозможно, не найден случай в основном счёте!",
                                                "Принятие вручную",
                                                RaldaVia.Exceptions.IssueType.USER,
                                                null,
                                                null);
                                        }

                                        IXRARIX.Entities.SCHET_RESULTS mainResults = (IXRARIX.Entities.SCHET_RESULTS)DenialServices.yp.d98451b3f8434d5eb968e69c27281f5a(found, 0);

                                        DenialServices.alf.d1d6ec7f62e24a6db898541ae165e706(mainResults, (IXRARIX.Entities.MTR_SCHET_SLUCH)DenialServices.aky.c27d315c2d5e466fbc584f0411659206(correctSluch));

                                        DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ff46c9173e5c4e42a8e2dc5adad6267f(mainResults));
                                    }
                                }
                            }
                        }
                        else if(DenialServices.a5073ae143c44778828b3f679a14081c.fe87bb444be84ddc854524b55e429e4d(
                            DenialServices.c76a0399e13c46e7af1ff8c40bd528b4.a85fd26335e643ad8f6d4ad9a678e280(process),
                            "ChangeReasonByHand" 
                            )) // Изменение причины вручную
                        {

                            // ChangeReasonByHand: the EXPERTISE_ERROR is read from the process by
                            // type name, and the act item's errors are replaced. Every error from
                            // alb.ixw goes through ivg, an ITEM_CHANGE_REASON_BY_HAND record is
                            // reused or created, and one new ACT_ITEM_ERROR is registered with
                            // ivh.
                            IXRARIX.Entities.EXPERTISE_ERROR expertiseError = (IXRARIX.Entities.EXPERTISE_ERROR)DenialServices.akj.iut(process,"IES.EXPERTISE_ERROR");

                            // actItem is null here on the SCHET_SLUCH path when aki returns null,
                            // and on the SCHET_SLUCH_ACCOMPLISHED path when the process holds no
                            // IES.SCHET_ACT_ITEM. This class's ValidateAction has no check for
                            // this action.
                            if(actItem==null)
                            {
                                throw new RaldaVia.Exceptions.ClientInformationException(
                                    "Не выбран элемент акта",
                                    "Изменение причины вручную",
                                    RaldaVia.Exceptions.IssueType.USER,
                                    null,
                                    null);
                            }

                            DenialServices.yn.fzw(DenialServices.akg.iuj(actItem), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET_ACT_ITEM.sicActItemErrors));
                            DenialServices.yn.fzw(DenialServices.akg.iuj(actItem), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET_ACT_ITEM.silItemChangeReasonByHand));
                            DenialServices.f14992b96563406c908a1277beabf03d.ikn(actItem);

                            // The old errors go through ivg before the replacement is created; the
                            // loop reads alb.ixw of the act item, whose sicActItemErrors was
                            // loaded just above.
                            foreach(IXRARIX.Entities.ACT_ITEM_ERROR oldError in DenialServices.alb.ixw(actItem))
                            {
                                DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivg(oldError));
                            }
                            // A missing ITEM_CHANGE_REASON_BY_HAND is created in the act item's
                            // context, attached through ama.jeh and registered with ivh. An
                            // existing one is registered as loaded. Both then receive the
                            // three-call pattern.
                            if(DenialServices.alz.jef(actItem)==null)
                            {
                                DenialServices.ama.jeh(
                                    actItem,
                                    (IXRARIX.Entities.ITEM_CHANGE_REASON_BY_HAND)DenialServices.akn.ivs(((ContextHolder.EntityItem)actItem).c0b434fb0cc74b56885d7cedd40a0be0,"IES.ITEM_CHANGE_REASON_BY_HAND",true)
                                );

                                DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivh(DenialServices.alz.jef(actItem)));
                            }
                            else
                            {
                                DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ff46c9173e5c4e42a8e2dc5adad6267f(DenialServices.alz.jef(actItem)));
                            }
                        
                            DenialServices.yk.fzn
                            (
                                DenialServices.ee132c91bb0946a9be4f90467ba26cb4.jej(DenialServices.alz.jef(actItem)),
                                DenialServices.rx.f0bac6d6e3fe4b6ab92386a0c688d8ec()
                            );

                            DenialServices.b02f010ffab5407287b271813ce7ef09.a2ff2ba44d5243d1a5beac40bf05bb5c(
                                DenialServices.alz.jef(actItem),
                                DenialServices.akp.ivx()
                            );

                            DenialServices.amb.jem(
                                DenialServices.alz.jef(actItem),
                                DenialServices.akq.iwa()
                            );

                            // The new ACT_ITEM_ERROR is created in the act item's context and
                            // linked to the EXPERTISE_ERROR through alc.ixy and to the act item
                            // through amc.jeo. Each of the two is passed through
                            // IESExtensions.GetTheSameObjectEx.
                            IXRARIX.Entities.ACT_ITEM_ERROR newError = (IXRARIX.Entities.ACT_ITEM_ERROR)DenialServices.akn.ivs(((ContextHolder.EntityItem)actItem).c0b434fb0cc74b56885d7cedd40a0be0,"IES.ACT_ITEM_ERROR",true);
                            DenialServices.alc.ixy(
                                newError,
                                IXRARIX.Entities.IESExtensions.GetTheSameObjectEx<IXRARIX.Entities.EXPERTISE_ERROR>(expertiseError));

                            DenialServices.amc.jeo(
                                newError,
                                IXRARIX.Entities.IESExtensions.GetTheSameObjectEx<IXRARIX.Entities.SCHET_ACT_ITEM>(actItem)
                                );

                            DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivh(newError));

                        }
                        else if(DenialServices.a5073ae143c44778828b3f679a14081c.fe87bb444be84ddc854524b55e429e4d(
                            DenialServices.c76a0399e13c46e7af1ff8c40bd528b4.a85fd26335e643ad8f6d4ad9a678e280(process),
                            "AddReasonByHand" 
                            )) // Дополнение причины вручную
                        {

                            // AddReasonByHand: same act item guard as ChangeReasonByHand, but the
                            // existing errors stay in place. An ITEM_ADD_REASON_BY_HAND record is
                            // reused or created and given the EXPERTISE_ERROR through ame.jet, and
                            // one more ACT_ITEM_ERROR is added.
                            if(actItem==null)
                            {
                                throw new RaldaVia.Exceptions.ClientInformationException(
                                    "Не выбран элемент акта",
                                    "Дополнение причины вручную",
                                    RaldaVia.Exceptions.IssueType.USER,
                                    null,
                                    null);
                            }

                            DenialServices.yn.fzw(DenialServices.akg.iuj(actItem), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET_ACT_ITEM.silItemAddReasonByHand));

                            DenialServices.f14992b96563406c908a1277beabf03d.ikn(actItem);

                            // The EXPERTISE_ERROR is read from the process after the act item has
                            // been loaded. It goes both onto the add-reason record and onto the
                            // new ACT_ITEM_ERROR.
                            IXRARIX.Entities.EXPERTISE_ERROR expertiseError = (IXRARIX.Entities.EXPERTISE_ERROR)DenialServices.akj.iut(process,"IES.EXPERTISE_ERROR");

                            if(DenialServices.amd.ec4b607f07524c41aa0307b573f5d82b(actItem)==null)
                            {
                                DenialServices.c084334e47224aec8d95fc8e1ebf3c0a.jer(
                                    actItem,
                                    (IXRARIX.Entities.ITEM_ADD_REASON_BY_HAND)DenialServices.akn.ivs(((ContextHolder.EntityItem)actItem).c0b434fb0cc74b56885d7cedd40a0be0,"IES.ITEM_ADD_REASON_BY_HAND",true)
                                );

                                DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivh(DenialServices.amd.ec4b607f07524c41aa0307b573f5d82b(actItem)));
                            }
                            else
                            {
                                DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ff46c9173e5c4e42a8e2dc5adad6267f(DenialServices.amd.ec4b607f07524c41aa0307b573f5d82b(actItem)));
                            }

                            DenialServices.ame.jet(
                                DenialServices.amd.ec4b607f07524c41aa0307b573f5d82b(actItem),
                                IXRARIX.Entities.IESExtensions.GetTheSameObjectEx<IXRARIX.Entities.EXPERTISE_ERROR>(expertiseError)
                            );

                            DenialServices.yk.fzn
                            (
                                DenialServices.c6c89b2ba4d441538692ba2e335df097.jev(DenialServices.amd.ec4b607f07524c41aa0307b573f5d82b(actItem)),
                                DenialServices.rx.f0bac6d6e3fe4b6ab92386a0c688d8ec()
                            );

                            DenialServices.amf.jex(
                                DenialServices.amd.ec4b607f07524c41aa0307b573f5d82b(actItem),
                                DenialServices.akp.ivx()
                            );

                            DenialServices.amg.jez(
                                DenialServices.amd.ec4b607f07524c41aa0307b573f5d82b(actItem),
                                DenialServices.akq.iwa()
                            );

                            IXRARIX.Entities.ACT_ITEM_ERROR newError = (IXRARIX.Entities.ACT_ITEM_ERROR)DenialServices.akn.ivs(((ContextHolder.EntityItem)actItem).c0b434fb0cc74b56885d7cedd40a0be0,"IES.ACT_ITEM_ERROR",true);
                            DenialServices.alc.ixy(
                                newError,
                                IXRARIX.Entities.IESExtensions.GetTheSameObjectEx<IXRARIX.Entities.EXPERTISE_ERROR>(expertiseError));

                            DenialServices.amc.jeo(
                                newError,
                                IXRARIX.Entities.IESExtensions.GetTheSameObjectEx<IXRARIX.Entities.SCHET_ACT_ITEM>(actItem)
                                );

                            DenialServices.akl.ivn(saveProcess, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivh(newError));

                        }

                        // The single hand-over of saveProcess. Objects registered in any branch
                        // reach acj.gxl only if the branch finishes, since a throw anywhere above
                        // in the try skips this line. With an action name matching none of the
                        // four branches, saveProcess still arrives here.
                        DenialServices.acj.gxl(saveProcess);

                        // Output is built from processOutput, process, and
                        // aa64b250c0d64cd3a29edff63eb41d70.d1ef applied to this handler and to the
                        // process object, fetched once more through akf.b4ea and cast to
                        // ContextHolder.EntityItem.
                        DenialServices.ca62d9a01f1e4676b2e50a21cf39e734.cea5fcc637364064ba386d960c559e97(
                            processOutput,
                            process,
                            DenialServices.aa64b250c0d64cd3a29edff63eb41d70
                                .d1efb60340ed40cbb4ee394b7d2a8e2b(this,
                                    (ContextHolder.EntityItem)DenialServices.akf.b4ea05b7d24a48a8bf32dbb5b1aa494d(process))
                        );

                }
                finally
                {
                    // Runs after the try whether it finished or threw, and passes the same Guid
                    // expression of schet as the call at the start of the try.
                    cc.ik.dlh.__n91feeabadbcb8a3af70ed457
                    (
                        (System.Guid)DenialServices.f067f72a659f41fd93b06141d5a23910.ef2d073c5e9a4fc0a9a503468892afac(schet)
                    );
                }
}

/// <summary>
/// Runs its checks only at the default stage. It resolves actItem, schet and accomplished from the
/// process, testing SCHET_SLUCH before SCHET_ACT_ITEM, the reverse of ExecuteAction's order. An
/// unsupported object type is not an error here; the locals simply stay null.
/// DenialServices.amj.jfj is called for every stage afterwards unless a check has thrown.
/// </summary>
public override void ValidateAction(e18ff434fd54409eae16bf4748712cf6.__nf640b3d2421f750d9ae1d76b stage, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
{
  // Any other stage value skips straight to amj.jfj.
  if(stage==default(e18ff434fd54409eae16bf4748712cf6.__nf640b3d2421f750d9ae1d76b))
  {

    IXRARIX.Entities.SCHET_ACT_ITEM actItem = null;
    IXRARIX.Entities.SCHET schet = null;
    IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED accomplished = null;


    // On the SCHET_SLUCH path accomplished stays null, so only the act item and schet checks
    // apply. The sicCorrectSchets path is loaded through the IES.MTR_SCHET_IN type segment.
    IXRARIX.Entities.SCHET_SLUCH processSluch = DenialServices.akf.b4ea05b7d24a48a8bf32dbb5b1aa494d(process) as IXRARIX.Entities.SCHET_SLUCH;
    if (processSluch!=null)
    {
        DenialServices.afb.hrf(processSluch, new LookupFactory.LookupArguments());
        DenialServices.yn.fzw(DenialServices.akg.iuj(processSluch), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH.silSchetActItem, IXRARIX.Entities.SCHET_ACT_ITEM.siaIsAddToAct}));
        DenialServices.yn.fzw(DenialServices.akg.iuj(processSluch), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet, new __ne4b509182bf1269033716a3e.__n959b58d709ee9a30ab2ec359("IES.MTR_SCHET_IN"), IXRARIX.Entities.SCHET.sicCorrectSchets}));
        DenialServices.f14992b96563406c908a1277beabf03d.ikn(processSluch);

        actItem = DenialServices.aki.b6100cf469f74e948cacdc241aa0ea5a(processSluch);
        schet = DenialServices.ecd223d40fd94e8996495d0581432041.grl(DenialServices.abm.gsv(processSluch));
    }
    else
    {
        IXRARIX.Entities.SCHET_ACT_ITEM processActItem = DenialServices.akf.b4ea05b7d24a48a8bf32dbb5b1aa494d(process) as IXRARIX.Entities.SCHET_ACT_ITEM;
        if (processActItem!=null)
        {
            DenialServices.afb.hrf(processActItem, new LookupFactory.LookupArguments());
            DenialServices.yn.fzw(DenialServices.akg.iuj(processActItem), new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)IXRARIX.Entities.SCHET_ACT_ITEM.siaIsAddToAct));
            DenialServices.yn.fzw(DenialServices.akg.iuj(processActItem), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_ACT_ITEM.sipSchetAct, IXRARIX.Entities.SCHET_ACT.sipSchet, new __ne4b509182bf1269033716a3e.__n959b58d709ee9a30ab2ec359("IES.MTR_SCHET_IN"), IXRARIX.Entities.SCHET.sicCorrectSchets}));
            DenialServices.f14992b96563406c908a1277beabf03d.ikn(processActItem);

            actItem = processActItem;

            // schet is reached through amh.jfd and bdceafb5c8be477bab92906f0ff01bc4.jff, following
            // the sipSchetAct → sipSchet path loaded above rather than the SCHET_SLUCH chain used
            // in ExecuteAction.
            schet = DenialServices.bdceafb5c8be477bab92906f0ff01bc4.jff(
                        DenialServices.amh.jfd(processActItem));
        }
        else
        {
            IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED processAccomplished = DenialServices.akf.b4ea05b7d24a48a8bf32dbb5b1aa494d(process) as IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED;
            if (processAccomplished!=null)
            {
                DenialServices.afb.hrf(processAccomplished, new LookupFactory.LookupArguments());
                DenialServices.yn.fzw(DenialServices.akg.iuj(processAccomplished), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet}));
                DenialServices.yn.fzw(DenialServices.akg.iuj(processAccomplished), new FieldSelectorFactory.FieldList(new FieldRef[]{IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, IXRARIX.Entities.SCHET_ACT_ITEM.siaIsAddToAct}));
                DenialServices.f14992b96563406c908a1277beabf03d.ikn(processAccomplished);

                // accomplished is set but actItem stays null. schet is set only when abb.grj
                // returns a value, so the schet checks below are skipped when it does not.
                accomplished = processAccomplished;

                if(DenialServices.abb.grj(processAccomplished)!=null)
                {
                    schet = DenialServices.ecd223d40fd94e8996495d0581432041.grl(DenialServices.abb.grj(processAccomplished));
                }

            }

        }
    }



                // UnAcceptByHand is refused in three cases: the act item's akk value is not
                // flagged by gbg and passes afr; any act item of accomplished meets the same test;
                // or schet has an ajc count of aim.c1430072476e4fe1b2b9361bac226007 above 0.
                if (DenialServices.a5073ae143c44778828b3f679a14081c.fe87bb444be84ddc854524b55e429e4d(
                            DenialServices.c76a0399e13c46e7af1ff8c40bd528b4.a85fd26335e643ad8f6d4ad9a678e280(process),
                            "UnAcceptByHand" 
                            ))
                        {
                            if(actItem!=null && !DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.akk.da07109c977740c08fbe373498e2804f(actItem))
                                && DenialServices.afr.f37c60b6542b450ea34b667538b7b437(DenialServices.akk.da07109c977740c08fbe373498e2804f(actItem)))
                            {
                                throw new RaldaVia.Exceptions.ClientInformationException(
                                    "Случай уже отклонен, обновите список",
                                    "Ручное редактирование акта",
                                    RaldaVia.Exceptions.IssueType.USER,
                                    null,
                                    null
                                );
                            }

                            // On the SCHET_SLUCH_ACCOMPLISHED path, one act item that meets the
                            // test is enough to refuse the whole request, even if selectedSluchs
                            // would not include it.
                            if(accomplished!=null)
                            {
                                foreach(IXRARIX.Entities.SCHET_ACT_ITEM item in DenialServices.b85fc2a956f247aea193738bf23f9378.ixc(accomplished))
                                {
                                    if(!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.akk.da07109c977740c08fbe373498e2804f(item)) && 
                                    DenialServices.afr.f37c60b6542b450ea34b667538b7b437(DenialServices.akk.da07109c977740c08fbe373498e2804f(item)))
                                    {
                                        throw new RaldaVia.Exceptions.ClientInformationException(
                                            "Случай уже отклонен, обновите список",
                                            "Ручное редактирование акта",
                                            RaldaVia.Exceptions.IssueType.USER,
                                            null,
                                            null
                                        );
                                    }
                                }
                            }


                            if(schet!=null && DenialServices.ajc.c2ad7c80e03e4168959f74272440d30f(DenialServices.aim.c1430072476e4fe1b2b9361bac226007(schet))>0)
                            {
                                throw new RaldaVia.Exceptions.ClientInformationException(
                                    "Нельзя редактировать акт к этому счету, у него имеются исправленные счета",
                                    "Отказ вручную",
                                    RaldaVia.Exceptions.IssueType.USER,
                                    null,
                                    null
                                );
                            }

                        }
                       
                        else if (DenialServices.a5073ae143c44778828b3f679a14081c.fe87bb444be84ddc854524b55e429e4d(
                            DenialServices.c76a0399e13c46e7af1ff8c40bd528b4.a85fd26335e643ad8f6d4ad9a678e280(process),
                            "AcceptByHand" 
                            ))
                        {
                        
                            // AcceptByHand checks the schet count first. It then refuses an act
                            // item whose akk value, when not flagged by gbg, fails afr, and then
                            // an accomplished for which ami.jfh returns false. The act items of an
                            // accomplished are not tested one by one here.
                            if(schet!=null && DenialServices.ajc.c2ad7c80e03e4168959f74272440d30f(DenialServices.aim.c1430072476e4fe1b2b9361bac226007(schet))>0)
                            {
                                throw new RaldaVia.Exceptions.ClientInformationException(
                                    "Нельзя редактировать акт к этому счету, у него имеются исправленные счета",
                                    "Принятие вручную",
                                    RaldaVia.Exceptions.IssueType.USER,
                                    null,
                                    null
                                );
                            }
                            if(actItem!=null && !DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.akk.da07109c977740c08fbe373498e2804f(actItem))
                                && !DenialServices.afr.f37c60b6542b450ea34b667538b7b437(DenialServices.akk.da07109c977740c08fbe373498e2804f(actItem)))
                            {
                                throw new RaldaVia.Exceptions.ClientInformationException(
                                    "Случай уже отклонен, обновите список",
                                    "Принятие вручную",
                                    RaldaVia.Exceptions.IssueType.USER,
                                    null,
                                    null
                                );
                            }

                            if(accomplished!=null && !DenialServices.ami.jfh(accomplished))
                            {
                                throw new RaldaVia.Exceptions.ClientInformationException(
                                    "Законченный случай уже принят к оплате, обновите список",
                                    "Принятие вручную",
                                    RaldaVia.Exceptions.IssueType.USER,
                                    null,
                                    null
                                );
                            }


                        }
  }

  // Reached after the default-stage checks and for every other stage, with this handler and the
  // unchanged arguments.
  DenialServices.amj.jfj(this, stage, process, processOutput);
}

}
}
