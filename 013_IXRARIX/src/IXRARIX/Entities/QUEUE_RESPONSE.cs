/*
 * Declares the IES reply template of an integration queue. A ResponseType code picks how the reply
 * file is produced, and seven optional links name the report, export or command behind it. Names
 * are string constants, StepString values wrap them as path steps, and typed properties read
 * fields and links out of Fields. GetInstance creates or loads objects through the global factory
 * or a given Apartment, relying on KernelGetObject for the cast. InternalValidate adds a check
 * that ResponseType is set and that the one name or link its code needs is filled in.
 */
namespace IXRARIX.Entities
{
	using GEst;
	using GEst.Common;
	using GEst.Common.Fields;
	using GEst.Description;
	using GEst.Expression;
	using System;
	using RaldaVia.Entities;
	using System.Runtime.Serialization;

	[Serializable]
	public class QUEUE_RESPONSE : IESDataObject
	{
		/// <summary>
		/// Binds a new object to the IES.QUEUE_RESPONSE key held in _Entity.
		/// </summary>
		public QUEUE_RESPONSE() : base(_Entity) { }

		protected QUEUE_RESPONSE(string DataName) : base(DataName) { }

		protected QUEUE_RESPONSE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

		/// <summary>
		/// Deserialization constructor; the class keeps no instance state beyond the base, so
		/// restoring is left to it.
		/// </summary>
		protected QUEUE_RESPONSE(SerializationInfo info, StreamingContext context) : base(info, context) { }

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// The loader's description, apartment and key pass through unchanged.
			return new QUEUE_RESPONSE(od, apartment, pkValue);
		}

		/// <summary>
		/// The new object keeps the current instance's DataName.
		/// </summary>
		protected override BaseObject KernelGetObject() { return new QUEUE_RESPONSE(DataName); }
		#region Атрибуты

		/// <summary>
		/// Plain fields: an identifier, the template name that validation requires for ResponseType
		/// 2, and two lexem strings that nothing in this class reads.
		/// </summary>
		public const string aQueueResponseID = "QueueResponseID";                                                                                                                                 //'«|0|»
		public const string aReportName = "ReportName";                                                                                                                                           //'«|1|»
		public const string aLexem = "Lexem";                                                                                                                                                     //'«|2|»
		public const string aLexemEvaluate = "LexemEvaluate";                                                                                                                                     //'«|3|»

		/// <summary>
		/// The choice field whose code drives InternalValidate; its values come from _ResponseType.
		/// </summary>
		public const string chResponseType = "ResponseType";                                                                                                                                      //'«|4|»

		/// <summary>
		/// IntegrationQueue ties the template to its queue. Each of the other seven links is
		/// required by validation for exactly one ResponseType code, 3 to 9 in the order listed.
		/// </summary>
		public const string pIntegrationQueue = "IntegrationQueue";                                                                                                                               //'«|5|»
		public const string pSimpleReport = "SimpleReport";                                                                                                                                       //'«|6|»
		public const string pGenericReportMain = "GenericReportMain";                                                                                                                             //'«|7|»
		public const string pGenericReportFile = "GenericReportFile";                                                                                                                             //'«|8|»
		public const string pXmlReport = "XmlReport";                                                                                                                                             //'«|9|»
		public const string pExportData = "ExportData";                                                                                                                                           //'«|10|»
		public const string pExtraUiCommand = "ExtraUiCommand";                                                                                                                                   //'«|11|»
		public const string pReportUnload = "ReportUnload";                                                                                                                                       //'«|12|»

		/// <summary>
		/// Display text for the entity, kept apart from the _Entity key.
		/// </summary>
		public const string ObjectDescription = "Шаблон ответа в интеграционной очереди";																															//'«|13|»
		/// <summary>
		/// Entity key shared by the public constructor and both GetInstance overloads.
		/// </summary>
		public const string _Entity = "IES.QUEUE_RESPONSE";																																//'«|14|»

		#endregion
		#region Описание навигационных шагов

		/// <summary>
		/// These steps and the link steps below also serve as error keys in InternalValidate,
		/// marking which field an error belongs to.
		/// </summary>
		public static readonly StepString siaQueueResponseID = new StepString(aQueueResponseID);                                                                                                  //'«|15|»
		public static readonly StepString siaReportName = new StepString(aReportName);                                                                                                            //'«|16|»
		public static readonly StepString siaLexem = new StepString(aLexem);                                                                                                                      //'«|17|»
		public static readonly StepString siaLexemEvaluate = new StepString(aLexemEvaluate);                                                                                                      //'«|18|»

		public static readonly StepString sichResponseType = new StepString(chResponseType);                                                                                                      //'«|19|»

