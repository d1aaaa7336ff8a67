namespace CrazyTrackbar
{
	public partial class CrazyTrackbarControl
	{
		/// <summary>
		/// Creates the parts and joins their events to the handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.Label = new CrazyLabel.ShadowLabel(this.components);
			this.box = new Crazy.CrazyInputBox();
			this.bar = new EConTech.Windows.MACUI.MACTrackBar();
			this.FocusTimer = new System.Timers.Timer();
			this.ValueTimer = new System.Timers.Timer();
			((System.ComponentModel.ISupportInitialize)(this.FocusTimer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ValueTimer)).BeginInit();
			this.SuspendLayout();
			// 
			// Label
			// 
			this.Label.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.Label.Font = new System.Drawing.Font("Lucida Console", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.Label.ForeColor = System.Drawing.Color.White;
			this.Label.Location = new System.Drawing.Point(0, 0);
			this.Label.Size = new System.Drawing.Size(140, 24);
			this.Label.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Label_MouseDown);
			// 
			// box
			// 
			// The box moves 5 px right and 2 px up while focused, which still fits.
			this.box.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.box.Location = new System.Drawing.Point(145, 2);
			this.box.Size = new System.Drawing.Size(50, 20);
			this.box.TextChanged += new System.EventHandler(this.box_TextChanged);
			this.box.Enter += new System.EventHandler(this.box_Enter);
			// 
			// bar
			// 
			this.bar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.bar.ForeColor = System.Drawing.Color.White;
			this.bar.Location = new System.Drawing.Point(0, 28);
			this.bar.Size = new System.Drawing.Size(200, 24);
			this.bar.ValueChanged += new EConTech.Windows.MACUI.ValueChangedHandler(this.bar_ValueChanged);
			this.bar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bar_MouseDown);
			this.bar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.bar_MouseUp);
			this.bar.Enter += new System.EventHandler(this.bar_Enter);
			this.bar.Leave += new System.EventHandler(this.bar_Leave);
			// 
			// ValueTimer
			// 
			// ValueTimer runs out before FocusTimer, so it is the one that moves the bar and
			// raises barValChanged.
			this.ValueTimer.Enabled = false;
			this.ValueTimer.Interval = 700;
			this.ValueTimer.SynchronizingObject = this;
			this.ValueTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.ValueTimer_Elapsed);
			// 
			// FocusTimer
			// 
			// Long enough to start typing after entering the box.
			this.FocusTimer.Enabled = false;
			this.FocusTimer.Interval = 2000;
			this.FocusTimer.SynchronizingObject = this;
			this.FocusTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.FocusTimer_Elapsed);
			// 
			// CrazyTrackbarControl
			// 
			this.BackColor = System.Drawing.Color.FromArgb(42, 42, 42);
			this.Controls.Add(this.Label);
			this.Controls.Add(this.box);
			this.Controls.Add(this.bar);
			this.Size = new System.Drawing.Size(200, 52);
			((System.ComponentModel.ISupportInitialize)(this.FocusTimer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ValueTimer)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
