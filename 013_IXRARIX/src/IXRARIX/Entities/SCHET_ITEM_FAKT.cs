using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using RaldaVia.Entities;

using IXRARIX.Entities.PlanFact;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Ссылка на факт
	/// </summary>
	[Serializable]
	public abstract partial class SCHET_ITEM_FAKT : IESDataObject
	{
		#region Константы

		#region Имена полей
		
		/// <summary>
		/// Field-name keys for the fact reference; they must match the model attribute names.
		/// </summary>
		public const string aSchetItemFaktID = @"SchetItemFaktID";
		public const string aValue = @"Value";
		public const string aIsFull = @"IsFull";
		public const string aCalcDate = @"CalcDate";
		public const string aPeriodYear = @"PeriodYear";
		public const string aIsMek = @"IsMek";
		public const string aLateValueCalculation = @"LateValueCalculation";
		public const string aObjectID = @"ObjectID";
		/// <summary>
		/// PlanMonth holds 1 to 12 and PlanQuarter 1 to 4, as listed in _PlanMonth and
		/// _PlanQuarter.
		/// </summary>
		public const string chPlanMonth = @"PlanMonth";
		public const string chPlanQuarter = @"PlanQuarter";
		public const string pItemFact = @"ItemFact";
		public const string lPlanCutItem = @"PlanCutItem";
		
		#region Значения перечислений
		
		/// <summary>
		/// Месяц
		/// </summary>
		public static class _PlanMonth
		{ /// <summary>
			/// Январь
        	/// </summary>
			public const int _1 = 1;
			/// <summary>
			/// Февраль
			/// </summary>
			public const int _2 = 2;
			/// <summary>
			/// Март
			/// </summary>
			public const int _3 = 3;
			/// <summary>
			/// Апрель
			/// </summary>
			public const int _4 = 4;
			/// <summary>
			/// Май
			/// </summary>
			public const int _5 = 5;
			/// <summary>
			/// Июнь
			/// </summary>
			public const int _6 = 6;
			/// <summary>
			/// Июль
			/// </summary>
			public const int _7 = 7;
			/// <summary>
			/// Август
			/// </summary>
			public const int _8 = 8;
			/// <summary>
			/// Сентябрь
			/// </summary>
			public const int _9 = 9;
			/// <summary>
			/// Октябрь
			/// </summary>
			public const int _10 = 10;
			/// <summary>
			/// Ноябрь
			/// </summary>
			public const int _11 = 11;
			/// <summary>
			/// Декабрь
			/// </summary>
			public const int _12 = 12;
		}
		/// <summary>
		/// Квартал
		/// </summary>
		public static class _PlanQuarter
		{ /// <summary>
			/// 1_квартал
        	/// </summary>
			public const int _1 = 1;
			/// <summary>
			/// 2_квартал
			/// </summary>
			public const int _2 = 2;
			/// <summary>
			/// 3_квартал
			/// </summary>
			public const int _3 = 3;
			/// <summary>
			/// 4_квартал
			/// </summary>
			public const int _4 = 4;
		}
		
		#endregion
		
		#endregion
		
		/// <summary>
		/// Описание объекта модели
		/// </summary>
		public const string ObjectDescription = @"Ссылка на факт";
		/// <summary>
		/// Имя объекта модели
		/// </summary>
		public const string _Entity = @"IES.SCHET_ITEM_FAKT";
		public const string EntityName = _Entity;
		public const string FullName = _Entity;
		
		#endregion
		
		#region Конструкторы
		
		/// <summary>
		/// Конструктор
		/// </summary>
		public SCHET_ITEM_FAKT()
			: base("IES.SCHET_ITEM_FAKT")
		{
		}
		
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="DataName"></param>
		protected SCHET_ITEM_FAKT(string DataName)
			: base(DataName)
		{
		}
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		protected SCHET_ITEM_FAKT(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Serialization constructor; the class is abstract, so it runs only for derived fact
		/// types.
		/// </summary>
		protected SCHET_ITEM_FAKT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
		#endregion

		#region Свойства
		
		/// <summary>
		/// Идентификатор
		/// </summary>
		public GuidField SchetItemFaktID
		{
			get
			{
				return (GuidField)Fields[ aSchetItemFaktID ];
			}
		}
		
		/// <summary>
		/// Значение
		/// </summary>
		public DecimalField Value
		{
			get
			{
				return (DecimalField)Fields[ aValue ];
			}
		}
		
		/// <summary>
		/// Расчитывается полностью
		/// </summary>
		public BoolField IsFull
		{
			get
			{
				return (BoolField)Fields[ aIsFull ];
			}
		}
		
		/// <summary>
		/// Дата расчета факта
		/// </summary>
		public DateTimeField CalcDate
		{
			get
			{
				return (DateTimeField)Fields[ aCalcDate ];
			}
		}
		
		/// <summary>
		/// Отчетный год
		/// </summary>
		public IntField PeriodYear
		{
			get
			{
				return (IntField)Fields[ aPeriodYear ];
			}
		}
		
		/// <summary>
		/// Плоскость экстренной (МЭК) госпитализации
		/// </summary>
		public BoolField IsMek
		{
			get
			{
				return (BoolField)Fields[ aIsMek ];
			}
		}
		
		/// <summary>
		/// Отложенный перерасчет значения
		/// </summary>
		public BoolField LateValueCalculation
		{
			get
			{
				return (BoolField)Fields[ aLateValueCalculation ];
			}
		}
		
		/// <summary>
		/// ID объекта планирования (учреждения, см. SchetItemPlanObjectQuery)
		/// </summary>
		public GuidField ObjectID
		{
			get
			{
				return (GuidField)Fields[ aObjectID ];
			}
		}
		
		/// <summary>
		/// Месяцы
		/// </summary>
		public ChoiceField PlanMonth
		{
			get
			{
				return (ChoiceField)Fields[ chPlanMonth ];
			}
		}
		
		/// <summary>
		/// Квартал
		/// </summary>
		public ChoiceField PlanQuarter
		{
			get
			{
				return (ChoiceField)Fields[ chPlanQuarter ];
			}
		}
		
		/// <summary>
		/// Предмет набора фактов
		/// </summary>
		public ITEM_FACT ItemFact
		{
			get
			{
				return (ITEM_FACT)Fields[ pItemFact ].Value;
			}
			set
			{
				Fields[ pItemFact ].Value = value;
			}
		}
		
		/// <summary>
		/// Планируемый объект
		/// </summary>
		public PLAN_CUT_ITEM PlanCutItem
		{
			get
			{
				// Null when no plan object is linked; the cast throws on a value of another type.
				return (PLAN_CUT_ITEM)Fields[ lPlanCutItem ].Value;
			}
			set
			{
				Fields[ lPlanCutItem ].Value = value;
			}
		}

		#endregion

		#region Методы
		/// <summary>
				/// Получение экземпляра объекта 
				/// </summary>
				/// <param name="isNew">Определяет, нужно ли вернуть инициализированый пустой экземпляр.</param>
				/// <param name="apartment">Контекст хранения</param>
				/// <returns></returns>
				public static SCHET_ITEM_FAKT GetInstance(bool isNew=true, Apartment apartment=null)
				{
					// The type is abstract, so the cast succeeds only if the kernel returns a
					// concrete subclass for this entity name.
					if(apartment == null)
					{
						return (SCHET_ITEM_FAKT)GetInstance(_Entity, isNew);
					}
					return (SCHET_ITEM_FAKT)apartment.GetInstance(_Entity, isNew);
				}
				/// <summary>
				/// Получение экземпляра объекта 
				/// </summary>
				/// <param name="primaryKey">Значение первичного ключа объекта</param>
				/// <param name="apartment">Контекст хранения</param>
				/// <returns></returns>
				public static SCHET_ITEM_FAKT GetInstance(object primaryKey, Apartment apartment=null)
				{
					if(apartment == null)
					{
						return (SCHET_ITEM_FAKT)GetInstance(_Entity, primaryKey);
					}
					return (SCHET_ITEM_FAKT)apartment.GetInstance(_Entity, primaryKey);
				}
		/// <summary>
		/// Инициализация полей объекта
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			// Calculation date defaults to the time reported by LocalConfiguration when the object
			// is created.
			CalcDate.Value = LocalConfiguration.GetDateTime();
			// Value starts at 1, not 0, and the flags start false so a new fact is not full, not
			// МЭК and not deferred.
			Value.Value = Decimal.One;
			IsMek.Value = false;
			LateValueCalculation.Value = false;
			IsFull.Value = false;
		}
		/// <summary>
		/// Определяет команды. Используется при сборе команд
		/// для показа на формах и в утилитах.
		/// Добавляя команды, необходимо учитывать вызов базового метода,
		/// так как в некоторых типах могут присутствовать команды, не доступные
		/// для удаления.
		/// </summary>
		/// <param name="collection"></param>
		/// <param name="bo"></param>
		/// <param name="context"></param>
		/// <param name="requestType">Параметр, уточняющий запрос на команды
		/// 	типового объекта.
		/// </param>
		public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
		{
			// Base commands are gathered first; creation and opening a form are then removed in
			// every context.
			base.DefineCommands(collection, bo, context, requestType);
			collection.RemoveByName(BaseObject.NewObjectCommandName);
			collection.RemoveByName(BaseObject.OpenFormCommandName);
			// In the SchetItemFactCut context deletion is removed too, leaving no delete command
			// there.
			if (String.Equals(context, "SchetItemFactCut"))
			{
				collection.RemoveByName(BaseObject.DeleteObjectCommandName);
			}
		}
		
		/// <summary>
		/// Returns descriptions of every descendant of SCHET_ITEM_FAKT whose typical object
		/// implements ISchetItemFact; the result is empty if none do.
		/// </summary>
		public static List<IObjectDescription> CollectItemFactDescriptions()
        {
            List<IObjectDescription> itemFactDescriptions = new List<IObjectDescription>();
            // Resolves this class's description by _Entity so the search walks the derived tree of
            // the base entity.
            IObjectDescription objectDescription = BaseObject.GetObjectDescription(_Entity);
            // Всех наследников
            // Отсекаем объекты, которые наследники SCHET_ITEM_FAKT, но не менеджеры фактов.
            // В списке наследников, должны остаться все менеджеры фактов, но не должно быть наследников, не являющихся менеджерами
            foreach (IObjectDescription og in ObjectDescriptionHelper.CurrentSet.DerivedDescriptions[objectDescription].AsTree())
            {
                // IES.SCHET_ITEM_FAKT_CUSTOM is excluded by name even when its typical object
                // implements ISchetItemFact.
                if (og.Name != "IES.SCHET_ITEM_FAKT_CUSTOM" &&                
                    og.TypicalObject() is ISchetItemFact)
                {
                    itemFactDescriptions.Add(og);
                }
            }
            return itemFactDescriptions;
        }

		#endregion
		
		#region PathToRoot
		
		
		
		
		#endregion
		#region PathFromRoot
		
		
		
		
		#endregion
		#region Статические Степы
		
		/// <summary>
		/// set Step  SchetItemFaktID - Идентификатор
		/// </summary>
		public static readonly StepString siaSchetItemFaktID = new StepString("SchetItemFaktID");
		/// <summary>
		/// set Step  Value - Значение
		/// </summary>
		public static readonly StepString siaValue = new StepString("Value");
		/// <summary>
		/// set Step  IsFull - Расчитывается полностью
		/// </summary>
		public static readonly StepString siaIsFull = new StepString("IsFull");
		/// <summary>
		/// set Step  CalcDate - Дата расчета факта
		/// </summary>
		public static readonly StepString siaCalcDate = new StepString("CalcDate");
		/// <summary>
		/// set Step  PeriodYear - Отчетный год
		/// </summary>
		public static readonly StepString siaPeriodYear = new StepString("PeriodYear");
		/// <summary>
		/// set Step  IsMek - Плоскость экстренной (МЭК) госпитализации
		/// </summary>
		public static readonly StepString siaIsMek = new StepString("IsMek");
		/// <summary>
		/// set Step  LateValueCalculation - Отложенный перерасчет значения
		/// </summary>
		public static readonly StepString siaLateValueCalculation = new StepString("LateValueCalculation");
		/// <summary>
		/// set Step  ObjectID - ID объекта планирования (учреждения, см. SchetItemPlanObjectQuery)
		/// </summary>
		public static readonly StepString siaObjectID = new StepString("ObjectID");
		/// <summary>
		/// set Step  PlanMonth - Месяцы
		/// </summary>
		public static readonly StepString sichPlanMonth = new StepString("PlanMonth");
		/// <summary>
		/// set Step  PlanQuarter - Квартал
		/// </summary>
		public static readonly StepString sichPlanQuarter = new StepString("PlanQuarter");
		/// <summary>
		/// set Step  ItemFact - Предмет набора фактов
		/// </summary>
		public static readonly StepString sipItemFact = new StepString("ItemFact");
		/// <summary>
		/// set Step  PlanCutItem - Планируемый объект
		/// </summary>
		public static readonly StepString silPlanCutItem = new StepString("PlanCutItem");
		
		#endregion
	}
}
