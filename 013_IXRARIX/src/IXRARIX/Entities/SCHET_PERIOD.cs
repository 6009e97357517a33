/*
 * Gives SCHET_PERIOD records a typed shape: a year and month, a closed flag, a creation date and
 * the user who created the record. It follows the same pattern as the other entities, with Fields
 * lookups by name constant, factory hooks and Apartment-aware GetInstance. It adds an Initialize
 * override that stamps DateCreate and User, so once Initialize runs a period carries its creation
 * time and creator without the caller setting them.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;
using GEst.Description;
using RaldaVia.Entities;

namespace IXRARIX.Entities   {
  [Serializable]
  public class SCHET_PERIOD : IESDataObject
  {
    #region Constructors
		
    
    /// <summary>
    /// Uses the _Entity constant as the data name for a plain new.
    /// </summary>
    public SCHET_PERIOD() : base(_Entity){}

    protected SCHET_PERIOD(string DataName)
              : base(DataName){}

    protected SCHET_PERIOD(IObjectDescription od, Apartment apartment, object pkValue)
              : base(od, apartment, pkValue){}

    protected SCHET_PERIOD(SerializationInfo info, StreamingContext context)
              : base(info, context){}

    #endregion

    #region Create retrieval functions
		
    /// <summary>
    /// Factory hooks that let the base class create SCHET_PERIOD instances, either keyed or by
    /// reusing DataName.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
        return new SCHET_PERIOD(od, apartment, pkValue);
    }

    protected override BaseObject KernelGetObject()
    {
        return new SCHET_PERIOD(DataName);
    }
    
    #endregion

    #region Custom part
		
    /// <summary>
    /// Year is a plain integer with no range check in this class. Month is a choice field holding 1
    /// through 12 as listed in _Month.
    /// </summary>
    public GuidField SchetPeriodID { get { return (GuidField)Fields[aSchetPeriodID]; } }
    public IntField Year { get { return (IntField)Fields[aYear]; } }
    public DateTimeField DateCreate { get { return (DateTimeField)Fields[aDateCreate]; } }
    public BoolField IsClosed { get { return (BoolField)Fields[aIsClosed]; } }
    public ChoiceField Month { get { return (ChoiceField)Fields[chMonth]; } }
		
    /// <summary>
    /// User keeps the referenced USERS object in the field's Value, and Initialize fills it.
    /// </summary>
    public USERS User
    {
        get { return (USERS)Fields[pUser].Value; }
        set { Fields[pUser].Value = value; }
    }

    /// <summary>
    /// Without an Apartment this falls back to the inherited static GetInstance; isNew defaults to
    /// true.
    /// </summary>
    public new static SCHET_PERIOD GetInstance(bool isNew = true, Apartment apartment = null)
    {
        if (apartment == null)
            return (SCHET_PERIOD)GetInstance(_Entity, isNew);
        return (SCHET_PERIOD)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Finds an existing period by primaryKey through the same routing.
    /// </summary>
    public new static SCHET_PERIOD GetInstance(object primaryKey, Apartment apartment = null)
    {
        if (apartment == null)
            return (SCHET_PERIOD)GetInstance(_Entity, primaryKey);
        return (SCHET_PERIOD)apartment.GetInstance(_Entity, primaryKey);
    }

    /// <summary>
    /// Calls base.Initialize first and then sets DateCreate and User, so these two values are
    /// written after anything the base initialization assigns.
    /// </summary>
    protected override void Initialize()
    {
        base.Initialize();
        // The timestamp comes from LocalConfiguration.GetDateTime, so the creation time follows
        // the clock that configuration supplies.
        this.DateCreate.Value = LocalConfiguration.GetDateTime();
        // Stores the current user's USERS counterpart; casting null to Apartment selects the
        // GetTheSame overload that takes an Apartment.
        this.User = LocalConfiguration.CurrentUser.GetTheSame<USERS>((Apartment)null);
    }

    #endregion

    #region Constants

    /// <summary>
    /// The same name strings appear in SCHET_PERIOD_HISTORY, which repeats these columns.
    /// </summary>
    public const string aSchetPeriodID = "SchetPeriodID";
    public const string aYear = "Year";
    public const string aDateCreate = "DateCreate";
    public const string aIsClosed = "IsClosed";
    public const string chMonth = "Month";
    public const string pUser = "User";
    public const string ObjectDescription = "Отчётный период реестров счетов";
    public const string _Entity = "IES.SCHET_PERIOD";
		
    /// <summary>
    /// StepString wrappers built once from the name constants above.
    /// </summary>
    public static readonly StepString siaSchetPeriodID = new StepString(aSchetPeriodID);
    public static readonly StepString siaYear = new StepString(aYear);
    public static readonly StepString siaDateCreate = new StepString(aDateCreate);
    public static readonly StepString siaIsClosed = new StepString(aIsClosed);
    public static readonly StepString sichMonth = new StepString(chMonth);
    public static readonly StepString sipUser = new StepString(pUser);
		   
		
    /// <summary>
    /// Month codes run from 1 for January to 12 for December with no zero entry.
    /// </summary>
    public static class _Month
    {
      ///<summary>
      ///Январь
      ///</summary>
      public const int _1 = 1; 
      ///<summary>
      ///Февраль
      ///</summary>
      public const int _2 = 2; 
      ///<summary>
      ///Март
      ///</summary>
      public const int _3 = 3; 
      ///<summary>
      ///Апрель
      ///</summary>
      public const int _4 = 4; 
      ///<summary>
      ///Май
      ///</summary>
      public const int _5 = 5; 
      ///<summary>
      ///Июнь
      ///</summary>
      public const int _6 = 6; 
      ///<summary>
      ///Июль
      ///</summary>
      public const int _7 = 7; 
      ///<summary>
      ///Август
      ///</summary>
      public const int _8 = 8; 
      ///<summary>
      ///Сентябрь
      ///</summary>
      public const int _9 = 9; 
      ///<summary>
      ///Октябрь
      ///</summary>
      public const int _10 = 10; 
      ///<summary>
      ///Ноябрь
      ///</summary>
      public const int _11 = 11; 
      ///<summary>
      ///Декабрь
      ///</summary>
      public const int _12 = 12; 
    }
    #endregion

  }
}
