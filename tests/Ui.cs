using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Shows controls on a form and talks to them with the window messages that a user's input
	/// would bring.
	/// </summary>
	static class Ui
	{
		public static Form Show(Control control)
		{
			Form form = new Form();
			form.Controls.Add(control);
			form.Show();
			Pump(300);
			return form;
		}

		public static void Pump(int milliseconds)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (watch.ElapsedMilliseconds < milliseconds)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		public static void Send(Control control, int msg, int wParam, int x = 0, int y = 0)
		{
			Message m = Message.Create(control.Handle, msg, (IntPtr)wParam, (IntPtr)((y << 16) | x));
			typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { m });
		}

		// What the screen shows of the control after it has painted.
		public static Bitmap Draw(Control control)
		{
			Pump(200);
			Bitmap bmp = new Bitmap(control.Width, control.Height);
			using (Graphics graph = Graphics.FromImage(bmp))
			{
				graph.CopyFromScreen(control.PointToScreen(Point.Empty), Point.Empty, control.Size);
			}
			return bmp;
		}
	}
}
