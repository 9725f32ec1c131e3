using CallaZa;
using System;

namespace SpectrumAnalyzer.OccupiedBandwidth
{
    /// <summary>
    /// Occupied bandwidth object: the band of the trace that holds Ratio percent of its power.
    /// </summary>
    public class OccupiedBandwidthInfo
    {
        public Boolean Enable;
        /// <summary>
        /// Measured trace, numbered as MarkFunction.SeriesNameWhereMarkerCanLive.
        /// </summary>
        public Int32 SeriesIndex;
        /// <summary>
        /// Share of the total power inside the band, in percent (0..100).
        /// </summary>
        public Double Ratio;
        /// <summary>
        /// Lower and upper band edge as point indexes.
        /// </summary>
        public Int32[] Coordinate;
        /// <summary>
        /// Last point of the measured range, set by OccupiedBandwidth_Initialize (until then the
        /// whole trace).
        /// </summary>
        public Int32 EndPosition;

        public OccupiedBandwidthInfo()
        {
            Enable = false;
            SeriesIndex = 0;
            Ratio = 99;
            Coordinate = new Int32[2];
            EndPosition = Int32.MaxValue;
        }
    }

    //****************************
    // Function of Occupied Bandwidth
    //****************************
    /// <summary>
    /// Function of Occupied Bandwidth
    /// </summary>
    public class OccupiedBandwidthFunction
    {
        /// <summary>
        /// Occupied bandwidth of the spectrum.
        /// </summary>
        public static OccupiedBandwidthInfo OccupiedBandwidth = new OccupiedBandwidthInfo();

        /// <summary>
        /// Takes the measured range from the dongle's figure; the edges start at its two ends.
        /// </summary>
        public static void OccupiedBandwidth_Initialize(OccupiedBandwidthInfo _OccupiedBandwidth, BELTANIXDongleInfo _BELTANIXDongle)
        {
            _OccupiedBandwidth.EndPosition = _BELTANIXDongle.SADongleParameter.Figure.EndPosition;
            _OccupiedBandwidth.Coordinate = new Int32[] { _BELTANIXDongle.SADongleParameter.Figure.StartPosition, _BELTANIXDongle.SADongleParameter.Figure.EndPosition };
        }

        /// <summary>
        /// Band over points 0 to EndPosition of _DataArray.
        /// </summary>
        public static void Calculate_OccupiedBandwidth(OccupiedBandwidthInfo _OccupiedBandwidth, Double[] _DataArray)
        {
            Calculate_OccupiedBandwidth(_OccupiedBandwidth, _DataArray, 0);
        }

        /// <summary>
        /// Band over points _StartPosition to EndPosition (within _DataArray). The levels (dBm) are
        /// summed in mW. (100 - Ratio) / 2 percent of the total is left outside on each side: the
        /// lower edge is the first point where the power summed from the left passes that share,
        /// the upper edge the same from the right. Example: four equal points with Ratio 40 give
        /// the middle two. No power leaves the edges as they were.
        /// </summary>
        public static void Calculate_OccupiedBandwidth(OccupiedBandwidthInfo _OccupiedBandwidth, Double[] _DataArray, Int32 _StartPosition)
        {
            int _start = Math.Max(_StartPosition, 0);
            int _end = Math.Min(_OccupiedBandwidth.EndPosition, _DataArray.Length - 1);
            double _total = 0;
            for (int i = _start; i <= _end; i++)
            {
                _total += Math.Pow(10, _DataArray[i] / 10);
            }
            if (!(_total > 0) || Double.IsInfinity(_total))
            {
                return;
            }
            double _outside = _total * (100 - _OccupiedBandwidth.Ratio) / 200;

            int _lower = _start;
            double _sum = 0;
            for (; _lower < _end; _lower++)
            {
                _sum += Math.Pow(10, _DataArray[_lower] / 10);
                if (_sum > _outside) break;
            }
            int _upper = _end;
            _sum = 0;
            for (; _upper > _lower; _upper--)
            {
                _sum += Math.Pow(10, _DataArray[_upper] / 10);
                if (_sum > _outside) break;
            }
            // A new array is swapped in, so the chart never sees one edge updated without the other.
            _OccupiedBandwidth.Coordinate = new Int32[] { _lower, _upper };
        }
    }
}
