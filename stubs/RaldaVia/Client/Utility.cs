// Stand-in for the framework's client utilities (RaldaVia.Client.Utility): showing a form in the main
// window, an object's commands as menu items (a form's toolbar, a list's context menu) and the server app's
// version, asked of the server by a process.
using System.Windows.Forms;
using GEst;
using GEst.Common;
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
            AddCommands(host, form);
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

        /// <summary>A toolbar with the object's own commands; a data form
        /// saves what it shows through its own Save (a read-only one has nothing to save).</summary>
        static void AddCommands(Form host, IForm form)
        {
            var data = form.Data as BaseObject;
            if (data == null)
                return;
            var bar = new ToolStrip { Dock = DockStyle.Top, Name = "Commands" };
            AddCommands(bar.Items, data, null, CommandsRequestType.Toolbar, form as RaldaViaDataForm);
            if (bar.Items.Count > 0)
                host.Controls.Add(bar);
        }

        /// <summary>A right click on a row of the list shows the row object's commands in the context (a list window's,
        /// a form's child list); once one has run, or failed, afterRun (if any) follows.</summary>
        internal static void AddContextCommands(ListView rows, System.Func<string> context, System.Action afterRun)
        {
            rows.ContextMenuStrip = new ContextMenuStrip();
            rows.ContextMenuStrip.Opening += (sender, e) =>
            {
                ToolStripItemCollection items = rows.ContextMenuStrip.Items;
                items.Clear();
                var data = rows.SelectedItems.Count == 0 ? null : rows.SelectedItems[0].Tag as BaseObject;
                if (data != null)
                    AddCommands(items, data, context(), CommandsRequestType.ListContextMenu, null, afterRun);
                e.Cancel = items.Count == 0;
            };
        }

        /// <summary>An item per command of the object in the context, each running its process on the object (a form's
        /// toolbar, a list's context menu): the standard open, new and delete are left out (a list's own buttons open and
        /// create), save is the data form's given.</summary>
        internal static void AddCommands(ToolStripItemCollection items, BaseObject data, string context, CommandsRequestType requestType, RaldaViaDataForm dataForm, System.Action afterRun = null)
        {
            foreach (Command command in data.GetCommands(context, requestType))
            {
                var processCommand = command as ProcessCommand;
                if (processCommand == null || processCommand.ProcessName == BaseObject.OpenFormCommandName
                    || processCommand.ProcessName == BaseObject.NewObjectCommandName || processCommand.ProcessName == BaseObject.DeleteObjectCommandName)
                    continue;
                if (processCommand.ProcessName == BaseObject.SaveProcessName)
                {
                    if (dataForm != null && !dataForm.ForceReadOnly)
                        items.Add(command.Caption, null, delegate { dataForm.Save(); });
                    continue;
                }
                // once the command ran, or failed on the server: it may have changed its object
                items.Add(command.Caption, null, delegate { try { new Process(processCommand.ProcessName, data).Run(); } finally { afterRun?.Invoke(); } });
            }
        }

        static string TitleOf(IForm form)
        {
            object data = form.Data;
            if (data is DatabaseObjectInfo)
                return ((DatabaseObjectInfo)data).method().ToString();
            return data == null ? form.GetType().Name : data.GetType().Name + " " + data;
        }

        static string serverSystem = "";

        /// <summary>The server app's version, answered by its GetServerVersion process, asked of the server app itself: an error it
        /// answers is thrown, not also shown by the client's answer taking.</summary>
        public static string ServerVersion
        {
            get
            {
                var process = new Process("GetServerVersion");
                ProcessOutput output = RemoteServer.Execute(process);
                if (output.Errors.Count > 0)
                    throw new System.InvalidOperationException(output.Errors[0]);
                serverSystem = System.Convert.ToString(output["System"]);
                return System.Convert.ToString(output[process]);
            }
        }

        /// <summary>The server machine's system, as the last GetServerVersion answered ("System").</summary>
        public static string ServerSystemVersion
        {
            get { return serverSystem; }
        }
    }
}
