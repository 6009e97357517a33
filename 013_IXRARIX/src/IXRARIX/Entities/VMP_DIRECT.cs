using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Description;
using GEst.Expression;
using GEst.Common.Fields;

namespace IXRARIX.Entities
{
  /// <summary>
  /// <para>Запись направление на вмп</para>
  /// <para>Класс с полностью содержащимися описаниями данных</para>
  /// </summary>
  [Serializable]
  public class VMP_DIRECT : IESDataObject
  {

    #region Описания объектов и сущностей

    //---------------
    // Хардкодные описания данных в глобальных статических переменных для
    // использования их значений в лямбдах и для других пользовательских целей
    //---------------
    /// <summary>Номер записи</summary>
    public const string aVmpDirectID = @"VmpDirectID";

    /// <summary>Порядковый номер записи в счете</summary>
    public const string aZAP = @"ZAP";

    /// <summary>Номер направления</summary>
    public const string aDIRECT_ID = @"DIRECT_ID";

    /// <summary>Порядковый номер в регионе</summary>
    public const string aDIRECT_NUM = @"DIRECT_NUM";

    /// <summary>Номер протокола ВК (ВВК)</summary>
    public const string aPROTOCOL_NUM = @"PROTOCOL_NUM";

    /// <summary>Дата протокола ВК (ВВК)</summary>
    public const string aPROTOCOL_DATE = @"PROTOCOL_DATE";

    /// <summary>Фамилия</summary>
    public const string aFAM = @"FAM";

    /// <summary>Имя</summary>
    public const string aIM = @"IM";

    /// <summary>Отчество</summary>
    public const string aOT = @"OT";

    /// <summary>Дата рождения</summary>
    public const string aDR = @"DR";

    /// <summary>Контактный телефон: Основной</summary>
    public const string aPACIENT_PHONE1 = @"PACIENT_PHONE1";

    /// <summary>Контактный телефон: Дополнительный</summary>
    public const string aPACIENT_PHONE2 = @"PACIENT_PHONE2";

    /// <summary>Номер документа</summary>
    public const string aNPOLIS = @"NPOLIS";

    /// <summary>Серия документа</summary>
    public const string aSPOLIS = @"SPOLIS";

    /// <summary>Код ОКАТО территории страхования</summary>
    public const string aD_TER_OKATO = @"D_TER_OKATO";

    /// <summary>Плановая дата направления</summary>
    public const string aDIRECT_PLAN_DATE = @"DIRECT_PLAN_DATE";

    /// <summary>Диагноз по МКБ</summary>
    public const string aDIRECT_DS1 = @"DIRECT_DS1";

    /// <summary>Признак остронуждающегося</summary>
    public const string aOBLM = @"OBLM";

    /// <summary>Медицинская организация, В("выдавшая") направление</summary>
    public const string pS_MO_CODE = @"S_MO_CODE";

    /// <summary>Пол</summary>
    public const string pW = @"W";

    /// <summary>Код типа полиса (форма)</summary>
    public const string pVPOLIS = @"VPOLIS";

    /// <summary>Медицинская организация, Н("назначившая") направление</summary>
    public const string pD_MO_CODE = @"D_MO_CODE";

    /// <summary>Код профиля ВМП</summary>
    public const string pDIRECT_VMP_PROFIL = @"DIRECT_VMP_PROFIL";

    /// <summary>Вид вмп</summary>
    public const string pDIRECT_VMP_VID = @"DIRECT_VMP_VID";

    /// <summary>Методы высокотехнологичной медицинской помощи</summary>
    public const string pDIRECT_VMP_METOD = @"DIRECT_VMP_METOD";

    /// <summary>Персона</summary>
    public const string pInsuredPolicy = @"InsuredPolicy";

    /// <summary>Направление на ВМП</summary>
    public const string pVmpDirectMo = @"VmpDirectMo";

    /// <summary>
    /// Номер записи : 
    /// </summary>
    public static readonly StepString siaVmpDirectID = new StepString(aVmpDirectID);

    /// <summary>
    /// Порядковый номер записи в счете : 
    /// </summary>
    public static readonly StepString siaZAP = new StepString(aZAP);

    /// <summary>
    /// Номер направления : 
    /// </summary>
    public static readonly StepString siaDIRECT_ID = new StepString(aDIRECT_ID);

    /// <summary>
    /// Порядковый номер в регионе : 
    /// </summary>
    public static readonly StepString siaDIRECT_NUM = new StepString(aDIRECT_NUM);

    /// <summary>
    /// Номер протокола ВК (ВВК) : 
    /// </summary>
    public static readonly StepString siaPROTOCOL_NUM = new StepString(aPROTOCOL_NUM);

