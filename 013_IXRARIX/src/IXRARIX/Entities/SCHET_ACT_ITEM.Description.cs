using System;
using System.CodeDom.Compiler;

using System.Runtime.Serialization;
using System.Collections.Generic;
using System.IO;
using System.Text;
using GEst;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
namespace IXRARIX.Entities
{
	/// <summary>
	/// Запись акта.
	/// </summary> 
	[SerializableAttribute]
	public class SCHET_ACT_ITEM : IESDataObject 
	{

		#region Описание класса


		#endregion

		#region Списки выбора



		/// <summary>
		/// Классификатор создавших конфликт услуг
		/// </summary> 
		public static class _ExpertiseType
		{			
			/// <summary>
			/// Нет конфликта
			/// </summary>
			public const Int32 _0 = 0;
			/// <summary>
			/// Дубль услуги
			/// </summary>
			public const Int32 _1 = 1;
			/// <summary>
			/// Сочетание услуг не выполняется одним специалистом
			/// </summary>
			public const Int32 _2 = 2;
			/// <summary>
			/// Услуга не совместима с выбранным рабочим местом
			/// </summary>
			public const Int32 _3 = 3;
			/// <summary>
			/// Услуга оказывается в рамках другой услуги
			/// </summary>
			public const Int32 _4 = 4;
			/// <summary>
			/// Избыточный код УЕД
			/// </summary>
			public const Int32 _5 = 5;
			/// <summary>
			/// Ошибки УЕД
			/// </summary>
			public const Int32 _6 = 6;
		}

		#endregion




		#region Описание сущности
		/// <summary>
		/// Описание объекта.
		/// </summary>
		public const System.String ObjectDescription = "Запись акта";

		/// <summary>
		/// Невизуальный уникальный идентификатор сущности.
		/// </summary>
		public const System.String _Entity = "IXRARIX.SCHET_ACT_ITEM";

			
		/// <summary>
		/// Конструктор для создания описания сущности. Метод не должен вызываться напрямую. 
		/// </summary>
		public SCHET_ACT_ITEM() : base("IXRARIX.SCHET_ACT_ITEM")
		{
		}
		
		/// <summary>
		/// Конструктор для создания описания сущности-наследника. Метод не должен вызываться напрямую. 
		/// </summary>
		/// <param name="DataName">Уникальное имя описания.</param>
		protected SCHET_ACT_ITEM(string DataName) : base(DataName) { }
		
		/// <summary>
		/// Конструктор для создания объекта. Метод не должен вызываться напрямую. 
		/// </summary>
		/// <param name="od">Описание объекта.</param>
		/// <param name="apartment">Рабочая область.</param>
		/// <param name="pkValue">Значение первичного ключа объекта.</param>
		protected SCHET_ACT_ITEM(IObjectDescription od, Apartment apartment, System.Object pkValue) : base(od, apartment, pkValue) { }
		
		/// <summary>
		/// Конструктор для сериализации.
		/// </summary>
        /// <param name="info">Данные потока.</param>
        /// <param name="context">Контекст потока.</param>
		protected SCHET_ACT_ITEM(SerializationInfo info, StreamingContext context) : base(info, context){}
		
		/// <summary>
		/// Создание объекта сущности. Метод не должен вызываться напрямую.
		/// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, System.Object pkValue)
		{
				return new SCHET_ACT_ITEM(od, apartment, pkValue);
		}
		
