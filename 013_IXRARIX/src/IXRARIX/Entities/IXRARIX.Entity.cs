/*
 * Holds company settings records keyed by company ID and answers lookups over them. The
 * constructor sets the storage key and access mode and registers the instance as CurrentHolder.
 * GetInitQueryPathList decides which related data the load query fetches, and AfterQuery drops the
 * cached prices after each load. Routing keys are matched to a company through its SMO or TFOMS
 * code, and the first loaded record decides which date attribute medical expertise items use.
 * GetSteps advertises a RefreshLpuSettingsHolder process step and Execute handles it; the nested
 * Prices class reads MIN_CBRF records into two lists split by type code.
 */
namespace IXRARIX.Entities
{
    using GEst.Expression;
    using IXRARIX.Common;
    using SecurityLib;
    using System;
    using System.Collections.Generic;
    using Cydabex.Services;
    using RaldaVia.Common;
    using RaldaVia.Entities;
    using RaldaVia.Exceptions;
    using RaldaVia.Expressions;
    using RaldaVia.Expressions.Common;
    using X.LibraryUtilities.Plugins;

    public partial class CompanySettingsHolder : BaseHolder<string, COMPANY_SETTINGS>
    {
        public CompanySettingsHolder.Prices PricesStorage
        {
            get 
            {
                // Yields null when _prices itself is null, for example right after AfterQuery has
                // cleared it.
                return this._prices?.Value;
            }
        }
        public CompanySettingsHolder() : base()
        {
            this.StorageName = "";
            this.KeyName = "IES.COMPANY_SETTINGS";
            this.Mode = (int)DbUtilities.AccessSetting.DefaultAccess();
            // Registers this instance as CurrentHolder, replacing any holder that was stored there
            // before.
            CurrentHolder = this;
        }

        protected override void AfterQuery()
        {
            base.AfterQuery();
            // Clears the cached prices after each reload, so prices built from older data are not
            // served with the new settings.
            this._prices = null;
        }

        protected override PathList GetInitQueryPathList()
        {
            var res = base.GetInitQueryPathList();
            res.Add(COMPANY.siaCompanyID);

            // Each Path is a chain of navigation steps from COMPANY_SETTINGS, so the linked
            // company, SMO and TFOMS attributes arrive with the initial query.
            res.Add(new Path(COMPANY_SETTINGS.sipCompany, COMPANY.siaCompanyID));
            res.Add(new Path(COMPANY_SETTINGS.sipCompany, COMPANY.sipSmo, F002_SMO.siaSMOCOD));
            res.Add(new Path(COMPANY_SETTINGS.sipCompany, COMPANY.sipSmo, F002_SMO.siaTF_OKATO));
            res.Add(new Path(COMPANY_SETTINGS.sipCompany, COMPANY.sipTfoms, F001_TFOMS.siaTF_OKATO));
            res.Add(new Path(COMPANY_SETTINGS.sicCompanyStopListSettings, COMPANY.siaCompanyID));
            res.Add(new Path(COMPANY_SETTINGS.sicCompanyDictionaryServices, COMPANY.siaCompanyID));
            res.Add(new Path(COMPANY_SETTINGS.sicServiceLinks, COMPANY.siaCompanyID));

            res.Add(new Path(COMPANY_SETTINGS.sicIntegrationQueues, COMPANY.siaCompanyID));
            // TypeCast narrows the queue to its RABBIT_QUEUE or FOLDER_QUEUE subtype, so members
            // that only that subtype has, such as the rabbit redirects, can be included in the
            // path.
            res.Add(new Path(COMPANY_SETTINGS.sicIntegrationQueues, new TypeCast("IES.RABBIT_QUEUE"), COMPANY.siaCompanyID));
            res.Add(new Path(COMPANY_SETTINGS.sicIntegrationQueues, new TypeCast("IES.RABBIT_QUEUE"), RABBIT_QUEUE.sicRabbitRedirects, COMPANY.siaCompanyID));
            res.Add(new Path(COMPANY_SETTINGS.sicIntegrationQueues, new TypeCast("IES.FOLDER_QUEUE"), COMPANY.siaCompanyID));
            res.Add(new Path(COMPANY_SETTINGS.sicIntegrationQueues, INTEGRATION_QUEUE.sicQueueResponses, COMPANY.siaCompanyID));
            res.Add(new Path(COMPANY_SETTINGS.sicIntegrationQueues, INTEGRATION_QUEUE.sicQueueSignatures, QUEUE_SIGNATURE.siaName));
            res.Add(new Path(COMPANY_SETTINGS.sicIntegrationQueues, INTEGRATION_QUEUE.sicQueueSignatures, QUEUE_SIGNATURE.siaThumbPrint));

            res.Add(new Path(COMPANY_SETTINGS.sicDeleteSchetOptions, COMPANY.siaCompanyID));
            res.Add(new Path(COMPANY_SETTINGS.sicUpdateCriterias, COMPANY.siaCompanyID));

            return res;
        }
        protected override string GetEntityKey(COMPANY_SETTINGS ls)
        {
            // The key is the lowercased string form of the company ID, so IDs that differ only in
            // letter case map to the same key.
            return ls.Company.CompanyID.Value.ToString().ToLower();
        }
        public override List<ProcessStepType> GetSteps()
        {
            List<ProcessStepType> res = base.GetSteps();
            // Adds the custom step name with a null second argument; Execute below recognises this
            // name.
            res.Add(new ProcessStepType("RefreshLpuSettingsHolder", (string)null));
            return res;
        }
        public override void Execute(Process process, ProcessOutput processOutput)
        {
            // Intercepts only the custom step and hands every other process name to the base
            // implementation.
            if (process.Name == "RefreshLpuSettingsHolder")
            {
                base.GetHolder().RefreshLpuSettingsHolder();
                return;
            }
            base.Execute(process, processOutput);
        }
        /// <summary>
        /// Returns the first settings record whose company matches the key, or null if none does.
        /// Company type 0 compares the SMO code with the whole key. Company type 1 compares the
        /// TFOMS code with the key's first two characters, so key "45001" matches TF_KOD "45".
        /// Records of any other type are skipped.
        /// </summary>
        public COMPANY_SETTINGS GetCSByRoutingKey(string key)
        {
            foreach(var companySettings in this.GetList())
            {
                switch(companySettings.Company.CompanyType.Value)
                {
                    case 0:
                        if (companySettings.Company.Smo != null && companySettings.Company.Smo.SMOCOD.Value == key)
                            return companySettings;
                        break;
                    case 1:
                        // Substring throws ArgumentOutOfRangeException when the key is shorter
                        // than two characters, but only once a type-1 company is reached.
                        if (companySettings.Company.Tfoms != null && companySettings.Company.Tfoms.TF_KOD.Value == key.Substring(0, 2))
                            return companySettings;
                        break;
                }
            }
            return null;
        }
         
