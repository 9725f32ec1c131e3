/*
 * Runs a serial link to an analyzer adapter and fills the form's bottom information panel from
 * dongle settings. Received bytes are assembled into packets by
 * DORMEVAN2012Adapter.Capture_Receive_Packet and read by Analyze_Packet, which compares each
 * packet with the active CommandString and the last sent packet in UartTxBuffer. Analyze_Packet
 * then hands its message and an invoke code to Update_Form on the UI thread. Commands go out
 * through Send_Uart_Packet_Command, which arms tmrAckOvertime. The timer resends UartTxBuffer
 * until an Ack or Nack stops it, and during the calibration exchange UartTxBuffer also records
 * which step comes next. The panel methods turn frequencies, RBW, amplitude and sweep time into
 * label text, and two string helpers flatten and restore both label arrays.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.IO.Ports;
using System.Timers;
using Protocol;
using DongleParameter;
using DORMEVAN.CalibrationFile;
using SystemFolder;
using DeviceManagement;
using CallaZa;
using SpectrumAnalyzer;
using Unit;
using Common;

namespace DORMEVAN {
    public partial class MainForm : Form {
        #region Function

        #region Adapter
        /// <summary>
        /// Returns only the first line of the adapter settings file, the single line
        /// Write_SerialPort_Name_to_File writes, or null if the file has no lines, since ReadLine
        /// returns null at end of stream.
        /// </summary>
        private string Get_SerialPort_Name_From_File() {
            Check_Globe_Setting_File();
            StreamReader sr = new StreamReader(FoldersOperation.AdapterFolderPath + "\\" + AdapterSettingsFileName);
            string _SerialPortName = sr.ReadLine();
            sr.Close();
            return _SerialPortName;
        }

        /// <summary>
        /// Replaces the file's contents with the port name as its only line, so
        /// Get_SerialPort_Name_From_File reads back exactly this value.
        /// </summary>
        private void Write_SerialPort_Name_to_File(string _SerialPortName) {
            string _FilePath = FoldersOperation.AdapterFolderPath + "\\" + AdapterSettingsFileName;
            StreamWriter sw = new StreamWriter(_FilePath);
            sw.WriteLine(_SerialPortName);
            sw.Close();

        }

        /// <summary>
        /// When the port is closed the packet is dropped without an error, and an armed ack timer
        /// keeps running and will try the resend itself.
        /// </summary>
        private void Send_Packet_from_UART(List<byte> _OutputBuffer) {
            if (serialPort.IsOpen == true) {
                var output = new byte[_OutputBuffer.Count];
                for (int i = output.GetLowerBound(0); i < output.Length; i++) {
                    output[i] = _OutputBuffer[i];
                }
                serialPort.Write(output, 0, output.Length);
            }
        }

        /// <summary>
        /// Reads one byte per pass until the port reports no bytes left, feeding each byte to
        /// Capture_Receive_Packet, which returns true once UartRxBuffer holds a whole packet. Any
        /// exception, such as a read timeout or a packet too short for the indexes used in
        /// Analyze_Packet, ends this call and is only written to the console.
        /// </summary>
        void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e) {
            try {
                do {
                    // A gap of more than 500 ms since the previous byte drops any partial packet,
                    // so a stale fragment cannot prefix the next packet.
                    Check_Overtime(UartRxBuffer, ref PreviousRxTime);
                    byte _Result = Convert.ToByte(serialPort.ReadByte());
                    if (DORMEVAN2012Adapter.Capture_Receive_Packet(UartRxBuffer, _Result)) {
                        int _InvokeCode = 0;
                        object _otherParameter = null;
                        // Analysis runs on the receive thread and may itself send the next
                        // calibration packet; only the display work is moved to the UI thread.
                        string _ResultString = Analyze_Packet(UartRxBuffer, UartTxBuffer, CommandString, ref _InvokeCode, ref _otherParameter);
                        // BeginInvoke queues Update_Form on the UI thread without waiting, so
                        // reading can continue while the form updates.
                        this.BeginInvoke(new UpdateFormInvoke(Update_Form), new object[] { _ResultString, _InvokeCode, _otherParameter });
                        // Cleared only after Analyze_Packet has read it, so the next byte starts a
                        // fresh packet.
                        UartRxBuffer.Clear();
                    }
                } while (serialPort.BytesToRead != 0);
            }
            catch (Exception exc) {
                Console.Write(exc.Message);
            }
        }

        /// <summary>
        /// Arms the ack timer, rebuilds the given buffer as the new command and sends it. Callers
        /// pass UartTxBuffer, which is the buffer the timer resends and Analyze_Packet compares
        /// replies against.
        /// </summary>
        private void Send_Uart_Packet_Command(List<byte> _TxBuffer, DORMEVAN2012Adapter.CommandID _CommandID, object[] _Object) {
            Control_Overtime_Timer(true);
            DORMEVAN2012Adapter.Make_Command_Packet(_TxBuffer, _CommandID, _Object);
            Send_Packet_from_UART(_TxBuffer);
        }

        /// <summary>
        /// Resets resendCount on every call, so each new command gets its own resend budget, and
        /// stopping before restarting makes the interval count from now.
        /// </summary>
        private void Control_Overtime_Timer(bool _bEnable) {
            resendCount = 0;
            tmrAckOvertime.Stop();
            if (_bEnable == true) {
                tmrAckOvertime.Start();
            }
        }

        /// <summary>
        /// Counts elapses since the timer was armed: the first two resend UartTxBuffer unchanged,
        /// and the third stops the timer and shows message 3 instead of message 4.
        /// </summary>
        private void tmrAckOvertime_Elapsed(object sender, EventArgs e) {
            string _DisplayMessage = string.Empty;
            resendCount++;

            if (resendCount >= 3) {
                // Stopping through Control_Overtime_Timer also sets resendCount back to 0.
                Control_Overtime_Timer(false);
                _DisplayMessage = Constant.MessageText[3];
            }
            else {
                _DisplayMessage = Constant.MessageText[4];
                // The same bytes are resent, so during calibration the step that got no reply is
                // repeated rather than skipped.
                Send_Packet_from_UART(UartTxBuffer);
            }
            // The message is queued through BeginInvoke because this handler is not assumed to run
            // on the UI thread.
            this.BeginInvoke(new DisplayMessagePanelInvoke(Display_Message), new object[] { _DisplayMessage });
        }

        /// <summary>
        /// Example: a byte at 0 ms and the next at 600 ms clears the buffer before the second byte
        /// is captured, while 400 ms keeps it. The timestamp is updated on every call, so the gap
        /// is always measured from the previous byte.
        /// </summary>
        private void Check_Overtime(List<byte> _Buffer, ref DateTime _PreviousRxTime) {
            if ((DateTime.Now - _PreviousRxTime).TotalMilliseconds > 500) {
                _Buffer.Clear();
            }
            _PreviousRxTime = DateTime.Now;
        }

        /// <summary>
        /// The serial number is the 10 bytes at offsets 5 to 14 of the packet, decoded as ASCII; a
        /// packet shorter than 15 bytes throws here, and the receive handler catches it.
        /// </summary>
        private void Write_to_DORMEVANDongle(List<byte> _RxBuffer) {
            const int _SerialNumberStartIndex = 5;
            const int _SerialNumberLength = 10;

            byte[] _SerialNumberData = new byte[_SerialNumberLength];
            for (int i = _SerialNumberData.GetLowerBound(0); i < _SerialNumberData.GetLength(0); i++) {
                _SerialNumberData[i] = _RxBuffer[_SerialNumberStartIndex + i];
            }
            string _CurrentDongleSN = Encoding.ASCII.GetString(_SerialNumberData);
            Write_to_DORMEVANDongle(_CurrentDongleSN);
        }

        /// <summary>
        /// Empties DORMEVANDongle first, then adds one entry only when the serial number maps to
        /// ProductName[0]; for any other product the list stays empty. The entry gets default
        /// parameters and USB info with a zero handle and the first vendor and product IDs.
        /// </summary>
        private void Write_to_DORMEVANDongle(string _serialNumber) {
            DORMEVANDongle.Clear();
            DORMEVANDongleInfo _DORMEVANDongleInfo = new DORMEVANDongleInfo();

            if (SpectrumAnalyzer.Model.Return_Product_Name(_serialNumber) == SpectrumAnalyzer.Model.ProductName[0]) {
                DongleParameter.DORMEVAN2012.Set_Default_Value(ref _DORMEVANDongleInfo, new USBDongleInfo(System.IntPtr.Zero, _serialNumber, DeviceManagement.USBDongle.VendorID[0], DeviceManagement.USBDongle.ProductID[0]));
                DORMEVANDongle.Add(_DORMEVANDongleInfo);
            }
        }

        /// <summary>
        /// Byte 1 of a packet is the command ID and byte 2 is an error code or sub-ID. A Nack is
        /// checked before the command string, so it is handled the same for every command. The
        /// return value is the message text, empty if none, and _InvokeCode tells Update_Form what
        /// to refresh: 1 for the serial number list, 2 for dongle launch, 3 for a spectrum refresh
        /// with the LO frequency in _otherParameter. Packets that match no branch give an empty
        /// string and code 0, and the timer keeps running.
        /// </summary>
        private string Analyze_Packet(List<byte> _RxBuffer, List<byte> _TxBuffer, string _CommandString, ref int _InvokeCode, ref object _otherParameter) {
            string _ResultString = string.Empty;

            // A Nack stops the resend timer and reports the error type carried in byte 2.
            if (_RxBuffer[1] == Convert.ToByte(DORMEVAN2012Adapter.CommandID.Nack)) {
                Control_Overtime_Timer(false);
                _ResultString = Return_DORMEVAN2012_Error_Text((Protocol.DORMEVAN2012.ErrorType)_RxBuffer[2]);
            }
            else if (_CommandString == DORMEVAN2012Adapter.CommandString[0]) {
                // For command string 0, an OK acknowledgement stops the timer and asks Update_Form
                // to launch the dongle.
                if ((_RxBuffer[1] == Convert.ToByte(DORMEVAN2012Adapter.CommandID.Ack)) && (_RxBuffer[2] == Convert.ToByte(Protocol.DORMEVAN2012.ErrorType.Everything_OK))) {
                    Control_Overtime_Timer(false);
                    _ResultString = Return_DORMEVAN2012_Error_Text((Protocol.DORMEVAN2012.ErrorType)_RxBuffer[2]);
                    _InvokeCode = 2;
                }
                else if (_RxBuffer[1] == Convert.ToByte(DORMEVAN2012Adapter.CommandID.Data)) {
                    // Data packets do not stop the ack timer; only the Ack above does.
                    int _LoFrequency = 0;
                    int _Counter = 0;
                    double[] _Amplitude = new double[61];

                    // The LO frequency is byte 2 times 61, the block size: byte 2 = 3 gives 183.
                    _LoFrequency = _RxBuffer[2] * _Amplitude.Length;
                    // Bytes 3 and 4 form a little-endian byte count, and each sample takes 4
                    // bytes: 0xF4, 0x00 is 244 bytes, so 61 samples. More than 244 bytes overruns
                    // _Amplitude and throws, which the receive handler catches; entries past
                    // _Counter stay 0.
                    _Counter = (_RxBuffer[3] + _RxBuffer[4] * 0x100) / 4;
                    for (int i = 0; i < _Counter; i++) {
                        byte[] _byte = new byte[4];
                        for (int j = _byte.GetLowerBound(0); j < _byte.GetLength(0); j++) {
                            // Sample i occupies bytes 5 + 4i to 8 + 4i.
                            _byte[j] = _RxBuffer[5 + j + i * 4];
                        }
                        // BitConverter reads the four bytes as a float in the machine's byte
                        // order.
                        _Amplitude[i] = BitConverter.ToSingle(_byte, 0);
                    }
                    DORMEVAN_Processing(_LoFrequency, _Counter, _Amplitude);

                    // Boxed as an int; Update_Form turns it back with Convert.ToInt32 for
                    // DORMEVAN2012_Refresh_Form.
                    _otherParameter = _LoFrequency;
                    _InvokeCode = 3;
                }
            }
            else if (_CommandString == DORMEVAN2012Adapter.CommandString[1]) {
                // For command string 1, only an OK acknowledgement is handled: it stops the timer
                // and reports the status, with no refresh requested.
                if ((_RxBuffer[1] == Convert.ToByte(DORMEVAN2012Adapter.CommandID.Ack)) && (_RxBuffer[2] == Convert.ToByte(Protocol.DORMEVAN2012.ErrorType.Everything_OK))) {
                    Control_Overtime_Timer(false);
                    _ResultString = Return_DORMEVAN2012_Error_Text((Protocol.DORMEVAN2012.ErrorType)_RxBuffer[2]);
                }
            }
            else if (_CommandString == DORMEVAN2012Adapter.CommandString[2]) {
                // For command string 2, an OK acknowledgement stops the timer, and a calibration
                // data packet with the SerialNumber sub-ID rebuilds the dongle list.
                if ((_RxBuffer[1] == Convert.ToByte(DORMEVAN2012Adapter.CommandID.Ack)) && (_RxBuffer[2] == Convert.ToByte(Protocol.DORMEVAN2012.ErrorType.Everything_OK))) {
                    Control_Overtime_Timer(false);
                    _ResultString = Return_DORMEVAN2012_Error_Text((Protocol.DORMEVAN2012.ErrorType)_RxBuffer[2]);
                }
                else if ((_RxBuffer[1] == Convert.ToByte(DORMEVAN2012Adapter.CommandID.CalibrationData)) &&
                         (_RxBuffer[2] == Convert.ToByte(DORMEVAN2012Adapter.ReceiveCalibrationDataCommandSubID.SerialNumber))) {
                    // Reading the serial number does not stop the ack timer.
                    Write_to_DORMEVANDongle(_RxBuffer);
                    _InvokeCode = 1;
                }
            }
            else if (_CommandString == DORMEVAN2012Adapter.CommandString[3]) {
                // Command string 3 writes calibration data and then verifies it. Each acknowledged
                // SendCalibrationData step sends the next sub-ID until SaveFile, then a
                // ReceiveCalibrationData request starts the read-back, whose replies are compared
                // step by step.
                if ((_RxBuffer[1] == Convert.ToByte(DORMEVAN2012Adapter.CommandID.Ack)) &&
                    (_RxBuffer[2] == Convert.ToByte(Protocol.DORMEVAN2012.ErrorType.Everything_OK))) {
                    if (_TxBuffer[1] == Convert.ToByte(DORMEVAN2012Adapter.CommandID.SendCalibrationData)) { // in checking process
                        if (_TxBuffer[2] == Convert.ToByte(DORMEVAN2012Adapter.SendCalibrationDataCommandSubID.SaveFile)) {
                            // After the SaveFile step is acknowledged, the read-back request is
                            // sent with no extra arguments.
                            Send_Uart_Packet_Command(_TxBuffer, DORMEVAN2012Adapter.CommandID.ReceiveCalibrationData, null);
                        }
                        else {
                            // A copy is incremented so the next packet carries the sub-ID one past
                            // the acknowledged one. Send_Uart_Packet_Command rebuilds _TxBuffer
                            // and restarts the timer with a fresh resend count.
                            byte _temp = _TxBuffer[2];
                            Send_Uart_Packet_Command(_TxBuffer, DORMEVAN2012Adapter.CommandID.SendCalibrationData, new object[] { ++_temp, CalibrationFile.DORMEVAN2012.CalibrationData });
                            // Progress is the sub-ID read from the rebuilt buffer divided by
                            // SaveFile's value, shown with one decimal; it reaches 100% when the
                            // SaveFile step is the one being sent.
                            double _Percentage = Convert.ToDouble(_TxBuffer[2]) / Convert.ToDouble(DORMEVAN2012Adapter.SendCalibrationDataCommandSubID.SaveFile) * 100.0f;
                            _ResultString = _Percentage.ToString("0.#") + "% data have been sent!";
                        }
                    }
                    else if (_TxBuffer[1] == Convert.ToByte(DORMEVAN2012Adapter.CommandID.ReceiveCalibrationData)) {
                        // The acknowledgement of the read-back request stops the timer; the
                        // calibration packets that follow are checked in the branch below.
                        Control_Overtime_Timer(false);
                        _ResultString = "Start to check out!";
                    }
                }
                else if ((_RxBuffer[1] == Convert.ToByte(DORMEVAN2012Adapter.CommandID.CalibrationData)) &&
                         (_TxBuffer[1] == Convert.ToByte(DORMEVAN2012Adapter.CommandID.ReceiveCalibrationData)) &&
                         (_RxBuffer[2] == _TxBuffer[2])) {
                    // A read-back packet is accepted only when its sub-ID in byte 2 matches the
                    // one recorded in _TxBuffer[2]; Compare_Calibration_Data then checks its
                    // contents against the data that was sent.
                    if (DORMEVAN2012Adapter.Compare_Calibration_Data(_RxBuffer, CalibrationFile.DORMEVAN2012.CalibrationData)) {
                        // Progress counts the verified step: (sub-ID + 1) / (FrequencyOffset + 1).
                        // For example, if FrequencyOffset were 4, sub-ID 1 would give 2/5, shown
                        // as 40%.
                        _ResultString = _ResultString + (Convert.ToDouble(_RxBuffer[2] + 1) / (Convert.ToDouble(DORMEVAN2012Adapter.ReceiveCalibrationDataCommandSubID.FrequencyOffset) + 1.0) * 100.0f).ToString("0.#") + "% data have been check out successfully!";
                        // Only the expected sub-ID in UartTxBuffer is advanced; nothing is sent
                        // here, so the next read-back packet must carry the next sub-ID to match.
                        _TxBuffer[2]++;
                        // After the last sub-ID, FrequencyOffset, verifies, the dongle list is
                        // rebuilt from the serial number inside the calibration data.
                        if (_RxBuffer[2] == Convert.ToByte(DORMEVAN2012Adapter.ReceiveCalibrationDataCommandSubID.FrequencyOffset)) {
                            Write_to_DORMEVANDongle(CalibrationFile.DORMEVAN2012.Get_Serial_Number_from_Calibration_Data(CalibrationFile.DORMEVAN2012.CalibrationData));
                            _InvokeCode = 1;
                        }
                    }
                    else {
                        // On a mismatch the percentage uses the sub-ID without the +1, i.e. the
                        // share verified before this step: with FrequencyOffset 4, a failure at
                        // sub-ID 1 shows 20%.
                        _ResultString = "Error happened in " + (Convert.ToDouble(_RxBuffer[2]) / (Convert.ToDouble(DORMEVAN2012Adapter.ReceiveCalibrationDataCommandSubID.FrequencyOffset) + 1.0) * 100.0f).ToString("0.#") + "% !";
                    }
                }
            }
            return _ResultString;
        }

        /// <summary>
        /// Runs on the UI thread through BeginInvoke. An empty message shows nothing, and invoke
        /// code 0 or any unknown code refreshes nothing.
        /// </summary>
        private void Update_Form(string _ResultString, int _InvokeCode, object _otherParameter) {
            if (_ResultString != string.Empty) {
                Display_Message(_ResultString);
            }
            if (_InvokeCode == 1) {
                Refresh_DORMEVAN_SerialNumber_ComboBox(DORMEVANDongle);
            }
            else if (_InvokeCode == 2) {
                // Code 2 launches curDORMEVANDongle and rebuilds the second-function panel named
                // by pnlSecondFunctionButtons.Tag.
                Dongle_Launch_Initialize(curDORMEVANDongle);
                Update_Second_Function_Panel(Convert.ToString(pnlSecondFunctionButtons.Tag));
            }
            else if (_InvokeCode == 3) {
                DORMEVAN2012_Refresh_Form(Convert.ToInt32(_otherParameter));
            }
        }
        #endregion

        #region Main
        /// <summary>
        /// Fills the information labels for the two product families that Return_Product_Name
        /// recognises; a serial number of any other product leaves the labels unchanged.
        /// </summary>
        private void Write_to_Panel(DORMEVANDongleInfo _DORMEVANDongle) {
            if (SpectrumAnalyzer.Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[0]) {
                // StartFrequency is scaled by 10 before use. Stop, center, span, step and points
                // go to Calculate_Frequency by ref as starting values, and it may replace them.
                ulong _StartFreq = Convert.ToUInt64(_DORMEVANDongle.DORMEVAN2012Para.StartFrequency) * 10;
                ulong _StopFreq = 0;
                ulong _CenterFreq = 0;
                ulong _SpanFreq = ulong.MaxValue;
                ulong _FrequencyStep = Convert.ToUInt64(_DORMEVANDongle.DORMEVAN2012Para.Step);
                uint _Points = _DORMEVANDongle.DORMEVAN2012Para.Points;
                DongleParameter.DORMEVAN2012.Calculate_Frequency(ref _StartFreq, ref _StopFreq, ref _CenterFreq, ref _SpanFreq, ref _FrequencyStep, ref _Points, DongleParameter.DORMEVAN2012.FrequencyBand);

                string _Unit = string.Empty;

                // Each value gets its own unit from ReturnPerfertUnit and is scaled by
                // ReturnValueWithUnit, with the unit text appended.
                _Unit = Unit.UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, _StartFreq);
                lblSignalContent[1].Text = (Unit.UnitConversion.ReturnValueWithUnit(_StartFreq, _Unit)).ToString() + _Unit;

                _Unit = Unit.UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, _StopFreq);
                lblSignalContent[2].Text = (Unit.UnitConversion.ReturnValueWithUnit(_StopFreq, _Unit)).ToString() + _Unit;

                _Unit = Unit.UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, _CenterFreq);
                lblSignalContent[3].Text = (Unit.UnitConversion.ReturnValueWithUnit(_CenterFreq, _Unit)).ToString() + _Unit;

                _Unit = Unit.UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, _SpanFreq);
                lblSignalContent[4].Text = (Unit.UnitConversion.ReturnValueWithUnit(_SpanFreq, _Unit)).ToString() + _Unit;

                // RBW is looked up from the index that Return_RBW_Index derives from the dongle.
                ulong _Rbw = DongleParameter.DORMEVAN2012.Return_RBW_Value(DongleParameter.DORMEVAN2012.Return_RBW_Index(_DORMEVANDongle), false);
                _Unit = Unit.UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, _Rbw);
                lblSignalContent[5].Text = (Unit.UnitConversion.ReturnValueWithUnit(_Rbw, _Unit)).ToString() + _Unit;

                // The amplitude parameter is an index into AmplitudeArray, shown with up to two
                // decimals.
                lblSignalContent[6].Text = DongleParameter.DORMEVAN2012.AmplitudeArray[_DORMEVANDongle.DORMEVAN2012Para.Amplitude].ToString("0.##") + Unit.UnitConversion.AmplitudeUnit[_DORMEVANDongle.DORMEVAN2012Para.AmplitudeUnitIndex];

                lblSignalContent[0].Text = Constant.DongleMode[0];
                // The sweep label is cleared and its Tag set to the current time, the starting
                // point Update_Sweep_Time measures from.
                lblSignalContent[7].Text = Constant.EmptyString;
                lblSignalContent[7].Tag = DateTime.Now;
                // Returns so that a ProductName[0] dongle never reaches the second product check.
                return;
            }

            // Start, stop and center are shifted by LoFrequency and the span is not: start 100,
            // span 50 and LO 1000 give start 1100 and stop 1150.
            if (SpectrumAnalyzer.Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[1]) {
                ulong _StartFreq = _DORMEVANDongle.VSA2017Para.StartFrequency + _DORMEVANDongle.VSA2017Para.LoFrequency;
                ulong _StopFreq = _DORMEVANDongle.VSA2017Para.StartFrequency + _DORMEVANDongle.VSA2017Para.SpanFrequency + _DORMEVANDongle.VSA2017Para.LoFrequency;
                ulong _CenterFreq = _DORMEVANDongle.VSA2017Para.CenterFrequency + _DORMEVANDongle.VSA2017Para.LoFrequency;
                ulong _SpanFreq = _DORMEVANDongle.VSA2017Para.SpanFrequency;
                double _Rbw = _DORMEVANDongle.VSA2017Para.RBW;
                ulong _SweepTime = DongleParameter.VSA2017.Get_Sweep_Time(_DORMEVANDongle);


                string _Unit = string.Empty;

                if (_DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.Null)) {
                    // With no demodulation, the working mode is reduced to a bool and then to byte
                    // 0 or 1 to pick the mode text; any demodulation mode shows DongleMode[2].
                    lblSignalContent[0].Text = Constant.DongleMode[Convert.ToByte(Convert.ToBoolean(DongleParameter.VSA2017.Get_Dongle_Working_Mode(_DORMEVANDongle)))];
                }
                else {
                    lblSignalContent[0].Text = Constant.DongleMode[2];
                }

                _Unit = Unit.UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, _StartFreq);
                lblSignalContent[1].Text = (Unit.UnitConversion.ReturnValueWithUnit(_StartFreq, _Unit)).ToString() + _Unit;

                _Unit = Unit.UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, _StopFreq);
                lblSignalContent[2].Text = (Unit.UnitConversion.ReturnValueWithUnit(_StopFreq, _Unit)).ToString() + _Unit;

                _Unit = Unit.UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, _CenterFreq);
                lblSignalContent[3].Text = (Unit.UnitConversion.ReturnValueWithUnit(_CenterFreq, _Unit)).ToString() + _Unit;

                _Unit = Unit.UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, _SpanFreq);
                lblSignalContent[4].Text = (Unit.UnitConversion.ReturnValueWithUnit(_SpanFreq, _Unit)).ToString() + _Unit;

                _Unit = Unit.UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, _Rbw);
                lblSignalContent[5].Text = (Unit.UnitConversion.ReturnValueWithUnit(_Rbw, _Unit)).ToString() + _Unit;

                lblSignalContent[6].Text = _DORMEVANDongle.VSA2017Para.Amplitude.ToString() + Unit.UnitConversion.AmplitudeUnit[_DORMEVANDongle.VSA2017Para.AmplitudeUnitIndex];

                // Sweep time comes from Get_Sweep_Time and is formatted with a time unit rather
                // than a frequency unit.
                _Unit = Unit.UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Time, _SweepTime);
                lblSignalContent[7].Text = (Unit.UnitConversion.ReturnValueWithUnit(_SweepTime, _Unit)).ToString() + _Unit;
            }
        }

        /// <summary>
        /// Frequencies are divided by 1000 with integer division before formatting, which drops the
        /// remainder: 2400123456 becomes 2400123. RBW is not divided, and attenuation is shown with
        /// AmplitudeUnit[0].
        /// </summary>
        private void Write_to_Panel(BELTANIXDongleInfo _BELTANIXDongle) {
            ulong _StartFreq = _BELTANIXDongle.SADongleParameter.SABaseParameter.StartFreq;
            ulong _StopFreq = _BELTANIXDongle.SADongleParameter.SABaseParameter.StopFreq;
            ulong _CenterFreq = _BELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq;
            ulong _SpanFreq = _BELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq;
            double _Rbw = _BELTANIXDongle.SADongleParameter.SABaseParameter.RbwValue;
            string _Unit = string.Empty;

            _Unit = Unit.UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, _StartFreq / 1000);
            lblSignalContent[1].Text = (Unit.UnitConversion.ReturnValueWithUnit(_StartFreq / 1000, _Unit)).ToString() + _Unit;

            _Unit = Unit.UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, _StopFreq / 1000);
            lblSignalContent[2].Text = (Unit.UnitConversion.ReturnValueWithUnit(_StopFreq / 1000, _Unit)).ToString() + _Unit;

            _Unit = Unit.UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, _CenterFreq / 1000);
            lblSignalContent[3].Text = (Unit.UnitConversion.ReturnValueWithUnit(_CenterFreq / 1000, _Unit)).ToString() + _Unit;

            _Unit = Unit.UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, _SpanFreq / 1000);
            lblSignalContent[4].Text = (Unit.UnitConversion.ReturnValueWithUnit(_SpanFreq / 1000, _Unit)).ToString() + _Unit;

            _Unit = Unit.UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, _Rbw);
            lblSignalContent[5].Text = (Unit.UnitConversion.ReturnValueWithUnit(_Rbw, _Unit)).ToString() + _Unit;

            lblSignalContent[6].Text = _BELTANIXDongle.SADongleParameter.SABaseParameter.Attn.ToString("0.##") + Unit.UnitConversion.AmplitudeUnit[0];

            // SweepTime is multiplied by 1,000,000 and then by the frame count of the first
            // enabled mode, checked in the order log sweep, hopping, two-to-one: 0.002 becomes
            // 2000, and with 5 log-sweep frames 10000. The flags come from the argument, but the
            // counts come from CurrentBELTANIXDongle.
            double _SweepTimeValue = _BELTANIXDongle.SADongleParameter.SABaseParameter.SweepTime * 1000000;
            if (_BELTANIXDongle.SADongleParameter.LogSweep.UseLogSweep) {
                _SweepTimeValue = _SweepTimeValue * CurrentBELTANIXDongle.SADongleParameter.LogSweep.FrameNumber;
            }
            else if (_BELTANIXDongle.SADongleParameter.Hopping.UseHopping) {
                _SweepTimeValue = _SweepTimeValue * CurrentBELTANIXDongle.SADongleParameter.Hopping.hopping.Count;
            }
            else if (_BELTANIXDongle.SADongleParameter.SweepTwoToOne.UseSweepTwoToOne) {
                _SweepTimeValue = _SweepTimeValue * CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.FrameNumber;
            }

            _Unit = Unit.UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Time, _SweepTimeValue);
            lblSignalContent[7].Text = (Unit.UnitConversion.ReturnValueWithUnit(_SweepTimeValue, _Unit)).ToString() + _Unit;

            // Modes 0 to 8 each have a fixed name; any other value leaves the mode label as it
            // was.
            if (_BELTANIXDongle.SADongleParameter.SABaseParameter.mode == 0) {
                lblSignalContent[0].Text = "FFT Sweep";
            }
            else if (_BELTANIXDongle.SADongleParameter.SABaseParameter.mode == 1) {
                lblSignalContent[0].Text = "Linear Sweep";
            }
            else if (_BELTANIXDongle.SADongleParameter.SABaseParameter.mode == 2) {
                lblSignalContent[0].Text = "HB Log Sweep";
            }
            else if (_BELTANIXDongle.SADongleParameter.SABaseParameter.mode == 3) {
                lblSignalContent[0].Text = "LB Log Sweep";
            }
            else if (_BELTANIXDongle.SADongleParameter.SABaseParameter.mode == 4) {
                lblSignalContent[0].Text = "Hopping Sweep";
            }
            else if (_BELTANIXDongle.SADongleParameter.SABaseParameter.mode == 5) {
                lblSignalContent[0].Text = "STFT Sweep";
            }
            else if (_BELTANIXDongle.SADongleParameter.SABaseParameter.mode == 6) {
                lblSignalContent[0].Text = "Analog Demod";
            }
            else if (_BELTANIXDongle.SADongleParameter.SABaseParameter.mode == 7) {
                lblSignalContent[0].Text = "Digital Demod";
            }
            else if (_BELTANIXDongle.SADongleParameter.SABaseParameter.mode == 8) {
                lblSignalContent[0].Text = "Scope Mode";
            }
        }

        /// <summary>
        /// Measures the time since the sweep label's Tag in milliseconds, times 1000, and shows it:
        /// 12.5 ms gives 12500. The Tag is then reset so the next call measures one interval.
        /// Convert.ToUInt32 rounds, and it throws once the value exceeds uint.MaxValue, about 71
        /// minutes.
        /// </summary>
        private ulong Update_Sweep_Time() {
            uint _tmp = Convert.ToUInt32((DateTime.Now - Convert.ToDateTime(lblSignalContent[7].Tag)).TotalMilliseconds * 1000);
            string _Unit = Unit.UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Time, _tmp);
            lblSignalContent[7].Text = (Unit.UnitConversion.ReturnValueWithUnit(_tmp, _Unit)).ToString("0.##") + _Unit;
            lblSignalContent[7].Tag = DateTime.Now;
            return _tmp;
        }

        /// <summary>
        /// Joins every description text and then every content text, each followed by the
        /// separator. The Substring drops only the last character, so it removes the trailing
        /// separator only when SeparatorString is one character long.
        /// </summary>
        private string Get_Dongle_Information_Panel_String() {
            string _String = string.Empty;

            for (int i = lblSignalDescription.GetLowerBound(0); i < lblSignalDescription.GetLength(0); i++) {
                _String = _String + lblSignalDescription[i].Text + Common.Constant.SeparatorString;
            }
            for (int i = lblSignalContent.GetLowerBound(0); i < lblSignalContent.GetLength(0); i++) {
                _String = _String + lblSignalContent[i].Text + Common.Constant.SeparatorString;
            }
            //Remove last separator string
            return _String.Substring(0, _String.Length - 1);
        }

        /// <summary>
        /// Splits on the separator's first character: the first pieces fill the description labels
        /// in order, and the rest fill the content labels. A label text containing that character
        /// shifts every later piece, and too few pieces throws.
        /// </summary>
        private void Set_Bottom_Panel_from_Information_String(string _InfoString) {
            string[] _SubString = _InfoString.Split(Common.Constant.SeparatorString.ToCharArray()[0]);
            for (int i = lblSignalDescription.GetLowerBound(0); i < lblSignalDescription.GetLength(0); i++) {
                lblSignalDescription[i].Text = _SubString[i];
            }
            for (int i = lblSignalContent.GetLowerBound(0); i < lblSignalContent.GetLength(0); i++) {
                lblSignalContent[i].Text = _SubString[i + lblSignalDescription.GetLength(0)];
            }
        }

        /// <summary>
        /// Stores the visible-button count in _ScrollButtons[1].Tag and compares it with the value
        /// already in _ScrollButtons[0].Tag. All scroll buttons are enabled only when the count is
        /// larger, so an equal count disables them.
        /// </summary>
        private void Set_ScrollButton_EnableStatus(Button[] _Buttons, ref Button[] _ScrollButtons) {
            int visibleButtonCount = 0;
            for (int i = _Buttons.GetLowerBound(0); i < _Buttons.Length; i++) {
                if (_Buttons[i].Visible == true) {
                    visibleButtonCount++;
                }
            }
            _ScrollButtons[1].Tag = visibleButtonCount;

            bool _btnEnableStatus = false;
            if (visibleButtonCount > Convert.ToInt32(_ScrollButtons[0].Tag)) {
                _btnEnableStatus = true;
            }

            for (int i = _ScrollButtons.GetLowerBound(0); i < _ScrollButtons.Length; i++) {
                _ScrollButtons[i].Enabled = _btnEnableStatus;
            }
        }

        /// <summary>
        /// _ButtonIndex is the scroll offset: with offset 2 the third visible button sits in the
        /// top slot, and the first two sit two and one button heights above it.
        /// </summary>
        private void Relocate_SecondFunction_Button(int _ButtonIndex) {
            int _visibleIndex = 0;
            for (int i = btnSecondFunction.GetLowerBound(0); i < btnSecondFunction.GetLength(0); i++) {
                if (btnSecondFunction[i].Visible == true) {
                    // Visible buttons are stacked one button height apart, the one at _ButtonIndex
                    // directly below the first vertical scroll button and those before it above.
                    // Hidden buttons keep their position.
                    btnSecondFunction[i].Location = new Point(btnSecondFunction[i].Left, (btnVerticalScroll[0].Top + btnVerticalScroll[0].Height) + btnSecondFunction[i].Height * (_visibleIndex - _ButtonIndex));
                    _visibleIndex++;
                }
            }
        }
        #endregion

        #region Button
        private void btnHorizontalScroll_Click(object sender, EventArgs e) {

        }

        private void btnVerticalScroll_Click(object sender, EventArgs e) {
            // Any button other than the one whose text is direction description 2 moves by +1.
            int _Counter = 1;
            if (((Button)sender).Text == CustomizeButtons.AllButtons.DirectionButtonsDescription[2]) {
                _Counter = -1;
            }
            // The range passed is 0 to visible count minus capacity, so 9 visible with 6 fitting
            // gives 0 to 3. Direction text [2] (▲) scrolls back by −1, and ▼ on by +1.
            VerticalScrollButtonIndex = Common.Function.Variable_Increament_without_Loop(VerticalScrollButtonIndex, 0, Convert.ToInt32(btnVerticalScroll[1].Tag) - Convert.ToInt32(btnVerticalScroll[0].Tag), _Counter);
            // Buttons are repositioned after the index changes, so the layout always follows
            // VerticalScrollButtonIndex.
            Relocate_SecondFunction_Button(VerticalScrollButtonIndex);
        }

        /// <summary>
        /// True only when occupied bandwidth is enabled and the series its SeriesIndex selects is
        /// active. SeriesIndex 0 to 3 map to active flags 2, 3, 4 and 7, and any other index gives
        /// false.
        /// </summary>
        private bool OccupiedBandwidthIsEnable() {
            if (SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.Enable == true) {
                if (((SpectralAnalysisNormalSeriesActiveFlag[2] == true) &&
                    (SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.SeriesIndex == 0)) ||
                    ((SpectralAnalysisNormalSeriesActiveFlag[3] == true) &&
                    (SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.SeriesIndex == 1)) ||
                    ((SpectralAnalysisNormalSeriesActiveFlag[4] == true) &&
                    (SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.SeriesIndex == 2)) ||
                    ((SpectralAnalysisNormalSeriesActiveFlag[7] == true) &&
                    (SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.SeriesIndex == 3))) {
                    return true;
                }
            }
            return false;
        }

        private void btnFunction_Click(object sender, EventArgs e) {
            // Each function button passes itself as sender, so Display_Second_Function_Panel can
            // tell which button was clicked.
            Display_Second_Function_Panel(sender);
        }
        #endregion

        #endregion
    }
}
