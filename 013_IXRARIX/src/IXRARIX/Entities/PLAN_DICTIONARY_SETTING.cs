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
	/// Настройка базового классификатора планирования
	/// </summary>
	[Serializable]
	public partial class PLAN_DICTIONARY_SETTING : CLASSIFICATION_SETTING
	{
		#region Константы

		#region Имена полей
		
		/// <summary>
		/// Key of the back-reference from the setting to its classifier.
		/// </summary>
		public const string pPlanDictionary = @"PlanDictionary";
		
		#endregion
		
		/// <summary>
		/// Описание объекта модели
		/// </summary>
		public new const string ObjectDescription = @"Настройка базового классификатора планирования";
		/// <summary>
		/// Имя объекта модели
		/// </summary>
		public new const string _Entity = @"IES.PLAN_DICTIONARY_SETTING";
		
		#endregion
		
		#region Конструкторы
		
		/// <summary>
		/// Конструктор
		/// </summary>
		public PLAN_DICTIONARY_SETTING()
			: base("IES.PLAN_DICTIONARY_SETTING")
		{
		}
		
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="DataName"></param>
		protected PLAN_DICTIONARY_SETTING(string DataName)
			: base(DataName)
		{
		}
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		protected PLAN_DICTIONARY_SETTING(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Serialization constructor, needed by the Serializable base chain.
		/// </summary>
		protected PLAN_DICTIONARY_SETTING(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
		
		
		/// <summary>
		/// Factory hook returning this setting type so kernel loads produce PLAN_DICTIONARY_SETTING
		/// instances.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
			return new PLAN_DICTIONARY_SETTING(od, apartment, pkValue);
		}
		
		/// <summary>
		/// Empty-instance factory preserving the current DataName.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new PLAN_DICTIONARY_SETTING(DataName);
		}
		#endregion

		#region Свойства
		
		/// <summary>
		/// Базовый классификатор планирования
		/// </summary>
		public PLAN_DICTIONARY PlanDictionary
		{
			get
			{
				// Null when no classifier is linked; a non-PLAN_DICTIONARY value makes the cast
				// throw.
				return (PLAN_DICTIONARY)Fields[ pPlanDictionary ].Value;
			}
			set
			{
				Fields[ pPlanDictionary ].Value = value;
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
				public static new PLAN_DICTIONARY_SETTING GetInstance(bool isNew=true, Apartment apartment=null)
				{
					// The hiding static passes this class's _Entity, so callers must use
					// PLAN_DICTIONARY_SETTING.GetInstance to get this type.
					if(apartment == null)
					{
						return (PLAN_DICTIONARY_SETTING)GetInstance(_Entity, isNew);
					}
					return (PLAN_DICTIONARY_SETTING)apartment.GetInstance(_Entity, isNew);
				}
				/// <summary>
				/// Получение экземпляра объекта 
				/// </summary>
				/// <param name="primaryKey">Значение первичного ключа объекта</param>
				/// <param name="apartment">Контекст хранения</param>
				/// <returns></returns>
				public static new PLAN_DICTIONARY_SETTING GetInstance(object primaryKey, Apartment apartment=null)
				{
					// Looks up by key in the given context or the default one when apartment is
					// null.
					if(apartment == null)
					{
						return (PLAN_DICTIONARY_SETTING)GetInstance(_Entity, primaryKey);
					}
					return (PLAN_DICTIONARY_SETTING)apartment.GetInstance(_Entity, primaryKey);
				}
		#endregion
		
		#region PathToRoot
		
		
		
		
		#endregion
		#region PathFromRoot
		
		
		
		
		#endregion
		#region Статические Степы
		
		/// <summary>
		/// set Step  PlanDictionary - Базовый классификатор планирования
		/// </summary>
		public static readonly StepString sipPlanDictionary = new StepString("PlanDictionary");
		
		#endregion
	}
}
