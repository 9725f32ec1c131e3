namespace SpectrumAnalyzer
{
    /// <summary>
    /// Series numbering of the spectral analysis charts.
    /// </summary>
    public static class SpectralAnalysis
    {
        /// <summary>
        /// Series of the spectrum chart (tchSpectralAnalysis), indexing its active flags.
        /// </summary>
        public enum NormalSeries { WaterfallOverlay = 0, Density = 1, RawData = 2, AverageData = 3, MaxData = 4, Waterfall = 8 };
        /// <summary>
        /// Demodulation charts, indexing DemodulationSeriesActiveFlag.
        /// </summary>
        public enum DemodulationSeries { RawData = 0, Demodulation = 1, EVM = 2, Eye = 3, Constellation = 4 };
    }
}
