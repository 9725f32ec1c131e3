/*
 * Supports the measurement features of the spectrum chart tchSpectralAnalysis. It formats
 * delta-marker readouts, loads limit lines and raises limit alarms, lays out channel-power areas
 * and sets the span for three dongle kinds, records chart snapshots to numbered .tee files and
 * plays them back, saves presets and sets up a serial port. Most of the state is shared through
 * static holders (MarkFunction, LimitLineFunction, ChannelPowerFunction) and form fields such as
 * RecordPath, RecordSequence, bRecordReady, PlayFileList and serialPort. Recording depends on
 * order: Create_Record_Directory sets RecordPath, then Start_Record_Thread resets RecordSequence
 * to 1 and polls bRecordReady. Each time that flag is set, the thread queues
 * Save_ChartInfo_to_File on the UI thread, which writes 1.tee, 2.tee and so on, the names
 * Get_File_with_Same_Extension later collects for playback.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using Unit;
using Common;

namespace DORMEVAN
{
    public partial class MainForm : Form
    {
        #region Marks Handle

        /// <summary>
        /// Builds one entry per enabled delta marker whose start and end markers differ, sit on the
        /// same series and are both visible, and whose chart series has points. Each entry reads
        /// "End - Start#Freq: ...#Ampl: ...#seriesIndex" and ends with Constant.SeparatorString.
        /// When no delta marker qualifies, the result is String.Empty.
        /// </summary>
        private string Get_DeltaMarks_Infomation_String()

        {

            string _stringMessage = String.Empty;

            for (int _ii = SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer.GetLowerBound(0); _ii < SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer.Length; _ii++)
                if (SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[_ii].Enable)
                    if (SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[_ii].StartMarkerIndex].SeriesIndex == SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[_ii].EndMarkerIndex].SeriesIndex)
                        if (Is_Marks_Visible(SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[_ii].StartMarkerIndex) && Is_Marks_Visible(SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[_ii].EndMarkerIndex))
                            if (SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[_ii].StartMarkerIndex != SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[_ii].EndMarkerIndex)

                            {

                                // The marker's series index is not a chart series index.
                                // Get_tchSpectralAnalysis_Series_Index maps it before the point
                                // count is checked.
                                int _targetSeries = Get_tchSpectralAnalysis_Series_Index(SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[_ii].StartMarkerIndex].SeriesIndex);

                                if (tchSpectralAnalysis.Series(_targetSeries).Count > 0)
                                {

                                    double dX0 = 0;

                                    double dY0 = 0;

                                    double dX1 = 0;

                                    double dY1 = 0;

                                    // The end marker fills dX0/dY0 and the start marker fills
                                    // dX1/dY1, so both deltas are end minus start.
                                    Get_Marks_Coordinate(SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[_ii].EndMarkerIndex, ref dX0, ref dY0);

                                    Get_Marks_Coordinate(SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[_ii].StartMarkerIndex, ref dX1, ref dY1);

                                    double dXResult = 0;

                                    string _changeSignString = String.Empty;

                                    // The frequency difference is kept non-negative, and its sign
                                    // is carried as text, so the unit is chosen from the
                                    // magnitude. Example: end 1,000,000 and start 3,000,000 give
                                    // 2,000,000 with a "-" prefix.
                                    if (dX0 >= dX1)
                                    {

                                        dXResult = dX0 - dX1;

                                    }
                                    else

                                    {

                                        dXResult = dX1 - dX0;

                                        _changeSignString = "-";

                                    }

                                    // The marker frequencies are in mHz, as in Get_Marks_Infomation_String.
                                    dXResult /= 1000;

                                    // The amplitude difference keeps its sign and its raw units.
                                    // Example: end -40 and start -25 give -15.
                                    double dYResult = dY0 - dY1;

                                    // The unit is picked from the size of the difference, already
                                    // divided by 1000. ReturnValueWithUnit then rescales the
                                    // number into that unit, formatted to at most two decimals.
                                    string _frequencyUnitString = Unit.UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, dXResult);

                                    _stringMessage += SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[_ii].EndMarkerIndex].Name + " - " +
                                                      SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[_ii].StartMarkerIndex].Name +
                                                      "#Freq: " + _changeSignString + UnitConversion.ReturnValueWithUnit(dXResult, _frequencyUnitString).ToString("0.##") + _frequencyUnitString +
                                                      "#Ampl: " + dYResult.ToString("0.##") + "#" +
                                                      SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[_ii].StartMarkerIndex].SeriesIndex + Common.Constant.SeparatorString;

                                }

                            }

            // Removes the last character, which is the separator after the final entry.
            if (_stringMessage.Length > 0) return _stringMessage.Substring(0, _stringMessage.Length - 1);

            return String.Empty;

        }

        #endregion

        #region Limit Line

        /// <summary>
        /// Replaces the whole limit-line state with a new LimitLineInfo and clears
        /// bAlarmSoundRunning, so the next alarm can play its sound again. Chart series 5 (upper)
        /// and 6 (lower) are then shown or hidden to match the new enable flags.
        /// </summary>
        private void LimitLine_Initialize()

        {

            SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines = new SpectrumAnalyzer.LimitLine.LimitLineInfo();

            bAlarmSoundRunning = false;

            Set_Series_Active_And_Flag(5, SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineUpperLimitEnable);

            Set_Series_Active_And_Flag(6, SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineLowerLimitEnable);

        }

        /// <summary>
        /// Opens a .txt picker in the limit-line folder for the current dongle. The chosen file is
        /// turned into the source and destination arrays over the Figure start-to-end display
        /// positions. The result is MessageText[1] on success and MessageText[2] on failure, and a
        /// cancelled dialog gives String.Empty, so callers can tell a cancel apart from a failure.
        /// </summary>
        private string Input_LimitLineArray(ref double[] _LimitLineSourceArray, ref double[] _LimitLineDestArray)

        {

            OpenFileDialog _openFileName = SystemFolder.FoldersOperation.OpenFileDialog_Initialize(SystemFolder.FoldersOperation.LimitLineFolderPath + SystemFolder.FoldersOperation.Get_SubDirectory_Path(String.Empty, CurrentBELTANIXDongle), "Text File|*.txt");

            if (_openFileName.ShowDialog() == DialogResult.OK)

            {

                UInt32 _fileValueNumber = Convert.ToUInt32(CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition - CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition + 1);

                bool _result = SpectrumAnalyzer.LimitLine.LimitLineFunction.Make_LimitLine_Array_From_File(_openFileName.FileName, ref _LimitLineSourceArray, ref _LimitLineDestArray, CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition, CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition, CurrentBELTANIXDongle.SADongleParameter.Figure.SeriesArraySize);

                if (_result)

                    return Constant.MessageText[1];

                return Constant.MessageText[2];

            }

            return String.Empty;

        }

        /// <summary>
        /// _index is a display position and indexes the destination arrays directly. DetectorMode 0
        /// tests only the lower line, 1 only the upper line and 2 both. Any other mode never
        /// alarms, and no alarm gives an empty string.
        /// </summary>
        private string Get_LimitLine_Result_String(double _data, int _index, SpectrumAnalyzer.LimitLine.LimitLineInfo _LimitLine)

        {

            bool _isLimitLineAlarmChange = false;

            switch (_LimitLine.DetectorMode)

            {

                case 0:

                    if (_data < _LimitLine.LimitLineLowerLimitDestinationArray[_index])

                        _isLimitLineAlarmChange = true;

                    break;

                case 1:

                    if (_data > _LimitLine.LimitLineUpperLimitDestinationArray[_index])

                        _isLimitLineAlarmChange = true;

                    break;

                case 2:

                    if (_data > _LimitLine.LimitLineUpperLimitDestinationArray[_index] || _data < _LimitLine.LimitLineLowerLimitDestinationArray[_index])

                        _isLimitLineAlarmChange = true;

                    break;

            }

            string _stringMessage = String.Empty;

            if (_isLimitLineAlarmChange)

            {

                _stringMessage = SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLineAlarmText;

                // The sweep edges are center minus and plus half the span, with integer division
                // of SpanFreq by 2.
                ulong _frequencyOfStartPosition = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 2;

                ulong _frequencyOfEndPosition = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 2;

                // Linear mapping from display position to frequency: start + (end - start) *
                // (index - StartPosition) / (EndPosition - StartPosition). Example: center
                // 100,000,000 and span 20,000,000 give edges 90,000,000 and 110,000,000. Over
                // positions 0 to 1000, index 250 maps to 95,000,000.
                double _dAlarmFrequency = Convert.ToDouble(_frequencyOfEndPosition - _frequencyOfStartPosition) * Convert.ToDouble(_index - CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition) / Convert.ToDouble(CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition - CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition) + _frequencyOfStartPosition;

                // The unit is chosen from the undivided alarm frequency. The number shown is the
                // frequency divided by 1000 and expressed in that unit, rounded to two decimals,
                // followed by the measured value.
                string _unitOfAlarmFrequency = Unit.UnitConversion.ReturnPerfertUnitNew(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, Convert.ToUInt64(_dAlarmFrequency));

                double alarmRatio = Unit.UnitConversion.ReturnValueWithUnit(_dAlarmFrequency/1000, _unitOfAlarmFrequency);

                _stringMessage += " " + Math.Round(alarmRatio,2) + _unitOfAlarmFrequency + "  " + _data.ToString("0.##");

                // The sound starts only when AlarmSound is on and no alarm sound is marked
                // running. The flag takes Play_Sound_File's return value, and it stays set until
                // LimitLine_Initialize clears it, so repeated alarms do not restart the sound.
                if (_LimitLine.AlarmSound && !bAlarmSoundRunning)

                    bAlarmSoundRunning = Convert.ToBoolean(Common.Function.Play_Sound_File(System.Environment.CurrentDirectory + "\\alarm.wav", false, true));

            }

            return _stringMessage;

        }

        #endregion

        #region Channel Power

        /// <summary>
        /// Creates a new channel-power state from curDORMEVANDongle, then clears any channel areas
        /// left on the main chart.
        /// </summary>
        private void ChannelPower_Initialize()

        {

            SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower = new SpectrumAnalyzer.ChannelPower.ChannelPowerInfo(curDORMEVANDongle);

            ChannelPower_Function_Initialize(tchSpectralAnalysis);

        }

        /// <summary>
        /// The drawn mark areas are removed before the variables are reset, so stale channel boxes
        /// never remain on the chart after a reset or a rebuild.
        /// </summary>
        private void ChannelPower_Function_Initialize(AxTeeChart.AxTChart _TeeChart)

        {

            Delete_Marks_Areas(_TeeChart);

            SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower_Variable_Initialize(SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower);

        }

        /// <summary>
        /// True only when channel power is enabled and the chart series matching its SeriesIndex is
        /// active. SeriesIndex 0 maps to flag 2, 1 to flag 3, 2 to flag 4 and 3 to flag 7, and any
        /// other index gives false.
        /// </summary>
        private bool ChannelPowerIsEnable()

        {

            if (SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.Enable)

                if ((SpectralAnalysisNormalSeriesActiveFlag[2] && SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.SeriesIndex == 0) ||
                    (SpectralAnalysisNormalSeriesActiveFlag[3] && SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.SeriesIndex == 1) ||
                    (SpectralAnalysisNormalSeriesActiveFlag[4] && SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.SeriesIndex == 2) ||
                    (SpectralAnalysisNormalSeriesActiveFlag[7] && SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.SeriesIndex == 3))

                    return true;

            return false;

        }

        /// <summary>
        /// Splits the display positions into ChannelNumber equal slots. Each slot has a guard band
        /// of _intervalValue positions on its left, (ChannelBandWidth - SignalBandWidth) / 2 in
        /// scale, followed by a signal area of _brandValue positions. Example: positions 0 to 1000,
        /// 5 channels, channel width 200 and signal width 160 give 200 positions per slot, a guard
        /// of 20 and an area of 160. Channel 0 spans 20 to 180 and channel 1 spans 220 to 380.
        /// </summary>
        private void Make_ChannelPower_Chart_Areas(AxTeeChart.AxTChart _TeeChart, SpectrumAnalyzer.ChannelPower.ChannelPowerInfo _ChannelPower)

        {

            int _intervalValue = Convert.ToInt32((CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition - CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition) / _ChannelPower.ChannelNumber * ((_ChannelPower.ChannelBandWidth - _ChannelPower.SignalBandWidth) / 2) / _ChannelPower.ChannelBandWidth);

            int _brandValue = Convert.ToInt32((CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition - CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition) / _ChannelPower.ChannelNumber * _ChannelPower.SignalBandWidth / _ChannelPower.ChannelBandWidth);

            int[,] _positions = new int[_ChannelPower.ChannelNumber, 2];

            double _dTop = 0;

            // The bottom edge scales with the guard width by a constant compensation factor. It is
            // the same for every area.
            double _dBottom = _intervalValue * Constant.ArrowSeriesPara[(int)Constant.ARROW_SERIES_PARA_INDEX.COMPENSATION_FOR_AREA_BORDER];

            for (int ii = _positions.GetLowerBound(0); ii < _positions.GetLength(0); ii++)

            {

                _positions[ii, 0] = CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition + Convert.ToInt32((CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition - CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition + 1) / _ChannelPower.ChannelNumber) * ii + _intervalValue;

                _positions[ii, 1] = _positions[ii, 0] + _brandValue;

                // The start and end of each area are appended to Coordinate in pairs, channel by
                // channel, so entries 2k and 2k+1 belong to channel k.
                SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.Coordinate.Add(_positions[ii, 0]);

                SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.Coordinate.Add(_positions[ii, 1]);

                // The top is computed the same way on each pass: the left-axis maximum minus a
                // constant fraction of the axis range.
                _dTop = _TeeChart.Axis.Left.Maximum - (_TeeChart.Axis.Left.Maximum - _TeeChart.Axis.Left.Minimum) * Constant.ArrowSeriesPara[(int)Constant.ARROW_SERIES_PARA_INDEX.FIRST_LEFT_REDUCTION_RATIO];

                // Labels are centered on the middle channel. With 5 channels, ii - 2 yields CH-2
                // through CH2.
                Make_One_Mark_Area(_TeeChart, _positions[ii, 0], _positions[ii, 1], true, _dTop, _dBottom, tchSpectralAnalysis.Series(1).Marks.Font, "CH" + (ii - (_ChannelPower.ChannelNumber - 1) / 2));

            }

        }

        /// <summary>
        /// Clears the old areas first, then checks the span against the channel settings. Only a
        /// valid span gets an rbwFactor and new areas. The product name is read from the USB serial
        /// number, and a product matching neither entry is left with the areas cleared and nothing
        /// drawn. Validation uses the global ChannelPower, while the drawing uses the _ChannelPower
        /// argument.
        /// </summary>
        private void Start_ChannelPower_Function(AxTeeChart.AxTChart _TeeChart, DongleParameter.DORMEVANDongleInfo _DORMEVANDongle, SpectrumAnalyzer.ChannelPower.ChannelPowerInfo _ChannelPower)

        {

            ChannelPower_Function_Initialize(_TeeChart);

            if (SpectrumAnalyzer.Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[1])

            {

                if (SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.IsChannelPowerValid(_DORMEVANDongle.VSA2017Para.SpanFrequency, SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower))

                {

                    double _fDisplayPoints = _DORMEVANDongle.VSA2017Para.ptlTxPoints;

                    // Outside PLL mode, the fixed FFT display point count replaces ptlTxPoints as
                    // the number of displayed points.
                    if (DongleParameter.VSA2017.Get_Dongle_Working_Mode(_DORMEVANDongle) != DongleParameter.VSA2017.DongleWorkingMode.PLL)

                        _fDisplayPoints = DongleParameter.VSA2017.FFTDisplayPoints;

                    // Spacing between adjacent displayed points. Example: span 1,000,000 over 1001
                    // points gives 1000.
                    double _fFrequencySpacing = Convert.ToDouble(_DORMEVANDongle.VSA2017Para.SpanFrequency) / (_fDisplayPoints - 1);

                    SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.rbwFactor = SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.Return_RBW_Factor(_DORMEVANDongle.VSA2017Para.RBW, _fFrequencySpacing);

                    Make_ChannelPower_Chart_Areas(_TeeChart, _ChannelPower);

                }

            }

            else if (SpectrumAnalyzer.Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[0])

            {

                // For this model the span is Step * (Points - 1). Example: step 1000 and 1001
                // points give 1,000,000.
                if (SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.IsChannelPowerValid(Convert.ToUInt64(_DORMEVANDongle.DORMEVAN2012Para.Step) * (_DORMEVANDongle.DORMEVAN2012Para.Points - 1), SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower))

                {

                    // rbwFactor is the RBW-to-step ratio in dB. Example: RBW 30,000 with a step of
                    // 3,000 gives 10 * log10(10) = 10.
                    SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.rbwFactor = 10 * Math.Log10((DongleParameter.DORMEVAN2012.Return_RBW_Value(DongleParameter.DORMEVAN2012.Return_RBW_Index(_DORMEVANDongle), true) / _DORMEVANDongle.DORMEVAN2012Para.Step));

                    Make_ChannelPower_Chart_Areas(_TeeChart, _ChannelPower);

                }

            }

        }

        private void Start_ChannelPower_Function(AxTeeChart.AxTChart _TeeChart, CallaZa.BELTANIXDongleInfo _BELTANIXDongle, SpectrumAnalyzer.ChannelPower.ChannelPowerInfo _ChannelPower)

        {

            ChannelPower_Function_Initialize(_TeeChart);

            // The span is divided by 1000 to bring it to the units that IsChannelPowerValid is
            // given for the other models.
            if (SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.IsChannelPowerValid(_BELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 1000, SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower))

            {

                // The step per display position is SpanFreq (mHz) / 1000 / (EndPosition -
                // StartPosition) in Hz, as RbwValue. Example: span 10,000,000 Hz over 1000
                // positions is 10,000 Hz, so RBW 100,000 Hz gives 10 dB.
                SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.rbwFactor = 10 * Math.Log10((_BELTANIXDongle.SADongleParameter.SABaseParameter.RbwValue / (Convert.ToDouble(_BELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq) / 1000 / (_BELTANIXDongle.SADongleParameter.Figure.EndPosition - _BELTANIXDongle.SADongleParameter.Figure.StartPosition))));

                Make_ChannelPower_Chart_Areas(_TeeChart, _ChannelPower);

            }

        }

        /// <summary>
        /// Makes the span equal ChannelBandWidth * ChannelNumber. The result is true when the span
        /// already matches or the new span is accepted unchanged. A disabled channel power returns
        /// false silently. A channel no wider than its signal, an unknown product or a rejected
        /// span shows an error. Every false path clears the channel areas. The branch is picked
        /// from curDORMEVANDongle's serial number, while the values are read from and written to
        /// _DORMEVANDongle.
        /// </summary>
        private bool Control_ChannelPower(AxTeeChart.AxTChart _TeeChart, ref DongleParameter.DORMEVANDongleInfo _DORMEVANDongle)

        {

            if (SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.Enable)

            {

                if (SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.ChannelBandWidth > SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.SignalBandWidth)

                {

                    if (SpectrumAnalyzer.Model.Return_Product_Name(curDORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[0])

                    {

                        // DORMEVAN2012 StartFrequency is held at one tenth of the scale
                        // Calculate_Frequency uses, so it is multiplied by 10 here and divided
                        // back on write. Example: 100 becomes 1000.
                        UInt64 dMin = Convert.ToUInt64(_DORMEVANDongle.DORMEVAN2012Para.StartFrequency) * 10;

                        // dMax is only an output: Calculate_Frequency fills it.
                        UInt64 dMax = 0;

                        UInt64 dStep = Convert.ToUInt64(_DORMEVANDongle.DORMEVAN2012Para.Step);

                        UInt32 dNumber = _DORMEVANDongle.DORMEVAN2012Para.Points;

                        // Example: step 1000 and 1001 points give span 1,000,000, and the center
                        // is StartFrequency*10 + 500,000.
                        UInt64 dSpan = dStep * (dNumber - 1);

                        UInt64 dCenter = dMin + dSpan / 2;

                        UInt64 tempSpan = Convert.ToUInt64(SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.ChannelBandWidth * SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.ChannelNumber);

                        if (tempSpan != dSpan)

                        {

                            dSpan = tempSpan;

                            UInt64 dTempCenter = dCenter;

                            // Calculate_Frequency may adjust center, span, step and point count to
                            // fit FrequencyBand. The change is accepted only if it leaves both the
                            // center and the requested span as they were, so any adjustment counts
                            // as failure.
                            DongleParameter.DORMEVAN2012.Calculate_Frequency(ref dMin, ref dMax, ref dCenter, ref dSpan, ref dStep, ref dNumber, DongleParameter.DORMEVAN2012.FrequencyBand);

                            if (dTempCenter == dCenter && tempSpan == dSpan)

                            {

                                // The ref parameter is written only on this success path, so a
                                // rejected DORMEVAN2012 change leaves _DORMEVANDongle untouched.
                                _DORMEVANDongle.DORMEVAN2012Para.StartFrequency = Convert.ToUInt32(dMin / 10);

                                _DORMEVANDongle.DORMEVAN2012Para.Step = Convert.ToUInt32(dStep);

                                _DORMEVANDongle.DORMEVAN2012Para.Points = dNumber;

                                return true;

                            }

                        }

                        else

                            return true;

                    }
                    else if (SpectrumAnalyzer.Model.Return_Product_Name(curDORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[1])

                    {

                        // Desired span for the VSA2017 model. Example: channel width 200,000 times
                        // 5 channels gives 1,000,000.
                        UInt64 dSpan = Convert.ToUInt64(SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.ChannelBandWidth * SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.ChannelNumber);

                        if (dSpan != _DORMEVANDongle.VSA2017Para.SpanFrequency)

                        {

                            UInt64 dTempCenter = _DORMEVANDongle.VSA2017Para.CenterFrequency;

                            // For VSA2017 the span is written into _DORMEVANDongle before validation,
                            // so the ref parameter keeps the new values even when this returns
                            // false.
                            _DORMEVANDongle.VSA2017Para.SpanFrequency = dSpan;

                            // Recomputes the dongle parameters treating the center as the fixed
                            // value. The comparison below accepts only a result that keeps both
                            // center and span exactly.
                            DongleParameter.VSA2017.Set_Parameter_from_Frequency(ref _DORMEVANDongle, DongleParameter.VSA2017.UpdatedFrequencyType.CenterFreq);

                            if (dTempCenter == _DORMEVANDongle.VSA2017Para.CenterFrequency && dSpan == _DORMEVANDongle.VSA2017Para.SpanFrequency)

                                return true;

                        }

                        else

                            return true;

                    }

                }

                // Reached when the channel width does not exceed the signal width, when the
                // product is neither model, or when the new span was not kept.
                Display_Message("Channel power parameter error happened!");

            }

            ChannelPower_Function_Initialize(_TeeChart);

            return false;

        }

        /// <summary>
        /// The BELTANIX path does no hardware check. It writes the span in thousandths, so channel
        /// width 200,000 times 5 channels sets SpanFreq to 1,000,000,000, and it returns true even
        /// when the span was already right.
        /// </summary>
        private bool Control_ChannelPower(AxTeeChart.AxTChart _TeeChart, ref CallaZa.BELTANIXDongleInfo _BELTANIXDongle)

        {

            if (SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.Enable)

            {

                if (SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.ChannelBandWidth > SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.SignalBandWidth)

                {

                    UInt64 dSpan = Convert.ToUInt64(SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.ChannelBandWidth * SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.ChannelNumber);

                    _BELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq = dSpan * 1000;

                    return true;

                }

                Display_Message("Channel power parameter error happened!");

            }

            ChannelPower_Function_Initialize(_TeeChart);

            return false;

        }

        #endregion

        #region Record and Play

        /// <summary>
        /// Turns recording off, forgets the record folder and stops the polling thread, which
        /// blocks until the thread has ended.
        /// </summary>
        private void Record_Initialize()

        {

            bRecordSwitch = false;

            RecordPath = String.Empty;

            Close_Record_Thread();

        }

        private void Create_Record_Directory()

        {

            // Each recording gets a new folder with a random name under the dongle's record
            // subfolder. The trailing backslash lets Save_ChartInfo_to_File append "<n>.tee"
            // directly.
            RecordPath = SystemFolder.FoldersOperation.RecordFolderPath + SystemFolder.FoldersOperation.Get_SubDirectory_Path(String.Empty, CurrentBELTANIXDongle) + "\\" + Common.Function.Random_File_Name() + "\\";

            DirectoryInfo _directoryInfo = new DirectoryInfo(RecordPath);

            // DirectoryInfo.Create also creates missing parent folders and does nothing if the
            // folder already exists.
            _directoryInfo.Create();

        }

        /// <summary>
        /// Fills _FileList with files named 1.tee, 2.tee, … in numeric order, skipping missing
        /// numbers. It stops when the number of matches equals the count of files with
        /// _ExtensionString named &lt;n&gt;.tee; other files with the extension are ignored. If no
        /// such file exists, the list is not cleared and keeps its old contents.
        /// </summary>
        private void Get_File_with_Same_Extension(string _DirectoryPath, string _ExtensionString, List<FileInfo> _FileList)

        {

            DirectoryInfo _directoryInfo = new DirectoryInfo(_DirectoryPath);

            FileInfo[] _fileInfo = _directoryInfo.GetFiles();

            int _foundExtensionNumber = 0;

            int _fileNumber;

            // Counts only files whose name is exactly "<positive integer>.tee" and whose Extension
            // equals _ExtensionString, case included. Names like "01.tee" or "0.tee" fail the
            // round-trip check and are not counted.
            for (int _ii = 0; _ii < _fileInfo.Length; _ii++)

                if (_fileInfo[_ii].Extension == _ExtensionString && int.TryParse(Path.GetFileNameWithoutExtension(_fileInfo[_ii].Name), out _fileNumber) && _fileNumber > 0 && Convert.ToString(_fileNumber) + ".tee" == _fileInfo[_ii].Name)

                    _foundExtensionNumber++;

            if (_foundExtensionNumber != 0)

            {

                int _intIndex = 1;

                int _foundFileNumber = 0;

                bool _bFoundFile = false;

                _FileList.Clear();

                // Walks n = 1, 2, 3 … and adds the file named "n.tee" when present. Example: 1.tee
                // and 3.tee give a count of 2, and the walk adds 1.tee, skips 2 and adds 3.tee.
                // Every counted file has such a name, so the walk ends once all of them are found.
                do

                {

                    _bFoundFile = false;

                    for (int _ii = 0; _ii < _fileInfo.Length; _ii++)

                        if (Convert.ToString(_intIndex) + ".tee" == _fileInfo[_ii].Name)

                        {

                            _FileList.Add(_fileInfo[_ii]);

                            _bFoundFile = true;

                            _intIndex++;

                            _foundFileNumber++;

                            break;

                        }

                    if (!_bFoundFile)

                        _intIndex++;

                } while (_foundFileNumber != _foundExtensionNumber);

            }

        }

        private void Save_ChartInfo_to_File()

        {

            // The file name is the current sequence number, and the number is incremented right
            // after. Since Start_Record_Thread resets it to 1, a recording holds 1.tee, 2.tee and
            // so on with no gaps, matching the order Get_File_with_Same_Extension reads back.
            tchSpectralAnalysis.Export.asNative.SaveToFile(RecordPath + RecordSequence + ".tee", true);

            RecordSequence++;

        }

        private int Get_Speed_Value(string _SpeedDescriptionText)

        {

            // Drops the first character and parses the rest as an integer, so "x4" yields 4. An
            // empty string or a non-numeric remainder throws.
            return Convert.ToInt32(_SpeedDescriptionText.Substring(1));

        }

        /// <summary>
        /// Replaces the chart contents with the saved file, then restores what the import does not
        /// keep: fonts, axis range, series visibility, markers and the bottom panel. Series
        /// visibility comes from the form's current flags, not from the file.
        /// </summary>
        private void Load_TeeFile_to_Chart(int _FileIndex)

        {

            tchSpectralAnalysis.Header.Text.Clear();

            tchSpectralAnalysis.Import.LoadFromFile(PlayFileList[_FileIndex].FullName);

            Set_TeeChart_Panel_Font(tchSpectralAnalysis, (int)curFontSize);

            Set_Spectral_Analysis_TeeChart_Series_Font((int)curFontSize);

            string _stringMessage = tchSpectralAnalysis.SubHeader.Text.get_ControlDefault(0).ToString();

            // The axis maximum is the text between the left-axis title and the next "[" in the
            // first SubHeader line, trimmed and parsed with the current culture. A header without
            // the title or "[" makes the Substring or parse throw.
            int _intStartIndex = _stringMessage.IndexOf(Constant.SpectralAnalysisAxisTitle[(int)Constant.SPECTRAL_ANALYSIS_AXIS_TITLE.LEFT_Y_AXIS]) + Constant.SpectralAnalysisAxisTitle[(int)Constant.SPECTRAL_ANALYSIS_AXIS_TITLE.LEFT_Y_AXIS].Length;

            int _subStrLength = _stringMessage.IndexOf("[", _intStartIndex) - _intStartIndex;

            double dMaximum = Convert.ToDouble(_stringMessage.Substring(_intStartIndex, _subStrLength).Trim());

            // The left axis always shows an 80-unit window ending at the parsed maximum. Example:
            // a maximum of -20 sets -100 to -20.
            tchSpectralAnalysis.Axis.Left.SetMinMax(dMaximum - 80.0, dMaximum);

            for (int ii = SpectralAnalysisNormalSeriesActiveFlag.GetLowerBound(0); ii < SpectralAnalysisNormalSeriesActiveFlag.Length; ii++)

                tchSpectralAnalysis.Series(ii).Active = SpectralAnalysisNormalSeriesActiveFlag[ii];

            SpectrumAnalyzer.Marker.MarkFunction.Set_Marker_from_Information_String(SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer, Convert.ToString(tchSpectralAnalysis.SubFooter.Text.get_ControlDefault(0)));

            Set_Bottom_Panel_from_Information_String(Convert.ToString(tchSpectralAnalysis.SubFooter.Text.get_ControlDefault(1)));

            tchSpectralAnalysis.Visible = true;

            // The Y-scale panel shows values derived from the axis, so it is redrawn only when it
            // is the panel currently open.
            if (Convert.ToString(pnlSecondFunctionButtons.Tag) == CustomizeButtons.AllButtons.SAFunctionButtonsDescription[(int)Constant.SA_FUNCTION_BUTTONS.SECOND_FUNCTION_BUTTONS.YSCALE])

                Update_Second_Function_Panel(Convert.ToString(pnlSecondFunctionButtons.Tag));

        }

        private void AutoPlay()

        {

            // Shows the current file first, then moves the index by +1, or -1 when bBackward is
            // set, through Variable_Increament_without_Loop within 0 to Count - 1.
            Load_TeeFile_to_Chart(PlayFileIndex);

            int _intFileConsecutiveMode = 1;

            if (bBackward)

                _intFileConsecutiveMode = -1;

            PlayFileIndex = Common.Function.Variable_Increament_without_Loop(PlayFileIndex, 0, PlayFileList.Count - 1, _intFileConsecutiveMode);

        }

        private void Stop_for_Replay()

        {

            // Goes through PerformClick so the record and run buttons' own handlers update their
            // state, rather than setting the flags directly.
            if (bRecordSwitch)

                btnSecondFunction[(int)Constant.SA_FUNCTION_BUTTONS.SECOND_FUNCTION_BUTTONS.MENU_RTRECORD].PerformClick();

            if (btnSystem[btnSystem.Length - 1].Enabled && curDORMEVANDongle.DORMEVAN2012Para.Run)

                btnSystem[btnSystem.Length - 1].PerformClick();

            // bPointsChanged is set whether or not either button was clicked.
            bPointsChanged = true;

        }

        private void Start_Record_Thread()

        {

            bRecordWhileRunning = true;

            RecordSequence = 1;

            // A thread that is still alive is reused, and only the running flag and sequence are
            // reset, so two polling threads never run together.
            if (RecordThread == null || !RecordThread.IsAlive)

            {

                RecordThread = new Thread(Run_Record_Thread);
                // A background thread does not keep the process alive when the form closes.
                RecordThread.IsBackground = true;
                RecordThread.Start();

            }

        }

        /// <summary>
        /// Polls in a tight loop with no wait. When bRecordReady is set, the save is queued onto
        /// the UI thread with BeginInvoke, because the chart is a UI control, and the flag is
        /// cleared at once, possibly before the save has run.
        /// </summary>
        private void Run_Record_Thread()

        {

            do

            {

                if (bRecordReady)

                {

                    this.BeginInvoke(new RecInvoke(Save_ChartInfo_to_File));

                    bRecordReady = false;

                }

            } while (bRecordWhileRunning);

        }

        private void Close_Record_Thread()

        {

            bRecordWhileRunning = false;

            if (RecordThread != null && RecordThread.IsAlive)

            {

                // Clearing bRecordWhileRunning alone would end the loop. Abort is used as well,
                // and the caller waits in 1 ms steps until the thread is gone, so the method
                // returns only after the thread has ended.
                RecordThread.Abort();

                while (RecordThread.IsAlive) Common.Function.Delay(1);

            }

        }

        #endregion

        private void Set_SaveOption(bool _enable)

        {

            // bAllOption and all four save categories always end with the same value.
            bAllOption = _enable;

            SaveOption.ParameterOption = _enable;

            SaveOption.MarksOption = _enable;

            SaveOption.DeltaMarksOption = _enable;

            SaveOption.LimitLineOption = _enable;

        }

        private void Save_LastSetting_File()

        {

            // Saves only when last-setting saving is on and the current dongle's USB info differs
            // from a default-constructed USBDongleInfo. The saved items are the dongle parameters,
            // markers, delta markers and limit lines, written to the last-set preset folder for
            // this dongle.
            if (bLastSetting && !DeviceManagement.USBDongle.Is_USBDongle_Same(curDORMEVANDongle.USBDongleInfo, new DeviceManagement.USBDongleInfo()))

                PresetFiles.SavePresetFiles.General.Save_Preset_Files(new PresetFiles.PresetFilesOption() { DORMEVANDongle = CurrentBELTANIXDongle, Marker = SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer, DeltaMarker = SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer, LimitLine = SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines }, SystemFolder.FoldersOperation.SettingsFolderPath + SystemFolder.FoldersOperation.PresetFolderPath + SystemFolder.FoldersOperation.Get_SubDirectory_Path(String.Empty, CurrentBELTANIXDongle) + SystemFolder.FoldersOperation.PresetSubFolderPath[(int)Constant.PRESET_SUB_FOLDER.SUB_LAST_SET]);

        }

        /// <summary>
        /// Set something on the screen after preset.
        /// </summary>
        private void Set_After_Preset()

        {

            // In color spectrogram mode the 3D waterfall chart is started, and both it and its
            // parent are raised above the other charts. Any other mode stops it and switches the
            // display back to the spectrum chart.
            if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == (int)CallaZa.SpectrumMode.Spectrogram_Color)
            {

                Start3dChart();

                tchWaterfall.Parent.BringToFront();

                tchWaterfall.BringToFront();

            }

            else

            {

                Stop3dChart();

                CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CurrentChartName = Constant.DemodulationChartType.Spectrum.ToString();

                set_chart(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CurrentChartName);


            }

            // A limit line that is disabled as a whole forces both the upper and lower flags off,
            // so series 5 and 6 stay hidden after a preset even when the preset had them on.
            if (!SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.Enable)
            {
                SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineUpperLimitEnable = false;
                SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineLowerLimitEnable = false;
            }

            Set_Series_Active_And_Flag(5, SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineUpperLimitEnable);

            Set_Series_Active_And_Flag(6, SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineLowerLimitEnable);

            // Only visible limit lines are redrawn from the loaded data.
            if (SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineUpperLimitEnable)

                SpectrumAnalyzer.LimitLine.LimitLineFunction.Redraw_LimitLine(tchSpectralAnalysis.Series(5), SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines, SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLineType.UpperLimit);

            if (SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineLowerLimitEnable)

                SpectrumAnalyzer.LimitLine.LimitLineFunction.Redraw_LimitLine(tchSpectralAnalysis.Series(6), SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines, SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLineType.LowerLimit);

        }

        /// <summary>
        /// The settings file passes only if it exists and holds exactly one non-empty line; a
        /// trailing line break after it is allowed. A missing file, an empty file, an empty first
        /// line or any second line, even an empty one, makes it be rewritten with the default.
        /// </summary>
        private void Check_Globe_Setting_File()

        {

            string _targetPath = SystemFolder.FoldersOperation.AdapterFolderPath + "\\" + AdapterSettingsFileName;

            int _numberOfConfigFieldMatched = 0;

            bool _bGoodFile = true;

            if (File.Exists(_targetPath))

            {

                StreamReader _sr = new StreamReader(_targetPath);

                do

                {

                    string _fileData = _sr.ReadLine();

                    if (_fileData == null || _fileData == String.Empty)

                    {

                        _bGoodFile = false;

                    }
                    else

                    {

                        if (_numberOfConfigFieldMatched != 0)

                            _bGoodFile = false;

                    }

                    _numberOfConfigFieldMatched++;

                } while (!_sr.EndOfStream && _bGoodFile != false);

                _sr.Close();

            }
            else

            {

                _bGoodFile = false;

            }

            if (!_bGoodFile)

                Write_Default_Globe_Setting_File();

        }

        private void Write_Default_Globe_Setting_File()

        {

            string _targetPath = SystemFolder.FoldersOperation.AdapterFolderPath + "\\" + AdapterSettingsFileName;

            // StreamWriter overwrites any existing file, so the result is always the single line
            // the check above accepts.
            StreamWriter sw = new StreamWriter(_targetPath);

            // The line written is the port name that a newly constructed SerialPort reports by
            // default.
            sw.WriteLine(new System.IO.Ports.SerialPort().PortName);

            sw.Close();

        }

        /// <summary>
        /// 115200 baud, 8 data bits, no parity, one stop bit, no handshake, and 1 s read and write
        /// timeouts. The default threshold of 1 raises DataReceived for every byte, on a thread-pool thread
        /// rather than the UI thread.
        /// </summary>
        private void SerialPort_Initialize(string _SerialPortName)

        {

            // Creates a new, closed port object in the field. Opening is left to
            // Control_SerialPort.
            serialPort = new System.IO.Ports.SerialPort(_SerialPortName);

            serialPort.BaudRate = 115200;

            serialPort.Parity = System.IO.Ports.Parity.None;

            serialPort.DataBits = 8;

            serialPort.StopBits = System.IO.Ports.StopBits.One;

            serialPort.Handshake = System.IO.Ports.Handshake.None;


            serialPort.ReadTimeout = 1000;

            serialPort.WriteTimeout = 1000;

            // The handler is attached to the new object only, so a later re-initialization gives
            // the new port its own single subscription.
            serialPort.DataReceived += serialPort_DataReceived;

        }

        /// <summary>
        /// Opens or closes only when the state differs. Errors from Open or Close, such as a port
        /// in use or missing, are shown by Display_Message and swallowed, so callers must check
        /// IsOpen to learn the outcome.
        /// </summary>
        private void Control_SerialPort(bool _bEnable)

        {

            try

            {

                if (_bEnable)

                {

                    if (!serialPort.IsOpen)

                        serialPort.Open();

                }

                else

                {

                    if (serialPort.IsOpen)

                        serialPort.Close();

                }

            }

            catch (Exception _exception)

            {

                Display_Message(_exception.Message);

            }

        }

        /// <summary>
        /// Returns the position of the name in the current system port list, or -1 when it is
        /// absent or the list is empty. The match is exact, case included, and callers use the
        /// result only as an existence check.
        /// </summary>
        private int Get_this_SerialPort_Name_Index(string _SerialPortName)

        {

            string[] _serialPortList = System.IO.Ports.SerialPort.GetPortNames();

            if (_serialPortList != null && _serialPortList.Length > 0)

                for (int _ii = _serialPortList.GetLowerBound(0); _ii < _serialPortList.GetLength(0); _ii++)

                    if (_SerialPortName == _serialPortList[_ii])

                        return _ii;

            return -1;

        }

        /// <summary>
        /// The old port is closed only if its name is still listed. The new port is set up only if
        /// its name is listed; otherwise serialPort keeps referring to the old object, closed if it
        /// was listed. The new port is opened only when _bEnable is true.
        /// </summary>
        private void Change_SerialPort(string _SerialPortName, bool _bEnable)

        {

            if (Get_this_SerialPort_Name_Index(serialPort.PortName) != -1)

                Control_SerialPort(false);

            if (Get_this_SerialPort_Name_Index(_SerialPortName) != -1)

            {

                SerialPort_Initialize(_SerialPortName);

                if (_bEnable)

                    Control_SerialPort(true);

            }

        }

        private void Reset_DORMEVANDongle()

        {

            // The capture thread is stopped before the INITIAL button's handler runs.
            Close_Dongle_Capture_Thread();

            btnSystem[(int)Constant.MAIN_SYSTEM_BUTTONS.INITIAL].PerformClick();

        }

        /// <summary>
        /// Besides returning the open state, a closed port shows MessageText[5] to the user.
        /// </summary>
        private bool Is_SerialPort_Open(System.IO.Ports.SerialPort _serialPort)

        {

            if (_serialPort.IsOpen)

                return true;

            Display_Message(Constant.MessageText[5]);

            return false;

        }

    }

}
