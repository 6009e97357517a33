/*
 * Defines five serializable dictionary entity types on a shared data-object base, each exposing
 * its stored attributes as typed fields looked up by name in the base Fields collection. Every
 * type pairs string name constants with getters that cast Fields[name], while entity-valued
 * properties such as KOD_TF, OKRUG and SMOCOD read and write the referenced object through the
 * field's Value. Objects come from the static GetInstance overloads, which hand the _Entity name
 * either to the base factory or to a given Apartment and cast the result; the KernelGetObject
 * overrides let the base create further objects of the same concrete type. F011_DOCUMENT_TYPE
 * defaults Actual to false in Initialize, and F014_DENY_LEXEM parses its Condition text into a
 * cached Lexem on first use.
 */
namespace IXRARIX.Entities {
	using System;
	using GEst.Common;
	using GEst.Common.Fields;
	using GEst.Description;
	using GEst.Expression;
	using GEst.Entities;
	using AST = GEst.Expression;
	
	#region F010_SUBJECT
	/// <summary>
	/// Subject dictionary entry whose attributes live in the base Fields collection; the class
	/// itself holds no per-object state beyond what the base keeps.
	/// </summary>
	[Serializable]
	public class F010_SUBJECT : IESDataObject, IFederalDictionary
	{
		
		/// <summary>
		/// Constants with the a prefix are the names used as keys into Fields for plain typed
		/// attributes, so each must match the attribute name the entity description declares or the
		/// matching getter fails at lookup or cast.
		/// </summary>
		public const string aSubjectID = "SubjectID";
		public const string aKOD_OKATO = "KOD_OKATO";
		public const string aSUBNAME = "SUBNAME";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
		/// <summary>
		/// Constants with the p prefix name attributes whose Value holds another entity object
		/// rather than a scalar, read through the reference properties below.
		/// </summary>
		public const string pKOD_TF = "KOD_TF";
		public const string pOKRUG = "OKRUG";
		/// <summary>
		/// Russian human-readable description of the dictionary, kept as a compile-time constant
		/// alongside the entity name.
		/// </summary>
		public const string ObjectDescription = "Классификатор субъектов Российской Федерации";
		public const string _Entity = "IES.F010_SUBJECT";
		
		/// <summary>
		/// Passes the same literal as _Entity, so a directly constructed object and one obtained
		/// through GetInstance share one entity name.
		/// </summary>
		public F010_SUBJECT() : base("IES.F010_SUBJECT") {}

		protected F010_SUBJECT(string DataName) : base(DataName) {}

		/// <summary>
		/// Used by the KernelGetObject overload below to build an object bound to a description, an
		/// apartment and a primary-key value.
		/// </summary>
		protected F010_SUBJECT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

		/// <summary>
		/// Serialization constructor that forwards to the base, keeping the base deserialization
		/// path available for this [Serializable] subclass.
		/// </summary>
		protected F010_SUBJECT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context){}

