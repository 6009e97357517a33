using System;
using System.Runtime.Serialization;
using __n0ed0ee0d7917358fc86f20d7;
using __n5081f1462faa9f45d1dccfdb;
using a33c7901f2654939bb6f070d1f1ffc1a;
using PlanDictionaryModels;
using x;

namespace PlanDictionaryParameterModels
{
    /// <summary>
    /// Uses the base columns under the data name "IXRARIX.PLAN_DICTIONARY_PARAMETR". That spelling
    /// is used in every lookup here and must match exactly.
    /// </summary>
    [Serializable]
	public class PlanDictionaryParameter: PlanDictionary
    {
        #region Конструкторы
		/// <summary>
		/// Goes through the protected string constructor of PlanDictionary, so the base data name
		/// is replaced.
		/// </summary>
		public PlanDictionaryParameter() : base("IXRARIX.PLAN_DICTIONARY_PARAMETR") { }
		protected PlanDictionaryParameter(string DataName) : base(DataName) { }
        protected PlanDictionaryParameter(ObjectDefinition meta, Partition apartment, object pkValue) : base(meta, apartment, pkValue) { }
		protected PlanDictionaryParameter(SerializationInfo info, StreamingContext context) : base(info, context) {}
		protected override EntityInstance CreateFromParts(ObjectDefinition meta, Partition apartment, object pkValue) { return new PlanDictionaryParameter(meta, apartment, pkValue); }

        /// <summary>
        /// Returns this subtype so that copies keep the parameter data name and type.
        /// </summary>
        protected override EntityInstance CopyFromRecord() { return new PlanDictionaryParameter(EntityMapper.GetDataName(this)); }
		#endregion Конструкторы

        #region FindMemberEntity
		/// <summary>
		/// Поиск экземпляра сущности PlanDictionaryParameter
		/// </summary>
		/// <param name="loadData">Загрузить данные для объекта после его создания</param>
		/// <param name="apartment">Квартира, в которой загружать объект (null - текущая)</param>
		/// <returns></returns>
		public static PlanDictionaryParameter GetInstance2(bool loadData = true, Partition apartment = null)
		{
			// Named GetInstance2 and not GetInstance, because a static with the same signature
			// would hide the inherited PlanDictionary.GetInstance.
			if(apartment == null)
				return (PlanDictionaryParameter)PlanCutPreviewFactory.FindFirst("IXRARIX.PLAN_DICTIONARY_PARAMETR", loadData);
			return (PlanDictionaryParameter)EntityLoader.FindFirst(apartment,"IXRARIX.PLAN_DICTIONARY_PARAMETR", loadData);
		}
		
		/// <summary>
		/// Поиск экземпляра сущности PlanDictionaryParameter
		/// </summary>
		/// <param name="pkValue">Значение первичного ключа</param>
		/// <param name="apartment">Квартира, в которой загружать объект (null - текущая)</param>
		public static PlanDictionaryParameter GetByKey2(object pkValue, Partition apartment = null)
		{
			// A null partition uses the factory lookup. Otherwise the given partition is searched
			// by primary key.
			if(apartment == null)
				return (PlanDictionaryParameter)PlanDictionaryFactory.FindByPrimaryKey("IXRARIX.PLAN_DICTIONARY_PARAMETR", pkValue);
			return (PlanDictionaryParameter)EntityLoaderByKey.FindByPrimaryKey(apartment,"IXRARIX.PLAN_DICTIONARY_PARAMETR", pkValue);
		}
		
		#endregion FindMemberEntity
	}
}
