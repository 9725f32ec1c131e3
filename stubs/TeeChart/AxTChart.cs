// Stand-in for the TeeChart Pro ActiveX chart control (AxInterop.TeeChart: AxTeeChart.AxTChart and its
// event classes). Mono has no ActiveX, so this is a plain double-buffered WinForms control: it keeps
// the series (TeeChart.Series) and axes the program sets, converts between axis values and pixels
// from its size, raises OnMouseDown, OnGetSeriesMark and OnTimer, saves and loads its series in a
// text format of its own (not the real .tee format), and paints the visible series plainly.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TeeChart;

namespace AxTeeChart
{
    #region Events

    public delegate void ITChartEvents_OnGetSeriesMarkEventHandler(object sender, ITChartEvents_OnGetSeriesMarkEvent e);
    public delegate void ITChartEvents_OnMouseDownEventHandler(object sender, ITChartEvents_OnMouseDownEvent e);

    /// <summary>Asks for the text of one point's mark; the handler may replace markText.</summary>
    public class ITChartEvents_OnGetSeriesMarkEvent
    {
        public ITChartEvents_OnGetSeriesMarkEvent(int seriesIndex, int valueIndex, string markText)
        {
            this.seriesIndex = seriesIndex;
            this.valueIndex = valueIndex;
            this.markText = markText;
        }

        public int seriesIndex;
        public int valueIndex;
        public string markText;
    }

    /// <summary>x and y are the pixel position of the pointer in the chart (Axis.X.CalcPosPoint gives the value).</summary>
    public class ITChartEvents_OnMouseDownEvent
    {
        public ITChartEvents_OnMouseDownEvent(MouseButtons button, int x, int y)
        {
            this.button = button;
            this.x = x;
            this.y = y;
        }

        public MouseButtons button;
        public int x;
        public int y;
    }

    #endregion

    #region Chart sub-objects

    /// <summary>One axis (Left, Right, Bottom or DepthTop). With Automatic on, the range follows the data.</summary>
    public class Axis
    {
        private readonly AxTChart owner;
        internal readonly string Key;

        public Axis(AxTChart owner, string key)
        {
            this.owner = owner;
            Key = key;
        }

        public bool Automatic { get; set; } = true;
        public bool AutomaticMaximum { get; set; } = true;
        public bool AutomaticMinimum { get; set; } = true;
        public ChartPen AxisPen { get; } = new ChartPen();
        public ChartPen GridPen { get; } = new ChartPen { Color = 0x808080 };
        public double Increment { get; set; }
        public bool Inverted { get; set; }
        public AxisLabels Labels { get; } = new AxisLabels();
        public double Maximum { get; set; }
        public double Minimum { get; set; }
        public ChartPen MinorGrid { get; } = new ChartPen { Visible = false };
        public int MinorTickCount { get; set; }
        public int MinorTickLength { get; set; }
        public ChartPen MinorTicks { get; } = new ChartPen();
        public bool Otherside { get; set; }
        public int TickLength { get; set; }
        public bool TickOnLabelsOnly { get; set; }
        public ChartPen Ticks { get; } = new ChartPen();
        public AxisTitle Title { get; } = new AxisTitle();
        public int TitleSize { get; set; }
        public bool Visible { get; set; } = true;

        /// <summary>Fixes the range and turns the automatic range off.</summary>
        public void SetMinMax(double min, double max)
        {
            // As TeeChart, the smaller of the two is the minimum (the spectrum chart passes them top first).
            Minimum = Math.Min(min, max);
            Maximum = Math.Max(min, max);
            Automatic = AutomaticMinimum = AutomaticMaximum = false;
            owner.Changed();
        }

        private bool Horizontal { get { return Key == "Bottom"; } }

        /// <summary>The range drawn: Minimum/Maximum, or the data's range where automatic.</summary>
        internal void GetRange(out double min, out double max)
        {
            min = Minimum;
            max = Maximum;
            double dataMin, dataMax;
            if ((Automatic || AutomaticMinimum || AutomaticMaximum) && owner.DataRange(Key, out dataMin, out dataMax))
            {
                if (Automatic || AutomaticMinimum)
                    min = dataMin;
                if (Automatic || AutomaticMaximum)
                    max = dataMax;
            }
            if (!(max > min))
                max = min + 1;
        }

