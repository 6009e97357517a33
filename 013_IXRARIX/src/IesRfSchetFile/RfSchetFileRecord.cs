using System;
using FieldNames;
using Data2;
using Domain;
using Runtime2;
using __ne48c0643124cfecc19c98cff;
using b48ed280d5714673a5a2285833469aac;
using __nef40760483bc017dbaefce9e;
namespace IesRfSchetFile
{
#region DataModels

    /// <summary>
    /// Файл счета
    /// </summary>
    [Serializable]
    public class RfSchetFileRecord : FileStorage.FileObjectBase
    {
        #region Конструкторы
        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// </summary>
        public RfSchetFileRecord()
            : base("IES.RF_SCHET_FILE")
        {
        }
        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// </summary>
        /// <param name="DataName">Имя источника данных</param>
        protected RfSchetFileRecord(string DataName)
            : base(DataName)
        {
        }
         /// <summary>
        /// Инициализирует новый экземпляр класса значением по умолчанию
        /// </summary>
        /// <param name="od">Описание объекта</param>
        /// <param name="apartment">Сессия данных</param>
        /// <param name="pkValue">Первичный ключ</param>
        protected RfSchetFileRecord(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) {}
		
		/// <summary>
        /// Инициализирует новый экземпляр класса для десериализации
        /// </summary>
        /// <param name="info">Поток</param>
        /// <param name="context">Поток</param>
        protected RfSchetFileRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Invoked by the base class to materialize a record bound to an object definition, session
        /// and primary key; returning any other type would make the casts in Create and Get fail.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Session s, Object ap)
		{
            return new RfSchetFileRecord(f,s,ap);
        }
		
		/// <summary>
		/// The copy is built only from the data source name of this instance, so any copying of
		/// field values is left to the base class.
		/// </summary>
		protected override EntityModels.EntityInstance CreateCopy()
		{
            return new RfSchetFileRecord(EntityHelper.GetDataName(this));
        }
        #endregion
        #region Вспомогательные статические методы редактирования свойств
        /// <summary>
        /// Возвращает экземпляр класса. 
        /// </summary>
        /// <param name="f">Признак создания в источнике данных по умолчанию</param>
        /// <param name="s">Сессия данных</param>
        public static RfSchetFileRecord Create(bool f = true, Session s = null) 
		{      
			// With no session the default factory is used; with a session the record is created
			// inside that session, so the two paths can yield separate instances.
			if (s == null) 
				return (RfSchetFileRecord)EntityFactory.CreateDefault("IES.RF_SCHET_FILE", f); 
			return (RfSchetFileRecord)EntityLoader.CreateDefault(s, "IES.RF_SCHET_FILE", f);
		}
        /// <summary>
        /// Возвращает экземпляр класса. 
        /// </summary>
        /// <param name="f">Объект с уникальным идентификатором экземпляра объекта в источнике данных</param>
        /// <param name="s">Сессия данных</param>
        public static RfSchetFileRecord Get(object f, Session s = null) 
		{      
			// A null session looks the record up through the default lookup, otherwise through the
			// given session; the cast assumes the type name maps to this class.
			if (s == null) 
				return (RfSchetFileRecord)EntityCreator.GetById("IES.RF_SCHET_FILE", f); 
			return (RfSchetFileRecord)EntityFinder.GetById(s, "IES.RF_SCHET_FILE", f);
		}
        #region Обращение к свойствам
        /// <summary>
        /// Дата (Date)
        /// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
        public DateValue Date(){return ((DateValue)(object)(FieldAccessor.GetField(EntityAccess.GetData(this), "Date")));}    
	    /// <summary>
        /// Имя файла (FileName)
        /// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
        public TextValue FileName(){return ((TextValue)(object)(FieldAccessor.GetField(EntityAccess.GetData(this), "FileName")));}    
	    /// <summary>
        /// Дочерняя коллекция RfSluchs 
        /// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
        public EntityCollection RfSluchs() {return ((EntityCollection)(object)(FieldAccessor.GetField(EntityAccess.GetData(this), "RfSluchs"))); }    

	
        /// <summary>
        /// These field names are set in the static constructor but never read by the accessors
        /// above, which pass string literals directly.
        /// </summary>
        private static readonly FieldName DateField;

        private static readonly FieldName FileNameField;

        private static readonly FieldName RfSluchsField;
        #endregion
        #endregion
        #region Вызовы статических методов
        /// <summary>
        /// The strings must match the accessor literals exactly, including case, or the cached
        /// names and the accessors would refer to different fields.
        /// </summary>
        static RfSchetFileRecord()
		{
            DateField = new FieldName("Date");
                   
            FileNameField = new FieldName("FileName");
                   
            RfSluchsField = new FieldName("RfSluchs");
                  
        }
        #endregion
    }
	#endregion
}
