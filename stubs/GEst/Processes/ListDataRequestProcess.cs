// Stands in for the framework's list data request (GEst.Processes.ListDataRequestProcess) and its server handler: a
// query run on the server for one page of objects (its Offset and Top), with the count of all the objects when asked.
using System.Collections.Generic;
using GEst.Common;
using GEst.Expression;
using RaldaVia.Common;

namespace GEst.Processes
{
	public static partial class ListDataRequestProcess
	{
		public const string Name = "LIST_DATA_REQUEST";

		public enum QMType { CreateQueryManage }

		public static Process Create(QMType type, Query query, bool needCount, object parameters, object context)
		{
			var process = new Process(Name, query);
			process.SetParameterValue("QMType", type);
			process.SetParameterValue("NeedCount", needCount);
			return process;
		}
	}

	public partial class ListDataRequestHandler : BaseHandler
	{
		public override List<ProcessKey> GetProcessKeys()
		{
			var keys = base.GetProcessKeys();
			keys.Add(new ProcessKey(ListDataRequestProcess.Name, null));
			return keys;
		}

		public override void Execute(Process process, ProcessOutput processOutput)
		{
			var query = (Query)process.Object;
			processOutput[process] = query.Run();
			if (true.Equals(process.GetParameterValue("NeedCount")))
			{
				var all = new Query(query.EntityName) { Condition = query.Condition };
				processOutput["RequestCountParam"] = all.Run().Count;
			}
		}
	}
}
