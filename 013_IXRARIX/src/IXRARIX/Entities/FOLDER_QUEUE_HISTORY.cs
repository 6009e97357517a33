/*
 * Extends INTEGRATION_QUEUE_HISTORY with the settings of a folder-based queue: a file filter,
 * result paths, archive handling and file ordering. It is stored under the entity name
 * IES.FOLDER_QUEUE_HISTORY. Each setting is a name constant read as a typed field from the Fields
 * collection and mirrored by a static StepString. The two choice fields take integer codes listed
 * in the nested classes at the end.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Description;
using GEst.Expression;
using GEst.Common.Fields;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
    /// <summary>Интеграционная очередь директорий - история изменений</summary>
	[Serializable]
	public class FOLDER_QUEUE_HISTORY : INTEGRATION_QUEUE_HISTORY
	{
        /// <summary>Поле "Создавать подпапки в папке для обработанных файлов"</summary>
        public const string aCreateSubfolders = "CreateSubfolders";

        /// <summary>Поле "Фильтр файлов"</summary>
        public const string aFileFilter = "FileFilter";

        /// <summary>Поле "Для запросов формировать ZIP-архив"</summary>
        public const string aIsZipResponse = "IsZipResponse";

        /// <summary>Поле "Path папки для непринятых обработанных файлов"</summary>
        public const string aFailPath = "FailPath";

        /// <summary>Поле "Path fail\flk папок для обработанных файлов"</summary>
        public const string aFlkPath = "FlkPath";

        /// <summary>Поле "Сортировка файлов"</summary>
        public const string chOrderingType = "OrderingType";

        /// <summary>Поле "Настройка загрузки XML из ZIP архива"</summary>
        public const string chArchiveUploadType = "ArchiveUploadType";

		/// <summary> Colunm caption </summary>
		public const string ObjectDescription = "Интеграционная очередь директорий - история изменений";

        /// <summary>Entity name</summary>
        public const string _Entity = "IES.FOLDER_QUEUE_HISTORY";

		/// <summary> Default constructor</summary>
		public FOLDER_QUEUE_HISTORY() : base(_Entity)
		{
		}

		/// <summary> constructor</summary>
		protected FOLDER_QUEUE_HISTORY(string DataName) 
            : base(DataName)
		{
		}

		/// <summary> constructor</summary>
		protected FOLDER_QUEUE_HISTORY(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
		{
		}

		/// <summary> deserialization constructor</summary>
		protected FOLDER_QUEUE_HISTORY(SerializationInfo info, StreamingContext context) : base (info, context)
		{
            //note: For a deserialization constructor, always use chain processing
		}

        /// <summary>Get instance of BaseObject</summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // This override returns this subclass, so objects built through the hook expose the
            // folder fields, and casts to FOLDER_QUEUE_HISTORY succeed.
            return new FOLDER_QUEUE_HISTORY(od, apartment, pkValue);
        }

        /// <summary>Get instance of BaseObject</summary>
        protected override BaseObject KernelGetObject()
        {
            // This copy keeps the current DataName rather than _Entity.
            return new FOLDER_QUEUE_HISTORY(DataName);
        }


        /// <summary>
        /// CreateSubfolders has the same name and BoolField type as the one in EMAIL_QUEUE_HISTORY,
        /// but each class declares it separately.
        /// </summary>
        public BoolField CreateSubfolders
		{
			get
			{
				return (BoolField)Fields[aCreateSubfolders];
			}
		}

        public StringField FileFilter
		{
			get
			{
				return (StringField)Fields[aFileFilter];
			}
		}

        public BoolField IsZipResponse
		{
			get
			{
				return (BoolField)Fields[aIsZipResponse];
			}
		}

        /// <summary>
        /// The path is stored as plain text, and nothing here checks that the folder exists.
        /// </summary>
        public StringField FailPath
		{
			get
			{
				return (StringField)Fields[aFailPath];
			}
		}

        public StringField FlkPath
		{
			get
			{
				return (StringField)Fields[aFlkPath];
			}
		}

        /// <summary>
        /// The stored value is an integer code from _OrderingType, from 0 to 5. The getter throws
        /// InvalidCastException if the named field is not a ChoiceField.
        /// </summary>
        public ChoiceField OrderingType
		{
			get
			{
				return ((ChoiceField)this.Fields[chOrderingType]);
			}
		}

        public ChoiceField ArchiveUploadType
		{
			get
			{
				return ((ChoiceField)this.Fields[chArchiveUploadType]);
			}
		}

		/// <summary> 
		/// Получение экземпляра объекта
		///</summary>
		public static new FOLDER_QUEUE_HISTORY GetInstance(bool isNew = true, Apartment apartment = null)
        {
			// Without an apartment, the object comes from the inherited factory under this
			// subclass's entity name and is cast. GetInstance() with no arguments uses isNew =
			// true.
			if (apartment == null) return (FOLDER_QUEUE_HISTORY)GetInstance(_Entity, isNew);
			return (FOLDER_QUEUE_HISTORY)apartment.GetInstance(_Entity, isNew);
        }

		/// <summary> 
		/// Получение экземпляра объекта с квартирой заранее заданнного домена
		///</summary>
        public static new FOLDER_QUEUE_HISTORY GetInstance(object primaryKey, Apartment apartment = null)
        {
			// A bool argument binds to the overload above, so a key of type bool must first be
			// cast to object.
			if (apartment == null) return (FOLDER_QUEUE_HISTORY)GetInstance(_Entity, primaryKey);
			return (FOLDER_QUEUE_HISTORY)apartment.GetInstance(_Entity, primaryKey);
        }



		/// <summary>
		/// These are built once at type initialization from the name constants, so each name stays
		/// in step with its field.
		/// </summary>
		public static readonly StepString siaCreateSubfolders = new StepString(aCreateSubfolders);
        public static readonly StepString siaFileFilter = new StepString(aFileFilter);
        public static readonly StepString siaIsZipResponse = new StepString(aIsZipResponse);
        public static readonly StepString siaFailPath = new StepString(aFailPath);
        public static readonly StepString siaFlkPath = new StepString(aFlkPath);
        public static readonly StepString sichOrderingType = new StepString(chOrderingType);
        public static readonly StepString sichArchiveUploadType = new StepString(chArchiveUploadType);

        /// <summary>
        /// The ArchiveUploadType choice takes 0 or 1.
        /// </summary>
        public static class _ArchiveUploadType
        {
            public const int _0 = 0;
            public const int _1 = 1;
        }
        /// <summary>
        /// OrderingType codes run from 0 to 5 without gaps, six values in all.
        /// </summary>
        public static class _OrderingType
        {
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
            public const int _4 = 4;
            public const int _5 = 5;
        }
    }
}