		/// <summary>
		/// Returns this concrete type instead of the base type, so objects the base creates through
		/// this hook pass the casts in GetInstance and the typed properties.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new F010_SUBJECT(od, apartment, pkValue);
		}

		/// <summary>
		/// Creates an unbound copy carrying this object's DataName, again as the concrete subclass.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new F010_SUBJECT(this.DataName);
		}

	/// <summary>
	/// Each getter casts Fields[name] to a fixed field type; for example SubjectID reads
	/// Fields["SubjectID"] as IntField, and a different field type under that name throws
	/// InvalidCastException.
	/// </summary>
	public GEst.Common.Fields.IntField SubjectID
	{
		get { return (GEst.Common.Fields.IntField)Fields[aSubjectID]; }
	}

	public GEst.Common.Fields.StringField KOD_OKATO
	{
		get { return (GEst.Common.Fields.StringField)Fields[aKOD_OKATO]; }
	}

	public GEst.Common.Fields.StringField SUBNAME
	{
		get { return (GEst.Common.Fields.StringField)Fields[aSUBNAME]; }
	}

	public GEst.Common.Fields.DateTimeField DATEBEG
	{
		get { return (GEst.Common.Fields.DateTimeField)Fields[aDATEBEG]; }
	}

	public GEst.Common.Fields.DateTimeField DATEEND
	{
		get { return (GEst.Common.Fields.DateTimeField)Fields[aDATEEND]; }
	}

	/// <summary>
	/// Reads the referenced TFOMS object from the field's Value; a null Value casts to null, while
	/// an object of another type throws.
	/// </summary>
	public IXRARIX.Entities.F001_TFOMS KOD_TF
	{
		get { return (IXRARIX.Entities.F001_TFOMS)Fields[pKOD_TF].Value; }
		// Stores the object itself in the field's Value, so assigning null clears the reference.
		set { Fields[pKOD_TF].Value = value; }
	}

	public IXRARIX.Entities.F015_FEDERAL_DISTRICT OKRUG
	{
		get { return (IXRARIX.Entities.F015_FEDERAL_DISTRICT)Fields[pOKRUG].Value; }
		set { Fields[pOKRUG].Value = value; }
	}


		/// <summary>
		/// Hides the base static GetInstance; calling F010_SUBJECT.GetInstance() with no arguments
		/// means isNew true and no apartment, so the base factory receives ("IES.F010_SUBJECT",
		/// true).
		/// </summary>
		public static new F010_SUBJECT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment routes to the base static factory; otherwise the given Apartment
			// resolves the entity, and either result is cast to this type.
			if(apartment == null)
				return (F010_SUBJECT)GetInstance(_Entity, isNew);
									return (F010_SUBJECT)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Looks up an existing object by primary key through the same two routes; a null result
		/// stays null after the cast, while a result of another type throws.
		/// </summary>
		public static new F010_SUBJECT GetInstance(object primaryKey, Apartment apartment = null)
		{
			if(apartment == null)
				return (F010_SUBJECT)GetInstance(_Entity, primaryKey);
									return (F010_SUBJECT)apartment.GetInstance(_Entity, primaryKey);
		}

		/// <summary>
		/// Static wrappers of the same attribute names as the constants above, built once per type
		/// and shared by all instances, so renaming an attribute requires changing both.
		/// </summary>
		public static readonly StepString siaSubjectID = new StepString("SubjectID");
		public static readonly StepString siaKOD_OKATO = new StepString("KOD_OKATO");
		public static readonly StepString siaSUBNAME = new StepString("SUBNAME");
		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
		public static readonly StepString siaDATEEND = new StepString("DATEEND");
		public static readonly StepString sipKOD_TF = new StepString("KOD_TF");
		public static readonly StepString sipOKRUG = new StepString("OKRUG");
	}
	#endregion

	#region F011_DOCUMENT_TYPE
	/// <summary>
	/// Identity document type dictionary, the only type here that also overrides Initialize.
	/// </summary>
	[Serializable]
	public class F011_DOCUMENT_TYPE : IESDataObject, IFederalDictionary
	{
		
		public const string aIDDOC = "IDDOC";
		public const string aDOCNAME = "DOCNAME";
		public const string aDOCSER = "DOCSER";
		public const string aDOCNUM = "DOCNUM";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
		/// <summary>
		/// Actual and Hash extend the common code, name and date range attributes with a flag and a
		/// text value.
		/// </summary>
		public const string aActual = "Actual";
		public const string aHash = "Hash";
		public const string ObjectDescription = "Классификатор типов документов, удостоверяющих личность";
		public const string _Entity = "IES.F011_DOCUMENT_TYPE";
		/// <summary>The dictionary is keyed by its code IDDOC.</summary>
		public const string _PrimaryKey = aIDDOC;
		
		/// <summary>
		/// The literal here must stay equal to _Entity, which GetInstance passes to the factories.
		/// </summary>
		public F011_DOCUMENT_TYPE() : base("IES.F011_DOCUMENT_TYPE") {}

		protected F011_DOCUMENT_TYPE(string DataName) : base(DataName) {}

		protected F011_DOCUMENT_TYPE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

		protected F011_DOCUMENT_TYPE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context){}

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new F011_DOCUMENT_TYPE(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new F011_DOCUMENT_TYPE(this.DataName);
		}

	public GEst.Common.Fields.StringField IDDOC
	{
		get { return (GEst.Common.Fields.StringField)Fields[aIDDOC]; }
	}

	public GEst.Common.Fields.StringField DOCNAME
	{
		get { return (GEst.Common.Fields.StringField)Fields[aDOCNAME]; }
	}

	public GEst.Common.Fields.StringField DOCSER
	{
		get { return (GEst.Common.Fields.StringField)Fields[aDOCSER]; }
	}

	public GEst.Common.Fields.StringField DOCNUM
	{
		get { return (GEst.Common.Fields.StringField)Fields[aDOCNUM]; }
	}

	public GEst.Common.Fields.DateTimeField DATEBEG
	{
		get { return (GEst.Common.Fields.DateTimeField)Fields[aDATEBEG]; }
	}

	public GEst.Common.Fields.DateTimeField DATEEND
	{
		get { return (GEst.Common.Fields.DateTimeField)Fields[aDATEEND]; }
	}

	/// <summary>
	/// Boolean flag that Initialize below sets to false.
	/// </summary>
	public GEst.Common.Fields.BoolField Actual
	{
		get { return (GEst.Common.Fields.BoolField)Fields[aActual]; }
	}

	public GEst.Common.Fields.StringField Hash
	{
		get { return (GEst.Common.Fields.StringField)Fields[aHash]; }
	}


		public static new F011_DOCUMENT_TYPE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if(apartment == null)
				return (F011_DOCUMENT_TYPE)GetInstance(_Entity, isNew);
									return (F011_DOCUMENT_TYPE)apartment.GetInstance(_Entity, isNew);
		}

		public static new F011_DOCUMENT_TYPE GetInstance(object primaryKey, Apartment apartment = null)
		{
			if(apartment == null)
				return (F011_DOCUMENT_TYPE)GetInstance(_Entity, primaryKey);
									return (F011_DOCUMENT_TYPE)apartment.GetInstance(_Entity, primaryKey);
		}

		/// <summary>
		/// Mirrors the attribute constants one to one, including Actual and Hash.
		/// </summary>
		public static readonly StepString siaIDDOC = new StepString("IDDOC");
		public static readonly StepString siaDOCNAME = new StepString("DOCNAME");
		public static readonly StepString siaDOCSER = new StepString("DOCSER");
		public static readonly StepString siaDOCNUM = new StepString("DOCNUM");
		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
		public static readonly StepString siaDATEEND = new StepString("DATEEND");
		public static readonly StepString siaActual = new StepString("Actual");
		public static readonly StepString siaHash = new StepString("Hash");
		/// <summary>
		/// Sets Actual to false whenever the base invokes this hook, so an initialized object
		/// starts with a defined flag rather than an unset field.
		/// </summary>
		protected override void Initialize()
		{
			Actual.Value = false;
		}
	}
	#endregion

	#region F012_FLK_ERROR
	/// <summary>
	/// Format-logical control error dictionary with an integer code, description text, extra
	/// information and a date range.
	/// </summary>
	[Serializable]
	public class F012_FLK_ERROR : IESDataObject, IFederalDictionary
	{
		
		/// <summary>
		/// Kod is typed as IntField below, unlike the string code fields of the other dictionaries.
		/// </summary>
		public const string aKod = "Kod";
		public const string aOpis = "Opis";
		public const string aDopInfo = "DopInfo";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
		public const string ObjectDescription = "Справочник ошибок форматно-логического контроля";
		public const string _Entity = "IES.F012_FLK_ERROR";
		
		public F012_FLK_ERROR() : base("IES.F012_FLK_ERROR") {}

		protected F012_FLK_ERROR(string DataName) : base(DataName) {}

		protected F012_FLK_ERROR(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

		protected F012_FLK_ERROR(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context){}

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new F012_FLK_ERROR(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new F012_FLK_ERROR(this.DataName);
		}

	/// <summary>
	/// Integer error code read through the same cast-by-name pattern as every other field getter.
	/// </summary>
	public GEst.Common.Fields.IntField Kod
	{
		get { return (GEst.Common.Fields.IntField)Fields[aKod]; }
	}

	public GEst.Common.Fields.StringField Opis
	{
		get { return (GEst.Common.Fields.StringField)Fields[aOpis]; }
	}

	public GEst.Common.Fields.StringField DopInfo
	{
		get { return (GEst.Common.Fields.StringField)Fields[aDopInfo]; }
	}

	public GEst.Common.Fields.DateTimeField DATEBEG
	{
		get { return (GEst.Common.Fields.DateTimeField)Fields[aDATEBEG]; }
	}

	public GEst.Common.Fields.DateTimeField DATEEND
	{
		get { return (GEst.Common.Fields.DateTimeField)Fields[aDATEEND]; }
	}


		public static new F012_FLK_ERROR GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if(apartment == null)
				return (F012_FLK_ERROR)GetInstance(_Entity, isNew);
									return (F012_FLK_ERROR)apartment.GetInstance(_Entity, isNew);
		}

		public static new F012_FLK_ERROR GetInstance(object primaryKey, Apartment apartment = null)
		{
			if(apartment == null)
				return (F012_FLK_ERROR)GetInstance(_Entity, primaryKey);
									return (F012_FLK_ERROR)apartment.GetInstance(_Entity, primaryKey);
		}

		public static readonly StepString siaKod = new StepString("Kod");
		public static readonly StepString siaOpis = new StepString("Opis");
		public static readonly StepString siaDopInfo = new StepString("DopInfo");
		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
		public static readonly StepString siaDATEEND = new StepString("DATEEND");
	}
	#endregion

	#region F013_ISSUING_POINT
	/// <summary>
	/// Policy issuing point entry that links to an F002_SMO object through SMOCOD.
	/// </summary>
	[Serializable]
	public class F013_ISSUING_POINT : IESDataObject, IFederalDictionary
	{
		
		/// <summary>
		/// IssuingPointID is read as a GuidField, while CODPVP holds the point's string code.
		/// </summary>
		public const string aIssuingPointID = "IssuingPointID";
		public const string aCODPVP = "CODPVP";
		public const string aADDRESS = "ADDRESS";
		public const string aPHONE = "PHONE";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
		public const string pSMOCOD = "SMOCOD";
		public const string ObjectDescription = "Реестр пунктов выдачи полисов";
		public const string _Entity = "IES.F013_ISSUING_POINT";
		
		public F013_ISSUING_POINT() : base("IES.F013_ISSUING_POINT") {}

		protected F013_ISSUING_POINT(string DataName) : base(DataName) {}

		protected F013_ISSUING_POINT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

		protected F013_ISSUING_POINT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context){}

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new F013_ISSUING_POINT(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new F013_ISSUING_POINT(this.DataName);
		}

	/// <summary>
	/// Guid-typed identifier; a mismatch with the declared field type throws at the cast.
	/// </summary>
	public GEst.Common.Fields.GuidField IssuingPointID
	{
		get { return (GEst.Common.Fields.GuidField)Fields[aIssuingPointID]; }
	}

	public GEst.Common.Fields.StringField CODPVP
	{
		get { return (GEst.Common.Fields.StringField)Fields[aCODPVP]; }
	}

	public GEst.Common.Fields.StringField ADDRESS
	{
		get { return (GEst.Common.Fields.StringField)Fields[aADDRESS]; }
	}

	public GEst.Common.Fields.StringField PHONE
	{
		get { return (GEst.Common.Fields.StringField)Fields[aPHONE]; }
	}

	public GEst.Common.Fields.DateTimeField DATEBEG
	{
		get { return (GEst.Common.Fields.DateTimeField)Fields[aDATEBEG]; }
	}

	public GEst.Common.Fields.DateTimeField DATEEND
	{
		get { return (GEst.Common.Fields.DateTimeField)Fields[aDATEEND]; }
	}

	/// <summary>
	/// Reads and writes the linked F002_SMO through the field's Value, following the same null and
	/// cast rules as KOD_TF.
	/// </summary>
	public IXRARIX.Entities.F002_SMO SMOCOD
	{
		get { return (IXRARIX.Entities.F002_SMO)Fields[pSMOCOD].Value; }
		set { Fields[pSMOCOD].Value = value; }
	}


		/// <summary>
		/// Same two-route factory as the other types, keyed by "IES.F013_ISSUING_POINT".
		/// </summary>
		public static new F013_ISSUING_POINT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if(apartment == null)
				return (F013_ISSUING_POINT)GetInstance(_Entity, isNew);
									return (F013_ISSUING_POINT)apartment.GetInstance(_Entity, isNew);
		}

		public static new F013_ISSUING_POINT GetInstance(object primaryKey, Apartment apartment = null)
		{
			if(apartment == null)
				return (F013_ISSUING_POINT)GetInstance(_Entity, primaryKey);
									return (F013_ISSUING_POINT)apartment.GetInstance(_Entity, primaryKey);
		}

		public static readonly StepString siaIssuingPointID = new StepString("IssuingPointID");
		public static readonly StepString siaCODPVP = new StepString("CODPVP");
		public static readonly StepString siaADDRESS = new StepString("ADDRESS");
		public static readonly StepString siaPHONE = new StepString("PHONE");
		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
		public static readonly StepString siaDATEEND = new StepString("DATEEND");
		public static readonly StepString sipSMOCOD = new StepString("SMOCOD");
	}
	#endregion

	#region F014_DENY_LEXEM
	/// <summary>
	/// Entry holding a named condition with a priority and a type choice, whose Condition text can
	/// be read back as a parsed Lexem.
	/// </summary>
	[Serializable]
	public class F014_DENY_LEXEM : IESDataObject, IFederalDictionary
	{
		
		public const string aDenyLexemID = "DenyLexemID";
		public const string aName = "Name";
		public const string aCondition = "Condition";
		public const string aPriority = "Priority";
		/// <summary>
		/// The ch prefix marks a choice attribute, exposed below as a ChoiceField.
		/// </summary>
		public const string chLexemType = "LexemType";
		public const string ObjectDescription = "Условие применения удержания";
		public const string _Entity = "IES.F014_DENY_LEXEM";
		/// <summary>
		/// Alias of _Entity, so both names always hold the same string.
		/// </summary>
		public const string EntityName = _Entity;
		
		public F014_DENY_LEXEM() : base("IES.F014_DENY_LEXEM") {}

		protected F014_DENY_LEXEM(string DataName) : base(DataName) {}

		protected F014_DENY_LEXEM(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

		protected F014_DENY_LEXEM(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context){}

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new F014_DENY_LEXEM(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new F014_DENY_LEXEM(this.DataName);
		}

	public GEst.Common.Fields.GuidField DenyLexemID
	{
		get { return (GEst.Common.Fields.GuidField)Fields[aDenyLexemID]; }
	}

	public GEst.Common.Fields.StringField Name
	{
		get { return (GEst.Common.Fields.StringField)Fields[aName]; }
	}

	public GEst.Common.Fields.StringField Condition
	{
		get { return (GEst.Common.Fields.StringField)Fields[aCondition]; }
	}

	public GEst.Common.Fields.IntField Priority
	{
		get { return (GEst.Common.Fields.IntField)Fields[aPriority]; }
	}

	/// <summary>
	/// Choice field whose integer codes are named in _LexemType below.
	/// </summary>
	public GEst.Common.Fields.ChoiceField LexemType
	{
		get { return (GEst.Common.Fields.ChoiceField)Fields[chLexemType]; }
	}


		/// <summary>
		/// Factory keyed by "IES.F014_DENY_LEXEM", with the same null-apartment routing as the
		/// other types.
		/// </summary>
		public static new F014_DENY_LEXEM GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if(apartment == null)
				return (F014_DENY_LEXEM)GetInstance(_Entity, isNew);
									return (F014_DENY_LEXEM)apartment.GetInstance(_Entity, isNew);
		}

		public static new F014_DENY_LEXEM GetInstance(object primaryKey, Apartment apartment = null)
		{
			if(apartment == null)
				return (F014_DENY_LEXEM)GetInstance(_Entity, primaryKey);
									return (F014_DENY_LEXEM)apartment.GetInstance(_Entity, primaryKey);
		}

		/// <summary>
		/// Includes sichLexemType, carrying the ch prefix of its constant.
		/// </summary>
		public static readonly StepString siaDenyLexemID = new StepString("DenyLexemID");
		public static readonly StepString siaName = new StepString("Name");
		public static readonly StepString siaCondition = new StepString("Condition");
		public static readonly StepString siaPriority = new StepString("Priority");
		public static readonly StepString sichLexemType = new StepString("LexemType");

		/// <summary>
		/// Cache for CompiledCondition; it starts null on every new or deserialized object until
		/// the first read.
		/// </summary>
		private GEst.Expression.Lexem lexem;
		/// <summary>
		/// Parses Condition.Value once and returns the cached Lexem afterwards, so editing
		/// Condition after the first read does not change the result.
		/// </summary>
		public Lexem CompiledCondition { 
			get {
				if(lexem != null)
					return lexem;
				// If the reader returns null, lexem stays null and the next read parses again; a
				// result that is not a Lexem throws at the cast.
				lexem = (Lexem)XmlHRSerializer.ReadString(this.Condition.Value);
				return lexem;
			}
		}
		/// <summary>
		/// Gives the LexemType codes 0 and 1 the names _0 and _1 as compile-time constants.
		/// </summary>
		public static class _LexemType {
			public const int _0 = 0;
			public const int _1 = 1;
		}
	}
	#endregion
}
