/*
 * Checks CrazyInputBox and ShadowLabel on shown forms, reading results from their properties and
 * from the pixels that Ink counts on screen. Key and character input goes through Ui.Send straight
 * into the control's WndProc, so the tests focus the control and pump messages first. The pixel
 * checks compare counts between two drawings rather than exact images.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Crazy;
using CrazyLabel;
using CrazyTrackbar;
using Xunit;

namespace Tests
{
	public class PartTests
	{
		/// <summary>
		/// Standard Win32 message and virtual-key codes; VK_DOWN is 0x28 written in decimal.
		/// </summary>
		const int WM_KEYDOWN = 0x100, WM_CHAR = 0x102, VK_UP = 0x26, VK_DOWN = 40;

		// The lowest row that holds a pixel other than the background, such pixels, the dark ones,
		// which black text has, and the leftmost column of those.
		static int[] Ink(Control control)
		{
			Bitmap bmp = Ui.Draw(control);
			// Starts with no ink row (-1), zero counts and the leftmost dark column at the width,
			// so a bitmap with no dark pixel keeps the width there.
			int[] ink = { -1, 0, 0, bmp.Width };
			for (int y = 0; y < bmp.Height; y++)
			{
				for (int x = 0; x < bmp.Width; x++)
				{
					Color pixel = bmp.GetPixel(x, y);
					if (pixel.ToArgb() != control.BackColor.ToArgb())
					{
						// Rows run top to bottom, so after the loops this holds the last row that
						// had ink.
						ink[0] = y;
						ink[1]++;
					}
					// Only the red channel is tested, which on a white background picks out black
					// text.
					if (pixel.R < 64)
					{
						ink[2]++;
						ink[3] = System.Math.Min(ink[3], x);
					}
				}
			}
			return ink;
		}

		[Fact]
		public void InputBoxClampsToMaxLengthAndReadsBadTextAsZero()
		{
			CrazyInputBox box = new CrazyInputBox();
			box.MaxLength = 3;
			// With MaxLength 3 the magnitude is clamped to 99 for both signs: -120 gives "-99" and
			// 120 gives "99".
			box.IntValue = -120;
			Assert.Equal("-99", box.Text);
			box.IntValue = 120;
			Assert.Equal("99", box.Text);
			box.MaxLength = 2;
			box.IntValue = -20;
			Assert.Equal("-9", box.Text);
			box.MaxLength = 1;
			box.IntValue = 12;
			Assert.Equal("9", box.Text);
			// A lone minus sign reads as 0, and the box then shows "0".
			box.Text = "-";
			Assert.Equal(0, box.IntValue);
			Assert.Equal("0", box.Text);
		}

		[Fact]
		public void InputBoxKeysStepAndFilter()
		{
			CrazyInputBox box = new CrazyInputBox();
			box.MaxLength = 3;
			using (Form form = Ui.Show(box))
			{
				box.Focus();
				Ui.Pump(100);
				// Up from the empty box gives 1; the two Down presses then step it to 0 and -1.
				Ui.Send(box, WM_KEYDOWN, VK_UP);
				Assert.Equal(1, box.IntValue);
				Ui.Send(box, WM_KEYDOWN, VK_DOWN);
				Ui.Send(box, WM_KEYDOWN, VK_DOWN);
				Assert.Equal(-1, box.IntValue);
				// Selecting all lets the typed characters replace "-1"; the letter and the dot are
				// dropped, leaving "-4".
				box.SelectAll();
				foreach (char c in "a-4.")
				{
					Ui.Send(box, WM_CHAR, c);
				}
				Assert.Equal("-4", box.Text);
			}
		}

		[Fact]
		public void InputBoxDrawsItsTextRightAlignedWhenUnfocused()
		{
			CrazyInputBox box = new CrazyInputBox();
			box.BackColor = Color.White;
			box.ForeColor = Color.Black;
			box.Text = "7";
			using (Form form = Ui.Show(box))
			{
				Button other = new Button();
				form.Controls.Add(other);
				// Moving focus to another control makes the box paint in its unfocused state.
				other.Focus();
				Ui.Pump(100);
				Assert.False(box.Focused);
				int[] ink = Ink(box);
				// With no dark pixel the leftmost column would stay at the width, and the next
				// check would pass on an empty box.
				Assert.True(ink[2] > 0);
				// Text that starts past the middle of the box shows right alignment.
				Assert.True(ink[3] > box.Width / 2);
				Assert.True(Win32API.UpdateWindow(box.Handle));
			}
		}

		[Fact]
		public void ShadowLabelDrawsTextWithShadowAtItsDepthAndRedrawsOnChange()
		{
			Container container = new Container();
			ShadowLabel label = new ShadowLabel(container);
			Assert.Same(label, container.Components[0]);
			label.BackColor = Color.White;
			label.ForeColor = Color.Black;
			label.Size = new Size(120, 40);
			label.displayText = "II";
			using (Form form = Ui.Show(label))
			{
				// Raising ShadowDepth from here to 12 must push the lowest ink row down by 5 to 7
				// pixels.
				int[] at6 = Ink(label);
				Assert.True(at6[2] > 0);
				label.ShadowDepth = 12;
				int[] at12 = Ink(label);
				Assert.InRange(at12[0] - at6[0], 5, 7);
				label.displayText = "IIII";
				// Setting displayText alone must repaint: four strokes leave more dark pixels than
				// two.
				Assert.True(Ink(label)[2] > at12[2]);
			}

			CrazyTrackbarControl trackbar = new CrazyTrackbarControl();
			trackbar.LabelText = "A";
			using (Form form = Ui.Show(trackbar))
			{
				// LabelText set on the trackbar must reach its label, so "Volume" covers more
				// non-background pixels than "A".
				int[] before = Ink(trackbar.Label);
				trackbar.LabelText = "Volume";
				Assert.True(Ink(trackbar.Label)[1] > before[1]);
			}
		}
	}
}
