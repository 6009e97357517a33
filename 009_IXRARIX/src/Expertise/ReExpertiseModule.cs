/*
 * Declares a client module that builds its list of action descriptors by taking the list returned
 * for this module and appending five entries, each pairing an action name with an entity name
 * string.
 */
namespace Expertise {
    using System.Collections.Generic;
    using RaldaVia.Client;

    #region Class ReExpertiseModule

    internal class ReExpertiseModule : ClientModuleBase, IDescriptorProvider
    {
        public override List<ActionDescriptor> __nf13d57b72880fd3073844564()
        {
            List<ActionDescriptor> h = fo.aeh.msk(this);
            // The two entries added here share one entity string, unlike the three that follow.
            h.Add(new ActionDescriptor("AddToReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            h.Add(new ActionDescriptor("DropFromReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            h.Add(new ActionDescriptor("DeleteMedicalRequestItemErrors", "IES.MEDICAL_REQUEST_ITEM"));
            h.Add(new ActionDescriptor("DeleteMedicalRequestSubItemErrors", "IES.MEDICAL_REQUEST_SUBITEM"));
            h.Add(new ActionDescriptor("DeleteSankPreviewMedicalError", "IES.MEDICAL_ERROR"));
            return h;
        }
    }

    #endregion
}
