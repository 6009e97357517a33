/*
 * Turns one IXRARIX.PLAN_CUT_PREVIEW record into typed properties that hold nothing locally. Every
 * getter resolves the object key anew, asks DataStore for the column by its literal name and casts
 * the result, so each access costs a key resolution and a store call. The two entity references
 * also pass through ValueConverter when read and ValueWriter when written. The static GetInstance
 * and GetByKey lookups choose a loader by whether a partition is given, and cast the result to
 * this type.
 */
using System;
using System.Runtime.Serialization;
using __n0ed0ee0d7917358fc86f20d7;
using __n5081f1462faa9f45d1dccfdb;
using __n77106e77ebbff04956e4dd9b;
using __n7bb1087c4c2f0c5a65f6f9e6;
using __nd9ee90c435ea4858a89719fe;
using a33c7901f2654939bb6f070d1f1ffc1a;
using bz;
using d65465398d1e420ea03c5d3d709ea140;
using dc979dec1a104ff0aea7c5cb0175c7cb;
using x;

namespace PlanCutModels
{
    /// <summary>
    /// Entity bound to the data name "IXRARIX.PLAN_CUT_PREVIEW". Every property reads through
    /// DataStore by the resolved object key, so no values are held in fields of this class.
    /// </summary>
    [Serializable]
	public class PlanCutPreview: EntityBase
    {
        #region Колонки сущности
		/// <summary>
		/// These descriptors are built once in the static constructor. The getters pass their own
		/// string literals to DataStore and do not use these fields, so renaming a column means
		/// changing both the descriptor and the literal.
		/// </summary>
		public static readonly ColumnDescriptor PlanCutPreviewIdColumn;
		public static readonly ColumnDescriptor FactValueColumn;
		public static readonly ColumnDescriptor MekValueColumn;
		public static readonly ColumnDescriptor CurrentPlanValueColumn;
		public static readonly ColumnDescriptor PrevRestPlanValueColumn;
		public static readonly ColumnDescriptor RestPlanValueColumn;
		public static readonly ColumnDescriptor CutValueColumn;
		public static readonly ColumnDescriptor ResultValueColumn;
		public static readonly ColumnDescriptor RestValueColumn;
		public static readonly ColumnDescriptor PlanCutDictionaryColumn;
		public static readonly ColumnDescriptor PlanClassificationNoFkColumn;
		#endregion Колонки сущности

        #region Поля и свойства сущности
		/// <summary>
		/// PlanCutPreviewID (PK)
		/// </summary>
		public PrimaryKey PlanCutPreviewId
		{
			// Nothing is cached here: each call resolves the key and fetches the column again. The
			// direct cast throws InvalidCastException when the stored value has another type.
			get { return (PrimaryKey)DataStore.GetColumn(ObjectKeyResolver.Resolve(this), "PlanCutPreviewID"); }
		}

		/// <summary>
		/// FactValue
		/// </summary>
		public PlanValue FactValue
		{
			// All eight PlanValue columns below follow this pattern and have no setter, so none of
			// them can be assigned through this class.
			get { return (PlanValue)DataStore.GetColumn(ObjectKeyResolver.Resolve(this), "FactValue"); }
		}

		/// <summary>
		/// MekValue
		/// </summary>
		public PlanValue MekValue
		{
			get { return (PlanValue)DataStore.GetColumn(ObjectKeyResolver.Resolve(this), "MekValue"); }
		}

		/// <summary>
		/// CurrentPlanValue
		/// </summary>
		public PlanValue CurrentPlanValue
		{
			get { return (PlanValue)DataStore.GetColumn(ObjectKeyResolver.Resolve(this), "CurrentPlanValue"); }
		}

		/// <summary>
		/// PrevRestPlanValue
		/// </summary>
		public PlanValue PrevRestPlanValue
		{
			get { return (PlanValue)DataStore.GetColumn(ObjectKeyResolver.Resolve(this), "PrevRestPlanValue"); }
		}

		/// <summary>
		/// RestPlanValue
		/// </summary>
		public PlanValue RestPlanValue
		{
			get { return (PlanValue)DataStore.GetColumn(ObjectKeyResolver.Resolve(this), "RestPlanValue"); }
		}

		/// <summary>
		/// CutValue
		/// </summary>
		public PlanValue CutValue
		{
			get { return (PlanValue)DataStore.GetColumn(ObjectKeyResolver.Resolve(this), "CutValue"); }
		}

		/// <summary>
		/// ResultValue
		/// </summary>
		public PlanValue ResultValue
		{
			get { return (PlanValue)DataStore.GetColumn(ObjectKeyResolver.Resolve(this), "ResultValue"); }
		}

		/// <summary>
		/// RestValue
		/// </summary>
		public PlanValue RestValue
		{
			get { return (PlanValue)DataStore.GetColumn(ObjectKeyResolver.Resolve(this), "RestValue"); }
		}

