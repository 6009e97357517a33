using System;
using System.Runtime.Serialization;
using GEst.Description;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;
using RaldaVia.Entities;

namespace IXRARIX
{
	namespace Entities
	{
		#region Ошибочный файл счета
		/// <summary>
		/// Ошибочный файл счета
		/// <br /> Группа параметров "Ошибочный файл счета"
		/// <br /> Дата отправки ошибочного файла: [Поле "Date"]
		/// <br /> Имя ошибочного файла из МО: [Поле "FileName"]
		/// <br />История загрузки счета [Связь с таблицей "Информация о дате и файле загрузки счетов"]
		/// </summary>
		[Serializable]
		public class ERROR_SCHET_FILE : FILE
		{
			/// <summary>
			/// These names are the keys into Fields and must match the field names in the metadata
			/// exactly; renaming one here without the metadata breaks every accessor that uses it.
			/// </summary>
			new public const string aDate = "Date";
			new public const string aFileName = "FileName";
			new public const string pSchetLoadHistory = "SchetLoadHistory";
			new public const string ObjectDescription = "Ошибочный файл счета";
			/// <summary>
			/// The registration name the GetInstance methods pass on; it must match the name this
			/// entity has in the metadata, or the casts in GetInstance fail.
			/// </summary>
			new public const string _Entity = "IES.ERROR_SCHET_FILE";

			/// <summary> 
			/// Конструктор
			/// </summary>
			public ERROR_SCHET_FILE() : base(_Entity)
			{ }
			/// <summary>
			/// Создает экземпляр наследника или производного типа
			/// </summary>
			/// <param name="DataName">Имя наследника или производного типа</param>
			protected ERROR_SCHET_FILE(string DataName) : base(DataName) { }
			/// <summary>
			/// Создание сущности с логикой из метаданных
			/// </summary>
			protected ERROR_SCHET_FILE( IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue) : base(od, apartment, pkValue) { }
			/// <summary> 
			/// Конструктор для сериализации
			/// </summary>
			protected ERROR_SCHET_FILE(SerializationInfo info, StreamingContext context) : base(info, context) { }
			/// <summary>
			/// Lets metadata-driven loading build this exact subclass, so records read for this
			/// entity come back typed as ERROR_SCHET_FILE rather than as the base type.
			/// </summary>
			protected override BaseObject KernelGetObject( IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
			{
				return new ERROR_SCHET_FILE( od, apartment, pkValue);
			}
			/// <summary>
			/// Builds an empty copy under the same DataName, so a derived type created through the
			/// DataName constructor keeps its own name.
			/// </summary>
			protected override BaseObject KernelGetObject()
			{
				return new ERROR_SCHET_FILE(DataName);
			}
			// полe
			public DateTimeField Date
			{
				get { return (DateTimeField)this.Fields[aDate]; }
			}
			// полe
			public StringField FileName
			{
				get { return (StringField)this.Fields[aFileName]; }
			}
			/// <summary>
			/// История загрузки счета
			/// </summary> 
			public SCHET_LOAD_HISTORY SchetLoadHistory
			{
				// Returns the linked history object as stored; the cast assumes the link is to
				// SCHET_LOAD_HISTORY, and a null value passes through as null.
				get { return (SCHET_LOAD_HISTORY)Fields[pSchetLoadHistory].Value; }
				set { Fields[pSchetLoadHistory].Value = value; }
			}
			/// <summary>
			/// Each StepString holds the same text as the matching constant above and must be kept
			/// equal to it when either is renamed.
			/// </summary>
			new public static readonly StepString siaDate = new StepString("Date");
			new public static readonly StepString siaFileName = new StepString("FileName");
			new public static readonly StepString sipSchetLoadHistory = new StepString("SchetLoadHistory");
			/// <summary>
			/// Without an apartment the instance comes from the shared BaseObject registry; with
			/// one it comes from that apartment. The cast fails if _Entity is registered for a
			/// different class.
			/// </summary>
			new public static ERROR_SCHET_FILE GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
			{
				return (apartment == null) ?
					(ERROR_SCHET_FILE)BaseObject.GetInstance(_Entity, isNew) : (ERROR_SCHET_FILE)apartment.GetInstance(_Entity, isNew);
			}
			/// <summary>
			/// Same choice between registry and apartment as above, but this overload looks an
			/// existing object up by primary key.
			/// </summary>
			new public static ERROR_SCHET_FILE GetInstance(Object primaryKey, GEst.Common.Apartment apartment = null)
			{
				return (apartment == null) ?
					(ERROR_SCHET_FILE)BaseObject.GetInstance(_Entity, primaryKey) : (ERROR_SCHET_FILE)apartment.GetInstance(_Entity, primaryKey);
			}
		}
		#endregion ошибочный файл счета
		#region Реестр ФМО
		/// <summary>
		/// Реестр ФМО
		/// <br /> Группа параметров "Счет-реестр ФМО"
		/// <br /> День [Поле "DAY"]
		/// <br /> Дата и время [Поле "DATA_TIME"]
		/// <br />МО в которых оказаны услуги, ресурсы которых включены в состав СМО-Реестра счетов [Связь с таблицей "Медицинские организации"]
		/// </summary>
		[Serializable]
		public class FMO_SCHET : SCHET
		{
			new public const string aDAY = "DAY";
			new public const string aDATA_TIME = "DATA_TIME";
			new public const string pCODE_MO = "CODE_MO";
			new public const string ObjectDescription = "Счет-реестр ФМО";
			/// <summary>
			/// Invoice-register entity name for this subclass; it has to match the metadata for the
			/// casts in GetInstance to succeed.
			/// </summary>
			new public const string _Entity = "IES.FMO_SCHET";

