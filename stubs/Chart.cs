// Stand-in for the Windows chart control (System.Windows.Forms.DataVisualization.Charting), which Mono ships empty:
// a plain line chart with one plot area, axes, cursors, PostPaint and JPEG export, as far as the panels use it.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum ChartDashStyle { NotSet, Solid }
    public enum SeriesChartType { Line }
    public enum ChartValueType { Auto }
    public enum ChartImageFormat { Jpeg }

    public class Chart : Control, ISupportInitialize
    {
        // Margins around the plot area: room for the Y labels (and names drawn 40 px left of it) and the slanted X labels.
        private const int LEFT = 50, TOP = 15, RIGHT = 20, BOTTOM = 45;

        public ChartElements<ChartArea> ChartAreas { get; }
        public ChartElements<Series> Series { get; }
        public ChartElements<Legend> Legends { get; }
        public Color BorderlineColor { get; set; } = Color.Black;
        public ChartDashStyle BorderlineDashStyle { get; set; }
        public event EventHandler<ChartPaintEventArgs> PostPaint;

        public Chart()
        {
            ChartAreas = new ChartElements<ChartArea>(this);
            Series = new ChartElements<Series>(this);
            Legends = new ChartElements<Legend>(this);
            BackColor = Color.White;
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public void BeginInit() { }
        public void EndInit() { }

        internal RectangleF PlotRectangle
        {
            get { return new RectangleF(LEFT, TOP, Math.Max(1, Width - LEFT - RIGHT), Math.Max(1, Height - TOP - BOTTOM)); }
        }

        internal void Attach(object item)
        {
            if (item is ChartArea) ((ChartArea)item).Chart = this;
            if (item is Series) ((Series)item).Chart = this;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            PaintChart(e.Graphics);
        }

        /// <summary>
        /// The format argument is not read and the image is always JPEG, while the library writes
        /// the format asked for.
        /// </summary>
        public void SaveImage(string imageFileName, ChartImageFormat format)
        {
            using (Bitmap bmp = new Bitmap(Width, Height))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(BackColor);
                    PaintChart(g);
                }
                bmp.Save(imageFileName, ImageFormat.Jpeg);
            }
        }

        private void PaintChart(Graphics g)
        {
            if (BorderlineDashStyle == ChartDashStyle.Solid)
                using (Pen pen = new Pen(BorderlineColor))
                    g.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            // Only the first chart area is drawn, every series goes into it whatever its ChartArea
            // name, and no legend is drawn. The library lays out each area, places series by name
            // and draws enabled legends.
            if (ChartAreas.Count > 0)
            {
                ChartArea area = ChartAreas[0];
                RectangleF plot = PlotRectangle;
                g.FillRectangle(Brushes.White, plot);
                area.AxisX.PaintScale(g, Font);
                area.AxisY.PaintScale(g, Font);

                GraphicsState state = g.Save();
                g.IntersectClip(plot);
                // Every series is drawn in the one plot area; a segment touching an empty point is left out.
                foreach (Series series in Series)
                    using (Pen pen = new Pen(series.Color))
                        for (int i = 1; i < series.Points.Count; ++i)
                        {
                            DataPoint a = series.Points[i - 1], b = series.Points[i];
                            if (!a.IsEmpty && !b.IsEmpty)
                                g.DrawLine(pen, (float)area.AxisX.ValueToPixelPosition(a.X), (float)area.AxisY.ValueToPixelPosition(a.Y),
                                                (float)area.AxisX.ValueToPixelPosition(b.X), (float)area.AxisY.ValueToPixelPosition(b.Y));
                        }
                area.CursorX.Paint(g, plot);
                area.CursorY.Paint(g, plot);
                g.Restore(state);
            }
            // PostPaint is raised once per paint, after everything is drawn, with the chart as
            // sender, while the library raises it for each chart element it paints.
            if (PostPaint != null)
                PostPaint(this, new ChartPaintEventArgs(this, g));
        }
    }

    public class ChartElements<T> : Collection<T>
    {
        private readonly Chart m_chart;

        internal ChartElements(Chart chart) { m_chart = chart; }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            m_chart.Attach(item);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            m_chart.Invalidate();
        }
    }

    public class ChartArea
    {
        public string Name { get; set; }
        public Axis AxisX { get; }
        public Axis AxisY { get; }
        public Cursor CursorX { get; }
        public Cursor CursorY { get; }
        internal Chart Chart;

        public ChartArea()
        {
            AxisX = new Axis(this, false);
            AxisY = new Axis(this, true);
            CursorX = new Cursor(AxisX);
            CursorY = new Cursor(AxisY);
        }

        public ChartArea(string name) : this() { Name = name; }
    }

    public class Axis
    {
        private readonly ChartArea m_area;
        private readonly bool m_fVertical;
        private double m_min = double.NaN, m_max = double.NaN, m_interval;

        public Grid MajorGrid { get; } = new Grid();
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public bool IsStartedFromZero { get; set; } = true;
        public Font TitleFont { get; set; } = new Font(FontFamily.GenericSansSerif, 8);

        internal Axis(ChartArea area, bool vertical)
        {
            m_area = area;
            m_fVertical = vertical;
        }

        // Unset (NaN) ends of the scale come from the data, including 0 when IsStartedFromZero.
        public double Minimum
        {
            get { return double.IsNaN(m_min) ? DataRange(true) : m_min; }
            set { m_min = value; Changed(); }
        }

        public double Maximum
        {
            get { return double.IsNaN(m_max) ? DataRange(false) : m_max; }
            set { m_max = value; Changed(); }
        }

        // 0 (unset) picks a step of 1, 2 or 5 times a power of ten giving five to ten labels.
        public double Interval
        {
            get { return m_interval; }
            set { m_interval = value; Changed(); }
        }

        internal void Changed()
        {
            if (m_area.Chart != null)
                m_area.Chart.Invalidate();
        }

        private double DataRange(bool low)
        {
            double lo = double.PositiveInfinity, hi = double.NegativeInfinity;
            if (m_area.Chart != null)
                foreach (Series series in m_area.Chart.Series)
                    foreach (DataPoint p in series.Points)
                        if (!p.IsEmpty)
                        {
                            lo = Math.Min(lo, m_fVertical ? p.Y : p.X);
                            hi = Math.Max(hi, m_fVertical ? p.Y : p.X);
                        }
            if (IsStartedFromZero)
            {
                lo = Math.Min(lo, 0);
                hi = Math.Max(hi, 0);
            }
            if (hi <= lo)
                hi = lo + 1;
            return low ? lo : hi;
        }

        internal bool IsVertical { get { return m_fVertical; } }

        public double ValueToPixelPosition(double axisValue)
        {
            RectangleF plot = m_area.Chart.PlotRectangle;
            double ratio = (axisValue - Minimum) / (Maximum - Minimum);
            return m_fVertical ? plot.Bottom - ratio * plot.Height : plot.Left + ratio * plot.Width;
        }

        internal double PixelPositionToValue(double position)
        {
            RectangleF plot = m_area.Chart.PlotRectangle;
            double ratio = m_fVertical ? (plot.Bottom - position) / plot.Height : (position - plot.Left) / plot.Width;
            return Minimum + ratio * (Maximum - Minimum);
        }

        // Axis line, then a tick, grid line and label at every multiple of the interval within the scale.
        internal void PaintScale(Graphics g, Font font)
        {
            RectangleF plot = m_area.Chart.PlotRectangle;
            double min = Minimum, max = Maximum, step = m_interval;
            if (!(step > 0))
            {
                double power = Math.Pow(10, Math.Floor(Math.Log10((max - min) / 5)));
                double ratio = (max - min) / 5 / power;
                step = (ratio < 2 ? 1 : ratio < 5 ? 2 : 5) * power;
            }
            if (m_fVertical)
                g.DrawLine(Pens.Black, plot.Left, plot.Top, plot.Left, plot.Bottom);
            else
                g.DrawLine(Pens.Black, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
            StringFormat format = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center };
            for (double v = Math.Ceiling(min / step) * step; v <= max + step * 1e-9; v += step)
            {
                float pos = (float)ValueToPixelPosition(v);
                string text = v.ToString(LabelStyle.Format);
                if (m_fVertical)
                {
                    if (MajorGrid.Enabled)
                        g.DrawLine(Pens.LightGray, plot.Left, pos, plot.Right, pos);
                    g.DrawLine(Pens.Black, plot.Left - 4, pos, plot.Left, pos);
                    g.DrawString(text, font, Brushes.Black, plot.Left - 5, pos, format);
                }
                else
                {
                    if (MajorGrid.Enabled)
                        g.DrawLine(Pens.LightGray, pos, plot.Top, pos, plot.Bottom);
                    g.DrawLine(Pens.Black, pos, plot.Bottom, pos, plot.Bottom + 4);
                    // The label ends at its tick and is turned Angle degrees up from the horizontal.
                    GraphicsState state = g.Save();
                    g.TranslateTransform(pos, plot.Bottom + 6);
                    g.RotateTransform(-LabelStyle.Angle);
                    g.DrawString(text, font, Brushes.Black, 0, 0, LabelStyle.Angle == 0
                        ? new StringFormat { Alignment = StringAlignment.Center } : format);
                    g.Restore(state);
                }
            }
        }
    }

    public class Grid
    {
        public bool Enabled { get; set; } = true;
    }

    public class LabelStyle
    {
        public int Angle { get; set; }
        public string Format { get; set; } = "";
    }

    public class Cursor
    {
        private readonly Axis m_axis;
        private double m_position = double.NaN;

        public double Interval { get; set; } = 1;
        public Color LineColor { get; set; } = Color.Red;

        internal Cursor(Axis axis) { m_axis = axis; }

        // The cursor takes the axis value under the point, rounded to a multiple of Interval when asked.
        public void SetCursorPixelPosition(PointF point, bool roundToBoundary)
        {
            double v = m_axis.PixelPositionToValue(m_axis.IsVertical ? point.Y : point.X);
            if (roundToBoundary && Interval > 0)
                v = Math.Round(v / Interval) * Interval;
            m_position = v;
            m_axis.Changed();
        }

        internal void Paint(Graphics g, RectangleF plot)
        {
            if (double.IsNaN(m_position))
                return;
            float pos = (float)m_axis.ValueToPixelPosition(m_position);
            using (Pen pen = new Pen(LineColor))
                if (m_axis.IsVertical)
                    g.DrawLine(pen, plot.Left, pos, plot.Right, pos);
                else
                    g.DrawLine(pen, pos, plot.Top, pos, plot.Bottom);
        }
    }

    public class Legend
    {
        public string Name { get; set; }
        public bool Enabled { get; set; } = true;

        public Legend() { }
        public Legend(string name) { Name = name; }
    }

    public class Series
    {
        public string Name { get; set; }
        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public bool IsVisibleInLegend { get; set; } = true;
        public SeriesChartType ChartType { get; set; }
        public ChartValueType XValueType { get; set; }
        public Color Color { get; set; } = Color.Black;
        public DataPointCollection Points { get; }
        internal Chart Chart;

        public Series() { Points = new DataPointCollection(this); }
        public Series(string name) : this() { Name = name; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        private readonly Series m_series;

        internal DataPointCollection(Series series) { m_series = series; }

        public void AddXY(double xValue, double yValue)
        {
            Add(new DataPoint { X = xValue, Y = yValue });
        }

        protected override void InsertItem(int index, DataPoint item)
        {
            base.InsertItem(index, item);
            if (m_series.Chart != null)
                m_series.Chart.Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            if (m_series.Chart != null)
                m_series.Chart.Invalidate();
        }
    }

    public class DataPoint
    {
        /// <summary>
        /// X and Y are internal in this stub, unlike the library's DataPoint, which exposes its
        /// values through the public XValue and YValues properties.
        /// </summary>
        internal double X, Y;
        public bool IsEmpty { get; set; }
    }

    public class ChartGraphics
    {
        public Graphics Graphics { get; }

        internal ChartGraphics(Graphics graphics) { Graphics = graphics; }
    }

    public class ChartPaintEventArgs : EventArgs
    {
        public Chart Chart { get; }
        public ChartGraphics ChartGraphics { get; }

        internal ChartPaintEventArgs(Chart chart, Graphics graphics)
        {
            Chart = chart;
            ChartGraphics = new ChartGraphics(graphics);
        }
    }
}
