using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CustomizeButtons;
using Xunit;

namespace DORMEVAN.Tests
{
    /// <summary>
    /// The spectrum analyser jobs (sweep modes, settings, run/stop, traces, density, waterfall)
    /// through MainForm's keys, against the dongle stand-in's tone.
    /// </summary>
    [Collection("MainForm")]
    public class SAJobsTests
    {
        private readonly MainFormFixture F;

        public SAJobsTests(MainFormFixture fixture)
        {
            F = fixture;
            if (F.Run(() => F.Get<Label[]>("lblDeviceStatus")[0].Text) != "Connected")
            {
                F.Connect(0);
            }
        }

        private CallaZa.BELTANIXDongleInfo Dongle
        {
            get { return F.Get<CallaZa.BELTANIXDongleInfo>("CurrentBELTANIXDongle"); }
        }

        private CallaZa.SABaseParameterStruct SA
        {
            get { return Dongle.SADongleParameter.SABaseParameter; }
        }

        private AxTeeChart.AxTChart Chart
        {
            get { return F.Get<AxTeeChart.AxTChart>("tchSpectralAnalysis"); }
        }

        /// <summary>
        /// Clicks the button of a MainForm button array with this caption (or system key tag),
        /// caption start, or soft-key ID.
        /// </summary>
        private void Click(string array, string text, string prefix = null, SecondFunctionButtonInfo key = null)
        {
            F.Run(() => F.Get<Button[]>(array).First(b => key != null ? b.Tag is SecondFunctionButtonInfo && ((SecondFunctionButtonInfo)b.Tag).ID == key.ID
                : prefix != null ? b.Text.StartsWith(prefix) : b.Text == text || Convert.ToString(b.Tag) == text).PerformClick());
        }

        private void Key(string function, SecondFunctionButtonInfo key)
        {
            Click("btnFunction", function);
            Click("btnSecondFunction", null, null, key);
        }

        /// <summary>
        /// Clears the input box with Back Space, types the characters on the keypad, presses the unit key.
        /// </summary>
        private void Type(string value, string unit)
        {
            TextBox input = F.Get<TextBox>("txtInput");
            while (F.Run(() => input.Text) != string.Empty)
            {
                Click("btnKey", "Back\r\nSpace");
            }
            foreach (char c in value)
            {
                Click("btnKey", c.ToString());
            }
            Click("btnEnter", null, unit);
        }

        /// <summary>
        /// Clicks the list box open and picks an item, as the mouse does.
        /// </summary>
        private void Choose(int index)
        {
            ComboBox list = F.Get<ComboBox>("cboInput");
            F.Run(() =>
            {
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
                list.SelectedIndex = index;
            });
        }

        /// <summary>
        /// Empties a series and waits until a new sweep is drawn on it; returns its values.
        /// </summary>
        private double[] NewTrace(int series = 2, int settle = 0)
        {
            F.Run(() => Chart.Series(series).Clear());
            Assert.True(MainFormFixture.WaitFor(() => F.Run(() => Chart.Series(series).Count > 0), 20000), "series " + series);
            Thread.Sleep(settle);
            return F.Run(() => Chart.Series(series).YValues.ToArray());
        }

        /// <summary>
        /// Frequency (Hz) of the trace's peak, the trace spreading blocks of equal width over
        /// centres[b] ± width / 2.
        /// </summary>
        private static double PeakHz(double[] trace, double width, params double[] centres)
        {
            int block = trace.Length / centres.Length, peak = Array.IndexOf(trace, trace.Max());
            return centres[peak / block] - width / 2 + (peak % block) * width / (block - 1);
        }

