/*
 * Holds the dongle's static amplitude-calibration tables and the helpers around them, plus the
 * routine that loads a full set of default settings into a BELTANIXDongleInfo. setCalFreqRef fills
 * the 78 calibration frequencies in ascending order, and the lookup depends on that order.
 * readToCalibrationData fills calData from a comma-separated file with one row per attenuation
 * level, and resetCalibrationData zeroes it. The public getCalData chooses the frequency of the
 * current packet and the start attenuation; the private overload turns these into a dB correction
 * by picking a calData row and interpolating linearly across calFreqRef. SetDefaultValue writes
 * the SA, zero-span, scope, SG and demodulation defaults, then passes the info to the filter and
 * scope setup routines.
 */
using System;
using System.Numerics;

namespace CallaZa
{
    /// <summary>
    /// Scope trigger edge (Scope.TriggerMode); the value indexes SecondFunctionButtonsDefine.TriggerMode.
    /// </summary>
    public enum ScopeTrigger
    {
        /// <summary>Any crossing from below to at or above the threshold (the "Rising" entry).</summary>
        anyTrigger = 0
    }

    /// <summary>
    /// Zero-span display mode (ZeroSpan.ZeroSpanMode).
    /// </summary>
    public enum emuZeroSpanMode
    {
        /// <summary>
        /// SetDefaultValue stores this as 0 in ZeroSpan.ZeroSpanMode, so time is the default
        /// zero-span mode.
        /// </summary>
        TIME = 0
    }

    /// <summary>
    /// SA modes (SABaseParameter.mode) named where the code tests them.
    /// </summary>
    public enum SpectrumMode
    {
        /// <summary>STFT sweep, shown on the waterfall chart.</summary>
        Spectrogram_Color = 5
    }

    /**
   * 第4代Dongle的相关函数
   */
    public partial class BELTANIXDongleFunction
    {
        #region Calibration tables
        /// <summary>
        /// Low-low band threshold (mHz, 36 MHz): centres at or below it use the centre-derived clock
        /// (ClockFreq = centre × 4 reaches the 144 MHz ADC clock here); setCalFreqRef inserts it.
        /// </summary>
        public static UInt64 lowlowbandThres = 36000000000;

        /// <summary>
        /// Calibration frequencies (mHz), 78 ascending entries filled by setCalFreqRef.
        /// </summary>
        public static UInt64[] calFreqRef = new UInt64[78];

        /// <summary>
        /// Calibration levels (dB), one per calData row and per getCalData attenuation group.
        /// </summary>
        public static int[] calAmplLevel = { 0, -10, -20, -30, -40 };

        /// <summary>
        /// Amplitude correction (dB): one row per calAmplLevel, one column per calFreqRef.
        /// </summary>
        public static double[,] calData = new double[5, 78];

        /// <summary>
        /// Span thresholds (mHz) of the frequency-response correction above the low-low band:
        /// [0] is the smallest corrected span, [1]..[9] the tiers, tested from the widest down.
        /// </summary>
        public static UInt64[] caliSpan = { 100000, 35000000000, 17500000000, 8750000000, 4375000000, 2187500000, 1093750000, 546875000, 273437500, 204800000 };

        /// <summary>
        /// Span thresholds (mHz) of the correction in the low-low band, same layout as caliSpan.
        /// </summary>
        public static UInt64[] caliSpan1 = { 100000, 35000000000, 17500000000, 8750000000, 4375000000, 2187500000, 1093750000, 546875000, 273437500, 204800000 };

        /// <summary>
        /// Parabola coefficients of the correction: [0] the base term, tier k uses [2k-1] on the
        /// left half and [2k] on the right half. All 0: no measured response, no correction.
        /// </summary>
        public static double[] spanCaliCoff = new double[19];

        /// <summary>
        /// Coefficients for the low-low band, same layout as spanCaliCoff.
        /// </summary>
        public static double[] spanCaliCoff1 = new double[19];
        #endregion

