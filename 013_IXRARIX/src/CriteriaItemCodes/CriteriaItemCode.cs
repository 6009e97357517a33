/*
 * Specialises the criteria item as a code item stored under "IES.CRITERIA_ITEM_CODE". It adds one
 * text field, Source, and reuses the item's other fields and helpers. It has its own factory hooks
 * and static create and find helpers, which use this data name.
 */
using System;
using System.Runtime.Serialization;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using TextValues;
namespace CriteriaItemCodes
{
  [Serializable]
  public partial class CriteriaItemCode : CriteriaItems2.CriteriaItem
  {
    static CriteriaItemCode()
    {
      SourceProperty = new FieldName("Source");
    }

    /// <summary>
    /// Passes its own data name to the base, so the inherited fields are stored against the code
    /// item entity.
    /// </summary>
    public CriteriaItemCode() : base("IES.CRITERIA_ITEM_CODE")
    {
    }

    protected CriteriaItemCode(string DataName) : base(DataName)
    {
    }

    protected CriteriaItemCode(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
    {
    }

    protected CriteriaItemCode(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    protected override EntityInstance CreateObject(ObjectDefinition f, Session s, object ap)
    {
      return new CriteriaItemCode(f, s, ap);
    }
    /// <summary>
    /// The copy takes the current instance's data name, not the fixed default.
    /// </summary>
    protected override EntityInstance CreateCopy()
    {
      return new CriteriaItemCode(EntityHelper.GetDataName(this));
    }
    public TextValue Source() { return (TextValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "Source"); }
    /// <summary>
    /// A null session selects the global factory; otherwise the item is created within that
    /// session.
    /// </summary>
    public static CriteriaItemCode CreateItemCode(bool f = true, Session s = null)
    {
      if (s == null) return (CriteriaItemCode)EntityFactory.Create("IES.CRITERIA_ITEM_CODE", f);
      else return (CriteriaItemCode)EntityLoader.Create(s, "IES.CRITERIA_ITEM_CODE", f);
    }
    public static CriteriaItemCode FindItemCode(object f, Session s = null)
    {
      if (s == null) return (CriteriaItemCode)EntityCreator.FindByKey("IES.CRITERIA_ITEM_CODE", f);
      else return (CriteriaItemCode)EntityFinder.FindByKey(s, "IES.CRITERIA_ITEM_CODE", f);
    }
  }
}
