/*
 * Maps a record of the IES.EXPERT_SPECIALITY entity onto a GEst data object. String constants name
 * its attributes, typed properties read them from the inherited Fields collection, and static
 * StepString values name the same attributes for validation errors and calculation. Instances come
 * from the two GetInstance factories, which go either through BaseObject or through a given
 * Apartment, and KernelGetObject builds instances of this class. Initialize stamps DATE_RED with
 * today's date. InternalValidate demands at least one inclusion reason and exactly one workplace
 * source. CalculateAttribute builds NAIM_KAT and NAIM_STEP by joining the descriptions referenced
 * from two child lists.
 */
using System;
using System.Data;
using System.Runtime.CompilerServices;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;

namespace IXRARIX.Entities
{
    /// <summary>
    ///		<b>Специализация врача эксперта</b>
    /// </summary>
    [Serializable]
    public class EXPERT_SPECIALITY: IESDataObject
    {
        #region Названия Атрибутов
        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public const string aExpertSpecialityID = "ExpertSpecialityID";
        /// <summary>
        /// Код организации. Заполняется из справочника МО.
        /// </summary>
        public const string aORGAN_COD = "ORGAN_COD";
        /// <summary>
        /// Телефон экперта
        /// </summary>
        public const string aPHONE = "PHONE";
        /// <summary>
        /// e-mail экперта
        /// </summary>
        public const string aE_MAIL = "E_MAIL";
        /// <summary>
        /// Наименования специальностей
        /// </summary>
        public const string aSPEC_NAMES = "SPEC_NAMES";
        /// <summary>
        /// Дата создания
        /// </summary>
        public const string aDATA_K = "DATA_K";
        /// <summary>
        /// Наименование организации, в которой работают
        /// </summary>
        public const string aORG_NAME = "ORG_NAME";
        /// <summary>
        /// Должность
        /// </summary>
        public const string aDOLGNOST = "DOLGNOST";
        /// <summary>
        /// Стаж по специальности
        /// </summary>
        public const string aSTAZH = "STAZH";
        /// <summary>
        /// Дата начала работы в данной должности в данной организации
        /// </summary>
        public const string aDATE_B = "DATE_B";
        /// <summary>
        /// Дата увольнения
        /// </summary>
        public const string aDATE_E = "DATE_E";
        /// <summary>
        /// Основание для увольнения
        /// </summary>
        public const string aNAME_E = "NAME_E";
        /// <summary>
        /// Дата последнего редактирования
        /// </summary>
        public const string aDATE_RED = "DATE_RED";
        /// <summary>
        /// Дополнительный телефон экперта
        /// </summary>
        public const string aPHONE2 = "PHONE2";
        /// <summary>
        /// Дополнительный e-mail экперта
        /// </summary>
        public const string aEMAIL2 = "EMAIL2";
        /// <summary>
        /// Возможность участия в экспертизе качества медицинской помощи:
        ///     0 – общее заключение по 7 критериям оценки качества (базовый перечень и включенные в работу КОВИД, ОНМК и ИМ);
        ///     1 – КОВИД;
        ///     2 – ОНМК;
        ///     3 – ИМ
        /// </summary>
        public const string aEKS_G = "EKS_G";
        /// <summary>
        /// Возможность участия в экспертизе качества реабилитационной помощи
        /// </summary>
        public const string aEKS_RE = "EKS_RE";

        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public const string pF004Expert = "F004Expert";
        /// <summary>
        /// Организация по месту работы (сведения о медицинской организации в лицензии)
        /// </summary>
        public const string pF003Mo = "F003Mo";
        /// <summary>
        /// Куда направлен для оказания ВМП
        /// </summary>
        public const string pR013Vnesht = "R013Vnesht";
        /// <summary>
        /// ПРИЧИНА ВКЛЮЧЕНИЯ В РЕЕСТР ЭКСПЕРТОВ
        /// </summary>
        public const string cExpertIncludes = "ExpertIncludes";
        /// <summary>
        /// ПРИЧИНА ИСКЛЮЧЕНИЯ ИЗ РЕЕСТРА ЭКСПЕРТОВ
        /// </summary>
        public const string cExpertExcludes = "ExpertExcludes";
        /// <summary>
        /// ПРЕДЫДУЩИЙ ОПЫТ РАБОТЫ В СЕКТОРЕ ОБЯЗАТЕЛЬНОГО МЕДИЦИНСКОГО СТРАХОВАНИЯ
        /// </summary>
        public const string cExpertDiploms = "ExpertDiploms";
        /// <summary>
        /// КВАЛИФИЦИРОВАН ПО СПЕЦИАЛЬНОСТИ
        /// </summary>
        public const string cExpertKategorys = "ExpertKategorys";
        /// <summary>
        /// ПОВЫШЕНИЕ КВАЛИФИКАЦИИ
        /// </summary>
        public const string cExpertCertificates = "ExpertCertificates";
        /// <summary>
        /// УЧЕНАЯ СТЕПЕНЬ
        /// </summary>
        public const string cExpertUchSts = "ExpertUchSts";
        /// <summary>
        /// ПРОФЕССИОНАЛЬНАЯ ПЕРЕПОДГОТОВКА
        /// </summary>
        public const string cExpertPrepares = "ExpertPrepares";

