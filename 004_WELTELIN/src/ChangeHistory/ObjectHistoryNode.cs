/*
 * Defines a serializable entity node type whose constructors all forward to EntityBase and whose
 * factory overrides produce instances of this same type. It also builds two history menu commands
 * with icons loaded from client resource assemblies.
 */
using System;

namespace ChangeHistory
{
  [Serializable]
  public class ObjectHistoryNode : EntityBase
  {
    #region ObjectModel

    public ObjectHistoryNode() : base() { }

    protected ObjectHistoryNode(string DataName) : base(DataName) { }

    protected ObjectHistoryNode(ObjectDescriptor od, PartitionContext apartment, Object pkValue) :
      base(od, apartment, pkValue) { }

    /// <summary>
    /// The serialization runtime uses this constructor signature when deserializing, and the base
    /// restores the state from the info.
    /// </summary>
    protected ObjectHistoryNode(System.Runtime.Serialization.SerializationInfo info,
      System.Runtime.Serialization.StreamingContext context)
      : base(info, context) { }

    protected override ObjectNodeState CreateInstance(ObjectDescriptor od, PartitionContext apartment, object pkValue)
    {
      // Lets the base create new nodes as this subtype rather than its own type, passing the
      // descriptor, partition and key through unchanged.
      return new ObjectHistoryNode(od, apartment, pkValue);
    }

    protected override ObjectNodeState CloneInstance()
    {
      // The clone is built from the data name read off this node alone, so the descriptor,
      // partition and key are not passed.
      return new ObjectHistoryNode(NodeCopier.GetDataName(this));
    }


    public override void AddHistoryMenuItems(MenuContext parent, ObjectNodeState apartment, string ownerFormType, MenuItemCollection menuItems)
    {
      MenuAction command = new MenuAction("Просмотр изменений", "ShowChangesetDetails");
      MenuItemSettings.Assign(command, true);
      ActionStateHelper.CreateExtendCommandOpenByQuery(command, true);
      ModuleActionRegistry.AssignImageByRes(parent, command, "WELTELIN.Client", "WELTELIN.Client.Resources.ViewChanges.ico");

      // Reuses the variable for the second command, which gets its icon from a different assembly
      // and no open-by-query extension.
      command = new MenuAction("Открыть форму объекта", "ShowHistoryForm");
      MenuItemSettings.Assign(command, true);

      ModuleActionRegistry.AssignImageByRes(parent, command, "RaldaVia.Client", "RaldaVia.Client.DbControls.Icons.Properties.ico");
    }
    #endregion
  }
}
