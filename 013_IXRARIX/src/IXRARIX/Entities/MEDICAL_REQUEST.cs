namespace IXRARIX.Entities
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Data.Common;
    using System.Runtime.Serialization;
    using GEst;
    using GEst.Common.Fields;
    using GEst.Common;
    using GEst.Expression;
    using Path = GEst.Expression.Path;
    using GEst.Common.Collections;
    using GEst.Description;

    /// <summary>
    /// Request for an expert examination of medical care. Fields are reached by name through
    /// Fields, so each constant below must match the attribute name in the object description or
    /// the cast getters fail at run time.
    /// </summary>
    [Serializable]
    public class MEDICAL_REQUEST : IESDataObject
    {
		/// <summary>
		/// Идентификатор заявки на проведение медицинской (или иной независимой) экспертизы
		/// </summary>
        public const string aMedicalRequestID = @"MedicalRequestID";
		/// <summary>
		/// Номер заявки на проведение экспертизы в МЭО
		/// </summary>
        public const string aNumber = @"Number";
		/// <summary>
		/// Входящая дата заявки из ТФОМС или СМО
		/// </summary>
        public const string aDate = @"Date";
		/// <summary>
		/// Начало периода лечения по заявке
		/// </summary>
        public const string aDateStart = @"DateStart";
		/// <summary>
		/// Окончание периода лечения по заявке
		/// </summary>
        public const string aDateEnd = @"DateEnd";
		/// <summary>
		/// Кол-во объектов заявки (счетов, объемов, скидок) по завке
		/// </summary>
        public const string aItemsCount = @"ItemsCount";
		/// <summary>
		/// Дата создания заявки на проведение экспертизы в МЭО
		/// </summary>
        public const string aDateCreate = @"DateCreate";
		/// <summary>
		/// Дата проведения экспертизы
		/// </summary>
        public const string aExpertiseDate = @"ExpertiseDate";
		/// <summary>
		/// дата актов по текущей заявке
		/// </summary>
        public const string aDateActs = @"DateActs";
		/// <summary>
		/// Конец экспертизы
		/// </summary>
        public const string aExpertiseStop = @"ExpertiseStop";
		/// <summary>
		/// Признак архивной записи
		/// </summary>
        public const string aIsArchive = @"IsArchive";
		/// <summary>
		/// Дата проведения экспертизы
		/// </summary>
        public const string aProvisionDate = @"ProvisionDate";
		/// <summary>
		/// Наименование счета
		/// </summary>
        public const string aDescription = @"Description";

        /// <summary>
        /// Multidisciplinary flag. It cannot be cleared once an expert group exists; see
        /// InternalValidate.
        /// </summary>
        public const string aIsMultiEKMP = @"IsMultiEKMP";

		/// <summary>
		/// Кол-во объектов заявки (счетов, объемов, скидок) по завке
		/// </summary>
        public const string aItemsCountCalc = @"ItemsCountCalc";
		/// <summary>
		/// МЭЭ
		/// </summary>
        public const string pMedicalExpertise = @"MedicalExpertise";
		/// <summary>
		/// Медицинское учреждение
		/// </summary>
        public const string pMo = @"Mo";
		/// <summary>
		/// Пользователь
		/// </summary>
        public const string pUsers = @"Users";
		/// <summary>
		/// Территориальный фонд ОМС
		/// </summary>
        public const string pTfoms = @"Tfoms";
		/// <summary>
		/// Вид контроля
		/// </summary>
        public const string pF006ControlType = @"F006ControlType";
		/// <summary>
		/// Исполнитель (при необходимости)
		/// </summary>
        public const string pWorker = @"Worker";
		/// <summary>
		/// Експерт
		/// </summary>
        public const string pF042Expert = @"F042Expert";
		/// <summary>
		/// Основной эксперт
		/// </summary>
        public const string pExpert = @"Expert";
		/// <summary>
		/// Заявка на МЭЭ
		/// </summary>
        public const string lExpertRequest = @"ExpertRequest";
		/// <summary>
		/// Счета, входящие в заявку
		/// </summary>
        public const string cMedicalExpertiseSchets = @"MedicalExpertiseSchets";
		/// <summary>
		/// Объемы и скидки, входящие в заявку
		/// </summary>
        public const string cMedicalRequestItems = @"MedicalRequestItems";
		/// <summary>
		/// Счета заявки
		/// </summary>
        public const string cMedicalRequestSchets = @"MedicalRequestSchets";
		/// <summary>
		/// Коллекция нарушений по заявке на МЭЭ
		/// </summary>
        public const string cMedicalErrors = @"MedicalErrors";
		/// <summary>
		/// Маршрутный лист по заявке
		/// </summary>
        public const string cMedicalActs = @"MedicalActs";
		/// <summary>
		/// Ведомости эксперизы по заявкам
		/// </summary>
        public const string cMainMedicalActs = @"MainMedicalActs";
		/// <summary>
		/// Экспертная группа
		/// </summary>
        public const string cMedicalRequestExperts = @"MedicalRequestExperts";
		/// <summary>
		/// Подпункты
		/// </summary>
        public const string cMedicalRequestSubitems = @"MedicalRequestSubitems";
		/// <summary>
		/// Прикрепленные документы
		/// </summary>
        public const string cMedicalRequestDocuments = @"MedicalRequestDocuments";
		/// <summary>
		/// СМО
		/// </summary>
        public const string aSMO = @"SMO";
        /// <summary>
        /// Display name of the entity.
        /// </summary>
        public const string ObjectDescription = @"Медицинская заявка";

        /// <summary>
        /// The public constructor binds to the same entity name as _Entity; keep the two strings
        /// equal.
        /// </summary>
        public MEDICAL_REQUEST() : this("IES.MEDICAL_REQUEST")
        {
        }

        protected MEDICAL_REQUEST(string DataName) : base(DataName)
        {
        }

        protected MEDICAL_REQUEST(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected MEDICAL_REQUEST(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Factory hooks let the framework create this subtype instead of the base class when it
        /// loads or clones objects.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new MEDICAL_REQUEST(od, apartment, pkValue);
        }
        protected override BaseObject KernelGetObject()
        {
            return new MEDICAL_REQUEST(this.DataName);
        }
		/// <summary>
		/// Идентификатор заявки на проведение медицинской (или иной независимой) экспертизы
		/// </summary>
		public GuidField MedicalRequestID { get { return (GuidField)Fields[aMedicalRequestID]; } }
		/// <summary>
		/// Номер заявки на проведение экспертизы в МЭО
		/// </summary>
		public IntField Number { get { return (IntField)Fields[aNumber]; } }

		/// <summary>
		/// Входящая дата заявки из ТФОМС или СМО
		/// </summary>
		public DateTimeField Date { get { return (DateTimeField)Fields[aDate]; } }
		/// <summary>
		/// Начало периода лечения по заявке
		/// </summary>
		public DateTimeField DateStart { get { return (DateTimeField)Fields[aDateStart]; } }
		/// <summary>
		/// Окончание периода лечения по заявке
		/// </summary>
		public DateTimeField DateEnd { get { return (DateTimeField)Fields[aDateEnd]; } }
		/// <summary>
		/// Кол-во объектов заявки (счетов, объемов, скидок) по завке
		/// </summary>
		public IntField ItemsCount { get { return (IntField)Fields[aItemsCount]; } }
		/// <summary>
		/// Дата создания заявки на проведение экспертизы в МЭО
		/// </summary>
		public DateTimeField DateCreate { get { return (DateTimeField)Fields[aDateCreate]; } }
		/// <summary>
		/// Дата проведения экспертизы
		/// </summary>
		public DateTimeField ExpertiseDate { get { return (DateTimeField)Fields[aExpertiseDate]; } }
		/// <summary>
		/// дата актов по текущей заявке
		/// </summary>
		public DateTimeField DateActs { get { return (DateTimeField)Fields[aDateActs]; } }
		/// <summary>
		/// Конец экспертизы
		/// </summary>
		public DateTimeField ExpertiseStop { get { return (DateTimeField)Fields[aExpertiseStop]; } }
		/// <summary>
		/// Признак архивной записи
		/// </summary>
		public BoolField IsArchive { get { return (BoolField)Fields[aIsArchive]; } }
		/// <summary>
		/// Дата проведения экспертизы
		/// </summary>
		public DateTimeField ProvisionDate { get { return (DateTimeField)Fields[aProvisionDate]; } }
		/// <summary>
		/// Наименование счета
		/// </summary>
		public StringField Description { get { return (StringField)Fields[aDescription]; } }
        /// <summary>
        /// Initialize sets this to false for new objects.
        /// </summary>
        public BoolField IsMultiEKMP { get { return (BoolField)Fields[aIsMultiEKMP]; } }

		/// <summary>
		/// МЭЭ
		/// </summary>
		public MEDICAL_EXPERTISE MedicalExpertise
		{
			// Reference getters cast the stored value directly, so a value of another type in the
			// field throws InvalidCastException; null passes through as null.
			get { return (MEDICAL_EXPERTISE)Fields[pMedicalExpertise].Value; }
			set { Fields[pMedicalExpertise].Value = value; }
		}
		/// <summary>
		/// Медицинское учреждение
		/// </summary>
		public F003_MO Mo
		{
			get { return (F003_MO)Fields[pMo].Value; }
			set { Fields[pMo].Value = value; }
		}
		/// <summary>
		/// Пользователь
		/// </summary>
		public USERS Users
		{
			get { return (USERS)Fields[pUsers].Value; }
			set { Fields[pUsers].Value = value; }
		}
		/// <summary>
		/// Территориальный фонд ОМС
		/// </summary>
		public F001_TFOMS Tfoms
		{
			get { return (F001_TFOMS)Fields[pTfoms].Value; }
			set { Fields[pTfoms].Value = value; }
		}
		/// <summary>
		/// Вид контроля
		/// </summary>
		public F006_CONTROL_TYPE F006ControlType
		{
			get { return (F006_CONTROL_TYPE)Fields[pF006ControlType].Value; }
			set { Fields[pF006ControlType].Value = value; }
		}
		/// <summary>
		/// Исполнитель (при необходимости)
		/// </summary>
		public WORKER Worker
		{
			get { return (WORKER)Fields[pWorker].Value; }
			set { Fields[pWorker].Value = value; }
		}
		/// <summary>
		/// Експерт
		/// </summary>
		public F042_TREKMP F042Expert
		{
			get { return (F042_TREKMP)Fields[pF042Expert].Value; }
			set { Fields[pF042Expert].Value = value; }
		}
        /// <summary>
        /// Заявка на МЭЭ
        /// </summary>
        public EXPERT_REQUEST ExpertRequest
        {
            get { return (EXPERT_REQUEST)Fields[lExpertRequest].Value; }
            set { Fields[lExpertRequest].Value = value; }
        }
		/// <summary>
		/// Счета, входящие в заявку
		/// </summary>
		public ChildList MedicalExpertiseSchets { get { return (ChildList)Fields[cMedicalExpertiseSchets]; } }
		/// <summary>
		/// Объемы и скидки, входящие в заявку
		/// </summary>
		public ChildList MedicalRequestItems { get { return (ChildList)Fields[cMedicalRequestItems]; } }
		/// <summary>
		/// Счета заявки
		/// </summary>
		public ChildList MedicalRequestSchets { get { return (ChildList)Fields[cMedicalRequestSchets]; } }
		/// <summary>
		/// Коллекция нарушений по заявке на МЭЭ
		/// </summary>
		public ChildList MedicalErrors { get { return (ChildList)Fields[cMedicalErrors]; } }
		/// <summary>
		/// Коллекция дополнительных актов медицинских экспертиз по заявке на МЭЭ
		/// </summary>
		public ChildList MedicalActs { get { return (ChildList)Fields[cMedicalActs]; } }
		/// <summary>
		/// Основной маршрутный лист экспертизы
		/// </summary>
		public ChildList MainMedicalActs { get { return (ChildList)Fields[cMainMedicalActs]; } }
		/// <summary>
		/// Коллекция членов эксперной группы
		/// </summary>
		public ChildList MedicalRequestExperts { get { return (ChildList)Fields[cMedicalRequestExperts]; } }
		/// <summary>
		/// Подпункты
		/// </summary>
		public ChildList MedicalRequestSubitems { get { return (ChildList)Fields[cMedicalRequestSubitems]; } }
		/// <summary>
		/// Прикрепленные документы
		/// </summary>
		public ChildList MedicalRequestDocuments { get { return (ChildList)Fields[cMedicalRequestDocuments]; } }

        /// <summary>
        /// Without an apartment the object is created in the default context; with one it belongs
        /// to that apartment.
        /// </summary>
        public static MEDICAL_REQUEST GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
				return (MEDICAL_REQUEST)GetInstance(_Entity, isNew);
            return (MEDICAL_REQUEST)apartment.GetInstance(_Entity, isNew);
        }
        /// <summary>
        /// Loads by primary key, in the given apartment if one is passed.
        /// </summary>
        public static MEDICAL_REQUEST GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
				return (MEDICAL_REQUEST)GetInstance(_Entity, primaryKey);
            return (MEDICAL_REQUEST)apartment.GetInstance(_Entity, primaryKey);
        }
        #region Атрибуты, пути
		/// <summary>
		/// Идентификатор заявки на проведение медицинской (или иной независимой) экспертизы
		/// </summary>
		public static readonly StepString siaMedicalRequestID = new StepString(aMedicalRequestID);
		/// <summary>
		/// Номер заявки на проведение экспертизы в МЭО
		/// </summary>
		public static readonly StepString siaNumber = new StepString(aNumber);
		/// <summary>
		/// Входящая дата заявки из ТФОМС или СМО
		/// </summary>
		public static readonly StepString siaDate = new StepString(aDate);
		/// <summary>
		/// Начало периода лечения по заявке
		/// </summary>
		public static readonly StepString siaDateStart = new StepString(aDateStart);
		/// <summary>
		/// Окончание периода лечения по заявке
		/// </summary>
		public static readonly StepString siaDateEnd = new StepString(aDateEnd);
		/// <summary>
		/// Кол-во объектов заявки (счетов, объемов, скидок) по завке
		/// </summary>
		public static readonly StepString siaItemsCount = new StepString(aItemsCount);
		/// <summary>
		/// Дата создания заявки на проведение экспертизы в МЭО
		/// </summary>
		public static readonly StepString siaDateCreate = new StepString(aDateCreate);
		/// <summary>
		/// Дата проведения экспертизы
		/// </summary>
		public static readonly StepString siaExpertiseDate = new StepString(aExpertiseDate);
		/// <summary>
		/// дата актов по текущей заявке
		/// </summary>
		public static readonly StepString siaDateActs = new StepString(aDateActs);
		/// <summary>
		/// Конец экспертизы
		/// </summary>
		public static readonly StepString siaExpertiseStop = new StepString(aExpertiseStop);
		/// <summary>
		/// Признак архивной записи
		/// </summary>
		public static readonly StepString siaIsArchive = new StepString(aIsArchive);
		/// <summary>
		/// Дата проведения экспертизы
		/// </summary>
		public static readonly StepString siaProvisionDate = new StepString(aProvisionDate);
		/// <summary>
		/// Наименование счета
		/// </summary>
		public static readonly StepString siaDescription = new StepString(aDescription);
        /// <summary>
        /// Path for the multidisciplinary flag. It is required in validation so the edit check can
        /// read it.
        /// </summary>
        public static readonly StepString siaIsMultiEKMP = new StepString(aIsMultiEKMP);

		/// <summary>
		/// Кол-во объектов заявки (счетов, объемов, скидок) по завке
		/// </summary>
		public static readonly StepString siaItemsCountCalc = new StepString(aItemsCountCalc);
		/// <summary>
		/// МЭЭ
		/// </summary>
		public static readonly StepString sipMedicalExpertise = new StepString(pMedicalExpertise);
		/// <summary>
		/// Медицинское учреждение
		/// </summary>
		public static readonly StepString sipMo = new StepString(pMo);
		/// <summary>
		/// Пользователь
		/// </summary>
		public static readonly StepString sipUsers = new StepString(pUsers);
		/// <summary>
		/// Территориальный фонд ОМС
		/// </summary>
		public static readonly StepString sipTfoms = new StepString(pTfoms);
		/// <summary>
		/// Вид контроля
		/// </summary>
		public static readonly StepString sipF006ControlType = new StepString(pF006ControlType);
		/// <summary>
		/// Исполнитель (при необходимости)
		/// </summary>
		public static readonly StepString sipWorker = new StepString(pWorker);
		/// <summary>
		/// Експерт
		/// </summary>
		public static readonly StepString sipF042Expert = new StepString(pF042Expert);
		/// <summary>
		/// Основной эксперт
		/// </summary>
		public static readonly StepString sipExpert = new StepString(pExpert);
        /// <summary>
        /// Заявка на МЭЭ
        /// </summary>
        public static readonly StepString silExpertRequest = new StepString(lExpertRequest);
		/// <summary>
		/// Счета, входящие в заявку
		/// </summary>
		public static readonly StepString sicMedicalExpertiseSchets = new StepString(cMedicalExpertiseSchets);
		/// <summary>
		/// Объемы и скидки, входящие в заявку
		/// </summary>
		public static readonly StepString sicMedicalRequestItems = new StepString(cMedicalRequestItems);
		/// <summary>
		/// Счета заявки
		/// </summary>
		public static readonly StepString sicMedicalRequestSchets = new StepString(cMedicalRequestSchets);
		/// <summary>
		/// Коллекция нарушений по заявке на МЭЭ
		/// </summary>
		public static readonly StepString sicMedicalErrors = new StepString(cMedicalErrors);
		/// <summary>
		/// Маршрутный лист по заявке
		/// </summary>
		public static readonly StepString sicMedicalActs = new StepString(cMedicalActs);
		/// <summary>
		/// Ведомости эксперизы по заявкам
		/// </summary>
		public static readonly StepString sicMainMedicalActs = new StepString(cMainMedicalActs);
		/// <summary>
		/// Экспертная группа
		/// </summary>
		public static readonly StepString sicMedicalRequestExperts = new StepString(cMedicalRequestExperts);
		/// <summary>
		/// Подпункты
		/// </summary>
		public static readonly StepString sicMedicalRequestSubitems = new StepString(cMedicalRequestSubitems);
		/// <summary>
		/// Прикрепленные документы
		/// </summary>
		public static readonly StepString sicMedicalRequestDocuments = new StepString(cMedicalRequestDocuments);
		/// <summary>
		/// СМО
		/// </summary>
        public static readonly StepString siaSMO = new StepString(aSMO);
        /// <summary>
        /// Entity name used by GetInstance; must stay equal to the name passed by the public
        /// constructor.
        /// </summary>
        public const string _Entity = "IES.MEDICAL_REQUEST";

        #endregion

        #region Функция, возвращающая список требуемых атрибутов объекта в определённом контексте
        /// <summary>
        /// Lists the attributes that must be loaded before each context runs. The archive flag and
        /// main expert are always loaded. Command validation also needs the linked expert request.
        /// Validation needs the fields InternalValidate reads and the experts' own required
        /// attributes, so their validation can run without lazy loads.
        /// </summary>
        public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
        {
            PathsCollection coll = base.GetRequiredAttributes(context);
            coll.Add(siaIsArchive);
            coll.Add(new Path(sipExpert));
            // CommandValidationContext is tested first. If it derives from ValidationContext, the
            // order keeps it out of the second branch.
            if (context is CommandValidationContext)
            {
                coll.Add(silExpertRequest);
            }
            else if (context is ValidationContext)
            {
                coll.Add(siaIsMultiEKMP);
                coll.Add(sicMedicalErrors);
                coll.Add(siaDate);
                coll.Add(siaDateActs);
                // Nests the expert entity's validation paths under the experts collection, so each
                // member arrives with F042Trekmp, F004Expert and the other fields it checks.
                coll.GetCollection(sicMedicalRequestExperts).Add(BaseObject.GetRequiredAttributes("IES.MEDICAL_REQUEST_EXPERT", context));
            }
            return coll;
        }
        #endregion Функция, возвращающая список требуемых атрибутов объекта в определённом контексте

        /// <summary>
        /// New requests take the current user and worker and start unarchived and not
        /// multidisciplinary. base.Initialize runs first so these values are not overwritten.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            this.Users = LocalConfiguration.CurrentUser;
            this.Worker = LocalConfiguration.CurrentWorker;
            this.IsArchive.Value = false;
            this.IsMultiEKMP.Value = false;
        }

        #region Атрибуты
        /// <summary>
        /// Computes the SMO attribute on demand; every other calculated attribute goes to the base
        /// class.
        /// </summary>
        protected override void CalculateAttribute(IObjectField of, StepString step)
        {
            switch (of.Description.Name)
            {
                // Joins the distinct insurer short names of the payers of the request's bills,
                // with ';' between them, in bill order. Example: bills paid by A, B, A give "A;B".
                // No bills gives an empty string.
                case aSMO:
                    string value = string.Empty;
                    Dictionary<string, bool> doubles = new Dictionary<string, bool>();
                    foreach (MEDICAL_EXPERTISE_SCHET ms in MedicalExpertiseSchets)
                    {
                        // The path casts each bill to OMS_SCHET and walks payer to NAM_SMOK.
                        string smokName = ms.GetAttributeAsString(
                            new Path(MEDICAL_EXPERTISE_SCHET.sipSchet, new StepAs("IES.OMS_SCHET"), OMS_SCHET.sipPLAT, F002_SMO.siaNAM_SMOK));
                        // The dictionary serves only as a set, so each name appears once. A key
                        // that is null would throw here.
                        if (!doubles.ContainsKey(smokName))
                        {
                            doubles.Add(smokName, true);
                            // Format places the separator {2} before the new name only when value
                            // is not empty, so the list has no leading ';'.
                            value = string.Format("{0}{2}{1}", value, smokName, string.IsNullOrEmpty(value) ? string.Empty : ";");
                        }
                    }
                    of.Value = value;
                    break;
                default:
                    base.CalculateAttribute(of, step);
                    break;
            }
        }
        #endregion

        #region Валидация
        /// <summary>
        /// Blocks edits of the field that sanctions are counted by once violations exist, blocks
        /// clearing the multidisciplinary flag while experts are attached, then validates the
        /// experts.
        /// </summary>
        protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
        {
            ValidateErrorsCollection errors = base.InternalValidate(context);

            // The date rules apply only when the request already has violations.
            if (this.MedicalErrors.Count > 0)
            {
                string actsErrorStringPattern = @"В заявке были проставлены нарушения (проставляются по полю '{0}'). Чтобы изменить {1} удалите нарушения.";
                // Takes the first company settings record; an empty list would throw here. SankBy
                // selects the governing date: 1 means the request date, 2 means the acts date.
                COMPANY_SETTINGS cs = CompanySettingsHolder.CurrentHolder.GetValues()[0];
                // Only an edit is rejected, so a stored date stays valid even if it differs from
                // the settings.
                if (this.Date.WasEdited && cs.SankBy.Value.Equals(1))
                {
                    errors[this, siaDate] = String.Format(actsErrorStringPattern, "Дата заявки", "Дату заявки");
                }

                if (this.DateActs.WasEdited  && cs.SankBy.Value.Equals(2))
                {
                    errors[this, siaDateActs] = String.Format(actsErrorStringPattern, "Дата актов", "Дату актов");
                }
            }
            // Only the change to false is blocked; setting the flag is always allowed.
            if (this.IsMultiEKMP.WasEdited && (!this.IsMultiEKMP.Value) && this.MedicalRequestExperts.Count > 0)
            {
                errors[this, siaIsMultiEKMP] = "Нельзя менять признак Мультидисциплинарной экспертизы при наличии экспертной группы!";
            }

            // Runs validation on each member of the expert group, which includes the
            // duplicate-expert check.
            Validate(context, sicMedicalRequestExperts, errors);

            return errors;
        }
        #endregion

        /// <summary>
        /// Removes the generic new-object command, so the UI cannot create requests through it.
        /// </summary>
        public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
        {
            base.DefineCommands(collection, bo, context, requestType);
            collection.RemoveByName(NewObjectCommandName);
        }
    }
}
