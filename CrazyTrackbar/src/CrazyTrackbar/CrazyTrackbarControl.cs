/*
 * Pairs a track bar with a numeric input box and a label, keeping the box and bar values in step
 * and raising barValChanged for user-driven changes. While the bar has focus, an application
 * message filter turns arrow keys into steps on the box value, so the bar follows with a delay.
 * Two timers are restarted on each key step or typed change: FocusTimer later returns focus to the
 * bar and copies the box value into it, and ValueTimer copies it and raises the event. bMouseDown
 * and bDoNotFireChangedEvent hold back the event during drags and code-set values.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace CrazyTrackbar
{
	public partial class CrazyTrackbarControl : System.Windows.Forms.UserControl, IMessageFilter
	{
		public event System.EventHandler barValChanged;
        public EConTech.Windows.MACUI.MACTrackBar bar;
        public CrazyLabel.ShadowLabel Label;
        public Crazy.CrazyInputBox box;
        private float displayHeight;
        private System.Timers.Timer FocusTimer;
        private System.Timers.Timer ValueTimer;
        private System.ComponentModel.IContainer components;
        private bool bMouseDown;
        private bool bDoNotFireChangedEvent;

		public int Value
		{
			get
			{
				return this.bar.Value;
			}
			set
			{
				// The flag lets bar_ValueChanged update the box without raising barValChanged for
				// a value set from code.
				this.bDoNotFireChangedEvent = true;
				this.bar.Value = value;
				this.bDoNotFireChangedEvent = false;
			}
		}
		
		public int MaxVal
		{
			get
			{
				return this.bar.Maximum;
			}
			set
			{
				this.bar.Maximum = value;
				// The box length is one digit for the range -9..9, else two, plus one for a minus
				// sign; for example, a minimum of -20 and a maximum of 50 give 2 + 1 = 3.
				if ((this.bar.Maximum <= 9) && (this.bar.Minimum >= -9))
				{
					this.box.MaxLength = 1;
				}
				else
				{
					this.box.MaxLength = 2;
				}
				if (this.bar.Minimum < 0)
				{
					this.box.MaxLength++;
				}
			}
		}

		public int MinVal
		{
			get
			{
				return this.bar.Minimum;
			}
			set
			{
				this.bar.Minimum = value;
				if ((this.bar.Maximum <= 9) && (this.bar.Minimum >= -9))
				{
					this.box.MaxLength = 1;
				}
				else
				{
					this.box.MaxLength = 2;
				}
				if (this.bar.Minimum < 0)
				{
					this.box.MaxLength++;
				}
			}
		}

		public string LabelText
		{
			get
			{
				return this.Label.Text;
			}
			set
			{
				this.Label.displayText = value;
			}
		}

		/// <summary>
		/// Returning true swallows the message so the bar's own arrow handling does not also move
		/// it.
		/// </summary>
		public bool PreFilterMessage(ref System.Windows.Forms.Message m)
		{
			if (this.bar.Focused)
			{
				switch (m.Msg)
				{
					// A key-down message (WM_KEYDOWN).
					case 0x100:
						switch ((Keys)m.WParam.ToInt32())
						{
							// Left and Down step the value down; Up and Right step it up.
							case Keys.Left:
							case Keys.Down:
								// The high bit of GetKeyState is set while Ctrl or Shift is held,
								// which makes the step ten.
								if (((Win32API.GetKeyState((int)Keys.ControlKey) & 0x8000) == 0) && ((Win32API.GetKeyState((int)Keys.ShiftKey) & 0x8000) == 0))
								{
									// Steps clamp at the limit; for example, with a minimum of 0,
									// a box value of 5 and Ctrl held, 5 - 10 = -5 is below 0, so
									// the box becomes 0.
									if (this.bar.Minimum > (this.box.IntValue - 1))
									{
										this.box.IntValue = this.bar.Minimum;
									}
									else
									{
										this.box.IntValue--;
									}
								}
								else
								{
									if (this.bar.Minimum > (this.box.IntValue - 10))
									{
										this.box.IntValue = this.bar.Minimum;
									}
									else
									{
										this.box.IntValue -= 10;
									}
								}
								// Turning each timer off then on restarts its countdown, so the
								// bar catches up only after the keys pause.
								this.FocusTimer.Enabled = false;
								this.FocusTimer.Enabled = true;
								this.ValueTimer.Enabled = false;
								this.ValueTimer.Enabled = true;
								return true;

							case Keys.Up:
							case Keys.Right:
								if (((Win32API.GetKeyState((int)Keys.ControlKey) & 0x8000) == 0) && ((Win32API.GetKeyState((int)Keys.ShiftKey) & 0x8000) == 0))
								{
									if (this.bar.Maximum < (this.box.IntValue + 1))
									{
										this.box.IntValue = this.bar.Maximum;
									}
									else
									{
										this.box.IntValue++;
									}
								}
								else
								{
									if (this.bar.Maximum < (this.box.IntValue + 10))
									{
										this.box.IntValue = this.bar.Maximum;
									}
									else
									{
										this.box.IntValue += 10;
									}
								}
								this.FocusTimer.Enabled = false;
								this.FocusTimer.Enabled = true;
								this.ValueTimer.Enabled = false;
								this.ValueTimer.Enabled = true;
								return true;
						}
						break;

					// A key-up message (WM_KEYUP); arrow key-ups from Left through Down are
					// swallowed to match the swallowed key-downs.
					case 0x101:
						if ((m.WParam.ToInt32() >= (int)Keys.Left) && (m.WParam.ToInt32() <= (int)Keys.Down))
						{
							return true;
						}
						break;
				}
			}
			return false;
		}

		public CrazyTrackbarControl()
		{
			base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			base.SetStyle(ControlStyles.DoubleBuffer, true);
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this.bMouseDown = false;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			if (disposing)
			{
				// Removes the filter that bar_Enter added if the form closes while the bar has focus.
				Application.RemoveMessageFilter(this);
			}
			base.Dispose(disposing);
		}

		private void box_TextChanged(object sender, System.EventArgs e)
		{
			displayHeight = 24;
			if (this.box.Focused)
			{
				this.FocusTimer.Enabled = false;
				this.FocusTimer.Enabled = true;
				this.ValueTimer.Enabled = false;
				this.ValueTimer.Enabled = true;
			}
		}

		private void bar_ValueChanged(object sender, decimal value)
		{
			displayHeight = 24;
			// When the box already holds the bar's value, the change came from a timer copying it
			// over, so nothing is raised here.
			if (this.bar.Value != this.box.IntValue)
			{
				this.box.IntValue = this.bar.Value;
				// During a drag the event is held back; bar_MouseUp raises it once when the button
				// is released.
				if (!this.bDoNotFireChangedEvent && !this.bMouseDown && (this.barValChanged != null))
				{
					this.raise_barValChanged(this, null);
				}
			}
		}

		private void FocusTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			this.FocusTimer.Enabled = false;
			if (this.box.Focused)
			{
				this.bar.Focus();
			}
			// Copies the value without raising barValChanged; ValueTimer_Elapsed announces it.
			if (this.bar.Value != this.box.IntValue)
			{
				this.bar.Value = this.box.IntValue;
			}
		}

		private void box_Enter(object sender, System.EventArgs e)
		{
			this.FocusTimer.Enabled = false;
			this.FocusTimer.Enabled = true;
			this.box.SelectAll();
		}

		private void ValueTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			this.ValueTimer.Enabled = false;
			if (this.bar.Value != this.box.IntValue)
			{
				this.bar.Value = this.box.IntValue;
				// If the bar reports this assignment through bar_ValueChanged, the values already
				// match there, so the event is raised once, here.
				if (this.barValChanged != null)
				{
					this.raise_barValChanged(this, null);
				}
			}
		}

		private void bar_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.bMouseDown = false;
			if (this.barValChanged != null)
			{
				this.raise_barValChanged(this, null);
			}
		}

		private void bar_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.bMouseDown = true;
		}

		private void bar_Enter(object sender, System.EventArgs e)
		{
			Application.AddMessageFilter(this);
		}

		private void bar_Leave(object sender, System.EventArgs e)
		{
			Application.RemoveMessageFilter(this);
		}

		private void Label_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            // Moving focus away and back makes box_Enter run even when the box already had focus,
            // which selects its text and restarts FocusTimer.
            this.box.Focus();
            this.bar.Focus();
            this.box.Focus();
		}

		/// <summary>
		/// Synchronized locks the instance, so timer callbacks and UI events do not raise
		/// concurrently; the local copy keeps a handler removed after the null check from being
		/// called as null.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected void raise_barValChanged(object sender, System.EventArgs e)
		{
			System.EventHandler handler = this.barValChanged;
			if (handler != null)
			{
				handler(sender, e);
			}
		}
	}
}
