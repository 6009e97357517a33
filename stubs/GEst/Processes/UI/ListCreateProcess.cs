// Stand-in for the framework's client process GEst.Processes.UI.ListCreateProcess: creating a new
// object of an entity from its list form, made as a process carrying the entity, the flag and the
// command context.
using RaldaVia.Common;

namespace GEst.Processes.UI
{
	public static partial class ListCreateProcess
	{
		public const string Name = "ListCreateProcess";
		public const string pEntity = "Entity";
		public const string pOpenForm = "OpenForm";
		public const string pContext = "Context";

		public static Process Create(string entity, bool openForm, string context)
		{
			var process = new Process(Name);
			process.SetParameterValue(pEntity, entity);
			process.SetParameterValue(pOpenForm, openForm);
			process.SetParameterValue(pContext, context);
			return process;
		}
	}
}
