using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Description;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Тип организации
	/// </summary>
	[Serializable]
	public class CONTRACTOR_TYPE : IESDataObject
	{

		// Свойства скомпилированного объекта CONTRACTOR_TYPE из словаря
		public const string aContractorTypeID = "ContractorTypeID";
		public static readonly StepString siaContractorTypeID = new StepString(aContractorTypeID);
		public const string aCode = "Code";
		public static readonly StepString siaCode = new StepString(aCode);
		public const string aName = "Name";
		public static readonly StepString siaName = new StepString(aName);
		// Объект компайлера, используемый для регистрации типа объектов в системе
		public const string ObjectDescription = "Тип организации";
		public const string _Entity = "IXRARIX.CONTRACTOR_TYPE";

		#region Конструкторы

		public CONTRACTOR_TYPE() : base("IXRARIX.CONTRACTOR_TYPE")
		{
		}
		/// <summary>
		/// Инициализировать тип объекта по его ClassName
		/// </summary>
		/// <param name="DataName"></param>
		protected CONTRACTOR_TYPE(string DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Воссоздать из описания объекта по первичному ключу
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		protected CONTRACTOR_TYPE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{	
		}

		#region Сериализация
		/// <summary>
		/// Инициализировать объект из сериализованного представления
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected CONTRACTOR_TYPE(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		#endregion

		#region Базовые фабрики

		/// <summary>
		/// Создать объект по описанию
		/// </summary>
		/// <param name="od"></param>
		/// <returns></returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// The factory that takes a primary key re-creates a stored type, and the one without
			// arguments creates a new one.
			return new CONTRACTOR_TYPE(od, apartment, pkValue);
		}

		/// <summary>
		/// Создать объект по описанию
		/// </summary>
		/// <param name="od"></param>
		/// <returns></returns>
		protected override BaseObject KernelGetObject()
		{
			return new CONTRACTOR_TYPE(DataName);
		}


		#endregion
		#endregion

		#region Свойства
		/// <summary>
		/// Code and Name carry no uniqueness or non-empty check in this class.
		/// </summary>
		public GuidField ContractorTypeID
		{
			get
			{
				return (GuidField)Fields[CONTRACTOR_TYPE.aContractorTypeID];
			}
		}
		public StringField Code
		{
			get
			{
				return (StringField)Fields[CONTRACTOR_TYPE.aCode];
			}
		}
		public StringField Name
		{
			get
			{
				return (StringField)Fields[CONTRACTOR_TYPE.aName];
			}
		}
		#endregion

		#region Отсальное
		/// <summary>
		/// Получить экземпляр объекта компилятора
		/// </summary>
		/// <returns></returns>
		public static CONTRACTOR_TYPE GetInstance(bool isNew = true, Apartment apartment = null)
                {
                        if (apartment is null)
                        {
                            // The cast holds only while _Entity maps to this class in the
                            // registry.
                            return (CONTRACTOR_TYPE)GEst.Common.BaseObject.GetInstance(CONTRACTOR_TYPE._Entity, isNew);
                        }
                        else return (CONTRACTOR_TYPE)apartment.GetInstance(_Entity, isNew);
                }
        /// <summary>
        /// Получить экземпляр объекта компилятора
        /// </summary>
        /// <returns></returns>
        public static CONTRACTOR_TYPE GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment is null)
            {
                return (CONTRACTOR_TYPE)GEst.Common.BaseObject.GetInstance(CONTRACTOR_TYPE._Entity, primaryKey);
            }
            else return (CONTRACTOR_TYPE)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion
    }
}
