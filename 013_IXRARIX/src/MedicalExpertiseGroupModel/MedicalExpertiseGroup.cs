namespace MedicalExpertiseGroupModel
{
    using System;
    
    /// <summary>
    /// Группа счетов медико-экономической экспертизы
    /// </summary>
    [Serializable()]
    public class MedicalExpertiseGroup : Common.Data.PersistentObjectBase
    {
        /// <summary>Имя сущности по умолчанию</summary>
        public const string DefaultDataName = "IES.MEDICAL_EXPERTISE_GROUP";
        /// <summary>Имя поля</summary>
        public static readonly FieldNames.FieldName medicalExpertiseGroupIdName = new FieldNames.FieldName("MedicalExpertiseGroupID");
        /// <summary>Имя поля</summary>
        public static readonly FieldNames.FieldName itemsCountName = new FieldNames.FieldName("ItemsCount");
        /// <summary>Имя поля</summary>
        public static readonly FieldNames.FieldName takingItemsCountName = new FieldNames.FieldName("TakingItemsCount");
        /// <summary>Имя поля</summary>
        public static readonly FieldNames.FieldName peoplesCountName = new FieldNames.FieldName("PeoplesCount");
        /// <summary>Имя поля</summary>
        public static readonly FieldNames.FieldName medicalExpertiseReestrName = new FieldNames.FieldName("MedicalExpertiseReestr");
        /// <summary>Имя поля</summary>
        public static readonly FieldNames.FieldName expertiseErrorName = new FieldNames.FieldName("ExpertiseError");
        
        /// <summary>Инициализирует новый объект класса "Группа счетов медико-экономической экспертизы"</summary>
        public MedicalExpertiseGroup() : 
                base(DefaultDataName)
        {
        }
        
        /// <summary>Инициализирует объект класса "Группа счетов медико-экономической экспертизы" по имени</summary>
        /// <param name="DataName">Имя сущности</param>
        protected MedicalExpertiseGroup(string DataName) : 
                base(DataName)
        {
        }
        
        /// <summary>Инициализирует объект класса "Группа счетов медико-экономической экспертизы" по указанному описанию объекта</summary>
        /// <param name="od">Исходный объект</param>
        /// <param name="apartment">Сессия</param>
        protected MedicalExpertiseGroup(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        
        /// <summary>Инициализирует объект класса "Группа счетов медико-экономической экспертизы" по десериализуемому объекту</summary>
        /// <param name="info">Объект, хранящий десериализуемые данные</param>
        /// <param name="context">Контекст десериализации</param>
        protected MedicalExpertiseGroup(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        /// <summary>Объект Создание нового объекта Группа счетов медико-экономической экспертизы</summary>
        /// <param name="f">Заполнять полями по умолчанию</param>
        /// <param name="s">Сессия</param>
        /// <returns>Новый объект Группа счетов медико-экономической экспертизы</returns>
        public static MedicalExpertiseGroup Create(bool f = true, Domain.Session s = null)
        {
            // Without a session the session-less factory is used. With one, the group is created
            // inside that session.
            if ((s == null))
            {
                // The cast fails if DefaultDataName maps to a different class.
                return ((MedicalExpertiseGroup)(Runtime2.EntityFactory.Create(DefaultDataName, f)));
            }
            else
            {
                return ((MedicalExpertiseGroup)(Runtime2.EntityLoader.Create(s, DefaultDataName, f)));
            }
        }
        
        /// <summary>Объект Открытие объекта Группа счетов медико-экономической экспертизы</summary>
        /// <param name="f">объект для открытия. Объект может быть первичным ключом, таблицей БД или конкретной сущностью</param>
        /// <param name="s">Сессия</param>
        /// <returns>Новый объект Группа счетов медико-экономической экспертизы</returns>
        public static MedicalExpertiseGroup Create(object f, Domain.Session s = null)
        {
            // A literal bool selects the creating overload. Any other argument is opened as a key,
            // table or entity.
            if ((s == null))
            {
                // Opening without a session relies on DefaultDataName alone.
                return ((MedicalExpertiseGroup)(Runtime2.EntityCreator.Open(DefaultDataName, f)));
            }
            else
            {
                // The result belongs to the given session.
                return ((MedicalExpertiseGroup)(Runtime2.EntityFinder.Open(s, DefaultDataName, f)));
            }
        }
        
        /// <summary>Создает новый объект для указанного состояния объекта</summary>
        /// <param name="f">объект базы данных</param>
        /// <param name="s">Сессия</param>
        /// <param name="ap">Состояние объекта</param>
        /// <returns>Созданный объект</returns>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            // The runtime uses this to build groups from stored state. The exact type must stay.
            return new MedicalExpertiseGroup(f, s, ap);
        }
        
        /// <summary>Создает копию объекта</summary>
        /// <returns>Созданный объект</returns>
        protected override EntityModels.EntityInstance CloneEntity()
        {
            // Only the data name is copied, so counts and links start empty in the copy.
            return new MedicalExpertiseGroup(Runtime2.EntityHelper.GetDataName(this));
        }
        
        /// <summary>ИД группы</summary>
        public Types.IdValue MedicalExpertiseGroupId
        {
            get
            {
                // This must match medicalExpertiseGroupIdName. It is read-only.
                return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalExpertiseGroupID")));
            }
        }
        
        /// <summary>Количество записей в группе счетов медико-экономической экспертизы</summary>
        public NumberTypes.CodeValue ItemsCount
        {
            get
            {
                // The count is stored and typed as a code value, and it is only read here. Nothing
                // in this class recomputes it when items change.
                return ((NumberTypes.CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ItemsCount")));
            }
        }
        
        /// <summary>Количество пациентов в группе</summary>
        public NumberTypes.CodeValue PeoplesCount
        {
            get
            {
                // This is also stored rather than computed here. It can differ from ItemsCount
                // when one person has several items.
                return ((NumberTypes.CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PeoplesCount")));
            }
        }
        
        /// <summary>Реестр счетов медико-экономической экспертизы</summary>
        public Medical.Schets.MedicalExpertiseSchet MedicalExpertiseReestr
        {
            get
            {
                // The field is named "MedicalExpertiseReestr" but holds a schet entity. The cast
                // fails for any other linked type.
                return ((Medical.Schets.MedicalExpertiseSchet)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalExpertiseReestr"))));
            }
            set
            {
                // This changes only the link on this group, not the linked registry.
                Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalExpertiseReestr"), value);
            }
        }
        
        /// <summary>Справочник ошибок в экспертном заключении</summary>
        public Expertise2.ExpertiseError ExpertiseError
        {
            get
            {
                // The field name is shared with MedicalExpertiseError but read from this group's
                // own fields.
                return ((Expertise2.ExpertiseError)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExpertiseError"))));
            }
            set
            {
                // The value is set in memory. Saving is up to the runtime.
                Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExpertiseError"), value);
            }
        }
    }
}