			/// <summary> 
			/// Конструктор
			/// </summary>
			public FMO_SCHET() : base(_Entity)
			{ }
			/// <summary>
			/// Создает экземпляр наследника или производного типа
			/// </summary>
			/// <param name="DataName">Имя наследника или производного типа</param>
			protected FMO_SCHET(string DataName) : base(DataName) { }
			/// <summary>
			/// Создание сущности с логикой из метаданных
			/// </summary>
			protected FMO_SCHET( IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue) : base(od, apartment, pkValue) { }
			/// <summary> 
			/// Конструктор для сериализации
			/// </summary>
			protected FMO_SCHET(SerializationInfo info, StreamingContext context) : base(info, context) { }
			/// <summary>
			/// Ensures objects built from metadata for this entity are FMO_SCHET and not the base
			/// SCHET.
			/// </summary>
			protected override BaseObject KernelGetObject( IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
			{
				return new FMO_SCHET( od, apartment, pkValue);
			}
			protected override BaseObject KernelGetObject()
			{
				return new FMO_SCHET(DataName);
			}
			// полe
			public IntField DAY
			{
				get { return (IntField)this.Fields[aDAY]; }
			}
			// полe
			public DateTimeField DATA_TIME
			{
				get { return (DateTimeField)this.Fields[aDATA_TIME]; }
			}
			/// <summary>
			/// МО в которых оказаны услуги, ресурсы которых включены в состав СМО-Реестра счетов
			/// </summary> 
			public F003_MO CODE_MO
			{
				// The cast assumes the CODE_MO link points to an F003_MO object; a link to any
				// other type fails at runtime.
				get { return (F003_MO)Fields[pCODE_MO].Value; }
				set { Fields[pCODE_MO].Value = value; }
			}
			new public static readonly StepString siaDAY = new StepString("DAY");
			new public static readonly StepString siaDATA_TIME = new StepString("DATA_TIME");
			new public static readonly StepString sipCODE_MO = new StepString("CODE_MO");
			/// <summary>
			/// Picks the apartment when one is given and the shared registry otherwise; the default
			/// isNew of true asks for a new object.
			/// </summary>
			new public static FMO_SCHET GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
			{
				return (apartment == null) ?
					(FMO_SCHET)BaseObject.GetInstance(_Entity, isNew) : (FMO_SCHET)apartment.GetInstance(_Entity, isNew);
			}
			/// <summary>
			/// Looks up an existing register by primary key, either in the given apartment or in
			/// the shared registry.
			/// </summary>
			new public static FMO_SCHET GetInstance(Object primaryKey, GEst.Common.Apartment apartment = null)
			{
				return (apartment == null) ?
					(FMO_SCHET)BaseObject.GetInstance(_Entity, primaryKey) : (FMO_SCHET)apartment.GetInstance(_Entity, primaryKey);
			}
		}
		#endregion реестр фмо
		#region Случай оказания медицинской помощи
		/// <summary>
		/// Случай оказания медицинской помощи
		/// <br /> Группа параметров "Случай оказания медицинской помощи ФМО"
		/// <br /> Подразделение МО [Поле "PODR_NAME"]
		/// <br /> DS для группы заболеваний [Поле "DS_GR"]
		/// <br /> Код группы в МО [Поле "GR_HMP"]
		/// <br /> Поле "DZP"
		/// <br /> Поле "NFZ"
		/// <br /> OID ФРМО [Поле "OID_FRMO"]
		/// <br /> Поле "ILLACT"
		/// <br /> Поле "ILLREASON"
		/// <br /> Выбор [Поле "LECH_HMP"]
		/// <br /> Модель пациента [Связь с таблицей "Модели пациента"]
		/// </summary>
		[Serializable]
		public class FMO_SCHET_SLUCH : OMS_SCHET_SLUCH
		{
			new public const string aPODR_NAME = "PODR_NAME";
			new public const string aDS_GR = "DS_GR";
			new public const string aGR_HMP = "GR_HMP";
			new public const string aDZP = "DZP";
			new public const string aNFZ = "NFZ";
			new public const string aOID_FRMO = "OID_FRMO";
			new public const string aILLACT = "ILLACT";
			new public const string aILLREASON = "ILLREASON";
			/// <summary>
			/// The "ch" prefix marks a choice field, read through the ChoiceField accessor below,
			/// unlike the plain "a" fields.
			/// </summary>
			new public const string chLECH_HMP = "LECH_HMP";
			new public const string pMODEL_HMP = "MODEL_HMP";
			new public const string ObjectDescription = "Случай оказания медицинской помощи ФМО";
			/// <summary>
			/// Entity name for care cases; it hides the name of OMS_SCHET_SLUCH, so GetInstance
			/// here builds or finds this subclass.
			/// </summary>
			new public const string _Entity = "IES.FMO_SCHET_SLUCH";

