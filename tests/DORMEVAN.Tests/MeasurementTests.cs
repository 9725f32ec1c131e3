using System;
using System.Collections.Generic;
using SpectrumAnalyzer.ChannelPower;
using SpectrumAnalyzer.Density;
using SpectrumAnalyzer.Marker;
using SpectrumAnalyzer.OccupiedBandwidth;
using SpectrumAnalyzer.Waterfall;
using Xunit;

namespace DORMEVAN.Tests
{
    /// <summary>
    /// The spectrum measurements: peaks, markers, channel power, occupied bandwidth, density and
    /// waterfall grids.
    /// </summary>
    public class MeasurementTests
    {
        [Fact]
        public void Peak_search_ranks_peaks_and_steps_to_the_nearest_left_and_right()
        {
            // Peaks at 2, 5 and 8; the 0.1 dB bump at 6 is below the 0.3 dB excursion.
            double[] trace = { -60, -60, -20, -60, -60, -10, -59.9, -60, -30, -60 };
            List<Tuple<int, double>> peaks = MarkFunction.Make_Peak_List(trace, trace.Length, 0.3, 0, 9);

            Assert.Equal(new[] { 5, 2, 8 }, peaks.ConvertAll(p => p.Item1));
            Assert.Equal(5, MarkFunction.Get_Peak_Item1(peaks, 0));
            Assert.Equal(8, MarkFunction.Get_Peak_Item1(peaks, 9));
            Assert.Equal(2, MarkFunction.Get_Peak_Item1(peaks, true, 5));
            Assert.Equal(8, MarkFunction.Get_Peak_Item1(peaks, false, 5));
            Assert.Equal(8, MarkFunction.Get_Peak_Item1(peaks, false, 8));
            // The search stays inside the figure range.
            Assert.Equal(2, MarkFunction.Get_Peak_Item1(MarkFunction.Make_Peak_List(trace, trace.Length, 0.3, 0, 4), 0));
        }

        [Fact]
        public void Marker_information_string_reads_back_into_the_markers()
        {
            MarkerInfo[] markers = { new MarkerInfo("Marker1"), new MarkerInfo("Marker2") };
            markers[1].Enable = true;
            markers[1].SeriesIndex = 2;
            markers[1].ValueIndex = 345;
            markers[1].AutomaticTrackingFunctionIndex = 1;
            string info = MarkFunction.Return_Marker_Information_String(markers);

            MarkerInfo[] read = { new MarkerInfo("Marker1"), new MarkerInfo("Marker2") };
            MarkFunction.Set_Marker_from_Information_String(read, info);
            Assert.True(read[1].Enable);
            Assert.Equal(2, read[1].SeriesIndex);
            Assert.Equal(345, read[1].ValueIndex);
            Assert.Equal(1, read[1].AutomaticTrackingFunctionIndex);
            Assert.False(read[0].Enable);

            // A record of another marker name is ignored.
            MarkerInfo[] other = { new MarkerInfo("Marker1"), new MarkerInfo("MarkerX") };
            MarkFunction.Set_Marker_from_Information_String(other, info);
            Assert.False(other[1].Enable);
        }

        [Fact]
        public void Channel_power_of_a_flat_trace_follows_width_level_and_rbw()
        {
            double[] trace = new double[40];
            for (int i = 0; i < trace.Length; i++) trace[i] = -50;
            ChannelPowerInfo channelPower = new ChannelPowerInfo(null);
            channelPower.Coordinate = new List<int> { 10, 20, 20, 30 };
            channelPower.rbwFactor = ChannelPowerFunction.Return_RBW_Factor(20000, 10000);

            ChannelPowerFunction.Calculate_ChannelPower(channelPower, trace);

            // 10 points of -50 dBm are 10 times the power of one: -40 dBm, less 3 dB for an RBW of
            // two point spacings.
            Assert.Equal(2, channelPower.Value.Count);
            Assert.Equal(-40 - 10 * Math.Log10(2), channelPower.Value[0], 9);
            Assert.Equal(channelPower.Value[0], channelPower.Value[1], 9);

            channelPower.Enable = true;
            channelPower.ChannelNumber = 3;
            channelPower.ChannelBandWidth = 1000;
            channelPower.SignalBandWidth = 800;
            Assert.True(ChannelPowerFunction.IsChannelPowerValid(3000, channelPower));
            Assert.False(ChannelPowerFunction.IsChannelPowerValid(2000, channelPower));
        }

        [Fact]
        public void Occupied_bandwidth_edges_hold_the_set_share_of_the_power()
        {
            // Four 1 mW points at 3..6, nothing elsewhere.
            double[] trace = { -200, -200, -200, 0, 0, 0, 0, -200, -200, -200 };
            OccupiedBandwidthInfo obw = new OccupiedBandwidthInfo();

            obw.Ratio = 60;
            OccupiedBandwidthFunction.Calculate_OccupiedBandwidth(obw, trace);
            Assert.Equal(new[] { 3, 6 }, obw.Coordinate);

            // 40 % leaves 30 % (1.2 points) out on each side: only the middle two stay in.
            obw.Ratio = 40;
            OccupiedBandwidthFunction.Calculate_OccupiedBandwidth(obw, trace);
            Assert.Equal(new[] { 4, 5 }, obw.Coordinate);

            // Only the range from the start position to EndPosition counts.
            obw.Ratio = 60;
            obw.EndPosition = 5;
            OccupiedBandwidthFunction.Calculate_OccupiedBandwidth(obw, trace, 4);
            Assert.Equal(new[] { 4, 5 }, obw.Coordinate);
        }

        [Fact]
        public void Density_and_waterfall_grids_fill_per_trace_point()
        {
            // Points 10..12, levels 0..100 below the reference; -30 dB lands on row 70.
            DensityFunction.Density_Parameter_Initialize(10, 12, 100);
            DensityFunction.Make_yDensity(-30, 1, 3, 5.0);
            DensityFunction.Make_yDensity(-30, 1, 3, 5.0);
            DensityFunction.Assign_to_yDensityObject();
            int cell = 1 * 101 + 70;
            Assert.Equal(11, DensityFunction.xDensityObject[cell]);
            Assert.Equal(70, DensityFunction.zDensityObject[cell]);
            Assert.Equal(1 - 0.8 * 0.8, DensityFunction.yDensityObject[cell], 9);
            Assert.Equal(0, DensityFunction.yDensityObject[cell + 1]);

            // A finished sweep moves down one row; the new sweep on top starts empty.
            WaterfallFunction.Waterfall_Parameter_Initialize(0, 2);
            WaterfallFunction.Make_yWaterfall(-50, 0, 3);
            WaterfallFunction.Update_CurrentWaterfallIndex();
            WaterfallFunction.Assign_to_WaterfallObject();
            Assert.Equal(0, WaterfallFunction.yWaterfallObject[100 * 3 + 0]);
            Assert.Equal(0.5, WaterfallFunction.yWaterfallObject[99 * 3 + 0], 9);
            Assert.Equal(99, WaterfallFunction.zWaterfallObject[99 * 3 + 0]);

            // 100 rows of 1 ms sweeps: the bottom label reads 100 ms, the top 0.
            string[] labels = new string[11];
            string unit = string.Empty;
            WaterfallFunction.Make_Left_Axis_Labels(1000, ref labels, ref unit);
            Assert.Equal("ms", unit);
            Assert.Equal("100", labels[0]);
            Assert.Equal("50", labels[5]);
            Assert.Equal("0", labels[10]);
        }
    }
}
