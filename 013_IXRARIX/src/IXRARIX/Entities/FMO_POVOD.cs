using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
  /// IES.Entities.FMO_POVOD<br>
  /// Имя в БД - FMO_POVOD<br><br>
  /// Справочник медицинских показаний для направления в ФМО<br> 
	[Serializable()]
  public class FMO_POVOD : IESDataObject
  {
    #region Имена атрибутов
    /// Имя атрибута "FmoPovodID"
    public const string aFmoPovodID = "FmoPovodID";
    /// Имя атрибута "Name"
    public const string aName = "Name";
    /// Имя атрибута "NameShort"
    public const string aNameShort = "NameShort";
    /// Имя атрибута "Code"
    public const string aCode = "Code";
    /// Имя атрибута "Datebeg"
    public const string aDatebeg = "Datebeg";
    /// Имя атрибута "Dateend"
    public const string aDateend = "Dateend";

    /// Описания атрибутов
    public static readonly StepString
      siaFmoPovodID = new StepString("FmoPovodID"),
      siaName = new StepString("Name"),
      siaNameShort = new StepString("NameShort"),
      siaCode = new StepString("Code"),
      siaDatebeg = new StepString("Datebeg"),
      siaDateend = new StepString("Dateend")
      ;

    #endregion

    /// <summary>
    /// Константа ObjectDescription.<br>
    /// Справочник медицинских показаний для направления в ФМО
    /// </summary>
    public const string ObjectDescription = "Справочник медицинских показаний для направления в ФМО";
    /// <summary>
    /// Константа - IIP сущности
    /// </summary>
    public const string _Entity = "IES.FMO_POVOD";

    #region Конструкторы
    /// <summary>
    /// Конструктор объекта
    /// </summary>
    public FMO_POVOD() : base("IES.FMO_POVOD")
    {
    }

    /// <summary>
    /// Конструктор объекта.
    /// Не использовать напрямую.
    /// </summary>
    /// <param name="DataName">DataName</param>
    protected FMO_POVOD(string DataName) : base(DataName)
    {
    }

    /// <summary>
    /// Конструктор объекта по заранее созданному описанию и Apartment
    /// </summary>
    /// <param name="od">Объект, содержащий описание сущности</param>
    /// <param name="apartment">Квартира, в рамках которой создается и живет сущность</param>
    /// <param name="pkValue">Значение первичного ключа</param>
    protected FMO_POVOD(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
    {
    }

    /// <summary>
    /// As you know, this constructor is used for deserialized object, wow!
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    protected FMO_POVOD(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    /// <summary>
    /// Создает экземпляр дочернего класса объекта для данной сущности.
    /// Вызывается из метода BaseObject.GetInstance.
    /// Не использовать напрямую.
    /// </summary>
    /// <param name="od">Описание объекта</param>
    /// <param name="apartment">Квартира</param>
    /// <param name="pkValue">Значение первичного ключа</param>
    /// <returns></returns>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      // The base GetInstance depends on this factory to produce the concrete FMO_POVOD. The casts
      // in the GetInstance methods assume exactly this type.
      return new FMO_POVOD(od, apartment, pkValue);
    }

    /// <summary>
    /// Создает экземпляр класса BaseObject или его дочернего класса.
    /// Не использовать напрямую.
    /// </summary>
    /// <returns>Созданный экземпляр класса</returns>
    protected override BaseObject KernelGetObject()
    {
      // The copy keeps this instance's DataName rather than the literal entity name.
      return new FMO_POVOD(DataName);
    }
    #endregion

    #region Доступ к атрибутам (Аксессоры)
    /// <example>
    /// Доступ к атрибуту [FmoPovodID]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// GuidField fldFmoPovodID = BaseObj.FmoPovodID;
    /// </code>
    /// </example>
    public GuidField FmoPovodID { get { return (GuidField)Fields[aFmoPovodID]; } }

    /// <example>
    /// Доступ к атрибуту [Name]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// StringField fldName = BaseObj.Name;
    /// </code>
    /// </example>
    public StringField Name { get { return (StringField)Fields[aName]; } }

    /// <example>
    /// Доступ к атрибуту [NameShort]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// StringField fldNameShort = BaseObj.NameShort;
    /// </code>
    /// </example>
    public StringField NameShort { get { return (StringField)Fields[aNameShort]; } }

    /// <example>
    /// Доступ к атрибуту [Code]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// IntField fldCode = BaseObj.Code;
    /// </code>
    /// </example>
    public IntField Code { get { return (IntField)Fields[aCode]; } }

    /// <example>
    /// Доступ к атрибуту [Datebeg]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// DateTimeField fldDatebeg = BaseObj.Datebeg;
    /// </code>
    /// </example>
    public DateTimeField Datebeg { get { return (DateTimeField)Fields[aDatebeg]; } }

    /// <example>
    /// Доступ к атрибуту [Dateend]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// DateTimeField fldDateend = BaseObj.Dateend;
    /// </code>
    /// </example>
    public DateTimeField Dateend { get { return (DateTimeField)Fields[aDateend]; } }

    #endregion

    #region Методы из BaseObject

    /// <summary>
    /// Возвращает экземпляр объекта сущности IES.FMO_POVOD<br>
    /// </summary>
    /// <param name="isNew">
    /// Признак "Новый" для экземпляра возвращаемого объекта.
    /// Если <c>isNew = true</c> новый объект сохренен не будет.
    /// Если <c>isNew = false</c>, objQuickKey не задан, то объект будет загружен из БД по текущему значению первичного ключа,
    /// если значение первичного ключа не задано, то объект будет создан со значением первичного ключа = <c>null</c>.
    /// Если <c>isNew = false</c>, objQuickKey задан, то значение первичного ключа будет браться из него.
    /// Для удобства назначения объекту значения первичного ключа отрицательного числа для связанных объектов, сформированных в памяти.
    /// Core_BaseObject_GetInstance_1
    /// </param>
    /// <param name="apartment">Квартира, в рамках которой создается и живет объект. В случае null - Квартира - по умолчанию</param>  	
    public static FMO_POVOD GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // A null apartment means the static base lookup and the default apartment. A non-null
      // apartment owns the instance that is created.
      if (apartment == null)
      {
        // The cast requires _Entity to resolve to FMO_POVOD. Otherwise InvalidCastException is
        // thrown.
        return (FMO_POVOD)GetInstance(_Entity, isNew);
      }
      else
        return (FMO_POVOD)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Возвращает экземпляр объекта сущности IES.FMO_POVOD<br>
    /// </summary>
    /// <param name="primaryKey">
    /// Значение первичного ключа, для загрузы объекта из БД. 
    /// </param>
    /// <param name="apartment">Квартира, в рамках которой создается и живет объект. В случае null - Квартира - по умолчанию</param>  	
    public static FMO_POVOD GetInstance(object primaryKey, Apartment apartment = null)
    {
      // This overload loads by key with the same apartment fallback. The class sets no initial
      // attribute values, so every field starts in whatever state the base leaves it.
      if (apartment == null)
      {
        // The key has to suit FmoPovodID, which is a GuidField.
        return (FMO_POVOD)GetInstance(_Entity, primaryKey);
      }
      else
        return (FMO_POVOD)apartment.GetInstance(_Entity, primaryKey);
    }
    #endregion

  }
}
