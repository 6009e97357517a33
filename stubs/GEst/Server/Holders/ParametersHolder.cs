// Stand-in for the framework's server parameters holder (GEst.Server.Holders.ParametersHolder, and the process
// name RaldaVia.Common.StandartNames.SendLocalParametersToServer): the values of the request parameters that
// criteria name by a step (CURRENT_DATE, and the local parameters the client sends by that process as a
// dictionary of name and value).
using System;
using System.Collections;
using System.Collections.Generic;
using GEst.Common;
using GEst.Expression;
using RaldaVia.Common;

namespace RaldaVia.Common
{
	public static partial class StandartNames
	{
		public const string SendLocalParametersToServer = "SendLocalParametersToServer";
	}
}

namespace GEst.Server.Holders
{
	public partial class ParametersHolder : GEst.Common.Holders.ParametersHolder
	{
		public static readonly StepString StepCurrentDate = new StepString("CURRENT_DATE");

		private readonly Dictionary<string, object> localParameters = new Dictionary<string, object>();

		public override List<ProcessKey> GetProcessKeys()
		{
			return new List<ProcessKey> { new ProcessKey(StandartNames.SendLocalParametersToServer, null) };
		}

		/// <summary>The value of a request parameter; null when none is known by that step.</summary>
		public virtual object GetRequestAttribute(ILexem step)
		{
			if (object.Equals(step, StepCurrentDate))
				return DateTime.Today;
			object value;
			lock (localParameters)
				return step is Step s && localParameters.TryGetValue(s.Name, out value) ? value : null;
		}

		/// <summary>Keeps the local parameters that the client sends (the process's object, name to value).</summary>
		public override void Prepare(Process process, ProcessOutput processOutput)
		{
			if (process.Name == StandartNames.SendLocalParametersToServer && process.Object is IDictionary values)
				lock (localParameters)
					foreach (DictionaryEntry entry in values)
						localParameters[entry.Key.ToString()] = entry.Value;
		}
	}
}
