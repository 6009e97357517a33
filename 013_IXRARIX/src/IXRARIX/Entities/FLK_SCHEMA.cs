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
	/// Схема
	/// </summary>
	[Serializable]
	public class FLK_SCHEMA : IESDataObject
	{
		#region Constructors
		/// <summary>
		/// Parameterless constructor binds to IES.FLK_SCHEMA.
		/// </summary>
		public FLK_SCHEMA() : base(_Entity) 
		{
		}

		protected FLK_SCHEMA(string DataName) : base(DataName) 
		{
		}

		protected FLK_SCHEMA(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

		/// <summary>
		/// Deserialization constructor required by the Serializable attribute.
		/// </summary>
		protected FLK_SCHEMA(SerializationInfo info, StreamingContext context) : base(info, context) 
		{
		}

        /// <summary>
        /// Factory hook used by the base class; the returned type must match the casts in
        /// GetInstance.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new FLK_SCHEMA(od, apartment, pkValue);
        }

        /// <summary>
        /// Creates an instance that keeps the current DataName.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new FLK_SCHEMA(DataName);
        }

		#endregion Constructors

		#region Constants

		/// <summary>
		/// Название атрибута "Идентификатор"
		/// </summary>
		public const string aFlkSchemaID = "FlkSchemaID";
		/// <summary>
		/// Название атрибута "Название"
		/// </summary>
		public const string aName = "Name";
		/// <summary>
		/// Название атрибута "Описание"
		/// </summary>
		public const string aDescription = "Description";
		/// <summary>
		/// Название атрибута "Flags"
		/// </summary>
		public const string aIsBulkLoad = "IsBulkLoad";
		/// <summary>
		/// Название атрибута "Элемент схемы→Схема"
		/// </summary>
		public const string pFlkSchemaItem = "FlkSchemaItem";

		/// <summary>
		/// Display caption; lookups use _Entity.
		/// </summary>
		public const string ObjectDescription = "Схема";

		/// <summary>
		/// Имя сущности класса FLK_SCHEMA.
		/// </summary>
		public const string _Entity = "IES.FLK_SCHEMA";
		#endregion Constants

		#region Fields

		/// <summary>
		/// Идентификатор
		/// </summary>
		public GuidField FlkSchemaID { get { return(GuidField)base.Fields[aFlkSchemaID]; } }
		/// <summary>
		/// Название
		/// </summary>
		public StringField Name { get { return(StringField)base.Fields[aName]; } }
		/// <summary>
		/// Описание
		/// </summary>
		public StringField Description { get { return(StringField)base.Fields[aDescription]; } }
		/// <summary>
		/// Flags
		/// </summary>
		public BoolField IsBulkLoad { get { return(BoolField)base.Fields[aIsBulkLoad]; } }
		/// <summary>
		/// Элемент схемы
		/// </summary>
		public FLK_SCHEMA_ITEM FlkSchemaItem
		{
			get
			{
				// The single schema item reference; the cast expects FLK_SCHEMA_ITEM or null.
				return (FLK_SCHEMA_ITEM)base.Fields[pFlkSchemaItem].Value;
			}
			set
			{
				base.Fields[pFlkSchemaItem].Value=value;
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
		public static FLK_SCHEMA GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Global factory when apartment is null, otherwise the apartment's own.
			if (apartment==null)
			{
				return (FLK_SCHEMA)BaseObject.GetInstance(_Entity, isNew);
			}
			else
			{
				return (FLK_SCHEMA)apartment.GetInstance(_Entity, isNew);
			}
		}

		/// <summary>
		/// Создает экземпляр класса с возможностью установки первичного ключа и получения значения из процесса приложения.
		/// </summary>
		/// <param name="primaryKey">первичный ключ</param>
		/// <param name="apartment">Процесс приложения. Если не задан (null),
		/// экземпляр получается через BaseObject.</param>
		public static FLK_SCHEMA GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Same routing, loading by primary key.
			if (apartment==null)
			{
				return (FLK_SCHEMA)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (FLK_SCHEMA)apartment.GetInstance(_Entity, primaryKey);
			}
		}

		#endregion static GetInstance

        #region Initializations
        /// <summary>
        /// Base initialization runs first, so this explicit false overrides any default it sets.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            // New schemas start with IsBulkLoad false rather than unset.
            this.IsBulkLoad.Value = false;
        }
        #endregion Initializations

		#region mandatories

		#region SItems
        /// <summary>
        /// Path items built from the attribute constants; they hide base members with new.
        /// </summary>
        public new static readonly StepString siaFlkSchemaID = new StepString(FLK_SCHEMA.aFlkSchemaID);
        public new static readonly StepString siaName = new StepString(FLK_SCHEMA.aName);
        public new static readonly StepString siaDescription = new StepString(FLK_SCHEMA.aDescription);
        public new static readonly StepString siaIsBulkLoad = new StepString(FLK_SCHEMA.aIsBulkLoad);
        public new static readonly StepString sipFlkSchemaItem = new StepString(FLK_SCHEMA.pFlkSchemaItem);
		#endregion SItems

		#endregion mandatories
    }
}
