namespace DORMEVAN
{
    using System;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using TeeChart;
    using Common;

    public partial class MainForm : Form
    {                
        private void IQ_TeeChart_Initialize(AxTeeChart.AxTChart _TeeChart, bool leftText, bool bottomText)
        {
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
            _TeeChart.Panel.MarginTop = 2;
            _TeeChart.Panel.MarginBottom = 2;
            _TeeChart.Panel.MarginLeft = 1;
            _TeeChart.Panel.MarginRight = 3;
            _TeeChart.Axis.DrawAxesBeforeSeries = true;

            // Axis
            _TeeChart.Axis.Visible = true;

            //Axis Left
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
            _TeeChart.Axis.Left.SetMinMax(-200, 200);
            _TeeChart.Axis.Left.Increment = 40;
            _TeeChart.Axis.Left.Title.Caption = String.Empty;
            _TeeChart.Axis.Left.Title.Visible = false;
            _TeeChart.Axis.Left.TitleSize = 0;
            _TeeChart.Axis.Left.Labels.Angle = 0;
            _TeeChart.Axis.Left.Labels.Align = TeeChart.EAxisLabelAlign.alDefault;
            _TeeChart.Axis.Left.Labels.OnAxis = true;
            if (leftText)
            {
                _TeeChart.Axis.Left.Labels.Style = EAxisLabelStyle.talText;
            }
            else
            {
                _TeeChart.Axis.Left.Labels.Style = EAxisLabelStyle.talValue;
            }            
            _TeeChart.Axis.Left.Labels.Visible = true;
            _TeeChart.Axis.Left.Otherside = false;
            _TeeChart.Axis.Left.TickOnLabelsOnly = true;
            _TeeChart.Axis.Left.Inverted = false;
            _TeeChart.Axis.Left.Visible = true;

            // Axis Bottom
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
            _TeeChart.Axis.Bottom.SetMinMax(0, 101);
            _TeeChart.Axis.Bottom.Increment = 10;
            _TeeChart.Axis.Bottom.Title.Caption = String.Empty;
            _TeeChart.Axis.Bottom.Title.Visible = true;
            _TeeChart.Axis.Bottom.TitleSize = 0;
            _TeeChart.Axis.Bottom.Labels.Angle = 0;
            _TeeChart.Axis.Bottom.Labels.Align = TeeChart.EAxisLabelAlign.alDefault;
            _TeeChart.Axis.Bottom.Labels.OnAxis = true;
            if (bottomText)
            {
                _TeeChart.Axis.Bottom.Labels.Style = EAxisLabelStyle.talText;
            }
            else
            {
                _TeeChart.Axis.Bottom.Labels.Style = EAxisLabelStyle.talValue;
            }            
            _TeeChart.Axis.Bottom.Labels.Visible = true;
            _TeeChart.Axis.Bottom.Otherside = false;
            _TeeChart.Axis.Bottom.TickOnLabelsOnly = true;
            _TeeChart.Axis.Bottom.Inverted = false;           
            _TeeChart.Axis.Bottom.Visible = true;

            // Header
            _TeeChart.Header.Text.Clear();
            _TeeChart.Header.Alignment = TeeChart.ETitleAlignment.taCenter;
            _TeeChart.Header.Visible = true;

            // subHeader
            _TeeChart.SubHeader.Text.Clear();
            _TeeChart.SubHeader.Text.Add("");
            _TeeChart.SubHeader.Alignment = TeeChart.ETitleAlignment.taLeftJustify;
            _TeeChart.SubHeader.Visible = true;

            // footer
            _TeeChart.Footer.Text.Clear();
            _TeeChart.Footer.Visible = true;

            // subfooter
            _TeeChart.SubFooter.Text.Clear();
            _TeeChart.SubFooter.Visible = false;

            _TeeChart.Scroll.Enable = TeeChart.EChartScroll.pmHorizontal;
            _TeeChart.Scroll.MouseButton = TeeChart.EMouseButton.mbRight;
            _TeeChart.Zoom.Enable = false;

            _TeeChart.ClipPoints = true;
            _TeeChart.TimerInterval = 0;
            _TeeChart.TimerEnabled = false;
        }


