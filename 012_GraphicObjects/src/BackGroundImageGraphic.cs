using System;
using System.Drawing;

namespace GraphicObjects
{
    /// <summary>
    /// Embedded picture of the blank form behind a page: seen in the preview, not printed, since
    /// the paper already carries it.
    /// </summary>
    [Serializable()]
    public class BackGroundImageGraphic : EmbeddedImageGraphic
    {
        public BackGroundImageGraphic()
        {
            m_Printable = false;
        }

        public BackGroundImageGraphic(int posX, int posY, int width, int height, Image startingImage)
            : base(posX, posY, width, height, startingImage)
        {
            m_Printable = false;
        }

        public override GraphicObject Clone()
        {
            return new BackGroundImageGraphic(X, Y, Width, Height, Image);
        }
    }
}
