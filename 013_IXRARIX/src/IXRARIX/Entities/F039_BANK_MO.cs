using System;

using GEst.Description;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;

using IXRARIX.Common;



namespace IXRARIX.Entities
{
    #region [ F039_BANK_MO ]

    /// <summary>
    /// Entity for the F039 dictionary of bank and treasury accounts of medical organisations. Every
    /// field is reached by its string name in Fields, so each name constant below must match the
    /// attribute name in the object description for "IXRARIX.F039_BANK_MO".
    /// </summary>
    [Serializable()]
    public class F039_BANK_MO : IESDataObject, IFederalDictionary
    {
        #region [ Поля ]

        /// <summary>
        /// Primary key attribute name. The a-prefixed constants name plain attributes and back the
        /// typed field properties of the same name.
        /// </summary>
        public const string aF039BankMoID = "F039BankMoID";
        /// <summary>
        /// Holds either a bank account or a treasury account number, as selected by ACCOUNTTYPE.
        /// </summary>
        public const string aACCOUNTNUM = "ACCOUNTNUM";
        /// <summary>
        /// Holds either the bank BIK or the treasury BIK, again selected by ACCOUNTTYPE.
        /// </summary>
        public const string aBANKBIK = "BANKBIK";
        public const string aCORRACCOUNT = "CORRACCOUNT";
        public const string aBANKNAME = "BANKNAME";
        public const string aINN = "INN";
        public const string aKPP = "KPP";
        public const string aSTA_CHARACTER = "STA_CHARACTER";
        public const string aTOFK_BIK = "TOFK_BIK";
        public const string aTOFK_CODE = "TOFK_CODE";
        public const string aTOFK_NAME = "TOFK_NAME";
        public const string aPERSONAL_ACCOUNT = "PERSONAL_ACCOUNT";
        public const string aFUNCTION_PERSONAL_ACCOUNT = "FUNCTION_PERSONAL_ACCOUNT";
        public const string aNAME_AGENCY = "NAME_AGENCY";
        public const string aPERSONAL_ACCOUNT_INCOME_ADMIN = "PERSONAL_ACCOUNT_INCOME_ADMIN";
        public const string aINN_INCOME_ADMIN = "INN_INCOME_ADMIN";
        public const string aNAME_INCOME_ADMIN = "NAME_INCOME_ADMIN";
        public const string aCODE_TOFK = "CODE_TOFK";
        public const string aKPP_INCOME_ADMIN = "KPP_INCOME_ADMIN";
        public const string aTREASURE_ACC_DEP_NAME = "TREASURE_ACC_DEP_NAME";
        public const string aTREASURE_ACC_DEP_INN = "TREASURE_ACC_DEP_INN";
        public const string aTREASURE_ACC_DEP_KPP = "TREASURE_ACC_DEP_KPP";
        public const string aDATEBEG = "DATEBEG";
        public const string aDATEEND = "DATEEND";
        /// <summary>
        /// Initialize sets Actual to false, so a new record is not actual until this is set
        /// explicitly.
        /// </summary>
        public const string aActual = "Actual";
        public const string aDOG_NUM = "DOG_NUM";
        public const string aDOG_DATE = "DOG_DATE";
        public const string aDOG_TERM_DATE = "DOG_TERM_DATE";
        /// <summary>
        /// Stored as a string field; nothing shown here computes or checks it.
        /// </summary>
        public const string aHash = "Hash";

        /// <summary>
        /// The ch-prefixed constants name choice attributes, read through ChoiceField. Their
        /// allowed codes are listed in the nested _ACCOUNTTYPE and _DOG_TERM classes.
        /// </summary>
        public const string chACCOUNTTYPE = "ACCOUNTTYPE";

        /// <summary>
        /// Контракт
        /// </summary>
        public const string chDOG_TERM = "DOG_TERM";
        

        /// <summary>
        /// The p-prefixed constants name links to other dictionary entities. Their properties cast
        /// Fields[...].Value to the linked type instead of returning a field.
        /// </summary>
        public const string pF031Ermo = "F031Ermo";
        public const string pF003Mo = "F003Mo";
        public const string pF032Trmo = "F032Trmo";

        #endregion

        #region [ Constructors ]

