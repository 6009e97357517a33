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
    // Класс объекта "F036_RukMO"
    /// <summary>
    /// <para>Справочник руководителей МО</para>
    /// </summary>
    [Serializable()]
    public class F036_RukMO : IESDataObject, IFederalDictionary
    {
        /////////////////////////////////////////////////////////////////////////
        // Имена объектов в кэше EntityDescriptions

        /// <summary>
        /// <para>Описание объекта</para>
        /// </summary>
        public const string ObjectDescription = "Справочник руководителей МО";

        /// <summary>
        /// <para>Имя объекта в кэше EntityDescriptions</para>
        /// </summary>
        public const string _Entity = "IES.F036_RukMO";

        /////////////////////////////////////////////////////////////////////////
        // Имена полей объекта

        #region Имена полей объекта

        /// <summary>
        /// <para>ИД</para>
        /// </summary>
        public const string aF036RukMOID = "F036RukMOID";

        /// <summary>
        /// <para>OID организации в соответствии с классификатором ФФОМС</para>
        /// </summary>
        public const string aOID_MO = "OID_MO";

        /// <summary>
        /// <para>Фамилия руководителя</para>
        /// </summary>
        public const string aFAM_RUK = "FAM_RUK";

        /// <summary>
        /// <para>Имя руководителя</para>
        /// </summary>
        public const string aIM_RUK = "IM_RUK";

        /// <summary>
        /// <para>Отчество руководителя</para>
        /// </summary>
        public const string aOT_RUK = "OT_RUK";

        /// <summary>
        /// <para>Руководитель</para>
        /// </summary>
        public const string aTYPE_RUK = "TYPE_RUK";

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
        /// <para>Код группы ТФОМС</para>
        /// </summary>
        public const string aMCOD = "MCOD";

        /// <summary>
        /// <para>Уникальный код записи в НСИ ТФОМС</para>
        /// </summary>
        public const string aUIDMO = "UIDMO";

        /// <summary>
        /// <para>Fields NonRecursive Hash</para>
        /// </summary>
        public const string aHash = "Hash";

        /// <summary>
        /// <para>Parent 'F031_ERMO'</para>
        /// </summary>
        public const string pIDMO = "IDMO";

        #endregion //  Имена полей объекта

        #region Имена полей объекта

        /// <summary>
        /// <para>ИД</para>
        /// </summary>
        public static readonly StepString siaF036RukMOID = new StepString(aF036RukMOID);

        /// <summary>
        /// <para>OID организации в соответствии с классификатором ФФОМС</para>
        /// </summary>
        public static readonly StepString siaOID_MO = new StepString(aOID_MO);

        /// <summary>
        /// <para>Фамилия руководителя</para>
        /// </summary>
        public static readonly StepString siaFAM_RUK = new StepString(aFAM_RUK);

        /// <summary>
        /// <para>Имя руководителя</para>
        /// </summary>
        public static readonly StepString siaIM_RUK = new StepString(aIM_RUK);

        /// <summary>
        /// <para>Отчество руководителя</para>
        /// </summary>
        public static readonly StepString siaOT_RUK = new StepString(aOT_RUK);

        /// <summary>
        /// <para>Руководитель</para>
        /// </summary>
        public static readonly StepString siaTYPE_RUK = new StepString(aTYPE_RUK);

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
        /// <para>Код группы ТФОМС</para>
        /// </summary>
        public static readonly StepString siaMCOD = new StepString(aMCOD);

        /// <summary>
        /// <para>Уникальный код записи в НСИ ТФОМС</para>
        /// </summary>
        public static readonly StepString siaUIDMO = new StepString(aUIDMO);

        /// <summary>
        /// <para>Fields NonRecursive Hash</para>
        /// </summary>
        public static readonly StepString siaHash = new StepString(aHash);

        /// <summary>
        /// <para>Parent 'F031_ERMO'</para>
        /// </summary>
        public static readonly StepString sipIDMO = new StepString(pIDMO);

        #endregion //  Имена полей объекта

        /////////////////////////////////////////////////////////////////////////////
        // Конструкторы

        /// <summary>
        /// <para>
        /// Создать объект "F036_RukMO"
        /// <para>Справочник руководителей МО</para>
        /// </para>
        /// </summary>
        public F036_RukMO()
            : base(_Entity)
        {
        }

        /// <summary>
        /// <para>
        /// Создать объект "F036_RukMO"
        /// <para>Справочник руководителей МО</para>
        /// </para>
        /// </summary>
        protected F036_RukMO(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// <para>
        /// Создать объект "F036_RukMO"
        /// <para>Справочник руководителей МО</para>
        /// </para>
        /// </summary>
        protected F036_RukMO(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// <para>
        /// Создать объект "F036_RukMO"
        /// <para>Справочник руководителей МО</para>
        /// </para>
        /// </summary>
        protected F036_RukMO(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        ///////////////////////////////////////////////////////////////
        // CreateValues

        /// <summary>
        /// <para>
        /// <para>Справочник руководителей МО</para>
        /// </para>
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new F036_RukMO(od, apartment, pkValue);
        }

        /// <summary>
        /// <para>
        /// <para>Справочник руководителей МО</para>
        /// </para>
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new F036_RukMO(DataName);
        }

        /////////////////////////////////////////////////////////////////
        // Поля объекта

        #region Поля объекта

        /// <summary>
        /// <para>ИД</para>
        /// </summary>
        public GuidField F036RukMOID
        {
            get { return (GuidField)Fields[aF036RukMOID]; }
        }

        /// <summary>
        /// <para>OID организации в соответствии с классификатором ФФОМС</para>
        /// </summary>
        public StringField OID_MO
        {
            get { return (StringField)Fields[aOID_MO]; }
        }

        /// <summary>
        /// <para>Фамилия руководителя</para>
        /// </summary>
        public StringField FAM_RUK
        {
            get { return (StringField)Fields[aFAM_RUK]; }
        }

        /// <summary>
        /// <para>Имя руководителя</para>
        /// </summary>
        public StringField IM_RUK
        {
            get { return (StringField)Fields[aIM_RUK]; }
        }

        /// <summary>
        /// <para>Отчество руководителя</para>
        /// </summary>
        public StringField OT_RUK
        {
            get { return (StringField)Fields[aOT_RUK]; }
        }

        /// <summary>
        /// <para>Руководитель</para>
        /// </summary>
        public StringField TYPE_RUK
        {
            get { return (StringField)Fields[aTYPE_RUK]; }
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
        /// <para>Код группы ТФОМС</para>
        /// </summary>
        public StringField MCOD
        {
            get { return (StringField)Fields[aMCOD]; }
        }

        /// <summary>
        /// <para>Уникальный код записи в НСИ ТФОМС</para>
        /// </summary>
        public StringField UIDMO
        {
            get { return (StringField)Fields[aUIDMO]; }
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

        #endregion //  Навигационные свойства

        /////////////////////////////////////////////////////////////////////////////
        // Методы

        #region Методы

        /// <summary>
        /// <para>
        /// Создать объект "F036_RukMO"
        /// <para>Справочник руководителей МО</para>
        /// </para>
        /// </summary>
        public static F036_RukMO GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
                return (F036_RukMO)BaseObject.GetInstance(_Entity, isNew);
            else
                return (F036_RukMO)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// <para>
        /// Создать объект "F036_RukMO"
        /// <para>Справочник руководителей МО</para>
        /// </para>
        /// </summary>
        public static F036_RukMO GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
                return (F036_RukMO)BaseObject.GetInstance(_Entity, primaryKey);
            else
                return (F036_RukMO)apartment.GetInstance(_Entity, primaryKey);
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
