/*
 * Defines the record of a policy's actual issue: an issue date plus references to an
 * INSURED_POLICY and a WORKER. The GetInstance overloads create or load records through an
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
  public class POLICY_ISSUE : IESDataObject
  {
    #region Constructors

    public POLICY_ISSUE() : base(_Entity) { }

    protected POLICY_ISSUE(string DataName) : base(DataName) { }

    protected POLICY_ISSUE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

    /// <summary>
    /// The deserialization constructor restores state entirely through the base.
    /// </summary>
    protected POLICY_ISSUE(SerializationInfo info, StreamingContext context) : base(info, context) { }

    #endregion

    #region Metadata

    public const string aPolicyIssueID = "PolicyIssueID";
    public const string aIssueDate = "IssueDate";

    /// <summary>
    /// These names key fields whose Value holds another entity, unwrapped by the typed properties
    /// below.
    /// </summary>
    public const string pInsuredPolicy = "InsuredPolicy";
    public const string pWorker = "Worker";

    public const string ObjectDescription = "Данные о фактической выдачи полиса";

    public static readonly StepString siaPolicyIssueID = new StepString(aPolicyIssueID);
    public static readonly StepString siaIssueDate = new StepString(aIssueDate);

    /// <summary>
    /// Paths for the two references, for framework calls that take a path rather than a string.
    /// </summary>
    public static readonly StepString sipInsuredPolicy = new StepString(pInsuredPolicy);
    public static readonly StepString sipWorker = new StepString(pWorker);

    public const string _Entity = "IES.POLICY_ISSUE";

    #endregion

    #region CRUD

    //Create
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new POLICY_ISSUE(od, apartment, pkValue); }
    //Retrieve
    protected override BaseObject KernelGetObject() { return new POLICY_ISSUE(DataName); }
    #endregion

    #region Fields
    public GuidField PolicyIssueID { get { return (GuidField)base.Fields[aPolicyIssueID]; } }
    /// <summary>
    /// Nothing in this class presets IssueDate; it stays as the base leaves it until a caller sets
    /// it.
    /// </summary>
    public DateTimeField IssueDate { get { return (DateTimeField)base.Fields[aIssueDate]; } }
    /// <summary>
    /// The getter returns null while no policy is linked; the setter writes the entity straight
    /// into the field's Value.
    /// </summary>
    public INSURED_POLICY InsuredPolicy { get { return (INSURED_POLICY)base.Fields[pInsuredPolicy].Value; } set { base.Fields[pInsuredPolicy].Value = value; } }
    public WORKER Worker { get { return (WORKER)base.Fields[pWorker].Value; } set { base.Fields[pWorker].Value = value; } }
    #endregion

    #region Get instance


    /// <summary>
    /// isNew is passed through unchanged; with no apartment the static lookup is used.
    /// </summary>
    public static POLICY_ISSUE GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if (apartment == null)
        return (POLICY_ISSUE)BaseObject.GetInstance(POLICY_ISSUE._Entity, isNew);
      else
        return (POLICY_ISSUE)apartment.GetInstance(POLICY_ISSUE._Entity, isNew);
    }

    /// <summary>
    /// Loads by primary key; the explicit cast throws if another entity type comes back.
    /// </summary>
    public static POLICY_ISSUE GetInstance(object primaryKey, Apartment apartment = null)
    {
      if (apartment == null)
        return (POLICY_ISSUE)BaseObject.GetInstance(POLICY_ISSUE._Entity, primaryKey);
      else
        return (POLICY_ISSUE)apartment.GetInstance(POLICY_ISSUE._Entity, primaryKey);
    }
    #endregion
  }
}
