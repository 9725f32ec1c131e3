/*
 * Main window of a spectrum and signal analyzer application. Its fields hold the state shared
 * across the form's work: connected dongle lists, chart axis settings, capture buffers, recording
 * and playback state, serial links, signal-generator calibration values and the embedded control
 * arrays. The constructor only runs InitializeComponent. MainForm_Initialize is a separate step
 * that sets the window chrome, registers the mouse-wheel handler and sizes the window to the
 * primary screen's working area.
 */
using DeviceManagement;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Management;
using System.Net.NetworkInformation;
using System.IO.Ports;
using System.IO.Compression;
using System.Timers;
using Common;
using DongleParameter;
using System.Runtime.CompilerServices;
using Protocol;
using SpectrumAnalyzer.Marker;
using System.CodeDom.Compiler;
using CallaZa;
using System.Numerics;

namespace DORMEVAN
{
    public partial class MainForm : Form
    {
        #region Define Variables

        /// <summary>
        /// Compile-time constants, so any code that uses them takes their values at build time;
        /// changing one means rebuilding that code.
        /// </summary>
        private const int chartBottomIncrementTotal = 10;
        private const ushort maxSeqDataLength = 256;
        private const int snShowLength = 10;
        /// <summary>
        /// Device collections start empty rather than null, so enumerating them before any device
        /// is found just does nothing.
        /// </summary>
        private List<USBDongleInfo> USBDongle = new List<USBDongleInfo>();
        private List<DORMEVANDongleInfo> DORMEVANDongle = new List<DORMEVANDongleInfo>();
        /// <summary>
        /// The current-dongle fields start as fresh default instances, so reading them before a
        /// real device is chosen gives defaults instead of a NullReferenceException.
        /// </summary>
        private DORMEVANDongleInfo curDORMEVANDongle = new DORMEVANDongleInfo();
        private List<BELTANIXDongleInfo> BELTANIXDongleList = new List<BELTANIXDongleInfo>();
        private BELTANIXDongleInfo CurrentBELTANIXDongle = new BELTANIXDongleInfo();
        private bool ateEnable;
        private bool outputEnable;
        private bool bFlashSwitch;
        private bool isATE;
        private int ateCount;
        private int ateInorCountMax=10;
        private float curFontSize;
        private bool bInputComboBoxClicked;
        private bool flgMouseDown = false;
        private decimal KnobControlOldValue;
        private double UnitOffset;
        private List<ulong> FrequencyArray = new List<ulong>();
        private bool bFastScan;
        private bool bSingleScan;
        private bool bPointsChanged;
        private Thread DongleCaptureThread;
        private bool bDongleCaptureThreadRunning;
        private Thread DORMEVAN2012ReceivingDataThread;
        private bool bDORMEVAN2012ReceivingData;
        private int DataArrayMaxLength;
        private bool refreshWaterfall;
        /// <summary>
        /// Fixed at nine entries; the indexes used into it must stay below nine.
        /// </summary>
        private bool[] SpectralAnalysisNormalSeriesActiveFlag = new bool[9];
        /// <summary>
        /// Each axis-setting array gets one slot for every value defined in its Constant chart-type
        /// enum. Adding a value to the enum grows the arrays automatically. Enum.GetValues counts
        /// every declared name, so an alias that repeats a value still takes a slot.
        /// </summary>
        private double[] LeftAxisMaxValueOfDigitalDemodulation = new double[Enum.GetValues(typeof(Constant.DigitalDemodulationChartType)).Length];
        private double[] LeftAxisIncrementOfDigitalDemodulation = new double[Enum.GetValues(typeof(Constant.DigitalDemodulationChartType)).Length];
        private double[] LeftAxisGridPenCountOfDigitalDemodulation = new double[Enum.GetValues(typeof(Constant.DigitalDemodulationChartType)).Length];
        private double[] BottomAxisMinValueOfDigitalDemodulation = new double[Enum.GetValues(typeof(Constant.DigitalDemodulationChartType)).Length];
        private double[] BottomAxisIncrementOfDigitalDemodulation = new double[Enum.GetValues(typeof(Constant.DigitalDemodulationChartType)).Length];
        private double[] BottomAxisGridPenCountOfDigitalDemodulation = new double[Enum.GetValues(typeof(Constant.DigitalDemodulationChartType)).Length];
        private double[] LeftAxisMaxValueOfSpectralAnalysis = new double[Enum.GetValues(typeof(Constant.SpectralAnalysisChartType)).Length];
        private double[] LeftAxisIncrementOfSpectralAnalysis = new double[Enum.GetValues(typeof(Constant.SpectralAnalysisChartType)).Length];
        private double[] LeftAxisGridPenCountOfSpectralAnalysis = new double[Enum.GetValues(typeof(Constant.SpectralAnalysisChartType)).Length];
        private double[] LeftAxisMaxValueOfAnalogDemodulation = new double[Enum.GetValues(typeof(Constant.AnalogDemodulationChartType)).Length];
        private double[] LeftAxisIncrementOfAnalogDemodulation = new double[Enum.GetValues(typeof(Constant.AnalogDemodulationChartType)).Length];
        private double[] LeftAxisGridPenCountOfAnalogDemodulation = new double[Enum.GetValues(typeof(Constant.AnalogDemodulationChartType)).Length];
        private double[] BottomAxisMinValueOfAnalogDemodulation = new double[Enum.GetValues(typeof(Constant.AnalogDemodulationChartType)).Length];
        private double[] BottomAxisIncrementOfAnalogDemodulation = new double[Enum.GetValues(typeof(Constant.AnalogDemodulationChartType)).Length];
        private double[] BottomAxisGridPenCountOfAnalogDemodulation = new double[Enum.GetValues(typeof(Constant.AnalogDemodulationChartType)).Length];
        /// <summary>
        /// A grid with one row per entry in the first dimension of SeriesNameWhereMarkerCanLive and
        /// one column per entry of MarkerOfSpectrumAnalyzer. Both sizes are read when the form is
        /// constructed.
        /// </summary>
        private int[,] Peak = new int[MarkFunction.SeriesNameWhereMarkerCanLive.GetLength(0), MarkFunction.MarkerOfSpectrumAnalyzer.Length];
        /// <summary>
        /// Each list holds (int, double) pairs per trace and starts empty.
        /// </summary>
        private List<System.Tuple<int, double>> PeakOfCurrent = new List<Tuple<int, double>>();
        private List<System.Tuple<int, double>> PeakOfAverage = new List<Tuple<int, double>>();
        private List<System.Tuple<int, double>> PeakOfMax = new List<Tuple<int, double>>();
        private List<System.Tuple<int, double>> PeakOfRef = new List<Tuple<int, double>>();
        private int CurrentMarksIndex;
        private double PeakCoff = 0.3;
        private string LimitLineFailInfoString = String.Empty;
        private bool bAlarmSoundRunning;
        private bool bRecordSwitch;
        private int RecordSequence;
        private bool bRecordReady;
        private string RecordPath = String.Empty;
        private int PlaySpeedIndex;
        private bool bBackward;
        private int PlayFileIndex;
        private List<FileInfo> PlayFileList = new List<FileInfo>();
        private Thread RecordThread;
        private bool bRecordWhileRunning;
        private bool bLastSetting;
        private bool bAllOption;
        private bool bRemote;
        private int resendCount;
        private int VerticalScrollButtonIndex;
        private bool SingleScanSwitchOn;
        private bool ckickAuxButton;
        private SaveConfigInfo SaveOption = new SaveConfigInfo();
        private readonly string AdapterSettingsFileName = "settings.dat";
        private Thread DORMEVAN2017RefreshChartThread;
        private Thread DORMEVAN2017CaptureIQThread;
        /// <summary>
        /// A default GCHandle is not allocated (IsAllocated is false) and the matching IntPtr
        /// fields start at IntPtr.Zero. A pointer is only meaningful after the handle has been
        /// allocated as pinned, and the handle must be freed before the buffer can be moved or
        /// collected.
        /// </summary>
        private System.Runtime.InteropServices.GCHandle hRxDataBufferObject;
        private System.Runtime.InteropServices.GCHandle hIPointObject;
        private System.Runtime.InteropServices.GCHandle hQPointObject;
        private IntPtr pRxDataBufferObject = IntPtr.Zero;
        private IntPtr pIPointObject = IntPtr.Zero;
        private IntPtr pQPointObject = IntPtr.Zero;
        private bool bCaptureIQThread;
        private bool bRefreshChart;
        private double phase;
        private bool bRefreshChartThread;
        /// <summary>
        /// The I/Q sample arrays are sized by PointsMaxValue, while the analysis result arrays
        /// below are sized by FFTCaculationPoints. Loops over one set must use that set's own
        /// limit.
        /// </summary>
        private short[] iPoint = new short[(int)DongleParameter.VSA2017.PointsMaxValue];
        private short[] qPoint = new short[(int)DongleParameter.VSA2017.PointsMaxValue];
        private double[] iPhaseShiftPoint = new double[(int)DongleParameter.VSA2017.PointsMaxValue];
        private double[] qPhaseShiftPoint = new double[(int)DongleParameter.VSA2017.PointsMaxValue];
        private double[] AnalogDemodulationData = new double[(int)DongleParameter.VSA2017.FFTCaculationPoints];
        private double[] EVM = new double[(int)DongleParameter.VSA2017.FFTCaculationPoints];
        private bool[] EVMPointVisible = new bool[(int)DongleParameter.VSA2017.FFTCaculationPoints];
        private double[] EVM_AVE = new double[(int)DongleParameter.VSA2017.FFTCaculationPoints];
        /// <summary>
        /// Two independent SerialPort instances are created, both unopened. Settings applied to one
        /// do not affect the other.
        /// </summary>
        private System.IO.Ports.SerialPort serialPort = new System.IO.Ports.SerialPort();
        private string CommandString = String.Empty;
        private List<Byte> UartTxBuffer = new List<byte>();
        private List<Byte> UartRxBuffer = new List<byte>();
        /// <summary>
        /// Holds one receive block. rxBuffer below is sized as SingleRxBufferMaxSize times
        /// RxBufferTotal, which gives room for RxBufferTotal blocks of that size.
        /// </summary>
        private byte[] SingleDataBuffer = new byte[(int)Protocol.VSA2017VirtualCOM.SingleRxBufferMaxSize];
        /// <summary>
        /// Both timestamps are taken when the form is constructed, so the first elapsed-time check
        /// measures from form creation.
        /// </summary>
        private DateTime PreviousRxTime = DateTime.Now;
        private DateTime oldTime = DateTime.Now;
        private double[] dblRBW = new double[(int)DongleParameter.VSA2017.FFTCaculationPoints];
       
