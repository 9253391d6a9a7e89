using System;
using System.Windows.Forms;

namespace ZBCommonControls
{
	/// <summary>
	/// Listens on the handle of the form that holds a ComboBox while its list is down: a mouse
	/// button down on the form, or the form going inactive, closes the list.
	/// </summary>
	public class ActivationListener : NativeWindow
	{
		private const int WM_ACTIVATE = 0x0006;
		private const int WM_LBUTTONDOWN = 0x0201;
		private const int WM_RBUTTONDOWN = 0x0204;
		private const int WM_MBUTTONDOWN = 0x0207;
		private const int WA_INACTIVE = 0;

		private ComboBox _comboBox;

		public ActivationListener(ComboBox comboBox)
		{
			_comboBox = comboBox;
		}

		protected override void WndProc(ref Message m)
		{
			// The form handles the message first; closing the list releases this handle.
			base.WndProc(ref m);

			switch (m.Msg)
			{
				case WM_LBUTTONDOWN:
				case WM_RBUTTONDOWN:
				case WM_MBUTTONDOWN:
					_comboBox.DroppedDown = false;
					break;
				case WM_ACTIVATE:
					// The list's own form taking the activation leaves it open.
					if ((m.WParam.ToInt64() & 0xFFFF) == WA_INACTIVE && !(Control.FromHandle(m.LParam) is DropDownContainer))
					{
						_comboBox.DroppedDown = false;
					}
					break;
			}
		}
	}
}
