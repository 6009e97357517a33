/*
 * Holds the loaded COMPANY_SETTINGS stamps and answers lookups against them. The constructor takes
 * the company sign from the application environment and assigns the instance to CurrentHolder. The
 * preset field builder decides which related data is loaded with each stamp: the company with its
 * SMO and TFOMS, the queues and the search conditions. Exec handles the "RefreshLpuSettingsHolder"
 * process, which LoadParamsDefiner adds to the base list, and hands every other process to the
 * base. The date helpers read the first stamp's SankBy or StrafBy to pick the date a medical
 * expertise item is judged by.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Exceptions;
using RaldaVia.Entities;
using RaldaVia.SDProcessing;
using RaldaVia.Common;
using prim = RaldaVia.Entities.Primitives;
using GEst.Expression;
using RaldaVia.Expressions;

namespace IXRARIX.Entities
{
    public partial class CompanySettingsHolder : StampLoader<string, COMPANY_SETTINGS>
    {
        /// <summary>
        /// Returns null while _prices is unset, for example right after clearBi.
        /// </summary>
        public Prices PricesStorage
        {
            get
            {
                return _prices?.Value;
            }
        }
        /// <summary>
        /// A company must be available from AppEnvironment.Current when this runs. Because
        /// CurrentHolder is assigned here, the most recently constructed holder replaces any
        /// earlier one.
        /// </summary>
        public CompanySettingsHolder() : base("")
        {
            ObjectTypeName = "IXRARIX.COMPANY_SETTINGS";
            CompanySign = AppEnvironment.Current.GetCompany().GetSign();
            CurrentHolder = this;
        }
        protected override void clearBi()
        {
            // The base state is cleared first, then the cached prices are dropped, so
            // PricesStorage yields null until _prices is set again.
            base.clearBi();
            _prices = null;
        }
        protected override FieldsBuilder getPresetFieldsBuilder()
        {
            var fb = base.getPresetFieldsBuilder();
            // Loads every attribute of the settings object itself; each Path below adds one nested
            // branch to the load.
            fb.Add(AttributeLexem.All);
            fb.Add(new Path(COMPANY_SETTINGS.sipCompany, AttributeLexem.All));
            fb.Add(new Path(COMPANY_SETTINGS.sipCompany, COMPANY.sipSmo, F002_SMO.siaSMOCOD));
            fb.Add(new Path(COMPANY_SETTINGS.sipCompany, COMPANY.sipSmo, F002_SMO.siaTF_OKATO));
            fb.Add(new Path(COMPANY_SETTINGS.sipCompany, COMPANY.sipTfoms, F001_TFOMS.siaTF_OKATO));
            fb.Add(new Path(COMPANY_SETTINGS.sicCompanyStopListSettings, AttributeLexem.All));
            fb.Add(new Path(COMPANY_SETTINGS.sicCompanyDictionaryServices, AttributeLexem.All));
            fb.Add(new Path(COMPANY_SETTINGS.sicServiceLinks, AttributeLexem.All));
            fb.Add(new Path(COMPANY_SETTINGS.sicIntegrationQueues, AttributeLexem.All));
            // The TypeLexem narrows the path to RABBIT_QUEUE items, so their type-specific
            // attributes and redirects are loaded along with the common queue data.
            fb.Add(new Path(COMPANY_SETTINGS.sicIntegrationQueues, new TypeLexem("IXRARIX.RABBIT_QUEUE"), AttributeLexem.All));
            fb.Add(new Path(COMPANY_SETTINGS.sicIntegrationQueues, new TypeLexem("IXRARIX.RABBIT_QUEUE"), RABBIT_QUEUE.sicRabbitRedirects, AttributeLexem.All));
            fb.Add(new Path(COMPANY_SETTINGS.sicIntegrationQueues, new TypeLexem("IXRARIX.FOLDER_QUEUE"), AttributeLexem.All));
            fb.Add(new Path(COMPANY_SETTINGS.sicIntegrationQueues, INTEGRATION_QUEUE.sicQueueResponses, AttributeLexem.All));
            // Only the name and thumbprint of each queue signature are loaded, not all of its
            // attributes.
            fb.Add(new Path(COMPANY_SETTINGS.sicIntegrationQueues, INTEGRATION_QUEUE.sicQueueSignatures, QUEUE_SIGNATURE.siaName));
            fb.Add(new Path(COMPANY_SETTINGS.sicIntegrationQueues, INTEGRATION_QUEUE.sicQueueSignatures, QUEUE_SIGNATURE.siaThumbPrint));
            fb.Add(new Path(COMPANY_SETTINGS.sicDeleteSchetOptions, AttributeLexem.All));
            fb.Add(new Path(COMPANY_SETTINGS.sicUpdateCriterias, AttributeLexem.All));
            // Policy search conditions are loaded with just their entities reference and policy
            // filter.
            fb.Add(new Path(COMPANY_SETTINGS.sicPolicySearchConditions));
            fb.Add(new Path(COMPANY_SETTINGS.sicPolicySearchConditions, POLICY_SEARCH_CONDITION.sipEntities));
            fb.Add(new Path(COMPANY_SETTINGS.sicPolicySearchConditions, POLICY_SEARCH_CONDITION.siaPolicyFilter));
            return fb;
        }
        /// <summary>
        /// Throws if the stamp has no Company.
        /// </summary>
        protected override string GetCaption(COMPANY_SETTINGS ls)
        {
            return ls.Company.CompanyID.AsGuidValue().ToString().ToLower();
        }
        public override List<LoadParams> LoadParamsDefiner()
        {
            var baseLP = base.LoadParamsDefiner();
            // Registers a process with this name and null data; Exec below reacts to that name.
            baseLP.Add(new LoadParams("RefreshLpuSettingsHolder", null));
            return baseLP;
        }
        /// <summary>
        /// Обработка события.
        /// </summary>
        /// <param name="process">Информация о событии. Наприомер, код события, сущность, с которой работает событие.</param>
        /// <param name="processOutput">Выходная информация события. Результирующие сообщения и значения.</param>
        public override void Exec(Process process, ProcessOutput processOutput)
        {

            // This process is handled entirely here, so base.Exec never receives it.
            if (process.Name == "RefreshLpuSettingsHolder")
            {
                base.GetLpuSettingsHolder().RefreshFromDbCache();
            }
            else
                base.Exec(process, processOutput);
        }
        /// <summary>
        /// Returns the first stamp that matches, or null. For type 0 the whole key must equal
        /// SMOCOD. For type 1 only the first two characters are compared with TF_KOD, so key
        /// "45001" matches TF_KOD "45". Companies of any other type are skipped.
        /// </summary>
        public COMPANY_SETTINGS GetCSByRoutingKey(string key)
        {
            foreach (var cur in GetAllStamps())
            {
                switch (cur.Company.CompanyType.GetEnumValue())
                {
                    case 0:
                        if (cur.Company.Smo != null && cur.Company.Smo.SMOCOD.AsStringValue() == key)
                            return cur;
                        break;
                    case 1:
                        // If this branch is reached with a key shorter than two characters,
                        // Substring throws.
                        if (cur.Company.Tfoms != null && cur.Company.Tfoms.TF_KOD.AsStringValue() == key.Substring(0, 2))
                            return cur;
                        break;
                }
            }
            return null;
        }
        public Path getPathForMedicalExpertiseItemDate(Path prefix = null, bool isSank = true)
        {
            // Only the first loaded stamp is consulted, so at least one stamp must be loaded.
            COMPANY_SETTINGS cs = GetAllStamps()[0];
            if (prefix == null)
                prefix = new Path();
            // This is the fallback used when the chosen setting is neither 1 nor 2: the item's
            // accomplished case DATE_Z_2 under the given prefix.
            Path retPath = new Path(prefix,
                MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2);
            // isSank selects SankBy, otherwise StrafBy. A value of 1 picks the request Date, a
            // value of 2 picks DateActs.
            if (isSank)
            {
                if (cs.SankBy.GetEnumValue().Equals(1))
                    return new Path(prefix,
                        MEDICAL_REQUEST_ITEM.sipMedicalRequest,
                        MEDICAL_REQUEST.siaDate);
                else if (cs.SankBy.GetEnumValue().Equals(2))
                    return new Path(prefix,
                        MEDICAL_REQUEST_ITEM.sipMedicalRequest,
                        MEDICAL_REQUEST.siaDateActs);
            }
            else
            {
                if (cs.StrafBy.GetEnumValue().Equals(1))
                    return new Path(prefix,
                        MEDICAL_REQUEST_ITEM.sipMedicalRequest,
                        MEDICAL_REQUEST.siaDate);
                else if (cs.StrafBy.GetEnumValue().Equals(2))
                    return new Path(prefix,
                        MEDICAL_REQUEST_ITEM.sipMedicalRequest,
                        MEDICAL_REQUEST.siaDateActs);
            }
            return retPath;
        }
        public DateTime getDateForMedicalExpertiseItem(MEDICAL_REQUEST_ITEM mri, bool isSank = true)
        {
            Path p = getPathForMedicalExpertiseItemDate(null, isSank);
            // Resolves the chosen path starting from the item itself.
            object obj = Lexem.AsValue(p.GetNextValue(mri, null));
            // An empty date becomes a user-facing error that names the path in readable form. A
            // filled value is cast, so it must be a DateTime.
            if (obj == null)
                throw new ClientInformationException(
                    "Не заполнен атрибут даты (" + Lexem.ToHRString(p, mri.Description) + ") для наложения нарушений!");
            return (DateTime)obj;
        }
        public partial class Prices
        {
            /// <summary>
            /// Reads every MIN_CBRF row with its begin date, price and type code, and splits the
            /// rows into two lists by that code.
            /// </summary>
            public Prices()
            {
                Mrot = new List<PriceOnDate>();
                CorrectCoef = new List<PriceOnDate>();
                var CbrfTypeCode1 = new List<PriceOnDate>();
                var CbrfTypeCode2 = new List<PriceOnDate>();
                var p = new prim.Attribute("IXRARIX.MIN_CBRF");
                p.GetQuery().Add(MIN_CBRF.siaDateBegin);
                p.GetQuery().Add(MIN_CBRF.siaPrice);
                p.GetQuery().Add(new Path(MIN_CBRF.sipCbrfType, CBRF_TYPE.siaCode));
                // The fill options carry DateBegin.
                p.Options = new AttributeFillOptions();
                p.Options.Add(MIN_CBRF.siaDateBegin);
                foreach (var i in p.GetObjectives().Cast<MIN_CBRF>())
                {
                    var po = new PriceOnDate();
                    po.Date = i.DateBegin.AsDateTime();
                    po.Price = i.Price.AsFloatValue();
                    // Code "1" goes to Mrot and code "2" goes to CorrectCoef. Rows with any other
                    // code are dropped.
                    if (i.CbrfType.Code.AsStringValue() == "1")
                        CbrfTypeCode1.Add(po);
                    else if (i.CbrfType.Code.AsStringValue() == "2")
                        CbrfTypeCode2.Add(po);
                }
                Mrot = CbrfTypeCode1;
                CorrectCoef = CbrfTypeCode2;
            }
        }
    }
}
