/*
 * Describes a change-history entity for organization settings on top of a generic field store.
 * Each column has a string name constant, a typed field wrapper read from the Fields collection by
 * that name, and a static StepString built from the same name. Objects come either from the public
 * constructor, bound to the entity name IES.COMPANY_SETTINGS_HISTORY, or from GetInstance, which
 * goes through an Apartment when given one and otherwise through the inherited static factory.
 * Three properties (Company, ChangeType, Changeset) are read-write and work with the field's
 * Value; all the others are get-only and return the field object itself. Nested static classes
 * list the integer codes for the choice fields.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Description;
using GEst.Expression;
using GEst.Common.Fields;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
    /// <summary>Настройки организации - история изменений</summary>
	[Serializable]
	public class COMPANY_SETTINGS_HISTORY : IESDataObject
	{
        /// <summary>Поле "ID записи истории"</summary>
        public const string aHistoryID = "HistoryID";

        /// <summary>Поле "ID настроек организации"</summary>
        public const string aCompanySettingsID = "CompanySettingsID";

        /// <summary>Поле "Учетная запись входа на сервер"</summary>
        public const string aServerName = "ServerName";

        /// <summary>Поле "Login"</summary>
        public const string aRLogin = "RLogin";

        /// <summary>Поле "Пароль"</summary>
        public const string aRPassword = "RPassword";

        /// <summary>Поле "Очередь для веб-сервиса СМО"</summary>
        public const string aQueueName = "QueueName";

        /// <summary>Поле "Время ожидания ответа на запрос веб-сервиса СМО (сек.)"</summary>
        public const string aWaitTime = "WaitTime";

        /// <summary>Поле "Очередь интеграции с шиной"</summary>
        public const string aIntegrationBusQueue = "IntegrationBusQueue";

        /// <summary>Поле "Учетная запись входа на RabbitMQ"</summary>
        public const string aRCSServer = "RCSServer";

        /// <summary>Поле "RabbitMQ login"</summary>
        public const string aRCSUserName = "RCSUserName";

        /// <summary>Поле "RabbitMQ пароль"</summary>
        public const string aRCSPassword = "RCSPassword";

        /// <summary>Поле "Адрес сервиса реестра СРЗ"</summary>
        public const string aServiceAddres = "ServiceAddres";

        /// <summary>Поле "Имя протокола обмена с интеграционной шиной"</summary>
        public const string aMtrProtocolName = "MtrProtocolName";

        /// <summary>Поле "Очередь диаграмм"</summary>
        public const string aDiagrammRabbitQueue = "DiagrammRabbitQueue";

        /// <summary>Поле "Порт сервера графиков"</summary>
        public const string aDiagrammServerPort = "DiagrammServerPort";

        /// <summary>Поле "Сервер колл-центра"</summary>
        public const string aCallCenterServer = "CallCenterServer";

        /// <summary>Поле "Лексема поиска ключа проверки по умолчанию"</summary>
        public const string aDefaultFlkLexem = "DefaultFlkLexem";

        /// <summary>Поле "Лексема для способа отправки счета в ИСЗЛ"</summary>
        public const string aSchetToIszlLexem = "SchetToIszlLexem";

        /// <summary>Поле "Папка для выгрузки в ИСЗЛ"</summary>
        public const string aIszlUnloadFolder = "IszlUnloadFolder";

        /// <summary>Поле "VirtualHost RabbitMQ"</summary>
        public const string aRCSVirtualHost = "RCSVirtualHost";

        /// <summary>Поле "Token Федерального регистра застрахованных лиц"</summary>
        public const string aFrzlToken = "FrzlToken";

        /// <summary>Поле "Адрес Федерального регистра застрахованных лиц"</summary>
        public const string aFrzlAddress = "FrzlAddress";

        /// <summary>Поле "attach attr equals"</summary>
        public const string aAttachAttrEquals = "AttachAttrEquals";

        /// <summary>Поле "Лексема для способа проведения кэширования (prv)"</summary>
        public const string aCasheringLexem = "CasheringLexem";

        /// <summary>Поле "Провести экспертизу качества после формирования реестра"</summary>
        public const string chDoExpertise = "DoExpertise";

        /// <summary>Поле "По умолчанию устанавливается тип акта (МО)"</summary>
        public const string chMoMtrActType = "MoMtrActType";

        /// <summary>Поле "Разрешить удаление счетов"</summary>
        public const string chDeleteSchet = "DeleteSchet";

        /// <summary>Поле "Автоматически выбирать основное нарушение"</summary>
        public const string chAutoSelectMainError = "AutoSelectMainError";

        /// <summary>Поле "Режим штрафных санкций"</summary>
        public const string chStrafeMode = "StrafeMode";

        /// <summary>Поле "Указывать функцию для вычисления санкций и финуслуг"</summary>
        public const string chSankBy = "SankBy";

        /// <summary>Поле "Маски счетов"</summary>
        public const string chFrzlMask = "FrzlMask";

        /// <summary>Поле "Указывать функцию для вычисления штрафов"</summary>
        public const string chStrafBy = "StrafBy";

        /// <summary>Поле "Настройки организации"</summary>
        public const string pCompany = "Company";

        /// <summary>Поле "Тип изменения"</summary>
        public const string pChangeType = "ChangeType";

        /// <summary>Поле "Набор изменения"</summary>
        public const string pChangeset = "Changeset";

		/// <summary> Colunm caption </summary>
		public const string ObjectDescription = "Настройки организации - история изменений";

        /// <summary>Entity name</summary>
        public const string _Entity = "IES.COMPANY_SETTINGS_HISTORY";

		/// <summary> Default constructor</summary>
		public COMPANY_SETTINGS_HISTORY() : base(_Entity)
		{
		}

		/// <summary> constructor</summary>
		protected COMPANY_SETTINGS_HISTORY(string DataName) 
            : base(DataName)
		{
		}

		/// <summary> constructor</summary>
		protected COMPANY_SETTINGS_HISTORY(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
		{
		}

		/// <summary> deserialization constructor</summary>
		protected COMPANY_SETTINGS_HISTORY(SerializationInfo info, StreamingContext context) : base (info, context)
		{
            //note: For a deserialization constructor, always use chain processing
		}

        /// <summary>Get instance of BaseObject</summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // This override returns this class rather than the base type. Any object produced
            // through this hook is therefore a COMPANY_SETTINGS_HISTORY, and the casts in
            // GetInstance and in callers succeed. It passes the description, apartment and key
            // straight to the matching protected constructor.
            return new COMPANY_SETTINGS_HISTORY(od, apartment, pkValue);
        }

        /// <summary>Get instance of BaseObject</summary>
        protected override BaseObject KernelGetObject()
        {
            // This override reuses the current object's DataName instead of _Entity. A copy made
            // from an object built with another data name keeps that name.
            return new COMPANY_SETTINGS_HISTORY(DataName);
        }


		/// <summary>
		/// Each getter looks up the field by its name constant and casts it to the wrapper type. If
		/// the entity description defines the column with another field type, the cast throws
		/// InvalidCastException. Callers get the field object, not a raw value, so they read and
		/// write the value through that object.
		/// </summary>
		public IntField HistoryID
		{
			get
			{
				return (IntField)Fields[aHistoryID];
			}
		}

        /// <summary>
        /// This field is typed as a GuidField, unlike the integer HistoryID. Code that compares it
        /// with HistoryID or with other keys must use Guid values.
        /// </summary>
        public GuidField CompanySettingsID
		{
			get
			{
				return (GuidField)Fields[aCompanySettingsID];
			}
		}

        public StringField ServerName
		{
			get
			{
				return (StringField)Fields[aServerName];
			}
		}

        public StringField RLogin
		{
			get
			{
				return (StringField)Fields[aRLogin];
			}
		}

        public StringField RPassword
		{
			get
			{
				return (StringField)Fields[aRPassword];
			}
		}

        public StringField QueueName
		{
			get
			{
				return (StringField)Fields[aQueueName];
			}
		}

        /// <summary>
        /// WaitTime is an IntField. A fractional number of seconds can't be stored here, and no
        /// range is checked in this class.
        /// </summary>
        public IntField WaitTime
		{
			get
			{
				return (IntField)Fields[aWaitTime];
			}
		}

        public StringField IntegrationBusQueue
		{
			get
			{
				return (StringField)Fields[aIntegrationBusQueue];
			}
		}

        public StringField RCSServer
		{
			get
			{
				return (StringField)Fields[aRCSServer];
			}
		}

        public StringField RCSUserName
		{
			get
			{
				return (StringField)Fields[aRCSUserName];
			}
		}

        public StringField RCSPassword
		{
			get
			{
				return (StringField)Fields[aRCSPassword];
			}
		}

        public StringField ServiceAddres
		{
			get
			{
				return (StringField)Fields[aServiceAddres];
			}
		}

        public StringField MtrProtocolName
		{
			get
			{
				return (StringField)Fields[aMtrProtocolName];
			}
		}

        public StringField DiagrammRabbitQueue
		{
			get
			{
				return (StringField)Fields[aDiagrammRabbitQueue];
			}
		}

        /// <summary>
        /// The port is an IntField. EMAIL_QUEUE_HISTORY keeps its ports as strings, so values
        /// copied between the two need converting.
        /// </summary>
        public IntField DiagrammServerPort
		{
			get
			{
				return (IntField)Fields[aDiagrammServerPort];
			}
		}

        public StringField CallCenterServer
		{
			get
			{
				return (StringField)Fields[aCallCenterServer];
			}
		}

        public StringField DefaultFlkLexem
		{
			get
			{
				return (StringField)Fields[aDefaultFlkLexem];
			}
		}

        public StringField SchetToIszlLexem
		{
			get
			{
				return (StringField)Fields[aSchetToIszlLexem];
			}
		}

        public StringField IszlUnloadFolder
		{
			get
			{
				return (StringField)Fields[aIszlUnloadFolder];
			}
		}

        public StringField RCSVirtualHost
		{
			get
			{
				return (StringField)Fields[aRCSVirtualHost];
			}
		}

        public StringField FrzlToken
		{
			get
			{
				return (StringField)Fields[aFrzlToken];
			}
		}

        public StringField FrzlAddress
		{
			get
			{
				return (StringField)Fields[aFrzlAddress];
			}
		}

        public StringField AttachAttrEquals
		{
			get
			{
				return (StringField)Fields[aAttachAttrEquals];
			}
		}

        public StringField CasheringLexem
		{
			get
			{
				return (StringField)Fields[aCasheringLexem];
			}
		}

        /// <summary>
        /// Choice getters follow the same lookup-and-cast pattern. The stored value is an integer
        /// code from the nested class of the same name: for DoExpertise, that is _DoExpertise with
        /// 2, 4, 8 or 16.
        /// </summary>
        public ChoiceField DoExpertise
		{
			get
			{
				return ((ChoiceField)this.Fields[chDoExpertise]);
			}
		}

        public ChoiceField MoMtrActType
		{
			get
			{
				return ((ChoiceField)this.Fields[chMoMtrActType]);
			}
		}

        public ChoiceField DeleteSchet
		{
			get
			{
				return ((ChoiceField)this.Fields[chDeleteSchet]);
			}
		}

        public ChoiceField AutoSelectMainError
		{
			get
			{
				return ((ChoiceField)this.Fields[chAutoSelectMainError]);
			}
		}

        public ChoiceField StrafeMode
		{
			get
			{
				return ((ChoiceField)this.Fields[chStrafeMode]);
			}
		}

        public ChoiceField SankBy
		{
			get
			{
				return ((ChoiceField)this.Fields[chSankBy]);
			}
		}

        public ChoiceField FrzlMask
		{
			get
			{
				return ((ChoiceField)this.Fields[chFrzlMask]);
			}
		}

        public ChoiceField StrafBy
		{
			get
			{
				return ((ChoiceField)this.Fields[chStrafBy]);
			}
		}

        /// <summary>
        /// The getter casts the stored Value to COMPANY, so a Value of any other type throws
        /// InvalidCastException. The setter writes the object into the field as given, with no
        /// check in this class. Unlike the field getters above, this property returns the related
        /// object, not the field wrapper.
        /// </summary>
        public COMPANY Company
		{
			get
			{
                return ((COMPANY)(Fields[pCompany].Value));
			}
			set
			{
				Fields[pCompany].Value = value;
			}
		}

        /// <summary>
        /// This works like Company but is typed as ENUMS. Assign only ENUMS objects, or later reads
        /// throw when they cast.
        /// </summary>
        public ENUMS ChangeType
		{
			get
			{
                return ((ENUMS)(Fields[pChangeType].Value));
			}
			set
			{
				Fields[pChangeType].Value = value;
			}
		}

        /// <summary>
        /// This works like Company but is typed as CHANGESET. Reads cast and writes store as given.
        /// </summary>
        public CHANGESET Changeset
		{
			get
			{
                return ((CHANGESET)(Fields[pChangeset].Value));
			}
			set
			{
				Fields[pChangeset].Value = value;
			}
		}

		/// <summary> 
		/// Получение экземпляра объекта
		///</summary>
		public static new COMPANY_SETTINGS_HISTORY GetInstance(bool isNew = true, Apartment apartment = null)
        {
			// With no apartment, this calls the inherited static GetInstance with this class's
			// entity name. The cast then depends on that factory returning a
			// COMPANY_SETTINGS_HISTORY. Calling GetInstance() with no arguments lands here with
			// isNew = true, because the other overload needs a primaryKey.
			if (apartment == null) return (COMPANY_SETTINGS_HISTORY)GetInstance(_Entity, isNew);
			// With an apartment, creation is delegated to that apartment under the same entity
			// name. The result is cast the same way.
			return (COMPANY_SETTINGS_HISTORY)apartment.GetInstance(_Entity, isNew);
        }

		/// <summary> 
		/// Получение экземпляра объекта с квартирой заранее заданнного домена
		///</summary>
        public static new COMPANY_SETTINGS_HISTORY GetInstance(object primaryKey, Apartment apartment = null)
        {
			// A bool argument chooses the other overload, since an identity conversion beats
			// boxing to object. For example, GetInstance(true) creates an object with isNew =
			// true, while GetInstance((object)true) uses true as a key. Any other key type lands
			// here.
			if (apartment == null) return (COMPANY_SETTINGS_HISTORY)GetInstance(_Entity, primaryKey);
			// The apartment lookup by key uses the same entity name as the apartment-less branch.
			return (COMPANY_SETTINGS_HISTORY)apartment.GetInstance(_Entity, primaryKey);
        }



		/// <summary>
		/// Static StepStrings are built once when the type initializes, each from its name
		/// constant. Renaming a constant changes the StepString as well, so the two can't drift
		/// apart.
		/// </summary>
		public static readonly StepString siaHistoryID = new StepString(aHistoryID);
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
        public static readonly StepString sichDoExpertise = new StepString(chDoExpertise);
        public static readonly StepString sichMoMtrActType = new StepString(chMoMtrActType);
        public static readonly StepString sichDeleteSchet = new StepString(chDeleteSchet);
        public static readonly StepString sichAutoSelectMainError = new StepString(chAutoSelectMainError);
        public static readonly StepString sichStrafeMode = new StepString(chStrafeMode);
        public static readonly StepString sichSankBy = new StepString(chSankBy);
        public static readonly StepString sichFrzlMask = new StepString(chFrzlMask);
        public static readonly StepString sichStrafBy = new StepString(chStrafBy);
        public static readonly StepString sipCompany = new StepString(pCompany);
        public static readonly StepString sipChangeType = new StepString(pChangeType);
        public static readonly StepString sipChangeset = new StepString(pChangeset);

        /// <summary>
        /// The codes are named by their values. _AutoSelectMainError allows 0 or 1 for the
        /// AutoSelectMainError choice field.
        /// </summary>
        public static class _AutoSelectMainError
        {
            public const int _0 = 0;
            public const int _1 = 1;
        }
        /// <summary>
        /// The DeleteSchet codes are the powers of two from 2 to 16. Zero is not among them, so 0
        /// matches no listed code.
        /// </summary>
        public static class _DeleteSchet
        {
            public const int _2 = 2;
            public const int _4 = 4;
            public const int _8 = 8;
            public const int _16 = 16;
        }
        /// <summary>
        /// These four codes have the same values as _DeleteSchet.
        /// </summary>
        public static class _DoExpertise
        {
            public const int _2 = 2;
            public const int _4 = 4;
            public const int _8 = 8;
            public const int _16 = 16;
        }
        /// <summary>
        /// FrzlMask codes run from 0 to 8 without gaps, nine values in all.
        /// </summary>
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
        /// <summary>
        /// MoMtrActType takes 0 or 1.
        /// </summary>
        public static class _MoMtrActType
        {
            public const int _0 = 0;
            public const int _1 = 1;
        }
        /// <summary>
        /// SankBy codes run from 0 to 2.
        /// </summary>
        public static class _SankBy
        {
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
        }
        /// <summary>
        /// StrafBy has the same three codes, 0 to 2, as SankBy.
        /// </summary>
        public static class _StrafBy
        {
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
        }
        /// <summary>
        /// StrafeMode takes 0 or 1.
        /// </summary>
        public static class _StrafeMode
        {
            public const int _0 = 0;
            public const int _1 = 1;
        }
    }
}
