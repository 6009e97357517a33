using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Description;
using GEst.Expression;
using GEst.Common.Fields;

namespace IXRARIX.Entities
{
  /// <summary>
  /// <para>Исправление направления на ВМП</para>
  /// <para>Класс с полностью содержащимися описаниями данных</para>
  /// </summary>
  [Serializable]
  public class VMP_DIRECT_CORRECT : IESDataObject
  {

    #region Описания объектов и сущностей

    //---------------
    // Хардкодные описания данных в глобальных статических переменных для
    // использования их значений в лямбдах и для других пользовательских целей
    //---------------
    /// <summary>Номер записи</summary>
    public const string aVmpDirectCorrectID = @"VmpDirectCorrectID";

    /// <summary>Контактный телефон: Основной</summary>
    public const string aPACIENT_PHONE1 = @"PACIENT_PHONE1";

    /// <summary>Контактный телефон: Дополнительный</summary>
    public const string aPACIENT_PHONE2 = @"PACIENT_PHONE2";

    /// <summary>Плановая дата направления</summary>
    public const string aDIRECT_PLAN_DATE = @"DIRECT_PLAN_DATE";

    /// <summary>Диагноз по МКБ</summary>
    public const string aDIRECT_DS1 = @"DIRECT_DS1";

    /// <summary>Результат очередного контакта с пациентом</summary>
    public const string aDIRECT_RESULT_CODE = @"DIRECT_RESULT_CODE";

    /// <summary>Дата исправления</summary>
    public const string aCORRECTION_DATE = @"CORRECTION_DATE";

    /// <summary>Источник окончательного отказа</summary>
    public const string chDIRECT_RESULT_SOURCE = @"DIRECT_RESULT_SOURCE";

    /// <summary>Причина окончательного отказа</summary>
    public const string chDIRECT_RESULT_REASON = @"DIRECT_RESULT_REASON";

    /// <summary>Код профиля ВМП</summary>
    public const string pDIRECT_VMP_PROFIL = @"DIRECT_VMP_PROFIL";

    /// <summary>Вид вмп</summary>
    public const string pDIRECT_VMP_VID = @"DIRECT_VMP_VID";

    /// <summary>Методы высокотехнологичной медицинской помощи</summary>
    public const string pDIRECT_VMP_METOD = @"DIRECT_VMP_METOD";

    /// <summary>Направление на ВМП</summary>
    public const string pVmpDirect = @"VmpDirect";

    /// <summary>Список картотеки на направления на ВМП</summary>
    public const string pVmpDirectList = @"VmpDirectList";

    /// <summary>
    /// Номер записи : 
    /// </summary>
    public static readonly StepString siaVmpDirectCorrectID = new StepString(aVmpDirectCorrectID);

    /// <summary>
    /// Контактный телефон: Основной : 
    /// </summary>
    public static readonly StepString siaPACIENT_PHONE1 = new StepString(aPACIENT_PHONE1);

    /// <summary>
    /// Контактный телефон: Дополнительный : 
    /// </summary>
    public static readonly StepString siaPACIENT_PHONE2 = new StepString(aPACIENT_PHONE2);

    /// <summary>
    /// Плановая дата направления : 
    /// </summary>
    public static readonly StepString siaDIRECT_PLAN_DATE = new StepString(aDIRECT_PLAN_DATE);

    /// <summary>
    /// Диагноз по МКБ : 
    /// </summary>
    public static readonly StepString siaDIRECT_DS1 = new StepString(aDIRECT_DS1);

    /// <summary>
    /// Результат очередного контакта с пациентом : 
    /// </summary>
    public static readonly StepString siaDIRECT_RESULT_CODE = new StepString(aDIRECT_RESULT_CODE);

    /// <summary>
    /// Дата исправления : 
    /// </summary>
    public static readonly StepString siaCORRECTION_DATE = new StepString(aCORRECTION_DATE);

    /// <summary>
    /// Источник окончательного отказа : 
    /// </summary>
    public static readonly StepString sichDIRECT_RESULT_SOURCE = new StepString(chDIRECT_RESULT_SOURCE);

    /// <summary>
    /// Причина окончательного отказа : 
    /// </summary>
    public static readonly StepString sichDIRECT_RESULT_REASON = new StepString(chDIRECT_RESULT_REASON);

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
    /// Направление на ВМП : 
    /// </summary>
    public static readonly StepString sipVmpDirect = new StepString(pVmpDirect);

