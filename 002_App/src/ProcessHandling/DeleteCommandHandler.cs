/*
 * Sends a "Delete" change notification, keyed by the process, when a process with a delete action
 * reaches the stage before saving.
 */
using __n70809971583d986dc9395827;
using __n327032937d9688a59bd1e91c;
using bc236095b93945d1af8003ffa555f66b;
using RaldaVia.Common;

namespace ProcessHandling
{
	internal class DeleteCommandHandler : ImportTaskBase
	{
		public override void HandleOutput(OutputStage f, Process s, ProcessOutput @as)
		{
			// Every other stage or action is ignored.
			if (f == OutputStage.OnBeforeSave && ActionResolver.GetAction(s) is DeleteAction)
			{
				_ = (DeleteAction)ActionResolver.GetAction(s);
				{
					ChangeNotifier.Notify(ProcessKeys.GetKey(s), "Delete");
				}
			}
		}
	}
}
