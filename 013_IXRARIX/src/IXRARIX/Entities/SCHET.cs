using System;
using System.Linq;
using GEst;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// <para> Объект SCHET - "Базовый счет-реестр" описывает счет реестра</para>
	/// </summary>
	[Serializable]
	public abstract class SCHET : IESDataObject
	{
		#region Константы аттрибутов
		/// <summary>
		/// Идентификатор
		/// </summary>
		public const string aSchetID = "SchetID";
		/// <summary>
		/// Имя файла на диске
		/// </summary>
		public const string aFILENAME = "FILENAME";
		/// <summary>
		/// Версия формата файла
		/// </summary>
		public const string aVERSION = "VERSION";
		/// <summary>
		/// Дата формирования файла
		/// </summary>
		public const string aDATA = "DATA";
		/// <summary>
		/// Код
		/// </summary>
		public const string aCODE = "CODE";
		/// <summary>
		/// Год
		/// </summary>
		public const string aYEAR = "YEAR";
		/// <summary>
		/// Номер счета
		/// </summary>
		public const string aNSCHET = "NSCHET";
		/// <summary>
		/// Дата регистрации счета
		/// </summary>
		public const string aDSCHET = "DSCHET";
		/// <summary>
		/// Сумма принятая к оплате СМО по счету
		/// </summary>
		public const string aSUMMAV = "SUMMAV";
		/// <summary>
		/// Dialog-текстовое поле для ввода различной дополнительной информации
		/// </summary>
		public const string aCOMENTS = "COMENTS";
		/// <summary>
		/// Сумма, отказанная к оплате
		/// </summary>
		public const string aSUMMAP = "SUMMAP";
		/// <summary>
		/// Сумма санкций к оплате СМО – всего
		/// </summary>
		public const string aSANK_MEK = "SANK_MEK";
		/// <summary>
		/// Сумма санкций к оплате за МЭЭ
		/// </summary>
		public const string aSANK_MEE = "SANK_MEE";
		/// <summary>
		/// Сумма санкций к оплате за ЭКМП
		/// </summary>
		public const string aSANK_EKMP = "SANK_EKMP";
		/// <summary>
		/// Дата получения реестра в СМО
		/// </summary>
		public const string aReceivedDate = "ReceivedDate";
		/// <summary>
		/// Время получения реестра в СМО
		/// </summary>
		public const string aReceivedTime = "ReceivedTime";
		/// <summary>
		/// Количество законченных случаев
		/// </summary>
		public const string aSluchCount = "SluchCount";
		/// <summary>
		/// Идентификатор МО, отправившего файл
		/// </summary>
		public const string aSchetMOID = "SchetMOID";
		/// <summary>
		/// Время последнего запроса о прикреплении в сеанс
		/// </summary>
		public const string aLastAfiliationRequest = "LastAfiliationRequest";
		/// <summary>
		/// Дата проведения экспертизы
		/// </summary>
		public const string aExpertiseDate = "ExpertiseDate";
		/// <summary>
		/// Время проведения экспертизы
		/// </summary>
		public const string aExpertiseTime = "ExpertiseTime";
		/// <summary>
		/// Сумма санкций МЭК, выявлены по результатам проведения контрольной экспертизы
		/// </summary>
		public const string aSANK_MEK_POVT = "SANK_MEK_POVT";
		/// <summary>
		/// Дата формирования платежного поручения
		/// </summary>
		public const string aPaymentDate = "PaymentDate";
		/// <summary>
		/// Отметка о готовности выгрузки данных в ИЭСЗЛ
		/// </summary>
		public const string aUnloadToIszl = "UnloadToIszl";
		/// <summary>
		/// Количество законченных мед.услуг
		/// </summary>
		public const string aSchetSluchAccomplishedCount = "SchetSluchAccomplishedCount";
		/// <summary>
		/// Максимальная дата окончания лечения
		/// </summary>
		public const string aSchetSluchMaxDateOut = "SchetSluchMaxDateOut";
		/// <summary>
		/// Минимальная дата окончания лечения
		/// </summary>
		public const string aSchetSluchMinDateOut = "SchetSluchMinDateOut";
		/// <summary>
		/// Дата включения в реестр
		/// </summary>
		public const string aDateInclusion = "DateInclusion";

		/// <summary>
		/// Отчетный месяц
		/// </summary>
		public const string chMONTH = "MONTH";
		/// <summary>
		/// Статус счета реестра
		/// </summary>
		public const string chStatus = "Status";
		/// <summary>
		/// Тип счета
		/// </summary>
		public const string chSchetKind = "SchetKind";
		#endregion

		#region Константы pointer

		/// <summary>
		/// Сотрудник, сделавший запись
		/// </summary>
		public const string pWorker = "Worker";
		/// <summary>
		/// Основной счет
		/// </summary>
		public const string pSchetMain = "SchetMain";
		/// <summary>
		/// История загрузки счета
		/// </summary>
		public const string pSchetLoadHistory = "SchetLoadHistory";
		/// <summary>
		/// Отчетный период (месяц)
		/// </summary>
		public const string pSchetPeriod = "SchetPeriod";

		#endregion

		#region Константы link

		/// <summary>
		/// Связь с исходном файлом из которого загружены данные
		/// </summary>
		public const string lSchetFile = "SchetFile";
		/// <summary>
		/// Акт МО
		/// </summary>
		public const string lSchetAct = "SchetAct";
		/// <summary>
		/// Информация о закрытии счета
		/// </summary>
		public const string lReestrCloseInfo = "ReestrCloseInfo";
		/// <summary>
		/// Акт ТФОМС
		/// </summary>
		public const string lOuterAct = "OuterAct";
		/// <summary>
		/// Суммы по счету в разрезе каждого подразделени отдельно
		/// </summary>
		public const string lSchetSum = "SchetSum";
		/// <summary>
		/// Файл с подписанным актом выполненных работ
		/// </summary>
		public const string lSchetActFile = "SchetActFile";

		#endregion

		#region Константы chield

		public const string cSchetZaps = "SchetZaps";
		public const string cCorrectSchets = "CorrectSchets";
		public const string cMedicalExpertiseSchets = "MedicalExpertiseSchets";
		public const string cPaymentOrders = "PaymentOrders";
		public const string cSchetDocuments = "SchetDocuments";
		public const string cSchetSluchs = "SchetSluchs";
		public const string cSchetUsls = "SchetUsls";
		public const string cSchetSanks = "SchetSanks";
		public const string cSchetSluchAccomplisheds = "SchetSluchAccomplisheds";
		#endregion

		#region Константы вычисляемых аттрибутов

		/// <summary>
		/// Разница
		/// </summary>
		public const string aSUMV_SANK_DIFF = "SUMV_SANK_DIFF";

		public const string aFineSum = "FineSum";
		public const string aRetentionSum = "RetentionSum";

		#endregion

		public const string ObjectDescription = "Базовый счет-реестр";

		public const string _Entity = "IES.SCHET";
		public const string ClsName = _Entity;

		/// <summary>
		/// With no apartment given, the instance comes from the default context. Otherwise it is
		/// created inside the apartment that was passed in.
		/// </summary>
		public static SCHET GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (SCHET) GetInstance(_Entity, isNew);
			}
			else
			{
				return (SCHET) apartment.GetInstance(_Entity, isNew);
			}
		}

		public static SCHET GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (SCHET) GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (SCHET) apartment.GetInstance(_Entity, primaryKey);
			}
		}

		public SCHET() : base(_Entity)
		{
			// empty code
		}

		protected SCHET(string DataName) : base (DataName)
		{
			// empty code
		}

		protected SCHET(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
			// empty code
		}

		protected SCHET(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
			// empty code
		}

		#region Поля аттрибутов. Связанные с аттрибутами

		/// <summary>
		/// Идентификатор
		/// </summary>
		public GuidField SchetID
		{
			get
			{
				return (GuidField)this.Fields[SCHET.aSchetID];
			}
		}

		/// <summary>
		/// Имя файла на диске
		/// </summary>
		public StringField FILENAME
		{
			get
			{
				return (StringField)this.Fields[SCHET.aFILENAME];
			}
		}

		/// <summary>
		/// Версия формата файла
		/// </summary>
		public StringField VERSION
		{
			get
			{
				return (StringField)this.Fields[SCHET.aVERSION];
			}
		}

		/// <summary>
		/// Дата формирования файла
		/// </summary>
		public DateTimeField DATA
		{
			get
			{
				return (DateTimeField)this.Fields[SCHET.aDATA];
			}
		}

		/// <summary>
		/// Код
		/// </summary>
		public StringField CODE
		{
			get
			{
				return (StringField)this.Fields[SCHET.aCODE];
			}
		}

		/// <summary>
		/// Год
		/// </summary>
		public IntField YEAR
		{
			get
			{
				return (IntField)this.Fields[SCHET.aYEAR];
			}
		}

		/// <summary>
		/// Номер счета
		/// </summary>
		public StringField NSCHET
		{
			get
			{
				return (StringField)this.Fields[SCHET.aNSCHET];
			}
		}

		/// <summary>
		/// Дата регистрации счета
		/// </summary>
		public DateTimeField DSCHET
		{
			get
			{
				return (DateTimeField)this.Fields[SCHET.aDSCHET];
			}
		}

		/// <summary>
		/// Сумма принятая к оплате СМО по счету
		/// </summary>
		public DecimalField SUMMAV
		{
			get
			{
				return (DecimalField)this.Fields[SCHET.aSUMMAV];
			}
		}

		/// <summary>
		/// Dialog-текстовое поле для ввода различной дополнительной информации
		/// </summary>
		public StringField COMENTS
		{
			get
			{
				return (StringField)this.Fields[SCHET.aCOMENTS];
			}
		}

		/// <summary>
		/// Сумма, отказанная к оплате
		/// </summary>
		public DecimalField SUMMAP
		{
			get
			{
				return (DecimalField)this.Fields[SCHET.aSUMMAP];
			}
		}

		/// <summary>
		/// Сумма санкций к оплате СМО – всего
		/// </summary>
		public DecimalField SANK_MEK
		{
			get
			{
				return (DecimalField)this.Fields[SCHET.aSANK_MEK];
			}
		}

		/// <summary>
		/// Сумма санкций к оплате за МЭЭ
		/// </summary>
		public DecimalField SANK_MEE
		{
			get
			{
				return (DecimalField)this.Fields[SCHET.aSANK_MEE];
			}
		}

		/// <summary>
		/// Сумма санкций к оплате за ЭКМП
		/// </summary>
		public DecimalField SANK_EKMP
		{
			get
			{
				return (DecimalField)this.Fields[SCHET.aSANK_EKMP];
			}
		}

		/// <summary>
		/// Дата получения реестра в СМО
		/// </summary>
		public DateTimeField ReceivedDate
		{
			get
			{
				return (DateTimeField)this.Fields[SCHET.aReceivedDate];
			}
		}

		/// <summary>
		/// Время получения реестра в СМО
		/// </summary>
		public DateTimeField ReceivedTime
		{
			get
			{
				return (DateTimeField)this.Fields[SCHET.aReceivedTime];
			}
		}

		/// <summary>
		/// Идентификатор МО, отправившего файл
		/// </summary>
		public StringField SchetMOID
		{
			get
			{
				return (StringField)this.Fields[SCHET.aSchetMOID];
			}
		}

		/// <summary>
		/// Время последнего запроса о прикреплении в сеанс
		/// </summary>
		public DateTimeField LastAfiliationRequest
		{
			get
			{
				return (DateTimeField)this.Fields[SCHET.aLastAfiliationRequest];
			}
		}

		/// <summary>
		/// Дата проведения экспертизы
		/// </summary>
		public DateTimeField ExpertiseDate
		{
			get
			{
				return (DateTimeField)this.Fields[SCHET.aExpertiseDate];
			}
		}

		/// <summary>
		/// Время проведения экспертизы
		/// </summary>
		public DateTimeField ExpertiseTime
		{
			get
			{
				return (DateTimeField)this.Fields[SCHET.aExpertiseTime];
			}
		}

		/// <summary>
		/// Сумма санкций МЭК, выявлены по результатам проведения контрольной экспертизы
		/// </summary>
		public DecimalField SANK_MEK_POVT
		{
			get
			{
				return (DecimalField)this.Fields[SCHET.aSANK_MEK_POVT];
			}
		}

		/// <summary>
		/// Дата формирования платежного поручения
		/// </summary>
		public DateTimeField PaymentDate
		{
			get
			{
				return (DateTimeField)this.Fields[SCHET.aPaymentDate];
			}
		}

		/// <summary>
		/// Отметка о готовности выгрузки данных в ИЭСЗЛ
		/// </summary>
		public BoolField UnloadToIszl
		{
			get
			{
				return (BoolField)this.Fields[SCHET.aUnloadToIszl];
			}
		}

		/// <summary>
		/// Количество законченных мед.услуг
		/// </summary>
		public IntField SchetSluchAccomplishedCount
		{
			get
			{
				return (IntField)this.Fields[SCHET.aSchetSluchAccomplishedCount];
			}
		}

		/// <summary>
		/// Дата включения в реестр
		/// </summary>
		public DateTimeField DateInclusion
		{
			get
			{
				return (DateTimeField)this.Fields[SCHET.aDateInclusion];
			}
		}

		#endregion

		#region Поля аттрибутов. Не связанные с аттрибутами

		/// <summary>
		/// Отчетный месяц
		/// </summary>
		public ChoiceField MONTH
		{
			get
			{
				return (ChoiceField)this.Fields[SCHET.chMONTH];
			}
		}

		/// <summary>
		/// Статус счета реестра
		/// </summary>
		public ChoiceField Status
		{
			get
			{
				return (ChoiceField)this.Fields[SCHET.chStatus];
			}
		}

		/// <summary>
		/// Тип счета
		/// </summary>
		public ChoiceField SchetKind
		{
			get
			{
				return (ChoiceField)this.Fields[SCHET.chSchetKind];
			}
		}

		#endregion

		#region Поля pointer

		public WORKER Worker
		{
			get
			{
				return (WORKER)this.Fields[SCHET.pWorker].Value;
			}
			set
			{
				this.Fields[SCHET.pWorker].Value = value;
			}
		}

		public SCHET SchetMain
		{
			get
			{
				return (SCHET)this.Fields[SCHET.pSchetMain].Value;
			}
			set
			{
				this.Fields[SCHET.pSchetMain].Value = value;
			}
		}

		/// <summary>
		/// Отчетный период (месяц)
		/// </summary>
		public SCHET_PERIOD SchetPeriod
		{
			get
			{
				return (SCHET_PERIOD)this.Fields[SCHET.pSchetPeriod].Value;
			}
			set
			{
				this.Fields[SCHET.pSchetPeriod].Value = value;
			}
		}

		#endregion

		#region Поля link

		/// <summary>
		/// Файл, счета
		/// </summary>
		public SCHET_FILE SchetFile
		{
			get
			{
				return (SCHET_FILE)this.Fields[SCHET.lSchetFile].Value;
			}
			set
			{
				this.Fields[SCHET.lSchetFile].Value = value;
			}
		}

		/// <summary>
		/// Акт приема счета
		/// </summary>
		public SCHET_ACT SchetAct
		{
			get
			{
				return (SCHET_ACT)this.Fields[SCHET.lSchetAct].Value;
			}
			set
			{
				this.Fields[SCHET.lSchetAct].Value = value;
			}
		}

		/// <summary>
		/// Информация о закрытии счета реестра
		/// </summary>
		public REESTR_CLOSE_INFO ReestrCloseInfo
		{
			get
			{
				return (REESTR_CLOSE_INFO)this.Fields[SCHET.lReestrCloseInfo].Value;
			}
			set
			{
				this.Fields[SCHET.lReestrCloseInfo].Value = value;
			}
		}

		/// <summary>
		/// Счет выставленный страховой компанией
		/// </summary>
		public OUTER_ACT OuterAct
		{
			get
			{
				return (OUTER_ACT)this.Fields[SCHET.lOuterAct].Value;
			}
			set
			{
				this.Fields[SCHET.lOuterAct].Value = value;
			}
		}

		/// <summary>
		/// Строки с информацией об объеме услуг в разрезе подразделений
		/// </summary>
		public SCHET_SUM SchetSum
		{
			get
			{
				return (SCHET_SUM)this.Fields[SCHET.lSchetSum].Value;
			}
			set
			{
				this.Fields[SCHET.lSchetSum].Value = value;
			}
		}

		/// <summary>
		/// Файл с подписанным актом выполненных работ
		/// </summary>
		public SCHET_ACT_FILE SchetActFile
		{
			get
			{
				return (SCHET_ACT_FILE)this.Fields[SCHET.lSchetActFile].Value;
			}
			set
			{
				this.Fields[SCHET.lSchetActFile].Value = value;
			}
		}

		#endregion

		#region Поля chield



		public GEst.Common.Collections.ChildList SchetZaps
		{
			get
			{
				return (ChildList) this.Fields[cSchetZaps];
			}
		}


		public GEst.Common.Collections.ChildList CorrectSchets
		{
			get
			{
				return (ChildList) this.Fields[cCorrectSchets];
			}
		}


		public GEst.Common.Collections.ChildList MedicalExpertiseSchets
		{
			get
			{
				return (ChildList) this.Fields[cMedicalExpertiseSchets];
			}
		}


		public GEst.Common.Collections.ChildList PaymentOrders
		{
			get
			{
				return (ChildList) this.Fields[cPaymentOrders];
			}
		}


		public GEst.Common.Collections.ChildList SchetDocuments
		{
			get
			{
				return (ChildList) this.Fields[cSchetDocuments];
			}
		}




		#endregion

		#region StepString аттрибутов. Связанные с аттрибутами

		/// <summary>
		/// Идентификатор
		/// </summary>
		public static readonly StepString siaSchetID = new StepString(SCHET.aSchetID);

		/// <summary>
		/// Имя файла на диске
		/// </summary>
		public static readonly StepString siaFILENAME = new StepString(SCHET.aFILENAME);

		/// <summary>
		/// Версия формата файла
		/// </summary>
		public static readonly StepString siaVERSION = new StepString(SCHET.aVERSION);

		/// <summary>
		/// Дата формирования файла
		/// </summary>
		public static readonly StepString siaDATA = new StepString(SCHET.aDATA);

		/// <summary>
		/// Код
		/// </summary>
		public static readonly StepString siaCODE = new StepString(SCHET.aCODE);

		/// <summary>
		/// Год
		/// </summary>
		public static readonly StepString siaYEAR = new StepString(SCHET.aYEAR);

		/// <summary>
		/// Номер счета
		/// </summary>
		public static readonly StepString siaNSCHET = new StepString(SCHET.aNSCHET);

		/// <summary>
		/// Дата регистрации счета
		/// </summary>
		public static readonly StepString siaDSCHET = new StepString(SCHET.aDSCHET);

		/// <summary>
		/// Сумма принятая к оплате СМО по счету
		/// </summary>
		public static readonly StepString siaSUMMAV = new StepString(SCHET.aSUMMAV);

		/// <summary>
		/// Dialog-текстовое поле для ввода различной дополнительной информации
		/// </summary>
		public static readonly StepString siaCOMENTS = new StepString(SCHET.aCOMENTS);

		/// <summary>
		/// Сумма, отказанная к оплате
		/// </summary>
		public static readonly StepString siaSUMMAP = new StepString(SCHET.aSUMMAP);

		/// <summary>
		/// Сумма санкций к оплате СМО – всего
		/// </summary>
		public static readonly StepString siaSANK_MEK = new StepString(SCHET.aSANK_MEK);

		/// <summary>
		/// Сумма санкций к оплате за МЭЭ
		/// </summary>
		public static readonly StepString siaSANK_MEE = new StepString(SCHET.aSANK_MEE);

		/// <summary>
		/// Сумма санкций к оплате за ЭКМП
		/// </summary>
		public static readonly StepString siaSANK_EKMP = new StepString(SCHET.aSANK_EKMP);

		/// <summary>
		/// Дата получения реестра в СМО
		/// </summary>
		public static readonly StepString siaReceivedDate = new StepString(SCHET.aReceivedDate);

		/// <summary>
		/// Время получения реестра в СМО
		/// </summary>
		public static readonly StepString siaReceivedTime = new StepString(SCHET.aReceivedTime);

		/// <summary>
		/// Количество законченных случаев
		/// </summary>
		public static readonly StepString siaSluchCount = new StepString(SCHET.aSluchCount);

		/// <summary>
		/// Идентификатор МО, отправившего файл
		/// </summary>
		public static readonly StepString siaSchetMOID = new StepString(SCHET.aSchetMOID);

		/// <summary>
		/// Время последнего запроса о прикреплении в сеанс
		/// </summary>
		public static readonly StepString siaLastAfiliationRequest = new StepString(SCHET.aLastAfiliationRequest);

		/// <summary>
		/// Дата проведения экспертизы
		/// </summary>
		public static readonly StepString siaExpertiseDate = new StepString(SCHET.aExpertiseDate);

		/// <summary>
		/// Время проведения экспертизы
		/// </summary>
		public static readonly StepString siaExpertiseTime = new StepString(SCHET.aExpertiseTime);

		/// <summary>
		/// Сумма санкций МЭК, выявлены по результатам проведения контрольной экспертизы
		/// </summary>
		public static readonly StepString siaSANK_MEK_POVT = new StepString(SCHET.aSANK_MEK_POVT);

		/// <summary>
		/// Дата формирования платежного поручения
		/// </summary>
		public static readonly StepString siaPaymentDate = new StepString(SCHET.aPaymentDate);

		/// <summary>
		/// Отметка о готовности выгрузки данных в ИЭСЗЛ
		/// </summary>
		public static readonly StepString siaUnloadToIszl = new StepString(SCHET.aUnloadToIszl);

		/// <summary>
		/// Количество законченных мед.услуг
		/// </summary>
		public static readonly StepString siaSchetSluchAccomplishedCount = new StepString(SCHET.aSchetSluchAccomplishedCount);

		/// <summary>
		/// Максимальная дата окончания лечения
		/// </summary>
		public static readonly StepString siaSchetSluchMaxDateOut = new StepString(SCHET.aSchetSluchMaxDateOut);

		/// <summary>
		/// Минимальная дата окончания лечения
		/// </summary>
		public static readonly StepString siaSchetSluchMinDateOut = new StepString(SCHET.aSchetSluchMinDateOut);

		/// <summary>
		/// Дата включения в реестр
		/// </summary>
		public static readonly StepString siaDateInclusion = new StepString(SCHET.aDateInclusion);

		#endregion

		#region StepString аттрибутов. Не связанные с аттрибутами

		/// <summary>
		/// Отчетный месяц
		/// </summary>
		public static readonly StepString sichMONTH = new StepString(SCHET.chMONTH);

		/// <summary>
		/// Статус счета реестра
		/// </summary>
		public static readonly StepString sichStatus = new StepString(SCHET.chStatus);

		/// <summary>
		/// Тип счета
		/// </summary>
		public static readonly StepString sichSchetKind = new StepString(SCHET.chSchetKind);

		#endregion

		#region StepString pointer

		/// <summary>
		/// Сотрудник, сделавший запись
		/// </summary>
		public static readonly StepString sipWorker = new StepString(SCHET.pWorker);

		/// <summary>
		/// Основной счет
		/// </summary>
		public static readonly StepString sipSchetMain = new StepString(SCHET.pSchetMain);

		/// <summary>
		/// История загрузки счета
		/// </summary>
		public static readonly StepString sipSchetLoadHistory = new StepString(SCHET.pSchetLoadHistory);

		/// <summary>
		/// Отчетный период (месяц)
		/// </summary>
		public static readonly StepString sipSchetPeriod = new StepString(SCHET.pSchetPeriod);

		#endregion

		#region StepString link

		/// <summary>
		/// Связь с исходном файлом из которого загружены данные
		/// </summary>
		public static readonly StepString silSchetFile = new StepString(SCHET.lSchetFile);

		/// <summary>
		/// Акт МО
		/// </summary>
		public static readonly StepString silSchetAct = new StepString(SCHET.lSchetAct);

		/// <summary>
		/// Информация о закрытии счета
		/// </summary>
		public static readonly StepString silReestrCloseInfo = new StepString(SCHET.lReestrCloseInfo);

		/// <summary>
		/// Акт ТФОМС
		/// </summary>
		public static readonly StepString silOuterAct = new StepString(SCHET.lOuterAct);

		/// <summary>
		/// Суммы по счету в разрезе каждого подразделени отдельно
		/// </summary>
		public static readonly StepString silSchetSum = new StepString(SCHET.lSchetSum);

		/// <summary>
		/// Файл с подписанным актом выполненных работ
		/// </summary>
		public static readonly StepString silSchetActFile = new StepString(SCHET.lSchetActFile);



		#endregion

		#region StepString chield

		public static readonly StepString sicSchetZaps = new StepString(SCHET.cSchetZaps);

		public static readonly StepString sicCorrectSchets = new StepString(SCHET.cCorrectSchets);

		public static readonly StepString sicMedicalExpertiseSchets = new StepString(SCHET.cMedicalExpertiseSchets);

		public static readonly StepString sicPaymentOrders = new StepString(SCHET.cPaymentOrders);

		public static readonly StepString sicSchetDocuments = new StepString(SCHET.cSchetDocuments);

		public static readonly StepString sicSchetSluchs = new StepString(SCHET.cSchetSluchs);

		public static readonly StepString sicSchetUsls = new StepString(SCHET.cSchetUsls);

		public static readonly StepString sicSchetSanks = new StepString(SCHET.cSchetSanks);

		public static readonly StepString sicSchetSluchAccomplisheds = new StepString(SCHET.cSchetSluchAccomplisheds);


		#endregion

		#region StepString вычисляемых аттрибутов

		/// <summary>
		/// Разница
		/// </summary>
		public static readonly StepString siaSUMV_SANK_DIFF = new StepString(SCHET.aSUMV_SANK_DIFF);

		public static readonly StepString siaFineSum = new StepString(SCHET.aFineSum);

		public static readonly StepString siaRetentionSum = new StepString(SCHET.aRetentionSum);

		#endregion

		#region Структура категории _MONTH
		/// <summary>
		/// Отчетный месяц
		/// </summary>
		public static class _MONTH
		{
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
			public const int _4 = 4;
			public const int _5 = 5;
			public const int _6 = 6;
			public const int _7 = 7;
			public const int _8 = 8;
			public const int _9 = 9;
			public const int _10 = 10;
			public const int _11 = 11;
			public const int _12 = 12;
		}
		#endregion

		#region Структура категории _SchetKind
		/// <summary>
		/// Тип счета
		/// </summary>
		public static class _SchetKind
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
		}
		#endregion

		/// <summary>
		/// Тип счета по SchetKind: 0 - основной (к нему исправленные, 1)
		/// </summary>
		public enum TSchetKind { Parent = 0 }

		#region Структура категории _Status
		/// <summary>
		/// Статус счета реестра
		/// </summary>
		public static class _Status
		{
			public const int _0 = 0;
			/// <summary>
			/// Закрыт комиссией
			/// </summary>
			public const int _1 = 1;
		}
		#endregion
		#region Код SCHET, выводящийся перед инициализацией полей
		/// <summary>
		/// Cache fields for the in-memory child lists below. They stay null until
		/// CalculateAttribute first builds each list.
		/// </summary>
		private GEst.Common.Collections.ChildList icSchetSluchsList = null;
		private GEst.Common.Collections.ChildList icSchetSluchAccomplishedsList = null;
		private GEst.Common.Collections.ChildList icSchetUslsList = null;
		private GEst.Common.Collections.ChildList icSchetSanksList = null;
		#endregion

		/// <summary>
		/// Количество записей в реестре (случаев лечения)
		/// </summary>
		public GEst.Common.Fields.IntField SluchCount
		{
			get
			{
				return (GEst.Common.Fields.IntField)this.Fields[SCHET.aSluchCount];
			}
		}

		#region Код SCHET, выводящийся после инициализации полей 

		protected override void Initialize()
		{
			base.Initialize();
			// Every new register starts out not marked as ready for unload to ИЭСЗЛ.
			UnloadToIszl.Value = false;
		}

		/// <summary>
		/// Computes the derived attributes and the child lists that are built in memory from the
		/// register's records rather than loaded directly. Any name not handled here is passed on
		/// to the base class, so a new derived attribute needs its own case or it gets base
		/// behaviour.
		/// </summary>
		protected override void CalculateAttribute(IObjectField of, StepString step)
		{
			switch (of.Description.Name)
			{
				// Gathers every case from every record into one flat list. Records with no cases
				// add nothing, and an empty register gives an empty list.
				case SCHET.cSchetSluchs:
					// The first request fills the list and keeps it in the cache field. Later
					// requests copy the cached objects into the new field value instead of walking
					// the records again, so changes to the records after the first build are not
					// picked up.
					if (icSchetSluchsList == null)
					{
						// The field value itself becomes the cache, so the objects added below
						// stay reachable for later requests.
						icSchetSluchsList = (ChildList)of.Value;
						// The underlying list is filled directly and never goes through the
						// child-list API.
						var rl = icSchetSluchsList.GetRealList();
						foreach (SCHET_ZAP zap in SchetZaps)
						{
							
							foreach (SCHET_SLUCH sl in zap.SchetSluchs)
							{
								rl.Add(sl);
							}
						}
					}
					else
					{
						// Rebuilds from the cache. If this is the same list object as the cache,
						// every entry is appended a second time.
						var rl = ((ChildList)of.Value).GetRealList();
						foreach (BaseObject obj in icSchetSluchsList)
						{
							rl.Add(obj);
						}
					}
					break;
				
				// Only the first case of each record is looked at, so every record contributes at
				// most one accomplished case. Records with no cases, or whose first case has none,
				// are skipped.
				case SCHET.cSchetSluchAccomplisheds:
					if (icSchetSluchAccomplishedsList == null)
					{
						icSchetSluchAccomplishedsList = (ChildList)of.Value;
						var rl = icSchetSluchAccomplishedsList.GetRealList();
						foreach (SCHET_ZAP zap in SchetZaps)
						{
							if (zap.SchetSluchs.Count > 0)
							{
								var sl = (SCHET_SLUCH)zap.SchetSluchs[0];
								// The Contains check keeps an accomplished case out of the list
								// when several records point to the same one. Adding goes to the
								// real list, which is why the list is checked before each add.
								if (sl.SchetSluchAccomplished != null && !icSchetSluchAccomplishedsList.Contains(sl.SchetSluchAccomplished))
								{
									rl.Add(sl.SchetSluchAccomplished);
								}
							}
						}
					}
					else
					{
						var rl = ((ChildList)of.Value).GetRealList();
						foreach (BaseObject obj in icSchetSluchAccomplishedsList)
						{
							rl.Add(obj);
						}
					}
					break;
				
				// Flattens records, then cases, then services into one list. There is no duplicate
				// check, so a service shared by two cases appears twice.
				case SCHET.cSchetUsls:
					if (icSchetUslsList == null)
					{
						icSchetUslsList = (ChildList)of.Value;
						var rl = icSchetUslsList.GetRealList();
						foreach (SCHET_ZAP zap in SchetZaps)
						{
							foreach (SCHET_SLUCH sl in zap.SchetSluchs)
							{
								foreach (SCHET_USL us in sl.SchetUsls)
								{
									rl.Add(us);
								}
							}
						}
					}
					else
					{
						var rl = ((ChildList)of.Value).GetRealList();
						foreach (BaseObject obj in icSchetUslsList)
						{
							rl.Add(obj);
						}
					}
					break;
				
				// Sanctions come only from the accomplished case of each record's first case, and
				// from no other case in that record. Records whose first case has no accomplished
				// case are skipped with continue.
				case SCHET.cSchetSanks:
					if (icSchetSanksList == null)
					{
						icSchetSanksList = (ChildList)of.Value;
						var rl = icSchetSanksList.GetRealList();
						foreach (SCHET_ZAP zap in SchetZaps)
						{
							if (zap.SchetSluchs.Count > 0)
							{
								var sl = (SCHET_SLUCH)zap.SchetSluchs[0];
								var slo = sl.SchetSluchAccomplished;
								if (slo == null)
									continue;
								foreach (SCHET_SLUCH_SANK slu in slo.SchetSluchSanks)
								{
									rl.Add(slu);
								}
							}
						}
					}
					else
					{
						var rl = ((ChildList)of.Value).GetRealList();
						foreach (BaseObject obj in icSchetSanksList)
						{
							rl.Add(obj);
						}
					}
					break;
				
				// Net payable amount: the accepted sum minus repeat MEK, MEE and EKMP sanctions.
				// Every null part counts as zero. For example, 1000 - 100 - 50 - 25 = 825.
				case SCHET.aSUMV_SANK_DIFF:
					decimal sumv_sank_diff = 0;
					// With SUMMAV null the result starts at zero and can go negative. For example,
					// 0 - 30 = -30.
					if (!SUMMAV.IsNull)
						sumv_sank_diff = SUMMAV.Value;
					// SANK_MEK, the total sanctions, is not subtracted here. Only the three
					// partial amounts are.
					if (!SANK_MEK_POVT.IsNull)
						sumv_sank_diff -= SANK_MEK_POVT.Value;
					if (!SANK_MEE.IsNull)
						sumv_sank_diff -= SANK_MEE.Value;
					if (!SANK_EKMP.IsNull)
						sumv_sank_diff -= SANK_EKMP.Value;
					of.Value = sumv_sank_diff;
					break;
				
				// Fine total is the sum of FineSum over the acceptance act's items. It is 0 when
				// there is no act, when the act has no items, or when every item's value is null.
				case SCHET.aFineSum:
					decimal fineSum = 0;
					if (SchetAct != null)
						foreach (SCHET_ACT_ITEM ContractsPerLPU in SchetAct.SchetActItems)
						{
							if (!ContractsPerLPU.FineSum.IsNull)
								fineSum += ContractsPerLPU.FineSum.Value;
						}
					of.Value = fineSum;
					break;
				
				// Retention total works the same way as the fine total but uses RetentionSum. For
				// example, items 200, null and 50 give 250.
				case SCHET.aRetentionSum:
					decimal retentionSum = 0;
					if (SchetAct != null)
						foreach (SCHET_ACT_ITEM ContractsPerLPU in SchetAct.SchetActItems)
						{
							if (!ContractsPerLPU.RetentionSum.IsNull)
								retentionSum += ContractsPerLPU.RetentionSum.Value;
						}
					of.Value = retentionSum;
					break;
				
				default:
					base.CalculateAttribute(of, step);
					break;
			}
		}

		#endregion

		#region Код SCHET, выводящийся после DataObject
		/// <summary>
		/// Tells the framework which paths must be loaded before styling or command validation, so
		/// the members read in those contexts are filled in.
		/// </summary>
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			PathsCollection paths = base.GetRequiredAttributes(context);
			if (context is StyleContext)
			{
				// GetStyle reads Status, so it has to be loaded in the style context.
				paths.Add(SCHET.sichStatus);
			} else if (context is CommandValidationContext)
			{
				paths.Add(SCHET.sichStatus);
				paths.Add(new Path(SCHET.silReestrCloseInfo));
				paths.Add(new Path(SCHET.silSchetAct));
				paths.Add(new Path(SCHET.silOuterAct));
				paths.Add(new Path(SCHET.sichSchetKind));
				// This path goes two steps deep: from the load history to its integration queue.
				paths.Add(new Path(SCHET.sipSchetLoadHistory, LOAD_HISTORY.sipIntegrationQueue));
			}
			return paths;
		}

		/// <summary>
		/// Shows closed registers in grey. Returning null for every other status means no colour,
		/// and the base class is not asked.
		/// </summary>
		public override string GetStyle(string styleType, string context)
		{
			if ("COLOR_TYPE".Equals(styleType))
			{
				// 1 is _Status._1, which means closed by the commission.
				if (Status.Value == 1)
				{
					return "DARKGRAY";
				}
				else return null;
			}
			return base.GetStyle(styleType, context);
		}
		#endregion
	}
}
