using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
  /// IES.Entities.F044_SPEKMP<br>
  /// Имя в БД - F044_SPEKMP<br><br>
  /// F044 - Справочник сведений о профессиональной деятельности экспертов качества медицинской помощи<br> 
	[Serializable()]
  public class F044_SPEKMP : IESDataObject, IFederalDictionary
  {
    #region Имена атрибутов
    /// Имя атрибута "F044SpekmpID"
    public const string aF044SpekmpID = "F044SpekmpID";
    /// Имя атрибута "IDEKMP"
    public const string aIDEKMP = "IDEKMP";
    /// Имя атрибута "OKTMO_P"
    public const string aOKTMO_P = "OKTMO_P";
    /// Имя атрибута "SPEC_NAMES"
    public const string aSPEC_NAMES = "SPEC_NAMES";
    /// Имя атрибута "STAZH"
    public const string aSTAZH = "STAZH";
    /// Имя атрибута "EKS"
    public const string aEKS = "EKS";
    /// Имя атрибута "ZSL"
    public const string aZSL = "ZSL";
    /// Имя атрибута "KMO"
    public const string aKMO = "KMO";
    /// Имя атрибута "ZAK"
    public const string aZAK = "ZAK";
    /// Имя атрибута "DATEBEG"
    public const string aDATEBEG = "DATEBEG";
    /// Имя атрибута "DATEEND"
    public const string aDATEEND = "DATEEND";

    /// Описания атрибутов
    public static readonly StepString
      siaF044SpekmpID = new StepString("F044SpekmpID"),
      siaIDEKMP = new StepString("IDEKMP"),
      siaOKTMO_P = new StepString("OKTMO_P"),
      siaSPEC_NAMES = new StepString("SPEC_NAMES"),
      siaSTAZH = new StepString("STAZH"),
      siaEKS = new StepString("EKS"),
      siaZSL = new StepString("ZSL"),
      siaKMO = new StepString("KMO"),
      siaZAK = new StepString("ZAK"),
      siaDATEBEG = new StepString("DATEBEG"),
      siaDATEEND = new StepString("DATEEND")
      ;

    #endregion

    /// <summary>
    /// Константа ObjectDescription.<br>
    /// F044 - Справочник сведений о профессиональной деятельности экспертов качества медицинской помощи
    /// </summary>
    public const string ObjectDescription = "F044 - Справочник сведений о профессиональной деятельности экспертов качества медицинской помощи";
    /// <summary>
    /// Константа - IIP сущности
    /// </summary>
    public const string _Entity = "IES.F044_SPEKMP";

    #region Конструкторы
    /// <summary>
    /// Конструктор объекта
    /// </summary>
    public F044_SPEKMP() : base("IES.F044_SPEKMP")
    {
    }

    /// <summary>
    /// Конструктор объекта.
    /// Не использовать напрямую.
    /// </summary>
    /// <param name="DataName">DataName</param>
    protected F044_SPEKMP(string DataName) : base(DataName)
    {
    }

    /// <summary>
    /// Конструктор объекта по заранее созданному описанию и Apartment
    /// </summary>
    /// <param name="od">Объект, содержащий описание сущности</param>
    /// <param name="apartment">Квартира, в рамках которой создается и живет сущность</param>
    /// <param name="pkValue">Значение первичного ключа</param>
    protected F044_SPEKMP(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
    {
    }

    /// <summary>
    /// As you know, this constructor is used for deserialized object, wow!
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    protected F044_SPEKMP(SerializationInfo info, StreamingContext context) : base(info, context)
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
      // The base GetInstance builds objects through this factory, so it must return F044_SPEKMP.
      // Otherwise the casts in the static GetInstance methods below fail at run time.
      return new F044_SPEKMP(od, apartment, pkValue);
    }

    /// <summary>
    /// Создает экземпляр класса BaseObject или его дочернего класса.
    /// Не использовать напрямую.
    /// </summary>
    /// <returns>Созданный экземпляр класса</returns>
    protected override BaseObject KernelGetObject()
    {
      // The object is rebuilt with this instance's own DataName, not the fixed entity name. That
      // keeps any data name the instance already carries.
      return new F044_SPEKMP(DataName);
    }
    #endregion

    #region Доступ к атрибутам (Аксессоры)
    /// <example>
    /// Доступ к атрибуту [F044SpekmpID]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// GuidField fldF044SpekmpID = BaseObj.F044SpekmpID;
    /// </code>
    /// </example>
    public GuidField F044SpekmpID { get { return (GuidField)Fields[aF044SpekmpID]; } }

    /// <example>
    /// Доступ к атрибуту [IDEKMP]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// StringField fldIDEKMP = BaseObj.IDEKMP;
    /// </code>
    /// </example>
    public StringField IDEKMP { get { return (StringField)Fields[aIDEKMP]; } }

    /// <example>
    /// Доступ к атрибуту [OKTMO_P]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// StringField fldOKTMO_P = BaseObj.OKTMO_P;
    /// </code>
    /// </example>
    public StringField OKTMO_P { get { return (StringField)Fields[aOKTMO_P]; } }

    /// <example>
    /// Доступ к атрибуту [SPEC_NAMES]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// IntField fldSPEC_NAMES = BaseObj.SPEC_NAMES;
    /// </code>
    /// </example>
    public IntField SPEC_NAMES { get { return (IntField)Fields[aSPEC_NAMES]; } }

    /// <example>
    /// Доступ к атрибуту [STAZH]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// IntField fldSTAZH = BaseObj.STAZH;
    /// </code>
    /// </example>
    public IntField STAZH { get { return (IntField)Fields[aSTAZH]; } }

    /// <example>
    /// Доступ к атрибуту [EKS]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// IntField fldEKS = BaseObj.EKS;
    /// </code>
    /// </example>
    public IntField EKS { get { return (IntField)Fields[aEKS]; } }

    /// <example>
    /// Доступ к атрибуту [ZSL]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// IntField fldZSL = BaseObj.ZSL;
    /// </code>
    /// </example>
    public IntField ZSL { get { return (IntField)Fields[aZSL]; } }

    /// <example>
    /// Доступ к атрибуту [KMO]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// IntField fldKMO = BaseObj.KMO;
    /// </code>
    /// </example>
    public IntField KMO { get { return (IntField)Fields[aKMO]; } }

    /// <example>
    /// Доступ к атрибуту [ZAK]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// IntField fldZAK = BaseObj.ZAK;
    /// </code>
    /// </example>
    public IntField ZAK { get { return (IntField)Fields[aZAK]; } }

    /// <example>
    /// Доступ к атрибуту [DATEBEG]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// DateTimeField fldDATEBEG = BaseObj.DATEBEG;
    /// </code>
    /// </example>
    public DateTimeField DATEBEG { get { return (DateTimeField)Fields[aDATEBEG]; } }

    /// <example>
    /// Доступ к атрибуту [DATEEND]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// DateTimeField fldDATEEND = BaseObj.DATEEND;
    /// </code>
    /// </example>
    public DateTimeField DATEEND { get { return (DateTimeField)Fields[aDATEEND]; } }

    #endregion

    #region Методы из BaseObject

    /// <summary>
    /// Возвращает экземпляр объекта сущности IES.F044_SPEKMP<br>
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
    public static F044_SPEKMP GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // When no apartment is given, the static base lookup is used, which the parameter comment
      // describes as the default apartment. When one is given, the instance is created inside it.
      if (apartment == null)
      {
        // The cast succeeds only because _Entity maps to this class via KernelGetObject. A
        // mismatch raises InvalidCastException here rather than returning null.
        return (F044_SPEKMP)GetInstance(_Entity, isNew);
      }
      else
        return (F044_SPEKMP)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Возвращает экземпляр объекта сущности IES.F044_SPEKMP<br>
    /// </summary>
    /// <param name="primaryKey">
    /// Значение первичного ключа, для загрузы объекта из БД. 
    /// </param>
    /// <param name="apartment">Квартира, в рамках которой создается и живет объект. В случае null - Квартира - по умолчанию</param>  	
    public static F044_SPEKMP GetInstance(object primaryKey, Apartment apartment = null)
    {
      // The primary-key overload uses the same apartment fallback as the isNew overload. Unlike
      // F043 and K005, this class does not override Initialize, so no attribute receives a default
      // value here.
      if (apartment == null)
      {
        // The key is passed through as object. It has to fit F044SpekmpID, which is a GuidField.
        return (F044_SPEKMP)GetInstance(_Entity, primaryKey);
      }
      else
        return (F044_SPEKMP)apartment.GetInstance(_Entity, primaryKey);
    }
    #endregion

  }
}
