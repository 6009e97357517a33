namespace IXRARIX.Entities
{
    using GEst.Common;
    using GEst.Common.Fields;
    using GEst.Expression;
    using GEst.Description;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;

    using System;
    using System.Transactions;


    /////////////////////////////////////////////////////////////////////////////
    // Класс объекта "F038_ADDRMP"
    /// <summary>
    /// <para>Справочник адресов оказания МП</para>
    /// </summary>
    [Serializable()]
    public class F038_ADDRMP : IESDataObject, IFederalDictionary
    {
        /////////////////////////////////////////////////////////////////////////
        // Имена объектов в кэше EntityDescriptions

        /// <summary>
        /// <para>Описание объекта</para>
        /// </summary>
        public const string ObjectDescription = "Справочник адресов оказания МП";

        /// <summary>
        /// <para>Имя объекта в кэше EntityDescriptions</para>
        /// </summary>
        public const string _Entity = "IES.F038_ADDRMP";

        /////////////////////////////////////////////////////////////////////////
        // Имена полей объекта

        #region Имена полей объекта

        /// <summary>
        /// <para>ИД</para>
        /// </summary>
        public const string aF038AddrmpID = "F038AddrmpID";

        /// <summary>
        /// <para>Уникальный код записи в адресном справочнике</para>
        /// </summary>
        public const string aIDADDRESS = "IDADDRESS";

        /// <summary>
        /// <para>Уникальный код записи в НСИ МГФОМС</para>
        /// </summary>
        public const string aIDSPMO = "IDSPMO";

        /// <summary>
        /// <para>Уникальный код записи в НСИ ТФОМС</para>
        /// </summary>
        public const string aUIDSPMO = "UIDSPMO";

        /// <summary>
        /// <para>Номер распоряжения органа исполнительной власти</para>
        /// </summary>
        public const string aN_DOC = "N_DOC";

        /// <summary>
        /// <para>Адрес согласно выписке из стационарного учреждения</para>
        /// </summary>
        public const string aADDR = "ADDR";

        /// <summary>
        /// <para>Адрес согласно ГАР</para>
        /// </summary>
        public const string aADDR_GAR = "ADDR_GAR";

        /// <summary>
        /// <para>Дата включения</para>
        /// </summary>
        public const string aDATEBEG = "DATEBEG";

        /// <summary>
        /// <para>Дата исключения</para>
        /// </summary>
        public const string aDATEEND = "DATEEND";

        /// <summary>
        /// <para>Признак актуальности</para>
        /// </summary>
        public const string aActual = "Actual";

        /// <summary>
        /// <para>Fields NonRecursive Hash</para>
        /// </summary>
        public const string aHash = "Hash";

        /// <summary>
        /// <para>Parent 'F032_TRMO'</para>
        /// </summary>
        public const string pUIDMO = "UIDMO";

        /// <summary>
        /// <para>Parent 'F033_SPMO'</para>
        /// </summary>
        public const string pF033Spmo = "F033Spmo";

        #endregion //  Имена полей объекта

        #region Имена полей объекта

        /// <summary>
        /// <para>ИД</para>
        /// </summary>
        public static readonly StepString siaF038AddrmpID = new StepString(aF038AddrmpID);

        /// <summary>
        /// <para>Уникальный код записи в адресном справочнике</para>
        /// </summary>
        public static readonly StepString siaIDADDRESS = new StepString(aIDADDRESS);

        /// <summary>
        /// <para>Уникальный код записи в НСИ МГФОМС</para>
        /// </summary>
        public static readonly StepString siaIDSPMO = new StepString(aIDSPMO);

        /// <summary>
        /// <para>Уникальный код записи в НСИ ТФОМС</para>
        /// </summary>
        public static readonly StepString siaUIDSPMO = new StepString(aUIDSPMO);

        /// <summary>
        /// <para>Номер распоряжения органа исполнительной власти</para>
        /// </summary>
        public static readonly StepString siaN_DOC = new StepString(aN_DOC);

        /// <summary>
        /// <para>Адрес согласно выписке из стационарного учреждения</para>
        /// </summary>
        public static readonly StepString siaADDR = new StepString(aADDR);

        /// <summary>
        /// <para>Адрес согласно ГАР</para>
        /// </summary>
        public static readonly StepString siaADDR_GAR = new StepString(aADDR_GAR);

        /// <summary>
        /// <para>Дата включения</para>
        /// </summary>
        public static readonly StepString siaDATEBEG = new StepString(aDATEBEG);

        /// <summary>
        /// <para>Дата исключения</para>
        /// </summary>
        public static readonly StepString siaDATEEND = new StepString(aDATEEND);

        /// <summary>
        /// <para>Признак актуальности</para>
        /// </summary>
        public static readonly StepString siaActual = new StepString(aActual);

        /// <summary>
        /// <para>Fields NonRecursive Hash</para>
        /// </summary>
        public static readonly StepString siaHash = new StepString(aHash);

        /// <summary>
        /// <para>Parent 'F032_TRMO'</para>
        /// </summary>
        public static readonly StepString sipUIDMO = new StepString(pUIDMO);

        /// <summary>
        /// <para>Parent 'F033_SPMO'</para>
        /// </summary>
        public static readonly StepString sipF033Spmo = new StepString(pF033Spmo);

        #endregion //  Имена полей объекта

        /////////////////////////////////////////////////////////////////////////////
        // Конструкторы

        /// <summary>
        /// <para>
        /// Создать объект "F038_ADDRMP"
        /// <para>Справочник адресов оказания МП</para>
        /// </para>
        /// </summary>
        public F038_ADDRMP()
            : base(_Entity)
        {
        }

        /// <summary>
        /// <para>
        /// Создать объект "F038_ADDRMP"
        /// <para>Справочник адресов оказания МП</para>
        /// </para>
        /// </summary>
        protected F038_ADDRMP(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// <para>
        /// Создать объект "F038_ADDRMP"
        /// <para>Справочник адресов оказания МП</para>
        /// </para>
        /// </summary>
        protected F038_ADDRMP(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// <para>
        /// Создать объект "F038_ADDRMP"
        /// <para>Справочник адресов оказания МП</para>
        /// </para>
        /// </summary>
        protected F038_ADDRMP(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        ///////////////////////////////////////////////////////////////
        // CreateValues

        /// <summary>
        /// <para>
        /// <para>Справочник адресов оказания МП</para>
        /// </para>
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new F038_ADDRMP(od, apartment, pkValue);
        }

        /// <summary>
        /// <para>
        /// <para>Справочник адресов оказания МП</para>
        /// </para>
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new F038_ADDRMP(DataName);
        }

        /////////////////////////////////////////////////////////////////
        // Поля объекта

        #region Поля объекта

        /// <summary>
        /// <para>ИД</para>
        /// </summary>
        public GuidField F038AddrmpID
        {
            get { return (GuidField)Fields[aF038AddrmpID]; }
        }

        /// <summary>
        /// <para>Уникальный код записи в адресном справочнике</para>
        /// </summary>
        public StringField IDADDRESS
        {
            get { return (StringField)Fields[aIDADDRESS]; }
        }

        /// <summary>
        /// <para>Уникальный код записи в НСИ МГФОМС</para>
        /// </summary>
        public StringField IDSPMO
        {
            get { return (StringField)Fields[aIDSPMO]; }
        }

        /// <summary>
        /// <para>Уникальный код записи в НСИ ТФОМС</para>
        /// </summary>
        public StringField UIDSPMO
        {
            get { return (StringField)Fields[aUIDSPMO]; }
        }

        /// <summary>
        /// <para>Номер распоряжения органа исполнительной власти</para>
        /// </summary>
        public StringField N_DOC
        {
            get { return (StringField)Fields[aN_DOC]; }
        }

        /// <summary>
        /// <para>Адрес согласно выписке из стационарного учреждения</para>
        /// </summary>
        public StringField ADDR
        {
            get { return (StringField)Fields[aADDR]; }
        }

        /// <summary>
        /// <para>Адрес согласно ГАР</para>
        /// </summary>
        public StringField ADDR_GAR
        {
            get { return (StringField)Fields[aADDR_GAR]; }
        }

        /// <summary>
        /// <para>Дата включения</para>
        /// </summary>
        public DateTimeField DATEBEG
        {
            get { return (DateTimeField)Fields[aDATEBEG]; }
        }

        /// <summary>
        /// <para>Дата исключения</para>
        /// </summary>
        public DateTimeField DATEEND
        {
            get { return (DateTimeField)Fields[aDATEEND]; }
        }

        /// <summary>
        /// <para>Признак актуальности</para>
        /// </summary>
        public BoolField Actual
        {
            get { return (BoolField)Fields[aActual]; }
        }

        /// <summary>
        /// <para>Fields NonRecursive Hash</para>
        /// </summary>
        public StringField Hash
        {
            get { return (StringField)Fields[aHash]; }
        }

        #endregion //  Поля объекта

        #region Навигационные свойства

        /// <summary>
        /// <para>Parent 'F032_TRMO'</para>
        /// </summary>
        public F032_TRMO UIDMO
        {
            get { return (F032_TRMO)Fields[pUIDMO].Value; }
            set { Fields[pUIDMO].Value = value; }
        }

        #endregion //  Навигационные свойства

        /////////////////////////////////////////////////////////////////////////////
        // Методы

        #region Методы

        /// <summary>
        /// <para>
        /// Создать объект "F038_ADDRMP"
        /// <para>Справочник адресов оказания МП</para>
        /// </para>
        /// </summary>
        public static F038_ADDRMP GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
                return (F038_ADDRMP)BaseObject.GetInstance(_Entity, isNew);
            else
                return (F038_ADDRMP)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// <para>
        /// Создать объект "F038_ADDRMP"
        /// <para>Справочник адресов оказания МП</para>
        /// </para>
        /// </summary>
        public static F038_ADDRMP GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
                return (F038_ADDRMP)BaseObject.GetInstance(_Entity, primaryKey);
            else
                return (F038_ADDRMP)apartment.GetInstance(_Entity, primaryKey);
        }

        /// <summary>
        /// <para>
        /// Установить начальные значения
        /// </para>
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            // Инициализация полей
            Actual.Value = false;
        }

        #endregion // Методы
    }
}
