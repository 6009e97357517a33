/*
 * Returns the base action list extended with medical-expertise operations, item-selection actions
 * and two actions that carry a second argument.
 */
namespace MedicalExpertise {
    internal class MedicalExpertiseActionProvider : ActionProviderBase {
        public override System.Collections.Generic.List<ActionDescriptor> GetActions()
        {
            // Starts from the base list so inherited actions stay available; the entries below are
            // appended after them.
            var list = base.GetActions();
            list.Add(new ActionDescriptor("MedicalExpertiseProcess", null));
            list.Add(new ActionDescriptor("MedicalExpertiseCancel", null));
            list.Add(new ActionDescriptor("MedicalExpertiseDelete", null));
            list.Add(new ActionDescriptor("MedicalExpertiseSelectAllReestrs", null));
            // Only this action and the folder action pass a non-null second argument.
            list.Add(new ActionDescriptor("RecalcWithChanges", "IES.SCHET"));
            list.Add(new ActionDescriptor("SelectItem", null));
            list.Add(new ActionDescriptor("UnselectItem", null));
            list.Add(new ActionDescriptor("NewSelection", null));
            list.Add(new ActionDescriptor("NewSelectionMain", null));
            list.Add(new ActionDescriptor("CreateMedicalExpertiseByFilter", "IES.MEDICAL_EXPERTISE_FOLDER"));
            return list;
        }
    }
}
