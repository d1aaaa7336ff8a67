/*
 * A WinForms control that draws its Text with a soft drop shadow and caches the result in a
 * bitmap. OnPaint rebuilds that bitmap when it is missing or no longer matches the control's size,
 * then copies it to the screen. The ShadowDepth and displayText setters clear the cache and
 * invalidate, so the next paint redraws it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace CrazyLabel {
    public partial class ShadowLabel : UserControl
    {
        /// <summary>
        /// Shadow offset in pixels, applied to both x and y; the constructors start it at 6.
        /// </summary>
        private float shadowDepth;
        private IContainer components;
        /// <summary>
        /// Cached rendering of text plus shadow; null means the next OnPaint must redraw it.
        /// </summary>
        private Bitmap textBmp;
        
        public ShadowLabel(IContainer container)
        {
            shadowDepth = 6;
            components = null;
            container.Add(this);
            this.InitializeComponent();
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.Text = "";
        }

        public ShadowLabel()
        {
            shadowDepth = 6;
            components = null;
            this.InitializeComponent();
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.Text = "";
        }

        

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public float ShadowDepth
        {
            get
            {
                return shadowDepth;
            }
            set
            {
                // A size check alone would not notice a new depth, so the cache is dropped here.
                textBmp = null;
                shadowDepth = value;
                this.Invalidate();
            }
        }

        public string displayText
        {
            get
            {
                return Text;
            }
            set
            {
                textBmp = null;
                Text = value;
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The text and its shadow are drawn into textBmp once and reused until the size
            // changes or a setter clears the bitmap.
            if (textBmp == null || textBmp.Width != this.Width || textBmp.Height != this.Height)
            {
                if (textBmp != null)
                {
                    textBmp.Dispose();
                }
                textBmp = new Bitmap(this.Width, this.Height);
                Graphics graph = Graphics.FromImage(textBmp);
                graph.Clear(this.BackColor);
                graph.TextRenderingHint = TextRenderingHint.AntiAlias;
                // Nine faint black copies around the offset give the shadow a soft edge.
                SolidBrush shadow = new SolidBrush(Color.FromArgb(28, Color.Black));
                // With depth 6, the nine copies land at offsets 5, 6 and 7 on each axis,
                // overlapping most at (6, 6).
                for (float x = -1; x <= 1; x++)
                {
                    for (float y = -1; y <= 1; y++)
                    {
                        graph.DrawString(Text, Font, shadow, shadowDepth + x, shadowDepth + y);
                    }
                }
                SolidBrush fore = new SolidBrush(ForeColor);
                // Drawn last, at the origin, so the text sits on top of its shadow.
                graph.DrawString(Text, Font, fore, 0, 0);
                shadow.Dispose();
                fore.Dispose();
                graph.Dispose();
            }
            e.Graphics.DrawImageUnscaled(textBmp, 0, 0);
        }

        /// <summary>
        /// Creates the container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
