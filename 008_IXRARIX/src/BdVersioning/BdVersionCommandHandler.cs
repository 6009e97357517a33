/*
 * Adds a GetBDVersion command to the base command list and answers it by writing the formatted
 * database version into the output. Every other command is handed to the forwarder.
 */
namespace BdVersioning {
    public class BdVersionCommandHandler : CommandProviderBase {
        public override System.Collections.Generic.List<ActionDescriptor> GetCommands() {
            System.Collections.Generic.List<ActionDescriptor> commands = AppServices.CommandRegistry.GetBaseCommands(this);
            commands.Add(new ActionDescriptor("GetBDVersion", (string)null));
            return commands;
        }

        public override void ProcessRequest(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output) {
            if (AppServices.TextMatcher.Matches(AppServices.ProcessNames.GetCommandName(process), "GetBDVersion")) {
                System.Version version = AppServices.VersionInfo.GetDbVersion();
                AppServices.ResponseWriter.WriteResult(output, process, AppServices.VersionFormatter.Format(version));
                // Returning here keeps a handled GetBDVersion request from also being forwarded.
                return;
            }
            AppServices.ProcessForwarder.Forward(this, process, output);
        }
    }
}
