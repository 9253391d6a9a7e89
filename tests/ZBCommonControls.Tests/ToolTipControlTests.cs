using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ZBCommonControls.Tests
{
	/// <summary>
	/// What ComboBox and ZBTextBox share through ToolTipControl: the error tooltip and the Corners.
	/// </summary>
	public class ToolTipControlTests
	{
		static ToolTip Tip(Control control)
		{
			return (ToolTip)control.GetType().GetField("error", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);
		}

		[Fact]
		public void ErrorTipShowsWhilePointerRestsAndANewErrorReplacesIt()
		{
			ComboBox combo = new ComboBox { Bounds = new Rectangle(10, 10, 150, 22) };
			ZBTextBox box = new ZBTextBox { Bounds = new Rectangle(10, 60, 150, 24) };
			Ui.Show(combo, box);
			combo.SetError("Pick a colour");
			box.SetError("Wrong");

			// Past InitialDelay the tip shows and its timer takes AutoPopDelay.
			Ui.Rest(combo, 600);
			Ui.Rest(box, 600);

			// A new error disposes the earlier tip, which then leaves the control.
			ToolTip comboTip = Tip(combo), boxTip = Tip(box);
			combo.SetError("Pick another");
			box.SetError("Still wrong");
			Assert.Equal(string.Empty, comboTip.GetToolTip(combo));
			Assert.Equal(string.Empty, boxTip.GetToolTip(box));
		}

		[Fact]
		public void CornersRoundThePaintedFace()
		{
			ComboBox combo = new ComboBox { Bounds = new Rectangle(10, 10, 150, 22) };
			ZBTextBox box = new ZBTextBox { Bounds = new Rectangle(10, 60, 150, 24) };
			Form form = Ui.Show(combo, box);

			// The default corners of 3 leave the border at (2,2); corners of 8 leave it outside the face.
			foreach (ToolTipControl control in new ToolTipControl[] { combo, box })
			{
				control.Corners = new Corners(8, 8, 8, 8);
				Ui.AssertColor(form.BackColor, Ui.Paint(control), 2, 2);
			}
		}
	}
}
