namespace PlanCutItems
{
	/// <summary>
	/// Links a cut item to a dictionary entry. It can also reference a billed fact item and an act
	/// item.
	/// </summary>
	[global::System.SerializableAttribute()]
	public class PlanCutItem : Common.Data.PersistentObjectBase
	{
		/// <summary>
		/// Default Constructor.
		/// </summary>
		public PlanCutItem() : 
				base("IES.PLAN_CUT_ITEM")
		{
		}
		
		protected PlanCutItem(string DataName) : 
				base(DataName)
		{
		}
		
		protected PlanCutItem(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
				base(od, apartment, pkValue)
		{
		}
		
		protected PlanCutItem(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
				base(info, context)
		{
		}
		
		protected override EntityModels.EntityInstance CreateNew(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
		{
			return new PlanCutItem(od, apartment, pkValue);
		}
		
		protected override EntityModels.EntityInstance CreateCopy()
		{
			return new PlanCutItem(Runtime2.EntityHelper.osj(this));
		}
		
		/// <summary>
		/// ID
		/// </summary>
		public Types.IdValue PlanCutItemId
		{
			get
			{
				return ((Types.IdValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PlanCutItemID"))));
			}
		}
		
		/// <summary>
		/// Причина вырезки
		/// </summary>
		public d750f4b30bed4173934c2a4d543d0eb1.CodeValue CutReason
		{
			get
			{
				return ((d750f4b30bed4173934c2a4d543d0eb1.CodeValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "CutReason"))));
			}
		}
		
		/// <summary>
		/// ИД учёта
		/// </summary>
		public PlanCuts.PlanCutDictionary PlanCutDictionary
		{
			get
			{
				// The reference is converted from the stored field value, so it can be null when
				// no dictionary entry is linked.
				return ((PlanCuts.PlanCutDictionary)(Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PlanCutDictionary"))));
			}
			set
			{
				Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PlanCutDictionary"), value);
			}
		}
		
		/// <summary>
		/// ИД позфакта
		/// </summary>
		public SchetItemFaktModels.SchetItemFakt SchetItemFact
		{
			get
			{
				// The property is named SchetItemFact, but the underlying field is
				// "SchetItemFakt". Both spellings must stay as they are, to match the
				// SchetItemFaktPr field name.
				return ((SchetItemFaktModels.SchetItemFakt)(Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SchetItemFakt"))));
			}
			set
			{
				Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SchetItemFakt"), value);
			}
		}
		
		/// <summary>
		/// ИД поза акта
		/// </summary>
		public MedicalBilling.ActItems.ActItem SchetActItem
		{
			get
			{
				return ((MedicalBilling.ActItems.ActItem)(Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SchetActItem"))));
			}
			set
			{
				Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SchetActItem"), value);
			}
		}
		
		/// <summary>
		/// Создает или получает объект <see cref="PlanCutItems.PlanCutItem"/>.
		/// </summary>
		/// <param name="fromCache">Признак получения объекта из кэша, если таковой имеется.</param>
		/// <param name="serviceWork">Служебная работа.</param>
		/// <returns> Объект <see cref="PlanCutItems.PlanCutItem"/></returns>
		public static PlanCutItem Fetch(bool fromCache = true, Domain.Session serviceWork = null)
		{
			// This has the same split as PlanCutDictionary.Fetch: the session-less path goes
			// through the factory, and the other path loads within the given session.
			if (((object)serviceWork == null))
			{
				return ((PlanCutItem)((object)(Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.PLAN_CUT_ITEM", fromCache))));
			}
			else
			{
				return ((PlanCutItem)((object)(Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(serviceWork, "IES.PLAN_CUT_ITEM", fromCache))));
			}
		}
		
		/// <summary>
		/// Загружает объект <see cref="PlanCutItems.PlanCutItem"/> по идентификатору( в случае отсутствия в кэше - по значению первичного ключа).
		/// </summary>
		/// <param name="cacheId">Индентификатор объекта в кэше.</param>
		/// <param name="serviceWork">Служебная работа.</param>
		/// <returns> Объект <see cref="PlanCutItems.PlanCutItem"/>, если он найден, иначе - null.</returns>
		public static PlanCutItem FetchByKey(object cacheId, Domain.Session serviceWork = null)
		{
			// This behaves like PlanCutDictionary.FetchByKey, and the documented result is null
			// when no entry matches.
			if (((object)serviceWork == null))
			{
				return ((PlanCutItem)((object)(Runtime2.EntityCreator.osz("IES.PLAN_CUT_ITEM", cacheId))));
			}
			else
			{
				return ((PlanCutItem)((object)(Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(serviceWork, "IES.PLAN_CUT_ITEM", cacheId))));
			}
		}
		
		/// <summary>
		/// The order of these calls is the reverse of PlanCutDictionary's DefineSchema, where the
		/// same ata call comes last.
		/// </summary>
		protected override void DefineSchema()
		{
			Runtime2.ata.oly(this);
			Runtime2.ce8068dd979147aeb70a48b8c6109f81.faf73f5e59914b8d953501dc233ba411(Runtime2.aa3efef46c48478f9ec3596d309e7248.ca6a9275e3844e379a1490e97437aca0(this), 0);
		}
		
		/// <summary>
		/// Разворачивает столбцы данных для указанного представления
		/// </summary>
		/// <param name="rv">Контекст изменений.</param> 
		/// <param name="scope">Обрабатываемый уровень представления.</param>
		/// <param name="path">Путь.</param>
		/// <param name="primaryInfo">Информация о первичном ключе дочерних сущностей.</param>
		public override void ConfigureFields(b4ac912222a4416694ef1c75f5b893d7.ChangeContext rv, EntityModels.EntityInstance scope, string path, __nf7fa79d3bf5a67ea5ddccfd0.ChangeInfo primaryInfo)
		{
			// The base field configuration runs first, and the three flag registrations are added
			// to the same change context after it.
			Runtime2.EntityInitializer.pue(this, rv, scope, path, primaryInfo);
			Runtime2.FieldRegistry.a402420c74e5401e944508eedaade557(rv, EntityModels.EntityInstance.Editable);
			Runtime2.FieldRegistry.a402420c74e5401e944508eedaade557(rv, EntityModels.EntityInstance.bb0042181c9a4a57bd3a4fa0b6007321);
			Runtime2.FieldRegistry.a402420c74e5401e944508eedaade557(rv, EntityModels.EntityInstance.__n2b9a446e48159c0258c1cd2f);
		}
		
		/// <summary>
		/// ID (таблица PLAN_CUT_ITEM).
		/// </summary>
		public static readonly FieldNames.FieldName PlanCutItemIDPr = new FieldNames.FieldName("PlanCutItemID");
		
		/// <summary>
		/// Причина вырезки (таблица PLAN_CUT_ITEM).
		/// </summary>
		public static readonly FieldNames.FieldName CutReasonPr = new FieldNames.FieldName("CutReason");
		
		/// <summary>
		/// ИД учёта (таблица PLAN_CUT_ITEM).
		/// </summary>
		public static readonly FieldNames.FieldName PlanCutDictionaryPr = new FieldNames.FieldName("PlanCutDictionary");
		
		/// <summary>
		/// ИД позфакта (таблица PLAN_CUT_ITEM).
		/// </summary>
		public static readonly FieldNames.FieldName SchetItemFaktPr = new FieldNames.FieldName("SchetItemFakt");
		
		/// <summary>
		/// ИД поза акта (таблица PLAN_CUT_ITEM).
		/// </summary>
		public static readonly FieldNames.FieldName SchetActItemPr = new FieldNames.FieldName("SchetActItem");
	}
}