        /// <summary>Pixel (x for the bottom axis, y otherwise) of an axis value.</summary>
        public int CalcPosValue(double value)
        {
            double min, max;
            GetRange(out min, out max);
            Rectangle plot = owner.PlotArea();
            double f = (value - min) / (max - min);
            if (Inverted)
                f = 1 - f;
            double pixel = Horizontal ? plot.Left + f * plot.Width : plot.Bottom - f * plot.Height;
            return (int)Math.Round(Math.Max(-1e6, Math.Min(1e6, pixel)));
        }

        /// <summary>Axis value at a pixel; the inverse of CalcPosValue.</summary>
        public double CalcPosPoint(int pixel)
        {
            double min, max;
            GetRange(out min, out max);
            Rectangle plot = owner.PlotArea();
            double f = Horizontal ? (pixel - plot.Left) / (double)Math.Max(1, plot.Width) : (plot.Bottom - pixel) / (double)Math.Max(1, plot.Height);
            if (Inverted)
                f = 1 - f;
            return min + f * (max - min);
        }
    }

    public class Axes
    {
        public Axes(AxTChart owner)
        {
            Left = new Axis(owner, "Left");
            Right = new Axis(owner, "Right") { Visible = false };
            Bottom = new Axis(owner, "Bottom");
            DepthTop = new Axis(owner, "DepthTop") { Visible = false };
        }

        public Axis Left { get; }
        public Axis Right { get; }
        public Axis Bottom { get; }
        public Axis DepthTop { get; }
        public bool DrawAxesBeforeSeries { get; set; } = true;
        public bool Visible { get; set; } = true;
    }

    public class Aspect
    {
        public int Chart3DPercent { get; set; }
        public bool View3D { get; set; }
    }

    public class ChartEnvironment
    {
        public bool MouseWheelScroll { get; set; }
    }

    public class ChartPanel
    {
        /// <summary>Margins are percentages of the control's width/height.</summary>
        public int MarginBottom { get; set; } = 3;
        public int MarginLeft { get; set; } = 3;
        public int MarginRight { get; set; } = 3;
        public int MarginTop { get; set; } = 3;
        public uint Color { get; set; } = 0xF0F0F0;
    }

    public class Symbol
    {
        public int Width { get; set; }
    }

    public class Legend
    {
        public ELegendAlignment Alignment { get; set; }
        public bool CustomPosition { get; set; }
        public TeeFont Font { get; } = new TeeFont();
        public bool FontSeriesColor { get; set; }
        public int Left { get; set; }
        public EPositionUnits PositionUnits { get; set; }
        public Symbol Symbol { get; } = new Symbol();
        public int Top { get; set; }
        public bool Visible { get; set; }
    }

    /// <summary>
    /// Enable and MouseButton only keep their values. Dragging with the mouse never scrolls the
    /// axes here, as it does in TeeChart.
    /// </summary>
    public class ChartScroll
    {
        public EChartScroll Enable { get; set; }
        public EMouseButton MouseButton { get; set; }
    }

