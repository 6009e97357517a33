// Stand-in for the framework's generated data form (RaldaVia.Client.AutoDataForm): builds a labelled
// box for each field of the shown object, a link box (DbcLinkBox2: a pick button, the entity's list) for each reference and a list
// of the children with "Создать" (of the list's entity or one derived from it) and a row's commands on right click for each child list, or, for an entity reference, a list of the entity's objects (a row each,
// read from the store as the list window reads it) with a column per field.
using System.Reflection;
using System.Windows.Forms;
using GEst.UI;

namespace RaldaVia.Client
{
    public partial class AutoDataForm : RaldaViaDataForm
    {
        public AutoDataForm()
        {
            Size = new System.Drawing.Size(600, 400);
            AutoScroll = true;
        }

        protected override void CustomInitControls()
        {
            object sample = DataObjectAtPath is DatabaseObjectInfo ? GEst.Common.BaseObject.GetInstance(((DatabaseObjectInfo)DataObjectAtPath).method().ToString(), true) : DataObjectAtPath;
            if (DataObjectAtPath is DatabaseObjectInfo)
            {
                var list = new ListView { Dock = DockStyle.Fill, View = View.Details, Name = "List" };
                var fields = FieldsOf(sample);
                foreach (string field in fields)
                    list.Columns.Add(field, 120);
                foreach (object row in new GEst.Expression.Query(((DatabaseObjectInfo)DataObjectAtPath).method().ToString()).Run())
                    list.Items.Add(new ListViewItem(fields.ConvertAll(field => System.Convert.ToString(DataBinding.GetValue(row, field))).ToArray()) { Tag = row });
                Controls.Add(list);
                return;
            }
            int top = 8;
            foreach (string field in FieldsOf(sample))
            {
                if (!ShowPrimaryKey && sample is GEst.Common.BaseObject && ((GEst.Common.BaseObject)sample).Description?.PrimaryKey?.Name == field)
                    continue;
                Controls.Add(new Label { Text = field, Left = 8, Top = top + 3, Width = 150 });
                var box = new DbcTextBox { Name = field, Left = 160, Top = top, Width = 400 };
                box.SetDataPath(field);
                Controls.Add(box);
                Connect(box);
                top += 26;
            }
            foreach (PropertyInfo property in References(sample))
            {
                // a reference: a link box, the object it names chosen from its entity's list
                Controls.Add(new Label { Text = property.Name, Left = 8, Top = top + 3, Width = 150 });
                var link = new DbcLinkBox2 { Name = property.Name, Left = 160, Top = top, Width = 400 };
                link.SetDataPath(property.Name);
                Controls.Add(link);
                Connect(link);
                top += 26;
            }
            foreach (PropertyInfo property in ChildLists(sample))
            {
                // a child list: its objects, each opened in its form by a double-click, and "Создать" for a new child
                var children = (GEst.Common.Collections.ChildList)property.GetValue(sample, null);
                Controls.Add(new Label { Text = property.Name, Left = 8, Top = top + 3, Width = 150 });
                var rows = new ListView { Name = property.Name, Left = 160, Top = top, Width = 370, Height = 80, View = View.List };
                var create = new Button { Text = "Создать", Name = property.Name + "Create", Left = 535, Top = top, Width = 60 };
                System.Action fill = () =>
                {
                    rows.Items.Clear();
                    foreach (GEst.Common.BaseObject child in children)
                        rows.Items.Add(new ListViewItem(child.ToString()) { Tag = child });
                };
                fill();
                create.Click += (s, e) =>
                {
                    // a list of an entity that others derive from: the new child's entity is chosen from them
                    var kinds = new System.Collections.Generic.List<GEst.Description.IObjectDescription>(GEst.Description.ObjectDescriptionHelper.CurrentSet.WithDerived(((GEst.Description.IChildAttributeDescription)children.Description).RelatedObjectDescription));
                    var menu = new ContextMenu();
                    foreach (var kind in kinds)
                        menu.MenuItems.Add(kind.Name, (s2, e2) =>
                        {
                            var child = (children.Owner.Apartment ?? GEst.Common.Apartment.Root).GetInstance(((MenuItem)s2).Text, true);
                            children.Add(child);
                            GEst.Processes.UI.OpenFormProcess.Run(child, true, Context);
                            fill();
                        });
                    if (kinds.Count > 1)
                        menu.Show(create, new System.Drawing.Point(0, create.Height));
                    else
                        menu.MenuItems[0].PerformClick();
                };
                rows.DoubleClick += (s, e) => { if (rows.SelectedItems.Count > 0) GEst.Processes.UI.OpenFormProcess.Run(rows.SelectedItems[0].Tag, true, Context); fill(); };
                // a right click: the selected child's commands in the form's context, as a list row's
                Utility.AddContextCommands(rows, () => Context, null);
                Controls.Add(rows);
                Controls.Add(create);
                top += 86;
            }
        }

        /// <summary>The object's lists of child objects.</summary>
        static System.Collections.Generic.List<PropertyInfo> ChildLists(object data)
        {
            return PropertiesOf(data as GEst.Common.BaseObject, property => property.PropertyType == typeof(GEst.Common.Collections.ChildList));
        }

        /// <summary>The object's settable references to another entity's objects.</summary>
        static System.Collections.Generic.List<PropertyInfo> References(object data)
        {
            return PropertiesOf(data as GEst.Common.BaseObject, property => property.CanWrite && typeof(GEst.Common.BaseObject).IsAssignableFrom(property.PropertyType) && property.PropertyType.GetField("_Entity") != null);
        }

        /// <summary>The object's public properties without index parameters that meet the condition (none without an object).</summary>
        static System.Collections.Generic.List<PropertyInfo> PropertiesOf(object data, System.Predicate<PropertyInfo> which)
        {
            var properties = new System.Collections.Generic.List<PropertyInfo>();
            if (data != null)
                foreach (PropertyInfo property in data.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                    if (property.GetIndexParameters().Length == 0 && which(property))
                        properties.Add(property);
            return properties;
        }

        /// <summary>The names of the object's field properties (those with a Value).</summary>
        static System.Collections.Generic.List<string> FieldsOf(object data)
        {
            return PropertiesOf(data, property => DataBinding.Property(property.PropertyType, "Value") != null && property.PropertyType != typeof(string)
                && property.PropertyType != typeof(GEst.Common.Collections.ChildList)).ConvertAll(property => property.Name);
        }
    }
}
