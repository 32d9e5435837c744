// Stand-in for NPlot, the chart library that BackupSummary's statistics view draws with; no registry
// serves it here. It holds only the members that BackupSummary calls and draws plainly: the axes'
// ranges from the plots' data (widened by IncreaseRange, from WorldMin where set), the coarse grid, a
// line through a LinePlot's points, dots at a PointPlot's points, a LabelAxis's texts under their x,
// and the axis labels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;

namespace NPlot
{
    public interface IDrawable
    {
        void Draw(Graphics g, Func<double, double, PointF> toPixel, Axis xAxis, Axis yAxis, RectangleF area);
    }

    public class Grid : IDrawable
    {
        public enum GridType { None = 0, Coarse = 1, Fine = 2 }

        public GridType VerticalGridType { get; set; }
        public GridType HorizontalGridType { get; set; }
        public Pen MajorGridPen { get; set; } = new Pen(Color.LightGray);

        public void Draw(Graphics g, Func<double, double, PointF> toPixel, Axis xAxis, Axis yAxis, RectangleF area)
        {
            // Only major lines at the tick positions are drawn, so Fine gives the same lines as
            // Coarse here; NPlot also draws minor grid lines for Fine.
            if (VerticalGridType != GridType.None)
                foreach (var tick in xAxis.Ticks())
                    g.DrawLine(MajorGridPen, toPixel(tick.Key, yAxis.WorldMin), toPixel(tick.Key, yAxis.WorldMax));
            if (HorizontalGridType != GridType.None)
                foreach (var tick in yAxis.Ticks())
                    g.DrawLine(MajorGridPen, toPixel(xAxis.WorldMin, tick.Key), toPixel(xAxis.WorldMax, tick.Key));
        }
    }

    /// <summary>Points given as columns of a DataTable (DataSource and column names) or as lists.</summary>
    public abstract class BasePlot
    {
        public object DataSource { get; set; }
        public object AbscissaData { get; set; }
        public object OrdinateData { get; set; }

        private double[] Values(object data)
        {
            var table = DataSource as DataTable;
            if (table != null && data is string)
                return table.Rows.Cast<DataRow>().Select(r => Convert.ToDouble(r[(string)data])).ToArray();
            return ((IEnumerable)data).Cast<object>().Select(Convert.ToDouble).ToArray();
        }

        internal PointD[] Points()
        {
            double[] x = Values(AbscissaData), y = Values(OrdinateData);
            return x.Zip(y, (a, b) => new PointD(a, b)).ToArray();
        }
    }

    internal struct PointD
    {
        public readonly double X, Y;
        public PointD(double x, double y) { X = x; Y = y; }
    }

    public class LinePlot : BasePlot, IDrawable
    {
        public Pen Pen { get; set; } = new Pen(Color.Black);

        public void Draw(Graphics g, Func<double, double, PointF> toPixel, Axis xAxis, Axis yAxis, RectangleF area)
        {
            PointF[] points = Points().Select(p => toPixel(p.X, p.Y)).ToArray();
            if (points.Length > 1)
                g.DrawLines(Pen, points);
        }
    }

    public class Marker
    {
        public enum MarkerType { FilledCircle }

        public Marker(MarkerType type) { Type = type; }

        /// <summary>
        /// Only FilledCircle exists here, and the dot size comes from the pen width below (at least
        /// 4 pixels); NPlot's Marker has many shapes and its own size.
        /// </summary>
        public MarkerType Type { get; private set; }
        public Color Color { get; set; } = Color.Black;
        public Pen Pen { get; set; } = new Pen(Color.Black);
    }

    public class PointPlot : BasePlot, IDrawable
    {
        private readonly Marker _marker;

        public PointPlot(Marker marker) { _marker = marker; }

        public void Draw(Graphics g, Func<double, double, PointF> toPixel, Axis xAxis, Axis yAxis, RectangleF area)
        {
            float size = Math.Max(4f, _marker.Pen.Width * 2);
            using (var brush = new SolidBrush(_marker.Color))
                foreach (var p in Points())
                {
                    PointF at = toPixel(p.X, p.Y);
                    g.FillEllipse(brush, at.X - size / 2, at.Y - size / 2, size, size);
                }
        }
    }

    public abstract class Axis
    {
        public double WorldMin { get; set; }
        public double WorldMax { get; set; }
        /// <summary>
        /// In this stub these tick and label settings are stored but never read when drawing,
        /// whereas NPlot lays out its ticks and axis label by them.
        /// </summary>
        public bool TicksIndependentOfPhysicalExtent { get; set; }
        public bool TickTextNextToAxis { get; set; }
        public bool AutoScaleTicks { get; set; }
        public float TicksAngle { get; set; }
        public float LabelOffset { get; set; }
        public string Label { get; set; } = "";
        public Font LabelFont { get; set; } = new Font(FontFamily.GenericSansSerif, 10);
        public Font TickTextFont { get; set; } = new Font(FontFamily.GenericSansSerif, 8);
        public float TicksLabelAngle { get; set; }

        /// <summary>Widens the range by the given part of it on each side.</summary>
        public void IncreaseRange(double percent)
        {
            double range = WorldMax - WorldMin;
            WorldMin -= range * percent;
            WorldMax += range * percent;
        }

