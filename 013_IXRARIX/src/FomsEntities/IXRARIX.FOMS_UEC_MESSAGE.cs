/*
 * Exposes a stored "IES.FOMS_UEC_MESSAGE" entity as a typed subclass of FomsMessaging.FomsMessage.
 * Every accessor fetches one field from the instance's field set by its string key and casts it to
 * a text, date or entity type, and only Insured also has a setter. GetOrCreate and
 * GetOrCreateFromKey each choose a session-free or a session-bound factory. CreateInstance and
 * CreateCopy let the base class build instances of this subclass.
 */
using Data2;
using TextValues;
using FieldNames;
using Domain;
using Runtime2;
using System;

namespace FomsEntities
{
  [Serializable]
  public partial class FomsUecMessage : FomsMessaging.FomsMessage
  {
    /// <summary>
    /// The type name given to the base must match the one in GetOrCreate and GetOrCreateFromKey, or
    /// created and looked-up objects would use different definitions.
    /// </summary>
    public FomsUecMessage()
      : base("IES.FOMS_UEC_MESSAGE")
    {
    }

    protected FomsUecMessage(string DataName)
      : base(DataName)
    {
    }

    protected FomsUecMessage(ObjectDefinition od, Session apartment, object pkValue)
      : base(od, apartment, pkValue)
    {
    }

    protected FomsUecMessage(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context)
    {
    }

    /// <summary>
    /// The base class calls this to build an instance for a definition, session and key; routing
    /// through the protected constructor keeps the result this subclass.
    /// </summary>
    protected override EntityModels.EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap)
    {
      return new FomsUecMessage(f, s, ap);
    }

    protected override EntityModels.EntityInstance CreateCopy()
    {
      return new FomsUecMessage(EntityHelper.CloneData(this));
    }

    public TextValue PatientIdentifier()
    {
      return (TextValue) FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "PID3CX1");
    }

    public TextValue PatientIdentifierExtended()
    {
      return (TextValue) FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "PID3CX4HD1");
    }

    public TextValue InsuranceCode()
    {
      return (TextValue) FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "IN13CX1");
    }

    public TextValue InsuranceCodeExtended()
    {
      return (TextValue) FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "IN13CX5");
    }

    public DateValues.DateValue ReportDate()
    {
      return (DateValues.DateValue) FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "IN112");
    }

    public DateValues.DateValue ReportDateExtended()
    {
      return (DateValues.DateValue) FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "IN113");
    }

    public TextValue ReportNumber()
    {
      return (TextValue) FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "IN115");
    }

    public TextValue ReportStatus()
    {
      return (TextValue) FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "IN136");
    }

    public TextValue ReportComment()
    {
      return (TextValue) FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "IN145");
    }

    public TextValue ErrorMessage()
    {
      return (TextValue) FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "ErrorMessage");
    }

    public Insured.InsuredPerson Insured()
    {
      // ToEntity turns the raw field value into an entity before the cast, and an entity of
      // another type fails the cast.
      return (Insured.InsuredPerson) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "Insured"));
    }

    public void Insured(Insured.InsuredPerson value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "Insured"), value);
    }

    public static FomsUecMessage GetOrCreate(bool f = true, Session s = null)
    {
      // With no session, EntityFactory makes the object; otherwise EntityLoader makes it within
      // that session. f is passed through unchanged either way.
      if (s == null)
        return (FomsUecMessage) EntityFactory.Create("IES.FOMS_UEC_MESSAGE", f);
      else
        return (FomsUecMessage) EntityLoader.Create(s, "IES.FOMS_UEC_MESSAGE", f);
    }

    public static FomsUecMessage GetOrCreateFromKey(object f, Session s = null)
    {
      // Same split by session as GetOrCreate: EntityCreator is used without a session and
      // EntityFinder with one, both looking up key f.
      if (s == null)
        return (FomsUecMessage) EntityCreator.GetByKey("IES.FOMS_UEC_MESSAGE", f);
      else
        return (FomsUecMessage) EntityFinder.GetByKey(s, "IES.FOMS_UEC_MESSAGE", f);
    }

    protected override void InitializeFields()
    {
      // Initialization runs before state 13 is set on the instance's fields.
      EntityInitializer.Initialize(this);
      FieldStateManager.SetState(EntityState.GetFields(this), 13);
    }

    static FomsUecMessage()
    {
      // Each key here equals the string its accessor passes to GetField; the accessors read by
      // that string, not through these objects.
      pid3Cx1Name = new FieldName("PID3CX1");
      pid3Cx4Hd1Name = new FieldName("PID3CX4HD1");
      in13Cx1Name = new FieldName("IN13CX1");
      in13Cx5Name = new FieldName("IN13CX5");
      in112Name = new FieldName("IN112");
      in113Name = new FieldName("IN113");
      in115Name = new FieldName("IN115");
      in136Name = new FieldName("IN136");
      in145Name = new FieldName("IN145");
      errorMessageName = new FieldName("ErrorMessage");
      insuredName = new FieldName("Insured");
    }
  }
}
