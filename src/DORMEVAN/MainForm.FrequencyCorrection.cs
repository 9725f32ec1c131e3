/*
 * Builds the spectrum-analyzer display state from CurrentBELTANIXDongle, so that dongle must hold
 * the current settings before any of these methods run. mark_init fills freqMarks with one
 * frequency per display point for a hopping, log or linear sweep, then hands the list to the
 * marker and occupied-bandwidth modules. makFreqCaliValue fills freqCaliValue with a per-point
 * correction made of quadratic terms whose coefficients depend on the frequency band and the span.
 * SpectralAnalysisChartInit sets a TeeChart's axes, tick labels and subheader for scope or
 * frequency display, and setDemodChart scales the constellation, EVM and eye charts.
 * refresh_TSG_Info writes signal-generator settings into label arrays, using getFreqString to add
 * a unit to each frequency.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Common;

namespace DORMEVAN
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// 初始化频谱分析的Marker，按跳频、对数扫描或线性扫描计算频率列表
        /// </summary>
        private void mark_init()
        {
            // Clearing first makes every call replace the list instead of appending to it, so
            // freqMarks only ever holds the current sweep's points.
            freqMarks.Clear();
            // The modes are checked in priority order: hopping wins over log sweep, log sweep wins
            // over linear, and exactly one branch runs.
            if (CurrentBELTANIXDongle.SADongleParameter.Hopping.UseHopping == true)
            {
                #region 跳频模式
                // The point count includes both ends of the display range: StartPosition 0 and
                // EndPosition 399 give 400 points.
                int number = CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition - CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition + 1;
                int hopping = CurrentBELTANIXDongle.SADongleParameter.Hopping.hopping.Count;
                // Each hop gets number / hopping points, using integer division, so any remainder
                // points get no frequency. The step spreads one hop's points across the whole
                // span, with the first and last points on its edges: 400 points, 4 hops and a 10
                // MHz span give 100 points per hop and a step of 10e6 / 99, about 101010 Hz.
                double step = Convert.ToDouble(CurrentBELTANIXDongle.SADongleParameter.Hopping.span) / Convert.ToDouble((number / hopping) - 1);
                for (int j = 0; j < hopping; j++)
                {
                    for (int i = 0; i < (number / hopping); i++)
                    {
                        // A hop's points run from its centre minus span/2 up to its centre plus
                        // span/2, and hops are appended in list order. For example, a 100 MHz
                        // centre with a 10 MHz span gives 95 MHz at i = 0 and 105 MHz at i = 99.
                        freqMarks.Add(CurrentBELTANIXDongle.SADongleParameter.Hopping.hopping[j] - Convert.ToDouble(CurrentBELTANIXDongle.SADongleParameter.Hopping.span) / 2 + step * i);
                    }
                }
                #endregion
            }
            else if (CurrentBELTANIXDongle.SADongleParameter.LogSweep.UseLogSweep == true)
            {
                #region 对数扫描模式
                // The loop starts at 1 because each segment lies between entries i-1 and i. A list
                // of k entries gives k-1 segments of PointsOfEveryFrame points each, and a list
                // with fewer than two entries adds nothing.
                for (int i = 1; i < CurrentBELTANIXDongle.SADongleParameter.LogSweep.hopping.Count; i++)
                {
                    // Dividing by PointsOfEveryFrame, not by one less, makes each segment stop one
                    // step short of its upper edge, which is where the next segment starts. For
                    // example, 10 MHz to 20 MHz with 100 points gives a 100 kHz step and points
                    // 10.0 to 19.9 MHz. As a result, the list's last entry never appears as a
                    // point.
                    double step = Convert.ToDouble(CurrentBELTANIXDongle.SADongleParameter.LogSweep.hopping[i] - CurrentBELTANIXDongle.SADongleParameter.LogSweep.hopping[i - 1]) / CurrentBELTANIXDongle.SADongleParameter.LogSweep.PointsOfEveryFrame;
                    for (int j = 0; j < CurrentBELTANIXDongle.SADongleParameter.LogSweep.PointsOfEveryFrame; j++)
                    {
                        freqMarks.Add(CurrentBELTANIXDongle.SADongleParameter.LogSweep.hopping[i - 1] + step * j);
                    }
                }
                #endregion
            }
            else
            {
                #region 线性扫描模式
                // The linear range is the centre plus or minus half the span, with SpanFreq halved
                // by integer division. For example, a 1 GHz centre and a 20 MHz span give 990 MHz
                // to 1010 MHz.
                UInt64 StartFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 2;
                UInt64 StopFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 2;
                int number = CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition - CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition + 1;
                // Dividing by number - 1 puts the first point on StartFreq and the last point on
                // StopFreq. For example, 20 MHz over 400 points gives a step of about 50125 Hz.
                Double step = Convert.ToDouble(StopFreq - StartFreq) / (number - 1);
                for (int j = 0; j < number; j++)
                {
                    freqMarks.Add(Convert.ToDouble(StartFreq) + step * j);
                }

                #endregion
            }
            // This runs after every branch, so the markers and the OBW range are rebuilt even when a
            // branch added no frequencies.
            SpectrumAnalyzer.Marker.MarkFunction.Reset_Markers(SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer, freqMarks, CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition);
            // The occupied bandwidth is measured over the new sweep's points as well.
            SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth_Initialize(SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth, CurrentBELTANIXDongle);
        }

        /// <summary>
        /// Sets the demodulation charts' scales. Mode 1, marked AM, takes its range from K1 and
        /// displayPoint; any other mode uses a fixed plus or minus 100 and displayPointByDigtal.
        /// </summary>
        private void setDemodChart(int mode)
        {

            int max = 0;
            int size = 0;
            if (mode == 1)//AM
            {
                // K1 is scaled by 1.2 and rounded to a multiple of 50 by Convert.ToInt32, which
                // rounds to the nearest integer. For example, K1 = 300 gives 360 / 50 = 7.2, then
                // 7, so max is 350.
                max = Convert.ToInt32(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.K1 * 1.2 / 50) * 50;
                size = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.displayPoint;
            }
            else
            {
                //固定坐标
                max = 100;
                size = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.displayPointByDigtal;
            }
            // Both constellation axes span -max to max in ten ticks. The increment uses integer
            // division, so max 350 gives 70.
            tchConstellation.Axis.Bottom.SetMinMax(-max, max); tchConstellation.Axis.Bottom.Increment = max * 2 / 10;
            tchConstellation.Axis.Left.SetMinMax(-max, max); tchConstellation.Axis.Left.Increment = max * 2 / 10;

            // The EVM horizontal axis runs over the sample count in tenths, also by integer
            // division: size 256 gives an increment of 25.
            tchEVM.Axis.Bottom.SetMinMax(0, size); tchEVM.Axis.Bottom.Increment = size / 10;

            // The eye chart takes only the vertical range from the constellation; its horizontal
            // axis is not changed here.
            tchEye.Axis.Left.SetMinMax(-max, max); tchEye.Axis.Left.Increment = max * 2 / 10;

        }

        /// <summary>
        /// 频率校正算法，具体内容参见频率校正文档
        /// </summary>
        /// <param name="points">总点数</param>
        /// <param name="start">校正起始点</param>
        /// <param name="end">校正结束点</param>
        /// <param name="span">span大小</param>
        /// <param name="freq">中心频率</param>
        private void makFreqCaliValue(int points, int start, int end, UInt64 span, UInt64 freq)
        {
            #region 自动校正的算法
            // Any exception raised below is caught and ignored, so the method returns with
            // freqCaliValue filled only as far as the work had reached.
            try
            {
                // CaliIndex is the number of points per percent of the corrected range. With start
                // 0 and end 399 it is 4.0, so (i - start + 1) / CaliIndex maps the points onto
                // 0.25 to 100, and subtracting 50 centres that on the middle of the range.
                Double CaliIndex = Convert.ToDouble(end - start + 1) / 100;
                // spanFreq is the span, divided by Freq1MHz before conversion to double, shared
                // across the corrected points. For example, a 20 MHz span over 400 points gives
                // 0.05 per point.
                Double spanFreq = Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz) / Convert.ToDouble(end - start + 1);
                // The list is rebuilt with a zero for every one of the points. Points outside
                // start..end, and every point on a path that skips the loops, keep a zero
                // correction.
                freqCaliValue.Clear();
                for (int i = 0; i < points; i++) freqCaliValue.Add(0);
                // Above LowLowBandFreqThreshold the caliSpan and spanCaliCoff tables are used; at
                // or below it, the caliSpan1 and spanCaliCoff1 tables are used. Otherwise the two
                // halves apply the same formula.
                if (freq > CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.LowLowBandFreqThreshold)
                {
                    // A span below caliSpan[0] gets no correction, so the list stays all zeros.
                    if (span >= CallaZa.BELTANIXDongleFunction.caliSpan[0])
                    {
                        // i runs over start..end inclusive and indexes freqCaliValue directly, so
                        // end must be less than points.
                        for (int i = start; i <= end; i++)
                        {
                            // The correction is computed only when two-to-one sweep, log sweep and
                            // freq-time are all off. This check does not depend on i; when it
                            // fails, the loop writes nothing and the zeros remain.
                            if (CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.UseSweepTwoToOne == false
                    && CurrentBELTANIXDongle.SADongleParameter.LogSweep.UseLogSweep == false
                    && CurrentBELTANIXDongle.SADongleParameter.FreqTime.UseFreqTime == false)
                            {
                                Double value = 0;
                                // The first term is the squared percent offset from mid-range
                                // times spanCaliCoff[0]. With CaliIndex 4, the first point gives
                                // (0.25 - 50)^2, about 2475.06, and i - start + 1 = 200 gives 0.
                                value = Math.Pow(((i - start + 1) / CaliIndex - 50), 2) * CallaZa.BELTANIXDongleFunction.spanCaliCoff[0];
                                // The first threshold among caliSpan[1] to caliSpan[9] that span
                                // reaches picks a coefficient pair: index 2k-1 for the left half
                                // and 2k for the right half. If span reaches none of them, only
                                // the first term applies.
                                if (span >= CallaZa.BELTANIXDongleFunction.caliSpan[1])
                                {
                                    // The left half is every index below start plus half the point
                                    // count, halved by integer division. For example, 400 points
                                    // from 0 put indices 0 to 199 on the left and 200 to 399 on
                                    // the right.
                                    if (i < ((end - start + 1) / 2 + start))
                                    {
                                        // The second term squares the point's offset from the span
                                        // centre, computed as -span/2 + spanFreq * (i - start).
                                        // For a 20 MHz span over 400 points, the offset is -10 at
                                        // the first point, 0 at i - start = 200 and 9.95 at the
                                        // last, giving squares of 100, 0 and about 99.
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff[1] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                    else
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff[2] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                }
                                else if (span >= CallaZa.BELTANIXDongleFunction.caliSpan[2])
                                {
                                    if (i < ((end - start + 1) / 2 + start))
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff[3] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                    else
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff[4] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                }
                                else if (span >= CallaZa.BELTANIXDongleFunction.caliSpan[3])
                                {
                                    if (i < ((end - start + 1) / 2 + start))
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff[5] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                    else
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff[6] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                }
                                else if (span >= CallaZa.BELTANIXDongleFunction.caliSpan[4])
                                {
                                    if (i < ((end - start + 1) / 2 + start))
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff[7] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                    else
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff[8] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                }
                                else if (span >= CallaZa.BELTANIXDongleFunction.caliSpan[5])
                                {
                                    if (i < ((end - start + 1) / 2 + start))
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff[9] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                    else
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff[10] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                }
                                else if (span >= CallaZa.BELTANIXDongleFunction.caliSpan[6])
                                {
                                    if (i < ((end - start + 1) / 2 + start))
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff[11] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                    else
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff[12] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                }
                                else if (span >= CallaZa.BELTANIXDongleFunction.caliSpan[7])
                                {
                                    if (i < ((end - start + 1) / 2 + start))
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff[13] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                    else
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff[14] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                }
                                else if (span >= CallaZa.BELTANIXDongleFunction.caliSpan[8])
                                {
                                    if (i < ((end - start + 1) / 2 + start))
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff[15] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                    else
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff[16] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                }
                                else if (span >= CallaZa.BELTANIXDongleFunction.caliSpan[9])
                                {
                                    if (i < ((end - start + 1) / 2 + start))
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff[17] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                    else
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff[18] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                }
                                // The value is stored at the absolute index i, not at its offset
                                // from start.
                                freqCaliValue[i] = value;
                            }
                        }
                    }
                }
                else
                {
                    // This low-band branch mirrors the one above, step for step, using the
                    // caliSpan1 and spanCaliCoff1 tables.
                    if (span >= CallaZa.BELTANIXDongleFunction.caliSpan1[0])
                    {
                        for (int i = start; i <= end; i++)
                        {

                            if (CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.UseSweepTwoToOne == false
                    && CurrentBELTANIXDongle.SADongleParameter.LogSweep.UseLogSweep == false
                    && CurrentBELTANIXDongle.SADongleParameter.FreqTime.UseFreqTime == false)
                            {
                                Double value = 0;
                                // The low-band first term uses the same percent-offset parabola,
                                // weighted by spanCaliCoff1[0].
                                value = Math.Pow(((i - start + 1) / CaliIndex - 50), 2) * CallaZa.BELTANIXDongleFunction.spanCaliCoff1[0];
                                // The same threshold ladder runs over caliSpan1[1] to
                                // caliSpan1[9], with coefficient pairs spanCaliCoff1[2k-1] for the
                                // left half and spanCaliCoff1[2k] for the right half.
                                if (span >= CallaZa.BELTANIXDongleFunction.caliSpan1[1])
                                {
                                    if (i < ((end - start + 1) / 2 + start))
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff1[1] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                    else
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff1[2] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                }
                                else if (span >= CallaZa.BELTANIXDongleFunction.caliSpan1[2])
                                {
                                    if (i < ((end - start + 1) / 2 + start))
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff1[3] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                    else
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff1[4] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                }
                                else if (span >= CallaZa.BELTANIXDongleFunction.caliSpan1[3])
                                {
                                    if (i < ((end - start + 1) / 2 + start))
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff1[5] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                    else
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff1[6] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                }
                                else if (span >= CallaZa.BELTANIXDongleFunction.caliSpan1[4])
                                {
                                    if (i < ((end - start + 1) / 2 + start))
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff1[7] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                    else
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff1[8] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                }
                                else if (span >= CallaZa.BELTANIXDongleFunction.caliSpan1[5])
                                {
                                    if (i < ((end - start + 1) / 2 + start))
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff1[9] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                    else
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff1[10] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                }
                                else if (span >= CallaZa.BELTANIXDongleFunction.caliSpan1[6])
                                {
                                    if (i < ((end - start + 1) / 2 + start))
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff1[11] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                    else
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff1[12] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                }
                                else if (span >= CallaZa.BELTANIXDongleFunction.caliSpan1[7])
                                {
                                    if (i < ((end - start + 1) / 2 + start))
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff1[13] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                    else
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff1[14] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                }
                                else if (span >= CallaZa.BELTANIXDongleFunction.caliSpan1[8])
                                {
                                    if (i < ((end - start + 1) / 2 + start))
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff1[15] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                    else
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff1[16] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                }
                                else if (span >= CallaZa.BELTANIXDongleFunction.caliSpan1[9])
                                {
                                    if (i < ((end - start + 1) / 2 + start))
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff1[17] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                    else
                                    {
                                        value += CallaZa.BELTANIXDongleFunction.spanCaliCoff1[18] * Math.Pow((0 - Convert.ToDouble(span / CommonUIClass.Constant.Freq1MHz / 2) + spanFreq * (i - start)), 2);
                                    }
                                }
                                // As in the high band, a span that reaches no ladder threshold
                                // keeps only the parabola term.
                                freqCaliValue[i] = value;
                            }
                        }
                    }
                }



            }
            catch (Exception)
            {
            }

            #endregion
        }

        /// <summary>
        /// Returns a frequency as text with a unit. ReturnPerfertUnitNew picks the unit from the
        /// raw frequency; ReturnValueWithUnit then gets the frequency divided by Freq1kHz together
        /// with that unit, and the unit string is appended to its result.
        /// </summary>
        private string getFreqString(UInt64 freq)
        {
            string tempFreqUnit = Unit.UnitConversion.ReturnPerfertUnitNew(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, freq);
            return Unit.UnitConversion.ReturnValueWithUnit(Convert.ToDouble(freq) / CommonUIClass.Constant.Freq1kHz, tempFreqUnit) + tempFreqUnit;
        }
        /// <summary>
        /// Fills lblTSGInfoContent from the dongle info: entries 0 to 2 hold start, stop and step
        /// (or point count), 3 to 5 hold levels, 6 to 8 hold pulse period, width and count, and 9
        /// holds the output description.
        /// </summary>
        private void refresh_TSG_Info(CallaZa.BELTANIXDongleInfo _BELTANIXDongleInfo)
        {
            // Title 2 is reset on every call because the log-sweep branch renames it "Points:".
            // Without this reset, it would keep that text after the mode changes.
            lblTSGInfoTitle[2].Text = CustomizeButtons.AllButtons.TSGInfoLabelDescription[2];

            // The frequency rows and the description are written only when the TSG_RF bit is
            // clear. When it is set, or when the step field matches none of the three cases,
            // entries 0, 1, 2 and 9 keep the text from an earlier call.
            if ((_BELTANIXDongleInfo.Protocol.WorkingMode & (UInt32)CommonUIClass.TSGWorkingModeDefine.TSG_RF) == 0)
            {
                // STEP_MASK isolates the step field of WorkingMode, which is compared against
                // STEP_1, STEP_2_LIN and STEP_3_HOP in turn.
                if ((_BELTANIXDongleInfo.Protocol.WorkingMode & (UInt32)CommonUIClass.TSGStepDefine.STEP_MASK) == (UInt32)CommonUIClass.TSGStepDefine.STEP_1)
                {
                    lblTSGInfoContent[9].Text = "Single freq output";
                    lblTSGInfoContent[0].Text = getFreqString(_BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.StartFreq);

                    lblTSGInfoContent[1].Text = "---";
                    lblTSGInfoContent[2].Text = "---";
                }
                else if ((_BELTANIXDongleInfo.Protocol.WorkingMode & (UInt32)CommonUIClass.TSGStepDefine.STEP_MASK) == (UInt32)CommonUIClass.TSGStepDefine.STEP_2_LIN)
                {
                    lblTSGInfoContent[9].Text = "Linear Sweeping freq output";
                    lblTSGInfoContent[0].Text = getFreqString(_BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.StartFreq);

                    lblTSGInfoContent[1].Text = getFreqString(_BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.StopFreq);
                    lblTSGInfoContent[2].Text = getFreqString(_BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.StepFreq);
                }
                else if ((_BELTANIXDongleInfo.Protocol.WorkingMode & (UInt32)CommonUIClass.TSGStepDefine.STEP_MASK) == (UInt32)CommonUIClass.TSGStepDefine.STEP_3_HOP)
                {
                    // Within STEP_3_HOP, LogSweeping separates log sweep, which shows start, stop
                    // and point count, from hopping, which shows dashes in all three rows.
                    if (_BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.LogSweeping == true)
                    {
                        lblTSGInfoContent[9].Text = "Log Sweeping freq output";
                        lblTSGInfoContent[0].Text = getFreqString(_BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.StartFreq);

                        lblTSGInfoContent[1].Text = getFreqString(_BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.StopFreq);

                        lblTSGInfoTitle[2].Text = "Points:";
                        lblTSGInfoContent[2].Text = _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.FreqScanPoints.ToString();
                    }
                    else
                    {
                        lblTSGInfoContent[9].Text = "Freq hopping output";
                        lblTSGInfoContent[0].Text = "---";
                        lblTSGInfoContent[1].Text = "---";
                        lblTSGInfoContent[2].Text = "---";
                    }

                }
            }
            #region Pulse
            // The pulse period is shown whatever the TSG_PULSE bit is; width and count are shown
            // only when the bit is set.
            lblTSGInfoContent[6].Text = _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.PulsePeriod.ToString();
            if ((_BELTANIXDongleInfo.Protocol.WorkingMode & (UInt32)CommonUIClass.TSGWorkingModeDefine.TSG_PULSE) == 0)
            {
                lblTSGInfoContent[7].Text = "---";
                lblTSGInfoContent[8].Text = "---";

            }
            else
            {
                lblTSGInfoContent[7].Text = _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.PulseWidth.ToString();
                lblTSGInfoContent[8].Text = _BELTANIXDongleInfo.Protocol.PulseNumber.ToString();
            }
            #endregion
            #region 幅度
            // The start level is always shown in dBm. Stop and step levels are shown only when
            // AmplDemod is true, and otherwise show dashes.
            lblTSGInfoContent[3].Text = _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.StartLevel + "dBm";
            if (_BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.AmplDemod == true)
            {
                lblTSGInfoContent[4].Text = _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.StopLevel + "dBm";
                lblTSGInfoContent[5].Text = _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.StepLevel + "dBm";
            }
            else
            {
                lblTSGInfoContent[4].Text = "---";
                lblTSGInfoContent[5].Text = "---";
            }
            #endregion
        }


        /// <summary>
        /// Sets up the spectrum trace chart in order. It sets the vertical range from scope or
        /// attenuation settings, then the horizontal range from the display positions. It then
        /// rebuilds series 0 as eleven labelled null points, picks the subheader text and sets
        /// which series are active.
        /// </summary>
        private void SpectralAnalysisChartInit(AxTeeChart.AxTChart _TeeChart)
        {
            // Only vertical scrolling is enabled on this chart.
            _TeeChart.Scroll.Enable = TeeChart.EChartScroll.pdVertical;


            #region 设置Scope模式下的坐标
            // In scope mode the vertical range comes from Scope.MinDisplay and Scope.MaxDisplay.
            // Otherwise it spans 100 units from Attn + AdditionalValueForUnit, with a tick every
            // 10.
            if (CurrentBELTANIXDongle.SADongleParameter.Scope.ScopeMode == true)
            {
                if (CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 4)
                {
                    // When DemodMode is 4, the left labels are shrunk to size 1 and drawn in the
                    // panel colour, so they blend into the background. Any other value restores
                    // size 15 and colour 0.
                    _TeeChart.Axis.Left.Labels.Font.Size = 1;
                    _TeeChart.Axis.Left.Labels.Font.Color = _TeeChart.Panel.Color;
                }
                else
                {
                    _TeeChart.Axis.Left.Labels.Font.Size = 15;
                    _TeeChart.Axis.Left.Labels.Font.Color = 0;
                }

                if (CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 4)
                {
                    // With DemodMode 4, dividing by freqDev = 1 / (TimeBase * 1000) multiplies the
                    // display limits by TimeBase * 1000. A TimeBase of 0.001 leaves them
                    // unchanged, and 0.0001 shrinks them tenfold. The increment is a tenth of the
                    // scaled range.
                    Double freqDev = 1 / (CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBase * 1000);
                    _TeeChart.Axis.Left.Increment = (CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay / freqDev - CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay / freqDev) / 10;
                    _TeeChart.Axis.Left.SetMinMax(CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay / freqDev, CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay / freqDev);
                }
                else
                {
                    // When mode is 8, MaxDisplay and MinDisplay are overwritten on the dongle, so
                    // the new limits persist after this call. The limits become plus or minus 5
                    // times VoltTemp; for example, ProbeIndex 0 with VoltsDivIndex 1 gives 50,
                    // which gives plus or minus 250.
                    if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 8)
                    {
                        Double VoltTemp = 0;
                        if (CurrentBELTANIXDongle.SADongleParameter.Scope.ProbeIndex == 0)
                        {
                            if (CurrentBELTANIXDongle.SADongleParameter.Scope.VoltsDivIndex == 0)
                                VoltTemp = 100;
                            else if (CurrentBELTANIXDongle.SADongleParameter.Scope.VoltsDivIndex == 1)
                                VoltTemp = 50;
                            else if (CurrentBELTANIXDongle.SADongleParameter.Scope.VoltsDivIndex == 2)
                                VoltTemp = 30;
                            else if (CurrentBELTANIXDongle.SADongleParameter.Scope.VoltsDivIndex == 3)
                                VoltTemp = 20;
                            else
                                VoltTemp = 10;
                        }
                        else
                        {
                            // A nonzero ProbeIndex uses values ten times the first table's. In
                            // both tables, any VoltsDivIndex of 4 or above falls to the last
                            // value.
                            if (CurrentBELTANIXDongle.SADongleParameter.Scope.VoltsDivIndex == 0)
                                VoltTemp = 1000;
                            else if (CurrentBELTANIXDongle.SADongleParameter.Scope.VoltsDivIndex == 1)
                                VoltTemp = 500;
                            else if (CurrentBELTANIXDongle.SADongleParameter.Scope.VoltsDivIndex == 2)
                                VoltTemp = 300;
                            else if (CurrentBELTANIXDongle.SADongleParameter.Scope.VoltsDivIndex == 3)
                                VoltTemp = 200;
                            else
                                VoltTemp = 100;
                        }
                        CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay = VoltTemp * 10 / 2;
                        CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay = -VoltTemp * 10 / 2;
                    }


                    // The vertical range is split into ten divisions between the stored display
                    // limits.
                    _TeeChart.Axis.Left.Increment = (CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay - CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay) / 10;
                    _TeeChart.Axis.Left.SetMinMax(CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay, CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay);
                }

            }

            else
            {
                _TeeChart.Axis.Left.Labels.Font.Size = 15;
                _TeeChart.Axis.Left.Labels.Font.Color = 0;
                _TeeChart.Axis.Left.Increment = 10;
                _TeeChart.Axis.Left.SetMinMax(CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AdditionalValueForUnit, CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AdditionalValueForUnit - 100);
            }
            #endregion

            #region 设置横坐标
            // The horizontal tick spacing is a tenth of EndPosition - StartPosition.
            _TeeChart.Axis.Bottom.Increment = Convert.ToDouble(CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition - CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition) / 10;
            // The margin past EndPosition depends on whether the spacing is whole. The label loops
            // below step from Minimum to Maximum, and each tick reads the next of eleven labels.
            // For 0..400, a spacing of 40 with a maximum of 401 yields ticks 0 to 400; for 0..399,
            // a spacing of 39.9 with a maximum of 399.1 covers the last tick despite rounding.
            // Both cases give eleven ticks.
            if (_TeeChart.Axis.Bottom.Increment - (int)(_TeeChart.Axis.Bottom.Increment) == 0)
            {
                _TeeChart.Axis.Bottom.SetMinMax(CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition, CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition + 1);
            }
            else
            {
                _TeeChart.Axis.Bottom.SetMinMax(CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition, CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition + 0.1);
            }
            #endregion

            // Series 0 is emptied here and then refilled with null points whose only role is to
            // carry the tick labels.
            _TeeChart.Series(0).Clear();

            #region 横坐标计数
            if (CurrentBELTANIXDongle.SADongleParameter.Scope.ScopeMode == true)  //Scope模式下按时间基准设置坐标
            {
                //单位换算当前时间基准，根基频率单位来确定,对例如1ms,2ms,5ms,10ms,20ms,50ms,100ms等多种图形进行横坐标，因此需要不同的单位
                string TimebaseUnit = Unit.UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Time, CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBase * 10 * 1000000);

                // There is one label per tick. Only ticks 0, 5 and 10 get text; the loop at the
                // next step turns every empty entry into a space, so those ticks show blank
                // labels.
                string[] Axisbottorm = new string[11];
                Axisbottorm[0] = "0";
                // The middle and end labels are 5 and 10 times TimeBase, scaled by 1,000,000 and
                // expressed in TimebaseUnit. That unit was picked for the full ten-division width.
                Axisbottorm[5] = Unit.UnitConversion.ReturnValueWithUnit(CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBase * 1000000 * 5, TimebaseUnit).ToString();
                Axisbottorm[10] = Unit.UnitConversion.ReturnValueWithUnit(CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBase * 1000000 * 10, TimebaseUnit).ToString();


                for (int i = 0; i < Axisbottorm.Length; i++)
                {
                    if (string.IsNullOrEmpty(Axisbottorm[i])) Axisbottorm[i] = " ";
                }

                int j = 0;
                // Each tick adds one null point at x = i, labelled with the next array entry. j
                // indexes the eleven-entry array, so the tick count must stay at eleven or fewer.
                for (double i = _TeeChart.Axis.Bottom.Minimum; i <= _TeeChart.Axis.Bottom.Maximum; i += _TeeChart.Axis.Bottom.Increment)
                {
                    _TeeChart.Series(0).AddNullXY(i, 0, Axisbottorm[j++]);
                }
                // The axis title names the time unit chosen for the labels.
                _TeeChart.Axis.Bottom.Title.Caption = "Timebase [" + TimebaseUnit + "]";
            }
            else
            {
                //单位换算当前中心频率，根据基准频率，对例如1M,100M,3G等多种图形进行横坐标，因此需要不同的单位
                string freqMhz = Unit.UnitConversion.ReturnPerfertUnitNew(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq);
                // freqdiv is the divisor for the unit picked from the centre frequency; each label
                // below divides a frequency by it.
                Double freqdiv = Unit.UnitConversion.ReturnDivNew(freqMhz);
                //横坐标与扫描范围
                //在跳频与对数扫描下，横坐标规定为StartFreq和StopFreq
                //在线性扫描下，横坐标规定为中心频率CenterFreq的左右Span/2
                UInt64 StartFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 2;
                UInt64 StopFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 2;
                UInt64 Center = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq;
                // In single-sweep demod mode, when isThisMode rejects DataRateByFreq, the edges
                // become the centre plus or minus freqConstant * Decrease instead of half the
                // span.
                if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == (byte)CommonUIClass.Constant.AnalysisBELTANIXConst.DORMEVAN_DEMOD_MODE_SINGLE_SWEEP && !CallaZa.Demodulation.isThisMode(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.DataRateByFreq))
                {
                    StartFreq = Convert.ToUInt64(CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq - (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.freqConstant * CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Decrease));
                    StopFreq = Convert.ToUInt64(CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq + (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.freqConstant * CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Decrease));
                }

                string[] Axisbottorm = new string[11];
                // CW mode leaves all eleven labels blank. Hop and log modes label only the two
                // edges, and the remaining modes also label the centre at index 5.
                if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode != (byte)CommonUIClass.Constant.AnalysisBELTANIXConst.DORMEVAN_DEMOD_MODE_CW)
                {
                    Axisbottorm[0] = (Convert.ToDouble(StartFreq) / freqdiv).ToString();
                    Axisbottorm[Axisbottorm.Length - 1] = (Convert.ToDouble(StopFreq) / freqdiv).ToString();
                    if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode != (byte)CommonUIClass.Constant.AnalysisBELTANIXConst.DORMEVAN_DEMOD_MODE_HOP
                && CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode != (byte)CommonUIClass.Constant.AnalysisBELTANIXConst.DORMEVAN_DEMOD_MODE_LOG)
                        Axisbottorm[(Axisbottorm.Length - 1) / 2] = (Convert.ToDouble(Center) / freqdiv).ToString();

                }

                for (int i = 0; i < Axisbottorm.Length; i++)
                {
                    // As in scope mode, unset ticks get a space so that each tick still receives a
                    // label string.
                    if (string.IsNullOrEmpty(Axisbottorm[i])) Axisbottorm[i] = " ";
                }

                int j = 0;
                // This loop builds the same eleven-tick layout as in scope mode, now with
                // frequency labels.
                for (double i = _TeeChart.Axis.Bottom.Minimum; i <= _TeeChart.Axis.Bottom.Maximum; i += _TeeChart.Axis.Bottom.Increment)
                {
                    _TeeChart.Series(0).AddNullXY(i, 0, Axisbottorm[j++]);
                }
                // The axis title ends with the frequency unit picked from the centre frequency.
                _TeeChart.Axis.Bottom.Title.Caption = Constant.SpectralAnalysisAxisTitle[1] + "[" + freqMhz + "]";
            }
            #endregion
            // The left title stays hidden unless the FM scope branch below turns it on with
            // caption "0".
            _TeeChart.Axis.Left.Title.Visible = false;
            // Scope AM, PM and FM get fixed subheaders. Otherwise the subheader depends on which
            // device-status label reads "Connected", with entry 0 checked before entry 2.
            if (CurrentBELTANIXDongle.SADongleParameter.Scope.ScopeMode == true && CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == (byte)CallaZa.BELTANIXDongleFunction.ScopeMode.AM)
                _TeeChart.SubHeader.Text[0] = "Amp value";
            else if (CurrentBELTANIXDongle.SADongleParameter.Scope.ScopeMode == true && CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == (byte)CallaZa.BELTANIXDongleFunction.ScopeMode.PM)
                _TeeChart.SubHeader.Text[0] = "PM (degree)";
            else if (CurrentBELTANIXDongle.SADongleParameter.Scope.ScopeMode == true && CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == (byte)CallaZa.BELTANIXDongleFunction.ScopeMode.FM)
            {
                // The FM subheader shows the current MinDisplay to MaxDisplay range in kHz with up
                // to four decimals.
                _TeeChart.SubHeader.Text[0] = "Deviation (" + CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay.ToString("0.####") + "-" + CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay.ToString("0.####") + ") kHz";
                _TeeChart.Axis.Left.Title.Visible = true;
                _TeeChart.Axis.Left.Title.Caption = "0";
            }
            else if (lblDeviceStatus[0].Text.Equals("Connected") == true)       //低频
                _TeeChart.SubHeader.Text[0] = Constant.SpectralAnalysisAxisTitle[0] + _TeeChart.Axis.Left.Maximum.ToString("0.#####") + " [" + Unit.UnitConversion.AmplitudeUnit[CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AmplitudeUnitIndex] + "]";
            else if (lblDeviceStatus[2].Text.Equals("Connected") == true)       //高频
            {
                // When mode is 8, the high-frequency branch shows a fixed "Amp(mV)". Otherwise it
                // shows the axis maximum with two decimals in dBVpp.
                if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 8)
                    _TeeChart.SubHeader.Text[0] = "Amp(mV)";
                else
                    _TeeChart.SubHeader.Text[0] = Constant.SpectralAnalysisAxisTitle[0] + _TeeChart.Axis.Left.Maximum.ToString("0.##") + " [dBVpp]";
            }
            // The trace's left axis returns to its automatic labels, as the Density and WaterFall
            // keys' off branches leave it.
            _TeeChart.Axis.Left.Labels.Clear();
            _TeeChart.Axis.Left.Labels.Automatic = true;
            // Of series 1, 2, 3, 4 and 7, only series 2 is passed true.
            Set_Series_Active_And_Flag(1, false);
            Set_Series_Active_And_Flag(2, true);
            Set_Series_Active_And_Flag(3, false);
            Set_Series_Active_And_Flag(4, false);
            Set_Series_Active_And_Flag(7, false);
        }

    }

}
