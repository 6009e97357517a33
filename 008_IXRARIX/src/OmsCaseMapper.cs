/*
 * Copies one case from an invoice register into a new OMS_SCHET_SLUCH object and rebuilds the
 * records that hang off it, all inside the single static ImportCase method. The new case is
 * created in the entity context held by zap, linked to zap and to the given accomplished record,
 * and registered with the process. It is then filled field by field from the source sluch. When
 * the source has a KSG part, a KSG object with its KSLP and KSG_CRIT children is built under the
 * new case. Referrals, consultations, diagnoses, sanctions, services, expertise errors, request
 * items and medical errors are then copied or relinked onto the new case, and the isCorrection
 * flag changes only the amount totals and the sanction handling.
 */
using System.Collections.Generic;

using RaldaVia.DataProcessing;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.SDProcessing;
using RaldaVia.SDProcessing.SDRecognizing;
using RaldaVia.Server;

using FOMS;
using RaldaVia.WebApi;
using IXRARIX.Entities;

/// <summary>
/// Перенос случая из реестра счёта в объекты ОМС
/// </summary>
internal class OmsCaseMapper : ProcessHandlerBase
{
    /// <summary>
    /// Nothing is returned; the new objects reach the caller only through the registrations made on
    /// process. Some children of sluch (sanctions in normal mode, expertise errors, request items
    /// and medical errors) are re-pointed to the new case rather than copied, so sluch is not
    /// read-only here. Every object this method creates uses the context value taken from zap, so
    /// zap decides where all of them are placed. isCorrection defaults to false, which selects the
    /// plain copy of amounts and the relinking of sanctions.
    /// </summary>
    public static void ImportCase(Process process, OMS_SCHET_ZAP zap, SCHET_SLUCH sluch, SCHET_SLUCH_ACCOMPLISHED accomplished, bool isCorrection = false)
    {
        // The case is created by type name in the context read from zap. Every later call that
        // creates or copies an object (KSG, KSLP, KSG_CRIT, referrals, consultations, diagnoses,
        // corrected sanctions, services) passes this same context value, so all of them share it
        // with the case.
        OMS_SCHET_SLUCH omsSluch = (OMS_SCHET_SLUCH)(object)DenialServices.akn.ivs(((ContextHolder.EntityItem)zap).c0b434fb0cc74b56885d7cedd40a0be0, "IES.OMS_SCHET_SLUCH", true);
        // The new case is tied to zap and to the accomplished record before any field is filled in
        // or the case is registered. Each target passes through aky.c27d… before it is set, the
        // same call used for every link to an existing object further down.
        DenialServices.apl.jtv(omsSluch, (SCHET_ZAP)(object)DenialServices.aky.c27d315c2d5e466fbc584f0411659206(zap));
        DenialServices.b722c2dc49a041ecb80c86325769883e.jwv(omsSluch, (SCHET_SLUCH_ACCOMPLISHED)(object)DenialServices.aky.c27d315c2d5e466fbc584f0411659206(accomplished));
        // The as cast gives null when sluch is not an MTR_SCHET_SLUCH. The extra link below is
        // therefore made only for MTR cases whose dcf717… value is non-null; for every other case
        // the step is skipped without error.
        MTR_SCHET_SLUCH mtrSluch = (object)sluch as MTR_SCHET_SLUCH;
        if ((object)mtrSluch != null && (object)DenialServices.b3e3a687740d4d01bd8e1812fd854321.dcf717e82e29486382627f75dbd2a875(mtrSluch) != null)
        {
            // The dcf717… getter is called a second time here to get the value passed through
            // aky.c27d…, instead of reusing the result from the check.
            DenialServices.c463abebaf084ce2b0fd7347a7e3419d.ad72a50917064badb0cd2cf78b64e755(omsSluch, (MTR_SCHET_SLUCH)(object)DenialServices.aky.c27d315c2d5e466fbc584f0411659206(DenialServices.b3e3a687740d4d01bd8e1812fd854321.dcf717e82e29486382627f75dbd2a875(mtrSluch)));
        }
        // The case is registered with ivh right after its links are set and before any field or
        // child is copied. The KSG and all child records are registered after this point, so the
        // case always comes first in the process. The ivh call is used throughout for newly built
        // objects, while ff46… is used for existing objects that are only relinked.
        DenialServices.akl.ivn(process, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivh(omsSluch));

        // Copies in this shape read a field from sluch and write it through the same getter on
        // omsSluch with no guard, so the target is always overwritten. Most other copies in this
        // method are wrapped in a gbg check on the source value and leave the target as it was
        // when that check returns true.
        DenialServices.yi.bd6560eb92fd4cf0a5639495bb0caeab(DenialServices.f7e46e91ab4846ca9d6dc674edff2558.jdz(omsSluch), DenialServices.yz.a36ca5fb833a45a7be852f16ef2dc383(DenialServices.f7e46e91ab4846ca9d6dc674edff2558.jdz(sluch)));

        // Classifier references use a null-aware shape. A null source reference is written to the
        // new case as null; otherwise it first passes through aky.ixm. A missing entry on sluch
        // therefore clears the matching reference on omsSluch instead of failing inside the ixm
        // call.
        V019_VMP_METHOD vmpMethod = DenialServices.aql.ab4b53f7a6844109ae73ca00bcc45a35(sluch);
        DenialServices.f3c4c33336bb4113ac01d1ff6814a165.f85896328d5647ff9bfd47983e9e5803(omsSluch, (V019_VMP_METHOD)(object)((object)vmpMethod == null ? null : DenialServices.aky.ixm(vmpMethod)));
        V018_VMP_TYPE vmpType = DenialServices.ae6acfde87644729ba10079cd81c50e1.jwx(sluch);
        DenialServices.aqk.bfbfcf4745b24e1c97db2053c31547a4(omsSluch, (V018_VMP_TYPE)(object)((object)vmpType == null ? null : DenialServices.aky.ixm(vmpType)));
        V002_PROFILE profile = DenialServices.abr.gtk(sluch);
        DenialServices.cc6ba564e1094741b7275c61a07e41ce.d83f9739fa5d493f9c3b5ee72f2d8d72(omsSluch, (V002_PROFILE)(object)((object)profile == null ? null : DenialServices.aky.ixm(profile)));
        V020_BED_PROFILE bedProfile = DenialServices.aqm.jxd(sluch);
        DenialServices.aqn.b69082beb45f47d99967a362bdf54dbd(omsSluch, (V020_BED_PROFILE)(object)((object)bedProfile == null ? null : DenialServices.aky.ixm(bedProfile)));
        // Guarded copy: the value is read from sluch and checked with gbg. Only when that check
        // returns false is it converted with gkj and written to the same field on omsSluch. The
        // source getter is called twice, once for the check and once for the value.
        if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.all.jah(sluch))) DenialServices.f9f0b72b536f4612b0ee61b02d704082.e8ef5ea0f7c24ad8bf74ccb8ac5076e0(DenialServices.all.jah(omsSluch), DenialServices.c70c6972f6b24f72aec0739d400d33d0.gkj(DenialServices.all.jah(sluch)));
        V025_KPC kpc = DenialServices.aqo.jxg(sluch);
        DenialServices.aqp.jxi(omsSluch, (V025_KPC)(object)((object)kpc == null ? null : DenialServices.aky.ixm(kpc)));
        // The same guarded shape is used for the gti, gtg and gth fields, with yk and yv in place
        // of the pair used on the line above; each field is checked and copied on its own.
        if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.a09e000ca11148829d69d4f6e66f21b3.gti(sluch))) DenialServices.yk.fzn(DenialServices.a09e000ca11148829d69d4f6e66f21b3.gti(omsSluch), DenialServices.yv.gbk(DenialServices.a09e000ca11148829d69d4f6e66f21b3.gti(sluch)));
        DenialServices.yi.bd6560eb92fd4cf0a5639495bb0caeab(DenialServices.f7e46e91ab4846ca9d6dc674edff2558.jea(omsSluch), DenialServices.yz.a36ca5fb833a45a7be852f16ef2dc383(DenialServices.f7e46e91ab4846ca9d6dc674edff2558.jea(sluch)));
        if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.a09e000ca11148829d69d4f6e66f21b3.gtg(sluch))) DenialServices.yk.fzn(DenialServices.a09e000ca11148829d69d4f6e66f21b3.gtg(omsSluch), DenialServices.yv.gbk(DenialServices.a09e000ca11148829d69d4f6e66f21b3.gtg(sluch)));
        if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.a09e000ca11148829d69d4f6e66f21b3.gth(sluch))) DenialServices.yk.fzn(DenialServices.a09e000ca11148829d69d4f6e66f21b3.gth(omsSluch), DenialServices.yv.gbk(DenialServices.a09e000ca11148829d69d4f6e66f21b3.gth(sluch)));
        // Guarded copies through b81bab… and f31b38… follow the same rule. When gbg rejects the
        // source value, the target field keeps its initial value rather than being cleared.
        if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.aqr.fb5aa11c4f3f4dfc877b93d7d95ad026(sluch))) DenialServices.b81babca9eb54a579ad9cbe6ae7cc483.f1f464c1685642108fd495e7d2fcbd52(DenialServices.aqr.fb5aa11c4f3f4dfc877b93d7d95ad026(omsSluch), DenialServices.f31b389cde6b4ae798d3692e0285d59b.geu(DenialServices.aqr.fb5aa11c4f3f4dfc877b93d7d95ad026(sluch)));
        DenialServices.yi.bd6560eb92fd4cf0a5639495bb0caeab(DenialServices.f7e46e91ab4846ca9d6dc674edff2558.fbf67eb47a194e5894b5c4011416c461(omsSluch), DenialServices.yz.a36ca5fb833a45a7be852f16ef2dc383(DenialServices.f7e46e91ab4846ca9d6dc674edff2558.fbf67eb47a194e5894b5c4011416c461(sluch)));
        DenialServices.yi.bd6560eb92fd4cf0a5639495bb0caeab(DenialServices.f7e46e91ab4846ca9d6dc674edff2558.jeb(omsSluch), DenialServices.yz.a36ca5fb833a45a7be852f16ef2dc383(DenialServices.f7e46e91ab4846ca9d6dc674edff2558.jeb(sluch)));
        DenialServices.yi.bd6560eb92fd4cf0a5639495bb0caeab(DenialServices.f7e46e91ab4846ca9d6dc674edff2558.fdd335e3f98842ae989998b8dd2361b6(omsSluch), DenialServices.yz.a36ca5fb833a45a7be852f16ef2dc383(DenialServices.f7e46e91ab4846ca9d6dc674edff2558.fdd335e3f98842ae989998b8dd2361b6(sluch)));
        if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.all.ce220938011d4e75a2bdcf12ad13ccdd(sluch))) DenialServices.f9f0b72b536f4612b0ee61b02d704082.e8ef5ea0f7c24ad8bf74ccb8ac5076e0(DenialServices.all.ce220938011d4e75a2bdcf12ad13ccdd(omsSluch), DenialServices.c70c6972f6b24f72aec0739d400d33d0.gkj(DenialServices.all.ce220938011d4e75a2bdcf12ad13ccdd(sluch)));
        DenialServices.yi.bd6560eb92fd4cf0a5639495bb0caeab(DenialServices.f7e46e91ab4846ca9d6dc674edff2558.b6687ad9e0f346148717bf9e42298d63(omsSluch), DenialServices.yz.a36ca5fb833a45a7be852f16ef2dc383(DenialServices.f7e46e91ab4846ca9d6dc674edff2558.b6687ad9e0f346148717bf9e42298d63(sluch)));
        DenialServices.yi.bd6560eb92fd4cf0a5639495bb0caeab(DenialServices.f7e46e91ab4846ca9d6dc674edff2558.b5cbf6b85fc8412cb35299e7264c5607(omsSluch), DenialServices.yz.a36ca5fb833a45a7be852f16ef2dc383(DenialServices.f7e46e91ab4846ca9d6dc674edff2558.b5cbf6b85fc8412cb35299e7264c5607(sluch)));
        if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.aqr.ce5e0224e9b449c895f92807c3747b53(sluch))) DenialServices.b81babca9eb54a579ad9cbe6ae7cc483.f1f464c1685642108fd495e7d2fcbd52(DenialServices.aqr.ce5e0224e9b449c895f92807c3747b53(omsSluch), DenialServices.f31b389cde6b4ae798d3692e0285d59b.geu(DenialServices.aqr.ce5e0224e9b449c895f92807c3747b53(sluch)));
        // Speciality and the two medical specialty references are copied with the same null-aware
        // shape as the VMP and profile references above. Each one is read once into a local and
        // checked for null before it reaches aky.ixm.
        V004_SPECIALITY speciality = DenialServices.ba7942568271458c825236df534d9f12.jxq(sluch);
        DenialServices.aqs.jxs(omsSluch, (V004_SPECIALITY)(object)((object)speciality == null ? null : DenialServices.aky.ixm(speciality)));
        V015_MEDSPEC medSpec = DenialServices.f76c4f266ad04afebb782cefa2a776af.aacd571131754ec390f82a7cc080fef9(sluch);
        DenialServices.f620f1c8ed8042cab87aceac15e3a617.jxv(omsSluch, (V015_MEDSPEC)(object)((object)medSpec == null ? null : DenialServices.aky.ixm(medSpec)));
        V021_MED_SPEC medSpecialty = DenialServices.aqt.jxx(sluch);
        DenialServices.aqu.jxz(omsSluch, (V021_MED_SPEC)(object)((object)medSpecialty == null ? null : DenialServices.aky.ixm(medSpecialty)));
        // This copy keeps the unguarded write shape used above but is wrapped in a gbg check. When
        // gbg returns true for the source, the target field is left as it was, unlike the other
        // copies of this shape.
        if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.f7e46e91ab4846ca9d6dc674edff2558.ae1c48c1f1d344509ddc87bf7d364acb(sluch))) DenialServices.yi.bd6560eb92fd4cf0a5639495bb0caeab(DenialServices.f7e46e91ab4846ca9d6dc674edff2558.ae1c48c1f1d344509ddc87bf7d364acb(omsSluch), DenialServices.yz.a36ca5fb833a45a7be852f16ef2dc383(DenialServices.f7e46e91ab4846ca9d6dc674edff2558.ae1c48c1f1d344509ddc87bf7d364acb(sluch)));
        // Fields on abt are amount fields, read with gqv and written with akt.iwj. Here they are
        // copied only when the gbg check passes. The case totals further down use the same pair,
        // and isCorrection changes how those totals are filled.
        if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.abt.efa52b6f91f743989ec98cb45ecdbdb7(sluch))) DenialServices.akt.iwj(DenialServices.abt.efa52b6f91f743989ec98cb45ecdbdb7(omsSluch), DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.abt.efa52b6f91f743989ec98cb45ecdbdb7(sluch)));
        if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.abt.gtz(sluch))) DenialServices.akt.iwj(DenialServices.abt.gtz(omsSluch), DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.abt.gtz(sluch)));
        if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.all.jai(sluch))) DenialServices.f9f0b72b536f4612b0ee61b02d704082.e8ef5ea0f7c24ad8bf74ccb8ac5076e0(DenialServices.all.jai(omsSluch), DenialServices.c70c6972f6b24f72aec0739d400d33d0.gkj(DenialServices.all.jai(sluch)));
        if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.abt.de9dad2745dc464f9bf8d80066ce7617(sluch))) DenialServices.akt.iwj(DenialServices.abt.de9dad2745dc464f9bf8d80066ce7617(omsSluch), DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.abt.de9dad2745dc464f9bf8d80066ce7617(sluch)));
        DenialServices.yi.bd6560eb92fd4cf0a5639495bb0caeab(DenialServices.f7e46e91ab4846ca9d6dc674edff2558.jec(omsSluch), DenialServices.yz.a36ca5fb833a45a7be852f16ef2dc383(DenialServices.f7e46e91ab4846ca9d6dc674edff2558.jec(sluch)));
        // Disease character is copied with the null-aware reference shape, so a null value on
        // sluch leaves omsSluch with a null reference here.
        V027_C_ZAB diseaseCharacter = DenialServices.a5994bd9274f49ada792a258fe2f20e5.jyb(sluch);
        DenialServices.aqv.b5af9a6730c64496828c8708d12cfba1(omsSluch, (V027_C_ZAB)(object)((object)diseaseCharacter == null ? null : DenialServices.aky.ixm(diseaseCharacter)));
        if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.aqr.jxo(sluch))) DenialServices.b81babca9eb54a579ad9cbe6ae7cc483.f1f464c1685642108fd495e7d2fcbd52(DenialServices.aqr.jxo(omsSluch), DenialServices.f31b389cde6b4ae798d3692e0285d59b.geu(DenialServices.aqr.jxo(sluch)));

        // One enumerator variable is reused for every child-collection walk below. Each walk
        // disposes it in its own finally block before the variable is reassigned, so an exception
        // in a loop body still releases that enumerator.
        IEnumerator<ContextHolder.EntityItem> items;
        // The whole KSG part is built only when iyo returns a non-null object for sluch. Otherwise
        // no KSG, KSLP or KSG_CRIT records are created for this case, and the two child loops
        // inside this block never run.
        if ((object)DenialServices.a612aced3dbb413bbff1d3f95d06703f.iyo(sluch) != null)
        {
            // The KSG is created in the same context as the case and linked to omsSluch. It is
            // registered before its fields and children are filled, which matches the order used
            // for the case itself.
            KSG ksg = (KSG)(object)DenialServices.akn.ivs(((ContextHolder.EntityItem)zap).c0b434fb0cc74b56885d7cedd40a0be0, "IES.KSG", true);
            DenialServices.aqw.jye(ksg, (OMS_SCHET_SLUCH)(object)DenialServices.aky.c27d315c2d5e466fbc584f0411659206(omsSluch));
            DenialServices.akl.ivn(process, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivh(ksg));
            // Every KSG field is read from the object that iyo returns for sluch. That call is
            // repeated on each use instead of being held in a local, so every read depends on iyo
            // giving the same object each time.
            if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.effb881004e649dcb9bcd974f2b7e40a.jyg(DenialServices.a612aced3dbb413bbff1d3f95d06703f.iyo(sluch)))) DenialServices.yi.bd6560eb92fd4cf0a5639495bb0caeab(DenialServices.effb881004e649dcb9bcd974f2b7e40a.jyg(ksg), DenialServices.yz.a36ca5fb833a45a7be852f16ef2dc383(DenialServices.effb881004e649dcb9bcd974f2b7e40a.jyg(DenialServices.a612aced3dbb413bbff1d3f95d06703f.iyo(sluch))));
            if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.aqx.jyi(DenialServices.a612aced3dbb413bbff1d3f95d06703f.iyo(sluch)))) DenialServices.b81babca9eb54a579ad9cbe6ae7cc483.f1f464c1685642108fd495e7d2fcbd52(DenialServices.aqx.jyi(ksg), DenialServices.f31b389cde6b4ae798d3692e0285d59b.geu(DenialServices.aqx.jyi(DenialServices.a612aced3dbb413bbff1d3f95d06703f.iyo(sluch))));
            if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.aqy.jyl(DenialServices.a612aced3dbb413bbff1d3f95d06703f.iyo(sluch)))) DenialServices.fd666e837a5d456db556230b83273651.iaa(DenialServices.aqy.jyl(ksg), DenialServices.afr.f37c60b6542b450ea34b667538b7b437(DenialServices.aqy.jyl(DenialServices.a612aced3dbb413bbff1d3f95d06703f.iyo(sluch))));
            // The KPG reference and the two V024_DOP_KR criteria use the null-aware reference
            // shape. The two criteria come from different getters on arc and are written to
            // different setters on the KSG.
            V026_KPG kpg = DenialServices.aqz.jyn(DenialServices.a612aced3dbb413bbff1d3f95d06703f.iyo(sluch));
            DenialServices.ara.e0dee89e394347fdbf7482de97324ba8(ksg, (V026_KPG)(object)((object)kpg == null ? null : DenialServices.aky.ixm(kpg)));
            if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.arb.jyv(DenialServices.a612aced3dbb413bbff1d3f95d06703f.iyo(sluch)))) DenialServices.akt.iwj(DenialServices.arb.jyv(ksg), DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.arb.jyv(DenialServices.a612aced3dbb413bbff1d3f95d06703f.iyo(sluch))));
            if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.arb.c0ea306573b24cca91a4d6cf79dbca11(DenialServices.a612aced3dbb413bbff1d3f95d06703f.iyo(sluch)))) DenialServices.akt.iwj(DenialServices.arb.c0ea306573b24cca91a4d6cf79dbca11(ksg), DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.arb.c0ea306573b24cca91a4d6cf79dbca11(DenialServices.a612aced3dbb413bbff1d3f95d06703f.iyo(sluch))));
            if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.arb.jyw(DenialServices.a612aced3dbb413bbff1d3f95d06703f.iyo(sluch)))) DenialServices.akt.iwj(DenialServices.arb.jyw(ksg), DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.arb.jyw(DenialServices.a612aced3dbb413bbff1d3f95d06703f.iyo(sluch))));
            if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.arb.jyx(DenialServices.a612aced3dbb413bbff1d3f95d06703f.iyo(sluch)))) DenialServices.akt.iwj(DenialServices.arb.jyx(ksg), DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.arb.jyx(DenialServices.a612aced3dbb413bbff1d3f95d06703f.iyo(sluch))));
            if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.arb.fd2853755cad4a8dbc6fcd42bd77977c(DenialServices.a612aced3dbb413bbff1d3f95d06703f.iyo(sluch)))) DenialServices.akt.iwj(DenialServices.arb.fd2853755cad4a8dbc6fcd42bd77977c(ksg), DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.arb.fd2853755cad4a8dbc6fcd42bd77977c(DenialServices.a612aced3dbb413bbff1d3f95d06703f.iyo(sluch))));
            V024_DOP_KR extraCriterion = DenialServices.arc.bff13c9234544f68acf6a0baa037b81f(DenialServices.a612aced3dbb413bbff1d3f95d06703f.iyo(sluch));
            DenialServices.a907bc772e314cf69428c70327c230c2.e499bde21df241ccaf9ac38e09db0b8d(ksg, (V024_DOP_KR)(object)((object)extraCriterion == null ? null : DenialServices.aky.ixm(extraCriterion)));
            V024_DOP_KR secondCriterion = DenialServices.arc.jza(DenialServices.a612aced3dbb413bbff1d3f95d06703f.iyo(sluch));
            DenialServices.a907bc772e314cf69428c70327c230c2.effb6fd4a92444d383cef23399da6e34(ksg, (V024_DOP_KR)(object)((object)secondCriterion == null ? null : DenialServices.aky.ixm(secondCriterion)));
            if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.aqy.ffeb8ff188fa4ff980662718b17035c7(DenialServices.a612aced3dbb413bbff1d3f95d06703f.iyo(sluch)))) DenialServices.fd666e837a5d456db556230b83273651.iaa(DenialServices.aqy.ffeb8ff188fa4ff980662718b17035c7(ksg), DenialServices.afr.f37c60b6542b450ea34b667538b7b437(DenialServices.aqy.ffeb8ff188fa4ff980662718b17035c7(DenialServices.a612aced3dbb413bbff1d3f95d06703f.iyo(sluch))));
            if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.arb.ecc8ff7314004b00b85eced60f536d93(DenialServices.a612aced3dbb413bbff1d3f95d06703f.iyo(sluch)))) DenialServices.akt.iwj(DenialServices.arb.ecc8ff7314004b00b85eced60f536d93(ksg), DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.arb.ecc8ff7314004b00b85eced60f536d93(DenialServices.a612aced3dbb413bbff1d3f95d06703f.iyo(sluch))));
            // KSLP children of the source KSG are copied one by one. Each new copy is linked to
            // the new KSG, not to the case, and registered with ivh.
            items = DenialServices.aac.gmj(DenialServices.ard.jzf(DenialServices.a612aced3dbb413bbff1d3f95d06703f.iyo(sluch)));
            try
            {
                while (items.MoveNext())
                {
                    // The same jzi call is used for every copied child type in this method. The
                    // lookup field reference, the zap context, 0 and false stay the same; only the
                    // type name string and the parent the copy is linked to change.
                    KSLP kslp = (KSLP)(object)DenialServices.ed6da1a9b9834cdfb1d263d02792fb7a.jzi((KSLP)(object)items.Current, new LookupFactory.LookupArguments((ReflectionRoot.FieldReference)ReflectionRoot.FieldReference.fb8abf07e44e4829b6eb9d00a5a788d5), ((ContextHolder.EntityItem)zap).c0b434fb0cc74b56885d7cedd40a0be0, 0, "IES.KSLP", false);
                    DenialServices.b58499db9b8f42af821fcb95fd51e160.ed984f5c8a88420f9b396f9efbf2fa52(kslp, ksg);
                    DenialServices.akl.ivn(process, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivh(kslp));
                }
            }
            finally
            {
                if (items != null)
                {
                    items.Dispose();
                }
            }

            // KSG_CRIT items are handled exactly like the KSLP items above and attached to the
            // same KSG. The walk starts from jzg on the source KSG instead of jzf.
            items = DenialServices.aac.gmj(DenialServices.ard.jzg(DenialServices.a612aced3dbb413bbff1d3f95d06703f.iyo(sluch)));
            try
            {
                while (items.MoveNext())
                {
                    KSG_CRIT criterion = (KSG_CRIT)(object)DenialServices.ed6da1a9b9834cdfb1d263d02792fb7a.jzi((KSG_CRIT)(object)items.Current, new LookupFactory.LookupArguments((ReflectionRoot.FieldReference)ReflectionRoot.FieldReference.fb8abf07e44e4829b6eb9d00a5a788d5), ((ContextHolder.EntityItem)zap).c0b434fb0cc74b56885d7cedd40a0be0, 0, "IES.KSG_CRIT", false);
                    DenialServices.are.add59f731b704ca7b2c87d983c3241a3(criterion, ksg);
                    DenialServices.akl.ivn(process, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivh(criterion));
                }
            }
            finally
            {
                if (items != null)
                {
                    items.Dispose();
                }
            }
        }

        // In correction mode the totals are not copied as they stand. Two amount fields on the new
        // case are set to zero and another field is set to 2. Then each of three source amounts
        // that passes the gbg check is folded into the af0b72… amount with ali.izt and also copied
        // to its own field. The gua amount, which normal mode copies, is not touched in this
        // branch.
        if (isCorrection)
        {
            DenialServices.akt.iwj(DenialServices.abt.af0b7209194a48a699b0518dde1abb0b(omsSluch), decimal.Zero);
            DenialServices.akt.iwj(DenialServices.abt.gty(omsSluch), decimal.Zero);
            // The fixed value 2 is written whatever the source holds; normal mode never sets this
            // field.
            DenialServices.f9f0b72b536f4612b0ee61b02d704082.e8ef5ea0f7c24ad8bf74ccb8ac5076e0(DenialServices.all.d09cf43ab1da42e395ecdeebbfcaa2a8(omsSluch), 2);
            if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.abt.gtx(sluch)))
            {
                // amount is the same af0b72… field that was just zeroed. After all three blocks it
                // holds the result of applying ali.izt to zero and each present source amount in
                // the order gtx, a9fbb0…, e7e166…. For example, with only gtx present it ends as
                // izt(0, gtx).
                ArithmeticHelpers.AmountField amount = DenialServices.abt.af0b7209194a48a699b0518dde1abb0b(omsSluch);
                DenialServices.akt.iwj(amount, DenialServices.ali.izt(DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(amount), DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.abt.gtx(sluch))));

                // The source amount is also copied unchanged to its own field, so the new case
                // keeps both the combined value and each part.
                DenialServices.akt.iwj(DenialServices.abt.gtx(omsSluch), DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.abt.gtx(sluch)));
            }
            if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.abt.a9fbb090525247e1ae423185653aee74(sluch)))
            {
                // This block reads the af0b72… field again, so it sees the value left by the gtx
                // block when that one ran.
                ArithmeticHelpers.AmountField amount = DenialServices.abt.af0b7209194a48a699b0518dde1abb0b(omsSluch);
                DenialServices.akt.iwj(amount, DenialServices.ali.izt(DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(amount), DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.abt.a9fbb090525247e1ae423185653aee74(sluch))));

                DenialServices.akt.iwj(DenialServices.abt.a9fbb090525247e1ae423185653aee74(omsSluch), DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.abt.a9fbb090525247e1ae423185653aee74(sluch)));
            }
            if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.abt.e7e166df64ce43c3ac079f0da626b093(sluch)))
            {
                // This is the last amount folded in; its result is the final value of af0b72… in
                // correction mode.
                ArithmeticHelpers.AmountField amount = DenialServices.abt.af0b7209194a48a699b0518dde1abb0b(omsSluch);
                DenialServices.akt.iwj(amount, DenialServices.ali.izt(DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(amount), DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.abt.e7e166df64ce43c3ac079f0da626b093(sluch))));

                DenialServices.akt.iwj(DenialServices.abt.e7e166df64ce43c3ac079f0da626b093(omsSluch), DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.abt.e7e166df64ce43c3ac079f0da626b093(sluch)));
            }
        }
        else {
            // Normal mode copies all six totals directly, each only when the gbg check on the
            // source passes. A field whose source fails the check keeps its initial value; it is
            // not set to zero as in correction mode.
            if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.abt.af0b7209194a48a699b0518dde1abb0b(sluch))) DenialServices.akt.iwj(DenialServices.abt.af0b7209194a48a699b0518dde1abb0b(omsSluch), DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.abt.af0b7209194a48a699b0518dde1abb0b(sluch)));
            if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.abt.gty(sluch))) DenialServices.akt.iwj(DenialServices.abt.gty(omsSluch), DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.abt.gty(sluch)));
            if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.abt.gtx(sluch))) DenialServices.akt.iwj(DenialServices.abt.gtx(omsSluch), DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.abt.gtx(sluch)));
            if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.abt.a9fbb090525247e1ae423185653aee74(sluch))) DenialServices.akt.iwj(DenialServices.abt.a9fbb090525247e1ae423185653aee74(omsSluch), DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.abt.a9fbb090525247e1ae423185653aee74(sluch)));
            if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.abt.e7e166df64ce43c3ac079f0da626b093(sluch))) DenialServices.akt.iwj(DenialServices.abt.e7e166df64ce43c3ac079f0da626b093(omsSluch), DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.abt.e7e166df64ce43c3ac079f0da626b093(sluch)));
            if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.abt.gua(sluch))) DenialServices.akt.iwj(DenialServices.abt.gua(omsSluch), DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.abt.gua(sluch)));
        }

        // This guarded copy runs after the totals in both modes, so it is not affected by
        // isCorrection.
        if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.a09e000ca11148829d69d4f6e66f21b3.b1d394035f7e4e18ae4c15fd7e50cb71(sluch))) DenialServices.yk.fzn(DenialServices.a09e000ca11148829d69d4f6e66f21b3.b1d394035f7e4e18ae4c15fd7e50cb71(omsSluch), DenialServices.yv.gbk(DenialServices.a09e000ca11148829d69d4f6e66f21b3.b1d394035f7e4e18ae4c15fd7e50cb71(sluch)));
        // The link to another case is first read through aiq.ilo with the sipOmsSchetSluch field
        // of MTR_SCHET_SLUCH. If that gives null, the object from ars.kax(sluch) is used instead.
        // If both are null, no link is set.
        OMS_SCHET_SLUCH linkedSluch = (OMS_SCHET_SLUCH)DenialServices.aiq.ilo(sluch, new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)MTR_SCHET_SLUCH.sipOmsSchetSluch));
        if ((object)linkedSluch != null)
        {
            DenialServices.a74a4e303b044391a528c9fd3b912a56.bb0dbb862d53476c87e82bbae9627b89(omsSluch, (SCHET_SLUCH)(object)DenialServices.aky.c27d315c2d5e466fbc584f0411659206(linkedSluch));
        }
        else if ((object)DenialServices.ars.kax(sluch) != null)
        {
            DenialServices.a74a4e303b044391a528c9fd3b912a56.bb0dbb862d53476c87e82bbae9627b89(omsSluch, (SCHET_SLUCH)(object)DenialServices.aky.c27d315c2d5e466fbc584f0411659206(DenialServices.ars.kax(sluch)));
        }
        // When jzm returns a non-null object for sluch, the value set on omsSluch is built by
        // arg.f42f46… from the zap context, the process and that object, not copied directly.
        if ((object)DenialServices.arf.jzm(sluch) != null) DenialServices.arh.jzp(omsSluch, DenialServices.arg.f42f46c5b00c45a193bfcdca5d2b89a8(((ContextHolder.EntityItem)zap).c0b434fb0cc74b56885d7cedd40a0be0, process, DenialServices.arf.jzm(sluch)));

        // Referrals, consultations and diagnoses are each turned into new objects with jzi, linked
        // to omsSluch and registered with ivh. The three loops differ only in the source
        // collection, the type name and the link call.
        items = DenialServices.aac.gmj(DenialServices.abv.gur(sluch));
        try
        {
            while (items.MoveNext())
            {
                SCHET_USL_NAPR referral = (SCHET_USL_NAPR)(object)DenialServices.ed6da1a9b9834cdfb1d263d02792fb7a.jzi((SCHET_USL_NAPR)(object)items.Current, new LookupFactory.LookupArguments((ReflectionRoot.FieldReference)ReflectionRoot.FieldReference.fb8abf07e44e4829b6eb9d00a5a788d5), ((ContextHolder.EntityItem)zap).c0b434fb0cc74b56885d7cedd40a0be0, 0, "IES.SCHET_USL_NAPR", false);
                DenialServices.e75aacd7662742078821e68eed456dcd.ee5c0702d2c84994bd63d36e1a8af9d6(referral, omsSluch);
                DenialServices.akl.ivn(process, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivh(referral));
            }
        }
        finally
        {
            if (items != null)
            {
                items.Dispose();
            }
        }
        // Consultations come from gus on sluch and are linked to the new case through ari.
        items = DenialServices.aac.gmj(DenialServices.abv.gus(sluch));
        try
        {
            while (items.MoveNext())
            {
                SCHET_SLUCH_CONS consultation = (SCHET_SLUCH_CONS)(object)DenialServices.ed6da1a9b9834cdfb1d263d02792fb7a.jzi((SCHET_SLUCH_CONS)(object)items.Current, new LookupFactory.LookupArguments((ReflectionRoot.FieldReference)ReflectionRoot.FieldReference.fb8abf07e44e4829b6eb9d00a5a788d5), ((ContextHolder.EntityItem)zap).c0b434fb0cc74b56885d7cedd40a0be0, 0, "IES.SCHET_SLUCH_CONS", false);
                DenialServices.ari.c2fdb23886e1476c81ed7a7d8fd39a7e(consultation, omsSluch);
                DenialServices.akl.ivn(process, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivh(consultation));
            }
        }
        finally
        {
            if (items != null)
            {
                items.Dispose();
            }
        }

        // Diagnoses come from gup on sluch and are linked to the new case through arj.
        items = DenialServices.aac.gmj(DenialServices.abv.gup(sluch));
        try
        {
            while (items.MoveNext())
            {
                SCHET_SLUCH_DS diagnosis = (SCHET_SLUCH_DS)(object)DenialServices.ed6da1a9b9834cdfb1d263d02792fb7a.jzi((SCHET_SLUCH_DS)(object)items.Current, new LookupFactory.LookupArguments((ReflectionRoot.FieldReference)ReflectionRoot.FieldReference.fb8abf07e44e4829b6eb9d00a5a788d5), ((ContextHolder.EntityItem)zap).c0b434fb0cc74b56885d7cedd40a0be0, 0, "IES.SCHET_SLUCH_DS", false);
                DenialServices.arj.jzt(diagnosis, omsSluch);
                DenialServices.akl.ivn(process, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivh(diagnosis));
            }
        }
        finally
        {
            if (items != null)
            {
                items.Dispose();
            }
        }
        // Sanctions are the only children whose handling depends on isCorrection. Corrections
        // build new sanction objects; normal mode moves the existing ones.
        items = DenialServices.aac.gmj(DenialServices.abv.guq(sluch));
        try
        {
            while (items.MoveNext())
            {
                SCHET_SLUCH_SANK sanction = (SCHET_SLUCH_SANK)(object)items.Current;
                // In correction mode each sanction is duplicated with jzi, linked to the new case
                // and to the accomplished record read from omsSluch through ef77b8…, and
                // registered with ivh as a new object.
                if (isCorrection)
                {
                    SCHET_SLUCH_SANK sanctionCopy = (SCHET_SLUCH_SANK)(object)DenialServices.ed6da1a9b9834cdfb1d263d02792fb7a.jzi(sanction, new LookupFactory.LookupArguments((ReflectionRoot.FieldReference)ReflectionRoot.FieldReference.fb8abf07e44e4829b6eb9d00a5a788d5), ((ContextHolder.EntityItem)zap).c0b434fb0cc74b56885d7cedd40a0be0, 0, "IES.SCHET_SLUCH_SANK", false);
                    DenialServices.ark.c5c5e4a383484a37af23b3a6219e4d20(sanctionCopy, (SCHET_SLUCH)(object)DenialServices.aky.c27d315c2d5e466fbc584f0411659206(omsSluch));
                    DenialServices.arl.jzw(sanctionCopy, (SCHET_SLUCH_ACCOMPLISHED)(object)DenialServices.aky.c27d315c2d5e466fbc584f0411659206(DenialServices.ef77b8bbdf8f4c94907a73ec8916e0a8.ad6e5feb34ed4b4789f378a8fbd76eeb(omsSluch)));
                    DenialServices.akl.ivn(process, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivh(sanctionCopy));
                }
                else { 
                    // In normal mode the sanction object itself is re-pointed to omsSluch and its
                    // accomplished record. It is registered with ff46…, the call used here for
                    // existing records. The two link calls run in the opposite order to the
                    // correction branch.
                    SCHET_SLUCH_SANK existingSanction = (SCHET_SLUCH_SANK)(object)DenialServices.aky.c27d315c2d5e466fbc584f0411659206(sanction);
                    DenialServices.arl.jzw(existingSanction, (SCHET_SLUCH_ACCOMPLISHED)(object)DenialServices.aky.c27d315c2d5e466fbc584f0411659206(DenialServices.ef77b8bbdf8f4c94907a73ec8916e0a8.ad6e5feb34ed4b4789f378a8fbd76eeb(omsSluch)));
                    DenialServices.ark.c5c5e4a383484a37af23b3a6219e4d20(existingSanction, (SCHET_SLUCH)(object)DenialServices.aky.c27d315c2d5e466fbc584f0411659206(omsSluch));
                    DenialServices.akl.ivn(process, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ff46c9173e5c4e42a8e2dc5adad6267f(existingSanction));
                }
            }
        }
        finally
        {
            if (items != null)
            {
                items.Dispose();
            }
        }
        // Each service of the source case becomes a new OMS_SCHET_USL in the zap context and is
        // linked to omsSluch before its fields are filled. Services are built field by field, not
        // through jzi.
        items = DenialServices.aac.gmj(DenialServices.abv.f70d5b91951944eca80c9e90a0fac5cf(sluch));
        try
        {
            while (items.MoveNext())
            {
                SCHET_USL service = (SCHET_USL)(object)items.Current;
                OMS_SCHET_USL omsService = (OMS_SCHET_USL)(object)DenialServices.akn.ivs(((ContextHolder.EntityItem)zap).c0b434fb0cc74b56885d7cedd40a0be0, "IES.OMS_SCHET_USL", true);
                DenialServices.arm.jzy(omsService, omsSluch);
                // The service code is read through acl.e37f91… with a field list on
                // SCHET_USL.siaCODE_USL, not through a getter on service like the other service
                // fields.
                DenialServices.yi.bd6560eb92fd4cf0a5639495bb0caeab(DenialServices.d34f0b87a5a048f2932e963040342aa8.gvi(omsService), DenialServices.acl.e37f91324fc64ccc837b83b283e11772(service, new FieldSelectorFactory.FieldList((ReflectionRoot.FieldReference)SCHET_USL.siaCODE_USL)));
                DenialServices.yi.bd6560eb92fd4cf0a5639495bb0caeab(DenialServices.d34f0b87a5a048f2932e963040342aa8.gvj(omsService), DenialServices.yz.a36ca5fb833a45a7be852f16ef2dc383(DenialServices.d34f0b87a5a048f2932e963040342aa8.gvj(service)));
                DenialServices.yi.bd6560eb92fd4cf0a5639495bb0caeab(DenialServices.d34f0b87a5a048f2932e963040342aa8.gvk(omsService), DenialServices.yz.a36ca5fb833a45a7be852f16ef2dc383(DenialServices.d34f0b87a5a048f2932e963040342aa8.gvk(service)));
                if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.b70e5a884b164b7da4da3677f016958f.f98b373a869d461a8b7fb9c791acbb01(service))) DenialServices.yk.fzn(DenialServices.b70e5a884b164b7da4da3677f016958f.f98b373a869d461a8b7fb9c791acbb01(omsService), DenialServices.yv.gbk(DenialServices.b70e5a884b164b7da4da3677f016958f.f98b373a869d461a8b7fb9c791acbb01(service)));
                if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.b70e5a884b164b7da4da3677f016958f.gva(service))) DenialServices.yk.fzn(DenialServices.b70e5a884b164b7da4da3677f016958f.gva(omsService), DenialServices.yv.gbk(DenialServices.b70e5a884b164b7da4da3677f016958f.gva(service)));
                DenialServices.yi.bd6560eb92fd4cf0a5639495bb0caeab(DenialServices.d34f0b87a5a048f2932e963040342aa8.f25b398ee6a14738b4222c5708786438(omsService), DenialServices.yz.a36ca5fb833a45a7be852f16ef2dc383(DenialServices.d34f0b87a5a048f2932e963040342aa8.f25b398ee6a14738b4222c5708786438(service)));
                // Service amounts use the guarded amount shape, so a source amount rejected by gbg
                // leaves the new service's field as it was.
                if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.abx.gvu(service))) DenialServices.akt.iwj(DenialServices.abx.gvu(omsService), DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.abx.gvu(service)));
                if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.abx.ec53735e289747c685297e483a1922a2(service))) DenialServices.akt.iwj(DenialServices.abx.ec53735e289747c685297e483a1922a2(omsService), DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.abx.ec53735e289747c685297e483a1922a2(service)));
                if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.abx.gvt(service))) DenialServices.akt.iwj(DenialServices.abx.gvt(omsService), DenialServices.d3f9bd74b8dc4e00a8256111cc5187fb.gqv(DenialServices.abx.gvt(service)));
                DenialServices.yi.bd6560eb92fd4cf0a5639495bb0caeab(DenialServices.d34f0b87a5a048f2932e963040342aa8.gvl(omsService), DenialServices.yz.a36ca5fb833a45a7be852f16ef2dc383(DenialServices.d34f0b87a5a048f2932e963040342aa8.gvl(service)));
                DenialServices.yi.bd6560eb92fd4cf0a5639495bb0caeab(DenialServices.d34f0b87a5a048f2932e963040342aa8.e34de51a0a5e42d5a2454ecbc67ddce5(omsService), DenialServices.yz.a36ca5fb833a45a7be852f16ef2dc383(DenialServices.d34f0b87a5a048f2932e963040342aa8.e34de51a0a5e42d5a2454ecbc67ddce5(service)));
                DenialServices.yi.bd6560eb92fd4cf0a5639495bb0caeab(DenialServices.d34f0b87a5a048f2932e963040342aa8.c16b4ea83e7641698e894b67cbf60478(omsService), DenialServices.yz.a36ca5fb833a45a7be852f16ef2dc383(DenialServices.d34f0b87a5a048f2932e963040342aa8.c16b4ea83e7641698e894b67cbf60478(service)));
                // Profile, speciality, both medical specialty references and the MKB diagnosis of
                // the service use the null-aware reference shape, so a null on the source service
                // gives a null on the new one.
                V002_PROFILE serviceProfile = DenialServices.art.d3b454eb0b7e4221be6f5f7b33fdb4fd(service);
                DenialServices.aru.kba(omsService, (V002_PROFILE)(object)((object)serviceProfile == null ? null : DenialServices.aky.ixm(serviceProfile)));
                V004_SPECIALITY serviceSpeciality = DenialServices.arv.facc5c726d3a4899a7f19331f62a3fc1(service);
                DenialServices.arw.d93b1a38a0f143ee86b9b8065ca68d60(omsService, (V004_SPECIALITY)(object)((object)serviceSpeciality == null ? null : DenialServices.aky.ixm(serviceSpeciality)));
                V015_MEDSPEC serviceMedSpec = DenialServices.arx.kbe(service);
                DenialServices.ary.kbg(omsService, (V015_MEDSPEC)(object)((object)serviceMedSpec == null ? null : DenialServices.aky.ixm(serviceMedSpec)));
                V021_MED_SPEC serviceMedSpecialty = DenialServices.arz.kbi(service);
                DenialServices.asa.kbk(omsService, (V021_MED_SPEC)(object)((object)serviceMedSpecialty == null ? null : DenialServices.aky.ixm(serviceMedSpecialty)));
                MKB serviceDiagnosis = DenialServices.a9c06d423c264532aac486e1e20c3b0f.kbm(service);
                DenialServices.asb.kbo(omsService, (MKB)(object)((object)serviceDiagnosis == null ? null : DenialServices.aky.ixm(serviceDiagnosis)));
                if (!DenialServices.d1cab0963eb144bd9039dd0fcbd64073.gbg(DenialServices.asc.kbq(service))) DenialServices.f9f0b72b536f4612b0ee61b02d704082.e8ef5ea0f7c24ad8bf74ccb8ac5076e0(DenialServices.asc.kbq(omsService), DenialServices.c70c6972f6b24f72aec0739d400d33d0.gkj(DenialServices.asc.kbq(service)));
                // Each service is registered only after all its fields are set, unlike the case
                // and the KSG, which are registered before being filled.
                DenialServices.akl.ivn(process, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ivh(omsService));
            }
        }
        finally
        {
            if (items != null)
            {
                items.Dispose();
            }
        }
        // Expertise errors, request items and medical errors are moved, not copied. Each existing
        // object is relinked to omsSluch and registered with ff46…, so no new records are created
        // for them.
        items = DenialServices.aac.gmj(DenialServices.abv.d6014a3de5d240d0b9d97712be7f0503(sluch));
        try
        {
            while (items.MoveNext())
            {
                MEDICAL_EXPERTISE_ERROR expertiseError = (MEDICAL_EXPERTISE_ERROR)(object)items.Current;
                DenialServices.asd.kbs(expertiseError, (SCHET_SLUCH)(object)DenialServices.aky.c27d315c2d5e466fbc584f0411659206(omsSluch));
                DenialServices.akl.ivn(process, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ff46c9173e5c4e42a8e2dc5adad6267f(expertiseError));
            }
        }
        finally
        {
            if (items != null)
            {
                items.Dispose();
            }
        }
        // Request items are relinked to the case only; no accomplished record is set on them.
        items = DenialServices.aac.gmj(DenialServices.abv.gut(sluch));
        try
        {
            while (items.MoveNext())
            {
                MEDICAL_REQUEST_SUBITEM requestItem = (MEDICAL_REQUEST_SUBITEM)(object)items.Current;
                DenialServices.ase.b6e62267d08e413ab5d2dcd5e28ffd70(requestItem, (SCHET_SLUCH)(object)DenialServices.aky.c27d315c2d5e466fbc584f0411659206(omsSluch));
                DenialServices.akl.ivn(process, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ff46c9173e5c4e42a8e2dc5adad6267f(requestItem));
            }
        }
        finally
        {
            if (items != null)
            {
                items.Dispose();
            }
        }
        items = DenialServices.aac.gmj(DenialServices.abv.guu(sluch));
        try
        {
            while (items.MoveNext())
            {
                MEDICAL_ERROR medicalError = (MEDICAL_ERROR)(object)items.Current;
                DenialServices.b3d86e5745a84f8187f91ab7a1175eba.dbb6581a0dd34677bae279a246f3865d(medicalError, (SCHET_SLUCH)(object)DenialServices.aky.c27d315c2d5e466fbc584f0411659206(omsSluch));
                // Medical errors are also linked to the accomplished record read from omsSluch
                // through ef77b8…, which the expertise-error and request-item loops do not do.
                DenialServices.aqh.jwq(medicalError, (SCHET_SLUCH_ACCOMPLISHED)(object)DenialServices.aky.c27d315c2d5e466fbc584f0411659206(DenialServices.ef77b8bbdf8f4c94907a73ec8916e0a8.ad6e5feb34ed4b4789f378a8fbd76eeb(omsSluch)));
                DenialServices.akl.ivn(process, DenialServices.f610e7a990bd45d4be05e9312eb8de7f.ff46c9173e5c4e42a8e2dc5adad6267f(medicalError));
            }
        }
        finally
        {
            if (items != null)
            {
                items.Dispose();
            }
        }
    }
}
