using System;
using System.Runtime.Serialization;
using __n0ed0ee0d7917358fc86f20d7;
using __n5081f1462faa9f45d1dccfdb;
using __n7bb1087c4c2f0c5a65f6f9e6;
using a33c7901f2654939bb6f070d1f1ffc1a;
using ac4a07eb8eee4fc49de2fa2f43e2f031;
using PlanDictionaryModels;
using x;

namespace PlanDictionarySettingModels
{
    /// <summary>
    /// Setting entity bound to "IXRARIX.PLAN_DICTIONARY_SETTING". It links back to a
    /// PlanDictionary, while PlanDictionary.Setting points the other way.
    /// </summary>
    [Serializable]
	public class PlanDictionarySetting: SettingBase
    {
        #region Колонки сущности
		public static readonly ColumnDescriptor PlanDictionaryColumn;
		#endregion Колонки сущности

        #region Поля и свойства сущности
		/// <summary>
		/// PlanDictionary
		/// </summary>
		public PlanDictionary PlanDictionary
		{
			// The back link is stored as its own column. Writing PlanDictionary.Setting does not
			// update this property, so both sides have to be set to keep them consistent.
			get { return (PlanDictionary)ValueConverter.ToEntity(DataStore.GetColumn(ObjectKeyResolver.Resolve(this), "PlanDictionary")); }
			set { ValueWriter.SetEntity(DataStore.GetColumn(ObjectKeyResolver.Resolve(this), "PlanDictionary"), value); }
		}

		#endregion Поля и свойства сущности

		#region Конструкторы
		public PlanDictionarySetting() : base("IXRARIX.PLAN_DICTIONARY_SETTING") { }
		protected PlanDictionarySetting(string DataName) : base(DataName) { }
        protected PlanDictionarySetting(ObjectDefinition meta, Partition apartment, object pkValue) : base(meta, apartment, pkValue) { }
		protected PlanDictionarySetting(SerializationInfo info, StreamingContext context) : base(info, context) {}
		protected override EntityInstance CreateFromParts(ObjectDefinition meta, Partition apartment, object pkValue) { return new PlanDictionarySetting(meta, apartment, pkValue); }

        protected override EntityInstance CopyFromRecord() { return new PlanDictionarySetting(EntityMapper.GetDataName(this)); }

		/// <summary>
		/// Only PlanDictionaryColumn is declared here. Any columns from SettingBase are not
		/// redeclared.
		/// </summary>
		static PlanDictionarySetting()
		{
			PlanDictionaryColumn = new ColumnDescriptor("PlanDictionary");
		}
        #endregion Конструкторы

        #region FindMemberEntity
		/// <summary>
		/// Поиск экземпляра сущности PlanDictionarySetting
		/// </summary>
		/// <param name="loadData">Загрузить данные для объекта после его создания</param>
		/// <param name="apartment">Квартира, в которой загружать объект (null - текущая)</param>
		/// <returns></returns>
		public static PlanDictionarySetting GetInstance(bool loadData = true, Partition apartment = null)
		{
			// A null partition means the current one, and lookup then goes through
			// PlanCutPreviewFactory by data name.
			if(apartment == null)
				return (PlanDictionarySetting)PlanCutPreviewFactory.FindFirst("IXRARIX.PLAN_DICTIONARY_SETTING", loadData);
			return (PlanDictionarySetting)EntityLoader.FindFirst(apartment,"IXRARIX.PLAN_DICTIONARY_SETTING", loadData);
		}
		
		/// <summary>
		/// Поиск экземпляра сущности PlanDictionarySetting
		/// </summary>
		/// <param name="pkValue">Значение первичного ключа</param>
		/// <param name="apartment">Квартира, в которой загружать объект (null - текущая)</param>
		public static PlanDictionarySetting GetByKey(object pkValue, Partition apartment = null)
		{
			// Lookup by primary key. The cast throws InvalidCastException if the record under this
			// name is of another type.
			if(apartment == null)
				return (PlanDictionarySetting)PlanDictionaryFactory.FindByPrimaryKey("IXRARIX.PLAN_DICTIONARY_SETTING", pkValue);
			return (PlanDictionarySetting)EntityLoaderByKey.FindByPrimaryKey(apartment,"IXRARIX.PLAN_DICTIONARY_SETTING", pkValue);
		}
		
		#endregion FindMemberEntity
	}
}
