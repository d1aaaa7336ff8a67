/*
 * Drives one CrazyTrackbarControl, range -20 to 50 and value 10, on a shown form and counts
 * barValChanged in changes. xUnit builds a new instance per test, so each test gets a fresh
 * control and Dispose closes its form. Arrow keys go to PreFilterMessage with the bar as target;
 * the waits are sized against the 700 ms ValueTimer and 2000 ms FocusTimer.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using CrazyTrackbar;
using Xunit;

namespace Tests
{
	public class TrackbarTests : IDisposable
	{
		const int WM_KEYDOWN = 0x100, WM_KEYUP = 0x101, WM_CHAR = 0x102;
		const int WM_MOUSEMOVE = 0x200, WM_LBUTTONDOWN = 0x201, WM_LBUTTONUP = 0x202, MK_LBUTTON = 1;
		const int VK_LEFT = 0x25, VK_UP = 0x26, VK_DOWN = 40;

		readonly CrazyTrackbarControl trackbar = new CrazyTrackbarControl();
		readonly Form form;
		int changes;

		public TrackbarTests()
		{
			trackbar.LabelText = "Volume";
			trackbar.MinVal = -20;
			trackbar.MaxVal = 50;
			trackbar.Value = 10;
			trackbar.barValChanged += delegate { changes++; };
			form = Ui.Show(trackbar);
		}

		public void Dispose()
		{
			form.Dispose();
		}

		bool Key(int vk, int msg = WM_KEYDOWN)
		{
			// True means the control took the key and it goes no further.
			Message m = Message.Create(trackbar.bar.Handle, msg, (IntPtr)vk, IntPtr.Zero);
			return trackbar.PreFilterMessage(ref m);
		}

		void FocusBar()
		{
			trackbar.bar.Focus();
			// Focus lands only after pumping, and the arrow keys are taken only while the bar has
			// focus.
			Ui.Pump(100);
			Assert.True(trackbar.bar.Focused);
		}

		[Fact]
		public void ValueSetFromCodeReachesBarAndBoxSilently()
		{
			Assert.Equal(10, trackbar.bar.Value);
			Assert.Equal("10", trackbar.box.Text);
			Assert.Equal("Volume", trackbar.Label.Text);
			trackbar.Value = -5;
			Ui.Pump(100);
			Assert.Equal("-5", trackbar.box.Text);
			Assert.Equal(0, changes);

			// MaxLength follows the widest bound: "-20" needs 3 characters, 0 to 9 needs 1 and 0
			// to 50 needs 2.
			Assert.Equal(3, trackbar.box.MaxLength);
			trackbar.MinVal = 0;
			trackbar.MaxVal = 9;
			Assert.Equal(1, trackbar.box.MaxLength);
			trackbar.MaxVal = 50;
			Assert.Equal(2, trackbar.box.MaxLength);
		}

		[Fact]
		public void DragMovesBoxAndRaisesOnceOnRelease()
		{
			// The bar maps x - 5 over Width - 11 pixels onto the range, so x 5 gives -20 and Width
			// - 6 gives -20 + 70 = 50.
			Ui.Send(trackbar.bar, WM_LBUTTONDOWN, MK_LBUTTON, 5, 12);
			Assert.Equal(-20, trackbar.bar.Value);
			Ui.Send(trackbar.bar, WM_MOUSEMOVE, MK_LBUTTON, trackbar.bar.Width - 6, 12);
			Assert.Equal(50, trackbar.bar.Value);
			Assert.Equal("50", trackbar.box.Text);
			// The box follows the drag at once, but the event waits for the release.
			Assert.Equal(0, changes);
			Ui.Send(trackbar.bar, WM_LBUTTONUP, 0, trackbar.bar.Width - 6, 12);
			Assert.Equal(1, changes);
		}

		[Fact]
		public void ArrowKeysStepBoxAtOnceAndBarAfterTheLastKey()
		{
			// An arrow key is left alone while the bar lacks focus.
			Assert.False(Key(VK_LEFT));
			FocusBar();
			Assert.True(Key(VK_LEFT));
			Assert.Equal(9, trackbar.box.IntValue);
			Assert.True(Key(VK_UP));
			Assert.True(Key(VK_UP));
			// Key-up is taken too, without another step: two Ups from 9 give 11.
			Assert.True(Key(VK_UP, WM_KEYUP));
			Assert.Equal(11, trackbar.box.IntValue);
			Assert.Equal(10, trackbar.bar.Value);
			// 2500 ms outlasts both timers: the bar moves once for three keys and keeps focus.
			Ui.Pump(2500);
			Assert.Equal(11, trackbar.bar.Value);
			Assert.Equal(1, changes);
			Assert.True(trackbar.bar.Focused);

			trackbar.Value = 50;
			// Steps stop at the bounds, so Up at 50 and Down at -20 change nothing.
			Key(VK_UP);
			Assert.Equal(50, trackbar.box.IntValue);
			trackbar.Value = -20;
			Key(VK_DOWN);
			Assert.Equal(-20, trackbar.box.IntValue);
		}

		[Fact]
		public void CtrlMakesTheStepTenClamped()
		{
			FocusBar();
			trackbar.Value = -15;
			// xdotool holds the real Ctrl key for one second. -15 + 10 gives -5; two Left steps
			// give -15, then -25 clamped to -20.
			using (Process ctrl = Process.Start("xdotool", "keydown ctrl sleep 1 keyup ctrl"))
			{
				Ui.Pump(400);
				Key(VK_UP);
				Assert.Equal(-5, trackbar.box.IntValue);
				Key(VK_LEFT);
				Key(VK_LEFT);
				Assert.Equal(-20, trackbar.box.IntValue);
				ctrl.WaitForExit();
			}
		}

		[Fact]
		public void TypedValueReachesBarAndFocusReturns()
		{
			trackbar.box.Focus();
			Ui.Pump(100);
			foreach (char c in "2x5")
			{
				Ui.Send(trackbar.box, WM_CHAR, c);
			}
			Assert.Equal("25", trackbar.box.Text);
			// 1000 ms outlasts the value timer, so the typed 25 reaches the bar with one event.
			Ui.Pump(1000);
			Assert.Equal(25, trackbar.bar.Value);
			Assert.Equal(1, changes);
			// Passing the 2000 ms focus timer hands focus back to the bar without raising again.
			Ui.Pump(1500);
			Assert.True(trackbar.bar.Focused);
			Assert.Equal(1, changes);
		}

		[Fact]
		public void LabelPressFocusesBoxWithTextSelected()
		{
			Ui.Send(trackbar.Label, WM_LBUTTONDOWN, MK_LBUTTON, 5, 5);
			Ui.Pump(100);
			Assert.True(trackbar.box.Focused);
			Assert.Equal(trackbar.box.Text.Length, trackbar.box.SelectionLength);
		}
	}
}