		/// <summary>
		/// Link steps; InternalValidate uses every one of them except sipIntegrationQueue as an
		/// error key.
		/// </summary>
		public static readonly StepString sipIntegrationQueue = new StepString(pIntegrationQueue);                                                                                                //'«|1a|»
		public static readonly StepString sipSimpleReport = new StepString(pSimpleReport);                                                                                                        //'«|1b|»
		public static readonly StepString sipGenericReportMain = new StepString(pGenericReportMain);                                                                                              //'«|1c|»
		public static readonly StepString sipGenericReportFile = new StepString(pGenericReportFile);                                                                                              //'«|1d|»
		public static readonly StepString sipXmlReport = new StepString(pXmlReport);                                                                                                              //'«|1e|»
		public static readonly StepString sipExportData = new StepString(pExportData);                                                                                                            //'«|1f|»
		public static readonly StepString sipExtraUiCommand = new StepString(pExtraUiCommand);                                                                                                    //'«|1g|»
		public static readonly StepString sipReportUnload = new StepString(pReportUnload);                                                                                                        //'«|1h|»

		#endregion
		#region Описание полей аттрибутов

		/// <summary>
		/// Each property indexes Fields by its constant and casts the entry; a stored field of
		/// another type throws InvalidCastException when the property is read.
		/// </summary>
		public GEst.Common.Fields.GuidField QueueResponseID { get { return (GuidField)Fields[aQueueResponseID]; } }                                                                               //'«|1i|»
		public GEst.Common.Fields.StringField ReportName { get { return (StringField)Fields[aReportName]; } }                                                                                    //'«|1j|»
		public GEst.Common.Fields.StringField Lexem { get { return (StringField)Fields[aLexem]; } }                                                                                               //'«|1k|»
		public GEst.Common.Fields.StringField LexemEvaluate { get { return (StringField)Fields[aLexemEvaluate]; } }                                                                               //'«|1l|»

		/// <summary>
		/// Holds an int code from _ResponseType; IsNull tells an unchosen type apart from code 0.
		/// </summary>
		public GEst.Common.Fields.ChoiceField ResponseType { get { return (ChoiceField)Fields[chResponseType]; } }                                                                                //'«|1m|»

		#endregion
		#region Описание полей навигации

		/// <summary>
		/// Link getters cast the field's Value, so an empty link reads as null, which is what
		/// InternalValidate tests for. Setters write into the same field.
		/// </summary>
		public INTEGRATION_QUEUE IntegrationQueue { get { return (INTEGRATION_QUEUE)Fields[pIntegrationQueue].Value; } set { Fields[pIntegrationQueue].Value = value; } } //'«|1n|»
		public RaldaVia.Entities.Report SimpleReport { get { return (Report)Fields[pSimpleReport].Value; } set { Fields[pSimpleReport].Value = value; } } //'«|1o|»
		public RaldaVia.Entities.GENERIC_REPORT_MAIN GenericReportMain { get { return (GENERIC_REPORT_MAIN)Fields[pGenericReportMain].Value; } set { Fields[pGenericReportMain].Value = value; } } //'«|1p|»
		public RaldaVia.Entities.GENERIC_REPORT_FILE GenericReportFile { get { return (GENERIC_REPORT_FILE)Fields[pGenericReportFile].Value; } set { Fields[pGenericReportFile].Value = value; } } //'«|1q|»
		public RaldaVia.Entities.XML_REPORT XmlReport { get { return (XML_REPORT)Fields[pXmlReport].Value; } set { Fields[pXmlReport].Value = value; } }             //'«|1r|»
		public RaldaVia.Entities.EXPORT_DATA ExportData { get { return (EXPORT_DATA)Fields[pExportData].Value; } set { Fields[pExportData].Value = value; } }       //'«|1s|»
		public RaldaVia.Entities.EXTRA_UI_COMMAND ExtraUiCommand { get { return (EXTRA_UI_COMMAND)Fields[pExtraUiCommand].Value; } set { Fields[pExtraUiCommand].Value = value; } } //'«|1t|»
		public REPORT_UNLOAD ReportUnload { get { return (REPORT_UNLOAD)Fields[pReportUnload].Value; } set { Fields[pReportUnload].Value = value; } }             //'«|1u|»

        #endregion

        #region Константы выбора по полю ResponseType

		/// <summary>
		/// Codes stored in ResponseType. Codes 0 and 1 need no further field, 2 needs ReportName,
		/// and each of 3 to 9 needs the one link that InternalValidate names for it.
		/// </summary>
		public static class _ResponseType
		{
			public const int _0 = 0;            // Файл из имени лексемы
			public const int _1 = 1;            // Копирование исходного файла
			public const int _2 = 2;            // Отчет по шаблону FastReport
			public const int _3 = 3;            // Отчет прямой [Blank Flk].[report1.frx]
			public const int _4 = 4;            // Отчет общий из отчета к очереди  i_GenericReportMain
			public const int _5 = 5;            // Отчет общий из отчета к очереди  i_GenericReportFile(zip,csv),
			public const int _6 = 6;            // Отчет в виде xml файла Ифнс
			public const int _7 = 7;            // Формат данных все в одном csv zip-файле
			public const int _8 = 8;            // Доп. команда от UI на сервере
			public const int _9 = 9;            // Отчет выгрузка Отчет в хранилище i_Report_Unload
		}
		#endregion

