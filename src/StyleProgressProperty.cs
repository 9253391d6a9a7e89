using System;
using System.Drawing;
using System.ComponentModel;

namespace ZBCommonControls
{
	/// <summary>
	/// Style of a ProgressBar: its border, the gradient behind the bar, and the bar's gradient,
	/// whose Color1 fills the done part and whose lighter Color2 marks the moving block.
	/// </summary>
	[TypeConverter(typeof(StyleConverter)), Serializable]
	public class StyleProgressProperty
	{
		private int _borderWidth = DefaultControlValues.BorderWidth;
		private Color _borderColor = DefaultControlValues.BorderColor;
		private GradientInfo _background = new GradientInfo();
		private GradientInfo _bar = new GradientInfo(0, Color.FromArgb(62, 106, 170), Color.FromArgb(170, 200, 240), GradientStyle.Middle);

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
		[RefreshProperties(RefreshProperties.All), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
		public GradientInfo Background
		{
			get
			{
				return _background;
			}
			set
			{
				_background = value;
			}
		}
		[RefreshProperties(RefreshProperties.All), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
		public GradientInfo Bar
		{
			get
			{
				return _bar;
			}
			set
			{
				_bar = value;
			}
		}
	}
}
