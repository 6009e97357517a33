// Stand-in for the framework's generated data form (RaldaVia.Client.AutoDataForm): builds a labelled
// box for each field of the shown object, a link box (DbcLinkBox2: a pick button, the entity's list) for each reference and a list
// of the children with "Создать" (of the list's entity or one derived from it) and a row's commands on right click for each child list, or, for an entity reference, a list of the entity's objects (a row each,
// read from the store as the list window reads it) with a column per field and reference the form shows (FillRows: the rows
// of every object list, the list window's, a pick list's, a form's child list's; a referenced object by its first field).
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
            object sample = DataObjectAtPath;
            if (DataObjectAtPath is DatabaseObjectInfo)
            {
                var list = new ListView { Dock = DockStyle.Fill, View = View.Details, Name = "List" };
                string entity = ((DatabaseObjectInfo)DataObjectAtPath).method().ToString();
                FillRows(list, entity, new GEst.Expression.Query(entity).Run());
                Controls.Add(list);
                return;
            }
            int top = 8;
            foreach (string field in ShownFields(sample, ShowPrimaryKey))
            {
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
                var rows = new ListView { Name = property.Name, Left = 160, Top = top, Width = 370, Height = 80, View = View.Details };
                var create = new Button { Text = "Создать", Name = property.Name + "Create", Left = 535, Top = top, Width = 60 };
                System.Action fill = () => FillRows(rows, null, children);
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

        /// <summary>The names of the fields the form shows of the object: all but its key, unless the key is asked for.</summary>
        static System.Collections.Generic.List<string> ShownFields(object data, bool withKey)
        {
            var fields = FieldsOf(data);
            if (!withKey && data is GEst.Common.BaseObject)
                fields.Remove(((GEst.Common.BaseObject)data).Description?.PrimaryKey?.Name);
            return fields;
        }

        /// <summary>Fills a list (a list window's, a pick list, a form's child list) with a row per object, kept as its Tag, and
        /// a column per field and reference the form shows of the entity's objects (those of a child list, else of the first
        /// object's, where no entity is named or it is abstract): a field's value, a referenced object's first such field's.</summary>
        internal static void FillRows(ListView list, string entity, System.Collections.IEnumerable objects)
        {
            var rows = new System.Collections.Generic.List<object>();
            foreach (object row in objects)
                rows.Add(row);
            var children = objects as GEst.Common.Collections.ChildList;
            entity = entity ?? (children?.Description as GEst.Description.IChildAttributeDescription)?.RelatedObjectDescription?.Name;
            object sample = entity != null && !GEst.Description.ObjectDescriptionHelper.CurrentSet.GetObjectDescription(entity).ObjectType.IsAbstract ? GEst.Common.BaseObject.GetInstance(entity, false) : rows.Count > 0 ? rows[0] : null;
            var columns = ShownFields(sample, false);
            columns.AddRange(References(sample).ConvertAll(reference => reference.Name));
            list.BeginUpdate();
            list.FullRowSelect = true;
            list.Items.Clear();
            list.Columns.Clear();
            foreach (string column in columns)
                list.Columns.Add(column, 120);
            foreach (object row in rows)
                list.Items.Add(new ListViewItem(columns.ConvertAll(column => CellText(DataBinding.GetValue(row, column))).ToArray()) { Tag = row });
            list.EndUpdate();
        }

        /// <summary>A cell's text: a field's value, a referenced object by its first field the form shows.</summary>
        static string CellText(object value)
        {
            var fields = ShownFields(value as GEst.Common.BaseObject, false);
            return System.Convert.ToString(fields.Count > 0 ? DataBinding.GetValue(value, fields[0]) : value);
        }

        /// <summary>The names of the object's field properties (those with a Value; not the object's own PrimaryKeyField, its key again).</summary>
        static System.Collections.Generic.List<string> FieldsOf(object data)
        {
            return PropertiesOf(data, property => DataBinding.Property(property.PropertyType, "Value") != null && property.PropertyType != typeof(string)
                && property.PropertyType != typeof(GEst.Common.Collections.ChildList) && property.DeclaringType != typeof(GEst.Common.BaseObject)).ConvertAll(property => property.Name);
        }
    }
}