        [Fact]
        public void Each_SA_mode_sweeps_a_spectrum()
        {
            SecondFunctionButtonInfo[] modes = SecondFunctionButtonsDefine.SAModeSecondFunctionButtons;
            Key("Mode", modes[0]);
            double[] fft = NewTrace();
            Assert.Equal(Dongle.SADongleParameter.FFTCaculationPoints, fft.Length);
            // Stitched sweep: centre 1 GHz ± 5 MHz, sub-bands sent as a 0x11 hop table.
            Key("Mode", modes[1]);
            Assert.Equal(0x80u, Dongle.Protocol.WorkingMode & 0x80);
            Assert.InRange(PeakHz(NewTrace(2, 2000), 10e6, 1000e6), MainFormFixture.ToneHz - 100e3, MainFormFixture.ToneHz + 100e3);
            // Its start stays at 20 MHz or above: a centre at or below that is refused, and 25 MHz
            // narrows the span onto it.
            Key("Frequency", SecondFunctionButtonsDefine.SAFrequencySecondFunctionButtons[0]);
            Type("10", "MHz");
            Assert.Equal(1000000000000ul, SA.CenterFreq);
            Type("25", "MHz");
            Assert.Equal(20000000000ul, SA.StartFreq);
            // HB log sweep over 950..1050 MHz (span typed first, so start stays above 0).
            Key("Mode", modes[2]);
            Key("Span", SecondFunctionButtonsDefine.SASpanSecondFunctionButtons[1]);
            Type("100", "MHz");
            Key("Frequency", SecondFunctionButtonsDefine.SAFrequencySecondFunctionButtons[0]);
            Type("1000", "MHz");
            List<ulong> edges = Dongle.SADongleParameter.LogSweep.hopping;
            double[] log = NewTrace(2, 4000);
            Assert.Equal(edges.Count - 1, log.Length / 100);
            Assert.Equal(log.Length - 1, F.Run(() => Chart.Axis.Bottom.Maximum), 0);
            int slot = Array.IndexOf(log, log.Max()) / 100;
            Assert.InRange(MainFormFixture.ToneHz * 1000, edges[slot], edges[slot + 1]);
            // LB log sweep: 100 log segments of 150 kHz..30 MHz, one package each.
            Key("Mode", modes[3]);
            Assert.Equal(Dongle.SADongleParameter.LogSweep.FrameNumber * 100, NewTrace().Length);
            // Hopping: the file dialog picks a table of three hops.
            Hop("990MHz", "1000MHz", "1010MHz");
            Assert.InRange(PeakHz(NewTrace(2, 2000), 10e6, 990e6, 1000e6, 1010e6), MainFormFixture.ToneHz - 100e3, MainFormFixture.ToneHz + 100e3);
            // STFT: the 3-D chart fills.
            Key("Mode", modes[5]);
            AxTeeChart.AxTChart chart3d = F.Get<AxTeeChart.AxTChart>("tchWaterfall");
            F.Run(() => chart3d.Series(0).Clear());
            Assert.True(MainFormFixture.WaitFor(() => F.Run(() => chart3d.Series(0).Count) > 0, 20000));
            Key("Mode", modes[0]);
            Assert.Empty(F.Errors);
        }

        [Fact]
        public void Typed_settings_reach_the_dongle_and_the_chart_and_out_of_range_values_are_refused()
        {
            Key("Mode", SecondFunctionButtonsDefine.SAModeSecondFunctionButtons[0]);
            // Centre by keypad and unit key: the next config frame is tuned there.
            Key("Frequency", SecondFunctionButtonsDefine.SAFrequencySecondFunctionButtons[0]);
            Type("1002", "MHz");
            Assert.Equal(1002000000000ul, Dongle.Protocol.StartFreq);
            // An empty entry changes nothing; the arrow key and the knob step the last digit.
            Type("", "MHz");
            Assert.Equal(1002000000000ul, SA.CenterFreq);
            Key("Frequency", SecondFunctionButtonsDefine.SAFrequencySecondFunctionButtons[0]);
            Click("btnKey", "↑");
            Assert.Equal(1003000000000ul, Dongle.Protocol.StartFreq);
            DevComponents.Instrumentation.KnobControl knob = F.Get<DevComponents.Instrumentation.KnobControl>("knbControl");
            F.Run(() =>
            {
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(knob, new object[] { new MouseEventArgs(MouseButtons.None, 1, 0, 0, 0) });
                knob.Value = knob.Value + 2;
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(knob, new object[] { new MouseEventArgs(MouseButtons.None, 1, 0, 0, 0) });
            });
            Assert.Equal(1005000000000ul, Dongle.Protocol.StartFreq);
            // Start/stop more than 70 MHz apart: Send keeps 70 MHz.
            Key("Frequency", SecondFunctionButtonsDefine.SAFrequencySecondFunctionButtons[1]);
            Type("1000", "MHz");
            Key("Frequency", SecondFunctionButtonsDefine.SAFrequencySecondFunctionButtons[2]);
            Type("1100", "MHz");
            Click("btnSecondFunction", null, null, SecondFunctionButtonsDefine.SAFrequencySecondFunctionButtons[3]);
            Assert.Equal(70000000000ul, SA.SpanFreq);
            Assert.Equal(1035000000000ul, Dongle.Protocol.StartFreq);
            // RBW, sweep time, reference level (the left axis follows) and antenna factor.
            Key("RBW", SecondFunctionButtonsDefine.SAResolutionBandWidthSecondFunctionButtons[2]);
            // An RBW below 25 Hz is raised to 25; the capture grows as far as it can.
            Type("1", "Hz");
            Assert.Equal(25, SA.RbwValue);
            Assert.True(NewTrace().Length > 0);
            Key("RBW", SecondFunctionButtonsDefine.SAResolutionBandWidthSecondFunctionButtons[2]);
            Type("100", "KHz");
            Assert.Equal(100000, SA.RbwValue);
            // "Sweep T auto" switches to the typed sweep time (the Mode key above reset it).
            Key("Sweep Time", SecondFunctionButtonsDefine.SASweepTimeSecondFunctionButtons[2]);
            Key("Sweep Time", SecondFunctionButtonsDefine.SASweepTimeSecondFunctionButtons[0]);
            Type("50", "MHz");
            Assert.Equal(0.05, Dongle.Protocol.MainInterval, 6);
            Key("Amplitude", SecondFunctionButtonsDefine.SAAmplitudeSecondFunctionButtons[0]);
            Type("-10", "Enter");
            Assert.Equal(-10, F.Run(() => Chart.Axis.Left.Maximum));
            Key("Amplitude", SecondFunctionButtonsDefine.SAAmplitudeSecondFunctionButtons[2]);
            Type("3", "Enter");
            Assert.Equal(3, SA.AntennaFactor);
            // A 30 kHz span at 6 MHz, near the low band's narrowest, still sweeps.
            Key("Frequency", SecondFunctionButtonsDefine.SAFrequencySecondFunctionButtons[0]);
            Type("6", "MHz");
            Key("Span", SecondFunctionButtonsDefine.SASpanSecondFunctionButtons[1]);
            Type("30", "KHz");
            Assert.True(NewTrace().Length > 0);
            Assert.Empty(F.Errors);
        }

