/*
 * Builds the menu entries for the medical expertise client module and answers its load and enable
 * checks. HasMatchingItem tests whether a request item or its context has an active related
 * accounting document of a given kind. ReportDenyReasons, AddMatchResults and AddCoefficientItems
 * each add virtual accounts under a MenuNode through StorageManager.CreateVirtualAccount. Each
 * entry pairs a display label with a Process whose name and properties carry the chosen value. The
 * static builders keep no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaVia;
using GEst.Finance;
using GEst.Entities;
using GEst.Logic;
using GEst.Client;
using RaldaVia.Common;
using System.Windows.Forms;
using RaldaVia.Client;
using GEst.Client.ClientModules;
namespace MedicalExpertise
{
    partial class MedicalExpertiseModule : ClientModuleBase, ILoadableClientModule, IClientModule, IClientModule2
    {
        public bool CanLoad()
        {
            return ESEntities.ESSentienceExists();
        }

        /// <summary>
        /// Static, so it can be checked without an instance; the install lookup uses the "IES" /
        /// "MedicalExpertiseClientModule" pair.
        /// </summary>
        public static bool IsEnabled()
        {
            return ClientModuleInfo.IsClientModuleInstalled(new VCHyperlink("IES", "MedicalExpertiseClientModule"));
        }


        /// <summary>
        /// An item is checked through its Context's list, so an item and its context give the same
        /// answer. Documents with SubSystemType 0 count only when inputRelatedDocuments is true,
        /// and any other type counts only when it is false; inactive documents never count. For
        /// example, a single active document of type 2 gives true for false and false for true.
        /// Objects of any other type return false.
        /// </summary>
        bool HasMatchingItem(BusinessObject d, bool inputRelatedDocuments)
        {
            if (d is MedicalRequestItem)
            {
                foreach (AccountingDocument ad in (d as MedicalRequestItem).Context.RelatedDocumentsList)
                {
                    if (Convert.ToInt32(ad.SubSystemType) == 0)
                    {
                        if (Convert.ToBoolean(ad.IsActive) && inputRelatedDocuments)
                            return true;
                    }
                    else if (Convert.ToBoolean(ad.IsActive) && !inputRelatedDocuments)
                        return true;
                }
            }
            else if (d is MedicalRequestContext)
            {
                foreach (AccountingDocument ad in (d as MedicalRequestContext).RelatedDocumentsList)
                {
                    if (Convert.ToInt32(ad.SubSystemType) == 0)
                    {
                        if (Convert.ToBoolean(ad.IsActive) && inputRelatedDocuments)
                            return true;
                    }
                    else if (Convert.ToBoolean(ad.IsActive) && !inputRelatedDocuments)
                        return true;
                }
            }
            return false;
        }

        static void ReportDenyReasons(MenuNode d, BusinessObject da, int mek, CommandHandler handler)
        {
            // If da is neither a context nor an item, the start date stays at the DateTime
            // default, and the date window below compares against that minimum value.
            DateTime startReportDate = default(DateTime);
            if (da is MedicalRequestContext)
                startReportDate = EntityConfigurationManager.GetExtendedPropertyDateTime(FolderIndex.ReportStartDate, (MedicalRequestContext)da);
            else
                if (da is MedicalRequestItem)
                    startReportDate = EntityConfigurationManager.GetExtendedPropertyDateTime(FolderIndex.ReportStartDate, ((MedicalRequestItem)da).Context);
            // Reasons are visited in KindMEKNAme order, which fixes the order of the created
            // entries.
            foreach (MedicalExpertiseDetail2 ia in DenyReasonCatalog.Reasons.GetValues().OrderBy(f => f.KindMEKNAme))
            {
                // A reason qualifies when its document date is on or before the start date, and it
                // either has no print date or has one on or after the start date. Only the date
                // parts are compared.
                if (FastFuncs.IsLessOrEqualOnlyDate(Convert.ToDateTime(ia.DocumentDate), startReportDate) && (ia.MEKReasonDateOfPrint.IsEmpty() || FastFuncs.IsGreaterOrEqualOnlyDate(Convert.ToDateTime(ia.MEKReasonDateOfPrint), startReportDate)))
                {
                    // mek acts as a bit mask. Family 3 with mek 1 gives 3 & 1 = 1, so it passes;
                    // Family 2 gives 0 and is skipped.
                    if ((Convert.ToInt32(ia.Family) & mek) == mek)
                    {
                        // When mek is 1, the reason also needs a non-empty KindMEK equal to "5" or
                        // "1". For any other mek this test does not apply.
                        if (!mek.Equals(1) || !ia.KindMEK.IsEmpty() && (string.Equals(ia.KindMEK.ToString(), "5", StringComparison.InvariantCultureIgnoreCase) || string.Equals(ia.KindMEK.ToString(), "1", StringComparison.InvariantCultureIgnoreCase)))
                        {
                            MenuNode sdr = d;
                            // With a MEKReasonID, the entry goes under the node found for that ID
                            // rather than under d itself.
                            if (!ia.MEKReasonID.IsEmpty())
                                sdr = StorageExpendedCommon.GetParentBySubTypeID(d, ia.MEKReasonID.ToString());
                            string rep = string.Empty;
                            if (mek.Equals(1))
                                rep = "MEK";
                            else
                                rep = "MEE";
                            // The process is named "MEK" for mek 1 and "MEE" otherwise, and the
                            // reason object travels in its IES.F014_DENY_REASON property.
                            Process p = new Process(rep);
                            p.SetPropertyValue("IES.F014_DENY_REASON", ia);
                            // The label is KindMEK, two spaces, the short name, then the amount in
                            // parentheses only when one is set. For example, KindMEK 5, short name
                            // N and amount 100 give "5  N (100)".
                            StorageManager.CreateVirtualAccount(sdr, new ResourceValue(ia.KindMEK.ToString() + "  " + ia.KindMEKShortName.ToString() + " " + ((ia.MEKReasonAmount.IsEmpty())?"":"(" + Convert.ToDecimal(ia.MEKReasonAmount).ToString() +")"), p), null, null);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Adds two fixed entries directly under d: one carrying a ReExpMatch process and one
        /// carrying a ReExpMismatch process.
        /// </summary>
        static void AddMatchResults(MenuNode d, MedicalRequestContext re)
        {
            Process rm = new Process("ReExpMatch");
            StorageManager.CreateVirtualAccount(d, new ResourceValue(string.Format("Совпало", new object[0]), rm), null, null) ;
            Process nm = new Process("ReExpMismatch");
            StorageManager.CreateVirtualAccount(d, new ResourceValue(string.Format("Не cовпало", new object[0]), nm), null, null);
        }
        /// <summary>
        /// Both option lists come from the ExpertiseCoef and DocCoef properties of the first
        /// subdocument of the IES.MEDICAL_REQUEST_ITEM configuration section. Each option's integer
        /// key is stored on its process under the same property name.
        /// </summary>
        static void AddCoefficientItems(MenuNode d)
        {
            MenuNode cee = StorageExpendedCommon.GetParentBySubTypeID(d, "Коэфф. сложности экспертизы");
            MenuNode cdoc = StorageExpendedCommon.GetParentBySubTypeID(d, "Коэфф. мед. документации");
            ObjectTypeKey mri = EntityConfigurationManager.Current.GetEntityConfigurationSection("IES.MEDICAL_REQUEST_ITEM");
            VCProperty cePropertyCoef = (VCProperty)StorageExpendedCommon.GetProperty(StorageExpendedCommon.GetFirstSubDocument(mri), "ExpertiseCoef");
            VCProperty cIPropertyCoef = (VCProperty)StorageExpendedCommon.GetProperty(StorageExpendedCommon.GetFirstSubDocument(mri), "DocCoef");
            IEnumerator<KeyValuePair<int, string>> items = StorageExpendedCommon.GetItems(cePropertyCoef);
            while (items.MoveNext())
            {
                KeyValuePair<int, string> kvpCE = items.Current;
                Process p = new Process("COEF_EXPERT");
                EntityConfigurationManager.SetExtendedPropertyValue(p, "ExpertiseCoef", kvpCE.Key);
                StorageManager.CreateVirtualAccount(cee, new ResourceValue(kvpCE.Value,  p), null, null);
            }
            // After the listed options, one more entry with value -1 is appended last under the
            // expertise parent; the same is done for the document parent below.
            Process ceno = new Process("COEF_EXPERT");
            EntityConfigurationManager.SetExtendedPropertyValue(ceno, "ExpertiseCoef", -1);
            StorageManager.CreateVirtualAccount(cee, new ResourceValue("Нет",ceno), null, null);
            items = StorageExpendedCommon.GetItems(cIPropertyCoef);
            while (items.MoveNext())
            {
                KeyValuePair<int, string> kvpCD = items.Current;
                Process p = new Process("COEF_DOC");
                EntityConfigurationManager.SetExtendedPropertyValue(p, "DocCoef", kvpCD.Key);
                StorageManager.CreateVirtualAccount(cdoc, new ResourceValue(kvpCD.Value, p), null, null);
            }

            Process cdono= new Process("COEF_DOC");
            EntityConfigurationManager.SetExtendedPropertyValue(cdono, "DocCoef" , -1);
            StorageManager.CreateVirtualAccount(cdoc, new ResourceValue("Нет",cdono), null, null);
        }
    }
}
