/*
 * Defines a flattened policy summary entity: series and number; last name, first name and
 * patronymic; an FIO string; birthday; begin and end dates; an insured identifier; and references
 * to V005_SEX, F008_OMS_TYPE and F002_SMO records. Each field is exposed through a typed accessor
 * over the framework's named fields. The GetInstance overloads create or load rows through an
 * Apartment or the static BaseObject lookup.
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
  public class POLICY_SUMMARY : IESDataObject
  {
    #region Constructors

    public POLICY_SUMMARY() : base(_Entity) { }

    protected POLICY_SUMMARY(string DataName) : base(DataName) { }

    protected POLICY_SUMMARY(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

    /// <summary>
    /// The deserialization constructor restores state entirely through the base.
    /// </summary>
    protected POLICY_SUMMARY(SerializationInfo info, StreamingContext context) : base(info, context) { }

    #endregion

    #region Metadata

    public const string aPolicySummaryID = "PolicySummaryID";
    public const string aSeries = "Series";
    public const string aNumber = "Number";
    public const string aLastName = "LastName";
    public const string aFirstName = "FirstName";
    public const string aPatronymic = "Patronymic";
    public const string aBirthday = "Birthday";
    public const string aDateBegin = "DateBegin";
    public const string aDateEnd = "DateEnd";
    /// <summary>
    /// InsuredID keys a GuidField holding a bare identifier value, so reading it returns a Guid
    /// field, not an entity.
    /// </summary>
    public const string aInsuredID = "InsuredID";
    /// <summary>
    /// FIO is its own StringField; nothing in this class derives it from LastName, FirstName and
    /// Patronymic.
    /// </summary>
    public const string aFIO = "FIO";

    /// <summary>
    /// These names key fields whose Value holds a record from another entity, unwrapped by the
    /// typed properties below.
    /// </summary>
    public const string pSex = "Sex";
    public const string pOmsType = "OmsType";
    public const string pSMO = "SMO";
    public const string pInsuredPolicy = "InsuredPolicy";

    public const string ObjectDescription = "Свод полисов";

    /// <summary>
    /// Path objects built from the names, for framework calls that take a path rather than a
    /// string.
    /// </summary>
    public static readonly StepString siaPolicySummaryID = new StepString(aPolicySummaryID);
    public static readonly StepString siaSeries = new StepString(aSeries);
    public static readonly StepString siaNumber = new StepString(aNumber);
    public static readonly StepString siaLastName = new StepString(aLastName);
    public static readonly StepString siaFirstName = new StepString(aFirstName);
    public static readonly StepString siaPatronymic = new StepString(aPatronymic);
    public static readonly StepString siaBirthday = new StepString(aBirthday);
    public static readonly StepString siaDateBegin = new StepString(aDateBegin);
    public static readonly StepString siaDateEnd = new StepString(aDateEnd);
    public static readonly StepString siaInsuredID = new StepString(aInsuredID);
    public static readonly StepString siaFIO = new StepString(aFIO);

    public static readonly StepString sipSex = new StepString(pSex);
    public static readonly StepString sipOmsType = new StepString(pOmsType);
    public static readonly StepString sipSMO = new StepString(pSMO);
    public static readonly StepString sipInsuredPolicy = new StepString(pInsuredPolicy);

    /// <summary>
    /// The entity name used by the public constructor and by both GetInstance lookups.
    /// </summary>
    public const string _Entity = "IES.POLICY_SUMMARY";

    #endregion

    #region CRUD

    //Create
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new POLICY_SUMMARY(od, apartment, pkValue); }
    //Retrieve
    protected override BaseObject KernelGetObject() { return new POLICY_SUMMARY(DataName); }
    #endregion

    #region Fields
    /// <summary>
    /// Scalar accessors cast the named field, and throw InvalidCastException if the entity
    /// description gives it another field type.
    /// </summary>
    public GuidField PolicySummaryID { get { return (GuidField)base.Fields[aPolicySummaryID]; } }
    public StringField Series { get { return (StringField)base.Fields[aSeries]; } }
    public StringField Number { get { return (StringField)base.Fields[aNumber]; } }
    public StringField LastName { get { return (StringField)base.Fields[aLastName]; } }
    public StringField FirstName { get { return (StringField)base.Fields[aFirstName]; } }
    public StringField Patronymic { get { return (StringField)base.Fields[aPatronymic]; } }
    /// <summary>
    /// Birthday, DateBegin and DateEnd are separate DateTimeFields; this class does not check their
    /// order against each other.
    /// </summary>
    public DateTimeField Birthday { get { return (DateTimeField)base.Fields[aBirthday]; } }
    public DateTimeField DateBegin { get { return (DateTimeField)base.Fields[aDateBegin]; } }
    public DateTimeField DateEnd { get { return (DateTimeField)base.Fields[aDateEnd]; } }
    public GuidField InsuredID { get { return (GuidField)base.Fields[aInsuredID]; } }
    public StringField FIO { get { return (StringField)base.Fields[aFIO]; } }
    /// <summary>
    /// Reference getters cast the stored Value and return null while it is unset; setters write the
    /// record straight into Value.
    /// </summary>
    public V005_SEX Sex { get { return (V005_SEX)base.Fields[pSex].Value; } set { base.Fields[pSex].Value = value; } }
    public F008_OMS_TYPE OmsType { get { return (F008_OMS_TYPE)base.Fields[pOmsType].Value; } set { base.Fields[pOmsType].Value = value; } }
    public F002_SMO SMO { get { return (F002_SMO)base.Fields[pSMO].Value; } set { base.Fields[pSMO].Value = value; } }
    #endregion

    #region Get instance


    /// <summary>
    /// isNew is passed through unchanged; with no apartment the static BaseObject lookup is used.
    /// </summary>
    public static POLICY_SUMMARY GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if (apartment == null)
        return (POLICY_SUMMARY)BaseObject.GetInstance(POLICY_SUMMARY._Entity, isNew);
      else
        return (POLICY_SUMMARY)apartment.GetInstance(POLICY_SUMMARY._Entity, isNew);
    }

    /// <summary>
    /// Loads by primary key through the given apartment or the static lookup; the cast throws if
    /// another entity type comes back.
    /// </summary>
    public static POLICY_SUMMARY GetInstance(object primaryKey, Apartment apartment = null)
    {
      if (apartment == null)
        return (POLICY_SUMMARY)BaseObject.GetInstance(POLICY_SUMMARY._Entity, primaryKey);
      else
        return (POLICY_SUMMARY)apartment.GetInstance(POLICY_SUMMARY._Entity, primaryKey);
    }
    #endregion
  }
}
