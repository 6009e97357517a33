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
	/// Ошибки по записи счета
	/// </summary>
	[Serializable]
	public class MTR_SCHET_ZAP_ERROR : IESDataObject
	{
		#region Создание класса
		/// <summary>
		/// Код атрибута MtrSchetZapErrorID
		/// </summary>
		public const string aMtrSchetZapErrorID = "MtrSchetZapErrorID";
		/// <summary>
		/// Код атрибута OSHIB
		/// </summary>
		public const string aOSHIB = "OSHIB";
		/// <summary>
		/// Код атрибута IM_POL
		/// </summary>
		public const string aIM_POL = "IM_POL";
		/// <summary>
		/// Код атрибута Comment
		/// </summary>
		public const string aComment = "Comment";
		/// <summary>
		/// Код атрибута BAS_EL
		/// </summary>
		public const string aBAS_EL = "BAS_EL";
		/// <summary>
		/// Путь к записи в счете по МТР
		/// </summary>
		public const string pMtrSchetZap = "MtrSchetZap";
		/// <summary>
		/// Наименование класса объектов
		/// </summary>
		public new const string ObjectDescription = "Ошибки по записи счета";
		/// <summary>
		/// Имя сущности
		/// </summary>
		public new const string _Entity = "IES.MTR_SCHET_ZAP_ERROR";
		#endregion
		#region Конструкторы класса
		/// <summary>
		/// Конструктор
		/// </summary>
		public MTR_SCHET_ZAP_ERROR() : base("IES.MTR_SCHET_ZAP_ERROR")
		{
		}
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="DataName"></param>
		protected MTR_SCHET_ZAP_ERROR(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		protected MTR_SCHET_ZAP_ERROR(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Конструктор для сериализации
		/// </summary>
		protected MTR_SCHET_ZAP_ERROR(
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
			// Factory hook that keeps loaded errors typed as MTR_SCHET_ZAP_ERROR.
			return new MTR_SCHET_ZAP_ERROR(od, apartment, pkValue);
		}
		/// <summary>
		/// Возвращает новый объект без перегрузки значений дескриптора по умолчанию.
		/// </summary>
		/// <returns>Возвращает новый объект без перегрузки значений дескриптора по умолчанию.</returns>
		protected override BaseObject KernelGetObject()
		{
			// Reuses DataName so subclasses keep their own entity name.
			return new MTR_SCHET_ZAP_ERROR(DataName);
		}
		#endregion
		#region Атрибуты класса
		/// <summary>
		/// Атрибут "Идентификатор ошибки МТР"
		/// </summary>
		public GuidField MtrSchetZapErrorID
		{ 
			get { return (GuidField)Fields[aMtrSchetZapErrorID]; }
		}
		/// <summary>
		/// Атрибут "OSHIB"
		/// </summary>
		public StringField OSHIB
		{ 
			get { return (StringField)Fields[aOSHIB]; }
		}
		/// <summary>
		/// Атрибут "IM_POL"
		/// </summary>
		public StringField IM_POL
		{ 
			get { return (StringField)Fields[aIM_POL]; }
		}
		/// <summary>
		/// Атрибут "Описание ошибки"
		/// </summary>
		public StringField Comment
		{ 
			// Human-readable text that goes with the OSHIB code; the two are stored separately and
			// nothing here keeps them in step.
			get { return (StringField)Fields[aComment]; }
		}
		/// <summary>
		/// Атрибут "BAS_EL"
		/// </summary>
		public StringField BAS_EL
		{ 
			get { return (StringField)Fields[aBAS_EL]; }
		}
		#endregion
		#region Пути класса
		/// <summary>
		/// Путь "Путь к записи в счете по МТР"
		/// </summary>
		public MTR_SCHET_ZAP MtrSchetZap
		{
			// Owning record; its error collection is what makes that record show red.
			get { return (MTR_SCHET_ZAP)Fields[pMtrSchetZap].Value; }
			set { Fields[pMtrSchetZap].Value = value; }
		}

		#endregion
		#region Статические методы
		/// <summary>
		/// Возвращает экземпляр объекта класса "Ошибки по записи счета"
		/// </summary>
		/// <param name="isNew">Признак нового объекта</param>
		/// <param name="apartment">Квартира</param>
		/// <returns>Экземпляр объекта класса "Ошибки по записи счета"</returns>
		public static MTR_SCHET_ZAP_ERROR GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Without an apartment the global factory supplies the instance.
			if(apartment == null)
			{
				return (MTR_SCHET_ZAP_ERROR)BaseObject.GetInstance(_Entity, isNew);
			}
			return (MTR_SCHET_ZAP_ERROR)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Возвращает экземпляр объекта класса "Ошибки по записи счета"
		/// </summary>
		/// <param name="primaryKey">Первичный ключ объекта</param>
		/// <param name="apartment">Квартира</param>
		/// <returns>Экземпляр объекта класса "Ошибки по записи счета"</returns>
		public static MTR_SCHET_ZAP_ERROR GetInstance(object primaryKey, Apartment apartment = null)
		{
			if(apartment == null)
			{
				// The key is looked up under "IES.MTR_SCHET_ZAP_ERROR"; the cast throws for
				// another entity type.
				return (MTR_SCHET_ZAP_ERROR)BaseObject.GetInstance(_Entity, primaryKey);
			}
			return (MTR_SCHET_ZAP_ERROR)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion
		#region Шаги пути
		/// <summary>
		/// Шаг пути для атрибута "Идентификатор ошибки МТР"
		/// </summary>
		public static readonly StepString siaMtrSchetZapErrorID = new StepString("MtrSchetZapErrorID");
		/// <summary>
		/// Шаг пути для атрибута "OSHIB"
		/// </summary>
		public static readonly StepString siaOSHIB = new StepString("OSHIB");
		/// <summary>
		/// Шаг пути для атрибута "IM_POL"
		/// </summary>
		public static readonly StepString siaIM_POL = new StepString("IM_POL");
		/// <summary>
		/// Шаг пути для атрибута "Описание ошибки"
		/// </summary>
		public static readonly StepString siaComment = new StepString("Comment");
		/// <summary>
		/// Шаг пути для атрибута "BAS_EL"
		/// </summary>
		public static readonly StepString siaBAS_EL = new StepString("BAS_EL");
		
		/// <summary>
		///  Шаг пути для пути "Путь к записи в счете по МТР"
		/// </summary>
		public static readonly StepString sipMtrSchetZap = new StepString("MtrSchetZap");
		#endregion
	}
}
