using System;
using System.Runtime.Serialization;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Entities;
using GEst.Expression;

namespace IXRARIX.Entities
{
  // Классификатор причин оплаты за прерванный случай лечения
  /// <summary>
  /// Сущность: Классификатор причин оплаты за прерванный случай лечения
  /// </summary>
  [Serializable]
  public class V042_ABORT_SL_PAY_REASON: IESDataObject, IFederalDictionary
  {
    #region Attribute names constants
    // Идентификатор
    /// <summary>
    /// Имя атрибута: Идентификатор
    /// </summary>
    public const string aV042AbortSlPayReasonID = "V042AbortSlPayReasonID";
    // Код
    /// <summary>
    /// Имя атрибута: Код
    /// </summary>
    public const string aID_PR = "ID_PR";
    // Наименование
    /// <summary>
    /// Имя атрибута: Наименование
    /// </summary>
    public const string aN_PR = "N_PR";
    // Дата начала
    /// <summary>
    /// Имя атрибута: Дата начала
    /// </summary>
    public const string aDATEBEG = "DATEBEG";
    // Дата окончания
    /// <summary>
    /// Имя атрибута: Дата окончания
    /// </summary>
    public const string aDATEEND = "DATEEND";
    #endregion

    #region Object description constants
    /// <summary>
    /// Описание: Классификатор причин оплаты за прерванный случай лечения
    /// </summary>
    public const string ObjectDescription = "Классификатор причин оплаты за прерванный случай лечения";
    /// <summary>
    /// Класс, представляющий сущность: Классификатор причин оплаты за прерванный случай лечения
    /// </summary>
    public const string _Entity = "IES.V042_ABORT_SL_PAY_REASON";
    #endregion

    #region Constructors
    /// <summary>
    /// Конструктор
    /// </summary>
    public V042_ABORT_SL_PAY_REASON(): base(_Entity) {}
    /// <summary>
    /// Конструктор
    /// </summary>
    protected V042_ABORT_SL_PAY_REASON(string DataName) : base(DataName) {}
    /// <summary>
    /// Конструктор
    /// </summary>
    protected V042_ABORT_SL_PAY_REASON(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue) {}
    /// <summary>
    /// Конструктор
    /// </summary>
    protected V042_ABORT_SL_PAY_REASON(SerializationInfo info, StreamingContext context) : base(info, context) { }
    /// <summary>
    /// Factory hook for the GEst base: builds a row bound to the given description, apartment and
    /// primary key, so loaded objects come back as this class and not a plain base object.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      // Must construct this exact type; returning another class would make the casts in
      // GetInstance fail at run time.
      return new V042_ABORT_SL_PAY_REASON(od, apartment, pkValue);
    }
    /// <summary>
    /// Hook for creating a fresh copy that keeps the same DataName, so a copy stays tied to the
    /// same entity description as this instance.
    /// </summary>
    protected override BaseObject KernelGetObject()
    {
      return new V042_ABORT_SL_PAY_REASON(DataName);
    }
    #endregion

    #region Properties

    /// <summary>
    /// Атрибут: Идентификатор
    /// </summary>
    public GuidField V042AbortSlPayReasonID { get { return (GuidField)Fields[aV042AbortSlPayReasonID]; } }
    /// <summary>
    /// Атрибут: Код
    /// </summary>
    public StringField ID_PR { get { return (StringField)Fields[aID_PR]; } }
    /// <summary>
    /// Атрибут: Наименование
    /// </summary>
    public StringField N_PR { get { return (StringField)Fields[aN_PR]; } }
    /// <summary>
    /// Атрибут: Дата начала
    /// </summary>
    public DateTimeField DATEBEG { get { return (DateTimeField)Fields[aDATEBEG]; } }
    /// <summary>
    /// Атрибут: Дата окончания
    /// </summary>
    public DateTimeField DATEEND { get { return (DateTimeField)Fields[aDATEEND]; } }
    #endregion

    #region GetInstance
    /// <summary>
    /// Возвращает новый или загруженный объект: Классификатор причин оплаты за прерванный случай лечения
    /// </summary>
    /// <param name="isNew">true - создается новый объект, false - возвращается пустой объект</param>
    public static V042_ABORT_SL_PAY_REASON GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // Without an apartment the object comes from the global BaseObject factory; with one it is
      // created inside that apartment, so a caller that passes one keeps all its objects in the
      // same unit of work.
      if (apartment == null)
        return (V042_ABORT_SL_PAY_REASON)BaseObject.GetInstance(_Entity, isNew);
      else
        return (V042_ABORT_SL_PAY_REASON)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Возвращает объект: Классификатор причин оплаты за прерванный случай лечения
    /// </summary>
    /// <param name="primaryKey">Значение первичного ключа</param>
    public static V042_ABORT_SL_PAY_REASON GetInstance(object primaryKey, Apartment apartment = null)
    {
      // Lookup by primary key goes through the same split as the creating overload; the cast
      // assumes _Entity is registered to this class.
      if (apartment == null)
        return (V042_ABORT_SL_PAY_REASON)GetInstance(_Entity, primaryKey);
      else
        return (V042_ABORT_SL_PAY_REASON)apartment.GetInstance(_Entity, primaryKey);
    }
    #endregion

    #region StepIdentifiers

    /// <summary>
    /// Идентификатор шага БЗ для атрибута V042AbortSlPayReasonID
    /// </summary>
    public static readonly StepString siaV042AbortSlPayReasonID = new StepString("V042AbortSlPayReasonID");

    /// <summary>
    /// Идентификатор шага БЗ для атрибута ID_PR
    /// </summary>
    public static readonly StepString siaID_PR = new StepString("ID_PR");

    /// <summary>
    /// Идентификатор шага БЗ для атрибута N_PR
    /// </summary>
    public static readonly StepString siaN_PR = new StepString("N_PR");

    /// <summary>
    /// Идентификатор шага БЗ для атрибута DATEBEG
    /// </summary>
    public static readonly StepString siaDATEBEG = new StepString("DATEBEG");

    /// <summary>
    /// Идентификатор шага БЗ для атрибута DATEEND
    /// </summary>
    public static readonly StepString siaDATEEND = new StepString("DATEEND");

    #endregion
  }
}
