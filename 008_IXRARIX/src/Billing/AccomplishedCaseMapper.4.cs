/*
 * Copies one case record (source) into a new OMS_SCHET_SLUCH and rebuilds its dependent records
 * under that new case, passing each one to the given Process. CopySchetSluch first creates target
 * and links it to schetZap, to the accomplished record and, for MTR_SCHET_SLUCH sources, to one
 * more record. It then copies scalar fields and reference lookups and, when source has one, builds
 * a KSG with its KSLP and KSG_CRIT children. Next it fills amounts in one of two ways chosen by
 * isCorrection, links a related case, and walks the source's child collections, reattaching each
 * item to target. Every child links to target or to a copy of it, so target is created and
 * registered before any child is touched.
 */
using System.Collections.Generic;


using System.ServiceModel;

using GEst.Expression;

using RaldaVia.Tools;

using RaldaVia.Common;

using IXRARIX;

using IXRARIX.Entities;



namespace Billing
{
    /// <summary>
    /// Holds one static routine and no fields, so callers use it without an instance of this
    /// ExportStepBase subclass.
    /// </summary>
    class AccomplishedCaseMapper : ExportStepBase
    {
        /// <summary>
        /// process receives every record created or reused here. schetZap is the parent of the new
        /// case, and its ServiceLocator.acu.hbn value feeds every creation and mapping call. source
        /// supplies fields and child collections, and accomplished is linked to the new case.
        /// isCorrection defaults to false and switches how amounts and sanctions are handled.
        /// Nothing is returned; the result is the set of new and relinked records handed to
        /// process.
        /// </summary>
        public static void CopySchetSluch(Process process, OMS_SCHET_ZAP schetZap, SCHET_SLUCH source, SCHET_SLUCH_ACCOMPLISHED accomplished, bool isCorrection = false)
        {
            // Creates the new case from the type name "IES.OMS_SCHET_SLUCH". The same
            // acu.hbn(schetZap) value is passed to every later amo.jce and
            // atk.c577ab1895904c9196fb6c27b2925bba call, so all new records are produced from one
            // shared value.
            OMS_SCHET_SLUCH target = (OMS_SCHET_SLUCH)ServiceLocator.amo.jce(ServiceLocator.acu.hbn(schetZap), "IES.OMS_SCHET_SLUCH", true);
            // Each entity link in this method passes the related record through amy.jdz with null
            // and casts it to the setter's type. This line and the next use that form for schetZap
            // and accomplished.
            ServiceLocator.a4724c4acc6f498a9434a1f9582a19d8.e8d255388f23439bb06abd50d6edffe2(target, (SCHET_ZAP)ServiceLocator.amy.jdz(schetZap, null));
            ServiceLocator.b8c356151ef94f9da2e1b6777640d383.dcbe689e4da243c6af182c62ef84ad49(target, (SCHET_SLUCH_ACCOMPLISHED)ServiceLocator.amy.jdz(accomplished, null));
            // The 'as' cast yields null when source is not an MTR_SCHET_SLUCH, so the extra link
            // below is made only for that subtype and only when khb finds a related record. khb is
            // called twice, once to test and once to supply the value.
            MTR_SCHET_SLUCH mtrSluch = source as MTR_SCHET_SLUCH;
            if (mtrSluch != null && ServiceLocator.e9a3026405e84b7f85863b0c7d81abf1.khb(mtrSluch) != null)
            {
                ServiceLocator.atw.bf9f9141a17945d8b4d16fc69c9f9f6c(target, (MTR_SCHET_SLUCH)ServiceLocator.amy.jdz(ServiceLocator.e9a3026405e84b7f85863b0c7d81abf1.khb(mtrSluch), null));
            }

            // Registers target with process through amm.jbt. Every record created through amo.jce
            // or mapped through atk is registered this way. Records taken directly or by jdz copy
            // from source collections go through amm.jbs instead.
            ServiceLocator.amn.jby(process, ServiceLocator.amm.jbt(target));
            // The yu.geh / zl.ghq form writes the target field whatever source holds. The guarded
            // forms below skip the write when zh.ggk returns true for the source value, and the
            // target field then keeps the value it had on creation.
            ServiceLocator.yu.geh(ServiceLocator.anr.jkn(target), ServiceLocator.zl.ghq(ServiceLocator.anr.jkn(source)));
            // Reference lookups share one pattern: read the value from source, pass null when it
            // is absent, and otherwise pass it through amy.ef70cfa004844c55b0aa3cdbc97fa315 before
            // the setter. Testing for null first means ef70 is never called with null.
            V019_VMP_METHOD vmpMethod = ServiceLocator.b9ea961243d547758c3d55055226c932.kdg(source);
            ServiceLocator.b297a465c3b8490aaca200776e60f892.bd7baf155d584405bf8980b7c3e5829e(target, vmpMethod == null ? null : (V019_VMP_METHOD)ServiceLocator.amy.ef70cfa004844c55b0aa3cdbc97fa315(vmpMethod, null));
            V018_VMP_TYPE vmpType = ServiceLocator.dec793c6b44b4921b033330782efc112.a41f8eeb66874671bc19829fedb00cd4(source);
            ServiceLocator.asp.d844ca74990f4ef78abd297d49608e08(target, vmpType == null ? null : (V018_VMP_TYPE)ServiceLocator.amy.ef70cfa004844c55b0aa3cdbc97fa315(vmpType, null));
            V002_PROFILE profile = ServiceLocator.ack.gyy(source);
            ServiceLocator.asq.ff7049ccfeb5438d84f35d3b2e3cf594(target, profile == null ? null : (V002_PROFILE)ServiceLocator.amy.ef70cfa004844c55b0aa3cdbc97fa315(profile, null));
            V020_BED_PROFILE bedProfile = ServiceLocator.asr.kdk(source);
            ServiceLocator.ass.kdm(target, bedProfile == null ? null : (V020_BED_PROFILE)ServiceLocator.amy.ef70cfa004844c55b0aa3cdbc97fa315(bedProfile, null));
            // Each accessor group has its own writer and reader pair, which must stay matched when
            // a field is added. c211f61f769943d39f9e7b4236a42e88 fields use
            // bb1b46203a044c688ee47f34140641ce with aac, and the accessor is applied once to
            // source to read and once to target to write.
            if (!ServiceLocator.zh.ggk(ServiceLocator.c211f61f769943d39f9e7b4236a42e88.jgs(source)))
            {
                ServiceLocator.bb1b46203a044c688ee47f34140641ce.b8c8f603e166443bb61f59252f1dfac8(ServiceLocator.c211f61f769943d39f9e7b4236a42e88.jgs(target), ServiceLocator.aac.e7e6490aa4884a2f945f0fa53652af4e(ServiceLocator.c211f61f769943d39f9e7b4236a42e88.jgs(source)));
            }

            // Read from source and written to target with the same null-or-ef70 handling as the
            // other reference lookups.
            V025_KPC kpc = ServiceLocator.b107d825bb1e4fb0a6d6adc865953aeb.ca8f81015d7641bbb7991b6c25a3c6f8(source);
            ServiceLocator.ast.b844f218fcf747bda42492e4cf31d76d(target, kpc == null ? null : (V025_KPC)ServiceLocator.amy.ef70cfa004844c55b0aa3cdbc97fa315(kpc, null));
            // acj fields are written through yx.ger with zi.ggo, guarded by zh.ggk on the source
            // value.
            if (!ServiceLocator.zh.ggk(ServiceLocator.acj.gyw(source)))
            {
                ServiceLocator.yx.ger(ServiceLocator.acj.gyw(target), ServiceLocator.zi.ggo(ServiceLocator.acj.gyw(source)));
            }

            // Unlike the neighbouring guarded copies, this anr field is always written, even when
            // source holds nothing for it.
            ServiceLocator.yu.geh(ServiceLocator.anr.f0b76cf35be84d38b30e11a48540f135(target), ServiceLocator.zl.ghq(ServiceLocator.anr.f0b76cf35be84d38b30e11a48540f135(source)));
            if (!ServiceLocator.zh.ggk(ServiceLocator.acj.gyu(source)))
            {
                ServiceLocator.yx.ger(ServiceLocator.acj.gyu(target), ServiceLocator.zi.ggo(ServiceLocator.acj.gyu(source)));
            }

            if (!ServiceLocator.zh.ggk(ServiceLocator.acj.gyv(source)))
            {
                ServiceLocator.yx.ger(ServiceLocator.acj.gyv(target), ServiceLocator.zi.ggo(ServiceLocator.acj.gyv(source)));
            }

            // asv fields are written through a9e3aafcee1e4e308b480b0e7765ab26.jdf with
            // b4fb853d5a5c48ffb2740e35801eef05.gjy. Reads and writes use the same asv accessor.
            if (!ServiceLocator.zh.ggk(ServiceLocator.asv.kdu(source)))
            {
                ServiceLocator.a9e3aafcee1e4e308b480b0e7765ab26.jdf(ServiceLocator.asv.kdu(target), ServiceLocator.b4fb853d5a5c48ffb2740e35801eef05.gjy(ServiceLocator.asv.kdu(source)));
            }

            // Three unconditional anr copies in a row. Each overwrites whatever the target field
            // held on creation.
            ServiceLocator.yu.geh(ServiceLocator.anr.jko(target), ServiceLocator.zl.ghq(ServiceLocator.anr.jko(source)));
            ServiceLocator.yu.geh(ServiceLocator.anr.jkp(target), ServiceLocator.zl.ghq(ServiceLocator.anr.jkp(source)));
            ServiceLocator.yu.geh(ServiceLocator.anr.bcd2d5f2d4dc47c8bb3e619173b660cb(target), ServiceLocator.zl.ghq(ServiceLocator.anr.bcd2d5f2d4dc47c8bb3e619173b660cb(source)));
            if (!ServiceLocator.zh.ggk(ServiceLocator.c211f61f769943d39f9e7b4236a42e88.jgt(source)))
            {
                ServiceLocator.bb1b46203a044c688ee47f34140641ce.b8c8f603e166443bb61f59252f1dfac8(ServiceLocator.c211f61f769943d39f9e7b4236a42e88.jgt(target), ServiceLocator.aac.e7e6490aa4884a2f945f0fa53652af4e(ServiceLocator.c211f61f769943d39f9e7b4236a42e88.jgt(source)));
            }

            ServiceLocator.yu.geh(ServiceLocator.anr.jkq(target), ServiceLocator.zl.ghq(ServiceLocator.anr.jkq(source)));
            ServiceLocator.yu.geh(ServiceLocator.anr.c7e1007dfa5b4adf88df89d2f75b4996(target), ServiceLocator.zl.ghq(ServiceLocator.anr.c7e1007dfa5b4adf88df89d2f75b4996(source)));
            if (!ServiceLocator.zh.ggk(ServiceLocator.asv.fcc59d4a07d44f8fa3a2804032952b03(source)))
            {
                ServiceLocator.a9e3aafcee1e4e308b480b0e7765ab26.jdf(ServiceLocator.asv.fcc59d4a07d44f8fa3a2804032952b03(target), ServiceLocator.b4fb853d5a5c48ffb2740e35801eef05.gjy(ServiceLocator.asv.fcc59d4a07d44f8fa3a2804032952b03(source)));
            }

            // Specialty, V015 and V021 lookups are three separate reference fields. A null in any
            // of them is passed on without affecting the others.
            V004_SPECIALITY speciality = ServiceLocator.asw.kdx(source);
            ServiceLocator.asx.e1156a2de82743f489da433fc531bea1(target, speciality == null ? null : (V004_SPECIALITY)ServiceLocator.amy.ef70cfa004844c55b0aa3cdbc97fa315(speciality, null));
            V015_MEDSPEC medSpec = ServiceLocator.asy.kea(source);
            ServiceLocator.asz.f189fdbdf60644098fa85dcfbddef746(target, medSpec == null ? null : (V015_MEDSPEC)ServiceLocator.amy.ef70cfa004844c55b0aa3cdbc97fa315(medSpec, null));
            V021_MED_SPEC medSpecV021 = ServiceLocator.ata.decf36723e924b75a18c76f05a9a9757(source);
            ServiceLocator.f5c01e8916e44c8f9600977d93aadc15.kee(target, medSpecV021 == null ? null : (V021_MED_SPEC)ServiceLocator.amy.ef70cfa004844c55b0aa3cdbc97fa315(medSpecV021, null));
            // This anr field, unlike the other anr fields written with yu.geh, is copied only when
            // zh.ggk returns false for the source value.
            if (!ServiceLocator.zh.ggk(ServiceLocator.anr.e1fa217baeed4ca592fa75713c040722(source)))
            {
                ServiceLocator.yu.geh(ServiceLocator.anr.e1fa217baeed4ca592fa75713c040722(target), ServiceLocator.zl.ghq(ServiceLocator.anr.e1fa217baeed4ca592fa75713c040722(source)));
            }

            // acm accessors return AmountValue holders, as the local amount further down shows.
            // They are written through d7b9591454664a979aca6b1609d4fede.jcu, which also accepts a
            // decimal such as 0m, and read through abn.cd1686e9f8e2466dba1765cd6ec47a22.
            if (!ServiceLocator.zh.ggk(ServiceLocator.acm.gzm(source)))
            {
                ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu(ServiceLocator.acm.gzm(target), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22(ServiceLocator.acm.gzm(source)));
            }

            if (!ServiceLocator.zh.ggk(ServiceLocator.acm.gzp(source)))
            {
                ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu(ServiceLocator.acm.gzp(target), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22(ServiceLocator.acm.gzp(source)));
            }

            if (!ServiceLocator.zh.ggk(ServiceLocator.c211f61f769943d39f9e7b4236a42e88.jgu(source)))
            {
                ServiceLocator.bb1b46203a044c688ee47f34140641ce.b8c8f603e166443bb61f59252f1dfac8(ServiceLocator.c211f61f769943d39f9e7b4236a42e88.jgu(target), ServiceLocator.aac.e7e6490aa4884a2f945f0fa53652af4e(ServiceLocator.c211f61f769943d39f9e7b4236a42e88.jgu(source)));
            }

            if (!ServiceLocator.zh.ggk(ServiceLocator.acm.d4218e61ab0245529a3ea048dd8fdc91(source)))
            {
                ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu(ServiceLocator.acm.d4218e61ab0245529a3ea048dd8fdc91(target), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22(ServiceLocator.acm.d4218e61ab0245529a3ea048dd8fdc91(source)));
            }

            // Last unconditional case-level copy before the cZab lookup and the KSG block.
            ServiceLocator.yu.geh(ServiceLocator.anr.jkr(target), ServiceLocator.zl.ghq(ServiceLocator.anr.jkr(source)));
            V027_C_ZAB cZab = ServiceLocator.atb.keg(source);
            ServiceLocator.atc.a074830fb6c2495bb3deb009beb2ba56(target, cZab == null ? null : (V027_C_ZAB)ServiceLocator.amy.ef70cfa004844c55b0aa3cdbc97fa315(cZab, null));
            if (!ServiceLocator.zh.ggk(ServiceLocator.asv.kdv(source)))
            {
                ServiceLocator.a9e3aafcee1e4e308b480b0e7765ab26.jdf(ServiceLocator.asv.kdv(target), ServiceLocator.b4fb853d5a5c48ffb2740e35801eef05.gjy(ServiceLocator.asv.kdv(source)));
            }

            // These locals are declared up front. omsSluch is assigned near the end, ksg is used
            // only inside the KSG block, and enumerator is reused by every child loop, each of
            // which assigns a fresh one before its try.
            SCHET_SLUCH omsSluch;
            KSG ksg;
            IEnumerator<EntityProxy> enumerator;
            // The KSG block runs only when jez(source) returns a record; otherwise no KSG is
            // created for target. Every read inside calls jez(source) again rather than holding
            // the result in a local.
            if (ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez(source) != null)
            {
                // The KSG is created like target from "IES.KSG", linked to a jdz copy of target
                // and registered before its fields and children are filled.
                ksg = (KSG)ServiceLocator.amo.jce(ServiceLocator.acu.hbn(schetZap), "IES.KSG", true);
                ServiceLocator.b152a2050e0a49a5a53ec8d40e47b051.e0281059d2404c51b6c855478e440ed2(ksg, (OMS_SCHET_SLUCH)ServiceLocator.amy.jdz(target, null));
                ServiceLocator.amn.jby(process, ServiceLocator.amm.jbt(ksg));
                // KSG scalars follow the case-level guarded copies, with each accessor applied to
                // jez(source) on the read side and to ksg on the write side.
                if (!ServiceLocator.zh.ggk(ServiceLocator.atd.kek(ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez(source))))
                {
                    ServiceLocator.yu.geh(ServiceLocator.atd.kek(ksg), ServiceLocator.zl.ghq(ServiceLocator.atd.kek(ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez(source))));
                }

                if (!ServiceLocator.zh.ggk(ServiceLocator.ate.a5521648e83b488db496d0dfdb82d8f8(ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez(source))))
                {
                    ServiceLocator.a9e3aafcee1e4e308b480b0e7765ab26.jdf(ServiceLocator.ate.a5521648e83b488db496d0dfdb82d8f8(ksg), ServiceLocator.b4fb853d5a5c48ffb2740e35801eef05.gjy(ServiceLocator.ate.a5521648e83b488db496d0dfdb82d8f8(ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez(source))));
                }

                if (!ServiceLocator.zh.ggk(ServiceLocator.ea683afedb0643af9929618e6a1842c2.keo(ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez(source))))
                {
                    ServiceLocator.aie.ade8046348aa4556be88141ab4b43b09(ServiceLocator.ea683afedb0643af9929618e6a1842c2.keo(ksg), ServiceLocator.bbce9c9eb09f4c2285a91b946c4d81b1.iap(ServiceLocator.ea683afedb0643af9929618e6a1842c2.keo(ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez(source))));
                }

                // KSG reference lookup with the usual null-or-ef70 handling.
                V026_KPG kpg = ServiceLocator.atf.ker(ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez(source));
                ServiceLocator.atg.ket(ksg, kpg == null ? null : (V026_KPG)ServiceLocator.amy.ef70cfa004844c55b0aa3cdbc97fa315(kpg, null));
                // Six ath fields in this block are AmountValue-style copies through d7b9.jcu and
                // abn.cd16, each skipped independently when empty on source.
                if (!ServiceLocator.zh.ggk(ServiceLocator.ath.kfb(ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez(source))))
                {
                    ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu(ServiceLocator.ath.kfb(ksg), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22(ServiceLocator.ath.kfb(ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez(source))));
                }

                if (!ServiceLocator.zh.ggk(ServiceLocator.ath.kfc(ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez(source))))
                {
                    ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu(ServiceLocator.ath.kfc(ksg), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22(ServiceLocator.ath.kfc(ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez(source))));
                }

                if (!ServiceLocator.zh.ggk(ServiceLocator.ath.cfd2f23b181d4fad98d3b308f46155fc(ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez(source))))
                {
                    ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu(ServiceLocator.ath.cfd2f23b181d4fad98d3b308f46155fc(ksg), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22(ServiceLocator.ath.cfd2f23b181d4fad98d3b308f46155fc(ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez(source))));
                }

                if (!ServiceLocator.zh.ggk(ServiceLocator.ath.kfd(ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez(source))))
                {
                    ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu(ServiceLocator.ath.kfd(ksg), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22(ServiceLocator.ath.kfd(ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez(source))));
                }

                if (!ServiceLocator.zh.ggk(ServiceLocator.ath.c97660f92936487a86984e2e4a954912(ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez(source))))
                {
                    ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu(ServiceLocator.ath.c97660f92936487a86984e2e4a954912(ksg), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22(ServiceLocator.ath.c97660f92936487a86984e2e4a954912(ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez(source))));
                }

                // Two V024_DOP_KR values are read through kfg and kfh and written through separate
                // setters kfk and kfl. Either can be null without affecting the other.
                V024_DOP_KR dopKr = ServiceLocator.ati.kfg(ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez(source));
                ServiceLocator.d2013c0c05fa4e5bbb4707a5bdffbb30.kfk(ksg, dopKr == null ? null : (V024_DOP_KR)ServiceLocator.amy.ef70cfa004844c55b0aa3cdbc97fa315(dopKr, null));
                V024_DOP_KR secondDopKr = ServiceLocator.ati.kfh(ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez(source));
                ServiceLocator.d2013c0c05fa4e5bbb4707a5bdffbb30.kfl(ksg, secondDopKr == null ? null : (V024_DOP_KR)ServiceLocator.amy.ef70cfa004844c55b0aa3cdbc97fa315(secondDopKr, null));
                if (!ServiceLocator.zh.ggk(ServiceLocator.ea683afedb0643af9929618e6a1842c2.kep(ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez(source))))
                {
                    ServiceLocator.aie.ade8046348aa4556be88141ab4b43b09(ServiceLocator.ea683afedb0643af9929618e6a1842c2.kep(ksg), ServiceLocator.bbce9c9eb09f4c2285a91b946c4d81b1.iap(ServiceLocator.ea683afedb0643af9929618e6a1842c2.kep(ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez(source))));
                }

                if (!ServiceLocator.zh.ggk(ServiceLocator.ath.beb0832be24343af970f1eec9a55334e(ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez(source))))
                {
                    ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu(ServiceLocator.ath.beb0832be24343af970f1eec9a55334e(ksg), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22(ServiceLocator.ath.beb0832be24343af970f1eec9a55334e(ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez(source))));
                }

                // Each KSLP from kfo is mapped through atk.c577ab1895904c9196fb6c27b2925bba with a
                // Standard EntityMapping, the shared acu.hbn value, 0 and "IES.KSLP". It is then
                // linked to ksg and registered with jbt. An empty collection adds nothing.
                enumerator = ServiceLocator.aas.gri(ServiceLocator.atj.kfo(ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez(source)));
                try
                {
                    // eyx advances the enumerator and the loop ends when it returns false. The
                    // finally block passes the enumerator to se.eyz even if a mapping call throws,
                    // provided gri returned a non-null enumerator.
                    while (ServiceLocator.ab10bde4a7e849fa9111c96b93fa40c9.eyx(enumerator))
                    {
                        KSLP kslp = (KSLP)ServiceLocator.atk.c577ab1895904c9196fb6c27b2925bba((KSLP)enumerator.Current, new EntityMapping(EntityMeta.MappingKind.Standard), ServiceLocator.acu.hbn(schetZap), 0, "IES.KSLP", false);
                        ServiceLocator.atl.c45c214020ab4badb33be7a2f94d3202(kslp, ksg);
                        ServiceLocator.amn.jby(process, ServiceLocator.amm.jbt(kslp));
                    }
                }
                finally
                {
                    if (enumerator != null)
                    {
                        ServiceLocator.se.eyz(enumerator);
                    }
                }

                // KSG_CRIT children are handled like KSLP, using the type name "IES.KSG_CRIT" and
                // linked to the same ksg through e5157c190c9040629918ec54ff2b5931.
                enumerator = ServiceLocator.aas.gri(ServiceLocator.atj.f53d8ca97fb74a24b023428e025ef6cb(ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez(source)));
                try
                {
                    while (ServiceLocator.ab10bde4a7e849fa9111c96b93fa40c9.eyx(enumerator))
                    {
                        KSG_CRIT ksgCrit = (KSG_CRIT)ServiceLocator.atk.c577ab1895904c9196fb6c27b2925bba((KSG_CRIT)enumerator.Current, new EntityMapping(EntityMeta.MappingKind.Standard), ServiceLocator.acu.hbn(schetZap), 0, "IES.KSG_CRIT", false);
                        ServiceLocator.e5157c190c9040629918ec54ff2b5931.bca6a7c0d88441f2a96be226b02dbb6e(ksgCrit, ksg);
                        ServiceLocator.amn.jby(process, ServiceLocator.amm.jbt(ksgCrit));
                    }
                }
                finally
                {
                    if (enumerator != null)
                    {
                        ServiceLocator.se.eyz(enumerator);
                    }
                }
            }

            // In correction mode, gzl and gzo of target are reset to 0m and jgq is set to 2. gzl
            // is then folded with ang.ab57712acad143c1bcc6bfad7b7b1b76 over whichever of gzn,
            // c15148a797ef42f5a9a0369daae9b19b and gzq are present on source. The source's own
            // gzl, gzo and e766aa378aa04bc4b5e58e06120bb649 values are not copied in this branch.
            if (isCorrection)
            {
                ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu(ServiceLocator.acm.gzl(target), 0m);
                ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu(ServiceLocator.acm.gzo(target), 0m);
                ServiceLocator.bb1b46203a044c688ee47f34140641ce.b8c8f603e166443bb61f59252f1dfac8(ServiceLocator.c211f61f769943d39f9e7b4236a42e88.jgq(target), 2);
                if (!ServiceLocator.zh.ggk(ServiceLocator.acm.gzn(source)))
                {
                    // gzl(target) is re-read in each block, so each fold starts from the result
                    // left by the block before. For example, with only gzn present, gzl ends as
                    // ang.ab57 applied to 0 and gzn. With all three present, the call is chained
                    // three times starting from 0, in the order gzn, c15148, gzq.
                    AmountValue amount = ServiceLocator.acm.gzl(target);
                    ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu(amount, ServiceLocator.ang.ab57712acad143c1bcc6bfad7b7b1b76(ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22(amount), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22(ServiceLocator.acm.gzn(source))));
                    // After gzn is folded into gzl, it is also copied to the matching field of
                    // target.
                    ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu(ServiceLocator.acm.gzn(target), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22(ServiceLocator.acm.gzn(source)));
                }

                // Second fold step, running only when c15148 is present on source. It starts from
                // whatever gzl holds after the gzn block, or 0 if gzn was absent.
                if (!ServiceLocator.zh.ggk(ServiceLocator.acm.c15148a797ef42f5a9a0369daae9b19b(source)))
                {
                    AmountValue amount = ServiceLocator.acm.gzl(target);
                    ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu(amount, ServiceLocator.ang.ab57712acad143c1bcc6bfad7b7b1b76(ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22(amount), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22(ServiceLocator.acm.c15148a797ef42f5a9a0369daae9b19b(source))));
                    ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu(ServiceLocator.acm.c15148a797ef42f5a9a0369daae9b19b(target), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22(ServiceLocator.acm.c15148a797ef42f5a9a0369daae9b19b(source)));
                }

                // Third and last fold step, for gzq. It also copies gzq to target.
                if (!ServiceLocator.zh.ggk(ServiceLocator.acm.gzq(source)))
                {
                    AmountValue amount = ServiceLocator.acm.gzl(target);
                    ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu(amount, ServiceLocator.ang.ab57712acad143c1bcc6bfad7b7b1b76(ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22(amount), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22(ServiceLocator.acm.gzq(source))));
                    ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu(ServiceLocator.acm.gzq(target), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22(ServiceLocator.acm.gzq(source)));
                }
            }
            else
            {
                // Without correction, six acm amounts (gzl, gzo, gzn, c15148, gzq and e766) are
                // copied one by one, each only when present on source. Absent ones keep the target
                // value from creation, and no folding or reset happens.
                if (!ServiceLocator.zh.ggk(ServiceLocator.acm.gzl(source)))
                {
                    ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu(ServiceLocator.acm.gzl(target), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22(ServiceLocator.acm.gzl(source)));
                }

                if (!ServiceLocator.zh.ggk(ServiceLocator.acm.gzo(source)))
                {
                    ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu(ServiceLocator.acm.gzo(target), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22(ServiceLocator.acm.gzo(source)));
                }

                if (!ServiceLocator.zh.ggk(ServiceLocator.acm.gzn(source)))
                {
                    ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu(ServiceLocator.acm.gzn(target), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22(ServiceLocator.acm.gzn(source)));
                }

                if (!ServiceLocator.zh.ggk(ServiceLocator.acm.c15148a797ef42f5a9a0369daae9b19b(source)))
                {
                    ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu(ServiceLocator.acm.c15148a797ef42f5a9a0369daae9b19b(target), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22(ServiceLocator.acm.c15148a797ef42f5a9a0369daae9b19b(source)));
                }

                if (!ServiceLocator.zh.ggk(ServiceLocator.acm.gzq(source)))
                {
                    ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu(ServiceLocator.acm.gzq(target), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22(ServiceLocator.acm.gzq(source)));
                }

                if (!ServiceLocator.zh.ggk(ServiceLocator.acm.e766aa378aa04bc4b5e58e06120bb649(source)))
                {
                    ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu(ServiceLocator.acm.e766aa378aa04bc4b5e58e06120bb649(target), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22(ServiceLocator.acm.e766aa378aa04bc4b5e58e06120bb649(source)));
                }
            }

            // Written after the amount branches whichever way isCorrection went, using the acj
            // guarded form.
            if (!ServiceLocator.zh.ggk(ServiceLocator.acj.c0853f3055a040fa937d7f9459f31413(source)))
            {
                ServiceLocator.yx.ger(ServiceLocator.acj.c0853f3055a040fa937d7f9459f31413(target), ServiceLocator.zi.ggo(ServiceLocator.acj.c0853f3055a040fa937d7f9459f31413(source)));
            }

            // The related case is first looked up through akp.iru with a Path built by casting
            // MTR_SCHET_SLUCH.sipOmsSchetSluch to MappingKind. When that gives null,
            // c9c4c62286d04eb2bdbdfeca8fd5061d.b01a6456c3804825ad5a1a88fd8a1955(source) is tried.
            // When both are null, the atx setter is not called.
            omsSluch = (OMS_SCHET_SLUCH)ServiceLocator.akp.iru(source, new Path((EntityMeta.MappingKind)IXRARIX.Entities.MTR_SCHET_SLUCH.sipOmsSchetSluch));
            if (omsSluch != null)
            {
                ServiceLocator.atx.b61f104f596b4119ab60582c08bcadbc(target, (SCHET_SLUCH)ServiceLocator.amy.jdz(omsSluch, null));
            }
            else if (ServiceLocator.c9c4c62286d04eb2bdbdfeca8fd5061d.b01a6456c3804825ad5a1a88fd8a1955(source) != null)
            {
                ServiceLocator.atx.b61f104f596b4119ab60582c08bcadbc(target, (SCHET_SLUCH)ServiceLocator.amy.jdz(ServiceLocator.c9c4c62286d04eb2bdbdfeca8fd5061d.b01a6456c3804825ad5a1a88fd8a1955(source), null));
            }

            // The kft value is converted through atm.a49c787ac4de4ee89b7185845d233ebe, which also
            // receives the acu.hbn value and process, and the result is set on target through kfw.
            // The step is skipped when kft returns null.
            if (ServiceLocator.e21c7d9ce93947c99d780cc192e4910d.kft(source) != null)
            {
                ServiceLocator.bd75ca50329044f7a26ab03cd62c106f.kfw(target, ServiceLocator.atm.a49c787ac4de4ee89b7185845d233ebe(ServiceLocator.acu.hbn(schetZap), process, ServiceLocator.e21c7d9ce93947c99d780cc192e4910d.kft(source)));
            }

            // SCHET_USL_NAPR items are mapped with "IES.SCHET_USL_NAPR", linked to target itself
            // rather than to a jdz copy, and registered with jbt.
            enumerator = ServiceLocator.aas.gri(ServiceLocator.acp.b5368f0917f34bd09e0cda20bd14e256(source));
            try
            {
                while (ServiceLocator.ab10bde4a7e849fa9111c96b93fa40c9.eyx(enumerator))
                {
                    SCHET_USL_NAPR napr = (SCHET_USL_NAPR)ServiceLocator.atk.c577ab1895904c9196fb6c27b2925bba((SCHET_USL_NAPR)enumerator.Current, new EntityMapping(EntityMeta.MappingKind.Standard), ServiceLocator.acu.hbn(schetZap), 0, "IES.SCHET_USL_NAPR", false);
                    ServiceLocator.atn.kfy(napr, target);
                    ServiceLocator.amn.jby(process, ServiceLocator.amm.jbt(napr));
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    ServiceLocator.se.eyz(enumerator);
                }
            }

            // SCHET_SLUCH_CONS items follow the same map, link-to-target and register sequence,
            // using the type name "IES.SCHET_SLUCH_CONS".
            enumerator = ServiceLocator.aas.gri(ServiceLocator.acp.hai(source));
            try
            {
                while (ServiceLocator.ab10bde4a7e849fa9111c96b93fa40c9.eyx(enumerator))
                {
                    SCHET_SLUCH_CONS cons = (SCHET_SLUCH_CONS)ServiceLocator.atk.c577ab1895904c9196fb6c27b2925bba((SCHET_SLUCH_CONS)enumerator.Current, new EntityMapping(EntityMeta.MappingKind.Standard), ServiceLocator.acu.hbn(schetZap), 0, "IES.SCHET_SLUCH_CONS", false);
                    ServiceLocator.a67a0c2b924c41ed8bccfdd5b683d068.c5eceef221474efcbba83b56e1887c9f(cons, target);
                    ServiceLocator.amn.jby(process, ServiceLocator.amm.jbt(cons));
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    ServiceLocator.se.eyz(enumerator);
                }
            }

            // SCHET_SLUCH_DS items follow the same sequence, using "IES.SCHET_SLUCH_DS" and linked
            // through ato.kgb.
            enumerator = ServiceLocator.aas.gri(ServiceLocator.acp.e5bf0a5f3c30480e8214aaf7e557e770(source));
            try
            {
                while (ServiceLocator.ab10bde4a7e849fa9111c96b93fa40c9.eyx(enumerator))
                {
                    SCHET_SLUCH_DS ds = (SCHET_SLUCH_DS)ServiceLocator.atk.c577ab1895904c9196fb6c27b2925bba((SCHET_SLUCH_DS)enumerator.Current, new EntityMapping(EntityMeta.MappingKind.Standard), ServiceLocator.acu.hbn(schetZap), 0, "IES.SCHET_SLUCH_DS", false);
                    ServiceLocator.ato.kgb(ds, target);
                    ServiceLocator.amn.jby(process, ServiceLocator.amm.jbt(ds));
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    ServiceLocator.se.eyz(enumerator);
                }
            }

            // Sanctions depend on isCorrection. Both paths link each item to a jdz copy of target
            // and a jdz copy of amj.ba1505a2e24e4f52bc9efec31c42154f(target), but they differ in
            // how the item is produced, the order of the links and the registering call.
            enumerator = ServiceLocator.aas.gri(ServiceLocator.acp.hah(source));
            try
            {
                while (ServiceLocator.ab10bde4a7e849fa9111c96b93fa40c9.eyx(enumerator))
                {
                    SCHET_SLUCH_SANK sank = (SCHET_SLUCH_SANK)enumerator.Current;
                    if (isCorrection)
                    {
                        // In correction mode the sanction is mapped into a new record with
                        // "IES.SCHET_SLUCH_SANK". It is linked to target first, then to the
                        // accomplished record, and registered with jbt like other mapped records.
                        SCHET_SLUCH_SANK mappedSank = (SCHET_SLUCH_SANK)ServiceLocator.atk.c577ab1895904c9196fb6c27b2925bba(sank, new EntityMapping(EntityMeta.MappingKind.Standard), ServiceLocator.acu.hbn(schetZap), 0, "IES.SCHET_SLUCH_SANK", false);
                        ServiceLocator.atp.ccd8bab60b9746f88b36afa095ee9e5d(mappedSank, (SCHET_SLUCH)ServiceLocator.amy.jdz(target, null));
                        ServiceLocator.atq.bac63dac7bd14043a7fa14f5f417285d(mappedSank, (SCHET_SLUCH_ACCOMPLISHED)ServiceLocator.amy.jdz(ServiceLocator.amj.ba1505a2e24e4f52bc9efec31c42154f(target), null));
                        ServiceLocator.amn.jby(process, ServiceLocator.amm.jbt(mappedSank));
                    }
                    else
                    {
                        // Otherwise the sanction is a jdz copy of the source item. It is linked to
                        // the accomplished record first, then to target, and registered with jbs
                        // rather than jbt.
                        SCHET_SLUCH_SANK copiedSank = (SCHET_SLUCH_SANK)ServiceLocator.amy.jdz(sank, null);
                        ServiceLocator.atq.bac63dac7bd14043a7fa14f5f417285d(copiedSank, (SCHET_SLUCH_ACCOMPLISHED)ServiceLocator.amy.jdz(ServiceLocator.amj.ba1505a2e24e4f52bc9efec31c42154f(target), null));
                        ServiceLocator.atp.ccd8bab60b9746f88b36afa095ee9e5d(copiedSank, (SCHET_SLUCH)ServiceLocator.amy.jdz(target, null));
                        ServiceLocator.amn.jby(process, ServiceLocator.amm.jbs(copiedSank));
                    }
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    ServiceLocator.se.eyz(enumerator);
                }
            }

            // Unlike the other child collections, each service becomes an OMS_SCHET_USL created
            // through amo.jce. It is linked to target, filled field by field from the source
            // SCHET_USL, and registered only after all fields are set.
            enumerator = ServiceLocator.aas.gri(ServiceLocator.acp.hag(source));
            try
            {
                while (ServiceLocator.ab10bde4a7e849fa9111c96b93fa40c9.eyx(enumerator))
                {
                    SCHET_USL usl = (SCHET_USL)enumerator.Current;
                    OMS_SCHET_USL targetUsl = (OMS_SCHET_USL)ServiceLocator.amo.jce(ServiceLocator.acu.hbn(schetZap), "IES.OMS_SCHET_USL", true);
                    ServiceLocator.atr.edfadeeb685b48f3886169287d3ea9f5(targetUsl, target);
                    // The siaCODE_USL value is read through adm.hdd with a Path built from
                    // SCHET_USL.siaCODE_USL, not through an acq accessor like the neighbouring
                    // fields.
                    ServiceLocator.yu.geh(ServiceLocator.acq.hax(targetUsl), ServiceLocator.adm.hdd(usl, new Path((EntityMeta.MappingKind)IXRARIX.Entities.SCHET_USL.siaCODE_USL)));
                    ServiceLocator.yu.geh(ServiceLocator.acq.edec54bc6ce4402b8e5b763b2506284b(targetUsl), ServiceLocator.zl.ghq(ServiceLocator.acq.edec54bc6ce4402b8e5b763b2506284b(usl)));
                    ServiceLocator.yu.geh(ServiceLocator.acq.hay(targetUsl), ServiceLocator.zl.ghq(ServiceLocator.acq.hay(usl)));
                    // Two a45dfd3cd52741f4a9dc8d805a3841cd fields use the yx.ger / zi.ggo pair,
                    // each skipped when empty on the source service.
                    if (!ServiceLocator.zh.ggk(ServiceLocator.a45dfd3cd52741f4a9dc8d805a3841cd.hap(usl)))
                    {
                        ServiceLocator.yx.ger(ServiceLocator.a45dfd3cd52741f4a9dc8d805a3841cd.hap(targetUsl), ServiceLocator.zi.ggo(ServiceLocator.a45dfd3cd52741f4a9dc8d805a3841cd.hap(usl)));
                    }

                    if (!ServiceLocator.zh.ggk(ServiceLocator.a45dfd3cd52741f4a9dc8d805a3841cd.b7d79b41ca51458da47443da798bfb93(usl)))
                    {
                        ServiceLocator.yx.ger(ServiceLocator.a45dfd3cd52741f4a9dc8d805a3841cd.b7d79b41ca51458da47443da798bfb93(targetUsl), ServiceLocator.zi.ggo(ServiceLocator.a45dfd3cd52741f4a9dc8d805a3841cd.b7d79b41ca51458da47443da798bfb93(usl)));
                    }

                    ServiceLocator.yu.geh(ServiceLocator.acq.haz(targetUsl), ServiceLocator.zl.ghq(ServiceLocator.acq.haz(usl)));
                    // acs amounts of the service are copied with the jcu / cd16 pair, each only
                    // when zh.ggk returns false for the source value.
                    if (!ServiceLocator.zh.ggk(ServiceLocator.acs.hbi(usl)))
                    {
                        ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu(ServiceLocator.acs.hbi(targetUsl), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22(ServiceLocator.acs.hbi(usl)));
                    }

                    if (!ServiceLocator.zh.ggk(ServiceLocator.acs.hbj(usl)))
                    {
                        ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu(ServiceLocator.acs.hbj(targetUsl), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22(ServiceLocator.acs.hbj(usl)));
                    }

                    if (!ServiceLocator.zh.ggk(ServiceLocator.acs.hbh(usl)))
                    {
                        ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu(ServiceLocator.acs.hbh(targetUsl), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22(ServiceLocator.acs.hbh(usl)));
                    }

                    // Three unconditional acq copies, written even when the source service holds
                    // nothing for them.
                    ServiceLocator.yu.geh(ServiceLocator.acq.dce54b74a4794be3a62f2521c2199be3(targetUsl), ServiceLocator.zl.ghq(ServiceLocator.acq.dce54b74a4794be3a62f2521c2199be3(usl)));
                    ServiceLocator.yu.geh(ServiceLocator.acq.f380a4a4a44a4b80bb66cef32e74b0f7(targetUsl), ServiceLocator.zl.ghq(ServiceLocator.acq.f380a4a4a44a4b80bb66cef32e74b0f7(usl)));
                    ServiceLocator.yu.geh(ServiceLocator.acq.hba(targetUsl), ServiceLocator.zl.ghq(ServiceLocator.acq.hba(usl)));
                    // Service-level references use the same null-or-ef70 pattern as case-level
                    // ones, covering profile, speciality, the two medical-specialty lookups and
                    // MKB.
                    V002_PROFILE uslProfile = ServiceLocator.aty.khg(usl);
                    ServiceLocator.atz.fbeb1f6a8eb04551a19c882383dd7db1(targetUsl, uslProfile == null ? null : (V002_PROFILE)ServiceLocator.amy.ef70cfa004844c55b0aa3cdbc97fa315(uslProfile, null));
                    V004_SPECIALITY uslSpeciality = ServiceLocator.fe32eca60e064934be4f5f77a28a9df1.d3613d6e53d74684a5f631569fcd06a7(usl);
                    ServiceLocator.f3f7a7ec2d1e48d0b400457daa37f5bf.c2f8f462b7e74cfc91f07970f6ce9bb4(targetUsl, uslSpeciality == null ? null : (V004_SPECIALITY)ServiceLocator.amy.ef70cfa004844c55b0aa3cdbc97fa315(uslSpeciality, null));
                    V015_MEDSPEC uslMedSpec = ServiceLocator.aua.khl(usl);
                    ServiceLocator.cda67411132941d5866db706dcd79644.khn(targetUsl, uslMedSpec == null ? null : (V015_MEDSPEC)ServiceLocator.amy.ef70cfa004844c55b0aa3cdbc97fa315(uslMedSpec, null));
                    V021_MED_SPEC uslMedSpecV021 = ServiceLocator.cd3a4ba6eb6c40f6a371d8ce39ca8f2f.eb529b55a5fc4524a3a895740d746b61(usl);
                    ServiceLocator.b48755dd7bb449f8983f3c4ee79358ff.c901a39993a845d49efd2010aca901c2(targetUsl, uslMedSpecV021 == null ? null : (V021_MED_SPEC)ServiceLocator.amy.ef70cfa004844c55b0aa3cdbc97fa315(uslMedSpecV021, null));
                    MKB mkb = ServiceLocator.aub.b565e0ccd5284e3989e08c3f068c2eeb(usl);
                    ServiceLocator.auc.khs(targetUsl, mkb == null ? null : (MKB)ServiceLocator.amy.ef70cfa004844c55b0aa3cdbc97fa315(mkb, null));
                    // The aud field is copied with the bb1b / aac pair when present on the
                    // service.
                    if (!ServiceLocator.zh.ggk(ServiceLocator.aud.khu(usl)))
                    {
                        ServiceLocator.bb1b46203a044c688ee47f34140641ce.b8c8f603e166443bb61f59252f1dfac8(ServiceLocator.aud.khu(targetUsl), ServiceLocator.aac.e7e6490aa4884a2f945f0fa53652af4e(ServiceLocator.aud.khu(usl)));
                    }

                    // Registered with jbt only after every field above has been written.
                    ServiceLocator.amn.jby(process, ServiceLocator.amm.jbt(targetUsl));
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    ServiceLocator.se.eyz(enumerator);
                }
            }

            // Expertise errors are neither mapped nor copied. Each source item itself is relinked
            // to a jdz copy of target and registered with jbs.
            enumerator = ServiceLocator.aas.gri(ServiceLocator.acp.haj(source));
            try
            {
                while (ServiceLocator.ab10bde4a7e849fa9111c96b93fa40c9.eyx(enumerator))
                {
                    MEDICAL_EXPERTISE_ERROR expertiseError = (MEDICAL_EXPERTISE_ERROR)enumerator.Current;
                    ServiceLocator.a2acd7676ed842d2a32e4aa7ff910681.f95dcb3e4a8f44889b3e8a52e3e74a39(expertiseError, (SCHET_SLUCH)ServiceLocator.amy.jdz(target, null));
                    ServiceLocator.amn.jby(process, ServiceLocator.amm.jbs(expertiseError));
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    ServiceLocator.se.eyz(enumerator);
                }
            }

            // Request subitems are handled like expertise errors: the item itself is relinked to a
            // jdz copy of target and registered with jbs.
            enumerator = ServiceLocator.aas.gri(ServiceLocator.acp.bc27a710687d44dfa163e597f2cc90bf(source));
            try
            {
                while (ServiceLocator.ab10bde4a7e849fa9111c96b93fa40c9.eyx(enumerator))
                {
                    MEDICAL_REQUEST_SUBITEM requestSubitem = (MEDICAL_REQUEST_SUBITEM)enumerator.Current;
                    ServiceLocator.e399090131db4652981e19cfca39375b.khx(requestSubitem, (SCHET_SLUCH)ServiceLocator.amy.jdz(target, null));
                    ServiceLocator.amn.jby(process, ServiceLocator.amm.jbs(requestSubitem));
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    ServiceLocator.se.eyz(enumerator);
                }
            }

            // Each medical error is relinked to jdz copies of both target and amj.ba15(target),
            // then registered with jbs. The item itself is changed rather than replaced.
            enumerator = ServiceLocator.aas.gri(ServiceLocator.acp.hak(source));
            try
            {
                while (ServiceLocator.ab10bde4a7e849fa9111c96b93fa40c9.eyx(enumerator))
                {
                    MEDICAL_ERROR medicalError = (MEDICAL_ERROR)enumerator.Current;
                    ServiceLocator.e2123f10102e4be7b4075c645ba0694a.a265750d5e2b41cfa531f7db4697ce51(medicalError, (SCHET_SLUCH)ServiceLocator.amy.jdz(target, null));
                    ServiceLocator.e3ecb474687848b08fa626775ce93d05.kcy(medicalError, (SCHET_SLUCH_ACCOMPLISHED)ServiceLocator.amy.jdz(ServiceLocator.amj.ba1505a2e24e4f52bc9efec31c42154f(target), null));
                    ServiceLocator.amn.jby(process, ServiceLocator.amm.jbs(medicalError));
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    ServiceLocator.se.eyz(enumerator);
                }
            }
        }
    }
}
