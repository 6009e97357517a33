/*
 * Adds a "Save" entry to the inherited menu items. In the Before stage of a command, it casts the
 * parent process's start object to ProcessData.
 */
using System.Collections.Generic;
using RaldaVia.Common;

namespace Persistence
{
	internal class SaveProcess : ProcessBase
	{
		public override List<ProcessEntry> GetMenuItems()
		{
			List<ProcessEntry> items = base.GetMenuItems();
			items.Add(new ProcessEntry("Save", null));
			return items;
		}

		public override void HandleCommand(ActionKind currentStage, Process parentProcess, ProcessOutput output)
		{
			if (currentStage == ActionKind.Before)
			{
				ProcessData processData = (ProcessData)parentProcess.StartObject;
			}
		}
	}
}
