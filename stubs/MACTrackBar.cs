// Stand-in for the third-party EConTech.Windows.MACUI.MACTrackBar, which no registry serves. It is
// written from CrazyTrackbarControl's calls alone: a range, a value kept inside it, ValueChanged,
// a track and a thumb, and the mouse.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EConTech.Windows.MACUI
{
	public delegate void ValueChangedHandler(object sender, decimal value);

	public class MACTrackBar : Control
	{
		private int minimum = 0;
		private int maximum = 10;
		private int value = 0;
		private bool dragging;

		public event ValueChangedHandler ValueChanged;

		public MACTrackBar()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		public int Minimum
		{
			get { return minimum; }
			set
			{
				minimum = value;
				Value = this.value;
			}
		}

		public int Maximum
		{
			get { return maximum; }
			set
			{
				maximum = value;
				Value = this.value;
			}
		}

		public int Value
		{
			get { return value; }
			set
			{
				int clamped = Math.Max(minimum, Math.Min(maximum, value));
				if (clamped != this.value)
				{
					this.value = clamped;
					Invalidate();
					if (ValueChanged != null)
					{
						ValueChanged(this, clamped);
					}
				}
			}
		}

		private int ThumbX
		{
			get { return maximum > minimum ? 5 + (Width - 11) * (value - minimum) / (maximum - minimum) : 5; }
		}

		private void MoveTo(int x)
		{
			if (Width > 11)
			{
				Value = minimum + (int)Math.Round((double)(x - 5) * (maximum - minimum) / (Width - 11));
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(BackColor);
			int middle = Height / 2;
			using (Brush track = new SolidBrush(ControlPaint.Dark(ForeColor)))
			using (Brush thumb = new SolidBrush(ForeColor))
			{
				e.Graphics.FillRectangle(track, 5, middle - 2, Width - 10, 4);
				e.Graphics.FillRectangle(thumb, ThumbX - 4, middle - 8, 9, 16);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// The handlers hear of the press before the value moves.
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left)
			{
				Focus();
				dragging = true;
				MoveTo(e.X);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (dragging)
			{
				MoveTo(e.X);
			}
			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			dragging = false;
			base.OnMouseUp(e);
		}
	}
}
