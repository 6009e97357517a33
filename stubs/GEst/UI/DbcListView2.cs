// Stand-in for the framework's data-bound object lists (GEst.UI.DbcListView2, VCListViewTT): shows the
// objects of a collection field, in the columns of a list window (AutoDataForm.FillRows); its add and delete buttons
// (a VCListViewTT's own with ExternalButtonsEnable) raise OnAdd or remove the selected object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GEst.Common;

namespace GEst.UI
{
    public partial class DbcListViewCancelEventArgs : CancelEventArgs
    {
    }

    public delegate void DbcListViewCancelEventHandler(object sender, DbcListViewCancelEventArgs e);

    public partial class DbcListView2 : ListView, IDbcControl
    {
        object data;

        public string DataPath { get; private set; }

        public bool ForceReadOnly { get; set; }

        public object SelectedObject { get; set; }

        public object StyleType { get; set; }

        public event EventHandler Changed;

        public event DbcListViewCancelEventHandler OnAdd;

        public DbcListView2()
        {
            View = View.Details;
        }

        public void SetDataPath(object path)
        {
            DataPath = path.ToString();
        }

        public void Bind(object data)
        {
            this.data = data;
            RefreshData();
        }

        public void SetReadOnly()
        {
            ForceReadOnly = true;
        }

        /// <summary>The collection at the data path.</summary>
        public IEnumerable Collection
        {
            get { return DataBinding.Resolve(data, DataPath) as IEnumerable; }
        }

        /// <summary>Marks the list as to be read again at the next RefreshData.</summary>
        public void NeedMoreData()
        {
        }

        public void RefreshData()
        {
            IEnumerable collection = Collection;
            Items.Clear();
            if (collection != null)
                RaldaVia.Client.AutoDataForm.FillRows(this, null, collection);
        }

        public void SetAddButton(Control button)
        {
            button.Click += delegate { Add(); };
        }

        public void SetDelButton(Control button)
        {
            button.Click += delegate { Delete(); };
        }

        public void Add()
        {
            if (ForceReadOnly || OnAdd == null)
                return;
            var e = new DbcListViewCancelEventArgs();
            OnAdd(this, e);
            if (!e.Cancel)
                Changed?.Invoke(this, EventArgs.Empty);
        }

        public void Delete()
        {
            var list = Collection as ICollection<BaseObject>;
            if (ForceReadOnly || list == null || SelectedItems.Count == 0)
                return;
            list.Remove((BaseObject)SelectedItems[0].Tag);
            RefreshData();
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectedObject = SelectedItems.Count == 0 ? null : SelectedItems[0].Tag;
        }
    }

    /// <summary>An object list with its own title and buttons.</summary>
    public partial class VCListViewTT : DbcListView2
    {
        readonly Panel buttons = new Panel { Name = "Buttons", Size = new Size(150, 22), Visible = false };
        bool externalButtons;

        public VCListViewTT()
        {
            var add = new Button { Text = "Добавить", Name = "Add", Bounds = new Rectangle(0, 0, 75, 22) };
            var delete = new Button { Text = "Удалить", Name = "Delete", Bounds = new Rectangle(75, 0, 75, 22) };
            SetAddButton(add);
            SetDelButton(delete);
            buttons.Controls.Add(add);
            buttons.Controls.Add(delete);
            Controls.Add(buttons);
        }

        public Color BackTitleColor { get; set; }
        public string Description { get; set; }

        /// <summary>The list shows its own add and delete buttons (in its top right corner), as SetAddButton/SetDelButton's.</summary>
        public bool ExternalButtonsEnable
        {
            get { return externalButtons; }
            set
            {
                externalButtons = value;
                buttons.Visible = value;
                buttons.BringToFront();
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            buttons.Location = new Point(ClientSize.Width - buttons.Width, 0);
        }

        public bool PrintButtonEnable { get; set; }
        public Color ToolTipBackColor { get; set; }
        public string ToolTipText { get; set; }
        public object ViewFilter { get; set; }
    }
}
