using System;
using RaldaVia.Entities;
using RaldaVia.Common;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;
using GEst.Description;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using IXRARIX.Entities.Processes;

namespace IXRARIX.Entities
{
	/// <summary>
	/// История загрузок
	/// </summary>
	[System.Serializable]
	public class LOAD_HISTORY: IESDataObject
    {
        #region Field name constants

        /// <summary>
		/// Идентификатор
		/// </summary>
		public const string aLoadHistoryID = "LoadHistoryID";
		/// <summary>
		/// Описание загрузки
		/// </summary>
		public const string aPackageDescr = "PackageDescr";
		/// <summary>
		/// Дата и время загрузки
		/// </summary>
		public const string aLoadStartDate = "LoadStartDate";
		/// <summary>
		/// Holds the time part of the load start. LoadStartDate holds the date part, and the two
		/// are read together.
		/// </summary>
		public const string aLoadStartTime = "LoadStartTime";
		/// <summary>
		/// Дата и время окончания загрузки
		/// </summary>
		public const string aLoadEndDate = "LoadEndDate";
		/// <summary>
		/// Holds the time part of the load end, and is paired with LoadEndDate the same way.
		/// </summary>
		public const string aLoadEndTime = "LoadEndTime";
		/// <summary>
		/// Текст исключения
		/// </summary>
		public const string aErrorDescription = "ErrorDescription";
		/// <summary>
		/// Наименование конфигурации импорта
		/// </summary>
		public const string aImportRecordName = "ImportRecordName";

		/// <summary>
		/// Идентификатор объекта
		/// </summary>
		public const string aObjectID = "ObjectID";
        /// <summary>
        /// Результат загрузки файла
        /// </summary>
        public const string chFileLoadResult = "FileLoadResult";
        /// <summary>
        /// Источник загрузки файла
        /// </summary>
        public const string chLoadSource = "LoadSource";
        
        /// <summary>
		/// Очередь интеграции
		/// </summary>
		public const string pIntegrationQueue = "IntegrationQueue";
		/// <summary>
		/// Сущность
		/// </summary>
		public const string pEntity = "Entity";
		/// <summary>
		/// Пользователь
		/// </summary>
		public const string pUsers = "Users";
		/// <summary>
		/// Объект обмена
		/// </summary>
		public const string pImportRecord = "ImportRecord";

        /// <summary>
		/// История предыдущей загрузки
		/// </summary>
		public const string pSourceLoadHistory = "SourceLoadHistory";
        /// <summary>
		/// Файл пакета загрузки
		/// </summary>
		public const string lFileLoadHistory = "FileLoadHistory";

		/// <summary>
		/// История результирующих объектов пакета загрузки
		/// </summary>
		public const string cResultsLoadHistorys = "ResultsLoadHistorys";
        
        #endregion Field name constants
        #region Object description
        /// <summary>
        /// Описание объекта
        /// </summary>
	    public const string ObjectDescription = "История загрузок";
		#endregion Object description

		/// <summary>
		/// Постоянная, содержащая имя соответствующего объекта данных.
		/// </summary>
		public const string _Entity = "IES.LOAD_HISTORY";

		#region Constructors
		/// <summary>
		/// Конструктор, явно указывающий имя сущности БД
		/// </summary>
		public LOAD_HISTORY() : 
				base("IES.LOAD_HISTORY")
		{}

		/// <summary>
		/// Конструктор, явно указывающий имя сущности БД
		/// </summary>
		/// <param name="DataName">Имя сущности БД</param>
		protected LOAD_HISTORY(string DataName) : base(DataName)
		{}

		/// <summary>
		/// Конструктор, явно указывающий имя сущности БД и значение первичного ключа
		/// </summary>
		/// <param name="od">Описание сущности БД</param>
		/// <param name="pkValue">Идентификатор</param>
		protected LOAD_HISTORY(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) :
				 base(od, apartment, pkValue)
		{}


		/// <summary>
		/// Конструктор сериализации
		/// </summary>
		protected LOAD_HISTORY(SerializationInfo info, StreamingContext context) :
				base(info, context)
		{
		}
		#endregion


		/// <summary>
		/// Метод, порождающий объект, проинициализированный указанным описанием
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			// The framework calls this factory when loading by key, which keeps the casts in
			// GetInstance valid.
			return 
				new LOAD_HISTORY(od, apartment, pkValue);
		}

