using System;
using RaldaVia.Common;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;
using GEst.Description;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Конфигурационные настройки процесса загрузки
	/// </summary>
	[System.Serializable]
	public class IMPORT_RECORD: IESDataObject
    {
        #region Field name constants

        /// <summary>
		/// Идентификатор
		/// </summary>
		public const string aImportRecordID = "ImportRecordID";
		/// <summary>
		/// Наименование процесса
		/// </summary>
		public const string aProcessName = "ProcessName";
		/// <summary>
		/// Описание
		/// </summary>
		public const string aProcessDescription = "ProcessDescription";
		/// <summary>
		/// Режим загрузки
		/// </summary>
		public const string aLoadMode = "LoadMode";
		/// <summary>
		/// Имя программной диаграммы процесса исполнителя
		/// </summary>
		public const string aDiagramProcessName = "DiagramProcessName";

        /// <summary>
		/// Настройка импорта
		/// </summary>
		public const string chImportSetting = "ImportSetting";

        /// <summary>
		/// Сущность
		/// </summary>
		public const string pEntities = "Entities";
		/// <summary>
		/// Сущность ответов
		/// </summary>
		public const string pAnswerEntities = "AnswerEntities";

        /// <summary>
		/// Заполнения импорта
		/// </summary>
		public const string cImportFills = "ImportFills";

        #endregion Field name constants
        #region Object description
        /// <summary>
        /// Описание объекта
        /// </summary>
	    public const string ObjectDescription = "Конфигурационные настройки процесса загрузки";
		#endregion Object description

		/// <summary>
		/// Постоянная, содержащая имя соответствующего объекта данных.
		/// </summary>
		public const string _Entity = "IES.IMPORT_RECORD";

		#region Constructors
		/// <summary>
		/// Конструктор, явно указывающий имя сущности БД
		/// </summary>
		public IMPORT_RECORD() : 
				base("IES.IMPORT_RECORD")
		{}

		/// <summary>
		/// Конструктор, явно указывающий имя сущности БД
		/// </summary>
		/// <param name="DataName">Имя сущности БД</param>
		protected IMPORT_RECORD(string DataName) : base(DataName)
		{}

		/// <summary>
		/// Конструктор, явно указывающий имя сущности БД и значение первичного ключа
		/// </summary>
		/// <param name="od">Описание сущности БД</param>
		/// <param name="pkValue">Идентификатор</param>
		protected IMPORT_RECORD(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) :
				 base(od, apartment, pkValue)
		{}


		/// <summary>
		/// Конструктор сериализации
		/// </summary>
		protected IMPORT_RECORD(SerializationInfo info, StreamingContext context) :
				base(info, context)
		{
		}
		#endregion


		/// <summary>
		/// Метод, порождающий объект, проинициализированный указанным описанием
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			// The framework calls this factory when it loads a record by key, so the object it
			// builds is an IMPORT_RECORD. If this override were removed, the casts in GetInstance
			// would have no guarantee of getting this type.
			return 
				new IMPORT_RECORD(od, apartment, pkValue);
		}

		/// <summary>
		/// Метод, порождающий объект, не привязанный к данным
		/// </summary>
		/// <returns>Созданный объект</returns>
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			// Builds an unbound instance that keeps the current DataName, so a subclass created
			// through the protected string constructor keeps its entity name.
			return
				new IMPORT_RECORD(base.DataName);
		}

        #region Fields
        /// <summary>
		/// Идентификатор
		/// </summary>
        public GuidField ImportRecordID
        {
        	get
        	{
				// The cast assumes the entity description declares ImportRecordID as a Guid field.
				// A different field type makes this getter throw InvalidCastException.
				return (GuidField) base.Fields[aImportRecordID];
        	}
        }

        /// <summary>
		/// Наименование процесса
		/// </summary>
        public StringField ProcessName
        {
        	get
        	{
				return (StringField) base.Fields[aProcessName];
        	}
        }

        /// <summary>
		/// Описание
		/// </summary>
        public StringField ProcessDescription
        {
        	get
        	{
				return (StringField) base.Fields[aProcessDescription];
        	}
        }

        /// <summary>
		/// Режим загрузки
		/// </summary>
        public IntField LoadMode
        {
        	get
        	{
				return (IntField) base.Fields[aLoadMode];
        	}
        }

        /// <summary>
		/// Имя программной диаграммы процесса исполнителя
		/// </summary>
        public StringField DiagramProcessName
        {
        	get
        	{
				return (StringField) base.Fields[aDiagramProcessName];
        	}
        }

        /// <summary>
        /// Настройка импорта
        /// </summary>
        public ChoiceField ImportSetting
        {
            get
            {
                // Reads through this.Fields, while the other getters use base.Fields. Both resolve
                // to the same field collection unless a subclass hides Fields.
                return (ChoiceField)this.Fields[chImportSetting];
            }
        }

        /// <summary>
		/// Сущность
		/// </summary>
		public RaldaVia.Entities.ENTITIES Entities
		{
			get
			{
				// Returns the referenced ENTITIES object, or null when no entity is linked.
				// Assigning null through the setter clears the link.
				return (RaldaVia.Entities.ENTITIES)base.Fields[pEntities].Value;
			}
			set
			{
				base.Fields[pEntities].Value = value;
			}
		}

        /// <summary>
		/// Сущность ответов
		/// </summary>
		public RaldaVia.Entities.ENTITIES AnswerEntities
		{
			get
			{
				// Same link rule as Entities: null means no answer entity is set.
				return (RaldaVia.Entities.ENTITIES)base.Fields[pAnswerEntities].Value;
			}
			set
			{
				base.Fields[pAnswerEntities].Value = value;
			}
		}
        /// <summary>
		/// Заполнения импорта
		/// </summary>
		public GEst.Common.Collections.ChildList ImportFills
        {
            get
            {
				// The child collection belongs to this record. Items are added to the returned
				// list rather than assigned through a setter.
				return (ChildList)this.Fields[cImportFills];
            }
        }
    	#endregion
		
		#region Object initialization
		/// <summary>
		/// Метод получения объекта по умолчинаю
		/// </summary>
		/// <param name="isNew">Признак объекта, который еще не пытались получить из базы данных</param>
		/// <param name="apartment">уже созданный apartment</param>
		/// <returns>Созданный объект</returns>
		public static IMPORT_RECORD GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// With no apartment the shared BaseObject factory is used, otherwise the caller's
			// apartment. The cast throws if _Entity is mapped to another class.
			if (apartment == null)
				return (IMPORT_RECORD)BaseObject.GetInstance(_Entity, isNew);
			else
        	    return (IMPORT_RECORD)apartment.GetInstance(_Entity, isNew);
		}
		
		/// <summary>
		/// Метод получения объекта по умолчинаю
		/// </summary>
		/// <param name="primaryKey">первичный ключ</param>
		/// <param name="apartment">уже созданный apartment</param>
		/// <returns>Созданный объект</returns>
		public static IMPORT_RECORD GetInstance(object primaryKey, Apartment apartment = null)
		{
			// The primary key overload follows the same apartment rule as the isNew overload
			// above.
			if (apartment == null)
				return (IMPORT_RECORD)BaseObject.GetInstance(_Entity, primaryKey);
			else
        	    return (IMPORT_RECORD)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion

		#region Text Expressions constants
		/// <summary>
		/// Идентификатор
		/// </summary>
		public static readonly StepString siaImportRecordID = new StepString("ImportRecordID");
		/// <summary>
		/// Наименование процесса
		/// </summary>
		public static readonly StepString siaProcessName = new StepString("ProcessName");
		/// <summary>
		/// Описание
		/// </summary>
		public static readonly StepString siaProcessDescription = new StepString("ProcessDescription");
		/// <summary>
		/// Режим загрузки
		/// </summary>
		public static readonly StepString siaLoadMode = new StepString("LoadMode");
		/// <summary>
		/// Имя программной диаграммы процесса исполнителя
		/// </summary>
		public static readonly StepString siaDiagramProcessName = new StepString("DiagramProcessName");
        /// <summary>
        /// Настройка импорта
        /// </summary>
        public static readonly StepString sichImportSetting = new StepString(chImportSetting);

        /// <summary>
		/// Сущность
		/// </summary>
		public static readonly StepString sipEntities = new StepString("Entities");
		/// <summary>
		/// Сущность ответов
		/// </summary>
		public static readonly StepString sipAnswerEntities = new StepString("AnswerEntities");

        
        /// <summary>
		/// Заполнения импорта
		/// </summary>
		public static readonly StepString sicImportFills = new StepString(cImportFills);

		#endregion
		
		#region Required attributes

        /// <summary>
        /// Удаление недоступных команд удаления, добавления и открытия формы.
        /// </summary>
        public override void DefineCommands(CommandCollection collection,
            BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            // Base commands are built first so the three removals below act on the full set. If
            // base ran after them, it could add the commands back.
            base.DefineCommands(collection, bo, context, requestType);
            // Records can't be deleted, created or opened as a form through the generic command
            // set. They are changed only through the fields exposed here.
            collection.RemoveByName(BaseObject.DeleteObjectCommandName);
            collection.RemoveByName(BaseObject.NewObjectCommandName);
            collection.RemoveByName(BaseObject.OpenFormCommandName);
        }
        
        /// <summary>
        /// В данном случае происходит установка значения по умолчанию
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            // Runs after base.Initialize so base defaults can't overwrite it. A new record always
            // starts with ImportSetting equal to _ImportSetting._1.
            ImportSetting.Value = 1;
        }

		#endregion Required attributes
		
	#region Parity constants
		/// <summary>
        /// Допустимые значения для свойства Настройка импорта
        /// </summary>
        public static class _ImportSetting
        {
			/// <summary>
			/// These are the only values that ImportSetting takes, and Initialize relies on _1
			/// being 1.
			/// </summary>
			public const int _1 = 1;
			public const int _2 = 2;
		}
	#endregion
	}
}
