/*
 * Holds six plain settings for a ComboBox and its list, and, through StyleTextBoxProperty, which
 * adds nothing, for a ZBTextBox too. Each setter only stores its value and raises no change of its
 * own, so the control that owns the style must repaint to show it. The designer attributes let an
 * edit of one nested value refresh the property grid.
 */
using System;
using System.Drawing;
using System.ComponentModel;

namespace ZBCommonControls
{
	/// <summary>
	/// Style of a ComboBox and its drop-down list: border, face, font and text colour. A Flat
	/// GradientStyle leaves out the shadow ring.
	/// </summary>
	[TypeConverter(typeof(StyleConverter)), Serializable]
	public class StyleDropDownProperty
	{
		private Color _borderColor = DefaultControlValues.BorderColor;
		private GradientStyle _gradientStyle = DefaultControlValues.Gradient;
		private int _borderWidth = DefaultControlValues.BorderWidth;
		/// <summary>
		/// White is the one default not taken from DefaultControlValues.
		/// </summary>
		private Color _backColor = Color.White;
		private Font _font = DefaultControlValues.Font;
		private Color _textColor = DefaultControlValues.TextColor;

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
		public GradientStyle GradientStyle
		{
			get
			{
				return _gradientStyle;
			}
			set
			{
				_gradientStyle = value;
			}
		}
		/// <summary>
		/// No range is kept here; any int is stored as given.
		/// </summary>
		[RefreshProperties(RefreshProperties.All), NotifyParentProperty(true)]
		public int BorderWidth
		{
			get
			{
				return _borderWidth;
			}
			set
			{
				_borderWidth = value;
			}
		}
		[RefreshProperties(RefreshProperties.All), NotifyParentProperty(true)]
		public Color BackColor
		{
			get
			{
				return _backColor;
			}
			set
			{
				_backColor = value;
			}
		}
		[RefreshProperties(RefreshProperties.All), NotifyParentProperty(true)]
		public Font Font
		{
			get
			{
				return _font;
			}
			set
			{
				_font = value;
			}
		}
		[RefreshProperties(RefreshProperties.All), NotifyParentProperty(true)]
		public Color TextColor
		{
			get
			{
				return _textColor;
			}
			set
			{
				_textColor = value;
			}
		}
	}
}
