using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;
using IXRARIX.Entities;
namespace IXRARIX.Entities
{
	/// <summary>
	/// Ответчик
	/// </summary>
	[Serializable]
	public class RA_DEFENDANT : IESDataObject
	{
		#region Constants
		/// <summary>
		/// Имя свойства RaDefendantID
		/// </summary>
		public const string aRaDefendantID = "RaDefendantID";

		/// <summary>
		/// Имя свойства FIO_DOLZN
		/// </summary>
		public const string aFIO_DOLZN = "FIO_DOLZN";

		/// <summary>
		/// Имя свойства DR_DOLZN
		/// </summary>
		public const string aDR_DOLZN = "DR_DOLZN";

		/// <summary>
		/// Имя свойства MR_DOLZN
		/// </summary>
		public const string aMR_DOLZN = "MR_DOLZN";

		/// <summary>
		/// Имя свойства MW_DOLZN
		/// </summary>
		public const string aMW_DOLZN = "MW_DOLZN";

		/// <summary>
		/// Имя свойства ADRES_DOLZN
		/// </summary>
		public const string aADRES_DOLZN = "ADRES_DOLZN";

		/// <summary>
		/// Имя свойства SNILS_DOLZN
		/// </summary>
		public const string aSNILS_DOLZN = "SNILS_DOLZN";

		/// <summary>
		/// Имя свойства INN_DOLZN
		/// </summary>
		public const string aINN_DOLZN = "INN_DOLZN";

		/// <summary>
		/// Имя свойства DOCSER_DOLZN
		/// </summary>
		public const string aDOCSER_DOLZN = "DOCSER_DOLZN";

		/// <summary>
		/// Имя свойства DOCNUM_DOLZN
		/// </summary>
		public const string aDOCNUM_DOLZN = "DOCNUM_DOLZN";

		/// <summary>
		/// Имя свойства OGRN_IP
		/// </summary>
		public const string aOGRN_IP = "OGRN_IP";

		/// <summary>
		/// Имя свойства AVTO_DOLZN
		/// </summary>
		public const string aAVTO_DOLZN = "AVTO_DOLZN";

		/// <summary>
		/// Имя свойства ORG_DOLZN
		/// </summary>
		public const string aORG_DOLZN = "ORG_DOLZN";

		/// <summary>
		/// Имя свойства INN_ORG_DOLZN
		/// </summary>
		public const string aINN_ORG_DOLZN = "INN_ORG_DOLZN";

		/// <summary>
		/// Имя свойства OGRN_DOLZN
		/// </summary>
		public const string aOGRN_DOLZN = "OGRN_DOLZN";

		/// <summary>
		/// Имя свойства COMMENT_DOLZN
		/// </summary>
		public const string aCOMMENT_DOLZN = "COMMENT_DOLZN";

		/// <summary>
		/// Имя свойства Phone
		/// </summary>
		public const string aPhone = "Phone";

		/// <summary>
		/// Имя свойства Fax
		/// </summary>
		public const string aFax = "Fax";

		/// <summary>
		/// Имя свойства Email
		/// </summary>
		public const string aEmail = "Email";

		/// <summary>
		/// Имя свойства Inogorod
		/// </summary>
		public const string aInogorod = "Inogorod";

		/// <summary>
		/// Имя свойства ADRES_Mesta_DOLZN
		/// </summary>
		public const string aADRES_Mesta_DOLZN = "ADRES_Mesta_DOLZN";

		/// <summary>
		/// Имя свойства ADRES_Ur_DOLZN
		/// </summary>
		public const string aADRES_Ur_DOLZN = "ADRES_Ur_DOLZN";

		/// <summary>
		/// Имя отношения на родительские объекты
		/// </summary>
		public const string pRegressionAction = "RegressionAction";

		/// <summary>
		/// Имя отношения на дочерние объекты
		/// </summary>
		public const string lRaExecution = "RaExecution";
		/// <summary>
		/// Человекопонятное наименование объекта
		/// </summary>
		public const string ObjectDescription = "Ответчик";
		/// <summary>
		/// Имя сущности
		/// </summary>
		public new const string _Entity = "IES.RA_DEFENDANT";
		#endregion Constants

