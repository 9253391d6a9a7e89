/*
 * Drives ZBTextBox by sending typed characters to its inner MyTextBox, checking the key filter and
 * whole-text IsValid for each DataType and Separator, the escape character, and SetSelection. It
 * also checks that an error colours the box until the next edit or ClearError, that
 * HideWhenDisabled hides the inner box, and that the style of each state sets the inner box's
 * colour, font, left edge and width, traced in pixels.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace ZBCommonControls.Tests
{
	public class ZBTextBoxTests
	{
		/// <summary>
		/// A plain TextBox is shown alongside, so the box is not the form's only control; the inner
		/// MyTextBox is the box's first child, and typed characters go to it.
		/// </summary>
		static ZBTextBox Shown(out MyTextBox inner)
		{
			ZBTextBox box = new ZBTextBox { Bounds = new Rectangle(10, 10, 150, 24) };
			Ui.Show(new TextBox { Top = 100 }, box);
			inner = (MyTextBox)box.Controls[0];
			return box;
		}

		[Fact]
		public void FiltersTypedKeysAndChecksWholeText()
		{
			MyTextBox inner;
			ZBTextBox box = Shown(out inner);
			box.DataType = TypeAllowed.IntegerOnly;

			// Under IntegerOnly the letters are dropped as typed, so "a1b2" leaves "12"; the
			// backspace character passes the filter and deletes the 2.
			Ui.Type(inner, "a1b2");
			Assert.Equal("12", box.Text);
			Ui.Type(inner, "\b");
			Assert.Equal("1", box.Text);
			Assert.True(box.IsValid("12"));
			Assert.False(box.IsValid("1a"));

			// With ScapeChar set to '`', the apostrophe in assigned text is stored as that
			// character, so "it's" reads back "it`s".
			box.ScapeChar = '`';
			box.Text = "it's";
			Assert.Equal("it`s", box.Text);
			// SetSelection selects the whole text, here 4 characters.
			box.SetSelection();
			Assert.Equal(4, inner.SelectionLength);
		}

		/// <summary>
		/// Worked case: Decimal with Comma on "1", typing ".5.," drops both points, which are not
		/// the chosen separator, and keeps 5 and the comma, giving "1,5". FileName drops each of
		/// the nine characters \ / : * ? " &lt; &gt; |.
		/// </summary>
		[Theory]
		[InlineData(TypeAllowed.IntegerOnly, DecimalCharacter.Comma, "1", "x5", "15")]
		[InlineData(TypeAllowed.Decimal, DecimalCharacter.Comma, "1", ".5.,", "1,5")]
		[InlineData(TypeAllowed.Decimal, DecimalCharacter.Point, "1", ",5a", "1.5")]
		[InlineData(TypeAllowed.FileName, DecimalCharacter.Comma, "a", "\\/:*?\"<>|b", "ab")]
		[InlineData(TypeAllowed.Alphanumeric, DecimalCharacter.Comma, "a", "?", "a?")]
		public void KeyFilterFollowsDataTypeAndSeparator(TypeAllowed type, DecimalCharacter separator, string start, string typed, string expected)
		{
			MyTextBox inner;
			ZBTextBox box = Shown(out inner);
			box.DataType = type;
			box.Separator = separator;
			box.Text = start;
			// The caret goes to the end so typed characters follow the start text.
			inner.SelectionStart = start.Length;

			Ui.Type(inner, typed);
			Assert.Equal(expected, box.Text);
		}

		/// <summary>
		/// An empty text fails IntegerOnly; a decimal passes only with the chosen separator;
		/// FileName rejects '|' yet allows '.', which Alphanumeric accepts along with '|'.
		/// </summary>
		[Theory]
		[InlineData(TypeAllowed.IntegerOnly, DecimalCharacter.Comma, "", false)]
		[InlineData(TypeAllowed.Decimal, DecimalCharacter.Comma, "12,5", true)]
		[InlineData(TypeAllowed.Decimal, DecimalCharacter.Comma, "12.5", false)]
		[InlineData(TypeAllowed.Decimal, DecimalCharacter.Point, "12.5", true)]
		[InlineData(TypeAllowed.FileName, DecimalCharacter.Comma, "a|b", false)]
		[InlineData(TypeAllowed.FileName, DecimalCharacter.Comma, "a.b", true)]
		[InlineData(TypeAllowed.Alphanumeric, DecimalCharacter.Comma, "a|b", true)]
		public void IsValidFollowsDataTypeAndSeparator(TypeAllowed type, DecimalCharacter separator, string value, bool valid)
		{
			ZBTextBox box = new ZBTextBox { DataType = type, Separator = separator };

			Assert.Equal(valid, box.IsValid(value));
		}

		[Fact]
		public void ErrorEndsOnEditAndDisabledBoxHides()
		{
			MyTextBox inner;
			ZBTextBox box = Shown(out inner);
			box.StyleError.BackColor = Color.Pink;

			box.SetError("Wrong");
			Assert.True(box.HasError);
			Bitmap b = Ui.Paint(box);
			// Compared by ToArgb, since a named Color does not Equal an unnamed one of the same
			// value.
			Assert.Equal(Color.Pink.ToArgb(), inner.BackColor.ToArgb());
			Ui.AssertColor(Color.Pink, b, 4, 12);
			// Typing a single character ends the error.
			Ui.Type(inner, "x");
			Assert.False(box.HasError);

			box.SetError("Wrong");
			box.ClearError();
			Assert.False(box.HasError);

			// With HideWhenDisabled, disabling hides the inner box and enabling shows it again.
			box.HideWhenDisabled = true;
			box.Enabled = false;
			Assert.False(inner.Visible);
			box.Enabled = true;
			Assert.True(inner.Visible);
		}

		[Fact]
		public void StyleOfStateSetsInnerBoxAndFrame()
		{
			MyTextBox inner;
			ZBTextBox box = Shown(out inner);
			box.StyleError.BackColor = Color.Pink;
			box.StyleFocused.BackColor = Color.Yellow;
			box.StyleDisabled.BackColor = Color.Gray;
			box.StyleNormal.Font = new Font(FontFamily.GenericSansSerif, 14f);

			Ui.Paint(box);
			Assert.Equal(Color.White.ToArgb(), inner.BackColor.ToArgb());
			Assert.Equal(box.StyleNormal.Font, inner.Font);
			Assert.Equal(8, inner.Left);
			// Worked: 150 wide, less 2 on each side and 6 more on each side, gives 134; the left
			// edge 8 is likewise 2 plus 6.
			Assert.Equal(150 - 2 * 2 - 2 * 6, inner.Width);

			box.SetError("Wrong");
			Ui.Paint(box);
			Assert.Equal(Color.Pink.ToArgb(), inner.BackColor.ToArgb());
			// An error takes 16 more pixels off the width, 134 to 118.
			Assert.Equal(150 - 2 * 2 - 2 * 6 - 16, inner.Width);

			inner.Focus();
			Ui.Paint(box);
			Assert.Equal(Color.Yellow.ToArgb(), inner.BackColor.ToArgb());

			box.StyleDisabled.GradientStyle = GradientStyle.Flat;
			box.Enabled = false;
			Bitmap b = Ui.Paint(box);
			Assert.Equal(Color.Gray.ToArgb(), inner.BackColor.ToArgb());
			// With the disabled style's Flat gradient, the inner box starts at 7, one pixel left
			// of its usual 8.
			Assert.Equal(7, inner.Left);
			Ui.AssertColor(Color.Gray, b, 4, 12);
		}
	}
}
