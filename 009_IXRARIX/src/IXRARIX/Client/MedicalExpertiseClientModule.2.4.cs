/*
 * Extends the member permission list from the base module with five entries, each pairing a member
 * name with a string key.
 */
using System.Collections.Generic;
using RaldaVia.Client;

namespace IXRARIX.Client
{
  internal class MedicalExpertiseClientModule : ClientModuleBase, IMedicalError, IMedicalException, IMedicalRequestError
  {
    public override List<MemberPermission> GetMemberPermissions()
    {
      // Appends to the list the base returns, so inherited entries come first. One key can guard
      // several members, as the first two entries share one.
      var memberPermissions = base.GetMemberPermissions();
      memberPermissions.Add(new MemberPermission("AddToReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
      memberPermissions.Add(new MemberPermission("DropFromReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
      memberPermissions.Add(new MemberPermission("DeleteMedicalRequestItemErrors", "IES.MEDICAL_REQUEST_ITEM"));
      memberPermissions.Add(new MemberPermission("DeleteMedicalRequestSubItemErrors", "IES.MEDICAL_REQUEST_SUBITEM"));
      memberPermissions.Add(new MemberPermission("DeleteSankPreviewMedicalError", "IES.MEDICAL_ERROR"));
      return memberPermissions;
    }
  }
}