		/// <summary>
		/// Создание объекта сущности. Метод не должен вызываться напрямую.
		/// </summary>
        protected override BaseObject KernelGetObject()
		{
				return new SCHET_ACT_ITEM(this.DataName);
		}
					
		
		#endregion
		#region Типизированные свойства.
		#region Реализованные поля
		/// <summary>
		/// Имя поля "Уникальный идентификатор записи акта".
		/// </summary>
		public const System.String aSchetActItemID = "SchetActItemID";
		/// <summary>
		/// Имя поля "Содержание записи".
		/// </summary>
		public const System.String aDescription = "Description";
		/// <summary>
		/// Имя поля "признак добавления записи в акт".
		/// </summary>
		public const System.String aIsAddToAct = "IsAddToAct";
		/// <summary>
		/// Имя поля "сумма штрафов".
		/// </summary>
		public const System.String aFineSum = "FineSum";
		/// <summary>
		/// Имя поля "Сумма удержаний".
		/// </summary>
		public const System.String aRetentionSum = "RetentionSum";
		/// <summary>
		/// Имя поля "Оконч. решение МЭК по случаю".
		/// </summary>
		public const System.String aByMEK = "ByMEK";
		/// <summary>
		/// Имя поля "Классификатор создавших конфликт услуг".
		/// </summary>
		public const System.String chExpertiseType = "ExpertiseType";
		/// <summary>
		/// Имя поля "Счет".
		/// </summary>
		public const System.String pSchetAct = "SchetAct";
		/// <summary>
		/// Имя поля "Исполнение".
		/// </summary>
		public const System.String pSchetSluchAccomplished = "SchetSluchAccomplished";
		/// <summary>
		/// Имя поля "Случай".
		/// </summary>
		public const System.String pSchetSluch = "SchetSluch";
		/// <summary>
		/// Имя поля "Вид контроля".
		/// </summary>
		public const System.String pF006ControlType = "F006ControlType";
		/// <summary>
		/// Имя поля "Принять".
		/// </summary>
		public const System.String lItemAcceptedByHand = "ItemAcceptedByHand";
		/// <summary>
		/// Имя поля "Отказать".
		/// </summary>
		public const System.String lItemUnacceptedByHand = "ItemUnacceptedByHand";
		/// <summary>
		/// Имя поля "Указать резон".
		/// </summary>
		public const System.String lItemAddReasonByHand = "ItemAddReasonByHand";
		/// <summary>
		/// Имя поля "Изм резон".
		/// </summary>
		public const System.String lItemChangeReasonByHand = "ItemChangeReasonByHand";
		/// <summary>
		/// Имя поля "Ошибки записи акта".
		/// </summary>
		public const System.String cActItemErrors = "ActItemErrors";
		/// <summary>
		/// Имя поля "Строка всех ошибок".
		/// </summary>
		public const System.String aErrorText = "ErrorText";
		/// <summary>
		/// Имя поля "Строка всех кодов ошибок".
		/// </summary>
		public const System.String aErrorCodeText = "ErrorCodeText";
		/// <summary>
		/// Имя поля "Строка всех кодов F014".
		/// </summary>
		public const System.String aF014CodeText = "F014CodeText";
		/// <summary>
		/// Имя поля "Ошибка".
		/// </summary>
		public const System.String pActItemError = "ActItemError";
		#endregion
		#region Типизированные свойства для доступа к полям
				
		#region Реализованные поля
			#region Стандартные поля
		/// <summary>
		/// Уникальный идентификатор записи акта
		/// </summary>
		public  GuidField SchetActItemID { get { return (GuidField)Fields[aSchetActItemID]; } }

		/// <summary>
		/// Содержание записи
		/// </summary>
		public  StringField Description { get { return (StringField)Fields[aDescription]; } }

		/// <summary>
		/// признак добавления записи в акт
		/// </summary>
		public  BoolField IsAddToAct { get { return (BoolField)Fields[aIsAddToAct]; } }

		/// <summary>
		/// сумма штрафов
		/// </summary>
		public  DecimalField FineSum { get { return (DecimalField)Fields[aFineSum]; } }

		/// <summary>
		/// Сумма удержаний
		/// </summary>
		public  DecimalField RetentionSum { get { return (DecimalField)Fields[aRetentionSum]; } }

		/// <summary>
		/// Оконч. решение МЭК по случаю
		/// </summary>
		public  BoolField ByMEK { get { return (BoolField)Fields[aByMEK]; } }

		/// <summary>
		/// Классификатор создавших конфликт услуг
		/// </summary>
		public  ChoiceField ExpertiseType { get { return (ChoiceField)Fields[chExpertiseType]; } }
			#endregion
			#region Системные поля
			#endregion

