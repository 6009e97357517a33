/*
 * Builds the actions the module exposes: the helper's default set for this module, followed by
 * five extra actions, each paired with a target name string.
 */
namespace Expertise {
    using System.Windows.Forms;
    using System.Collections.Generic;
    using RaldaVia.Entities;
    using RaldaVia.Client;
    using RaldaVia.Client.WELTELIN;
    using RaldaVia.Client.Servicies;
    using RaldaVia.Client.SD;
    using RaldaVia.Common.Json;
    internal partial class ExportClientModule : RaldaVia.Client.ClientModuleBase, GEst.Client.ClientModules.ILoadableClientModule, GEst.Client.ClientModules.IClientModule, IActionProvider {

        public override List<ActionDefinition> GetActionDefinitions() {
            // The defaults come first, and the extra entries are appended after them in the
            // returned list.
            List<ActionDefinition> l = ActionDefinitionHelper.GetDefaultActionDefinitions(this);
            // Для повторных экспертиз.
            l.Add(new ActionDefinition("AddToReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            // Add and drop share one target name.
            l.Add(new ActionDefinition("DropFromReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            // Обнуление ошибок по случаю
            l.Add(new ActionDefinition("DeleteMedicalRequestItemErrors", "IES.MEDICAL_REQUEST_ITEM"));
            // Items and sub-items each get their own reset action and target name.
            l.Add(new ActionDefinition("DeleteMedicalRequestSubItemErrors", "IES.MEDICAL_REQUEST_SUBITEM"));
            // Удаление ошибки СМО
            l.Add(new ActionDefinition("DeleteSankPreviewMedicalError", "IES.MEDICAL_ERROR"));
            return l;
        }
    }
}