        public static void readToCalibrationData(string filePath)
        {
            try
            {
                // The row counter advances on every line read, matched or not, so rows stay
                // aligned with line positions in the file.
                int cnt_i = 0;
                System.IO.StreamReader sr = new System.IO.StreamReader(@filePath);
                String line;
                while (!sr.EndOfStream)
                {
                    line = sr.ReadLine();
                    string[] sArray = line.Split(',');   // 将字符串以逗号为标识分割

                    // Field count must equal the column count, so a row is written only when every
                    // calibration frequency has a value; otherwise that row keeps its previous
                    // contents.
                    if (sArray.Length == calFreqRef.Length)
                    {
                        for (int i = 0; i < sArray.Length; i++)
                        {
                            calData[cnt_i, i] = Convert.ToDouble(sArray[i]);
                        }
                    }
                    cnt_i++;
                }
                sr.Close();
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// 清空校准数据
        /// </summary>
        public static void resetCalibrationData()
        {
            // GetUpperBound returns the last index of each dimension (4 and 77), so all 5 × 78
            // cells are cleared and getCalData then returns 0 dB for every frequency and level.
            for (UInt32 i = 0; i <= calData.GetUpperBound(0); i++)
                for (UInt32 j = 0; j <= calData.GetUpperBound(1); j++)
                    calData[i, j] = 0;
        }

        /// <summary>
        /// Fills calFreqRef with 78 ascending values in mHz: 1, 5, 10 … 30 MHz (7 entries); the 36
        /// MHz low-low threshold and 40 MHz (2); 50 to 200 MHz in 25 MHz steps (7); then 300 to
        /// 6400 MHz in 100 MHz steps (62). The four groups add up exactly to the array length, and
        /// getCalData's search relies on the ascending order.
        /// </summary>
        public static void setCalFreqRef()
        {
            int i = 0;
            // index takes 0, 5e9 … 30e9; the exclusive 35e9 bound leaves 36 MHz as the next entry.
            for (ulong index = 0; index < 35UL * 1000000000; index += 5UL * 1000000000)
            {
                // A zero frequency is never stored; the table starts at 1e9 mHz (1 MHz) instead.
                if (index == 0)
                {
                    calFreqRef[i++] = 1000000000;
                }
                else
                {
                    calFreqRef[i++] = index;
                }
            }
            // The threshold sits between 30 MHz and 40 MHz, which keeps the table ascending.
            calFreqRef[i++] = lowlowbandThres; //疑似大于该频率低频数据存在底噪问题，则从该频率开始启用高通滤波

            calFreqRef[i++] = 40000000000;
            // The upper bound is inclusive, so 200 MHz is written here; this is why the next loop
            // adds 100 MHz before storing and does not repeat 200 MHz.
            for (ulong index = 50UL * 1000000000; index <= 200UL * 1000000000; index += 25UL * 1000000000)
            {
                calFreqRef[i++] = index;
            }
            for (ulong index = 200UL * 1000000000; index < 6400UL * 1000000000; index += 100UL * 1000000000)
            {
                // index runs 200e9 … 6300e9 and is stored as index + 100e9, giving 300 MHz … 6400
                // MHz, with the last value landing in calFreqRef[77].
                calFreqRef[i++] = index + 100UL * 1000000000;
            }
        }

        /// <summary>
        /// 高低通道数据补偿函数
        /// </summary>
        private static double getCalData(ulong freq, double ampl)
        {

            // Picks the calData row from ampl in 10 dB bands matching calAmplLevel: ampl ≥ 0 gives
            // row 0, −10 ≤ ampl < 0 gives row 1, and so on down to ampl < −30, which gives row 4.
            // For example, ampl −15 selects row 2.
            int calgroup = 0;

            if (ampl >= 0)//注意，指定高低路幅度范围的基准是衰减前的量。
            {
                calgroup = 0;
            }
            else if (ampl >= -10)
            {
                calgroup = 1;
            }
            else if (ampl >= -20)
            {
                calgroup = 2;
            }
            else if (ampl >= -30)
            {
                calgroup = 3;
            }
            else
            {
                calgroup = 4;
            }

            // Searches for the first calibration frequency above freq; an exact match returns that
            // column directly without interpolating.
            int index = 0;
            for (int i = 0; i < calFreqRef.Length; i++)
            {
                if (freq < calFreqRef[i])
                {
                    index = i;
                    break;
                }
                else if (freq == calFreqRef[i])
                {
                    return calData[calgroup, i];
                }
            }
            // index is still 0 in two cases: when freq is below calFreqRef[0], and when freq is
            // above every entry, because the loop then ends without a break. Both cases return
            // column 0 unchanged.
            if (index == 0)
            {
                return calData[calgroup, index];
            }
            else 
            {
                // Interpolates linearly between columns index−1 and index. Example: freq 2.5e9
                // lies between 1e9 and 5e9, so index is 1 and the weight is 1.5e9 / 4e9 = 0.375,
                // giving c0 + 0.375 × (c1 − c0). The unsigned subtractions cannot wrap, because
                // calFreqRef[index−1] < freq < calFreqRef[index] here.
                return (calData[calgroup, index] - calData[calgroup, index - 1]) * Convert.ToDouble(freq - calFreqRef[index - 1]) / Convert.ToDouble(calFreqRef[index] - calFreqRef[index - 1])
                    + calData[calgroup, index - 1];
            }      
        }

        /// <summary>
        /// 根据当前频点起始频率获取高低补偿数据
        /// </summary>
        /// <param name="_BELTANIXDongle">Dongle信息</param>
        /// <param name="HoppingFreq">跳频信息</param>
        /// <param name="packageIndex">包序号</param>
        public static double getCalData(BELTANIXDongleInfo _BELTANIXDongle, ulong[] HoppingFreq, Int32 packageIndex)
        {
            //获取频点
            if (_BELTANIXDongle.SADongleParameter.SweepTwoToOne.UseSweepTwoToOne || _BELTANIXDongle.SADongleParameter.LogSweep.UseLogSweep)
            {
                // In two-to-one or log sweep, each packet comes from its own hop, so the
                // correction follows HoppingFreq[packageIndex]; packageIndex must fall inside that
                // array.
                return getCalData(HoppingFreq[packageIndex], _BELTANIXDongle.Protocol.StartAttnValue);
            }
            else
            {
                // Otherwise every packet is corrected at the protocol start frequency. Both
                // branches pass StartAttnValue as the level that selects the calData row.
                return getCalData(_BELTANIXDongle.Protocol.StartFreq, _BELTANIXDongle.Protocol.StartAttnValue);
            }

        }


        /**
         * 设置默认值
         */
        public static void SetDefaultValue(ref BELTANIXDongleInfo _BELTANIXDongleInfo, string SerialNumberAck, string ComPort)
        {
            // Only the serial number and port come from the caller; every other field below gets a
            // fixed default.
            _BELTANIXDongleInfo.SerialNumber = SerialNumberAck;
            _BELTANIXDongleInfo.ComPort = ComPort;
            _BELTANIXDongleInfo.SADongleParameter.CicDelayCount = 8;//CIC延时
            _BELTANIXDongleInfo.SADongleParameter.CicLoopCount = 0;//CIC循环自触发参数
            _BELTANIXDongleInfo.SADongleParameter.DualChannel = false;//sa 双通道
            _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints = 1024;//默认点数1024
            _BELTANIXDongleInfo.SADongleParameter.CombinePoint = 1;//融合点数
            _BELTANIXDongleInfo.SADongleParameter.DC = 2057;//DAC，保证扫频时底板输出信号动态范围足够大
            _BELTANIXDongleInfo.SADongleParameter.densityCoff = 5.0;//根据这个系数获取基础FFT点数
            _BELTANIXDongleInfo.SADongleParameter.Figure.Amplitude = 0;
            _BELTANIXDongleInfo.SADongleParameter.Figure.StartPosition = 0;
            // EndPosition equals the 1024 FFT points set above, so the default figure range covers
            // positions 0 to 1024.
            _BELTANIXDongleInfo.SADongleParameter.Figure.EndPosition = 1024;
            _BELTANIXDongleInfo.SADongleParameter.Figure.SeriesAmount = 1;
            _BELTANIXDongleInfo.SADongleParameter.FftFir.FirIndex = 1;
            _BELTANIXDongleInfo.SADongleParameter.Fir.FirEnable = false;
            _BELTANIXDongleInfo.SADongleParameter.Fir.mode = 0;
            _BELTANIXDongleInfo.SADongleParameter.Fir.fc = 0.1;
            _BELTANIXDongleInfo.SADongleParameter.IqMix.IsMix = false;
            // Two-to-one sweep starts disabled, as does log sweep below, so getCalData uses
            // Protocol.StartFreq until one of them is enabled.
            _BELTANIXDongleInfo.SADongleParameter.SweepTwoToOne.UseSweepTwoToOne = false;
            _BELTANIXDongleInfo.SADongleParameter.SweepTwoToOne.StartPosition = 284;
            _BELTANIXDongleInfo.SADongleParameter.SweepTwoToOne.Points = 200;
            _BELTANIXDongleInfo.SADongleParameter.SweepTwoToOne.CompareValue = 20;
            _BELTANIXDongleInfo.SADongleParameter.SweepTwoToOne.FrameNumber = 1;
            _BELTANIXDongleInfo.SADongleParameter.SweepTwoToOne.SpanThreshold = 30000000000;
            _BELTANIXDongleInfo.SADongleParameter.Hopping.CompareValue = 20;

            _BELTANIXDongleInfo.SADongleParameter.FreqTime.fftPointsIndex = 4;//时频图，1024点，对应索引号对应的帧长为red——size
            _BELTANIXDongleInfo.SADongleParameter.FreqTime.divider = 50;
            _BELTANIXDongleInfo.SADongleParameter.FreqTime.phaseCoff = 0.01;
            _BELTANIXDongleInfo.SADongleParameter.FreqTime.showI = true;
            _BELTANIXDongleInfo.SADongleParameter.FreqTime.showQ = true;
            _BELTANIXDongleInfo.SADongleParameter.FreqTime.showIQ = true;
            _BELTANIXDongleInfo.SADongleParameter.FreqTime.showRaw = true;
            _BELTANIXDongleInfo.SADongleParameter.FreqTime.IQThreshold1 = 20;
            _BELTANIXDongleInfo.SADongleParameter.FreqTime.IQThreshold2 = 6;

            _BELTANIXDongleInfo.SADongleParameter.LogSweep.UseLogSweep = false;
            _BELTANIXDongleInfo.SADongleParameter.LogSweep.StartPosition = 284;
            _BELTANIXDongleInfo.SADongleParameter.LogSweep.Points = 200;
            _BELTANIXDongleInfo.SADongleParameter.LogSweep.FrameNumber = 1;
            _BELTANIXDongleInfo.SADongleParameter.LogSweep.PointsOfEveryFrame = 100;
            _BELTANIXDongleInfo.SADongleParameter.LogSweep.CompareValue = 20;
            _BELTANIXDongleInfo.SADongleParameter.LogSweep.IntervalPoints = 2;  //频率间压缩点数
            _BELTANIXDongleInfo.SADongleParameter.LogSweep.CombinPoints = 1; //频率内融合点数

            _BELTANIXDongleInfo.SADongleParameter.ZeroSpan.IsZeroSpan = false;
            // The enum cast keeps the stored int tied to emuZeroSpanMode, where TIME is 0.
            _BELTANIXDongleInfo.SADongleParameter.ZeroSpan.ZeroSpanMode = (int)emuZeroSpanMode.TIME;
            _BELTANIXDongleInfo.SADongleParameter.ZeroSpan.IsTrigger = false;
            _BELTANIXDongleInfo.SADongleParameter.ZeroSpan.TriggerMode = 0;
            _BELTANIXDongleInfo.SADongleParameter.ZeroSpan.TriggerFront = 100;
            _BELTANIXDongleInfo.SADongleParameter.ZeroSpan.TriggerLength = 500;
            _BELTANIXDongleInfo.SADongleParameter.ZeroSpan.TriggerThreshold = 0;
            _BELTANIXDongleInfo.SADongleParameter.ZeroSpan.TriggerTwoIndex = 0;
            _BELTANIXDongleInfo.SADongleParameter.ZeroSpan.UseDenoise = false;
            _BELTANIXDongleInfo.SADongleParameter.ZeroSpan.DelayOfDenoise = 6;
            _BELTANIXDongleInfo.SADongleParameter.ZeroSpan.FreqAmp = 1;
            _BELTANIXDongleInfo.SADongleParameter.ZeroSpan.PhaseA = 0;
            _BELTANIXDongleInfo.SADongleParameter.ZeroSpan.PhaseGroup = 1;
            _BELTANIXDongleInfo.SADongleParameter.ZeroSpan.ShowQ = false;
            _BELTANIXDongleInfo.Protocol.CsiHeight = 8;
            _BELTANIXDongleInfo.Protocol.Group = 1;

            _BELTANIXDongleInfo.SADongleParameter.Scope.ScopeMode = false;
            _BELTANIXDongleInfo.SADongleParameter.Scope.ScopeBand = 0;
            // The default time base of 0.0001 s lies inside the TimeBaseMin to TimeBaseMax range
            // set just below (33 ns to 0.199 s).
            _BELTANIXDongleInfo.SADongleParameter.Scope.TimeBase = 0.0001;//100us
            _BELTANIXDongleInfo.SADongleParameter.Scope.Deviation = 1e7;//10MHz
            _BELTANIXDongleInfo.SADongleParameter.Scope.DacData = 600;
            _BELTANIXDongleInfo.SADongleParameter.Scope.SGain = 0;
            _BELTANIXDongleInfo.SADongleParameter.Scope.Scale = 1;
            _BELTANIXDongleInfo.SADongleParameter.Scope.Sample = 1;
            _BELTANIXDongleInfo.SADongleParameter.Scope.MaxDisplay = 4000;
            _BELTANIXDongleInfo.SADongleParameter.Scope.MinDisplay = 0;
            _BELTANIXDongleInfo.SADongleParameter.Scope.Group = 1;
            _BELTANIXDongleInfo.SADongleParameter.Scope.GroupIndex = 0;
            _BELTANIXDongleInfo.SADongleParameter.Scope.MovingAvg = true;
            _BELTANIXDongleInfo.SADongleParameter.Scope.MovingAvgCount = 8;
            _BELTANIXDongleInfo.SADongleParameter.Scope.MovingAvgIndex = 1;
            //支持更低扫描时间
            _BELTANIXDongleInfo.SADongleParameter.Scope.TimeBaseMax = 0.199;
            _BELTANIXDongleInfo.SADongleParameter.Scope.TimeBaseMin = 0.000000033;
            _BELTANIXDongleInfo.SADongleParameter.Scope.LowbandClockParaIndex = 0;

            _BELTANIXDongleInfo.SADongleParameter.Scope.IsTrigger = true;
            // anyTrigger (0) fires on a crossing from below TriggerThreshold to at or above it,
            // and TriggerThreshold is set a few lines below.
            _BELTANIXDongleInfo.SADongleParameter.Scope.TriggerMode = (int)ScopeTrigger.anyTrigger;
            _BELTANIXDongleInfo.SADongleParameter.Scope.TriggerStartPosition = 1;
            _BELTANIXDongleInfo.SADongleParameter.Scope.TriggerThreshold = 2048;
            _BELTANIXDongleInfo.SADongleParameter.Scope.UseDenoise = false;
            _BELTANIXDongleInfo.SADongleParameter.Scope.DelayOfDenoise = 6;

            _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq = 1000000000000;
            // Copies the static threshold so the device settings and the calibration table both
            // place the low-low band edge at 36e9.
            _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.LowLowBandFreqThreshold = lowlowbandThres;
            _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq = 10000000000;
            // Start and stop come from the centre and half the span using integer division: 1e12 ∓
            // 5e9 gives 995e9 and 1005e9. CenterFreq and SpanFreq must be assigned before these
            // two lines.
            _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.StartFreq = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq - _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq / 2;
            _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.StopFreq = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq + _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq / 2;
            _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SweepTime = 0.1;
            _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.setRbw = false;
            //SG
            _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.PowerOn = false;
            _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.SingleFreq = true;
            _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.StartFreq = 1000000000000;
            _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.StopFreq = 1100000000000;
            _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.StepFreq = 1000000000;
            _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.SetFreqStep = true;
            // (1100e9 − 1000e9) / 1e9 = 100 steps, divided on the unsigned values before
            // conversion, plus 1 for the start point, gives 101 frequency scan points.
            _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.FreqScanPoints = Convert.ToUInt32(((_BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.StopFreq - _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.StartFreq) / _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.StepFreq)) + 1;
            _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.StartLevel = 0;
            _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.StepLevel = 0.25;
            _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.AmplScanPoints = 1;
            _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.PulseNumber = 1;
            _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.PulsePeriod = 0.1;
            _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.PulseWidth = 0.01;
            _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.PulseDelay = 0.01;
            _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.FreqMax = 6200000000000;
            _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.FreqMin = 800000000000;
            _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.Aux1Index = 0;
            _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.Aux2Index = 0;
            _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.AutoLoad = true;
            _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.LoadCalFile = false;
            //DAC
            _BELTANIXDongleInfo.Protocol.DacData2 = 512;
            //Trigger
            _BELTANIXDongleInfo.Protocol.TriggerMothed = 3;   //sa cic脉冲

            //解调
            Tuple<double, int, int, int, int, int> clockpara = Demodulation.getDemodulationClock(_BELTANIXDongleInfo.SADongleParameter.SADemodulation.DataRate, _BELTANIXDongleInfo.SADongleParameter.SADemodulation.pf);
            // getDemodulationClock works from whatever DataRate and pf the info already holds,
            // since neither is set in this method; its first five items fill the demodulation
            // clock fields.
            _BELTANIXDongleInfo.SADongleParameter.SADemodulation.Clock = clockpara.Item1;
            _BELTANIXDongleInfo.SADongleParameter.SADemodulation.ClockDiv = clockpara.Item2;
            _BELTANIXDongleInfo.SADongleParameter.SADemodulation.CsiWidth = clockpara.Item3;
            _BELTANIXDongleInfo.SADongleParameter.SADemodulation.Symbol = clockpara.Item4;
            _BELTANIXDongleInfo.SADongleParameter.SADemodulation.Decrease = clockpara.Item5;
            _BELTANIXDongleInfo.SADongleParameter.SADemodulation.CalSpan = 992;
            _BELTANIXDongleInfo.SADongleParameter.SADemodulation.Fir.FirEnable = true;
            _BELTANIXDongleInfo.SADongleParameter.SADemodulation.Fir.mode = 0;
            _BELTANIXDongleInfo.SADongleParameter.SADemodulation.FirFreq = 3e6;
            // This must follow the Clock assignment above, because the FIR cutoff is FirFreq
            // normalised to that clock, i.e. 3e6 / Clock.
            _BELTANIXDongleInfo.SADongleParameter.SADemodulation.Fir.fc = _BELTANIXDongleInfo.SADongleParameter.SADemodulation.FirFreq / ((double)_BELTANIXDongleInfo.SADongleParameter.SADemodulation.Clock);//CIC后采样频率
            _BELTANIXDongleInfo.SADongleParameter.SADemodulation.freqConstant = 14.157667952224548; //为了CIC带宽特性倒过来除以.
            _BELTANIXDongleInfo.SADongleParameter.SADemodulation.fm_mode = 0;
            _BELTANIXDongleInfo.SADongleParameter.SADemodulation.iq_coff = 1.0f;   //两个通道的幅度一致性参数

            //CHN1 FIR滤波
            make_bw_filter(_BELTANIXDongleInfo, 0);
            //带宽质量优化采集重构
            getScopeParam(_BELTANIXDongleInfo);
        }
    }
}