        /// <summary>
        /// Human-readable name of the object type.
        /// </summary>
        public const string ObjectDescription = "Банковские и казначейские счета МО";

        /// <summary>
        /// Entity name used by GetInstance. It must equal the name passed to the default
        /// constructor, or GetInstance would resolve a different description.
        /// </summary>
        public const string _Entity = "IXRARIX.F039_BANK_MO";

        /// <summary>
        /// Создание объекта по умолчанию.
        /// </summary>
        public F039_BANK_MO() : base("IXRARIX.F039_BANK_MO")
        {
        }

        /// <summary>
        /// Создает новый объект с именем DataName
        /// </summary>
        protected F039_BANK_MO(string DataName) : base(DataName)
        {
        }

        /// <summary>
        /// Конструктор для чтения объекта из БД.
        /// </summary>
        protected F039_BANK_MO(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment,
            object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор, который позволяет системе сериализовать объект
        /// </summary>
        protected F039_BANK_MO(System.Runtime.Serialization.SerializationInfo info,
                               System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
		{
		}

		#endregion

		#region [ KernelGetObject ]

		/// <summary>
		/// Framework factory hook for loading an existing record. Without this override, loaded
		/// records would not be created as F039_BANK_MO and the casts in GetInstance would fail.
		/// </summary>
		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment,
			object pkValue)
		{
			// The description, apartment and key are passed through unchanged, so the new object
			// binds to the same record.
			return new F039_BANK_MO(od, apartment, pkValue);
		}

		/// <summary>
		/// Factory hook for a fresh object. It reuses this instance's DataName so that subclasses
		/// built on the DataName constructor keep their own description.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new F039_BANK_MO(this.DataName);
		}

		#endregion

		#region [ Свойства для доступа к полям ]

		/// <summary>
		/// ПЕРВИЧНЫЙ КЛЮЧ
		/// </summary>
		public GEst.Common.Fields.GuidField F039BankMoID { get { return (GEst.Common.Fields.GuidField)Fields[aF039BankMoID]; } }

		/// <summary>
		/// № счета Банка / Счета ТО ФК (LS_BANK/LS_TOFK) Значение определяется признаком K
		/// </summary>
		public GEst.Common.Fields.StringField ACCOUNTNUM { get { return (GEst.Common.Fields.StringField)Fields[aACCOUNTNUM]; } }

		/// <summary>
		/// БИК Банка / БИК ТО ФК (BIK_BANK/BIK_TOFK) Значение определяется признаком K Такое же значение имеет атрибут BIC в полях RECIPIENT
		/// </summary>
		public GEst.Common.Fields.StringField BANKBIK { get { return (GEst.Common.Fields.StringField)Fields[aBANKBIK]; } }

		/// <summary>
		/// № корреспондентского счета Банка / не заполняется (CORSCET_BANK/-) Значение определяется признаком K Такое же значение имеет атрибут ACC в полях RECIPIENT
		/// </summary>
		public GEst.Common.Fields.StringField CORRACCOUNT { get { return (GEst.Common.Fields.StringField)Fields[aCORRACCOUNT]; } }

		/// <summary>
		/// Наименование Банка / не заполняется (NAME_BANK/-)
		/// </summary>
		public GEst.Common.Fields.StringField BANKNAME { get { return (GEst.Common.Fields.StringField)Fields[aBANKNAME]; } }

		/// <summary>
		/// ИНН получателя Берется из поля INN, если пусто то из поля INN_KPP Последовательность заполнения: сначала 0, если не создавалась то 1, если нет 9
		/// </summary>
		public GEst.Common.Fields.StringField INN { get { return (GEst.Common.Fields.StringField)Fields[aINN]; } }

		/// <summary>
		/// КПП получателя Берется из поля KPP, если пусто то из поля INN_KPP Последовательность заполнения: сначала 0, если не создавалась то 1, если нет 9
		/// </summary>
		public GEst.Common.Fields.StringField KPP { get { return (GEst.Common.Fields.StringField)Fields[aKPP]; } }

		/// <summary>
		/// Вид счета Бюджетный счет/Внебюджетный(St_Character)
		/// </summary>
		public GEst.Common.Fields.StringField STA_CHARACTER { get { return (GEst.Common.Fields.StringField)Fields[aSTA_CHARACTER]; } }

