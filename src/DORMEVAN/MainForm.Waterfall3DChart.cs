/*
 * Builds the main form's runtime-created controls: a TeeChart ActiveX control set up as a
 * fixed-range 3D chart holding one waterfall series and eight Point3D series, plus arrays of
 * function, TSG, system, key and Enter buttons and TSG info labels placed into their panels.
 * Captions come from the CustomizeButtons.AllButtons description tables and are matched to the
 * control arrays by index. The arrays must already be allocated, because each initializer fills
 * slots between the array bounds. Color_Grid_TeeChart_Initialize runs the chart steps in order: it
 * styles the chart, adds the series (each starts inactive), and then activates indices 0 to 8.
 * SetFunctionButtonText relabels buttons, so Function_Buttons_Initialize must run before it; the
 * system-button step also sets the showChart and single flags.
 */
using System;
using System.Management;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Net.Security;
using System.Net.Sockets;
using System.Numerics;
using System.Security.Cryptography.X509Certificates;

using Common;
using TeeChart;
using DevComponents.Instrumentation;

namespace DORMEVAN
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Applies one fixed look and behaviour to the given chart: 3D view, walls, margins, three
        /// identically styled axes (left, bottom and depth-top), cleared titles, and no scrolling,
        /// zooming or timer. It adds no series or data.
        /// </summary>
        void Waterfall_TeeChart_Initialize(AxTeeChart.AxTChart _TeeChart)
        {
            // The chart is parented to the form here; Color_Grid_TeeChart_Initialize later adds it
            // to pnlDiagramDisplay[0], which moves it there, since a WinForms control has only one
            // parent.
            this.Controls.Add(_TeeChart);

            // Basic
            _TeeChart.Aspect.View3D = true;
            // Depth of the 3D view as a percentage; 100 gives the series full depth in the z
            // direction, which the waterfall surface needs.
            _TeeChart.Aspect.Chart3DPercent = 100;
            _TeeChart.Frame.EndStyle = TeeChart.EPenEndStyle.esSquare;
            _TeeChart.Frame.Style = TeeChart.EChartPenStyle.psSolid;
            // The frame is hidden, so the pen settings above only take effect if Visible is turned
            // on again.
            _TeeChart.Frame.Visible = false;
            _TeeChart.Frame.Width = 1;
            // Walls
            _TeeChart.Walls.BackColor = 2500134;
            _TeeChart.Walls.Left.Color = 5789784;
            _TeeChart.Walls.Bottom.Color = 10921638;
            _TeeChart.Walls.Back.Gradient.Visible = false;
            _TeeChart.Walls.Back.Size = 1;
            _TeeChart.Walls.Back.Transparent = false;
            _TeeChart.Walls.Back.Visible = true;
            _TeeChart.Walls.Visible = true;
            // Panel
            _TeeChart.Panel.MarginTop = 2;
            _TeeChart.Panel.MarginBottom = 2;
            _TeeChart.Panel.MarginLeft = 1;
            _TeeChart.Panel.MarginRight = 3;
            // Axis 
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
            // With MinorTickCount set to 0 there are no minor ticks between major ones, so the
            // visible minor grid and minor tick pens below have nothing to draw.
            _TeeChart.Axis.Left.MinorTickCount = 0;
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
            // Automatic scaling is off for both ends, so this axis keeps whatever minimum and
            // maximum the control holds instead of rescaling to the data.
            _TeeChart.Axis.Left.Automatic = false;
            _TeeChart.Axis.Left.AutomaticMaximum = false;
            _TeeChart.Axis.Left.AutomaticMinimum = false;
            // The caption is empty, yet the title stays visible and TitleSize reserves 20 units
            // for it. This keeps the plot area the same size whether or not a caption is assigned
            // later.
            _TeeChart.Axis.Left.Title.Caption = string.Empty;
            _TeeChart.Axis.Left.Title.Visible = true;
            _TeeChart.Axis.Left.TitleSize = 20;
            _TeeChart.Axis.Left.Title.Angle = 90;
            _TeeChart.Axis.Left.Labels.Angle = 0;
            _TeeChart.Axis.Left.Labels.Align = TeeChart.EAxisLabelAlign.alDefault;
            _TeeChart.Axis.Left.Labels.OnAxis = true;
            // The left axis labels show numeric values, while the bottom axis below uses talText
            // and shows the points' label text instead.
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
            _TeeChart.Axis.Bottom.MinorTickCount = 0;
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
            // Like the left axis, the bottom axis has a fixed range; with ClipPoints set further
            // down, points outside it are cut off rather than widening the chart.
            _TeeChart.Axis.Bottom.Automatic = false;
            _TeeChart.Axis.Bottom.AutomaticMaximum = false;
            _TeeChart.Axis.Bottom.AutomaticMinimum = false;
            _TeeChart.Axis.Bottom.Title.Caption = "";
            _TeeChart.Axis.Bottom.Title.Visible = true;
            _TeeChart.Axis.Bottom.TitleSize = 20;
            _TeeChart.Axis.Bottom.Labels.Angle = 0;
            _TeeChart.Axis.Bottom.Labels.Align = TeeChart.EAxisLabelAlign.alDefault;
            _TeeChart.Axis.Bottom.Labels.OnAxis = true;
            _TeeChart.Axis.Bottom.Labels.Style = TeeChart.EAxisLabelStyle.talText;
            _TeeChart.Axis.Bottom.Labels.Visible = true;
            _TeeChart.Axis.Bottom.Otherside = false;
            _TeeChart.Axis.Bottom.TickOnLabelsOnly = true;
            _TeeChart.Axis.Bottom.Inverted = false;
            _TeeChart.Axis.Bottom.Visible = true;
            // The depth-top axis runs along the z (depth) direction of the 3D view and gets the
            // same pens, ticks and fixed range as the other two axes.
            _TeeChart.Axis.DepthTop.GridPen.EndStyle = TeeChart.EPenEndStyle.esSquare;
            _TeeChart.Axis.DepthTop.GridPen.Style = TeeChart.EChartPenStyle.psSolid;
            _TeeChart.Axis.DepthTop.GridPen.Visible = true;
            _TeeChart.Axis.DepthTop.GridPen.Width = 1;
            _TeeChart.Axis.DepthTop.MinorGrid.EndStyle = TeeChart.EPenEndStyle.esSquare;
            _TeeChart.Axis.DepthTop.MinorGrid.Style = TeeChart.EChartPenStyle.psSmallDots;
            _TeeChart.Axis.DepthTop.MinorGrid.Visible = true;
            _TeeChart.Axis.DepthTop.MinorGrid.Width = 1;
            _TeeChart.Axis.DepthTop.MinorTickCount = 0;
            _TeeChart.Axis.DepthTop.Ticks.EndStyle = TeeChart.EPenEndStyle.esSquare;
            _TeeChart.Axis.DepthTop.Ticks.Style = TeeChart.EChartPenStyle.psSolid;
            _TeeChart.Axis.DepthTop.Ticks.Visible = true;
            _TeeChart.Axis.DepthTop.Ticks.Width = 1;
            _TeeChart.Axis.DepthTop.TickLength = 4;
            _TeeChart.Axis.DepthTop.MinorTicks.EndStyle = TeeChart.EPenEndStyle.esSquare;
            _TeeChart.Axis.DepthTop.MinorTicks.Style = TeeChart.EChartPenStyle.psSolid;
            _TeeChart.Axis.DepthTop.MinorTicks.Visible = true;
            _TeeChart.Axis.DepthTop.MinorTicks.Width = 1;
            _TeeChart.Axis.DepthTop.MinorTickLength = 2;
            _TeeChart.Axis.DepthTop.AxisPen.EndStyle = TeeChart.EPenEndStyle.esSquare;
            _TeeChart.Axis.DepthTop.AxisPen.Style = TeeChart.EChartPenStyle.psSolid;
            _TeeChart.Axis.DepthTop.AxisPen.Visible = true;
            _TeeChart.Axis.DepthTop.AxisPen.Width = 1;
            _TeeChart.Axis.DepthTop.Automatic = false;
            _TeeChart.Axis.DepthTop.AutomaticMaximum = false;
            _TeeChart.Axis.DepthTop.AutomaticMinimum = false;
            _TeeChart.Axis.DepthTop.Title.Caption = "";
            _TeeChart.Axis.DepthTop.Title.Visible = true;
            _TeeChart.Axis.DepthTop.TitleSize = 20;
            // The depth title is drawn at 45 degrees to follow the slanted depth axis, whereas the
            // left title is vertical at 90.
            _TeeChart.Axis.DepthTop.Title.Angle = 45;
            _TeeChart.Axis.DepthTop.Labels.Angle = 0;
            _TeeChart.Axis.DepthTop.Labels.Align = TeeChart.EAxisLabelAlign.alDefault;
            _TeeChart.Axis.DepthTop.Labels.OnAxis = true;
            _TeeChart.Axis.DepthTop.Labels.Style = TeeChart.EAxisLabelStyle.talValue;
            _TeeChart.Axis.DepthTop.Labels.Visible = true;
            _TeeChart.Axis.DepthTop.Otherside = false;
            _TeeChart.Axis.DepthTop.TickOnLabelsOnly = true;
            _TeeChart.Axis.DepthTop.Inverted = false;
            _TeeChart.Axis.DepthTop.Visible = true;
            // Report
            _TeeChart.Header.Text.Clear();
            _TeeChart.Header.Visible = true;
            _TeeChart.SubHeader.Text.Clear();
            _TeeChart.SubHeader.Alignment = TeeChart.ETitleAlignment.taLeftJustify;
            _TeeChart.SubHeader.Visible = true;
            _TeeChart.Footer.Text.Clear();
            _TeeChart.Footer.Visible = false;
            _TeeChart.SubFooter.Text.Clear();
            _TeeChart.SubFooter.Visible = false;
            // Scroll & Zoom
            _TeeChart.Scroll.Enable = TeeChart.EChartScroll.pmNone;
            _TeeChart.Environment.MouseWheelScroll = false;
            _TeeChart.Scroll.MouseButton = TeeChart.EMouseButton.mbRight;
            _TeeChart.Zoom.Enable = false;
            // Drawing is clipped to the axis rectangle, which keeps values outside the fixed
            // ranges from spilling over the walls.
            _TeeChart.ClipPoints = true;
            // Legend Visible
            _TeeChart.Legend.Visible = true;
            // Timer Disable
            _TeeChart.TimerEnabled = false;
        }

        /// <summary>
        /// Appends one series and configures it through index SeriesCount - 1, which is always the
        /// series just added. Only scWaterfall and scPoint3D are handled; any other class adds
        /// nothing. For Point3D, mode picks the look: 0 draws outlined circle markers without a
        /// line, 1 draws a 2-wide solid line without markers, 2 draws circles without outline or
        /// line, and 3 hides both markers and line. Any other mode keeps the control defaults for
        /// markers and line. Every added series starts inactive and out of the legend.
        /// </summary>
        private void Add_Series_to_Waterfall_TeeChart(AxTeeChart.AxTChart _TeeChart, TeeChart.ESeriesClass _seriesClass, int mode, uint Color)
        {
            if (_seriesClass == TeeChart.ESeriesClass.scWaterfall)
            {
                _TeeChart.AddSeries(TeeChart.ESeriesClass.scWaterfall);
                // The name is a fixed string, so adding a second waterfall series would give two
                // series the same name.
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Name = "waterfall";
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Color = Color;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asWaterfall.Waterfall = true;
                // The surface is coloured from an 8-step pale palette instead of the single series
                // color. The Color argument still sets the base color, and the cell outline pen
                // gets its own fixed value.
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asWaterfall.UsePalette = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asWaterfall.UsePaletteMin = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asWaterfall.SmoothPalette = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asWaterfall.UseColorRange = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asWaterfall.PaletteStyle = TeeChart.EPaletteStyle.psPale;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asWaterfall.PaletteSteps = 8;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asWaterfall.Pen.Visible = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asWaterfall.Pen.Color = 65280;
                // Side lines, dot and wire frames, and water lines are all off, so the waterfall
                // is drawn as a filled surface with outlined cells only.
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asWaterfall.SideLines.Visible = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asWaterfall.DotFrame = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asWaterfall.WireFrame = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asWaterfall.WaterLines.Visible = false;
                // Each new series is kept out of the legend and left inactive (hidden). The caller
                // decides when to show it, as Color_Grid_TeeChart_Initialize does.
                _TeeChart.Series(_TeeChart.SeriesCount - 1).ShowInLegend = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Active = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).ShowInLegend = false;
            }
            else if (_seriesClass == TeeChart.ESeriesClass.scPoint3D)
            {
                _TeeChart.AddSeries(TeeChart.ESeriesClass.scPoint3D);
                // Point3D names carry their series index, e.g. the first Point3D added after the
                // waterfall sits at index 1 and is named "point3D1", so names stay unique.
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Name = "point3D" + (_TeeChart.SeriesCount - 1);

                if (mode == 0)
                {
                    // Mode 0 shows circle markers with an outline in the series color and no
                    // connecting line, which suits scattered individual points.
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Color = Color;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint3D.Pen.Color = Color;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint3D.Pointer.Visible = true;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint3D.Pointer.Pen.Visible = true;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint3D.Pointer.Style = TeeChart.EPointerStyle.psCircle;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint3D.LinePen.Visible = false;
                }
                else if (mode == 1)
                {
                    // Mode 1 hides the markers and draws a solid line two units wide, so the
                    // series appears as a trace through the 3D space.
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Color = Color;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint3D.Pen.Color = Color;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint3D.Pointer.Visible = false;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint3D.LinePen.Width = 2;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint3D.LinePen.Style = TeeChart.EChartPenStyle.psSolid;
                }
                else if (mode == 2)
                {
                    // Mode 2 shows circle markers without an outline pen and hides the line. The
                    // psClear style means nothing is drawn even if LinePen.Visible is turned back
                    // on.
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Color = Color;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint3D.Pen.Color = Color;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint3D.Pointer.Visible = true;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint3D.Pointer.Style = TeeChart.EPointerStyle.psCircle;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint3D.Pointer.Pen.Visible = false;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint3D.LinePen.Visible = false;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint3D.LinePen.Width = 1;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint3D.LinePen.Style = TeeChart.EChartPenStyle.psClear;
                }
                else if (mode == 3)
                {
                    // Mode 3 hides both markers and line, so the series draws nothing visible
                    // until these settings are changed.
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Color = Color;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint3D.Pen.Color = Color;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint3D.Pointer.Visible = false;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint3D.Pointer.Style = TeeChart.EPointerStyle.psCircle;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint3D.LinePen.Visible = false;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint3D.LinePen.Width = 1;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint3D.LinePen.Style = TeeChart.EChartPenStyle.psSolid;
                }

                // These settings apply after every mode branch, including a mode that matched none
                // of them.
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint3D.Pen.Visible = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).ShowInLegend = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Active = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).ShowInLegend = false;
            }
        }

        /// <summary>
        /// Builds the waterfall chart, and the order of these calls fixes the series indices. Index
        /// 0 is the waterfall surface; 1 has circle markers; 2 and 6 are lines; 3 and 4 are both
        /// mode 3 with the same color and so start with nothing visible; 5, 7 and 8 have unoutlined
        /// circle markers. Code that reaches a series by number depends on this order staying as it
        /// is.
        /// </summary>
        private void Color_Grid_TeeChart_Initialize()
        {
            //Color Grid TeeChart tchWaterfall Initialize
            Waterfall_TeeChart_Initialize(tchWaterfall);
            Add_Series_to_Waterfall_TeeChart(tchWaterfall, TeeChart.ESeriesClass.scWaterfall, 0, 65280);
            Add_Series_to_Waterfall_TeeChart(tchWaterfall, TeeChart.ESeriesClass.scPoint3D, 0, 65280);
            Add_Series_to_Waterfall_TeeChart(tchWaterfall, TeeChart.ESeriesClass.scPoint3D, 1, 65535);
            Add_Series_to_Waterfall_TeeChart(tchWaterfall, TeeChart.ESeriesClass.scPoint3D, 3, 255);
            Add_Series_to_Waterfall_TeeChart(tchWaterfall, TeeChart.ESeriesClass.scPoint3D, 3, 255);
            Add_Series_to_Waterfall_TeeChart(tchWaterfall, TeeChart.ESeriesClass.scPoint3D, 2, 16763080);
            Add_Series_to_Waterfall_TeeChart(tchWaterfall, TeeChart.ESeriesClass.scPoint3D, 1, 0);
            Add_Series_to_Waterfall_TeeChart(tchWaterfall, TeeChart.ESeriesClass.scPoint3D, 2, 16737380);
            Add_Series_to_Waterfall_TeeChart(tchWaterfall, TeeChart.ESeriesClass.scPoint3D, 2, 16724530);
            // Giving the control a name lets it be looked up by "Waterfall" in its parent's
            // Controls collection.
            tchWaterfall.Name = "Waterfall";
            // Adding the chart to the diagram panel moves it out of the form's Controls, where
            // Waterfall_TeeChart_Initialize put it.
            this.pnlDiagramDisplay[0].Controls.Add(tchWaterfall);
            // The helper leaves every series inactive; all nine created above (indices 0 through
            // 8) are switched on here, once construction and placement are done.
            tchWaterfall.Series(0).Active = true;
            tchWaterfall.Series(1).Active = true;
            tchWaterfall.Series(2).Active = true;
            tchWaterfall.Series(3).Active = true;
            tchWaterfall.Series(4).Active = true;
            tchWaterfall.Series(5).Active = true;
            tchWaterfall.Series(6).Active = true;
            tchWaterfall.Series(7).Active = true;
            tchWaterfall.Series(8).Active = true;
        }

        /// <summary>
        /// Creates one Button per slot of btnFunction and stacks them in pnlFunctionButtons. The
        /// loop runs from the lower bound to Length, which covers every slot of a zero-based array.
        /// SAFunctionButtonsDescription needs at least btnFunction.Length entries, or the indexing
        /// throws IndexOutOfRangeException.
        /// </summary>
        private void Function_Buttons_Initialize()
        {
            for (int i = btnFunction.GetLowerBound(0); i < btnFunction.Length; i++)
            {
                btnFunction[i] = new System.Windows.Forms.Button();
                btnFunction[i].AutoSize = false;
                // Every function button shares btnFunction_Click and the name "btnFunction"; a
                // button is told apart only by its Tag.
                btnFunction[i].Click += new System.EventHandler(btnFunction_Click);
                btnFunction[i].Enabled = true;
                btnFunction[i].Name = "btnFunction";
                btnFunction[i].Margin = new System.Windows.Forms.Padding(0); // size
                // Tag is a prefix plus the index, e.g. "SA0", "SA1"; SetFunctionButtonText later
                // replaces the prefix when the buttons are relabelled.
                btnFunction[i].Tag = "SA" + i;
                btnFunction[i].Text = CustomizeButtons.AllButtons.SAFunctionButtonsDescription[i];
                btnFunction[i].Visible = true;
                this.pnlFunctionButtons.Controls.Add(btnFunction[i]);
            }
        }

        /// <summary>
        /// Creates the TSG selector as radio buttons drawn as push buttons. Because they share the
        /// pnlTSGButton container, checking one unchecks the others. No click handler is attached
        /// here. The loop bound is inclusive, and the colours below index slots 0 to 5 directly, so
        /// the array must have at least six elements.
        /// </summary>
        private void TSG_Buttons_Initialize()
        {
            for (int i = rbtFunction.GetLowerBound(0); i <= rbtFunction.GetUpperBound(0); i++)
            {
                rbtFunction[i] = new System.Windows.Forms.RadioButton();
                rbtFunction[i].AutoSize = false;
                rbtFunction[i].Name = "rbtFunction";
                rbtFunction[i].Text = CustomizeButtons.AllButtons.TSGFunctionButtonsDescription[i];
                // Tag holds the integer index, not a string as on the function buttons, so readers
                // must cast it back to int.
                rbtFunction[i].Tag = i;
                rbtFunction[i].Appearance = System.Windows.Forms.Appearance.Button;
                rbtFunction[i].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                rbtFunction[i].FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                rbtFunction[i].Margin = new System.Windows.Forms.Padding(0); //size
                rbtFunction[i].Enabled = true;
                rbtFunction[i].Visible = true;
                // Each radio button gets its own 15-point bold Font object in the common default
                // font.
                rbtFunction[i].Font = new System.Drawing.Font(Common.Constant.DefaultFontName, 15.0f, System.Drawing.FontStyle.Bold);                
                this.pnlTSGButton.Controls.Add(rbtFunction[i]);
            }
            // Each of the first six selector buttons gets a fixed background colour so the choices
            // can be told apart at a glance.
            rbtFunction[0].BackColor = System.Drawing.Color.Yellow;
            rbtFunction[1].BackColor = System.Drawing.Color.YellowGreen;
            rbtFunction[2].BackColor = System.Drawing.Color.CornflowerBlue;
            rbtFunction[3].BackColor = System.Drawing.Color.DarkGoldenrod;
            rbtFunction[4].BackColor = System.Drawing.Color.DarkSalmon;
            rbtFunction[5].BackColor = System.Drawing.Color.MediumPurple;
        }
        
        /// <summary>
        /// Shows the block-diagram image from the project resources in picTSG, stretched to fill
        /// the control, and places the control in pnlTSGDiagram.
        /// </summary>
        private void TSG_PIC_Initialize()
        {
            this.picTSG.Enabled = true;
            this.picTSG.Image = global::DORMEVAN.Properties.Resources.VSG6G1_BlockDiagram;
            this.picTSG.Name = "picTSG";
            this.picTSG.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picTSG.Visible = true;                        
            this.pnlTSGDiagram.Controls.Add(picTSG);
            this.picTSG.Refresh();
            this.picTSG.SizeMode = PictureBoxSizeMode.StretchImage;
        }

        /// <summary>
        /// Builds two parallel label arrays in pnlTSGInfo: auto-sized, borderless titles whose text
        /// comes from TSGInfoLabelDescription, and fixed-size bordered content labels left blank
        /// for later values. All titles are added before any content label, which sets their order
        /// in the panel's Controls collection.
        /// </summary>
        private void TSG_Info_Initialize()
        {
            for (int i = lblTSGInfoTitle.GetLowerBound(0); i <= lblTSGInfoTitle.GetUpperBound(0); i++)
            {
                lblTSGInfoTitle[i] = new System.Windows.Forms.Label();
                lblTSGInfoTitle[i].AutoSize = true;
                lblTSGInfoTitle[i].BorderStyle = System.Windows.Forms.BorderStyle.None;
                lblTSGInfoTitle[i].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                lblTSGInfoTitle[i].Margin = new System.Windows.Forms.Padding(0); //size
                lblTSGInfoTitle[i].Enabled = true;
                lblTSGInfoTitle[i].Visible = true;
                lblTSGInfoTitle[i].Name = "lblTSGInfoTitle";
                lblTSGInfoTitle[i].Text = CustomizeButtons.AllButtons.TSGInfoLabelDescription[i];
                lblTSGInfoTitle[i].ForeColor = System.Drawing.Color.White;
                this.pnlTSGInfo.Controls.Add(lblTSGInfoTitle[i]);
            }
            for (int i = lblTSGInfoContent.GetLowerBound(0); i <= lblTSGInfoContent.GetUpperBound(0); i++)
            {
                lblTSGInfoContent[i] = new System.Windows.Forms.Label();
                lblTSGInfoContent[i].AutoSize = false;
                lblTSGInfoContent[i].BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                lblTSGInfoContent[i].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                lblTSGInfoContent[i].Margin = new System.Windows.Forms.Padding(0); //size
                lblTSGInfoContent[i].Enabled = true;
                lblTSGInfoContent[i].Visible = true;
                lblTSGInfoContent[i].Name = "lblTSGInfoContent";
                lblTSGInfoContent[i].ForeColor = System.Drawing.Color.White;         
                this.pnlTSGInfo.Controls.Add(lblTSGInfoContent[i]);
            }
            // This loop walks the title array's bounds but also indexes lblTSGInfoContent, so the
            // content array must be at least as long as the title array. Titles get 15-point bold
            // and content 13-point regular.
            for (int i = lblTSGInfoTitle.GetLowerBound(0); i <= lblTSGInfoTitle.GetUpperBound(0); i++)
            {
                lblTSGInfoTitle[i].Font = new System.Drawing.Font(Common.Constant.DefaultFontName, 15.0f, System.Drawing.FontStyle.Bold);
                lblTSGInfoContent[i].Font = new System.Drawing.Font(Common.Constant.DefaultFontName, 13.0f, System.Drawing.FontStyle.Regular);
            }
        }

        /// <summary>
        /// Relabels the existing function buttons from desc and gives them Tag prefix tag plus the
        /// index, e.g. tag "SG" and i = 3 gives "SG3". It requires Function_Buttons_Initialize to
        /// have created every button and desc to hold at least btnFunction.Length entries; a null
        /// entry throws on Equals. Enabled is recomputed on every call, so a button disabled under
        /// one tag is enabled again under another unless a rule below applies.
        /// </summary>
        private void SetFunctionButtonText(string[] desc, string tag)
        {
            for (int i = btnFunction.GetLowerBound(0); i < btnFunction.Length; i++)
            {
                btnFunction[i].Text = desc[i];
                btnFunction[i].Tag = tag + i;
                // An "ATE" caption is disabled while ateEnable is false; every other caption is
                // enabled first and then checked against the rules that follow.
                if (ateEnable == false && desc[i].Equals("ATE"))
                {
                    btnFunction[i].Enabled = false;
                }
                else
                {
                    btnFunction[i].Enabled = true;
                }
                // These comparisons are exact and case-sensitive. Under tag "SA" only "OFDM" is
                // disabled; under "SG" each listed caption is disabled. For example, desc[i] =
                // "OFDM" with tag "SG" is enabled above and then disabled by the last branch.
                if (desc[i].Equals("OFDM") && tag.Equals("SA"))
                {
                    btnFunction[i].Enabled = false;
                }
                else if (desc[i].Equals("AM Mod") && tag.Equals("SG"))
                {
                    btnFunction[i].Enabled = false;
                }
                else if (desc[i].Equals("Analog Mod") && tag.Equals("SG"))
                {
                    btnFunction[i].Enabled = false;
                }
                else if (desc[i].Equals("I&Q Sel") && tag.Equals("SG"))
                {
                    btnFunction[i].Enabled = false;
                }
                else if (desc[i].Equals("FM Mod") && tag.Equals("SG"))
                {
                    btnFunction[i].Enabled = false;
                }
                else if (desc[i].Equals("Frequency Mod") && tag.Equals("SG"))
                {
                    btnFunction[i].Enabled = false;
                }
                else if (desc[i].Equals("Phase Sync") && tag.Equals("SG"))
                {
                    btnFunction[i].Enabled = false;
                }
                else if (desc[i].Equals("ASK Mod") && tag.Equals("SG"))
                {
                    btnFunction[i].Enabled = false;
                }
                else if (desc[i].Equals("Phase Mod") && tag.Equals("SG"))
                {
                    btnFunction[i].Enabled = false;
                }
                else if (desc[i].Equals("Trigger") && tag.Equals("SG"))
                {
                    btnFunction[i].Enabled = false;
                }
                else if (desc[i].Equals("FSK Mod") && tag.Equals("SG"))
                {
                    btnFunction[i].Enabled = false;
                }
                else if (desc[i].Equals("Chrip Mod") && tag.Equals("SG"))
                {
                    btnFunction[i].Enabled = false;
                }
                else if (desc[i].Equals("OFDM") && tag.Equals("SG"))
                {
                    btnFunction[i].Enabled = false;
                }
            }
        }

        /// <summary>
        /// Creates the system buttons, each using its description both as Tag and as Text. The
        /// three highest indices go to pnlSystemButtons[1] and all others to pnlSystemButtons[0];
        /// with indices 0 to 11, for example, buttons 9, 10 and 11 land in the second panel. The
        /// code afterwards writes to btnSystem[6] and btnSystem[8], so the array needs at least
        /// nine elements.
        /// </summary>
        private void System_Buttons_Initialize()
        {
            for (int i = btnSystem.GetLowerBound(0); i < btnSystem.Length; i++)
            {
                btnSystem[i] = new System.Windows.Forms.Button();
                btnSystem[i].AutoSize = false;
                btnSystem[i].Click += new System.EventHandler(btnSystem_Click);
                btnSystem[i].Enabled = true;
                btnSystem[i].Name = "btnSystem";
                btnSystem[i].Margin = new System.Windows.Forms.Padding(0); // size
                btnSystem[i].Tag = CustomizeButtons.AllButtons.SystemButtonsDescription[i];
                btnSystem[i].Text = Convert.ToString(btnSystem[i].Tag);
                btnSystem[i].Visible = true;
                // The condition compares i with the upper bound minus 0, 1 and 2, which selects
                // exactly the last three slots.
                if (i != (btnSystem.GetUpperBound(0) - 0) && i != (btnSystem.GetUpperBound(0) - 1) && i != (btnSystem.GetUpperBound(0) - 2))
                {
                    this.pnlSystemButtons[0].Controls.Add(btnSystem[i]);
                }
                else
                {
                    this.pnlSystemButtons[1].Controls.Add(btnSystem[i]);
                }
            }
            // These form-level flags start as showChart true and single false whenever the system
            // buttons are built.
            showChart = true;
            single = false;
            // Two captions are overridden with two-line texts, replacing the description text
            // assigned in the loop for those two slots.
            btnSystem[8].Text = "Run" + System.Environment.NewLine + "On";
            btnSystem[6].Text = "Power" + System.Environment.NewLine + "Off";
        }

        /// <summary>
        /// Creates the key buttons and then the Enter buttons in the same pnlKeyButtons panel, so
        /// all key buttons come before the Enter buttons in its Controls order. Each key button's
        /// Tag holds the result of Get_Virtual_Key_Code for its own description, so btnKey_Click
        /// can read it from Tag.
        /// </summary>
        private void Key_Buttons_Initialize()
        {
            for (int i = btnKey.GetLowerBound(0); i < btnKey.Length; i++)
            {
                btnKey[i] = new System.Windows.Forms.Button();
                btnKey[i].AutoSize = false;
                btnKey[i].Click += new System.EventHandler(btnKey_Click);
                btnKey[i].Enabled = true;
                btnKey[i].Name = "btnKey";
                btnKey[i].Margin = new System.Windows.Forms.Padding(0); // size
                btnKey[i].Tag = Get_Virtual_Key_Code(CustomizeButtons.AllButtons.KeyButtonsDescription[i]);
                btnKey[i].Text = CustomizeButtons.AllButtons.KeyButtonsDescription[i];
                btnKey[i].Visible = true;
                this.pnlKeyButtons.Controls.Add(btnKey[i]);
            }
            for (int i = btnEnter.GetLowerBound(0); i < btnEnter.Length; i++)
            {
                btnEnter[i] = new System.Windows.Forms.Button();
                btnEnter[i].AutoSize = false;
                btnEnter[i].Click += new System.EventHandler(btnEnter_Click);
                btnEnter[i].Enabled = true;
                btnEnter[i].Name = "btnEnter";
                btnEnter[i].Margin = new System.Windows.Forms.Padding(0); // size
                // Every Enter button gets the same Tag, computed from the last entry of
                // EnterButtonsDescription, while its Text follows its own index i.
                btnEnter[i].Tag = Get_Virtual_Key_Code(CustomizeButtons.AllButtons.EnterButtonsDescription[CustomizeButtons.AllButtons.EnterButtonsDescription.Length - 1]);
                btnEnter[i].Text = CustomizeButtons.AllButtons.EnterButtonsDescription[i];
                btnEnter[i].Visible = true;
                this.pnlKeyButtons.Controls.Add(btnEnter[i]);
            }
        }
    }
}
