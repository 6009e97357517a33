/*
 * Two persistent entity classes, each tied to a fixed data name that its public constructor,
 * Create and Find all pass to the runtime. Each field accessor fetches the instance's field
 * collection, picks a field by its string name and casts the stored value; entity-typed fields go
 * through ValueConverter.ToEntity on read and ValueWriter.SetValue on write. Create and Find
 * choose between a session-less runtime call and a session-based one, depending on whether a
 * session is supplied. The static constructors build one key object per field, using the same
 * strings the accessors look up, so a renamed field must change in both places.
 */
using System;

namespace Registry
{
    [Serializable]
    public partial class ReestrTypeCriteria : Common.Data.PersistentObjectBase
    {
      /// <summary>
      /// The data name here must match the literal used in Create and Find below, or instances made
      /// by different paths would be bound to different definitions.
      /// </summary>
      public ReestrTypeCriteria() : base("IES.REESTR_TYPE_CRITERIA")
      {
      }
      
      /// <summary>
      /// CreateCopy uses this constructor so that a copy keeps the source's data name instead of
      /// the fixed one.
      /// </summary>
      protected ReestrTypeCriteria(string DataName) : base(DataName)
      {
      }
      
      /// <summary>
      /// CreateInstance uses this constructor, passing the object definition, session and
      /// primary-key value straight to the base.
      /// </summary>
      protected ReestrTypeCriteria(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
        base(od, apartment, pkValue)
      {
      }
      
      /// <summary>
      /// Deserialization restores state through the base constructor of the same shape; this class
      /// adds no state of its own to restore.
      /// </summary>
      protected ReestrTypeCriteria(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
      {
      }
      
      /// <summary>
      /// Returns the concrete type, so any instance built through this override is a
      /// ReestrTypeCriteria; the three arguments pass through unchanged.
      /// </summary>
      protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
      {
        return new ReestrTypeCriteria(f, s, ap);
      }
      
      protected override EntityModels.EntityInstance CreateCopy()
      {
        // Only the data name is carried to the new object here; no field values are copied in this
        // method.
        return new ReestrTypeCriteria(Runtime2.EntityHelper.GetDataName(this));
      }
      
      [System.Runtime.CompilerServices.SpecialName]
      public Types.IdValue ReestrTypeCriteriaId()
      {
        // The lookup string ends in "ID" and must match the key built in the static constructor;
        // the cast throws InvalidCastException if the stored value is not an IdValue. There is no
        // matching setter.
        return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ReestrTypeCriteriaID");
      }
      
      [System.Runtime.CompilerServices.SpecialName]
      public CriteriaGroups.CriteriaGroup CriteriaGroup()
      {
        // The raw field value is first turned into an entity by ToEntity and only then cast, so a
        // stored value of another entity type fails at the cast.
        return (CriteriaGroups.CriteriaGroup)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "CriteriaGroup"));
      }
      
      [System.Runtime.CompilerServices.SpecialName]
      public void CriteriaGroup(CriteriaGroups.CriteriaGroup value)
      {
        // Writes to the same named field the getter reads, so a value set here is what the getter
        // converts back.
        Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "CriteriaGroup"), value);
      }
      
      [System.Runtime.CompilerServices.SpecialName]
      public MedicalTreatmentModels.MedicalTreatmentType MedicalTreatmentType()
      {
        return (MedicalTreatmentModels.MedicalTreatmentType)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalTreatmentType"));
      }
      
      [System.Runtime.CompilerServices.SpecialName]
      public void MedicalTreatmentType(MedicalTreatmentModels.MedicalTreatmentType value)
      {
        Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalTreatmentType"), value);
      }
      
      /// <summary>
      /// With no session, EntityFactory.Create is used; with one, EntityLoader.Create gets the
      /// session first. The flag passes through either way, so Create() means flag true and no
      /// session.
      /// </summary>
      public static ReestrTypeCriteria Create(bool f = true, Domain.Session s = null)
      {
        if (s == null)
        {
          return (ReestrTypeCriteria)Runtime2.EntityFactory.Create("IES.REESTR_TYPE_CRITERIA", f);
        }
        return (ReestrTypeCriteria)Runtime2.EntityLoader.Create(s, "IES.REESTR_TYPE_CRITERIA", f);
      }
      
      /// <summary>
      /// With no session, EntityCreator.Find is used; otherwise EntityFinder.Find with the session.
      /// A null result casts to null, but an object of another type makes the cast throw.
      /// </summary>
      public static ReestrTypeCriteria Find(object f, Domain.Session s = null)
      {
        if (s == null)
        {
          return (ReestrTypeCriteria)Runtime2.EntityCreator.Find("IES.REESTR_TYPE_CRITERIA", f);
        }
        return (ReestrTypeCriteria)Runtime2.EntityFinder.Find(s, "IES.REESTR_TYPE_CRITERIA", f);
      }
      
      /// <summary>
      /// Runs once, before the first use of the type, so the key objects are ready before any
      /// instance is made.
      /// </summary>
      static ReestrTypeCriteria()
      {
        ReestrTypeCriteriaIdKey = new FieldNames.FieldName("ReestrTypeCriteriaID");
        CriteriaGroupKey = new FieldNames.FieldName("CriteriaGroup");
        MedicalTreatmentTypeKey = new FieldNames.FieldName("MedicalTreatmentType");
      }
    }
}
namespace Classification
{
    [Serializable]
    public partial class ClassificationSetting : Common.Data.PersistentObjectBase
    {
      /// <summary>
      /// Same data name as Create and Find below; keep all three in step.
      /// </summary>
      public ClassificationSetting() : base("IES.CLASSIFICATION_SETTING")
      {
      }
      
      protected ClassificationSetting(string DataName) : base(DataName)
      {
      }
      