        /// <summary>
        /// Категории врача
        /// </summary>
        public const string aNAIM_KAT = "NAIM_KAT";
        /// <summary>
        /// Ученая степень
        /// </summary>
        public const string aNAIM_STEP = "NAIM_STEP";
        #endregion
        /// <summary>
        ///	Описание объекта
        /// </summary>
        public new const string ObjectDescription = @"Специализация врача эксперта";
        /// <summary>
        /// Имя объекта в БД
        /// </summary>
        public new const string _Entity = @"IES.EXPERT_SPECIALITY";

        #region Конструкторы
        /// <summary>
        /// Конструктор для сериализации
        /// </summary>
        public EXPERT_SPECIALITY(): base(_Entity)
        {
        }
        
        /// <summary>
        /// Конструктор для наследников класса
        /// </summary>
        protected EXPERT_SPECIALITY(string DataName): base(DataName)
        {
        }

        /// <summary>
        /// Конструктор вызывается при загрузке объекта из БД
        /// </summary>
        /// <param name="od">Описание объекта, для которого создается экземпляр BaseObject</param>
        /// <param name="apartment">Контейнер, в котором создавался объект</param>
        /// <param name="pkValue">Уникальный идентификатор в таблице</param>
        protected EXPERT_SPECIALITY(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue): base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор для дсериализации
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected EXPERT_SPECIALITY(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        #endregion

        #region служебные методы
        /// <summary>
        /// Builds an instance of this class through the loading constructor, passing the object
        /// description, apartment and primary key straight through.
        /// </summary>
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) 
		{
			return new EXPERT_SPECIALITY(od, apartment, pkValue);
		}

		/// <summary>
		/// Creates a blank instance with this instance's DataName rather than _Entity, so an object
		/// made through the protected string constructor keeps its own entity name.
		/// </summary>
		protected override BaseObject KernelGetObject() 
		{
			return new EXPERT_SPECIALITY(this.DataName);
		}

		#endregion
		#region Свойства доступа к полям
        /// <summary>
        /// Typed views over Fields, keyed by the attribute constants. Each cast throws
        /// InvalidCastException if the stored field is of another type, so a constant's field type
        /// and its property type must match.
        /// </summary>
        public GuidField ExpertSpecialityID => (GuidField)Fields[aExpertSpecialityID];
        public StringField ORGAN_COD => (StringField)Fields[aORGAN_COD];
        public StringField PHONE => (StringField)Fields[aPHONE];
        public StringField E_MAIL => (StringField)Fields[aE_MAIL];
        public StringField SPEC_NAMES => (StringField)Fields[aSPEC_NAMES];
        public DateTimeField DATA_K => (DateTimeField)Fields[aDATA_K];
        public StringField ORG_NAME => (StringField)Fields[aORG_NAME];
        public StringField DOLGNOST => (StringField)Fields[aDOLGNOST];
        public IntField STAZH => (IntField)Fields[aSTAZH];
        public DateTimeField DATE_B => (DateTimeField)Fields[aDATE_B];
        public DateTimeField DATE_E => (DateTimeField)Fields[aDATE_E];
        public StringField NAME_E => (StringField)Fields[aNAME_E];
        public DateTimeField DATE_RED => (DateTimeField)Fields[aDATE_RED];
        public StringField PHONE2 => (StringField)Fields[aPHONE2];
        public StringField EMAIL2 => (StringField)Fields[aEMAIL2];
        public IntField EKS_G => (IntField)Fields[aEKS_G];
        public IntField EKS_RE => (IntField)Fields[aEKS_RE];
        /// <summary>
        /// Reference properties keep the referenced object itself in the field's Value and cast it
        /// back on read. A null Value reads as null, which is the case InternalValidate treats as
        /// having no workplace from the directory.
        /// </summary>
        public F004_EXPERT F004Expert
        { 
            get
            { 
                return (F004_EXPERT)Fields[pF004Expert].Value;
            }
            set
            { 
                Fields[pF004Expert].Value = value;
            }
        }
        public F003_MO F003Mo
        { 
            get
            { 
                return (F003_MO)Fields[pF003Mo].Value;
            }
            set
            { 
                Fields[pF003Mo].Value = value;
            }
        }
        public R013_VNESHT R013Vnesht
        { 
            get
            { 
                return (R013_VNESHT)Fields[pR013Vnesht].Value;
            }
            set
            { 
                Fields[pR013Vnesht].Value = value;
            }
        }
        /// <summary>
        /// These return the ChildList fields themselves, not copies. InternalValidate counts
        /// ExpertIncludes, and CalculateAttribute iterates ExpertKategorys and ExpertUchSts,
        /// casting their items to EXPERT_KATEGORY and EXPERT_UCH_ST.
        /// </summary>
        public ChildList ExpertIncludes => (ChildList)Fields[cExpertIncludes];
        public ChildList ExpertExcludes => (ChildList)Fields[cExpertExcludes];
        public ChildList ExpertDiploms => (ChildList)Fields[cExpertDiploms];
        public ChildList ExpertKategorys => (ChildList)Fields[cExpertKategorys];
        public ChildList ExpertCertificates => (ChildList)Fields[cExpertCertificates];
        public ChildList ExpertUchSts => (ChildList)Fields[cExpertUchSts];
        public ChildList ExpertPrepares => (ChildList)Fields[cExpertPrepares];

