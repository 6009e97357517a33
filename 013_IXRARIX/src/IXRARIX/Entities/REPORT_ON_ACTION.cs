using System;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	///	<b>Отчёты по действию</b>
	/// Отчёты, которые строятся по счёту при действии ModAction (ReportOnActionProcess): 0 - исходящий счёт МТР,
	/// 1 - акт к счёту, 2 - акт по счёту без архива; ReportType выбирает вид отчёта (ReportOnActionTypes).
	/// </summary>
	[Serializable]
	public class REPORT_ON_ACTION: IESDataObject
	{
        #region Названия Атрибутов
        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public const string aReportOnActionID = "ReportOnActionID";
        /// <summary>
        /// Действие
        /// </summary>
        public const string chModAction = "ModAction";
        /// <summary>
        /// Заголовок
        /// </summary>
        public const string aCaption = "Caption";
        /// <summary>
        /// Имя файла отчёта (лексема)
        /// </summary>
        public const string aName = "Name";
        /// <summary>
        /// Помещать в архив
        /// </summary>
        public const string aIsInArchive = "IsInArchive";
        /// <summary>
        /// Вид отчёта
        /// </summary>
        public const string chReportType = "ReportType";
        /// <summary>
        /// Имя отчёта конфигурации
        /// </summary>
        public const string aConfigReportName = "ConfigReportName";
        /// <summary>
        /// Простой отчёт
        /// </summary>
        public const string pSimpleReport = "SimpleReport";
        /// <summary>
        /// Генерируемый отчёт
        /// </summary>
        public const string pGenericReportMain = "GenericReportMain";
        /// <summary>
        /// Файловый отчёт
        /// </summary>
        public const string pGenericReportFile = "GenericReportFile";
        /// <summary>
        /// XML-отчёт
        /// </summary>
        public const string pXmlReport = "XmlReport";
        /// <summary>
        /// Экспорт данных
        /// </summary>
        public const string pExportData = "ExportData";
        #endregion
        /// <summary>
        ///	Описание объекта
        /// </summary>
        public new const string ObjectDescription = @"Отчёты по действию";
        /// <summary>
        /// Имя объекта в БД
        /// </summary>
        public new const string _Entity = @"IES.REPORT_ON_ACTION";

		#region Констркторы
        /// <summary>
        /// Конструктор для сериализации
        /// </summary>
        public REPORT_ON_ACTION(): base(_Entity)
        {
        }
        
        /// <summary>
        /// Конструктор для наследников класса
        /// </summary>
        protected REPORT_ON_ACTION(string DataName): base(DataName)
        {
        }

        /// <summary>
        /// Конструктор вызывается при загрузке объекта из БД
        /// </summary>
        protected REPORT_ON_ACTION(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue): base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор для дсериализации
        /// </summary>
        protected REPORT_ON_ACTION(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        #endregion

        #region служебные методы
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) 
		{
			return new REPORT_ON_ACTION(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject() 
		{
			return new REPORT_ON_ACTION(this.DataName);
		}

		#endregion
		#region Свойства доступа к полям
        public GuidField ReportOnActionID => (GuidField)Fields[aReportOnActionID];
        public ChoiceField ModAction => (ChoiceField)Fields[chModAction];
        public StringField Caption => (StringField)Fields[aCaption];
        public StringField Name => (StringField)Fields[aName];
        public BoolField IsInArchive => (BoolField)Fields[aIsInArchive];
        public ChoiceField ReportType => (ChoiceField)Fields[chReportType];
        public StringField ConfigReportName => (StringField)Fields[aConfigReportName];
        public RaldaVia.Entities.Report SimpleReport
        { 
            get
            { 
                return (RaldaVia.Entities.Report)Fields[pSimpleReport].Value;
            }
            set
            { 
                Fields[pSimpleReport].Value = value;
            }
        }
        public RaldaVia.Entities.GENERIC_REPORT_MAIN GenericReportMain
        { 
            get
            { 
                return (RaldaVia.Entities.GENERIC_REPORT_MAIN)Fields[pGenericReportMain].Value;
            }
            set
            { 
                Fields[pGenericReportMain].Value = value;
            }
        }
        public RaldaVia.Entities.GENERIC_REPORT_FILE GenericReportFile
        { 
            get
            { 
                return (RaldaVia.Entities.GENERIC_REPORT_FILE)Fields[pGenericReportFile].Value;
            }
            set
            { 
                Fields[pGenericReportFile].Value = value;
            }
        }
        public RaldaVia.Entities.XML_REPORT XmlReport
        { 
            get
            { 
                return (RaldaVia.Entities.XML_REPORT)Fields[pXmlReport].Value;
            }
            set
            { 
                Fields[pXmlReport].Value = value;
            }
        }
        public RaldaVia.Entities.EXPORT_DATA ExportData
        { 
            get
            { 
                return (RaldaVia.Entities.EXPORT_DATA)Fields[pExportData].Value;
            }
            set
            { 
                Fields[pExportData].Value = value;
            }
        }
        public static readonly StepString siaReportOnActionID = new StepString(aReportOnActionID);
        public static readonly StepString sichModAction = new StepString(chModAction);
        public static readonly StepString siaCaption = new StepString(aCaption);
        public static readonly StepString siaName = new StepString(aName);
        public static readonly StepString siaIsInArchive = new StepString(aIsInArchive);
        public static readonly StepString sichReportType = new StepString(chReportType);
        public static readonly StepString siaConfigReportName = new StepString(aConfigReportName);
        public static readonly StepString sipSimpleReport = new StepString(pSimpleReport);
        public static readonly StepString sipGenericReportMain = new StepString(pGenericReportMain);
        public static readonly StepString sipGenericReportFile = new StepString(pGenericReportFile);
        public static readonly StepString sipXmlReport = new StepString(pXmlReport);
        public static readonly StepString sipExportData = new StepString(pExportData);
        #endregion

        /// <summary>
        /// Тип отчёта (ReportType) указывает, какая ссылка должна быть заполнена: 0 - ConfigReportName,
        /// 1 - SimpleReport, 2 - GenericReportMain, 3 - GenericReportFile, 4 - XmlReport, 5 - ExportData.
        /// </summary>
        protected override GEst.Common.ValidateErrorsCollection InternalValidate(ValidationContext context)
        {
            GEst.Common.ValidateErrorsCollection validateErrors = base.InternalValidate(context);

            bool linked;
            switch (ReportType.Value)
            {
                case ReportOnActionTypes.List: linked = !string.IsNullOrEmpty(ConfigReportName.Value); break;
                case ReportOnActionTypes.Simple: linked = SimpleReport != null; break;
                case ReportOnActionTypes.Generic: linked = GenericReportMain != null; break;
                case ReportOnActionTypes.File: linked = GenericReportFile != null; break;
                case ReportOnActionTypes.XML: linked = XmlReport != null; break;
                case ReportOnActionTypes.ExportData: linked = ExportData != null; break;
                default: linked = true; break;
            }
            if (!linked)
            {
                validateErrors[this, sichReportType] = "Не заполнена ссылка на отчет";
            }

            return validateErrors;
        }


        public static REPORT_ON_ACTION GetInstance(bool isNew = true, Apartment apartment = null)
		{
            return apartment == null
                    ? (REPORT_ON_ACTION) BaseObject.GetInstance(_Entity, isNew)
                    : (REPORT_ON_ACTION) apartment.GetInstance(_Entity, isNew);
        }

		public static REPORT_ON_ACTION GetInstance(object primaryKey, Apartment apartment = null)
		{
			return apartment == null
                    ? (REPORT_ON_ACTION) BaseObject.GetInstance(_Entity, primaryKey)
                    : (REPORT_ON_ACTION) apartment.GetInstance(_Entity, primaryKey);
		}
    }

	/// <summary>
	/// Значения REPORT_ON_ACTION.ReportType: вид отчёта и ссылка, по которой он строится.
	/// </summary>
	public static class ReportOnActionTypes
	{
		public const int List = 0;
		public const int Simple = 1;
		public const int Generic = 2;
		public const int File = 3;
		public const int XML = 4;
		public const int ExportData = 5;
	}
}
