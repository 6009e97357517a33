using System;
using GEst;
using GEst.Description;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Запись счета по МТР
	/// </summary>
	[Serializable]
	public class MTR_SCHET_ZAP : SCHET_ZAP
	{
		#region Создание класса
		/// <summary>
		/// Код атрибута DSCHET_MO
		/// </summary>
		public const string aDSCHET_MO = "DSCHET_MO";
		/// <summary>
		/// Код атрибута NSCHET_MO
		/// </summary>
		public const string aNSCHET_MO = "NSCHET_MO";
		/// <summary>
		/// Код атрибута YEAR_MO
		/// </summary>
		public const string aYEAR_MO = "YEAR_MO";
		/// <summary>
		/// Шифр атрибута MONTH_MO
		/// </summary>
		public const string chMONTH_MO = "MONTH_MO";
		/// <summary>
		/// Шифр коллекции объекта "Ошибки в счете по МТР (MTR_SCHET_ZAP_ERROR)"
		/// </summary>
		public const string cMtrSchetZapErrors = "MtrSchetZapErrors";
		/// <summary>
		/// Наименование класса объектов
		/// </summary>
		public new const string ObjectDescription = "Запись счета по МТР";
		/// <summary>
		/// Имя сущности
		/// </summary>
		public new const string _Entity = "IES.MTR_SCHET_ZAP";
		#endregion
		#region Конструкторы класса
		/// <summary>
		/// Конструктор
		/// </summary>
		public MTR_SCHET_ZAP() : base("IES.MTR_SCHET_ZAP")
		{
		}
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="DataName"></param>
		protected MTR_SCHET_ZAP(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		protected MTR_SCHET_ZAP(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Конструктор для сериализации
		/// </summary>
		protected MTR_SCHET_ZAP(
			System.Runtime.Serialization.SerializationInfo info, 
			System.Runtime.Serialization.StreamingContext context) 
			: base(info, context)
		{
		}
		#endregion
		#region Перегрузки методов GEst.BaseObject
		/// <summary>
		/// Возвращает новый объект в указанном квартире без регистрации его в фабрике
		/// </summary>
		/// <param name="od">Дескриптор сущности</param>
		/// <param name="apartment">Квартира, в которую помещается объект</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		/// <returns>Возвращает новый объект в указанном квартире без регистрации его в фабрике</returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Factory hook; MTR_SCHET_OUT_ZAP overrides it again, so each level must return its
			// own type.
			return new MTR_SCHET_ZAP(od, apartment, pkValue);
		}
		/// <summary>
		/// Возвращает новый объект без перегрузки значений дескриптора по умолчанию.
		/// </summary>
		/// <returns>Возвращает новый объект без перегрузки значений дескриптора по умолчанию.</returns>
		protected override BaseObject KernelGetObject()
		{
			// Keeps DataName so the derived outgoing record is recreated under its own entity
			// name.
			return new MTR_SCHET_ZAP(DataName);
		}
		#endregion
		#region Атрибуты класса
		/// <summary>
		/// Атрибут "Дата МТР"
		/// </summary>
		public DateTimeField DSCHET_MO
		{ 
			get { return (DateTimeField)Fields[aDSCHET_MO]; }
		}
		/// <summary>
		/// Атрибут "Номер МТР"
		/// </summary>
		public StringField NSCHET_MO
		{ 
			// Kept as a string, so leading zeros or letters in the number survive.
			get { return (StringField)Fields[aNSCHET_MO]; }
		}
		/// <summary>
		/// Атрибут "Отчётный год"
		/// </summary>
		public IntField YEAR_MO
		{ 
			get { return (IntField)Fields[aYEAR_MO]; }
		}
		/// <summary>
		/// Атрибут "Отчётный месяц"
		/// </summary>
		public ChoiceField MONTH_MO
		{ 
			// Choice field whose domain is 1 to 12, listed in _MONTH_MO below.
			get { return (ChoiceField)Fields[chMONTH_MO]; }
		}
		#endregion
		#region Комментарии к атрибуту MONTH_MO
		/// <summary>
		/// Значения домена атрибута "Отчётный месяц"
		/// </summary>
		public static class _MONTH_MO
		{
			/// <summary>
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
		#endregion
		#region Коллекции класса
		/// <summary>
		/// Атрибут "Шифр коллекции объекта "Ошибки в счете по МТР (MTR_SCHET_ZAP_ERROR)""
		/// </summary>
		public ChildList MtrSchetZapErrors
		{
			// Any entry here makes the record show red in GetStyle.
			get { return (ChildList)Fields[cMtrSchetZapErrors]; }
		}
		#endregion
		#region Статические методы
		/// <summary>
		/// Возвращает экземпляр объекта класса "Запись счета по МТР"
		/// </summary>
		/// <param name="isNew">Признак нового объекта</param>
		/// <param name="apartment">Квартира</param>
		/// <returns>Экземпляр объекта класса "Запись счета по МТР"</returns>
		public new static MTR_SCHET_ZAP GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Hides SCHET_ZAP.GetInstance; MTR_SCHET_OUT_ZAP hides this one again in turn.
			if(apartment == null)
			{
				return (MTR_SCHET_ZAP)BaseObject.GetInstance(_Entity, isNew);
			}
			return (MTR_SCHET_ZAP)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Возвращает экземпляр объекта класса "Запись счета по МТР"
		/// </summary>
		/// <param name="primaryKey">Первичный ключ объекта</param>
		/// <param name="apartment">Квартира</param>
		/// <returns>Экземпляр объекта класса "Запись счета по МТР"</returns>
		public new static MTR_SCHET_ZAP GetInstance(object primaryKey, Apartment apartment = null)
		{
			if(apartment == null)
			{
				return (MTR_SCHET_ZAP)BaseObject.GetInstance(_Entity, primaryKey);
			}
			return (MTR_SCHET_ZAP)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion
		#region Шаги пути
		/// <summary>
		/// Шаг пути для атрибута "Дата МТР"
		/// </summary>
		public static readonly StepString siaDSCHET_MO = new StepString("DSCHET_MO");
		/// <summary>
		/// Шаг пути для атрибута "Номер МТР"
		/// </summary>
		public static readonly StepString siaNSCHET_MO = new StepString("NSCHET_MO");
		/// <summary>
		/// Шаг пути для атрибута "Отчётный год"
		/// </summary>
		public static readonly StepString siaYEAR_MO = new StepString("YEAR_MO");
		/// <summary>
		/// Шаг пути для атрибута "Отчётный месяц"
		/// </summary>
		public static readonly StepString sichMONTH_MO = new StepString("MONTH_MO");
		
		/// <summary>
		/// Шаг пути для коллекции объекта "Ошибки в счете по МТР (MTR_SCHET_ZAP_ERROR)"
		/// </summary>
		public static readonly StepString sicMtrSchetZapErrors = new StepString("MtrSchetZapErrors");
		#endregion
		#region Атрибуты необходимые методам
		/// <summary>
		/// Добавляет в перечень атрибутов, необходимых для работы методов.
		/// </summary>
		/// <param name="context">Контекст сценария, для которого запрашиваются необходимые атрибуты.</param>
		/// <returns>Набор описателей атрибутов и путей.</returns>
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			PathsCollection ret = base.GetRequiredAttributes(context);
			// Command checks read RealType of an outgoing invoice, so it is preloaded through a
			// cast to MTR_SCHET_OUT.
			if (context is CommandValidationContext)
			{
				ret.Add(new Path(SCHET_ZAP.sipSchet, new StepAs("IES.MTR_SCHET_OUT"), MTR_SCHET_OUT.sichRealType));
			}
			// The colour rule in GetStyle counts the errors and the act items of the cases, so
			// both must be loaded here.
			if (context is StyleContext)
			{
				StyleContext style = (StyleContext)context;
				if (style.StyleType == "COLOR_TYPE")
				{
					// Loads act items for all cases, though GetStyle looks only at the first one.
					ret.Add(new Path(SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicOuterActItems));
					ret.Add(new Path(MTR_SCHET_ZAP.sicMtrSchetZapErrors));
				}
			}
			return ret;
		}
		#endregion
		#region Стили

		/// <summary>
		/// Возвращает стиль применяемый для выделения объекта.
		/// </summary>
		/// <param name="styleType">Тип стиля. COLOR_TYPE - Стиль цвета фона строки. </param>
		/// <param name="context">Контекст применения стиля.</param>
		/// <returns></returns>
		public override string GetStyle(string styleType, string context)
		{
			// A style from the base takes priority; the red checks run only when the base returns
			// null.
			string _ret = base.GetStyle(styleType, context);
			if (_ret == null)
			{
				if (styleType == "COLOR_TYPE")
				{
					// Record errors win over case checks; an empty collection moves on to the
					// first case.
					if (this.MtrSchetZapErrors.Count > 0)
					{
						return "RED";
					}
					else if (this.SchetSluchs.Count > 0)
					{
						// Only the first case is checked; act items on later cases do not colour
						// the row. The cast throws if that case is not an MTR_SCHET_SLUCH.
						MTR_SCHET_SLUCH sluch = (MTR_SCHET_SLUCH)this.SchetSluchs[0];
						// A first case with no SchetSluchAccomplished leaves the row uncoloured.
						if (sluch.SchetSluchAccomplished != null && sluch.SchetSluchAccomplished.OuterActItems.Count > 0)
						{
							return "RED";
						}
					}
				}
			}
			// Null when nothing matched, leaving the row uncoloured.
			return _ret;
		}
		#endregion
	}
}
