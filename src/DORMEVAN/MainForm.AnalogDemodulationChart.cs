/*
 * Sets up the TeeChart ActiveX charts that show the phase tree and the analog demodulation data.
 * One chart-level method fixes both axes to set ranges, hides most titles, turns off zoom and the
 * chart timer, and allows only vertical scrolling. A second method applies the same values again
 * to a chart that is already placed, without reparenting it. Two series helpers each append one
 * line series and style it by addressing it as the last series, so they assume nothing else
 * changes the series list meanwhile. The parameterless initializers run chart setup first, then
 * name the chart, place it in the second diagram panel, add header text and append a fixed number
 * of series.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using TeeChart;
using Common;

namespace DORMEVAN
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Appends one line series and styles it; for any other series class the method adds
        /// nothing. Every setter looks the series up again by SeriesCount - 1, so all of them reach
        /// the series just added only while nothing else adds or removes series during the call.
        /// </summary>
        private void Add_Series_to_Phase_Tree_TeeChart(AxTeeChart.AxTChart _TeeChart, TeeChart.ESeriesClass _seriesClass)
        {
            if (_seriesClass == TeeChart.ESeriesClass.scLine)
            {
                _TeeChart.AddSeries(TeeChart.ESeriesClass.scLine);

                // The line itself is drawn with a visible, solid, one-pixel pen with flat ends,
                // and Dark3D is off.
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.ClickableLine = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.Dark3D = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.LinePen.Style = EChartPenStyle.psSolid;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.LinePen.EndStyle = EPenEndStyle.esFlat;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.LinePen.Visible = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.LinePen.Width = 1;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Active = true;
                // Every phase tree series gets this same fixed color, unlike the analog helper
                // below, which picks a color per series index.
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Color = 65535u;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).HorizontalAxis = EHorizontalAxis.aBottomAxis;
                // The name is built from the new series' index: on a chart with no series, the
                // first call gives PhaseTreeSeries0 and the next gives PhaseTreeSeries1.
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Name = "PhaseTreeSeries" + (_TeeChart.SeriesCount - 1).ToString();
                // Kept out of the legend, so the phase tree series are not listed individually.
                _TeeChart.Series(_TeeChart.SeriesCount - 1).ShowInLegend = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).VerticalAxis = EVerticalAxis.aLeftAxis;
                // Everything from here to the end of the method styles the point marks, which stay
                // hidden because Marks.Visible is set false below; these values only show if marks
                // are turned on later.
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
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Arrow.Color = 8454016u;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.BackColor = 16777215u;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Color = 16777215u;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Font.Color = 0u;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Font.Shadow.Color = 12632256u;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Frame.Color = 16777215u;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Gradient.StartColor = 16777215u;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Gradient.MidColor = 8454016u;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Gradient.EndColor = 16777088u;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.ShadowColor = 12632256u;
            }
        }

        /// <summary>
        /// Sets up tchPhaseTree by running the chart-level overload first, then naming, placing and
        /// titling the chart, and finally adding its series.
        /// </summary>
        private void Phase_Tree_TeeChart_Initialize()     // Set the chart setting
        {           
            Phase_Tree_TeeChart_Initialize(tchPhaseTree);

            // The control's Name is the text of the PhaseTree member of the digital demodulation
            // chart type enum.
            tchPhaseTree.Name = Constant.DigitalDemodulationChartType.PhaseTree.ToString();
            // The chart goes into pnlDiagramDisplay[1], the same panel that receives the analog
            // demodulation data chart below.
            pnlDiagramDisplay[1].Controls.Add(this.tchPhaseTree);

            // Header.Text.Add appends a line, so any header text already present stays in front of
            // it.
            tchPhaseTree.Header.Text.Add("Phase Tree");

            // Ten identical line series are added. On an empty chart they get indexes 0 to 9 and
            // names PhaseTreeSeries0 to PhaseTreeSeries9, and all share one color.
            for (int intSeriesCount = 0; intSeriesCount < 10; intSeriesCount++)
            {
                Add_Series_to_Phase_Tree_TeeChart(tchPhaseTree, TeeChart.ESeriesClass.scLine);
            }
        }

        //Analog Demodulation
        private void Analog_Demodulation_TeeChart_Initialize(AxTeeChart.AxTChart _TeeChart)     // Set the chart setting
        {
            // Applies the shared layout to an analog demodulation chart, first adding it to the
            // form's own Controls. A WinForms control has a single parent, so when a caller later
            // adds the chart to a diagram panel, it leaves the form. The reInitialize variant
            // below skips this step.
            this.Controls.Add(_TeeChart);

            // A flat 2D view; the outer frame is hidden while the back wall stays visible and
            // opaque, with small panel margins.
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

            // Axes and grid are drawn before the series, so the series lines lie on top of the
            // grid.
            _TeeChart.Axis.DrawAxesBeforeSeries = true;
            _TeeChart.Axis.Visible = true;
            // The left axis gets a solid major grid, plus a dotted minor grid with 4 minor ticks
            // between each pair of major ticks.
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
            // All three automatic flags are off, so the range set next does not rescale to
            // whatever data the series hold.
            _TeeChart.Axis.Left.Automatic = false;
            _TeeChart.Axis.Left.AutomaticMaximum = false;
            _TeeChart.Axis.Left.AutomaticMinimum = false;
            // -20000 to 20000 in steps of 4000 gives 10 intervals and 11 labels: -20000, -16000,
            // and so on through 0 up to 20000.
            _TeeChart.Axis.Left.SetMinMax(-20000, 20000);
            _TeeChart.Axis.Left.Increment = 4000;
            
            // The left title is shown in italic with a set font color, yet its caption is empty,
            // so nothing appears until a caption is assigned. reInitialize hides this title
            // instead.
            _TeeChart.Axis.Left.Title.Caption = String.Empty;
            _TeeChart.Axis.Left.Title.Visible = true;
            _TeeChart.Axis.Left.Title.Font.Italic = true;
            _TeeChart.Axis.Left.Title.Font.Color = 16744448u;
            _TeeChart.Axis.Left.TitleSize = 0;
            _TeeChart.Axis.Left.Labels.Angle = 0;
            _TeeChart.Axis.Left.Labels.Align = EAxisLabelAlign.alDefault;
            _TeeChart.Axis.Left.Labels.OnAxis = true;
            // Left labels show axis values, while the bottom axis below uses talText.
            _TeeChart.Axis.Left.Labels.Style = EAxisLabelStyle.talValue;
            _TeeChart.Axis.Left.Labels.Visible = true;
            _TeeChart.Axis.Left.Otherside = false;
            _TeeChart.Axis.Left.TickOnLabelsOnly = true;
            _TeeChart.Axis.Left.Inverted = false;
            _TeeChart.Axis.Left.Visible = true;

            // The bottom axis repeats the left axis pen, grid and tick settings. Only its range,
            // step, title visibility and label style differ.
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
            // 0 to 1001 with increment 100 puts major labels at 0, 100 and so on up to 1000,
            // eleven in all, with the range running one unit past the last label.
            _TeeChart.Axis.Bottom.SetMinMax(0, 1001);
            _TeeChart.Axis.Bottom.Increment = 100;            
            _TeeChart.Axis.Bottom.Title.Caption = String.Empty;
            _TeeChart.Axis.Bottom.Title.Visible = false;
            _TeeChart.Axis.Bottom.TitleSize = 0;
            _TeeChart.Axis.Bottom.Labels.Angle = 0;
            _TeeChart.Axis.Bottom.Labels.Align = EAxisLabelAlign.alDefault;
            _TeeChart.Axis.Bottom.Labels.OnAxis = true;
            _TeeChart.Axis.Bottom.Labels.Style = EAxisLabelStyle.talText;
            _TeeChart.Axis.Bottom.Labels.Visible = true;
            _TeeChart.Axis.Bottom.Otherside = false;
            _TeeChart.Axis.Bottom.TickOnLabelsOnly = true;
            _TeeChart.Axis.Bottom.Inverted = false;
            _TeeChart.Axis.Bottom.Visible = true;

            // All four title bands are emptied. Header and footer stay visible but blank, and
            // subheader and subfooter are hidden. Any header text must therefore be added after
            // this method returns, as the parameterless initializer below does.
            _TeeChart.Header.Text.Clear();
            _TeeChart.Header.Alignment = ETitleAlignment.taCenter;
            _TeeChart.Header.Visible = true;
            _TeeChart.SubHeader.Text.Clear();
            _TeeChart.SubHeader.Visible = false;
            _TeeChart.Footer.Text.Clear();
            _TeeChart.Footer.Visible = true;
            _TeeChart.SubFooter.Text.Clear();
            _TeeChart.SubFooter.Visible = false;

            // The user can scroll only vertically, by dragging with the right mouse button, and
            // zooming is disabled.
            _TeeChart.Scroll.Enable = EChartScroll.pmVertical;
            _TeeChart.Scroll.MouseButton = EMouseButton.mbRight;
            _TeeChart.Zoom.Enable = false;

            // ClipPoints keeps series drawing within the chart area when values fall outside the
            // fixed axis ranges.
            _TeeChart.ClipPoints = true;

            // The chart's own timer is disabled with a zero interval, so the chart fires no timer
            // events.
            _TeeChart.TimerInterval = 0;
            _TeeChart.TimerEnabled = false;
        }

        /// <summary>
        /// Sets again every chart-level value of the initializer above without touching any
        /// Controls collection, so the chart keeps its current parent. The one difference is the
        /// left axis title: here it is hidden, and its italic style and font color are not set.
        /// </summary>
        private void Analog_Demodulation_TeeChart_reInitialize(AxTeeChart.AxTChart _TeeChart)     // Set the chart setting
        {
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
            _TeeChart.Axis.Left.Automatic = false;
            _TeeChart.Axis.Left.AutomaticMaximum = false;
            _TeeChart.Axis.Left.AutomaticMinimum = false;
            // This is the same fixed range and step as the initializer. The two methods hold
            // duplicate values, so a change to one must go into the other, or a reinitialized
            // chart will differ from a new one.
            _TeeChart.Axis.Left.SetMinMax(-20000, 20000);
            _TeeChart.Axis.Left.Increment = 4000;
            _TeeChart.Axis.Left.Title.Caption = String.Empty;
            // The left title is hidden here, while the initializer shows it.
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
            // The bottom range 0 to 1001 with step 100 matches the initializer.
            _TeeChart.Axis.Bottom.SetMinMax(0, 1001);
            _TeeChart.Axis.Bottom.Increment = 100;
            _TeeChart.Axis.Bottom.Title.Caption = String.Empty;
            _TeeChart.Axis.Bottom.Title.Visible = false;
            _TeeChart.Axis.Bottom.TitleSize = 0;
            _TeeChart.Axis.Bottom.Labels.Angle = 0;
            _TeeChart.Axis.Bottom.Labels.Align = EAxisLabelAlign.alDefault;
            _TeeChart.Axis.Bottom.Labels.OnAxis = true;
            _TeeChart.Axis.Bottom.Labels.Style = EAxisLabelStyle.talText;
            _TeeChart.Axis.Bottom.Labels.Visible = true;
            _TeeChart.Axis.Bottom.Otherside = false;
            _TeeChart.Axis.Bottom.TickOnLabelsOnly = true;
            _TeeChart.Axis.Bottom.Inverted = false;
            _TeeChart.Axis.Bottom.Visible = true;

            // The header text is cleared here as well, so after calling this method the caller
            // must add the header line again or the header stays blank.
            _TeeChart.Header.Text.Clear();
            _TeeChart.Header.Alignment = ETitleAlignment.taCenter;
            _TeeChart.Header.Visible = true;
            _TeeChart.SubHeader.Text.Clear();
            _TeeChart.SubHeader.Visible = false;
            _TeeChart.Footer.Text.Clear();
            _TeeChart.Footer.Visible = true;
            _TeeChart.SubFooter.Text.Clear();
            _TeeChart.SubFooter.Visible = false;

            _TeeChart.Scroll.Enable = EChartScroll.pmVertical;
            _TeeChart.Scroll.MouseButton = EMouseButton.mbRight;
            _TeeChart.Zoom.Enable = false;

            _TeeChart.ClipPoints = true;

            _TeeChart.TimerInterval = 0;
            _TeeChart.TimerEnabled = false;
        }

        /// <summary>
        /// Appends one line series and styles it like the phase tree helper, except that its color
        /// and name come from the IQ chart tables at the new series' index. The chart must not hold
        /// more series than those tables have entries, and any series already present shift which
        /// entries get used. Other series classes add nothing.
        /// </summary>
        private void Add_Series_to_Analog_Demodulation_TeeChart(AxTeeChart.AxTChart _TeeChart, TeeChart.ESeriesClass _seriesClass)
        {
            if (_seriesClass == TeeChart.ESeriesClass.scLine)
            {
                _TeeChart.AddSeries(TeeChart.ESeriesClass.scLine);

                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.ClickableLine = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.Dark3D = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.LinePen.Style = EChartPenStyle.psSolid;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.LinePen.EndStyle = EPenEndStyle.esFlat;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.LinePen.Visible = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.LinePen.Width = 1;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Active = true;
                // The index of the new series picks its entry in each table. On an empty chart the
                // first series takes IQChartSeriesColor[0] and IQChartSeriesName[0], and the
                // second takes entry 1.
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Color = Constant.IQChartSeriesColor[_TeeChart.SeriesCount - 1];
                _TeeChart.Series(_TeeChart.SeriesCount - 1).HorizontalAxis = EHorizontalAxis.aBottomAxis;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Name = Constant.IQChartSeriesName[_TeeChart.SeriesCount - 1];
                _TeeChart.Series(_TeeChart.SeriesCount - 1).ShowInLegend = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).VerticalAxis = EVerticalAxis.aLeftAxis;
                // As in the phase tree helper, the mark styling from here on does not show while
                // Marks.Visible stays false.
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
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Arrow.Color = 8454016u;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.BackColor = 16777215u;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Color = 16777215u;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Font.Color = 0u;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Font.Shadow.Color = 12632256u;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Frame.Color = 16777215u;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Gradient.StartColor = 16777215u;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Gradient.MidColor = 8454016u;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Gradient.EndColor = 16777088u;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.ShadowColor = 12632256u;
            }
        }

        /// <summary>
        /// Sets up tchAnalogDemodulationData. The order matters: the chart-level initializer clears
        /// the header text and adds the chart to the form. Naming, the move into
        /// pnlDiagramDisplay[1] and the header line must therefore come after it.
        /// </summary>
        private void Analog_Demodulation_TeeChart_Initialize()     // Set the chart setting
        {
            Analog_Demodulation_TeeChart_Initialize(tchAnalogDemodulationData);

            // Both the control Name and the header line use the text of the DemodData enum member,
            // so they read the same.
            tchAnalogDemodulationData.Name = Constant.AnalogDemodulationChartType.DemodData.ToString();
            // Adding the chart to this panel takes it off the form, where the call above had
            // placed it.
            pnlDiagramDisplay[1].Controls.Add(this.tchAnalogDemodulationData);
            tchAnalogDemodulationData.Header.Text.Add(Constant.AnalogDemodulationChartType.DemodData.ToString());

            // One series is added for each entry in the first dimension of
            // Constant.AnalogDemodulationChartSeriesName, while names and colors come from the IQ
            // tables. Those tables need at least this many entries. For example, with 2 entries on
            // an empty chart, series 0 and 1 take IQ entries 0 and 1.
            for (int intSeriesCount = 0; intSeriesCount < Constant.AnalogDemodulationChartSeriesName.GetLength(0); intSeriesCount++)
            {               
                Add_Series_to_Analog_Demodulation_TeeChart(tchAnalogDemodulationData, TeeChart.ESeriesClass.scLine);
            }
        }
    }
}
