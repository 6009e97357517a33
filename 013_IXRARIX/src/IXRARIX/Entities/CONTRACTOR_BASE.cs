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
	/// This class holds only the identifier that CONTRACTOR inherits. Its own ObjectDescription is
	/// the same as the one in CONTRACTOR.
	/// </summary>
	[Serializable]
	public class CONTRACTOR_BASE : IESDataObject
	{

		// Свойства скомпилированного объекта CONTRACTOR_BASE из словаря
		public const string aContractorBaseID = "ContractorBaseID";
		public static readonly StepString siaContractorBaseID = new StepString(aContractorBaseID);
		// Объект компайлера, используемый для регистрации типа объектов в системе
		public const string ObjectDescription = "Контрагент";
		public const string _Entity = "IXRARIX.CONTRACTOR_BASE";

		#region Конструкторы

		/// <summary>
		/// A parameterless instance registers as the base type itself, while subclasses use the
		/// protected DataName constructor.
		/// </summary>
		public CONTRACTOR_BASE() : base("IXRARIX.CONTRACTOR_BASE")
		{
		}
		/// <summary>
		/// Инициализировать тип объекта по его ClassName
		/// </summary>
		/// <param name="DataName"></param>
		protected CONTRACTOR_BASE(string DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Воссоздать из описания объекта по первичному ключу
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		protected CONTRACTOR_BASE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{	
		}

		#region Сериализация
		/// <summary>
		/// Инициализировать объект из сериализованного представления
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected CONTRACTOR_BASE(SerializationInfo info, StreamingContext context) : base(info, context)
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
			// Subclasses must override both factories, or instances restored through this path
			// would come back as the base type.
			return new CONTRACTOR_BASE(od, apartment, pkValue);
		}

		/// <summary>
		/// Создать объект по описанию
		/// </summary>
		/// <param name="od"></param>
		/// <returns></returns>
		protected override BaseObject KernelGetObject()
		{
			return new CONTRACTOR_BASE(DataName);
		}


		#endregion
		#endregion

		#region Свойства
		/// <summary>
		/// This id is the key that the inherited CONTRACTOR records share.
		/// </summary>
		public GuidField ContractorBaseID
		{
			get
			{
				return (GuidField)Fields[CONTRACTOR_BASE.aContractorBaseID];
			}
		}
		#endregion

		#region Отсальное
		/// <summary>
		/// Получить экземпляр объекта компилятора
		/// </summary>
		/// <returns></returns>
		public static CONTRACTOR_BASE GetInstance(bool isNew = true, Apartment apartment = null)
                {
                        if (apartment is null)
                        {
                            return (CONTRACTOR_BASE)GEst.Common.BaseObject.GetInstance(CONTRACTOR_BASE._Entity, isNew);
                        }
                        else return (CONTRACTOR_BASE)apartment.GetInstance(_Entity, isNew);
                }
        /// <summary>
        /// Получить экземпляр объекта компилятора
        /// </summary>
        /// <returns></returns>
        public static CONTRACTOR_BASE GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment is null)
            {
                return (CONTRACTOR_BASE)GEst.Common.BaseObject.GetInstance(CONTRACTOR_BASE._Entity, primaryKey);
            }
            else return (CONTRACTOR_BASE)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion
    }
}
