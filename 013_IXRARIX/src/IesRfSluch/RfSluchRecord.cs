using System;
using FieldNames;
using Data2;
using Domain;
using Runtime2;
using Types;
using IesRfSchetFile;
using Insurance.Claims;
namespace IesRfSluch
{
#region DataModels

    /// <summary>
    /// Сведения о законченном случае лечения по счету
    /// </summary>
    [Serializable]
    public class RfSluchRecord : Common.Data.PersistentObjectBase
    {
        #region Конструкторы
        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// </summary>
        public RfSluchRecord()
            : base("IES.RF_SLUCH")
        {
            
        }
        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// </summary>
        /// <param name="DataName">Имя источника данных</param>
        protected RfSluchRecord(string DataName)
            : base(DataName)
        {
        }
        /// <summary>
        /// Инициализирует новый экземпляр класса значением по умолчанию
        /// </summary>
        /// <param name="od">Описание объекта</param>
        /// <param name="apartment">Сессия данных</param>
        /// <param name="pkValue">Первичный ключ</param>
        protected RfSluchRecord(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) {}
		
		/// <summary>
        /// Инициализирует новый экземпляр класса для десериализации
        /// </summary>
        /// <param name="info">Поток</param>
        /// <param name="context">Поток</param>
        protected RfSluchRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Overrides the base factory hook so loaded rows come back as RfSluchRecord; the cast in
        /// Get depends on it.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Session s, Object ap)
		{
            return new RfSluchRecord(f,s,ap);
        }
		
		/// <summary>
		/// Only the data source name goes into the copy; the constructor itself copies no field
		/// values.
		/// </summary>
		protected override EntityModels.EntityInstance CreateCopy()
		{
            return new RfSluchRecord(EntityHelper.GetDataName(this));
        }
        #endregion
        #region Вспомогательные статические методы редактирования свойств
        /// <summary>
        /// Возвращает экземпляр класса. 
        /// </summary>
        /// <param name="f">Признак создания в источнике данных по умолчанию</param>
        /// <param name="s">Сессия данных</param>
        public static RfSluchRecord Create(bool f = true, Session s = null) 
		{      
			// Create passes f through unchanged; it controls whether the record is created in the
			// default data source, and a supplied session takes the second branch.
			if (s == null) 
				return (RfSluchRecord)EntityFactory.CreateDefault("IES.RF_SLUCH", f); 
			return (RfSluchRecord)EntityLoader.CreateDefault(s, "IES.RF_SLUCH", f);
		}
        /// <summary>
        /// Возвращает экземпляр класса. 
        /// </summary>
        /// <param name="f">Объект с уникальным идентификатором экземпляра объекта в источнике данных</param>
        /// <param name="s">Сессия данных</param>
        public static RfSluchRecord Get(object f, Session s = null) 
		{      
			// Get casts the lookup result directly, so a type name that maps to another class
			// throws InvalidCastException instead of returning null.
			if (s == null) 
				return (RfSluchRecord)EntityCreator.GetById("IES.RF_SLUCH", f); 
			return (RfSluchRecord)EntityFinder.GetById(s, "IES.RF_SLUCH", f);
		}
        #region Обращение к свойствам
        /// <summary>
        /// Идентификатор случая (RfSluchID)
        /// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
        public IdValue RfSluchId(){return ((IdValue)(object)(FieldAccessor.GetField(EntityAccess.GetData(this), "RfSluchID")));}    
	    /// <summary>
        /// Счет (RfSchetFile)
        /// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
        public IesRfSchetFile.RfSchetFileRecord RfSchetFile() { return  (IesRfSchetFile.RfSchetFileRecord)ValueConverter.ToValue(FieldAccessor.GetField(EntityAccess.GetData(this), "RfSchetFile")); }
        /// <summary>
        /// Links this treatment case to its invoice file; the getter converts the stored value back
        /// to RfSchetFileRecord, so only that type should be written here.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetRfSchetFile(IesRfSchetFile.RfSchetFileRecord value) { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetData(this), "RfSchetFile"), value); }
	    /// <summary>
        /// Детальные сведения по случаю лечения (SchetSluch)
        /// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
        public Insurance.Claims.AccountCase SchetSluch() { return  (Insurance.Claims.AccountCase)ValueConverter.ToValue(FieldAccessor.GetField(EntityAccess.GetData(this), "SchetSluch")); }
        /// <summary>
        /// The value is written through the field accessor; the getter casts it back to
        /// AccountCase, so a value of another type fails on read.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetSchetSluch(Insurance.Claims.AccountCase value) { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetData(this), "SchetSluch"), value); }

	
        /// <summary>
        /// The stored name is "RfSluchID" with upper-case ID while the property is RfSluchId; the
        /// field name string must keep the upper-case form.
        /// </summary>
        private static readonly FieldName RfSluchIdField;

        private static readonly FieldName RfSchetFileField;

        private static readonly FieldName SchetSluchField;
        #endregion
        #endregion
        #region Вызовы статических методов
        /// <summary>
        /// Runs once per type before first use; the accessors do not depend on these fields, so
        /// their order is free.
        /// </summary>
        static RfSluchRecord()
		{
            RfSluchIdField = new FieldName("RfSluchID");
                   
            RfSchetFileField = new FieldName("RfSchetFile");
                   
            SchetSluchField = new FieldName("SchetSluch");
                  
        }
        #endregion
    }
	#endregion
}
