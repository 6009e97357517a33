/*
 * Gives SCHET_LOAD_HISTORY records a typed shape over the GEst data-object framework by extending
 * LOAD_HISTORY with scalar fields, three choice fields, an ERROR_SCHET_FILE reference and two
 * child lists. Each property looks up its field in the inherited Fields collection by a name
 * constant from the Constants region and casts it, so the string constants, their StepString
 * wrappers and the properties have to stay in step. Callers get instances from the static
 * GetInstance overloads, which go either through the inherited static lookup or through a given
 * Apartment. The framework builds further instances through the KernelGetObject overrides.
 * DefineCommands takes the create and delete commands out of whatever the base class offers.
 */
using System;
using System.Runtime.Serialization;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;
using GEst.Description;
using RaldaVia.Entities;

namespace IXRARIX.Entities   {
  /// <summary>
  /// Serializable works with the protected SerializationInfo constructor, which hands the stored
  /// data straight to the base class so the runtime can rebuild the object.
  /// </summary>
  [Serializable]
  public class SCHET_LOAD_HISTORY : LOAD_HISTORY
  {
    #region Constructors
		
    
    /// <summary>
    /// Passes the _Entity constant as the data name, so a plain new produces an object for
    /// IES.SCHET_LOAD_HISTORY.
    /// </summary>
    public SCHET_LOAD_HISTORY() : base(_Entity){}

    protected SCHET_LOAD_HISTORY(string DataName)
              : base(DataName){}

    protected SCHET_LOAD_HISTORY(IObjectDescription od, Apartment apartment, object pkValue)
              : base(od, apartment, pkValue){}

    protected SCHET_LOAD_HISTORY(SerializationInfo info, StreamingContext context)
              : base(info, context){}

    #endregion

    #region Create retrieval functions
		
    /// <summary>
    /// Factory hook for the base class: it returns this subclass, so base code that creates objects
    /// through the hook gets a SCHET_LOAD_HISTORY rather than a bare base instance.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
        return new SCHET_LOAD_HISTORY(od, apartment, pkValue);
    }

    /// <summary>
    /// The parameterless variant reuses this object's DataName, so the new object carries the same
    /// data name as the one it was made from.
    /// </summary>
    protected override BaseObject KernelGetObject()
    {
        return new SCHET_LOAD_HISTORY(DataName);
    }
    
    #endregion

    #region Custom part
		
    /// <summary>
    /// Each accessor indexes Fields by its name constant and casts the result. If a field stored
    /// under that name has a different type, the cast throws InvalidCastException.
    /// </summary>
    public StringField FileName { get { return (StringField)Fields[aFileName]; } }
/// <summary>
/// Marked Obsolete with a message that points callers to LOAD_HISTORY.ObjectID. The getter still
/// reads the field named Schet.
/// </summary>
[Obsolete("Вместо него используйте LOAD_HISTORY.ObjectID")]    public GuidField Schet { get { return (GuidField)Fields[aSchet]; } }
    public StringField NSCHET { get { return (StringField)Fields[aNSCHET]; } }
    public DateTimeField DSCHET { get { return (DateTimeField)Fields[aDSCHET]; } }
    public IntField SluchCount { get { return (IntField)Fields[aSluchCount]; } }
    public DecimalField SUMV { get { return (DecimalField)Fields[aSUMV]; } }
    public StringField C_OKATO1 { get { return (StringField)Fields[aC_OKATO1]; } }
    public StringField CodeMO { get { return (StringField)Fields[aCodeMO]; } }
    public DateTimeField DATA { get { return (DateTimeField)Fields[aDATA]; } }
    public IntField YEAR { get { return (IntField)Fields[aYEAR]; } }
    public StringField SchetTypeName { get { return (StringField)Fields[aSchetTypeName]; } }
    public StringField CODE { get { return (StringField)Fields[aCODE]; } }
    public StringField PLAT { get { return (StringField)Fields[aPLAT]; } }
    public BoolField IsReloaded { get { return (BoolField)Fields[aIsReloaded]; } }
    /// <summary>
    /// These choice fields hold the integer codes listed in the nested _LoadResult, _LoadType and
    /// _MONTH classes below.
    /// </summary>
    public ChoiceField LoadResult { get { return (ChoiceField)Fields[chLoadResult]; } }
    public ChoiceField LoadType { get { return (ChoiceField)Fields[chLoadType]; } }
    public ChoiceField MONTH { get { return (ChoiceField)Fields[chMONTH]; } }
		
    /// <summary>
    /// Unlike the field accessors, this works with the object held in the field's Value. The getter
    /// casts that Value to ERROR_SCHET_FILE, so a null Value reads back as null, and the setter
    /// writes the object into the same Value.
    /// </summary>
    public ERROR_SCHET_FILE ErrorSchetFile
    {
        get { return (ERROR_SCHET_FILE)Fields[lErrorSchetFile].Value; }
        set { Fields[lErrorSchetFile].Value = value; }
    }
		
    /// <summary>
    /// Child lists come back as the field object itself, cast to ChildList, rather than through its
    /// Value.
    /// </summary>
    public ChildList SlhErrors { get { return (ChildList)Fields[cSlhErrors]; } }
    public ChildList FlkDocuments { get { return (ChildList)Fields[cFlkDocuments]; } }

