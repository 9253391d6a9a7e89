/*
 * Hosts child controls inside a rounded, gradient-filled panel with a header strip on any side or
 * none. Property setters store their value and call Invalidate, so each change shows at the next
 * OnPaint, and several getters also repaint in design mode through InvalidateDesign. OnPaint picks
 * the normal or disabled StyleGroupProperty from Enabled, builds header and body regions clipped
 * to the rounded path from Corners, and fills them with gradient brushes. It then draws the header
 * text and icon, rotated for side headers, and finally removes the clip and draws the border.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace ZBCommonControls
{
	public class Group : ContainerControl
	{
		#region Fields

		/// <summary>
		/// Optional image painted with a TextureBrush, which tiles it, over the body; when null
		/// only the gradient is drawn.
		/// </summary>
		Image _backgroundTexture = null;

		/// <summary>
		/// One Corners value shapes both the clip path and the border.
		/// </summary>
		private Corners _corners = DefaultControlValues.Corners;
		private StyleGroupProperty _styleNormal = new StyleGroupProperty();
		private StyleGroupProperty _styleDisabled = new StyleGroupProperty();
		private Enums.HeaderPosition _headerPosition = Enums.HeaderPosition.Top;
		/// <summary>
		/// Header thickness in pixels; OnPaint adds the border width to it.
		/// </summary>
		private int _headerSize = 16;
		private bool m_invalidateStyles = false;
		private ContentAlignment _textAlign = ContentAlignment.MiddleLeft;
        /// <summary>
        /// Backing store for the Text override; the base Control text is not used.
        /// </summary>
        private string _text = string.Empty;
        private Image _icon = null;

		#endregion

		#region Constructor / destructor

		public Group()
		{
			// Together with the next two flags, all painting happens in OnPaint into an off-screen
			// buffer with no separate background erase, which avoids flicker on resize.
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

			SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			SetStyle(ControlStyles.UserPaint, true);

			// Must be set before BackColor is assigned Color.Transparent below; without this flag
			// the control throws on a transparent back color.
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			// Repaints the whole control on resize, since the header, corners and gradients all
			// depend on Size.
			ResizeRedraw = true;

			MinimumSize = new Size(18, 18);

            BackColor = Color.Transparent;

            // These values replace the defaults StyleGroupProperty takes from
            // DefaultControlValues; for the header only Color1 is set, with style None.
            _styleNormal.TextColor = Color.FromArgb(35, 70, 125);
            _styleNormal.BorderColor = Color.FromArgb(62, 106, 170);            
            _styleNormal.Body.Color1 = Color.FromArgb(216, 228, 242);
            _styleNormal.Body.Color2 = Color.FromArgb(186, 205, 230);
            _styleNormal.Body.Style = GradientStyle.Glass;
            _styleNormal.Header.Color1 = Color.FromArgb(157, 183, 209);
            _styleNormal.Header.Style = GradientStyle.None;

            _styleDisabled.TextColor = Color.Gray;
            _styleDisabled.BorderColor = Color.Gray;            
            _styleDisabled.Body.Color1 = Color.WhiteSmoke;
            _styleDisabled.Body.Color2 = Color.Silver;
            _styleDisabled.Body.Style = GradientStyle.Glass;
            _styleDisabled.Header.Color1 = Color.Silver;
            _styleDisabled.Header.Style = GradientStyle.None;
		}

		protected override void Dispose(bool disposing)
		{
			// Disposes each child that is not yet disposed before the base cleanup; an exception
			// from one child is swallowed so the loop moves on to the rest.
			foreach (Control c in Controls)
			{
				try
				{
					if (!(c.IsDisposed))
					{
						c.Dispose();
					}
				}
				catch {}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Properties

		[Browsable(true)]
		[Category("Appearance")]
		[Localizable(false)]
		public Image BackgroundTexture
		{
			set
			{
				_backgroundTexture = value;
				Invalidate();
			}
			get
			{
				return _backgroundTexture;
			}
		}

		[Category("Appearance")]
		[Browsable(true)]
		public bool InvalidateStyles
		{
			set
			{
				m_invalidateStyles = value;
				Invalidate();
			}
			get
			{
				return m_invalidateStyles;
			}
		}

		/// <summary>
		/// Setting a nested value such as Corners.TopLeft does not go through this setter; the
		/// getter's InvalidateDesign call repaints in design mode whenever the designer reads the
		/// property, which picks up such edits.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Appearance")]
		[Bindable(true)]
		public Corners Corners
		{
			get
			{
				InvalidateDesign();
				return _corners;
			}
			set
			{
				_corners = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Used in place of StyleNormal while the control is disabled.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[RefreshProperties(RefreshProperties.All)]
		[Category("Appearance")]
		[NotifyParentProperty(true)]
		[Bindable(true)]
		[Localizable(false)]
		public virtual StyleGroupProperty StyleDisabled
		{
			get
			{
				InvalidateDesign();
				return _styleDisabled;
			}
			set
			{
				_styleDisabled = value;
				Invalidate();
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[RefreshProperties(RefreshProperties.All)]
		[Category("Appearance")]
		[NotifyParentProperty(true)]
		[Bindable(true)]
		[Localizable(false)]
		public virtual StyleGroupProperty StyleNormal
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

		[Browsable(true)]
		[Category("Appearance")]
		public int HeaderSize
		{
			get
			{
				InvalidateDesign();
				return _headerSize;
			}
			set
			{
				_headerSize = value;
				Invalidate();
			}
		}

		[Browsable(true)]
		[Category("Appearance")]
		public virtual Enums.HeaderPosition HeaderPosition
		{
			get
			{
				InvalidateDesign();
				return _headerPosition;
			}
			set
			{
				_headerPosition = value;
				Invalidate();
			}
		}

        public override string Text
        {
            get { return _text; }
            set
            {
                // Assigning the same text does nothing; a real change repaints first, then raises
                // TextChanged.
                if (_text != value)
                {
                    _text = value;
                    Invalidate();
                    OnTextChanged(EventArgs.Empty);
                }
            }
        }

		[Browsable(true)]
		[Category("Appearance")]
		public ContentAlignment TextAlign
		{
			set
			{
				_textAlign = value;
				Invalidate();
			}
			get
			{
				return _textAlign;
			}
		}

        [Category("Appearance")]
        [Browsable(true)]
        public Image Icon
        {
            get
            {
                return _icon;
            }
            set
            {
                _icon = value;                
                Invalidate();
            }
        }

        /// <summary>
        /// Looks one level into a nested Group, so a child of an inner group is returned instead of
        /// the inner group itself; deeper nesting is not followed.
        /// </summary>
        [Bindable(false)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Localizable(false)]
        public Control FocusedElement
        {
            get
            {
                if (ActiveControl is Group)
                {
                    return ((Group)ActiveControl).ActiveControl;
                }
                else
                {
                    return ActiveControl;
                }
            }
        }

		#endregion

		#region DrawMethods

		/// <summary>
		/// Drawing order matters: the body fill and texture come first, the header and its text are
		/// painted over them under the rounded clip, and the border comes last with the clip
		/// cleared so the path does not cut it.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			// Optimize graphics for drawing
			Graphics.Optimize(e);

			// Current style values
			StyleGroupProperty currentStyle = GetCurrentStyle();

			// Background rectangle
			Rectangle rectBackground = Graphics.ControlGetBackground(Size, 
			                                                         currentStyle.BorderWidth, 
			                                                         false);
			
			// Stays the full background when no case below matches, such as HeaderPosition.None.
			Rectangle rectGroup = rectBackground;
			
			// Create Corners path from background
			GraphicsPath path = Graphics.GetRoundedRectanglePath(rectBackground, _corners);
			
			// Create an region from path
			Region regHeader = new Region(path);
			
			// Create a complement region
			Region regComp = new Region(new Rectangle(0, 0, Width, Height));
			
			// Header thickness including the border; for example, BorderWidth 1 and HeaderSize 16
			// give 17.
			int 
				intHeaderSize = currentStyle.BorderWidth + _headerSize;
			
			// Set the path region to graphics
			e.Graphics.Clip = new Region(path);
			
			// Sized for a top header; the Bottom case moves it down, and the Left and Right cases
			// resize it for rotated drawing.
			Rectangle 
				textRect = new Rectangle((currentStyle.BorderWidth + DefaultControlValues.TextPadding), 
				                         (currentStyle.BorderWidth - 1), 
				                         ((rectBackground.Width - 
				  (currentStyle.BorderWidth * 2)) - DefaultControlValues.TextPadding), 
				                         intHeaderSize);

			Pen pen;
			
			switch(_headerPosition)
			{
				// For example, Width 200, Height 100, header 17 and border 1 give rectGroup (0,
				// 17, 199, 83), which is also the body gradient's bounds.
				case Enums.HeaderPosition.Top:
					// Body rectangle
					rectGroup = new Rectangle(0, 
					                          intHeaderSize, 
					                          (Width - currentStyle.BorderWidth), 
					                          (Height - intHeaderSize));

					// After both excludes, regHeader holds the header strip and regComp holds the
					// body plus whatever lies outside the rounded path; the body brush fills
					// regComp while the clip keeps it inside the corners.
					regHeader.Exclude(rectGroup);
					regComp.Exclude(regHeader);

					break;
					
				case Enums.HeaderPosition.Bottom:
					// Body rectangle
					rectGroup = new Rectangle(0, 
					                          0, 
					                          (Width - currentStyle.BorderWidth), 
					                          (Height - intHeaderSize) );

					// Places the text one pixel above the bottom strip; Height 100 with header 17
					// gives Y = 82.
					textRect.Y = (Height - intHeaderSize - 1);	

					// Same split as Top, but rectGroup is now the upper body, so regHeader becomes
					// the bottom strip.
					regHeader.Exclude(rectGroup);
					regComp.Exclude(regHeader);

					break;

				case Enums.HeaderPosition.Left:
				
					// The width becomes the background height because the text is drawn after a
					// 270-degree rotation, so it runs along the control's height.
					textRect = new Rectangle(textRect.X, 
					                         textRect.Y, 
					                         rectBackground.Height, 
					                         intHeaderSize);

					// regHeader is cut in unrotated coordinates, as in the Top case, and is filled
					// later under the rotation; regComp is not reduced, so the body brush covers
					// the whole clipped area and the header is painted over it.
					regHeader.Exclude(new Rectangle(0, 
					                              intHeaderSize, 
					                              rectBackground.Width, 
					                              rectBackground.Height - intHeaderSize));
					break;
					
				case Enums.HeaderPosition.Right:

					// Same sizing as Left; only the later rotation differs (90 degrees instead of
					// 270).
					textRect = new Rectangle(textRect.X, 
					                         textRect.Y, 
					                         rectBackground.Height, 
					                         intHeaderSize);

					regHeader.Exclude(new Rectangle(0, 
					                              intHeaderSize, 
					                              rectBackground.Width, 
					                              rectBackground.Height - intHeaderSize));
					break;
			}
			
			// draw background
			e.Graphics.FillRegion(Graphics.GetGradientBrush(rectGroup, currentStyle.Body), 
			                      regComp);
			
			// Painted over the body gradient and bounded by a rounded path built from rectGroup,
			// not from the full background.
			if (_backgroundTexture != null)
			{
				e.Graphics.FillPath(new TextureBrush(_backgroundTexture), 
				                    Graphics.GetRoundedRectanglePath(rectGroup, _corners));
			}
			
			// draw header
			if (_headerPosition != Enums.HeaderPosition.None)
			{
				// For left header position draw text rotated 270 degrees
				if (_headerPosition == Enums.HeaderPosition.Left)
				{
					// Moves the origin to the bottom-left, and the 270-degree turn makes
					// textRect's x axis run upward along the left edge.
					e.Graphics.TranslateTransform(0, Height);
					e.Graphics.RotateTransform(270);
				}

				// For right header position draw text rotated 90 degrees
				if (_headerPosition == Enums.HeaderPosition.Right)
				{
					// Moves the origin to the top-right, and the 90-degree turn makes textRect's x
					// axis run downward along the right edge.
					e.Graphics.TranslateTransform(Width, 0);
					e.Graphics.RotateTransform(90);
				}	
				
				// Draw header region
				e.Graphics.FillRegion(Graphics.GetGradientBrush(textRect, currentStyle.Header), 
				                      regHeader);

				// For text transformation need to pass a rectangle
				// for drawing to work properly for transformed text

                Graphics.DrawIconString(e, 
				                        textRect,
                                        Text,
				                        Graphics.SetStringFormat(this.TextAlign), 
				                        this.Font, 
				                        currentStyle.TextColor, 
				                        this.Icon);

				// Undoes the rotation before the separator and border, which use plain control
				// coordinates.
				e.Graphics.ResetTransform();

				
				
				// Draw separator between header and body
				if (currentStyle.ShowSeparator)
				{
					// Switches to the default pixel offset mode for the separator only; Optimize
					// is called again once the line is drawn.
					e.Graphics.PixelOffsetMode = PixelOffsetMode.Default;
					pen = new Pen(currentStyle.BorderColor);

					switch(_headerPosition)
					{
						case Enums.HeaderPosition.Top:
							// With a 17-pixel header, the line runs across the background at y =
							// 17.
							e.Graphics.DrawLine(pen, 0, intHeaderSize, rectBackground.Width, intHeaderSize);
							break;
						case Enums.HeaderPosition.Bottom:
							e.Graphics.DrawLine(pen, 0, (rectBackground.Height - intHeaderSize), rectBackground.Width, (rectBackground.Height - intHeaderSize));
							break;
						case Enums.HeaderPosition.Left:
							e.Graphics.DrawLine(pen, intHeaderSize, 0, intHeaderSize, rectBackground.Height);
							break;
						case Enums.HeaderPosition.Right:
							// Width 200 with a 17-pixel header puts the line at x = 182.
							e.Graphics.DrawLine(pen, (Width - intHeaderSize) - 1, 0, (Width - intHeaderSize) - 1, rectBackground.Height);
							break;
					}
					Graphics.Optimize(e);
				}
			}

			// Eliminate the graphics path region (Clipping)
			e.Graphics.Clip = new Region();
			
			// Draw the border
			Graphics.ControlDrawBorder(e, Size, _corners, currentStyle.BorderColor, currentStyle.BorderWidth, false);
		}

		/// <summary>
		/// Returns the disabled style whenever Enabled is false, which also holds when a parent
		/// container is disabled.
		/// </summary>
		private StyleGroupProperty GetCurrentStyle()
		{
			StyleGroupProperty returnStyle;			
			
			if (!Enabled)
			{
				returnStyle = _styleDisabled;
			}
			else
			{
				returnStyle = _styleNormal;
			}
			
			return returnStyle;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Repaints only in design mode, so the getters that call this cost no drawing at run time.
		/// </summary>
		public void InvalidateDesign()
		{
			if (DesignMode)
			{
				Invalidate();
			}
		}

		#endregion
	}
}