      protected ClassificationSetting(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
        base(od, apartment, pkValue)
      {
      }
      
      protected ClassificationSetting(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
      {
      }
      
      /// <summary>
      /// Returns the concrete type so instances built through this override are
      /// ClassificationSetting objects.
      /// </summary>
      protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
      {
        return new ClassificationSetting(f, s, ap);
      }
      
      protected override EntityModels.EntityInstance CreateCopy()
      {
        // Copies only the data name, not the field values.
        return new ClassificationSetting(Runtime2.EntityHelper.GetDataName(this));
      }
      
      [System.Runtime.CompilerServices.SpecialName]
      public Types.IdValue ClassificationSettingId()
      {
        return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ClassificationSettingID");
      }
      
      [System.Runtime.CompilerServices.SpecialName]
      public b1c603af8c644ee58514013cfeecb0ef.CodeValue Priority()
      {
        // Priority is read as a CodeValue; InitializeDefaults sets it to 0, and the class offers
        // no setter for it.
        return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Priority");
      }
      
      [System.Runtime.CompilerServices.SpecialName]
      public __ne48c0643124cfecc19c98cff.TextValue Condition()
      {
        // The text and flag fields from here to LateValueLexem are read-only through this class;
        // each cast throws if the stored value has another type.
        return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Condition");
      }
      
      [System.Runtime.CompilerServices.SpecialName]
      public __ne48c0643124cfecc19c98cff.TextValue ValueLexem()
      {
        return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ValueLexem");
      }
      
      [System.Runtime.CompilerServices.SpecialName]
      public __ne48c0643124cfecc19c98cff.TextValue FieldName()
      {
        return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "FieldName");
      }
      
      [System.Runtime.CompilerServices.SpecialName]
      public __n3bc8671d28339bdca1440b46.FlagValue IsValueControlParameter()
      {
        return (__n3bc8671d28339bdca1440b46.FlagValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IsValueControlParameter");
      }
      
      [System.Runtime.CompilerServices.SpecialName]
      public __ne48c0643124cfecc19c98cff.TextValue FieldDescription()
      {
        return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "FieldDescription");
      }
      
      [System.Runtime.CompilerServices.SpecialName]
      public __n3bc8671d28339bdca1440b46.FlagValue LateValueCalculation()
      {
        return (__n3bc8671d28339bdca1440b46.FlagValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "LateValueCalculation");
      }
      
      [System.Runtime.CompilerServices.SpecialName]
      public __ne48c0643124cfecc19c98cff.TextValue LateValueLexem()
      {
        return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "LateValueLexem");
      }
      
      [System.Runtime.CompilerServices.SpecialName]
      public PlanSectionModels.PlanSection PlanSection()
      {
        // Entity reference: the raw value goes through ToEntity before the cast, as with the other
        // entity fields.
        return (PlanSectionModels.PlanSection)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PlanSection"));
      }
      
      [System.Runtime.CompilerServices.SpecialName]
      public void PlanSection(PlanSectionModels.PlanSection value)
      {
        // Writes the same "PlanSection" field that the getter reads.
        Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PlanSection"), value);
      }
      
      public static ClassificationSetting Create(bool f = true, Domain.Session s = null)
      {
        if (s == null)
        {
          // A null session selects EntityFactory.Create; otherwise EntityLoader.Create is used
          // with the session.
          return (ClassificationSetting)Runtime2.EntityFactory.Create("IES.CLASSIFICATION_SETTING", f);
        }
        return (ClassificationSetting)Runtime2.EntityLoader.Create(s, "IES.CLASSIFICATION_SETTING", f);
      }
      
      public static ClassificationSetting Find(object f, Domain.Session s = null)
      {
        if (s == null)
        {
          // A null session selects EntityCreator.Find; otherwise EntityFinder.Find searches within
          // the given session.
          return (ClassificationSetting)Runtime2.EntityCreator.Find("IES.CLASSIFICATION_SETTING", f);
        }
        return (ClassificationSetting)Runtime2.EntityFinder.Find(s, "IES.CLASSIFICATION_SETTING", f);
      }
      
      protected override void InitializeDefaults()
      {
        // General initialization runs first; the three writes below come after it, so within this
        // method they take effect last. Condition, the other text fields and PlanSection get no
        // explicit default here.
        Runtime2.EntityInitializer.Initialize(this);
        Runtime2.CodeValueWriter.SetValue(Runtime2.CodeFieldAccessor.GetPriority(this), 0);
        Runtime2.FlagValueWriter.SetValue(Runtime2.FlagFieldAccessor.GetIsValueControlParameter(this), false);
        Runtime2.FlagValueWriter.SetValue(Runtime2.FlagFieldAccessor.GetLateValueCalculation(this), false);
      }
      
      /// <summary>
      /// Each string matches the name its accessor looks up, for example "ClassificationSettingID"
      /// for ClassificationSettingId().
      /// </summary>
      static ClassificationSetting()
      {
        ClassificationSettingIdKey = new FieldNames.FieldName("ClassificationSettingID");
        PriorityKey = new FieldNames.FieldName("Priority");
        ConditionKey = new FieldNames.FieldName("Condition");
        ValueLexemKey = new FieldNames.FieldName("ValueLexem");
        FieldNameKey = new FieldNames.FieldName("FieldName");
        IsValueControlParameterKey = new FieldNames.FieldName("IsValueControlParameter");
        FieldDescriptionKey = new FieldNames.FieldName("FieldDescription");
        LateValueCalculationKey = new FieldNames.FieldName("LateValueCalculation");
        LateValueLexemKey = new FieldNames.FieldName("LateValueLexem");
        PlanSectionKey = new FieldNames.FieldName("PlanSection");
      }
    }
}
