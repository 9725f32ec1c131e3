// Stand-in for the TeeChart Pro ActiveX type library (Interop.TeeChart, namespace TeeChart): the E*
// enums, ISeries, ITeeFont and the formatting sub-objects the program sets. Only the members the
// program uses exist; formatting objects keep their values (a change of a text or of a shape's
// bounds marks the chart for a repaint). Colours are OLE colours (0x00BBGGRR) as in the real library.
using System;
using System.Collections.Generic;

namespace TeeChart
{
    #region Enums

    public enum EAxisLabelAlign { alDefault, laDefault }
    public enum EAxisLabelStyle { talValue, talText }
    public enum ECanvas3DPlane { cpX, cpZ }
    public enum EChartObjectShapeStyle { fosRoundRectangle }
    public enum EChartPenStyle { psSolid, psClear, psDashDot, psSmallDots }
    public enum EChartScroll { pmNone, pmHorizontal, pmVertical, pdNone, pdVertical }
    public enum EGradientDirection { gdLeftRight }
    public enum EHorizontalAxis { aBottomAxis }
    public enum ELegendAlignment { laTop }
    public enum EMarkStyle { smsLabel }
    public enum EMouseButton { mbRight }
    public enum EPaletteStyle { psPale, psDonut }
    public enum EPenEndStyle { esFlat, esSquare }
    public enum EPointerStyle { psCircle, psCross }
    public enum EPositionUnits { muPixels }
    public enum ESeriesClass { scLine, scPoint, scArrow, scShape, scColorGrid, scPoint3D, scWaterfall }
    public enum EShapeStyle { chasRectangle, chasCircle, chasVertLine }
    public enum EShapeXYStyle { xysAxis }
    public enum ETeeVertAlign { tvaCenter, tvaBottom, vaCenter }
    public enum ETextAlignment { taCenter, taLeftJustify }
    public enum ETitleAlignment { taCenter, taLeftJustify }
    public enum EVerticalAxis { aLeftAxis, aRightAxis, aBothVertAxis }

    #endregion

    #region Interfaces

    public interface ITeeFont
    {
        bool Bold { get; set; }
        uint Color { get; set; }
        int InterCharSize { get; set; }
        bool Italic { get; set; }
        string Name { get; set; }
        Shadow Shadow { get; }
        int Size { get; set; }
        bool Strikethrough { get; set; }
        bool Underline { get; set; }
    }

    /// <summary>
    /// One chart series. XValues/YValues/ZValues/Labels hold the points (the stand-in's way of
    /// reading them back); the as* views all return the series' one SeriesFormat.
    /// </summary>
    public interface ISeries
    {
        bool Active { get; set; }
        uint Color { get; set; }
        bool ColorEachPoint { get; set; }
        int Count { get; }
        EHorizontalAxis HorizontalAxis { get; set; }
        Marks Marks { get; }
        string Name { get; set; }
        ESeriesClass SeriesType { get; }
        bool ShowInLegend { get; set; }
        EVerticalAxis VerticalAxis { get; set; }
        List<double> XValues { get; }
        List<double> YValues { get; }
        List<double> ZValues { get; }
        List<string> Labels { get; }
        SeriesFormat asArrow { get; }
        SeriesFormat asColorGrid { get; }
        SeriesFormat asLine { get; }
        SeriesFormat asPoint { get; }
        SeriesFormat asPoint3D { get; }
        SeriesFormat asShape { get; }
        SeriesFormat asWaterfall { get; }
        void AddArray(int numPoints, object yArray, object xArray);
        void AddArray(int numPoints, object yArray);
        void AddNullXY(double x, double y, string label);
        void AddXY(double x, double y, string label, uint color);
        double CalcXPos(int valueIndex);
        void Clear();
    }

    #endregion

    #region Formatting sub-objects

    /// <summary>Pen of lines, frames, grids and ticks.</summary>
    public class ChartPen
    {
        public uint Color { get; set; }
        public EPenEndStyle EndStyle { get; set; }
        public EChartPenStyle Style { get; set; }
        public bool Visible { get; set; } = true;
        public int Width { get; set; } = 1;
    }

    public class Shadow
    {
        public uint Color { get; set; }
        public int HorizSize { get; set; }
        public int VertSize { get; set; }
    }

    public class TeeFont : ITeeFont
    {
        public bool Bold { get; set; }
        public uint Color { get; set; }
        public int InterCharSize { get; set; }
        public bool Italic { get; set; }
        public string Name { get; set; } = "Arial";
        public Shadow Shadow { get; } = new Shadow();
        public int Size { get; set; } = 8;
        public bool Strikethrough { get; set; }
        public bool Underline { get; set; }
    }

    public class Gradient
    {
        public EGradientDirection Direction { get; set; }
        public uint EndColor { get; set; }
        public uint MidColor { get; set; }
        public uint StartColor { get; set; }
        public bool Visible { get; set; }
    }

    /// <summary>Lines of text (chart titles, shape text); the indexer reads and replaces a line.</summary>
    public class Strings
    {
        private readonly List<string> lines = new List<string>();
        /// <summary>Called when a line is set, added or cleared: the chart repaints.</summary>
        internal Action Changed = delegate { };

        public string this[int index]
        {
            get { return lines[index]; }
            set
            {
                while (lines.Count <= index)
                    lines.Add(string.Empty);
                lines[index] = value;
                Changed();
            }
        }

        public int Count { get { return lines.Count; } }
        public void Add(object text) { lines.Add(Convert.ToString(text)); Changed(); }
        public void Clear() { lines.Clear(); Changed(); }
        public string get_ControlDefault(int index) { return lines[index]; }
    }

