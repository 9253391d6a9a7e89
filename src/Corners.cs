/*
 * Holds four per-corner integers for a rounded shape and lets the WinForms designer edit them as
 * one expandable property. The TypeConverter attribute ties Corners to CornersConverter, which
 * fixes the order of the sub-properties in the property grid, renders the value as comma-separated
 * text, and supplies an InstanceDescriptor so designer-generated code rebuilds the value through
 * the four-int constructor.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace ZBCommonControls
{
	[Serializable()]
	[TypeConverter(typeof(CornersConverter))]
	public class Corners
	{
		private int p_TopLeft;
		private int p_TopRight;
		private int p_BottomLeft;
		private int p_BottomRight;

		/// <summary>
		/// Leaves all four corners at 0.
		/// </summary>
		public Corners()
		{
		}
		public Corners(int topleft, int topright, int bottomleft, int bottomright)
		{
			p_TopLeft = topleft;
			p_TopRight = topright;
			p_BottomLeft = bottomleft;
			p_BottomRight = bottomright;
		}
		
		/// <summary>
		/// The order is TopLeft, TopRight, BottomLeft, BottomRight, so new Corners(5, 5, 0, 0)
		/// prints "5,5,0,0".
		/// </summary>
		public override string ToString()
		{
			return TopLeft + "," + TopRight + "," + BottomLeft + "," + BottomRight;
		}
	
		/// <summary>
		/// RefreshProperties.All makes the property grid re-read every property after an edit, and
		/// NotifyParentProperty passes a change up to the owning property so its summary text
		/// updates.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
        [NotifyParentProperty(true)]
        public int TopLeft
		{
			get
			{
				return p_TopLeft;
			}
			set
			{
				p_TopLeft = value;
			}
		}

		[RefreshProperties(RefreshProperties.All)]
        [NotifyParentProperty(true)]
        public int TopRight
		{
			get
			{
				return p_TopRight;
			}
			set
			{
				p_TopRight = value;
			}
		}

		[RefreshProperties(RefreshProperties.All)]
        [NotifyParentProperty(true)]
        public int BottomLeft
		{
			get
			{
				return p_BottomLeft;
			}
			set
			{
				p_BottomLeft = value;
			}
		}

		[RefreshProperties(RefreshProperties.All)]
        [NotifyParentProperty(true)]
        public int BottomRight
		{
			get
			{
				return p_BottomRight;
			}
			set
			{
				p_BottomRight = value;
			}
		}
	}
	
	public class CornersConverter : ExpandableObjectConverter
	{
		public CornersConverter()
			: base()
		{
		}
		
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			// These names must match the four properties exactly; Sort shows them in this order
			// instead of alphabetical order, which would put BottomLeft first.
			string[] names = new string[]{"TopLeft", "TopRight", "BottomLeft", "BottomRight"};
			// Sort properties
			return TypeDescriptor.GetProperties(value, attributes).Sort(names);
		}
		
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				Corners c = (Corners)value;
				return c.TopLeft + "," + c.TopRight + "," +  c.BottomLeft + "," + c.BottomRight;
			}
			else if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
			{
				Corners c = (Corners)value;
				
				// The Type array must stay matched to the four-int constructor, and the argument
				// array below supplies the values in the same parameter order.
				ConstructorInfo ci = typeof(Corners).GetConstructor(new Type[]{typeof(int), typeof(int), typeof(int), typeof(int)});
				return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, new object[]{c.TopLeft, c.TopRight, c.BottomLeft, c.BottomRight});
				
			}
			
			// Any other destination type is left to the base converter.
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