			/// <summary>
			/// The only values declared for the LECH_HMP choice field are 1 through 4; code
			/// comparing against the field should use these constants rather than bare numbers.
			/// </summary>
			public static class _LECH_HMP
			{
				public const int _1 = 1;
				public const int _2 = 2;
				public const int _3 = 3;
				public const int _4 = 4;
			}
			/// <summary> 
			/// Конструктор
			/// </summary>
			public FMO_SCHET_SLUCH() : base(_Entity)
			{ }
			/// <summary>
			/// Создает экземпляр наследника или производного типа
			/// </summary>
			/// <param name="DataName">Имя наследника или производного типа</param>
			protected FMO_SCHET_SLUCH(string DataName) : base(DataName) { }
			/// <summary>
			/// Создание сущности с логикой из метаданных
			/// </summary>
			protected FMO_SCHET_SLUCH( IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue) : base(od, apartment, pkValue) { }
			/// <summary> 
			/// Конструктор для сериализации
			/// </summary>
			protected FMO_SCHET_SLUCH(SerializationInfo info, StreamingContext context) : base(info, context) { }
			/// <summary>
			/// Makes objects loaded from metadata for this entity be FMO_SCHET_SLUCH, so the extra
			/// fields below can be read through this type.
			/// </summary>
			protected override BaseObject KernelGetObject( IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
			{
				return new FMO_SCHET_SLUCH( od, apartment, pkValue);
			}
			protected override BaseObject KernelGetObject()
			{
				return new FMO_SCHET_SLUCH(DataName);
			}
			// полe
			public StringField PODR_NAME
			{
				get { return (StringField)this.Fields[aPODR_NAME]; }
			}
			// полe
			public StringField DS_GR
			{
				get { return (StringField)this.Fields[aDS_GR]; }
			}
			// полe
			public IntField GR_HMP
			{
				get { return (IntField)this.Fields[aGR_HMP]; }
			}
			// полe
			public DecimalField DZP
			{
				get { return (DecimalField)this.Fields[aDZP]; }
			}
			// полe
			public DecimalField NFZ
			{
				get { return (DecimalField)this.Fields[aNFZ]; }
			}
			// полe
			public StringField OID_FRMO
			{
				get { return (StringField)this.Fields[aOID_FRMO]; }
			}
			// полe
			public IntField ILLACT
			{
				get { return (IntField)this.Fields[aILLACT]; }
			}
			// полe
			public IntField ILLREASON
			{
				get { return (IntField)this.Fields[aILLREASON]; }
			}
			// choice
			public ChoiceField LECH_HMP
			{
				get { return (ChoiceField)this.Fields[chLECH_HMP]; }
			}
			/// <summary>
			/// Модель пациента
			/// </summary> 
			public V022_MODPAC MODEL_HMP
			{
				// Reads the patient-model link; the cast assumes the linked object is V022_MODPAC.
				get { return (V022_MODPAC)Fields[pMODEL_HMP].Value; }
				set { Fields[pMODEL_HMP].Value = value; }
			}
			new public static readonly StepString siaPODR_NAME = new StepString("PODR_NAME");
			new public static readonly StepString siaDS_GR = new StepString("DS_GR");
			new public static readonly StepString siaGR_HMP = new StepString("GR_HMP");
			new public static readonly StepString siaDZP = new StepString("DZP");
			new public static readonly StepString siaNFZ = new StepString("NFZ");
			new public static readonly StepString siaOID_FRMO = new StepString("OID_FRMO");
			new public static readonly StepString siaILLACT = new StepString("ILLACT");
			new public static readonly StepString siaILLREASON = new StepString("ILLREASON");
			new public static readonly StepString sichLECH_HMP = new StepString("LECH_HMP");
			new public static readonly StepString sipMODEL_HMP = new StepString("MODEL_HMP");
			/// <summary>
			/// New care case, from the apartment when one is given and from the shared registry
			/// otherwise.
			/// </summary>
			new public static FMO_SCHET_SLUCH GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
			{
				return (apartment == null) ?
					(FMO_SCHET_SLUCH)BaseObject.GetInstance(_Entity, isNew) : (FMO_SCHET_SLUCH)apartment.GetInstance(_Entity, isNew);
			}
			/// <summary>
			/// Existing care case by primary key, looked up in the same place as above.
			/// </summary>
			new public static FMO_SCHET_SLUCH GetInstance(Object primaryKey, GEst.Common.Apartment apartment = null)
			{
				return (apartment == null) ?
					(FMO_SCHET_SLUCH)BaseObject.GetInstance(_Entity, primaryKey) : (FMO_SCHET_SLUCH)apartment.GetInstance(_Entity, primaryKey);
			}
		}
		#endregion случай оказания медицинской помощи
		#region Законченный случай оказания медицинской помощи
		/// <summary>
		/// Законченный случай оказания медицинской помощи
		/// <br /> Группа параметров "Законченный случай оказания медицинской помощи ФМО"
		/// <br /> Идентификатор случая обращения по заболеванию (LECH) [Поле "IDCASE_LINK"]
		/// <br /> Идентификатор случая в МИС МО [Поле "IDCASE_MIS"]
		/// <br /> Адрес: ГАР [Поле "ADR_GAR"]
		/// <br /> Адрес [Поле "ADR_NAME"]
		/// <br /> Признак ПРЕРВАННОГО случая [Поле "IS_PRERV"]
		/// <br /> Коэффициент прерванного случая [Поле "KOEF_PRERV"]
		/// <br /> Поле "KOEF_PRIV"
		/// <br /> Поле "KOEF_SPEC"
		/// <br /> Подушевой норматив финансового обеспечения ФМО в расчете на 1 застрахованного [Поле "SRED_NFZ"]
		/// <br /> Коэффициент дифференциации [Поле "KOEF_D"]
		/// <br /> Идентификатор случаев обращения по заболеванию (LECH), по которым внесены изменения (IDCASE_LINK) [Поле "OSN_LINK"]
		/// <br /> Поле "WEI"
		/// <br /> Поле "PR_PR"
		/// </summary>
		[Serializable]
		public class FMO_SCHET_SLUCH_ACCOMPLISHED : SCHET_SLUCH_ACCOMPLISHED
		{
			new public const string aIDCASE_LINK = "IDCASE_LINK";
			new public const string aIDCASE_MIS = "IDCASE_MIS";
			new public const string aADR_GAR = "ADR_GAR";
			new public const string aADR_NAME = "ADR_NAME";
			/// <summary>
			/// IS_PRERV is given a default of false in Initialize, so new records do not start with
			/// it unset.
			/// </summary>
			new public const string aIS_PRERV = "IS_PRERV";
			new public const string aKOEF_PRERV = "KOEF_PRERV";
			new public const string aKOEF_PRIV = "KOEF_PRIV";
			new public const string aKOEF_SPEC = "KOEF_SPEC";
			new public const string aSRED_NFZ = "SRED_NFZ";
			new public const string aKOEF_D = "KOEF_D";
			new public const string aOSN_LINK = "OSN_LINK";
			new public const string aWEI = "WEI";
			new public const string aPR_PR = "PR_PR";
			new public const string ObjectDescription = "Законченный случай оказания медицинской помощи ФМО";
			/// <summary>
			/// Completed-case entity name; it must match the metadata for the casts in GetInstance
			/// to hold.
			/// </summary>
			new public const string _Entity = "IES.FMO_SCHET_SLUCH_ACCOMPLISHED";

