/*
 * Draws a string with a font, colour, optional rotation and alignment. Font and colour are kept
 * twice: as live Font and Color objects that are not written to XML, and as the public fontStruct
 * and fontColor that are. Each getter rebuilds the live object from its stored copy when it is
 * missing. Draw either sizes the object to the measured text or lays the text out in the existing
 * box using the two alignments.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace GraphicObjects
{
    [Serializable]
	public class TextGraphic
		: GraphicObject
	{
		#region Constructor
        public static string strText;

		public TextGraphic()  : base()
		{
			
			m_Text = "";
			FontColor = Color.Black;
			m_Color1 = Color.White;
			m_Font = null;
			// This resets m_FontColor to Color.Empty after the FontColor assignment above has
			// stored black in fontColor, so the first get rebuilds black from fontColor; the same
			// path restores a deserialized colour.
			m_FontColor = new Color();
		}

		public TextGraphic(Point graphicPosition,
						   string text,
						   Font textFont,
						   Color textColor) : this()
		{
			SetPosition(graphicPosition);
			Font = textFont;
			Text = text;
			FontColor = textColor;
		}

		public TextGraphic(Point graphicPosition,
						string text,
						Font textFont,
						Color textColor,
						float Rotation) : this(graphicPosition, text, textFont, textColor)
		{
			this.Rotation = Rotation;
		}

		public TextGraphic(int posX,
						int posY,
						string text,
						Font textFont,
						Color textColor) : this(new Point(posX,posY), text, textFont, textColor)
		{
		}

		public TextGraphic(int posX,
						int posY,
						string text,
						Font textFont,
						Color textColor, 
						float Rotation) : this(new Point(posX,posY), text, textFont, textColor, Rotation)
		{
		}

		public TextGraphic(int posX,
						int posY,
						string text,
						Font textFont,
						Color textColor, 
						Color EmbossColor,
						int Depth): this(new Point(posX,posY), text, textFont, textColor)
		{
			m_Color1 = EmbossColor;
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
            // Copies only position, text, font, colour and rotation; the Font object is shared,
            // and alignments, size and m_Color1 come from constructor defaults.
            return new TextGraphic(this.X, this.Y, this.Text, this.Font, this.FontColor, this.Rotation);
        }

		public override void Draw(Graphics g)
		{
			Draw(g, 0,0);
		}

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

			// In AutoSize mode Draw writes the measured size back: 52.6 by 13.2 rounds to Width 53
			// and Height 13.
			if (AutoSize)
			{
				SizeF size = g.MeasureString(m_Text, Font);
				Width = (int)Math.Round(size.Width);
				Height = (int)Math.Round(size.Height);
				g.DrawString(m_Text, Font, 
					new SolidBrush(FontColor), X + dX, Y + dY);
			}
			else
			{
				// Otherwise the text is laid out inside the current box; both alignments default
				// to Near.
				RectangleF r = new RectangleF(X + dX, Y + dY, 
					Width, Height);
				StringFormat f = new StringFormat();
				f.Alignment = stringAlignment;
				f.LineAlignment = lineAlignment;

				g.DrawString(m_Text, Font, 
					new SolidBrush(FontColor), r, f);
			}
			g.EndContainer(state);
		}
		#endregion
		#endregion
		#endregion

		#endregion
		#region Properties

		#region Public

		#region New

		[XmlIgnore]
		public virtual Color FontColor
		{
			get
			{
				// Empty means not yet built, so the channels stored in fontColor are turned back
				// into a Color.
				if (m_FontColor == Color.Empty)
				{
					m_FontColor = Color.FromArgb(fontColor.alpha, fontColor.red, fontColor.green, fontColor.blue);
				}
				return m_FontColor;
			}
			set
			{
				m_FontColor = value;
				fontColor = new rgbColor();
				fontColor.alpha = m_FontColor.A;
				fontColor.red = m_FontColor.R;
				fontColor.green = m_FontColor.G;
				fontColor.blue = m_FontColor.B;
			}
		}

		public virtual StringAlignment Alignment
		{
			get
			{
				return stringAlignment;
			}
			set
			{
				stringAlignment = value;
			}
		}

		public virtual StringAlignment LineAlignment
		{
			get
			{
				return lineAlignment;
			}
			set
			{
				lineAlignment = value;
			}
		}

		[XmlIgnore]
		public virtual Font Font
		{
			get
			{
				// m_Font is null after construction and after binary deserialization, so it is
				// rebuilt from fontStruct, which must already be set.
				if (m_Font == null)
				{
					m_Font = new Font(fontStruct.familyName, fontStruct.emSize, fontStruct.style, fontStruct.unit, fontStruct.gdiCharSet, fontStruct.gdiVerticalFont);	
				}
				return m_Font;
			}
			set
			{
				// A null value throws when its properties are read below.
				m_Font = value;
				fontStruct = new global::GraphicObjects.FontStruct();
				fontStruct.emSize = m_Font.Size;
				fontStruct.gdiCharSet = m_Font.GdiCharSet;
				fontStruct.gdiVerticalFont = m_Font.GdiVerticalFont;
				fontStruct.AutoSize = false;
				fontStruct.familyName = m_Font.FontFamily.Name;
				fontStruct.style = m_Font.Style;
				fontStruct.unit = m_Font.Unit;
			}
		}

		public int Depth
		{
			get
			{
				return m_Depth;
			}
			set
			{
				m_Depth = value;
			}
		}

		#endregion

		#region Override

		public override string Text
		{
			get
			{
				return m_Text;
			}
			set
			{
				m_Text = value;
			}
		}

		#endregion

		#endregion

		#endregion
		#region Member Variables
		
		protected Color m_Color1;

		protected int m_Depth;

		protected string m_Text;

		[NonSerialized(), XmlIgnore]
		private Font m_Font;

		/// <summary>
		/// Public so that XmlSerializer writes it; it is the stored form of Font.
		/// </summary>
		public FontStruct fontStruct;

		public rgbColor fontColor;

		protected Color m_FontColor;

		private StringAlignment stringAlignment;

		private StringAlignment lineAlignment;
		#endregion
	}
}
