/*
 * Defines the persisted criteria item entity, stored under "IES.CRITERIA_ITEM". It holds a date
 * range, a description, a priority and a reference to its criteria group. Field access works by
 * name on the instance's field collection. The group reference is converted to an entity on read
 * and is written through the existing field object. Static helpers create or find items globally
 * or within a session. New items start with priority 10.
 */
using System;
using System.Runtime.Serialization;
using Common.Data;
using Data2;
using DateValues;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using TextValues;
using Types;
namespace CriteriaItems2
{
  [Serializable]
  public partial class CriteriaItem : PersistentObjectBase
  {
    /// <summary>
    /// These descriptors name the stored fields. CriteriaGroupProperty matches the key that
    /// CriteriaGroup() and SetCriteriaGroup() use.
    /// </summary>
    static CriteriaItem()
    {
      CriteriaItemIdProperty = new FieldName("CriteriaItemID");
      DateBeginProperty = new FieldName("DateBegin");
      DateEndProperty = new FieldName("DateEnd");
      DescriptionProperty = new FieldName("Description");
      PriorityProperty = new FieldName("Priority");
      CriteriaGroupProperty = new FieldName("CriteriaGroup");
    }

    public CriteriaItem() : base("IES.CRITERIA_ITEM")
    {
    }

    /// <summary>
    /// Lets a subclass such as the code item pass its own data name, so that it shares this field
    /// layout.
    /// </summary>
    protected CriteriaItem(string DataName) : base(DataName)
    {
    }

    protected CriteriaItem(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
    {
    }

    protected CriteriaItem(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    protected override EntityInstance CreateObject(ObjectDefinition f, Session s, object ap)
    {
      return new CriteriaItem(f, s, ap);
    }
    /// <summary>
    /// The copy takes the instance's data name, so copying a subclass instance keeps that
    /// subclass's data name on a CriteriaItem object.
    /// </summary>
    protected override EntityInstance CreateCopy()
    {
      return new CriteriaItem(EntityHelper.GetDataName(this));
    }
    public IdValue CriteriaItemId() { return (IdValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "CriteriaItemID"); }
    public DateValue DateBegin() { return (DateValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "DateBegin"); }
    public DateValue DateEnd() { return (DateValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "DateEnd"); }
    public TextValue Description() { return (TextValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "Description"); }
    public NumberValues.CodeValue Priority() { return (NumberValues.CodeValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "Priority"); }
    /// <summary>
    /// The stored reference goes through ValueConverter.ToEntity and is then cast to CriteriaGroup.
    /// This is the link back to the group that owns the item.
    /// </summary>
    public CriteriaGroups.CriteriaGroup CriteriaGroup()
    {
      return (CriteriaGroups.CriteriaGroup)ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetFields(this), "CriteriaGroup"));
    }
    /// <summary>
    /// The group reference is written through the field object found by name, so the field itself
    /// is never replaced.
    /// </summary>
    public void SetCriteriaGroup(CriteriaGroups.CriteriaGroup value)
    {
      ValueWriter.SetValue(FieldAccessor.GetValue(EntityAccess.GetFields(this), "CriteriaGroup"), value);
    }
    public static CriteriaItem CreateItem(bool f = true, Session s = null)
    {
      if (s == null) return (CriteriaItem)EntityFactory.Create("IES.CRITERIA_ITEM", f);
      else return (CriteriaItem)EntityLoader.Create(s, "IES.CRITERIA_ITEM", f);
    }
    /// <summary>
    /// With no session, the lookup goes through EntityCreator; otherwise it goes through
    /// EntityFinder in the given session. Both are keyed by this data name.
    /// </summary>
    public static CriteriaItem FindItem(object f, Session s = null)
    {
      if (s == null) return (CriteriaItem)EntityCreator.FindByKey("IES.CRITERIA_ITEM", f);
      else return (CriteriaItem)EntityFinder.FindByKey(s, "IES.CRITERIA_ITEM", f);
    }
    
    protected override void InitializeFields()
    {
      DefaultInitializer.Initialize(this);
      // This write follows the default initializer, so a new item ends up with priority 10, the
      // same starting priority a new group gets.
      NumberWriter.Write(ItemPriorityPath.Get(this), 10);
    }
  }
}
