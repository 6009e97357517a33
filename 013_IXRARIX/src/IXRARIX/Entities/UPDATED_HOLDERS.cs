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
	/// Обновляемые холдеры
	/// </summary>
	[Serializable]
	public class UPDATED_HOLDERS : IESDataObject
	{
		#region Constructors
		/// <summary>
		/// Parameterless constructor binds a new row to the IES.UPDATED_HOLDERS entity.
		/// </summary>
		public UPDATED_HOLDERS() : base(_Entity) 
		{
		}

		protected UPDATED_HOLDERS(string DataName) : base(DataName) 
		{
		}

		protected UPDATED_HOLDERS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

		/// <summary>
		/// Needed for deserialization because the class is Serializable.
		/// </summary>
		protected UPDATED_HOLDERS(SerializationInfo info, StreamingContext context) : base(info, context) 
		{
		}

        /// <summary>
        /// Base-class factory hook; returns this concrete type so casts in GetInstance succeed.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new UPDATED_HOLDERS(od, apartment, pkValue);
        }

        /// <summary>
        /// Creates an instance bound to the same DataName as this one.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new UPDATED_HOLDERS(DataName);
        }

		#endregion Constructors

		#region Constants

		/// <summary>
		/// Название атрибута "Идентификатор"
		/// </summary>
		public const string aUpdatedHoldersID = "UpdatedHoldersID";
		/// <summary>
		/// Название атрибута "Порядок при перезапуске репликации"
		/// </summary>
		public const string aRestartOrder = "RestartOrder";
		/// <summary>
		/// Название атрибута "Настройки репликации→Обновляемые холдеры"
		/// </summary>
		public const string pReplicationSettings = "ReplicationSettings";
		/// <summary>
		/// Название атрибута "Холдер"
		/// </summary>
		public const string pHolder = "Holder";

		/// <summary>
		/// Display caption only; lookups use _Entity.
		/// </summary>
		public const string ObjectDescription = "Обновляемые холдеры";

		/// <summary>
		/// Имя сущности класса UPDATED_HOLDERS.
		/// </summary>
		public const string _Entity = "IES.UPDATED_HOLDERS";
		#endregion Constants

		#region Fields

		/// <summary>
		/// Идентификатор
		/// </summary>
		public GuidField UpdatedHoldersID { get { return(GuidField)base.Fields[aUpdatedHoldersID]; } }
		/// <summary>
		/// Порядок при перезапуске репликации
		/// </summary>
		public IntField RestartOrder { get { return(IntField)base.Fields[aRestartOrder]; } }
		/// <summary>
		/// Настройки репликации
		/// </summary>
		public REPLICATION_SETTINGS ReplicationSettings
		{
			get
			{
				// Back reference to the parent settings; the cast fails if the field holds another
				// type.
				return (REPLICATION_SETTINGS)base.Fields[pReplicationSettings].Value;
			}
			set
			{
				base.Fields[pReplicationSettings].Value=value;
			}
		}
		/// <summary>
		/// Холдер
		/// </summary>
		public RaldaVia.Entities.HOLDER Holder
		{
			get
			{
				// The cast expects a HOLDER or null.
				return (RaldaVia.Entities.HOLDER)base.Fields[pHolder].Value;
			}
			set
			{
				base.Fields[pHolder].Value=value;
			}
		}
		#endregion Fields

		#region static GetInstance
		/// <summary>
		/// Создает экземпляр класса с возможностью установки первичного ключа и получения значения из процесса приложения.
		/// </summary>
		/// <param name="isNew">новый (true) или ранее созданный (false)</param>
		/// <param name="apartment">Процесс приложения. Если не задан (null),
		/// экземпляр получается через BaseObject.</param>
		public static UPDATED_HOLDERS GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// No apartment means the global factory; otherwise the apartment supplies the object.
			if (apartment==null)
			{
				return (UPDATED_HOLDERS)BaseObject.GetInstance(_Entity, isNew);
			}
			else
			{
				return (UPDATED_HOLDERS)apartment.GetInstance(_Entity, isNew);
			}
		}

		/// <summary>
		/// Создает экземпляр класса с возможностью установки первичного ключа и получения значения из процесса приложения.
		/// </summary>
		/// <param name="primaryKey">первичный ключ</param>
		/// <param name="apartment">Процесс приложения. Если не задан (null),
		/// экземпляр получается через BaseObject.</param>
		public static UPDATED_HOLDERS GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Load by primary key through the same routing as the isNew overload.
			if (apartment==null)
			{
				return (UPDATED_HOLDERS)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (UPDATED_HOLDERS)apartment.GetInstance(_Entity, primaryKey);
			}
		}

		#endregion static GetInstance

		#region mandatories

		#region SItems
        /// <summary>
        /// Path items for this entity's attributes, each built from the matching name constant and
        /// hiding base members of the same name.
        /// </summary>
        public new static readonly StepString siaUpdatedHoldersID = new StepString(UPDATED_HOLDERS.aUpdatedHoldersID);
        public new static readonly StepString siaRestartOrder = new StepString(UPDATED_HOLDERS.aRestartOrder);
        public new static readonly StepString sipReplicationSettings = new StepString(UPDATED_HOLDERS.pReplicationSettings);
        public new static readonly StepString sipHolder = new StepString(UPDATED_HOLDERS.pHolder);
		#endregion SItems

		#endregion mandatories
    }
}
