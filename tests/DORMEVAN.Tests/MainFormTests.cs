/*
 * Checks the main window right after start-up and its first analyser jobs on the single MainForm
 * the fixture runs for the collection. The tests cover the loaded panels and port lists, the
 * connected dongle's model name and swept tone, and the soft-key scroll. Each test requires
 * F.Errors to be empty at its end, so an exception on the UI thread fails it.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DORMEVAN.Tests
{
    /// <summary>
    /// The program's start and the first device jobs, through MainForm as Program runs it.
    /// </summary>
    [Collection("MainForm")]
    public class MainFormTests
    {
        private readonly MainFormFixture F;

        public MainFormTests(MainFormFixture fixture)
        {
            F = fixture;
        }

        [Fact]
        public void Main_window_loads_its_panels_and_lists_the_serial_ports()
        {
            // Checked before anything else, so an exception raised while the form loaded fails
            // this test.
            Assert.Empty(F.Errors);
            Button[] keys = F.Get<Button[]>("btnFunction");
            Assert.Equal(CustomizeButtons.AllButtons.SAFunctionButtonsDescription, F.Run(() => keys.Select(b => b.Text).ToArray()));
            ComboBox[] combos = F.Get<ComboBox[]>("cboDeviceSerialNumber");
            // The stand-in is listed by its port name, and by its serial number once connected.
            Assert.True(MainFormFixture.WaitFor(() => F.Run(() => combos.All(c => c.Items.Contains(MainFormFixture.Port.Substring(0, 10)) || c.Items.Contains("CN63900001"))), 10000));
        }

        [Fact]
        public void Connecting_the_dongle_as_analyser_shows_its_model_and_sweeps_the_tone()
        {
            F.Connect(0);
            Label[] status = F.Get<Label[]>("lblDeviceStatus");
            Label[] name = F.Get<Label[]>("lblDeviceName");
            // Waits up to 15 s for the model name; if it never appears, the status label's text
            // becomes the assertion message.
            Assert.True(MainFormFixture.WaitFor(() => F.Run(() => name[0].Text) == "BELTANIX6G4vsa/vsg", 15000), F.Run(() => status[0].Text));
            Assert.Equal("Connected", F.Run(() => status[0].Text));
            AxTeeChart.AxTChart chart = F.Get<AxTeeChart.AxTChart>("tchSpectralAnalysis");
            // Waits for a trace with more than 20 dB between its lowest and highest point, i.e. a
            // sweep that already shows the tone.
            Assert.True(MainFormFixture.WaitFor(() => F.Run(() => chart.Series(2).Count > 0 && chart.Series(2).YValues.Max() - chart.Series(2).YValues.Min() > 20), 15000));
            double[] trace = F.Run(() => chart.Series(2).YValues.ToArray());
            CallaZa.BELTANIXDongleInfo dongle = F.Get<CallaZa.BELTANIXDongleInfo>("CurrentBELTANIXDongle");
            int peak = System.Array.IndexOf(trace, trace.Max());
            // The trace spans the display window StartPosition..EndPosition over centre ± span/2.
            double hz = (dongle.SADongleParameter.SABaseParameter.CenterFreq - dongle.SADongleParameter.SABaseParameter.SpanFreq / 2.0
                + (peak - dongle.SADongleParameter.Figure.StartPosition) * (double)dongle.SADongleParameter.SABaseParameter.SpanFreq
                / (dongle.SADongleParameter.Figure.EndPosition - dongle.SADongleParameter.Figure.StartPosition)) / 1000;
            Assert.InRange(hz, MainFormFixture.ToneHz - 50e3, MainFormFixture.ToneHz + 50e3);
            // The peak must stand more than 40 dB above the median, taken as the middle element of
            // the sorted trace.
            Assert.True(trace.Max() - trace.OrderBy(v => v).ElementAt(trace.Length / 2) > 40);
            Assert.Empty(F.Errors);
        }

        [Fact]
        public void Soft_key_scroll_brings_the_keys_below_the_panel_into_view_and_back()
        {
            F.Connect(0);
            Button[] keys = F.Get<Button[]>("btnSecondFunction");
            Button[] scroll = F.Get<Button[]>("btnVerticalScroll");
            System.Drawing.Size size = F.Run(() => keys[0].Size);
            // The up-scroll key's Tag holds the number of keys the panel fits, kept so the finally
            // block can lay the panel out as before.
            int fits = F.Run(() => System.Convert.ToInt32(scroll[0].Tag));
            // The panel holds eight keys, as on a 2560x1080 screen; Analog Demod has twelve.
            F.Call("Locate_SecondFunctionButtons_Panel", size, Common.Constant.WindowFormStructurePara[3], 8);
            try
            {
                F.Run(() => F.Get<Button[]>("btnFunction").First(b => b.Text == "Analog Demod").PerformClick());
                // Analog Demod has twelve keys and the panel now fits eight, so its last visible
                // key starts below the panel, out of view.
                Button trigger = F.Run(() => keys.Last(b => b.Visible));
                System.Func<bool> shown = () => F.Run(() => trigger.Top >= scroll[0].Bottom && trigger.Bottom <= scroll[1].Top);
                Assert.False(shown());
                // Four down clicks, one for each of the 12 − 8 keys that do not fit, bring the
                // last key between the two scroll keys; one click up hides it again.
                for (int i = 0; i < 4; i++)
                {
                    F.Run(() => scroll[1].PerformClick());
                }
                Assert.True(shown());
                F.Run(() => scroll[0].PerformClick());
                Assert.False(shown());
            }
            finally
            {
                F.Call("Locate_SecondFunctionButtons_Panel", size, Common.Constant.WindowFormStructurePara[3], fits);
            }
            Assert.Empty(F.Errors);
        }
    }
}
