#pragma warning disable 1591

using System;

namespace IesSmoActs
{
    /// <summary>
    /// УСМО
    /// </summary>
    [Serializable()]
    public partial class MainSmoAct : Common.Data.PersistentObjectBase
    {
        #region Конструкторы

        /// <summary>
        /// Создание объекта с параметрами по умолчанию
        /// </summary>
        public MainSmoAct() : base("IES.MAIN_SMO_ACT")
        {
        }

        /// <summary>
        /// Создание объекта по наименованию сущности
        /// </summary>
        protected MainSmoAct(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Создание объекта по описанию, сессии и значению первичного ключа
        /// </summary>
        protected MainSmoAct(Data2.ObjectDefinition definition, Domain.Session session, object pkValue)
            : base(definition, session, pkValue)
        {
        }

        /// <summary>
        /// Конструктор для десериализации
        /// </summary>
        protected MainSmoAct(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Builds every field key once per type. Several stored names differ from the property
        /// names ("STRAFE" for Strafe, "V_ACT" for ValidAct, "R_ACT" for RejectedAct, "CODE_MO" for
        /// CodeMo, "MainSmoActID" for MainSmoActId). A key must use the stored name, not the
        /// property name.
        /// </summary>
        static MainSmoAct()
        {
            mainSmoActIdKey = new FieldNames.FieldName("MainSmoActID");
            numberKey = new FieldNames.FieldName("Number");
            actDateKey = new FieldNames.FieldName("ActDate");
            itemsCountKey = new FieldNames.FieldName("ItemsCount");
            actSumKey = new FieldNames.FieldName("ActSum");
            strafeKey = new FieldNames.FieldName("STRAFE");
            sendDateKey = new FieldNames.FieldName("SendDate");
            validActKey = new FieldNames.FieldName("V_ACT");
            rejectedActKey = new FieldNames.FieldName("R_ACT");
            actTypeKey = new FieldNames.FieldName("ActType");
            codeMoKey = new FieldNames.FieldName("CODE_MO");
            smoExpertiseActKey = new FieldNames.FieldName("SmoExpertiseAct");
            f002SmoKey = new FieldNames.FieldName("F002Smo");
            smoExpertiseTypeKey = new FieldNames.FieldName("SmoExpertiseType");
            smoActsKey = new FieldNames.FieldName("SmoActs");
        }

        #endregion

        #region Переопределяемые функции

        /// <summary>
        /// Must construct MainSmoAct itself. The casts in Load and LoadByKey depend on the factory
        /// returning this exact type.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition definition, Domain.Session session, object pkValue)
        {
            return new MainSmoAct(definition, session, pkValue);
        }

        protected override EntityModels.EntityInstance CreateCopy()
        {
            // The copy is created from this instance's data name, so it keeps the entity name of
            // the original object.
            return new MainSmoAct(Runtime2.EntityHelper.GetDataName(this));
        }

        #endregion

        #region Описание полей

        #region Свойства доступа к полям объекта

        /// <summary>
        /// "УСМО ИД" - PK - свойство для получения значения
        /// </summary>
        public Types.IdValue MainSmoActId
        {
            get
            {
                // Primary key, exposed read-only. There is no setter, so it cannot be assigned
                // through this class.
                return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MainSmoActID");
            }
        }

        /// <summary>
        /// "Номер акта" (Строка) - свойство для получения значения
        /// </summary>
        public TextValues.TextValue Number
        {
            get
            {
                // Read-only accessor. The returned field object is cast to TextValue, and a field
                // of another type makes the cast throw.
                return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Number");
            }
        }

        /// <summary>
        /// "Дата акта" (Дата) - свойство для получения значения
        /// </summary>
        public DateValues.DateValue ActDate
        {
            get
            {
                return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ActDate");
            }
        }

        /// <summary>
        /// "Кол-во записей" (Целое число) - свойство для получения значения
        /// </summary>
        public IntegerValues.CodeValue ItemsCount
        {
            get
            {
                // The count is typed as IntegerValues.CodeValue, not a plain int. Callers read the
                // number through that wrapper.
                return (IntegerValues.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ItemsCount");
            }
        }

        /// <summary>
        /// "Сумма акта" - свойство для получения значения
        /// </summary>
        public MoneyValues.MoneyValue ActSum
        {
            get
            {
                return (MoneyValues.MoneyValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ActSum");
            }
        }

        /// <summary>
        /// "Сумма удержаний" - свойство для получения значения
        /// </summary>
        public MoneyValues.MoneyValue Strafe
        {
            get
            {
                // Sum withheld, stored under "STRAFE". Renaming the string breaks the lookup even
                // though the property name stays Strafe.
                return (MoneyValues.MoneyValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "STRAFE");
            }
        }

        /// <summary>
        /// "Дата отправки документа" (Дата) - свойство для получения значения
        /// </summary>
        public DateValues.DateValue SendDate
        {
            get
            {
                return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SendDate");
            }
        }

        /// <summary>
        /// "Оплачено организацией" - свойство для получения значения
        /// </summary>
        public DecimalValues.CodeValue ValidAct
        {
            get
            {
                // Amount paid, stored under "V_ACT" and typed as a decimal code value, like
                // RejectedAct and ActType.
                return (DecimalValues.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V_ACT");
            }
        }

        /// <summary>
        /// "Отказано организации" - свойство для получения значения
        /// </summary>
        public DecimalValues.CodeValue RejectedAct
        {
            get
            {
                // Amount refused, stored under "R_ACT".
                return (DecimalValues.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "R_ACT");
            }
        }

        /// <summary>
        /// "Тип акта" - свойство для получения значения
        /// </summary>
        public DecimalValues.CodeValue ActType
        {
            get
            {
                // Act type is a plain decimal code here. SmoExpertiseType below is a separate
                // reference field.
                return (DecimalValues.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ActType");
            }
        }

        /// <summary>
        /// "Организация (МО)" (Ссылка) - свойство для установки/получения значения
        /// </summary>
        public Medical.OrgRegistry.MedicalOrgForm CodeMo
        {
            get
            {
                // Reference to the medical organisation, stored under "CODE_MO". Reading converts
                // the stored value to an entity and casts it to MedicalOrgForm.
                return (Medical.OrgRegistry.MedicalOrgForm)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "CODE_MO"));
            }
            set
            {
                // Unlike the scalar fields above, the reference fields have setters. Values are
                // written through ValueWriter on the field object.
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "CODE_MO"), value);
            }
        }

        /// <summary>
        /// "БУ ЭЗ" (Ссылка) - свойство для установки/получения значения
        /// </summary>
        public SmoExpertiseActs.SmoExpertiseAct SmoExpertiseAct
        {
            get
            {
                return (SmoExpertiseActs.SmoExpertiseAct)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SmoExpertiseAct"));
            }
            set
            {
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SmoExpertiseAct"), value);
            }
        }

        /// <summary>
        /// "Источник СМО" (Ссылка) - свойство для установки/получения значения
        /// </summary>
        public HealthInsurer.Registry.SmoRecord F002Smo
        {
            get
            {
                // Insurer reference, stored under "F002Smo" and cast to SmoRecord on read.
                return (HealthInsurer.Registry.SmoRecord)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F002Smo"));
            }
            set
            {
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F002Smo"), value);
            }
        }

        /// <summary>
        /// "Тип акта СМО" (Ссылка) - свойство для установки/получения значения
        /// </summary>
        public Ies.Entities.ControlTypeEntity SmoExpertiseType
        {
            get
            {
                // Reference to the act-type entity, cast to ControlTypeEntity. It is distinct from
                // the decimal ActType field.
                return (Ies.Entities.ControlTypeEntity)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SmoExpertiseType"));
            }
            set
            {
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SmoExpertiseType"), value);
            }
        }

        #endregion

        #region Функции доступа к полям объекта

        /// <summary>
        /// "SmoActs" (Коллекция)
        /// </summary>
        public EntityCollections.EntityCollection SmoActs
        {
            get
            {
                // The collection of related acts, returned as the field object itself. There is no
                // setter, so the collection is changed through the returned object.
                return (EntityCollections.EntityCollection)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SmoActs");
            }
        }
        #endregion

        #endregion

        #region Функции для работы с объектом Entity

        /// <summary>
        /// Загрузка текущего объекта (для объекта типа MainSmoAct)
        /// </summary>
        /// <param name="ForUpdate">Признак загрузки объекта для изменения данных</param>
        /// <param name="Accessor">Сессия</param>
        /// <returns>Загруженный объект</returns>
        public static MainSmoAct Load(bool ForUpdate = true, Domain.Session Accessor = null)
        {
            // The reference comparison through object avoids any overloaded ==. A null session
            // loads without one; otherwise the given session is used.
            if ((object)Accessor == null)
                return (MainSmoAct)Runtime2.EntityFactory.Load("IES.MAIN_SMO_ACT", ForUpdate);
            else
                return (MainSmoAct)Runtime2.EntityLoader.Load(Accessor, "IES.MAIN_SMO_ACT", ForUpdate);
        }

        /// <summary>
        /// Загрузка объекта по идентификатору (для объекта типа MainSmoAct)
        /// </summary>
        /// <param name="ID">Идентификатор загружаемого объекта</param>
        /// <param name="Accessor">Сессия</param>
        /// <returns>Загруженный объект</returns>
        public static MainSmoAct LoadByKey(object ID, Domain.Session Accessor = null)
        {
            // A null session takes the session-less key lookup. Otherwise the object is found by
            // ID within that session.
            if ((object)Accessor == null)
                return (MainSmoAct)Runtime2.EntityCreator.LoadByKey("IES.MAIN_SMO_ACT", ID);
            else
                return (MainSmoAct)Runtime2.EntityFinder.Find(Accessor, "IES.MAIN_SMO_ACT", ID);
        }

        #endregion
    }
}
#pragma warning restore 1591