        private double[] dblRawData = new double[(int)DongleParameter.VSA2017.PointsMaxValue];
        private double[] dblAverageData = new double[(int)DongleParameter.VSA2017.PointsMaxValue];
        private double[] dblMaxData = new double[(int)DongleParameter.VSA2017.PointsMaxValue];
        /// <summary>
        /// Gives 16 stored values for every point, alongside one int per point in
        /// intAverageArrayDPTR. Any index into the second dimension must stay in the range 0 to 15.
        /// </summary>
        private double[,] dblAverageArray = new double[(int)DongleParameter.VSA2017.PointsMaxValue, 16];
        private int[] intAverageArrayDPTR = new int[(int)DongleParameter.VSA2017.PointsMaxValue];
        private byte[] rxBuffer = new byte[Protocol.VSA2017VirtualCOM.SingleRxBufferMaxSize * Protocol.VSA2017VirtualCOM.RxBufferTotal];
        private byte[] txBuffer = new byte[(int)Protocol.VSA2017VirtualCOM.txBufferMaxSize];
        private int DataSequenceIndex;
        private bool success;
        private bool useColor;
        public int PointCurrentPosition;
        private int packageIndex;

        /// <summary>
        /// Sized by the digital demodulation chart-type enum, the same way as the demodulation axis
        /// arrays above.
        /// </summary>
        private bool[] DemodulationSeriesActiveFlag = new bool[Enum.GetValues(typeof(Constant.DigitalDemodulationChartType)).Length];
        private bool groupSave;
        private bool saveNew;
        private int scopeGroupIndex;
        private SerialPort mySerialPort = new SerialPort();
        private int freqTestIndex;
        private double llbandThreshold;
        private int averageDPTR;
        private byte ID;
        private ushort SubID;
        /// <summary>
        /// Fixed at 2500 entries. HoppingFreqAmount is a ushort, so it can count beyond that
        /// length; any loop bounded by the count must also respect the array length.
        /// </summary>
        private ulong[] HoppingFreq = new ulong[2500];
        private ushort HoppingFreqAmount;
        /// <summary>
        /// 512-byte transmit scratch buffers. CalibrationTxBuffer is the same size, and
        /// everyCaliDataLength (256) is half of it.
        /// </summary>
        private byte[] HoppingTxBuffer = new byte[512];
        private bool start;
        private byte HoppingIndex;
        private bool showChart;
        private bool single;
        private bool flgChartRun;
        private Thread thread3dChart;
        private bool stop;
        private int stopCount;
        private int prevStopCount;
        private int LastPos;
        private bool continueRevc;
        private int offset;
        private bool refreshChart;
        /// <summary>
        /// Allocates 30,000,000 bytes for every form instance at construction. An array this large
        /// goes straight onto the large object heap, so the memory is held for the form's lifetime.
        /// </summary>
        private byte[] temp = new byte[30000000];
        private List<byte> rawData = new List<byte>();
        /// <summary>
        /// Only the outer arrays exist here: 16 rows in DataSequence and 4096 in FreqTimeSequence.
        /// Each inner row is null until assigned, so reading a row first throws.
        /// </summary>
        private double[][] DataSequence = new double[16][];
        private List<double> iPointList = new List<double>();
        private List<double> qPointList = new List<double>();
        private List<double> iPointReduceList = new List<double>();
        private List<double> qPointReduceList = new List<double>();
        private List<double> iPointPhaseList = new List<double>();
        private List<double> qPointPhaseList = new List<double>();
        private List<double> fmValue = new List<double>();
        private List<int> fmY = new List<int>();
        private List<double> fmSpValue = new List<double>();
        private List<double> phaseError = new List<double>();
        private List<double> phase_error_average = new List<double>();
        /// <summary>
        /// Each dictionary maps an int key to its own list. A key must be added before its list is
        /// used; otherwise the indexer throws KeyNotFoundException.
        /// </summary>
        private Dictionary<int, List<double>> dicPhaseError = new Dictionary<int, List<double>>();
        private List<double> groupI = new List<double>();
        private List<double> groupQ = new List<double>();
        private List<double> raw = new List<double>();
        private List<double> rawX = new List<double>();
        private Dictionary<int, List<double>> iEyeDic = new Dictionary<int, List<double>>();
        private Dictionary<int, List<double>> qEyeDic = new Dictionary<int, List<double>>();
        private Dictionary<int, List<double>> phaseTree = new Dictionary<int, List<double>>();
        private List<byte> input = new List<byte>();
        private Dictionary<int, Tuple<double, double, double, double>> dicOffset = new Dictionary<int, Tuple<double, double, double, double>>();
        private List<Tuple<int, int, double, double>> relationList = new List<Tuple<int, int, double, double>>();
        private double[][] FreqTimeSequence = new double[4096][];
        private List<double> waterfallX = new List<double>();
        private List<double> waterfallY = new List<double>();
        private List<int> waterfallZ = new List<int>();
        private List<double> waterfallI = new List<double>();
        private List<double> waterfallQ = new List<double>();
        private List<double> waterfallSide = new List<double>();
        private List<double> waterfallBottom = new List<double>();
        private List<double> maxData = new List<double>();
        private Dictionary<int, List<double>> dicAverageArray = new Dictionary<int, List<double>>();
        private List<double> aveData = new List<double>();
        /// <summary>
        /// new DateTime() is DateTime.MinValue, so the first time-since-last-package comparison
        /// sees a very large gap.
        /// </summary>
        private DateTime lastPackageTime = new DateTime();
        private long waterfallDensityDelay = 40000000L;//控制模式下画waterfall画笔密度
        private bool sgSingleTest;
        private bool readFromRSA306;
        private bool firstData;
        private bool sgATEStart;
        //dac设置为128时与实测相差20kHZ，此时频率计读数为5020000 
        private ushort sg_dac1 = 128;
        //dac设置为128时与实测相差-0.01dB，此时功率计读数为0.01dB
        private ushort sg_dac2 = 128;
        /// <summary>
        /// The previous_ fields keep the prior calibration amplitude and power byte, so a new value
        /// can be compared with the last one.
        /// </summary>
        private double sg_cali_ampl;
        private byte sg_oapwr;
        private double previous_sg_cali_ampl;
        private byte previous_sg_oapwr;       
        private List<double> freqCaliValue = new List<double>();
        private List<double> iLo = new List<double>();
        private List<double> qLo = new List<double>();
        private List<double> freqMarks = new List<double>();
        private List<byte> CalibrationBuffer = new List<byte>();
        /// <summary>
        /// Default chunk length of 256 for calibration data.
        /// </summary>
        private int everyCaliDataLength = 256;
        private byte[] CalibrationTxBuffer = new byte[512];
        private List<UInt16> ad9106SramData = new List<UInt16>();
        private Thread TSGATEThread;
        private Thread VSGATEThread;
        private byte currentCaliType;
        private byte currentCaliSeq;
        private byte packageTotalIndex;
        private byte currentPackageIndex;
        private byte packageTotal;
        private bool ate;
        
