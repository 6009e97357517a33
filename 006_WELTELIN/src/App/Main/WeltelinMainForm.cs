/*
 * Application main window built on the shared MainForm. The constructor sets the icon, name and
 * title. OnStart retitles the window with this work machine's settings folder and then installs
 * the WELTELIN command handler. ShowAbout opens the about dialog modally.
 */
using System.Drawing;
using System.Windows.Forms;

using RaldaVia.Common;
using GEst.UI.Common;
using GEst.UI;

using RaldaVia.Client.UserInterface;
using RaldaVia.Entities.Settings;
using WELTELIN.Entities;
using WELTELIN.Client;
using App.About;

namespace App.Main
{
	public class WeltelinMainForm : RaldaVia.Client.UserInterface.MainForm
    {
		public WeltelinMainForm()
		{
		    System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WeltelinMainForm));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MainForm";
			this.Text = "WELTELIN";
			this.ApplicationName = "WELTELIN";
		}
		
        protected override void OnStart()
        {
            base.OnStart();
            this.Text = string.Format("ФИАС | {0}", WELTELIN.Entities.Int.Settings.Base.SettingsFolder(RaldaVia.Entities.Int.VC_Settings.WorkMachine.GUID));
            // Installed after base.OnStart, so list commands go through the WELTELIN handler from here
            // on.
            GEst.UI.UserInterface.ClientCommandUIHandler.CommandUIHandler = new WELTELINClientCommandUIHandler();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        protected override void ShowAbout()
        {
            // The using block disposes the dialog once ShowDialog returns, since a form shown
            // modally is not disposed when it closes.
            using (AboutForm boxForm = new AboutForm())
            {
                boxForm.ShowDialog(this);
            }
        }
    }
}
