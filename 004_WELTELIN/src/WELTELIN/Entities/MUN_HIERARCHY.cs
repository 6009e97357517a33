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
/// Иерархия в муниципальном делении
/// </summary>
  [Serializable]
  /// <summary>
  /// Иерархия в муниципальном делении
  /// </summary>
  public class MUN_HIERARCHY : WELTELINDataObject
  // WELTELIN.MUN_HIERARCHY
  {
      
    /// <summary>
    /// Parameterless constructor binds the record to its own entity name, so a plain new
    /// MUN_HIERARCHY() describes the WELTELIN.MUN_HIERARCHY entity without a name being passed.
    /// </summary>
    public MUN_HIERARCHY() : 
            base(_Entity) // "WELTELIN.MUN_HIERARCHY"
            {
        
    }
  
    /// <summary>
    /// Lets the framework build the record under a given data name; KernelGetObject() uses it to
    /// produce a copy that keeps the current DataName.
    /// </summary>
    protected MUN_HIERARCHY(string DataName) :
             base(DataName)
            {
        
    }
    /// <summary>
    /// Used by the framework to load an existing record by description, apartment and key value;
    /// reached through KernelGetObject(od, apartment, pkValue).
    /// </summary>
    protected MUN_HIERARCHY(IObjectDescription od, Apartment apartment, object pkValue) :
             base(od, apartment, pkValue)
            {
        
    }
  
    /// <summary>
    /// Deserialization constructor required because the class is marked [Serializable]; removing it
    /// would stop instances being restored from a SerializationInfo.
    /// </summary>
    protected MUN_HIERARCHY(SerializationInfo info, StreamingContext context) : 
            base(info, context)
            {
        }
  
    /// <summary>
    /// Factory override so that objects the base creates for this entity are MUN_HIERARCHY and not
    /// the base type; the casts in GetInstance depend on it.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new MUN_HIERARCHY(od, apartment, pkValue);
}
    /// <summary>
    /// Same factory for the name-only case; the new object carries this instance's DataName, not
    /// _Entity, so a renamed binding is preserved.
    /// </summary>
    protected override BaseObject KernelGetObject()
{
  return new MUN_HIERARCHY(DataName);
}

    #region Поля

    /// <summary>
    /// Код строки
    /// </summary>
    public const string aID = "ID"; //Код строки
    /// <summary>
    /// Код объекта
    /// </summary>
    public const string aOBJECTID = "OBJECTID"; //Код объекта
    /// <summary>
    /// Код родительского объекта (системы 3.х)
    /// </summary>
    public const string aPARENTOBJID = "PARENTOBJID"; //Код родительского объекта (системы 3.х)
    /// <summary>
    /// Код территории
    /// </summary>
    public const string aOKTMO = "OKTMO"; //Код территории
    /// <summary>
    /// Дата  сохранения
    /// </summary>
    public const string aUPDATEDATE = "UPDATEDATE"; //Дата  сохранения
    /// <summary>
    /// Начало действия записи
    /// </summary>
    public const string aSTARTDATE = "STARTDATE"; //Начало действия записи
    /// <summary>
    /// Окончание действия записи
    /// </summary>
    public const string aENDDATE = "ENDDATE"; //Окончание действия записи
    /// <summary>
    /// Статус активности
    /// </summary>
    public const string aISACTIVE = "ISACTIVE"; //Статус активности
    /// <summary>
    /// Полный путь
    /// </summary>
    public const string aPATH = "PATH"; //Полный путь
    #endregion // Поля

    #region Представления

    /// <summary>
    /// Наименование объекта
    /// </summary>
    public new const string ObjectDescription = "Иерархия в муниципальном делении"; //Наименование объекта

    /// <summary>
    /// Имя базовой сущности (к которой привязана данная сущность)
    /// </summary>
    public new const string _Entity = "WELTELIN.MUN_HIERARCHY"; //Имя базовой сущности (к которой привязана данная сущность)


    #endregion // Представления

    #region Получение объекта 

    /// <summary>
    /// Получить новый объект
    /// </summary>
    /// <param name="apartment">Коннектор</param>
    /// <param name="isNew">К этому объекту будут применены клонирование описания с последующей валидацией</param>
    /// <returns>Новый объект</returns>
    public static new MUN_HIERARCHY GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // With no apartment the request goes to the static BaseObject factory, otherwise to the
      // given apartment; either result is cast, so the factory must return a MUN_HIERARCHY.
      if (apartment == null)
          return (MUN_HIERARCHY)(BaseObject.GetInstance(_Entity, isNew));
        else
           return (MUN_HIERARCHY)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Получить объект по значению Primary Key
    /// </summary>
    /// <param name="primaryKey">Значение первичного ключа объекта</param>
    /// <param name="apartment">Коннектор</param>
    /// <returns>Объект со значением первичного ключа равным primaryKey </returns>
    public static new MUN_HIERARCHY GetInstance(object primaryKey, Apartment apartment = null)
    {
      // Lookup by primary key follows the same apartment rule as the new-object overload; the key
      // is passed as object, so its type must match the key field (ID is an IntField).
      if (apartment == null)
          return (MUN_HIERARCHY)(BaseObject.GetInstance(_Entity, primaryKey));
        else
           return (MUN_HIERARCHY)apartment.GetInstance(_Entity, primaryKey);
    }

    #endregion Получение объекта

    #region Поля объекта

    /// <summary>
    /// Код строки
    /// </summary>
    public IntField ID { get => (IntField)Fields[aID]; }
        /// <summary>
    /// Код объекта
    /// </summary>
    public LongField OBJECTID { get => (LongField)Fields[aOBJECTID]; }
        /// <summary>
    /// Код родительского объекта (системы 3.х)
    /// </summary>
    public LongField PARENTOBJID { get => (LongField)Fields[aPARENTOBJID]; }
        /// <summary>
    /// Код территории
    /// </summary>
    public StringField OKTMO { get => (StringField)Fields[aOKTMO]; }
        /// <summary>
    /// Дата  сохранения
    /// </summary>
    public DateTimeField UPDATEDATE { get => (DateTimeField)Fields[aUPDATEDATE]; }
        /// <summary>
    /// Начало действия записи
    /// </summary>
    public DateTimeField STARTDATE { get => (DateTimeField)Fields[aSTARTDATE]; }
        /// <summary>
    /// Окончание действия записи
    /// </summary>
    public DateTimeField ENDDATE { get => (DateTimeField)Fields[aENDDATE]; }
        /// <summary>
    /// Статус активности
    /// </summary>
    public BoolField ISACTIVE { get => (BoolField)Fields[aISACTIVE]; }
        /// <summary>
    /// Полный путь
    /// </summary>
    public StringField PATH { get => (StringField)Fields[aPATH]; }
        #endregion // Поля

        #region Выражения

        /// <summary>
        /// Expression names must stay equal to the field constants above, since queries built from
        /// them address the same columns as Fields[aID] and the rest.
        /// </summary>
        public static readonly StepString siaID = new StepString("ID");
        public static readonly StepString siaOBJECTID = new StepString("OBJECTID");
        public static readonly StepString siaPARENTOBJID = new StepString("PARENTOBJID");
        public static readonly StepString siaOKTMO = new StepString("OKTMO");
        public static readonly StepString siaUPDATEDATE = new StepString("UPDATEDATE");
        public static readonly StepString siaSTARTDATE = new StepString("STARTDATE");
        public static readonly StepString siaENDDATE = new StepString("ENDDATE");
        public static readonly StepString siaISACTIVE = new StepString("ISACTIVE");
        /// <summary>
        /// PATH is held as a string field, so any path value is stored as text rather than split
        /// into levels.
        /// </summary>
        public static readonly StepString siaPATH = new StepString("PATH");
        #endregion // Выражения
    }
}
