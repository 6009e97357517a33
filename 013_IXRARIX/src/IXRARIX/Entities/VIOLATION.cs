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
  // Нарушение
  /// <summary>
  /// Сущность: Нарушение
  /// </summary>
  [Serializable]
  public class VIOLATION: IESDataObject
  {
    #region Attribute names constants
    // Идентификатор
    /// <summary>
    /// Имя атрибута: Идентификатор
    /// </summary>
    public const string aViolationID = "ViolationID";
    // Код
    /// <summary>
    /// Имя атрибута: Код
    /// </summary>
    public const string aCode = "Code";
    // Наименование
    /// <summary>
    /// Имя атрибута: Наименование
    /// </summary>
    public const string aName = "Name";
    #endregion

    #region Object description constants
    /// <summary>
    /// Описание: Нарушение
    /// </summary>
    public const string ObjectDescription = "Нарушение";
    /// <summary>
    /// Класс, представляющий сущность: Нарушение
    /// </summary>
    public const string _Entity = "IES.VIOLATION";
    #endregion

    #region Constructors
    /// <summary>
    /// Конструктор
    /// </summary>
    public VIOLATION(): base(_Entity) {}
    /// <summary>
    /// Конструктор
    /// </summary>
    protected VIOLATION(string DataName) : base(DataName) {}
    /// <summary>
    /// Конструктор
    /// </summary>
    protected VIOLATION(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue) {}
    /// <summary>
    /// Конструктор
    /// </summary>
    protected VIOLATION(SerializationInfo info, StreamingContext context) : base(info, context) { }
    /// <summary>
    /// Factory hook for the GEst base: loaded rows of IES.VIOLATION are materialised as this class
    /// through it.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      // Must build this exact type, because the GetInstance overloads cast the result to
      // VIOLATION.
      return new VIOLATION(od, apartment, pkValue);
    }
    /// <summary>
    /// Makes a new instance carrying the current DataName, so the copy is described by the same
    /// entity.
    /// </summary>
    protected override BaseObject KernelGetObject()
    {
      return new VIOLATION(DataName);
    }
    #endregion

    #region Properties

    /// <summary>
    /// Атрибут: Идентификатор
    /// </summary>
    public GuidField ViolationID { get { return (GuidField)Fields[aViolationID]; } }
    /// <summary>
    /// Атрибут: Код
    /// </summary>
    public StringField Code { get { return (StringField)Fields[aCode]; } }
    /// <summary>
    /// Атрибут: Наименование
    /// </summary>
    public StringField Name { get { return (StringField)Fields[aName]; } }
    #endregion

    #region GetInstance
    /// <summary>
    /// Возвращает новый или загруженный объект: Нарушение
    /// </summary>
    /// <param name="isNew">true - создается новый объект, false - возвращается пустой объект</param>
    public static VIOLATION GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // A null apartment falls back to the global factory; otherwise the object joins the given
      // apartment.
      if (apartment == null)
        return (VIOLATION)BaseObject.GetInstance(_Entity, isNew);
      else
        return (VIOLATION)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Возвращает объект: Нарушение
    /// </summary>
    /// <param name="primaryKey">Значение первичного ключа</param>
    public static VIOLATION GetInstance(object primaryKey, Apartment apartment = null)
    {
      // Primary-key lookup; the cast holds only while _Entity maps to VIOLATION.
      if (apartment == null)
        return (VIOLATION)GetInstance(_Entity, primaryKey);
      else
        return (VIOLATION)apartment.GetInstance(_Entity, primaryKey);
    }
    #endregion

    #region StepIdentifiers

    /// <summary>
    /// Идентификатор шага БЗ для атрибута ViolationID
    /// </summary>
    public static readonly StepString siaViolationID = new StepString("ViolationID");

    /// <summary>
    /// Идентификатор шага БЗ для атрибута Code
    /// </summary>
    public static readonly StepString siaCode = new StepString("Code");

    /// <summary>
    /// Идентификатор шага БЗ для атрибута Name
    /// </summary>
    public static readonly StepString siaName = new StepString("Name");

    #endregion
  }
}
