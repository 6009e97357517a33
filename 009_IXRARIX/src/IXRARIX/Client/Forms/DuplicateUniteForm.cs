// The dialog UniteObjects opens when the duplicates to merge differ: no file held it. It lists the
// duplicates with the values of the attributes that differ, and the user picks the object to keep.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GEst.Common;
using GEst.Description;

namespace IXRARIX.Client
{
    public class DuplicateUniteForm : Form
    {
        readonly ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false, Name = "Duplicates" };

        public DuplicateUniteForm()
        {
            Text = "Объединение объектов: выберите основной объект";
            StartPosition = FormStartPosition.CenterParent;
            Width = 700;
            Height = 400;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(list);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            list.Columns.Add("Объект", 200);
        }

        /// <summary>The object chosen to keep (the selected row), or null.</summary>
        public BaseObject MainObject
        {
            get { return list.SelectedItems.Count == 0 ? null : (BaseObject)list.SelectedItems[0].Tag; }
        }

        /// <summary>A process to run before the main object's save; null: the main object keeps its own values.</summary>
        public RaldaVia.Common.Process HeadProcess { get; set; }

        /// <summary>A row per duplicate, a column per attribute whose values differ.</summary>
        public void AddDuplicates(Dictionary<IAttributeDescription, List<BaseObject>> duplicates)
        {
            var objects = duplicates.Values.SelectMany(owners => owners).Distinct().ToList();
            foreach (IAttributeDescription attr in duplicates.Keys)
                list.Columns.Add(attr.Caption ?? attr.Name, 150);
            foreach (BaseObject bo in objects)
            {
                var row = new ListViewItem(bo.ToString()) { Tag = bo };
                foreach (IAttributeDescription attr in duplicates.Keys)
                    row.SubItems.Add(System.Convert.ToString(bo.Fields[attr.Name].Value));
                list.Items.Add(row);
            }
            if (list.Items.Count > 0)
                list.Items[0].Selected = true;
        }
    }
}
