/*
 * Builds context-menu commands for medical expertise request items and answers whether such an
 * item already carries a recorded error. Deny-reason commands come from the DenyReasons catalog,
 * filtered by the item's resolution date and a bit-flag deny type, and are placed into sub-groups
 * by error group. Each command wraps a Process whose name and parameters tell the handler what to
 * apply. The coefficient commands are read from the attribute schema's available values. The last
 * two members report whether the module may load and whether it is loaded.
 */
using System;
using System.Linq;
using System.Windows.Input;

using RaldaVia.Common;

using RaldaVia.Entities;
using GEst.Client;

using GEst.Client.ClientModules;
using GEst.Client.Core;
using GEst.Client.Managers;
using GEst.Common;
using GEst.Common.BaseObjects;
using GEst.Metadata.BaseSchema;
using RaldaVia.Client;
using IXRARIX.Entities;
using IES.Metadata;
using IXRARIX.Client.Commands;
using IXRARIX.Client.Helpers;

namespace IXRARIX.Client
{
    internal partial class MedicalExpertiseClientModule : ClientModuleBase, ILoadableClientModule
    {
        /// <summary>
        /// Returns true when the item has an error entry of the requested kind. An entry with a
        /// MadeErrors key of 0 counts only for isMek, and an entry with any other key counts only
        /// when isMek is false; in both cases the entry's approval key must be set. Items that are
        /// neither of the two handled types always give false.
        /// </summary>
        private bool ExistsErr(MedicalRequestItem bo, bool isMek)
        {
            RecipientVaccineInfo recVacInfo = bo as RecipientVaccineInfo;
            if (default(object) != recVacInfo)
            {
                foreach (RecipientVaccineMadeError vacErr in recVacInfo.GetVaccineInfo().GetRecipientVaccineMadeErrors())
                    if (vacErr.GetMadeErrors().GetKey() == 0)
                    {
                        if (vacErr.GetMedicalApproval().GetKey() & isMek)
                            return true;
                    }
                    else if (vacErr.GetMedicalApproval().GetKey() && !isMek)
                        return true;
            }
            else
            {
                // Re-expertise results hold their error entries directly, while vaccine info items
                // reach them through GetVaccineInfo.
                ReexpertiseResultItem resExpRes = bo as ReexpertiseResultItem;
                if (default(object) != resExpRes)
                    foreach (RecipientVaccineMadeError vacErr in resExpRes.GetRecipientVaccineMadeErrors())
                        if (vacErr.GetMadeErrors().GetKey() == 0)
                        {
                            if (vacErr.GetMedicalApproval().GetKey() & isMek)
                                return true;
                        }
                        else if (vacErr.GetMedicalApproval().GetKey() && !isMek)
                            return true;
            }
            return false;
        }

        private static void GetMExCommands(IEClient.ContextCommandCollection cc, MedicalRequestItem bo, int denytype, IESLib.CommandSettings cs)
        {
            // If the item is neither handled type, this stays the default DateTime, so only
            // reasons whose start date is not later than that value pass the date filter.
            DateTime lastRelDate = new DateTime();

            ReexpertiseResultItem resExp = bo as ReexpertiseResultItem;
            if (default(object) != resExp)
                lastRelDate = ExpertiseUtils.Dates.GetPCGovResolutionDate(resExp);
            else
            {
                RecipientVaccineInfo recVacInfo = bo as RecipientVaccineInfo;
                if (default(object) != recVacInfo)
                    lastRelDate = ExpertiseUtils.Dates.GetPCGovResolutionDate(recVacInfo.GetVaccineInfo());
            }


            // A reason qualifies if it is valid on lastRelDate (start on or before it, no end or
            // end on or after it) and its approval bits include every bit of denytype; for example
            // denytype 2 matches approval 2 or 3 but not 1. Results are sorted by error code.
            foreach (DenyReasonItem recVacErr in ((ReferenceDictionary<int, DenyReasonItem>)Catalogs.DenyReasons).GetValues().Where(i => i.GetOQuerDate().GetDate() <= lastRelDate && (i.GetCDateTo().IsNull() || i.GetCDateTo().GetDate() >= lastRelDate) && (i.GetMedicalApproval().GetKey() & denytype) == denytype).OrderBy(c => c.GetMadeErrors().GetCode()))
                if (!denytype.Equals(1) || !recVacErr.GetMadeErrors().IsNull() && (recVacErr.GetMadeErrors().GetCode().StartsWith("5", StringComparison.InvariantCultureIgnoreCase) || recVacErr.GetMadeErrors().GetCode().StartsWith("1", StringComparison.InvariantCultureIgnoreCase)))
                {
                    IEClient.ContextCommandCollection graph = cc;

                    // Reasons with a group code go into that group's sub-collection; the rest stay
                    // at the top level of cc.
                    if (!recVacErr.GetMadeErrorGroup().IsNullCode())
                        graph = cc.GetGroupCommand(recVacErr.GetMadeErrorGroup().GetCode());

                    string comType = string.Empty;
                    if (denytype.Equals(1))
                        comType = "MEK";
                    else
                        comType = "MEE";

                    Process cprocess = new Process(comType);
                    cprocess.SetParameterValue("IES.F014_DENY_REASON", recVacErr);

                    // The label is the error code, two spaces, the error name code and, if
                    // present, the basis key in parentheses.
                    graph.AddCommand((IEClient.CommandItemInfo)CommandItemFactory.Create(string.Format("{0}  {1} {2}", recVacErr.GetMadeErrors().GetCode(), recVacErr.GetErrorName().GetCode(), recVacErr.GetErrorBasis().IsNull() ? "" : string.Format("({0})", recVacErr.GetErrorBasis().GetKey().ToString())), cprocess), null, null);
                }
        }

