/*
 * Defines the persistent entity stored under the name "IES.PLAN_CUT_DICTIONARY" and builds query
 * conditions for volume control from its linked fact calculation. Its properties read and write
 * fields by their string names through the runtime field accessor, and the static FieldName
 * members at the end carry those same names for use in conditions and validation messages. The
 * static Fetch and FetchByKey methods either go through the global cache or through a given
 * Domain.Session. Validate requires the FactCalcSetting link. BuildVolumeControl turns that link
 * into a condition set over SchetItemFakt rows and their ItemFact, PlanClassification and ItemPlan
 * chain.
 */
namespace PlanCuts
{
	/// <summary>
	/// Serializable because the base type is serialized through the protected SerializationInfo
	/// constructor below.
	/// </summary>
	[global::System.SerializableAttribute()]
	public class PlanCutDictionary : Common.Data.PersistentObjectBase
	{
		
		/// <summary>
		/// Default Constructor.
		/// </summary>
		public PlanCutDictionary() : 
				base("IES.PLAN_CUT_DICTIONARY")
		{
		}
		
		/// <summary>
		/// Used by CreateCopy, which passes in the value EntityHelper.osj returns for this
		/// instance.
		/// </summary>
		protected PlanCutDictionary(string DataName) : 
				base(DataName)
		{
		}
		
