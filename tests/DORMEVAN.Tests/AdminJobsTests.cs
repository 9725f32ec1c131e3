/*
 * Drives MainForm's administration jobs through the shared MainFormFixture: each test connects a
 * device slot, presses function key 19 and a numbered soft key, then polls lblMessage until the
 * expected status text appears. Connect deselects the slot's serial number before reconnecting,
 * turns ateEnable on and relabels the soft keys with the SA, SG or scope set. Set writes private
 * MainForm fields by reflection. The tests share the form, the connected dongle and static
 * calibration tables, so several of them end by uploading a zero table or reconnecting slot 0, and
 * each ends by asserting that F.Errors is empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BELTANIX;
using CallaZa;
using SystemFolder;
using Xunit;

namespace DORMEVAN.Tests
{
    /// <summary>
    /// Device administration jobs (calibration data, serial number, the ATE runs) through MainForm
    /// against the dongle, generator and analyser stand-ins.
    /// </summary>
    [Collection("MainForm")]
    public class AdminJobsTests
    {
        /// <summary>
        /// Shared by every class in the MainForm collection, which xUnit does not run in parallel,
        /// so the form and the dongle's state carry over from one test to the next.
        /// </summary>
        private readonly MainFormFixture F;

        public AdminJobsTests(MainFormFixture fixture)
        {
            F = fixture;
        }

        /// <summary>
        /// Connects a slot afresh (so its connect steps run again) with the ATE keys shown, as
        /// config.txt holding ATE:true does at load.
        /// </summary>
        private void Connect(int slot)
        {
            // Blanking lblMessage first keeps Expect below from matching a "Download data
            // successfully" left over from an earlier job.
            F.Run(() => { F.Get<Label>("lblMessage").Text = ""; F.Get<ComboBox[]>("cboDeviceSerialNumber")[slot].SelectedIndex = -1; });
            F.Connect(slot);
            // The analyser and scope slots download their calibration on connect.
            if (slot != 1)
                Expect("Download data successfully");
            F.Run(() =>
            {
                Set("ateEnable", true);
                // Slots 0, 1 and 2 pick the SA, SG and scope key descriptions and group names at
                // the same index, so the soft key numbers used by Click mean different jobs per
                // slot; a slot above 2 would throw.
                string[][] keys = { CustomizeButtons.AllButtons.SAFunctionButtonsDescription, CustomizeButtons.AllButtons.SGFunctionButtonsDescription, CustomizeButtons.AllButtons.ScopeFunctionButtonsDescription };
                F.Call("SetFunctionButtonText", keys[slot], new[] { "SA", "SG", "SCOPE" }[slot]);
            });
        }

        private void Set(string field, object value)
        {
            // The field is looked up by name on each call; a name MainForm lacks gives null and
            // the SetValue call then throws inside F.Run.
            F.Run(() => typeof(MainForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(F.Form, value));
        }

        /// <summary>Clicks function key 19 (ATE/Probe), then soft key soft; returns its caption.</summary>
        private string Click(int soft, Action modal = null)
        {
            return F.Run(() =>
            {
                F.Get<Label>("lblMessage").Text = "";
                // The modal action is queued with BeginInvoke before the clicks, so it can run
                // from the message loop of a dialog that the soft key's handler opens, instead of
                // waiting until PerformClick returns.
                if (modal != null)
                    F.Form.BeginInvoke(modal);
                F.Get<Button[]>("btnFunction")[19].PerformClick();
                Button key = F.Get<Button[]>("btnSecondFunction")[soft];
                key.PerformClick();
                return key.Text;
            });
        }

        private void Expect(string message, int milliseconds = 10000)
        {
            // Waits up to milliseconds (10 s by default); on failure the assertion shows the
            // label's current text, which tells which job reported what.
            Assert.True(MainFormFixture.WaitFor(() => F.Run(() => F.Get<Label>("lblMessage").Text) == message, milliseconds), F.Run(() => F.Get<Label>("lblMessage").Text));
        }

        [Fact]
        public void Analyser_calibration_loads_from_file_goes_to_the_dongle_and_comes_back_equal()
        {
            Connect(0);
            // cal keeps the static table's reference; the assertions below rely on loading,
            // zeroing and downloading filling this array in place.
            double[,] cal = BELTANIXDongleFunction.calData;
            string file = Path.Combine(FoldersOperation.CalibrationFolderPath.Replace('\\', '/'), "AdminJobsTests.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // Five rows of 78 values with row r, column c holding r + c/8, so the last cell is 4 +
            // 77/8 = 13.625.
            File.WriteAllLines(file, Enumerable.Range(0, 5).Select(r => string.Join(",", Enumerable.Range(0, 78).Select(c => (r + c / 8.0).ToString()))));
            // "Load File" asks for the file in a dialog.
            Click(3, () =>
            {
                // The dialog is taken as the most recently opened form; its editable drop-down of
                // exact type ComboBox receives the path and its accept button confirms.
                Form dialog = Application.OpenForms.Cast<Form>().Last();
                dialog.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                ((Button)dialog.AcceptButton).PerformClick();
            });
            Assert.Equal(4 + 77 / 8.0, cal[4, 77]);
            // Snapshot taken before upload, since cal itself is zeroed and refilled below.
            double[,] loaded = (double[,])cal.Clone();
            // Keys 4, 1 and 5 upload the table, zero it locally and download it, so equality with
            // loaded shows the dongle kept what was sent.
            Click(4);
            Expect("Upload File successfully");
            Click(1);
            Assert.All(cal.Cast<double>(), v => Assert.Equal(0, v));
            Click(5);
            Expect("Download data successfully");
            Assert.Equal(loaded, cal);
            // Auto Load off and on again: the next connect downloads the table by itself.
            Click(1);
            BELTANIXDongleInfo dongle = F.Get<BELTANIXDongleInfo>("CurrentBELTANIXDongle");
            // Key 2 flips AutoLoad; two presses leave it on, which makes the Connect(0) below
            // download the table without a key press.
            Click(2);
            Assert.False(dongle.SGDongleParameter.SGBaseParameter.AutoLoad);
            Click(2);
            Assert.True(dongle.SGDongleParameter.SGBaseParameter.AutoLoad);
            Connect(0);
            Assert.Equal(loaded, cal);
            // The stand-in keeps a zero table again.
            Click(1);
            Click(4);
            Expect("Upload File successfully");
            Assert.Empty(F.Errors);
        }

        [Fact]
        public void Generator_and_scope_calibration_go_to_the_dongle_and_come_back_equal()
        {
            Connect(1);
            // The point table is set up before the SGATE arrays are written; each file is saved
            // for the connected dongle's serial number.
            SGATE.freq_point_init();
            string sn = F.Get<BELTANIXDongleInfo>("CurrentBELTANIXDongle").SerialNumber;
            SGATE.sg_cali_ampl_value[2, 5] = -1.25;
            SGATE.sg_oapwr[3, 7] = 42;
            SGATE.SaveTSGCalibrationFile(sn);
            SGATE.sg_dac1[4, 9] = 300;
            SGATE.SaveVSGCalibrationFile(sn);
            for (byte type = 0; type < 2; type++)
            {
                // Types 0 and 1 are soft keys 7 and 8 on the generator page.
                Click(7 + type);
                Expect("Upload File successfully");
                // The program reads types 0 and 1 back nowhere: the query it sends for them
                // must bring back the buffer sent.
                List<byte> buffer = F.Get<List<byte>>("CalibrationBuffer");
                byte[] sent = F.Run(() => buffer.ToArray());
                F.Run(() => buffer.Clear());
                // The sequence and package counters go back to 0 so sendQueryCaliPackage starts
                // again from the first package into the emptied buffer.
                Set("currentCaliSeq", (byte)0);
                Set("packageTotal", (byte)0);
                F.Call("sendQueryCaliPackage");
                Expect("Download data successfully");
                Assert.Equal(sent, F.Run(() => buffer.ToArray()));
            }
            Connect(2);
            double[] cal = F.Get<BELTANIXDongleInfo>("CurrentBELTANIXDongle").SADongleParameter.Scope.cal;
            double[] values = { 0.5, -0.25, 1.75, 3 };
            // Four scope values are uploaded with key 7, cleared, downloaded with key 6 and
            // compared; zeros are then uploaded again so the dongle is left as found.
            F.Run(() => values.CopyTo(cal, 0));
            Click(7);
            Expect("Upload File successfully");
            F.Run(() => Array.Clear(cal, 0, 4));
            Click(6);
            Expect("Download data successfully");
            Assert.Equal(values, cal.Take(4));
            F.Run(() => Array.Clear(cal, 0, 4));
            Click(7);
            Expect("Upload File successfully");
            // Other tests find the dongle connected as analyser.
            Connect(0);
            Assert.Empty(F.Errors);
        }

        [Fact]
        public void Set_SN_sends_the_new_number_and_the_next_query_shows_it()
        {
            Connect(0);
            Click(6);
            Assert.True(F.Run(() => F.Get<Panel>("pnlSetSN").Visible));
            TextBox entry = F.Get<TextBox>("txtSN");
            Button send = F.Get<Button[]>("btnSetSN")[0];
            BELTANIXDongleInfo dongle = F.Get<BELTANIXDongleInfo>("CurrentBELTANIXDongle");
            try
            {
                // The empty entry must leave lblMessage blank after a second; each real number is
                // sent, SerialNumber is blanked, and it can only match again when the read by key
                // 6 brings the new number back.
                foreach (string sn in new[] { "", "CN63900001777", "CN63900001001" })
                {
                    F.Run(() => { F.Get<Label>("lblMessage").Text = ""; entry.Text = sn; send.PerformClick(); });
                    if (sn == "")
                    {
                        System.Threading.Thread.Sleep(1000);
                        Assert.Equal("", F.Run(() => F.Get<Label>("lblMessage").Text));
                        continue;
                    }
                    Expect("Send serial number successfully");
                    F.Run(() => dongle.SerialNumber = "");
                    Click(6);
                    Assert.True(MainFormFixture.WaitFor(() => F.Run(() => dongle.SerialNumber) == sn, 5000), dongle.SerialNumber);
                }
            }
            finally
            {
                // Runs even after a failed assertion: sends the first number back, closes the
                // panel and re-reads it with querySN.
                F.Run(() => { entry.Text = "CN63900001001"; send.PerformClick(); F.Call("Close_SetSN_Panel"); });
                System.Threading.Thread.Sleep(200);
                F.Call("querySN");
            }
            Assert.Empty(F.Errors);
        }

        [Fact]
        public void Analyser_ATE_measures_the_generator_levels_and_saves_the_calibration_file()
        {
            Connect(0);
            Click(1);
            // Cut from 100 to 15 for this run and set back at the end.
            SAATE.ateCountMax = 15;
            BELTANIXDongleInfo dongle = F.Get<BELTANIXDongleInfo>("CurrentBELTANIXDongle");
            // The run is shortened to the last two points (last level) after its start.
            F.Run(() =>
            {
                Click(0);
                // Within the same F.Run as the start, the run jumps to frequency column 76 of
                // level row 4 in the 78 × 5 table, and SendCommand sends that point.
                SAATE.freqSeq = 76;
                SAATE.amplSeq = 4;
                SAATE.setFreqPoint(dongle);
                F.Call("SendCommand");
            });
            // The run has ended once isATE is false, up to 30 s.
            Assert.True(MainFormFixture.WaitFor(() => !F.Get<bool>("isATE"), 30000));
            double[,] cal = BELTANIXDongleFunction.calData;
            string[] lines = File.ReadAllLines(Path.Combine(FoldersOperation.CalibrationFolderPath.Replace('\\', '/'), dongle.SerialNumber, "calibration.txt"));
            Assert.Equal(5, lines.Length);
            Assert.InRange(cal[4, 77], -100, 100);
            Assert.NotEqual(0, cal[4, 77]);
            Assert.Equal(string.Join(",", Enumerable.Range(0, 78).Select(c => cal[4, c])), lines[4]);
            Click(1);
            SAATE.ateCountMax = 100;
            Assert.Empty(F.Errors);
        }

        [Fact]
        public void Generator_ATE_adjusts_the_output_from_the_analyser_readings_and_saves_its_file()
        {
            Connect(1);
            SGATE.freq_point_init();
            SGATE.load_default_sg_oapwr();
            // One frequency only, 6200000000000 mHz = 6.2 GHz, so last is the column of that
            // single point; the analyser side reports a tone of -20 dBm.
            File.WriteAllText(FoldersOperation.MasterFolderPath + "/freqToTest.txt", "6200000000000\n");
            RSA306.ToneLevel = -20;
            // ate and sgSingleTest are toggles: keys 0 and 5 are pressed only while they are off,
            // and pressed again at the end to switch them off.
            if (!F.Get<bool>("ate"))
                Click(0);
            if (!F.Get<bool>("sgSingleTest"))
                Click(5);
            Click(4);
            Click(1);
            // Label 10 of lblTSGInfoContent reading "Stop" marks the end of the run, waited for up
            // to 120 s.
            Assert.True(MainFormFixture.WaitFor(() => F.Run(() => F.Get<Label[]>("lblTSGInfoContent")[10].Text) == "Stop", 120000));
            int last = SGATE.freqPoint.Length - 1;
            // The analyser reads -20 dBm: levels above it step the output to its ceiling, the others keep it.
            Assert.Equal(63, SGATE.sg_oapwr[1, last]);
            Assert.Equal(-11.25, SGATE.sg_cali_ampl_value[1, last]);
            Assert.Equal(0, SGATE.sg_cali_ampl_value[3, last]);
            Assert.Equal(10, SGATE.sg_cali_ampl_value[4, last]);
            string sn = F.Get<BELTANIXDongleInfo>("CurrentBELTANIXDongle").SerialNumber;
            Assert.Equal("63", File.ReadAllLines(FoldersOperation.CalibrationFolderPath + "\\" + sn + "\\tsg_calibration.txt")[4].Split(',')[last]);
            Click(0);
            Click(5);
            // Leaves the dongle connected as analyser for the tests that follow.
            Connect(0);
            Assert.Empty(F.Errors);
        }
    }
}