    public class Wall
    {
        public uint Color { get; set; }
        public Gradient Gradient { get; } = new Gradient();
        public int Size { get; set; }
        public bool Transparent { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class Walls
    {
        public Wall Back { get; } = new Wall();
        public uint BackColor { get; set; } = 0xFFFFFF;
        public Wall Bottom { get; } = new Wall();
        public Wall Left { get; } = new Wall();
        public bool Visible { get; set; } = true;
    }

    public class Zoom
    {
        public bool Enable { get; set; }
    }

    public class NativeExport
    {
        private readonly AxTChart owner;

        public NativeExport(AxTChart owner) { this.owner = owner; }

        public void SaveToFile(string fileName, bool includeData) { owner.SaveToFile(fileName, includeData); }
    }

    public class Export
    {
        public Export(AxTChart owner) { asNative = new NativeExport(owner); }

        public NativeExport asNative { get; }
    }

    public class Import
    {
        private readonly AxTChart owner;

        public Import(AxTChart owner) { this.owner = owner; }

        public void LoadFromFile(string fileName) { owner.LoadFromFile(fileName); }
    }

    #endregion

    public class AxTChart : Control
    {
        private readonly List<Series> series = new List<Series>();
        private readonly Timer chartTimer = new Timer();
        /// <summary>Repaints at most every 50 ms after data changed (data may come from any thread).</summary>
        private readonly Timer repaintTimer = new Timer { Interval = 50 };
        private volatile bool dirty;
        private int timerInterval;
        private bool timerEnabled;

        public AxTChart()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            Axis = new Axes(this);
            Export = new Export(this);
            Import = new Import(this);
            chartTimer.Tick += (s, e) => OnTimer?.Invoke(this, EventArgs.Empty);
            repaintTimer.Tick += (s, e) =>
            {
                if (dirty)
                {
                    dirty = false;
                    Invalidate();
                }
            };
            repaintTimer.Start();
            foreach (Title title in Titles().Values)
                title.Text.Changed = Changed;
            MouseDown += (s, e) => OnMouseDown?.Invoke(this, new ITChartEvents_OnMouseDownEvent(e.Button, e.X, e.Y));
        }

        public event ITChartEvents_OnGetSeriesMarkEventHandler OnGetSeriesMark;
        public new event ITChartEvents_OnMouseDownEventHandler OnMouseDown;
        // Declared for the program's handlers; never raised, as the stand-in does not scroll.
#pragma warning disable CS0067
        public event EventHandler OnScroll;
#pragma warning restore CS0067
        public event EventHandler OnTimer;

        public Aspect Aspect { get; } = new Aspect();
        public Axes Axis { get; }
        public bool ClipPoints { get; set; } = true;
        public ChartEnvironment Environment { get; } = new ChartEnvironment();
        public Export Export { get; }
        public Title Footer { get; } = new Title();
        public ChartPen Frame { get; } = new ChartPen();
        public Title Header { get; } = new Title();
        public Import Import { get; }
        public Legend Legend { get; } = new Legend();
        public ChartPanel Panel { get; } = new ChartPanel();
        public ChartScroll Scroll { get; } = new ChartScroll();
        public Title SubFooter { get; } = new Title();
        public Title SubHeader { get; } = new Title();
        public Walls Walls { get; } = new Walls();
        public Zoom Zoom { get; } = new Zoom();

        public int SeriesCount { get { return series.Count; } }

        /// <summary>OnTimer is raised every TimerInterval ms while TimerEnabled is set and the interval is above 0.</summary>
        public int TimerInterval
        {
            get { return timerInterval; }
            set
            {
                timerInterval = value;
                UpdateTimer();
            }
        }

        public bool TimerEnabled
        {
            get { return timerEnabled; }
            set
            {
                timerEnabled = value;
                UpdateTimer();
            }
        }

        private void UpdateTimer()
        {
            if (timerInterval > 0)
                chartTimer.Interval = timerInterval;
            chartTimer.Enabled = timerEnabled && timerInterval > 0;
        }

        /// <summary>Appends a series of the class at the end (index SeriesCount - 1).</summary>
        public void AddSeries(ESeriesClass seriesClass)
        {
            series.Add(new Series(this, seriesClass));
            Changed();
        }

        /// <summary>Removes a series; the later ones move down one index.</summary>
        public void RemoveSeries(int seriesIndex)
        {
            series.RemoveAt(seriesIndex);
            Changed();
        }

        public ISeries Series(int seriesIndex)
        {
            return series[seriesIndex];
        }

        internal void Changed()
        {
            dirty = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                chartTimer.Dispose();
                repaintTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Ranges and layout

        /// <summary>Data range of the active series on an axis: X for Bottom, Z for DepthTop, else Y (Z for colour grids).</summary>
        internal bool DataRange(string axis, out double min, out double max)
        {
            min = double.MaxValue;
            max = double.MinValue;
            foreach (Series s in series.ToArray())
            {
                if (!s.Active || s.SeriesType == ESeriesClass.scShape)
                    continue;
                if (axis == "Left" && s.VerticalAxis == EVerticalAxis.aRightAxis || axis == "Right" && s.VerticalAxis == EVerticalAxis.aLeftAxis)
                    continue;
                List<double> values = axis == "Bottom" ? s.XValues : axis == "DepthTop" || s.SeriesType == ESeriesClass.scColorGrid ? s.ZValues : s.YValues;
                lock (s.Sync)
                {
                    for (int i = 0; i < values.Count; i++)
                    {
                        if (s.Nulls[i] || double.IsNaN(values[i]) || double.IsInfinity(values[i]))
                            continue;
                        min = Math.Min(min, values[i]);
                        max = Math.Max(max, values[i]);
                    }
                }
            }
            return min <= max;
        }

        /// <summary>The area inside the axes: the control less the panel margins, titles and label space.</summary>
        internal Rectangle PlotArea()
        {
            // The space for axis labels and titles is a fixed number of pixels (45, 18 or 16)
            // rather than measured from the text, as TeeChart does. Long labels can therefore
            // overlap the panel edge.
            int left = Width * Panel.MarginLeft / 100 + (Axis.Left.Visible && Axis.Left.Labels.Visible ? 45 : 5);
            int right = Width * Panel.MarginRight / 100 + (Axis.Right.Visible && Axis.Right.Labels.Visible ? 45 : 5);
            int top = Height * Panel.MarginTop / 100 + TitleHeight(Header) + TitleHeight(SubHeader) + 5;
            int bottom = Height * Panel.MarginBottom / 100 + TitleHeight(Footer) + TitleHeight(SubFooter) + (Axis.Bottom.Visible && Axis.Bottom.Labels.Visible ? 18 : 5);
            return new Rectangle(left, top, Math.Max(1, Width - left - right), Math.Max(1, Height - top - bottom));
        }

        private static int TitleHeight(Title title)
        {
            return title.Visible && title.Text.Count > 0 ? 16 : 0;
        }

        #endregion

        #region Painting

        private static Color Ole(uint color)
        {
            return ColorTranslator.FromOle((int)(color & 0xFFFFFF));
        }

        private Font MakeFont(ITeeFont font)
        {
            try
            {
                return new Font(font.Name, Math.Max(1, font.Size), font.Bold ? FontStyle.Bold : FontStyle.Regular);
            }
            catch (ArgumentException)
            {
                return new Font(FontFamily.GenericSansSerif, 8);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Ole(Panel.Color));
            Rectangle plot = PlotArea();
            if (Walls.Visible && !Walls.Back.Transparent)
            {
                using (var brush = new SolidBrush(Ole(Walls.BackColor)))
                    g.FillRectangle(brush, plot);
            }
            DrawTitle(g, Header, 0, true);
            DrawTitle(g, SubHeader, TitleHeight(Header), true);
            DrawTitle(g, SubFooter, 0, false);
            DrawTitle(g, Footer, TitleHeight(SubFooter), false);
            if (Axis.Visible)
            {
                DrawAxis(g, Axis.Bottom, plot);
                DrawAxis(g, Axis.Left, plot);
                DrawAxis(g, Axis.Right, plot);
            }
            // Series are always clipped to the plot area, whatever ClipPoints holds. TeeChart lets
            // points draw outside the axes when ClipPoints is false.
            g.SetClip(plot);
            for (int i = 0; i < series.Count; i++)
            {
                if (series[i].Active)
                    DrawSeries(g, series[i], i, plot);
            }
            g.ResetClip();
        }

        private void DrawTitle(Graphics g, Title title, int offset, bool top)
        {
            if (TitleHeight(title) == 0)
                return;
            var lines = new List<string>();
            for (int i = 0; i < title.Text.Count; i++)
                lines.Add(title.Text[i]);
            using (Font font = MakeFont(title.Font))
            using (var brush = new SolidBrush(Ole(title.Font.Color)))
            {
                // All lines of a title are joined into one line of text here. TeeChart draws each
                // line of a multi-line title on its own line.
                string text = string.Join(" ", lines);
                SizeF size = g.MeasureString(text, font);
                float x = title.Alignment == ETitleAlignment.taLeftJustify ? 5 : (Width - size.Width) / 2;
                float y = top ? Height * Panel.MarginTop / 100 + offset : Height - Height * Panel.MarginBottom / 100 - offset - 16;
                g.DrawString(text, font, brush, x, y);
            }
        }

        private void DrawAxis(Graphics g, Axis axis, Rectangle plot)
        {
            if (!axis.Visible)
                return;
            bool horizontal = axis.Key == "Bottom";
            double min, max;
            axis.GetRange(out min, out max);
            var labels = new List<AxisLabel>(axis.Labels.Items);
            if (labels.Count == 0)
            {
                double step = axis.Increment > 0 && (max - min) / axis.Increment <= 50 ? axis.Increment : (max - min) / 10;
                for (double v = min; v <= max + step / 1000; v += step)
                    labels.Add(new AxisLabel { Value = v, Text = v.ToString("0.###") });
            }
            // Only the axis line, a dotted grid and the labels are drawn. Axis titles, ticks,
            // minor ticks and minor grid are not, and the axis line takes the label font colour
            // instead of AxisPen, unlike TeeChart.
            using (var gridPen = new System.Drawing.Pen(Ole(axis.GridPen.Color)) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot })
            using (var axisPen = new System.Drawing.Pen(Ole(axis.Labels.Font.Color)))
            using (Font font = MakeFont(axis.Labels.Font))
            using (var brush = new SolidBrush(Ole(axis.Labels.Font.Color)))
            {
                if (horizontal)
                    g.DrawLine(axisPen, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
                else
                    g.DrawLine(axisPen, axis.Key == "Left" ? plot.Left : plot.Right, plot.Top, axis.Key == "Left" ? plot.Left : plot.Right, plot.Bottom);
                foreach (AxisLabel label in labels)
                {
                    if (label.Value < min || label.Value > max)
                        continue;
                    int p = axis.CalcPosValue(label.Value);
                    if (axis.GridPen.Visible && axis.Key != "Right")
                    {
                        if (horizontal)
                            g.DrawLine(gridPen, p, plot.Top, p, plot.Bottom);
                        else
                            g.DrawLine(gridPen, plot.Left, p, plot.Right, p);
                    }
                    if (!axis.Labels.Visible)
                        continue;
                    SizeF size = g.MeasureString(label.Text, font);
                    if (horizontal)
                        g.DrawString(label.Text, font, brush, p - size.Width / 2, plot.Bottom + 2);
                    else if (axis.Key == "Left")
                        g.DrawString(label.Text, font, brush, plot.Left - size.Width - 2, p - size.Height / 2);
                    else
                        g.DrawString(label.Text, font, brush, plot.Right + 2, p - size.Height / 2);
                }
            }
        }

        private void DrawSeries(Graphics g, Series s, int index, Rectangle plot)
        {
            double[] x, y, z;
            bool[] nulls;
            string[] labels;
            lock (s.Sync)
            {
                x = s.XValues.ToArray();
                y = s.YValues.ToArray();
                z = s.ZValues.ToArray();
                nulls = s.Nulls.ToArray();
                labels = s.Labels.ToArray();
            }
            Axis vertical = s.VerticalAxis == EVerticalAxis.aRightAxis ? Axis.Right : Axis.Left;
            Color color = Ole(s.Color);
            using (var pen = new System.Drawing.Pen(color, Math.Max(1, s.asLine.LinePen.Width)))
            using (var brush = new SolidBrush(color))
            {
                switch (s.SeriesType)
                {
                    case ESeriesClass.scLine:
                        var line = new List<Point>();
                        for (int i = 0; i <= x.Length; i++)
                        {
                            if (i < x.Length && !nulls[i])
                            {
                                line.Add(new Point(Axis.Bottom.CalcPosValue(x[i]), vertical.CalcPosValue(y[i])));
                                continue;
                            }
                            if (line.Count > 1)
                                g.DrawLines(pen, line.ToArray());
                            line.Clear();
                        }
                        break;
                    // Each pair of consecutive points becomes a plain line. No arrowhead is drawn,
                    // unlike TeeChart's arrow series.
                    case ESeriesClass.scArrow:
                        for (int i = 0; i + 1 < x.Length; i += 2)
                            g.DrawLine(pen, Axis.Bottom.CalcPosValue(x[i]), vertical.CalcPosValue(y[i]), Axis.Bottom.CalcPosValue(x[i + 1]), vertical.CalcPosValue(y[i + 1]));
                        break;
                    // For any style other than a vertical line, only the shape's text is drawn.
                    // TeeChart also fills and frames the shape itself.
                    case ESeriesClass.scShape:
                        SeriesFormat shape = s.asShape;
                        int px = Axis.Bottom.CalcPosValue(shape.X0);
                        if (shape.Style == EShapeStyle.chasVertLine)
                        {
                            g.DrawLine(pen, px, plot.Top, px, plot.Bottom);
                        }
                        else
                        {
                            // Each line of the text inside the rectangle (X0,Y0)-(X1,Y1), from its upper edge
                            // down (up to its lower edge with tvaBottom), left-justified or centred.
                            int px1 = Axis.Bottom.CalcPosValue(shape.X1), py0 = vertical.CalcPosValue(shape.Y0), py1 = vertical.CalcPosValue(shape.Y1);
                            using (Font font = MakeFont(shape.Font))
                            using (var text = new SolidBrush(Ole(shape.Font.Color)))
                            {
                                float top = shape.VertAlign == ETeeVertAlign.tvaBottom ? Math.Max(py0, py1) - shape.Text.Count * font.GetHeight(g) : Math.Min(py0, py1);
                                for (int i = 0; i < shape.Text.Count; i++)
                                {
                                    SizeF size = g.MeasureString(shape.Text[i], font);
                                    g.DrawString(shape.Text[i], font, text, shape.Alignment == ETextAlignment.taLeftJustify ? Math.Min(px, px1) : (px + px1 - size.Width) / 2, top);
                                    top += font.GetHeight(g);
                                }
                            }
                        }
                        break;
                    // Each point becomes a 3-by-3-pixel square in a fixed colour ramp. TeeChart's
                    // colour grid fills whole cells between neighbouring points.
                    case ESeriesClass.scColorGrid:
                        // Cells at (X, Z), shaded by Y between its lowest and highest value.
                        double low = y.Length > 0 ? y.Min() : 0, high = y.Length > 0 ? y.Max() : 1;
                        for (int i = 0; i < x.Length; i++)
                        {
                            int level = high > low ? (int)(255 * (y[i] - low) / (high - low)) : 0;
                            using (var cell = new SolidBrush(Color.FromArgb(level, level / 2, 255 - level)))
                                g.FillRectangle(cell, Axis.Bottom.CalcPosValue(x[i]) - 1, vertical.CalcPosValue(z[i]) - 1, 3, 3);
                        }
                        break;
                    // Any other series class is shown as 3-by-3-pixel squares at its non-null
                    // points, not in the form TeeChart gives that class.
                    default:
                        for (int i = 0; i < x.Length; i++)
                        {
                            if (!nulls[i])
                                g.FillRectangle(brush, Axis.Bottom.CalcPosValue(x[i]) - 1, vertical.CalcPosValue(y[i]) - 1, 3, 3);
                        }
                        break;
                }
            }
            if (s.Marks.Visible)
                DrawMarks(g, s, index, x, y, nulls, labels, vertical);
        }

        /// <summary>Each point's mark shows its label (or Y value) as returned by OnGetSeriesMark; empty marks are not drawn.</summary>
        private void DrawMarks(Graphics g, Series s, int index, double[] x, double[] y, bool[] nulls, string[] labels, Axis vertical)
        {
            using (Font font = MakeFont(s.Marks.Font))
            using (var brush = new SolidBrush(Ole(s.Marks.Font.Color)))
            using (var back = new SolidBrush(Ole(s.Marks.BackColor)))
            {
                for (int i = 0; i < x.Length; i++)
                {
                    if (nulls[i])
                        continue;
                    var args = new ITChartEvents_OnGetSeriesMarkEvent(index, i, labels[i].Length > 0 ? labels[i] : y[i].ToString("0.##"));
                    OnGetSeriesMark?.Invoke(this, args);
                    if (string.IsNullOrEmpty(args.markText))
                        continue;
                    SizeF size = g.MeasureString(args.markText, font);
                    // The mark is placed above its point with no connecting arrow line. TeeChart
                    // draws an arrow of ArrowLength from the point to the mark.
                    float left = Axis.Bottom.CalcPosValue(x[i]) - size.Width / 2, top = vertical.CalcPosValue(y[i]) - size.Height - Math.Max(0, s.Marks.ArrowLength / 3);
                    if (!s.Marks.Transparent)
                        g.FillRectangle(back, left, top, size.Width, size.Height);
                    g.DrawString(args.markText, font, brush, left, top);
                }
            }
        }

        #endregion

        #region Native file

        // Text format of the stand-in: "T<tab>title<tab>line count" + lines, "A<tab>axis<tab>min<tab>max<tab>increment<tab>automatic",
        // "S<tab>class<tab>active<tab>colour<tab>point count<tab>name" + "x<tab>y<tab>z<tab>null<tab>label" per point.

        internal void SaveToFile(string fileName, bool includeData)
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            using (var w = new StreamWriter(fileName))
            {
                w.WriteLine("AxTChart stand-in 1");
                foreach (KeyValuePair<string, Title> t in Titles())
                {
                    w.WriteLine("T\t{0}\t{1}", t.Key, t.Value.Text.Count);
                    for (int i = 0; i < t.Value.Text.Count; i++)
                        w.WriteLine(OneLine(t.Value.Text[i]));
                }
                foreach (Axis a in new[] { Axis.Left, Axis.Right, Axis.Bottom, Axis.DepthTop })
                    w.WriteLine(string.Format(c, "A\t{0}\t{1:R}\t{2:R}\t{3:R}\t{4}", a.Key, a.Minimum, a.Maximum, a.Increment, a.Automatic));
                foreach (Series s in series.ToArray())
                {
                    lock (s.Sync)
                    {
                        int count = includeData ? s.XValues.Count : 0;
                        w.WriteLine("S\t{0}\t{1}\t{2}\t{3}\t{4}", s.SeriesType, s.Active, s.Color, count, OneLine(s.Name));
                        for (int i = 0; i < count; i++)
                            w.WriteLine(string.Format(c, "{0:R}\t{1:R}\t{2:R}\t{3}\t{4}", s.XValues[i], s.YValues[i], s.ZValues[i], s.Nulls[i], OneLine(s.Labels[i])));
                    }
                }
            }
        }

        /// <summary>
        /// Loads a file written by SaveToFile: titles, axis ranges and series. A series of the same
        /// class at the same index is kept (with its formatting) and gets the file's points.
        /// </summary>
        internal void LoadFromFile(string fileName)
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            string[] lines = File.ReadAllLines(fileName);
            Dictionary<string, Title> titles = Titles();
            int seriesIndex = 0;
            for (int n = 1; n < lines.Length; n++)
            {
                string[] f = lines[n].Split('\t');
                if (f[0] == "T")
                {
                    Title title = titles[f[1]];
                    title.Text.Clear();
                    int count = int.Parse(f[2], c);
                    for (int i = 0; i < count; i++)
                        title.Text.Add(lines[++n]);
                }
                else if (f[0] == "A")
                {
                    Axis a = new[] { Axis.Left, Axis.Right, Axis.Bottom, Axis.DepthTop }.First(x => x.Key == f[1]);
                    a.Minimum = double.Parse(f[2], c);
                    a.Maximum = double.Parse(f[3], c);
                    a.Increment = double.Parse(f[4], c);
                    a.Automatic = bool.Parse(f[5]);
                }
                else if (f[0] == "S")
                {
                    var type = (ESeriesClass)Enum.Parse(typeof(ESeriesClass), f[1]);
                    if (seriesIndex < series.Count && series[seriesIndex].SeriesType != type)
                        series.RemoveRange(seriesIndex, series.Count - seriesIndex);
                    if (seriesIndex == series.Count)
                        series.Add(new Series(this, type));
                    Series s = series[seriesIndex++];
                    s.Active = bool.Parse(f[2]);
                    s.Color = uint.Parse(f[3], c);
                    s.Name = f[5];
                    s.Clear();
                    int count = int.Parse(f[4], c);
                    for (int i = 0; i < count; i++)
                    {
                        string[] p = lines[++n].Split(new[] { '\t' }, 5);
                        s.Add(double.Parse(p[0], c), double.Parse(p[1], c), double.Parse(p[2], c), p[4], bool.Parse(p[3]));
                    }
                }
            }
            if (seriesIndex < series.Count)
                series.RemoveRange(seriesIndex, series.Count - seriesIndex);
            Changed();
        }

        private Dictionary<string, Title> Titles()
        {
            return new Dictionary<string, Title> { { "Header", Header }, { "SubHeader", SubHeader }, { "Footer", Footer }, { "SubFooter", SubFooter } };
        }

        private static string OneLine(string text)
        {
            return (text ?? string.Empty).Replace('\r', ' ').Replace('\n', ' ').Replace('\t', ' ');
        }

        #endregion
    }
}
