/*
 * Draws a horizontal bar whose filled part follows Percentage and, while the control is enabled,
 * animates a highlight band that slides left to right inside that filled part. OnSizeChanged
 * derives the band width and the per-tick step from the control width. timer_Tick advances the
 * band and requests a repaint, and OnPaint uses the same step to size the filled area. The timer's
 * Enabled mirrors the control's, and the text is drawn last over the whole control using
 * TextAlign.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace ZBCommonControls
{
	public class ProgressBar : Control
	{
		private Corners _corners = DefaultControlValues.Corners;
		private int _bar_size = 14;
		private ContentAlignment _textAlign = ContentAlignment.MiddleLeft;

		private StyleProgressProperty _styleNormal = new StyleProgressProperty();

		/// <summary>
		/// Progress value; OnPaint turns it into a width so that 100 spans the whole control.
		/// </summary>
		private float _percentage;
		/// <summary>
		/// Width / 200, set in OnSizeChanged: each tick moves the band by this many pixels, and
		/// twice this is the width of one percent.
		/// </summary>
		private float _step;
		private float _move;
		/// <summary>
		/// Band width, one eighth of the control width; like _step it stays 0 until OnSizeChanged
		/// first runs, so nothing animates before that.
		/// </summary>
		private int _move_size;



		private Timer timer = new Timer();

		public ProgressBar()
		{
			//Modo de pintura real
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			//Optimiza el pintado del control
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			//Permite redibujar el control

			BackColor = Color.Transparent;
			ResizeRedraw = true;

			timer.Enabled = Enabled;
			timer.Tick += new EventHandler(timer_Tick);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) timer.Dispose();
			base.Dispose(disposing);
		}



		[Category("Appearance"), Bindable(true), RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Corners Corners
		{
			// Reading calls InvalidateDesign, so in the designer each read repaints; at run time
			// it just returns the field.
			get { InvalidateDesign(); return _corners; }
			set
			{
				_corners = value;
				Invalidate();
			}
		}
		[Category("Appearance"), Bindable(true), RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
		public virtual StyleProgressProperty StyleNormal
		{
			get
			{
				InvalidateDesign();
				return _styleNormal;
			}
			set
			{
				_styleNormal = value;
				Invalidate();
			}
		}



		[Category("Appearance"), Browsable(true)]
		public int BarSize
		{
			get { InvalidateDesign(); return _bar_size; }
			set
			{
				_bar_size = value;
				Invalidate();
			}
		}
		[Category("Appearance"), Browsable(true)]
		public ContentAlignment TextAlign
		{
			get { return _textAlign; }
			set
			{
				_textAlign = value;
				Invalidate();
			}
		}



		public float Percentage
		{
			get { return _percentage; }
			set
			{
				_percentage = value;
				Invalidate();
			}
		}
		public int Interval
		{
			get
			{
				return timer.Interval;
			}
			set
			{
				timer.Interval = value;
				Invalidate();
			}
		}


		protected override void OnPaint(PaintEventArgs e)
		{
			//Optimiza el genero especificado (Mejora de velocidad)
			Graphics.Optimize(e);

			//Obtiene el estilo de las propiedades
			StyleProgressProperty drawStyle = _styleNormal;
			// Bar rectangle of height _bar_size centred vertically: with Height 30 and _bar_size
			// 14 the top is (30 - 14) / 2 = 8.
			Rectangle back = Graphics.ControlGetBackground(new Point(0, (Height - _bar_size) / 2), new Size(this.Size.Width, _bar_size), drawStyle.BorderWidth, false);

			//Crea los bordes redondeados del control (Con los corners).
			GraphicsPath gpbackground = Graphics.GetRoundedRectanglePath(back, _corners);

			// Filled width = _step * Percentage * 2 = Width * Percentage / 100; with Width 400,
			// _step is 2 and Percentage 25 gives 2 * 25 * 2 = 100 pixels.
			Rectangle area = new Rectangle(back.X, back.Y, (int)(_step * this._percentage * 2), back.Height);
			// The band spans _move - _move_size to _move, so at _move 0 it lies wholly left of the
			// control and slides in from the left edge.
			Rectangle bar = new Rectangle((int)_move - _move_size, back.Y, _move_size, back.Height);
			System.Drawing.Drawing2D.LinearGradientBrush brush = Graphics.GetGradientBrush(bar, drawStyle.Bar);

			e.Graphics.SetClip(gpbackground);
			using (LinearGradientBrush background = Graphics.GetGradientBrush(back, drawStyle.Background))
				e.Graphics.FillPath(background, gpbackground);

			if (Enabled) //El color de la barra de carga solo aparece si el progressBar está habilitado
			{
				using (SolidBrush done = new SolidBrush(drawStyle.Bar.Color1))
					e.Graphics.FillRectangle(done, area);
				// Replacing the clip with the filled area makes the band visible only over the
				// part already done, not over the empty background.
				e.Graphics.SetClip(area);
				e.Graphics.FillRectangle(brush, bar);
			}

            e.Graphics.ResetClip();
            if (drawStyle.BorderWidth > 0)
            {
                Graphics.DrawBorder(e, gpbackground, drawStyle.BorderColor, drawStyle.BorderWidth);
            }
			//Dibuja el texto
			using (SolidBrush textBrush = new SolidBrush(ForeColor))
			using (StringFormat format = Graphics.SetStringFormat(_textAlign))
				e.Graphics.DrawString(Text, Font, textBrush, new Rectangle(0, 0, this.Width, this.Height), format);
			brush.Dispose();
			gpbackground.Dispose();
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			this.timer.Enabled = this.Enabled;
			if (InvokeRequired)
			{
				Invoke(new Action<EventArgs>(OnEnabledChanged), new Object[] { e });
			}
			else
			{
				base.OnEnabledChanged(e);
			}
		}
		protected override void OnSizeChanged(EventArgs e)
		{
			_move_size = Width / 8;
			_step = Width / 200f;
			base.OnSizeChanged(e);
		}
		private void timer_Tick(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				Invoke(new Action<object, EventArgs>(timer_Tick), new Object[] { sender, e });
			}
			else
			{
				this._move += _step;
				// Wraps only once the band's left edge passes the right edge: with Width 400 and a
				// 50-pixel band, _move restarts after exceeding 450.
				if (_move > Width + _move_size) _move = 0;
				//Forzar repintado del Control
				Application.DoEvents();
				this.Invalidate();
			}
		}

		public void InvalidateDesign()
		{
			if (DesignMode) Invalidate();
		}
	}
}
