using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using GraphicObjects;
using Xunit;

namespace Tests.Graphic
{
    public class DocumentTests
    {
        static Bitmap Filled(Color color, int width, int height)
        {
            Bitmap bmp = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bmp))
                g.Clear(color);
            return bmp;
        }

        // A .tpx document: page 1 holds a grey form background and one object of each kind.
        static Document Build(string name, string linkedImage)
        {
            Document doc = new Document();
            doc.DocumentName = name;
            doc.SurfaceBounds = new Rectangle(0, 0, 827, 1169);
            doc.SurfaceMargins = new Rectangle(50, 50, 727, 1069);
            Page page = new Page();
            doc.Children.Add(page);
            page.Children.Add(new BackGroundImageGraphic(0, 0, 827, 1169, Filled(Color.Gray, 8, 8)));
            RectangleGraphic rect = new RectangleGraphic(new Point(100, 100), new Size(200, 100));
            rect.LineColor = Color.Red;
            rect.LineWidth = 3;
            rect.Fill = true;
            rect.FillColor = Color.Yellow;
            page.Children.Add(rect);
            EllipseGraphic ellipse = new EllipseGraphic(new Point(400, 100), new Size(200, 100));
            ellipse.Fill = true;
            ellipse.FillColor = Color.Blue;
            page.Children.Add(ellipse);
            page.Children.Add(new LineGraphic(100, 400, 700, 400, 5, Color.Green));
            page.Children.Add(new TextGraphic(100, 600, "Счёт 1", new Font(FontFamily.GenericSansSerif, 20), Color.Black));
            page.Children.Add(new EmbeddedImageGraphic(500, 600, 100, 50, Filled(Color.Magenta, 10, 5)));
            page.Children.Add(new LinkedImageGraphic(100, 800, 100, 50, linkedImage));
            Page page2 = new Page();
            page2.Children.Add(new RectangleGraphic(new Point(100, 100), new Size(200, 100)));
            doc.Children.Add(page2);
            return doc;
        }

        static string SaveBuilt(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "tpx-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string png = Path.Combine(dir, "linked.png");
            Filled(Color.Cyan, 10, 5).Save(png);
            string file = Path.Combine(dir, name + ".tpx");
            using (FileStream fs = File.Create(file))
                new XmlSerializer(typeof(Document)).Serialize(fs, Build(name, png));
            return file;
        }

        static Bitmap DrawPage(Page page, bool preview, float hardX, float hardY)
        {
            Bitmap bmp = Filled(Color.White, 827, 1169);
            using (Graphics g = Graphics.FromImage(bmp))
                page.PrintObjects(g, hardX, hardY, preview);
            return bmp;
        }

        static void AssertColor(Color expected, Bitmap bmp, int x, int y)
        {
            Assert.Equal(expected.ToArgb(), bmp.GetPixel(x, y).ToArgb());
        }

        [Fact]
        public void Document_SavedLoadedDrawnHitTestedCloned()
        {
            Document doc = Document.Load(SaveBuilt("Счёт"));

            Assert.Equal("Счёт", doc.DocumentName);
            Assert.Equal(new Rectangle(50, 50, 727, 1069), doc.SurfaceMargins);
            Assert.Equal(2, doc.Children.Count);
            Page page = (Page)doc.Children[0];
            Assert.Equal(7, page.Children.Count);
            Assert.Same(page, ((GraphicObject)page.Children[1]).Page);

            Bitmap bmp = DrawPage(page, false, 0, 0);
            AssertColor(Color.White, bmp, 60, 60);     // the form background is not printed
            AssertColor(Color.Yellow, bmp, 200, 150);
            AssertColor(Color.Red, bmp, 200, 100);
            AssertColor(Color.Blue, bmp, 500, 150);
            AssertColor(Color.Green, bmp, 400, 400);
            AssertColor(Color.Magenta, bmp, 550, 625);
            AssertColor(Color.Cyan, bmp, 150, 825);
            bool text = false;
            for (int x = 100; x < 200 && !text; x++)
                for (int y = 600; y < 640 && !text; y++)
                    text = bmp.GetPixel(x, y).R < 100;
            Assert.True(text, "no text drawn");

            RectangleGraphic rect = (RectangleGraphic)page.Children[1];
            Assert.True(rect.HitTest(new Point(150, 150)));
            Assert.False(rect.HitTest(new Point(350, 150)));
            Assert.True(rect.HitTest(new Rectangle(90, 90, 220, 120)));
            Assert.False(rect.HitTest(new Rectangle(150, 90, 220, 120)));
            rect.Rotation = 90;     // about (100,100): the box now spans x 0..100, y 100..300
            Assert.True(rect.HitTest(new Point(50, 250)));
            Assert.False(rect.HitTest(new Point(150, 150)));
            LineGraphic line = (LineGraphic)page.Children[3];
            Assert.True(line.HitTest(new Point(400, 402)));
            Assert.False(line.HitTest(new Point(400, 410)));

            foreach (GraphicObject graphic in page.Children)
            {
                GraphicObject copy = graphic.Clone();
                Assert.Equal(graphic.GetType(), copy.GetType());
                Assert.Equal(graphic.GetPosition(), copy.GetPosition());
                Assert.Equal(graphic.AutoSize ? new Size() : graphic.GetSize(), copy.GetSize());     // text is measured when drawn
                Assert.Equal(graphic.Printable, copy.Printable);
            }
            Assert.Equal(Color.Green.ToArgb(), ((LineGraphic)line.Clone()).LineColor.ToArgb());
            Assert.Equal(Color.Yellow.ToArgb(), ((RectangleGraphic)rect.Clone()).FillColor.ToArgb());
            Assert.Equal(90, rect.Clone().Rotation);
            Assert.Equal("Счёт 1", ((TextGraphic)page.Children[4]).Clone().Text);
            line.Rotation = 90;     // about (100,400): the line now runs down to (100,1000)
            Assert.True(line.Clone().HitTest(new Point(101, 700)));
            Assert.Same(((EmbeddedImageGraphic)page.Children[5]).Image, ((EmbeddedImageGraphic)((GraphicObject)page.Children[5]).Clone()).Image);
        }

        [Fact]
        public void Page_PreviewShowsFormBackground_PrintSkipsItAndMovesByHardMargins()
        {
            Page page = new Page();
            page.Children.Add(new BackGroundImageGraphic(0, 0, 827, 1169, Filled(Color.Gray, 8, 8)));
            RectangleGraphic hidden = new RectangleGraphic(new Point(400, 400), new Size(100, 100));
            hidden.Fill = true;
            hidden.FillColor = Color.Red;
            hidden.VisibleInPrintPreview = false;
            page.Children.Add(hidden);

            Bitmap preview = DrawPage(page, true, 10, 20);
            AssertColor(Color.Gray, preview, 300, 300);
            AssertColor(Color.Gray, preview, 450, 450);

            Bitmap printed = DrawPage(page, false, 10, 20);
            AssertColor(Color.White, printed, 300, 300);
            AssertColor(Color.Red, printed, 395, 385);     // 400,400 less the hard margins
            AssertColor(Color.White, printed, 495, 495);
        }

        [Fact]
        public void SerializableDictionary_ReadsWhatItWritesAndAnEmptyElement()
        {
            XmlSerializer xser = new XmlSerializer(typeof(SerializableDictionary<string, GraphicObjects.PageSettings>));
            SerializableDictionary<string, GraphicObjects.PageSettings> dic = new SerializableDictionary<string, GraphicObjects.PageSettings>();
            dic.Add("a", new GraphicObjects.PageSettings { PrinterName = "PDF", LeftMargin = 80, ScaledWidht = 413.5f });
            dic.Add("b", new GraphicObjects.PageSettings { Width = 1169 });
            StringWriter sw = new StringWriter();
            xser.Serialize(sw, dic);

            var read = (SerializableDictionary<string, GraphicObjects.PageSettings>)xser.Deserialize(new StringReader(sw.ToString()));
            Assert.Equal(new[] { "a", "b" }, read.Keys.ToArray());
            Assert.Equal("PDF", read["a"].PrinterName);
            Assert.Equal(80, read["a"].LeftMargin);
            Assert.Equal(413.5f, read["a"].ScaledWidht);
            Assert.Equal(1169, read["b"].Width);
            Assert.Empty((SerializableDictionary<string, GraphicObjects.PageSettings>)xser.Deserialize(new StringReader("<SerializableDictionaryOfStringPageSettings/>")));
        }

        // Runs forms on a thread of their own; fails rather than hangs.
        static void RunUi(Action action)
        {
            Exception error = null;
            Thread ui = new Thread(() => { try { action(); } catch (Exception e) { error = e; } });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            Assert.True(ui.Join(TimeSpan.FromSeconds(90)), "the window did not close within 90 s");
            if (error != null)
                throw new Exception("UI thread failed", error);
        }

        // Renders the document as the preview does and returns the pages.
        static PreviewPageInfo[] Preview(Document doc, PrintDocument pd, Action<PrintDocument> setRange)
        {
            using (PrintPreviewDialog ppd = new PrintPreviewDialog())
            {
                ppd.Document = pd;
                doc.PreparePrintPreview(ppd);
                PreviewPrintController controller = new PreviewPrintController();
                pd.PrintController = controller;
                setRange(pd);
                pd.Print();
                return controller.GetPreviewPageInfo();
            }
        }

        [Fact]
        public void PrintPage_PrintsThePageRangeAtOwnSizeWhenNoScaleIsSaved()
        {
            RunUi(() =>
            {
                Document doc = Build(null, "missing.png");
                doc.Children.Add(new Page());
                PrintDocument pd = new PrintDocument();
                Assert.Equal(3, Preview(doc, pd, p => p.PrinterSettings.PrintRange = PrintRange.AllPages).Length);
                Assert.Equal(2, Preview(doc, pd, p => { p.PrinterSettings.PrintRange = PrintRange.SomePages; p.PrinterSettings.FromPage = 2; p.PrinterSettings.ToPage = 3; }).Length);
                PreviewPageInfo[] pages = Preview(doc, pd, p => p.PrinterSettings.PrintRange = PrintRange.AllPages);
                Assert.Equal(3, pages.Length);
                AssertColor(Color.Yellow, (Bitmap)pages[0].Image, 290, 190);
                AssertColor(Color.Gray, (Bitmap)pages[0].Image, 300, 300);
            });
        }

        [Fact]
        public void Preview_SettingsButtonRemembersPageSettingsPerDocument()
        {
            string name = "Счёт " + Guid.NewGuid().ToString("N");
            string file = SaveBuilt(name);
            string shown = null, button = null;
            RunUi(() =>
            {
                using (PrintPreviewDialog ppd = new PrintPreviewDialog())
                {
                    ppd.Document = new PrintDocument();
                    Document doc = Document.Load(file);
                    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                    timer.Interval = 300;
                    timer.Tick += delegate
                    {
                        PrintSettingsForm settings = Application.OpenForms.OfType<PrintSettingsForm>().FirstOrDefault();
                        if (settings == null)
                            return;
                        timer.Stop();
                        NumericUpDown[] numbers = settings.Controls.OfType<NumericUpDown>().ToArray();
                        numbers[0].Value = 80;      // left margin
                        numbers[4].Value = 50;      // scale, %
                        settings.DialogResult = DialogResult.OK;
                    };
                    ppd.Shown += delegate
                    {
                        shown = ppd.Text;
                        ToolBar bar = ppd.Controls.OfType<ToolBar>().First();
                        button = bar.Buttons[0].Text;
                        timer.Start();
                        typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(bar, new object[] { new ToolBarButtonClickEventArgs(bar.Buttons[0]) });
                        ppd.Close();
                    };
                    Application.Run(doc.PreparePrintPreview(ppd));
                }

                Document again = Document.Load(file);
                PreviewPageInfo[] pages = Preview(again, new PrintDocument(), p => { });
                Assert.Equal(80, again.SurfaceMargins.Left);
                AssertColor(Color.Yellow, (Bitmap)pages[0].Image, 145, 95);     // 290,190 at half size
                AssertColor(Color.Gray, (Bitmap)pages[0].Image, 290, 190);

                Document other = Document.Load(SaveBuilt(name + " другой"));
                Preview(other, new PrintDocument(), p => { });
                Assert.Equal(50, other.SurfaceMargins.Left);
            });
            Assert.Equal("Предпросмотр - " + name, shown);
            Assert.Equal("Настройки", button);
        }

        [Fact]
        public void Print_ToNamedCupsPdfQueue_WritesAllPages()
        {
            string queue = PrinterSettings.InstalledPrinters.Cast<string>().FirstOrDefault(p => p.IndexOf("PDF", StringComparison.OrdinalIgnoreCase) >= 0);
            Assert.True(queue != null, "No CUPS PDF queue: install cups and printer-driver-cups-pdf, start cupsd and create one (lpadmin -p PDF -v cups-pdf:/ -E ...), as .ci/run does");
            string outDir = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            string[] before = Directory.Exists(outDir) ? Directory.GetFiles(outDir, "*.pdf") : new string[0];

            Document doc = Document.Load(SaveBuilt("Печать " + Guid.NewGuid().ToString("N")));
            System.Threading.Tasks.Task print = System.Threading.Tasks.Task.Run(() =>
            {
                using (PrintDocument pd = new PrintDocument())
                    doc.Print(pd, queue);
            });
            Assert.True(print.Wait(TimeSpan.FromSeconds(60)), "printing to " + queue + " did not return within 60 s");

            string pdf = null;
            for (int i = 0; i < 120 && pdf == null; i++, Thread.Sleep(500))
                pdf = Directory.Exists(outDir) ? Directory.GetFiles(outDir, "*.pdf").Except(before).FirstOrDefault() : null;
            Assert.True(pdf != null, "queue " + queue + " wrote no PDF into " + outDir + " within 60 s (see /var/log/cups)");
            Thread.Sleep(500);
            string text = File.ReadAllText(pdf, System.Text.Encoding.GetEncoding("iso-8859-1"));
            Assert.StartsWith("%PDF", text);
            Assert.Equal(2, Regex.Matches(text, @"/Type\s*/Page[^s]").Count);
        }
    }
}
