namespace IXRARIX.Entities
{
	using System;
	using System.Runtime.Serialization;
	using GEst;
	using GEst.Common;
	using GEst.Common.Collections;
	using GEst.Common.Fields;
	using GEst.Description;
	using GEst.Expression;

	/// <summary>
	/// Платежное поручение
	/// </summary>
	[Serializable]
public class PAYMENT_ORDER : IESDataObject
	{
		#region Имена
/// <summary>
/// These names are the keys into Fields, so renaming a constant's value breaks every property that
/// reads it and any stored description that uses the same name.
/// </summary>
public	const string aPaymentOrderID = "PaymentOrderID";
public	const string aOrderDate = "OrderDate";
public	const string aIncomeDate = "IncomeDate";
public	const string aNumber = "Number";
public	const string aOrderSum = "OrderSum";
public	const string aPRED = "PRED";
public	const string aEditDate = "EditDate";
public	const string aTreasureDate = "TreasureDate";
public	const string aNumberTreasure = "NumberTreasure";
public	const string aSumSluchs = "SumSluchs";
public	const string chPAYMENT_TYPE = "PAYMENT_TYPE";
public	const string pSchet = "Schet";
public	const string pPaymentOrderPackFile = "PaymentOrderPackFile";
public	const string pFomsPayment = "FomsPayment";
public	const string pWorker = "Worker";
public	const string cPaymentsSluchs = "PaymentsSluchs";
public	const string ObjectDescription = "Платежное поручение";
public	const string _Entity = "IES.PAYMENT_ORDER";

		#endregion
		/// <summary>
		/// Типы платежей
		/// </summary>
public	static class _PAYMENT_TYPE
{
/// <summary>
/// The payment type values run from 0 to 6 and are stored in the PAYMENT_TYPE choice field as plain
/// integers.
/// </summary>
public const int _0 = 0;
public const int _1 = 1;
public const int _2 = 2;
public const int _3 = 3;
public const int _4 = 4;
public const int _5 = 5;
public const int _6 = 6;
}
		#region Атрибуты
/// <summary>
/// The StepString copies of the names are used where a path is expected, as in
/// GetRequiredAttributes and Validate below.
/// </summary>
public	static readonly StepString siaPaymentOrderID = new StepString(aPaymentOrderID);
public	static readonly StepString siaOrderDate = new StepString(aOrderDate);
public	static readonly StepString siaIncomeDate = new StepString(aIncomeDate);
public	static readonly StepString siaNumber = new StepString(aNumber);
public	static readonly StepString siaOrderSum = new StepString(aOrderSum);
public	static readonly StepString siaPRED = new StepString(aPRED);
public	static readonly StepString siaEditDate = new StepString(aEditDate);
public	static readonly StepString siaTreasureDate = new StepString(aTreasureDate);
public	static readonly StepString siaNumberTreasure = new StepString(aNumberTreasure);
public	static readonly StepString siaSumSluchs = new StepString(aSumSluchs);

		#endregion
		#region Выборы
public	static readonly StepString sichPAYMENT_TYPE = new StepString(chPAYMENT_TYPE);


		#endregion
		#region Ссылочные атрибуты
public	static readonly StepString sipSchet = new StepString(pSchet);
public	static readonly StepString sipPaymentOrderPackFile = new StepString(pPaymentOrderPackFile);
public	static readonly StepString sipFomsPayment = new StepString(pFomsPayment);
public	static readonly StepString sipWorker = new StepString(pWorker);

		#endregion
		#region Детализированные атрибуты
public	static readonly StepString sicPaymentsSluchs = new StepString(cPaymentsSluchs);

		#endregion
		#region Конструкторы

		/// <summary>
		/// Создание нового объекта класса IES.Entities.PAYMENT_ORDER
		/// </summary>
public	PAYMENT_ORDER() : base(PAYMENT_ORDER._Entity)
		{
		}

