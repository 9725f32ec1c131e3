/*
 * Builds and styles the series of two TeeChart ActiveX charts, a spectral-analysis chart and a
 * waterfall chart, and places both in the first diagram panel. One generic routine adds a series
 * of a given class, then configures the newest one by its index, SeriesCount - 1. The batch
 * routines depend on a fixed order of additions, because names and colours are looked up in
 * Constant arrays by that position. Each public-facing Initialize method first styles the chart,
 * then adds its series, then names it and puts it in the panel; the spectral chart also wires its
 * event handlers.
 */
using SpectrumAnalyzer;
using System;
using System.Drawing;
using TeeChart;
using Unit;


using System.Windows.Forms;
using AxTeeChart;
using Common;

namespace DORMEVAN
{
    partial class MainForm : Form
    {
        /// <summary>
        /// Appends one series of the requested class and styles it in place; every setting goes
        /// through Series(SeriesCount - 1), so each call only touches the series it just added.
        /// _Property is read only for scShape, where it must be a boxed EShapeStyle: a null value
        /// makes the unboxing cast throw NullReferenceException and any other type throws
        /// InvalidCastException. For scLine and scColorGrid, the name and colour come from the
        /// series' position, so the calling order decides them.
        /// </summary>
        private void Add_Series_to_SpectralAnalysis_TeeChart(AxTChart _TeeChart, ESeriesClass _seriesClass, object _Property)
        {
            // A line series takes both its colour and its name from the Constant arrays at its own
            // index. For example, the third series added reads entry 2 of each array, so the
            // arrays must have at least as many entries as there are line series.
            if (_seriesClass == ESeriesClass.scLine)
            {
                _TeeChart.AddSeries(ESeriesClass.scLine);
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.ClickableLine = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.Dark3D = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.LinePen.Style = EChartPenStyle.psSolid;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.LinePen.EndStyle = EPenEndStyle.esFlat;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.LinePen.Visible = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.LinePen.Width = 1;
                // Line series start hidden. The caller decides which ones to show;
                // Add_Normal_Series_to_SpectralAnalysis_TeeChart turns on only series 0 and 2.
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Active = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Color = Constant.SpectralAnalysisSeriesColor[_TeeChart.SeriesCount - 1];
                _TeeChart.Series(_TeeChart.SeriesCount - 1).HorizontalAxis = EHorizontalAxis.aBottomAxis;
                // The name has to be set before the Marks.Visible step further down, because
                // MarkerExistsOrNot is passed this series' name.
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Name = Constant.SpectralAnalysisSeriesName[_TeeChart.SeriesCount - 1];
                _TeeChart.Series(_TeeChart.SeriesCount - 1).ShowInLegend = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).VerticalAxis = EVerticalAxis.aLeftAxis;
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
                // The marks are shown only when the marker lookup reports one for this series
                // name. All the other mark styling above and below still applies, so the marks
                // look the same whenever they do appear.
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Visible = SpectrumAnalyzer.Marker.MarkFunction.MarkerExistsOrNot(_TeeChart.Series(_TeeChart.SeriesCount - 1).Name);
                // The mark colours are passed as raw integer colour values, not as System.Drawing
                // colours.
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Arrow.Color = 8454016;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.BackColor = 16777215;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Color = 16777215;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Font.Color = 0;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Font.Shadow.Color = 12632256;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Frame.Color = 16777215;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Gradient.StartColor = 16777215;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Gradient.MidColor = 8454016;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Gradient.EndColor = 16777088;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.ShadowColor = 12632256;
            }
            else if (_seriesClass == ESeriesClass.scColorGrid)
            {
                // A colour-grid series is named by its index just like a line series. This is why,
                // in the normal batch order, grids land at indices 1 and 8 and match the name
                // entries tested below.
                _TeeChart.AddSeries(ESeriesClass.scColorGrid);
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Name = Constant.SpectralAnalysisSeriesName[_TeeChart.SeriesCount - 1];
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asColorGrid.SmoothBitmap = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asColorGrid.DrawPlane3D = ECanvas3DPlane.cpX;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asColorGrid.PaletteStyle = EPaletteStyle.psDonut;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asColorGrid.Pen.Visible = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asColorGrid.UseColorRange = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asColorGrid.UsePalette = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asColorGrid.UsePaletteMin = true;
                // The palette runs 101 steps of 0.01 starting at 0.01. It therefore covers values
                // from 0.01 up to 0.01 + 100 × 0.01 = 1.01.
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asColorGrid.PaletteSteps = 101;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asColorGrid.PaletteMin = 0.01;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asColorGrid.PaletteStep = 0.01;
                // The custom lookup table is built only for the grids whose name equals name entry
                // 1 or entry 8. With the normal batch these are the grids added second and ninth.
                uint[] LookUpTabel = null;
                if (_TeeChart.Series(_TeeChart.SeriesCount - 1).Name == Constant.SpectralAnalysisSeriesName[1])
                {
                    LookUpTabel = SpectrumAnalyzer.ColorGrid.Create_Palette(false);
                }
                else if (_TeeChart.Series(_TeeChart.SeriesCount - 1).Name == Constant.SpectralAnalysisSeriesName[8])
                {
                    LookUpTabel = SpectrumAnalyzer.ColorGrid.Create_Palette(false);
                }
                // Whatever LookUpTabel holds after the name checks is handed to AddCustomPalette
                // here.
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asColorGrid.AddCustomPalette(LookUpTabel);
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Active = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).ShowInLegend = false;
            }
            else if (_seriesClass == ESeriesClass.scArrow)
            {
                // The arrow series takes the second-to-last entry of both the colour and the name
                // arrays. Its name goes through Get_Series_Name with the chart, not straight from
                // the array.
                _TeeChart.AddSeries(ESeriesClass.scArrow);
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Active = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Color = Constant.SpectralAnalysisSeriesColor[Constant.SpectralAnalysisSeriesColor.Length - 2];
                _TeeChart.Series(_TeeChart.SeriesCount - 1).ColorEachPoint = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).HorizontalAxis = EHorizontalAxis.aBottomAxis;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Visible = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Name = Get_Series_Name(_TeeChart, Constant.SpectralAnalysisSeriesName[Constant.SpectralAnalysisSeriesName.Length - 2]);
                _TeeChart.Series(_TeeChart.SeriesCount - 1).ShowInLegend = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).VerticalAxis = EVerticalAxis.aLeftAxis;
                // The arrow head is sized from the first ArrowSeriesPara entry, and the width
                // copies that height, so the head is as wide as it is tall.
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asArrow.ArrowHeight = Convert.ToInt32(Constant.ArrowSeriesPara[0]);
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asArrow.ArrowWidth = _TeeChart.Series(_TeeChart.SeriesCount - 1).asArrow.ArrowHeight;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asArrow.Dark3D = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asArrow.Pointer.Style = EPointerStyle.psCross;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asArrow.Pointer.Pen.Style = EChartPenStyle.psSolid;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asArrow.Pointer.Pen.EndStyle = EPenEndStyle.esFlat;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asArrow.Pointer.Pen.Visible = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asArrow.Pointer.Pen.Width = 1;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asArrow.Pointer.Visible = true;
                // Unlike line and grid series, an arrow series ends up active even though it was
                // switched off while being configured.
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Active = true;
            }
            else if (_seriesClass == ESeriesClass.scShape)
            {
                // Shape series share these axis and legend settings. What follows depends on the
                // shape style passed in _Property, and a style other than the three handled leaves
                // the series with no explicit name or colour.
                _TeeChart.AddSeries(ESeriesClass.scShape);
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Active = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).ColorEachPoint = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).HorizontalAxis = EHorizontalAxis.aBottomAxis;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Visible = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).ShowInLegend = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).VerticalAxis = EVerticalAxis.aLeftAxis;
                if (((EShapeStyle)_Property) == EShapeStyle.chasVertLine)//--Draw Band Scope
                {
                    // The vertical-line style uses the last entries of the colour and name arrays,
                    // drawn with a dash-dot pen.
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Pen.Color = Constant.SpectralAnalysisSeriesColor[Constant.SpectralAnalysisSeriesColor.Length - 1];
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Pen.EndStyle = EPenEndStyle.esFlat;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Pen.Style = EChartPenStyle.psDashDot;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Pen.Visible = true;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Pen.Width = 1;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Style = EShapeStyle.chasVertLine;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Transparent = true;
                    // Y0 and Y1 take the largest and smallest double values. This puts the line's
                    // vertical ends beyond any finite axis range.
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Y0 = double.MaxValue;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Y1 = double.MinValue;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Color = Constant.SpectralAnalysisSeriesColor[Constant.SpectralAnalysisSeriesColor.Length - 1];
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Name = Get_Series_Name(_TeeChart, Constant.SpectralAnalysisSeriesName[Constant.SpectralAnalysisSeriesName.Length - 1]);
                }
                else if (((EShapeStyle)_Property) == EShapeStyle.chasRectangle)//--Draw Show Marker
                {
                    // The rectangle style uses the fourth-from-last colour and name entries, with
                    // its pen hidden and its text left-justified and vertically centred.
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Alignment = ETextAlignment.taLeftJustify;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Pen.Color = Constant.SpectralAnalysisSeriesColor[Constant.SpectralAnalysisSeriesColor.Length - 4];
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Pen.Visible = false;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Pen.Width = 1;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Style = EShapeStyle.chasRectangle;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Transparent = true;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.VertAlign = ETeeVertAlign.tvaCenter;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.XYStyle = EShapeXYStyle.xysAxis;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Color = Constant.SpectralAnalysisSeriesColor[Constant.SpectralAnalysisSeriesColor.Length - 4];
                    // The rectangle name is the fourth-from-last name entry plus a number worked
                    // out from the chart's series count. After the 9 normal series, the first
                    // rectangle makes SeriesCount 10 and gets suffix 1, and the twentieth makes it
                    // 29 and gets suffix 20. This numbering holds only if exactly nine series
                    // exist before the first rectangle.
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Name = Constant.SpectralAnalysisSeriesName[Constant.SpectralAnalysisSeriesName.Length - 4] + Convert.ToString(_TeeChart.SeriesCount - 9);
                }
                else if (((EShapeStyle)_Property) == EShapeStyle.chasCircle)//--Draw Cursor
                {
                    // The circle style uses the third-from-last colour and name entries, with its
                    // text centred and aligned to the bottom. Like the vertical line, its name
                    // goes through Get_Series_Name.
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Alignment = ETextAlignment.taCenter;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Pen.Color = Constant.SpectralAnalysisSeriesColor[Constant.SpectralAnalysisSeriesColor.Length - 3];
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Pen.Visible = false;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Style = EShapeStyle.chasCircle;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Transparent = true;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.VertAlign = ETeeVertAlign.tvaBottom;
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Color = Constant.SpectralAnalysisSeriesColor[Constant.SpectralAnalysisSeriesColor.Length - 3];
                    _TeeChart.Series(_TeeChart.SeriesCount - 1).Name = Get_Series_Name(_TeeChart, Constant.SpectralAnalysisSeriesName[Constant.SpectralAnalysisSeriesName.Length - 3]);
                }

                // Every shape series is switched on at the end, whichever style branch ran.
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Active = true;
            }
        }
        /// <summary>
        /// Adds the nine base series in a fixed order: line, grid, six lines, grid. This gives
        /// indices 0 to 8, with grids at 1 and 8, which the palette name checks and the rectangle
        /// numbering rely on.
        /// </summary>
        private void Add_Normal_Series_to_SpectralAnalysis_TeeChart(AxTChart _TeeChart)
        {
            Add_Series_to_SpectralAnalysis_TeeChart(_TeeChart, ESeriesClass.scLine, null);
            Add_Series_to_SpectralAnalysis_TeeChart(_TeeChart, ESeriesClass.scColorGrid, null);
            // These six line series take indices 2 through 7, so they read colour and name entries
            // 2 through 7.
            for (Int32 i = 0; i < 6; i++)
            {
                Add_Series_to_SpectralAnalysis_TeeChart(_TeeChart, ESeriesClass.scLine, null);
            }
            Add_Series_to_SpectralAnalysis_TeeChart(_TeeChart, ESeriesClass.scColorGrid, null);
            // Only series 0 and series 2 are made visible. The other lines and both grids stay
            // hidden until code elsewhere activates them.
            _TeeChart.Series(0).Active = true;
            _TeeChart.Series(2).Active = true;
        }
        /// <summary>
        /// Appends twenty rectangle shapes, which become series 9 to 28 and are numbered 1 to 20
        /// when called right after the normal series.
        /// </summary>
        private void Add_Display_Areas_Series_to_SpectralAnalysis_TeeChart(AxTChart _TeeChart)
        {
            for (Int32 i = 0; i < 20; i++)
            {
                Add_Series_to_SpectralAnalysis_TeeChart(_TeeChart, ESeriesClass.scShape, EShapeStyle.chasRectangle);
            }
        }
        /// <summary>
        /// Sets up the spectral-analysis chart. The call order is fixed: the chart is styled first,
        /// then the nine base series, then the twenty rectangles, so every series sits at the index
        /// the naming code expects.
        /// </summary>
        private void SpectralAnalysis_TeeChart_Initialize()
        {
            SpectralAnalysis_TeeChart_Initialize(tchSpectralAnalysis);
            Add_Normal_Series_to_SpectralAnalysis_TeeChart(tchSpectralAnalysis);
            Add_Display_Areas_Series_to_SpectralAnalysis_TeeChart(tchSpectralAnalysis);
            // The chart's control name is set only after all the series are added.
            tchSpectralAnalysis.Name = "SA";
            // The mark, mouse-down and scroll handlers are attached once the series exist, so any
            // event they receive refers to a fully built set of series.
            tchSpectralAnalysis.OnGetSeriesMark += tchSpectralAnalysis_OnGetSeriesMark;
            tchSpectralAnalysis.OnMouseDown += tchSpectralAnalysis_OnMouseDown;
            tchSpectralAnalysis.OnScroll += tchSpectralAnalysis_OnScroll;
            // The chart becomes a child of the first diagram panel.
            pnlDiagramDisplay[0].Controls.Add(tchSpectralAnalysis);
        }//Spectural_Analysis_TeeChart_Initialize
        /// <summary>
        /// Styles the waterfall chart as a flat 2D plot. The axes are fixed-range, the bottom axis
        /// has a frequency title and the amplitude title is in the subheader; zoom, scrolling and
        /// the timer are all switched off.
        /// </summary>
        private void Waterfall_SpectralAnalysis_TeeChart_Initialize(AxTChart _TeeChart)
        {
            // The chart is added to the form before any property is set. The later add to the
            // diagram panel re-parents it, because a WinForms control can have only one parent.
            this.Controls.Add(_TeeChart);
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
            // With automatic scaling off, the left axis keeps whatever minimum and maximum are set
            // explicitly rather than fitting the data.
            _TeeChart.Axis.Left.Automatic = false;
            _TeeChart.Axis.Left.AutomaticMaximum = false;
            _TeeChart.Axis.Left.AutomaticMinimum = false;
            // The left axis title is blanked, hidden and given zero size. The amplitude caption is
            // shown in the subheader instead.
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
            // The bottom axis is also fixed-range, so its limits have to be set by other code for
            // data to show in view.
            _TeeChart.Axis.Bottom.Automatic = false;
            _TeeChart.Axis.Bottom.AutomaticMaximum = false;
            _TeeChart.Axis.Bottom.AutomaticMinimum = false;
            // The bottom title joins the second axis-title entry with the second frequency unit in
            // square brackets.
            _TeeChart.Axis.Bottom.Title.Caption = Constant.SpectralAnalysisAxisTitle[1] + "[" + UnitConversion.FrequencyUnit[1] + "]";
            _TeeChart.Axis.Bottom.Title.Visible = true;
            _TeeChart.Axis.Bottom.TitleSize = 0;
            _TeeChart.Axis.Bottom.Labels.Angle = 0;
            _TeeChart.Axis.Bottom.Labels.Align = EAxisLabelAlign.alDefault;
            _TeeChart.Axis.Bottom.Labels.OnAxis = true;
            // Bottom labels use text labels while the left axis uses numeric values, so the bottom
            // axis shows whatever label text the points carry.
            _TeeChart.Axis.Bottom.Labels.Style = EAxisLabelStyle.talText;
            _TeeChart.Axis.Bottom.Labels.Visible = true;
            _TeeChart.Axis.Bottom.Otherside = false;
            _TeeChart.Axis.Bottom.TickOnLabelsOnly = true;
            _TeeChart.Axis.Bottom.Inverted = false;
            _TeeChart.Axis.Bottom.Visible = true;
            _TeeChart.Header.Text.Clear();
            _TeeChart.Header.Visible = true;
            _TeeChart.SubHeader.Text.Clear();
            // The subheader holds the amplitude caption, built from the first axis-title entry and
            // the first amplitude unit in brackets, and is left-justified so it sits above the
            // left axis.
            _TeeChart.SubHeader.Text.Add(Constant.SpectralAnalysisAxisTitle[0] + "[" + UnitConversion.AmplitudeUnit[0] + "]");
            _TeeChart.SubHeader.Alignment = ETitleAlignment.taLeftJustify;
            _TeeChart.SubHeader.Visible = true;
            _TeeChart.Footer.Text.Clear();
            _TeeChart.Footer.Visible = false;
            _TeeChart.SubFooter.Text.Clear();
            _TeeChart.SubFooter.Visible = false;
            // Scrolling, mouse-wheel scrolling and zoom are all disabled, so the user cannot
            // change the waterfall's view from the mouse. The right-button setting applies only if
            // scrolling is enabled again.
            _TeeChart.Scroll.Enable = EChartScroll.pmNone;
            _TeeChart.Environment.MouseWheelScroll = false;
            _TeeChart.Scroll.MouseButton = EMouseButton.mbRight;
            _TeeChart.Zoom.Enable = false;
            _TeeChart.ClipPoints = true;
            // The timer interval is set, but the timer stays disabled here.
            _TeeChart.TimerInterval = 1200;
            _TeeChart.TimerEnabled = false;
        }//Waterfall_Spectural_Analysis_TeeChart_Initialize

        /// <summary>
        /// Adds the waterfall's colour-grid series; any other series class passed in adds nothing.
        /// Unlike the spectral grids, it has a fixed name, draws on the Z plane, and always builds
        /// its palette with Create_Palette(false).
        /// </summary>
        private void Add_Series_to_WaterfallSpectralAnalysis_TeeChart(AxTChart _TeeChart, ESeriesClass _seriesClass)
        {
            if (_seriesClass == ESeriesClass.scColorGrid)
            {
                _TeeChart.AddSeries(ESeriesClass.scColorGrid);
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Name = "waterfall";
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asColorGrid.SmoothBitmap = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asColorGrid.DrawPlane3D = ECanvas3DPlane.cpZ;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asColorGrid.PaletteStyle = EPaletteStyle.psDonut;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asColorGrid.Pen.Visible = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asColorGrid.UseColorRange = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asColorGrid.UsePalette = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asColorGrid.UsePaletteMin = true;
                // The palette uses the same scale as the spectral grids: 101 steps of 0.01 from
                // 0.01, reaching 1.01.
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asColorGrid.PaletteSteps = 101;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asColorGrid.PaletteMin = 0.01;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asColorGrid.PaletteStep = 0.01;
                uint[] LookUpTabel = SpectrumAnalyzer.ColorGrid.Create_Palette(false);
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asColorGrid.AddCustomPalette(LookUpTabel);
                // The grid is added inactive; the wrapper overload below switches it on.
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Active = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).ShowInLegend = false;
            }
        }
        /// <summary>
        /// Adds the single waterfall grid and then shows it. Series(0) is that grid only when the
        /// chart started with no series.
        /// </summary>
        private void Add_Series_to_WaterfallSpectralAnalysis_TeeChart(AxTChart _TeeChart)
        {
            Add_Series_to_WaterfallSpectralAnalysis_TeeChart(_TeeChart, ESeriesClass.scColorGrid);
            _TeeChart.Series(0).Active = true;
        }
        /// <summary>
        /// Sets up the waterfall chart in the same order as the spectral one: style it, add its
        /// grid, name it, then move it into the first diagram panel.
        /// </summary>
        private void Waterfall_SpectralAnalysis_TeeChart_Initialize()
        {
            Waterfall_SpectralAnalysis_TeeChart_Initialize(tchWaterfallSpectralAnalysis);
            Add_Series_to_WaterfallSpectralAnalysis_TeeChart(tchWaterfallSpectralAnalysis);
            tchWaterfallSpectralAnalysis.Name = "WaterFall";
            // Both charts are placed in the same first diagram panel, after the waterfall chart
            // was first added to the form's own controls.
            pnlDiagramDisplay[0].Controls.Add(tchWaterfallSpectralAnalysis);
        }//Waterfall_Spectural_Analysis_TeeChart_Initialize
    }
}//DORMEVAN
