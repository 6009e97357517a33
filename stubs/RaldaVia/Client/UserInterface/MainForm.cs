// Stand-in for the framework's client main window (RaldaVia.Client.UserInterface.MainForm): an MDI
// window whose menu is built from the loaded client modules' commands, with a Help/About entry.
using System;
using System.Configuration;
using System.Windows.Forms;
using RaldaVia.Commands;

namespace RaldaVia.Client.UserInterface
{
    public partial class MainForm : Form
    {
        /// <summary>The running main window, made by CreateMain.</summary>
        public static MainForm Form { get; internal set; }

        /// <summary>Makes the main window; its type is the "mainForm" of the GEst.Client section, else this one.</summary>
        public static void CreateMain()
        {
            var section = GEst.Client.Configuration.ClientSection.Current;
            Type type = (section == null || string.IsNullOrEmpty(section.MainForm)) ? typeof(MainForm) : Type.GetType(section.MainForm, true);
            Form = (MainForm)Activator.CreateInstance(type);
        }

        public MenuStrip MainMenu { get; private set; }

        public string ApplicationName { get; set; }

        public MainForm()
        {
            IsMdiContainer = true;
            Text = ApplicationName = "RaldaVia";
            Size = new System.Drawing.Size(1000, 700);
            WindowState = FormWindowState.Maximized;
            MainMenu = new MenuStrip { LayoutStyle = ToolStripLayoutStyle.Flow };   // many modules: the menu bar wraps
            MainMenuStrip = MainMenu;
            Controls.Add(MainMenu);
        }

        /// <summary>Adds a module's command tree to the menu bar, merging entries of the same text (a module two schemas register).</summary>
        public void AddCommands(Commands.Commands commands)
        {
            AddItems(MainMenu.Items, commands);
        }

        static void AddItems(ToolStripItemCollection items, Commands.Commands commands)
        {
            foreach (Command command in commands)
            {
                ToolStripMenuItem item = null;
                foreach (ToolStripItem existing in items)
                    if (existing is ToolStripMenuItem && existing.Text == command.Text)   // one entry per text
                        item = (ToolStripMenuItem)existing;
                if (item == null)
                {
                    item = new ToolStripMenuItem(command.Text);
                    if (!(command is Commands.Commands))
                    {
                        Command c = command;
                        item.Click += delegate { c.Execute(); };
                    }
                    items.Add(item);
                }
                if (command is Commands.Commands)
                    AddItems(item.DropDownItems, (Commands.Commands)command);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            var help = new ToolStripMenuItem("Справка");
            help.DropDownItems.Add("О программе", null, delegate { ShowAbout(); });
            MainMenu.Items.Add(help);
            base.OnLoad(e);
            OnStart();
        }

        /// <summary>Runs once the window is up and the modules are loaded.</summary>
        protected virtual void OnStart()
        {
        }

        /// <summary>A closed main window is no longer the running one.</summary>
        protected override void Dispose(bool disposing)
        {
            if (Form == this)
                Form = null;
            base.Dispose(disposing);
        }

        protected virtual void ShowAbout()
        {
            MessageBox.Show(this, ApplicationName + "\r\n" + Utility.ServerVersion, "О программе");
        }
    }
}
