using System;
using FieldNames;
using Data2;
using Domain;
using Runtime2;
using __ne48c0643124cfecc19c98cff;
using b1c603af8c644ee58514013cfeecb0ef;
using b48ed280d5714673a5a2285833469aac;
using __nef40760483bc017dbaefce9e;
namespace IesRodFile
{
#region DataModels
    /// <summary>
    /// Файл выгрузки (хранится нарезка!)
    /// </summary>
    [Serializable]
    public class RodFileRecord : FileStorage.FileObjectBase
    {
        #region Конструкторы
        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// </summary>
        public RodFileRecord()
            : base("IES.ROD_FILE")
        {
        }
        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// </summary>
        /// <param name="DataName">Имя источника данных</param>
        protected RodFileRecord(string DataName)
            : base(DataName)
        {
        }
         /// <summary>
        /// Инициализирует новый экземпляр класса значением по умолчанию
        /// </summary>
        /// <param name="od">Описание объекта</param>
        /// <param name="apartment">Сессия данных</param>
        /// <param name="pkValue">Первичный ключ</param>
        protected RodFileRecord(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) {}
		
		/// <summary>
        /// Инициализирует новый экземпляр класса для десериализации
        /// </summary>
        /// <param name="info">Поток</param>
        /// <param name="context">Поток</param>
        protected RodFileRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Factory hook used by the base class when materializing upload file records; it must
        /// return this type or the casts in Create and Get break.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Session s, Object ap)
		{
            return new RodFileRecord(f,s,ap);
        }
		
		/// <summary>
		/// The new instance carries only the data source name taken from this record.
		/// </summary>
		protected override EntityModels.EntityInstance CreateCopy()
		{
            return new RodFileRecord(EntityHelper.GetDataName(this));
        }
        #endregion
        #region Вспомогательные статические методы редактирования свойств
        /// <summary>
        /// Возвращает экземпляр класса. 
        /// </summary>
        /// <param name="f">Признак создания в источнике данных по умолчанию</param>
        /// <param name="s">Сессия данных</param>
        public static RodFileRecord Create(bool f = true, Session s = null) 
		{      
			// The flag f decides default creation in the data source; a non-null session moves
			// creation into that session.
			if (s == null) 
				return (RodFileRecord)EntityFactory.CreateDefault("IES.ROD_FILE", f); 
			return (RodFileRecord)EntityLoader.CreateDefault(s, "IES.ROD_FILE", f);
		}
        /// <summary>
        /// Возвращает экземпляр класса. 
        /// </summary>
        /// <param name="f">Объект с уникальным идентификатором экземпляра объекта в источнике данных</param>
        /// <param name="s">Сессия данных</param>
        public static RodFileRecord Get(object f, Session s = null) 
		{      
			// A null session looks the record up without a session, otherwise through the supplied
			// one; both paths cast to RodFileRecord.
			if (s == null) 
				return (RodFileRecord)EntityCreator.GetById("IES.ROD_FILE", f); 
			return (RodFileRecord)EntityFinder.GetById(s, "IES.ROD_FILE", f);
		}
        #region Обращение к свойствам
        /// <summary>
        /// Версия (VERSION)
        /// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
        public TextValue Version(){return ((TextValue)(object)(FieldAccessor.GetField(EntityAccess.GetData(this), "VERSION")));}    
	    /// <summary>
        /// Дата актуальности бизнес-данных (DATE)
        /// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
        public DateValue Date(){return ((DateValue)(object)(FieldAccessor.GetField(EntityAccess.GetData(this), "DATE")));}    
	    /// <summary>
        /// Год отчетного периода (YEAR)
        /// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
        public CodeValue Year(){return ((CodeValue)(object)(FieldAccessor.GetField(EntityAccess.GetData(this), "YEAR")));}    
	    /// <summary>
        /// Месяц отчетного периода (MONTH)
        /// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
        public CodeValue Month(){return ((CodeValue)(object)(FieldAccessor.GetField(EntityAccess.GetData(this), "MONTH")));}    
	    /// <summary>
        /// Имя файла (FILENAME)
        /// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
        public TextValue FileName(){return ((TextValue)(object)(FieldAccessor.GetField(EntityAccess.GetData(this), "FILENAME")));}    
	    /// <summary>
        /// Дата получения (ReceivedDate)
        /// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
        public DateValue ReceivedDate(){return ((DateValue)(object)(FieldAccessor.GetField(EntityAccess.GetData(this), "ReceivedDate")));}    
	    /// <summary>
        /// Время получения (ReceivedTime)
        /// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
        public DateValue ReceivedTime(){return ((DateValue)(object)(FieldAccessor.GetField(EntityAccess.GetData(this), "ReceivedTime")));}    
	    /// <summary>
        /// Ответственный (Worker)
        /// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
        public Staff.Worker Worker() { return  (Staff.Worker)ValueConverter.ToValue(FieldAccessor.GetField(EntityAccess.GetData(this), "Worker")); }
        /// <summary>
        /// Sets the responsible employee; the getter casts the stored value back to Worker, so
        /// other types fail when read.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetWorker(Staff.Worker value) { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetData(this), "Worker"), value); }
	    /// <summary>
        /// Дочерняя коллекция RodItems 
        /// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
        public EntityCollection RodItems() {return ((EntityCollection)(object)(FieldAccessor.GetField(EntityAccess.GetData(this), "RodItems"))); }    

	
        /// <summary>
        /// Stored names are mostly upper case ("VERSION", "DATE", "YEAR", "MONTH", "FILENAME")
        /// while ReceivedDate, ReceivedTime, Worker and RodItems are mixed case; keep each exactly
        /// as written.
        /// </summary>
        private static readonly FieldName VersionField;

        private static readonly FieldName DateField;

        /// <summary>
        /// Year and Month are CodeValue, not numbers, so period comparisons go through that type
        /// rather than integer arithmetic.
        /// </summary>
        private static readonly FieldName YearField;

        private static readonly FieldName MonthField;

        private static readonly FieldName FileNameField;

        private static readonly FieldName ReceivedDateField;

        /// <summary>
        /// The receipt time is a DateValue, like the receipt date, so date and time are separate
        /// fields of the same type.
        /// </summary>
        private static readonly FieldName ReceivedTimeField;


        private static readonly FieldName WorkerField;

        private static readonly FieldName RodItemsField;
        #endregion
        #endregion
        #region Вызовы статических методов
        /// <summary>
        /// Initialises the cached field names once per type; each string must stay identical to the
        /// one used by its accessor.
        /// </summary>
        static RodFileRecord()
		{
            VersionField = new FieldName("VERSION");
                   
            DateField = new FieldName("DATE");
                   
            YearField = new FieldName("YEAR");
                   
            MonthField = new FieldName("MONTH");
                   
            FileNameField = new FieldName("FILENAME");
                   
            ReceivedDateField = new FieldName("ReceivedDate");
                   
            ReceivedTimeField = new FieldName("ReceivedTime");
                   
            WorkerField = new FieldName("Worker");
                   
            RodItemsField = new FieldName("RodItems");
                  
        }
        #endregion
    }
	#endregion
}
