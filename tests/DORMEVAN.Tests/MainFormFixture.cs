using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DORMEVAN.Tests
{
    /// <summary>
    /// The main window as Program runs it, on a UI thread of its own, with the BELTANIX dongle
    /// stand-in on a pseudo-terminal (the test command preloads stubs/ptyshim). Exceptions that
    /// reach the message loop are collected in Errors.
    /// </summary>
    public class MainFormFixture : IDisposable
    {
        /// <summary>
        /// The stand-in's port: its first 10 characters, which the device combos show, must differ
        /// from those of any other port listed (BELTANIX_PORT picks another, e.g. /dev/ttyS5).
        /// </summary>
        public static readonly string Port = Environment.GetEnvironmentVariable("BELTANIX_PORT") ?? "/dev/ttyUSB77";
        public const double ToneHz = 1000.5e6;
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
        public readonly List<Exception> Errors = new List<Exception>();
        public MainForm Form;

        public MainFormFixture()
        {
            Process.Start(new ProcessStartInfo("sh", Root + "/stubs/BELTANIXDongle/start.sh " + Port + " " + ToneHz + " -20") { UseShellExecute = false }).WaitForExit();
            ManualResetEvent shown = new ManualResetEvent(false);
            Thread ui = new Thread(() =>
            {
                Application.ThreadException += (s, e) => Errors.Add(e.Exception);
                Form = new MainForm();
                Form.Shown += (s, e) => shown.Set();
                Application.Run(Form);
            });
            ui.IsBackground = true;
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(shown.WaitOne(60000));
        }

        public T Run<T>(Func<T> function)
        {
            return (T)Form.Invoke(function);
        }

        public void Run(Action action)
        {
            Form.Invoke(action);
        }

        /// <summary>
        /// A private field of MainForm, read on the UI thread.
        /// </summary>
        public T Get<T>(string field)
        {
            return Run(() => (T)typeof(MainForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form));
        }

        /// <summary>
        /// Calls a private method of MainForm on the UI thread.
        /// </summary>
        public object Call(string method, params object[] arguments)
        {
            return Run(() => typeof(MainForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Invoke(Form, arguments));
        }

        public static bool WaitFor(Func<bool> condition, int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                {
                    return false;
                }
                Thread.Sleep(100);
            }
            return true;
        }

        /// <summary>
        /// Picks the stand-in in the device combo of a slot (0 SA, 1 SG, 2 scope, 3 AWG): by its
        /// port name, or by its serial number once it has been connected.
        /// </summary>
        public void Connect(int slot)
        {
            ComboBox combo = Get<ComboBox[]>("cboDeviceSerialNumber")[slot];
            Func<int> item = () => Math.Max(combo.Items.IndexOf(Port.Substring(0, 10)), combo.Items.IndexOf("CN63900001"));
            Assert.True(WaitFor(() => Run(item) >= 0, 10000));
            // Picking the item the combo already shows raises no change: the handler is called as
            // a second pick would call it.
            Run(() =>
            {
                if (combo.SelectedIndex == item())
                {
                    Call("cboDeviceSerialNumber_SelectedIndexChanged", combo, EventArgs.Empty);
                }
                combo.SelectedIndex = item();
            });
            Assert.True(WaitFor(() => Run(() => Get<Label[]>("lblDeviceStatus")[slot].Text) == "Connected", 10000));
        }

        public void Dispose()
        {
            try
            {
                Process.GetProcessById(int.Parse(File.ReadAllText("/tmp/beltanix-dongle-" + Path.GetFileName(Port) + ".pid").Trim())).Kill();
            }
            catch (Exception)
            {
            }
        }
    }

    [CollectionDefinition("MainForm")]
    public class MainFormCollection : ICollectionFixture<MainFormFixture>
    {
    }
}