        [Fact]
        public void List_soft_keys_set_amplitude_unit_FIR_window_and_spurs_band()
        {
            Key("Mode", SecondFunctionButtonsDefine.SAModeSecondFunctionButtons[0]);
            Key("Amplitude", SecondFunctionButtonsDefine.SAAmplitudeSecondFunctionButtons[1]);
            Choose(1);
            Assert.Equal(1, SA.AmplitudeUnitIndex);
            Assert.Equal(SA.Attn + SA.AdditionalValueForUnit, F.Run(() => Chart.Axis.Left.Maximum));
            Key("RBW", SecondFunctionButtonsDefine.SAResolutionBandWidthSecondFunctionButtons[3]);
            Choose(2);
            Assert.Equal(3, Dongle.SADongleParameter.FftFir.FirIndex);
            Key("Span", SecondFunctionButtonsDefine.SASpanSecondFunctionButtons[3]);
            Choose(2);
            Assert.Equal(2, SA.SpanParamIndex);
            Assert.True(NewTrace().Length > 0);
            Assert.Empty(F.Errors);
        }

        [Fact]
        public void Run_single_and_power_system_keys()
        {
            Key("Mode", SecondFunctionButtonsDefine.SAModeSecondFunctionButtons[0]);
            Button run = F.Run(() => F.Get<Button[]>("btnSystem").Last());
            // Run off freezes the trace; Single draws one sweep; Run on resumes.
            Click("btnSystem", AllButtons.SystemButtonsDescription.Last());
            Assert.Equal("Run" + Environment.NewLine + "Off", F.Run(() => run.Text));
            F.Run(() => Chart.Series(2).Clear());
            Thread.Sleep(1500);
            Assert.Equal(0, F.Run(() => Chart.Series(2).Count));
            Click("btnSystem", AllButtons.SystemButtonsDescription[AllButtons.SystemButtonsDescription.Length - 2]);
            Assert.True(MainFormFixture.WaitFor(() => F.Run(() => Chart.Series(2).Count) > 0, 10000));
            Click("btnSystem", AllButtons.SystemButtonsDescription.Last());
            Assert.Equal("Run" + Environment.NewLine + "On", F.Run(() => run.Text));
            Assert.True(NewTrace().Length > 0);
            // Power toggles the generator output and sends the settings again.
            bool power = Dongle.SGDongleParameter.SGBaseParameter.PowerOn;
            Click("btnSystem", "Power");
            Assert.NotEqual(power, Dongle.SGDongleParameter.SGBaseParameter.PowerOn);
            Click("btnSystem", "Power");
            Assert.Equal(power, Dongle.SGDongleParameter.SGBaseParameter.PowerOn);
            Assert.True(NewTrace().Length > 0);
            Assert.Empty(F.Errors);
        }

