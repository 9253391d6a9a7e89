/*
 * Checks ComboBox on its own shown form in each test: selecting by key, text and index, refusing
 * separators, skipping them with arrow keys, keeping keys right after adding, deleting and
 * clearing, placing and closing the drop-down, and showing errors and state styles. Colours gives
 * most tests the same items: 0 Red with key "r", 1 Green, 2 the separator, 3 Blue.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace ZBCommonControls.Tests
{
	public class ComboBoxTests
	{
		const int WM_ACTIVATE = 0x0006, WM_RBUTTONDOWN = 0x0204;

		/// <summary>
		/// A shown combo with Red (key "r", with an image), Green, a separator More, and Blue.
		/// </summary>
		static ComboBox Colours(out Form form)
		{
			ComboBox combo = new ComboBox { Bounds = new Rectangle(10, 10, 150, 22) };
			form = Ui.Show(new TextBox { Top = 100 }, combo);
			combo.AddItem("Red", "r", Ui.Filled(Color.Red, 10));
			combo.AddItem(new ImageComboItem { Item = "Green", Key = "g" });
			combo.AddSeparator(Color.Gray, "More");
			combo.AddRange(new[] { "Blue" });
			return combo;
		}

		static DropDownContainer DropDown(Form form)
		{
			return (DropDownContainer)form.OwnedForms[0];
		}

		[Fact]
		public void SelectsByKeyTextAndIndex()
		{
			Form form;
			ComboBox combo = Colours(out form);
			int changes = 0;
			combo.SelectedIndexChanged += delegate { changes++; };

			// Selecting by key moves the index, key, text and item together and raises exactly one
			// change.
			combo.SelectItem("g");
			Assert.Equal(1, combo.SelectedIndex);
			Assert.Equal("g", combo.SelectedKey);
			Assert.Equal("Green", combo.Text);
			Assert.Equal("Green", combo.SelectedItem.ToString());
			Assert.Equal(1, changes);

			// Setting Text to the prefix "Bl" selects Blue at index 3, as the second change.
			combo.Text = "Bl";
			Assert.Equal("Blue", combo.Text);
			Assert.Equal(3, combo.FindItem("Blue"));
			Assert.Equal(2, changes);

			// The selected item's image is drawn left of its text.
			combo.SelectItem("r");
			Bitmap b = Ui.Paint(combo);
			// The 10-pixel red image sits at the left, and black text appears only to the right of
			// it.
			Ui.AssertColor(Color.Red, b, 12, 11);
			Assert.False(Ui.Has(b, new Rectangle(8, 4, 10, 14), Color.Black));
			Assert.True(Ui.Has(b, new Rectangle(20, 4, 30, 14), Color.Black));
		}

		[Fact]
		public void RefusesSeparatorAndOutOfRangeIndex()
		{
			Form form;
			ComboBox combo = Colours(out form);
			combo.SelectedIndex = 1;

			// Index 2 is the separator, so the selection clears to -1 instead of staying on Green;
			// index 4 is one past Blue and clears it too, emptying Text.
			combo.SelectedIndex = 2;
			Assert.Equal(-1, combo.SelectedIndex);
			combo.SelectedIndex = 1;
			combo.SelectedIndex = 4;
			Assert.Equal(-1, combo.SelectedIndex);
			Assert.Equal(string.Empty, combo.Text);
		}

		[Fact]
		public void UpAndDownKeysSkipSeparator()
		{
			Form form;
			ComboBox combo = Colours(out form);
			combo.SelectedIndex = 1;

			// Down from Green jumps over the separator to Blue, and Up comes back.
			Ui.Send(combo, Ui.WM_KEYDOWN, (int)Keys.Down);
			Assert.Equal(3, combo.SelectedIndex);
			Ui.Send(combo, Ui.WM_KEYDOWN, (int)Keys.Up);
			Assert.Equal(1, combo.SelectedIndex);
		}

		[Fact]
		public void KeysCoverPlacedItemsAndRepeatedTextAndSeparators()
		{
			ComboBox combo = new ComboBox { Bounds = new Rectangle(10, 10, 150, 22) };
			Ui.Show(combo);
			// Placed in the list as the designer does, not through AddItem.
			combo.Items.Add(new ImageComboItem { Item = "Red", Key = "r" });
			combo.AddItem("Blue");
			combo.AddItem("Blue");
			combo.AddSeparator(Color.Gray);
			combo.AddSeparator(Color.Gray);

			// Duplicates and separators all count: one placed item, two Blue and two separators
			// make 5.
			Assert.Equal(5, combo.ItemCount);
			combo.SelectItem("r");
			Assert.Equal(0, combo.SelectedIndex);
			// A repeated key finds the item added last.
			Assert.Equal(2, combo.FindItem("Blue"));
		}

		[Fact]
		public void DeleteItemAndClearDropKeysAndSelection()
		{
			Form form;
			ComboBox combo = Colours(out form);
			combo.SelectedIndex = 3;

			// Deleting Red moves Blue from 3 to 2, drops key "r" and clears the selection that
			// pointed at Blue.
			combo.DeleteItem(0);
			Assert.Equal(3, combo.ItemCount);
			Assert.Equal(-1, combo.SelectedIndex);
			Assert.Equal(-1, combo.FindItem("r"));
			Assert.Equal(2, combo.FindItem("Blue"));

			combo.SelectedIndex = 2;
			combo.Clear();
			Assert.Equal(0, combo.ItemCount);
			Assert.Equal(-1, combo.SelectedIndex);
			combo.AddItem("Blue");
			Assert.Equal(0, combo.FindItem("Blue"));
		}

		[Fact]
		public void DropDownOpensUnderComboAndClickSelects()
		{
			Form form;
			ComboBox combo = Colours(out form);

			Ui.Send(combo, Ui.WM_LBUTTONDOWN, 1, 50, 10);
			DropDownContainer dropDown = DropDown(form);
			Assert.True(combo.DroppedDown);
			Assert.True(dropDown.Visible);
			Point under = combo.PointToScreen(new Point(2, combo.Height - 1));
			Assert.Equal(under, dropDown.Location);
			Assert.True(dropDown.Width >= combo.Width - 4);
			// With the ItemHeight of 18 that ImageList sets, four rows and 3 more pixels give a
			// height of 75.
			Assert.Equal(dropDown.Control.ItemHeight * 4 + 3, dropDown.Height);

			ImageList list = dropDown.Control;
			Ui.Click(list, 20, list.GetItemRectangle(3).Top + 5);
			Assert.Equal("Blue", combo.Text);
			Assert.False(combo.DroppedDown);
			Assert.False(dropDown.Visible);
		}

		[Fact]
		public void SeparatorClickKeepsSelectionAndFormClickDeactivationLeaveOrMoveClose()
		{
			Form form;
			ComboBox combo = Colours(out form);
			combo.SelectedIndex = 1;

			combo.DroppedDown = true;
			ImageList list = DropDown(form).Control;
			// A click on the separator row leaves both selections on Green and the list open.
			Ui.Click(list, 20, list.GetItemRectangle(2).Top + 5);
			Assert.Equal(1, combo.SelectedIndex);
			Assert.Equal(1, list.SelectedIndex);
			Assert.True(combo.DroppedDown);

			// Each of these closes an open list: a right press on the form, the form going
			// inactive, the combo's Leave, and moving the form.
			Ui.Send(form, WM_RBUTTONDOWN, 2, 250, 150);
			Assert.False(combo.DroppedDown);

			combo.DroppedDown = true;
			Ui.Send(form, WM_ACTIVATE, 0);
			Assert.False(combo.DroppedDown);

			combo.DroppedDown = true;
			Ui.Raise(combo, "OnLeave", EventArgs.Empty);
			Assert.False(combo.DroppedDown);

			combo.DroppedDown = true;
			form.Location = new Point(40, 40);
			Application.DoEvents();
			Assert.False(combo.DroppedDown);
		}

		[Fact]
		public void ErrorShowsIconAndStyleUntilSelectionOrClick()
		{
			Form form;
			ComboBox combo = Colours(out form);
			combo.StyleError.BorderColor = Color.Red;
			// The point lies 11 right and 13 down inside the 16-pixel icon: with a 150 by 22 combo
			// the icon starts at 128, 3, so the red pixel is at 139, 16.
			Point icon = new Point(combo.Width - 2 - 20 + 11, (combo.Height - 16) / 2 + 13);

			combo.SetError("Pick one");
			Ui.AssertColor(Color.Red, Ui.Paint(combo), icon.X, icon.Y);
			// Selecting an item, a click on the combo, or ClearError each removes the error.
			combo.SelectedIndex = 1;
			Assert.False(Ui.Near(Color.Red, Ui.Paint(combo).GetPixel(icon.X, icon.Y)));

			combo.SetError("Pick one");
			Ui.Click(combo, 50, 10);
			Assert.False(Ui.Near(Color.Red, Ui.Paint(combo).GetPixel(icon.X, icon.Y)));

			combo.SetError("Pick one");
			combo.ClearError();
			Assert.False(Ui.Near(Color.Red, Ui.Paint(combo).GetPixel(icon.X, icon.Y)));
		}

		[Fact]
		public void StyleFollowsState()
		{
			Form form;
			ComboBox combo = Colours(out form);
			combo.StyleError.BackColor = Color.Pink;
			combo.StyleFocused.BackColor = Color.Yellow;
			combo.StyleDisabled.BackColor = Color.Gray;

			// Each assertion checks the style that wins: focus over error, and disabled over both.
			Ui.AssertColor(Color.White, Ui.Paint(combo), 20, 11);
			combo.SetError("Pick one");
			Ui.AssertColor(Color.Pink, Ui.Paint(combo), 20, 11);
			combo.Focus();
			Ui.AssertColor(Color.Yellow, Ui.Paint(combo), 20, 11);
			combo.Enabled = false;
			Ui.AssertColor(Color.Gray, Ui.Paint(combo), 20, 11);
		}
	}
}
