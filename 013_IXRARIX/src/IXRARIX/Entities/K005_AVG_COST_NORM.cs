using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
  /// IES.Entities.K005_AVG_COST_NORM<br>
  /// Имя в БД - K005_AVG_COST_NORM<br><br>
  /// Справочник средних нормативов финансовых затрат на единицу объема медицинской помощи<br> 
	[Serializable()]
  public class K005_AVG_COST_NORM : IESDataObject, IFederalDictionary
  {
    #region Имена атрибутов
    /// Имя атрибута "K005AvgCostNormID"
    public const string aK005AvgCostNormID = "K005AvgCostNormID";
    /// Имя атрибута "UID_SN"
    public const string aUID_SN = "UID_SN";
    /// Имя атрибута "TF_OKATO_SN"
    public const string aTF_OKATO_SN = "TF_OKATO_SN";
    /// Имя атрибута "NUM_SN"
    public const string aNUM_SN = "NUM_SN";
    /// Имя атрибута "NAM_SN"
    public const string aNAM_SN = "NAM_SN";
    /// Имя атрибута "Z_SN"
    public const string aZ_SN = "Z_SN";
    /// Имя атрибута "USL_OK_SN"
    public const string aUSL_OK_SN = "USL_OK_SN";
    /// Имя атрибута "VIDPOM_SN"
    public const string aVIDPOM_SN = "VIDPOM_SN";
    /// Имя атрибута "VID_HMP_SN"
    public const string aVID_HMP_SN = "VID_HMP_SN";
    /// Имя атрибута "METOD_HMP_SN"
    public const string aMETOD_HMP_SN = "METOD_HMP_SN";
    /// Имя атрибута "PROFIL_SN"
    public const string aPROFIL_SN = "PROFIL_SN";
    /// Имя атрибута "DISP_SN"
    public const string aDISP_SN = "DISP_SN";
    /// Имя атрибута "DS1_SN"
    public const string aDS1_SN = "DS1_SN";
    /// Имя атрибута "N_KSG_SN"
    public const string aN_KSG_SN = "N_KSG_SN";
    /// Имя атрибута "CODE_USL_SN"
    public const string aCODE_USL_SN = "CODE_USL_SN";
    /// Имя атрибута "IDSP_SN"
    public const string aIDSP_SN = "IDSP_SN";
    /// Имя атрибута "DATEBEG"
    public const string aDATEBEG = "DATEBEG";
    /// Имя атрибута "DATEEND"
    public const string aDATEEND = "DATEEND";

    /// Описания атрибутов
    public static readonly StepString
      siaK005AvgCostNormID = new StepString("K005AvgCostNormID"),
      siaUID_SN = new StepString("UID_SN"),
      siaTF_OKATO_SN = new StepString("TF_OKATO_SN"),
      siaNUM_SN = new StepString("NUM_SN"),
      siaNAM_SN = new StepString("NAM_SN"),
      siaZ_SN = new StepString("Z_SN"),
      siaUSL_OK_SN = new StepString("USL_OK_SN"),
      siaVIDPOM_SN = new StepString("VIDPOM_SN"),
      siaVID_HMP_SN = new StepString("VID_HMP_SN"),
      siaMETOD_HMP_SN = new StepString("METOD_HMP_SN"),
      siaPROFIL_SN = new StepString("PROFIL_SN"),
      siaDISP_SN = new StepString("DISP_SN"),
      siaDS1_SN = new StepString("DS1_SN"),
      siaN_KSG_SN = new StepString("N_KSG_SN"),
      siaCODE_USL_SN = new StepString("CODE_USL_SN"),
      siaIDSP_SN = new StepString("IDSP_SN"),
      siaDATEBEG = new StepString("DATEBEG"),
      siaDATEEND = new StepString("DATEEND")
      ;

    #endregion

    /// <summary>
    /// Константа ObjectDescription.<br>
    /// Справочник средних нормативов финансовых затрат на единицу объема медицинской помощи
    /// </summary>
    public const string ObjectDescription = "Справочник средних нормативов финансовых затрат на единицу объема медицинской помощи";
    /// <summary>
    /// Константа - IIP сущности
    /// </summary>
    public const string _Entity = "IES.K005_AVG_COST_NORM";

    #region Конструкторы
    /// <summary>
    /// Конструктор объекта
    /// </summary>
    public K005_AVG_COST_NORM() : base("IES.K005_AVG_COST_NORM")
    {
    }

    /// <summary>
    /// Конструктор объекта.
    /// Не использовать напрямую.
    /// </summary>
    /// <param name="DataName">DataName</param>
    protected K005_AVG_COST_NORM(string DataName) : base(DataName)
    {
    }

    /// <summary>
    /// Конструктор объекта по заранее созданному описанию и Apartment
    /// </summary>
    /// <param name="od">Объект, содержащий описание сущности</param>
    /// <param name="apartment">Квартира, в рамках которой создается и живет сущность</param>
    /// <param name="pkValue">Значение первичного ключа</param>
    protected K005_AVG_COST_NORM(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
    {
    }

    /// <summary>
    /// As you know, this constructor is used for deserialized object, wow!
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    protected K005_AVG_COST_NORM(SerializationInfo info, StreamingContext context) : base(info, context)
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
      // The base GetInstance builds this entity through this factory, so it must return
      // K005_AVG_COST_NORM. The casts in both GetInstance overloads depend on that, as does
      // Initialize setting DISP_SN on the right type.
      return new K005_AVG_COST_NORM(od, apartment, pkValue);
    }

    /// <summary>
    /// Создает экземпляр класса BaseObject или его дочернего класса.
    /// Не использовать напрямую.
    /// </summary>
    /// <returns>Созданный экземпляр класса</returns>
    protected override BaseObject KernelGetObject()
    {
      // The object is rebuilt with the current DataName rather than "IES.K005_AVG_COST_NORM".
      return new K005_AVG_COST_NORM(DataName);
    }
    #endregion

    #region Доступ к атрибутам (Аксессоры)
    /// <example>
    /// Доступ к атрибуту [K005AvgCostNormID]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// GuidField fldK005AvgCostNormID = BaseObj.K005AvgCostNormID;
    /// </code>
    /// </example>
    public GuidField K005AvgCostNormID { get { return (GuidField)Fields[aK005AvgCostNormID]; } }

    /// <example>
    /// Доступ к атрибуту [UID_SN]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// IntField fldUID_SN = BaseObj.UID_SN;
    /// </code>
    /// </example>
    public IntField UID_SN { get { return (IntField)Fields[aUID_SN]; } }

    /// <example>
    /// Доступ к атрибуту [TF_OKATO_SN]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// StringField fldTF_OKATO_SN = BaseObj.TF_OKATO_SN;
    /// </code>
    /// </example>
    public StringField TF_OKATO_SN { get { return (StringField)Fields[aTF_OKATO_SN]; } }

    /// <example>
    /// Доступ к атрибуту [NUM_SN]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// IntField fldNUM_SN = BaseObj.NUM_SN;
    /// </code>
    /// </example>
    public IntField NUM_SN { get { return (IntField)Fields[aNUM_SN]; } }

    /// <example>
    /// Доступ к атрибуту [NAM_SN]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// StringField fldNAM_SN = BaseObj.NAM_SN;
    /// </code>
    /// </example>
    public StringField NAM_SN { get { return (StringField)Fields[aNAM_SN]; } }

    /// <example>
    /// Доступ к атрибуту [Z_SN]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// DecimalField fldZ_SN = BaseObj.Z_SN;
    /// </code>
    /// </example>
    public DecimalField Z_SN { get { return (DecimalField)Fields[aZ_SN]; } }

    /// <example>
    /// Доступ к атрибуту [USL_OK_SN]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// StringField fldUSL_OK_SN = BaseObj.USL_OK_SN;
    /// </code>
    /// </example>
    public StringField USL_OK_SN { get { return (StringField)Fields[aUSL_OK_SN]; } }

    /// <example>
    /// Доступ к атрибуту [VIDPOM_SN]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// StringField fldVIDPOM_SN = BaseObj.VIDPOM_SN;
    /// </code>
    /// </example>
    public StringField VIDPOM_SN { get { return (StringField)Fields[aVIDPOM_SN]; } }

    /// <example>
    /// Доступ к атрибуту [VID_HMP_SN]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// StringField fldVID_HMP_SN = BaseObj.VID_HMP_SN;
    /// </code>
    /// </example>
    public StringField VID_HMP_SN { get { return (StringField)Fields[aVID_HMP_SN]; } }

    /// <example>
    /// Доступ к атрибуту [METOD_HMP_SN]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// StringField fldMETOD_HMP_SN = BaseObj.METOD_HMP_SN;
    /// </code>
    /// </example>
    public StringField METOD_HMP_SN { get { return (StringField)Fields[aMETOD_HMP_SN]; } }

    /// <example>
    /// Доступ к атрибуту [PROFIL_SN]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// StringField fldPROFIL_SN = BaseObj.PROFIL_SN;
    /// </code>
    /// </example>
    public StringField PROFIL_SN { get { return (StringField)Fields[aPROFIL_SN]; } }

    /// <example>
    /// Доступ к атрибуту [DISP_SN]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// BoolField fldDISP_SN = BaseObj.DISP_SN;
    /// </code>
    /// </example>
    public BoolField DISP_SN { get { return (BoolField)Fields[aDISP_SN]; } }

    /// <example>
    /// Доступ к атрибуту [DS1_SN]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// StringField fldDS1_SN = BaseObj.DS1_SN;
    /// </code>
    /// </example>
    public StringField DS1_SN { get { return (StringField)Fields[aDS1_SN]; } }

    /// <example>
    /// Доступ к атрибуту [N_KSG_SN]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// StringField fldN_KSG_SN = BaseObj.N_KSG_SN;
    /// </code>
    /// </example>
    public StringField N_KSG_SN { get { return (StringField)Fields[aN_KSG_SN]; } }

    /// <example>
    /// Доступ к атрибуту [CODE_USL_SN]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// StringField fldCODE_USL_SN = BaseObj.CODE_USL_SN;
    /// </code>
    /// </example>
    public StringField CODE_USL_SN { get { return (StringField)Fields[aCODE_USL_SN]; } }

    /// <example>
    /// Доступ к атрибуту [IDSP_SN]<br>
    /// В списке выборки значений нет<br>
    /// <code>
    /// Пример доступа к атрибуту
    /// IntField fldIDSP_SN = BaseObj.IDSP_SN;
    /// </code>
    /// </example>
    public IntField IDSP_SN { get { return (IntField)Fields[aIDSP_SN]; } }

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
    /// Возвращает экземпляр объекта сущности IES.K005_AVG_COST_NORM<br>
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
    public static K005_AVG_COST_NORM GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // When apartment is null, the static base lookup with the default apartment is used.
      // Otherwise the instance is created in and tied to the given apartment.
      if (apartment == null)
      {
        // The cast works only while _Entity resolves to this class. A mismatch throws
        // InvalidCastException rather than returning null.
        return (K005_AVG_COST_NORM)GetInstance(_Entity, isNew);
      }
      else
        return (K005_AVG_COST_NORM)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Возвращает экземпляр объекта сущности IES.K005_AVG_COST_NORM<br>
    /// </summary>
    /// <param name="primaryKey">
    /// Значение первичного ключа, для загрузы объекта из БД. 
    /// </param>
    /// <param name="apartment">Квартира, в рамках которой создается и живет объект. В случае null - Квартира - по умолчанию</param>  	
    public static K005_AVG_COST_NORM GetInstance(object primaryKey, Apartment apartment = null)
    {
      // This overload loads by key with the same apartment fallback. The key is passed through as
      // object and has to suit K005AvgCostNormID, which is a GuidField.
      if (apartment == null)
      {
        // This cast depends on the same _Entity-to-class mapping as the isNew overload.
        return (K005_AVG_COST_NORM)GetInstance(_Entity, primaryKey);
      }
      else
        return (K005_AVG_COST_NORM)apartment.GetInstance(_Entity, primaryKey);
    }
    #endregion

    /// <summary>
    /// Инициализация атрибутов объекта начальными значениями
    /// CorePrp_ASMV_Initialize
    /// </summary>
    protected override void Initialize()
    {
      // The base initialisation runs first, so the DISP_SN default below is the last value written
      // here.
      base.Initialize();
      // DISP_SN is the only attribute this class gives a starting value, so a new norm record has
      // a definite false flag. Every other field, including the decimal Z_SN and the integer
      // codes, is left as the base sets it.
      DISP_SN.Value = false;
    }

  }
}
