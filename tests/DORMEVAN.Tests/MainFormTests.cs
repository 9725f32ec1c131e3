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
            Assert.Empty(F.Errors);
            Button[] keys = F.Get<Button[]>("btnFunction");
            Assert.Equal(CustomizeButtons.AllButtons.SAFunctionButtonsDescription, F.Run(() => keys.Select(b => b.Text).ToArray()));
            ComboBox[] combos = F.Get<ComboBox[]>("cboDeviceSerialNumber");
            Assert.True(MainFormFixture.WaitFor(() => F.Run(() => combos.All(c => c.Items.Contains(MainFormFixture.Port.Substring(0, 10)))), 10000));
        }
    }
}
