/*
 * DO NOT MODIFY THIS FILE.
 */

namespace IXRARIX.Entities
{
    using System;
    using System.Runtime.Serialization;
    using GEst.Common;
    using GEst.Common.Fields;
    using GEst.Description;
    using GEst.Expression;

    /// <summary>
    /// Codifier of units of measurement. It has no Initialize override, so this class gives a new
    /// record no field defaults. The Guid EhrUnitTypeID is the key; ID is a separate integer code.
    /// CONVERSION_ID holds another unit's system identifier as a bare integer, not as a typed link,
    /// so nothing here resolves it or checks that the target exists. COEFFICIENT is text. A value
    /// carrying several ratios, such as "0.001;1000", stays one string: the reader must split it on
    /// ';' and parse each part. Number parsing in .NET is culture-sensitive, so the decimal
    /// separator matters when parsing.
    /// </summary>
    [Serializable()]
    public class EHR_UNIT_TYPE : IESDataObject
    {
        /// <summary>Ключевая строковая константа для поля 'EhrUnitTypeID'.</summary>
        public const string aEhrUnitTypeID = "EhrUnitTypeID";
        /// <summary>Ключевая строковая константа для поля 'ID'.</summary>
        public const string aID = "ID";
        /// <summary>Ключевая строковая константа для поля 'FULLNAME'.</summary>
        public const string aFULLNAME = "FULLNAME";
        /// <summary>Ключевая строковая константа для поля 'SHORTNAME'.</summary>
        public const string aSHORTNAME = "SHORTNAME";
        /// <summary>Ключевая строковая константа для поля 'PRINTNAME'.</summary>
        public const string aPRINTNAME = "PRINTNAME";
        /// <summary>Ключевая строковая константа для поля 'MEASUREMENT'.</summary>
        public const string aMEASUREMENT = "MEASUREMENT";
        /// <summary>Ключевая строковая константа для поля 'UCUM'.</summary>
        public const string aUCUM = "UCUM";
        /// <summary>Ключевая строковая константа для поля 'COEFFICIENT'.</summary>
        public const string aCOEFFICIENT = "COEFFICIENT";
        /// <summary>Ключевая строковая константа для поля 'CONVERSION_ID'.</summary>
        public const string aCONVERSION_ID = "CONVERSION_ID";
        /// <summary>Ключевая строковая константа для поля 'CONVERSION_NAME'.</summary>
        public const string aCONVERSION_NAME = "CONVERSION_NAME";
        /// <summary>Ключевая строковая константа для поля 'OKEI_CODE'.</summary>
        public const string aOKEI_CODE = "OKEI_CODE";
        /// <summary>Ключевая строковая константа для поля 'NSI_CODE_EEC'.</summary>
        public const string aNSI_CODE_EEC = "NSI_CODE_EEC";
        /// <summary>Ключевая строковая константа для поля 'NSI_ELEMENT_CODE_EEC'.</summary>
        public const string aNSI_ELEMENT_CODE_EEC = "NSI_ELEMENT_CODE_EEC";

        /// <summary>Текстовое описание объекта src('EHR_UNIT_TYPE').</summary>
        public const string ObjectDescription = "Кодификатор единиц измерения";

        /// <summary>Идентификатор объекта в домене для данной сущности.</summary>
        public const string _Entity = "IXRARIX.EHR_UNIT_TYPE";

        #region constructors

        /// <excludeDoc />
        public EHR_UNIT_TYPE() : base("IXRARIX.EHR_UNIT_TYPE"){}
        /// <excludeDoc />
        protected EHR_UNIT_TYPE(string DataName) : base(DataName){}
        /// <excludeDoc />
        protected EHR_UNIT_TYPE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue){}
        /// <excludeDoc />
        protected EHR_UNIT_TYPE(SerializationInfo info, StreamingContext context) : base(info, context) {}

        /// <excludeDoc />
        protected override BaseObject KernelGetObject( IObjectDescription od, Apartment apartment, object pkValue ) { return new EHR_UNIT_TYPE(od, apartment, pkValue); }
        /// <excludeDoc />
        protected override BaseObject KernelGetObject() { return new EHR_UNIT_TYPE(DataName); }

        #endregion




        /// <summary>Первичный ключ: 'Первичный ключ справочника'.</summary>
        public GuidField EhrUnitTypeID { get { return (GuidField)Fields[aEhrUnitTypeID]; } }

        /// <summary>'ID', 'Код'.</summary>
        public IntField ID { get { return (IntField)Fields[aID]; } }

        /// <summary>Полное наименование единицы измерения: 'FULLNAME', 'Единица измерения'.</summary>
        public StringField FULLNAME { get { return (StringField)Fields[aFULLNAME]; } }

        /// <summary>Краткое наименование единицы измерения: 'SHORTNAME', 'Сокращенное наименование единицы измерения'.</summary>
        public StringField SHORTNAME { get { return (StringField)Fields[aSHORTNAME]; } }

        /// <summary>'PRINTNAME', 'Наименование единицы измерения для печати (обозначение размерности)- Наименование'.</summary>
        public StringField PRINTNAME { get { return (StringField)Fields[aPRINTNAME]; } }

        /// <summary>Физическая величина: 'MEASUREMENT', 'Физическая величина'.</summary>
        public StringField MEASUREMENT { get { return (StringField)Fields[aMEASUREMENT]; } }

        /// <summary>Обозначение единицы измерения по UCUM: 'UCUM', 'Обозначение единицы измерения по UCUM'.</summary>
        public StringField UCUM { get { return (StringField)Fields[aUCUM]; } }

