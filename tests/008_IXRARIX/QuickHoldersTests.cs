using System;
using System.Collections;
using GEst.Common;
using GEst.Server;
using IXRARIX.Entities;
using RaldaVia.Common;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>
	/// The IES server's session parameters: the signed-in worker, his branch and its company, the local parameters the client sends.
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
	}
}
