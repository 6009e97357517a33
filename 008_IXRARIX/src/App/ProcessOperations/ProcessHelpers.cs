/*
 * Builds a RaldaVia process for the base-object fetch on the given connection and passes it three
 * named settings. It then hands the process and the id list to one asynchronous call and awaits
 * it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace App.ProcessOperations
{
    public static class ProcessHelpers
    {
        private async static Task FetchBaseObjectsAsync(RaldaVia.Common.ConnectionDescriptor connection, string overWriteValue, int tempTableMode, System.Data.IsolationLevel isolationLevel, System.Collections.Generic.List<int> ids)
        {
            var process = new RaldaVia.Common.Process("BaseObjectFetchProcessName", connection);
            dcdf30033fab44ae92bcf05adfcb0801.aha.inw(process, "OverWriteParamName", overWriteValue);
            dcdf30033fab44ae92bcf05adfcb0801.aha.inw(process, "TempTableMode", tempTableMode);
            dcdf30033fab44ae92bcf05adfcb0801.aha.inw(process, "IsolationLevel", isolationLevel);

            // The three settings are attached before this await, so the process already holds them
            // when it is passed along with the ids.
            await dcdf30033fab44ae92bcf05adfcb0801.csy.ptz(process, ids);
        }
    }
}
