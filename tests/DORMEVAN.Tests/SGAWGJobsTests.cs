/*
 * Drives the main window through the signal-generator and waveform-generator jobs and checks what
 * reaches the connected dongle, what the info panel shows and what sits in the dongle's protocol
 * fields. Console output is redirected into a synchronized buffer per test. A step counts as sent
 * once another "Command ok" line appears there. The helpers reach private controls and fields by
 * name through the shared fixture and press keys on the window's thread via F.Run. Tests share one
 * window in the "MainForm" collection, so each one turns off the modes it switched on before it
 * ends.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CallaZa;
using CustomizeButtons;
using Xunit;

namespace DORMEVAN.Tests
{
    /// <summary>
    /// The signal-generator and waveform-generator jobs, from the main window against the dongle
    /// stand-in connected on the SG or AWG combo. A frame reaches the stand-in when its ack comes
    /// back ("Command ok" on the program's console for 0x90).
    /// </summary>
    [Collection("MainForm")]
    public class SGAWGJobsTests : IDisposable
    {
        private readonly MainFormFixture F;
        /// <summary>
        /// Captured in the field initializer, before the constructor redirects output, so Dispose
        /// can put the real console back.
        /// </summary>
        private readonly TextWriter console = Console.Out;
        private readonly StringWriter output = new StringWriter();
        /// <summary>
        /// TextWriter.Synchronized serializes every write on this wrapper's own lock, so Count
        /// takes the same lock to read the buffer without a write landing halfway.
        /// </summary>
        private readonly TextWriter synchronized;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with an empty buffer and
        /// its ack counts cover only its own output.
        /// </summary>
        public SGAWGJobsTests(MainFormFixture fixture)
        {
            F = fixture;
            synchronized = TextWriter.Synchronized(output);
            Console.SetOut(synchronized);
        }

        public void Dispose()
        {
            Console.SetOut(console);
        }

        /// <summary>
        /// Read afresh on each use, so it always reflects the dongle the window currently holds
        /// after a connect.
        /// </summary>
        private BELTANIXDongleInfo Dongle => F.Get<BELTANIXDongleInfo>("CurrentBELTANIXDongle");

        private SGBaseParameterStruct SG => Dongle.SGDongleParameter.SGBaseParameter;

        private int Count(string text)
        {
            string all;
            lock (synchronized)
            {
                all = output.ToString();
            }
            // Counts non-overlapping occurrences from how much the text shrinks when they are
            // removed: two "Command ok" (10 chars) remove 20 chars, giving 2.
            return (all.Length - all.Replace(text, "").Length) / text.Length;
        }

        /// <summary>
        /// Runs the action and waits until the stand-in has acknowledged one more 0x10 frame.
        /// </summary>
        private void Sent(Action action)
        {
            // The baseline is taken before the action, so an ack already in the buffer cannot
            // satisfy the wait.
            int acks = Count("Command ok");
            action();
            Assert.True(MainFormFixture.WaitFor(() => Count("Command ok") > acks, 5000));
        }

        /// <summary>
        /// F.Connect, first clearing the slot's combo when it still shows the stand-in from an
        /// earlier connection (picking the same item again raises no selection change).
        /// </summary>
        private void Connect(int slot)
        {
            // Skipped when the slot already reads "Connected"; otherwise the selection is cleared
            // so that re-selecting the dongle raises a selection change again.
            if (F.Run(() => F.Get<Label[]>("lblDeviceStatus")[slot].Text) != "Connected")
            {
                F.Run(() => F.Get<ComboBox[]>("cboDeviceSerialNumber")[slot].SelectedIndex = -1);
            }
            F.Connect(slot);
        }

        private void Key(int index)
        {
            F.Run(() => F.Get<Button[]>("btnFunction")[index].PerformClick());
        }

        /// <summary>
        /// Presses an enabled soft key; with a value, types it on the keypad and presses the unit
        /// key (0 GHz/s, 1 MHz/ms, 2 KHz/us, 3 Hz, 4 Enter).
        /// </summary>
        private void Soft(SecondFunctionButtonInfo key, string value = null, int unit = 4)
        {
            // Single throws unless exactly one enabled, visible soft key carries this ID, so the
            // right function page must already be open.
            F.Run(() => F.Get<Button[]>("btnSecondFunction").Single(b => b.Enabled && b.Visible && ((SecondFunctionButtonInfo)b.Tag).ID == key.ID).PerformClick());
            if (value != null)
            {
                Button[] keypad = F.Get<Button[]>("btnKey");
                // Cleared first so leftover input cannot prefix the typed value.
                F.Run(() => F.Get<TextBox>("txtInput").Text = string.Empty);
                foreach (char c in value)
                {
                    // Each character needs a keypad button with that exact text, including '-' and
                    // '.'; First throws otherwise.
                    F.Run(() => keypad.First(b => b.Text == c.ToString()).PerformClick());
                }
                // Confirms no key press was lost before the unit key commits the entry.
                Assert.Equal(value, F.Run(() => F.Get<TextBox>("txtInput").Text));
                F.Run(() => F.Get<Button[]>("btnEnter")[unit].PerformClick());
            }
        }

        /// <summary>
        /// From the tests' use: entries 0–2 hold the frequency fields, 3–5 amplitude, 6–8 pulse,
        /// and entry 9 the output mode text.
        /// </summary>
        private string[] Info()
        {
            Label[] info = F.Get<Label[]>("lblTSGInfoContent");
            return F.Run(() => info.Select(l => l.Text).ToArray());
        }

        /// <summary>
        /// The generator connected with its output on.
        /// </summary>
        private void Generator()
        {
            Connect(1);
            // The power key toggles the output, so it is pressed only when the output is off;
            // otherwise it would switch it off.
            if (!SG.PowerOn)
            {
                Sent(() => F.Run(() => F.Get<Button[]>("btnSystem")[6].PerformClick()));
            }
        }

        [Fact]
        public void Single_frequency_output_is_sent_shown_and_switched_off_by_the_power_key()
        {
            Generator();
            Key(0);
            Soft(SecondFunctionButtonsDefine.SGModeSecondFunctionButtons[0]);
            Key(4);
            // Unit key 0 makes "2.4" read as GHz; the asserted StartFreq shows frequencies are
            // kept in thousandths of a hertz: 2.4e9 Hz × 1000 = 2400000000000.
            Sent(() => Soft(SecondFunctionButtonsDefine.SGFrequencySecondFunctionButtons[0], "2.4", 0));
            Assert.Equal((uint)CommonUIClass.TSGStepDefine.STEP_1, Dongle.Protocol.WorkingMode & (uint)CommonUIClass.TSGStepDefine.STEP_MASK);
            Assert.Equal(2400000000000UL, Dongle.Protocol.StartFreq);
            Assert.Equal(new[] { "2400MHz", "---", "---" }, Info().Take(3));
            Assert.Equal("Single freq output", Info()[9]);
            // The same system key pressed again now switches the output off, leaving the generator
            // off for the next test.
            Sent(() => F.Run(() => F.Get<Button[]>("btnSystem")[6].PerformClick()));
            Assert.False(SG.PowerOn);
            Assert.Empty(F.Errors);
        }

        [Fact]
        public void Linear_sweep_takes_start_stop_and_step_or_points()
        {
            Generator();
            Key(0);
            Soft(SecondFunctionButtonsDefine.SGModeSecondFunctionButtons[1]);
            Key(4);
            Soft(SecondFunctionButtonsDefine.SGFrequencySecondFunctionButtons[0], "1", 0);
            Soft(SecondFunctionButtonsDefine.SGFrequencySecondFunctionButtons[1], "1.5", 0);
            Soft(SecondFunctionButtonsDefine.SGFrequencySecondFunctionButtons[2], "10", 1);
            Sent(() => Soft(SecondFunctionButtonsDefine.SGFrequencySecondFunctionButtons[6]));
            Assert.Equal((uint)CommonUIClass.TSGStepDefine.STEP_2_LIN, Dongle.Protocol.WorkingMode & (uint)CommonUIClass.TSGStepDefine.STEP_MASK);
            // Start 1 GHz, stop 1.5 GHz, step 10 MHz gives (1500 − 1000) / 10 + 1 = 51 points; the
            // step is 10e6 Hz × 1000 = 10000000000.
            Assert.Equal(new object[] { 1000000000000UL, 10000000000UL, 51U }, new object[] { Dongle.Protocol.StartFreq, Dongle.Protocol.StepFreq, Dongle.Protocol.SweepingPoints });
            Assert.Equal(new[] { "1000MHz", "1500MHz", "10MHz" }, Info().Take(3));
            Assert.Equal("Linear Sweeping freq output", Info()[9]);
            // The point count entered last gives the step.
            Soft(SecondFunctionButtonsDefine.SGFrequencySecondFunctionButtons[3], "11");
            Sent(() => Soft(SecondFunctionButtonsDefine.SGFrequencySecondFunctionButtons[6]));
            // With 11 points over 500 MHz the step becomes 500 / (11 − 1) = 50 MHz, stored as
            // 50000000000.
            Assert.Equal(new object[] { 50000000000UL, 11U }, new object[] { Dongle.Protocol.StepFreq, Dongle.Protocol.SweepingPoints });
            Assert.Empty(F.Errors);
        }

        [Fact]
        public void Log_sweep_sends_its_points_as_hopping_table_then_the_frame()
        {
            Generator();
            Key(0);
            Soft(SecondFunctionButtonsDefine.SGModeSecondFunctionButtons[1]);
            Key(4);
            Soft(SecondFunctionButtonsDefine.SGFrequencySecondFunctionButtons[0], "1", 0);
            Soft(SecondFunctionButtonsDefine.SGFrequencySecondFunctionButtons[1], "4", 0);
            Soft(SecondFunctionButtonsDefine.SGFrequencySecondFunctionButtons[3], "3");
            // Soft key 4 switches the sweep to logarithmic spacing; soft key 5 at the end switches
            // it back.
            Soft(SecondFunctionButtonsDefine.SGFrequencySecondFunctionButtons[4]);
            int tables = Count("rec:14");
            Sent(() => Soft(SecondFunctionButtonsDefine.SGFrequencySecondFunctionButtons[6]));
            // Three log-spaced points from 1 GHz to 4 GHz double each time: 1, 2 and 4 GHz.
            Assert.Equal(new ulong[] { 1000000000000, 2000000000000, 4000000000000 }, Dongle.SGDongleParameter.Hopping.hopping);
            // Taken against the count before the send, this needs at least two more "rec:14" lines
            // than before.
            Assert.True(Count("rec:14") >= tables + 2);
            Assert.Equal((uint)CommonUIClass.TSGStepDefine.STEP_3_HOP, Dongle.Protocol.WorkingMode & (uint)CommonUIClass.TSGStepDefine.STEP_MASK);
            Assert.Equal(3U, Dongle.Protocol.SweepingPoints);
            Assert.Equal(new[] { "1000MHz", "4000MHz", "3" }, Info().Take(3));
            Assert.Equal("Log Sweeping freq output", Info()[9]);
            Soft(SecondFunctionButtonsDefine.SGFrequencySecondFunctionButtons[5]);
            Assert.Empty(F.Errors);
        }

        [Fact]
        public void Hopping_file_goes_out_in_0x11_chunks_before_the_frame()
        {
            Generator();
            Key(0);
            Soft(SecondFunctionButtonsDefine.SGModeSecondFunctionButtons[2]);
            // Below the "Load File" dialog of the Hopping key: the file is read, then sent.
            string file = Path.Combine(Path.GetTempPath(), "sg-hopping.txt");
            // 70 lines of 1000, 1010, … 1690 MHz, each followed by a comma.
            File.WriteAllLines(file, Enumerable.Range(0, 70).Select(i => (1000 + 10 * i) + " MHz,"));
            // Called directly by name, which skips the file dialog the Hopping key would open.
            F.Call("ReadHoppingFileSG", file);
            Sent(() => F.Call("SendCommand"));
            Assert.Equal(70, Dongle.SGDongleParameter.Hopping.hopping.Count);
            // The last entry is 1000 + 10 × 69 = 1690 MHz, stored as 1690000000000.
            Assert.Equal(1690000000000UL, Dongle.SGDongleParameter.Hopping.hopping[69]);
            // A logged chunk index of 2 shows the 70 points went out in more than one chunk.
            Assert.True(Count("hopping index：2") > 0);
            Assert.Equal((uint)CommonUIClass.TSGStepDefine.STEP_3_HOP, Dongle.Protocol.WorkingMode & (uint)CommonUIClass.TSGStepDefine.STEP_MASK);
            Assert.Equal(new object[] { 1000000000000UL, 70U }, new object[] { Dongle.Protocol.StartFreq, Dongle.Protocol.SweepingPoints });
            Assert.Equal("Freq hopping output", Info()[9]);
            Assert.Empty(F.Errors);
        }

        [Fact]
        public void Pulse_is_sent_when_legal_and_refused_otherwise()
        {
            Generator();
            Key(0);
            Soft(SecondFunctionButtonsDefine.SGModeSecondFunctionButtons[0]);
            // The mode key toggles pulse, so it is pressed only when pulse is still off.
            if (!SG.WithPulse)
            {
                Sent(() => Soft(SecondFunctionButtonsDefine.SGModeSecondFunctionButtons[3]));
            }
            Key(8);
            // Unit key 1 reads these as milliseconds: period 10, width 2, delay 1, then a count of
            // 3 with Enter.
            Soft(SecondFunctionButtonsDefine.SGPulseSecondFunctionButtons[0], "10", 1);
            Soft(SecondFunctionButtonsDefine.SGPulseSecondFunctionButtons[1], "2", 1);
            Soft(SecondFunctionButtonsDefine.SGPulseSecondFunctionButtons[2], "1", 1);
            Soft(SecondFunctionButtonsDefine.SGPulseSecondFunctionButtons[3], "3");
            Sent(() => Soft(SecondFunctionButtonsDefine.SGPulseSecondFunctionButtons[4]));
            CallaZa.ProtocolStruct p = Dongle.Protocol;
            Assert.NotEqual(0U, p.WorkingMode & (uint)CommonUIClass.TSGWorkingModeDefine.TSG_PULSE);
            // Values are in seconds; the off time is period minus width, 10 − 2 = 8 ms. Rounding
            // to nine places drops the floating-point residue of the division.
            Assert.Equal(new double[] { 0.01, 0.002, 0.008, 0.001, 3 }, new double[] { p.MainInterval, p.SignalOnInterval, p.SignalOffInterval, p.SyncInterval, p.PulseNumber }.Select(v => Math.Round(v, 9)));
            Assert.Equal(new[] { "0.01", "0.002", "3" }, Info().Skip(6).Take(3));
            // A period of 1 ms leaves no room for 2 ms width: Send is refused and nothing goes out.
            Sent(() => Soft(SecondFunctionButtonsDefine.SGPulseSecondFunctionButtons[0], "1", 1));
            // Lets any ack still on its way arrive before the baseline is taken, so a late ack is
            // not read as a send.
            System.Threading.Thread.Sleep(1000);
            int acks = Count("Command ok");
            Soft(SecondFunctionButtonsDefine.SGPulseSecondFunctionButtons[4]);
            Assert.Equal("Pulse setting is wrong", F.Run(() => F.Get<Label>("lblMessage").Text));
            // Leaves time for a frame to arrive if one had been sent; the ack count must stay the
            // same.
            System.Threading.Thread.Sleep(500);
            Assert.Equal(acks, Count("Command ok"));
            Key(0);
            // Turns pulse off again so later tests start without it.
            Sent(() => Soft(SecondFunctionButtonsDefine.SGModeSecondFunctionButtons[3]));
            Assert.Empty(F.Errors);
        }

        [Fact]
        public void Level_sweep_takes_start_stop_and_step()
        {
            Generator();
            Key(0);
            // Mode key 4 toggles the flag checked here, so it is pressed only when the flag is
            // clear.
            if (!SG.AmplDemod)
            {
                Sent(() => Soft(SecondFunctionButtonsDefine.SGModeSecondFunctionButtons[4]));
            }
            Key(12);
            Soft(SecondFunctionButtonsDefine.SGAmplitudeSecondFunctionButtons[0], "-10");
            Soft(SecondFunctionButtonsDefine.SGAmplitudeSecondFunctionButtons[1], "-20");
            Soft(SecondFunctionButtonsDefine.SGAmplitudeSecondFunctionButtons[2], "2");
            Sent(() => Soft(SecondFunctionButtonsDefine.SGAmplitudeSecondFunctionButtons[5]));
            // The step takes the sweep's direction, −10 to −20 by 2 giving −2, and the points are
            // (−20 − (−10)) / −2 + 1 = 6.
            Assert.Equal(new double[] { -10, -2, 6 }, new double[] { Dongle.Protocol.StartAttnValue, Dongle.Protocol.AttnStep, Dongle.Protocol.AttnPoints });
            Assert.Equal(new[] { "-10dBm", "-20dBm", "-2dBm" }, Info().Skip(3).Take(3));
            Key(0);
            // Pressing the mode key again turns the level sweep off; the stop and step fields then
            // show "---".
            Sent(() => Soft(SecondFunctionButtonsDefine.SGModeSecondFunctionButtons[4]));
            Assert.Equal(new[] { "-10dBm", "---", "---" }, Info().Skip(3).Take(3));
            Assert.Empty(F.Errors);
        }

        /// <summary>
        /// The waveform generator connected, its channel chosen in the Channel key's list.
        /// </summary>
        private void WaveformGenerator(int channel)
        {
            Connect(3);
            Key(6);
            Soft(SecondFunctionButtonsDefine.AWGChannelSecondFunctionButtons[0]);
            F.Run(() =>
            {
                ComboBox list = F.Get<ComboBox>("cboInput");
                // ComboBox has no PerformClick, so the protected Control.OnClick is invoked by
                // reflection to raise its Click handler before the index is set.
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
                list.SelectedIndex = channel;
            });
            Assert.Equal(channel, Dongle.AWGDongleParameter.Channel);
        }

        [Fact]
        public void Each_waveform_key_sends_its_AD9106_waveform_selection()
        {
            WaveformGenerator(0);
            // Key -> WAV2_1CONFIG low byte: prestored DDS sine, sawtooth, pseudo-random, constant;
            // the same pulsed; RAM; DDS sine modulated by RAM.
            int[] keys = { 0, 4, 8, 12, 1, 5, 9, 13, 16, 17 };
            int[] config = { 0x31, 0x11, 0x21, 0x01, 0x32, 0x12, 0x22, 0x02, 0x00, 0x33 };
            for (int i = 0; i < keys.Length; i++)
            {
                Sent(() => Key(keys[i]));
                // The keys are pressed in table order, so the stored Mode must equal the loop
                // index.
                Assert.Equal(i, Dongle.AWGDongleParameter.AwgParameterArray[0].Mode);
                // Channel 0's selection is in the low byte of the register; channel 1's is in the
                // high byte.
                Assert.Equal(config[i], Dongle.Protocol.Ad9106Reg27 & 0xFF);
            }
            Assert.Empty(F.Errors);
        }

        [Fact]
        public void Channel_frequency_clock_gain_offset_and_constant_reach_the_AD9106_registers()
        {
            WaveformGenerator(1);
            // With channel 1 chosen, key 0 writes the prestored sine selection 0x31 into the high
            // byte.
            Sent(() => Key(0));
            Assert.Equal(0x31, Dongle.Protocol.Ad9106Reg27 >> 8);
            Key(2);
            Sent(() => Soft(SecondFunctionButtonsDefine.AWGFreqSecondFunctionButtons[0], "1", 1));
            Sent(() => Soft(SecondFunctionButtonsDefine.AWGFreqSecondFunctionButtons[1], "100", 1));
            // Tuning word 2^24 * 1 MHz / 100 MHz = 0x028F5C.
            Assert.Equal(new[] { 0x028F, 0x5C00 }, new int[] { Dongle.Protocol.Ad9106Reg3E, Dongle.Protocol.Ad9106Reg3F });
            Assert.Equal(100e6, Dongle.Protocol.ClockFreq);
            Key(10);
            Sent(() => Soft(SecondFunctionButtonsDefine.AWGGainSecondFunctionButtons[0], "-6"));
            Key(14);
            Sent(() => Soft(SecondFunctionButtonsDefine.AWGOffsetSecondFunctionButtons[0], "100"));
            Key(18);
            Sent(() => Soft(SecondFunctionButtonsDefine.AWGConstSecondFunctionButtons[0], "-200"));
            // DAC2: gain 1024 * 10^(-6/20) = 513, offset 100, constant -200, each in bits 15:4.
            Assert.Equal(new[] { 0x2010, 0x0640, 0xF380 }, new int[] { Dongle.Protocol.Ad9106Reg34, Dongle.Protocol.Ad9106Reg24, Dongle.Protocol.Ad9106Reg30 });
            Assert.Empty(F.Errors);
        }

        /// <summary>
        /// Below the "Load File" dialog of the Send IQ key: the pattern file is read, then chunk 0
        /// of 0x13 goes out and each ack sends the next.
        /// </summary>
        private void Load_Pattern(string text)
        {
            string file = Path.Combine(Path.GetTempPath(), "awg-pattern.txt");
            File.WriteAllText(file, text);
            // Cleared so the wait below cannot pass on a success message left by an earlier load.
            F.Run(() => F.Get<Label>("lblMessage").Text = string.Empty);
            F.Call("readAD9106SramDataFromFile", file);
            F.Run(() =>
            {
                // These private fields are set to what the Send IQ path would hold, 31 as the last
                // chunk index and 1 as the next to send, before chunk 0 is sent by hand.
                typeof(MainForm).GetField("packageTotalIndex", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(F.Form, (byte)31);
                typeof(MainForm).GetField("currentPackageIndex", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(F.Form, (byte)1);
                F.Call("sendAD9106SramPackage", (byte)31, (byte)0);
            });
            // The success message appears only after the ack-driven chunks have all gone out,
            // which can take up to ten seconds.
            Assert.True(MainFormFixture.WaitFor(() => F.Run(() => F.Get<Label>("lblMessage").Text) == "Load File successfully", 10000));
        }

        [Fact]
        public void Load_File_sends_the_RAM_pattern_in_32_chunks_and_keeps_a_malformed_file_up_to_its_bad_line()
        {
            WaveformGenerator(0);
            Key(3);
            // 128 lines holding 0, 32, … 4064.
            Load_Pattern(string.Join(Environment.NewLine, Enumerable.Range(0, 128).Select(i => (i * 32).ToString())));
            System.Collections.Generic.List<ushort> data = F.Get<System.Collections.Generic.List<ushort>>("ad9106SramData");
            Assert.Equal(4096, data.Count);
            // The last entry holds the last line's value, 127 × 32 = 4064.
            Assert.Equal(4064, data[4095]);
            // Parsing stops at "abc", so 300 never enters the data.
            Load_Pattern("100\n200\nabc\n300\n");
            data = F.Get<System.Collections.Generic.List<ushort>>("ad9106SramData");
            Assert.Equal(4096, data.Count);
            // The list is still 4096 long but holds only 100 and 200, in that order of first
            // appearance.
            Assert.Equal(new ushort[] { 100, 200 }, data.Distinct());
            Assert.Empty(F.Errors);
        }
    }
}
