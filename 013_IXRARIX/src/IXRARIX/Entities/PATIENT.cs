using System;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	///	<b>Мониторинг застрахованных</b>
	/// </summary>
	[Serializable]
	public class PATIENT: IESDataObject
	{
        #region Названия Атрибутов
        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public const string aPatientID = "PatientID";
        /// <summary>
        /// Фамилия
        /// </summary>
        public const string aLastName = "LastName";
        /// <summary>
        /// Имя
        /// </summary>
        public const string aFirstName = "FirstName";
        /// <summary>
        /// Отчество
        /// </summary>
        public const string aPatronymic = "Patronymic";
        /// <summary>
        /// Дата рождения
        /// </summary>
        public const string aBirthday = "Birthday";
        /// <summary>
        /// Серия полиса
        /// </summary>
        public const string aSpolis = "Spolis";
        /// <summary>
        /// Номер полиса
        /// </summary>
        public const string aNpolis = "Npolis";
        /// <summary>
        /// Ключ поиска
        /// </summary>
        public const string aSearchKey = "SearchKey";
        /// <summary>
        /// Случаи пациента
        /// </summary>
        public const string cPatientSluchs = "PatientSluchs";
        #endregion
        /// <summary>
        ///	Описание объекта
        /// </summary>
        public new const string ObjectDescription = @"Мониторинг застрахованных";
        /// <summary>
        /// Имя объекта в БД
        /// </summary>
        public new const string _Entity = @"IES.PATIENT";

		#region Констркторы
        /// <summary>
        /// Конструктор для сериализации
        /// </summary>
        public PATIENT(): base(_Entity)
        {
        }
        
        /// <summary>
        /// Конструктор для наследников класса
        /// </summary>
        protected PATIENT(string DataName): base(DataName)
        {
        }

        /// <summary>
        /// Конструктор вызывается при загрузке объекта из БД
        /// </summary>
        protected PATIENT(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue): base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор для дсериализации
        /// </summary>
        protected PATIENT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        #endregion

        #region служебные методы
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) 
		{
			return new PATIENT(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject() 
		{
			return new PATIENT(this.DataName);
		}

		#endregion
		#region Свойства доступа к полям
        public GuidField PatientID => (GuidField)Fields[aPatientID];
        public StringField LastName => (StringField)Fields[aLastName];
        public StringField FirstName => (StringField)Fields[aFirstName];
        public StringField Patronymic => (StringField)Fields[aPatronymic];
        public DateTimeField Birthday => (DateTimeField)Fields[aBirthday];
        public StringField Spolis => (StringField)Fields[aSpolis];
        public StringField Npolis => (StringField)Fields[aNpolis];
        public StringField SearchKey => (StringField)Fields[aSearchKey];
        public ChildList PatientSluchs => (ChildList)Fields[cPatientSluchs];
        public static readonly StepString siaPatientID = new StepString(aPatientID);
        public static readonly StepString siaLastName = new StepString(aLastName);
        public static readonly StepString siaFirstName = new StepString(aFirstName);
        public static readonly StepString siaPatronymic = new StepString(aPatronymic);
        public static readonly StepString siaBirthday = new StepString(aBirthday);
        public static readonly StepString siaSpolis = new StepString(aSpolis);
        public static readonly StepString siaNpolis = new StepString(aNpolis);
        public static readonly StepString siaSearchKey = new StepString(aSearchKey);
        public static readonly StepString sicPatientSluchs = new StepString(cPatientSluchs);
        #endregion

        public static PATIENT GetInstance(bool isNew = true, Apartment apartment = null)
		{
            return apartment == null
                    ? (PATIENT) BaseObject.GetInstance(_Entity, isNew)
                    : (PATIENT) apartment.GetInstance(_Entity, isNew);
        }

		public static PATIENT GetInstance(object primaryKey, Apartment apartment = null)
		{
			return apartment == null
                    ? (PATIENT) BaseObject.GetInstance(_Entity, primaryKey)
                    : (PATIENT) apartment.GetInstance(_Entity, primaryKey);
		}
    }
}
