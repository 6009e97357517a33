// Stand-ins for the framework's report entities, what 008's report utilities (ReportUtils) read: a data export
// table's columns (EXPORT_COLUMN), the generator groups' type names for a typed step, and a generator report read
// from a report file's XML. The report engine is not rebuilt: a well-formed file gives a report of no templates.
using System;
using System.Runtime.Serialization;
using System.Xml;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace RaldaVia.Entities
{
	[Serializable]
	public partial class EXPORT_COLUMN : RaldaViaDataObject
	{
		public const string ObjectDescription = "Колонка таблицы выгрузки данных";
		public const string _Entity = "RaldaVia.EXPORT_COLUMN";

		public EXPORT_COLUMN() : base(_Entity) { }
		protected EXPORT_COLUMN(string DataName) : base(DataName) { }
		protected EXPORT_COLUMN(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected EXPORT_COLUMN(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new EXPORT_COLUMN(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new EXPORT_COLUMN(DataName); }

		public const string aAttributePath = "AttributePath";
		public static readonly StepString siaAttributePath = new StepString(aAttributePath);
		public StringField AttributePath { get { return (StringField)Fields[aAttributePath]; } }
	}

	public partial class GENERIC_REPORT_GROUPBY
	{
		public const string typeName = _Entity;
	}

	public partial class STATIC_GROUPS
	{
		public const string typeName = _Entity;
	}

	public partial class GENERIC_REPORT_MAIN
	{
		/// <summary>
		/// Reads a generator report from its file's XML; false with the parser's message in path when the XML is not
		/// well-formed.
		/// </summary>
		public static bool TryReadGenericReport(string xml, out GENERIC_REPORT_MAIN report, out string path, out XmlDocument source)
		{
			report = null;
			path = null;
			source = new XmlDocument();
			try
			{
				source.LoadXml(xml);
			}
			catch (XmlException e)
			{
				path = e.Message;
				return false;
			}
			report = new GENERIC_REPORT_MAIN();
			return true;
		}
	}
}
