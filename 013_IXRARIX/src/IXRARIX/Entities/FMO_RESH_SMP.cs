using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
  /// IES.Entities.FMO_RESH_SMP<br>
  /// Имя в БД - FMO_RESH_SMP<br><br>
  /// Справочник решений ВК ФМО по специализированной МП<br> 
	[Serializable()]
  public class FMO_RESH_SMP : IESDataObject
  {
    #region Имена атрибутов
    /// Имя атрибута "FmoReshSmpID"
    public const string aFmoReshSmpID = "FmoReshSmpID";
    /// Имя атрибута "Code"
    public const string aCode = "Code";
    /// Имя атрибута "Name"
    public const string aName = "Name";
    /// Имя атрибута "Datebeg"
    public const string aDatebeg = "Datebeg";
    /// Имя атрибута "Dateend"
    public const string aDateend = "Dateend";
    /// Имя атрибута "NameShort"
    public const string aNameShort = "NameShort";

    /// Описания атрибутов
    public static readonly StepString
      siaFmoReshSmpID = new StepString("FmoReshSmpID"),
      siaCode = new StepString("Code"),
      siaName = new StepString("Name"),
      siaDatebeg = new StepString("Datebeg"),
      siaDateend = new StepString("Dateend"),
      siaNameShort = new StepString("NameShort")
      ;

    #endregion

    /// <summary>
    /// Константа ObjectDescription.<br>
    /// Справочник решений ВК ФМО по специализированной МП
    /// </summary>
    public const string ObjectDescription = "Справочник решений ВК ФМО по специализированной МП";
    /// <summary>
    /// Константа - IIP сущности
    /// </summary>
    public const string _Entity = "IES.FMO_RESH_SMP";

    #region Конструкторы
    /// <summary>
    /// Конструктор объекта
    /// </summary>
    public FMO_RESH_SMP() : base("IES.FMO_RESH_SMP")
    {
    }

    /// <summary>
    /// Конструктор объекта.
    /// Не использовать напрямую.
    /// </summary>
    /// <param name="DataName">DataName</param>
    protected FMO_RESH_SMP(string DataName) : base(DataName)
    {
    }

    /// <summary>
    /// Конструктор объекта по заранее созданному описанию и Apartment
    /// </summary>
    /// <param name="od">Объект, содержащий описание сущности</param>
    /// <param name="apartment">Квартира, в рамках которой создается и живет сущность</param>
    /// <param name="pkValue">Значение первичного ключа</param>
    protected FMO_RESH_SMP(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
    {
    }

    /// <summary>
    /// As you know, this constructor is used for deserialized object, wow!
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    protected FMO_RESH_SMP(SerializationInfo info, StreamingContext context) : base(info, context)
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
      // The base GetInstance relies on this factory returning FMO_RESH_SMP. Any other type breaks
      // the casts in the GetInstance methods.
      return new FMO_RESH_SMP(od, apartment, pkValue);
    }

    /// <summary>
    /// Создает экземпляр класса BaseObject или его дочернего класса.
    /// Не использовать напрямую.
    /// </summary>
    /// <returns>Созданный экземпляр класса</returns>
    protected override BaseObject KernelGetObject()
    {
      // This instance's DataName is reused instead of the literal entity name.
      return new FMO_RESH_SMP(DataName);
    }
    #endregion

    #region Доступ к атрибутам (Аксессоры)
    /// <example>
    /// Доступ к атрибуту [FmoReshSmpID]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// GuidField fldFmoReshSmpID = BaseObj.FmoReshSmpID;
    /// </code>
    /// </example>
    public GuidField FmoReshSmpID { get { return (GuidField)Fields[aFmoReshSmpID]; } }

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
    /// Доступ к атрибуту [Name]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// StringField fldName = BaseObj.Name;
    /// </code>
    /// </example>
    public StringField Name { get { return (StringField)Fields[aName]; } }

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
    /// Доступ к атрибуту [NameShort]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// StringField fldNameShort = BaseObj.NameShort;
    /// </code>
    /// </example>
    public StringField NameShort { get { return (StringField)Fields[aNameShort]; } }

    #endregion

    #region Методы из BaseObject

    /// <summary>
    /// Возвращает экземпляр объекта сущности IES.FMO_RESH_SMP<br>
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
    public static FMO_RESH_SMP GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // A null apartment uses the static base lookup, that is the default apartment. Otherwise the
      // given apartment owns the new instance.
      if (apartment == null)
      {
        // The cast holds only while _Entity maps to FMO_RESH_SMP. Otherwise InvalidCastException
        // is thrown.
        return (FMO_RESH_SMP)GetInstance(_Entity, isNew);
      }
      else
        return (FMO_RESH_SMP)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Возвращает экземпляр объекта сущности IES.FMO_RESH_SMP<br>
    /// </summary>
    /// <param name="primaryKey">
    /// Значение первичного ключа, для загрузы объекта из БД. 
    /// </param>
    /// <param name="apartment">Квартира, в рамках которой создается и живет объект. В случае null - Квартира - по умолчанию</param>  	
    public static FMO_RESH_SMP GetInstance(object primaryKey, Apartment apartment = null)
    {
      // This is the key-based load with the same apartment rule. The class sets no initial
      // attribute values of its own.
      if (apartment == null)
      {
        // The key has to fit the GuidField FmoReshSmpID.
        return (FMO_RESH_SMP)GetInstance(_Entity, primaryKey);
      }
      else
        return (FMO_RESH_SMP)apartment.GetInstance(_Entity, primaryKey);
    }
    #endregion

  }
}
