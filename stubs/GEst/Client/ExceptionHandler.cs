// Stand-in for the framework's client error handler (GEst.Client.ExceptionHandler): logs the exception and
// shows it to the user (RaldaViaLogManager).
using System;

namespace GEst.Client
{
	public static partial class ExceptionHandler
	{
		public static void Catch(Exception ex)
		{
			RaldaVia.Logging.RaldaViaLogManager.LogException(ex);
		}
	}
}
