/*
 * Checks BELTANIXDongleFunction's static calculations on a BELTANIXDongleInfo built in code, with
 * no form or fixture. NewDongle fills defaults for a fixed serial number and port; each test
 * changes a few parameter fields, runs a Calculate method and reads the Protocol fields it wrote.
 * The calibration test works on the static calData table and resets it before and after. The
 * parameter-file test writes, reads and damages a temporary file.
 */
using System;
using System.IO;
using System.Linq;
using CallaZa;
using Xunit;

namespace DORMEVAN.Tests
{
    /// <summary>
    /// The BELTANIX parameter calculations as SendCommand runs them, the calibration file and the
    /// preset parameter file. Frequencies are milli-hertz (1 GHz = 1e12).
    /// </summary>
    public class BELTANIXDongleFunctionTests
    {
        private static BELTANIXDongleInfo NewDongle()
        {
            BELTANIXDongleInfo dongle = new BELTANIXDongleInfo();
            // The defaults include the 1 GHz centre (1e12 mHz) that the first SA assertions and
            // the damaged-file case check for.
            BELTANIXDongleFunction.SetDefaultValue(ref dongle, "CN61900001001", "/dev/ttyUSB0");
            return dongle;
        }

        [Fact]
        public void SA_parameters_follow_centre_span_and_RBW()
        {
            // FFT sweep: the centre is the start frequency, the automatic RBW is span / 1e5 (Hz),
            // and the capture grows until the window power reaches 1.
            BELTANIXDongleInfo dongle = NewDongle();
            SABaseParameterStruct sa = dongle.SADongleParameter.SABaseParameter;
            BELTANIXDongleFunction.CalculateSAProtocolParam(dongle);
            Assert.Equal(1000000000000UL, dongle.Protocol.StartFreq);
            Assert.Equal(0x8000009U, dongle.Protocol.WorkingMode);
            // Compared to 6 decimal places; RbwCoff, found by growing the capture, also becomes
            // the default coefficient.
            Assert.Equal(100000, sa.RbwValue, 6);
            Assert.True(sa.RbwCoff >= 1);
            Assert.Equal(sa.RbwCoff, sa.RbwCoffDefault);

            // Full span, stitched: 30 GHz frames of LargeStep, each Points wide, SmallStep from the
            // middle of the capture to the window.
            sa.CenterFreq = 3200000000000;
            // Span 6360000000000 mHz = 6.36 GHz divided by LargeStep 30000000000 mHz = 30 MHz
            // gives 212 frames.
            sa.SpanFreq = 6360000000000;
            sa.mode = 1;
            BELTANIXDongleFunction.CalculateSAProtocolParam(dongle);
            SweepTwoToOneStruct sweep = dongle.SADongleParameter.SweepTwoToOne;
            Assert.Equal(0x8000039U, dongle.Protocol.WorkingMode);
            Assert.Equal(212, sweep.FrameNumber);
            Assert.Equal(30000000000UL, sweep.LargeStep);
            // Points is 2N/8 − 42 for N FFT points, and EndPosition is the last index of
            // FrameNumber × Points values.
            Assert.Equal(2 * dongle.SADongleParameter.FFTCaculationPoints / 8 - 42, sweep.Points);
            Assert.Equal(sweep.FrameNumber * sweep.Points - 1, dongle.SADongleParameter.Figure.EndPosition);
            // ClockFreq × 1000 / 8, rounded by Convert.ToUInt64.
            Assert.Equal(Convert.ToUInt64(dongle.Protocol.ClockFreq * 1000 / 8), sweep.SmallStep);

            // DC mode below 8 kHz: a span just above the band's 1/512 takes the finest step that
            // the 16-bit group count holds.
            sa.mode = 0;
            sa.DCMode = true;
            sa.CenterFreq = 6000000;
            // Centre 6 kHz, span 30 Hz: 8 kHz / 512 = 15.625 Hz and 8 kHz / 256 = 31.25 Hz, so 30
            // Hz falls between them, and Group is 512 × 64 = 32768, within 16 bits.
            sa.SpanFreq = 30000;
            BELTANIXDongleFunction.CalculateSAProtocolParam(dongle);
            Assert.Equal(512 * 64, dongle.Protocol.Group);
        }

