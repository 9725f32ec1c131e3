/*
 * Drives the SA measurement keys of the shared MainForm and checks what they draw in the chart's
 * text boxes and leave in the static state of MarkFunction, LimitLineFunction,
 * ChannelPowerFunction and OccupiedBandwidthFunction. xUnit builds this class anew for each test
 * and disposes it afterwards, so the constructor and Dispose bracket every test. Dispose resets
 * that static state, two MainForm fields and a stopped chart. The constructor also calls Dispose
 * before picking the FFT sweep and waiting for a fresh trace. The helpers press keys, pick combo
 * items and type values, then read frequencies back from box text and freqMarks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CustomizeButtons;
using SpectrumAnalyzer.ChannelPower;
using SpectrumAnalyzer.LimitLine;
using SpectrumAnalyzer.Marker;
using SpectrumAnalyzer.OccupiedBandwidth;
using SpectrumAnalyzer.ReferenceLine;
using Xunit;

namespace DORMEVAN.Tests
{
    /// <summary>
    /// The SA measurement jobs (markers, delta markers, reference line, limit lines, channel power,
    /// occupied bandwidth) through MainForm against the dongle stand-in's tone at 1000.5 MHz.
    /// Each test starts and ends with the measurements as the program starts them.
    /// </summary>
    [Collection("MainForm")]
    public class MeasurementJobsTests : IDisposable
    {
        private readonly MainFormFixture F;
        private readonly AxTeeChart.AxTChart Chart;
        private readonly CallaZa.BELTANIXDongleInfo Dongle;

        /// <summary>
        /// Connects the analyser and picks the FFT sweep mode (centre 1 GHz, span 10 MHz).
        /// </summary>
        public MeasurementJobsTests(MainFormFixture fixture)
        {
            F = fixture;
            F.Connect(0);
            // Resetting here too clears any measurement state that other test classes on the
            // shared window may have left.
            Dispose();
            Chart = F.Get<AxTeeChart.AxTChart>("tchSpectralAnalysis");
            Key(0);
            Soft(SecondFunctionButtonsDefine.SAModeSecondFunctionButtons[0]);
            Dongle = F.Get<CallaZa.BELTANIXDongleInfo>("CurrentBELTANIXDongle");
            // With the trace series cleared first, the wait below passes only on a sweep drawn
            // after the mode change whose peak, the tone, is above -20.
            F.Run(() => Chart.Series(2).Clear());
            Assert.True(MainFormFixture.WaitFor(() => F.Run(() => Chart.Series(2).Count > 0 && Chart.Series(2).YValues.Max() > -20), 15000));
        }

        public void Dispose()
        {
            F.Run(() =>
            {
                // Static measurement state outlives the test instance, so markers and occupied
                // bandwidth are reset directly. Two private MainForm fields are set back by
                // reflection: the marker index to 0 and the limit-line failure text to empty.
                MarkFunction.Marker_Initialize();
                OccupiedBandwidthFunction.OccupiedBandwidth = new OccupiedBandwidthInfo();
                typeof(MainForm).GetField("CurrentMarksIndex", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(F.Form, 0);
                typeof(MainForm).GetField("LimitLineFailInfoString", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(F.Form, string.Empty);
            });
            // These initialisers are private to MainForm, so they go through Call, which also runs
            // them on the UI thread.
            F.Call("LimitLine_Initialize");
            F.Call("ChannelPower_Initialize");
            F.Call("ReferenceLine_Initialize");
            // A limit-line failure with auto-stop stops the chart and turns the last system key
            // into Run/Off; clicking it restarts the chart for the next test.
            if (!F.Get<bool>("showChart"))
            {
                F.Run(() => F.Get<Button[]>("btnSystem").Last().PerformClick());
            }
        }

        private void Key(int function)
        {
            F.Run(() => F.Get<Button[]>("btnFunction")[function].PerformClick());
        }

        private void Soft(SecondFunctionButtonInfo key)
        {
            // Matched by ID, not caption, among visible keys only; First throws when the current
            // panel has no such key.
            Button button = F.Run(() => F.Get<Button[]>("btnSecondFunction").First(b => b.Visible && ((SecondFunctionButtonInfo)b.Tag).ID == key.ID));
            Assert.True(F.Run(() => button.Enabled), key.Description);
            F.Run(() => button.PerformClick());
        }

        private void Pick(SecondFunctionButtonInfo key, int index)
        {
            Soft(key);
            ComboBox list = F.Get<ComboBox>("cboInput");
            F.Call("cboInput_Click", list, EventArgs.Empty);
            F.Run(() => list.SelectedIndex = index);
        }

        /// <summary>
        /// Types a value and presses a unit key (0 GHz, 1 MHz, 2 kHz, 3 Hz, 4 Enter).
        /// </summary>
        private void Type(SecondFunctionButtonInfo key, string value, int unit)
        {
            Soft(key);
            F.Run(() => F.Get<TextBox>("txtInput").Text = value);
            // The unit key scales the typed number, so e.g. Type(key, "1000.5", 1) enters 1000.5
            // MHz.
            F.Run(() => F.Get<Button[]>("btnEnter")[unit].PerformClick());
        }

        /// <summary>
        /// The text boxes of the chart (shape series 9 to 28), one string per box.
        /// </summary>
        private List<string> Boxes()
        {
            // Range(9, 20) covers series 9 to 28, and boxes without text lines are skipped. A
            // box's lines are joined with '|', so a marker box splits into its name, frequency
            // line and level line.
            return F.Run(() => Enumerable.Range(9, 20).Select(s => Chart.Series(s).asShape.Text)
                .Where(t => t.Count > 0).Select(t => string.Join("|", Enumerable.Range(0, t.Count).Select(i => t[i]))).ToList());
        }

        private string Header()
        {
            return F.Run(() => Chart.Header.Text.Count == 0 ? string.Empty : Chart.Header.Text[0]);
        }

        /// <summary>
        /// The first "number unit" in a text, in Hz.
        /// </summary>
        private static double Hz(string text)
        {
            Match m = Regex.Match(text, @"(-?[0-9.]+) ?(GHz|MHz|KHz|Hz)");
            Assert.True(m.Success, text);
            // The power of 1000 comes from the unit's position in FrequencyUnit: position 0 scales
            // by 1000^3 and position 3 by 1. So "1000.5 MHz" gives 1.0005e9 when MHz sits at
            // position 1.
            return double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) * Math.Pow(1000, 3 - Array.IndexOf(Unit.UnitConversion.FrequencyUnit, m.Groups[2].Value));
        }

        private double PointHz(int index)
        {
            // freqMarks holds one frequency per displayed point from StartPosition on, so the
            // chart index is shifted by StartPosition; dividing by 1000 turns thousandths of a
            // hertz into hertz.
            return F.Run(() => F.Get<List<double>>("freqMarks")[index - Dongle.SADongleParameter.Figure.StartPosition]) / 1000;
        }

        private int TracePeak()
        {
            return F.Run(() => Array.IndexOf(Chart.Series(2).YValues.ToArray(), Chart.Series(2).YValues.Max()));
        }

        private void TuneToTone()
        {
            Key(4);
            Type(SecondFunctionButtonsDefine.SAFrequencySecondFunctionButtons[0], "1000.5", 1);
            Soft(SecondFunctionButtonsDefine.SAFrequencySecondFunctionButtons[3]);
            // After the centre is set to the tone, waits up to 15 s for the peak to lie within 3
            // points of the middle of StartPosition..EndPosition.
            Assert.True(MainFormFixture.WaitFor(() => Math.Abs(TracePeak() - (Dongle.SADongleParameter.Figure.StartPosition + Dongle.SADongleParameter.Figure.EndPosition) / 2) < 3, 15000));
        }

        [Fact]
        public void Markers_move_find_peaks_follow_the_trace_and_tune_the_centre()
        {
            MarkerInfo marker = MarkFunction.MarkerOfSpectrumAnalyzer[0];
            Key(9);
            Soft(SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[1]);
            Assert.StartsWith("Marker1|Freq: ", Boxes().Single());
            int index = marker.ValueIndex;
            Soft(SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[4]);
            Assert.Equal(index + 1, marker.ValueIndex);
            Soft(SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[3]);
            Assert.Equal(index, marker.ValueIndex);

            // Peak search, next peak left and right again; the box shows the tone's frequency and level.
            Soft(SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[5]);
            Soft(SecondFunctionButtonsDefine.PeakSecondFunctionButtons[1]);
            int peak = marker.ValueIndex;
            string[] box = Boxes().Single().Split('|');
            Assert.InRange(Hz(box[1]), MainFormFixture.ToneHz - 50e3, MainFormFixture.ToneHz + 50e3);
            // The shown frequency must match freqMarks at the marker's point to within 1 kHz; the
            // level line, read past its 6-character prefix, must be above -20.
            Assert.Equal(PointHz(peak), Hz(box[1]), 1e3);
            Assert.True(double.Parse(box[2].Substring(6), CultureInfo.InvariantCulture) > -20, box[2]);
            Soft(SecondFunctionButtonsDefine.PeakSecondFunctionButtons[2]);
            int left = marker.ValueIndex;
            // Next peak left must land left of the peak, and next peak right from there must land
            // after that point but not past the peak.
            Assert.True(left < peak);
            Soft(SecondFunctionButtonsDefine.PeakSecondFunctionButtons[3]);
            Assert.InRange(marker.ValueIndex, left + 1, peak);

            // Tracking "Peak 1", then marker to centre: the dongle is re-tuned to the tone and the marker stays on it.
            Pick(SecondFunctionButtonsDefine.PeakSecondFunctionButtons[4], 1);
            Soft(SecondFunctionButtonsDefine.PeakSecondFunctionButtons[5]);
            Soft(SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[6]);
            // CenterFreq counts thousandths of a hertz, so dividing by 1000.0 compares it in hertz
            // with the tone.
            Assert.InRange(Dongle.SADongleParameter.SABaseParameter.CenterFreq / 1000.0, MainFormFixture.ToneHz - 50e3, MainFormFixture.ToneHz + 50e3);
            int centre = (Dongle.SADongleParameter.Figure.StartPosition + Dongle.SADongleParameter.Figure.EndPosition) / 2;
            // With tracking on, the marker must follow the re-centred trace, polled as sweeps
            // arrive: the peak must be near the middle and the marker on the peak.
            Assert.True(MainFormFixture.WaitFor(() => Math.Abs(TracePeak() - centre) < 3 && marker.ValueIndex == TracePeak(), 15000));

            // With tracking off, a click on the chart places the marker at the point clicked.
            Key(9);
            Soft(SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[5]);
            Pick(SecondFunctionButtonsDefine.PeakSecondFunctionButtons[4], 0);
            // Clicked between the points before and at the target.
            int x = F.Run(() => (int)((Chart.Series(2).CalcXPos(centre - 41) + Chart.Series(2).CalcXPos(centre - 40)) / 2));
            // OnMouseDown is protected on Control, so it is invoked by reflection with a left
            // click at that x and y = 100, the way a real click raises it.
            F.Run(() => typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Chart, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, 100, 0) }));
            // The marker must land on centre-40, the later of the two points the click falls
            // between.
            Assert.Equal(centre - 40, marker.ValueIndex);

            // The trace choice: on the reference line (off) the marker box goes, back on the current trace it returns.
            Soft(SecondFunctionButtonsDefine.PeakSecondFunctionButtons[5]);
            Pick(SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[2], 3);
            Assert.True(MainFormFixture.WaitFor(() => Boxes().Count == 0, 5000));
            Pick(SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[2], 0);
            Assert.True(MainFormFixture.WaitFor(() => Boxes().Count == 1, 5000));
            Soft(SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[7]);
            Assert.Empty(Boxes());
            Assert.Empty(F.Errors);
        }

        [Fact]
        public void Delta_markers_show_the_difference_of_their_two_markers()
        {
            // Marker 1 is put on the peak; marker 2, chosen as item 1 of the marker list, is
            // turned on and stepped one point right, so the two markers sit on different points.
            Key(9);
            Soft(SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[1]);
            Soft(SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[5]);
            Soft(SecondFunctionButtonsDefine.PeakSecondFunctionButtons[1]);
            Soft(SecondFunctionButtonsDefine.PeakSecondFunctionButtons[5]);
            Pick(SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[0], 1);
            Soft(SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[1]);
            Soft(SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[4]);
            MarkerInfo one = MarkFunction.MarkerOfSpectrumAnalyzer[0];
            MarkerInfo two = MarkFunction.MarkerOfSpectrumAnalyzer[1];
            Key(13);
            // Each pair takes three soft keys: on, first marker and second marker. Every pair set
            // adds one box, so the count is the two marker boxes plus pair + 1.
            for (int pair = 0; pair < 4; pair++)
            {
                Soft(SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[3 * pair]);
                Pick(SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[3 * pair + 1], 0);
                Pick(SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[3 * pair + 2], 1);
                Assert.Equal(pair + 3, Boxes().Count);
            }
            // From Marker2 to Marker1 on the last pair: the tone minus the lower marker.
            Pick(SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[10], 1);
            Pick(SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[11], 0);
            string[] box = Boxes().Last().Split('|');
            Assert.Equal("Marker1 - Marker2", box[0]);
            // The frequency difference must agree within 1% of the shown value. The first delta
            // box, at index 2 after the two marker boxes, holds the same two markers in the other
            // order and must show the negated value.
            Assert.Equal(PointHz(one.ValueIndex) - PointHz(two.ValueIndex), Hz(box[1]), 0.01 * Hz(box[1]));
            Assert.Equal(-Hz(Boxes()[2].Split('|')[1]), Hz(box[1]));
            Assert.True(double.Parse(box[2].Substring(6), CultureInfo.InvariantCulture) > 20, box[2]);
            Assert.Empty(F.Errors);
        }

        [Fact]
        public void Reference_line_copies_a_trace_and_saves_it_as_a_limit_line_file()
        {
            Key(2);
            Soft(SecondFunctionButtonsDefine.ReferenceLineSecondFunctionButtons[0]);
            Assert.True(F.Run(() => Chart.Series(7).Active));
            // Each click moves SourceSeriesIndex on modulo 3, giving 1, 2, then 0.
            for (int click = 1; click <= 3; click++)
            {
                Soft(SecondFunctionButtonsDefine.ReferenceLineSecondFunctionButtons[1]);
                Assert.Equal(click % 3, ReferenceLineFunction.ReferenceLine.SourceSeriesIndex);
            }
            Soft(SecondFunctionButtonsDefine.ReferenceLineSecondFunctionButtons[2]);
            Assert.True(F.Run(() => Chart.Series(7).YValues.Max()) > -20);

            // "Save" below its dialog: into the dialog's folder, read back as a limit line file.
            string folder = SystemFolder.FoldersOperation.ReferenceLineFolderPath + SystemFolder.FoldersOperation.Get_SubDirectory_Path(string.Empty, Dongle);
            string file = Path.Combine(folder.Replace('\\', '/'), "reference.txt");
            int start = Dongle.SADongleParameter.Figure.StartPosition, end = Dongle.SADongleParameter.Figure.EndPosition;
            // Saved with end + 1 as its bound and read back with end; the comparison below covers
            // points start to end inclusive and must agree to 1e-9.
            F.Run(() => ReferenceLineFunction.Save_ReferenceLine_To_File(file, ReferenceLineFunction.ReferenceLine, start, end + 1));
            double[] source = null, limit = null;
            // The saved reference line must read back as a limit line file, its values landing in
            // limit at the same indexes as in DataArray.
            Assert.True(LimitLineFunction.Make_LimitLine_Array_From_File(file, ref source, ref limit, start, end, Dongle.SADongleParameter.Figure.SeriesArraySize));
            Assert.True(ReferenceLineFunction.ReferenceLine.DataArray.Skip(start).Zip(limit.Skip(start).Take(end - start + 1), (a, b) => Math.Abs(a - b)).Max() < 1e-9);
            // The file is removed so the shared folder is left as it was found; the next key press
            // turns the reference line off again.
            File.Delete(file);
            Soft(SecondFunctionButtonsDefine.ReferenceLineSecondFunctionButtons[0]);
            Assert.False(F.Run(() => Chart.Series(7).Active));
        }

        /// <summary>
        /// What "Load File" does once its dialog returns the file.
        /// </summary>
        private void Load(string file, bool upper, params string[] lines)
        {
            // The given lines become the file's content, and the loading steps then fill the live
            // LimitLines arrays through ref on the UI thread; the malformed-file check relies on
            // the upper array keeping its reference.
            File.WriteAllLines(file, lines);
            LimitLineInfo limits = LimitLineFunction.LimitLines;
            Figure figure = new Figure(Dongle);
            string message = F.Run(() =>
            {
                bool ok = upper
                    ? LimitLineFunction.Make_LimitLine_Array_From_File(file, ref limits.LimitLineUpperLimitSourceArray, ref limits.LimitLineUpperLimitDestinationArray, figure.Start, figure.End, figure.Size)
                    : LimitLineFunction.Make_LimitLine_Array_From_File(file, ref limits.LimitLineLowerLimitSourceArray, ref limits.LimitLineLowerLimitDestinationArray, figure.Start, figure.End, figure.Size);
                LimitLineFunction.Redraw_LimitLine(Chart.Series(upper ? 5 : 6), limits, upper ? LimitLineFunction.LimitLineType.UpperLimit : LimitLineFunction.LimitLineType.LowerLimit);
                // MessageText[1] reports success and [2] failure; Display_Message then shows it in
                // lblMessage, which the test reads.
                return ok ? Common.Constant.MessageText[1] : Common.Constant.MessageText[2];
            });
            F.Call("Display_Message", message);
        }

        private class Figure
        {
            public int Start, End, Size;

            public Figure(CallaZa.BELTANIXDongleInfo dongle)
            {
                Start = dongle.SADongleParameter.Figure.StartPosition;
                End = dongle.SADongleParameter.Figure.EndPosition;
                Size = dongle.SADongleParameter.Figure.SeriesArraySize;
            }
        }

        [Fact]
        public void Limit_lines_show_pass_or_fail_and_stop_the_chart_on_a_failure()
        {
            string folder = (SystemFolder.FoldersOperation.LimitLineFolderPath + SystemFolder.FoldersOperation.Get_SubDirectory_Path(string.Empty, Dongle)).Replace('\\', '/');
            string upper = Path.Combine(folder, "upper.txt"), lower = Path.Combine(folder, "lower.txt");
            // The alarm plays alarm.wav from the current directory: a short silent one here.
            string alarm = Path.Combine(Environment.CurrentDirectory, "alarm.wav");
            using (BinaryWriter wav = new BinaryWriter(File.Create(alarm)))
            {
                wav.Write(Encoding.ASCII.GetBytes("RIFF"));
                // The RIFF size is 36 header bytes plus the 800 data bytes that follow; the data
                // is 800 zero bytes.
                wav.Write(36 + 800);
                wav.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                wav.Write(new int[] { 16, 0x10001, 8000, 8000, 0x80001 }.SelectMany(BitConverter.GetBytes).ToArray());
                wav.Write(Encoding.ASCII.GetBytes("data"));
                wav.Write(800);
                wav.Write(new byte[800]);
            }
            Key(6);
            Soft(SecondFunctionButtonsDefine.LimitLineSecondFunctionButtons[0]);
            Soft(SecondFunctionButtonsDefine.LimitLineSecondFunctionButtons[1]);
            Soft(SecondFunctionButtonsDefine.LimitLineSecondFunctionButtons[3]);
            Soft(SecondFunctionButtonsDefine.LimitLineSecondFunctionButtons[5]);
            Soft(SecondFunctionButtonsDefine.LimitLineSecondFunctionButtons[5]);
            Assert.Equal(2, LimitLineFunction.LimitLines.DetectorMode);
            // An upper line at 20 and a lower one at -200 keep the tone inside, so the trace
            // passes. The lower file's lines end in commas and still load, and a file shorter than
            // the display still yields a series of SeriesArraySize points.
            Load(upper, true, "20", "20");
            Load(lower, false, "-200,", "-200,", "-200,");
            Assert.Equal(Common.Constant.MessageText[1], F.Get<Label>("lblMessage").Text);
            Assert.Equal(F.Run(() => Chart.Series(6).Count), Dongle.SADongleParameter.Figure.SeriesArraySize);

            // Auto-stop and alarm on: the chart runs while the trace passes, a failure shows in the header and stops it.
            Soft(SecondFunctionButtonsDefine.LimitLineSecondFunctionButtons[7]);
            Soft(SecondFunctionButtonsDefine.LimitLineSecondFunctionButtons[8]);
            // 1.5 s of sweeps with both lines passing must leave the header empty and the chart
            // running.
            System.Threading.Thread.Sleep(1500);
            Assert.Equal(string.Empty, Header());
            Assert.True(F.Get<bool>("showChart"));
            // With the upper line lowered to -10, the tone is expected to fail it; the header then
            // reports a frequency within 1 MHz of the tone.
            Load(upper, true, "-10");
            Assert.True(MainFormFixture.WaitFor(() => Header().StartsWith(LimitLineFunction.LimitLineAlarmText), 10000));
            Assert.InRange(Hz(Header()), MainFormFixture.ToneHz - 1e6, MainFormFixture.ToneHz + 1e6);
            Assert.False(F.Get<bool>("showChart"));
            Assert.True(F.Get<bool>("bAlarmSoundRunning"));
            Assert.Equal("Run" + Environment.NewLine + "Off", F.Run(() => F.Get<Button[]>("btnSystem").Last().Text));

            // A malformed file is refused and leaves the line as it was; "Reset" clears the failure.
            double[] before = LimitLineFunction.LimitLines.LimitLineUpperLimitDestinationArray;
            Load(upper, true, "-10", "", "abc");
            Assert.Equal(Common.Constant.MessageText[2], F.Get<Label>("lblMessage").Text);
            // Assert.Same checks the reference, so the refused load must not replace the array
            // even with an equal one.
            Assert.Same(before, LimitLineFunction.LimitLines.LimitLineUpperLimitDestinationArray);
            // A passing upper line is loaded again before Reset, so the sweeps after the failure
            // is cleared pass.
            Load(upper, true, "20");
            Soft(SecondFunctionButtonsDefine.LimitLineSecondFunctionButtons[6]);
            Assert.Equal(string.Empty, Header());
            Assert.False(F.Get<bool>("bAlarmSoundRunning"));
            File.Delete(upper);
            File.Delete(lower);
            File.Delete(alarm);
            Assert.Empty(F.Errors);
        }

        [Fact]
        public void Channel_power_sets_the_span_from_its_channels_and_shows_their_power()
        {
            TuneToTone();
            Key(17);
            Soft(SecondFunctionButtonsDefine.ChannelPowerSecondFunctionButtons[0]);
            // With channel power on, 200 kHz and then 100 kHz are entered; the span must equal the
            // first value, 200e3 Hz times 1000, because the span counts thousandths of a hertz.
            Type(SecondFunctionButtonsDefine.ChannelPowerSecondFunctionButtons[3], "200", 2);
            Type(SecondFunctionButtonsDefine.ChannelPowerSecondFunctionButtons[4], "100", 2);
            Assert.Equal(200e3 * 1000, Dongle.SADongleParameter.SABaseParameter.SpanFreq);
            // A tone inside the signal band: its channel power is its level.
            Assert.True(MainFormFixture.WaitFor(() => Boxes().Count == 1 && Boxes()[0].StartsWith("Channel0|P: ") && ChannelPowerFunction.ChannelPower.Value.Count == 1, 15000));
            double peak = F.Run(() => Chart.Series(2).YValues.Max());
            Assert.InRange(ChannelPowerFunction.ChannelPower.Value[0], peak - 3, peak + 3);
            // Item 1 of channel key 2 gives three channels: the span triples to 600 kHz and each
            // channel gets its own box.
            Pick(SecondFunctionButtonsDefine.ChannelPowerSecondFunctionButtons[2], 1);
            Assert.Equal(3 * 200e3 * 1000, Dongle.SADongleParameter.SABaseParameter.SpanFreq);
            Assert.True(MainFormFixture.WaitFor(() => Boxes().Count(b => b.StartsWith("Channel")) == 3, 15000));
            Soft(SecondFunctionButtonsDefine.ChannelPowerSecondFunctionButtons[0]);
            Assert.Empty(Boxes());
            Assert.Empty(F.Errors);
        }

        [Fact]
        public void Occupied_bandwidth_shows_the_band_holding_the_ratio_of_the_power()
        {
            TuneToTone();
            // Channel power on first: occupied bandwidth turns it off, readout included.
            Key(17);
            Soft(SecondFunctionButtonsDefine.ChannelPowerSecondFunctionButtons[0]);
            // Entered with unit 1 as 2 MHz and 1 MHz; the wait makes sure the channel box is drawn
            // before occupied bandwidth is turned on.
            Type(SecondFunctionButtonsDefine.ChannelPowerSecondFunctionButtons[3], "2", 1);
            Type(SecondFunctionButtonsDefine.ChannelPowerSecondFunctionButtons[4], "1", 1);
            Assert.True(MainFormFixture.WaitFor(() => Boxes().Any(b => b.StartsWith("Channel0")), 15000));
            Key(10);
            Soft(SecondFunctionButtonsDefine.OccupiedBandwidthSecondFunctionButtons[0]);
            Assert.False(ChannelPowerFunction.ChannelPower.Enable);
            Func<string> obw = () => Boxes().FirstOrDefault(b => b.StartsWith("OBW: "));
            Assert.True(MainFormFixture.WaitFor(() => obw() != null, 15000));
            Assert.DoesNotContain(Boxes(), b => b.StartsWith("Channel"));
            int peak = TracePeak();
            // The edges hold the tone and the text shows their distance.
            Assert.True(MainFormFixture.WaitFor(() =>
            {
                int[] edges = OccupiedBandwidthFunction.OccupiedBandwidth.Coordinate;
                // Coordinate holds the left and right edge indexes; their freqMarks difference
                // must match the OBW text to within 1 Hz.
                return edges[0] <= peak && peak <= edges[1] && Math.Abs(PointHz(edges[1]) - PointHz(edges[0]) - Hz(obw())) <= 1;
            }, 5000));
            double wide = Hz(obw());
            // The ratio is typed as a plain 20 with Enter. A smaller share of the power needs a
            // narrower band, so the shown width must drop below the first one.
            Type(SecondFunctionButtonsDefine.OccupiedBandwidthSecondFunctionButtons[2], "20", 4);
            Assert.Equal(20, OccupiedBandwidthFunction.OccupiedBandwidth.Ratio);
            Assert.True(MainFormFixture.WaitFor(() => Hz(obw()) < wide, 15000));
            Soft(SecondFunctionButtonsDefine.OccupiedBandwidthSecondFunctionButtons[0]);
            Assert.True(MainFormFixture.WaitFor(() => obw() == null, 5000));
            Assert.Empty(F.Errors);
        }
    }
}