    /// <summary>Header, SubHeader, Footer and SubFooter.</summary>
    public class Title
    {
        public ETitleAlignment Alignment { get; set; }
        public TeeFont Font { get; } = new TeeFont();
        public Strings Text { get; } = new Strings();
        public bool Visible { get; set; } = true;
    }

    public class AxisTitle
    {
        public int Angle { get; set; }
        public string Caption { get; set; } = string.Empty;
        public TeeFont Font { get; } = new TeeFont();
        public bool Visible { get; set; } = true;
    }

    public class AxisLabel
    {
        public double Value { get; set; }
        public string Text { get; set; }
        public TeeFont Font { get; } = new TeeFont();
    }

    /// <summary>Axis labels; Add gives custom labels at chosen values, drawn instead of the automatic ones.</summary>
    public class AxisLabels
    {
        internal readonly List<AxisLabel> Items = new List<AxisLabel>();

        public AxisLabel this[int index] { get { return Items[index]; } }
        public void Add(double value, string text) { Items.Add(new AxisLabel { Value = value, Text = text }); }
        public void Clear() { Items.Clear(); }
        public int Count() { return Items.Count; }
        public EAxisLabelAlign Align { get; set; }
        public int Angle { get; set; }
        public bool Automatic { get; set; } = true;
        public TeeFont Font { get; } = new TeeFont();
        public bool OnAxis { get; set; } = true;
        public EAxisLabelStyle Style { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class Marks
    {
        public int Angle { get; set; }
        public ChartPen Arrow { get; } = new ChartPen();
        public int ArrowLength { get; set; }
        public uint BackColor { get; set; } = 0xFFFFFF;
        public bool Clip { get; set; }
        public uint Color { get; set; }
        public ITeeFont Font { get; } = new TeeFont();
        public ChartPen Frame { get; } = new ChartPen();
        public Gradient Gradient { get; } = new Gradient();
        public bool Multiline { get; set; }
        public uint ShadowColor { get; set; }
        public int ShadowSize { get; set; }
        public EChartObjectShapeStyle ShapeStyle { get; set; }
        public EMarkStyle Style { get; set; }
        public int Transparency { get; set; }
        public bool Transparent { get; set; }
        public bool Visible { get; set; }
    }

    public class Pointer
    {
        public int HorizontalSize { get; set; } = 2;
        public ChartPen Pen { get; } = new ChartPen();
        public EPointerStyle Style { get; set; }
        public int VerticalSize { get; set; } = 2;
        public bool Visible { get; set; } = true;
    }

    /// <summary>
    /// What the as* views of a series (asLine, asPoint, asPoint3D, asArrow, asShape, asColorGrid,
    /// asWaterfall) carry, joined in one class: each view shows the members set through it.
    /// </summary>
    public class SeriesFormat
    {
        private readonly ISeries series;
        private double x0, x1, y0, y1;
        /// <summary>Called when the shape's bounds change: the chart repaints.</summary>
        internal Action Changed = delegate { };

        public SeriesFormat(ISeries series) { this.series = series; }

        // asLine, asPoint, asPoint3D, asArrow
        public bool ClickableLine { get; set; }
        public bool Dark3D { get; set; }
        public ChartPen LinePen { get; } = new ChartPen();
        public Pointer Pointer { get; } = new Pointer();
        public ChartPen Pen { get; } = new ChartPen();
        public int ArrowHeight { get; set; } = 4;
        public int ArrowWidth { get; set; } = 4;

        // asShape: the rectangle (X0,Y0)-(X1,Y1) in axis values
        public ETextAlignment Alignment { get; set; }
        public TeeFont Font { get; } = new TeeFont();
        public EShapeStyle Style { get; set; }
        public Strings Text { get; } = new Strings();
        public bool Transparent { get; set; }
        public ETeeVertAlign VertAlign { get; set; }
        public double X0 { get { return x0; } set { x0 = value; Changed(); } }
        public double X1 { get { return x1; } set { x1 = value; Changed(); } }
        public EShapeXYStyle XYStyle { get; set; }
        public double Y0 { get { return y0; } set { y0 = value; Changed(); } }
        public double Y1 { get { return y1; } set { y1 = value; Changed(); } }

        // asColorGrid, asWaterfall
        public ECanvas3DPlane DrawPlane3D { get; set; }
        public bool DotFrame { get; set; }
        public double PaletteMin { get; set; }
        public double PaletteStep { get; set; }
        public int PaletteSteps { get; set; }
        public EPaletteStyle PaletteStyle { get; set; }
        public uint[] CustomPalette { get; private set; }
        public ChartPen SideLines { get; } = new ChartPen();
        public bool SmoothBitmap { get; set; }
        public bool SmoothPalette { get; set; }
        public bool UseColorRange { get; set; }
        public bool UsePalette { get; set; }
        public bool UsePaletteMin { get; set; }
        public bool Waterfall { get; set; }
        public ChartPen WaterLines { get; } = new ChartPen();
        public bool WireFrame { get; set; }

        /// <summary>An arrow is two points: its start, then its end (the end carries the label).</summary>
        public void AddArrow(double x0, double y0, double x1, double y1, string label, uint color)
        {
            series.AddXY(x0, y0, string.Empty, color);
            series.AddXY(x1, y1, label, color);
        }

        /// <summary>Replaces the points with the parallel arrays (any numeric element type).</summary>
        public void AddArrayXYZ(object xArray, object yArray, object zArray)
        {
            double[] x = Series.ToDoubles(xArray), y = Series.ToDoubles(yArray), z = Series.ToDoubles(zArray);
            ((Series)series).SetPoints(x, y, z, Math.Min(x.Length, Math.Min(y.Length, z.Length)));
        }

        public void AddCustomPalette(uint[] colors) { CustomPalette = colors; }
    }

    #endregion
}
