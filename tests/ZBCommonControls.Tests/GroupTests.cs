/*
 * Paints Group controls on a shown form and samples pixels to check the header, icon, text,
 * border, body gradient, background texture and disabled colours, and where the header strip lies
 * for each HeaderPosition. Other tests check that FocusedElement reaches through a nested group to
 * the focused box, that Dispose takes down children and removes the group from its form, and that
 * Corners edited on one group do not reach another.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZBCommonControls.Tests
{
	public class GroupTests
	{
		/// <summary>
		/// The default header colour; Near allows 16 per channel, so gradient shading around it
		/// still matches.
		/// </summary>
		static readonly Color Header = Color.FromArgb(157, 183, 209);

		[Fact]
		public void PaintsHeaderTextIconBodyAndDisabledStyle()
		{
			Bitmap icon = Ui.Filled(Color.Red, 8);
			Group group = new Group { Bounds = new Rectangle(0, 0, 200, 100), Text = "Details", Icon = icon };
			Ui.Show(group);

			Bitmap b = Ui.Paint(group);
			// In a 200x100 group, (150,8) is in the header strip past the text, (11,8) falls
			// inside the 8-pixel icon, and text is searched just right of the icon.
			Ui.AssertColor(Header, b, 150, 8);
			Ui.AssertColor(Color.Red, b, 11, 8);
			Assert.True(Ui.Has(b, new Rectangle(17, 2, 50, 13), group.StyleNormal.TextColor));
			Ui.AssertColor(group.StyleNormal.BorderColor, b, 100, 17);
			// The body colour differs at y 30 and y 85, so the body fill is a vertical gradient.
			Ui.AssertColor(Color.FromArgb(216, 228, 242), b, 100, 30);
			Ui.AssertColor(Color.FromArgb(186, 205, 230), b, 100, 85);
			// The texture replaces the body fill; it is cleared again so the disabled checks below
			// sample the gradient.
			group.BackgroundTexture = icon;
			Ui.AssertColor(Color.Red, Ui.Paint(group), 100, 85);
			group.BackgroundTexture = null;

			group.Enabled = false;
			b = Ui.Paint(group);
			Ui.AssertColor(Color.Silver, b, 150, 8);
			Ui.AssertColor(Color.WhiteSmoke, b, 100, 30);
		}

		[Theory]
		[InlineData(Enums.HeaderPosition.Top, 100, 8)]
		[InlineData(Enums.HeaderPosition.Bottom, 100, 92)]
		[InlineData(Enums.HeaderPosition.Left, 8, 50)]
		[InlineData(Enums.HeaderPosition.Right, 192, 50)]
		public void HeaderLiesOnItsSide(Enums.HeaderPosition position, int x, int y)
		{
			Group group = new Group { Bounds = new Rectangle(0, 0, 200, 100), HeaderPosition = position };
			Ui.Show(group);

			Bitmap b = Ui.Paint(group);
			Ui.AssertColor(Header, b, x, y);
			// The group's centre, (100,50), is outside the header strip for every position tried.
			Assert.False(Ui.Near(Header, b.GetPixel(100, 50)));
		}

		[Fact]
		public void NoneDrawsNoHeader()
		{
			Group group = new Group { Bounds = new Rectangle(0, 0, 200, 100), HeaderPosition = Enums.HeaderPosition.None };
			Ui.Show(group);

			// Without a header, the point that lies in the strip for Top shows the body's top
			// colour.
			Ui.AssertColor(Color.FromArgb(216, 228, 242), Ui.Paint(group), 100, 8);
		}

		[Fact]
		public void FocusedElementLooksIntoNestedGroup()
		{
			TextBox box = new TextBox();
			Group inner = new Group { Bounds = new Rectangle(0, 20, 150, 60) };
			inner.Controls.Add(box);
			Group outer = new Group { Bounds = new Rectangle(0, 0, 200, 100) };
			outer.Controls.Add(inner);
			Ui.Show(outer);

			box.Focus();
			// The outer group's ActiveControl stops at the inner group, while FocusedElement goes
			// down to the focused text box.
			Assert.Same(inner, outer.ActiveControl);
			Assert.Same(box, outer.FocusedElement);
		}

		[Fact]
		public void DisposeDisposesChildrenAndGroup()
		{
			TextBox box = new TextBox();
			Group group = new Group();
			group.Controls.Add(box);
			Form form = Ui.Show(group);

			group.Dispose();
			Assert.True(box.IsDisposed);
			Assert.True(group.IsDisposed);
			Assert.DoesNotContain(group, form.Controls.Cast<Control>());
		}

		[Fact]
		public void CornersEditedOnOneGroupStayThere()
		{
			Group edited = new Group();
			edited.Corners.TopLeft = 9;

			// A fresh group still has TopLeft 3, so the default Corners is not one shared
			// instance.
			Assert.Equal(3, new Group().Corners.TopLeft);
		}
	}
}
