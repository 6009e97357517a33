using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using GEst.Common;
using GEst.Expression;
using GEst.Processes;
using GEst.Server;
using IXRARIX.Server;
using IXRARIX.Server.Handlers.ExportServiceHandlers;
using RaldaVia.Common;
using RaldaVia.Common.Collections;
using RaldaVia.Exceptions;
using RaldaVia.Server;
using RaldaVia.Server.BL;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>
	/// The export handlers of Server/Handlers/ExportServiceHandlers run by the server's process dispatch:
	/// first asked without parameters, then with the user's answers.
	/// </summary>
	[Collection("IXRARIX server")]
	public class ExportServiceHandlersTests
	{
		/// <summary>The database's answer to a stored procedure: its rows, and the parameters it was called with.</summary>
		private class ProcedureRows : BaseHandler
		{
			public readonly DataTable Rows = new DataTable();
			public IDictionary Parameters;

			public override List<ProcessKey> GetProcessKeys()
			{
				var keys = base.GetProcessKeys();
				keys.Add(new ProcessKey(ExecStoredProcedureProcess.Name, null));
				return keys;
			}

			public override void Execute(Process process, ProcessOutput processOutput)
			{
				Parameters = (IDictionary)process.GetParameterValue("Parameters");
				foreach (var handler in (ExecStoredProcedureProcess.ResultHandler[])process.GetParameterValue("ResultHandlers"))
					handler(process, processOutput, Rows.CreateDataReader());
			}
		}

		private static ProcedureRows StartServer(Type exportHandler)
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			new SPReplaceHolder();
			var procedure = new ProcedureRows();
			procedure.Rows.Columns.Add("name", typeof(string));
			procedure.Rows.Columns.Add("xml", typeof(string));
			ProcessManager.AddHandler(procedure);
			var starter = new ModuleStarter();
			starter.AddComponent((ComponentKey)exportHandler.GetField("Key").GetValue(null), exportHandler);
			starter.StartSchemas();
			Process.Runner = new ApplicationServer(new string[0]);
			return procedure;
		}

		private static Hashtable Answers(params object[] nameValues)
		{
			var answers = new Hashtable();
			for (int i = 0; i < nameValues.Length; i += 2)
				answers[nameValues[i]] = new ConstOperand(nameValues[i + 1]);
			return answers;
		}

		[Fact]
		public void ActsOfAReportPeriodAreAskedForThenUnloadedAsZippedXml()
		{
			var procedure = StartServer(typeof(UnloadActsReportPeriodHandler));
			procedure.Rows.Rows.Add("ACTS_2024_05", "<ACTS><ACT N=\"Акт 1\" /></ACTS>");

			var ask = new Process("UnloadActsReportPeriod");
			var askOutput = ProcessManager.Run(ask);
			var collect = (Process)askOutput[ask];
			Assert.Equal("CollectExportParamsProcess", collect.Name);
			var export = (Process)collect.Object;
			Assert.Equal("UnloadActsReportPeriod", export.Name);
			Assert.Equal(new[] { "Отчетный год", "Отчетный месяц" },
				((LexemList)collect.GetParameterValue("RequiredParams")).Cast<UserQueryOperand>().Select(o => o.Name));

			export.SetParameterValue("UQO_PARAM", Answers("Отчетный год", 2024, "Отчетный месяц", 5));
			var output = ProcessManager.Run(export);

			Assert.Equal(2024, procedure.Parameters["year"]);
			Assert.Equal(5, procedure.Parameters["month"]);
			var open = ((List<Process>)output[UnclaimedResultsHandler.OutputKey]).Single();
			var zip = ((ReportResults)open.Object).Single();
			Assert.Equal("ACTS_2024_05.ZIP", zip.FileName);
			using (var archive = new ZipArchive(new MemoryStream(zip.Content)))
			{
				var entry = archive.Entries.Single();
				Assert.Equal("ACTS_2024_05.XML", entry.Name);
				// written in Windows-1251, indented
				using (var reader = new StreamReader(entry.Open(), Encoding.GetEncoding(1251)))
					Assert.Equal("<ACTS>\n  <ACT N=\"Акт 1\" />\n</ACTS>", reader.ReadToEnd().Replace("\r\n", "\n"));
			}
		}

		[Fact]
		public void AnExportWithNoRowsLeavesAMessageAndDeliversNothing()
		{
			StartServer(typeof(UnloadActsReportPeriodHandler));
			var export = new Process("UnloadActsReportPeriod");
			export.SetParameterValue("UQO_PARAM", Answers("Отчетный год", 2024, "Отчетный месяц", 5));

			var output = ProcessManager.Run(export);

			Assert.Equal("Не обнаружены данные для заданной выгрузки", ((ProcessResultInfo)output[ProcessResultInfo.OutputKey]).Message);
			Assert.Null(output[UnclaimedResultsHandler.OutputKey]);
		}

		[Theory]
		[InlineData(null, "Необходимо указать дату закрытия счета, с которой нужно выгрузить акты")]
		[InlineData("2024-03-01", "Указан некорректный диапазон дат выгрузки")]
		[InlineData("2024-01-01", "Необходимо указать тип выгрузки (МЭК, МЭЭ/ЭКМП)")]
		public void TheSmoActsUnloadRefusesMissingOrWrongAnswers(string dateFrom, string message)
		{
			StartServer(typeof(UnloadSmoActsRBHandler));
			var export = new Process("UnloadSMOActsRB");
			export.SetParameterValue("UQO_PARAM", Answers(
				"Дата закрытия с", dateFrom == null ? null : DateTime.Parse(dateFrom),
				"Дата закрытия по", new DateTime(2024, 2, 1),
				"Выгрузить МЭК", false));

			var error = Assert.Throws<ClientInformationException>(() => ProcessManager.Run(export));

			Assert.Equal(message, error.Message);
		}
	}
}