        /// <summary>
        /// Создаёт выражение для получения даты, на основе которой определяется период действия  
        /// </summary>
        /// <param name="prefix">Префикс для пути</param>
        /// <returns>Выражение, определяющее путь к атрибуту с датой в зависимости от критерия оплаты СЛ</returns>
        public GEst.Expression.Path getPathForMedicalExpertiseItemDate(GEst.Expression.Path prefix = null)
        {
            // Reads SankBy from the first loaded settings record, so at least one record must be
            // loaded.
            COMPANY_SETTINGS cs = this.GetList()[0];
            // A null prefix becomes an empty path, so the result is evaluated relative to a
            // MEDICAL_REQUEST_ITEM itself.
            if (prefix == null) 
                prefix = new GEst.Expression.Path();

            Path path = new Path(prefix, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2);
            // SankBy 1 selects the request date, 2 selects the acts date, and any other value
            // falls back to DATE_Z_2 of the accomplished case.
            if (cs.SankBy.Value.Equals(1))
                return new GEst.Expression.Path(prefix, MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaDate);
            if (cs.SankBy.Value.Equals(2))
                return new GEst.Expression.Path(prefix, MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaDateActs);
            return path;
        }
        public DateTime getDateForMedicalExpertiseItem(MEDICAL_REQUEST_ITEM mri)
        {
            GEst.Expression.Path path = this.getPathForMedicalExpertiseItemDate();
            // Evaluates the path against the item and turns the resulting lexem into a plain
            // value.
            object res = Lexem.AsValue(path.RecCalc(mri, null));
            if (res == null)
                throw new ClientInformationException("Не заполнен атрибут даты (" + Lexem.ToHRString(path, mri.Type) + ") для наложения нарушений!", "Ошибка выполнения операции", ClientInformationType.Warning, null, null);

            return (DateTime)res;
        }
        public partial class Prices
        {
            public Prices() : base()
            {
                Mrot = new List<CompanySettingsHolder.PriceOnDate>();
                CorrectCoef = new List<CompanySettingsHolder.PriceOnDate>();
                IList<CompanySettingsHolder.PriceOnDate> prices = Mrot;
                IList<CompanySettingsHolder.PriceOnDate> mzdmrot = CorrectCoef;
                // Queries MIN_CBRF records with their start date, price and type code, sorted by
                // start date, so each list fills in date order.
                ExecutionContext executionContext = new ExecutionContext("IES.MIN_CBRF");
                executionContext.CreateAtrNode().Add(MIN_CBRF.siaDateBegin);
                executionContext.CreateAtrNode().Add(MIN_CBRF.siaPrice);
                executionContext.CreateAtrNode().Add(new Path(MIN_CBRF.sipCbrfType, CBRF_TYPE.siaCode));
                ((XcsContextNode)executionContext).SortExpression = new X.XCommands.OrderBy();
                ((XcsContextNode)executionContext).SortExpression.Add((XPath)MIN_CBRF.siaDateBegin);
                foreach (MIN_CBRF record in executionContext.GetList())
                {
                    CompanySettingsHolder.PriceOnDate priceOnDate;
                    priceOnDate = new CompanySettingsHolder.PriceOnDate();
                    priceOnDate.Date = record.DateBegin.Value;
                    priceOnDate.Price = record.Price.Value;
                    // Type code "1" goes to Mrot and "2" to CorrectCoef, through the local
                    // aliases; records with other codes are dropped.
                    if (record.CbrfType.Code.Value == "1")
                        prices.Add(priceOnDate);
                    else if (record.CbrfType.Code.Value == "2")
                        mzdmrot.Add(priceOnDate);
                }
            }
        }
    }
}