        [Fact]
        public void Average_max_hold_density_and_waterfall_traces()
        {
            Key("Mode", SecondFunctionButtonsDefine.SAModeSecondFunctionButtons[0]);
            Click("btnAuxiliaryFuction", "Average");
            Click("btnAuxiliaryFuction", "Max");
            double[] average = NewTrace(3, 1000), max = NewTrace(4);
            Assert.True(max.Max() >= average.Max() && average.Max() - average.Min() > 20);
            Click("btnAuxiliaryFuction", "Average");
            Click("btnAuxiliaryFuction", "Max");
            Assert.False(F.Run(() => Chart.Series(3).Active || Chart.Series(4).Active));
            // Density and waterfall colour grids (series 1 and 8).
            Click("btnAuxiliaryFuction", "Density");
            Assert.True(SA.isDensity);
            Assert.True(NewTrace(1).Length > 0);
            Click("btnAuxiliaryFuction", "Density");
            Click("btnAuxiliaryFuction", "WaterFall");
            Assert.True(SA.isWaterfall);
            Assert.True(NewTrace(8).Length > 0);
            Click("btnAuxiliaryFuction", "WaterFall");
            Assert.True(F.Run(() => Chart.Series(2).Active));
            // A mode key with either grid shown brings the trace back with automatic labels.
            foreach (string grid in new[] { "Density", "WaterFall" })
            {
                Click("btnAuxiliaryFuction", grid);
                Key("Mode", SecondFunctionButtonsDefine.SAModeSecondFunctionButtons[0]);
                Assert.Equal(0, F.Run(() => Chart.Axis.Left.Labels.Count()));
            }
            Assert.Empty(F.Errors);
        }

        [Fact]
        public void A_mode_key_with_a_marker_or_the_occupied_bandwidth_on_starts_the_new_sweep()
        {
            SecondFunctionButtonInfo[] modes = SecondFunctionButtonsDefine.SAModeSecondFunctionButtons;
            Func<string, bool> shown = text => F.Run(() => Enumerable.Range(9, 20).Any(s => Chart.Series(s).asShape.Text.Count > 0 && Chart.Series(s).asShape.Text[0].StartsWith(text)));
            Key("Mode", modes[0]);
            Key("Marker", SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[1]);
            Key("Mode", modes[1]);
            Assert.True(NewTrace().Length > 0 && shown("Marker1"));
            Key("Marker", SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[1]);
            Key("Occupied Bandwidth", SecondFunctionButtonsDefine.OccupiedBandwidthSecondFunctionButtons[0]);
            Hop("999MHz", "1000.5MHz", "1002MHz");
            Assert.True(NewTrace().Length > 0);
            // The FFT sweep measures its own points, without turning OBW off and on.
            Key("Mode", modes[0]);
            Assert.True(MainFormFixture.WaitFor(() => shown("OBW: ") && SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.Coordinate[0] >= Dongle.SADongleParameter.Figure.StartPosition, 15000));
            Key("Occupied Bandwidth", SecondFunctionButtonsDefine.OccupiedBandwidthSecondFunctionButtons[0]);
            Assert.Empty(F.Errors);
        }

        [Fact]
        public void A_hopping_file_with_a_bad_line_shows_its_error_and_the_analyser_goes_on()
        {
            Key("Mode", SecondFunctionButtonsDefine.SAModeSecondFunctionButtons[0]);
            Hop("999MHz", "abc", "1002MHz");
            Assert.StartsWith("Hopping file error", F.Run(() => F.Get<Label>("lblMessage").Text));
            Assert.Empty(Dongle.SADongleParameter.Hopping.hopping);
            Key("Mode", SecondFunctionButtonsDefine.SAModeSecondFunctionButtons[0]);
            Assert.True(NewTrace().Length > 0);
            Assert.Empty(F.Errors);
        }

        /// <summary>
        /// Presses the "Hopping freq Sweep" mode key and picks, in its file dialog, a hopping file
        /// of these lines.
        /// </summary>
        private void Hop(params string[] lines)
        {
            string file = Path.Combine(SystemFolder.FoldersOperation.HoppingFolderPath.Replace('\\', '/'), "hops.txt");
            File.WriteAllLines(file, lines);
            Task click = Task.Run(() => Key("Mode", SecondFunctionButtonsDefine.SAModeSecondFunctionButtons[4]));
            Form dialog = null;
            Assert.True(MainFormFixture.WaitFor(() => (dialog = F.Run(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != F.Form))) != null, 10000));
            dialog.Invoke((Action)(() =>
            {
                Descendants(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                Descendants(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
            }));
            Assert.True(click.Wait(30000));
        }

        private static IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandchild in Descendants(child))
                {
                    yield return grandchild;
                }
            }
        }
    }
}
