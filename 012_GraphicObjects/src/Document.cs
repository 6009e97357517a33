using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing;

namespace GraphicObjects
{
    [Serializable()]
    [XmlRoot(ElementName = "Document", Namespace = "", IsNullable = false)]
    [XmlInclude(typeof(Page))]
    [XmlInclude(typeof(TextGraphic))]
    [XmlInclude(typeof(ImageGraphic))]
    [XmlInclude(typeof(EmbeddedImageGraphic))]
    [XmlInclude(typeof(BackGroundImageGraphic))]
    [XmlInclude(typeof(LinkedImageGraphic))]
    [XmlInclude(typeof(LineGraphic))]
    [XmlInclude(typeof(RectangleGraphic))]
    [XmlInclude(typeof(EllipseGraphic))]
    public partial class Document : Gliph
    {
        /// <summary>
        /// Target page size that the print handler scales each printed page to. Both stay zero
        /// (no scaling) until loaded from saved settings or set in the settings dialog.
        /// </summary>
        private float m_scaledWidth;
        private float m_scaledHeight;
        private string printerName;
        /// <summary>
        /// Page size, origin always (0,0) when restored, in the same units as the print margins.
        /// </summary>
        private System.Drawing.Rectangle m_SurfaceBounds;
        /// <summary>
        /// Printable area held as a rectangle: Left/Top are the left/top margins, Width/Height are
        /// the area between the margins, not the right/bottom margins.
        /// </summary>
        private System.Drawing.Rectangle m_SurfaceMargins;

        [XmlAttribute()]
        public string DocumentName;

        public System.Drawing.Rectangle SurfaceBounds
        {
            get { return m_SurfaceBounds; }
            set { m_SurfaceBounds = value; }
        }

        public System.Drawing.Rectangle SurfaceMargins
        {
            get { return m_SurfaceMargins; }
            set { m_SurfaceMargins = value; }
        }

        /// <summary>
        /// Reads a .tpx file: this document as XML.
        /// </summary>
        public static Document Load(string fileName)
        {
            XmlSerializer xser = new XmlSerializer(typeof(Document));
            using (System.IO.FileStream fs = System.IO.File.OpenRead(fileName))
                return (Document)xser.Deserialize(fs);
        }

        /// <summary>
        /// Prints with the page settings saved for DocumentName: on printerName without a dialog,
        /// or, when printerName is null, on the printer and pages chosen in the print dialog.
        /// </summary>
        public void Print(PrintDocument printDocument, string printerName)
        {
            printDocument.PrintPage -= new PrintPageEventHandler(designSurfacePrintDocument_PrintPage);
            printDocument.PrintPage += new PrintPageEventHandler(designSurfacePrintDocument_PrintPage);
            LoadPrinterSettings(printDocument);
            if (printerName != null)
                printDocument.PrinterSettings.PrinterName = printerName;
            else
            {
                PrintDialog dlgPrint = new PrintDialog();
                dlgPrint.Document = printDocument;
                dlgPrint.AllowSomePages = true;
                if (dlgPrint.ShowDialog() != DialogResult.OK)
                    return;
            }
            printDocument.DocumentName = DocumentName;
            printDocument.Print();
        }

