#pragma warning disable 1591

using System;

namespace IesExpertRequests
{
    /// <summary>
    /// Объект "Expert request file" для сущности "Expert request" (Экспертное заключение)
    /// </summary>
    [Serializable()]
    public partial class ExpertRequestFile : ES.FileStore
    {
        #region Конструкторы

        /// <summary>
        /// Создание объекта с параметрами по умолчанию
        /// </summary>
        public ExpertRequestFile() : base("IES.EXPERT_REQUEST_FILE")
        {
        }

        /// <summary>
        /// Создание объекта по наименованию сущности
        /// </summary>
        protected ExpertRequestFile(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Создание объекта по описанию, сессии и значению первичного ключа
        /// </summary>
        protected ExpertRequestFile(Data2.ObjectDefinition definition, Domain.Session session, object pkValue)
            : base(definition, session, pkValue)
        {
        }

        /// <summary>
        /// Конструктор для десериализации
        /// </summary>
        protected ExpertRequestFile(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Runs once per type before first use. Each key's name must match the field-name string
        /// the accessors pass, or the key and the property point at different fields.
        /// </summary>
        static ExpertRequestFile()
        {
            expertRequestKey = new FieldNames.FieldName("ExpertRequest");
        }

        #endregion

        #region Переопределяемые функции

        protected override EntityModels.EntityInstance CreateFromPrimaryKey(Data2.ObjectDefinition definition, Domain.Session session, object pkValue)
        {
            // Returns the derived type so the casts in Load and LoadByKey succeed for entities
            // built from a key. Returning a base instance here would make those casts throw
            // InvalidCastException.
            return new ExpertRequestFile(definition, session, pkValue);
        }

        protected override EntityModels.EntityInstance CloneCore()
        {
            // Builds the new instance from this object's data name rather than the fixed
            // "IES.EXPERT_REQUEST_FILE". A copy of an object created under another data name keeps
            // that name.
            return new ExpertRequestFile(Runtime2.EntityHelper.GetDataName(this));
        }

        #endregion

        #region Описание полей

        #region Свойства доступа к полям объекта

        /// <summary>
        /// "Запрос эксперту" (Ссылка) - свойство для установки/получения значения
        /// </summary>
        public ExpertRequestModels.ExpertRequest ExpertRequest
        {
            get
            {
                // The stored reference is converted to an entity and then cast. If the field holds
                // another entity type, the cast throws rather than returning null.
                return (ExpertRequestModels.ExpertRequest)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExpertRequest"));
            }
            set
            {
                // Writes through the field object, so the change is made on the field collection
                // of this instance.
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExpertRequest"), value);
            }
        }

        #endregion

        #endregion

        #region Функции для работы с объектом Entity

        /// <summary>
        /// Загрузка текущего объекта (для объекта типа ExpertRequestFile)
        /// </summary>
        /// <param name="ForUpdate">Признак загрузки объекта для изменения данных</param>
        /// <param name="Accessor">Сессия</param>
        /// <returns>Загруженный объект</returns>
        public static ExpertRequestFile Load(bool ForUpdate = true, Domain.Session Accessor = null)
        {
            // The cast to object forces a reference comparison, so any user-defined == on Session
            // is bypassed. A null session means the load runs without an explicit session.
            if ((object)Accessor == null)
                return (ExpertRequestFile)Runtime2.EntityFactory.Load("IES.EXPERT_REQUEST_FILE", ForUpdate);
            else
                return (ExpertRequestFile)Runtime2.EntityLoader.Load(Accessor, "IES.EXPERT_REQUEST_FILE", ForUpdate);
        }

        /// <summary>
        /// Загрузка объекта по идентификатору (для объекта типа ExpertRequestFile)
        /// </summary>
        /// <param name="ID">Идентификатор загружаемого объекта</param>
        /// <param name="Accessor">Сессия</param>
        /// <returns>Загруженный объект</returns>
        public static ExpertRequestFile LoadByKey(object ID, Domain.Session Accessor = null)
        {
            // A null Accessor selects the session-less lookup. Any other value looks the key up
            // through that session.
            if ((object)Accessor == null)
                return (ExpertRequestFile)Runtime2.EntityCreator.LoadByKey("IES.EXPERT_REQUEST_FILE", ID);
            else
                return (ExpertRequestFile)Runtime2.EntityFinder.Find(Accessor, "IES.EXPERT_REQUEST_FILE", ID);
        }

        #endregion
    }
}
#pragma warning restore 1591
