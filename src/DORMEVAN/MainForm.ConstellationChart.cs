/*
 * Sets up two TeeChart ActiveX charts on the main form: a constellation plot and a phase-tree
 * plot. Constellation_TeeChart_Initialize(chart) and Phase_Tree_TeeChart_Initialize(chart) each
 * place a chart on the form and give it a flat look with hand-set axis ranges, so the scale never
 * follows the data. The parameterless Constellation_TeeChart_Initialize builds the constellation
 * chart. It styles tchConstellation, names it, wires its mark, mouse, timer and scroll events,
 * moves it into the second diagram panel, titles it, and then adds five series through
 * Add_Series_to_Constellation_TeeChart. That helper appends a series and then sets up whichever
 * series is last, so each series' index and name depend on the order of the calls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Common;

namespace DORMEVAN
{
    public partial class MainForm : Form
    {
        #region Constellation
        /// <summary>
        /// Applies the constellation styling to the chart passed in. It does not remove existing
        /// series. It clears the header, subheader, footer and subfooter texts, so any header text
        /// must be added after this call or it is wiped.
        /// </summary>
        private void Constellation_TeeChart_Initialize(AxTeeChart.AxTChart _TeeChart)
        {
            // AxHost wrappers throw when their properties are used before the underlying ActiveX
            // control exists, so the chart is added to the form's controls before any property is
            // set.
            this.Controls.Add(_TeeChart);

            _TeeChart.Aspect.View3D = false;
            _TeeChart.Aspect.Chart3DPercent = 100;

            // The outer frame pen is fully described but hidden, so showing a one-pixel solid
            // frame needs only Visible changed.
            _TeeChart.Frame.EndStyle = TeeChart.EPenEndStyle.esSquare;
            _TeeChart.Frame.Style = TeeChart.EChartPenStyle.psSolid;
            _TeeChart.Frame.Visible = false;
            _TeeChart.Frame.Width = 1;

            // The back wall is opaque and has no gradient, so the plot area behind the grid is one
            // solid fill.
            _TeeChart.Walls.Back.Gradient.Visible = false;
            _TeeChart.Walls.Back.Size = 1;
            _TeeChart.Walls.Back.Transparent = false;
            _TeeChart.Walls.Back.Visible = true;
            _TeeChart.Walls.Visible = true;

            // Side margins of 11 against top and bottom margins of 1 narrow the plot area sideways
            // more than vertically.
            _TeeChart.Panel.MarginTop = 1;
            _TeeChart.Panel.MarginBottom = 1;
            _TeeChart.Panel.MarginLeft = 11;
            _TeeChart.Panel.MarginRight = 11;

            // Axes and grid are painted first, so data points and lines are drawn over the grid
            // lines and not hidden by them.
            _TeeChart.Axis.DrawAxesBeforeSeries = true;

            _TeeChart.Axis.Visible = true;

            _TeeChart.Axis.Left.GridPen.EndStyle = TeeChart.EPenEndStyle.esSquare;
            _TeeChart.Axis.Left.GridPen.Style = TeeChart.EChartPenStyle.psSolid;
            _TeeChart.Axis.Left.GridPen.Visible = true;
            _TeeChart.Axis.Left.GridPen.Width = 1;

            _TeeChart.Axis.Left.MinorGrid.EndStyle = TeeChart.EPenEndStyle.esSquare;
            // The minor grid is dotted so it stays lighter than the solid major grid set just
            // above.
            _TeeChart.Axis.Left.MinorGrid.Style = TeeChart.EChartPenStyle.psSmallDots;
            _TeeChart.Axis.Left.MinorGrid.Visible = true;
            _TeeChart.Axis.Left.MinorGrid.Width = 1;

            // Four minor ticks split each major step into five parts; with the increment of 300
            // set below, minor grid lines fall every 60 units.
            _TeeChart.Axis.Left.MinorTickCount = 4;

            _TeeChart.Axis.Left.Ticks.EndStyle = TeeChart.EPenEndStyle.esSquare;
            _TeeChart.Axis.Left.Ticks.Style = TeeChart.EChartPenStyle.psSolid;
            _TeeChart.Axis.Left.Ticks.Visible = true;
            _TeeChart.Axis.Left.Ticks.Width = 1;

            _TeeChart.Axis.Left.TickLength = 4;

            _TeeChart.Axis.Left.MinorTicks.EndStyle = TeeChart.EPenEndStyle.esSquare;
            _TeeChart.Axis.Left.MinorTicks.Style = TeeChart.EChartPenStyle.psSolid;
            _TeeChart.Axis.Left.MinorTicks.Visible = true;
            _TeeChart.Axis.Left.MinorTicks.Width = 1;

            _TeeChart.Axis.Left.MinorTickLength = 2;

            _TeeChart.Axis.Left.AxisPen.EndStyle = TeeChart.EPenEndStyle.esSquare;
            _TeeChart.Axis.Left.AxisPen.Style = TeeChart.EChartPenStyle.psSolid;
            _TeeChart.Axis.Left.AxisPen.Visible = true;
            _TeeChart.Axis.Left.AxisPen.Width = 1;

            // All three automatic flags are off, so the left axis keeps the SetMinMax range
            // whatever values are plotted; turning any of them back on would let TeeChart rescale
            // to the data.
            _TeeChart.Axis.Left.Automatic = false;
            _TeeChart.Axis.Left.AutomaticMaximum = false;
            _TeeChart.Axis.Left.AutomaticMinimum = false;
            // -1500 to 1500 in steps of 300 gives 3000 / 300 + 1 = 11 labelled values: -1500,
            // -1200, ..., 0, ..., 1500.
            _TeeChart.Axis.Left.SetMinMax(-1500, 1500);
            _TeeChart.Axis.Left.Increment = 300;

            // The title is visible but its caption is empty, so it shows no text.
            _TeeChart.Axis.Left.Title.Caption = String.Empty;
            _TeeChart.Axis.Left.Title.Visible = true;
            _TeeChart.Axis.Left.TitleSize = 0;

            _TeeChart.Axis.Left.Labels.Angle = 0;
            _TeeChart.Axis.Left.Labels.Align = TeeChart.EAxisLabelAlign.laDefault;
            _TeeChart.Axis.Left.Labels.OnAxis = true;
            _TeeChart.Axis.Left.Labels.Style = TeeChart.EAxisLabelStyle.talValue;
            _TeeChart.Axis.Left.Labels.Visible = true;
            _TeeChart.Axis.Left.Otherside = false;
            // Major ticks are drawn only where a label is printed, which keeps them on the
            // 300-unit steps.
            _TeeChart.Axis.Left.TickOnLabelsOnly = true;
            _TeeChart.Axis.Left.Inverted = false;
            _TeeChart.Axis.Left.Visible = true;

            _TeeChart.Axis.Bottom.GridPen.EndStyle = TeeChart.EPenEndStyle.esSquare;
            _TeeChart.Axis.Bottom.GridPen.Style = TeeChart.EChartPenStyle.psSolid;
            _TeeChart.Axis.Bottom.GridPen.Visible = true;
            _TeeChart.Axis.Bottom.GridPen.Width = 1;

            _TeeChart.Axis.Bottom.MinorGrid.EndStyle = TeeChart.EPenEndStyle.esSquare;
            _TeeChart.Axis.Bottom.MinorGrid.Style = TeeChart.EChartPenStyle.psSmallDots;
            _TeeChart.Axis.Bottom.MinorGrid.Visible = true;
            _TeeChart.Axis.Bottom.MinorGrid.Width = 1;

            _TeeChart.Axis.Bottom.MinorTickCount = 4;

            _TeeChart.Axis.Bottom.Ticks.EndStyle = TeeChart.EPenEndStyle.esSquare;
            _TeeChart.Axis.Bottom.Ticks.Style = TeeChart.EChartPenStyle.psSolid;
            _TeeChart.Axis.Bottom.Ticks.Visible = true;
            _TeeChart.Axis.Bottom.Ticks.Width = 1;

            _TeeChart.Axis.Bottom.TickLength = 4;

            _TeeChart.Axis.Bottom.MinorTicks.EndStyle = TeeChart.EPenEndStyle.esSquare;
            _TeeChart.Axis.Bottom.MinorTicks.Style = TeeChart.EChartPenStyle.psSolid;
            _TeeChart.Axis.Bottom.MinorTicks.Visible = true;
            _TeeChart.Axis.Bottom.MinorTicks.Width = 1;

            _TeeChart.Axis.Bottom.MinorTickLength = 2;

            _TeeChart.Axis.Bottom.AxisPen.EndStyle = TeeChart.EPenEndStyle.esSquare;
            _TeeChart.Axis.Bottom.AxisPen.Style = TeeChart.EChartPenStyle.psSolid;
            _TeeChart.Axis.Bottom.AxisPen.Visible = true;
            _TeeChart.Axis.Bottom.AxisPen.Width = 1;

            // The bottom axis repeats the left axis range and increment, so a given distance
            // stands for the same value on both axes.
            _TeeChart.Axis.Bottom.Automatic = false;
            _TeeChart.Axis.Bottom.AutomaticMaximum = false;
            _TeeChart.Axis.Bottom.AutomaticMinimum = false;
            _TeeChart.Axis.Bottom.SetMinMax(-1500, 1500);
            _TeeChart.Axis.Bottom.Increment = 300;

            _TeeChart.Axis.Bottom.Title.Caption = String.Empty;
            _TeeChart.Axis.Bottom.Title.Visible = false;
            _TeeChart.Axis.Bottom.TitleSize = 0;

            _TeeChart.Axis.Bottom.Labels.Angle = 0;
            _TeeChart.Axis.Bottom.Labels.Align = TeeChart.EAxisLabelAlign.laDefault;
            _TeeChart.Axis.Bottom.Labels.OnAxis = true;
            _TeeChart.Axis.Bottom.Labels.Style = TeeChart.EAxisLabelStyle.talValue;
            _TeeChart.Axis.Bottom.Labels.Visible = true;
            _TeeChart.Axis.Bottom.Otherside = false;
            _TeeChart.Axis.Bottom.TickOnLabelsOnly = true;
            _TeeChart.Axis.Bottom.Inverted = false;
            _TeeChart.Axis.Bottom.Visible = true;

            // The header is cleared and centred here; the parameterless initializer adds its text
            // afterwards.
            _TeeChart.Header.Text.Clear();
            _TeeChart.Header.Alignment = TeeChart.ETitleAlignment.taCenter;
            _TeeChart.Header.Visible = true;

            _TeeChart.SubHeader.Text.Clear();
            _TeeChart.SubHeader.Visible = false;

            _TeeChart.Footer.Text.Clear();
            _TeeChart.Footer.Visible = false;

            _TeeChart.SubFooter.Text.Clear();
            _TeeChart.SubFooter.Visible = false;

            // Scrolling is off, so the right mouse button setting matters only if scrolling is
            // enabled later. With zoom also off, the user cannot move the view away from the fixed
            // range.
            _TeeChart.Scroll.Enable = TeeChart.EChartScroll.pmNone;
            _TeeChart.Scroll.MouseButton = TeeChart.EMouseButton.mbRight;

            _TeeChart.Zoom.Enable = false;

            // Points outside the axis range are clipped to the plot area instead of being drawn
            // over the margins.
            _TeeChart.ClipPoints = true;

            // The interval is stored but the timer stays off, so the OnTimer handler wired in the
            // parameterless initializer runs only after TimerEnabled is set to true.
            _TeeChart.TimerInterval = 20000;
            _TeeChart.TimerEnabled = false;
        }

        /// <summary>
        /// Appends one series of the given class and configures it through index SeriesCount - 1,
        /// which is the series just added. _Property is ignored for scLine, unboxed as
        /// EPointerStyle for scPoint and as EShapeStyle for scShape. Unboxing null or a different
        /// enum type throws, so point and shape calls need the matching boxed enum. Any other
        /// series class matches no case and adds nothing.
        /// </summary>
        private void Add_Series_to_Constellation_TeeChart(AxTeeChart.AxTChart _TeeChart, TeeChart.ESeriesClass _seriesClass, object _Property)
        {
            switch (_seriesClass)
            {
                case TeeChart.ESeriesClass.scLine:
                    _TeeChart.AddSeries(TeeChart.ESeriesClass.scLine);

                    // The pointer is hidden, so only the connecting line is drawn; the circle
                    // style takes effect only if Pointer.Visible is turned on.
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.Pointer.Visible = false;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.Pointer.Style = TeeChart.EPointerStyle.psCircle;
                    // With ClickableLine on, a click on a line segment counts as a click on the
                    // series, not only a click on a point.
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.ClickableLine = true;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.Dark3D = false;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.LinePen.Style = TeeChart.EChartPenStyle.psSolid;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.LinePen.EndStyle = TeeChart.EPenEndStyle.esFlat;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.LinePen.Visible = true;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.LinePen.Width = 1;

                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Active = true;
                    // ColorTranslator.ToOle packs the colour as 0x00BBGGRR. For example, (0, 108,
                    // 255) becomes 0x00FF6C00 = 16739328, which is cast to uint for the ActiveX
                    // property.
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Color = (uint)System.Drawing.ColorTranslator.ToOle(Color.FromArgb(0, 108, 255));
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).HorizontalAxis = TeeChart.EHorizontalAxis.aBottomAxis;
                    // The name uses the new series' index. On an empty chart the first line series
                    // gets index 0 and is named "ConstellationSeries0".
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Name = "ConstellationSeries" + (_TeeChart.SeriesCount - 1);
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).ShowInLegend = false;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).VerticalAxis = TeeChart.EVerticalAxis.aLeftAxis;
                    break;

                case TeeChart.ESeriesClass.scPoint:
                    _TeeChart.AddSeries(TeeChart.ESeriesClass.scPoint);

                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint.Dark3D = false;
                    // The pointer shape comes straight from _Property. The two calls in the
                    // parameterless initializer pass psCross and psCircle.
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint.Pointer.Style = (TeeChart.EPointerStyle)_Property;
                    // These are the defaults: no outline and a 3x3 pointer. The block below
                    // replaces them for every style except psCircle.
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint.Pointer.Pen.Visible = false;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint.Pointer.HorizontalSize = 3;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint.Pointer.VerticalSize = 3;

                    // For a non-circle style such as psCross, the pointer grows to 10x10 and gets
                    // a visible 2-pixel outline whose colour comes from the numeric literal below.
                    // A psCircle series keeps the small 3x3 marker with no outline.
                    if ((TeeChart.EPointerStyle)_Property != TeeChart.EPointerStyle.psCircle)
                    {
                        _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint.Pointer.Pen.Visible = true;
                        _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint.Pointer.Pen.Width = 2;
                        _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint.Pointer.HorizontalSize = 10;
                        _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint.Pointer.VerticalSize = 10;
                        _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint.Pointer.Pen.Color = Convert.ToUInt32(9922797);
                    }

                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Active = true;
                    // Point series take their colour from Constant.ConstellationChartSeriesColor,
                    // while line series use the inline RGB value above.
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Color = Constant.ConstellationChartSeriesColor;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).HorizontalAxis = TeeChart.EHorizontalAxis.aBottomAxis;
                    // Index-based naming here too. In the parameterless initializer the psCross
                    // series lands at index 1 ("ConstellationPoints1") and the psCircle series at
                    // index 3 ("ConstellationPoints3").
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Name = "ConstellationPoints" + (_TeeChart.SeriesCount - 1);
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).ShowInLegend = false;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).VerticalAxis = TeeChart.EVerticalAxis.aLeftAxis;

                    // The marks are fully styled here, but Marks.Visible is set to false further
                    // down, so this styling shows only if something turns the marks on.
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Angle = 0;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Arrow.EndStyle = TeeChart.EPenEndStyle.esSquare;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Arrow.Style = TeeChart.EChartPenStyle.psSolid;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Arrow.Visible = true;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Arrow.Width = 2;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.ArrowLength = 30;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Clip = true;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Frame.EndStyle = TeeChart.EPenEndStyle.esSquare;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Frame.Style = TeeChart.EChartPenStyle.psSolid;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Frame.Visible = false;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Frame.Width = 1;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Font.InterCharSize = 0;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Font.Shadow.HorizSize = 0;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Font.Shadow.VertSize = 0;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Font.Strikethrough = false;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Font.Underline = false;
                    // The mark background is a left-to-right gradient running from white through
                    // the mid colour to the end colour set below.
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Gradient.Direction = TeeChart.EGradientDirection.gdLeftRight;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Gradient.Visible = true;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Multiline = false;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.ShadowSize = 1;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.ShapeStyle = TeeChart.EChartObjectShapeStyle.fosRoundRectangle;
                    // smsLabel makes each mark show the point's label text, not its value.
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Style = TeeChart.EMarkStyle.smsLabel;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Transparency = 10;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Transparent = false;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Visible = false;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Arrow.Color = (uint)System.Drawing.ColorTranslator.ToOle(Color.FromArgb(128, 255, 128));
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.BackColor = (uint)System.Drawing.ColorTranslator.ToOle(Color.FromArgb(255, 255, 255));
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Color = (uint)System.Drawing.ColorTranslator.ToOle(Color.FromArgb(255, 255, 255));
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Font.Color = (uint)System.Drawing.ColorTranslator.ToOle(Color.FromArgb(0, 0, 0));
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Font.Shadow.Color = (uint)System.Drawing.ColorTranslator.ToOle(Color.FromArgb(192, 192, 192));
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Frame.Color = (uint)System.Drawing.ColorTranslator.ToOle(Color.FromArgb(255, 255, 255));
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Gradient.StartColor = (uint)System.Drawing.ColorTranslator.ToOle(Color.FromArgb(255, 255, 255));
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Gradient.MidColor = (uint)System.Drawing.ColorTranslator.ToOle(Color.FromArgb(128, 255, 128));
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Gradient.EndColor = (uint)System.Drawing.ColorTranslator.ToOle(Color.FromArgb(128, 255, 255));
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.ShadowColor = (uint)System.Drawing.ColorTranslator.ToOle(Color.FromArgb(192, 192, 192));
                    break;

                case TeeChart.ESeriesClass.scShape:
                    // The shape series stays inactive while it is configured and is switched on
                    // after the style-specific block.
                    _TeeChart.AddSeries(TeeChart.ESeriesClass.scShape);
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Active = false;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).ColorEachPoint = false;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).HorizontalAxis = TeeChart.EHorizontalAxis.aBottomAxis;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Visible = false;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).ShowInLegend = false;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).VerticalAxis = TeeChart.EVerticalAxis.aLeftAxis;

                    // Only the rectangle style gets alignment, pen, transparency, colour and the
                    // fixed name. Any other shape style keeps TeeChart defaults and stays unnamed.
                    if ((TeeChart.EShapeStyle)_Property == TeeChart.EShapeStyle.chasRectangle)
                    {
                        _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Alignment = TeeChart.ETextAlignment.taLeftJustify;
                        _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Pen.Color = (uint)System.Drawing.ColorTranslator.ToOle(Color.FromArgb(255, 255, 0));
                        _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Pen.Visible = false;
                        _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Pen.Width = 1;
                        _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Style = TeeChart.EShapeStyle.chasRectangle;
                        // The fill is transparent and the pen is hidden just above.
                        _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Transparent = true;
                        _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.VertAlign = TeeChart.ETeeVertAlign.vaCenter;
                        // xysAxis places the shape's corner coordinates in axis units, so the
                        // rectangle is positioned in the same -1500 to 1500 space as the plotted
                        // points.
                        _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.XYStyle = TeeChart.EShapeXYStyle.xysAxis;
                        // ToOle already returns an int, so Convert.ToInt32 leaves the value
                        // unchanged before the uint cast.
                        _TeeChart.Series(_TeeChart.SeriesCount - 1).Color = (uint)Convert.ToInt32(ColorTranslator.ToOle(Color.FromArgb(237, 104, 151)));
                        // Every rectangle shape series gets this same name, so a second call would
                        // create two series with the same name.
                        _TeeChart.Series(_TeeChart.SeriesCount - 1).Name = "MarkerOfConstellation";
                    }

                    // This runs for every shape style, so the series ends up active even if the
                    // rectangle block was skipped.
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Active = true;
                    break;
            }
        }

        /// <summary>
        /// Adds exactly one shape series of rectangle style, the marker series, to the chart passed
        /// in.
        /// </summary>
        private void Add_Display_Areas_Series_to_Constellation_TeeChart(AxTeeChart.AxTChart _TeeChart)
        {
            Add_Series_to_Constellation_TeeChart(_TeeChart, TeeChart.ESeriesClass.scShape, TeeChart.EShapeStyle.chasRectangle);
        }

        /// <summary>
        /// Builds tchConstellation in a set order. First comes the styling, which clears the
        /// header. Then the name, event wiring, panel placement and header text. Last come the
        /// series.
        /// </summary>
        private void Constellation_TeeChart_Initialize()
        {
            Constellation_TeeChart_Initialize(tchConstellation);

            // The chart's Name is the enum member's name as a string, and the same string is used
            // for the header text below.
            tchConstellation.Name = Constant.DigitalDemodulationChartType.Constellation.ToString();

            // Each run of this method attaches the handlers again, so running it twice would make
            // each event call its handler twice.
            tchConstellation.OnGetSeriesMark += new AxTeeChart.ITChartEvents_OnGetSeriesMarkEventHandler(tchConstellation_OnGetSeriesMark);
            tchConstellation.OnMouseDown += new AxTeeChart.ITChartEvents_OnMouseDownEventHandler(tchConstellation_OnMouseDown);
            tchConstellation.OnTimer += new EventHandler(tchConstellation_OnTimer);
            tchConstellation.OnScroll += new EventHandler(tchConstellation_OnScroll);

            // A Windows Forms control has only one parent, so adding it to this panel removes it
            // from the form's own Controls, where the styling step put it.
            pnlDiagramDisplay[1].Controls.Add(tchConstellation);
            // The header text is added only after the styling call has cleared the header, so it
            // survives.
            tchConstellation.Header.Text.Add(Constant.DigitalDemodulationChartType.Constellation.ToString());

            // On a chart with no series, these calls create indices 0 to 4: a line at 0, crosses
            // at 1, a line at 2, circles at 3 and the marker rectangle at 4. Reordering the calls
            // changes every index and name.
            Add_Series_to_Constellation_TeeChart(tchConstellation, TeeChart.ESeriesClass.scLine, null);
            Add_Series_to_Constellation_TeeChart(tchConstellation, TeeChart.ESeriesClass.scPoint, TeeChart.EPointerStyle.psCross);

            Add_Series_to_Constellation_TeeChart(tchConstellation, TeeChart.ESeriesClass.scLine, null);
            Add_Series_to_Constellation_TeeChart(tchConstellation, TeeChart.ESeriesClass.scPoint, TeeChart.EPointerStyle.psCircle);

            // The marker rectangle is added last, after both line and point pairs.
            Add_Display_Areas_Series_to_Constellation_TeeChart(tchConstellation);
        }
        #endregion

        #region Phase Tree
        /// <summary>
        /// Applies the phase-tree styling: the same flat look as the constellation chart, but with
        /// a much larger vertical range, a 0-based horizontal range, a visible footer and vertical
        /// scrolling. No events or series are set up here.
        /// </summary>
        private void Phase_Tree_TeeChart_Initialize(AxTeeChart.AxTChart _TeeChart)
        {
            // As with the constellation chart, the chart is put on the form before any AxHost
            // property is touched.
            this.Controls.Add(_TeeChart);

            _TeeChart.Aspect.View3D = false;
            _TeeChart.Aspect.Chart3DPercent = 100;

            _TeeChart.Frame.EndStyle = TeeChart.EPenEndStyle.esSquare;
            _TeeChart.Frame.Style = TeeChart.EChartPenStyle.psSolid;
            _TeeChart.Frame.Visible = false;
            _TeeChart.Frame.Width = 1;

            _TeeChart.Walls.Back.Gradient.Visible = false;
            _TeeChart.Walls.Back.Size = 1;
            _TeeChart.Walls.Back.Transparent = false;
            _TeeChart.Walls.Back.Visible = true;
            _TeeChart.Walls.Visible = true;

            // These margins are much smaller than the constellation chart's, so the plot area
            // fills more of the control.
            _TeeChart.Panel.MarginTop = 2;
            _TeeChart.Panel.MarginBottom = 2;
            _TeeChart.Panel.MarginLeft = 1;
            _TeeChart.Panel.MarginRight = 3;

            _TeeChart.Axis.DrawAxesBeforeSeries = true;

            _TeeChart.Axis.Visible = true;

            _TeeChart.Axis.Left.GridPen.EndStyle = TeeChart.EPenEndStyle.esSquare;
            _TeeChart.Axis.Left.GridPen.Style = TeeChart.EChartPenStyle.psSolid;
            _TeeChart.Axis.Left.GridPen.Visible = true;
            _TeeChart.Axis.Left.GridPen.Width = 1;

            _TeeChart.Axis.Left.MinorGrid.EndStyle = TeeChart.EPenEndStyle.esSquare;
            _TeeChart.Axis.Left.MinorGrid.Style = TeeChart.EChartPenStyle.psSmallDots;
            _TeeChart.Axis.Left.MinorGrid.Visible = true;
            _TeeChart.Axis.Left.MinorGrid.Width = 1;

            _TeeChart.Axis.Left.MinorTickCount = 4;

            _TeeChart.Axis.Left.Ticks.EndStyle = TeeChart.EPenEndStyle.esSquare;
            _TeeChart.Axis.Left.Ticks.Style = TeeChart.EChartPenStyle.psSolid;
            _TeeChart.Axis.Left.Ticks.Visible = true;
            _TeeChart.Axis.Left.Ticks.Width = 1;

            _TeeChart.Axis.Left.TickLength = 4;

            _TeeChart.Axis.Left.MinorTicks.EndStyle = TeeChart.EPenEndStyle.esSquare;
            _TeeChart.Axis.Left.MinorTicks.Style = TeeChart.EChartPenStyle.psSolid;
            _TeeChart.Axis.Left.MinorTicks.Visible = true;
            _TeeChart.Axis.Left.MinorTicks.Width = 1;

            _TeeChart.Axis.Left.MinorTickLength = 2;

            _TeeChart.Axis.Left.AxisPen.EndStyle = TeeChart.EPenEndStyle.esSquare;
            _TeeChart.Axis.Left.AxisPen.Style = TeeChart.EChartPenStyle.psSolid;
            _TeeChart.Axis.Left.AxisPen.Visible = true;
            _TeeChart.Axis.Left.AxisPen.Width = 1;

            _TeeChart.Axis.Left.Automatic = false;
            _TeeChart.Axis.Left.AutomaticMaximum = false;
            _TeeChart.Axis.Left.AutomaticMinimum = false;
            // -20000 to 20000 in steps of 4000 gives 40000 / 4000 + 1 = 11 labels. With four minor
            // ticks, minor grid lines fall every 800 units.
            _TeeChart.Axis.Left.SetMinMax(-20000, 20000);
            _TeeChart.Axis.Left.Increment = 4000;

            _TeeChart.Axis.Left.Title.Caption = String.Empty;
            _TeeChart.Axis.Left.Title.Visible = true;
            // The title font is italic and coloured, but the caption is empty, so the styling
            // shows only once a caption is set.
            _TeeChart.Axis.Left.Title.Font.Italic = true;
            _TeeChart.Axis.Left.Title.Font.Color = (uint)System.Drawing.ColorTranslator.ToOle(Color.FromArgb(0, 128, 255));
            _TeeChart.Axis.Left.TitleSize = 0;

            _TeeChart.Axis.Left.Labels.Angle = 0;
            _TeeChart.Axis.Left.Labels.Align = TeeChart.EAxisLabelAlign.laDefault;
            _TeeChart.Axis.Left.Labels.OnAxis = true;
            _TeeChart.Axis.Left.Labels.Style = TeeChart.EAxisLabelStyle.talValue;
            _TeeChart.Axis.Left.Labels.Visible = true;
            _TeeChart.Axis.Left.Otherside = false;
            _TeeChart.Axis.Left.TickOnLabelsOnly = true;
            _TeeChart.Axis.Left.Inverted = false;
            _TeeChart.Axis.Left.Visible = true;

            _TeeChart.Axis.Bottom.GridPen.EndStyle = TeeChart.EPenEndStyle.esSquare;
            _TeeChart.Axis.Bottom.GridPen.Style = TeeChart.EChartPenStyle.psSolid;
            _TeeChart.Axis.Bottom.GridPen.Visible = true;
            _TeeChart.Axis.Bottom.GridPen.Width = 1;

            _TeeChart.Axis.Bottom.MinorGrid.EndStyle = TeeChart.EPenEndStyle.esSquare;
            _TeeChart.Axis.Bottom.MinorGrid.Style = TeeChart.EChartPenStyle.psSmallDots;
            _TeeChart.Axis.Bottom.MinorGrid.Visible = true;
            _TeeChart.Axis.Bottom.MinorGrid.Width = 1;

            _TeeChart.Axis.Bottom.MinorTickCount = 4;

            _TeeChart.Axis.Bottom.Ticks.EndStyle = TeeChart.EPenEndStyle.esSquare;
            _TeeChart.Axis.Bottom.Ticks.Style = TeeChart.EChartPenStyle.psSolid;
            _TeeChart.Axis.Bottom.Ticks.Visible = true;
            _TeeChart.Axis.Bottom.Ticks.Width = 1;

            _TeeChart.Axis.Bottom.TickLength = 4;

            _TeeChart.Axis.Bottom.MinorTicks.EndStyle = TeeChart.EPenEndStyle.esSquare;
            _TeeChart.Axis.Bottom.MinorTicks.Style = TeeChart.EChartPenStyle.psSolid;
            _TeeChart.Axis.Bottom.MinorTicks.Visible = true;
            _TeeChart.Axis.Bottom.MinorTicks.Width = 1;

            _TeeChart.Axis.Bottom.MinorTickLength = 2;

            _TeeChart.Axis.Bottom.AxisPen.EndStyle = TeeChart.EPenEndStyle.esSquare;
            _TeeChart.Axis.Bottom.AxisPen.Style = TeeChart.EChartPenStyle.psSolid;
            _TeeChart.Axis.Bottom.AxisPen.Visible = true;
            _TeeChart.Axis.Bottom.AxisPen.Width = 1;

            _TeeChart.Axis.Bottom.Automatic = false;
            _TeeChart.Axis.Bottom.AutomaticMaximum = false;
            _TeeChart.Axis.Bottom.AutomaticMinimum = false;
            // 0 to 1001 in steps of 100 labels 0, 100, ..., 1000, which is 11 values. The maximum
            // of 1001 leaves one unit of room past the last label.
            _TeeChart.Axis.Bottom.SetMinMax(0, 1001);
            _TeeChart.Axis.Bottom.Increment = 100;

            _TeeChart.Axis.Bottom.Title.Caption = String.Empty;
            _TeeChart.Axis.Bottom.Title.Visible = false;
            _TeeChart.Axis.Bottom.TitleSize = 0;

            _TeeChart.Axis.Bottom.Labels.Angle = 0;
            _TeeChart.Axis.Bottom.Labels.Align = TeeChart.EAxisLabelAlign.laDefault;
            _TeeChart.Axis.Bottom.Labels.OnAxis = true;
            _TeeChart.Axis.Bottom.Labels.Style = TeeChart.EAxisLabelStyle.talValue;
            _TeeChart.Axis.Bottom.Labels.Visible = true;
            _TeeChart.Axis.Bottom.Otherside = false;
            _TeeChart.Axis.Bottom.TickOnLabelsOnly = true;
            _TeeChart.Axis.Bottom.Inverted = false;
            _TeeChart.Axis.Bottom.Visible = true;

            _TeeChart.Header.Text.Clear();
            _TeeChart.Header.Alignment = TeeChart.ETitleAlignment.taCenter;
            _TeeChart.Header.Visible = true;

            _TeeChart.SubHeader.Text.Clear();
            _TeeChart.SubHeader.Visible = false;

            _TeeChart.Footer.Text.Clear();
            // Unlike the constellation chart, the footer is visible. Its text is cleared, so it
            // shows nothing until text is added.
            _TeeChart.Footer.Visible = true;

            _TeeChart.SubFooter.Text.Clear();
            _TeeChart.SubFooter.Visible = false;

            // The user can drag the vertical range with the right mouse button while the
            // horizontal range stays fixed. Because automatic scaling is off, a drag leaves the
            // left axis away from -20000 to 20000 until the range is set again.
            _TeeChart.Scroll.Enable = TeeChart.EChartScroll.pmVertical;
            _TeeChart.Scroll.MouseButton = TeeChart.EMouseButton.mbRight;

            _TeeChart.Zoom.Enable = false;

            _TeeChart.ClipPoints = true;

            // The timer has no interval and stays disabled.
            _TeeChart.TimerInterval = 0;
            _TeeChart.TimerEnabled = false;
        }
        #endregion
    }
}
