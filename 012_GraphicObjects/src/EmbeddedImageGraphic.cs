/*
 * Draws an image that is stored inside the document itself rather than read from a file. All
 * constructor overloads lead into the position-and-image one, and the overloads that take a size
 * also turn AutoSize off. Draw rotates the graphics about the object's top-left corner inside a
 * saved container. It may then resize the object from the image's pixel size and resolution before
 * painting it. ImageSerialized carries the picture through XML as BMP bytes, while the Image
 * property itself is ignored by the serializer.
 */
using System;
using System.Xml.Serialization;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.ComponentModel;

namespace GraphicObjects
{
    [Serializable()]
    [XmlInclude(typeof(Bitmap))]
    public class EmbeddedImageGraphic : ImageGraphic
    {
        #region Конструкторы

        public EmbeddedImageGraphic()
        {
        }

        public EmbeddedImageGraphic(Point graphicPosition, Image startingImage)
            : this()
        {
            this.SetPosition(graphicPosition);

            Image = startingImage;
        }

        /// <summary>
        /// Giving an explicit size turns AutoSize off, so Draw keeps this size instead of
        /// recomputing it from the image.
        /// </summary>
        public EmbeddedImageGraphic(Point graphicPosition, Size graphicSize, Image startingImage)
            : this(graphicPosition, startingImage)
        {
            this.SetSize(graphicSize);
            this.AutoSize = false;
        }

        public EmbeddedImageGraphic(Point graphicPosition, float Rotation, Image startingImage)
            : this(graphicPosition, startingImage)
        {
            this.Rotation = Rotation;
        }

        public EmbeddedImageGraphic(int posX, int posY, Image startingImage)
            : this(new Point(posX, posY), startingImage)
        {
        }

        public EmbeddedImageGraphic(Point graphicPosition, Size graphicSize, float Rotation, Image startingImage)
            : this(graphicPosition, Rotation, startingImage)
        {
            this.SetSize(graphicSize);
            this.AutoSize = false;
        }

        public EmbeddedImageGraphic(int posX, int posY, Size graphicSize, Image startingImage)
            : this(new Point(posX, posY), graphicSize, startingImage)
        {
        }

        public EmbeddedImageGraphic(int posX, int posY, float Rotation, Image startingImage)
            : this(new Point(posX, posY), Rotation, startingImage)
        {
        }

        public EmbeddedImageGraphic(int posX, int posY, Size graphicSize, float Rotation, Image startingImage)
            : this(new Point(posX, posY), graphicSize, Rotation, startingImage)
        {
        }

        public EmbeddedImageGraphic(int posX, int posY, int width, int height, Image startingImage)
            : this(new Point(posX, posY), new Size(width, height), startingImage)
        {
        }

        public EmbeddedImageGraphic(int posX, int posY, int width, int height, float Rotation, Image startingImage)
            : this(new Point(posX, posY), new Size(width, height), Rotation, startingImage)
        {
        }
        #endregion

        #region Тупые методы
        /// <summary>
        /// The clone refers to the same Image object, not a copy. Because it is built through a
        /// size constructor, its AutoSize is always off.
        /// </summary>
        public override GraphicObject Clone()
        {
            return new EmbeddedImageGraphic(X, Y, Width, Height, this.Rotation, Image);
        }
        #endregion

        #region Методики для рисоваия
        public override void Draw(Graphics g)
        {
            this.Draw(g, 0, 0);
        }

        public override void Draw(Graphics g, float dX, float dY)
        {
            // Сохраняем трансформацию и делаем поворот
            GraphicsContainer gContainer = g.BeginContainer();

            // Graphics.Transform returns a copy of the matrix, so the rotation only takes effect
            // once the matrix is assigned back. EndContainer below undoes it, so later objects are
            // not rotated.
            System.Drawing.Drawing2D.Matrix RotationMatrix = g.Transform;

            if (this.Rotation != 0)
            {
                // The pivot is the stored top-left corner X, Y.
                PointF rotatePoint = new PointF(X, Y);
                RotationMatrix.RotateAt(Rotation, rotatePoint, MatrixOrder.Append);
                g.Transform = RotationMatrix;
            }

            //Рисуем зашитую картинку...
            if (m_Image != null)
            {
                // AutoSize example: 600 px at 300 dpi is 2 inches; multiplied by the owning page's
                // HorizontalResolution, say 100, that gives Width 200. Convert.ToInt32 rounds the
                // float to the nearest whole number. This overwrites Width and Height on every
                // draw, and it needs the object to sit in a Page, because Page casts Parent.
                if (this.AutoSize)
                {
                    //Встречаются утюги с хитрыми размерами картинок и разрешениями, из-за чего размеры получаются нецелые!
                    //повышаем разрешение, чтоб получить целые размеры  (в случае разрешения в 75dpi это ~ 4000px по ширине)
                    object imgWidthInCentimeters = (m_Image.Width / m_Image.HorizontalResolution) *
                                                            this.Page.HorizontalResolution;

                    object imgHeightInCentimeters = (m_Image.Height / m_Image.VerticalResolution) *
                                                             this.Page.VerticalResolution;

                    Height = Convert.ToInt32(imgHeightInCentimeters);
                    Width = Convert.ToInt32(imgWidthInCentimeters);
                }

                // The image is drawn scaled to Width x Height at the offset position, so with
                // AutoSize off the picture is stretched to the stored size.
                g.DrawImage(
                    m_Image,
                    X + dX,
                    Y + dY,
                    Width,
                    Height
                );


            }

            // востанавливаем все
            g.EndContainer(gContainer);
        }
        #endregion

        public override Image GetImage()
        {
            return Image;
        }

        protected Image m_Image;

        [XmlIgnore]
        public Image Image
        {
            get { return m_Image; }
            set { m_Image = value; }
        }

        /// <summary>
        /// XML carries the picture as a byte array, which XmlSerializer writes as base64, under the
        /// element name Image. The property is hidden from editors and property grids.
        /// </summary>
        [XmlElement("Image"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public byte[] ImageSerialized
        {
            get
            {
                if (Image == null)
                    return null;
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    // BMP stores the pixels without lossy compression, whatever format the image
                    // came from.
                    Image.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
                    return ms.ToArray();
                }
            }
            set
            {
                // Null clears the image, so Draw then paints nothing for this object.
                if (value == null)
                {
                    this.Image = null;
                    return;
                }
                // GDI+ reads the bitmap from its stream for as long as the bitmap lives, so the
                // stream is left open.
                this.Image = new Bitmap(new System.IO.MemoryStream(value));
            }
        }
    }
}
