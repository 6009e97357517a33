/*
 * Defines persisted entity classes for dispensary-observation data on top of the GEst BaseObject
 * model. DISP_DIRECT_FILE and DN_LIST_FILE derive from RaldaVia.Entities.FILE, DISP_SCHET derives
 * from OMS_SCHET, and DN_LIST, DN_LIST_PERS and DN_LIST_PERS_DN_FACT derive from IESDataObject.
 * Each class binds to a named entity description through the string it passes to its base
 * constructor. Its typed accessors look up the inherited Fields collection by string constants.
 * Reference accessors read and write a field's Value, while value and child-list accessors return
 * the field object itself, so changes are made through that object. Static GetInstance overloads
 * obtain instances either from BaseObject or from a given Apartment, and the KernelGetObject
 * overrides return new objects of the concrete class rather than of its base.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;
using RaldaVia.Entities;
using System.Security.Cryptography.X509Certificates; 
namespace IXRARIX.Entities
{
	/// <summary>
	/// Файл персональных данных
	/// </summary>
	[Serializable]
	public class DISP_DIRECT_FILE : RaldaVia.Entities.FILE
	{
		/// <summary>
		/// Public constructor binds the object to the entity name "IES.DISP_DIRECT_FILE". The
		/// literal must stay identical to _Entity, because GetInstance looks the type up by _Entity
		/// while this constructor passes its own copy of the string.
		/// </summary>
		public DISP_DIRECT_FILE() : base("IES.DISP_DIRECT_FILE") { }
		/// <summary>
		/// Lets a subclass, or the parameterless KernelGetObject below, supply the data name, so
		/// the same accessors can serve an object bound to another description.
		/// </summary>
		protected DISP_DIRECT_FILE(string DataName) : base(DataName) {}
		/// <summary>
		/// Builds an object for a known description, apartment and primary key value; only the base
		/// uses the arguments, because this class keeps no state of its own.
		/// </summary>
		protected DISP_DIRECT_FILE(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, 
			object pkValue) : base(od, apartment, pkValue) {}
		/// <summary>
		/// Deserialization constructor for the [Serializable] type. It forwards everything to the
		/// base, because this class declares no instance fields that would need restoring.
		/// </summary>
		protected DISP_DIRECT_FILE(SerializationInfo info, System.Runtime.Serialization.StreamingContext context) 
			: base(info, context) {}
		/// <summary>
		/// Override returning a DISP_DIRECT_FILE instead of a plain FILE when an object is built
		/// from a description, apartment and key.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, 
			GEst.Common.Apartment apartment, object pkValue)
		{
			return new DISP_DIRECT_FILE(od, apartment, pkValue);
		}
		/// <summary>
		/// Creates a new object carrying this object's DataName. A subclass that does not override
		/// it gets a DISP_DIRECT_FILE back rather than its own type.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject() { return new DISP_DIRECT_FILE(DataName); }
		/// <summary>
		/// Внутренний номер версии структуры файла
		/// </summary>
		public StringField VERSION { get { return (StringField)Fields[aVERSION]; } }
        /// <summary>
        /// Дата формирования файла
        /// </summary>
		public DateTimeField DATA { get { return (DateTimeField)Fields[aDATA]; } }
        /// <summary>
        /// Имя файла
        /// </summary>
		public StringField FILENAME { get { return (StringField)Fields[aFILENAME]; } }
        /// <summary>
        /// Имя файла уходящие счета
        /// </summary>
		public StringField FILENAME1 { get { return (StringField)Fields[aFILENAME1]; } }
        /// <summary>
        /// Дата получения файла
        /// </summary>
		public DateTimeField ReceivedDate { get { return (DateTimeField)Fields[aReceivedDate]; } }
        /// <summary>
        /// Время получения файла
        /// </summary>
		public DateTimeField ReceivedTime { get { return (DateTimeField)Fields[aReceivedTime]; } }
        /// <summary>
        /// Год
        /// </summary>
		public IntField YEAR { get { return (IntField)Fields[aYEAR]; } }
        /// <summary>
        /// Месяц
        /// </summary>
		public IntField MONTH { get { return (IntField)Fields[aMONTH]; } }
        /// <summary>
        /// Код МО
        /// </summary>
		public IntField CODE_MO { get { return (IntField)Fields[aCODE_MO]; } }
        /// <summary>
        /// Код СМО
        /// </summary>
		public IntField SMO { get { return (IntField)Fields[aSMO]; } }
        /// <summary>
        /// Количество записей
        /// </summary>
		public IntField Q_ZAP { get { return (IntField)Fields[aQ_ZAP]; } }
		/// <summary>
		/// EMP has no description. Like the other IntField accessors, it casts whatever is stored
		/// under aEMP, so a field of another type there throws InvalidCastException when the
		/// property is read.
		/// </summary>
		public IntField EMP { get { return (IntField)Fields[aEMP]; } }
        /// <summary>
        /// Источник поступления файла
        /// </summary>
		public WORKER Worker { get { return (WORKER)Fields[pWorker].Value; } set { Fields[pWorker].Value = value; } }

        /// <summary>
        /// Реквизиты пакетов документов, нарушающих требования к формату и содержанию электронных файлов
        /// </summary>
		public ChildList DispDirects { get { return (ChildList)Fields[cDispDirects]; } }
        /// <summary>
        /// Names used as keys into Fields; each accessor above reads by one of them, so a change
        /// here must match the name in the entity description. In this class, names prefixed a are
        /// value fields, p is the Worker reference and c is the child list.
        /// </summary>
        public const string aVERSION = "VERSION";
        public const string aDATA = "DATA";
        public const string aFILENAME = "FILENAME";
        public const string aFILENAME1 = "FILENAME1";
        public const string aReceivedDate = "ReceivedDate";
        public const string aReceivedTime = "ReceivedTime";
        public const string aYEAR = "YEAR";
        public const string aMONTH = "MONTH";
        public const string aCODE_MO = "CODE_MO";
        public const string aSMO = "SMO";
        public const string aQ_ZAP = "Q_ZAP";
        public const string aEMP = "EMP";
        /// <summary>
        /// Worker is read as Fields[pWorker].Value and cast, so a null Value comes back as null,
        /// while an object of another type throws on the cast.
        /// </summary>
        public const string pWorker = "Worker";
        public const string cDispDirects = "DispDirects";
        /// <summary>
        /// StepString wrappers over the same names, built once at type initialization so callers
        /// can reuse them instead of constructing new ones.
        /// </summary>
        public static readonly GEst.Expression.StepString siaVERSION = new GEst.Expression.StepString(aVERSION);
		public static readonly GEst.Expression.StepString siaDATA = new GEst.Expression.StepString(aDATA);
		public static readonly GEst.Expression.StepString siaFILENAME = new GEst.Expression.StepString(aFILENAME);
		public static readonly GEst.Expression.StepString siaFILENAME1 = new GEst.Expression.StepString(aFILENAME1);
		public static readonly GEst.Expression.StepString siaReceivedDate = new GEst.Expression.StepString(aReceivedDate);
		public static readonly GEst.Expression.StepString siaReceivedTime = new GEst.Expression.StepString(aReceivedTime);
		public static readonly GEst.Expression.StepString siaYEAR = new GEst.Expression.StepString(aYEAR);
		public static readonly GEst.Expression.StepString siaMONTH = new GEst.Expression.StepString(aMONTH);
		public static readonly GEst.Expression.StepString siaCODE_MO = new GEst.Expression.StepString(aCODE_MO);
		public static readonly GEst.Expression.StepString siaSMO = new GEst.Expression.StepString(aSMO);
		public static readonly GEst.Expression.StepString siaQ_ZAP = new GEst.Expression.StepString(aQ_ZAP);
		public static readonly GEst.Expression.StepString siaEMP = new GEst.Expression.StepString(aEMP);
		public static readonly GEst.Expression.StepString sipWorker = new GEst.Expression.StepString(pWorker);
		public static readonly GEst.Expression.StepString sicDispDirects = new GEst.Expression.StepString(cDispDirects);
		/// <summary>
		/// Caption of the entity, the same text as the class summary.
		/// </summary>
		public const string ObjectDescription = "Файл персональных данных";
		/// <summary>
		/// Key both GetInstance overloads pass. With no apartment they call BaseObject.GetInstance,
		/// otherwise apartment.GetInstance, and the result is cast, so an object of another type
		/// under this name throws. A call with no arguments binds to the bool overload with isNew =
		/// true, and so does any bool argument. A key must therefore be a non-bool value:
		/// GetInstance(42) boxes 42 and picks the primaryKey overload.
		/// </summary>
		public const string _Entity = "IES.DISP_DIRECT_FILE";
		// тут могут оказаться описания по умолчанию для не созданных еще объектов
		public static DISP_DIRECT_FILE GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{ return apartment == null? (DISP_DIRECT_FILE)BaseObject.GetInstance(_Entity, isNew) : (DISP_DIRECT_FILE)apartment.GetInstance(_Entity, isNew); }
		// тут гарантируется факт создания данного объекта в базе данных и наличие его описания
		public static DISP_DIRECT_FILE GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{ return apartment == null? (DISP_DIRECT_FILE)BaseObject.GetInstance(_Entity, primaryKey) : (DISP_DIRECT_FILE)apartment.GetInstance(_Entity, primaryKey); }
	}
	/// <summary>
	/// Еженедельные счета по диспансеризации
	/// </summary>
	[Serializable]
	public class DISP_SCHET : OMS_SCHET
	{
		/// <summary>
		/// Binds to "IES.DISP_SCHET". The class adds no fields, so this name, which must match
		/// _Entity, is the only thing that separates it from a plain OMS_SCHET.
		/// </summary>
		public DISP_SCHET() : base("IES.DISP_SCHET") { }
		/// <summary>
		/// Keeps a path open for subclasses that bind to another data name while reusing
		/// OMS_SCHET's members.
		/// </summary>
		protected DISP_SCHET(string DataName) : base(DataName) {}
		protected DISP_SCHET(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, 
			object pkValue) : base(od, apartment, pkValue) {}
		/// <summary>
		/// Deserialization goes straight to OMS_SCHET, since no state is declared here.
		/// </summary>
		protected DISP_SCHET(SerializationInfo info, System.Runtime.Serialization.StreamingContext context) 
			: base(info, context) {}
		/// <summary>
		/// Returns a DISP_SCHET so that an object created from a description, apartment and key
		/// keeps this type rather than OMS_SCHET.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, 
			GEst.Common.Apartment apartment, object pkValue)
		{
			return new DISP_SCHET(od, apartment, pkValue);
		}
		/// <summary>
		/// Produces a new DISP_SCHET with the same DataName; a subclass that does not override this
		/// gets a DISP_SCHET back.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject() { return new DISP_SCHET(DataName); }
		public const string ObjectDescription = "Еженедельные счета по диспансеризации";
		/// <summary>
		/// Used by the GetInstance pair below, which resolve exactly as in DISP_DIRECT_FILE: a null
		/// apartment goes to BaseObject, otherwise to the apartment, and the result is cast to
		/// DISP_SCHET.
		/// </summary>
		public const string _Entity = "IES.DISP_SCHET";
		// тут могут оказаться описания по умолчанию для не созданных еще объектов
		public static DISP_SCHET GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{ return apartment == null? (DISP_SCHET)BaseObject.GetInstance(_Entity, isNew) : (DISP_SCHET)apartment.GetInstance(_Entity, isNew); }
		// тут гарантируется факт создания данного объекта в базе данных и наличие его описания
		public static DISP_SCHET GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{ return apartment == null? (DISP_SCHET)BaseObject.GetInstance(_Entity, primaryKey) : (DISP_SCHET)apartment.GetInstance(_Entity, primaryKey); }
	}
	/// <summary>
	/// Сведения о диспансерном наблюдении
	/// </summary>
	[Serializable]
	public class DN_LIST : IESDataObject
	{
		/// <summary>
		/// Binds to "IES.DN_LIST", the same string as _Entity, which GetInstance uses.
		/// </summary>
		public DN_LIST() : base("IES.DN_LIST") { }
		protected DN_LIST(string DataName) : base(DataName) {}
		protected DN_LIST(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, 
			object pkValue) : base(od, apartment, pkValue) {}
		/// <summary>
		/// Restores through IESDataObject; this class holds nothing outside Fields.
		/// </summary>
		protected DN_LIST(SerializationInfo info, System.Runtime.Serialization.StreamingContext context) 
			: base(info, context) {}
		/// <summary>
		/// Ensures objects created from a description, apartment and key come back as DN_LIST.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, 
			GEst.Common.Apartment apartment, object pkValue)
		{
			return new DN_LIST(od, apartment, pkValue);
		}
		/// <summary>
		/// New DN_LIST with this object's DataName; a subclass that does not override this gets a
		/// DN_LIST back.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject() { return new DN_LIST(DataName); }
		/// <summary>
		/// Идентификатор диспансерного наблюдения в МО
		/// </summary>
		public GuidField DnListID { get { return (GuidField)Fields[aDnListID]; } }
		/// <summary>
		/// EXIST_DN is a plain IntField, unlike EXIST_PERS in DN_LIST_PERS, which is a ChoiceField
		/// with named codes.
		/// </summary>
		public IntField EXIST_DN { get { return (IntField)Fields[aEXIST_DN]; } }
		/// <summary>
		/// Reference to a DN_LIST_FILE kept in the field's Value. The setter stores whatever
		/// DN_LIST_FILE it receives, null included, and the getter's cast throws if another object
		/// type was put there by other means.
		/// </summary>
		public DN_LIST_FILE DnListFile { get { return (DN_LIST_FILE)Fields[pDnListFile].Value; } set { Fields[pDnListFile].Value = value; } }
		/// <summary>
		/// Reference to an F003_MO object, stored and read the same way as DnListFile.
		/// </summary>
		public F003_MO S_MO_CODE { get { return (F003_MO)Fields[pS_MO_CODE].Value; } set { Fields[pS_MO_CODE].Value = value; } }
		/// <summary>
		/// The child list is returned as the field object itself and has no setter, so items are
		/// changed through the returned list.
		/// </summary>
		public ChildList DnListPersDnFacts { get { return (ChildList)Fields[cDnListPersDnFacts]; } }
		/// <summary>
		/// Keys into Fields for DN_LIST; in this class, a names value fields, p names references
		/// and c names the child list.
		/// </summary>
		public const string aDnListID = "DnListID";
		public const string aEXIST_DN = "EXIST_DN";
		public const string pDnListFile = "DnListFile";
		public const string pS_MO_CODE = "S_MO_CODE";
		public const string cDnListPersDnFacts = "DnListPersDnFacts";
		/// <summary>
		/// Cached StepString wrappers for the same names, created once when the type is
		/// initialized.
		/// </summary>
		public static readonly GEst.Expression.StepString siaDnListID = new GEst.Expression.StepString(aDnListID);
		public static readonly GEst.Expression.StepString siaEXIST_DN = new GEst.Expression.StepString(aEXIST_DN);
		public static readonly GEst.Expression.StepString sipDnListFile = new GEst.Expression.StepString(pDnListFile);
		public static readonly GEst.Expression.StepString sipS_MO_CODE = new GEst.Expression.StepString(pS_MO_CODE);
		public static readonly GEst.Expression.StepString sicDnListPersDnFacts = new GEst.Expression.StepString(cDnListPersDnFacts);
		public const string ObjectDescription = "Сведения о диспансерном наблюдении";
		/// <summary>
		/// Passed by both GetInstance overloads below; a call with a bool or with no arguments
		/// selects the isNew overload, and any other argument is taken as a primary key.
		/// </summary>
		public const string _Entity = "IES.DN_LIST";
		// тут могут оказаться описания по умолчанию для не созданных еще объектов
		public static DN_LIST GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{ return apartment == null? (DN_LIST)BaseObject.GetInstance(_Entity, isNew) : (DN_LIST)apartment.GetInstance(_Entity, isNew); }
		// тут гарантируется факт создания данного объекта в базе данных и наличие его описания
		public static DN_LIST GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{ return apartment == null? (DN_LIST)BaseObject.GetInstance(_Entity, primaryKey) : (DN_LIST)apartment.GetInstance(_Entity, primaryKey); }
	}
	/// <summary>
	/// Файл сведений о диспансерном наблюдении
	/// </summary>
	[Serializable]
	public class DN_LIST_FILE : RaldaVia.Entities.FILE
	{
		/// <summary>
		/// Binds to "IES.DN_LIST_FILE", which must equal _Entity for GetInstance to return this
		/// type.
		/// </summary>
		public DN_LIST_FILE() : base("IES.DN_LIST_FILE") { }
		/// <summary>
		/// Allows subclasses, or the parameterless KernelGetObject, to bind under another data
		/// name.
		/// </summary>
		protected DN_LIST_FILE(string DataName) : base(DataName) {}
		protected DN_LIST_FILE(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, 
			object pkValue) : base(od, apartment, pkValue) {}
		/// <summary>
		/// Deserialization relies fully on the FILE base, as no fields are declared here.
		/// </summary>
		protected DN_LIST_FILE(SerializationInfo info, System.Runtime.Serialization.StreamingContext context) 
			: base(info, context) {}
		/// <summary>
		/// Returns a DN_LIST_FILE rather than a plain FILE for objects created from a description,
		/// apartment and key.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, 
			GEst.Common.Apartment apartment, object pkValue)
		{
			return new DN_LIST_FILE(od, apartment, pkValue);
		}
		/// <summary>
		/// New DN_LIST_FILE with the same DataName; a subclass that does not override this gets a
		/// DN_LIST_FILE back.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject() { return new DN_LIST_FILE(DataName); }
		/// <summary>
		/// Внутренний номер версии структуры файла
		/// </summary>
		public StringField VERSION { get { return (StringField)Fields[aVERSION]; } }
        /// <summary>
        /// Дата формирования файла
        /// </summary>
		public DateTimeField DATE { get { return (DateTimeField)Fields[aDATE]; } }
        /// <summary>
        /// Имя файла
        /// </summary>
		public StringField FILENAME { get { return (StringField)Fields[aFILENAME]; } }
        /// <summary>
        /// Отчетный год
        /// </summary>
		public IntField YEAR { get { return (IntField)Fields[aYEAR]; } }
        /// <summary>
        /// Отчетный месяц
        /// </summary>
		public IntField MONTH { get { return (IntField)Fields[aMONTH]; } }
        /// <summary>
        /// Количество записей
        /// </summary>
		public IntField Q_ZAP { get { return (IntField)Fields[aQ_ZAP]; } }
        /// <summary>
        /// Дата получения файла
        /// </summary>
		public DateTimeField ReceivedDate { get { return (DateTimeField)Fields[aReceivedDate]; } }
        /// <summary>
        /// Время получения файла
        /// </summary>
		public DateTimeField ReceivedTime { get { return (DateTimeField)Fields[aReceivedTime]; } }
        /// <summary>
        /// Код-идентификатор организации-получателя
        /// </summary>
		public StringField S_ORG_CODE { get { return (StringField)Fields[aS_ORG_CODE]; } }
        /// <summary>
        /// Источник поступления файла
        /// </summary>
		public WORKER Worker { get { return (WORKER)Fields[pWorker].Value; } set { Fields[pWorker].Value = value; } }

        /// <summary>
        /// Записи о контролируемом
        /// </summary>
		public ChildList DnLists { get { return (ChildList)Fields[cDnLists]; } }
        /// <summary>
        /// Keys into Fields for this file type. Shared code handling both file classes cannot use
        /// one constant for the formation date, because this class keys it as "DATE" while
        /// DISP_DIRECT_FILE uses "DATA".
        /// </summary>
        public const string aVERSION = "VERSION";
        public const string aDATE = "DATE";
        public const string aFILENAME = "FILENAME";
        public const string aYEAR = "YEAR";
        public const string aMONTH = "MONTH";
        public const string aQ_ZAP = "Q_ZAP";
        public const string aReceivedDate = "ReceivedDate";
        public const string aReceivedTime = "ReceivedTime";
        /// <summary>
        /// S_ORG_CODE is a StringField, while the organisation codes CODE_MO and SMO in
        /// DISP_DIRECT_FILE are IntFields.
        /// </summary>
        public const string aS_ORG_CODE = "S_ORG_CODE";
        /// <summary>
        /// Same key and cast as Worker in DISP_DIRECT_FILE: a null Value reads as null, and a wrong
        /// type throws.
        /// </summary>
        public const string pWorker = "Worker";
        /// <summary>
        /// Name of the child list returned by DnLists; the list is used through the returned
        /// object, since the property has no setter.
        /// </summary>
        public const string cDnLists = "DnLists";
        /// <summary>
        /// StepString wrappers for the names above, created once and shared by all callers.
        /// </summary>
        public static readonly GEst.Expression.StepString siaVERSION = new GEst.Expression.StepString(aVERSION);
		public static readonly GEst.Expression.StepString siaDATE = new GEst.Expression.StepString(aDATE);
		public static readonly GEst.Expression.StepString siaFILENAME = new GEst.Expression.StepString(aFILENAME);
		public static readonly GEst.Expression.StepString siaYEAR = new GEst.Expression.StepString(aYEAR);
		public static readonly GEst.Expression.StepString siaMONTH = new GEst.Expression.StepString(aMONTH);
		public static readonly GEst.Expression.StepString siaQ_ZAP = new GEst.Expression.StepString(aQ_ZAP);
		public static readonly GEst.Expression.StepString siaReceivedDate = new GEst.Expression.StepString(aReceivedDate);
		public static readonly GEst.Expression.StepString siaReceivedTime = new GEst.Expression.StepString(aReceivedTime);
		public static readonly GEst.Expression.StepString siaS_ORG_CODE = new GEst.Expression.StepString(aS_ORG_CODE);
		public static readonly GEst.Expression.StepString sipWorker = new GEst.Expression.StepString(pWorker);
		public static readonly GEst.Expression.StepString sicDnLists = new GEst.Expression.StepString(cDnLists);
		public const string ObjectDescription = "Файл сведений о диспансерном наблюдении";
		/// <summary>
		/// Key for both GetInstance overloads; results from BaseObject or from an apartment are
		/// cast to DN_LIST_FILE.
		/// </summary>
		public const string _Entity = "IES.DN_LIST_FILE";
		// тут могут оказаться описания по умолчанию для не созданных еще объектов
		public static DN_LIST_FILE GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{ return apartment == null? (DN_LIST_FILE)BaseObject.GetInstance(_Entity, isNew) : (DN_LIST_FILE)apartment.GetInstance(_Entity, isNew); }
		// тут гарантируется факт создания данного объекта в базе данных и наличие его описания
		public static DN_LIST_FILE GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{ return apartment == null? (DN_LIST_FILE)BaseObject.GetInstance(_Entity, primaryKey) : (DN_LIST_FILE)apartment.GetInstance(_Entity, primaryKey); }
	}
	/// <summary>
	/// Записи о застрахованном
	/// </summary>
	[Serializable]
	public class DN_LIST_PERS : IESDataObject
	{
		/// <summary>
		/// Binds to "IES.DN_LIST_PERS", kept equal to _Entity.
		/// </summary>
		public DN_LIST_PERS() : base("IES.DN_LIST_PERS") { }
		/// <summary>
		/// Lets subclasses supply their own data name.
		/// </summary>
		protected DN_LIST_PERS(string DataName) : base(DataName) {}
		protected DN_LIST_PERS(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, 
			object pkValue) : base(od, apartment, pkValue) {}
		/// <summary>
		/// Deserialization is left entirely to IESDataObject.
		/// </summary>
		protected DN_LIST_PERS(SerializationInfo info, System.Runtime.Serialization.StreamingContext context) 
			: base(info, context) {}
		/// <summary>
		/// Makes objects created from a description, apartment and key come back as DN_LIST_PERS.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, 
			GEst.Common.Apartment apartment, object pkValue)
		{
			return new DN_LIST_PERS(od, apartment, pkValue);
		}
		/// <summary>
		/// New DN_LIST_PERS with this object's DataName; a subclass that does not override this
		/// gets a DN_LIST_PERS back.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject() { return new DN_LIST_PERS(DataName); }
		/// <summary>
		/// Идентификатор записи о контролируемом
		/// </summary>
		public GuidField DnListPersID { get { return (GuidField)Fields[aDnListPersID]; } }
        /// <summary>
        /// Номер записи о контролируемом
        /// </summary>
		public IntField N_PERS { get { return (IntField)Fields[aN_PERS]; } }
        /// <summary>
        /// Номер записи о законченном случае в реестре
        /// </summary>
		public StringField ID_PAC { get { return (StringField)Fields[aID_PAC]; } }
        /// <summary>
        /// Фамилия застрахованного
        /// </summary>
		public StringField FAM { get { return (StringField)Fields[aFAM]; } }
        /// <summary>
        /// Имя застрахованного
        /// </summary>
		public StringField IM { get { return (StringField)Fields[aIM]; } }
        /// <summary>
        /// Отчество застрахованного
        /// </summary>
		public StringField OT { get { return (StringField)Fields[aOT]; } }
        /// <summary>
        /// Дата рождения застрахованного
        /// </summary>
		public DateTimeField DR { get { return (DateTimeField)Fields[aDR]; } }
        /// <summary>
        /// Серия документа (полиса), подтверждающего факт страхования по ОМС
        /// </summary>
		public StringField SPOLIS { get { return (StringField)Fields[aSPOLIS]; } }
        /// <summary>
        /// Номер документа (полиса), подтверждающего факт страхования по ОМС
        /// </summary>
		public StringField NPOLIS { get { return (StringField)Fields[aNPOLIS]; } }
        /// <summary>
        /// Код медицинской организации, проводившей диспансеризацию
        /// </summary>
		public StringField PR_MO_CODE { get { return (StringField)Fields[aPR_MO_CODE]; } }
        /// <summary>
        /// Пол
        /// </summary>
		public ChoiceField W { get { return (ChoiceField)Fields[chW]; } }
        /// <summary>
        /// Тип документа, подтверждающего факт страхования по ОМС
        /// </summary>
		public ChoiceField VPOLIS { get { return (ChoiceField)Fields[chVPOLIS]; } }
        /// <summary>
        /// Признак проведения диспансерного наблюдения
        /// </summary>
		public ChoiceField EXIST_PERS { get { return (ChoiceField)Fields[chEXIST_PERS]; } }

        /// <summary>
        /// Записи о фактах дипансерного наблюдения
        /// </summary>
		public ChildList DnListPersDnFacts { get { return (ChildList)Fields[cDnListPersDnFacts]; } }
        /// <summary>
        /// Keys into Fields. Names prefixed a back the value fields, ch backs the three
        /// ChoiceFields and c backs the child list; the names must match the entity description.
        /// </summary>
        public const string aDnListPersID = "DnListPersID";
        public const string aN_PERS = "N_PERS";
        public const string aID_PAC = "ID_PAC";
        public const string aFAM = "FAM";
        public const string aIM = "IM";
        public const string aOT = "OT";
        public const string aDR = "DR";
        public const string aSPOLIS = "SPOLIS";
        public const string aNPOLIS = "NPOLIS";
        public const string aPR_MO_CODE = "PR_MO_CODE";
        /// <summary>
        /// W, VPOLIS and EXIST_PERS are read as ChoiceField, so the fields stored under these names
        /// must be choice fields or the accessor cast throws.
        /// </summary>
        public const string chW = "W";
        public const string chVPOLIS = "VPOLIS";
        public const string chEXIST_PERS = "EXIST_PERS";
        public const string cDnListPersDnFacts = "DnListPersDnFacts";
        /// <summary>
        /// StepString wrappers for every key above, built once per type.
        /// </summary>
        public static readonly GEst.Expression.StepString siaDnListPersID = new GEst.Expression.StepString(aDnListPersID);
		public static readonly GEst.Expression.StepString siaN_PERS = new GEst.Expression.StepString(aN_PERS);
		public static readonly GEst.Expression.StepString siaID_PAC = new GEst.Expression.StepString(aID_PAC);
		public static readonly GEst.Expression.StepString siaFAM = new GEst.Expression.StepString(aFAM);
		public static readonly GEst.Expression.StepString siaIM = new GEst.Expression.StepString(aIM);
		public static readonly GEst.Expression.StepString siaOT = new GEst.Expression.StepString(aOT);
		public static readonly GEst.Expression.StepString siaDR = new GEst.Expression.StepString(aDR);
		public static readonly GEst.Expression.StepString siaSPOLIS = new GEst.Expression.StepString(aSPOLIS);
		public static readonly GEst.Expression.StepString siaNPOLIS = new GEst.Expression.StepString(aNPOLIS);
		public static readonly GEst.Expression.StepString siaPR_MO_CODE = new GEst.Expression.StepString(aPR_MO_CODE);
		public static readonly GEst.Expression.StepString sichW = new GEst.Expression.StepString(chW);
		public static readonly GEst.Expression.StepString sichVPOLIS = new GEst.Expression.StepString(chVPOLIS);
		public static readonly GEst.Expression.StepString sichEXIST_PERS = new GEst.Expression.StepString(chEXIST_PERS);
		public static readonly GEst.Expression.StepString sicDnListPersDnFacts = new GEst.Expression.StepString(cDnListPersDnFacts);
		/// <summary>
		/// Integer codes for the EXIST_PERS choice, each constant named after its own value: 1 and
		/// 2.
		/// </summary>
		public static class _EXIST_PERS
		{
			public const int _1 = 1;
			public const int _2 = 2;
		}
		/// <summary>
		/// Codes for the VPOLIS choice, 1 through 4, named by value.
		/// </summary>
		public static class _VPOLIS
		{
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
			public const int _4 = 4;
		}
		/// <summary>
		/// Codes for the W choice, 1 and 2, named by value.
		/// </summary>
		public static class _W
		{
			public const int _1 = 1;
			public const int _2 = 2;
		}
		public const string ObjectDescription = "Записи о застрахованном";
		/// <summary>
		/// Used by both GetInstance overloads; passing a bool selects isNew, and any other single
		/// argument is treated as a primary key.
		/// </summary>
		public const string _Entity = "IES.DN_LIST_PERS";
		// тут могут оказаться описания по умолчанию для не созданных еще объектов
		public static DN_LIST_PERS GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{ return apartment == null? (DN_LIST_PERS)BaseObject.GetInstance(_Entity, isNew) : (DN_LIST_PERS)apartment.GetInstance(_Entity, isNew); }
		// тут гарантируется факт создания данного объекта в базе данных и наличие его описания
		public static DN_LIST_PERS GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{ return apartment == null? (DN_LIST_PERS)BaseObject.GetInstance(_Entity, primaryKey) : (DN_LIST_PERS)apartment.GetInstance(_Entity, primaryKey); }
	}
	/// <summary>
	/// Записи о фактах диспансерного наблюдения 
	/// </summary>
	[Serializable]
	public class DN_LIST_PERS_DN_FACT : IESDataObject
	{
		/// <summary>
		/// Binds to "IES.DN_LIST_PERS_DN_FACT", the same string as _Entity.
		/// </summary>
		public DN_LIST_PERS_DN_FACT() : base("IES.DN_LIST_PERS_DN_FACT") { }
		/// <summary>
		/// Allows binding under another data name from a subclass or from KernelGetObject().
		/// </summary>
		protected DN_LIST_PERS_DN_FACT(string DataName) : base(DataName) {}
		protected DN_LIST_PERS_DN_FACT(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, 
			object pkValue) : base(od, apartment, pkValue) {}
		/// <summary>
		/// Deserialization passes straight through to IESDataObject.
		/// </summary>
		protected DN_LIST_PERS_DN_FACT(SerializationInfo info, System.Runtime.Serialization.StreamingContext context) 
			: base(info, context) {}
		/// <summary>
		/// Returns this concrete type for objects created from a description, apartment and key.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, 
			GEst.Common.Apartment apartment, object pkValue)
		{
			return new DN_LIST_PERS_DN_FACT(od, apartment, pkValue);
		}
		/// <summary>
		/// New DN_LIST_PERS_DN_FACT with this object's DataName; a subclass that does not override
		/// this gets a DN_LIST_PERS_DN_FACT back.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject() { return new DN_LIST_PERS_DN_FACT(DataName); }
		/// <summary>
		/// Идентификатор факта диспансерного наблюдения 
		/// </summary>
		public GuidField DnListPersDnFactID { get { return (GuidField)Fields[aDnListPersDnFactID]; } }
        /// <summary>
        /// Дата диагностического факта диспансерного наблюдения
        /// </summary>
		public DateTimeField FACT_DATE { get { return (DateTimeField)Fields[aFACT_DATE]; } }
        /// <summary>
        /// Диагноз
        /// </summary>
		public StringField DS { get { return (StringField)Fields[aDS]; } }
        /// <summary>
        /// СНИЛС врача
        /// </summary>
		public StringField SNILS_VR { get { return (StringField)Fields[aSNILS_VR]; } }
        /// <summary>
        /// Вид факта диспансерного наблюдения
        /// </summary>
		public ChoiceField FACT_TYPE { get { return (ChoiceField)Fields[chFACT_TYPE]; } }
        /// <summary>
        /// Результат диагностического факта диспансерного наблюдения
        /// </summary>
		public ChoiceField RESULT_OUT { get { return (ChoiceField)Fields[chRESULT_OUT]; } }
        /// <summary>
        /// Запись о застрахованном
        /// </summary>
		public DN_LIST_PERS DnListPers { get { return (DN_LIST_PERS)Fields[pDnListPers].Value; } set { Fields[pDnListPers].Value = value; } }
		/// <summary>
		/// DnFactStaging points to another DN_LIST_PERS_DN_FACT of the same class. Nothing here
		/// stops it from pointing back at this object, so code that follows the chain has to guard
		/// against loops.
		/// </summary>
		public DN_LIST_PERS_DN_FACT DnFactStaging { get { return (DN_LIST_PERS_DN_FACT)Fields[pDnFactStaging].Value; } set { Fields[pDnFactStaging].Value = value; } }
		/// <summary>
		/// Reference to a DN_LIST, kept alongside DnListPers as a separate field.
		/// </summary>
		public DN_LIST DnList { get { return (DN_LIST)Fields[pDnList].Value; } set { Fields[pDnList].Value = value; } }
		/// <summary>
		/// A second self-typed reference, keyed by lDnFactCut. It is read and written through Value
		/// like the p references.
		/// </summary>
		public DN_LIST_PERS_DN_FACT DnFactCut { get { return (DN_LIST_PERS_DN_FACT)Fields[lDnFactCut].Value; } set { Fields[lDnFactCut].Value = value; } }
		/// <summary>
		/// Keys into Fields for this record type: a for values, ch for choices, p for references
		/// and l for the DnFactCut reference.
		/// </summary>
		public const string aDnListPersDnFactID = "DnListPersDnFactID";
		public const string aFACT_DATE = "FACT_DATE";
		public const string aDS = "DS";
		public const string aSNILS_VR = "SNILS_VR";
		/// <summary>
		/// FACT_TYPE and RESULT_OUT are read as ChoiceField, so the fields under these names must
		/// be choice fields.
		/// </summary>
		public const string chFACT_TYPE = "FACT_TYPE";
		public const string chRESULT_OUT = "RESULT_OUT";
		public const string pDnListPers = "DnListPers";
		public const string pDnFactStaging = "DnFactStaging";
		public const string pDnList = "DnList";
		public const string lDnFactCut = "DnFactCut";
		/// <summary>
		/// StepString wrappers for every key above, including silDnFactCut for the l-prefixed name.
		/// </summary>
		public static readonly GEst.Expression.StepString siaDnListPersDnFactID = new GEst.Expression.StepString(aDnListPersDnFactID);
		public static readonly GEst.Expression.StepString siaFACT_DATE = new GEst.Expression.StepString(aFACT_DATE);
		public static readonly GEst.Expression.StepString siaDS = new GEst.Expression.StepString(aDS);
		public static readonly GEst.Expression.StepString siaSNILS_VR = new GEst.Expression.StepString(aSNILS_VR);
		public static readonly GEst.Expression.StepString sichFACT_TYPE = new GEst.Expression.StepString(chFACT_TYPE);
		public static readonly GEst.Expression.StepString sichRESULT_OUT = new GEst.Expression.StepString(chRESULT_OUT);
		public static readonly GEst.Expression.StepString sipDnListPers = new GEst.Expression.StepString(pDnListPers);
		public static readonly GEst.Expression.StepString sipDnFactStaging = new GEst.Expression.StepString(pDnFactStaging);
		public static readonly GEst.Expression.StepString sipDnList = new GEst.Expression.StepString(pDnList);
		public static readonly GEst.Expression.StepString silDnFactCut = new GEst.Expression.StepString(lDnFactCut);
		/// <summary>
		/// Codes for the FACT_TYPE choice, 1 to 3, named by value.
		/// </summary>
		public static class _FACT_TYPE
		{
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
		}
		/// <summary>
		/// Codes for the RESULT_OUT choice, 1 to 4, named by value.
		/// </summary>
		public static class _RESULT_OUT
		{
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
			public const int _4 = 4;
		}
		public const string ObjectDescription = "Записи о фактах диспансерного наблюдения";
		/// <summary>
		/// Key for both GetInstance overloads; the cast to DN_LIST_PERS_DN_FACT throws if another
		/// type is registered under this name.
		/// </summary>
		public const string _Entity = "IES.DN_LIST_PERS_DN_FACT";
		// тут могут оказаться описания по умолчанию для не созданных еще объектов
		public static DN_LIST_PERS_DN_FACT GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{ return apartment == null? (DN_LIST_PERS_DN_FACT)BaseObject.GetInstance(_Entity, isNew) : (DN_LIST_PERS_DN_FACT)apartment.GetInstance(_Entity, isNew); }
		// тут гарантируется факт создания данного объекта в базе данных и наличие его описания
		public static DN_LIST_PERS_DN_FACT GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{ return apartment == null? (DN_LIST_PERS_DN_FACT)BaseObject.GetInstance(_Entity, primaryKey) : (DN_LIST_PERS_DN_FACT)apartment.GetInstance(_Entity, primaryKey); }
	}
}
