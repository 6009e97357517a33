/*
 * Defines the typed entity object registered under the entity name "IES.PFR_PACK". Each stored
 * attribute is exposed through a property that looks up the shared Fields collection by a string
 * key and casts the result to a concrete field class or to a referenced entity type. The framework
 * makes blank instances through the two KernelGetObject overrides. Callers get instances through
 * the static GetInstance overloads, which route to the global BaseObject factory or to a given
 * Apartment. GetRequiredAttributes adds the PfrAdditionalFile link to the base list of mandatory
 * paths, but only during command validation.
 */
namespace IXRARIX.Entities
{
  using System;
  using GEst;
  using GEst.Common;
  using GEst.Common.Fields;
  using GEst.Common.Collections;
  using GEst.Description;
  using GEst.Expression;
  
  
  /// <summary>
  /// Marked serializable; the protected constructor taking SerializationInfo and StreamingContext
  /// hands deserialization straight to the base class without reading any state of its own.
  /// </summary>
  [Serializable()]
  public class PFR_PACK : IESDataObject
  {
    /// <summary>
    /// Each constant must equal the literal key its property reads from Fields, because the
    /// properties use string literals rather than these constants, so renaming one without the
    /// other makes the lookup miss.
    /// </summary>
    public const string aPfrPackID = "PfrPackID";
    
    public const string aRecieveDate = "RecieveDate";
    
    public const string aMessageXML = "MessageXML";
    
    public const string aMessageName = "MessageName";
    
    public const string aYear = "Year";
    
    public const string aKvartal = "Kvartal";
    
    public const string aFoundCount = "FoundCount";
    
    public const string aNotFoundCount = "NotFoundCount";
    
    public const string pWorker = "Worker";
    
    public const string pOperation = "Operation";
    
    public const string lPfrFile = "PfrFile";
    
    public const string lPfrAdditionalFile = "PfrAdditionalFile";
    
    public const string ObjectDescription = "Пакет обмена с ПФР";
    
    public const string _Entity = "IES.PFR_PACK";
    
    /// <summary>
    /// Path steps built once per type from the same names, so that code such as
    /// GetRequiredAttributes can add them to a PathsCollection without rebuilding them.
    /// </summary>
    public static readonly StepString siaPfrPackID = new StepString(aPfrPackID);
    
    public static readonly StepString siaRecieveDate = new StepString(aRecieveDate);
    
    public static readonly StepString siaMessageXML = new StepString(aMessageXML);
    
    public static readonly StepString siaMessageName = new StepString(aMessageName);
    
    public static readonly StepString siaYear = new StepString(aYear);
    
    public static readonly StepString siaKvartal = new StepString(aKvartal);
    
    public static readonly StepString siaFoundCount = new StepString(aFoundCount);
    
    public static readonly StepString siaNotFoundCount = new StepString(aNotFoundCount);
    
    public static readonly StepString sipWorker = new StepString(pWorker);
    
    public static readonly StepString sipOperation = new StepString(pOperation);
    
    public static readonly StepString silPfrFile = new StepString(lPfrFile);
    
    public static readonly StepString silPfrAdditionalFile = new StepString(lPfrAdditionalFile);
    
    /// <summary>
    /// Конструктор
    /// </summary>
    public PFR_PACK() : 
        base(_Entity)
    {
    }
    
    /// <summary>
    /// Конструктор создания объекта с парметрами
    /// </summary>
    /// <param name="DataName">Имя сущности</param>
    protected PFR_PACK(string DataName) : 
        base(DataName)
    {
    }
    
    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="od">Описатель объекта</param>
    /// <param name="apartment">Ссылка на контекст данных</param>
    /// <param name="pkValue">Значение первичного ключа</param>
    protected PFR_PACK(IObjectDescription od, Apartment apartment, object pkValue) : 
        base(od, apartment, pkValue)
    {
    }
    
    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="info">Информация</param>
    /// <param name="context">Контекст</param>
    protected PFR_PACK(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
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
      // Returns this subclass rather than the base type, so an object the framework materializes
      // for this entity passes the PFR_PACK casts in GetInstance.
      return new PFR_PACK(od, apartment, pkValue);
    }
    
    /// <summary>
    /// Создать пустой объект для ядра
    /// </summary>
    protected override BaseObject KernelGetObject()
    {
      // Passes the current DataName on, so a blank copy keeps whatever entity name this instance
      // was built with, including one given to the protected string constructor.
      return new PFR_PACK(DataName);
    }
    
