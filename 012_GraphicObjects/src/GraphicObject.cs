/*
 * Abstract base for every drawable object on a page. It holds position, size, rotation, AutoSize,
 * fill and background colours, a name, type, index, text and printing flags, and leaves Clone and
 * both Draw overloads to subclasses. Constructor overloads chain down to the parameterless one,
 * which sets the defaults, and then apply position, rotation and size; any overload that takes a
 * size also switches AutoSize off. Both HitTest methods rebuild the object's rectangle rotated
 * about its top-left corner, the same way the drawing code rotates it, so hit results match what
 * is painted.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;

namespace GraphicObjects
{
    [Serializable()]
    [XmlInclude(typeof(TextGraphic))]
    [XmlInclude(typeof(ImageGraphic))]
    [XmlInclude(typeof(EmbeddedImageGraphic))]
    public abstract class GraphicObject : Gliph
    {
        #region Конструкторы

        /// <summary>
        /// Defaults are zero or null, with AutoSize on so image subclasses size themselves from
        /// their picture, and Printable on. The colours start as the empty Color value.
        /// </summary>
        protected GraphicObject()
        {
            m_Position = new Point(0, 0);
            m_Size = new Size(0, 0);
            m_Rotation = 0;
            m_AutoSize = true;
            m_Type = null;
            m_Index = 0;
            m_ImageTag = null;
            m_Name = null;
            m_ImageText = null;

            m_BackGroundColor = new System.Drawing.Color();
            m_BackGroundImage = null;
            m_FillColor = new System.Drawing.Color();
            m_Fill = false;

            m_Printable = true;
        }

        private enum FontScripts : int
        {
            Western = 1,
            Hebrew = 2,
            Arabic = 3,
            Greek = 4,
            Turkish = 5,
            Baltic = 6,
            CentralEuropean = 7,
            Cryllic = 8,
            Thai = 9,
            Vietnamese = 10
        }

        protected GraphicObject(Point graphicPosition)
            : this()
        {
            SetPosition(graphicPosition);
        }

        /// <summary>
        /// An explicit size means the caller has fixed the dimensions, so AutoSize is cleared.
        /// </summary>
        protected GraphicObject(Point graphicPosition, Size graphicSize)
            : this(graphicPosition)
        {
            SetSize(graphicSize);
            AutoSize = false;
        }

        /// <summary>
        /// This overload does not chain through the Point one, so it sets the position itself
        /// before setting the rotation.
        /// </summary>
        protected GraphicObject(Point graphicPosition, float Rotation)
            : this()
        {
            SetPosition(graphicPosition);
            this.Rotation = Rotation;
        }

        protected GraphicObject(int posX, int posY)
            : this(new Point(posX, posY))
        {
        }

        protected GraphicObject(Point graphicPosition, Size graphicSize, float Rotation)
            : this(graphicPosition, Rotation)
        {
            SetSize(graphicSize);
            AutoSize = false;
        }
        protected GraphicObject(int posX, int posY, Size graphicSize)
            : this(new Point(posX, posY), graphicSize)
        {
        }

        protected GraphicObject(int posX, int posY, float Rotation)
            : this(new Point(posX, posY), Rotation)
        {
        }

        protected GraphicObject(int posX, int posY, Size graphicSize, float Rotation)
            : this(new Point(posX, posY), graphicSize, Rotation)
        {
        }

        protected GraphicObject(int posX, int posY, int width, int height)
            : this(new Point(posX, posY), new Size(width, height))
        {
        }

        protected GraphicObject(int posX, int posY, int width, int height, float Rotation)
            : this(new Point(posX, posY), new Size(width, height), Rotation)
        {
        }

        #endregion

        #region Абстрактные методы


        /// <summary>
        /// Subclasses return a new object of their own type; the image subclasses build it through
        /// a size constructor.
        /// </summary>
        public abstract GraphicObject Clone();
        /// <summary>
        /// In the image subclasses Draw(g) is Draw(g, 0, 0); the offset overload shifts where the
        /// object is painted by dX and dY.
        /// </summary>
        public abstract void Draw(Graphics g);
        public abstract void Draw(Graphics g, float dX, float dY);

        #endregion

        /// <summary>
        /// This is null when the object has no parent, and it throws InvalidCastException if the
        /// parent is any Gliph other than a Page.
        /// </summary>
        public Page Page
        {
            get { return (Page)this.Parent; }
        }

        protected bool m_AutoSize;
        protected Color m_BackGroundColor;
        protected Image m_BackGroundImage;
        protected bool m_Fill;
        protected Color m_FillColor;
        protected string m_Name;
        protected int m_Index;
        protected string m_ImageTag;
        protected string m_ImageText;//видимый в редакторе текст
        protected Point m_Position;
        protected float m_Rotation;
        protected Size m_Size;
        protected string m_Type;
        protected bool m_Printable; //допечатываемая информация ( не участвует в отчете, но на принтере появится )
        protected bool m_VisibleInPrintPreview = true; // скрываемая информация в принт-превиюшке

        public virtual Color BackGroundColor
        {
            get { return m_BackGroundColor; }
            set { m_BackGroundColor = value; }
        }

        public virtual string Text
        {
            get { return m_ImageText; }
            set { m_ImageText = value; }
        }

        public virtual Color FillColor
        {
            get { return m_FillColor; }
            set { m_FillColor = value; }
        }

        public virtual bool Fill
        {
            get { return m_Fill; }
            set { m_Fill = value; }
        }

        public virtual string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public virtual int Index
        {
            get { return m_Index; }
            set { m_Index = value; }
        }

        public virtual string Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        /// <summary>
        /// X and Y write straight into the Point field. This works because the field is a variable,
        /// not a property that returns a copy.
        /// </summary>
        public virtual int X
        {
            get { return m_Position.X; }
            set { m_Position.X = value; }
        }

        public virtual int Y
        {
            get { return m_Position.Y; }
            set { m_Position.Y = value; }
        }

        public virtual int Width
        {
            get { return m_Size.Width; }
            set { m_Size.Width = value; }
        }

        public virtual int Height
        {
            get { return m_Size.Height; }
            set { m_Size.Height = value; }
        }

        public virtual float Rotation
        {
            get { return m_Rotation; }
            set { m_Rotation = value; }
        }

        /// <summary>
        /// The comparison only skips writing an equal value; the result is the same as assigning
        /// directly.
        /// </summary>
        public virtual bool AutoSize
        {
            get { return m_AutoSize; }
            set
            {
                if (value != m_AutoSize)
                    m_AutoSize = value;
            }
        }

        public virtual bool Printable
        {
            get { return m_Printable; }
            set
            {
                if (value != m_Printable)
                    m_Printable = value;
            }
        }

        public virtual bool VisibleInPrintPreview
        {
            get { return m_VisibleInPrintPreview; }
            set
            {
                if (value != m_VisibleInPrintPreview)
                    m_VisibleInPrintPreview = value;
            }
        }

        /// <summary>
        /// Returns true when pt lies inside the rectangle X, Y, Width, Height after that rectangle
        /// is rotated by Rotation degrees about its top-left corner. With zero rotation the
        /// identity matrix leaves the rectangle unchanged.
        /// </summary>
        public virtual bool HitTest(Point pt)
        {
            GraphicsPath GrpPath = new GraphicsPath();
            Matrix RotationMatrix = new Matrix();
            Rectangle RegionRectangle = new Rectangle(this.X, this.Y, this.Width, this.Height);
            GrpPath.AddRectangle(RegionRectangle);

            if (this.Rotation != 0)
            {
                PointF rotatePoint = new PointF(this.X, this.Y);
                RotationMatrix.RotateAt(Rotation, rotatePoint, MatrixOrder.Append);
            }
            GrpPath.Transform(RotationMatrix);
            if (GrpPath.IsVisible(pt))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Rectangle selection returns true only when rect wholly contains the axis-aligned bounds
        /// of the rotated rectangle. Example: a 10 x 10 object at 0, 0 rotated 90 degrees spans x
        /// from -10 to 0 and y from 0 to 10, so rect must cover that span, not the unrotated
        /// square.
        /// </summary>
        public virtual bool HitTest(Rectangle rect)
        {
            GraphicsPath GrpPath = new GraphicsPath();
            Matrix RotationMatrix = new Matrix();
            Rectangle RegionRectangle = new Rectangle(this.X, this.Y, this.Width, this.Height);
            GrpPath.AddRectangle(RegionRectangle);

            if (this.Rotation != 0)
            {
                PointF rotatePoint = new PointF(this.X, this.Y);
                RotationMatrix.RotateAt(Rotation, rotatePoint, MatrixOrder.Append);
            }
            GrpPath.Transform(RotationMatrix);
            // Rectangle.Round rounds the float location and size of the path bounds to integers
            // before the containment test.
            Rectangle Bounds = Rectangle.Round(GrpPath.GetBounds());
            if (rect.Contains(Bounds))
                return true;
            else
                return false;
        }

        public virtual Point GetPosition()
        {
            return new Point(m_Position.X, m_Position.Y);
        }

        public virtual void SetPosition(Point Value)
        {
            m_Position = Value;
        }

        public virtual void SetSize(Size Value)
        {
            m_Size = Value;
        }

        public virtual Size GetSize()
        {
            return new Size(m_Size.Width, m_Size.Height);
        }
    }
}
