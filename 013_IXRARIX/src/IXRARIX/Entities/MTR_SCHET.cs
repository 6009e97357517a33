using System;
using System.Runtime.Serialization;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;
using GEst.Description;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Счет-реестр по МТР
    /// </summary>
    [Serializable]
    public class MTR_SCHET : SCHET
    {
        #region Member

        #region Attribute

        /// <summary>
		/// Код ОКАТО территории страхования
		/// </summary>
        public const string aC_OKATO1 = "C_OKATO1";
        /// <summary>
		/// ОКАТО ТФОМС
		/// </summary>
        public const string aOKATO_OMS = "OKATO_OMS";
        /// <summary>
        /// Дата регистрации в ГИС ОМС
        /// </summary>
        public const string aRegistrationDateGIS = "RegistrationDateGIS";
        #endregion

        #region Pointer

        /// <summary>
		/// Входящий. Идентификация территорий по справочнику ТФОМС
		/// </summary>
        public const string pTFOMS_IN = "TFOMS_IN";
        /// <summary>
		/// Исходящий. Идентификация территорий по справочнику ТФОМС
		/// </summary>
        public const string pTFOMS_OUT = "TFOMS_OUT";
        /// <summary>
		/// Входящий. Признак расчетов (опционально)
		/// </summary>
        public const string pFomsPayment = "FomsPayment";
        /// <summary>
		/// Код фонда страхования
		/// </summary>
        public const string pTFOMS_IN_C_OKATO1 = "TFOMS_IN_C_OKATO1";
        /// <summary>
		/// Код фонда страхования
		/// </summary>
        public const string pTFOMS_OUT_OKATO_OMS = "TFOMS_OUT_OKATO_OMS";
        /// <summary>
        /// Протоколы формирования Счет-реестра МТР
        /// </summary>
        public const string lMtrSchetProtocol = "MtrSchetProtocol";
        #endregion

        #region Entity info

        /// <summary>
        /// Описание сущности
        /// </summary>
        public new const string ObjectDescription = "Счет-реестр по МТР";
        /// <summary>
        /// Имя сущности
        /// </summary>
        new public const string _Entity = "IXRARIX.MTR_SCHET";

        #endregion

        #endregion

        #region Constructor
        /// <summary>
        /// Конструктор
        /// </summary>
        public MTR_SCHET() : base("IXRARIX.MTR_SCHET") { }

        /// <summary>
        /// Конструктор для наследников
        /// </summary>
        /// <param name="DataName">Имя сущности</param>
        protected MTR_SCHET(string DataName) : base(DataName) { }

        /// <summary>
        /// Конструктор для myISAM объектов
        /// </summary>
        /// <param name="od">Описание объекта</param>
        /// <param name="apartment">Квартира</param>
        /// <param name="pkValue">Значение первичного или уникального ключа</param>
        protected MTR_SCHET(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

        /// <summary>
        /// Конструктор для десериализации
        /// </summary>
        /// <param name="info">Объект для хранения сериализованных данных</param>
        /// <param name="context">Источник и назначение данных</param>
        protected MTR_SCHET(SerializationInfo info, StreamingContext context) : base(info, context) { }
        #endregion

        #region protected GetObject
        /// <summary>
        /// Must return MTR_SCHET, or a subclass registered for this entity, so that casts on the
        /// result succeed.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new MTR_SCHET(od, apartment, pkValue); }
        /// <summary>
        /// Uses DataName so that subclasses which reach this through the protected constructor keep
        /// their own entity name.
        /// </summary>
        protected override BaseObject KernelGetObject() { return new MTR_SCHET(DataName); }
        #endregion

        #region Properties
        /// <summary>
        /// Код ОКАТО территории страхования
        /// </summary>
        public StringField C_OKATO1 { get { return (StringField)Fields[aC_OKATO1]; } }
        /// <summary>
        /// ОКАТО ТФОМС
        /// </summary>
        public StringField OKATO_OMS { get { return (StringField)Fields[aOKATO_OMS]; } }
        /// <summary>
        /// Дата регистрации в ГИС ОМС
        /// </summary>
        public DateTimeField RegistrationDateGIS { get { return (DateTimeField)Fields[aRegistrationDateGIS]; } }
        /// <summary>
        /// Входящий. Идентификация территорий по справочнику ТФОМС
        /// </summary>
        public F001_TFOMS TFOMS_IN_C_OKATO1
        {
            // The cast throws if the field holds an object that is not an F001_TFOMS; a null value
            // comes back as null.
            get { return (F001_TFOMS)Fields[pTFOMS_IN_C_OKATO1].Value; }
            set { Fields[pTFOMS_IN_C_OKATO1].Value = value; }
        }
        /// <summary>
        /// Исходящий. Идентификация территорий по справочнику ТФОМС
        /// </summary>
        public F001_TFOMS TFOMS_OUT_OKATO_OMS
        {
            // Same cast rule as TFOMS_IN_C_OKATO1, but read through the TFOMS_OUT_OKATO_OMS
            // pointer.
            get { return (F001_TFOMS)Fields[pTFOMS_OUT_OKATO_OMS].Value; }
            set { Fields[pTFOMS_OUT_OKATO_OMS].Value = value; }
        }
        /// <summary>
        /// Протоколы формирования Счет-реестра МТР
        /// </summary>
        public MTR_SCHET_PROTOCOL MtrSchetProtocol
        {
            // The protocol is read through the lMtrSchetProtocol field key, so a renamed field
            // breaks this getter at run time.
            get { return (MTR_SCHET_PROTOCOL)Fields[lMtrSchetProtocol].Value; }
            set { Fields[lMtrSchetProtocol].Value = value; }
        }
        #endregion

        #region GetInstance
        /// <summary>
        /// Создать экземпляр объекта MTR_SCHET
        /// </summary>
        /// <param name="isNew">Флаг нового экземпляра объекта</param>
        /// <returns>Экземпляр объекта MTR_SCHET</returns>
        static new public MTR_SCHET GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // No apartment means the global factory is used; otherwise the instance belongs to the
            // given apartment.
            if (apartment == null)
                return (MTR_SCHET)BaseObject.GetInstance(_Entity, isNew);
            else
                return (MTR_SCHET)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Создать экземпляр объекта MTR_SCHET
        /// </summary>
        /// <param name="primaryKey">Первичный ключ объекта</param>
        /// <returns>Экземпляр объекта MTR_SCHET</returns>
        static new public MTR_SCHET GetInstance(object primaryKey, Apartment apartment = null)
        {
            // Loads an existing object by key, with the same choice between the global factory and
            // the apartment.
            if (apartment == null)
                return (MTR_SCHET)BaseObject.GetInstance(_Entity, primaryKey);
            else
                return (MTR_SCHET)apartment.GetInstance(_Entity, primaryKey);
        }

        #endregion

        #region Getters
        /// <summary>
        /// Read-only. Unlike TFOMS_IN_C_OKATO1 it reads through GetAttribute with a step rather
        /// than through Fields.
        /// </summary>
        public F001_TFOMS TFOMS_IN
        {
            get
            {
                return (F001_TFOMS)GetAttribute(sipTFOMS_IN);
            }
        }

        
        /// <summary>
        /// Read-only counterpart of TFOMS_IN, resolved through the sipTFOMS_OUT step.
        /// </summary>
        public F001_TFOMS TFOMS_OUT
        {
            get
            {
                return (F001_TFOMS)GetAttribute(sipTFOMS_OUT);
            }
        }
        #endregion

        #region Steps
        /// <summary>
		/// Код ОКАТО территории страхования
		/// </summary>
        new public static readonly StepString siaC_OKATO1 = new StepString(aC_OKATO1);
        /// <summary>
		/// ОКАТО ТФОМС
		/// </summary>
        new public static readonly StepString siaOKATO_OMS = new StepString(aOKATO_OMS);
        /// <summary>
        /// Дата регистрации в ГИС ОМС
        /// </summary>
        new public static readonly StepString siaRegistrationDateGIS = new StepString(aRegistrationDateGIS);
        /// <summary>
		/// Входящий. Идентификация территорий по справочнику ТФОМС
		/// </summary>
        public static readonly StepString sipTFOMS_IN = new StepString(pTFOMS_IN);
        /// <summary>
		/// Исходящий. Идентификация территорий по справочнику ТФОМС
		/// </summary>
        public static readonly StepString sipTFOMS_OUT = new StepString(pTFOMS_OUT);
        /// <summary>
		/// Входящий. Признак расчетов (опционально)
		/// </summary>
        public static readonly StepString sipFomsPayment = new StepString(pFomsPayment);
        /// <summary>
		/// Код фонда страхования
		/// </summary>
        public static readonly StepString sipTFOMS_IN_C_OKATO1 = new StepString(pTFOMS_IN_C_OKATO1);
        /// <summary>
		/// Код фонда страхования
		/// </summary>
        public static readonly StepString sipTFOMS_OUT_OKATO_OMS = new StepString(pTFOMS_OUT_OKATO_OMS);
        /// <summary>
        /// Протоколы формирования Счет-реестра МТР
        /// </summary>
        public static readonly StepString silMtrSchetProtocol = new StepString(lMtrSchetProtocol);
        #endregion
    }
}
