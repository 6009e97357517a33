/*
 * Builds the module's command list by taking the catalog's default commands and appending five
 * more, each given a command name and a dotted identifier string.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using RaldaVia.Client;
using GEst.Client.ClientModules;

using RaldaVia.Common;
using RaldaVia.Client.Controls;
using RaldaVia.Common.Settings;
using RaldaVia.Client.DataViewTools;
using RaldaVia.Common.Enums;
using RaldaVia.Client.WinHostableControls;

namespace ReExpertise
{
    internal class ReExpertiseErrorModule : ClientModuleBase, ILoadableClientModule, IClientModule, IReExpertiseCommands
    {
        public override List<CommandDescriptor> GetCommands()
        {
            // The catalog's default list for this module comes first, and the additions below are
            // appended to it.
            var result = CommandCatalog.GetDefaultCommands(this);
            // Adding to and dropping from re-expertise are registered with the same identifier
            // string.
            result.Add(new CommandDescriptor("AddToReExpertise", "IXRARIX.SCHET_SLUCH_ACCOMPLISHED"));
            result.Add(new CommandDescriptor("DropFromReExpertise", "IXRARIX.SCHET_SLUCH_ACCOMPLISHED"));
            result.Add(new CommandDescriptor("DeleteMedicalRequestItemErrors", "IXRARIX.MEDICAL_REQUEST_ITEM"));
            result.Add(new CommandDescriptor("DeleteMedicalRequestSubItemErrors", "IXRARIX.MEDICAL_REQUEST_SUBITEM"));
            result.Add(new CommandDescriptor("DeleteSankPreviewMedicalError", "IXRARIX.MEDICAL_ERROR"));
            return result;
        }
    }
}
