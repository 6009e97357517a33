/*
 * Builds and sends FOMS HL7 message packs. Most process codes create a FOMS_MESSAGE_PACK holding
 * one or more typed messages (ZP, ZWI or A entities), save it, and pass it to
 * NPP_FOMS_EXTENSIONS.CompleteMessages together with the first cached COMPANY_SETTINGS. The
 * FOMS_HL7_Process code goes the other way: it loads an existing pack with every related field it
 * reads and turns each message into an HL7 group on a PersonErp template, chosen by the numeric
 * MessageType that the creating branches store (0, 1, 5, 6, 7, 8, 10, 11, 12, 14). Several
 * branches block the calling thread and poll every five seconds for answers, using HasAnswerFile
 * or a pair of count subqueries. Every exception raised inside Execute is logged under the process
 * code and is not rethrown.
 */
using BillingServices;
using FOMS_HL7.PersonTemplate;
using FOMS_HL7.PersonTemplate.TargetClasses;
using IXRARIX.Entities;
using IXRARIX.Processes;
using Lexems;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using ValidationCore;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using __n27a21b7fcabede9931ca9cb4;
using __n42bbbb003a4bf80327ee46c6;
using __n4e48708273aa3058c54ab441;
using __n52f5fdb874bb66eac355e7c1;
using __n5fbb5b4ad8fe225c4fea5dc5;
using __n77c59d96e7fb26c00ebc7ef6;
using __nb44d0becb5c56872529412e7;
using __nd9b4ff4e94a1d2d6f2145cf7;
using __nde15977f2387e2a78361c152;
using __nf46b96d1c297b4b219ad5479;
using a6de16cfffb1498dbd3cbbaf39b651cb;
using a8300d897b4a4aa9b2cf63faad2c0022;
using ce311966053a4afa9d6e85396329a478;
using cebde212540143e29b03f167e91f56d5;
using d23c42c537fb46588f8ec92649d30043;
using dba309a86dc24e7d87e5dbef94a98cee;
using dz;
using e6c18ad0820647a8a8c80ecc65d075b6;

namespace FomsHl7Processing
{
    internal sealed partial class FomsHl7MessageProcess : ProcessBase
    {
		/// <summary>
		/// Entity names of the three message subtypes. AddMessagePath inserts them as path segments
		/// to reach fields that exist only on a subtype, and the creating branches pass them to
		/// Session.CreateEntity to pick the subtype of each new message.
		/// </summary>
		private const string MessageTypeA = "IES.FOMS_MESSAGE_TYPE_A";
		private const string MessageTypeZp = "IES.FOMS_MESSAGE_TYPE_ZP";
		private const string MessageTypeZwi = "IES.FOMS_MESSAGE_TYPE_ZWI";

