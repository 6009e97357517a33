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
  // Нарушение из ИСЗЛ
  /// <summary>
  /// Сущность: Нарушение из ИСЗЛ
  /// </summary>
  [Serializable]
  public class VIOLATION_FROM_ISZL: IESDataObject
  {
    #region Attribute names constants
    // Идентификатор
    /// <summary>
    /// Имя атрибута: Идентификатор
    /// </summary>
    public const string aViolationFromIszlID = "ViolationFromIszlID";
    // Код нарушения
    /// <summary>
    /// Имя атрибута: Код нарушения
    /// </summary>
    public const string aCODE_V = "CODE_V";
    // Дата
    /// <summary>
    /// Имя атрибута: Дата
    /// </summary>
    public const string aDATA = "DATA";
    #endregion

    #region Reference property name constants
    // Счет-случай
    /// <summary>
    /// Имя ссылки: Счет-случай
    /// </summary>
    public const string pSchetSluch = "SchetSluch";
    // Нарушение
    /// <summary>
    /// Имя ссылки: Нарушение
    /// </summary>
    public const string pViolation = "Violation";
    #endregion

    #region Object description constants
    /// <summary>
    /// Описание: Нарушение из ИСЗЛ
    /// </summary>
    public const string ObjectDescription = "Нарушение из ИСЗЛ";
    /// <summary>
    /// Класс, представляющий сущность: Нарушение из ИСЗЛ
    /// </summary>
    public const string _Entity = "IES.VIOLATION_FROM_ISZL";
    #endregion

    #region Constructors
    /// <summary>
    /// Конструктор
    /// </summary>
    public VIOLATION_FROM_ISZL(): base(_Entity) {}
    /// <summary>
    /// Конструктор
    /// </summary>
    protected VIOLATION_FROM_ISZL(string DataName) : base(DataName) {}
    /// <summary>
    /// Конструктор
    /// </summary>
    protected VIOLATION_FROM_ISZL(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue) {}
    /// <summary>
    /// Конструктор
    /// </summary>
    protected VIOLATION_FROM_ISZL(SerializationInfo info, StreamingContext context) : base(info, context) { }
    /// <summary>
    /// Factory hook: rows of IES.VIOLATION_FROM_ISZL load as this class, together with the
    /// SchetSluch and Violation references described for it.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      // Returning any other type would break the casts in both GetInstance overloads.
      return new VIOLATION_FROM_ISZL(od, apartment, pkValue);
    }
    /// <summary>
    /// Fresh instance keeping this object's DataName, so the description and reference fields stay
    /// the same.
    /// </summary>
    protected override BaseObject KernelGetObject()
    {
      // The SchetSluch reference is not set here; a new instance starts unlinked until a value is
      // assigned.
      return new VIOLATION_FROM_ISZL(DataName);
    }
    #endregion

    #region Properties

    /// <summary>
    /// Атрибут: Идентификатор
    /// </summary>
    public GuidField ViolationFromIszlID { get { return (GuidField)Fields[aViolationFromIszlID]; } }
    /// <summary>
    /// Атрибут: Код нарушения
    /// </summary>
    public StringField CODE_V { get { return (StringField)Fields[aCODE_V]; } }
    /// <summary>
    /// Атрибут: Дата
    /// </summary>
    public DateTimeField DATA { get { return (DateTimeField)Fields[aDATA]; } }
    /// <summary>
    /// Ссылка на объект: Счет-случай
    /// </summary>
    public SCHET_SLUCH SchetSluch { get { return (SCHET_SLUCH)Fields[pSchetSluch].Value; } set { Fields[pSchetSluch].Value = value; } }
    #endregion

    #region GetInstance
    /// <summary>
    /// Возвращает новый или загруженный объект: Нарушение из ИСЗЛ
    /// </summary>
    /// <param name="isNew">true - создается новый объект, false - возвращается пустой объект</param>
    public static VIOLATION_FROM_ISZL GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // The apartment decides where the object lives; with null it comes from the global
      // BaseObject factory.
      if (apartment == null)
        return (VIOLATION_FROM_ISZL)BaseObject.GetInstance(_Entity, isNew);
      else
        return (VIOLATION_FROM_ISZL)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Возвращает объект: Нарушение из ИСЗЛ
    /// </summary>
    /// <param name="primaryKey">Значение первичного ключа</param>
    public static VIOLATION_FROM_ISZL GetInstance(object primaryKey, Apartment apartment = null)
    {
      // Primary-key lookup through the apartment when one is given, otherwise through the
      // inherited static lookup.
      if (apartment == null)
        return (VIOLATION_FROM_ISZL)GetInstance(_Entity, primaryKey);
      else
        return (VIOLATION_FROM_ISZL)apartment.GetInstance(_Entity, primaryKey);
    }
    #endregion

    #region StepIdentifiers

    /// <summary>
    /// Идентификатор шага БЗ для атрибута ViolationFromIszlID
    /// </summary>
    public static readonly StepString siaViolationFromIszlID = new StepString("ViolationFromIszlID");

    /// <summary>
    /// Идентификатор шага БЗ для атрибута CODE_V
    /// </summary>
    public static readonly StepString siaCODE_V = new StepString("CODE_V");

    /// <summary>
    /// Идентификатор шага БЗ для атрибута DATA
    /// </summary>
    public static readonly StepString siaDATA = new StepString("DATA");

    /// <summary>
    /// Идентификатор шага БЗ для ссылки SchetSluch
    /// </summary>
    public static readonly StepString sipSchetSluch = new StepString("SchetSluch");

    /// <summary>
    /// Идентификатор шага БЗ для ссылки Violation
    /// </summary>
    public static readonly StepString sipViolation = new StepString("Violation");

    #endregion
  }
}
