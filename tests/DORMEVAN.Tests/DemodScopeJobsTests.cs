using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace DORMEVAN.Tests
{
    /// <summary>
    /// Digital demodulation, scope mode and the trigger/AUX settings, through MainForm. Each job
    /// starts a second dongle stand-in of its own (a modulated tone, and a log of the config
    /// frames it receives) and connects that one.
    /// </summary>
    [Collection("MainForm")]
    public class DemodScopeJobsTests
    {
        private const string Port2 = "/dev/ttySD";
        private static readonly string Log2 = "/tmp/beltanix-dongle-" + Path.GetFileName(Port2) + ".log";
        private readonly MainFormFixture F;

        public DemodScopeJobsTests(MainFormFixture fixture)
        {
            F = fixture;
        }

        private CallaZa.SADongleParameterInfo SA
        {
            get { return F.Get<CallaZa.BELTANIXDongleInfo>("CurrentBELTANIXDongle").SADongleParameter; }
        }

        private void Key(int index)
        {
            F.Run(() => F.Get<Button[]>("btnFunction")[index].PerformClick());
        }

        /// <summary>
        /// Clicks the soft key with this caption and returns its value line afterwards.
        /// </summary>
        private string Soft(string caption)
        {
            Button key = F.Run(() => F.Get<Button[]>("btnSecondFunction").First(b => b.Visible && b.Text.Split('\r', '\n')[0] == caption));
            Assert.True(F.Run(() => key.Enabled), caption);
            F.Run(() => key.PerformClick());
            return F.Run(() => key.Text.Split('\r', '\n').Last());
        }

        /// <summary>
        /// Types a value into a text soft key and presses a unit key (0 GHz/s, 1 MHz/ms, 2 kHz/us, 3 Hz, 4 Enter).
        /// </summary>
        private void Type(string caption, string value, int unit)
        {
            Soft(caption);
            F.Run(() => { F.Get<TextBox>("txtInput").Text = value; F.Get<Button[]>("btnEnter")[unit].PerformClick(); });
        }

        /// <summary>
        /// Clicks a combo soft key, then its list, and picks the item.
        /// </summary>
        private void Pick(string caption, string item)
        {
            Soft(caption);
            F.Run(() =>
            {
                ComboBox combo = F.Get<ComboBox>("cboInput");
                F.Call("cboInput_Click", combo, EventArgs.Empty);
                combo.SelectedIndex = combo.Items.IndexOf(item);
            });
        }

        private TeeChart.ISeries Series(string chart, int index)
        {
            return F.Run(() => F.Get<AxTeeChart.AxTChart>(chart).Series(index));
        }

        private double[] Trace(int packages)
        {
            TeeChart.ISeries trace = Series("tchSpectralAnalysis", 2);
            for (int i = 0; i < packages; i++)
            {
                F.Run(() => trace.Clear());
                Assert.True(MainFormFixture.WaitFor(() => F.Run(() => trace.Count) > 100, 15000));
            }
            return F.Run(() => trace.YValues.ToArray());
        }

        /// <summary>
        /// Starts the second stand-in (tone, level -20 dB, options) and connects it in the slot.
        /// </summary>
        private void Start(int slot, string hz, string options)
        {
            Process.Start(new ProcessStartInfo("sh", MainFormFixture.Root + "/stubs/BELTANIXDongle/start.sh " + Port2 + " " + hz + " -20 --sn CN63900002001 --verbose " + options) { UseShellExecute = false }).WaitForExit();
            ComboBox combo = F.Get<ComboBox[]>("cboDeviceSerialNumber")[slot];
            Func<int> item = () => Math.Max(combo.Items.IndexOf(Port2.Substring(0, 10)), combo.Items.IndexOf("CN63900002"));
            Assert.True(MainFormFixture.WaitFor(() => F.Run(item) >= 0, 10000));
            F.Run(() => combo.SelectedIndex = item());
            Assert.True(MainFormFixture.WaitFor(() => F.Run(() => F.Get<Label[]>("lblDeviceStatus")[slot].Text) == "Connected", 10000), F.Run(() => F.Get<Label[]>("lblDeviceStatus")[0].Text));
        }

        /// <summary>
        /// Connects the fixture's stand-in again, ends the second one and waits until the program
        /// has seen its port go (it polls the ports every 3 s).
        /// </summary>
        private void Stop()
        {
            F.Connect(0);
            Process.Start("kill", File.ReadAllText("/tmp/beltanix-dongle-" + Path.GetFileName(Port2) + ".pid").Trim()).WaitForExit();
            Assert.True(MainFormFixture.WaitFor(() => F.Run(() => F.Get<System.Collections.Generic.List<CallaZa.BELTANIXDongleInfo>>("BELTANIXDongleList").All(d => d.ComPort != Port2)), 10000));
        }

        /// <summary>
        /// A tag of the last config frame the second stand-in received.
        /// </summary>
        private long Tag(int tag)
        {
            string line = File.ReadAllLines(Log2).Last(l => l.StartsWith("dongle: tags"));
            return long.Parse(Regex.Match(line, " " + tag.ToString("X2") + "=([0-9]+)").Groups[1].Value);
        }

        [Fact]
        public void Frequency_demod_calibrates_on_an_fsk_tone_and_fills_its_charts()
        {
            Start(0, "1000.02e6", "--mod fsk,9600,20000");
            try
            {
                Key(0);
                Soft("Digital Demod");
                Key(7);
                Type("Data Rate", "9.6", 2);
                Assert.Equal("9.6KHz", Soft("Data Rate"));
                // The range is kept within the CIC limits: 100 kHz gives the widest, 992 Hz.
                Type("Freq Range", "100", 2);
                Assert.Equal(992, SA.SADemodulation.CalSpan);
                Pick("Fir Mode", FIR.FirList[2]);
                Assert.Equal(2, SA.SADemodulation.Fir.mode);
                // Cal Frequency moves the centre onto the tone, 20 kHz above 1 GHz (mHz).
                Soft("Cal Frequency");
                Assert.True(MainFormFixture.WaitFor(() => Math.Abs(SA.SABaseParameter.CenterFreq / 1e3 - 1000.02e6) < 1e3, 20000), "centre " + SA.SABaseParameter.CenterFreq);
                Assert.Equal("On", Soft("Demod"));
                string[] charts = { "tchIQRawData", "tchIQPhaseShift", "tchPhaseTree", "tchConstellation", "tchEVM", "tchEye" };
                int[] series = { 1, 1, 0, 3, 0, 0 };
                for (int i = 0; i < charts.Length; i++)
                {
                    TeeChart.ISeries points = Series(charts[i], series[i]);
                    F.Run(() => points.Clear());
                    Pick("Chart", CallaZa.Demodulation.FreqChartName[i]);
                    Assert.True(MainFormFixture.WaitFor(() => F.Run(() => points.Count) > 0, 20000), charts[i]);
                }
                // Auto Freq Update corrects the frequency again on each tick of the constellation
                // chart's timer (20 s, shortened here): a capture config, then the demod one.
                F.Run(() => F.Get<AxTeeChart.AxTChart>("tchConstellation").TimerInterval = 2000);
                int frames = File.ReadAllLines(Log2).Count(l => l.StartsWith("dongle: tags"));
                Assert.Equal("On", Soft("Auto Freq Update"));
                Assert.True(MainFormFixture.WaitFor(() => File.ReadAllLines(Log2).Count(l => l.StartsWith("dongle: tags")) > frames + 1, 20000));
                Assert.Equal("Off", Soft("Auto Freq Update"));
                Assert.True(MainFormFixture.WaitFor(() => CallaZa.Demodulation.demodRun, 10000));
                Assert.InRange(SA.SABaseParameter.CenterFreq / 1e3, 1000.02e6 - 1e3, 1000.02e6 + 1e3);
                Assert.Empty(F.Errors);
            }
            finally
            {
                Stop();
            }
        }

        [Fact]
        public void Phase_demod_loads_a_pattern_file_and_shows_the_qpsk_constellation()
        {
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, new[] { "PatternI0,1", "PatternQ0,1", "PatternI1,-1", "PatternQ1,1", "PatternI2,-1", "PatternQ2,-1", "PatternI3,1", "PatternQ3,-1" });
            Start(0, "1000e6", "--mod psk,50000,0");
            try
            {
                Key(0);
                Soft("Digital Demod");
                Key(11);
                // "File" asks for the pattern file in a dialog.
                Button key = F.Run(() => F.Get<Button[]>("btnSecondFunction").First(b => b.Visible && b.Text == "File"));
                F.Run(() =>
                {
                    F.Form.BeginInvoke(new Action(() =>
                    {
                        Form dialog = Application.OpenForms.Cast<Form>().Last();
                        dialog.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                        ((Button)dialog.AcceptButton).PerformClick();
                    }));
                    key.PerformClick();
                });
                Assert.Equal(4, SA.SADemodulation.featurePoints.Count);
                Type("Data Rate", "50", 2);
                TeeChart.ISeries constellation = Series("tchConstellation", 3);
                F.Run(() => constellation.Clear());
                Assert.Equal("On", Soft("Demod"));
                Assert.True(MainFormFixture.WaitFor(() => F.Run(() => constellation.Count) > 0, 20000));
                // Each symbol lands on one of the pattern's four points (±1, ±1).
                double[] i = F.Run(() => constellation.XValues.ToArray()), q = F.Run(() => constellation.YValues.ToArray());
                Assert.True(i.Zip(q, (x, y) => Math.Abs(Math.Abs(x) - 1) < 0.3 && Math.Abs(Math.Abs(y) - 1) < 0.3).Count(near => near) > 0.9 * i.Length);
                Assert.Equal(4, i.Zip(q, (x, y) => Math.Sign(x) + 2 * Math.Sign(y)).Distinct().Count());
                Assert.Empty(F.Errors);
            }
            finally
            {
                Stop();
                File.Delete(file);
            }
        }

        [Fact]
        public void Scope_draws_the_time_trace_with_its_settings_and_am_pm_fm_demodulation()
        {
            // A 10.1 MHz tone, frequency modulated by 1 kHz with 50 kHz deviation.
            Start(2, "10.1e6", "--mod fm,1000,50000");
            try
            {
                Key(0);
                Soft("Scope Mode");
                double[] trace = Trace(1);
                Key(5);
                Type("time base", "20", 2);
                Key(9);
                Pick("Div", "50mV");
                double[] half = Trace(2);
                Assert.NotEqual(trace.Length, half.Length);
                Assert.InRange(half.Max() / trace.Max(), 0.4, 0.6);
                Key(13);
                Type("value", "100", 4);
                double[] moved = Trace(2);
                Assert.InRange(moved.Average() - half.Average(), 30, 45);
                Key(17);
                Type("min", "-500", 4);
                Type("max", "500", 4);
                Assert.Equal(500, F.Run(() => F.Get<AxTeeChart.AxTChart>("tchSpectralAnalysis").Axis.Left.Maximum));
                Key(19);
                Pick("probe", "1X");
                double[] probe = Trace(2);
                Assert.InRange(probe.Average() / moved.Average(), 8, 12);
                // AC coupling takes the AC x1 calibration offset, 50 ADC steps here.
                Pick("DC/AC", "AC");
                Type("AC x1_CAL", "50", 4);
                Assert.InRange(probe.Average() - Trace(2).Average(), 150, 230);
                // AM of the FM tone is flat, PM runs round the circle (the tone is 100 kHz off
                // the centre), FM swings with the modulation.
                Key(0);
                Soft("Analog Demod");
                Key(2);
                Soft("AM");
                double[] am = Trace(2);
                Assert.True(am.Max() - am.Min() < 0.1 * am.Average());
                Key(6);
                Soft("PM");
                Key(18);
                Pick("Slope", "Falling");
                Type("Start pos", "100", 4);
                Type("Threshold", "50", 4);
                Assert.Equal(new object[] { 1, 100, 50.0 }, new object[] { (int)SA.Scope.TriggerMode, SA.Scope.TriggerStartPosition, SA.Scope.TriggerThreshold });
                double[] pm = Trace(2);
                Assert.True(pm.Max() - pm.Min() > 300);
                // The falling trigger at 50 (PM's own is rising at 120) starts the trace where the
                // phase falls through 50.
                Assert.True(pm[0] <= 50, "first point " + pm[0]);
                Key(14);
                Soft("FM");
                double[] fm = Trace(2);
                Assert.True(fm.Max() - fm.Min() > 5 && fm.Average() < 0);
                // On the analyser from 200 ms each package adds one point: the points already
                // demodulated keep their values as the AM trace grows.
                Stop();
                Start(0, "1000.5e6", "");
                Key(0);
                Soft("Analog Demod");
                Key(3);
                Soft("AM");
                Type("Timebase (/DIV)", "1", 0);
                TeeChart.ISeries grow = Series("tchSpectralAnalysis", 2);
                Assert.True(MainFormFixture.WaitFor(() => F.Run(() => grow.Count) > 30 && F.Run(() => grow.Count) < 100, 15000));
                double[] early = F.Run(() => grow.YValues.Take(10).ToArray());
                Assert.True(MainFormFixture.WaitFor(() => F.Run(() => grow.Count) > 40, 15000));
                Assert.Equal(early, F.Run(() => grow.YValues.Take(10).ToArray()));
                Assert.Empty(F.Errors);
            }
            finally
            {
                Stop();
            }
        }

        [Fact]
        public void Trigger_source_and_mode_aux_outputs_and_clock_reach_the_config_frame()
        {
            Start(0, "1000.5e6", "");
            try
            {
                Key(14);
                Assert.Equal("On", Soft("Trigger"));
                Pick("Trigger Source", "External");
                Pick("Trigger Mode", "ADC Pulse");
                Key(18);
                Pick("Aux1", "Trig Out");
                Pick("Aux2", "CLK Out");
                Pick("CLK Freq", "100MHz");
                Assert.True(MainFormFixture.WaitFor(() => Tag(0x21) == 2, 10000));
                Assert.Equal(0x3000000, Tag(0x00) & 0x3000000);
                Assert.Equal(4, Tag(0x20));
                Assert.Equal(2 + 4 * 256, Tag(0x19));
                Key(14);
                Pick("Trigger Source", "Internal");
                Assert.Equal("Off", Soft("Trigger"));
                Assert.True(MainFormFixture.WaitFor(() => (Tag(0x00) & 0x3000000) == 0, 10000));
                Assert.Empty(F.Errors);
            }
            finally
            {
                Stop();
            }
        }
    }
}
