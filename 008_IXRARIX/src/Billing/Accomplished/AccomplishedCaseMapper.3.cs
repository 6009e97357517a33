/*
 * Maps one SCHET_ZAP record of an invoice into a newly loaded MTR_SCHET_OUT_ZAP entity, or returns
 * null when no medical act is passed and Services2.bex.mci returns true for the record.
 * BuildInvoiceOutput first copies header values field by field, then takes the policy type and its
 * two related values from one of five branches. It then fills sex, lxj and the SCHET_ZAP-keyed
 * attributes, and optionally creates an accomplished case linked to both the output and the
 * invoice. Each OMS_SCHET_SLUCH under the record is then handed to bkj.mpw together with the
 * output, that case and the medical act, and the output is attached to the invoice last. All state
 * lives in arguments and locals; the class declares no fields.
 */
using IXRARIX.Entities;

namespace Billing.Accomplished
{
    internal class	AccomplishedCaseMapper	: ProcessCore.ProcessHandlerBase
    {
        /// <summary>
        /// Builds and returns the output entity for record, or null when it is skipped, so callers
        /// must handle a null result. A non-null medicalAct bypasses the mci check. It also forces
        /// the policy values to be copied straight from record, and it is passed on to every case
        /// item.
        /// </summary>
        public	static	IXRARIX.Entities.MTR_SCHET_ZAP	BuildInvoiceOutput	(	d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6									context,
                                                                        IXRARIX.Entities.SCHET_ZAP															record,
                                                                        IXRARIX.Entities.SCHET																invoice,
                                                                        RaldaVia.Common.Process															process,
                                                                        IXRARIX.Entities.MEDICAL_ACT														medicalAct			=	null )
        {
            // With medicalAct null, the record is processed only if mci returns false; otherwise
            // control falls through to the final return null and nothing is loaded or logged.
            if(medicalAct!=null		||	!Services2.bex.mci(	record		)	)
            {
                // Only the first element of the settings map result is used. Its sole use is
                // naming the response file checked in the policy-type condition below.
                IXRARIX.Entities.COMPANY_SETTINGS			companySettings			=	((SettingsRuntime.SettingsMap<string, IXRARIX.Entities.COMPANY_SETTINGS>)global::IXRARIX.Entities.CompanySettingsHolder.CurrentHolder).fe48f5bdc5904194831b9e0dfe893711()[0];
                // The returned value is this instance, so everything written to outRecord below
                // ends up in the caller's result.
                IXRARIX.Entities.MTR_SCHET_OUT_ZAP			outRecord				=	(IXRARIX.Entities.MTR_SCHET_OUT_ZAP)Services2.EntityLoader.lpc
                (
                    context,
                    "IES.MTR_SCHET_OUT_ZAP",
                    true
                );
                // Logging happens before any field is copied, so the message is built from the
                // freshly loaded, still unfilled outRecord.
                Services2.ProcessLog.lov( process, Services2.ProcessLogMessages.loo( outRecord ) );
                // Copy pattern used throughout: the same accessor is read on record, passed
                // through the formatter and written to the matching accessor on outRecord.
                Services2.DateWriter.irn(	Services2.bcq.lxb(	outRecord	),	Services2.DateFormatter.iuw(	Services2.bcq.lxb(	record	)	)	);
                Services2.DateWriter.irn(	Services2.bcq.lxc(	outRecord	),	Services2.DateFormatter.iuw(	Services2.bcq.lxc(	record	)	)	);
                Services2.DateWriter.irn(	Services2.bcq.lxd(	outRecord	),	Services2.DateFormatter.iuw(	Services2.bcq.lxd(	record	)	)	);
                IXRARIX.Entities.F011_DOCUMENT_TYPE			documentType			=	Services2.bjb.d9b73499e70a49aa82d0ac2c164982ce(	record	);
                // documentType is wrapped only when non-null; a null type is written as null
                // instead of being passed to the wrap call.
                Services2.bjc.mmv
                (
                    outRecord,
                    documentType	==	null	?	null	:
                    ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8
                    (
                        documentType,
                        null
                    )
                );
                // These four copies run only when NullCheck.itq returns false for the source
                // value; otherwise the target keeps whatever lpc loaded it with. The third one
                // uses the date writer rather than the string writer.
                if(	!Services2.NullCheck.itq(	Services2.bki.mpt(	record	)	)	)	Services2.StringWriter2.irw(	Services2.bki.mpt(	outRecord	),	Services2.StringFormatter.itw(	Services2.bki.mpt(	record	)	)	);
                if(	!Services2.NullCheck.itq(	Services2.bcq.lxl(	record	)	)	)	Services2.DateWriter.irn(	Services2.bcq.lxl(	outRecord	),	Services2.DateFormatter.iuw(	Services2.bcq.lxl(	record	)	)	);
                if(	!Services2.NullCheck.itq(	Services2.bki.mpu(	record	)	)	)	Services2.StringWriter2.irw(	Services2.bki.mpu(	outRecord	),	Services2.StringFormatter.itw(	Services2.bki.mpu(	record	)	)	);
                if(	!Services2.NullCheck.itq(	Services2.bki.be219817d24b4c62be07443f3fa4f481(	record	)	)	)	Services2.StringWriter2.irw(	Services2.bki.be219817d24b4c62be07443f3fa4f481(	outRecord	),	Services2.StringFormatter.itw(	Services2.bki.be219817d24b4c62be07443f3fa4f481(	record	)	)	);
                // These copies have no null guard and run for every processed record. The one
                // numeric field is copied through NumberWriter and NumberFormatter instead.
                Services2.DateWriter.irn(	Services2.bcq.lxe(		outRecord	),	Services2.DateFormatter.iuw(	Services2.bcq.lxe(			record	)	)	);
                Services2.DateWriter.irn(	Services2.bcq.dd9baf8ffc9a4b19ada0334070c5efb9(		outRecord	),	Services2.DateFormatter.iuw(	Services2.bcq.dd9baf8ffc9a4b19ada0334070c5efb9(		record	)	)	);
                Services2.DateWriter.irn(	Services2.bcq.lxf(		outRecord	),	Services2.DateFormatter.iuw(	Services2.bcq.lxf(			record	)	)	);
                Services2.DateWriter.irn(	Services2.bcq.e876db8820d84e2cab77e1435db78036(	outRecord	),	Services2.DateFormatter.iuw(	Services2.bcq.e876db8820d84e2cab77e1435db78036(	record	)	)	);
                Services2.DateWriter.irn(	Services2.bcq.lxg(		outRecord	),	Services2.DateFormatter.iuw(	Services2.bcq.lxg(			record	)	)	);
                Services2.NumberWriter.lqc(Services2.bjd.eeefc4a247724e899bc0d053765ad01d(			outRecord	),	Services2.NumberFormatter.ixc(	Services2.bjd.eeefc4a247724e899bc0d053765ad01d(			record	)	)	);
                Services2.DateWriter.irn(	Services2.bcq.d0a2a6904ab4467baa8ba47b385225f1(	outRecord	),	Services2.DateFormatter.iuw(	Services2.bcq.d0a2a6904ab4467baa8ba47b385225f1(	record	)	)	);
                Services2.DateWriter.irn(	Services2.bcq.lxh(		outRecord	),	Services2.DateFormatter.iuw(	Services2.bcq.lxh(			record	)	)	);
                Services2.DateWriter.irn(	Services2.bcq.c49e78d5b68e4e01b7f0e47a89a40e45(	outRecord	),	Services2.DateFormatter.iuw(	Services2.bcq.c49e78d5b68e4e01b7f0e47a89a40e45(	record	)	)	);
                Services2.DateWriter.irn(	Services2.bcq.c676651fd2b941c0a598a901d05b0b5a(	outRecord	),	Services2.DateFormatter.iuw(	Services2.bcq.c676651fd2b941c0a598a901d05b0b5a(	record	)	)	);
                Services2.DateWriter.irn(	Services2.bcq.lxi(		outRecord	),	Services2.DateFormatter.iuw(	Services2.bcq.lxi(			record	)	)	);
                Services2.DateWriter.irn(	Services2.bcq.edcd4f15116948a083b92f040de87d64(	outRecord	),	Services2.DateFormatter.iuw(	Services2.bcq.edcd4f15116948a083b92f040de87d64(	record	)	)	);
                // Chooses where the policy type and the d12e…/ab77… values come from. The || order
                // matters: lvo(record) is tested for null before its fields are read. Any branch
                // after this one is therefore reached only when lvo is non-null and both its b8e…
                // and lvz values pass itq. When this condition holds, the values are copied from
                // record unchanged.
                if
                (
                    medicalAct	!=	null														||
                    !Services2.FileExistenceChecker.kpz
                    (	
                        Services2.ResponseFileNameProvider.fe595b4989534c14ac43fd54bcd17af6
                        (
                            companySettings
                        )
                    )																	||
                    Services2.bcn.lvo(		record	)	==	null											||
                    Services2.NullCheck.itq(	Services2.bco.b8e58c9bb2bf4958961e73a248f83dff(	Services2.bcn.lvo(		record	)	)	)	||
                    Services2.NullCheck.itq(	Services2.bco.lvz(	Services2.bcn.lvo(		record	)	)	)
                )
                {
                    IXRARIX.Entities.F008_OMS_TYPE			policyType				=	Services2.bjf.mnb(	record	);
                    Services2.bjg.mnd
                    (
                        outRecord,
                        policyType	==	null	?	null	:
                        ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8
                        (
                            policyType,
                            null
                        )
                    );
                    // This branch and the final else do the same thing; both copy d12e… and ab77…
                    // from record.
                    Services2.DateWriter.irn(	Services2.bcq.d12e954ca4ce4d34a69859e9840819a3(	outRecord	),	Services2.DateFormatter.iuw(	Services2.bcq.d12e954ca4ce4d34a69859e9840819a3(		record	)	)	);
                    Services2.DateWriter.irn(	Services2.bcq.ab77afbdda334d3c8945b4ae7b3a7ed1(	outRecord	),	Services2.DateFormatter.iuw(	Services2.bcq.ab77afbdda334d3c8945b4ae7b3a7ed1(		record	)	)	);
                }
                else if
                (
                    Services2.xd.hlt
                    (
                        Services2.DateFormatter.iuw(	Services2.bco.lvz(	Services2.bcn.lvo(		record	)	)	),
                        "C"
                    )
                )
                {
                    // Sets policy type 1 by looking up "IES.F008_OMS_TYPE" with key 1. d12e… is
                    // filled from lvo's d815… value and ab77… from its b8e… value.
                    Services2.bjg.mnd(	outRecord,	Services2.ahh.iqa(	"IES.F008_OMS_TYPE",	(object)	1	)	);
                    Services2.DateWriter.irn(	Services2.bcq.d12e954ca4ce4d34a69859e9840819a3(	outRecord	),	Services2.DateFormatter.iuw(	Services2.bco.d815997099dc4e3b9141498e302c78ea(	Services2.bcn.lvo(		record	)	)	)	);
                    Services2.DateWriter.irn(	Services2.bcq.ab77afbdda334d3c8945b4ae7b3a7ed1(	outRecord	),	Services2.DateFormatter.iuw(	Services2.bco.b8e58c9bb2bf4958961e73a248f83dff(	Services2.bcn.lvo(		record	)	)	)	);
                }
                else if
                (
                    Services2.xd.hlt
                    (
                        Services2.DateFormatter.iuw(	Services2.bco.lvz(	Services2.bcn.lvo(		record	)	)	),
                        "В"
                    )			&&
                    Services2.agi.ebfd87ceb9504039bbc30b34fc16994b
                    (
                        Services2.DateFormatter.iuw(	Services2.bco.b8e58c9bb2bf4958961e73a248f83dff(	Services2.bcn.lvo(		record	)	)	)
                    )	==	9
                )
                {
                    // Policy type 2 fills only ab77…. d12e… is not written here, so it keeps its
                    // loaded value.
                    Services2.bjg.mnd(	outRecord,	Services2.ahh.iqa(	"IES.F008_OMS_TYPE",	(object)	2	)	);
                    Services2.DateWriter.irn(	Services2.bcq.ab77afbdda334d3c8945b4ae7b3a7ed1(	outRecord	),	Services2.DateFormatter.iuw(	Services2.bco.b8e58c9bb2bf4958961e73a248f83dff(	Services2.bcn.lvo(		record	)	)	)	);
                }
                else if
                (
                    Services2.xd.hlt
                    (
                        Services2.DateFormatter.iuw(	Services2.bco.lvz(	Services2.bcn.lvo(		record	)	)	),
                        "П"
                    )			||
                    Services2.xd.hlt
                    (
                        Services2.DateFormatter.iuw(	Services2.bco.lvz(	Services2.bcn.lvo(		record	)	)	),
                        "Э"
                    )			||
                    Services2.xd.hlt
                    (
                        Services2.DateFormatter.iuw(	Services2.bco.lvz(	Services2.bcn.lvo(		record	)	)	),
                        "К"
                    )
                )
                {
                    // Policy type 3 takes ab77… from lvo's lwa value rather than from b8e…; d12e…
                    // is again left untouched.
                    Services2.bjg.mnd(outRecord, Services2.ahh.iqa( "IES.F008_OMS_TYPE", (object) 3 ) );
                    Services2.DateWriter.irn(	Services2.bcq.ab77afbdda334d3c8945b4ae7b3a7ed1(	outRecord	),	Services2.DateFormatter.iuw(	Services2.bco.lwa(	Services2.bcn.lvo(		record	)	)	)	);
                }
                else
                {
                    IXRARIX.Entities.F008_OMS_TYPE			policyType				=	Services2.bjf.mnb(	record	);
                    Services2.bjg.mnd
                    (
                        outRecord,
                        policyType	==	null	?	null	:
                        ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8
                        (
                            policyType,
                            null
                        )
                    );
                    Services2.DateWriter.irn(	Services2.bcq.d12e954ca4ce4d34a69859e9840819a3(	outRecord	),	Services2.DateFormatter.iuw(	Services2.bcq.d12e954ca4ce4d34a69859e9840819a3(		record	)	)	);
                    Services2.DateWriter.irn(	Services2.bcq.ab77afbdda334d3c8945b4ae7b3a7ed1(	outRecord	),	Services2.DateFormatter.iuw(	Services2.bcq.ab77afbdda334d3c8945b4ae7b3a7ed1(		record	)	)	);
                }
                // The patient's and the representative's sex are each copied with the same
                // null-guarded wrap used for the document type.
                IXRARIX.Entities.V005_SEX					sex						=	Services2.bjh.mng(	record	);
                Services2.bji.c6cb4f9dcf384867af86c72c5faeb406
                (
                    outRecord,
                    sex	==	null	?	null	:
                    ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8
                    (
                        sex,
                        null
                    )
                );
                IXRARIX.Entities.V005_SEX					representativeSex		=	Services2.bjh.mnh(	record	);
                Services2.bji.mnk
                (
                    outRecord,
                    representativeSex	==	null	?	null	:
                    ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8
                    (
                        representativeSex,
                        null
                    )
                );
                // lxj is copied from record when it passes itq and agi returns a value above 0 for
                // it.
                if
                (
                    !Services2.NullCheck.itq(	Services2.bcq.lxj(	record	)	)					&&
                    Services2.agi.ebfd87ceb9504039bbc30b34fc16994b(	Services2.DateFormatter.iuw(	Services2.bcq.lxj(	record	)	)	)	>	0
                )	Services2.DateWriter.irn(	Services2.bcq.lxj(	outRecord	),	Services2.DateFormatter.iuw(	Services2.bcq.lxj(	record	)	)	);
                else if
                (
                        Services2.bjf.mnb(	record	)											!=	null					&&
                        Services2.NumberFormatter.ixc(	Services2.aji.jcb(	Services2.bjf.mnb(		record	)	)	)		==	3						&&
                        !Services2.NullCheck.itq(	Services2.bcq.ab77afbdda334d3c8945b4ae7b3a7ed1(	record	)	)	&&
                        Services2.agi.ebfd87ceb9504039bbc30b34fc16994b(	Services2.DateFormatter.iuw(	Services2.bcq.ab77afbdda334d3c8945b4ae7b3a7ed1(		record	)	)	)	==	16
                )	Services2.DateWriter.irn(	Services2.bcq.lxj(	outRecord	),	Services2.DateFormatter.iuw(	Services2.bcq.ab77afbdda334d3c8945b4ae7b3a7ed1(	record	)	)	);
                else Services2.DateWriter.irn(	Services2.bcq.lxj(	outRecord	),	"");
                // Written only when lwf returns a value; otherwise that link on outRecord is left
                // unset.
                if(	Services2.bcp.lwf(	record	)	!=	null	)	Services2.bje.d28ecab565904e0dbd583a1b8e23172c(	outRecord,	ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8(	Services2.bcp.lwf(	record	),	null	)	);
                // Each attribute is read from record and written to outRecord under the same
                // SCHET_ZAP key constant.
                Services2.bfp.mep(	outRecord,	IXRARIX.Entities.SCHET_ZAP.siaST_OKATO,   Services2.bfo.men(	record,	IXRARIX.Entities.SCHET_ZAP.siaST_OKATO    )	);
                Services2.bfp.mep(	outRecord,	IXRARIX.Entities.SCHET_ZAP.siaVNOV_D,     Services2.bfo.men(	record,	IXRARIX.Entities.SCHET_ZAP.siaVNOV_D      )	);
                Services2.bfp.mep(	outRecord,	IXRARIX.Entities.SCHET_ZAP.siaDOST,      Services2.bfo.men(	record,	IXRARIX.Entities.SCHET_ZAP.siaDOST        )	);
                Services2.bfp.mep(	outRecord,	IXRARIX.Entities.SCHET_ZAP.siaDOST_P,    Services2.bfo.men(	record,	IXRARIX.Entities.SCHET_ZAP.siaDOST_P      )	);
                // Stays null when record has no mes value. The null is then passed to bkj.mpw for
                // every case item, so that method must accept a missing accomplished case.
                IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED						accomplishedCase		= null;
                if(	Services2.bfr.mes(	record	)	!=	null	)
                {
                    // The false flag is passed to mok as given. The resulting case is linked to
                    // outRecord and to invoice before any case item is processed, so bkj.mpw sees
                    // both links already in place.
                    accomplishedCase	=	Services2.bjs.mok(	context,	process,	Services2.bfr.mes(	record	),	false	);
                    Services2.bjk.c8b1d9d45faa4ef698d7d8b4207f3422
                    (
                        accomplishedCase,
                        ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8
                        (
                            outRecord,
                            null
                        )
                    );
                    Services2.bfs.meu
                    (
                        accomplishedCase,
                        ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8
                        (
                            invoice,
                            null
                        )
                    );
                }
                System.Collections.Generic.IEnumerator<Evaluation.EntityItem>	caseEnumerator	=	Services2.EnumeratorFactory.a6db4d72e8194dd393872a65e1ee92e9(		Services2.axu.lfs(	record	)	);
                try
                {
                    while(	Services2.EnumeratorOps.e12fb570ed3f4e35951e34699e44ebb7(	caseEnumerator	)	)
                    {
                        // The cast goes through object, so an item of another type raises
                        // InvalidCastException and ends the loop. The finally block still runs.
                        IXRARIX.Entities.OMS_SCHET_SLUCH		caseItem		=	(IXRARIX.Entities.OMS_SCHET_SLUCH)(object)caseEnumerator.Current;
                        // Each case item is handled against the same outRecord, accomplishedCase
                        // and medicalAct, in the order the enumerator yields them.
                        Services2.bkj.mpw
                        (
                            context,
                            process,
                            outRecord,
                            caseItem,
                            accomplishedCase,
                            medicalAct
                        );
                    }
                }
                finally
                {
                    // The finally block releases the enumerator even when bkj.mpw or the cast
                    // throws. The null check covers a factory that returned no enumerator.
                    if(	caseEnumerator	!=	null	)	Services2.EnumeratorDisposer.c82915cff2c14ccc949f38e4a5ffe8b0(	caseEnumerator	);
                }
                // Linking to invoice and handing outRecord to bjj.mnm happen only after all case
                // items have been processed. Any exception thrown earlier skips both steps.
                Services2.bfa.mcn
                (
                    outRecord,
                    ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8
                    (
                        invoice,
                        null
                    )
                );
                // bjj.mnm receives what axk.lee returns for invoice together with outRecord.
                Services2.bjj.mnm
                (
                    Services2.axk.lee(	invoice	),
                    outRecord
                );
                return		outRecord;
            }
            // Reached only when medicalAct is null and mci returned true for record; no output
            // entity is loaded in that case.
            return		null;
        }
    }
}
