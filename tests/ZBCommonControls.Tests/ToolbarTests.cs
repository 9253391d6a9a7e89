/*
 * Shows a Toolbar or Button on a form and checks that the toolbar fills the top of the client area
 * at its own height with padding 4,2,4,2, paints its gradient or texture, hands its button styles
 * to child buttons by reference and keeps TabStop false. For a Button it checks that each state,
 * normal, hovered, pressed, focused and disabled, paints its own style and that one press and
 * release raises Click once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace ZBCommonControls.Tests
{
	public class ToolbarTests
	{
		/// <summary>
		/// Both gradient colours are equal and GradientStyle is None, so any sampled pixel of the
		/// face should be that one colour.
		/// </summary>
		static StyleButtonProperty Style(Color color)
		{
			StyleButtonProperty style = new StyleButtonProperty();
			style.GradientInfo = new GradientInfo(90, color, color, GradientStyle.None);
			return style;
		}

		[Fact]
		public void DocksPaintsAndHandsStylesToButtons()
		{
			Toolbar toolbar = new Toolbar { Height = 30 };
			toolbar.StyleToolBar.GradientInfo = new GradientInfo(90, Color.Green, Color.Green, GradientStyle.None);
			Button open = new Button { Text = "Open", Bounds = new Rectangle(4, 2, 60, 26) };
			toolbar.Controls.Add(open);
			Form form = Ui.Show(toolbar);

			// Full client width at y 0 with the requested 30 height.
			Assert.Equal(new Rectangle(0, 0, form.ClientSize.Width, 30), toolbar.Bounds);
			Assert.Equal(new Padding(4, 2, 4, 2), toolbar.Padding);
			Ui.AssertColor(Color.Green, Ui.Paint(toolbar), 200, 15);
			toolbar.BackgroundTexture = Ui.Filled(Color.Blue, 4);
			Ui.AssertColor(Color.Blue, Ui.Paint(toolbar), 200, 15);

			// A button added to the toolbar holds the toolbar's style objects themselves, and
			// setting StyleButtonNormal later still reaches it.
			Assert.Same(toolbar.StyleButtonOver, open.StyleOver);
			Assert.False(open.CanSelect);
			StyleButtonProperty normal = Style(Color.Red);
			toolbar.StyleButtonNormal = normal;
			Assert.Same(normal, open.StyleNormal);

			toolbar.TabStop = true;
			// Setting TabStop true reads back false.
			Assert.False(toolbar.TabStop);
		}

		[Fact]
		public void ButtonPaintsStyleOfStateAndRaisesClick()
		{
			Button button = new Button { Text = "Save", Bounds = new Rectangle(10, 10, 80, 26), ForeColor = Color.Black,
				StyleNormal = Style(Color.Red), StyleOver = Style(Color.Blue), StyleClick = Style(Color.Green),
				StyleFocus = Style(Color.Yellow), StyleDisabled = Style(Color.Gray) };
			int clicks = 0;
			button.Click += delegate { clicks++; };
			Ui.Show(new TextBox { Top = 100 }, button);

			Bitmap b = Ui.Paint(button);
			Ui.AssertColor(Color.Red, b, 6, 13);
			Assert.True(Ui.Has(b, new Rectangle(25, 6, 30, 14), Color.Black));
			// Hover comes from calling OnMouseEnter; press and release are sent as messages at
			// (20,10), inside the button.
			Ui.Raise(button, "OnMouseEnter", EventArgs.Empty);
			Ui.AssertColor(Color.Blue, Ui.Paint(button), 6, 13);
			Ui.Send(button, Ui.WM_LBUTTONDOWN, 1, 20, 10);
			Ui.AssertColor(Color.Green, Ui.Paint(button), 6, 13);
			Ui.Send(button, Ui.WM_LBUTTONUP, 0, 20, 10);
			Assert.Equal(1, clicks);
			Ui.Raise(button, "OnMouseLeave", EventArgs.Empty);
			// The pointer leaves before focus is given, so the sample is taken with the button
			// focused but not hovered.
			button.Focus();
			Ui.AssertColor(Color.Yellow, Ui.Paint(button), 6, 13);
			button.Enabled = false;
			Ui.AssertColor(Color.Gray, Ui.Paint(button), 6, 13);
		}
	}
}
