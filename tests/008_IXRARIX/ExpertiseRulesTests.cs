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
using RaldaVia.Entities;
using RaldaVia.Server;
using RaldaVia.Server.BL;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>
	/// Expertise rules of IES.Server run by the server's process dispatch on objects kept in its store.
	/// </summary>
	[Collection("IXRARIX server")]
	public class ExpertiseRulesTests
	{
		static ExpertiseRulesTests()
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

		/// <summary>One agreement from 1 January: a bed-day tariff of 1000 for every case, a coefficient 1.115
		/// rounded to kopecks.</summary>
		private static void StoreAgreement()
		{
			var store = new Apartment();
			var entity = ENTITIES.GetInstance(BaseObject.GetObjectDescription(SCHET_SLUCH._Entity).RootDescription.Index, store);
			var section = (TARIFF_SECTION)store.GetInstance(TARIFF_SECTION._Entity, true);
			var agreement = (TARIFF_AGREEMENT)store.GetInstance(TARIFF_AGREEMENT._Entity, true);
			agreement.Name.Value = "Тарифное соглашение 2026";
			agreement.DateBegin.Value = new DateTime(2026, 1, 1);
			agreement.IsActive.Value = true;
			agreement.ConfigurationType.Value = 0;
			agreement.TariffSection = section;
			var group = (TARIFF_GROUP)store.GetInstance(TARIFF_GROUP._Entity, true);
			group.TariffAgreement = agreement;
			group.Priority.Value = 1;
			group.Entities = entity;
			var tariff = (AGREEMENT_TARIFF)store.GetInstance(AGREEMENT_TARIFF._Entity, true);
			tariff.TariffGroup = group;
			tariff.TariffType.Value = 0;
			tariff.Priority.Value = 1;
			tariff.Name.Value = "Койко-день";
			tariff.Tariff.Value = 1000m;
			tariff.IsDays.Value = true;
			var coefficient = (AGREEMENT_COEFFICIENT)store.GetInstance(AGREEMENT_COEFFICIENT._Entity, true);
			coefficient.TariffAgreement = agreement;
			coefficient.Priority.Value = 1;
			coefficient.Name.Value = "КУС";
			coefficient.Coefficient.Value = 1.115m;
			coefficient.IsRound.Value = true;
			coefficient.Decimals.Value = 2;
			coefficient.Entities = entity;
			store.Commit();
		}

		[Fact]
		public void TariffCheckRebuildsACasePriceFromTheAgreementAndRefusesAWrongSum()
		{
			Apartment.ResetRoot();
			StoreAgreement();
			var holderType = typeof(IXRARIX.Server.Expertise.IResolver).Assembly.GetType("IXRARIX.Server.TariffAgreementHolder", true);
			holderType.GetMethod("Load").Invoke(Activator.CreateInstance(holderType, true), null);
			var store = new Apartment();
			var schet = (OMS_SCHET)store.GetInstance(OMS_SCHET._Entity, true);
			var zap = (OMS_SCHET_ZAP)store.GetInstance(OMS_SCHET_ZAP._Entity, true);
			zap.Schet = schet;
			SCHET_SLUCH Case(decimal sumv)
			{
				var accomplished = (SCHET_SLUCH_ACCOMPLISHED)store.GetInstance(SCHET_SLUCH_ACCOMPLISHED._Entity, true);
				accomplished.DATE_Z_1.Value = new DateTime(2026, 3, 1);
				accomplished.DATE_Z_2.Value = new DateTime(2026, 3, 4);
				var sluch = (SCHET_SLUCH)store.GetInstance(OMS_SCHET_SLUCH._Entity, true);
				sluch.SchetZap = zap;
				sluch.SchetSluchAccomplished = accomplished;
				sluch.KD.Value = 3;
				sluch.SUMV.Value = sumv;
				return sluch;
			}
			var good = Case(3345.00m);
			var bad = Case(3000.00m);
			store.Commit();
			// A rule compiled from CRITERIA_ITEM_CODE that keeps the base check.
			var check = new IXRARIX.Server.Expertise.TariffCheckUslNorm80calc();
			check.CollectRequiredAttributes(new PathsCollection(), schet);
			var errors = new System.Collections.Generic.HashSet<Tuple<string, string>>();

			// 1000 * 1.115 = 1115.00 a day, for 3 days
			Assert.False(check.Evaluate(good, out string description, errors, null));
			Assert.Equal(3345.00m, good.OurPrice.Value);
			Assert.Empty(errors);
			Assert.True(check.Evaluate(bad, out description, errors, null));
			Assert.Equal(new Tuple<string, string>("101", "Не верно рассчитан тариф"), Assert.Single(errors));
			Assert.Contains(check.innerListItem, i => i.Name == "КУС" && i.StepValue == 1115.00m.ToString());
		}

		/// <summary>A case's cost (ExpertiseOneSluchProcess, the case sent by its key as the client sends it) runs the
		/// stored value group of its tariff check only for the case that meets the group's condition, kept with Lexem.Xml;
		/// the group's formula reads its parameter (KOEF) as a variable.</summary>
		[Fact]
		public void ACaseCostRunsTheStoredValueGroupWhoseConditionTheCaseMeets()
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new KernelProcessHandler());
			var store = new Apartment();
			var agreement = (TARIFF_AGREEMENT)store.GetInstance(TARIFF_AGREEMENT._Entity, true);
			agreement.DateBegin.Value = new DateTime(2026, 1, 1);
			agreement.ConfigurationType.Value = 1;
			agreement.TariffSection = (TARIFF_SECTION)store.GetInstance(TARIFF_SECTION._Entity, true);
			var group = (TARIFF_VALUE_GROUP)store.GetInstance(TARIFF_VALUE_GROUP._Entity, true);
			group.TariffAgreement = agreement;
			group.Name.Value = "Base";
			group.Priority.Value = 1;
			group.Entities = ENTITIES.GetInstance(BaseObject.GetObjectDescription(SCHET_SLUCH._Entity).Index, store);
			group.CalcLexem.Value = new MathOperator { Sign = "*", Operand1 = new Path(SCHET_SLUCH.siaSUMV), Operand2 = new VariableLexem("KOEF") }.Xml;
			group.ConditionLexem.Value = new Criterion(new Path(SCHET_SLUCH.siaKD), new ConstOperand(0), CriterionOperator.More).Xml;
			group.TariffParameters.Value = new LexemList(new UserQueryOperand(DataType.Xml) { Name = "KOEF", Value = new Path(SCHET_SLUCH.siaKD) }).Xml;
			group.ParametersPaths.Value = new PathsCollection(SCHET_SLUCH.siaKD).Xml;
			var criteria = (CRITERIA_GROUP)store.GetInstance(CRITERIA_GROUP._Entity, true);
			criteria.IsActive.Value = true;
			criteria.ExpertiseType.Value = (int)IXRARIX.Server.Expertise.ExpertiseType.Material;
			criteria.Entities = ENTITIES.GetInstance(BaseObject.GetObjectDescription("IES.SCHET").Index, store);
			var item = (CRITERIA_ITEM_TARIFF)store.GetInstance(CRITERIA_ITEM_TARIFF._Entity, true);
			item.CriteriaGroup = criteria;
			item.TariffAgreement = agreement;
			var zap = (OMS_SCHET_ZAP)store.GetInstance(OMS_SCHET_ZAP._Entity, true);
			zap.Schet = (OMS_SCHET)store.GetInstance(OMS_SCHET._Entity, true);
			Guid Case(int kd)
			{
				var sluch = (SCHET_SLUCH)store.GetInstance(OMS_SCHET_SLUCH._Entity, true);
				sluch.SchetZap = zap;
				sluch.KD.Value = kd;
				return sluch.SchetSluchID.Value;
			}
			Guid days = Case(3), none = Case(0);
			store.Commit();
			var starter = new ModuleStarter();
			var server = typeof(IXRARIX.Server.Expertise.IResolver).Assembly;
			starter.AddComponent(new ComponentKey("IES", "TariffValueGroupsHolder"), server.GetType("IXRARIX.Server.Holders.TariffValueGroupsHolder", true));
			starter.AddComponent(new ComponentKey("IES", "ExpertiseOneSluchProcessHandler"), server.GetType("IXRARIX.Server.ExpertiseOneSluchProcessHandler", true));
			starter.StartSchemas();
			ProcessManager.Start();
			Process.Runner = new ApplicationServer(new string[0]);
			System.Collections.Generic.List<TariffItem> Cost(Guid key)
			{
				var sluch = new OMS_SCHET_SLUCH();
				sluch.SchetSluchID.Value = key;
				return IXRARIX.Processes.ExpertiseOneSluchProcess.Run(sluch);
			}

			Assert.Equal("Base", Assert.Single(Cost(days)).Name);
			Assert.Empty(Cost(none));
			ProcessManager.Stop();
		}
		// A deleted agreement (configuration type 1) leaves TariffValueGroupsHolder's cache, as CheckTariffValueHolder
		// tells when no agreement is left.
		[Fact]
		public void ADeletedAgreementLeavesTheTariffHolder()
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new KernelProcessHandler());
			var store = new Apartment();
			var agreement = (TARIFF_AGREEMENT)store.GetInstance(TARIFF_AGREEMENT._Entity, true);
			agreement.DateBegin.Value = new DateTime(2026, 1, 1);
			agreement.ConfigurationType.Value = 1;
			agreement.TariffSection = (TARIFF_SECTION)store.GetInstance(TARIFF_SECTION._Entity, true);
			store.Commit();
			var starter = new ModuleStarter();
			starter.AddComponent(new ComponentKey("IES", "TariffValueGroupsHolder"), typeof(IXRARIX.Server.Expertise.IResolver).Assembly.GetType("IXRARIX.Server.Holders.TariffValueGroupsHolder", true));
			starter.StartSchemas();
			ProcessManager.Start();
			Process.Runner = new ApplicationServer(new string[0]);
			object Check()
			{
				var check = new Process("CheckTariffValueHolder", null);
				return check.Run()[check];
			}

			Assert.Null(Check());
			DeleteProcess.Run((TARIFF_AGREEMENT)BaseObject.GetInstance(TARIFF_AGREEMENT._Entity, agreement.PrimaryKey));
			Assert.Equal("Отсутствуют записи в холдере тарифов", Check());
			ProcessManager.Stop();
		}

		// An agreement saved with another begin date is kept in TariffValueGroupsHolder's cache under its new date only.
		[Fact]
		public void AnAgreementMovedToAnotherDateIsCachedUnderItOnly()
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new KernelProcessHandler());
			var store = new Apartment();
			var agreement = (TARIFF_AGREEMENT)store.GetInstance(TARIFF_AGREEMENT._Entity, true);
			agreement.DateBegin.Value = new DateTime(2026, 1, 1);
			agreement.ConfigurationType.Value = 1;
			agreement.TariffSection = (TARIFF_SECTION)store.GetInstance(TARIFF_SECTION._Entity, true);
			store.Commit();
			var starter = new ModuleStarter();
			starter.AddComponent(new ComponentKey("IES", "TariffValueGroupsHolder"), typeof(IXRARIX.Server.Holders.TariffValueGroupsHolder));
			starter.StartSchemas();
			ProcessManager.Start();
			Process.Runner = new ApplicationServer(new string[0]);
			var edited = (TARIFF_AGREEMENT)BaseObject.GetInstance(TARIFF_AGREEMENT._Entity, agreement.PrimaryKey).Clone();   // as the client sends it
			edited.DateBegin.Value = new DateTime(2026, 2, 1);

			SaveProcess.Run(edited);

			Guid section = agreement.TariffSection.TariffSectionID.Value;
			var keys = new[] { new IXRARIX.Server.Holders.TariffValueGroups.AgreementKey(new DateTime(2026, 1, 1), section), new IXRARIX.Server.Holders.TariffValueGroups.AgreementKey(new DateTime(2026, 2, 1), section) };
			var holder = ProcessManager.Handlers.OfType<IXRARIX.Server.Holders.TariffValueGroupsHolder>().Single();
			Assert.Equal(new[] { new DateTime(2026, 2, 1) }, holder.GetAgreements(keys).Select(a => a.Date));
			ProcessManager.Stop();
		}

		// The MO's contract in force today (F003_MO's calculated Conract, as the expertise reads it): its contracts are
		// sorted by their start through a LexemList of the attribute's step.
		[Fact]
		public void AnMosContractInForceIsTheLatestStartedOne()
		{
			var mo = F003_MO.GetInstance(true, new Apartment());
			LPU_CONTRACT Contract(int year)
			{
				var contract = (LPU_CONTRACT)mo.LpuContracts.AddNewChild();
				contract.DateBegin.Value = new DateTime(year, 1, 1);
				return contract;
			}
			var newer = Contract(2023);
			Contract(2020);

			Assert.Same(newer, mo.GetAttribute(F003_MO.sipConract));
		}

		// The MEK's lexem criterion (ResolversParse makes a LexemResolver of each item): its Condition, written with
		// Lexem.Xml as a user's stored criterion keeps it, is read back and selects the case whose SL_ID it names only.
		[Fact]
		public void ALexemCriterionReadBackFromItsXmlSelectsOnlyTheCaseItNames()
		{
			var item = CRITERIA_ITEM_LEXEM.GetInstance(true, new Apartment());
			item.Condition.Value = new Criterion(new Path(SCHET_SLUCH.siaSL_ID), new ConstOperand("SL-1")).Xml;
			var resolver = new IXRARIX.Server.Expertise.LexemResolver(item, null);
			resolver.CollectRequiredAttributes(new PathsCollection(), null);
			bool Selects(string slId)
			{
				var sluch = OMS_SCHET_SLUCH.GetInstance(true, new Apartment());
				sluch.SL_ID.Value = slId;
				return resolver.Evaluate(sluch, out _);
			}

			Assert.True(Selects("SL-1"));
			Assert.False(Selects("SL-2"));
		}
	}
}
