/*
 * Defines the persisted criteria group entity, stored under the data name "IES.CRITERIA_GROUP",
 * with typed accessors over its field set. Every accessor looks its field up by name in the
 * instance's field collection: scalar fields are cast directly, while reference fields are
 * converted to entities on read and written back through the same field object. Static helpers
 * create or find groups, either globally or inside a given session. On save, validation adds the
 * expertise type and control type members and requires a kind whenever the discriminator is 5.
 * Owner() loads the owning item kind lazily and caches it.
 */
using System;
using System.Runtime.Serialization;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using FlagValues;
using Ies.Entities;
using ItemKinds;
using Runtime2;
using TextValues;
using Types;
namespace CriteriaGroups
{
  [Serializable]
  public partial class CriteriaGroup : PersistentObjectBase
  {
    /// <summary>
    /// Builds the field-name descriptors once per type. The control type descriptor uses the stored
    /// name "F006ControlType", the same key that ControlType() and SetControlType() read and write.
    /// </summary>
    static CriteriaGroup()
    {
      CriteriaGroupIdProperty = new FieldName("CriteriaGroupID");
      NameProperty = new FieldName("Name");
      ConditionProperty = new FieldName("Condition");
      PriorityProperty = new FieldName("Priority");
      IsActiveProperty = new FieldName("IsActive");
      ExpertiseTypeProperty = new FieldName("ExpertiseType");
      EntitiesProperty = new FieldName("Entities");
      ItemEntityProperty = new FieldName("ItemEntity");
      ControlTypeProperty = new FieldName("F006ControlType");
      CriteriaItemsProperty = new FieldName("CriteriaItems");
    }

    /// <summary>
    /// The data name must match the one that CreateGroup and FindGroup pass, so that instances
    /// built either way map to the same stored entity.
    /// </summary>
    public CriteriaGroup() : base("IES.CRITERIA_GROUP")
    {
    }

    protected CriteriaGroup(string DataName) : base(DataName)
    {
    }

    protected CriteriaGroup(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
    {
    }

    protected CriteriaGroup(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    /// <summary>
    /// Factory hook that builds an instance bound to a definition, a session and a primary key
    /// value.
    /// </summary>
    protected override EntityInstance CreateObject(ObjectDefinition f, Session s, object ap)
    {
      return new CriteriaGroup(f, s, ap);
    }
    /// <summary>
    /// The copy is always a CriteriaGroup, but it takes the current instance's data name rather
    /// than the fixed default.
    /// </summary>
    protected override EntityInstance CreateCopy()
    {
      return new CriteriaGroup(EntityHelper.GetDataName(this));
    }
    public IdValue CriteriaGroupId() { return (IdValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "CriteriaGroupID"); }
    public TextValue Name() { return (TextValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "Name"); }
    public TextValue Condition() { return (TextValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "Condition"); }
    public NumberValues.CodeValue Priority() { return (NumberValues.CodeValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "Priority"); }
    public FlagValue IsActive() { return (FlagValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "IsActive"); }
    public CodeValues.CodeValue ExpertiseType() { return (CodeValues.CodeValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "ExpertiseType"); }
    /// <summary>
    /// The raw field value is passed through ValueConverter.ToEntity before the cast, unlike the
    /// scalar getters above, which cast the stored value directly.
    /// </summary>
    public EntityCollections.EntityCollection Entities()
    {
      return (EntityCollections.EntityCollection)ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetFields(this), "Entities"));
    }
    /// <summary>
    /// The setter writes into the existing field object found by name rather than replacing that
    /// field.
    /// </summary>
    public void SetEntities(EntityCollections.EntityCollection value)
    {
      ValueWriter.SetValue(FieldAccessor.GetValue(EntityAccess.GetFields(this), "Entities"), value);
    }
    public EntityCollections.EntityCollection ItemEntity()
    {
      return (EntityCollections.EntityCollection)ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetFields(this), "ItemEntity"));
    }
    public void SetItemEntity(EntityCollections.EntityCollection value)
    {
      ValueWriter.SetValue(FieldAccessor.GetValue(EntityAccess.GetFields(this), "ItemEntity"), value);
    }
    public ControlTypeEntity ControlType()
    {
      return (ControlTypeEntity)ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetFields(this), "F006ControlType"));
    }
    public void SetControlType(ControlTypeEntity value)
    {
      ValueWriter.SetValue(FieldAccessor.GetValue(EntityAccess.GetFields(this), "F006ControlType"), value);
    }
    public AssociationCollections.EntityCollection CriteriaItems() { return (AssociationCollections.EntityCollection)FieldAccessor.GetValue(EntityAccess.GetFields(this), "CriteriaItems"); }
    /// <summary>
    /// With no session, the group is created through EntityFactory; otherwise it is created inside
    /// the given session. The flag is passed through unchanged either way.
    /// </summary>
    public static CriteriaGroup CreateGroup(bool f = true, Session s = null)
    {
      if (s == null) return (CriteriaGroup)EntityFactory.Create("IES.CRITERIA_GROUP", f);
      else return (CriteriaGroup)EntityLoader.Create(s, "IES.CRITERIA_GROUP", f);
    }
    public static CriteriaGroup FindGroup(object f, Session s = null)
    {
      if (s == null) return (CriteriaGroup)EntityCreator.FindByKey("IES.CRITERIA_GROUP", f);
      else return (CriteriaGroup)EntityFinder.FindByKey(s, "IES.CRITERIA_GROUP", f);
    }
    /// <summary>
    /// The extra members are appended only for save contexts. Other validation contexts get the
    /// query builder's result unchanged.
    /// </summary>
    public override ValidationResults.ValidationResult BuildRelations(ValidationContexts.ValidationContext f)
    {
      ValidationResults.ValidationResult s = QueryBuilder.Build(this, f);
      if (f is SaveContexts.ValidationContext)
      {
        MemberAppender.Append(s, ExpertiseTypeProperty);
        MemberAppender.Append(s, ControlTypeProperty);
      }
      return s;
    }
    
    protected override void InitializeFields()
    {
      DefaultInitializer.Initialize(this);
      // These writes run after the default initializer, so a new group ends up with priority 10
      // and state false whatever the defaults set.
      NumberWriter.Write(GroupPriorityPath.Get(this), 10);
      FlagWriter.Write(StatePath.Get(this), false);
    }
    
    protected override ConstraintResults.ValidationResult ValidateRules(SaveContexts.ValidationContext f)
    {
      ConstraintResults.ValidationResult s = ConstraintValidator.Validate(this, f);
      // The kind is required only for discriminator 5. For example, discriminator 5 with no kind
      // adds an error on the control type field, while discriminator 4 skips the check.
      if(DiscriminatorReader.Read(DiscriminatorPath.Get(this)) == 5 && KindPath.Get(this) == null) ErrorReporter.AddError(s, this, ControlTypeProperty, "Обязательное поле");
      return s;
    }
    public ItemKind Owner()
    {
      if(ownerCache != null) return ownerCache;
      // The early return of null leaves the cache empty, so later calls check the state and domain
      // again. Load runs again until it returns a non-null owner.
      if(NullChecker.IsNull(StatePath.Get(this)) || !ValueChecker.HasValue(StatePath.Get(this)) || EmptyChecker.IsEmpty(DomainPath.Get(this))) return null;
      ownerCache = (ItemKind)ObjectLoader.Load(StringFormatter.Format(DomainPath.Get(this)));
      return ownerCache;
    }
  }
}
