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
  // Тип суммы
  /// <summary>
  /// Сущность: Тип суммы
  /// </summary>
  [Serializable]
  public class CBRF_TYPE: IESDataObject
  {
    #region Attribute names constants
    // Идентификатор
    /// <summary>
    /// Имя атрибута: Идентификатор
    /// </summary>
    public const string aCbrfTypeID = "CbrfTypeID";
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
    /// Описание: Тип суммы
    /// </summary>
    public const string ObjectDescription = "Тип суммы";
    /// <summary>
    /// Класс, представляющий сущность: Тип суммы
    /// </summary>
    public const string _Entity = "IES.CBRF_TYPE";
    #endregion

    #region Constructors
    /// <summary>
    /// Конструктор
    /// </summary>
    public CBRF_TYPE(): base(_Entity) {}
    /// <summary>
    /// Конструктор
    /// </summary>
    protected CBRF_TYPE(string DataName) : base(DataName) {}
    /// <summary>
    /// Конструктор
    /// </summary>
    protected CBRF_TYPE(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue) {}
    /// <summary>
    /// Конструктор
    /// </summary>
    protected CBRF_TYPE(SerializationInfo info, StreamingContext context) : base(info, context) { }
    /// <summary>
    /// Factory hook: rows of IES.CBRF_TYPE load as this class.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      // Returning another type would break the casts in GetInstance.
      return new CBRF_TYPE(od, apartment, pkValue);
    }
    /// <summary>
    /// Fresh instance keeping the current DataName.
    /// </summary>
    protected override BaseObject KernelGetObject()
    {
      return new CBRF_TYPE(DataName);
    }
    #endregion

    #region Properties

    /// <summary>
    /// Атрибут: Идентификатор
    /// </summary>
    public GuidField CbrfTypeID { get { return (GuidField)Fields[aCbrfTypeID]; } }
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
    /// Возвращает новый или загруженный объект: Тип суммы
    /// </summary>
    /// <param name="isNew">true - создается новый объект, false - возвращается пустой объект</param>
    public static CBRF_TYPE GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // A null apartment uses the global factory; otherwise the object is created in the given
      // apartment.
      if (apartment == null)
        return (CBRF_TYPE)BaseObject.GetInstance(_Entity, isNew);
      else
        return (CBRF_TYPE)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Возвращает объект: Тип суммы
    /// </summary>
    /// <param name="primaryKey">Значение первичного ключа</param>
    public static CBRF_TYPE GetInstance(object primaryKey, Apartment apartment = null)
    {
      // Primary-key lookup; the cast assumes _Entity maps to CBRF_TYPE.
      if (apartment == null)
        return (CBRF_TYPE)GetInstance(_Entity, primaryKey);
      else
        return (CBRF_TYPE)apartment.GetInstance(_Entity, primaryKey);
    }
    #endregion

    #region StepIdentifiers

    /// <summary>
    /// Идентификатор шага БЗ для атрибута CbrfTypeID
    /// </summary>
    public static readonly StepString siaCbrfTypeID = new StepString("CbrfTypeID");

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
