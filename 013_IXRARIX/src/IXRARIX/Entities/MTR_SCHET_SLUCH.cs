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
	/// Случай оказания медицинской помощи по МТР
	/// </summary>
	[Serializable]
	public class MTR_SCHET_SLUCH : SCHET_SLUCH
	{
		#region Создание класса
		/// <summary>
		/// Код атрибута DISP
		/// </summary>
		public const string aDISP = "DISP";
		
		/// <summary>
		/// Путь к сведениям об оказанной медицинской помощи
		/// </summary>
		public const string pOmsSchetSluch = "OmsSchetSluch";
		/// <summary>
		/// Путь к случаю оказания медицинской помощи по МПР из заключения об оказании МПР
		/// </summary>
		public const string pCorrectedSchetSluchFromAct = "CorrectedSchetSluchFromAct";
		/// <summary>
		/// Обратный путь к результативности оказанной медицинской помощи
		/// </summary>
		public const string lSchetResults = "SchetResults";
		/// <summary>
		/// Обратный путь к результативности оказанной медицинской помощи
		/// </summary>
		public const string lSchetResultsSluchMain = "SchetResultsSluchMain";
		/// <summary>
		/// Шифр коллекции ошибок объекта "Ошибки по случаю оказания МПР на стороне ФОМС (ITOGI_SLUCH_ALRITO_ERROR)"
		/// </summary>
		public const string cOuterErrorSls = "OuterErrorSls";
		/// <summary>
		/// Наименование класса объектов
		/// </summary>
		public new const string ObjectDescription = "Случай оказания медицинской помощи по МТР";
		/// <summary>
		/// Имя сущности
		/// </summary>
		public new const string _Entity = "IES.MTR_SCHET_SLUCH";
		#endregion
		#region Конструкторы класса
		/// <summary>
		/// Конструктор
		/// </summary>
		public MTR_SCHET_SLUCH() : base("IES.MTR_SCHET_SLUCH")
		{
		}
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="DataName"></param>
		protected MTR_SCHET_SLUCH(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		protected MTR_SCHET_SLUCH(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Конструктор для сериализации
		/// </summary>
		protected MTR_SCHET_SLUCH(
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
			// Factory hook that keeps loaded cases typed as MTR_SCHET_SLUCH, which GetStyle and
			// the casts elsewhere rely on.
			return new MTR_SCHET_SLUCH(od, apartment, pkValue);
		}
		/// <summary>
		/// Возвращает новый объект без перегрузки значений дескриптора по умолчанию.
		/// </summary>
		/// <returns>Возвращает новый объект без перегрузки значений дескриптора по умолчанию.</returns>
		protected override BaseObject KernelGetObject()
		{
			// Keeps the current DataName so subclasses are recreated under their own entity name.
			return new MTR_SCHET_SLUCH(DataName);
		}
		#endregion
		#region Атрибуты класса
		/// <summary>
		/// Атрибут "Диспансерное наблюдение"
		/// </summary>
		public IntField DISP
		{ 
			// Integer code, not a flag; its range is set by the descriptor, not here.
			get { return (IntField)Fields[aDISP]; }
		}
		/// <summary>
		/// Путь "Сведения об оказанной медицинской помощи"
		/// </summary>
		public OMS_SCHET_SLUCH OmsSchetSluch
		{
			get { return (OMS_SCHET_SLUCH)Fields[pOmsSchetSluch].Value; }
			set { Fields[pOmsSchetSluch].Value = value; }
		}

		/// <summary>
		/// Путь "Случай оказания медицинской помощи по МПР из заключения об оказании МПР"
		/// </summary>
		public MTR_SCHET_SLUCH CorrectedSchetSluchFromAct
		{
			// Points at another case of the same type; null when no correction from an act exists.
			get { return (MTR_SCHET_SLUCH)Fields[pCorrectedSchetSluchFromAct].Value; }
			set { Fields[pCorrectedSchetSluchFromAct].Value = value; }
		}

		/// <summary>
		/// Обратный путь "Результативность оказанной медицинской помощи"
		/// </summary>
		public SCHET_RESULTS SchetResults
		{
			// SchetResults and SchetResultsSluchMain are two distinct back paths to results; the
			// same case can appear through either.
			get { return (SCHET_RESULTS)Fields[lSchetResults].Value; }
			set { Fields[lSchetResults].Value = value; }
		}

		/// <summary>
		/// Обратный путь "Результативность оказанной медицинской помощи"
		/// </summary>
		public SCHET_RESULTS SchetResultsSluchMain
		{
			get { return (SCHET_RESULTS)Fields[lSchetResultsSluchMain].Value; }
			set { Fields[lSchetResultsSluchMain].Value = value; }
		}

		/// <summary>
		/// Атрибут "Шифр коллекции ошибок объекта "Ошибки по случаю оказания МПР на стороне ФОМС (ITOGI_SLUCH_ALRITO_ERROR)""
		/// </summary>
		public ChildList OuterErrorSls
		{
			// The cast assumes the descriptor declares OuterErrorSls as a child collection.
			get { return (ChildList)Fields[cOuterErrorSls]; }
		}

		#endregion
		#region Статические методы
		/// <summary>
		/// Возвращает экземпляр объекта класса "Случай оказания медицинской помощи по МТР"
		/// </summary>
		/// <param name="isNew">Признак нового объекта</param>
		/// <param name="apartment">Квартира</param>
		/// <returns>Экземпляр объекта класса "Случай оказания медицинской помощи по МТР"</returns>
		public static MTR_SCHET_SLUCH GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if(apartment == null)
			{
				return (MTR_SCHET_SLUCH)BaseObject.GetInstance(_Entity, isNew);
			}
			return (MTR_SCHET_SLUCH)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Возвращает экземпляр объекта класса "Случай оказания медицинской помощи по МТР"
		/// </summary>
		/// <param name="primaryKey">Первичный ключ объекта</param>
		/// <param name="apartment">Квартира</param>
		/// <returns>Экземпляр объекта класса "Случай оказания медицинской помощи по МТР"</returns>
		public static MTR_SCHET_SLUCH GetInstance(object primaryKey, Apartment apartment = null)
		{
			if(apartment == null)
			{
				return (MTR_SCHET_SLUCH)BaseObject.GetInstance(_Entity, primaryKey);
			}
			return (MTR_SCHET_SLUCH)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion
		#region Шаги пути
		/// <summary>
		/// Шаг пути для атрибута "Диспансерное наблюдение"
		/// </summary>
		public static readonly StepString siaDISP = new StepString("DISP");
		
		/// <summary>
		///  Шаг пути для пути "Сведения об оказанной медицинской помощи"
		/// </summary>
		public static readonly StepString sipOmsSchetSluch = new StepString("OmsSchetSluch");
		/// <summary>
		///  Шаг пути для пути "Случай оказания медицинской помощи по МПР из заключения об оказании МПР"
		/// </summary>
		public static readonly StepString sipCorrectedSchetSluchFromAct = new StepString("CorrectedSchetSluchFromAct");
		/// <summary>
		/// Шаг пути для обратного пути "Результативность оказанной медицинской помощи"
		/// </summary>
		/// <remarks>
		/// Для доступа к экземпляру объекта, получаемого по данному шагу пути в наборе экземпляров объектов, необходимо установить свойство PredefinedObject
		/// в соответствии с типом объекта.
		/// Например: BackPath.PredefinedObject = typeof(MTR_SCHET_SLUCH).FullName;
		/// </remarks>
		public static readonly StepString silSchetResults = new StepString("SchetResults");
		/// <summary>
		/// Шаг пути для обратного пути "Результативность оказанной медицинской помощи"
		/// </summary>
		/// <remarks>
		/// Для доступа к экземпляру объекта, получаемого по данному шагу пути в наборе экземпляров объектов, необходимо установить свойство PredefinedObject
		/// в соответствии с типом объекта.
		/// Например: BackPath.PredefinedObject = typeof(MTR_SCHET_SLUCH).FullName;
		/// </remarks>
		public static readonly StepString silSchetResultsSluchMain = new StepString("SchetResultsSluchMain");
		
		/// <summary>
		/// Шаг пути для атрибута "Шифр коллекции ошибок объекта "Ошибки по случаю оказания МПР на стороне ФОМС (ITOGI_SLUCH_ALRITO_ERROR)""
		/// </summary>
		public static readonly StepString sicOuterErrorSls = new StepString("OuterErrorSls");
		#endregion
		#region Атрибуты необходимые методам
		/// <summary>
		/// Добавляет в перечень атрибутов, необходимых для работы методов.
		/// </summary>
		/// <param name="context">Контекст сценария, для которого запрашиваются необходимые атрибуты.</param>
		/// <returns>Набор описателей атрибутов и путей.</returns>
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			// Base paths come first; the additions below only extend them for the colour style.
			PathsCollection ret = base.GetRequiredAttributes(context);

			// Other contexts get the base set unchanged.
			if (context is StyleContext)
			{
				StyleContext style = (StyleContext)context;
				// Only the row colour needs these paths; other style types fall through with the
				// base set.
				if (style.StyleType == "COLOR_TYPE")
				{
					// Preloads RealType through a cast to MTR_SCHET_OUT so GetStyle can read it
					// without extra loads; for an invoice of another type the step yields nothing.
					ret.Add(new Path(MTR_SCHET_SLUCH.sipSchetZap, MTR_SCHET_ZAP.sipSchet, new StepAs("IES.MTR_SCHET_OUT"), MTR_SCHET_OUT.sichRealType));
					// Both Corrected flags are read in GetStyle, so both must be requested here;
					// dropping one leaves it unloaded when the colour is computed.
					ret.Add(new Path(MTR_SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sichCorrected));
					ret.Add(MTR_SCHET_SLUCH.sichCorrected);
				}
			}
			// Returns the same collection the base produced, extended in place.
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
			// Only cases inside an outgoing invoice can turn blue; others go straight to the base
			// style. SchetZap is dereferenced without a null check, so the case must belong to a
			// record.
			if (SchetZap.Schet is MTR_SCHET_OUT)
			{
				if (styleType == "COLOR_TYPE")
				{
					// Отобразим в синем
					MTR_SCHET_OUT schetOut = (MTR_SCHET_OUT)SchetZap.Schet;
					// Blue needs RealType 1 and a non-zero Corrected on the case or on its
					// accomplished case; e.g. RealType 1, Corrected 0, accomplished Corrected 1
					// gives "BLUE".
					if (schetOut.RealType.Value == 1
						&& (this.Corrected.Value != 0 || this.SchetSluchAccomplished.Corrected.Value != 0))
					{
						return "BLUE";
					}
				}
			}
			// Reached for every other combination, including a non-colour style type on an
			// outgoing invoice.
			return base.GetStyle(styleType, context);
		}
		#endregion
	}
}