			/// <summary> 
			/// Конструктор
			/// </summary>
			public FMO_SCHET_SLUCH_ACCOMPLISHED() : base(_Entity)
			{ }
			/// <summary>
			/// Создает экземпляр наследника или производного типа
			/// </summary>
			/// <param name="DataName">Имя наследника или производного типа</param>
			protected FMO_SCHET_SLUCH_ACCOMPLISHED(string DataName) : base(DataName) { }
			/// <summary>
			/// Создание сущности с логикой из метаданных
			/// </summary>
			protected FMO_SCHET_SLUCH_ACCOMPLISHED( IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue) : base(od, apartment, pkValue) { }
			/// <summary> 
			/// Конструктор для сериализации
			/// </summary>
			protected FMO_SCHET_SLUCH_ACCOMPLISHED(SerializationInfo info, StreamingContext context) : base(info, context) { }
			/// <summary>
			/// Ensures objects built from metadata for this entity are this subclass, which brings
			/// its Initialize default with it.
			/// </summary>
			protected override BaseObject KernelGetObject( IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
			{
				return new FMO_SCHET_SLUCH_ACCOMPLISHED( od, apartment, pkValue);
			}
			protected override BaseObject KernelGetObject()
			{
				return new FMO_SCHET_SLUCH_ACCOMPLISHED(DataName);
			}
			// полe
			public StringField IDCASE_LINK
			{
				get { return (StringField)this.Fields[aIDCASE_LINK]; }
			}
			// полe
			public StringField IDCASE_MIS
			{
				get { return (StringField)this.Fields[aIDCASE_MIS]; }
			}
			// полe
			public StringField ADR_GAR
			{
				get { return (StringField)this.Fields[aADR_GAR]; }
			}
			// полe
			public StringField ADR_NAME
			{
				get { return (StringField)this.Fields[aADR_NAME]; }
			}
			// полe
			public BoolField IS_PRERV
			{
				get { return (BoolField)this.Fields[aIS_PRERV]; }
			}
			// полe
			public DecimalField KOEF_PRERV
			{
				get { return (DecimalField)this.Fields[aKOEF_PRERV]; }
			}
			// полe
			public DecimalField KOEF_PRIV
			{
				get { return (DecimalField)this.Fields[aKOEF_PRIV]; }
			}
			// полe
			public DecimalField KOEF_SPEC
			{
				get { return (DecimalField)this.Fields[aKOEF_SPEC]; }
			}
			// полe
			public DecimalField SRED_NFZ
			{
				get { return (DecimalField)this.Fields[aSRED_NFZ]; }
			}
			// полe
			public DecimalField KOEF_D
			{
				get { return (DecimalField)this.Fields[aKOEF_D]; }
			}
			// полe
			public StringField OSN_LINK
			{
				get { return (StringField)this.Fields[aOSN_LINK]; }
			}
			// полe
			public DecimalField WEI
			{
				get { return (DecimalField)this.Fields[aWEI]; }
			}
			// полe
			public StringField PR_PR
			{
				get { return (StringField)this.Fields[aPR_PR]; }
			}
			new public static readonly StepString siaIDCASE_LINK = new StepString("IDCASE_LINK");
			new public static readonly StepString siaIDCASE_MIS = new StepString("IDCASE_MIS");
			new public static readonly StepString siaADR_GAR = new StepString("ADR_GAR");
			new public static readonly StepString siaADR_NAME = new StepString("ADR_NAME");
			new public static readonly StepString siaIS_PRERV = new StepString("IS_PRERV");
			new public static readonly StepString siaKOEF_PRERV = new StepString("KOEF_PRERV");
			new public static readonly StepString siaKOEF_PRIV = new StepString("KOEF_PRIV");
			new public static readonly StepString siaKOEF_SPEC = new StepString("KOEF_SPEC");
			new public static readonly StepString siaSRED_NFZ = new StepString("SRED_NFZ");
			new public static readonly StepString siaKOEF_D = new StepString("KOEF_D");
			new public static readonly StepString siaOSN_LINK = new StepString("OSN_LINK");
			new public static readonly StepString siaWEI = new StepString("WEI");
			new public static readonly StepString siaPR_PR = new StepString("PR_PR");
			/// <summary>
			/// New completed case; building it through the registry or the apartment is expected to
			/// run Initialize, which sets the interrupted flag.
			/// </summary>
			new public static FMO_SCHET_SLUCH_ACCOMPLISHED GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
			{
				return (apartment == null) ?
					(FMO_SCHET_SLUCH_ACCOMPLISHED)BaseObject.GetInstance(_Entity, isNew) : (FMO_SCHET_SLUCH_ACCOMPLISHED)apartment.GetInstance(_Entity, isNew);
			}
			/// <summary>
			/// Existing completed case by primary key, from the given apartment or from the shared
			/// registry.
			/// </summary>
			new public static FMO_SCHET_SLUCH_ACCOMPLISHED GetInstance(Object primaryKey, GEst.Common.Apartment apartment = null)
			{
				return (apartment == null) ?
					(FMO_SCHET_SLUCH_ACCOMPLISHED)BaseObject.GetInstance(_Entity, primaryKey) : (FMO_SCHET_SLUCH_ACCOMPLISHED)apartment.GetInstance(_Entity, primaryKey);
			}
			/// <summary>
			/// Runs when a new completed case is set up; the only default this class adds is the
			/// interrupted-case flag.
			/// </summary>
			protected override void Initialize()
			{
				base.Initialize();
				// Set after base.Initialize() so this default wins over anything the base class
				// assigns, and a new completed case starts out not interrupted rather than with an
				// empty flag.
				IS_PRERV.Value = false;
			}
		}
		#endregion законченный случай оказания медицинской помощи
		#region Запись счета ФМО
		/// <summary>
		/// Запись счета ФМО
		/// <br /> Группа параметров "Запись счета ФМО"
		/// <br /> Тип фед.денег [Поле "FMO_TYPE"]
		/// <br /> Серия и номер полиса [Поле "SNPOLIS"]
		/// <br /> Порядковый номер ребенка [Поле "NUM_CHILD"]
		/// <br />Связанная запись FMO_NPR [Связь "FmoNpr"]
		/// </summary>
		[Serializable]
		public class FMO_SCHET_ZAP : OMS_SCHET_ZAP
		{
			new public const string aFMO_TYPE = "FMO_TYPE";
			new public const string aSNPOLIS = "SNPOLIS";
			new public const string aNUM_CHILD = "NUM_CHILD";
			/// <summary>
			/// The "l" prefix marks a link; its value is read and written as an FMO_NPR object, not
			/// as a plain field.
			/// </summary>
			new public const string lFmoNpr = "FmoNpr";
			new public const string ObjectDescription = "Запись счета ФМО";
			/// <summary>
			/// Entity name for invoice entries; it hides the OMS_SCHET_ZAP name, so GetInstance
			/// returns this subclass.
			/// </summary>
			new public const string _Entity = "IES.FMO_SCHET_ZAP";

