/*
 * Checks, through TypeDescriptor, how the designer sees Corners, GradientInfo and the style
 * property classes: the string each converter shows, which sub-properties it lists and in what
 * order, and an InstanceDescriptor that rebuilds an equal value. It also checks that the style
 * group copy constructor gives the copy its own gradients, and that the toolbar style's
 * BorderWidth is serialized only after it changes from its starting value.
 */
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Linq;
using Xunit;

namespace ZBCommonControls.Tests
{
	public class ConverterTests
	{
		/// <summary>
		/// The names come back in the order the converter gives them, so asserting on the array
		/// also pins that order.
		/// </summary>
		static string[] Names(object value)
		{
			return TypeDescriptor.GetConverter(value).GetProperties(value).Cast<PropertyDescriptor>().Select(p => p.Name).ToArray();
		}

		/// <summary>
		/// Converts the value to an InstanceDescriptor, as designer code generation does, then
		/// invokes it to build a new object from the constructor and arguments the converter chose.
		/// </summary>
		static object Rebuild(object value)
		{
			return ((InstanceDescriptor)TypeDescriptor.GetConverter(value).ConvertTo(value, typeof(InstanceDescriptor))).Invoke();
		}

		[Fact]
		public void CornersShowsListsAndRebuildsInConstructorOrder()
		{
			Corners corners = new Corners(1, 2, 3, 4);

			Assert.Equal("1,2,3,4", TypeDescriptor.GetConverter(corners).ConvertToString(corners));
			Assert.Equal(new[] { "TopLeft", "TopRight", "BottomLeft", "BottomRight" }, Names(corners));
			// The rebuilt value's ToString matching "1,2,3,4" shows the constructor got its
			// arguments in TopLeft, TopRight, BottomLeft, BottomRight order.
			Assert.Equal("1,2,3,4", Rebuild(corners).ToString());
		}

		[Fact]
		public void GradientInfoShowsListsRebuildsAndCopies()
		{
			GradientInfo gradient = new GradientInfo(45, Color.Red, Color.Blue, GradientStyle.Glass);
			// Colours appear through Color.ToString, so the expected text is built from them
			// instead of written out.
			string shown = "45," + Color.Red + "," + Color.Blue + ",Glass";

			Assert.Equal(shown, TypeDescriptor.GetConverter(gradient).ConvertToString(gradient));
			Assert.Equal(new[] { "Angle", "Color1", "Color2", "Style" }, Names(gradient));
			Assert.Equal(shown, Rebuild(gradient).ToString());
			Assert.Equal(shown, new GradientInfo(gradient).ToString());
		}

		[Fact]
		public void StyleGroupCopyOwnsGradientsAndStylesShowNoSummary()
		{
			StyleGroupProperty style = new StyleGroupProperty { BorderWidth = 3, TextColor = Color.Red };
			style.Body.Color1 = Color.Blue;

			StyleGroupProperty copy = new StyleGroupProperty(style);
			copy.Body.Color1 = Color.Green;
			copy.Header.Color1 = Color.Green;
			// The copy's Body edit leaves the original Blue, and its Header edit leaves the
			// original White, so neither gradient is shared.
			Assert.Equal(Color.Blue, style.Body.Color1);
			Assert.Equal(Color.White, style.Header.Color1);
			Assert.Equal(3, copy.BorderWidth);
			Assert.Equal(Color.Red, copy.TextColor);

			// Each style group converts to an empty string, so no summary text appears beside it.
			foreach (object value in new object[] { style, new StyleDropDownProperty(), new StyleTextBoxProperty(), new StyleProgressProperty(), new StyleButtonProperty(), new StyleToolBarProperty() })
				Assert.Equal(string.Empty, TypeDescriptor.GetConverter(value).ConvertToString(value));
		}

		[Fact]
		public void ToolbarBorderWidthOtherThanItsStartIsSaved()
		{
			StyleToolBarProperty style = new Toolbar().StyleToolBar;
			PropertyDescriptor borderWidth = TypeDescriptor.GetProperties(style)["BorderWidth"];

			// At the toolbar's starting BorderWidth nothing is saved; setting it to 1 makes it
			// saved, so that start is not 1.
			Assert.False(borderWidth.ShouldSerializeValue(style));
			style.BorderWidth = 1;
			Assert.True(borderWidth.ShouldSerializeValue(style));
		}
	}
}
