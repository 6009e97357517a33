// Stand-in for the framework's report viewer (RaldaVia.Client.Reports.VCReport): a report's content shown
// as text in a window of the main window, with a print button when printable; force prints it at once.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;
using RaldaVia.Client.UserInterface;

namespace RaldaVia.Client.Reports
{
    public static partial class VCReport
    {
        public static Form ShowReportInWindow(string title, byte[] content, object config, bool isPrintable, bool force, string printerName)
        {
            string text = Encoding.UTF8.GetString(content ?? new byte[0]);
            if (force && isPrintable)
            {
                Print(text, printerName);
                return null;
            }
            var window = new Form { Text = title, Size = new Size(700, 500) };
            window.Controls.Add(new TextBox { Name = "Content", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = text });
            if (isPrintable)
            {
                var print = new Button { Name = "Print", Text = "Печать", Dock = DockStyle.Bottom };
                print.Click += delegate { Print(text, printerName); };
                window.Controls.Add(print);
            }
            if (MainForm.Form != null && MainForm.Form.IsMdiContainer)
                window.MdiParent = MainForm.Form;
            window.Show();
            return window;
        }

        static void Print(string text, string printerName)
        {
            using (var document = new PrintDocument())
            {
                if (!string.IsNullOrEmpty(printerName))
                    document.PrinterSettings.PrinterName = printerName;
                document.PrintPage += (s, e) => e.Graphics.DrawString(text, SystemFonts.DefaultFont, Brushes.Black, e.MarginBounds);
                document.Print();
            }
        }
    }
}
