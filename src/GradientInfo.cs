/*
 * Describes a two-color gradient (an angle, two colors and a GradientStyle) that the designer
 * edits as an expandable property. GradientInfoConverter orders the four sub-properties, formats
 * the value as text, and produces an InstanceDescriptor so generated code recreates the value
 * through the four-argument constructor. Group and StyleGroupProperty hold these objects and hand
 * them to the drawing code as header and body fills.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace ZBCommonControls
{
	[Serializable()]
	[TypeConverter(typeof(GradientInfoConverter))]
	public class GradientInfo
	{
		private Color p_Color1 = Color.White;
		private Color p_Color2 = Color.Black;
		private int p_Angle = 90;
		private GradientStyle p_Style = GradientStyle.Normal;
		
		/// <summary>
		/// Overrides the Black initializer for Color2, so a default instance runs White to White
		/// with angle 90 and style Normal.
		/// </summary>
		public GradientInfo()
		{
			p_Color1 = Color.White;
			p_Color2 = Color.White;
		}
		
		public GradientInfo(int angle, Color color1, Color color2, GradientStyle style)
		{
			p_Angle = angle;
			p_Color1 = color1;
			p_Color2 = color2;
			p_Style = style;
		}
		
		/// <summary>
		/// Copies the four values one by one, so value must not be null; Color is a value type, so
		/// the copy's colors are independent of the source.
		/// </summary>
		public GradientInfo(GradientInfo value)
		{
			p_Angle = value.Angle;
			p_Color1 = value.Color1;
			p_Color2 = value.Color2;
			p_Style = value.Style;
		}
		
		/// <summary>
		/// Color.ToString gives text like "Color [White]", so a default instance prints "90,Color
		/// [White],Color [White],Normal".
		/// </summary>
		public override string ToString()
		{
			return Angle + "," + Color1.ToString() + "," + Color2.ToString() + "," + Style.ToString();
		}
	
		[RefreshProperties(RefreshProperties.All)]
        [NotifyParentProperty(true)]
		public Color Color1
		{
			get
			{
				return p_Color1;
			}
			set
			{
				p_Color1 = value;
			}
		}

		[RefreshProperties(RefreshProperties.All)]
        [NotifyParentProperty(true)]
		public Color Color2
		{
			get
			{
				return p_Color2;
			}
			set
			{
				p_Color2 = value;
			}
		}

		[RefreshProperties(RefreshProperties.All)]
        [NotifyParentProperty(true)]
		public int Angle
		{
			get
			{
				return p_Angle;
			}
			set
			{
				p_Angle = value;
			}
		}

		[RefreshProperties(RefreshProperties.All)]
        [NotifyParentProperty(true)]
		public GradientStyle Style
		{
			get
			{
				return p_Style;
			}
			set
			{
				p_Style = value;
			}
		}
	}
	
	public class GradientInfoConverter : ExpandableObjectConverter
	{
		public GradientInfoConverter()
			: base()
		{
		}
		
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			// Keeps the grid order the same as the constructor's parameter order rather than
			// alphabetical.
			string[] names = new string[]{"Angle", "Color1","Color2","Style"};
			// Sort properties
			return TypeDescriptor.GetProperties(value, attributes).Sort(names);
		}
		
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				GradientInfo gp = (GradientInfo)value;
				// Produces the same text as GradientInfo.ToString, so the collapsed grid row
				// matches it.
				return gp.Angle + "," + gp.Color1.ToString() + "," + gp.Color2.ToString() + "," + gp.Style.ToString();
			}
			else if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
			{
				GradientInfo gp = (GradientInfo)value;
				
				// The Type array must stay matched to the (int, Color, Color, GradientStyle)
				// constructor; the argument array supplies values in that order.
				ConstructorInfo ci = typeof(GradientInfo).GetConstructor(new Type[]{typeof(int), typeof(Color), typeof(Color), typeof(GradientStyle)});
				return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, new object[]{gp.Angle,gp.Color1,gp.Color2,gp.Style});
			}
			
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
