// Stand-in for the framework's report engine calls the IES report unloads (013) make: the user query operands
// of a generator report, of a data export and of a simple report's default file group (gathered from the conditions
// and parameters their parts keep), a menu item's report object, a simple report's filter (GEst.Report.ReportHelper).
using System.Collections.Generic;
using System.Linq;
using GEst.Expression;
using RaldaVia.Common;

namespace RaldaVia.Entities
{
	public partial class GENERIC_REPORT_MAIN
	{
		/// <summary>The operands of the report's enabled items' conditions and sortings (fetch: the report is read first).</summary>
		public static List<UserQueryOperand> CollectUCOValues(GENERIC_REPORT_MAIN report, bool fetch)
		{
			if (fetch)
				report.Fetch();
			var operands = new List<UserQueryOperand>();
			foreach (GENERIC_REPORT_MAIN_ITEM item in report.GenericReportMainItems)
			{
				if (!item.IsEnabled.Value)
					continue;
				if (!item.Condition.IsNull)
					UserQueryOperand.CollectUserQueryOperands(LexemProcessor.ParseXml(item.Condition.Value), operands);
				if (!item.Sorting.IsNull)
					UserQueryOperand.CollectUserQueryOperands(LexemProcessor.ParseXml(item.Sorting.Value), operands);
			}
			return operands;
		}
	}

	public partial class EXPORT_DATA
	{
		/// <summary>The operands of the export's tables' conditions.</summary>
		public static void CollectUserQueryOperands(Process process, out List<UserQueryOperand> operands, EXPORT_DATA exportData)
		{
			operands = new List<UserQueryOperand>();
			foreach (EXPORT_TABLE table in exportData.ExportTables)
				if (!table.Condition.IsNull)
					UserQueryOperand.CollectUserQueryOperands(LexemProcessor.ParseXml(table.Condition.Value), operands);
		}
	}

	public partial class REPORT_MENU_ITEM
	{
		public const string pReportObject = "ReportObject";
		public static readonly StepString sipReportObject = new StepString(pReportObject);

		/// <summary>The expression of the object the item's report is built on.</summary>
		public virtual Lexem GetReportObjectLexem()
		{
			return new Path(sipReportObject);
		}
	}

	public partial class LEXEM_PARAMETER
	{
		public const string aParamValue = "ParamValue";
		public static readonly StepString siaParamValue = new StepString(aParamValue);
		public GEst.Common.Fields.StringField ParamValue { get { return (GEst.Common.Fields.StringField)Fields[aParamValue]; } }
	}
}

namespace GEst.Report
{
	public static partial class ReportHelper
	{
		/// <summary>The operands of the parameters of the files of the report's default (first) file group.</summary>
		public static List<UserQueryOperand> GetUserQueryOperandsFromDefaultGroup(RaldaVia.Entities.Report report, Process process)
		{
			var operands = new List<UserQueryOperand>();
			var group = report.FileGroups.OfType<RaldaVia.Entities.ReportFileGroup>().FirstOrDefault();
			if (group != null)
				foreach (RaldaVia.Entities.ReportFile file in group.Files.OfType<RaldaVia.Entities.ReportFile>())
					foreach (RaldaVia.Entities.LEXEM_PARAMETER parameter in file.Parameters.OfType<RaldaVia.Entities.LEXEM_PARAMETER>())
						if (!parameter.ParamValue.IsNull)
							UserQueryOperand.CollectUserQueryOperands(LexemProcessor.ParseXml(parameter.ParamValue.Value), operands);
			return operands;
		}

		/// <summary>The report's filter (null when it has none).</summary>
		public static ILexem GetFilterValue(RaldaVia.Entities.Report report)
		{
			return report.FilterValue.IsNull ? null : LexemProcessor.ParseXml(report.FilterValue.Value);
		}
	}
}

namespace GEst.Common.Fields
{
	public partial class ParentField
	{
		/// <summary>The object linked.</summary>
		public BaseObject Object { get { return Value as BaseObject; } }
	}
}
