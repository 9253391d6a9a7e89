using System;
using System.Drawing;

namespace ZBCommonControls
{
	/// <summary>
	/// An entry of a ComboBox: the text shown, the key it is found by, and an optional image.
	/// </summary>
	public class ImageComboItem
	{
		private string _item = string.Empty;
		private string _key = string.Empty;
		private Image _image;

		/// <summary>
		/// The text, which the list also searches and shows.
		/// </summary>
		public override string ToString()
		{
			return Item;
		}

		public string Item
		{
			get
			{
				return _item;
			}
			set
			{
				_item = value;
			}
		}
		public string Key
		{
			get
			{
				return _key;
			}
			set
			{
				_key = value;
			}
		}
		public Image Image
		{
			get
			{
				return _image;
			}
			set
			{
				_image = value;
			}
		}
	}

	/// <summary>
	/// An entry that divides the list on its own background colour; it can't be selected.
	/// </summary>
	public class SeparatorItem : ImageComboItem
	{
		private Color _backColour;

		public Color BackColour
		{
			get
			{
				return _backColour;
			}
			set
			{
				_backColour = value;
			}
		}
	}
}
