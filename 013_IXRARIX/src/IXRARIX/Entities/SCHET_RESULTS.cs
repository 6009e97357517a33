using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Description;
using GEst.Expression;
using GEst.Common.Fields;

namespace IXRARIX.Entities
{
  /// <summary>
  /// <para>Результирующие записи счета</para>
  /// <para>Класс с полностью содержащимися описаниями данных</para>
  /// </summary>
  [Serializable]
  public class SCHET_RESULTS : IESDataObject
  {

    #region Описания объектов и сущностей

    //---------------
    // Хардкодные описания данных в глобальных статических переменных для
    // использования их значений в лямбдах и для других пользовательских целей
    //---------------
    /// <summary>Номер записи</summary>
    public const string aSchetResultsID = @"SchetResultsID";

    /// <summary>Входящий счет</summary>
    public const string pMtrSchetIn = @"MtrSchetIn";

    /// <summary>Основной случай</summary>
    public const string pSchetSluchMain = @"SchetSluchMain";

    /// <summary>Принятый случай</summary>
    public const string pSchetSluchAccepted = @"SchetSluchAccepted";

    /// <summary>Персона</summary>
    public const string pInsuredPolicy = @"InsuredPolicy";

    /// <summary>
    /// Номер записи : 
    /// </summary>
    public static readonly StepString siaSchetResultsID = new StepString(aSchetResultsID);

    /// <summary>
    /// Входящий счет : 
    /// </summary>
    public static readonly StepString sipMtrSchetIn = new StepString(pMtrSchetIn);

    /// <summary>
    /// Основной случай : 
    /// </summary>
    public static readonly StepString sipSchetSluchMain = new StepString(pSchetSluchMain);

    /// <summary>
    /// Принятый случай : 
    /// </summary>
    public static readonly StepString sipSchetSluchAccepted = new StepString(pSchetSluchAccepted);

    /// <summary>
    /// Персона : 
    /// </summary>
    public static readonly StepString sipInsuredPolicy = new StepString(pInsuredPolicy);


    #region Методы для доступа к атрибутам

    /// <summary>
    /// Номер записи
    /// </summary>
    public GuidField SchetResultsID { get => (GuidField)Fields[aSchetResultsID]; }
    #endregion


    #region Методы для доступа к связям

    /// <summary>
    /// Входящий счет
    /// </summary>
    public MTR_SCHET_IN MtrSchetIn
    {
      // The relation getter casts the raw field value, so an unset link comes back as null, and a
      // value of another type in the field throws InvalidCastException here rather than in the
      // setter. The setter stores whatever it is given, including null, without any check.
      get => (MTR_SCHET_IN)Fields[pMtrSchetIn].Value;
      set => Fields[pMtrSchetIn].Value = value;
    }

    /// <summary>
    /// Основной случай
    /// </summary>
    public MTR_SCHET_SLUCH SchetSluchMain
    {
      // SchetSluchMain and SchetSluchAccepted share the MTR_SCHET_SLUCH type but are kept under
      // separate field names, so one record can point to two different cases, or to the same case
      // twice. Swapping the constants pMtrSchetIn and pSchetSluchMain would still compile and
      // silently cross-wire the links.
      get => (MTR_SCHET_SLUCH)Fields[pSchetSluchMain].Value;
      set => Fields[pSchetSluchMain].Value = value;
    }

    /// <summary>
    /// Принятый случай
    /// </summary>
    public MTR_SCHET_SLUCH SchetSluchAccepted
    {
      // This link is stored separately from SchetSluchMain; assigning one never touches the other,
      // so callers that need both links must set both.
      get => (MTR_SCHET_SLUCH)Fields[pSchetSluchAccepted].Value;
      set => Fields[pSchetSluchAccepted].Value = value;
    }

