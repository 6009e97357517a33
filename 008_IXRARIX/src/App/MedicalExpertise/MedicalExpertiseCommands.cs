/*
 * Returns the inherited command list with ten medical expertise descriptors appended by name.
 */
using System.Collections.Generic;

namespace App.MedicalExpertise
{
    internal class MedicalExpertiseCommands : CommandProviderBase
    {
        public override List<CommandDescriptor> GetCommands()
        {
            // Starting from the base list keeps the inherited commands, and each Add below appends
            // after them, so callers get both sets.
            var list = base.GetCommands();
            list.Add(new CommandDescriptor("MedicalExpertiseProcess", null));
            list.Add(new CommandDescriptor("MedicalExpertiseCancel", null));
            list.Add(new CommandDescriptor("MedicalExpertiseDelete", null));
            list.Add(new CommandDescriptor("MedicalExpertiseSelectAllReestrs", null));
            // This entry and CreateMedicalExpertiseByFilter are the only ones given a second
            // argument; every other descriptor passes null.
            list.Add(new CommandDescriptor("RecalcWithChanges", "IES.SCHET"));
            list.Add(new CommandDescriptor("SelectItem", null));
            list.Add(new CommandDescriptor("UnselectItem", null));
            list.Add(new CommandDescriptor("NewSelection", null));
            list.Add(new CommandDescriptor("NewSelectionMain", null));
            list.Add(new CommandDescriptor("CreateMedicalExpertiseByFilter", "IES.MEDICAL_EXPERTISE_FOLDER"));
            return list;
        }
    }
}
