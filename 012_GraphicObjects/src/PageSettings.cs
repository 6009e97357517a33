using System;

namespace GraphicObjects
{
    /// <summary>
    /// Page settings remembered for one document name: page size and margins in 1/100 inch, the
    /// size each page is scaled to, and the printer.
    /// </summary>
    [Serializable]
    public class PageSettings
    {
        public string PrinterName;
        public int Width;
        public int Height;
        public int LeftMargin;
        public int RightMargin;
        public int TopMargin;
        public int BottomMargin;
        public float ScaledWidht;
        public float ScaledHeight;
    }
}