    /// <summary>
    /// Дата протокола ВК (ВВК) : 
    /// </summary>
    public static readonly StepString siaPROTOCOL_DATE = new StepString(aPROTOCOL_DATE);

    /// <summary>
    /// Фамилия : 
    /// </summary>
    public static readonly StepString siaFAM = new StepString(aFAM);

    /// <summary>
    /// Имя : 
    /// </summary>
    public static readonly StepString siaIM = new StepString(aIM);

    /// <summary>
    /// Отчество : 
    /// </summary>
    public static readonly StepString siaOT = new StepString(aOT);

    /// <summary>
    /// Дата рождения : 
    /// </summary>
    public static readonly StepString siaDR = new StepString(aDR);

    /// <summary>
    /// Контактный телефон: Основной : 
    /// </summary>
    public static readonly StepString siaPACIENT_PHONE1 = new StepString(aPACIENT_PHONE1);

    /// <summary>
    /// Контактный телефон: Дополнительный : 
    /// </summary>
    public static readonly StepString siaPACIENT_PHONE2 = new StepString(aPACIENT_PHONE2);

    /// <summary>
    /// Номер документа : 
    /// </summary>
    public static readonly StepString siaNPOLIS = new StepString(aNPOLIS);

    /// <summary>
    /// Серия документа : 
    /// </summary>
    public static readonly StepString siaSPOLIS = new StepString(aSPOLIS);

    /// <summary>
    /// Код ОКАТО территории страхования : 
    /// </summary>
    public static readonly StepString siaD_TER_OKATO = new StepString(aD_TER_OKATO);

    /// <summary>
    /// Плановая дата направления : 
    /// </summary>
    public static readonly StepString siaDIRECT_PLAN_DATE = new StepString(aDIRECT_PLAN_DATE);

    /// <summary>
    /// Диагноз по МКБ : 
    /// </summary>
    public static readonly StepString siaDIRECT_DS1 = new StepString(aDIRECT_DS1);

    /// <summary>
    /// Признак остронуждающегося : 
    /// </summary>
    public static readonly StepString siaOBLM = new StepString(aOBLM);

    /// <summary>
    /// Медицинская организация, В("выдавшая") направление : 
    /// </summary>
    public static readonly StepString sipS_MO_CODE = new StepString(pS_MO_CODE);

    /// <summary>
    /// Пол : 
    /// </summary>
    public static readonly StepString sipW = new StepString(pW);

    /// <summary>
    /// Код типа полиса (форма) : 
    /// </summary>
    public static readonly StepString sipVPOLIS = new StepString(pVPOLIS);

    /// <summary>
    /// Медицинская организация, Н("назначившая") направление : 
    /// </summary>
    public static readonly StepString sipD_MO_CODE = new StepString(pD_MO_CODE);

    /// <summary>
    /// Код профиля ВМП : 
    /// </summary>
    public static readonly StepString sipDIRECT_VMP_PROFIL = new StepString(pDIRECT_VMP_PROFIL);

    /// <summary>
    /// Вид вмп : 
    /// </summary>
    public static readonly StepString sipDIRECT_VMP_VID = new StepString(pDIRECT_VMP_VID);

    /// <summary>
    /// Методы высокотехнологичной медицинской помощи : 
    /// </summary>
    public static readonly StepString sipDIRECT_VMP_METOD = new StepString(pDIRECT_VMP_METOD);

    /// <summary>
    /// Персона : 
    /// </summary>
    public static readonly StepString sipInsuredPolicy = new StepString(pInsuredPolicy);

    /// <summary>
    /// Направление на ВМП : 
    /// </summary>
    public static readonly StepString sipVmpDirectMo = new StepString(pVmpDirectMo);


    #region Методы для доступа к атрибутам

    /// <summary>
    /// Номер записи
    /// </summary>
    public GuidField VmpDirectID { get => (GuidField)Fields[aVmpDirectID]; }

    /// <summary>
    /// Порядковый номер записи в счете
    /// </summary>
    public IntField ZAP { get => (IntField)Fields[aZAP]; }

    /// <summary>
    /// Номер направления
    /// </summary>
    public StringField DIRECT_ID { get => (StringField)Fields[aDIRECT_ID]; }

    /// <summary>
    /// Порядковый номер в регионе
    /// </summary>
    public IntField DIRECT_NUM { get => (IntField)Fields[aDIRECT_NUM]; }

    /// <summary>
    /// Номер протокола ВК (ВВК)
    /// </summary>
    public IntField PROTOCOL_NUM { get => (IntField)Fields[aPROTOCOL_NUM]; }

