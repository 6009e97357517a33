/*
 * Builds one exported case row from a source case and attaches everything hanging off it.
 * ExportCase first decides whether to skip the case. It then creates the export case, links it to
 * the record, the source case and an accomplished entity, and copies scalar and reference fields.
 * A KSG branch and several child collections follow, each copied and linked under the new rows. It
 * ends with an optional denial sanction. Each entity created through jce, c577ab18… or hbl is
 * passed to amn.jby with the process, so the process receives the case, its KSG and every child.
 */
namespace Billing
{
    using System;
    using System.Linq;
    
    internal partial class AccomplishedCaseMapper : ExportStepBase
    {
		/// <summary>
		/// Must run once per source case within an export. The context supplies entity creation for
		/// the new rows, and the process collects them. The accomplished argument may be null, in
		/// which case a substitute is obtained from the source case. The method returns nothing;
		/// its effects are the entities it creates and hands to the process.
		/// </summary>
		public static void ExportCase(ExportContext context, RaldaVia.Common.Process process, IXRARIX.Entities.MTR_SCHET_OUT_ZAP record, IXRARIX.Entities.OMS_SCHET_SLUCH sourceCase, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED accomplished)
		{
			// When the value computed from sourceCase exceeds zero, the method returns before
			// anything is created, so neither the case nor any of its children or sanctions is
			// exported.
			if( ServiceLocator.ala.its( ServiceLocator.asn.kda(sourceCase)) > 0 ) {
				return;
			}
			// Creates a fresh "IES.MTR_SCHET_SLUCH" entity inside the export context. The cast
			// assumes jce returns that type for this entity name and throws InvalidCastException
			// otherwise.
			IXRARIX.Entities.MTR_SCHET_SLUCH exportCase = (IXRARIX.Entities.MTR_SCHET_SLUCH) ServiceLocator.amo.jce( context, "IES.MTR_SCHET_SLUCH", true);
			// Links the new case to the outgoing record. The record is first passed through
			// amy.jdz with no null check, unlike the reference fields further down, which are
			// checked for null first.
			ServiceLocator.a4724c4acc6f498a9434a1f9582a19d8.e8d255388f23439bb06abd50d6edffe2( exportCase, ((IXRARIX.Entities.SCHET_ZAP) ServiceLocator.amy.jdz(record, null)));
			// Links the export case back to its source case, again through amy.jdz.
			ServiceLocator.aso.a1fc60cde9c9421483d70ad1c32c29f6( exportCase, ((IXRARIX.Entities.OMS_SCHET_SLUCH) ServiceLocator.amy.jdz(sourceCase, null)));
			// A supplied accomplished entity is used directly. Only when it is null is one derived
			// from the source case in the else branch.
			if( accomplished != null ) {
				ServiceLocator.b8c356151ef94f9da2e1b6777640d383.dcbe689e4da243c6af182c62ef84ad49( exportCase, ((IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED) ServiceLocator.amy.jdz( accomplished, null)));
			} else { 
				// With no accomplished argument, one is built from the context, the process and
				// the value the source case yields through amj.ba1505…. The false flag is passed
				// as it stands. The sanction loop and the denial block later read this link back
				// from exportCase, so this step must come before them.
				ServiceLocator.b8c356151ef94f9da2e1b6777640d383.dcbe689e4da243c6af182c62ef84ad49( exportCase, ServiceLocator.f6abf4b22f8340eba22edc92336ff65b.f70b0f9f969c496595db9c0113d16e43( context, process, ServiceLocator.amj.ba1505a2e24e4f52bc9efec31c42154f( sourceCase), false));
			}

			// The export case reaches the process before any of its field copies or children are
			// added. Every later child is handed to the process the same way.
			ServiceLocator.amn.jby( process, ServiceLocator.amm.jbt( exportCase));
			// An unconditional copy: the source value goes through zl.ghq and is written into the
			// same-named slot of the export case. The other unguarded yu.geh lines follow the same
			// pattern.
			ServiceLocator.yu.geh( ServiceLocator.anr.jkn( exportCase), ServiceLocator.zl.ghq( ServiceLocator.anr.jkn( sourceCase)));

			// Each reference lookup is null-safe. A null from the source is written as null, and
			// only a non-null reference goes through amy.ef70cfa0… before being set on the export
			// case. The same shape repeats for VMP method, profile, bed profile, KPC,
			// specialities, C_ZAB, KPG and both V024 criteria.
			IXRARIX.Entities.V018_VMP_TYPE vmpType = ServiceLocator.dec793c6b44b4921b033330782efc112.a41f8eeb66874671bc19829fedb00cd4( sourceCase);
			ServiceLocator.asp.d844ca74990f4ef78abd297d49608e08( exportCase, ((IXRARIX.Entities.V018_VMP_TYPE) (vmpType == null ? null : ServiceLocator.amy.ef70cfa004844c55b0aa3cdbc97fa315(vmpType, null))));
			IXRARIX.Entities.V019_VMP_METHOD vmpMethod = ServiceLocator.b9ea961243d547758c3d55055226c932.kdg( sourceCase);
			ServiceLocator.b297a465c3b8490aaca200776e60f892.bd7baf155d584405bf8980b7c3e5829e( exportCase, ((IXRARIX.Entities.V019_VMP_METHOD) (vmpMethod == null ? null : ServiceLocator.amy.ef70cfa004844c55b0aa3cdbc97fa315(vmpMethod, null))));
			IXRARIX.Entities.V002_PROFILE profile = ServiceLocator.ack.gyy( sourceCase);
			ServiceLocator.asq.ff7049ccfeb5438d84f35d3b2e3cf594( exportCase, ((IXRARIX.Entities.V002_PROFILE) (profile == null ? null : ServiceLocator.amy.ef70cfa004844c55b0aa3cdbc97fa315(profile, null))));
			IXRARIX.Entities.V020_BED_PROFILE bedProfile = ServiceLocator.asr.kdk( sourceCase);
			ServiceLocator.ass.kdm( exportCase, ((IXRARIX.Entities.V020_BED_PROFILE) (bedProfile == null ? null : ServiceLocator.amy.ef70cfa004844c55b0aa3cdbc97fa315(bedProfile, null))));
			
			// A guarded copy: the target is written only when the zh.ggk check on the source value
			// comes out false. Otherwise the export field keeps whatever the newly created entity
			// started with. All the if( !ServiceLocator.zh.ggk(…)) blocks below work the same way,
			// each with a converter that matches its field group.
			if( !ServiceLocator.zh.ggk( ServiceLocator.c211f61f769943d39f9e7b4236a42e88.jgs( sourceCase))) {
				ServiceLocator.bb1b46203a044c688ee47f34140641ce.b8c8f603e166443bb61f59252f1dfac8( ServiceLocator.c211f61f769943d39f9e7b4236a42e88.jgs( exportCase), ServiceLocator.aac.e7e6490aa4884a2f945f0fa53652af4e( ServiceLocator.c211f61f769943d39f9e7b4236a42e88.jgs( sourceCase)));
			}

			IXRARIX.Entities.V025_KPC kpc = ServiceLocator.b107d825bb1e4fb0a6d6adc865953aeb.ca8f81015d7641bbb7991b6c25a3c6f8( sourceCase);
			ServiceLocator.ast.b844f218fcf747bda42492e4cf31d76d( exportCase, ((IXRARIX.Entities.V025_KPC) (kpc == null ? null : ServiceLocator.amy.ef70cfa004844c55b0aa3cdbc97fa315(kpc, null))));

			// Follows the path IES.OMS_SCHET / sipDISP from an entity reached through the source
			// case. Only when that path resolves to a non-null value is the export field set to 1.
			// When it is null the field is not touched at all, so no 0 is written.
			if( ServiceLocator.akp.iru( ServiceLocator.abq.gwt(ServiceLocator.ccdb4cd553a64d5eb8df3cd955970da6.gyj( sourceCase)), new GEst.Expression.Path(new PathSegment[]{ new EntityNameSegment("IES.OMS_SCHET"), IXRARIX.Entities.OMS_SCHET.sipDISP})) != null) {
				ServiceLocator.a9e3aafcee1e4e308b480b0e7765ab26.jdf( ServiceLocator.asu.kdq( exportCase), 1);
			}

			if( !ServiceLocator.zh.ggk( ServiceLocator.acj.gyw( sourceCase))) {
				ServiceLocator.yx.ger( ServiceLocator.acj.gyw( exportCase), ServiceLocator.zi.ggo( ServiceLocator.acj.gyw( sourceCase)));
			}

			// The copies run in a fixed order mixing unguarded and guarded fields. Because each
			// writes a different slot of exportCase, the order among these copies carries no
			// dependency.
			ServiceLocator.yu.geh( ServiceLocator.anr.f0b76cf35be84d38b30e11a48540f135( exportCase), ServiceLocator.zl.ghq( ServiceLocator.anr.f0b76cf35be84d38b30e11a48540f135( sourceCase)));
			if( !ServiceLocator.zh.ggk( ServiceLocator.acj.gyu( sourceCase))) {
				ServiceLocator.yx.ger( ServiceLocator.acj.gyu( exportCase), ServiceLocator.zi.ggo( ServiceLocator.acj.gyu( sourceCase)));
			}

			if( !ServiceLocator.zh.ggk( ServiceLocator.acj.gyv( sourceCase))) {
				ServiceLocator.yx.ger( ServiceLocator.acj.gyv( exportCase), ServiceLocator.zi.ggo( ServiceLocator.acj.gyv( sourceCase)));
			}

			if( !ServiceLocator.zh.ggk( ServiceLocator.asv.kdu( sourceCase))) {
				ServiceLocator.a9e3aafcee1e4e308b480b0e7765ab26.jdf( ServiceLocator.asv.kdu( exportCase), ServiceLocator.b4fb853d5a5c48ffb2740e35801eef05.gjy( ServiceLocator.asv.kdu( sourceCase)));
			}

			ServiceLocator.yu.geh( ServiceLocator.anr.jko( exportCase), ServiceLocator.zl.ghq( ServiceLocator.anr.jko( sourceCase)));
			ServiceLocator.yu.geh( ServiceLocator.anr.jkp( exportCase), ServiceLocator.zl.ghq( ServiceLocator.anr.jkp( sourceCase)));
			ServiceLocator.yu.geh( ServiceLocator.anr.bcd2d5f2d4dc47c8bb3e619173b660cb( exportCase), ServiceLocator.zl.ghq( ServiceLocator.anr.bcd2d5f2d4dc47c8bb3e619173b660cb( sourceCase)));
			if( !ServiceLocator.zh.ggk( ServiceLocator.c211f61f769943d39f9e7b4236a42e88.jgt( sourceCase))) {
				ServiceLocator.bb1b46203a044c688ee47f34140641ce.b8c8f603e166443bb61f59252f1dfac8( ServiceLocator.c211f61f769943d39f9e7b4236a42e88.jgt( exportCase), ServiceLocator.aac.e7e6490aa4884a2f945f0fa53652af4e( ServiceLocator.c211f61f769943d39f9e7b4236a42e88.jgt( sourceCase)));
			}

			ServiceLocator.yu.geh( ServiceLocator.anr.jkq( exportCase), ServiceLocator.zl.ghq( ServiceLocator.anr.jkq( sourceCase)));
			ServiceLocator.yu.geh( ServiceLocator.anr.c7e1007dfa5b4adf88df89d2f75b4996( exportCase), ServiceLocator.zl.ghq( ServiceLocator.anr.c7e1007dfa5b4adf88df89d2f75b4996( sourceCase)));
			if( !ServiceLocator.zh.ggk( ServiceLocator.asv.fcc59d4a07d44f8fa3a2804032952b03( sourceCase))) {
				ServiceLocator.a9e3aafcee1e4e308b480b0e7765ab26.jdf( ServiceLocator.asv.fcc59d4a07d44f8fa3a2804032952b03( exportCase), ServiceLocator.b4fb853d5a5c48ffb2740e35801eef05.gjy( ServiceLocator.asv.fcc59d4a07d44f8fa3a2804032952b03( sourceCase)));
			}

			IXRARIX.Entities.V004_SPECIALITY speciality = ServiceLocator.asw.kdx( sourceCase);
			ServiceLocator.asx.e1156a2de82743f489da433fc531bea1( exportCase, ((IXRARIX.Entities.V004_SPECIALITY) (speciality == null ? null : ServiceLocator.amy.ef70cfa004844c55b0aa3cdbc97fa315(speciality, null))));
			IXRARIX.Entities.V015_MEDSPEC medSpec = ServiceLocator.asy.kea( sourceCase);
			ServiceLocator.asz.f189fdbdf60644098fa85dcfbddef746( exportCase, ((IXRARIX.Entities.V015_MEDSPEC) (medSpec == null ? null : ServiceLocator.amy.ef70cfa004844c55b0aa3cdbc97fa315(medSpec, null))));
			IXRARIX.Entities.V021_MED_SPEC medSpecialty = ServiceLocator.ata.decf36723e924b75a18c76f05a9a9757( sourceCase);
			ServiceLocator.f5c01e8916e44c8f9600977d93aadc15.kee( exportCase, ((IXRARIX.Entities.V021_MED_SPEC) (medSpecialty == null ? null : ServiceLocator.amy.ef70cfa004844c55b0aa3cdbc97fa315(medSpecialty, null))));

			if( !ServiceLocator.zh.ggk( ServiceLocator.anr.e1fa217baeed4ca592fa75713c040722( sourceCase))) {
				ServiceLocator.yu.geh( ServiceLocator.anr.e1fa217baeed4ca592fa75713c040722( exportCase), ServiceLocator.zl.ghq( ServiceLocator.anr.e1fa217baeed4ca592fa75713c040722( sourceCase)));
			}

			if( !ServiceLocator.zh.ggk( ServiceLocator.acm.gzm( sourceCase))) {
				ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu( ServiceLocator.acm.gzm( exportCase), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22( ServiceLocator.acm.gzm( sourceCase)));
			}

			if( !ServiceLocator.zh.ggk( ServiceLocator.acm.gzp( sourceCase))) {
				ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu( ServiceLocator.acm.gzp( exportCase), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22( ServiceLocator.acm.gzp( sourceCase)));
			}

			if( !ServiceLocator.zh.ggk( ServiceLocator.acm.gzl( sourceCase))) {
				ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu( ServiceLocator.acm.gzl( exportCase), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22( ServiceLocator.acm.gzl( sourceCase)));
			}
			
			if( !ServiceLocator.zh.ggk( ServiceLocator.c211f61f769943d39f9e7b4236a42e88.jgu( sourceCase))) {
				ServiceLocator.bb1b46203a044c688ee47f34140641ce.b8c8f603e166443bb61f59252f1dfac8( ServiceLocator.c211f61f769943d39f9e7b4236a42e88.jgu( exportCase), ServiceLocator.aac.e7e6490aa4884a2f945f0fa53652af4e( ServiceLocator.c211f61f769943d39f9e7b4236a42e88.jgu( sourceCase)));
			}

			if( !ServiceLocator.zh.ggk( ServiceLocator.acm.d4218e61ab0245529a3ea048dd8fdc91( sourceCase))) {
				ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu( ServiceLocator.acm.d4218e61ab0245529a3ea048dd8fdc91( exportCase), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22( ServiceLocator.acm.d4218e61ab0245529a3ea048dd8fdc91( sourceCase)));
			}
			
			// Another unguarded copy, followed by the V027_C_ZAB reference, which takes the same
			// null-safe path as the other reference fields.
			ServiceLocator.yu.geh( ServiceLocator.anr.jkr( exportCase), ServiceLocator.zl.ghq( ServiceLocator.anr.jkr( sourceCase)));
			IXRARIX.Entities.V027_C_ZAB diseaseCharacter = ServiceLocator.atb.keg( sourceCase);
			ServiceLocator.atc.a074830fb6c2495bb3deb009beb2ba56( exportCase, ((IXRARIX.Entities.V027_C_ZAB) (diseaseCharacter == null ? null : ServiceLocator.amy.ef70cfa004844c55b0aa3cdbc97fa315(diseaseCharacter, null))));

			if( !ServiceLocator.zh.ggk( ServiceLocator.asv.kdv( sourceCase))) {
				ServiceLocator.a9e3aafcee1e4e308b480b0e7765ab26.jdf( ServiceLocator.asv.kdv( exportCase), ServiceLocator.b4fb853d5a5c48ffb2740e35801eef05.gjy( ServiceLocator.asv.kdv( sourceCase)));
			}

			// The KSG branch runs only when jez returns a non-null value for the source case. When
			// it is null, no KSG, KSLP or KSG_CRIT rows are created. Inside the branch, jez is
			// called again for every read rather than being cached.
			if( ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez( sourceCase) != null) {
				// The KSG row is created in the same context as the export case.
				IXRARIX.Entities.KSG ksg = (IXRARIX.Entities.KSG) ServiceLocator.amo.jce( context, "IES.KSG", true);
				// The KSG is linked to the export case before its own fields are filled and before
				// it is handed to the process on the next line.
				ServiceLocator.b152a2050e0a49a5a53ec8d40e47b051.e0281059d2404c51b6c855478e440ed2( ksg, ((IXRARIX.Entities.MTR_SCHET_SLUCH) ServiceLocator.amy.jdz( exportCase, null)));
				ServiceLocator.amn.jby( process, ServiceLocator.amm.jbt( ksg));

				// The KSG fields are copied from the source's jez object with the same guarded
				// pattern as the case fields. Each field pair uses the same getter on both the
				// source object and the new KSG.
				if( !ServiceLocator.zh.ggk( ServiceLocator.atd.kek( ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez( sourceCase)))) {
					ServiceLocator.yu.geh( ServiceLocator.atd.kek( ksg), ServiceLocator.zl.ghq( ServiceLocator.atd.kek( ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez( sourceCase))));
				}

				if( !ServiceLocator.zh.ggk( ServiceLocator.ate.a5521648e83b488db496d0dfdb82d8f8( ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez( sourceCase)))) {
					ServiceLocator.a9e3aafcee1e4e308b480b0e7765ab26.jdf( ServiceLocator.ate.a5521648e83b488db496d0dfdb82d8f8( ksg), ServiceLocator.b4fb853d5a5c48ffb2740e35801eef05.gjy( ServiceLocator.ate.a5521648e83b488db496d0dfdb82d8f8( ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez( sourceCase))));
				}

				if( !ServiceLocator.zh.ggk( ServiceLocator.ea683afedb0643af9929618e6a1842c2.keo( ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez( sourceCase)))) {
					ServiceLocator.aie.ade8046348aa4556be88141ab4b43b09( ServiceLocator.ea683afedb0643af9929618e6a1842c2.keo( ksg), ServiceLocator.bbce9c9eb09f4c2285a91b946c4d81b1.iap( ServiceLocator.ea683afedb0643af9929618e6a1842c2.keo( ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez( sourceCase))));
				}

				// The V026_KPG reference is copied null-safely, exactly like the case-level
				// references.
				IXRARIX.Entities.V026_KPG kpg = ServiceLocator.atf.ker( ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez( sourceCase));
				ServiceLocator.atg.ket( ksg, ((IXRARIX.Entities.V026_KPG) (kpg == null ? null : ServiceLocator.amy.ef70cfa004844c55b0aa3cdbc97fa315(kpg, null))));
				if( !ServiceLocator.zh.ggk( ServiceLocator.ath.kfb( ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez( sourceCase)))) {
					ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu( ServiceLocator.ath.kfb( ksg), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22( ServiceLocator.ath.kfb( ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez( sourceCase))));
				}

				if( !ServiceLocator.zh.ggk( ServiceLocator.ath.kfc( ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez( sourceCase)))) {
					ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu( ServiceLocator.ath.kfc( ksg), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22( ServiceLocator.ath.kfc( ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez( sourceCase))));
				}

				if( !ServiceLocator.zh.ggk( ServiceLocator.ath.cfd2f23b181d4fad98d3b308f46155fc( ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez( sourceCase)))) {
					ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu( ServiceLocator.ath.cfd2f23b181d4fad98d3b308f46155fc( ksg), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22( ServiceLocator.ath.cfd2f23b181d4fad98d3b308f46155fc( ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez( sourceCase))));
				}

				if( !ServiceLocator.zh.ggk( ServiceLocator.ath.kfd( ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez( sourceCase)))) {
					ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu( ServiceLocator.ath.kfd( ksg), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22( ServiceLocator.ath.kfd( ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez( sourceCase))));
				}

				if( !ServiceLocator.zh.ggk( ServiceLocator.ath.c97660f92936487a86984e2e4a954912( ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez( sourceCase)))) {
					ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu( ServiceLocator.ath.c97660f92936487a86984e2e4a954912( ksg), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22( ServiceLocator.ath.c97660f92936487a86984e2e4a954912( ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez( sourceCase))));
				}

				// Two V024_DOP_KR references are read through separate getters, kfg and kfh, and
				// written through separate setters, kfk and kfl. Swapping either pair would cross
				// the first and second criteria.
				IXRARIX.Entities.V024_DOP_KR additionalCriterion = ServiceLocator.ati.kfg( ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez( sourceCase));
				ServiceLocator.d2013c0c05fa4e5bbb4707a5bdffbb30.kfk( ksg, ((IXRARIX.Entities.V024_DOP_KR) (additionalCriterion == null ? null : ServiceLocator.amy.ef70cfa004844c55b0aa3cdbc97fa315(additionalCriterion, null))));
				IXRARIX.Entities.V024_DOP_KR secondAdditionalCriterion = ServiceLocator.ati.kfh( ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez( sourceCase));
				ServiceLocator.d2013c0c05fa4e5bbb4707a5bdffbb30.kfl( ksg, ((IXRARIX.Entities.V024_DOP_KR) (secondAdditionalCriterion == null ? null : ServiceLocator.amy.ef70cfa004844c55b0aa3cdbc97fa315(secondAdditionalCriterion, null))));
				if( !ServiceLocator.zh.ggk( ServiceLocator.ea683afedb0643af9929618e6a1842c2.kep( ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez( sourceCase)))) {
					ServiceLocator.aie.ade8046348aa4556be88141ab4b43b09( ServiceLocator.ea683afedb0643af9929618e6a1842c2.kep( ksg), ServiceLocator.bbce9c9eb09f4c2285a91b946c4d81b1.iap( ServiceLocator.ea683afedb0643af9929618e6a1842c2.kep( ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez( sourceCase))));
				}

				if( !ServiceLocator.zh.ggk( ServiceLocator.ath.beb0832be24343af970f1eec9a55334e( ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez( sourceCase)))) {
					ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu( ServiceLocator.ath.beb0832be24343af970f1eec9a55334e( ksg), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22( ServiceLocator.ath.beb0832be24343af970f1eec9a55334e( ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez( sourceCase))));
				}

				// Each KSLP under the source KSG is copied with a Standard EntityMapping into the
				// context as "IES.KSLP". It is then linked to the new KSG, not the case, and
				// handed to the process. An empty sequence simply produces no rows.
				foreach( IXRARIX.Entities.KSLP sourceKslp in ServiceLocator.atj.kfo( ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez( sourceCase))) {
					IXRARIX.Entities.KSLP kslp = (IXRARIX.Entities.KSLP) ServiceLocator.atk.c577ab1895904c9196fb6c27b2925bba( sourceKslp, new EntityMapping(EntityMeta.MappingKind.Standard), context, 0, "IES.KSLP", false);
					ServiceLocator.atl.c45c214020ab4badb33be7a2f94d3202( kslp, ksg);
					ServiceLocator.amn.jby( process, ServiceLocator.amm.jbt( kslp));
				}

				// KSG_CRIT children follow the same copy, link-to-KSG and hand-off steps as the
				// KSLP loop above.
				foreach( IXRARIX.Entities.KSG_CRIT sourceCriterion in ServiceLocator.atj.f53d8ca97fb74a24b023428e025ef6cb( ServiceLocator.a5b8057d2faa46a4a7ebe2faf27ff478.jez( sourceCase))) {
					IXRARIX.Entities.KSG_CRIT criterion = (IXRARIX.Entities.KSG_CRIT) ServiceLocator.atk.c577ab1895904c9196fb6c27b2925bba( sourceCriterion, new EntityMapping(EntityMeta.MappingKind.Standard), context, 0, "IES.KSG_CRIT", false);
					ServiceLocator.e5157c190c9040629918ec54ff2b5931.bca6a7c0d88441f2a96be226b02dbb6e( criterion, ksg);
					ServiceLocator.amn.jby( process, ServiceLocator.amm.jbt( criterion));
				}
			}

			// These guarded copies run after the KSG branch regardless of whether that branch ran.
			// They write only to exportCase.
			if( !ServiceLocator.zh.ggk( ServiceLocator.acm.gzo( sourceCase))) {
				ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu( ServiceLocator.acm.gzo( exportCase), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22( ServiceLocator.acm.gzo( sourceCase)));
			}

			if( !ServiceLocator.zh.ggk( ServiceLocator.acm.gzn( sourceCase))) {
				ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu( ServiceLocator.acm.gzn( exportCase), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22( ServiceLocator.acm.gzn( sourceCase)));
			}

			if( !ServiceLocator.zh.ggk( ServiceLocator.acm.c15148a797ef42f5a9a0369daae9b19b( sourceCase))) {
				ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu( ServiceLocator.acm.c15148a797ef42f5a9a0369daae9b19b( exportCase), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22( ServiceLocator.acm.c15148a797ef42f5a9a0369daae9b19b( sourceCase)));
			}

			if( !ServiceLocator.zh.ggk( ServiceLocator.acm.gzq( sourceCase))) {
				ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu( ServiceLocator.acm.gzq( exportCase), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22( ServiceLocator.acm.gzq( sourceCase)));
			}

			if( !ServiceLocator.zh.ggk( ServiceLocator.acm.e766aa378aa04bc4b5e58e06120bb649( sourceCase))) {
				ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu( ServiceLocator.acm.e766aa378aa04bc4b5e58e06120bb649( exportCase), ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22( ServiceLocator.acm.e766aa378aa04bc4b5e58e06120bb649( sourceCase)));
			}

			// When kft yields a value for the source case, a field of the export case is set to
			// the result of atm.a49c787a… built from the context, the process and that value. When
			// kft yields null, the field is left unset.
			if( ServiceLocator.e21c7d9ce93947c99d780cc192e4910d.kft( sourceCase) != null) {
				ServiceLocator.bd75ca50329044f7a26ab03cd62c106f.kfw( exportCase, ServiceLocator.atm.a49c787ac4de4ee89b7185845d233ebe( context, process, ServiceLocator.e21c7d9ce93947c99d780cc192e4910d.kft( sourceCase)));
			}

			// Each referral is copied as "IES.SCHET_USL_NAPR" with a Standard mapping, linked to
			// the export case, and handed to the process. The consultation, diagnosis, sanction
			// and service loops below use the same three steps with their own entity names.
			foreach( IXRARIX.Entities.SCHET_USL_NAPR sourceReferral in ServiceLocator.acp.b5368f0917f34bd09e0cda20bd14e256( sourceCase)) {
				IXRARIX.Entities.SCHET_USL_NAPR referral = (IXRARIX.Entities.SCHET_USL_NAPR) ServiceLocator.atk.c577ab1895904c9196fb6c27b2925bba( sourceReferral, new EntityMapping(EntityMeta.MappingKind.Standard), context, 0, "IES.SCHET_USL_NAPR", false);
				ServiceLocator.atn.kfy( referral, exportCase);
				ServiceLocator.amn.jby( process, ServiceLocator.amm.jbt( referral));
			}

			foreach( IXRARIX.Entities.SCHET_SLUCH_CONS sourceConsultation in ServiceLocator.acp.hai( sourceCase)) {
				IXRARIX.Entities.SCHET_SLUCH_CONS consultation = (IXRARIX.Entities.SCHET_SLUCH_CONS) ServiceLocator.atk.c577ab1895904c9196fb6c27b2925bba( sourceConsultation, new EntityMapping(EntityMeta.MappingKind.Standard), context, 0, "IES.SCHET_SLUCH_CONS", false);
				ServiceLocator.a67a0c2b924c41ed8bccfdd5b683d068.c5eceef221474efcbba83b56e1887c9f( consultation, exportCase);
				ServiceLocator.amn.jby( process, ServiceLocator.amm.jbt( consultation));
			}

			foreach( IXRARIX.Entities.SCHET_SLUCH_DS sourceDiagnosis in ServiceLocator.acp.e5bf0a5f3c30480e8214aaf7e557e770( sourceCase)) {
				IXRARIX.Entities.SCHET_SLUCH_DS diagnosis = (IXRARIX.Entities.SCHET_SLUCH_DS) ServiceLocator.atk.c577ab1895904c9196fb6c27b2925bba( sourceDiagnosis, new EntityMapping(EntityMeta.MappingKind.Standard), context, 0, "IES.SCHET_SLUCH_DS", false);
				ServiceLocator.ato.kgb( diagnosis, exportCase);
				ServiceLocator.amn.jby( process, ServiceLocator.amm.jbt( diagnosis));
			}

			// Copied sanctions get two links: the export case, and the accomplished entity of the
			// export case.
			foreach( IXRARIX.Entities.SCHET_SLUCH_SANK sourceSanction in ServiceLocator.acp.hah( sourceCase)) {
				IXRARIX.Entities.SCHET_SLUCH_SANK sanction = (IXRARIX.Entities.SCHET_SLUCH_SANK) ServiceLocator.atk.c577ab1895904c9196fb6c27b2925bba( sourceSanction, new EntityMapping(EntityMeta.MappingKind.Standard), context, 0, "IES.SCHET_SLUCH_SANK", false);
				ServiceLocator.atp.ccd8bab60b9746f88b36afa095ee9e5d( sanction, exportCase);
				// The accomplished entity is read back from exportCase, not from the method
				// argument. This relies on the link set in the accomplished/else step earlier;
				// moving this loop above that step would read an unset link.
				ServiceLocator.atq.bac63dac7bd14043a7fa14f5f417285d( sanction, ((IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED) ServiceLocator.amy.jdz(ServiceLocator.amj.ba1505a2e24e4f52bc9efec31c42154f( exportCase), null)));
				ServiceLocator.amn.jby( process, ServiceLocator.amm.jbt( sanction));
			}

			// Services are copied as "IES.MTR_SCHET_USL". Each new service is handed to the
			// process before its own children, so the nested performers and devices attach to a
			// service the process already holds.
			foreach( IXRARIX.Entities.SCHET_USL sourceService in ServiceLocator.acp.hag( sourceCase)) {
				IXRARIX.Entities.MTR_SCHET_USL service = (IXRARIX.Entities.MTR_SCHET_USL) ServiceLocator.atk.c577ab1895904c9196fb6c27b2925bba( sourceService, new EntityMapping(EntityMeta.MappingKind.Standard), context, 0, "IES.MTR_SCHET_USL", false);
				ServiceLocator.atr.edfadeeb685b48f3886169287d3ea9f5( service, exportCase);
				ServiceLocator.amn.jby( process, ServiceLocator.amm.jbt( service));

				// Performers are linked to the new service rather than to the case. For example, a
				// source case with two services holding three and one performers produces two
				// service rows and four MR_USL_N rows.
				foreach( IXRARIX.Entities.MR_USL_N sourcePerformer in ServiceLocator.ats.kgh( sourceService)) {
					IXRARIX.Entities.MR_USL_N performer = (IXRARIX.Entities.MR_USL_N) ServiceLocator.atk.c577ab1895904c9196fb6c27b2925bba( sourcePerformer, new EntityMapping(EntityMeta.MappingKind.Standard), context, 0, "IES.MR_USL_N", false);
					ServiceLocator.att.kgk( performer, service);
					ServiceLocator.amn.jby( process, ServiceLocator.amm.jbt( performer));
				}

				// Medical devices follow the same pattern as performers, linked to their newly
				// copied service.
				foreach( IXRARIX.Entities.SCHET_USL_MED_DEV sourceDevice in ServiceLocator.ats.kgi( sourceService)) {
					IXRARIX.Entities.SCHET_USL_MED_DEV device = (IXRARIX.Entities.SCHET_USL_MED_DEV) ServiceLocator.atk.c577ab1895904c9196fb6c27b2925bba( sourceDevice, new EntityMapping(EntityMeta.MappingKind.Standard), context, 0, "IES.SCHET_USL_MED_DEV", false);
					ServiceLocator.f9c4db4434f743db976adc6b36d57031.kgm( device, service);
					ServiceLocator.amn.jby( process, ServiceLocator.amm.jbt( device));
				}
			}

			// Three conditions are evaluated left to right and short-circuit. The jaz entity must
			// exist, its kgp value must pass the negated zh.ggk check, and that value, converted
			// to decimal, must satisfy the abo comparison against decimal.Zero. Without the first
			// test, the later calls would receive a null jaz entity.
			if( ServiceLocator.ami.jaz( sourceCase) != null && !ServiceLocator.zh.ggk( ServiceLocator.atu.kgp( ServiceLocator.ami.jaz( sourceCase))) && ServiceLocator.abo.dcc023ed0ec9401683090e16ef373407( ServiceLocator.abn.cd1686e9f8e2466dba1765cd6ec47a22( ServiceLocator.atu.kgp( ServiceLocator.ami.jaz( sourceCase))), decimal.Zero)) {
				// Takes the first element of the jeh sequence that
				// CaseFilters.Instance.HasActError accepts. Cast<ACT_ITEM_ERROR> throws
				// InvalidCastException if it meets an element of another type. FirstOrDefault
				// yields null when nothing matches.
				IXRARIX.Entities.ACT_ITEM_ERROR actError = ServiceLocator.b4ac6d53bd6c4721936dc3be1afcb2a2.jeh( ServiceLocator.ami.jaz( sourceCase)).Cast<IXRARIX.Entities.ACT_ITEM_ERROR>().FirstOrDefault(new System.Func<IXRARIX.Entities.ACT_ITEM_ERROR, bool>(CaseFilters.Instance.HasActError))
				;
				// No matching act error means no denial sanction is created, even when the
				// conditions in the preceding if held.
				if( actError != null) {
					// The denial sanction is created through act.hbl with only the entity name and
					// true, without the export context used for the other new rows.
					IXRARIX.Entities.SCHET_SLUCH_SANK denialSanction = (IXRARIX.Entities.SCHET_SLUCH_SANK) ServiceLocator.act.hbl( "IES.SCHET_SLUCH_SANK", true);
					// Here the accomplished link is set before the case link, the reverse of the
					// sanction loop. Both links read or use exportCase, which is fully linked by
					// this point.
					ServiceLocator.atq.bac63dac7bd14043a7fa14f5f417285d( denialSanction, ((IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED) ServiceLocator.amy.jdz(ServiceLocator.amj.ba1505a2e24e4f52bc9efec31c42154f( exportCase), null)));
					ServiceLocator.atp.ccd8bab60b9746f88b36afa095ee9e5d( denialSanction, exportCase);
					// A decimal field of the denial sanction is set to zero.
					ServiceLocator.d7b9591454664a979aca6b1609d4fede.jcu( ServiceLocator.a64ebccc45be4da3a258c1cd6a6bd5b3.eb89faf6c08f4460bd87505c0dd7aabf( denialSanction), decimal.Zero);
					// The F014_DENY_REASON is derived from the matched act error through kgr and
					// then kgt, and passed through amy.jdz without a null check.
					ServiceLocator.ad176055356f432fbfc7616128fb94de.kgv( denialSanction, ((IXRARIX.Entities.F014_DENY_REASON) ServiceLocator.amy.jdz(ServiceLocator.atv.kgt( ServiceLocator.bc8ca5e3379d44b181734177a0e80131.kgr( actError)), null)));
					// The sanction type is the "IES.SANK_TYPES" entity obtained with key 1, and
					// the cast assumes that lookup returns a SANK_TYPES.
					ServiceLocator.fedd77f776fc46ae867fee974f66ce08.kgx( denialSanction, ((IXRARIX.Entities.SANK_TYPES) ServiceLocator.yr.a07bad69ab384721b1bcdf6a41f6baa3("IES.SANK_TYPES", 1)));
					// A further field of the denial sanction, reached through kgz, is set to 1
					// with the same setter used for the guarded copies earlier.
					ServiceLocator.bb1b46203a044c688ee47f34140641ce.b8c8f603e166443bb61f59252f1dfac8( ServiceLocator.c4f3f0ca1254454b9e501bda3aafe341.kgz( denialSanction), 1);
					// The denial sanction is handed to the process last, after all its fields and
					// links are set, matching the order used for the other children.
					ServiceLocator.amn.jby( process, ServiceLocator.amm.jbt( denialSanction));
				}
			}
		}
	}
}
