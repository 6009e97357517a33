/*
 * Builds the action list for medical expertise files: it takes the actions the registry holds for
 * this provider, then appends a fixed set of named actions.
 */
using System.Collections.Generic;


namespace MedicalExpertise
{
    using ActionModel;

    /// <summary>
    /// Действия сущности Медико-экспертные файлы
    /// </summary>
	internal class MedicalExpertiseActions : ActionProviderBase
    {
        public override List<Funq> GetActions()
        {
            // The fixed entries below go after the registry's own, and nothing checks for names
            // already present.
            var r = ProcessHost.ActionRegistry.GetActions(this);

            r.Add(new Funq("MedicalExpertiseProcess", null));
            r.Add(new Funq("MedicalExpertiseCancel", null));
            r.Add(new Funq("MedicalExpertiseDelete", null));
            r.Add(new Funq("CreateAccomplished", null));
            r.Add(new Funq("MedicalExpertiseSelectAllReestrs", null));

            r.Add(new Funq("SelectItem", null));
            r.Add(new Funq("UnselectItem", null));

            r.Add(new Funq("NewSelection", null));
            r.Add(new Funq("NewSelectionMain", null));
            // This is the only entry whose second argument is not null.
            r.Add(new Funq("CreateMedicalExpertiseByFilter", "IES.MEDICAL_EXPERTISE_FOLDER"));
            return r;
        }
    }
}
