using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZBCommonControls.Tests
{
	/// <summary>
	/// Puts controls on a shown form and gives them a user's input as window messages, sent
	/// through Mono's message dispatch; reads what they paint from DrawToBitmap.
	/// </summary>
	static class Ui
	{
		public const int WM_KEYDOWN = 0x0100, WM_CHAR = 0x0102, WM_LBUTTONDOWN = 0x0201, WM_LBUTTONUP = 0x0202;

		static readonly MethodInfo send = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI")
			.GetMethod("SendMessage", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { typeof(Message).MakeByRefType() }, null);

		public static Form Show(params Control[] controls)
		{
			Form form = new Form { ClientSize = new Size(300, 200), StartPosition = FormStartPosition.Manual, Location = new Point(10, 10) };
			form.Controls.AddRange(controls);
			form.Show();
			Application.DoEvents();
			return form;
		}

		public static void Send(Control c, int msg, int wParam = 0, int x = 0, int y = 0)
		{
			send.Invoke(null, new object[] { Message.Create(c.Handle, msg, (IntPtr)wParam, (IntPtr)((y << 16) | x)) });
			Application.DoEvents();
		}

		public static void Click(Control c, int x, int y)
		{
			Send(c, WM_LBUTTONDOWN, 1, x, y);
			Send(c, WM_LBUTTONUP, 0, x, y);
		}

		public static void Type(Control c, string text)
		{
			foreach (char ch in text)
				Send(c, WM_CHAR, ch);
		}

		/// <summary>
		/// Calls a protected On... method, for the events that Mono raises from its own messages.
		/// </summary>
		public static void Raise(Control c, string method, EventArgs e)
		{
			c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { e });
		}

		/// <summary>
		/// Rests the pointer on the control: MouseEnter, then messages pumped for the time given.
		/// </summary>
		public static void Rest(Control c, int milliseconds)
		{
			Raise(c, "OnMouseEnter", EventArgs.Empty);
			for (int waited = 0; waited < milliseconds; waited += 20)
			{
				Thread.Sleep(20);
				Application.DoEvents();
			}
		}

		public static Bitmap Filled(Color color, int size)
		{
			Bitmap bitmap = new Bitmap(size, size);
			using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
				g.Clear(color);
			return bitmap;
		}

		public static Bitmap Paint(Control c)
		{
			Bitmap bitmap = new Bitmap(c.Width, c.Height);
			c.DrawToBitmap(bitmap, new Rectangle(0, 0, c.Width, c.Height));
			return bitmap;
		}

		public static bool Near(Color expected, Color actual, int tolerance = 16)
		{
			return Math.Abs(expected.R - actual.R) <= tolerance && Math.Abs(expected.G - actual.G) <= tolerance && Math.Abs(expected.B - actual.B) <= tolerance;
		}

		public static void AssertColor(Color expected, Bitmap bitmap, int x, int y)
		{
			Color actual = bitmap.GetPixel(x, y);
			Assert.True(Near(expected, actual), $"({x},{y}): expected {expected}, was {actual}");
		}

		/// <summary>
		/// Whether any pixel of the area is near the colour, as text of that colour gives.
		/// </summary>
		public static bool Has(Bitmap bitmap, Rectangle area, Color color)
		{
			for (int x = area.Left; x < area.Right; x++)
				for (int y = area.Top; y < area.Bottom; y++)
					if (Near(color, bitmap.GetPixel(x, y), 40))
						return true;
			return false;
		}
	}
}
