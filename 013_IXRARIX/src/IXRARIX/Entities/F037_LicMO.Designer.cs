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
    // Класс объекта "F037_LicMO"
    /// <summary>
    /// <para>Справочник лицензий МО</para>
    /// </summary>
    [Serializable()]
    public class F037_LicMO : IESDataObject, IFederalDictionary
    {
        /////////////////////////////////////////////////////////////////////////
        // Имена объектов в кэше EntityDescriptions

        /// <summary>
        /// <para>Описание объекта</para>
        /// </summary>
        public const string ObjectDescription = "Справочник лицензий МО";

        /// <summary>
        /// <para>Имя объекта в кэше EntityDescriptions</para>
        /// </summary>
        public const string _Entity = "IES.F037_LicMO";

        /////////////////////////////////////////////////////////////////////////
        // Имена полей объекта

        #region Имена полей объекта

        /// <summary>
        /// <para>ИД</para>
        /// </summary>
        public const string aF037LicMOID = "F037LicMOID";

        /// <summary>
        /// <para>OID организации в соответствии с классификатором ФФОМС</para>
        /// </summary>
        public const string aOID_MO = "OID_MO";

        /// <summary>
        /// <para>Номер лицензии</para>
        /// </summary>
        public const string aN_DOC = "N_DOC";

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
        /// <para>Parent 'F031_ERMO'</para>
        /// </summary>
        public const string pIDMO = "IDMO";

        /// <summary>
        /// <para>Parent 'F003_MO'</para>
        /// </summary>
        public const string pMCOD = "MCOD";

        /// <summary>
        /// <para>Parent 'F032_TRMO'</para>
        /// </summary>
        public const string pUIDMO = "UIDMO";

        #endregion //  Имена полей объекта

        #region Имена полей объекта

        /// <summary>
        /// <para>ИД</para>
        /// </summary>
        public static readonly StepString siaF037LicMOID = new StepString(aF037LicMOID);

        /// <summary>
        /// <para>OID организации в соответствии с классификатором ФФОМС</para>
        /// </summary>
        public static readonly StepString siaOID_MO = new StepString(aOID_MO);

        /// <summary>
        /// <para>Номер лицензии</para>
        /// </summary>
        public static readonly StepString siaN_DOC = new StepString(aN_DOC);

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
        /// <para>Parent 'F031_ERMO'</para>
        /// </summary>
        public static readonly StepString sipIDMO = new StepString(pIDMO);

        /// <summary>
        /// <para>Parent 'F003_MO'</para>
        /// </summary>
        public static readonly StepString sipMCOD = new StepString(pMCOD);

        /// <summary>
        /// <para>Parent 'F032_TRMO'</para>
        /// </summary>
        public static readonly StepString sipUIDMO = new StepString(pUIDMO);

        #endregion //  Имена полей объекта

        /////////////////////////////////////////////////////////////////////////////
        // Конструкторы

        /// <summary>
        /// <para>
        /// Создать объект "F037_LicMO"
        /// <para>Справочник лицензий МО</para>
        /// </para>
        /// </summary>
        public F037_LicMO()
            : base(_Entity)
        {
        }

        /// <summary>
        /// <para>
        /// Создать объект "F037_LicMO"
        /// <para>Справочник лицензий МО</para>
        /// </para>
        /// </summary>
        protected F037_LicMO(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// <para>
        /// Создать объект "F037_LicMO"
        /// <para>Справочник лицензий МО</para>
        /// </para>
        /// </summary>
        protected F037_LicMO(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// <para>
        /// Создать объект "F037_LicMO"
        /// <para>Справочник лицензий МО</para>
        /// </para>
        /// </summary>
        protected F037_LicMO(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        ///////////////////////////////////////////////////////////////
        // CreateValues

        /// <summary>
        /// <para>
        /// <para>Справочник лицензий МО</para>
        /// </para>
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new F037_LicMO(od, apartment, pkValue);
        }

        /// <summary>
        /// <para>
        /// <para>Справочник лицензий МО</para>
        /// </para>
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new F037_LicMO(DataName);
        }

        /////////////////////////////////////////////////////////////////
        // Поля объекта

        #region Поля объекта

        /// <summary>
        /// <para>ИД</para>
        /// </summary>
        public GuidField F037LicMOID
        {
            get { return (GuidField)Fields[aF037LicMOID]; }
        }

        /// <summary>
        /// <para>OID организации в соответствии с классификатором ФФОМС</para>
        /// </summary>
        public StringField OID_MO
        {
            get { return (StringField)Fields[aOID_MO]; }
        }

        /// <summary>
        /// <para>Номер лицензии</para>
        /// </summary>
        public StringField N_DOC
        {
            get { return (StringField)Fields[aN_DOC]; }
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
        /// <para>Parent 'F031_ERMO'</para>
        /// </summary>
        public F031_ERMO IDMO
        {
            get { return (F031_ERMO)Fields[pIDMO].Value; }
            set { Fields[pIDMO].Value = value; }
        }

        /// <summary>
        /// <para>Parent 'F003_MO'</para>
        /// </summary>
        public F003_MO MCOD
        {
            get { return (F003_MO)Fields[pMCOD].Value; }
            set { Fields[pMCOD].Value = value; }
        }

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
        /// Создать объект "F037_LicMO"
        /// <para>Справочник лицензий МО</para>
        /// </para>
        /// </summary>
        public static F037_LicMO GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
                return (F037_LicMO)BaseObject.GetInstance(_Entity, isNew);
            else
                return (F037_LicMO)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// <para>
        /// Создать объект "F037_LicMO"
        /// <para>Справочник лицензий МО</para>
        /// </para>
        /// </summary>
        public static F037_LicMO GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
                return (F037_LicMO)BaseObject.GetInstance(_Entity, primaryKey);
            else
                return (F037_LicMO)apartment.GetInstance(_Entity, primaryKey);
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
