// Stand-in for the maker's control library (GSNetControls), which can't be had here: the breakdown
// chart of BackupSummary, drawn plainly as horizontal bars, each with its text, in the order added.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GSNetControls.Controls
{
    public class BarChart : Control
    {
        private readonly List<KeyValuePair<string, double>> _bars = new List<KeyValuePair<string, double>>();
        private static readonly Color[] Colors = { Color.FromArgb(0x15, 0x8D, 0xC5), Color.FromArgb(0x8C, 0xC6, 0x3F), Color.FromArgb(0xF7, 0x93, 0x1E), Color.FromArgb(0xC1, 0x27, 0x2D), Color.FromArgb(0x66, 0x2D, 0x91) };

        public BarChart()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        public void ClearBars()
        {
            _bars.Clear();
            Invalidate();
        }

        public void AddBar(string text, double value)
        {
            _bars.Add(new KeyValuePair<string, double>(text, value));
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_bars.Count == 0)
                return;
            double max = _bars.Max(b => b.Value);
            float rowHeight = System.Math.Min(60f, (Height - 10f) / _bars.Count);
            for (int i = 0; i < _bars.Count; i++)
            {
                float top = 5 + i * rowHeight;
                float width = max > 0 ? (float)(_bars[i].Value / max * (Width - 20)) : 0;
                using (var brush = new SolidBrush(Colors[i % Colors.Length]))
                    e.Graphics.FillRectangle(brush, 10, top + rowHeight * 0.45f, System.Math.Max(width, 2), rowHeight * 0.45f);
                e.Graphics.DrawString(_bars[i].Key, Font, Brushes.Black, 10, top);
            }
        }
    }
}