			/// <summary> 
			/// Конструктор
			/// </summary>
			public FMO_SCHET_ZAP() : base(_Entity)
			{ }
			/// <summary>
			/// Создает экземпляр наследника или производного типа
			/// </summary>
			/// <param name="DataName">Имя наследника или производного типа</param>
			protected FMO_SCHET_ZAP(string DataName) : base(DataName) { }
			/// <summary>
			/// Создание сущности с логикой из метаданных
			/// </summary>
			protected FMO_SCHET_ZAP( IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue) : base(od, apartment, pkValue) { }
			/// <summary> 
			/// Конструктор для сериализации
			/// </summary>
			protected FMO_SCHET_ZAP(SerializationInfo info, StreamingContext context) : base(info, context) { }
			/// <summary>
			/// Makes entries built from metadata for this entity be FMO_SCHET_ZAP.
			/// </summary>
			protected override BaseObject KernelGetObject( IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
			{
				return new FMO_SCHET_ZAP( od, apartment, pkValue);
			}
			protected override BaseObject KernelGetObject()
			{
				return new FMO_SCHET_ZAP(DataName);
			}
			// полe
			public StringField FMO_TYPE
			{
				get { return (StringField)this.Fields[aFMO_TYPE]; }
			}
			// полe
			public StringField SNPOLIS
			{
				get { return (StringField)this.Fields[aSNPOLIS]; }
			}
			// полe
			public IntField NUM_CHILD
			{
				get { return (IntField)this.Fields[aNUM_CHILD]; }
			}
			/// <summary> 
			/// Связанная запись FMO_NPR
			/// </summary> 
			public FMO_NPR FmoNpr
			{
				// The cast assumes the linked record is FMO_NPR; a null link passes through as
				// null.
				get { return (FMO_NPR)Fields[lFmoNpr].Value; }
				set { Fields[lFmoNpr].Value = value; }
			}
			new public static readonly StepString siaFMO_TYPE = new StepString("FMO_TYPE");
			new public static readonly StepString siaSNPOLIS = new StepString("SNPOLIS");
			new public static readonly StepString siaNUM_CHILD = new StepString("NUM_CHILD");
			new public static readonly StepString silFmoNpr = new StepString("FmoNpr");
			/// <summary>
			/// New entry, from the given apartment or from the shared registry.
			/// </summary>
			new public static FMO_SCHET_ZAP GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
			{
				return (apartment == null) ?
					(FMO_SCHET_ZAP)BaseObject.GetInstance(_Entity, isNew) : (FMO_SCHET_ZAP)apartment.GetInstance(_Entity, isNew);
			}
			/// <summary>
			/// Existing entry by primary key, from the given apartment or from the shared registry.
			/// </summary>
			new public static FMO_SCHET_ZAP GetInstance(Object primaryKey, GEst.Common.Apartment apartment = null)
			{
				return (apartment == null) ?
					(FMO_SCHET_ZAP)BaseObject.GetInstance(_Entity, primaryKey) : (FMO_SCHET_ZAP)apartment.GetInstance(_Entity, primaryKey);
			}
		}
		#endregion запись счета фмо
		#region Записи счета-реестра принятые вручную
		/// <summary>
		/// Записи счета-реестра принятые вручную
		/// <br /> Группа параметров "Записи счета-реестра принятые вручную"
		/// <br /> Уникальный идентификатор объекта в БД [Поле "ItemAcceptedByHandID"]
		/// <br /> Дата принятия [Поле "AcceptedDate"]
		/// <br />Список счетов-реестров для выставления в МО Выгрузка [Связь с таблицей "Акты"]
		/// <br />Сотрудник СМО, принявший учет вручную [Связь с таблицей "Сотрудники"]
		/// <br />Список пользователей [Связь с таблицей "Пользователи"]
		/// </summary>
		[Serializable]
		public class ITEM_ACCEPTED_BY_HAND : IESDataObject
		{
			/// <summary>
			/// The field names here are looked up in this entity's own metadata;
			/// ITEM_ADD_REASON_BY_HAND uses some of the same names, but the two entities are
			/// separate.
			/// </summary>
			new public const string aItemAcceptedByHandID = "ItemAcceptedByHandID";
			new public const string aAcceptedDate = "AcceptedDate";
			new public const string pSchetActItem = "SchetActItem";
			new public const string pWorker = "Worker";
			new public const string pUsers = "Users";
			new public const string ObjectDescription = "Записи счета-реестра принятые вручную";
			/// <summary>
			/// Entity name for entries accepted by hand; it must match the metadata for
			/// GetInstance's casts.
			/// </summary>
			new public const string _Entity = "IES.ITEM_ACCEPTED_BY_HAND";

