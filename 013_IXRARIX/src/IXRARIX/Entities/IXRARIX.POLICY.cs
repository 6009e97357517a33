/*
 * Defines the policy entity: typed accessors over the framework's named fields for identifier,
 * series, number, creation date and the OMS type reference. Initialize presets the OMS type to the
 * F008_OMS_TYPE record with key 2. GetRequiredAttributes marks Number and OmsType as required
 * during validation, and InternalValidate then checks the number's format against the chosen type.
 * CreatePolicy picks between a TEMP_POLICY and a plain POLICY from company settings. Both
 * GetInstance overloads create or load a policy through a given Apartment, or through the static
 * BaseObject lookup when none is passed.
 */
using System;
using RaldaVia.Entities;
using GEst;
using GEst.Expression;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using IXRARIX.Processes;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace IXRARIX.Entities
{
  [Serializable]
  public class POLICY : IESDataObject
  {
    #region Constructors

    /// <summary>
    /// The public constructor passes _Entity to the base, tying every instance made this way to
    /// that entity name.
    /// </summary>
    public POLICY() : base(_Entity) { }

    protected POLICY(string DataName) : base(DataName) { }

    protected POLICY(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

    protected POLICY(SerializationInfo info, StreamingContext context) : base(info, context) { }

    #endregion

    #region Metadata

    public const string aPolicyID = "PolicyID";
    public const string aSeries = "Series";
    public const string aNumber = "Number";
    public const string aCreateDate = "CreateDate";

    public const string pOmsType = "OmsType";

    public const string ObjectDescription = "Полис";

    public static readonly StepString siaPolicyID = new StepString(aPolicyID);
    public static readonly StepString siaSeries = new StepString(aSeries);
    public static readonly StepString siaNumber = new StepString(aNumber);
    public static readonly StepString siaCreateDate = new StepString(aCreateDate);

    public static readonly StepString sipOmsType = new StepString(pOmsType);

    public const string _Entity = "IES.POLICY";

    #endregion

    #region CRUD

    //Create
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new POLICY(od, apartment, pkValue); }
    //Retrieve
    protected override BaseObject KernelGetObject() { return new POLICY(DataName); }
    #endregion

    #region Fields
    public GuidField PolicyID { get { return (GuidField)base.Fields[aPolicyID]; } }
    public StringField Series { get { return (StringField)base.Fields[aSeries]; } }
    public StringField Number { get { return (StringField)base.Fields[aNumber]; } }
    public DateTimeField CreateDate { get { return (DateTimeField)base.Fields[aCreateDate]; } }
    /// <summary>
    /// Reads and writes the referenced type through the field's Value; the cast yields null while
    /// no type is set.
    /// </summary>
    public F008_OMS_TYPE OmsType { get { return (F008_OMS_TYPE)base.Fields[pOmsType].Value; } set { base.Fields[pOmsType].Value = value; } }
    #endregion

    #region Get instance


    public static POLICY GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // A null apartment falls back to the static BaseObject lookup. A bool argument always
      // selects this overload, and a key of any other type selects the next one.
      if (apartment == null)
        return (POLICY)BaseObject.GetInstance(POLICY._Entity, isNew);
      else
        return (POLICY)apartment.GetInstance(POLICY._Entity, isNew);
    }

    public static POLICY GetInstance(object primaryKey, Apartment apartment = null)
    {
      if (apartment == null)
        return (POLICY)BaseObject.GetInstance(POLICY._Entity, primaryKey);
      else
        return (POLICY)apartment.GetInstance(POLICY._Entity, primaryKey);
    }
    #endregion

    /// <summary>
    /// Инициализация объекта
    /// </summary>
    protected override void Initialize()
    {
      base.Initialize();
      // Takes the default type record from the policy's own Apartment, after the base has
      // initialized.
      this.OmsType = (F008_OMS_TYPE)base.Apartment.GetInstance("IES.F008_OMS_TYPE", 2);
    }
    /// <summary>
    /// Привязка полей при проверки
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
    {
      var paths = base.GetRequiredAttributes(context);

      // Number and OmsType become required only for a ValidationContext; other contexts get just
      // the base paths.
      if (context is ValidationContext)
      {
        paths.Add(siaNumber);
        paths.Add(sipOmsType);
      }

      return paths;
    }

    protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
    {
      var validateErrors = base.InternalValidate(context);

      // An empty number skips every format check here; its absence is reported through the
      // required paths instead.
      if(!this.Number.IsEmpty)
      {
        // Only digits are allowed, so "12a" fails here, gets this message, and the length checks
        // below are skipped.
        if (!Regex.IsMatch(this.Number.Value, @"^[0-9]" + "*$"))
        {          
          validateErrors[this, siaNumber] = "Не корректный номер полиса";
        }
        else if (this.OmsType != null)
        {
          // Type key 2 demands exactly nine digits: "123456789" passes, while "12345678" gets the
          // length message.
          if (this.OmsType.EqualsTo(BaseObject.GetInstance("IES.F008_OMS_TYPE", 2)))
          {
            if (!Regex.IsMatch(this.Number.Value, @"^[0-9]{9}$"))
            {
              validateErrors[this, siaNumber] = "Длинна номера во временном полисе должна быть 9 цифр";
            }
          }

          // Type key 3 demands exactly sixteen digits, so a nine-digit number that suits key 2 is
          // rejected here.
          if (this.OmsType.EqualsTo(BaseObject.GetInstance("IES.F008_OMS_TYPE", 3)))
          {
            if (!Regex.IsMatch(this.Number.Value, @"^[0-9]{16}$"))
            {
              validateErrors[this, siaNumber] = "Длинна номера в полисе единого образца должна быть 16 цифр";
            }
          }
        }        
      }

      return validateErrors;
    }

    public static POLICY CreatePolicy(Apartment a)
    {
      // Without a caller apartment a fresh one is created, and the new policy is created in it.
      a = a ?? new Apartment();

      if (LocalConfiguration.CurrentBrunch != null)
      {
        // A TEMP_POLICY is created only when a current branch is set and both company flags are
        // true; it is returned typed as POLICY.
        if (CompanySettingsProcess.GetBoolParamValue("IsOnline") && CompanySettingsProcess.GetBoolParamValue("GenNumberByFond"))
        {
          return (TEMP_POLICY)a.GetInstance("IES.TEMP_POLICY", true);
        }
      }

      // Every other case, including a null current branch, yields a plain POLICY.
      return (POLICY)a.GetInstance(_Entity, true);
       
    }
  }
}
