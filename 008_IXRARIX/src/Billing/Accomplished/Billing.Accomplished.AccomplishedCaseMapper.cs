/*
 * Builds a new OMS_SCHET_SLUCH record, with child records under it, from one source SCHET_SLUCH
 * case, all inside a single static method. The target is loaded through EntityLoader.lpc using the
 * context from Services2.ang.jow(oms_schet_zap). It is then linked to the entry oms_schet_zap and
 * to sch_sch_acc, and filled field by field; most scalar fields are written only when
 * NullCheck.itq on the source value returns false. When bbx.lry(item) is non-null, a KSG record is
 * created with its own KSLP and KSG_CRIT children. The previous_year flag changes how the amv
 * decimal amounts and the SCHET_SLUCH_SANK rows are written. Last, the method walks item's child
 * collections, attaches one record per element to the new case and writes a ProcessLog entry for
 * each.
 */
using System.Collections.Generic;

namespace Billing.Accomplished
{
    /// <summary>
    /// Holds only the static ExportCase method. Nothing in it reads or writes instance state from
    /// ProcessHandlerBase, so the result depends only on the arguments and on the Services2 calls
    /// made.
    /// </summary>
    class AccomplishedCaseMapper : ProcessCore.ProcessHandlerBase
    {
        /// <summary>
        /// Returns nothing, so every effect reaches the caller through the link, writer and log
        /// calls made here. previous_year defaults to false. With false, the amv amounts are
        /// written straight from item and existing sanction rows are wrapped rather than passed
        /// through bmf.f20a87656e....
        /// </summary>
        public static void
            ExportCase(RaldaVia.Common.Process
                    insuranceProcess,
                global::IXRARIX.Entities.OMS_SCHET_ZAP oms_schet_zap,
                global::IXRARIX.Entities.SCHET_SLUCH item,
                global::IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED sch_sch_acc, bool previous_year =
                    false)
        {
            // Each EntityLoader.lpc and bmf.f20a87656e... call in this method uses this same
            // context, Services2.ang.jow(oms_schet_zap), plus a type-name string. The result is
            // cast directly, so a non-null loader result of another type would throw
            // InvalidCastException here, before anything has been written.
            global::IXRARIX.Entities.OMS_SCHET_SLUCH oms_schet_sluch =
                (global::IXRARIX.Entities.OMS_SCHET_SLUCH)
                Services2.EntityLoader.lpc
                    (Services2.ang.jow
                            (oms_schet_zap),
                        "IES.OMS_SCHET_SLUCH", true);
            // Attaches the new case to the parent entry, and the next line attaches it to
            // sch_sch_acc. Both calls go through the generic ResultModel wrapper with a null
            // second argument, the form used for the reference writes that follow.
            Services2.bjl.c8b1d9d45faa4ef698d7d8b4207f3422(oms_schet_sluch, ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.OMS_SCHET_ZAP>(oms_schet_zap, (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
            Services2.blb.c6ede30568024d718f0ea7ab222f5941(oms_schet_sluch, ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED>(sch_sch_acc, (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
            // Only an item whose runtime type is MTR_SCHET_SLUCH can get the extra reference
            // below. For any other SCHET_SLUCH the as-cast yields null and the block is skipped.
            // bnp.mwo is evaluated twice: once for the null test and once for the value that is
            // written.
            global::IXRARIX.Entities.MTR_SCHET_SLUCH mtr_schet_sluch =
                item as global::IXRARIX.Entities.MTR_SCHET_SLUCH;
            if (mtr_schet_sluch != null &&
                Services2.bnp.mwo
                        (mtr_schet_sluch) != null)
            {
                Services2.bnq.mwq(oms_schet_sluch,
                    ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.MTR_SCHET_SLUCH>(Services2.bnp.mwo(mtr_schet_sluch), (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
            }
            // The case is logged after its two parent links are set and before any field below is
            // written. Its log message is built by ProcessLogMessages.loo.
            Services2.ProcessLog.lov(insuranceProcess,
                Services2.ProcessLogMessages.loo(oms_schet_sluch));
            // Case-level dates are written without a NullCheck.itq guard, unlike the string, int
            // and decimal fields. Whatever bcz.lyn returns for item goes through DateFormatter.iuw
            // and into the target without being checked first. bcz.lys further down is the one
            // case-level date that is guarded.
            Services2.DateWriter.irn(
                Services2.bcz.lyn(oms_schet_sluch),
                Services2.DateFormatter.iuw(Services2.bcz.lyn(item)));
            // Reference lookups share one pattern. The source value is read once into a local, and
            // the setter is called even when that local is null; it then receives null instead of
            // a wrapped value. So an absent lookup on item still produces a setter call rather
            // than being skipped. V019_VMP_METHOD, V018_VMP_TYPE, V002_PROFILE and
            // V020_BED_PROFILE are handled this way in turn.
            global::IXRARIX.Entities.V019_VMP_METHOD vmpMethod = Services2.ble.mrm(item);
            Services2.blf.mro(oms_schet_sluch, vmpMethod == null ? null : ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.V019_VMP_METHOD>(vmpMethod, (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
            global::IXRARIX.Entities.V018_VMP_TYPE vmpType = Services2.blc.f6078570f2ce4aa2a317f492894bd15a(item);
            Services2.bld.c2362fca32774e1bb57577f63da0cbdd(oms_schet_sluch, vmpType == null ? null : ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.V018_VMP_TYPE>(vmpType, (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
            global::IXRARIX.Entities.V002_PROFILE profile = Services2.amt.cc73dd665da347cf9e24957801ecdabb(item);
            Services2.blg.f928659713734b8cb3da1fd5d288c432(oms_schet_sluch, profile == null ? null : ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.V002_PROFILE>(profile, (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
            global::IXRARIX.Entities.V020_BED_PROFILE bedProfile = Services2.blh.fe03de17f9e447b3ae7d6663a6826586(item);
            Services2.bli.mrs(oms_schet_sluch, bedProfile == null ? null : ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.V020_BED_PROFILE>(bedProfile, (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
            // Guarded scalar pattern: the same getter is applied to item for the check and for the
            // value, and to oms_schet_sluch for the destination. When NullCheck.itq returns true
            // for the source, the target field is not written at all and keeps whatever the loader
            // gave it.
            if (!Services2.NullCheck.itq
                    (Services2.bcd.ltp(item)))
            {
                // Integer fields pass through IntConverter.jcw before IntWriter.jqk. The same
                // shape is used below for bcd.ltq and bcd.ltr on the case and for bod.mxk on each
                // service.
                Services2.IntWriter.jqk
                    (Services2.bcd.ltp(oms_schet_sluch),
                        Services2.IntConverter.jcw
                                (Services2.bcd.ltp(item)));
            }

            // V025_KPC follows the null-passing reference pattern, so blk.mrv is called whether or
            // not item has a value.
            global::IXRARIX.Entities.V025_KPC kpc = Services2.blj.fbd5dee664334d198cb6ee66ba5036a6(item);
            Services2.blk.mrv(oms_schet_sluch, kpc == null ? null : ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.V025_KPC>(kpc, (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
            // String fields pass through StringFormatter.itw before StringWriter2.irw. The ams
            // getter here, ams.jmf and ams.jmg below each have their own guard, so any subset of
            // the three can end up written.
            if (!Services2.NullCheck.itq
                    (Services2.ams.fd565fc00a674ab29189bda2999d435a(item)))
            {
                Services2.StringWriter2.irw
                    (Services2.ams.fd565fc00a674ab29189bda2999d435a(oms_schet_sluch),
                        Services2.StringFormatter.itw
                                (Services2.ams.fd565fc00a674ab29189bda2999d435a(item)));
            }

            // Another unguarded date. It reads only item and writes only its own field of
            // oms_schet_sluch.
            Services2.DateWriter.irn(
                Services2.bcz.b00e4e5f70a54e47ade6387e9e4266ee(oms_schet_sluch),
                Services2.DateFormatter.iuw(Services2.bcz.b00e4e5f70a54e47ade6387e9e4266ee(item)));
            if (!Services2.NullCheck.itq
                    (Services2.ams.jmf(item)))
            {
                Services2.StringWriter2.irw
                    (Services2.ams.jmf(oms_schet_sluch),
                        Services2.StringFormatter.itw
                                (Services2.ams.jmf(item)));
            }

            if (!Services2.NullCheck.itq
                    (Services2.ams.jmg(item)))
            {
                Services2.StringWriter2.irw
                    (Services2.ams.jmg(oms_schet_sluch),
                        Services2.StringFormatter.itw
                                (Services2.ams.jmg(item)));
            }

            // Number fields use NumberFormatter.ixc and NumberWriter.lqc. blm.msb here and blm.msc
            // and blm.msd below are each guarded separately.
            if (!Services2.NullCheck.itq
                    (Services2.blm.msb(item)))
            {
                Services2.NumberWriter.lqc
                    (Services2.blm.msb(oms_schet_sluch),
                        Services2.NumberFormatter.ixc(Services2.blm.msb(item)));
            }

            // Three unguarded dates in a row. Each reads bcz.lyo, lyp or lyq from item and writes
            // the field of the same name on the target.
            Services2.DateWriter.irn(
                Services2.bcz.lyo(oms_schet_sluch),
                Services2.DateFormatter.iuw(Services2.bcz.lyo(item)));
            Services2.DateWriter.irn(
                Services2.bcz.lyp(oms_schet_sluch),
                Services2.DateFormatter.iuw(Services2.bcz.lyp(item)));
            Services2.DateWriter.irn(
                Services2.bcz.lyq(oms_schet_sluch),
                Services2.DateFormatter.iuw(Services2.bcz.lyq(item)));
            // Second guarded integer field; bcd.ltq on item is read twice, once for the check and
            // once for the converted value.
            if (!Services2.NullCheck.itq
                    (Services2.bcd.ltq(item)))
            {
                Services2.IntWriter.jqk
                    (Services2.bcd.ltq(oms_schet_sluch),
                        Services2.IntConverter.jcw
                                (Services2.bcd.ltq(item)));
            }

            // Two more unguarded dates, bcz.lyr and the second long-named bcz getter, following
            // the same read-format-write shape.
            Services2.DateWriter.irn(
                Services2.bcz.lyr(oms_schet_sluch),
                Services2.DateFormatter.iuw(Services2.bcz.lyr(item)));
            Services2.DateWriter.irn(
                Services2.bcz.abd566f97af648148d81b229bdc2c688(oms_schet_sluch),
                Services2.DateFormatter.iuw(Services2.bcz.abd566f97af648148d81b229bdc2c688(item)));
            // Number field blm.msc, written only when its own guard passes.
            if (!Services2.NullCheck.itq
                    (Services2.blm.msc(item)))
            {
                Services2.NumberWriter.lqc
                    (Services2.blm.msc(oms_schet_sluch),
                        Services2.NumberFormatter.ixc(Services2.blm.msc(item)));
            }

            // Three speciality references are set in turn, each passed to its own setter with null
            // when absent. V015_MEDSPEC and V021_MED_SPEC come from separate getters (blp, blr)
            // and go to separate setters (blq, bls), so both can be set on one case.
            global::IXRARIX.Entities.V004_SPECIALITY speciality = Services2.bln.msf(item);
            Services2.blo.msi(oms_schet_sluch, speciality == null ? null : ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.V004_SPECIALITY>(speciality, (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
            global::IXRARIX.Entities.V015_MEDSPEC medspec = Services2.blp.msk(item);
            Services2.blq.cbccde5ac1654e179aa821f3e2269990(oms_schet_sluch, medspec == null ? null : ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.V015_MEDSPEC>(medspec, (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
            global::IXRARIX.Entities.V021_MED_SPEC medSpec = Services2.blr.msn(item);
            Services2.bls.a8a33075de71440e87a280f086a6e08e(oms_schet_sluch, medSpec == null ? null : ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.V021_MED_SPEC>(medSpec, (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
            // Unlike the other bcz dates on the case, lys is written only when NullCheck.itq on
            // item's value returns false. An absent value therefore leaves this target field
            // untouched instead of being formatted and written.
            if (!Services2.NullCheck.itq
                    (Services2.bcz.lys(item)))
            {
                Services2.DateWriter.irn(
                    Services2.bcz.lys(oms_schet_sluch),
                    Services2.DateFormatter.iuw(Services2.bcz.lys(item)));
            }

            // Decimal fields go through DecimalConverter.jjo and DecimalWriter.lps. The two
            // long-named amv fields here and amv.jmw below are guarded one by one.
            if (!Services2.NullCheck.itq
                    (Services2.amv.ca741c0f53b54ca0be7825178892207f(item)))
            {
                Services2.DecimalWriter.lps
                    (Services2.amv.ca741c0f53b54ca0be7825178892207f(oms_schet_sluch),
                        Services2.DecimalConverter.jjo(Services2.amv.ca741c0f53b54ca0be7825178892207f(item)));
            }

            if (!Services2.NullCheck.itq
                    (Services2.amv.e391010ed8724c4287990f75cc7cec11(item)))
            {
                Services2.DecimalWriter.lps
                    (Services2.amv.e391010ed8724c4287990f75cc7cec11(oms_schet_sluch),
                        Services2.DecimalConverter.jjo(Services2.amv.e391010ed8724c4287990f75cc7cec11(item)));
            }

            // Third guarded integer field, bcd.ltr.
            if (!Services2.NullCheck.itq
                    (Services2.bcd.ltr(item)))
            {
                Services2.IntWriter.jqk
                    (Services2.bcd.ltr(oms_schet_sluch),
                        Services2.IntConverter.jcw
                                (Services2.bcd.ltr(item)));
            }

            // Decimal amv.jmw on the case. It is separate from amv.jmv, which is handled in the
            // previous_year branches further down.
            if (!Services2.NullCheck.itq
                    (Services2.amv.jmw(item)))
            {
                Services2.DecimalWriter.lps
                    (Services2.amv.jmw(oms_schet_sluch),
                        Services2.DecimalConverter.jjo(Services2.amv.jmw(item)));
            }

            // Last unguarded case-level date, bcz.lyt, written before the V027_C_ZAB reference.
            Services2.DateWriter.irn(
                Services2.bcz.lyt(oms_schet_sluch),
                Services2.DateFormatter.iuw(Services2.bcz.lyt(item)));
            // V027_C_ZAB uses the null-passing reference pattern; blu.mss is called with null when
            // blt.msq finds nothing.
            global::IXRARIX.Entities.V027_C_ZAB cZab = Services2.blt.msq(item);
            Services2.blu.mss(oms_schet_sluch, cZab == null ? null : ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.V027_C_ZAB>(cZab, (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
            // Number field blm.msd, the last guarded scalar before the KSG block.
            if (!Services2.NullCheck.itq
                    (Services2.blm.msd(item)))
            {
                Services2.NumberWriter.lqc
                    (Services2.blm.msd(oms_schet_sluch),
                        Services2.NumberFormatter.ixc(Services2.blm.msd(item)));
            }

            // One enumerator variable serves every loop below. Each loop assigns it afresh from
            // EnumeratorFactory right before its try and disposes it in that try's finally. Moving
            // a loop out of its try would drop the disposal for that sequence.
            IEnumerator<Evaluation.EntityItem> enumerator;
            // The KSG block runs only when bbx.lry(item) is non-null. Inside it, bbx.lry(item) is
            // called again as the source for every KSG field and for both child collections,
            // instead of being held in a local.
            if (Services2.bbx.lry(item) != null)
            {
                // The KSG record is loaded with the same context as the case. blv.msu is then
                // called with ksg as its first argument and the wrapped case as its second, so the
                // link is set on ksg and points at the new case.
                global::IXRARIX.Entities.KSG ksg =
                    (global::IXRARIX.Entities.KSG)
                    Services2.EntityLoader.lpc
                        (Services2.ang.jow
                                (oms_schet_zap),
                            "IES.KSG", true);
                Services2.blv.msu(ksg, ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.OMS_SCHET_SLUCH>(oms_schet_sluch, (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
                // KSG is logged right after being linked and before its fields are written, the
                // same order used for the case itself.
                Services2.ProcessLog.lov(insuranceProcess,
                    Services2.ProcessLogMessages.loo(ksg));
                // Unlike the case-level dates, the KSG date is guarded: it is written only when
                // NullCheck.itq on the source record's value returns false.
                if (!Services2.NullCheck.itq
                        (Services2.blw.abfe86a21c1d4b3bbf1413b0203461e3(Services2.bbx.lry(item))))
                {
                    Services2.DateWriter.irn
                        (Services2.blw.abfe86a21c1d4b3bbf1413b0203461e3(ksg),
                            Services2.DateFormatter.iuw(Services2.blw.abfe86a21c1d4b3bbf1413b0203461e3(Services2.bbx.lry(item))));
                }

                if (!Services2.NullCheck.itq
                        (Services2.blx.f6c26ea2ea7c484f9cd239b2ab824b13(Services2.bbx.lry(item))))
                {
                    // Number field from the blx getter, carried from the source record to ksg when
                    // its guard passes.
                    Services2.NumberWriter.lqc
                        (Services2.blx.f6c26ea2ea7c484f9cd239b2ab824b13(ksg),
                            Services2.NumberFormatter.ixc(Services2.blx.f6c26ea2ea7c484f9cd239b2ab824b13(Services2.bbx.lry(item))));
                }

                // avj.kvw with FileExistenceChecker.kpz carries this bly value from the source
                // record to ksg. The same pair of calls is used for bly.msz further down.
                if (!Services2.NullCheck.itq
                        (Services2.bly.d4fe4603c215427c8f90073437d5ca55(Services2.bbx.lry(item))))
                {
                    Services2.avj.kvw
                        (Services2.bly.d4fe4603c215427c8f90073437d5ca55(ksg),
                            Services2.FileExistenceChecker.kpz(Services2.bly.d4fe4603c215427c8f90073437d5ca55(Services2.bbx.lry(item))));
                }

                // V026_KPG uses the null-passing reference pattern; bma's setter receives null
                // when the source record has none.
                global::IXRARIX.Entities.V026_KPG kpg = Services2.blz.c8e0e88084b84e529f3415712ff21c0f(Services2.bbx.lry(item));
                Services2.bma.c42cc3f13463409d80a0bc81c1272426(ksg, kpg == null ? null : ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.V026_KPG>(kpg, (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
                // Decimal fields of the source record pass to ksg through bmb getters, with a
                // sixth bmb field after bly.msz. Each guard is separate, so a missing value leaves
                // only its own KSG field unwritten.
                if (!Services2.NullCheck.itq
                        (Services2.bmb.mti(Services2.bbx.lry(item))))
                {
                    Services2.DecimalWriter.lps
                        (Services2.bmb.mti(ksg),
                            Services2.DecimalConverter.jjo(Services2.bmb.mti(Services2.bbx.lry(item))));
                }

                if (!Services2.NullCheck.itq
                        (Services2.bmb.mtj(Services2.bbx.lry(item))))
                {
                    Services2.DecimalWriter.lps
                        (Services2.bmb.mtj(ksg),
                            Services2.DecimalConverter.jjo(Services2.bmb.mtj(Services2.bbx.lry(item))));
                }

                if (!Services2.NullCheck.itq
                        (Services2.bmb.mtk(Services2.bbx.lry(item))))
                {
                    Services2.DecimalWriter.lps
                        (Services2.bmb.mtk(ksg),
                            Services2.DecimalConverter.jjo(Services2.bmb.mtk(Services2.bbx.lry(item))));
                }

                if (!Services2.NullCheck.itq
                        (Services2.bmb.fa998d182acf4acfa8ab8be38d66bc65(Services2.bbx.lry(item))))
                {
                    Services2.DecimalWriter.lps
                        (Services2.bmb.fa998d182acf4acfa8ab8be38d66bc65(ksg),
                            Services2.DecimalConverter.jjo(Services2.bmb.fa998d182acf4acfa8ab8be38d66bc65(Services2.bbx.lry(item))));
                }

                if (!Services2.NullCheck.itq
                        (Services2.bmb.a7e7a968fb5b4d4a9fcc371134999bea(Services2.bbx.lry(item))))
                {
                    Services2.DecimalWriter.lps
                        (Services2.bmb.a7e7a968fb5b4d4a9fcc371134999bea(ksg),
                            Services2.DecimalConverter.jjo(Services2.bmb.a7e7a968fb5b4d4a9fcc371134999bea(Services2.bbx.lry(item))));
                }

                // Two V024_DOP_KR references come from two different getters, bmc.mtn and bmc.mto,
                // and go to two different bmd setters. Both use the null-passing pattern, so each
                // can be written as null on its own.
                global::IXRARIX.Entities.V024_DOP_KR dopKr = Services2.bmc.mtn(Services2.bbx.lry(item));
                Services2.bmd.f97ccfdecc834bbf82daff4e893efd26(ksg, dopKr == null ? null : ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.V024_DOP_KR>(dopKr, (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
                global::IXRARIX.Entities.V024_DOP_KR dopKr2 = Services2.bmc.mto(Services2.bbx.lry(item));
                Services2.bmd.bef22ccc73044259bae1d43e88471dd6(ksg, dopKr2 == null ? null : ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.V024_DOP_KR>(dopKr2, (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
                if (!Services2.NullCheck.itq
                        (Services2.bly.msz(Services2.bbx.lry(item))))
                {
                    Services2.avj.kvw
                        (Services2.bly.msz(ksg),
                            Services2.FileExistenceChecker.kpz(Services2.bly.msz(Services2.bbx.lry(item))));
                }

                if (!Services2.NullCheck.itq
                        (Services2.bmb.f0e4cce3ae924c8ea649633031b00dd7(Services2.bbx.lry(item))))
                {
                    Services2.DecimalWriter.lps
                        (Services2.bmb.f0e4cce3ae924c8ea649633031b00dd7(ksg),
                            Services2.DecimalConverter.jjo(Services2.bmb.f0e4cce3ae924c8ea649633031b00dd7(Services2.bbx.lry(item))));
                }

                // Each KSLP element from bme.mtt of the source record goes through
                // bmf.f20a87656e... with an AttributeList, the case's loader context, 0, the type
                // name IES.KSLP and false. The result is cast back to KSLP, attached to ksg by
                // bmg.mtx and then logged. enumerator.Current is cast directly, so an element of
                // another type throws InvalidCastException.
                enumerator =
                    Services2.EnumeratorFactory.a6db4d72e8194dd393872a65e1ee92e9(Services2.bme.mtt(Services2.bbx.lry(item)));
                try
                {
                    while (Services2.EnumeratorOps.e12fb570ed3f4e35951e34699e44ebb7(enumerator))
                    {
                        global::IXRARIX.Entities.KSLP ksLp =
                            (global::IXRARIX.Entities.KSLP)Services2.bmf.f20a87656e1846e499d922e0f0aa616c
                            ((global::IXRARIX.Entities.KSLP)enumerator.Current,
                                new a407dd9bf20f41339904d9ff5f2a29b2.AttributeList((ExpressionRoot.PathSegment)ExpressionRoot.PathSegment.__n7c9dc89f004e7d7aa8bf3aef),
                                Services2.ang.jow(oms_schet_zap),
                                0, "IES.KSLP", false);
                        Services2.bmg.mtx(ksLp, ksg);
                        Services2.ProcessLog.lov(insuranceProcess,
                            Services2.ProcessLogMessages.loo(ksLp));
                    }
                }
                finally
                {
                    // The finally runs both when the loop ends normally and when bmf, the link or
                    // the log call throws. The enumerator is handed to EnumeratorDisposer in both
                    // outcomes, skipped only when it is null.
                    if (enumerator != null)
                    {
                        Services2.EnumeratorDisposer.c82915cff2c14ccc949f38e4a5ffe8b0(enumerator);
                    }
                }

                // Same per-element shape for KSG_CRIT from bme.mtu, with type name IES.KSG_CRIT
                // and attachment to ksg through bmh.mtz.
                enumerator =
                    Services2.EnumeratorFactory.a6db4d72e8194dd393872a65e1ee92e9(Services2.bme.mtu(Services2.bbx.lry(item)));
                try
                {
                    while (Services2.EnumeratorOps.e12fb570ed3f4e35951e34699e44ebb7(enumerator))
                    {
                        global::IXRARIX.Entities.KSG_CRIT ksgCrit =
                            (global::IXRARIX.Entities.KSG_CRIT)Services2.bmf.f20a87656e1846e499d922e0f0aa616c
                            ((global::IXRARIX.Entities.KSG_CRIT)enumerator.Current,
                                new a407dd9bf20f41339904d9ff5f2a29b2.AttributeList((ExpressionRoot.PathSegment)ExpressionRoot.PathSegment.__n7c9dc89f004e7d7aa8bf3aef),
                                Services2.ang.jow(oms_schet_zap),
                                0, "IES.KSG_CRIT", false);
                        Services2.bmh.mtz(ksgCrit, ksg);
                        Services2.ProcessLog.lov(insuranceProcess,
                            Services2.ProcessLogMessages.loo(ksgCrit));
                    }
                }
                finally
                {
                    if (enumerator != null)
                    {
                        Services2.EnumeratorDisposer.c82915cff2c14ccc949f38e4a5ffe8b0(enumerator);
                    }
                }
            }

            // With previous_year true, two target fields are set to decimal.Zero and bcd.ltn to
            // the literal 2, whatever item holds: the first long-named amv total and amv.jmv. Then
            // each present amount among the amv fields c38eb8c5..., df5e0c2b... and jmx is
            // combined into that total with DecimalOps.ae4a40cb..., in that order. For example,
            // with only c38e... and jmx present, the total goes 0, then ae4a(0, c38e), then
            // ae4a(that result, jmx).
            if (previous_year)
            {
                Services2.DecimalWriter.lps
                    (Services2.amv.ad4b0f1c34224acaa3178f7eaaf2abb4(oms_schet_sluch),
                        decimal.Zero);
                Services2.DecimalWriter.lps
                    (Services2.amv.jmv(oms_schet_sluch), decimal.Zero);
                // The literal 2 is written unconditionally in this branch; the other branch does
                // not write bcd.ltn at all.
                Services2.IntWriter.jqk
                    (Services2.bcd.ltn(oms_schet_sluch),
                        2);
                if (!Services2.NullCheck.itq
                        (Services2.amv.c38eb8c550be4ebc93ad92e6e00cb7a3(item)))
                {
                    // The total is read back from the target, not kept in a local across steps.
                    // The first combination that runs starts from the decimal.Zero written above,
                    // and each later one starts from the value the previous step stored.
                    __n0b7ce7fb571b024d7106ee79.DecimalValue
                        value =
                            Services2.amv.ad4b0f1c34224acaa3178f7eaaf2abb4(oms_schet_sluch);
                    Services2.DecimalWriter.lps
                        (value,
                            Services2.DecimalOps.ae4a40cb4d734fc2af6f9c06183491c9
                                (Services2.DecimalConverter.jjo(value),
                                    Services2.DecimalConverter.jjo(Services2.amv.c38eb8c550be4ebc93ad92e6e00cb7a3(item))));
                    // After being combined into the total, the amount is also stored in its own
                    // field on the target. The case then holds both the combined value and the
                    // individual value.
                    Services2.DecimalWriter.lps
                        (Services2.amv.c38eb8c550be4ebc93ad92e6e00cb7a3(oms_schet_sluch),
                            Services2.DecimalConverter.jjo(Services2.amv.c38eb8c550be4ebc93ad92e6e00cb7a3(item)));
                }

                if (!Services2.NullCheck.itq
                        (Services2.amv.df5e0c2b66fc4acf9e12de839cf1a7bb(item)))
                {
                    __n0b7ce7fb571b024d7106ee79.DecimalValue
                        value =
                            Services2.amv.ad4b0f1c34224acaa3178f7eaaf2abb4(oms_schet_sluch);
                    Services2.DecimalWriter.lps
                        (value,
                            Services2.DecimalOps.ae4a40cb4d734fc2af6f9c06183491c9
                                (Services2.DecimalConverter.jjo(value),
                                    Services2.DecimalConverter.jjo(Services2.amv.df5e0c2b66fc4acf9e12de839cf1a7bb(item))));
                    Services2.DecimalWriter.lps
                        (Services2.amv.df5e0c2b66fc4acf9e12de839cf1a7bb(oms_schet_sluch),
                            Services2.DecimalConverter.jjo(Services2.amv.df5e0c2b66fc4acf9e12de839cf1a7bb(item)));
                }

                if (!Services2.NullCheck.itq
                        (Services2.amv.jmx(item)))
                {
                    // Third and last combination step, identical in shape to the two above but
                    // driven by amv.jmx.
                    __n0b7ce7fb571b024d7106ee79.DecimalValue value = Services2.amv.ad4b0f1c34224acaa3178f7eaaf2abb4(oms_schet_sluch);
                    Services2.DecimalWriter.lps
                        (value,
                            Services2.DecimalOps.ae4a40cb4d734fc2af6f9c06183491c9
                                (Services2.DecimalConverter.jjo(value),
                                    Services2.DecimalConverter.jjo(Services2.amv.jmx(item))));
                    Services2.DecimalWriter.lps
                        (Services2.amv.jmx(oms_schet_sluch),
                            Services2.DecimalConverter.jjo(Services2.amv.jmx(item)));
                }
            }
            else
            {
                // Without previous_year, the amounts are written straight from item, each only
                // when its own guard passes: the first long-named amv total, jmv, c38eb8c5...,
                // df5e0c2b..., jmx and jmy. Nothing is combined, and a field whose source is
                // absent is left unwritten rather than zeroed.
                if (!Services2.NullCheck.itq
                        (Services2.amv.ad4b0f1c34224acaa3178f7eaaf2abb4(item)))
                {
                    Services2.DecimalWriter.lps
                        (Services2.amv.ad4b0f1c34224acaa3178f7eaaf2abb4(oms_schet_sluch),
                            Services2.DecimalConverter.jjo(Services2.amv.ad4b0f1c34224acaa3178f7eaaf2abb4(item)));
                }

                if (!Services2.NullCheck.itq
                        (Services2.amv.jmv(item)))
                {
                    Services2.DecimalWriter.lps
                        (Services2.amv.jmv(oms_schet_sluch),
                            Services2.DecimalConverter.jjo(Services2.amv.jmv(item)));
                }

                if (!Services2.NullCheck.itq
                        (Services2.amv.c38eb8c550be4ebc93ad92e6e00cb7a3(item)))
                {
                    Services2.DecimalWriter.lps
                        (Services2.amv.c38eb8c550be4ebc93ad92e6e00cb7a3(oms_schet_sluch),
                            Services2.DecimalConverter.jjo(Services2.amv.c38eb8c550be4ebc93ad92e6e00cb7a3(item)));
                }

                if (!Services2.NullCheck.itq
                        (Services2.amv.df5e0c2b66fc4acf9e12de839cf1a7bb(item)))
                {
                    Services2.DecimalWriter.lps
                        (Services2.amv.df5e0c2b66fc4acf9e12de839cf1a7bb(oms_schet_sluch),
                            Services2.DecimalConverter.jjo(Services2.amv.df5e0c2b66fc4acf9e12de839cf1a7bb(item)));
                }

                if (!Services2.NullCheck.itq
                        (Services2.amv.jmx(item)))
                {
                    Services2.DecimalWriter.lps
                        (Services2.amv.jmx(oms_schet_sluch),
                            Services2.DecimalConverter.jjo(Services2.amv.jmx(item)));
                }

                if (!Services2.NullCheck.itq
                        (Services2.amv.jmy(item)))
                {
                    Services2.DecimalWriter.lps
                        (Services2.amv.jmy(oms_schet_sluch),
                            Services2.DecimalConverter.jjo(Services2.amv.jmy(item)));
                }
            }

            // String ams.jmh is written after either branch, so it is set the same way whatever
            // previous_year is.
            if (!Services2.NullCheck.itq
                    (Services2.ams.jmh(item)))
            {
                Services2.StringWriter2.irw
                    (Services2.ams.jmh(oms_schet_sluch),
                        Services2.StringFormatter.itw(Services2.ams.jmh(item)));
            }

            // The linked case is first read from item along the path
            // MTR_SCHET_SLUCH.sipOmsSchetSluch by axp.lfd and cast to OMS_SCHET_SLUCH. Only if
            // that yields null is bns.d9448c1a...(item) tried. If both are null, bnr.d39f205c...
            // is not called. Either value is passed to the setter wrapped as SCHET_SLUCH.
            global::IXRARIX.Entities.OMS_SCHET_SLUCH oms_schet_sluch_1 =
                (global::IXRARIX.Entities.OMS_SCHET_SLUCH)
                Services2.axp.lfd(item,
                    new GEst.Expression.Path((ExpressionRoot.PathSegment)global::IXRARIX.Entities.MTR_SCHET_SLUCH.sipOmsSchetSluch));
            if (oms_schet_sluch_1 != null)
            {
                Services2.bnr.d39f205c80704308beedb18aaa4fc9c1(oms_schet_sluch, ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.SCHET_SLUCH>(oms_schet_sluch_1, (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
            }
            else if (Services2.bns.d9448c1a0f7c470db287824294099c81(item) !=
                     null)
            {
                Services2.bnr.d39f205c80704308beedb18aaa4fc9c1(oms_schet_sluch, ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.SCHET_SLUCH>(Services2.bns.d9448c1a0f7c470db287824294099c81(item), (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
            }

            // When bmi.mub(item) is non-null, bmk.muf stores on the case the value that bmj.mud
            // returns for the loader context, insuranceProcess and bmi.mub(item). bmi.mub is
            // evaluated twice.
            if (Services2.bmi.mub(item) != null)
            {
                Services2.bmk.muf(oms_schet_sluch,
                    Services2.bmj.mud(Services2.ang.jow(oms_schet_zap), insuranceProcess, Services2.bmi.mub(item)));
            }

            // Each SCHET_USL_NAPR of item goes through bmf.f20a87656e... with type name
            // IES.SCHET_USL_NAPR. It is attached to the new case by bml.muh, which takes the case
            // unwrapped as its second argument, and then logged.
            enumerator =
                Services2.EnumeratorFactory.a6db4d72e8194dd393872a65e1ee92e9(Services2.amy.jns(item));
            try
            {
                while (Services2.EnumeratorOps.e12fb570ed3f4e35951e34699e44ebb7(enumerator))
                {
                    global::IXRARIX.Entities.SCHET_USL_NAPR schetUslNapr =
                        (global::IXRARIX.Entities.SCHET_USL_NAPR)Services2.bmf.f20a87656e1846e499d922e0f0aa616c((global::IXRARIX.Entities.SCHET_USL_NAPR)enumerator.Current, new a407dd9bf20f41339904d9ff5f2a29b2.AttributeList((ExpressionRoot.PathSegment)ExpressionRoot.PathSegment.__n7c9dc89f004e7d7aa8bf3aef), Services2.ang.jow(oms_schet_zap), 0, "IES.SCHET_USL_NAPR", false);
                    Services2.bml.muh(schetUslNapr, oms_schet_sluch);
                    Services2.ProcessLog.lov(insuranceProcess,
                        Services2.ProcessLogMessages.loo(schetUslNapr));
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    Services2.EnumeratorDisposer.c82915cff2c14ccc949f38e4a5ffe8b0(enumerator);
                }
            }

            // Same shape for SCHET_SLUCH_CONS from amy.jnt, attached by bmm.muj.
            enumerator =
                Services2.EnumeratorFactory.a6db4d72e8194dd393872a65e1ee92e9(Services2.amy.jnt(item));
            try
            {
                while (Services2.EnumeratorOps.e12fb570ed3f4e35951e34699e44ebb7(enumerator))
                {
                    global::IXRARIX.Entities.SCHET_SLUCH_CONS schetSluchCons =
                        (global::IXRARIX.Entities.SCHET_SLUCH_CONS)Services2.bmf.f20a87656e1846e499d922e0f0aa616c((global::IXRARIX.Entities.SCHET_SLUCH_CONS)enumerator.Current, new a407dd9bf20f41339904d9ff5f2a29b2.AttributeList((ExpressionRoot.PathSegment)ExpressionRoot.PathSegment.__n7c9dc89f004e7d7aa8bf3aef), Services2.ang.jow(oms_schet_zap), 0, "IES.SCHET_SLUCH_CONS", false);
                    Services2.bmm.muj(schetSluchCons, oms_schet_sluch);
                    Services2.ProcessLog.lov(insuranceProcess,
                        Services2.ProcessLogMessages.loo(schetSluchCons));
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    Services2.EnumeratorDisposer.c82915cff2c14ccc949f38e4a5ffe8b0(enumerator);
                }
            }

            // Same shape for SCHET_SLUCH_DS from amy.jnq, attached by bmn.mul.
            enumerator =
                Services2.EnumeratorFactory.a6db4d72e8194dd393872a65e1ee92e9(Services2.amy.jnq(item));
            try
            {
                while (Services2.EnumeratorOps.e12fb570ed3f4e35951e34699e44ebb7(enumerator))
                {
                    global::IXRARIX.Entities.SCHET_SLUCH_DS schetSluchDs =
                        (global::IXRARIX.Entities.SCHET_SLUCH_DS)Services2.bmf.f20a87656e1846e499d922e0f0aa616c((global::IXRARIX.Entities.SCHET_SLUCH_DS)enumerator.Current, new a407dd9bf20f41339904d9ff5f2a29b2.AttributeList((ExpressionRoot.PathSegment)ExpressionRoot.PathSegment.__n7c9dc89f004e7d7aa8bf3aef), Services2.ang.jow(oms_schet_zap), 0, "IES.SCHET_SLUCH_DS", false);
                    Services2.bmn.mul(schetSluchDs, oms_schet_sluch);
                    Services2.ProcessLog.lov(insuranceProcess,
                        Services2.ProcessLogMessages.loo(schetSluchDs));
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    Services2.EnumeratorDisposer.c82915cff2c14ccc949f38e4a5ffe8b0(enumerator);
                }
            }

            // Sanction rows are handled differently by mode. With previous_year, each
            // SCHET_SLUCH_SANK goes through bmf.f20a87656e.... The result is linked to the case
            // (bmr.mus), then to the record bbw.lrw returns for the case (bms), and logged with
            // loo. Otherwise the existing element is only wrapped by ResultModel, linked in the
            // opposite order, bms before bmr, and logged with lom.
            enumerator =
                Services2.EnumeratorFactory.a6db4d72e8194dd393872a65e1ee92e9(Services2.amy.jnr(item));
            try
            {
                while (Services2.EnumeratorOps.e12fb570ed3f4e35951e34699e44ebb7(enumerator))
                {
                    global::IXRARIX.Entities.SCHET_SLUCH_SANK schetSluchSank =
                        (global::IXRARIX.Entities.SCHET_SLUCH_SANK)enumerator.Current;
                    if (previous_year)
                    {
                        global::IXRARIX.Entities.SCHET_SLUCH_SANK schetSluchSank_prev =
                            (global::IXRARIX.Entities.SCHET_SLUCH_SANK)Services2.bmf.f20a87656e1846e499d922e0f0aa616c
                                    (schetSluchSank,
                                        new a407dd9bf20f41339904d9ff5f2a29b2.AttributeList((ExpressionRoot.PathSegment)ExpressionRoot.PathSegment.__n7c9dc89f004e7d7aa8bf3aef),
                                        Services2.ang.jow(oms_schet_zap),
                                        0, "IES.SCHET_SLUCH_SANK", false);
                        Services2.bmr.mus(schetSluchSank_prev, ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.OMS_SCHET_SLUCH>(oms_schet_sluch, (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
                        // bbw.lrw(oms_schet_sluch) is read from the new case at the time of each
                        // iteration, and the same read is used by the non-previous-year path and
                        // by the MEDICAL_ERROR loop.
                        Services2.bms.c6ede30568024d718f0ea7ab222f5941(schetSluchSank_prev, ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED>(Services2.bbw.lrw(oms_schet_sluch), (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
                        Services2.ProcessLog.lov(insuranceProcess,
                            Services2.ProcessLogMessages.loo(schetSluchSank_prev));
                    }
                    else
                    {
                        global::IXRARIX.Entities.SCHET_SLUCH_SANK schetSluchSank2 = ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.SCHET_SLUCH_SANK>(schetSluchSank, (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null);
                        Services2.bms.c6ede30568024d718f0ea7ab222f5941(schetSluchSank2, ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED>(Services2.bbw.lrw(oms_schet_sluch), (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
                        Services2.bmr.mus(schetSluchSank2, ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.OMS_SCHET_SLUCH>(oms_schet_sluch, (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
                        Services2.ProcessLog.lov(insuranceProcess,
                            Services2.ProcessLogMessages.lom(schetSluchSank2));
                    }
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    Services2.EnumeratorDisposer.c82915cff2c14ccc949f38e4a5ffe8b0(enumerator);
                }
            }

            // For each SCHET_USL of item, a new OMS_SCHET_USL is loaded with the case's context.
            // It is attached to the case by bng.mvu before any of its fields is written, then
            // filled with the same guarded and unguarded patterns as the case, and logged last.
            enumerator =
                Services2.EnumeratorFactory.a6db4d72e8194dd393872a65e1ee92e9(Services2.amy.b666d7b32ea14dac83cf372ca08b9fa2(item));
            try
            {
                while (Services2.EnumeratorOps.e12fb570ed3f4e35951e34699e44ebb7(enumerator))
                {
                    global::IXRARIX.Entities.SCHET_USL schetUsl =
                        (global::IXRARIX.Entities.SCHET_USL)enumerator.Current;
                    global::IXRARIX.Entities.OMS_SCHET_USL oms_schet_usl =
                        (global::IXRARIX.Entities.OMS_SCHET_USL)
                        Services2.EntityLoader.lpc
                            (Services2.ang.jow(oms_schet_zap),
                                "IES.OMS_SCHET_USL", true);
                    Services2.bng.mvu(oms_schet_usl, oms_schet_sluch);
                    // The first service date takes its value from aod.jqx, which reads the path
                    // SCHET_USL.siaCODE_USL on schetUsl, instead of from a DateFormatter.iuw call.
                    // Like the other service dates, it is written without a guard.
                    Services2.DateWriter.irn(
                        Services2.ana.joi(oms_schet_usl),
                        Services2.aod.jqx(schetUsl,
                            new GEst.Expression.Path((ExpressionRoot.PathSegment)global::IXRARIX.Entities.SCHET_USL.siaCODE_USL)));
                    Services2.DateWriter.irn(
                        Services2.ana.joj(oms_schet_usl),
                        Services2.DateFormatter.iuw(Services2.ana.joj(schetUsl)));
                    Services2.DateWriter.irn(
                        Services2.ana.d37797afbf2c4460bd644a5a3558dd69(oms_schet_usl),
                        Services2.DateFormatter.iuw(Services2.ana.d37797afbf2c4460bd644a5a3558dd69(schetUsl)));
                    // Two guarded string fields from amz, each carried only when its own
                    // NullCheck.itq test on schetUsl returns false.
                    if (!Services2.NullCheck.itq
                            (Services2.amz.c0401a4fb2944d8bbd345cfc67f25866(schetUsl)))
                    {
                        Services2.StringWriter2.irw
                            (Services2.amz.c0401a4fb2944d8bbd345cfc67f25866(oms_schet_usl),
                                Services2.StringFormatter.itw(Services2.amz.c0401a4fb2944d8bbd345cfc67f25866(schetUsl)));
                    }

                    if (!Services2.NullCheck.itq
                            (Services2.amz.jnz(schetUsl)))
                    {
                        Services2.StringWriter2.irw
                            (Services2.amz.jnz(oms_schet_usl),
                                Services2.StringFormatter.itw(Services2.amz.jnz(schetUsl)));
                    }

                    Services2.DateWriter.irn(
                        Services2.ana.jok(oms_schet_usl),
                        Services2.DateFormatter.iuw(Services2.ana.jok(schetUsl)));
                    // Three guarded decimal fields from ane go to the service through
                    // DecimalConverter.jjo, each independently.
                    if (!Services2.NullCheck.itq
                            (Services2.ane.jos(schetUsl)))
                    {
                        Services2.DecimalWriter.lps
                            (Services2.ane.jos(oms_schet_usl),
                                Services2.DecimalConverter.jjo(Services2.ane.jos(schetUsl)));
                    }

                    if (!Services2.NullCheck.itq
                            (Services2.ane.e391010ed8724c4287990f75cc7cec11(schetUsl)))
                    {
                        Services2.DecimalWriter.lps
                            (Services2.ane.e391010ed8724c4287990f75cc7cec11(oms_schet_usl),
                                Services2.DecimalConverter.jjo(Services2.ane.e391010ed8724c4287990f75cc7cec11(schetUsl)));
                    }

                    if (!Services2.NullCheck.itq
                            (Services2.ane.jor(schetUsl)))
                    {
                        Services2.DecimalWriter.lps
                            (Services2.ane.jor(oms_schet_usl),
                                Services2.DecimalConverter.jjo(Services2.ane.jor(schetUsl)));
                    }

                    // Three more unguarded service dates. Together with the three above, every ana
                    // date on the service is written without a NullCheck.itq guard.
                    Services2.DateWriter.irn(
                        Services2.ana.cf3915ebdd0f4cdf8972ab7eafff2f94(oms_schet_usl),
                        Services2.DateFormatter.iuw(Services2.ana.cf3915ebdd0f4cdf8972ab7eafff2f94(schetUsl)));
                    Services2.DateWriter.irn(
                        Services2.ana.joh(oms_schet_usl),
                        Services2.DateFormatter.iuw(Services2.ana.joh(schetUsl)));
                    Services2.DateWriter.irn(
                        Services2.ana.jol(oms_schet_usl),
                        Services2.DateFormatter.iuw(Services2.ana.jol(schetUsl)));
                    // Five service references follow the null-passing pattern: V002_PROFILE,
                    // V004_SPECIALITY, V015_MEDSPEC, V021_MED_SPEC and MKB. Each uses getter and
                    // setter classes distinct from the case-level ones (bnt to boc rather than amt
                    // to bls).
                    global::IXRARIX.Entities.V002_PROFILE uslProfile = Services2.bnt.cc73dd665da347cf9e24957801ecdabb(schetUsl);
                    Services2.bnu.f928659713734b8cb3da1fd5d288c432(oms_schet_usl, uslProfile == null ? null : ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.V002_PROFILE>(uslProfile, (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
                    global::IXRARIX.Entities.V004_SPECIALITY uslSpeciality = Services2.bnv.mww(schetUsl);
                    Services2.bnw.mwy(oms_schet_usl, uslSpeciality == null ? null : ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.V004_SPECIALITY>(uslSpeciality, (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
                    global::IXRARIX.Entities.V015_MEDSPEC uslMedspec = Services2.bnx.mxa(schetUsl);
                    Services2.bny.cbccde5ac1654e179aa821f3e2269990(oms_schet_usl, uslMedspec == null ? null : ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.V015_MEDSPEC>(uslMedspec, (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
                    global::IXRARIX.Entities.V021_MED_SPEC uslMedSpec = Services2.bnz.mxd(schetUsl);
                    Services2.boa.a8a33075de71440e87a280f086a6e08e(oms_schet_usl, uslMedSpec == null ? null : ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.V021_MED_SPEC>(uslMedSpec, (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
                    global::IXRARIX.Entities.MKB mkb = Services2.bob.mxg(schetUsl);
                    Services2.boc.mxi(oms_schet_usl, mkb == null ? null : ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.MKB>(mkb, (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
                    // Integer bod.mxk is the only guarded integer on the service.
                    if (!Services2.NullCheck.itq
                            (Services2.bod.mxk(schetUsl)))
                    {
                        Services2.IntWriter.jqk
                            (Services2.bod.mxk(oms_schet_usl),
                                Services2.IntConverter.jcw
                                        (Services2.bod.mxk(schetUsl)));
                    }

                    // The service is logged after all its fields are written, unlike the case and
                    // KSG, which are logged before theirs.
                    Services2.ProcessLog.lov(insuranceProcess,
                        Services2.ProcessLogMessages.loo(oms_schet_usl));
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    Services2.EnumeratorDisposer.c82915cff2c14ccc949f38e4a5ffe8b0(enumerator);
                }
            }

            // MEDICAL_EXPERTISE_ERROR elements of item are used as they are, without
            // bmf.f20a87656e.... Each is linked to the new case through the ResultModel wrapper,
            // and its log entry comes from lom rather than loo.
            enumerator =
                Services2.EnumeratorFactory.a6db4d72e8194dd393872a65e1ee92e9(Services2.amy.jnu(item));
            try
            {
                while (Services2.EnumeratorOps.e12fb570ed3f4e35951e34699e44ebb7(enumerator))
                {
                    global::IXRARIX.Entities.MEDICAL_EXPERTISE_ERROR
                        medical_expertise_error =
                            (global::IXRARIX.Entities.MEDICAL_EXPERTISE_ERROR)enumerator.Current;
                    Services2.boe.mxm(medical_expertise_error, ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.OMS_SCHET_SLUCH>(oms_schet_sluch, (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
                    Services2.ProcessLog.lov(insuranceProcess,
                        Services2.ProcessLogMessages.lom(medical_expertise_error));
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    Services2.EnumeratorDisposer.c82915cff2c14ccc949f38e4a5ffe8b0(enumerator);
                }
            }

            // MEDICAL_REQUEST_SUBITEM elements follow the same direct-use shape, linked to the
            // case by bof.mxo and logged with lom.
            enumerator =
                Services2.EnumeratorFactory.a6db4d72e8194dd393872a65e1ee92e9(Services2.amy.jnv(item));
            try
            {
                while (Services2.EnumeratorOps.e12fb570ed3f4e35951e34699e44ebb7(enumerator))
                {
                    global::IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM
                        medical_request_subitem =
                            (global::IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM)enumerator.Current;
                    Services2.bof.mxo(medical_request_subitem, ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.OMS_SCHET_SLUCH>(oms_schet_sluch, (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
                    Services2.ProcessLog.lov(insuranceProcess,
                        Services2.ProcessLogMessages.lom(medical_request_subitem));
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    Services2.EnumeratorDisposer.c82915cff2c14ccc949f38e4a5ffe8b0(enumerator);
                }
            }

            // Each MEDICAL_ERROR of item is linked to the new case by bog.mxq and to the record
            // bbw.lrw returns for the case by ErrorWriter. These are the same two targets the
            // sanction loop attaches its rows to.
            enumerator =
                Services2.EnumeratorFactory.a6db4d72e8194dd393872a65e1ee92e9(Services2.amy.feb750e0a2034e6cb0ac8ed1ce49535e(item));
            try
            {
                while (Services2.EnumeratorOps.e12fb570ed3f4e35951e34699e44ebb7(enumerator))
                {
                    global::IXRARIX.Entities.MEDICAL_ERROR medicalError =
                        (global::IXRARIX.Entities.MEDICAL_ERROR)enumerator.Current;
                    Services2.bog.mxq(medicalError, ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.OMS_SCHET_SLUCH>(oms_schet_sluch, (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
                    Services2.ErrorWriter.c6ede30568024d718f0ea7ab222f5941(medicalError, ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<global::IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED>(Services2.bbw.lrw(oms_schet_sluch), (d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
                    Services2.ProcessLog.lov(insuranceProcess,
                        Services2.ProcessLogMessages.lom(medicalError));
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    Services2.EnumeratorDisposer.c82915cff2c14ccc949f38e4a5ffe8b0(enumerator);
                }
            }
        }
    }
}
