/*
 * Entity classes built on the GEst object model: a register of VMP referrals with its attached
 * file and per-MO rows, an added account register derived from SCHET, a base for regional
 * dictionaries with a year and month range, and a self-referencing dictionary of drug
 * administration routes. Each class names its fields with string constants, wraps those names in
 * StepString objects, and exposes typed fields by casting entries of the Fields indexer.
 * KernelGetObject overrides return new instances of the same concrete class. Static GetInstance
 * overloads either create a new object or load one by primary key, through the global BaseObject
 * factory or a given Apartment. VMP_DIRECT_MO points to its VMP_DIRECT_LIST, which holds the rows
 * as the VmpDirectMos child list, and the list and its file refer to each other.
 */
using System;

#nullable disable
namespace IXRARIX.Entities
{
	[Serializable]
	public partial class VMP_DIRECT_LIST : IESDataObject
	{
		/// <summary>
		/// Each string is the key used in Fields[...], so its value must equal the field name in
		/// the entity description. Names starting with a are read as typed fields, l and p as
		/// references through Value, and c as a ChildList.
		/// </summary>
		public
			const String aVmpDireclListID = "VmpDireclListID";
		public
			const String aVERSION = "VERSION";
		public
			const String aDATE = "DATE";
		public
			const String aYEAR = "YEAR";
		public
			const String aMONTH = "MONTH";
		public
			const String aS_ORG_CODE = "S_ORG_CODE";
		public
			const String aFILENAME = "FILENAME";
		public
			const String aQ_ZAP = "Q_ZAP";
		public
			const String lVmpDirectListFile = "VmpDirectListFile";
		public
			const String cVmpDirectMos = "VmpDirectMos";
		/// <summary>
		/// StepString wrappers are built once per type from the same name constants and shared by
		/// all instances.
		/// </summary>
		public
			static readonly GEst.Expression.StepString
			siaVmpDireclListID = new GEst.Expression.StepString(aVmpDireclListID),
			siaVERSION = new GEst.Expression.StepString(aVERSION),
			siaDATE = new GEst.Expression.StepString(aDATE),
			siaYEAR = new GEst.Expression.StepString(aYEAR),
			siaMONTH = new GEst.Expression.StepString(aMONTH),
			siaS_ORG_CODE = new GEst.Expression.StepString(aS_ORG_CODE),
			siaFILENAME = new GEst.Expression.StepString(aFILENAME),
			siaQ_ZAP = new GEst.Expression.StepString(aQ_ZAP),
			silVmpDirectListFile = new GEst.Expression.StepString(lVmpDirectListFile),
			sicVmpDirectMos = new GEst.Expression.StepString(cVmpDirectMos);
		/// <summary>
		/// A human-readable caption; no code in this file reads it.
		/// </summary>
		public
			const String ObjectDescription = "Реестр направлений на ВМП в другие територии";
		/// <summary>
		/// The entity type name passed to the public constructor and to every GetInstance call;
		/// both factory paths look up the type by this string.
		/// </summary>
		public
			const String
			_Entity = "IES.VMP_DIRECT_LIST";
		/// <summary>
		/// Passes _Entity as the data name, so a directly constructed object has the same type name
		/// the factories use.
		/// </summary>
		public VMP_DIRECT_LIST() : base(_Entity)
		{
		}
		/// <summary>
		/// Used by the parameterless KernelGetObject to build an object with a given data name
		/// rather than _Entity.
		/// </summary>
		protected VMP_DIRECT_LIST(String DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Builds an object bound to an existing description, apartment and primary key value; the
		/// base class does all the work.
		/// </summary>
		protected VMP_DIRECT_LIST(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
		: base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// The serialization constructor that [Serializable] types deriving from the base need; it
		/// forwards to the base.
		/// </summary>
		protected VMP_DIRECT_LIST(System.Runtime.Serialization.SerializationInfo info,
		System.Runtime.Serialization.StreamingContext context)
		: base(info, context)
		{
		}

		/// <summary>
		/// Returns a VMP_DIRECT_LIST, not a base object, so an object built through this hook keeps
		/// the concrete type and its typed accessors.
		/// </summary>
		protected
		override GEst.Common.BaseObject
		KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
		{
			return new VMP_DIRECT_LIST(od, apartment, pkValue);
		}
		/// <summary>
		/// Passes the current DataName instead of _Entity, so the new object keeps the data name of
		/// the instance it was built from.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new VMP_DIRECT_LIST(DataName);
		}

		/// <summary>
		/// Each accessor casts the field object returned by Fields; if the described field type
		/// differs, the access throws InvalidCastException.
		/// </summary>
		public GEst.Common.Fields.GuidField VmpDireclListID { get { return (GEst.Common.Fields.GuidField)Fields[aVmpDireclListID]; } }

		public GEst.Common.Fields.StringField VERSION { get { return (GEst.Common.Fields.StringField)Fields[aVERSION]; } }

		public GEst.Common.Fields.DateTimeField DATE { get { return (GEst.Common.Fields.DateTimeField)Fields[aDATE]; } }

		/// <summary>
		/// YEAR and MONTH are two separate integer fields next to the full DATE; no code here keeps
		/// them in agreement.
		/// </summary>
		public GEst.Common.Fields.IntField YEAR { get { return (GEst.Common.Fields.IntField)Fields[aYEAR]; } }

		public GEst.Common.Fields.IntField MONTH { get { return (GEst.Common.Fields.IntField)Fields[aMONTH]; } }

		public GEst.Common.Fields.StringField S_ORG_CODE { get { return (GEst.Common.Fields.StringField)Fields[aS_ORG_CODE]; } }

		public GEst.Common.Fields.StringField FILENAME { get { return (GEst.Common.Fields.StringField)Fields[aFILENAME]; } }

		/// <summary>
		/// Q_ZAP is an integer field; no code here computes it from the VmpDirectMos children.
		/// </summary>
		public GEst.Common.Fields.IntField Q_ZAP { get { return (GEst.Common.Fields.IntField)Fields[aQ_ZAP]; } }
		/// <summary>
		/// Unlike the typed fields, this reference reads and writes Fields[...].Value. A null value
		/// casts to null, and a value of another type throws.
		/// </summary>
		public VMP_DIRECT_LIST_FILE VmpDirectListFile
		{
			get
			{
				return (VMP_DIRECT_LIST_FILE)Fields[lVmpDirectListFile].Value;
			}
			set
			{
				Fields[lVmpDirectListFile].Value = value;
			}
		}

		/// <summary>
		/// The child collection of VMP_DIRECT_MO rows; each row points back through its own
		/// VmpDirectList property.
		/// </summary>
		public GEst.Common.Collections.ChildList VmpDirectMos { get { return (GEst.Common.Collections.ChildList)Fields[cVmpDirectMos]; } }

		/// <summary>
		/// With no apartment, the global BaseObject factory is used; otherwise the apartment's own
		/// factory is used. A call with no arguments binds to this overload and creates a new
		/// object.
		/// </summary>
		public static VMP_DIRECT_LIST GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null) {
				return (VMP_DIRECT_LIST)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			}
			else
				return (VMP_DIRECT_LIST)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Loads by primary key. A key of any non-bool type, such as a Guid, binds to this
		/// overload, while a bool argument binds to the isNew overload.
		/// </summary>
		public static VMP_DIRECT_LIST GetInstance(Object primaryKey, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null) {
				return (VMP_DIRECT_LIST)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
				return (VMP_DIRECT_LIST)apartment.GetInstance(_Entity, primaryKey);
		}
	}

