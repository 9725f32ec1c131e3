/*
 * Builds the form's panel layout and sets up a TeeChart ActiveX chart for spectral analysis
 * display. Panel_Initialize only sets properties and parents on single panels, so they must
 * already exist when it runs. It does create every element of the pnlDeviceStatus,
 * pnlSystemButtons and pnlDiagramDisplay arrays, which must already be allocated to their final
 * length. The panels form a tree: top-level panels go straight on the form, pnlSummaryDisplay and
 * pnlCenterDisplay go inside pnlMainDisplay, most working panels go inside pnlCenterDisplay, and
 * the pnlTSG group nests one level deeper. SpectralAnalysis_TeeChart_Initialize takes a chart from
 * the caller, places it on the form, and fixes its look, axes, titles and mouse handling for a 2D
 * plot with manually scaled axes.
 */
using System.Drawing;
using System.Windows.Forms;


using AxTeeChart;
using TeeChart;
using Common;

namespace DORMEVAN
{
    public partial class MainForm : System.Windows.Forms.Form 
    {
        /// <summary>
        /// Most panels get AutoSize false and Dock None, so nothing here sets their size or
        /// position. Only pnlSummaryDisplay, pnlTSGInfo and pnlTSGDiagram are docked. The other
        /// panels need Location and Size set in code outside this method.
        /// </summary>
        private void Panel_Initialize()
        {
            // 
            // pnlFunctionButtons
            // 
            this.pnlFunctionButtons.AutoSize = false;
            this.pnlFunctionButtons.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pnlFunctionButtons.Dock = System.Windows.Forms.DockStyle.None;
            this.pnlFunctionButtons.Enabled = true;
            this.pnlFunctionButtons.Visible = true;

            // Controls.Add appends to the form's collection. In Windows Forms a lower index is
            // drawn in front, so the order of these Add calls decides which panel is on top where
            // they overlap.
            this.Controls.Add(this.pnlFunctionButtons);

            // 
            // pnlKeyButtons
            // 
            this.pnlKeyButtons.AutoSize = false;
            this.pnlKeyButtons.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pnlKeyButtons.Dock = System.Windows.Forms.DockStyle.None;
            this.pnlKeyButtons.Enabled = true;
            this.pnlKeyButtons.Visible = true;

            this.Controls.Add(this.pnlKeyButtons);

            // 
            // pnlDeviceStatus
            // 
            for (int Row = this.pnlDeviceStatus.GetLowerBound(0); Row <= this.pnlDeviceStatus.GetUpperBound(0); Row++)
            {
                // Each slot is filled with a new Panel, running from GetLowerBound to
                // GetUpperBound so any array bounds work. For example, an array of length 3 yields
                // three panels, added to the form in index order 0, 1, 2.
                this.pnlDeviceStatus[Row] = new System.Windows.Forms.Panel();

                this.pnlDeviceStatus[Row].AutoSize = false;
                this.pnlDeviceStatus[Row].BorderStyle = System.Windows.Forms.BorderStyle.None;
                this.pnlDeviceStatus[Row].Dock = System.Windows.Forms.DockStyle.None;
                this.pnlDeviceStatus[Row].Enabled = true;
                this.pnlDeviceStatus[Row].Visible = true;

                this.Controls.Add(this.pnlDeviceStatus[Row]);
            }

            // 
            // pnlMainDisplay
            // 
            this.pnlMainDisplay.AutoSize = false;
            this.pnlMainDisplay.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pnlMainDisplay.Dock = System.Windows.Forms.DockStyle.None;
            this.pnlMainDisplay.Enabled = true;
            this.pnlMainDisplay.Visible = true;

            // pnlMainDisplay is attached to the form here. pnlSummaryDisplay and pnlCenterDisplay
            // are added to pnlMainDisplay below, so their coordinates are relative to it, not to
            // the form.
            this.Controls.Add(this.pnlMainDisplay);

            //
            //  pnlSystemButtons
            //
            for (int Row = this.pnlSystemButtons.GetLowerBound(0); Row <= this.pnlSystemButtons.GetUpperBound(0); Row++)
            {
                // Created the same way as the pnlDeviceStatus array: one new, undocked, visible
                // panel per element, each parented directly to the form.
                this.pnlSystemButtons[Row] = new System.Windows.Forms.Panel();

                this.pnlSystemButtons[Row].AutoSize = false;
                this.pnlSystemButtons[Row].BorderStyle = System.Windows.Forms.BorderStyle.None;
                this.pnlSystemButtons[Row].Dock = System.Windows.Forms.DockStyle.None;
                this.pnlSystemButtons[Row].Enabled = true;
                this.pnlSystemButtons[Row].Visible = true;

                this.Controls.Add(this.pnlSystemButtons[Row]);
            }

            // 
            // pnlMessageDisplay
            // 
            this.pnlMessageDisplay.AutoSize = false;
            this.pnlMessageDisplay.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pnlMessageDisplay.Dock = System.Windows.Forms.DockStyle.None;
            this.pnlMessageDisplay.Enabled = true;
            this.pnlMessageDisplay.Visible = true;

            this.Controls.Add(this.pnlMessageDisplay);

            // 
            // pnlSummaryDisplay
            // 
            this.pnlSummaryDisplay.AutoSize = false;
            this.pnlSummaryDisplay.BorderStyle = System.Windows.Forms.BorderStyle.None;
            // Docking to Top stretches this panel across the full width of pnlMainDisplay and pins
            // it to its top edge. Only its Height stays under code control.
            this.pnlSummaryDisplay.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSummaryDisplay.Enabled = true;
            this.pnlSummaryDisplay.Visible = true;

            this.pnlMainDisplay.Controls.Add(this.pnlSummaryDisplay);

            // 
            // pnlCenterDisplay
            // 
            this.pnlCenterDisplay.AutoSize = false;
            // Only pnlCenterDisplay and pnlTSG get a sunken Fixed3D border, setting them apart
            // from the borderless panels around them.
            this.pnlCenterDisplay.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlCenterDisplay.Dock = System.Windows.Forms.DockStyle.None;
            this.pnlCenterDisplay.Enabled = true;
            this.pnlCenterDisplay.Visible = true;

            this.pnlMainDisplay.Controls.Add(this.pnlCenterDisplay);

            //
            //  pnlBottomDisplay
            //
            this.pnlBottomDisplay.AutoSize = false;
            this.pnlBottomDisplay.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pnlBottomDisplay.Dock = System.Windows.Forms.DockStyle.None;
            this.pnlBottomDisplay.Enabled = true;
            this.pnlBottomDisplay.Visible = true;

            // pnlBottomDisplay, pnlAuxiliaryFuctionButtons, pnlSecondFunctionButtons,
            // pnlCornerUnit, the diagram panels and pnlTSG all live inside pnlCenterDisplay.
            // Hiding or moving the center panel therefore affects all of them together.
            this.pnlCenterDisplay.Controls.Add(this.pnlBottomDisplay);

            // 
            // pnlAuxiliaryFuctionButtons
            // 
            this.pnlAuxiliaryFuctionButtons.AutoSize = false;
            this.pnlAuxiliaryFuctionButtons.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pnlAuxiliaryFuctionButtons.Dock = System.Windows.Forms.DockStyle.None;
            this.pnlAuxiliaryFuctionButtons.Enabled = true;
            this.pnlAuxiliaryFuctionButtons.Visible = true;

            this.pnlCenterDisplay.Controls.Add(this.pnlAuxiliaryFuctionButtons);

            // 
            // pnlSecondFunctionButtons
            // 
            this.pnlSecondFunctionButtons.AutoSize = false;
            this.pnlSecondFunctionButtons.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pnlSecondFunctionButtons.Dock = System.Windows.Forms.DockStyle.None;
            this.pnlSecondFunctionButtons.Enabled = true;
            // This is the only panel here whose Tag is set. It starts with Constant.EmptyString
            // instead of the default null Tag.
            this.pnlSecondFunctionButtons.Tag = Constant.EmptyString;
            this.pnlSecondFunctionButtons.Visible = true;
            
            this.pnlCenterDisplay.Controls.Add(this.pnlSecondFunctionButtons);

            // 
            // pnlCornerUnit
            // 
            this.pnlCornerUnit.AutoSize = false;
            this.pnlCornerUnit.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pnlCornerUnit.Dock = System.Windows.Forms.DockStyle.None;
            this.pnlCornerUnit.Enabled = true;
            this.pnlCornerUnit.Visible = true;

            this.pnlCenterDisplay.Controls.Add(this.pnlCornerUnit);

            //
            //  pnlDiagramDisplay
            // 
            for (int Row = this.pnlDiagramDisplay.GetLowerBound(0); Row <= this.pnlDiagramDisplay.GetUpperBound(0); Row++)
            {
                // Diagram panels are created per array element like the other arrays. They are
                // parented to pnlCenterDisplay, not to the form.
                this.pnlDiagramDisplay[Row] = new System.Windows.Forms.Panel();

                this.pnlDiagramDisplay[Row].AutoSize = false;
                this.pnlDiagramDisplay[Row].BorderStyle = System.Windows.Forms.BorderStyle.None;
                this.pnlDiagramDisplay[Row].Dock = System.Windows.Forms.DockStyle.None;
                this.pnlDiagramDisplay[Row].Enabled = true;
                this.pnlDiagramDisplay[Row].Visible = true;

                this.pnlCenterDisplay.Controls.Add(this.pnlDiagramDisplay[Row]);

            }

            //
            // pnlTSG
            //
            this.pnlTSG.AutoSize = false;
            this.pnlTSG.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlTSG.Dock = System.Windows.Forms.DockStyle.None;
            this.pnlTSG.Enabled = true;
            // pnlTSG starts hidden. A child control shows only while its parent is visible, so
            // pnlTSGInfo, pnlTSGButton and pnlTSGDiagram stay off screen until pnlTSG is made
            // visible, even though each has Visible true.
            this.pnlTSG.Visible = false;

            this.pnlCenterDisplay.Controls.Add(this.pnlTSG);

            //
            // pnlTSGInfo
            //
            this.pnlTSGInfo.AutoSize = false;
            this.pnlTSGInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            // Inside pnlTSG, the info strip is docked to the top on a black background and the
            // diagram is docked to the bottom. pnlTSGButton is not docked and keeps whatever
            // position it is given.
            this.pnlTSGInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTSGInfo.Enabled = true;
            this.pnlTSGInfo.Visible = true;
            this.pnlTSGInfo.BackColor = System.Drawing.Color.Black;

            this.pnlTSG.Controls.Add(this.pnlTSGInfo);

            //
            // pnlTSGButton
            //
            this.pnlTSGButton.AutoSize = false;
            this.pnlTSGButton.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pnlTSGButton.Dock = System.Windows.Forms.DockStyle.None;
            this.pnlTSGButton.Enabled = true;
            this.pnlTSGButton.Visible = true;

            this.pnlTSG.Controls.Add(this.pnlTSGButton);

            //
            // pnlTSGDiagram
            //
            this.pnlTSGDiagram.AutoSize = false;
            this.pnlTSGDiagram.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pnlTSGDiagram.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlTSGDiagram.Enabled = true;
            this.pnlTSGDiagram.Visible = true;

            this.pnlTSG.Controls.Add(this.pnlTSGDiagram);

            // 
            // pnlSetSN
            // 
            this.pnlSetSN.AutoSize = false;
            // pnlSetSN is the only panel with a FixedSingle border. It goes straight onto the form
            // rather than into the display hierarchy.
            this.pnlSetSN.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlSetSN.Dock = System.Windows.Forms.DockStyle.None;
            this.pnlSetSN.Enabled = true;
            this.pnlSetSN.Visible = true;

            this.Controls.Add(this.pnlSetSN);
        }

