/*
 * Builds the actions this provider exposes by taking the list returned by CommandRegistry.ixs and
 * appending medical-expertise, selection and recalculation descriptors before returning it.
 */
namespace App.MedicalExpertise
{
    using System.Collections.Generic;

    internal class MedicalExpertiseActions : ActionProvider
    {
        public override List<ActionDescriptor> GetActions()
        {
            var schExt = CommandRegistry.ixs(this);

            schExt.Add(new ActionDescriptor("MedicalExpertiseProcess"));
            schExt.Add(new ActionDescriptor("MedicalExpertiseCancel"));
            schExt.Add(new ActionDescriptor("MedicalExpertiseDelete"));
            schExt.Add(new ActionDescriptor("MedicalExpertiseSelectAllReestrs"));
            // This entry passes a second argument alongside the name, as the folder action at the
            // end does; every other entry gives only a name.
            schExt.Add(new ActionDescriptor("RecalcWithChanges", "IES.SCHET"));

            // The selection actions follow the expertise actions in the returned list.
            schExt.Add(new ActionDescriptor("SelectItem"));
            schExt.Add(new ActionDescriptor("UnselectItem"));
            schExt.Add(new ActionDescriptor("NewSelection"));
            schExt.Add(new ActionDescriptor("NewSelectionMain"));

            schExt.Add(new ActionDescriptor("CreateMedicalExpertiseByFilter", "IES.MEDICAL_EXPERTISE_FOLDER"));
            
            return schExt;
        }
    }
}