    /// <summary>
    /// Дата протокола ВК (ВВК)
    /// </summary>
    public DateTimeField PROTOCOL_DATE { get => (DateTimeField)Fields[aPROTOCOL_DATE]; }

    /// <summary>
    /// Фамилия
    /// </summary>
    public StringField FAM { get => (StringField)Fields[aFAM]; }

    /// <summary>
    /// Имя
    /// </summary>
    public StringField IM { get => (StringField)Fields[aIM]; }

    /// <summary>
    /// Отчество
    /// </summary>
    public StringField OT { get => (StringField)Fields[aOT]; }

    /// <summary>
    /// Дата рождения
    /// </summary>
    public DateTimeField DR { get => (DateTimeField)Fields[aDR]; }

    /// <summary>
    /// Контактный телефон: Основной
    /// </summary>
    public StringField PACIENT_PHONE1 { get => (StringField)Fields[aPACIENT_PHONE1]; }

    /// <summary>
    /// Контактный телефон: Дополнительный
    /// </summary>
    public StringField PACIENT_PHONE2 { get => (StringField)Fields[aPACIENT_PHONE2]; }

    /// <summary>
    /// Номер документа
    /// </summary>
    public StringField NPOLIS { get => (StringField)Fields[aNPOLIS]; }

    /// <summary>
    /// Серия документа
    /// </summary>
    public StringField SPOLIS { get => (StringField)Fields[aSPOLIS]; }

    /// <summary>
    /// Код ОКАТО территории страхования
    /// </summary>
    public IntField D_TER_OKATO { get => (IntField)Fields[aD_TER_OKATO]; }

    /// <summary>
    /// Плановая дата направления
    /// </summary>
    public DateTimeField DIRECT_PLAN_DATE { get => (DateTimeField)Fields[aDIRECT_PLAN_DATE]; }

    /// <summary>
    /// Диагноз по МКБ
    /// </summary>
    public StringField DIRECT_DS1 { get => (StringField)Fields[aDIRECT_DS1]; }

    /// <summary>
    /// Признак остронуждающегося
    /// </summary>
    public BoolField OBLM { get => (BoolField)Fields[aOBLM]; }
    #endregion


    #region Методы для доступа к связям

    /// <summary>
    /// Медицинская организация, В("выдавшая") направление
    /// </summary>
    public F003_MO S_MO_CODE
    {
      // S_MO_CODE and D_MO_CODE both hold F003_MO and differ only by field name, so swapping them
      // compiles but reverses which organization issued the referral and which assigned it.
      get => (F003_MO)Fields[pS_MO_CODE].Value;
      set => Fields[pS_MO_CODE].Value = value;
    }

    /// <summary>
    /// Пол
    /// </summary>
    public V005_SEX W
    {
      // This pair reads the literal "W" instead of the pW constant. Both hold the same text today,
      // but if pW is renamed and this literal is not, the property and the sipW lookup will
      // address different fields.
      get => (V005_SEX)Fields["W"].Value;
      set => Fields["W"].Value = value;
    }

    /// <summary>
    /// Код типа полиса (форма)
    /// </summary>
    public F008_OMS_TYPE VPOLIS
    {
      // The getter casts the stored value, so an unset policy type comes back as null; the setter
      // accepts null and clears the link.
      get => (F008_OMS_TYPE)Fields[pVPOLIS].Value;
      set => Fields[pVPOLIS].Value = value;
    }

    /// <summary>
    /// Медицинская организация, Н("назначившая") направление
    /// </summary>
    public F003_MO D_MO_CODE
    {
      // Holds the organization that assigned the referral; it is separate from S_MO_CODE even when
      // both point to the same organization.
      get => (F003_MO)Fields[pD_MO_CODE].Value;
      set => Fields[pD_MO_CODE].Value = value;
    }

    /// <summary>
    /// Код профиля ВМП
    /// </summary>
    public V002_PROFILE DIRECT_VMP_PROFIL
    {
      // Profile, kind and method are three independent links; assigning one never updates or
      // checks the others, so keeping them consistent is left to the caller.
      get => (V002_PROFILE)Fields[pDIRECT_VMP_PROFIL].Value;
      set => Fields[pDIRECT_VMP_PROFIL].Value = value;
    }

    /// <summary>
    /// Вид вмп
    /// </summary>
    public V018_VMP_TYPE DIRECT_VMP_VID
    {
      get => (V018_VMP_TYPE)Fields[pDIRECT_VMP_VID].Value;
      set => Fields[pDIRECT_VMP_VID].Value = value;
    }

