namespace MedicalExpertiseCriteriaModel
{
    using System;
    
    /// <summary>
    /// Критерии экспертного заключения
    /// </summary>
    [Serializable()]
    public class MedicalExpertiseCriteria : Common.Data.PersistentObjectBase
    {
        /// <summary>Имя сущности по умолчанию</summary>
        public const string DefaultDataName = "IES.MEDICAL_EXPERTISE_CRITERIA";
        /// <summary>Имя поля</summary>
        public static readonly FieldNames.FieldName medicalExpertiseCriteriaIdName = new FieldNames.FieldName("MedicalExpertiseCriteriaID");
        /// <summary>Имя поля</summary>
        public static readonly FieldNames.FieldName criteriaItemIdName = new FieldNames.FieldName("CriteriaItemID");
        /// <summary>Имя поля</summary>
        public static readonly FieldNames.FieldName medicalExpertiseName = new FieldNames.FieldName("MedicalExpertise");
        
        /// <summary>Инициализирует новый объект класса "Критерии экспертного заключения"</summary>
        public MedicalExpertiseCriteria() : 
                base(DefaultDataName)
        {
        }
        
        /// <summary>Инициализирует объект класса "Критерии экспертного заключения" по имени</summary>
        /// <param name="DataName">Имя сущности</param>
        protected MedicalExpertiseCriteria(string DataName) : 
                base(DataName)
        {
        }
        
        /// <summary>Инициализирует объект класса "Критерии экспертного заключения" по указанному описанию объекта</summary>
        /// <param name="od">Исходный объект</param>
        /// <param name="apartment">Сессия</param>
        protected MedicalExpertiseCriteria(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        
        /// <summary>Инициализирует объект класса "Критерии экспертного заключения" по десериализуемому объекту</summary>
        /// <param name="info">Объект, хранящий десериализуемые данные</param>
        /// <param name="context">Контекст десериализации</param>
        protected MedicalExpertiseCriteria(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        /// <summary>Объект Создание нового объекта Критерии экспертного заключения</summary>
        /// <param name="f">Заполнять полями по умолчанию</param>
        /// <param name="s">Сессия</param>
        /// <returns>Новый объект Критерии экспертного заключения</returns>
        public static MedicalExpertiseCriteria Create(bool f = true, Domain.Session s = null)
        {
            // A null session routes creation through the session-less factory. Any non-null
            // session goes to the loader, so the new object is bound to that session.
            if ((s == null))
            {
                // The cast assumes the factory builds this class for DefaultDataName. If the name
                // maps to another type, this throws InvalidCastException.
                return ((MedicalExpertiseCriteria)(Runtime2.EntityFactory.Create(DefaultDataName, f)));
            }
            else
            {
                // f is passed on unchanged. When it is true, default field values are filled in
                // before the object is returned.
                return ((MedicalExpertiseCriteria)(Runtime2.EntityLoader.Create(s, DefaultDataName, f)));
            }
        }
        
        /// <summary>Объект Открытие объекта Критерии экспертного заключения</summary>
        /// <param name="f">объект для открытия. Объект может быть первичным ключом, таблицей БД или конкретной сущностью</param>
        /// <param name="s">Сессия</param>
        /// <returns>Новый объект Критерии экспертного заключения</returns>
        public static MedicalExpertiseCriteria Create(object f, Domain.Session s = null)
        {
            // A call with a literal bool binds to the bool overload above. Any other argument,
            // including a boxed bool, lands here and is treated as a key, table or entity to open.
            if ((s == null))
            {
                // Without a session the object is opened by DefaultDataName alone. The cast fails
                // if the opened entity is not this class.
                return ((MedicalExpertiseCriteria)(Runtime2.EntityCreator.Open(DefaultDataName, f)));
            }
            else
            {
                // With a session the lookup runs inside that session, so the result shares its
                // state.
                return ((MedicalExpertiseCriteria)(Runtime2.EntityFinder.Open(s, DefaultDataName, f)));
            }
        }
        
        /// <summary>Создает новый объект для указанного состояния объекта</summary>
        /// <param name="f">объект базы данных</param>
        /// <param name="s">Сессия</param>
        /// <param name="ap">Состояние объекта</param>
        /// <returns>Созданный объект</returns>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            // The runtime calls this to materialize rows. It must return this exact class, or
            // later casts in Create fail.
            return new MedicalExpertiseCriteria(f, s, ap);
        }
        
        /// <summary>Создает копию объекта</summary>
        /// <returns>Созданный объект</returns>
        protected override EntityModels.EntityInstance CloneEntity()
        {
            // Only the data name is carried over. The copy is built through the name constructor,
            // and no field values are copied here.
            return new MedicalExpertiseCriteria(Runtime2.EntityHelper.GetDataName(this));
        }
        
        /// <summary>ИД критерия экспертного заключения</summary>
        public Types.IdValue MedicalExpertiseCriteriaId
        {
            get
            {
                // The string must match medicalExpertiseCriteriaIdName. Renaming one without the
                // other breaks the lookup. The property has no setter, so the key is never
                // assigned through this class.
                return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalExpertiseCriteriaID")));
            }
        }
        
        /// <summary>ИД элемента критерия</summary>
        public Types.IdValue CriteriaItemId
        {
            get
            {
                // The literal has to stay equal to criteriaItemIdName. The property is read-only.
                return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "CriteriaItemID")));
            }
        }
        
        /// <summary>Экспертное заключение</summary>
        public App.MedicalExpertise.MedicalExpertise2 MedicalExpertise
        {
            get
            {
                // The stored link is converted to an entity and then cast. A link to another
                // entity type throws on read.
                return ((App.MedicalExpertise.MedicalExpertise2)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalExpertise"))));
            }
            set
            {
                // The value is written into the link field of this object only. Nothing is saved
                // until the runtime persists the object.
                Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalExpertise"), value);
            }
        }
    }
}
