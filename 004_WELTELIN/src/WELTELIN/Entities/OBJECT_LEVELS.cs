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
/// Уровни адресных объектов
/// </summary>
  [Serializable]
  /// <summary>
  /// Уровни адресных объектов
  /// </summary>
  public class OBJECT_LEVELS : WELTELINDataObject
  // WELTELIN.OBJECT_LEVELS
  {
      
    /// <summary>
    /// Parameterless constructor binds the record to WELTELIN.OBJECT_LEVELS via _Entity.
    /// </summary>
    public OBJECT_LEVELS() : 
            base(_Entity) // "WELTELIN.OBJECT_LEVELS"
            {
        
    }
  
    /// <summary>
    /// Name-only constructor used by KernelGetObject() to keep the existing DataName on the new
    /// object.
    /// </summary>
    protected OBJECT_LEVELS(string DataName) :
             base(DataName)
            {
        
    }
    /// <summary>
    /// Loading constructor used when the framework restores a level record by key.
    /// </summary>
    protected OBJECT_LEVELS(IObjectDescription od, Apartment apartment, object pkValue) :
             base(od, apartment, pkValue)
            {
        
    }
  
    /// <summary>
    /// Needed for [Serializable] restoration of level records.
    /// </summary>
    protected OBJECT_LEVELS(SerializationInfo info, StreamingContext context) : 
            base(info, context)
            {
        }
  
    /// <summary>
    /// Ensures framework-created objects are OBJECT_LEVELS, which the static GetInstance casts rely
    /// on.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new OBJECT_LEVELS(od, apartment, pkValue);
}
    /// <summary>
    /// Copies DataName, not _Entity, so an object bound under another name stays bound to it.
    /// </summary>
    protected override BaseObject KernelGetObject()
{
  return new OBJECT_LEVELS(DataName);
}

    #region Поля

    /// <summary>
    /// Уровень адресного объекта
    /// </summary>
    public const string aLEVEL = "LEVEL"; //Уровень адресного объекта
    /// <summary>
    /// Название уровня  объекта
    /// </summary>
    public const string aNAME = "NAME"; //Название уровня  объекта
    /// <summary>
    /// Краткое название уровня объекта 
    /// </summary>
    public const string aSHORTNAME = "SHORTNAME"; //Краткое название уровня объекта 
    /// <summary>
    /// Дата  внесения (обновления) записи
    /// </summary>
    public const string aUPDATEDATE = "UPDATEDATE"; //Дата  внесения (обновления) записи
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
    #endregion // Поля

    #region Представления

    /// <summary>
    /// Наименование объекта
    /// </summary>
    public new const string ObjectDescription = "Уровни адресных объектов"; //Наименование объекта

    /// <summary>
    /// Имя базовой сущности (к которой привязана данная сущность)
    /// </summary>
    public new const string _Entity = "WELTELIN.OBJECT_LEVELS"; //Имя базовой сущности (к которой привязана данная сущность)


    #endregion // Представления

    #region Получение объекта 

    /// <summary>
    /// Получить новый объект
    /// </summary>
    /// <param name="apartment">Коннектор</param>
    /// <param name="isNew">К этому объекту будут применены клонирование описания с последующей валидацией</param>
    /// <returns>Новый объект</returns>
    public static new OBJECT_LEVELS GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // Without an apartment the shared BaseObject factory is used; otherwise the object belongs
      // to the given apartment.
      if (apartment == null)
          return (OBJECT_LEVELS)(BaseObject.GetInstance(_Entity, isNew));
        else
           return (OBJECT_LEVELS)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Получить объект по значению Primary Key
    /// </summary>
    /// <param name="primaryKey">Значение первичного ключа объекта</param>
    /// <param name="apartment">Коннектор</param>
    /// <returns>Объект со значением первичного ключа равным primaryKey </returns>
    public static new OBJECT_LEVELS GetInstance(object primaryKey, Apartment apartment = null)
    {
      // Same apartment rule for lookup by key; the value must fit the entity's key field type.
      if (apartment == null)
          return (OBJECT_LEVELS)(BaseObject.GetInstance(_Entity, primaryKey));
        else
           return (OBJECT_LEVELS)apartment.GetInstance(_Entity, primaryKey);
    }

    #endregion Получение объекта

    #region Поля объекта

    /// <summary>
    /// Уровень адресного объекта
    /// </summary>
    public IntField LEVEL { get => (IntField)Fields[aLEVEL]; }
        /// <summary>
    /// Название уровня  объекта
    /// </summary>
    public StringField NAME { get => (StringField)Fields[aNAME]; }
        /// <summary>
    /// Краткое название уровня объекта 
    /// </summary>
    public StringField SHORTNAME { get => (StringField)Fields[aSHORTNAME]; }
        /// <summary>
    /// Дата  внесения (обновления) записи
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
        #endregion // Поля

        #region Выражения

        /// <summary>
        /// LEVEL is an IntField, so expressions on it take integer values; the string must equal
        /// aLEVEL.
        /// </summary>
        public static readonly StepString siaLEVEL = new StepString("LEVEL");
        public static readonly StepString siaNAME = new StepString("NAME");
        public static readonly StepString siaSHORTNAME = new StepString("SHORTNAME");
        public static readonly StepString siaUPDATEDATE = new StepString("UPDATEDATE");
        public static readonly StepString siaSTARTDATE = new StepString("STARTDATE");
        public static readonly StepString siaENDDATE = new StepString("ENDDATE");
        /// <summary>
        /// Expression names duplicate the field constants and must be changed together with them.
        /// </summary>
        public static readonly StepString siaISACTIVE = new StepString("ISACTIVE");
        #endregion // Выражения
    }
}
