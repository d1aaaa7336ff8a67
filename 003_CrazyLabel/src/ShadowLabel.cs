using System.ComponentModel;
using System.Drawing.Text;
using System.Windows.Forms;

namespace CrazyLabel {
    public partial class ShadowLabel : UserControl
    {
        
        public ShadowLabel(IContainer container)
        {
            shadowDepth = 6;
            components = null;
            // The container will dispose this control along with its other components.
            container.Add(this);
            this.InitializeComponent();
            // Erasing the background during painting reduces flicker.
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
                // Clearing the cached bitmap before invalidating makes the next paint redraw the
                // shadow at the new depth.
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
                // Same cache reset, so the new text is redrawn.
                textBmp = null;
                Text = value;
                this.Invalidate();
            }
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
