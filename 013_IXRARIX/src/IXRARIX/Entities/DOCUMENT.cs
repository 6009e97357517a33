/*
 * Defines the DOCUMENT data object on top of IESDataObject: string keys name its fields,
 * StepString wrappers turn those keys into attribute paths, and typed properties read the matching
 * entries out of Fields. Instances come from the static GetInstance overloads under the _Entity
 * name, through an Apartment when one is given and through BaseObject otherwise. Validation adds
 * the number and series to the base required set. Copy builds a new object from a fetched stored
 * one, and TransliterateDocSeries rewrites digits in the series as Roman numerals.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using GEst.Common;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Entities;
using GEst;
using RaldaVia.Common;
namespace IXRARIX.Entities {
    [Serializable]
    public class DOCUMENT : IESDataObject {
        /// <summary>
        /// Each value is both the key into Fields used by the typed properties below and the text
        /// wrapped by the matching StepString, so renaming a key changes the lookup and the
        /// attribute path together.
        /// </summary>
        public const string aDocumentID = "DocumentID";
        public const string aDocSeries = "DocSeries";
        public const string aDocNumber = "DocNumber";
        public const string aDocDate = "DocDate";
        public const string aNameVP = "NameVP";
        public const string aDocEndDate = "DocEndDate";
        public const string aEditDate = "EditDate";
        public const string aDocDivisionCode = "DocDivisionCode";

        public const string chDocType = "DocType";

        /// <summary>
        /// Integer codes for the DocType choice field, named only by their own value.
        /// </summary>
        public static class _DocType {
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
            public const int _4 = 4;
            public const int _5 = 5;
        }

        public const string pDocumentType = "DocumentType";

        /// <summary>
        /// The entity name passed here is the same string as _Entity, which GetInstance uses, so
        /// the two must stay equal.
        /// </summary>
        public DOCUMENT() : base("IES.DOCUMENT") {
        }

        protected DOCUMENT(string DataName) : base(DataName) {
        }

	    protected DOCUMENT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {
	    }

	    protected DOCUMENT(SerializationInfo info, StreamingContext context) : base(info, context){}

        public new const string ObjectDescription = "Документ, удостоверяющий личность";

        public new const string _Entity = "IES.DOCUMENT";

        // Статические поля
        public static readonly StepString siaDocumentID = new StepString(DOCUMENT.aDocumentID);
        /// <summary>
        /// Path forms of the keys above, used with SetAttribute, GetAttribute and PathsCollection
        /// in GetRequiredAttributes and Copy.
        /// </summary>
        public static readonly StepString siaDocSeries = new StepString(DOCUMENT.aDocSeries);
        public static readonly StepString siaDocNumber = new StepString(DOCUMENT.aDocNumber);
        public static readonly StepString siaDocDate = new StepString(DOCUMENT.aDocDate);
        public static readonly StepString siaNameVP = new StepString(DOCUMENT.aNameVP);
        public static readonly StepString siaDocEndDate = new StepString(DOCUMENT.aDocEndDate);
        public static readonly StepString siaEditDate = new StepString(DOCUMENT.aEditDate);
        public static readonly StepString siaDocDivisionCode = new StepString(DOCUMENT.aDocDivisionCode);
        public static readonly StepString sichDocType = new StepString(DOCUMENT.chDocType);
        public static readonly StepString sipDocumentType = new StepString(DOCUMENT.pDocumentType);

        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) {
            return new DOCUMENT(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject() {
            return new DOCUMENT(DataName);
        }

		public GuidField DocumentID { get { return (GuidField)Fields[aDocumentID]; } }
		public StringField DocSeries { get { return (StringField)Fields[aDocSeries]; } }
		public StringField DocNumber { get { return (StringField)Fields[aDocNumber]; } }
		public DateTimeField DocDate { get { return (DateTimeField)Fields[aDocDate]; } }
		public StringField NameVP { get { return (StringField)Fields[aNameVP]; } }
		public DateTimeField DocEndDate { get { return (DateTimeField)Fields[aDocEndDate]; } }
		public DateTimeField EditDate { get { return (DateTimeField)Fields[aEditDate]; } }
		public StringField DocDivisionCode { get { return (StringField)Fields[aDocDivisionCode]; } }
		public ChoiceField DocType { get { return (ChoiceField)Fields[chDocType]; } }
		/// <summary>
		/// Unlike the field accessors above, this property returns the field's Value cast to
		/// F011_DOCUMENT_TYPE, and its setter writes that Value directly.
		/// </summary>
		public IXRARIX.Entities.F011_DOCUMENT_TYPE DocumentType { get { return (IXRARIX.Entities.F011_DOCUMENT_TYPE)Fields[pDocumentType].Value; } set { this.Fields[pDocumentType].Value = value; } }
		/// <summary>
		/// With no apartment the instance comes from the static BaseObject factory, otherwise from
		/// the given apartment; called with no arguments it asks for a new object outside any
		/// apartment.
		/// </summary>
		public static new DOCUMENT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (DOCUMENT)BaseObject.GetInstance(_Entity, isNew);
			else
				return (DOCUMENT)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Loads by primary key; a bool argument binds to the overload above instead, because it
		/// matches that parameter exactly.
		/// </summary>
		public static new DOCUMENT GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (DOCUMENT)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (DOCUMENT)apartment.GetInstance(_Entity, primaryKey);
		}

        public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context) {
		    PathsCollection result = base.GetRequiredAttributes(context);
            // Number and series are added only for a ValidationContext; any other context gets the
            // base set unchanged.
            if (context is ValidationContext) {
                result.Add(DOCUMENT.siaDocNumber);
                result.Add(DOCUMENT.siaDocSeries);
            }
            return result;
	    }
	    public DOCUMENT Copy() {
            if (this.IsNew) throw new ArgumentException("Для нового объекта копию сделать нельзя!");
            // Setting FetchAttributes to Step.All before Fetch has every attribute loaded, so the
            // GetAttribute reads below see stored values.
            this.FetchAttributes = new PathsCollection(Step.All);
            this.Fetch(false);
            DOCUMENT copy = GetInstance();
            // Six attributes are copied; DocumentID, EditDate, DocDivisionCode and DocType are
            // not, so the copy keeps a fresh instance's values for them.
            copy.SetAttribute(DOCUMENT.siaDocDate, this.GetAttribute(DOCUMENT.siaDocDate));
            copy.SetAttribute(DOCUMENT.siaDocEndDate, this.GetAttribute(DOCUMENT.siaDocEndDate));
            copy.SetAttribute(DOCUMENT.siaDocNumber, this.GetAttribute(DOCUMENT.siaDocNumber));
            copy.SetAttribute(DOCUMENT.siaDocSeries, this.GetAttribute(DOCUMENT.siaDocSeries));
            copy.SetAttribute(DOCUMENT.siaNameVP, this.GetAttribute(DOCUMENT.siaNameVP));
            copy.SetAttribute(DOCUMENT.sipDocumentType, this.GetAttribute(DOCUMENT.sipDocumentType));
            return copy;
        }
	    public String TransliterateDocSeries() {
        	// Any single digit triggers the rewrite; a null series makes Regex.IsMatch throw
        	// ArgumentNullException.
        	if (Regex.IsMatch(DocSeries.Value, "[0-9]".ToString())) {
        		String result = DocSeries.Value;
        		// Each digit is replaced on its own, not the number as a whole: "12" becomes "I2"
        		// and then "III", and 0 is left as it is. The order of the replacements does not
        		// matter because they insert only I, V and X, never digits.
        		result = result.Replace("1","I").Replace("2","II").Replace("3","III").Replace("4","IV").Replace("5","V").Replace("6","VI").Replace("7","VII").Replace("8","VIII").Replace("9","IX");
        		return result;
        	} else return DocSeries.Value;
        }
    }
}
