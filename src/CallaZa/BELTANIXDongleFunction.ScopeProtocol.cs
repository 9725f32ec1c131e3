/*
 * Turns oscilloscope settings (time base, FM deviation, centre frequency, probe and coupling) into
 * acquisition parameters on Protocol and display parameters on SADongleParameter. Each Calculate
 * method chooses a capture regime from those settings and writes the sample clock, capture width
 * and groups, working-mode bits, trace decimation (Scope.Scale), Figure extents, FFT point count,
 * and the sync, main and sweep intervals. All state lives on the BELTANIXDongleInfo passed in, so
 * later steps read values that earlier steps wrote. Every path of the three Calculate methods ends
 * in make_bw_filter, which reads ClockFreq and Sample or MainInterval and must therefore run after
 * them. getScopeParam is separate and derives the vertical scaling.
 */
#region Using directive.
using System;
#endregion

#region Namespace of CallaZa.
namespace CallaZa
{
    /// <summary>
    /// Function of dongle.
    /// </summary>
    public partial class BELTANIXDongleFunction
    {
        #region Scope settings
        /// <summary>
        /// Scope demodulation kinds named by the chart (values of Scope.DemodMode).
        /// </summary>
        public enum ScopeMode
        {
            /// <summary>Magnitude of I/Q.</summary>
            AM = 1,
            /// <summary>Phase of I/Q in degrees.</summary>
            PM = 3,
            /// <summary>Frequency deviation.</summary>
            FM = 4
        }

        /// <summary>
        /// Probe choices (Scope.ProbeIndex): 0 is 10X (Attn -10), 1 is 1X (Attn +10).
        /// </summary>
        public static string[] ScopeProbe = { "10X", "1X" };

        /// <summary>
        /// Coupling choices (Scope.DcAcIndex).
        /// </summary>
        public static string[] ScopeDcAc = { "DC", "AC" };

        /// <summary>
        /// Smoothing cut-off (Scope.cuttingFreqIndex): the trace is averaged over (index + 1) × 4
        /// points, whose first zero lies at the sample rate divided by that count.
        /// </summary>
        public static string[] ScopeCuttingFreq = { "Fs/4", "Fs/8", "Fs/12", "Fs/16" };

        /// <summary>
        /// Fills Scope.BWFilter with the bandwidth of each moving-average length (4, 8, .. 512
        /// points, MovingAvgIndex): 0.443 × rate / points. Type 0 averages samples at ClockFreq /
        /// Sample, type 1 one point per group (every MainInterval).
        /// </summary>
        public static void make_bw_filter(BELTANIXDongleInfo _BELTANIXDongleInfo, int type)
        {
            // Later steps write MovingAvgIndex and MovingAvgCount back through this local, so it
            // must refer to the shared scope settings.
            ScopeStruct scope = _BELTANIXDongleInfo.SADongleParameter.Scope;
            // Type 0 gives the raw sample rate, with Sample floored at 1 to avoid dividing by
            // zero. Type 1 gives one point per MainInterval, so a MainInterval of 1 ms gives a
            // rate of 1000.
            double rate = (type == 0) ? _BELTANIXDongleInfo.Protocol.ClockFreq / Math.Max(scope.Sample, 1) : 1 / _BELTANIXDongleInfo.Protocol.MainInterval;
            // The list is rebuilt on every call, so it always holds exactly the eight entries made
            // below.
            scope.BWFilter.Clear();
            for (int i = 0; i < 8; i++)
            {
                // Averaging length is 2^(i+2), from 4 points at i=0 to 512 at i=7. With a rate of
                // 1.44e8 the first entry is 0.443 × 1.44e8 / 4 = 15,948,000 Hz, and with a rate of
                // 1000 it is 110.75 Hz.
                double bw = 0.443 * rate / Math.Pow(2, i + 2);
                // A MainInterval of zero makes the type-1 rate infinite, and that case is shown as
                // 0 here instead of an unprintable value.
                if (double.IsNaN(bw) || double.IsInfinity(bw))
                {
                    bw = 0;
                }
                // The value is formatted with at most two decimals in the unit that the unit
                // helper picks for its size.
                string unit = Unit.UnitConversion.ReturnPerfertUnitNew(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, bw);
                scope.BWFilter.Add(Unit.UnitConversion.ReturnValueWithUnit(bw, unit).ToString("0.##") + unit);
            }
            // This keeps the selected length inside the list; the count of 8 always clamps the
            // index to 7, which gives MovingAvgCount 2^9 = 512.
            if (scope.MovingAvgIndex >= scope.BWFilter.Count)
            {
                scope.MovingAvgIndex = scope.BWFilter.Count - 1;
                scope.MovingAvgCount = Convert.ToInt32(Math.Pow(2, scope.MovingAvgIndex + 2));
            }
        }

        /// <summary>
        /// Derives the trace scaling from probe, coupling, calibration and position: centreValue
        /// is the ADC mid-scale plus the calibration offset of the probe/coupling pair (cal: DC x1,
        /// AC x1, DC x10, AC x10) less the position, and m the ADC counts across the ten divisions.
        /// </summary>
        public static void getScopeParam(BELTANIXDongleInfo _BELTANIXDongleInfo)
        {
            ScopeStruct scope = _BELTANIXDongleInfo.SADongleParameter.Scope;
            // Probe 10X (index 0) adds 2, which selects the x10 half of cal. For example, 10X with
            // AC (1) gives cal[3], and 1X with DC gives cal[0].
            int calIndex = (scope.ProbeIndex == 0 ? 2 : 0) + scope.DcAcIndex;
            // The centre line is moved by the calibration offset and then shifted down by the user
            // position.
            scope.centerValue = _BELTANIXDongleInfo.SADongleParameter.DC + scope.cal[calIndex] - scope.posValue;
            // The 4096-count ADC span is divided by k to give the counts across the screen.
            scope.m = 4096 / scope.k;
        }
        #endregion

