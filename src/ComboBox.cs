using System;
using System.Collections.Generic;
using System.ComponentModel;     // For DesignerCategory attribute.
using System.Drawing;
using System.Drawing.Design;    // For the UITypeEditor.
using System.Drawing.Drawing2D; // For renderering shapes.
using System.Drawing.Text;
using System.Windows.Forms;

namespace ZBCommonControls
{
	/// <summary>
	/// A combo box whose items carry keys, optional images and separators, with an error state.
	/// </summary>
	public class ComboBox : ToolTipControl
	{
		/// <summary>
		/// The shadow gradient to use for the ComboBox.
		/// </summary>
		public struct ShadowGradient
		{
			/// <summary>
			/// The dark point of the gradient.
			/// </summary>
			public Color BeginColor;
			/// <summary>
			/// The lightest point of the gradient.
			/// </summary>
			public Color EndColor;
		};

		/// <summary>
		/// The maximum dropdown height, in items, to display.
		/// </summary>
		int _maxDropDownItems;
		/// <summary>
		/// The index of the selected item.
		/// </summary>
		int _selectedIndex;
		/// <summary>
		/// The color to use for the backgroud of the control.
		/// </summary>
		Color _backColor = Color.White;


		/// <summary>
		/// Style to use when the control is not under focus;
		/// </summary>
		StyleDropDownProperty _styleNormal = new StyleDropDownProperty();
		/// <summary>
		/// Style to use when the control is under focus.
		/// </summary>
		StyleDropDownProperty _styleFocused = new StyleDropDownProperty();
		/// <summary>
		/// Style to use when control is disabled.
		/// </summary>
		StyleDropDownProperty _styleDisabled = new StyleDropDownProperty();
		/// <summary>
		/// Style to use when the control is in an error state.
		/// </summary>
		StyleDropDownProperty _styleError = new StyleDropDownProperty();
		/// <summary>
		/// The object instance of the drop down.
		/// </summary>
        DropDownContainer container;
		/// <summary>
		/// A dictionary mapping string keys to the items in the item list.
		/// </summary>
		Dictionary<string, ImageComboItem> itemKeys = new Dictionary<string, ImageComboItem>();
		/// <summary>
		/// A rectangle surrounding the combo dropdown button.
		/// </summary>
		Rectangle ButtonRectangle = new Rectangle( 0, 0, 0, 0 );
		/// <summary>
		/// Whether the drop down is currently displayed.
		/// </summary>
		bool _droppedDown;
		/// <summary>
		/// Whether the combo button is pressed.
		/// </summary>
		bool _pressed;
		/// <summary>
		/// Determines if the control is in an error state
		/// </summary>
		bool _error;
		/// <summary>
		/// Width of the dropdowns list of items.
		/// </summary>
		int itemWidth;
		/// <summary>
		/// Object to listen for events on the main form.
		/// </summary>
        ActivationListener activationListener;
		/// <summary>
		/// The object instance of the error tool tip.
		/// </summary>
		System.Windows.Forms.ToolTip error;
		/// <summary>
		/// Whether the key dictionary has been filled from the item list.
		/// </summary>
		bool isDictionaryReady;
		/// <summary>
		/// Store a copy of the selected key.
		/// </summary>
		string _selectedKey;
		private Corners _corners = DefaultControlValues.Corners;

		/// <summary>
		/// Public accessor event to inform clients of a change.
		/// </summary>
		public event EventHandler SelectedIndexChanged;


        /// <summary>
		/// Public constructor.
		/// </summary>
		public ComboBox()
		{
			// Establish display characteristics.
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.Selectable, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.Opaque, false);

			BackColor = Color.Transparent;
			container = new DropDownContainer();
			activationListener = new ActivationListener(this);
			isDictionaryReady = false;
			container.Control.Click += new EventHandler(Control_Click);
			container.Control.MouseUp += new MouseEventHandler(Control_MouseUp);
			container.Control.KeyDown += new KeyEventHandler(Control_KeyDown);

			MaxDropDownItems = 8;
			SelectedIndex = -1;

			_styleFocused.BorderColor = Color.FromArgb( 100, 126, 190 );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			container.Dispose();
			base.Dispose( disposing );
		}

		/// <summary>
		/// The list of item keys in the combo box.
		/// </summary>
		Dictionary<string, ImageComboItem> ItemKeys
		{
			get
			{
				LoadDictionary();
				return itemKeys;
			}
		}

