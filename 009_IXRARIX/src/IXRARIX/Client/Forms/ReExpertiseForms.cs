// The re-expertise module's selection form ("Создать отбор по ..."); no file held it. The list of the
// entity's objects (acts' items, accomplished cases or cases) under the command's caption.
using GEst.UI;

namespace IXRARIX.Client
{
    public class SchetSelectionForm : StandardListForm
    {
        public SchetSelectionForm(string entity, string caption)
        {
            Parameters = new GEst.Common.UI.StandardListFormParameters { Entity = entity, Title = caption, MultiSelect = true };
        }
    }
}