		/// <summary>
		/// БИК ТО ФК (BIK_TOFK)
		/// </summary>
		public GEst.Common.Fields.StringField TOFK_BIK { get { return (GEst.Common.Fields.StringField)Fields[aTOFK_BIK]; } }

		/// <summary>
		/// Код ТО ФК (KOD_TOFK)
		/// </summary>
		public GEst.Common.Fields.StringField TOFK_CODE { get { return (GEst.Common.Fields.StringField)Fields[aTOFK_CODE]; } }

		/// <summary>
		/// Наименование ТО ФК (NAME_TOFK)
		/// </summary>
		public GEst.Common.Fields.StringField TOFK_NAME { get { return (GEst.Common.Fields.StringField)Fields[aTOFK_NAME]; } }

		/// <summary>
		/// № лицевого счета администратора источника (MAR_СЧ)
		/// </summary>
		public GEst.Common.Fields.StringField PERSONAL_ACCOUNT { get { return (GEst.Common.Fields.StringField)Fields[aPERSONAL_ACCOUNT]; } }

		/// <summary>
		/// № и наименование функционального счёта (MAR_ФСЧ)
		/// </summary>
		public GEst.Common.Fields.StringField FUNCTION_PERSONAL_ACCOUNT { get { return (GEst.Common.Fields.StringField)Fields[aFUNCTION_PERSONAL_ACCOUNT]; } }

		/// <summary>
		/// Наименование ОКВ (MAR_ОКВ)
		/// </summary>
		public GEst.Common.Fields.StringField NAME_AGENCY { get { return (GEst.Common.Fields.StringField)Fields[aNAME_AGENCY]; } }

		/// <summary>
		/// Признак величины (MAR_ПЗ)
		/// </summary>
		public GEst.Common.Fields.BoolField PERSONAL_ACCOUNT_INCOME_ADMIN { get { return (GEst.Common.Fields.BoolField)Fields[aPERSONAL_ACCOUNT_INCOME_ADMIN]; } }

		/// <summary>
		/// ИНН администратора источника (MAR_ИНН)
		/// </summary>
		public GEst.Common.Fields.StringField INN_INCOME_ADMIN { get { return (GEst.Common.Fields.StringField)Fields[aINN_INCOME_ADMIN]; } }

		/// <summary>
		/// Наименование администратора источника (MAR_НАИМ)
		/// </summary>
		public GEst.Common.Fields.StringField NAME_INCOME_ADMIN { get { return (GEst.Common.Fields.StringField)Fields[aNAME_INCOME_ADMIN]; } }

		/// <summary>
		/// Код ТОФК (MAR_КТОФК)
		/// </summary>
		public GEst.Common.Fields.StringField CODE_TOFK { get { return (GEst.Common.Fields.StringField)Fields[aCODE_TOFK]; } }

		/// <summary>
		/// КПП администратора источника (MAR_КПП)
		/// </summary>
		public GEst.Common.Fields.StringField KPP_INCOME_ADMIN { get { return (GEst.Common.Fields.StringField)Fields[aKPP_INCOME_ADMIN]; } }

		/// <summary>
		/// Наименование департамента (PER_DEP)
		/// </summary>
		public GEst.Common.Fields.StringField TREASURE_ACC_DEP_NAME { get { return (GEst.Common.Fields.StringField)Fields[aTREASURE_ACC_DEP_NAME]; } }

		/// <summary>
		/// ИНН департамента (U_INN)
		/// </summary>
		public GEst.Common.Fields.StringField TREASURE_ACC_DEP_INN { get { return (GEst.Common.Fields.StringField)Fields[aTREASURE_ACC_DEP_INN]; } }

		/// <summary>
		/// КПП департамента (U_KPP)
		/// </summary>
		public GEst.Common.Fields.StringField TREASURE_ACC_DEP_KPP { get { return (GEst.Common.Fields.StringField)Fields[aTREASURE_ACC_DEP_KPP]; } }

		/// <summary>
		/// DATEBEG
		/// </summary>
		public GEst.Common.Fields.DateTimeField DATEBEG { get { return (GEst.Common.Fields.DateTimeField)Fields[aDATEBEG]; } }