		/// <summary>
		/// Whether the control has input focus.
		/// </summary>
		public override bool Focused
		{
			get
			{
				return base.Focused;
			}
		}

		/// <summary>
		/// Maximum number of items to display.
		/// </summary>
		public int MaxDropDownItems
		{
			get
			{
				return _maxDropDownItems;
			}
			set
			{
				_maxDropDownItems = value;
			}
		}

		/// <summary>
		/// Get or set the item that is currently selected.
		/// </summary>
		public object SelectedItem
		{
			get
			{
				return container.Control.SelectedItem;
			}
			set
			{
				// Only change the selection and raise the event if the clicked item is not actually the one selected.
				if (container.Control.SelectedItem != value && value != null)
				{
					SelectedIndex = container.Control.Items.IndexOf( value );
				}
			}
		}

		/// <summary>
		/// Get or set the index of the selected item.
		/// </summary>
		public int SelectedIndex
		{
			get
			{
				return _selectedIndex;
			}
			set
			{
				if (_selectedIndex != value)
				{
					if (Items.Count <= value || (value >= 0 && Items[value] is SeparatorItem))
					{
						_selectedIndex = -1;
						return;
					}

					_selectedIndex = value;
                    //set index on container.Control dropdown list
                    container.Control.SelectedIndex = _selectedIndex;

					OnSelectedIndexChanged( EventArgs.Empty );

					// If the control is in an error condition then should now clear this condition...
					if (Error)
					{
						ClearError();
					}
				}
			}
		}


		/// <summary>
		/// Get the number of items in the combobox.
		/// </summary>
		[Browsable( false ),
		 DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public int ItemCount
		{
			get
			{
				return container.Control.Items.Count;
			}
		}


		/// <summary>
		/// Set or get whether the drop down is up or down.
		/// </summary>
		public bool DroppedDown
		{
			get
			{
				return _droppedDown;
			}
			set
			{
				if (_droppedDown != value)
				{
					_droppedDown = value;
					if (value)
					{
						ShowDropDown();
					}
					else
					{
						HideDropDown();
					}
				}
			}
		}


		/// <summary>
		/// Get or set whether the combo control is pressed.
		/// </summary>
		bool Pressed
		{
			get
			{
				return _pressed;
			}
			set
			{
				_pressed = value;
			}
		}


		/// <summary>
		/// Get the contained items in the dropdown list.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content ),
#if !COMPACT_FRAMEWORK
		 Editor( typeof( ImageList.ImageComboItemEditor ), typeof( UITypeEditor ) ),
#endif
		 Localizable( true )]
		public System.Windows.Forms.ListBox.ObjectCollection Items
		{
			get
			{
				return container.Control.Items;
			}
		}

