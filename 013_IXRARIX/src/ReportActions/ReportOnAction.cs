/*
 * Represents one "IXRARIX.REPORT_ON_ACTION" record that points at a report through one of several
 * link fields, selected by the ReportType code. Scalar fields are exposed read-only as raw field
 * objects. Each link has a getter that converts the stored value and a setter that writes it.
 * Validate checks that the link matching ReportType is filled. AddMappedColumns appends exactly
 * the fields Validate reads when the context is a validation one.
 */
using System;
using Runtime2;

namespace ReportActions
{
	[Serializable]
	public partial class ReportOnAction : Common.Data.PersistentObjectBase
	{
		/// <summary>
		/// The definition name here has to match the one used in Create and OpenByKey.
		/// </summary>
		public ReportOnAction() : 
				base("IXRARIX.REPORT_ON_ACTION")
		{
		}
		
		protected ReportOnAction(string DataName) : 
				base(DataName)
		{
		}
		
		protected ReportOnAction(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
				base(od, apartment, pkValue)
		{
		}
		
		protected ReportOnAction(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
				base(info, context)
		{
		}
		
		protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition definition, Domain.Session session, object pkValue)
		{
			// The framework calls this back. Passing the definition, session and key through keeps
			// the instances it builds typed as ReportOnAction.
			return new ReportOnAction(definition, session, pkValue);
		}
		
		protected override EntityModels.EntityInstance CloneEntity()
		{
			// Only the data name taken from this instance is passed on, and the copy is built
			// through the protected string constructor.
			return new ReportOnAction(EntityHelper.GetDataName(this));
		}

		public Types.IdValue GetReportOnActionId()
		{
			// Scalar getters cast the raw field object and have no matching setter here. Their
			// string names must equal those given to the FieldName fields in the static
			// constructor.
			return (Types.IdValue)(object)(FieldAccessor.GetField(EntityAccess.GetFields(this), "ReportOnActionID"));
		}
		
		public TextValues.TextValue GetCaption()
		{
			return (TextValues.TextValue)(object)(FieldAccessor.GetField(EntityAccess.GetFields(this), "Caption"));
		}
		
		public TextValues.TextValue GetName()
		{
			return (TextValues.TextValue)(object)(FieldAccessor.GetField(EntityAccess.GetFields(this), "Name"));
		}
		
		public TextValues.TextValue GetConfigReportName()
		{
			return (TextValues.TextValue)(object)(FieldAccessor.GetField(EntityAccess.GetFields(this), "ConfigReportName"));
		}
		
		public FlagValues.FlagValue GetIsInArchive()
		{
			return (FlagValues.FlagValue)(object)(FieldAccessor.GetField(EntityAccess.GetFields(this), "IsInArchive"));
		}
		
		public CodeValues.CodeValue GetModAction()
		{
			return (CodeValues.CodeValue)(object)(FieldAccessor.GetField(EntityAccess.GetFields(this), "ModAction"));
		}
		
		public CodeValues.CodeValue GetReportType()
		{
			return (CodeValues.CodeValue)(object)(FieldAccessor.GetField(EntityAccess.GetFields(this), "ReportType"));
		}
		
		public SimpleReports.SimpleReportLink GetSimpleReport()
		{
			// Link fields are unwrapped with ValueConverter.GetValue before the cast, unlike the
			// scalar getters above. Each link also has a setter that writes through ValueWriter.
			return (SimpleReports.SimpleReportLink)(ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SimpleReport")));
		}
		
		public void SetSimpleReport(SimpleReports.SimpleReportLink value)
		{
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SimpleReport"), value);
		}
		
		public GenericReports.GenericReportMainLink GetGenericReportMain()
		{
			return (GenericReports.GenericReportMainLink)(ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "GenericReportMain")));
		}
		