        /// <summary>
        /// Wires a preview dialog to this document: print handler, saved page settings for
        /// DocumentName, window title, and a settings button on its toolbar.
        /// </summary>
        public PrintPreviewDialog PreparePrintPreview(PrintPreviewDialog ppdPreview)
        {
            //Get the print document of the preview.
            System.Drawing.Printing.PrintDocument designSurfacePrintDocument = ppdPreview.Document;
            
            //Attach the print page event handler once.
            designSurfacePrintDocument.PrintPage -= new PrintPageEventHandler(designSurfacePrintDocument_PrintPage);
            // Removing before adding keeps exactly one subscription, so repeated calls with the
            // same dialog never print each page twice.
            designSurfacePrintDocument.PrintPage += new PrintPageEventHandler(designSurfacePrintDocument_PrintPage);

            //Check the printerName that was last use, and restore its
            //settings.
            LoadPrinterSettings(designSurfacePrintDocument);

            //Set the text of the print dialog to include the name of
            //the report
           Form frmPreview = ppdPreview.FindForm();
           //Set the window text.
           frmPreview.Text = "Предпросмотр - " + DocumentName;
           // Each insert goes at index 0, so the settings button ends up first and the separator
           // second.
           frmPreview.StartPosition = FormStartPosition.CenterScreen;

           //Add a tool button to the print preview toolbar
           //that brings up a print settings dialog box.
           ToolStrip tsTools = ppdPreview.Controls["toolStrip1"] as ToolStrip;
           if (tsTools != null)
           {
           tsTools.Items.Insert(0, new ToolStripSeparator());
           tsTools.Items.Insert(0,new ToolStripButton("Настройки", null, delegate { ConfigureDocumentSettings(designSurfacePrintDocument); }));
           }
           else
           {
               // Mono's preview dialog has a ToolBar of ToolBarButtons in place of "toolStrip1".
               ToolBar tbTools = (ToolBar)ppdPreview.Controls[0];
               ToolBarButton tbbSettings = new ToolBarButton("Настройки");
               ToolBarButton tbbSeparator = new ToolBarButton();
               tbbSeparator.Style = ToolBarButtonStyle.Separator;
               // Insert does not lay the bar out again there, AddRange does; the Close button,
               // placed by hand, moves past the last button.
               ToolBarButton[] tbbOld = new ToolBarButton[tbTools.Buttons.Count];
               ((System.Collections.ICollection)tbTools.Buttons).CopyTo(tbbOld, 0);
               tbTools.Buttons.Clear();
               tbTools.TextAlign = ToolBarTextAlign.Right;
               tbTools.Buttons.AddRange(new ToolBarButton[] { tbbSettings, tbbSeparator });
               tbTools.Buttons.AddRange(tbbOld);
               foreach (Control ctlTool in tbTools.Controls)
                   if (ctlTool.Dock == DockStyle.None)
                       ctlTool.Left = tbbOld[tbbOld.Length - 1].Rectangle.Right + 4;
               tbTools.ButtonClick += delegate(object sender, ToolBarButtonClickEventArgs e) { if (e.Button == tbbSettings) ConfigureDocumentSettings(designSurfacePrintDocument); };
           }

            return ppdPreview;
        }

