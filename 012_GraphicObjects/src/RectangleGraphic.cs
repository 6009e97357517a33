/*
 * Describes a rectangle, optionally rotated, whose corner and size come from GraphicObject.
 * Constructors lead into the Point-based ones, and those taking a size switch AutoSize off. Draw
 * fills and then outlines it inside a saved graphics container, and Clone copies it through the
 * size-and-rotation constructor.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GraphicObjects
{
	[Serializable]
	public class RectangleGraphic : ShapeGraphic
	{
		#region Constructor

		public RectangleGraphic() : base()
		{

		}

		public RectangleGraphic(Point graphicPosition) : this()
		{
			SetPosition(graphicPosition);
		}


		public RectangleGraphic(Point graphicPosition,
									Size graphicSize) : this(graphicPosition)
		{
			SetSize(graphicSize);
			AutoSize = false;
		}

		/// <summary>
		/// Sets rotation without a size, so AutoSize stays as the base constructor left it.
		/// </summary>
		public RectangleGraphic(Point graphicPosition,
								float Rotation) : this()
		{
			SetPosition(graphicPosition);
			this.Rotation = Rotation;
		}

		public RectangleGraphic(
						int posX,
						int posY) : this(new Point(posX,posY))
		{
		}

		public RectangleGraphic(Point graphicPosition,
									Size graphicSize,
									float Rotation) : this(graphicPosition, Rotation)
		{
			// The chained constructor has already applied position and rotation; only size and
			// AutoSize remain.
			SetSize(graphicSize);
			AutoSize = false;
		}

		public RectangleGraphic(
						int posX,
						int posY,
						Size graphicSize ) : this(new Point(posX,posY), graphicSize)
		{
		}

		public RectangleGraphic(
						int posX,
						int posY,
						float Rotation) : this(new Point(posX,posY), Rotation)
		{
		}

		public RectangleGraphic(
						int posX,
						int posY,
						Size graphicSize,
						float Rotation) : this(new Point(posX,posY), graphicSize, Rotation)
		{
		}

		public RectangleGraphic(
						int posX,
						int posY,
						int width,
						int height) : this(new Point(posX,posY), new Size(width, height))
		{
		}

		public RectangleGraphic(
						int posX,
						int posY,
						int width,
						int height,
						float Rotation) : this(new Point(posX,posY), new Size(width, height), Rotation)
		{
		}


		#endregion
		#region Methods

		#region Public

		#region New

		#endregion

		#region Shared

		#region Overrides
        public override GraphicObject Clone()
        {
            // Line and fill settings are copied after construction because the constructor takes
            // only geometry.
            RectangleGraphic copy = new RectangleGraphic(GetPosition(), GetSize(), Rotation);
            copy.LineWidth = LineWidth;
            copy.LineColor = LineColor;
            copy.Fill = Fill;
            copy.FillColor = FillColor;
            return copy;
        }

		public override void Draw(Graphics g)
		{
			Draw(g, 0f, 0f);
		}

		public override void Draw(Graphics g, float dX, float dY)
		{
			// BeginContainer and EndContainer bracket the drawing so the rotation applied to
			// g.Transform is undone afterwards.
			GraphicsContainer state = g.BeginContainer();
			Matrix myMatrix = g.Transform;
			if(m_Rotation!=0)
			{
				PointF focus = new PointF(X, Y);
				myMatrix.RotateAt(m_Rotation, focus, MatrixOrder.Append);
				g.Transform = myMatrix;
			}

			// dX and dY are truncated to int: an offset of -1.5 shifts the rectangle by -1.
			Rectangle deviceRectangle = new Rectangle(X+(int)dX,
														Y+(int)dY,
														Width, Height);
		
			// Fill goes first so the outline drawn next is not covered.
			if (Fill)
				g.FillRectangle(new SolidBrush(FillColor), deviceRectangle);
		
			Pen pen = new Pen(LineColor, LineWidth);

			g.DrawRectangle(pen, deviceRectangle);
			g.EndContainer(state);
		}
		#endregion
		#endregion

		#endregion

		#endregion
	}
}
