// Plain stand-in for the framework's generic-report engine that the central-server report run (IES VCRS
// module) calls; the report renderer itself is not rebuilt. ReportBuilder writes a report main's description
// (name, items' link names and conditions) as XML, GenericReport reads it back; VCRSReport is a report record
// of named values, kept here by key as configured on the central server; SDHelper takes a condition's user
// query operands and answers the parameters to send (no certificate signers: the signing service is not had).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using GEst.Expression;
using RaldaVia.Entities;
using RaldaVia.Expressions;

namespace RaldaVia.SDProcessing
{
	public partial class ReportBuilder
	{
		public string BuildGenericReport(GENERIC_REPORT_MAIN grm)
		{
			var report = new GenericReport { Name = grm.Name.IsNull ? null : Convert.ToString(grm.Name.Value) };
			foreach (GENERIC_REPORT_MAIN_ITEM item in grm.GenericReportMainItems)
				report.Items.Add(new KeyValuePair<string, string>(item.LinkName.IsNull ? null : item.LinkName.Value, item.Condition.IsNull ? null : item.Condition.Value));
			var text = new System.IO.StringWriter();
			using (var writer = XmlWriter.Create(text))
				report.WriteXml(writer);
			return text.ToString();
		}
	}

	public partial class GenericReport
	{
		public string Name { get; set; }
		/// <summary>The items: link name and condition.</summary>
		public List<KeyValuePair<string, string>> Items { get; } = new List<KeyValuePair<string, string>>();

		public void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("GenericReport");
			if (Name != null)
				writer.WriteAttributeString("Name", Name);
			foreach (var item in Items)
			{
				writer.WriteStartElement("Item");
				if (item.Key != null)
					writer.WriteAttributeString("LinkName", item.Key);
				if (item.Value != null)
					writer.WriteString(item.Value);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		public void ReadXml(XmlReader reader)
		{
			reader.MoveToContent();
			Name = reader.GetAttribute("Name");
			Items.Clear();
			if (reader.IsEmptyElement)
				return;
			reader.ReadStartElement("GenericReport");
			while (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "Item")
			{
				string link = reader.GetAttribute("LinkName");
				Items.Add(new KeyValuePair<string, string>(link, reader.IsEmptyElement ? null : reader.ReadElementContentAsString()));
				if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "Item" && reader.IsEmptyElement)
					reader.Read();
			}
		}
	}

	public partial class VCRSReport
	{
		/// <summary>The records configured on the central server, by key.</summary>
		public static readonly Dictionary<string, VCRSReport> Configured = new Dictionary<string, VCRSReport>();

		private readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public string Type { get; private set; }

		public static VCRSReport CreateVCRSReport(string type)
		{
			return new VCRSReport { Type = type };
		}

		public void SetPropertyValue(string name, object value)
		{
			values[name] = value;
		}

		public object GetPropertyValue(string name)
		{
			object value;
			return values.TryGetValue(name, out value) ? value : null;
		}

		public string GetPropertyValueAsString(string name)
		{
			return Convert.ToString(GetPropertyValue(name));
		}

		/// <summary>The report main record the central server keeps for the report.</summary>
		public static VCRSReport CreateVCRSReportMain(VCRSReport report)
		{
			VCRSReport main = CreateVCRSReport("GENERIC_REPORT_MAIN");
			main.SetPropertyValue("ObjectID", report.GetPropertyValue("ObjectID"));
			main.SetPropertyValue("Data", report.GetPropertyValue("Report"));
			main.SetPropertyValue("Report", report);
			return main;
		}

		public static VCRSReport GetConfiguredReport(string key)
		{
			VCRSReport report;
			if (key == null || !Configured.TryGetValue(key, out report))
				throw new KeyNotFoundException("Отчет " + key + " не найден");
			return report;
		}
	}

	public static partial class SDHelper
	{
		/// <summary>Adds the user query operands of the condition (lexems' XML) to the list.</summary>
		public static void FExpressDCToListParams(Expression condition, List<Expression> list)
		{
			var operands = new List<UserQueryOperand>();
			UserQueryOperand.CollectUserQueryOperands(LexemProcessor.ParseXml(condition.Text), operands);
			list.AddRange(operands);
		}

		/// <summary>The parameters by name; signers of certificates are not had here, so each value stands by itself.</summary>
		public static Dictionary<string, Expression> GetCertSignersDict(List<Expression> values)
		{
			var dict = new Dictionary<string, Expression>();
			foreach (Expression value in values)
				dict[value.Name] = value;
			return dict;
		}
	}
}