        /// <summary>
        /// StepString keys built from the same attribute names. InternalValidate uses them to
        /// attach messages to a particular attribute, so they must stay in step with the string
        /// constants above.
        /// </summary>
        public static readonly StepString siaExpertSpecialityID = new StepString(aExpertSpecialityID);
        public static readonly StepString siaORGAN_COD = new StepString(aORGAN_COD);
        public static readonly StepString siaPHONE = new StepString(aPHONE);
        public static readonly StepString siaE_MAIL = new StepString(aE_MAIL);
        public static readonly StepString siaSPEC_NAMES = new StepString(aSPEC_NAMES);
        public static readonly StepString siaDATA_K = new StepString(aDATA_K);
        public static readonly StepString siaORG_NAME = new StepString(aORG_NAME);
        public static readonly StepString siaDOLGNOST = new StepString(aDOLGNOST);
        public static readonly StepString siaSTAZH = new StepString(aSTAZH);
        public static readonly StepString siaDATE_B = new StepString(aDATE_B);
        public static readonly StepString siaDATE_E = new StepString(aDATE_E);
        public static readonly StepString siaNAME_E = new StepString(aNAME_E);
        public static readonly StepString siaDATE_RED = new StepString(aDATE_RED);
        public static readonly StepString siaPHONE2 = new StepString(aPHONE2);
        public static readonly StepString siaEMAIL2 = new StepString(aEMAIL2);
        public static readonly StepString siaEKS_G = new StepString(aEKS_G);
        public static readonly StepString siaEKS_RE = new StepString(aEKS_RE);
        public static readonly StepString sipF004Expert = new StepString(pF004Expert);
        public static readonly StepString sipF003Mo = new StepString(pF003Mo);
        public static readonly StepString sipR013Vnesht = new StepString(pR013Vnesht);

        public static readonly StepString sicExpertIncludes = new StepString(cExpertIncludes);
        public static readonly StepString sicExpertExcludes = new StepString(cExpertExcludes);
        public static readonly StepString sicExpertDiploms = new StepString(cExpertDiploms);
        public static readonly StepString sicExpertKategorys = new StepString(cExpertKategorys);
        public static readonly StepString sicExpertCertificates = new StepString(cExpertCertificates);
        public static readonly StepString sicExpertUchSts = new StepString(cExpertUchSts);
        public static readonly StepString sicExpertPrepares = new StepString(cExpertPrepares);

        /// <summary>
        /// NAIM_KAT and NAIM_STEP have keys but no typed property. Their values are produced in
        /// CalculateAttribute, not stored through setters here.
        /// </summary>
        public static readonly StepString siaNAIM_KAT = new StepString(aNAIM_KAT);
        public static readonly StepString siaNAIM_STEP = new StepString(aNAIM_STEP);
        #endregion