        [Fact]
        public void SG_parameters_for_single_frequency_sweep_and_pulse()
        {
            BELTANIXDongleInfo dongle = NewDongle();
            SGBaseParameterStruct sg = dongle.SGDongleParameter.SGBaseParameter;
            uint stepMask = (uint)CommonUIClass.TSGStepDefine.STEP_MASK;
            uint pulse = (uint)CommonUIClass.TSGWorkingModeDefine.TSG_PULSE;

            sg.StartFreq = 2400000000000;
            // Default single-frequency mode: one sweep point, STEP_1 in the step bits and the
            // pulse bit clear.
            BELTANIXDongleFunction.CalculateSGProtocolParam(dongle);
            Assert.Equal(2400000000000UL, dongle.Protocol.StartFreq);
            Assert.Equal(1U, dongle.Protocol.SweepingPoints);
            Assert.Equal((uint)CommonUIClass.TSGStepDefine.STEP_1, dongle.Protocol.WorkingMode & stepMask);
            Assert.Equal(0U, dongle.Protocol.WorkingMode & pulse);

            // Linear sweep 1.0 to 1.1 GHz in 1 MHz steps: 101 points.
            sg.SingleFreq = false;
            sg.SweepingFreq = true;
            sg.LinearSweeping = true;
            sg.StartFreq = 1000000000000;
            sg.StopFreq = 1100000000000;
            sg.StepFreq = 1000000000;
            sg.SetFreqStep = true;
            // CalculateSGFreq runs before the protocol calculation; (1.1 − 1.0 GHz) / 1 MHz + 1 =
            // 101 points, both ends included, with STEP_2_LIN in the step bits.
            BELTANIXDongleFunction.CalculateSGFreq(dongle);
            BELTANIXDongleFunction.CalculateSGProtocolParam(dongle);
            Assert.Equal(101U, dongle.Protocol.SweepingPoints);
            Assert.Equal(1000000000UL, dongle.Protocol.StepFreq);
            Assert.Equal((uint)CommonUIClass.TSGStepDefine.STEP_2_LIN, dongle.Protocol.WorkingMode & stepMask);

            // Pulse: 10 ms on after 10 ms delay in a 100 ms period; a pulse past the period is refused.
            sg.WithPulse = true;
            Assert.True(BELTANIXDongleFunction.IsPulseLegal(dongle));
            BELTANIXDongleFunction.CalculateSGProtocolParam(dongle);
            Assert.Equal(pulse, dongle.Protocol.WorkingMode & pulse);
            Assert.Equal(0.01, dongle.Protocol.SignalOnInterval, 9);
            // The off interval is period minus width: 0.1 − 0.01 = 0.09 s.
            Assert.Equal(0.09, dongle.Protocol.SignalOffInterval, 9);
            // Width 0.095 s plus the 0.01 s delay is 0.105 s, longer than the 0.1 s period.
            sg.PulseWidth = 0.095;
            Assert.False(BELTANIXDongleFunction.IsPulseLegal(dongle));
        }

        [Fact]
        public void AWG_parameters_for_a_sine_on_channel_1()
        {
            // Sine = prestored DDS output (0x31), unity gain 1024, offset code 100, and a 24-bit
            // tuning word for 20 MHz at 200 MHz (0.1 × 2^24 = 0x19999A).
            BELTANIXDongleInfo dongle = NewDongle();
            dongle.AWGDongleParameter.AwgParameterArray[0].Mode = 0;
            dongle.AWGDongleParameter.AwgParameterArray[0].Offset = 100;
            dongle.AWGDongleParameter.Freq = 20000000;
            dongle.AWGDongleParameter.Clock = 200000000;
            BELTANIXDongleFunction.CalculateAWGParam(dongle);
            Assert.Equal(0x31, dongle.Protocol.Ad9106Reg27 & 0xFF);
            // Gain 1024 shifted left by 4 gives 0x4000, and the offset 100 shifted the same way
            // gives 1600 in Reg25.
            Assert.Equal(0x4000, dongle.Protocol.Ad9106Reg35);
            Assert.Equal(100 << 4, dongle.Protocol.Ad9106Reg25);
            // The 24-bit word 0x19999A is split: its top 16 bits go to Reg3E and its low byte to
            // the top of Reg3F.
            Assert.Equal(0x1999, dongle.Protocol.Ad9106Reg3E);
            Assert.Equal(0x9A00, dongle.Protocol.Ad9106Reg3F);
            Assert.NotEqual(0U, dongle.Protocol.WorkingMode);
        }