        /// <summary>
        /// The chart is added to the form's Controls before any property is set, so the ActiveX
        /// control is sited on the form when it is configured. The method does not create the
        /// chart, so the caller must pass a constructed AxTChart.
        /// </summary>
        private void SpectralAnalysis_TeeChart_Initialize(AxTeeChart.AxTChart _TeeChart)
        {
            this.Controls.Add(_TeeChart);

            _TeeChart.Aspect.View3D = false;
            // Chart3DPercent sets the depth of a 3D view, so it has no effect while View3D is
            // false.
            _TeeChart.Aspect.Chart3DPercent = 100;

            _TeeChart.Frame.EndStyle = TeeChart.EPenEndStyle.esSquare;
            _TeeChart.Frame.Style = TeeChart.EChartPenStyle.psSolid;
            // The outer chart frame pen is configured but hidden. Only the back wall draws a
            // visible boundary around the plot area.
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
            
            // Drawing axes before series puts the grid lines and ticks underneath the plotted data
            // rather than on top of it.
            _TeeChart.Axis.DrawAxesBeforeSeries = true;
            _TeeChart.Axis.Visible = true;
            //
            //Left Axis 
            //
            _TeeChart.Axis.Left.GridPen.EndStyle = TeeChart.EPenEndStyle.esSquare;
            _TeeChart.Axis.Left.GridPen.Style = TeeChart.EChartPenStyle.psSolid;
            _TeeChart.Axis.Left.GridPen.Visible = true;
            _TeeChart.Axis.Left.GridPen.Width = 1;

            _TeeChart.Axis.Left.MinorGrid.EndStyle = TeeChart.EPenEndStyle.esSquare;
            _TeeChart.Axis.Left.MinorGrid.Style = TeeChart.EChartPenStyle.psSmallDots;
            _TeeChart.Axis.Left.MinorGrid.Visible = true;
            _TeeChart.Axis.Left.MinorGrid.Width = 1;
            // With MinorTickCount 4, each interval between two major ticks gets four minor ticks
            // and matching dotted minor grid lines, splitting it into five parts.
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

            // Automatic scaling is off at both ends, so the left axis range is not derived from
            // series data. Minimum and Maximum have to be set explicitly, or data outside the
            // range is clipped.
            _TeeChart.Axis.Left.Automatic = false;
            _TeeChart.Axis.Left.AutomaticMaximum = false;
            _TeeChart.Axis.Left.AutomaticMinimum = false;

            // The vertical axis has no title of its own. Its caption, built from the amplitude
            // unit, is shown in the left-justified SubHeader set further down.
            _TeeChart.Axis.Left.Title.Caption = string.Empty;
            _TeeChart.Axis.Left.Title.Visible = false;
            _TeeChart.Axis.Left.TitleSize = 0;

            _TeeChart.Axis.Left.Labels.Angle = 0;
            _TeeChart.Axis.Left.Labels.Align = TeeChart.EAxisLabelAlign.alDefault;
            _TeeChart.Axis.Left.Labels.OnAxis = true;
            // The left axis labels numeric values (talValue). The bottom axis uses talText, so its
            // labels come from the point label text of the series.
            _TeeChart.Axis.Left.Labels.Style = TeeChart.EAxisLabelStyle.talValue;
            _TeeChart.Axis.Left.Labels.Visible = true;

            _TeeChart.Axis.Left.Otherside = false;
            // Ticks are drawn only at labelled positions, so the spacing of major ticks and grid
            // lines follows the labels chosen by the chart.
            _TeeChart.Axis.Left.TickOnLabelsOnly = true;
            _TeeChart.Axis.Left.Inverted = false;
            _TeeChart.Axis.Left.Visible = true;
            //
            //Bottom Axis
            //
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

            // Like the left axis, the bottom axis needs its range set explicitly because automatic
            // minimum and maximum are off.
            _TeeChart.Axis.Bottom.Automatic = false;
            _TeeChart.Axis.Bottom.AutomaticMaximum = false;
            _TeeChart.Axis.Bottom.AutomaticMinimum = false;

            // The caption joins element 1 of SpectralAnalysisAxisTitle with element 1 of
            // FrequencyUnit in square brackets. A title "A" and unit "B" give "A[B]". Both arrays
            // must have at least two elements.
            _TeeChart.Axis.Bottom.Title.Caption = Constant.SpectralAnalysisAxisTitle[1] + "[" + Unit.UnitConversion.FrequencyUnit[1] + "]";
            _TeeChart.Axis.Bottom.Title.Visible = true;
            _TeeChart.Axis.Bottom.TitleSize = 0;

            _TeeChart.Axis.Bottom.Labels.Angle = 0;
            _TeeChart.Axis.Bottom.Labels.Align = TeeChart.EAxisLabelAlign.alDefault;
            _TeeChart.Axis.Bottom.Labels.OnAxis = true;
            _TeeChart.Axis.Bottom.Labels.Style = TeeChart.EAxisLabelStyle.talText;
            _TeeChart.Axis.Bottom.Labels.Visible = true;

            _TeeChart.Axis.Bottom.Otherside = false;
            _TeeChart.Axis.Bottom.TickOnLabelsOnly = true;
            _TeeChart.Axis.Bottom.Inverted = false;
            _TeeChart.Axis.Bottom.Visible = true;

            // The header is left visible but emptied. Nothing appears there until text is added to
            // Header.Text.
            _TeeChart.Header.Text.Clear();
            _TeeChart.Header.Visible = true;

            _TeeChart.SubHeader.Text.Clear();
            // This uses element 0 of both SpectralAnalysisAxisTitle and AmplitudeUnit, so both
            // arrays need at least one element. Clearing the text first keeps the list to this
            // single line even if the method runs more than once.
            _TeeChart.SubHeader.Text.Add(Constant.SpectralAnalysisAxisTitle[0] + "[" + Unit.UnitConversion.AmplitudeUnit[0] + "]");
            _TeeChart.SubHeader.Alignment = TeeChart.ETitleAlignment.taLeftJustify;
            _TeeChart.SubHeader.Visible = true;

            _TeeChart.Footer.Text.Clear();
            // Footer and SubFooter are emptied and hidden, leaving the bottom area of the chart to
            // the axis title.
            _TeeChart.Footer.Visible = false;
            _TeeChart.SubFooter.Text.Clear();
            _TeeChart.SubFooter.Visible = false;

            // Right-button dragging scrolls the chart vertically only. Zoom is disabled, so
            // dragging with the mouse never rescales the axes.
            _TeeChart.Scroll.Enable = TeeChart.EChartScroll.pmVertical;
            _TeeChart.Scroll.MouseButton = EMouseButton.mbRight;
            _TeeChart.Zoom.Enable = false;

            // ClipPoints keeps series drawing inside the axis rectangle when values fall outside
            // the fixed axis ranges.
            _TeeChart.ClipPoints = true;
            // The chart timer is set to a 1200 millisecond interval but left disabled, so no timer
            // events fire until TimerEnabled is switched on.
            _TeeChart.TimerInterval = 1200;
            _TeeChart.TimerEnabled = false;
        }

    }
}
