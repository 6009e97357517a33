/*
 * Maps a persisted record with the data name IES.QUEUE_RESPONSE onto typed properties. Plain
 * values are read by field name from the entity's field collection. Linked records are converted
 * to entities when read and written back through the same field lookup. Instances come from the
 * parameterless constructor or from Load and LoadFromValue, which choose between a session-free
 * and a session-bound path. Validate requires a response type and, depending on its numeric value,
 * one matching companion field, reporting the error against a FieldName built in the static
 * constructor.
 */
#pragma warning disable 1591

namespace QueueResponseModels
{
	using System;
	using System.Data.SqlClient;
	using System.Runtime.CompilerServices;
	using Common.Data;
	using Data2;
	using Domain;
	using EntityModels;
	using FieldNames;
	using Integration.Queues;
	using Runtime2;
	using Types;

	/// <summary>
	/// Ответные файлы
	/// </summary>
	
	[Serializable()]
	public partial class QueueResponse : PersistentObjectBase
	{
		/// <summary>
		/// Binds a new instance to IES.QUEUE_RESPONSE; Load and LoadFromValue repeat the same
		/// literal, so changing the data name means changing all three.
		/// </summary>
		public QueueResponse() : base("IES.QUEUE_RESPONSE") {}
		protected QueueResponse(string DataName) : base(DataName) {}
		/// <summary>
		/// Used by CreateObject to build an instance tied to an object definition, a session and a
		/// primary key value.
		/// </summary>
		protected QueueResponse(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) {}
		/// <summary>
		/// Deserialization constructor; it forwards the serialized state to the base class
		/// unchanged.
		/// </summary>
		protected QueueResponse(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		
		/// <summary>
		/// Returns a QueueResponse rather than a plain entity, passing the definition, session and
		/// key value straight to the protected constructor.
		/// </summary>
		protected override EntityInstance CreateObject(ObjectDefinition f, Session s, object ap)
		{
			return new QueueResponse(f, s, ap);
		}
		
		/// <summary>
		/// Builds an empty instance under the same data name as this one, taken from EntityHelper;
		/// no field values are copied here.
		/// </summary>
		protected override EntityInstance CloneEntity()
		{
			return new QueueResponse(EntityHelper.GetDataName(this));
		}

		#region Model Adapter
		
		/// <summary>
		/// Идентификатор
		/// </summary>

		public IdValue QueueResponseId {get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "QueueResponseID"); }}

		/// <summary>
		/// Имя отчета
		/// </summary>

		public TextValue ReportName {get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ReportName"); }}

		/// <summary>
		/// Лексема
		/// </summary>

		public TextValue Lexem {get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Lexem"); }}

		/// <summary>
		/// Условие формирования
		/// </summary>

		public TextValue LexemEvaluate {get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "LexemEvaluate"); }}

		/// <summary>
		/// Тип ответного файла
		/// </summary>

