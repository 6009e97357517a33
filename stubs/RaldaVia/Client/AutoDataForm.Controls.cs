// Stand-in for the framework's generated data form (RaldaVia.Client.AutoDataForm), the members a module uses to
// reach its controls before the form shows (ShowPrimaryKey: the key field gets a box too): InitControls builds them for the shown object, GetControlByAttrName
// finds the one bound to an attribute.
using System.Windows.Forms;
using GEst.Common;

namespace RaldaVia.Client
{
    public partial class AutoDataForm
    {
        public bool ShowPrimaryKey { get; set; }

        /// <summary>Builds the controls (once) for the shown object of the store given.</summary>
        public void InitControls(Apartment apartment)
        {
            if (ConnectedControls.Count == 0 && Controls.Count == 0)
                CustomInitControls();
        }

        /// <summary>The control bound to the attribute, or null when the form has none.</summary>
        public Control GetControlByAttrName(string attributeName)
        {
            Control[] found = Controls.Find(attributeName, true);
            return found.Length == 0 ? null : found[0];
        }
    }
}