		/// <summary>
		/// Метод, порождающий объект, не привязанный к данным
		/// </summary>
		/// <returns>Созданный объект</returns>
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			// Builds an unbound instance that keeps the current DataName.
			return
				new LOAD_HISTORY(base.DataName);
		}

        #region Fields
        /// <summary>
		/// Идентификатор
		/// </summary>
        public GuidField LoadHistoryID
        {
        	get
        	{
				return (GuidField) base.Fields[aLoadHistoryID];
        	}
        }

        /// <summary>
		/// Описание загрузки
		/// </summary>
        public StringField PackageDescr
        {
        	get
        	{
				return (StringField) base.Fields[aPackageDescr];
        	}
        }

        /// <summary>
		/// Дата и время загрузки
		/// </summary>
        public DateTimeField LoadStartDate
        {
        	get
        	{
				return (DateTimeField) base.Fields[aLoadStartDate];
        	}
        }

        /// <summary>
        /// The time half of the start moment, kept in its own DateTimeField.
        /// </summary>
        public DateTimeField LoadStartTime
        {
        	get
        	{
				return (DateTimeField) base.Fields[aLoadStartTime];
        	}
        }

        /// <summary>
		/// Дата и время окончания загрузки
		/// </summary>
        public DateTimeField LoadEndDate
        {
        	get
        	{
				return (DateTimeField) base.Fields[aLoadEndDate];
        	}
        }

        /// <summary>
        /// The time half of the end moment, kept in its own DateTimeField.
        /// </summary>
        public DateTimeField LoadEndTime
        {
        	get
        	{
				return (DateTimeField) base.Fields[aLoadEndTime];
        	}
        }

        /// <summary>
		/// Текст исключения
		/// </summary>
        public StringField ErrorDescription
        {
        	get
        	{
				// Holds exception text for a failed load. A successful load may leave it null.
				return (StringField) base.Fields[aErrorDescription];
        	}
        }

        /// <summary>
		/// Наименование конфигурации импорта
		/// </summary>
        public StringField ImportRecordName
        {
        	get
        	{
				// This is a copy of the import configuration's ProcessName, written by the
				// ImportRecord setter. Renaming the configuration later does not update existing
				// history rows.
				return (StringField) base.Fields[aImportRecordName];
        	}
        }

        /// <summary>
		/// Идентификатор объекта
		/// </summary>
        public GuidField ObjectID
        {
        	get
        	{
				// The cast assumes ObjectID is declared as a Guid field in the entity description.
				return (GuidField) base.Fields[aObjectID];
        	}
        }

        /// <summary>
        /// Результат загрузки файла
        /// </summary>
        public ChoiceField FileLoadResult
        {
            get
            {
                // Takes only the values in _FileLoadResult.
                return (ChoiceField)this.Fields[chFileLoadResult];
            }
        }

        /// <summary>
        /// Источник загрузки файла
        /// </summary>
        public ChoiceField LoadSource
        {
            get
            {
                // Takes only the values in _LoadSource.
                return (ChoiceField)this.Fields[chLoadSource];
            }
        }

        /// <summary>
		/// Очередь интеграции
		/// </summary>
		public INTEGRATION_QUEUE IntegrationQueue
		{
			get
			{
				// Returns the linked queue item, or null when the load did not come through the
				// integration queue link.
				return (INTEGRATION_QUEUE)base.Fields[pIntegrationQueue].Value;
			}
			set
			{
				base.Fields[pIntegrationQueue].Value = value;
			}
		}
		/// <summary>
		/// Пользователь
		/// </summary>
		public USERS Users
		{
			get
			{
				return (USERS)base.Fields[pUsers].Value;
			}
			set
			{
				base.Fields[pUsers].Value = value;
			}
		}

		/// <summary>
		/// История предыдущей загрузки
		/// </summary>
		public LOAD_HISTORY SourceLoadHistory
		{
			get
			{
				// Points to an earlier history row of the same type. This lets a chain of loads be
				// followed back from the newest one.
				return (LOAD_HISTORY)base.Fields[pSourceLoadHistory].Value;
			}
			set
			{
				base.Fields[pSourceLoadHistory].Value = value;
			}
		}

		/// <summary>
		/// Файл пакета загрузки
		/// </summary>
		public FILE_LOAD_HISTORY FileLoadHistory
		{
			get
			{
				// Reads the linked file record, or null when no file is attached to this history
				// row.
				return (FILE_LOAD_HISTORY)base.Fields[lFileLoadHistory].Value;
			}
			set
			{
				base.Fields[lFileLoadHistory].Value = value;
			}
		}

		/// <summary>
		/// История результирующих объектов пакета загрузки
		/// </summary>
		public GEst.Common.Collections.ChildList ResultsLoadHistorys
        {
            get
            {
				// The child list owned by this history row. Its items are added to the list, not
				// assigned.
				return (ChildList)this.Fields[cResultsLoadHistorys];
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
		public static LOAD_HISTORY GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Without an apartment the shared factory is used. The cast throws if _Entity is
			// mapped to another class.
			if (apartment == null)
				return (LOAD_HISTORY)BaseObject.GetInstance(_Entity, isNew);
			else
        	    return (LOAD_HISTORY)apartment.GetInstance(_Entity, isNew);
		}
		
		/// <summary>
		/// Метод получения объекта по умолчинаю
		/// </summary>
		/// <param name="primaryKey">первичный ключ</param>
		/// <param name="apartment">уже созданный apartment</param>
		/// <returns>Созданный объект</returns>
		public static LOAD_HISTORY GetInstance(object primaryKey, Apartment apartment = null)
		{
			// The primary key overload follows the same apartment rule.
			if (apartment == null)
				return (LOAD_HISTORY)BaseObject.GetInstance(_Entity, primaryKey);
			else
        	    return (LOAD_HISTORY)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion

		#region Text Expressions constants
		/// <summary>
		/// Идентификатор
		/// </summary>
		public static readonly StepString siaLoadHistoryID = new StepString("LoadHistoryID");
		/// <summary>
		/// Описание загрузки
		/// </summary>
		public static readonly StepString siaPackageDescr = new StepString("PackageDescr");
		/// <summary>
		/// Дата и время загрузки
		/// </summary>
		public static readonly StepString siaLoadStartDate = new StepString("LoadStartDate");
		public static readonly StepString siaLoadStartTime = new StepString("LoadStartTime");
		/// <summary>
		/// Дата и время окончания загрузки
		/// </summary>
		public static readonly StepString siaLoadEndDate = new StepString("LoadEndDate");
		public static readonly StepString siaLoadEndTime = new StepString("LoadEndTime");
		/// <summary>
		/// Текст исключения
		/// </summary>
		public static readonly StepString siaErrorDescription = new StepString("ErrorDescription");
		/// <summary>
		/// Наименование конфигурации импорта
		/// </summary>
		public static readonly StepString siaImportRecordName = new StepString("ImportRecordName");
		
		/// <summary>
		/// Идентификатор объекта
		/// </summary>
		public static readonly StepString siaObjectID = new StepString("ObjectID");
        /// <summary>
        /// Результат загрузки файла
        /// </summary>
        public static readonly StepString sichFileLoadResult = new StepString(chFileLoadResult);
        /// <summary>
        /// Источник загрузки файла
        /// </summary>
        public static readonly StepString sichLoadSource = new StepString(chLoadSource);

        /// <summary>
		/// Очередь интеграции
		/// </summary>
		public static readonly StepString sipIntegrationQueue = new StepString("IntegrationQueue");
		/// <summary>
		/// Сущность
		/// </summary>
		public static readonly StepString sipEntity = new StepString("Entity");
		/// <summary>
		/// Пользователь
		/// </summary>
		public static readonly StepString sipUsers = new StepString("Users");
		/// <summary>
		/// Объект обмена
		/// </summary>
		public static readonly StepString sipImportRecord = new StepString("ImportRecord");
		/// <summary>
		/// История предыдущей загрузки
		/// </summary>
		public static readonly StepString sipSourceLoadHistory = new StepString("SourceLoadHistory");
        /// <summary>
		/// Файл пакета загрузки
		/// </summary>
		public static readonly StepString silFileLoadHistory = new StepString(lFileLoadHistory);

		/// <summary>
		/// История результирующих объектов пакета загрузки
		/// </summary>
		public static readonly StepString sicResultsLoadHistorys = new StepString(cResultsLoadHistorys);

		#endregion
		
		#region Required attributes

        /// <summary>
        /// Позволяет получить список обязательных атрибутов в контексте, определяемом параметром. 
        /// </summary>
        /// <remarks>
        /// <para>Данный метод вызывается в тот момент, когда объекту необходимо сообщить генераторам (например, Junction или диаграмм),
        /// в каких полях он нуждается в контексте определённого процесса.</para>
        /// <para>Реализация данного метода при необходимости добавляет новые пути в коллекцию путей, формируемую базовой реализацией.</para>
        /// </remarks>
        /// 
        /// <param name="context">Контекст, для которого запрашивается список обязательных атрибутов. Конкретный класс, в котором
        /// переопределяется данный метод, должен проаннализировать тип данного параметра. Если это его собственный тип контекста, то
        /// нужно сформировать список обязательных атрибутов. Иначе нужно вызвать базовую реализацию.</param>
        /// 
        /// <returns>Метод должен вернуть свободную от повтореений коллекцию путей к обязательным атрибутам.</returns>
        public override GEst.Expression.PathsCollection GetRequiredAttributes(GEst.RequiredAttributeContext context)
        {
            // Starts from the base paths so that paths required by parent classes are kept.
            PathsCollection paths = base.GetRequiredAttributes(context);

            switch (context)
            {
                // Only the load history context adds paths. In every other context the base
                // collection is returned unchanged.
                case RequiredAttributeContexts.LoadHistoryContext loadHistoryContext:
                    // Nests the queue entity's own required attributes under IntegrationQueue, so
                    // generators also fetch the queue fields this context needs.
                    paths.GetCollection(sipIntegrationQueue).Add(BaseObject.GetRequiredAttributes("IES.INTEGRATION_QUEUE", context));
                    break;
            }

            return paths;
        }

        /// <summary>
        /// Удаление недоступных команд добавления и удаления.
        /// </summary>
        public override void DefineCommands(CommandCollection collection,
            BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            // Base commands come first so the removals below act on the full set.
            base.DefineCommands(collection, bo, context, requestType);
            // History rows can't be created or deleted through generic commands. Unlike
            // IMPORT_RECORD, opening the form is still allowed.
            collection.RemoveByName(BaseObject.NewObjectCommandName);
            collection.RemoveByName(BaseObject.DeleteObjectCommandName);
        }

        /// <summary>
        /// Объект обмена; при установке заполняется наименование конфигурации импорта.
        /// </summary>
        public IMPORT_RECORD ImportRecord
        {
            get
            {
                // The "as" cast yields null both when no record is linked and when the attribute
                // holds another type. It never throws here.
                return GetAttribute(sipImportRecord) as IMPORT_RECORD;
            }
            set
            {
                IMPORT_RECORD importRecord = null;
                // The name is written before the reference so the two stay in step. Setting null
                // clears the copied name as well.
                if (value != null)
                {
                    importRecord = value;
                    // Copies the name once at assignment. It is a snapshot, so later changes to
                    // ProcessName on the record are not reflected.
                    SetAttribute(siaImportRecordName, importRecord.ProcessName.Value);
                }
                else
                {
                    SetAttribute(siaImportRecordName, null);
                }

                // Setting the same record again rewrites the name from its current ProcessName.
                SetAttribute(sipImportRecord, value);
            }
        }

        #endregion Required attributes
		
	#region Parity constants
		/// <summary>
        /// Допустимые значения для свойства Результат загрузки файла
        /// </summary>
        public static class _FileLoadResult
        {
			/// <summary>
			/// Takes only these two values. Which outcome each value means is defined outside this
			/// class.
			/// </summary>
			public const int _0 = 0;
			public const int _1 = 1;
		}
		/// <summary>The load result by name, as the importers set it.</summary>
		public enum FileLoadResultS { NoErrors = _FileLoadResult._0, Error = _FileLoadResult._1 }

		
		/// <summary>
        /// Допустимые значения для свойства Источник загрузки файла
        /// </summary>
        public static class _LoadSource
        {
			/// <summary>
			/// Holds the values of LoadSource. They run in parallel with
			/// PROCESS_IMPORT_OBJECT._LoadFrom, which has the same five values.
			/// </summary>
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
            public const int _3 = 3;
            public const int _4 = 4;
        }	
        #endregion
	}
}
