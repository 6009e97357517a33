/*
 * Extends the INTEGRATION_QUEUE_HISTORY entity with the POP and SMTP mail settings of an
 * integration queue. It is stored under the entity name IES.EMAIL_QUEUE_HISTORY. Each setting has
 * a name constant, a typed getter over the Fields collection and a matching static StepString.
 * Objects are created with the public constructor, by the KernelGetObject overrides, or by
 * GetInstance through an Apartment or the inherited factory.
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
    /// <summary>Интеграционная очередь - история изменений</summary>
	[Serializable]
	public class EMAIL_QUEUE_HISTORY : INTEGRATION_QUEUE_HISTORY
	{
        /// <summary>Поле "POP сервер"</summary>
        public const string aHostNamePop = "HostNamePop";

        /// <summary>Поле "Port"</summary>
        public const string aPortPop = "PortPop";

        /// <summary>Поле "Фильтр"</summary>
        public const string aFilter = "Filter";

        /// <summary>Поле "Создавать подпапки в папке для обработанных файлов"</summary>
        public const string aCreateSubfolders = "CreateSubfolders";

        /// <summary>Поле "Для запросов формировать ZIP-архив"</summary>
        public const string aIsZipResponse = "IsZipResponse";

        /// <summary>Поле "SMTP сервер"</summary>
        public const string aHostNameSmtp = "HostNameSmtp";

        /// <summary>Поле "Port"</summary>
        public const string aPortSmtp = "PortSmtp";

        /// <summary>Поле "Мыло ответственного за обработку"</summary>
        public const string aAdminEmail = "AdminEmail";

		/// <summary> Colunm caption </summary>
		public const string ObjectDescription = "Интеграционная очередь - история изменений";

        /// <summary>Entity name</summary>
        public const string _Entity = "IES.EMAIL_QUEUE_HISTORY";

		/// <summary> Default constructor</summary>
		public EMAIL_QUEUE_HISTORY() : base(_Entity)
		{
		}

		/// <summary> constructor</summary>
		protected EMAIL_QUEUE_HISTORY(string DataName) 
            : base(DataName)
		{
		}

		/// <summary> constructor</summary>
		protected EMAIL_QUEUE_HISTORY(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
		{
		}

		/// <summary> deserialization constructor</summary>
		protected EMAIL_QUEUE_HISTORY(SerializationInfo info, StreamingContext context) : base (info, context)
		{
            //note: For a deserialization constructor, always use chain processing
		}

        /// <summary>Get instance of BaseObject</summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // This override returns this subclass, not INTEGRATION_QUEUE_HISTORY. Objects built
            // through the hook therefore carry the mail fields, and casts to EMAIL_QUEUE_HISTORY
            // succeed.
            return new EMAIL_QUEUE_HISTORY(od, apartment, pkValue);
        }

        /// <summary>Get instance of BaseObject</summary>
        protected override BaseObject KernelGetObject()
        {
            // This copy keeps the current DataName, not _Entity.
            return new EMAIL_QUEUE_HISTORY(DataName);
        }


		/// <summary>
		/// The getter casts the named field to StringField and throws InvalidCastException if the
		/// description defines another type. The host name is plain text, and nothing here checks
		/// its format.
		/// </summary>
		public StringField HostNamePop
		{
			get
			{
				return (StringField)Fields[aHostNamePop];
			}
		}

        /// <summary>
        /// The POP port is held as a string, so no numeric range is checked here. Code that opens a
        /// connection must parse it.
        /// </summary>
        public StringField PortPop
		{
			get
			{
				return (StringField)Fields[aPortPop];
			}
		}

        public StringField Filter
		{
			get
			{
				return (StringField)Fields[aFilter];
			}
		}

        /// <summary>
        /// This is a boolean field, unlike the string ports. It is read through a BoolField
        /// wrapper.
        /// </summary>
        public BoolField CreateSubfolders
		{
			get
			{
				return (BoolField)Fields[aCreateSubfolders];
			}
		}

        public BoolField IsZipResponse
		{
			get
			{
				return (BoolField)Fields[aIsZipResponse];
			}
		}

        public StringField HostNameSmtp
		{
			get
			{
				return (StringField)Fields[aHostNameSmtp];
			}
		}

        public StringField PortSmtp
		{
			get
			{
				return (StringField)Fields[aPortSmtp];
			}
		}

        public StringField AdminEmail
		{
			get
			{
				return (StringField)Fields[aAdminEmail];
			}
		}

		/// <summary> 
		/// Получение экземпляра объекта
		///</summary>
		public static new EMAIL_QUEUE_HISTORY GetInstance(bool isNew = true, Apartment apartment = null)
        {
			// Without an apartment, the object comes from the inherited static factory under this
			// subclass's entity name, and it is cast to EMAIL_QUEUE_HISTORY. GetInstance() with no
			// arguments resolves here with isNew = true.
			if (apartment == null) return (EMAIL_QUEUE_HISTORY)GetInstance(_Entity, isNew);
			return (EMAIL_QUEUE_HISTORY)apartment.GetInstance(_Entity, isNew);
        }

		/// <summary> 
		/// Получение экземпляра объекта с квартирой заранее заданнного домена
		///</summary>
        public static new EMAIL_QUEUE_HISTORY GetInstance(object primaryKey, Apartment apartment = null)
        {
			// A bool key goes to the overload above unless the caller casts it to object first.
			if (apartment == null) return (EMAIL_QUEUE_HISTORY)GetInstance(_Entity, primaryKey);
			return (EMAIL_QUEUE_HISTORY)apartment.GetInstance(_Entity, primaryKey);
        }



		/// <summary>
		/// These are built once at type initialization from the name constants above, so each
		/// StepString's name always matches its field name.
		/// </summary>
		public static readonly StepString siaHostNamePop = new StepString(aHostNamePop);
        public static readonly StepString siaPortPop = new StepString(aPortPop);
        public static readonly StepString siaFilter = new StepString(aFilter);
        public static readonly StepString siaCreateSubfolders = new StepString(aCreateSubfolders);
        public static readonly StepString siaIsZipResponse = new StepString(aIsZipResponse);
        public static readonly StepString siaHostNameSmtp = new StepString(aHostNameSmtp);
        public static readonly StepString siaPortSmtp = new StepString(aPortSmtp);
        public static readonly StepString siaAdminEmail = new StepString(aAdminEmail);
	}
}
