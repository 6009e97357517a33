using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
  /// IES.Entities.F043_FREKMP<br>
  /// Имя в БД - F043_FREKMP<br><br>
  /// F043 - Реестр экспертов КМП, оказанной МО, функции и полномочия учредителя в отношении которых осуществляют Правительство РФ или федеральные органы исп. власти<br> 
	[Serializable()]
  public class F043_FREKMP : IESDataObject, IFederalDictionary
  {
    #region Имена атрибутов
    /// Имя атрибута "F043FrekmpID"
    public const string aF043FrekmpID = "F043FrekmpID";
    /// Имя атрибута "IDEKMP"
    public const string aIDEKMP = "IDEKMP";
    /// Имя атрибута "N_EXPERT"
    public const string aN_EXPERT = "N_EXPERT";
    /// Имя атрибута "D_BEGIN"
    public const string aD_BEGIN = "D_BEGIN";
    /// Имя атрибута "D_END"
    public const string aD_END = "D_END";
    /// Имя атрибута "NAME_E"
    public const string aNAME_E = "NAME_E";
    /// Имя атрибута "WORKPHONE"
    public const string aWORKPHONE = "WORKPHONE";
    /// Имя атрибута "MOBILEPHONE"
    public const string aMOBILEPHONE = "MOBILEPHONE";
    /// Имя атрибута "EMAIL"
    public const string aEMAIL = "EMAIL";
    /// Имя атрибута "MEE"
    public const string aMEE = "MEE";
    /// Имя атрибута "KMP"
    public const string aKMP = "KMP";
    /// Имя атрибута "DATEBEG"
    public const string aDATEBEG = "DATEBEG";
    /// Имя атрибута "DATEEND"
    public const string aDATEEND = "DATEEND";

    /// Описания атрибутов
    public static readonly StepString
      siaF043FrekmpID = new StepString("F043FrekmpID"),
      siaIDEKMP = new StepString("IDEKMP"),
      siaN_EXPERT = new StepString("N_EXPERT"),
      siaD_BEGIN = new StepString("D_BEGIN"),
      siaD_END = new StepString("D_END"),
      siaNAME_E = new StepString("NAME_E"),
      siaWORKPHONE = new StepString("WORKPHONE"),
      siaMOBILEPHONE = new StepString("MOBILEPHONE"),
      siaEMAIL = new StepString("EMAIL"),
      siaMEE = new StepString("MEE"),
      siaKMP = new StepString("KMP"),
      siaDATEBEG = new StepString("DATEBEG"),
      siaDATEEND = new StepString("DATEEND")
      ;

    #endregion

    /// <summary>
    /// Константа ObjectDescription.<br>
    /// F043 - Реестр экспертов КМП, оказанной МО, функции и полномочия учредителя в отношении которых осуществляют Правительство РФ или федеральные органы исп. власти
    /// </summary>
    public const string ObjectDescription = "F043 - Реестр экспертов КМП, оказанной МО, функции и полномочия учредителя в отношении которых осуществляют Правительство РФ или федеральные органы исп. власти";
    /// <summary>
    /// Константа - IIP сущности
    /// </summary>
    public const string _Entity = "IES.F043_FREKMP";

    #region Конструкторы
    /// <summary>
    /// Конструктор объекта
    /// </summary>
    public F043_FREKMP() : base("IES.F043_FREKMP")
    {
    }

    /// <summary>
    /// Конструктор объекта.
    /// Не использовать напрямую.
    /// </summary>
    /// <param name="DataName">DataName</param>
    protected F043_FREKMP(string DataName) : base(DataName)
    {
    }

    /// <summary>
    /// Конструктор объекта по заранее созданному описанию и Apartment
    /// </summary>
    /// <param name="od">Объект, содержащий описание сущности</param>
    /// <param name="apartment">Квартира, в рамках которой создается и живет сущность</param>
    /// <param name="pkValue">Значение первичного ключа</param>
    protected F043_FREKMP(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
    {
    }

    /// <summary>
    /// As you know, this constructor is used for deserialized object, wow!
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    protected F043_FREKMP(SerializationInfo info, StreamingContext context) : base(info, context)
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
      // The base GetInstance calls this override to build the object, so the cast in this class's
      // GetInstance methods works only while this returns F043_FREKMP. Returning a base or sibling
      // type would make those casts throw InvalidCastException.
      return new F043_FREKMP(od, apartment, pkValue);
    }

    /// <summary>
    /// Создает экземпляр класса BaseObject или его дочернего класса.
    /// Не использовать напрямую.
    /// </summary>
    /// <returns>Созданный экземпляр класса</returns>
    protected override BaseObject KernelGetObject()
    {
      // This passes the current instance's DataName rather than the literal "IES.F043_FREKMP". A
      // copy made through this path keeps whatever data name the source object was built with.
      return new F043_FREKMP(DataName);
    }
    #endregion

    #region Доступ к атрибутам (Аксессоры)
    /// <example>
    /// Доступ к атрибуту [F043FrekmpID]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// GuidField fldF043FrekmpID = BaseObj.F043FrekmpID;
    /// </code>
    /// </example>
    public GuidField F043FrekmpID { get { return (GuidField)Fields[aF043FrekmpID]; } }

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
    /// Доступ к атрибуту [N_EXPERT]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// StringField fldN_EXPERT = BaseObj.N_EXPERT;
    /// </code>
    /// </example>
    public StringField N_EXPERT { get { return (StringField)Fields[aN_EXPERT]; } }

    /// <example>
    /// Доступ к атрибуту [D_BEGIN]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// DateTimeField fldD_BEGIN = BaseObj.D_BEGIN;
    /// </code>
    /// </example>
    public DateTimeField D_BEGIN { get { return (DateTimeField)Fields[aD_BEGIN]; } }

    /// <example>
    /// Доступ к атрибуту [D_END]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// DateTimeField fldD_END = BaseObj.D_END;
    /// </code>
    /// </example>
    public DateTimeField D_END { get { return (DateTimeField)Fields[aD_END]; } }

    /// <example>
    /// Доступ к атрибуту [NAME_E]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// StringField fldNAME_E = BaseObj.NAME_E;
    /// </code>
    /// </example>
    public StringField NAME_E { get { return (StringField)Fields[aNAME_E]; } }

    /// <example>
    /// Доступ к атрибуту [WORKPHONE]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// StringField fldWORKPHONE = BaseObj.WORKPHONE;
    /// </code>
    /// </example>
    public StringField WORKPHONE { get { return (StringField)Fields[aWORKPHONE]; } }

    /// <example>
    /// Доступ к атрибуту [MOBILEPHONE]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// StringField fldMOBILEPHONE = BaseObj.MOBILEPHONE;
    /// </code>
    /// </example>
    public StringField MOBILEPHONE { get { return (StringField)Fields[aMOBILEPHONE]; } }

    /// <example>
    /// Доступ к атрибуту [EMAIL]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// StringField fldEMAIL = BaseObj.EMAIL;
    /// </code>
    /// </example>
    public StringField EMAIL { get { return (StringField)Fields[aEMAIL]; } }

    /// <example>
    /// Доступ к атрибуту [MEE]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// BoolField fldMEE = BaseObj.MEE;
    /// </code>
    /// </example>
    public BoolField MEE { get { return (BoolField)Fields[aMEE]; } }

    /// <example>
    /// Доступ к атрибуту [KMP]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// BoolField fldKMP = BaseObj.KMP;
    /// </code>
    /// </example>
    public BoolField KMP { get { return (BoolField)Fields[aKMP]; } }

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
    /// Возвращает экземпляр объекта сущности IES.F043_FREKMP<br>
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
    public static F043_FREKMP GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // A null apartment falls back to the static base lookup, which the parameter comment
      // describes as the default apartment. Any other apartment creates the object inside that
      // apartment and ties its lifetime to it.
      if (apartment == null)
      {
        // The cast relies on _Entity resolving to this class through KernelGetObject. If _Entity
        // and the class drift apart, this line throws InvalidCastException instead of returning
        // null.
        return (F043_FREKMP)GetInstance(_Entity, isNew);
      }
      else
        return (F043_FREKMP)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Возвращает экземпляр объекта сущности IES.F043_FREKMP<br>
    /// </summary>
    /// <param name="primaryKey">
    /// Значение первичного ключа, для загрузы объекта из БД. 
    /// </param>
    /// <param name="apartment">Квартира, в рамках которой создается и живет объект. В случае null - Квартира - по умолчанию</param>  	
    public static F043_FREKMP GetInstance(object primaryKey, Apartment apartment = null)
    {
      // This overload loads by primary key and has the same apartment rule as the isNew overload.
      // A null apartment means the default one; otherwise the apartment supplied is used.
      if (apartment == null)
      {
        // The key is passed through untouched as object. Its type has to match what the entity
        // expects for F043FrekmpID, which is a GuidField.
        return (F043_FREKMP)GetInstance(_Entity, primaryKey);
      }
      else
        return (F043_FREKMP)apartment.GetInstance(_Entity, primaryKey);
    }
    #endregion

    /// <summary>
    /// Инициализация атрибутов объекта начальными значениями
    /// CorePrp_ASMV_Initialize
    /// </summary>
    protected override void Initialize()
    {
      // The base initialisation runs first, so the flag defaults below are the last values written
      // here. If they ran before base.Initialize, the base could overwrite them.
      base.Initialize();
      // A new record starts with MEE set to false rather than unset. Code reading the flag on a
      // fresh expert entry therefore gets a definite boolean.
      MEE.Value = false;
      // KMP is defaulted for the same reason as MEE. Both BoolField flags are always false after
      // Initialize until they are set explicitly.
      KMP.Value = false;
    }

  }
}
