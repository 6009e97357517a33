/*
 * Plain serializable holder for Font constructor arguments, filled by TextGraphic's Font setter
 * and read back to rebuild the font.
 */
using System;
using System.Drawing;

namespace GraphicObjects
{
    [Serializable]
    public class FontStruct
    {
        public bool AutoSize;
        public string familyName;
        public float emSize;
        public FontStyle style;
        public GraphicsUnit unit;
        public byte gdiCharSet;
        public bool gdiVerticalFont;
    }
}
