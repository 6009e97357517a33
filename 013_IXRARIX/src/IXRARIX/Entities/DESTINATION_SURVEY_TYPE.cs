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
  // Вид обследования диспансеризации
  /// <summary>
  /// Сущность: Вид обследования диспансеризации
  /// </summary>
  [Serializable]
  public class DESTINATION_SURVEY_TYPE: IESDataObject
  {
    #region Attribute names constants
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
    /// Описание: Вид обследования диспансеризации
    /// </summary>
    public const string ObjectDescription = "Вид обследования диспансеризации";
    /// <summary>
    /// Класс, представляющий сущность: Вид обследования диспансеризации
    /// </summary>
    public const string _Entity = "IES.DESTINATION_SURVEY_TYPE";
    #endregion

    #region Constructors
    /// <summary>
    /// Конструктор
    /// </summary>
    public DESTINATION_SURVEY_TYPE(): base(_Entity) {}
    /// <summary>
    /// Конструктор
    /// </summary>
    protected DESTINATION_SURVEY_TYPE(string DataName) : base(DataName) {}
    /// <summary>
    /// Конструктор
    /// </summary>
    protected DESTINATION_SURVEY_TYPE(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue) {}
    /// <summary>
    /// Конструктор
    /// </summary>
    protected DESTINATION_SURVEY_TYPE(SerializationInfo info, StreamingContext context) : base(info, context) { }
    /// <summary>
    /// Factory hook: rows of IES.DESTINATION_SURVEY_TYPE load as this class. This entity has no
    /// Guid ID field; its Code is an IntField.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      // Must build this exact type so the casts in GetInstance succeed.
      return new DESTINATION_SURVEY_TYPE(od, apartment, pkValue);
    }
    /// <summary>
    /// Fresh instance keeping the current DataName.
    /// </summary>
    protected override BaseObject KernelGetObject()
    {
      return new DESTINATION_SURVEY_TYPE(DataName);
    }
    #endregion

    #region Properties

    /// <summary>
    /// Атрибут: Код
    /// </summary>
    public IntField Code { get { return (IntField)Fields[aCode]; } }
    /// <summary>
    /// Атрибут: Наименование
    /// </summary>
    public StringField Name { get { return (StringField)Fields[aName]; } }
    #endregion

    #region GetInstance
    /// <summary>
    /// Возвращает новый или загруженный объект: Вид обследования диспансеризации
    /// </summary>
    /// <param name="isNew">true - создается новый объект, false - возвращается пустой объект</param>
    public static DESTINATION_SURVEY_TYPE GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // A null apartment uses the global factory; otherwise the object is created in the given
      // apartment.
      if (apartment == null)
        return (DESTINATION_SURVEY_TYPE)BaseObject.GetInstance(_Entity, isNew);
      else
        return (DESTINATION_SURVEY_TYPE)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Возвращает объект: Вид обследования диспансеризации
    /// </summary>
    /// <param name="primaryKey">Значение первичного ключа</param>
    public static DESTINATION_SURVEY_TYPE GetInstance(object primaryKey, Apartment apartment = null)
    {
      // The primary key passed here is whatever key the entity description defines; no Guid ID
      // field is declared in this class.
      if (apartment == null)
        return (DESTINATION_SURVEY_TYPE)GetInstance(_Entity, primaryKey);
      else
        return (DESTINATION_SURVEY_TYPE)apartment.GetInstance(_Entity, primaryKey);
    }
    #endregion

    #region StepIdentifiers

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