			#region Системные поля безлистовых реализаций
			#endregion
		#endregion
		#region Реализованные ссылки
		/// <summary>
		/// Счет. Счет-реестр. 
		/// </summary>
		public SCHET_ACT SchetAct
		{
			get { return  (SCHET_ACT)Fields[pSchetAct].Value; }
			set { Fields[pSchetAct].Value = value; }
		}
		/// <summary>
		/// Исполнение. Счет. 
		/// </summary>
		public SCHET_SLUCH_ACCOMPLISHED SchetSluchAccomplished
		{
			get { return  (SCHET_SLUCH_ACCOMPLISHED)Fields[pSchetSluchAccomplished].Value; }
			set { Fields[pSchetSluchAccomplished].Value = value; }
		}
		/// <summary>
		/// Случай. Счет. 
		/// </summary>
		public SCHET_SLUCH SchetSluch
		{
			get { return  (SCHET_SLUCH)Fields[pSchetSluch].Value; }
			set { Fields[pSchetSluch].Value = value; }
		}
		/// <summary>
		/// Вид контроля. Сущность только для проверки.
		/// </summary>
		public F006_CONTROL_TYPE F006ControlType
		{
			get { return  (F006_CONTROL_TYPE)Fields[pF006ControlType].Value; }
			set { Fields[pF006ControlType].Value = value; }
		}
			/// <summary>
			/// Принять. Запись акта. 
			/// </summary>
			public  ITEM_ACCEPTED_BY_HAND ItemAcceptedByHand
			{
				get { return  (ITEM_ACCEPTED_BY_HAND)Fields[lItemAcceptedByHand].Value; }
                set { Fields[lItemAcceptedByHand].Value = value; }
			}
			/// <summary>
			/// Отказать. Запись акта. 
			/// </summary>
			public  ITEM_UNACCEPTED_BY_HAND ItemUnacceptedByHand
			{
				get { return  (ITEM_UNACCEPTED_BY_HAND)Fields[lItemUnacceptedByHand].Value; }
                set { Fields[lItemUnacceptedByHand].Value = value; }
			}
			/// <summary>
			/// Указать резон. Запись акта. 
			/// </summary>
			public  ITEM_ADD_REASON_BY_HAND ItemAddReasonByHand
			{
				get { return  (ITEM_ADD_REASON_BY_HAND)Fields[lItemAddReasonByHand].Value; }
                set { Fields[lItemAddReasonByHand].Value = value; }
			}
			/// <summary>
			/// Изм резон. Запись акта. 
			/// </summary>
			public  ITEM_CHANGE_REASON_BY_HAND ItemChangeReasonByHand
			{
				get { return  (ITEM_CHANGE_REASON_BY_HAND)Fields[lItemChangeReasonByHand].Value; }
                set { Fields[lItemChangeReasonByHand].Value = value; }
			}
			/// <summary>
			/// Ошибки записи акта. Запись акта. 
			/// </summary>
			public ChildList ActItemErrors
			{
				get { return  (ChildList)Fields[cActItemErrors]; }
			}
		#endregion
		#endregion
		#endregion

		#region Методы к свойствам
		#region Порождение новых экземпляров.
		/// <summary>
        /// Метод позволяет создать новый экземпляр класса в рабочей области "Черновик", минуя торговый автомат.
        /// </summary>
        /// <param name="isNew">Вновь создаваемый объект.</param>
        /// <returns>Новый экземпляр класса в рабочей области "Черновик".</returns>
		public static new SCHET_ACT_ITEM GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
            {
                return ((SCHET_ACT_ITEM)BaseObject.GetInstance(_Entity, isNew));
            }
            return ((SCHET_ACT_ITEM)apartment.GetInstance(_Entity, isNew));
        }
		
