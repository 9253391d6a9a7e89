using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace ZBCommonControls
{
	/// <summary>
	/// Drawing helpers shared by every control: the face rectangle, rounded paths, gradient
	/// brushes, borders, text, and the small error and arrow glyphs. Inside this namespace it
	/// hides System.Drawing.Graphics, so the drawing surface is always named in full there.
	/// </summary>
	public static class Graphics
	{
		#region Settings

		/// <summary>
		/// Anti-aliased shapes and text with a high-quality pixel offset.
		/// </summary>
		public static void Optimize(PaintEventArgs e)
		{
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
			e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
		}

		/// <summary>
		/// Alignment and LineAlignment taken from the nine ContentAlignment values.
		/// </summary>
		public static StringFormat SetStringFormat(ContentAlignment alignment)
		{
			StringFormat format = new StringFormat();
			int value = (int)alignment;

			// Left values are 0x001, 0x010, 0x100; centre values twice those.
			if ((value & 0x111) != 0)
				format.Alignment = StringAlignment.Near;
			else if ((value & 0x222) != 0)
				format.Alignment = StringAlignment.Center;
			else
				format.Alignment = StringAlignment.Far;

			// Top values are below 0x010, middle values below 0x100.
			if (value < 0x010)
				format.LineAlignment = StringAlignment.Near;
			else if (value < 0x100)
				format.LineAlignment = StringAlignment.Center;
			else
				format.LineAlignment = StringAlignment.Far;

			return format;
		}

		#endregion

		#region Shapes

		/// <summary>
		/// The face on which background and border are drawn: inset so that a pen of borderWidth
		/// on its outline stays inside the control, and one more pixel off the right and bottom
		/// for the shadow ring.
		/// </summary>
		public static Rectangle ControlGetBackground(Size size, int borderWidth, bool shadow)
		{
			return ControlGetBackground(Point.Empty, size, borderWidth, shadow);
		}

		/// <summary>
		/// The face of a control of the given size whose top-left corner lies at location.
		/// </summary>
		public static Rectangle ControlGetBackground(Point location, Size size, int borderWidth, bool shadow)
		{
			// Half the pen lies outside its line, so the line is moved in by half the width,
			// rounded up.
			int inset = (borderWidth + 1) / 2;
			int shadowSize = shadow ? 1 : 0;

			return new Rectangle(location.X + inset,
			                     location.Y + inset,
			                     size.Width - (inset * 2) - shadowSize,
			                     size.Height - (inset * 2) - shadowSize);
		}

		/// <summary>
		/// A closed path round the rectangle with a quarter arc of each corner's radius; a radius
		/// of 0 or less gives a square corner.
		/// </summary>
		public static GraphicsPath GetRoundedRectanglePath(Rectangle rect, Corners corners)
		{
			GraphicsPath path = new GraphicsPath();

			AddCorner(path, rect.Left, rect.Top, corners.TopLeft, 180);
			AddCorner(path, rect.Right, rect.Top, corners.TopRight, 270);
			AddCorner(path, rect.Right, rect.Bottom, corners.BottomRight, 0);
			AddCorner(path, rect.Left, rect.Bottom, corners.BottomLeft, 90);

			path.CloseFigure();
			return path;
		}

		/// <summary>
		/// Adds the corner at x, y to the path; the arc's start angle tells which corner it is.
		/// </summary>
		private static void AddCorner(GraphicsPath path, int x, int y, int radius, float startAngle)
		{
			if (radius <= 0)
			{
				path.AddLine(x, y, x, y);
				return;
			}

			int diameter = radius * 2;
			int left = (startAngle == 180 || startAngle == 90) ? x : x - diameter;
			int top = (startAngle == 180 || startAngle == 270) ? y : y - diameter;

			path.AddArc(left, top, diameter, diameter, startAngle, 90);
		}

		#endregion

		#region Brushes

		/// <summary>
		/// A brush over the rectangle at the gradient's angle: Normal goes from Color1 to Color2,
		/// None and Flat use Color1 alone, Middle puts Color2 between two ends of Color1, and Glass
		/// keeps Color1 over the first half and steps to Color2 at the middle.
		/// </summary>
		public static LinearGradientBrush GetGradientBrush(Rectangle rect, GradientInfo gradient)
		{
			// A gradient brush needs an area, so an empty rectangle is widened to one pixel.
			rect.Width = Math.Max(rect.Width, 1);
			rect.Height = Math.Max(rect.Height, 1);

			LinearGradientBrush brush;
			ColorBlend blend = new ColorBlend();

			switch (gradient.Style)
			{
				case GradientStyle.None:
				case GradientStyle.Flat:
					brush = new LinearGradientBrush(rect, gradient.Color1, gradient.Color1, gradient.Angle);
					break;

				case GradientStyle.Middle:
					brush = new LinearGradientBrush(rect, gradient.Color1, gradient.Color1, gradient.Angle);
					blend.Colors = new Color[] { gradient.Color1, gradient.Color2, gradient.Color1 };
					blend.Positions = new float[] { 0f, 0.5f, 1f };
					brush.InterpolationColors = blend;
					break;

				case GradientStyle.Glass:
					brush = new LinearGradientBrush(rect, gradient.Color1, gradient.Color2, gradient.Angle);
					blend.Colors = new Color[] { gradient.Color1, gradient.Color1, gradient.Color2, gradient.Color2 };
					blend.Positions = new float[] { 0f, 0.5f, 0.5f, 1f };
					brush.InterpolationColors = blend;
					break;

				default:
					brush = new LinearGradientBrush(rect, gradient.Color1, gradient.Color2, gradient.Angle);
					break;
			}

			return brush;
		}

		#endregion

		#region Control painting

		/// <summary>
		/// Fills the rounded face with one colour.
		/// </summary>
		public static void ControlDrawBackground(PaintEventArgs e, Size size, Corners corners, Color color, int borderWidth, bool shadow)
		{
			using (GraphicsPath path = GetRoundedRectanglePath(ControlGetBackground(size, borderWidth, shadow), corners))
			using (SolidBrush brush = new SolidBrush(color))
			{
				e.Graphics.FillPath(brush, path);
			}
		}

		/// <summary>
		/// Fills the rounded face with a gradient.
		/// </summary>
		public static void ControlDrawBackground(PaintEventArgs e, Size size, Corners corners, GradientInfo gradient, int borderWidth, bool shadow)
		{
			Rectangle rect = ControlGetBackground(size, borderWidth, shadow);

			using (GraphicsPath path = GetRoundedRectanglePath(rect, corners))
			using (LinearGradientBrush brush = GetGradientBrush(rect, gradient))
			{
				e.Graphics.FillPath(brush, path);
			}
		}

		/// <summary>
		/// Draws the outline of the rounded face; with shadow, a soft one-pixel ring just outside
		/// it to the right and bottom.
		/// </summary>
		public static void ControlDrawBorder(PaintEventArgs e, Size size, Corners corners, Color color, int borderWidth, bool shadow)
		{
			Rectangle rect = ControlGetBackground(size, borderWidth, shadow);

			using (GraphicsPath path = GetRoundedRectanglePath(rect, corners))
			{
				if (shadow)
				{
					// The ring is the face moved one pixel down and right, kept off the face itself.
					rect.Offset(1, 1);
					Region clip = e.Graphics.Clip;
					e.Graphics.ExcludeClip(new Region(path));
					using (GraphicsPath ring = GetRoundedRectanglePath(rect, corners))
					{
						DrawBorder(e, ring, Color.FromArgb(60, Color.Black), 1);
					}
					e.Graphics.Clip = clip;
				}

				if (borderWidth > 0)
				{
					DrawBorder(e, path, color, borderWidth);
				}
			}
		}

		/// <summary>
		/// Draws the path with a pen of the given colour and width.
		/// </summary>
		public static void DrawBorder(PaintEventArgs e, GraphicsPath path, Color color, int width)
		{
			using (Pen pen = new Pen(color, width))
			{
				DrawBorder(e, path, pen);
			}
		}

		/// <summary>
		/// Draws the path with the given pen.
		/// </summary>
		public static void DrawBorder(PaintEventArgs e, GraphicsPath path, Pen pen)
		{
			e.Graphics.DrawPath(pen, path);
		}

		#endregion

		#region Text and glyphs

		/// <summary>
		/// Draws the text in one colour inside the rectangle.
		/// </summary>
		public static void DrawString(PaintEventArgs e, string text, Font font, Color color, Rectangle rect, StringFormat format)
		{
			using (SolidBrush brush = new SolidBrush(color))
			{
				e.Graphics.DrawString(text, font, brush, rect, format);
			}
		}

		/// <summary>
		/// Draws the icon, if any, at the rectangle's left, centred in its height, and the text in
		/// the rest of the rectangle.
		/// </summary>
		public static void DrawIconString(PaintEventArgs e, Rectangle rect, string text, StringFormat format, Font font, Color color, Image icon)
		{
			if (icon != null)
			{
				e.Graphics.DrawImage(icon, rect.X, rect.Y + (rect.Height - icon.Height) / 2, icon.Width, icon.Height);

				int iconSpace = icon.Width + 2;
				rect = new Rectangle(rect.X + iconSpace, rect.Y, rect.Width - iconSpace, rect.Height);
			}

			DrawString(e, text, font, color, rect, format);
		}

		/// <summary>
		/// Draws a 16x16 attention triangle in the colour, with a white "!", its top-left at x, y.
		/// </summary>
		public static void DrawErrorIcon(PaintEventArgs e, int x, int y, Color color)
		{
			PointF[] triangle = new PointF[]
			{
				new PointF(x + 8f, y + 1f),
				new PointF(x + 15f, y + 15f),
				new PointF(x + 1f, y + 15f)
			};

			using (SolidBrush brush = new SolidBrush(color))
			{
				e.Graphics.FillPolygon(brush, triangle);
			}

			// The mark: a bar and, under it, a dot.
			e.Graphics.FillRectangle(Brushes.White, x + 7, y + 6, 2, 5);
			e.Graphics.FillRectangle(Brushes.White, x + 7, y + 12, 2, 2);
		}

		/// <summary>
		/// Draws a filled arrow 9 pixels wide and 5 high, pointing in the direction (turned for
		/// Left and Right), its top-left at x, y.
		/// </summary>
		public static void DrawTriangle(PaintEventArgs e, ArrowDirection direction, Color color, int x, int y)
		{
			PointF[] points;

			switch (direction)
			{
				case ArrowDirection.Up:
					points = new PointF[] { new PointF(x, y + 5f), new PointF(x + 9f, y + 5f), new PointF(x + 4.5f, y) };
					break;
				case ArrowDirection.Left:
					points = new PointF[] { new PointF(x + 5f, y), new PointF(x + 5f, y + 9f), new PointF(x, y + 4.5f) };
					break;
				case ArrowDirection.Right:
					points = new PointF[] { new PointF(x, y), new PointF(x, y + 9f), new PointF(x + 5f, y + 4.5f) };
					break;
				default:
					points = new PointF[] { new PointF(x, y), new PointF(x + 9f, y), new PointF(x + 4.5f, y + 5f) };
					break;
			}

			using (SolidBrush brush = new SolidBrush(color))
			{
				e.Graphics.FillPolygon(brush, points);
			}
		}

		#endregion
	}
}