        private static void GetReExpCompareResultCommands(IEClient.ContextCommandCollection cc, ReexpertiseResultItem mri)
        {
            // Two fixed commands, "ReExpMatch" and "ReExpMismatch", are added in that order.
            Process proR = new Process("ReExpMatch");
            cc.AddCommand((IEClient.CommandItemInfo)CommandItemFactory.Create(string.Format("Совпало"), proR));
            Process proRE = new Process("ReExpMismatch");
            cc.AddCommand((IEClient.CommandItemInfo)CommandItemFactory.Create(string.Format("Не cовпало"), proRE));
        }

        private static void GetExpertPayCommands(IEClient.ContextCommandCollection collection)
        {
            IEClient.ContextCommandCollection expertiseCc = collection.GetGroupCommand("Коэфф. сложности экспертизы");
            IEClient.ContextCommandCollection docCc = collection.GetGroupCommand("Коэфф. мед. документации");
            var attr = MetadataManager.GetInstance().GetObjectSchema("IES.MEDICAL_REQUEST_ITEM");
            var coefExpertHat = (AttributeHat)attr.GetAttributes().GetAttribute("ExpertiseCoef");
            var coefDocHat = (AttributeHat)attr.GetAttributes().GetAttribute("DocCoef");

            // Each available value becomes a command: its key is passed as the ExpertiseCoef
            // parameter and its text is the label.
            var expertiseIntEnumerator = coefExpertHat.GetAvailableValuesEnumerator();
            while (expertiseIntEnumerator.MoveNext())
            {
                var value = expertiseIntEnumerator.Current;
                Process pro = new Process("COEF_EXPERT");
                pro.SetParameterValue("ExpertiseCoef", value.Key);
                expertiseCc.AddCommand((IEClient.CommandItemInfo)CommandItemFactory.Create(value.Value, pro));
            }
            // A trailing "none" command passes -1, added after all schema values.
            Process proX = new Process("COEF_EXPERT");
            proX.SetParameterValue("ExpertiseCoef", -1);
            expertiseCc.AddCommand((IEClient.CommandItemInfo)CommandItemFactory.Create("Нет", proX));

            var docIntEnumerator = coefDocHat.GetAvailableValuesEnumerator();
            while (docIntEnumerator.MoveNext())
            {
                var value = docIntEnumerator.Current;
                Process pro = new Process("COEF_DOC");
                pro.SetParameterValue("DocCoef", value.Key);
                docCc.AddCommand((IEClient.CommandItemInfo)CommandItemFactory.Create(value.Value, pro));
            }

            // Same as the expertise group: -1 is passed for the "none" choice, appended last.
            Process proY = new Process("COEF_DOC");
            proY.SetParameterValue("DocCoef", -1);
            docCc.AddCommand((IEClient.CommandItemInfo)CommandItemFactory.Create("Нет", proY));
        }

        public bool CanLoad()
        {
            return Utils.TryClientModuleAccess();
        }

        public static bool IsLoaded()
        {
            // The module is identified by the "IES" namespace and this class's name.
            return ClientModulesProcessor.IsModuleLoaded(new ModuleId("IES", nameof(MedicalExpertiseClientModule)));
        }
    }
}
