/*
 * Extends RaldaVia's DICTIONARY_SERVICE_LINK entity with a single CompanySettings reference. It
 * binds to its own description name, so the base class's fields are resolved through that
 * description. Every constructor forwards to the matching base constructor. The KernelGetObject
 * overrides make the framework create this subclass, which lets the GetInstance overloads cast
 * results coming from an Apartment or from BaseObject.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{

    [Serializable]
    public class COMPANY_DICTIONARY_SERVICE : RaldaVia.Entities.DICTIONARY_SERVICE_LINK 
    {
        /// <summary>
        /// The one field name declared at this level; the other fields come through
        /// DICTIONARY_SERVICE_LINK.
        /// </summary>
        public const string pCompanySettings = "CompanySettings";
    
        public const string ObjectDescription = "Адрес сервера обновлений организации";
        public const string _Entity = "IXRARIX.COMPANY_DICTIONARY_SERVICE";

        /// <summary>
        /// Создает экземпляр класса COMPANY_DICTIONARY_SERVICE.
        /// </summary>
        public COMPANY_DICTIONARY_SERVICE()
            : base("IXRARIX.COMPANY_DICTIONARY_SERVICE")
        { }

        /// <summary>
        /// Lets KernelGetObject() create a new instance under the current DataName instead of the
        /// fixed one.
        /// </summary>
        protected COMPANY_DICTIONARY_SERVICE(string DataName)
            : base(DataName)
        {
        }

        protected COMPANY_DICTIONARY_SERVICE(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) 
            : base(od, apartment, pkValue) 
        {
        }

        protected COMPANY_DICTIONARY_SERVICE(SerializationInfo info, StreamingContext context) 
            : base(info, context) 
        {
        }

        /// <summary>
        /// Returns COMPANY_DICTIONARY_SERVICE rather than the base link type, so the downcasts in
        /// GetInstance hold for framework-built objects.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, Object pkValue)
        {
            return new COMPANY_DICTIONARY_SERVICE(od, apartment, pkValue);
        }

        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new COMPANY_DICTIONARY_SERVICE(DataName);
        }

        #region Property

        /// <summary>
        /// Reads the COMPANY_SETTINGS object from the field's Value, which is null when nothing has
        /// been assigned.
        /// </summary>
        public COMPANY_SETTINGS CompanySettings { get { return (COMPANY_SETTINGS)this.Fields[pCompanySettings].Value; } set { this.Fields[pCompanySettings].Value = value; } }
        #endregion

        #region GetInstance
         /// <summary>
         /// A call with no arguments binds here with isNew set to true, and a null apartment uses
         /// BaseObject.
         /// </summary>
         public static COMPANY_DICTIONARY_SERVICE GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
         {
            if (apartment == null) return (COMPANY_DICTIONARY_SERVICE)BaseObject.GetInstance(_Entity, isNew);
            else return (COMPANY_DICTIONARY_SERVICE)apartment.GetInstance(_Entity, isNew);
         }

         /// <summary>
         /// Primary-key lookup chosen for any non-bool argument, including null.
         /// </summary>
         public static COMPANY_DICTIONARY_SERVICE GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
         {
            if (apartment == null) return (COMPANY_DICTIONARY_SERVICE)BaseObject.GetInstance(_Entity, primaryKey);
            else return (COMPANY_DICTIONARY_SERVICE)apartment.GetInstance(_Entity, primaryKey);
         }
        #endregion
        #region Static Infrastructure Attributes
        /// <summary>
        /// Step string for the CompanySettings reference, built from the same constant as the
        /// property.
        /// </summary>
        public static readonly GEst.Expression.StepString sipCompanySettings = new GEst.Expression.StepString(pCompanySettings);
        #endregion
    }
}
