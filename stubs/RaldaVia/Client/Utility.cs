// Stand-in for the framework's client utilities (RaldaVia.Client.Utility): showing a form in the main
// window and the server app's version, asked of the server by a process.
using System.Windows.Forms;
using GEst.UI.Common;
using RaldaVia.Common;

namespace RaldaVia.Client
{
    public static partial class Utility
    {
        /// <summary>Shows a form (a window, or a panel put in a window) in the main window, or modally.
        /// A modal list answers its chosen object; otherwise the window is answered.</summary>
        public static object ShowForm(Form main, IForm form, IForm owner, bool modal)
        {
            Form host = form as Form;
            if (host == null)
            {
                Control panel = (Control)form;
                host = new Form { Text = TitleOf(form), ClientSize = panel.Size };
                panel.Dock = DockStyle.Fill;
                host.Controls.Add(panel);
            }
            if (modal)
            {
                host.ShowDialog((IWin32Window)(owner as Control) ?? main);
                return form is GEst.UI.StandardListForm ? ((GEst.UI.StandardListForm)form).SelectedObject : host.DialogResult;
            }
            if (main != null && main.IsMdiContainer && !main.IsDisposed)
                host.MdiParent = main;
            host.Show();
            return host;
        }

        static string TitleOf(IForm form)
        {
            object data = form.Data;
            if (data is DatabaseObjectInfo)
                return ((DatabaseObjectInfo)data).method().ToString();
            return data == null ? form.GetType().Name : data.GetType().Name + " " + data;
        }

        /// <summary>The server app's version, answered by its GetServerVersion process.</summary>
        public static string ServerVersion
        {
            get
            {
                var process = new Process("GetServerVersion");
                return System.Convert.ToString(process.Run()[process]);
            }
        }

        /// <summary>The server machine's system, answered (as "System") by its GetServerVersion process.</summary>
        public static string ServerSystemVersion
        {
            get { return System.Convert.ToString(new Process("GetServerVersion").Run()["System"]); }
        }
    }
}
