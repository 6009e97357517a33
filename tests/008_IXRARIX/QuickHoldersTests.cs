using System;
using System.Collections;
using GEst.Common;
using GEst.Processes;
using GEst.Processes.LowLevel;
using GEst.Server;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Server.BL;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>
	/// The IES server's session parameters (the signed-in worker, his branch and its company, the local parameters the
	/// client sends) and the policy pack send thread.
	/// </summary>
	[Collection("IXRARIX server")]
	public class QuickHoldersTests
	{
		static QuickHoldersTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		[Fact]
		public void RequestParametersComeFromTheSignedInWorkerAndTheClientsLocalParameters()
		{
			var apartment = new Apartment();
			var worker = WORKER.GetInstance(true, apartment);
			worker.F004Expert = F004_EXPERT.GetInstance(true, apartment);
			var company = COMPANY.GetInstance(true, apartment);
			var branch = BRANCH.GetInstance(true, apartment);
			branch.Company = company;
			var user = USERS.GetInstance(true, apartment);
			user.Worker = worker;
			apartment.Commit();
			var holder = new IXRARIX.Server.ParametersHolder();
			try
			{
				LocalConfiguration.CurrentUser = user;
				Assert.Equal(worker.PrimaryKey, holder.GetRequestAttribute(IXRARIX.Server.ParametersHolder.StepCurrentPost));
				// no branch yet: the branch and insurance parameters are null
				Assert.Null(holder.GetRequestAttribute(IXRARIX.Server.ParametersHolder.StepCurrentInsurance));
				user.Branch = branch;
				Assert.Equal(branch.PrimaryKey, holder.GetRequestAttribute(IXRARIX.Server.ParametersHolder.StepCurrentBranch));
				Assert.Equal(company.PrimaryKey, holder.GetRequestAttribute(IXRARIX.Server.ParametersHolder.StepCurrentInsurance));
				Assert.NotEqual(branch.PrimaryKey, company.PrimaryKey);
			}
			finally
			{
				LocalConfiguration.CurrentUser = null;
			}
			Assert.Equal(DateTime.Today, holder.GetRequestAttribute(GEst.Server.Holders.ParametersHolder.StepCurrentDate));
			holder.Prepare(new Process(StandartNames.SendLocalParametersToServer, new Hashtable { { "REGION", "77" } }), null);
			Assert.Equal("77", holder.GetRequestAttribute(new GEst.Expression.StepString("REGION")));
		}

		[Fact]
		public void SendThreadHoldsTheUnfinishedPackUntilItsFileIsMade()
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new KernelProcessHandler());
			Process.Runner = new ApplicationServer(new string[0]);
			var finished = POLICY_PACK.GetInstance(true, new Apartment());
			finished.IsFinished.Value = true;
			KernelInsertProcess.Create(finished).Run();
			var pending = POLICY_PACK.GetInstance(true, new Apartment());
			pending.IsFinished.Value = false;
			pending.FILENAME.Value = "pack.xml";
			KernelInsertProcess.Create(pending).Run();
			var thread = new IXRARIX.Server.PolicyPackSendHolderThread("PolicyPackSendHolderThread", COMPANY_SETTINGS.GetInstance(true, new Apartment()));

			thread.SendPolicyPack();
			Assert.Equal(pending.PrimaryKey, thread.CurrentPolicyPack.PrimaryKey);
			// no pack file made (no handler makes one here): the pack stays held and unfinished for the next pass
			thread.SendPolicyPack();
			Assert.Equal(pending.PrimaryKey, thread.CurrentPolicyPack.PrimaryKey);
			Assert.False(thread.CurrentPolicyPack.IsFinished.Value);
		}
	}
}
