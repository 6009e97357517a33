// Stands in for the framework's parameter dialog (FilterParameter.ShowParameterFilterDialog): asks the user
// for typed values in one window (a date, a flag, a number; a period is its month's number) and answers
// the filled ones by caption, or null when cancelled.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GEst.Common;

namespace GEst.Client.ClientModules
{
    public partial class FilterParameter
    {
        public FilterParameter(DataType type, string caption)
        {
            Type = type;
            Caption = caption;
        }

        public DataType Type { get; private set; }
        public string Caption { get; private set; }
        /// <summary>The entity and attribute whose values a period parameter takes.</summary>
        public string ForeignObjectType { get; set; }
        public string FeaturedAttribute { get; set; }

        protected object Value;

        public object GetValue() { return Value; }

        /// <summary>Asks the parameters in one dialog: null when cancelled, else the filled ones by caption
        /// (a date left unticked or an empty number is not filled).</summary>
        public static Dictionary<string, FilterParameter> ShowParameterFilterDialog(List<FilterParameter> parameters)
        {
            var form = new Form { Text = "Параметры", FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, Width = 420, Height = 90 + 30 * parameters.Count };
            var inputs = new List<Control>();
            for (int i = 0; i < parameters.Count; i++)
            {
                FilterParameter parameter = parameters[i];
                form.Controls.Add(new Label { Text = parameter.Caption, Left = 12, Top = 15 + 30 * i, Width = 190 });
                Control input;
                if (parameter.Type == DataType.DateTime || parameter.Type == DataType.Date)
                    input = new DateTimePicker { Format = DateTimePickerFormat.Short, ShowCheckBox = true, Checked = false };
                else if (parameter.Type == DataType.Boolean)
                    input = new CheckBox();
                else
                    input = new NumericUpDown { Minimum = parameter.Type == DataType.Period ? 1 : 0, Maximum = parameter.Type == DataType.Period ? 12 : 9999, Text = "" };
                input.Left = 210;
                input.Top = 12 + 30 * i;
                form.Controls.Add(input);
                inputs.Add(input);
            }
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 210, Top = 15 + 30 * parameters.Count };
            var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Left = 300, Top = ok.Top };
            form.Controls.Add(ok);
            form.Controls.Add(cancel);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            if (form.ShowDialog() != DialogResult.OK)
                return null;

            var result = new Dictionary<string, FilterParameter>();
            for (int i = 0; i < parameters.Count; i++)
            {
                string caption = parameters[i].Caption;
                if (inputs[i] is DateTimePicker date)
                {
                    if (date.Checked)
                        result[caption] = new DateTimeParameter(caption, date.Value.Date);
                }
                else if (inputs[i] is CheckBox flag)
                    result[caption] = new BoolParameter(caption, flag.Checked);
                else if (inputs[i].Text.Length > 0)
                    result[caption] = new IntegerParameter(caption, (int)((NumericUpDown)inputs[i]).Value);
            }
            return result;
        }
    }

    public partial class DateTimeParameter : FilterParameter
    {
        public DateTimeParameter(string caption, DateTime value) : base(DataType.DateTime, caption) { Value = value; }
    }

    public partial class BoolParameter : FilterParameter
    {
        public BoolParameter(string caption, bool value) : base(DataType.Boolean, caption) { Value = value; }
    }

    public partial class IntegerParameter : FilterParameter
    {
        public IntegerParameter(string caption, int value) : base(DataType.Integer, caption) { Value = value; }
    }
}
