/*
 * Builds one window that shows each control: a toolbar with two buttons, a group holding an
 * integer-only text box and a combo box, and a progress bar under the group, then runs the message
 * loop on that form until it closes. The combo gets an item with a key and a red image, a plain
 * item, a gray separator and one more plain item, and starts on its first item.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZBCommonControls;

namespace Demo
{
	/// <summary>
	/// Puts each control of ZBCommonControls on one form.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Form form = new Form();
			form.Text = "ZBCommonControls";
			form.ClientSize = new Size(320, 240);

			Toolbar toolbar = new Toolbar();
			toolbar.Height = 30;
			// Button, like ComboBox and ProgressBar below, is named in full because
			// System.Windows.Forms also has types with those names.
			toolbar.Controls.Add(new ZBCommonControls.Button { Text = "Open", Bounds = new Rectangle(4, 2, 60, 26) });
			toolbar.Controls.Add(new ZBCommonControls.Button { Text = "Save", Bounds = new Rectangle(68, 2, 60, 26) });

			Group group = new Group();
			group.Text = "Details";
			group.Bounds = new Rectangle(10, 40, 300, 120);

			ZBTextBox number = new ZBTextBox();
			number.DataType = TypeAllowed.IntegerOnly;
			number.Bounds = new Rectangle(10, 30, 280, 24);
			group.Controls.Add(number);

			// A small red square for the item with an image.
			Bitmap image = new Bitmap(12, 12);
			using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image))
			{
				g.Clear(Color.Red);
			}

			ZBCommonControls.ComboBox colours = new ZBCommonControls.ComboBox();
			colours.Bounds = new Rectangle(10, 70, 280, 22);
			group.Controls.Add(colours);
			colours.AddItem("Red", "red", image);
			colours.AddItem("Green");
			colours.AddSeparator(Color.LightGray, "More");
			colours.AddItem("Blue");
			colours.SelectedIndex = 0;

			ZBCommonControls.ProgressBar progress = new ZBCommonControls.ProgressBar();
			progress.Bounds = new Rectangle(10, 180, 300, 24);
			progress.Percentage = 60;
			progress.Interval = 50;

			form.Controls.Add(group);
			form.Controls.Add(progress);
			form.Controls.Add(toolbar);

			Application.Run(form);
		}
	}
}