		/// <summary>
		/// PlanCutDictionary
		/// </summary>
		public CutDictionary PlanCutDictionary
		{
			// Unlike the plain columns, the raw column value is first handed to
			// ValueConverter.ToEntity, and only its result is cast to CutDictionary.
			get { return (CutDictionary)ValueConverter.ToEntity(DataStore.GetColumn(ObjectKeyResolver.Resolve(this), "PlanCutDictionary")); }
			// The setter does not replace the column object. It fetches that object from DataStore
			// and lets ValueWriter.SetEntity store the given entity into it.
			set { ValueWriter.SetEntity(DataStore.GetColumn(ObjectKeyResolver.Resolve(this), "PlanCutDictionary"), value); }
		}

		/// <summary>
		/// PlanClassificationNoFk
		/// </summary>
		public PlanClassification PlanClassificationNoFk
		{
			// This uses the same convert-then-cast read and ValueWriter write as
			// PlanCutDictionary, under the column name PlanClassificationNoFk.
			get { return (PlanClassification)ValueConverter.ToEntity(DataStore.GetColumn(ObjectKeyResolver.Resolve(this), "PlanClassificationNoFk")); }
			set { ValueWriter.SetEntity(DataStore.GetColumn(ObjectKeyResolver.Resolve(this), "PlanClassificationNoFk"), value); }
		}

		#endregion Поля и свойства сущности

		#region Конструкторы
		/// <summary>
		/// New instances get the default data name. The protected string constructor lets a caller
		/// supply a different one.
		/// </summary>
		public PlanCutPreview() : base("IXRARIX.PLAN_CUT_PREVIEW") { }
		protected PlanCutPreview(string DataName) : base(DataName) { }
        /// <summary>
        /// CreateFromParts below uses this to build an instance from metadata, a partition and a
        /// primary key value.
        /// </summary>
        protected PlanCutPreview(ObjectDefinition meta, Partition apartment, object pkValue) : base(meta, apartment, pkValue) { }
		protected PlanCutPreview(SerializationInfo info, StreamingContext context) : base(info, context) {}
		/// <summary>
		/// This is overridden so that instances built from parts are PlanCutPreview objects.
		/// </summary>
		protected override EntityInstance CreateFromParts(ObjectDefinition meta, Partition apartment, object pkValue) { return new PlanCutPreview(meta, apartment, pkValue); }

        /// <summary>
        /// The copy takes the data name read from this instance through EntityMapper, not the
        /// default name of the public constructor.
        /// </summary>
        protected override EntityInstance CopyFromRecord() { return new PlanCutPreview(EntityMapper.GetDataName(this)); }

		/// <summary>
		/// This runs once before the type is first used. The names here must match the string
		/// literals in the property getters.
		/// </summary>
		static PlanCutPreview()
		{
			PlanCutPreviewIdColumn = new ColumnDescriptor("PlanCutPreviewID");
			FactValueColumn = new ColumnDescriptor("FactValue");
			MekValueColumn = new ColumnDescriptor("MekValue");
			CurrentPlanValueColumn = new ColumnDescriptor("CurrentPlanValue");
			PrevRestPlanValueColumn = new ColumnDescriptor("PrevRestPlanValue");
			RestPlanValueColumn = new ColumnDescriptor("RestPlanValue");
			CutValueColumn = new ColumnDescriptor("CutValue");
			ResultValueColumn = new ColumnDescriptor("ResultValue");
			RestValueColumn = new ColumnDescriptor("RestValue");
			PlanCutDictionaryColumn = new ColumnDescriptor("PlanCutDictionary");
			PlanClassificationNoFkColumn = new ColumnDescriptor("PlanClassificationNoFk");
		}
        #endregion Конструкторы

        #region FindMemberEntity
		/// <summary>
		/// Поиск экземпляра сущности PlanCutPreview
		/// </summary>
		/// <param name="loadData">Загрузить данные для объекта после его создания</param>
		/// <param name="apartment">Квартира, в которой загружать объект (null - текущая)</param>
		/// <returns></returns>
		public static PlanCutPreview GetInstance(bool loadData = true, Partition apartment = null)
		{
			// With no partition, the search goes through PlanCutPreviewFactory. Otherwise
			// EntityLoader searches the given partition. A null result passes through the cast,
			// but a non-null object of another type throws.
			if(apartment == null)
				return (PlanCutPreview)PlanCutPreviewFactory.FindFirst("IXRARIX.PLAN_CUT_PREVIEW", loadData);
			return (PlanCutPreview)EntityLoader.FindFirst(apartment,"IXRARIX.PLAN_CUT_PREVIEW", loadData);
		}
		
		/// <summary>
		/// Поиск экземпляра сущности PlanCutPreview
		/// </summary>
		/// <param name="pkValue">Значение первичного ключа</param>
		/// <param name="apartment">Квартира, в которой загружать объект (null - текущая)</param>
		public static PlanCutPreview GetByKey(object pkValue, Partition apartment = null)
		{
			// This splits the same way as GetInstance. The default path calls
			// PlanDictionaryFactory.FindByPrimaryKey, and the partition path calls
			// EntityLoaderByKey with the key.
			if(apartment == null)
				return (PlanCutPreview)PlanDictionaryFactory.FindByPrimaryKey("IXRARIX.PLAN_CUT_PREVIEW", pkValue);
			return (PlanCutPreview)EntityLoaderByKey.FindByPrimaryKey(apartment,"IXRARIX.PLAN_CUT_PREVIEW", pkValue);
		}
		
		#endregion FindMemberEntity
	}
}
