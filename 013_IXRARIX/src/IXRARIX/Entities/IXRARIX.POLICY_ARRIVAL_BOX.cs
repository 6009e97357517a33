/*
 * Defines the entity for a box of arrived policy blanks: typed accessors for its identifier,
 * arrival date, arrival description, number and the PolicyBlanks child list. The two GetInstance
 * overloads either create or load a box, going through a given Apartment or through the static
 * BaseObject lookup when none is passed.
 */
using System;
using RaldaVia.Entities;
using GEst.Expression;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using System.Runtime.Serialization;

namespace IXRARIX.Entities
{
  [Serializable]
  public class POLICY_ARRIVAL_BOX : IESDataObject
  {
    #region Constructors

    public POLICY_ARRIVAL_BOX() : base(_Entity) { }

    protected POLICY_ARRIVAL_BOX(string DataName) : base(DataName) { }

    protected POLICY_ARRIVAL_BOX(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

    /// <summary>
    /// The deserialization constructor hands all stored state to the base.
    /// </summary>
    protected POLICY_ARRIVAL_BOX(SerializationInfo info, StreamingContext context) : base(info, context) { }

    #endregion

    #region Metadata

    /// <summary>
    /// These names key scalar fields that the properties below cast to GuidField, DateTimeField or
    /// StringField; a different field type under a name makes that cast throw InvalidCastException.
    /// </summary>
    public const string aPolicyArrivalBoxID = "PolicyArrivalBoxID";
    public const string aArrivalDate = "ArrivalDate";
    public const string aArrivalDescription = "ArrivalDescription";
    public const string aNumber = "Number";

    /// <summary>
    /// Keys the child list of blanks; POLICY_BLANK refers back to a box through its
    /// PolicyArrivalBox reference.
    /// </summary>
    public const string cPolicyBlanks = "PolicyBlanks";

    public const string ObjectDescription = "Короб прибывших полисов";

    public static readonly StepString siaPolicyArrivalBoxID = new StepString(aPolicyArrivalBoxID);
    public static readonly StepString siaArrivalDate = new StepString(aArrivalDate);
    public static readonly StepString siaArrivalDescription = new StepString(aArrivalDescription);
    public static readonly StepString siaNumber = new StepString(aNumber);

    /// <summary>
    /// Path objects built from the names, for framework calls that take a path rather than a
    /// string.
    /// </summary>
    public static readonly StepString sicPolicyBlanks = new StepString(cPolicyBlanks);

    public const string _Entity = "IES.POLICY_ARRIVAL_BOX";

    #endregion

    #region CRUD

    //Create
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new POLICY_ARRIVAL_BOX(od, apartment, pkValue); }
    //Retrieve
    protected override BaseObject KernelGetObject() { return new POLICY_ARRIVAL_BOX(DataName); }
    #endregion

    #region Fields
    public GuidField PolicyArrivalBoxID { get { return (GuidField)base.Fields[aPolicyArrivalBoxID]; } }
    public DateTimeField ArrivalDate { get { return (DateTimeField)base.Fields[aArrivalDate]; } }
    public StringField ArrivalDescription { get { return (StringField)base.Fields[aArrivalDescription]; } }
    public StringField Number { get { return (StringField)base.Fields[aNumber]; } }
    /// <summary>
    /// The child list is the field object itself cast to ChildList, unlike reference properties,
    /// which unwrap the field's Value.
    /// </summary>
    public ChildList PolicyBlanks { get { return (ChildList)base.Fields[cPolicyBlanks]; } }
    #endregion

    #region Get instance


    public static POLICY_ARRIVAL_BOX GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // isNew is passed through unchanged; with no apartment the static lookup is used.
      if (apartment == null)
        return (POLICY_ARRIVAL_BOX)BaseObject.GetInstance(POLICY_ARRIVAL_BOX._Entity, isNew);
      else
        return (POLICY_ARRIVAL_BOX)apartment.GetInstance(POLICY_ARRIVAL_BOX._Entity, isNew);
    }

    /// <summary>
    /// Loads by primary key. The explicit cast throws if the lookup returns another entity type,
    /// and passes null through.
    /// </summary>
    public static POLICY_ARRIVAL_BOX GetInstance(object primaryKey, Apartment apartment = null)
    {
      if (apartment == null)
        return (POLICY_ARRIVAL_BOX)BaseObject.GetInstance(POLICY_ARRIVAL_BOX._Entity, primaryKey);
      else
        return (POLICY_ARRIVAL_BOX)apartment.GetInstance(POLICY_ARRIVAL_BOX._Entity, primaryKey);
    }
    #endregion
  }
}