        private Thread FindLanraBexThread;
        private bool bFindLANRABEXThreadRunning;

        private string SN = "ertuuiyut7dd4";
        private int snDataLength = 50;
        private int SNLength = 13;
        /// <summary>
        /// Three parallel sets of waterfall I, Q and Z lists. Within each set the lists start empty
        /// together.
        /// </summary>
        private List<PointD> points = new List<PointD>();
        private List<double> waterfallI1 = new List<double>();
        private List<double> waterfallQ1 = new List<double>();
        private List<double> waterfallZ1 = new List<double>();
        private List<double> waterfallI2 = new List<double>();
        private List<double> waterfallQ2 = new List<double>();
        private List<double> waterfallZ2 = new List<double>();
        private List<double> waterfallI3 = new List<double>();
        private List<double> waterfallQ3 = new List<double>();
        private List<double> waterfallZ3 = new List<double>();
        private bool saveRaw;
        #endregion
        #region  Embeded Controls Definition
        /// <summary>
        /// Designer-style container field. It stays null unless InitializeComponent assigns it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Panel pnlFunctionButtons = new Panel();
        private Panel pnlKeyButtons = new Panel();
        /// <summary>
        /// Only two device-status panels are created, while the name, status and serial-number
        /// arrays below each have four entries.
        /// </summary>
        private Panel[] pnlDeviceStatus = new Panel[2];
        private Panel pnlMainDisplay = new Panel();
        private Panel[] pnlSystemButtons = new Panel[2];
        private Panel pnlMessageDisplay = new Panel();
        private Panel pnlSummaryDisplay = new Panel();
        private Panel pnlCenterDisplay = new Panel();
        private Panel pnlAuxiliaryFuctionButtons = new Panel();
        private Panel pnlSecondFunctionButtons = new Panel();
        private Panel pnlCornerUnit = new Panel();
        private Panel[] pnlDiagramDisplay = new Panel[2];
        private Panel pnlBottomDisplay = new Panel();
        private Panel pnlTSG = new Panel();
        private Panel pnlTSGInfo = new Panel();
        private Panel pnlTSGButton = new Panel();
        private Panel pnlTSGDiagram = new Panel();
        private Panel pnlSetSN = new Panel();
        /// <summary>
        /// Each chart is a TeeChart ActiveX host created as a field, so every form instance builds
        /// its own ten chart objects before the constructor body runs.
        /// </summary>
        private AxTeeChart.AxTChart tchSpectralAnalysis = new AxTeeChart.AxTChart();
        private AxTeeChart.AxTChart tchWaterfallSpectralAnalysis = new AxTeeChart.AxTChart();
        private AxTeeChart.AxTChart tchIQRawData = new AxTeeChart.AxTChart();
        private AxTeeChart.AxTChart tchIQPhaseShift = new AxTeeChart.AxTChart();
        private AxTeeChart.AxTChart tchEVM = new AxTeeChart.AxTChart();
        private AxTeeChart.AxTChart tchEye = new AxTeeChart.AxTChart();
        private AxTeeChart.AxTChart tchConstellation = new AxTeeChart.AxTChart();
        private AxTeeChart.AxTChart tchPhaseTree = new AxTeeChart.AxTChart();
        private AxTeeChart.AxTChart tchAnalogDemodulationData = new AxTeeChart.AxTChart();
        private AxTeeChart.AxTChart tchWaterfall = new AxTeeChart.AxTChart();
        /// <summary>
        /// Each button array gets one element per entry in its CustomizeButtons description array,
        /// which keeps buttons and descriptions index-aligned. The arrays contain null references
        /// until buttons are assigned.
        /// </summary>
        private Button[] btnFunction = new Button[CustomizeButtons.AllButtons.SAFunctionButtonsDescription.Length];
        private RadioButton[] rbtFunction = new RadioButton[6];
        private PictureBox picTSG = new PictureBox();
        private Label[] lblTSGInfoTitle = new Label[11];
        private Label[] lblTSGInfoContent = new Label[11];
        private Button[] btnSystem = new Button[CustomizeButtons.AllButtons.SystemButtonsDescription.Length];
        private Button[] btnKey = new Button[CustomizeButtons.AllButtons.KeyButtonsDescription.Length];
        private Button[] btnEnter = new Button[CustomizeButtons.AllButtons.EnterButtonsDescription.Length];
        private DevComponents.Instrumentation.KnobControl knbControl = new DevComponents.Instrumentation.KnobControl();
        /// <summary>
        /// Sized as four sets of the device-status description texts, matching the four-entry
        /// lblDeviceName, lblDeviceStatus and cboDeviceSerialNumber arrays.
        /// </summary>
        private Label[] lblDeviceStatusDescription = new Label[Constant.DeviceStatusPanelLabelDescriptionText.Length * 4];
        private Label[] lblDeviceName = new Label[4];
        private Label[] lblDeviceStatus = new Label[4];
        private ComboBox[] cboDeviceSerialNumber = new ComboBox[4];
        private PictureBox picLogo = new PictureBox();
        private Label lblSummary = new Label();
        private Button[] btnAuxiliaryFuction = new Button[CustomizeButtons.AllButtons.SpectralAnalysisAuxiliaryFuctionButtonsDescription.Length];
        private Button[] btnHorizontalScroll = new Button[2];
        private Button[] btnSecondFunction = new Button[15];
        private Button[] btnVerticalScroll = new Button[2];
        private ComboBox cboInput = new ComboBox();
        private TextBox txtInput = new TextBox();
        private Label lblInputUnit = new Label();
        private Label lblCornerUnit = new Label();
        private Label[] lblSignalDescription = new Label[8];
        private Label[] lblSignalContent = new Label[8];
        private Label lblMessage = new Label();
        private TextBox txtSN = new TextBox();
        private Label lblSN = new Label();
        private Button[] btnSetSN = new Button[2];
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread unless SynchronizingObject is
        /// set. Handlers that touch these controls must marshal back to the UI thread with Invoke
        /// or BeginInvoke.
        /// </summary>
        private System.Timers.Timer tmrMessageDisplay = new System.Timers.Timer();
        private System.Timers.Timer tmrAckOvertime = new System.Timers.Timer();
        #endregion

