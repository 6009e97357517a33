using System;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel.Design;
using GEst.Expression;

namespace WELTELIN.Entities
{
/// <summary>
/// Сведения по нормативному документу
/// </summary>
  [Serializable]
  /// <summary>
  /// Сведения по нормативному документу
  /// </summary>
  public class NORMDOC : WELTELINDataObject
  // WELTELIN.NORMDOC
  {
      
    /// <summary>
    /// Parameterless constructor binds the record to WELTELIN.NORMDOC through _Entity, so callers need
    /// not pass the entity name.
    /// </summary>
    public NORMDOC() : 
            base(_Entity) // "WELTELIN.NORMDOC"
            {
        
    }
  
    /// <summary>
    /// Name-only constructor used by KernelGetObject() to create a sibling object with the same
    /// DataName.
    /// </summary>
    protected NORMDOC(string DataName) :
             base(DataName)
            {
        
    }
    /// <summary>
    /// Loading constructor called through KernelGetObject(od, apartment, pkValue) when the
    /// framework materializes a stored document.
    /// </summary>
    protected NORMDOC(IObjectDescription od, Apartment apartment, object pkValue) :
             base(od, apartment, pkValue)
            {
        
    }
  
    /// <summary>
    /// Required for [Serializable] restoration; without it deserializing a NORMDOC would fail.
    /// </summary>
    protected NORMDOC(SerializationInfo info, StreamingContext context) : 
            base(info, context)
            {
        }
  
    /// <summary>
    /// Returns a NORMDOC so the casts in the static GetInstance overloads succeed for objects the
    /// base creates.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new NORMDOC(od, apartment, pkValue);
}
    /// <summary>
    /// Keeps the current DataName rather than _Entity when the framework asks for a fresh object.
    /// </summary>
    protected override BaseObject KernelGetObject()
{
  return new NORMDOC(DataName);
}

    #region Поля

    /// <summary>
    /// Уникальный идентификатор записи. Ключевое поле
    /// </summary>
    public const string aNormDocID = "NormDocID"; //Уникальный идентификатор записи. Ключевое поле
    /// <summary>
    /// Наименование документа
    /// </summary>
    public const string aDocName = "DocName"; //Наименование документа
    /// <summary>
    /// Дата принятия
    /// </summary>
    public const string aDocDate = "DocDate"; //Дата принятия
    /// <summary>
    /// Номер документа
    /// </summary>
    public const string aDocNum = "DocNum"; //Номер документа
    /// <summary>
    /// Вид документа
    /// </summary>
    public const string aDocType = "DocType"; //Вид документа
    /// <summary>
    /// Идентификатор образа (внешней ссылки) документа
    /// </summary>
    public const string aDocIMGID = "DocIMGID"; //Идентификатор образа (внешней ссылки) документа
    /// <summary>
    /// Статус актуальности ФИАС
    /// </summary>
    public const string aIsDelete = "IsDelete"; //Статус актуальности ФИАС
    #endregion // Поля

    #region Представления

    /// <summary>
    /// Наименование объекта
    /// </summary>
    public new const string ObjectDescription = "Сведения по нормативному документу"; //Наименование объекта

    /// <summary>
    /// Имя базовой сущности (к которой привязана данная сущность)
    /// </summary>
    public new const string _Entity = "WELTELIN.NORMDOC"; //Имя базовой сущности (к которой привязана данная сущность)


    #endregion // Представления

    #region Получение объекта 

    /// <summary>
    /// Получить новый объект
    /// </summary>
    /// <param name="apartment">Коннектор</param>
    /// <param name="isNew">К этому объекту будут применены клонирование описания с последующей валидацией</param>
    /// <returns>Новый объект</returns>
    public static new NORMDOC GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // Null apartment falls back to the shared BaseObject factory; a supplied apartment creates
      // the object in that connector instead.
      if (apartment == null)
          return (NORMDOC)(BaseObject.GetInstance(_Entity, isNew));
        else
           return (NORMDOC)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Получить объект по значению Primary Key
    /// </summary>
    /// <param name="primaryKey">Значение первичного ключа объекта</param>
    /// <param name="apartment">Коннектор</param>
    /// <returns>Объект со значением первичного ключа равным primaryKey </returns>
    public static new NORMDOC GetInstance(object primaryKey, Apartment apartment = null)
    {
      // The key here is the Guid NormDocID, so primaryKey should be a Guid-compatible value for
      // the lookup to match.
      if (apartment == null)
          return (NORMDOC)(BaseObject.GetInstance(_Entity, primaryKey));
        else
           return (NORMDOC)apartment.GetInstance(_Entity, primaryKey);
    }

    #endregion Получение объекта

    #region Поля объекта

    /// <summary>
    /// Уникальный идентификатор записи. Ключевое поле
    /// </summary>
    public GuidField NormDocID { get => (GuidField)Fields[aNormDocID]; }
        /// <summary>
    /// Наименование документа
    /// </summary>
    public StringField DocName { get => (StringField)Fields[aDocName]; }
        /// <summary>
    /// Дата принятия
    /// </summary>
    public DateTimeField DocDate { get => (DateTimeField)Fields[aDocDate]; }
        /// <summary>
    /// Номер документа
    /// </summary>
    public StringField DocNum { get => (StringField)Fields[aDocNum]; }
        /// <summary>
    /// Вид документа
    /// </summary>
    public IntField DocType { get => (IntField)Fields[aDocType]; }
        /// <summary>
    /// Идентификатор образа (внешней ссылки) документа
    /// </summary>
    public StringField DocIMGID { get => (StringField)Fields[aDocIMGID]; }
        /// <summary>
    /// Статус актуальности ФИАС
    /// </summary>
    public BoolField IsDelete { get => (BoolField)Fields[aIsDelete]; }
        #endregion // Поля

        #region Выражения

        /// <summary>
        /// These names mirror the field constants one to one; renaming a field requires changing
        /// both places.
        /// </summary>
        public static readonly StepString siaNormDocID = new StepString("NormDocID");
        public static readonly StepString siaDocName = new StepString("DocName");
        public static readonly StepString siaDocDate = new StepString("DocDate");
        public static readonly StepString siaDocNum = new StepString("DocNum");
        public static readonly StepString siaDocType = new StepString("DocType");
        public static readonly StepString siaDocIMGID = new StepString("DocIMGID");
        /// <summary>
        /// IsDelete is a BoolField, so expressions on it compare against true or false.
        /// </summary>
        public static readonly StepString siaIsDelete = new StepString("IsDelete");
        #endregion // Выражения
    }
}
