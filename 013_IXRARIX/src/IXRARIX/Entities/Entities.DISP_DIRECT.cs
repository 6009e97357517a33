namespace IXRARIX.Entities
{
	using System;
	using GEst.Common;
	using GEst.Common.Fields;
	using GEst.Common.Collections;
	using GEst.Description;
	using GEst.Expression;
	using RaldaVia;
	
	/// <summary>
	/// ItemObject DISP_DIRECT  :  Персональные данные (диспансерное наблюдение)
	/// </summary>
	[System.Serializable()]
	public class DISP_DIRECT : IESDataObject
	{
		#region Элементы объекта DISP_DIRECT
		/// <summary>
		/// Name constants must match the object description, because every typed property resolves
		/// its field through these strings.
		/// </summary>
		public const string aDispDirectID = "DispDirectID"; //Идентификатор
		public const string aID_PAC = "ID_PAC"; //Код записи
		public const string aFAM = "FAM"; //Фамилия
		public const string aIM = "IM"; //Имя
		public const string aOT = "OT"; //Отчество
		public const string aDR = "DR"; //Дата рождения
		public const string aSPOLIS = "SPOLIS"; //Серия полиса ОМС
		public const string aNPOLIS = "NPOLIS"; //Номер полиса ОМС
		public const string aDOST = "DOST"; //Место жительства: улица, дом, квартира
		public const string aDOST_P = "DOST_P"; //Временная регистрация
		public const string aFAM_P = "FAM_P"; //Фамилия представителя
		public const string aIM_P = "IM_P"; //Имя представителя
		public const string aOT_P = "OT_P"; //Отчество представителя
		public const string aDR_P = "DR_P"; //Дата рождения представителя
		public const string aDOCSER = "DOCSER"; //Серия документа, удостоверяющего личность
		public const string aDOCNUM = "DOCNUM"; //Номер документа, удостоверяющего личность
		public const string aSNILS = "SNILS"; //Страховой номер индивидуального лицевого счета
		public const string aOKATOG = "OKATOG"; //Код места жительства по ОКАТО
		public const string aOKATOP = "OKATOP"; //Код субъекта Российской Федерации по ОКАТО
		public const string aCOMENTP = "COMENTP"; //Страна проживания
		public const string aTEL = "TEL"; //Контактный телефон
		public const string aMR = "MR"; //Место рождения
		public const string aYEAR = "YEAR"; //Год отчетного периода
		public const string aQuarter = "Quarter"; //Квартал мониторинга
		public const string chVPOLIS = "VPOLIS"; //Тип полиса
		/// <summary>
		/// The p-prefixed names are reference fields exposed as typed entities; the a-prefixed
		/// names are scalar fields exposed as field objects.
		/// </summary>
		public const string pDispDirectFile = "DispDirectFile"; //Файл
		public const string pW = "W"; //Пол застрахованного лица
		public const string pW_P = "W_P"; //Пол представителя
		public const string pDOCTYPE = "DOCTYPE"; //Тип документа, удостоверяющего личность
		public const string pInsured = "Insured"; //Застрахованное лицо
		/// <summary>
		/// Name of the child collection of observation facts, exposed as DispDirectDnFacts.
		/// </summary>
		public const string cDispDirectDnFacts = "DispDirectDnFacts"; //Записи о факте диспансерного наблюдения
		public const string ObjectDescription = "Персональные данные (диспансерное наблюдение)"; //Описание объекта
		/// <summary>
		/// The type string used by both factories; it must equal the parameterless constructor's
		/// name.
		/// </summary>
		public const string _Entity = "IXRARIX.DISP_DIRECT"; //Тип объекта
		#endregion Элементы объекта DISP_DIRECT

		#region Constructors

		/// <summary>
		/// Инициализация нового экземпляра класса DISP_DIRECT
		/// </summary>
		public DISP_DIRECT()
			: base("IXRARIX.DISP_DIRECT")
		{
		}

		/// <summary>
		/// Инициализация нового экземпляра класса DISP_DIRECT
		/// </summary>
		protected DISP_DIRECT(string DataName)
			: base(DataName)
		{
		}

		/// <summary>
		/// Конструктор объекта. Должен использоваться для создания объекта
		/// при извлечении его из хранилища
		/// </summary>
		/// <param name=" od ">Описатель объекта</param>
		/// <param name="apartment">Подразделение, из файлового кэша<br />
		/// которого создается данный объект</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected DISP_DIRECT(IObjectDescription od, Apartment apartment, object pkValue)
			: 
				base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Deserialization constructor required by the Serializable attribute.
		/// </summary>
		protected DISP_DIRECT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) 
		{
		}
		/// <summary>
		/// Создание нового экземпляра объекта класса 
		///                 DISP_DIRECT
		/// </summary>
		/// <param name="od">Описатель объекта</param>
		/// <param name="apartment">Подразделение</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{ 
			// This makes the kernel build a DISP_DIRECT when loading by key, which the factory
			// casts need.
			return new DISP_DIRECT(od, apartment, pkValue);
		}
		/// <summary>
		/// Создание нового экземпляра объекта класса 
		///                 DISP_DIRECT
		/// </summary>
		protected override BaseObject KernelGetObject()
		{ 
			// Keeps DataName so derived entities keep their own type name.
			return new DISP_DIRECT(DataName);
		}
		#endregion Constructors

		#region Simple fields
		/// <summary>
		/// Поле DispDirectID (Идентификатор).
		/// </summary>
		public GuidField DispDirectID 
		{
			get {return (GuidField)Fields[aDispDirectID];}
		}
		/// <summary>
		/// Поле ID_PAC (Код записи).
		/// </summary>
		public StringField ID_PAC 
		{
			get {return (StringField)Fields[aID_PAC];}
		}
		/// <summary>
		/// Поле FAM (Фамилия).
		/// </summary>
		public StringField FAM 
		{
			get {return (StringField)Fields[aFAM];}
		}
		/// <summary>
		/// Поле IM (Имя).
		/// </summary>
		public StringField IM 
		{
			get {return (StringField)Fields[aIM];}
		}
		/// <summary>
		/// Поле OT (Отчество).
		/// </summary>
		public StringField OT 
		{
			get {return (StringField)Fields[aOT];}
		}
		/// <summary>
		/// Поле DR (Дата рождения).
		/// </summary>
		public DateTimeField DR 
		{
			get {return (DateTimeField)Fields[aDR];}
		}
		/// <summary>
		/// Поле SPOLIS (Серия полиса ОМС).
		/// </summary>
		public StringField SPOLIS 
		{
			get {return (StringField)Fields[aSPOLIS];}
		}
		/// <summary>
		/// Поле NPOLIS (Номер полиса ОМС).
		/// </summary>
		public StringField NPOLIS 
		{
			get {return (StringField)Fields[aNPOLIS];}
		}
		/// <summary>
		/// Поле DOST (Место жительства: улица, дом, квартира).
		/// </summary>
		public StringField DOST 
		{
			get {return (StringField)Fields[aDOST];}
		}
		/// <summary>
		/// Поле DOST_P (Временная регистрация).
		/// </summary>
		public StringField DOST_P 
		{
			get {return (StringField)Fields[aDOST_P];}
		}
		/// <summary>
		/// Поле FAM_P (Фамилия представителя).
		/// </summary>
		public StringField FAM_P 
		{
			get {return (StringField)Fields[aFAM_P];}
		}
		/// <summary>
		/// Поле IM_P (Имя представителя).
		/// </summary>
		public StringField IM_P 
		{
			get {return (StringField)Fields[aIM_P];}
		}
		/// <summary>
		/// Поле OT_P (Отчество представителя).
		/// </summary>
		public StringField OT_P 
		{
			get {return (StringField)Fields[aOT_P];}
		}
		/// <summary>
		/// Поле DR_P (Дата рождения представителя).
		/// </summary>
		public DateTimeField DR_P 
		{
			get {return (DateTimeField)Fields[aDR_P];}
		}
		/// <summary>
		/// Поле DOCSER (Серия документа, удостоверяющего личность).
		/// </summary>
		public StringField DOCSER 
		{
			get {return (StringField)Fields[aDOCSER];}
		}
		/// <summary>
		/// Поле DOCNUM (Номер документа, удостоверяющего личность).
		/// </summary>
		public StringField DOCNUM 
		{
			get {return (StringField)Fields[aDOCNUM];}
		}
		/// <summary>
		/// Поле SNILS (Страховой номер индивидуального лицевого счета).
		/// </summary>
		public StringField SNILS 
		{
			get {return (StringField)Fields[aSNILS];}
		}
		/// <summary>
		/// Поле OKATOG (Код места жительства по ОКАТО).
		/// </summary>
		public StringField OKATOG 
		{
			get {return (StringField)Fields[aOKATOG];}
		}
		/// <summary>
		/// Поле OKATOP (Код субъекта Российской Федерации по ОКАТО).
		/// </summary>
		public StringField OKATOP 
		{
			get {return (StringField)Fields[aOKATOP];}
		}
		/// <summary>
		/// Поле COMENTP (Страна проживания).
		/// </summary>
		public StringField COMENTP 
		{
			get {return (StringField)Fields[aCOMENTP];}
		}
		/// <summary>
		/// Поле TEL (Контактный телефон).
		/// </summary>
		public StringField TEL 
		{
			get {return (StringField)Fields[aTEL];}
		}
		/// <summary>
		/// Поле MR (Место рождения).
		/// </summary>
		public StringField MR 
		{
			get {return (StringField)Fields[aMR];}
		}
		/// <summary>
		/// Поле YEAR (Год отчетного периода).
		/// </summary>
		public IntField YEAR 
		{
			// Plain integer field with no range check here, so any year value is accepted.
			get {return (IntField)Fields[aYEAR];}
		}
		/// <summary>
		/// Поле Quarter (Квартал мониторинга).
		/// </summary>
		public IntField Quarter 
		{
			// Plain integer with no range check in this class.
			get {return (IntField)Fields[aQuarter];}
		}
		/// <summary>
		/// Поле VPOLIS (Тип полиса).
		/// </summary>
		public ChoiceField VPOLIS 
		{
			// Values stored here are expected to be codes from _VPOLIS.
			get {return (ChoiceField)Fields[chVPOLIS];}
		}
		#endregion Simple fields

		#region Complex fields
		/// <summary>
		/// Поле DispDirectFile (Файл).
		/// </summary>
		public DISP_DIRECT_FILE DispDirectFile 
		{
			get {return (DISP_DIRECT_FILE)Fields[pDispDirectFile].Value;}
			set {Fields[pDispDirectFile].Value = value;}
		}
		/// <summary>
		/// Поле W (Пол застрахованного лица).
		/// </summary>
		public V005_SEX W 
		{
			// Uses the literal "W" rather than pW. Both currently give the same name, but renaming
			// pW would not update this line.
			get {return (V005_SEX)Fields["W"].Value;}
			set {Fields["W"].Value = value;}
		}
		/// <summary>
		/// Поле W_P (Пол представителя).
		/// </summary>
		public V005_SEX W_P 
		{
			// Same field type as W but a separate field, so the insured person's sex and the
			// representative's sex are stored independently.
			get {return (V005_SEX)Fields[pW_P].Value;}
			set {Fields[pW_P].Value = value;}
		}
		/// <summary>
		/// Поле DOCTYPE (Тип документа, удостоверяющего личность).
		/// </summary>
		public F011_DOCUMENT_TYPE DOCTYPE 
		{
			get {return (F011_DOCUMENT_TYPE)Fields[pDOCTYPE].Value;}
			set {Fields[pDOCTYPE].Value = value;}
		}
		/// <summary>
		/// Поле Insured (Застрахованное лицо).
		/// </summary>
		public INSURED Insured 
		{
			// Returns null when no insured person is linked; otherwise the cast requires an
			// INSURED.
			get {return (INSURED)Fields[pInsured].Value;}
			set {Fields[pInsured].Value = value;}
		}
		#endregion Complex fields

		#region Collections
		/// <summary>
		/// Child list for DispDirectDnFact
		/// </summary>
		public ChildList DispDirectDnFacts
		{
			// The cast assumes this field is defined as a child list in the description. Items are
			// the DISP_DIRECT_DN_FACT records that point back here through DispDirect.
			get { return (ChildList)(Fields[cDispDirectDnFacts]); }
		}
		#endregion Collections

		#region Methods
		/// <summary>
		/// Создание нового экземпляра объекта DISP_DIRECT
		/// </summary>
		/// <param name="isNew">Признак создания временного объекта.<br />
		/// Если данный параметр равен false, то объект будет создан во временном хранилище</param>
		/// <param name="apartment">Подразделение, в кэше которого создается объект</param>
		/// <returns>Новый экземпляр объекта DISP_DIRECT</returns>
		static public DISP_DIRECT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment uses the shared factory; otherwise the object is created in that
			// apartment's cache. A no-argument call resolves here.
			if (apartment == null)
				return (DISP_DIRECT)GetInstance(_Entity, isNew);
			else
				return (DISP_DIRECT)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Извлечение из файлового кэша ранее созданного экземпляра объекта DISP_DIRECT
		/// </summary>
		/// <param name="primaryKey">Значение первичного ключа</param>
		/// <param name="apartment">Подразделение, в кэше которого создается (отыскивается) объект</param>
		/// <returns>Экземпляр объекта DISP_DIRECT</returns>
		static public DISP_DIRECT GetInstance(object primaryKey, Apartment apartment = null)
		{
			// A bool argument selects the isNew overload, so a key must not be a bool.
			if (apartment == null)
				return (DISP_DIRECT)GetInstance(_Entity, primaryKey);
			else
				return (DISP_DIRECT)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion Methods

		#region Implementation of static data access interface
		/// <summary>
		/// Must stay in step with the name constants above; sipW matches the literal used by the W
		/// property.
		/// </summary>
		public static readonly StepString siaDispDirectID = new StepString("DispDirectID");	// Идентификатор
		public static readonly StepString siaID_PAC = new StepString("ID_PAC");	// Код записи
		public static readonly StepString siaFAM = new StepString("FAM");	// Фамилия
		public static readonly StepString siaIM = new StepString("IM");	// Имя
		public static readonly StepString siaOT = new StepString("OT");	// Отчество
		public static readonly StepString siaDR = new StepString("DR");	// Дата рождения
		public static readonly StepString siaSPOLIS = new StepString("SPOLIS");	// Серия полиса ОМС
		public static readonly StepString siaNPOLIS = new StepString("NPOLIS");	// Номер полиса ОМС
		public static readonly StepString siaDOST = new StepString("DOST");	// Место жительства: улица, дом, квартира
		public static readonly StepString siaDOST_P = new StepString("DOST_P");	// Временная регистрация
		public static readonly StepString siaFAM_P = new StepString("FAM_P");	// Фамилия представителя
		public static readonly StepString siaIM_P = new StepString("IM_P");	// Имя представителя
		public static readonly StepString siaOT_P = new StepString("OT_P");	// Отчество представителя
		public static readonly StepString siaDR_P = new StepString("DR_P");	// Дата рождения представителя
		public static readonly StepString siaDOCSER = new StepString("DOCSER");	// Серия документа, удостоверяющего личность
		public static readonly StepString siaDOCNUM = new StepString("DOCNUM");	// Номер документа, удостоверяющего личность
		public static readonly StepString siaSNILS = new StepString("SNILS");	// Страховой номер индивидуального лицевого счета
		public static readonly StepString siaOKATOG = new StepString("OKATOG");	// Код места жительства по ОКАТО
		public static readonly StepString siaOKATOP = new StepString("OKATOP");	// Код субъекта Российской Федерации по ОКАТО
		public static readonly StepString siaCOMENTP = new StepString("COMENTP");	// Страна проживания
		public static readonly StepString siaTEL = new StepString("TEL");	// Контактный телефон
		public static readonly StepString siaMR = new StepString("MR");	// Место рождения
		public static readonly StepString siaYEAR = new StepString("YEAR");	// Год отчетного периода
		public static readonly StepString siaQuarter = new StepString("Quarter");	// Квартал мониторинга
		public static readonly StepString sichVPOLIS = new StepString("VPOLIS");	// Тип полиса
		public static readonly StepString sipDispDirectFile = new StepString("DispDirectFile");	// Файл
		public static readonly StepString sipW = new StepString("W");	// Пол застрахованного лица
		public static readonly StepString sipW_P = new StepString("W_P");	// Пол представителя
		public static readonly StepString sipDOCTYPE = new StepString("DOCTYPE");	// Тип документа, удостоверяющего личность
		public static readonly StepString sipInsured = new StepString("Insured");	// Застрахованное лицо
		public static readonly StepString sicDispDirectDnFacts = new StepString("DispDirectDnFacts");	// Записи о факте диспансерного наблюдения
		/// <summary>
		/// Codes are compared as plain ints against VPOLIS. Existing records depend on these
		/// numbers staying unchanged.
		/// </summary>
		public static class _VPOLIS
		{
			public const int _1 = 1;	//серия (2 цифры) и номер бланка соответствующего документа
			public const int _2 = 2;	//серия (4 цифры) М*** и номер ВС*** соответствующего документа
			public const int _3 = 3;	//номер 19ХХХХХХ СТМХХХХХХХХХХХХХХХХ
			public const int _4 = 4;	//номер1900000000000000, ЕСИЯ (Единая система идентификации и аутентификации) XX-XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX
		}
		#endregion Implementation of static data access interface

	}
}
