/*
 * Sets up two TeeChart ActiveX charts on the main form, one for EVM and one for the eye diagram.
 * Each parameterless Initialize method first configures its chart control, then names it, places
 * it in pnlDiagramDisplay[1], adds a header title and creates its series through a helper. Each
 * helper appends one series and then configures the newest one through Series(SeriesCount - 1).
 * Color, name and axis come from the series position or trace index, so the order in which series
 * are created decides how each one looks and which axis it uses.
 */
using System;
using System.Windows.Forms;
using AxTeeChart;
using TeeChart;
using Common;

namespace DORMEVAN
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Appends one series of the given class and configures it through Series(SeriesCount - 1),
        /// the series AddSeries just appended. That index is re-read on every statement, so nothing
        /// else may add or remove a series while a branch runs. Only scLine, scPoint and scShape
        /// are handled, and any other class adds nothing. _Property is read only by the shape
        /// branch, so line and point calls can pass null.
        /// </summary>
        private void Add_Series_to_EVM_TeeChart(AxTChart _TeeChart, ESeriesClass _seriesClass, object _Property)
        {
            if (_seriesClass == ESeriesClass.scLine)
            {
                _TeeChart.AddSeries(ESeriesClass.scLine);

                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.ClickableLine = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.Dark3D = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.LinePen.Style = EChartPenStyle.psSolid;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.LinePen.EndStyle = EPenEndStyle.esFlat;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.LinePen.Visible = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.LinePen.Width = 1;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Active = true;
                // Color and Name come from Constant arrays at the new series' position. Both
                // arrays therefore need an entry for every position a line series can take. For
                // example, the second series created (index 1) gets element [1] of each array, and
                // a position past either array's end throws IndexOutOfRangeException.
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Color = Constant.EVMChartSeriesColor[_TeeChart.SeriesCount - 1];
                _TeeChart.Series(_TeeChart.SeriesCount - 1).HorizontalAxis = EHorizontalAxis.aBottomAxis;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Name = Constant.EVMChartSeriesName[_TeeChart.SeriesCount - 1];
                // EVM series never appear in the legend.
                _TeeChart.Series(_TeeChart.SeriesCount - 1).ShowInLegend = false;
                // Only the series at position 0 goes on the left axis, and every later line series
                // goes on the right axis. With the creation order in EVM_TeeChart_Initialize,
                // series 0 uses the left scale and series 1 uses the right, so the two traces can
                // be scaled separately.
                _TeeChart.Series(_TeeChart.SeriesCount - 1).VerticalAxis = ((_TeeChart.SeriesCount - 1 == 0) ? EVerticalAxis.aLeftAxis : EVerticalAxis.aRightAxis);
            }
            else if (_seriesClass == ESeriesClass.scPoint)
            {
                _TeeChart.AddSeries(ESeriesClass.scPoint);

                _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint.Dark3D = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint.Pointer.Style = EPointerStyle.psCircle;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint.Pointer.Pen.Visible = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Active = true;
                // All point series share the single ConstellationChartSeriesColor instead of a
                // position-indexed color. Name still indexes EVMChartSeriesName by position, so
                // the same bounds rule applies.
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Color = Constant.ConstellationChartSeriesColor;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).HorizontalAxis = EHorizontalAxis.aBottomAxis;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Name = Constant.EVMChartSeriesName[_TeeChart.SeriesCount - 1];
                _TeeChart.Series(_TeeChart.SeriesCount - 1).ShowInLegend = false;
                // aBothVertAxis ties the points to both vertical axes rather than to one side.
                _TeeChart.Series(_TeeChart.SeriesCount - 1).VerticalAxis = EVerticalAxis.aBothVertAxis;
                // The marks settings from here to the end of the branch shape the point labels.
                // Marks are made visible with the label style, so each point shows its label in a
                // rounded box with a left-to-right gradient. Color values are written as raw
                // integers.
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Angle = 0;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Arrow.EndStyle = EPenEndStyle.esSquare;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Arrow.Style = EChartPenStyle.psSolid;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Arrow.Visible = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Arrow.Width = 2;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.ArrowLength = 30;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Clip = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Frame.EndStyle = EPenEndStyle.esSquare;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Frame.Style = EChartPenStyle.psSolid;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Frame.Visible = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Frame.Width = 1;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Font.InterCharSize = 0;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Font.Shadow.HorizSize = 0;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Font.Shadow.VertSize = 0;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Font.Strikethrough = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Font.Underline = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Gradient.Direction = EGradientDirection.gdLeftRight;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Gradient.Visible = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Multiline = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.ShadowSize = 1;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.ShapeStyle = EChartObjectShapeStyle.fosRoundRectangle;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Style = EMarkStyle.smsLabel;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Transparency = 10;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Transparent = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Visible = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Arrow.Color = 0x80FF80;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.BackColor = 0xFFFFFF;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Color = 0xFFFFFF;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Font.Color = 0x000000;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Font.Shadow.Color = 0xC0C0C0;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Frame.Color = 0xFFFFFF;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Gradient.StartColor = 0xFFFFFF;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Gradient.MidColor = 0x80FF80;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Gradient.EndColor = 0xFFFF80;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.ShadowColor = 0xC0C0C0;
            }
            else if (_seriesClass == ESeriesClass.scShape)
            {
                _TeeChart.AddSeries(ESeriesClass.scShape);

                // The shape series stays inactive while its properties are set and is switched on
                // only at the end of this branch.
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Active = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).ColorEachPoint = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).HorizontalAxis = EHorizontalAxis.aBottomAxis;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Visible = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).ShowInLegend = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).VerticalAxis = EVerticalAxis.aLeftAxis;
                // This unboxes _Property, so it must hold a boxed EShapeStyle. Null throws
                // NullReferenceException and a boxed value of another type throws
                // InvalidCastException. Any other style skips this block, and the series is still
                // activated with only the common settings above.
                if ((EShapeStyle)_Property == EShapeStyle.chasRectangle)
                {
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Alignment = ETextAlignment.taLeftJustify;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Pen.Color = 0x00FFFF;
                    // The pen is hidden and the shape is transparent, so the rectangle is drawn
                    // with neither an outline nor a fill.
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Pen.Visible = false;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Pen.Width = 1;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Style = EShapeStyle.chasRectangle;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Transparent = true;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.VertAlign = ETeeVertAlign.vaCenter;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.XYStyle = EShapeXYStyle.xysAxis;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Color = 0x9768ED;
                    // The name is "PARAMOFEVM" plus the series position. With the creation order
                    // in EVM_TeeChart_Initialize, the two rectangle series sit at positions 2 and
                    // 3 and are named "PARAMOFEVM2" and "PARAMOFEVM3".
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Name = "PARAMOFEVM" + (_TeeChart.SeriesCount - 1);
                }
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Active = true;
            }
        }
        /// <summary>
        /// Passes chasRectangle boxed as _Property so the shape branch runs its rectangle setup.
        /// Each call appends another rectangle series.
        /// </summary>
        private void Add_Display_Areas_Series_to_EVM_TeeChart(AxTChart _TeeChart)
        {
            Add_Series_to_EVM_TeeChart(_TeeChart, ESeriesClass.scShape, EShapeStyle.chasRectangle);
        }
        private void EVM_TeeChart_Initialize()
        {
            // Initialize chart
            EVM_TeeChart_Initialize(this.tchEVM);

            // The control name is the enum member's text, the same string used for the header
            // below.
            this.tchEVM.Name = Constant.DigitalDemodulationChartType.EVM.ToString();
            // Handlers are attached with +=, so each call of this method adds another subscription
            // to each event.
            this.tchEVM.OnGetSeriesMark += new ITChartEvents_OnGetSeriesMarkEventHandler(this.tchEVM_OnGetSeriesMark);
            this.tchEVM.OnMouseDown += new ITChartEvents_OnMouseDownEventHandler(this.tchEVM_OnMouseDown);
            this.tchEVM.OnScroll += new EventHandler(this.tchEVM_OnScroll);
            // The EVM chart goes into the same panel, pnlDiagramDisplay[1], that
            // Eye_TeeChart_Initialize uses for the eye chart.
            this.pnlDiagramDisplay[1].Controls.Add(this.tchEVM);

            // The title is added only after the chart-level setup call has run.
            this.tchEVM.Header.Text.Add(Constant.DigitalDemodulationChartType.EVM.ToString());

            // Create series
            Add_Series_to_EVM_TeeChart(this.tchEVM, ESeriesClass.scLine, null);
            // The order fixes the positions: two line series at 0 and 1, then two rectangle shape
            // series at 2 and 3. That order determines the axes, colors and names chosen in
            // Add_Series_to_EVM_TeeChart.
            Add_Series_to_EVM_TeeChart(this.tchEVM, ESeriesClass.scLine, null);
            Add_Display_Areas_Series_to_EVM_TeeChart(this.tchEVM);
            Add_Display_Areas_Series_to_EVM_TeeChart(this.tchEVM);
        }

        /// <summary>
        /// Configures a chart's frame, walls, margins, fixed axes, titles and legend, and turns off
        /// scrolling, zooming and the timer. It creates no series. Header text is cleared here, so
        /// callers must add a title afterwards.
        /// </summary>
        private void Eye_TeeChart_Initialize(AxTChart _TeeChart)
        {
            // The chart is added to the form's own Controls first. The parameterless caller later
            // adds it to a panel, and WinForms moves a control to its new parent's collection, so
            // the panel ends up as its parent.
            this.Controls.Add(_TeeChart);

            // The chart is drawn flat in 2D.
            _TeeChart.Aspect.View3D = false;
            _TeeChart.Aspect.Chart3DPercent = 100;
            _TeeChart.Frame.EndStyle = EPenEndStyle.esSquare;
            _TeeChart.Frame.Style = EChartPenStyle.psSolid;
            _TeeChart.Frame.Visible = false;
            _TeeChart.Frame.Width = 1;
            _TeeChart.Walls.Back.Gradient.Visible = false;
            _TeeChart.Walls.Back.Size = 1;
            _TeeChart.Walls.Back.Transparent = false;
            _TeeChart.Walls.Back.Visible = true;
            _TeeChart.Walls.Visible = true;
            _TeeChart.Panel.MarginTop = 2;
            _TeeChart.Panel.MarginBottom = 2;
            _TeeChart.Panel.MarginLeft = 1;
            _TeeChart.Panel.MarginRight = 3;
            _TeeChart.Axis.DrawAxesBeforeSeries = true;
            _TeeChart.Axis.Visible = true;
            _TeeChart.Axis.Left.GridPen.EndStyle = EPenEndStyle.esSquare;
            _TeeChart.Axis.Left.GridPen.Style = EChartPenStyle.psSolid;
            _TeeChart.Axis.Left.GridPen.Visible = true;
            _TeeChart.Axis.Left.GridPen.Width = 1;
            _TeeChart.Axis.Left.MinorGrid.EndStyle = EPenEndStyle.esSquare;
            _TeeChart.Axis.Left.MinorGrid.Style = EChartPenStyle.psSmallDots;
            _TeeChart.Axis.Left.MinorGrid.Visible = true;
            _TeeChart.Axis.Left.MinorGrid.Width = 1;
            _TeeChart.Axis.Left.MinorTickCount = 4;
            _TeeChart.Axis.Left.Ticks.EndStyle = EPenEndStyle.esSquare;
            _TeeChart.Axis.Left.Ticks.Style = EChartPenStyle.psSolid;
            _TeeChart.Axis.Left.Ticks.Visible = true;
            _TeeChart.Axis.Left.Ticks.Width = 1;
            _TeeChart.Axis.Left.TickLength = 4;
            _TeeChart.Axis.Left.MinorTicks.EndStyle = EPenEndStyle.esSquare;
            _TeeChart.Axis.Left.MinorTicks.Style = EChartPenStyle.psSolid;
            _TeeChart.Axis.Left.MinorTicks.Visible = true;
            _TeeChart.Axis.Left.MinorTicks.Width = 1;
            _TeeChart.Axis.Left.MinorTickLength = 2;
            _TeeChart.Axis.Left.AxisPen.EndStyle = EPenEndStyle.esSquare;
            _TeeChart.Axis.Left.AxisPen.Style = EChartPenStyle.psSolid;
            _TeeChart.Axis.Left.AxisPen.Visible = true;
            _TeeChart.Axis.Left.AxisPen.Width = 1;
            // With automatic scaling off and explicit limits set, the axis range stays fixed
            // however much data the series hold.
            _TeeChart.Axis.Left.Automatic = false;
            _TeeChart.Axis.Left.AutomaticMaximum = false;
            _TeeChart.Axis.Left.AutomaticMinimum = false;
            // A range of -500 to 500 with an increment of 100 gives eleven labels: -500, -400,
            // ..., 0, ..., 500.
            _TeeChart.Axis.Left.SetMinMax(-500.0, 500.0);
            _TeeChart.Axis.Left.Increment = 100.0;
            _TeeChart.Axis.Left.Title.Caption = string.Empty;
            _TeeChart.Axis.Left.Title.Visible = false;
            _TeeChart.Axis.Left.TitleSize = 0;
            _TeeChart.Axis.Left.Labels.Angle = 0;
            _TeeChart.Axis.Left.Labels.Align = EAxisLabelAlign.alDefault;
            _TeeChart.Axis.Left.Labels.OnAxis = true;
            _TeeChart.Axis.Left.Labels.Style = EAxisLabelStyle.talValue;
            _TeeChart.Axis.Left.Labels.Visible = true;
            _TeeChart.Axis.Left.Otherside = false;
            _TeeChart.Axis.Left.TickOnLabelsOnly = true;
            _TeeChart.Axis.Left.Inverted = false;
            _TeeChart.Axis.Left.Visible = true;
            _TeeChart.Axis.Bottom.GridPen.EndStyle = EPenEndStyle.esSquare;
            _TeeChart.Axis.Bottom.GridPen.Style = EChartPenStyle.psSolid;
            _TeeChart.Axis.Bottom.GridPen.Visible = true;
            _TeeChart.Axis.Bottom.GridPen.Width = 1;
            _TeeChart.Axis.Bottom.MinorGrid.EndStyle = EPenEndStyle.esSquare;
            _TeeChart.Axis.Bottom.MinorGrid.Style = EChartPenStyle.psSmallDots;
            _TeeChart.Axis.Bottom.MinorGrid.Visible = true;
            _TeeChart.Axis.Bottom.MinorGrid.Width = 1;
            _TeeChart.Axis.Bottom.MinorTickCount = 4;
            _TeeChart.Axis.Bottom.Ticks.EndStyle = EPenEndStyle.esSquare;
            _TeeChart.Axis.Bottom.Ticks.Style = EChartPenStyle.psSolid;
            _TeeChart.Axis.Bottom.Ticks.Visible = true;
            _TeeChart.Axis.Bottom.Ticks.Width = 1;
            _TeeChart.Axis.Bottom.TickLength = 4;
            _TeeChart.Axis.Bottom.MinorTicks.EndStyle = EPenEndStyle.esSquare;
            _TeeChart.Axis.Bottom.MinorTicks.Style = EChartPenStyle.psSolid;
            _TeeChart.Axis.Bottom.MinorTicks.Visible = true;
            _TeeChart.Axis.Bottom.MinorTicks.Width = 1;
            _TeeChart.Axis.Bottom.MinorTickLength = 2;
            _TeeChart.Axis.Bottom.AxisPen.EndStyle = EPenEndStyle.esSquare;
            _TeeChart.Axis.Bottom.AxisPen.Style = EChartPenStyle.psSolid;
            _TeeChart.Axis.Bottom.AxisPen.Visible = true;
            _TeeChart.Axis.Bottom.AxisPen.Width = 1;
            _TeeChart.Axis.Bottom.Automatic = false;
            _TeeChart.Axis.Bottom.AutomaticMaximum = false;
            _TeeChart.Axis.Bottom.AutomaticMinimum = false;
            // A range of 0 to 1001 with an increment of 100 labels 0, 100, ..., 1000, which is
            // eleven labels. The axis extends one unit past the last label.
            _TeeChart.Axis.Bottom.SetMinMax(0.0, 1001.0);
            _TeeChart.Axis.Bottom.Increment = 100.0;
            _TeeChart.Axis.Bottom.Title.Caption = string.Empty;
            _TeeChart.Axis.Bottom.Title.Visible = false;
            _TeeChart.Axis.Bottom.TitleSize = 0;
            _TeeChart.Axis.Bottom.Labels.Angle = 0;
            _TeeChart.Axis.Bottom.Labels.Align = EAxisLabelAlign.alDefault;
            _TeeChart.Axis.Bottom.Labels.OnAxis = true;
            _TeeChart.Axis.Bottom.Labels.Style = EAxisLabelStyle.talValue;
            _TeeChart.Axis.Bottom.Labels.Visible = true;
            _TeeChart.Axis.Bottom.Otherside = false;
            _TeeChart.Axis.Bottom.TickOnLabelsOnly = true;
            _TeeChart.Axis.Bottom.Inverted = false;
            _TeeChart.Axis.Bottom.Visible = true;
            // All four title areas are emptied, and only the header stays visible. Any header text
            // set before this call is lost, which is why Eye_TeeChart_Initialize adds its title
            // afterwards.
            _TeeChart.Header.Text.Clear();
            _TeeChart.Header.Alignment = ETitleAlignment.taCenter;
            _TeeChart.Header.Visible = true;
            _TeeChart.SubHeader.Text.Clear();
            _TeeChart.SubHeader.Visible = false;
            _TeeChart.Footer.Text.Clear();
            _TeeChart.Footer.Visible = false;
            _TeeChart.SubFooter.Text.Clear();
            _TeeChart.SubFooter.Visible = false;
            _TeeChart.Legend.Alignment = ELegendAlignment.laTop;
            _TeeChart.Legend.Font.Name = Common.Constant.DefaultFontName;
            _TeeChart.Legend.Font.Size = 12;
            _TeeChart.Legend.FontSeriesColor = false;
            // The legend uses wide 200-unit symbols and a custom position measured in pixels.
            _TeeChart.Legend.Symbol.Width = 200;
            _TeeChart.Legend.PositionUnits = EPositionUnits.muPixels;
            _TeeChart.Legend.CustomPosition = true;
            // Scrolling is off and zoom is disabled, so the mouse cannot change the fixed axis
            // ranges set above.
            _TeeChart.Scroll.Enable = EChartScroll.pmNone;
            _TeeChart.Scroll.MouseButton = EMouseButton.mbRight;
            _TeeChart.Zoom.Enable = false;
            _TeeChart.ClipPoints = true;
            // The chart timer is disabled with a zero interval.
            _TeeChart.TimerInterval = 0;
            _TeeChart.TimerEnabled = false;
        }
        /// <summary>
        /// Appends one series and configures it through Series(SeriesCount - 1). For line series,
        /// _index is the caller's trace number: it picks the color, name and legend visibility,
        /// whatever the series' actual position. _index must be non-negative, because a negative
        /// odd value makes _index % 2 equal -1 and the color lookup throws.
        /// </summary>
        private void Add_Series_to_Eye_TeeChart(AxTChart _TeeChart, ESeriesClass _seriesClass, int _index)
        {
            if (_seriesClass == ESeriesClass.scLine)
            {
                _TeeChart.AddSeries(ESeriesClass.scLine);

                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.ClickableLine = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.Dark3D = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.LinePen.Style = EChartPenStyle.psSolid;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.LinePen.EndStyle = EPenEndStyle.esFlat;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.LinePen.Visible = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.LinePen.Width = 1;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Active = true;
                // Colors alternate between two array entries. Index 0 gets [0], 1 gets [1], 2 gets
                // [0], and 5 gets [1].
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Color = Constant.EyeChartSeriesColor[_index % 2];
                _TeeChart.Series(_TeeChart.SeriesCount - 1).HorizontalAxis = EHorizontalAxis.aBottomAxis;
                // Index 0 is named "I", index 1 is named "Q", and any later index gets "EyeSeries"
                // plus its number, for example "EyeSeries3".
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Name = (_index == 0) ? "I" : ((_index == 1) ? "Q" : "EyeSeries" + _index);
                _TeeChart.Series(_TeeChart.SeriesCount - 1).ShowInLegend = (_index < 2 ? true : false);
                _TeeChart.Series(_TeeChart.SeriesCount - 1).VerticalAxis = EVerticalAxis.aLeftAxis;
                // The marks settings below are fully configured, but Marks.Visible is set to
                // false, so no labels are drawn for eye traces.
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Angle = 0;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Arrow.EndStyle = EPenEndStyle.esSquare;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Arrow.Style = EChartPenStyle.psSolid;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Arrow.Visible = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Arrow.Width = 2;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.ArrowLength = 30;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Clip = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Frame.EndStyle = EPenEndStyle.esSquare;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Frame.Style = EChartPenStyle.psSolid;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Frame.Visible = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Frame.Width = 1;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Font.InterCharSize = 0;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Font.Shadow.HorizSize = 0;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Font.Shadow.VertSize = 0;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Font.Strikethrough = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Font.Underline = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Gradient.Direction = EGradientDirection.gdLeftRight;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Gradient.Visible = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Multiline = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.ShadowSize = 1;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.ShapeStyle = EChartObjectShapeStyle.fosRoundRectangle;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Style = EMarkStyle.smsLabel;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Transparency = 10;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Transparent = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Visible = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Arrow.Color = 0x80FF80;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.BackColor = 0xFFFFFF;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Color = 0xFFFFFF;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Font.Color = 0x000000;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Font.Shadow.Color = 0xC0C0C0;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Frame.Color = 0xFFFFFF;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Gradient.StartColor = 0xFFFFFF;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Gradient.MidColor = 0x80FF80;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Gradient.EndColor = 0xFFFF80;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.ShadowColor = 0xC0C0C0;
            }
            else if (_seriesClass == ESeriesClass.scPoint)
            {
                // The point branch ignores _index and always uses the name "EyeSeriesPoints", so
                // several point series would share that name.
                _TeeChart.AddSeries(ESeriesClass.scPoint);

                _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint.Dark3D = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint.Pointer.Style = EPointerStyle.psCircle;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint.Pointer.Pen.Visible = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Active = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Color = Constant.ConstellationChartSeriesColor;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).HorizontalAxis = EHorizontalAxis.aBottomAxis;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Name = "EyeSeriesPoints";
                _TeeChart.Series(_TeeChart.SeriesCount - 1).ShowInLegend = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).VerticalAxis = EVerticalAxis.aLeftAxis;
            }
        }

        /// <summary>
        /// Builds the eye-diagram chart. It configures the control, reparents it into the display
        /// panel, sets its title and then creates the line traces in index order.
        /// </summary>
        private void Eye_TeeChart_Initialize()
        {
            // Initialize chart
            Eye_TeeChart_Initialize(this.tchEye);

            // The control name is the enum member's text, the same string used for the header
            // below.
            this.tchEye.Name = Constant.DigitalDemodulationChartType.EyeDiagram.ToString();
            // This moves the chart from the form, where the configuring overload placed it, into
            // pnlDiagramDisplay[1].
            this.pnlDiagramDisplay[1].Controls.Add(this.tchEye);

            // The title is added after the configuring overload has cleared the header text, so it
            // is kept.
            this.tchEye.Header.Text.Add(Constant.DigitalDemodulationChartType.EyeDiagram.ToString());

            // Create series
            for (int i = 0; i < Constant.EyeChartSeriesMaxValue; i++)
            {
                // This creates EyeChartSeriesMaxValue line traces, with trace i at position i. If
                // the value is zero or negative, no series are created.
                Add_Series_to_Eye_TeeChart(this.tchEye, ESeriesClass.scLine, i);
            }
        }

    }
}
