/*
 * Handles the jog knob, USB dongle discovery, starting and stopping DORMEVAN2012 sweeps, spectrum
 * data intake and chart setup helpers for the main form. A background capture thread polls for
 * dongle changes, rebuilds DORMEVANDongle so it lines up index for index with USBDongle, and posts
 * a combo box refresh to the UI thread. Send_Command_Process drives a run or stop: Switch_Dongle
 * stops the receive thread and the dongle, restarts both if Run is set, then
 * Dongle_Launch_Initialize resets the charts. The receive thread feeds each packet to
 * DORMEVAN_Processing and posts a redraw. Both threads run while a shared bool flag is set, and
 * they are stopped by clearing that flag, aborting the thread and waiting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using DeviceManagement;
using AxTeeChart;
using Common;

using System.Security.Cryptography.X509Certificates;
using Win32;
using static Protocol.DORMEVAN2012;
using static SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction;
using Management = System.Management;
using Microsoft.Win32;
using SpectrumAnalyzer.LimitLine;
using SpectrumAnalyzer.OccupiedBandwidth;
using static SpectrumAnalyzer.Waterfall.WaterfallFunction;
using SpectrumAnalyzer;

namespace DORMEVAN
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Only raises bInputComboBoxClicked; this handler never clears it again.
        /// </summary>
        private void cboInput_Click(object sender, EventArgs e)
        {
            bInputComboBoxClicked = true;
        }

        /// <summary>
        /// Takes the knob value at the moment of the press as the base for the first step, so turns
        /// made without the mouse held start from a fresh base.
        /// </summary>
        private void knbControl_MouseDown(object sender, MouseEventArgs e)
        {
            flgMouseDown = true;
            KnobControlOldValue = knbControl.Value;
        }

        private void knbControl_MouseUp(object sender, MouseEventArgs e)
        {
            flgMouseDown = false;
        }

        /// <summary>
        /// Turns a knob move into a step count and a direction for the input box. Moves count only
        /// while the mouse button is held. A wrap across the Max/Min seam is told apart from a long
        /// real move by taking the shorter way round the dial.
        /// </summary>
        private void knbControl_ValueChanged(object sender, DevComponents.Instrumentation.ValueChangedEventArgs e)
        {
            decimal Difference = new decimal(0);
            Boolean bClockWise = false;

            if (flgMouseDown)
            {
                // The step comes from the knob value against the last recorded value, not from the
                // event's old and new values. The event values only choose the direction and
                // detect the wrap.
                Difference = knbControl.Value - KnobControlOldValue;
                if (e.OldValue > e.NewValue)
                {
                    // A drop is treated as a clockwise wrap when it is longer than the way forward
                    // through Max and back in from Min. With Min 0, Max 100, old 95 and new 5: 90
                    // > 5 + 5, so Difference = 5 - 95 + 100 = 10, clockwise.
                    if (((e.OldValue - e.NewValue) > (knbControl.MaxValue - e.OldValue) + (e.NewValue - knbControl.MinValue)))
                    {
                        Difference += knbControl.MaxValue;
                        bClockWise = true;
                    }
                    else
                    {
                        bClockWise = false;
                    }
                }
                else
                {
                    // This is the mirror case, a rise longer than the way back through Min. With
                    // Min 0, Max 100, old 5 and new 95: 90 > 5 + 5, so Difference = 90 - 100 =
                    // -10, counter-clockwise.
                    if (((e.NewValue - e.OldValue) > (knbControl.MaxValue - e.NewValue) + (e.OldValue - knbControl.MinValue)))
                    {
                        Difference -= knbControl.MaxValue;
                        bClockWise = false;
                    }
                    else
                    {
                        bClockWise = true;
                    }
                }
                // Moves the base forward so that each event counts only the movement since the
                // previous one.
                KnobControlOldValue = knbControl.Value;
                // A zero step or a hidden input box sends nothing. Focus is moved first so the
                // write lands in the input box.
                if (Difference != 0 && txtInput.Visible)
                {
                    txtInput.Focus();
                    // The sign is already carried by bClockWise, so only the size is passed.
                    // Convert.ToInt32 rounds a fractional decimal to the nearest whole number.
                    Write_to_Input_TextBox(txtInput, bClockWise, Math.Abs(Convert.ToInt32(Difference)));
                }
            }
        }

        #region dongle

        /// <summary>
        /// USBDongle starts empty each time capture is started. The run flag is set before the
        /// IsAlive check, so a thread that is still looping just keeps going. A new thread is made
        /// only when none is alive. IsBackground lets the process exit without waiting for it.
        /// </summary>
        private void Start_Dongle_Capture_Thread()
        {
            USBDongle.Clear();
            bDongleCaptureThreadRunning = true;
            if (DongleCaptureThread == null || !DongleCaptureThread.IsAlive)
            {
                DongleCaptureThread = new Thread(Run_Dongle_Capture_Thread);
                DongleCaptureThread.IsBackground = true;
                DongleCaptureThread.Start();
            }
        }

        /// <summary>
        /// Polls for dongle changes until bDongleCaptureThreadRunning is cleared or the thread is
        /// aborted. There is no wait inside the loop itself.
        /// </summary>
        private void Run_Dongle_Capture_Thread()
        {
            do
            {
                // The returned byte is a bit set of what changed: bit 0 for the HID-type dongle
                // (VendorID[0]/ProductID[0]) and bit 1 for the virtual serial port type
                // (VendorID[1]/ProductID[1]). Zero means nothing needs to be done.
                byte DongleChangeFlag = DeviceManagement.USBDongle.Need_To_Recapture_Dongle(DeviceManagement.USBDongle.VendorID, DeviceManagement.USBDongle.ProductID, USBDongle);

                if (DongleChangeFlag != 0)
                {
                    int iPos = 0;
                    if ((DongleChangeFlag & 0x01) != 0)
                    {
                        // HID entries are captured starting at list position 0.
                        HIDDevice.Catch_HID_Handle(DeviceManagement.USBDongle.VendorID[0], DeviceManagement.USBDongle.ProductID[0], USBDongle, iPos);
                    }
                    if ((DongleChangeFlag & 0x02) != 0)
                    {
                        // Serial entries go after the HID entries, so their start position is the
                        // count of entries with the HID VID/PID. For example, two HID dongles
                        // already in the list put the first serial dongle at index 2.
                        iPos = USBDongle.Count(_usbDongle => { return _usbDongle.VID == DeviceManagement.USBDongle.VendorID[0] && _usbDongle.PID == DeviceManagement.USBDongle.ProductID[0]; });
                        SerialDevice.Get_Virtual_SerialPort_Handle(DeviceManagement.USBDongle.VendorID[1], DeviceManagement.USBDongle.ProductID[1], USBDongle, iPos);
                    }
                    // Saved per-dongle settings are realigned to the freshly captured list before
                    // the UI is told.
                    Write_to_DORMEVANDongle(DORMEVANDongle, USBDongle);
                    // Controls may only be touched on the UI thread, so the refresh is queued with
                    // BeginInvoke. This capture thread does not wait for the refresh to run.
                    this.BeginInvoke(new UpdateHIDInvoke(Refresh_DORMEVAN_SerialNumber_ComboBox), new object[1] { DORMEVANDongle });
                }
            }
            while (bDongleCaptureThreadRunning);
        }

        private void Close_Dongle_Capture_Thread()
        {
            bDongleCaptureThreadRunning = false;
            // The run flag is cleared first. Abort follows, and this method returns only once the
            // thread has ended.
            if ((DongleCaptureThread != null) && (DongleCaptureThread.ThreadState != ThreadState.Aborted))
            {
                // Abort raises ThreadAbortException inside the loop. The ThreadState check above
                // skips a thread already marked Aborted, and the wait polls IsAlive every
                // millisecond.
                DongleCaptureThread.Abort();
                while (DongleCaptureThread.IsAlive)
                {
                    Function.Delay(1);
                };
            }
        }

        /// <summary>
        /// Maps a dongle's reported serial to the one the program uses. Only serials whose product
        /// name is DORMEVAN2012 are changed; any other serial comes back unchanged.
        /// </summary>
        private string Return_SerialNumber(string _DongleSerialNumber)
        {
            if (SpectrumAnalyzer.Model.Return_Product_Name(_DongleSerialNumber) == SpectrumAnalyzer.Model.ProductName[(int)SpectrumAnalyzer.Model.ProductNameIndex.DORMEVAN2012])
            {
                // The native call takes the master folder path and an output buffer of
                // DataSize.SerialNumber bytes, each passed as a reference to its first byte.
                byte[] Folder_Path_Buffer = Encoding.ASCII.GetBytes(SystemFolder.FoldersOperation.MasterFolderPath);
                byte[] SerialNumber_Buffer = new byte[(int)DataSize.SerialNumber];
                // Fallback for DORMEVAN2012. It keeps the first five characters and everything from
                // index 10, with "00001" put in between, so "AB123XYZWVQ" becomes "AB12300001Q".
                // Input shorter than 10 characters makes Substring throw.
                string sNewSerialNumber = _DongleSerialNumber.Substring(0, 5) + "00001" + _DongleSerialNumber.Substring(10);
                // A nonzero return is the case in which the buffer is read. On zero the fallback
                // built above is returned.
                byte error = Protocol.DORMEVAN2012API.Output_Serial_Number(ref Folder_Path_Buffer[0], ref SerialNumber_Buffer[0]);
                if (error != 0)
                {
                    // Buffer text with trailing whitespace trimmed, followed by the dongle serial
                    // from index 10 on.
                    string sDongleSerialNumber = Encoding.ASCII.GetString(SerialNumber_Buffer, 0, SerialNumber_Buffer.Length).TrimEnd() + _DongleSerialNumber.Substring(10);
                    // The stored serial is used only if characters 2 to 4 match those of the
                    // dongle serial. Otherwise the fallback stays.
                    if (_DongleSerialNumber.Substring(2, 3) == sDongleSerialNumber.Substring(2, 3))
                    {
                        sNewSerialNumber = sDongleSerialNumber;
                    }
                }
                return sNewSerialNumber;
            }
            return _DongleSerialNumber;
        }

        /// <summary>
        /// Reorders _DORMEVANDongle so that entry i holds the saved settings for _USBDongle[i], or
        /// a blank entry for a dongle with no saved settings. It then refreshes each entry's
        /// connection data. Serials are compared after Return_SerialNumber mapping.
        /// </summary>
        private void Write_to_DORMEVANDongle(List<DongleParameter.DORMEVANDongleInfo> _DORMEVANDongle, List<DeviceManagement.USBDongleInfo> _USBDongle)
        {
            for (int i = 0; i < _USBDongle.Count; i++)
            {
                bool bIsNewDongle = true;
                for (int j = 0; j < _DORMEVANDongle.Count; j++)
                {
                    if (Return_SerialNumber(_USBDongle[i].SerialNumber) == _DORMEVANDongle[j].USBDongleInfo.SerialNumber)
                    {
                        // The match is inserted at i and the original stays further down the list.
                        // Example: saved [A,B] with USB [B,C] becomes [B,A,B], then [B,new,A,B],
                        // and after the trim below, [B,new].
                        _DORMEVANDongle.Insert(i, _DORMEVANDongle[j]);
                        bIsNewDongle = false;
                        break;
                    }
                }
                if (bIsNewDongle)
                {
                    _DORMEVANDongle.Insert(i, new DongleParameter.DORMEVANDongleInfo());
                }
            }
            // Each USB entry added exactly one item, so the list holds at least USBDongle.Count
            // items and the trimmed count is never negative.
            _DORMEVANDongle.RemoveRange(_USBDongle.Count, _DORMEVANDongle.Count - _USBDongle.Count);
            
            for (int i = 0; i < _DORMEVANDongle.Count; i++)
            {
                DongleParameter.DORMEVANDongleInfo NewDORMEVANDongleInfo = new DongleParameter.DORMEVANDongleInfo();
                // An entry whose USB info equals a default USBDongleInfo is one of the blank
                // entries inserted above, so it gets model defaults.
                if (DeviceManagement.USBDongle.Is_USBDongle_Same(_DORMEVANDongle[i].USBDongleInfo, new DeviceManagement.USBDongleInfo()))
                {
                    if (SpectrumAnalyzer.Model.Return_Product_Name(_USBDongle[i].SerialNumber) == SpectrumAnalyzer.Model.ProductName[(int)SpectrumAnalyzer.Model.ProductNameIndex.DORMEVAN2012])
                    {
                        DongleParameter.DORMEVAN2012.Set_Default_Value(ref NewDORMEVANDongleInfo, _USBDongle[i]);
                    }
                    else
                    {
                        // For non-DORMEVAN2012 models the defaults get the new entry's own default
                        // USB info, not the captured dongle's.
                        DongleParameter.VSA2017.Set_Default_Value(ref NewDORMEVANDongleInfo, NewDORMEVANDongleInfo.USBDongleInfo);
                    }
                }
                else
                {
                    NewDORMEVANDongleInfo = _DORMEVANDongle[i];
                }
                // Every entry, saved or new, gets the current handle, mapped serial, VID and PID.
                // Saved settings therefore survive a reconnect while the handle is refreshed.
                NewDORMEVANDongleInfo.USBDongleInfo = new DeviceManagement.USBDongleInfo(_USBDongle[i].DeviceHandle, Return_SerialNumber(_USBDongle[i].SerialNumber), _USBDongle[i].VID, _USBDongle[i].PID);
                _DORMEVANDongle[i] = NewDORMEVANDongleInfo;
            }
        }

        private void Close_All_Handle()
        {
            // With nothing captured there are no handles to close.
            if(USBDongle.Count == 0)
            {
                return;
            }
            for (int i = 0; i < DORMEVANDongle.Count; i++)
            {
                // Indexes USBDongle with the DORMEVANDongle count. Write_to_DORMEVANDongle keeps both lists
                // the same length.
                Kernel.CloseHandle(USBDongle[i].DeviceHandle);
            }
        }

        /// <summary>
        /// Applies a dongle's settings. It stops the receive thread and the dongle, then runs the
        /// dongle and restarts the receive thread only when Run is set. A successful stop with Run
        /// cleared counts as success and leaves the receive thread stopped.
        /// </summary>
        private Protocol.DORMEVAN2012.ErrorType Switch_Dongle(DongleParameter.DORMEVANDongleInfo _DORMEVANDongle)
        {
            // The list index is looked up by serial before anything is stopped.
            int iPreDongleIndex = Return_DORMEVANDongle_SelectedIndex(_DORMEVANDongle.USBDongleInfo.SerialNumber);
            Close_DORMEVAN2012_Receiving_Data_Thread();
            Protocol.DORMEVAN2012.ErrorType error = Protocol.DORMEVAN2012API.Stop_Dongle(_DORMEVANDongle);
            if (error == Protocol.DORMEVAN2012.ErrorType.Everything_OK)
            {
                if (_DORMEVANDongle.DORMEVAN2012Para.Run)
                {
                    error = Protocol.DORMEVAN2012API.Run_Dongle(_DORMEVANDongle);
                    if (error == Protocol.DORMEVAN2012.ErrorType.Everything_OK)
                    {
                        Start_DORMEVAN2012_Receiving_Data_Thread();
                    }
                }
            }
            // Only a fully successful switch writes the new settings into DORMEVANDongle. On any
            // failure the stored entry is left unchanged.
            if (error == Protocol.DORMEVAN2012.ErrorType.Everything_OK)
            {
                DORMEVANDongle[iPreDongleIndex] = _DORMEVANDongle;
            }
            else
            {
                _DORMEVANDongle = DORMEVANDongle[iPreDongleIndex];
            }
            return error;
        }

        /// <summary>
        /// Resets data arrays, panel, spectrum and demodulation chart layout, channel power, limit
        /// lines, the occupied bandwidth mark area and waterfall axes for a freshly started dongle.
        /// </summary>
        private void Dongle_Launch_Initialize(DongleParameter.DORMEVANDongleInfo _DORMEVANDongle)
        {
            DORMEVAN2012_DataArray_Initialize();
            DataArray_Initialize();
            Write_to_Panel(_DORMEVANDongle);
            Update_Spectral_Analysis_TeeChart_Structure(tchSpectralAnalysis, Constant.SpectralAnalysisMode.Normal, _DORMEVANDongle);
            Create_Demodulation_TeeChart_Axis(_DORMEVANDongle);
            Start_ChannelPower_Function(tchSpectralAnalysis, _DORMEVANDongle, SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower);

            // Each frequency is divided by FrequencyResolutionRatio with integer division on
            // ulong, which drops any remainder.
            ulong[] FrequencyArrayForPassBand = new ulong[FrequencyArray.Count];
            for (int i = FrequencyArrayForPassBand.GetLowerBound(0); i < FrequencyArrayForPassBand.GetLength(0); i++)
            {
                FrequencyArrayForPassBand[i] = FrequencyArray[i] / DongleParameter.VSA2017.FrequencyResolutionRatio;
            }

            // This test uses curDORMEVANDongle, not the parameter. Series 1 and 8 are cleared only
            // for a VSA2017 in pass-band playback, where the Pass_Band bit is set in ptlMode.
            if (SpectrumAnalyzer.Model.Return_Product_Name(curDORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[(int)SpectrumAnalyzer.Model.ProductNameIndex.VSA2017])
            {
                if ((curDORMEVANDongle.VSA2017Para.ptlMode & (ushort)DongleParameter.VSA2017.PlaybackMode.Pass_Band) != 0)
                {
                    tchSpectralAnalysis.Series(1).Clear();
                    tchSpectralAnalysis.Series(8).Clear();
                }
            }
            // Limit lines are rebuilt to the point count of the current dongle, the same count the
            // spectrum trace uses.
            uint Points = DongleParameter.DORMEVAN.Return_Point_Amount(curDORMEVANDongle);
            LimitLineFunction.Update_LimitLine(LimitLineFunction.LimitLines, Points, tchSpectralAnalysis.Series((int)Constant.SpectralAnalysisNormalSeriesName.LimitLine_Upper),
                tchSpectralAnalysis.Series((int)Constant.SpectralAnalysisNormalSeriesName.LimitLine_Lower));

            if (OccupiedBandwidthFunction.OccupiedBandwidth.Enable)
            {
                OccupiedBandwidthFunction.OccupiedBandwidth_Initialize(OccupiedBandwidthFunction.OccupiedBandwidth, CurrentBELTANIXDongle);
                Delete_Marks_Areas(tchSpectralAnalysis);
                // Old mark areas are deleted first, so exactly one area is left, spanning the full
                // current bottom axis.
                Make_One_Mark_Area(tchSpectralAnalysis, tchSpectralAnalysis.Axis.Bottom.Minimum, tchSpectralAnalysis.Axis.Bottom.Maximum, false, 0, 0,
                    tchSpectralAnalysis.Series(1).Marks.Font, "");
            }

            if (SpectralAnalysisNormalSeriesActiveFlag[(int)Constant.SpectralAnalysisNormalSeriesName.Waterfall])
            {
                //Initialize parameter
                Waterfall_Parameter_Initialize(0, tchWaterfallSpectralAnalysis.Axis.Bottom.Maximum);

                //Make Left Axis
                string[] WaterfallAxisLabel = new string[9];
                // Sweep time stays 0 unless the dongle is a VSA2017, so the waterfall labels for
                // other models are built from 0.
                string WaterfallAxisSubHeader = string.Empty;
                ulong SweepTime = 0;
                if (SpectrumAnalyzer.Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[(int)SpectrumAnalyzer.Model.ProductNameIndex.VSA2017])
                {
                    SweepTime = DongleParameter.VSA2017.Get_Sweep_Time(_DORMEVANDongle);
                }
                Make_Left_Axis_Labels(SweepTime, ref WaterfallAxisLabel, ref WaterfallAxisSubHeader);

                tchWaterfallSpectralAnalysis.SubHeader.Text.Clear();
                tchWaterfallSpectralAnalysis.SubHeader.Text.Add("Ref: " + WaterfallAxisSubHeader);
                // Fixed 0 to 100 scale in steps of 12. The nine labels below are placed at i times
                // the spectrum chart's left increment, and each takes its font size from that
                // chart.
                tchWaterfallSpectralAnalysis.Axis.Left.SetMinMax(0, 100);
                tchWaterfallSpectralAnalysis.Axis.Left.Increment = 12;
                tchWaterfallSpectralAnalysis.Axis.Left.Labels.Clear();
                for (int i = 0; i < WaterfallAxisLabel.Length; i++)
                {
                    tchWaterfallSpectralAnalysis.Axis.Left.Labels.Add(i * tchSpectralAnalysis.Axis.Left.Increment, WaterfallAxisLabel[i]);
                    tchWaterfallSpectralAnalysis.Axis.Left.Labels[tchWaterfallSpectralAnalysis.Axis.Left.Labels.Count() - 1].Font.Size = tchSpectralAnalysis.Axis.Left.Labels.Font.Size;
                }

                // Series 0 is switched on and the chart raised so the waterfall is shown over the
                // spectrum view.
                tchWaterfallSpectralAnalysis.Series(0).Active = true;
                tchWaterfallSpectralAnalysis.BringToFront();
            }
            // Waits one second through Function.Delay before the point-count check below.
            Function.Delay(1000);
            // bPointsChanged is checked and cleared only after the one-second wait. The limit
            // lines are then rebuilt with DORMEVAN2012Para.Points.
            if (bPointsChanged)
            {
                bPointsChanged = false;
                ReferenceLine_Initialize();
                LimitLineFunction.Update_LimitLine(LimitLineFunction.LimitLines, curDORMEVANDongle.DORMEVAN2012Para.Points, tchSpectralAnalysis.Series((int)Constant.SpectralAnalysisNormalSeriesName.LimitLine_Upper),
                    tchSpectralAnalysis.Series((int)Constant.SpectralAnalysisNormalSeriesName.LimitLine_Lower));
            }
        }

        /// <summary>
        /// Routes a run or stop request by model. A locally connected DORMEVAN2012 is switched
        /// directly. In remote mode it is sent a UART Run packet carrying the settings, or a Stop
        /// packet. A VSA2017 is passed on with the form's ID and SubID. Any other model gets
        /// nothing.
        /// </summary>
        private void Send_Command_Process(DongleParameter.DORMEVANDongleInfo _DORMEVANDongle)
        {
            if (SpectrumAnalyzer.Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[(int)SpectrumAnalyzer.Model.ProductNameIndex.DORMEVAN2012])
            {
                if (!bRemote)
                {
                    // The dongle is reinitialised only after a successful switch with Run set.
                    Protocol.DORMEVAN2012.ErrorType error = Switch_Dongle(_DORMEVANDongle);
                    if (error == Protocol.DORMEVAN2012.ErrorType.Everything_OK)
                    {
                        if (_DORMEVANDongle.DORMEVAN2012Para.Run)
                        {
                            Dongle_Launch_Initialize(_DORMEVANDongle);
                        }
                    }
                    // The result message is shown for any run request, success or failure. A stop
                    // shows nothing, even on error.
                    if (_DORMEVANDongle.DORMEVAN2012Para.Run)
                    {
                        Display_Message(Return_DORMEVAN2012_Error_Text(error));
                    }
                }
                else
                {
                    if (_DORMEVANDongle.DORMEVAN2012Para.Run)
                    {
                        // CommandString is set before each send, matching the command ID of that
                        // packet.
                        CommandString = Protocol.DORMEVAN2012Adapter.CommandString[(int)Protocol.DORMEVAN2012Adapter.Command.StartProcess];
                        object[] arguments = { _DORMEVANDongle };
                        Send_Uart_Packet_Command(UartTxBuffer, Protocol.DORMEVAN2012Adapter.CommandID.Run, arguments);
                    }
                    else
                    {
                        CommandString = Protocol.DORMEVAN2012Adapter.CommandString[(int)Protocol.DORMEVAN2012Adapter.Command.StopProcess];
                        Send_Uart_Packet_Command(UartTxBuffer, Protocol.DORMEVAN2012Adapter.CommandID.Stop, null);
                    }
                }
            }
            else if (SpectrumAnalyzer.Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[(int)SpectrumAnalyzer.Model.ProductNameIndex.VSA2017])
            {
                Send_DORMEVAN2015_Command_Process(_DORMEVANDongle, ID, SubID);
            }
        }

        private void Auto_Stop_Dongle(ref DongleParameter.DORMEVANDongleInfo _DORMEVANDongle)
        {
            // Run is cleared for every model, but only DORMEVAN2012 gets a stop command here.
            _DORMEVANDongle.DORMEVAN2012Para.Run = false;
            if (SpectrumAnalyzer.Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[(int)SpectrumAnalyzer.Model.ProductNameIndex.DORMEVAN2012])
            {
                // A nonzero handle marks a local USB connection. Clearing the receive flag lets
                // the receive loop end after its current pass. The thread is not aborted here.
                if (_DORMEVANDongle.USBDongleInfo.DeviceHandle != IntPtr.Zero)
                {
                    bDORMEVAN2012ReceivingData = false;
                    Protocol.DORMEVAN2012API.Stop_Dongle(_DORMEVANDongle);
                }
                else if (bRemote)
                {
                    CommandString = Protocol.DORMEVAN2012Adapter.CommandString[(int)Protocol.DORMEVAN2012Adapter.Command.StopProcess];
                    Send_Uart_Packet_Command(UartTxBuffer, Protocol.DORMEVAN2012Adapter.CommandID.Stop, null);
                }
            }
        }

        /// <summary>
        /// Same start pattern as the capture thread. The flag is set first, and a thread is created
        /// only if none is alive.
        /// </summary>
        private void Start_DORMEVAN2012_Receiving_Data_Thread()
        {
            bDORMEVAN2012ReceivingData = true;
            if (DORMEVAN2012ReceivingDataThread == null || !DORMEVAN2012ReceivingDataThread.IsAlive)
            {
                DORMEVAN2012ReceivingDataThread = new Thread(Run_DORMEVAN2012_Receiving_Data_Thread);
                DORMEVAN2012ReceivingDataThread.IsBackground = true;
                DORMEVAN2012ReceivingDataThread.Start();
            }
        }

        /// <summary>
        /// Reads packets until a read fails or the flag is cleared. The handle is re-read from
        /// curDORMEVANDongle on each pass.
        /// </summary>
        private void Run_DORMEVAN2012_Receiving_Data_Thread()
        {
            Int32 ID = 0;
            Int32 DataLength = 0;
            // One buffer of 61 doubles is reused for every packet. The native call fills it from
            // the first element along with ID and DataLength.
            Double[] Data = new double[61];
            do
            {
                // ID is the index of the packet's first point and DataLength its point count, as
                // DORMEVAN_Processing uses them.
                byte error = Protocol.DORMEVAN2012API.Receive_Data_From_Dongle(curDORMEVANDongle.USBDongleInfo.DeviceHandle, ref ID, ref Data[0], ref DataLength);
                if (error == 1)
                {
                    // Processing runs on this thread and copies the points into dblRawData before
                    // the next read overwrites Data. Only the redraw is queued to the UI thread.
                    DORMEVAN_Processing(ID, DataLength, Data);
                    this.BeginInvoke(new DORMEVAN2012TeeChartInvoke(DORMEVAN2012_Refresh_Form), new object[1] { ID });
                }
                else
                {
                    // Any return other than 1 ends the loop.
                    bDORMEVAN2012ReceivingData = false;
                }
            }
            while (bDORMEVAN2012ReceivingData);
        }

        /// <summary>
        /// Same shutdown as the capture thread: clear the flag, abort, then poll IsAlive every
        /// millisecond.
        /// </summary>
        private void Close_DORMEVAN2012_Receiving_Data_Thread()
        {
            bDORMEVAN2012ReceivingData = false;
            if ((DORMEVAN2012ReceivingDataThread != null) && (DORMEVAN2012ReceivingDataThread.ThreadState != ThreadState.Aborted))
            {
                DORMEVAN2012ReceivingDataThread.Abort();
                while (DORMEVAN2012ReceivingDataThread.IsAlive)
                {
                    Function.Delay(1);
                };
            }
        }
        #endregion

        #region array
        private void DORMEVAN2012_DataArray_Initialize()
        {
            // Reset so that DORMEVAN_Processing grows it again from the first packet.
            DataArrayMaxLength = 0;
        }
        #endregion

        #region SpectralAnalysis

        /// <summary>
        /// Post-processing on the spectrum after new data. Mark tracking and occupied bandwidth run
        /// only when a GateView, Marker, Fix or Loop series is active. Channel power runs whenever
        /// it is enabled.
        /// </summary>
        private void Function_Processing()
        {
            if (SpectralAnalysisNormalSeriesActiveFlag[(int)Constant.SpectralAnalysisNormalSeriesName.GateView] ||
                SpectralAnalysisNormalSeriesActiveFlag[(int)Constant.SpectralAnalysisNormalSeriesName.Marker] ||
                SpectralAnalysisNormalSeriesActiveFlag[(int)Constant.SpectralAnalysisNormalSeriesName.Fix] ||
                SpectralAnalysisNormalSeriesActiveFlag[(int)Constant.SpectralAnalysisNormalSeriesName.Loop])
            {
                Marks_Automatic_Tracking();
                if (OccupiedBandwidthIsEnable())
                {
                    // The series is copied into an array of SeriesArraySize. The bandwidth is then
                    // computed from StartPosition.
                    double[] DataArray = new double[CurrentBELTANIXDongle.SADongleParameter.Figure.SeriesArraySize];
                    Get_DataArray(OccupiedBandwidthFunction.OccupiedBandwidth.SeriesIndex, ref DataArray);
                    OccupiedBandwidthFunction.Calculate_OccupiedBandwidth(OccupiedBandwidthFunction.OccupiedBandwidth, DataArray, CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition);
                }
            }
            if (SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.Enable)
            {
                double[] DataArray = new double[CurrentBELTANIXDongle.SADongleParameter.Figure.SeriesArraySize];
                Get_DataArray(SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.SeriesIndex, ref DataArray);
                SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.Calculate_ChannelPower(SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower, DataArray);
            }
        }

        /// <summary>
        /// Stores one packet of points at their absolute indexes and feeds each point into either
        /// the waterfall or the normal trace path, then runs the post-processing.
        /// </summary>
        private void DORMEVAN_Processing(Int32 _ID, Int32 _DataLength, Double[] _Data)
        {
            // Tracks the highest end index seen since the last reset. A packet with ID 60 and
            // length 61 raises it to at least 121.
            DataArrayMaxLength = Math.Max(DataArrayMaxLength, _ID + _DataLength);
            double RefereceLevel = DongleParameter.DORMEVAN2012.Return_Amplitude_Value(curDORMEVANDongle);
            for (int i = _ID; i < _ID + _DataLength; i++)
            {
                // UnitOffset is added to every stored point, before the waterfall, density and
                // limit line steps read it.
                dblRawData[i] = _Data[i - _ID] + UnitOffset;
                if (SpectralAnalysisNormalSeriesActiveFlag[(int)Constant.SpectralAnalysisNormalSeriesName.Waterfall])
                {
                    // In waterfall mode the point goes only into the waterfall row. Trace, density
                    // and limit line handling are skipped.
                    SpectrumAnalyzer.Waterfall.WaterfallFunction.Make_yWaterfall(dblRawData[i], i, curDORMEVANDongle.DORMEVAN2012Para.Points);
                }
                else
                {
                    Data_Processing(i);
                    if (SpectralAnalysisNormalSeriesActiveFlag[(int)Constant.SpectralAnalysisNormalSeriesName.Density])
                    {
                        // Density uses the level relative to the reference amplitude, with the
                        // escape factor chosen by DensityEscapeFactorCoefficientIndex.
                        SpectrumAnalyzer.Density.DensityFunction.Make_yDensity(dblRawData[i] - RefereceLevel, i, curDORMEVANDongle.DORMEVAN2012Para.Points,
                            SpectrumAnalyzer.Density.DensityFunction.EscapeFactorCoefficient[curDORMEVANDongle.DORMEVAN2012Para.DensityEscapeFactorCoefficientIndex]);
                    }
                    // Limit line testing needs both valid limit lines and an active GateView
                    // series.
                    if ((LimitLineFunction.IsLimitLineValid(LimitLineFunction.LimitLines)) && SpectralAnalysisNormalSeriesActiveFlag[(int)Constant.SpectralAnalysisNormalSeriesName.GateView])
                    {
                        string LimitLineFailInfo = Get_LimitLine_Result_String(dblRawData[i], i, LimitLineFunction.LimitLines);
                        if (LimitLineFailInfo != string.Empty)
                        {
                            // Only a non-empty result is stored, so the text from the last failing
                            // point is kept.
                            LimitLineFailInfoString = LimitLineFailInfo;
                        }
                    }
                }
            }
            // Post-processing runs after every packet, not just after a full sweep.
            Function_Processing();
            if (SpectralAnalysisNormalSeriesActiveFlag[(int)Constant.SpectralAnalysisNormalSeriesName.Waterfall])
            {
                // A packet that ends exactly at the actual point count closes a sweep. Only then
                // does the waterfall advance its row and flag a redraw.
                if ((long)Protocol.DORMEVAN2012.Get_Actual_Points(curDORMEVANDongle.DORMEVAN2012Para.Points) == (_ID + _DataLength))
                {
                    SpectrumAnalyzer.Waterfall.WaterfallFunction.Update_CurrentWaterfallIndex();
                    refreshWaterfall = true;
                }
            }
            // The bandwidth is computed again here from a fixed 1000-element array with no start
            // position, whatever the series flags are.
            if (OccupiedBandwidthIsEnable())
            {
                double[] DataArray = new double[1000];
                Get_DataArray(OccupiedBandwidthFunction.OccupiedBandwidth.SeriesIndex, ref DataArray);
                OccupiedBandwidthFunction.Calculate_OccupiedBandwidth(OccupiedBandwidthFunction.OccupiedBandwidth, DataArray);
            }
        }
        #endregion

        
        /// <summary>
        /// Refresh repaints the label at once. The panel is positioned, shown and raised. Stopping
        /// and restarting the timer gives each new message the full display time.
        /// </summary>
        private void Display_Message(string _MessageText)
        {
            lblMessage.Text = _MessageText;
            lblMessage.Refresh();
            Locate_Message_Display_Panel();
            pnlMessageDisplay.Visible = true;
            pnlMessageDisplay.BringToFront();
            tmrMessageDisplay.Stop();
            tmrMessageDisplay.Start();
        }

        private void tmrMessageDisplay_Elapsed(object sender, EventArgs e)
        {
            // BeginInvoke queues the hide onto the form's UI thread, so the timer event itself
            // touches no control.
            this.BeginInvoke(new CloseMessagePanelInvoke(Close_Message_Panel), new object[] { });
        }

        private void Close_Message_Panel()
        {
            pnlMessageDisplay.Visible = false;
        }

        #region DORMEVAN error
        /// <summary>
        /// Maps each DORMEVAN2012 error to its message. Several codes share one text, such as
        /// "Command is wrong!" for the four command errors, and any code not listed gives "Unknown
        /// Error!".
        /// </summary>
        private string Return_DORMEVAN2012_Error_Text(Protocol.DORMEVAN2012.ErrorType _error)
        {
            if (_error == Protocol.DORMEVAN2012.ErrorType.Everything_OK) return "Command succeed!";
            else if (_error == Protocol.DORMEVAN2012.ErrorType.Port_Fail) return "USB port error!";
            else if (_error == Protocol.DORMEVAN2012.ErrorType.CalibrationFile_Inexistence) return "Can not find calibration file!";
            else if (_error == Protocol.DORMEVAN2012.ErrorType.CalibrationFile_Format_Error) return "Calibration file's format is wrong!";
            else if (_error == Protocol.DORMEVAN2012.ErrorType.Frequency_Error) return "Frequency is set wrong!";
            else if (_error == Protocol.DORMEVAN2012.ErrorType.Step_Error) return "Step is set wrong!";
            else if (_error == Protocol.DORMEVAN2012.ErrorType.Points_Error) return "Scanning points is set wrong!";
            else if (_error == Protocol.DORMEVAN2012.ErrorType.RBW_Error) return "RBW is set wrong!";
            else if (_error == Protocol.DORMEVAN2012.ErrorType.Amplitude_Error) return "Amplitude is set wrong!";
            else if (_error == Protocol.DORMEVAN2012.ErrorType.SweepTime_Error) return "Sweep time is set wrong!";
            else if (_error == Protocol.DORMEVAN2012.ErrorType.ExternalAttenuator_Error) return "External attenuator is set wrong!";
            else if (_error == Protocol.DORMEVAN2012.ErrorType.Frequency_Over_Band_Error) return "Frequency is over band!";
            else if (_error == Protocol.DORMEVAN2012.ErrorType.Frequency_Over_Bar_Error) return "Frequency is set wrong!";
            else if (_error == Protocol.DORMEVAN2012.ErrorType.Calibration_Command_DataLength_Error) return "Command is wrong!";
            else if (_error == Protocol.DORMEVAN2012.ErrorType.Calibration_Command_Format_Error) return "Command is wrong!";
            else if (_error == Protocol.DORMEVAN2012.ErrorType.Calibration_Command_SubID_Error) return "Command is wrong!";
            else if (_error == Protocol.DORMEVAN2012.ErrorType.Command_Format_Error) return "Command is wrong!";
            else if (_error == Protocol.DORMEVAN2012.ErrorType.Dongle_Detached_Error) return "Dongle has been detached!";
            else if (_error == Protocol.DORMEVAN2012.ErrorType.Flash_Error) return "Dongle's Flash is broken!";
            else if (_error == Protocol.DORMEVAN2012.ErrorType.Frequency_850MHz_Rules_Error) return "Frequency is set wrong!";
            else if (_error == Protocol.DORMEVAN2012.ErrorType.Mode_Error) return "Run mode is set wrong!";
            else if (_error == Protocol.DORMEVAN2012.ErrorType.System_Busy) return "Dongle is busy!";
            else return "Unknown Error!";
        }

        private string Return_DORMEVAN2015_Error_Text(ushort _errorCode)
        {
            if (_errorCode == (ushort)Protocol.VSA2017VirtualCOM.ErrorType.Everything_OK)
            {
                return "Command succeed!";
            }
            else
            {
                // Any other code is shown as its enum member name. A value with no member prints
                // as its number, as Enum.ToString does.
                return ((Protocol.VSA2017VirtualCOM.ErrorType)_errorCode).ToString();
            }
        }
        #endregion

        #region SetSN

        private void Display_SetSN_Pannel()
        {
            txtSN.Clear();
            // The box is prefilled with the current dongle's serial.
            txtSN.Text = CurrentBELTANIXDongle.SerialNumber;
            pnlSetSN.Visible = true;
            pnlSetSN.BringToFront();
        }

        private void Close_SetSN_Panel()
        {
            pnlSetSN.Visible = false;
        }
        #endregion
        #region Left_Axis & Bottom_Axis setting
        /// <summary>
        /// Fills the per-mode axis tables with fixed scales. Left maximum over increment gives 9
        /// steps for Normal spectrum (90/10), 5 for IQ raw, phase shift, constellation and eye, and
        /// 8 for EVM (16000/2000). Only Constellation has a negative bottom minimum, -25000 with a
        /// 5000 step.
        /// </summary>
        private void TeeChart_Left_Axis_Initialize()
        {
            //SpectralAnalysis
            LeftAxisMaxValueOfSpectralAnalysis[(int)Constant.SpectralAnalysisMode.Normal] = 90;
            LeftAxisIncrementOfSpectralAnalysis[(int)Constant.SpectralAnalysisMode.Normal] = 10;
            LeftAxisGridPenCountOfSpectralAnalysis[(int)Constant.SpectralAnalysisMode.Normal] = 8;

            //DigitalDemodulation
            LeftAxisMaxValueOfDigitalDemodulation[(int)Constant.DemodulationMode.DigitalModulation_IQRawData] = 20000;
            LeftAxisIncrementOfDigitalDemodulation[(int)Constant.DemodulationMode.DigitalModulation_IQRawData] = 4000;
            LeftAxisGridPenCountOfDigitalDemodulation[(int)Constant.DemodulationMode.DigitalModulation_IQRawData] = 10;
            BottomAxisMinValueOfDigitalDemodulation[(int)Constant.DemodulationMode.DigitalModulation_IQRawData] = 0;
            BottomAxisIncrementOfDigitalDemodulation[(int)Constant.DemodulationMode.DigitalModulation_IQRawData] = 100;
            BottomAxisGridPenCountOfDigitalDemodulation[(int)Constant.DemodulationMode.DigitalModulation_IQRawData] = 10;

            LeftAxisMaxValueOfDigitalDemodulation[(int)Constant.DemodulationMode.DigitalModulation_PhaseShift] = 20000;
            LeftAxisIncrementOfDigitalDemodulation[(int)Constant.DemodulationMode.DigitalModulation_PhaseShift] = 4000;
            LeftAxisGridPenCountOfDigitalDemodulation[(int)Constant.DemodulationMode.DigitalModulation_PhaseShift] = 10;
            BottomAxisMinValueOfDigitalDemodulation[(int)Constant.DemodulationMode.DigitalModulation_PhaseShift] = 0;
            BottomAxisIncrementOfDigitalDemodulation[(int)Constant.DemodulationMode.DigitalModulation_PhaseShift] = 100;
            BottomAxisGridPenCountOfDigitalDemodulation[(int)Constant.DemodulationMode.DigitalModulation_PhaseShift] = 10;

            LeftAxisMaxValueOfDigitalDemodulation[(int)Constant.DemodulationMode.DigitalModulation_EVM] = 16000;
            LeftAxisIncrementOfDigitalDemodulation[(int)Constant.DemodulationMode.DigitalModulation_EVM] = 2000;
            LeftAxisGridPenCountOfDigitalDemodulation[(int)Constant.DemodulationMode.DigitalModulation_EVM] = 10;
            BottomAxisMinValueOfDigitalDemodulation[(int)Constant.DemodulationMode.DigitalModulation_EVM] = 0;
            BottomAxisIncrementOfDigitalDemodulation[(int)Constant.DemodulationMode.DigitalModulation_EVM] = 100;
            BottomAxisGridPenCountOfDigitalDemodulation[(int)Constant.DemodulationMode.DigitalModulation_EVM] = 10;

            LeftAxisMaxValueOfDigitalDemodulation[(int)Constant.DemodulationMode.DigitalModulation_Eye] = 40000;
            LeftAxisIncrementOfDigitalDemodulation[(int)Constant.DemodulationMode.DigitalModulation_Eye] = 8000;
            LeftAxisGridPenCountOfDigitalDemodulation[(int)Constant.DemodulationMode.DigitalModulation_Eye] = 10;
            BottomAxisMinValueOfDigitalDemodulation[(int)Constant.DemodulationMode.DigitalModulation_Eye] = 0;
            BottomAxisIncrementOfDigitalDemodulation[(int)Constant.DemodulationMode.DigitalModulation_Eye] = 100;
            BottomAxisGridPenCountOfDigitalDemodulation[(int)Constant.DemodulationMode.DigitalModulation_Eye] = 10;

            LeftAxisMaxValueOfDigitalDemodulation[(int)Constant.DemodulationMode.DigitalModulation_Constellation] = 20000;
            LeftAxisIncrementOfDigitalDemodulation[(int)Constant.DemodulationMode.DigitalModulation_Constellation] = 4000;
            LeftAxisGridPenCountOfDigitalDemodulation[(int)Constant.DemodulationMode.DigitalModulation_Constellation] = 10;
            BottomAxisMinValueOfDigitalDemodulation[(int)Constant.DemodulationMode.DigitalModulation_Constellation] = -25000;
            BottomAxisIncrementOfDigitalDemodulation[(int)Constant.DemodulationMode.DigitalModulation_Constellation] = 5000;
            BottomAxisGridPenCountOfDigitalDemodulation[(int)Constant.DemodulationMode.DigitalModulation_Constellation] = 10;

            //AnalogDemodulation
            LeftAxisMaxValueOfAnalogDemodulation[(int)Constant.AnalogDemodulationChartIndex.Analog_IQRawData] = 20000;
            LeftAxisIncrementOfAnalogDemodulation[(int)Constant.AnalogDemodulationChartIndex.Analog_IQRawData] = 4000;
            LeftAxisGridPenCountOfAnalogDemodulation[(int)Constant.AnalogDemodulationChartIndex.Analog_IQRawData] = 10;
            BottomAxisMinValueOfAnalogDemodulation[(int)Constant.AnalogDemodulationChartIndex.Analog_IQRawData] = 0;
            BottomAxisIncrementOfAnalogDemodulation[(int)Constant.AnalogDemodulationChartIndex.Analog_IQRawData] = 100;
            BottomAxisGridPenCountOfAnalogDemodulation[(int)Constant.AnalogDemodulationChartIndex.Analog_IQRawData] = 10;

            LeftAxisMaxValueOfAnalogDemodulation[(int)Constant.AnalogDemodulationChartIndex.Analog_Demodulation] = 20000;
            LeftAxisIncrementOfAnalogDemodulation[(int)Constant.AnalogDemodulationChartIndex.Analog_Demodulation] = 4000;
            LeftAxisGridPenCountOfAnalogDemodulation[(int)Constant.AnalogDemodulationChartIndex.Analog_Demodulation] = 10;
            BottomAxisMinValueOfAnalogDemodulation[(int)Constant.AnalogDemodulationChartIndex.Analog_Demodulation] = 0;
            BottomAxisIncrementOfAnalogDemodulation[(int)Constant.AnalogDemodulationChartIndex.Analog_Demodulation] = 100;
            BottomAxisGridPenCountOfAnalogDemodulation[(int)Constant.AnalogDemodulationChartIndex.Analog_Demodulation] = 10;
        }
        #endregion

        #region Display Area setting
        private void Spectral_Analysis_TeeChart_DisplayArea_Initialize(AxTChart _TeeChart)
        {
            // Clears the text of series 9 through 28, twenty series, read as shape series. The
            // chart must have at least 29 series.
            for (int i = 9; i < 29; i++)
            {
                _TeeChart.Series(i).asShape.Text.Clear();
            }
        }
        #endregion
        private void Series_Active_Flag_Initialize()
        {
            // Copies each series' Active state into the flag array. The chart must have at least
            // as many series as the array has entries.
            for (int i = 0; i < SpectralAnalysisNormalSeriesActiveFlag.Length; i++)
            {
                SpectralAnalysisNormalSeriesActiveFlag[i] = tchSpectralAnalysis.Series(i).Active;
            }
        }

        /// <summary>
        /// Sets the chart series and its flag together. The processing code reads the flags, not
        /// the chart, so changing only one would put them out of step.
        /// </summary>
        private void Set_Series_Active_And_Flag(int _seriesIndex, bool _status)
        {
            tchSpectralAnalysis.Series(_seriesIndex).Active = _status;
            SpectralAnalysisNormalSeriesActiveFlag[_seriesIndex] = _status;
        }

        /// <summary>
        /// Only the two analog indexes map to charts. Any other index returns null.
        /// </summary>
        private AxTChart Get_Analog_Demodulation_Chart(int _CurrentChartIndexOfDemodulation)
        {
            if (_CurrentChartIndexOfDemodulation == (int)Constant.AnalogDemodulationChartIndex.Analog_IQRawData)
            {
                return tchIQRawData;
            }
            else if (_CurrentChartIndexOfDemodulation == (int)Constant.AnalogDemodulationChartIndex.Analog_Demodulation)
            {
                return tchAnalogDemodulationData;
            }
            return null;
        }
        /// <summary>
        /// The five digital indexes map to charts. Any other index returns null. IQ raw data shares
        /// tchIQRawData with the analog lookup.
        /// </summary>
        private AxTChart Get_Digital_Demodulation_Chart(int _CurrentChartIndexOfDemodulation)
        {
            if (_CurrentChartIndexOfDemodulation == (int)Constant.DigitalDemodulationChartIndex.Digital_IQRawData)
            {
                return tchIQRawData;
            }
            else if (_CurrentChartIndexOfDemodulation == (int)Constant.DigitalDemodulationChartIndex.Digital_PhaseShiftData)
            {
                return tchIQPhaseShift;
            }
            else if (_CurrentChartIndexOfDemodulation == (int)Constant.DigitalDemodulationChartIndex.Digital_EVM)
            {
                return tchEVM;
            }
            else if (_CurrentChartIndexOfDemodulation == (int)Constant.DigitalDemodulationChartIndex.Digital_Eye)
            {
                return tchEye;
            }
            else if (_CurrentChartIndexOfDemodulation == (int)Constant.DigitalDemodulationChartIndex.Digital_Constellation)
            {
                return tchConstellation;
            }
            return null;
        }
        
        /// <summary>
        /// Matches the name exactly, case included, against the DemodulationChartType member names.
        /// An unmatched name returns null, and a null name throws.
        /// </summary>
        private AxTChart Get_Chart(string chartName)
        {
            if (chartName.Equals(Constant.DemodulationChartType.IQRawData.ToString()))
            {
                return tchIQRawData;
            }
            else if (chartName.Equals(Constant.DemodulationChartType.EVM.ToString()))
            {
                return tchEVM;
            }
            else if (chartName.Equals(Constant.DemodulationChartType.EyeDiagram.ToString()))
            {
                return tchEye;
            }
            else if (chartName.Equals(Constant.DemodulationChartType.Constellation.ToString()))
            {
                return tchConstellation;
            }
            else if (chartName.Equals(Constant.DemodulationChartType.Spectrum.ToString()))
            {
                return tchSpectralAnalysis;
            }
            else if (chartName.Equals(Constant.DemodulationChartType.IQPhaseShift.ToString()))
            {
                return tchIQPhaseShift;
            }
            else if (chartName.Equals(Constant.DemodulationChartType.PhaseTree.ToString()))
            {
                return tchPhaseTree;
            }

            return null;
        }

        /// <summary>
        /// Returns a single-bit flag per chart type, with IQRawData and IQPhaseShift sharing 1.
        /// Spectrum and any unmatched name fall through to 128.
        /// </summary>
        private ushort Get_chart_flag(string chartName)
        {
            if (chartName.Equals(Constant.DemodulationChartType.IQRawData.ToString()) ||
                chartName.Equals(Constant.DemodulationChartType.IQPhaseShift.ToString()))
            {
                return 1;
            }
            else if (chartName.Equals(Constant.DemodulationChartType.EVM.ToString()))
            {
                return 4;
            }
            else if (chartName.Equals(Constant.DemodulationChartType.EyeDiagram.ToString()))
            {
                return 8;
            }
            else if (chartName.Equals(Constant.DemodulationChartType.Constellation.ToString()))
            {
                return 16;
            }
            else if (chartName.Equals(Constant.DemodulationChartType.PhaseTree.ToString()))
            {
                return 2;
            }

            return 128;
        }
    }
}