    /// <summary>
    /// Список картотеки на направления на ВМП : 
    /// </summary>
    public static readonly StepString sipVmpDirectList = new StepString(pVmpDirectList);

    /// <summary>
    /// Источник окончательного отказа
    /// </summary>
    public static class _DIRECT_RESULT_SOURCE
    {
      /// <summary>ЛПУ</summary>
      public const int _0 = 0;

      /// <summary>СМО</summary>
      public const int _1 = 1;

      /// <summary>Территориальный орган управления здравоохранения</summary>
      public const int _2 = 2;

      /// <summary>ПФ</summary>
      public const int _3 = 3;
    }

    /// <summary>
    /// Причина окончательного отказа
    /// </summary>
    public static class _DIRECT_RESULT_REASON
    {
      /// <summary>Пациент умер</summary>
      public const int _0 = 0;

      /// <summary>Пациент обратился самостоятельно, в другую медицинскую организацию</summary>
      public const int _1 = 1;

      /// <summary>Проведено стационарное лечение</summary>
      public const int _2 = 2;

      /// <summary>Проведено амбулаторное лечение</summary>
      public const int _3 = 3;

      /// <summary>Пациент не прибыл на госпитализацию без указания причин</summary>
      public const int _4 = 4;

      /// <summary>Пациент направлен в другое МО (без указания причин)</summary>
      public const int _5 = 5;

      /// <summary>Отказ в проведении операции, из-за обострения хронического заболевания или другого заболевания, требующего проведения неотложной терапии</summary>
      public const int _6 = 6;

      /// <summary>Смена страховой компании</summary>
      public const int _7 = 7;

      /// <summary>Отказ от высокотехнологичной помощи</summary>
      public const int _8 = 8;

      /// <summary>Обострение хронического заболевания, при котором оперативное лечение не показано</summary>
      public const int _9 = 9;
    }


    #region Методы для доступа к атрибутам

    /// <summary>
    /// Номер записи
    /// </summary>
    public GuidField VmpDirectCorrectID { get => (GuidField)Fields[aVmpDirectCorrectID]; }

    /// <summary>
    /// Контактный телефон: Основной
    /// </summary>
    public StringField PACIENT_PHONE1 { get => (StringField)Fields[aPACIENT_PHONE1]; }

    /// <summary>
    /// Контактный телефон: Дополнительный
    /// </summary>
    public StringField PACIENT_PHONE2 { get => (StringField)Fields[aPACIENT_PHONE2]; }

    /// <summary>
    /// Плановая дата направления
    /// </summary>
    public DateTimeField DIRECT_PLAN_DATE { get => (DateTimeField)Fields[aDIRECT_PLAN_DATE]; }

    /// <summary>
    /// Диагноз по МКБ
    /// </summary>
    public StringField DIRECT_DS1 { get => (StringField)Fields[aDIRECT_DS1]; }

    /// <summary>
    /// Результат очередного контакта с пациентом
    /// </summary>
    public StringField DIRECT_RESULT_CODE { get => (StringField)Fields[aDIRECT_RESULT_CODE]; }

    /// <summary>
    /// Дата исправления
    /// </summary>
    public DateTimeField CORRECTION_DATE { get => (DateTimeField)Fields[aCORRECTION_DATE]; }

    /// <summary>
    /// Источник окончательного отказа
    /// </summary>
    public ChoiceField DIRECT_RESULT_SOURCE { get => (ChoiceField)Fields[chDIRECT_RESULT_SOURCE]; }

    /// <summary>
    /// Причина окончательного отказа
    /// </summary>
    public ChoiceField DIRECT_RESULT_REASON { get => (ChoiceField)Fields[chDIRECT_RESULT_REASON]; }
    #endregion


    #region Методы для доступа к связям