		/// <summary>
		/// Called from CreateNew when the runtime builds an instance for a definition, session and
		/// primary key value.
		/// </summary>
		protected PlanCutDictionary(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
				base(od, apartment, pkValue)
		{
		}
		
		/// <summary>
		/// Deserialization constructor; it only forwards to the base class, so this type adds no
		/// serialized state of its own.
		/// </summary>
		protected PlanCutDictionary(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
				base(info, context)
		{
		}
		
		/// <summary>
		/// Factory override that lets base-class code create instances of this concrete type rather
		/// than the base type.
		/// </summary>
		protected override EntityModels.EntityInstance CreateNew(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
		{
			return new PlanCutDictionary(od, apartment, pkValue);
		}
		
		protected override EntityModels.EntityInstance CreateCopy()
		{
			// The copy is created through the DataName constructor, so this method by itself sets
			// no property values on the new instance.
			return new PlanCutDictionary(Runtime2.EntityHelper.osj(this));
		}
		
		/// <summary>
		/// ИД
		/// </summary>
		public Types.IdValue PlanCutDictionaryId
		{
			get
			{
				// Read-only key. The string "PlanCutDictionaryID" must match
				// PlanCutDictionaryIDPr, or lookups by the static name and reads here will refer
				// to different fields.
				return ((Types.IdValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PlanCutDictionaryID"))));
			}
		}
		
		/// <summary>
		/// Дата редактирования
		/// </summary>
		public b48ed280d5714673a5a2285833469aac.DateValue EditDate
		{
			get
			{
				// Read-only from this class; there is no setter, so the value can only change
				// outside these properties.
				return ((b48ed280d5714673a5a2285833469aac.DateValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "EditDate"))));
			}
		}
		
		/// <summary>
		/// Лексема для проведения сортировки
		/// </summary>
		public __ne48c0643124cfecc19c98cff.TextValue SortingLexem
		{
			get
			{
				// Value read as a TextValue.
				return ((__ne48c0643124cfecc19c98cff.TextValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SortingLexem"))));
			}
		}
		
		/// <summary>
		/// Статус
		/// </summary>
		public d750f4b30bed4173934c2a4d543d0eb1.CodeValue Status
		{
			get
			{
				// Read-only code value.
				return ((d750f4b30bed4173934c2a4d543d0eb1.CodeValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Status"))));
			}
		}
		
		/// <summary>
		/// Выполняется или нет контроль за перерасходом
		/// </summary>
		public d750f4b30bed4173934c2a4d543d0eb1.CodeValue OverflowType
		{
			get
			{
				// Read-only code value. The static field name for it is OverflowTypePr.
				return ((d750f4b30bed4173934c2a4d543d0eb1.CodeValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "OverflowType"))));
			}
		}
		
		/// <summary>
		/// Расчёт фактов
		/// </summary>
		public FactCalc.FactCalcSetting FactCalcSetting
		{
			get
			{
				// Reference fields pass through ValueConverter.ovy before the cast, unlike the
				// scalar fields above, which are cast straight through object.
				return ((FactCalc.FactCalcSetting)(Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "FactCalcSetting"))));
			}
			set
			{
				// The only writable property in this class. Assigning null leaves the dictionary
				// failing Validate, and BuildVolumeControl then returns its no-match condition.
				Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "FactCalcSetting"), value);
			}
		}
		
		/// <summary>
		/// Создает или получает объект <see cref="PlanCuts.PlanCutDictionary"/>.
		/// </summary>
		/// <param name="fromCache">Признак получения объекта из кэша, если таковой имеется.</param>
		/// <param name="serviceWork">Служебная работа.</param>
		/// <returns> Объект <see cref="PlanCuts.PlanCutDictionary"/></returns>
		public static PlanCutDictionary Fetch(bool fromCache = true, Domain.Session serviceWork = null)
		{
			// With no session, the entity comes from the global factory by type name and cache
			// flag. With a session, it is loaded in that session's scope.
			if (((object)serviceWork == null))
			{
				return ((PlanCutDictionary)((object)(Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.PLAN_CUT_DICTIONARY", fromCache))));
			}
			else
			{
				return ((PlanCutDictionary)((object)(Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(serviceWork, "IES.PLAN_CUT_DICTIONARY", fromCache))));
			}
		}
		
		/// <summary>
		/// Загружает объект <see cref="PlanCuts.PlanCutDictionary"/> по идентификатору( в случае отсутствия в кэше - по значению первичного ключа).
		/// </summary>
		/// <param name="cacheId">Индентификатор объекта в кэше.</param>
		/// <param name="serviceWork">Служебная работа.</param>
		/// <returns> Объект <see cref="PlanCuts.PlanCutDictionary"/>, если он найден, иначе - null.</returns>
		public static PlanCutDictionary FetchByKey(object cacheId, Domain.Session serviceWork = null)
		{
			// FetchByKey uses the same split as Fetch: the creator looks up by cache id without a
			// session, and the finder looks up within the given session.
			if (((object)serviceWork == null))
			{
				return ((PlanCutDictionary)((object)(Runtime2.EntityCreator.osz("IES.PLAN_CUT_DICTIONARY", cacheId))));
			}
			else
			{
				return ((PlanCutDictionary)((object)(Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(serviceWork, "IES.PLAN_CUT_DICTIONARY", cacheId))));
			}
		}
		
		/// <summary>
		/// The schema is set up through runtime registration calls. Both faf73f5e calls pass 0 for
		/// different members taken from this instance.
		/// </summary>
		protected override void DefineSchema()
		{
			Runtime2.fb03b050487941fcae2fb3e00c7ecbf3.phl(Runtime2.bdh.pwh(this), Runtime2.atk.ona());
			Runtime2.ce8068dd979147aeb70a48b8c6109f81.faf73f5e59914b8d953501dc233ba411(Runtime2.bdb.b280ea1b55bf43a4b2e7e89c1fb78033(this), 0);
			Runtime2.ce8068dd979147aeb70a48b8c6109f81.faf73f5e59914b8d953501dc233ba411(Runtime2.bdb.c7d64d4b21a74894b621d379954f0fe2(this), 0);
			Runtime2.ata.oly(this);
		}
		
		/// <summary>
		/// Base validation runs first, and its result is the object that collects any extra error
		/// added here.
		/// </summary>
		protected override __n7cd98456cb1672a09b5420af.ValidationResult Validate(__nb4e874d8b55b362c48396b2b.ValidationContext tr)
		{
			__n7cd98456cb1672a09b5420af.ValidationResult result = Runtime2.efa86aa472ee4554aabbc1190d7d8b1b.phr(this, tr);
			if (((object)this.FactCalcSetting == null))
			{
				// The error is attached to the FactCalcSetting field by its static name. The
				// message says that no fact calculation was found for volume control.
				Runtime2.azw.phx(result, this, FactCalcSettingPr, "Не удалось найти расчёт факта для проведения контроля объемов");
			}
			return result;
		}
		
		/// <summary>
		/// Возвращает набор условий для контроля объёмов по расчёту факта. Если расчёт факта не задан, возвращается заведомо ложное условие.
		/// </summary>
		/// <param name="asOneFactSetting"> Если параметр установлен в false, то добавляются условия по остаткам для каждого вида факта</param>
		public __ne0e512a515d10703370c2883.ParameterSet BuildVolumeControl(bool asOneFactSetting = false)
		{
			// The set built here is the top-level container. Conditions added to it directly sit
			// alongside the OR group that is added later.
			__ne0e512a515d10703370c2883.ParameterSet result = new __ne0e512a515d10703370c2883.ParameterSet();
			if (((object)this.FactCalcSetting == null))
			{
				// Compares constant 1 with constant 0, so the returned set matches no rows when
				// FactCalcSetting is null, instead of leaving the query unfiltered.
				Runtime2.fac08decf524473fb7b425342f644614.pwb(result, new f6a2fba7917c427ebe00adcd6cdc52af.ConditionExpression(
							new __n7ab8d4d0aaf6009e452c27f6.__n69ed6ea254c0feec6426629c(1), 
							new __n7ab8d4d0aaf6009e452c27f6.__n69ed6ea254c0feec6426629c(0)));
			}
			else
			{
				// The numeric value obtained from FactCalcSetting picks the column. Values below
				// 13 filter PlanMonth by that value. Higher values filter PlanQuarter by the value
				// minus 12; for example, 14 gives quarter 2.
				if ((Runtime2.ff3ef948a9ef469e82f55878c2dc74a4.ddb28e1b193745dd9d45975b3ee42c65(Runtime2.d609576e56d04c4f8c85aac1c0920b7a.bba97b6dbb7a4e69b334205a023295c6(this.FactCalcSetting)) < 13))
				{
					Runtime2.fac08decf524473fb7b425342f644614.pwb(result, new f6a2fba7917c427ebe00adcd6cdc52af.ConditionExpression(
								new d6d118a0234a4d72ba085a2eb52bc70c.ColumnSet((__n7c9ba0e871db8260ce2b9758.KeyAttributeInfo)SchetItemFaktModels.SchetItemFakt.PlanMonthProperty), 
								new __n7ab8d4d0aaf6009e452c27f6.__n69ed6ea254c0feec6426629c(Runtime2.ff3ef948a9ef469e82f55878c2dc74a4.ddb28e1b193745dd9d45975b3ee42c65(Runtime2.d609576e56d04c4f8c85aac1c0920b7a.bba97b6dbb7a4e69b334205a023295c6(this.FactCalcSetting)))));
				}
				else
				{
					// Same value as in the check above, reduced by 12 before comparison. The check
					// does not cap how large the result can be.
					Runtime2.fac08decf524473fb7b425342f644614.pwb(result, new f6a2fba7917c427ebe00adcd6cdc52af.ConditionExpression(
								new d6d118a0234a4d72ba085a2eb52bc70c.ColumnSet((__n7c9ba0e871db8260ce2b9758.KeyAttributeInfo)SchetItemFaktModels.SchetItemFakt.PlanQuarterProperty), 
								new __n7ab8d4d0aaf6009e452c27f6.__n69ed6ea254c0feec6426629c((Runtime2.ff3ef948a9ef469e82f55878c2dc74a4.ddb28e1b193745dd9d45975b3ee42c65(Runtime2.d609576e56d04c4f8c85aac1c0920b7a.bba97b6dbb7a4e69b334205a023295c6(this.FactCalcSetting)) - 12))));
				}
				// Rows must have IsFull equal to true.
				Runtime2.fac08decf524473fb7b425342f644614.pwb(result, new f6a2fba7917c427ebe00adcd6cdc52af.ConditionExpression(
							new d6d118a0234a4d72ba085a2eb52bc70c.ColumnSet((__n7c9ba0e871db8260ce2b9758.KeyAttributeInfo)SchetItemFaktModels.SchetItemFakt.IsFullProperty), 
							new __n7ab8d4d0aaf6009e452c27f6.__n69ed6ea254c0feec6426629c(true)));
				// Rows must have IsMek equal to false.
				Runtime2.fac08decf524473fb7b425342f644614.pwb(result, new f6a2fba7917c427ebe00adcd6cdc52af.ConditionExpression(
							new d6d118a0234a4d72ba085a2eb52bc70c.ColumnSet((__n7c9ba0e871db8260ce2b9758.KeyAttributeInfo)SchetItemFaktModels.SchetItemFakt.IsMekProperty), 
							new __n7ab8d4d0aaf6009e452c27f6.__n69ed6ea254c0feec6426629c(false)));
				// Column path from SchetItemFakt to the linked ItemFact's id, compared with null
				// and with the third constructor argument set to true.
				Runtime2.fac08decf524473fb7b425342f644614.pwb(result, new f6a2fba7917c427ebe00adcd6cdc52af.ConditionExpression(
							new d6d118a0234a4d72ba085a2eb52bc70c.ColumnSet(new f7862eadbcc14a7e8b132812492a1e92.ParameterValue[] {
									SchetItemFaktModels.SchetItemFakt.ItemFactProperty, 
									Planning.Items.ItemFact.ItemFactIdColumn}), 
							new __n7ab8d4d0aaf6009e452c27f6.__n69ed6ea254c0feec6426629c((__n7ab8d4d0aaf6009e452c27f6.__n69ed6ea254c0feec6426629c)null), 
							true));
				// Same form as the previous condition, one step deeper, at the PlanClassification
				// id reached through ItemFact.
				Runtime2.fac08decf524473fb7b425342f644614.pwb(result, new f6a2fba7917c427ebe00adcd6cdc52af.ConditionExpression(
							new d6d118a0234a4d72ba085a2eb52bc70c.ColumnSet(new f7862eadbcc14a7e8b132812492a1e92.ParameterValue[] {
									SchetItemFaktModels.SchetItemFakt.ItemFactProperty, 
									Planning.Items.ItemFact.PlanClassificationColumn, 
									Planning.Classifications.PlanClassification.PlanClassificationIdColumn}), 
							new __n7ab8d4d0aaf6009e452c27f6.__n69ed6ea254c0feec6426629c((__n7ab8d4d0aaf6009e452c27f6.__n69ed6ea254c0feec6426629c)null), 
							true));
				// When asOneFactSetting is true, the per-fact-kind remainder checks are left out
				// and only the shared conditions apply.
				if ((asOneFactSetting == false))
				{
					// An Or node, so a row passes this group if any single condition added to it
					// holds.
					__ne0e512a515d10703370c2883.ParameterSet specific = new __ne0e512a515d10703370c2883.ParameterSet(__n262bbf3c64a89501887bb572.NodeKind.Or);
					// First alternative: the ItemPlan id reached through ItemFact and
					// PlanClassification, compared with null without the extra flag used above.
					Runtime2.fac08decf524473fb7b425342f644614.pwb(specific, new f6a2fba7917c427ebe00adcd6cdc52af.ConditionExpression(
								new d6d118a0234a4d72ba085a2eb52bc70c.ColumnSet(new f7862eadbcc14a7e8b132812492a1e92.ParameterValue[] {
										SchetItemFaktModels.SchetItemFakt.ItemFactProperty, 
										Planning.Items.ItemFact.PlanClassificationColumn, 
										Planning.Classifications.PlanClassification.ItemPlanColumn, 
										Planning.ItemPlans.ItemPlan.ItemPlanIdColumn}), 
								new __n7ab8d4d0aaf6009e452c27f6.__n69ed6ea254c0feec6426629c((__n7ab8d4d0aaf6009e452c27f6.__n69ed6ea254c0feec6426629c)null)));
					// Enumerates the attributes of the "IES.ITEM_FACT" definition of the given
					// type, keeping only those for which the runtime predicate pwp returns true.
					// With none left, the group holds only the condition above.
					foreach (__n1e2777b16a22349e0652e55a.__n5197b927e8ca797e6f9a7dbd item in System.Linq.Enumerable.Where<__n1e2777b16a22349e0652e55a.__n5197b927e8ca797e6f9a7dbd>(System.Linq.Enumerable.OfType<__n1e2777b16a22349e0652e55a.__n5197b927e8ca797e6f9a7dbd>((System.Collections.IEnumerable)Runtime2.d72b80d3565c4b998164daa72b0835b6.db1aea751e5d471b8359cfe806c8e654(Runtime2.eacf8222f4f747f8a46b831d63169757.opi("IES.ITEM_FACT"))), att => Runtime2.ea4f93e210cc4539b11217da7f1ac985.pwp(att)))
					{
						// For each attribute, the ItemFact column of that name must be greater
						// than the ItemPlan column whose name osn derives from the same name and
						// the text "Rest". Both sides are column paths, not constants.
						Runtime2.fac08decf524473fb7b425342f644614.pwb(specific, new f6a2fba7917c427ebe00adcd6cdc52af.ConditionExpression(
									new d6d118a0234a4d72ba085a2eb52bc70c.ColumnSet(new f7862eadbcc14a7e8b132812492a1e92.ParameterValue[] {
											SchetItemFaktModels.SchetItemFakt.ItemFactProperty, 
											new FieldNames.FieldName(Runtime2.axs.pbc(item))}), 
									new d6d118a0234a4d72ba085a2eb52bc70c.ColumnSet(new f7862eadbcc14a7e8b132812492a1e92.ParameterValue[] {
											SchetItemFaktModels.SchetItemFakt.ItemFactProperty, 
											Planning.Items.ItemFact.PlanClassificationColumn, 
											Planning.Classifications.PlanClassification.ItemPlanColumn, 
											new FieldNames.FieldName(Runtime2.f73a210be4284483a6b203875871461e.osn(Runtime2.axs.pbc(item), "Rest"))}), 
									ed1a321d49f14a4f84e7f8f487adff7a.CompareOperator.GreaterThan));
					}
					// The OR group is added to the top-level set only after all its alternatives
					// are built.
					Runtime2.fac08decf524473fb7b425342f644614.pwb(result, specific);
				}
				// Added in both branches of asOneFactSetting. It filters PeriodYear by a value
				// derived from FactCalcSetting through two runtime calls.
				Runtime2.fac08decf524473fb7b425342f644614.pwb(result, new f6a2fba7917c427ebe00adcd6cdc52af.ConditionExpression(
							SchetItemFaktModels.SchetItemFakt.PeriodYearProperty, 
							new __n7ab8d4d0aaf6009e452c27f6.__n69ed6ea254c0feec6426629c(Runtime2.bbg.a7c272bd0eca4c1cb6a7bc372587fcef(Runtime2.e2acd32dc22e4d3baecab971539967b6.pvg(this.FactCalcSetting)))));
			}
			// In the null case, the result holds only the no-match condition.
			return result;
		}
		
		/// <summary>
		/// ИД учёта (таблица PLAN_CUT_DICTIONARY).
		/// </summary>
		public static readonly FieldNames.FieldName PlanCutDictionaryIDPr = new FieldNames.FieldName("PlanCutDictionaryID");
		
		/// <summary>
		/// Дата редактирования (таблица PLAN_CUT_DICTIONARY).
		/// </summary>
		public static readonly FieldNames.FieldName EditDatePr = new FieldNames.FieldName("EditDate");
		
		/// <summary>
		/// Лексема для проведения сортировки (таблица PLAN_CUT_DICTIONARY).
		/// </summary>
		public static readonly FieldNames.FieldName SortingLexemPr = new FieldNames.FieldName("SortingLexem");
		
		/// <summary>
		/// Статус (таблица PLAN_CUT_DICTIONARY).
		/// </summary>
		public static readonly FieldNames.FieldName StatusPr = new FieldNames.FieldName("Status");
		
		/// <summary>
		/// Перерасход (таблица PLAN_CUT_DICTIONARY).
		/// </summary>
		public static readonly FieldNames.FieldName OverflowTypePr = new FieldNames.FieldName("OverflowType");
		
		/// <summary>
		/// Расчёт факта (таблица PLAN_CUT_DICTIONARY).
		/// </summary>
		public static readonly FieldNames.FieldName FactCalcSettingPr = new FieldNames.FieldName("FactCalcSetting");
	}
}
