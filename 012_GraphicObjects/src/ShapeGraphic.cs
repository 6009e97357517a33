/*
 * Holds the stroke and fill settings shared by the drawable shapes: a line width, line and fill
 * colours, and a fill flag, defaulting to 1, black, white and off. The colours are marked
 * XmlIgnore and are exposed instead as rgbColor properties that convert to and from their
 * channels.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;

namespace GraphicObjects
{
	[Serializable]
	public abstract class ShapeGraphic
						  : GraphicObject
	{
		#region Constructor

		public ShapeGraphic() : base()
		{
			m_lineWidth = 1f;
			m_lineColor = Color.Black;
			m_fillColor = Color.White;
			m_fill  = false;
            X1 = 0;
            X2 = 0;
            Y1 = 0;
            Y2 = 0;
		}

		#endregion
		#region Properties

		#region Public

		public override bool Fill
		{
			get
			{
				return m_fill;
			}

			set
			{
				m_fill = value;
			}
		}

		[XmlIgnore]
		public override Color FillColor
		{
			get
			{
				return m_fillColor;
			}

			set
			{
				m_fillColor = value;
			}
		}

		[XmlIgnore]
		public virtual Color LineColor
		{
			get
			{
				return m_lineColor;
			}

			set
			{
				m_lineColor = value;
			}
		}

		public virtual float LineWidth
		{
			get
			{
				return m_lineWidth;
			}

			set
			{
				// A width of 0 or -1 throws and leaves the old width in place.
				if ( value <= 0)
				{
					throw new ArgumentOutOfRangeException("LineWidth", "Line Width не может быть меньше или равно нулю");
				}
				else
				{
					m_lineWidth = value;
				}
			}
		}

		/// <summary>
		/// LineColor and FillColor as saved in the XML, since Color itself saves no channels.
		/// </summary>
		public rgbColor lineColor
		{
			// Each get returns a fresh rgbColor, so changing its fields alters nothing; assign a
			// whole object to change the colour.
			get { return ToRgb(m_lineColor); }
			// Color.FromArgb throws if any channel is outside 0 to 255.
			set { m_lineColor = Color.FromArgb(value.alpha, value.red, value.green, value.blue); }
		}

		public rgbColor fillColor
		{
			get { return ToRgb(m_fillColor); }
			set { m_fillColor = Color.FromArgb(value.alpha, value.red, value.green, value.blue); }
		}

		private static rgbColor ToRgb(Color color)
		{
			rgbColor rgb = new rgbColor();
			rgb.alpha = color.A;
			rgb.red = color.R;
			rgb.green = color.G;
			rgb.blue = color.B;
			return rgb;
		}

		#endregion


		#endregion

		#region Member Variables

		protected bool m_fill;

		protected Color m_fillColor;

		protected Color m_lineColor;

		protected float m_lineWidth;
        protected int X1, X2, Y1, Y2;
		#endregion

	}
}
