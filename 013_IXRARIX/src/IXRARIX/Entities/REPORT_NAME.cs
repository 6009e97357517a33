using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Configurable report file name: the report template's name and the lexem (XML form) that
	/// builds the file name from the reported object; the server's ReportNameHolder caches them.
	/// </summary>
	[Serializable]
	public class REPORT_NAME : IESDataObject
	{
		public const string aReportNameID = "ReportNameID";
		public const string aReportName = "ReportName";
		public const string aLexem = "Lexem";
		public const string ObjectDescription = "Настраиваемое имя отчета";
		public const string _Entity = "IES.REPORT_NAME";
		public const string EntityName = _Entity;

		public REPORT_NAME() : base(_Entity) { }
		protected REPORT_NAME(string DataName) : base(DataName) { }
		protected REPORT_NAME(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected REPORT_NAME(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new REPORT_NAME(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new REPORT_NAME(DataName); }

		public GuidField ReportNameID { get { return (GuidField)Fields[aReportNameID]; } }
		/// <summary>Name of the report template (with or without its extension).</summary>
		public StringField ReportName { get { return (StringField)Fields[aReportName]; } }
		/// <summary>The file name's expression in its XML form.</summary>
		public StringField Lexem { get { return (StringField)Fields[aLexem]; } }

		public static readonly StepString siaReportName = new StepString(aReportName);
		public static readonly StepString siaLexem = new StepString(aLexem);

		public static REPORT_NAME GetInstance(bool isNew = true, Apartment apartment = null)
		{
			return (REPORT_NAME)(apartment == null ? BaseObject.GetInstance(_Entity, isNew) : apartment.GetInstance(_Entity, isNew));
		}
	}
}
