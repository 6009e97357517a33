/*
 * Builds the action list for the medical expertise provider by taking the list returned from the
 * catalog call for this instance and appending ten named action descriptors to it in a fixed
 * order.
 */
using __na28111a40f7f5b6363b86a16;
using b00c1b26e3eb4462bb03a392cf20c922;
using c61c23d1941649b493f836d9df785f8e;
using System.Collections.Generic;

namespace MedicalExpertise
{
  internal class MedicalExpertiseActions : ActionProviderBase
  {
    public override List<ActionDescriptor> GetActions()
    {
      // The names below are appended to the list this call returns, so its entries come first, and
      // that same list is returned; no check is made for names already present.
      List<ActionDescriptor> workflowsMenuOperationLinks = ActionCatalog.iwc(this);
      workflowsMenuOperationLinks.Add(new ActionDescriptor("MedicalExpertiseProcess", (string) null));
      workflowsMenuOperationLinks.Add(new ActionDescriptor("MedicalExpertiseCancel", (string) null));
      workflowsMenuOperationLinks.Add(new ActionDescriptor("MedicalExpertiseDelete", (string) null));
      workflowsMenuOperationLinks.Add(new ActionDescriptor("MedicalExpertiseSelectAllReestrs", (string) null));
      // Only this entry and the filter-based creation entry pass a second string; every other
      // descriptor passes null.
      workflowsMenuOperationLinks.Add(new ActionDescriptor("RecalcWithChanges", "IES.SCHET"));
      workflowsMenuOperationLinks.Add(new ActionDescriptor("SelectItem", (string) null));
      workflowsMenuOperationLinks.Add(new ActionDescriptor("UnselectItem", (string) null));
      workflowsMenuOperationLinks.Add(new ActionDescriptor("NewSelection", (string) null));
      workflowsMenuOperationLinks.Add(new ActionDescriptor("NewSelectionMain", (string) null));
      workflowsMenuOperationLinks.Add(new ActionDescriptor("CreateMedicalExpertiseByFilter", "IES.MEDICAL_EXPERTISE_FOLDER"));
      return workflowsMenuOperationLinks;
    }
  }
}
