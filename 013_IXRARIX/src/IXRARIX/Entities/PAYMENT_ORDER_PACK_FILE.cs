using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Description;
using GEst.Expression;
using GEst.Common.Collections;
using GEst.Common.Fields;

namespace IXRARIX.Entities
{
  /// <summary>
  /// <para>Файл пакета импортируемых платежных поручений</para>
  /// <para>Класс с полностью содержащимися описаниями данных</para>
  /// </summary>
  [Serializable]
  public class PAYMENT_ORDER_PACK_FILE : RaldaVia.Entities.FILE
  {

    #region Описания объектов и сущностей

    //---------------
    // Хардкодные описания данных в глобальных статических переменных для
    // использования их значений в лямбдах и для других пользовательских целей
    //---------------
    /// <summary>Комментарий</summary>
    public const string aComment = @"Comment";

    /// <summary>Создано пользователем</summary>
    public const string aByUser = @"ByUser";

    /// <summary>Записи платежных поручений</summary>
    public const string cPaymentOrders = @"PaymentOrders";

    /// <summary>
    /// Комментарий : 
    /// </summary>
    public static readonly StepString siaComment = new StepString(aComment);

    /// <summary>
    /// Создано пользователем : 
    /// </summary>
    public static readonly StepString siaByUser = new StepString(aByUser);

    /// <summary>
    /// Записи платежных поручений : 
    /// </summary>
    public static readonly StepString sicPaymentOrders = new StepString(cPaymentOrders);


    #region Методы для доступа к атрибутам

    /// <summary>
    /// Комментарий
    /// </summary>
    public StringField Comment { get => (StringField)Fields[aComment]; }

    /// <summary>
    /// Создано пользователем
    /// </summary>
    public BoolField ByUser { get => (BoolField)Fields[aByUser]; }
    #endregion


    #region Методы для доступа к связям

    /// <summary>
    /// Записи платежных поручений
    /// </summary>
    public ChildList PaymentOrders { get => (ChildList)Fields[cPaymentOrders]; }
    #endregion
    #endregion

    #region Методы поставщика услуг

    /// <summary>Поиск объекта (в ноделе), если не существует, то создание нового</summary>
    /// <param name="isNew">Если объекта нет в ноделе или БД, то создать новый объект</param>
    /// <param name="apartment">В какой нодел положить объект. Если не указано, то в нодел по умолчанию</param>
    public static PAYMENT_ORDER_PACK_FILE GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // When no apartment is given, the object is looked up or created in the default nodel
      // through the inherited static lookup; otherwise the given apartment owns it. The cast to
      // PAYMENT_ORDER_PACK_FILE holds only while the entity registered under _Entity is built by
      // this class's KernelGetObject, so renaming _Entity or the override breaks every caller at
      // run time, not at compile time.
      return apartment == null ?
        (PAYMENT_ORDER_PACK_FILE)PAYMENT_ORDER_PACK_FILE.GetInstance(_Entity, isNew) :
        (PAYMENT_ORDER_PACK_FILE)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>Поиск объекта (в ноделе), если не существует, то создание нового и загрузка из базы</summary>
    /// <param name="primaryKey">Значение первичного ключа. Его тип соответствует варианту создания первичного ключа</param>
    /// <param name="apartment">В какой нодел положить объект. Если не указано, то в нодел по умолчанию</param>
    public static PAYMENT_ORDER_PACK_FILE GetInstance(object primaryKey, Apartment apartment = null)
    {
      // The primary key is passed on as an untyped object, so its runtime type must match how the
      // key for _Entity is generated; nothing here checks it. As with the overload above, a null
      // apartment means the default nodel.
      return apartment == null ?
        (PAYMENT_ORDER_PACK_FILE)PAYMENT_ORDER_PACK_FILE.GetInstance(_Entity, primaryKey) :
        (PAYMENT_ORDER_PACK_FILE)apartment.GetInstance(_Entity, primaryKey);
    }

    /// <summary>
    /// Чтобы получить объект нужно использовать статический метод GetInstance
    /// </summary>
    /// <param name="od">Описание данных</param>
    /// <param name="apartment">Квартира к которой будет привязан объект</param>
    /// <param name="pkValue">Значение первичного ключа</param>
    protected PAYMENT_ORDER_PACK_FILE(IObjectDescription od, Apartment apartment, object pkValue) :
      base(od, apartment, pkValue)
    {
    }

    /// <summary>
    /// Для создания слепка объекта делается перегрузка этого метода
    /// </summary>
    /// <param name="od">Описание данных</param>
    /// <param name="apartment">Квартира к которой будет привязан объект</param>
    /// <param name="pkValue">Значение первичного ключа</param>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) => new PAYMENT_ORDER_PACK_FILE(od, apartment, pkValue);

    /// <summary>
    /// Нужен для десериализации объекта этого типа с использованием XmlSerializer
    /// </summary>
    /// <param name="info">Используется для создания сериализованного объекта</param>
    /// <param name="context">Используется для создания сериализованного объекта</param>
    protected PAYMENT_ORDER_PACK_FILE(SerializationInfo info, StreamingContext context) : base(info, context) { }

    /// <summary>
    /// <para>Файл пакета импортируемых платежных поручений</para>
    /// <para>Конструктор только для внутреннего использования так как его имя еще иожет поменяться</para>
    /// </summary>
    public PAYMENT_ORDER_PACK_FILE() : base(_Entity) { }

    /// <summary>
    /// Метод только для внутреннего использования, так как имя первоначального объекта еще иожет поменяться
    /// </summary>
    protected override BaseObject KernelGetObject() => new PAYMENT_ORDER_PACK_FILE(DataName);

    /// <summary>
    /// Файл пакета импортируемых платежных поручений
    /// </summary>
    /// <param name="DataName">тип подтипа класса</param>
    protected PAYMENT_ORDER_PACK_FILE(string DataName) : base(DataName) { }

    /// <summary>
    /// Файл пакета импортируемых платежных поручений
    /// </summary>
    public const string _Entity = "IXRARIX.PAYMENT_ORDER_PACK_FILE";

    /// <summary>
    /// Файл пакета импортируемых платежных поручений
    /// </summary>
    public const string ObjectDescription = "Файл пакета импортируемых платежных поручений";
    #endregion

  }
}
