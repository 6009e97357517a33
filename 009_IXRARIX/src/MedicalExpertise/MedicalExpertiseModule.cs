/*
 * Extends the module's inherited operation list with five command bindings, each pairing a command
 * name with the entity it acts on, so callers receive the base operations followed by these.
 */
#region using

using GEst.Client.ClientModules;
using OperationModels;
using RaldaVia.Client;
using RaldaVia.Entities;

namespace MedicalExpertise {
#endregion
    #region ProgramSystemUnitBaseCode

    internal partial class MedicalExpertiseModule : ClientModuleBase, ILoadableClientModule, IClientModule, IClientModule2
    {
        #region EPI_4759
        public override System.Collections.Generic.List<CommandBinding> GetOperations()
        {
            // Starts from the base result so inherited operations stay in the list, with the new
            // bindings appended after them.
            var result = base.GetOperations();
            result.Add(new CommandBinding("AddToReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            result.Add(new CommandBinding("DropFromReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            result.Add(new CommandBinding("DeleteMedicalRequestItemErrors", "IES.MEDICAL_REQUEST_ITEM"));
            result.Add(new CommandBinding("DeleteMedicalRequestSubItemErrors", "IES.MEDICAL_REQUEST_SUBITEM"));
            result.Add(new CommandBinding("DeleteSankPreviewMedicalError", "IES.MEDICAL_ERROR"));
            return result;
        }
        #endregion
    }
    #endregion
}
