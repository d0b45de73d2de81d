using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FENDATIX.Wood.WH_WOOD_910
{
    /// <summary>
    /// The picture of the timber's section: standing on its narrow side ("SIDE") or lying flat
    /// ("TOP"), with the processing mark at Proc (0, 0.5 or 1) across its top.
    /// </summary>
    public class UcTimber : UserControl
    {
        private string flat = "SIDE";
        private double proc;

        public UcTimber()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        [DefaultValue("SIDE")]
        public string Flat
        {
            get { return flat; }
            set { flat = value; Invalidate(); }
        }

        [DefaultValue(0D)]
        public double Proc
        {
            get { return proc; }
            set { proc = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The section is twice as high as wide; lying flat it is turned a quarter.
            int unit = Math.Max(1, Math.Min(Width / 3, Height / 3) / 2);
            int w = flat == "TOP" ? 4 * unit : 2 * unit;
            int h = flat == "TOP" ? 2 * unit : 4 * unit;
            var section = new Rectangle((Width - w) / 2, (Height - h) / 2, w, h);
            using (var pen = new Pen(Color.White, 2))
                e.Graphics.DrawRectangle(pen, section);
            int x = section.Left + (int)Math.Round(proc * w);
            using (var mark = new Pen(Color.Red, 3))
                e.Graphics.DrawLine(mark, x, section.Top - unit / 2, x, section.Top + unit / 2);
        }
    }
}
