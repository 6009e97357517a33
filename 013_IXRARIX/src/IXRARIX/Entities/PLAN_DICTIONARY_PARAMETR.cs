using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Базовый классификатор планирования с параметрами
	/// </summary>
	[Serializable]
	public partial class PLAN_DICTIONARY_PARAMETR : PLAN_DICTIONARY
	{
		#region Константы

		
		/// <summary>
		/// Описание объекта модели
		/// </summary>
		public new const string ObjectDescription = @"Базовый классификатор планирования с параметрами";
		/// <summary>
		/// Имя объекта модели
		/// </summary>
		public new const string _Entity = @"IES.PLAN_DICTIONARY_PARAMETR";
		
		#endregion
		
		#region Конструкторы
		
		/// <summary>
		/// Конструктор
		/// </summary>
		public PLAN_DICTIONARY_PARAMETR()
			: base("IES.PLAN_DICTIONARY_PARAMETR")
		{
		}
		
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="DataName"></param>
		protected PLAN_DICTIONARY_PARAMETR(string DataName)
			: base(DataName)
		{
		}
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		protected PLAN_DICTIONARY_PARAMETR(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Serialization constructor, required for the same reason as in the base classifier.
		/// </summary>
		protected PLAN_DICTIONARY_PARAMETR(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
		
		
		/// <summary>
		/// Overrides the base factory so the kernel builds PLAN_DICTIONARY_PARAMETR, not
		/// PLAN_DICTIONARY, for this entity name.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
			return new PLAN_DICTIONARY_PARAMETR(od, apartment, pkValue);
		}
		
		/// <summary>
		/// Keeps DataName from the current instance so the entity name
		/// "IES.PLAN_DICTIONARY_PARAMETR" survives copying.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new PLAN_DICTIONARY_PARAMETR(DataName);
		}
		#endregion

		#region Методы
		/// <summary>
				/// Получение экземпляра объекта 
				/// </summary>
				/// <param name="isNew">Определяет, нужно ли вернуть инициализированый пустой экземпляр.</param>
				/// <param name="apartment">Контекст хранения</param>
				/// <returns></returns>
				public static new PLAN_DICTIONARY_PARAMETR GetInstance(bool isNew=true, Apartment apartment=null)
				{
					// The new static hides the base GetInstance and passes this class's _Entity;
					// calling through PLAN_DICTIONARY instead would resolve the base entity name.
					if(apartment == null)
					{
						return (PLAN_DICTIONARY_PARAMETR)GetInstance(_Entity, isNew);
					}
					return (PLAN_DICTIONARY_PARAMETR)apartment.GetInstance(_Entity, isNew);
				}
				/// <summary>
				/// Получение экземпляра объекта 
				/// </summary>
				/// <param name="primaryKey">Значение первичного ключа объекта</param>
				/// <param name="apartment">Контекст хранения</param>
				/// <returns></returns>
				public static new PLAN_DICTIONARY_PARAMETR GetInstance(object primaryKey, Apartment apartment=null)
				{
					// Lookup by key under this entity name; the cast fails if the key belongs to
					// an object of another type.
					if(apartment == null)
					{
						return (PLAN_DICTIONARY_PARAMETR)GetInstance(_Entity, primaryKey);
					}
					return (PLAN_DICTIONARY_PARAMETR)apartment.GetInstance(_Entity, primaryKey);
				}
		#endregion
		
		#region PathToRoot
		
		
		
		
		#endregion
		#region PathFromRoot
		
		
		
		
		#endregion
		#region Статические Степы
		
		#endregion
	}
}
