using System;
using System.Drawing;
using System.ComponentModel;

namespace ZBCommonControls
{
	/// <summary>
	/// Style of a Button in one state: the face gradient and the border colour.
	/// </summary>
	[TypeConverter(typeof(StyleConverter)), Serializable]
	public class StyleButtonProperty
	{
		private GradientInfo _gradient = new GradientInfo();
		private Color _borderColor = DefaultControlValues.BorderColor;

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
	}
}