		/// <summary>
		/// Dispatches on process.ProcessCode. A code not listed in the switch does nothing. The
		/// whole body sits in one try, so a failure in any branch, including the deliberate throw
		/// in the ZP4 branch, ends up only in the trace log, and the caller sees a normal return.
		/// </summary>
		public override void Execute(Process process, ProcessOutput processOutput)
		{
			// Filled only through the ref argument of GetFomsMessagePackUPRMesFile in the
			// FOMS_HL7_Process branch. It is the value reported to processOutput there.
			string fileName = null;
			try
			{
				switch (process.ProcessCode)
				{
					case "FOMS_HL7_Process":
						{
							// Any other kind of target falls through to break, so nothing is
							// generated and no result is added.
							if (process.Target is FOMS_MESSAGE_PACK)
							{
								FOMS_MESSAGE_PACK fOMS_MESSAGE_PACK = (FOMS_MESSAGE_PACK)process.Target;
								FOMS_MESSAGE_PACK fp = null;
								// Selects the single pack whose siaFomsMessagePackID equals the
								// target's Identifier. The target object is used only for its ID
								// and as the owner of the resulting UPRMES file. The message data
								// is read from the freshly queried copy fp.
								EntityQuery query = new EntityQuery("IES.FOMS_MESSAGE_PACK", (PathSegment)new FieldCondition((PathSegment)FOMS_MESSAGE_PACK.siaFomsMessagePackID, (PathSegment)new ConstantValue(fOMS_MESSAGE_PACK.Identifier)));
								query.UseEntityDefaultConditions = true;
								query.Columns = new ColumnSet();
								// Each call adds one path from the pack's FomsMessages down to one
								// field. A null subtype reads a base FOMS_MESSAGE field for every
								// message. MessageTypeA, MessageTypeZp or MessageTypeZwi narrows
								// the path to messages of that subtype first.
								AddMessagePath(query, null, FOMS_MESSAGE.sichMessageType);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipPackedPolicyLink);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sichMessageIdentificators);
								AddMessagePath(query, null, FOMS_MESSAGE.siaPeriodBegin);
								AddMessagePath(query, null, FOMS_MESSAGE.siaPeriodEnd);
								AddMessagePath(query, null, FOMS_MESSAGE.siaMessageDate);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.sichMONTH);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaYEAR);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipSchetZap, SCHET_ZAP.sipW, V005_SEX.siaIDPOL);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipSchetZap, SCHET_ZAP.sipW, V005_SEX.siaPOLNAME);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipSchetZap, SCHET_ZAP.siaSPOLIS);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipSchetZap, SCHET_ZAP.siaNPOLIS);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipSchetZap, SCHET_ZAP.sipVPOLIS, F008_OMS_TYPE.siaIDDOC);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipSchetZap, SCHET_ZAP.siaDOCSER);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipSchetZap, SCHET_ZAP.siaDOCNUM);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipSchetZap, SCHET_ZAP.sipDOCTYPE);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipSchetZap, SCHET_ZAP.siaMR);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipSchetZap, SCHET_ZAP.siaDR);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipSchetZap, SCHET_ZAP.siaIM);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipSchetZap, SCHET_ZAP.siaFAM);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipSchetZap, SCHET_ZAP.siaOT);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipSchetZap, SCHET_ZAP.siaNOVOR);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipSchetZap, SCHET_ZAP.siaDR_P);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipSchetZap, SCHET_ZAP.siaIM_P);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipSchetZap, SCHET_ZAP.siaFAM_P);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipSchetZap, SCHET_ZAP.siaOT_P);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipSchetZap, SCHET_ZAP.sipW_P, V005_SEX.siaIDPOL);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipSchetZap, SCHET_ZAP.sipW_P, V005_SEX.siaPOLNAME);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipSchetZap, SCHET_ZAP.siaSNILS);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipSchetZap, SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.siaDATE_2);
								// The same ENP field is requested twice, once through an
								// MTR_SCHET_ZAP segment and once through an OMS_SCHET_ZAP segment,
								// so the value is reachable whichever of those two entity kinds
								// the SchetZap link points to.
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipSchetZap, new EntityPathSegment("IES.MTR_SCHET_ZAP"), SCHET_ZAP.siaENP);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipSchetZap, new EntityPathSegment("IES.OMS_SCHET_ZAP"), SCHET_ZAP.siaENP);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.siaYear);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sichPeriod);
								// FOMS_MESSAGE.siaComment is a base-class field, but here it is
								// requested only through the ZP subtype segment.
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE.siaComment);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipFomsIdentification, FOMS_IDENTIFICATION.sipF008Oms);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipFomsIdentification, FOMS_IDENTIFICATION.sipF011DocumentType);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipFomsIdentification, FOMS_IDENTIFICATION.sipV005Sex, V005_SEX.siaPOLNAME);
								// A-type messages reach their person data through
								// TempInsuredPolicy (document, names, birthday, sex, insured,
								// policy dates, SMO and policy) and through ZagsDeadInfo (death
								// and registration document fields).
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipTempInsuredPolicy, TEMP_INSURED_POLICY.siaMR);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipDocument, DOCUMENT.siaDocNumber);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipDocument, DOCUMENT.siaDocSeries);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipDocument, DOCUMENT.sipDocumentType);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipDocument, DOCUMENT.siaDocDate);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipTempInsuredPolicy, TEMP_INSURED_POLICY.siaLastName);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipTempInsuredPolicy, TEMP_INSURED_POLICY.siaFirstName);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipTempInsuredPolicy, TEMP_INSURED_POLICY.siaPatronymic);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipTempInsuredPolicy, TEMP_INSURED_POLICY.siaBirhday);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipSex);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipInsured, INSURED.siaSNILS);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipInsured, INSURED.siaDateDeath);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipInsured, INSURED.siaENP);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipInsured, INSURED.siaCalcENPCore);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipTempInsuredPolicy, TEMP_INSURED_POLICY.siaEditDate);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipTempInsuredPolicy, TEMP_INSURED_POLICY.siaDateBegin);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipTempInsuredPolicy, TEMP_INSURED_POLICY.siaDateEnd);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipChangeReason);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipOOksm, O001_OKSM.siaALFA3);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipSMO, F002_SMO.siaTF_OKATO);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipSMO, F002_SMO.siaOGRN);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipSMO, F002_SMO.siaNAM_SMOK);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipPolicy, POLICY.sipOmsType);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipPolicy, POLICY.siaSeries);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipPolicy, POLICY.siaNumber);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipMethodVisit);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipZagsDeadInfo, ZAGS_DEAD_INFO.siaDateDeath);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipZagsDeadInfo, ZAGS_DEAD_INFO.siaDOCDATE);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipZagsDeadInfo, ZAGS_DEAD_INFO.siaDOCNUM);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipZagsDeadInfo, ZAGS_DEAD_INFO.siaDOCSER);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipZagsDeadInfo, ZAGS_DEAD_INFO.siaDR);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipZagsDeadInfo, ZAGS_DEAD_INFO.siaFAM);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipZagsDeadInfo, ZAGS_DEAD_INFO.siaIM);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipZagsDeadInfo, ZAGS_DEAD_INFO.siaOTCH);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipZagsDeadInfo, ZAGS_DEAD_INFO.sipF011DocumentType);
								AddMessagePath(query, MessageTypeA, FOMS_MESSAGE_TYPE_A.sipZagsDeadInfo, ZAGS_DEAD_INFO.sipV005Sex);
								// ZP messages reach TEMP_INSURED_POLICY in two ways: directly,
								// with the same field set as the A-type list above minus
								// DateDeath, and through PackedPolicyLink, with a shorter set that
								// leaves out edit and period dates, change reason, OKSM, SMO and
								// method of visit.
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy, TEMP_INSURED_POLICY.siaMR);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipDocument, DOCUMENT.siaDocNumber);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipDocument, DOCUMENT.siaDocSeries);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipDocument, DOCUMENT.sipDocumentType);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipDocument, DOCUMENT.siaDocDate);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy, TEMP_INSURED_POLICY.siaLastName);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy, TEMP_INSURED_POLICY.siaFirstName);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy, TEMP_INSURED_POLICY.siaPatronymic);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy, TEMP_INSURED_POLICY.siaBirhday);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipSex);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipInsured, INSURED.siaSNILS);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipInsured, INSURED.siaENP);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipInsured, INSURED.siaCalcENPCore);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy, TEMP_INSURED_POLICY.siaEditDate);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy, TEMP_INSURED_POLICY.siaDateBegin);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy, TEMP_INSURED_POLICY.siaDateEnd);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipChangeReason);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipOOksm, O001_OKSM.siaALFA3);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipSMO, F002_SMO.siaTF_OKATO);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipSMO, F002_SMO.siaOGRN);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipSMO, F002_SMO.siaNAM_SMOK);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipPolicy, POLICY.sipOmsType);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipPolicy, POLICY.siaSeries);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipPolicy, POLICY.siaNumber);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipMethodVisit);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipPackedPolicyLink, PACKED_POLICY_LINK.sipTempInsuredPolicy, TEMP_INSURED_POLICY.siaMR);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipPackedPolicyLink, PACKED_POLICY_LINK.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipDocument, DOCUMENT.siaDocNumber);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipPackedPolicyLink, PACKED_POLICY_LINK.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipDocument, DOCUMENT.siaDocSeries);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipPackedPolicyLink, PACKED_POLICY_LINK.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipDocument, DOCUMENT.sipDocumentType);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipPackedPolicyLink, PACKED_POLICY_LINK.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipDocument, DOCUMENT.siaDocDate);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipPackedPolicyLink, PACKED_POLICY_LINK.sipTempInsuredPolicy, TEMP_INSURED_POLICY.siaFirstName);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipPackedPolicyLink, PACKED_POLICY_LINK.sipTempInsuredPolicy, TEMP_INSURED_POLICY.siaLastName);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipPackedPolicyLink, PACKED_POLICY_LINK.sipTempInsuredPolicy, TEMP_INSURED_POLICY.siaPatronymic);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipPackedPolicyLink, PACKED_POLICY_LINK.sipTempInsuredPolicy, TEMP_INSURED_POLICY.siaBirhday);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipPackedPolicyLink, PACKED_POLICY_LINK.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipSex);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipPackedPolicyLink, PACKED_POLICY_LINK.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipInsured, INSURED.siaSNILS);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipPackedPolicyLink, PACKED_POLICY_LINK.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipInsured, INSURED.siaENP);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipPackedPolicyLink, PACKED_POLICY_LINK.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipPolicy, POLICY.sipOmsType);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipPackedPolicyLink, PACKED_POLICY_LINK.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipPolicy, POLICY.siaSeries);
								AddMessagePath(query, MessageTypeZp, FOMS_MESSAGE_TYPE_ZP.sipPackedPolicyLink, PACKED_POLICY_LINK.sipTempInsuredPolicy, TEMP_INSURED_POLICY.sipPolicy, POLICY.siaNumber);
								// ZWI messages need their reason, year and period, every PFR_SNILS
								// row with its insured ENP and personal fields, and the found and
								// not-found counters of the linked PFR_PACK.
								AddMessagePath(query, MessageTypeZwi, FOMS_MESSAGE_TYPE_ZWI.siaMessageReason);
								AddMessagePath(query, MessageTypeZwi, FOMS_MESSAGE_TYPE_ZWI.siaYear);
								AddMessagePath(query, MessageTypeZwi, FOMS_MESSAGE_TYPE_ZWI.sichPeriod);
								AddMessagePath(query, MessageTypeZwi, FOMS_MESSAGE_TYPE_ZWI.sicPfrSnilss, PFR_SNILS.sipInsured, INSURED.siaENP);
								AddMessagePath(query, MessageTypeZwi, FOMS_MESSAGE_TYPE_ZWI.sicPfrSnilss, PFR_SNILS.siaSnils);
								AddMessagePath(query, MessageTypeZwi, FOMS_MESSAGE_TYPE_ZWI.sicPfrSnilss, PFR_SNILS.siaSerialNumber);
								AddMessagePath(query, MessageTypeZwi, FOMS_MESSAGE_TYPE_ZWI.sicPfrSnilss, PFR_SNILS.sipF011DocumentType);
								AddMessagePath(query, MessageTypeZwi, FOMS_MESSAGE_TYPE_ZWI.sicPfrSnilss, PFR_SNILS.siaFam);
								AddMessagePath(query, MessageTypeZwi, FOMS_MESSAGE_TYPE_ZWI.sicPfrSnilss, PFR_SNILS.siaIm);
								AddMessagePath(query, MessageTypeZwi, FOMS_MESSAGE_TYPE_ZWI.sicPfrSnilss, PFR_SNILS.siaOtch);
								AddMessagePath(query, MessageTypeZwi, FOMS_MESSAGE_TYPE_ZWI.sicPfrSnilss, PFR_SNILS.siaDR);
								AddMessagePath(query, MessageTypeZwi, FOMS_MESSAGE_TYPE_ZWI.sicPfrSnilss, PFR_SNILS.sipV005Sex);
								AddMessagePath(query, MessageTypeZwi, FOMS_MESSAGE_TYPE_ZWI.sipPfrPack, PFR_PACK.siaFoundCount);
								AddMessagePath(query, MessageTypeZwi, FOMS_MESSAGE_TYPE_ZWI.sipPfrPack, PFR_PACK.siaNotFoundCount);
								QueryResult queryResult = QueryFactory.Open(query);
								// Only the first row is used, because the query filters by a
								// single pack ID. If nothing comes back, fp stays null.
								if (queryResult != null && queryResult.Count > 0)
								{
									fp = (FOMS_MESSAGE_PACK)queryResult[0];
								}
								// The first entry of the COMPANY_SETTINGS cache is taken as the
								// current company. Every branch below reads it the same way and
								// passes it to the builders and to CompleteMessages.
								COMPANY_SETTINGS companySetting = ((CacheBase<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0];
								// An ERP person template is started, its message info is filled,
								// and the batch header's internal fields are filled before the
								// identificator is overwritten below.
								BasePersonTemplate basePersonTemplate = new PersonErp();
								BasePersonTemplateExtensions.FillMessageInfo(basePersonTemplate);
								basePersonTemplate.BeginPacket.FillInternalFields();
								// The batch identificator is the string of F_OKTMO_GOS_DOCUMENT
								// directly followed by the pack identificator. For example, "A"
								// and "B" give "AB", with no separator.
								basePersonTemplate.BeginPacket.Identificator = string.Concat(companySetting.F_OKTMO_GOS_DOCUMENT.ToString(), fp.GetPackIdentificator());
								BTS endPacket = basePersonTemplate.EndPacket;
								// This first CountMessages value is the raw number of messages in
								// the pack. The loop below recounts, and its total replaces this
								// value when fp is not null.
								int messageCount = fp.FomsMessages.Count;
								endPacket.CountMessages = messageCount.ToString();
								if (fp != null)
								{
									// num counts HL7 messages actually emitted, which can differ
									// from the number of pack messages because a ZP1 message can
									// expand into zero or several segments.
									int num = 0;
									foreach (FOMS_MESSAGE foMs_MESSAGE in fp.FomsMessages)
									{
										num++;
										try
										{
											// MessageType is converted to int and picks the
											// builder. Each case casts the message to the subtype
											// its builder expects, so a message whose stored type
											// does not match its entity subtype fails the cast and
											// is reported by the catch below.
											switch (Convert.ToInt32(foMs_MESSAGE.MessageType.Value))
											{
												// Type 0 is what the A08 branches store, and it
												// becomes an ADT A01 entry.
												case 0:
													{
														basePersonTemplate.AdtA01.Add(GenerateHl7_ADTA01((FOMS_MESSAGE_TYPE_A)foMs_MESSAGE));
														break;
													}
												// Type 1 is what the A03 branch stores from ZAGS
												// death records, and it becomes an ADT A03 entry.
												case 1:
													{
														basePersonTemplate.AdtA03.Add(GenerateHl7_ADTA03((FOMS_MESSAGE_TYPE_A)foMs_MESSAGE));
														break;
													}
												// Type 5 is a ZP1 request. GetZp1Masks splits the
												// stored RequestMask into separate mask values, and
												// one QBP ZP1 entry is generated per value. The
												// num-- cancels the increment made at the top of the
												// loop, and each emitted entry adds one back. For
												// example, three mask values add 3 to num, and none
												// add 0.
												case 5:
													{
														num--;
														FOMS_MESSAGE_TYPE_ZP val2 = (FOMS_MESSAGE_TYPE_ZP)foMs_MESSAGE;
														foreach (int item in GetZp1Masks(Convert.ToInt32(val2.RequestMask.Value)))
														{
															basePersonTemplate.QbpZp1.Add(GenerateHl7_QBPZP1(val2, item));
															num++;
														}
														break;
													}
												// Types 6 and 7 come from the ZP2 branch (parameter
												// ZP 2 or 3). Both go to one builder, which receives
												// the type number so it can tell them apart.
												case 6:
												case 7:
													{
														FOMS_MESSAGE_TYPE_ZP val2 = (FOMS_MESSAGE_TYPE_ZP)foMs_MESSAGE;
														basePersonTemplate.QbpZp2.Add(GenerateHl7_QBPZP2(foMs_MESSAGE, Convert.ToInt32(val2.MessageType.Value), companySetting));
														break;
													}
												// Type 8 comes from the ZP4 branch, which stores
												// PeriodBegin and PeriodEnd on the message.
												case 8:
													{
														basePersonTemplate.QbpZp4.Add(GenerateHl7_QBPZP4((FOMS_MESSAGE_TYPE_ZP)foMs_MESSAGE, companySetting));
														break;
													}
												// Type 10 comes from the ZP6 branch, which stores
												// Period, Year and RequestMask.
												case 10:
													{
														basePersonTemplate.QbpZp6.Add(GenerateHl7_QBPZP6((FOMS_MESSAGE_TYPE_ZP)foMs_MESSAGE, companySetting));
														break;
													}
												// Type 11 comes from the ZP9 branch, one message per
												// SCHET_ZAP found by the history lexem.
												case 11:
													{
														basePersonTemplate.QbpZp9.Add(GenerateHl7_QBPZP9((FOMS_MESSAGE_TYPE_ZP)foMs_MESSAGE));
														break;
													}
												// Type 12 comes from the ZPR branch, where
												// RequestCategory holds either "MED" or "PHN". Its
												// string form is passed to the builder as the
												// category.
												case 12:
													{
														FOMS_MESSAGE_TYPE_ZP val = (FOMS_MESSAGE_TYPE_ZP)foMs_MESSAGE;
														basePersonTemplate.QbpZpr.Add(GenerateHl7_QBPZPR(val, val.RequestCategory.ToString()));
														break;
													}
												case 14:
													{
														// Type 14 comes from the ZWI branch, one message
														// with reason П26 and a later one with reason П27.
														basePersonTemplate.ZpiZwi.Add(GenerateHl7_ZPIZWI((FOMS_MESSAGE_TYPE_ZWI)foMs_MESSAGE, companySetting));
														break;
													}
												// Any other type replaces the whole template with a
												// fresh PersonCard. Entries added for earlier
												// messages are dropped with the old template. Later
												// messages in the same loop are added to the
												// PersonCard. The card header gets the plain pack
												// identificator, without the company prefix used for
												// the ERP template.
												default:
													basePersonTemplate = new PersonCard();
													BasePersonTemplateExtensions.FillCardMessageInfo(basePersonTemplate);
													basePersonTemplate.BeginPacket.FillInternalFields();
													basePersonTemplate.BeginPacket.Identificator = fp.GetPackIdentificator();
													// A fixed target application name and the FomsCode
													// "73" are written into the card header.
													basePersonTemplate.BeginPacket.TargetApplicationName.Application = "\u0410\u0420\u041c \u0412\u041f\u0414\u041f";
													basePersonTemplate.BeginPacket.TargetOrganizationName.FomsCode = "73";
													BHS beginPacket = basePersonTemplate.BeginPacket;
													DateTime val3 = DateTime.Now;
													// The zzz specifier adds the local UTC offset with a
													// colon, for example +03:00, after the seconds.
													beginPacket.DateTimeNow = val3.ToString("yyyy-MM-ddTHH:mm:sszzz");
													BTS endPacket2 = basePersonTemplate.EndPacket;
													int num2 = fp.FomsMessages.Count;
													endPacket2.CountMessages = num2.ToString();
													break;
											}
										}
										catch (Exception ex)
										{
											// Wraps the failure with the message's type value so
											// the logged text shows which message type broke the
											// build. The outer catch then logs it, and no file is
											// produced for the pack.
											throw new Exception(string.Format("Ошибка при создании пакета :{0}", foMs_MESSAGE.GetValue(FOMS_MESSAGE.sichMessageType)), ex);
										}
									}
									// Overwrites the earlier count with the number of entries
									// actually generated.
									basePersonTemplate.EndPacket.CountMessages = num.ToString();
								}
								// Serialises the template into a file entity named
								// IES.MESSAGE_PACK_UPRMES_FILE and links it to the target pack.
								// The "as" cast leaves the link null if the helper returns a
								// different type. The helper also sets fileName through ref, and
								// that name is the reported result.
								fOMS_MESSAGE_PACK.MessagePackUprmesFile = BasePersonTemplateExtensions.GetFomsMessagePackUPRMesFile(basePersonTemplate, "IES.MESSAGE_PACK_UPRMES_FILE", ref fileName) as MESSAGE_PACK_UPRMES_FILE;
								processOutput.AddResult(process, fileName);
							}
							break;
						}
					case "FOMS_HL7_ZP1_Process":
						{
							// The ZP1 parameters each fall back to a default when missing or of
							// the wrong type: mask 0, isLats true, and isFomsIdentificationMessage
							// false.
							object value4 = process.GetParameter("FOMS_HL7_ZP1_Mask");
							int num3 = 0;
							if (value4 is int)
							{
								num3 = (int)value4;
							}
							object value5 = process.GetParameter("FOMS_HL7_ZP1_isLats");
							bool flag = true;
							if (value5 is bool)
							{
								flag = (bool)value5;
							}
							object value6 = process.GetParameter("FOMS_HL7_ZP1_isFomsIdentificationMessage");
							bool flag2 = false;
							if (value6 is bool)
							{
								flag2 = (bool)value6;
							}
							// A POLICY_PACK target takes a separate path driven by PPRequestType.
							// The identification-lexem and SCHET_ZAP-lexem paths below run only
							// for other targets.
							if (process.Target is POLICY_PACK)
							{
								// The parameter is unboxed straight to the enum, so a missing
								// PPRequestType throws here and the outer catch only logs it.
								FOMS_HL7_ZP1_Process.PPRequestType pPRequestType = (FOMS_HL7_ZP1_Process.PPRequestType)process.GetParameter("PPRequestType");
								POLICY_PACK pOLICY_PACK = (POLICY_PACK)process.Target;
								// Stays null unless the request type is Full. It is then shared by
								// the ZP1 pack and every A08 pack processed below, which is what
								// ties them into one operation.
								OPERATION oPERATION = null;
								// One timestamp is used for the ZP1 pack, its messages and the A08
								// packs, so all of them carry the same message time.
								DateTime now = DateTime.Now;
								COMPANY_SETTINGS companySetting2 = ((CacheBase<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0];
								// A08Only skips the ZP1 stage entirely and goes straight to the
								// A08 stage.
								if (pPRequestType != FOMS_HL7_ZP1_Process.PPRequestType.A08Only)
								{
									FOMS_MESSAGE_PACK fOMS_MESSAGE_PACK2 = (FOMS_MESSAGE_PACK)EntityFactory.Create("IES.FOMS_MESSAGE_PACK", true);
									if (pPRequestType == FOMS_HL7_ZP1_Process.PPRequestType.Full)
									{
										oPERATION = (OPERATION)fOMS_MESSAGE_PACK2.Session.CreateEntity("IES.OPERATION", true);
										fOMS_MESSAGE_PACK2.Operation = oPERATION;
									}
									fOMS_MESSAGE_PACK2.MessageDateTime.Value = now;
									// One ZP1 message (type 5) is created per packed policy link.
									// Each carries the mask parameter, which the generation branch
									// later splits into separate segments.
									foreach (PACKED_POLICY_LINK current in pOLICY_PACK.PackedPolicyLinks)
									{
										FOMS_MESSAGE_TYPE_ZP val4 = (FOMS_MESSAGE_TYPE_ZP)fOMS_MESSAGE_PACK2.Session.CreateEntity(MessageTypeZp, true);
										val4.FomsMessagePack = fOMS_MESSAGE_PACK2;
										val4.PackedPolicyLink = current;
										val4.MessageType.Value = 5;
										val4.MessageDate.Value = now.Date;
										val4.MessageDateTime.Value = now;
										val4.RequestMask.Value = num3;
										fOMS_MESSAGE_PACK2.FomsMessages.Add(val4);
									}
									// The pack is saved before CompleteMessages and before the
									// answer check, because HasAnswerFile looks the pack up by its
									// stored ID.
									fOMS_MESSAGE_PACK2.Save();
									if (pPRequestType == FOMS_HL7_ZP1_Process.PPRequestType.Full)
									{
										// In Full mode the policy pack moves to status 1 after the
										// ZP1 pack is saved, then to 3 during the A08 stage and to
										// 5 when that stage ends.
										pOLICY_PACK.Status.Value = 1;
										pOLICY_PACK.Save();
									}
									NPP_FOMS_EXTENSIONS.CompleteMessages(fOMS_MESSAGE_PACK2, companySetting2);
									// Only Full mode waits. The thread sleeps in five-second steps
									// until HasAnswerFile finds the pack. The check runs before
									// each sleep, so a pack answered at once still costs one
									// sleep.
									bool packAnswered = pPRequestType != FOMS_HL7_ZP1_Process.PPRequestType.Full;
									while (!packAnswered)
									{
										if (HasAnswerFile(fOMS_MESSAGE_PACK2))
										{
											packAnswered = true;
										}
										Thread.Sleep(5000);
									}
								}
								// Written at Error level, so this progress marker appears wherever
								// the FMPPTrace channel logs errors.
								Logers.Trace("Подходим к А08", "FMPPTrace", LogLevel.Error);
								// Zp1Only stops after the ZP1 stage. The A08 stage below runs for
								// A08Only and for Full.
								if (pPRequestType != FOMS_HL7_ZP1_Process.PPRequestType.Zp1Only)
								{
									// The pack's own helper returns the packs to send, given the
									// array { 0 }. Their count is traced before the loop.
									List<FOMS_MESSAGE_PACK> toProcessPacks = pOLICY_PACK.GetToProcessPacks(new[] { 0 });
									Logers.Trace(string.Format("Пакетов к обработке {0}", toProcessPacks.Count), "FMPPTrace", LogLevel.Error);
									foreach (FOMS_MESSAGE_PACK item2 in toProcessPacks)
									{
										if (pPRequestType == FOMS_HL7_ZP1_Process.PPRequestType.Full)
										{
											// In A08Only mode oPERATION is null, so packs are left
											// without an operation link, unlike in Full mode.
											item2.Operation = oPERATION;
										}
										item2.MessageDateTime.Value = now;
										if (pPRequestType == FOMS_HL7_ZP1_Process.PPRequestType.Full)
										{
											// Status 3 is set and saved again on every pass, so
											// with N packs the policy pack is saved N times with
											// the same value.
											pOLICY_PACK.Status.Value = 3;
											pOLICY_PACK.Save();
										}
										// Unlike the ZP1 pack, these existing packs are completed
										// before Save. The new MessageDateTime, and in Full mode
										// the operation link, are written by that Save.
										NPP_FOMS_EXTENSIONS.CompleteMessages(item2, companySetting2);
										item2.Save();
										// The same Full-only wait as for the ZP1 pack. Each A08
										// pack must be answered before the next one is sent.
										bool itemAnswered = pPRequestType != FOMS_HL7_ZP1_Process.PPRequestType.Full;
										while (!itemAnswered)
										{
											if (HasAnswerFile(item2))
											{
												itemAnswered = true;
											}
											Thread.Sleep(5000);
										}
									}
									if (pPRequestType == FOMS_HL7_ZP1_Process.PPRequestType.Full)
									{
										pOLICY_PACK.Status.Value = 5;
										pOLICY_PACK.Save();
									}
								}
								// Only Full mode goes on to accept the policies and export the
								// report. The other modes end here.
								if (pPRequestType != FOMS_HL7_ZP1_Process.PPRequestType.Full)
								{
									break;
								}
								// sp_AcceptPolicys receives the pack ID as an int, plus today's
								// date and the current time of day as separate values, both read
								// again from the clock rather than from the earlier timestamp.
								Dictionary<string, object> dictionary = new Dictionary<string, object>();
								dictionary.Add("PolicyPackID", Convert.ToInt32(pOLICY_PACK.PolicyPackID.Value));
								dictionary.Add("MessageDate", DateTime.Now.Date);
								dictionary.Add("Messagetime", DateTime.Now.TimeOfDay);
								Database.Current.ExecuteStoredProcedure("sp_AcceptPolicys", dictionary);
								// Export failures are contained here and published to the message
								// bus. They do not reach the outer catch, and the acceptance
								// already done by the stored procedure stays in place.
								try
								{
									// Only policy packs with PolicyType 1 get the XML report and
									// the GosZnak follow-up process.
									if (Convert.ToInt32(pOLICY_PACK.PolicyType.Value) == 1)
									{
										// Just RepXml and RepOutputPath are marked for reload, so
										// Reload refreshes these two fields, which the procedure
										// above may have written, without re-reading the whole
										// entity.
										pOLICY_PACK.ReloadFields.Add(POLICY_PACK.siaRepXml);
										pOLICY_PACK.ReloadFields.Add(POLICY_PACK.siaRepOutputPath);
										pOLICY_PACK.Reload();
										XmlDocument xmlDocument = new XmlDocument();
										xmlDocument.LoadXml(pOLICY_PACK.RepXml.ToString());
										// The REPLIST/FILENAME node is removed from the report
										// before it is written out.
										xmlDocument.RemoveNode("REPLIST/FILENAME");
										// The document is written into a StringBuilder with
										// indentation and is encoded only later, as Windows-1251
										// bytes.
										StringBuilder stringBuilder = new StringBuilder();
										XmlWriterSettings writerSettings = new XmlWriterSettings();
										writerSettings.Indent = true;
										using (XmlWriter xmlWriter = XmlWriter.Create(stringBuilder, writerSettings))
										{
											xmlDocument.WriteTo(xmlWriter);
										}
										UnloadRequest unloadRequest = new UnloadRequest();
										unloadRequest.Files = new ProcessFileCollection();
										// The archive holds one entry named "p" plus the pack
										// number plus ".xml". PadLeft(1) pads only an empty
										// string, so pack number 7 gives p7.xml and archive
										// p7.zip.
										PackageFile packageFile = new PackageFile("p" + pOLICY_PACK.PackNumber.ToString().PadLeft(1) + ".xml", Encoding.GetEncoding("Windows-1251").GetBytes(stringBuilder.ToString()));
										unloadRequest.Files.Items.Add(packageFile);
										// The archive is written into the directory stored in
										// RepOutputPath, replacing any existing file of the same
										// name.
										File.WriteAllBytes(Path.Combine(pOLICY_PACK.RepOutputPath.ToString(), "p" + pOLICY_PACK.PackNumber.ToString().PadLeft(1) + ".zip"), unloadRequest.Files.ToArchive());
										// Starts GosZnakMessagesProcess with the original policy
										// pack target. Its string result is discarded.
										_ = (string)ProcessLauncher.Start("GosZnakMessagesProcess", (POLICY_PACK)process.Target);
									}
								}
								catch (Exception ex2)
								{
									MessageBusClient.Publish(string.Concat("Не удалось выгрузить ответ; ", ex2.ToString()));
								}
								break;
							}
							// When isFomsIdentificationMessage is set, ZP1 requests are built from
							// FOMS_IDENTIFICATION rows selected by the lexem parameter instead of
							// from SCHET_ZAP rows.
							if (flag2)
							{
								// The lexem in FOMS_HL7_InsuranceAffilation_Lexem is used directly
								// as the query condition. An empty result creates no pack at all.
								QueryResult identifications = QueryFactory.Open(new EntityQuery("IES.FOMS_IDENTIFICATION", (PathSegment)(GEst.Expression.Lexem)process.GetParameter("FOMS_HL7_InsuranceAffilation_Lexem")));
								if (identifications.Count <= 0)
								{
									break;
								}
								FOMS_MESSAGE_PACK fOMS_MESSAGE_PACK3 = (FOMS_MESSAGE_PACK)EntityFactory.Create("IES.FOMS_MESSAGE_PACK", true);
								DateTime now2 = DateTime.Now;
								fOMS_MESSAGE_PACK3.MessageDateTime.Value = now2;
								foreach (FOMS_IDENTIFICATION item3 in identifications)
								{
									FOMS_MESSAGE_TYPE_ZP val8 = (FOMS_MESSAGE_TYPE_ZP)fOMS_MESSAGE_PACK3.Session.CreateEntity(MessageTypeZp, true);
									val8.FomsMessagePack = fOMS_MESSAGE_PACK3;
									val8.FomsIdentification = item3;
									val8.MessageType.Value = 5;
									val8.MessageDate.Value = now2.Date;
									val8.MessageDateTime.Value = now2;
									// Identification requests always use mask 1, whatever
									// FOMS_HL7_ZP1_Mask holds.
									val8.RequestMask.Value = 1;
									fOMS_MESSAGE_PACK3.FomsMessages.Add(val8);
								}
								fOMS_MESSAGE_PACK3.Save();
								COMPANY_SETTINGS companySetting3 = ((CacheBase<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0];
								// With isLats false the saved pack is returned to the caller
								// uncompleted. Otherwise it is completed here and nothing is added
								// to the output.
								if (!flag)
								{
									processOutput.AddResult(process, fOMS_MESSAGE_PACK3);
									break;
								}
								NPP_FOMS_EXTENSIONS.CompleteMessages(fOMS_MESSAGE_PACK3, companySetting3);
								break;
							}
							// The default ZP1 source: SCHET_ZAP rows matching the same lexem, one
							// type 5 message each, carrying the mask parameter.
							QueryResult schetZaps = QueryFactory.Open(new EntityQuery("IES.SCHET_ZAP", (PathSegment)(GEst.Expression.Lexem)process.GetParameter("FOMS_HL7_InsuranceAffilation_Lexem")));
							if (schetZaps.Count <= 0)
							{
								break;
							}
							FOMS_MESSAGE_PACK fOMS_MESSAGE_PACK4 = (FOMS_MESSAGE_PACK)EntityFactory.Create("IES.FOMS_MESSAGE_PACK", true);
							DateTime now3 = DateTime.Now;
							fOMS_MESSAGE_PACK4.MessageDateTime.Value = now3;
							foreach (SCHET_ZAP item4 in schetZaps)
							{
								FOMS_MESSAGE_TYPE_ZP val10 = (FOMS_MESSAGE_TYPE_ZP)fOMS_MESSAGE_PACK4.Session.CreateEntity(MessageTypeZp, true);
								val10.FomsMessagePack = fOMS_MESSAGE_PACK4;
								val10.SchetZap = item4;
								val10.MessageType.Value = 5;
								val10.MessageDate.Value = now3.Date;
								val10.MessageDateTime.Value = now3;
								val10.RequestMask.Value = num3;
								fOMS_MESSAGE_PACK4.FomsMessages.Add(val10);
							}
							fOMS_MESSAGE_PACK4.Save();
							COMPANY_SETTINGS companySetting4 = ((CacheBase<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0];
							// The same split as the identification path: when isLats is false, the
							// caller receives the saved pack instead of having it completed.
							if (!flag)
							{
								processOutput.AddResult(process, fOMS_MESSAGE_PACK4);
								break;
							}
							NPP_FOMS_EXTENSIONS.CompleteMessages(fOMS_MESSAGE_PACK4, companySetting4);
							break;
						}
					case "FOMS_HL7_ZP2_Process":
					{
						// The ZP parameter picks the subtype: 2 gives MessageType 6, 3 gives 7.
						// Any other value, including the default 0, leaves MessageType unset on
						// the single message.
						object value = process.GetParameter("ZP");
						int num2 = 0;
						if (value is int)
						{
							num2 = (int)value;
						}
						FOMS_MESSAGE_PACK fOMS_MESSAGE_PACK6 = null;
						fOMS_MESSAGE_PACK6 = (FOMS_MESSAGE_PACK)EntityFactory.Create("IES.FOMS_MESSAGE_PACK", true);
						DateTime now5 = DateTime.Now;
						fOMS_MESSAGE_PACK6.MessageDateTime.Value = now5;
						FOMS_MESSAGE_TYPE_ZP fOMS_MESSAGE_TYPE_ZP = (FOMS_MESSAGE_TYPE_ZP)fOMS_MESSAGE_PACK6.Session.CreateEntity(MessageTypeZp, true);
						fOMS_MESSAGE_TYPE_ZP.FomsMessagePack = fOMS_MESSAGE_PACK6;
						if (num2 == 2)
						{
							fOMS_MESSAGE_TYPE_ZP.MessageType.Value = 6;
						}
						else if (num2 == 3)
						{
							fOMS_MESSAGE_TYPE_ZP.MessageType.Value = 7;
						}
						fOMS_MESSAGE_TYPE_ZP.MessageDate.Value = now5.Date;
						fOMS_MESSAGE_TYPE_ZP.MessageDateTime.Value = now5;
						fOMS_MESSAGE_TYPE_ZP.FomsMessagePack = fOMS_MESSAGE_PACK6;
						// ZP2 messages always carry RequestMask 2.
						fOMS_MESSAGE_TYPE_ZP.RequestMask.Value = 2;
						fOMS_MESSAGE_PACK6.FomsMessages.Add(fOMS_MESSAGE_TYPE_ZP);
						fOMS_MESSAGE_PACK6.Save();
						COMPANY_SETTINGS companySetting6 = ((CacheBase<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0];
						NPP_FOMS_EXTENSIONS.CompleteMessages(fOMS_MESSAGE_PACK6, companySetting6);
						break;
					}
					case "FOMS_HL7_ZP4_Process":
						{
							// Both dates must arrive as DateTime. If either is missing, the
							// exception below is thrown and only logged by the outer catch, and no
							// pack is created.
							DateTime? obj = null;
							DateTime? obj2 = null;
							object propertyValue2 = process.GetParameter("DTB");
							if (propertyValue2 is DateTime)
							{
								obj = (DateTime)propertyValue2;
							}
							propertyValue2 = process.GetParameter("DTE");
							if (propertyValue2 is DateTime)
							{
								obj2 = (DateTime)propertyValue2;
							}
							if (obj.HasValue && obj2.HasValue)
							{
								FOMS_MESSAGE_PACK fOMS_MESSAGE_PACK7 = null;
								fOMS_MESSAGE_PACK7 = (FOMS_MESSAGE_PACK)EntityFactory.Create("IES.FOMS_MESSAGE_PACK", true);
								DateTime now6 = DateTime.Now;
								fOMS_MESSAGE_PACK7.MessageDateTime.Value = now6;
								FOMS_MESSAGE_TYPE_ZP fOMS_MESSAGE_TYPE_ZP2 = (FOMS_MESSAGE_TYPE_ZP)fOMS_MESSAGE_PACK7.Session.CreateEntity(MessageTypeZp, true);
								fOMS_MESSAGE_TYPE_ZP2.FomsMessagePack = fOMS_MESSAGE_PACK7;
								// One type 8 message carries the requested range as PeriodBegin
								// and PeriodEnd.
								fOMS_MESSAGE_TYPE_ZP2.MessageType.Value = 8;
								fOMS_MESSAGE_TYPE_ZP2.MessageDate.Value = now6.Date;
								fOMS_MESSAGE_TYPE_ZP2.MessageDateTime.Value = now6;
								fOMS_MESSAGE_TYPE_ZP2.FomsMessagePack = fOMS_MESSAGE_PACK7;
								fOMS_MESSAGE_TYPE_ZP2.PeriodBegin.Value = obj.Value;
								fOMS_MESSAGE_TYPE_ZP2.PeriodEnd.Value = obj2.Value;
								fOMS_MESSAGE_PACK7.FomsMessages.Add(fOMS_MESSAGE_TYPE_ZP2);
								fOMS_MESSAGE_PACK7.Save();
								COMPANY_SETTINGS companySetting7 = ((CacheBase<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0];
								NPP_FOMS_EXTENSIONS.CompleteMessages(fOMS_MESSAGE_PACK7, companySetting7);
								break;
							}
							throw new Exception("Не заполнены  поля 'Диапазон дат сообщений о смерти.'");
						}
					case "FOMS_HL7_ZP6_Process":
						{
							// Period, Identifier and Year each default to 0 when missing or not an
							// int. Identifier is stored as the message's RequestMask.
							object value2 = process.GetParameter("Period");
							int num7 = 0;
							if (value2 is int)
							{
								num7 = (int)value2;
							}
							value2 = process.GetParameter("Identifier");
							int num9 = 0;
							if (value2 is int)
							{
								num9 = (int)value2;
							}
							value2 = process.GetParameter("Year");
							int num10 = 0;
							if (value2 is int)
							{
								num10 = (int)value2;
							}
							FOMS_MESSAGE_PACK fOMS_MESSAGE_PACK9 = (FOMS_MESSAGE_PACK)EntityFactory.Create("IES.FOMS_MESSAGE_PACK", true);
							DateTime now7 = DateTime.Now;
							fOMS_MESSAGE_PACK9.MessageDateTime.Value = now7;
							FOMS_MESSAGE_TYPE_ZP fOMS_MESSAGE_TYPE_ZP4 = (FOMS_MESSAGE_TYPE_ZP)fOMS_MESSAGE_PACK9.Session.CreateEntity(MessageTypeZp, true);
							fOMS_MESSAGE_TYPE_ZP4.MessageType.Value = 10;
							fOMS_MESSAGE_TYPE_ZP4.MessageDate.Value = now7.Date;
							fOMS_MESSAGE_TYPE_ZP4.MessageDateTime.Value = now7;
							fOMS_MESSAGE_TYPE_ZP4.FomsMessagePack = fOMS_MESSAGE_PACK9;
							fOMS_MESSAGE_TYPE_ZP4.Period.Value = num7;
							fOMS_MESSAGE_TYPE_ZP4.RequestMask.Value = num9;
							fOMS_MESSAGE_TYPE_ZP4.Year.Value = num10;
							fOMS_MESSAGE_PACK9.FomsMessages.Add(fOMS_MESSAGE_TYPE_ZP4);
							fOMS_MESSAGE_PACK9.Save();
							COMPANY_SETTINGS companySetting8 = ((CacheBase<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0];
							NPP_FOMS_EXTENSIONS.CompleteMessages(fOMS_MESSAGE_PACK9, companySetting8);
							break;
						}
					case "FOMS_HL7_ZP9_Process":
					{
						FOMS_MESSAGE_PACK fOMS_MESSAGE_PACK8 = null;
						// A pack passed in as FOMS_HL7_ZP9_FMP is extended instead of a new one
						// being created, so several calls can collect type 11 messages into one
						// pack.
						if (process.GetParameter("FOMS_HL7_ZP9_FMP") != null)
						{
							fOMS_MESSAGE_PACK8 = (FOMS_MESSAGE_PACK)process.GetParameter("FOMS_HL7_ZP9_FMP");
						}
						// IsLast defaults to true, meaning the pack is completed in this call.
						object propertyValue = process.GetParameter("IsLast");
						bool flag3 = true;
						if (propertyValue is bool)
						{
							flag3 = (bool)propertyValue;
						}
						QueryResult historySchetZaps = QueryFactory.Open(new EntityQuery("IES.SCHET_ZAP", (PathSegment)(GEst.Expression.Lexem)process.GetParameter("FOMS_HL7_InsuranceAffilationHistory_Lexem")));
						// With no matching history rows nothing is added or saved. A pack passed
						// in is still returned or completed below, and a missing one stays null.
						if (historySchetZaps.Count > 0)
						{
							if (fOMS_MESSAGE_PACK8 == null)
							{
								fOMS_MESSAGE_PACK8 = (FOMS_MESSAGE_PACK)EntityFactory.Create("IES.FOMS_MESSAGE_PACK", true);
							}
							DateTime now8 = DateTime.Now;
							fOMS_MESSAGE_PACK8.MessageDateTime.Value = now8;
							foreach (SCHET_ZAP item6 in historySchetZaps)
							{
								FOMS_MESSAGE_TYPE_ZP fOMS_MESSAGE_TYPE_ZP7 = (FOMS_MESSAGE_TYPE_ZP)fOMS_MESSAGE_PACK8.Session.CreateEntity(MessageTypeZp, true);
								fOMS_MESSAGE_TYPE_ZP7.FomsMessagePack = fOMS_MESSAGE_PACK8;
								fOMS_MESSAGE_TYPE_ZP7.SchetZap = item6;
								fOMS_MESSAGE_TYPE_ZP7.MessageType.Value = 11;
								fOMS_MESSAGE_TYPE_ZP7.MessageDate.Value = now8.Date;
								fOMS_MESSAGE_TYPE_ZP7.MessageDateTime.Value = now8;
								fOMS_MESSAGE_TYPE_ZP7.FomsMessagePack = fOMS_MESSAGE_PACK8;
								fOMS_MESSAGE_PACK8.FomsMessages.Add(fOMS_MESSAGE_TYPE_ZP7);
							}
							fOMS_MESSAGE_PACK8.Save();
						}
						// Not the last call: the pack, possibly null, is handed back through the
						// output without being completed, so it can be passed in again as
						// FOMS_HL7_ZP9_FMP.
						if (!flag3)
						{
							processOutput.AddResult(process, fOMS_MESSAGE_PACK8);
							break;
						}
						if (fOMS_MESSAGE_PACK8 != null)
						{
							COMPANY_SETTINGS companySetting9 = ((CacheBase<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0];
							NPP_FOMS_EXTENSIONS.CompleteMessages(fOMS_MESSAGE_PACK8, companySetting9);
						}
						break;
					}
					case "FOMS_HL7_ZPR_Process":
						{
							// Two separate packs are produced, each with one type 12 message: the
							// first with category MED, the second with PHN. Both share one
							// timestamp, and each is completed right after it is saved.
							COMPANY_SETTINGS companySetting10 = ((CacheBase<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0];
							DateTime now9 = DateTime.Now;
							FOMS_MESSAGE_PACK fOMS_MESSAGE_PACK10 = null;
							fOMS_MESSAGE_PACK10 = (FOMS_MESSAGE_PACK)EntityFactory.Create("IES.FOMS_MESSAGE_PACK", true);
							fOMS_MESSAGE_PACK10.MessageDateTime.Value = now9;
							FOMS_MESSAGE_TYPE_ZP fOMS_MESSAGE_TYPE_ZP8 = (FOMS_MESSAGE_TYPE_ZP)fOMS_MESSAGE_PACK10.Session.CreateEntity(MessageTypeZp, true);
							fOMS_MESSAGE_TYPE_ZP8.FomsMessagePack = fOMS_MESSAGE_PACK10;
							fOMS_MESSAGE_TYPE_ZP8.MessageType.Value = 12;
							fOMS_MESSAGE_TYPE_ZP8.MessageDate.Value = now9.Date;
							fOMS_MESSAGE_TYPE_ZP8.MessageDateTime.Value = now9;
							fOMS_MESSAGE_TYPE_ZP8.FomsMessagePack = fOMS_MESSAGE_PACK10;
							fOMS_MESSAGE_TYPE_ZP8.RequestCategory.Value = "MED";
							fOMS_MESSAGE_PACK10.FomsMessages.Add(fOMS_MESSAGE_TYPE_ZP8);
							fOMS_MESSAGE_PACK10.Save();
							NPP_FOMS_EXTENSIONS.CompleteMessages(fOMS_MESSAGE_PACK10, companySetting10);
							// The variable is reused for a new pack, so the MED pack is no longer
							// referenced after this point.
							fOMS_MESSAGE_PACK10 = (FOMS_MESSAGE_PACK)EntityFactory.Create("IES.FOMS_MESSAGE_PACK", true);
							fOMS_MESSAGE_PACK10.MessageDateTime.Value = now9;
							FOMS_MESSAGE_TYPE_ZP fOMS_MESSAGE_TYPE_ZP9 = (FOMS_MESSAGE_TYPE_ZP)fOMS_MESSAGE_PACK10.Session.CreateEntity(MessageTypeZp, true);
							fOMS_MESSAGE_TYPE_ZP9.FomsMessagePack = fOMS_MESSAGE_PACK10;
							fOMS_MESSAGE_TYPE_ZP9.MessageType.Value = 12;
							fOMS_MESSAGE_TYPE_ZP9.MessageDate.Value = now9.Date;
							fOMS_MESSAGE_TYPE_ZP9.MessageDateTime.Value = now9;
							fOMS_MESSAGE_TYPE_ZP9.FomsMessagePack = fOMS_MESSAGE_PACK10;
							fOMS_MESSAGE_TYPE_ZP9.RequestCategory.Value = "PHN";
							fOMS_MESSAGE_PACK10.FomsMessages.Add(fOMS_MESSAGE_TYPE_ZP9);
							fOMS_MESSAGE_PACK10.Save();
							NPP_FOMS_EXTENSIONS.CompleteMessages(fOMS_MESSAGE_PACK10, companySetting10);
							// After both packs a LOG_ROW_DATA_BUS row records the run, unsubmitted
							// and with status 1, tagged with this process code.
							LOG_ROW_DATA_BUS lOG_ROW_DATA_BUS = (LOG_ROW_DATA_BUS)EntityFactory.Create("IES.LOG_ROW_DATA_BUS", true);
							lOG_ROW_DATA_BUS.IsSubmitted.Value = false;
							lOG_ROW_DATA_BUS.Status.Value = 1;
							lOG_ROW_DATA_BUS.LogDate.Value = DateTime.Today;
							lOG_ROW_DATA_BUS.LogDateTime.Value = DateTime.Now;
							lOG_ROW_DATA_BUS.ProcessCode.Value = "FOMS_HL7_ZPR_Process";
							lOG_ROW_DATA_BUS.Save();
							break;
						}
					case "FOMS_HL7_ZWI_Process":
					{
						// The target is cast without a check, so a non-PFR_PACK target throws and
						// is only logged.
						PFR_PACK pFR_PACK = (PFR_PACK)process.Target;
						DateTime now10 = DateTime.Now;
						Hashtable hashtable = new Hashtable();
						hashtable.Add("pfrID", pFR_PACK.Identifier);
						hashtable.Add("today", now10);
						// sp_CreateZWIMessages runs through ProcessCompleter with the PFR pack ID
						// and the shared timestamp. Kvartal, Year and Operation are reloaded
						// afterwards, so the values used below are read from storage.
						ProcessCompleter.Run(Database.Current.CreateStoredProcedureProcess("sp_CreateZWIMessages", hashtable));
						COMPANY_SETTINGS companySetting11 = ((CacheBase<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0];
						pFR_PACK.ReloadFields.Add(PFR_PACK.siaKvartal);
						pFR_PACK.ReloadFields.Add(PFR_PACK.siaYear);
						pFR_PACK.ReloadFields.Add(PFR_PACK.sipOperation);
						pFR_PACK.Reload();
						int num8 = 0;
						// Kvartal 1 to 4 maps to Period 21 to 24, for example quarter 3 becomes
						// 23. Any other value leaves Period at 0.
						switch (Convert.ToInt32(pFR_PACK.Kvartal.Value))
						{
							case 1:
								num8 = 21;
								break;
							case 2:
								num8 = 22;
								break;
							case 3:
								num8 = 23;
								break;
							case 4:
								num8 = 24;
								break;
						}
						FOMS_MESSAGE_PACK fOMS_MESSAGE_PACK11 = (FOMS_MESSAGE_PACK)EntityFactory.Create("IES.FOMS_MESSAGE_PACK", true);
						fOMS_MESSAGE_PACK11.MessageDateTime.Value = now10;
						// Linking the pack to the PFR pack's operation puts it in the set that the
						// completion loop and the wait loop below look at.
						fOMS_MESSAGE_PACK11.Operation = pFR_PACK.Operation;
						FOMS_MESSAGE_TYPE_ZWI fOMS_MESSAGE_TYPE_ZWI = (FOMS_MESSAGE_TYPE_ZWI)fOMS_MESSAGE_PACK11.Session.CreateEntity(MessageTypeZwi, true);
						fOMS_MESSAGE_TYPE_ZWI.FomsMessagePack = fOMS_MESSAGE_PACK11;
						fOMS_MESSAGE_TYPE_ZWI.MessageType.Value = 14;
						fOMS_MESSAGE_TYPE_ZWI.MessageDate.Value = now10.Date;
						fOMS_MESSAGE_TYPE_ZWI.MessageDateTime.Value = now10;
						fOMS_MESSAGE_TYPE_ZWI.MessageReason.Value = "П26";
						fOMS_MESSAGE_TYPE_ZWI.Period.Value = num8;
						// Year is parsed from its string form, so an empty or non-numeric year
						// throws and aborts the branch before the first message is saved.
						fOMS_MESSAGE_TYPE_ZWI.Year.Value = Convert.ToInt32(pFR_PACK.Year.ToString());
						fOMS_MESSAGE_TYPE_ZWI.PfrPack = pFR_PACK;
						fOMS_MESSAGE_PACK11.FomsMessages.Add(fOMS_MESSAGE_TYPE_ZWI);
						fOMS_MESSAGE_PACK11.Save();
						NPP_FOMS_EXTENSIONS.CompleteMessages(fOMS_MESSAGE_PACK11, companySetting11);
						// After the П26 pack, every pack already linked to the same operation, the
						// new one included, is passed to CompleteMessages again.
						EntityQuery operationPacksQuery = new EntityQuery("IES.FOMS_MESSAGE_PACK");
						((ConditionHolder)operationPacksQuery).Condition = new FieldCondition((PathSegment)FOMS_MESSAGE_PACK.sipOperation, (PathSegment)new ConstantValue(pFR_PACK.Operation.Identifier));
						foreach (FOMS_MESSAGE_PACK operationPack in QueryFactory.Open(operationPacksQuery))
						{
							NPP_FOMS_EXTENSIONS.CompleteMessages(operationPack, companySetting11);
						}
						// Waits until every pack of the operation meets the MessagePackUprak2File
						// condition, checking every five seconds without a limit. ReadUncommitted
						// lets the count see rows that other sessions have not committed yet.
						bool flag4 = false;
						while (!flag4)
						{
							QueryRequest operationQuery = new QueryRequest();
							operationQuery.EntityName = "IES.OPERATION";
							((ConditionHolder)operationQuery).IsolationLevel = IsolationLevel.ReadUncommitted;
							QueryRequest allPacksQuery = new QueryRequest();
							allPacksQuery.EntityName = "IES.FOMS_MESSAGE_PACK";
							((ConditionHolder)allPacksQuery).IsolationLevel = IsolationLevel.ReadUncommitted;
							allPacksQuery.Select = new CountAggregate();
							// Both count subqueries compare each pack's operation ID with
							// OPERATION.siaOperationID at Level 1. The outer query is limited to
							// the PFR pack's operation, so each count is taken for that operation.
							GEst.Expression.Path path = new GEst.Expression.Path(new PathSegment[] { FOMS_MESSAGE_PACK.sipOperation, OPERATION.siaOperationID });
							GEst.Expression.Path path2 = new GEst.Expression.Path((FieldReference)OPERATION.siaOperationID);
							path2.Level = 1;
							((ConditionHolder)allPacksQuery).Condition = new FieldCondition((PathSegment)path, (PathSegment)path2);
							QueryRequest answeredPacksQuery = new QueryRequest();
							answeredPacksQuery.EntityName = "IES.FOMS_MESSAGE_PACK";
							((ConditionHolder)answeredPacksQuery).IsolationLevel = IsolationLevel.ReadUncommitted;
							answeredPacksQuery.Select = new CountAggregate();
							ConditionGroup answeredConditions = new ConditionGroup();
							GEst.Expression.Path path3 = new GEst.Expression.Path(new PathSegment[] { FOMS_MESSAGE_PACK.sipOperation, OPERATION.siaOperationID });
							GEst.Expression.Path path4 = new GEst.Expression.Path((FieldReference)OPERATION.siaOperationID);
							path4.Level = 1;
							answeredConditions.Add(new FieldCondition((PathSegment)path3, (PathSegment)path4));
							// The answered count adds a condition on silMessagePackUprak2File
							// against null, with the same third argument as the test in
							// HasAnswerFile.
							answeredConditions.Add(new FieldCondition((PathSegment)FOMS_MESSAGE_PACK.silMessagePackUprak2File, (PathSegment)new ConstantValue((ConstantValue)null), true));
							((ConditionHolder)answeredPacksQuery).Condition = answeredConditions;
							((ConditionHolder)operationQuery).Condition = new FieldCondition((PathSegment)OPERATION.siaOperationID, (PathSegment)new ConstantValue(pFR_PACK.Operation.Identifier));
							// The two counts are selected as the outer row's two columns: column 0
							// holds all packs of the operation and column 1 holds the answered
							// ones. The loop ends when they are equal, for example 4 and 4, and
							// sleeps while they differ, for example 4 and 3.
							operationQuery.Select = new SortOrder(new PathSegment[] { allPacksQuery, answeredPacksQuery });
							DataRecordsSet dataRecordsSet = RequestExecutor.Execute(operationQuery);
							if (!object.Equals(dataRecordsSet.GetValue(0, 0), dataRecordsSet.GetValue(0, 1)))
							{
								Thread.Sleep(5000);
							}
							else
							{
								flag4 = true;
							}
						}
						// Only after all packs of the operation are answered is a second ZWI pack
						// created, with reason П27, the same period, year, operation and timestamp
						// as the first.
						fOMS_MESSAGE_PACK11 = (FOMS_MESSAGE_PACK)EntityFactory.Create("IES.FOMS_MESSAGE_PACK", true);
						fOMS_MESSAGE_PACK11.MessageDateTime.Value = now10;
						fOMS_MESSAGE_PACK11.Operation = pFR_PACK.Operation;
						FOMS_MESSAGE_TYPE_ZWI fOMS_MESSAGE_TYPE_ZWI2 = (FOMS_MESSAGE_TYPE_ZWI)fOMS_MESSAGE_PACK11.Session.CreateEntity(MessageTypeZwi, true);
						fOMS_MESSAGE_TYPE_ZWI2.FomsMessagePack = fOMS_MESSAGE_PACK11;
						fOMS_MESSAGE_TYPE_ZWI2.MessageType.Value = 14;
						fOMS_MESSAGE_TYPE_ZWI2.MessageDate.Value = now10.Date;
						fOMS_MESSAGE_TYPE_ZWI2.MessageDateTime.Value = now10;
						fOMS_MESSAGE_TYPE_ZWI2.MessageReason.Value = "П27";
						fOMS_MESSAGE_TYPE_ZWI2.Period.Value = num8;
						fOMS_MESSAGE_TYPE_ZWI2.Year.Value = Convert.ToInt32(pFR_PACK.Year.ToString());
						fOMS_MESSAGE_TYPE_ZWI2.PfrPack = pFR_PACK;
						fOMS_MESSAGE_PACK11.FomsMessages.Add(fOMS_MESSAGE_TYPE_ZWI2);
						fOMS_MESSAGE_PACK11.Save();
						NPP_FOMS_EXTENSIONS.CompleteMessages(fOMS_MESSAGE_PACK11, companySetting11);
						break;
					}
					case "FOMS_HL7_A03_Process":
					{
						// The target must be a ZAGS_PACK. Only its ZAGS_DEAD_INFO rows with status
						// 1 are turned into messages, and an empty result creates no pack.
						ZAGS_PACK zAGS_PACK = (ZAGS_PACK)process.Target;
						EntityQuery val15 = new EntityQuery("IES.ZAGS_DEAD_INFO");
						ConditionGroup deadInfoConditions = new ConditionGroup();
						deadInfoConditions.Add(new FieldCondition((PathSegment)new GEst.Expression.Path(new PathSegment[] { ZAGS_DEAD_INFO.sipZagsPack, ZAGS_PACK.siaZagsPackID }), (PathSegment)new ConstantValue(zAGS_PACK.Identifier)));
						deadInfoConditions.Add(new FieldCondition((PathSegment)new GEst.Expression.Path((FieldReference)ZAGS_DEAD_INFO.sichStatus), (PathSegment)new ConstantValue(1)));
						((ConditionHolder)val15).Condition = deadInfoConditions;
						QueryResult dataRecordsSet3 = QueryFactory.Open(val15);
						if (dataRecordsSet3.Count <= 0)
						{
							break;
						}
						FOMS_MESSAGE_PACK fOMS_MESSAGE_PACK13 = (FOMS_MESSAGE_PACK)EntityFactory.Create("IES.FOMS_MESSAGE_PACK", true);
						DateTime now13 = DateTime.Now;
						fOMS_MESSAGE_PACK13.MessageDateTime.Value = now13;
						foreach (ZAGS_DEAD_INFO item7 in dataRecordsSet3)
						{
							FOMS_MESSAGE_TYPE_A val16 = (FOMS_MESSAGE_TYPE_A)fOMS_MESSAGE_PACK13.Session.CreateEntity(MessageTypeA, true);
							val16.FomsMessagePack = fOMS_MESSAGE_PACK13;
							val16.ZagsDeadInfo = item7;
							// Each death record becomes a type 1 A-message, which the generation
							// branch builds as an ADT A03 entry.
							val16.MessageType.Value = 1;
							val16.MessageDate.Value = now13.Date;
							val16.MessageDateTime.Value = now13;
							fOMS_MESSAGE_PACK13.FomsMessages.Add(val16);
						}
						fOMS_MESSAGE_PACK13.Save();
						COMPANY_SETTINGS companySetting13 = ((CacheBase<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0];
						NPP_FOMS_EXTENSIONS.CompleteMessages(fOMS_MESSAGE_PACK13, companySetting13);
						break;
					}
					case "FOMS_HL7_A08_Process":
					{
						// SubType is unboxed straight to the enum, so a missing parameter throws
						// before any branch is chosen.
						FOMS_HL7_A08_Process.SubTypes subTypes = (FOMS_HL7_A08_Process.SubTypes)process.GetParameter("SubType");
						// A ZP message target with subtype AA or AS selects policies from that
						// message's death answers. Any other subtype on such a target matches
						// neither branch below and produces nothing.
						if (process.Target is FOMS_MESSAGE_TYPE_ZP && (subTypes == FOMS_HL7_A08_Process.SubTypes.AA || subTypes == FOMS_HL7_A08_Process.SubTypes.AS))
						{
							FOMS_MESSAGE_TYPE_ZP fOMS_MESSAGE_TYPE_ZP10 = (FOMS_MESSAGE_TYPE_ZP)process.Target;
							EntityQuery val17 = new EntityQuery("IES.INSURED_POLICY");
							// Policies are kept only when their insured has a DEATH_INFO, reached
							// through the LinkPath, tied to this ZP message. A second condition
							// requires the policy's DateStop to equal the insured's DateDeath.
							FrzlMessageQuery deathInfoQuery = new FrzlMessageQuery();
							deathInfoQuery.LinkPath = new GEst.Expression.Path(new PathSegment[] { INSURED_POLICY.sipInsured, INSURED.sicDeathInfos });
							deathInfoQuery.EntityName = "IES.DEATH_INFO";
							ConditionGroup deathInfoConditions = new ConditionGroup();
							deathInfoConditions.Add(new FieldCondition((PathSegment)new GEst.Expression.Path(new PathSegment[] { DEATH_INFO.sipFomsMessageTypeZp, FOMS_MESSAGE.siaFomsMessageID }), (PathSegment)new ConstantValue(fOMS_MESSAGE_TYPE_ZP10.Identifier)));
							((ConditionHolder)deathInfoQuery).Condition = deathInfoConditions;
							ConditionGroup policyConditions = new ConditionGroup();
							policyConditions.Add(deathInfoQuery);
							policyConditions.Add(new FieldCondition((PathSegment)new GEst.Expression.Path((FieldReference)INSURED_POLICY.siaDateStop), (PathSegment)new GEst.Expression.Path(new PathSegment[] { INSURED_POLICY.sipInsured, INSURED.siaDateDeath })));
							((ConditionHolder)val17).Condition = policyConditions;
							QueryResult dataRecordsSet5 = QueryFactory.Open(val17);
							if (dataRecordsSet5.Count <= 0)
							{
								break;
							}
							FOMS_MESSAGE_PACK fOMS_MESSAGE_PACK15 = (FOMS_MESSAGE_PACK)EntityFactory.Create("IES.FOMS_MESSAGE_PACK", true);
							DateTime now15 = DateTime.Now;
							fOMS_MESSAGE_PACK15.MessageDateTime.Value = now15;
							foreach (INSURED_POLICY item8 in dataRecordsSet5)
							{
								FOMS_MESSAGE_TYPE_A val18 = (FOMS_MESSAGE_TYPE_A)fOMS_MESSAGE_PACK15.Session.CreateEntity(MessageTypeA, true);
								val18.FomsMessagePack = fOMS_MESSAGE_PACK15;
								val18.InsuredPolicy = item8;
								val18.MessageType.Value = 0;
								val18.MessageDate.Value = now15.Date;
								val18.MessageDateTime.Value = now15;
								// Each policy becomes a type 0 A-message whose SubType is the
								// enum's name, AA or AS.
								val18.SubType.Value = subTypes.ToString();
								fOMS_MESSAGE_PACK15.FomsMessages.Add(val18);
							}
							fOMS_MESSAGE_PACK15.Save();
							COMPANY_SETTINGS companySetting15 = ((CacheBase<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0];
							NPP_FOMS_EXTENSIONS.CompleteMessages(fOMS_MESSAGE_PACK15, companySetting15);
							break;
						}
						// A ZAGS pack target is handled only with subtype AA. Policies are chosen
						// through the insured's ZAGS death record in that pack with status 1,
						// again only where DateStop equals DateDeath.
						if (process.Target is ZAGS_PACK && subTypes == FOMS_HL7_A08_Process.SubTypes.AA)
						{
							ZAGS_PACK zAGS_PACK2 = (ZAGS_PACK)process.Target;
							EntityQuery val19 = new EntityQuery("IES.INSURED_POLICY");
							ConditionGroup zagsConditions = new ConditionGroup();
							zagsConditions.Add(new FieldCondition((PathSegment)new GEst.Expression.Path(new PathSegment[] { INSURED_POLICY.sipInsured, INSURED.silZagsDeadInfo, ZAGS_DEAD_INFO.sipZagsPack, ZAGS_PACK.siaZagsPackID }), (PathSegment)new ConstantValue(zAGS_PACK2.Identifier)));
							zagsConditions.Add(new FieldCondition((PathSegment)new GEst.Expression.Path(new PathSegment[] { INSURED_POLICY.sipInsured, INSURED.silZagsDeadInfo, ZAGS_DEAD_INFO.sichStatus }), (PathSegment)new ConstantValue(1)));
							zagsConditions.Add(new FieldCondition((PathSegment)new GEst.Expression.Path((FieldReference)INSURED_POLICY.siaDateStop), (PathSegment)new GEst.Expression.Path(new PathSegment[] { INSURED_POLICY.sipInsured, INSURED.siaDateDeath })));
							((ConditionHolder)val19).Condition = zagsConditions;
							QueryResult dataRecordsSet7 = QueryFactory.Open(val19);
							if (dataRecordsSet7.Count > 0)
							{
								FOMS_MESSAGE_PACK fOMS_MESSAGE_PACK17 = (FOMS_MESSAGE_PACK)EntityFactory.Create("IES.FOMS_MESSAGE_PACK", true);
								DateTime now17 = DateTime.Now;
								fOMS_MESSAGE_PACK17.MessageDateTime.Value = now17;
								foreach (INSURED_POLICY item9 in dataRecordsSet7)
								{
									FOMS_MESSAGE_TYPE_A val18 = (FOMS_MESSAGE_TYPE_A)fOMS_MESSAGE_PACK17.Session.CreateEntity(MessageTypeA, true);
									val18.FomsMessagePack = fOMS_MESSAGE_PACK17;
									val18.InsuredPolicy = item9;
									val18.MessageType.Value = 0;
									val18.MessageDate.Value = now17.Date;
									val18.MessageDateTime.Value = now17;
									val18.SubType.Value = subTypes.ToString();
									fOMS_MESSAGE_PACK17.FomsMessages.Add(val18);
								}
								fOMS_MESSAGE_PACK17.Save();
								COMPANY_SETTINGS companySetting16 = ((CacheBase<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0];
								NPP_FOMS_EXTENSIONS.CompleteMessages(fOMS_MESSAGE_PACK17, companySetting16);
							}
						}
						else if (process.Target is QueryResult)
						{
							// A QueryResult target is read as POLICY_TASK rows. Each task yields
							// one type 0 message for its policy, with the task code as SubType.
							QueryResult dataRecordsSet8 = (QueryResult)process.Target;
							if (dataRecordsSet8.Count > 0)
							{
								FOMS_MESSAGE_PACK fOMS_MESSAGE_PACK16 = (FOMS_MESSAGE_PACK)EntityFactory.Create("IES.FOMS_MESSAGE_PACK", true);
								DateTime now16 = DateTime.Now;
								fOMS_MESSAGE_PACK16.MessageDateTime.Value = now16;
								// The pack, the tasks' new SendDate and the tasks' FomsMessage
								// links are passed as targets of a silent BLANK_PROCESS run. This
								// branch calls no Save on the pack itself, unlike the others.
								Process blankProcess = new Process("BLANK_PROCESS");
								blankProcess.IsSilent = true;
								DateTime sendDate = DateTime.Now;
								foreach (POLICY_TASK item10 in dataRecordsSet8)
								{
									FOMS_MESSAGE_TYPE_A val18 = (FOMS_MESSAGE_TYPE_A)fOMS_MESSAGE_PACK16.Session.CreateEntity(MessageTypeA, true);
									val18.FomsMessagePack = fOMS_MESSAGE_PACK16;
									val18.InsuredPolicy = item10.InsuredPolicy;
									val18.MessageType.Value = 0;
									val18.MessageDate.Value = now16.Date;
									val18.MessageDateTime.Value = now16;
									val18.SubType.Value = item10.Task.Code.ToString();
									fOMS_MESSAGE_PACK16.FomsMessages.Add(val18);
									// All tasks in one run share a single SendDate, read once
									// before the loop.
									item10.SendDate.Value = sendDate;
									item10.FomsMessage = val18;
									blankProcess.AddTarget(item10);
								}
								blankProcess.AddTarget(fOMS_MESSAGE_PACK16);
								ProcessCompleter.Run(blankProcess);
								COMPANY_SETTINGS companySetting14 = ((CacheBase<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0];
								NPP_FOMS_EXTENSIONS.CompleteMessages(fOMS_MESSAGE_PACK16, companySetting14);
							}
						}
						break;
					}
				}
			}
			catch (Exception ex3)
			{
				// Logs the full exception text under the process code. The method then returns
				// normally, so callers such as the ZP1 wait loops never see the failure.
				Logers.Trace(string.Concat("FOMS_HL7: Ошибка генерации пакета ", ex3.ToString()), process.ProcessCode, LogLevel.Error);
			}
		}

		/// <summary>
		/// Builds one query path rooted at the pack's FomsMessages collection, optionally narrowed
		/// to a message subtype, then followed by the given segments. For example, (query,
		/// MessageTypeZp, A, B) yields FomsMessages, IES.FOMS_MESSAGE_TYPE_ZP, A, B, and a null
		/// subtype yields FomsMessages, A, B.
		/// </summary>
		private static void AddMessagePath(EntityQuery query, string messageEntity, params PathSegment[] segments)
		{
			List<PathSegment> path = new List<PathSegment>();
			path.Add(FOMS_MESSAGE_PACK.sicFomsMessages);
			if (messageEntity != null)
			{
				path.Add(new EntityPathSegment(messageEntity));
			}
			path.AddRange(segments);
			query.Paths.Add(new GEst.Expression.Path(path.ToArray()));
		}

		/// <summary>
		/// Looks the pack up again by its stored FomsMessagePackID, together with a condition on
		/// silMessagePackUprak2File against null with the third argument set to true. The pack
		/// counts as answered only when exactly one row matches. The pack must already be saved, or
		/// its ID has no value.
		/// </summary>
		private static bool HasAnswerFile(FOMS_MESSAGE_PACK pack)
		{
			EntityQuery query = new EntityQuery("IES.FOMS_MESSAGE_PACK");
			ConditionGroup conditions = new ConditionGroup();
			conditions.Add(new FieldCondition((PathSegment)FOMS_MESSAGE_PACK.siaFomsMessagePackID, (PathSegment)new ConstantValue(Convert.ToInt32(pack.FomsMessagePackID.Value))));
			conditions.Add(new FieldCondition((PathSegment)FOMS_MESSAGE_PACK.silMessagePackUprak2File, (PathSegment)new ConstantValue((ConstantValue)null), true));
			((ConditionHolder)query).Condition = conditions;
			return QueryFactory.Open(query).Count == 1;
		}
    }
}
