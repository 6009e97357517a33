using System;
using FieldNames;
using Data2;
using Domain;
using Runtime2;
using __ne48c0643124cfecc19c98cff;
namespace IesRodDirectories
{
#region DataModels

    /// <summary>
    /// Классификатор классификаторов
    /// </summary>
    [Serializable]
    public class RodDirectoriesRecord : Common.Data.PersistentObjectBase
    {
        #region Конструкторы
        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// </summary>
        public RodDirectoriesRecord()
            : base("IES.ROD_DIRECTORIES")
        {
        }
        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// </summary>
        /// <param name="DataName">Имя источника данных</param>
        protected RodDirectoriesRecord(string DataName)
            : base(DataName)
        {
        }
        /// <summary>
        /// Инициализирует новый экземпляр класса значением по умолчанию
        /// </summary>
        /// <param name="od">Описание объекта</param>
        /// <param name="apartment">Сессия данных</param>
        /// <param name="pkValue">Первичный ключ</param>
        protected RodDirectoriesRecord(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) {}
		
		/// <summary>
        /// Инициализирует новый экземпляр класса для десериализации
        /// </summary>
        /// <param name="info">Поток</param>
        /// <param name="context">Поток</param>
        protected RodDirectoriesRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Called by the base class when it needs a typed instance for a definition, session and
        /// key; it must return this class.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Session s, Object ap)
		{
            return new RodDirectoriesRecord(f,s,ap);
        }
		
		/// <summary>
		/// Creates an empty instance bound to the same data source name as this one.
		/// </summary>
		protected override EntityModels.EntityInstance CreateCopy()
		{
            return new RodDirectoriesRecord(EntityHelper.GetDataName(this));
        }
        #endregion
        #region Вспомогательные статические методы редактирования свойств
        /// <summary>
        /// Возвращает экземпляр класса. 
        /// </summary>
        /// <param name="f">Признак создания в источнике данных по умолчанию</param>
        /// <param name="s">Сессия данных</param>
        public static RodDirectoriesRecord Create(bool f = true, Session s = null) 
		{      
			// Two creation paths: with no session, the default factory; with one, the
			// session-bound loader. The result is cast to this class in both.
			if (s == null) 
				return (RodDirectoriesRecord)EntityFactory.CreateDefault("IES.ROD_DIRECTORIES", f); 
			return (RodDirectoriesRecord)EntityLoader.CreateDefault(s, "IES.ROD_DIRECTORIES", f);
		}
        /// <summary>
        /// Возвращает экземпляр класса. 
        /// </summary>
        /// <param name="f">Объект с уникальным идентификатором экземпляра объекта в источнике данных</param>
        /// <param name="s">Сессия данных</param>
        public static RodDirectoriesRecord Get(object f, Session s = null) 
		{      
			// The key object f is passed through unchanged; its form is whatever the lookup
			// expects for this type.
			if (s == null) 
				return (RodDirectoriesRecord)EntityCreator.GetById("IES.ROD_DIRECTORIES", f); 
			return (RodDirectoriesRecord)EntityFinder.GetById(s, "IES.ROD_DIRECTORIES", f);
		}
        #region Обращение к свойствам
        /// <summary>
        /// Идентификатор (Id)
        /// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
        public b1c603af8c644ee58514013cfeecb0ef.CodeValue Id(){return ((b1c603af8c644ee58514013cfeecb0ef.CodeValue)(object)(FieldAccessor.GetField(EntityAccess.GetData(this), "Id")));}    
	    /// <summary>
        /// Номер (Number)
        /// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
        public b1c603af8c644ee58514013cfeecb0ef.CodeValue Number(){return ((b1c603af8c644ee58514013cfeecb0ef.CodeValue)(object)(FieldAccessor.GetField(EntityAccess.GetData(this), "Number")));}    
	    /// <summary>
        /// Код (Code)
        /// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
        public TextValue Code(){return ((TextValue)(object)(FieldAccessor.GetField(EntityAccess.GetData(this), "Code")));}    
	    /// <summary>
        /// Наименование (Name)
        /// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
        public TextValue Name(){return ((TextValue)(object)(FieldAccessor.GetField(EntityAccess.GetData(this), "Name")));}    
	    /// <summary>
        /// Каталог (Directory)
        /// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue Directory(){return ((d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(object)(FieldAccessor.GetField(EntityAccess.GetData(this), "Directory")));}    

	
        /// <summary>
        /// Id and Number are typed as CodeValue from the same namespace, while Directory uses
        /// CodeValue from another namespace; the types are not interchangeable.
        /// </summary>
        private static readonly FieldName IdField;

        private static readonly FieldName NumberField;

        private static readonly FieldName CodeField;

        private static readonly FieldName NameField;

        private static readonly FieldName DirectoryField;
        #endregion
        #endregion
        #region Вызовы статических методов
        /// <summary>
        /// The field names must match the accessor strings ("Id", "Number", "Code", "Name",
        /// "Directory") letter for letter.
        /// </summary>
        static RodDirectoriesRecord()
		{
            IdField = new FieldName("Id");
                   
            NumberField = new FieldName("Number");
                   
            CodeField = new FieldName("Code");
                   
            NameField = new FieldName("Name");
                   
            // Directory uses a CodeValue type from another namespace than Id and Number, so
            // assigning between them needs that distinction kept.
            DirectoryField = new FieldName("Directory");
                  
        }
        #endregion
    }
	#endregion
}
