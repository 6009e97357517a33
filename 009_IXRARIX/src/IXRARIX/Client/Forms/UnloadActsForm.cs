// The acts unload form (ActsUnloadClientModule opens it modally through the form processor and reads
// its answer); no file held it. A data form with the period, the kinds of expertise and the MO.
using System;
using System.Windows.Forms;
using RaldaVia.Client;

namespace IXRARIX.Client
{
    public class UnloadActsForm : RaldaViaDataForm
    {
        readonly DateTimePicker begin = new DateTimePicker { Format = DateTimePickerFormat.Short, Left = 150, Top = 12 };
        readonly DateTimePicker end = new DateTimePicker { Format = DateTimePickerFormat.Short, Left = 150, Top = 42 };
        readonly CheckBox mek = new CheckBox { Text = "МЭК", Checked = true, Left = 12, Top = 72 };
        readonly CheckBox mee = new CheckBox { Text = "МЭЭ", Checked = true, Left = 12, Top = 98 };
        readonly CheckBox ekmp = new CheckBox { Text = "ЭКМП", Checked = true, Left = 12, Top = 124 };

        public UnloadActsForm()
        {
            Size = new System.Drawing.Size(400, 200);
            Controls.Add(new Label { Text = "Дата начала", Left = 12, Top = 15 });
            Controls.Add(new Label { Text = "Дата окончания", Left = 12, Top = 45 });
            Controls.AddRange(new Control[] { begin, end, mek, mee, ekmp });
            AddButton("OK", DialogResult.OK, 200);
            AddButton("Отмена", DialogResult.Cancel, 290);
        }

        void AddButton(string text, DialogResult result, int left)
        {
            var button = new Button { Text = text, Left = left, Top = 155 };
            button.Click += delegate
            {
                DialogResults = result;
                Form host = FindForm();
                if (host != null)
                    host.Close();
            };
            Controls.Add(button);
        }

        /// <summary>The button the form was closed with (Cancel until OK is pressed).</summary>
        public DialogResult DialogResults { get; set; } = DialogResult.Cancel;

        public DateTime DateBegin { get { return begin.Value.Date; } set { begin.Value = value; } }
        public DateTime DateEnd { get { return end.Value.Date; } set { end.Value = value; } }
        public bool IsMEK { get { return mek.Checked; } set { mek.Checked = value; } }
        public bool IsMEE { get { return mee.Checked; } set { mee.Checked = value; } }
        public bool IsEKMP { get { return ekmp.Checked; } set { ekmp.Checked = value; } }

        /// <summary>The MO whose acts are unloaded; null: every MO.</summary>
        public object LPU { get; set; }
    }
}
