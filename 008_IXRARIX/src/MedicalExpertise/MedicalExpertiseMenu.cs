/*
 * Builds the action list for a menu provider: the menu builder's default items for this provider,
 * followed by ten fixed actions in a set order.
 */
using System.Collections.Generic;

#nullable disable
namespace MedicalExpertise
{
  internal class MedicalExpertiseMenu :
    MenuProviderBase
  {
    public override List<ActionItem> GetMenuItems()
    {
      // The defaults come first, so each action added below is appended after them.
      List<ActionItem> csActionsConfiguratorList = AppServices.MenuBuilder.GetDefaultItems(this);
      csActionsConfiguratorList.Add(new ActionItem("MedicalExpertiseProcess", null));
      csActionsConfiguratorList.Add(new ActionItem("MedicalExpertiseCancel", null));
      csActionsConfiguratorList.Add(new ActionItem("MedicalExpertiseDelete", null));
      csActionsConfiguratorList.Add(new ActionItem("MedicalExpertiseSelectAllReestrs", null));
      // This entry and the folder-based action pass a second string argument; every other entry
      // passes null.
      csActionsConfiguratorList.Add(new ActionItem("RecalcWithChanges", "IES.SCHET"));
      csActionsConfiguratorList.Add(new ActionItem("SelectItem", null));
      csActionsConfiguratorList.Add(new ActionItem("UnselectItem", null));
      csActionsConfiguratorList.Add(new ActionItem("NewSelection", null));
      csActionsConfiguratorList.Add(new ActionItem("NewSelectionMain", null));
      csActionsConfiguratorList.Add(new ActionItem("CreateMedicalExpertiseByFilter", "IES.MEDICAL_EXPERTISE_FOLDER"));
      return csActionsConfiguratorList;
    }
  }
}
