/*
 * Represents a licensed kind of work at an address of a medical organization as an IESDataObject
 * holding only its own key and two references. MoLicenseProfile and MoAddress unwrap and assign
 * MO_LICENSE_PROFILE and MO_ADDRESS objects through the Value of the fields named by the
 * constants. MO_ADDRESS exposes a child list named MoAddressLicenseWorks. Objects come from the
 * static GetInstance overloads, optionally through an Apartment.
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
    /// ДАО таблицы Лицензированный вид работ по адресу.
    /// </summary>
    [Serializable]
    public class MO_ADDRESS_LICENSE_WORK: IESDataObject
    {
        #region Константы с названиями атрибутов

        /// <summary>
        /// Fields keys: the a prefix marks the plain key field and p the two references.
        /// </summary>
        public const String aMoAddressLicenseWorkID = "MoAddressLicenseWorkID";
        public const String pMoLicenseProfile = "MoLicenseProfile";
        public const String pMoAddress = "MoAddress";

		public const String ObjectDescription = "Лицензированный вид работ по адресу";
        /// <summary>
        /// Имя сущности в системе разработки.
        /// </summary>
        public const String _Entity = "IES.MO_ADDRESS_LICENSE_WORK";
        #endregion
        #region Статические экземпляры (классы) для работы с атрибутами
        
        /// <summary>
        /// StepString wrappers of the same names, kept in step with the constants.
        /// </summary>
        public static readonly StepString siaMoAddressLicenseWorkID = new StepString(aMoAddressLicenseWorkID);
        public static readonly StepString sipMoLicenseProfile = new StepString(pMoLicenseProfile);
        public static readonly StepString sipMoAddress = new StepString(pMoAddress);

        #endregion 
        #region Конструкторы
        
        public MO_ADDRESS_LICENSE_WORK(): base(_Entity){}
        protected MO_ADDRESS_LICENSE_WORK(String DataName): base(DataName) {}
        protected MO_ADDRESS_LICENSE_WORK(IObjectDescription od, Apartment apartment, Object pkValue): base(od, apartment, pkValue){}
        /// <summary>
        /// Deserialization constructor passing serialized state to the base; the runtime looks for
        /// this signature on the concrete class.
        /// </summary>
        protected MO_ADDRESS_LICENSE_WORK(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }      
        
        /// <summary>
        /// Returns an MO_ADDRESS_LICENSE_WORK for the given description, apartment and key, so
        /// objects made through this hook have this type.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
        {
                return new MO_ADDRESS_LICENSE_WORK(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
                // Passes this object's DataName instead of _Entity, keeping its data name on the
                // new instance.
                return new MO_ADDRESS_LICENSE_WORK(DataName);
        }
        #endregion
        #region Свойства
        
        /// <summary>
        /// Returns the GuidField itself; the key is read through its Value.
        /// </summary>
        public  GuidField MoAddressLicenseWorkID { get { return (GuidField)Fields[aMoAddressLicenseWorkID]; } }
        /// <summary>
        /// Доп.кл.услуг МО адреса
        /// </summary>
        public  MO_LICENSE_PROFILE MoLicenseProfile
        {
            get
            {
                // A null Value yields null; an object of another type throws InvalidCastException.
                return (MO_LICENSE_PROFILE)Fields[pMoLicenseProfile].Value;
            }
            set
            {
                Fields[pMoLicenseProfile].Value = value;
            }
        }
        /// <summary>
        /// Адрес МО
        /// </summary>
        public  MO_ADDRESS MoAddress
        {
            get
            {
                // Unwraps the MO_ADDRESS the same way; the setter writes the object into the same
                // field's Value.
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
        public static MO_ADDRESS_LICENSE_WORK GetInstance(bool isNew=true, Apartment apartment=null)
        {
            // A null apartment uses the inherited lookup by entity name, otherwise the apartment's
            // own; the cast throws if the result has another type.
            if(apartment==null)
                return (MO_ADDRESS_LICENSE_WORK)GetInstance(_Entity, isNew); 
            return (MO_ADDRESS_LICENSE_WORK)apartment.GetInstance(_Entity, isNew); 
        }

        /// <summary>
        /// Получить объект данного типа, находящийся в базе данных, по его
        /// уникальному идентификатору.
        /// </summary>
        /// <param name="primaryKey">Уникальный идентификатор объекта.</param>
        /// <param name="apartment">Признак квартиры. Если не указан, определяется автоматически.</param>
        public static MO_ADDRESS_LICENSE_WORK GetInstance(object primaryKey, Apartment apartment=null)
        {
            // A bool argument binds to the overload above, so only non-bool keys reach this
            // lookup.
            if(apartment==null)
                return (MO_ADDRESS_LICENSE_WORK)GetInstance(_Entity, primaryKey); 
            return (MO_ADDRESS_LICENSE_WORK)apartment.GetInstance(_Entity, primaryKey); 
        }
        #endregion Методы
    }
}
