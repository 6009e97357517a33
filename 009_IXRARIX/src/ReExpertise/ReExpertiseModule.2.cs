/*
 * Adds five operations to the list that the base module provides, each pairing an operation name
 * with a second string. Callers get the base entries first, then these, in the order written.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using GEst.Client.ClientModules;
using IXRARIX.Entities;

using RaldaVia.Entities;
using RaldaVia.Entities.Reference;
using RaldaVia.Entities.Filter;
using RaldaVia.Client;

namespace ReExpertise
{
    internal class ReExpertiseModule : RaldaVia.Client.ClientModuleBase, ILoadableClientModule, IClientModule, ef97db7496754e2595948316d45cf378.IOperationSource
    {
        public override List<__n2c0b3cbe32dfa16af087d358.ModuleOperation> GetReExpertiseItems()
        {
            // Starting from the base result keeps every inherited operation and keeps it ahead of
            // the ones added here.
            List<__n2c0b3cbe32dfa16af087d358.ModuleOperation> messages = base.GetReExpertiseItems();
            // The add and drop operations share the same second argument.
            messages.Add(new __n2c0b3cbe32dfa16af087d358.ModuleOperation("AddToReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            messages.Add(new __n2c0b3cbe32dfa16af087d358.ModuleOperation("DropFromReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            // Each of the three delete operations names a different second argument.
            messages.Add(new __n2c0b3cbe32dfa16af087d358.ModuleOperation("DeleteMedicalRequestItemErrors", "IES.MEDICAL_REQUEST_ITEM"));
            messages.Add(new __n2c0b3cbe32dfa16af087d358.ModuleOperation("DeleteMedicalRequestSubItemErrors", "IES.MEDICAL_REQUEST_SUBITEM"));
            messages.Add(new __n2c0b3cbe32dfa16af087d358.ModuleOperation("DeleteSankPreviewMedicalError", "IES.MEDICAL_ERROR"));
            return messages;
        }
    }
}
