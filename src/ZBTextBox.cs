/*
 * Wraps a borderless inner text box in a custom-painted control that draws its own background,
 * border and error icon, picking one of four styles from its Enabled, focus and error state.
 * OnPaint and OnResize call AdaptControlLocationAndSize, which reads that style to place, size and
 * color the inner box. Typed characters pass through control_KeyPress, filtered by DataType,
 * before reaching the wrapper's KeyPress, and inner text changes are raised again through
 * OnTextChanged, which clears any error set by SetError. Toolbar is a top-docked container that
 * paints a rounded background from StyleToolBarProperty and pushes its five button styles onto
 * child Buttons when they are added and whenever a style is replaced. StyleConverter lets these
 * style objects expand in the property grid without a summary text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;

namespace ZBCommonControls
{
	public class ZBTextBox : ToolTipControl
	{
		/// <summary>
		/// Borderless inner box that does the editing; AdaptControlLocationAndSize resets its
		/// position, size, font and colors from the current style on every paint and resize.
		/// </summary>
		private MyTextBox control;
		private StyleTextBoxProperty _styleNormal = new StyleTextBoxProperty();
		private StyleTextBoxProperty _styleFocused = new StyleTextBoxProperty();
		private StyleTextBoxProperty _styleDisabled = new StyleTextBoxProperty();
		private StyleTextBoxProperty _styleError = new StyleTextBoxProperty();
		/// <summary>
		/// Set through Error by SetError and ClearError; while true, GetCurrentStyle may pick
		/// StyleError and OnPaint draws the error icon.
		/// </summary>
		private bool _error;
		private bool _hideWhenDisabled;

		//HACK - Evita que un _ se confunda con un TAB, que se produce tras un innorable Invalidate tras un OnGotFocus
		private char _scapeChar = '\'';

		//HACK - Gestión de códigos de tipos de datos en el TextBox
		private TypeAllowed _dataType = TypeAllowed.Alphanumeric;
		/// <summary>
		/// Decimal point character for the Decimal data type; a typed '.' or ',' is rewritten to it
		/// in control_KeyPress.
		/// </summary>
		private DecimalCharacter _separator = DecimalCharacter.Comma;

		/// <summary>
		/// Tooltip holding the error message; null until the first SetError call.
		/// </summary>
		private ToolTip error;

		public ZBTextBox()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.Selectable, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.Opaque, false);
			BackColor = Color.Transparent;

			control = new MyTextBox();
			control.Parent = this;
			control.ParentTextBox = this;
			control.Visible = true;
			control.BorderStyle = BorderStyle.None;
			// Typed characters reach this control's KeyPress only through control_KeyPress, after
			// filtering by DataType.
			control.KeyPress += new KeyPressEventHandler(control_KeyPress);
			control.TextChanged += new EventHandler(control_TextChanged);
		}

		public int MaxLength
		{
			get
			{
				return control.MaxLength;
			}
			set
			{
				control.MaxLength = value;
			}
		}
		public TypeAllowed DataType
		{
			get
			{
				return _dataType;
			}
			set
			{
				_dataType = value;
			}
		}
		public DecimalCharacter Separator
		{
			get
			{
				return _separator;
			}
			set
			{
				_separator = value;
			}
		}
		/// <summary>
		/// True when either the wrapper or the inner box holds focus, which is what makes
		/// GetCurrentStyle choose StyleFocused while the user types.
		/// </summary>
		public override bool Focused
		{
			get
			{
				return base.Focused || control.Focused;
			}
		}
		public override string Text
		{
			// With a nonzero _scapeChar every apostrophe is replaced by it (the default is the
			// apostrophe itself, so the text comes back unchanged); with 0 the text is trimmed
			// instead and apostrophes are kept.
			get
			{
				if (_scapeChar != 0)
					return control.Text.Replace('\'', _scapeChar);
				else
					return control.Text.Trim();
			}
			set
			{
				// Assigns and raises OnTextChanged only when the value differs, so setting the
				// same text again fires nothing from here.
				if (control.Text != value)
				{
					//HACK - no se si es correcto este control, pero es para que no se dispare un evento TextChanged si el texto no ha cambiado
					control.Text = value;
					OnTextChanged(new EventArgs());
				}
			}
		}
		public bool MultiLine
		{
			get
			{
				return control.Multiline;
			}
			set
			{
				control.Multiline = value;
			}
		}

		public bool HideWhenDisabled
		{
			get
			{
				return _hideWhenDisabled;
			}
			set
			{
				_hideWhenDisabled = value;
			}
		}
		public bool AcceptsReturn
		{
			get
			{
				return control.AcceptsReturn;
			}
			set
			{
				control.AcceptsReturn = value;
			}
		}
		public bool AcceptsTab
		{
			get
			{
				return control.AcceptsTab;
			}
			set
			{
				control.AcceptsTab = value;
			}
		}
		public ScrollBars ScrollBar
		{
			get
			{
				return control.ScrollBars;
			}
			set
			{
				control.ScrollBars = value;
			}
		}
		public char PasswordChar
		{
			get
			{
				return control.PasswordChar;
			}
			set
			{
				control.PasswordChar = value;
			}
		}
		public bool ReadOnly
		{
			get
			{
				return control.ReadOnly;
			}
			set
			{
				control.ReadOnly = value;
			}
		}
		public char ScapeChar
		{
			get
			{
				return _scapeChar;
			}
			set
			{
				_scapeChar = value;
			}
		}

		/// <summary>
		/// The setter repaints only on a real change; within this class it is set only by SetError
		/// and ClearError, while HasError gives outside code read-only access.
		/// </summary>
		protected bool Error
		{
			get
			{
				return _error;
			}
			set
			{
				if (value != _error)
				{
					_error = value;
					Invalidate();
				}
			}
		}
		public bool HasError
		{
			get
			{
				return _error;
			}
		}

		[Category("Appearance"), Localizable(false), RefreshProperties(RefreshProperties.All)]
		[Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public virtual StyleTextBoxProperty StyleNormal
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
		[Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public virtual StyleTextBoxProperty StyleFocused
		{
			get
			{
				return _styleFocused;
			}
			set
			{
				_styleFocused = value;
				Invalidate();
			}
		}
		[Category("Appearance"), Localizable(false), RefreshProperties(RefreshProperties.All)]
		[Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public virtual StyleTextBoxProperty StyleDisabled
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
		[Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public virtual StyleTextBoxProperty StyleError
		{
			get
			{
				return _styleError;
			}
			set
			{
				_styleError = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Places and colors the inner box from GetCurrentStyle. The inset is the border width plus
		/// 1 for a non-flat style, e.g. BorderWidth 1 with a gradient gives 2; the width then loses
		/// that inset and TextPadding on both sides, plus 16 pixels for the error icon while Error
		/// is set.
		/// </summary>
		private void AdaptControlLocationAndSize()
		{
			StyleTextBoxProperty currentStyle = GetCurrentStyle();
			bool notFlat = currentStyle.GradientStyle != GradientStyle.Flat;

			//Calcula el gradiente del fondo
			Graphics.ControlGetBackground(this.Size, currentStyle.BorderWidth, notFlat);

			//Si existe uno, aumentar la posición y el área que tiene que abarcar TextBox
			int border = ((notFlat) ? 1 : 0) + currentStyle.BorderWidth;

			control.BackColor = currentStyle.BackColor;
			control.Font = currentStyle.Font;
			control.ForeColor = currentStyle.TextColor;
			if (MultiLine)
			{
				// Multi-line: the box fills the height, inset by border + 4 at top and bottom.
				control.Location = new Point(border + DefaultControlValues.TextPadding, border + 4);
				control.Size = new Size(Width - (border<<1) - (DefaultControlValues.TextPadding<<1) - (Error ? 16 : 0), Height - ((border + 4)<<1));
			}
			else
			{
				//Posición exacta para que el Top del texto sea igual que el del Control (sin borde de mas)
				control.Location = new Point(border + DefaultControlValues.TextPadding, this.Height / 2 - control.Font.Height / 2);
				// The top comes from centring the font height: Height 30 with a 14-pixel font
				// gives 15 - 7 = 8; the height runs from there down to the inner border.
				control.Size = new Size(Width - (border << 1) - (DefaultControlValues.TextPadding << 1) - (Error ? 16 : 0), Height - control.Top - border);
			}
		}
		/// <summary>
		/// Checks a whole string against DataType: IntegerOnly and Decimal need int.TryParse to
		/// succeed, so an empty string or a value beyond Int32 range fails; FileName rejects the
		/// nine characters also blocked while typing; any other type passes.
		/// </summary>
		internal bool IsValid(string value)
		{
			bool valid = true;
			switch (DataType)
			{
				case TypeAllowed.IntegerOnly:
					valid = IsNumeric(value);
					break;
				case TypeAllowed.Decimal:
					// Replacing the separator with '0' lets a decimal point through: with Comma,
					// "12,5" is checked as "1205".
					valid = IsNumeric(value.Replace((Char)Separator, '0'));
					break;
				case TypeAllowed.FileName:
					valid = (value.Contains(@"\") == false &&
								value.Contains(@"/") == false &&
								value.Contains(@":") == false &&
								value.Contains(@"*") == false &&
								value.Contains(@"?") == false &&
								value.Contains("\"") == false &&
								value.Contains(@"<") == false &&
								value.Contains(@">") == false &&
								value.Contains(@"|") == false);
					break;
				default:
					break;
			}
			return valid;
		}
		internal bool IsNumeric(string value)
		{
			int number;
			return int.TryParse(value, out number);
		}

		public void SetSelection()
		{
			control.SelectAll();
		}
		/// <summary>
		/// Shows message as a tooltip on the wrapper, even while the form is inactive (ShowAlways),
		/// and sets Error, which repaints with the error icon; the next text change clears it
		/// through OnTextChanged.
		/// </summary>
		public void SetError(string message)
		{
			//HACK - Creamos un nuevo error ToolTip porque el SetToolTip de un control donde previamente se le ha puesto un toolTip, no lo sustituye, y produce un efecto indeseado (unos tooltips anidados)
			if (error != null) error.Dispose();
			error = new ToolTip();
			error.AutoPopDelay = 32767; // The longest a tooltip stays up; a timer refuses 0.
			error.InitialDelay = 250;
			error.ReshowDelay = 250;
			error.ShowAlways = true;
			error.SetToolTip(this, message);
			Error = true;
		}
		/// <summary>
		/// Disposes the tooltip only while Error is set, so calling it without an error just
		/// repaints.
		/// </summary>
		public void ClearError()
		{
			if (Error) error.Dispose();
			Error = false;
			Invalidate();
		}

		/// <summary>
		/// Priority is disabled, then focused, then error, then normal: a focused box with an error
		/// uses StyleFocused, though OnPaint still draws the icon in StyleError's border color.
		/// </summary>
		private StyleTextBoxProperty GetCurrentStyle()
		{
			//Retorna el estilo actual
			if (!Enabled)
				return _styleDisabled;
			else if (Focused)
				return _styleFocused;
			else if (Error)
				return _styleError;
			else
				return _styleNormal;
		}

		/// <summary>
		/// Focus is handed straight to the inner box so typing goes there; the repaint switches to
		/// the focused style.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			control.Focus();
			Invalidate();
			base.OnGotFocus(e);
		}
		/// <summary>
		/// Repaints after leaving so the style falls back from StyleFocused.
		/// </summary>
		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			Invalidate();
		}
		protected override void OnEnter(EventArgs e)
		{
			control.Focus();
			base.OnEnter(e);
			Invalidate();
		}
		protected override void OnMouseClick(MouseEventArgs e)
		{
			control.Focus();
			base.OnMouseClick(e);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			// Shift+Tab is never an input key, so it still moves the focus back; every other key
			// is as the base class decides.
			return base.IsInputKey(keyData) && (keyData != (Keys.Shift | Keys.Tab));
		}

		/// <summary>
		/// Filters a key press from the inner box. Backspace always passes; IntegerOnly accepts
		/// only char.IsNumber characters; FileName blocks the same nine characters IsValid rejects;
		/// other types accept everything.
		/// </summary>
		protected void control_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar != (char)Keys.Back)
			{
				switch (DataType)
				{
					case TypeAllowed.IntegerOnly:
						e.Handled = !char.IsNumber(e.KeyChar);
						break;
					case TypeAllowed.Decimal:
						// Decimal accepts digits, plus '.' or ',' only while Text holds no
						// separator yet; an accepted one is rewritten to Separator, so with Comma
						// typing '.' after "12" gives "12," and a further '.' or ',' is rejected.
						e.Handled = !(char.IsNumber(e.KeyChar) || (((e.KeyChar == '.') || (e.KeyChar == ',')) && (Text.IndexOf((Char)Separator) == -1)));
						if (((e.KeyChar == '.') || (e.KeyChar == ',')) && !e.Handled)
							e.KeyChar = (Char)Separator;
						break;
					case TypeAllowed.FileName:
						e.Handled = (e.KeyChar == '\\') ||
								(e.KeyChar == '/') ||
								(e.KeyChar == ':') ||
								(e.KeyChar == '*') ||
								(e.KeyChar == '?') ||
								(e.KeyChar == '"') ||
								(e.KeyChar == '<') ||
								(e.KeyChar == '>') ||
								(e.KeyChar == '|');
						break;
					default:
						break;
				}

			}
			// Only keys that passed the filter reach this control's KeyPress; handlers get the
			// same event object, so setting Handled there also keeps the key out of the inner box.
			if (!e.Handled) OnKeyPress(e);
		}
		private void control_TextChanged(object sender, EventArgs e)
		{
			OnTextChanged(new EventArgs());
		}
		/// <summary>
		/// Any text change, typed or set, clears a shown error before subscribers run.
		/// </summary>
		protected override void OnTextChanged(EventArgs e)
		{
			if (Error)
			{
				ClearError();
				Invalidate();
			}
			base.OnTextChanged(e);
		}

		/// <summary>
		/// The inner box follows Enabled, and is hidden while disabled only when HideWhenDisabled
		/// is true.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			control.Enabled = Enabled;
			control.Visible = Enabled || !_hideWhenDisabled;
			base.OnEnabledChanged(e);
		}


		protected override void OnResize(EventArgs e)
		{
			AdaptControlLocationAndSize();
			base.OnResize(e);
		}
		/// <summary>
		/// Repositions the inner box on every paint, since the style, and with it the inset and
		/// font, can change with focus, error or Enabled without a resize.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			AdaptControlLocationAndSize();

			//Optimiza el género especificado (Mejora de velocidad)
			Graphics.Optimize(e);

			StyleTextBoxProperty currentStyle = GetCurrentStyle();

			bool notFlat = currentStyle.GradientStyle != GradientStyle.Flat;
			// Same inset as AdaptControlLocationAndSize; the error icon is placed 20 pixels inside
			// it and centred for a 16-pixel height, so Height 30 gives a top of 7.
			int border = ((notFlat) ? 1 : 0) + currentStyle.BorderWidth;

			//Pinta con Transparencia, el fondo del control
			Graphics.ControlDrawBackground(e, Size, Corners, currentStyle.BackColor, currentStyle.BorderWidth, notFlat);

			//Dibujo del Borde
			Graphics.ControlDrawBorder(e, Size, Corners, currentStyle.BorderColor, currentStyle.BorderWidth, notFlat);

			//Si el control está habilitado y existe un error (en el control), pintar el icono error
			if (Enabled && Error)
				Graphics.DrawErrorIcon(e, Width - border - 20, (Height - 16) / 2, _styleError.BorderColor);
		}

	}

	/// <summary>
	/// Background settings for a Toolbar: gradient, border color and border width; StyleConverter
	/// makes it an expandable entry in the property grid.
	/// </summary>
	[TypeConverter(typeof(StyleConverter)), Serializable]
	public class StyleToolBarProperty
	{
		private GradientInfo _gradient = new GradientInfo();
		private Color _borderColor = Color.Black;

		[RefreshProperties(RefreshProperties.All), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
		public GradientInfo GradientInfo
		{
			get
			{
				return _gradient;
			}
			set
			{
				_gradient = value;
			}
		}
		[RefreshProperties(RefreshProperties.All), NotifyParentProperty(true)]
		public Color BorderColor
		{
			get
			{
				return _borderColor;
			}
			set
			{
				_borderColor = value;
			}
		}
		[RefreshProperties(RefreshProperties.All), NotifyParentProperty(true)]
		[DefaultValueAttribute(0)]
		public int BorderWidth { get; set; }
	}

	public class Toolbar : ContainerControl
	{
		private Image _backgroundTexture;
		private Corners _corners = new Corners(1, 1, 1, 1);
		private StyleToolBarProperty _background = new StyleToolBarProperty();
		private StyleButtonProperty _styleNormal = new StyleButtonProperty();
		private StyleButtonProperty _styleOver = new StyleButtonProperty();
		private StyleButtonProperty _styleClick = new StyleButtonProperty();
		private StyleButtonProperty _styleDisabled = new StyleButtonProperty();
		private StyleButtonProperty _styleFocused = new StyleButtonProperty();

		/// <summary>
		/// Default button styles are transparent for normal and hover, the hover one adding a
		/// border color, and use a gradient when clicked; StylesChange passes them to child
		/// buttons.
		/// </summary>
		public Toolbar()
		{
			//Inicializa los estilos del control.
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.Selectable, false);
			ResizeRedraw = true;
			BackColor = Color.Transparent;

			//Coloca el Control en su parte Superior
			Dock = DockStyle.Top;
			DockPadding.Top = 2;
			DockPadding.Bottom = 2;
			DockPadding.Left = 4;
			DockPadding.Right = 4;

			_styleNormal.GradientInfo.Style = GradientStyle.None;
			_styleNormal.GradientInfo.Color1 = Color.Transparent;


			_styleOver.GradientInfo.Style = GradientStyle.None;
			_styleOver.GradientInfo.Color1 = Color.Transparent;
			_styleOver.BorderColor = Color.FromArgb(100, 126, 190);

			_styleClick.GradientInfo.Style = GradientStyle.Middle;
			_styleClick.GradientInfo.Color1 = Color.FromArgb(245, 255, 255, 255);
			_styleClick.GradientInfo.Color2 = Color.FromArgb(190, 190, 210);

			StylesChange();

		}

		/// <summary>
		/// Hidden from the property grid; the setter ignores the value and stores false.
		/// </summary>
		[Browsable(false)]
		public new bool TabStop
		{
			get
			{
				return base.TabStop;
			}
			set
			{
				base.TabStop = false;
			}
		}
		[Category("Appearance"), Localizable(false), RefreshProperties(RefreshProperties.All)]
		[Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Corners Corners
		{
			get { return _corners; }
			set
			{
				_corners = value;
				// CreateRegion returns the control's Region, or the whole control when it has none.
				Invalidate(CreateRegion());
			}
		}
		[Category("Appearance"), Localizable(false), RefreshProperties(RefreshProperties.All)]
		[Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
		public virtual StyleToolBarProperty StyleToolBar
		{
			get
			{
				return _background;
			}
			set
			{
				_background = value;
				Invalidate(CreateRegion());
			}
		}

		/// <summary>
		/// Each button style setter calls StylesChange so buttons already in the toolbar get the
		/// new object; changing a property inside a style object does not call it.
		/// </summary>
		[Category("Appearance"), Localizable(false), RefreshProperties(RefreshProperties.All)]
		[Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public virtual StyleButtonProperty StyleButtonNormal
		{
			get
			{
				return _styleNormal;
			}
			set
			{
				_styleNormal = value;
				StylesChange();
			}
		}
		[Category("Appearance"), Localizable(false), RefreshProperties(RefreshProperties.All)]
		[Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
		public virtual StyleButtonProperty StyleButtonOver
		{
			get
			{
				return _styleOver;
			}
			set
			{
				_styleOver = value;
				StylesChange();
			}
		}
		[Category("Appearance"), Localizable(false), RefreshProperties(RefreshProperties.All)]
		[Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
		public virtual StyleButtonProperty StyleButtonClick
		{
			get
			{
				return _styleClick;
			}
			set
			{
				_styleClick = value;
				StylesChange();
			}
		}
		[Category("Appearance"), Localizable(false), RefreshProperties(RefreshProperties.All)]
		[Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
		public virtual StyleButtonProperty StyleButtonDisabled
		{
			get
			{
				return _styleDisabled;
			}
			set
			{
				_styleDisabled = value;
				StylesChange();
			}
		}
		[Category("Appearance"), Localizable(false), RefreshProperties(RefreshProperties.All)]
		[Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
		public StyleButtonProperty StyleButtonFocused
		{
			get
			{
				return _styleFocused;
			}
			set
			{
				_styleFocused = value;
				StylesChange();
			}
		}
		
		[Category("Appearance"), Localizable(false), Browsable(true)]
		public Image BackgroundTexture
		{
			get
			{
				return _backgroundTexture;
			}
			set
			{
				_backgroundTexture = value;
				Invalidate();
			}
		}



		#region Properties Ocultas
		/* Propiedades anuladas, bien por que son propiedades que afectan visiblemente al control y no queremos que se puedan modificar
		 * o bien por romper el estilo del control (por no existen aquí).
		 * Se anulan mediante el Browsable y DesignerSerializationVisibility, dejando inaccesibles esas propiedades
		 */

		[Bindable(false), Browsable(false), Localizable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Color BackColor
		{
			get { return base.BackColor; }
			set { base.BackColor = value; }
		}

		public override Image BackgroundImage
		{
			get { return base.BackgroundImage; }
			set { base.BackgroundImage = value; }
		}
		[Bindable(false), Browsable(false), Localizable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override RightToLeft RightToLeft
		{
			get { return base.RightToLeft; }
			set { base.RightToLeft = value; }
		}
		[Bindable(false), Browsable(false), Localizable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override ContextMenu ContextMenu
		{
			get { return base.ContextMenu; }
			set { base.ContextMenu = value; }
		}



		[Bindable(false), Browsable(false), Localizable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool AllowDrop
		{
			get { return base.AllowDrop; }
			set { base.AllowDrop = value; }
		}



		#endregion //Properties Ocultas

		/// <summary>
		/// Paints background, then texture, then border, so the border is drawn over the texture.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			//Optimiza el módo de pintado
			Graphics.Optimize(e);
			
			StyleToolBarProperty currentStyle = GetCurrentStyle();
			bool notFlat = currentStyle.GradientInfo.Style != GradientStyle.Flat;

            // pinta el fondo de la tooblar
            DrawBackGround(e, currentStyle, notFlat);
            DrawBackgroundTexture(e, currentStyle, notFlat);
            DrawBorder(e, currentStyle, notFlat);
			
		}



		/// <summary>
		/// Fills the rounded inner rectangle with the image, repeated since a TextureBrush tiles by
		/// default; nothing is drawn when BackgroundTexture is null.
		/// </summary>
		private void DrawBackgroundTexture(PaintEventArgs e, StyleToolBarProperty currentStyle, bool notFlat)
		{
			if (BackgroundTexture != null)
			{
				Rectangle rectangle = Graphics.ControlGetBackground(this.Size, currentStyle.BorderWidth, notFlat);

				using (TextureBrush brush = new TextureBrush(this.BackgroundTexture))
				using (System.Drawing.Drawing2D.GraphicsPath path = Graphics.GetRoundedRectanglePath(rectangle, Corners))
					e.Graphics.FillPath(brush, path);
			}
		}

		private StyleToolBarProperty GetCurrentStyle()
		{
			return _background;
		}

		private void DrawBorder(PaintEventArgs e, StyleToolBarProperty currentStyle, bool notFlat)
		{
			Graphics.ControlDrawBorder(e, this.Size, Corners, currentStyle.BorderColor, currentStyle.BorderWidth, notFlat);
		}
        private void DrawBackGround(PaintEventArgs e, StyleToolBarProperty currentStyle, bool notFlat)
		{
			Graphics.ControlDrawBackground(e, this.Size, this.Corners, currentStyle.GradientInfo, currentStyle.BorderWidth, notFlat);
		}
		/// <summary>
		/// 0 for a Flat gradient style, otherwise 1, the same rule as the notFlat flag in OnPaint.
		/// </summary>
		private int GetOuterBorder(StyleToolBarProperty currentStyle)
		{
			if (currentStyle.GradientInfo.Style == GradientStyle.Flat)
				return 0;
			else
				return 1;
		}

		private Region CreateRegion()
		{
            return Region ?? new Region(ClientRectangle);
		}



		/// <summary>
		/// Each Button added receives the five toolbar styles and is made not selectable;
		/// StylesChange later updates the styles but leaves Selectable alone.
		/// </summary>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			//Cada vez que se agrega un botón al control, le aplica su estilo
			if (e.Control is Button)
			{
				Button b = (Button)e.Control;
				b.StyleNormal = StyleButtonNormal;
				b.StyleOver = StyleButtonOver;
				b.StyleClick = StyleButtonClick;
				b.StyleDisabled = StyleButtonDisabled;
				b.StyleFocus = StyleButtonFocused;
				b.Selectable = false;
			}
			base.OnControlAdded(e);
		}

		private void StylesChange()
		{
			//Aplica el nuevo estilo que le hemos puesto a un Toolbar a todos los botones que este lleva dentro
			foreach (Control c in Controls)
				if (c is Button)
				{
					Button b = (Button)c;
					b.StyleNormal = StyleButtonNormal;
					b.StyleOver = StyleButtonOver;
					b.StyleClick = StyleButtonClick;
					b.StyleDisabled = StyleButtonDisabled;
					b.StyleFocus = StyleButtonFocused;
				}
		}
	}

	class StyleConverter : ExpandableObjectConverter
	{
		#region Constructor
		public StyleConverter()
		{ }
		#endregion
        
        #region ITypeDescriptorContext Implementation
		/// <summary>
		/// Returns an empty string for display, so the collapsed row shows no summary while the
		/// nested properties stay expandable through ExpandableObjectConverter.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
				return string.Empty;
			else
				return base.ConvertTo(context, culture, value, destinationType);
		}
		#endregion //ITypeDescriptorContext Implementation
	}
}
