using System;
using RaldaVia.Common;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;
using GEst.Description;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using static RaldaVia.Entities.Vars;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Объект для загрузки
	/// </summary>
	[System.Serializable]
	public class PROCESS_IMPORT_OBJECT: PROCESS_OBJECT
    {
        #region Field name constants

        /// <summary>
		/// Ключ процесса обработки
		/// </summary>
		public const string aRoutingKey = "RoutingKey";
		/// <summary>
		/// Ключ очереди интеграции
		/// </summary>
		public const string aIntegrationQueueKey = "IntegrationQueueKey";
		/// <summary>
		/// Имя файла сообщения
		/// </summary>
		public const string aFilename = "Filename";
        /// <summary>
        /// Файл является подписанным контентом
        /// </summary>
        public const string aIsSignedContent = "IsSignedContent";
        /// <summary>
		/// Внешний идентификатор
		/// </summary>
		public const string aOuterID = "OuterID";
		/// <summary>
		/// Обрабатываемый файл (путь к файлу)
		/// </summary>
		public const string aFilePath = "FilePath";
		/// <summary>
		/// Файл отсоединенной подписи ЭП для проверки
		/// </summary>
		public const string aSignatureFilePath = "SignatureFilePath";
		/// <summary>
		/// Результат загрузки объекта
		/// </summary>
		public const string aResult = "Result";

		/// <summary>
		/// Тип загрузки импортного пакета сообщения
		/// </summary>
		public const string chLoadType = "LoadType";
		/// <summary>
		/// Источник загрузки
		/// </summary>
		public const string chLoadFrom = "LoadFrom";

		#endregion Field name constants
		#region Object description
		/// <summary>
		/// Описание объекта
		/// </summary>
		public const string ObjectDescription = "Объект для загрузки";
		#endregion Object description
		#region PROPERTY name constants

		/// <summary>
		/// Пользователь, инициировавший загрузку
		/// </summary>
		public const string pUser = "User";
		/// <summary>
		/// Объект обмена
		/// </summary>
		public const string pImportRecord = "ImportRecord";

		/// <summary>
		/// Содержит полную историю процесса загрузки объекта
		/// </summary>
		public const string pLoadHistory = "LoadHistory";
		/// <summary>
		/// История предыдущей загрузки
		/// </summary>
		public const string pSourceLoadHistory = "SourceLoadHistory";

		#endregion PROPERTY name constants

		/// <summary>
		/// Постоянная, содержащая имя соответствующего объекта данных.
		/// </summary>
		public const string _Entity = "IES.PROCESS_IMPORT_OBJECT";

		#region Constructors
		/// <summary>
		/// Конструктор, явно указывающий имя сущности БД
		/// </summary>
		public PROCESS_IMPORT_OBJECT() : 
				base("IES.PROCESS_IMPORT_OBJECT")
		{}

		/// <summary>
		/// Конструктор, явно указывающий имя сущности БД
		/// </summary>
		/// <param name="DataName">Имя сущности БД</param>
		protected PROCESS_IMPORT_OBJECT(string DataName) : base(DataName)
		{}

		/// <summary>
		/// Конструктор, явно указывающий имя сущности БД и значение первичного ключа
		/// </summary>
		/// <param name="od">Описание сущности БД</param>
		/// <param name="pkValue">Идентификатор</param>
		protected PROCESS_IMPORT_OBJECT(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) :
				 base(od, apartment, pkValue)
		{}


		/// <summary>
		/// Конструктор сериализации
		/// </summary>
		protected PROCESS_IMPORT_OBJECT(SerializationInfo info, StreamingContext context) :
				base(info, context)
		{
		}
		#endregion


		/// <summary>
		/// Метод, порождающий объект, проинициализированный указанным описанием
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			// The framework calls this factory when it loads by key, keeping the GetInstance casts
			// valid.
			return 
				new PROCESS_IMPORT_OBJECT(od, apartment, pkValue);
		}

		/// <summary>
		/// Метод, порождающий объект, не привязанный к данным
		/// </summary>
		/// <returns>Созданный объект</returns>
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			// Builds an unbound instance that keeps the current DataName.
			return
				new PROCESS_IMPORT_OBJECT(base.DataName);
		}

        #region Fields
        /// <summary>
		/// Ключ процесса обработки
		/// </summary>
        public StringField RoutingKey
        {
        	get
        	{
				return (StringField) base.Fields[aRoutingKey];
        	}
        }

        /// <summary>
		/// Ключ очереди интеграции
		/// </summary>
        public GuidField IntegrationQueueKey
        {
        	get
        	{
				// Initialize sets this to null, so a new object has no queue key until one is
				// assigned.
				return (GuidField) base.Fields[aIntegrationQueueKey];
        	}
        }

        /// <summary>
		/// Имя файла сообщения
		/// </summary>
        public StringField Filename
        {
        	get
        	{
				// GetKey returns this value, so it has to be unique among the files being
				// processed.
				return (StringField) base.Fields[aFilename];
        	}
        }

        /// <summary>
		/// Внешний идентификатор
		/// </summary>
        public StringField OuterID
        {
        	get
        	{
				return (StringField) base.Fields[aOuterID];
        	}
        }

        /// <summary>
		/// Обрабатываемый файл (путь к файлу)
		/// </summary>
        public StringField FilePath 
        {
        	get
        	{
				// LoadFile, LoadFileByPath and GetContent write to this field. GetContent may
				// replace it with a repaired path.
				return (StringField) base.Fields[aFilePath];
        	}
        }

        /// <summary>
        /// Файл является подписанным контентом
        /// </summary>
        public BoolField IsSignedContent
        {
            get
            {
                // Initialize defaults this to false, so it is never null on a new object.
                return (BoolField)this.Fields[aIsSignedContent];
            }
        }

        /// <summary>
		/// Файл отсоединенной подписи ЭП для проверки
		/// </summary>
        public StringField SignatureFilePath
        {
        	get
        	{
				// Holds the path of the detached signature. It stays empty unless a file is loaded
				// with isSign set to true.
				return (StringField) base.Fields[aSignatureFilePath];
        	}
        }

        /// <summary>
		/// Результат загрузки объекта
		/// </summary>
        public StringField Result
        {
        	get
        	{
				return (StringField) base.Fields[aResult];
        	}
        }

        /// <summary>
		/// Тип загрузки импортного пакета сообщения
		/// </summary>
        public ChoiceField LoadType
        {
        	get
        	{
				// Takes only the values in _LoadType.
				return (ChoiceField) base.Fields[chLoadType];
        	}
        }

        /// <summary>
		/// Источник загрузки
		/// </summary>
        public ChoiceField LoadFrom
        {
        	get
        	{
				// Takes only the values in _LoadFrom. Initialize sets it to null, so "not set"
				// differs from the value 0.
				return (ChoiceField) base.Fields[chLoadFrom];
        	}
        }

        /// <summary>
		/// Пользователь, инициировавший загрузку
		/// </summary>
		public RaldaVia.Entities.BASE_USERS User
		{
			get
			{
				// Returns the user who started the load, or null when none is set.
				return (RaldaVia.Entities.BASE_USERS)base.Fields[pUser].Value;
			}
			set
			{
				base.Fields[pUser].Value = value;
			}
		}

		/// <summary>
		/// Объект обмена
		/// </summary>
		public IMPORT_RECORD ImportRecord
		{
			get
			{
				// Unlike LOAD_HISTORY.ImportRecord, this setter does not copy ProcessName
				// anywhere.
				return (IMPORT_RECORD)base.Fields[pImportRecord].Value;
			}
			set
			{
				base.Fields[pImportRecord].Value = value;
			}
		}

		/// <summary>
		/// Содержит полную историю процесса загрузки объекта
		/// </summary>
		public LOAD_HISTORY LoadHistory
		{
			get
			{
				// Links to the history row that is filled in as this object is processed. It is
				// null until one is assigned.
				return (LOAD_HISTORY)base.Fields[pLoadHistory].Value;
			}
			set
			{
				base.Fields[pLoadHistory].Value = value;
			}
		}

		/// <summary>
		/// История предыдущей загрузки
		/// </summary>
		public LOAD_HISTORY SourceLoadHistory
		{
			get
			{
				// Links to an earlier load's history, for example when an earlier load is being
				// repeated. It is null for a first load.
				return (LOAD_HISTORY)base.Fields[pSourceLoadHistory].Value;
			}
			set
			{
				base.Fields[pSourceLoadHistory].Value = value;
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
		public static PROCESS_IMPORT_OBJECT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Without an apartment the shared factory is used. The cast throws if _Entity is
			// mapped to another class.
			if (apartment == null)
				return (PROCESS_IMPORT_OBJECT)BaseObject.GetInstance(_Entity, isNew);
			else
        	    return (PROCESS_IMPORT_OBJECT)apartment.GetInstance(_Entity, isNew);
		}
		
		/// <summary>
		/// Метод получения объекта по умолчинаю
		/// </summary>
		/// <param name="primaryKey">первичный ключ</param>
		/// <param name="apartment">уже созданный apartment</param>
		/// <returns>Созданный объект</returns>
		public static PROCESS_IMPORT_OBJECT GetInstance(object primaryKey, Apartment apartment = null)
		{
			// The primary key overload follows the same apartment rule.
			if (apartment == null)
				return (PROCESS_IMPORT_OBJECT)BaseObject.GetInstance(_Entity, primaryKey);
			else
        	    return (PROCESS_IMPORT_OBJECT)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion

		#region Text Expressions constants
		/// <summary>
		/// Ключ процесса обработки
		/// </summary>
		public static readonly StepString siaRoutingKey = new StepString("RoutingKey");
		/// <summary>
		/// Ключ очереди интеграции
		/// </summary>
		public static readonly StepString siaIntegrationQueueKey = new StepString("IntegrationQueueKey");
		/// <summary>
		/// Имя файла сообщения
		/// </summary>
		public static readonly StepString siaFilename = new StepString("Filename");
		/// <summary>
		/// Внешний идентификатор
		/// </summary>
		public static readonly StepString siaOuterID = new StepString("OuterID");
		/// <summary>
		/// Обрабатываемый файл (путь к файлу)
		/// </summary>
		public static readonly StepString siaFilePath = new StepString("FilePath");
        /// <summary>
        /// Файл является подписанным контентом
        /// </summary>
        public static readonly StepString siaIsSignedContent = new StepString("IsSignedContent");
        /// <summary>
		/// Файл отсоединенной подписи ЭП для проверки
		/// </summary>
		public static readonly StepString siaSignatureFilePath = new StepString("SignatureFilePath");
		/// <summary>
		/// Результат загрузки объекта
		/// </summary>
		public static readonly StepString siaResult = new StepString("Result");
		/// <summary>
		/// Тип загрузки импортного пакета сообщения
		/// </summary>
		public static readonly StepString sichLoadType = new StepString(chLoadType);
		/// <summary>
		/// Источник загрузки
		/// </summary>
		public static readonly StepString sichLoadFrom = new StepString(chLoadFrom);

		/// <summary>
		/// Пользователь, инициировавший загрузку
		/// </summary>
		public static readonly StepString sipUser = new StepString("User");
		/// <summary>
		/// Объект обмена
		/// </summary>
		public static readonly StepString sipImportRecord = new StepString("ImportRecord");

		/// <summary>
		/// Содержит полную историю процесса загрузки объекта
		/// </summary>
		public static readonly StepString sipLoadHistory = new StepString("LoadHistory");
		/// <summary>
		/// История предыдущей загрузки
		/// </summary>
		public static readonly StepString sipSourceLoadHistory = new StepString("SourceLoadHistory");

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
            // Starts from the base paths so that paths required by PROCESS_OBJECT are kept.
            PathsCollection paths = base.GetRequiredAttributes(context);

            // Only the diagram context gets these paths. A new field read by the executing diagram
            // must be added here or it will not be loaded.
            if (context is DiagramRequiredContext)
            {
                paths.Add(siaRoutingKey);
                paths.Add(siaIntegrationQueueKey);
                paths.Add(siaFilename);
                paths.Add(siaIsSignedContent);
                paths.Add(siaOuterID);
                paths.Add(sichLoadType);
                paths.Add(sichLoadFrom);
                paths.Add(siaFilePath);
                paths.Add(siaResult);
                paths.Add(sipLoadHistory);
                paths.Add(sipSourceLoadHistory);
                // Nested paths fetch only the listed fields of the linked IMPORT_RECORD, not the
                // whole record.
                paths.Add(new Path(sipImportRecord, IMPORT_RECORD.siaProcessName));
                paths.Add(new Path(sipImportRecord, IMPORT_RECORD.siaDiagramProcessName));
                paths.Add(new Path(sipImportRecord, IMPORT_RECORD.sichImportSetting));
                // This path has three steps: record, then Entities, then EntName. It loads the
                // entity name without loading the rest of ENTITIES.
                paths.Add(new Path(sipImportRecord, IMPORT_RECORD.sipEntities, RaldaVia.Entities.ENTITIES.siaEntName));
            }

            return paths;
        }

        /// <summary>
        /// В данном случае происходит установка значения по умолчанию
        /// </summary>
        protected override void Initialize()
        {
            // Runs after base.Initialize so the base defaults can't override these values.
            base.Initialize();

            // A new object is treated as unsigned content until the flag is set.
            IsSignedContent.Value = false;
            // The key and source are left explicitly null rather than set to a zero Guid or the
            // value 0.
            IntegrationQueueKey.IsNull = true;
            LoadFrom.IsNull = true;
        }
        #endregion
		
		
		#region Методы

        /// <summary>
        /// Уникальный идентификатор файла, представленного данным процессом
        /// </summary>
        public virtual string GetKey()
        {
            // Returns null when Filename is unset. Two objects with the same file name get the
            // same key. Subclasses may override this.
            return Filename.Value;
        }

        /// <summary>
        /// Сохраняет содержимое файла, переданного порождающим процессом, в локальный файл и возвращает путь к нему
        /// </summary>
        public string LoadFile(byte[] bytes, bool isSign = false)
        {
            // The process stores the bytes and returns the stored file's path as its result, which
            // is indexed by the process object itself.
            RaldaVia.Common.Process proc = new RaldaVia.Common.Process("TempFileLoadProcess", bytes);
            // isSign only chooses which field receives the path. The returned string is always the
            // value just stored in that field.
            if (isSign)
            {
                SignatureFilePath.Value = (string)(proc.Run()[proc]);
                return SignatureFilePath.Value;
            }
            else
            {
                FilePath.Value = (string)(proc.Run()[proc]);
                return FilePath.Value;
            }
        }

        /// <summary>
        /// Сохраняет содержимое файла по указанному пути в файл и возвращает путь к нему
        /// </summary>
        /// <param name="filePath">Путь к исходному файлу</param>
        public string LoadFileByPath(string filePath, bool isSign = false)
        {
            // Same flow as LoadFile, except the source is an existing file path instead of a byte
            // array.
            RaldaVia.Common.Process proc = new RaldaVia.Common.Process("TempFileLoadProcess", filePath);
            if (isSign)
            {
                SignatureFilePath.Value = (string)(proc.Run()[proc]);
                return SignatureFilePath.Value;
            }
            else
            {
                FilePath.Value = (string)(proc.Run()[proc]);
                return FilePath.Value;
            }
        }

        /// <summary>
        /// Получает содержимое файла, который хранится в ресурсах серверной части
        /// </summary>
        public byte[] GetContent(bool isSign = false)
        {
            // An empty path returns null before the server check runs. A client caller therefore
            // gets null instead of an exception when nothing is stored.
            if ((isSign && SignatureFilePath.IsEmpty) || (!isSign && FilePath.IsEmpty)) return null;
            // Reading the stored file is allowed only on the server side. Any other caller reaches
            // the NotImplementedException below.
            if (Starter.CurrentStarter.IsServerSide)
            {
                string filePath = isSign ? SignatureFilePath.Value : FilePath.Value;
                // The temp file may have moved, so its current path is resolved using this
                // object's ProcessObjectID.
                string actPath = Processes.RepairTempFileProcess.Run(filePath, ProcessObjectID.Value);
                // The resolved path is written back, so later calls and saves use it. This means
                // reading the content can change FilePath or SignatureFilePath.
                if (isSign) SignatureFilePath.Value = actPath; else FilePath.Value = actPath;
                // Reads the whole file into memory at once. It throws if the resolved path does
                // not exist.
                return System.IO.File.ReadAllBytes(actPath);
            }
            else throw new NotImplementedException("GetContent может вызываться только на сервере.");
        }
        
        #endregion
        #region Parity constants
		/// <summary>
        /// Допустимые значения для свойства Тип загрузки импортного пакета сообщения
        /// </summary>
        public static class _LoadType
        {
			/// <summary>
			/// Takes only these three values of LoadType.
			/// </summary>
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
		}
		
		/// <summary>
        /// Допустимые значения для свойства Источник загрузки
        /// </summary>
        public static class _LoadFrom
        {
			/// <summary>
			/// Takes the same five values as LOAD_HISTORY._LoadSource. If a value is added to one,
			/// the other must be kept in step.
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
