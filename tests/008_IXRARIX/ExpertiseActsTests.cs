using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Processes.LowLevel;
using GEst.Server;
using IXRARIX.Entities;
using IXRARIX.Entities.Processes;
using IXRARIX.Entities.ViewModels;
using IXRARIX.Processes.MultipleMdeEkmpFact;
using IXRARIX.Server.Handlers;
using RaldaVia.Common;
using RaldaVia.Server;
using RaldaVia.Server.BL;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>
	/// The expertise and act handlers run by the server's process dispatch on objects kept in its store, added as
	/// components under their keys, as SchemaServerStarter adds them.
	/// </summary>
	[Collection("IXRARIX server")]
	public class ExpertiseActsTests
	{
		static ExpertiseActsTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		private static void StartServer(params Type[] handlers)
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new GEst.Processes.KernelProcessHandler());
			var starter = new ModuleStarter();
			foreach (var type in handlers)
				starter.AddComponent((ComponentKey)type.GetField("Key")?.GetValue(null) ?? new ComponentKey("IES", type.Name), type);
			starter.StartSchemas();
			Process.Runner = new ApplicationServer(new string[0]);
		}

		private static T Insert<T>(T bo) where T : BaseObject
		{
			KernelInsertProcess.Create(bo).Run();
			return bo;
		}

		private static T Stored<T>(T bo) where T : BaseObject
		{
			return (T)Apartment.Root.GetObjects(bo.DataName).First(o => Equals(o.PrimaryKey, bo.PrimaryKey));
		}

		private static MEDICAL_REQUEST_ITEM ItemOfCaseEnding(DateTime end)
		{
			var accomplished = (SCHET_SLUCH_ACCOMPLISHED)BaseObject.GetInstance(SCHET_SLUCH_ACCOMPLISHED._Entity, true);
			accomplished.DATE_Z_2.Value = end;
			var item = MEDICAL_REQUEST_ITEM.GetInstance(true, new Apartment());
			item.SchetSluchAccomplished = Insert(accomplished);
			return Insert(item);
		}

		private static SMO_ERRORS SmoError(string code, int strafeType, decimal value)
		{
			var error = SMO_ERRORS.GetInstance(true, new Apartment());
			error.Code.Value = code;
			error.StrafeType.Value = strafeType;
			error.StrafeValue.Value = value;
			return error;
		}

		[Fact]
		public void AnSmoDefectSetsItsCodeAndFineOnTheItems()
		{
			StartServer(typeof(SetSmoErrorProcessHandler));
			var item = ItemOfCaseEnding(new DateTime(2024, 3, 10));

			SetSmoErrorProcess.Create(new BaseObject[] { item }, SmoError("5.1.1", StrafeType.ТочнаяСумма, 1500m), false).Run();
			Assert.Equal("5.1.1", Stored(item).SmoStrafOsn.Value);
			Assert.Equal(1500m, Stored(item).SMOFineSum.Value);

			// Without the delete flag an item that has a code keeps it.
			SetSmoErrorProcess.Create(new BaseObject[] { item }, SmoError("5.2.1", StrafeType.ТочнаяСумма, 10m), false).Run();
			Assert.Equal("5.1.1", Stored(item).SmoStrafOsn.Value);

			// A percent of the per-capita tariff takes the rate in force on the case's end date (the list is newest
			// first): 30 % of 2000, not of the 1000 that starts later.
			var rates = new StrafeInfoList(new List<StrafeInfo>
			{
				new StrafeInfo(new DateTime(2024, 6, 1), 1000m, 1),
				new StrafeInfo(new DateTime(2024, 1, 1), 2000m, 1),
			});
			SetSmoErrorProcess.Create(new BaseObject[] { item }, SmoError("5.3.1", StrafeType.Процент, 30m), true, rates).Run();
			Assert.Equal("5.3.1", Stored(item).SmoStrafOsn.Value);
			Assert.Equal(600m, Stored(item).SMOFineSum.Value);

			// A multiple of the minimum rate.
			var minimum = new StrafeInfoList(new List<StrafeInfo> { new StrafeInfo(new DateTime(2024, 1, 1), 250m, 3) });
			SetSmoErrorProcess.Create(new BaseObject[] { item }, SmoError("5.4.1", StrafeType.МногократноПерезакрытие, 2m), true, minimum).Run();
			Assert.Equal(500m, Stored(item).SMOFineSum.Value);
		}

		[Fact]
		public void APercentFineWithNoRateInForceOnTheCasesEndIsCleared()
		{
			StartServer(typeof(SetSmoErrorProcessHandler));
			var item = ItemOfCaseEnding(new DateTime(2024, 3, 10));
			var later = new StrafeInfoList(new List<StrafeInfo> { new StrafeInfo(new DateTime(2024, 6, 1), 1000m, 1) });
			SetSmoErrorProcess.Create(new BaseObject[] { item }, SmoError("5.3.1", StrafeType.Процент, 30m), true, later).Run();
			Assert.Equal("5.3.1", Stored(item).SmoStrafOsn.Value);
			Assert.True(Stored(item).SMOFineSum.IsNull);
		}

		[Fact]
		public void AnExpertMarksAndUnmarksTheMainCasesOfAMultidisciplinaryReview()
		{
			StartServer(typeof(SetMultipleMdeEkmpFactHandler), typeof(UnsetMultipleMdeEkmpFactHandler));
			var expert = Insert((F042_TREKMP)BaseObject.GetInstance(F042_TREKMP._Entity, true));
			var request = Insert((MEDICAL_REQUEST)BaseObject.GetInstance(MEDICAL_REQUEST._Entity, true));
			var requestExpert = (MEDICAL_REQUEST_EXPERT)BaseObject.GetInstance(MEDICAL_REQUEST_EXPERT._Entity, true);
			requestExpert.MedicalRequest = request;
			requestExpert.F042Trekmp = expert;
			Insert(requestExpert);
			var item = ItemOfCaseEnding(new DateTime(2024, 3, 10));
			item.MedicalRequest = request;
			KernelUpdateProcess.Create(item).Run();
			var sluch = Insert((SCHET_SLUCH)BaseObject.GetInstance(SCHET_SLUCH._Entity, true));
			var main = SubItem(item, sluch, true);
			var other = SubItem(item, Insert((SCHET_SLUCH)BaseObject.GetInstance(SCHET_SLUCH._Entity, true)), false);

			var refused = SetMultipleMdeEkmpFactProcess.Run(new[] { main.KernelId, other.KernelId }, expert, "осмотрено");

			// The subitem that is not the main one goes back to the client; the main one's case gets the expert's fact.
			Assert.Equal(new[] { other.KernelId }, refused);
			var fact = Apartment.Root.GetObjects(MEDICAL_REQUEST_ITEM_FACT._Entity).Cast<MEDICAL_REQUEST_ITEM_FACT>().Single();
			Assert.Equal("осмотрено", fact.Comment.Value);
			Assert.Equal(sluch.PrimaryKey, fact.SchetSluch.PrimaryKey);
			Assert.Equal(requestExpert.PrimaryKey, fact.MedicalRequestExpert.PrimaryKey);

			// Taking it back deletes the fact and the expert's defects on the case.
			var defect = (MEDICAL_ERROR)BaseObject.GetInstance(MEDICAL_ERROR._Entity, true);
			defect.SchetSluch = sluch;
			defect.MedicalRequestExpert = requestExpert;
			Insert(defect);
			UnsetMultipleMdeEkmpFactProcess.Run(new[] { main.KernelId }, expert);
			Assert.Empty(Apartment.Root.GetObjects(MEDICAL_REQUEST_ITEM_FACT._Entity));
			Assert.Empty(Apartment.Root.GetObjects(MEDICAL_ERROR._Entity));
		}

		private static MEDICAL_REQUEST_SUBITEM SubItem(MEDICAL_REQUEST_ITEM item, SCHET_SLUCH sluch, bool main)
		{
			var subitem = (MEDICAL_REQUEST_SUBITEM)BaseObject.GetInstance(MEDICAL_REQUEST_SUBITEM._Entity, true);
			subitem.MedicalRequestItem = item;
			subitem.SchetSluch = sluch;
			subitem.MainSubItem.Value = main;
			return Insert(subitem);
		}

		[Fact]
		public void AnExpertsDenyReasonWithholdsAndFinesTheItemByTheDenyTypeInForce()
		{
			StartServer(typeof(SetDenyReasonProcessHandler));
			var apartment = new Apartment();
			COMPANY_SETTINGS.GetInstance(true, apartment).Company = COMPANY.GetInstance(true, apartment);
			apartment.Commit();
			new CompanySettingsHolder().Load();
			var reason = (F014_DENY_REASON)BaseObject.GetInstance(F014_DENY_REASON._Entity, true);
			reason.F014DenyReasonID.Value = 14;
			reason.Osn.Value = "3.2.1";
			reason.K_NO.Value = 0.5m;
			reason.K_SH.Value = 0.3m;
			Insert(reason);
			DenyType(reason, new DateTime(2023, 1, 1), new DateTime(2023, 12, 31), 9000m);
			DenyType(reason, new DateTime(2024, 1, 1), null, 2000m);
			new F014DenyReasonHolder().Load();
			var item = ItemOfCaseEnding(new DateTime(2024, 3, 10));
			item.SchetSluchAccomplished.SUMV.Value = 10000m;
			KernelUpdateProcess.Create(item.SchetSluchAccomplished).Run();
			item.MedicalRequest = Insert((MEDICAL_REQUEST)BaseObject.GetInstance(MEDICAL_REQUEST._Entity, true));
			KernelUpdateProcess.Create(item).Run();

			var chosen = (F014_DENY_REASON)BaseObject.GetInstance(F014_DENY_REASON._Entity, reason.PrimaryKey);
			chosen.IsKeySelected = true;
			var process = new Process("SetDenyReasonProcess");
			process.SetParameterValue("MEDICAL_REQUEST_ITEMS", new List<BaseObject> { item });
			process.SetParameterValue("F014_DENY_REASONS", new List<BaseObject> { chosen });
			process.SetParameterValue("ControlType", ExpertiseHelper.ExpertiseType.MEE);
			process.SetParameterValue("SetDenyReasonFlagsParam", 1);
			process.SetParameterValue("IsDeleteReasons", false);
			process.Run();

			// The MEE error withholds SUMV x K_NO and fines the base of the deny type in force on the case's end
			// date x K_SH; it is the item's main error and its sums are the item's.
			var stored = Stored(item);
			var error = stored.MedicalErrors.Cast<MEDICAL_ERROR>().Single();
			Assert.Equal(reason.PrimaryKey, error.DenyReason.PrimaryKey);
			Assert.Equal((int)ExpertiseHelper.ExpertiseType.MEE, error.SanctionType.Value);
			Assert.True(error.IsMainError.Value);
			Assert.Equal(5000m, error.SupposedSankSum.Value);
			Assert.Equal(600m, error.SupposedStrafeSum.Value);
			Assert.Equal(5000m, stored.MEEcost.Value);
			Assert.Equal(600m, stored.FineSum.Value);
			Assert.True(stored.IsMEE.Value);
		}

		private static void DenyType(F014_DENY_REASON reason, DateTime begin, DateTime? end, decimal meeBase)
		{
			var type = (F014_DENY_TYPE)BaseObject.GetInstance(F014_DENY_TYPE._Entity, true);
			type.DenyReason = reason;
			type.DateBegin.Value = begin;
			if (end.HasValue)
				type.DateEnd.Value = end.Value;
			type.MEECost.Value = meeBase;
			Insert(type);
		}

		[Fact]
		public void QualityAnswersGoToTheQuestionsOfTheSameTextAndAreReusedOnTheNextRun()
		{
			StartServer(typeof(SetMultipleQualityAnswersHandler));
			var group = Insert((QUALITY_QUESTION_GROUP)BaseObject.GetInstance(QUALITY_QUESTION_GROUP._Entity, true));
			var asked = Question(group, "Диагноз обоснован?");
			Question(group, "Лечение своевременно?");
			var item = ItemOfCaseEnding(new DateTime(2024, 3, 10));
			item.SetAttribute(MEDICAL_REQUEST_ITEM.sipQualityQuestionGroup, group);
			KernelUpdateProcess.Create(item).Run();

			Answer(item, "Диагноз обоснован?", true);
			Answer(item, "Диагноз обоснован?", false);

			// One answer, to the question of that text only, holding the last run's result.
			var answer = Apartment.Root.GetObjects(QAULITY_QUESTION_ANSWER._Entity).Cast<QAULITY_QUESTION_ANSWER>().Single();
			Assert.Equal(asked.PrimaryKey, answer.QualityQuestion.PrimaryKey);
			Assert.Equal(item.PrimaryKey, answer.MedicalRequestItem.PrimaryKey);
			Assert.False(answer.Result.Value);
		}

		private static QUALITY_QUESTION Question(QUALITY_QUESTION_GROUP group, string text)
		{
			var question = (QUALITY_QUESTION)BaseObject.GetInstance(QUALITY_QUESTION._Entity, true);
			question.QualityQuestionGroup = group;
			question.QuestionText.Value = text;
			return Insert(question);
		}

		private static void Answer(MEDICAL_REQUEST_ITEM item, string question, bool result)
		{
			var answer = (QAULITY_QUESTION_ANSWER)new Apartment().GetInstance(QAULITY_QUESTION_ANSWER._Entity, true);
			answer.Result.Value = result;
			var process = new Process("SetMultipleQualityQuestionAnswersProcess", new Dictionary<string, QAULITY_QUESTION_ANSWER> { [question] = answer });
			process.SetParameterValue("RequestItemsParam", new[] { item.KernelId });
			process.Run();
		}

		// A selection by filter of plain cases takes a case that has no accomplished case under its own invoice.
		[Fact]
		public void ASelectionOfCasesTakesACaseWithoutAnAccomplishedOne()
		{
			StartServer(typeof(CreateMedicalExpertiseByFilterProcessHandler));
			ProcessManager.AddHandler(new GEst.Processes.GenerateNumberHandler());
			var apartment = new Apartment();
			var settings = COMPANY_SETTINGS.GetInstance(true, apartment);
			settings.Company = COMPANY.GetInstance(true, apartment);
			settings.Company.CompanyType.Value = (int)ME_COMPANY_TYPE.Mee;
			var error = EXPERTISE_ERROR.GetInstance(true, apartment);
			error.Code.Value = "426";
			error.DateAdd.Value = new DateTime(2020, 1, 1);
			var zap = OMS_SCHET_ZAP.GetInstance(true, apartment);
			zap.Schet = OMS_SCHET.GetInstance(true, apartment);
			var sluch = OMS_SCHET_SLUCH.GetInstance(true, apartment);
			sluch.SchetZap = zap;
			var folder = MEDICAL_EXPERTISE_FOLDER.GetInstance(true, apartment);
			folder.FolderType.Value = (int)ME_FOLDER_TYPE_VALUE.Expertise;
			apartment.Commit();
			new CompanySettingsHolder().Load();
			((CachedDataHolder<string, List<EXPERTISE_ERROR>>)Activator.CreateInstance(typeof(IXRARIX.Server.CoefficentInfo).Assembly.GetType("IXRARIX.Server.ExpertiseErrorsHolder", true), true)).Load();
			var process = new Process("CreateMedicalExpertiseByFilter", folder);
			process.SetParameterValue("SelectionEntity", SCHET_SLUCH._Entity);

			var expertise = (MEDICAL_EXPERTISE)process.Run()[process];

			var item = (MEDICAL_EXPERTISE_ITEM)Assert.Single(((MEDICAL_EXPERTISE_SCHET)Assert.Single(expertise.MedicalExpertiseSchets)).MedicalExpertiseItems);
			Assert.Equal(sluch.PrimaryKey, ((MEDICAL_EXPERTISE_ERROR)Assert.Single(item.MedicalExpertiseErrors)).SchetSluch.PrimaryKey);
		}
	}
}
