namespace Common
{
    /// <summary>
    /// Texts, layout ratios, chart colours and the index enums shared by the main form, the preset
    /// files and the spectrum-analyzer features. Colours are TeeChart OLE colours (0x00BBGGRR).
    /// </summary>
    public static class Constant
    {
        #region 字串
        /// <summary>
        /// Caption of the main window.
        /// </summary>
        public const string MainFormTitle = "DORMEVAN";
        /// <summary>
        /// Font of every control and chart text.
        /// </summary>
        public const string DefaultFontName = "Arial";
        public const string EmptyString = "";
        /// <summary>
        /// Field separator of the preset, marker and limit-line files; a limit-line array file
        /// holds one value and this character per line, which LimitLineFunction reads back.
        /// </summary>
        public const char SplitChar = ',';
        /// <summary>
        /// Separator of the entries of the marker and bottom-panel information strings. One
        /// character, because the readers split on its first character and the writers drop one
        /// character after the last entry.
        /// </summary>
        public const string SeparatorString = "|";
        /// <summary>
        /// File name suffixes of a preset folder, by slot: 0 dongle parameters, 1 markers, 2 delta
        /// markers, 3 limit line, 4 upper limit array, 5 lower limit array.
        /// </summary>
        public static readonly string[] PresetFileNameSuffix = { "Parameter", "Marker", "DeltaMarker", "LimitLine", "UpperLimit", "LowerLimit" };
        /// <summary>
        /// Calibration file name of a DORMEVAN2015 dongle: [0] + first ten serial characters + [1] + [2].
        /// </summary>
        public static readonly string[] DORMEVAN2015_CalibrationFileName = { "Cal_", "_DORMEVAN2015", ".txt" };
        /// <summary>
        /// Captions of the three labels in front of the device name, serial number and status of
        /// each device column.
        /// </summary>
        public static readonly string[] DeviceStatusPanelLabelDescriptionText = { "Device", "SN", "Status" };
        /// <summary>
        /// Widest text a serial-number combo must show (a 13-character serial number).
        /// </summary>
        public const string DeviceSerialNumberComboBoxItemsTestString = "CN63800001100";
        /// <summary>
        /// Captions of the eight bottom-panel labels, in the order the contents are written.
        /// </summary>
        public static readonly string[] SignalDescriptionText = { "Mode", "Start", "Stop", "Center", "Span", "RBW", "Ref Level", "Sweep Time" };
        /// <summary>
        /// Widest contents the bottom-panel labels must show.
        /// </summary>
        public static readonly string[] SignalContentTestText = { "Linear Sweep", "6200.000001MHz", "-120.25dBuV/m", "1000.0001ms" };
        /// <summary>
        /// Working-mode captions of a DORMEVAN dongle: 0 swept (PLL), 1 FFT, 2 demodulation.
        /// </summary>
        public static readonly string[] DongleMode = { "Swept", "FFT", "Demod" };
        /// <summary>
        /// Replay speeds; the number after the first character is the speed factor.
        /// </summary>
        public static readonly string[] RecordSpeedDescriptionText = { "x1", "x2", "x4", "x8" };
        /// <summary>
        /// Messages: 0 file saved, 1/2 limit-line file loaded/rejected, 3/4 adapter not answering
        /// (given up/resending), 5 adapter port not open.
        /// </summary>
        public static readonly string[] MessageText = { "File saved successfully!",
                                                        "Limit line file loaded successfully!",
                                                        "Limit line file format error!",
                                                        "Adapter does not respond!",
                                                        "No response from adapter, resending...",
                                                        "Serial port is not open!" };
        /// <summary>
        /// Axis titles of the spectrum chart: [0] left (reference level, followed by the value and
        /// "[unit]"), [1] bottom (frequency, followed by "[unit]").
        /// </summary>
        public static readonly string[] SpectralAnalysisAxisTitle = { "Ref ", "Frequency " };
        #endregion 字串

