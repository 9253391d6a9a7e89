using System;
using System.Windows.Forms;

namespace ZBCommonControls
{
	/// <summary>
	/// The borderless text box inside a ZBTextBox, which paints the frame round it.
	/// </summary>
	public class MyTextBox : TextBox
	{
		private ZBTextBox _parentTextBox;

		/// <summary>
		/// The ZBTextBox that holds this box.
		/// </summary>
		public ZBTextBox ParentTextBox
		{
			get
			{
				return _parentTextBox;
			}
			set
			{
				_parentTextBox = value;
			}
		}
	}
}