		public CodeValue ResponseType {get { return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ResponseType"); }}

		
		/// <summary>
		/// Обработка по очереди
		/// </summary>

		public IntegrationQueue IntegrationQueue
		{
			// The stored field value is turned into an entity by ValueConverter.ToEntity and cast
			// to IntegrationQueue, and the setter writes the entity back into the same field; the
			// link properties below follow this pattern with their own types.
			get { return (IntegrationQueue)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "IntegrationQueue")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "IntegrationQueue"), value); }
		}
		
		/// <summary>
		/// Простой отчет
		/// </summary>

		public SimpleReportLink SimpleReport
		{
			get { return (SimpleReportLink)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SimpleReport")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SimpleReport"), value); }
		}
		
		/// <summary>
		/// Общий отчет
		/// </summary>

		public GenericReportMainLink GenericReportMain
		{
			get { return (GenericReportMainLink)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "GenericReportMain")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "GenericReportMain"), value); }
		}
		
		/// <summary>
		/// Файл
		/// </summary>

		public GenericReportFileLink GenericReportFile
		{
			get { return (GenericReportFileLink)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "GenericReportFile")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "GenericReportFile"), value); }
		}
		
		/// <summary>
		/// Xml отчет
		/// </summary>

		public XmlReportLink XmlReport
		{
			get { return (XmlReportLink)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "XmlReport")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "XmlReport"), value); }
		}
		
		/// <summary>
		/// Экспорт
		/// </summary>

		public ExportDataLink ExportData
		{
			get { return (ExportDataLink)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "ExportData")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ExportData"), value); }
		}
		
		/// <summary>
		/// Доп. команда интерфейса
		/// </summary>

		public ExtraUiCommandRecord ExtraUiCommand
		{
			get { return (ExtraUiCommandRecord)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "ExtraUiCommand")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ExtraUiCommand"), value); }
		}
		
		#endregion
		
		#region Entity
		
		/// <summary>
		/// Static constructor
		/// </summary>
		
		static QueueResponse ()
		{
			// These strings must match the ones the property getters pass to FieldAccessor,
			// including the capital ID in QueueResponseID; Validate uses the resulting FieldName
			// objects to attach each error to its field.
			QueueResponseIdField = new FieldName("QueueResponseID");
			ReportNameField = new FieldName("ReportName");
			LexemField = new FieldName("Lexem");
			LexemEvaluateField = new FieldName("LexemEvaluate");
			ResponseTypeField = new FieldName("ResponseType");
			IntegrationQueueField = new FieldName("IntegrationQueue");
			SimpleReportField = new FieldName("SimpleReport");
			GenericReportMainField = new FieldName("GenericReportMain");
			GenericReportFileField = new FieldName("GenericReportFile");
			XmlReportField = new FieldName("XmlReport");
			ExportDataField = new FieldName("ExportData");
			ExtraUiCommandField = new FieldName("ExtraUiCommand");
		}

		/// <summary>
		/// Gets instance of the 'QueueResponse'
		/// </summary>
		
		public static QueueResponse Load (bool f = true, Session s = null)
		{
			// With no session the entity is created through EntityFactory; with a session it is
			// created through EntityLoader in that session. The flag f is passed on unchanged in
			// both branches.
			return s == null ? (QueueResponse)EntityFactory.Create("IES.QUEUE_RESPONSE", f) : (QueueResponse)EntityLoader.Create(s, "IES.QUEUE_RESPONSE", f);  
		}

		/// <summary>
		/// Gets instance (in condition) of the 'QueueResponse'
		/// </summary>
		
		public static QueueResponse LoadFromValue (object f, Session s = null)
		{
			// Same split as Load: EntityCreator without a session, EntityFinder with one, with f
			// forwarded as given.
			return s == null ? (QueueResponse)EntityCreator.Load("IES.QUEUE_RESPONSE", f) : (QueueResponse)EntityFinder.Load(s, "IES.QUEUE_RESPONSE", f);
		}

		/// <summary>
		/// Validation
		/// </summary>
		
		protected override ValidationResult Validate(ValidationContext f)
		{
			// At most one error is ever added: either the missing type or the single rule matching
			// its code. The result is returned even when it holds no error.
			ValidationResult result = ValidationHelper.CreateResult(this, f);
			
			// An empty response type ends the checks, because every later rule depends on its
			// numeric value.
			if (ValueChecks.IsEmpty(ResponseTypeAccessor.GetResponseType(this)))
			{
				ValidationWriter.AddError(result, this, ResponseTypeField, "Тип ответного файла указывать обязательно");
			}
			else
			{
				// The type is converted to a number and compared with the codes 2 to 8, and since
				// it holds one value at most one branch can apply; any other code passes without
				// error. Type 2 needs a report name that is neither empty nor an empty string once
				// converted to text, and types 3 to 8 each need their own link set. Example: type
				// 5 with no GenericReportFile adds "Не указан отчет" on GenericReportFileField,
				// while type 5 with that link set adds nothing.
				if (NumberConverter.ToLong(ResponseTypeAccessor.GetResponseType(this)) == 2 && (ValueChecks.IsEmpty(ReportNameAccessor.GetReportName(this)) || TextComparer.AreEqual(StringFormatter.ToText(ReportNameAccessor.GetReportName(this)), string.Empty)))
				{
					ValidationWriter.AddError(result, this, ReportNameField, "Для отчета имя шаблона обязательно");
				}
				else if (NumberConverter.ToLong(ResponseTypeAccessor.GetResponseType(this)) == 3 && SimpleReportAccessor.GetSimpleReport(this) == null)
				{
					ValidationWriter.AddError(result, this, SimpleReportField, "Не указан отчет");
				}
				else if (NumberConverter.ToLong(ResponseTypeAccessor.GetResponseType(this)) == 4 && GenericReportMainAccessor.GetGenericReportMain(this) == null)
				{
					ValidationWriter.AddError(result, this, GenericReportMainField, "Не указан отчет");
				}
				else if (NumberConverter.ToLong(ResponseTypeAccessor.GetResponseType(this)) == 5 && GenericReportFileAccessor.GetGenericReportFile(this) == null)
				{
					ValidationWriter.AddError(result, this, GenericReportFileField, "Не указан отчет");
				}
				else if (NumberConverter.ToLong(ResponseTypeAccessor.GetResponseType(this)) == 6 && XmlReportAccessor.GetXmlReport(this) == null)
				{
					ValidationWriter.AddError(result, this, XmlReportField, "Не указан отчет");
				}
				else if (NumberConverter.ToLong(ResponseTypeAccessor.GetResponseType(this)) == 7 && ExportDataAccessor.GetExportData(this) == null)
				{
					ValidationWriter.AddError(result, this, ExportDataField, "Не указан отчет");
				}
				else if (NumberConverter.ToLong(ResponseTypeAccessor.GetResponseType(this)) == 8 && ExtraUiCommandAccessor.GetExtraUiCommand(this) == null)
				{
					ValidationWriter.AddError(result, this, ExtraUiCommandField, "Не указана доп. комманда");
				}
			}
			return result;
		}
		
		#endregion
	}
}
