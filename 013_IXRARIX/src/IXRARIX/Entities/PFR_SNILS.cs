/*
 * Defines the typed entity object registered under the entity name "IES.PFR_SNILS". It holds plain
 * string and date attributes plus references to a PFR_PACK, an INSURED and several reference-book
 * entities. All values live in the inherited Fields collection and are reached by string keys.
 * Instances are created by the framework through KernelGetObject and obtained by callers through
 * the static GetInstance overloads, which choose between the global factory and a supplied
 * Apartment. This class does not override GetRequiredAttributes, so its mandatory paths are
 * exactly those the base class reports.
 */
namespace IXRARIX.Entities
{
  using System;
  using GEst.Common;
  using GEst.Common.Fields;
  using GEst.Common.Collections;
  using GEst.Description;
  using GEst.Expression;
  
  
  /// <summary>
  /// Serializable; deserialization goes through the protected SerializationInfo constructor, which
  /// defers entirely to IESDataObject.
  /// </summary>
  [Serializable()]
  public class PFR_SNILS : IESDataObject
  {
    /// <summary>
    /// The a prefix marks plain attributes and the p prefix reference attributes, matching which
    /// properties return a field object and which return the referenced entity's Value; each string
    /// must equal the literal key its property uses.
    /// </summary>
    public const string aPfrSnilsID = "PfrSnilsID";
    
    public const string aSnils = "Snils";
    
    public const string aSerialNumber = "SerialNumber";
    
    public const string aFam = "Fam";
    
    public const string aIm = "Im";
    
    public const string aOtch = "Otch";
    
    public const string aDR = "DR";
    
    public const string pPfrPack = "PfrPack";
    
    public const string pInsured = "Insured";
    
    public const string pFomsMessageTypeZwi = "FomsMessageTypeZwi";
    
    public const string pF011DocumentType = "F011DocumentType";
    
    public const string pV005Sex = "V005Sex";
    
    public const string ObjectDescription = "Снилс, присланный ПФР";
    
    public const string _Entity = "IES.PFR_SNILS";
    
    /// <summary>
    /// Path steps over the same names; sipPfrPack can be combined with PFR_PACK's own steps into a
    /// longer Path, the way ZAGS_DEAD_INFO joins its pack's Status.
    /// </summary>
    public static readonly StepString siaPfrSnilsID = new StepString(aPfrSnilsID);
    
    public static readonly StepString siaSnils = new StepString(aSnils);
    
    public static readonly StepString siaSerialNumber = new StepString(aSerialNumber);
    
    public static readonly StepString siaFam = new StepString(aFam);
    
    public static readonly StepString siaIm = new StepString(aIm);
    
    public static readonly StepString siaOtch = new StepString(aOtch);
    
    public static readonly StepString siaDR = new StepString(aDR);
    
    public static readonly StepString sipPfrPack = new StepString(pPfrPack);
    
    public static readonly StepString sipInsured = new StepString(pInsured);
    
    public static readonly StepString sipFomsMessageTypeZwi = new StepString(pFomsMessageTypeZwi);
    
    public static readonly StepString sipF011DocumentType = new StepString(pF011DocumentType);
    
    public static readonly StepString sipV005Sex = new StepString(pV005Sex);
    
    /// <summary>
    /// Конструктор
    /// </summary>
    public PFR_SNILS() : 
        base(_Entity)
    {
    }
    