    /// <summary>
    /// Код профиля ВМП
    /// </summary>
    public V002_PROFILE DIRECT_VMP_PROFIL
    {
      // These VMP classification links duplicate those on VMP_DIRECT under the same field names,
      // but they are separate fields; assigning one here never changes the referral it corrects.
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
    /// Направление на ВМП
    /// </summary>
    public VMP_DIRECT VmpDirect
    {
      // Points to the referral being corrected. The getter returns null when the link is unset,
      // and nothing here stops two corrections from pointing to the same referral.
      get => (VMP_DIRECT)Fields[pVmpDirect].Value;
      set => Fields[pVmpDirect].Value = value;
    }

    /// <summary>
    /// Список картотеки на направления на ВМП
    /// </summary>
    public VMP_DIRECT_LIST VmpDirectList
    {
      // Separate from VmpDirect; nothing here keeps the two links consistent with each other.
      get => (VMP_DIRECT_LIST)Fields[pVmpDirectList].Value;
      set => Fields[pVmpDirectList].Value = value;
    }
    #endregion
    #endregion

    #region Методы поставщика услуг

    /// <summary>Поиск объекта (в ноделе), если не существует, то создание нового</summary>
    /// <param name="isNew">Если объекта нет в ноделе или БД, то создать новый объект</param>
    /// <param name="apartment">В какой нодел положить объект. Если не указано, то в нодел по умолчанию</param>
    public static VMP_DIRECT_CORRECT GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // A null apartment uses the default nodel. The cast assumes the entity under _Entity is
      // built by this class's KernelGetObject.
      return apartment == null ?
        (VMP_DIRECT_CORRECT)VMP_DIRECT_CORRECT.GetInstance(_Entity, isNew) :
        (VMP_DIRECT_CORRECT)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>Поиск объекта (в ноделе), если не существует, то создание нового и загрузка из базы</summary>
    /// <param name="primaryKey">Значение первичного ключа. Его тип соответствует варианту создания первичного ключа</param>
    /// <param name="apartment">В какой нодел положить объект. Если не указано, то в нодел по умолчанию</param>
    public static VMP_DIRECT_CORRECT GetInstance(object primaryKey, Apartment apartment = null)
    {
      // The key is untyped and must match the key scheme of _Entity, which here is backed by the
      // GuidField VmpDirectCorrectID. A null apartment selects the default nodel.
      return apartment == null ?
        (VMP_DIRECT_CORRECT)VMP_DIRECT_CORRECT.GetInstance(_Entity, primaryKey) :
        (VMP_DIRECT_CORRECT)apartment.GetInstance(_Entity, primaryKey);
    }

    /// <summary>
    /// Чтобы получить объект нужно использовать статический метод GetInstance
    /// </summary>
    /// <param name="od">Описание данных</param>
    /// <param name="apartment">Квартира к которой будет привязан объект</param>
    /// <param name="pkValue">Значение первичного ключа</param>
    protected VMP_DIRECT_CORRECT(IObjectDescription od, Apartment apartment, object pkValue) :
      base(od, apartment, pkValue)
    {
    }

    /// <summary>
    /// Для создания слепка объекта делается перегрузка этого метода
    /// </summary>
    /// <param name="od">Описание данных</param>
    /// <param name="apartment">Квартира к которой будет привязан объект</param>
    /// <param name="pkValue">Значение первичного ключа</param>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) => new VMP_DIRECT_CORRECT(od, apartment, pkValue);

    /// <summary>
    /// Нужен для десериализации объекта этого типа с использованием XmlSerializer
    /// </summary>
    /// <param name="info">Используется для создания сериализованного объекта</param>
    /// <param name="context">Используется для создания сериализованного объекта</param>
    protected VMP_DIRECT_CORRECT(SerializationInfo info, StreamingContext context) : base(info, context) { }

    /// <summary>
    /// <para>Исправление направления на ВМП</para>
    /// <para>Конструктор только для внутреннего использования так как его имя еще иожет поменяться</para>
    /// </summary>
    public VMP_DIRECT_CORRECT() : base(_Entity) { }

    /// <summary>
    /// Метод только для внутреннего использования, так как имя первоначального объекта еще иожет поменяться
    /// </summary>
    protected override BaseObject KernelGetObject() => new VMP_DIRECT_CORRECT(DataName);

    /// <summary>
    /// Исправление направления на ВМП
    /// </summary>
    /// <param name="DataName">тип подтипа класса</param>
    protected VMP_DIRECT_CORRECT(string DataName) : base(DataName) { }

    /// <summary>
    /// Исправление направления на ВМП
    /// </summary>
    public const string _Entity = "IXRARIX.VMP_DIRECT_CORRECT";

    /// <summary>
    /// Исправление направления на ВМП
    /// </summary>
    public const string ObjectDescription = "Исправление направления на ВМП";
    #endregion

  }
}
