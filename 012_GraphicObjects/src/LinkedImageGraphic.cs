/*
 * Draws an image that the document refers to by file path instead of storing it. The constructors
 * chain like those of the embedded variant, setting Path, and only the size overloads turn
 * AutoSize off. GetImage loads the file once into a cached bitmap and returns null on any failure.
 * Draw skips painting when it gets null, and it works inside a graphics container that undoes the
 * rotation afterwards.
 */
using System;
using System.Xml.Serialization;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace GraphicObjects
{
    [Serializable()]
    public class LinkedImageGraphic : ImageGraphic
    {
        #region Конструкторы
        public LinkedImageGraphic()
        {
        }

        public LinkedImageGraphic(Point graphicPosition, string ImagePath)
            : this()
        {
            this.SetPosition(graphicPosition);

            this.Path = ImagePath;
        }

        public LinkedImageGraphic(Point graphicPosition, Size graphicSize, string ImagePath)
            : this(graphicPosition, ImagePath)
        {
            this.SetSize(graphicSize);
            this.AutoSize = false;
        }

        public LinkedImageGraphic(Point graphicPosition, float Rotation, string ImagePath)
            : this(graphicPosition, ImagePath)
        {
            this.Rotation = Rotation;
        }

        public LinkedImageGraphic(int posX, int posY, string ImagePath)
            : this(new Point(posX, posY), ImagePath)
        {
        }

        public LinkedImageGraphic(Point graphicPosition, Size graphicSize, float Rotation, string ImagePath)
            : this(graphicPosition, Rotation, ImagePath)
        {
            this.SetSize(graphicSize);
            this.AutoSize = false;
        }
        public LinkedImageGraphic(int posX, int posY, Size graphicSize, string ImagePath)
            : this(new Point(posX, posY), graphicSize, ImagePath)
        {
        }

        public LinkedImageGraphic(int posX, int posY, float Rotation, string ImagePath)
            : this(new Point(posX, posY), Rotation, ImagePath)
        {
        }

        public LinkedImageGraphic(int posX, int posY, Size graphicSize, float Rotation, string ImagePath)
            : this(new Point(posX, posY), graphicSize, Rotation, ImagePath)
        {
        }

        public LinkedImageGraphic(int posX, int posY, int width, int height, string ImagePath)
            : this(new Point(posX, posY), new Size(width, height), ImagePath)
        {
        }

        public LinkedImageGraphic(int posX, int posY, int width, int height, float Rotation, string ImagePath)
            : this(new Point(posX, posY), new Size(width, height), Rotation, ImagePath)
        {
        }
        #endregion

        #region Тупые методы
        public override GraphicObject Clone()
        {
            // The clone gets the same Path but its own empty cache, so it reads the file again on
            // its first draw.
            return (new LinkedImageGraphic(X, Y, Width, Height, this.Rotation, Path));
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

            // The Transform getter returns a copy, so the rotation about X, Y only applies once
            // the matrix is assigned back to g.
            System.Drawing.Drawing2D.Matrix RotationMatrix = g.Transform;


            if (this.Rotation != 0)
            {
                PointF rotatePoint = new PointF(this.X, this.Y);
                RotationMatrix.RotateAt(this.Rotation, rotatePoint, MatrixOrder.Append);
                g.Transform = RotationMatrix;
            }

            Image usedImage = GetImage();

            // Быстрая проверка, что что-то загрузилось и туда можно рисовать!
            if (usedImage != null)
            {
                if (this.AutoSize)
                {
                    // AutoSize example: 300 px at 150 dpi is 2 inches, and times 100 that gives
                    // 200. The size is therefore in hundredths of an inch and does not depend on
                    // the page. The float result is rounded to the nearest integer.
                    object imgWidthInCentimeters = (usedImage.Width / usedImage.HorizontalResolution)*100;

                    object imgHeightInCentimeters = (usedImage.Height / usedImage.VerticalResolution)*100;

                    Height = Convert.ToInt32(imgHeightInCentimeters);
                    Width = Convert.ToInt32(imgWidthInCentimeters);
                }

                g.DrawImage(
                    usedImage,
                    X + dX,
                    Y + dY,
                    Width,
                    Height
                );
            }
          
            // Востанавливаем все и выстваляем окончательную трансформацию
            g.EndContainer(gContainer);
        }
        #endregion


        /// <summary>
        /// Binary serialization skips this field, and XmlSerializer does not write protected
        /// fields, so after loading the picture is read from Path again.
        /// </summary>
        [NonSerialized] protected Image m_Image;

        /// <summary>
        /// The first successful call caches the bitmap, and later calls return it even if the file
        /// has changed since. Any exception, such as a null Path or a missing file, yields null.
        /// Because the cache then stays null, the load is retried on the next call.
        /// </summary>
        public override Image GetImage()
        {
            try
            {
                if (m_Image == null)
                {
                    m_Image = new Bitmap(m_Path);
                }

                return m_Image;
            }
            catch
            {
                return null;
            }
        }
    }
}