			/// <summary> 
			/// Конструктор
			/// </summary>
			public ITEM_ACCEPTED_BY_HAND() : base(_Entity)
			{ }
			/// <summary>
			/// Создает экземпляр наследника или производного типа
			/// </summary>
			/// <param name="DataName">Имя наследника или производного типа</param>
			protected ITEM_ACCEPTED_BY_HAND(string DataName) : base(DataName) { }
			/// <summary>
			/// Создание сущности с логикой из метаданных
			/// </summary>
			protected ITEM_ACCEPTED_BY_HAND( IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue) : base(od, apartment, pkValue) { }
			/// <summary> 
			/// Конструктор для сериализации
			/// </summary>
			protected ITEM_ACCEPTED_BY_HAND(SerializationInfo info, StreamingContext context) : base(info, context) { }
			/// <summary>
			/// Ensures records built from metadata for this entity are typed as
			/// ITEM_ACCEPTED_BY_HAND.
			/// </summary>
			protected override BaseObject KernelGetObject( IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
			{
				return new ITEM_ACCEPTED_BY_HAND( od, apartment, pkValue);
			}
			protected override BaseObject KernelGetObject()
			{
				return new ITEM_ACCEPTED_BY_HAND(DataName);
			}
			// полe
			public GuidField ItemAcceptedByHandID
			{
				get { return (GuidField)this.Fields[aItemAcceptedByHandID]; }
			}
			// полe
			public DateTimeField AcceptedDate
			{
				get { return (DateTimeField)this.Fields[aAcceptedDate]; }
			}
			/// <summary>
			/// Список счетов-реестров для выставления в МО Выгрузка
			/// </summary> 
			public SCHET_ACT_ITEM SchetActItem
			{
				// The cast assumes the link is to SCHET_ACT_ITEM.
				get { return (SCHET_ACT_ITEM)Fields[pSchetActItem].Value; }
				set { Fields[pSchetActItem].Value = value; }
			}
			/// <summary>
			/// Сотрудник СМО, принявший учет вручную
			/// </summary> 
			public WORKER Worker
			{
				// The cast assumes the link is to WORKER.
				get { return (WORKER)Fields[pWorker].Value; }
				set { Fields[pWorker].Value = value; }
			}
			/// <summary>
			/// Список пользователей
			/// </summary> 
			public USERS Users
			{
				// The cast assumes the link is to USERS.
				get { return (USERS)Fields[pUsers].Value; }
				set { Fields[pUsers].Value = value; }
			}
			new public static readonly StepString siaItemAcceptedByHandID = new StepString("ItemAcceptedByHandID");
			new public static readonly StepString siaAcceptedDate = new StepString("AcceptedDate");
			new public static readonly StepString sipSchetActItem = new StepString("SchetActItem");
			new public static readonly StepString sipWorker = new StepString("Worker");
			new public static readonly StepString sipUsers = new StepString("Users");
			/// <summary>
			/// New record, from the given apartment or from the shared registry.
			/// </summary>
			new public static ITEM_ACCEPTED_BY_HAND GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
			{
				return (apartment == null) ?
					(ITEM_ACCEPTED_BY_HAND)BaseObject.GetInstance(_Entity, isNew) : (ITEM_ACCEPTED_BY_HAND)apartment.GetInstance(_Entity, isNew);
			}
			/// <summary>
			/// Existing record by primary key, from the given apartment or from the shared
			/// registry.
			/// </summary>
			new public static ITEM_ACCEPTED_BY_HAND GetInstance(Object primaryKey, GEst.Common.Apartment apartment = null)
			{
				return (apartment == null) ?
					(ITEM_ACCEPTED_BY_HAND)BaseObject.GetInstance(_Entity, primaryKey) : (ITEM_ACCEPTED_BY_HAND)apartment.GetInstance(_Entity, primaryKey);
			}
		}
		#endregion записи счета-реестра принятые вручную
		#region Добавленная причина отказа вручную
		/// <summary>
		/// Добавленная причина отказа вручную
		/// <br /> Группа параметров "Добавленная причина отказа вручную"
		/// <br /> Уникальный идентификатор объекта в БД [Поле "ItemAddReasonByHandID"]
		/// <br /> Дата принятия [Поле "AddReasonDate"]
		/// <br />Список счетов-реестров для выставления в МО Выгрузка [Связь с таблицей "Акты"]
		/// <br />Сотрудник СМО, принявший учет вручную [Связь с таблицей "Сотрудники"]
		/// <br />Список пользователей [Связь с таблицей "Пользователи"]
		/// <br />Перечень типов ошибок экспертизы [Связь с таблицей "Типы ошибок экспертизы"]
		/// </summary>
		[Serializable]
		public class ITEM_ADD_REASON_BY_HAND : IESDataObject
		{
			new public const string aItemAddReasonByHandID = "ItemAddReasonByHandID";
			new public const string aAddReasonDate = "AddReasonDate";
			new public const string pSchetActItem = "SchetActItem";
			new public const string pWorker = "Worker";
			new public const string pUsers = "Users";
			/// <summary>
			/// Unlike the accepted-by-hand record, this entity also links to an expertise error
			/// type.
			/// </summary>
			new public const string pExpertiseError = "ExpertiseError";
			new public const string ObjectDescription = "Добавленная причина отказа вручную";
			/// <summary>
			/// Entity name for refusal reasons added by hand; it must match the metadata for
			/// GetInstance's casts.
			/// </summary>
			new public const string _Entity = "IES.ITEM_ADD_REASON_BY_HAND";

