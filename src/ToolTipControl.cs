using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZBCommonControls
{
	/// <summary>
	/// Base of the controls that show their errors in a tooltip (ComboBox and ZBTextBox); holds
	/// the Corners that they paint their rounded face with.
	/// </summary>
	public class ToolTipControl : Control
	{
		private Corners _corners = DefaultControlValues.Corners;

		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Appearance")]
		[Bindable(true)]
		public Corners Corners
		{
			get
			{
				return _corners;
			}
			set
			{
				_corners = value;
				Invalidate();
			}
		}
	}
}