        /// <summary>
        /// Passes isNew through and locates the entity by the name _Entity. With no apartment it
        /// uses the static BaseObject.GetInstance; otherwise it uses the given apartment. The cast
        /// throws if the returned object is not this type.
        /// </summary>
        public static EXPERT_SPECIALITY GetInstance(bool isNew = true, Apartment apartment = null)
		{
            return apartment == null
                    ? (EXPERT_SPECIALITY) BaseObject.GetInstance(_Entity, isNew)
                    : (EXPERT_SPECIALITY) apartment.GetInstance(_Entity, isNew);
        }

		/// <summary>
		/// Uses the same routing as the overload above but looks the instance up by primary key.
		/// The two overloads differ only in parameter type, so a bool argument binds to the other
		/// overload.
		/// </summary>
		public static EXPERT_SPECIALITY GetInstance(object primaryKey, Apartment apartment = null)
		{
			return apartment == null
                    ? (EXPERT_SPECIALITY) BaseObject.GetInstance(_Entity, primaryKey)
                    : (EXPERT_SPECIALITY) apartment.GetInstance(_Entity, primaryKey);
		}

        /// <summary>
        /// Base initialization runs first, and then DATE_RED is set, so this value replaces
        /// whatever the base left in that field.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            // .Date drops the time of day, so DATE_RED starts at midnight of the date
            // LocalConfiguration reports.
            DATE_RED.Value = LocalConfiguration.GetDateTime().Date;
        }

        /// <summary>
        /// Adds this entity's own rules on top of the errors the base collected and returns that
        /// same collection.
        /// </summary>
        protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
        {
            ValidateErrorsCollection errors = base.InternalValidate(context);

            // An expert record needs at least one reason for inclusion. An empty ExpertIncludes
            // list is reported against that child list.
            if (ExpertIncludes.Count == 0)
            {
                errors[this, sicExpertIncludes] = @"Должна быть минимум 1 причина добавления эксперта";
            }

            // The workplace comes either from the F003Mo directory reference or from the free-text
            // ORG_NAME. When neither is set, both attributes get the same message, so the error
            // shows on either input.
            if (F003Mo == null && ORG_NAME.IsNull)
            {
                errors[this, sipF003Mo] = @"Должно быть заполнено место работы по справочнику или в свободной форме";
                errors[this, siaORG_NAME] = @"Должно быть заполнено место работы по справочнику или в свободной форме";
            }

            // A record with both set is rejected as well, so together with the previous check
            // exactly one of the two must be filled. The two conditions cannot both hold, so at
            // most one pair of messages is written per call.
            if (F003Mo != null && !ORG_NAME.IsNull)
            {
                errors[this, sipF003Mo] = @"Нужно заполнить только одно из полей с местом работы";
                errors[this, siaORG_NAME] = @"Нужно заполнить только одно из полей с местом работы";
            }

            return errors;
        }

        /// <summary>
        /// Supplies values for the computed attributes NAIM_KAT and NAIM_STEP. Any other attribute
        /// is handed to the base implementation.
        /// </summary>
        protected override void CalculateAttribute(IObjectField of, StepString step)
        {
            // The value is read only after a case that assigns it, because the default case
            // returns before the final assignment.
            string value;
            switch (of.Description.Name)
            {
                case aNAIM_KAT:
                    // Joins the Opis descriptions of the referenced R011Kvkat records across
                    // ExpertKategorys with "; " and skips categories whose reference is null. For
                    // example, descriptions A, (none), B give "A" and then "A; B"; an empty list
                    // leaves an empty string.
                    value = string.Empty;
                    foreach (EXPERT_KATEGORY kat in ExpertKategorys)
                    {
                        if (kat.R011Kvkat != null)
                        {
                            // The separator is added only when value is already non-empty, so the
                            // first description gets no leading "; ".
                            value = $@"{value}{(value == string.Empty ? string.Empty : @"; ")}{kat.R011Kvkat.Opis.Value}";
                        }
                    }
                    break;

                case aNAIM_STEP:
                    // Applies the same joining rule to the R012Uchst references of ExpertUchSts.
                    value = string.Empty;
                    foreach (EXPERT_UCH_ST st in ExpertUchSts)
                    {
                        if (st.R012Uchst != null)
                        {
                            value = $@"{value}{(value == string.Empty ? string.Empty : @"; ")}{st.R012Uchst.Opis.Value}";
                        }
                    }
                    break;

                // Returns straight after the base call, so the assignment below does not overwrite
                // the base's result.
                default:
                    base.CalculateAttribute(of, step);
                    return;
            }

            // Writes the joined text into the field being calculated.
            of.Value = value;
        }
    }
}