        /// <summary>
        /// Shows the print settings dialog for this document. On OK it stores the new size,
        /// margins, scale and printer and saves them under DocumentName; it returns false when
        /// cancelled, leaving the stored values unchanged.
        /// </summary>
        public bool ConfigureDocumentSettings(System.Drawing.Printing.PrintDocument designSurfacePrintDocument)
        {
            //Run the page setup dialog.
            designSurfacePrintDocument.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(SurfaceMargins.Left,
                                                                                                          SurfaceBounds.Width - (SurfaceMargins.Width + SurfaceMargins.Left),
                                                                                                          SurfaceMargins.Top,
                                                                                                          SurfaceBounds.Height - (SurfaceMargins.Height + SurfaceMargins.Top));

            PrintSettingsForm frmPrintSettings = new PrintSettingsForm(designSurfacePrintDocument, m_scaledWidth, m_scaledHeight);

            if (frmPrintSettings.ShowDialog() == DialogResult.OK)
            {
                //Save the new page dimensions.
                SurfaceBounds = designSurfacePrintDocument.DefaultPageSettings.Bounds;

                // Inverse of the conversion above. Example: height 1169, top 40, bottom 60 gives
                // Height 1169 - (40 + 60) = 1069.
                SurfaceMargins = new System.Drawing.Rectangle(designSurfacePrintDocument.DefaultPageSettings.Margins.Left,
                                                               designSurfacePrintDocument.DefaultPageSettings.Margins.Top,
                                                               designSurfacePrintDocument.DefaultPageSettings.Bounds.Width - (designSurfacePrintDocument.DefaultPageSettings.Margins.Right + designSurfacePrintDocument.DefaultPageSettings.Margins.Left),
                                                               designSurfacePrintDocument.DefaultPageSettings.Bounds.Height - (designSurfacePrintDocument.DefaultPageSettings.Margins.Top + designSurfacePrintDocument.DefaultPageSettings.Margins.Bottom));

                m_scaledWidth = frmPrintSettings.scaledWidth;
                m_scaledHeight = frmPrintSettings.scaledHeight;
                // Captured here so SavePrinterSettings can store it with the page settings.
                printerName = designSurfacePrintDocument.PrinterSettings.PrinterName;

                //Save the new page settings.
                SavePrinterSettings();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Restores the page size, margins, printer and scale saved for DocumentName. Does nothing
        /// when DocumentName is null, when nothing is stored, or when the stored set has no entry
        /// for this name. In those cases the document keeps its current values.
        /// </summary>
        private void LoadPrinterSettings(System.Drawing.Printing.PrintDocument document)
        {
            if (DocumentName != null)
            {
                //Serialize the page settings to and from XML using the Xml Serializer class.
                SerializableDictionary<string, PageSettings> dicPrinterSettings = new SerializableDictionary<string,PageSettings>();
                System.Xml.Serialization.XmlSerializer xser = new System.Xml.Serialization.XmlSerializer(typeof(SerializableDictionary<string, PageSettings>));
                PageSettings printerSettings = new PageSettings();

                //Оставлю глючку для старых клиентов - это просто еще одна имитация _Default
                if ((GraphicObjects.Properties.DocumentPrintSettings.Default.PrintSettings!=null) && (GraphicObjects.Properties.DocumentPrintSettings.Default.PrintSettings!=""))
                {
                    // Older stored settings are copied into the roaming store only while it is
                    // empty, so values already in the roaming store are never overwritten.
                    if ((GraphicObjects.Properties.RoamingPrintSettings.Default.PrintSettings==null) || (GraphicObjects.Properties.RoamingPrintSettings.Default.PrintSettings==""))
                    {
                        GraphicObjects.Properties.RoamingPrintSettings.Default.PrintSettings=  GraphicObjects.Properties.DocumentPrintSettings.Default.PrintSettings;
                        GraphicObjects.Properties.RoamingPrintSettings.Default.Save();
                    }
                }
                

                //Загрузим глобальную конфигурацию
                if ((GraphicObjects.Properties.RoamingPrintSettings.Default.PrintSettings != null) && (GraphicObjects.Properties.RoamingPrintSettings.Default.PrintSettings != ""))
                {
                    System.Xml.XmlTextReader xtr = new System.Xml.XmlTextReader(new System.IO.StringReader(GraphicObjects.Properties.RoamingPrintSettings.Default.PrintSettings));
                    // DTDs are refused when reading the stored settings text.
                    xtr.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                    dicPrinterSettings = (SerializableDictionary<string, PageSettings>)xser.Deserialize(xtr);

                    //Если в наборе настроек был такой документ, то безусловно берем их из набора
                    bool bDocspecificSettingsFound=false;
                    foreach (KeyValuePair<string, PageSettings> kvp in dicPrinterSettings)
                    {
                        if (kvp.Key == DocumentName)
                        {
                            bDocspecificSettingsFound=true;
                            printerSettings = kvp.Value;
                            break;
                        }
                    }
                    
                    //И применим то, что было в наборе настроек
                    if(bDocspecificSettingsFound)
                    {
                        //Check if the last printer used is valid, and set the
                        //printer.
                        if (string.IsNullOrEmpty(printerSettings.PrinterName) == false)
                        {
                            // Try the stored printer first; the check below decides whether it is
                            // kept.
                            document.PrinterSettings.PrinterName = printerSettings.PrinterName;
                            if (document.PrinterSettings.IsValid == false)
                            {
                                //If the printer is invalid, then reset it to null.
                                document.PrinterSettings.PrinterName = null;
                            }
                        }

                        //Update page dimensions and margins to restore the last used settings.
                        SurfaceBounds = new System.Drawing.Rectangle(0, 0, printerSettings.Width, printerSettings.Height);
                        
                        // Stored as four margins, rebuilt into the rectangle form. Example: width
                        // 827, left 50, right 30 gives Width 827 - (30 + 50) = 747.
                        SurfaceMargins = new System.Drawing.Rectangle(printerSettings.LeftMargin, printerSettings.TopMargin, printerSettings.Width - (printerSettings.RightMargin + printerSettings.LeftMargin), printerSettings.Height - (printerSettings.BottomMargin + printerSettings.TopMargin));
                        
                        // The stored size is the current page size with sides swapped, so flip
                        // orientation. Example: stored 1169x827 against default 827x1169 switches
                        // Landscape.
                        if ((SurfaceBounds.Width == document.DefaultPageSettings.Bounds.Height) && (SurfaceBounds.Height == document.DefaultPageSettings.Bounds.Width))
                            document.DefaultPageSettings.Landscape = !document.DefaultPageSettings.Landscape;
                        
                        // A zero in either scale value means none was stored; the current scale is
                        // kept rather than printing at zero size.
                        if (printerSettings.ScaledWidht != 0 && printerSettings.ScaledHeight != 0)
                        {
                            m_scaledWidth = printerSettings.ScaledWidht;
                            m_scaledHeight = printerSettings.ScaledHeight;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes this document's current size, margins, scale and printer into the shared roaming
        /// settings. Entries for other documents are kept. Does nothing when DocumentName is null.
        /// </summary>
        private void SavePrinterSettings()
        {
            if (DocumentName != null)
            {
                //Store the printer settings
                SerializableDictionary<string, PageSettings> printingConfigurations = new SerializableDictionary<string, PageSettings>();
                System.Xml.Serialization.XmlSerializer xser = new System.Xml.Serialization.XmlSerializer(typeof(SerializableDictionary< string, PageSettings >));

                PageSettings printerSettings = new PageSettings();
                // Converts rectangle form back to a bottom margin. Example: bounds height 1169,
                // margins Top 50 and Height 1069 give Bottom 1119, so the margin is 1169 - 1119 =
                // 50.
                printerSettings.BottomMargin = SurfaceBounds.Bottom - SurfaceMargins.Bottom;
                printerSettings.RightMargin = SurfaceBounds.Right - SurfaceMargins.Right;
                printerSettings.TopMargin = SurfaceMargins.Top;
                printerSettings.LeftMargin = SurfaceMargins.Left;
                printerSettings.ScaledWidht = m_scaledWidth;
                printerSettings.ScaledHeight = m_scaledHeight;
                printerSettings.Width = SurfaceBounds.Width;
                printerSettings.Height = SurfaceBounds.Height;
                printerSettings.PrinterName = printerName;

                if ((GraphicObjects.Properties.RoamingPrintSettings.Default.PrintSettings != null) && (GraphicObjects.Properties.RoamingPrintSettings.Default.PrintSettings != ""))
                {
                    System.Xml.XmlTextReader xtr = new System.Xml.XmlTextReader(new System.IO.StringReader(GraphicObjects.Properties.RoamingPrintSettings.Default.PrintSettings));
                    xtr.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                    printingConfigurations = (SerializableDictionary<string, PageSettings>)xser.Deserialize(xtr);

                    //Если это корректировка (или появление пустого) и мы должны были применить дефолт - 
                    //нужно сделать оверрайд конфиги для текущего документа. А если конфиги изменились,
                    //то добавляем новые
                    bool bDocSettingsFound = false;
                    // An existing entry is updated field by field on the stored object, so there
                    // is only ever one entry per document name.
                    foreach (KeyValuePair<string, PageSettings> kvp in printingConfigurations)
                    {
                        //Если для отчета уже были настройки - перезасетим их
                        if (kvp.Key == DocumentName)
                        {
                            bDocSettingsFound = true;
                            kvp.Value.BottomMargin = printerSettings.BottomMargin;
                            kvp.Value.RightMargin = printerSettings.RightMargin;
                            kvp.Value.TopMargin = printerSettings.TopMargin;
                            kvp.Value.LeftMargin = printerSettings.LeftMargin;
                            kvp.Value.ScaledWidht = printerSettings.ScaledWidht;
                            kvp.Value.ScaledHeight = printerSettings.ScaledHeight;
                            kvp.Value.Width = printerSettings.Width;
                            kvp.Value.Height = printerSettings.Height;
                            kvp.Value.PrinterName = printerSettings.PrinterName;
                            break;
                        }
                    }
                    if (!bDocSettingsFound)
                    {
                        // Add on a name already present would throw. The loop above guarantees it
                        // is absent here.
                        printingConfigurations.Add(DocumentName, printerSettings);
                    }
                }
                else
                {
                    printingConfigurations.Add(DocumentName, printerSettings);
                }

                // The whole set, including other documents' entries, is serialized back and
                // replaces the stored text.
                System.IO.StringWriter sw = new System.IO.StringWriter();
                System.Xml.XmlTextWriter xtw = new System.Xml.XmlTextWriter(sw);

                xser.Serialize(xtw, printingConfigurations);
                GraphicObjects.Properties.RoamingPrintSettings.Default.PrintSettings = sw.ToString();
                GraphicObjects.Properties.RoamingPrintSettings.Default.Save();
            }
        }

        //Private field that marks the start of a new print run.
        private bool freshPrint = true;
        //Private field that stores the last page to be printed.
        private int toPrintPage = 0;
        //Private field that stores the next page to be printed.
        private int fromPrintPage = 0;

        //print page event handler.
        private void designSurfacePrintDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Applied on every page because each page gets its own Graphics. Example: scaled width
            // 700 on a page 850 wide draws at 700/850 ≈ 0.82. With no scale stored the page
            // prints at its own size rather than at zero size.
            if (m_scaledWidth != 0 && m_scaledHeight != 0)
                e.Graphics.ScaleTransform(m_scaledWidth / e.PageBounds.Width, m_scaledHeight / e.PageBounds.Height);

            // The first page event of a run fixes the page range. The flag is set again after the
            // last page so the next print or preview starts over.
            if (freshPrint)
            {
                //If the report is to be printed fresh, then initialize the first and last
                //printing pages from the print settings.
                freshPrint = false;

                if (e.PageSettings.PrinterSettings.PrintRange == System.Drawing.Printing.PrintRange.AllPages)
                {
                    fromPrintPage = 1;
                    // Every child is treated as a page; the print below casts each one to Page.
                    toPrintPage = Children.Count;
                }
                else if (e.PageSettings.PrinterSettings.PrintRange == System.Drawing.Printing.PrintRange.CurrentPage)
                {
                    fromPrintPage = 1;
                    // "Current page" always means the first page here.
                    toPrintPage = 1;
                }
                else
                {
                    //Set the print from all the settings.
                    fromPrintPage = e.PageSettings.PrinterSettings.FromPage;
                    toPrintPage = e.PageSettings.PrinterSettings.ToPage;
                }
            }

            // True when rendering into the preview, passed on so pages can tell the preview from
            // real printing.
            bool m = false;
            PrintDocument doc = sender as PrintDocument;
            if (doc != null)
                m = doc.PrintController.IsPreview;

            //Print the current page by invoking the PrintObjects method
            //of the page.
            if (fromPrintPage > 0 && fromPrintPage <= Children.Count)
                ((Page)Children[fromPrintPage - 1]).PrintObjects(e.Graphics, e.PageSettings.HardMarginX, e.PageSettings.HardMarginY, m);

            // The same handler is called again for the next page while HasMorePages is true;
            // fromPrintPage is the page number for that next call.
            if (fromPrintPage < toPrintPage)
            {
                e.HasMorePages = true;
                fromPrintPage++;
            }
            else
            {
                freshPrint = true;
            }
        }


    }
}
