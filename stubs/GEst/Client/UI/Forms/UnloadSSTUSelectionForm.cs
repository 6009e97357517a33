// Stand-in for the framework's selection window of the cards unloaded to the federal complaints service SSTU
// (GEst.Client.UI.Forms.UnloadSSTUSelectionForm): an outside service, not rebuilt; the window shows under its
// title and unloads nothing.
using System.Windows.Forms;

namespace GEst.Client.UI.Forms
{
    public partial class UnloadSSTUSelectionForm : Form
    {
        public UnloadSSTUSelectionForm(string title)
        {
            Text = title;
            Controls.Add(new Label { Text = "Сервис ССТУ недоступен", Dock = DockStyle.Fill });
        }

        public DialogResult Run()
        {
            return ShowDialog();
        }
    }
}
