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
    /// Kind of implantable medical device, arranged as a tree through the reflexive PARENT link.
    /// The Guid EhrTypeMedicalDevicesID is the primary key. ID, RZN, SCTID and ORDER are separate
    /// integer fields, and nothing in this class makes any of them unique. Serializable is not
    /// inherited, which is why the attribute is repeated here. The public constructor's name must
    /// match _Entity, because the factory methods cast whatever is found under _Entity to this
    /// class.
    /// </summary>
    [Serializable()]
    public class EHR_TYPE_MEDICAL_DEVICES : IESDataObject
    {
        /// <summary>Ключевая строковая константа для поля 'EhrTypeMedicalDevicesID'.</summary>
        public const string aEhrTypeMedicalDevicesID = "EhrTypeMedicalDevicesID";
        /// <summary>Ключевая строковая константа для поля 'ID'.</summary>
        public const string aID = "ID";
        /// <summary>Ключевая строковая константа для поля 'RZN'.</summary>
        public const string aRZN = "RZN";
        /// <summary>Ключевая строковая константа для поля 'NAME'.</summary>
        public const string aNAME = "NAME";
        /// <summary>Ключевая строковая константа для поля 'LOCALIZATION'.</summary>
        public const string aLOCALIZATION = "LOCALIZATION";
        /// <summary>Ключевая строковая константа для поля 'MATERIAL'.</summary>
        public const string aMATERIAL = "MATERIAL";
        /// <summary>Ключевая строковая константа для поля 'METAL'.</summary>
        public const string aMETAL = "METAL";
        /// <summary>Ключевая строковая константа для поля 'SCTID'.</summary>
        public const string aSCTID = "SCTID";
        /// <summary>Ключевая строковая константа для поля 'ORDER'.</summary>
        public const string aORDER = "ORDER";
        /// <summary>Ключевая строковая константа для поля 'ActualSys'.</summary>
        public const string aActualSys = "ActualSys";
        /// <summary>Ключевая строковая константа для поля 'Hash'.</summary>
        public const string aHash = "Hash";
        /// <summary>Ключевая строковая константа для поля 'EXISTENCE_NPA'.</summary>
        public const string aEXISTENCE_NPA = "EXISTENCE_NPA";
        /// <summary>Ключевая строковая константа для поля 'ACTUAL'.</summary>
        public const string aACTUAL = "ACTUAL";

        /// <summary>Ключевая строковая константа для ссылки 'PARENT'.</summary>
        public const string pPARENT = "PARENT";

        /// <summary>Текстовое описание объекта src('EHR_TYPE_MEDICAL_DEVICES').</summary>
        public const string ObjectDescription = "Виды медицинских изделий, имплантируемых в организм человека, и иных устройств для пациентов с ограниченными возможностями";

        /// <summary>Идентификатор объекта в домене для данной сущности.</summary>
        public const string _Entity = "IXRARIX.EHR_TYPE_MEDICAL_DEVICES";

        #region constructors

        /// <excludeDoc />
        public EHR_TYPE_MEDICAL_DEVICES() : base("IXRARIX.EHR_TYPE_MEDICAL_DEVICES"){}
        /// <excludeDoc />
        protected EHR_TYPE_MEDICAL_DEVICES(string DataName) : base(DataName){}
        /// <excludeDoc />
        protected EHR_TYPE_MEDICAL_DEVICES(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue){}
        /// <excludeDoc />
        protected EHR_TYPE_MEDICAL_DEVICES(SerializationInfo info, StreamingContext context) : base(info, context) {}

        /// <excludeDoc />
        protected override BaseObject KernelGetObject( IObjectDescription od, Apartment apartment, object pkValue ) { return new EHR_TYPE_MEDICAL_DEVICES(od, apartment, pkValue); }
        /// <excludeDoc />
        protected override BaseObject KernelGetObject() { return new EHR_TYPE_MEDICAL_DEVICES(DataName); }

        #endregion




        /// <summary>Первичный ключ: 'Ключ ФНСИ'.</summary>
        public GuidField EhrTypeMedicalDevicesID { get { return (GuidField)Fields[aEhrTypeMedicalDevicesID]; } }

        /// <summary>'ID', 'Идентификатор'.</summary>
        public IntField ID { get { return (IntField)Fields[aID]; } }

        /// <summary>'RZN', 'Идентификатор в РЗН'.</summary>
        public IntField RZN { get { return (IntField)Fields[aRZN]; } }

        /// <summary>Наименование вида медицинского изделия: 'NAME', 'Название вида медицинского'.</summary>
        public StringField NAME { get { return (StringField)Fields[aNAME]; } }

        /// <summary>'LOCALIZATION', 'Локализация'.</summary>
        public StringField LOCALIZATION { get { return (StringField)Fields[aLOCALIZATION]; } }

        /// <summary>'MATERIAL', 'Материал изделия'.</summary>
        public StringField MATERIAL { get { return (StringField)Fields[aMATERIAL]; } }

        /// <summary>Металл: 'METAL', '.'.</summary>
        public StringField METAL { get { return (StringField)Fields[aMETAL]; } }

        /// <summary>SCT_ID: 'SCTID', '.'.</summary>
        public IntField SCTID { get { return (IntField)Fields[aSCTID]; } }

        /// <summary>Номер по порядку: 'ORDER', '.'.</summary>
        public IntField ORDER { get { return (IntField)Fields[aORDER]; } }

        /// <summary>'ActualSys', '.'.</summary>
        public BoolField ActualSys { get { return (BoolField)Fields[aActualSys]; } }

        /// <summary>'Hash', '.'.</summary>
        public StringField Hash { get { return (StringField)Fields[aHash]; } }

        /// <summary>'EXISTENCE_NPA', 'Наличие НПА'.</summary>
        public BoolField EXISTENCE_NPA { get { return (BoolField)Fields[aEXISTENCE_NPA]; } }

        /// <summary>'ACTUAL', 'Актуальность'.</summary>
        public BoolField ACTUAL { get { return (BoolField)Fields[aACTUAL]; } }

        /// <summary>
        /// Сущность. Рефлексивная ссылка: EHR_TYPE_MEDICAL_DEVICES->EHR_TYPE_MEDICAL_DEVICES
        /// </summary>
        public EHR_TYPE_MEDICAL_DEVICES PARENT
        {
            // Returns null when no parent is stored, because a null Value casts to null; a row
            // without PARENT sits at the top of the tree. A stored value of any other type throws
            // InvalidCastException here.
            get { return (EHR_TYPE_MEDICAL_DEVICES)Fields[pPARENT].Value; }
            // Stores any instance of this type, or null, as given, including this same object.
            // Keeping the hierarchy free of loops is left to whoever assigns it.
            set { Fields[pPARENT].Value = value; }
        }

        /// <summary>
        /// 'Виды медицинских изделий, имплантируемых в организм человека, и иных устройств для пациентов с ограниченными возможностями'.
        /// </summary>
        public static EHR_TYPE_MEDICAL_DEVICES GetInstance( bool isNew = true, Apartment apartment = null )
        {
            // GetInstance() with no arguments binds here with isNew true. With a null apartment
            // the inherited static lookup by entity name is used; otherwise the apartment's own
            // GetInstance is used.
            if( null == apartment ) return (EHR_TYPE_MEDICAL_DEVICES)GetInstance( _Entity, isNew );
            return (EHR_TYPE_MEDICAL_DEVICES)apartment.GetInstance( _Entity, isNew );
        }
        /// <summary>
        /// 'Виды медицинских изделий, имплантируемых в организм человека, и иных устройств для пациентов с ограниченными возможностями'.
        /// </summary>
        public static EHR_TYPE_MEDICAL_DEVICES GetInstance( object primaryKey, Apartment apartment = null )
        {
            // The key is the Guid. An int such as ID or RZN also compiles against this overload,
            // because any value converts to object, but it is not the primary key. A null lookup
            // result stays null after the cast.
            if( null == apartment ) return (EHR_TYPE_MEDICAL_DEVICES)GetInstance( _Entity, primaryKey );
            return (EHR_TYPE_MEDICAL_DEVICES)apartment.GetInstance( _Entity, primaryKey );
        }

        /// <summary>
        /// Задает начальные значения полей.
        /// </summary>
        protected override void Initialize()
        {
            // The base initialization runs first, so the three flags assigned after it replace
            // anything the base may have set on them.
            base.Initialize();
            EXISTENCE_NPA.Value = false;
            // ACTUAL and ActualSys both start false. A new record is therefore not marked actual
            // under either flag until one of them is set explicitly.
            ACTUAL.Value = false;
            ActualSys.Value = false;
        }

        // String constants

        /// <summary>Поле 'EhrTypeMedicalDevicesID', 'Ключ ФНСИ'.</summary>
        public static readonly StepString siaEhrTypeMedicalDevicesID = new("EhrTypeMedicalDevicesID");
        /// <summary>Поле 'ID', 'Идентификатор'.</summary>
        public static readonly StepString siaID = new("ID");
        /// <summary>Поле 'RZN', 'Идентификатор в РЗН'.</summary>
        public static readonly StepString siaRZN = new("RZN");
        /// <summary>Поле 'NAME', 'Название вида медицинского'.</summary>
        public static readonly StepString siaNAME = new("NAME");
        /// <summary>Поле 'LOCALIZATION', 'Локализация'.</summary>
        public static readonly StepString siaLOCALIZATION = new("LOCALIZATION");
        /// <summary>Поле 'MATERIAL', 'Материал изделия'.</summary>
        public static readonly StepString siaMATERIAL = new("MATERIAL");
        /// <summary>Поле 'METAL', '.'.</summary>
        public static readonly StepString siaMETAL = new("METAL");
        /// <summary>Поле 'SCTID', '.'.</summary>
        public static readonly StepString siaSCTID = new("SCTID");
        /// <summary>Поле 'ORDER', '.'.</summary>
        public static readonly StepString siaORDER = new("ORDER");
        /// <summary>Поле 'ActualSys', '.'.</summary>
        public static readonly StepString siaActualSys = new("ActualSys");
        /// <summary>Поле 'Hash', '.'.</summary>
        public static readonly StepString siaHash = new("Hash");
        /// <summary>Поле 'EXISTENCE_NPA', 'Наличие НПА'.</summary>
        public static readonly StepString siaEXISTENCE_NPA = new("EXISTENCE_NPA");
        /// <summary>Поле 'ACTUAL', 'Актуальность'.</summary>
        public static readonly StepString siaACTUAL = new("ACTUAL");

        /// <summary>Ссылка PARENT. Сущность в которую входит данный объект: ChildName='EHR_TYPE_MEDICAL_DEVICES', RoleName: 'PARENT'.</summary>
        public static readonly StepString sipPARENT = new("PARENT");
    }
}
