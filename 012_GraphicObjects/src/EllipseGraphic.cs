/*
 * Describes an ellipse by its bounding box, using the position and size held in GraphicObject. The
 * constructors all lead into the Point-based ones, and those given a size switch AutoSize off.
 * Draw fills the box and then outlines it, optionally rotated about (X, Y). Clone rebuilds a copy
 * through the size-and-rotation constructor.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GraphicObjects
{
	[Serializable]
	public class EllipseGraphic : ShapeGraphic
	{
		#region Constructor

		public EllipseGraphic() : base()
		{

		}

		public EllipseGraphic(Point graphicPosition) : this()
		{
			SetPosition(graphicPosition);
		}


		public EllipseGraphic(Point graphicPosition,
									Size graphicSize) : this(graphicPosition)
		{
			SetSize(graphicSize);
			AutoSize = false;
		}

		public EllipseGraphic(Point graphicPosition, float Rotation) : this()
		{
			SetPosition(graphicPosition);
			this.Rotation = Rotation;
		}

		public EllipseGraphic(
						int posX,
						int posY) : this(new Point(posX,posY))
		{
		}

		public EllipseGraphic(Point graphicPosition,
									Size graphicSize,
									float Rotation) : this(graphicPosition, Rotation)
		{
			SetSize(graphicSize);
			AutoSize = false;
		}

		public EllipseGraphic(
						int posX,
						int posY,
						Size graphicSize) : this(new Point(posX,posY), graphicSize)
		{
		}

		public EllipseGraphic(
						int posX,
						int posY,
						float Rotation) : this(new Point(posX,posY), Rotation)
		{
		}

		public EllipseGraphic(
						int posX,
						int posY,
						Size graphicSize,
						float Rotation) : this(new Point(posX,posY), graphicSize, Rotation)
		{
		}

		public EllipseGraphic(
						int posX,
						int posY,
						int width,
						int height) : this(new Point(posX,posY), new Size(width, height))
		{
		}

		public EllipseGraphic(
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
            // The constructor used here also sets AutoSize to false, so the copy has it off
            // whatever the source had.
            EllipseGraphic copy = new EllipseGraphic(GetPosition(), GetSize(), Rotation);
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
			// The container saves the graphics state, and EndContainer below restores it, so the
			// rotation set here does not carry into later drawing on g.
			GraphicsContainer state = g.BeginContainer();
			Matrix myMatrix = g.Transform;
			// A zero angle leaves the transform untouched; otherwise the rotation is appended to
			// the existing transform, pivoting on the unshifted point (X, Y).
			if(m_Rotation != 0)
			{
				PointF focus = new PointF(X, Y);
				myMatrix.RotateAt(m_Rotation, focus, MatrixOrder.Append);
				g.Transform = myMatrix;
			}

			// The offsets are cast to int, which truncates them: dX = 2.7 moves the box by 2.
			Rectangle deviceRectangle = new Rectangle(X+(int)dX,
														Y+(int)dY,
														Width, Height);
		
			// Filling before drawing the outline keeps the outline on top of the fill.
			if (Fill)
				g.FillEllipse(new SolidBrush(FillColor), deviceRectangle);
		
			Pen pen = new Pen(LineColor, LineWidth);
			g.DrawEllipse(pen, deviceRectangle);
			g.EndContainer(state);
		}
		#endregion

		#endregion

		#endregion

		#endregion
	}
}
