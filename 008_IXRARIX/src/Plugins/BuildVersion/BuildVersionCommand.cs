/*
 * Adds a GetBDVersion command to the plugin's base command list and answers it by writing the
 * formatted database version into the process output, passing every other command to the default
 * handler.
 */
namespace Plugins.BuildVersion
{
    public class BuildVersionCommand : CommandPluginBase
    {
        public override System.Collections.Generic.List<CommandDescriptor> GetCommands()
        {
            System.Collections.Generic.List<CommandDescriptor> essentialOperations = AppServices.CommandRegistry.GetBaseCommands(this);
            // Appended after the base commands, so the returned list holds those entries plus this
            // one.
            essentialOperations.Add(new CommandDescriptor("GetBDVersion", (string)null));
            return essentialOperations;
        }

        public override void Execute(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            // Only GetBDVersion is handled here; the base commands fall through to the else
            // branch.
            if (AppServices.CommandMatcher.Matches(AppServices.ProcessNames.GetCommandName(process), "GetBDVersion"))
            {
                System.Version bdVersion = AppServices.VersionProvider.GetDatabaseVersion();
                AppServices.ResultWriter.WriteResult(output, process, AppServices.VersionFormatter.Format(bdVersion));
            }
            else
            {
                AppServices.DefaultHandler.Execute(this, process, output);
            }
        }
    }

}
