namespace DORMEVAN
{
    /// <summary>
    /// Auxiliary function buttons under the spectrum chart
    /// (AllButtons.SpectralAnalysisAuxiliaryFuctionButtonsDescription).
    /// </summary>
    public enum AuxiliaryFunctionButtonIndex { Current, Average, Max, Density, Waterfall };

    /// <summary>
    /// Indexes into Common.Constant.SpectralAnalysisAxisTitle.
    /// </summary>
    public enum AxisTitle { ReferenceLevel = 0, CenterFrequency = 1 };

    /// <summary>
    /// SA modes (SABaseParameter.mode): the STFT sweep, whose frequency/time view is drawn on the
    /// waterfall chart.
    /// </summary>
    public enum Mode { FreqTime = 5 };

    /// <summary>
    /// Device rows (lblDeviceStatus) of the fixture's LO generator and external RF device.
    /// </summary>
    public enum OneDFixtureAddresses { OneDLo = 1, OneRfEx = 3 };

    /// <summary>
    /// Spectrum-chart series of a BELTANIX analyzer whose data are processed per point: 1 density
    /// (峰值检波), 2 live trace checked against the limit lines (线限制), 3 average (平均检波),
    /// 4 max hold (保存最值), 8 waterfall (瀑布图).
    /// </summary>
    public enum SpectralAnalysisNormalActiveEnum { 峰值检波 = 1, 线限制 = 2, 平均检波 = 3, 保存最值 = 4, 瀑布图 = 8 };

    /// <summary>
    /// A point of the constellation diagram.
    /// </summary>
    public class PointD
    {
        public double X;
        public double Y;

        public PointD(double _X, double _Y)
        {
            X = _X;
            Y = _Y;
        }
    }

    /// <summary>
    /// Constants of the BELTANIX analyzer and signal generator pages. Frequencies of the dongles
    /// are in milli-hertz.
    /// </summary>
    public static class CommonUIClass
    {
        public static class Constant
        {
            /// <summary>
            /// 1 MHz in the dongle's frequency unit (mHz).
            /// </summary>
            public const ulong Freq1MHz = 1000000000;
            /// <summary>
            /// Divisor from the dongle's frequency unit (mHz) to the Hz-based values of
            /// Unit.UnitConversion.
            /// </summary>
            public const double Freq1kHz = 1000.0;

            /// <summary>
            /// SA modes (SABaseParameter.mode) that change the frequency axis: 2 log sweep,
            /// 4 hopping, 6 analog demodulation on one carrier, 7 digital demodulation (single sweep).
            /// </summary>
            public enum AnalysisBELTANIXConst { DORMEVAN_DEMOD_MODE_LOG = 2, DORMEVAN_DEMOD_MODE_HOP = 4, DORMEVAN_DEMOD_MODE_CW = 6, DORMEVAN_DEMOD_MODE_SINGLE_SWEEP = 7 };
        }

        /// <summary>
        /// Signal-generator frequency step kind in the low bits of Protocol.WorkingMode
        /// (0 sweep, 1 hopping, 2 single frequency).
        /// </summary>
        public enum TSGStepDefine : uint { STEP_2_LIN = 0x0, STEP_3_HOP = 0x1, STEP_1 = 0x2, STEP_MASK = 0x3 };

        /// <summary>
        /// Signal-generator flags of Protocol.WorkingMode: pulse modulation, I/Q (RF from the
        /// I/Q pattern).
        /// </summary>
        public enum TSGWorkingModeDefine : uint { TSG_PULSE = 0x4, TSG_RF = 0x8 };
    }
}
