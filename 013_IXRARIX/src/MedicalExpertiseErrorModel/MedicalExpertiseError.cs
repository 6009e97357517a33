namespace MedicalExpertiseErrorModel
{
    using System;
    
    /// <summary>
    /// Ошибки в экспертном заключении
    /// </summary>
    [Serializable()]
    public class MedicalExpertiseError : Common.Data.PersistentObjectBase
    {
        /// <summary>Имя сущности по умолчанию</summary>
        public const string DefaultDataName = "IES.MEDICAL_EXPERTISE_ERROR";
        /// <summary>Имя поля</summary>
        public static readonly FieldNames.FieldName medicalExpertiseErrorIdName = new FieldNames.FieldName("MedicalExpertiseErrorID");
        /// <summary>Имя поля</summary>
        public static readonly FieldNames.FieldName descriptionName = new FieldNames.FieldName("Descr");
        /// <summary>Имя поля</summary>
        public static readonly FieldNames.FieldName isTakingName = new FieldNames.FieldName("IsTaking");
        /// <summary>Имя поля</summary>
        public static readonly FieldNames.FieldName medicalExpertiseItemName = new FieldNames.FieldName("MedicalExpertiseItem");
        /// <summary>Имя поля</summary>
        public static readonly FieldNames.FieldName expertiseErrorName = new FieldNames.FieldName("ExpertiseError");
        /// <summary>Имя поля</summary>
        public static readonly FieldNames.FieldName schetSluchName = new FieldNames.FieldName("SchetSluch");
        
        /// <summary>Инициализирует новый объект класса "Ошибки в экспертном заключении"</summary>
        public MedicalExpertiseError() : 
                base(DefaultDataName)
        {
        }
        
        /// <summary>Инициализирует объект класса "Ошибки в экспертном заключении" по имени</summary>
        /// <param name="DataName">Имя сущности</param>
        protected MedicalExpertiseError(string DataName) : 
                base(DataName)
        {
        }
        
        /// <summary>Инициализирует объект класса "Ошибки в экспертном заключении" по указанному описанию объекта</summary>
        /// <param name="od">Исходный объект</param>
        /// <param name="apartment">Сессия</param>
        protected MedicalExpertiseError(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        
        /// <summary>Инициализирует объект класса "Ошибки в экспертном заключении" по десериализуемому объекту</summary>
        /// <param name="info">Объект, хранящий десериализуемые данные</param>
        /// <param name="context">Контекст десериализации</param>
        protected MedicalExpertiseError(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        /// <summary>Создает новый объект для указанного состояния объекта</summary>
        /// <param name="f">объект базы данных</param>
        /// <param name="s">Сессия</param>
        /// <param name="ap">Состояние объекта</param>
        /// <returns>Созданный объект</returns>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            // The runtime calls this to build instances from stored state. The return type must
            // stay this class for the casts in Create to hold.
            return new MedicalExpertiseError(f, s, ap);
        }
        
        /// <summary>Создает копию объекта</summary>
        /// <returns>Созданный объект</returns>
        protected override EntityModels.EntityInstance CloneEntity()
        {
            // The copy gets only the data name of this object, and its fields start fresh.
            return new MedicalExpertiseError(Runtime2.EntityHelper.GetDataName(this));
        }
        
        /// <summary>ИД ошибки в экспертном заключении</summary>
        public Types.IdValue MedicalExpertiseErrorId
        {
            get
            {
                // This must match medicalExpertiseErrorIdName. The key is exposed read-only.
                return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalExpertiseErrorID")));
            }
        }
        
        /// <summary>Описание ошибки в экспертном заключении</summary>
        public TextTypes.TextValue Description
        {
            get
            {
                // The stored column is "Descr", not "Description". The property name and
                // descriptionName differ from it on purpose, so keep the literal as it stands.
                return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Descr")));
            }
        }
        
        /// <summary>Признак учета ошибки</summary>
        public FlagTypes.FlagValue IsTaking
        {
            get
            {
                // This is read-only. Its default is set in OnInitialize rather than here.
                return ((FlagTypes.FlagValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IsTaking")));
            }
        }
        
        /// <summary>Элемент экспертного заключения</summary>
        public Medical.Expertise.MedicalExpertiseItem MedicalExpertiseItem
        {
            get
            {
                // The cast fails if the linked record is not this item type.
                return ((Medical.Expertise.MedicalExpertiseItem)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalExpertiseItem"))));
            }
            set
            {
                // This sets only the in-memory link. Persisting is left to the runtime.
                Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalExpertiseItem"), value);
            }
        }
        
        /// <summary>Справочник ошибок в экспертном заключении</summary>
        public Expertise2.ExpertiseError ExpertiseError
        {
            get
            {
                // The same field name "ExpertiseError" is used in MedicalExpertiseGroup. Both must
                // keep matching their stored schemas separately.
                return ((Expertise2.ExpertiseError)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExpertiseError"))));
            }
            set
            {
                Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExpertiseError"), value);
            }
        }
        
        /// <summary>Случай счета</summary>
        public Insurance.Claims.AccountCase SchetSluch
        {
            get
            {
                // The field keeps the name "SchetSluch" while the type is an account case. The
                // literal must stay equal to schetSluchName.
                return ((Insurance.Claims.AccountCase)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetSluch"))));
            }
            set
            {
                Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetSluch"), value);
            }
        }
        
        /// <summary>Справочники - Ошибки в экспертных заключениях</summary>
        /// <param name="f">Заполнять полями по умолчанию</param>
        /// <param name="s">Сессия</param>
        /// <returns>Объект класса Справочники - Ошибки в экспертных заключениях</returns>
        public static MedicalExpertiseError Create(bool f = true, Domain.Session s = null)
        {
            // A null session uses the session-less factory. Otherwise the object is created within
            // the given session.
            if ((s == null))
            {
                return ((MedicalExpertiseError)(Runtime2.EntityFactory.Create(DefaultDataName, f)));
            }
            else
            {
                return ((MedicalExpertiseError)(Runtime2.EntityLoader.Create(s, DefaultDataName, f)));
            }
        }
        
        /// <summary>Справочники - Ошибки в экспертных заключениях</summary>
        /// <param name="f">объект для открытия. Объект может быть первичным ключом, таблицей БД или конкретной сущностью</param>
        /// <param name="s">Сессия</param>
        /// <returns>Объект класса Справочники - Ошибки в экспертных заключениях</returns>
        public static MedicalExpertiseError Create(object f, Domain.Session s = null)
        {
            // A literal bool argument picks the overload above. Any other object is treated as a
            // key, table or entity to open.
            if ((s == null))
            {
                // Opening without a session resolves by DefaultDataName only.
                return ((MedicalExpertiseError)(Runtime2.EntityCreator.Open(DefaultDataName, f)));
            }
            else
            {
                return ((MedicalExpertiseError)(Runtime2.EntityFinder.Open(s, DefaultDataName, f)));
            }
        }
        
        /// <summary>Инициализирует объект</summary>
        protected override void OnInitialize()
        {
            // General initialization runs first, and the flag default is set after it. If the
            // order were swapped, the default would be applied before the base setup runs.
            Runtime2.EntityInitializer.Initialize(this);
            // A new error record starts with this flag false. The default applies only when fields
            // are filled at creation.
            Runtime2.FlagWriter.SetDefault(Runtime2.MedicalExpertiseErrorFields.GetFlag(this), false);
        }
    }
}
