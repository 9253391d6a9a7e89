using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ZBCommonControls.Tests
{
	public class ProgressBarTests
	{
		/// <summary>
		/// Whether the filled part of the bar's middle row shows the moving block's lighter colour.
		/// </summary>
		static bool ShowsBlock(ProgressBar bar, int filled)
		{
			Bitmap b = Ui.Paint(bar);
			for (int x = 1; x < filled; x++)
				if (Ui.Near(bar.StyleNormal.Bar.Color2, b.GetPixel(x, 15), 30))
					return true;
			return false;
		}

		static void WaitForBlock(ProgressBar bar)
		{
			for (int i = 0; i < 40 && !ShowsBlock(bar, 200); i++)
			{
				Thread.Sleep(20);
				Application.DoEvents();
			}
			Assert.True(ShowsBlock(bar, 200));
		}

		[Fact]
		public void FillsPercentageOfWidthAndDrawsText()
		{
			ProgressBar bar = new ProgressBar { Bounds = new Rectangle(0, 0, 200, 30), Percentage = 50, Text = "50%", TextAlign = ContentAlignment.MiddleRight };
			Ui.Show(bar);

			// The face starts one pixel in, so the fill ends at 1 + 200 x 50 / 100.
			Bitmap b = Ui.Paint(bar);
			Ui.AssertColor(bar.StyleNormal.Bar.Color1, b, 97, 15);
			Ui.AssertColor(Color.White, b, 105, 15);
			Assert.True(Ui.Has(b, new Rectangle(170, 12, 25, 6), Color.Black));
			Assert.False(Ui.Has(b, new Rectangle(105, 12, 60, 6), Color.Black));
		}

		[Fact]
		public void TimerMovesBlockWhileEnabledAndDisabledPaintsNoBar()
		{
			ProgressBar bar = new ProgressBar { Bounds = new Rectangle(0, 0, 200, 30), Percentage = 100, Interval = 5 };
			Ui.Show(bar);
			Assert.False(ShowsBlock(bar, 200));

			WaitForBlock(bar);

			bar.Enabled = false;
			Ui.AssertColor(Color.White, Ui.Paint(bar), 50, 15);
		}

		[Fact]
		public void MovingBlockStaysInsideFace()
		{
			ProgressBar bar = new ProgressBar { Bounds = new Rectangle(0, 0, 200, 30), Percentage = 100, Interval = 5 };
			Ui.Show(bar);
			WaitForBlock(bar);

			// The face is 14 high in the middle of 30, its bottom border on row 21.
			Bitmap b = Ui.Paint(bar);
			for (int x = 0; x < 200; x++)
				Ui.AssertColor(bar.Parent.BackColor, b, x, 22);
		}

		/// <summary>
		/// Shows a running bar, closes its form and hands back only a weak reference to it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static WeakReference ShowAndClose()
		{
			ProgressBar bar = new ProgressBar { Bounds = new Rectangle(0, 0, 200, 30), Interval = 5 };
			Ui.Show(bar).Close();
			return new WeakReference(bar);
		}

		[Fact]
		public void ClosedFormLetsRunningBarGo()
		{
			WeakReference bar = ShowAndClose();
			for (int i = 0; i < 5; i++)
			{
				GC.Collect();
				GC.WaitForPendingFinalizers();
				Application.DoEvents();
			}
			Assert.False(bar.IsAlive);
		}
	}
}