        /// <summary>
        /// 计算示波器协议参数
        /// </summary>
        /// <param name="_BELTANIXDongleInfo"></param>
        public static void CalculateScopeProtocolParam(BELTANIXDongleInfo _BELTANIXDongleInfo)
        {
            // Each Calculate method begins by copying gain and DAC data from the scope settings
            // into Protocol, so the values sent always follow the scope view.
            _BELTANIXDongleInfo.SADongleParameter.Scope.ScopeMode = true;
            _BELTANIXDongleInfo.Protocol.SGain = _BELTANIXDongleInfo.SADongleParameter.Scope.SGain;
            _BELTANIXDongleInfo.Protocol.DacData = _BELTANIXDongleInfo.SADongleParameter.Scope.DacData;
            _BELTANIXDongleInfo.SADongleParameter.Scope.Sample = 1;
            // With Sample fixed at 1 in this mode, the clock divider is always 4.
            _BELTANIXDongleInfo.Protocol.ClockDiv = Convert.ToUInt16(_BELTANIXDongleInfo.SADongleParameter.Scope.Sample * 4);
            _BELTANIXDongleInfo.SADongleParameter.Scope.IsFir = false;
            #region 计算协议通用参数

            //时基小于7ms
            if (_BELTANIXDongleInfo.SADongleParameter.Scope.TimeBase <= 0.007)
            {
                // For time bases up to 7 ms, the trace comes from a single capture block
                // (ScopeBand 0).
                _BELTANIXDongleInfo.SADongleParameter.Scope.ScopeBand = 0;
                _BELTANIXDongleInfo.SADongleParameter.Scope.Group = 1;
                //时基小于0.1us
                if (_BELTANIXDongleInfo.SADongleParameter.Scope.TimeBase <= 1E-07)
                {
                    // This only sets bit 21 for time bases up to 100 ns; nothing in this method
                    // clears it.
                    _BELTANIXDongleInfo.Protocol.WorkingMode |= 1 << 21;
                }
                // This branch is taken when the samples across ten divisions at 144 MHz fit in 128
                // K, which holds up to about 91 µs per division.
                if (1.44e+08 * _BELTANIXDongleInfo.SADongleParameter.Scope.TimeBase * 10 <= 128 * 1024)
                {
                    _BELTANIXDongleInfo.Protocol.ClockFreq = 1.44e+08;
                    // Sample count across the ten divisions: for example, 10 µs/div gives about
                    // 1.44e8 × 1e-4 = 14400.
                    int range = Convert.ToInt32(Math.Ceiling(_BELTANIXDongleInfo.Protocol.ClockFreq * _BELTANIXDongleInfo.SADongleParameter.Scope.TimeBase * 10));
                    // Picks the largest power of two that keeps at least 500 plotted points. For
                    // 14400, 14400/500 = 28.8 and log2 28.8 ≈ 4.85, which floors to 4, so Scale is
                    // 16.
                    _BELTANIXDongleInfo.SADongleParameter.Scope.Scale = Convert.ToInt32(Math.Pow(2, Math.Floor(Math.Log(Convert.ToDouble(range) / 500, 2))));
                    // When range is below 500 the logarithm is negative and the power rounds to 0,
                    // so Scale is clamped to 1.
                    if (_BELTANIXDongleInfo.SADongleParameter.Scope.Scale < 1)
                    {
                        _BELTANIXDongleInfo.SADongleParameter.Scope.Scale = 1;
                    }
                    _BELTANIXDongleInfo.SADongleParameter.Figure.StartPosition = 0;
                    // The plotted point count is rounded up; for 14400 with Scale 16 it is 900,
                    // which gives a SeriesArraySize of 901.
                    _BELTANIXDongleInfo.SADongleParameter.Figure.EndPosition = range / _BELTANIXDongleInfo.SADongleParameter.Scope.Scale +
                        (range % _BELTANIXDongleInfo.SADongleParameter.Scope.Scale == 0 ? 0 : 1);
                    _BELTANIXDongleInfo.SADongleParameter.Figure.SeriesArraySize = _BELTANIXDongleInfo.SADongleParameter.Figure.EndPosition -
                        _BELTANIXDongleInfo.SADongleParameter.Figure.StartPosition + 1;
                    // The capture requested is twice the visible span, and short spans get 128
                    // more samples so that very small captures still have padding.
                    if (range < 128)
                    {
                        range = 2 * range + 128;
                    }
                    else
                    {
                        range = 2 * range;
                    }

                    // The capture width is counted in units of 8 samples, rounded up: 28800
                    // samples give 3600.
                    _BELTANIXDongleInfo.Protocol.CsiWidth = Convert.ToUInt16(range / 8 + (range % 8 == 0 ? 0 : 1));
                    // The FFT point count is width × height × Protocol.Group, so it follows
                    // whatever Group value Protocol currently holds.
                    _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints = _BELTANIXDongleInfo.Protocol.CsiWidth * _BELTANIXDongleInfo.Protocol.CsiHeight * _BELTANIXDongleInfo.Protocol.Group;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.Scope.TimeBase <= 0.0034)
                {
                    // From here on, the capture width is fixed at 32768 and the clock is stretched
                    // to fit the time base instead.
                    _BELTANIXDongleInfo.Protocol.CsiWidth = 8 * 4 * 1024;
                    _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints = _BELTANIXDongleInfo.Protocol.CsiWidth * _BELTANIXDongleInfo.Protocol.CsiHeight * _BELTANIXDongleInfo.Protocol.Group;
                    _BELTANIXDongleInfo.SADongleParameter.Scope.Scale = 256;
                    // The clock is set so that half of the captured block spans the ten divisions.
                    // A larger time base therefore gives a lower clock.
                    _BELTANIXDongleInfo.Protocol.ClockFreq = _BELTANIXDongleInfo.Protocol.CsiWidth * _BELTANIXDongleInfo.Protocol.CsiHeight / 2 / (_BELTANIXDongleInfo.SADongleParameter.Scope.TimeBase * 10);
                    _BELTANIXDongleInfo.SADongleParameter.Figure.StartPosition = 0;
                    _BELTANIXDongleInfo.SADongleParameter.Figure.EndPosition = 512;
                    _BELTANIXDongleInfo.SADongleParameter.Figure.SeriesArraySize = _BELTANIXDongleInfo.SADongleParameter.Figure.EndPosition -
                        _BELTANIXDongleInfo.SADongleParameter.Figure.StartPosition + 1;
                }
                else
                {
                    // For time bases between 3.4 and 7 ms, the same fixed width is used.
                    _BELTANIXDongleInfo.Protocol.CsiWidth = 8 * 4 * 1024;
                    _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints = _BELTANIXDongleInfo.Protocol.CsiWidth * _BELTANIXDongleInfo.Protocol.CsiHeight * _BELTANIXDongleInfo.Protocol.Group;
                    _BELTANIXDongleInfo.SADongleParameter.Scope.Scale = 512;
                    // The whole block now spans the ten divisions, which halves the clock compared
                    // with the previous branch at the same time base.
                    _BELTANIXDongleInfo.Protocol.ClockFreq = _BELTANIXDongleInfo.Protocol.CsiWidth * _BELTANIXDongleInfo.Protocol.CsiHeight / (_BELTANIXDongleInfo.SADongleParameter.Scope.TimeBase * 10);
                    _BELTANIXDongleInfo.SADongleParameter.Figure.StartPosition = 0;
                    _BELTANIXDongleInfo.SADongleParameter.Figure.EndPosition = 512;
                    _BELTANIXDongleInfo.SADongleParameter.Figure.SeriesArraySize = _BELTANIXDongleInfo.SADongleParameter.Figure.EndPosition -
                        _BELTANIXDongleInfo.SADongleParameter.Figure.StartPosition + 1;
                }

                // The sync interval is derived from the clock and the captured point count. It
                // must come after the branch above has set both.
                _BELTANIXDongleInfo.Protocol.SyncInterval = getVtime(1, _BELTANIXDongleInfo.Protocol.ClockFreq, _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints);

                if (!_BELTANIXDongleInfo.SADongleParameter.Fir.FirEnable)
                {
                    // The main interval is 1.5 sync intervals plus 2 ms, or 1.7 with FIR enabled,
                    // and then doubled. A 1 ms sync gives (1.5 + 2) × 2 = 7 ms, or 7.4 ms with
                    // FIR.
                    _BELTANIXDongleInfo.Protocol.MainInterval = _BELTANIXDongleInfo.Protocol.SyncInterval * 1.5 + 2.0 / 1000;
                }
                else
                {
                    _BELTANIXDongleInfo.Protocol.MainInterval = _BELTANIXDongleInfo.Protocol.SyncInterval * 1.7 + 2.0 / 1000;
                }
                _BELTANIXDongleInfo.Protocol.MainInterval *= 2;

                // When tempFlag is clear, the computed interval is published as the sweep time.
                // When it is set, the stored sweep time overrides the computed interval.
                if (!_BELTANIXDongleInfo.SADongleParameter.tempFlag)
                {
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SweepTime = _BELTANIXDongleInfo.Protocol.MainInterval;
                }
                else
                {
                    _BELTANIXDongleInfo.Protocol.MainInterval = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SweepTime;
                }
                // Bandwidth labels here use the sample clock, which was set just above.
                make_bw_filter(_BELTANIXDongleInfo, 0);
            }
            #endregion
            else if (_BELTANIXDongleInfo.SADongleParameter.Scope.TimeBase < 0.2)
            {
                // Time bases from 7 ms up to 200 ms switch to grouped capture: this sets bit 20,
                // and there are 500 groups of width 8 at a fixed 4 MHz.
                _BELTANIXDongleInfo.Protocol.WorkingMode |= 1 << 20;
                _BELTANIXDongleInfo.Protocol.CsiWidth = 8;
                _BELTANIXDongleInfo.Protocol.Group = 500;
                _BELTANIXDongleInfo.SADongleParameter.Scope.Scale = 64;
                _BELTANIXDongleInfo.SADongleParameter.Scope.ScopeBand = 1;
                _BELTANIXDongleInfo.SADongleParameter.Figure.StartPosition = 0;
                // The plotted points are the full grouped capture decimated by 64.
                _BELTANIXDongleInfo.SADongleParameter.Figure.EndPosition = _BELTANIXDongleInfo.Protocol.CsiWidth * _BELTANIXDongleInfo.Protocol.CsiHeight * _BELTANIXDongleInfo.Protocol.Group / _BELTANIXDongleInfo.SADongleParameter.Scope.Scale;
                _BELTANIXDongleInfo.SADongleParameter.Figure.SeriesArraySize = _BELTANIXDongleInfo.SADongleParameter.Figure.EndPosition -
                    _BELTANIXDongleInfo.SADongleParameter.Figure.StartPosition + 1;
                _BELTANIXDongleInfo.Protocol.ClockFreq = 4 * 1000 * 1000;
                _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints = _BELTANIXDongleInfo.Protocol.CsiWidth * _BELTANIXDongleInfo.Protocol.CsiHeight * _BELTANIXDongleInfo.Protocol.Group;
                if (!_BELTANIXDongleInfo.SADongleParameter.tempFlag)
                {
                    // The default sync interval of 20 µs is used only when tempFlag is clear;
                    // otherwise the existing value is kept.
                    _BELTANIXDongleInfo.Protocol.SyncInterval = 2 * Math.Pow(10, -5);
                }
                // One group is taken every TimeBase/50, so the 500 groups span 10 × TimeBase. At
                // 50 ms/div this gives a MainInterval of 1 ms.
                _BELTANIXDongleInfo.Protocol.MainInterval = _BELTANIXDongleInfo.SADongleParameter.Scope.TimeBase / 50;
                // The sweep time is the whole screen, 500 × MainInterval: 0.5 s at 50 ms/div.
                _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SweepTime = _BELTANIXDongleInfo.Protocol.MainInterval * _BELTANIXDongleInfo.Protocol.Group;
                // Type 1 bases the filter labels on the group rate 1/MainInterval and not on the 4
                // MHz clock.
                make_bw_filter(_BELTANIXDongleInfo, 1);
            }
            else
            {
                // At 200 ms/div and above, the trace is built one point per main interval
                // (ScopeBand 2) from single small captures.
                _BELTANIXDongleInfo.SADongleParameter.Scope.ScopeBand = 2;
                _BELTANIXDongleInfo.Protocol.CsiWidth = 8;
                _BELTANIXDongleInfo.Protocol.Group = 1;
                // Scope.Group sets 500 screen points while Protocol.Group stays at 1, so each
                // request returns one group.
                _BELTANIXDongleInfo.SADongleParameter.Scope.Group = 500;
                _BELTANIXDongleInfo.SADongleParameter.Scope.Scale = 1;
                _BELTANIXDongleInfo.SADongleParameter.Figure.StartPosition = 0;
                // Scale 1 with an end position of 500 gives a SeriesArraySize of 501.
                _BELTANIXDongleInfo.SADongleParameter.Figure.EndPosition = _BELTANIXDongleInfo.SADongleParameter.Scope.Group;
                _BELTANIXDongleInfo.SADongleParameter.Figure.SeriesArraySize = _BELTANIXDongleInfo.SADongleParameter.Figure.EndPosition -
                    _BELTANIXDongleInfo.SADongleParameter.Figure.StartPosition + 1;
                _BELTANIXDongleInfo.Protocol.ClockFreq = 4 * 1000 * 1000;
                _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints = _BELTANIXDongleInfo.Protocol.CsiWidth * _BELTANIXDongleInfo.Protocol.CsiHeight * _BELTANIXDongleInfo.Protocol.Group;
                if (!_BELTANIXDongleInfo.SADongleParameter.tempFlag)
                {
                    _BELTANIXDongleInfo.Protocol.SyncInterval = 2 * Math.Pow(10, -5);

                }
                // Each point is again TimeBase/50 apart, so 500 points fill the ten divisions.
                // This branch leaves SweepTime as it was.
                _BELTANIXDongleInfo.Protocol.MainInterval = _BELTANIXDongleInfo.SADongleParameter.Scope.TimeBase / 50;
                make_bw_filter(_BELTANIXDongleInfo, 1);
            }
        }

