using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace DORMEVAN.Tests
{
    /// <summary>
    /// The RBW and demodulation paths filter with these taps: a windowed low-pass is symmetric and
    /// passes DC with the gain it is scaled to.
    /// </summary>
    public class FIRTests
    {
        [Fact]
        public void Windowed_low_pass_is_symmetric_and_scaled_to_unit_mean()
        {
            List<double> taps = new FIR().getFIR(0, 0.1, 64, 1);
            Assert.Equal(64, taps.Count);
            for (int i = 0; i < 32; i++)
            {
                Assert.Equal(taps[i], taps[63 - i], 9);
            }
            Assert.Equal(1.0, taps.Average(), 9);
            Assert.True(taps[31] > taps[0]);
        }

        [Fact]
        public void Filtering_a_constant_returns_the_constant_times_the_mean_tap()
        {
            List<double> taps = new FIR().getRawFir(33, 8);
            List<double> data = Enumerable.Repeat(2.0, 100).ToList();
            List<double> output = new FIR().Excute_FIR_Module(taps, data);
            Assert.Equal(100 - 33, output.Count);
            Assert.All(output, v => Assert.Equal(2.0, v, 9));
        }
    }
}
