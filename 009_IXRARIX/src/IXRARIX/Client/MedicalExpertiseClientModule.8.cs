/*
 * Adds five commands to the nomenclature command list inherited from the base module, each pairing
 * a command name with a dotted target name.
 */
using RaldaVia.Client;
using RaldaVia.Commands;
using System.Collections.Generic;

namespace IXRARIX.Client
{
    internal class MedicalExpertiseClientModule : ClientModuleBase, IClientModule, IModuleInitializer, INomenclatureCommandProvider
    {
        public override List<NomenclatureCommand> GetNomenclatureCommands()
        {
            // The base list is the starting point, so inherited commands come first and the new
            // ones are appended after them.
            List<NomenclatureCommand> NomenclatureCommands = base.GetNomenclatureCommands();

            // Both re-expertise commands share one target name.
            NomenclatureCommands.Add(new NomenclatureCommand("AddToReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            NomenclatureCommands.Add(new NomenclatureCommand("DropFromReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));

            // Each delete command names its own target.
            NomenclatureCommands.Add(new NomenclatureCommand("DeleteMedicalRequestItemErrors", "IES.MEDICAL_REQUEST_ITEM"));
            NomenclatureCommands.Add(new NomenclatureCommand("DeleteMedicalRequestSubItemErrors", "IES.MEDICAL_REQUEST_SUBITEM"));
            NomenclatureCommands.Add(new NomenclatureCommand("DeleteSankPreviewMedicalError", "IES.MEDICAL_ERROR"));

            return NomenclatureCommands;
        }
    }
}