		/// <summary>
		/// Создание нового объекта на основании описания
		/// </summary>
		/// <param name="DataName">Имя описания структуры объекта</param>
protected	PAYMENT_ORDER(string DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Создание объекта из описания
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Родительский апартамент</param>
		/// <param name="pkValue">Первичный ключ</param>
protected	PAYMENT_ORDER(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Десериализатор объекта
		/// </summary>
		/// <param name="info">Данные сериализации</param>
		/// <param name="context">Контекст сериализации</param>
protected PAYMENT_ORDER(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		#region overrides

/// <summary>
/// The framework calls this to build an instance from a description, so it must return this same
/// type; otherwise the casts in GetInstance fail.
/// </summary>
protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new PAYMENT_ORDER(od, apartment, pkValue);
		}
/// <summary>
/// This keeps the DataName of the current object, so a copy made from a derived description keeps
/// that description.
/// </summary>
protected override BaseObject KernelGetObject() { return new PAYMENT_ORDER(this.DataName); }
		#endregion

		#endregion
		#region Свойства

		/// <summary>
		/// Идентификатор ПП
		/// </summary>
public	GuidField PaymentOrderID
		{
			// Each property casts the field found under its name, so the description must declare
			// that name with a matching field type or the cast throws.
			get { return (GuidField)this.Fields[aPaymentOrderID]; }
		}

		/// <summary>
		/// Дата формирования поручения
		/// </summary>
public	DateTimeField OrderDate
		{
			get { return (DateTimeField)this.Fields[aOrderDate]; }
		}

		/// <summary>
		/// Дата поступления	
		/// </summary>
public	DateTimeField IncomeDate
		{
			get { return (DateTimeField)this.Fields[aIncomeDate]; }
		}

		/// <summary>
		/// Номер платежного поручения
		/// </summary>
public	StringField Number
		{
			get { return (StringField)this.Fields[aNumber]; }
		}

		/// <summary>
		/// Сумма в рублях
		/// </summary>
public	DecimalField OrderSum
		{
			get { return (DecimalField)this.Fields[aOrderSum]; }
		}

		/// <summary>
		/// Предварительный
		/// </summary>
public	StringField PRED
		{
			get { return (StringField)this.Fields[aPRED]; }
		}

		/// <summary>
		/// Дата принятия решения о сумме платежного поручения
		/// </summary>
public	DateTimeField EditDate
		{
			get { return (DateTimeField)this.Fields[aEditDate]; }
		}

		/// <summary>
		/// Дата зачисления на счет территориального фонда
		/// </summary>
public	DateTimeField TreasureDate
		{
			get { return (DateTimeField)this.Fields[aTreasureDate]; }
		}

		/// <summary>
		/// Номер платежного поручения от казначейства
		/// </summary>
public	StringField NumberTreasure
		{
			get { return (StringField)this.Fields[aNumberTreasure]; }
		}

		/// <summary>
		/// Тип платежа
		/// </summary>
public	ChoiceField PAYMENT_TYPE
		{
			get { return (ChoiceField)this.Fields[chPAYMENT_TYPE]; }
		}


		#endregion
		#region Ссылочные атрибуты
		/// <summary>
		/// ссылка на Счет
		/// </summary>
		public SCHET Schet
		{
			// Reference properties go through Value, so a null here means the link is not set, and
			// assigning null clears it.
			get	{ return (SCHET)this.Fields[pSchet].Value; }
			set	{ this.Fields[pSchet].Value = value; }
		}

		/// <summary>
		/// ФЛК ответов на ПП
		/// </summary>
		public PAYMENT_ORDER_PACK_FILE PaymentOrderPackFile
		{
			get	{ return (PAYMENT_ORDER_PACK_FILE)this.Fields[pPaymentOrderPackFile].Value; }
			set	{ this.Fields[pPaymentOrderPackFile].Value = value; }
		}

		/// <summary>
		/// ПАКЕТ ПО-016 (_fr_pp)
		/// </summary>
		public FOMS_PAYMENT FomsPayment
		{
			get	{ return (FOMS_PAYMENT)this.Fields[pFomsPayment].Value; }
			set	{ this.Fields[pFomsPayment].Value = value; }
		}

		/// <summary>
		/// Сотрудник
		/// </summary>
		public WORKER Worker
		{
			get	{ return (WORKER)this.Fields[pWorker].Value; }
			set	{ this.Fields[pWorker].Value = value; }
		}

		#endregion
		#region Детализированные атрибуты
		/// <summary>
		/// Детализированный атрибут Строки платежного поручения
		/// </summary>
		public ChildList PaymentsSluchs
		{
			// The collection is returned as the field itself, so rows added to it belong to this
			// order and are checked by InternalValidate.
			get	{ return (ChildList)this.Fields[cPaymentsSluchs]; }
		}


		#endregion
		#region Фабрики
		/// <summary>
		/// Функция получения экземпляра объекта IES.Entities.PAYMENT_ORDER
		/// </summary>
		/// <param name="isNew">True или False. Если не указано, то равняется True</param>
		/// <param name="apartment">Родительский апартамент или null</param>
		/// <returns>Экземпляр объекта IES.Entities.PAYMENT_ORDER</returns>
public static PAYMENT_ORDER GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Without an apartment the instance comes from the global BaseObject factory; with one
			// it is created inside that apartment.
			if (apartment == null) {
				return (PAYMENT_ORDER)GEst.Common.BaseObject.
					GetInstance(_Entity, isNew);
			} else return (PAYMENT_ORDER)apartment.
					GetInstance(_Entity, isNew);
		}

/// <summary>
/// This overload loads by primary key rather than creating, and it is chosen whenever the first
/// argument is not a bool.
/// </summary>
public static PAYMENT_ORDER GetInstance(object primaryKey, Apartment apartment = null) {
			if (apartment == null) {
				return (PAYMENT_ORDER)GEst.Common.BaseObject.
					GetInstance(_Entity, primaryKey);
			} else return (PAYMENT_ORDER)apartment.
					GetInstance(_Entity, primaryKey);
		}
		#endregion

		#region Инициализация
protected override void Initialize() {
			base.Initialize();
			// A new order starts with a sum of 0 instead of an empty value, so totals and checks
			// see a number from the start.
			this.OrderSum.Value = 0.0M;
		}
		#endregion

		#region Проверки

		/// <summary>
		/// The response file and invoice links are required only when a command is checked; in
		/// other contexts an order without them can still be saved as a draft.
		/// </summary>
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context) {
			PathsCollection result = base.GetRequiredAttributes(context);
			if (context is CommandValidationContext) {
				result.Add(sipPaymentOrderPackFile);
				result.Add(sipSchet);
			}
			return result;
		}

protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			ValidateErrorsCollection errors = base.InternalValidate(context);
			// Детализированный атрибут
			this.Validate(context, sicPaymentsSluchs, errors);
			return errors;
		}
		#endregion

	}
}
