// Stands in for the framework's deployment of an import's result on the client (GEst.Processes): a deployer made with
// its parameters takes the result of an import (ImportDataProcess's QueueResult) and hands it on; the base step hands
// it on as it is. No part of the program makes deployers (the framework's DEPLOY_DECISION host is not here).
namespace GEst.Processes
{
	public partial class ImportDataDeployParams
	{
	}

	public abstract partial class BaseImportDataResultDeployer
	{
		protected BaseImportDataResultDeployer(ImportDataDeployParams deployParams)
		{
			DeployParams = deployParams;
		}

		public ImportDataDeployParams DeployParams { get; private set; }

		public virtual object Deploy(object resultObject, bool afterAsync = true)
		{
			return resultObject;
		}
	}
}
