/*
 * Presents a plan dictionary record (code, name, begin and end dates, and a setting reference) as
 * properties fetched from DataStore on each access by the resolved key. Only the Setting reference
 * can be assigned: it is converted through ValueConverter on read and written through ValueWriter.
 * PlanDictionaryParameter calls the protected data-name constructor to reuse every column and
 * property here under its own name. The static lookups pick a loader by whether a partition is
 * passed.
 */
using System;
using System.Runtime.Serialization;
using __n0ed0ee0d7917358fc86f20d7;
using __n197e7cf0ac906342153e137f;
using __n217da23f8c31af50beedc1dd;
using __n5081f1462faa9f45d1dccfdb;
using __n7bb1087c4c2f0c5a65f6f9e6;
using __nd9ee90c435ea4858a89719fe;
using a33c7901f2654939bb6f070d1f1ffc1a;
using bz;
using PlanDictionarySettingModels;
using x;

namespace PlanDictionaryModels
{
    /// <summary>
    /// Entity bound to "IXRARIX.PLAN_DICTIONARY". PlanDictionaryParameter derives from it and
    /// reuses these columns under another data name.
    /// </summary>
    [Serializable]
	public class PlanDictionary: EntityBase
    {
        #region Колонки сущности
		/// <summary>
		/// The getters pass string literals rather than these descriptors, so the two must stay in
		/// step. PlanDictionarySettingColumn names the column that the Setting property reads.
		/// </summary>
		public static readonly ColumnDescriptor PlanDictionaryIdColumn;
		public static readonly ColumnDescriptor CodeColumn;
		public static readonly ColumnDescriptor NameColumn;
		public static readonly ColumnDescriptor DateBeginColumn;
		public static readonly ColumnDescriptor DateEndColumn;
		public static readonly ColumnDescriptor PlanDictionarySettingColumn;
		#endregion Колонки сущности

        #region Поля и свойства сущности
		/// <summary>
		/// PlanDictionaryID (PK)
		/// </summary>
		public PrimaryKey PlanDictionaryId
		{
			// Each read resolves the key and fetches the column again. The direct cast throws when
			// the stored value is not a PrimaryKey.
			get { return (PrimaryKey)DataStore.GetColumn(ObjectKeyResolver.Resolve(this), "PlanDictionaryID"); }
		}

		/// <summary>
		/// Code
		/// </summary>
		public TextValue Code
		{
			get { return (TextValue)DataStore.GetColumn(ObjectKeyResolver.Resolve(this), "Code"); }
		}

		/// <summary>
		/// Name
		/// </summary>
		public TextValue Name
		{
			get { return (TextValue)DataStore.GetColumn(ObjectKeyResolver.Resolve(this), "Name"); }
		}

		/// <summary>
		/// DateBegin
		/// </summary>
		public DateValue DateBegin
		{
			// DateBegin and DateEnd are returned as stored and are read-only, with no check that
			// relates one to the other.
			get { return (DateValue)DataStore.GetColumn(ObjectKeyResolver.Resolve(this), "DateBegin"); }
		}

		/// <summary>
		/// DateEnd
		/// </summary>
		public DateValue DateEnd
		{
			get { return (DateValue)DataStore.GetColumn(ObjectKeyResolver.Resolve(this), "DateEnd"); }
		}

		/// <summary>
		/// PlanDictionarySetting
		/// </summary>
		public PlanDictionarySetting Setting
		{
			// The property is named Setting, but the column is PlanDictionarySetting. The value
			// goes through ValueConverter.ToEntity before the cast.
			get { return (PlanDictionarySetting)ValueConverter.ToEntity(DataStore.GetColumn(ObjectKeyResolver.Resolve(this), "PlanDictionarySetting")); }
			// The column object is fetched from DataStore and filled by ValueWriter.SetEntity
			// rather than replaced.
			set { ValueWriter.SetEntity(DataStore.GetColumn(ObjectKeyResolver.Resolve(this), "PlanDictionarySetting"), value); }
		}

		#endregion Поля и свойства сущности

		#region Конструкторы
		public PlanDictionary() : base("IXRARIX.PLAN_DICTIONARY") { }
		/// <summary>
		/// PlanDictionaryParameter passes its own data name through this constructor, so it
		/// inherits all the properties above.
		/// </summary>
		protected PlanDictionary(string DataName) : base(DataName) { }
        protected PlanDictionary(ObjectDefinition meta, Partition apartment, object pkValue) : base(meta, apartment, pkValue) { }
		protected PlanDictionary(SerializationInfo info, StreamingContext context) : base(info, context) {}
		protected override EntityInstance CreateFromParts(ObjectDefinition meta, Partition apartment, object pkValue) { return new PlanDictionary(meta, apartment, pkValue); }

        /// <summary>
        /// The copy keeps the data name read from this instance. PlanDictionaryParameter overrides
        /// this so that its copies also keep its type.
        /// </summary>
        protected override EntityInstance CopyFromRecord() { return new PlanDictionary(EntityMapper.GetDataName(this)); }

		/// <summary>
		/// This runs once before first use. The names must match the getter literals.
		/// </summary>
		static PlanDictionary()
		{
			PlanDictionaryIdColumn = new ColumnDescriptor("PlanDictionaryID");
			CodeColumn = new ColumnDescriptor("Code");
			NameColumn = new ColumnDescriptor("Name");
			DateBeginColumn = new ColumnDescriptor("DateBegin");
			DateEndColumn = new ColumnDescriptor("DateEnd");
			PlanDictionarySettingColumn = new ColumnDescriptor("PlanDictionarySetting");
		}
        #endregion Конструкторы

        #region FindMemberEntity
		/// <summary>
		/// Поиск экземпляра сущности PlanDictionary
		/// </summary>
		/// <param name="loadData">Загрузить данные для объекта после его создания</param>
		/// <param name="apartment">Квартира, в которой загружать объект (null - текущая)</param>
		/// <returns></returns>
		public static PlanDictionary GetInstance(bool loadData = true, Partition apartment = null)
		{
			// Without a partition, the first match comes from PlanCutPreviewFactory. With one,
			// EntityLoader searches that partition. A wrong non-null type makes the cast throw.
			if(apartment == null)
				return (PlanDictionary)PlanCutPreviewFactory.FindFirst("IXRARIX.PLAN_DICTIONARY", loadData);
			return (PlanDictionary)EntityLoader.FindFirst(apartment,"IXRARIX.PLAN_DICTIONARY", loadData);
		}
		
		/// <summary>
		/// Поиск экземпляра сущности PlanDictionary
		/// </summary>
		/// <param name="pkValue">Значение первичного ключа</param>
		/// <param name="apartment">Квартира, в которой загружать объект (null - текущая)</param>
		public static PlanDictionary GetByKey(object pkValue, Partition apartment = null)
		{
			// The default path calls PlanDictionaryFactory, and a given partition goes to
			// EntityLoaderByKey. Both return null unchanged through the cast.
			if(apartment == null)
				return (PlanDictionary)PlanDictionaryFactory.FindByPrimaryKey("IXRARIX.PLAN_DICTIONARY", pkValue);
			return (PlanDictionary)EntityLoaderByKey.FindByPrimaryKey(apartment,"IXRARIX.PLAN_DICTIONARY", pkValue);
		}
		
		#endregion FindMemberEntity
	}
}