    /// <summary>
    /// Методы высокотехнологичной медицинской помощи
    /// </summary>
    public V019_VMP_METHOD DIRECT_VMP_METOD
    {
      get => (V019_VMP_METHOD)Fields[pDIRECT_VMP_METOD].Value;
      set => Fields[pDIRECT_VMP_METOD].Value = value;
    }

    /// <summary>
    /// Персона
    /// </summary>
    public INSURED_POLICY InsuredPolicy
    {
      // The person link is separate from the FAM, IM, OT, DR and policy fields above; changing one
      // does not update the others.
      get => (INSURED_POLICY)Fields[pInsuredPolicy].Value;
      set => Fields[pInsuredPolicy].Value = value;
    }

    /// <summary>
    /// Направление на ВМП
    /// </summary>
    public VMP_DIRECT_MO VmpDirectMo
    {
      // Links this record to a VMP_DIRECT_MO. The getter returns null when the link is unset.
      get => (VMP_DIRECT_MO)Fields[pVmpDirectMo].Value;
      set => Fields[pVmpDirectMo].Value = value;
    }
    #endregion
    #endregion

    #region Методы поставщика услуг

    /// <summary>Поиск объекта (в ноделе), если не существует, то создание нового</summary>
    /// <param name="isNew">Если объекта нет в ноделе или БД, то создать новый объект</param>
    /// <param name="apartment">В какой нодел положить объект. Если не указано, то в нодел по умолчанию</param>
    public static VMP_DIRECT GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // A null apartment uses the default nodel. The cast is valid only while the entity
      // registered under _Entity is built by this class's KernelGetObject.
      return apartment == null ?
        (VMP_DIRECT)VMP_DIRECT.GetInstance(_Entity, isNew) :
        (VMP_DIRECT)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>Поиск объекта (в ноделе), если не существует, то создание нового и загрузка из базы</summary>
    /// <param name="primaryKey">Значение первичного ключа. Его тип соответствует варианту создания первичного ключа</param>
    /// <param name="apartment">В какой нодел положить объект. Если не указано, то в нодел по умолчанию</param>
    public static VMP_DIRECT GetInstance(object primaryKey, Apartment apartment = null)
    {
      // The primary key is untyped and must match the key scheme of _Entity, which here is backed
      // by the GuidField VmpDirectID; nothing in this method checks it.
      return apartment == null ?
        (VMP_DIRECT)VMP_DIRECT.GetInstance(_Entity, primaryKey) :
        (VMP_DIRECT)apartment.GetInstance(_Entity, primaryKey);
    }

    /// <summary>
    /// Чтобы получить объект нужно использовать статический метод GetInstance
    /// </summary>
    /// <param name="od">Описание данных</param>
    /// <param name="apartment">Квартира к которой будет привязан объект</param>
    /// <param name="pkValue">Значение первичного ключа</param>
    protected VMP_DIRECT(IObjectDescription od, Apartment apartment, object pkValue) :
      base(od, apartment, pkValue)
    {
    }

    /// <summary>
    /// Для создания слепка объекта делается перегрузка этого метода
    /// </summary>
    /// <param name="od">Описание данных</param>
    /// <param name="apartment">Квартира к которой будет привязан объект</param>
    /// <param name="pkValue">Значение первичного ключа</param>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) => new VMP_DIRECT(od, apartment, pkValue);

    /// <summary>
    /// Нужен для десериализации объекта этого типа с использованием XmlSerializer
    /// </summary>
    /// <param name="info">Используется для создания сериализованного объекта</param>
    /// <param name="context">Используется для создания сериализованного объекта</param>
    protected VMP_DIRECT(SerializationInfo info, StreamingContext context) : base(info, context) { }

    /// <summary>
    /// <para>Запись направление на вмп</para>
    /// <para>Конструктор только для внутреннего использования так как его имя еще иожет поменяться</para>
    /// </summary>
    public VMP_DIRECT() : base(_Entity) { }

    /// <summary>
    /// Метод только для внутреннего использования, так как имя первоначального объекта еще иожет поменяться
    /// </summary>
    protected override BaseObject KernelGetObject() => new VMP_DIRECT(DataName);

    /// <summary>
    /// Запись направление на вмп
    /// </summary>
    /// <param name="DataName">тип подтипа класса</param>
    protected VMP_DIRECT(string DataName) : base(DataName) { }

    /// <summary>
    /// Запись направление на вмп
    /// </summary>
    public const string _Entity = "IXRARIX.VMP_DIRECT";

    /// <summary>
    /// Запись направление на вмп
    /// </summary>
    public const string ObjectDescription = "Запись направление на вмп";
    #endregion

  }
}