		/// <summary>
		/// Set or get the text string in the combo control.
		/// </summary>
		public override string Text
		{
			get
			{
				if (SelectedIndex != -1)
				{
					// Get the text via the selected item.
					return (container.Control.Items[SelectedIndex] as ImageComboItem).Item;
				}
				return string.Empty;
			}
			set
			{
				// Select the required item.
				SelectedIndex = container.Control.FindString( value );
				if (SelectedIndex == -1)
				{
					base.Text = string.Empty;
				}
				else
				{
					base.Text = value;
				}
			}
		}


        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
            }
        }

		/// <summary>
		/// Get or set the key corresponding to the text string in the text box.
		/// </summary>
		public string SelectedKey
		{
			get
			{
				if (SelectedIndex != -1)
				{
					// Get the text via the selected item.
					return (container.Control.Items[SelectedIndex] as ImageComboItem).Key;
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Determine whether the control is in an error state.
		/// </summary>
		protected bool Error
		{
			get
			{
				return _error;
			}
			set
			{
				_error = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Set or get the normal color style.
		/// </summary>
		[RefreshProperties( RefreshProperties.All )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		[Localizable( false )]
		[Category( "Appearance" )]
		[NotifyParentProperty( true )]
		[Bindable( true )]
		public StyleDropDownProperty StyleNormal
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


		/// <summary>
		/// Set or get the disabled color style.
		/// </summary>
		[Bindable( true )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		[Localizable( false )]
		[Category( "Appearance" )]
		[NotifyParentProperty( true )]
		[RefreshProperties( RefreshProperties.All )]
		public StyleDropDownProperty StyleDisabled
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


		/// <summary>
		/// Set or get the focused color style.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		[Localizable( false )]
		[Category( "Appearance" )]
		[NotifyParentProperty( true )]
		[RefreshProperties( RefreshProperties.All )]
		[Bindable( true )]
		public StyleDropDownProperty StyleFocused
		{
			get
			{
				return _styleFocused;
			}
			set
			{
				container.Style( value );
				_styleFocused = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Set or get the style used for the error condition.
		/// </summary>
		[RefreshProperties( RefreshProperties.All )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		[Category( "Appearance" )]
		[NotifyParentProperty( true )]
		[Bindable( true )]
		[Localizable( false )]
		public StyleDropDownProperty StyleError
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
		/// Get the default mouse cursor.
		/// </summary>
		[Browsable( false )]
		protected override Cursor DefaultCursor
		{
			get
			{
				return Cursors.Hand;
			}
		}

		/// <summary>
		/// Set or get the background color.
		/// </summary>
		[Browsable( false ),
		 Bindable( false ),
		 DefaultValue( typeof( Color ), "Transparent" ),
		 Localizable( false )]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
			}
		}
		#region Drawing

		/// <summary>
		/// Selects the current value based on the scrolled position in the list and fires any relevant events.
		/// </summary>
		protected virtual void OnSelectedIndexChanged( EventArgs e )
		{
			// Update key store.
			if (SelectedIndex > -1)
			{
				// Establish selected text item.
				base.Text = SelectedItem.ToString();
				_selectedKey = (SelectedItem as ImageComboItem).Key;
			}
			else
			{
				_selectedKey = string.Empty;
			}
			// Raise any event.
			if (SelectedIndexChanged != null)
			{
				SelectedIndexChanged( this, e );
			}
			Invalidate();
		}

		/// <summary>
		/// Capture the key down events.
		/// </summary>
		void Control_KeyDown( object sender, KeyEventArgs e )
		{
			OnKeyDown( e );
			Focus();
		}


		/// <summary>
		/// User has released the mouse button.
		/// </summary>
		void Control_MouseUp( object sender, MouseEventArgs e )
		{
			// Decide if it is over a separator...
			ImageList lb = sender as ImageList;
			int topIndex = container.Control.TopIndex;
			if (lb.SelectedItem is SeparatorItem)
			{
				// Restore the previous selection and scroll position.
				lb.SelectedIndex = _selectedIndex;
				container.Control.TopIndex = topIndex;
			}
		}


		/// <summary>
		/// User has clicked on the control.
		/// </summary>
		void Control_Click( object sender, EventArgs e )
		{
			// Decide if it is over a separator...
			if (!((sender as ImageList).SelectedItem is SeparatorItem))
			{
				// Not over a separator, so the selection is considered OK...
				SelectedIndex = (sender as System.Windows.Forms.ListBox).SelectedIndex;
				DroppedDown = false;
			}
		}




		/// <summary>
		/// Focus has left the control.
		/// </summary>
		protected override void OnLeave( EventArgs e )
		{
			DroppedDown = false;
			base.OnLeave( e );
			Invalidate( ClientRectangle );
		}
		/// <summary>
		/// Parent has lost focus, so close the drop down as well.
		/// </summary>
		protected void ComboBox_LostFocus( object sender, EventArgs e )
		{
			DroppedDown = false;
		}


		/// <summary>
		/// Focus on the control has been gained.
		/// </summary>
		protected override void OnEnter( EventArgs e )
		{
			base.OnEnter( e );
			Invalidate( ClientRectangle );
		}

		/// <summary>
		/// The enabled state of the control has changed.
		/// </summary>
		protected override void OnEnabledChanged( EventArgs e )
		{
			base.OnEnabledChanged( e );
		}

		/// <summary>
		/// The control has been resized.
		/// </summary>
		protected override void OnResize( EventArgs e )
		{
			base.OnResize( e );
		}



		/// <summary>
		/// Create a graphics path for the poly line.
		/// </summary>
		/// <param name="X">Width of control.</param>
		/// <param name="Y">Height of control.</param>
		/// <returns>A graphics path for the control.</returns>
		GraphicsPath GetPath( int X, int Y )
		{
			GraphicsPath path = new GraphicsPath();

			Point[] points =
				Error
				? new Point[]
				{
					new Point( 3, 1 ),
					new Point( X - 19, 1 ),
					new Point( X - 20, 1 ),
					new Point( X - 20, Y - 2 ), 
					new Point( X - 20, Y - 2 ), 
					new Point( 3, Y - 2 ),
					new Point( 3, Y - 2 ),
					new Point( 1, Y - 4 ),
					new Point( 1, Y - 4 ),
					new Point( 1, 3 ),
					new Point( 1, 3 ),
					new Point( 3, 1 )
				}
				: new Point[]
				{
					new Point( 3, 1 ),
					new Point( X - 4, 1 ),
					new Point( X - 4, 1 ),
					new Point( X - 2, 3 ), 
					new Point( X - 2, 3 ), 
					new Point( X - 2, Y - 4 ),
					new Point( X - 2, Y - 4 ),
					new Point( X - 4, Y - 2 ),
					new Point( X - 4, Y - 2 ),
					new Point( 3, Y - 2 ),
					new Point( 3, Y - 2 ),
					new Point( 1, Y - 4 ),
					new Point( 1, Y - 4 ),
					new Point( 1, 3 ),
					new Point( 1, 3 ),
					new Point( 3, 1 )
				};

			path.AddLines( points );
			return path;
		}


		/// <summary>
		/// Focus on the control only.
		/// </summary>
		protected override void OnClick( EventArgs e )
		{
			// Override the base method, which tests to see whether the native control is focused.
			Focus();
			base.OnClick( e );
		}


		/// <summary>
		/// Test for a single click.
		/// </summary>
		protected override void OnMouseClick( MouseEventArgs e )
		{
			// a single click without moving the mouse clears the error condition.
			if (Error)
			{
				ClearError();
				Focus();
			}
			base.OnMouseClick( e );
		}


		/// <summary>
		/// Test the button status.	
		/// </summary>
		protected override void OnMouseDown( MouseEventArgs e )
		{
			Pressed = ButtonRectangle.Contains( e.X, e.Y );
			Invalidate( ButtonRectangle );
			DroppedDown = !DroppedDown;
			Focus();
			base.OnMouseDown( e );
		}

		/// <summary>
		/// Test the button status.	
		/// </summary>
		protected override void OnMouseUp( MouseEventArgs e )
		{
			Pressed = false;
			Invalidate( ButtonRectangle );
			base.OnMouseUp( e );
		}


		/// <summary>
		/// Handle scrolling via arrow keys.
		/// </summary>
		/// <remarks>
		/// The control needs to select the item above or below the selected item, and separators need to
		/// be skipped if detected.
		/// </remarks>
		protected override void OnKeyDown( KeyEventArgs e )
		{
			if (e.KeyCode == Keys.Up)
			{
				// Move up one.
				if (SelectedIndex > 0)
				{
					int k = FindNotSeparator( SelectedIndex - 1, false );
					if (k != -1)
					{
						SelectedIndex = k;
					}
					else if (SelectedIndex == 1)
					{
						container.Control.TopIndex = 0;
					}
				}
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Down)
			{
				// Move down one.
				if (SelectedIndex < Items.Count - 1)
				{
					int k = FindNotSeparator( SelectedIndex + 1, true );
					if (k != -1)
					{
						SelectedIndex = k;
					}
					else if (SelectedIndex == container.Control.Items.Count - 2)
					{
						container.Control.TopIndex = container.Control.Items.Count - MaxDropDownItems;
					}
				}
				e.Handled = true;
			}
			base.OnKeyDown( e );
		}

		/// <summary>
		/// Indicate which keys we'll handle in the OnKeyDown call.
		/// </summary>
		protected override bool IsInputKey( Keys keyData )
		{
			// We want to map all the keys, otherwise the scrollbar tries to handle some.
			if (keyData == Keys.Up || keyData == Keys.Down)
			{
				return true;
			}
			return base.IsInputKey( keyData );
		}

		/// <summary>
		/// Method called by form who owns the item to paint the control.
		/// </summary>
		/// <param name="e">Arguments contained in the paint event.</param>
		protected override void OnPaint( PaintEventArgs e )
		{
			Graphics.Optimize( e );
			StyleDropDownProperty style = GetCurrentStyle();
			bool hasShadow = style.GradientStyle != GradientStyle.Flat;

			// Put background image in place.
			Rectangle rectBackground = Graphics.ControlGetBackground( this.Size,
			    style.BorderWidth,
			    hasShadow );
			int shadowEx = (hasShadow ? 1 : 0) + style.BorderWidth;

			// The button will change the size depending on the style...
			int widthOfButton = this.Height - (shadowEx + 1) * 2 - 1;

			// Draw background.
			e.Graphics.FillPath( new SolidBrush( style.BackColor ),
			    Graphics.GetRoundedRectanglePath( rectBackground, this.Corners ) );

			// Calculate rectangle for text.
			Rectangle textRect = new Rectangle( shadowEx + DefaultControlValues.TextPadding,
			    shadowEx,
			    Width - (shadowEx * 2 + widthOfButton),
			    Height - shadowEx * 2 );

			// Draw border line.
			Graphics.ControlDrawBorder( e,
			    this.Size,
			    this.Corners,
			    style.BorderColor,
			    style.BorderWidth,
			    hasShadow );

			// Item image, if any.
			Image img = null;
			if (_selectedIndex != -1)
			{
				img = ((ImageComboItem)Items[_selectedIndex]).Image;
			}

			StringFormat format = Graphics.SetStringFormat( ContentAlignment.MiddleLeft );
			format.FormatFlags = StringFormatFlags.NoWrap;
			format.Trimming = StringTrimming.EllipsisCharacter;

			// Draw the item image, if any, then the text.
			Graphics.DrawIconString( e, textRect, Text, format, style.Font, style.TextColor, img );

			// Draw the error icon, if required.
			if (Enabled && Error)
			{
				// Get ourselves an attention triangle.
				Graphics.DrawErrorIcon( e,
				    Width - shadowEx - 20,
				    (Height - 16) / 2,
				    _styleError.BorderColor );
			}

			// Draw dropdown button.
			if (!Error)
			{
				Rectangle buttonRect = new Rectangle( Width - (shadowEx + widthOfButton + 2),
				    shadowEx + 1,
				    widthOfButton,
				    widthOfButton );

				// pen design issue : corners are decreased by one to accommodate the pen width
				Corners correctedCorners = new Corners( this.Corners.TopLeft - 1, this.Corners.TopRight - 1, this.Corners.BottomLeft - 1, this.Corners.BottomRight - 1 );
				GraphicsPath roundedButtonBorder = Graphics.GetRoundedRectanglePath( buttonRect, correctedCorners );
				if (hasShadow)
				{
					LinearGradientBrush brush = null;
					if (Enabled)
					{
						brush = new LinearGradientBrush( buttonRect,
						    Color.FromArgb( 225, 234, 254 ),
						    Color.FromArgb( 182, 206, 245 ),
						    90.0f );
					}
					else
					{
						brush = new LinearGradientBrush( buttonRect,
						    Color.FromArgb( 225, 234, 234 ),
						    Color.FromArgb( 202, 226, 255 ),
						    90.0f );
					}

					// The button surface.
					e.Graphics.FillPath( brush, roundedButtonBorder );

					// Draw the border.
					Graphics.DrawBorder( e, roundedButtonBorder, new Pen( Color.FromArgb( 183, 202, 245 ) ) );

					// Draw the highlight.
					buttonRect = new Rectangle( buttonRect.X + 1,
					    buttonRect.Y + 1,
					    buttonRect.Width - 2,
					    buttonRect.Height - 2 );
					correctedCorners = new Corners( correctedCorners.TopLeft - 1, correctedCorners.TopRight - 1, correctedCorners.BottomLeft - 1, correctedCorners.BottomRight - 1 );
					Graphics.DrawBorder( e, Graphics.GetRoundedRectanglePath( buttonRect, correctedCorners ), Pens.White );
				}

				// Draw the arrow.
				Graphics.DrawTriangle( e,
				    ArrowDirection.Down,
				    style.BorderColor,
				    buttonRect.X + (widthOfButton - 9) / 2,
				    buttonRect.Y + (widthOfButton - 5) / 2 );
			}
		}
		#endregion

		#region DropDown Handling

		/// <summary>
		/// Show the drop down.
		/// </summary>
		public void ShowDropDown()
		{
			LoadDictionary();
			Point p = Parent.PointToScreen( Location );
			this.Focus();
			p.Y += this.Height - (_styleFocused.GradientStyle == GradientStyle.Flat ? 0 : 1);
			p.X += 2;
			this.FindForm().LostFocus += new EventHandler( ComboBox_LostFocus );
			container.Location = p;
			Form parentForm = this.FindForm();
			parentForm.AddOwnedForm( container );
			activationListener.AssignHandle( parentForm.Handle ); // Ensure the dropdown is dismissed when the user clicks anywhere on the parent form.
			if (container.Control.Items.Count > MaxDropDownItems)
			{
				container.Height = container.Control.ItemHeight * MaxDropDownItems + 3;
			}
			else if (container.Control.Items.Count > 0)
			{
				container.Height = container.Control.ItemHeight * container.Control.Items.Count + 3;
			}
			else
			{
				// No items, min height.
				container.Height = container.Control.ItemHeight + 3;
			}
			// Initial size is same as combo.
			if (this.itemWidth < this.Width - 4)
			{
				container.Width = this.Width - 4;
			}
			else
			{
				container.Width = this.itemWidth;
			}
			container.Control.SelectedIndex = SelectedIndex;
			container.Style( _styleFocused );
			container.ShowDropDown();
			_droppedDown = true;
			parentForm.Move += new EventHandler( ComboBox_Move );
		}

		/// <summary>
		/// Hide the parent form upon movement of the parent form.
		/// </summary>
		void ComboBox_Move( object sender, EventArgs e )
		{
			HideDropDown();
		}
		/// <summary>
		/// Hide the drop down.
		/// </summary>
		protected virtual void HideDropDown()
		{
			container.HideDropDown();
			Form parentForm = this.FindForm();
			parentForm.RemoveOwnedForm( container );
			parentForm.Move -= new EventHandler( ComboBox_Move );
			activationListener.ReleaseHandle(); // Stop get events from the parent form.
			_droppedDown = false;
			FindForm().LostFocus -= new EventHandler( ComboBox_LostFocus );
		}
		#endregion

		#region Item handling

		/// <summary>
		/// Add a new item to the end of the item list.
		/// </summary>
		/// <param name="item">The item text to add.</param>
		public void AddItem(string item)
		{
			AddItem(item, string.Empty);
		}


		/// <summary>
		/// Add a new item to the end of the item list.
		/// </summary>
		/// <param name="item">The item text to add.</param>
		/// <param name="key">The item key to associate with the item.</param>
		public void AddItem(string item, string key)
		{
			AddItem(item, key, null);
		}

		/// <summary>
		/// Add a new item to the end of the item list.
		/// </summary>
		/// <param name="item">The item text to add.</param>
		/// <param name="key">The item key to associate with the item.</param>
		/// <param name="image">The image of the item.</param>
		public void AddItem(string item, string key, Image image)
		{
			if (IsDisposed) return;

			int w;
			if (itemWidth != 300) // No point checking 300 times!
			{
				using (System.Drawing.Graphics graphics = this.CreateGraphics())
					w = GetStringWidth(graphics, item, GetCurrentStyle().Font);
				if (w > 300)
				{
					w = 300; // Max width.
				}
				if (w > itemWidth)
				{
					itemWidth = w;
				}
			}
			ImageComboItem theitem = new ImageComboItem();
			theitem.Item = item;
			theitem.Key = key == string.Empty ? item : key;
			theitem.Image = image;
			LoadDictionary();
			container.Control.Items.Add(theitem);
			itemKeys[theitem.Key] = theitem;
			isDictionaryReady = true;
		}

		/// <summary>
		/// Add a new item to the end of the item list.
		/// </summary>
		/// <param name="item">The item to add.</param>
		public void AddItem( ImageComboItem item )
		{
			// Update the width of the combo.
			if (itemWidth != 300) // No point checking 300 times!
			{
				int w;
				using (System.Drawing.Graphics graphics = this.CreateGraphics())
					w = GetStringWidth( graphics, item.Item, GetCurrentStyle().Font );
				if (w > 300)
				{
					w = 300; // Max width.
				}
				if (w > itemWidth)
				{
					itemWidth = w;
				}
			}
			LoadDictionary();
			// Add to the container.
			container.Control.Items.Add( item );
			itemKeys[item.Key] = item;
			isDictionaryReady = true;
		}


		/// <summary>
		/// Add a new item to the end of the item list.
		/// </summary>
		/// <param name="item">The item to add.</param>
		void AddItem( ImageComboItem item, System.Drawing.Graphics graphics )
		{
			// Update the width of the combo.
			if (itemWidth != 300) // No point checking 300 times!
			{
				int w = GetStringWidth( graphics, item.Item, GetCurrentStyle().Font );
				if (w > 300)
				{
					w = 300; // Max width.
				}
				if (w > itemWidth)
				{
					itemWidth = w;
				}
			}
			LoadDictionary();
			// Add to the container.
			container.Control.Items.Add( item );
			itemKeys[item.Key] = item;
			isDictionaryReady = true;
		}


		/// <summary>
		/// Add a new separator to the end of the item list.
		/// </summary>
		/// <param name="backColour">The background colour of the separator.</param>
		public void AddSeparator( Color backColour )
		{
			AddSeparator( backColour, " " );
		}


		/// <summary>
		/// Add a new separator to the end of the item list.
		/// </summary>
		/// <param name="backColour">The backgrund colour of the separator.</param>
		/// <param name="szLabel">The text to display.</param>
		public void AddSeparator( Color backColour, string szLabel )
		{
			AddSeparator( backColour, szLabel, string.Empty );
		}


		/// <summary>
		/// Add a new separator to the end of the item list.
		/// </summary>
		/// <param name="backColour">The background colour of the separator.</param>
		/// <param name="szLabel">The text to display.</param>
		/// <param name="szKey">The key to associate with the item.</param>
		public void AddSeparator( Color backColour, string szLabel, string szKey )
		{
			AddSeparator( backColour, szLabel, szKey, null );
		}

		/// <summary>
		/// Add a new separator to the end of the item list.
		/// </summary>
		/// <param name="backColour">The background colour of the separator.</param>
		/// <param name="szLabel">The text to display.</param>
		/// <param name="szKey">The key to associate with the item.</param>
		/// <param name="img">The image to display.</param>
		public void AddSeparator( Color backColour, string szLabel, string szKey, Image img )
		{
			// Update the width of the combo.
			int w;
			using (System.Drawing.Graphics graphics = this.CreateGraphics())
				w = GetStringWidth( graphics, szLabel, GetCurrentStyle().Font );
			if (w > 300)
			{
				w = 300; // Max width.
			}
			if (w > itemWidth)
			{
				itemWidth = w;
			}

			SeparatorItem so = new SeparatorItem();
			so.Item = szLabel;
			so.Key = szKey == string.Empty ? szLabel : szKey;
			so.Image = img;
			so.BackColour = backColour;

			LoadDictionary();
			container.Control.Items.Add( so );
			itemKeys[so.Key] = so;
			isDictionaryReady = true;
		}


		/// <summary>
		/// Add an array of items to the end of the item list.
		/// </summary>
		/// <param name="items">The items to be added.</param>
		public void AddRange( string[] items )
		{
			for (int i = 0; i < items.Length; i++)
			{
				AddItem( items[i], string.Empty );
			}
		}


		/// <summary>
		/// Add an array of items to the end of the item list.
		/// </summary>
		/// <param name="items">The items to be added.</param>
		/// <param name="keys">The keys of the items to be added</param>
		public void AddRange( string[] items, string[] keys )
		{
			for (int i = 0; i < items.Length; i++)
			{
				AddItem( items[i], keys[i] );
			}
		}


		/// <summary>
		/// Add an array of items and their corresponding images to the end of the item list.
		/// </summary>
		/// <param name="items">The items to be added.</param>
		/// <param name="keys">The keys of the items to be added.</param>
		/// <param name="images">The images of the items to be added.</param>
		public void AddRange( string[] items, string[] keys, Image[] images )
		{
			for (int i = 0; i < items.Length; i++)
			{
				AddItem( items[i], keys[i], images[i] );
			}
		}


		/// <summary>
		/// Add an array of items and their corresponding keys and images to the end of the item list.
		/// </summary>
		/// <param name="items">Items to be added.</param>
		public void AddRange( ImageComboItem[] items )
		{
			System.Drawing.Graphics g = this.CreateGraphics();
			for (int i = 0; i < items.Length; i++)
			{
				AddItem( items[i], g );
			}
			g.Dispose();
		}


		/// <summary>
		/// Removes all items from the list.
		/// </summary>
		public void Clear()
		{
			// Clear items.
			container.Control.Items.Clear();
			// Clear key collection.
			itemKeys.Clear();
			// Undo any selection.
			SelectedIndex = -1;
			// Reset width.
			itemWidth = 0;
		}

		/// <summary>
		/// Removes a specific item from the list.
		/// </summary>
		/// <param name="index">The index of the item to be removed.</param>
		public void DeleteItem( int index )
		{
			// Undo any selection.
			SelectedIndex = -1;
			// Remove key.
			itemKeys.Remove( (container.Control.Items[index] as ImageComboItem).Key );
			// Remove item.
			container.Control.Items.RemoveAt( index );
		}


		/// <summary>
		/// Returns the zero-based index of the specified key.
		/// </summary>
		/// <returns>The zero-based index of the key, or -1 if the key is not found in the list.</returns>
		public int FindItem( string key )
		{
			return ItemKeys.ContainsKey(key) ? container.Control.Items.IndexOf(ItemKeys[key]) : -1;
		}


		/// <summary>
		/// Select the item matching the key in any way possible.
		/// </summary>
		/// <param name="key">The key of the item to be selected.</param>
		public void SelectItem( string key )
		{
			if (key != null && ItemKeys.ContainsKey( key ))
			{
				// Specify which item to select.
				SelectedItem = ItemKeys[key];
				_selectedKey = key;
			}
			else
			{
				SelectedIndex = -1;
				_selectedKey = string.Empty;
			}
		}

		#endregion

		#region Error handling

		/// <summary>
		/// Set the combo in an error condition.
		/// </summary>
		/// <param name="message">The message to display as a tooltip.</param>
		public void SetError( string message )
		{
			// Put into error mode...
			if (error != null) error.Dispose();
			error = new System.Windows.Forms.ToolTip();
			error.AutoPopDelay = 32767; // The longest a tooltip stays up; a timer refuses 0.
			error.InitialDelay = 250;
			error.ReshowDelay = 250;
			error.ShowAlways = true;
			error.SetToolTip( this, message );
			Error = true;
			Invalidate();
		}


		/// <summary>
		/// Cancels the error condition.
		/// </summary>
		public void ClearError()
		{

			if (error != null)
			{
				// Dispose of the tooltip.
				error.Dispose();
			}
			Error = false;
		}

		#endregion

		/// <summary>
		/// Measure the width of a string in pixels.
		/// </summary>
		internal int GetStringWidth( System.Drawing.Graphics graphics, string text, Font font )
		{
			StringFormat stringFormat = new StringFormat();
			RectangleF rect = new RectangleF( 0.0f, 0.0f, 1000.0f, 1000.0f );
			CharacterRange[] characterRanges = { new CharacterRange( 0, text.Length ) };
			Region[] stringRegions;

			stringFormat.SetMeasurableCharacterRanges( characterRanges );
			stringRegions = graphics.MeasureCharacterRanges( text, font, rect, stringFormat );
			rect = stringRegions[0].GetBounds( graphics );
			stringRegions[0].Dispose();
			stringFormat.Dispose();

			return (int)(rect.Right + 4.0f);
		}


		/// <summary>
		/// Make sure that the combo control has the particular fields filled in.
		/// </summary>
		void LoadDictionary()
		{
			if (!isDictionaryReady)
			{
				int index = 0;
				while (index < ItemCount)
				{
					ImageComboItem item = (container.Control.Items[index] as ImageComboItem);
					itemKeys[item.Key] = item;
					int w;
					using (System.Drawing.Graphics graphics = this.CreateGraphics())
						w = GetStringWidth( graphics, item.Item, GetCurrentStyle().Font ) + 10;
					if (w > Width + 200)
					{
						w = Width + 200; // Max width.
					}
					if (w > itemWidth)
					{
						itemWidth = w;
					}
					++index;
				}
				isDictionaryReady = index != 0; // Indicate ready state found.
			}
		}

		/// <summary>
		/// Find an item from a starting point that is not a separator.
		/// </summary>
		/// <param name="nStart">Start of the lists</param>
		/// <param name="bSearchDown">Whether we search down the list.</param>
		int FindNotSeparator( int nStart, bool bSearchDown )
		{
			int nNewIndex = -1; // Ensure no change if item can not be created.
			if (bSearchDown)
			{
				for (int i = nStart; i < Items.Count; ++i)
				{
					if (!(Items[i] is SeparatorItem))
					{
						nNewIndex = i;
						break;
					}
				}
			}
			else
			{
				for (int i = nStart; i >= 0; --i)
				{
					if (!(Items[i] is SeparatorItem))
					{
						nNewIndex = i;
						break;
					}
				}
			}
			return nNewIndex;
		}

		/// <summary>
		/// Calculates the style to use based on the current state of the control.
		/// </summary>
		/// <returns>The current style.</returns>
		StyleDropDownProperty GetCurrentStyle()
		{
			StyleDropDownProperty style;

			if (!Enabled)
			{
				style = _styleDisabled;
			}
			else if (Focused)
			{
				style = _styleFocused;
			}
			else if (Error)
			{
				style = _styleError;
			}
			else
			{
				style = _styleNormal;
			}
			return style;
		}
	}
}