        #region 版面
        /// <summary>
        /// Layout ratios: 0 function-button height/width, 1 auxiliary-button height/width, 2
        /// horizontal scroll-button width/button width, 3 vertical scroll-button height/button
        /// height, 4 summary-panel height/main-panel height, 5 margin/screen width.
        /// </summary>
        public static readonly double[] WindowFormStructurePara = { 0.6, 0.5, 0.3, 0.3, 0.12, 0.004 };
        /// <summary>
        /// Shape series per display area of the spectrum chart (20 areas series = 4 areas × 5).
        /// </summary>
        public const int TeeChart_PictureEditorPointQuantity = 5;
        /// <summary>
        /// Arrow series: 0 arrow head size (pixels), 1 factor of the narrow-span test,
        /// 2 bottom compensation (fraction of the grid interval), 3 top reduction ratio of the
        /// first arrow row.
        /// </summary>
        public static readonly double[] ArrowSeriesPara = { 8, 2, 0.5, 0.05 };
        /// <summary>
        /// Line series of the eye diagram.
        /// </summary>
        public const int EyeChartSeriesMaxValue = 100;
        #endregion 版面

        #region 圖表
        /// <summary>
        /// Names of the spectrum-chart series: 0 to 8 the normal series (8 and 1 colour grids),
        /// then the display-area rectangle prefix, cursor, arrow and band scope (read from the end).
        /// </summary>
        public static readonly string[] SpectralAnalysisSeriesName = { "Spectrum", "Density", "Current", "Average", "Max", "Upper Limit", "Lower Limit", "Reference", "Waterfall",
                                                                       "Area", "Cursor", "Arrow", "Band Scope" };
        /// <summary>
        /// Colours by the same positions as SpectralAnalysisSeriesName.
        /// </summary>
        public static readonly uint[] SpectralAnalysisSeriesColor = { 0x00FFFF, 0x000000, 0x00FFFF, 0x00FF00, 0x0000FF, 0x0080FF, 0xFF8000, 0xFF00FF, 0x000000,
                                                                      0xFFFFFF, 0x00FFFF, 0x00C0FF, 0xFFFF00 };
        public static readonly string[] IQChartSeriesName = { "I", "Q", "IQ" };
        public static readonly uint[] IQChartSeriesColor = { 0x00FFFF, 0xFF00FF, 0x00FF00 };
        /// <summary>
        /// Series of the analog demodulation chart.
        /// </summary>
        public static readonly string[] AnalogDemodulationChartSeriesName = { "Demod" };
        public static readonly string[] EVMChartSeriesName = { "EVM", "EVMVSTime" };
        public static readonly uint[] EVMChartSeriesColor = { 0x00FFFF, 0x00FF00 };
        /// <summary>
        /// Eye-diagram lines alternate between these two colours.
        /// </summary>
        public static readonly uint[] EyeChartSeriesColor = { 0x00FFFF, 0x00FF00 };
        public const uint ConstellationChartSeriesColor = 0x00FFFF;
        #endregion 圖表

