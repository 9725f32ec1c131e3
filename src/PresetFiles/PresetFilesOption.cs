using SpectrumAnalyzer.LimitLine;
using SpectrumAnalyzer.Marker;

namespace PresetFiles
{
    /// <summary>
    /// The parts of a preset folder (see Constant.PresetFileNameSuffix). Save_Preset_Files writes
    /// only the parts that are not null; Read_Preset_File reads into them.
    /// </summary>
    public class PresetFilesOption
    {
        /// <summary>
        /// Dongle parameters (slot 0).
        /// </summary>
        public CallaZa.BELTANIXDongleInfo DORMEVANDongle;
        /// <summary>
        /// Markers (slot 1).
        /// </summary>
        public MarkerInfo[] Marker;
        /// <summary>
        /// Delta markers (slot 2).
        /// </summary>
        public DeltaMarkerInfo[] DeltaMarker;
        /// <summary>
        /// Limit line (slot 3) with its upper and lower arrays (slots 4 and 5).
        /// </summary>
        public LimitLineInfo LimitLine;
    }
}