        /// <summary>
        /// 计算FM模式下示波器协议参数
        /// </summary>
        /// <param name="_BELTANIXDongleInfo"></param>
        public static void CalculateFMScopeProtocolParam(BELTANIXDongleInfo _BELTANIXDongleInfo)
        {
            _BELTANIXDongleInfo.SADongleParameter.Scope.IsFir = false;
            _BELTANIXDongleInfo.SADongleParameter.Scope.ScopeMode = true;
            _BELTANIXDongleInfo.Protocol.SGain = _BELTANIXDongleInfo.SADongleParameter.Scope.SGain;
            _BELTANIXDongleInfo.Protocol.DacData = _BELTANIXDongleInfo.SADongleParameter.Scope.DacData;
            _BELTANIXDongleInfo.SADongleParameter.Scope.ScopeBand = 0;
            _BELTANIXDongleInfo.SADongleParameter.Scope.Sample = 1;
            // The capture doubling factor is 1 while the deviation-scaled clock is used and 2
            // above 1 MHz deviation.
            int boundary = 1;
            #region 计算协议通用参数
            // For deviations up to 1 MHz, Sample is picked as a power of two that roughly brings
            // Deviation × Sample into the range from 500 kHz to 1 MHz. Deviations of 976 Hz or
            // less keep Sample at 1.
            if (_BELTANIXDongleInfo.SADongleParameter.Scope.Deviation <= 1000000)
            {
                if (_BELTANIXDongleInfo.SADongleParameter.Scope.Deviation > 500000)
                {
                    _BELTANIXDongleInfo.SADongleParameter.Scope.Sample = 2;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.Scope.Deviation > 250000)
                {
                    _BELTANIXDongleInfo.SADongleParameter.Scope.Sample = 4;
                }

                else if (_BELTANIXDongleInfo.SADongleParameter.Scope.Deviation > 125000)
                {
                    _BELTANIXDongleInfo.SADongleParameter.Scope.Sample = 8;
                }

                else if (_BELTANIXDongleInfo.SADongleParameter.Scope.Deviation > 62500)
                {
                    _BELTANIXDongleInfo.SADongleParameter.Scope.Sample = 16;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.Scope.Deviation > 31250)
                {
                    _BELTANIXDongleInfo.SADongleParameter.Scope.Sample = 32;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.Scope.Deviation > 15625)
                {
                    _BELTANIXDongleInfo.SADongleParameter.Scope.Sample = 64;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.Scope.Deviation > 7812)
                {
                    _BELTANIXDongleInfo.SADongleParameter.Scope.Sample = 128;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.Scope.Deviation > 3906)
                {
                    _BELTANIXDongleInfo.SADongleParameter.Scope.Sample = 256;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.Scope.Deviation > 1953)
                {
                    _BELTANIXDongleInfo.SADongleParameter.Scope.Sample = 512;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.Scope.Deviation > 976)
                {
                    _BELTANIXDongleInfo.SADongleParameter.Scope.Sample = 1024;
                }
                // The clock is four times Deviation × Sample. For example, a 100 kHz deviation
                // selects Sample 16 (above 62500) and gives 100000 × 16 × 4 = 6.4 MHz.
                _BELTANIXDongleInfo.Protocol.ClockFreq = System.Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.Scope.Deviation) * _BELTANIXDongleInfo.SADongleParameter.Scope.Sample * 4;

            }
            else
            {
                // Above 1 MHz deviation, Sample stays 1 and the clock is simply four times the
                // deviation.
                boundary = 2;
                _BELTANIXDongleInfo.Protocol.ClockFreq = _BELTANIXDongleInfo.SADongleParameter.Scope.Deviation * 4;
            }
            // Samples across the ten divisions at the clock just chosen.
            int range = Convert.ToInt32(Math.Ceiling(_BELTANIXDongleInfo.Protocol.ClockFreq * _BELTANIXDongleInfo.SADongleParameter.Scope.TimeBase * 10));
            // ClockDiv follows Sample: with Sample 1024 it reaches 4096.
            _BELTANIXDongleInfo.Protocol.ClockDiv = Convert.ToUInt16(_BELTANIXDongleInfo.SADongleParameter.Scope.Sample * 4);
            // The smallest time base gives 120 samples at four times the deviation. For 100 kHz
            // this is 120 / 4e6 = 30 µs.
            _BELTANIXDongleInfo.SADongleParameter.Scope.TimeBaseMin = 120 / (_BELTANIXDongleInfo.SADongleParameter.Scope.Deviation * 4 * 10);
            // The largest time base fits 131072 samples and shrinks by Sample/2. For 100 kHz with
            // Sample 16 it is 131072 / 4e6 / 8 = 4.096 ms.
            _BELTANIXDongleInfo.SADongleParameter.Scope.TimeBaseMax = 32768.0 * 4 / (_BELTANIXDongleInfo.SADongleParameter.Scope.Deviation * 4 * 10) / (Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.Scope.Sample) / 2);
            // Spans up to 256 K samples use a single capture; longer ones take the grouped path
            // below.
            if (range <= 128 * 1024 * 2)
            {
                // The decimation accounts for Sample twice. For example, a range of 64000 with
                // Sample 16 gives 64000/16/8000 = 0.5. log2 of that is -1, which rounds to 0, so
                // the clamp below makes Scale 1.
                _BELTANIXDongleInfo.SADongleParameter.Scope.Scale = Convert.ToInt32(Math.Pow(2, Math.Floor(Math.Log(Convert.ToDouble(range / _BELTANIXDongleInfo.SADongleParameter.Scope.Sample) / (_BELTANIXDongleInfo.SADongleParameter.Scope.Sample * 500), 2))));
                if (_BELTANIXDongleInfo.SADongleParameter.Scope.Scale < 1)
                {
                    _BELTANIXDongleInfo.SADongleParameter.Scope.Scale = 1;
                }
                _BELTANIXDongleInfo.SADongleParameter.Figure.StartPosition = 0;
                // Points are rounded up over Scale × Sample: 64000/16 gives 4000.
                _BELTANIXDongleInfo.SADongleParameter.Figure.EndPosition = range / (_BELTANIXDongleInfo.SADongleParameter.Scope.Scale * _BELTANIXDongleInfo.SADongleParameter.Scope.Sample) +
                    (range % (_BELTANIXDongleInfo.SADongleParameter.Scope.Scale * _BELTANIXDongleInfo.SADongleParameter.Scope.Sample) == 0 ? 0 : 1);
                // Unlike the time-base method, the array size here equals EndPosition without the
                // extra point.
                _BELTANIXDongleInfo.SADongleParameter.Figure.SeriesArraySize = _BELTANIXDongleInfo.SADongleParameter.Figure.EndPosition;
                _BELTANIXDongleInfo.Protocol.Group = 1;
                // The padding works as before, but the doubling uses boundary, so below 1 MHz
                // deviation the capture equals the visible span.
                if (range < 128)
                {
                    range = boundary * range + 128;
                }
                else
                {
                    range = boundary * range;
                }
                _BELTANIXDongleInfo.Protocol.CsiWidth = Convert.ToUInt16(range / 8 + (range % 8 == 0 ? 0 : 1));
                _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints = _BELTANIXDongleInfo.Protocol.CsiWidth * _BELTANIXDongleInfo.Protocol.CsiHeight * _BELTANIXDongleInfo.Protocol.Group;
                // The sync and main intervals use the same formula as in the time-base method, and
                // tempFlag again decides whether the sweep time is written or read back.
                _BELTANIXDongleInfo.Protocol.SyncInterval = getVtime(1, _BELTANIXDongleInfo.Protocol.ClockFreq, _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints);
                if (!_BELTANIXDongleInfo.SADongleParameter.Fir.FirEnable)
                {
                    _BELTANIXDongleInfo.Protocol.MainInterval = _BELTANIXDongleInfo.Protocol.SyncInterval * 1.5 + 2.0 / 1000;
                }
                else
                {
                    _BELTANIXDongleInfo.Protocol.MainInterval = _BELTANIXDongleInfo.Protocol.SyncInterval * 1.7 + 2.0 / 1000;
                }

                _BELTANIXDongleInfo.Protocol.MainInterval *= 2;

                if (!_BELTANIXDongleInfo.SADongleParameter.tempFlag)
                {
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SweepTime = _BELTANIXDongleInfo.Protocol.MainInterval;
                }
                else
                {
                    _BELTANIXDongleInfo.Protocol.MainInterval = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SweepTime;
                }
            }


