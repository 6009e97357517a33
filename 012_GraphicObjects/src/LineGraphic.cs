/*
 * Represents a straight segment stored as a start point plus a size that holds the offset from
 * start to end, so Width and Height may be negative. The end-point accessors convert between that
 * offset and absolute coordinates, which is why the start must be set before the end. Draw and
 * HitTest build the same segment and rotate it about the start point.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GraphicObjects
{
    [Serializable]
	public class LineGraphic : ShapeGraphic
	{
		#region Constructor

		public LineGraphic() : base()
		{

		}

		public LineGraphic(Point startPosition) : this()
		{
			SetStartPosition(startPosition);
		}


		public LineGraphic(
			Point startPosition,
			Point endPosition) : this(startPosition)
		{
			// SetEndPosition measures from the current m_Position, so the start set by the chained
			// constructor must already be in place.
			SetEndPosition(endPosition);
			AutoSize = false;
		}

		public LineGraphic(
					int posX,
					int posY) : this(new Point(posX,posY))
		{
		}

		public LineGraphic(
					int startX,
					int startY,
					Point endPosition) : this(new Point(startX, startY), endPosition)
		{
		}



		public LineGraphic(
			Point startPosition,
			Point endPosition,
			float lineWidth,
			Color lineColor) : 
								this(startPosition)
		{
			SetEndPosition(endPosition);
			LineWidth = lineWidth;
			LineColor = lineColor;
			AutoSize = false;
		}


		public LineGraphic(
					int startX,
					int startY,
					int endX,
					int endY) : 
						this(new Point(startX,startY), new Point(endX,endY))
		{
		}

		public LineGraphic(
					int startX,
					int startY,
					int endX,
					int endY,
					float lineWidth,
					Color lineColor) : 
				this(new Point(startX,startY), new Point(endX,endY))
		{
			LineWidth = lineWidth;
			LineColor = lineColor;
			AutoSize = false;
		}

		#endregion
		#region Methods

		#region Public

		#region New

        /// <summary>
        /// Inverse of SetEndPosition: start (10, 20) plus size (-6, 30) gives end (4, 50).
        /// </summary>
        public Point GetEndPosition()
        {
            Point point = new Point(m_Position.X, m_Position.Y);
            point.X += m_Size.Width;
            point.Y += m_Size.Height;
            return point;
        }

		public Point GetStartPosition()
		{
			return GetPosition();
		}

        public void SetEndPosition(Point Value)
        {
            // Stores end minus start, so start (10, 20) and end (4, 50) give Width -6 and Height
            // 30.
            m_Size.Width = Value.X - m_Position.X;
            m_Size.Height = Value.Y - m_Position.Y;
        }

		public void SetStartPosition(Point Value)
		{
			SetPosition(Value);
		}

		#endregion

		#region Shared

		#region Overrides
        public override GraphicObject Clone()
        {
            // The start/end constructor also turns AutoSize off; rotation is copied straight into
            // the field.
            LineGraphic clone = new LineGraphic(GetStartPosition(), GetEndPosition(), LineWidth, LineColor);
            clone.m_Rotation = m_Rotation;
            return clone;
        }

		public override void Draw(Graphics g)
		{
			Draw(g, 0f, 0f);
		}

		/// <summary>
		/// Рисует линию без заполнения
		/// </summary>
		/// <param name="g">Графическая поверхность для рисования</param>
		/// <param name="dX">Смещение координаты по Х</param>
		/// <param name="dY">Смещение координаты по Y</param>
		public override void Draw(Graphics g, float dX, float dY)
		{
			GraphicsContainer state = g.BeginContainer();
			Matrix myMatrix = g.Transform;
			if(m_Rotation!=0)
			{
				PointF focus = new PointF(X, Y);
				myMatrix.RotateAt(m_Rotation, focus, MatrixOrder.Append);
				g.Transform = myMatrix;
			}
			Pen pen = new Pen(LineColor, LineWidth);
			// The offsets stay as floats here, and the end is derived from Width and Height, so a
			// negative size draws up or to the left.
			g.DrawLine(pen, X + dX, Y + dY, X + dX + Width, Y + dY + Height);
			g.EndContainer(state);
		}

		public override bool HitTest(Point pt)
		{
			// Builds the segment without offsets, rotates it about the start as Draw does, and
			// checks whether pt lies on the outline widened by a pen of LineWidth, so thicker
			// lines are easier to hit.
			GraphicsPath path = new GraphicsPath();
			Matrix myMatrix = new Matrix();
			Pen pen = new Pen(LineColor, LineWidth);
        path.AddLine(X, Y, X + Width, Y + Height);
			PointF focus = new PointF(X, Y);
			myMatrix.RotateAt(Rotation, focus, MatrixOrder.Append);
			path.Transform(myMatrix);
			return path.IsOutlineVisible(pt, pen);
		}
		#endregion
		#endregion

		#endregion

		#endregion
	}
}
