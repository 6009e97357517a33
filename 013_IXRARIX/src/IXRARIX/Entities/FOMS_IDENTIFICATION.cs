/*
 * Defines the FOMS_IDENTIFICATION data object: personal and document details held as string and
 * date fields, plus three fields whose values are other entities. As in the other entity classes,
 * string keys serve both as Fields lookups and, wrapped in StepString, as attribute paths. The
 * KernelGetObject overrides create this concrete class, and GetInstance returns new or stored
 * instances under the _Entity name, via an Apartment when one is given.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Entities;
using GEst;
using RaldaVia.Common;
namespace IXRARIX.Entities {
    [Serializable]
    public class FOMS_IDENTIFICATION : IESDataObject {
        /// <summary>
        /// Keys used both by the property lookups in Fields and by the StepString paths; DocSeries
        /// and DocNumber repeat the DOCUMENT key strings but belong to this entity's own fields.
        /// </summary>
        public const string aFomsIdentificationID = "FomsIdentificationID";
        public const string aLastName = "LastName";
        public const string aFirstName = "FirstName";
        public const string aPatronymic = "Patronymic";
        public const string aBirthday = "Birthday";
        public const string aDocSeries = "DocSeries";
        public const string aDocNumber = "DocNumber";
        public const string aSPOLIS = "SPOLIS";
        public const string aNPOLIS = "NPOLIS";
        public const string aCUREDATE = "CUREDATE";
        public const string aSNILS = "SNILS";

        /// <summary>
        /// Keys of fields whose Value is another entity; the properties cast that Value to V005_SEX
        /// and F011_DOCUMENT_TYPE.
        /// </summary>
        public const string pV005Sex = "V005Sex";
		public const string pF011DocumentType = "F011DocumentType";

        /// <summary>
        /// Same string as EMPLOYED_INFO.pFomsMessageTypeZp, and its property reads and writes
        /// Fields in the same way despite the different prefix.
        /// </summary>
        public const string lFomsMessageTypeZp = "FomsMessageTypeZp";

        /// <summary>
        /// Must name the same entity as _Entity for GetInstance to return this class.
        /// </summary>
        public FOMS_IDENTIFICATION() : base("IES.FOMS_IDENTIFICATION") {
        }

        protected FOMS_IDENTIFICATION(string DataName) : base(DataName) {
        }

	    protected FOMS_IDENTIFICATION(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {
	    }

	    protected FOMS_IDENTIFICATION(SerializationInfo info, StreamingContext context) : base(info, context){}

        public new const string ObjectDescription = "Идентификация ЗЛ в ФФОМСе";

        public new const string _Entity = "IES.FOMS_IDENTIFICATION";

        // Статические поля
        public static readonly StepString siaFomsIdentificationID = new StepString(FOMS_IDENTIFICATION.aFomsIdentificationID);
        /// <summary>
        /// Path wrappers for the keys above, for use with attribute access and PathsCollection.
        /// </summary>
        public static readonly StepString siaLastName = new StepString(FOMS_IDENTIFICATION.aLastName);
        public static readonly StepString siaFirstName = new StepString(FOMS_IDENTIFICATION.aFirstName);
        public static readonly StepString siaPatronymic = new StepString(FOMS_IDENTIFICATION.aPatronymic);
        public static readonly StepString siaBirthday = new StepString(FOMS_IDENTIFICATION.aBirthday);
        public static readonly StepString siaDocSeries = new StepString(FOMS_IDENTIFICATION.aDocSeries);
        public static readonly StepString siaDocNumber = new StepString(FOMS_IDENTIFICATION.aDocNumber);
        public static readonly StepString siaSPOLIS = new StepString(FOMS_IDENTIFICATION.aSPOLIS);
        public static readonly StepString siaNPOLIS = new StepString(FOMS_IDENTIFICATION.aNPOLIS);
        public static readonly StepString siaCUREDATE = new StepString(FOMS_IDENTIFICATION.aCUREDATE);
        public static readonly StepString siaSNILS = new StepString(FOMS_IDENTIFICATION.aSNILS);
        public static readonly StepString sipV005Sex = new StepString(FOMS_IDENTIFICATION.pV005Sex);
        public static readonly StepString sipF011DocumentType = new StepString(FOMS_IDENTIFICATION.pF011DocumentType);
        public static readonly StepString silFomsMessageTypeZp = new StepString(FOMS_IDENTIFICATION.lFomsMessageTypeZp);

        /// <summary>
        /// Both overrides construct FOMS_IDENTIFICATION itself, matching the casts done in
        /// GetInstance.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) {
            return new FOMS_IDENTIFICATION(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject() {
            return new FOMS_IDENTIFICATION(DataName);
        }

		/// <summary>
		/// Each accessor casts the Fields entry to its field type; SPOLIS, NPOLIS and SNILS are
		/// plain strings, and CUREDATE is a date.
		/// </summary>
		public GuidField FomsIdentificationID { get { return (GuidField)Fields[aFomsIdentificationID]; } }
		public StringField LastName { get { return (StringField)Fields[aLastName]; } }
		public StringField FirstName { get { return (StringField)Fields[aFirstName]; } }
		public StringField Patronymic { get { return (StringField)Fields[aPatronymic]; } }
		public DateTimeField Birthday { get { return (DateTimeField)Fields[aBirthday]; } }
		public StringField DocSeries { get { return (StringField)Fields[aDocSeries]; } }
		public StringField DocNumber { get { return (StringField)Fields[aDocNumber]; } }
		public StringField SPOLIS { get { return (StringField)Fields[aSPOLIS]; } }
		public StringField NPOLIS { get { return (StringField)Fields[aNPOLIS]; } }
		public DateTimeField CUREDATE { get { return (DateTimeField)Fields[aCUREDATE]; } }
		public StringField SNILS { get { return (StringField)Fields[aSNILS]; } }
		/// <summary>
		/// Returns the field's Value cast to V005_SEX; the setter writes the Value with no check of
		/// its own.
		/// </summary>
		public IXRARIX.Entities.V005_SEX V005Sex { get { return (IXRARIX.Entities.V005_SEX)Fields[pV005Sex].Value; } set { this.Fields[pV005Sex].Value = value; } }
		public IXRARIX.Entities.F011_DOCUMENT_TYPE F011DocumentType { get { return (IXRARIX.Entities.F011_DOCUMENT_TYPE)Fields[pF011DocumentType].Value; } set { this.Fields[pF011DocumentType].Value = value; } }
		/// <summary>
		/// Reads the entry under lFomsMessageTypeZp, so this link sits in the same Fields
		/// collection as the other values.
		/// </summary>
		public IXRARIX.Entities.FOMS_MESSAGE_TYPE_ZP FomsMessageTypeZp { get { return (IXRARIX.Entities.FOMS_MESSAGE_TYPE_ZP)Fields[lFomsMessageTypeZp].Value; } set { this.Fields[lFomsMessageTypeZp].Value = value; } }
		/// <summary>
		/// A null apartment routes to BaseObject's static factory, otherwise to the apartment; by
		/// default a new object is requested.
		/// </summary>
		public static new FOMS_IDENTIFICATION GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (FOMS_IDENTIFICATION)BaseObject.GetInstance(_Entity, isNew);
			else
				return (FOMS_IDENTIFICATION)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Passing a bool here binds to the overload above, not to this one.
		/// </summary>
		public static new FOMS_IDENTIFICATION GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (FOMS_IDENTIFICATION)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (FOMS_IDENTIFICATION)apartment.GetInstance(_Entity, primaryKey);
		}}
}
