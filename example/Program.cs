/*
 * Builds a form holding one CrazyTrackbarControl with range -20 to 50 and value 10, writes the
 * value to the console on each barValChanged, and runs the form's message loop on an STA thread.
 */
using System;
using System.Windows.Forms;
using CrazyTrackbar;

namespace Example
{
	/// <summary>
	/// A form with one CrazyTrackbarControl that prints each barValChanged.
	/// </summary>
	public static class Program
	{
		[STAThread]
		public static void Main()
		{
			Form form = new Form();
			form.Text = "CrazyTrackbar";
			CrazyTrackbarControl trackbar = new CrazyTrackbarControl();
			trackbar.LabelText = "Volume";
			trackbar.MinVal = -20;
			trackbar.MaxVal = 50;
			trackbar.Value = 10;
			trackbar.barValChanged += delegate { Console.WriteLine("barValChanged " + trackbar.Value); };
			form.Controls.Add(trackbar);
			Application.Run(form);
		}
	}
}
