/*
 * Typed wrapper over the entity "IES.PAYMENT_TREASURE". Properties hold no values of their own:
 * each one looks up Fields by one of the name constants and casts the result, and the StepString
 * statics carry the same names. The static GetInstance overloads fetch objects by _Entity, through
 * an Apartment when one is given. DefineCommands takes creation and deletion out of the commands
 * the base builds.
 */
using System;
using System.Data.Common;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using GEst;
using GEst.Common;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Expression;

namespace IXRARIX.Entities
{
  /// <summary>
  /// Платёжное поручение из казначейства
  /// </summary>
  [Serializable]
  public  class PAYMENT_TREASURE : IESDataObject
  {
    /// <summary>
    /// Passes the same entity name as _Entity.
    /// </summary>
    public PAYMENT_TREASURE()
      : base("IES.PAYMENT_TREASURE")
    {
    }
    protected PAYMENT_TREASURE( string DataName )
       : base(DataName)
    {
    }
    protected PAYMENT_TREASURE(IObjectDescription od, Apartment apartment, object pkValue)
       : base(od, apartment, pkValue)
    {
    }
    protected PAYMENT_TREASURE(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }
    /// <summary>
    /// Each override returns a new PAYMENT_TREASURE, so objects the base obtains through these
    /// hooks have this type; the parameterless one reuses this object's DataName.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new PAYMENT_TREASURE(od, apartment, pkValue);
    }
    protected override BaseObject KernelGetObject()
    {
      return new PAYMENT_TREASURE(DataName);
    }
    public  const string aPaymentTreasureID = "PaymentTreasureID";
    public  const string aNumberPayment = "NumberPayment";
    public  const string aDatePayment = "DatePayment";
    /// <summary>
    /// The cast throws InvalidCastException if the field stored under that name has another field
    /// type.
    /// </summary>
    public  GuidField PaymentTreasureID
    {
      get { return (GuidField)Fields[aPaymentTreasureID]; }
    }
    public  StringField NumberPayment
    {
      get { return (StringField)Fields[aNumberPayment]; }
    }
    public  DateTimeField DatePayment
    {
      get { return (DateTimeField)Fields[aDatePayment]; }
    }
    public  StringField NumberTreasure
    {
      get { return (StringField)Fields[aNumberTreasure]; }
    }
    public  DateTimeField DateTreasure
    {
      get { return (DateTimeField)Fields[aDateTreasure]; }
    }
    /// <summary>
    /// Reference kept as the Value of the field named pPaymentTreasureFile. A null Value reads back
    /// as null; a value of any other type makes the cast throw.
    /// </summary>
    public  PAYMENT_TREASURE_FILE PaymentTreasureFile
    {
      get { return (PAYMENT_TREASURE_FILE)(Fields[pPaymentTreasureFile].Value); }
      set { Fields[pPaymentTreasureFile].Value = value; }
    }

    public  const string aNumberTreasure = "NumberTreasure";
    public  const string aDateTreasure = "DateTreasure";
    public  const string pPaymentTreasureFile = "PaymentTreasureFile";
    public  static readonly StepString siaPaymentTreasureID = new StepString("PaymentTreasureID");
    public  static readonly StepString siaNumberPayment = new StepString("NumberPayment");
    public  static readonly StepString siaDatePayment = new StepString("DatePayment");
    public  static readonly StepString siaNumberTreasure = new StepString("NumberTreasure");
    public  static readonly StepString siaDateTreasure = new StepString("DateTreasure");
    public  static readonly StepString sipPaymentTreasureFile = new StepString("PaymentTreasureFile");
    
    public  const string ObjectDescription = "Платёжное поручение из казначейства";
    
    public  const string _Entity = "IES.PAYMENT_TREASURE";
    /// <summary>
    /// Called with no arguments, this overload applies with isNew true. Without an apartment the
    /// base lookup is used, otherwise the apartment's. A result that is not a PAYMENT_TREASURE
    /// makes the cast throw.
    /// </summary>
    new public static PAYMENT_TREASURE GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if (apartment == null)
      {
        return (PAYMENT_TREASURE)(GetInstance(_Entity, isNew));
      }
      return (PAYMENT_TREASURE)(apartment.GetInstance(_Entity, isNew));
    }
    /// <summary>
    /// Same routing, but by primary key. A bool argument binds to the overload above, not here.
    /// </summary>
    new public static PAYMENT_TREASURE GetInstance(object primaryKey, Apartment apartment = null)
    {
      if (apartment == null)
      {
        return (PAYMENT_TREASURE)(GetInstance(_Entity, primaryKey));
      }
      return (PAYMENT_TREASURE)(apartment.GetInstance(_Entity, primaryKey));
    }
    public override void DefineCommands( CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType )
    {
      // The base runs first so the commands exist before removal. Without the two removals, this
      // object could be created or deleted through the command set.
      base.DefineCommands( collection, bo, context, requestType );
      collection.RemoveByName( NewObjectCommandName );
      collection.RemoveByName( DeleteObjectCommandName );
    }
	}
}