    /// <summary>
    /// Конструктор создания объекта с парметрами
    /// </summary>
    /// <param name="DataName">Имя сущности</param>
    protected PFR_SNILS(string DataName) : 
        base(DataName)
    {
    }
    
    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="od">Описатель объекта</param>
    /// <param name="apartment">Ссылка на контекст данных</param>
    /// <param name="pkValue">Значение первичного ключа</param>
    protected PFR_SNILS(IObjectDescription od, Apartment apartment, object pkValue) : 
        base(od, apartment, pkValue)
    {
    }
    
    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="info">Информация</param>
    /// <param name="context">Контекст</param>
    protected PFR_SNILS(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
        base(info, context)
    {
    }
    
    /// <summary>
    /// Создать пустой объект для ядра
    /// </summary>
    /// <param name="od">Описатель объекта</param>
    /// <param name="apartment">Ссылка на контекст данных</param>
    /// <param name="pkValue">Значение первичного ключа</param>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
    {
      // Keeps the kernel producing PFR_SNILS objects, so the casts in GetInstance and in other
      // entities' reference properties succeed.
      return new PFR_SNILS(od, apartment, pkValue);
    }
    
    /// <summary>
    /// Создать пустой объект для ядра
    /// </summary>
    protected override BaseObject KernelGetObject()
    {
      // Carries the current DataName into the blank copy instead of the constant, so a subclass
      // built with another entity name keeps that name.
      return new PFR_SNILS(DataName);
    }
    
    #region Описание полей
#region Короткий идентификатор Снилс
    /// <summary>
    ///  Короткий идентификатор Снилс
    /// </summary>
    public GuidField PfrSnilsID
    {
      get
      {
        // Each getter returns the field object itself, so callers read and set the value through
        // that object; a key absent from Fields or a different field class makes the getter fail.
        return (GuidField)Fields["PfrSnilsID"];
      }
    }
    #endregion
    public StringField Snils
    {
      get
      {
        return (StringField)Fields["Snils"];
      }
    }
    public StringField SerialNumber
    {
      get
      {
        return (StringField)Fields["SerialNumber"];
      }
    }
    public StringField Fam
    {
      get
      {
        return (StringField)Fields["Fam"];
      }
    }
    public StringField Im
    {
      get
      {
        return (StringField)Fields["Im"];
      }
    }
    public StringField Otch
    {
      get
      {
        return (StringField)Fields["Otch"];
      }
    }
    public DateTimeField DR
    {
      get
      {
        // DR is stored as a DateTimeField, unlike the string attributes above, so it is read and
        // written as a date through that field object.
        return (DateTimeField)Fields["DR"];
      }
    }
    public PFR_PACK PfrPack
    {
      get
      {
        // Links the record to the PFR_PACK entity; setting null clears the link, and the getter's
        // cast throws if the field holds an object of another entity type.
        return ((PFR_PACK)(Fields["PfrPack"].Value));
      }
      set
      {
        Fields["PfrPack"].Value = value;
      }
    }
    /// <summary>
    ///  Ссылка на объеккт "Застрахованное лицо"
    /// </summary>
    public INSURED Insured
    {
      get
      {
        // The setter assigns the INSURED straight to the field's Value; whether it is validated or
        // saved depends on the field and the apartment, not on this property.
        return ((INSURED)(Fields["Insured"].Value));
      }
      set
      {
        Fields["Insured"].Value = value;
      }
    }
    /// <summary>
    /// Ссылка на объект справочника
    /// </summary>
    public FOMS_MESSAGE_TYPE_ZWI FomsMessageTypeZwi
    {
      get
      {
        return ((FOMS_MESSAGE_TYPE_ZWI)(Fields["FomsMessageTypeZwi"].Value));
      }
      set
      {
        Fields["FomsMessageTypeZwi"].Value = value;
      }
    }
    /// <summary>
    ///  Ссылка на объект справочника
    /// </summary>
    public F011_DOCUMENT_TYPE F011DocumentType
    {
      get
      {
        return ((F011_DOCUMENT_TYPE)(Fields["F011DocumentType"].Value));
      }
      set
      {
        Fields["F011DocumentType"].Value = value;
      }
    }
    public V005_SEX V005Sex
    {
      get
      {
        return ((V005_SEX)(Fields["V005Sex"].Value));
      }
      set
      {
        Fields["V005Sex"].Value = value;
      }
    }
    #endregion
    
    /// <summary>
    /// Вернуть справочник
    /// </summary>
    /// <param name="isNew">создавать ли новый объект</param>
    /// <param name="apartment">контекст, в котором создается объект</param>
    /// <returns>Справочник</returns>
    public static new PFR_SNILS GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // Null apartment means the global BaseObject factory; otherwise the supplied apartment is
      // asked, so the object belongs to that data context.
      if ((apartment == null))
      {
        return ((PFR_SNILS)(BaseObject.GetInstance(_Entity, isNew)));
      }
      else
      {
        return ((PFR_SNILS)(apartment.GetInstance(_Entity, isNew)));
      }
    }
    
    /// <summary>
    /// Вернуть справочник
    /// </summary>
    /// <param name="primaryKey">первичный ключ объекта</param>
    /// <param name="apartment">контекст, в котором создается объект</param>
    /// <returns>Справочник</returns>
    public static new PFR_SNILS GetInstance(object primaryKey, Apartment apartment = null)
    {
      // A primaryKey argument of any non-bool type selects this overload, because the first
      // overload only accepts a bool.
      if ((apartment == null))
      {
        return ((PFR_SNILS)(BaseObject.GetInstance(_Entity, primaryKey)));
      }
      else
      {
        return ((PFR_SNILS)(apartment.GetInstance(_Entity, primaryKey)));
      }
    }
	}
}
