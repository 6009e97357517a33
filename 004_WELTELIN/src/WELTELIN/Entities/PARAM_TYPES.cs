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
/// Типы параметров
/// </summary>
  [Serializable]
  /// <summary>
  /// Типы параметров
  /// </summary>
  public class PARAM_TYPES : WELTELINDataObject
  // WELTELIN.PARAM_TYPES
  {
      
    /// <summary>
    /// Parameterless constructor binds the record to WELTELIN.PARAM_TYPES via _Entity.
    /// </summary>
    public PARAM_TYPES() : 
            base(_Entity) // "WELTELIN.PARAM_TYPES"
            {
        
    }
  
    /// <summary>
    /// Name-only constructor used by KernelGetObject() to keep the current DataName.
    /// </summary>
    protected PARAM_TYPES(string DataName) :
             base(DataName)
            {
        
    }
    /// <summary>
    /// Loading constructor the framework calls when restoring a parameter type by key.
    /// </summary>
    protected PARAM_TYPES(IObjectDescription od, Apartment apartment, object pkValue) :
             base(od, apartment, pkValue)
            {
        
    }
  
    /// <summary>
    /// Needed for deserialization of [Serializable] parameter types.
    /// </summary>
    protected PARAM_TYPES(SerializationInfo info, StreamingContext context) : 
            base(info, context)
            {
        }
  
    /// <summary>
    /// Returns PARAM_TYPES so the casts in the static GetInstance overloads hold.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new PARAM_TYPES(od, apartment, pkValue);
}
    /// <summary>
    /// Keeps DataName on the new object rather than _Entity.
    /// </summary>
    protected override BaseObject KernelGetObject()
{
  return new PARAM_TYPES(DataName);
}

    #region Поля

    /// <summary>
    /// Код типа параметра
    /// </summary>
    public const string aID = "ID"; //Код типа параметра
    /// <summary>
    /// Наименование
    /// </summary>
    public const string aNAME = "NAME"; //Наименование
    /// <summary>
    /// Код типа параметра
    /// </summary>
    public const string aCODE = "CODE"; //Код типа параметра
    /// <summary>
    /// Описание
    /// </summary>
    public const string aDESC = "DESC"; //Описание
    /// <summary>
    /// Дата обновления
    /// </summary>
    public const string aUPDATEDATE = "UPDATEDATE"; //Дата обновления
    /// <summary>
    /// Дата начала действия записи
    /// </summary>
    public const string aSTARTDATE = "STARTDATE"; //Дата начала действия записи
    /// <summary>
    /// Дата конца действия записи
    /// </summary>
    public const string aENDDATE = "ENDDATE"; //Дата конца действия записи
    /// <summary>
    /// Статус активности
    /// </summary>
    public const string aISACTIVE = "ISACTIVE"; //Статус активности
    #endregion // Поля

    #region Представления

    /// <summary>
    /// Наименование объекта
    /// </summary>
    public new const string ObjectDescription = "Типы параметров"; //Наименование объекта

    /// <summary>
    /// Имя базовой сущности (к которой привязана данная сущность)
    /// </summary>
    public new const string _Entity = "WELTELIN.PARAM_TYPES"; //Имя базовой сущности (к которой привязана данная сущность)


    #endregion // Представления

    #region Получение объекта 

    /// <summary>
    /// Получить новый объект
    /// </summary>
    /// <param name="apartment">Коннектор</param>
    /// <param name="isNew">К этому объекту будут применены клонирование описания с последующей валидацией</param>
    /// <returns>Новый объект</returns>
    public static new PARAM_TYPES GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // Null apartment goes to the shared BaseObject factory; otherwise the object is created in
      // the given apartment.
      if (apartment == null)
          return (PARAM_TYPES)(BaseObject.GetInstance(_Entity, isNew));
        else
           return (PARAM_TYPES)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Получить объект по значению Primary Key
    /// </summary>
    /// <param name="primaryKey">Значение первичного ключа объекта</param>
    /// <param name="apartment">Коннектор</param>
    /// <returns>Объект со значением первичного ключа равным primaryKey </returns>
    public static new PARAM_TYPES GetInstance(object primaryKey, Apartment apartment = null)
    {
      // Key lookup follows the same rule; ID is an IntField, so the key should be an integer
      // value.
      if (apartment == null)
          return (PARAM_TYPES)(BaseObject.GetInstance(_Entity, primaryKey));
        else
           return (PARAM_TYPES)apartment.GetInstance(_Entity, primaryKey);
    }

    #endregion Получение объекта

    #region Поля объекта

    /// <summary>
    /// Код типа параметра
    /// </summary>
    public IntField ID { get => (IntField)Fields[aID]; }
        /// <summary>
    /// Наименование
    /// </summary>
    public StringField NAME { get => (StringField)Fields[aNAME]; }
        /// <summary>
    /// Код типа параметра
    /// </summary>
    public StringField CODE { get => (StringField)Fields[aCODE]; }
        /// <summary>
    /// Описание
    /// </summary>
    public StringField DESC { get => (StringField)Fields[aDESC]; }
        /// <summary>
    /// Дата обновления
    /// </summary>
    public DateTimeField UPDATEDATE { get => (DateTimeField)Fields[aUPDATEDATE]; }
        /// <summary>
    /// Дата начала действия записи
    /// </summary>
    public DateTimeField STARTDATE { get => (DateTimeField)Fields[aSTARTDATE]; }
        /// <summary>
    /// Дата конца действия записи
    /// </summary>
    public DateTimeField ENDDATE { get => (DateTimeField)Fields[aENDDATE]; }
        /// <summary>
    /// Статус активности
    /// </summary>
    public BoolField ISACTIVE { get => (BoolField)Fields[aISACTIVE]; }
        #endregion // Поля

        #region Выражения

        /// <summary>
        /// Expression names equal the field constants and must be renamed together with them.
        /// </summary>
        public static readonly StepString siaID = new StepString("ID");
        public static readonly StepString siaNAME = new StepString("NAME");
        /// <summary>
        /// CODE is a string field separate from the integer ID, so filters on the code compare
        /// text, not numbers.
        /// </summary>
        public static readonly StepString siaCODE = new StepString("CODE");
        public static readonly StepString siaDESC = new StepString("DESC");
        public static readonly StepString siaUPDATEDATE = new StepString("UPDATEDATE");
        public static readonly StepString siaSTARTDATE = new StepString("STARTDATE");
        public static readonly StepString siaENDDATE = new StepString("ENDDATE");
        public static readonly StepString siaISACTIVE = new StepString("ISACTIVE");
        #endregion // Выражения
    }
}