        /// <summary>'COEFFICIENT', 'Отношение данной единицы к единице системы СИ /если их несколько, разделить знаком ";"'.</summary>
        public StringField COEFFICIENT { get { return (StringField)Fields[aCOEFFICIENT]; } }

        /// <summary>Системный идентификатор единицы, в отношении которой производится расчет: 'CONVERSION_ID', 'Системный идентификатор единицы, в отношении которой производится расчет'.</summary>
        public IntField CONVERSION_ID { get { return (IntField)Fields[aCONVERSION_ID]; } }

        /// <summary>Краткое наименование единицы измерения: 'CONVERSION_NAME', 'Краткое наименование единицы измерения'.</summary>
        public StringField CONVERSION_NAME { get { return (StringField)Fields[aCONVERSION_NAME]; } }

        /// <summary>Код по ОКЕИ (Общероссийский классификатор единиц измерения): 'OKEI_CODE', 'Код по классификатору ОКЕИ'.</summary>
        public StringField OKEI_CODE { get { return (StringField)Fields[aOKEI_CODE]; } }

        /// <summary>NSI_CODE_EEC: 'NSI_CODE_EEC', 'Код НСИ ЕЭС'.</summary>
        public StringField NSI_CODE_EEC { get { return (StringField)Fields[aNSI_CODE_EEC]; } }

        /// <summary>NSI_ELEMENT_CODE_EEC: 'NSI_ELEMENT_CODE_EEC', 'Элемент кода НСИ ЕЭС'.</summary>
        public StringField NSI_ELEMENT_CODE_EEC { get { return (StringField)Fields[aNSI_ELEMENT_CODE_EEC]; } }

        /// <summary>
        /// 'Кодификатор единиц измерения'.
        /// </summary>
        public static EHR_UNIT_TYPE GetInstance( bool isNew = true, Apartment apartment = null )
        {
            // GetInstance() with no arguments binds to this overload with isNew true, because the
            // primary-key overload has no default for its first parameter. A null apartment falls
            // back to the inherited static lookup by entity name.
            if( null == apartment ) return (EHR_UNIT_TYPE)GetInstance( _Entity, isNew );
            return (EHR_UNIT_TYPE)apartment.GetInstance( _Entity, isNew );
        }
        /// <summary>
        /// 'Кодификатор единиц измерения'.
        /// </summary>
        public static EHR_UNIT_TYPE GetInstance( object primaryKey, Apartment apartment = null )
        {
            // The key is the EhrUnitTypeID Guid. Passing the int ID or CONVERSION_ID compiles,
            // since any value boxes to object, but it does not address the row by its key. A null
            // lookup result stays null after the cast. An object of another class under _Entity
            // throws InvalidCastException.
            if( null == apartment ) return (EHR_UNIT_TYPE)GetInstance( _Entity, primaryKey );
            return (EHR_UNIT_TYPE)apartment.GetInstance( _Entity, primaryKey );
        }

        // String constants

        /// <summary>Поле 'EhrUnitTypeID', 'Первичный ключ справочника'.</summary>
        public static readonly StepString siaEhrUnitTypeID = new("EhrUnitTypeID");
        /// <summary>Поле 'ID', 'Код'.</summary>
        public static readonly StepString siaID = new("ID");
        /// <summary>Поле 'FULLNAME', 'Единица измерения'.</summary>
        public static readonly StepString siaFULLNAME = new("FULLNAME");
        /// <summary>Поле 'SHORTNAME', 'Сокращенное наименование единицы измерения'.</summary>
        public static readonly StepString siaSHORTNAME = new("SHORTNAME");
        /// <summary>Поле 'PRINTNAME', 'Наименование единицы измерения для печати (обозначение размерности)- Наименование'.</summary>
        public static readonly StepString siaPRINTNAME = new("PRINTNAME");
        /// <summary>Поле 'MEASUREMENT', 'Физическая величина'.</summary>
        public static readonly StepString siaMEASUREMENT = new("MEASUREMENT");
        /// <summary>Поле 'UCUM', 'Обозначение единицы измерения по UCUM'.</summary>
        public static readonly StepString siaUCUM = new("UCUM");
        /// <summary>Поле 'COEFFICIENT', 'Отношение данной единицы к единице системы СИ /если их несколько, разделить знаком ";"'.</summary>
        public static readonly StepString siaCOEFFICIENT = new("COEFFICIENT");
        /// <summary>Поле 'CONVERSION_ID', 'Системный идентификатор единицы, в отношении которой производится расчет'.</summary>
        public static readonly StepString siaCONVERSION_ID = new("CONVERSION_ID");
        /// <summary>Поле 'CONVERSION_NAME', 'Краткое наименование единицы измерения'.</summary>
        public static readonly StepString siaCONVERSION_NAME = new("CONVERSION_NAME");
        /// <summary>Поле 'OKEI_CODE', 'Код по классификатору ОКЕИ'.</summary>
        public static readonly StepString siaOKEI_CODE = new("OKEI_CODE");
        /// <summary>Поле 'NSI_CODE_EEC', 'Код НСИ ЕЭС'.</summary>
        public static readonly StepString siaNSI_CODE_EEC = new("NSI_CODE_EEC");
        /// <summary>Поле 'NSI_ELEMENT_CODE_EEC', 'Элемент кода НСИ ЕЭС'.</summary>
        public static readonly StepString siaNSI_ELEMENT_CODE_EEC = new("NSI_ELEMENT_CODE_EEC");
    }
}