	[Serializable]
	// Атрибут указывает что класс может быть сериализован
	public partial class VMP_DIRECT_LIST_FILE : RaldaVia.Entities.FILE
	{
		/// <summary>
		/// имя поля
		/// </summary>
		public
			const String pVmpDirectList = "VmpDirectList";
		/// <summary>
		/// имя поля
		/// </summary>
		public
			static readonly GEst.Expression.StepString sipVmpDirectList = new GEst.Expression.StepString(pVmpDirectList);
		/// <summary>
		/// A human-readable caption for the file entity; no code in this file reads it.
		/// </summary>
		public
			const String ObjectDescription = "Файл с направлениями на ВМП";
		/// <summary>
		/// The type name used by the constructor and both GetInstance overloads of the file entity.
		/// </summary>
		public
			const String
			_Entity = "IES.VMP_DIRECT_LIST_FILE";
		/// <summary>
		/// Это пустой конструктор 
		/// </summary>
		public VMP_DIRECT_LIST_FILE() : base(_Entity)
		{
		}
		/// <summary>
		/// The constructors only forward to RaldaVia.Entities.FILE; they follow the same pattern as
		/// VMP_DIRECT_LIST.
		/// </summary>
		protected VMP_DIRECT_LIST_FILE(String DataName) : base(DataName)
		{
		}
		protected VMP_DIRECT_LIST_FILE(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
		: base(od, apartment, pkValue)
		{
		}
		protected VMP_DIRECT_LIST_FILE(System.Runtime.Serialization.SerializationInfo info,
		System.Runtime.Serialization.StreamingContext context)
		: base(info, context)
		{
		}

		/// <summary>
		/// Returns the file subclass, so an object built through this hook is a
		/// VMP_DIRECT_LIST_FILE and not a plain FILE.
		/// </summary>
		protected
		override GEst.Common.BaseObject
		KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
		{
			return new VMP_DIRECT_LIST_FILE(od, apartment, pkValue);
		}
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new VMP_DIRECT_LIST_FILE(DataName);
		}
		/// <summary>
		/// The back reference from the file to its register; VMP_DIRECT_LIST.VmpDirectListFile
		/// points the other way. The two setters are separate, so setting one does not set the
		/// other here.
		/// </summary>
		public VMP_DIRECT_LIST VmpDirectList
		{
			get
			{
				return (VMP_DIRECT_LIST)Fields[pVmpDirectList].Value;
			}
			set
			{
				Fields[pVmpDirectList].Value = value;
			}
		}

