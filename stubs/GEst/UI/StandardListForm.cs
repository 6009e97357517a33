// Stand-in for the framework's object list window (GEst.UI.StandardListForm): lists the objects of an
// entity that the client holds, in a column each the fields and references the entity's generated form shows (AutoDataForm.FillRows); "Создать" opens a new one's form (or runs the entity's own new-object process) and a double-click a row's, as OpenFormProcess
// does in the list's context (modal over a modal list); the list is read again as it comes back into use; "Выбрать" answers the chosen object;
// a row's context menu has its object's commands in the list's context, run as a form's toolbar runs them.
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using GEst.Common.UI;
using GEst.UI.Common;

namespace GEst.UI
{
    public partial class StandardListForm : Form, IForm
    {
        readonly ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, MultiSelect = false };

        public StandardListFormParameters Parameters { get; set; }

        /// <summary>The list as a program's handler describes it.</summary>
        public FormDescriptor ListParams
        {
            set { Parameters = value.ToParameters(); }
        }

        public object Data { get; set; }

        public object SchemaComponent { get; set; }

        /// <summary>The chosen object, answered by a modal list.</summary>
        public object SelectedObject { get; private set; }

        public StandardListForm()
        {
            Size = new System.Drawing.Size(400, 300);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32 };
            var create = new Button { Text = "Создать", Name = "Create" };
            var choose = new Button { Text = "Выбрать", Name = "Choose" };
            create.Click += delegate { Create(); };
            list.DoubleClick += delegate { if (list.SelectedItems.Count > 0) OpenForm(list.SelectedItems[0].Tag); };
            choose.Click += delegate { Choose(); };
            RaldaVia.Client.Utility.AddContextCommands(list, () => Parameters == null ? null : Parameters.Context, FillList);
            buttons.Controls.Add(create);
            buttons.Controls.Add(choose);
            Controls.Add(list);
            Controls.Add(buttons);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Text = Parameters == null ? "" : Parameters.Title ?? Parameters.Entity;
            FillList();
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            FillList();
        }

        /// <summary>Lists the objects of the entity that meet the condition, in the columns of the entity's generated form.</summary>
        void FillList()
        {
            list.Items.Clear();
            if (Parameters != null)
                RaldaVia.Client.AutoDataForm.FillRows(list, Parameters.Entity, new GEst.Expression.Query(Parameters.Entity) { Condition = Parameters.Condition }.Run());
        }

        /// <summary>Opens the form of a new object of the entity; with AutoSelectNewObject, the object listed once its form is closed is chosen.</summary>
        public void Create()
        {
            var created = GEst.Common.BaseObject.GetInstance(Parameters.Entity, true);
            // an entity (or module) that removes the new-object command in the list's context creates none; one that gives
            // it its own process (EXPERTISE_ERROR: NewExpertiseError) creates through it
            var own = created.GetCommands(Parameters.Context, GEst.CommandsRequestType.Toolbar).OfType<GEst.Common.ProcessCommand>()
                .FirstOrDefault(c => c.Name == GEst.Common.BaseObject.NewObjectCommandName);
            if (own == null)
                return;
            if (own.ProcessName != own.Name)
            {
                new RaldaVia.Common.Process(own.ProcessName).Run();
                FillList();
                return;
            }
            OpenForm(created);
            ListViewItem item = list.Items.Cast<ListViewItem>().FirstOrDefault(i => ((GEst.Common.BaseObject)i.Tag).EqualsTo(created));
            if (item != null && Parameters.AutoSelectNewObject)
            {
                item.Selected = true;
                Choose();
            }
        }

        void OpenForm(object data)
        {
            GEst.Processes.UI.OpenFormProcess.Run(data, Modal, Parameters == null ? null : Parameters.Context);
            if (Modal)
                FillList();
        }

        public void Choose()
        {
            SelectedObject = list.SelectedItems.Count == 0 ? null : list.SelectedItems[0].Tag;
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }
    }
}
