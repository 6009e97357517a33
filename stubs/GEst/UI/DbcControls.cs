// Stand-in for the framework's data-bound controls (GEst.UI.DbcTextBox, DbcNumBox, DbcCheckBox,
// DbcComboBoxTbl, DbcLinkBox): each shows the field at its data path and writes the user's edits back (a link box: the
// object chosen in its entity's list).
using System;
using System.Windows.Forms;

namespace GEst.UI
{
    public partial class DbcTextBox : TextBox, IDbcControl
    {
        object data;
        bool filling;

        public string DataPath { get; private set; }

        public event EventHandler Changed;

        /// <summary>Shows the field without letting it be edited.</summary>
        public bool ForceReadOnly
        {
            get { return ReadOnly; }
            set { ReadOnly = value; }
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

        /// <summary>Shows the field's current value again.</summary>
        public void RefreshData()
        {
            filling = true;
            object value = DataBinding.GetValue(data, DataPath);
            Text = value == null ? "" : value.ToString();
            filling = false;
        }

        public void SetReadOnly()
        {
            ReadOnly = true;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (filling || data == null || ReadOnly)
                return;
            try
            {
                DataBinding.SetValue(data, DataPath, Text);
                Changed?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception)
            {
                // text not (yet) convertible to the field's type; kept in the box only
            }
        }
    }

    public partial class DbcNumBox : DbcTextBox
    {
        public decimal MaxValue { get; set; }

        public decimal MinValue { get; set; }
    }

    public partial class DbcCheckBox : CheckBox, IDbcControl
    {
        object data;
        bool filling;

        public string DataPath { get; private set; }

        public event EventHandler Changed;

        public void SetDataPath(object path)
        {
            DataPath = path.ToString();
        }

        public void Bind(object data)
        {
            this.data = data;
            filling = true;
            object value = DataBinding.GetValue(data, DataPath);
            Checked = value is bool && (bool)value;
            filling = false;
        }

        public void SetReadOnly()
        {
            AutoCheck = false;
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            if (filling || data == null)
                return;
            DataBinding.SetValue(data, DataPath, Checked);
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Shows a choice field's values by their texts, storing the value chosen; a reference field's, the values met so far.</summary>
    public partial class DbcComboBoxTbl : ComboBox, IDbcControl
    {
        object data;
        readonly System.Collections.Generic.List<object> values = new System.Collections.Generic.List<object>();   // the value each item stands for

        public string DataPath { get; private set; }

        public ComboBoxAttributeMode AttributeMode { get; set; }

        public event EventHandler Changed;

        public void SetDataPath(object path)
        {
            DataPath = path.ToString();
        }

        public void Bind(object data)
        {
            this.data = data;
            var choice = (DataBinding.Resolve(data, DataPath) as GEst.Common.IObjectField)?.Description as GEst.Description.IChoiceAttribute;
            if (choice != null)
            {
                Items.Clear();
                values.Clear();
                for (var pairs = choice.Pairs; pairs.MoveNext();)
                {
                    values.Add(pairs.Current.Key);
                    Items.Add(pairs.Current.Value);
                }
            }
            object value = DataBinding.GetValue(data, DataPath);
            if (value != null && !values.Contains(value))
            {
                values.Add(value);
                Items.Add(value);
            }
            SelectedIndex = values.IndexOf(value);
        }

        public void SetReadOnly()
        {
            Enabled = false;
        }

        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            base.OnSelectionChangeCommitted(e);
            if (data == null)
                return;
            DataBinding.SetValue(data, DataPath, SelectedIndex < 0 ? null : values[SelectedIndex]);
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Shows the object a link field points to; its pick button chooses the object from the list of the
    /// field's entity (the type of the property at the data path), a double click opens the linked object's form.</summary>
    public partial class DbcLinkBox : TextBox, IDbcControl
    {
        object data;

        public string DataPath { get; private set; }

        public string EnteredText { get; set; }

        public event EventHandler Changed;

        public DbcLinkBox()
        {
            ReadOnly = true;
            // a label drawn as a button: a button's text does not fit into the box's height
            var pick = new Label { Text = "...", Name = "Pick", Dock = DockStyle.Right, Width = 22, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
            pick.Paint += (sender, e) => ControlPaint.DrawBorder3D(e.Graphics, pick.ClientRectangle, Border3DStyle.Raised);
            pick.Click += delegate { Choose(); };
            Controls.Add(pick);
        }

        /// <summary>The condition on the objects the list offers (null: all of the entity's).</summary>
        protected virtual GEst.Expression.ILexem Condition
        {
            get { return null; }
        }

        /// <summary>Opens the entity's list modally and writes the object chosen there into the link field.</summary>
        public void Choose()
        {
            if (data == null)
                return;   // a box no object is bound to (IntegrationQueueForm's entity type)
            int last = DataPath.LastIndexOf('.');
            object owner = last < 0 ? data : DataBinding.Resolve(data, DataPath.Substring(0, last));
            var link = owner == null ? null : DataBinding.Property(owner.GetType(), DataPath.Substring(last + 1));
            if (link == null || !link.CanWrite)
                return;
            object chosen = GEst.Processes.UI.OpenListProcess.OpenListModal(new GEst.Common.UI.StandardListFormParameters { Entity = (string)link.PropertyType.GetField("_Entity").GetValue(null), Condition = Condition });
            if (!link.PropertyType.IsInstanceOfType(chosen))
                return;
            link.SetValue(owner, chosen, null);
            RefreshData();
            Changed?.Invoke(this, EventArgs.Empty);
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

        public void RefreshData()
        {
            object value = DataBinding.GetValue(data, DataPath);
            Text = value == null ? "" : value.ToString();
        }

        public void SetReadOnly()
        {
            Enabled = false;
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            object linked = DataBinding.GetValue(data, DataPath);
            if (linked != null)
                new RaldaVia.Common.Process("COMMAND_OPEN_FORM", linked).Run();
        }
    }
}
