/*
 * Refreshes the spectrum chart from new sweep data and keeps its text boxes, header, sub-footer
 * and waterfall in step with the trace arrays. DORMEVAN2012_Refresh_Form puts the trace arrays
 * into chart series 2–4. It then calls the display-area, header and sub-footer updaters in that
 * order. Marker text is built as '#'-separated fields joined by the first character of
 * Common.Constant.SeparatorString, and the display-area updater splits it back along those lines,
 * so both sides depend on that format. Marker series indices 0–3 (current, average, max,
 * reference) map to chart series 2, 3, 4 and 7, and the same index selects the data array and the
 * peak list. Mark areas are shape and arrow series appended to the end of the chart and later
 * removed again by series type.
 */
using DongleParameter;
using Protocol;
using SpectrumAnalyzer;
using SpectrumAnalyzer.LimitLine;
using SpectrumAnalyzer.Marker;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Management;
using System.Windows.Forms;
using TeeChart;
using Common;
using Unit;
namespace DORMEVAN
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Rebuilds the text boxes drawn on the spectrum chart and resizes them. Nothing is written
        /// while density mode (active flag 1) is on. Text goes into shape series by slot: markers
        /// from 9, delta markers from 14 (or from 9 when there is no marker text), channel power
        /// from 19 or 9, and OBW at 19.
        /// </summary>
        private void Update_Spectral_Analysis_TeeChart_Display_Area()
        {
          this.Spectral_Analysis_TeeChart_DisplayArea_Initialize(this.tchSpectralAnalysis);
          if (this.SpectralAnalysisNormalSeriesActiveFlag[1])
            return;
          // Longest line, in characters, of each of the four display boxes; it is later turned
          // into pixel sizes, and a box with no text stays at 0.
          int[] maxWidth = new int[4];
          int series = 9;
          string str1 = this.Get_Marks_Infomation_String();
          if (str1 != string.Empty)
          {
            // Each entry has the form "name#Freq…#Ampl…#seriesIndex", as built by
            // Get_Marks_Infomation_String. Only the first separator character is used to split the
            // entries.
            string[] strArray1 = str1.Split(new char[1]{ Common.Constant.SeparatorString.ToCharArray()[0] });
            for (int lowerBound = strArray1.GetLowerBound(0); lowerBound < strArray1.GetLength(0); ++lowerBound)
            {
              string[] strArray2 = strArray1[lowerBound].Split(new char[1]{ '#' });
              // Each marker writes three lines into its own shape series, and consecutive markers
              // take consecutive slots starting at 9.
              this.tchSpectralAnalysis.Series(series).asShape.Text.Add((object) strArray2[0]);
              this.tchSpectralAnalysis.Series(series).asShape.Text.Add((object) strArray2[1]);
              this.tchSpectralAnalysis.Series(series).asShape.Text.Add((object) strArray2[2]);
              maxWidth[0] = Math.Max(maxWidth[0], Math.Max(Math.Max(strArray2[0].Length, strArray2[1].Length), strArray2[2].Length));
              // Field 3 is the marker's series index (0–3). It is mapped to the chart series whose
              // colour the text takes.
              int StartIndex = this.Get_tchSpectralAnalysis_Series_Index(Convert.ToInt32(strArray2[3]));
              this.tchSpectralAnalysis.Series(series).asShape.Font.Color = this.tchSpectralAnalysis.Series(StartIndex).Color;
              ++series;
            }
            // Delta markers then start at slot 14, however many markers were written.
            series = 14;
          }
          // Delta marker text uses the same format as marker text. With no marker text, delta
          // markers take slots from 9, but their widths still go to box 1.
          string str2 = this.Get_DeltaMarks_Infomation_String();
          if (str2 != string.Empty)
          {
            string[] strArray1 = str2.Split(new char[1]{ Common.Constant.SeparatorString.ToCharArray()[0] });
            for (int lowerBound = strArray1.GetLowerBound(0); lowerBound < strArray1.GetLength(0); ++lowerBound)
            {
              string[] strArray2 = strArray1[lowerBound].Split(new char[1]{ '#' });
              this.tchSpectralAnalysis.Series(series).asShape.Text.Add((object) strArray2[0]);
              this.tchSpectralAnalysis.Series(series).asShape.Text.Add((object) strArray2[1]);
              this.tchSpectralAnalysis.Series(series).asShape.Text.Add((object) strArray2[2]);
              maxWidth[1] = Math.Max(maxWidth[1], Math.Max(Math.Max(strArray2[0].Length, strArray2[1].Length), strArray2[2].Length));
              int StartIndex = this.Get_tchSpectralAnalysis_Series_Index(Convert.ToInt32(strArray2[3]));
              this.tchSpectralAnalysis.Series(series).asShape.Font.Color = this.tchSpectralAnalysis.Series(StartIndex).Color;
              ++series;
            }
            series = 14;
          }
          // Channel power goes from slot 19 into boxes 2 and 3 when any marker or delta text moved
          // series off 9. Otherwise it goes from slot 9 into boxes 0 and 1.
          if (SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.Value.Count != 0)
          {
            if (series != 9)
              series = 19;
            int num1 = 0;
            for (int index = 0; index < SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.Value.Count; ++index)
            {
              int index1 = series + this.Get_ChannelPower_DisplayArea_Offset(index, SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.Value.Count);
              // Labels are centred on the middle channel. With 3 channels, (3−1)/2 = 1 gives
              // Channel-1, Channel0 and Channel1; with 2 channels the offset is 0, giving Channel0
              // and Channel1.
              string str4 = "Channel" + (index - (SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.Value.Count - 1) / 2).ToString();
              this.tchSpectralAnalysis.Series(index1).asShape.Text.Add((object) str4);
              num1 = Math.Max(num1, str4.Length);
              string str5 = "P: " + SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.Value[index].ToString("0.00");
              this.tchSpectralAnalysis.Series(index1).asShape.Text.Add((object) str5);
              num1 = Math.Max(num1, str5.Length);
              this.tchSpectralAnalysis.Series(index1).asShape.Font.Color = this.tchSpectralAnalysis.Series(this.Get_tchSpectralAnalysis_Series_Index(SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.SeriesIndex)).Color;
            }
            // Both boxes of the chosen pair get the same width, that of the longest channel line.
            if (series != 9)
            {
              maxWidth[2] = num1;
              maxWidth[3] = num1;
            }
            else
            {
              maxWidth[0] = num1;
              maxWidth[1] = num1;
            }
            // This leaves series at 19 or 29, never 9, so OBW text that follows is always written
            // at slot 19 and sized into boxes 2 and 3.
            series += 10;
          }
          if (this.OccupiedBandwidthIsEnable())
          {
            // The last two chart series are the OBW edge lines. Each becomes a vertical line, with
            // X0 = X1, at one OBW coordinate.
            this.tchSpectralAnalysis.Series(this.tchSpectralAnalysis.SeriesCount - 1).asShape.X0 = (double) SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.Coordinate[0];
            this.tchSpectralAnalysis.Series(this.tchSpectralAnalysis.SeriesCount - 1).asShape.X1 = (double) SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.Coordinate[0];
            this.tchSpectralAnalysis.Series(this.tchSpectralAnalysis.SeriesCount - 2).asShape.X0 = (double) SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.Coordinate[1];
            this.tchSpectralAnalysis.Series(this.tchSpectralAnalysis.SeriesCount - 2).asShape.X1 = (double) SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.Coordinate[1];
            if (series != 9)
              series = 19;
            // freqMarks is indexed from the figure start, so both OBW coordinates are shifted by
            // StartPosition before the lookup. The width is the upper edge frequency minus the
            // lower, from mHz to whole Hz.
            double num = Math.Round((this.freqMarks[(int) (SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.Coordinate[1] - this.CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition)] - this.freqMarks[(int) (SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.Coordinate[0] - this.CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition)]) / 1000.0);
            // For the second product model the width is divided by the VSA2017 resolution ratio,
            // the same scaling Get_Marks_Coordinate applies to marker frequencies.
            if (SpectrumAnalyzer.Model.Return_Product_Name(this.curDORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[1])
              num /= (double) VSA2017.FrequencyResolutionRatio;
            // A unit is chosen for the magnitude of num, and the value is then expressed in that
            // unit.
            string perfertUnit1 = UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, (object) num);
            string str = "OBW: " + (object) UnitConversion.ReturnValueWithUnit((object) num, perfertUnit1) + perfertUnit1;
            this.tchSpectralAnalysis.Series(series).asShape.Text.Add((object) str);
            int length = str.Length;
            this.tchSpectralAnalysis.Series(series).asShape.Font.Color = this.tchSpectralAnalysis.Series(this.Get_tchSpectralAnalysis_Series_Index(SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.SeriesIndex)).Color;
            if (series != 9)
            {
              maxWidth[2] = length;
              maxWidth[3] = length;
            }
            else
            {
              maxWidth[0] = length;
              maxWidth[1] = length;
            }
          }
          // Converts character widths to pixels: width = bottom-axis increment × characters / 10,
          // and height = one left-axis increment. For example, an increment of 50 and 20
          // characters give 100 pixels.
          Size[] sizeArray = new Size[maxWidth.Length];
          for (int lowerBound = sizeArray.GetLowerBound(0); lowerBound < sizeArray.Length; ++lowerBound)
            sizeArray[lowerBound] = new Size(Convert.ToInt32((double) this.tchSpectralAnalysis.Axis.Bottom.Increment * (double) maxWidth[lowerBound] / 10.0), Convert.ToInt32((double) this.tchSpectralAnalysis.Axis.Left.Increment));
          this.Locate_TeeChart_DisplayArea(this.tchSpectralAnalysis, sizeArray);
        }
        /// <summary>
        /// The header shows the limit-line failure text when there is one, and is cleared
        /// otherwise.
        /// </summary>
        private void Update_Header_Text()
        {
          this.tchSpectralAnalysis.Header.Text.Clear();
          if (this.LimitLineFailInfoString != string.Empty)
            this.tchSpectralAnalysis.Header.Text.Add((object) this.LimitLineFailInfoString);
          // The run is stopped only when AutoStop is set and a failure text exists.
          if (!SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.AutoStop || this.LimitLineFailInfoString == string.Empty)
            return;
          this.showChart = false;
          // With AutoStop set, a failure ("Fail then Stop", LimitLineInfo.AutoStop) stops chart
          // drawing and labels the last system button Run Off.
          this.btnSystem[this.btnSystem.Length - 1].Text = "Run" + Environment.NewLine + "Off";
        }
        /// <summary>
        /// The sub-footer is rebuilt on each call with two lines: the marker summary, then the
        /// dongle information panel.
        /// </summary>
        private void Update_SubFooter_Text()
        {
          this.tchSpectralAnalysis.SubFooter.Text.Clear();
          this.tchSpectralAnalysis.SubFooter.Text.Add((object) SpectrumAnalyzer.Marker.MarkFunction.Return_Marker_Information_String(SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer));
          this.tchSpectralAnalysis.SubFooter.Text.Add((object) this.Get_Dongle_Information_Panel_String());
        }
        /// <summary>
        /// Draws one sweep's data. It runs in continuous mode (ScanMode 0), and in single mode (1)
        /// only while SingleScanSwitchOn is set; that flag is cleared here, so a single scan draws
        /// once. Any other scan mode returns at once.
        /// </summary>
        private void DORMEVAN2012_Refresh_Form(int _ID)
        {
          if (this.curDORMEVANDongle.DORMEVAN2012Para.ScanMode != (byte) 0 && (this.curDORMEVANDongle.DORMEVAN2012Para.ScanMode != (byte) 1 || !this.SingleScanSwitchOn))
            return;
          this.SingleScanSwitchOn = false;
          // The current, average and max traces go to chart series 2, 3 and 4, matching
          // Get_tchSpectralAnalysis_Series_Index.
          this.tchSpectralAnalysis.Series(2).AddArray(this.DataArrayMaxLength, (object) this.dblRawData, Type.Missing);
          this.tchSpectralAnalysis.Series(3).AddArray(this.DataArrayMaxLength, (object) this.dblAverageData, Type.Missing);
          this.tchSpectralAnalysis.Series(4).AddArray(this.DataArrayMaxLength, (object) this.dblMaxData, Type.Missing);
          // The density colour grid is refreshed only while density mode is active.
          if (this.SpectralAnalysisNormalSeriesActiveFlag[1])
          {
            SpectrumAnalyzer.Density.DensityFunction.Assign_to_yDensityObject();
            this.tchSpectralAnalysis.Series(1).asColorGrid.AddArrayXYZ(SpectrumAnalyzer.Density.DensityFunction.xDensityObject, SpectrumAnalyzer.Density.DensityFunction.yDensityObject, SpectrumAnalyzer.Density.DensityFunction.zDensityObject);
          }
          // The OBW edge lines are placed here as well because
          // Update_Spectral_Analysis_TeeChart_Display_Area returns before reaching them in density
          // mode.
          if (this.OccupiedBandwidthIsEnable())
          {
            this.tchSpectralAnalysis.Series(this.tchSpectralAnalysis.SeriesCount - 1).asShape.X0 = (double) SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.Coordinate[0];
            this.tchSpectralAnalysis.Series(this.tchSpectralAnalysis.SeriesCount - 1).asShape.X1 = (double) SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.Coordinate[0];
            this.tchSpectralAnalysis.Series(this.tchSpectralAnalysis.SeriesCount - 2).asShape.X0 = (double) SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.Coordinate[1];
            this.tchSpectralAnalysis.Series(this.tchSpectralAnalysis.SeriesCount - 2).asShape.X1 = (double) SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.Coordinate[1];
          }
          // The display boxes, header and sub-footer are updated in that order.
          this.Update_Spectral_Analysis_TeeChart_Display_Area();
          this.Update_Header_Text();
          this.Update_SubFooter_Text();
          uint num = Protocol.DORMEVAN2012.Get_Actual_Points(this.curDORMEVANDongle.DORMEVAN2012Para.Points);
          ulong num1 = 0;
          // Sweep time is updated only near the end of the sweep. With 1001 actual points, _ID 950
          // gives 51 ≤ 61; _ID 0 gives 1001, so num1 stays 0. The long arithmetic keeps an _ID
          // above num from wrapping the unsigned count.
          if ((long) num - (long) _ID <= 61L)
            num1 = this.Update_Sweep_Time();
          // The waterfall is redrawn once per refreshWaterfall request, and the flag is reset
          // first.
          if (this.SpectralAnalysisNormalSeriesActiveFlag[8] && this.refreshWaterfall)
          {
            this.refreshWaterfall = false;
            SpectrumAnalyzer.Waterfall.WaterfallFunction.Assign_to_WaterfallObject();
            // Only the first product model gets rebuilt left-axis labels. num1 (the sweep time, or
            // 0) is passed to the label builder.
            if (SpectrumAnalyzer.Model.Return_Product_Name(this.curDORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[0])
            {
              string[] RefLabels = new string[9];
              string refLevel = string.Empty;
              SpectrumAnalyzer.Waterfall.WaterfallFunction.Make_Left_Axis_Labels(num1, ref RefLabels, ref refLevel);
              this.tchWaterfallSpectralAnalysis.SubHeader.Text.Clear();
              this.tchWaterfallSpectralAnalysis.SubHeader.Text.Add((object) ("Ref: " + refLevel));
              // The waterfall's left axis spans 0–100. The nine labels are placed at multiples of
              // the spectrum chart's left-axis increment and take that chart's label font size.
              this.tchWaterfallSpectralAnalysis.Axis.Left.SetMinMax(0.0, 100.0);
              this.tchWaterfallSpectralAnalysis.Axis.Left.Increment = 12.0;
              this.tchWaterfallSpectralAnalysis.Axis.Left.Labels.Clear();
              for (int index = 0; index < RefLabels.Length; ++index)
              {
                this.tchWaterfallSpectralAnalysis.Axis.Left.Labels.Add((double) index * this.tchSpectralAnalysis.Axis.Left.Increment, RefLabels[index]);
                this.tchWaterfallSpectralAnalysis.Axis.Left.Labels[this.tchWaterfallSpectralAnalysis.Axis.Left.Labels.Count() - 1].Font.Size = this.tchSpectralAnalysis.Axis.Left.Labels.Font.Size;
              }
            }
            this.tchWaterfallSpectralAnalysis.Series(0).asColorGrid.AddArrayXYZ(SpectrumAnalyzer.Waterfall.WaterfallFunction.xWaterfallObject, SpectrumAnalyzer.Waterfall.WaterfallFunction.yWaterfallObject, SpectrumAnalyzer.Waterfall.WaterfallFunction.zWaterfallObject);
          }
          // && binds before ||. The record is ready when a full-length array arrives with _ID 0,
          // or whenever the dongle is not running.
          if ((long) this.DataArrayMaxLength == (long) num && _ID == 0 || !this.curDORMEVANDongle.DORMEVAN2012Para.Run)
            this.bRecordReady = true;
        }
        /// <summary>
        /// Draws a bracket between _X1 and _X2 as two vertical-line shape series. When _bArrowExist
        /// is set, it also adds an arrow series and a circle shape carrying _MarksText. Each call
        /// appends 2 or 4 series to the end of the chart, which is why every step edits series
        /// SeriesCount − 1; Delete_Marks_Areas later removes them by type.
        /// </summary>
        private void Make_One_Mark_Area(AxTeeChart.AxTChart _TeeChart, double _X1, double _X2, bool _bArrowExist, double _ArrowYValue, double _ArrowLength, ITeeFont _Font, string _MarksText)
        {
          this.Add_Series_to_SpectralAnalysis_TeeChart(_TeeChart, ESeriesClass.scShape, (object) EShapeStyle.chasVertLine);
          _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.X0 = _X1;
          _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.X1 = _X1;
          this.Add_Series_to_SpectralAnalysis_TeeChart(_TeeChart, ESeriesClass.scShape, (object) EShapeStyle.chasVertLine);
          _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.X0 = _X2;
          _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.X1 = _X2;
          if (!_bArrowExist)
            return;
          bool flag = false;
          this.Add_Series_to_SpectralAnalysis_TeeChart(_TeeChart, ESeriesClass.scArrow, (object) null);
          // The gap is compared with the arrow-head size converted to axis units: ArrowHeight ×
          // (bottom-axis maximum / largest scanning point count) × ArrowSeriesPara[1].
          if (Math.Abs(_X2 - _X1) < (double) _TeeChart.Series(_TeeChart.SeriesCount - 1).asArrow.ArrowHeight * (_TeeChart.Axis.Bottom.Maximum / (double) Common.Function.Return_Max_Value(DongleParameter.DORMEVAN2012.ScanningPoints)) * (double) Constant.ArrowSeriesPara[1])
          {
            // For a narrow gap, two arrows of length _ArrowLength point inward from outside each
            // line.
            _TeeChart.Series(_TeeChart.SeriesCount - 1).asArrow.AddArrow(Math.Min(_X1, _X2) - _ArrowLength, _ArrowYValue, Math.Min(_X1, _X2), _ArrowYValue, string.Empty, _TeeChart.Series(_TeeChart.SeriesCount - 1).Color);
            _TeeChart.Series(_TeeChart.SeriesCount - 1).asArrow.AddArrow(Math.Max(_X1, _X2) + _ArrowLength, _ArrowYValue, Math.Max(_X1, _X2), _ArrowYValue, string.Empty, _TeeChart.Series(_TeeChart.SeriesCount - 1).Color);
            flag = false;
          }
          else
          {
            // For a wide gap, both arrows run between the lines, one pointing toward each line.
            _TeeChart.Series(_TeeChart.SeriesCount - 1).asArrow.AddArrow(_X2, _ArrowYValue, _X1, _ArrowYValue, string.Empty, _TeeChart.Series(_TeeChart.SeriesCount - 1).Color);
            _TeeChart.Series(_TeeChart.SeriesCount - 1).asArrow.AddArrow(_X1, _ArrowYValue, _X2, _ArrowYValue, string.Empty, _TeeChart.Series(_TeeChart.SeriesCount - 1).Color);
            flag = true;
          }
          this.Add_Series_to_SpectralAnalysis_TeeChart(_TeeChart, ESeriesClass.scShape, (object) EShapeStyle.chasCircle);
          // For a wide gap the text is centred between the lines; for a narrow gap it is placed at
          // _X2 + _ArrowLength.
          if (flag)
            _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.X0 = _X1 + (_X2 - _X1) / 2.0;
          else
            _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.X0 = _X2 + _ArrowLength;
          _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.X1 = _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.X0;
          // The text shape sits one unit above the arrows as a zero-size shape at a single point,
          // since X0 = X1 and Y0 = Y1.
          _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Y1 = _ArrowYValue + 1.0;
          _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Y0 = _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Y1;
          // The font is copied field by field from _Font, except the colour, which follows the
          // series colour.
          _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Font.Bold = _Font.Bold;
          _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Font.Color = _TeeChart.Series(_TeeChart.SeriesCount - 1).Color;
          _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Font.Italic = _Font.Italic;
          _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Font.Name = _Font.Name;
          _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Font.Size = _Font.Size;
          _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Font.Strikethrough = _Font.Strikethrough;
          _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Font.Underline = _Font.Underline;
          _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Text.Clear();
          _TeeChart.Series(_TeeChart.SeriesCount - 1).asShape.Text.Add((object) _MarksText);
        }
        /// <summary>
        /// Removes every arrow series and every vertical-line or circle shape series, whatever code
        /// added them. RemoveSeries shifts later indices, so the scan restarts from 0 after each
        /// removal. It ends once a full pass removes nothing.
        /// </summary>
        private void Delete_Marks_Areas(AxTeeChart.AxTChart _TeeChart)
        {
          bool flag;
          do
          {
            flag = false;
            for (int series = 0; series < _TeeChart.SeriesCount; ++series)
            {
              if (_TeeChart.Series(series).SeriesType == ESeriesClass.scArrow || _TeeChart.Series(series).SeriesType == ESeriesClass.scShape && _TeeChart.Series(series).asShape.Style == EShapeStyle.chasVertLine || _TeeChart.Series(series).SeriesType == ESeriesClass.scShape && _TeeChart.Series(series).asShape.Style == EShapeStyle.chasCircle)
              {
                _TeeChart.RemoveSeries(series);
                flag = true;
                break;
              }
            }
          }
          while (flag);
        }
        /// <summary>
        /// Returns _seriesName + "_" + a random number from 1000 to 9999, drawing again until no
        /// current series already has that name.
        /// </summary>
        private string Get_Series_Name(AxTeeChart.AxTChart _TeeChart, string _seriesName)
        {
          bool flag1 = true;
          string str;
          do
          {
            flag1 = true;
            str = _seriesName + "_" + (object) new Random().Next(1000, 10000);
            for (int series = 0; series < _TeeChart.SeriesCount; ++series)
            {
              if (str == _TeeChart.Series(series).Name)
                flag1 = false;
            }
          }
          while (!flag1);
          return str;
        }
        /// <summary>
        /// Repositions the spectrum chart's display boxes after a scroll, passing no new size
        /// array.
        /// </summary>
        private void tchSpectralAnalysis_OnScroll(object sender, EventArgs e)
        {
          this.Locate_TeeChart_DisplayArea(this.tchSpectralAnalysis, null);
        }
        private void tchEVM_OnScroll(object sender, EventArgs e)
        {
          this.Locate_Demod_DisplayArea(this.tchEVM, new Size(0, 0), 2, 1);
          this.Locate_Demod_DisplayArea(this.tchEVM, new Size(0, 0), 3, 0);
        }
        private void tchConstellation_OnScroll(object sender, EventArgs e)
        {
          this.Locate_Demod_DisplayArea(this.tchConstellation, new Size(0, 0), 2, 0);
        }
        /// <summary>
        /// Replaces the reference line with a new one sized to the largest scanning point count. It
        /// then clears chart series 7 and shows or hides it according to the line's Enable flag.
        /// </summary>
        private void ReferenceLine_Initialize()
        {
          SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.ReferenceLine = new SpectrumAnalyzer.ReferenceLine.ReferenceLineInfo(Common.Function.Return_Max_Value(DongleParameter.DORMEVAN2012.ScanningPoints));
          this.tchSpectralAnalysis.Series(7).Clear();
          this.Set_Series_Active_And_Flag(7, SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.ReferenceLine.Enable);
        }
        /// <summary>
        /// Point labels are blank in density mode. Otherwise each label is the marker name looked
        /// up by series name and point index.
        /// </summary>
        private void tchSpectralAnalysis_OnGetSeriesMark(object sender, AxTeeChart.ITChartEvents_OnGetSeriesMarkEvent e)
        {
          if (this.SpectralAnalysisNormalSeriesActiveFlag[1])
          {
            e.markText = string.Empty;
          }
          else
          {
            e.markText = SpectrumAnalyzer.Marker.MarkFunction.Return_Marker_Name(SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer, ((AxTeeChart.AxTChart) sender).Series(e.seriesIndex).Name, e.valueIndex);
          }
        }
        /// <summary>
        /// Maps a marker series index to a chart series: 0 (current) → 2, 1 (average) → 3, 2 (max)
        /// → 4, 3 (reference) → 7. Any other value gives 0.
        /// </summary>
        private int Get_tchSpectralAnalysis_Series_Index(int _MarkSeriesIndex)
        {
          if (_MarkSeriesIndex == 0)
            return 2;
          if (_MarkSeriesIndex == 1)
            return 3;
          if (_MarkSeriesIndex == 2)
            return 4;
          return _MarkSeriesIndex == 3 ? 7 : 0;
        }
        /// <summary>
        /// Moves the current marker to the clicked point. The click is ignored when the marker is
        /// hidden, is auto-tracking (tracking index not 0), or its series has no points.
        /// </summary>
        private void tchSpectralAnalysis_OnMouseDown(object sender, AxTeeChart.ITChartEvents_OnMouseDownEvent e)
        {
          int seriesIndex = this.Get_tchSpectralAnalysis_Series_Index(SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[this.CurrentMarksIndex].SeriesIndex);
          if (!this.Is_Marks_Visible(this.CurrentMarksIndex) || SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[this.CurrentMarksIndex].AutomaticTrackingFunctionIndex != 0 || ((AxTeeChart.AxTChart) sender).Series(seriesIndex).Count == 0)
            return;
          // The marker defaults to the last point for a click to the right of all points.
          // Otherwise it takes the first point whose pixel X exceeds the click; a click between
          // points 4 and 5 selects point 5.
          SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[this.CurrentMarksIndex].ValueIndex = ((AxTeeChart.AxTChart) sender).Series(seriesIndex).Count - 1;
          for (int valueIndex = 0; valueIndex < ((AxTeeChart.AxTChart) sender).Series(seriesIndex).Count; ++valueIndex)
          {
            if (e.x < ((AxTeeChart.AxTChart) sender).Series(seriesIndex).CalcXPos(valueIndex))
            {
              SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[this.CurrentMarksIndex].ValueIndex = valueIndex;
              break;
            }
          }
          this.Update_Spectral_Analysis_TeeChart_Display_Area();
        }
        /// <summary>
        /// ValueIndex is shifted by StartPosition when reading freqMarks. It is used unshifted when
        /// reading the amplitude array.
        /// </summary>
        private void Get_Marks_Coordinate(int _marksIndex, ref double _x, ref double _y)
        {
          _x = Convert.ToDouble(this.freqMarks[SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[_marksIndex].ValueIndex - this.CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition]);
          if (SpectrumAnalyzer.Model.Return_Product_Name(this.curDORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[1])
            _x /= Convert.ToDouble(VSA2017.FrequencyResolutionRatio);
          // Convert.ToUInt64 rounds to the nearest integer, and to even on ties.
          SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[_marksIndex].Value = Convert.ToUInt64(_x);
          // Get_DataArray replaces this buffer for series 0–3; it is kept only for other indices.
          double[] DataArray = new double[this.CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition - this.CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition];
          this.Get_DataArray(SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[_marksIndex].SeriesIndex, ref DataArray);
          _y = DataArray[SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[_marksIndex].ValueIndex];
        }
        /// <summary>
        /// Points DataArray at the trace for a marker series index. Indices 1 and 2 give fresh
        /// copies of the lists, 3 gives the reference line's own array, and any other index leaves
        /// the argument as passed.
        /// </summary>
        private void Get_DataArray(int _seriesIndex, ref double[] DataArray)
        {
          if (_seriesIndex == 0)
          {
            // Two-to-one, log and hopping sweeps read DataSequence[2]; plain sweeps read
            // DataSequence[0].
            if (this.CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.UseSweepTwoToOne || this.CurrentBELTANIXDongle.SADongleParameter.LogSweep.UseLogSweep || this.CurrentBELTANIXDongle.SADongleParameter.Hopping.UseHopping)
              DataArray = this.DataSequence[2];
            else
              DataArray = this.DataSequence[0];
          }
          else if (_seriesIndex == 1)
            DataArray = this.aveData.ToArray();
          else if (_seriesIndex == 2)
          {
            DataArray = this.maxData.ToArray();
          }
          else
          {
            if (_seriesIndex != 3)
              return;
            DataArray = SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.ReferenceLine.DataArray;
          }
        }
        /// <summary>
        /// Uses the same 0–3 index as Get_DataArray; any other value gives null.
        /// </summary>
        private List<Tuple<int, double>> Get_Peak_List(int _seriesIndex)
        {
          if (_seriesIndex == 0)
            return this.PeakOfCurrent;
          if (_seriesIndex == 1)
            return this.PeakOfAverage;
          if (_seriesIndex == 2)
            return this.PeakOfMax;
          return _seriesIndex == 3 ? this.PeakOfRef : (List<Tuple<int, double>>) null;
        }
        /// <summary>
        /// Stores a peak list for index 0–3; other indices are ignored.
        /// </summary>
        private void Input_Peak_List(int _seriesIndex, List<Tuple<int, double>> _peak)
        {
          if (_seriesIndex == 0)
          {
            this.PeakOfCurrent = _peak;
          }
          else
          {
            if (_seriesIndex == 1)
            {
              this.PeakOfAverage = _peak;
              return;
            }
            if (_seriesIndex == 2)
            {
              this.PeakOfMax = _peak;
              return;
            }
            if (_seriesIndex != 3)
              return;
            this.PeakOfRef = _peak;
          }
        }
        /// <summary>
        /// Returns the peak at position _seq in the series' list, via Get_Peak_Item1.
        /// </summary>
        private int Get_Peak_Index(int _seriesIndex, int _seq)
        {
          return SpectrumAnalyzer.Marker.MarkFunction.Get_Peak_Item1(this.Get_Peak_List(_seriesIndex), _seq);
        }
        /// <summary>
        /// Returns the neighbouring peak to the left or right of _currentIndex, via Get_Peak_Item1.
        /// </summary>
        private int Get_Peak_Index(int _seriesIndex, bool _left, int _currentIndex)
        {
          return SpectrumAnalyzer.Marker.MarkFunction.Get_Peak_Item1(this.Get_Peak_List(_seriesIndex), _left, _currentIndex);
        }
        /// <summary>
        /// Rebuilds the peak list for one series from its data, PeakCoff and the figure start and
        /// end positions. The list is stored for later lookups by Get_Peak_Index.
        /// </summary>
        private void Calculate_Peak(int _seriesIndex)
        {
          int seriesArraySize = this.CurrentBELTANIXDongle.SADongleParameter.Figure.SeriesArraySize;
          double[] DataArray = new double[seriesArraySize];
          this.Get_DataArray(_seriesIndex, ref DataArray);
          this.Input_Peak_List(_seriesIndex, SpectrumAnalyzer.Marker.MarkFunction.Make_Peak_List(DataArray, seriesArraySize, this.PeakCoff, this.CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition, this.CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition));
        }
        /// <summary>
        /// Writes one "index,value" line per peak, replacing any existing file at the path.
        /// </summary>
        private void Write_Peak_to_File(string _FilePath, List<Tuple<int, double>> Peak)
        {
          System.IO.StreamWriter writer = new System.IO.StreamWriter(_FilePath);
          foreach (Tuple<int, double> tuple in Peak)
            writer.WriteLine(tuple.Item1.ToString() + (object) "," + (object) tuple.Item2);
          writer.Close();
        }
        /// <summary>
        /// Moves each visible auto-tracking marker to a peak, computing peaks at most once per
        /// series per call. intList records the series already done, so two markers on series 0
        /// with tracking indices 1 and 2 share one Calculate_Peak and take peaks 0 and 1.
        /// </summary>
        private void Marks_Automatic_Tracking()
        {
          List<int> intList = new List<int>();
          for (int lowerBound = SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer.GetLowerBound(0); lowerBound < SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer.Length; ++lowerBound)
          {
            if (this.Is_Marks_Visible(lowerBound) && SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[lowerBound].AutomaticTrackingFunctionIndex != 0)
            {
              bool isPeakCalculated = true;
              for (int index = 0; index < intList.Count; ++index)
              {
                if (SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[lowerBound].SeriesIndex == intList[index])
                {
                  isPeakCalculated = false;
                  break;
                }
              }
              if (isPeakCalculated)
              {
                intList.Add(SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[lowerBound].SeriesIndex);
                this.Calculate_Peak(SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[lowerBound].SeriesIndex);
              }
              // The tracking index is 1-based, with 0 meaning manual, so subtracting 1 gives the
              // peak position.
              SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[lowerBound].ValueIndex = this.Get_Peak_Index(SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[lowerBound].SeriesIndex, SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[lowerBound].AutomaticTrackingFunctionIndex - 1);
            }
          }
        }
        /// <summary>
        /// A marker counts as visible only when it is enabled and its mapped chart series is
        /// active.
        /// </summary>
        private bool Is_Marks_Visible(int _marksIndex)
        {
          if (SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[_marksIndex].Enable && this.SpectralAnalysisNormalSeriesActiveFlag[this.Get_tchSpectralAnalysis_Series_Index(SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[_marksIndex].SeriesIndex)])
            return true;
          return false;
        }
        /// <summary>
        /// Builds "name#Freq: f unit#Ampl: a#seriesIndex" for each visible marker, joined by
        /// SeparatorString. If the current marker's chart series has no points, every marker is
        /// skipped.
        /// </summary>
        private string Get_Marks_Infomation_String()
        {
          string str1 = string.Empty;
          int num = this.Get_tchSpectralAnalysis_Series_Index(SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[this.CurrentMarksIndex].SeriesIndex);
          for (int lowerBound = SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer.GetLowerBound(0); lowerBound < SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer.Length; ++lowerBound)
          {
            if (this.Is_Marks_Visible(lowerBound) && this.tchSpectralAnalysis.Series(num).Count != 0)
            {
              double x = 0.0;
              double y = 0.0;
              this.Get_Marks_Coordinate(lowerBound, ref x, ref y);
              // x is divided by 1000 before a unit is chosen. The format "#.######" prints 0 as an
              // empty string, and "0.##" keeps at most two decimals.
              string perfertUnit = UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, (object) (x / 1000.0));
              str1 = str1 + SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[lowerBound].Name + "#Freq: " + (object) UnitConversion.ReturnValueWithUnit((object) (x / 1000.0), perfertUnit).ToString("#.######") + " " + perfertUnit + "#Ampl: " + y.ToString("0.##") + "#" + (object) SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[lowerBound].SeriesIndex + Common.Constant.SeparatorString;
            }
          }
          // Drops the trailing one-character separator. With no visible marker the result is an
          // empty string.
          return str1.Length != 0 ? str1.Substring(0, str1.Length - 1) : string.Empty;
        }
    }
}
