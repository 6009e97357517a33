using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace GraphicObjects
{
    /// <summary>
    /// Print settings dialog of a Document: printer, orientation, margins (1/100 inch), scale and
    /// page range, written into the PrintDocument on OK. scaledWidth and scaledHeight are the size
    /// each page is scaled to; zero means none was set (100%). The dialog's place on the screen is
    /// remembered in the user's settings.
    /// </summary>
    public class PrintSettingsForm : Form
    {
        public float scaledWidth;
        public float scaledHeight;

        private PrintDocument m_document;
        private ComboBox cbPrinter = new ComboBox();
        private CheckBox chkLandscape = new CheckBox();
        private NumericUpDown nudLeft = new NumericUpDown(), nudRight = new NumericUpDown(), nudTop = new NumericUpDown(), nudBottom = new NumericUpDown();
        private NumericUpDown nudScale = new NumericUpDown();
        private RadioButton rbAll = new RadioButton(), rbPages = new RadioButton();
        private NumericUpDown nudFrom = new NumericUpDown(), nudTo = new NumericUpDown();

        public PrintSettingsForm(PrintDocument document, float scaledWidth, float scaledHeight)
        {
            m_document = document;
            this.scaledWidth = scaledWidth;
            this.scaledHeight = scaledHeight;

            Text = "Настройки печати";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(360, 250);

            foreach (string printer in PrinterSettings.InstalledPrinters)
                cbPrinter.Items.Add(printer);
            cbPrinter.DropDownStyle = ComboBoxStyle.DropDownList;
            cbPrinter.SelectedItem = document.PrinterSettings.PrinterName;
            AddRow("Принтер", 10, cbPrinter);
            chkLandscape.Text = "Альбомная";
            chkLandscape.Checked = document.DefaultPageSettings.Landscape;
            AddRow("Ориентация", 40, chkLandscape);

            Margins margins = document.DefaultPageSettings.Margins;
            AddRow("Поля: слева, справа", 70, SetValue(nudLeft, margins.Left, 0, 1000), SetValue(nudRight, margins.Right, 0, 1000));
            AddRow("сверху, снизу", 100, SetValue(nudTop, margins.Top, 0, 1000), SetValue(nudBottom, margins.Bottom, 0, 1000));

            Size sheet = SheetSize();
            AddRow("Масштаб, %", 130, SetValue(nudScale, (scaledWidth != 0 && sheet.Width != 0) ? (decimal)Math.Round(scaledWidth * 100 / sheet.Width) : 100, 10, 400));

            rbAll.Text = "Все";
            rbPages.Text = "С, по";
            rbAll.Width = rbPages.Width = 60;
            rbAll.Checked = document.PrinterSettings.PrintRange != PrintRange.SomePages;
            rbPages.Checked = !rbAll.Checked;
            AddRow("Страницы", 160, rbAll);
            AddRow("", 190, rbPages, SetValue(nudFrom, Math.Max(1, document.PrinterSettings.FromPage), 1, 9999), SetValue(nudTo, Math.Max(1, document.PrinterSettings.ToPage), 1, 9999));

            Button btnOk = new Button(), btnCancel = new Button();
            btnOk.Text = "OK";
            btnOk.DialogResult = DialogResult.OK;
            btnCancel.Text = "Отмена";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnOk.Location = new Point(190, 220);
            btnCancel.Location = new Point(275, 220);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            if (Properties.RoamingPrintSettings.Default.SettingsFormX != 0 || Properties.RoamingPrintSettings.Default.SettingsFormY != 0)
            {
                StartPosition = FormStartPosition.Manual;
                Location = new Point(Properties.RoamingPrintSettings.Default.SettingsFormX, Properties.RoamingPrintSettings.Default.SettingsFormY);
            }
            else
                StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// The whole sheet, turned with the orientation: what the print handler scales against.
        /// </summary>
        private Size SheetSize()
        {
            System.Drawing.Printing.PageSettings page = m_document.DefaultPageSettings;
            return page.Landscape ? new Size(page.PaperSize.Height, page.PaperSize.Width) : new Size(page.PaperSize.Width, page.PaperSize.Height);
        }

        private static NumericUpDown SetValue(NumericUpDown nud, decimal value, decimal min, decimal max)
        {
            nud.Minimum = min;
            nud.Maximum = max;
            nud.Value = Math.Min(max, Math.Max(min, value));
            nud.Width = 60;
            return nud;
        }

        private void AddRow(string caption, int y, params Control[] controls)
        {
            Label label = new Label();
            label.Text = caption;
            label.SetBounds(10, y + 3, 130, 20);
            Controls.Add(label);
            int x = 145;
            foreach (Control control in controls)
            {
                control.Location = new Point(x, y);
                if (control is ComboBox)
                    control.Width = 200;
                x += control.Width + 10;
                Controls.Add(control);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                if (cbPrinter.SelectedItem != null)
                    m_document.PrinterSettings.PrinterName = (string)cbPrinter.SelectedItem;
                m_document.DefaultPageSettings.Landscape = chkLandscape.Checked;
                m_document.DefaultPageSettings.Margins = new Margins((int)nudLeft.Value, (int)nudRight.Value, (int)nudTop.Value, (int)nudBottom.Value);
                Size sheet = SheetSize();
                scaledWidth = sheet.Width * (float)nudScale.Value / 100;
                scaledHeight = sheet.Height * (float)nudScale.Value / 100;
                m_document.PrinterSettings.PrintRange = rbAll.Checked ? PrintRange.AllPages : PrintRange.SomePages;
                m_document.PrinterSettings.FromPage = (int)nudFrom.Value;
                m_document.PrinterSettings.ToPage = (int)nudTo.Value;
            }
            Properties.RoamingPrintSettings.Default.SettingsFormX = Location.X;
            Properties.RoamingPrintSettings.Default.SettingsFormY = Location.Y;
            Properties.RoamingPrintSettings.Default.Save();
            base.OnFormClosed(e);
        }
    }
}
