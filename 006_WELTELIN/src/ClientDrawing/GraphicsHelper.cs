/*
 * Shared drawing helpers for custom-painted controls: fixed border and face colors, a mapping from
 * ContentAlignment to a StringFormat, and routines that draw a rounded outline, a thin
 * system-colored line and a two-pixel shadow strip. Every member is static and no state is kept
 * between calls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ClientDrawing
{
    internal sealed class GraphicsHelper
    {
        /// <summary>
        /// Private so that no instance can be created; callers use the static members through the
        /// class name.
        /// </summary>
        private GraphicsHelper()
        {
        }

        /// <summary>
        /// Each color property builds a new opaque Color from fixed red, green and blue values on
        /// every read.
        /// </summary>
        public static Color SteelBlueBorder
        {
            get { return Color.FromArgb(127, 157, 185); }
        }

        public static Color SandBorder
        {
            get { return Color.FromArgb(201, 199, 186); }
        }

        public static Color DeepBlue
        {
            get { return Color.FromArgb(28, 81, 128); }
        }

        public static Color SandLight
        {
            get { return Color.FromArgb(202, 200, 187); }
        }

        public static Color FaceWhite
        {
            get { return Color.FromArgb(236, 233, 216); }
        }

        public static Color GreyShadow
        {
            get { return Color.FromArgb(161, 161, 146); }
        }

        /// <summary>
        /// Returns a new StringFormat whose LineAlignment takes the vertical part of the alignment
        /// and whose Alignment takes the horizontal part; for example BottomLeft gives
        /// LineAlignment Far and Alignment Near. The caller owns the result and should dispose it.
        /// </summary>
        public static StringFormat GetStringFormat(ContentAlignment contentAlignment)
        {
            // ContentAlignment values are bit flags, so a combination such as TopLeft | TopRight
            // is not a defined member and is rejected here instead of falling through the switch
            // to a default format.
            if (!Enum.IsDefined(typeof(ContentAlignment), contentAlignment))
            {
                throw new InvalidEnumArgumentException("contentAlignment", (int)contentAlignment, typeof(ContentAlignment));
            }

            StringFormat format = new StringFormat();
            switch (contentAlignment)
            {
                case ContentAlignment.MiddleCenter:
                    format.LineAlignment = StringAlignment.Center;
                    format.Alignment = StringAlignment.Center;
                    break;
                case ContentAlignment.MiddleLeft:
                    format.LineAlignment = StringAlignment.Center;
                    format.Alignment = StringAlignment.Near;
                    break;
                case ContentAlignment.MiddleRight:
                    format.LineAlignment = StringAlignment.Center;
                    format.Alignment = StringAlignment.Far;
                    break;
                case ContentAlignment.TopCenter:
                    format.LineAlignment = StringAlignment.Near;
                    format.Alignment = StringAlignment.Center;
                    break;
                case ContentAlignment.TopLeft:
                    format.LineAlignment = StringAlignment.Near;
                    format.Alignment = StringAlignment.Near;
                    break;
                case ContentAlignment.TopRight:
                    format.LineAlignment = StringAlignment.Near;
                    format.Alignment = StringAlignment.Far;
                    break;
                case ContentAlignment.BottomCenter:
                    format.LineAlignment = StringAlignment.Far;
                    format.Alignment = StringAlignment.Center;
                    break;
                case ContentAlignment.BottomLeft:
                    format.LineAlignment = StringAlignment.Far;
                    format.Alignment = StringAlignment.Near;
                    break;
                case ContentAlignment.BottomRight:
                    format.LineAlignment = StringAlignment.Far;
                    format.Alignment = StringAlignment.Far;
                    break;
            }
            return format;
        }

        /// <summary>
        /// Draws the outline clockwise from the top edge, alternating straight edges and quarter
        /// arcs. cornerSize is the full ellipse each arc is cut from, so every edge is shortened by
        /// half of it at both ends: for a 100 by 50 rectangle at (0,0) with a 20 by 10 corner, the
        /// top edge runs from x 10 to 90 and the top-right arc sits in the 20 by 10 box at (80,0).
        /// </summary>
        public static void DrawRoundedRectangle(Graphics graphics, Pen pen, Rectangle rectangle, Size cornerSize)
        {
            // Antialiasing applies only to this outline, and the caller's smoothing mode is
            // restored at the end.
            SmoothingMode previousMode = graphics.SmoothingMode;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;

            graphics.DrawLine(pen, rectangle.Left + cornerSize.Width / 2, rectangle.Top, rectangle.Right - cornerSize.Width / 2, rectangle.Top);
            graphics.DrawArc(pen, rectangle.Right - cornerSize.Width, rectangle.Top, cornerSize.Width, cornerSize.Height, 270, 90);
            graphics.DrawLine(pen, rectangle.Right, rectangle.Top + cornerSize.Height / 2, rectangle.Right, rectangle.Bottom - cornerSize.Height / 2);
            graphics.DrawArc(pen, rectangle.Right - cornerSize.Width, rectangle.Bottom - cornerSize.Height, cornerSize.Width, cornerSize.Height, 0, 90);
            graphics.DrawLine(pen, rectangle.Right - cornerSize.Width / 2, rectangle.Bottom, rectangle.Left + cornerSize.Width / 2, rectangle.Bottom);
            graphics.DrawArc(pen, rectangle.Left, rectangle.Bottom - cornerSize.Height, cornerSize.Width, cornerSize.Height, 90, 90);
            graphics.DrawLine(pen, rectangle.Left, rectangle.Bottom - cornerSize.Height / 2, rectangle.Left, rectangle.Top + cornerSize.Height / 2);
            graphics.DrawArc(pen, rectangle.Left, rectangle.Top, cornerSize.Width, cornerSize.Height, 180, 90);

            graphics.SmoothingMode = previousMode;
        }

        public static void DrawLine(Graphics graphics, int x1, int y1, int x2, int y2)
        {
            // A zero-width pen draws the thinnest line the device allows, one pixel wide whatever
            // the transform.
            graphics.DrawLine(new Pen(SystemColors.ControlDark, 0f), x1, y1, x2, y2);
        }

        public static void DrawVerticalShadow(Graphics graphics, Rectangle rectangle)
        {
            // Fills a strip two pixels wide just left of the rectangle and one row taller than it:
            // for X 10, Y 5 and height 20 it covers columns 8 and 9, rows 5 through 25.
            graphics.FillRectangle(new SolidBrush(SystemColors.ControlDarkDark), rectangle.X - 2, rectangle.Y, 2, rectangle.Height + 1);
        }
    }
}
