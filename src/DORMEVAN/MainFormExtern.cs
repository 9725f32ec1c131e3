/*
 * Configures the TeeChart axes and frequency labels for the main form's spectrum, waterfall and
 * demodulation charts, branching on the product name derived from the dongle serial number. For
 * the spectral path, Update_Spectral_Analysis_TeeChart_Structure first rebuilds the shared
 * FrequencyArray list and then builds the axes, whose tick labels are read from that list by point
 * index. Most stored scales follow one rule: the visible range is a maximum (or minimum) plus or
 * minus increment times grid-pen count, taken from per-series arrays held on the form. Analog
 * demodulation charts instead get fixed ranges with "ms/Div" labels, while digital demodulation
 * charts reuse the stored per-series arrays.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using DongleParameter;
using Common;
using static Common.Constant;
using CallaZa;

namespace DORMEVAN
{
    #region Main Form
    public partial class MainForm : Form
    {
        #region Set Left Axis Function
        /// <summary>
        /// Set left axis with calculating scale according to the preset level and grat pen amount.
        /// </summary>
        /// <param name="_TeeChart">AxTeeChart</param>
        /// <param name="_DORMEVANDongle">Dongle information.</param>
        private void Set_Spectral_Analysis_Left_Axis(AxTeeChart.AxTChart _TeeChart, DORMEVANDongleInfo _DORMEVANDongle)
        {
            // If the product matches neither name, the stored maximum keeps whatever value it
            // already had, and the axis below is still rebuilt from it.
            if (SpectrumAnalyzer.Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[(int)SpectrumAnalyzer.Model.ProductNameIndex.DORMEVAN2012])
            {
                LeftAxisMaxValueOfSpectralAnalysis[(int)SpectralAnalysisMaximumSeriesCount.Collect] = DORMEVAN2012.Return_Amplitude_Value(_DORMEVANDongle);
            }
            else if (SpectrumAnalyzer.Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[(int)SpectrumAnalyzer.Model.ProductNameIndex.VSA2017])
            {
                LeftAxisMaxValueOfSpectralAnalysis[(int)SpectralAnalysisMaximumSeriesCount.Collect] = _DORMEVANDongle.VSA2017Para.Amplitude + _DORMEVANDongle.VSA2017Para.AdditionalValueForUnit;
            }
            // The range ends at the stored maximum and extends down by increment times grid-pen
            // count; e.g. maximum -10, increment 10 and 8 pens give -90 to -10.
            _TeeChart.Axis.Left.SetMinMax(LeftAxisMaxValueOfSpectralAnalysis[(int)SpectralAnalysisMaximumSeriesCount.Collect] - LeftAxisIncrementOfSpectralAnalysis[(int)SpectralAnalysisMaximumSeriesCount.Collect] * LeftAxisGridPenCountOfSpectralAnalysis[(int)SpectralAnalysisMaximumSeriesCount.Collect], LeftAxisMaxValueOfSpectralAnalysis[(int)SpectralAnalysisMaximumSeriesCount.Collect]);
            _TeeChart.Axis.Left.Increment = LeftAxisIncrementOfSpectralAnalysis[(int)SpectralAnalysisMaximumSeriesCount.Collect];
            if (SpectrumAnalyzer.Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[(int)SpectrumAnalyzer.Model.ProductNameIndex.DORMEVAN2012])
            {
                // The subheader shows the axis maximum with at most five decimals, followed by the
                // amplitude unit text chosen by the product's AmplitudeUnitIndex.
                _TeeChart.SubHeader.Text[0] = Constant.SpectralAnalysisAxisTitle[(int)Constant.SpectralAnalysisAxisText.LeftTitle] + _TeeChart.Axis.Left.Maximum.ToString("0.#####") + " [" + Unit.UnitConversion.AmplitudeUnit[_DORMEVANDongle.DORMEVAN2012Para.AmplitudeUnitIndex] + "]";
            }
            else if (SpectrumAnalyzer.Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[(int)SpectrumAnalyzer.Model.ProductNameIndex.VSA2017])
            {
                _TeeChart.SubHeader.Text[0] = Constant.SpectralAnalysisAxisTitle[(int)Constant.SpectralAnalysisAxisText.LeftTitle] + _TeeChart.Axis.Left.Maximum.ToString("0.#####") + " [" + Unit.UnitConversion.AmplitudeUnit[_DORMEVANDongle.VSA2017Para.AmplitudeUnitIndex] + "]";
            }
        }

        /// <summary>
        /// Set left axis with a fixed scale for the RF dongle.
        /// </summary>
        /// <param name="_TeeChart">AxTeeChart</param>
        /// <param name="_BELTANIXDongle">Dongle information.</param>
        private void Set_Spectral_Analysis_Left_Axis(AxTeeChart.AxTChart _TeeChart, BELTANIXDongleInfo _BELTANIXDongle)
        {
            // This overload ignores the stored maximum and always shows a fixed 0 to 100 range,
            // reusing only the stored Collect increment.
            _TeeChart.Axis.Left.SetMinMax(0, 100);
            _TeeChart.Axis.Left.Increment = LeftAxisIncrementOfSpectralAnalysis[(int)SpectralAnalysisMaximumSeriesCount.Collect];
            // The attenuation shown is read from the form's CurrentBELTANIXDongle field rather
            // than from the argument, and the unit text is always the dBm entry.
            _TeeChart.SubHeader.Text[0] = Constant.SpectralAnalysisAxisTitle[(int)Constant.SpectralAnalysisAxisText.LeftTitle] + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn.ToString("0.#####") + " [" + Unit.UnitConversion.AmplitudeUnit[(int)SpectrumAnalyzer.Model.VSA2017MainForm.AmplitudeUnit.dBm] + "]";
        }

        /// <summary>
        /// Set left axis or bottom with calculating scale according to the parameters.
        /// </summary>
        /// <param name="_TeeChart">AxTeeChart</param>
        /// <param name="_index">a 32-bit integer for TeeChart series index.</param>
        private void Set_Digital_Demodulation_Diagram_Axis(AxTeeChart.AxTChart _TeeChart, int _index)
        {
            // A null chart is skipped silently, so callers may pass charts that are not created
            // yet.
            if (_TeeChart != null)
            {
                // The left axis runs from max minus increment times pens up to max, while the
                // bottom axis starts at the stored minimum and grows upward; e.g. bottom minimum
                // 0, increment 10 and 5 pens give 0 to 50.
                _TeeChart.Axis.Left.SetMinMax(LeftAxisMaxValueOfDigitalDemodulation[_index] - LeftAxisIncrementOfDigitalDemodulation[_index] * LeftAxisGridPenCountOfDigitalDemodulation[_index], LeftAxisMaxValueOfDigitalDemodulation[_index]);
                _TeeChart.Axis.Left.Increment = LeftAxisIncrementOfDigitalDemodulation[_index];
                _TeeChart.Axis.Bottom.SetMinMax(BottomAxisMinValueOfDigitalDemodulation[_index], BottomAxisMinValueOfDigitalDemodulation[_index] + BottomAxisIncrementOfDigitalDemodulation[_index] * BottomAxisGridPenCountOfDigitalDemodulation[_index]);
                _TeeChart.Axis.Bottom.Increment = BottomAxisIncrementOfDigitalDemodulation[_index];
            }

        }
        /// <summary>
        /// Same scaling as Set_Digital_Demodulation_Diagram_Axis, but it reads the analog
        /// demodulation arrays at the given series index.
        /// </summary>
        private void Set_Analog_Demodulation_Diagram_Axis(AxTeeChart.AxTChart _TeeChart, int _index)
        {
            if (_TeeChart != null)
            {
                _TeeChart.Axis.Left.SetMinMax(LeftAxisMaxValueOfAnalogDemodulation[_index] - LeftAxisIncrementOfAnalogDemodulation[_index] * LeftAxisGridPenCountOfAnalogDemodulation[_index], LeftAxisMaxValueOfAnalogDemodulation[_index]);
                _TeeChart.Axis.Left.Increment = LeftAxisIncrementOfAnalogDemodulation[_index];
                _TeeChart.Axis.Bottom.SetMinMax(BottomAxisMinValueOfAnalogDemodulation[_index], BottomAxisMinValueOfAnalogDemodulation[_index] + BottomAxisIncrementOfAnalogDemodulation[_index] * BottomAxisGridPenCountOfAnalogDemodulation[_index]);
                _TeeChart.Axis.Bottom.Increment = BottomAxisIncrementOfAnalogDemodulation[_index];
            }

        }
        #endregion

        #region Key Parameter
        /// <summary>
        /// Truncates rather than rounds: it keeps at most _DecimalLength characters after the
        /// current culture's decimal separator, and -1 means return the text untouched.
        /// </summary>
        private string Keep_Decimal_Place(string _inString,int _DecimalLength)
        {
            if (_DecimalLength == -1)
            {
                return _inString;
            }
            //Create a new string to intercept the value
            string tempString = string.Empty;
            //Find the decimal separatory by regional setting.
            string decimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            //Find the position of the decimal separator.
            int findSparator = _inString.IndexOf(decimalSeparator, 0);
            //If there is no decimalSeparator, return original string otherwise intercept the value.
            if (findSparator == -1)
            {
                tempString = _inString;
            }
            else
            {
                // Math.Min keeps Substring within bounds; e.g. "12.3456" with 2 gives separator
                // index 2, length min(5, 7) = 5, "12.34", while "1.5" with 3 gives min(5, 3) = 3
                // and stays "1.5".
                int sundtringLength = Math.Min(findSparator + _DecimalLength + 1, _inString.Length);
                tempString = _inString.Substring(0, sundtringLength);
            }
            //Return tempString.
            return tempString;

        }
        #endregion

        #region Set Unit Conversion Parameter
        /// <summary>
        /// Rebuilds FrequencyArray with one entry per display point. DORMEVAN2012 entries are plain
        /// frequencies; VSA2017 entries are multiplied by FrequencyResolutionRatio. For any other
        /// product the list is left empty.
        /// </summary>
        private void Create_Frequency_Array(DORMEVANDongleInfo _DORMEVANDongle)
        {
            // Cleared first so entries from a previous sweep never remain; for an unrecognized
            // product the list stays empty.
            FrequencyArray.Clear();
            double StartFrequency = 0, StepFrequency=0,LengthFrequency=0;
            UInt32 PointsFrequency = 0;
            if (SpectrumAnalyzer.Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[(int)SpectrumAnalyzer.Model.ProductNameIndex.DORMEVAN2012])
            {
                // The stored start is scaled by 10 here, the same way
                // Create_Spectral_Analysis_TeeChart_Axis scales it, so both agree on the start
                // value.
                StartFrequency = Convert.ToUInt64(_DORMEVANDongle.DORMEVAN2012Para.StartFrequency) * 10UL;
                StepFrequency = _DORMEVANDongle.DORMEVAN2012Para.Step;
                PointsFrequency = _DORMEVANDongle.DORMEVAN2012Para.Points;
                for (UInt32 k = 0; k < PointsFrequency; k++)
                {
                    // Each entry is Start + Step × k converted to UInt64; e.g. start 1000, step 5
                    // and 3 points give 1000, 1005, 1010.
                    FrequencyArray.Add(Convert.ToUInt64(StartFrequency + StepFrequency * k));
                }
                // The axis raises an even point count by one, so one more entry is kept for it.
                if (PointsFrequency % 2 != 1)
                {
                    // With an even count such as 4, entries k = 0..3 are followed by this one for
                    // k = 4, so the list holds Points + 1 values.
                    FrequencyArray.Add(Convert.ToUInt64(StartFrequency + StepFrequency * PointsFrequency));
                }
            }
            else if (SpectrumAnalyzer.Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[(int)SpectrumAnalyzer.Model.ProductNameIndex.VSA2017])
            {
                // The VSA2017 start adds LoFrequency to StartFrequency, so every entry below is
                // offset by it.
                StartFrequency = Convert.ToDouble(_DORMEVANDongle.VSA2017Para.StartFrequency + _DORMEVANDongle.VSA2017Para.LoFrequency);
                if (VSA2017.Get_Dongle_Working_Mode(_DORMEVANDongle) == VSA2017.DongleWorkingMode.PLL)
                {
                    // In PLL mode the point count and step come directly from the ptl parameters.
                    PointsFrequency = _DORMEVANDongle.VSA2017Para.ptlPoints;
                    StepFrequency = Convert.ToDouble(_DORMEVANDongle.VSA2017Para.ptlStepFrequency);
                    for (int i = 0; i < PointsFrequency; i++)
                    {
                        // Values are multiplied by FrequencyResolutionRatio before the UInt64
                        // conversion to keep fractional resolution; Create_Frequency_Label divides
                        // the ratio back out.
                        FrequencyArray.Add(Convert.ToUInt64((StartFrequency + StepFrequency * i) * VSA2017.FrequencyResolutionRatio));
                    }
                }
                else
                {
                    LengthFrequency = Convert.ToDouble(_DORMEVANDongle.VSA2017Para.SpanFrequency);
                    PointsFrequency = VSA2017.FFTDisplayPoints;
                    double CenterFrequency = Convert.ToDouble(_DORMEVANDongle.VSA2017Para.CenterFrequency);
                    // Outside PLL mode the span is spread over FFTDisplayPoints so that the first
                    // and last points land on the span's ends, hence the divide by points minus
                    // one.
                    StepFrequency = LengthFrequency / Convert.ToDouble(PointsFrequency - 1);
                    UInt32 num = 0;
                    double freq = 0;
                    for (UInt32 k = 0; k < PointsFrequency; k++)
                    {
                        // At every (points − 1) / 10 index (integer division) the frequency is
                        // recomputed as start plus num tenths of the span, which discards
                        // accumulated step error; between those anchors the step is added. E.g.
                        // 1001 points and span 1000 give step 1 and anchors at k = 0, 100, …,
                        // 1000.
                        if (k == ((PointsFrequency - 1) / 10 * num))
                        {
                            freq = StartFrequency + LengthFrequency / 10 * num;
                            FrequencyArray.Add(Convert.ToUInt64(freq * VSA2017.FrequencyResolutionRatio));
                            num++;
                        }
                        else
                        {
                            // Between anchors the value is accumulated from the previous one, so
                            // each run of steps starts again from the latest anchor.
                            freq += StepFrequency;
                            FrequencyArray.Add(Convert.ToUInt64(freq * VSA2017.FrequencyResolutionRatio));
                        }
                    }
                }
            }
           
        }
        /// <summary>
        /// Returns one label per frequency entry, with UInt64.MaxValue entries shown as a single
        /// space; _LabelSpan is the tick spacing used by the caller.
        /// </summary>
        private string[] Create_Frequency_Label(List<UInt64> _FrequencyArray, string _Unit, int _LabelSpan)
        {
            string[] TempString = new string[_FrequencyArray.Count];
            bool Isreplace = false;
            for (int i = 0; i < _FrequencyArray.Count; i++)
            {
                if (_FrequencyArray[i] != UInt64.MaxValue)
                {
                    // The division undoes the FrequencyResolutionRatio scaling, and -1 tells
                    // Keep_Decimal_Place to leave the converted text unchanged.
                    TempString[i] = Keep_Decimal_Place(Convert.ToString(Unit.UnitConversion.ReturnValueWithUnit(Convert.ToDouble(FrequencyArray[i]) / Convert.ToDouble(VSA2017.FrequencyResolutionRatio), _Unit)), -1);
                }
                else
                {
                    TempString[i] = " ";
                }
                // Only indices that are multiples of _LabelSpan sit on ticks; a zero span would
                // make this modulo throw.
                int MathValue = (int)(i % _LabelSpan);
                if (MathValue == 0)
                {
                    // Ticks 0, 5 and 10 (first, middle and last of an 11-tick axis) are exempt;
                    // any other tick label longer than 7 characters marks the set as too crowded.
                    switch (i / _LabelSpan)
                    {
                        case 0: continue;
                        case 5: continue;
                        case 10: continue;
                        default:
                            {
                                if (TempString[i].Length > 7)
                                {
                                    Isreplace = true;
                                }
                            }
                            break;
                    }
                }
            }
            // When crowded, every non-exempt tick label is blanked so that only the first, middle
            // and last remain; e.g. span 100 keeps indices 0, 500 and 1000.
            if (Isreplace)
            {
                for (int j = TempString.GetLowerBound(0); j < TempString.Length; j++)
                {
                    int MathValue = (int)(j % _LabelSpan);
                    if (MathValue == 0)
                    {
                        switch (j/ _LabelSpan)
                        {
                            case 0: continue;
                            case 5: continue;
                            case 10: continue;
                            default:
                                {
                                    TempString[j] = " ";
                                }
                                break;
                        }
                    }
                }
            }
            return TempString;
        }
        #endregion

        #region Spectral Analysis Diagram Aixs Display Update

        /// <summary>
        /// Only SpectrumAnalysis mode changes anything; any other mode returns with the charts
        /// untouched.
        /// </summary>
        private void Create_Spectral_Analysis_TeeChart_Axis(AxTeeChart.AxTChart _TeeChart, Constant.SpectralAnalysisMode _TeeChartMode, DORMEVANDongleInfo _DORMEVANDongle)
        {
            if (_TeeChartMode == Constant.SpectralAnalysisMode.SpectrumAnalysis)
            {
                if (SpectrumAnalyzer.Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[(int)SpectrumAnalyzer.Model.ProductNameIndex.DORMEVAN2012])
                {
                    // Start is scaled by 10, matching Create_Frequency_Array, so that the labels
                    // and the list agree.
                    UInt64 StartFrequency = Convert.ToUInt64(_DORMEVANDongle.DORMEVAN2012Para.StartFrequency) * 10UL;
                    UInt64 StopFrequency = 0;
                    UInt64 StepFrequency = 0;
                    UInt64 LengthFrequency = UInt64.MaxValue;
                    UInt64 TxStepFrequency = Convert.ToUInt64(_DORMEVANDongle.DORMEVAN2012Para.Step);
                    UInt32 PointsFrequency = _DORMEVANDongle.DORMEVAN2012Para.Points;
                    // Calculate_Frequency takes every value by ref, so the point count used below
                    // is the possibly adjusted one.
                    DORMEVAN2012.Calculate_Frequency(ref StartFrequency, ref StopFrequency, ref StepFrequency, ref LengthFrequency, ref TxStepFrequency, ref PointsFrequency, DORMEVAN2012.FrequencyBand);
                    string x_Unit = Unit.UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, StartFrequency);
                    // An even count is raised to odd, and Create_Frequency_Array keeps one extra
                    // entry for that case.
                    if (PointsFrequency % 2 != 1)
                    {
                        PointsFrequency++;
                    }
                    //Initialize left and bottom axis
                    _TeeChart.Axis.Bottom.SetMinMax(0, PointsFrequency);
                    // One tenth of (max − 1 − min) gives 11 ticks; e.g. 401 points give increment
                    // 40 and ticks 0, 40, …, 400, each indexing FrequencyArray.
                    _TeeChart.Axis.Bottom.Increment = (_TeeChart.Axis.Bottom.Maximum - 1 - _TeeChart.Axis.Bottom.Minimum) / 10;
                    _TeeChart.Series(0).Clear();
                    for (int i = (int)_TeeChart.Axis.Bottom.Minimum; i <= _TeeChart.Axis.Bottom.Maximum; i += (int)_TeeChart.Axis.Bottom.Increment)
                    {
                        // Null points draw nothing and serve only to carry the frequency text as a
                        // label at each tick.
                        _TeeChart.Series(0).AddNullXY(i, 0, Convert.ToString(Unit.UnitConversion.ReturnValueWithUnit(Convert.ToDouble(FrequencyArray[i]), x_Unit)));
                    }
                    _TeeChart.Axis.Bottom.Title.Caption = Constant.SpectralAnalysisAxisTitle[(int)Constant.SpectralAnalysisAxisText.BottomTitle] + "[" + x_Unit + "]";
                    double CurrentReferenceLevel = 0;
                    // With an empty AmplitudeArray the reference level stays 0 instead of indexing
                    // the list.
                    if (DORMEVAN2012.AmplitudeArray.Count != 0)
                    {
                        CurrentReferenceLevel = DORMEVAN2012.AmplitudeArray[_DORMEVANDongle.DORMEVAN2012Para.Amplitude];
                    }
                    // UnitOffset keeps the difference between the table's reference level and
                    // Return_Amplitude_Value for use elsewhere on the form.
                    UnitOffset = CurrentReferenceLevel - DORMEVAN2012.Return_Amplitude_Value(_DORMEVANDongle);
                    // DORMEVAN2012 uses a fixed 80-unit window in steps of 10, e.g. reference -20
                    // gives -100 to -20, rather than the stored maximum used by
                    // Set_Spectral_Analysis_Left_Axis.
                    _TeeChart.Axis.Left.SetMinMax(CurrentReferenceLevel - 80, CurrentReferenceLevel);
                    _TeeChart.Axis.Left.Increment = 10;
                    _TeeChart.SubHeader.Text[0] = Constant.SpectralAnalysisAxisTitle[(int)Constant.SpectralAnalysisAxisText.LeftTitle] + _TeeChart.Axis.Left.Maximum.ToString("0.##") + " [" + Unit.UnitConversion.AmplitudeUnit[_DORMEVANDongle.DORMEVAN2012Para.AmplitudeUnitIndex] + "]";

                    // The waterfall chart's bottom axis is built with the same range and ticks as
                    // the main chart so their columns line up.
                    tchWaterfallSpectralAnalysis.Axis.Bottom.SetMinMax(0, PointsFrequency);
                    tchWaterfallSpectralAnalysis.Axis.Bottom.Increment = (tchWaterfallSpectralAnalysis.Axis.Bottom.Maximum - 1 - tchWaterfallSpectralAnalysis.Axis.Bottom.Minimum) / 10;
                    // Custom labels are cleared first so that repeated calls do not stack old
                    // labels.
                    tchWaterfallSpectralAnalysis.Axis.Bottom.Labels.Clear();
                    for (int i = (int)tchWaterfallSpectralAnalysis.Axis.Bottom.Minimum; i <= tchWaterfallSpectralAnalysis.Axis.Bottom.Maximum; i += (int)tchWaterfallSpectralAnalysis.Axis.Bottom.Increment)
                    {
                        tchWaterfallSpectralAnalysis.Axis.Bottom.Labels.Add(i, Convert.ToString(Unit.UnitConversion.ReturnValueWithUnit(Convert.ToDouble(FrequencyArray[i]), x_Unit)));
                        // Each new label takes its font size from tchSpectralAnalysis's bottom
                        // axis labels, whichever chart was passed in.
                        tchWaterfallSpectralAnalysis.Axis.Bottom.Labels[tchWaterfallSpectralAnalysis.Axis.Bottom.Labels.Count() - 1].Font.Size = tchSpectralAnalysis.Axis.Bottom.Labels.Font.Size;
                    }
                    tchWaterfallSpectralAnalysis.Axis.Bottom.Title.Caption = Constant.SpectralAnalysisAxisTitle[(int)Constant.SpectralAnalysisAxisText.BottomTitle] + "[" + x_Unit + "]";
                }
                else if (SpectrumAnalyzer.Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[(int)SpectrumAnalyzer.Model.ProductNameIndex.VSA2017])
                {
                    // The unit is picked from StartFrequency alone, without the LO offset added in
                    // Create_Frequency_Array.
                    string x_Unit = Unit.UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, _DORMEVANDongle.VSA2017Para.StartFrequency);
                    int PointsFrequency = 0;
                    // The point count must match the branch Create_Frequency_Array took, since the
                    // labels index that list.
                    if (VSA2017.Get_Dongle_Working_Mode(_DORMEVANDongle) == VSA2017.DongleWorkingMode.PLL)
                    {
                        PointsFrequency = Convert.ToInt32(_DORMEVANDongle.VSA2017Para.ptlPoints);
                    }
                    else
                    {
                        PointsFrequency = VSA2017.FFTDisplayPoints;
                    }

                    //Initialize left and bottom axis
                    _TeeChart.Axis.Bottom.SetMinMax(0, PointsFrequency);
                    _TeeChart.Axis.Bottom.Increment = (_TeeChart.Axis.Bottom.Maximum - 1 - _TeeChart.Axis.Bottom.Minimum) / 10;
                    _TeeChart.Series(0).Clear();

                    // The labels are built once and shared by both charts; passing the tick
                    // increment as the span makes the crowding check in Create_Frequency_Label
                    // look at exactly the ticks drawn here.
                    string[] Tempfreq = Create_Frequency_Label(FrequencyArray, x_Unit, Convert.ToInt32(_TeeChart.Axis.Bottom.Increment));
                    for (int i = (int)_TeeChart.Axis.Bottom.Minimum; i <= _TeeChart.Axis.Bottom.Maximum; i += (int)_TeeChart.Axis.Bottom.Increment)
                    {
                        _TeeChart.Series(0).AddNullXY(i, 0, Tempfreq[i]);
                    }
                    _TeeChart.Axis.Bottom.Title.Caption = Constant.SpectralAnalysisAxisTitle[(int)Constant.SpectralAnalysisAxisText.BottomTitle] + "[" + x_Unit + "]";

                    tchWaterfallSpectralAnalysis.Axis.Bottom.SetMinMax(0, PointsFrequency);
                    tchWaterfallSpectralAnalysis.Axis.Bottom.Increment = (tchWaterfallSpectralAnalysis.Axis.Bottom.Maximum - 1 - tchWaterfallSpectralAnalysis.Axis.Bottom.Minimum) / 10;
                    tchWaterfallSpectralAnalysis.Axis.Bottom.Labels.Clear();
                    for (int i = (int)tchWaterfallSpectralAnalysis.Axis.Bottom.Minimum; i <= tchWaterfallSpectralAnalysis.Axis.Bottom.Maximum; i += (int)tchWaterfallSpectralAnalysis.Axis.Bottom.Increment)
                    {
                        tchWaterfallSpectralAnalysis.Axis.Bottom.Labels.Add(i, Tempfreq[i]);
                        tchWaterfallSpectralAnalysis.Axis.Bottom.Labels[tchWaterfallSpectralAnalysis.Axis.Bottom.Labels.Count() - 1].Font.Size = tchSpectralAnalysis.Axis.Bottom.Labels.Font.Size;
                    }
                    tchWaterfallSpectralAnalysis.Axis.Bottom.Title.Caption = Constant.SpectralAnalysisAxisTitle[(int)Constant.SpectralAnalysisAxisText.BottomTitle] + "[" + x_Unit + "]";

                    // Unlike DORMEVAN2012, the VSA2017 level scale comes from the stored maximum,
                    // increment and grid count.
                    Set_Spectral_Analysis_Left_Axis(_TeeChart, _DORMEVANDongle);

                    // Only with no demodulation active is the spectrum chart's container raised,
                    // and the waterfall is raised above it when the spectrum series is active.
                    if (_DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(VSA2017.DemodulationMode.Null))
                    {
                        _TeeChart.Parent.BringToFront();
                        if (SpectralAnalysisNormalSeriesActiveFlag[(int)SpectralAnalysisSeriesIndex.SpectrumSeries])
                        {
                            tchWaterfallSpectralAnalysis.BringToFront();
                        }
                    }
                }
            }
        }

        #endregion

        
        #region Create Demodulation TeeChart Aixs

        /// <summary>
        /// Create TeeChart axis.
        /// </summary>
        /// <param name="_DORMEVANDongle">Dongle information.</param>
        private void Create_Demodulation_TeeChart_Axis(DORMEVANDongleInfo _DORMEVANDongle)
        {
            // The product check and the per-mode ranges read the curDORMEVANDongle field, while
            // the mode-group tests read the argument, so both should describe the same dongle.
            if (SpectrumAnalyzer.Model.Return_Product_Name(curDORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[(int)SpectrumAnalyzer.Model.ProductNameIndex.VSA2017])
            {                
                // The title is cleared on every call so that only the FM branch leaves "Hz" on the
                // axis.
                tchAnalogDemodulationData.Axis.Left.Title.Caption = string.Empty;
                if (_DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(VSA2017.DemodulationMode.AM)
                    || _DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(VSA2017.DemodulationMode.PM)
                    || _DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(VSA2017.DemodulationMode.FM))
                {
                    if (curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(VSA2017.DemodulationMode.AM))
                    {
                        tchIQRawData.Axis.Left.SetMinMax(0, 20000);
                        tchIQRawData.Axis.Left.Increment = 2500;
                        tchAnalogDemodulationData.Axis.Left.SetMinMax(0, 20000);
                        tchAnalogDemodulationData.Axis.Left.Increment = 2500;
                    }
                    else if (curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(VSA2017.DemodulationMode.FM))
                    {
                        tchIQRawData.Axis.Left.SetMinMax(-10000, 10000);
                        tchIQRawData.Axis.Left.Increment = 2500;
                        // The FM deviation scale is 10,000,000 divided by the ms/Div value,
                        // rounded to UInt32; e.g. a value of 1000 gives 10000.
                        UInt32 temp = Convert.ToUInt32(10000000 / Convert.ToDouble(VSA2017.Get_MsDiv_Value(curDORMEVANDongle.VSA2017Para.SymbolRate, 10)));
                        // Negating a UInt32 yields a long in C#, so the lower bound is really
                        // negative, giving ±temp.
                        tchAnalogDemodulationData.Axis.Left.SetMinMax(-temp, temp);
                        // The increment uses integer division, so 10000 gives 2500, i.e. four
                        // divisions per side.
                        tchAnalogDemodulationData.Axis.Left.Increment = temp / 4;
                        // The same scale is passed to the DSP code as the FM demodulation
                        // coefficient, keeping the data and the axis in step.
                        DSP.VSA2017.CoefficientOfFMDemodulation = Convert.ToDouble(temp);
                        tchAnalogDemodulationData.Axis.Left.Title.Caption = "Hz";
                    }
                    else if (curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(VSA2017.DemodulationMode.PM))
                    {
                        tchIQRawData.Axis.Left.SetMinMax(-200, 200);
                        tchIQRawData.Axis.Left.Increment = 50;
                        tchAnalogDemodulationData.Axis.Left.SetMinMax(-200, 200);
                        tchAnalogDemodulationData.Axis.Left.Increment = 50;
                    }
                    tchIQRawData.Footer.Text.Clear();
                    tchIQRawData.Footer.Text.Add("ms/Div");
                    // Text-style labels make the bottom axis show the labels carried by the null
                    // points added below instead of numeric values.
                    tchIQRawData.Axis.Bottom.Labels.Style = TeeChart.EAxisLabelStyle.talText;
                    tchAnalogDemodulationData.Footer.Text.Clear();
                    tchAnalogDemodulationData.Footer.Text.Add("ms/Div");
                    // Both bottom axes run 0 to 1000 in steps of 100, giving exactly 11 ticks to
                    // match the 11 titles built next.
                    tchIQRawData.Axis.Bottom.SetMinMax(0, 1000);
                    tchIQRawData.Axis.Bottom.Increment = 100;
                    tchAnalogDemodulationData.Axis.Bottom.SetMinMax(0, 1000);
                    tchAnalogDemodulationData.Axis.Bottom.Increment = 100;
                    // Each title is tick number times ms/Div divided by 1000, rounded to two
                    // decimals; e.g. a value of 500 gives 0, 0.5, …, 5.
                    double unit = Convert.ToDouble(VSA2017.Get_MsDiv_Value(curDORMEVANDongle.VSA2017Para.SymbolRate, 10)) / 1000;
                    string[] AnalogDemodulationDivTitle = new string[11];
                    for (int i = 0; i < 11; i++)
                    {
                        AnalogDemodulationDivTitle[i] = Convert.ToString(Math.Round(unit * i, 2));
                    }
                    // j advances once per tick, and the loop runs 11 times, so it stays within the
                    // 11-entry array.
                    int j = 0;
                    // Series 2 on the IQ chart and series 1 on the analog chart carry only these
                    // label points and are cleared to drop earlier labels.
                    tchIQRawData.Series(2).Clear();
                    for (int i = (int)tchIQRawData.Axis.Bottom.Minimum; i <= tchIQRawData.Axis.Bottom.Maximum; i += (int)tchIQRawData.Axis.Bottom.Increment)
                    {
                        tchIQRawData.Series(2).AddNullXY(i, 0, AnalogDemodulationDivTitle[j++]);
                    }
                    tchAnalogDemodulationData.Series(1).Clear();
                    j = 0;
                    for (int i = (int)tchAnalogDemodulationData.Axis.Bottom.Minimum; i <= tchAnalogDemodulationData.Axis.Bottom.Maximum; i += (int)tchAnalogDemodulationData.Axis.Bottom.Increment)
                    {
                        tchAnalogDemodulationData.Series(1).AddNullXY(i, 0, AnalogDemodulationDivTitle[j++]);
                    }
                    tchAnalogDemodulationData.Parent.BringToFront();
                }
                else if (_DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(VSA2017.DemodulationMode.BPSK)
                    || _DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(VSA2017.DemodulationMode.QPSK)
                    || _DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(VSA2017.DemodulationMode._8PSK)
                    || _DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(VSA2017.DemodulationMode.GMSK)
                    || _DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(VSA2017.DemodulationMode.MSK))
                {
                    // Digital modes undo the analog setup: the footer is cleared and the bottom
                    // axis goes back to numeric labels.
                    tchIQRawData.Footer.Text.Clear();
                    tchIQRawData.Axis.Bottom.Labels.Style = TeeChart.EAxisLabelStyle.talValue;
                    // Indices 0, 1 and 2 pick the stored scales for the IQ, phase-shift and EVM
                    // charts.
                    Set_Digital_Demodulation_Diagram_Axis(tchIQRawData, 0);
                    Set_Digital_Demodulation_Diagram_Axis(tchIQPhaseShift, 1);
                    Set_Digital_Demodulation_Diagram_Axis(tchEVM, 2);
                    // The eye chart's bottom scale is rewritten before use: minimum 0, increment
                    // 10, and pens equal to the displayed symbols divided by 10, e.g. 100 symbols
                    // give 0 to 100.
                    BottomAxisMinValueOfDigitalDemodulation[(int)DemodulationSeriesIndex.EyeSeries] = 0;
                    BottomAxisIncrementOfDigitalDemodulation[(int)DemodulationSeriesIndex.EyeSeries] = 10;
                    BottomAxisGridPenCountOfDigitalDemodulation[(int)DemodulationSeriesIndex.EyeSeries] = (_DORMEVANDongle.VSA2017Para.SymbolDisplayNumberOfDigitalDemodulation - BottomAxisMinValueOfDigitalDemodulation[(int)DemodulationSeriesIndex.EyeSeries]) / BottomAxisIncrementOfDigitalDemodulation[(int)DemodulationSeriesIndex.EyeSeries];
                    Set_Digital_Demodulation_Diagram_Axis(tchEye, (int)DemodulationSeriesIndex.EyeSeries);
                    Set_Digital_Demodulation_Diagram_Axis(tchConstellation, (int)DemodulationSeriesIndex.ConstellationSeries);
                    // Every eye series up to EyeChartSeriesMaxValue is emptied so traces from the
                    // previous setup are not redrawn.
                    for (int i = 0; i < Constant.EyeChartSeriesMaxValue; i++)
                    {
                        tchEye.Series(i).Clear();
                    }

                    // For any other demodulation mode nothing else is changed besides the cleared
                    // left title.
                    tchEVM.Parent.BringToFront();
                }
            }
        }
        #endregion

        /// <summary>
        /// Update spectral analysis diagram axis.
        /// </summary>
        private void Update_Spectral_Analysis_TeeChart_Structure(AxTeeChart.AxTChart _TeeChart, Constant.SpectralAnalysisMode _TeeChartMode, DORMEVANDongleInfo _DORMEVANDongle)
        {
            #region Create Frequency Array;
            // The list must be rebuilt before the axes, because the axis labels read
            // FrequencyArray by point index.
            Create_Frequency_Array(_DORMEVANDongle);
            #endregion

            #region Create TeeChart Axis
            Create_Spectral_Analysis_TeeChart_Axis(_TeeChart, _TeeChartMode, _DORMEVANDongle);
            #endregion

            #region Update DataLine
            //Update all normalseries
            Spectral_Analysis_TeeChart_DisplayArea_Initialize(_TeeChart);
            #endregion


        }

        #region Common Tools
        private int Get_ChannelPower_DisplayArea_Offset(int _seq, int _amount)
        {
            // Subtracting half of the amount centres the sequence, so the middle channel gets
            // offset 0; e.g. amount 5 and seq 0 give -2.
            int _tempOffset = _seq - (_amount - 1) / 2;
            // Positive offsets map to slots 1, 2, 3; negative offsets to the slots after them, so
            // 7 channels use 0–3 and 5–7, leaving 4 unused.
            if (_amount == 7)
            {
                if (_tempOffset == 0)
                {
                    return 0;
                }
                if (_tempOffset == -1)
                {
                    return 5;
                }
                if (_tempOffset == 1)
                {
                    return 1;
                }
                if (_tempOffset == -2)
                {
                    return 6;
                }
                if (_tempOffset == 2)
                {
                    return 2;
                }
                if (_tempOffset == -3)
                {
                    return 7;
                }
                if (_tempOffset == 3)
                {
                    return 3;
                }
            }
            else if (_amount == 5)
            {
                // For 5 channels, slots alternate right then left: +1→1, -1→2, +2→3, -2→4.
                if (_tempOffset == 0)
                {
                    return 0;
                }
                if (_tempOffset == -1)
                {
                    return 2;
                }
                if (_tempOffset == 1)
                {
                    return 1;
                }
                if (_tempOffset == -2)
                {
                    return 4;
                }
                if (_tempOffset == 2)
                {
                    return 3;
                }
            }
            else if (_amount == 3)
            {
                // For 3 channels, +1 maps to slot 1 and -1 to slot 2.
                if (_tempOffset == 0)
                {
                    return 0;
                }
                if (_tempOffset == -1)
                {
                    return 2;
                }
                if (_tempOffset == 1)
                {
                    return 1;
                }
            }
            else if (_amount == 1)
            {
                if (_tempOffset == 0)
                {
                    return 0;
                }
            }
            // Any amount other than 1, 3, 5 or 7, or a sequence outside the centred range, falls
            // through to slot 9.
            return 9;
        }
        #endregion
    }
    #endregion
}
