/*
 * Represents an address record of a medical organization as an IESDataObject, reaching each
 * attribute through a name constant, a matching StepString and a typed property over the inherited
 * Fields collection. Address and Code are plain string fields, Mo unwraps and assigns a referenced
 * F003_MO, and two ChildList fields carry the named child collections. Objects come from the
 * static GetInstance overloads, which go through an Apartment when one is given.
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
    /// ДАО таблицы Адреса МО.
    /// </summary>
    [Serializable]
    public class MO_ADDRESS: IESDataObject
    {
        #region Константы с названиями атрибутов

        /// <summary>
        /// Each constant is the exact Fields key its property reads; the p and c prefixes mark the
        /// reference and the child lists.
        /// </summary>
        public const String aMoAddressID = "MoAddressID";
        public const String aAddress = "Address";
        public const String aCode = "Code";
        public const String pMo = "Mo";
        public const String cMoDepartmentAddresss = "MoDepartmentAddresss";
        public const String cMoAddressLicenseWorks = "MoAddressLicenseWorks";

		public const String ObjectDescription = "Адрес медицинской организации";
        /// <summary>
        /// Имя сущности в системе разработки.
        /// </summary>
        public const String _Entity = "IES.MO_ADDRESS";
        #endregion
        #region Статические экземпляры (классы) для работы с атрибутами
        
        /// <summary>
        /// StepString wrappers built from the same constants, so renaming a constant changes both.
        /// </summary>
        public static readonly StepString siaMoAddressID = new StepString(aMoAddressID);
        public static readonly StepString siaAddress = new StepString(aAddress);
        public static readonly StepString siaCode = new StepString(aCode);
        public static readonly StepString sipMo = new StepString(pMo);
        public static readonly StepString sicMoDepartmentAddresss = new StepString(cMoDepartmentAddresss);
        public static readonly StepString sicMoAddressLicenseWorks = new StepString(cMoAddressLicenseWorks);

        #endregion 
        #region Конструкторы
        
        public MO_ADDRESS(): base(_Entity){}
        protected MO_ADDRESS(String DataName): base(DataName) {}
        protected MO_ADDRESS(IObjectDescription od, Apartment apartment, Object pkValue): base(od, apartment, pkValue){}
        /// <summary>
        /// Deserialization constructor that hands serialized state to the base; the runtime looks
        /// up this signature on the concrete class.
        /// </summary>
        protected MO_ADDRESS(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }      
        
        /// <summary>
        /// Returns an MO_ADDRESS for the given description, apartment and key, so objects made
        /// through this hook have this type.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
        {
                return new MO_ADDRESS(od, apartment, pkValue);
        }

        /// <summary>
        /// Uses this object's DataName, not _Entity, so the new instance keeps the data name this
        /// one carries.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
                return new MO_ADDRESS(DataName);
        }
        #endregion
        #region Свойства
        
        /// <summary>
        /// These return the field objects, read through .Value; a field of another type under the
        /// name makes the cast throw InvalidCastException.
        /// </summary>
        public  GuidField MoAddressID { get { return (GuidField)Fields[aMoAddressID]; } }
        public  StringField Address { get { return (StringField)Fields[aAddress]; } }
        public  StringField Code { get { return (StringField)Fields[aCode]; } }
        public  F003_MO Mo
        {
            get
            {
                // Returns the F003_MO held in the field's Value, or null when that Value is null.
                return (F003_MO)Fields[pMo].Value;
            }
            set
            {
                Fields[pMo].Value = value;
            }
        }
        /// <summary>
        /// MO_DEPARTMENT declares a child list with the same name MoDepartmentAddresss, and
        /// MO_DEPARTMENT_ADDRESS references both classes.
        /// </summary>
        public  ChildList MoDepartmentAddresss { get { return (ChildList)Fields[cMoDepartmentAddresss]; } }
        public  ChildList MoAddressLicenseWorks { get { return (ChildList)Fields[cMoAddressLicenseWorks]; } }
        #endregion Свойства
        #region Методы


    /// <summary>
    /// Получить объект данного типа.
    /// </summary>
    /// <param name="isNew">Создать ли новый объект. По умолчанию - true</param>
    /// <param name="apartment">Признак квартиры. Если не указан, определяется автоматически.</param>
        public static MO_ADDRESS GetInstance(bool isNew=true, Apartment apartment=null)
        {
            // A null apartment uses the inherited lookup by entity name, otherwise the apartment's
            // own; a result that is not MO_ADDRESS throws InvalidCastException.
            if(apartment==null)
                return (MO_ADDRESS)GetInstance(_Entity, isNew); 
            return (MO_ADDRESS)apartment.GetInstance(_Entity, isNew); 
        }

        /// <summary>
        /// Получить объект данного типа, находящийся в базе данных, по его
        /// уникальному идентификатору.
        /// </summary>
        /// <param name="primaryKey">Уникальный идентификатор объекта.</param>
        /// <param name="apartment">Признак квартиры. Если не указан, определяется автоматически.</param>
        public static MO_ADDRESS GetInstance(object primaryKey, Apartment apartment=null)
        {
            // A bool argument binds to the overload above, so only a non-bool key reaches this
            // lookup.
            if(apartment==null)
                return (MO_ADDRESS)GetInstance(_Entity, primaryKey); 
            return (MO_ADDRESS)apartment.GetInstance(_Entity, primaryKey); 
        }
        #endregion Методы
    }
}
