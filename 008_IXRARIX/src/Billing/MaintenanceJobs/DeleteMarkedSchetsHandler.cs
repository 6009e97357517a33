/*
 * When the process command is "DeleteMarkedSchets", calls the stored procedure
 * sp_DeleteMarkedSchets with no parameters. Any other command does nothing.
 */
using System;

namespace Billing.MaintenanceJobs
{
	///<summary>
	///Процесс, который удаляет счета, помеченные на удаление.
	///</summary> 
	internal class DeleteMarkedSchetsHandler : ValidationCore.ProcessBase
	{
		///<inheritdoc/>
		public override void Execute( RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput )
		{
			if( process.Command == "DeleteMarkedSchets" )
			{
				try
				{
					DataAccess.ExecuteNonQuery( DataAccess.CreateProcedureCommand( "sp_DeleteMarkedSchets", null ) );
				}
				catch( Exception ex )
				{
					// A failure is only logged at Fail level and never rethrown, so the process
					// reports no error to its caller.
					RaldaVia.Logger.Main.Write( ex.ToString( ), "DeleteMarkedSchets", RaldaVia.Common.Logging.LogLevel.Fail );
				}
			}
		}
	}
}
