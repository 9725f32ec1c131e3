using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CustomizeButtons;
using Xunit;

namespace DORMEVAN.Tests
{
    /// <summary>
    /// The "Firmware update" panel against the DORMEVAN2012 UART adapter stand-in, which the class
    /// starts on ADAPTER_PORT (default /dev/ttyACM0: its first 10 characters differ from the dongle's).
    /// </summary>
    [Collection("MainForm")]
    public class AdapterJobsTests : IClassFixture<AdapterJobsTests.Adapter>
    {
        public class Adapter : IDisposable
        {
            public static readonly string Port = Environment.GetEnvironmentVariable("ADAPTER_PORT") ?? "/dev/ttyACM0";

            public Adapter()
            {
                Process.Start(new ProcessStartInfo("sh", MainFormFixture.Root + "/stubs/Adapter/start.sh " + Port) { UseShellExecute = false }).WaitForExit();
            }

            public static string Pid
            {
                get { return File.ReadAllText("/tmp/dormevan2012-adapter-" + Path.GetFileName(Port) + ".pid").Trim(); }
            }

            public void Dispose()
            {
                Process.Start("kill", Pid).WaitForExit();
            }
        }

        private readonly MainFormFixture F;
        private readonly Button[] Soft;
        private readonly Button Panel;

        /// <summary>
        /// Opens the panel with "Remote" on and the stand-in picked in the port list.
        /// </summary>
        public AdapterJobsTests(MainFormFixture fixture, Adapter adapter)
        {
            F = fixture;
            Soft = F.Get<Button[]>("btnSecondFunction");
            Panel = F.Get<Button[]>("btnSystem")[Array.IndexOf(AllButtons.SystemButtonsDescription, "Firmware update")];
            // The system keys are enabled once a device is found; the adapter's serial number takes
            // combo 0 (the SA slot), so the dongle is connected as generator.
            if (!F.Run(() => Panel.Enabled))
            {
                F.Connect(1);
            }
            // The port scan (every 3 s) refills the combos once it sees the stand-in's new port.
            Assert.True(MainFormFixture.WaitFor(() => F.Get<System.Collections.Generic.List<CallaZa.BELTANIXDongleInfo>>("BELTANIXDongleList").Any(d => d.ComPort == Adapter.Port), 10000));
            System.Threading.Thread.Sleep(500);
            if (!F.Get<bool>("bRemote"))
            {
                Key("Remote");
            }
            Key("Serial Port");
            ComboBox list = F.Get<ComboBox>("cboInput");
            F.Call("cboInput_Click", list, EventArgs.Empty);
            F.Run(() => list.SelectedIndex = list.Items.IndexOf(Adapter.Port));
            Assert.True(F.Run(() => F.Get<System.IO.Ports.SerialPort>("serialPort").IsOpen));
            Assert.Equal(Adapter.Port, File.ReadAllLines(SystemFolder.FoldersOperation.AdapterFolderPath.Replace('\\', '/') + "/settings.dat")[0]);
        }

        /// <summary>
        /// Clicks "Firmware update", then its soft key named description.
        /// </summary>
        private void Key(string description)
        {
            F.Run(() => Panel.PerformClick());
            F.Run(() => Soft.First(b => b.Visible && ((SecondFunctionButtonInfo)b.Tag).Description == description).PerformClick());
        }

        private bool Message(string text)
        {
            return MainFormFixture.WaitFor(() => F.Run(() => F.Get<Label>("lblMessage").Text) == text, 10000);
        }

        [Fact]
        public void Get_SN_lists_the_adapter_serial_number_and_Reset_is_acknowledged_or_resent()
        {
            ComboBox devices = F.Get<ComboBox[]>("cboDeviceSerialNumber")[0];
            F.Run(() => devices.Items.Clear());
            Key("Get SN");
            Assert.True(MainFormFixture.WaitFor(() => F.Run(() => devices.Items.Contains("DV41800001")), 10000));
            F.Run(() => F.Get<Label>("lblMessage").Text = "");
            Key("Reset");
            Assert.True(Message("Command succeed!"));

            // A silent adapter is asked twice more, then given up; it answers once it wakes.
            Process.Start("kill", "-STOP " + Adapter.Pid).WaitForExit();
            Key("Reset");
            Assert.True(Message("No response from adapter, resending..."));
            Assert.True(Message("Adapter does not respond!"));
            Process.Start("kill", "-CONT " + Adapter.Pid).WaitForExit();
            Assert.True(Message("Command succeed!"));
            Assert.Empty(F.Errors);
        }

        [Fact]
        public void Uploaded_calibration_file_reads_back_equal_and_a_bad_file_is_refused()
        {
            string file = SystemFolder.FoldersOperation.AdapterFolderPath.Replace('\\', '/') + "/" + CalibrationFile.DORMEVAN2012.FileName;
            byte[] image = new byte[CalibrationFile.DORMEVAN2012.CalibrationDataLength];
            new Random().NextBytes(image);
            System.Text.Encoding.ASCII.GetBytes("DV41800001").CopyTo(image, 4);
            File.WriteAllBytes(file, image);
            Key("Upload Cal File");
            Assert.True(Message("100% data have been check out successfully!"));

            File.WriteAllBytes(file, image.Take(100).ToArray());
            Key("Upload Cal File");
            Assert.True(Message("Can not find calibration file!"));
            File.Delete(file);
            F.Run(() => F.Get<Label>("lblMessage").Text = "");
            Key("Upload Cal File");
            Assert.True(Message("Can not find calibration file!"));
            Assert.Empty(F.Errors);
        }
    }
}
