/*
 * Fetches a BaseObject asynchronously by running a named fetch process on it. The overwrite,
 * temp-table and isolation-level choices reach the process as parameters, the token is passed on
 * as given, and the returned task completes when RunProcessAsync finishes.
 */
using System;
using GEst.Common;
using RaldaVia.Server.ProcessTaskExtensions;

using System.Threading.Tasks;
using System.Threading;
using RaldaVia.Common;
using System.Data;

namespace IXRARIX.Server.Extensions
{
	public static class BaseObjectExtensions
	{
		/// <summary>
		/// Асинхронный процесс извлечения объекта
		/// </summary>
		/// <param name="overwrite">Перезаписать локально измененные данные данными с сервера</param>
		/// <param name="token">Токен отмены</param>
		public static async Task FetchObjectAsync(this BaseObject obj, bool overwrite, bool tempTableMode = false, IsolationLevel iso = IsolationLevel.Unspecified, CancellationToken? token = null)
		{
			Process fetchProcess = new Process("BaseObjectFetchProcessName", obj);
			fetchProcess.SetParameterValue("OverWriteParamName", overwrite);
			fetchProcess.SetParameterValue("TempTableMode", tempTableMode);
			fetchProcess.SetParameterValue("IsolationLevel", iso);
			await fetchProcess.RunProcessAsync(token);
		}
	}
}