        private void Add_Series_to_IQ_TeeChart(AxTeeChart.AxTChart _TeeChart, ESeriesClass _seriesClass, int index, int lineWidth)
        {
            if (_seriesClass == TeeChart.ESeriesClass.scLine)
            {
                _TeeChart.AddSeries(TeeChart.ESeriesClass.scLine);
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.ClickableLine = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.Dark3D = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.LinePen.Style = TeeChart.EChartPenStyle.psSolid;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.LinePen.EndStyle = TeeChart.EPenEndStyle.esFlat;                
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.LinePen.Visible = true;               
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asLine.LinePen.Width = lineWidth;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Active = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Color = Constant.IQChartSeriesColor[_TeeChart.SeriesCount - 1];
                _TeeChart.Series(_TeeChart.SeriesCount - 1).HorizontalAxis = TeeChart.EHorizontalAxis.aBottomAxis;                
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Name = Constant.IQChartSeriesName[_TeeChart.SeriesCount - 1];
                _TeeChart.Series(_TeeChart.SeriesCount - 1).ShowInLegend = false;                
                _TeeChart.Series(_TeeChart.SeriesCount - 1).VerticalAxis = TeeChart.EVerticalAxis.aLeftAxis;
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
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Gradient.Direction = TeeChart.EGradientDirection.gdLeftRight;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Gradient.Visible = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Multiline = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.ShadowSize = 1;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.ShapeStyle = TeeChart.EChartObjectShapeStyle.fosRoundRectangle;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Style = TeeChart.EMarkStyle.smsLabel;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Transparency = 10;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Transparent = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Visible = false;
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
            else if (_seriesClass == TeeChart.ESeriesClass.scPoint)
            {
                _TeeChart.AddSeries(TeeChart.ESeriesClass.scPoint);
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint.Dark3D = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint.Pointer.Style = TeeChart.EPointerStyle.psCircle;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint.Pointer.Pen.Visible = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint.Pointer.HorizontalSize = 3;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).asPoint.Pointer.VerticalSize = 3;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Active = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Color = Constant.ConstellationChartSeriesColor;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).HorizontalAxis = TeeChart.EHorizontalAxis.aBottomAxis;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Name = "freqChart" + (_TeeChart.SeriesCount - 1).ToString();
                _TeeChart.Series(_TeeChart.SeriesCount - 1).ShowInLegend = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).VerticalAxis = TeeChart.EVerticalAxis.aLeftAxis;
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
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Gradient.Direction = TeeChart.EGradientDirection.gdLeftRight;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Gradient.Visible = true;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Multiline = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.ShadowSize = 1;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.ShapeStyle = TeeChart.EChartObjectShapeStyle.fosRoundRectangle;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Style = TeeChart.EMarkStyle.smsLabel;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Transparency = 10;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Transparent = false;
                _TeeChart.Series(_TeeChart.SeriesCount - 1).Marks.Visible = false;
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
        }

        private void IQ_TeeChart_Initialize()
        {
            IQ_TeeChart_Initialize(tchIQRawData, false, true);
            IQ_TeeChart_Initialize(tchIQPhaseShift, true, false);
            tchIQRawData.Name = Constant.DigitalDemodulationChartType.IQRawData.ToString();
            tchIQPhaseShift.Name = Constant.DigitalDemodulationChartType.IQPhaseShift.ToString();

            pnlDiagramDisplay[1].Controls.Add(tchIQRawData);
            pnlDiagramDisplay[1].Controls.Add(tchIQPhaseShift);

            tchIQRawData.Header.Text.Add(Constant.DigitalDemodulationChartType.IQRawData.ToString());
            tchIQPhaseShift.Header.Text.Add(Constant.DigitalDemodulationChartType.IQPhaseShift.ToString());

            Add_Series_to_IQ_TeeChart(tchIQRawData, ESeriesClass.scLine, 0, 1);
            Add_Series_to_IQ_TeeChart(tchIQRawData, ESeriesClass.scLine, 1, 3);
            Add_Series_to_IQ_TeeChart(tchIQRawData, ESeriesClass.scPoint, 2, 1);

            Add_Series_to_IQ_TeeChart(tchIQPhaseShift, ESeriesClass.scLine, 0, 1);
            Add_Series_to_IQ_TeeChart(tchIQPhaseShift, ESeriesClass.scLine, 1, 1);
            Add_Series_to_IQ_TeeChart(tchIQPhaseShift, ESeriesClass.scLine, 2, 1);
        }

