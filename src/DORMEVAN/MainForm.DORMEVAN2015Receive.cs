/*
 * Selecting a device in a combo box opens the serial port of the matching dongle, sets up the
 * function buttons for that device slot and, for slots 0 and 2, runs a one-time calibration query
 * and loads the saved settings. For the USB dongle, Send_DORMEVAN2015_Command_Process stops the
 * dongle and both worker threads, sends a command packet, and restarts the threads when bit 15 of
 * ptlMode is set. The capture thread reads fixed-size packets into a pinned ring buffer and turns
 * them into dB spectra, FFT spectra, analog demodulation output or EVM figures, then raises
 * bRefreshChart. The refresh thread polls that flag and has the UI thread draw the charts through
 * BeginInvoke/EndInvoke. The two threads share the data arrays (dblRawData, iPoint/qPoint, the
 * phase-shift arrays, EVM) through fields.
 */
using System;
using System.Windows.Forms;

namespace DORMEVAN
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// The button's Tag picks the action. Tag 0 with non-empty text stores it in SN and calls
        /// sendSN, and Tag 1 closes the panel. Empty text with Tag 0, or any other Tag, does
        /// nothing. Convert.ToInt32 turns a null Tag into 0, so a button with no Tag acts as the
        /// send button.
        /// </summary>
        private void btnSetSN_Click(object sender, EventArgs e)
        {
            if (Convert.ToInt32(((Button)sender).Tag) == 0)
            {
                if (!string.IsNullOrEmpty(txtSN.Text))
                {
                    SN = txtSN.Text;
                    sendSN();
                    return;
                }
            }
            else if (Convert.ToInt32(((Button)sender).Tag) == 1)
            {
                this.Close_SetSN_Panel();
            }
        }

        /// <summary>
        /// The combo's Tag (0 to 3) is the device slot. It indexes lblDeviceStatus and
        /// lblDeviceName and picks the function-button set. The combo text is matched against the
        /// known dongles' serial numbers.
        /// </summary>
        private void cboDeviceSerialNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Any open port is shut first. StopDongle runs, then a one-second sleep, then
                // Close and closePort, so the stop is issued while the port is still open.
                if (this.mySerialPort.IsOpen)
                {
                    this.StopDongle();
                    System.Threading.Thread.Sleep(1000);
                    this.mySerialPort.Close();
                    this.closePort();
                }

                foreach (CallaZa.BELTANIXDongleInfo beltanixDongleInfo in this.BELTANIXDongleList)
                {
                    // Serials of 10 or more characters match on their first 10 characters, and
                    // shorter ones must match exactly. For example, a 12-character serial matches
                    // combo text equal to its first 10 characters, while a 6-character serial
                    // needs all 6 to be equal.
                    if ((beltanixDongleInfo.SerialNumber.Length >= 10 && beltanixDongleInfo.SerialNumber.Substring(0, 10).Equals(((ComboBox)sender).Text)) ||
                        (beltanixDongleInfo.SerialNumber.Length < 10 && beltanixDongleInfo.SerialNumber.Equals(((ComboBox)sender).Text)))
                    {
                        // Only the first matching dongle is used, because of the break below.
                        this.mySerialPort.PortName = beltanixDongleInfo.ComPort;

                        this.mySerialPort.Open();

                        // The text "Connected" is also a state marker: the checks further down
                        // compare these labels against that exact string.
                        this.lblDeviceStatus[Convert.ToInt32(((ComboBox)sender).Tag)].Text = "Connected";
                        this.lblDeviceName[Convert.ToInt32(((ComboBox)sender).Tag)].Text = SpectrumAnalyzer.Model.Return_Device_Model(Convert.ToInt32(((ComboBox)sender).Tag), ((ComboBox)sender).Text);

                        // Slots 0 (SA) and 2 (SCOPE) hide pnlTSG, and slots 1 (SG) and 3 (AWG)
                        // show it. BringToFront is called in every case.
                        if (Convert.ToInt32(((ComboBox)sender).Tag) == 0)
                        {
                            SetFunctionButtonText(CustomizeButtons.AllButtons.SAFunctionButtonsDescription, "SA");

                            pnlTSG.Visible = false;
                            pnlTSG.BringToFront();
                        }
                        else if (Convert.ToInt32(((ComboBox)sender).Tag) == 1)
                        {
                            SetFunctionButtonText(CustomizeButtons.AllButtons.SGFunctionButtonsDescription, "SG");

                            pnlTSG.Visible = true;
                            pnlTSG.BringToFront();
                        }
                        else if (Convert.ToInt32(((ComboBox)sender).Tag) == 2)
                        {
                            SetFunctionButtonText(CustomizeButtons.AllButtons.ScopeFunctionButtonsDescription, "SCOPE");

                            pnlTSG.Visible = false;
                            pnlTSG.BringToFront();
                        }
                        else if (Convert.ToInt32(((ComboBox)sender).Tag) == 3)
                        {
                            SetFunctionButtonText(CustomizeButtons.AllButtons.AWGFunctionButtonsDescription, "AWG");

                            pnlTSG.Visible = true;
                            pnlTSG.BringToFront();
                        }

                        // This is assigned only on a match. If no dongle matches,
                        // CurrentBELTANIXDongle keeps whatever it held before, and the code below
                        // uses that value.
                        this.CurrentBELTANIXDongle = beltanixDongleInfo;

                        break;
                    }
                }

                // This stop and the panel reset run whether or not a dongle matched.
                this.StopDongle();
                this.Set_Panel_State(true);
                this.Set_Input_Controls_Invisible();

                // Labels are not cleared in this method, so a slot marked "Connected" by an
                // earlier selection still passes this test.
                if (this.lblDeviceStatus[0].Text.Equals("Connected"))
                {
                    // LoadCalFile is set before the queries are sent, so the calibration load runs
                    // only once per dongle object. That also stops it from repeating when the
                    // SelectedIndex change below raises this event again.
                    if (this.CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.AutoLoad && !this.CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.LoadCalFile)
                    {
                        this.CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.LoadCalFile = true;

                        System.Threading.Thread.Sleep(100);
                        this.querySN();
                        System.Threading.Thread.Sleep(100);
                        // The calibration receive state is reset before the first query package
                        // goes out. This path uses calibration type 2, and the scope path below
                        // uses type 3.
                        this.CalibrationBuffer.Clear();
                        this.currentCaliSeq = 0;
                        this.currentCaliType = 2;
                        this.packageTotal = 0;
                        this.sendQueryCaliPackage();
                        System.Threading.Thread.Sleep(500);
                        // After the serial list is rebuilt, the item equal to the full serial
                        // number is reselected. Setting SelectedIndex to a different index raises
                        // SelectedIndexChanged, which re-enters this handler, but with LoadCalFile
                        // already true.
                        this.updateSerialNumberComboBox(0);

                        for (Int32 i = 0; i < ((ComboBox)sender).Items.Count; i++)
                        {
                            if (((ComboBox)sender).Items[i].Equals(this.CurrentBELTANIXDongle.SerialNumber) == true)
                            {
                                ((ComboBox)sender).SelectedIndex = i;

                                break;
                            }
                        }

                        System.Threading.Thread.Sleep(500);
                    }

                    // The per-serial folders are created first, then the global settings are read
                    // by ref into bLastSetting. The path is built from the settings folder, the
                    // preset folder and the dongle's subdirectory.
                    SystemFolder.FoldersOperation.Dongle_SubDirectories_Initialize(this.CurrentBELTANIXDongle.SerialNumber);
                    string strDirectoryPath = SystemFolder.FoldersOperation.Get_SubDirectory_Path(string.Empty, this.CurrentBELTANIXDongle);

                    GlobalSettingsFile.Function.Read_Global_Settings_File(SystemFolder.FoldersOperation.SettingsFolderPath + SystemFolder.FoldersOperation.PresetFolderPath + strDirectoryPath, ref this.bLastSetting);
                }
                else if (this.lblDeviceStatus[2].Text.Equals("Connected") && !this.CurrentBELTANIXDongle.SADongleParameter.Scope.LoadCalParam)
                {
                    this.CurrentBELTANIXDongle.SADongleParameter.Scope.LoadCalParam = true;

                    System.Threading.Thread.Sleep(100);
                    this.CalibrationBuffer.Clear();
                    this.currentCaliSeq = 0;
                    this.currentCaliType = 3;
                    this.packageTotal = 0;
                    this.sendQueryCaliPackage();
                    System.Threading.Thread.Sleep(500);
                }

                // Clicking the first main and secondary function buttons puts the UI into its
                // first function view for the connected device.
                if (this.lblDeviceStatus[0].Text.Equals("Connected") || this.lblDeviceStatus[2].Text.Equals("Connected"))
                {
                    this.btnFunction[0].PerformClick();
                    this.btnSecondFunction[0].PerformClick();
                }
            }
            catch (Exception ex)
            {
                // Any exception message goes into slot 0's label, whichever slot was selected.
                // That label then no longer equals "Connected".
                this.lblDeviceStatus[0].Text = ex.Message;
            }
        }

        #region DORMEVAN2015 Receive Data Function Area

        private void Start_DORMEVAN2015_Receive_Data_Thread()
        {
            // Each call creates new Thread objects, so the previous threads must be stopped first;
            // Send_DORMEVAN2015_Command_Process stops them before calling this. As a background
            // thread, the capture thread does not keep the process alive.
            DORMEVAN2017CaptureIQThread = new System.Threading.Thread(new System.Threading.ThreadStart(Run_DORMEVAN2017_Capture_IQ_Thread));
            DORMEVAN2017CaptureIQThread.IsBackground = true;
            DORMEVAN2017CaptureIQThread.Priority = System.Threading.ThreadPriority.Highest;
            DORMEVAN2017CaptureIQThread.Start();


            DORMEVAN2017RefreshChartThread = new System.Threading.Thread(new System.Threading.ThreadStart(Run_DORMEVAN2017_Refresh_Chart));
            // This is a foreground thread, so the process will not exit while it runs.
            // Close_DORMEVAN2015_Receive_Data_Thread has to stop it.
            DORMEVAN2017RefreshChartThread.IsBackground = false;
            DORMEVAN2017RefreshChartThread.Priority = System.Threading.ThreadPriority.BelowNormal;
            // SetApartmentState has to be called before Start; the runtime rejects it on a thread
            // that has already started.
            DORMEVAN2017RefreshChartThread.SetApartmentState(System.Threading.ApartmentState.MTA);
            DORMEVAN2017RefreshChartThread.Start();
        }

        /// <summary>
        /// A packet passes when bytes 0 to 11 are all zero and bytes 14–15, read little-endian,
        /// equal _dataLength. The loop breaks at byte 15, so bytes 12 and 13 and the payload are
        /// not examined. Example: _dataLength 1024 passes with byte 14 = 0 and byte 15 = 4, since 0
        /// + 4 × 256 = 1024. If _rxBufferLength is below 16, only the zero check runs.
        /// </summary>
        private bool Is_Correct_Packet(int _offset, int _rxBufferLength, byte[] _rxBuffer, ushort _dataLength)
        {
            for (int i = 0; i < _rxBufferLength; i++)
            {
                if (i < 12)
                {
                    if (_rxBuffer[_offset + i] != 0)
                    {
                        return false;
                    }
                }
                else if (i == 15)
                {
                    if (_dataLength != Convert.ToUInt16(_rxBuffer[_offset + 14] + _rxBuffer[_offset + 15] * 256))
                    {
                        return false;
                    }
                    else { break; }
                }
            }
            return true;
        }

        /// <summary>
        /// The thread pins rxBuffer so that ReadFile can write into it by address. It also pins the
        /// two phase-shift arrays, whose addresses the eye diagram in DORMEVAN2015_Refresh_Chart
        /// copies from. It then loops until bCaptureIQThread is cleared.
        /// </summary>
        public void Run_DORMEVAN2017_Capture_IQ_Thread()
        {
            bCaptureIQThread = true;
            int NumberOfBytesRead = 0;
            Win32.OVERLAPPED ovl = new Win32.OVERLAPPED();

            // Only the rxBuffer handle is checked and freed before pinning again, so each restart
            // of the thread holds a single pin on rxBuffer.
            if (hRxDataBufferObject.IsAllocated) { hRxDataBufferObject.Free(); }

            hRxDataBufferObject = System.Runtime.InteropServices.GCHandle.Alloc(rxBuffer, System.Runtime.InteropServices.GCHandleType.Pinned);

            pRxDataBufferObject = hRxDataBufferObject.AddrOfPinnedObject();

            hIPointObject = System.Runtime.InteropServices.GCHandle.Alloc(iPhaseShiftPoint, System.Runtime.InteropServices.GCHandleType.Pinned);

            pIPointObject = hIPointObject.AddrOfPinnedObject();

            hQPointObject = System.Runtime.InteropServices.GCHandle.Alloc(qPhaseShiftPoint, System.Runtime.InteropServices.GCHandleType.Pinned);

            pQPointObject = hQPointObject.AddrOfPinnedObject();

            // Each packet is a 16-byte header plus 4 bytes per point. For example, 256 points give
            // 1040 bytes per packet and an expected length field of 1024. Convert.ToUInt16 throws
            // once ptlTxPoints × 4 exceeds 65535.
            Int32 singleBufferLength = curDORMEVANDongle.VSA2017Para.ptlTxPoints * 4 + 16;
            int updateBufferAddr = 0;
            UInt16 checkDataLength = Convert.ToUInt16(curDORMEVANDongle.VSA2017Para.ptlTxPoints * 4);

            // These values are read once per thread start, so changing them needs the thread
            // restarted, which Send_DORMEVAN2015_Command_Process does. ScanMode, AmplitudeOffset and
            // the series flags are read live on every packet.
            UInt16 txPoints = curDORMEVANDongle.VSA2017Para.ptlTxPoints;
            double referenceValue = curDORMEVANDongle.VSA2017Para.ReferenceValue;
            bool blReverse = curDORMEVANDongle.VSA2017Para.ReverseFrequencyOfFFT;

            byte demodulationMode = curDORMEVANDongle.VSA2017Para.DemodulationMode;

            do
            {
                // Data is read into the current ring slot, at pRxDataBufferObject plus
                // updateBufferAddr.
                Win32.Kernel.ReadFile(curDORMEVANDongle.USBDongleInfo.DeviceHandle, pRxDataBufferObject + updateBufferAddr, singleBufferLength, ref NumberOfBytesRead, ref ovl);
                // A read of any other length is skipped without moving the slot, so the next read
                // overwrites the same place.
                if (NumberOfBytesRead == singleBufferLength)
                {
                    if (Is_Correct_Packet(updateBufferAddr, singleBufferLength, rxBuffer, checkDataLength) == true)
                    {
                        // This logs header byte 12 and the slot offset of each valid packet.
                        Console.WriteLine("*" + rxBuffer[updateBufferAddr + 12] + " Addr:" + updateBufferAddr);

                        Int32 dataIndex = rxBuffer[updateBufferAddr + 13];
                        Int32 queryAddr = updateBufferAddr + 16;
                        for (int i = 0; i < txPoints; i++)
                        {
                            if (dataIndex == 1)
                            {
                                // A point is processed in continuous mode (ScanMode 0), or in
                                // single-scan mode once SingleScanSwitchOn has been armed.
                                if (curDORMEVANDongle.VSA2017Para.ScanMode == 0 || (curDORMEVANDongle.VSA2017Para.ScanMode != 0 && this.SingleScanSwitchOn == true))
                                {
                                    // The four bytes are read little-endian and converted with 10
                                    // × log10. For example, bytes 0x10, 0x27, 0, 0 give 10000,
                                    // which is 40 dB before ReferenceValue is subtracted and
                                    // AmplitudeOffset added. A value of zero gives log10(0), which
                                    // is negative infinity.
                                    double amplitude = (10 * Math.Log10((double)(rxBuffer[i * 4 + queryAddr] + rxBuffer[i * 4 + 1 + queryAddr] * 256 + rxBuffer[i * 4 + 2 + queryAddr] * 256 * 256 + rxBuffer[i * 4 + 3 + queryAddr] * 256 * 256 * 256)) - referenceValue + curDORMEVANDongle.VSA2017Para.AmplitudeOffset);

                                    // When the waterfall is active it takes each point, and
                                    // dblRawData and the density grid are not updated.
                                    if (SpectralAnalysisNormalSeriesActiveFlag[(int)SpectrumAnalyzer.SpectralAnalysis.NormalSeries.Waterfall] == true)
                                    {
                                        SpectrumAnalyzer.Waterfall.WaterfallFunction.Make_yWaterfall(amplitude, i, txPoints);
                                    }
                                    else
                                    {
                                        // The raw value is stored shifted by the left axis
                                        // maximum. Data_Processing(i) then works on point i after
                                        // dblRawData[i] has been written.
                                        dblRawData[i] = amplitude + LeftAxisMaxValueOfSpectralAnalysis[0];
                                        Data_Processing(i);

                                        if (SpectralAnalysisNormalSeriesActiveFlag[(int)SpectrumAnalyzer.SpectralAnalysis.NormalSeries.Density] == true)
                                        {
                                            SpectrumAnalyzer.Density.DensityFunction.Make_yDensity(amplitude, i, txPoints, (SpectrumAnalyzer.Density.DensityFunction.EscapeFactorCoefficient[curDORMEVANDongle.VSA2017Para.DensityEscapeFactorCoefficientIndex]));
                                        }
                                    }
                                }
                            }
                            else if (dataIndex == 0)
                            {
                                // Each pair of bytes is read little-endian and cast to short, so
                                // it becomes signed. For example, bytes 0xFF, 0xFF give 65535, and
                                // the cast turns that into -1.
                                iPoint[i] = (short)(rxBuffer[i * 4 + queryAddr] + rxBuffer[i * 4 + 1 + queryAddr] * 256);
                                qPoint[i] = (short)(rxBuffer[i * 4 + 2 + queryAddr] + rxBuffer[i * 4 + 3 + queryAddr] * 256);
                            }
                        }

                        if (dataIndex == 0)
                        {
                            // Once a full I/Q packet is in, the demodulation mode chosen at thread
                            // start decides the processing. Null gives an FFT spectrum, AM/PM/FM
                            // give dephasing followed by demodulation and FIR filtering, and the
                            // digital modes give a phase estimate, dephasing and EVM.
                            if (demodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.Null))
                            {
                                if (curDORMEVANDongle.VSA2017Para.ScanMode == 0 || (curDORMEVANDongle.VSA2017Para.ScanMode != 0 && this.SingleScanSwitchOn == true))
                                {
                                    FFT_Convert(iPoint, qPoint, dblRBW, blReverse);
                                }
                            }
                            else if (demodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.AM) ||
                                 demodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.PM) ||
                                 demodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.FM))
                            {
                                // When AutoPhaseShift is on, the analog path does not assign
                                // phase, so the value left from an earlier packet or setting is
                                // used.
                                if (curDORMEVANDongle.VSA2017Para.AutoPhaseShift == false)
                                {
                                    phase = curDORMEVANDongle.VSA2017Para.ShiftPhase;
                                }

                                DSP.VSA2017.Make_IQ_Dephasing(iPoint, qPoint, txPoints, phase, ref iPhaseShiftPoint, ref qPhaseShiftPoint);
                                double[] sourcePoint = DSP.VSA2017.Excute_Analog_Demodulation((DongleParameter.VSA2017.DemodulationMode)demodulationMode, iPhaseShiftPoint, qPhaseShiftPoint, txPoints);
                                // A new array replaces AnalogDemodulationData on every packet. The
                                // chart draws it using that array's own Length, not txPoints.
                                AnalogDemodulationData = DSP.VSA2017.Excute_FIR_Module(DSP.VSA2017.AnalogDemodulationFIRCoefficient, DSP.VSA2017.AnalogDemodulationFIRCoefficient.Length, sourcePoint, sourcePoint.Length);
                            }
                            else if (demodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.BPSK) ||
                                 demodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.QPSK) ||
                                 demodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode._8PSK) ||
                                 demodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.GMSK) ||
                                 demodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.MSK))
                            {
                                // For digital modes with AutoPhaseShift on, the phase is estimated
                                // from this packet's raw I/Q and the SamplesDividedBySymbol
                                // setting.
                                if (curDORMEVANDongle.VSA2017Para.AutoPhaseShift == true)
                                {
                                    phase = DSP.VSA2017.Get_Phase_Of_Digital_Demodulation((DongleParameter.VSA2017.DemodulationMode)demodulationMode, iPoint, qPoint, (Int32)txPoints, Convert.ToInt32(curDORMEVANDongle.VSA2017Para.SamplesDividedBySymbol));
                                }
                                else
                                {
                                    phase = curDORMEVANDongle.VSA2017Para.ShiftPhase;
                                }

                                DSP.VSA2017.Make_IQ_Dephasing(iPoint, qPoint, txPoints, phase, ref iPhaseShiftPoint, ref qPhaseShiftPoint);
                                DSP.VSA2017.Calculate_EVM((DongleParameter.VSA2017.DemodulationMode)demodulationMode, iPhaseShiftPoint, qPhaseShiftPoint, (Int32)txPoints, ref EVM, ref EVMPointVisible, ref EVM_AVE);
                            }
                        }

                        // After each valid packet that passes the scan gate, the single-scan arm
                        // is cleared, so single-scan mode processes one packet per arm. The
                        // waterfall row advances once per packet. Channel power and occupied
                        // bandwidth are recomputed from their series.
                        if (curDORMEVANDongle.VSA2017Para.ScanMode == 0 || (curDORMEVANDongle.VSA2017Para.ScanMode != 0 && this.SingleScanSwitchOn == true))
                        {
                            this.SingleScanSwitchOn = false;

                            if (SpectralAnalysisNormalSeriesActiveFlag[(int)SpectrumAnalyzer.SpectralAnalysis.NormalSeries.Waterfall] == true)
                            {
                                SpectrumAnalyzer.Waterfall.WaterfallFunction.Update_CurrentWaterfallIndex();
                            }

                            if (this.ChannelPowerIsEnable() == true)
                            {
                                // A fixed 1000-element buffer is passed by ref for Get_DataArray
                                // to fill.
                                double[] dblData = new double[1000];

                                this.Get_DataArray(SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.SeriesIndex, ref dblData);
                                SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.Calculate_ChannelPower(SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower, dblData);
                            }

                            if (this.OccupiedBandwidthIsEnable() == true)
                            {
                                double[] dblData = new double[1000];

                                this.Get_DataArray(SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.SeriesIndex, ref dblData);
                                SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.Calculate_OccupiedBandwidth(SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth, dblData);
                            }

                            // This is the only place that raises the flag the refresh thread
                            // polls. In single-scan mode the chart is therefore redrawn once per
                            // arm.
                            this.bRefreshChart = true;
                        }

                        // The slot offset advances through the ring and wraps to zero. For
                        // example, with 1040-byte packets and RxBufferTotal 4, the offsets are 0,
                        // 1040, 2080, 3120, and then 4160 ≥ 4160 wraps back to 0.
                        updateBufferAddr += singleBufferLength;
                        if (updateBufferAddr >= singleBufferLength * Protocol.VSA2017VirtualCOM.RxBufferTotal)
                        {
                            updateBufferAddr = 0;
                        }
                    }
                    else
                    {
                        Console.WriteLine("xxxxxx - error");
                    }
                }
            } while (bCaptureIQThread == true);
        }

        /// <summary>
        /// The loop polls the flag with no sleep. Clearing it before the invoke means a packet
        /// arriving during a draw raises it again and triggers one more draw. EndInvoke blocks
        /// until the UI thread finishes, so only one draw is queued at a time.
        /// </summary>
        private void Run_DORMEVAN2017_Refresh_Chart()
        {
            bRefreshChartThread = true;
            do
            {
                if (this.bRefreshChart == true)
                {
                    this.bRefreshChart = false;

                    this.EndInvoke(this.BeginInvoke(new DORMEVAN2015RefreshChartInvoke(DORMEVAN2015_Refresh_Chart), new object[] { curDORMEVANDongle }));
                }
            }
            while (bRefreshChartThread == true);
        }

        /// <summary>
        /// This runs on the UI thread. Demodulation mode Null draws the spectrum series; any other
        /// mode draws the I/Q, demodulation, EVM, eye and constellation charts.
        /// </summary>
        private void DORMEVAN2015_Refresh_Chart(DongleParameter.DORMEVANDongleInfo _DORMEVANDongle)
        {
            ushort txPoints = _DORMEVANDongle.VSA2017Para.ptlTxPoints;

            byte demodulationMode = _DORMEVANDongle.VSA2017Para.DemodulationMode;

            if (demodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.Null))
            {
                if (this.SpectralAnalysisNormalSeriesActiveFlag[(int)SpectrumAnalyzer.SpectralAnalysis.NormalSeries.RawData] == true)
                {
                    // Every line series is drawn with txPoints values from its array, including
                    // when FFT_Convert filled the first FFTDisplayPoints entries.
                    this.tchSpectralAnalysis.Series((int)SpectrumAnalyzer.SpectralAnalysis.NormalSeries.RawData).AddArray(txPoints, dblRawData);
                }

                if (this.SpectralAnalysisNormalSeriesActiveFlag[(int)SpectrumAnalyzer.SpectralAnalysis.NormalSeries.AverageData] == true)
                {
                    this.tchSpectralAnalysis.Series((int)SpectrumAnalyzer.SpectralAnalysis.NormalSeries.AverageData).AddArray(txPoints, dblAverageData);
                }

                if (this.SpectralAnalysisNormalSeriesActiveFlag[(int)SpectrumAnalyzer.SpectralAnalysis.NormalSeries.MaxData] == true)
                {
                    this.tchSpectralAnalysis.Series((int)SpectrumAnalyzer.SpectralAnalysis.NormalSeries.MaxData).AddArray(txPoints, dblMaxData);
                }

                if (this.SpectralAnalysisNormalSeriesActiveFlag[(int)SpectrumAnalyzer.SpectralAnalysis.NormalSeries.Density] == true)
                {
                    SpectrumAnalyzer.Density.DensityFunction.Assign_to_yDensityObject();

                    DateTime currentUpdateTime = System.DateTime.Now;
                    // The grid is redrawn at most once per 200000 ticks, which is 20 ms. Density
                    // and waterfall share oldTime, so a density redraw resets the timer that the
                    // waterfall check reads.
                    if (currentUpdateTime.Ticks - oldTime.Ticks > 200000)
                    {
                        oldTime = System.DateTime.Now;
                        this.tchSpectralAnalysis.Series((int)SpectrumAnalyzer.SpectralAnalysis.NormalSeries.Density).asColorGrid.AddArrayXYZ(SpectrumAnalyzer.Density.DensityFunction.xDensityObject, SpectrumAnalyzer.Density.DensityFunction.yDensityObject, SpectrumAnalyzer.Density.DensityFunction.zDensityObject);
                    }
                }

                if (this.SpectralAnalysisNormalSeriesActiveFlag[(int)SpectrumAnalyzer.SpectralAnalysis.NormalSeries.Waterfall] == true)
                {
                    SpectrumAnalyzer.Waterfall.WaterfallFunction.Assign_to_WaterfallObject();

                    if (System.DateTime.Now.Ticks - oldTime.Ticks > 200000)
                    {
                        oldTime = System.DateTime.Now;
                        this.tchWaterfallSpectralAnalysis.Series(0).asColorGrid.AddArrayXYZ(SpectrumAnalyzer.Waterfall.WaterfallFunction.xWaterfallObject, SpectrumAnalyzer.Waterfall.WaterfallFunction.yWaterfallObject, SpectrumAnalyzer.Waterfall.WaterfallFunction.zWaterfallObject);
                    }
                }

                // Markers, the display area and the header are refreshed whenever any line series
                // or the waterfall overlay is shown.
                if (this.SpectralAnalysisNormalSeriesActiveFlag[(int)SpectrumAnalyzer.SpectralAnalysis.NormalSeries.RawData] == true || this.SpectralAnalysisNormalSeriesActiveFlag[(int)SpectrumAnalyzer.SpectralAnalysis.NormalSeries.AverageData] == true ||
                    this.SpectralAnalysisNormalSeriesActiveFlag[(int)SpectrumAnalyzer.SpectralAnalysis.NormalSeries.MaxData] == true || this.SpectralAnalysisNormalSeriesActiveFlag[(int)SpectrumAnalyzer.SpectralAnalysis.NormalSeries.WaterfallOverlay] == true)
                {
                    this.Marks_Automatic_Tracking();
                    this.Update_Spectral_Analysis_TeeChart_Display_Area();
                    this.tchSpectralAnalysis.Header.Text.Clear();

                    if (this.LimitLineFailInfoString != string.Empty)
                    {
                        this.tchSpectralAnalysis.Header.Text.Add(LimitLineFailInfoString);
                    }

                    // The last two series in the chart are shapes. Setting X0 equal to X1 makes
                    // each a vertical line at one edge of the occupied bandwidth, so this depends
                    // on those two series staying last.
                    if (this.OccupiedBandwidthIsEnable() == true)
                    {
                        this.tchSpectralAnalysis.Series(this.tchSpectralAnalysis.SeriesCount - 1).asShape.X0 = SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.Coordinate[0];
                        this.tchSpectralAnalysis.Series(this.tchSpectralAnalysis.SeriesCount - 1).asShape.X1 = SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.Coordinate[0];

                        this.tchSpectralAnalysis.Series(this.tchSpectralAnalysis.SeriesCount - 2).asShape.X0 = SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.Coordinate[1];
                        this.tchSpectralAnalysis.Series(this.tchSpectralAnalysis.SeriesCount - 2).asShape.X1 = SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.Coordinate[1];
                    }
                }
            }
            else
            {
                if (DemodulationSeriesActiveFlag[(int)SpectrumAnalyzer.SpectralAnalysis.DemodulationSeries.RawData] == true)
                {
                    this.tchIQRawData.Series(0).AddArray(txPoints, iPoint);
                    this.tchIQRawData.Series(1).AddArray(txPoints, qPoint);
                }

                if (DemodulationSeriesActiveFlag[(int)SpectrumAnalyzer.SpectralAnalysis.DemodulationSeries.Demodulation] == true)
                {
                    if (demodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.AM) ||
                        demodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.FM) ||
                        demodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.PM))
                    {
                        // The analog output is drawn with the length of the FIR result.
                        this.tchAnalogDemodulationData.Series(0).AddArray(AnalogDemodulationData.Length, AnalogDemodulationData, System.Reflection.Missing.Value);
                    }
                    else if (demodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.BPSK) ||
                             demodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.QPSK) ||
                             demodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode._8PSK) ||
                             demodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.GMSK) ||
                             demodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.MSK))
                    {
                        this.tchIQPhaseShift.Series(0).AddArray(txPoints, iPhaseShiftPoint);
                        this.tchIQPhaseShift.Series(1).AddArray(txPoints, qPhaseShiftPoint);
                    }
                }

                // Series 0 is rebuilt from the EVM points flagged visible, with the point index as
                // X. Series 1 takes txPoints values from EVM_AVE.
                if (DemodulationSeriesActiveFlag[(int)SpectrumAnalyzer.SpectralAnalysis.DemodulationSeries.EVM] == true)
                {
                    this.tchEVM.Series(0).Clear();
                    for (int i = 0; i < EVM.Length; i++)
                    {
                        if (this.EVMPointVisible[i])
                        {
                            this.tchEVM.Series(0).AddXY((double)i, EVM[i], "", Convert.ToUInt32(65535));
                        }
                    }

                    this.tchEVM.Series(1).AddArray(txPoints, this.EVM_AVE, System.Reflection.Missing.Value);
                }

                if (DemodulationSeriesActiveFlag[(int)SpectrumAnalyzer.SpectralAnalysis.DemodulationSeries.Eye] == true)
                {
                    Int32 eyeSeriesIndex = 0;
                    Int32 symbolNumber = curDORMEVANDongle.VSA2017Para.SymbolDisplayNumberOfDigitalDemodulation;
                    Int32 addrIncrement = symbolNumber * 8;
                    Int32 phaseZeroIndex = 0;

                    for (Int32 i = 1; i < txPoints; i++)
                    {
                        if (this.iPhaseShiftPoint[i] >= 0 && this.iPhaseShiftPoint[i - 1] < 0)
                        {
                            phaseZeroIndex = i;
                            break;
                        }
                    }

                    // The index becomes a byte offset, 8 bytes per double, because the copies
                    // below read from the pinned arrays by address.
                    phaseZeroIndex *= 8;

                    Double[] eyeSeriesTemp = new Double[symbolNumber];
                    for (int i = 0; i < ((txPoints - phaseZeroIndex / 8) / symbolNumber); i++)
                    {
                        System.Runtime.InteropServices.Marshal.Copy(pIPointObject + (i * addrIncrement) + phaseZeroIndex, eyeSeriesTemp, 0, symbolNumber);
                        this.tchEye.Series(eyeSeriesIndex++).AddArray(symbolNumber, eyeSeriesTemp);

                        System.Runtime.InteropServices.Marshal.Copy(pQPointObject + (i * addrIncrement) + phaseZeroIndex, eyeSeriesTemp, 0, symbolNumber);
                        this.tchEye.Series(eyeSeriesIndex++).AddArray(symbolNumber, eyeSeriesTemp);
                    }
                }

                if (DemodulationSeriesActiveFlag[(int)SpectrumAnalyzer.SpectralAnalysis.DemodulationSeries.Constellation] == true)
                {
                    // Series 0 plots every dephased point, passing qPhaseShiftPoint first and
                    // iPhaseShiftPoint second to AddArray.
                    this.tchConstellation.Series(0).AddArray(txPoints, qPhaseShiftPoint, iPhaseShiftPoint);

                    // Series 1 is rebuilt from the points flagged visible in EVMPointVisible,
                    // plotted as (I, Q).
                    this.tchConstellation.Series(1).Clear();
                    for (int i = 0; i < EVM.Length; i++)
                    {
                        if (this.EVMPointVisible[i])
                        {
                            this.tchConstellation.Series(1).AddXY(iPhaseShiftPoint[i], qPhaseShiftPoint[i], "", Convert.ToUInt32(9922797));
                        }
                    }

                    Update_Constellation_TeeChart_Display_Area();
                }
            }
        }

        /// <summary>
        /// This returns the _index-th block of _length values. For example, _index 2 and _length 16
        /// copy elements 32 to 47. It throws if that block runs past the end of iqPoint.
        /// </summary>
        private Double[] Get_Eye_Series(Double[] iqPoint, Int32 _index, Int32 _length)
        {
            Double[] dblEyeData = new Double[_length];
            for (Int32 i = 0; i < _length; i++)
            {
                dblEyeData[i] = iqPoint[i + _index * _length];
            }
            return dblEyeData;
        }

        /// <summary>
        /// The refresh thread is stopped first, then the capture thread. Each run flag is cleared
        /// before Abort, and each wait spins until the thread is no longer alive.
        /// </summary>
        private void Close_DORMEVAN2015_Receive_Data_Thread(byte _mode)
        {
            // Each loop runs while its run flag is set, so clearing the flag also lets a loop end
            // on its own at its next check.
            this.bRefreshChartThread = false;
            if (DORMEVAN2017RefreshChartThread != null && DORMEVAN2017RefreshChartThread.ThreadState != System.Threading.ThreadState.Aborted)
            {
                // The abort is skipped when the thread is already in the Aborted state or the
                // field is null.
                DORMEVAN2017RefreshChartThread.Abort();

                while (DORMEVAN2017RefreshChartThread.IsAlive)
                {
                    Common.Function.Delay(1);
                }
            }

            // The pinned handles taken by the capture thread are not freed here. The next thread
            // start frees only the rxBuffer pin.
            this.bCaptureIQThread = false;
            if (DORMEVAN2017CaptureIQThread != null && DORMEVAN2017CaptureIQThread.ThreadState != System.Threading.ThreadState.Aborted)
            {
                DORMEVAN2017CaptureIQThread.Abort();

                while (DORMEVAN2017CaptureIQThread.IsAlive)
                {
                    Common.Function.Delay(1);
                }
            }
        }
        #endregion

        #region DORMEVAN2015 General Function Area

        /// <summary>
        /// The order matters. Both threads are stopped before dblRBW is rebuilt from the RBW window
        /// setting and before rxBuffer is reused for the acknowledgement, so the capture thread is
        /// not reading either while they change. The dongle is then initialized, the command packet
        /// is built into txBuffer, and the parameters are written to command.txt before sending.
        /// </summary>
        private void Send_DORMEVAN2015_Command_Process(DongleParameter.DORMEVANDongleInfo _DORMEVANDongle, byte _ID, ushort _SubID)
        {
            this.Stop_DORMEVAN2015_Dongle(_DORMEVANDongle);
            this.Close_DORMEVAN2015_Receive_Data_Thread(0xff);
            dblRBW = DSP.VSA2017.Make_FFT_FIR(_DORMEVANDongle.VSA2017Para.RBWWindowParameterOfFFT);
            this.Dongle_Launch_Initialize(_DORMEVANDongle);

            ushort uLength = Protocol.VSA2017VirtualCOM.Make_Command_Packet(_DORMEVANDongle, _ID, _SubID, ref txBuffer);
            Write_Para_to_File(SystemFolder.FoldersOperation.MasterFolderPath + "\\command.txt", _DORMEVANDongle);
            // A non-zero send result leads to reading an acknowledgement into rxBuffer and showing
            // the text Return_DORMEVAN2015_Error_Text gives for its code. The threads below
            // restart whatever the send result was.
            if (Send_DORMEVAN2015_Command_Packet(_DORMEVANDongle.USBDongleInfo.DeviceHandle, txBuffer, uLength) != 0)
            {
                ushort ushError = this.Analyse_Ack_Packet(_DORMEVANDongle.USBDongleInfo.DeviceHandle, _ID, rxBuffer);

                this.Display_Message(Return_DORMEVAN2015_Error_Text(ushError));
            }

            // Bit 15 of ptlMode decides whether the receive threads run. For example, 0x8003
            // starts them and 0x0003 does not.
            if ((_DORMEVANDongle.VSA2017Para.ptlMode & 0x8000) != 0)
            {
                this.Start_DORMEVAN2015_Receive_Data_Thread();
            }
        }

        /// <summary>
        /// StreamWriter(path) replaces any existing file. Each field is written as one "name;value"
        /// line, and Mode is written in hex, so 32771 appears as "8003".
        /// </summary>
        private void Write_Para_to_File(string _FilePath, DongleParameter.DORMEVANDongleInfo _DORMEVANDongle)
        {
            System.IO.StreamWriter sw = new System.IO.StreamWriter(_FilePath);

            sw.WriteLine("Freq;" + _DORMEVANDongle.VSA2017Para.ptlFrequency);
            sw.WriteLine("Step;" + _DORMEVANDongle.VSA2017Para.ptlStepFrequency);
            sw.WriteLine("Point;" + _DORMEVANDongle.VSA2017Para.ptlPoints);
            sw.WriteLine("Mode;" + Convert.ToString((int)_DORMEVANDongle.VSA2017Para.ptlMode, 16));
            sw.WriteLine("Main Interval;" + _DORMEVANDongle.VSA2017Para.ptlMainPeriod);
            sw.WriteLine("ADC Prescaler;" + _DORMEVANDongle.VSA2017Para.ptlADCTrgoPrescaler);
            sw.WriteLine("ADC Interval;" + _DORMEVANDongle.VSA2017Para.ptlADCTrgoPeriod);
            sw.WriteLine("sample buffer;" + _DORMEVANDongle.VSA2017Para.ptlSampleBufferSize);
            sw.WriteLine("tx points;" + _DORMEVANDongle.VSA2017Para.ptlTxPoints);
            sw.WriteLine("cic loop count;" + _DORMEVANDongle.VSA2017Para.ptlCICLoopCount);
            sw.WriteLine("cic delay count;" + _DORMEVANDongle.VSA2017Para.ptlCICDelayCount);
            sw.WriteLine("cic shift count;" + _DORMEVANDongle.VSA2017Para.ptlCICShiftCount);
            sw.WriteLine("rbw table index;" + _DORMEVANDongle.VSA2017Para.ptlRBWTableIndex);
            sw.WriteLine("vbw table index;" + _DORMEVANDongle.VSA2017Para.ptlVBWTableIndex);
            sw.WriteLine("attn;" + _DORMEVANDongle.VSA2017Para.ptlAttn);
            sw.WriteLine("amp pin;" + _DORMEVANDongle.VSA2017Para.ptlSetAmplitudePin);
            sw.WriteLine("vgc;" + _DORMEVANDongle.VSA2017Para.ptlVGCPara);
            sw.WriteLine("dds variable;" + _DORMEVANDongle.VSA2017Para.ptlDDSVariable);
            sw.WriteLine("dds inc;" + _DORMEVANDongle.VSA2017Para.ptlDDSIncrement);
            sw.WriteLine("dds number;" + _DORMEVANDongle.VSA2017Para.ptlDDSNumber);
            sw.WriteLine("max2112 xtal;" + _DORMEVANDongle.VSA2017Para.ptlMax2112XTALDividerRegister);
            sw.WriteLine("max2112 lowpass;" + _DORMEVANDongle.VSA2017Para.ptlMax2112LowpassFilterRegister);
            sw.WriteLine("max2112 control;" + _DORMEVANDongle.VSA2017Para.ptlMax2112ControlRegister);
            sw.WriteLine("pll delay timer;" + _DORMEVANDongle.VSA2017Para.ptlPllDelayPeriod);
            sw.WriteLine("sample index;" + _DORMEVANDongle.VSA2017Para.ptlSampleIndex);

            sw.Close();
        }

        private void FFT_Convert(short[] _iPoint, short[] _qPoint, double[] _FIR, bool _blReverse)
        {
            System.Numerics.Complex[] complexIQTemp = new System.Numerics.Complex[(int )DongleParameter.VSA2017.FFTCaculationPoints];
            for (int i = 0; i < (int)DongleParameter.VSA2017.FFTCaculationPoints; i++)
            {
                complexIQTemp[i] = new System.Numerics.Complex(_qPoint[i] * _FIR[i], _iPoint[i] * _FIR[i]);
            }

            System.Numerics.Complex[] complexIQ = DSP.VSA2017.FFT_Formula(complexIQTemp, DongleParameter.VSA2017.FFTCaculationPoints);
            // Only the first FFTDisplayPoints bins are shown. With _blReverse set, bin i is read
            // from N − 1 − i; for example, with N = 1024, display point 0 reads bin 1023.
            for (int i = 0; i < DongleParameter.VSA2017.FFTDisplayPoints; i++)
            {
                Int32 iPointTemp = i;
                if (_blReverse == true) { iPointTemp = DongleParameter.VSA2017.FFTCaculationPoints - i - 1; }

                // This uses 20 × log10 of the bin magnitude, while the power path in the capture
                // thread uses 10 × log10 of a power value. The same reference and offset apply to
                // both.
                double amplitude = (20 * Math.Log10(complexIQ[iPointTemp].Magnitude)) - curDORMEVANDongle.VSA2017Para.ReferenceValue + curDORMEVANDongle.VSA2017Para.AmplitudeOffset;

                // As in the capture thread, an active waterfall takes each point and leaves
                // dblRawData and the density grid untouched.
                if (SpectralAnalysisNormalSeriesActiveFlag[(int)SpectrumAnalyzer.SpectralAnalysis.NormalSeries.Waterfall] == true)
                {
                    SpectrumAnalyzer.Waterfall.WaterfallFunction.Make_yWaterfall(amplitude, i, DongleParameter.VSA2017.FFTDisplayPoints);
                }
                else
                {
                    dblRawData[i] = amplitude + LeftAxisMaxValueOfSpectralAnalysis[0];
                    Data_Processing(i);

                    if (SpectralAnalysisNormalSeriesActiveFlag[(int)SpectrumAnalyzer.SpectralAnalysis.NormalSeries.Density] == true)
                    {
                        SpectrumAnalyzer.Density.DensityFunction.Make_yDensity(amplitude, i, DongleParameter.VSA2017.FFTDisplayPoints, (SpectrumAnalyzer.Density.DensityFunction.EscapeFactorCoefficient[curDORMEVANDongle.VSA2017Para.DensityEscapeFactorCoefficientIndex]));
                    }
                }
            }
        }

        /// <summary>
        /// This resets both the running maximum and the average arrays.
        /// </summary>
        private void DataArray_Initialize()
        {
            MaxDataArray_Initialize();
            AverageDataArray_Initialize();
        }

        /// <summary>
        /// Every element starts at double.MinValue, the lowest finite double, so any finite sample
        /// compares greater. The loop runs from the lower bound to Length, which covers the whole
        /// of a zero-based array.
        /// </summary>
        private void MaxDataArray_Initialize()
        {
            for (int i = this.dblMaxData.GetLowerBound(0); i < this.dblMaxData.Length; i++)
            {
                this.dblMaxData[i] = double.MinValue;
            }
        }
        #endregion
    }
}
