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
/// Статус действия
/// </summary>
  [Serializable]
  /// <summary>
  /// Статус действия
  /// </summary>
  public class OPERATION_TYPES : WELTELINDataObject
  // WELTELIN.OPERATION_TYPES
  {
      
    /// <summary>
    /// Parameterless constructor binds the record to WELTELIN.OPERATION_TYPES via _Entity.
    /// </summary>
    public OPERATION_TYPES() : 
            base(_Entity) // "WELTELIN.OPERATION_TYPES"
            {
        
    }
  
    /// <summary>
    /// Name-only constructor used by KernelGetObject() so the new object keeps this DataName.
    /// </summary>
    protected OPERATION_TYPES(string DataName) :
             base(DataName)
            {
        
    }
    /// <summary>
    /// Loading constructor used by the framework to restore an operation type by key.
    /// </summary>
    protected OPERATION_TYPES(IObjectDescription od, Apartment apartment, object pkValue) :
             base(od, apartment, pkValue)
            {
        
    }
  
    /// <summary>
    /// Required so [Serializable] instances can be deserialized.
    /// </summary>
    protected OPERATION_TYPES(SerializationInfo info, StreamingContext context) : 
            base(info, context)
            {
        }
  
    /// <summary>
    /// Returns OPERATION_TYPES so the static GetInstance casts never fail for framework-created
    /// objects.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new OPERATION_TYPES(od, apartment, pkValue);
}
    /// <summary>
    /// Preserves DataName rather than resetting to _Entity.
    /// </summary>
    protected override BaseObject KernelGetObject()
{
  return new OPERATION_TYPES(DataName);
}

    #region Поля

    /// <summary>
    /// Код типа операции
    /// </summary>
    public const string aID = "ID"; //Код типа операции
    /// <summary>
    /// Наименование
    /// </summary>
    public const string aNAME = "NAME"; //Наименование
    /// <summary>
    /// Сокращенное наименование
    /// </summary>
    public const string aSHORTNAME = "SHORTNAME"; //Сокращенное наименование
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
    public new const string ObjectDescription = "Статус действия"; //Наименование объекта

    /// <summary>
    /// Имя базовой сущности (к которой привязана данная сущность)
    /// </summary>
    public new const string _Entity = "WELTELIN.OPERATION_TYPES"; //Имя базовой сущности (к которой привязана данная сущность)


    #endregion // Представления

    #region Получение объекта 

    /// <summary>
    /// Получить новый объект
    /// </summary>
    /// <param name="apartment">Коннектор</param>
    /// <param name="isNew">К этому объекту будут применены клонирование описания с последующей валидацией</param>
    /// <returns>Новый объект</returns>
    public static new OPERATION_TYPES GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // No apartment means the shared BaseObject factory; a given apartment makes the object live
      // in that connector.
      if (apartment == null)
          return (OPERATION_TYPES)(BaseObject.GetInstance(_Entity, isNew));
        else
           return (OPERATION_TYPES)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Получить объект по значению Primary Key
    /// </summary>
    /// <param name="primaryKey">Значение первичного ключа объекта</param>
    /// <param name="apartment">Коннектор</param>
    /// <returns>Объект со значением первичного ключа равным primaryKey </returns>
    public static new OPERATION_TYPES GetInstance(object primaryKey, Apartment apartment = null)
    {
      // Key lookup under the same apartment rule; ID is an IntField, so the key should be an
      // integer value.
      if (apartment == null)
          return (OPERATION_TYPES)(BaseObject.GetInstance(_Entity, primaryKey));
        else
           return (OPERATION_TYPES)apartment.GetInstance(_Entity, primaryKey);
    }

    #endregion Получение объекта

    #region Поля объекта

    /// <summary>
    /// Код типа операции
    /// </summary>
    public IntField ID { get => (IntField)Fields[aID]; }
        /// <summary>
    /// Наименование
    /// </summary>
    public StringField NAME { get => (StringField)Fields[aNAME]; }
        /// <summary>
    /// Сокращенное наименование
    /// </summary>
    public StringField SHORTNAME { get => (StringField)Fields[aSHORTNAME]; }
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
        /// Each expression name must match its field constant exactly, or queries address a
        /// different column.
        /// </summary>
        public static readonly StepString siaID = new StepString("ID");
        public static readonly StepString siaNAME = new StepString("NAME");
        public static readonly StepString siaSHORTNAME = new StepString("SHORTNAME");
        /// <summary>
        /// DESC is used as a plain field name here; expressions refer to it only through this
        /// string.
        /// </summary>
        public static readonly StepString siaDESC = new StepString("DESC");
        public static readonly StepString siaUPDATEDATE = new StepString("UPDATEDATE");
        public static readonly StepString siaSTARTDATE = new StepString("STARTDATE");
        public static readonly StepString siaENDDATE = new StepString("ENDDATE");
        public static readonly StepString siaISACTIVE = new StepString("ISACTIVE");
        #endregion // Выражения
    }
}