        private void EVM_TeeChart_Initialize(AxTeeChart.AxTChart _TeeChart)
        {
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
            _TeeChart.Panel.MarginTop = 2;
            _TeeChart.Panel.MarginBottom = 2;
            _TeeChart.Panel.MarginLeft = 1;
            _TeeChart.Panel.MarginRight = 3;
            _TeeChart.Axis.DrawAxesBeforeSeries = true;

            // Axis
            _TeeChart.Axis.Visible = true;

            // Axis left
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
            _TeeChart.Axis.Left.SetMinMax(0, 40);
            _TeeChart.Axis.Left.Increment = 5;
            _TeeChart.Axis.Left.Title.Caption = "Module(%)";
            _TeeChart.Axis.Left.Title.Visible = true;
            _TeeChart.Axis.Left.TitleSize = 0;
            _TeeChart.Axis.Left.Labels.Angle = 0;
            _TeeChart.Axis.Left.Labels.Align = TeeChart.EAxisLabelAlign.alDefault;
            _TeeChart.Axis.Left.Labels.OnAxis = true;
            _TeeChart.Axis.Left.Labels.Style = EAxisLabelStyle.talValue;
            _TeeChart.Axis.Left.Labels.Visible = true;
            _TeeChart.Axis.Left.Otherside = false;
            _TeeChart.Axis.Left.TickOnLabelsOnly = true;
            _TeeChart.Axis.Left.Inverted = false;
            _TeeChart.Axis.Left.Visible = true;

            //Axis right
            _TeeChart.Axis.Right.Automatic = false;
            _TeeChart.Axis.Right.AutomaticMaximum = false;
            _TeeChart.Axis.Right.AutomaticMinimum = false;
            _TeeChart.Axis.Right.SetMinMax(-20, 20);
            _TeeChart.Axis.Right.Increment = 5;
            _TeeChart.Axis.Right.Title.Caption = "Phase";
            _TeeChart.Axis.Right.Title.Visible = true;
            _TeeChart.Axis.Right.TitleSize = 0;
            _TeeChart.Axis.Right.Labels.Angle = 0;
            _TeeChart.Axis.Right.Labels.Align = TeeChart.EAxisLabelAlign.alDefault;
            _TeeChart.Axis.Right.Labels.OnAxis = true;
            _TeeChart.Axis.Right.Labels.Style = EAxisLabelStyle.talValue;
            _TeeChart.Axis.Right.Labels.Visible = true;
            _TeeChart.Axis.Right.Otherside = true;
            _TeeChart.Axis.Right.TickOnLabelsOnly = true;
            _TeeChart.Axis.Right.Inverted = false;
            _TeeChart.Axis.Right.Visible = true;

            // Axis Bottom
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
            _TeeChart.Axis.Bottom.SetMinMax(0, 200);
            _TeeChart.Axis.Bottom.Increment = 20;
            _TeeChart.Axis.Bottom.Title.Caption = String.Empty;
            _TeeChart.Axis.Bottom.Title.Visible = false;
            _TeeChart.Axis.Bottom.TitleSize = 0;
            _TeeChart.Axis.Bottom.Labels.Angle = 0;
            _TeeChart.Axis.Bottom.Labels.Align = TeeChart.EAxisLabelAlign.alDefault;
            _TeeChart.Axis.Bottom.Labels.OnAxis = true;
            _TeeChart.Axis.Bottom.Labels.Style = EAxisLabelStyle.talValue;
            _TeeChart.Axis.Bottom.Labels.Visible = true;
            _TeeChart.Axis.Bottom.Otherside = false;
            _TeeChart.Axis.Bottom.TickOnLabelsOnly = true;
            _TeeChart.Axis.Bottom.Inverted = false;
            _TeeChart.Axis.Bottom.Visible = true;
           
            // Header
            _TeeChart.Header.Text.Clear();
            _TeeChart.Header.Alignment = TeeChart.ETitleAlignment.taCenter;
            _TeeChart.Header.Visible = true;

            // subHeader
            _TeeChart.SubHeader.Text.Clear();
            _TeeChart.SubHeader.Visible = false;

            // footer
            _TeeChart.Footer.Text.Clear();
            _TeeChart.Footer.Visible = false;

            // subfooter
            _TeeChart.SubFooter.Text.Clear();
            _TeeChart.SubFooter.Visible = false;

            _TeeChart.Scroll.Enable = TeeChart.EChartScroll.pmNone;
            _TeeChart.Scroll.MouseButton = TeeChart.EMouseButton.mbRight;
            _TeeChart.Zoom.Enable = false;

            _TeeChart.ClipPoints = true;
            _TeeChart.TimerInterval = 0;
            _TeeChart.TimerEnabled = false;
        }
    }
}
