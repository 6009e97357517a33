namespace IXRARIX.Entities
{
    using GEst;
    using GEst.Common;
    using GEst.Common.Collections;
    using GEst.Common.Fields;
    using GEst.Description;
    using GEst.Expression;
    using System;
    using System.Runtime.Serialization;

    [Serializable()]
    public class F003_MO : IESDataObject, IFederalDictionary
    {

        #region 1. Элементы класса

        /// <summary> Имя атрибута ТЕРРИТОРИАЛЬНОГО ФОНДА </summary>
        public const string
            aTF_OKATO = "TF_OKATO";
        /// <summary> Имя атрибута КОДА МЕДИЦИНСКОЙ ОРГАНИЗАЦИИ </summary>
        public const string
            aMCOD = "MCOD";
        /// <summary> Имя атрибута ПОЛНОГО НАИМЕНОВАНИЯ </summary>
        public const string
            aNAM_MOP = "NAM_MOP";
        /// <summary> Имя атрибута КРАТКОГО НАИМЕНОВАНИЯ </summary>
        public const string
            aNAM_MOK = "NAM_MOK";
        /// <summary> Имя атрибута ИНН</summary>
        public const string
            aINN = "INN";
        /// <summary> Имя атрибута ОГРН</summary>
        public const string
            aOGRN = "OGRN";
        /// <summary> Имя атрибута КПП</summary>
        public const string
            aKPP = "KPP";
        /// <summary> Имя атрибута Индекса по адресу места нахождения</summary>
        public const string
            aINDEX_J = "INDEX_J";
        /// <summary> Имя атрибута Адреса места нахождения</summary>
        public const string
            aADDR_J = "ADDR_J";
        /// <summary> Имя атрибута ФАМИЛИИ РУКОВОДИТЕЛЯ</summary>
        public const string
            aFAM_RUK = "FAM_RUK";
        /// <summary> Имя атрибута ИМЕНИ РУКОВОДИТЕЛЯ</summary>
        public const string
            aIM_RUK = "IM_RUK";
        /// <summary> Имя атрибута ОТЧЕСТВО РУКОВОДИТЕЛЯ</summary>
        public const string
            aOT_RUK = "OT_RUK";
        /// <summary> Имя атрибута Контактный телефон</summary>
        public const string
            aPHONE = "PHONE";
        /// <summary> Имя атрибута Номер факса</summary>
        public const string
            aFAX = "FAX";
        /// <summary> Имя атрибута Адрес электронной почты</summary>
        public const string
            aE_MAIL = "E_MAIL";
        /// <summary> Имя атрибута МИНИМАЛЬНАЯ ПРОИЗВОДСТВЕННАЯ МОЩНОСТЬ</summary>
        public const string
            aMP = "MP";
        /// <summary> Имя атрибута ОФИЦИАЛЬНЫЙ WEB-САЙТ</summary>
        public const string
            aWWW = "WWW";
        /// <summary> Имя атрибута ДАТА ВКЛЮЧЕНИЯ В ТФОМС</summary>
        public const string
            aD_BEGIN = "D_BEGIN";
        /// <summary> Имя атрибута ДАТА ЗАКРЫТИЯ</summary>
        public const string
            aD_END = "D_END";
        /// <summary> Имя атрибута НАИМЕНОВАНИЕ ИСПОЛНИТЕЛЯ</summary>
        public const string
            aNAME_E = "NAME_E";
        /// <summary> Имя атрибута ДАТА УТВЕРЖДЕНИЯ</summary>
        public const string
            aDUVED = "DUVED";
        /// <summary> Имя атрибута ДАТА ПОСЛЕДНЕЙ КОРРЕКТИРОВКИ</summary>
        public const string
            aD_EDIT = "D_EDIT";
        /// <summary> Имя атрибута Активна</summary>
        public const string
            aIsActive = "IsActive";
        /// <summary> Имя атрибута ЗАМЕЧАНИЕ</summary>
        public const string
            aShortFIODative = "ShortFIODative";
        /// <summary> Имя атрибута Внутренний номер ТФОМС (для информирования)</summary>
        public const string
            aMO_NUMBER = "MO_NUMBER";
        /// <summary> Имя атрибута Является фондодержателем</summary>
        public const string
            aIsFondHolder = "IsFondHolder";
        /// <summary> Имя атрибута Использовать электронную подпись</summary>
        public const string
            aIsUsingDigitalSignature = "IsUsingDigitalSignature";
        /// <summary> Имя атрибута Собственный терр. реестр</summary>
        public const string
            aIsSelfMtr = "IsSelfMtr";
        /// <summary> Имя атрибута Код мо)</summary>
        public const string
            aMoCode = "MoCode";
        /// <summary> Choice - название поля</summary>
        public const string
            chORG = "ORG";
        /// <summary> Choice - название поля</summary>
        public const string
            chHolidays = "Holidays";
        /// <summary> Имя атрибута ОРГАНИЗАЦИОННО-ПРАВОВАЯ ФОРМА</summary>
        public const string
            pOKOPF = "OKOPF";
        /// <summary> Имя атрибута ВЕДОМСТВЕННАЯ ПРИНАДЛЕЖНОСТЬ</summary>
        public const string
            pVEDPRI = "VEDPRI";
        /// <summary> Имя атрибута Вид мо</summary>
        public const string
            pMoType = "MoType";
        /// <summary> Имя атрибута МР МО, ГО, ВН.ТЕР.( МУНИЦИПАЛЬНЫЙ) ГОРОД</summary>
        public const string
            pRajonrt = "Rajonrt";
        /// <summary> Имя атрибута Условия оказания медицинской помощи</summary>
        public const string
            pV006MedicalTerms = "V006MedicalTerms";
        /// <summary> Имя атрибута Типы МО</summary>
        public const string
            pF032Trmo = "F032Trmo";
        /// <summary> Имя атрибута Лицензии мо</summary>
        public const string
            cMoLicenses = "MoLicenses";
        /// <summary> Имя атрибута Договоры мо</summary>
        public const string
            cLpuContracts = "LpuContracts";
        /// <summary> Имя атрибута Учетные записи мо для ФРМО</summary>
        public const string
            cMoUserMappings = "MoUserMappings";
        /// <summary> Имя атрибута Отделения</summary>
        public const string
            cMoDepartments = "MoDepartments";
        /// <summary> Имя атрибута Услуги</summary>
        public const string
            cMoServices = "MoServices";
        /// <summary> Имя атрибута Подушевые нормативы финансирования</summary>
        public const string
            cMoCapitaTariffs = "MoCapitaTariffs";
        /// <summary> Имя атрибута Профили отделений мо внутренний справочник</summary>
        public const string
            cMoServiceProfiles = "MoServiceProfiles";
        /// <summary> Имя атрибута Типы дат мо</summary>
        public const string
            cMoDateTypes = "MoDateTypes";
        /// <summary> Имя атрибута MoMedicalTypes</summary>
        public const string
            cMoMedicalTypes = "MoMedicalTypes";
        /// <summary> Имя атрибута Типы МО</summary>
        public const string
            cF032Trmos = "F032Trmos";
        /// <summary> Имя атрибута Действующий договор</summary>
        public const string
            pConract = "Conract";
        /// <summary> Имя атрибута Подушевой норматив на дату</summary>
        public const string
            pMoCapitaTariff = "MoCapitaTariff";
        /// <summary> Перечень дней недели (биты)</summary>
        [Flags()]
        public enum WeekDay
        {
            /// <summary> Понедельник</summary>
            Monday = 0x0001,
            /// <summary> Вторник</summary>
            Tuesday = 0x0002,
            /// <summary> Среда</summary>
            Wednesday = 0x0004,
            /// <summary> Четверг</summary>
            Thursday = 0x0008,
            /// <summary> Пятница</summary>
            Friday = 0x0010,
            /// <summary> Суббота</summary>
            Saturday = 0x0020,
            /// <summary> Воскресенье</summary>
            Sunday = 0x0040
        }
        /// <summary>_Holidays - enumeration</summary>
        public static class _Holidays
        {
            /// <summary>
            /// These are the same bit values as WeekDay, from 1 for Monday to 64 for Sunday, and
            /// they are the allowed choices for Holidays. A value can combine any of them, so the
            /// full week is 127.
            /// </summary>
            public const int _1 = 0x0001;
            public const int _2 = 0x0002;
            public const int _4 = 0x0004;
            public const int _8 = 0x0008;
            public const int _16 = 0x0010;
            public const int _32 = 0x0020;
            public const int _64 = 0x0040;
        }

        /// <summary>_ORG - enumeration</summary>
        public static class _ORG
        {
            /// <summary>
            /// These are the allowed values for the ORG choice field. They are listed as single
            /// bits, like the Holidays choices.
            /// </summary>
            public const int _1 = 0x0001;
            public const int _2 = 0x0002;
        }

        /// <summary> Имя описания типа объекта </summary>
        public const string
            ObjectDescription = "Единый реестр медицинских организаций ОМС",
            _Entity = "IXRARIX.F003_MO",
            _PrimaryKey = aMCOD,
            ObjectName = _Entity;

        #endregion 1.4. Константы

        #region 2. Конструктор

        /// <summary> Объект описывает: Единый реестр медицинских организаций ОМС</summary>
        public F003_MO() : base("IXRARIX.F003_MO") { }

        /// <summary>
        /// Takes the DataName so KernelGetObject() can create an empty instance that keeps the same
        /// data name as this one.
        /// </summary>
        protected F003_MO(string DataName)  : base(DataName) { }

        /// <summary> Конструктор на основе соединения с БД для чтения данных из БД (вызывается из GetObject())</summary>
        #region F003_MO
        protected F003_MO(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        : base(od, apartment, pkValue) { }
        #endregion F003_MO

        /// <summary> Конструктор для инициализации объекта при десериализации (вызывается из GetObject())</summary>
        #region F003_MO
        protected F003_MO(SerializationInfo info, StreamingContext context)
        : base(info, context) { }
        #endregion F003_MO

        /// <summary> 
        /// Метод для создания бизнес класса сущности F003_MO
        /// </summary>
        #region KernelGetObject - GEst.Common.BaseObject
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Used when loading from the database, so every instance read this way is built as
            // F003_MO and not as the base type.
            return new F003_MO(od, apartment, pkValue);
        }
        #endregion KernelGetObject - GEst.Common.BaseObject

        /// <summary> 
        /// Метод для создания бизнес класса сущности F003_MO
        /// </summary>
        #region KernelGetObject - GEst.Common.BaseObject
        protected override BaseObject KernelGetObject()
        {
            // Passes this instance's DataName on, so an entity registered under another name
            // creates copies of that same entity.
            return new F003_MO(this.DataName);
        }
        #endregion KernelGetObject - GEst.Common.BaseObject

        #endregion Конструктор

        #region 4. Поля класса
        #region 4.1. Свойства атрибутов
        /// <summary>
        /// Атрибут: ТЕРРИТОРИАЛЬНЫЙ ФОНД
        /// </summary>
        public StringField TF_OKATO
        {
            get { return (StringField)Fields[aTF_OKATO]; }
        }
        /// <summary>
        /// Атрибут: КОД МЕДИЦИНСКОЙ ОРГАНИЗАЦИИ
        /// </summary>
        public StringField MCOD
        {
            get { return (StringField)Fields[aMCOD]; }
        }
        /// <summary>
        /// Атрибут: ПОЛНОЕ НАИМЕНОВАНИЕ
        /// </summary>
        public StringField NAM_MOP
        {
            get { return (StringField)Fields[aNAM_MOP]; }
        }
        /// <summary>
        /// Атрибут: КРАТКОЕ НАИМЕНОВАНИЕ
        /// </summary>
        public StringField NAM_MOK
        {
            get { return (StringField)Fields[aNAM_MOK]; }
        }
        /// <summary>
        /// Атрибут: ИНН
        /// </summary>
        public StringField INN
        {
            get { return (StringField)Fields[aINN]; }
        }
        /// <summary>
        /// Атрибут: ОГРН
        /// </summary>
        public StringField OGRN
        {
            get { return (StringField)Fields[aOGRN]; }
        }
        /// <summary>
        /// Атрибут: КПП
        /// </summary>
        public StringField KPP
        {
            get { return (StringField)Fields[aKPP]; }
        }
        /// <summary>
        /// Атрибут: Индекс по адресу места нахождения
        /// </summary>
        public StringField INDEX_J
        {
            get { return (StringField)Fields[aINDEX_J]; }
        }
        /// <summary>
        /// Атрибут: Адрес места нахождения
        /// </summary>
        public StringField ADDR_J
        {
            get { return (StringField)Fields[aADDR_J]; }
        }
        /// <summary>
        /// Атрибут: ФАМИЛИЯ РУКОВОДИТЕЛЯ
        /// </summary>
        public StringField FAM_RUK
        {
            get { return (StringField)Fields[aFAM_RUK]; }
        }
        /// <summary>
        /// Атрибут: ИМЯ РУКОВОДИТЕЛЯ
        /// </summary>
        public StringField IM_RUK
        {
            get { return (StringField)Fields[aIM_RUK]; }
        }
        /// <summary>
        /// Атрибут: ОТЧЕСТВО РУКОВОДИТЕЛЯ
        /// </summary>
        public StringField OT_RUK
        {
            get { return (StringField)Fields[aOT_RUK]; }
        }
        /// <summary>
        /// Атрибут: Контактный телефон
        /// </summary>
        public StringField PHONE
        {
            get { return (StringField)Fields[aPHONE]; }
        }
        /// <summary>
        /// Атрибут: Номер факса
        /// </summary>
        public StringField FAX
        {
            get { return (StringField)Fields[aFAX]; }
        }
        /// <summary>
        /// Атрибут: Адрес электронной почты
        /// </summary>
        public StringField E_MAIL
        {
            get { return (StringField)Fields[aE_MAIL]; }
        }
        /// <summary>
        /// Атрибут: МИНИМАЛЬНАЯ ПРОИЗВОДСТВЕННАЯ МОЩНОСТЬ
        /// </summary>
        public StringField MP
        {
            get { return (StringField)Fields[aMP]; }
        }
        /// <summary>
        /// Атрибут: ОФИЦИАЛЬНЫЙ WEB-САЙТ
        /// </summary>
        public StringField WWW
        {
            get { return (StringField)Fields[aWWW]; }
        }
        /// <summary>
        /// Атрибут: ДАТА ВКЛЮЧЕНИЯ В ТФОМС
        /// </summary>
        public DateTimeField D_BEGIN
        {
            get { return (DateTimeField)Fields[aD_BEGIN]; }
        }
        /// <summary>
        /// Атрибут: ДАТА ЗАКРЫТИЯ
        /// </summary>
        public DateTimeField D_END
        {
            get { return (DateTimeField)Fields[aD_END]; }
        }
        /// <summary>
        /// Атрибут: НАИМЕНОВАНИЕ ИСПОЛНИТЕЛЯ
        /// </summary>
        public StringField NAME_E
        {
            get { return (StringField)Fields[aNAME_E]; }
        }
        /// <summary>
        /// Атрибут: ДАТА УТВЕРЖДЕНИЯ
        /// </summary>
        public DateTimeField DUVED
        {
            get { return (DateTimeField)Fields[aDUVED]; }
        }
        /// <summary>
        /// Атрибут: ДАТА ПОСЛЕДНЕЙ КОРРЕКТИРОВКИ
        /// </summary>
        public DateTimeField D_EDIT
        {
            get { return (DateTimeField)Fields[aD_EDIT]; }
        }
        /// <summary>
        /// Атрибут: Активна
        /// </summary>
        public BoolField IsActive
        {
            get { return (BoolField)Fields[aIsActive]; }
        }
        /// <summary>
        /// Атрибут: ЗАМЕЧАНИЕ
        /// </summary>
        public StringField ShortFIODative
        {
            get { return (StringField)Fields[aShortFIODative]; }
        }
        /// <summary>
        /// Атрибут: Внутренний номер ТФОМС (для информирования)
        /// </summary>
        public StringField MO_NUMBER
        {
            get { return (StringField)Fields[aMO_NUMBER]; }
        }
        /// <summary>
        /// Атрибут: Является фондодержателем
        /// </summary>
        public BoolField IsFondHolder
        {
            get { return (BoolField)Fields[aIsFondHolder]; }
        }
        /// <summary>
        /// Атрибут: Использовать электронную подпись
        /// </summary>
        public BoolField IsUsingDigitalSignature
        {
            get { return (BoolField)Fields[aIsUsingDigitalSignature]; }
        }
        /// <summary>
        /// Атрибут: Собственный терр. реестр
        /// </summary>
        public BoolField IsSelfMtr
        {
            get { return (BoolField)Fields[aIsSelfMtr]; }
        }
        /// <summary>
        /// Атрибут: Код мо)
        /// </summary>
        public StringField MoCode
        {
            get { return (StringField)Fields[aMoCode]; }
        }
        /// <summary>
        /// Choice field - ORG
        /// </summary>
        public ChoiceField ORG
        {
            get { return (ChoiceField)Fields[chORG]; }
        }
        /// <summary>
        /// Choice field - Holidays
        /// </summary>
        public ChoiceField Holidays
        {
            get { return (ChoiceField)Fields[chHolidays]; }
        }
        #endregion

        #region 4.2. Свойства объектных полей
        /// <summary>
        /// Объектное поле:
        /// сущность "Справочник общероссийский Организационно-пр..."
        /// ОРГАНИЗАЦИОННО-ПРАВОВАЯ ФОРМА
        /// </summary>
        public O005_OKOPF OKOPF
        {
            get { return (O005_OKOPF)Fields[pOKOPF].Value; }
            set { Fields[pOKOPF].Value = value; }
        }
        /// <summary>
        /// Объектное поле:
        /// сущность "Добавочный справочник: ВЕДОМСТВЕННАЯ ПРИНАДЛЕЖ..."
        /// ВЕДОМСТВЕННАЯ ПРИНАДЛЕЖНОСТЬ
        /// </summary>
        public F007_DEPARTMENT VEDPRI
        {
            get { return (F007_DEPARTMENT)Fields[pVEDPRI].Value; }
            set { Fields[pVEDPRI].Value = value; }
        }
        /// <summary>
        /// Объектное поле:
        /// сущность "Внутренний - МР МО, ГО, ВН.ТЕР.( МУНИЦИПАЛЬНЫЙ)..."
        /// МР МО, ГО, ВН.ТЕР.( МУНИЦИПАЛЬНЫЙ) ГОРОД
        /// </summary>
        public RAJONRT Rajonrt
        {
            get { return (RAJONRT)Fields[pRajonrt].Value; }
            set { Fields[pRajonrt].Value = value; }
        }
        /// <summary>
        /// Объектное поле:
        /// сущность "Федеральный  - Условия оказания меди..."
        /// Вид mo
        /// </summary>
        public V006_MEDICAL_TERMS V006MedicalTerms
        {
            get { return (V006_MEDICAL_TERMS)Fields[pV006MedicalTerms].Value; }
            set { Fields[pV006MedicalTerms].Value = value; }
        }
        #endregion

        #region 4.3. Свойства дочерних сущностей
        /// <summary>
        /// Дочерние сущности: "Внутренний - Лицензии мо"
        /// </summary>
        public ChildList MoLicenses
        {
            get { return (ChildList)Fields[cMoLicenses]; }
        }
        /// <summary>
        /// Дочерние сущности: "Внутренний - Договоры мо"
        /// </summary>
        public ChildList LpuContracts
        {
            get { return (ChildList)Fields[cLpuContracts]; }
        }
        /// <summary>
        /// Дочерние сущности: "Внутренний - Учетные записи мо для ФРМО"
        /// </summary>
        public ChildList MoUserMappings
        {
            get { return (ChildList)Fields[cMoUserMappings]; }
        }
        /// <summary>
        /// Дочерние сущности: "Внутренний - Отделения"
        /// </summary>
        public ChildList MoDepartments
        {
            get { return (ChildList)Fields[cMoDepartments]; }
        }
        /// <summary>
        /// Дочерние сущности: "Внутренний - Услуги"
        /// </summary>
        public ChildList MoServices
        {
            get { return (ChildList)Fields[cMoServices]; }
        }
        /// <summary>
        /// Дочерние сущности: "Внутренний - Подушевые нормативы фи..."
        /// </summary>
        public ChildList MoCapitaTariffs
        {
            get { return (ChildList)Fields[cMoCapitaTariffs]; }
        }
        /// <summary>
        /// Дочерние сущности: "Внутренний - Профили отделений мо"
        /// </summary>
        public ChildList MoServiceProfiles
        {
            get { return (ChildList)Fields[cMoServiceProfiles]; }
        }
        /// <summary>
        /// Дочерние сущности: "Внутренний - Типы дат мо"
        /// </summary>
        public ChildList MoDateTypes
        {
            get { return (ChildList)Fields[cMoDateTypes]; }
        }
        /// <summary>
        /// Дочерние сущности: "MoMedicalTypes"
        /// </summary>
        public ChildList MoMedicalTypes
        {
            get { return (ChildList)Fields[cMoMedicalTypes]; }
        }
        /// <summary>
        /// Дочерние сущности: "Внутренний - Типы мо"
        /// </summary>
        public ChildList F032Trmos
        {
            get { return (ChildList)Fields[cF032Trmos]; }
        }
        #endregion

        #region 4.4. Методы доступа с контролем типов
        /// <summary>Метод доступа к экземпляру сущности F003_MO</summary>
        public static F003_MO GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // When no apartment is given, the instance comes from the default lookup. When one is
            // given, the instance is created in that apartment.
            if (apartment == null)
                return (F003_MO)GetInstance(_Entity, isNew);

            return (F003_MO)apartment.GetInstance(_Entity, isNew);
        }
        /// <summary>Метод доступа к экземпляру сущности F003_MO</summary>
        public static F003_MO GetInstance(object primaryKey, Apartment apartment = null)
        {
            // Loads an existing record by primary key, choosing between the default lookup and the
            // given apartment in the same way.
            if (apartment == null)
                return (F003_MO)GetInstance(_Entity, primaryKey);

            return (F003_MO)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion

        #region Производные свойства полей

        public MO_TYPE MoType
        {
            // This and the other object-field getters cast the field value directly. An empty link
            // returns null, but a value of another entity type throws InvalidCastException.
            get { return (MO_TYPE)Fields[pMoType].Value; }
            set { Fields[pMoType].Value = value; }
        }
        /// <summary> 
        /// Meaning of the bits in holidays - Копия признака "Holidays"
        /// </summary>
        public bool Monday
        {
            // Holidays is a bit mask using the WeekDay values, and a set bit marks that day as a
            // day off. For example, a value of 0x60 (Saturday 0x20 plus Sunday 0x40) makes
            // Saturday and Sunday true and every other day false.
            get { return (Holidays.Value & (int)F003_MO.WeekDay.Monday) != 0; }
        }
        /// <summary> 
        /// Meaning of the bits in holidays - Копия признака "Holidays"
        /// </summary>
        public bool Tuesday
        {
            get { return (Holidays.Value & (int)F003_MO.WeekDay.Tuesday) != 0; }
        }
        /// <summary> 
        /// Meaning of the bits in holidays - Копия признака "Holidays"
        /// </summary>
        public bool Wednesday
        {
            get { return (Holidays.Value & (int)F003_MO.WeekDay.Wednesday) != 0; }
        }
        /// <summary> 
        /// Meaning of the bits in holidays - Копия признака "Holidays"
        /// </summary>
        public bool Thursday
        {
            get { return (Holidays.Value & (int)F003_MO.WeekDay.Thursday) != 0; }
        }
        /// <summary> 
        /// Meaning of the bits in holidays - Копия признака "Holidays"
        /// </summary>
        public bool Friday
        {
            get { return (Holidays.Value & (int)F003_MO.WeekDay.Friday) != 0; }
        }
        /// <summary> 
        /// Meaning of the bits in holidays - Копия признака "Holidays"
        /// </summary>
        public bool Saturday
        {
            get { return (Holidays.Value & (int)F003_MO.WeekDay.Saturday) != 0; }
        }
        /// <summary> 
        /// Meaning of the bits in holidays - Копия признака "Holidays"
        /// </summary>
        public bool Sunday
        {
            get { return (Holidays.Value & (int)F003_MO.WeekDay.Sunday) != 0; }
        }


        #endregion

        #endregion


        #region 7. Процедура инициализации экземпляра сущности F003_MO

        /// <summary> Процедура инициализации экземпляра сущности F003_MO
        /// </summary>
        #region Initialize
        protected override void Initialize()
        {
            base.Initialize();
            // A new organization starts active and with the fund-holder, digital-signature and
            // own-territorial-register flags cleared.
            this.IsActive.Value = true;
            // Zero means no weekly days off, so every day-of-week property starts as false.
            // base.Initialize runs first so these defaults are set after the base has prepared the
            // fields and are not overwritten by it.
            this.Holidays.Value = 0;
            this.IsFondHolder.Value = false;
            this.IsUsingDigitalSignature.Value = false;
            this.IsSelfMtr.Value = false;
        }
        #endregion
        /// <summary>
        /// Интерфейс метода Initialize
        /// </summary>
        #region Init
        public void Init()
        {
            this.Initialize();
        }
        #endregion
        #endregion

        #region 8. Коды признаков и атрибутов

        /// <summary>
        /// These path codes wrap the attribute names declared above, so a renamed attribute must
        /// stay in step with its constant. sipConract and sipMoCapitaTariff name the computed
        /// attributes handled in CalculateAttribute.
        /// </summary>
        public static readonly StepString
            #region 8.3.1. Элементы класса

            siaTF_OKATO = new StepString(aTF_OKATO),
            siaMCOD = new StepString(aMCOD),
            siaNAM_MOP = new StepString(aNAM_MOP),
            siaNAM_MOK = new StepString(aNAM_MOK),
            siaINN = new StepString(aINN),
            siaOGRN = new StepString(aOGRN),
            siaKPP = new StepString(aKPP),
            siaINDEX_J = new StepString(aINDEX_J),
            siaADDR_J = new StepString(aADDR_J),
            siaFAM_RUK = new StepString(aFAM_RUK),
            siaIM_RUK = new StepString(aIM_RUK),
            siaOT_RUK = new StepString(aOT_RUK),
            siaPHONE = new StepString(aPHONE),
            siaFAX = new StepString(aFAX),
            siaE_MAIL = new StepString(aE_MAIL),
            siaMP = new StepString(aMP),
            siaWWW = new StepString(aWWW),
            siaD_BEGIN = new StepString(aD_BEGIN),
            siaD_END = new StepString(aD_END),
            siaNAME_E = new StepString(aNAME_E),
            siaDUVED = new StepString(aDUVED),
            siaD_EDIT = new StepString(aD_EDIT),
            siaIsActive = new StepString(aIsActive),
            siaShortFIODative = new StepString(aShortFIODative),
            siaMO_NUMBER = new StepString(aMO_NUMBER),
            siaIsFondHolder = new StepString(@aIsFondHolder),
            siaIsUsingDigitalSignature = new StepString(aIsUsingDigitalSignature),
            siaIsSelfMtr = new StepString(aIsSelfMtr),
            siaMoCode = new StepString(aMoCode),
            sichORG = new StepString(chORG),
            sichHolidays = new StepString(chHolidays),
            sipOKOPF = new StepString(pOKOPF),
            sipVEDPRI = new StepString(pVEDPRI),
            sipMoType = new StepString(pMoType),
            sipRajonrt = new StepString(pRajonrt),
            sipV006MedicalTerms = new StepString(pV006MedicalTerms),
            sipF032Trmo = new StepString(pF032Trmo),
            sicMoLicenses = new StepString(cMoLicenses),
            sicLpuContracts = new StepString(cLpuContracts),
            sicMoUserMappings = new StepString(cMoUserMappings),
            sicMoDepartments = new StepString(cMoDepartments),
            sicMoServices = new StepString(cMoServices),
            sicMoCapitaTariffs = new StepString(cMoCapitaTariffs),
            sicMoServiceProfiles = new StepString(cMoServiceProfiles),
            sicMoDateTypes = new StepString(cMoDateTypes),
            sicMoMedicalTypes = new StepString(cMoMedicalTypes),
            sicF032Trmos = new StepString(cF032Trmos),
            sipConract = new StepString(pConract)
            #endregion 8.3.1. - Элементы класса
            ,

            sipMoCapitaTariff = new StepString(pMoCapitaTariff)

            ;
        #endregion
        #region 9. Дополнительные реализации

        /// <summary>Список полей обязательных для чтения данной сущности</summary>
        #region GetRequiredAttributes
        public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
        {
            PathsCollection requiredAttributes = base.GetRequiredAttributes(context);
            // Holidays is always read with the entity because the Monday to Sunday properties test
            // its bits. If it were left out of the read set, those properties would work on a
            // value that was never loaded.
            requiredAttributes.Add(sichHolidays); //перечень обязательных атрибутов
            return requiredAttributes;
        }
        #endregion GetRequiredAttributes


        /// <summary> Определяет список команд доступных для экземпляра прикладной сущности.</summary>
        #region DefineCommands
        public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
        {
            base.DefineCommands(collection, bo, context, requestType);
            // The default create command is removed and then added again at position 0 in every
            // list, so it is shown first and starts ListCreateProcess for this entity's DataName,
            // passing false and the current context.
            collection.RemoveByName(NewObjectCommandName);
            collection.InsertIntoAll(0,
                ProcessCommand.CreateForEntity(NewObjectCommandName, GEst.Processes.UI.ListCreateProcess.Create(this.DataName, false, context)),
                "RaldaVia.Client",
                "RaldaVia.Client.DbControls.Icons.Add.ico");
        }
        #endregion

        /// <summary> Метод используется в сортировках для применения вычисляемых выражений.</summary>
        /// <param name="of">Объектное поле от которого начинать вычислять.</param>
        /// <param name="step">Вычисляемый признак.</param>
        #region CalculateAttribute(of, step) - GEst.Expression.StepString
        protected override void CalculateAttribute(GEst.Common.IObjectField of, StepString step)
        {

            // The switch picks the case by the name of the attribute being computed, and that name
            // must equal the constants pConract and pMoCapitaTariff.
            switch (of.Description.Name)
            {
                // Finds the contract in force on a date. The optional first step parameter
                // supplies the date; without it, or when it is a null field, the current local
                // date is used. A parameter that is a field but not a DateTimeField throws
                // ArgumentException. A value that is not a field is cast straight to DateTime, so
                // a value of another type throws InvalidCastException.
                case pConract:
                    DateTime dtConract = LocalConfiguration.GetDateTime();
                    if (step.ParametersCount > 0)
                    {
                        // The parameter is evaluated against this organization, so an expression
                        // path here starts from the F003_MO instance.
                        Object v = step.GetParameter(0).Evaluate(this);
                        if (v != null)
                        {
                            dtConract = (v is IObjectField)
                                ? ((IObjectField)v).IsNull ? dtConract : ((!(v is DateTimeField)) ? throw new ArgumentException("Параметр не является датой.") : ((DateTimeField)v).Value)
                                : (DateTime)v;
                        }
                    }
                    // The time of day is dropped so a contract that begins on the requested day
                    // counts as in force for the whole day. For example, 14:30 on the 5th becomes
                    // midnight on the 5th, which passes DateBegin <= date for a contract starting
                    // on the 5th.
                    dtConract = dtConract.Date;
                    LPU_CONTRACT cnt = null;
                    // Sorting by DateBegin ascending matters because the loop keeps overwriting
                    // cnt. When contracts overlap, the one with the latest start that still covers
                    // the date wins. Sorting changes the order of LpuContracts itself, not a copy.
                    this.LpuContracts.Sort(new LexemList(LPU_CONTRACT.siaDateBegin));
                    foreach (LPU_CONTRACT c in this.LpuContracts)
                    {
                        // A contract is in force when it has begun on or before the date and
                        // either has no end date or ends on or after it, so the end day is
                        // included. If none matches, the field is set to null.
                        if (c.DateBegin.Value <= dtConract
                            && (c.DateEnd.IsNull || c.DateEnd.Value >= dtConract))
                        {
                            cnt = c;
                        }
                    }
                    // The result is written into the object field passed in and is not cached on
                    // the entity. The lookup runs again on every evaluation.
                    of.Value = cnt;
                    break;
                // Finds the per-capita tariff on a date, taking the date the same way as for the
                // contract. A tariff has no end date here: the newest tariff whose DateBegin is
                // not later than the date applies.
                case pMoCapitaTariff:
                    DateTime dtMoCapitaTariff = LocalConfiguration.GetDateTime();
                    if (step.ParametersCount > 0)
                    {
                        Object v = step.GetParameter(0).Evaluate(this);
                        if (v != null)
                        {
                            dtMoCapitaTariff = (v is IObjectField)
                                ? ((IObjectField)v).IsNull ? dtMoCapitaTariff : ((!(v is DateTimeField)) ? throw new ArgumentException("Параметр не является датой.") : ((DateTimeField)v).Value)
                                : (DateTime)v;
                        }
                    }
                    dtMoCapitaTariff = dtMoCapitaTariff.Date;
                    MO_CAPITA_TARIFF cpt = null;
                    // The true flag is taken as a descending sort, so the first tariff whose start
                    // is on or before the date is the most recent one, and the loop stops there.
                    // If the sort ran ascending instead, the oldest tariff would be returned. This
                    // reorders MoCapitaTariffs itself.
                    this.MoCapitaTariffs.Sort(new LexemList(MO_CAPITA_TARIFF.siaDateBegin), new bool[] { true });
                    foreach (MO_CAPITA_TARIFF c in this.MoCapitaTariffs)
                    {
                        // Tariffs are compared on DateBegin only. If all of them start after the
                        // date, or the list is empty, the field is set to null.
                        if (c.DateBegin.Value <= dtMoCapitaTariff)
                        {
                            cpt = c;
                            break;
                        }
                    }
                    of.Value = cpt;
                    break;
                // Every other computed attribute goes to the base class, so new computed names
                // must add a case above to be handled here.
                default:
                    base.CalculateAttribute(of, step);
                    break;
            }
        }
        #endregion CalculateAttribute(of, step) - GEst.Expression.StepString
        #endregion 9. Дополнительные реализации
    }
}