		#region Constructors
		/// <summary>
		/// Создает новый объект
		/// </summary>
		public RA_DEFENDANT() : base("IES.RA_DEFENDANT")
		{
		}
		/// <summary>
		/// Создает новый объект
		/// </summary>
		/// <param name="DataName">Имя объекта из словаря</param>
		protected RA_DEFENDANT(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Создает объект
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Апартамет</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected RA_DEFENDANT(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Used when deserializing
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected RA_DEFENDANT(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		/// <summary>
		/// Этот метод создает новый экземпляр наследника класса BaseObject
		/// </summary>
		/// <param name="od">Словарные данные</param>
		/// <param name="apartment">Подразделение</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new RA_DEFENDANT(od, apartment, pkValue);
		}
		/// <summary>
		/// Этот метод создает новый экземпляр наследника класса BaseObject
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new RA_DEFENDANT(DataName);
		}
		#endregion Constructors

		#region Fields properies
		/// <summary>
		/// Индефикатор ответчика
		/// </summary>
		public GuidField RaDefendantID { get { return (GuidField)Fields[aRaDefendantID]; } }
		/// <summary>
		/// ФИО
		/// </summary>
		public StringField FIO_DOLZN { get { return (StringField)Fields[aFIO_DOLZN]; } }
		/// <summary>
		/// Дата рождения
		/// </summary>
		public DateTimeField DR_DOLZN { get { return (DateTimeField)Fields[aDR_DOLZN]; } }
		/// <summary>
		/// Место рождения
		/// </summary>
		public StringField MR_DOLZN { get { return (StringField)Fields[aMR_DOLZN]; } }
		/// <summary>
		/// Место работы
		/// </summary>
		public StringField MW_DOLZN { get { return (StringField)Fields[aMW_DOLZN]; } }
		/// <summary>
		/// Адрес проживания
		/// </summary>
		public StringField ADRES_DOLZN { get { return (StringField)Fields[aADRES_DOLZN]; } }
		/// <summary>
		/// СНИЛС
		/// </summary>
		public StringField SNILS_DOLZN { get { return (StringField)Fields[aSNILS_DOLZN]; } }
		/// <summary>
		/// ИНН
		/// </summary>
		public StringField INN_DOLZN { get { return (StringField)Fields[aINN_DOLZN]; } }
		/// <summary>
		/// Серия и номер документа удостоверяющий личность
		/// </summary>
		public StringField DOCSER_DOLZN { get { return (StringField)Fields[aDOCSER_DOLZN]; } }
		/// <summary>
		/// Кем и когда выдан
		/// </summary>
		public StringField DOCNUM_DOLZN { get { return (StringField)Fields[aDOCNUM_DOLZN]; } }
		/// <summary>
		/// ОГРН (для ИП)
		/// </summary>
		public StringField OGRN_IP { get { return (StringField)Fields[aOGRN_IP]; } }
		/// <summary>
		/// Автомобиль(мотоцикл)
		/// </summary>
		public StringField AVTO_DOLZN { get { return (StringField)Fields[aAVTO_DOLZN]; } }
		/// <summary>
		/// Наименование организации (юр.лица)
		/// </summary>
		public StringField ORG_DOLZN { get { return (StringField)Fields[aORG_DOLZN]; } }
		/// <summary>
		/// ИНН (юр.лица)
		/// </summary>
		public StringField INN_ORG_DOLZN { get { return (StringField)Fields[aINN_ORG_DOLZN]; } }
		/// <summary>
		/// ОГРН (юр.лица)
		/// </summary>
		public StringField OGRN_DOLZN { get { return (StringField)Fields[aOGRN_DOLZN]; } }
		/// <summary>
		/// Комментарий
		/// </summary>
		public StringField COMMENT_DOLZN { get { return (StringField)Fields[aCOMMENT_DOLZN]; } }
		/// <summary>
		/// Телефон
		/// </summary>
		public StringField Phone { get { return (StringField)Fields[aPhone]; } }
		/// <summary>
		/// Факс
		/// </summary>
		public StringField Fax { get { return (StringField)Fields[aFax]; } }
		/// <summary>
		/// Эл.почта
		/// </summary>
		public StringField Email { get { return (StringField)Fields[aEmail]; } }
		/// <summary>
		/// иногородний
		/// </summary>
		public BoolField Inogorod { get { return (BoolField)Fields[aInogorod]; } }
		/// <summary>
		/// Город места нахождения
		/// </summary>
		public StringField ADRES_Mesta_DOLZN { get { return (StringField)Fields[aADRES_Mesta_DOLZN]; } }
		/// <summary>
		/// Город места регистрации
		/// </summary>
		public StringField ADRES_Ur_DOLZN { get { return (StringField)Fields[aADRES_Ur_DOLZN]; } }
		#endregion Fields properies

		#region Links properies
		/// <summary>
		/// Регресс
		/// </summary>
		public REGRESSION_ACTION RegressionAction
		{
			get { return (REGRESSION_ACTION)Fields[pRegressionAction].Value; }
			set { Fields[pRegressionAction].Value = value; }
		}
		/// <summary>
		/// Исполнение решения суда
		/// </summary>
		public RA_EXECUTION RaExecution
		{
			get { return (RA_EXECUTION)Fields[lRaExecution].Value; }
			set { Fields[lRaExecution].Value = value; }
		}
		#endregion Links properies

		#region static GetInstance()
		/// <summary>
		/// Этот метод получает новый экземпляр объекта RA_DEFENDANT
		/// </summary>
		/// <param name="isNew">Статус создания объекта: true - новый объект; false - существующий объект</param>
		/// <param name="apartment">Подразделение (если не указано, то соответствует значению текущего подразделения)</param>
		public static new RA_DEFENDANT GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (RA_DEFENDANT)BaseObject.GetInstance(_Entity, isNew);
			return (RA_DEFENDANT)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Этот метод получает новый экземпляр объекта RA_DEFENDANT
		/// </summary>
		/// <param name="primaryKey">Первичный ключ объекта</param>
		/// <param name="apartment">Подразделение (если не указано, то соответствует значению текущего подразделения)</param>		
		public static RA_DEFENDANT GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (RA_DEFENDANT)BaseObject.GetInstance(_Entity, primaryKey);
			return (RA_DEFENDANT)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion static GetInstance()

		#region protected override void Initialize()
		/// <summary>
		/// Начальные установки после создания экземпляра объекта
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			this.Inogorod.Value = false;
		}
		#endregion protected override void Initialize()