			/// <summary> 
			/// Конструктор
			/// </summary>
			public ITEM_ADD_REASON_BY_HAND() : base(_Entity)
			{ }
			/// <summary>
			/// Создает экземпляр наследника или производного типа
			/// </summary>
			/// <param name="DataName">Имя наследника или производного типа</param>
			protected ITEM_ADD_REASON_BY_HAND(string DataName) : base(DataName) { }
			/// <summary>
			/// Создание сущности с логикой из метаданных
			/// </summary>
			protected ITEM_ADD_REASON_BY_HAND( IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue) : base(od, apartment, pkValue) { }
			/// <summary> 
			/// Конструктор для сериализации
			/// </summary>
			protected ITEM_ADD_REASON_BY_HAND(SerializationInfo info, StreamingContext context) : base(info, context) { }
			/// <summary>
			/// Ensures records built from metadata for this entity are typed as
			/// ITEM_ADD_REASON_BY_HAND.
			/// </summary>
			protected override BaseObject KernelGetObject( IObjectDescription od, GEst.Common.Apartment apartment, Object pkValue)
			{
				return new ITEM_ADD_REASON_BY_HAND( od, apartment, pkValue);
			}
			protected override BaseObject KernelGetObject()
			{
				return new ITEM_ADD_REASON_BY_HAND(DataName);
			}
			// полe
			public GuidField ItemAddReasonByHandID
			{
				get { return (GuidField)this.Fields[aItemAddReasonByHandID]; }
			}
			// полe
			public DateTimeField AddReasonDate
			{
				get { return (DateTimeField)this.Fields[aAddReasonDate]; }
			}
			/// <summary>
			/// Список счетов-реестров для выставления в МО Выгрузка
			/// </summary> 
			public SCHET_ACT_ITEM SchetActItem
			{
				get { return (SCHET_ACT_ITEM)Fields[pSchetActItem].Value; }
				set { Fields[pSchetActItem].Value = value; }
			}
			/// <summary>
			/// Сотрудник СМО, принявший учет вручную
			/// </summary> 
			public WORKER Worker
			{
				get { return (WORKER)Fields[pWorker].Value; }
				set { Fields[pWorker].Value = value; }
			}
			/// <summary>
			/// Список пользователей
			/// </summary> 
			public USERS Users
			{
				get { return (USERS)Fields[pUsers].Value; }
				set { Fields[pUsers].Value = value; }
			}
			/// <summary>
			/// Перечень типов ошибок экспертизы
			/// </summary> 
			public EXPERTISE_ERROR ExpertiseError
			{
				// The cast assumes the link is to EXPERTISE_ERROR; a null link passes through as
				// null.
				get { return (EXPERTISE_ERROR)Fields[pExpertiseError].Value; }
				set { Fields[pExpertiseError].Value = value; }
			}
			new public static readonly StepString siaItemAddReasonByHandID = new StepString("ItemAddReasonByHandID");
			new public static readonly StepString siaAddReasonDate = new StepString("AddReasonDate");
			new public static readonly StepString sipSchetActItem = new StepString("SchetActItem");
			new public static readonly StepString sipWorker = new StepString("Worker");
			new public static readonly StepString sipUsers = new StepString("Users");
			new public static readonly StepString sipExpertiseError = new StepString("ExpertiseError");
			/// <summary>
			/// New record, from the given apartment or from the shared registry.
			/// </summary>
			new public static ITEM_ADD_REASON_BY_HAND GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
			{
				return (apartment == null) ?
					(ITEM_ADD_REASON_BY_HAND)BaseObject.GetInstance(_Entity, isNew) : (ITEM_ADD_REASON_BY_HAND)apartment.GetInstance(_Entity, isNew);
			}
			/// <summary>
			/// Existing record by primary key, from the given apartment or from the shared
			/// registry.
			/// </summary>
			new public static ITEM_ADD_REASON_BY_HAND GetInstance(Object primaryKey, GEst.Common.Apartment apartment = null)
			{
				return (apartment == null) ?
					(ITEM_ADD_REASON_BY_HAND)BaseObject.GetInstance(_Entity, primaryKey) : (ITEM_ADD_REASON_BY_HAND)apartment.GetInstance(_Entity, primaryKey);
			}
		}
		#endregion добавленная причина отказа вручную
	}
}