        #region UI Color Attributes

        /// <summary>
        /// Colours used to mark a button as unselected or selected.
        /// </summary>
        private Color UnselectedColor = Color.LightBlue;
        private Color SelectedColor = Color.DodgerBlue;

        #endregion

        #region Functions

        /// <summary>
        /// Only builds the designer controls. MainForm_Initialize is not called here, so window
        /// sizing and the mouse-wheel hookup happen only when that method is called separately.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes the main form.
        /// </summary>
        private void MainForm_Initialize()
        {
            // Sets window chrome, title, icon and startup geometry from the primary screen's
            // working area, which is the screen minus the taskbar.
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.Icon = Properties.Resources.Zenverix;
            // With KeyPreview on, the form receives key events before the focused control does.
            this.KeyPreview = true;
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            // Caps the window at the working-area size, so it cannot be resized past the usable
            // screen.
            MaximumSize = new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
            // Each call adds another subscription. Running this method more than once would make
            // every wheel event reach MainForm_MouseWheel multiple times.
            MouseWheel += MainForm_MouseWheel;
            // Manual start position is what makes the Location assigned below take effect. The
            // default positioning would override it.
            this.StartPosition = FormStartPosition.Manual;
            this.Text = Common.Constant.MainFormTitle;
            WindowState = FormWindowState.Normal;

            // Puts the top-left corner at the working area's origin, which is not always (0,0),
            // for example when the taskbar is on the left or top.
            Location = new System.Drawing.Point(Screen.PrimaryScreen.WorkingArea.X, Screen.PrimaryScreen.WorkingArea.Y);
            // Holds the chosen window height: the working-area height, or the 16:9 height for the
            // full width if that is smaller.
            int longestSide;
            longestSide = Screen.PrimaryScreen.WorkingArea.Height;
            // Integer arithmetic truncates. For a 1920x1040 working area, 1920*9/16 = 1080 is not
            // below 1040, so the height stays 1040. For 1280x1024, 720 is below 1024, so the
            // height becomes 720. For a width of 1366, 12294/16 truncates to 768.
            if (Screen.PrimaryScreen.WorkingArea.Width * 9 / 16 < longestSide)
            {
                longestSide = Screen.PrimaryScreen.WorkingArea.Width * 9 / 16;
            }

            // The width always fills the working area. Only the height is limited by the 16:9
            // rule, so on wide screens the window is the full width but shorter than the screen.
            Size = new Size(Screen.PrimaryScreen.WorkingArea.Width, longestSide);
        }
        #endregion

    }
}
