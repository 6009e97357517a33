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
	/// Составляющие схемы
	/// </summary>
	[Serializable]
	public class FLK_SCHEMA_ITEM : IESDataObject
	{
		#region Constructors
		/// <summary>
		/// Parameterless constructor binds to IES.FLK_SCHEMA_ITEM.
		/// </summary>
		public FLK_SCHEMA_ITEM() : base(_Entity) 
		{
		}

		protected FLK_SCHEMA_ITEM(string DataName) : base(DataName) 
		{
		}

		protected FLK_SCHEMA_ITEM(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

		/// <summary>
		/// Deserialization constructor for the Serializable class.
		/// </summary>
		protected FLK_SCHEMA_ITEM(SerializationInfo info, StreamingContext context) : base(info, context) 
		{
		}

        /// <summary>
        /// Base factory hook returning this concrete type.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new FLK_SCHEMA_ITEM(od, apartment, pkValue);
        }

        /// <summary>
        /// Creates an instance keeping this DataName.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new FLK_SCHEMA_ITEM(DataName);
        }

		#endregion Constructors

		#region Constants

		/// <summary>
		/// Название атрибута "Идентификатор"
		/// </summary>
		public const string aFlkSchemaItemID = "FlkSchemaItemID";
		/// <summary>
		/// Название атрибута "Название"
		/// </summary>
		public const string aName = "Name";
		/// <summary>
		/// Название атрибута "Порядковый номер"
		/// </summary>
		public const string aOrderNum = "OrderNum";
		/// <summary>
		/// Название атрибута "Наименование компонента связи"
		/// </summary>
		public const string arelationName = "relationName";
		/// <summary>
		/// Название атрибута "Запрос БД"
		/// </summary>
		public const string asqlRelation = "sqlRelation";
		/// <summary>
		/// Название атрибута "Ключ компонента"
		/// </summary>
		public const string akeyRelation = "keyRelation";
		/// <summary>
		/// Название атрибута "Ключ, формирующийся на последующих итерациях"
		/// </summary>
		public const string akeyAttribute = "keyAttribute";
		/// <summary>
		/// Название атрибута "Foreign key"
		/// </summary>
		public const string aforeignKey = "foreignKey";
		/// <summary>
		/// Название атрибута "Признак, что является верхним узлом"
		/// </summary>
		public const string aIsAttribute = "IsAttribute";
		/// <summary>
		/// Название атрибута "Условие"
		/// </summary>
		public const string chCondition = "Condition";
		/// <summary>
		/// Название атрибута "Тип элемента"
		/// </summary>
		public const string pFlkSchemaType = "FlkSchemaType";
		/// <summary>
		/// Название атрибута "Составляющие схемы→Составляющие(ий) схемы"
		/// </summary>
		public const string pFlkSchemaItem = "FlkSchemaItem";
		/// <summary>
		/// Название атрибута "Составляющие схемы→Схема"
		/// </summary>
		public const string lFlkSchema = "FlkSchema";
		/// <summary>
		/// Название атрибута "Составляющие(ий) схемы"
		/// </summary>
		public const string cFlkSchemaItems = "FlkSchemaItems";

		/// <summary>
		/// Display caption; lookups use _Entity.
		/// </summary>
		public const string ObjectDescription = "Составляющие схемы";

		/// <summary>
		/// Имя сущности класса FLK_SCHEMA_ITEM.
		/// </summary>
		public const string _Entity = "IES.FLK_SCHEMA_ITEM";
		#endregion Constants

		#region Fields

		/// <summary>
		/// Идентификатор
		/// </summary>
		public GuidField FlkSchemaItemID { get { return(GuidField)base.Fields[aFlkSchemaItemID]; } }
		/// <summary>
		/// Название
		/// </summary>
		public StringField Name { get { return(StringField)base.Fields[aName]; } }
		/// <summary>
		/// Порядковый номер
		/// </summary>
		public IntField OrderNum { get { return(IntField)base.Fields[aOrderNum]; } }
		/// <summary>
		/// Наименование компонента связи
		/// </summary>
		public StringField relationName { get { return(StringField)base.Fields[arelationName]; } }
		/// <summary>
		/// Запрос БД
		/// </summary>
		public StringField sqlRelation { get { return(StringField)base.Fields[asqlRelation]; } }
		/// <summary>
		/// Ключ компонента
		/// </summary>
		public StringField keyRelation { get { return(StringField)base.Fields[akeyRelation]; } }
		/// <summary>
		/// Ключ, формирующийся на последующих итерациях
		/// </summary>
		public StringField keyAttribute { get { return(StringField)base.Fields[akeyAttribute]; } }
		/// <summary>
		/// Foreign key
		/// </summary>
		public StringField foreignKey { get { return(StringField)base.Fields[aforeignKey]; } }
		/// <summary>
		/// Признак, что является верхним узлом
		/// </summary>
		public BoolField IsAttribute { get { return(BoolField)base.Fields[aIsAttribute]; } }
		/// <summary>
		/// Условие
		/// </summary>
		public ChoiceField Condition { get { return(ChoiceField)base.Fields[chCondition]; } }
		/// <summary>
		/// Тип элемента
		/// </summary>
		public FLK_SCHEMA_TYPE FlkSchemaType
		{
			get
			{
				// The cast expects FLK_SCHEMA_TYPE or null.
				return (FLK_SCHEMA_TYPE)base.Fields[pFlkSchemaType].Value;
			}
			set
			{
				base.Fields[pFlkSchemaType].Value=value;
			}
		}
		/// <summary>
		/// Составляющие(ий) схемы
		/// </summary>
		public FLK_SCHEMA_ITEM FlkSchemaItem
		{
			get
			{
				// Reference to another item of the same entity, so items can form a chain or tree;
				// nothing here checks for cycles.
				return (FLK_SCHEMA_ITEM)base.Fields[pFlkSchemaItem].Value;
			}
			set
			{
				base.Fields[pFlkSchemaItem].Value=value;
			}
		}
		/// <summary>
		/// Схема
		/// </summary>
		public FLK_SCHEMA FlkSchema
		{
			get
			{
				// Reference to the owning schema; the cast expects FLK_SCHEMA or null.
				return (FLK_SCHEMA)base.Fields[lFlkSchema].Value;
			}
			set
			{
				base.Fields[lFlkSchema].Value=value;
			}
		}
		/// <summary>
		/// Составляющие(ий) схемы
		/// </summary>
		public ChildList FlkSchemaItems { get { return(ChildList)base.Fields[cFlkSchemaItems]; } }
		#endregion Fields

		#region static GetInstance
		/// <summary>
		/// Создает экземпляр класса с возможностью установки первичного ключа и получения значения из процесса приложения.
		/// </summary>
		/// <param name="isNew">новый (true) или ранее созданный (false)</param>
		/// <param name="apartment">Процесс приложения. Если не задан (null),
		/// экземпляр получается через BaseObject.</param>
		public static FLK_SCHEMA_ITEM GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Global factory when apartment is null, otherwise the apartment's.
			if (apartment==null)
			{
				return (FLK_SCHEMA_ITEM)BaseObject.GetInstance(_Entity, isNew);
			}
			else
			{
				return (FLK_SCHEMA_ITEM)apartment.GetInstance(_Entity, isNew);
			}
		}

		/// <summary>
		/// Создает экземпляр класса с возможностью установки первичного ключа и получения значения из процесса приложения.
		/// </summary>
		/// <param name="primaryKey">первичный ключ</param>
		/// <param name="apartment">Процесс приложения. Если не задан (null),
		/// экземпляр получается через BaseObject.</param>
		public static FLK_SCHEMA_ITEM GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Same routing, loading by primary key.
			if (apartment==null)
			{
				return (FLK_SCHEMA_ITEM)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (FLK_SCHEMA_ITEM)apartment.GetInstance(_Entity, primaryKey);
			}
		}

		#endregion static GetInstance

		#region mandatories

		#region SItems
        /// <summary>
        /// Path items for every attribute; names keep the constants' prefixes, so a renamed
        /// constant changes the path.
        /// </summary>
        public new static readonly StepString siaFlkSchemaItemID = new StepString(FLK_SCHEMA_ITEM.aFlkSchemaItemID);
        public new static readonly StepString siaName = new StepString(FLK_SCHEMA_ITEM.aName);
        public new static readonly StepString siaOrderNum = new StepString(FLK_SCHEMA_ITEM.aOrderNum);
        public new static readonly StepString siarelationName = new StepString(FLK_SCHEMA_ITEM.arelationName);
        public new static readonly StepString siasqlRelation = new StepString(FLK_SCHEMA_ITEM.asqlRelation);
        public new static readonly StepString siakeyRelation = new StepString(FLK_SCHEMA_ITEM.akeyRelation);
        public new static readonly StepString siakeyAttribute = new StepString(FLK_SCHEMA_ITEM.akeyAttribute);
        public new static readonly StepString siaforeignKey = new StepString(FLK_SCHEMA_ITEM.aforeignKey);
        public new static readonly StepString siaIsAttribute = new StepString(FLK_SCHEMA_ITEM.aIsAttribute);
        public new static readonly StepString sichCondition = new StepString(FLK_SCHEMA_ITEM.chCondition);
        public new static readonly StepString sipFlkSchemaType = new StepString(FLK_SCHEMA_ITEM.pFlkSchemaType);
        public new static readonly StepString sipFlkSchemaItem = new StepString(FLK_SCHEMA_ITEM.pFlkSchemaItem);
        public new static readonly StepString silFlkSchema = new StepString(FLK_SCHEMA_ITEM.lFlkSchema);
        public new static readonly StepString sicFlkSchemaItems = new StepString(FLK_SCHEMA_ITEM.cFlkSchemaItems);
		#endregion SItems

        #region Choices
        /// <summary>
        /// Allowed codes for the Condition choice field; nothing shown here gives them meaning.
        /// </summary>
        public static class _Condition
        {
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
        }

        #endregion Choices

		#endregion mandatories
    }
}
