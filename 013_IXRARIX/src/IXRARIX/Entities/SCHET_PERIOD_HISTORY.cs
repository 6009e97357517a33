/*
 * Gives SCHET_PERIOD_HISTORY records a typed shape. They carry the same Year, Month, IsClosed,
 * DateCreate and User fields as SCHET_PERIOD, under the same names. They add a SchetPeriodID, an
 * integer HistoryID, a ChangeType held as an ENUMS object and a CHANGESET reference. Field access,
 * factory hooks and Apartment-aware GetInstance follow the pattern of the other entities. Unlike
 * SCHET_PERIOD, this class has no Initialize override, so nothing here stamps DateCreate or User
 * on a new record.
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
  public class SCHET_PERIOD_HISTORY : IESDataObject
  {
    #region Constructors
		
    
    /// <summary>
    /// Uses the _Entity constant as the data name for a plain new.
    /// </summary>
    public SCHET_PERIOD_HISTORY() : base(_Entity){}

    protected SCHET_PERIOD_HISTORY(string DataName)
              : base(DataName){}

    protected SCHET_PERIOD_HISTORY(IObjectDescription od, Apartment apartment, object pkValue)
              : base(od, apartment, pkValue){}

    protected SCHET_PERIOD_HISTORY(SerializationInfo info, StreamingContext context)
              : base(info, context){}

    #endregion

    #region Create retrieval functions
		
    /// <summary>
    /// Factory hooks that let the base class create SCHET_PERIOD_HISTORY instances, either keyed or
    /// by reusing DataName.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
        return new SCHET_PERIOD_HISTORY(od, apartment, pkValue);
    }

    protected override BaseObject KernelGetObject()
    {
        return new SCHET_PERIOD_HISTORY(DataName);
    }
    
    #endregion

    #region Custom part
		
    /// <summary>
    /// HistoryID is an IntField, while SchetPeriodID is a plain Guid field rather than a link to a
    /// SCHET_PERIOD object.
    /// </summary>
    public IntField HistoryID { get { return (IntField)Fields[aHistoryID]; } }
    public GuidField SchetPeriodID { get { return (GuidField)Fields[aSchetPeriodID]; } }
    public IntField Year { get { return (IntField)Fields[aYear]; } }
    public DateTimeField DateCreate { get { return (DateTimeField)Fields[aDateCreate]; } }
    public BoolField IsClosed { get { return (BoolField)Fields[aIsClosed]; } }
    /// <summary>
    /// Month uses the same 1 to 12 codes as SCHET_PERIOD, listed in _Month below.
    /// </summary>
    public ChoiceField Month { get { return (ChoiceField)Fields[chMonth]; } }
		
    /// <summary>
    /// User, ChangeType and Changeset keep referenced objects in the field's Value. Each getter
    /// casts that Value, so a null Value reads back as null and a value of another type throws
    /// InvalidCastException.
    /// </summary>
    public USERS User
    {
        get { return (USERS)Fields[pUser].Value; }
        set { Fields[pUser].Value = value; }
    }
		
    /// <summary>
    /// ChangeType is typed as an ENUMS object, not as an integer choice field like Month.
    /// </summary>
    public ENUMS ChangeType
    {
        get { return (ENUMS)Fields[pChangeType].Value; }
        set { Fields[pChangeType].Value = value; }
    }
		
    public CHANGESET Changeset
    {
        get { return (CHANGESET)Fields[pChangeset].Value; }
        set { Fields[pChangeset].Value = value; }
    }

    /// <summary>
    /// Without an Apartment this falls back to the inherited static GetInstance; isNew defaults to
    /// true.
    /// </summary>
    public new static SCHET_PERIOD_HISTORY GetInstance(bool isNew = true, Apartment apartment = null)
    {
        if (apartment == null)
            return (SCHET_PERIOD_HISTORY)GetInstance(_Entity, isNew);
        return (SCHET_PERIOD_HISTORY)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Finds an existing history row by primaryKey through the same routing.
    /// </summary>
    public new static SCHET_PERIOD_HISTORY GetInstance(object primaryKey, Apartment apartment = null)
    {
        if (apartment == null)
            return (SCHET_PERIOD_HISTORY)GetInstance(_Entity, primaryKey);
        return (SCHET_PERIOD_HISTORY)apartment.GetInstance(_Entity, primaryKey);
    }

    #endregion

    #region Constants

    /// <summary>
    /// The repeated column names equal those in SCHET_PERIOD, so the name constants of either class
    /// address the same field names.
    /// </summary>
    public const string aHistoryID = "HistoryID";
    public const string aSchetPeriodID = "SchetPeriodID";
    public const string aYear = "Year";
    public const string aDateCreate = "DateCreate";
    public const string aIsClosed = "IsClosed";
    public const string chMonth = "Month";
    public const string pUser = "User";
    public const string pChangeType = "ChangeType";
    public const string pChangeset = "Changeset";
    /// <summary>
    /// ObjectDescription is a readable title; _Entity is the name used by the constructor and by
    /// both GetInstance overloads.
    /// </summary>
    public const string ObjectDescription = "Отчётный период реестров счетов  - история изменений";
    public const string _Entity = "IES.SCHET_PERIOD_HISTORY";
		
    /// <summary>
    /// StepString wrappers built once from the name constants above.
    /// </summary>
    public static readonly StepString siaHistoryID = new StepString(aHistoryID);
    public static readonly StepString siaSchetPeriodID = new StepString(aSchetPeriodID);
    public static readonly StepString siaYear = new StepString(aYear);
    public static readonly StepString siaDateCreate = new StepString(aDateCreate);
    public static readonly StepString siaIsClosed = new StepString(aIsClosed);
    public static readonly StepString sichMonth = new StepString(chMonth);
    public static readonly StepString sipUser = new StepString(pUser);
    public static readonly StepString sipChangeType = new StepString(pChangeType);
    public static readonly StepString sipChangeset = new StepString(pChangeset);
		   
		
    /// <summary>
    /// Repeats the 1 to 12 codes of SCHET_PERIOD._Month. Keeping both lists identical keeps a
    /// copied Month value meaning the same month.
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
