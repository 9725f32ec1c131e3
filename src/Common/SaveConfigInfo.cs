namespace Common
{
    /// <summary>
    /// Which parts the "Save Config" key writes into a preset folder.
    /// </summary>
    public class SaveConfigInfo
    {
        /// <summary>
        /// Dongle parameters.
        /// </summary>
        public bool ParameterOption;
        /// <summary>
        /// Markers.
        /// </summary>
        public bool MarksOption;
        /// <summary>
        /// Delta markers.
        /// </summary>
        public bool DeltaMarksOption;
        /// <summary>
        /// Limit line and its arrays.
        /// </summary>
        public bool LimitLineOption;
    }
}
