/*
 * Paints a button whose look follows its state. Mouse and focus overrides update two flags, or
 * only read the control's own Focused and Enabled, and then invalidate. OnPaint asks
 * GetCurrentStyle for one of five style objects and draws its gradient face, its border and the
 * centred text with the library's Graphics helpers. Swapping a style through a setter repaints at
 * once; a change made inside a style returned by a getter shows at the next paint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace ZBCommonControls
{
	/// <summary>
	/// A button that paints itself with the style of its state: disabled, pressed, mouse over,
	/// focused or normal. A Toolbar hands its own styles to the Buttons it holds.
	/// </summary>
	public class Button : Control
	{
		/// <summary>
		/// All five start as fresh styles with the same gradient and border colour, so the states
		/// look alike until a style is set or changed.
		/// </summary>
		private StyleButtonProperty _styleNormal = new StyleButtonProperty();
		private StyleButtonProperty _styleOver = new StyleButtonProperty();
		private StyleButtonProperty _styleClick = new StyleButtonProperty();
		private StyleButtonProperty _styleDisabled = new StyleButtonProperty();
		private StyleButtonProperty _styleFocus = new StyleButtonProperty();
		private bool _over;
		private bool _pressed;

		public Button()
		{
			// With UserPaint and AllPaintingInWmPaint all drawing happens in OnPaint, and the
			// double buffer keeps the repaint on every state change from flickering.
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			// This must be set before the Transparent BackColor below, which Windows Forms refuses
			// otherwise.
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.Selectable, true);
			// The face and border are sized from Size, so a resize has to repaint all of it.
			ResizeRedraw = true;
			BackColor = Color.Transparent;
		}

		[Category("Appearance"), Localizable(false), RefreshProperties(RefreshProperties.All)]
		[Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
		public virtual StyleButtonProperty StyleNormal
		{
			get
			{
				return _styleNormal;
			}
			set
			{
				_styleNormal = value;
				Invalidate();
			}
		}
		[Category("Appearance"), Localizable(false), RefreshProperties(RefreshProperties.All)]
		[Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
		public virtual StyleButtonProperty StyleOver
		{
			get
			{
				return _styleOver;
			}
			set
			{
				_styleOver = value;
				Invalidate();
			}
		}
		[Category("Appearance"), Localizable(false), RefreshProperties(RefreshProperties.All)]
		[Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
		public virtual StyleButtonProperty StyleClick
		{
			get
			{
				return _styleClick;
			}
			set
			{
				_styleClick = value;
				Invalidate();
			}
		}
		[Category("Appearance"), Localizable(false), RefreshProperties(RefreshProperties.All)]
		[Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
		public virtual StyleButtonProperty StyleDisabled
		{
			get
			{
				return _styleDisabled;
			}
			set
			{
				_styleDisabled = value;
				Invalidate();
			}
		}
		[Category("Appearance"), Localizable(false), RefreshProperties(RefreshProperties.All)]
		[Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
		public virtual StyleButtonProperty StyleFocus
		{
			get
			{
				return _styleFocus;
			}
			set
			{
				_styleFocus = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Whether the button can take the focus; a Toolbar turns it off.
		/// </summary>
		[Browsable(false)]
		public bool Selectable
		{
			get
			{
				return GetStyle(ControlStyles.Selectable);
			}
			set
			{
				SetStyle(ControlStyles.Selectable, value);
			}
		}

		/// <summary>
		/// Priority is disabled, then pressed, then mouse over, then focused.
		/// </summary>
		private StyleButtonProperty GetCurrentStyle()
		{
			// A button that is both disabled and pressed gets the disabled style; a focused button
			// under the mouse gets the over style.
			if (!Enabled)
				return _styleDisabled;
			else if (_pressed)
				return _styleClick;
			else if (_over)
				return _styleOver;
			else if (Focused)
				return _styleFocus;
			else
				return _styleNormal;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics.Optimize(e);

			StyleButtonProperty currentStyle = GetCurrentStyle();
			// A Flat gradient turns off the shadow ring, which also makes the face one pixel
			// larger each way: with a border width of 1, a 60 by 26 button has a 57 by 23 face
			// with the shadow and a 58 by 24 face without it.
			bool notFlat = currentStyle.GradientInfo.Style != GradientStyle.Flat;

			// The background goes first, so the border drawn next lies over the face's edge.
			Graphics.ControlDrawBackground(e, Size, DefaultControlValues.Corners, currentStyle.GradientInfo, DefaultControlValues.BorderWidth, notFlat);
			Graphics.ControlDrawBorder(e, Size, DefaultControlValues.Corners, currentStyle.BorderColor, DefaultControlValues.BorderWidth, notFlat);
			// The text is centred on the whole client area, not on the inset face.
			Graphics.DrawString(e, Text, Font, ForeColor, ClientRectangle, Graphics.SetStringFormat(ContentAlignment.MiddleCenter));

			base.OnPaint(e);
		}

		#region State

		protected override void OnMouseEnter(EventArgs e)
		{
			_over = true;
			Invalidate();
			base.OnMouseEnter(e);
		}
		protected override void OnMouseLeave(EventArgs e)
		{
			_over = false;
			Invalidate();
			base.OnMouseLeave(e);
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Only the left button shows the click style; a press of any other button clears it.
			_pressed = (e.Button == MouseButtons.Left);
			Invalidate();
			base.OnMouseDown(e);
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			_pressed = false;
			Invalidate();
			base.OnMouseUp(e);
		}
		protected override void OnGotFocus(EventArgs e)
		{
			Invalidate();
			base.OnGotFocus(e);
		}
		protected override void OnLostFocus(EventArgs e)
		{
			Invalidate();
			base.OnLostFocus(e);
		}
		protected override void OnEnabledChanged(EventArgs e)
		{
			Invalidate();
			base.OnEnabledChanged(e);
		}

		#endregion
	}
}