    /// <summary>
    /// With no Apartment the request goes to the inherited static GetInstance by entity name;
    /// otherwise the given Apartment handles it. The new modifier hides the base member so callers
    /// get a typed result, and isNew defaults to true.
    /// </summary>
    public new static SCHET_LOAD_HISTORY GetInstance(bool isNew = true, Apartment apartment = null)
    {
        if (apartment == null)
            return (SCHET_LOAD_HISTORY)GetInstance(_Entity, isNew);
        return (SCHET_LOAD_HISTORY)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Same routing as the overload above, but finds an existing record by primaryKey; the cast
    /// assumes the lookup returns this type.
    /// </summary>
    public new static SCHET_LOAD_HISTORY GetInstance(object primaryKey, Apartment apartment = null)
    {
        if (apartment == null)
            return (SCHET_LOAD_HISTORY)GetInstance(_Entity, primaryKey);
        return (SCHET_LOAD_HISTORY)apartment.GetInstance(_Entity, primaryKey);
    }
	
    /// <summary>
    /// Base commands are defined first and only then are the new and delete commands removed by
    /// name, so this entity's command list lacks both. The removal must come after the base call
    /// because it can only take out commands already in the collection.
    /// </summary>
    public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
    {
        base.DefineCommands(collection, bo, context, requestType);
        collection.RemoveByName(NewObjectCommandName);
        collection.RemoveByName(DeleteObjectCommandName);
    }

    #endregion

    #region Constants

    /// <summary>
    /// Field names used as keys into Fields; every property and StepString below reads its field
    /// through these exact strings.
    /// </summary>
    public const string aFileName = "FileName";
    public const string aSchet = "Schet";
    public const string aNSCHET = "NSCHET";
    public const string aDSCHET = "DSCHET";
    public const string aSluchCount = "SluchCount";
    public const string aSUMV = "SUMV";
    public const string aC_OKATO1 = "C_OKATO1";
    public const string aCodeMO = "CodeMO";
    public const string aDATA = "DATA";
    public const string aYEAR = "YEAR";
    public const string aSchetTypeName = "SchetTypeName";
    public const string aCODE = "CODE";
    public const string aPLAT = "PLAT";
    public const string aIsReloaded = "IsReloaded";
    public const string chLoadResult = "LoadResult";
    public const string chLoadType = "LoadType";
    public const string chMONTH = "MONTH";
    /// <summary>
    /// The prefixes follow the field kinds used above: ch constants go with ChoiceField properties,
    /// c constants with ChildList properties, and lErrorSchetFile with the object-valued
    /// ErrorSchetFile.
    /// </summary>
    public const string lErrorSchetFile = "ErrorSchetFile";
    public const string cSlhErrors = "SlhErrors";
    public const string cFlkDocuments = "FlkDocuments";
    /// <summary>
    /// ObjectDescription is a readable title; _Entity is the name passed to the parameterless
    /// constructor's base call and to every GetInstance call.
    /// </summary>
    public const string ObjectDescription = "История загрузок счета";
    public const string _Entity = "IES.SCHET_LOAD_HISTORY";
		
    /// <summary>
    /// One StepString per name constant, built once when the type is initialised from the same
    /// strings.
    /// </summary>
    public static readonly StepString siaFileName = new StepString(aFileName);
/// <summary>
/// Obsolete together with the Schet property; its message points to LOAD_HISTORY.siaObjectID.
/// </summary>
[Obsolete("Вместо него используйте LOAD_HISTORY.siaObjectID")]    public static readonly StepString siaSchet = new StepString(aSchet);
    public static readonly StepString siaNSCHET = new StepString(aNSCHET);
    public static readonly StepString siaDSCHET = new StepString(aDSCHET);
    public static readonly StepString siaSluchCount = new StepString(aSluchCount);
    public static readonly StepString siaSUMV = new StepString(aSUMV);
    public static readonly StepString siaC_OKATO1 = new StepString(aC_OKATO1);
    public static readonly StepString siaCodeMO = new StepString(aCodeMO);
    public static readonly StepString siaDATA = new StepString(aDATA);
    public static readonly StepString siaYEAR = new StepString(aYEAR);
    public static readonly StepString siaSchetTypeName = new StepString(aSchetTypeName);
    public static readonly StepString siaCODE = new StepString(aCODE);
    public static readonly StepString siaPLAT = new StepString(aPLAT);
    public static readonly StepString siaIsReloaded = new StepString(aIsReloaded);
    public static readonly StepString sichLoadResult = new StepString(chLoadResult);
    public static readonly StepString sichLoadType = new StepString(chLoadType);
    public static readonly StepString sichMONTH = new StepString(chMONTH);
    public static readonly StepString silErrorSchetFile = new StepString(lErrorSchetFile);
    public static readonly StepString sicSlhErrors = new StepString(cSlhErrors);
    public static readonly StepString sicFlkDocuments = new StepString(cFlkDocuments);
		
		
    /// <summary>
    /// Codes 0 through 4 stored in LoadResult; each summary gives the meaning of its code.
    /// </summary>
    public static class _LoadResult
    {
      ///<summary>
      ///Ошибки контроля
      ///</summary>
      public const int _0 = 0; 
      ///<summary>
      ///Загружен
      ///</summary>
      public const int _1 = 1; 
      ///<summary>
      ///Загрузка не выполнена
      ///</summary>
      public const int _2 = 2; 
      ///<summary>
      ///Повторная загрузка
      ///</summary>
      public const int _3 = 3; 
      ///<summary>
      ///Устаревшая версия
      ///</summary>
      public const int _4 = 4; 
    }
    /// <summary>
    /// Codes 0 through 2 stored in LoadType.
    /// </summary>
    public static class _LoadType
    {
      ///<summary>
      ///Формат СМО
      ///</summary>
      public const int _0 = 0; 
      ///<summary>
      ///Формат ТФОМС
      ///</summary>
      public const int _1 = 1; 
      ///<summary>
      ///Формат ТФОМС.Цифровой профиль
      ///</summary>
      public const int _2 = 2; 
    }
    /// <summary>
    /// Month codes run from 1 for January to 12 for December with no zero entry, the same numbering
    /// as System.DateTime.Month.
    /// </summary>
    public static class _MONTH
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
