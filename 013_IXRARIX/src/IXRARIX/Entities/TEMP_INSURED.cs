/*
 * Declares IES.TEMP_INSURED as a subclass of INSURED. It adds no fields or properties and only
 * redeclares the entity name and description with new. Its constructors and KernelGetObject
 * overrides follow the base pattern so the framework builds TEMP_INSURED objects, and its
 * GetInstance overloads look objects up under the hiding _Entity.
 */
using System;
using System.Runtime.Serialization;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Застрахованный в обработке
    /// </summary>
	[Serializable]
    public class TEMP_INSURED : INSURED
    {
		#region Константы

        /// <summary>
        /// Описание объекта
        /// </summary>
        public new const string ObjectDescription = "Застрахованный в обработке";

        /// <summary>
        /// Сущность объекта
        /// </summary>
        public new const string _Entity = "IES.TEMP_INSURED";

        #endregion
		#region Конструкторы

        /// <summary>
        /// Passes its own entity name, not INSURED's, to INSURED's string constructor, matching the
        /// hiding _Entity above.
        /// </summary>
        public TEMP_INSURED () : base("IES.TEMP_INSURED"){}

        protected TEMP_INSURED (string DataName) : base(DataName) { }

        protected TEMP_INSURED (GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
        
        protected TEMP_INSURED (SerializationInfo info, StreamingContext context) : base(info, context){}

        /// <summary>
        /// Without these overrides, framework-created copies would come from INSURED's factory
        /// rather than this subclass.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
			return new TEMP_INSURED (od, apartment, pkValue);
        }

        protected override GEst.Common.BaseObject KernelGetObject()
        {
			return new TEMP_INSURED (DataName);
        }

        #endregion
        #region ПолучитьЭкземпляр

        /// <summary>
        /// Inside this class _Entity resolves to the hiding constant, so the lookup uses
        /// IES.TEMP_INSURED. Code that reads INSURED._Entity still gets the base name, because
        /// constants are bound at compile time and are not virtual.
        /// </summary>
        public static TEMP_INSURED GetInstance (bool isNew = true, GEst.Common.Apartment apartment = null)
        {
			if (apartment == null)
				return (TEMP_INSURED)GEst.Common.BaseObject.GetInstance (_Entity, isNew); 
			else
				return (TEMP_INSURED)apartment.GetInstance (_Entity, isNew); 
        }

        public static TEMP_INSURED GetInstance (object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
				return (TEMP_INSURED)GEst.Common.BaseObject.GetInstance (_Entity, primaryKey);
			else
				return (TEMP_INSURED)apartment.GetInstance (_Entity, primaryKey);
        }

        #endregion

    }
}
