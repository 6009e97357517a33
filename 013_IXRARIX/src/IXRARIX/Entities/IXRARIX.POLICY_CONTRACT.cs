/*
 * Defines a contract entity: number, begin, end and contract dates, an integer UID, a Contractor
 * reference, a MainContract reference to another POLICY_CONTRACT, and the InsuredPolicys child
 * list. Because MainContract has the class's own type, a contract can point to a main contract of
 * the same kind, which can point further in turn. The GetInstance overloads create or load
 * contracts through an Apartment or the static BaseObject lookup.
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
  public class POLICY_CONTRACT : IESDataObject
  {
    #region Constructors

    public POLICY_CONTRACT() : base(_Entity) { }

    protected POLICY_CONTRACT(string DataName) : base(DataName) { }

    protected POLICY_CONTRACT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

    /// <summary>
    /// The deserialization constructor restores state entirely through the base.
    /// </summary>
    protected POLICY_CONTRACT(SerializationInfo info, StreamingContext context) : base(info, context) { }

    #endregion

    #region Metadata

    public const string aPolicyContractID = "PolicyContractID";
    public const string aNumber = "Number";
    public const string aDateBegin = "DateBegin";
    public const string aDateEnd = "DateEnd";
    public const string aContractDate = "ContractDate";
    /// <summary>
    /// UID keys an IntField, unlike the Guid-typed PolicyContractID.
    /// </summary>
    public const string aUID = "UID";

    public const string pContractor = "Contractor";
    /// <summary>
    /// MainContract names a field whose Value is another POLICY_CONTRACT, so reading it yields that
    /// contract or null.
    /// </summary>
    public const string pMainContract = "MainContract";

    /// <summary>
    /// Keys the child list of insured policies held under the contract.
    /// </summary>
    public const string cInsuredPolicys = "InsuredPolicys";

    public const string ObjectDescription = "Договор со страхователем";

    public static readonly StepString siaPolicyContractID = new StepString(aPolicyContractID);
    public static readonly StepString siaNumber = new StepString(aNumber);
    public static readonly StepString siaDateBegin = new StepString(aDateBegin);
    public static readonly StepString siaDateEnd = new StepString(aDateEnd);
    public static readonly StepString siaContractDate = new StepString(aContractDate);
    public static readonly StepString siaUID = new StepString(aUID);

    public static readonly StepString sipContractor = new StepString(pContractor);
    public static readonly StepString sipMainContract = new StepString(pMainContract);

    /// <summary>
    /// Path for the child list, for framework calls that take a path rather than a string.
    /// </summary>
    public static readonly StepString sicInsuredPolicys = new StepString(cInsuredPolicys);

    public const string _Entity = "IES.POLICY_CONTRACT";

    #endregion

    #region CRUD

    //Create
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new POLICY_CONTRACT(od, apartment, pkValue); }
    //Retrieve
    protected override BaseObject KernelGetObject() { return new POLICY_CONTRACT(DataName); }
    #endregion

    #region Fields
    public GuidField PolicyContractID { get { return (GuidField)base.Fields[aPolicyContractID]; } }
    public StringField Number { get { return (StringField)base.Fields[aNumber]; } }
    public DateTimeField DateBegin { get { return (DateTimeField)base.Fields[aDateBegin]; } }
    public DateTimeField DateEnd { get { return (DateTimeField)base.Fields[aDateEnd]; } }
    public DateTimeField ContractDate { get { return (DateTimeField)base.Fields[aContractDate]; } }
    /// <summary>
    /// The cast throws InvalidCastException if the field under UID is not an IntField.
    /// </summary>
    public IntField UID { get { return (IntField)base.Fields[aUID]; } }
    public CONTRACTOR Contractor { get { return (CONTRACTOR)base.Fields[pContractor].Value; } set { base.Fields[pContractor].Value = value; } }
    /// <summary>
    /// Each read climbs one level toward the main contract; a contract without one returns null.
    /// </summary>
    public POLICY_CONTRACT MainContract { get { return (POLICY_CONTRACT)base.Fields[pMainContract].Value; } set { base.Fields[pMainContract].Value = value; } }
    public ChildList InsuredPolicys { get { return (ChildList)base.Fields[cInsuredPolicys]; } }
    #endregion

    #region Get instance


    /// <summary>
    /// A bool argument always picks this overload; to load by a key, pass a non-bool value to the
    /// overload below.
    /// </summary>
    public static POLICY_CONTRACT GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if (apartment == null)
        return (POLICY_CONTRACT)BaseObject.GetInstance(POLICY_CONTRACT._Entity, isNew);
      else
        return (POLICY_CONTRACT)apartment.GetInstance(POLICY_CONTRACT._Entity, isNew);
    }

    /// <summary>
    /// Loads by primary key through the given apartment, or through the static lookup when it is
    /// null.
    /// </summary>
    public static POLICY_CONTRACT GetInstance(object primaryKey, Apartment apartment = null)
    {
      if (apartment == null)
        return (POLICY_CONTRACT)BaseObject.GetInstance(POLICY_CONTRACT._Entity, primaryKey);
      else
        return (POLICY_CONTRACT)apartment.GetInstance(POLICY_CONTRACT._Entity, primaryKey);
    }
    #endregion
  }
}
