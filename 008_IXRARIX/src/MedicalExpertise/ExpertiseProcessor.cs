/*
 * Builds a process handler's command menu by taking the default command list for this handler from
 * a shared factory and appending process-specific commands in a fixed order.
 */
namespace MedicalExpertise
{
    using System.Collections.Generic;

    internal class ExpertiseProcessor : ProcessHandlerBase
    {
        /// <summary>
        /// &lt;ru&gt;Перечень доступных команд для реализации процесса&lt;/ru&gt;
        /// </summary>
        public override List<CommandItem> GetMenuItems()
        {
            // The handler passes itself to the factory, and the commands added below go after the
            // defaults in the list it returns.
            List<CommandItem> result = DenialServices.CommandFactory.GetDefaultCommands(this);

            result.Add(new CommandItem("MedicalExpertiseProcess", null));
            result.Add(new CommandItem("MedicalExpertiseCancel", null));
            result.Add(new CommandItem("MedicalExpertiseDelete", null));
            result.Add(new CommandItem("MedicalExpertiseSelectAllReestrs", null));
            // This is the only added command given a non-null second argument.
            result.Add(new CommandItem("RecalcWithChanges", "IES.SCHET"));
            result.Add(new CommandItem("SelectItem", null));
            result.Add(new CommandItem("UnselectItem", null));
            result.Add(new CommandItem("NewSelection", null));
            result.Add(new CommandItem("NewSelectionMain", null));

            return result;
        }
	}
}