		/// <summary>
		/// With no apartment the global factory is used; otherwise the apartment's is used. A call
		/// with no arguments binds here and asks for a new object.
		/// </summary>
		public static QUEUE_RESPONSE GetInstance(bool isNew = true, Apartment apartment = null)															//'«|11|»
		{																																							//'«|12|»
			if (apartment == null)																																	//'«|13|»
				return (QUEUE_RESPONSE)BaseObject.GetInstance(_Entity, isNew);																							//'«|14|»
			else																																					//'«|15|»
				return (QUEUE_RESPONSE)apartment.GetInstance(_Entity, isNew);																							//'«|16|»
		}																																							//'«|17|»

		/// <summary>
		/// Loads by primary key with the same factory choice; an argument whose static type is bool
		/// binds to the overload above instead.
		/// </summary>
		public static QUEUE_RESPONSE GetInstance(object primaryKey, Apartment apartment = null)																//'«|18|»
		{																																							//'«|19|»
			if (apartment == null)																																	//'«|20|»
				return (QUEUE_RESPONSE)BaseObject.GetInstance(_Entity, primaryKey);																					//'«|21|»
			else																																					//'«|22|»
				return (QUEUE_RESPONSE)apartment.GetInstance(_Entity, primaryKey);																					//'«|23|»
		}																																							//'«|24|»

		/// <summary>
		/// Adds reply-template checks to the base validation. The checks form one else-if chain, so
		/// at most one error is added per call: either an unset ResponseType, or else the single
		/// field its code requires. Codes 0 and 1, and any value outside 0 to 9, add nothing.
		/// </summary>
		protected override ValidateErrorsCollection InternalValidate(ValidationContext context)																	//'«|11|»
		{                                                                                                                                                                                         //'«|12|»
			// The base errors come first, and the checks below add to the same collection, each
			// keyed by this object and a field step.
			ValidateErrorsCollection errors = base.InternalValidate(context);                                                                                                                     //'«|8|»

            // An unset type is reported on the ResponseType field itself and skips every later
            // check, since those compare its value.
            if (ResponseType.IsNull)
            {
                errors[this, sichResponseType] = "Тип ответного файла указывать обязательно";
            }
            else
            if (ResponseType.Value == _ResponseType._2 && (ReportName.IsNull || ReportName.Value == string.Empty))		//'«|8|»
			{                                                                                                                                                                                     //'«|9|»
				// Code 2 treats a null and an empty ReportName alike. For example, ResponseType 2
				// with ReportName "" gets this error keyed on siaReportName.
				errors[this, siaReportName] = "Для отчета имя шаблона обязательно";																					//'«|8|»
            }
            else
            if (ResponseType.Value == _ResponseType._3 && SimpleReport == null)											//'«|8|»
			{                                                                                                                                                                                     //'«|9|»
				// For example, ResponseType 3 with no SimpleReport gets the error here. A
				// SimpleReport set while the type holds another code is neither required nor
				// rejected.
				errors[this, sipSimpleReport] = "Не указан отчет";																									//'«|8|»
            }
            else
            if (ResponseType.Value == _ResponseType._4 && GenericReportMain == null)									//'«|8|»
			{                                                                                                                                                                                     //'«|9|»
				// Codes 4 to 7 follow the same pattern with the same message, so only the key, the
				// link's step, tells those errors apart.
				errors[this, sipGenericReportMain] = "Не указан отчет";																								//'«|8|»
            }
            else
            if (ResponseType.Value == _ResponseType._5 && GenericReportFile == null)									//'«|8|»
			{                                                                                                                                                                                     //'«|9|»
				errors[this, sipGenericReportFile] = "Не указан отчет";																								//'«|8|»
            }
            else
            if (ResponseType.Value == _ResponseType._6 && XmlReport == null)											//'«|8|»
			{                                                                                                                                                                                     //'«|9|»
				errors[this, sipXmlReport] = "Не указан отчет";																										//'«|8|»
            }
            else
            if (ResponseType.Value == _ResponseType._7 && ExportData == null)											//'«|8|»
			{                                                                                                                                                                                     //'«|9|»
				errors[this, sipExportData] = "Не указан отчет";																									//'«|8|»
            }
            else
            if (ResponseType.Value == _ResponseType._8 && ExtraUiCommand == null)										//'«|8|»
			{																																					//'«|8|»
				// Code 8 checks the extra command link and uses its own message.
				errors[this, sipExtraUiCommand] = "Не указана доп. комманда";																						//'«|8|»
            }
            else
            if (ResponseType.Value == _ResponseType._9 && ReportUnload == null)											//'«|8|»
			{																																					//'«|8|»
				// Code 9 is the last branch; a code above 9 falls through every branch and adds no
				// error here.
				errors[this, sipReportUnload] = "Обязательное поле";																								//'«|8|»
            }

            // Returns the combined collection; nothing is added by this method when ResponseType
            // is set and the field its code requires is filled in.
            return errors;                                                                                                                                                                        //'«|16|»
		}                                                                                                                                                                                         //'«|17|»
	}
}
