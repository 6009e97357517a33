using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Description;
using GEst.Expression;
using RaldaVia.Common;
using IXRARIX.Entities.Processes.SetDenyReasonProcess;
using IXRARIX.Entities.ViewModels.Comparators;

namespace IXRARIX.Entities.ViewModels
{
    /// <summary>
    /// View model for choosing the deny reasons (F014_DENY_REASON) of an expertise type for the
    /// selected request items or subitems: the reasons in force on the items' date, those the items
    /// already have checked and their main one marked; the server's SetDenyReasonProcess sets them.
    /// </summary>
    public class DenyReasonsViewModel : RequestItemSanctionsViewModel<F014_DENY_REASON, int>
    {
        protected ILexem DateBegin { get; } = new Path(F014_DENY_REASON.siaDATEBEG) { OwnerQueryLevel = 1 };
        protected ILexem DateEnd { get; } = new Path(F014_DENY_REASON.siaDATEEND) { OwnerQueryLevel = 1 };

        public ExpertiseHelper.ExpertiseType ExpertiseType { get; }
        public bool IsManyMEE { get; }
        public MEDICAL_REQUEST_EXPERT Expert { get; }
        public SetDenyReasonFlags Flags { get; set; }

        public DenyReasonsViewModel(ClassDefinition objectClass, IEnumerable<BaseObject> objects, ExpertiseHelper.ExpertiseType expertiseType, bool isManyMEE, PathsCollection pc, MEDICAL_REQUEST_EXPERT expert)
            : base(BaseObject.GetObjectDescription(objectClass.Name), objects, false, pc)
        {
            ExpertiseType = expertiseType;
            IsManyMEE = isManyMEE;
            Expert = expert;
        }

        protected override List<F014_DENY_REASON> GetItems(PathsCollection pc = null)
        {
            var attributes = new PathsCollection();
            attributes.Add(F014_DENY_REASON.siaOsn);
            attributes.Add(F014_DENY_REASON.siaNaim);
            attributes.Add(F014_DENY_REASON.siaK_NO);
            attributes.Add(F014_DENY_REASON.siaK_SH);
            if (pc != null)
                attributes.Add(pc);
            var items = GetItems(DateBegin, DateEnd, "IES.F014_DENY_REASON", attributes).Cast<F014_DENY_REASON>().ToList();
            items.Sort(new F014DenyReasonComparer());
            return items;
        }

        protected override PathsCollection GetObjectRequiredAttributes(IObjectDescription od)
        {
            var target = od.Name == "IES.MEDICAL_REQUEST_SUBITEM"
                ? MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem
                : Step.CurrentObject;
            var toReturn = new PathsCollection();
            toReturn.Add(new Path(target, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipDenyReason));
            toReturn.Add(new Path(target, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sichSanctionType));
            toReturn.Add(new Path(target, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.siaIsMainError));
            return toReturn;
        }

        /// <summary>Reloads the objects of the class and checks the reasons they already have.</summary>
        public void LoadItemsState(ClassDefinition objectClass)
        {
            LoadItemsState();
        }

        public override void LoadItemsState(IEnumerable<BaseObject> objects)
        {
            base.LoadItemsState(objects);
            var errors = GetRequestItems(objects).SelectMany(mri => mri.MedicalErrors.OfType<MEDICAL_ERROR>())
                .Where(e => e.SanctionType.Value == (int)ExpertiseType && e.DenyReason != null).ToList();
            InitializeChecked(errors.Select(e => e.DenyReason.F014DenyReasonID.Value).Distinct(),
                errors.FirstOrDefault(e => e.IsMainError.Value)?.DenyReason.F014DenyReasonID.Value);
        }

        /// <summary>The server's SetDenyReasonProcess for the objects and the checked reasons (the main one IsKeySelected).</summary>
        public Process CreateProcess()
        {
            var process = new Process("SetDenyReasonProcess");
            process.SetParameterValue("MEDICAL_REQUEST_ITEMS", Objects.ToList());
            process.SetParameterValue("F014_DENY_REASONS", Items.Where(x => x.IsSelected).ToList());
            process.SetParameterValue("MEDICAL_REQUEST_EXPERT", Expert);
            process.SetParameterValue("SetDenyReasonFlagsParam", (int)Flags);
            process.SetParameterValue("IsDeleteReasons", IsDeleteItems);
            process.SetParameterValue("ControlType", ExpertiseType);
            return process;
        }
    }
}
