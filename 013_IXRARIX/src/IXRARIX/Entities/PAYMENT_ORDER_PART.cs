namespace IXRARIX.Entities
{
	using System;
	using System.Runtime.Serialization;
	using GEst;
	using GEst.Common;
	using GEst.Common.Fields;
	using GEst.Description;
	using GEst.Expression;

	/// <summary>
	/// Сумма платежного поручения по условию оказания МП	
	/// </summary>
	[Serializable]
public class PAYMENT_ORDER_PART : IESDataObject
	{
		#region Имена
/// <summary>
/// These names must match the attribute names in the entity description, because the properties
/// look up their fields by them.
/// </summary>
public	const string aPaymentOrderPartID = "PaymentOrderPartID";
public	const string aSUMMA_U = "SUMMA_U";
public	const string pV006MedicalTerms = "V006MedicalTerms";
public	const string pPaymentOrder = "PaymentOrder";
public	const string ObjectDescription = "Сумма платежного поручения по условию оказания МП";
public	const string _Entity = "IES.PAYMENT_ORDER_PART";

		#endregion
		#region Атрибуты
public	static readonly StepString siaPaymentOrderPartID = new StepString(aPaymentOrderPartID);
public	static readonly StepString siaSUMMA_U = new StepString(aSUMMA_U);

		#endregion
		#region Ссылочные атрибуты
public	static readonly StepString sipV006MedicalTerms = new StepString(pV006MedicalTerms);
public	static readonly StepString sipPaymentOrder = new StepString(pPaymentOrder);

		#endregion
		#region Конструкторы

		/// <summary>
		/// Создание нового объекта класса IES.Entities.PAYMENT_ORDER_PART
		/// </summary>
public PAYMENT_ORDER_PART() : base(PAYMENT_ORDER_PART._Entity)
{
}

		/// <summary>
		/// Создание нового объекта на основании описания
		/// </summary>
		/// <param name="DataName">Имя описания структуры объекта</param>
protected	PAYMENT_ORDER_PART(string DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Создание объекта из описания
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Родительский апартамент</param>
		/// <param name="pkValue">Первичный ключ</param>
protected	PAYMENT_ORDER_PART(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Десериализатор объекта
		/// </summary>
		/// <param name="info">Данные сериализации</param>
		/// <param name="context">Контекст сериализации</param>
protected PAYMENT_ORDER_PART(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		#region overrides

/// <summary>
/// The framework uses this to create a part from its description, so it must return a
/// PAYMENT_ORDER_PART for the casts in GetInstance to work.
/// </summary>
protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new PAYMENT_ORDER_PART(od, apartment, pkValue);
		}
protected override BaseObject KernelGetObject() { return new PAYMENT_ORDER_PART(this.DataName); }
		#endregion

		#endregion
		#region Свойства

		/// <summary>
		/// Идентификатор строки суммы платежного поручения
		/// </summary>
public	GuidField PaymentOrderPartID
		{
			get { return (GuidField)this.Fields[aPaymentOrderPartID]; }
		}


		/// <summary>
		/// Суммы требований на оплату МП
		/// </summary>
public	DecimalField SUMMA_U
		{
			// The sum is read through the field; unlike PAYMENT_ORDER there is no Initialize
			// override here, so a new part gets no preset value for it in this class.
			get { return (DecimalField)this.Fields[aSUMMA_U]; }
		}

		#region Ссылочные атрибуты
		/// <summary>
		/// ссылка на Условия оказания медицинской помощи
		/// </summary>
		public V006_MEDICAL_TERMS V006MedicalTerms
		{
			get	{ return (V006_MEDICAL_TERMS)this.Fields[pV006MedicalTerms].Value; }
			set	{ this.Fields[pV006MedicalTerms].Value = value; }
		}

		/// <summary>
		/// ссылка на Платежное поручение
		/// </summary>
		public PAYMENT_ORDER PaymentOrder
		{
			// This link ties the part to its order; clearing it leaves the sum attached to no
			// order.
			get	{ return (PAYMENT_ORDER)this.Fields[pPaymentOrder].Value; }
			set	{ this.Fields[pPaymentOrder].Value = value; }
		}


		#endregion

		#endregion
		#region Фабрики
		/// <summary>
		/// Функция получения экземпляра объекта IES.Entities.PAYMENT_ORDER_PART
		/// </summary>
		/// <param name="isNew">True или False. Если не указано, то равняется True</param>
		/// <param name="apartment">Родительский апартамент или null</param>
		/// <returns>Экземпляр объекта IES.Entities.PAYMENT_ORDER_PART</returns>
public static PAYMENT_ORDER_PART GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// With a null apartment the part is created through the global factory, otherwise
			// inside the given apartment.
			if (apartment == null) {
				return (PAYMENT_ORDER_PART)GEst.Common.BaseObject.
					GetInstance(_Entity, isNew);
			} else return (PAYMENT_ORDER_PART)apartment.
					GetInstance(_Entity, isNew);
		}

/// <summary>
/// This overload loads an existing part by key, and it is chosen whenever the first argument is not
/// a bool.
/// </summary>
public static PAYMENT_ORDER_PART GetInstance(object primaryKey, Apartment apartment = null) {
			if (apartment == null) {
				return (PAYMENT_ORDER_PART)GEst.Common.BaseObject.
					GetInstance(_Entity, primaryKey);
			} else return (PAYMENT_ORDER_PART)apartment.
					GetInstance(_Entity, primaryKey);
		}
		#endregion

	}
}
