using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
  /// IES.Entities.FMO_RESH_HMP<br>
  /// Имя в БД - FMO_RESH_HMP<br><br>
  /// Справочник решений ВК ФМО по ВМП<br> 
	[Serializable()]
  public class FMO_RESH_HMP : IESDataObject
  {
    #region Имена атрибутов
    /// Имя атрибута "FmoReshHmpID"
    public const string aFmoReshHmpID = "FmoReshHmpID";
    /// Имя атрибута "Code"
    public const string aCode = "Code";
    /// Имя атрибута "NameShort"
    public const string aNameShort = "NameShort";
    /// Имя атрибута "Datebeg"
    public const string aDatebeg = "Datebeg";
    /// Имя атрибута "Dateend"
    public const string aDateend = "Dateend";
    /// Имя атрибута "Name"
    public const string aName = "Name";

    /// Описания атрибутов
    public static readonly StepString
      siaFmoReshHmpID = new StepString("FmoReshHmpID"),
      siaCode = new StepString("Code"),
      siaNameShort = new StepString("NameShort"),
      siaDatebeg = new StepString("Datebeg"),
      siaDateend = new StepString("Dateend"),
      siaName = new StepString("Name")
      ;

    #endregion

    /// <summary>
    /// Константа ObjectDescription.<br>
    /// Справочник решений ВК ФМО по ВМП
    /// </summary>
    public const string ObjectDescription = "Справочник решений ВК ФМО по ВМП";
    /// <summary>
    /// Константа - IIP сущности
    /// </summary>
    public const string _Entity = "IES.FMO_RESH_HMP";

    #region Конструкторы
    /// <summary>
    /// Конструктор объекта
    /// </summary>
    public FMO_RESH_HMP() : base("IES.FMO_RESH_HMP")
    {
    }

    /// <summary>
    /// Конструктор объекта.
    /// Не использовать напрямую.
    /// </summary>
    /// <param name="DataName">DataName</param>
    protected FMO_RESH_HMP(string DataName) : base(DataName)
    {
    }

    /// <summary>
    /// Конструктор объекта по заранее созданному описанию и Apartment
    /// </summary>
    /// <param name="od">Объект, содержащий описание сущности</param>
    /// <param name="apartment">Квартира, в рамках которой создается и живет сущность</param>
    /// <param name="pkValue">Значение первичного ключа</param>
    protected FMO_RESH_HMP(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
    {
    }

    /// <summary>
    /// As you know, this constructor is used for deserialized object, wow!
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    protected FMO_RESH_HMP(SerializationInfo info, StreamingContext context) : base(info, context)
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
      // The base GetInstance creates objects through this factory, so it must return FMO_RESH_HMP.
      // The casts in the static methods below depend on that.
      return new FMO_RESH_HMP(od, apartment, pkValue);
    }

    /// <summary>
    /// Создает экземпляр класса BaseObject или его дочернего класса.
    /// Не использовать напрямую.
    /// </summary>
    /// <returns>Созданный экземпляр класса</returns>
    protected override BaseObject KernelGetObject()
    {
      // The new instance keeps this object's DataName rather than the fixed entity name.
      return new FMO_RESH_HMP(DataName);
    }
    #endregion

    #region Доступ к атрибутам (Аксессоры)
    /// <example>
    /// Доступ к атрибуту [FmoReshHmpID]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// GuidField fldFmoReshHmpID = BaseObj.FmoReshHmpID;
    /// </code>
    /// </example>
    public GuidField FmoReshHmpID { get { return (GuidField)Fields[aFmoReshHmpID]; } }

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
    /// Доступ к атрибуту [NameShort]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// StringField fldNameShort = BaseObj.NameShort;
    /// </code>
    /// </example>
    public StringField NameShort { get { return (StringField)Fields[aNameShort]; } }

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

    /// <example>
    /// Доступ к атрибуту [Name]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// StringField fldName = BaseObj.Name;
    /// </code>
    /// </example>
    public StringField Name { get { return (StringField)Fields[aName]; } }

    #endregion

    #region Методы из BaseObject

    /// <summary>
    /// Возвращает экземпляр объекта сущности IES.FMO_RESH_HMP<br>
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
    public static FMO_RESH_HMP GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // Without an apartment, the static base lookup with its default apartment is used. With an
      // apartment, the instance is created and lives in it.
      if (apartment == null)
      {
        // This cast is valid only while _Entity resolves to FMO_RESH_HMP. A mismatch throws
        // InvalidCastException.
        return (FMO_RESH_HMP)GetInstance(_Entity, isNew);
      }
      else
        return (FMO_RESH_HMP)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Возвращает экземпляр объекта сущности IES.FMO_RESH_HMP<br>
    /// </summary>
    /// <param name="primaryKey">
    /// Значение первичного ключа, для загрузы объекта из БД. 
    /// </param>
    /// <param name="apartment">Квартира, в рамках которой создается и живет объект. В случае null - Квартира - по умолчанию</param>  	
    public static FMO_RESH_HMP GetInstance(object primaryKey, Apartment apartment = null)
    {
      // This is the key-based load, with the same apartment fallback. No Initialize override
      // exists here, so no attribute is given a starting value by this class.
      if (apartment == null)
      {
        // The key has to match the GuidField FmoReshHmpID.
        return (FMO_RESH_HMP)GetInstance(_Entity, primaryKey);
      }
      else
        return (FMO_RESH_HMP)apartment.GetInstance(_Entity, primaryKey);
    }
    #endregion

  }
}
