/*
 * Entity class for a document attached to a medical request: it extends FILE with two references,
 * the user and the owning MEDICAL_REQUEST, which are read and written by name through the
 * inherited Fields collection, and its static GetInstance overloads create or load it by the
 * entity name.
 */
namespace IXRARIX.Entities
{
    using System;
    using System.ComponentModel;
    using System.Data.Common;
    using System.Runtime.Serialization;
    using GEst;
    using GEst.Description;
    using GEst.Expression;
    using GEst.Common;
    using GEst.Common.Fields;
    using GEst.Common.Collections;

    using RaldaVia.Entities;

    [Serializable]
    public class MEDICAL_REQUEST_DOCUMENT : FILE
    {

		/// <summary>
		/// Пользователь
		/// </summary>
        public const string pUsers = @"Users";
		/// <summary>
		/// Медицинская заявка
		/// </summary>
        public const string pMedicalRequest = @"MedicalRequest";
        public const string ObjectDescription = @"Прикрепленные документы";
        /// <summary>
        /// Keep this key equal to the name the parameterless constructor passes, because
        /// GetInstance looks objects up by _Entity.
        /// </summary>
        public const string _Entity = "IES.MEDICAL_REQUEST_DOCUMENT";

        public MEDICAL_REQUEST_DOCUMENT() : this("IES.MEDICAL_REQUEST_DOCUMENT")
        {
        }

        protected MEDICAL_REQUEST_DOCUMENT(string DataName) : base(DataName)
        {
        }

        protected MEDICAL_REQUEST_DOCUMENT(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected MEDICAL_REQUEST_DOCUMENT(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Both factory overrides return MEDICAL_REQUEST_DOCUMENT rather than FILE, so objects
        /// built through these hooks keep this type.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new MEDICAL_REQUEST_DOCUMENT(od, apartment, pkValue);
        }
        protected override BaseObject KernelGetObject()
        {
            return new MEDICAL_REQUEST_DOCUMENT(this.DataName);
        }
		/// <summary>
		/// Пользователь
		/// </summary>
		public USERS Users
		{
			// The direct cast returns null for an empty field, but a value of another type throws
			// InvalidCastException.
			get { return (USERS)Fields[pUsers].Value; }
			set { Fields[pUsers].Value = value; }
		}
		/// <summary>
		/// Медицинская заявка
		/// </summary>
		public MEDICAL_REQUEST MedicalRequest
		{
			get { return (MEDICAL_REQUEST)Fields[pMedicalRequest].Value; }
			set { Fields[pMedicalRequest].Value = value; }
		}

        /// <summary>
        /// Without an apartment the base static lookup is used; otherwise the apartment creates the
        /// object, and isNew is passed through unchanged.
        /// </summary>
        public static MEDICAL_REQUEST_DOCUMENT GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
				return (MEDICAL_REQUEST_DOCUMENT)GetInstance(_Entity, isNew);
            return (MEDICAL_REQUEST_DOCUMENT)apartment.GetInstance(_Entity, isNew);
        }
        /// <summary>
        /// This overload branches the same way but loads an existing object by primary key instead
        /// of creating one.
        /// </summary>
        public static MEDICAL_REQUEST_DOCUMENT GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
				return (MEDICAL_REQUEST_DOCUMENT)GetInstance(_Entity, primaryKey);
            return (MEDICAL_REQUEST_DOCUMENT)apartment.GetInstance(_Entity, primaryKey);
        }
        #region Атрибуты, пути
		/// <summary>
		/// Пользователь
		/// </summary>
		public static readonly StepString sipUsers = new StepString(pUsers);
		/// <summary>
		/// Медицинская заявка
		/// </summary>
		public static readonly StepString sipMedicalRequest = new StepString(pMedicalRequest);
        #endregion

    }
}
