/*
 * Holds one change-history row for an identity document. It keeps the document's series, number,
 * dates and issuer name together with a HistoryID and references to a document type, a change type
 * and a changeset. Typed accessors look each field up by name in the inherited Fields collection.
 * Reference properties read and write the linked object through the field's Value. Static
 * GetInstance methods create or load rows through BaseObject or a given Apartment. The string
 * constants, used as Fields keys, and the StepString fields, used as attribute paths, carry the
 * same names, so renaming an attribute means changing both.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	#region ENTITIES
	[Serializable]
	public class DOCUMENT_HISTORY : IESDataObject
	{
		/// <summary>
		/// Name prefixes: a marks plain values exposed as typed field objects, and p marks
		/// references whose property casts Fields[name].Value to an entity type.
		/// </summary>
		public const string aDocumentID = "DocumentID";
		// Серия
		public const string aDocSeries = "DocSeries";
		// Номер
		public const string aDocNumber = "DocNumber";
		// Дата выдачи
		public const string aDocDate = "DocDate";
		// Наименование выдавшего
		public const string aNameVP = "NameVP";
		// Действителен до
		public const string aDocEndDate = "DocEndDate";
		public const string aHistoryID = "HistoryID";
		public const string pDocumentType = "DocumentType";
		/// <summary>
		/// Kind of change recorded by this row, held as a RaldaVia ENUMS reference, not as a plain
		/// value.
		/// </summary>
		public const string pChangeType = "ChangeType";
		public const string pChangeset = "Changeset";
		public const string ObjectDescription = "Документ, удостоверяющий личность - история изменений";
		/// <summary>
		/// Entity name handed to the base constructor and to both GetInstance overloads, so every
		/// instance created here carries it.
		/// </summary>
		public const string _Entity = "IES.DOCUMENT_HISTORY";

		public DOCUMENT_HISTORY() : base(_Entity)
		{
		}

		protected DOCUMENT_HISTORY(string DataName) : base(DataName)
		{
		}

		protected DOCUMENT_HISTORY(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Deserialization constructor that only forwards to the base; the runtime looks this
		/// signature up on the concrete type, so each serializable subclass restored this way needs
		/// its own.
		/// </summary>
		protected DOCUMENT_HISTORY(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Factory hooks: each returns a new DOCUMENT_HISTORY, so objects the base builds through
		/// them get this concrete type and its accessors.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new DOCUMENT_HISTORY(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new DOCUMENT_HISTORY(DataName);
		}

		public GuidField DocumentID
		{
			// The cast throws InvalidCastException if Fields holds a different field type under
			// this name.
			get { return (GuidField)Fields[aDocumentID]; }
		}

		public StringField DocSeries
		{
			get { return (StringField)Fields[aDocSeries]; }
		}

		public StringField DocNumber
		{
			get { return (StringField)Fields[aDocNumber]; }
		}

		public DateTimeField DocDate
		{
			get { return (DateTimeField)Fields[aDocDate]; }
		}

		public StringField NameVP
		{
			get { return (StringField)Fields[aNameVP]; }
		}

		public DateTimeField DocEndDate
		{
			get { return (DateTimeField)Fields[aDocEndDate]; }
		}

		public IntField HistoryID
		{
			get { return (IntField)Fields[aHistoryID]; }
		}

		/// <summary>
		/// Reading returns the referenced object itself, not a field wrapper; assigning stores it
		/// in that field's Value.
		/// </summary>
		public F011_DOCUMENT_TYPE DocumentType
		{
			get { return (F011_DOCUMENT_TYPE)Fields[pDocumentType].Value; }
			set { Fields[pDocumentType].Value = value; }
		}

		public RaldaVia.Entities.ENUMS ChangeType
		{
			get { return (RaldaVia.Entities.ENUMS)Fields[pChangeType].Value; }
			set { Fields[pChangeType].Value = value; }
		}

		public RaldaVia.Entities.CHANGESET Changeset
		{
			get { return (RaldaVia.Entities.CHANGESET)Fields[pChangeset].Value; }
			set { Fields[pChangeset].Value = value; }
		}

		/// <summary>
		/// With no Apartment the static BaseObject call is used, otherwise the given Apartment's;
		/// isNew defaults to true.
		/// </summary>
		public static DOCUMENT_HISTORY GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (DOCUMENT_HISTORY)BaseObject.GetInstance(_Entity, isNew);
			return (DOCUMENT_HISTORY)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Same dispatch, but by primary key; the cast throws if the result is not a
		/// DOCUMENT_HISTORY.
		/// </summary>
		public static DOCUMENT_HISTORY GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (DOCUMENT_HISTORY)BaseObject.GetInstance(_Entity, primaryKey);
			return (DOCUMENT_HISTORY)apartment.GetInstance(_Entity, primaryKey);
		}

		/// <summary>
		/// Path counterparts of the name constants, for APIs taking a StepString; TEMP_POLICY uses
		/// POLICY.siaNumber this way for required attributes and error messages.
		/// </summary>
		public static readonly StepString siaDocumentID = new StepString("DocumentID");
		public static readonly StepString siaDocSeries = new StepString("DocSeries");
		public static readonly StepString siaDocNumber = new StepString("DocNumber");
		public static readonly StepString siaDocDate = new StepString("DocDate");
		public static readonly StepString siaNameVP = new StepString("NameVP");
		public static readonly StepString siaDocEndDate = new StepString("DocEndDate");
		public static readonly StepString siaHistoryID = new StepString("HistoryID");
		public static readonly StepString sipDocumentType = new StepString("DocumentType");
		public static readonly StepString sipChangeType = new StepString("ChangeType");
		public static readonly StepString sipChangeset = new StepString("Changeset");
	}
	#endregion
}
