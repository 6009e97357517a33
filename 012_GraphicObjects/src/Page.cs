using System;
using System.Drawing;
using System.Xml.Serialization;

namespace GraphicObjects
{
    /// <summary>
    /// One page of a Document; its children are the GraphicObjects drawn on it, in page units of
    /// 1/100 inch (the units of printing).
    /// </summary>
    [Serializable()]
    public class Page : Gliph
    {
        public Page()
        {
            m_HorizontalResolution = 100;
            m_VerticalResolution = 100;
        }

        protected float m_HorizontalResolution;
        protected float m_VerticalResolution;

        /// <summary>
        /// Page units per inch, used to size auto-sized embedded images.
        /// </summary>
        public virtual float HorizontalResolution
        {
            get { return m_HorizontalResolution; }
            set { m_HorizontalResolution = value; }
        }

        public virtual float VerticalResolution
        {
            get { return m_VerticalResolution; }
            set { m_VerticalResolution = value; }
        }

        /// <summary>
        /// Draws the page's objects. On the printer the origin is the printable area's corner, so
        /// objects are moved back by the hard margins and only Printable ones are drawn; in the
        /// preview the origin is the page's corner and only VisibleInPrintPreview ones are drawn.
        /// </summary>
        public virtual void PrintObjects(Graphics g, float hardMarginX, float hardMarginY, bool preview)
        {
            foreach (GraphicObject graphic in Children)
            {
                if (preview)
                {
                    if (graphic.VisibleInPrintPreview)
                        graphic.Draw(g, 0, 0);
                }
                else if (graphic.Printable)
                    graphic.Draw(g, -hardMarginX, -hardMarginY);
            }
        }
    }
}