		/// <summary>
		/// DATEEND
		/// </summary>
		public GEst.Common.Fields.DateTimeField DATEEND { get { return (GEst.Common.Fields.DateTimeField)Fields[aDATEEND]; } }

		/// <summary>
        /// Запись актуальна?
		/// </summary>
		public GEst.Common.Fields.BoolField Actual { get { return (GEst.Common.Fields.BoolField)Fields[aActual]; } }

		/// <summary>
		/// № Контракта
		/// </summary>
		public GEst.Common.Fields.StringField DOG_NUM { get { return (GEst.Common.Fields.StringField)Fields[aDOG_NUM]; } }

		/// <summary>
		/// DOG_DATE
		/// </summary>
		public GEst.Common.Fields.DateTimeField DOG_DATE { get { return (GEst.Common.Fields.DateTimeField)Fields[aDOG_DATE]; } }

		/// <summary>
		/// DOG_TERM_DATE
		/// </summary>
		public GEst.Common.Fields.DateTimeField DOG_TERM_DATE { get { return (GEst.Common.Fields.DateTimeField)Fields[aDOG_TERM_DATE]; } }

		/// <summary>
		/// hash
		/// </summary>
		public GEst.Common.Fields.StringField Hash { get { return (GEst.Common.Fields.StringField)Fields[aHash]; } }

		/// <summary>
		/// Тип счета - 1 - банковский, 2 - казначейский
		/// </summary>
		public GEst.Common.Fields.ChoiceField ACCOUNTTYPE { get { return (GEst.Common.Fields.ChoiceField)Fields[chACCOUNTTYPE]; } }

		/// <summary>
		/// Признак контракта. 1 – существует, 0 – отсутствует
		/// </summary>
		public GEst.Common.Fields.ChoiceField DOG_TERM { get { return (GEst.Common.Fields.ChoiceField)Fields[chDOG_TERM]; } }

		/// <summary>
		/// Данные в таблице ФОМС
		/// </summary>
		public F031_ERMO F031Ermo
		{
			// A null Value yields null. A value of any other type throws InvalidCastException.
			get { return (F031_ERMO)Fields[pF031Ermo].Value; }
			set { Fields[pF031Ermo].Value = value; }
		}

		/// <summary>
		/// Данные в таблице ФОМС
		/// </summary>
		public F003_MO F003Mo
		{
			// Same cast rule applies: null passes through, and a mismatched type throws.
			get { return (F003_MO)Fields[pF003Mo].Value; }
			set { Fields[pF003Mo].Value = value; }
		}

		/// <summary>
		/// Данные в таблице ФОМС
		/// </summary>
		public F032_TRMO F032Trmo
		{
			// Same cast rule applies: null passes through, and a mismatched type throws.
			get { return (F032_TRMO)Fields[pF032Trmo].Value; }
			set { Fields[pF032Trmo].Value = value; }
		}

		#endregion

		#region [ Get Instance ]

		/// <summary>
		/// Создает экземпляр объекта
		/// </summary>
		public static F039_BANK_MO GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			// With no apartment, the process-wide BaseObject factory is used. Otherwise the object
			// is created inside the given apartment's scope.
			if (apartment == null)
			{
				// The cast throws InvalidCastException if _Entity is mapped to another class.
				return (F039_BANK_MO)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			}
			else
			{
				return (F039_BANK_MO)apartment.GetInstance(_Entity, isNew);
			}
		}

