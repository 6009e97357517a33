using System;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;

using GEst;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Полис застрахованного
	/// </summary>
	[Serializable]
	public partial class INSURED_POLICY : IESDataObject
	{
#region Initialization, static part
    #region fields
        #region атрибуты

        /// <summary>
        ///  Идентификатор полиса (PK)
        /// </summary>
        public const string aInsuredPolicyID = "InsuredPolicyID";
        		/// <summary>
        ///  Дата начала страхования
        /// </summary>
        public const string aDateBegin = "DateBegin";
        		/// <summary>
        ///  Дата окончания
        /// </summary>
        public const string aDateEnd = "DateEnd";
        		/// <summary>
        ///  Фактическая дата окончания
        /// </summary>
        public const string aDateStop = "DateStop";
        		/// <summary>
        ///  Номер бланка
        /// </summary>
        public const string aBlankNumber = "BlankNumber";
        		/// <summary>
        ///  Фамилия
        /// </summary>
        public const string aLastName = "LastName";
        		/// <summary>
        ///  Имя
        /// </summary>
        public const string aFirstName = "FirstName";
        		/// <summary>
        ///  Отчество
        /// </summary>
        public const string aPatronymic = "Patronymic";
        		/// <summary>
        ///  Дата рождения
        /// </summary>
        public const string aBirhday = "Birhday";
        		/// <summary>
        ///  Телефон
        /// </summary>
        public const string aPhone = "Phone";
        		/// <summary>
        ///  E-Mail адрес
        /// </summary>
        public const string aEmail = "Email";
        		/// <summary>
        ///  Фамилия Имя Отчество плательщика
        /// </summary>
        public const string aFIO = "FIO";
        		/// <summary>
        ///  Фамилия представителя
        /// </summary>
        public const string aPrLastName = "PrLastName";
        		/// <summary>
        ///  Имя представителя
        /// </summary>
        public const string aPrFirstName = "PrFirstName";
        		/// <summary>
        ///  Отчество представителя
        /// </summary>
        public const string aPrPatronymic = "PrPatronymic";
        		/// <summary>
        ///  Дата редактирования
        /// </summary>
        public const string aEditDate = "EditDate";
        		/// <summary>
        ///  Комментарии
        /// </summary>
        public const string aCOMMENT = "COMMENT";
        public const string aIsReturn = "IsReturn";
        public const string aEqualAddresses = "EqualAddresses";
        		/// <summary>
        ///  Фото
        /// </summary>
        public const string aPhoto = "Photo";
        		/// <summary>
        ///  Электронная подпись
        /// </summary>
        public const string aSignat = "Signat";
        		/// <summary>
        ///  БОМЖ
        /// </summary>
        public const string aBOMJ = "BOMJ";
        		/// <summary>
        ///  Адрес представителя
        /// </summary>
        public const string aPrAddress = "PrAddress";
        		/// <summary>
        ///  Дата рождения представителя
        /// </summary>
        public const string aPrBirhday = "PrBirhday";
        		/// <summary>
        ///  Место рождения
        /// </summary>
        public const string aMR = "MR";
        		/// <summary>
        ///  Дата подачи заявления
        /// </summary>
        public const string aApplDate = "ApplDate";
        		/// <summary>
        ///  Фамилия Имя Отчество в одну строку
        /// </summary>
        public const string aFIO_PR = "FIO_PR";
        		/// <summary>
        ///  Признак корректной регистрации полиса в ФНС
        /// </summary>
        public const string chERP = "ERP";
        		/// <summary>
        ///  Состояние заявления
        /// </summary>
        public const string chCurrentState = "CurrentState";
        		/// <summary>
        ///  Состояние заявления для госзнака
        /// </summary>
        public const string chGosznakStatus = "GosznakStatus";
        		/// <summary>
        ///  Тип представителя
        /// </summary>
        public const string chPrType = "PrType";
        		/// <summary>
        ///  Ключ достоверности ФИО
        /// </summary>
        public const string chDOST = "DOST";
        		/// <summary>
        ///  Статус представителя
        /// </summary>
        public const string chPrStatus = "PrStatus";
        #endregion
        
        #region ссылки
        
        /// <summary>
        ///  Адрес представителя
        /// </summary>
        public const string pPrAddr = "PrAddr";
        		/// <summary>
        ///  Застрахованное лицо
        /// </summary>
        public const string pInsured = "Insured";
        		/// <summary>
        ///  Данные страхового полиса
        /// </summary>
        public const string pPolicy = "Policy";
        		/// <summary>
        ///  Пол
        /// </summary>
        public const string pSex = "Sex";
        		/// <summary>
        ///  Кем внесены изменения
        /// </summary>
        public const string pChangeReason = "ChangeReason";
        		/// <summary>
        ///  Страна рождения
        /// </summary>
        public const string pOksm = "Oksm";
        		/// <summary>
        ///  Адрес регистрации
        /// </summary>
        public const string pADDRES_G = "ADDRES_G";
        		/// <summary>
        ///  Адрес фактического проживания
        /// </summary>
        public const string pADDRES_P = "ADDRES_P";
        		/// <summary>
        ///  Данные договора страхования
        /// </summary>
        public const string pPolicyContract = "PolicyContract";
        public const string pDocument = "Document";
        		/// <summary>
        ///  Документ, удостоверяющий личность, предыдущие данные
        /// </summary>
        public const string pOldDocument = "OldDocument";
        		/// <summary>
        ///  Документ, удостоверяющий личность представителя
        /// </summary>
        public const string pPrDocument = "PrDocument";
        		/// <summary>
        ///  Страна рождения
        /// </summary>
        public const string pOOksm = "OOksm";
        		/// <summary>
        ///  Страна жительства
        /// </summary>
        public const string pOBOksm = "OBOksm";
        public const string pSMO = "SMO";
        		/// <summary>
        ///  Социальный статус
        /// </summary>
        public const string pSocialStatus = "SocialStatus";
        		/// <summary>
        ///  Филиал
        /// </summary>
        public const string pBranch = "Branch";
        		/// <summary>
        ///  Документ, удостоверяющий личность иностранного гражданина
        /// </summary>
        public const string pForeignDocument = "ForeignDocument";
        		/// <summary>
        ///  Пользователь
        /// </summary>
        public const string pUsers = "Users";
        		/// <summary>
        ///  Пункт выдачи
        /// </summary>
        public const string pIssuingPoint = "IssuingPoint";
        		/// <summary>
        ///  Ответственное лицо
        /// </summary>
        public const string pWorker = "Worker";
        		/// <summary>
        ///  Категория застрахованного
        /// </summary>
        public const string pCategory = "Category";
        		/// <summary>
        ///  Наименование вида обращения
        /// </summary>
        public const string pIssueType = "IssueType";
        		/// <summary>
        ///  Связанный полис
        /// </summary>
        public const string pLinkedPolicy = "LinkedPolicy";
        		/// <summary>
        ///  Адрес регистрации по месту пребывания
        /// </summary>
        public const string pADDRES_R = "ADDRES_R";
        		/// <summary>
        ///  Гражданство представителя
        /// </summary>
        public const string pPrOksm = "PrOksm";
        		/// <summary>
        ///  Пол представителя
        /// </summary>
        public const string pPrSex = "PrSex";
        		/// <summary>
        ///  Документ представителя
        /// </summary>
        public const string pPrDocStatus = "PrDocStatus";
        #endregion
        
        #region связи
        
        /// <summary>
        ///   Визит страхователя
        /// </summary>
        public const string lVisit = "Visit";
        		/// <summary>
        ///   Выдачи полисов на бланке
        /// </summary>
        public const string lPolicyIssue = "PolicyIssue";
        		/// <summary>
        ///  Поиск застрахованных по прежнему месту учета
        /// </summary>
        public const string lOldPerson = "OldPerson";
        		/// <summary>
        ///   Бланки полисов выдачи
        /// </summary>
        public const string lPolicyBlank = "PolicyBlank";
        #endregion
        
        #region Ненормированные наборы объектов
        public const string cDocuments = "Documents";
        #endregion
        
    #endregion

    #region константы
		/// <summary>
		/// Полис застрахованного
		/// </summary>
		public const string ObjectDescription = "Полис застрахованного";
		
		/// <summary>
		/// Наименование сущности
		/// </summary>
		public const string _Entity = "IES.INSURED_POLICY";
		#region сопоставленные аттрибуты

        /// <summary>
        ///  Идентификатор полиса (PK)
        /// </summary>
        public static readonly StepString siaInsuredPolicyID = new StepString(aInsuredPolicyID);
        		/// <summary>
        ///  Дата начала страхования
        /// </summary>
        public static readonly StepString siaDateBegin = new StepString(aDateBegin);
        		/// <summary>
        ///  Дата окончания
        /// </summary>
        public static readonly StepString siaDateEnd = new StepString(aDateEnd);
        		/// <summary>
        ///  Фактическая дата окончания
        /// </summary>
        public static readonly StepString siaDateStop = new StepString(aDateStop);
        		/// <summary>
        ///  Номер бланка
        /// </summary>
        public static readonly StepString siaBlankNumber = new StepString(aBlankNumber);
        		/// <summary>
        ///  Фамилия
        /// </summary>
        public static readonly StepString siaLastName = new StepString(aLastName);
        		/// <summary>
        ///  Имя
        /// </summary>
        public static readonly StepString siaFirstName = new StepString(aFirstName);
        		/// <summary>
        ///  Отчество
        /// </summary>
        public static readonly StepString siaPatronymic = new StepString(aPatronymic);
        		/// <summary>
        ///  Дата рождения
        /// </summary>
        public static readonly StepString siaBirhday = new StepString(aBirhday);
        		/// <summary>
        ///  Телефон
        /// </summary>
        public static readonly StepString siaPhone = new StepString(aPhone);
        		/// <summary>
        ///  E-Mail адрес
        /// </summary>
        public static readonly StepString siaEmail = new StepString(aEmail);
        		/// <summary>
        ///  Фамилия Имя Отчество плательщика
        /// </summary>
        public static readonly StepString siaFIO = new StepString(aFIO);
        		/// <summary>
        ///  Фамилия представителя
        /// </summary>
        public static readonly StepString siaPrLastName = new StepString(aPrLastName);
        		/// <summary>
        ///  Имя представителя
        /// </summary>
        public static readonly StepString siaPrFirstName = new StepString(aPrFirstName);
        		/// <summary>
        ///  Отчество представителя
        /// </summary>
        public static readonly StepString siaPrPatronymic = new StepString(aPrPatronymic);
        		/// <summary>
        ///  Дата редактирования
        /// </summary>
        public static readonly StepString siaEditDate = new StepString(aEditDate);
        		/// <summary>
        ///  Комментарии
        /// </summary>
        public static readonly StepString siaCOMMENT = new StepString(aCOMMENT);
        public static readonly StepString siaIsReturn = new StepString(aIsReturn);
        public static readonly StepString siaEqualAddresses = new StepString(aEqualAddresses);
        		/// <summary>
        ///  Фото
        /// </summary>
        public static readonly StepString siaPhoto = new StepString(aPhoto);
        		/// <summary>
        ///  Электронная подпись
        /// </summary>
        public static readonly StepString siaSignat = new StepString(aSignat);
        		/// <summary>
        ///  БОМЖ
        /// </summary>
        public static readonly StepString siaBOMJ = new StepString(aBOMJ);
        		/// <summary>
        ///  Адрес представителя
        /// </summary>
        public static readonly StepString siaPrAddress = new StepString(aPrAddress);
        		/// <summary>
        ///  Дата рождения представителя
        /// </summary>
        public static readonly StepString siaPrBirhday = new StepString(aPrBirhday);
        		/// <summary>
        ///  Место рождения
        /// </summary>
        public static readonly StepString siaMR = new StepString(aMR);
        		/// <summary>
        ///  Дата подачи заявления
        /// </summary>
        public static readonly StepString siaApplDate = new StepString(aApplDate);
        		/// <summary>
        ///  Фамилия Имя Отчество в одну строку
        /// </summary>
        public static readonly StepString siaFIO_PR = new StepString(aFIO_PR);
        		/// <summary>
        ///  Признак корректной регистрации полиса в ФНС
        /// </summary>
        public static readonly StepString sichERP = new StepString(chERP);
        		/// <summary>
        ///  Состояние заявления
        /// </summary>
        public static readonly StepString sichCurrentState = new StepString(chCurrentState);
        		/// <summary>
        ///  Состояние заявления для госзнака
        /// </summary>
        public static readonly StepString sichGosznakStatus = new StepString(chGosznakStatus);
        		/// <summary>
        ///  Тип представителя
        /// </summary>
        public static readonly StepString sichPrType = new StepString(chPrType);
        		/// <summary>
        ///  Ключ достоверности ФИО
        /// </summary>
        public static readonly StepString sichDOST = new StepString(chDOST);
        		/// <summary>
        ///  Статус представителя
        /// </summary>
        public static readonly StepString sichPrStatus = new StepString(chPrStatus);
        #endregion

        #region сопоставленные ссылки
        /// <summary>
        ///  Адрес представителя
        /// </summary>
        public static readonly StepString sipPrAddr = new StepString(pPrAddr);

        /// <summary>
        ///  Застрахованное лицо
        /// </summary>
        public static readonly StepString sipInsured = new StepString(pInsured);

        /// <summary>
        ///  Данные страхового полиса
        /// </summary>
        public static readonly StepString sipPolicy = new StepString(pPolicy);

        /// <summary>
        ///  Пол
        /// </summary>
        public static readonly StepString sipSex = new StepString(pSex);

        /// <summary>
        ///  Кем внесены изменения
        /// </summary>
        public static readonly StepString sipChangeReason = new StepString(pChangeReason);

        /// <summary>
        ///  Страна рождения
        /// </summary>
        public static readonly StepString sipOksm = new StepString(pOksm);

        /// <summary>
        ///  Адрес регистрации
        /// </summary>
        public static readonly StepString sipADDRES_G = new StepString(pADDRES_G);

        /// <summary>
        ///  Адрес фактического проживания
        /// </summary>
        public static readonly StepString sipADDRES_P = new StepString(pADDRES_P);

        /// <summary>
        ///  Данные договора страхования
        /// </summary>
        public static readonly StepString sipPolicyContract = new StepString(pPolicyContract);

        public static readonly StepString sipDocument = new StepString(pDocument);

        /// <summary>
        ///  Документ, удостоверяющий личность, предыдущие данные
        /// </summary>
        public static readonly StepString sipOldDocument = new StepString(pOldDocument);

        /// <summary>
        ///  Документ, удостоверяющий личность представителя
        /// </summary>
        public static readonly StepString sipPrDocument = new StepString(pPrDocument);

        /// <summary>
        ///  Страна рождения
        /// </summary>
        public static readonly StepString sipOOksm = new StepString(pOOksm);

        /// <summary>
        ///  Страна жительства
        /// </summary>
        public static readonly StepString sipOBOksm = new StepString(pOBOksm);

        public static readonly StepString sipSMO = new StepString(pSMO);

        /// <summary>
        ///  Социальный статус
        /// </summary>
        public static readonly StepString sipSocialStatus = new StepString(pSocialStatus);

        /// <summary>
        ///  Филиал
        /// </summary>
        public static readonly StepString sipBranch = new StepString(pBranch);

        /// <summary>
        ///  Документ, удостоверяющий личность иностранного гражданина
        /// </summary>
        public static readonly StepString sipForeignDocument = new StepString(pForeignDocument);

        /// <summary>
        ///  Пользователь
        /// </summary>
        public static readonly StepString sipUsers = new StepString(pUsers);

        /// <summary>
        ///  Пункт выдачи
        /// </summary>
        public static readonly StepString sipIssuingPoint = new StepString(pIssuingPoint);

        /// <summary>
        ///  Ответственное лицо
        /// </summary>
        public static readonly StepString sipWorker = new StepString(pWorker);

        /// <summary>
        ///  Категория застрахованного
        /// </summary>
        public static readonly StepString sipCategory = new StepString(pCategory);

        /// <summary>
        ///  Наименование вида обращения
        /// </summary>
        public static readonly StepString sipIssueType = new StepString(pIssueType);

        /// <summary>
        ///  Связанный полис
        /// </summary>
        public static readonly StepString sipLinkedPolicy = new StepString(pLinkedPolicy);

        /// <summary>
        ///  Адрес регистрации по месту пребывания
        /// </summary>
        public static readonly StepString sipADDRES_R = new StepString(pADDRES_R);

        /// <summary>
        ///  Гражданство представителя
        /// </summary>
        public static readonly StepString sipPrOksm = new StepString(pPrOksm);

        /// <summary>
        ///  Пол представителя
        /// </summary>
        public static readonly StepString sipPrSex = new StepString(pPrSex);

        /// <summary>
        ///  Документ представителя
        /// </summary>
        public static readonly StepString sipPrDocStatus = new StepString(pPrDocStatus);

        #endregion
        #region сопоставленные связи

        /// <summary>
        ///   Визит страхователя
        /// </summary>
        public static readonly StepString silVisit = new StepString(lVisit);

        /// <summary>
        ///   Выдачи полисов на бланке
        /// </summary>
        public static readonly StepString silPolicyIssue = new StepString(lPolicyIssue);

        /// <summary>
        ///  Поиск застрахованных по прежнему месту учета
        /// </summary>
        public static readonly StepString silOldPerson = new StepString(lOldPerson);

        /// <summary>
        ///   Бланки полисов выдачи
        /// </summary>
        public static readonly StepString silPolicyBlank = new StepString(lPolicyBlank);

        #endregion
        #region сопоставленные ненормированные наборы объектов

        public static readonly StepString sicDocuments = new StepString(cDocuments);

        #endregion
        
    #endregion
#endregion

#region Реализация перечислений
		#region _CurrentState
		public static class _CurrentState
		{
				/// <summary>
		/// Создано
		/// </summary>
		public const int _0 = 0;
		/// <summary>
		/// В привязке
		/// </summary>
		public const int _1 = 1;
		/// <summary>
		/// Привязано
		/// </summary>
		public const int _2 = 2;
		/// <summary>
		/// Исключено
		/// </summary>
		public const int _3 = 3;
		}
		#endregion
		#region _DOST
		public static class _DOST
		{
				/// <summary>
		/// Ф/С
		/// </summary>
		public const int _2 = 2;
		/// <summary>
		/// И/С
		/// </summary>
		public const int _4 = 4;
		/// <summary>
		/// О/С
		/// </summary>
		public const int _8 = 8;
		/// <summary>
		/// Отчество отсутствует
		/// </summary>
		public const int _16 = 16;
		/// <summary>
		/// Имя отсутствует
		/// </summary>
		public const int _32 = 32;
		/// <summary>
		/// Фамилия отсутствует
		/// </summary>
		public const int _64 = 64;
		}
		#endregion
		#region _ERP
		public static class _ERP
		{
				/// <summary>
		/// Ошибка
		/// </summary>
		public const int _0 = 0;
		/// <summary>
		/// ОК
		/// </summary>
		public const int _1 = 1;
		}
		#endregion
		#region _GosznakStatus
		public static class _GosznakStatus
		{
				/// <summary>
		/// Ожидает отправки
		/// </summary>
		public const int _0 = 0;
		/// <summary>
		/// Отправлен
		/// </summary>
		public const int _1 = 1;
		/// <summary>
		/// Принят
		/// </summary>
		public const int _2 = 2;
		/// <summary>
		/// ОШИБКА
		/// </summary>
		public const int _3 = 3;
		/// <summary>
		/// ДУБЛИКАТ
		/// </summary>
		public const int _4 = 4;
		/// <summary>
		/// Отменен
		/// </summary>
		public const int _5 = 5;
		}
		#endregion
		#region _PrStatus
		public static class _PrStatus
		{
				/// <summary>
		/// Лично
		/// </summary>
		public const int _1 = 1;
		/// <summary>
		/// За страхового представителя
		/// </summary>
		public const int _2 = 2;
		/// <summary>
		/// Родители
		/// </summary>
		public const int _3 = 3;
		/// <summary>
		/// Усыновители
		/// </summary>
		public const int _4 = 4;
		/// <summary>
		/// Попечители
		/// </summary>
		public const int _5 = 5;
		}
		#endregion
		#region _PrType
		public static class _PrType
		{
				/// <summary>
		/// Юридическое лицо
		/// </summary>
		public const int _0 = 0;
		/// <summary>
		/// ФЛ - работодатель
		/// </summary>
		public const int _1 = 1;
		/// <summary>
		/// ФЛ - индивидуальный предприниматель
		/// </summary>
		public const int _2 = 2;
		}
		#endregion
		#endregion
    	#region CreateBaseObject
		/// <summary>
		/// Конструктор по умолчанию
		/// </summary>
		/// <expected>
		/// Создает новый экземпляр данного класса и инициализирует использованные им поля значениями по умолчанию
		/// </expected>
        public INSURED_POLICY() : base(_Entity) { }

        /// <summary>
		/// Конструктор для производных типов
		/// </summary>
		/// <param name="DataName">
		/// Наименование сущности
		/// </param>
	    protected INSURED_POLICY(string DataName) : 
            base(DataName) { }

		/// <summary>
		/// Конструктор для создания объекта из буфера
		/// </summary>
		/// <param name="od">
		/// Описание объекта
		/// </param>
		/// <param name="apartment">
		/// Буфер объекта
		/// </param>
		/// <param name="pkValue">
		/// Значение первичного ключа
		/// </param>
		/// <expected>
		/// Создает новый экземпляр данного класса и инициализирует его параметры объектом, хранящимся в буфере
		/// </expected>
        protected INSURED_POLICY(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

        /// <summary>
		/// Конструктор для создания объекта из потока
		/// </summary>
		/// <param name="info">
		/// Данные, необходимые для сериализции или десериализации объекта
		/// </param>
		/// <param name="context">
		/// Контекст сериализации/десериализации
		/// </param>
        protected INSURED_POLICY(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Создание нового объекта бизнес-среды
		/// </summary>
		/// <param name="od">
		/// Описание объекта
		/// </param>
		/// <param name="apartment">
		/// Буфер объекта
		/// </param>
		/// <returns>
		/// Новый объект бизнес-среды на базе переданого буфера
		/// </returns>
		/// <expected>
		/// Создает новый объект бизнес-среды на базе переданого буфера
		/// </expected>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new INSURED_POLICY(od, apartment, pkValue);
		}
		
		/// <summary>
		/// Создание нового объекта бизнес-среды
		/// </summary>
		/// <returns>
		/// Новый объект бизнес-среды
		/// </returns>
		/// <expected>
		/// Создает новый объект бизнес-среды
		/// </expected>
		protected override BaseObject KernelGetObject()
		{
			return new INSURED_POLICY(DataName);
		}
		#endregion CreateBaseObject

	#region Поля, ассоциированные с описанием сущности

		#region Поля-свойства, ассоциированные с атрибутами описания сущности

		/// <summary>
        ///  Идентификатор полиса (PK)
        /// </summary>
        public GuidField InsuredPolicyID
        {
		    get { return (GuidField)Fields[aInsuredPolicyID]; }
		}
        		/// <summary>
        ///  Дата начала страхования
        /// </summary>
        public DateTimeField DateBegin
        {
		    get { return (DateTimeField)Fields[aDateBegin]; }
		}
        		/// <summary>
        ///  Дата окончания
        /// </summary>
        public DateTimeField DateEnd
        {
		    get { return (DateTimeField)Fields[aDateEnd]; }
		}
        		/// <summary>
        ///  Фактическая дата окончания
        /// </summary>
        public DateTimeField DateStop
        {
		    get { return (DateTimeField)Fields[aDateStop]; }
		}
        		/// <summary>
        ///  Номер бланка
        /// </summary>
        public StringField BlankNumber
        {
		    get { return (StringField)Fields[aBlankNumber]; }
		}
        		/// <summary>
        ///  Фамилия
        /// </summary>
        public StringField LastName
        {
		    get { return (StringField)Fields[aLastName]; }
		}
        		/// <summary>
        ///  Имя
        /// </summary>
        public StringField FirstName
        {
		    get { return (StringField)Fields[aFirstName]; }
		}
        		/// <summary>
        ///  Отчество
        /// </summary>
        public StringField Patronymic
        {
		    get { return (StringField)Fields[aPatronymic]; }
		}
        		/// <summary>
        ///  Дата рождения
        /// </summary>
        public DateTimeField Birhday
        {
		    get { return (DateTimeField)Fields[aBirhday]; }
		}
        		/// <summary>
        ///  Фамилия Имя Отчество плательщика
        /// </summary>
        public StringField FIO
        {
		    get { return (StringField)Fields[aFIO]; }
		}
        		/// <summary>
        ///  Фамилия представителя
        /// </summary>
        public StringField PrLastName
        {
		    get { return (StringField)Fields[aPrLastName]; }
		}
        		/// <summary>
        ///  Имя представителя
        /// </summary>
        public StringField PrFirstName
        {
		    get { return (StringField)Fields[aPrFirstName]; }
		}
        		/// <summary>
        ///  Отчество представителя
        /// </summary>
        public StringField PrPatronymic
        {
		    get { return (StringField)Fields[aPrPatronymic]; }
		}
        		/// <summary>
        ///  Дата редактирования
        /// </summary>
        public DateTimeField EditDate
        {
		    get { return (DateTimeField)Fields[aEditDate]; }
		}
        		/// <summary>
        ///  Комментарии
        /// </summary>
        public StringField COMMENT
        {
		    get { return (StringField)Fields[aCOMMENT]; }
		}
        public BoolField IsReturn
        {
		    get { return (BoolField)Fields[aIsReturn]; }
		}
        public BoolField EqualAddresses
        {
		    get { return (BoolField)Fields[aEqualAddresses]; }
		}
        		/// <summary>
        ///  Фото
        /// </summary>
        public StringField Photo
        {
		    get { return (StringField)Fields[aPhoto]; }
		}
        		/// <summary>
        ///  Электронная подпись
        /// </summary>
        public StringField Signat
        {
		    get { return (StringField)Fields[aSignat]; }
		}
        		/// <summary>
        ///  БОМЖ
        /// </summary>
        public BoolField BOMJ
        {
		    get { return (BoolField)Fields[aBOMJ]; }
		}
        		/// <summary>
        ///  Адрес представителя
        /// </summary>
        public StringField PrAddress
        {
		    get { return (StringField)Fields[aPrAddress]; }
		}
        		/// <summary>
        ///  Дата рождения представителя
        /// </summary>
        public DateTimeField PrBirhday
        {
		    get { return (DateTimeField)Fields[aPrBirhday]; }
		}
        		/// <summary>
        ///  Место рождения
        /// </summary>
        public StringField MR
        {
		    get { return (StringField)Fields[aMR]; }
		}
        		/// <summary>
        ///  Дата подачи заявления
        /// </summary>
        public DateTimeField ApplDate
        {
		    get { return (DateTimeField)Fields[aApplDate]; }
		}
        		/// <summary>
        ///  Фамилия Имя Отчество в одну строку
        /// </summary>
        public StringField FIO_PR
        {
		    get { return (StringField)Fields[aFIO_PR]; }
		}
        		/// <summary>
        ///  Признак корректной регистрации полиса в ФНС
        /// </summary>
        public ChoiceField ERP
        {
		    get { return (ChoiceField)Fields[chERP]; }
		}
        		/// <summary>
        ///  Состояние заявления
        /// </summary>
        public ChoiceField CurrentState
        {
		    get { return (ChoiceField)Fields[chCurrentState]; }
		}
        		/// <summary>
        ///  Состояние заявления для госзнака
        /// </summary>
        public ChoiceField GosznakStatus
        {
		    get { return (ChoiceField)Fields[chGosznakStatus]; }
		}
        		/// <summary>
        ///  Тип представителя
        /// </summary>
        public ChoiceField PrType
        {
		    get { return (ChoiceField)Fields[chPrType]; }
		}
        		/// <summary>
        ///  Ключ достоверности ФИО
        /// </summary>
        public ChoiceField DOST
        {
		    get { return (ChoiceField)Fields[chDOST]; }
		}
        		/// <summary>
        ///  Статус представителя
        /// </summary>
        public ChoiceField PrStatus
        {
		    get { return (ChoiceField)Fields[chPrStatus]; }
		}
		#endregion

		#region Поля-свойства, ассоциированные со ссылками описания сущности
		
		/// <summary>
        ///  Адрес представителя
        /// </summary>
        public ADDRESS PrAddr
        {
		    // Reference properties store and return the referenced object through the field's
		    // Value. Assigning null clears the reference.
		    get { return (ADDRESS)Fields[pPrAddr].Value; }
		    set { Fields[pPrAddr].Value = value; }
		}
        		/// <summary>
        ///  Застрахованное лицо
        /// </summary>
        public INSURED Insured
        {
		    get { return (INSURED)Fields[pInsured].Value; }
		    set { Fields[pInsured].Value = value; }
		}
        		/// <summary>
        ///  Данные страхового полиса
        /// </summary>
        public POLICY Policy
        {
		    get { return (POLICY)Fields[pPolicy].Value; }
		    set { Fields[pPolicy].Value = value; }
		}
        		/// <summary>
        ///  Пол
        /// </summary>
        public V005_SEX Sex
        {
		    get { return (V005_SEX)Fields[pSex].Value; }
		    set { Fields[pSex].Value = value; }
		}
        		/// <summary>
        ///  Кем внесены изменения
        /// </summary>
        public R001_CHANGE_REASON ChangeReason
        {
		    get { return (R001_CHANGE_REASON)Fields[pChangeReason].Value; }
		    set { Fields[pChangeReason].Value = value; }
		}
        		/// <summary>
        ///  Страна рождения
        /// </summary>
        public O001_OKSM Oksm
        {
		    get { return (O001_OKSM)Fields[pOksm].Value; }
		    set { Fields[pOksm].Value = value; }
		}
        		/// <summary>
        ///  Адрес регистрации
        /// </summary>
        public ADDRESS ADDRES_G
        {
		    get { return (ADDRESS)Fields[pADDRES_G].Value; }
		    set { Fields[pADDRES_G].Value = value; }
		}
        		/// <summary>
        ///  Адрес фактического проживания
        /// </summary>
        public ADDRESS ADDRES_P
        {
		    get { return (ADDRESS)Fields[pADDRES_P].Value; }
		    set { Fields[pADDRES_P].Value = value; }
		}
        		/// <summary>
        ///  Данные договора страхования
        /// </summary>
        public POLICY_CONTRACT PolicyContract
        {
		    get { return (POLICY_CONTRACT)Fields[pPolicyContract].Value; }
		    set { Fields[pPolicyContract].Value = value; }
		}
        public DOCUMENT Document
        {
		    get { return (DOCUMENT)Fields[pDocument].Value; }
		    set { Fields[pDocument].Value = value; }
		}
        		/// <summary>
        ///  Документ, удостоверяющий личность, предыдущие данные
        /// </summary>
        public DOCUMENT OldDocument
        {
		    get { return (DOCUMENT)Fields[pOldDocument].Value; }
		    set { Fields[pOldDocument].Value = value; }
		}
        		/// <summary>
        ///  Документ, удостоверяющий личность представителя
        /// </summary>
        public DOCUMENT PrDocument
        {
		    get { return (DOCUMENT)Fields[pPrDocument].Value; }
		    set { Fields[pPrDocument].Value = value; }
		}
        		/// <summary>
        ///  Страна рождения
        /// </summary>
        public O001_OKSM OOksm
        {
		    get { return (O001_OKSM)Fields[pOOksm].Value; }
		    set { Fields[pOOksm].Value = value; }
		}
        		/// <summary>
        ///  Страна жительства
        /// </summary>
        public O001_OKSM OBOksm
        {
		    get { return (O001_OKSM)Fields[pOBOksm].Value; }
		    set { Fields[pOBOksm].Value = value; }
		}
        public F002_SMO SMO
        {
		    get { return (F002_SMO)Fields[pSMO].Value; }
		    set { Fields[pSMO].Value = value; }
		}
        		/// <summary>
        ///  Социальный статус
        /// </summary>
        public SOCIAL_STATUS SocialStatus
        {
		    get { return (SOCIAL_STATUS)Fields[pSocialStatus].Value; }
		    set { Fields[pSocialStatus].Value = value; }
		}
        		/// <summary>
        ///  Филиал
        /// </summary>
        public BRANCH Branch
        {
		    get { return (BRANCH)Fields[pBranch].Value; }
		    set { Fields[pBranch].Value = value; }
		}
        		/// <summary>
        ///  Документ, удостоверяющий личность иностранного гражданина
        /// </summary>
        public DOCUMENT ForeignDocument
        {
		    get { return (DOCUMENT)Fields[pForeignDocument].Value; }
		    set { Fields[pForeignDocument].Value = value; }
		}
        		/// <summary>
        ///  Пользователь
        /// </summary>
        public USERS Users
        {
		    get { return (USERS)Fields[pUsers].Value; }
		    set { Fields[pUsers].Value = value; }
		}
        		/// <summary>
        ///  Пункт выдачи
        /// </summary>
        public F013_ISSUING_POINT IssuingPoint
        {
		    get { return (F013_ISSUING_POINT)Fields[pIssuingPoint].Value; }
		    set { Fields[pIssuingPoint].Value = value; }
		}
        		/// <summary>
        ///  Ответственное лицо
        /// </summary>
        public WORKER Worker
        {
		    get { return (WORKER)Fields[pWorker].Value; }
		    set { Fields[pWorker].Value = value; }
		}
        		/// <summary>
        ///  Категория застрахованного
        /// </summary>
        public V013_CATEGORY Category
        {
		    get { return (V013_CATEGORY)Fields[pCategory].Value; }
		    set { Fields[pCategory].Value = value; }
		}
        		/// <summary>
        ///  Наименование вида обращения
        /// </summary>
        public ISSUE_TYPE IssueType
        {
		    get { return (ISSUE_TYPE)Fields[pIssueType].Value; }
		    set { Fields[pIssueType].Value = value; }
		}
        		/// <summary>
        ///  Связанный полис
        /// </summary>
        public INSURED_POLICY LinkedPolicy
        {
		    get { return (INSURED_POLICY)Fields[pLinkedPolicy].Value; }
		    set { Fields[pLinkedPolicy].Value = value; }
		}
        		/// <summary>
        ///  Адрес регистрации по месту пребывания
        /// </summary>
        public ADDRESS ADDRES_R
        {
		    get { return (ADDRESS)Fields[pADDRES_R].Value; }
		    set { Fields[pADDRES_R].Value = value; }
		}
        		/// <summary>
        ///  Гражданство представителя
        /// </summary>
        public O001_OKSM PrOksm
        {
		    get { return (O001_OKSM)Fields[pPrOksm].Value; }
		    set { Fields[pPrOksm].Value = value; }
		}
        		/// <summary>
        ///  Пол представителя
        /// </summary>
        public V005_SEX PrSex
        {
		    get { return (V005_SEX)Fields[pPrSex].Value; }
		    set { Fields[pPrSex].Value = value; }
		}
        		/// <summary>
        ///  Документ представителя
        /// </summary>
        public DOCUMENT PrDocStatus
        {
		    get { return (DOCUMENT)Fields[pPrDocStatus].Value; }
		    set { Fields[pPrDocStatus].Value = value; }
		}
		#endregion
		#region Поля-свойства, ассоциированные со связями описания сущности
		
		/// <summary>
        ///   Визит страхователя
        /// </summary>
        public VISIT Visit
        {
		    get { return (VISIT)Fields[lVisit].Value; }
		    set { Fields[lVisit].Value = value; }
		}
        		/// <summary>
        ///   Выдачи полисов на бланке
        /// </summary>
        public POLICY_ISSUE PolicyIssue
        {
		    get { return (POLICY_ISSUE)Fields[lPolicyIssue].Value; }
		    set { Fields[lPolicyIssue].Value = value; }
		}
        		/// <summary>
        ///  Поиск застрахованных по прежнему месту учета
        /// </summary>
        public OLD_PERSON OldPerson
        {
		    get { return (OLD_PERSON)Fields[lOldPerson].Value; }
		    set { Fields[lOldPerson].Value = value; }
		}
        		/// <summary>
        ///   Бланки полисов выдачи
        /// </summary>
        public POLICY_BLANK PolicyBlank
        {
		    get { return (POLICY_BLANK)Fields[lPolicyBlank].Value; }
		    set { Fields[lPolicyBlank].Value = value; }
		}

		#endregion
		#region Ненормированные наборы объектов
		
        public ChildList Documents
        {
		    // Documents is a child list field and has no setter. Callers change its contents
		    // through the list itself.
		    get { return (ChildList)Fields[cDocuments]; }
		}
		#endregion
		
	#endregion
    
	/// <summary>
	/// Определяет или создает(Apartment) экземпляр объекта типа Полис застрахованного
	/// </summary>
	/// <param name="isNew">Параметр, определяющий необходимость создания нового экземпляра объекта. По-умолчанию принимается значение истина (объект будет создан)</param>
	/// <param name="apartment">В данном буфере будет выполнен поиск объекта</param>
	/// <exception cref="ApartmentException">В случае неудачного создания объекта в буфере</exception>
	/// <exception cref="DataException">В случае, если класс данных объекта не установлен</exception>
	/// <expected> 
	/// Определяет или создает(Apartment) экземпляр объекта типа Полис застрахованного
	/// </expected>
	/// <returns>Экземпляр объекта типа Полис застрахованного</returns>
	public static INSURED_POLICY GetInstance(bool isNew = true, Apartment apartment = null)
	{
		if (apartment == null)
		{
			// When no apartment is given, the object is created or looked up through the shared
			// BaseObject registry rather than a local buffer.
			return (INSURED_POLICY)BaseObject.GetInstance(_Entity, isNew);
        }
		return (INSURED_POLICY)apartment.GetInstance(_Entity, isNew);
	}
    /// <summary>
	/// Возвращает ссылку на объект по первичному ключу объекта
	/// </summary>
	/// <param name="primaryKey">Первичный ключ объекта</param>
	/// <exception cref="ApartmentException">В случае неудачного создания объекта в буфере</exception>
	/// <exception cref="DataException">В случае, если класс данных объекта не установлен</exception>
	/// <expected>
    /// Создает и возвращает ссылку на объект по первичному ключу
	/// </expected>
	/// <returns>Ссылка на объект типа Полис застрахованного</returns>
    public static INSURED_POLICY GetInstance(object primaryKey, Apartment apartment = null)
    {
	    if (apartment == null)
	    {
	        // This overload finds the object by primary key. It uses the given apartment when one
	        // is passed, otherwise the shared registry.
	        return (INSURED_POLICY)BaseObject.GetInstance(_Entity, primaryKey);
	    }
	    return (INSURED_POLICY)apartment.GetInstance(_Entity, primaryKey);
	}


	/// <summary>
	/// Устанавливает значения переменных используемых по умолчанию для Полис застрахованного
	/// </summary>
	/// <expected>
	/// Устанавливает значения переменных используемых по умолчанию 
	/// </expected>
	protected override void Initialize()
	{
		base.Initialize();
		// DateBegin is set to the date part of the configured current time. That date is then used
		// to look up the end of the temporary policy period.
		DateBegin.Value = LocalConfiguration.GetDateTime().Date;
		DateTime? endDate = TempPolicyPeriodsHolder.CurrentHolder.GetEndDate(DateBegin.Value);
		// If the period holder returns no end date, DateEnd stays unset. Validation then requires
		// it, because siaDateEnd is a required attribute.
		if (endDate.HasValue)
		{
			DateEnd.Value = endDate.Value;
		}
		ADDRES_G = (ADDRESS)Apartment.GetInstance(ADDRESS._Entity, true);
		ADDRES_P = (ADDRESS)Apartment.GetInstance(ADDRESS._Entity, true);
		// Both birth country and residence country are set by the reference-table key "643". Any
		// other key needs a matching O001_OKSM row.
		OOksm = (O001_OKSM)Apartment.GetInstance(O001_OKSM._Entity, "643");
		OBOksm = (O001_OKSM)Apartment.GetInstance(O001_OKSM._Entity, "643");
		Document = (DOCUMENT)Apartment.GetInstance(DOCUMENT._Entity, true);
		Visit = (VISIT)Apartment.GetInstance(VISIT._Entity, true);
		// The new visit gets Petition 0, today's date, and policy form and claim method entries
		// with key 1. These keys must exist in their reference tables for the lookups to return an
		// object.
		Visit.Petition.Value = 0;
		Visit.DateVisit.Value = LocalConfiguration.GetDateTime().Date;
		Visit.FPOLIS = (R002_POLICY_FORM)Apartment.GetInstance(R002_POLICY_FORM._Entity, 1);
		Visit.Method = (R003_CLAIM_METHOD)Apartment.GetInstance(R003_CLAIM_METHOD._Entity, 1);
		EqualAddresses.Value = false;
		DOST.Value = 0;
		Policy = (POLICY)Apartment.GetInstance(POLICY._Entity, true);
		Insured = (INSURED)Apartment.GetInstance(INSURED._Entity, true);
		// SetDefaults runs after the child objects are created, and it assigns DateBegin again
		// with the same date. The flags set after it are not affected by SetDefaults.
		SetDefaults();
		this.IsReturn.Value = false;
		BOMJ.Value = false;
	}
		
	/// <summary>
	/// This method fills in organisation, user and state defaults from the local configuration.
	/// Since it is public, it can also be called again on an existing record, which resets
	/// CurrentState to "Created" (0).
	/// </summary>
	public void SetDefaults()
	{
		// SMO, branch and issuing point are set only when a current branch is configured.
		// Otherwise they keep whatever values they already had.
		if (LocalConfiguration.CurrentBrunch != null)
		{
			this.SMO = LocalConfiguration.CurrentSmo;
			this.Branch = LocalConfiguration.CurrentBrunch;
			this.IssuingPoint = LocalConfiguration.CurrentBrunch.IssuingPoint;
		}
		this.DateBegin.Value = LocalConfiguration.GetDateTime().Date;

		// CurrentUser is dereferenced without a null check, so a current user must be configured
		// before this runs.
		Users = LocalConfiguration.CurrentUser;

		if (LocalConfiguration.CurrentUser.Worker != null)
		{
			Worker = LocalConfiguration.CurrentUser.Worker;
		}

		this.CurrentState.Value = _CurrentState._0;
	}

	/// <summary>
	/// For a validation context, this adds the required identity, date, name and address fields. It
	/// also nests the required attributes of the policy, addresses, documents and visit under their
	/// reference paths, so those child objects are checked through this entity.
	/// </summary>
	public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
	{
		PathsCollection required = base.GetRequiredAttributes(context);
		if (context is ValidationContext)
		{
			required.Add(new Path(sipInsured, INSURED.siaSNILS));
			// These paths reach into the insured person's other policies and mark their end and
			// stop dates as required.
			required.Add(new Path(sipInsured, INSURED.sicInsuredPolicys, siaDateEnd));
			required.Add(new Path(sipInsured, INSURED.sicInsuredPolicys, siaDateStop));
			required.Add(new Path(sipDocument, DOCUMENT.sipDocumentType));
			required.Add(sipPolicy);
			required.Add(sipADDRES_G);
			required.Add(sipADDRES_P);
			required.Add(sipDocument);
			required.Add(sipOldDocument);
			required.Add(sipPrDocument);
			required.Add(sipSex);
			required.Add(siaDateBegin);
			required.Add(siaDateEnd);
			required.Add(siaDateStop);
			required.Add(siaBOMJ);
			required.Add(sichDOST);
			required.Add(siaLastName);
			required.Add(siaFirstName);
			required.Add(siaPatronymic);

			// The nested requirement lists are added after the top-level paths. GetCollection is
			// called for sipForeignDocument and silVisit even though those paths are not added
			// above.
			required.GetCollection(sipPolicy).Add(BaseObject.GetRequiredAttributes(POLICY._Entity, context));
			required.GetCollection(sipADDRES_P).Add(BaseObject.GetRequiredAttributes(ADDRESS._Entity, context));
			required.GetCollection(sipADDRES_G).Add(BaseObject.GetRequiredAttributes(ADDRESS._Entity, context));
			required.GetCollection(sipDocument).Add(BaseObject.GetRequiredAttributes(DOCUMENT._Entity, context));
			required.GetCollection(sipOldDocument).Add(BaseObject.GetRequiredAttributes(DOCUMENT._Entity, context));
			required.GetCollection(sipForeignDocument).Add(BaseObject.GetRequiredAttributes(DOCUMENT._Entity, context));
			required.GetCollection(sipPrDocument).Add(BaseObject.GetRequiredAttributes(DOCUMENT._Entity, context));
			required.GetCollection(silVisit).Add(BaseObject.GetRequiredAttributes(VISIT._Entity, context));
		}
		return required;
	}
	
	/// <summary>
	/// Проверка правильности ввода данных объекта типа Полис застрахованного
	/// </summary>
	/// <param name="context">Контекст проверки</param>
	/// <exception cref="DataException">В случае ошибок обращения к системе управления базой данных (СУБД), ошибок описания или правил загружаемых типов данных</exception>
	/// <exception cref="DataAccessException">В случае ошибок, возникших при обращении к данным СУБД</exception>
	/// <expected> 
	/// Проверяет правильность ввода данных объекта типа Полис застрахованного и возвращает объект, содержащий список ошибок, если таковые имеются, или null в случае успешной проверки
	/// </expected>
	/// <returns>Список ошибок или null</returns>
	protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
	{
		ValidateErrorsCollection errors = base.InternalValidate(context);
		// A missing registration address is an error only when BOMJ is explicitly set to false. A
		// null BOMJ skips the check, which is possible even though Initialize sets BOMJ to false.
		if (ADDRES_G == null && !BOMJ.IsNull && !BOMJ.Value)
		{
			errors[this, sipADDRES_G] = "Обязательное поле";
		}
		// The residence address may be absent only when EqualAddresses is true. Initialize sets
		// EqualAddresses to false, so a new record needs ADDRES_P unless the flag is changed.
		if (ADDRES_P == null && !EqualAddresses.Value)
		{
			errors[this, sipADDRES_P] = "Обязательное поле";
		}
		if (Policy != null)
		{
			errors.Join(Policy.Validate(context));
		}
		if (ADDRES_P != null)
		{
			errors.Join(ADDRES_P.Validate(context));
		}
		if (ADDRES_G != null)
		{
			errors.Join(ADDRES_G.Validate(context));
		}
		if (Document != null)
		{
			errors.Join(Document.Validate(context));
		}
		if (OldDocument != null)
		{
			errors.Join(OldDocument.Validate(context));
		}
		if (ForeignDocument != null)
		{
			errors.Join(ForeignDocument.Validate(context));
		}
		if (PrDocument != null)
		{
			errors.Join(PrDocument.Validate(context));
		}
		if (Visit != null)
		{
			errors.Join(Visit.Validate(context));
		}
		// Both date checks compare against DateBegin and apply only when the end date is filled. A
		// DateStop equal to DateBegin is accepted. For example, begin 01.02 and stop 31.01 fails,
		// while begin 01.02 and stop 01.02 passes.
		if (!DateStop.IsNull && DateStop.Value < DateBegin.Value)
		{
			errors[this, siaDateStop] = "Дата фактического окончания действия полиса введена не корректно!";
		}
		if (!DateEnd.IsNull && DateEnd.Value < DateBegin.Value)
		{
			errors[this, siaDateEnd] = "Дата окончания действия полиса введена не корректно!";
		}
		// The reliability-key flag checked for each empty name part is the one whose label
		// names that part. An empty last name needs flag 2, an empty first name needs flag 4, and
		// an empty patronymic needs flag 8. Because DOST is a bit set, a value of 14 (2+4+8) lets
		// all three name parts be empty.
		if (LastName.IsEmpty && (DOST.Value & _DOST._2) == 0)
		{
			errors[this, siaLastName] = "При не заполнении данного поля нужно указать ключ достоверности";
		}
		if (FirstName.IsEmpty && (DOST.Value & _DOST._4) == 0)
		{
			errors[this, siaFirstName] = "При не заполнении данного поля нужно указать ключ достоверности";
		}
		// An empty patronymic is accepted only when bit 8 is set in DOST. Bit 16 alone does not
		// satisfy this check, so DOST = 16 still produces the error.
		if (Patronymic.IsEmpty && (DOST.Value & _DOST._8) == 0)
		{
			errors[this, siaPatronymic] = "При не заполнении данного поля нужно указать ключ достоверности";
		}

        // Duplicate searches run only once every field-level and nested check has passed. This
        // keeps the database queries from running on incomplete data and stops their messages from
        // overwriting field errors.
        if (errors.Count != 0)
            return errors;
		#region дубли
		// This is the first duplicate search, for another policy with the same full name, birth
		// date and birth place. The trailing true on the Insured criterion appears to exclude
		// policies of the same insured person, so the person's own earlier policies are not
		// reported. Top = 1 is set because any single match is enough to raise the warning.
		QueryValue qv = new QueryValue();
		qv.EntityName = _Entity;
		// All duplicate searches read uncommitted data. They can therefore see policies that other
		// sessions have not committed yet, and they take no shared locks on the table.
		qv.IsolationLevel = System.Data.IsolationLevel.ReadUncommitted;
		CriterionExists ce = new CriterionExists();
		ce.EntityName = _Entity;
		Criteria conditions = new Criteria();
		conditions.Add(new Criterion(new Path(siaLastName), new ConstOperand(LastName.Value)));
		conditions.Add(new Criterion(new Path(siaFirstName), new ConstOperand(FirstName.Value)));
		conditions.Add(new Criterion(new Path(siaPatronymic), new ConstOperand(Patronymic.Value)));
		conditions.Add(new Criterion(new Path(siaBirhday), new ConstOperand(Birhday.Value)));
		conditions.Add(new Criterion(new Path(siaMR), new ConstOperand(MR.Value)));
		// Insured.PrimaryKey is read here and in each later search without a null check. The
		// method relies on Insured having been set, which Initialize does for new records.
		conditions.Add(new Criterion(new Path(sipInsured), new BaseObjectOperand(INSURED._Entity, Insured.PrimaryKey), true));
		ce.Condition = conditions;
		qv.Condition = ce;
		qv.Value = siaInsuredPolicyID;
		qv.Top = 1;
		QueryValueResult qvr = qv.Run();
		if (qvr.Count > 0)
		{
			errors[this, siaLastName] = "наличие повторений по фамилии, имени, отчеству, дате и месту рождения";
			errors[this, siaFirstName] = "наличие повторений по фамилии, имени, отчеству, дате и месту рождения";
			errors[this, siaPatronymic] = "наличие повторений по фамилии, имени, отчеству, дате и месту рождения";
			errors[this, siaBirhday] = "наличие повторений по фамилии, имени, отчеству, дате и месту рождения";
			errors[this, siaMR] = "наличие повторений по фамилии, имени, отчеству, дате и месту рождения";
		}
		// Document-based searches need a document with a known type. If Document or its type is
		// missing, only the name-and-address search and the pension-number search run.
		if (Document != null && Document.DocumentType != null)
		{
			// Documents whose IDDOC is "25" are left out of both document-based duplicate
			// searches. The comparison is an exact string match.
			if (Document.DocumentType.IDDOC.Value != "25")
			{
				QueryValue qv1 = new QueryValue();
				qv1.EntityName = _Entity;
				qv1.IsolationLevel = System.Data.IsolationLevel.ReadUncommitted;
				CriterionExists ce1 = new CriterionExists();
				ce1.EntityName = _Entity;
				Criteria conditions1 = new Criteria();
				conditions1.Add(new Criterion(new Path(sipDocument, DOCUMENT.siaDocSeries), new ConstOperand(Document.DocSeries.Value)));
				conditions1.Add(new Criterion(new Path(sipDocument, DOCUMENT.siaDocNumber), new ConstOperand(Document.DocNumber.Value)));
				// The inner null test on DocumentType can never be true here, because the
				// enclosing condition already requires a document type.
				conditions1.Add(new Criterion(new Path(sipDocument, DOCUMENT.sipDocumentType), new BaseObjectOperand(F011_DOCUMENT_TYPE._Entity, Document.DocumentType == null ? null : Document.DocumentType.PrimaryKey)));
				conditions1.Add(new Criterion(new Path(sipInsured), new BaseObjectOperand(INSURED._Entity, Insured.PrimaryKey), true));
				ce1.Condition = conditions1;
				qv1.Condition = ce1;
				qv1.Value = siaInsuredPolicyID;
				qv1.Top = 1;
				QueryValueResult qvr1 = qv1.Run();
				if (qvr1.Count > 0)
				{
					errors[this, sipDocument] = "наличие повторений по данным документа, удостоверяющего личность";
				}
			}
			// This second block repeats the same IDDOC test as the one above. It looks for a match
			// on document number, birth date and the registration address's city, street, house
			// and flat; the document series is not compared.
			if (Document.DocumentType.IDDOC.Value != "25")
			{
				QueryValue qv2 = new QueryValue();
				qv2.EntityName = _Entity;
				qv2.IsolationLevel = System.Data.IsolationLevel.ReadUncommitted;
				CriterionExists ce2 = new CriterionExists();
				ce2.EntityName = _Entity;
				Criteria conditions2 = new Criteria();
				conditions2.Add(new Criterion(new Path(sipDocument, DOCUMENT.siaDocNumber), new ConstOperand(Document.DocNumber.Value)));
				conditions2.Add(new Criterion(new Path(siaBirhday), new ConstOperand(Birhday.Value)));
				// When ADDRES_G or its City or Street is null, a null operand is passed to the
				// criterion. How a null operand matches is decided by the query layer.
				conditions2.Add(new Criterion(new Path(sipADDRES_G, ADDRESS.sipCity), new BaseObjectOperand(CITY._Entity, ADDRES_G == null ? null : ADDRES_G.City == null ? null : ADDRES_G.City.PrimaryKey)));
				conditions2.Add(new Criterion(new Path(sipADDRES_G, ADDRESS.sipStreet), new BaseObjectOperand(STREET._Entity, ADDRES_G == null ? null : ADDRES_G.Street == null ? null : ADDRES_G.Street.PrimaryKey)));
				conditions2.Add(new Criterion(new Path(sipADDRES_G, ADDRESS.siaHouse), new ConstOperand(ADDRES_G == null ? (object)null : ADDRES_G.House.Value)));
				conditions2.Add(new Criterion(new Path(sipADDRES_G, ADDRESS.siaFlat), new ConstOperand(ADDRES_G == null ? (object)null : ADDRES_G.Flat.Value)));
				conditions2.Add(new Criterion(new Path(sipInsured), new BaseObjectOperand(INSURED._Entity, Insured.PrimaryKey), true));
				ce2.Condition = conditions2;
				qv2.Condition = ce2;
				qv2.Value = siaInsuredPolicyID;
				qv2.Top = 1;
				QueryValueResult qvr2 = qv2.Run();
				if (qvr2.Count > 0)
				{
					errors[this, sipADDRES_G] = "наличие повторений по дате рождения, документу и адресу регистрации по месту жительства";
					errors[this, sipDocument] = "наличие повторений по дате рождения, документу и адресу регистрации по месту жительства";
					errors[this, siaBirhday] = "наличие повторений по дате рождения, документу и адресу регистрации по месту жительства";
				}
			}
		}
		// The name-and-registration-address search runs whatever the document type is, including
		// when there is no document at all. Its messages replace any earlier duplicate messages on
		// the same name and address fields.
		QueryValue qv3 = new QueryValue();
		qv3.EntityName = _Entity;
		qv3.IsolationLevel = System.Data.IsolationLevel.ReadUncommitted;
		CriterionExists ce3 = new CriterionExists();
		ce3.EntityName = _Entity;
		Criteria conditions3 = new Criteria();
		conditions3.Add(new Criterion(new Path(sipADDRES_G, ADDRESS.sipCity), new BaseObjectOperand(CITY._Entity, ADDRES_G == null ? null : ADDRES_G.City == null ? null : ADDRES_G.City.PrimaryKey)));
		conditions3.Add(new Criterion(new Path(sipADDRES_G, ADDRESS.sipStreet), new BaseObjectOperand(STREET._Entity, ADDRES_G == null ? null : ADDRES_G.Street == null ? null : ADDRES_G.Street.PrimaryKey)));
		conditions3.Add(new Criterion(new Path(sipADDRES_G, ADDRESS.siaHouse), new ConstOperand(ADDRES_G == null ? (object)null : ADDRES_G.House.Value)));
		conditions3.Add(new Criterion(new Path(sipADDRES_G, ADDRESS.siaFlat), new ConstOperand(ADDRES_G == null ? (object)null : ADDRES_G.Flat.Value)));
		conditions3.Add(new Criterion(new Path(siaLastName), new ConstOperand(LastName.Value)));
		conditions3.Add(new Criterion(new Path(siaFirstName), new ConstOperand(FirstName.Value)));
		conditions3.Add(new Criterion(new Path(siaPatronymic), new ConstOperand(Patronymic.Value)));
		conditions3.Add(new Criterion(new Path(sipInsured), new BaseObjectOperand(INSURED._Entity, Insured.PrimaryKey), true));
		ce3.Condition = conditions3;
		qv3.Condition = ce3;
		qv3.Value = siaInsuredPolicyID;
		// Top = 1 limits each search to a single row. Only whether a match exists is used, never
		// which policy it is.
		qv3.Top = 1;
		QueryValueResult qvr3 = qv3.Run();
		if (qvr3.Count > 0)
		{
			errors[this, siaLastName] = "наличие повторений по фамилии, имени и отчеству и адресу регистрации по месту жительства";
			errors[this, siaFirstName] = "наличие повторений по фамилии, имени и отчеству и адресу регистрации по месту жительства";
			errors[this, siaPatronymic] = "наличие повторений по фамилии, имени и отчеству и адресу регистрации по месту жительства";
			errors[this, sipADDRES_G] = "наличие повторений по фамилии, имени и отчеству и адресу регистрации по месту жительства";
		}
		// The pension-number (SNILS) search runs only when SNILS is filled in. This keeps many
		// records with an empty number from being reported as duplicates of one another.
		if (!Insured.SNILS.IsEmpty)
		{
			QueryValue qv4 = new QueryValue();
			qv4.EntityName = _Entity;
			qv4.IsolationLevel = System.Data.IsolationLevel.ReadUncommitted;
			CriterionExists ce4 = new CriterionExists();
			ce4.EntityName = _Entity;
			Criteria conditions4 = new Criteria();
			conditions4.Add(new Criterion(new Path(sipInsured), new BaseObjectOperand(INSURED._Entity, Insured.PrimaryKey), true));
			conditions4.Add(new Criterion(new Path(sipInsured, INSURED.siaSNILS), new ConstOperand(Insured.SNILS.Value)));
			ce4.Condition = conditions4;
			qv4.Condition = ce4;
			qv4.Value = siaInsuredPolicyID;
			qv4.Top = 1;
			QueryValueResult qvr4 = qv4.Run();
			if (qvr4.Count > 0)
			{
				errors[this, sipInsured] = "наличие повторений по страховому номеру индивидуального лицевого счета (СНИЛС)";
			}
		}
		#endregion
		
		return errors;
	}

	public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
	{
		base.DefineCommands(collection, bo, context, requestType);
	}
}
}
