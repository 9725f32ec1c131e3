/*
 * Derives the spectrum-analyzer capture setup of a BELTANIXDongleInfo from its SA settings and
 * writes it into Protocol and SADongleParameter fields. CalculateSAProtocolParam first resets the
 * working-mode word, clock divider, group count and sweep flags. It then branches on
 * SABaseParameter.mode: modes 0, 6, 7 and 8 share a single-capture path, 1 stitches equal frames,
 * 2 and 3 step logarithmically, 4 hops over a frequency list and 5 runs short-time FFTs. Most
 * branches pick a capture width and clock from threshold ladders and use getRbwCoff to size the
 * window power, widening the capture while that power stays below 1. Unless the widest-span check
 * returns early, a shared tail turns the results into AmplOffset, Aux, ClockIndex and the pulse
 * bit, and getCosSinFir rewrites the static cosValues and sinValues tables, which hold what the
 * last call that reached it produced.
 */
using System;
using System.Collections.Generic;

namespace CallaZa
{
	public partial class BELTANIXDongleFunction
	{
        #region SA soft-key lists and tables
        /// <summary>
        /// Aux1 output choices; getAaux1Value turns the index into the low byte of Protocol.Aux.
        /// Index 5 is the pulse output the pulse generator selects.
        /// </summary>
        public static string[] Aux1 = { "Off", "Trig In", "Trig Out", "Sweep Sync", "CLK Out", "Pulse Out" };

        /// <summary>
        /// Aux2 output choices; the index is the high byte of Protocol.Aux.
        /// </summary>
        public static string[] Aux2 = { "Off", "Trig In", "Trig Out", "Sweep Sync", "CLK Out" };

        /// <summary>
        /// Reference clock choices, in the order of Protocol.ClockIndex.
        /// </summary>
        public static string[] clockFreq = { "147.7456MHz", "245.76MHz", "100MHz", "500MHz" };

        /// <summary>
        /// STFT FFT sizes (FreqTime.fftPointsIndex; index 4 is the default 1024).
        /// </summary>
        public static string[] FFTNumber = { "64", "128", "256", "512", "1024", "2048", "4096", "8192" };

        /// <summary>
        /// STFT views (FreqTime.STFTModeIndex): 0 waterfall, 1 I/Q points in 3-D.
        /// </summary>
        public static string[] STFTMode = { "Waterfall", "IQ 3D" };

        /// <summary>
        /// SA trigger source (SABaseParameter.TriggerSource); any source but 0 sets WorkingMode bit 24.
        /// </summary>
        public static string[] TriggerSource = { "Internal", "External" };

        /// <summary>
        /// SA pulse trigger methods; Protocol.TriggerMothed is the index plus 3.
        /// </summary>
        public static string[] TriggerMothed = { "CIC Pulse", "ADC Pulse" };

        /// <summary>
        /// "Move Spurs" band ratios (SpanParamIndex) for spans from 204.8 kHz to 35 MHz: a different
        /// ratio moves the sample clock and so the spurs.
        /// </summary>
        public static double[] spanParam = { 1.1, 1.15, 1.2, 1.25 };

        /// <summary>
        /// Texts of spanParam.
        /// </summary>
        public static string[] spanParamString = { "x1.10", "x1.15", "x1.20", "x1.25" };

        /// <summary>
        /// Reference RBW coefficient of the sweep modes (1 to 5) in the AmplOffset correction:
        /// the plain window, the least these modes raise RbwCoff to.
        /// </summary>
        public static double sweepRbwCoffDefault = 1;

        /// <summary>
        /// Mixing table at a quarter of the sample rate: cos(πn/2).
        /// </summary>
        public static double[] Cos = { 1, 0, -1, 0 };

        /// <summary>
        /// Mixing table at a quarter of the sample rate: sin(πn/2).
        /// </summary>
        public static double[] Sin = { 0, 1, 0, -1 };

        /// <summary>
        /// Low-low band mixing table, filled by getCosSinFir; the receive path wraps at its Count.
        /// </summary>
        public static List<double> cosValues = new List<double>();

        /// <summary>
        /// Low-low band mixing table, as long as cosValues.
        /// </summary>
        public static List<double> sinValues = new List<double>();
        #endregion

        #region SA helpers
        /// <summary>
        /// RBW (Hz) of the window raised to the power coff: RbwP1k × clock per 128 columns of
        /// capture width, times √coff (the main lobe narrows with √coff).
        /// </summary>
        public static double getRbwValue(double rbwP1k, double clock, int width, double coff)
        {
            // Every caller here passes width 128, which makes the 128 / width factor 1. Example:
            // RbwP1k 0.0017 at a 16,000 Hz clock with coff 0.5 gives 27.2 × √0.5 ≈ 19.2 Hz; with
            // width 256 and coff 4 at 1,000,000 Hz it gives 1,700 × 0.5 × 2 = 1,700 Hz.
            return rbwP1k * clock * 128 / width * Math.Sqrt(coff);
        }

        /// <summary>
        /// Window power that gives rbw, the inverse of getRbwValue; k is the capture width / 128.
        /// </summary>
        public static double getRbwCoff(double rbwP1k, double clock, double k, double rbw)
        {
            // Round trip of the second example: (1,700 × 2 / (0.0017 × 1,000,000))² = 4. Since RBW
            // enters squared, doubling k or halving the clock quadruples the result; the search
            // loops below rely on this when they double the capture width to lift a power below 1.
            // Some callers pass CsiWidth / 128 in integer division, so any remainder is dropped
            // before the call.
            return Math.Pow(rbw * k / (rbwP1k * clock), 2);
        }

        /// <summary>
        /// Capture time (s) of points samples at clock. Mode 1 (stepped sweeps, scope) waits at
        /// least 1 ms per frame, like the fixed hopping interval.
        /// </summary>
        public static double getVtime(int mode, double clock, int points)
        {
            // Example: 2,048 points at 16,000 Hz take 0.128 s in either mode, while 1,024 points
            // at 40,000,000 Hz take 25.6 µs, which mode 1 raises to 0.001 s and any other mode
            // returns as is.
            double time = points / clock;
            if (mode == 1)
            {
                time = Math.Max(time, 0.001);
            }
            return time;
        }

        /// <summary>
        /// Fills cosValues/sinValues with the tone freq (Hz) sampled at clock: points entries, or
        /// with type 1 one period of the tone (the clock is a whole multiple of it).
        /// </summary>
        public static void getCosSinFir(int points, double clock, double freq, int type)
        {
            int length = points;
            // Type 1 ignores points and stores one period: in the low-low DC path the clock is
            // about four times the tone, so length is 4 and the tables come out as about 1, 0, −1,
            // 0 and 0, 1, 0, −1. Math.Max keeps at least one entry when clock / freq rounds to 0.
            if (type == 1)
            {
                length = Math.Max(1, Convert.ToInt32(Math.Round(clock / freq)));
            }
            // Both lists are cleared before refilling so each Count is exactly length and the two
            // stay the same size; without the clears each call would append to the last table.
            cosValues.Clear();
            sinValues.Clear();
            for (int n = 0; n < length; n++)
            {
                // The phase advances 2π · freq / clock per sample. Type 0 in the low-low band path
                // uses a clock 4 to 1,024 times the tone, e.g. a 100,000 Hz tone at 6,400,000 Hz
                // repeats every 64 entries across all points.
                cosValues.Add(Math.Cos(2 * Math.PI * freq * n / clock));
                sinValues.Add(Math.Sin(2 * Math.PI * freq * n / clock));
            }
        }

        /// <summary>
        /// Sets MinSpan/MaxSpan (mHz) for the current mode and centre: the stitched sweep from one
        /// frame to full span, the low-low band up to its band (the step ladder reaches 1/512 of
        /// it), otherwise the span table (100 Hz to 70 MHz).
        /// </summary>
        public static void getSpanRange(BELTANIXDongleInfo _BELTANIXDongleInfo)
        {
            SABaseParameterStruct sa = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter;
            // Mode 1 may span anything from one frame, SweepTwoToOne.SpanThreshold, up to the
            // fixed 6,360,000,000,000 mHz.
            if (sa.mode == 1)
            {
                sa.MinSpan = _BELTANIXDongleInfo.SADongleParameter.SweepTwoToOne.SpanThreshold;
                sa.MaxSpan = 6360000000000;
            }
            else if (sa.LowLowBand)
            {
                // These three rules follow the DC, at-or-above 1,000,000,000 and lower branches of
                // CalculateSAProtocolParam in the same order; those branches use the same band for
                // their step ladders and, outside DC, clamp SpanFreq to it. Example: a DC centre
                // of 4,000,000 mHz gives MaxSpan 8,000,000 × 68 / 72 = 7,555,555 after integer
                // division.
                if (sa.CenterFreq < 8000000 && sa.DCMode)
                {
                    sa.MaxSpan = sa.CenterFreq * 2 * 68 / 72;
                }
                else if (sa.CenterFreq >= 1000000000)
                {
                    sa.MaxSpan = sa.CenterFreq * 2 * 70 / 72;
                }
                else
                {
                    // The doubled centre is converted to double before dividing and
                    // Convert.ToUInt64 rounds the result: 100,000,000 mHz gives 200,000,000 /
                    // 1.028806584 ≈ 194,400,000.
                    sa.MaxSpan = Convert.ToUInt64(Convert.ToDouble(sa.CenterFreq * 2) / 1.028806584);
                }
                // The ladder in CalculateSAProtocolParam gives its finest step, 256, to spans just
                // above band / 512, so the minimum sits where that ladder ends: 7,555,555 / 512 =
                // 14,756.
                sa.MinSpan = sa.MaxSpan / 512;
            }
            else
            {
                sa.MinSpan = 100000;
                sa.MaxSpan = 70000000000;
            }
        }

        /// <summary>
        /// Text of a span range (mHz), e.g. "100Hz-70MHz".
        /// </summary>
        public static object setSpanRange(UInt64 minSpan, UInt64 maxSpan)
        {
            return getFreqText(minSpan) + "-" + getFreqText(maxSpan);
        }

        private static string getFreqText(UInt64 freq)
        {
            // Dividing by 1000 turns mHz into Hz before the unit is chosen; the "0.###" format
            // keeps at most three decimals and drops trailing zeros.
            double hz = Convert.ToDouble(freq) / 1000;
            string unit = Unit.UnitConversion.ReturnPerfertUnitNew(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, hz);
            return Unit.UnitConversion.ReturnValueWithUnit(hz, unit).ToString("0.###") + unit;
        }

        /// <summary>
        /// Extra level offset (dB) of mode 0 by band. The span table's per-bucket offset (p2) and
        /// calData already hold the measured corrections, so no band adds more.
        /// </summary>
        public static int getAmplFromSpanBand(bool lowLowBand, UInt64 centerFreq, UInt64 spanFreq)
        {
            return 0;
        }

        /// <summary>
        /// Aux1 output code: one select bit per Aux1 entry after "Off" (index 0 gives 0).
        /// </summary>
        public static int getAaux1Value(int aux1Index)
        {
            // Example: index 1 gives 1 and index 5 gives 1 << 4 = 16; zero or a negative index
            // gives 0, so "Off" sets no bit.
            return aux1Index <= 0 ? 0 : 1 << (aux1Index - 1);
        }

