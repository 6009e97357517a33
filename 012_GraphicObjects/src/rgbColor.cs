/*
 * Four public int channels, serializable; the values are not range-checked.
 */
using System;

namespace GraphicObjects
{
    [Serializable]
    public class rgbColor
    {
        public int red;
        public int green;
        public int blue;
        public int alpha;
    }
}