		/// <summary>
		/// Chooses the factory the same way as VMP_DIRECT_LIST.GetInstance: global when apartment
		/// is null, otherwise the apartment's.
		/// </summary>
		public static VMP_DIRECT_LIST_FILE GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null) {
				return (VMP_DIRECT_LIST_FILE)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			}
			else
				return (VMP_DIRECT_LIST_FILE)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Loads a file entity by key; the result is cast, so a key that belongs to another entity
		/// type throws.
		/// </summary>
		public static VMP_DIRECT_LIST_FILE GetInstance(Object primaryKey, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null) {
				return (VMP_DIRECT_LIST_FILE)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
				return (VMP_DIRECT_LIST_FILE)apartment.GetInstance(_Entity, primaryKey);
		}
	}

	[Serializable]
	public partial class VMP_DIRECT_MO : IESDataObject
	{
		/// <summary>
		/// The prefix p marks reference fields read through Value, and c marks the VmpDirects child
		/// list.
		/// </summary>
		public
			const String aVmpDirectMoID = "VmpDirectMoID";
		public
			const String aOBLM = "OBLM";
		public
			const String pS_MO_CODE = "S_MO_CODE";
		public
			const String pVmpDirectList = "VmpDirectList";
		public
			const String cVmpDirects = "VmpDirects";
		/// <summary>
		/// StepString forms of the five field names, shared by all instances.
		/// </summary>
		public
			static readonly GEst.Expression.StepString
			siaVmpDirectMoID = new GEst.Expression.StepString(aVmpDirectMoID),
			siaOBLM = new GEst.Expression.StepString(aOBLM),
			sipS_MO_CODE = new GEst.Expression.StepString(pS_MO_CODE),
			sipVmpDirectList = new GEst.Expression.StepString(pVmpDirectList),
			sicVmpDirects = new GEst.Expression.StepString(cVmpDirects);
		/// <summary>
		/// A human-readable caption for the MO row; no code in this file reads it.
		/// </summary>
		public
			const String ObjectDescription = "Мо направляющее на вмп";
		/// <summary>
		/// The type name passed to the constructor and to both GetInstance overloads.
		/// </summary>
		public
			const String
			_Entity = "IES.VMP_DIRECT_MO";
		public VMP_DIRECT_MO() : base(_Entity)
		{
		}
		protected VMP_DIRECT_MO(String DataName) : base(DataName)
		{
		}
		protected VMP_DIRECT_MO(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
		: base(od, apartment, pkValue)
		{
		}
		protected VMP_DIRECT_MO(System.Runtime.Serialization.SerializationInfo info,
		System.Runtime.Serialization.StreamingContext context)
		: base(info, context)
		{
		}

		protected
		override GEst.Common.BaseObject
		KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
		{
			// Returns a VMP_DIRECT_MO so that objects built through this hook keep their typed
			// accessors.
			return new VMP_DIRECT_MO(od, apartment, pkValue);
		}
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new VMP_DIRECT_MO(DataName);
		}

		/// <summary>
		/// The Guid field named by aVmpDirectMoID.
		/// </summary>
		public GEst.Common.Fields.GuidField VmpDirectMoID { get { return (GEst.Common.Fields.GuidField)Fields[aVmpDirectMoID]; } }

		/// <summary>
		/// A boolean flag field; no code in this file reads or sets it.
		/// </summary>
		public GEst.Common.Fields.BoolField OBLM { get { return (GEst.Common.Fields.BoolField)Fields[aOBLM]; } }
		/// <summary>
		/// A reference to an F003_MO object stored under S_MO_CODE; despite the name, the value is
		/// an object, not a code string.
		/// </summary>
		public F003_MO S_MO_CODE
		{
			get
			{
				return (F003_MO)Fields[pS_MO_CODE].Value;
			}
			set
			{
				Fields[pS_MO_CODE].Value = value;
			}
		}
		/// <summary>
		/// The parent register. A row is tied to a list through this reference and appears among
		/// that list's VmpDirectMos children.
		/// </summary>
		public VMP_DIRECT_LIST VmpDirectList
		{
			get
			{
				return (VMP_DIRECT_LIST)Fields[pVmpDirectList].Value;
			}
			set
			{
				Fields[pVmpDirectList].Value = value;
			}
		}

		/// <summary>
		/// The child collection stored under VmpDirects; this file does not declare its element
		/// type.
		/// </summary>
		public GEst.Common.Collections.ChildList VmpDirects { get { return (GEst.Common.Collections.ChildList)Fields[cVmpDirects]; } }

		/// <summary>
		/// Same factory choice as the other entities; a null apartment means the global BaseObject
		/// factory.
		/// </summary>
		public static VMP_DIRECT_MO GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null) {
				return (VMP_DIRECT_MO)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			}
			else
				return (VMP_DIRECT_MO)apartment.GetInstance(_Entity, isNew);
		}

		public static VMP_DIRECT_MO GetInstance(Object primaryKey, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null) {
				return (VMP_DIRECT_MO)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
				return (VMP_DIRECT_MO)apartment.GetInstance(_Entity, primaryKey);
		}
	}

	[Serializable]
	// Атрибут указывает что класс может быть сериализован
	public partial class ADDED_SCHET : SCHET
	{
		/// <summary>
		/// The only field this class adds to SCHET is the InsuredPolicy reference.
		/// </summary>
		public
			const String pInsuredPolicy = "InsuredPolicy";
		public
			static readonly GEst.Expression.StepString sipInsuredPolicy = new GEst.Expression.StepString(pInsuredPolicy);
		/// <summary>
		/// A human-readable caption for the added account register; no code in this file reads it.
		/// </summary>
		public
			const String ObjectDescription = "Добавленный счет-реестр";
		public
			const String
			_Entity = "IES.ADDED_SCHET";
		/// <summary>
		/// Passes IES.ADDED_SCHET as the data name, so SCHET is set up under the subclass type
		/// name.
		/// </summary>
		public ADDED_SCHET() : base(_Entity)
		{
		}
		protected ADDED_SCHET(String DataName) : base(DataName)
		{
		}
		protected ADDED_SCHET(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
		: base(od, apartment, pkValue)
		{
		}
		protected ADDED_SCHET(System.Runtime.Serialization.SerializationInfo info,
		System.Runtime.Serialization.StreamingContext context)
		: base(info, context)
		{
		}

		/// <summary>
		/// Calls base.Initialize first so these assignments override any defaults that SCHET sets
		/// for the same fields.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			// Fixes the format version string of a new added register to 3.1.3.
			VERSION.Value = "3.1.3";
			// DATA, ReceivedDate and ReceivedTime each make their own GetDateTime call, so they
			// hold whatever each call returns rather than one shared value.
			DATA.Value = LocalConfiguration.GetDateTime();
			ReceivedDate.Value = LocalConfiguration.GetDateTime();
			ReceivedTime.Value = LocalConfiguration.GetDateTime();
			// Status and SchetKind both start at 0.
			Status.Value = 0;
			SchetKind.Value = 0;
		}

		protected
		override GEst.Common.BaseObject
		KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
		{
			// Returns ADDED_SCHET rather than SCHET, so the hook keeps the subclass and its
			// InsuredPolicy accessor.
			return new ADDED_SCHET(od, apartment, pkValue);
		}
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new ADDED_SCHET(DataName);
		}
		/// <summary>
		/// A reference to an INSURED_POLICY object, read and written through Fields[...].Value.
		/// </summary>
		public INSURED_POLICY InsuredPolicy
		{
			get
			{
				return (INSURED_POLICY)Fields[pInsuredPolicy].Value;
			}
			set
			{
				Fields[pInsuredPolicy].Value = value;
			}
		}

		/// <summary>
		/// Same factory choice as the other entities; a null apartment means the global BaseObject
		/// factory.
		/// </summary>
		public static ADDED_SCHET GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null) {
				return (ADDED_SCHET)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			}
			else
				return (ADDED_SCHET)apartment.GetInstance(_Entity, isNew);
		}

		public static ADDED_SCHET GetInstance(Object primaryKey, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null) {
				return (ADDED_SCHET)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
				return (ADDED_SCHET)apartment.GetInstance(_Entity, primaryKey);
		}
	}

	[Serializable]
	public partial class DICTIONARY_BASE : IESDataObject
	{
		/// <summary>
		/// YearBegin and YearEnd are integer fields, while the ch prefix marks MonthBegin and
		/// MonthEnd as choice fields.
		/// </summary>
		public
			const String aDictionaryBaseID = "DictionaryBaseID";
		public
			const String aYearBegin = "YearBegin";
		public
			const String aYearEnd = "YearEnd";
		public
			const String chMonthBegin = "MonthBegin";
		public
			const String chMonthEnd = "MonthEnd";
		/// <summary>
		/// StepString forms of the five field names, shared by all instances.
		/// </summary>
		public
			static readonly GEst.Expression.StepString
			siaDictionaryBaseID = new GEst.Expression.StepString(aDictionaryBaseID),
			siaYearBegin = new GEst.Expression.StepString(aYearBegin),
			siaYearEnd = new GEst.Expression.StepString(aYearEnd),
			sichMonthBegin = new GEst.Expression.StepString(chMonthBegin),
			sichMonthEnd = new GEst.Expression.StepString(chMonthEnd);
		/// <summary>
		/// A human-readable caption for the regional dictionary base; no code in this file reads
		/// it.
		/// </summary>
		public
			const String ObjectDescription = "Основа региональных справочников";
		public
			const String
			_Entity = "IES.DICTIONARY_BASE";
		public DICTIONARY_BASE() : base(_Entity)
		{
		}
		protected DICTIONARY_BASE(String DataName) : base(DataName)
		{
		}
		protected DICTIONARY_BASE(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
		: base(od, apartment, pkValue)
		{
		}
		protected DICTIONARY_BASE(System.Runtime.Serialization.SerializationInfo info,
		System.Runtime.Serialization.StreamingContext context)
		: base(info, context)
		{
		}

		protected
		override GEst.Common.BaseObject
		KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
		{
			// Returns DICTIONARY_BASE so that objects built through this hook keep the range
			// accessors.
			return new DICTIONARY_BASE(od, apartment, pkValue);
		}
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new DICTIONARY_BASE(DataName);
		}

		public GEst.Common.Fields.GuidField DictionaryBaseID { get { return (GEst.Common.Fields.GuidField)Fields[aDictionaryBaseID]; } }

		/// <summary>
		/// The year bounds are plain integers; no code here checks that YearBegin is not after
		/// YearEnd.
		/// </summary>
		public GEst.Common.Fields.IntField YearBegin { get { return (GEst.Common.Fields.IntField)Fields[aYearBegin]; } }

		public GEst.Common.Fields.IntField YearEnd { get { return (GEst.Common.Fields.IntField)Fields[aYearEnd]; } }

		/// <summary>
		/// Month bounds are choice fields whose values match the _MonthBegin and _MonthEnd
		/// constants. For example, March 2020 to November 2021 is YearBegin 2020, MonthBegin _3,
		/// YearEnd 2021 and MonthEnd _11.
		/// </summary>
		public GEst.Common.Fields.ChoiceField MonthBegin { get { return (GEst.Common.Fields.ChoiceField)Fields[chMonthBegin]; } }

		public GEst.Common.Fields.ChoiceField MonthEnd { get { return (GEst.Common.Fields.ChoiceField)Fields[chMonthEnd]; } }

		public static DICTIONARY_BASE GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null) {
				return (DICTIONARY_BASE)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			}
			else
				return (DICTIONARY_BASE)apartment.GetInstance(_Entity, isNew);
		}

		public static DICTIONARY_BASE GetInstance(Object primaryKey, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null) {
				return (DICTIONARY_BASE)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
				return (DICTIONARY_BASE)apartment.GetInstance(_Entity, primaryKey);
		}
	}

	[Serializable]
	public partial class EHR_MET_INTRO : IESDataObject
	{
		/// <summary>
		/// EhrMetIntroID is a Guid field and ID a separate integer field. The p prefix marks PARENT
		/// as a reference.
		/// </summary>
		public
			const String aEhrMetIntroID = "EhrMetIntroID";
		public
			const String aID = "ID";
		public
			const String aNAME_RUS = "NAME_RUS";
		public
			const String aNAME_ENG = "NAME_ENG";
		public
			const String aNSI_CODE_EEC = "NSI_CODE_EEC";
		public
			const String aNSI_ELEMENT_CODE_EEC = "NSI_ELEMENT_CODE_EEC";
		public
			const String pPARENT = "PARENT";
		/// <summary>
		/// StepString forms of the seven field names, shared by all instances.
		/// </summary>
		public
			static readonly GEst.Expression.StepString
			siaEhrMetIntroID = new GEst.Expression.StepString(aEhrMetIntroID),
			siaID = new GEst.Expression.StepString(aID),
			siaNAME_RUS = new GEst.Expression.StepString(aNAME_RUS),
			siaNAME_ENG = new GEst.Expression.StepString(aNAME_ENG),
			siaNSI_CODE_EEC = new GEst.Expression.StepString(aNSI_CODE_EEC),
			siaNSI_ELEMENT_CODE_EEC = new GEst.Expression.StepString(aNSI_ELEMENT_CODE_EEC),
			sipPARENT = new GEst.Expression.StepString(pPARENT);
		/// <summary>
		/// A human-readable caption for the dictionary of drug administration routes; no code in
		/// this file reads it.
		/// </summary>
		public
			const String ObjectDescription = "Пути введения лекарственных препаратов";
		public
			const String
			_Entity = "IES.EHR_MET_INTRO";
		public EHR_MET_INTRO() : base(_Entity)
		{
		}
		protected EHR_MET_INTRO(String DataName) : base(DataName)
		{
		}
		protected EHR_MET_INTRO(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
		: base(od, apartment, pkValue)
		{
		}
		protected EHR_MET_INTRO(System.Runtime.Serialization.SerializationInfo info,
		System.Runtime.Serialization.StreamingContext context)
		: base(info, context)
		{
		}

		protected
		override GEst.Common.BaseObject
		KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
		{
			// Returns EHR_MET_INTRO so that objects built through this hook keep the typed
			// accessors.
			return new EHR_MET_INTRO(od, apartment, pkValue);
		}
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new EHR_MET_INTRO(DataName);
		}

		public GEst.Common.Fields.GuidField EhrMetIntroID { get { return (GEst.Common.Fields.GuidField)Fields[aEhrMetIntroID]; } }

		/// <summary>
		/// The integer ID field is separate from the Guid EhrMetIntroID field.
		/// </summary>
		public GEst.Common.Fields.IntField ID { get { return (GEst.Common.Fields.IntField)Fields[aID]; } }

		public GEst.Common.Fields.StringField NAME_RUS { get { return (GEst.Common.Fields.StringField)Fields[aNAME_RUS]; } }

		public GEst.Common.Fields.StringField NAME_ENG { get { return (GEst.Common.Fields.StringField)Fields[aNAME_ENG]; } }

		/// <summary>
		/// The two NSI code fields are plain strings; nothing here checks their format.
		/// </summary>
		public GEst.Common.Fields.StringField NSI_CODE_EEC { get { return (GEst.Common.Fields.StringField)Fields[aNSI_CODE_EEC]; } }

		public GEst.Common.Fields.StringField NSI_ELEMENT_CODE_EEC { get { return (GEst.Common.Fields.StringField)Fields[aNSI_ELEMENT_CODE_EEC]; } }
		/// <summary>
		/// A reference to another EHR_MET_INTRO, which lets entries form a tree. Following PARENT
		/// repeatedly leads toward an entry whose PARENT is null.
		/// </summary>
		public EHR_MET_INTRO PARENT
		{
			get
			{
				return (EHR_MET_INTRO)Fields[pPARENT].Value;
			}
			set
			{
				Fields[pPARENT].Value = value;
			}
		}

		/// <summary>
		/// Same factory choice as the other entities; a null apartment means the global BaseObject
		/// factory.
		/// </summary>
		public static EHR_MET_INTRO GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null) {
				return (EHR_MET_INTRO)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			}
			else
				return (EHR_MET_INTRO)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Loads a route by primary key; if the factory returns another type, the cast throws.
		/// </summary>
		public static EHR_MET_INTRO GetInstance(Object primaryKey, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null) {
				return (EHR_MET_INTRO)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
				return (EHR_MET_INTRO)apartment.GetInstance(_Entity, primaryKey);
		}
	}
}
