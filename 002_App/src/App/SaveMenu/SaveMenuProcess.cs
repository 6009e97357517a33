/*
 * Adds a "Save" step to the base menu items and, at the Start stage of an event, casts the process
 * tag to DeleteAction, which throws InvalidCastException when the tag is another non-null type.
 */
using System.Collections.Generic;

using RaldaVia.Common;

namespace App.SaveMenu
{
    class SaveMenuProcess : ImportTaskBase
    {
        public override List<ImportStep> GetMenuItems()
        {
            List<ImportStep> allObjectCfgs = base.GetMenuItems();
            allObjectCfgs.Add(new ImportStep("Save", (string)null));
            return allObjectCfgs;
        }

        public override void HandleEvent(OutputStage stage, Process process, ProcessOutput processOutput)
        {
            if (stage == OutputStage.Start)
            {
                DeleteAction exitAction = (DeleteAction)process.Tag;
            }
        }
    }
}