		/// <summary>
		/// Создает экземпляр объекта
		/// </summary>
		public static F039_BANK_MO GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			// Same choice of scope as the isNew overload, but loads by primary key. Because one
			// overload takes a bool and the other an object, a bool argument always selects the
			// creation overload.
			if (apartment == null)
			{
				return (F039_BANK_MO)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (F039_BANK_MO)apartment.GetInstance(_Entity, primaryKey);
			}
		}

		#endregion

		#region [ Инициализация атрибутов ]

		/// <summary>
		/// Defaults are set after base.Initialize so that they override whatever the base sets for
		/// the same fields.
		/// </summary>
		protected override void Initialize()
        {
            base.Initialize();

			this.Actual.Value = false;
		}

        #endregion

        #region [ StepInfo ]

        /// <summary>
        /// Expression path constants, one per attribute name, used to build queries and
        /// required-attribute lists. Renaming a name constant changes the path with it.
        /// </summary>
        public static readonly StepString siaF039BankMoID = new StepString(aF039BankMoID);

        public static readonly StepString siaACCOUNTNUM = new StepString(aACCOUNTNUM);

        public static readonly StepString siaBANKBIK = new StepString(aBANKBIK);

        public static readonly StepString siaCORRACCOUNT = new StepString(aCORRACCOUNT);

        public static readonly StepString siaBANKNAME = new StepString(aBANKNAME);

        public static readonly StepString siaINN = new StepString(aINN);

        public static readonly StepString siaKPP = new StepString(aKPP);

        public static readonly StepString siaSTA_CHARACTER = new StepString(aSTA_CHARACTER);

        public static readonly StepString siaTOFK_BIK = new StepString(aTOFK_BIK);

        public static readonly StepString siaTOFK_CODE = new StepString(aTOFK_CODE);

        public static readonly StepString siaTOFK_NAME = new StepString(aTOFK_NAME);

        public static readonly StepString siaPERSONAL_ACCOUNT = new StepString(aPERSONAL_ACCOUNT);

        public static readonly StepString siaFUNCTION_PERSONAL_ACCOUNT = new StepString(aFUNCTION_PERSONAL_ACCOUNT);

        public static readonly StepString siaNAME_AGENCY = new StepString(aNAME_AGENCY);

        public static readonly StepString siaPERSONAL_ACCOUNT_INCOME_ADMIN = new StepString(aPERSONAL_ACCOUNT_INCOME_ADMIN);

        public static readonly StepString siaINN_INCOME_ADMIN = new StepString(aINN_INCOME_ADMIN);

        public static readonly StepString siaNAME_INCOME_ADMIN = new StepString(aNAME_INCOME_ADMIN);

        public static readonly StepString siaCODE_TOFK = new StepString(aCODE_TOFK);

        public static readonly StepString siaKPP_INCOME_ADMIN = new StepString(aKPP_INCOME_ADMIN);

        public static readonly StepString siaTREASURE_ACC_DEP_NAME = new StepString(aTREASURE_ACC_DEP_NAME);

        public static readonly StepString siaTREASURE_ACC_DEP_INN = new StepString(aTREASURE_ACC_DEP_INN);

        public static readonly StepString siaTREASURE_ACC_DEP_KPP = new StepString(aTREASURE_ACC_DEP_KPP);

        public static readonly StepString siaDATEBEG = new StepString(aDATEBEG);

        public static readonly StepString siaDATEEND = new StepString(aDATEEND);

        public static readonly StepString siaActual = new StepString(aActual);

        public static readonly StepString siaDOG_NUM = new StepString(aDOG_NUM);

        public static readonly StepString siaDOG_DATE = new StepString(aDOG_DATE);

        public static readonly StepString siaDOG_TERM_DATE = new StepString(aDOG_TERM_DATE);

        public static readonly StepString siaHash = new StepString(aHash);

        /// <summary>
        /// Paths for the choice attributes.
        /// </summary>
        public static readonly StepString sichACCOUNTTYPE = new StepString(chACCOUNTTYPE);

        public static readonly StepString sichDOG_TERM = new StepString(chDOG_TERM);

        /// <summary>
        /// Paths for the linked entities. They can be listed as required attributes, as F042_TREKMP
        /// does with sipN_EXPERT.
        /// </summary>
        public static readonly StepString sipF031Ermo = new StepString(pF031Ermo);

        public static readonly StepString sipF003Mo = new StepString(pF003Mo);

        public static readonly StepString sipF032Trmo = new StepString(pF032Trmo);

        /// <summary>
        /// Тип счета
        /// </summary>
        public static class _ACCOUNTTYPE
        {
            /// <summary>
            /// Банковский
            /// </summary>
            public const int _1 = 1;

            /// <summary>
            /// Казначейский
            /// </summary>
            public const int _2 = 2;
        }

        /// <summary>
        /// Признак контракта. 1 – существует, 0 – отсутствует
        /// </summary>
        public static class _DOG_TERM
        {
            /// <summary>
            /// 0 – отсутствует
            /// </summary>
            public const int _0 = 0;

            /// <summary>
            /// 1 – существует
            /// </summary>
            public const int _1 = 1;
        }

        #endregion
    }

    #endregion
}
