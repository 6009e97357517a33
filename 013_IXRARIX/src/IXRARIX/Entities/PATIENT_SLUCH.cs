using System;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	///	<b>Случаи пациента</b>
	/// </summary>
	[Serializable]
	public class PATIENT_SLUCH: IESDataObject
	{
        #region Названия Атрибутов
        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public const string aPatientSluchID = "PatientSluchID";
        /// <summary>
        /// Пациент
        /// </summary>
        public const string pPatient = "Patient";
        /// <summary>
        /// Случай реестра счёта
        /// </summary>
        public const string pSchetSluch = "SchetSluch";
        #endregion
        /// <summary>
        ///	Описание объекта
        /// </summary>
        public new const string ObjectDescription = @"Случаи пациента";
        /// <summary>
        /// Имя объекта в БД
        /// </summary>
        public new const string _Entity = @"IES.PATIENT_SLUCH";

		#region Констркторы
        /// <summary>
        /// Конструктор для сериализации
        /// </summary>
        public PATIENT_SLUCH(): base(_Entity)
        {
        }
        
        /// <summary>
        /// Конструктор для наследников класса
        /// </summary>
        protected PATIENT_SLUCH(string DataName): base(DataName)
        {
        }

        /// <summary>
        /// Конструктор вызывается при загрузке объекта из БД
        /// </summary>
        protected PATIENT_SLUCH(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue): base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор для дсериализации
        /// </summary>
        protected PATIENT_SLUCH(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        #endregion

        #region служебные методы
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) 
		{
			return new PATIENT_SLUCH(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject() 
		{
			return new PATIENT_SLUCH(this.DataName);
		}

		#endregion
		#region Свойства доступа к полям
        public GuidField PatientSluchID => (GuidField)Fields[aPatientSluchID];
        public PATIENT Patient
        { 
            get
            { 
                return (PATIENT)Fields[pPatient].Value;
            }
            set
            { 
                Fields[pPatient].Value = value;
            }
        }
        public SCHET_SLUCH SchetSluch
        { 
            get
            { 
                return (SCHET_SLUCH)Fields[pSchetSluch].Value;
            }
            set
            { 
                Fields[pSchetSluch].Value = value;
            }
        }
        public static readonly StepString siaPatientSluchID = new StepString(aPatientSluchID);
        public static readonly StepString sipPatient = new StepString(pPatient);
        public static readonly StepString sipSchetSluch = new StepString(pSchetSluch);
        #endregion

        public static PATIENT_SLUCH GetInstance(bool isNew = true, Apartment apartment = null)
		{
            return apartment == null
                    ? (PATIENT_SLUCH) BaseObject.GetInstance(_Entity, isNew)
                    : (PATIENT_SLUCH) apartment.GetInstance(_Entity, isNew);
        }

		public static PATIENT_SLUCH GetInstance(object primaryKey, Apartment apartment = null)
		{
			return apartment == null
                    ? (PATIENT_SLUCH) BaseObject.GetInstance(_Entity, primaryKey)
                    : (PATIENT_SLUCH) apartment.GetInstance(_Entity, primaryKey);
		}
    }
}