    #region Описание полей
#region Короткий идентификатор пакета
    /// <summary>
    ///  Короткий идентификатор пакета
    /// </summary>
    public GuidField PfrPackID
    {
      get
      {
        // The cast throws InvalidCastException if the entity description gives PfrPackID a field
        // class other than GuidField; every typed property below relies on the same match between
        // key and class.
        return (GuidField)Fields["PfrPackID"];
      }
    }
    #endregion
    public DateTimeField RecieveDate
    {
      get
      {
        return (DateTimeField)Fields["RecieveDate"];
      }
    }
    public StringField MessageXML
    {
      get
      {
        return (StringField)Fields["MessageXML"];
      }
    }
    public StringField MessageName
    {
      get
      {
        return (StringField)Fields["MessageName"];
      }
    }
    public StringField Year
    {
      get
      {
        return (StringField)Fields["Year"];
      }
    }
    public IntField Kvartal
    {
      get
      {
        return (IntField)Fields["Kvartal"];
      }
    }
    public IntField FoundCount
    {
      get
      {
        return (IntField)Fields["FoundCount"];
      }
    }
    public IntField NotFoundCount
    {
      get
      {
        return (IntField)Fields["NotFoundCount"];
      }
    }
    /// <summary>
    /// Кто загрузил пакет
    /// </summary>
    public WORKER Worker
    {
      get
      {
        // Reference properties read and write the field's Value rather than the field object; the
        // cast yields null when the reference is empty and throws if the stored object is of
        // another entity type.
        return ((WORKER)(Fields["Worker"].Value));
      }
      set
      {
        Fields["Worker"].Value = value;
      }
    }
    public OPERATION Operation
    {
      get
      {
        return ((OPERATION)(Fields["Operation"].Value));
      }
      set
      {
        Fields["Operation"].Value = value;
      }
    }
    public PFR_FILE PfrFile
    {
      get
      {
        return ((PFR_FILE)(Fields["PfrFile"].Value));
      }
      set
      {
        Fields["PfrFile"].Value = value;
      }
    }
    public PFR_ADDITIONAL_FILE PfrAdditionalFile
    {
      get
      {
        return ((PFR_ADDITIONAL_FILE)(Fields["PfrAdditionalFile"].Value));
      }
      set
      {
        Fields["PfrAdditionalFile"].Value = value;
      }
    }
    #endregion
    
    /// <summary>
    /// Вернуть справочник
    /// </summary>
    /// <param name="isNew">создавать ли новый объект</param>
    /// <param name="apartment">контекст, в котором создается объект</param>
    /// <returns>Справочник</returns>
    public static new PFR_PACK GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // With no apartment the global factory is used, otherwise the given data context creates or
      // supplies the object; isNew defaults to true, so GetInstance() with no arguments asks for a
      // new object.
      if ((apartment == null))
      {
        return ((PFR_PACK)(BaseObject.GetInstance(_Entity, isNew)));
      }
      else
      {
        return ((PFR_PACK)(apartment.GetInstance(_Entity, isNew)));
      }
    }
    
    /// <summary>
    /// Вернуть справочник
    /// </summary>
    /// <param name="primaryKey">первичный ключ объекта</param>
    /// <param name="apartment">контекст, в котором создается объект</param>
    /// <returns>Справочник</returns>
    public static new PFR_PACK GetInstance(object primaryKey, Apartment apartment = null)
    {
      // Loads by primary key with the same apartment routing as the overload above; the new
      // modifier hides the base static method, so calls through PFR_PACK get the typed result.
      if ((apartment == null))
      {
        return ((PFR_PACK)(BaseObject.GetInstance(_Entity, primaryKey)));
      }
      else
      {
        return ((PFR_PACK)(apartment.GetInstance(_Entity, primaryKey)));
      }
    }
    /// <summary>
    /// Получить список обязательных атрибутов для операции.
    /// </summary>
    public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
    {
        // Starts from the base class's collection so inherited requirements stay in force, then
        // adds to that same collection.
        PathsCollection rc = base.GetRequiredAttributes(context);
        // Only a CommandValidationContext makes the PfrAdditionalFile link mandatory; for any
        // other context type, and for a null context, the base list is returned unchanged.
        if ((context is CommandValidationContext))
        {
					rc.Add(silPfrAdditionalFile);
        }
     
        return rc;
    }
	}
}
