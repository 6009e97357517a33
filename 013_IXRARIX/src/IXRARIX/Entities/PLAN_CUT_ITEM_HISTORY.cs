using System;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	///	<b>История контроля элементов среза</b>
	/// Результат контроля элемента среза; PLAN_CUT_ITEM.LastPlanCutItemHistory - последний (ExcludeFromCutHandler возвращает из него CutReason).
	/// </summary>
	[Serializable]
	public class PLAN_CUT_ITEM_HISTORY: IESDataObject
	{
        #region Названия Атрибутов
        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public const string aPlanCutItemHistoryID = "PlanCutItemHistoryID";
        /// <summary>
        /// Элемент среза
        /// </summary>
        public const string pPlanCutItem = "PlanCutItem";
        /// <summary>
        /// Дата создания
        /// </summary>
        public const string aDateCreate = "DateCreate";
        /// <summary>
        /// Причина отсечения (значения PLAN_CUT_ITEM._CutReason)
        /// </summary>
        public const string chCutReason = "CutReason";
        #endregion
        /// <summary>
        ///	Описание объекта
        /// </summary>
        public new const string ObjectDescription = @"История контроля элементов среза";
        /// <summary>
        /// Имя объекта в БД
        /// </summary>
        public new const string _Entity = @"IES.PLAN_CUT_ITEM_HISTORY";

		#region Констркторы
        /// <summary>
        /// Конструктор для сериализации
        /// </summary>
        public PLAN_CUT_ITEM_HISTORY(): base(_Entity)
        {
        }
        
        /// <summary>
        /// Конструктор для наследников класса
        /// </summary>
        protected PLAN_CUT_ITEM_HISTORY(string DataName): base(DataName)
        {
        }

        /// <summary>
        /// Конструктор вызывается при загрузке объекта из БД
        /// </summary>
        protected PLAN_CUT_ITEM_HISTORY(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue): base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор для дсериализации
        /// </summary>
        protected PLAN_CUT_ITEM_HISTORY(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        #endregion

        #region служебные методы
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) 
		{
			return new PLAN_CUT_ITEM_HISTORY(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject() 
		{
			return new PLAN_CUT_ITEM_HISTORY(this.DataName);
		}

		#endregion
		#region Свойства доступа к полям
        public GuidField PlanCutItemHistoryID => (GuidField)Fields[aPlanCutItemHistoryID];
        public PLAN_CUT_ITEM PlanCutItem
        { 
            get
            { 
                return (PLAN_CUT_ITEM)Fields[pPlanCutItem].Value;
            }
            set
            { 
                Fields[pPlanCutItem].Value = value;
            }
        }
        public DateTimeField DateCreate => (DateTimeField)Fields[aDateCreate];
        public ChoiceField CutReason => (ChoiceField)Fields[chCutReason];
        public static readonly StepString siaPlanCutItemHistoryID = new StepString(aPlanCutItemHistoryID);
        public static readonly StepString sipPlanCutItem = new StepString(pPlanCutItem);
        public static readonly StepString siaDateCreate = new StepString(aDateCreate);
        public static readonly StepString sichCutReason = new StepString(chCutReason);
        #endregion

        public static PLAN_CUT_ITEM_HISTORY GetInstance(bool isNew = true, Apartment apartment = null)
		{
            return apartment == null
                    ? (PLAN_CUT_ITEM_HISTORY) BaseObject.GetInstance(_Entity, isNew)
                    : (PLAN_CUT_ITEM_HISTORY) apartment.GetInstance(_Entity, isNew);
        }

		public static PLAN_CUT_ITEM_HISTORY GetInstance(object primaryKey, Apartment apartment = null)
		{
			return apartment == null
                    ? (PLAN_CUT_ITEM_HISTORY) BaseObject.GetInstance(_Entity, primaryKey)
                    : (PLAN_CUT_ITEM_HISTORY) apartment.GetInstance(_Entity, primaryKey);
		}
    }
}
