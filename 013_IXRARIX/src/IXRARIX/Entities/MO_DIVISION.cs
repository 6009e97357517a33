using System;
using GEst.Common;
using GEst.Description;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Expression;

namespace IXRARIX.Entities
{
    /// <summary>
    /// ДАО таблицы Подразделение МО.
    /// </summary>
    [Serializable]
    public class MO_DIVISION: IESDataObject
    {
        #region Константы с названиями атрибутов

        /// <summary>
        /// Here Code is numeric, unlike the string Code in MO_DEPARTMENT and MO_ADDRESS.
        /// </summary>
        public const String aMoDivisionID = "MoDivisionID";
        public const String aCode = "Code";
        public const String aName = "Name";
        public const String pUSL_OK = "USL_OK";

		public const String ObjectDescription = "Подразделение МО";
        /// <summary>
        /// Имя сущности в системе разработки.
        /// </summary>
        public const String _Entity = "IES.MO_DIVISION";
        #endregion
        #region Статические экземпляры (классы) для работы с атрибутами
        
        public static readonly StepString siaMoDivisionID = new StepString(aMoDivisionID);
        public static readonly StepString siaCode = new StepString(aCode);
        public static readonly StepString siaName = new StepString(aName);
        public static readonly StepString sipUSL_OK = new StepString(pUSL_OK);

        #endregion 
        #region Конструкторы
        
        /// <summary>
        /// Binds to "IES.MO_DIVISION"; the protected constructors serve the framework and
        /// deserialization.
        /// </summary>
        public MO_DIVISION(): base(_Entity){}
        protected MO_DIVISION(String DataName): base(DataName) {}
        protected MO_DIVISION(IObjectDescription od, Apartment apartment, Object pkValue): base(od, apartment, pkValue){}
        protected MO_DIVISION(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }      
        
        /// <summary>
        /// Keeps framework-created instances typed as MO_DIVISION.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
        {
                return new MO_DIVISION(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
                return new MO_DIVISION(DataName);
        }
        #endregion
        #region Свойства
        
        public  GuidField MoDivisionID { get { return (GuidField)Fields[aMoDivisionID]; } }
        /// <summary>
        /// Код подразделения
        /// </summary>
        public  IntField Code { get { return (IntField)Fields[aCode]; } }
        /// <summary>
        /// Название подразделения
        /// </summary>
        public  StringField Name { get { return (StringField)Fields[aName]; } }
        /// <summary>
        /// Условия оказания медицинской помощи
        /// </summary>
        public  V006_MEDICAL_TERMS USL_OK
        {
            get
            {
                // Returns null when no terms of care are linked.
                return (V006_MEDICAL_TERMS)Fields[pUSL_OK].Value;
            }
            set
            {
                Fields[pUSL_OK].Value = value;
            }
        }
        #endregion Свойства
        #region Методы


    /// <summary>
    /// Получить объект данного типа.
    /// </summary>
    /// <param name="isNew">Создать ли новый объект. По умолчанию - true</param>
    /// <param name="apartment">Признак квартиры. Если не указан, определяется автоматически.</param>
        public static MO_DIVISION GetInstance(bool isNew=true, Apartment apartment=null)
        {
            // Uses the given apartment if there is one, otherwise the static lookup.
            if(apartment==null)
                return (MO_DIVISION)GetInstance(_Entity, isNew); 
            return (MO_DIVISION)apartment.GetInstance(_Entity, isNew); 
        }

        /// <summary>
        /// Получить объект данного типа, находящийся в базе данных, по его
        /// уникальному идентификатору.
        /// </summary>
        /// <param name="primaryKey">Уникальный идентификатор объекта.</param>
        /// <param name="apartment">Признак квартиры. Если не указан, определяется автоматически.</param>
        public static MO_DIVISION GetInstance(object primaryKey, Apartment apartment=null)
        {
            // Loads an existing division by its key.
            if(apartment==null)
                return (MO_DIVISION)GetInstance(_Entity, primaryKey); 
            return (MO_DIVISION)apartment.GetInstance(_Entity, primaryKey); 
        }
        #endregion Методы
    }
}
