/*
 * Groups the text color, border settings, separator flag and the header and body gradients that a
 * Group uses for one state. Group keeps one instance for its normal state and one for its disabled
 * state and reads the chosen one in OnPaint. StyleGroupConverter shows the style as an expandable
 * node in the designer, and its Header and Body nodes expand again through GradientInfo's
 * converter. The setters only store values, so a repaint after a nested change depends on the
 * owning control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;

namespace ZBCommonControls
{
	[Serializable()]
	[TypeConverter(typeof(StyleGroupConverter))]
	public class StyleGroupProperty
	{
        /// <summary>
        /// Each instance creates its own GradientInfo objects, so two styles share a gradient only
        /// if one is assigned to the other.
        /// </summary>
        private GradientInfo _header = new GradientInfo();
        private GradientInfo _body = new GradientInfo();
        private bool _showSeparator = true;
        /// <summary>
        /// Starting values come from DefaultControlValues; Group's constructor overrides the border
        /// and text colors for both of its styles.
        /// </summary>
        private Color _borderColor = DefaultControlValues.BorderColor;
        private int _borderWidth = DefaultControlValues.BorderWidth;
        private Color _textColor = DefaultControlValues.TextColor;
		
		#region Constructor / destructor

		public StyleGroupProperty()
		{

		}

		/// <summary>
		/// Builds new GradientInfo objects instead of copying references, so editing the copy's
		/// gradients leaves the source untouched; value and its Header and Body must not be null.
		/// </summary>
		public StyleGroupProperty(StyleGroupProperty value)
		{
			Body = new GradientInfo(value.Body.Angle, 
			                        value.Body.Color1, 
			                        value.Body.Color2, 
			                        value.Body.Style);
			
			Header = new GradientInfo(value.Header.Angle, 
			                          value.Header.Color1, 
			                          value.Header.Color2, 
			                          value.Header.Style);
			
			BorderColor = value.BorderColor;
			BorderWidth = value.BorderWidth;
			ShowSeparator = value.ShowSeparator;
			TextColor = value.TextColor;
		}

		#endregion

		/// <summary>
		/// Content visibility makes the designer write the gradient's own properties into generated
		/// code instead of replacing the whole object.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
		public GradientInfo Header
		{
			get
			{
				return _header;
			}
			set
			{
				_header = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.All)]
        [NotifyParentProperty(true)]
        public GradientInfo Body
		{
			get
			{
				return _body;
			}
			set
			{
				_body = value;
			}
		}

		[RefreshProperties(RefreshProperties.All)]
        [NotifyParentProperty(true)]
        public bool ShowSeparator
		{
			get
			{
				return _showSeparator;
			}
			set
			{
				_showSeparator = value;
			}
		}

		[RefreshProperties(RefreshProperties.All)]
        [NotifyParentProperty(true)]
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

		[RefreshProperties(RefreshProperties.All)]
        [NotifyParentProperty(true)]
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

		[RefreshProperties(RefreshProperties.All)]
        [NotifyParentProperty(true)]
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

	internal class StyleGroupConverter : ExpandableObjectConverter
	{
		#region Constructor / destructor

		public StyleGroupConverter()
			: base()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// An empty string leaves the collapsed grid row blank, so values show only on the expanded
		/// sub-properties; other targets go to the base converter.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				return string.Empty;
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		#endregion
	}
}