    /// <summary>
    /// Персона
    /// </summary>
    public INSURED_POLICY InsuredPolicy
    {
      // The field name pInsuredPolicy is also used by VMP_DIRECT, but the links are separate; each
      // entity keeps its own link under the same name.
      get => (INSURED_POLICY)Fields[pInsuredPolicy].Value;
      set => Fields[pInsuredPolicy].Value = value;
    }
    #endregion
    #endregion

    #region Методы поставщика услуг

    /// <summary>Поиск объекта (в ноделе), если не существует, то создание нового</summary>
    /// <param name="isNew">Если объекта нет в ноделе или БД, то создать новый объект</param>
    /// <param name="apartment">В какой нодел положить объект. Если не указано, то в нодел по умолчанию</param>
    public static SCHET_RESULTS GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // With a null apartment the inherited static lookup is used, so the record goes to the
      // default nodel. The cast is valid only while KernelGetObject below keeps returning
      // SCHET_RESULTS for _Entity.
      return apartment == null ?
        (SCHET_RESULTS)SCHET_RESULTS.GetInstance(_Entity, isNew) :
        (SCHET_RESULTS)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>Поиск объекта (в ноделе), если не существует, то создание нового и загрузка из базы</summary>
    /// <param name="primaryKey">Значение первичного ключа. Его тип соответствует варианту создания первичного ключа</param>
    /// <param name="apartment">В какой нодел положить объект. Если не указано, то в нодел по умолчанию</param>
    public static SCHET_RESULTS GetInstance(object primaryKey, Apartment apartment = null)
    {
      // The key is untyped; its runtime type must fit the key scheme of _Entity, which in this
      // class is backed by the GuidField SchetResultsID. A null apartment selects the default
      // nodel.
      return apartment == null ?
        (SCHET_RESULTS)SCHET_RESULTS.GetInstance(_Entity, primaryKey) :
        (SCHET_RESULTS)apartment.GetInstance(_Entity, primaryKey);
    }

    /// <summary>
    /// Чтобы получить объект нужно использовать статический метод GetInstance
    /// </summary>
    /// <param name="od">Описание данных</param>
    /// <param name="apartment">Квартира к которой будет привязан объект</param>
    /// <param name="pkValue">Значение первичного ключа</param>
    protected SCHET_RESULTS(IObjectDescription od, Apartment apartment, object pkValue) :
      base(od, apartment, pkValue)
    {
    }

    /// <summary>
    /// Для создания слепка объекта делается перегрузка этого метода
    /// </summary>
    /// <param name="od">Описание данных</param>
    /// <param name="apartment">Квартира к которой будет привязан объект</param>
    /// <param name="pkValue">Значение первичного ключа</param>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) => new SCHET_RESULTS(od, apartment, pkValue);

    /// <summary>
    /// Нужен для десериализации объекта этого типа с использованием XmlSerializer
    /// </summary>
    /// <param name="info">Используется для создания сериализованного объекта</param>
    /// <param name="context">Используется для создания сериализованного объекта</param>
    protected SCHET_RESULTS(SerializationInfo info, StreamingContext context) : base(info, context) { }

    /// <summary>
    /// <para>Результирующие записи счета</para>
    /// <para>Конструктор только для внутреннего использования так как его имя еще иожет поменяться</para>
    /// </summary>
    public SCHET_RESULTS() : base(_Entity) { }

    /// <summary>
    /// Метод только для внутреннего использования, так как имя первоначального объекта еще иожет поменяться
    /// </summary>
    protected override BaseObject KernelGetObject() => new SCHET_RESULTS(DataName);

    /// <summary>
    /// Результирующие записи счета
    /// </summary>
    /// <param name="DataName">тип подтипа класса</param>
    protected SCHET_RESULTS(string DataName) : base(DataName) { }

    /// <summary>
    /// Результирующие записи счета
    /// </summary>
    public const string _Entity = "IXRARIX.SCHET_RESULTS";

    /// <summary>
    /// Результирующие записи счета
    /// </summary>
    public const string ObjectDescription = "Результирующие записи счета";
    #endregion

  }
}
