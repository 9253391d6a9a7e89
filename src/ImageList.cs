using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

namespace ZBCommonControls
{
	/// <summary>
	/// The owner-drawn list of a ComboBox's drop-down: each ImageComboItem shows its image, if
	/// any, then its text; a SeparatorItem lies on its own colour; the selected row is
	/// highlighted.
	/// </summary>
	public class ImageList : ListBox
	{
		public ImageList()
		{
			DrawMode = DrawMode.OwnerDrawFixed;
			// Room for a 16-pixel image.
			ItemHeight = 18;
			IntegralHeight = false;
			BorderStyle = BorderStyle.FixedSingle;
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			if (e.Index < 0)
			{
				return;
			}

			ImageComboItem item = (ImageComboItem)Items[e.Index];
			Rectangle bounds = e.Bounds;
			Color backColor = BackColor;
			Color textColor = ForeColor;

			if (item is SeparatorItem)
			{
				backColor = ((SeparatorItem)item).BackColour;
			}
			else if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				backColor = SystemColors.Highlight;
				textColor = SystemColors.HighlightText;
			}

			using (SolidBrush brush = new SolidBrush(backColor))
			{
				e.Graphics.FillRectangle(brush, bounds);
			}

			StringFormat format = Graphics.SetStringFormat(ContentAlignment.MiddleLeft);
			format.FormatFlags = StringFormatFlags.NoWrap;
			Rectangle content = new Rectangle(bounds.X + 2, bounds.Y, bounds.Width - 2, bounds.Height);
			Graphics.DrawIconString(new PaintEventArgs(e.Graphics, bounds), content, item.Item, format, Font, textColor, item.Image);
		}

		/// <summary>
		/// The designer's collection editor for ComboBox.Items: its new entries are
		/// ImageComboItems.
		/// </summary>
		public class ImageComboItemEditor : CollectionEditor
		{
			public ImageComboItemEditor(Type type)
				: base(type)
			{
			}

			protected override Type CreateCollectionItemType()
			{
				return typeof(ImageComboItem);
			}
		}
	}
}
