using System;
using System.Linq;
using RaldaVia;
using GEst;
using GEst.Expression;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using IXRARIX.Processes;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Настройки организации
	/// </summary>
	[Serializable]
	public class COMPANY_SETTINGS : IESDataObject
	{
		/// <summary>
		/// Path steps built from the column names. InternalValidate keys its errors by them, and
		/// GetRequiredAttributes builds paths from them.
		/// </summary>
		public static readonly StepString siaCompanySettingsID = new StepString(aCompanySettingsID);
		public static readonly StepString siaServerName = new StepString(aServerName);
		public static readonly StepString siaRLogin = new StepString(aRLogin);
		public static readonly StepString siaRPassword = new StepString(aRPassword);
		public static readonly StepString siaQueueName = new StepString(aQueueName);
		public static readonly StepString siaWaitTime = new StepString(aWaitTime);
		public static readonly StepString siaIntegrationBusQueue = new StepString(aIntegrationBusQueue);
		public static readonly StepString siaRCSServer = new StepString(aRCSServer);
		public static readonly StepString siaRCSUserName = new StepString(aRCSUserName);
		public static readonly StepString siaRCSPassword = new StepString(aRCSPassword);
		public static readonly StepString siaServiceAddres = new StepString(aServiceAddres);
		public static readonly StepString siaMtrProtocolName = new StepString(aMtrProtocolName);
		public static readonly StepString siaDiagrammRabbitQueue = new StepString(aDiagrammRabbitQueue);
		public static readonly StepString siaDiagrammServerPort = new StepString(aDiagrammServerPort);
		public static readonly StepString siaCallCenterServer = new StepString(aCallCenterServer);
		public static readonly StepString siaDefaultFlkLexem = new StepString(aDefaultFlkLexem);
		public static readonly StepString siaSchetToIszlLexem = new StepString(aSchetToIszlLexem);
		public static readonly StepString siaIszlUnloadFolder = new StepString(aIszlUnloadFolder);
		public static readonly StepString siaRCSVirtualHost = new StepString(aRCSVirtualHost);
		public static readonly StepString siaFrzlToken = new StepString(aFrzlToken);
		public static readonly StepString siaFrzlAddress = new StepString(aFrzlAddress);
		public static readonly StepString siaAttachAttrEquals = new StepString(aAttachAttrEquals);
		public static readonly StepString siaCasheringLexem = new StepString(aCasheringLexem);
		public static readonly StepString siaFrzlUserName = new StepString(aFrzlUserName);
		public static readonly StepString siaFrzlPassword = new StepString(aFrzlPassword);
		public static readonly StepString siaFrzlClientID = new StepString(aFrzlClientID);
		public static readonly StepString siaFrzlClientSecret = new StepString(aFrzlClientSecret);
		public static readonly StepString siaFrzlTokenUrl = new StepString(aFrzlTokenUrl);
		// Ссылочные атрибуты
		public static readonly StepString sichDoExpertise = new StepString(chDoExpertise);
		public static readonly StepString sichMoMtrActType = new StepString(chMoMtrActType);
		public static readonly StepString sichDeleteSchet = new StepString(chDeleteSchet);
		public static readonly StepString sichAutoSelectMainError = new StepString(chAutoSelectMainError);
		public static readonly StepString sichStrafeMode = new StepString(chStrafeMode);
		public static readonly StepString sichSankBy = new StepString(chSankBy);
		public static readonly StepString sichStrafBy = new StepString(chStrafBy);
		public static readonly StepString sichFrzlMaskBit = new StepString(chFrzlMaskBit);
		public static readonly StepString sipCompany = new StepString(pCompany);
		public static readonly StepString sicCompanyStopListSettings = new StepString(cCompanyStopListSettings);
		public static readonly StepString sicIntegrationQueues = new StepString(cIntegrationQueues);
		public static readonly StepString sicCompanyDictionaryServices = new StepString(cCompanyDictionaryServices);
		public static readonly StepString sicServiceLinks = new StepString(cServiceLinks);
		public static readonly StepString sicCompanySettingsParameters = new StepString(cCompanySettingsParameters);
		public static readonly StepString sicDeleteSchetOptions = new StepString(cDeleteSchetOptions);
		public static readonly StepString sicUpdateCriterias = new StepString(cUpdateCriterias);
		public static readonly StepString sicPolicySearchConditions = new StepString(cPolicySearchConditions);

		#region _AutoSelectMainError
		public static class _AutoSelectMainError
		{
			public const int _0 = 0;
			public const int _1 = 1;
		}
		#endregion
		#region _DeleteSchet
		/// <summary>
		/// Values are single bits starting at 2; 0 and 1 are not among them.
		/// </summary>
		public static class _DeleteSchet
		{
			public const int _2 = 2;
			public const int _4 = 4;
			public const int _8 = 8;
			public const int _16 = 16;
		}
		#endregion
		#region _DoExpertise
		/// <summary>
		/// Same single-bit values as _DeleteSchet, 2 through 16.
		/// </summary>
		public static class _DoExpertise
		{
			public const int _2 = 2;
			public const int _4 = 4;
			public const int _8 = 8;
			public const int _16 = 16;
		}
		#endregion
		#region _FrzlMask
		/// <summary>
		/// Sequential values 0 to 8, unlike the single-bit values of _FrzlMaskBit.
		/// </summary>
		[Obsolete("Идентификатор устаревший. Рекомендуется использовать _FrzlMaskBit")]
		public static class _FrzlMask
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
			public const int _4 = 4;
			public const int _5 = 5;
			public const int _6 = 6;
			public const int _7 = 7;
			public const int _8 = 8;
		}
		#endregion
		#region _FrzlMaskBit
		/// <summary>
		/// Each value is a single bit, so several can be combined in FrzlMaskBit; for example, _2 |
		/// _8 = 10, and all six together give 63.
		/// </summary>
		public static class _FrzlMaskBit
		{
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _4 = 4;
			public const int _8 = 8;
			public const int _16 = 16;
			public const int _32 = 32;
		}
		#endregion
		#region _MoMtrActType
		public static class _MoMtrActType
		{
			public const int _0 = 0;
			public const int _1 = 1;
		}
		#endregion
		#region _SankBy
		public static class _SankBy
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
		}
		#endregion
		#region _StrafBy
		public static class _StrafBy
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
		}
		#endregion
		#region _StrafeMode
		public static class _StrafeMode
		{
			public const int _0 = 0;
			public const int _1 = 1;
		}
		#endregion
		/// <summary>
		/// Идентификатор колонки "Идентификатор настройки"
		/// </summary>
		public const string aCompanySettingsID = "CompanySettingsID";
		/// <summary>
		/// Идентификатор колонки "Имя сервера"
		/// </summary>
		public const string aServerName = "ServerName";
		/// <summary>
		/// Идентификатор колонки "Логин"
		/// </summary>
		public const string aRLogin = "RLogin";
		/// <summary>
		/// Идентификатор колонки "Пароль"
		/// </summary>
		public const string aRPassword = "RPassword";
		/// <summary>
		/// Идентификатор колонки "Имя очереди"
		/// </summary>
		public const string aQueueName = "QueueName";
		/// <summary>
		/// Идентификатор колонки "Время ожидания"
		/// </summary>
		public const string aWaitTime = "WaitTime";
		/// <summary>
		/// Идентификатор колонки "Имя очереди обмена"
		/// </summary>
		public const string aIntegrationBusQueue = "IntegrationBusQueue";
		/// <summary>
		/// Идентификатор колонки "Сервер РЦС"
		/// </summary>
		public const string aRCSServer = "RCSServer";
		/// <summary>
		/// Идентификатор колонки "Имя пользователя РЦС"
		/// </summary>
		public const string aRCSUserName = "RCSUserName";
		/// <summary>
		/// Идентификатор колонки "Пароль РЦС"
		/// </summary>
		public const string aRCSPassword = "RCSPassword";
		/// <summary>
		/// Идентификатор колонки "Адрес сервиса"
		/// </summary>
		public const string aServiceAddres = "ServiceAddres";
		/// <summary>
		/// Идентификатор колонки "Имя протокола"
		/// </summary>
		public const string aMtrProtocolName = "MtrProtocolName";
		/// <summary>
		/// Идентификатор колонки "Имя очереди"
		/// </summary>
		public const string aDiagrammRabbitQueue = "DiagrammRabbitQueue";
		/// <summary>
		/// Идентификатор колонки "Порт сервера"
		/// </summary>
		public const string aDiagrammServerPort = "DiagrammServerPort";
		/// <summary>
		/// Идентификатор колонки "Сервер вызывной"
		/// </summary>
		public const string aCallCenterServer = "CallCenterServer";
		/// <summary>
		/// Идентификатор колонки "Лексема ФЛК подразделения"
		/// </summary>
		public const string aDefaultFlkLexem = "DefaultFlkLexem";
		/// <summary>
		/// Идентификатор колонки "Лексема действия по формированию ИСЗЛ"
		/// </summary>
		public const string aSchetToIszlLexem = "SchetToIszlLexem";
		/// <summary>
		/// Идентификатор колонки "Выходная директория ИСЗЛ"
		/// </summary>
		public const string aIszlUnloadFolder = "IszlUnloadFolder";
		/// <summary>
		/// Идентификатор колонки "Виртуальный хост РЦС"
		/// </summary>
		public const string aRCSVirtualHost = "RCSVirtualHost";
		/// <summary>
		/// Идентификатор колонки "Токен для ФРХЗЛ"
		/// </summary>
		public const string aFrzlToken = "FrzlToken";
		/// <summary>
		/// Идентификатор колонки "Адрес ФРЗЛ"
		/// </summary>
		public const string aFrzlAddress = "FrzlAddress";
		/// <summary>
		/// Идентификатор колонки "Список атрибутов реестра для определения действующей ссылкой"
		/// </summary>
		public const string aAttachAttrEquals = "AttachAttrEquals";
		/// <summary>
		/// Идентификатор колонки "Лексема кэширования реестров"
		/// </summary>
		public const string aCasheringLexem = "CasheringLexem";
		/// <summary>
		/// Идентификатор колонки "Имя пользователя"
		/// </summary>
		public const string aFrzlUserName = "FrzlUserName";
		/// <summary>
		/// Идентификатор колонки "Пароль"
		/// </summary>
		public const string aFrzlPassword = "FrzlPassword";
		/// <summary>
		/// Идентификатор колонки "ID клиента"
		/// </summary>
		public const string aFrzlClientID = "FrzlClientID";
		/// <summary>
		/// Идентификатор колонки "Сикрет клиента"
		/// </summary>
		public const string aFrzlClientSecret = "FrzlClientSecret";
		/// <summary>
		/// Идентификатор колонки "URL получения токена"
		/// </summary>
		public const string aFrzlTokenUrl = "FrzlTokenUrl";

		/// <summary>
		/// Идентификатор колонки "Выполнять экспертизу"
		/// </summary>
		public const string chDoExpertise = "DoExpertise";
		/// <summary>
		/// Идентификатор колонки "Тип формирование акта МО на МТР"
		/// </summary>
		public const string chMoMtrActType = "MoMtrActType";
		/// <summary>
		/// Идентификатор колонки "Удаление счета-фактуры"
		/// </summary>
		public const string chDeleteSchet = "DeleteSchet";
		/// <summary>
		/// Идентификатор колонки "Автоматического выбор основного счета при МЭКе"
		/// </summary>
		public const string chAutoSelectMainError = "AutoSelectMainError";
		/// <summary>
		/// Идентификатор колонки "Режим расчета"
		/// </summary>
		public const string chStrafeMode = "StrafeMode";
		/// <summary>
		/// Идентификатор колонки "Причина  санкции по умолчанию"
		/// </summary>
		public const string chSankBy = "SankBy";
		/// <summary>
		/// Идентификатор колонки "Причина  штрафа по умолчанию"
		/// </summary>
		public const string chStrafBy = "StrafBy";
		/// <summary>
		/// Идентификатор колонки "Маска атрибутов решения для формирования справки по случаям"
		/// </summary>
		public const string chFrzlMaskBit = "FrzlMaskBit";
		/// <summary>
		/// Идентификатор колонки "Маска атрибутов решения для формирования справки по случаям"
		/// </summary>
		[Obsolete("Идентификатор устаревший. Рекомендуется использовать chMaskBit")]
		public const string chFrzlMask = "FrzlMask";
		/// <summary>
		/// Идентификатор свойства "Организация"
		/// </summary>
		public const string pCompany = "Company";
		/// <summary>
		/// Идентификатор таблицы "Стоп листы организаций"
		/// </summary>
		public const string cCompanyStopListSettings = "CompanyStopListSettings";
		/// <summary>
		/// Идентификатор таблицы "Очереди интеграции организаций"
		/// </summary>
		public const string cIntegrationQueues = "IntegrationQueues";
		/// <summary>
		/// Идентификатор таблицы "Настройки справочников организаций"
		/// </summary>
		public const string cCompanyDictionaryServices = "CompanyDictionaryServices";
		/// <summary>
		/// Идентификатор таблицы "Связи сервисов организаций"
		/// </summary>
		public const string cServiceLinks = "ServiceLinks";
		/// <summary>
		/// Идентификатор таблицы "Параметры настроек организаций"
		/// </summary>
		public const string cCompanySettingsParameters = "CompanySettingsParameters";
		/// <summary>
		/// Идентификатор таблицы "Варианты удаления счета"
		/// </summary>
		public const string cDeleteSchetOptions = "DeleteSchetOptions";
		/// <summary>
		/// Идентификатор таблицы "Критерии обновления счета-фактуры"
		/// </summary>
		public const string cUpdateCriterias = "UpdateCriterias";
		/// <summary>
		/// Идентификатор таблицы "Условия поиска по полису"
		/// </summary>
		public const string cPolicySearchConditions = "PolicySearchConditions";

		public const string ObjectDescription = "Настройки организации";

		/// <summary>
		/// Must equal the name passed by the public constructor, because GetInstance requests the
		/// entity by this string.
		/// </summary>
		public const string _Entity = "IES.COMPANY_SETTINGS";

		public COMPANY_SETTINGS()
			: base("IES.COMPANY_SETTINGS") { }
		/// <summary>
		/// Lets a derived entity supply its own data name.
		/// </summary>
		protected COMPANY_SETTINGS(string DataName)
			: base(DataName) { }
		protected COMPANY_SETTINGS(IObjectDescription od, Apartment apartment, Object pkValue)
			: base(od, apartment, pkValue) { }
		/// <summary>
		/// Used when the [Serializable] object is deserialised; passes straight to the base.
		/// </summary>
		protected COMPANY_SETTINGS(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		/// <summary>
		/// Factory hooks through which the base class creates this concrete type. The parameterless
		/// one reuses the current DataName.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
			return new COMPANY_SETTINGS(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new COMPANY_SETTINGS(DataName);
		}

		/// <summary>
		/// Идентификатор колонки "Идентификатор настройки"
		/// </summary>
		public GuidField CompanySettingsID { get { return (GuidField)Fields[aCompanySettingsID]; } }

		/// <summary>
		/// Идентификатор колонки "Имя сервера"
		/// </summary>
		public StringField ServerName { get { return (StringField)Fields[aServerName]; } }

		/// <summary>
		/// Идентификатор колонки "Логин"
		/// </summary>
		public StringField RLogin { get { return (StringField)Fields[aRLogin]; } }

		/// <summary>
		/// Идентификатор колонки "Пароль"
		/// </summary>
		public StringField RPassword { get { return (StringField)Fields[aRPassword]; } }

		/// <summary>
		/// Идентификатор колонки "Имя очереди"
		/// </summary>
		public StringField QueueName { get { return (StringField)Fields[aQueueName]; } }

		/// <summary>
		/// Идентификатор колонки "Время ожидания"
		/// </summary>
		public IntField WaitTime { get { return (IntField)Fields[aWaitTime]; } }

		/// <summary>
		/// Идентификатор колонки "Имя очереди обмена"
		/// </summary>
		public StringField IntegrationBusQueue { get { return (StringField)Fields[aIntegrationBusQueue]; } }

		/// <summary>
		/// Идентификатор колонки "Сервер РЦС"
		/// </summary>
		public StringField RCSServer { get { return (StringField)Fields[aRCSServer]; } }

		/// <summary>
		/// Идентификатор колонки "Имя пользователя РЦС"
		/// </summary>
		public StringField RCSUserName { get { return (StringField)Fields[aRCSUserName]; } }

		/// <summary>
		/// Идентификатор колонки "Пароль РЦС"
		/// </summary>
		public StringField RCSPassword { get { return (StringField)Fields[aRCSPassword]; } }

		/// <summary>
		/// Идентификатор колонки "Адрес сервиса"
		/// </summary>
		public StringField ServiceAddres { get { return (StringField)Fields[aServiceAddres]; } }

		/// <summary>
		/// Идентификатор колонки "Имя протокола"
		/// </summary>
		public StringField MtrProtocolName { get { return (StringField)Fields[aMtrProtocolName]; } }

		/// <summary>
		/// Идентификатор колонки "Имя очереди"
		/// </summary>
		public StringField DiagrammRabbitQueue { get { return (StringField)Fields[aDiagrammRabbitQueue]; } }

		/// <summary>
		/// Идентификатор колонки "Порт сервера"
		/// </summary>
		public IntField DiagrammServerPort { get { return (IntField)Fields[aDiagrammServerPort]; } }

		/// <summary>
		/// Идентификатор колонки "Сервер вызывной"
		/// </summary>
		public StringField CallCenterServer { get { return (StringField)Fields[aCallCenterServer]; } }

		/// <summary>
		/// Идентификатор колонки "Лексема ФЛК подразделения"
		/// </summary>
		public StringField DefaultFlkLexem { get { return (StringField)Fields[aDefaultFlkLexem]; } }

		/// <summary>
		/// Идентификатор колонки "Лексема действия по формированию ИСЗЛ"
		/// </summary>
		public StringField SchetToIszlLexem { get { return (StringField)Fields[aSchetToIszlLexem]; } }

		/// <summary>
		/// Идентификатор колонки "Выходная директория ИСЗЛ"
		/// </summary>
		public StringField IszlUnloadFolder { get { return (StringField)Fields[aIszlUnloadFolder]; } }

		/// <summary>
		/// Идентификатор колонки "Виртуальный хост РЦС"
		/// </summary>
		public StringField RCSVirtualHost { get { return (StringField)Fields[aRCSVirtualHost]; } }

		/// <summary>
		/// Идентификатор колонки "Токен для ФРХЗЛ"
		/// </summary>
		public StringField FrzlToken { get { return (StringField)Fields[aFrzlToken]; } }

		/// <summary>
		/// Идентификатор колонки "Адрес ФРЗЛ"
		/// </summary>
		public StringField FrzlAddress { get { return (StringField)Fields[aFrzlAddress]; } }

		/// <summary>
		/// Идентификатор колонки "Список атрибутов реестра для определения действующей ссылкой"
		/// </summary>
		public StringField AttachAttrEquals { get { return (StringField)Fields[aAttachAttrEquals]; } }

		/// <summary>
		/// Идентификатор колонки "Лексема кэширования реестров"
		/// </summary>
		public StringField CasheringLexem { get { return (StringField)Fields[aCasheringLexem]; } }

		/// <summary>
		/// Идентификатор колонки "Имя пользователя"
		/// </summary>
		public StringField FrzlUserName { get { return (StringField)Fields[aFrzlUserName]; } }

		/// <summary>
		/// Идентификатор колонки "Пароль"
		/// </summary>
		public StringField FrzlPassword { get { return (StringField)Fields[aFrzlPassword]; } }

		/// <summary>
		/// Идентификатор колонки "ID клиента"
		/// </summary>
		public StringField FrzlClientID { get { return (StringField)Fields[aFrzlClientID]; } }

		/// <summary>
		/// Идентификатор колонки "Сикрет клиента"
		/// </summary>
		public StringField FrzlClientSecret { get { return (StringField)Fields[aFrzlClientSecret]; } }

		/// <summary>
		/// Идентификатор колонки "URL получения токена"
		/// </summary>
		public StringField FrzlTokenUrl { get { return (StringField)Fields[aFrzlTokenUrl]; } }

		/// <summary>
		/// Идентификатор колонки "Выполнять экспертизу"
		/// </summary>
		public ChoiceField DoExpertise { get { return (ChoiceField)Fields[chDoExpertise]; } }

		/// <summary>
		/// Идентификатор колонки "Тип формирование акта МО на МТР"
		/// </summary>
		public ChoiceField MoMtrActType { get { return (ChoiceField)Fields[chMoMtrActType]; } }

		/// <summary>
		/// Идентификатор колонки "Удаление счета-фактуры"
		/// </summary>
		public ChoiceField DeleteSchet { get { return (ChoiceField)Fields[chDeleteSchet]; } }

		/// <summary>
		/// Идентификатор колонки "Автоматического выбор основного счета при МЭКе"
		/// </summary>
		public ChoiceField AutoSelectMainError { get { return (ChoiceField)Fields[chAutoSelectMainError]; } }

		/// <summary>
		/// Идентификатор колонки "Режим расчета"
		/// </summary>
		public ChoiceField StrafeMode { get { return (ChoiceField)Fields[chStrafeMode]; } }

		/// <summary>
		/// Идентификатор колонки "Причина  санкции по умолчанию"
		/// </summary>
		public ChoiceField SankBy { get { return (ChoiceField)Fields[chSankBy]; } }

		/// <summary>
		/// Идентификатор колонки "Причина  штрафа по умолчанию"
		/// </summary>
		public ChoiceField StrafBy { get { return (ChoiceField)Fields[chStrafBy]; } }

		/// <summary>
		/// Идентификатор колонки "Маска атрибутов решения для формирования справки по случаям"
		/// </summary>
		public ChoiceField FrzlMaskBit { get { return (ChoiceField)Fields[chFrzlMaskBit]; } }

		public COMPANY Company
		{
			// Null when no company is linked, which makes InternalValidate skip the company
			// checks.
			get { return (COMPANY)Fields[pCompany].Value; }
			set { Fields[pCompany].Value = value; }
		}

		public ChildList CompanyStopListSettings { get { return (ChildList)Fields[cCompanyStopListSettings]; } }
		public ChildList IntegrationQueues { get { return (ChildList)Fields[cIntegrationQueues]; } }
		public ChildList CompanyDictionaryServices { get { return (ChildList)Fields[cCompanyDictionaryServices]; } }
		public ChildList ServiceLinks { get { return (ChildList)Fields[cServiceLinks]; } }
		/// <summary>
		/// Receives the rows seeded by initializeSystemParams when a new object is initialised.
		/// </summary>
		public ChildList CompanySettingsParameters { get { return (ChildList)Fields[cCompanySettingsParameters]; } }
		public ChildList DeleteSchetOptions { get { return (ChildList)Fields[cDeleteSchetOptions]; } }
		public ChildList UpdateCriterias { get { return (ChildList)Fields[cUpdateCriterias]; } }
		public ChildList PolicySearchConditions { get { return (ChildList)Fields[cPolicySearchConditions]; } }

		/// <summary>
		/// Without an apartment the object comes from BaseObject's shared factory; otherwise the
		/// given apartment creates it. isNew is passed on unchanged.
		/// </summary>
		public static COMPANY_SETTINGS GetInstance(Boolean isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (COMPANY_SETTINGS)BaseObject.GetInstance(_Entity, isNew);
			return (COMPANY_SETTINGS)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Same apartment rule as above, but the object is looked up by primary key.
		/// </summary>
		public static COMPANY_SETTINGS GetInstance(Object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (COMPANY_SETTINGS)BaseObject.GetInstance(_Entity, primaryKey);
			return (COMPANY_SETTINGS)apartment.GetInstance(_Entity, primaryKey);
		}

		/// <summary>
		/// New settings start with SankBy at _0, FrzlMaskBit at 0 and the full set of system
		/// parameters. base.Initialize runs first, so the values below are written after anything
		/// it sets.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			SankBy.Value = _SankBy._0;
			// Zero means no bit is selected; see the type _1 check in InternalValidate.
			FrzlMaskBit.Value = 0;
			initializeSystemParams();
		}

		/// <summary>
		/// The extra paths are added only for validation contexts; other contexts get just the base
		/// set. InternalValidate reads FrzlMaskBit and Company.CompanyType. The company's own
		/// required attributes are nested under the Company path because InternalValidate also
		/// validates the linked company.
		/// </summary>
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			PathsCollection result = base.GetRequiredAttributes(context);

			if (context is ValidationContext)
			{
				result.Add(new Path(sichFrzlMaskBit));
				result.Add(new Path(sipCompany, COMPANY.sichCompanyType));
				result.GetCollection(sipCompany).Add(BaseObject.GetRequiredAttributes("IES.COMPANY", context));
			}
			return result;
		}

		protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			ValidateErrorsCollection result = base.InternalValidate(context);
			// With no company, none of the company-dependent checks run. The stop-list children
			// below are still validated.
			if (Company != null)
			{
				// The linked company's own errors are merged into this result, so validating the
				// settings also reports company errors.
				result.Join(Company.Validate(context));
				// The four connection fields below are required only when the company type is _0
				// and the "IsOnline" parameter reads true. "IsOnline" is one of the keys seeded by
				// initializeSystemParams, where it starts as "False". Each missing field gets its
				// own error, so up to four can be reported together.
				if (Company.CompanyType.Value == IXRARIX.Entities.COMPANY._CompanyType._0 && CompanySettingsProcess.GetBoolParamValue("IsOnline"))
				{
					if (ServerName.IsNull)
					{
						result[this, siaServerName] = "Обязательное поле";
					}
					if (RLogin.IsNull)
					{
						result[this, siaRLogin] = "Обязательное поле";
					}
					if (RPassword.IsNull)
					{
						result[this, siaRPassword] = "Обязательное поле";
					}
					if (QueueName.IsNull)
					{
						result[this, siaQueueName] = "Обязательное поле";
					}
				}
				// For a type _1 company at least one FrzlMaskBit bit must be set. Initialize
				// leaves the mask at 0, so new settings for such a company fail here until a bit
				// is chosen.
				if (Company.CompanyType.Value == IXRARIX.Entities.COMPANY._CompanyType._1)
				{
					if(FrzlMaskBit.Value == 0)
					{
						result[this, sichFrzlMaskBit] = "Должен быть указан один из ключей для идентификации";
					}
				}
			}
			Validate(context, sicCompanyStopListSettings, result);
			return result;
		}
		/// <summary>
		/// Linear search over the integration queues. Returns the first queue whose ID equals pk,
		/// or null if none matches or the list is empty.
		/// </summary>
		public INTEGRATION_QUEUE GetIQ(Guid pk)
		{
			INTEGRATION_QUEUE iq = null;
			foreach (INTEGRATION_QUEUE item in IntegrationQueues)
			{
				if (item.IntegrationQueueID.Value == pk)
				{
					iq = item;
					break;
				}
			}
			return iq;
		}
		/// <summary>
		/// Seeds 36 parameters. All are system rows of type 0 whose value is the text "True" or
		/// "False". Only IsDeleteTempSchets and RecalculateMtrSchetsHeaderByMek default to "True".
		/// Keys must stay distinct, because COMPANY_SETTINGS_PARAMETER validation flags a key
		/// repeated within the same settings.
		/// </summary>
		void initializeSystemParams()
		{
			initializeSystemParam("AlwaysCreateHoldedSchet", "False", 0);
			initializeSystemParam("CalculateWithOutHash", "False", 0);
			initializeSystemParam("DisableGroupRequestByMo", "False", 0);
			initializeSystemParam("DisableReportPeriodCheck", "False", 0);
			initializeSystemParam("GenNumberByFond", "False", 0);
			initializeSystemParam("IsByDateMTRCashering", "False", 0);
			initializeSystemParam("IsCanSendOuterResultToMO", "False", 0);
			initializeSystemParam("IsCasheringBySmo", "False", 0);
			initializeSystemParam("IsCasheringRejectedMtr", "False", 0);
			initializeSystemParam("IsCloseReestrExpertise", "False", 0);
			initializeSystemParam("IsCreateMainMedicalActs", "False", 0);
			initializeSystemParam("IsCreateMainSmoActs", "False", 0);
			initializeSystemParam("IsCreateMedicalExpertiseByMek", "False", 0);
			initializeSystemParam("IsDeleteFomsFiles", "False", 0);
			initializeSystemParam("IsDeleteTempSchets", "True", 0);
			initializeSystemParam("IsErrorToFlk", "False", 0);
			initializeSystemParam("IsFullTfomsCashering", "False", 0);
			initializeSystemParam("IsGroupMedAct", "False", 0);
			initializeSystemParam("IsIntegrationBus", "False", 0);
			initializeSystemParam("IsLongSchetWait", "False", 0);
			initializeSystemParam("IsManualMTRCashering", "False", 0);
			initializeSystemParam("IsMtrLpuMeeEkmpCashering", "False", 0);
			initializeSystemParam("IsMtrResultsCheck", "False", 0);
			initializeSystemParam("IsOnline", "False", 0);
			initializeSystemParam("IsOplistFLK", "False", 0);
			initializeSystemParam("IsRecalcOplataMedicalExpertise", "False", 0);
			initializeSystemParam("IsSchema", "False", 0);
			initializeSystemParam("IsSoulFinance", "False", 0);
			initializeSystemParam("IsTransferToMtr", "False", 0);
			initializeSystemParam("IsUsingDiagram", "False", 0);
			initializeSystemParam("IsZipAct", "False", 0);
			initializeSystemParam("ISDeleteOuterAct", "False", 0);
			initializeSystemParam("NoCheckOldCorrectSchet", "False", 0);
			initializeSystemParam("RecalculateMtrSchetsHeaderByMek", "True", 0);
			initializeSystemParam("CreateNewMtrSchet", "False", 0);
			initializeSystemParam("FillSmoActFromSank", "False", 0);
		}
		/// <summary>
		/// Appends one child per call without looking for an existing key. Calling it again for a
		/// key already present adds a second row, which then fails key validation. The type is
		/// stored as given; _ParamType defines only 0.
		/// </summary>
		void initializeSystemParam(string key, string value, int type)
		{
			COMPANY_SETTINGS_PARAMETER p = (COMPANY_SETTINGS_PARAMETER)CompanySettingsParameters.AddNewChild();
			p.ParamKey.Value = key;
			p.ParamValue.Value = value;
			p.ParamType.Value = type;
			p.IsSystem.Value = true;
		}
	}
}
