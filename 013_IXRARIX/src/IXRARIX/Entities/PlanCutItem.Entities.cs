using System;
using System.Data;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// One row of a cut. It links a bill fact or act to its cut settings, holds the remainders
	/// (Rest and CalcRest), and uses CutReason to flag the shortfall type.
	/// </summary>
	[Serializable]
	public class PLAN_CUT_ITEM : IESDataObject
	{
		/// <summary>
		/// Наименование поля ID.
		/// </summary>
		public const string aPlanCutItemID = "PlanCutItemID";
		/// <summary>
		/// Наименование поля Остаток.
		/// </summary>
		public const string aRest = "Rest";
		/// <summary>
		/// Наименование поля Расчетный остаток.
		/// </summary>
		public const string aCalcRest = "CalcRest";
		/// <summary>
		/// Наименование поля Дата создания.
		/// </summary>
		public const string aCreationDateTime = "CreationDateTime";
		/// <summary>
		/// Наименование поля Недосчет.
		/// </summary>
		public const string chCutReason = "CutReason";
		/// <summary>
		/// Срез.
		/// </summary>
		public const string pPlanCutDictionary = "PlanCutDictionary";
		/// <summary>
		/// Факт (СЧЕТ).
		/// </summary>
		public const string pSchetItemFakt = "SchetItemFakt";
		/// <summary>
		/// Акт (СЧЕТ).
		/// </summary>
		public const string pSchetActItem = "SchetActItem";
		/// <summary>
		/// Причина отказа.
		/// </summary>
		public const string pF014DenyReason = "F014DenyReason";
		/// <summary>
		/// Наименование поля Последний результат контроля.
		/// </summary>
		public const string pLastPlanCutItemHistory = "LastPlanCutItemHistory";

		/// <summary>
		/// Описание объекта.
		/// </summary>
		public const string ObjectDescription = "Элементы среза";
		/// <summary>
		/// Имя класса.
		/// </summary>
		public const string _Entity = "IES.PLAN_CUT_ITEM";
		public const string EntityName = _Entity;
		public const string FullName = _Entity;

		/// <summary>
		/// Конструктор по умолчанию.
		/// </summary>
		public PLAN_CUT_ITEM() : base (_Entity) {}

		/// <summary>
		/// Конструктор по имени класса объекта.
		/// </summary>
		protected PLAN_CUT_ITEM(string DataName) : base(DataName) {}

		/// <summary>
		/// Конструктор по классу, контексту данных и ключу.
		/// </summary>
		protected PLAN_CUT_ITEM(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

		/// <summary>
		/// Конструктор для сериализации.
		/// </summary>
		protected PLAN_CUT_ITEM(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Создание экземпляра объекта класса.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Framework hook that builds a typed cut item.
			return new PLAN_CUT_ITEM(od, apartment, pkValue);
		}

		/// <summary>
		/// Создание экземпляра объекта класса.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			// Framework hook for a fresh instance under the current DataName.
			return new PLAN_CUT_ITEM(DataName);
		}

		/// <summary>
		/// Возвращает поле ID - Guid.
		/// </summary>
		/// <value>Поле ID (Guid).</value>
		public GuidField PlanCutItemID { get { return (GuidField)Fields[aPlanCutItemID]; } }

		/// <summary>
		/// Возвращает поле Остаток - Decimal.
		/// </summary>
		/// <value>Поле Остаток (Decimal).</value>		
		public DecimalField Rest { get { return (DecimalField)Fields[aRest]; } }

		/// <summary>
		/// Возвращает поле Расчетный остаток - Decimal.
		/// </summary>
		/// <value>Поле Расчетный остаток (Decimal).</value>		
		public DecimalField CalcRest { get { return (DecimalField)Fields[aCalcRest]; } }

		/// <summary>
		/// Возвращает поле Дата создания - DateTime.
		/// </summary>
		/// <value>Поле Дата создания (DateTime).</value>		
		public DateTimeField CreationDateTime { get { return (DateTimeField)Fields[aCreationDateTime]; } }

		/// <summary>
		/// Возвращает поле Недосчет - Choice.
		/// </summary>
		/// <value>Поле Недосчет (Choice).</value>		
		public ChoiceField CutReason { get { return (ChoiceField)Fields[chCutReason]; } }

		/// <summary>
		/// Получает или устанавливает Срез - PLAN_CUT_DICTIONARY.
		/// </summary>
		/// <value>Срез (PLAN_CUT_DICTIONARY).</value>
		public PLAN_CUT_DICTIONARY PlanCutDictionary
		{
			// The owning cut settings. Rows can only be made in code, because DefineCommands
			// removes the create command.
			get { return (PLAN_CUT_DICTIONARY)Fields[pPlanCutDictionary].Value; }
			set { Fields[pPlanCutDictionary].Value = value; }
		}

		/// <summary>
		/// Получает или устанавливает Факт (СЧЕТ) - SCHET_ITEM_FAKT.
		/// </summary>
		/// <value>Факт (СЧЕТ) (SCHET_ITEM_FAKT).</value>
		public SCHET_ITEM_FAKT SchetItemFakt
		{
			get { return (SCHET_ITEM_FAKT)Fields[pSchetItemFakt].Value; }
			set { Fields[pSchetItemFakt].Value = value; }
		}

		/// <summary>
		/// Получает или устанавливает Акт (СЧЕТ) - SCHET_ACT_ITEM.
		/// </summary>
		/// <value>Акт (СЧЕТ) (SCHET_ACT_ITEM).</value>
		public SCHET_ACT_ITEM SchetActItem
		{
			get { return (SCHET_ACT_ITEM)Fields[pSchetActItem].Value; }
			set { Fields[pSchetActItem].Value = value; }
		}

		/// <summary>
		/// Получает или устанавливает Причина отказа - F014_DENY_REASON.
		/// </summary>
		/// <value>Причина отказа (F014_DENY_REASON).</value>
		public F014_DENY_REASON F014DenyReason
		{
			get { return (F014_DENY_REASON)Fields[pF014DenyReason].Value; }
			set { Fields[pF014DenyReason].Value = value; }
		}


		/// <summary>
		/// Возвращает экземпляр объекта класса.
		/// </summary>
		/// <param name="isNew">Является новым.</param>
		/// <param name="apartment">Контекст данных.</param>
		public static PLAN_CUT_ITEM GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment means the default data context.
			if (apartment == null)
				return (PLAN_CUT_ITEM)GetInstance(_Entity, isNew);
			return (PLAN_CUT_ITEM)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Возвращает экземпляр объекта класса.
		/// </summary>
		/// <param name="primaryKey">Первичный ключ.</param>
		/// <param name="apartment">Контекст данных.</param>
		public static PLAN_CUT_ITEM GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Loads by key, from the given context or the default one.
			if (apartment == null)
				return (PLAN_CUT_ITEM)GetInstance(_Entity, primaryKey);
			return (PLAN_CUT_ITEM)apartment.GetInstance(_Entity, primaryKey);
		}

		#region Code generator parameters // Параметры генератора кода

		/// <summary>
		/// When styles are computed, CutReason is requested as well. GetStyle reads it, and without
		/// this the row colour could be computed from an unloaded value.
		/// </summary>
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			var atts = base.GetRequiredAttributes(context);

			if (context is StyleContext)
			{
				atts.AddPath(Description, sichCutReason.Path(), false);
			}

			return atts;
		}

		/// <summary>
		/// New items start with CutReason 0 (none) and a creation time from LocalConfiguration.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();

			CutReason.Value = _CutReason._0;
			CreationDateTime.Value = LocalConfiguration.GetDateTime();
		}

		#endregion

		#region Custom methods // Дополнительные методы

		/// <summary>
		/// Users cannot create, open or delete cut items from the interface.
		/// </summary>
		public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
		{
			base.DefineCommands(collection, bo, context, requestType);

			// Создание
			collection.RemoveByName(NewObjectCommandName);

			// Открыть
			collection.RemoveByName(OpenFormCommandName);

			// Удалить
			collection.RemoveByName(DeleteObjectCommandName);
		}

		/// <summary>
		/// Only COLOR_TYPE is handled here. Every other style type goes to the base.
		/// </summary>
		public override string GetStyle(string styleType, string context)
		{
			switch (styleType)
			{
				case "COLOR_TYPE":
					{
						switch (CutReason.Value)
						{
							// Only reason 2, bill less than plan, is painted red. Reasons 0, 1 and
							// 3 get no colour (null).
							case _CutReason._2:
								return "RED";
						}
						return null;
					}
				default: return base.GetStyle(styleType, context);
			}			
		}

		#endregion

		/// <summary>
		/// Значения перечисления "Недосчет".
		/// </summary>
		public static class _CutReason
		{
			/// <summary>
			/// Нет.
			/// </summary>
			public const int _0 = 0;

			/// <summary>
			/// Счет больше плана (ПОЛНОСТЬЮ).
			/// </summary>
			public const int _1 = 1;

			/// <summary>
			/// Счет меньше плана.
			/// </summary>
			public const int _2 = 2;

			/// <summary>
			/// Дубль счёта
			/// </summary>
			public const int _3 = 3;
		}

		/// <summary>
		/// Шаг PlanCutItemID.
		/// </summary>
		public static readonly StepString siaPlanCutItemID = new StepString("PlanCutItemID");

		/// <summary>
		/// Шаг Rest.
		/// </summary>
		public static readonly StepString siaRest = new StepString("Rest");

		/// <summary>
		/// Шаг CalcRest.
		/// </summary>
		public static readonly StepString siaCalcRest = new StepString("CalcRest");

		/// <summary>
		/// Шаг CreationDateTime.
		/// </summary>
		public static readonly StepString siaCreationDateTime = new StepString("CreationDateTime");

		/// <summary>
		/// Шаг CutReason.
		/// </summary>
		public static readonly StepString sichCutReason = new StepString("CutReason");

		/// <summary>
		/// Шаг PlanCutDictionary.
		/// </summary>
		public static readonly StepString sipPlanCutDictionary = new StepString("PlanCutDictionary");

		/// <summary>
		/// Шаг SchetItemFakt.
		/// </summary>
		public static readonly StepString sipSchetItemFakt = new StepString("SchetItemFakt");

		/// <summary>
		/// Шаг SchetActItem.
		/// </summary>
		public static readonly StepString sipSchetActItem = new StepString("SchetActItem");

		/// <summary>
		/// Шаг F014DenyReason.
		/// </summary>
		public static readonly StepString sipF014DenyReason = new StepString("F014DenyReason");

		/// <summary>
		/// Шаг LastPlanCutItemHistory.
		/// </summary>
		public static readonly StepString sipLastPlanCutItemHistory = new StepString("LastPlanCutItemHistory");

	}
}
