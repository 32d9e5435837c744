// Stand-in for an outside panel control (CSharpCustomPanelControl) that no registry serves: a panel
// with the members that TimelineSearch's designer sets. It paints BackColor to BackColor2 in the
// GradientMode direction, inside a BorderWidth border of BorderColor.
using System.Drawing;
using System.Windows.Forms;

namespace CSharpCustomPanelControl
{
    public enum LinearGradientMode
    {
        Horizontal = 0,
        Vertical = 1,
        ForwardDiagonal = 2,
        BackwardDiagonal = 3
    }

    public class CustomPanel : Panel
    {
        private Color _borderColor = Color.Black;
        private int _borderWidth = 1;
        private Color _backColor2 = Color.White;
        private LinearGradientMode _gradientMode = LinearGradientMode.Horizontal;

        public Color BorderColor { get { return _borderColor; } set { _borderColor = value; Invalidate(); } }
        public int BorderWidth { get { return _borderWidth; } set { _borderWidth = value; Invalidate(); } }
        public Color BackColor2 { get { return _backColor2; } set { _backColor2 = value; Invalidate(); } }
        public LinearGradientMode GradientMode { get { return _gradientMode; } set { _gradientMode = value; Invalidate(); } }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Rectangle area = ClientRectangle;
            if (area.Width <= 0 || area.Height <= 0)
                return;
            using (var brush = new System.Drawing.Drawing2D.LinearGradientBrush(area, BackColor, BackColor2,
                       (System.Drawing.Drawing2D.LinearGradientMode)GradientMode))
                e.Graphics.FillRectangle(brush, area);
            if (BorderWidth > 0)
                using (var pen = new Pen(BorderColor, BorderWidth) { Alignment = System.Drawing.Drawing2D.PenAlignment.Inset })
                    e.Graphics.DrawRectangle(pen, 0, 0, area.Width - 1, area.Height - 1);
        }
    }
}
