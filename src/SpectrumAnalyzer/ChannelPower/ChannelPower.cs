using DongleParameter;
using System;
using System.Collections.Generic;

namespace SpectrumAnalyzer.ChannelPower
{
    /// <summary>
    /// Channel power object: ChannelNumber channels of ChannelBandWidth side by side fill the span;
    /// the power of each is integrated over SignalBandWidth in its middle.
    /// </summary>
    public class ChannelPowerInfo
    {
        public Boolean Enable;
        /// <summary>
        /// Measured trace, numbered as MarkFunction.SeriesNameWhereMarkerCanLive.
        /// </summary>
        public Int32 SeriesIndex;
        /// <summary>
        /// One of ChannelPowerFunction.ChannelNumber.
        /// </summary>
        public Int32 ChannelNumber;
        public UInt32 ChannelBandWidth;
        public UInt32 SignalBandWidth;
        /// <summary>
        /// 10 * log10(RBW / point spacing) in dB: each point holds the power of one RBW, so the
        /// point sum is that much too high.
        /// </summary>
        public Double rbwFactor;
        /// <summary>
        /// Start and end point of each channel's integration area, two entries per channel.
        /// </summary>
        public List<Int32> Coordinate;
        /// <summary>
        /// Channel power in dBm, one entry per channel; empty until calculated.
        /// </summary>
        public List<Double> Value;

        /// <summary>
        /// One channel over the dongle's present span, the signal taking half of it; a dongle
        /// without a span (or null) leaves both bandwidths 0.
        /// </summary>
        public ChannelPowerInfo(DORMEVANDongleInfo _DORMEVANDongle)
        {
            Enable = false;
            SeriesIndex = 0;
            ChannelNumber = ChannelPowerFunction.ChannelNumber[0];
            rbwFactor = 0;
            Coordinate = new List<Int32>();
            Value = new List<Double>();

            UInt64 _span = 0;
            if (_DORMEVANDongle != null && _DORMEVANDongle.USBDongleInfo != null)
            {
                String _productName = Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber);
                if (_productName == Model.ProductName[0] && _DORMEVANDongle.DORMEVAN2012Para.Points > 0)
                {
                    _span = Convert.ToUInt64(_DORMEVANDongle.DORMEVAN2012Para.Step) * (_DORMEVANDongle.DORMEVAN2012Para.Points - 1);
                }
                else if (_productName == Model.ProductName[1])
                {
                    _span = _DORMEVANDongle.VSA2017Para.SpanFrequency;
                }
            }
            ChannelBandWidth = Convert.ToUInt32(Math.Min(_span, UInt32.MaxValue));
            SignalBandWidth = ChannelBandWidth / 2;
        }
    }

    //****************************
    // Function of Channel Power
    //****************************
    /// <summary>
    /// Function of Channel Power
    /// </summary>
    public class ChannelPowerFunction
    {
        #region Field
        /// <summary>
        /// Channel counts offered; odd, so the channels sit around a centre channel.
        /// </summary>
        public static readonly Int32[] ChannelNumber = { 1, 3, 5, 7 };
        /// <summary>
        /// Channel power of the spectrum.
        /// </summary>
        public static ChannelPowerInfo ChannelPower = new ChannelPowerInfo(null);
        #endregion

        /// <summary>
        /// Clears the areas and results; the settings stay.
        /// </summary>
        public static void ChannelPower_Variable_Initialize(ChannelPowerInfo _ChannelPower)
        {
            _ChannelPower.Coordinate = new List<Int32>();
            _ChannelPower.Value = new List<Double>();
            _ChannelPower.rbwFactor = 0;
        }

        /// <summary>
        /// Valid when enabled, the channel is wider than the signal, and the span equals the
        /// channels side by side.
        /// </summary>
        public static Boolean IsChannelPowerValid(UInt64 _Span, ChannelPowerInfo _ChannelPower)
        {
            return _ChannelPower.Enable && _ChannelPower.ChannelNumber > 0 && _ChannelPower.ChannelBandWidth > _ChannelPower.SignalBandWidth
                && _Span == Convert.ToUInt64(_ChannelPower.ChannelBandWidth) * Convert.ToUInt64(_ChannelPower.ChannelNumber);
        }

        /// <summary>
        /// 10 * log10(_RBW / _FrequencySpacing) in dB.
        /// </summary>
        public static Double Return_RBW_Factor(Double _RBW, Double _FrequencySpacing)
        {
            return 10 * Math.Log10(_RBW / _FrequencySpacing);
        }

        /// <summary>
        /// Power of each channel from the trace _DataArray (dBm per point): the points from the
        /// area start up to (not including) its end are summed in mW, and rbwFactor is taken off.
        /// Example: 10 points at -50 dBm with rbwFactor 0 give -40 dBm.
        /// </summary>
        public static void Calculate_ChannelPower(ChannelPowerInfo _ChannelPower, Double[] _DataArray)
        {
            List<Int32> _coordinate = _ChannelPower.Coordinate;
            List<Double> _value = new List<Double>();
            for (int ch = 0; ch + 1 < _coordinate.Count; ch += 2)
            {
                double _sum = 0;
                for (int i = Math.Max(_coordinate[ch], 0); i < Math.Min(_coordinate[ch + 1], _DataArray.Length); i++)
                {
                    _sum += Math.Pow(10, _DataArray[i] / 10);
                }
                _value.Add(10 * Math.Log10(_sum) - _ChannelPower.rbwFactor);
            }
            // A new list is swapped in, so a chart reading the old one on another thread is unaffected.
            _ChannelPower.Value = _value;
        }
    }
}
