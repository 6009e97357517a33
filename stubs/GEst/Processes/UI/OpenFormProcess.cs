// Stand-in for the framework's open-form and open-list processes (GEst.Processes.UI): a client process
// that shows a form in the main window, and a modal pick of an object from an entity's list.
using GEst.Common.UI;
using GEst.UI;
using GEst.UI.Common;
using RaldaVia.Client;
using RaldaVia.Client.UserInterface;
using RaldaVia.Common;

namespace GEst.Processes.UI
{
    public static partial class OpenFormProcess
    {
        /// <summary>A COMMAND_OPEN_FORM process for the form; run, it shows the form.</summary>
        public static Process Create(IForm form)
        {
            return new Process("COMMAND_OPEN_FORM", form);
        }
    }

    public static partial class OpenListProcess
    {
        /// <summary>Shows the entity's list modally and answers the chosen object, or null.</summary>
        public static object OpenListModal(StandardListFormParameters parameters)
        {
            var list = new StandardListForm { Parameters = parameters };
            return Utility.ShowForm(MainForm.Form, list, null, true);
        }
    }
}
