// Stands in for the framework's input box (RaldaVia.Client.InputBoxProperty): a modal window asking one value per
// property (text, number, flag or date by its type); the values entered by property name, null when cancelled.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GEst.Common;
using RaldaVia.Expressions;

namespace RaldaVia.Client
{
	public partial class InputBoxProperty
	{
		public InputBoxProperty(DataType type, string name)
		{
			Type = type;
			Name = name;
		}

		public DataType Type { get; private set; }

		public string Name { get; private set; }

		private Control CreateEditor()
		{
			switch (Type)
			{
				case DataType.BOOL:
					return new CheckBox();
				case DataType.DATETIME:
					return new DateTimePicker();
				default:
					return new TextBox();
			}
		}

		private object ValueOf(Control editor)
		{
			switch (Type)
			{
				case DataType.BOOL:
					return ((CheckBox)editor).Checked;
				case DataType.DATETIME:
					return ((DateTimePicker)editor).Value.Date;
				case DataType.INTEGER:
				case DataType.Int:
					return int.Parse(editor.Text);
				case DataType.DECIMAL:
					return decimal.Parse(editor.Text);
				default:
					return editor.Text;
			}
		}

		public static Dictionary<string, object> ShowInputBoxProperties(List<InputBoxProperty> properties)
		{
			using (var form = new Form { Text = "Ввод", FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, Width = 420 })
			{
				var editors = new List<Control>();
				int top = 10;
				foreach (InputBoxProperty property in properties)
				{
					form.Controls.Add(new Label { Text = property.Name, Left = 10, Top = top + 3, Width = 150 });
					Control editor = property.CreateEditor();
					editor.SetBounds(170, top, 220, editor.Height);
					form.Controls.Add(editor);
					editors.Add(editor);
					top += 30;
				}
				var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 230, Top = top + 10 };
				var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Left = 315, Top = top + 10 };
				form.Controls.Add(ok);
				form.Controls.Add(cancel);
				form.AcceptButton = ok;
				form.CancelButton = cancel;
				form.Height = top + 85;
				if (form.ShowDialog() != DialogResult.OK)
					return null;
				var values = new Dictionary<string, object>();
				for (int i = 0; i < properties.Count; i++)
					values[properties[i].Name] = new TypedValue(properties[i].ValueOf(editors[i]));
				return values;
			}
		}
	}
}
