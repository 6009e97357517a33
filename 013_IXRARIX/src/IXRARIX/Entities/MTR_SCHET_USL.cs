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
	/// Услуга по случаю в реестре по МТР
	/// </summary>
	[Serializable]
	public class MTR_SCHET_USL : SCHET_USL
	{
		#region Создание класса
		
		/// <summary>
		/// Наименование класса объектов
		/// </summary>
		public new const string ObjectDescription = "Услуга по случаю в реестре по МТР";
		/// <summary>
		/// Имя сущности
		/// </summary>
		public new const string _Entity = "IES.MTR_SCHET_USL";
		#endregion
		#region Конструкторы класса
		/// <summary>
		/// Конструктор
		/// </summary>
		public MTR_SCHET_USL() : base("IES.MTR_SCHET_USL")
		{
		}
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="DataName"></param>
		protected MTR_SCHET_USL(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		protected MTR_SCHET_USL(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Конструктор для сериализации
		/// </summary>
		protected MTR_SCHET_USL(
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
			// Factory hook that keeps loaded services typed as MTR_SCHET_USL rather than the base
			// SCHET_USL.
			return new MTR_SCHET_USL(od, apartment, pkValue);
		}
		/// <summary>
		/// Возвращает новый объект без перегрузки значений дескриптора по умолчанию.
		/// </summary>
		/// <returns>Возвращает новый объект без перегрузки значений дескриптора по умолчанию.</returns>
		protected override BaseObject KernelGetObject()
		{
			// Passes on DataName so a derived entity keeps its own name.
			return new MTR_SCHET_USL(DataName);
		}
		#endregion
		#region Статические методы
		/// <summary>
		/// Возвращает экземпляр объекта класса "Услуга по случаю в реестре по МТР"
		/// </summary>
		/// <param name="isNew">Признак нового объекта</param>
		/// <param name="apartment">Квартира</param>
		/// <returns>Экземпляр объекта класса "Услуга по случаю в реестре по МТР"</returns>
		public static MTR_SCHET_USL GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// With no apartment the global factory supplies the instance; otherwise it lives in
			// the given apartment.
			if(apartment == null)
			{
				return (MTR_SCHET_USL)BaseObject.GetInstance(_Entity, isNew);
			}
			return (MTR_SCHET_USL)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Возвращает экземпляр объекта класса "Услуга по случаю в реестре по МТР"
		/// </summary>
		/// <param name="primaryKey">Первичный ключ объекта</param>
		/// <param name="apartment">Квартира</param>
		/// <returns>Экземпляр объекта класса "Услуга по случаю в реестре по МТР"</returns>
		public static MTR_SCHET_USL GetInstance(object primaryKey, Apartment apartment = null)
		{
			if(apartment == null)
			{
				// The key is looked up under "IES.MTR_SCHET_USL"; the cast throws if it resolves
				// to another type.
				return (MTR_SCHET_USL)BaseObject.GetInstance(_Entity, primaryKey);
			}
			return (MTR_SCHET_USL)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion
	}
}
