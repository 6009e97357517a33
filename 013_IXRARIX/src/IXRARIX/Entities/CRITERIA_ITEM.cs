using System;
using System.Runtime.Serialization;

using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using GEst.Entities;
using IXRARIX.Entities;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
	#region Класс Критерий ошибки сущности CRITERIA_ITEM
	/// <summary>
	/// Base rule of a group with a validity period and run order; subtypes define how the rule is
	/// written.
	/// </summary>
	[Serializable]
	public class CRITERIA_ITEM: IESDataObject
	{
		public const string aCriteriaItemID = "CriteriaItemID";
		public const string aDateBegin = "DateBegin";
		public const string aDateEnd = "DateEnd";
		public const string aDescription = "Description";
		public const string aPriority = "Priority";
		/// <summary>
		/// Link back to the owning group, the parent of the group's CriteriaItems list.
		/// </summary>
		public const string pCriteriaGroup = "CriteriaGroup";
		
		public const string ObjectDescription = "Критерий ошибки";
		
		public const string _Entity = "IES.CRITERIA_ITEM";
		
		/// <summary>
		/// Создание пустой сущности
		/// </summary>
		public CRITERIA_ITEM() : base("IES.CRITERIA_ITEM"){
		}

		/// <summary>
		/// Used by KernelGetObject() so subtypes can pass their own entity name through this base.
		/// </summary>
		protected CRITERIA_ITEM(string DataName) : base(DataName){
		}
		
		/// <summary>
		/// Создание нового объекта
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Квартира</param>
		/// <param name="pkValue">Значение первой части первичного ключа (первичный ключ - единственное поле)</param>
		protected CRITERIA_ITEM(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue){
		}


		protected CRITERIA_ITEM(SerializationInfo info, StreamingContext context) : base(info, context){
		}


		/// <summary>
		/// Each subtype overrides this so the factory creates the most derived type.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue){
			return new CRITERIA_ITEM(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject(){
			return new CRITERIA_ITEM(DataName);
		}
	
		
		/// <summary>
		/// Идентификатор
		/// </summary>
		public GuidField CriteriaItemID {
			get{
				return (GuidField)Fields[aCriteriaItemID];
			}
		}
			
		/// <summary>
		/// Дата начала
		/// </summary>
		public DateTimeField DateBegin {
			get{
				return (DateTimeField)Fields[aDateBegin];
			}
		}
			
		/// <summary>
		/// Дата окончания
		/// </summary>
		public DateTimeField DateEnd {
			get{
				return (DateTimeField)Fields[aDateEnd];
			}
		}
			
		/// <summary>
		/// Описание критерия
		/// </summary>
		public StringField Description {
			get{
				return (StringField)Fields[aDescription];
			}
		}
			
		/// <summary>
		/// Очередность критерия запуска (чем число выше приоритет больше)
		/// </summary>
		public IntField Priority {
			// Larger value means higher priority, per the field description.
			get{
				return (IntField)Fields[aPriority];
			}
		}

		/// <summary>
		/// Ссылка на группу критериев
		/// </summary>
		public CRITERIA_GROUP CriteriaGroup {
			get{
				return (CRITERIA_GROUP)Fields[pCriteriaGroup].Value;
			}
			set{
				Fields[pCriteriaGroup].Value = value;
			}
		}
		///<summary>
		/// ПОЛУЧЕНИЕ ЭКЗЕМПЛЯРА ОБЪЕКТА   (NEW ИЛИ GET)
		/// </summary>
		/// <param name="isNew">Объект будет создан методом New, иначе методом Get</param>
		/// <param name="apartment">Квартира</param>
		/// <returns></returns>
		static public CRITERIA_ITEM GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Without an apartment the static base lookup is used; with one, the instance comes
			// from that apartment.
			if (apartment == null)
				return (CRITERIA_ITEM) GetInstance(CRITERIA_ITEM._Entity, isNew);
			return (CRITERIA_ITEM) apartment.GetInstance(CRITERIA_ITEM._Entity, isNew);
		}

		///<summary>
		/// ПОЛУЧЕНИЕ ЭКЗЕМПЛЯРА ОБЪЕКТА   При помощи GET
		/// </summary>
		/// <param name="primaryKey">Значения первичного ключа</param>
		/// <param name="apartment">Квартира</param>
		/// <returns></returns>
		static public CRITERIA_ITEM GetInstance(object primaryKey,Apartment apartment = null)
		{
			if (apartment == null)
				return (CRITERIA_ITEM) GetInstance(CRITERIA_ITEM._Entity,primaryKey);
			return (CRITERIA_ITEM) apartment.GetInstance(CRITERIA_ITEM._Entity,primaryKey);;
		}

		/// <summary>
		/// New items start with priority 10, the same default as a new group.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			Priority.Value = 10;
		}
		#region Steps
			
			public static readonly StepString siaCriteriaItemID = new StepString("CriteriaItemID");
			
			public static readonly StepString siaDateBegin = new StepString("DateBegin");
			
			public static readonly StepString siaDateEnd = new StepString("DateEnd");
			
			public static readonly StepString siaDescription = new StepString("Description");
			
			public static readonly StepString siaPriority = new StepString("Priority");
			
			public static readonly StepString sipCriteriaGroup = new StepString("CriteriaGroup");
		#endregion
	}
	
	#endregion
}
