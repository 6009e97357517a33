using System;
using System.Runtime.Serialization;
using System.Data.Common;
using GEst;
using GEst.Common;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Настройки репликации
	/// </summary>
	[Serializable]
	public class REPLICATION_SETTINGS : IESDataObject
	{
		#region Constructors
		/// <summary>
		/// Parameterless constructor binds the object to the entity name in _Entity; this is the
		/// form used for a fresh settings record.
		/// </summary>
		public REPLICATION_SETTINGS() : base(_Entity) 
		{
		}

		protected REPLICATION_SETTINGS(string DataName) : base(DataName) 
		{
		}

		protected REPLICATION_SETTINGS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

		/// <summary>
		/// Deserialization constructor; the class is marked Serializable, so removing it breaks
		/// restoring instances from a serialized stream.
		/// </summary>
		protected REPLICATION_SETTINGS(SerializationInfo info, StreamingContext context) : base(info, context) 
		{
		}

        /// <summary>
        /// The base class calls this factory to create instances bound to a description, apartment
        /// and key, so every instance it makes has this concrete type.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new REPLICATION_SETTINGS(od, apartment, pkValue);
        }

        /// <summary>
        /// Factory used when only the data name is known; it passes the current DataName so the
        /// copy keeps the same entity binding.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new REPLICATION_SETTINGS(DataName);
        }

		#endregion Constructors

		#region Constants

		/// <summary>
		/// Название атрибута "Идентификатор"
		/// </summary>
		public const string aReplicationSettingsID = "ReplicationSettingsID";
		/// <summary>
		/// Название атрибута "Адресс сервера"
		/// </summary>
		public const string aServerAddress = "ServerAddress";
		/// <summary>
		/// Название атрибута "Тип редактирования"
		/// </summary>
		public const string chReplicationType = "ReplicationType";
		/// <summary>
		/// Название атрибута "Сущности"
		/// </summary>
		public const string pEntities = "Entities";
		/// <summary>
		/// Название атрибута "Обновляемые холдеры→Настройки репликации"
		/// </summary>
		public const string cUpdatedHolderss = "UpdatedHolderss";

		/// <summary>
		/// Human-readable entity caption; it differs from _Entity, which is the name used for
		/// lookups.
		/// </summary>
		public const string ObjectDescription = "Настройки репликации";

		/// <summary>
		/// Имя сущности класса REPLICATION_SETTINGS.
		/// </summary>
		public const string _Entity = "IES.REPLICATION_SETTINGS";
		#endregion Constants

		#region Fields

		/// <summary>
		/// Идентификатор
		/// </summary>
		public GuidField ReplicationSettingsID { get { return(GuidField)base.Fields[aReplicationSettingsID]; } }
		/// <summary>
		/// Адресс сервера
		/// </summary>
		public StringField ServerAddress { get { return(StringField)base.Fields[aServerAddress]; } }
		/// <summary>
		/// Тип редактирования
		/// </summary>
		public ChoiceField ReplicationType { get { return(ChoiceField)base.Fields[chReplicationType]; } }
		/// <summary>
		/// Сущности
		/// </summary>
		public RaldaVia.Entities.ENTITIES Entities
		{
			get
			{
				// The cast assumes the field holds an ENTITIES object or null; any other value
				// throws InvalidCastException.
				return (RaldaVia.Entities.ENTITIES)base.Fields[pEntities].Value;
			}
			set
			{
				base.Fields[pEntities].Value=value;
			}
		}
		/// <summary>
		/// Обновляемые холдеры
		/// </summary>
		public ChildList UpdatedHolderss { get { return(ChildList)base.Fields[cUpdatedHolderss]; } }
		#endregion Fields

		#region static GetInstance
		/// <summary>
		/// Создает экземпляр класса с возможностью установки первичного ключа и получения значения из процесса приложения.
		/// </summary>
		/// <param name="isNew">новый (true) или ранее созданный (false)</param>
		/// <param name="apartment">Процесс приложения. Если не задан (null),
		/// экземпляр получается через BaseObject.</param>
		public static REPLICATION_SETTINGS GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// With no apartment the instance comes from the global BaseObject factory, otherwise
			// from the given apartment, so objects from different apartments are not mixed.
			if (apartment==null)
			{
				return (REPLICATION_SETTINGS)BaseObject.GetInstance(_Entity, isNew);
			}
			else
			{
				return (REPLICATION_SETTINGS)apartment.GetInstance(_Entity, isNew);
			}
		}

		/// <summary>
		/// Создает экземпляр класса с возможностью установки первичного ключа и получения значения из процесса приложения.
		/// </summary>
		/// <param name="primaryKey">первичный ключ</param>
		/// <param name="apartment">Процесс приложения. Если не задан (null),
		/// экземпляр получается через BaseObject.</param>
		public static REPLICATION_SETTINGS GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Same routing as above, but loads by primary key instead of creating by the isNew
			// flag.
			if (apartment==null)
			{
				return (REPLICATION_SETTINGS)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (REPLICATION_SETTINGS)apartment.GetInstance(_Entity, primaryKey);
			}
		}

		#endregion static GetInstance

		#region mandatories

		#region SItems
        /// <summary>
        /// Path items are declared with new to hide same-named static members of the base class;
        /// each wraps the attribute name constant above.
        /// </summary>
        public new static readonly StepString siaReplicationSettingsID = new StepString(REPLICATION_SETTINGS.aReplicationSettingsID);
        public new static readonly StepString siaServerAddress = new StepString(REPLICATION_SETTINGS.aServerAddress);
        public new static readonly StepString sichReplicationType = new StepString(REPLICATION_SETTINGS.chReplicationType);
        public new static readonly StepString sipEntities = new StepString(REPLICATION_SETTINGS.pEntities);
        public new static readonly StepString sicUpdatedHolderss = new StepString(REPLICATION_SETTINGS.cUpdatedHolderss);
		#endregion SItems

        #region Choices
        /// <summary>
        /// Allowed codes for ReplicationType; InternalValidate treats code 2 specially.
        /// </summary>
        public static class _ReplicationType
        {
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
        }

        #endregion Choices

		#region RequiredAttributes
		/// <summary>
		/// ReplicationType and UpdatedHolderss are added as required only in a validation context;
		/// other contexts get just the base list.
		/// </summary>
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
        {
           var atts = base.GetRequiredAttributes(context);
		   if (context is ValidationContext)
           {
               atts.Add(sichReplicationType);
               atts.Add(sicUpdatedHolderss);
           }
           return atts;
        }
   		#endregion RequiredAttributes

        #region Validation
        /// <summary>
        /// Extra rule on top of base validation: when ReplicationType is 2, at least one updated
        /// holder must be listed.
        /// </summary>
        protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
        {
            ValidateErrorsCollection res = base.InternalValidate(context);
			// Count 0 with type 2 records an error on the UpdatedHolderss path; any other type
			// allows an empty list.
			if (this.ReplicationType.Value == REPLICATION_SETTINGS._ReplicationType._2 &&
                this.UpdatedHolderss.Count == 0)
            {
                res[this, sicUpdatedHolderss] = "Обязательное поле";
            }
            return res;
        }
        #endregion Validation
        #endregion mandatories
    }
}
