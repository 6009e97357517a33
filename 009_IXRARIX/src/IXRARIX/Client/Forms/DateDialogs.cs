// Dialogs that the modules show to ask for a date or a period before running a process; no file held
// them. Each is a plain Windows Forms dialog with the properties its callers read.
using System;
using System.Windows.Forms;

namespace IXRARIX.Client
{
    /// <summary>Base of the dialogs below and in ChoiceDialogs.cs: OK and Cancel buttons under controls laid out top-down.</summary>
    public class SimpleDialogBase : Form
    {
        int top = 12;

        public SimpleDialogBase()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            Width = 420;
        }

        protected T AddRow<T>(string label, T control) where T : Control
        {
            if (label != null)
                Controls.Add(new Label { Text = label, Left = 12, Top = top + 3, Width = 130 });
            control.Left = label != null ? 150 : 12;
            control.Top = top;
            control.Width = label != null ? 240 : 380;
            Controls.Add(control);
            top += 30;
            return control;
        }

        protected void AddButtons()
        {
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 220, Top = top + 8 };
            var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Left = 310, Top = top + 8 };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new System.Drawing.Size(400, top + 44);
        }
    }

    /// <summary>Asks for one date (close, hold or pay date).</summary>
    public class ChangeCloseDateForm : SimpleDialogBase
    {
        readonly DateTimePicker date;

        public ChangeCloseDateForm()
        {
            Text = "Укажите дату";
            date = AddRow("Дата", new DateTimePicker { Format = DateTimePickerFormat.Short });
            AddButtons();
        }

        public DateTime Date
        {
            get { return date.Value.Date; }
            set { date.Value = value; }
        }
    }

    /// <summary>Asks for a period.</summary>
    public class GetBeginEndDateForm : SimpleDialogBase
    {
        readonly DateTimePicker begin, end;

        public GetBeginEndDateForm()
        {
            Text = "Период";
            begin = AddRow("Дата начала", new DateTimePicker { Format = DateTimePickerFormat.Short });
            end = AddRow("Дата окончания", new DateTimePicker { Format = DateTimePickerFormat.Short });
            AddButtons();
        }

        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        public DateTime DateBegin { get { return begin.Value.Date; } set { begin.Value = value; } }
        public DateTime DateEnd { get { return end.Value.Date; } set { end.Value = value; } }
    }

    /// <summary>Asks for a period and the folder the unloaded files go to.</summary>
    public class MassUnloadForm : GetBeginEndDateForm
    {
        readonly TextBox path;

        public MassUnloadForm(string title)
        {
            Controls.Remove(AcceptButton as Control);
            Controls.Remove(CancelButton as Control);
            Text = title;
            path = AddRow("Папка выгрузки", new TextBox());
            var browse = AddRow(null, new Button { Text = "Выбрать папку..." });
            browse.Click += delegate
            {
                using (var dialog = new FolderBrowserDialog { SelectedPath = SelectedPath })
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        SelectedPath = dialog.SelectedPath;
            };
            AddButtons();
        }

        public string SelectedPath
        {
            get { return path.Text; }
            set { path.Text = value; }
        }
    }

    /// <summary>Asks for a period and whose invoices to unload (MO, SMO).</summary>
    public class UnloadSchetsForm : GetBeginEndDateForm
    {
        readonly CheckBox mo, smo;

        public UnloadSchetsForm()
        {
            Controls.Remove(AcceptButton as Control);
            Controls.Remove(CancelButton as Control);
            Text = "Выгрузка счетов за период";
            mo = AddRow(null, new CheckBox { Text = "Счета МО", Checked = true });
            smo = AddRow(null, new CheckBox { Text = "Счета СМО", Checked = true });
            AddButtons();
        }

        public bool IsMO { get { return mo.Checked; } set { mo.Checked = value; } }
        public bool IsSMO { get { return smo.Checked; } set { smo.Checked = value; } }
    }
}

namespace IXRARIX.Client
{
    /// <summary>Asks for a request to the ERZ (PolicyERZ): ZP4 the period of the deaths, ZP6 the period code and year.</summary>
    public class NewERZRequest : SimpleDialogBase
    {
        public enum TypeZP
        {
            ZP4,
            ZP6
        }

        readonly DateTimePicker begin, end;
        readonly NumericUpDown period, year;

        public NewERZRequest(TypeZP type)
        {
            Text = "Запрос в ЕРЗ " + type;
            if (type == TypeZP.ZP4)
            {
                begin = AddRow("Дата начала", new DateTimePicker { Format = DateTimePickerFormat.Short });
                end = AddRow("Дата окончания", new DateTimePicker { Format = DateTimePickerFormat.Short });
            }
            else
            {
                period = AddRow("Период", new NumericUpDown { Minimum = 1, Maximum = 29, Value = DateTime.Today.Month });
                year = AddRow("Год", new NumericUpDown { Minimum = 2000, Maximum = 2100, Value = DateTime.Today.Year });
            }
            AddButtons();
        }

        public DateTime DateBegin { get { return begin.Value.Date; } }
        public DateTime DateEnd { get { return end.Value.Date; } }
        public int Period { get { return (int)period.Value; } }
        public int Year { get { return (int)year.Value; } }
    }
}
