/*
 * Builds and tears down the main window. On load it creates folders and controls, then applies
 * color, font, layout, variables and defaults in a fixed order. It then loads calibration data,
 * opens the serial port and starts the device search. Last, it lays out the TSG panel and reads
 * the ATE and Debug flags from config.txt. Closing stops the dongle, charts and worker threads,
 * saves the last settings and ends the process. The other methods rebuild the serial-number list,
 * re-pin the spectral chart's zoom areas and reset panel state and per-dongle variables.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Common;

namespace DORMEVAN
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        private void MainForm_Load(System.Object sender, System.EventArgs e)
        {
            // Directory Defination 
            SystemFolder.FoldersOperation.Directories_Initialize();

            // Controls must exist before the color, font and location calls below touch them.
            All_Controls_Initialize();

            Set_Controls_Color();
            // curFontSize is kept in a field and handed to both Set_Controls_Font and
            // Locate_All_Controls, so the layout is computed for the same font that was applied.
            curFontSize = Return_Best_FontSize();
            Set_Controls_Font(curFontSize);
            Locate_All_Controls(curFontSize);
            // Variable_Initialize runs before Set_All_Controls_Default. The defaults then disable
            // the panels through Set_Panel_State(false) until a dongle is listed.
            Variable_Initialize();
            Set_All_Controls_Default();
            // for BELTANIX System
            CallaZa.BELTANIXDongleFunction.setCalFreqRef();
            // Reads calibration.txt from the master folder, whose path is set up by the folder
            // initialization at the top of this method.
            CallaZa.BELTANIXDongleFunction.readToCalibrationData(SystemFolder.FoldersOperation.MasterFolderPath+"/calibration.txt");

            SerialPortInit();
            // Device status panel 0 starts enabled and panel 1 disabled, both before the search
            // thread is started.
            pnlDeviceStatus[0].Enabled = true;
            pnlDeviceStatus[1].Enabled = false;
            StartFindLanraBexThread();
            pnlTSG.Location = new Point(0, 0);
            // pnlTSG spans from the form's left edge to the right edge of
            // pnlAuxiliaryFuctionButtons and is 20 pixels shorter than pnlMainDisplay.
            pnlTSG.Size = new Size(pnlAuxiliaryFuctionButtons.Left + pnlAuxiliaryFuctionButtons.Width, pnlMainDisplay.Height - 20);
            // The info panel takes 20% and the diagram 70% of pnlTSG's height, truncated. The
            // button panel gets the remainder: a height of 500 gives 100, 350 and 50.
            pnlTSGInfo.Size = new Size(pnlTSG.Size.Width, (int)(pnlTSG.Size.Height * 0.2));
            pnlTSGDiagram.Size = new Size(pnlTSG.Size.Width, (int)(pnlTSG.Size.Height * 0.7));
            pnlTSGButton.Location = new Point(pnlTSGInfo.Left, pnlTSGInfo.Top + pnlTSGInfo.Height);
            pnlTSGButton.Size = new Size(pnlTSG.Size.Width, pnlTSG.Size.Height - pnlTSGInfo.Size.Height - pnlTSGDiagram.Size.Height);
            for (int i = 0; i <= rbtFunction.Length - 1; i++) {
                // Width is split with integer division. A button panel 800 wide with 3 radio
                // buttons gives 266 each, placed at 0, 266 and 532, leaving 2 pixels unused on the
                // right.
                rbtFunction[i].Size = new Size(pnlTSGButton.Size.Width / rbtFunction.Length, pnlTSGButton.Size.Height);
                rbtFunction[i].Location = new Point(rbtFunction[i].Width * i, 0);
            }
            picTSG.Size = pnlTSGDiagram.Size;

            // Locate Controls of Panel pnlTSGInfo
            int strHeight = Convert.ToInt32((pnlTSGInfo.Size.Height / 4 - lblTSGInfoTitle[0].Size.Height) / 2);
            lblTSGInfoTitle[0].Location = new Point(10, strHeight);
            // The three columns start at x = 10, one third and two thirds of the panel width. A
            // width of 900 gives 900 / 6 * 2 = 300 and 900 / 6 * 4 = 600.
            lblTSGInfoTitle[1].Location = new Point(pnlTSGInfo.Size.Width / 6 * 2, strHeight);
            lblTSGInfoTitle[2].Location = new Point(pnlTSGInfo.Size.Width / 6 * 4, strHeight);

            lblTSGInfoTitle[3].Location = new Point(10, strHeight * 3 + lblTSGInfoTitle[0].Size.Height);
            lblTSGInfoTitle[4].Location = new Point(pnlTSGInfo.Size.Width / 6 * 2, strHeight * 3 + lblTSGInfoTitle[0].Size.Height);
            lblTSGInfoTitle[5].Location = new Point(pnlTSGInfo.Size.Width / 6 * 4, strHeight * 3 + lblTSGInfoTitle[0].Size.Height);

            lblTSGInfoTitle[6].Location = new Point(10, strHeight * 5 + lblTSGInfoTitle[0].Size.Height * 2);
            lblTSGInfoTitle[7].Location = new Point(pnlTSGInfo.Size.Width / 6 * 2, strHeight * 5 + lblTSGInfoTitle[0].Size.Height * 2);
            lblTSGInfoTitle[8].Location = new Point(pnlTSGInfo.Size.Width / 6 * 4, strHeight * 5 + lblTSGInfoTitle[0].Size.Height * 2);

            // The fourth row has only two titles: index 9 in the first column and index 10 in the
            // third.
            lblTSGInfoTitle[9].Location = new Point(10, strHeight * 7 + lblTSGInfoTitle[0].Size.Height * 3);
            lblTSGInfoTitle[10].Location = new Point(pnlTSGInfo.Size.Width / 6 * 4, strHeight * 7 + lblTSGInfoTitle[0].Size.Height * 3);

            // Content labels are offset by the widest title, so every content label begins the
            // same distance to the right of its title.
            int maxWidth = 0;
            for (int i = 0; i <= lblTSGInfoTitle.Length - 1; i++) {
                maxWidth = Math.Max(maxWidth, lblTSGInfoTitle[i].Size.Width);
            }
            // Each content label fills its third of the panel minus a 30-pixel margin and the
            // title width. With 900 / 3 = 300 and maxWidth 120, that gives 150.
            int tmpWidth = pnlTSGInfo.Size.Width / 3 - 30 - maxWidth;
            // lblTSGInfoTitle is indexed in step with lblTSGInfoContent, so the content array must
            // not be longer than the title array.
            for (int i = 0; i <= lblTSGInfoContent.Length - 1; i++) {
                lblTSGInfoContent[i].Location = new Point(lblTSGInfoTitle[i].Location.X + maxWidth, lblTSGInfoTitle[i].Location.Y);
                // The label whose title matches description 9 is widened from the left of content
                // 6 to the right of content 7, so it covers two columns. This relies on entries 6
                // and 7 having been sized earlier in this loop, which holds when the match comes
                // at a later index.
                if (lblTSGInfoTitle[i].Text.Equals(CustomizeButtons.AllButtons.TSGInfoLabelDescription[9])) {
                    lblTSGInfoContent[i].Size = new Size(lblTSGInfoContent[7].Left + lblTSGInfoContent[7].Width - lblTSGInfoContent[6].Left, 30);
                } else {
                    lblTSGInfoContent[i].Size = new Size(tmpWidth, 30);
                }
            }

            // Each line is read as "key:value". "ATE:true" sets ateEnable to true, "Debug" sets
            // outputEnable and other keys are ignored. A missing colon, a non-boolean value, or an
            // empty file (ReadLine returns null) throws, and the empty catch stops reading. Any
            // flags already set are kept.
            if (System.IO.File.Exists(SystemFolder.FoldersOperation.MasterFolderPath + "\\config.txt")) {
                try {
                    System.IO.StreamReader sr = new System.IO.StreamReader(SystemFolder.FoldersOperation.MasterFolderPath + "\\config.txt");
                    string[] argv;
                    string value;
                    do {
                        value = sr.ReadLine();
                        argv = value.Split(':');
                        if (argv[0].Equals("ATE")) {
                            ateEnable = Convert.ToBoolean(argv[1]);
                        } else if (argv[0].Equals("Debug")) {
                            outputEnable = Convert.ToBoolean(argv[1]);
                        }
                    } while (!sr.EndOfStream);
                } catch {
                }
            }
            // The ATE frequency points and default output power are loaded only after config.txt
            // has been parsed, since ateEnable comes from that file.
            if (ateEnable) {
                BELTANIX.SGATE.freq_point_init();
                BELTANIX.SGATE.load_default_sg_oapwr();
            }
        }

        /// <summary>
        /// The dongle is stopped first, then the UI thread blocks for 500 ms before the chart and
        /// the receive, capture and record threads are closed. Settings are saved before
        /// Environment.Exit(0), which ends the whole process, including any threads still running,
        /// so nothing after it runs.
        /// </summary>
        private void MainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            //To Close All Thread, and ShutDown the dongle
            StopDongle();

            System.Threading.Thread.Sleep(500);

            Stop3dChart();

            Set_Series_Active_And_Flag(1, false);
            Close_DORMEVAN2015_Receive_Data_Thread(0xff);
            Close_Dongle_Capture_Thread();

            Close_DORMEVAN2012_Receiving_Data_Thread();

            Close_Record_Thread();
            Close_All_Handle();

            Save_LastSetting_File();
            System.Environment.Exit(0);
        }

        /// <summary>
        /// The branches are checked in order: spectral chart, EVM, constellation. Only the focused
        /// chart is re-pinned. The EVM chart is relocated twice, once for its centered EVM area and
        /// once for its up-aligned EVM-versus-time area.
        /// </summary>
        private void MainForm_MouseWheel(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // For TeeChart In Different Span
            if (tchSpectralAnalysis.Focused)
            {
                Locate_TeeChart_DisplayArea(tchSpectralAnalysis);
            }
            else if (tchEVM.Focused)
            {
                Locate_Demod_DisplayArea(tchEVM, new Size(0, 0), (int)Constant.TeeChart_DemodulationMode.EVM, (int)Constant.TeeChart_Custom.AlwaysCentering);
                Locate_Demod_DisplayArea(tchEVM, new Size(0, 0), (int)Constant.TeeChart_DemodulationMode.EVMVSTime, (int)Constant.TeeChart_Custom.UpAlign);
            }
            else if (tchConstellation.Focused)
            {
                Locate_Demod_DisplayArea(tchConstellation, new Size(0, 0), (int)Constant.TeeChart_DemodulationMode.EVM, (int)Constant.TeeChart_Custom.UpAlign);
            }
        }

        /// <summary>
        /// Remembers the serial shown now (first 10 characters) and rebuilds the list only from
        /// entries whose USB info differs from a default USBDongleInfo. Substring(0, 10) throws if
        /// a listed serial is shorter than 10 characters.
        /// </summary>
        private void Refresh_DORMEVAN_SerialNumber_ComboBox(List<DongleParameter.DORMEVANDongleInfo> _DORMEVANDongle)
        {
            // Save Dongle SerialNumber
            string tmpSerialNumber = cboDeviceSerialNumber[(int)Constant.DonglePath.Left].Text;
            int tmpIndex = -1;
            // Clear Items of ComboBox
            cboDeviceSerialNumber[(int)Constant.DonglePath.Left].Items.Clear();
            for (int i = 0; i <= _DORMEVANDongle.Count - 1; i++)
            {
                if (!DeviceManagement.USBDongle.Is_USBDongle_Same(_DORMEVANDongle[i].USBDongleInfo, new DeviceManagement.USBDongleInfo()))
                {
                    cboDeviceSerialNumber[(int)Constant.DonglePath.Left].Items.Add(_DORMEVANDongle[i].USBDongleInfo.SerialNumber.Substring(0, 10));

                    // Per-dongle subdirectories are initialized for every listed dongle on each
                    // refresh, not just for new ones.
                    SystemFolder.FoldersOperation.Dongle_SubDirectories_Initialize(_DORMEVANDongle[i].USBDongleInfo.SerialNumber);
                    if (tmpSerialNumber == _DORMEVANDongle[i].USBDongleInfo.SerialNumber.Substring(0, 10))
                    {
                        // tmpIndex holds the position i in _DORMEVANDongle of the dongle whose
                        // short serial matches the one shown before the list was cleared.
                        tmpIndex = i;
                    }
                }
            }
            if (cboDeviceSerialNumber[(int)Constant.DonglePath.Left].Items.Count != 0)
            {
                // Enable All Components
                Set_Panel_State(true);
                // When the previous serial is no longer present, the first item is selected.
                if (tmpIndex == -1)
                {
                    tmpIndex = 0;
                }
                cboDeviceSerialNumber[(int)Constant.DonglePath.Left].SelectedIndex = tmpIndex;
            }
            else
            {
                // With no dongle listed, the input and second-function controls are hidden and the
                // panels disabled. The settings file is saved before curDORMEVANDongle is replaced
                // by a default instance and the labels are cleared.
                Set_Input_Controls_Invisible();
                Set_All_SecondFunctionButtons_Invisible();
                Set_Panel_State(false);
                Save_LastSetting_File();
                // Clear curDORMEVANDongle Data
                curDORMEVANDongle = new DongleParameter.DORMEVANDongleInfo();
                lblDeviceName[0].Text = Constant.EmptyString;
                lblDeviceStatus[0].Text = Constant.EmptyString;
                lblSummary.Text = SpectrumAnalyzer.Model.Return_Product_Description(null);
                btnSystem[btnSystem.Length - 1].Text = CustomizeButtons.AllButtons.Return_Master_Switch_Button_Text(false);
            }
        }

        /// <summary>
        /// Matches by prefix: _SerialNumber is compared with the same-length start of each stored
        /// serial, so "ABC123" matches "ABC123XYZ9". Entries with a null serial are skipped, the
        /// first match wins and -1 means none. A _SerialNumber longer than a stored serial makes
        /// Substring throw.
        /// </summary>
        private int Return_DORMEVANDongle_SelectedIndex(string _SerialNumber)
        {
            for (int i = 0; i <= DORMEVANDongle.Count - 1; i++)
            {
                if (DORMEVANDongle[i].USBDongleInfo.SerialNumber != null && _SerialNumber == DORMEVANDongle[i].USBDongleInfo.SerialNumber.Substring(0, _SerialNumber.Length))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Each display area is a group of TeeChart_PictureEditorPointQuantity consecutive shape
        /// series starting at SpectralAnalysis_Zoom0Main. Without given sizes, each group's first
        /// shape is measured as width X1 - X0 and height Y0 - Y1, with Y0 as the top. Zoom0 is
        /// pinned to the top-right of the axes, Zoom1 to its left, Zoom2 to the top-left and Zoom3
        /// to Zoom2's right.
        /// </summary>
        private void Locate_TeeChart_DisplayArea(AxTeeChart.AxTChart _TeeChart, Size[] _DisplayAreasSize = null)
        {
            //The mark-function is activated when the Corner Key is pressed to switch the main key, then it will stop the timer. 
            //When it comes to adjust the area successfully, the Scroll Key is pressed and the corner keys will switch the main key again, 
            //finally it will stop the timer from being forward too. 
            Size[] tmpDisplayAreasSize = new Size[(int)Constant.TeeChart_DisplayArea.Count];
            int tmpSeriesIndex = (int)Constant.TeeChart_ShapePosition.SpectralAnalysis_Zoom0Main;
            if (_DisplayAreasSize == null)
            {
                for (int i = tmpDisplayAreasSize.GetLowerBound(0); i <= tmpDisplayAreasSize.Length - 1; i++)
                {
                    // Only the first shape of each group is measured. The shapes stacked below it
                    // are rebuilt from it by the inner loop further down.
                    tmpDisplayAreasSize[i] = new Size(Convert.ToInt32(_TeeChart.Series(tmpSeriesIndex).asShape.X1 - _TeeChart.Series(tmpSeriesIndex).asShape.X0), Convert.ToInt32(_TeeChart.Series(tmpSeriesIndex).asShape.Y0 - _TeeChart.Series(tmpSeriesIndex).asShape.Y1));
                    tmpSeriesIndex += Constant.TeeChart_PictureEditorPointQuantity;
                }
            }
            else
            {
                // Supplied sizes are indexed by the TeeChart_DisplayArea values, so the array
                // needs an entry for each area that is used.
                tmpDisplayAreasSize = _DisplayAreasSize;
            }
            double tmpBottomMaximum = _TeeChart.Axis.Bottom.Maximum;
            double tmpLeftMaximum = _TeeChart.Axis.Left.Maximum;

            tmpSeriesIndex = (int)Constant.TeeChart_ShapePosition.SpectralAnalysis_Zoom0Main;
            for (int i = tmpDisplayAreasSize.GetLowerBound(0); i <= tmpDisplayAreasSize.Length - 1; i++)
            {
                if (i == (int)Constant.TeeChart_DisplayArea.Zoom0MainDisplay)
                {
                    // With a bottom maximum of 100 and a Zoom0 width of 20, X0 = 80 and X1 = 100.
                    _TeeChart.Series(tmpSeriesIndex).asShape.X0 = tmpBottomMaximum - tmpDisplayAreasSize[(int)Constant.TeeChart_DisplayArea.Zoom0MainDisplay].Width;
                    _TeeChart.Series(tmpSeriesIndex).asShape.Y0 = tmpLeftMaximum;
                    _TeeChart.Series(tmpSeriesIndex).asShape.X1 = tmpBottomMaximum;
                    _TeeChart.Series(tmpSeriesIndex).asShape.Y1 = _TeeChart.Series(tmpSeriesIndex).asShape.Y0 - tmpDisplayAreasSize[(int)Constant.TeeChart_DisplayArea.Zoom0MainDisplay].Height;
                }
                else if (i == (int)Constant.TeeChart_DisplayArea.Zoom1AuxiliaryDisplay)
                {
                    // Zoom1 reads the group just before it, so it must follow Zoom0 in both the
                    // enum and the loop. With Zoom0 at X0 = 80 and a width of 15, Zoom1 spans 65
                    // to 80.
                    _TeeChart.Series(tmpSeriesIndex).asShape.X0 = _TeeChart.Series(tmpSeriesIndex - Constant.TeeChart_PictureEditorPointQuantity).asShape.X0 - tmpDisplayAreasSize[(int)Constant.TeeChart_DisplayArea.Zoom1AuxiliaryDisplay].Width;
                    _TeeChart.Series(tmpSeriesIndex).asShape.Y0 = tmpLeftMaximum;
                    _TeeChart.Series(tmpSeriesIndex).asShape.X1 = _TeeChart.Series(tmpSeriesIndex).asShape.X0 + tmpDisplayAreasSize[(int)Constant.TeeChart_DisplayArea.Zoom1AuxiliaryDisplay].Width;
                    _TeeChart.Series(tmpSeriesIndex).asShape.Y1 = _TeeChart.Series(tmpSeriesIndex).asShape.Y0 - tmpDisplayAreasSize[(int)Constant.TeeChart_DisplayArea.Zoom1AuxiliaryDisplay].Height;
                }
                else if (i == (int)Constant.TeeChart_DisplayArea.Zoom2MainDisplay)
                {
                    _TeeChart.Series(tmpSeriesIndex).asShape.X0 = _TeeChart.Axis.Bottom.Minimum;
                    _TeeChart.Series(tmpSeriesIndex).asShape.Y0 = tmpLeftMaximum;
                    _TeeChart.Series(tmpSeriesIndex).asShape.X1 = _TeeChart.Series(tmpSeriesIndex).asShape.X0 + tmpDisplayAreasSize[(int)Constant.TeeChart_DisplayArea.Zoom2MainDisplay].Width;
                    _TeeChart.Series(tmpSeriesIndex).asShape.Y1 = _TeeChart.Series(tmpSeriesIndex).asShape.Y0 - tmpDisplayAreasSize[(int)Constant.TeeChart_DisplayArea.Zoom2MainDisplay].Height;
                }
                else if (i == (int)Constant.TeeChart_DisplayArea.Zoom3AuxiliaryDisplay)
                {
                    // Zoom3 starts at Zoom2's right edge, which rests on the same ordering rule:
                    // Zoom2 is pinned at the bottom axis minimum and Zoom3 follows it.
                    _TeeChart.Series(tmpSeriesIndex).asShape.X0 = _TeeChart.Series(tmpSeriesIndex - Constant.TeeChart_PictureEditorPointQuantity).asShape.X1;
                    _TeeChart.Series(tmpSeriesIndex).asShape.Y0 = tmpLeftMaximum;
                    _TeeChart.Series(tmpSeriesIndex).asShape.X1 = _TeeChart.Series(tmpSeriesIndex).asShape.X0 + tmpDisplayAreasSize[(int)Constant.TeeChart_DisplayArea.Zoom3AuxiliaryDisplay].Width;
                    _TeeChart.Series(tmpSeriesIndex).asShape.Y1 = _TeeChart.Series(tmpSeriesIndex).asShape.Y0 - tmpDisplayAreasSize[(int)Constant.TeeChart_DisplayArea.Zoom3AuxiliaryDisplay].Height;
                }
                // The remaining shapes in the group are stacked downward under the first one, with
                // the same X range and height. Y0 = 100 and Y1 = 90 on the first shape give 90 and
                // 80 on the second.
                for (int j = 1; j <= Constant.TeeChart_PictureEditorPointQuantity - 1; j++)
                {
                    _TeeChart.Series(tmpSeriesIndex + j).asShape.X0 = _TeeChart.Series(tmpSeriesIndex + j - 1).asShape.X0;
                    _TeeChart.Series(tmpSeriesIndex + j).asShape.Y0 = _TeeChart.Series(tmpSeriesIndex + j - 1).asShape.Y1;
                    _TeeChart.Series(tmpSeriesIndex + j).asShape.X1 = _TeeChart.Series(tmpSeriesIndex + j - 1).asShape.X1;
                    _TeeChart.Series(tmpSeriesIndex + j).asShape.Y1 = _TeeChart.Series(tmpSeriesIndex + j).asShape.Y0 + (_TeeChart.Series(tmpSeriesIndex + j - 1).asShape.Y1 - _TeeChart.Series(tmpSeriesIndex + j - 1).asShape.Y0);
                }
                tmpSeriesIndex += Constant.TeeChart_PictureEditorPointQuantity;
            }
        }

        /// <summary>
        /// pnlMainDisplay, pnlSystemButtons[0] and the Recorder button are enabled whatever the
        /// flag is, while the other panels follow _bEnable.
        /// </summary>
        private void Set_Panel_State(bool _bEnable)
        {
            //**** Enable pnlMainDisplay, pnlFunctionButtons and pnlKeyButtons ****
            pnlMainDisplay.Enabled = true;
            pnlFunctionButtons.Enabled = _bEnable;
            pnlKeyButtons.Enabled = _bEnable;
            for (int i = pnlDeviceStatus.GetLowerBound(0); i <= pnlDeviceStatus.GetLength(0) - 1; i++)
            {
                pnlDeviceStatus[i].Enabled = _bEnable;
            }
            //**** Enable pnlSystemButtons which Index = 0 and 1 ****
            pnlSystemButtons[0].Enabled = true;
            pnlSystemButtons[1].Enabled = _bEnable;
            // foreach casts every child of pnlSystemButtons[0] to Button, so that panel must hold
            // only buttons or the loop throws InvalidCastException.
            foreach (Button tmpButton in pnlSystemButtons[0].Controls)
            {
                tmpButton.Enabled = _bEnable;
            }
            //Recorded Function buttons are disabled after the dongle being inactive, when the system is reopen again and the dongle is active, these buttons won't be enabled at last. 
            btnSystem[(int)Constant.System.Recorder].Enabled = true;
        }

        private void Set_All_SecondFunctionButtons_Invisible()
        {
            for (int i = btnSecondFunction.GetLowerBound(0); i <= btnSecondFunction.Length - 1; i++)
            {
                btnSecondFunction[i].Visible = false;
            }
            // Clearing the Tag and the corner unit label leaves no second-function page marked as
            // shown.
            pnlSecondFunctionButtons.Tag = Constant.EmptyString;
            lblCornerUnit.Text = Constant.EmptyString;
        }

        private void Set_All_Controls_Default()
        {
            Set_Panel_State(false);
            Set_All_SecondFunctionButtons_Invisible();
            Set_Input_Controls_Invisible();
            // A default dongle built here, separate from curDORMEVANDongle, supplies the
            // parameters used to shape the spectral chart before any real dongle is chosen.
            DongleParameter.DORMEVANDongleInfo tmpVSADongle = new DongleParameter.DORMEVANDongleInfo();
            DongleParameter.VSA2017.Set_Default_Value(ref tmpVSADongle, null);

            //Update the tchSpectralAnalysis Structure to Address the IF bandwidth option list changing according to ADC Fs setting 
            Update_Spectral_Analysis_TeeChart_Structure(tchSpectralAnalysis, Constant.SpectralAnalysisMode.Normal, tmpVSADongle);

            // Scroll button states are computed after the second-function buttons are hidden, so
            // they reflect the cleared state.
            Set_ScrollButton_EnableStatus(btnSecondFunction, ref btnVerticalScroll);
            Set_ScrollButton_EnableStatus(btnAuxiliaryFuction, ref btnHorizontalScroll);
        }

        private void Variable_Initialize()
        {
            bFlashSwitch = false;
            bFastScan = false;
            bSingleScan = false;
            LimitLineFailInfoString = string.Empty;
            Set_SaveOption(false);
            Series_Active_Flag_Initialize();
            ReferenceLine_Initialize();
            SpectrumAnalyzer.Marker.MarkFunction.Marker_Initialize();
            FIR.FirTypeInitialize();
            LimitLine_Initialize();
            ChannelPower_Initialize();
            Record_Initialize();
            TeeChart_Left_Axis_Initialize();
            Spectral_Analysis_TeeChart_DisplayArea_Initialize(tchSpectralAnalysis);

            Update_Header_Text();
            // The serial port is initialized with a port name read from a file, after the chart
            // and header setup above.
            SerialPort_Initialize(Get_SerialPort_Name_From_File());
        }

        private void New_Dongle_Initialize()
        {
            // Must run after curDORMEVANDongle holds the new dongle, since the fast-scan flag
            // comes from its point count. Unlike Variable_Initialize, it leaves the reference
            // lines, limit lines, FIR type and serial port unchanged.
            bFastScan = DongleParameter.DORMEVAN2012.IsFastScan(curDORMEVANDongle.DORMEVAN2012Para.Points);
            bSingleScan = false;
            bPointsChanged = true;
            LimitLineFailInfoString = string.Empty;

            Spectral_Analysis_TeeChart_DisplayArea_Initialize(tchSpectralAnalysis);

            Update_Header_Text();
            SpectrumAnalyzer.Marker.MarkFunction.Marker_Initialize();
            Record_Initialize();
            ChannelPower_Initialize();
        }
    }
}