        [Fact]
        public void Calibration_file_fills_rows_of_matching_lines_only()
        {
            BELTANIXDongleFunction.setCalFreqRef();
            // setCalFreqRef must give ascending frequencies.
            Assert.Equal(BELTANIXDongleFunction.calFreqRef.OrderBy(f => f), BELTANIXDongleFunction.calFreqRef);
            BELTANIXDongleFunction.resetCalibrationData();
            string file = Path.GetTempFileName();
            string full = string.Join(",", Enumerable.Range(0, BELTANIXDongleFunction.calFreqRef.Length).Select(i => (i * 0.5).ToString()));
            File.WriteAllLines(file, new[] { full, "1,2,3", full });
            BELTANIXDongleFunction.readToCalibrationData(file);
            File.Delete(file);
            // Column 77 holds 77 × 0.5 = 38.5 and column 3 holds 1.5.
            Assert.Equal(38.5, BELTANIXDongleFunction.calData[0, 77]);
            Assert.Equal(0, BELTANIXDongleFunction.calData[1, 77]);
            Assert.Equal(1.5, BELTANIXDongleFunction.calData[2, 3]);
            // calData is static, so it is zeroed again for whichever test reads it next.
            BELTANIXDongleFunction.resetCalibrationData();
        }

        [Fact]
        public void Parameter_file_round_trip_gives_the_settings_back()
        {
            BELTANIXDongleInfo saved = NewDongle();
            saved.SADongleParameter.SABaseParameter.CenterFreq = 2450000000000;
            saved.SADongleParameter.SABaseParameter.SpanFreq = 20000000000;
            saved.SADongleParameter.SABaseParameter.Attn = -20;
            saved.SGDongleParameter.SGBaseParameter.StartLevel = -12.25;
            saved.SGDongleParameter.SGBaseParameter.WithPulse = true;
            saved.AWGDongleParameter.AwgParameterArray[2].Mode = 8;
            string file = Path.GetTempFileName();
            BELTANIXDongleFunction.Write_Parameter_to_File(saved, file);

            BELTANIXDongleInfo loaded = NewDongle();
            Assert.True(BELTANIXDongleFunction.Read_Parameter_File(file, ref loaded));
            Assert.Equal(2450000000000UL, loaded.SADongleParameter.SABaseParameter.CenterFreq);
            // StartFreq is rebuilt from centre and span: 2.45 GHz − 20 MHz / 2 = 2.44 GHz.
            Assert.Equal(2440000000000UL, loaded.SADongleParameter.SABaseParameter.StartFreq);
            Assert.Equal(-20, loaded.SADongleParameter.SABaseParameter.Attn);
            Assert.Equal(-12.25, loaded.SGDongleParameter.SGBaseParameter.StartLevel);
            Assert.True(loaded.SGDongleParameter.SGBaseParameter.WithPulse);
            Assert.Equal(8, loaded.AWGDongleParameter.AwgParameterArray[2].Mode);

            // A damaged file gives the defaults back.
            File.WriteAllLines(file, File.ReadAllLines(file).Skip(1));
            Assert.False(BELTANIXDongleFunction.Read_Parameter_File(file, ref loaded));
            // The 1 GHz default centre shows that loaded was reset rather than left with the
            // values read before.
            Assert.Equal(1000000000000UL, loaded.SADongleParameter.SABaseParameter.CenterFreq);
            File.Delete(file);
        }
    }
}
