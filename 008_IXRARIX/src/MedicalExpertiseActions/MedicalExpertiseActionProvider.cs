/*
 * Builds the list of actions this provider exposes: the factory's default actions, followed by
 * medical expertise, selection and recalculation entries.
 */
using System.Collections.Generic;
using Actions;
using ProcessHost;
using Providers;

namespace MedicalExpertiseActions
{
    class MedicalExpertiseActionProvider : ActionProviderBase
    {
        public override List<ActionDescriptor> GetActions()
        {
            // Starts from the factory's default list for this provider, so every entry added below
            // follows the defaults.
            List<ActionDescriptor> list = ActionListFactory.CreateDefaultActions(this);
            list.Add(new ActionDescriptor("MedicalExpertiseProcess", null));
            list.Add(new ActionDescriptor("MedicalExpertiseCancel", null));
            list.Add(new ActionDescriptor("MedicalExpertiseDelete", null));
            list.Add(new ActionDescriptor("MedicalExpertiseSelectAllReestrs", null));
            // The only entry here whose second argument is not null.
            list.Add(new ActionDescriptor("RecalcWithChanges", "IES.SCHET"));
            list.Add(new ActionDescriptor("SelectItem", null));
            list.Add(new ActionDescriptor("UnselectItem", null));
            list.Add(new ActionDescriptor("NewSelection", null));
            list.Add(new ActionDescriptor("NewSelectionMain", null));
            return list;
        }
    }
} 
