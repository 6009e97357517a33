/*
 * Defines a policy blank entity with a blank number, a policy number, a record time and references
 * to its arrival box and to an insured policy. Initialize stamps RecordTime with the time from
 * LocalConfiguration. The GetInstance overloads create or load blanks through an Apartment or the
 * static BaseObject lookup.
 */
using System;
using RaldaVia.Entities;
using GEst.Expression;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using System.Runtime.Serialization;

namespace IXRARIX.Entities
{
  [Serializable]
  public class POLICY_BLANK : IESDataObject
  {
    #region Constructors

    public POLICY_BLANK() : base(_Entity) { }

    protected POLICY_BLANK(string DataName) : base(DataName) { }

    protected POLICY_BLANK(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

    /// <summary>
    /// The deserialization constructor restores state entirely through the base.
    /// </summary>
    protected POLICY_BLANK(SerializationInfo info, StreamingContext context) : base(info, context) { }

    #endregion

    #region Metadata

    public const string aPolicyBlankID = "PolicyBlankID";
    public const string aPolicyNumber = "PolicyNumber";
    public const string aRecordTime = "RecordTime";
    public const string aBlankNumber = "BlankNumber";

    /// <summary>
    /// These names key fields whose Value holds another entity; the properties below cast that
    /// Value to POLICY_ARRIVAL_BOX or INSURED_POLICY.
    /// </summary>
    public const string pPolicyArrivalBox = "PolicyArrivalBox";
    public const string pInsuredPolicy = "InsuredPolicy";

    public const string ObjectDescription = "Бланк полиса";

    public static readonly StepString siaPolicyBlankID = new StepString(aPolicyBlankID);
    public static readonly StepString siaPolicyNumber = new StepString(aPolicyNumber);
    public static readonly StepString siaRecordTime = new StepString(aRecordTime);
    public static readonly StepString siaBlankNumber = new StepString(aBlankNumber);

    public static readonly StepString sipPolicyArrivalBox = new StepString(pPolicyArrivalBox);
    public static readonly StepString sipInsuredPolicy = new StepString(pInsuredPolicy);

    /// <summary>
    /// The entity name used by the public constructor and by every GetInstance lookup, so it has to
    /// match the name the framework knows this entity by.
    /// </summary>
    public const string _Entity = "IES.POLICY_BLANK";

    #endregion

    #region CRUD

    //Create
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new POLICY_BLANK(od, apartment, pkValue); }
    //Retrieve
    protected override BaseObject KernelGetObject() { return new POLICY_BLANK(DataName); }
    #endregion

    #region Fields
    public GuidField PolicyBlankID { get { return (GuidField)base.Fields[aPolicyBlankID]; } }
    public StringField PolicyNumber { get { return (StringField)base.Fields[aPolicyNumber]; } }
    public DateTimeField RecordTime { get { return (DateTimeField)base.Fields[aRecordTime]; } }
    public StringField BlankNumber { get { return (StringField)base.Fields[aBlankNumber]; } }
    /// <summary>
    /// The getter yields null while no box is linked; the setter stores the box in the field's
    /// Value.
    /// </summary>
    public POLICY_ARRIVAL_BOX PolicyArrivalBox { get { return (POLICY_ARRIVAL_BOX)base.Fields[pPolicyArrivalBox].Value; } set { base.Fields[pPolicyArrivalBox].Value = value; } }
    public INSURED_POLICY InsuredPolicy { get { return (INSURED_POLICY)base.Fields[pInsuredPolicy].Value; } set { base.Fields[pInsuredPolicy].Value = value; } }
    #endregion

    #region Get instance


    /// <summary>
    /// isNew is passed through unchanged; a bool argument always picks this overload rather than
    /// the key-based one.
    /// </summary>
    public static POLICY_BLANK GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if (apartment == null)
        return (POLICY_BLANK)BaseObject.GetInstance(POLICY_BLANK._Entity, isNew);
      else
        return (POLICY_BLANK)apartment.GetInstance(POLICY_BLANK._Entity, isNew);
    }

    /// <summary>
    /// Loads by primary key; a result of another entity type makes the cast throw.
    /// </summary>
    public static POLICY_BLANK GetInstance(object primaryKey, Apartment apartment = null)
    {
      if (apartment == null)
        return (POLICY_BLANK)BaseObject.GetInstance(POLICY_BLANK._Entity, primaryKey);
      else
        return (POLICY_BLANK)apartment.GetInstance(POLICY_BLANK._Entity, primaryKey);
    }
    #endregion

    /// <summary>
    /// Инициализация объекта
    /// </summary>
    protected override void Initialize()
    {
      base.Initialize();

      // Set after base.Initialize, so any value the base gives RecordTime is replaced by
      // LocalConfiguration's current time.
      this.RecordTime.Value = LocalConfiguration.GetDateTime();
    }
  }
}