		public void SetGenericReportMain(GenericReports.GenericReportMainLink value)
		{
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "GenericReportMain"), value);
		}
		
		public GenericReportFiles.GenericReportFileLink GetGenericReportFile()
		{
			return (GenericReportFiles.GenericReportFileLink)(ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "GenericReportFile")));
		}
		
		public void SetGenericReportFile(GenericReportFiles.GenericReportFileLink value)
		{
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "GenericReportFile"), value);
		}
		
		public XmlReports.XmlReportLink GetXmlReport()
		{
			return (XmlReports.XmlReportLink)(ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "XmlReport")));
		}
		
		public void SetXmlReport(XmlReports.XmlReportLink value)
		{
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "XmlReport"), value);
		}
		
		public DataExport.ExportDataLink GetExportData()
		{
			return (DataExport.ExportDataLink)(ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ExportData")));
		}
		
		public void SetExportData(DataExport.ExportDataLink value)
		{
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ExportData"), value);
		}

		public static ReportOnAction Create(bool initialize = true, Domain.Session session = null)
		{
			// A null session sends the request to EntityFactory; otherwise EntityLoader gets the
			// session. The initialize flag passes through unchanged.
			if (session == null)
			{
				return (ReportOnAction)(object)(EntityFactory.Create("IXRARIX.REPORT_ON_ACTION", initialize));
			}
			
			return (ReportOnAction)(object)(EntityLoader.Create(session, "IXRARIX.REPORT_ON_ACTION", initialize));
		}
		
		public static ReportOnAction OpenByKey(object key, Domain.Session session = null)
		{
			// Same split as Create: EntityCreator is used without a session and EntityFinder with
			// one, both for the same definition name.
			if (session == null)
			{
				return (ReportOnAction)(object)(EntityCreator.OpenByKey("IXRARIX.REPORT_ON_ACTION", key));
			}
			
			return (ReportOnAction)(object)(EntityFinder.OpenByKey(session, "IXRARIX.REPORT_ON_ACTION", key));
		}
		
		protected override ValidationResults.ValidationResult Validate(Validation.ValidationContext context)
		{
			// Base validation runs first, and the checks below only add errors to its result.
			ValidationResults.ValidationResult result = EntityValidator.ValidateBase(this, context);
			// ReportType is re-read and converted to int for each check, and for a given value
			// just one branch matches, so at most one extra error is added. Type 0 requires
			// ConfigReportName to be non-empty rather than requiring a link. Example: ReportType 2
			// with GenericReportMain null adds one error. ReportType 2 with GenericReportMain set
			// and SimpleReport null adds none, since only the matching link is checked. Codes
			// outside 0 to 5 get no check here.
			if (CodeConverter.ToInt32(ReportTypeReader.Read(this)) == 0 && TextHelper.IsEmpty(ConfigReportNameReader.Read(this)))
				ValidationErrors.Add(result, this, ReportTypeField, "Не заполнена ссылка на отчет");
			if (CodeConverter.ToInt32(ReportTypeReader.Read(this)) == 1 && SimpleReportReader.Read(this) == null)
				ValidationErrors.Add(result, this, ReportTypeField, "Не заполнена ссылка на отчет");
			if (CodeConverter.ToInt32(ReportTypeReader.Read(this)) == 2 && GenericReportMainReader.Read(this) == null)
				ValidationErrors.Add(result, this, ReportTypeField, "Не заполнена ссылка на отчет");
			if (CodeConverter.ToInt32(ReportTypeReader.Read(this)) == 3 && GenericReportFileReader.Read(this) == null)
				ValidationErrors.Add(result, this, ReportTypeField, "Не заполнена ссылка на отчет");
			if (CodeConverter.ToInt32(ReportTypeReader.Read(this)) == 4 && XmlReportReader.Read(this) == null)
				ValidationErrors.Add(result, this, ReportTypeField, "Не заполнена ссылка на отчет");
			if (CodeConverter.ToInt32(ReportTypeReader.Read(this)) == 5 && ExportDataReader.Read(this) == null)
				ValidationErrors.Add(result, this, ReportTypeField, "Не заполнена ссылка на отчет");
			return result;
		}
		
		public override MappingResults.ValidationResult AddMappedColumns(ValidationContexts.ValidationContext context)
		{
			// The base result is built first. Extra members are added only when the context is a
			// Validation.ValidationContext, so other context kinds get the base result unchanged.
			MappingResults.ValidationResult result = QueryBuilder.Build(this, context);
			if (context is Validation.ValidationContext)
			{
				// These seven are exactly the fields Validate reads, so the two lists change
				// together.
				MemberAppender.Append(result, ReportTypeField);
				MemberAppender.Append(result, ExportDataField);
				MemberAppender.Append(result, GenericReportFileField);
				MemberAppender.Append(result, GenericReportMainField);
				MemberAppender.Append(result, SimpleReportField);
				MemberAppender.Append(result, XmlReportField);
				MemberAppender.Append(result, ConfigReportNameField);
			}
			return result;
		}
		
		static ReportOnAction()
		{
			// Each string matches a name used by the getters and setters above. Validate and
			// AddMappedColumns refer to fields through these statics.
			ReportOnActionIdField = new FieldNames.FieldName("ReportOnActionID");
			CaptionField = new FieldNames.FieldName("Caption");
			NameField = new FieldNames.FieldName("Name");
			ConfigReportNameField = new FieldNames.FieldName("ConfigReportName");
			IsInArchiveField = new FieldNames.FieldName("IsInArchive");
			ModActionField = new FieldNames.FieldName("ModAction");
			ReportTypeField = new FieldNames.FieldName("ReportType");
			SimpleReportField = new FieldNames.FieldName("SimpleReport");
			GenericReportMainField = new FieldNames.FieldName("GenericReportMain");
			GenericReportFileField = new FieldNames.FieldName("GenericReportFile");
			XmlReportField = new FieldNames.FieldName("XmlReport");
			ExportDataField = new FieldNames.FieldName("ExportData");
		}
	}
}
