/*
 * Gives SCHET_PAYMENT records a typed shape over the GEst data-object framework. Each record links
 * an amount, a number, a date and a payment-type code to a SCHET and a USERS object. Properties
 * read fields from the inherited Fields collection by name constant, and GetInstance sends
 * creation and lookup either to the inherited static method or to a supplied Apartment.
 * KernelGetObject lets the framework build instances of this type.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;
using GEst.Description;

namespace IXRARIX.Entities   {
  [Serializable]
  public class SCHET_PAYMENT : IESDataObject
  {
    #region Constructors
		
    
    /// <summary>
    /// Uses the _Entity constant as the data name for a plain new.
    /// </summary>
    public SCHET_PAYMENT() : base(_Entity){}

    protected SCHET_PAYMENT(string DataName)
              : base(DataName){}

    protected SCHET_PAYMENT(IObjectDescription od, Apartment apartment, object pkValue)
              : base(od, apartment, pkValue){}

    protected SCHET_PAYMENT(SerializationInfo info, StreamingContext context)
              : base(info, context){}

    #endregion

    #region Create retrieval functions
		
    /// <summary>
    /// Factory hooks: the keyed variant serves loads by primary key, and the parameterless one
    /// reuses this object's DataName.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
        return new SCHET_PAYMENT(od, apartment, pkValue);
    }

    protected override BaseObject KernelGetObject()
    {
        return new SCHET_PAYMENT(DataName);
    }
    
    #endregion

    #region Custom part
		
    /// <summary>
    /// As with every accessor here, the cast throws InvalidCastException if the field stored under
    /// that name has another type.
    /// </summary>
    public GuidField SchetPaymentID { get { return (GuidField)Fields[aSchetPaymentID]; } }
    public DecimalField Cost { get { return (DecimalField)Fields[aCost]; } }
    public StringField Number { get { return (StringField)Fields[aNumber]; } }
    public DateTimeField PaymentDate { get { return (DateTimeField)Fields[aPaymentDate]; } }
    /// <summary>
    /// PaymentType holds one of the codes in _PaymentType below.
    /// </summary>
    public ChoiceField PaymentType { get { return (ChoiceField)Fields[chPaymentType]; } }
		
    /// <summary>
    /// Schet and Users keep the referenced object in the field's Value rather than returning the
    /// field. The getter casts that Value, so a null Value reads back as null.
    /// </summary>
    public SCHET Schet
    {
        get { return (SCHET)Fields[pSchet].Value; }
        set { Fields[pSchet].Value = value; }
    }
		
    public USERS Users
    {
        get { return (USERS)Fields[pUsers].Value; }
        set { Fields[pUsers].Value = value; }
    }

    /// <summary>
    /// Without an Apartment this falls back to the inherited static GetInstance by entity name;
    /// isNew defaults to true.
    /// </summary>
    public new static SCHET_PAYMENT GetInstance(bool isNew = true, Apartment apartment = null)
    {
        if (apartment == null)
            return (SCHET_PAYMENT)GetInstance(_Entity, isNew);
        return (SCHET_PAYMENT)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Finds an existing payment by primaryKey through the same Apartment-or-static routing.
    /// </summary>
    public new static SCHET_PAYMENT GetInstance(object primaryKey, Apartment apartment = null)
    {
        if (apartment == null)
            return (SCHET_PAYMENT)GetInstance(_Entity, primaryKey);
        return (SCHET_PAYMENT)apartment.GetInstance(_Entity, primaryKey);
    }

    #endregion

    #region Constants

    /// <summary>
    /// Keys into Fields; the p-prefixed constants back the two object-valued properties Schet and
    /// Users.
    /// </summary>
    public const string aSchetPaymentID = "SchetPaymentID";
    public const string aCost = "Cost";
    public const string aNumber = "Number";
    public const string aPaymentDate = "PaymentDate";
    public const string chPaymentType = "PaymentType";
    public const string pSchet = "Schet";
    public const string pUsers = "Users";
    public const string ObjectDescription = "Денежные операции по счетам";
    public const string _Entity = "IES.SCHET_PAYMENT";
		
    /// <summary>
    /// StepString wrappers built once from the name constants above.
    /// </summary>
    public static readonly StepString siaSchetPaymentID = new StepString(aSchetPaymentID);
    public static readonly StepString siaCost = new StepString(aCost);
    public static readonly StepString siaNumber = new StepString(aNumber);
    public static readonly StepString siaPaymentDate = new StepString(aPaymentDate);
    public static readonly StepString sichPaymentType = new StepString(chPaymentType);
    public static readonly StepString sipSchet = new StepString(pSchet);
    public static readonly StepString sipUsers = new StepString(pUsers);
		   
		
    /// <summary>
    /// Two codes, 0 and 1, stored in PaymentType.
    /// </summary>
    public static class _PaymentType
    {
      ///<summary>
      ///Оплата
      ///</summary>
      public const int _0 = 0; 
      ///<summary>
      ///Взыскание
      ///</summary>
      public const int _1 = 1; 
    }
    #endregion

  }
}
