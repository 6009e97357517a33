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
    /// Directory of territorial compulsory health insurance funds. Unlike the other dictionaries,
    /// the primary key is the string TF_KOD rather than a Guid, so any leading zeros in it are kept
    /// as text. The integer KF_TF region code is a separate field and is not the key. Registration
    /// and bank codes such as TF_OKATO, TF_OGRN, INN, KPP, BIK, OKTMO and INDEX are also
    /// StringFields, so this class applies no length, digit or checksum rule to them. There is no
    /// Initialize override, so D_EDIT, D_END, CountSluchs and the other fields get no defaults from
    /// this class. Serializable is not inherited, so it is declared again here. The public
    /// constructor's literal must match _Entity, because both factory methods cast what they find
    /// under _Entity to this class.
    /// </summary>
    [Serializable()]
    public partial class F001_TFOMS : IESDataObject, IFederalDictionary
    {
        /// <summary>Ключевая строковая константа для поля 'TF_KOD'.</summary>
        public const string aTF_KOD = "TF_KOD";
        /// <summary>Ключевая строковая константа для поля 'TF_OKATO'.</summary>
        public const string aTF_OKATO = "TF_OKATO";
        /// <summary>Ключевая строковая константа для поля 'TF_OGRN'.</summary>
        public const string aTF_OGRN = "TF_OGRN";
        /// <summary>Ключевая строковая константа для поля 'NAME_TFP'.</summary>
        public const string aNAME_TFP = "NAME_TFP";
        /// <summary>Ключевая строковая константа для поля 'NAME_TFK'.</summary>
        public const string aNAME_TFK = "NAME_TFK";
        /// <summary>Ключевая строковая константа для поля 'INDEX'.</summary>
        public const string aINDEX = "INDEX";
        /// <summary>Ключевая строковая константа для поля 'ADDRESS'.</summary>
        public const string aADDRESS = "ADDRESS";
        /// <summary>Ключевая строковая константа для поля 'FAM_DIR'.</summary>
        public const string aFAM_DIR = "FAM_DIR";
        /// <summary>Ключевая строковая константа для поля 'IM_DIR'.</summary>
        public const string aIM_DIR = "IM_DIR";
        /// <summary>Ключевая строковая константа для поля 'OT_DIR'.</summary>
        public const string aOT_DIR = "OT_DIR";
        /// <summary>Ключевая строковая константа для поля 'PHONE'.</summary>
        public const string aPHONE = "PHONE";
        /// <summary>Ключевая строковая константа для поля 'FAX'.</summary>
        public const string aFAX = "FAX";
        /// <summary>Ключевая строковая константа для поля 'E_MAIL'.</summary>
        public const string aE_MAIL = "E_MAIL";
        /// <summary>Ключевая строковая константа для поля 'KF_TF'.</summary>
        public const string aKF_TF = "KF_TF";
        /// <summary>Ключевая строковая константа для поля 'WWW'.</summary>
        public const string aWWW = "WWW";
        /// <summary>Ключевая строковая константа для поля 'D_EDIT'.</summary>
        public const string aD_EDIT = "D_EDIT";
        /// <summary>Ключевая строковая константа для поля 'D_END'.</summary>
        public const string aD_END = "D_END";
        /// <summary>Ключевая строковая константа для поля 'TR_NAME'.</summary>
        public const string aTR_NAME = "TR_NAME";
        /// <summary>Ключевая строковая константа для поля 'T_NAIM'.</summary>
        public const string aT_NAIM = "T_NAIM";
        /// <summary>Ключевая строковая константа для поля 'BIK'.</summary>
        public const string aBIK = "BIK";
        /// <summary>Ключевая строковая константа для поля 'INN'.</summary>
        public const string aINN = "INN";
        /// <summary>Ключевая строковая константа для поля 'T_B'.</summary>
        public const string aT_B = "T_B";
        /// <summary>Ключевая строковая константа для поля 'OKTMO'.</summary>
        public const string aOKTMO = "OKTMO";
        /// <summary>Ключевая строковая константа для поля 'T_RS'.</summary>
        public const string aT_RS = "T_RS";
        /// <summary>Ключевая строковая константа для поля 'L_RS'.</summary>
        public const string aL_RS = "L_RS";
        /// <summary>Ключевая строковая константа для поля 'L_NAIM'.</summary>
        public const string aL_NAIM = "L_NAIM";
        /// <summary>Ключевая строковая константа для поля 'L_B'.</summary>
        public const string aL_B = "L_B";
        /// <summary>Ключевая строковая константа для поля 'KPP'.</summary>
        public const string aKPP = "KPP";
        /// <summary>Ключевая строковая константа для поля 'ShortFIODative'.</summary>
        public const string aShortFIODative = "ShortFIODative";
        /// <summary>Ключевая строковая константа для поля 'PAYMENT_PRED'.</summary>
        public const string aPAYMENT_PRED = "PAYMENT_PRED";
        /// <summary>Ключевая строковая константа для поля 'KBK'.</summary>
        public const string aKBK = "KBK";
        /// <summary>Ключевая строковая константа для поля 'CountSluchs'.</summary>
        public const string aCountSluchs = "CountSluchs";

        /// <summary>Ключевая строковая константа для ссылки 'FederalDistrict'.</summary>
        public const string pFederalDistrict = "FederalDistrict";
        /// <summary>Ключевая строковая константа для ссылки 'F010Subject'.</summary>
        public const string pF010Subject = "F010Subject";

        /// <summary>Текстовое описание объекта src('F001_TFOMS').</summary>
        public const string ObjectDescription = "Справочник территориальных фондов ОМС";

        /// <summary>Идентификатор объекта в домене для данной сущности.</summary>
        public const string _Entity = "IXRARIX.F001_TFOMS";

        #region constructors

        /// <excludeDoc />
        public F001_TFOMS() : base("IXRARIX.F001_TFOMS"){}
        /// <excludeDoc />
        protected F001_TFOMS(string DataName) : base(DataName){}
        /// <excludeDoc />
        protected F001_TFOMS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue){}
        /// <excludeDoc />
        protected F001_TFOMS(SerializationInfo info, StreamingContext context) : base(info, context) {}

        /// <excludeDoc />
        protected override BaseObject KernelGetObject( IObjectDescription od, Apartment apartment, object pkValue ) { return new F001_TFOMS(od, apartment, pkValue); }
        /// <excludeDoc />
        protected override BaseObject KernelGetObject() { return new F001_TFOMS(DataName); }

        #endregion




        /// <summary>Первичный ключ: 'TF_KOD', 'Код ТФОМС'.</summary>
        public StringField TF_KOD { get { return (StringField)Fields[aTF_KOD]; } }

        /// <summary>Код ОКАТО: 'TF_OKATO', 'Код ОКАТО'.</summary>
        public StringField TF_OKATO { get { return (StringField)Fields[aTF_OKATO]; } }

        /// <summary>Код (номер) ОГРН: 'TF_OGRN', 'ОГРН'.</summary>
        public StringField TF_OGRN { get { return (StringField)Fields[aTF_OGRN]; } }

        /// <summary>Полное наименование ТФОМС: 'NAME_TFP', 'Полное наименование ТФОМС'.</summary>
        public StringField NAME_TFP { get { return (StringField)Fields[aNAME_TFP]; } }

        /// <summary>Краткое наименование ТФОМС: 'NAME_TFK', 'Краткое наименование ТФОМС'.</summary>
        public StringField NAME_TFK { get { return (StringField)Fields[aNAME_TFK]; } }

        /// <summary>Почтовый индекс: 'INDEX', 'Почтовый индекс'.</summary>
        public StringField INDEX { get { return (StringField)Fields[aINDEX]; } }

        /// <summary>Адрес ТФОМС: 'ADDRESS', 'Адрес'.</summary>
        public StringField ADDRESS { get { return (StringField)Fields[aADDRESS]; } }

        /// <summary>Фамилия руководителя: 'FAM_DIR', 'Фамилия руководителя'.</summary>
        public StringField FAM_DIR { get { return (StringField)Fields[aFAM_DIR]; } }

        /// <summary>Имя руководителя: 'IM_DIR', 'Имя руководителя'.</summary>
        public StringField IM_DIR { get { return (StringField)Fields[aIM_DIR]; } }

        /// <summary>Отчество руководителя: 'OT_DIR', 'Отчество руководителя'.</summary>
        public StringField OT_DIR { get { return (StringField)Fields[aOT_DIR]; } }

        /// <summary>Телефон: 'PHONE', 'Телефон'.</summary>
        public StringField PHONE { get { return (StringField)Fields[aPHONE]; } }

        /// <summary>Факс: 'FAX', 'Факс'.</summary>
        public StringField FAX { get { return (StringField)Fields[aFAX]; } }

        /// <summary>Email: 'E_MAIL', 'Email'.</summary>
        public StringField E_MAIL { get { return (StringField)Fields[aE_MAIL]; } }

        /// <summary>Код региона: 'KF_TF', 'Код региона'.</summary>
        public IntField KF_TF { get { return (IntField)Fields[aKF_TF]; } }

        /// <summary>'WWW', 'Адрес в сети'.</summary>
        public StringField WWW { get { return (StringField)Fields[aWWW]; } }

        /// <summary>D_EDIT: 'D_EDIT', '.'.</summary>
        public DateTimeField D_EDIT { get { return (DateTimeField)Fields[aD_EDIT]; } }

        /// <summary>D_END: 'D_END', '.'.</summary>
        public DateTimeField D_END { get { return (DateTimeField)Fields[aD_END]; } }

        /// <summary>TR_NAME: 'TR_NAME', '.'.</summary>
        public StringField TR_NAME { get { return (StringField)Fields[aTR_NAME]; } }

        /// <summary>T_NAIM: 'T_NAIM', '.'.</summary>
        public StringField T_NAIM { get { return (StringField)Fields[aT_NAIM]; } }

        /// <summary>BIK: 'BIK', '.'.</summary>
        public StringField BIK { get { return (StringField)Fields[aBIK]; } }

        /// <summary>INN: 'INN', '.'.</summary>
        public StringField INN { get { return (StringField)Fields[aINN]; } }

        /// <summary>T_B: 'T_B', '.'.</summary>
        public StringField T_B { get { return (StringField)Fields[aT_B]; } }

        /// <summary>OKTMO: 'OKTMO', '.'.</summary>
        public StringField OKTMO { get { return (StringField)Fields[aOKTMO]; } }

        /// <summary>T_RS: 'T_RS', '.'.</summary>
        public StringField T_RS { get { return (StringField)Fields[aT_RS]; } }

        /// <summary>L_RS: 'L_RS', '.'.</summary>
        public StringField L_RS { get { return (StringField)Fields[aL_RS]; } }

        /// <summary>L_NAIM: 'L_NAIM', '.'.</summary>
        public StringField L_NAIM { get { return (StringField)Fields[aL_NAIM]; } }

        /// <summary>L_B: 'L_B', '.'.</summary>
        public StringField L_B { get { return (StringField)Fields[aL_B]; } }

        /// <summary>KPP: 'KPP', '.'.</summary>
        public StringField KPP { get { return (StringField)Fields[aKPP]; } }

        /// <summary>ShortFIODative: 'ShortFIODative', '.'.</summary>
        public StringField ShortFIODative { get { return (StringField)Fields[aShortFIODative]; } }

        /// <summary>PAYMENT_PRED: 'PAYMENT_PRED', '.'.</summary>
        public StringField PAYMENT_PRED { get { return (StringField)Fields[aPAYMENT_PRED]; } }

        /// <summary>KBK: 'KBK', '.'.</summary>
        public StringField KBK { get { return (StringField)Fields[aKBK]; } }

        /// <summary>CountSluchs: 'CountSluchs', '.'.</summary>
        public IntField CountSluchs { get { return (IntField)Fields[aCountSluchs]; } }

        /// <summary>
        /// Сущность. Однотипное соответствие: F001_TFOMS->F015:FederalDistrict
        /// </summary>
        public F015_FEDERAL_DISTRICT FederalDistrict
        {
            // Returns null when no federal district is linked, because a null Value casts to null.
            // A stored value of another type throws InvalidCastException.
            get { return (F015_FEDERAL_DISTRICT)Fields[pFederalDistrict].Value; }
            // The value is stored as given, either an instance or null. It sits in Fields under
            // pFederalDistrict, the same name that sipFederalDistrict carries, so renaming one
            // without the other breaks the link.
            set { Fields[pFederalDistrict].Value = value; }
        }

        /// <summary>
        /// 'Справочник территориальных фондов ОМС'.
        /// </summary>
        public static F001_TFOMS GetInstance( bool isNew = true, Apartment apartment = null )
        {
            // GetInstance() with no arguments binds here with isNew true, because the key overload
            // has no default for primaryKey. A bool literal always picks this overload. A bool
            // held in an object variable goes to the key overload instead.
            if( null == apartment ) return (F001_TFOMS)GetInstance( _Entity, isNew );
            // When an apartment is given, the instance comes from that apartment rather than from
            // the inherited static lookup. The cast expects this class under _Entity.
            return (F001_TFOMS)apartment.GetInstance( _Entity, isNew );
        }
        /// <summary>
        /// 'Справочник территориальных фондов ОМС'.
        /// </summary>
        public static F001_TFOMS GetInstance( object primaryKey, Apartment apartment = null )
        {
            // The key is the TF_KOD string. An int such as the KF_TF region code also compiles
            // against this overload, since any value converts to object, but it is not the primary
            // key and does not address the row. A null result of the lookup passes through the
            // cast as null.
            if( null == apartment ) return (F001_TFOMS)GetInstance( _Entity, primaryKey );
            // The same key rules apply on the apartment path. Only the source of the lookup
            // differs from the static fallback above.
            return (F001_TFOMS)apartment.GetInstance( _Entity, primaryKey );
        }

        // String constants

        /// <summary>Поле 'TF_KOD', 'Код ТФОМС'.</summary>
        public static readonly StepString siaTF_KOD = new("TF_KOD");
        /// <summary>Поле 'TF_OKATO', 'Код ОКАТО'.</summary>
        public static readonly StepString siaTF_OKATO = new("TF_OKATO");
        /// <summary>Поле 'TF_OGRN', 'ОГРН'.</summary>
        public static readonly StepString siaTF_OGRN = new("TF_OGRN");
        /// <summary>Поле 'NAME_TFP', 'Полное наименование ТФОМС'.</summary>
        public static readonly StepString siaNAME_TFP = new("NAME_TFP");
        /// <summary>Поле 'NAME_TFK', 'Краткое наименование ТФОМС'.</summary>
        public static readonly StepString siaNAME_TFK = new("NAME_TFK");
        /// <summary>Поле 'INDEX', 'Почтовый индекс'.</summary>
        public static readonly StepString siaINDEX = new("INDEX");
        /// <summary>Поле 'ADDRESS', 'Адрес'.</summary>
        public static readonly StepString siaADDRESS = new("ADDRESS");
        /// <summary>Поле 'FAM_DIR', 'Фамилия руководителя'.</summary>
        public static readonly StepString siaFAM_DIR = new("FAM_DIR");
        /// <summary>Поле 'IM_DIR', 'Имя руководителя'.</summary>
        public static readonly StepString siaIM_DIR = new("IM_DIR");
        /// <summary>Поле 'OT_DIR', 'Отчество руководителя'.</summary>
        public static readonly StepString siaOT_DIR = new("OT_DIR");
        /// <summary>Поле 'PHONE', 'Телефон'.</summary>
        public static readonly StepString siaPHONE = new("PHONE");
        /// <summary>Поле 'FAX', 'Факс'.</summary>
        public static readonly StepString siaFAX = new("FAX");
        /// <summary>Поле 'E_MAIL', 'Email'.</summary>
        public static readonly StepString siaE_MAIL = new("E_MAIL");
        /// <summary>Поле 'KF_TF', 'Код региона'.</summary>
        public static readonly StepString siaKF_TF = new("KF_TF");
        /// <summary>Поле 'WWW', 'Адрес в сети'.</summary>
        public static readonly StepString siaWWW = new("WWW");
        /// <summary>Поле 'D_EDIT', '.'.</summary>
        public static readonly StepString siaD_EDIT = new("D_EDIT");
        /// <summary>Поле 'D_END', '.'.</summary>
        public static readonly StepString siaD_END = new("D_END");
        /// <summary>Поле 'TR_NAME', '.'.</summary>
        public static readonly StepString siaTR_NAME = new("TR_NAME");
        /// <summary>Поле 'T_NAIM', '.'.</summary>
        public static readonly StepString siaT_NAIM = new("T_NAIM");
        /// <summary>Поле 'BIK', '.'.</summary>
        public static readonly StepString siaBIK = new("BIK");
        /// <summary>Поле 'INN', '.'.</summary>
        public static readonly StepString siaINN = new("INN");
        /// <summary>Поле 'T_B', '.'.</summary>
        public static readonly StepString siaT_B = new("T_B");
        /// <summary>Поле 'OKTMO', '.'.</summary>
        public static readonly StepString siaOKTMO = new("OKTMO");
        /// <summary>Поле 'T_RS', '.'.</summary>
        public static readonly StepString siaT_RS = new("T_RS");
        /// <summary>Поле 'L_RS', '.'.</summary>
        public static readonly StepString siaL_RS = new("L_RS");
        /// <summary>Поле 'L_NAIM', '.'.</summary>
        public static readonly StepString siaL_NAIM = new("L_NAIM");
        /// <summary>Поле 'L_B', '.'.</summary>
        public static readonly StepString siaL_B = new("L_B");
        /// <summary>Поле 'KPP', '.'.</summary>
        public static readonly StepString siaKPP = new("KPP");
        /// <summary>Поле 'ShortFIODative', '.'.</summary>
        public static readonly StepString siaShortFIODative = new("ShortFIODative");
        /// <summary>Поле 'PAYMENT_PRED', '.'.</summary>
        public static readonly StepString siaPAYMENT_PRED = new("PAYMENT_PRED");
        /// <summary>Поле 'KBK', '.'.</summary>
        public static readonly StepString siaKBK = new("KBK");
        /// <summary>Поле 'CountSluchs', '.'.</summary>
        public static readonly StepString siaCountSluchs = new("CountSluchs");

        /// <summary>Ссылка FederalDistrict. Сущность в которую входит данный объект: ChildName='F001_TFOMS', RoleName: 'FederalDistrict'.</summary>
        public static readonly StepString sipFederalDistrict = new("FederalDistrict");
        /// <summary>Ссылка F010Subject. Сущность в которую входит данный объект: ChildName='F001_TFOMS', RoleName: 'F010Subject'.</summary>
        public static readonly StepString sipF010Subject = new("F010Subject");
    }
}