        internal void CopyFrom(Axis other)
        {
            WorldMin = other.WorldMin;
            WorldMax = other.WorldMax;
            TicksIndependentOfPhysicalExtent = other.TicksIndependentOfPhysicalExtent;
            TickTextNextToAxis = other.TickTextNextToAxis;
            TicksAngle = other.TicksAngle;
            LabelOffset = other.LabelOffset;
            Label = other.Label;
            LabelFont = other.LabelFont;
        }

        /// <summary>The tick positions and their texts.</summary>
        internal abstract IEnumerable<KeyValuePair<double, string>> Ticks();
    }

    public class LinearAxis : Axis
    {
        public double LargeTickStep { get; set; }
        /// <summary>
        /// No small ticks are drawn in this stub; NPlot draws this many between each pair of large
        /// ticks.
        /// </summary>
        public int NumberOfSmallTicks { get; set; }

        internal LinearAxis(double min, double max)
        {
            WorldMin = min;
            WorldMax = max;
        }

        internal override IEnumerable<KeyValuePair<double, string>> Ticks()
        {
            double range = WorldMax - WorldMin;
            if (range <= 0)
                yield break;
            double step = LargeTickStep;
            if (step <= 0 || range / step > 50)
            {
                step = Math.Pow(10, Math.Floor(Math.Log10(range / 5)));
                if (range / step > 10)
                    step *= range / step > 20 ? 5 : 2;
            }
            for (double v = Math.Ceiling(WorldMin / step) * step; v <= WorldMax + step * 1e-9; v += step)
                yield return new KeyValuePair<double, string>(v, v.ToString("0.##"));
        }
    }

    public class LabelAxis : Axis
    {
        private readonly List<KeyValuePair<double, string>> _labels = new List<KeyValuePair<double, string>>();

        public LabelAxis(Axis axis) { CopyFrom(axis); }

        public void AddLabel(string name, double x) { _labels.Add(new KeyValuePair<double, string>(x, name)); }

        internal override IEnumerable<KeyValuePair<double, string>> Ticks() { return _labels; }
    }
}

namespace NPlot.Windows
{
    public class PlotSurface2D : System.Windows.Forms.Control
    {
        private readonly List<IDrawable> _drawables = new List<IDrawable>();

        public PlotSurface2D()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        public Axis XAxis1 { get; set; }
        public Axis YAxis1 { get; set; }

        public void Clear()
        {
            _drawables.Clear();
            XAxis1 = null;
            YAxis1 = null;
        }

        /// <summary>Adds a drawable; the axes grow to take in a plot's data.</summary>
        public void Add(IDrawable drawable)
        {
            _drawables.Add(drawable);
            var plot = drawable as BasePlot;
            if (plot == null)
                return;
            PointD[] points = plot.Points();
            if (points.Length == 0)
                return;
            XAxis1 = Grow(XAxis1, points.Min(p => p.X), points.Max(p => p.X));
            YAxis1 = Grow(YAxis1, points.Min(p => p.Y), points.Max(p => p.Y));
        }

        private static Axis Grow(Axis axis, double min, double max)
        {
            if (axis == null)
                return new LinearAxis(min, max);
            axis.WorldMin = Math.Min(axis.WorldMin, min);
            axis.WorldMax = Math.Max(axis.WorldMax, max);
            return axis;
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            if (XAxis1 == null || YAxis1 == null)
                return;
            Graphics g = e.Graphics;
            var area = new RectangleF(80, 20, Math.Max(1, Width - 110), Math.Max(1, Height - 110));
            Axis x = XAxis1, y = YAxis1;
            double xRange = Math.Max(x.WorldMax - x.WorldMin, 1e-9), yRange = Math.Max(y.WorldMax - y.WorldMin, 1e-9);
            Func<double, double, PointF> toPixel = (wx, wy) => new PointF(
                area.Left + (float)((wx - x.WorldMin) / xRange * area.Width),
                area.Bottom - (float)((wy - y.WorldMin) / yRange * area.Height));
            g.SetClip(area);
            foreach (IDrawable drawable in _drawables)
                drawable.Draw(g, toPixel, x, y, area);
            g.ResetClip();
            g.DrawRectangle(Pens.Black, area.X, area.Y, area.Width, area.Height);

            foreach (var tick in x.Ticks())
            {
                PointF at = toPixel(tick.Key, y.WorldMin);
                var state = g.Save();
                g.TranslateTransform(at.X, at.Y + 4);
                g.RotateTransform(x.TicksLabelAngle);
                g.DrawString(tick.Value, x.TickTextFont, Brushes.Black, 0, 0);
                g.Restore(state);
            }
            foreach (var tick in y.Ticks())
            {
                PointF at = toPixel(x.WorldMin, tick.Key);
                SizeF size = g.MeasureString(tick.Value, y.TickTextFont);
                g.DrawString(tick.Value, y.TickTextFont, Brushes.Black, at.X - size.Width - 4, at.Y - size.Height / 2);
            }
            SizeF xLabel = g.MeasureString(x.Label, x.LabelFont);
            g.DrawString(x.Label, x.LabelFont, Brushes.Black, area.Left + (area.Width - xLabel.Width) / 2, Height - xLabel.Height - 4);
            var saved = g.Save();
            SizeF yLabel = g.MeasureString(y.Label, y.LabelFont);
            g.TranslateTransform(4, area.Top + (area.Height + yLabel.Width) / 2);
            g.RotateTransform(-90);
            g.DrawString(y.Label, y.LabelFont, Brushes.Black, 0, 0);
            g.Restore(saved);
        }
    }
}