            else
            {
                // Spans beyond 256 K samples fall back to the grouped capture: 500 groups of 8,
                // Scale 64, bit 20 set.
                _BELTANIXDongleInfo.Protocol.WorkingMode |= 1 << 20;
                _BELTANIXDongleInfo.Protocol.CsiWidth = 8;
                _BELTANIXDongleInfo.Protocol.Group = 500;
                _BELTANIXDongleInfo.SADongleParameter.Scope.Scale = 64;
                _BELTANIXDongleInfo.SADongleParameter.Scope.ScopeBand = 1;
                _BELTANIXDongleInfo.SADongleParameter.Figure.StartPosition = 0;
                _BELTANIXDongleInfo.SADongleParameter.Figure.EndPosition = _BELTANIXDongleInfo.Protocol.CsiWidth * _BELTANIXDongleInfo.Protocol.CsiHeight * _BELTANIXDongleInfo.Protocol.Group / _BELTANIXDongleInfo.SADongleParameter.Scope.Scale;
                _BELTANIXDongleInfo.SADongleParameter.Figure.SeriesArraySize = _BELTANIXDongleInfo.SADongleParameter.Figure.EndPosition;
                _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints = _BELTANIXDongleInfo.Protocol.CsiWidth * _BELTANIXDongleInfo.Protocol.CsiHeight * _BELTANIXDongleInfo.Protocol.Group;
                if (!_BELTANIXDongleInfo.SADongleParameter.tempFlag)
                {
                    _BELTANIXDongleInfo.Protocol.SyncInterval = 2 * Math.Pow(10, -5);

                }
                _BELTANIXDongleInfo.Protocol.MainInterval = _BELTANIXDongleInfo.SADongleParameter.Scope.TimeBase / 50;
                // The sweep time covers all 500 groups: 500 × TimeBase/50 = 10 × TimeBase.
                _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SweepTime = _BELTANIXDongleInfo.Protocol.MainInterval * _BELTANIXDongleInfo.Protocol.Group;
            }
            #endregion
            // Type 0 is used in both branches, so the labels follow ClockFreq/Sample as they stand
            // after the branch.
            make_bw_filter(_BELTANIXDongleInfo, 0);
        }

        /// <summary>
        /// 计算低低频段下示波器协议参数
        /// </summary>
        /// <param name="_BELTANIXDongleInfo"></param>
        public static void CalculateLowLowBandScopeProtocolParam(BELTANIXDongleInfo _BELTANIXDongleInfo)
        {
            _BELTANIXDongleInfo.SADongleParameter.Scope.IsFir = false;
            _BELTANIXDongleInfo.SADongleParameter.Scope.ScopeMode = true;
            _BELTANIXDongleInfo.Protocol.SGain = _BELTANIXDongleInfo.SADongleParameter.Scope.SGain;
            _BELTANIXDongleInfo.Protocol.DacData = _BELTANIXDongleInfo.SADongleParameter.Scope.DacData;
            // The zero-span calibration resets to 0 on each call and becomes 10 only for DC mode
            // with DemodMode 2.
            _BELTANIXDongleInfo.SADongleParameter.Scope.zeroSpanCal = 0;
            if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.DCMode && _BELTANIXDongleInfo.SADongleParameter.Scope.DemodMode == 2)
            {
                _BELTANIXDongleInfo.SADongleParameter.Scope.zeroSpanCal = 10;
            }
            // At 1 GHz and above, bit 6 is set and the clock becomes 4 × CenterFreq/1000: 8e6 at 2
            // GHz. Below 1 GHz, the ClockFreq already present is used.
            if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq >= 1000000000)
            {
                _BELTANIXDongleInfo.Protocol.WorkingMode |= 1 << 6;
                _BELTANIXDongleInfo.Protocol.ClockFreq = Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq) * 1 * 4 / 1000;
            }
            _BELTANIXDongleInfo.SADongleParameter.Scope.ScopeBand = 0;
            _BELTANIXDongleInfo.SADongleParameter.Scope.Sample = 1;
            // In this band the capture is always doubled.
            int boundary = 2;
            #region 计算协议通用参数
            // The list is rebuilt from scratch on each call, with one entry per clock divisor 4 ×
            // clock + 1 that passes the threshold below.
            _BELTANIXDongleInfo.SADongleParameter.Scope.LowbandDeviationRange.Clear();
            for (int clock = 0; clock < 10; clock++)
            {
                // The deviation for divisor 4c+1 is (CenterFreq/1000)/2/(4c+1). At 2 GHz this
                // gives 1e6 for c=0 and 200 kHz for c=1.
                double deviation = Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq / 1000) / 2;
                deviation /= (4 * clock + 1);
                // Only deviations of at least 470 kHz are listed. Deviation falls as clock rises,
                // so the kept entries form a leading run, and list index i matches divisor 4i+1.
                // At 2 GHz only c=0 survives; at 6 GHz, c=0 (3e6) and c=1 (600 kHz) survive.
                if (deviation >= 470 * 1000)
                {
                    string str = string.Empty;
                    // In FM the label is the deviation in kHz, for example "1000kHz" for 1e6.
                    // Other modes show the allowed time-base range.
                    if (_BELTANIXDongleInfo.SADongleParameter.Scope.DemodMode == 4)
                    {
                        str = (deviation / 1000).ToString("#.##") + "kHz";
                    }
                    else
                    {
                        // The bounds match TimeBaseMin and TimeBaseMax set below. At 2 GHz with
                        // c=0 they are 120/8e7 = 1.5 µs and 131072/8e7 = 1.6384 ms.
                        double first = ((4 * clock + 1) * 120) / (deviation * 2 * 4 * 10);
                        double second = (32768.0 * 4 / (deviation * 2 * 4 * 10));
                        string firstUnit = Unit.UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Time, first);
                        string secondUnit = Unit.UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Time, second);
                        double firstValue = Unit.UnitConversion.ReturnValueWithUnit(first * 1000 * 1000, firstUnit);
                        double secondValue = Unit.UnitConversion.ReturnValueWithUnit(second * 1000 * 1000, secondUnit);
                        str = firstValue.ToString("0.##") + firstUnit + "-" + secondValue.ToString("0.##") + secondUnit;
                    }
                    _BELTANIXDongleInfo.SADongleParameter.Scope.LowbandDeviationRange.Add(str);
                }
            }
            // An index past the rebuilt list resets to the first divisor. This includes an empty
            // list, where any index resets to 0.
            if (_BELTANIXDongleInfo.SADongleParameter.Scope.LowbandClockParaIndex >= _BELTANIXDongleInfo.SADongleParameter.Scope.LowbandDeviationRange.Count)
            {
                _BELTANIXDongleInfo.SADongleParameter.Scope.LowbandClockParaIndex = 0;
            }
            // The span is counted at the divided clock: TimeBase/(4i+1) × the undivided clock ×
            // 10. ClockFreq itself is divided only further down.
            int range = Convert.ToInt32(Math.Ceiling(_BELTANIXDongleInfo.Protocol.ClockFreq * (_BELTANIXDongleInfo.SADongleParameter.Scope.TimeBase / (4 * _BELTANIXDongleInfo.SADongleParameter.Scope.LowbandClockParaIndex + 1)) * 10));
            // This deviation omits the /2 used for the list labels, so at 2 GHz with i=0 it is
            // 2e6.
            _BELTANIXDongleInfo.SADongleParameter.Scope.Deviation = Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq / 1000);
            _BELTANIXDongleInfo.SADongleParameter.Scope.Deviation = _BELTANIXDongleInfo.SADongleParameter.Scope.Deviation / (4 * _BELTANIXDongleInfo.SADongleParameter.Scope.LowbandClockParaIndex + 1);
            if (_BELTANIXDongleInfo.SADongleParameter.Scope.DemodMode == 4)
            {
                // The FM display spans ±Deviation/4000: ±500 for 2e6.
                _BELTANIXDongleInfo.SADongleParameter.Scope.MinDisplay = -_BELTANIXDongleInfo.SADongleParameter.Scope.Deviation * 0.001 / 4;
                _BELTANIXDongleInfo.SADongleParameter.Scope.MaxDisplay = _BELTANIXDongleInfo.SADongleParameter.Scope.Deviation * 0.001 / 4;
            }
            // The limits are the same as the labels above. The factor 4 × 10 applied to the
            // undoubled deviation equals the labels' 2 × 4 × 10 on the halved one.
            _BELTANIXDongleInfo.SADongleParameter.Scope.TimeBaseMin = ((4 * _BELTANIXDongleInfo.SADongleParameter.Scope.LowbandClockParaIndex + 1)  * 120) / (_BELTANIXDongleInfo.SADongleParameter.Scope.Deviation * 4 * 10);
            _BELTANIXDongleInfo.SADongleParameter.Scope.TimeBaseMax = 32768.0 * 4 / (_BELTANIXDongleInfo.SADongleParameter.Scope.Deviation * 4 * 10);
            // At or below 1 GHz, the maximum time base halves for each octave the centre frequency
            // drops, down to 1/128 above 7.8125 MHz. At exactly 1 GHz the /2 step applies, and bit
            // 6 above is also set.
            if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq <= 1000000000)
            {
                if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq > 500000000)
                {
                    _BELTANIXDongleInfo.SADongleParameter.Scope.TimeBaseMax /= 2;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq > 250000000)
                {
                    _BELTANIXDongleInfo.SADongleParameter.Scope.TimeBaseMax /= 4;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq > 125000000)
                {
                    _BELTANIXDongleInfo.SADongleParameter.Scope.TimeBaseMax /= 8;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq > 62500000)
                {
                    _BELTANIXDongleInfo.SADongleParameter.Scope.TimeBaseMax /= 16;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq > 31250000)
                {
                    _BELTANIXDongleInfo.SADongleParameter.Scope.TimeBaseMax /= 32;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq > 15625000)
                {
                    _BELTANIXDongleInfo.SADongleParameter.Scope.TimeBaseMax /= 64;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq > 7812500)
                {
                    _BELTANIXDongleInfo.SADongleParameter.Scope.TimeBaseMax /= 128;
                }
            }//时基计算范围
            // The clock divisor is applied only after range and the limits have been computed.
            _BELTANIXDongleInfo.Protocol.ClockFreq = _BELTANIXDongleInfo.Protocol.ClockFreq / (4 * _BELTANIXDongleInfo.SADongleParameter.Scope.LowbandClockParaIndex + 1);
            _BELTANIXDongleInfo.Protocol.ClockDiv = Convert.ToUInt16(_BELTANIXDongleInfo.SADongleParameter.Scope.Sample * 4);
            // The capture choice and the Scale, EndPosition and CsiWidth arithmetic follow the FM
            // method with Sample 1, so Scale is 2^floor(log2(range/500)), never below 1.
            if (range <= 128 * 1024 * 2)
            {
                _BELTANIXDongleInfo.SADongleParameter.Scope.Scale = Convert.ToInt32(Math.Pow(2, Math.Floor(Math.Log(Convert.ToDouble(range / _BELTANIXDongleInfo.SADongleParameter.Scope.Sample) / (_BELTANIXDongleInfo.SADongleParameter.Scope.Sample * 500), 2))));
                if (_BELTANIXDongleInfo.SADongleParameter.Scope.Scale < 1)
                {
                    _BELTANIXDongleInfo.SADongleParameter.Scope.Scale = 1;
                }
                _BELTANIXDongleInfo.SADongleParameter.Figure.StartPosition = 0;
                _BELTANIXDongleInfo.SADongleParameter.Figure.EndPosition = range / (_BELTANIXDongleInfo.SADongleParameter.Scope.Scale * _BELTANIXDongleInfo.SADongleParameter.Scope.Sample) +
                    (range % (_BELTANIXDongleInfo.SADongleParameter.Scope.Scale * _BELTANIXDongleInfo.SADongleParameter.Scope.Sample) == 0 ? 0 : 1);
                _BELTANIXDongleInfo.SADongleParameter.Figure.SeriesArraySize = _BELTANIXDongleInfo.SADongleParameter.Figure.EndPosition;
                _BELTANIXDongleInfo.Protocol.Group = 1;
                if (range < 128)
                {
                    range = boundary * range + 128;
                }
                else
                {
                    range = boundary * range;
                }
                _BELTANIXDongleInfo.Protocol.CsiWidth = Convert.ToUInt16(range / 8 + (range % 8 == 0 ? 0 : 1));
                _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints = _BELTANIXDongleInfo.Protocol.CsiWidth * _BELTANIXDongleInfo.Protocol.CsiHeight * _BELTANIXDongleInfo.Protocol.Group;
                // The sync interval is computed from the undivided clock, so the divisor is
                // multiplied back in.
                _BELTANIXDongleInfo.Protocol.SyncInterval = getVtime(1, _BELTANIXDongleInfo.Protocol.ClockFreq * (4 * _BELTANIXDongleInfo.SADongleParameter.Scope.LowbandClockParaIndex + 1), _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints);
                if (!_BELTANIXDongleInfo.SADongleParameter.Fir.FirEnable)
                {
                    _BELTANIXDongleInfo.Protocol.MainInterval = _BELTANIXDongleInfo.Protocol.SyncInterval * 1.5 + 2.0 / 1000;
                }
                else
                {
                    _BELTANIXDongleInfo.Protocol.MainInterval = _BELTANIXDongleInfo.Protocol.SyncInterval * 1.7 + 2.0 / 1000;
                }
                // The main interval is scaled by the divisor before being doubled. For example, a
                // 1 ms sync with i=1 gives 3.5 ms × 5 × 2 = 35 ms.
                _BELTANIXDongleInfo.Protocol.MainInterval *= (4 * _BELTANIXDongleInfo.SADongleParameter.Scope.LowbandClockParaIndex + 1);
                _BELTANIXDongleInfo.Protocol.MainInterval *= 2;
                if (!_BELTANIXDongleInfo.SADongleParameter.tempFlag)
                {
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SweepTime = _BELTANIXDongleInfo.Protocol.MainInterval;
                }
                else
                {
                    _BELTANIXDongleInfo.Protocol.MainInterval = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SweepTime;
                }
            }
            else
            {
                // Spans too long for one capture use the same 500-group layout as the other
                // methods.
                _BELTANIXDongleInfo.Protocol.WorkingMode |= 1 << 20;
                _BELTANIXDongleInfo.Protocol.CsiWidth = 8;
                _BELTANIXDongleInfo.Protocol.Group = 500;
                _BELTANIXDongleInfo.SADongleParameter.Scope.Scale = 64;
                _BELTANIXDongleInfo.SADongleParameter.Scope.ScopeBand = 1;
                _BELTANIXDongleInfo.SADongleParameter.Figure.StartPosition = 0;
                _BELTANIXDongleInfo.SADongleParameter.Figure.EndPosition = _BELTANIXDongleInfo.Protocol.CsiWidth * _BELTANIXDongleInfo.Protocol.CsiHeight * _BELTANIXDongleInfo.Protocol.Group / _BELTANIXDongleInfo.SADongleParameter.Scope.Scale;
                _BELTANIXDongleInfo.SADongleParameter.Figure.SeriesArraySize = _BELTANIXDongleInfo.SADongleParameter.Figure.EndPosition;
                _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints = _BELTANIXDongleInfo.Protocol.CsiWidth * _BELTANIXDongleInfo.Protocol.CsiHeight * _BELTANIXDongleInfo.Protocol.Group;
                if (!_BELTANIXDongleInfo.SADongleParameter.tempFlag)
                {
                    _BELTANIXDongleInfo.Protocol.SyncInterval = 2 * Math.Pow(10, -5);

                }
                _BELTANIXDongleInfo.Protocol.MainInterval = _BELTANIXDongleInfo.SADongleParameter.Scope.TimeBase / 50;
                _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SweepTime = _BELTANIXDongleInfo.Protocol.MainInterval * _BELTANIXDongleInfo.Protocol.Group;
            }
            #endregion
            // The labels use the clock after division by 4i+1.
            make_bw_filter(_BELTANIXDongleInfo, 0);
        }

    }
}
#endregion
