using System;
using System.Windows.Forms;

namespace ZBCommonControls
{
	/// <summary>
	/// The borderless form that holds a ComboBox's list under the combo. It stays out of the
	/// taskbar, is placed by its Location, and shows without taking the focus from the combo.
	/// </summary>
	public class DropDownContainer : Form
	{
		private ImageList _list = new ImageList();

		public DropDownContainer()
		{
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;

			_list.Dock = DockStyle.Fill;
			Controls.Add(_list);
		}

		/// <summary>
		/// The list that fills the drop-down.
		/// </summary>
		public ImageList Control
		{
			get
			{
				return _list;
			}
		}

		protected override bool ShowWithoutActivation
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Gives the list the style's font and colours.
		/// </summary>
		public void Style(StyleDropDownProperty style)
		{
			_list.Font = style.Font;
			_list.BackColor = style.BackColor;
			_list.ForeColor = style.TextColor;
		}

		public void ShowDropDown()
		{
			Show();
		}

		public void HideDropDown()
		{
			Hide();
		}
	}
}
