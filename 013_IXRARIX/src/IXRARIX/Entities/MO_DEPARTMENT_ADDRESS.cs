/*
 * Represents one pairing of a department with an address of a medical organization as an
 * IESDataObject holding its own key and two references. MoDepartment and MoAddress unwrap and
 * assign MO_DEPARTMENT and MO_ADDRESS objects through the Value of the fields named by the
 * constants. Both referenced classes declare a child list named MoDepartmentAddresss. Objects come
 * from the static GetInstance overloads, optionally through an Apartment.
 */
using System;
using GEst.Common;
using GEst.Description;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Expression;

namespace IXRARIX.Entities
{
    /// <summary>
    /// ДАО таблицы Адрес подразделения МО.
    /// </summary>
    [Serializable]
    public class MO_DEPARTMENT_ADDRESS: IESDataObject
    {
        #region Константы с названиями атрибутов

        /// <summary>
        /// Fields keys read by the properties; a marks the key field, p the two references.
        /// </summary>
        public const String aMoDepartmentAddressID = "MoDepartmentAddressID";
        public const String pMoDepartment = "MoDepartment";
        public const String pMoAddress = "MoAddress";

		public const String ObjectDescription = "Адрес подразделения МО";
        /// <summary>
        /// Имя сущности в системе разработки.
        /// </summary>
        public const String _Entity = "IES.MO_DEPARTMENT_ADDRESS";
        #endregion
        #region Статические экземпляры (классы) для работы с атрибутами
        
        /// <summary>
        /// StepString wrappers of the same names, so a renamed constant changes both.
        /// </summary>
        public static readonly StepString siaMoDepartmentAddressID = new StepString(aMoDepartmentAddressID);
        public static readonly StepString sipMoDepartment = new StepString(pMoDepartment);
        public static readonly StepString sipMoAddress = new StepString(pMoAddress);

        #endregion 
        #region Конструкторы
        
        public MO_DEPARTMENT_ADDRESS(): base(_Entity){}
        protected MO_DEPARTMENT_ADDRESS(String DataName): base(DataName) {}
        protected MO_DEPARTMENT_ADDRESS(IObjectDescription od, Apartment apartment, Object pkValue): base(od, apartment, pkValue){}
        /// <summary>
        /// Passes serialized state to the base; the runtime looks for this signature on the
        /// concrete class when deserializing.
        /// </summary>
        protected MO_DEPARTMENT_ADDRESS(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }      
        
        /// <summary>
        /// Returns an MO_DEPARTMENT_ADDRESS for the given description, apartment and key, so
        /// objects made through this hook have this type.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
        {
                return new MO_DEPARTMENT_ADDRESS(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
                // Passes this object's DataName instead of _Entity, keeping its data name on the
                // new instance.
                return new MO_DEPARTMENT_ADDRESS(DataName);
        }
        #endregion
        #region Свойства
        
        public  GuidField MoDepartmentAddressID { get { return (GuidField)Fields[aMoDepartmentAddressID]; } }
        /// <summary>
        /// Подразделения МО
        /// </summary>
        public  MO_DEPARTMENT MoDepartment
        {
            get
            {
                // A null Value yields null; an object of another type throws InvalidCastException.
                return (MO_DEPARTMENT)Fields[pMoDepartment].Value;
            }
            set
            {
                Fields[pMoDepartment].Value = value;
            }
        }
        /// <summary>
        /// Адреса МО
        /// </summary>
        public  MO_ADDRESS MoAddress
        {
            get
            {
                // Unwraps the MO_ADDRESS the same way; the setter writes into the same field's
                // Value.
                return (MO_ADDRESS)Fields[pMoAddress].Value;
            }
            set
            {
                Fields[pMoAddress].Value = value;
            }
        }
        #endregion Свойства
        #region Методы


    /// <summary>
    /// Получить объект данного типа.
    /// </summary>
    /// <param name="isNew">Создать ли новый объект. По умолчанию - true</param>
    /// <param name="apartment">Признак квартиры. Если не указан, определяется автоматически.</param>
        public static MO_DEPARTMENT_ADDRESS GetInstance(bool isNew=true, Apartment apartment=null)
        {
            // A null apartment uses the inherited lookup by entity name, otherwise the apartment's
            // own; the cast throws if the result has another type.
            if(apartment==null)
                return (MO_DEPARTMENT_ADDRESS)GetInstance(_Entity, isNew); 
            return (MO_DEPARTMENT_ADDRESS)apartment.GetInstance(_Entity, isNew); 
        }

        /// <summary>
        /// Получить объект данного типа, находящийся в базе данных, по его
        /// уникальному идентификатору.
        /// </summary>
        /// <param name="primaryKey">Уникальный идентификатор объекта.</param>
        /// <param name="apartment">Признак квартиры. Если не указан, определяется автоматически.</param>
        public static MO_DEPARTMENT_ADDRESS GetInstance(object primaryKey, Apartment apartment=null)
        {
            // A bool argument binds to the overload above, so only non-bool keys reach this
            // lookup.
            if(apartment==null)
                return (MO_DEPARTMENT_ADDRESS)GetInstance(_Entity, primaryKey); 
            return (MO_DEPARTMENT_ADDRESS)apartment.GetInstance(_Entity, primaryKey); 
        }
        #endregion Методы
    }
}