		#region protected override ValidateErrorsCollection InternalValidate()
		/// <summary>
		/// Основная функция выполнения операций проверки данных
		/// </summary>
		/// <returns>Коллекция ошибок подтверждения</returns>
		protected override ValidateErrorsCollection InternalValidate(GEst.ValidationContext context)
		{
			var _res = base.InternalValidate(context);
			if (FIO_DOLZN.IsNull && ORG_DOLZN.IsNull)
			{
				_res[this, siaFIO_DOLZN] = "ФИО ответчика обязательно к заполнению для физ. лица";
				_res[this, siaORG_DOLZN] = "Наименование организации обязательно к заполнению для юр. лица";
			}
			return _res;
		}
		#endregion protected override ValidateErrorsCollection InternalValidate()

		public static readonly StepString siaRaDefendantID = new StepString("RaDefendantID");
		public static readonly StepString siaFIO_DOLZN = new StepString("FIO_DOLZN");
		public static readonly StepString siaDR_DOLZN = new StepString("DR_DOLZN");
		public static readonly StepString siaMR_DOLZN = new StepString("MR_DOLZN");
		public static readonly StepString siaMW_DOLZN = new StepString("MW_DOLZN");
		public static readonly StepString siaADRES_DOLZN = new StepString("ADRES_DOLZN");
		public static readonly StepString siaSNILS_DOLZN = new StepString("SNILS_DOLZN");
		public static readonly StepString siaINN_DOLZN = new StepString("INN_DOLZN");
		public static readonly StepString siaDOCSER_DOLZN = new StepString("DOCSER_DOLZN");
		public static readonly StepString siaDOCNUM_DOLZN = new StepString("DOCNUM_DOLZN");
		public static readonly StepString siaOGRN_IP = new StepString("OGRN_IP");
		public static readonly StepString siaAVTO_DOLZN = new StepString("AVTO_DOLZN");
		public static readonly StepString siaORG_DOLZN = new StepString("ORG_DOLZN");
		public static readonly StepString siaINN_ORG_DOLZN = new StepString("INN_ORG_DOLZN");
		public static readonly StepString siaOGRN_DOLZN = new StepString("OGRN_DOLZN");
		public static readonly StepString siaCOMMENT_DOLZN = new StepString("COMMENT_DOLZN");
		public static readonly StepString siaPhone = new StepString("Phone");
		public static readonly StepString siaFax = new StepString("Fax");
		public static readonly StepString siaEmail = new StepString("Email");
		public static readonly StepString siaInogorod = new StepString("Inogorod");
		public static readonly StepString siaADRES_Mesta_DOLZN = new StepString("ADRES_Mesta_DOLZN");
		public static readonly StepString siaADRES_Ur_DOLZN = new StepString("ADRES_Ur_DOLZN");
		public static readonly StepString sipRegressionAction = new StepString("RegressionAction");
		public static readonly StepString silRaExecution = new StepString("RaExecution");

	}
}
