// Stand-in for the framework's client picker (GEst.Client.CommonClient.UIHelper.CreateObject): the described
// list shown modally (COMMAND_OPEN_LIST), answering the object chosen in it, or null.
using GEst.UI.Common;
using RaldaVia.Common;

namespace GEst.Client.CommonClient
{
    public static partial class UIHelper
    {
        public static object CreateObject(FormDescriptor list)
        {
            var process = new Process("COMMAND_OPEN_LIST");
            process.SetParameterValue("ListParams", list);
            object chosen = process.Run()[process];
            return chosen is System.Windows.Forms.Form ? null : chosen;
        }
    }
}
