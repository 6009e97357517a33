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
	/// Запись исходящего счета МТР
	/// </summary>
	[Serializable]
	public class MTR_SCHET_OUT_ZAP : MTR_SCHET_ZAP
	{
		#region Создание класса
		/// <summary>
		/// Путь к сведениям об оказанной медицинской помощи
		/// </summary>
		public const string pOmsSchetZap = "OmsSchetZap";
		/// <summary>
		/// Наименование класса объектов
		/// </summary>
		public new const string ObjectDescription = "Запись исходящего счета МТР";
		/// <summary>
		/// Имя сущности
		/// </summary>
		public new const string _Entity = "IES.MTR_SCHET_OUT_ZAP";
		#endregion
		#region Конструкторы класса
		/// <summary>
		/// Конструктор
		/// </summary>
		public MTR_SCHET_OUT_ZAP() : base("IES.MTR_SCHET_OUT_ZAP")
		{
		}
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="DataName"></param>
		protected MTR_SCHET_OUT_ZAP(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		protected MTR_SCHET_OUT_ZAP(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Конструктор для сериализации
		/// </summary>
		protected MTR_SCHET_OUT_ZAP(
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
			// Must return this exact type, otherwise objects loaded for "IES.MTR_SCHET_OUT_ZAP"
			// would lose the OmsSchetZap path accessor.
			return new MTR_SCHET_OUT_ZAP(od, apartment, pkValue);
		}
		/// <summary>
		/// Возвращает новый объект без перегрузки значений дескриптора по умолчанию.
		/// </summary>
		/// <returns>Возвращает новый объект без перегрузки значений дескриптора по умолчанию.</returns>
		protected override BaseObject KernelGetObject()
		{
			// Passes on DataName so a derived entity is recreated under its own name rather than
			// this class's.
			return new MTR_SCHET_OUT_ZAP(DataName);
		}
		#endregion
		#region Атрибуты класса
		/// <summary>
		/// Путь "Сведения об оказанной медицинской помощи"
		/// </summary>
		public OMS_SCHET_ZAP OmsSchetZap
		{
			// Returns null when the record is not linked to care information; the cast throws if
			// the path holds another type.
			get { return (OMS_SCHET_ZAP)Fields[pOmsSchetZap].Value; }
			set { Fields[pOmsSchetZap].Value = value; }
		}

		#endregion
		#region Статические методы
		/// <summary>
		/// Возвращает экземпляр объекта класса "Запись исходящего счета МТР"
		/// </summary>
		/// <param name="isNew">Признак нового объекта</param>
		/// <param name="apartment">Квартира</param>
		/// <returns>Экземпляр объекта класса "Запись исходящего счета МТР"</returns>
		public new static MTR_SCHET_OUT_ZAP GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// The "new" modifier hides the base MTR_SCHET_ZAP.GetInstance; calling through a
			// base-typed reference would create the base entity instead.
			if(apartment == null)
			{
				return (MTR_SCHET_OUT_ZAP)BaseObject.GetInstance(_Entity, isNew);
			}
			return (MTR_SCHET_OUT_ZAP)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Возвращает экземпляр объекта класса "Запись исходящего счета МТР"
		/// </summary>
		/// <param name="primaryKey">Первичный ключ объекта</param>
		/// <param name="apartment">Квартира</param>
		/// <returns>Экземпляр объекта класса "Запись исходящего счета МТР"</returns>
		public new static MTR_SCHET_OUT_ZAP GetInstance(object primaryKey, Apartment apartment = null)
		{
			if(apartment == null)
			{
				// Uses _Entity of this class, so the key is looked up as "IES.MTR_SCHET_OUT_ZAP",
				// not as the base record entity.
				return (MTR_SCHET_OUT_ZAP)BaseObject.GetInstance(_Entity, primaryKey);
			}
			return (MTR_SCHET_OUT_ZAP)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion
		#region Шаги пути
		/// <summary>
		///  Шаг пути для пути "Сведения об оказанной медицинской помощи"
		/// </summary>
		public static readonly StepString sipOmsSchetZap = new StepString("OmsSchetZap");
		#endregion
	}
}
