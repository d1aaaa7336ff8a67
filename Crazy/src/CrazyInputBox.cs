/*
 * A numeric input box that accepts only digits, backspace and minus, and lets Up and Down step the
 * value through IntValue, which clamps it to a range set by MaxLength. While the box is unfocused,
 * the UserPaint style is on and OnPaint draws a cached bitmap of the text, right-aligned over a
 * soft shadow. Gaining focus turns UserPaint off so the native TextBox draws the caret and
 * selection, and nudges the box 5 px right and 2 px up. Losing focus reverses both. The timer
 * turns UserPaint on for the first time once the box is visible.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Crazy
{
	public class CrazyInputBox : TextBox
	{
		/// <summary>
		/// Elapsed is marshalled to the UI thread because SynchronizingObject is set to this
		/// control.
		/// </summary>
		private System.Timers.Timer userPaintTimer;

		/// <summary>
		/// Holds the last rendered text; it is rebuilt when the size or Text no longer matches, or
		/// when IntValue clears it.
		/// </summary>
		private Bitmap textBmp;
		private String textInBmp;
		/// <summary>
		/// Is 1 while focused and 0 otherwise, so the location shift is applied and undone only
		/// once per focus cycle.
		/// </summary>
		private int focus = 0;


		/// <summary>
		/// Konstruktor klasy CrazyInputBox
		/// </summary>
		public CrazyInputBox()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.Text = "0";
			textBmp = null;
			this.InitializeComponent();
		}


		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);

			// Character 8 is backspace. The minus sign is accepted anywhere, so text such as "5-"
			// can appear; IntValue then reads it as 0.
			if (Char.IsDigit(e.KeyChar) || e.KeyChar == 8)
			{
				return;
			}

			if (e.KeyChar == '-')
			{
				return;
			}

			// Carriage return, tab and line feed toggle Enabled and are swallowed, so they are
			// never inserted as text.
			if (e.KeyChar == 13 || e.KeyChar == 9 || e.KeyChar == 10)
			{
				this.Enabled = false;
				this.Enabled = true;
				e.Handled = true;
				return;
			}

			e.Handled = true;
		}

        protected override void OnLostFocus( EventArgs e )
        {
            if ( focus == 1 )
            {
                // Moves the box back by the offset that OnGotFocus added.
                this.Location = new Point( this.Location.X - 5, this.Location.Y + 2);
            }
            focus = 0;
            this.SetStyle( ControlStyles.UserPaint, true );
            this.Invalidate();

            base.OnLostFocus(e);
        }

        protected override void OnGotFocus( EventArgs e )
        {
            if ( focus == 0 )
            {
                this.SelectAll();
                this.Location = new Point(this.Location.X + 5, this.Location.Y - 2);
            }
            focus = 1;
            // With UserPaint off, the native control paints while the user edits, so the caret and
            // selection stay visible.
            this.SetStyle( ControlStyles.UserPaint, false );

            base.OnGotFocus(e);
        }

        protected override void OnPaint(PaintEventArgs e)
		{
			if (this.GetStyle(ControlStyles.UserPaint))
			{
				// Redraws the cache only when there is no bitmap yet, the control was resized, or
				// the text changed since the last draw.
				if (textBmp == null || textBmp.Width != this.Width || textBmp.Height != this.Height || textInBmp != this.Text)
				{
					textInBmp = this.Text;
					if (textBmp != null)
					{
						textBmp.Dispose();
					}
					textBmp = new Bitmap(this.Width, this.Height);
					Graphics graph = Graphics.FromImage(textBmp);
					graph.Clear(this.BackColor);
					StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);
					stringFormat.Alignment = StringAlignment.Far;
					stringFormat.LineAlignment = StringAlignment.Near;
					// Shadow offsets start at step 1.6 and stay below 8. Each faint layer (alpha
					// 12) is drawn slightly right of and below the main text, and the layers add
					// up to a soft shadow.
					float range = 8;
					float step = range * 0.2f;
					SolidBrush shadow = new SolidBrush(Color.FromArgb(12, Color.Black));
					SolidBrush fore = new SolidBrush(ForeColor);

					for (float x = step; x < range; x += step)
					{
						for (float y = step; y < range; y += step)
						{
							graph.DrawString(Text, Font, shadow,
								(Width - x * 0.58f), (y * 0.81f), stringFormat);
						}
					}

					// The text is drawn last, on top, with its right edge 8 × 0.58 = 4.64 px from
					// the control's right edge.
					graph.DrawString(Text, Font, fore, (Width - range * 0.58f), 0, stringFormat);
					shadow.Dispose();
					fore.Dispose();
					stringFormat.Dispose();
					graph.Dispose();
				}

				// draw
				e.Graphics.DrawImageUnscaled(textBmp, 0, 0);
			}
		}

		protected override void WndProc(ref Message m)
		{
			// The base handler runs first, so the custom drawing covers what the native control
			// painted.
			base.WndProc(ref m);
			// Mono's TextBox paints itself and never raises OnPaint, so after each WM_PAINT (0xF)
			// OnPaint is called here while UserPaint is on.
			if (m.Msg == 0xF && this.GetStyle(ControlStyles.UserPaint))
			{
				using (Graphics graph = this.CreateGraphics())
				{
					this.OnPaint(new PaintEventArgs(graph, this.ClientRectangle));
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Stops userPaintTimer, which runs until the box has once been visible.
			if (disposing)
			{
				userPaintTimer.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// For controle
		/// </summary>
		private void InitializeComponent()
		{
			this.userPaintTimer = new System.Timers.Timer();
			((System.ComponentModel.ISupportInitialize)(this.userPaintTimer)).BeginInit();
			// 
			// userPaintTimer
			// 
			this.userPaintTimer.Enabled = true;
			this.userPaintTimer.SynchronizingObject = this;
			this.userPaintTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.userPaintTimer_Elapsed);
			// 
			// CrazyInputBox
			// 
			this.AutoSize = false;
			this.BackColor = System.Drawing.Color.FromArgb(42, 42, 42);
			this.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Font = new System.Drawing.Font("Lucida Console", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.ForeColor = System.Drawing.Color.White;
			this.MaxLength = 2;
			this.Size = new System.Drawing.Size(100, 20);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CrazyInputBox_KeyDown);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CrazyInputBox_MouseDown);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CrazyInputBox_MouseDown);
			this.Enter += new System.EventHandler(this.CrazyInputBox_Enter);
			((System.ComponentModel.ISupportInitialize)(this.userPaintTimer)).EndInit();

		}

		private void userPaintTimer_Elapsed( object sender, System.Timers.ElapsedEventArgs e )
		{
			if (Visible)
			{
				// Turns the timer off so this runs only once; later repaints depend on the focus
				// handlers.
				userPaintTimer.Enabled = false;
				this.SetStyle( ControlStyles.UserPaint, true );
				this.Invalidate();
			}
		}

		private void CrazyInputBox_MouseDown(object sender, MouseEventArgs e)
		{
			this.SelectAll();
		}

        private void CrazyInputBox_KeyDown( object sender, KeyEventArgs e )
        {
            // UP
            if ( e.KeyCode == Keys.Up )
            {
                if ( e.Control || e.Shift )
                {
                    // Ctrl or Shift steps by 10. For example, with MaxLength 2, a value of 95
                    // becomes 105 and is then clamped to 99.
                    IntValue += 10;
                }
                else
                {
                    IntValue++;
                }
                this.SelectAll();
                e.Handled = true;
                return;
            }
            // DOWN
            if ( e.KeyCode == Keys.Down )
            {
                if ( e.Control || e.Shift )
                {
                    IntValue -= 10;
                }
                else
                {
                    IntValue--;
                }
                this.SelectAll();
                e.Handled = true;
                return;
            }
        }

        private void CrazyInputBox_Enter( object sender, EventArgs e )
        {
            this.SelectAll();
        }
        /// <summary>
        /// Ustaw int Value w CrazyInputBox
        /// </summary>
        public int IntValue
        {
            get
            {
                try
                {
                    // Empty text, a lone "-" or a misplaced minus makes Parse throw, so the catch
                    // block resets Text to "0".
                    return Int32.Parse(Text);
                }
                catch
                {
                    Text = "0";
                    return 0;
                }
            }
            set
            {
                try
                {
                    // Range depends on MaxLength: above 2 allows -99..99, exactly 2 gives -9..99,
                    // below 2 gives 0..9. Values outside are clamped, e.g. 120 becomes 99.
                    int min = MaxLength > 2 ? -99 : (MaxLength < 2 ? 0 : -9);
                    int max = MaxLength < 2 ? 9 : 99;
                    if (value > max)
                    {
                        Text = max.ToString();
                    }
                    else if (value < min)
                    {
                        Text = min.ToString();
                    }
                    else
                    {
                        Text = value.ToString();
                    }

                    // Clearing the cache forces OnPaint to rebuild the bitmap from the new Text.
                    textBmp = null;
                }
                catch
                {
                    Text = "0";
                    textBmp = null;
                }
            }
        }

    }

	/// <summary>
	/// Biblioteka WIN32 API
	/// </summary>
	public class Win32API
	{
        /// <summary>
        /// Declares the user32 UpdateWindow function, which takes a window handle.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "UpdateWindow")]
		public static extern bool UpdateWindow(IntPtr wnd);
	}
}
