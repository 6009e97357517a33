using System;
using System.Linq;
using System.Reflection;
using GEst.Common;
using GEst.Expression;
using GEst.Processes;
using GEst.Processes.LowLevel;
using GEst.Server;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Server;
using RaldaVia.Server.BL;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>
	/// Expertise rules of IES.Server run by the server's process dispatch on objects kept in its store.
	/// </summary>
	[Collection("IXRARIX server")]
	public class ExpertiseTests_f
	{
		static ExpertiseTests_f()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		private static void StartServer(string handler)
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new KernelProcessHandler());
			var starter = new ModuleStarter();
			var type = typeof(IXRARIX.Server.Expertise.IResolver).Assembly.GetType("IXRARIX.Server." + handler, true);
			starter.AddComponent(new ComponentKey("IES", handler), type);
			starter.StartSchemas();
			Process.Runner = new ApplicationServer(new string[0]);
		}

		private static T Insert<T>(T bo) where T : BaseObject
		{
			KernelInsertProcess.Create(bo).Run();
			return bo;
		}

		/// <summary>A stored attachment rule. The framework's expression editor and its text form are not
		/// rebuilt, so the rule gets its condition as that parser would give it.</summary>
		private static void Rule(ILexem condition, string error, bool makeCode = false, int type = 0, DateTime? end = null)
		{
			var rule = VALIDATE_ATTACHMENT_LEXEM.GetInstance(true, new Apartment());
			rule.MakeCode.Value = makeCode;
			rule.Error.Value = error;
			rule.ValidateType.Value = type;
			if (end != null)
				rule.DateEnd.Value = end.Value;
			Insert(rule);
			var stored = Apartment.Root.GetObjects(VALIDATE_ATTACHMENT_LEXEM._Entity).Single(o => Equals(o.PrimaryKey, rule.PrimaryKey));
			typeof(VALIDATE_ATTACHMENT_LEXEM).GetField("lexem", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(stored, condition);
		}

		private static ATTACHMENT_INFO Attachment(string enp, string snils)
		{
			var attachment = ATTACHMENT_INFO.GetInstance(true, new Apartment());
			if (enp != null)
				attachment.ENP.Value = enp;
			attachment.DoctorSnils.Value = snils;
			return Insert(attachment);
		}

		private static string Validate(ATTACHMENT_INFO attachment)
		{
			var process = new Process("AttachmentValidation", attachment);
			return process.Run()[process]?.ToString();
		}

		[Fact]
		public void AttachmentRulesInForceRefuseABadAttachmentAndPassAGoodOne()
		{
			StartServer("AttachmentValidateProcessHandler");
			var noEnp = new Criterion(new Path(ATTACHMENT_INFO.siaENP), new ConstOperand(null));
			Rule(noEnp, "Не указан ЕНП. ");
			// A rule marked MakeCode runs as a query, limited to the attachment validated.
			Rule(new Criterion(new Path(ATTACHMENT_INFO.siaDoctorSnils), new ConstOperand("000%"), CriterionOperator.Like), "Нет СНИЛС врача. ", makeCode: true);
			Rule(noEnp, "Правило истекло. ", end: DateTime.Today.AddDays(-1));
			Rule(noEnp, "Правило другого вида. ", type: 1);
			var bad = Attachment(null, "000-000-000 00");
			var good = Attachment("7700000000000001", "112-233-445 95");

			string refusal = Validate(bad);

			Assert.Contains("Не указан ЕНП. ", refusal);
			Assert.Contains("Нет СНИЛС врача. ", refusal);
			Assert.Equal("Не указан ЕНП. Нет СНИЛС врача. ".Length, refusal.Length);
			Assert.Null(Validate(good));
		}
	}
}
