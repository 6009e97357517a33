/*
 * Holds company settings records keyed by a lower-cased company ID string, and keeps the most
 * recently constructed instance in CurrentHolder. The overridden rule builder adds property paths
 * that start at COMPANY_SETTINGS and reach the SMO and TFOMS codes, stop-list settings, dictionary
 * services, service links, integration queues with their redirects, responses and signatures, and
 * delete options. GetCSByRoutingKey scans the loaded records and matches a routing key against the
 * SMO code or the TFOMS code, depending on the company type. The first record's SankBy value
 * chooses which date path is evaluated for a medical request item. The nested Prices class reads
 * MIN_CBRF rows and splits them into two dated lists by type code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RaldaVia.Common;

namespace IXRARIX.Entities
{
	public partial class CompanySettingsHolder : __nf2eb23dab63190583a8781c5.__n021b42dab669f20e1df7af87<string, COMPANY_SETTINGS>
    {
      /// <summary>
      /// Yields null while _prices is null; otherwise it returns whatever the call on _prices
      /// produces.
      /// </summary>
      public Prices PricesStorage
      {
        get
        {
          return _prices?.__n79220a93b22df9faacd88d18();
        }
      }
      /// <summary>
      /// Every construction overwrites CurrentHolder, so after several holders are built only the
      /// last one is reachable through it.
      /// </summary>
      public CompanySettingsHolder()
			{
				// Passes an empty string to the base member before any field is set, so the values
				// assigned below are not overwritten by that call.
				base.__n886a48da48b8d7852229e6b3("");
				// This string names the storage for the records the holder serves, and it must
				// match the entity's storage name.
				cad94c8875b34bdabbc852b68162cbdb = "IES.COMPANY_SETTINGS";
				__na837ac357140503680eecb6b = __n5d832955b652a64ab556a0c6.__n730b5f2b24f939f84918409f.e301b2935e0542b0af7b3d584d62a17b().__n0e56d5fa372459d49f8ac8d0();
				CurrentHolder = this;
			}
			/// <summary>
			/// Runs the base step first and then drops _prices, so PricesStorage returns null until
			/// _prices is assigned again.
			/// </summary>
			protected override void __ndb82435df3e6fc907e849234()
			{
				base.__ndb82435df3e6fc907e849234();
				// Setting _prices to null here means stale price data is not served after the base
				// step has run.
				_prices = null;
			}
			protected override f60c2ea821cc4f31b9a7ae420c4d4319.d32e368a39864502a81969a347c654a7
      __n6d8c7259b48313b8787c9046()
			{
				// Starts from the rule the base class builds, and every addition below extends
				// that same object, which is then returned.
				f60c2ea821cc4f31b9a7ae420c4d4319.d32e368a39864502a81969a347c654a7 stringRule = base.__n6d8c7259b48313b8787c9046();
				stringRule.__nd6c2e8b53a42c7884e7aca05((__n47867541f67eb45966a6c5dc.bf801e0faf0744479c89a9c5c70dcaa4) __n47867541f67eb45966a6c5dc.bf801e0faf0744479c89a9c5c70dcaa4.fb8abf07e44e4829b6eb9d00a5a788d5);
				stringRule.d52a40afe1314b278bd7c819f11fc72b(new c6dfd6d2ff2f46a4878c74f305bda0d5.__na3e631abb5dc125053188bd6(new __n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18[2]
				{
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) COMPANY_SETTINGS.sipCompany,
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) __n47867541f67eb45966a6c5dc.bf801e0faf0744479c89a9c5c70dcaa4.fb8abf07e44e4829b6eb9d00a5a788d5
				}));
				// Reaches the SMO code through Company and then Smo, the same field that
				// GetCSByRoutingKey compares for type 0 companies.
				stringRule.d52a40afe1314b278bd7c819f11fc72b(new c6dfd6d2ff2f46a4878c74f305bda0d5.__na3e631abb5dc125053188bd6(new __n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18[3]
				{
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) COMPANY_SETTINGS.sipCompany,
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) COMPANY.sipSmo,
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) F002_SMO.siaSMOCOD
				}));
				// Same route as the path above, ending at the SMO's TF_OKATO instead of its code.
				stringRule.d52a40afe1314b278bd7c819f11fc72b(new c6dfd6d2ff2f46a4878c74f305bda0d5.__na3e631abb5dc125053188bd6(new __n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18[3]
				{
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) COMPANY_SETTINGS.sipCompany,
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) COMPANY.sipSmo,
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) F002_SMO.siaTF_OKATO
				}));
				// Reaches the TFOMS OKATO through Company and then Tfoms. The TFOMS route used in
				// GetCSByRoutingKey reads TF_KOD, which this path does not add.
				stringRule.d52a40afe1314b278bd7c819f11fc72b(new c6dfd6d2ff2f46a4878c74f305bda0d5.__na3e631abb5dc125053188bd6(new __n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18[3]
				{
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) COMPANY_SETTINGS.sipCompany,
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) COMPANY.sipTfoms,
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) F001_TFOMS.siaTF_OKATO
				}));
				stringRule.d52a40afe1314b278bd7c819f11fc72b(new c6dfd6d2ff2f46a4878c74f305bda0d5.__na3e631abb5dc125053188bd6(new __n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18[2]
				{
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) COMPANY_SETTINGS.sicCompanyStopListSettings,
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) __n47867541f67eb45966a6c5dc.bf801e0faf0744479c89a9c5c70dcaa4.fb8abf07e44e4829b6eb9d00a5a788d5
				}));
				stringRule.d52a40afe1314b278bd7c819f11fc72b(new c6dfd6d2ff2f46a4878c74f305bda0d5.__na3e631abb5dc125053188bd6(new __n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18[2]
				{
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) COMPANY_SETTINGS.sicCompanyDictionaryServices,
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) __n47867541f67eb45966a6c5dc.bf801e0faf0744479c89a9c5c70dcaa4.fb8abf07e44e4829b6eb9d00a5a788d5
				}));
				stringRule.d52a40afe1314b278bd7c819f11fc72b(new c6dfd6d2ff2f46a4878c74f305bda0d5.__na3e631abb5dc125053188bd6(new __n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18[2]
				{
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) COMPANY_SETTINGS.sicServiceLinks,
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) __n47867541f67eb45966a6c5dc.bf801e0faf0744479c89a9c5c70dcaa4.fb8abf07e44e4829b6eb9d00a5a788d5
				}));
				stringRule.d52a40afe1314b278bd7c819f11fc72b(new c6dfd6d2ff2f46a4878c74f305bda0d5.__na3e631abb5dc125053188bd6(new __n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18[2]
				{
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) COMPANY_SETTINGS.sicIntegrationQueues,
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) __n47867541f67eb45966a6c5dc.bf801e0faf0744479c89a9c5c70dcaa4.fb8abf07e44e4829b6eb9d00a5a788d5
				}));
				// Places an object built from the name "IES.RABBIT_QUEUE" between the queue
				// collection and the trailing value, so this path is tied to rows of that queue
				// kind.
				stringRule.d52a40afe1314b278bd7c819f11fc72b(new c6dfd6d2ff2f46a4878c74f305bda0d5.__na3e631abb5dc125053188bd6(new __n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18[3]
				{
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) COMPANY_SETTINGS.sicIntegrationQueues,
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) new __ne4b509182bf1269033716a3e.__n959b58d709ee9a30ab2ec359("IES.RABBIT_QUEUE"),
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) __n47867541f67eb45966a6c5dc.bf801e0faf0744479c89a9c5c70dcaa4.fb8abf07e44e4829b6eb9d00a5a788d5
				}));
				// Goes one step deeper than the path above, through
				// RABBIT_QUEUE.sicRabbitRedirects, so redirect rows get a path of their own.
				stringRule.d52a40afe1314b278bd7c819f11fc72b(new c6dfd6d2ff2f46a4878c74f305bda0d5.__na3e631abb5dc125053188bd6(new __n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18[4]
				{
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) COMPANY_SETTINGS.sicIntegrationQueues,
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) new __ne4b509182bf1269033716a3e.__n959b58d709ee9a30ab2ec359("IES.RABBIT_QUEUE"),
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) RABBIT_QUEUE.sicRabbitRedirects,
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) __n47867541f67eb45966a6c5dc.bf801e0faf0744479c89a9c5c70dcaa4.fb8abf07e44e4829b6eb9d00a5a788d5
				}));
				// Same shape as the rabbit queue path, but built from "IES.FOLDER_QUEUE".
				stringRule.d52a40afe1314b278bd7c819f11fc72b(new c6dfd6d2ff2f46a4878c74f305bda0d5.__na3e631abb5dc125053188bd6(new __n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18[3]
				{
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) COMPANY_SETTINGS.sicIntegrationQueues,
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) new __ne4b509182bf1269033716a3e.__n959b58d709ee9a30ab2ec359("IES.FOLDER_QUEUE"),
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) __n47867541f67eb45966a6c5dc.bf801e0faf0744479c89a9c5c70dcaa4.fb8abf07e44e4829b6eb9d00a5a788d5
				}));
				// Adds the response collection of each integration queue.
				stringRule.d52a40afe1314b278bd7c819f11fc72b(new c6dfd6d2ff2f46a4878c74f305bda0d5.__na3e631abb5dc125053188bd6(new __n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18[3]
				{
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) COMPANY_SETTINGS.sicIntegrationQueues,
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) INTEGRATION_QUEUE.sicQueueResponses,
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) __n47867541f67eb45966a6c5dc.bf801e0faf0744479c89a9c5c70dcaa4.fb8abf07e44e4829b6eb9d00a5a788d5
				}));
				// Adds two separate paths into queue signatures, one ending at Name and the next
				// ending at ThumbPrint, rather than the whole signature collection.
				stringRule.d52a40afe1314b278bd7c819f11fc72b(new c6dfd6d2ff2f46a4878c74f305bda0d5.__na3e631abb5dc125053188bd6(new __n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18[3]
				{
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) COMPANY_SETTINGS.sicIntegrationQueues,
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) INTEGRATION_QUEUE.sicQueueSignatures,
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) QUEUE_SIGNATURE.siaName
				}));
				stringRule.d52a40afe1314b278bd7c819f11fc72b(new c6dfd6d2ff2f46a4878c74f305bda0d5.__na3e631abb5dc125053188bd6(new __n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18[3]
				{
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) COMPANY_SETTINGS.sicIntegrationQueues,
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) INTEGRATION_QUEUE.sicQueueSignatures,
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) QUEUE_SIGNATURE.siaThumbPrint
				}));
				stringRule.d52a40afe1314b278bd7c819f11fc72b(new c6dfd6d2ff2f46a4878c74f305bda0d5.__na3e631abb5dc125053188bd6(new __n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18[2]
				{
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) COMPANY_SETTINGS.sicDeleteSchetOptions,
					(__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) __n47867541f67eb45966a6c5dc.bf801e0faf0744479c89a9c5c70dcaa4.fb8abf07e44e4829b6eb9d00a5a788d5
				}));
				return stringRule;
			}

			/// <summary>
			/// Builds the key from the company ID: the converted value is turned into a string and
			/// then lower-cased. For example, a value that prints as "AB12" is stored under "ab12",
			/// so two IDs that differ only in letter case map to the same key.
			/// </summary>
			protected override string
      __nd092fb40a019773636fb48c9(COMPANY_SETTINGS ls)
			{
				return ls.Company.CompanyID.__n220bbe8a2a4b27f79af9935d().ToString().ToLower();
			}

			public override List<__n7c282a18c753941a379dfba6.__nf039d1e07dacf9f89e161697>
      c3ec4e0ddda84cd0b1c3519c9b64003e()
			{
				// Keeps every entry the base class returns and appends one more.
				List<__n7c282a18c753941a379dfba6.__nf039d1e07dacf9f89e161697> list = base.c3ec4e0ddda84cd0b1c3519c9b64003e();
				// The name given here must equal the string tested in the process handler, or the
				// refresh entry would never trigger Refresh.
				list.Add(new __n7c282a18c753941a379dfba6.__nf039d1e07dacf9f89e161697("RefreshLpuSettingsHolder", (string) null));
				return list;
			}
      public override void
      __nf3e1c5363648cdf6b382a324(RaldaVia.Common.Process process, ProcessOutput processOutput)
      {
        // Handles only the process added to the list above and passes every other process name to
        // the base handler.
        if(process.Name == "RefreshLpuSettingsHolder")
        {
          Refresh();
          // Returns right after Refresh, so the base handler does not also run for this process.
          return;
        }
        base.__nf3e1c5363648cdf6b382a324(process, processOutput);
      }
      public COMPANY_SETTINGS GetCSByRoutingKey(string key)
      {
        // Checks records in the order they are returned. The first match wins, and null comes back
        // when nothing matches.
        foreach(COMPANY_SETTINGS settingse in __n4f6abb972a81830b24c94075())
        {
          // Only company types 0 and 1 are tested. Records of any other type are skipped.
          switch(settingse.Company.CompanyType.__nfed8449e05da5ad486667c64())
          {
            case 0:
              // For type 0 the SMO code must equal the whole key. A null Smo is skipped instead of
              // being dereferenced.
              if(settingse.Company.Smo != null && settingse.Company.Smo.SMOCOD.a108cee3d9d14edf879ba43697c6ad48() == key)
                return settingse;
              break;
            case 1:
              // For type 1 only the key's first two characters are compared with TF_KOD. For
              // example, key "45001" is compared as "45". The key must then have at least two
              // characters, or Substring throws.
              if(settingse.Company.Tfoms != null && settingse.Company.Tfoms.TF_KOD.a108cee3d9d14edf879ba43697c6ad48() == key.Substring(0, 2))
                return settingse;
              break;
          }
        }
        return null;
      }
      /// <summary>
      /// Returns an expression rather than a value, so callers can evaluate it against a record or
      /// add a prefix path in front of it.
      /// </summary>
      public __n91980d27e6a9334602477da0.f283e98fe1194b1ea79597c3c0fee267 getLexemForMedicalExpertiseItemDate(c6dfd6d2ff2f46a4878c74f305bda0d5.__na3e631abb5dc125053188bd6 prefix = null)
      {
        // Reads only the first record's SankBy, so at least one record must be loaded before this
        // is called.
        COMPANY_SETTINGS companySettings = __n4f6abb972a81830b24c94075()[0];
        // A null prefix is replaced by an empty path, so the returned paths then start directly at
        // the medical request item.
        if(prefix == (c6dfd6d2ff2f46a4878c74f305bda0d5.__na3e631abb5dc125053188bd6) null)
          prefix = new c6dfd6d2ff2f46a4878c74f305bda0d5.__na3e631abb5dc125053188bd6();
        // The default path reads DATE_Z_2 through the item's SchetSluchAccomplished. It is
        // returned for any SankBy value other than 1 or 2.
        c6dfd6d2ff2f46a4878c74f305bda0d5.__na3e631abb5dc125053188bd6 result1 = new c6dfd6d2ff2f46a4878c74f305bda0d5.__na3e631abb5dc125053188bd6(new __n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18[3]
        {
          (__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) prefix,
          (__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
          (__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2
        });
        // When SankBy is 1, the date comes from the parent medical request's Date, and the default
        // path is not used.
        if(companySettings.SankBy.__nfed8449e05da5ad486667c64().Equals(1))
          return (__n91980d27e6a9334602477da0.f283e98fe1194b1ea79597c3c0fee267) new c6dfd6d2ff2f46a4878c74f305bda0d5.__na3e631abb5dc125053188bd6(new __n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18[3]
          {
            (__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) prefix,
            (__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) MEDICAL_REQUEST_ITEM.sipMedicalRequest,
            (__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) MEDICAL_REQUEST.siaDate
          });
        // When SankBy is 2, the parent request's DateActs path is wrapped together with the
        // default path as the second argument of the wrapping object.
        if(companySettings.SankBy.__nfed8449e05da5ad486667c64().Equals(2))
          return (__n91980d27e6a9334602477da0.f283e98fe1194b1ea79597c3c0fee267) new __n376a4f8e54cc4c0c9227bd80.__n231d3ef5d69330d9773b9025((__n91980d27e6a9334602477da0.f283e98fe1194b1ea79597c3c0fee267) new c6dfd6d2ff2f46a4878c74f305bda0d5.__na3e631abb5dc125053188bd6(new __n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18[3]
          {
            (__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) prefix,
            (__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) MEDICAL_REQUEST_ITEM.sipMedicalRequest,
            (__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) MEDICAL_REQUEST.siaDateActs
          }), (__n91980d27e6a9334602477da0.f283e98fe1194b1ea79597c3c0fee267) result1);
        return (__n91980d27e6a9334602477da0.f283e98fe1194b1ea79597c3c0fee267) result1;
      }
      /// <summary>
      /// Evaluates the expression from getLexemForMedicalExpertiseItemDate with no prefix, so the
      /// paths start at the given item.
      /// </summary>
      public DateTime getDateForMedicalExpertiseItem(MEDICAL_REQUEST_ITEM mri)
      {
        // Passes a null Hashtable to the evaluation and casts the converted result to DateTime.
        // The cast fails if the evaluated value is not a date.
        return (DateTime) __n91980d27e6a9334602477da0.f283e98fe1194b1ea79597c3c0fee267.__nfe138cdd8850059fb6d2ab38(getLexemForMedicalExpertiseItemDate().__nc7590d620ec8e257d6e8ed9b(mri, (Hashtable) null));
      }
      public partial class Prices
      {
        /// <summary>
        /// Loads every price row once, at construction, and no other code shown here adds to the
        /// two lists.
        /// </summary>
        public Prices()
        {
          // Both lists are created before the query runs, so they exist and are empty when no rows
          // are returned.
          Mrot = new List<PriceOnDate>();
          CorrectCoef = new List<PriceOnDate>();
          List<PriceOnDate> orAddMrot = Mrot;
          List<PriceOnDate> orAddKoef = CorrectCoef;
          // Queries "IES.MIN_CBRF" and selects only DateBegin, Price and the type code reached
          // through CbrfType, which are the fields the loop reads.
          __n24775cfc48073f48fadd628c.__n1c2531bfe788d6c55badb279 cminCbrf = new __n24775cfc48073f48fadd628c.__n1c2531bfe788d6c55badb279("IES.MIN_CBRF");
          cminCbrf.__n5f519200c382a8434e88f78a().__nd6c2e8b53a42c7884e7aca05((__n47867541f67eb45966a6c5dc.bf801e0faf0744479c89a9c5c70dcaa4) MIN_CBRF.siaDateBegin);
          cminCbrf.__n5f519200c382a8434e88f78a().__nd6c2e8b53a42c7884e7aca05((__n47867541f67eb45966a6c5dc.bf801e0faf0744479c89a9c5c70dcaa4) MIN_CBRF.siaPrice);
          cminCbrf.__n5f519200c382a8434e88f78a().d52a40afe1314b278bd7c819f11fc72b(new c6dfd6d2ff2f46a4878c74f305bda0d5.__na3e631abb5dc125053188bd6(new __n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18[2]
          {
            (__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) MIN_CBRF.sipCbrfType,
            (__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) CBRF_TYPE.siaCode
          }));
          ((__n9d3b73d73ab56f2aff4a488d.d24bbfaf75a341e5b0b3441eca2c4120) cminCbrf).__n1c2f872f1c7d4dc3cec564b4 =
            new __nd0d99fd73ccf8b0d7951c7e9.__n0138aa307588e791cf121911();
          ((__n9d3b73d73ab56f2aff4a488d.d24bbfaf75a341e5b0b3441eca2c4120) cminCbrf).__n1c2f872f1c7d4dc3cec564b4.__n092af54e628d2c64adb07dcf((__n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18) MIN_CBRF.siaDateBegin);
          foreach(MIN_CBRF minCbrf in cminCbrf.__n1e48b7500b227663367c28e4())
          {
            // Each row becomes a new PriceOnDate that holds the converted begin date and price.
            PriceOnDate priceOnDate = new PriceOnDate();
            priceOnDate.Date = minCbrf.DateBegin.__n2404b38f4fa9eee1279f6130();
            priceOnDate.Price = minCbrf.Price.cd91f77d5a764cfa97bf2bc2ce1ebd0a();
            // Code "1" adds the entry to Mrot and code "2" adds it to CorrectCoef. A row with any
            // other code, such as "3", is read but kept in neither list.
            if(minCbrf.CbrfType.Code.a108cee3d9d14edf879ba43697c6ad48() == "1")
              orAddMrot.Add(priceOnDate);
            else if(minCbrf.CbrfType.Code.a108cee3d9d14edf879ba43697c6ad48() == "2")
              orAddKoef.Add(priceOnDate);
          }
        }
      }
    }
}
