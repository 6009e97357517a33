/*
 * Declares the IES policy search filter object, which holds a Guid identifier, a PolicyFilter
 * string, and links to company settings and to an ENTITIES record. Names are string constants,
 * StepString values wrap them as path steps, and typed properties read the values out of Fields.
 * GetInstance creates or loads objects through the global BaseObject factory or a given Apartment,
 * and the KernelGetObject overrides build this class so the casts succeed. The class adds no
 * starting values or validation of its own.
 */
namespace IXRARIX.Entities
{
	using GEst.Common;
	using GEst.Common.Fields;
	using GEst.Description;
	using GEst.Expression;
	using System;
	using System.Runtime.Serialization;
	using RaldaVia.Entities;

	[Serializable]
	public class POLICY_SEARCH_CONDITION : IESDataObject
	{
		/// <summary>
		/// Binds a new object to the IES.POLICY_SEARCH_CONDITION key held in _Entity.
		/// </summary>
		public POLICY_SEARCH_CONDITION() : base(_Entity) { }

		protected POLICY_SEARCH_CONDITION(string DataName) : base(DataName) { }

		protected POLICY_SEARCH_CONDITION(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

		/// <summary>
		/// Deserialization constructor; all restoring is left to the base.
		/// </summary>
		protected POLICY_SEARCH_CONDITION(SerializationInfo info, StreamingContext context) : base(info, context) { }

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// The loader's description, apartment and key reach the protected constructor
			// unchanged.
			return new POLICY_SEARCH_CONDITION(od, apartment, pkValue);
		}

		/// <summary>
		/// The new object keeps the current instance's DataName.
		/// </summary>
		protected override BaseObject KernelGetObject() { return new POLICY_SEARCH_CONDITION(DataName); }
		#region Атрибуты

		/// <summary>
		/// Identifier field, exposed below as a GuidField.
		/// </summary>
		public const string aPolicySearchConditionID = "PolicySearchConditionID";   /// <summary>Идентификатор фильтры</summary>                                                                                                     //'«|0|»
		/// <summary>
		/// The filter text is stored as a plain string field; this class neither parses nor checks
		/// it.
		/// </summary>
		public const string aPolicyFilter = "PolicyFilter";                         /// <summary>Фильтры/условия поиска записей</summary>                                                                                               //'«|1|»

		public const string pCompanySettings = "CompanySettings";                   /// <summary>Настройки организации</summary>                                                                                                        //'«|2|»
		public const string pEntities = "Entities";                                 /// <summary>Укажите таблицу к которой предназначен фильтр</summary>                                                                                 //'«|3|»

		public const string ObjectDescription = "Фильтры поиска полисов";																															//'«|4|»
		/// <summary>
		/// Entity key shared by the public constructor and both GetInstance overloads.
		/// </summary>
		public const string _Entity = "IES.POLICY_SEARCH_CONDITION";																																//'«|5|»

		#endregion
		#region Описание навигационных шагов

		/// <summary>
		/// One-step paths for GetAttribute, SetAttribute or path lists; they are static readonly,
		/// so each is built once.
		/// </summary>
		public static readonly StepString siaPolicySearchConditionID = new StepString(aPolicySearchConditionID);                                                                                    //'«|6|»
		public static readonly StepString siaPolicyFilter = new StepString(aPolicyFilter);                                                                                                        //'«|7|»

		public static readonly StepString sipCompanySettings = new StepString(pCompanySettings);                                                                                                  //'«|8|»
		public static readonly StepString sipEntities = new StepString(pEntities);                                                                                                                //'«|9|»

        #endregion
        #region Описание полей аттрибутов
        /// <summary>
        /// Each property indexes Fields by its constant and casts the entry; a stored field of
        /// another type throws InvalidCastException when the property is read.
        /// </summary>
        public GEst.Common.Fields.GuidField PolicySearchConditionID { get { return (GuidField)Fields[aPolicySearchConditionID]; } } //'«|16|»
		public GEst.Common.Fields.StringField PolicyFilter { get { return (StringField)Fields[aPolicyFilter]; } }                   //'«|17|»

		#endregion
		#region Описание полей навигации

		/// <summary>
		/// Getters cast the linked Value, so an empty link reads as null; setters write the object
		/// into the same field.
		/// </summary>
		public COMPANY_SETTINGS CompanySettings { get { return (COMPANY_SETTINGS)Fields[pCompanySettings].Value; } set { Fields[pCompanySettings].Value = value; } } //'«|18|»
		public RaldaVia.Entities.ENTITIES Entities { get { return (RaldaVia.Entities.ENTITIES)Fields[pEntities].Value; } set { Fields[pEntities].Value = value; } } //'«|19|»
		#endregion

		/// <summary>
		/// With no apartment the global factory is used; otherwise the apartment's is used. A call
		/// with no arguments binds here and asks for a new object.
		/// </summary>
		public static POLICY_SEARCH_CONDITION GetInstance(bool isNew = true, Apartment apartment = null)															//'«|11|»
		{																																							//'«|12|»
			if (apartment == null)																																	//'«|13|»
				return (POLICY_SEARCH_CONDITION)BaseObject.GetInstance(_Entity, isNew);																				//'«|14|»
			else																																					//'«|15|»
				return (POLICY_SEARCH_CONDITION)apartment.GetInstance(_Entity, isNew);																				//'«|16|»
		}																																							//'«|17|»

		/// <summary>
		/// Loads by primary key with the same factory choice; an argument whose static type is bool
		/// binds to the overload above instead.
		/// </summary>
		public static POLICY_SEARCH_CONDITION GetInstance(object primaryKey, Apartment apartment = null)															//'«|18|»
		{																																							//'«|19|»
			if (apartment == null)																																	//'«|20|»
				return (POLICY_SEARCH_CONDITION)BaseObject.GetInstance(_Entity, primaryKey);																		//'«|21|»
			else																																					//'«|22|»
				return (POLICY_SEARCH_CONDITION)apartment.GetInstance(_Entity, primaryKey);																			//'«|23|»
		}																																							//'«|24|»
	}
}
