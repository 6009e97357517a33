using System;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	///	<b>Праздничные и перенесённые дни</b>
	/// Праздничный (Type 1) или рабочий (Type 0) день организации или её подразделения;
	/// TransferDate - день, на который перенесён выходной (HolidayHolder, F003_MO.Holidays).
	/// </summary>
	[Serializable]
	public class HOLIDAY: IESDataObject
	{
        #region Названия Атрибутов
        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public const string aHolidayID = "HolidayID";
        /// <summary>
        /// Дата
        /// </summary>
        public const string aHolidayDate = "HolidayDate";
        /// <summary>
        /// Дата переноса
        /// </summary>
        public const string aTransferDate = "TransferDate";
        /// <summary>
        /// Наименование
        /// </summary>
        public const string aName = "Name";
        /// <summary>
        /// Тип дня: 0 - рабочий, 1 - выходной
        /// </summary>
        public const string chType = "Type";
        /// <summary>
        /// Медицинская организация
        /// </summary>
        public const string pMo = "Mo";
        /// <summary>
        /// Подразделение МО
        /// </summary>
        public const string pMoDepartment = "MoDepartment";
        #endregion
        /// <summary>_Type - enumeration</summary>
        public static class _Type
        {
            public const int _0 = 0;
            public const int _1 = 1;
        }
        /// <summary>
        ///	Описание объекта
        /// </summary>
        public new const string ObjectDescription = @"Праздничные и перенесённые дни";
        /// <summary>
        /// Имя объекта в БД
        /// </summary>
        public new const string _Entity = @"IES.HOLIDAY";
        public const string ObjectName = _Entity;

		#region Констркторы
        /// <summary>
        /// Конструктор для сериализации
        /// </summary>
        public HOLIDAY(): base(_Entity)
        {
        }
        
        /// <summary>
        /// Конструктор для наследников класса
        /// </summary>
        protected HOLIDAY(string DataName): base(DataName)
        {
        }

        /// <summary>
        /// Конструктор вызывается при загрузке объекта из БД
        /// </summary>
        protected HOLIDAY(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue): base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор для дсериализации
        /// </summary>
        protected HOLIDAY(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        #endregion

        #region служебные методы
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) 
		{
			return new HOLIDAY(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject() 
		{
			return new HOLIDAY(this.DataName);
		}

		#endregion
		#region Свойства доступа к полям
        public GuidField HolidayID => (GuidField)Fields[aHolidayID];
        public DateTimeField HolidayDate => (DateTimeField)Fields[aHolidayDate];
        public DateTimeField TransferDate => (DateTimeField)Fields[aTransferDate];
        public StringField Name => (StringField)Fields[aName];
        public ChoiceField Type => (ChoiceField)Fields[chType];
        public F003_MO Mo
        { 
            get
            { 
                return (F003_MO)Fields[pMo].Value;
            }
            set
            { 
                Fields[pMo].Value = value;
            }
        }
        public MO_DEPARTMENT MoDepartment
        { 
            get
            { 
                return (MO_DEPARTMENT)Fields[pMoDepartment].Value;
            }
            set
            { 
                Fields[pMoDepartment].Value = value;
            }
        }
        public static readonly StepString siaHolidayID = new StepString(aHolidayID);
        public static readonly StepString siaHolidayDate = new StepString(aHolidayDate);
        public static readonly StepString siaTransferDate = new StepString(aTransferDate);
        public static readonly StepString siaName = new StepString(aName);
        public static readonly StepString sichType = new StepString(chType);
        public static readonly StepString sipMo = new StepString(pMo);
        public static readonly StepString sipMoDepartment = new StepString(pMoDepartment);
        #endregion

        public static HOLIDAY GetInstance(bool isNew = true, Apartment apartment = null)
		{
            return apartment == null
                    ? (HOLIDAY) BaseObject.GetInstance(_Entity, isNew)
                    : (HOLIDAY) apartment.GetInstance(_Entity, isNew);
        }

		public static HOLIDAY GetInstance(object primaryKey, Apartment apartment = null)
		{
			return apartment == null
                    ? (HOLIDAY) BaseObject.GetInstance(_Entity, primaryKey)
                    : (HOLIDAY) apartment.GetInstance(_Entity, primaryKey);
		}
    }
}