		/// <summary>
        /// Метод позволяет получить экземпляр класса по значению его ключа или уникальных полей, минуя торговый автомат.
        /// </summary>
        /// <param name="primaryKey">Значение ключа или уникальных полей.</param>
        /// <returns>Экземпляр класса.</returns>
		public static new SCHET_ACT_ITEM GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
            {
                return ((SCHET_ACT_ITEM)BaseObject.GetInstance(_Entity, primaryKey));
            }
            return ((SCHET_ACT_ITEM)apartment.GetInstance(_Entity, primaryKey));
        }
        #endregion
		/// <summary>
		/// New act entries start with zero fine and withholding sums and ByMEK false, so totals and
		/// filters see a value instead of null.
		/// </summary>
		protected override void Initialize()
        {
          	base.Initialize();
		   	// The literal 0.00M keeps two decimal places, so a new entry shows the sum as 0.00
		   	// rather than 0.
		   	this.FineSum.Value = 0.00M;
		   	this.RetentionSum.Value = 0.00M;
		   	this.ByMEK.Value = false;
        }

			
		 /// <summary>
            ///Метод предназначен для вычисления значения вычисляемых полей объекта. Вычисляемые поля вычисляются по формулам. Метод не должен вызываться напрямую.
            /// </summary>
            /// <param name="of">Поле объекта.</param>
            /// <param name="step">Шаг выражения.</param>
            protected override void CalculateAttribute(IObjectField of, StepString step)
        {
            // Computed fields are resolved by name; any name not listed here falls through to the
            // base implementation at the end of the switch.
            switch (of.Description.Name)
            {
				case aErrorText:
		               // ErrorText joins the error names in descending Priority, each followed by
		               // "; ", so the result keeps a trailing separator, for example "A; B; ".
		               System.Text.StringBuilder errorText = new System.Text.StringBuilder();
					// With no errors the builder stays empty and the field gets an empty string,
					// not null.
					if (this.ActItemErrors.Count > 0)
					{
						// The child list is copied to an array so the sort reorders only the copy
						// and leaves the list's own order untouched.
						ACT_ITEM_ERROR[] arr = new ACT_ITEM_ERROR[this.ActItemErrors.Count];
				        this.ActItemErrors.CopyTo(arr, 0);
						// Negating CompareTo sorts by Priority from highest to lowest: priorities
						// 1, 5, 3 come out as 5, 3, 1. Array.Sort is not stable, so errors of
						// equal priority may come in any order.
						Array.Sort(arr,(x, y) => -x.ExpertiseError.Priority.Value.CompareTo(y.ExpertiseError.Priority.Value));
						foreach (ACT_ITEM_ERROR actItemError in arr)
						{
							 // Every error must have an ExpertiseError with a Priority value; an
							 // error without one makes the sort or this read fail.
							 errorText.Append(actItemError.ExpertiseError.Name.Value).Append("; ");						
						}			
					}			
					of.Value = errorText.ToString();
					break;

				case aErrorCodeText:
		               // ErrorCodeText uses the same descending-priority order as ErrorText, so
		               // the n-th code matches the n-th name.
		               System.Text.StringBuilder errorCodeText = new System.Text.StringBuilder();
					if (this.ActItemErrors.Count > 0)
					{
						ACT_ITEM_ERROR[] arr = new ACT_ITEM_ERROR[this.ActItemErrors.Count];
				        this.ActItemErrors.CopyTo(arr, 0);
						Array.Sort(arr,(x, y) => -x.ExpertiseError.Priority.Value.CompareTo(y.ExpertiseError.Priority.Value));
						foreach (ACT_ITEM_ERROR actItemError in arr)
						{
							 errorCodeText.Append(actItemError.ExpertiseError.Code.Value).Append("; ");						
						}			
					}			
					of.Value = errorCodeText.ToString();
					break;

				case aF014CodeText:
		               // F014CodeText keeps the same order but skips errors with no F014 deny
		               // reason, so it can be shorter than the other lists or empty.
		               System.Text.StringBuilder f014CodeText = new System.Text.StringBuilder();
					if (this.ActItemErrors.Count > 0)
					{
						ACT_ITEM_ERROR[] arr = new ACT_ITEM_ERROR[this.ActItemErrors.Count];
				        this.ActItemErrors.CopyTo(arr, 0);
						Array.Sort(arr,(x, y) => -x.ExpertiseError.Priority.Value.CompareTo(y.ExpertiseError.Priority.Value));
						foreach (ACT_ITEM_ERROR actItemError in arr)
						{
							// Only a null F014DenyReason is skipped; a reason that exists is
							// assumed to have a Kod value.
							if(actItemError.ExpertiseError.F014DenyReason != null)
							{ 
							 f014CodeText.Append(actItemError.ExpertiseError.F014DenyReason.Kod.Value).Append("; ");						
							}
						}			
					}			
					of.Value = f014CodeText.ToString();
					break;

				case pActItemError:
					// ActItemError holds the single error with the highest priority, or null when
					// the entry has no errors.
					if (this.ActItemErrors.Count > 0)
					{
						ACT_ITEM_ERROR[] arr = new ACT_ITEM_ERROR[this.ActItemErrors.Count];
				        this.ActItemErrors.CopyTo(arr, 0);
						Array.Sort(arr,(x, y) => -x.ExpertiseError.Priority.Value.CompareTo(y.ExpertiseError.Priority.Value));
						// After the descending sort, arr[0] is the highest-priority error; ties
						// pick any one of them.
						of.Value = arr[0];
					}
					else
					{
						of.Value = null;
					}			
					break;
		        default:
		                base.CalculateAttribute(of, step);
		                break;
		    }
		}







		//========================================================  
		// Требования к атрибутам объекта
		//========================================================           
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			// IsAddToAct is always required, because GetStyle and inclusion in the act read it.
			PathsCollection result = base.GetRequiredAttributes(context);
			
			result.Add(siaIsAddToAct);

			// Only for command validation is the account status reached through SchetAct.Schet
			// needed, and so are the error children.
			if (context is CommandValidationContext)
			{
				// The path follows SchetAct, then that act's Schet, then SCHET's Status; all three
				// steps must resolve for the path to load.
				result.Add(new GEst.Expression.Path(new ILexem[] { sipSchetAct, SCHET_ACT.sipSchet, SCHET.sichStatus }));
				result.Add(new GEst.Expression.Path(sicActItemErrors));
			}

			return result;
		}

		

		//========================================================  
		// Визуальное оформление
		//========================================================
		public override String GetStyle(String styleType, String context)
		{
			// Only the COLOR_TYPE style is overridden here; every other style type goes to the
			// base class.
			if (styleType == "COLOR_TYPE")
            {
				// Green marks entries excluded from the act, that is, IsAddToAct set and false; a
				// null flag or true gets no color.
				if (!this.IsAddToAct.IsNull  && !this.IsAddToAct.Value) return "GREEN";
				return null;
            }
            return base.GetStyle(styleType, context);
		}		
		#endregion

		#region KERNEL часть
		#region Скрипты
		#endregion
		#region Списки параметров
		#endregion
		#region Строковые константы для цепочек шагов выражений
		#region Реализованные поля
		/// <summary>
		/// Уникальный идентификатор записи акта
		/// </summary>
		public static readonly StepString siaSchetActItemID = new StepString("SchetActItemID");
		/// <summary>
		/// Содержание записи
		/// </summary>
		public static readonly StepString siaDescription = new StepString("Description");


		/// <summary>
		/// признак добавления записи в акт
		/// </summary>
		public static readonly StepString siaIsAddToAct = new StepString("IsAddToAct");

		/// <summary>
		/// сумма штрафов
		/// </summary>
		public static readonly StepString siaFineSum = new StepString("FineSum");

		/// <summary>
		/// Сумма удержаний
		/// </summary>
		public static readonly StepString siaRetentionSum = new StepString("RetentionSum");

		/// <summary>
		/// Оконч. решение МЭК по случаю
		/// </summary>
		public static readonly StepString siaByMEK = new StepString("ByMEK");

		/// <summary>
		/// Классификатор создавших конфликт услуг
		/// </summary>
		public static readonly StepString sichExpertiseType = new StepString("ExpertiseType");
		/// <summary>
		/// Счет. Счет-реестр. 
		/// </summary>
		public static readonly StepString sipSchetAct = new StepString("SchetAct");

		/// <summary>
		/// Исполнение. Счет. 
		/// </summary>
		public static readonly StepString sipSchetSluchAccomplished = new StepString("SchetSluchAccomplished");

		/// <summary>
		/// Случай. Счет. 
		/// </summary>
		public static readonly StepString sipSchetSluch = new StepString("SchetSluch");

		/// <summary>
		/// Вид контроля. Сущность только для проверки.
		/// </summary>
		public static readonly StepString sipF006ControlType = new StepString("F006ControlType");
		/// <summary>
		/// Принять. Запись акта. 
		/// </summary>
		public static readonly StepString silItemAcceptedByHand = new StepString("ItemAcceptedByHand");
		/// <summary>
		/// Отказать. Запись акта. 
		/// </summary>
		public static readonly StepString silItemUnacceptedByHand = new StepString("ItemUnacceptedByHand");
		/// <summary>
		/// Указать резон. Запись акта. 
		/// </summary>
		public static readonly StepString silItemAddReasonByHand = new StepString("ItemAddReasonByHand");
		/// <summary>
		/// Изм резон. Запись акта. 
		/// </summary>
		public static readonly StepString silItemChangeReasonByHand = new StepString("ItemChangeReasonByHand");
		/// <summary>
		/// Ошибки записи акта. Запись акта. 
		/// </summary>
		public static readonly StepString sicActItemErrors = new StepString("ActItemErrors");
		/// <summary>
		/// Строка всех ошибок. Запись акта. 
		/// </summary>
		public static readonly StepString siaErrorText = new StepString("ErrorText");
		/// <summary>
		/// Строка всех Кодов. Запись акта. 
		/// </summary>
		public static readonly StepString siaErrorCodeText = new StepString("ErrorCodeText");
		/// <summary>
		/// Строка всех Кодов. Запись акта. 
		/// </summary>
		public static readonly StepString siaF014CodeText = new StepString("F014CodeText");
		/// <summary>
		/// Ошибка. Запись акта. 
		/// </summary>
		public static readonly StepString sipActItemError = new StepString("ActItemError");
		#endregion

		#region Системные поля
		#endregion

		#region Системные поля безлистовых реализаций
		#endregion
		#region Реализованные ссылки
		#endregion

		#endregion
		#endregion
	}
}