        /// <summary>
        /// Halves step while width * step exceeds 65535, the most that Convert.ToUInt16 accepts,
        /// so a narrow span takes the finest step that a 16-bit group count or capture width holds.
        /// </summary>
        private static Int32 getStepWithin16Bits(int width, Int32 step)
        {
            // Example: width 2,048 with step 256 halves through 128, 64 and 32 (2,048 × 32 =
            // 65,536 is one too many) to 16, giving 32,768; width 512 with step 256 stops at 64,
            // also 32,768. The steps passed are powers of two, so each halving stays exact.
            while (width * step > UInt16.MaxValue)
            {
                step /= 2;
            }
            return step;
        }
        #endregion

        
        /// <summary>
        /// Most protocol fields are rebuilt from the SA settings on each call; inputs it reads but
        /// never sets include Protocol.CsiHeight, SweepTwoToOne.SpanThreshold, FftFir.FirIndex,
        /// FreqTime.divider, the hopping list and the SG Aux and clock indexes. With setRbw true
        /// RbwValue must already hold the wanted RBW in Hz; with it false the RBW is rebuilt from
        /// the span. LowLowBand is settled before getSpanRange reads it, RbwP1k before any
        /// getRbwCoff call, and RbwCoff before the level-offset tail uses it.
        /// </summary>
        public static void CalculateSAProtocolParam(BELTANIXDongleInfo _BELTANIXDongleInfo)
        {
            // p2 is added to AmplOffset and p1 and p3 are subtracted, all in dB. Only the low-low
            // DC path sets p1 (−4), only DC mode in modes 0, 6, 7 and 8 sets p3 (−3), and only the
            // span buckets above the low-low band set p2; every other path leaves them 0.
            double p1 = 0;
            double p2 = 0;
            double p3 = 0;

            _BELTANIXDongleInfo.SADongleParameter.Scope.IsFir = false;
            // Starting from a fixed word each call drops bits set by the previous call, such as
            // 0x100000 of the low-low DC path and 0x2000000 of the pulse trigger, so each bit set
            // below reflects only the current settings.
            _BELTANIXDongleInfo.Protocol.WorkingMode = 0x8000009;
            // ClockDiv 4 and Group 1 stand for every path that doesn't set them: modes 1 to 5 keep
            // both, and the low-low DC path reads ClockDiv 4 to make fclk four times the centre.
            _BELTANIXDongleInfo.Protocol.ClockDiv = 4;
            _BELTANIXDongleInfo.Protocol.Group = 1;
            // The filter flags start off; only the mode 0, 6, 7 and 8 path above the low-low band
            // turns RawFir back on, and Scope.IsFir stays false here.
            _BELTANIXDongleInfo.SADongleParameter.RawFir.FirEnable = false;
            // The test is inclusive, so a centre exactly at LowLowBandFreqThreshold counts as
            // low-low band. The flag is set here because both the mode 0 branch and getSpanRange
            // read it.
            if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq <= _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.LowLowBandFreqThreshold)
            {
                _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.LowLowBand = true;
            }
            else
            {
                _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.LowLowBand = false;
            }
            // All four sweep flags are cleared so that at most the one set by the mode branch
            // below is on afterwards.
            _BELTANIXDongleInfo.SADongleParameter.SweepTwoToOne.UseSweepTwoToOne = false;
            _BELTANIXDongleInfo.SADongleParameter.LogSweep.UseLogSweep = false;
            _BELTANIXDongleInfo.SADongleParameter.Hopping.UseHopping = false;
            _BELTANIXDongleInfo.SADongleParameter.FreqTime.UseFreqTime = false;
            if ((_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.mode == 0) || (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.mode == 7) || (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.mode == 6) || (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.mode == 8))
            {
                // The mask clears bits 0 to 2 and 4 to 7 and keeps bit 3 and bits 8 and up; from
                // 0x8000009 that leaves 0x8000008, and modes 0, 6, 7 and 8 add bit 0 back for
                // 0x8000009.
                _BELTANIXDongleInfo.Protocol.WorkingMode &= 0xFFFFFF08;
                _BELTANIXDongleInfo.Protocol.WorkingMode |= 1;
                _BELTANIXDongleInfo.SADongleParameter.SweepTwoToOne.UseSweepTwoToOne = false;
                _BELTANIXDongleInfo.SADongleParameter.Figure.SeriesAmount = 1;
            }
            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.mode == 1)
            {
                _BELTANIXDongleInfo.Protocol.WorkingMode &= 0xFFFFFF08;
                // 49 is 0x31, bits 0, 4 and 5, so modes 1 to 4 end with 0x8000039.
                _BELTANIXDongleInfo.Protocol.WorkingMode |= 49;
                _BELTANIXDongleInfo.SADongleParameter.SweepTwoToOne.UseSweepTwoToOne = true;
                // Mode 1 draws two series, the other sweep modes one; mode 5 and modes outside 0
                // to 8 keep whatever SeriesAmount held.
                _BELTANIXDongleInfo.SADongleParameter.Figure.SeriesAmount = 2;
            }
            else if ((_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.mode == 2) || (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.mode == 3))
            {
                _BELTANIXDongleInfo.Protocol.WorkingMode &= 0xFFFFFF08;
                _BELTANIXDongleInfo.Protocol.WorkingMode |= 49;
                _BELTANIXDongleInfo.SADongleParameter.LogSweep.UseLogSweep = true;
                _BELTANIXDongleInfo.SADongleParameter.Figure.SeriesAmount = 1;
            }
            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.mode == 4)
            {
                _BELTANIXDongleInfo.Protocol.WorkingMode &= 0xFFFFFF08;
                _BELTANIXDongleInfo.Protocol.WorkingMode |= 49;
                _BELTANIXDongleInfo.SADongleParameter.Hopping.UseHopping = true;
                _BELTANIXDongleInfo.SADongleParameter.Figure.SeriesAmount = 1;
            }
            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.mode == 5)
            {
                _BELTANIXDongleInfo.Protocol.WorkingMode &= 0xFFFFFF08;
                _BELTANIXDongleInfo.Protocol.WorkingMode |= 1;
                _BELTANIXDongleInfo.SADongleParameter.FreqTime.UseFreqTime = true;
            }

           
            // The same Attn is subtracted from AmplOffset at the end, so the offset falls by the
            // attenuation sent here.
            _BELTANIXDongleInfo.Protocol.StartAttnValue = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.Attn;
            // With automatic RBW it is 1% of the span in Hz, at most 1,000,000 Hz: span
            // 10,000,000,000 mHz gives 100,000 Hz and 200,000,000,000 mHz is capped from
            // 2,000,000. The span is converted to double first, so no digits are lost to integer
            // division.
            if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.setRbw == false)
            {
                _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwValue = Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq) / 1000 * 0.01;
                if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwValue > 1000000)
                {
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwValue = 1000000;
                }
                // Below 25 Hz the value is raised to 25 unless the centre is under 8,000,000 mHz
                // in DC mode: span 1,000,000 mHz gives 10 Hz, kept at 10 only in that DC case.
                if ((_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq >= 8000000) || (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.DCMode == false))
                {
                    if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwValue < 25)
                    {
                        _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwValue = 25;
                    }
                }
            }
            // FirIndex 1, 2 and 3 choose the window's RBW per hertz of clock (RbwP1k), its allowed
            // power range and LevelGapB; any other index leaves the values of the previous call,
            // which the getRbwValue and getRbwCoff calls below then use.
            if ((_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.mode == 0) || (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.mode == 7) || (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.mode==6) || (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.mode == 8)) 
            {
                if (_BELTANIXDongleInfo.SADongleParameter.FftFir.FirIndex == 1)
                {
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwP1k = 0.0017;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMin = 0.5;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMax = 1000;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.LevelGapB = 0;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.FftFir.FirIndex == 3)
                {
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwP1k = 0.00082;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMin = 0.5;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMax = 1000;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.LevelGapB = 3.867922345;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.FftFir.FirIndex == 2)
                {
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwP1k = 0.0018;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMin = 1;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMax = 1000;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.LevelGapB = 2.96125;
                }

                
                // DC mode makes p3 −3, which the "− p3" step later turns into +3 dB on AmplOffset.
                if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.DCMode)
                {
                    p3 = -3;
                }
                if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.LowLowBand == true)
                {
                    // DC mode below 8,000,000 mHz captures with a fixed 8-column width and a group
                    // count that grows as the span narrows, mixing at a quarter of fclk; bit 20
                    // (0x100000) marks this path in WorkingMode.
                    if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq < 8000000 && _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.DCMode)
                    {
                        _BELTANIXDongleInfo.Protocol.WorkingMode |= 0x100000;
                        _BELTANIXDongleInfo.SADongleParameter.CombinePoint = 64;
                        // Protocol.ClockFreq is fixed at 40,000,000, but every RBW, window and
                        // timing value in this branch is computed from fclk instead.
                        _BELTANIXDongleInfo.Protocol.ClockFreq = 40000000;
                        _BELTANIXDongleInfo.Protocol.CsiWidth = 8;
                        _BELTANIXDongleInfo.Protocol.Group = 512;
                        _BELTANIXDongleInfo.SADongleParameter.AttachmentPoints = 0;

                        // The same band as getSpanRange's DC MaxSpan: a 4,000,000 mHz centre gives
                        // 7,555,555.
                        UInt64 BandNew = (UInt64)(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq) * 2 * 68 / 72;

                        p1 = -4;

                        // The ladder doubles step each time the span halves relative to BandNew,
                        // up to 256. Example: BandNew 7,555,555 and span 1,000,000 fail the tests
                        // against 3,777,777 and 1,888,888 but pass 944,444, so step is 4.
                        Int32 step = 1;
                        if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq > (BandNew / 2))
                        {
                            step = 1;
                        }
                        else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq > (BandNew / 4))
                        {
                            step = 2;
                        }
                        else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq > (BandNew / 8))
                        {
                            step = 4;
                        }
                        else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq > (BandNew / 16))
                        {
                            step = 8;
                        }
                        else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq > (BandNew / 32))
                        {
                            step = 16;
                        }
                        else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq > (BandNew / 64))
                        {
                            step = 32;
                        }
                        else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq > (BandNew / 128))
                        {
                            step = 64;
                        }
                        else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq > (BandNew / 256))
                        {
                            step = 128;
                        }
                        else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq > (BandNew / 512))
                        {
                            step = 256;
                        }

                        // Group becomes 512 × the capped step, e.g. 2,048 for step 4 and 32,768
                        // for step 256 (capped to 64); getStepWithin16Bits keeps the product
                        // within what Convert.ToUInt16 accepts, which would otherwise throw
                        // OverflowException.
                        _BELTANIXDongleInfo.Protocol.Group = Convert.ToUInt16(_BELTANIXDongleInfo.Protocol.Group * getStepWithin16Bits(_BELTANIXDongleInfo.Protocol.Group, step));
                        
                        
                        // The FFT length equals the group count, so a narrower span gets a longer
                        // FFT and finer bins at the same fclk.
                        _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints = _BELTANIXDongleInfo.Protocol.Group;
                        _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.useSinCos = true;

                        // ClockDiv is 4 from the reset, so fclk is four times the centre in Hz:
                        // 4,000,000 mHz gives 16,000 Hz. The product is divided by 1000 as an
                        // integer before the conversion, dropping fractions of a hertz.
                        Double fclk = Convert.ToDouble(_BELTANIXDongleInfo.Protocol.ClockDiv * _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq / 1000);

                        // _IntOut trims each side of the middle half so that about N · span / fclk
                        // bins remain. Example N 2,048, span 1,000,000 mHz, fclk 16,000: 2,048 ×
                        // 1,000 / 16,000 = 128, (1,024 − 128) / 2 = 448, so the window runs from
                        // 512 + 448 = 960 to 1,536 − 448 = 1,088. SpanFreq / 1000 is integer
                        // division, so sub-hertz span is dropped.
                        Int32 _IntOut = Convert.ToInt32(Math.Floor((_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints / 2 - (_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints * (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq / 1000 / fclk))) / 2d));

                        _BELTANIXDongleInfo.SADongleParameter.Figure.StartPosition = (_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints / 4) + _IntOut;
                        _BELTANIXDongleInfo.SADongleParameter.Figure.EndPosition = (_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints * 3 / 4) - _IntOut;
                        // Protocol.StartFreq takes the centre, not the lower edge, here as in the
                        // other mode 0 paths.
                        _BELTANIXDongleInfo.Protocol.StartFreq = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq;

                        // MaxRbw is 20% of the span: 1,000,000 mHz allows 200 Hz. MinRbw is the
                        // window at its lowest power at width 128: 0.0017 × 16,000 × √0.5 ≈ 19.2
                        // Hz with FirIndex 1.
                        _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.MaxRbw = (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq) / 1000 * 0.2;
                        _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.MinRbw = getRbwValue
                        (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwP1k, fclk, 128, _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMin);
                        // Here k is N / 1024 rather than width / 128. Example: N 2,048 (k 2),
                        // automatic RBW 10 Hz and RbwP1k 0.0017 at 16,000 Hz give (10 × 2 / 27.2)²
                        // ≈ 0.54, above RbwCoffMin 0.5.
                        _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoff = getRbwCoff(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwP1k, fclk, Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints) / 1024, _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwValue);
                        // useSinCos was just set, so the single-period table is always rebuilt
                        // here; for a 4,000 Hz tone at 16,000 Hz it has 4 entries.
                        if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.useSinCos == true)
                        {
                            getCosSinFir(_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints + _BELTANIXDongleInfo.SADongleParameter.AttachmentPoints,
                                        fclk, (Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq)) / 1000, 1);
                        }
                        // RbwCoffDefault follows RbwCoff only with automatic RBW; with a user RBW
                        // it keeps the automatic value, so the mode 0 term 10·log10(RbwCoff /
                        // RbwCoffDefault) measures the change from it.
                        if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.setRbw == false)
                        {
                            _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffDefault = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoff;
                        }
                        // Example with N 2,048 at fclk 16,000 Hz: SyncInterval 2,048 / 16,000 =
                        // 0.128 s, MainInterval 1 / 16,000 = 62.5 µs, and SweepTime 62.5 µs ×
                        // 2,048 = 0.128 s. AttachmentPoints was zeroed above, so it adds nothing.
                        if (_BELTANIXDongleInfo.SADongleParameter.tempFlag == false)
                        {
                            _BELTANIXDongleInfo.Protocol.SyncInterval = getVtime(0, fclk, _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints +
                                                          _BELTANIXDongleInfo.SADongleParameter.AttachmentPoints);
                            _BELTANIXDongleInfo.Protocol.MainInterval = 1 / fclk;
                            _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SweepTime = _BELTANIXDongleInfo.Protocol.MainInterval * _BELTANIXDongleInfo.Protocol.Group;
                        }
                        else
                        {
                            // A user sweep time is spread over the groups: 0.256 s over 2,048
                            // groups gives 125 µs per group.
                            _BELTANIXDongleInfo.Protocol.MainInterval = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SweepTime / _BELTANIXDongleInfo.Protocol.Group;
                        }
                        

                    }
                    else
                    {
                        _BELTANIXDongleInfo.SADongleParameter.CombinePoint = 1;
                        // Outside DC mode the clock is a power-of-two multiple of the centre, and
                        // in every rung CsiWidth is 32 times ClockFreq / centre at or above
                        // 1,000,000,000 mHz and 16 times it below. Example: 3,000,000,000 mHz
                        // gives ClockFreq 3,000,000 × 8 × 4 = 96,000,000 Hz and CsiWidth 1,024.
                        if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq >= 1000000000)
                        {
                            if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq >= 18000000000)
                            {
                                _BELTANIXDongleInfo.Protocol.ClockFreq = Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq) * 1 * 4 / 1000;
                                _BELTANIXDongleInfo.Protocol.CsiWidth = 128;
                            }
                            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq >= 9000000000)
                            {
                                _BELTANIXDongleInfo.Protocol.ClockFreq = Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq) * 2 * 4 / 1000;
                                _BELTANIXDongleInfo.Protocol.CsiWidth = 256;
                            }
                            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq >= 4500000000)
                            {
                                _BELTANIXDongleInfo.Protocol.ClockFreq = Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq) * 4 * 4 / 1000;
                                _BELTANIXDongleInfo.Protocol.CsiWidth = 512;
                            }
                            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq >= 2250000000)
                            {
                                _BELTANIXDongleInfo.Protocol.ClockFreq = Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq) * 8 * 4 / 1000;
                                _BELTANIXDongleInfo.Protocol.CsiWidth = 1024;
                            }
                            else
                            {
                                _BELTANIXDongleInfo.Protocol.ClockFreq = Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq) * 16 * 4 / 1000;
                                _BELTANIXDongleInfo.Protocol.CsiWidth = 2048;
                            }

                            // Spans wider than band are clamped to it and the RBW reset to 1% of
                            // the clamped span, whatever setRbw says; SpanFreq / 1000 is integer
                            // division before the 0.01. Example: 3,000,000,000 mHz gives band
                            // 6,000,000,000 × 70 / 72 = 5,833,333,333.
                            UInt64 band = (UInt64)(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq) * 2 * 70 / 72;
                            if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq > band)
                            {
                                _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq = band;
                                _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwValue = (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq) / 1000 * 0.01;
                            }

                            // Same ladder as the DC branch: span 1,000,000,000 against band
                            // 5,833,333,333 first passes band / 8 ≈ 729,166,666, giving step 4 and
                            // CsiWidth 1,024 × 4 = 4,096.
                            Int32 step = 1;
                            if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq > (band / 2))
                            {
                                step = 1;
                            }
                            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq > (band / 4))
                            {
                                step = 2;
                            }
                            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq > (band / 8))
                            {
                                step = 4;
                            }
                            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq > (band / 16))
                            {
                                step = 8;
                            }
                            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq > (band / 32))
                            {
                                step = 16;
                            }
                            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq > (band / 64))
                            {
                                step = 32;
                            }
                            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq > (band / 128))
                            {
                                step = 64;
                            }
                            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq > (band / 256))
                            {
                                step = 128;
                            }
                            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq > (band / 512))
                            {
                                step = 256;
                            }

                            _BELTANIXDongleInfo.Protocol.CsiWidth = Convert.ToUInt16(_BELTANIXDongleInfo.Protocol.CsiWidth * getStepWithin16Bits(_BELTANIXDongleInfo.Protocol.CsiWidth, step));
                            _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.useSinCos = true;

                        }
                        else
                        {
                            _BELTANIXDongleInfo.Protocol.ClockDiv = 4;

                            // The rungs halve from 500,000,000 mHz down to 7,812,500; each lower
                            // rung doubles both the clock multiple and CsiWidth. Example:
                            // 100,000,000 mHz gives 100,000 × 16 × 4 = 6,400,000 Hz and CsiWidth
                            // 1,024.
                            if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq > 500000000)
                            {
                                _BELTANIXDongleInfo.Protocol.ClockFreq = Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq) * 2 * 4 / 1000;
                                _BELTANIXDongleInfo.Protocol.CsiWidth = 128;
                            }
                            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq > 250000000)
                            {
                                _BELTANIXDongleInfo.Protocol.ClockFreq = Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq) * 4 * 4 / 1000;
                                _BELTANIXDongleInfo.Protocol.CsiWidth = 256;
                            }
                            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq > 125000000)
                            {
                                _BELTANIXDongleInfo.Protocol.ClockFreq = Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq) * 8 * 4 / 1000;
                                _BELTANIXDongleInfo.Protocol.CsiWidth = 512;
                            }
                            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq > 62500000)
                            {
                                _BELTANIXDongleInfo.Protocol.ClockFreq = Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq) * 16 * 4 / 1000;
                                _BELTANIXDongleInfo.Protocol.CsiWidth = 1024;
                            }
                            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq > 31250000)
                            {
                                _BELTANIXDongleInfo.Protocol.ClockFreq = Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq) * 32 * 4 / 1000;
                                _BELTANIXDongleInfo.Protocol.CsiWidth = 2048;
                            }
                            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq > 15625000)
                            {
                                _BELTANIXDongleInfo.Protocol.ClockFreq = Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq) * 64 * 4 / 1000;
                                _BELTANIXDongleInfo.Protocol.CsiWidth = 4096;
                            }
                            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq > 7812500)
                            {
                                _BELTANIXDongleInfo.Protocol.ClockFreq = Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq) * 128 * 4 / 1000;
                                _BELTANIXDongleInfo.Protocol.CsiWidth = 8192;
                            }
                            else
                            {
                                _BELTANIXDongleInfo.Protocol.ClockFreq = Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq) * 256 * 4 / 1000;
                                _BELTANIXDongleInfo.Protocol.CsiWidth = 16384;
                            }

                            // Same band as getSpanRange's lower rule, ≈ 194,400,000 for a
                            // 100,000,000 mHz centre; a wider span is clamped to it and the RBW
                            // reset as above.
                            UInt64 band = Convert.ToUInt64((Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq * 2) / 1.028806584));
                            if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq > band)
                            {
                                _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq = band;
                                _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwValue = (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq) / 1000 * 0.01;
                            }

                            // Example: span 10,000,000 against band ≈ 194,400,000 passes band / 32
                            // ≈ 6,075,000 but not band / 16, so step is 16 and CsiWidth becomes
                            // 1,024 × 16 = 16,384.
                            Int32 step = 1;
                            if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq > (band / 2))
                            {
                                step = 1;
                            }
                            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq > (band / 4))
                            {
                                step = 2;
                            }
                            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq > (band / 8))
                            {
                                step = 4;
                            }
                            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq > (band / 16))
                            {
                                step = 8;
                            }
                            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq > (band / 32))
                            {
                                step = 16;
                            }
                            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq > (band / 64))
                            {
                                step = 32;
                            }
                            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq > (band / 128))
                            {
                                step = 64;
                            }
                            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq > (band / 256))
                            {
                                step = 128;
                            }
                            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq > (band / 512))
                            {
                                step = 256;
                            }

                            _BELTANIXDongleInfo.Protocol.CsiWidth = Convert.ToUInt16(_BELTANIXDongleInfo.Protocol.CsiWidth * getStepWithin16Bits(_BELTANIXDongleInfo.Protocol.CsiWidth, step));
                            _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.useSinCos = true;
                        }


                        _BELTANIXDongleInfo.Protocol.ClockFreq = _BELTANIXDongleInfo.Protocol.ClockFreq / 1;
                        // The window math matches the DC branch with ClockFreq in place of fclk.
                        // Example N 16,384, span 10,000,000 mHz and 6,400,000 Hz: 16,384 × 10,000
                        // / 6,400,000 = 25.6, Out = floor((8,192 − 25.6) / 2) = 4,083, so the
                        // window runs from 4,096 + 4,083 = 8,179 to 12,288 − 4,083 = 8,205.
                        _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints = _BELTANIXDongleInfo.Protocol.CsiWidth * _BELTANIXDongleInfo.Protocol.CsiHeight;
                        Int32 Out = Convert.ToInt32(Math.Floor((_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints / 2 - (_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints * (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq / 1000 / _BELTANIXDongleInfo.Protocol.ClockFreq))) / 2d));

                        _BELTANIXDongleInfo.SADongleParameter.Figure.StartPosition = (_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints / 4) + Out;
                        _BELTANIXDongleInfo.SADongleParameter.Figure.EndPosition = (_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints * 3 / 4) - Out;
                        _BELTANIXDongleInfo.Protocol.StartFreq = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq;

                        // Allowed RBW is 0.5% to 20% of the span: 10,000,000 mHz gives 50 to 2,000
                        // Hz.
                        _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.MaxRbw = (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq) / 1000 * 0.2;
                        _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.MinRbw = (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq) / 1000 * 0.005;
                        // RbwCoff is taken before the FIR padding below adds 8 columns, so the
                        // padding never enters k. Example: CsiWidth 16,384 (k 128), RBW 100 Hz and
                        // RbwP1k 0.0017 at 6,400,000 Hz give (100 × 128 / 10,880)² ≈ 1.38.
                        _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoff = getRbwCoff(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwP1k, _BELTANIXDongleInfo.Protocol.ClockFreq, _BELTANIXDongleInfo.Protocol.CsiWidth / 128, _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwValue);
                        // An enabled FIR adds 64 attachment points and 8 capture columns; the
                        // points lengthen the mixing table and both timing values below.
                        if (_BELTANIXDongleInfo.SADongleParameter.Fir.FirEnable)
                        {
                            _BELTANIXDongleInfo.SADongleParameter.AttachmentPoints = 64;
                            _BELTANIXDongleInfo.Protocol.CsiWidth = (UInt16)(_BELTANIXDongleInfo.Protocol.CsiWidth + 8);
                        }
                        else
                        {
                            _BELTANIXDongleInfo.SADongleParameter.AttachmentPoints = 0;
                        }

                        if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.useSinCos == true)
                        {
                            // Type 0 writes one entry per captured point, e.g. 16,384 + 64 =
                            // 16,448 entries with the FIR on.
                            getCosSinFir(_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints + _BELTANIXDongleInfo.SADongleParameter.AttachmentPoints,
                                        _BELTANIXDongleInfo.Protocol.ClockFreq, (Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq)) / 1000, 0);
                        }
                        if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.setRbw == false)
                        {
                            _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffDefault = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoff;
                        }
                        if (_BELTANIXDongleInfo.SADongleParameter.tempFlag == false)
                        {
                            // Example without FIR: 16,384 points at 6,400,000 Hz give SyncInterval
                            // 2.56 ms, and MainInterval 16,384 / 1,024 × 0.005 = 0.08 s; the count
                            // is converted to double first, so a count that is not a multiple of
                            // 1,024 keeps its fraction.
                            _BELTANIXDongleInfo.Protocol.SyncInterval = getVtime(0, _BELTANIXDongleInfo.Protocol.ClockFreq,
                                                      _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints + _BELTANIXDongleInfo.SADongleParameter.AttachmentPoints);
                            _BELTANIXDongleInfo.Protocol.MainInterval = Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints +
                                                         _BELTANIXDongleInfo.SADongleParameter.AttachmentPoints) / 1024 * 0.005;
                            _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SweepTime = _BELTANIXDongleInfo.Protocol.MainInterval;
                        }
                        else
                        {
                            _BELTANIXDongleInfo.Protocol.MainInterval = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SweepTime;
                        }
                        

                    }
                    // getSpanRange runs here and again at the end of the mode 0 branch; nothing
                    // between the two calls changes its inputs.
                    getSpanRange(_BELTANIXDongleInfo);
                }
                else
                {
                    // Above the low-low band the span picks a bucket with its ClockDiv, group
                    // count, Band and level offset p2, then a loop widens the capture until the
                    // window power reaches 1.
                    UInt64 Band = 0;
                    Double rbwCof = spanParam[_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanParamIndex];
                    _BELTANIXDongleInfo.Protocol.Group = 1;
                    _BELTANIXDongleInfo.SADongleParameter.CombinePoint = 1;
                    _BELTANIXDongleInfo.SADongleParameter.RawFir.FirEnable = true;

                  
                    // The search starts at 256 columns whatever the bucket; the loop below may
                    // double it, and the final CsiWidth is rescaled after the loop.
                    _BELTANIXDongleInfo.Protocol.CsiWidth = 256;
                    // Each bucket takes the first upper edge not below the span and sets Band to
                    // that edge × rbwCof. Example: a 150,000 mHz span falls in the 200,000 bucket:
                    // Band 880,000, Group 16, ClockDiv 256 and p2 −5.1 dB.
                    if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq <= 100000)
                    {
                        rbwCof = 4.4;
                        Band = Convert.ToUInt64(100000 * rbwCof);
                        _BELTANIXDongleInfo.Protocol.Group = 32;
                        _BELTANIXDongleInfo.Protocol.ClockDiv = 256;
                        p2 = -5.1;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq <= 200000)
                    {
                        rbwCof = 4.4;
                        Band = Convert.ToUInt64(200000 * rbwCof);
                        _BELTANIXDongleInfo.Protocol.Group = 16;
                        _BELTANIXDongleInfo.Protocol.ClockDiv = 256;
                        p2 = -5.1;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq <= 400000)
                    {
                        rbwCof = 4.4;
                        Band = Convert.ToUInt64(400000 * rbwCof);
                        _BELTANIXDongleInfo.Protocol.Group = 8;
                        _BELTANIXDongleInfo.Protocol.ClockDiv = 256;
                        p2 = -5.1;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq <= 799999)
                    {
                        rbwCof = 4.4;
                        Band = Convert.ToUInt64(800000 * rbwCof);
                        _BELTANIXDongleInfo.Protocol.Group = 4;
                        _BELTANIXDongleInfo.Protocol.ClockDiv = 256;
                        p2 = -5.1;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq <= 1600000)
                    {
                        // Spans from 800,000 up to 1,600,000 land here, since the bucket before
                        // stops at 799,999; this is the only bucket with rbwCof 8.8, giving Band
                        // 14,080,000.
                        rbwCof = 8.8;
                        Band = Convert.ToUInt64(1600000 * rbwCof);
                        _BELTANIXDongleInfo.Protocol.Group = 1;
                        _BELTANIXDongleInfo.Protocol.ClockDiv = 512;
                        p2 = -1.1;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq <= 3200000)
                    {
                        rbwCof = 4.4;
                        Band = Convert.ToUInt64(3200000 * rbwCof);
                        _BELTANIXDongleInfo.Protocol.Group = 1;
                        _BELTANIXDongleInfo.Protocol.ClockDiv = 512;
                        p2 = -1.1;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq <= 6400000)
                    {
                        rbwCof = 4.4;
                        Band = Convert.ToUInt64(6400000 * rbwCof);
                        _BELTANIXDongleInfo.Protocol.Group = 1;
                        _BELTANIXDongleInfo.Protocol.ClockDiv = 256;
                        p2 = -2.9;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq <= 12800000)
                    {
                        rbwCof = 4.4;
                        Band = Convert.ToUInt64(12800000 * rbwCof);
                        _BELTANIXDongleInfo.Protocol.Group = 1;
                        _BELTANIXDongleInfo.Protocol.ClockDiv = 128;
                        p2 = -2.1;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq <= 25600000)
                    {
                        rbwCof = 4.4;
                        Band = Convert.ToUInt64(25600000 * rbwCof);
                        _BELTANIXDongleInfo.Protocol.Group = 1;
                        _BELTANIXDongleInfo.Protocol.ClockDiv = 64;
                        p2 = -1.1;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq <= 51200000)
                    {
                        rbwCof = 4.4;
                        Band = Convert.ToUInt64(51200000 * rbwCof);
                        _BELTANIXDongleInfo.Protocol.Group = 1;
                        _BELTANIXDongleInfo.Protocol.ClockDiv = 32;
                        p2 = -1.1;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq <= 102400000)
                    {
                        rbwCof = 2.2;
                        Band = Convert.ToUInt64(102400000 * rbwCof);
                        _BELTANIXDongleInfo.Protocol.Group = 1;
                        _BELTANIXDongleInfo.Protocol.ClockDiv = 32;
                        p2 = -7.1;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq <= 204800000)
                    {
                        rbwCof = 1.1;
                        Band = Convert.ToUInt64(204800000 * rbwCof);
                        _BELTANIXDongleInfo.Protocol.Group = 1;
                        _BELTANIXDongleInfo.Protocol.ClockDiv = 32;
                        p2 = -13.1;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq <= 273437500)
                    {
                        // From here up to 35,000,000,000 the Move Spurs ratio stays in rbwCof:
                        // with 1.2 this bucket's Band is 273,437,500 × 1.2 = 328,125,000.
                        Band = Convert.ToUInt64(273437500 * rbwCof);
                        _BELTANIXDongleInfo.Protocol.Group = 1;
                        _BELTANIXDongleInfo.Protocol.ClockDiv = 32;
                        p2 = -9.1;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq <= 546875000)
                    {
                        Band = Convert.ToUInt64(546875000 * rbwCof);
                        _BELTANIXDongleInfo.Protocol.Group = 1;
                        _BELTANIXDongleInfo.Protocol.ClockDiv = 32;
                        p2 = -9.3;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq <= 1093750000)
                    {
                        Band = Convert.ToUInt64(1093750000 * rbwCof);
                        _BELTANIXDongleInfo.Protocol.Group = 1;
                        _BELTANIXDongleInfo.Protocol.ClockDiv = 32;
                        p2 = -10.1;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq <= 2187500000)
                    {
                        Band = Convert.ToUInt64(2187500000 * rbwCof);
                        _BELTANIXDongleInfo.Protocol.Group = 1;
                        _BELTANIXDongleInfo.Protocol.ClockDiv = 32;
                        p2 = -7.3;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq <= 4375000000)
                    {
                        Band = Convert.ToUInt64(4375000000 * rbwCof);
                        _BELTANIXDongleInfo.Protocol.Group = 1;
                        _BELTANIXDongleInfo.Protocol.ClockDiv = 32;
                        p2 = -8.1;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq <= 8750000000)
                    {
                        Band = Convert.ToUInt64(8750000000 * rbwCof);
                        _BELTANIXDongleInfo.Protocol.Group = 1;
                        _BELTANIXDongleInfo.Protocol.ClockDiv = 16;
                        p2 = -7.1;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq <= 17500000000)
                    {
                        Band = Convert.ToUInt64(17500000000 * rbwCof);
                        _BELTANIXDongleInfo.Protocol.Group = 1;
                        _BELTANIXDongleInfo.Protocol.ClockDiv = 8;
                        p2 = -6.7;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq <= 35000000000)
                    {
                        Band = Convert.ToUInt64(35000000000 * rbwCof);
                        _BELTANIXDongleInfo.Protocol.Group = 1;
                        _BELTANIXDongleInfo.Protocol.ClockDiv = 4;
                        // The two widest buckets turn the raw FIR off again, so firLength becomes
                        // 0 after the loop.
                        _BELTANIXDongleInfo.SADongleParameter.RawFir.FirEnable = false;
                        p2 = -5.5;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq <= 70000000000)
                    {
                        rbwCof = 1;
                        // The widest bucket uses its edge itself as Band, with rbwCof 1.
                        Band = Convert.ToUInt64(70000000000);
                        _BELTANIXDongleInfo.Protocol.Group = 1;
                        _BELTANIXDongleInfo.Protocol.ClockDiv = 4;
                        _BELTANIXDongleInfo.SADongleParameter.RawFir.FirEnable = false;
                        p2 = -5.9;
                    }
                    else
                    {
                        // Spans above 70,000,000,000 mHz leave at once: getSpanRange, AmplOffset,
                        // Aux, ClockIndex and the pulse bit keep their previous values, while
                        // fields set before this point keep the new ones.
                        return;
                    }

                    Int32 startPos = 0;
                    Int32 endPos = 0;
                    Int32 stageWidth = 0;
                    Int32 kTemp = 0;
                    Double spanRatio = 0;

                    Int32 group1 = 1;
                    Int32 clkdiv1 = 1;
                    // Each pass recomputes the window geometry, clock and window power from the
                    // current Group, ClockDiv and CsiWidth; when the power is below 1 it changes
                    // one of them, and the loop stops once the power reaches 1 or a limit triggers
                    // a break.
                    do
                    {
                        group1 = _BELTANIXDongleInfo.Protocol.Group;
                        clkdiv1 = _BELTANIXDongleInfo.Protocol.ClockDiv / 4;
                        _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints = _BELTANIXDongleInfo.Protocol.CsiWidth * _BELTANIXDongleInfo.Protocol.CsiHeight * _BELTANIXDongleInfo.Protocol.Group;
                        // The stage is the middle half of one group's bins less startPos (0.75% of
                        // them) at each end. Example N 4,096 (CsiWidth 256, CsiHeight 16, Group
                        // 1): startPos floor(30.72) = 30, endPos 1,054, kTemp 3,042 and stageWidth
                        // 1,988.
                        startPos = Convert.ToInt32(Math.Floor(0.015 * _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints / (group1 * 2)));
                        endPos = _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints / group1 / 4 + startPos;
                        kTemp = _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints / group1 * 3 / 4 - startPos;
                        stageWidth = kTemp - endPos;
                        // spanRatio is the share of one group's Band that the span fills, and the
                        // window keeps that share of stageWidth centred in the stage. Example:
                        // span 3,000,000 in the 3,200,000 bucket gives 3,000,000 / 14,080,000 ≈
                        // 0.213, so Start = 1,054 + 1,988 × 0.787 / 2 ≈ 1,836 and End ≈ 2,260,
                        // with Convert.ToInt32 rounding.
                        spanRatio = Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq) / (Convert.ToDouble(Band) / group1);
                        _BELTANIXDongleInfo.SADongleParameter.Figure.StartPosition = Convert.ToInt32(Convert.ToDouble(endPos) + Convert.ToDouble(stageWidth) * (1 - spanRatio) / 2);
                        _BELTANIXDongleInfo.SADongleParameter.Figure.EndPosition = Convert.ToInt32(Convert.ToDouble(kTemp) - Convert.ToDouble(stageWidth) * (1 - spanRatio) / 2);
                        _BELTANIXDongleInfo.Protocol.StartFreq = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq;
                        

                        // For Group 1 this makes stageWidth bins of ClockFreq / (clkdiv1 × N) each
                        // cover Band exactly. Example: 14,080 Hz × 128 × 4,096 / 1,988 ≈ 3,713,266
                        // Hz.
                        _BELTANIXDongleInfo.Protocol.ClockFreq = Convert.ToDouble(Band) * clkdiv1 * group1 * Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints) / Convert.ToDouble(stageWidth) / 1000;

                        // MinRbw here uses the undivided clock; for spans up to 200,000,000 it is
                        // replaced after the loop.
                        _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.MaxRbw = Math.Min((_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq) / 1000 * 0.2, 1000000);
                        _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.MinRbw = getRbwValue(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwP1k,
                          _BELTANIXDongleInfo.Protocol.ClockFreq, 128,
                            _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMin);
                        // The clock is divided by clkdiv1 × group1 and k is CsiWidth × Group / 128
                        // in integer division. Example: 3,713,266 / 128 ≈ 29,010 Hz and k 2 with
                        // automatic RBW 30 Hz give (60 / 49.32)² ≈ 1.48, so the loop ends after
                        // one pass.
                        _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoff = getRbwCoff(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwP1k,
                            _BELTANIXDongleInfo.Protocol.ClockFreq / (clkdiv1 * group1), _BELTANIXDongleInfo.Protocol.CsiWidth * _BELTANIXDongleInfo.Protocol.Group / 128, _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwValue);
                        // Doubling CsiWidth, alone or while halving ClockDiv, roughly quadruples
                        // RbwCoff: k doubles while ClockFreq / clkdiv1 barely moves, because
                        // ClockFreq halves along with clkdiv1.
                        if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoff < 1)
                        {
                            // Spans above 204,800,000 keep Group 1: CsiWidth doubles while
                            // CsiWidth × (ClockDiv / 4) is under 32,768, then each pass halves
                            // ClockDiv and doubles CsiWidth, holding that product at the cap.
                            if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq > 204800000)
                            {
                                // Spans above 204,800,000 leave the loop with RbwCoff still
                                // below 1 once ClockDiv / 4 is 1 and CsiWidth can grow no
                                // further; the values from the last pass stand.
                                if (_BELTANIXDongleInfo.Protocol.CsiWidth * (_BELTANIXDongleInfo.Protocol.ClockDiv / 4) < 32768)
                                {
                                    _BELTANIXDongleInfo.Protocol.CsiWidth *= 2;
                                }
                                else if (_BELTANIXDongleInfo.Protocol.ClockDiv / 4 == 1)
                                {
                                    break;
                                }
                                else
                                {
                                    _BELTANIXDongleInfo.Protocol.ClockDiv /= 2;
                                    _BELTANIXDongleInfo.Protocol.CsiWidth *= 2;
                                }
                            }
                            else
                            {
                                // With Group 1 the same two moves run first; once ClockDiv / 4 is
                                // 1 or CsiWidth is 32,768 the search restarts with four groups.
                                // Example from CsiWidth 256 and ClockDiv 512, whose product 256 ×
                                // 128 is already 32,768: seven trades reach ClockDiv 4 and
                                // CsiWidth 32,768, and the next short pass switches.
                                if (_BELTANIXDongleInfo.Protocol.Group == 1)
                                {
                                    if (_BELTANIXDongleInfo.Protocol.CsiWidth * (_BELTANIXDongleInfo.Protocol.ClockDiv / 4) < 32768)
                                    {
                                        _BELTANIXDongleInfo.Protocol.CsiWidth *= 2;
                                    }
                                    else if ((_BELTANIXDongleInfo.Protocol.ClockDiv / 4 == 1) || (_BELTANIXDongleInfo.Protocol.CsiWidth == 32768))
                                    {
                                        // The restart uses Group 4, ClockDiv 512 and CsiWidth
                                        // 1,024; from the next pass Group is above 1, so the else
                                        // branch takes over.
                                        _BELTANIXDongleInfo.Protocol.Group = 4;
                                        _BELTANIXDongleInfo.Protocol.ClockDiv = 512;
                                        _BELTANIXDongleInfo.Protocol.CsiWidth = 1024;
                                    }
                                    else
                                    {
                                        _BELTANIXDongleInfo.Protocol.ClockDiv /= 2;
                                        _BELTANIXDongleInfo.Protocol.CsiWidth *= 2;
                                    }
                                }
                                else
                                {
                                    // Group 128 is the last one tried: a pass that still finds
                                    // RbwCoff below 1 there leaves by this break. Before that,
                                    // ClockDiv is traded for width until ClockDiv / 4 is 1 or
                                    // CsiWidth is 16,384, and then Group doubles. Example from
                                    // Group 4, ClockDiv 512, CsiWidth 1,024: four trades reach
                                    // ClockDiv 32 and CsiWidth 16,384, then Group goes 8, 16, 32,
                                    // 64, 128.
                                    if (_BELTANIXDongleInfo.Protocol.Group > 64)
                                    {
                                        break;
                                    }
                                    if ((_BELTANIXDongleInfo.Protocol.ClockDiv / 4 == 1) || (_BELTANIXDongleInfo.Protocol.CsiWidth == 16384))
                                    {
                                        _BELTANIXDongleInfo.Protocol.Group *= 2;
                                    }
                                    else
                                    {
                                        _BELTANIXDongleInfo.Protocol.ClockDiv /= 2;
                                        _BELTANIXDongleInfo.Protocol.CsiWidth *= 2;
                                    }
                                }
                            }
                        }
                    }
                    while (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoff < 1);

                    // For spans up to 200,000,000 mHz the loop's MinRbw is replaced by 25 Hz; in
                    // the 3,000,000 example with FirIndex 1 that replaces ≈ 4,464 Hz.
                    if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq <= 200000000)
                    {
                        _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.MinRbw = 25;
                    }

                    _BELTANIXDongleInfo.SADongleParameter.CombinePoint = _BELTANIXDongleInfo.Protocol.Group;
                    // The raw FIR length follows ClockDiv / 4: 32 when it is under 32, four times
                    // it up to 128, and twice it above. Example: ClockDiv 512 gives 128 × 4 = 512,
                    // ClockDiv 128 gives 32 × 4 = 128 and ClockDiv 64 gives 32.
                    if (_BELTANIXDongleInfo.SADongleParameter.RawFir.FirEnable)
                    {
                        if (_BELTANIXDongleInfo.Protocol.ClockDiv / 4 < 32)
                        {
                            _BELTANIXDongleInfo.SADongleParameter.RawFir.firLength = 32;
                        }
                        else if (_BELTANIXDongleInfo.Protocol.ClockDiv / 4 > 128)
                        {
                            _BELTANIXDongleInfo.SADongleParameter.RawFir.firLength = (_BELTANIXDongleInfo.Protocol.ClockDiv / 4) * 2;
                        }
                        else
                        {
                            _BELTANIXDongleInfo.SADongleParameter.RawFir.firLength = (_BELTANIXDongleInfo.Protocol.ClockDiv / 4) * 4;
                        }
                    }
                    else
                    {
                        _BELTANIXDongleInfo.SADongleParameter.RawFir.firLength = 0;
                    }
                    // The final width multiplies in ClockDiv / 4 and adds firLength divided by
                    // CsiHeight. Example: CsiWidth 256, ClockDiv 512, firLength 512 and CsiHeight
                    // 16 give 256 × 128 + 32 = 32,800; Convert.ToUInt16 throws OverflowException
                    // above 65,535.
                    _BELTANIXDongleInfo.Protocol.CsiWidth = Convert.ToUInt16(Convert.ToInt32(_BELTANIXDongleInfo.Protocol.CsiWidth) * (_BELTANIXDongleInfo.Protocol.ClockDiv / 4) + (_BELTANIXDongleInfo.SADongleParameter.RawFir.firLength / _BELTANIXDongleInfo.Protocol.CsiHeight));

                    if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.setRbw == false)
                    {
                        _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffDefault = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoff;
                    }

                    // With several groups FFTCaculationPoints becomes the length of one group,
                    // e.g. 8,192 over 32 groups gives 256; with one group CombinePoint is already
                    // 1.
                    if (_BELTANIXDongleInfo.Protocol.Group == 1)
                    {
                        _BELTANIXDongleInfo.SADongleParameter.CombinePoint = 1;
                    }
                    else
                    {
                        _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints = _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints / _BELTANIXDongleInfo.SADongleParameter.CombinePoint;
                    }

                    if (_BELTANIXDongleInfo.SADongleParameter.tempFlag == false)
                    {
                        // SyncInterval is the time of N × (ClockDiv / 4) × CombinePoint samples at
                        // ClockFreq, which for several groups restores the count divided off
                        // above. Example: 4,096 × 128 × 1 = 524,288 samples at ≈ 3,713,266 Hz take
                        // ≈ 0.141 s.
                        _BELTANIXDongleInfo.Protocol.SyncInterval = getVtime(0, _BELTANIXDongleInfo.Protocol.ClockFreq, _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints * ((_BELTANIXDongleInfo.Protocol.ClockDiv / 4) * _BELTANIXDongleInfo.SADongleParameter.CombinePoint));

                        // MainInterval allows 0.005 s per 1,024 of the same samples, with the
                        // division done in integers before the conversion: 524,288 / 1,024 = 512
                        // gives 2.56 s. Several groups halve it.
                        _BELTANIXDongleInfo.Protocol.MainInterval = Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints * ((_BELTANIXDongleInfo.Protocol.ClockDiv / 4) * _BELTANIXDongleInfo.SADongleParameter.CombinePoint) / 1024) * 0.005;
                        if (_BELTANIXDongleInfo.Protocol.Group > 1)
                        {
                            _BELTANIXDongleInfo.Protocol.MainInterval = _BELTANIXDongleInfo.Protocol.MainInterval / 2;
                        }
                        if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.isDensity || _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.isWaterfall)
                        {
                            // Density and waterfall views get a longer interval: anything under
                            // 0.02 s becomes 0.03 s, while 0.02 to 0.03 s stays as is.
                            if (_BELTANIXDongleInfo.Protocol.MainInterval < 0.02)
                            {
                                _BELTANIXDongleInfo.Protocol.MainInterval = 0.03;
                            }
                        }
                        _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SweepTime = _BELTANIXDongleInfo.Protocol.MainInterval;

                    }
                    else
                    {
                        _BELTANIXDongleInfo.Protocol.MainInterval = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SweepTime;
                    }

                    
                }
                getSpanRange(_BELTANIXDongleInfo);
            }
            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.mode == 1)
            {              
                // Mode 1 splits the span into equal frames and sizes one capture per frame;
                // AttachmentPoints and the FIR are off in all the sweep modes 1 to 4.
                _BELTANIXDongleInfo.SADongleParameter.AttachmentPoints = 0;
                _BELTANIXDongleInfo.SADongleParameter.Fir.FirEnable = false;

                // The sweep modes allow no power below 1 for every FirIndex, unlike mode 0's 0.5;
                // other indexes keep the previous values.
                if (_BELTANIXDongleInfo.SADongleParameter.FftFir.FirIndex == 1)
                {
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwP1k = 0.0017;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMin = 1;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMax = 1000;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.FftFir.FirIndex == 3)
                {
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwP1k = 0.00082;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMin = 1;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMax = 1000;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.FftFir.FirIndex == 2)
                {
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwP1k = 0.0018;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMin = 1;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMax = 1000;
                }
                

                
                
                // pointsThreshold trims 21 bins off each end of a frame, and displayPointsRatio,
                // paired with CsiWidth in the ladder, sets the frame's share of the capture: N /
                // displayPointsRatio bins on each side of 3N / 8.
                Int32 pointsThreshold = 21;
                Int32 displayPointsRatio = 8;

                // The span is split into the fewest frames no wider than SpanThreshold, each
                // LargeStep wide by integer division. Example: span 1,000,000,000,000 with
                // SpanThreshold 300,000,000,000 gives ceil(3.33) = 4 frames of 250,000,000,000.
                _BELTANIXDongleInfo.SADongleParameter.SweepTwoToOne.FrameNumber = Convert.ToUInt16(Math.Ceiling(Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq) / Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.SweepTwoToOne.SpanThreshold)));
                _BELTANIXDongleInfo.SADongleParameter.SweepTwoToOne.LargeStep = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq / _BELTANIXDongleInfo.SADongleParameter.SweepTwoToOne.FrameNumber;
                // Each halving of LargeStep doubles CsiWidth and displayPointsRatio together, so
                // CsiWidth / displayPointsRatio is 16 at the start of the loop in every rung.
                if (_BELTANIXDongleInfo.SADongleParameter.SweepTwoToOne.LargeStep >= 4000000000)
                {
                    _BELTANIXDongleInfo.Protocol.CsiWidth = 128;
                    displayPointsRatio = 8;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.SweepTwoToOne.LargeStep >= 2000000000)
                {
                    _BELTANIXDongleInfo.Protocol.CsiWidth = 256;
                    displayPointsRatio = 16;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.SweepTwoToOne.LargeStep >= 1000000000)
                {
                    _BELTANIXDongleInfo.Protocol.CsiWidth = 512;
                    displayPointsRatio = 32;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.SweepTwoToOne.LargeStep >= 500000000)
                {
                    _BELTANIXDongleInfo.Protocol.CsiWidth = 1024;
                    displayPointsRatio = 64;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.SweepTwoToOne.LargeStep >= 250000000)
                {
                    _BELTANIXDongleInfo.Protocol.CsiWidth = 2048;
                    displayPointsRatio = 128;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.SweepTwoToOne.LargeStep >= 125000000)
                {
                    _BELTANIXDongleInfo.Protocol.CsiWidth = 4096;
                    displayPointsRatio = 256;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.SweepTwoToOne.LargeStep >= 62500000)
                {
                    _BELTANIXDongleInfo.Protocol.CsiWidth = 8192;
                    displayPointsRatio = 512;
                }
                else
                {
                    _BELTANIXDongleInfo.Protocol.CsiWidth = 16384;
                    displayPointsRatio = 1024;
                }
                
                do
                {                  
                    _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints = _BELTANIXDongleInfo.Protocol.CsiWidth * _BELTANIXDongleInfo.Protocol.CsiHeight;
                    // Points = 2N / displayPointsRatio − 42. Example with CsiHeight 8 and CsiWidth
                    // 128: N 1,024, start 384 − 128 + 21 = 277, end 491, so 214 points.
                    _BELTANIXDongleInfo.SADongleParameter.SweepTwoToOne.StartPosition = ((_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints * 3 / 8) - (_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints / displayPointsRatio)) + pointsThreshold;
                    Int32 endPos = ((_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints * 3 / 8) + (_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints / displayPointsRatio)) - pointsThreshold;
                    _BELTANIXDongleInfo.SADongleParameter.SweepTwoToOne.Points = endPos - _BELTANIXDongleInfo.SADongleParameter.SweepTwoToOne.StartPosition;
                    // ClockFreq is set so that Points bins of ClockFreq / N each cover LargeStep
                    // in Hz. Example: LargeStep 4,000,000,000 mHz and 214 of 1,024 points give
                    // 4,000,000 × 1,024 / 214 ≈ 19,140,187 Hz.
                    Double k = (Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.SweepTwoToOne.LargeStep) * Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints)) / Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.SweepTwoToOne.Points);
                    _BELTANIXDongleInfo.Protocol.ClockFreq = k / 1000;

                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.MaxRbw = Math.Min(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq / 1000 * 0.2, 1000000);
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.MinRbw = getRbwValue(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwP1k,
                    _BELTANIXDongleInfo.Protocol.ClockFreq, 128,
                     _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMin);

                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoff = getRbwCoff(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwP1k,
                         _BELTANIXDongleInfo.Protocol.ClockFreq, _BELTANIXDongleInfo.Protocol.CsiWidth / 128, _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwValue);

                    // Only CsiWidth grows, up to 16,384, with displayPointsRatio fixed, so Points
                    // roughly doubles per pass and the clock stays near LargeStep in Hz ×
                    // displayPointsRatio / 2. Continuing the example with RBW 10,000 Hz: width 128
                    // gives RbwCoff ≈ 0.094, 256 gives ≈ 0.456, and 512 (N 4,096, Points 982, ≈
                    // 16,684,318 Hz, k 4) gives ≈ 1.99, ending the loop.
                    if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoff < 1)
                    {
                        if (_BELTANIXDongleInfo.Protocol.CsiWidth == 16384)
                        {
                            break;
                        }
                        else
                        {
                            _BELTANIXDongleInfo.Protocol.CsiWidth *= 2;
                        }
                    }
                } while (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoff < 1);

                if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.setRbw == false)
                {
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffDefault = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoff;
                }
                if (_BELTANIXDongleInfo.SADongleParameter.tempFlag == false)
                {
                    // Example: N 4,096 gives 4 × 0.02 = 0.08 s, the division done in integers;
                    // SyncInterval is then max(4,096 / 16,684,318, 0.001) = 0.001 s.
                    _BELTANIXDongleInfo.Protocol.MainInterval = _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints / 1024 *0.02; //fft 20ms
                    _BELTANIXDongleInfo.Protocol.SyncInterval = getVtime(1, _BELTANIXDongleInfo.Protocol.ClockFreq, _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints);
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SweepTime = _BELTANIXDongleInfo.Protocol.MainInterval;
                }
                else
                {
                    _BELTANIXDongleInfo.Protocol.MainInterval = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SweepTime;
                }
                _BELTANIXDongleInfo.SADongleParameter.Figure.StartPosition = 0;
                // The figure runs over all frames end to end, e.g. 4 frames of 982 points span 0
                // to 3,927.
                _BELTANIXDongleInfo.SADongleParameter.Figure.EndPosition = _BELTANIXDongleInfo.SADongleParameter.SweepTwoToOne.FrameNumber * _BELTANIXDongleInfo.SADongleParameter.SweepTwoToOne.Points - 1;
                // SmallStep is one eighth of the sample rate in mHz: 16,684,318 Hz × 1,000 / 8 ≈
                // 2,085,539,750.
                _BELTANIXDongleInfo.SADongleParameter.SweepTwoToOne.SmallStep = Convert.ToUInt64(_BELTANIXDongleInfo.Protocol.ClockFreq * 1000 / 8);
                getSpanRange(_BELTANIXDongleInfo);


            }
            else if ((_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.mode == 2) || (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.mode == 3))
            {
                // Mode 2 sizes its frames from the last and widest of its ratio-R steps; mode 3
                // uses a fixed width and a 100-step ratio.
                _BELTANIXDongleInfo.SADongleParameter.AttachmentPoints = 0;
                _BELTANIXDongleInfo.SADongleParameter.Fir.FirEnable = false;

                if (_BELTANIXDongleInfo.SADongleParameter.FftFir.FirIndex == 1)
                {
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwP1k = 0.0017;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMin = 1;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMax = 1000;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.FftFir.FirIndex == 3)
                {
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwP1k = 0.00082;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMin = 1;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMax = 1000;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.FftFir.FirIndex == 2)
                {
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwP1k = 0.0018;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMin = 1;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMax = 1000;
                }


                if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.mode == 2)
                {
                    // start and stop are the span edges in mHz, using integer halving of the span.
                    UInt64 start = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq - _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq / 2;
                    UInt64 stop = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq + _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq / 2;

                    // stop / 1000000000 is UInt64 division, so stop is cut to whole multiples of
                    // 1,000,000,000 before the ratio. Example: stop 3,000,000,000,000 gives 3,000
                    // and R = 1 / (1 − 30 / 3,000) ≈ 1.0101, so 1 − 1 / R is exactly 0.01.
                    _BELTANIXDongleInfo.SADongleParameter.LogSweep.R = 1 / (1 - 30 / Convert.ToDouble(stop / 1000000000));

                    Double k1 = Convert.ToDouble(stop) / Convert.ToDouble(start);
                    Double k2 = Math.Log10(k1) / Math.Log10(_BELTANIXDongleInfo.SADongleParameter.LogSweep.R);
                    // n counts whole ratio-R steps from start to stop: with start
                    // 1,000,000,000,000 the ratio is 3 and log 3 / log 1.0101 ≈ 109.3, so n is
                    // 109.
                    Double n = Math.Floor(k2);

                    // EndStep is the width of the last whole step, start × Rⁿ × (1 − 1 / R):
                    // 1,000,000,000,000 × 2.9906 × 0.01 ≈ 29,906,000,000. It drives the frame size
                    // and MaxRbw below.
                    _BELTANIXDongleInfo.SADongleParameter.LogSweep.EndStep = start * (Math.Pow(_BELTANIXDongleInfo.SADongleParameter.LogSweep.R, n) - Math.Pow(_BELTANIXDongleInfo.SADongleParameter.LogSweep.R, n - 1));


                    Int32 pointsThreshold = 21;
                    Int32 displayPointsRatio = 8;

                    // The last step is split into the fewest frames no wider than SpanThreshold:
                    // with SpanThreshold 10,000,000,000 that is 3 frames of ≈ 9,969,000,000, which
                    // picks CsiWidth 128 in the ladder.
                    _BELTANIXDongleInfo.SADongleParameter.LogSweep.LargeStep = Convert.ToUInt64(_BELTANIXDongleInfo.SADongleParameter.LogSweep.EndStep /
                        (Convert.ToUInt16(Math.Ceiling(_BELTANIXDongleInfo.SADongleParameter.LogSweep.EndStep / Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.SweepTwoToOne.SpanThreshold)))));

                    if (_BELTANIXDongleInfo.SADongleParameter.LogSweep.LargeStep >= 4000000000)
                    {
                        _BELTANIXDongleInfo.Protocol.CsiWidth = 128;
                        displayPointsRatio = 8;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.LogSweep.LargeStep >= 2000000000)
                    {
                        _BELTANIXDongleInfo.Protocol.CsiWidth = 256;
                        displayPointsRatio = 16;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.LogSweep.LargeStep >= 1000000000)
                    {
                        _BELTANIXDongleInfo.Protocol.CsiWidth = 512;
                        displayPointsRatio = 32;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.LogSweep.LargeStep >= 500000000)
                    {
                        _BELTANIXDongleInfo.Protocol.CsiWidth = 1024;
                        displayPointsRatio = 64;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.LogSweep.LargeStep >= 250000000)
                    {
                        _BELTANIXDongleInfo.Protocol.CsiWidth = 2048;
                        displayPointsRatio = 128;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.LogSweep.LargeStep >= 125000000)
                    {
                        _BELTANIXDongleInfo.Protocol.CsiWidth = 4096;
                        displayPointsRatio = 256;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.LogSweep.LargeStep >= 62500000)
                    {
                        _BELTANIXDongleInfo.Protocol.CsiWidth = 8192;
                        displayPointsRatio = 512;
                    }
                    else
                    {
                        _BELTANIXDongleInfo.Protocol.CsiWidth = 16384;
                        displayPointsRatio = 1024;
                    }


                    do
                    {
                        _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints = _BELTANIXDongleInfo.Protocol.CsiWidth * _BELTANIXDongleInfo.Protocol.CsiHeight;
                        _BELTANIXDongleInfo.SADongleParameter.LogSweep.StartPosition = ((_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints * 3 / 8) - (_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints / displayPointsRatio)) + pointsThreshold;
                        Int32 endPos = ((_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints * 3 / 8) + (_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints / displayPointsRatio)) - pointsThreshold;
                        _BELTANIXDongleInfo.SADongleParameter.LogSweep.Points = endPos - _BELTANIXDongleInfo.SADongleParameter.LogSweep.StartPosition;
                        Double k = (Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.LogSweep.LargeStep) * Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints)) / Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.LogSweep.Points);
                        _BELTANIXDongleInfo.Protocol.ClockFreq = k / 1000;

                        // MaxRbw follows EndStep rather than the span: ≈ 29,906,000 Hz × 0.2 is
                        // capped to 1,000,000.
                        _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.MaxRbw =Math.Min(_BELTANIXDongleInfo.SADongleParameter.LogSweep.EndStep / 1000 *0.2, 1000000);                    
                         _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.MinRbw = getRbwValue(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwP1k,
                         _BELTANIXDongleInfo.Protocol.ClockFreq, 128,
                        _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMin);

                        _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoff = getRbwCoff(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwP1k,
                            _BELTANIXDongleInfo.Protocol.ClockFreq, _BELTANIXDongleInfo.Protocol.CsiWidth / 128, _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwValue);

                        if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoff < 1)
                        {
                            if (_BELTANIXDongleInfo.Protocol.CsiWidth == 16384)
                            {
                                break;
                            }
                            else
                            {
                                _BELTANIXDongleInfo.Protocol.CsiWidth *= 2;
                            }

                        }
                    } while (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoff < 1);
                    if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.setRbw == false)
                    {
                        _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffDefault = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoff;
                    }
                    if (_BELTANIXDongleInfo.SADongleParameter.tempFlag == false)
                    {
                        // Same integer division as mode 1: N 8,192 gives 8 × 0.1 = 0.8 s.
                        _BELTANIXDongleInfo.Protocol.MainInterval = _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints / 1024 * 0.1; //log 100ms
                        _BELTANIXDongleInfo.Protocol.SyncInterval = getVtime(1, _BELTANIXDongleInfo.Protocol.ClockFreq, _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints);
                        _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SweepTime = _BELTANIXDongleInfo.Protocol.MainInterval;

                    }
                    else
                    {
                        _BELTANIXDongleInfo.Protocol.MainInterval = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SweepTime;
                    }

                    // As in mode 1, SmallStep is one eighth of ClockFreq in mHz.
                    _BELTANIXDongleInfo.SADongleParameter.LogSweep.SmallStep = Convert.ToUInt64(_BELTANIXDongleInfo.Protocol.ClockFreq * 1000 / 8);
                }
                else
                {
                    // Mode 3 uses a fixed CsiWidth 8,192, runs no search loop, and leaves MinRbw,
                    // MaxRbw, the figure positions and SmallStep as they were.
                    _BELTANIXDongleInfo.Protocol.CsiWidth = 8192;
                    _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints = _BELTANIXDongleInfo.Protocol.CsiWidth * _BELTANIXDongleInfo.Protocol.CsiHeight;
                    // R is the hundredth root of StopFreq / StartFreq: a ratio of 100 gives 10^(2
                    // / 100) ≈ 1.0471, and 100 factors of R multiply back to 100.
                    _BELTANIXDongleInfo.SADongleParameter.LogSweep.R = Math.Pow(10, Math.Log10(Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.StopFreq) / Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.StartFreq)) / 100);
                    // The fixed power 8 lowers AmplOffset by 10·log10(8) ≈ 9.03 dB through
                    // sweepRbwCoffDefault.
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoff = 8;
                    if (_BELTANIXDongleInfo.SADongleParameter.tempFlag == false)
                    {
                        // Mode 3 timing is fixed rather than derived: 1 ms sync interval and 0.2 s
                        // main interval.
                        _BELTANIXDongleInfo.Protocol.SyncInterval = 0.001;
                        _BELTANIXDongleInfo.Protocol.MainInterval = 0.2;
                        _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SweepTime = _BELTANIXDongleInfo.Protocol.MainInterval;
                    }
                    else
                    {
                        _BELTANIXDongleInfo.Protocol.MainInterval = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SweepTime;
                    }
                }
            }
            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.mode == 4)
            {
                // Hopping sizes one frame per entry of Hopping.hopping, each as wide as the whole
                // span.
                _BELTANIXDongleInfo.SADongleParameter.AttachmentPoints = 0;
                _BELTANIXDongleInfo.SADongleParameter.Fir.FirEnable = false;

                if (_BELTANIXDongleInfo.SADongleParameter.FftFir.FirIndex == 1)
                {
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwP1k = 0.0017;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMin = 1;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMax = 1000;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.FftFir.FirIndex == 3)
                {
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwP1k = 0.00082;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMin = 1;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMax = 1000;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.FftFir.FirIndex == 2)
                {
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwP1k = 0.0018;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMin = 1;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMax = 1000;
                }

                Int32 pointsThreshold = 21;
                Int32 displayPointsRatio = 8;

                // The ladder matches modes 1 and 2 but reads the whole span, not a frame share:
                // span 1,000,000,000 picks CsiWidth 512.
                Double span = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq;
                if (span >= 4000000000)
                {
                    _BELTANIXDongleInfo.Protocol.CsiWidth = 128;
                    displayPointsRatio = 8;
                }
                else if (span >= 2000000000)
                {
                    _BELTANIXDongleInfo.Protocol.CsiWidth = 256;
                    displayPointsRatio = 16;
                }
                else if (span >= 1000000000)
                {
                    _BELTANIXDongleInfo.Protocol.CsiWidth = 512;
                    displayPointsRatio = 32;
                }
                else if (span >= 500000000)
                {
                    _BELTANIXDongleInfo.Protocol.CsiWidth = 1024;
                    displayPointsRatio = 64;
                }
                else if (span >= 250000000)
                {
                    _BELTANIXDongleInfo.Protocol.CsiWidth = 2048;
                    displayPointsRatio = 128;
                }
                else if (span >= 125000000)
                {
                    _BELTANIXDongleInfo.Protocol.CsiWidth = 4096;
                    displayPointsRatio = 256;
                }
                else if (span >= 62500000)
                {
                    _BELTANIXDongleInfo.Protocol.CsiWidth = 8192;
                    displayPointsRatio = 512;
                }
                else
                {
                    _BELTANIXDongleInfo.Protocol.CsiWidth = 16384;
                    displayPointsRatio = 1024;
                }

                
                do
                {
                    _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints = _BELTANIXDongleInfo.Protocol.CsiWidth * _BELTANIXDongleInfo.Protocol.CsiHeight;
                    _BELTANIXDongleInfo.SADongleParameter.Hopping.StartPosition = ((_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints * 3 / 8) - (_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints / displayPointsRatio)) + pointsThreshold;
                    Int32 endPos = ((_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints * 3 / 8) + (_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints / displayPointsRatio)) - pointsThreshold;
                    _BELTANIXDongleInfo.SADongleParameter.Hopping.Points = endPos - _BELTANIXDongleInfo.SADongleParameter.Hopping.StartPosition;
                    // As in mode 1, Points bins of ClockFreq / N cover the whole span in Hz.
                    Double k = (Convert.ToDouble(span) * Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints)) / Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.Hopping.Points);
                    _BELTANIXDongleInfo.Protocol.ClockFreq = k / 1000;

                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.MaxRbw = Math.Min(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq / 1000 * 0.2, 1000000);
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.MinRbw = getRbwValue(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwP1k,
                      _BELTANIXDongleInfo.Protocol.ClockFreq, 128,
                       _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMin);

                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoff = getRbwCoff(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwP1k,
                         _BELTANIXDongleInfo.Protocol.ClockFreq, _BELTANIXDongleInfo.Protocol.CsiWidth / 128, _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwValue);
                    // Same widening loop as mode 1, stopping at CsiWidth 16,384.
                    if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoff < 1)
                    {
                        if (_BELTANIXDongleInfo.Protocol.CsiWidth == 16384)
                        {
                            break;
                        }
                        else
                        {
                            _BELTANIXDongleInfo.Protocol.CsiWidth *= 2;
                        }

                    }
                } while (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoff < 1);
                if(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.setRbw==false)
                {
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffDefault = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoff;
                }
                if (_BELTANIXDongleInfo.SADongleParameter.tempFlag == false)
                {
                    _BELTANIXDongleInfo.Protocol.MainInterval = _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints / 1024 * 0.02;
                    // SyncInterval is a fixed 1 ms here rather than computed by getVtime.
                    _BELTANIXDongleInfo.Protocol.SyncInterval = 0.001;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SweepTime = _BELTANIXDongleInfo.Protocol.MainInterval;
                }
                else
                {
                    _BELTANIXDongleInfo.Protocol.MainInterval = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SweepTime;
                }

                _BELTANIXDongleInfo.SADongleParameter.Figure.StartPosition = 0;
                // One frame of Points per hop: 5 hops of 982 points give 0 to 4,909; an empty hop
                // list gives EndPosition −1.
                _BELTANIXDongleInfo.SADongleParameter.Figure.EndPosition = _BELTANIXDongleInfo.SADongleParameter.Hopping.hopping.Count * _BELTANIXDongleInfo.SADongleParameter.Hopping.Points - 1;

                // sp1 is one eighth of the sample rate in mHz, and each hop becomes a band 2 × sp1
                // wide: a hop at 100,000,000,000 with sp1 2,000,000,000 adds 98,000,000,000 and
                // 102,000,000,000.
                UInt64 sp1 = Convert.ToUInt64(_BELTANIXDongleInfo.Protocol.ClockFreq * 1000 / 8);

                _BELTANIXDongleInfo.SADongleParameter.Hopping.span = sp1 * 2;
                // The edge list is cleared and rebuilt each call, two entries per hop in list
                // order, so it holds twice the hop count.
                _BELTANIXDongleInfo.SADongleParameter.Hopping.sweepHopping.Clear();
                for(int i = 0; i < _BELTANIXDongleInfo.SADongleParameter.Hopping.hopping.Count; i++)
                {
                    _BELTANIXDongleInfo.SADongleParameter.Hopping.sweepHopping.Add(_BELTANIXDongleInfo.SADongleParameter.Hopping.hopping[i] - sp1);
                    _BELTANIXDongleInfo.SADongleParameter.Hopping.sweepHopping.Add(_BELTANIXDongleInfo.SADongleParameter.Hopping.hopping[i] + sp1);
                }               
            }
            else if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.mode == 5)
            {
                // The window constants match mode 0 (power from 0.5 for FirIndex 1 and 3, from 1
                // for 2), but no search loop follows; the RBW is clamped instead.
                if (_BELTANIXDongleInfo.SADongleParameter.FftFir.FirIndex == 1)
                {
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwP1k = 0.0017;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMin = 0.5;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMax = 1000;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.FftFir.FirIndex == 3)
                {
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwP1k = 0.00082;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMin = 0.5;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMax = 1000;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.FftFir.FirIndex == 2)
                {
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwP1k = 0.0018;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMin = 1;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffMax = 1000;
                }

                // p11 sets how much of the half FFT is displayed and p12 the RBW as a share of the
                // shown span; sizes 64, 128 and 256 have their own pair, every larger size the
                // defaults.
                Double p11 = 1.0285714285714285;
                Double p12 = 0.01;
                
                if (_BELTANIXDongleInfo.SADongleParameter.FreqTime.fftPointsIndex == 0)
                {
                    p11 = 1.309090909090909;
                    p12 = 0.0045;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.FreqTime.fftPointsIndex == 1)
                {
                    p11 = 1.2;
                    p12 = 0.0058;
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.FreqTime.fftPointsIndex == 2)
                {
                    p11 = 1.1076923076923078;
                    p12 = 0.0075;
                }


                // CsiWidth holds divider FFT lengths divided by CsiHeight: size 1,024, divider 8
                // and CsiHeight 8 give 1,024; Convert.ToUInt16 throws above 65,535.
                _BELTANIXDongleInfo.Protocol.CsiWidth = Convert.ToUInt16(Convert.ToInt32(FFTNumber[_BELTANIXDongleInfo.SADongleParameter.FreqTime.fftPointsIndex]) * _BELTANIXDongleInfo.SADongleParameter.FreqTime.divider / _BELTANIXDongleInfo.Protocol.CsiHeight);
                _BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints = Convert.ToInt32(FFTNumber[_BELTANIXDongleInfo.SADongleParameter.FreqTime.fftPointsIndex]);
                // displayPoints rounds (N / 2) / p11 half up: 512 / 1.0285714 ≈ 497.8 gives 498;
                // size 64 gives 32 / 1.309 ≈ 24.4, so 24.
                _BELTANIXDongleInfo.SADongleParameter.FreqTime.displayPoints = Convert.ToInt32(Math.Floor(Convert.ToDouble( Convert.ToInt32(FFTNumber[_BELTANIXDongleInfo.SADongleParameter.FreqTime.fftPointsIndex]) / 2) / p11 + 0.5));
                // The clock is 2 × span × 72 / 70 in Hz, computed in UInt64 so each division
                // truncates: span 10,000,000,000 mHz gives 1,440,000,000 / 70 = 20,571,428 Hz.
                _BELTANIXDongleInfo.Protocol.ClockFreq = 2 * (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq / 1000) * 72 / 70;

               
                // realSpan is clock / (2 × p11); with the default p11 the 72 / 70 factor cancels,
                // so 10,000,000,000 mHz comes back as ≈ 9,999,999.7, rounded to 10,000,000 Hz by
                // Convert.ToInt32.
                double _tempDouble = _BELTANIXDongleInfo.Protocol.ClockFreq / (p11 * 2);
                _BELTANIXDongleInfo.SADongleParameter.FreqTime.realSpan = Convert.ToInt32(_tempDouble);
                // timeStep is N / clock / 2: 1,024 / 20,571,428 / 2 ≈ 24.9 µs; totalTime spans 2 ×
                // divider − 2 such steps, e.g. 14 × 24.9 µs ≈ 348 µs for divider 8.
                _BELTANIXDongleInfo.SADongleParameter.FreqTime.timeStep = Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints) / _BELTANIXDongleInfo.Protocol.ClockFreq / 2;
                _BELTANIXDongleInfo.SADongleParameter.FreqTime.totalTime = _BELTANIXDongleInfo.SADongleParameter.FreqTime.timeStep * ((_BELTANIXDongleInfo.SADongleParameter.FreqTime.divider * 2) - 1 - 1);


                // The shown bins sit in the middle of the FFT: (1,024 − 498) / 2 = 263 to 761.
                _BELTANIXDongleInfo.SADongleParameter.FreqTime.startPos = (Convert.ToInt32(FFTNumber[_BELTANIXDongleInfo.SADongleParameter.FreqTime.fftPointsIndex])
                     - _BELTANIXDongleInfo.SADongleParameter.FreqTime.displayPoints) / 2;
                _BELTANIXDongleInfo.SADongleParameter.FreqTime.endPos = _BELTANIXDongleInfo.SADongleParameter.FreqTime.startPos + _BELTANIXDongleInfo.SADongleParameter.FreqTime.displayPoints;
                _BELTANIXDongleInfo.SADongleParameter.Figure.StartPosition = 0;
                _BELTANIXDongleInfo.SADongleParameter.Figure.EndPosition = _BELTANIXDongleInfo.SADongleParameter.FreqTime.displayPoints;
                _BELTANIXDongleInfo.Protocol.StartFreq = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq;

                // k_RS is half the FFT over 1,024 (0.5 for size 1,024) and qq = clock × RbwP1k /
                // k_RS is the RBW at window power 1: 20,571,428 × 0.0017 / 0.5 ≈ 69,943 Hz. RBW ≈
                // 9,999,999.7 × 0.01 ≈ 100,000 Hz.
                Double k_RS = Convert.ToDouble(Convert.ToInt32(FFTNumber[_BELTANIXDongleInfo.SADongleParameter.FreqTime.fftPointsIndex]) / 2) / 1024;
                Double RBW = _tempDouble * p12 / 1;
                Double qq = _BELTANIXDongleInfo.Protocol.ClockFreq * _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwP1k / k_RS;


                // k2 is the window power that gives RBW: (100,000 / 69,943)² ≈ 2.04.
                Double k1_rs = RBW / qq;

                Double k2 = k1_rs * k1_rs;

                // phasePoints = floor(498 × 0.01 / 0.5) = 9 for size 1,024 with the default p12.
                _BELTANIXDongleInfo.SADongleParameter.FreqTime.phasePoints = Convert.ToInt32(Math.Floor(_BELTANIXDongleInfo.SADongleParameter.FreqTime.displayPoints * (Double)p12 / k_RS));

                // RBW / √(k2 / c) reduces to qq × √c, so the limits are qq × √17 ≈ 288,382 Hz and
                // qq × √0.4 ≈ 44,236 Hz whatever p12 is; powers 0.4 to 17 are the allowed range.
                _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.MaxRbw = RBW / Math.Sqrt(k2 / 17);
                _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.MinRbw = RBW / Math.Sqrt(k2 / 0.4);

                // A new FFT size resets RbwValue once to the rounded default RBW and clears the
                // flag, so later calls keep whatever RbwValue then holds.
                if (_BELTANIXDongleInfo.SADongleParameter.FreqTime.setFftNumber == true)
                {
                    _BELTANIXDongleInfo.SADongleParameter.FreqTime.setFftNumber = false;
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwValue = Convert.ToInt32(RBW);
                }

                // Clamping with floor and ceil keeps RbwValue inside the limits, so RbwCoff stays
                // between about 0.4 and 17.
                if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwValue > _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.MaxRbw)
                {
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwValue = Math.Floor(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.MaxRbw);
                }
                if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwValue < _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.MinRbw)
                {
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwValue = Math.Ceiling(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.MinRbw);
                }
                // With k_RS as k this equals (RbwValue / qq)²: 100,000 Hz gives ≈ 2.04.
                _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoff = getRbwCoff(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwP1k,
                    _BELTANIXDongleInfo.Protocol.ClockFreq, k_RS, _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwValue);
                if (_BELTANIXDongleInfo.SADongleParameter.tempFlag == false)
                {
                    // Example size 1,024, divider 8, CsiHeight 8: SyncInterval 8,192 / 20,571,428
                    // ≈ 0.4 ms and MainInterval max(8 × 0.015, 0.04) = 0.12 s; the division by
                    // 1,024 is done in integers and 0.04 s is the floor.
                    _BELTANIXDongleInfo.Protocol.SyncInterval = getVtime(0, _BELTANIXDongleInfo.Protocol.ClockFreq, _BELTANIXDongleInfo.Protocol.CsiWidth * _BELTANIXDongleInfo.Protocol.CsiHeight);
                    _BELTANIXDongleInfo.Protocol.MainInterval = Math.Max(Convert.ToDouble(_BELTANIXDongleInfo.Protocol.CsiWidth * _BELTANIXDongleInfo.Protocol.CsiHeight / 1024) * 0.015, 0.04);
                    _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SweepTime = _BELTANIXDongleInfo.Protocol.MainInterval;

                }
                else
                {
                    _BELTANIXDongleInfo.Protocol.MainInterval = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SweepTime;
                }
            }

           

            // Mode 5 measures from a 64-point FFT and adds 20·log10(0.0625) ≈ −24.08 dB, so size
            // 1,024 gives 90 + 24.08 − 24.08 = 90 before the later terms; p2 stays 0 in this mode.
            if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.mode == 5)
            {
                _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.AmplOffset = 90 + 20 * Math.Log(_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints / 64, 10) + 20 * Math.Log(0.0625, 10) + p2;
            }
            else
            {
                // The other modes measure from 1,024 points: N 4,096 with p2 −1.1 gives 90 + 12.04
                // − 1.1 = 100.94.
                _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.AmplOffset = 90 + 20 * Math.Log(Convert.ToDouble(_BELTANIXDongleInfo.SADongleParameter.FFTCaculationPoints) / 1024, 10) + p2;
            }
            // Subtracting p1 and p3 adds their magnitudes: the low-low DC path gains 4 + 3 = 7 dB.
            _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.AmplOffset = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.AmplOffset - p1 - p3;
            _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.AmplOffset = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.AmplOffset + ((_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.mode == 0) ?
               (getAmplFromSpanBand(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.LowLowBand, _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq, _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.SpanFreq)) : (0));
            // Continuing the example, Attn 10 lowers 100.94 to 90.94.
            _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.AmplOffset = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.AmplOffset - _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.Attn;
            // The last term lowers the offset by the power ratio in dB: mode 0 with automatic RBW
            // has ratio 1 and loses nothing, while a mode 0 user RBW twice the automatic one gives
            // 4 times the power and ≈ −6.02 dB.
            _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.AmplOffset = _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.AmplOffset - 10 * Math.Log(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoff
         / ((_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.mode == 0) ? (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.RbwCoffDefault) : (sweepRbwCoffDefault)), 10);
            // Aux1 and Aux2 come from the signal-generator parameters; with the listed choices the
            // largest sum, 16 + 4 × 256 = 1,040, fits Convert.ToUInt16.
            _BELTANIXDongleInfo.Protocol.Aux = Convert.ToUInt16(getAaux1Value(_BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.Aux1Index) +
            256 * _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.Aux2Index);
            // Convert.ToByte throws OverflowException for an index outside 0 to 255.
            _BELTANIXDongleInfo.Protocol.ClockIndex = Convert.ToByte(_BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter.clockIndex);

            // Bit 25 (0x2000000) is set only while PulseTrigger is true; the reset at the start of
            // the method clears it again once PulseTrigger is false.
            if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.PulseTrigger == true)
            {
                _BELTANIXDongleInfo.Protocol.WorkingMode |= 0x2000000;
            }


            
        }

       
	}
}
