using GEst;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Objects of the "IES.SCHET_USL" type are declared by this class
	/// <para>SchetUsl</para>
	/// </summary>
	[Serializable()]
	public class SCHET_USL: IESDataObject
	{
		#region FieldAlieses - псевдонимы полей объекта

		/// <summary>
		/// Local identifier of the SCHET_USL object
		/// </summary>
		public const string aSchetUslID = "SchetUslID";

		/// <summary>
		/// Идентификатор услуги страхового случая
		/// </summary>
		public const string aIDSERV = "IDSERV";

		/// <summary>
		/// Код медицинской организации
		/// </summary>
		public const string aLPU = "LPU";

		/// <summary>
		/// Дата начала выполнения услуги
		/// </summary>
		public const string aDATE_IN = "DATE_IN";

		/// <summary>
		/// Дата окончания выполнения услуги
		/// </summary>
		public const string aDATE_OUT = "DATE_OUT";

		/// <summary>
		/// Диагноз
		/// </summary>
		public const string aDS = "DS";

		/// <summary>
		/// Количество услуг.
		/// При количестве услуг  &gt; 1 количество вычисляется по следующим правилам
		/// - если раскодированная COMENTU содержит “Количество раз выполнения услуги: N” или “Количество услуг: N” или “Количество дней выполнения услуги: N” или “Количество платежей: N”,где N это целое число от 1 и выше, то значение берется из COMENTU.Пример “Количество раз выполнения услуги: 2”, значит KOL_USL = 2.
		/// - иначе, KOL_USL = ["Количество пациентов" распознанных в COMENTU]*[“Количество законченных случаев” распознанных в COMENTU]*[“Длительность” распознанных из COMENTU и приведенных к месяцам по правилам из таблицы ниже, округленных до целого в большую сторону]
		/// Если KOL_USL &lt; 1, то KOL_USL = 1.
		/// </summary>
		public const string aKOL_USL = "KOL_USL";

		/// <summary>
		/// Цена единицы
		/// </summary>
		public const string aTARIF = "TARIF";

		/// <summary>
		/// Стоимость
		/// </summary>
		public const string aSUMV_USL = "SUMV_USL";

		/// <summary>
		/// Комментарий
		/// </summary>
		public const string aCOMENTU = "COMENTU";

		/// <summary>
		/// Code of medical service
		/// </summary>
		public const string aUSL = "USL";

		/// <summary>
		/// Вид врачебного мероприятия по коду МУ 2.0
		/// </summary>
		public const string aVID_VME = "VID_VME";

		/// <summary>
		/// Код медицинской услуги
		/// </summary>
		public const string aCODE_USL = "CODE_USL";

		/// <summary>
		/// Профиль медицинской помощи по коду V002
		/// </summary>
		public const string aPROFIL_M = "PROFIL_M";

		/// <summary>
		/// Код медицинской организации по F002 при оказании услуг в другой МО
		/// </summary>
		public const string aLPU_1 = "LPU_1";

		/// <summary>
		/// Детализация по базовой программе ОМС
		/// </summary>
		public const string chDET = "DET";

		/// <summary>
		/// Reference to the Профиль медицинской помощи object
		/// <para>(Reference('IES.V002_PROFILE','IDPR','Профиль медицинской помощи by Code'))</para>
		/// </summary>
		public const string pPROFIL = "PROFIL";

		/// <summary>
		/// Reference to the Специальность медицинского работника, оказавшего услугу object
		/// <para>(Reference('IES.V004_SPECIALITY','IDSPEC','Специальность медицинского работника, оказавшего услугу by Code'))</para>
		/// </summary>
		public const string pPRVS = "PRVS";

		/// <summary>
		/// Ссылка на состав законченного случая
		/// </summary>
		public const string pSchetSluch = "SchetSluch";

		/// <summary>
		/// Reference to the Специальность по V015 object
		/// <para>(Reference('IES.V015_MEDSPEC','ID','Специальность по V015'))</para>
		/// </summary>
		public const string pPRVS2 = "PRVS2";

		/// <summary>
		/// Reference to the МКБ object
		/// <para>(Reference('IES.MKB','ID','МКБ'))</para>
		/// </summary>
		public const string pMkb = "Mkb";

		/// <summary>
		/// Reference to the Специалист, выполнивший работу (оказавший услугу) object
		/// <para>(Reference('IES.V021_MED_SPEC','ID','Специалист, выполнивший работу (оказавший услугу)'))</para>
		/// </summary>
		public const string pPRVS3 = "PRVS3";

		/// <summary>
		/// Reference to the Медицинская организация оказавшая медицинскую помощь object
		/// <para>(Reference('IES.F033_SPMO','ID','Медицинская организация оказавшая медицинскую помощь'))</para>
		/// </summary>
		public const string pF033Spmo = "F033Spmo";

		/// <summary>
		/// The collection of "Параметры законченного случая" child objects
		/// <para>(Referrer('IES','SCHET_SLUCH_SUMVPARTS','SchetUsl','Параметры законченного случая'))</para>
		/// </summary>
		public const string cSchetSluchSumvparts = "SchetSluchSumvparts";

		/// <summary>
		/// The collection of "" child objects
		/// <para>(Referrer('IES','MR_USL_N','SchetUsl','\r\b'))</para>
		/// </summary>
		public const string cMrUslNs = "MrUslNs";

		/// <summary>
		/// The collection of "Использованное лекарственное средство" child objects
		/// <para>(Referrer('IES','SCHET_USL_MED_DEV','SchetUslMedDev.SchetUslID','Использованное лекарственное средство'))</para>
		/// </summary>
		public const string cSchetUslMedDevs = "SchetUslMedDevs";

		/// <summary>
		/// Description of the SCHET_USL object
		/// </summary>
		public const string ObjectDescription = "Базовый счет-реестр услуг";

		/// <summary>
		/// Entity name of the SCHET_USL object
		/// </summary>
		public const string _Entity = "IES.SCHET_USL";

		#endregion

		#region ClassConstructors - конструкторы класса

		/// <summary>
		/// Standard constructor
		/// </summary>
		public SCHET_USL() : base(_Entity)
    	{
    	}
    	
    	/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="DataName">Unique data name</param>
    	protected SCHET_USL(string DataName) : base(DataName)
    	{
    	}
    	
    	
		/// <summary>
		/// Constructor based on Primary Key(s) value(s)
		/// </summary>
		/// <param name="od">The ObjectDescription for this BaseObject</param>
		/// <param name="apartment">The Apartment of this BaseObject</param>
		/// <param name="pkValue">The primary key value of object to be retrieved</param>
		protected SCHET_USL(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		

    	/// <summary>
		/// Constructor based on serialized object
		/// </summary>
		/// <param name="info">The SerializationInfo structure that contains all the information necessary to serialize the object</param>
		/// <param name="context">The StreamingContext structure that contains the source and destination of the serialized stream associated with the object</param>
		protected SCHET_USL( SerializationInfo info, StreamingContext context ) : base(info, context)
		{
		}
    	
    	/// <summary>
    	/// Get new instance of SCHET_USL type.
    	/// </summary>
    	/// <param name="od">The ObjentDescription of new object</param>
    	/// <param name="apartment">The Apartment of new object</param>
    	/// <param name="pkValue">Primary Key value of new object</param>
		/// <returns>New instance of SCHET_USL</returns>
    	protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    	{
    	    // Factory override used by the kernel when it builds a SCHET_USL for a key. It must
    	    // return this type so that the typed casts in GetInstance hold.
    	    return new SCHET_USL(od, apartment, pkValue);
    	} 
    	
    	/// <summary>
    	/// Get new instance of SCHET_USL type.
    	/// </summary>
    	/// <returns>New instance of SCHET_USL</returns>
    	protected override BaseObject KernelGetObject()
    	{
    	    // Parameterless factory. It reuses this instance's DataName, so the new object carries
    	    // the same data name rather than _Entity.
    	    return new SCHET_USL(this.DataName);
    	}
        
		#endregion //ClassConstructors

	#region Fields

		/// <summary>
		/// Get Local identifier of the SCHET_USL object
		/// <para>(GuidField)</para>
		/// </summary>
		public GuidField SchetUslID
		{
			get
			{
				// Each accessor casts the field found under its alias constant. If the alias and
				// the stored field type differ, the cast throws InvalidCastException at the first
				// read.
				return (GuidField) this.Fields[aSchetUslID];
			}
		}

		/// <summary>
		/// Get Идентификатор услуги страхового случая
		/// <para>(StringField)</para>
		/// </summary>
		public StringField IDSERV
		{
			get
			{
				return (StringField) this.Fields[aIDSERV];
			}
		}

		/// <summary>
		/// Get Код медицинской организации
		/// <para>(StringField)</para>
		/// </summary>
		public StringField LPU
		{
			get
			{
				return (StringField) this.Fields[aLPU];
			}
		}

		/// <summary>
		/// Get Дата начала выполнения услуги
		/// <para>(DateTimeField)</para>
		/// </summary>
		public DateTimeField DATE_IN
		{
			get
			{
				return (DateTimeField) this.Fields[aDATE_IN];
			}
		}

		/// <summary>
		/// Get Дата окончания выполнения услуги
		/// <para>(DateTimeField)</para>
		/// </summary>
		public DateTimeField DATE_OUT
		{
			get
			{
				return (DateTimeField) this.Fields[aDATE_OUT];
			}
		}

		/// <summary>
		/// Get Диагноз
		/// <para>(StringField)</para>
		/// </summary>
		public StringField DS
		{
			get
			{
				return (StringField) this.Fields[aDS];
			}
		}

		/// <summary>
		/// Get Количество услуг.
		/// При количестве услуг  > 1 количество вычисляется по следующим правилам
		/// - если раскодированная COMENTU содержит “Количество раз выполнения услуги: N” или “Количество услуг: N” или “Количество дней выполнения услуги: N” или “Количество платежей: N”,где N это целое число от 1 и выше, то значение берется из COMENTU.Пример “Количество раз выполнения услуги: 2”, значит KOL_USL = 2.
		/// - иначе, KOL_USL = ["Количество пациентов" распознанных в COMENTU]*[“Количество законченных случаев” распознанных в COMENTU]*[“Длительность” распознанных из COMENTU и приведенных к месяцам по правилам из таблицы ниже, округленных до целого в большую сторону]
		/// Если KOL_USL < 1, то KOL_USL = 1.
		/// <para>(DecimalField)</para>
		/// </summary>
		public DecimalField KOL_USL
		{
			get
			{
				// The cast is to DecimalField, so the count may be fractional in storage, even
				// though the described rule yields whole numbers of at least 1.
				return (DecimalField) this.Fields[aKOL_USL];
			}
		}

		/// <summary>
		/// Get Цена единицы
		/// <para>(DecimalField)</para>
		/// </summary>
		public DecimalField TARIF
		{
			get
			{
				return (DecimalField) this.Fields[aTARIF];
			}
		}

		/// <summary>
		/// Get Стоимость
		/// <para>(DecimalField)</para>
		/// </summary>
		public DecimalField SUMV_USL
		{
			get
			{
				// Stored as its own field next to KOL_USL and TARIF. Nothing in this class derives
				// it from them.
				return (DecimalField) this.Fields[aSUMV_USL];
			}
		}

		/// <summary>
		/// Get Комментарий
		/// <para>(StringField)</para>
		/// </summary>
		public StringField COMENTU
		{
			get
			{
				return (StringField) this.Fields[aCOMENTU];
			}
		}

		/// <summary>
		/// Get Code of medical service
		/// <para>(StringField)</para>
		/// </summary>
		public StringField USL
		{
			get
			{
				return (StringField) this.Fields[aUSL];
			}
		}

		/// <summary>
		/// Get Вид врачебного мероприятия по коду МУ 2.0
		/// <para>(StringField)</para>
		/// </summary>
		public StringField VID_VME
		{
			get
			{
				return (StringField) this.Fields[aVID_VME];
			}
		}

		/// <summary>
		/// Get Код медицинской услуги
		/// <para>(StringField)</para>
		/// </summary>
		public StringField CODE_USL
		{
			get
			{
				return (StringField) this.Fields[aCODE_USL];
			}
		}

		/// <summary>
		/// Get Профиль медицинской помощи по коду V002
		/// <para>(IntField)</para>
		/// </summary>
		public IntField PROFIL_M
		{
			get
			{
				return (IntField) this.Fields[aPROFIL_M];
			}
		}

		/// <summary>
		/// Get Код медицинской организации по F002 при оказании услуг в другой МО
		/// <para>(StringField)</para>
		/// </summary>
		public StringField LPU_1
		{
			get
			{
				return (StringField) this.Fields[aLPU_1];
			}
		}

		/// <summary>
		/// Get Детализация по базовой программе ОМС
		/// <para>(ChoiceField)</para>
		/// </summary>
		public ChoiceField DET
		{
			get
			{
				// Read through the ChoiceField under the DET alias. The values declared for it in
				// _DET are 0 and 1.
				return (ChoiceField) this.Fields[chDET];
			}
		}

		/// <summary>
		/// Get or set Профиль медицинской помощи object.
		/// </summary>
		/// <value>The <see cref="V002_PROFILE"/> instance</value>
		[XmlIgnore()]
		public V002_PROFILE PROFIL
		{
			get
			{
				// The reference getter casts the field's Value. An unset reference gives null, and
				// a stored object of another type throws on the cast.
				return (V002_PROFILE) this.Fields[pPROFIL].Value;
			}
			set
			{
				// The setter writes the object into the field's Value. No type check happens here
				// beyond the property's declared type.
				this.Fields[pPROFIL].Value = value;
			}
		}

		/// <summary>
		/// Get or set Специальность медицинского работника, оказавшего услугу object.
		/// </summary>
		/// <value>The <see cref="V004_SPECIALITY"/> instance</value>
		[XmlIgnore()]
		public V004_SPECIALITY PRVS
		{
			get
			{
				return (V004_SPECIALITY) this.Fields[pPRVS].Value;
			}
			set
			{
				this.Fields[pPRVS].Value = value;
			}
		}

		/// <summary>
		/// Get or set Ссылка на состав законченного случая object.
		/// </summary>
		/// <value>The <see cref="SCHET_SLUCH"/> instance</value>
		[XmlIgnore()]
		public SCHET_SLUCH SchetSluch
		{
			get
			{
				return (SCHET_SLUCH) this.Fields[pSchetSluch].Value;
			}
			set
			{
				this.Fields[pSchetSluch].Value = value;
			}
		}

		/// <summary>
		/// Get or set Специальность по V015 object.
		/// </summary>
		/// <value>The <see cref="V015_MEDSPEC"/> instance</value>
		[XmlIgnore()]
		public V015_MEDSPEC PRVS2
		{
			get
			{
				return (V015_MEDSPEC) this.Fields[pPRVS2].Value;
			}
			set
			{
				this.Fields[pPRVS2].Value = value;
			}
		}

		/// <summary>
		/// Get or set Специалист, выполнивший работу (оказавший услугу) object.
		/// </summary>
		/// <value>The <see cref="V021_MED_SPEC"/> instance</value>
		[XmlIgnore()]
		public V021_MED_SPEC PRVS3
		{
			get
			{
				return (V021_MED_SPEC) this.Fields[pPRVS3].Value;
			}
			set
			{
				this.Fields[pPRVS3].Value = value;
			}
		}

		/// <summary>
		/// Get or set Медицинская организация оказавшая медицинскую помощь object.
		/// </summary>
		/// <value>The <see cref="F033_SPMO"/> instance</value>
		[XmlIgnore()]
		public F033_SPMO F033Spmo
		{
			get
			{
				return (F033_SPMO) this.Fields[pF033Spmo].Value;
			}
			set
			{
				this.Fields[pF033Spmo].Value = value;
			}
		}

		/// <summary>
		/// Get Параметры законченного случая child objects collection.
		/// </summary>
		[XmlIgnore()]
		public ChildList SchetSluchSumvparts
		{
			get
			{
				// A child collection of records that reference this service; it is exposed
				// read-only, and the list itself is changed through its own members.
				return (ChildList) this.Fields[cSchetSluchSumvparts];
			}
		}

		/// <summary>
		/// Get child objects collection.
		/// </summary>
		[XmlIgnore()]
		public ChildList MrUslNs
		{
			get
			{
				return (ChildList) this.Fields[cMrUslNs];
			}
		}

		/// <summary>
		/// Get Использованное лекарственное средство child objects collection.
		/// </summary>
		[XmlIgnore()]
		public ChildList SchetUslMedDevs
		{
			get
			{
				return (ChildList) this.Fields[cSchetUslMedDevs];
			}
		}

	#endregion //Fields

		/// <summary>
		/// Get strong typed reference to IESDataObject object by 'SchetUslID' key
		/// <para>Objects of this class provide the functionality of Базовый счет-реестр услуг object</para>
		/// </summary>
		/// <param name="isNew">True if there is no check for key value, <bf /> False otherwise</param>
		/// <param name="apartment">Apartment to search and return objects from. Current apartment if <bf />.</param>
		/// <returns>new or existing instance of IESDataObject.</returns>
		public static SCHET_USL GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// With no apartment given, the lookup falls back to the static BaseObject.GetInstance.
			// Otherwise the given apartment resolves the entity, so the object lives in that
			// apartment's scope.
			if(apartment == null)
				return (SCHET_USL) BaseObject.GetInstance(_Entity, isNew);
			else
				return (SCHET_USL) apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Get strong typed reference to IESDataObject object by 'SchetUslID' key
		/// <para>Objects of this class provide the functionality of Базовый счет-реестр услуг object</para>
		/// </summary>
		/// <param name="primaryKey">Requested IESDataObject object primary key</param>
		/// <param name="apartment">Apartment to search and return object from. When <bf /> then the current Apartment will be used.</param>
		/// <returns>Existing instance of IESDataObject if it is found, otherwise <bf />.</returns>
		public static SCHET_USL GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Lookup by primary key goes through the same apartment fallback as the isNew
			// overload. The cast assumes the entity name maps to SCHET_USL.
			if(apartment == null)
				return (SCHET_USL) BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (SCHET_USL) apartment.GetInstance(_Entity, primaryKey);
		}

		/// <summary>
		/// The Mkb reference has no XmlIgnore attribute, unlike the other references in this class.
		/// </summary>
		public MKB Mkb
		{
			get
			{
				return (MKB) this.Fields[pMkb].Value;
			}
			set
			{
				this.Fields[pMkb].Value = value;
			}
		}
		#region StepAliases - указатели полей и навигационных свойст

		/// <summary>
		/// Указатель на поле Local identifier of the SCHET_USL object<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString siaSchetUslID= new StepString("SchetUslID");

		/// <summary>
		/// Указатель на поле Идентификатор услуги страхового случая<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString siaIDSERV= new StepString("IDSERV");

		/// <summary>
		/// Указатель на поле Код медицинской организации<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString siaLPU= new StepString("LPU");

		/// <summary>
		/// Указатель на поле Дата начала выполнения услуги<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString siaDATE_IN= new StepString("DATE_IN");

		/// <summary>
		/// Указатель на поле Дата окончания выполнения услуги<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString siaDATE_OUT= new StepString("DATE_OUT");

		/// <summary>
		/// Указатель на поле Диагноз<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString siaDS= new StepString("DS");

		/// <summary>
		/// Указатель на поле Количество услуг.
		/// При количестве услуг  > 1 количество вычисляется по следующим правилам
		/// - если раскодированная COMENTU содержит “Количество раз выполнения услуги: N” или “Количество услуг: N” или “Количество дней выполнения услуги: N” или “Количество платежей: N”,где N это целое число от 1 и выше, то значение берется из COMENTU.Пример “Количество раз выполнения услуги: 2”, значит KOL_USL = 2.
		/// - иначе, KOL_USL = ["Количество пациентов" распознанных в COMENTU]*[“Количество законченных случаев” распознанных в COMENTU]*[“Длительность” распознанных из COMENTU и приведенных к месяцам по правилам из таблицы ниже, округленных до целого в большую сторону]
		/// Если KOL_USL < 1, то KOL_USL = 1.<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString siaKOL_USL= new StepString("KOL_USL");

		/// <summary>
		/// Указатель на поле Цена единицы<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString siaTARIF= new StepString("TARIF");

		/// <summary>
		/// Указатель на поле Стоимость<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString siaSUMV_USL= new StepString("SUMV_USL");

		/// <summary>
		/// Указатель на поле Комментарий<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString siaCOMENTU= new StepString("COMENTU");

		/// <summary>
		/// Указатель на поле Code of medical service<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString siaUSL= new StepString("USL");

		/// <summary>
		/// Указатель на поле Вид врачебного мероприятия по коду МУ 2.0<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString siaVID_VME= new StepString("VID_VME");

		/// <summary>
		/// Указатель на поле Код медицинской услуги<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString siaCODE_USL= new StepString("CODE_USL");

		/// <summary>
		/// Указатель на поле Профиль медицинской помощи по коду V002<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString siaPROFIL_M= new StepString("PROFIL_M");

		/// <summary>
		/// Указатель на поле Код медицинской организации по F002 при оказании услуг в другой МО<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString siaLPU_1= new StepString("LPU_1");

		/// <summary>
		/// Указатель на поле Детализация по базовой программе ОМС<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString sichDET= new StepString("DET");

		/// <summary>
		/// Указатель на ссылочное поле Reference to the Профиль медицинской помощи object<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString sipPROFIL= new StepString("PROFIL");

		/// <summary>
		/// Указатель на ссылочное поле Reference to the Специальность медицинского работника, оказавшего услугу object<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString sipPRVS= new StepString("PRVS");

		/// <summary>
		/// Указатель на ссылочное поле Reference to the Ссылка на состав законченного случая object<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString sipSchetSluch= new StepString("SchetSluch");

		/// <summary>
		/// Указатель на ссылочное поле Reference to the Специальность по V015 object<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString sipPRVS2= new StepString("PRVS2");

		/// <summary>
		/// Указатель на ссылочное поле Reference to the МКБ object<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString sipMkb= new StepString("Mkb");

		/// <summary>
		/// Указатель на ссылочное поле Reference to the Специалист, выполнивший работу (оказавший услугу) object<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString sipPRVS3= new StepString("PRVS3");

		/// <summary>
		/// Указатель на ссылочное поле Reference to the Медицинская организация оказавшая медицинскую помощь object<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString sipF033Spmo= new StepString("F033Spmo");

		/// <summary>
		/// Указатель на коллекцию дочерних объектов Параметры законченного случая child objects collection<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString sicSchetSluchSumvparts= new StepString("SchetSluchSumvparts");

		/// <summary>
		/// Указатель на коллекцию дочерних объектов  child objects collection<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString sicMrUslNs= new StepString("MrUslNs");

		/// <summary>
		/// Указатель на коллекцию дочерних объектов Использованное лекарственное средство child objects collection<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString sicSchetUslMedDevs= new StepString("SchetUslMedDevs");

		#endregion //StepAliases

		#region ConstantsValues - константы значений

		/// <summary>Values for DET field of Детализация по базовой программе ОМС</summary>
		public static class _DET
		{
			/// <summary>
			/// Constant values for DET; they must match the option values the field holds.
			/// </summary>
			public const int _0 = 0;
			public const int _1 = 1;
		}

		#endregion //ConstantsValues
	}
}