        #region 列舉
        /// <summary>
        /// Slots of the axis-setting arrays of the spectrum chart.
        /// </summary>
        public enum SpectralAnalysisChartType { Normal, SpectrumAnalysis };
        public enum SpectralAnalysisMode { Normal, SpectrumAnalysis };
        /// <summary>
        /// Slot of the spectrum chart's axis settings that is used for every sweep.
        /// </summary>
        public enum SpectralAnalysisMaximumSeriesCount { Collect = 0 };
        /// <summary>
        /// Indexes into SpectralAnalysisAxisTitle.
        /// </summary>
        public enum SpectralAnalysisAxisText { LeftTitle = 0, BottomTitle = 1 };
        public enum SPECTRAL_ANALYSIS_AXIS_TITLE { LEFT_Y_AXIS = 0 };
        /// <summary>
        /// Normal series of the spectrum chart (DORMEVAN dongles): 2 live trace, 3 average, 4 max
        /// hold, 5/6 limit lines, 7 reference line, 1 and 8 density and waterfall grids.
        /// </summary>
        public enum SpectralAnalysisNormalSeriesName { Density = 1, GateView = 2, Loop = 3, Fix = 4, LimitLine_Upper = 5, LimitLine_Lower = 6, Marker = 7, Waterfall = 8 };
        /// <summary>
        /// The spectrogram (waterfall) series, shown on its own chart in front of the spectrum.
        /// </summary>
        public enum SpectralAnalysisSeriesIndex { SpectrumSeries = 8 };
        /// <summary>
        /// Charts of the digital demodulation, in the order of CurrentChartIndexOfDemodulation.
        /// </summary>
        public enum DigitalDemodulationChartType { IQRawData, IQPhaseShift, EVM, EyeDiagram, Constellation, PhaseTree };
        public enum DigitalDemodulationChartIndex { Digital_IQRawData, Digital_PhaseShiftData, Digital_EVM, Digital_Eye, Digital_Constellation };
        public enum DemodulationMode { DigitalModulation_IQRawData, DigitalModulation_PhaseShift, DigitalModulation_EVM, DigitalModulation_Eye, DigitalModulation_Constellation };
        public enum DemodulationSeriesIndex { EyeSeries = 3, ConstellationSeries = 4 };
        /// <summary>
        /// Chart names; Get_Chart finds a chart by these names.
        /// </summary>
        public enum DemodulationChartType { IQRawData, IQPhaseShift, EVM, EyeDiagram, Constellation, PhaseTree, Spectrum };
        /// <summary>
        /// Charts of the analog demodulation, in the order of CurrentChartIndexOfDemodulation.
        /// </summary>
        public enum AnalogDemodulationChartType { IQRawData, DemodData };
        public enum AnalogDemodulationChartIndex { Analog_IQRawData, Analog_Demodulation };
        /// <summary>
        /// Display areas of the spectrum chart, each a group of TeeChart_PictureEditorPointQuantity shapes.
        /// </summary>
        public enum TeeChart_DisplayArea { Zoom0MainDisplay, Zoom1AuxiliaryDisplay, Zoom2MainDisplay, Zoom3AuxiliaryDisplay, Count };
        /// <summary>
        /// First display-area shape series of the spectrum chart (after the nine normal series).
        /// </summary>
        public enum TeeChart_ShapePosition { SpectralAnalysis_Zoom0Main = 9 };
        /// <summary>
        /// Display-area shape series of the EVM chart (after its two lines).
        /// </summary>
        public enum TeeChart_DemodulationMode { EVM = 2, EVMVSTime = 3 };
        /// <summary>
        /// Placement of a demodulation display area: 0 flush right, otherwise from the left.
        /// </summary>
        public enum TeeChart_Custom { AlwaysCentering = 0, UpAlign = 1 };
        /// <summary>
        /// Arrow series parameters in ArrowSeriesPara.
        /// </summary>
        public enum ARROW_SERIES_PARA_INDEX { COMPENSATION_FOR_AREA_BORDER = 2, FIRST_LEFT_REDUCTION_RATIO = 3 };
        /// <summary>
        /// Indexes into SpectrumAnalyzer.Model.ProductName.
        /// </summary>
        public enum SpectrumAnalyzerProductIndex { DORMEVAN2012, VSA2017 };
        /// <summary>
        /// Device rows; the left row holds the spectrum analyzer.
        /// </summary>
        public enum DonglePath { Left = 0 };
        /// <summary>
        /// System buttons (AllButtons.SystemButtonsDescription).
        /// </summary>
        public enum MAIN_SYSTEM_BUTTONS { INITIAL = 0 };
        /// <summary>
        /// System button of the recorder ("REC."); replay and delete are keys of its panel.
        /// </summary>
        public enum System { Recorder = 3 };
        /// <summary>
        /// Sub folders of a preset folder (FoldersOperation.PresetSubFolderPath): 0 to 5 the
        /// recall keys, then the settings saved on exit.
        /// </summary>
        public enum PRESET_SUB_FOLDER { SUB_LAST_SET = 6 };

        public static class SA_FUNCTION_BUTTONS
        {
            /// <summary>
            /// YSCALE indexes AllButtons.SAFunctionButtonsDescription ("Amplitude"); MENU_RTRECORD
            /// is the "Record" key of the record panel.
            /// </summary>
            public enum SECOND_FUNCTION_BUTTONS { MENU_RTRECORD = 0, YSCALE = 12 };
        }
        #endregion 列舉
    }
}
