/*
 * Holds one patient record stored under the entity name IES.ROD_ITEM on top of IESDataObject, with
 * the patient's name, birth date, registration address, diagnosis and disease codes, registry
 * dates and coded attributes. Every property is a thin view into base.Fields. Value properties
 * return the typed field object found under a string key. Reference properties read or write that
 * field's Value, cast to another entity type. The string constants are those keys, and the static
 * StepString members wrap the same keys for the GEst.Expression types. Instances come from the
 * GetInstance overloads, and the two KernelGetObject overrides let the base produce objects of
 * this concrete type.
 */
using System;
using System.Data.Common;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Сведения о лицах, взятых на учет с впервые выявленной 3-4 стадией онкологических заболеваний.
	/// </summary>
	[Serializable]
	public class ROD_ITEM : IESDataObject
	{
		/// <summary>
		/// Keys into base.Fields. Prefix a marks keys read through typed value fields, ch marks the
		/// one choice field, and p marks fields whose Value holds another entity. Each property
		/// finds its field only through these strings, so changing a value here changes which field
		/// the property reads.
		/// </summary>
		public const string aRodItemID = "RodItemID";
		public const string aFAM = "FAM";
		public const string aIM = "IM";
		public const string aOT = "OT";
		public const string aDR = "DR";
		public const string aREGION = "REGION";
		public const string aTOWN = "TOWN";
		public const string aTYPE_STREET = "TYPE_STREET";
		public const string aSTREET = "STREET";
		public const string aBUILDING = "BUILDING";
		public const string aFLAT = "FLAT";
		public const string aDS_KOD = "DS_KOD";
		public const string aDS_NAME = "DS_NAME";
		public const string aDATE_ESTABL = "DATE_ESTABL";
		public const string aDATE_DEATH = "DATE_DEATH";
		public const string aDISEASE_KOD = "DISEASE_KOD";
		public const string aDISEASE_NAME = "DISEASE_NAME";
		public const string aID_ONKO = "ID_ONKO";
		public const string aHOME = "HOME";
		public const string aREG_DATE = "REG_DATE";
		public const string aGET_ON_DATE = "GET_ON_DATE";
		public const string aGET_ON_TYPE_NAME = "GET_ON_TYPE_NAME";
		public const string aWAS_GET_TYPE_NAME = "WAS_GET_TYPE_NAME";
		public const string aTUMOR_DETECT_DETAIL_NAME = "TUMOR_DETECT_DETAIL_NAME";
		public const string aCLINIC_GROUP_NAME = "CLINIC_GROUP_NAME";
		public const string aDS_CONFIRM_NAME = "DS_CONFIRM_NAME";
		public const string aDATE_FIRST_TREATMENT = "DATE_FIRST_TREATMENT";
		public const string aGET_OFF_DATE = "GET_OFF_DATE";
		public const string aSTAGE_NAME = "STAGE_NAME";
		public const string aBASE_LATE_DIAG_NAME = "BASE_LATE_DIAG_NAME";
		public const string aMORF_TYPE_CODE = "MORF_TYPE_CODE";
		public const string aMORF_TYPE_NAME = "MORF_TYPE_NAME";
		/// <summary>
		/// The only choice-typed key; the codes it takes are listed as constants in the nested _SEX
		/// class.
		/// </summary>
		public const string chSEX = "SEX";
		/// <summary>
		/// Keys for reference fields. The getters cast the field's Value to an entity type, so
		/// whatever is stored under each key must be that type or null.
		/// </summary>
		public const string pRodFile = "RodFile";
		public const string pF003Mo = "F003Mo";
		public const string pGET_ON_TYPE_CODE = "GET_ON_TYPE_CODE";
		public const string pWAS_GET_TYPE_CODE = "WAS_GET_TYPE_CODE";
		public const string pTUMOR_DETECT_DETAIL_CODE = "TUMOR_DETECT_DETAIL_CODE";
		public const string pCLINIC_GROUP_CODE = "CLINIC_GROUP_CODE";
		public const string pSTAGE_CODE = "STAGE_CODE";
		public const string pDS_CONFIRM_CODE = "DS_CONFIRM_CODE";
		public const string pBASE_LATE_DIAG_CODE = "BASE_LATE_DIAG_CODE";
		public const string pPRIMARILY_MULTIPLE = "PRIMARILY_MULTIPLE";
		public const string pSIDE_OF_DEFEAT = "SIDE_OF_DEFEAT";
		/// <summary>
		/// Same text as the class summary; nothing in this class reads it.
		/// </summary>
		public const string ObjectDescription = "Сведения о лицах, взятых на учет с впервые выявленной 3-4 стадией онкологических заболеваний";
		/// <summary>
		/// Entity name used by both GetInstance overloads. The public constructor repeats the same
		/// text as a separate literal, so renaming the entity means changing both.
		/// </summary>
		public const string _Entity = "IES.ROD_ITEM";

		/// <summary>
		/// Creates an object bound to the fixed entity name.
		/// </summary>
		public ROD_ITEM() 
            : base(@"IES.ROD_ITEM") 
        {
		}
		/// <summary>
		/// Creates an object bound to any data name. KernelGetObject() uses it to carry the current
		/// DataName over to a fresh instance.
		/// </summary>
		protected ROD_ITEM(string DataName) 
            : base(DataName) 
        {
		}
		/// <summary>
		/// Creates an object for a given description, apartment and key value; within this class
		/// only KernelGetObject(od, apartment, pkValue) calls it.
		/// </summary>
		protected ROD_ITEM(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
		}
		/// <summary>
		/// Deserialization constructor for the [Serializable] type. The class declares no instance
		/// fields, so the base restores everything.
		/// </summary>
		protected ROD_ITEM(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		/// <summary>
		/// Factory override that wraps the given description, apartment and key in a new ROD_ITEM,
		/// so objects produced through it are of this concrete type.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new ROD_ITEM(od, apartment, pkValue);
		}

		/// <summary>
		/// Parameterless factory override that returns an empty ROD_ITEM carrying this instance's
		/// DataName rather than the fixed IES.ROD_ITEM, so an object created under another data
		/// name keeps that name.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new ROD_ITEM(this.DataName);
		}

		#region Поля-идентификаторы

        #region .Поле RodItemID
        /// <summary>
        /// Поле RodItemID (guid)
        /// </summary>
        public GuidField RodItemID
        {
            get
            {
                // Returns the field object itself, not its value. The cast throws
                // InvalidCastException if the field stored under RodItemID is not a GuidField.
                return (GuidField)base.Fields[aRodItemID];
            }
        }
        #endregion

        #region .Поле FAM
        /// <summary>
        /// Фамилия пациента
        /// </summary>
        public StringField FAM
        {
            get
            {
                // Surname, first name (IM) and patronymic (OT) are three separate StringFields.
                // Nothing here joins or checks them, so callers build a full name themselves.
                return (StringField)base.Fields[aFAM];
            }
        }
        #endregion

        #region .Поле IM
        /// <summary>
        /// Имя пациента
        /// </summary>
        public StringField IM
        {
            get
            {
                return (StringField)base.Fields[aIM];
            }
        }
        #endregion

        #region .Поле OT
        /// <summary>
        /// Отчество пациента
        /// </summary>
        public StringField OT
        {
            get
            {
                return (StringField)base.Fields[aOT];
            }
        }
        #endregion

        #region .Поле DR
        /// <summary>
        /// Дата рождения пациента
        /// </summary>
        public DateTimeField DR
        {
            get
            {
                // Each call does a fresh keyed lookup in base.Fields rather than caching the
                // field, the same as every other property here.
                return (DateTimeField)base.Fields[aDR];
            }
        }
        #endregion

        #region .Поле REGION
        /// <summary>
        /// Код региона адреса регистрации пациента
        /// </summary>
        public StringField REGION
        {
            get
            {
                // REGION, TOWN, TYPE_STREET, STREET, BUILDING and FLAT make up the registration
                // address as six independent string fields; no formatting or validation is applied
                // here.
                return (StringField)base.Fields[aREGION];
            }
        }
        #endregion

        #region .Поле TOWN
        /// <summary>
        /// Код города адреса регистрации пациента
        /// </summary>
        public StringField TOWN
        {
            get
            {
                return (StringField)base.Fields[aTOWN];
            }
        }
        #endregion

        #region .Поле TYPE_STREET
        /// <summary>
        /// Тип улицы адреса регистрации пациента (улица, переулок и т.д.)
        /// </summary>
        public StringField TYPE_STREET
        {
            get
            {
                return (StringField)base.Fields[aTYPE_STREET];
            }
        }
        #endregion

        #region .Поле STREET
        /// <summary>
        /// Улица адреса регистрации пациента
        /// </summary>
        public StringField STREET
        {
            get
            {
                return (StringField)base.Fields[aSTREET];
            }
        }
        #endregion

        #region .Поле BUILDING
        /// <summary>
        /// Дом адреса регистрации пациента
        /// </summary>
        public StringField BUILDING
        {
            get
            {
                return (StringField)base.Fields[aBUILDING];
            }
        }
        #endregion

        #region .Поле FLAT
        /// <summary>
        /// Квартира адреса регистрации пациента
        /// </summary>
        public StringField FLAT
        {
            get
            {
                return (StringField)base.Fields[aFLAT];
            }
        }
        #endregion

        #region .Поле DS_KOD
        /// <summary>
        /// Код диагноза впервые установленного онкологического заболевания
        /// </summary>
        public StringField DS_KOD
        {
            get
            {
                // The diagnosis code and its full name (DS_NAME) are two plain strings, so
                // changing the code through this class does not update the name.
                return (StringField)base.Fields[aDS_KOD];
            }
        }
        #endregion

        #region .Поле DS_NAME
        /// <summary>
        /// Полное название диагноза впервые установленного онкологического заболевания
        /// </summary>
        public StringField DS_NAME
        {
            get
            {
                return (StringField)base.Fields[aDS_NAME];
            }
        }
        #endregion

        #region .Поле DATE_ESTABL
        /// <summary>
        /// DATE_ESTABL (datetime)
        /// </summary>
        public DateTimeField DATE_ESTABL
        {
            get
            {
                // Reads and writes go through the returned DateTimeField. This class adds no range
                // or ordering checks between DATE_ESTABL, DATE_DEATH and the registry dates.
                return (DateTimeField)base.Fields[aDATE_ESTABL];
            }
        }
        #endregion

        #region .Поле DATE_DEATH
        /// <summary>
        /// DATE_DEATH (datetime)
        /// </summary>
        public DateTimeField DATE_DEATH
        {
            get
            {
                return (DateTimeField)base.Fields[aDATE_DEATH];
            }
        }
        #endregion

        #region .Поле DISEASE_KOD
        /// <summary>
        /// Код заболевания впервые установленного онкологического заболевания
        /// </summary>
        public StringField DISEASE_KOD
        {
            get
            {
                // A second code/name pair beside DS_KOD/DS_NAME. The two pairs are separate fields
                // with no link enforced here.
                return (StringField)base.Fields[aDISEASE_KOD];
            }
        }
        #endregion

        #region .Поле DISEASE_NAME
        /// <summary>
        /// Название заболевания впервые установленного онкологического заболевания
        /// </summary>
        public StringField DISEASE_NAME
        {
            get
            {
                return (StringField)base.Fields[aDISEASE_NAME];
            }
        }
        #endregion

        #region .Поле ID_ONKO
        /// <summary>
        /// ID_ONKO (string)
        /// </summary>
        public StringField ID_ONKO
        {
            get
            {
                // Plain string field; this class imposes no format on it.
                return (StringField)base.Fields[aID_ONKO];
            }
        }
        #endregion

        #region .Поле HOME
        /// <summary>
        /// Поле HOME (string)
        /// </summary>
        public StringField HOME
        {
            get
            {
                return (StringField)base.Fields[aHOME];
            }
        }
        #endregion

        #region .Поле REG_DATE
        /// <summary>
        /// Дата регистрации заболевания (взятия на учет)
        /// </summary>
        public DateTimeField REG_DATE
        {
            get
            {
                // REG_DATE (disease registration) and GET_ON_DATE (entry into the regional
                // registry) are separate fields; nothing here keeps them equal or ordered.
                return (DateTimeField)base.Fields[aREG_DATE];
            }
        }
        #endregion

        #region .Поле GET_ON_DATE
        /// <summary>
        /// Дата взятия пациента на учет в Региональном канцер регистре
        /// </summary>
        public DateTimeField GET_ON_DATE
        {
            get
            {
                return (DateTimeField)base.Fields[aGET_ON_DATE];
            }
        }
        #endregion

        #region .Поле GET_ON_TYPE_NAME
        /// <summary>
        /// Тип взятия на учет в Региональном канцер регистре
        /// </summary>
        public StringField GET_ON_TYPE_NAME
        {
            get
            {
                // Text half of a code/name pair whose code lives in the GET_ON_TYPE_CODE reference
                // field. WAS_GET_TYPE, TUMOR_DETECT_DETAIL, CLINIC_GROUP, DS_CONFIRM, STAGE and
                // BASE_LATE_DIAG are split the same way. Setting a code reference does not rewrite
                // the matching name string in this class.
                return (StringField)base.Fields[aGET_ON_TYPE_NAME];
            }
        }
        #endregion

        #region .Поле WAS_GET_TYPE_NAME
        /// <summary>
        /// Взят ли на учет ранее в каком либо РОНЦ
        /// </summary>
        public StringField WAS_GET_TYPE_NAME
        {
            get
            {
                return (StringField)base.Fields[aWAS_GET_TYPE_NAME];
            }
        }
        #endregion

        #region .Поле TUMOR_DETECT_DETAIL_NAME
        /// <summary>
        /// Выявление опухоли
        /// </summary>
        public StringField TUMOR_DETECT_DETAIL_NAME
        {
            get
            {
                return (StringField)base.Fields[aTUMOR_DETECT_DETAIL_NAME];
            }
        }
        #endregion

        #region .Поле CLINIC_GROUP_NAME
        /// <summary>
        /// Группа заболевания
        /// </summary>
        public StringField CLINIC_GROUP_NAME
        {
            get
            {
                return (StringField)base.Fields[aCLINIC_GROUP_NAME];
            }
        }
        #endregion

        #region .Поле DS_CONFIRM_NAME
        /// <summary>
        /// Основание диагноза
        /// </summary>
        public StringField DS_CONFIRM_NAME
        {
            get
            {
                return (StringField)base.Fields[aDS_CONFIRM_NAME];
            }
        }
        #endregion

        #region .Поле DATE_FIRST_TREATMENT
        /// <summary>
        /// DATE_FIRST_TREATMENT (datetime)
        /// </summary>
        public DateTimeField DATE_FIRST_TREATMENT
        {
            get
            {
                // Another independent date; nothing here checks it against the registration or
                // registry dates.
                return (DateTimeField)base.Fields[aDATE_FIRST_TREATMENT];
            }
        }
        #endregion

        #region .Поле GET_OFF_DATE
        /// <summary>
        /// Поле GET_OFF_DATE (datetime)
        /// </summary>
        public DateTimeField GET_OFF_DATE
        {
            get
            {
                // No check here requires GET_OFF_DATE to fall after GET_ON_DATE, or requires it to
                // be set at all.
                return (DateTimeField)base.Fields[aGET_OFF_DATE];
            }
        }
        #endregion

        #region .Поле STAGE_NAME
        /// <summary>
        /// Стадия/фаза заболевания
        /// </summary>
        public StringField STAGE_NAME
        {
            get
            {
                return (StringField)base.Fields[aSTAGE_NAME];
            }
        }
        #endregion

        #region .Поле BASE_LATE_DIAG_NAME
        /// <summary>
        /// Основание для поздней диагностики
        /// </summary>
        public StringField BASE_LATE_DIAG_NAME
        {
            get
            {
                return (StringField)base.Fields[aBASE_LATE_DIAG_NAME];
            }
        }
        #endregion

        #region .Поле MORF_TYPE_CODE
        /// <summary>
        /// Поле MORF_TYPE_CODE (string)
        /// </summary>
        public StringField MORF_TYPE_CODE
        {
            get
            {
                // Unlike the other *_CODE entries, the morphology code is a plain StringField
                // rather than a ROD_DIRECTORIES reference. It has no setter and is changed through
                // the returned field.
                return (StringField)base.Fields[aMORF_TYPE_CODE];
            }
        }
        #endregion

        #region .Поле MORF_TYPE_NAME
        /// <summary>
        /// Верифицированный гистологический тип морфологии диагноза (порядок следования определен по морфологическому коду)
        /// </summary>
        public StringField MORF_TYPE_NAME
        {
            get
            {
                return (StringField)base.Fields[aMORF_TYPE_NAME];
            }
        }
        #endregion

        #region .Поле SEX
        /// <summary>
        /// Пол пациента
        /// </summary>
        public ChoiceField SEX
        {
            get
            {
                // Returns the choice field whose named codes sit in _SEX, 1 and 2. The cast throws
                // if the field under SEX is not a ChoiceField.
                return (ChoiceField)base.Fields[chSEX];
            }
        }
        #endregion

        #endregion

        #region Поля-объекты

        #region .Поле RodFile
        /// <summary>
        /// Загруженный реестр
        /// </summary>
        public ROD_FILE RodFile
        {
            get
            {
                // Reads the referenced ROD_FILE from the field's Value. A null Value comes back as
                // null; a Value of any other type throws InvalidCastException.
                return (ROD_FILE)base.Fields[pRodFile].Value;
            }
            set
            {
                // Writes the reference straight into the field's Value. No back-link on the
                // ROD_FILE side is maintained by this class.
                base.Fields[pRodFile].Value = value;
            }
        }
        #endregion

        #region .Поле F003Mo
        /// <summary>
        /// F003Mo (number)
        /// </summary>
        public F003_MO F003Mo
        {
            get
            {
                // Same read pattern, typed as F003_MO; a null Value passes through as null.
                return (F003_MO)base.Fields[pF003Mo].Value;
            }
            set
            {
                base.Fields[pF003Mo].Value = value;
            }
        }
        #endregion

        #region .Поле GET_ON_TYPE_CODE
        /// <summary>
        /// ROD_DIRECTORIES (number)
        /// </summary>
        public ROD_DIRECTORIES GET_ON_TYPE_CODE
        {
            get
            {
                // This property and the eight after it, through SIDE_OF_DEFEAT, all share the
                // ROD_DIRECTORIES type. A wrong p-key here would still compile and cast without
                // error, because only the key constant tells them apart.
                return (ROD_DIRECTORIES)base.Fields[pGET_ON_TYPE_CODE].Value;
            }
            set
            {
                // Only the code reference changes; GET_ON_TYPE_NAME keeps its old text unless it
                // is set separately.
                base.Fields[pGET_ON_TYPE_CODE].Value = value;
            }
        }
        #endregion

        #region .Поле WAS_GET_TYPE_CODE
        /// <summary>
        /// ROD_DIRECTORIES (number)
        /// </summary>
        public ROD_DIRECTORIES WAS_GET_TYPE_CODE
        {
            get
            {
                return (ROD_DIRECTORIES)base.Fields[pWAS_GET_TYPE_CODE].Value;
            }
            set
            {
                base.Fields[pWAS_GET_TYPE_CODE].Value = value;
            }
        }
        #endregion

        #region .Поле TUMOR_DETECT_DETAIL_CODE
        /// <summary>
        /// ROD_DIRECTORIES (number)
        /// </summary>
        public ROD_DIRECTORIES TUMOR_DETECT_DETAIL_CODE
        {
            get
            {
                return (ROD_DIRECTORIES)base.Fields[pTUMOR_DETECT_DETAIL_CODE].Value;
            }
            set
            {
                base.Fields[pTUMOR_DETECT_DETAIL_CODE].Value = value;
            }
        }
        #endregion

        #region .Поле CLINIC_GROUP_CODE
        /// <summary>
        /// ROD_DIRECTORIES (number)
        /// </summary>
        public ROD_DIRECTORIES CLINIC_GROUP_CODE
        {
            get
            {
                return (ROD_DIRECTORIES)base.Fields[pCLINIC_GROUP_CODE].Value;
            }
            set
            {
                base.Fields[pCLINIC_GROUP_CODE].Value = value;
            }
        }
        #endregion

        #region .Поле STAGE_CODE
        /// <summary>
        /// ROD_DIRECTORIES (number)
        /// </summary>
        public ROD_DIRECTORIES STAGE_CODE
        {
            get
            {
                return (ROD_DIRECTORIES)base.Fields[pSTAGE_CODE].Value;
            }
            set
            {
                base.Fields[pSTAGE_CODE].Value = value;
            }
        }
        #endregion

        #region .Поле DS_CONFIRM_CODE
        /// <summary>
        /// ROD_DIRECTORIES (number)
        /// </summary>
        public ROD_DIRECTORIES DS_CONFIRM_CODE
        {
            get
            {
                return (ROD_DIRECTORIES)base.Fields[pDS_CONFIRM_CODE].Value;
            }
            set
            {
                base.Fields[pDS_CONFIRM_CODE].Value = value;
            }
        }
        #endregion

        #region .Поле BASE_LATE_DIAG_CODE
        /// <summary>
        /// ROD_DIRECTORIES (number)
        /// </summary>
        public ROD_DIRECTORIES BASE_LATE_DIAG_CODE
        {
            get
            {
                return (ROD_DIRECTORIES)base.Fields[pBASE_LATE_DIAG_CODE].Value;
            }
            set
            {
                base.Fields[pBASE_LATE_DIAG_CODE].Value = value;
            }
        }
        #endregion

        #region .Поле PRIMARILY_MULTIPLE
        /// <summary>
        /// ROD_DIRECTORIES (number)
        /// </summary>
        public ROD_DIRECTORIES PRIMARILY_MULTIPLE
        {
            get
            {
                // Unlike the earlier code references, PRIMARILY_MULTIPLE and SIDE_OF_DEFEAT have
                // no matching name string field.
                return (ROD_DIRECTORIES)base.Fields[pPRIMARILY_MULTIPLE].Value;
            }
            set
            {
                base.Fields[pPRIMARILY_MULTIPLE].Value = value;
            }
        }
        #endregion

        #region .Поле SIDE_OF_DEFEAT
        /// <summary>
        /// ROD_DIRECTORIES (number)
        /// </summary>
        public ROD_DIRECTORIES SIDE_OF_DEFEAT
        {
            get
            {
                return (ROD_DIRECTORIES)base.Fields[pSIDE_OF_DEFEAT].Value;
            }
            set
            {
                base.Fields[pSIDE_OF_DEFEAT].Value = value;
            }
        }
        #endregion

        #endregion

        #region Поля-ссылки
        /// <summary>
        /// Creates or fetches an instance through the inherited static GetInstance when no
        /// apartment is given, otherwise through the apartment. With no arguments this overload
        /// wins with isNew true, so ROD_ITEM.GetInstance() becomes GetInstance("IES.ROD_ITEM",
        /// true). A bool argument always binds here, never to the primary-key overload.
        /// </summary>
        public static ROD_ITEM GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // The is null test ignores any user-defined equality on Apartment. The explicit cast
            // throws if the factory returns another type.
            return apartment is null ? (ROD_ITEM)GetInstance(_Entity, isNew) : (ROD_ITEM)apartment.GetInstance(_Entity, isNew);
        }
        /// <summary>
        /// Loads by key, routing through the apartment as above. Any argument whose static type is
        /// not bool, such as a Guid, int or string, resolves to this overload.
        /// </summary>
        public static ROD_ITEM GetInstance(object primaryKey, Apartment apartment = null)
        {
            return apartment is null ? (ROD_ITEM)GetInstance(_Entity, primaryKey) : (ROD_ITEM)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion

        #region Ссылки для Expression

        /// <summary>
        /// Expression handles for the value fields, one per a-key. They are built once during type
        /// initialisation and shared by all callers.
        /// </summary>
        public static readonly StepString siaRodItemID = new StepString(aRodItemID);
        public static readonly StepString siaFAM = new StepString(aFAM);
        public static readonly StepString siaIM = new StepString(aIM);
        public static readonly StepString siaOT = new StepString(aOT);
        public static readonly StepString siaDR = new StepString(aDR);
        public static readonly StepString siaREGION = new StepString(aREGION);
        public static readonly StepString siaTOWN = new StepString(aTOWN);
        public static readonly StepString siaTYPE_STREET = new StepString(aTYPE_STREET);
        public static readonly StepString siaSTREET = new StepString(aSTREET);
        public static readonly StepString siaBUILDING = new StepString(aBUILDING);
        public static readonly StepString siaFLAT = new StepString(aFLAT);
        public static readonly StepString siaDS_KOD = new StepString(aDS_KOD);
        public static readonly StepString siaDS_NAME = new StepString(aDS_NAME);
        public static readonly StepString siaDATE_ESTABL = new StepString(aDATE_ESTABL);
        public static readonly StepString siaDATE_DEATH = new StepString(aDATE_DEATH);
        public static readonly StepString siaDISEASE_KOD = new StepString(aDISEASE_KOD);
        public static readonly StepString siaDISEASE_NAME = new StepString(aDISEASE_NAME);
        public static readonly StepString siaID_ONKO = new StepString(aID_ONKO);
        public static readonly StepString siaHOME = new StepString(aHOME);
        public static readonly StepString siaREG_DATE = new StepString(aREG_DATE);
        public static readonly StepString siaGET_ON_DATE = new StepString(aGET_ON_DATE);
        public static readonly StepString siaGET_ON_TYPE_NAME = new StepString(aGET_ON_TYPE_NAME);
        public static readonly StepString siaWAS_GET_TYPE_NAME = new StepString(aWAS_GET_TYPE_NAME);
        public static readonly StepString siaTUMOR_DETECT_DETAIL_NAME = new StepString(aTUMOR_DETECT_DETAIL_NAME);
        public static readonly StepString siaCLINIC_GROUP_NAME = new StepString(aCLINIC_GROUP_NAME);
        public static readonly StepString siaDS_CONFIRM_NAME = new StepString(aDS_CONFIRM_NAME);
        public static readonly StepString siaDATE_FIRST_TREATMENT = new StepString(aDATE_FIRST_TREATMENT);
        public static readonly StepString siaGET_OFF_DATE = new StepString(aGET_OFF_DATE);
        public static readonly StepString siaSTAGE_NAME = new StepString(aSTAGE_NAME);
        public static readonly StepString siaBASE_LATE_DIAG_NAME = new StepString(aBASE_LATE_DIAG_NAME);
        public static readonly StepString siaMORF_TYPE_CODE = new StepString(aMORF_TYPE_CODE);
        public static readonly StepString siaMORF_TYPE_NAME = new StepString(aMORF_TYPE_NAME);
        /// <summary>
        /// Handle for the SEX choice field.
        /// </summary>
        public static readonly StepString sichSEX = new StepString(chSEX);

        /// <summary>
        /// Handles for the reference fields, one per p-key, in the same order as the constants.
        /// </summary>
        public static readonly StepString sipRodFile = new StepString(pRodFile);
        public static readonly StepString sipF003Mo = new StepString(pF003Mo);
        public static readonly StepString sipGET_ON_TYPE_CODE = new StepString(pGET_ON_TYPE_CODE);
        public static readonly StepString sipWAS_GET_TYPE_CODE = new StepString(pWAS_GET_TYPE_CODE);
        public static readonly StepString sipTUMOR_DETECT_DETAIL_CODE = new StepString(pTUMOR_DETECT_DETAIL_CODE);
        public static readonly StepString sipCLINIC_GROUP_CODE = new StepString(pCLINIC_GROUP_CODE);
        public static readonly StepString sipSTAGE_CODE = new StepString(pSTAGE_CODE);
        public static readonly StepString sipDS_CONFIRM_CODE = new StepString(pDS_CONFIRM_CODE);
        public static readonly StepString sipBASE_LATE_DIAG_CODE = new StepString(pBASE_LATE_DIAG_CODE);
        public static readonly StepString sipPRIMARILY_MULTIPLE = new StepString(pPRIMARILY_MULTIPLE);
        public static readonly StepString sipSIDE_OF_DEFEAT = new StepString(pSIDE_OF_DEFEAT);

        #region Ссылки для перечислимых полей

        #region _SEX
        /// <summary>
        /// Пол пациента
        /// </summary>
        public static class _SEX
		{
			/// <summary>
			/// Женский
			/// </summary>
			public const int _1 = 1;
			/// <summary>
			/// Мужской
			/// </summary>
			public const int _2 = 2;
		}
        #endregion

        #endregion

        #endregion
    }
}
