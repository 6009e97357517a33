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
	/// Базовый классификатор планирования
	/// </summary>
	[Serializable]
	public partial class PLAN_DICTIONARY : IESDataObject
	{
		#region Константы

		#region Имена полей
		
		/// <summary>
		/// Field-name constants are the keys into Fields; each must match the attribute name in the
		/// model description or the typed getters below fail at runtime.
		/// </summary>
		public const string aPlanDictionaryID = @"PlanDictionaryID";
		public const string aCode = @"Code";
		public const string aName = @"Name";
		public const string aDateBegin = @"DateBegin";
		public const string aDateEnd = @"DateEnd";
		public const string lPlanDictionarySetting = @"PlanDictionarySetting";

		#endregion
		
		/// <summary>
		/// Описание объекта модели
		/// </summary>
		public const string ObjectDescription = @"Базовый классификатор планирования";
		/// <summary>
		/// Имя объекта модели
		/// </summary>
		public const string _Entity = @"IES.PLAN_DICTIONARY";
		
		#endregion
		
		#region Конструкторы
		
		/// <summary>
		/// Конструктор
		/// </summary>
		public PLAN_DICTIONARY()
			: base("IES.PLAN_DICTIONARY")
		{
		}
		
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="DataName"></param>
		protected PLAN_DICTIONARY(string DataName)
			: base(DataName)
		{
		}
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		protected PLAN_DICTIONARY(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Serialization constructor; BaseObject is marked Serializable, so removing it breaks
		/// deserialization of this type.
		/// </summary>
		protected PLAN_DICTIONARY(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
		
		
		/// <summary>
		/// Factory hook used by the object kernel; it must construct this exact type so loaded
		/// instances keep the derived class rather than the base.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
			return new PLAN_DICTIONARY(od, apartment, pkValue);
		}
		
		/// <summary>
		/// Creates an empty instance with the same DataName, so a subclass passing its own entity
		/// name keeps that name.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new PLAN_DICTIONARY(DataName);
		}
		#endregion

		#region Свойства
		
		/// <summary>
		/// Идентификатор
		/// </summary>
		public GuidField PlanDictionaryID
		{
			get
			{
				return (GuidField)Fields[ aPlanDictionaryID ];
			}
		}
		
		/// <summary>
		/// Код
		/// </summary>
		public StringField Code
		{
			get
			{
				return (StringField)Fields[ aCode ];
			}
		}
		
		/// <summary>
		/// Наименование
		/// </summary>
		public StringField Name
		{
			get
			{
				return (StringField)Fields[ aName ];
			}
		}
		
		/// <summary>
		/// Дата начала
		/// </summary>
		public DateTimeField DateBegin
		{
			get
			{
				return (DateTimeField)Fields[ aDateBegin ];
			}
		}
		
		/// <summary>
		/// Дата окончания
		/// </summary>
		public DateTimeField DateEnd
		{
			get
			{
				return (DateTimeField)Fields[ aDateEnd ];
			}
		}
		
		/// <summary>
		/// Настройка планируемого предмета набора фактов факта
		/// </summary>
		public PLAN_DICTIONARY_SETTING PlanDictionarySetting
		{
			get
			{
				// The cast is unchecked; if the linked value is not a PLAN_DICTIONARY_SETTING this
				// throws InvalidCastException, and an empty link returns null.
				return (PLAN_DICTIONARY_SETTING)Fields[ lPlanDictionarySetting ].Value;
			}
			set
			{
				Fields[ lPlanDictionarySetting ].Value = value;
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
				public static PLAN_DICTIONARY GetInstance(bool isNew=true, Apartment apartment=null)
				{
					// Without an apartment the static GetInstance uses the default storage
					// context; with one, the instance belongs to that context.
					if(apartment == null)
					{
						return (PLAN_DICTIONARY)GetInstance(_Entity, isNew);
					}
					return (PLAN_DICTIONARY)apartment.GetInstance(_Entity, isNew);
				}
				/// <summary>
				/// Получение экземпляра объекта 
				/// </summary>
				/// <param name="primaryKey">Значение первичного ключа объекта</param>
				/// <param name="apartment">Контекст хранения</param>
				/// <returns></returns>
				public static PLAN_DICTIONARY GetInstance(object primaryKey, Apartment apartment=null)
				{
					// Same context rule as above, but looks up an existing object by primary key
					// instead of creating one.
					if(apartment == null)
					{
						return (PLAN_DICTIONARY)GetInstance(_Entity, primaryKey);
					}
					return (PLAN_DICTIONARY)apartment.GetInstance(_Entity, primaryKey);
				}
		#endregion
		
		#region PathToRoot
		
		
		
		
		#endregion
		#region PathFromRoot
		
		
		
		
		#endregion
		#region Статические Степы
		
		/// <summary>
		/// set Step  PlanDictionaryID - Идентификатор
		/// </summary>
		public static readonly StepString siaPlanDictionaryID = new StepString("PlanDictionaryID");
		/// <summary>
		/// set Step  Code - Код
		/// </summary>
		public static readonly StepString siaCode = new StepString("Code");
		/// <summary>
		/// set Step  Name - Наименование
		/// </summary>
		public static readonly StepString siaName = new StepString("Name");
		/// <summary>
		/// set Step  DateBegin - Дата начала
		/// </summary>
		public static readonly StepString siaDateBegin = new StepString("DateBegin");
		/// <summary>
		/// set Step  DateEnd - Дата окончания
		/// </summary>
		public static readonly StepString siaDateEnd = new StepString("DateEnd");
		/// <summary>
		/// set Step  PlanDictionarySetting - Настройка планируемого предмета набора фактов факта
		/// </summary>
		public static readonly StepString silPlanDictionarySetting = new StepString("PlanDictionarySetting");
		
		#endregion
	}
}
