// Stands in for the framework's client-side message box (GEst.Common.ClientMessageBoxInfo.Show): asks the user on the
// client through Windows Forms' MessageBox, whose button, icon and result values the GEst.Common.UI enums share.
namespace GEst.Common
{
    public partial class ClientMessageBoxInfo
    {
        public static GEst.Common.UI.DialogResult Show(string text, string caption, GEst.Common.UI.MessageBoxButtons buttons, GEst.Common.UI.MessageBoxIcon icon)
        {
            return (GEst.Common.UI.DialogResult)System.Windows.Forms.MessageBox.Show(text, caption,
                (System.Windows.Forms.MessageBoxButtons)buttons, (System.Windows.Forms.MessageBoxIcon)icon);
        }
    }
}
