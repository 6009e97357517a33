/*
 * Defines a FILE-derived entity that adds a number, a file type, and references to an
 * INSURED_POLICY and a TEMP_INSURED_POLICY. Initialize draws the next value from GEN_NUMBERS for
 * this entity's Number attribute and stores it zero-padded to four characters. The GetInstance
 * overloads create or load objects through an Apartment or the static BaseObject lookup.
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
  /// <summary>
  /// Derives from FILE, not IESDataObject; only the fields added on top of FILE are named here.
  /// </summary>
  [Serializable]
  public class POLICY_PERSONB : FILE
  {
    #region Constructors

    public POLICY_PERSONB() : base(_Entity) { }

    protected POLICY_PERSONB(string DataName) : base(DataName) { }

    protected POLICY_PERSONB(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

    protected POLICY_PERSONB(SerializationInfo info, StreamingContext context) : base(info, context) { }

    #endregion

    #region Metadata

    public const string aNumber = "Number";
    public const string aFileType = "FileType";

    public const string pInsuredPolicy = "InsuredPolicy";
    /// <summary>
    /// Regular and temporary insured policies are held in two separate reference fields with their
    /// own types.
    /// </summary>
    public const string pTempInsuredPolicy = "TempInsuredPolicy";

    public const string ObjectDescription = "Биометрическая информация о застрахованном лице";

    public static readonly StepString siaNumber = new StepString(aNumber);
    public static readonly StepString siaFileType = new StepString(aFileType);

    public static readonly StepString sipInsuredPolicy = new StepString(pInsuredPolicy);
    public static readonly StepString sipTempInsuredPolicy = new StepString(pTempInsuredPolicy);

    public const string _Entity = "IES.POLICY_PERSONB";

    #endregion

    #region CRUD

    //Create
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new POLICY_PERSONB(od, apartment, pkValue); }
    //Retrieve
    protected override BaseObject KernelGetObject() { return new POLICY_PERSONB(DataName); }
    #endregion

    #region Fields
    public StringField Number { get { return (StringField)base.Fields[aNumber]; } }
    public StringField FileType { get { return (StringField)base.Fields[aFileType]; } }
    public INSURED_POLICY InsuredPolicy { get { return (INSURED_POLICY)base.Fields[pInsuredPolicy].Value; } set { base.Fields[pInsuredPolicy].Value = value; } }
    /// <summary>
    /// The cast yields null while no temporary policy is linked.
    /// </summary>
    public TEMP_INSURED_POLICY TempInsuredPolicy { get { return (TEMP_INSURED_POLICY)base.Fields[pTempInsuredPolicy].Value; } set { base.Fields[pTempInsuredPolicy].Value = value; } }
    #endregion

    #region Get instance


    /// <summary>
    /// isNew is passed through unchanged; a bool argument always picks this overload.
    /// </summary>
    public static POLICY_PERSONB GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if (apartment == null)
        return (POLICY_PERSONB)BaseObject.GetInstance(POLICY_PERSONB._Entity, isNew);
      else
        return (POLICY_PERSONB)apartment.GetInstance(POLICY_PERSONB._Entity, isNew);
    }

    public static POLICY_PERSONB GetInstance(object primaryKey, Apartment apartment = null)
    {
      if (apartment == null)
        return (POLICY_PERSONB)BaseObject.GetInstance(POLICY_PERSONB._Entity, primaryKey);
      else
        return (POLICY_PERSONB)apartment.GetInstance(POLICY_PERSONB._Entity, primaryKey);
    }
    #endregion

    protected override void Initialize()
    {
      // Number is set after the base, so any value FILE's initialization gives it is replaced.
      base.Initialize();

      // The counter is keyed by entity and attribute name. PadLeft only widens: 7 becomes "0007",
      // and 12345 stays "12345".
      this.Number.Value = GEN_NUMBERS.GenerateNumber(POLICY_PERSONB._Entity, POLICY_PERSONB.aNumber).ToString().PadLeft(4, '0');
    }
  }
}
