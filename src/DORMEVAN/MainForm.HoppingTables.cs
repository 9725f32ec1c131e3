using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using CallaZa;
using Microsoft.Win32.SafeHandles;

namespace DORMEVAN
{
    public partial class MainForm : Form
    {
        #region BELTANIX Serial Port

        /// <summary>
        /// Sets up the BELTANIX dongle port like the adapter port (115200 8N1, no handshake, 1 s
        /// timeouts) and joins its receive handler. The port name is set when a dongle is chosen.
        /// </summary>
        private void SerialPortInit()
        {
            mySerialPort.BaudRate = 115200;
            mySerialPort.Parity = System.IO.Ports.Parity.None;
            mySerialPort.DataBits = 8;
            mySerialPort.StopBits = System.IO.Ports.StopBits.One;
            mySerialPort.Handshake = System.IO.Ports.Handshake.None;
            mySerialPort.ReadTimeout = 1000;
            mySerialPort.WriteTimeout = 1000;
            mySerialPort.DataReceived += mySerialPort_DataReceived;
            // Mono never raises DataReceived: there a background reader polls both ports instead.
            if (Type.GetType("Mono.Runtime") != null)
            {
                new System.Threading.Thread(Poll_SerialPorts) { IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// Calls the receive handler of the dongle port and of the adapter port whenever bytes wait
        /// on it, as DataReceived would.
        /// </summary>
        private void Poll_SerialPorts()
        {
            while (true)
            {
                try
                {
                    if (mySerialPort.IsOpen && mySerialPort.BytesToRead > 0)
                    {
                        mySerialPort_DataReceived(mySerialPort, null);
                    }
                    if (serialPort.IsOpen && serialPort.BytesToRead > 0)
                    {
                        serialPort_DataReceived(serialPort, null);
                    }
                }
                catch (Exception)
                {
                }
                System.Threading.Thread.Sleep(5);
            }
        }

        /// <summary>
        /// True when the buffer starts with the package header: PackageHeaderLength - 4 bytes
        /// alternating 0x7E, 0xE7, starting with 0x7E.
        /// </summary>
        private bool IsPackageHeader(byte[] rxBuffer)
        {
            int headerLength = BELTANIXDongleFunction.PackageHeaderLength - 4;
            if (headerLength <= 0 || rxBuffer.Length < headerLength)
            {
                return false;
            }
            for (int i = 0; i < headerLength; i++)
            {
                if (rxBuffer[i] != ((i % 2 == 0) ? 0x7E : 0xE7))
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region BELTANIX Hopping Table

        /// <summary>
        /// Copies the frequencies (mHz) into HoppingFreq, at most its length, and sends chunk 1 of
        /// the 0x11 table. IsCommandAck sends the later chunks on each 0x91 reply.
        /// </summary>
        private void Send_Hopping_Table(IEnumerable<ulong> _Frequencies)
        {
            HoppingFreqAmount = 0;
            foreach (ulong frequency in _Frequencies)
            {
                if (HoppingFreqAmount >= HoppingFreq.Length)
                {
                    break;
                }
                HoppingFreq[HoppingFreqAmount++] = frequency;
            }
            if (HoppingFreqAmount == 0 || !mySerialPort.IsOpen)
            {
                return;
            }
            HoppingIndex = 1;
            mySerialPort.Write(HoppingTxBuffer, 0, MakeHoppingPacket(HoppingIndex));
            HoppingIndex++;
        }

        /// <summary>
        /// Adds the pair of tuning frequencies that captures the segment centred on _Centre: one
        /// _Offset below, then one _Offset above (even and odd package of a pair).
        /// </summary>
        private static void Add_Hopping_Pair(List<ulong> _Table, ulong _Centre, ulong _Offset)
        {
            _Table.Add(_Centre > _Offset ? _Centre - _Offset : 0);
            _Table.Add(_Centre + _Offset);
        }

        /// <summary>
        /// Stitched sweep: FrameNumber sub-bands LargeStep apart, the first centred on
        /// _StartFrequency. Each sub-band is taken twice, _SmallStep below and above its centre;
        /// the receive path joins package pair p into display block p.
        /// </summary>
        private void StartSweepTwoToOne(ulong _StartFrequency, ulong _SmallStep, ulong _LargeStep, ushort _FrameNumber)
        {
            List<ulong> table = new List<ulong>();
            for (int k = 0; k < _FrameNumber && table.Count + 2 <= HoppingFreq.Length; k++)
            {
                Add_Hopping_Pair(table, _StartFrequency + (ulong)k * _LargeStep, _SmallStep);
            }
            Send_Hopping_Table(table);
        }

        /// <summary>
        /// Log sweep over centre ± span/2. Fills LogSweep.hopping with the segment edges (start,
        /// start·R, start·R², ... up to stop), FrameNumber with the segment count and the display
        /// window (Figure) with their points, then sends
        /// one table entry per package. Package or pair p ≥ 1 fills segment p - 1; package or pair
        /// 0 only starts the sweep (the receive path skips it), so it repeats the first segment.
        /// Above LowLowBandFreqThreshold each segment is a pair SmallStep below and above
        /// the LargeStep-wide window that starts at its lower edge, and no step exceeds LargeStep.
        /// Below it each segment is one directly sampled package with its own mixer table
        /// (cos/sinValuesOfLowLowBand) at the segment centre and its width in FFT bins
        /// (samplePoints).
        /// </summary>
        private void StartLogSweep(ulong _CenterFreq, ulong _SpanFreq)
        {
            CallaZa.LogSweepStruct logSweep = CurrentBELTANIXDongle.SADongleParameter.LogSweep;
            ulong startFreq = _CenterFreq - _SpanFreq / 2;
            ulong stopFreq = _CenterFreq + _SpanFreq / 2;
            bool pairs = _CenterFreq > CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.LowLowBandFreqThreshold;
            // A pair needs two table entries per edge, a single package one.
            int maxEdges = pairs ? HoppingFreq.Length / 2 : HoppingFreq.Length;
            double maxStep = pairs ? logSweep.LargeStep : double.MaxValue;

            logSweep.hopping.Clear();
            logSweep.cosValuesOfLowLowBand.Clear();
            logSweep.sinValuesOfLowLowBand.Clear();
            logSweep.samplePoints.Clear();

            double edge = startFreq;
            logSweep.hopping.Add(startFreq);
            while (edge < stopFreq && logSweep.hopping.Count < maxEdges)
            {
                double next = Math.Min(Math.Min(edge * logSweep.R, edge + maxStep), stopFreq);
                if (!(next > edge))
                {
                    break;
                }
                edge = next;
                logSweep.hopping.Add(Convert.ToUInt64(edge));
            }
            logSweep.FrameNumber = Convert.ToUInt16(logSweep.hopping.Count - 1);
            // The trace is FrameNumber slots of PointsOfEveryFrame points.
            CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition = 0;
            CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition = logSweep.FrameNumber * logSweep.PointsOfEveryFrame - 1;

            List<ulong> table = new List<ulong>();
            int points = CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints;
            if (!pairs && CurrentBELTANIXDongle.Protocol.ClockFreq <= 0)
            {
                // Sample at ClockDiv times the top frequency (Hz), as the low-low band does for
                // its centre.
                CurrentBELTANIXDongle.Protocol.ClockFreq = CurrentBELTANIXDongle.Protocol.ClockDiv * (stopFreq / 1000.0);
            }
            double sampleRate = CurrentBELTANIXDongle.Protocol.ClockFreq;

            for (int p = 0; p < logSweep.hopping.Count; p++)
            {
                ulong lower = logSweep.hopping[Math.Max(p - 1, 0)];
                if (pairs)
                {
                    Add_Hopping_Pair(table, lower + logSweep.LargeStep / 2, logSweep.SmallStep);
                    continue;
                }
                ulong upper = logSweep.hopping[Math.Min(Math.Max(p, 1), logSweep.hopping.Count - 1)];
                ulong centre = lower + (upper - lower) / 2;
                table.Add(centre);

                // Mixer tables and bin count in Hz, against the sample rate.
                double binWidth = sampleRate / points;
                logSweep.samplePoints[p] = Math.Max(1, Convert.ToInt32((upper - lower) / 1000.0 / binWidth));
                double phaseStep = 2 * Math.PI * (centre / 1000.0) / sampleRate;
                List<double> cosValues = new List<double>(points);
                List<double> sinValues = new List<double>(points);
                for (int n = 0; n < points; n++)
                {
                    cosValues.Add(Math.Cos(phaseStep * n));
                    sinValues.Add(Math.Sin(phaseStep * n));
                }
                logSweep.cosValuesOfLowLowBand[p] = cosValues;
                logSweep.sinValuesOfLowLowBand[p] = sinValues;
            }
            Send_Hopping_Table(table);
        }

        /// <summary>
        /// Hopping analysis: sends Hopping.sweepHopping, the hop - sp1 / hop + sp1 pair per hop
        /// that CalculateSAProtocolParam made from the hopping file.
        /// </summary>
        private void StartHoppingSweep()
        {
            Send_Hopping_Table(CurrentBELTANIXDongle.SADongleParameter.Hopping.sweepHopping);
        }

        /// <summary>
        /// Signal generator hopping or log sweep: sends the generator's hop list (from the hopping
        /// file or getSGLogSweep).
        /// </summary>
        private void StartSGHopping()
        {
            Send_Hopping_Table(CurrentBELTANIXDongle.SGDongleParameter.Hopping.hopping);
        }

        /// <summary>
        /// Reads the analyzer's hop frequencies from a hopping file.
        /// </summary>
        private void ReadHoppingFile(string _FilePath)
        {
            Read_Hopping_File(_FilePath, CurrentBELTANIXDongle.SADongleParameter.Hopping.hopping);
        }

        /// <summary>
        /// Reads the generator's hop frequencies from a hopping file.
        /// </summary>
        private void ReadHoppingFileSG(string _FilePath)
        {
            Read_Hopping_File(_FilePath, CurrentBELTANIXDongle.SGDongleParameter.Hopping.hopping);
        }

        /// <summary>
        /// Hopping file: one frequency per line, a number with an optional unit GHz, MHz, KHz or
        /// Hz (none means Hz) and an optional trailing ','. Blank lines are skipped; any other line
        /// that does not read as a frequency rejects the file and leaves the list unchanged.
        /// Frequencies are stored in mHz.
        /// </summary>
        private void Read_Hopping_File(string _FilePath, List<ulong> _Hopping)
        {
            List<ulong> frequencies = new List<ulong>();
            try
            {
                foreach (string fileLine in File.ReadAllLines(_FilePath))
                {
                    string line = fileLine.Trim().TrimEnd(',').Trim();
                    if (line == string.Empty)
                    {
                        continue;
                    }
                    int unitStart = line.IndexOfAny("GgMmKkHh".ToCharArray());
                    string number = (unitStart < 0) ? line : line.Substring(0, unitStart);
                    string unit = (unitStart < 0) ? "Hz" : line.Substring(unitStart).Trim();
                    int unitIndex = Array.FindIndex(global::Unit.UnitConversion.FrequencyUnit, u => u.Equals(unit, StringComparison.OrdinalIgnoreCase));
                    double value = double.Parse(number, NumberStyles.Float, CultureInfo.InvariantCulture);
                    if (unitIndex < 0 || value < 0)
                    {
                        throw new FormatException(line);
                    }
                    frequencies.Add(Convert.ToUInt64(global::Unit.UnitConversion.GetValueWithoutUnit(value, global::Unit.UnitConversion.FrequencyUnit[unitIndex])));
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is FormatException || ex is OverflowException)
            {
                Display_Message("Hopping file error: " + ex.Message);
                return;
            }
            _Hopping.Clear();
            _Hopping.AddRange(frequencies);
        }
        #endregion

        #region DORMEVAN Data Processing

        /// <summary>
        /// Adds dblRawData[_Index] to the point's 16-deep ring and updates its average and max
        /// hold. intAverageArrayDPTR counts the values taken (kept in 16..31 once full).
        /// </summary>
        private void Data_Processing(int _Index)
        {
            int count = intAverageArrayDPTR[_Index];
            dblAverageArray[_Index, count % 16] = dblRawData[_Index];
            count++;
            intAverageArrayDPTR[_Index] = (count == 32) ? 16 : count;

            int used = Math.Min(count, 16);
            double sum = 0;
            for (int i = 0; i < used; i++)
            {
                sum += dblAverageArray[_Index, i];
            }
            dblAverageData[_Index] = sum / used;
            dblMaxData[_Index] = Math.Max(dblMaxData[_Index], dblRawData[_Index]);
        }

        /// <summary>
        /// Empties every point's average ring, so the next value starts a new average.
        /// </summary>
        private void AverageDataArray_Initialize()
        {
            for (int i = intAverageArrayDPTR.GetLowerBound(0); i < intAverageArrayDPTR.Length; i++)
            {
                intAverageArrayDPTR[i] = 0;
            }
        }
        #endregion

        #region Demodulation Series And Display Areas

        /// <summary>
        /// Bit i of _Flag switches demodulation series flag i (0 IQ, 1 phase tree / demodulation,
        /// 2 EVM, 3 eye, 4 constellation); all other flags are cleared.
        /// </summary>
        private void Set_Demodulation_Series_Active_Flag(int _Flag)
        {
            for (int i = 0; i < DemodulationSeriesActiveFlag.Length; i++)
            {
                DemodulationSeriesActiveFlag[i] = i < 31 && (_Flag & (1 << i)) != 0;
            }
        }

        /// <summary>
        /// Switches the series of each demodulation chart on or off as its flags say. The IQ
        /// phase shift chart answers to flag 0 (its BELTANIX chart bit) and flag 1 (VSA2017).
        /// </summary>
        private void Set_Demodulation_Series_Active()
        {
            Set_Chart_Series_Active(tchIQRawData, Is_Demodulation_Flag_Set(0));
            Set_Chart_Series_Active(tchIQPhaseShift, Is_Demodulation_Flag_Set(0) || Is_Demodulation_Flag_Set(1));
            Set_Chart_Series_Active(tchPhaseTree, Is_Demodulation_Flag_Set(1));
            Set_Chart_Series_Active(tchAnalogDemodulationData, Is_Demodulation_Flag_Set(1));
            Set_Chart_Series_Active(tchEVM, Is_Demodulation_Flag_Set(2));
            Set_Chart_Series_Active(tchEye, Is_Demodulation_Flag_Set(3));
            Set_Chart_Series_Active(tchConstellation, Is_Demodulation_Flag_Set(4));
        }

        private bool Is_Demodulation_Flag_Set(int _Index)
        {
            return _Index < DemodulationSeriesActiveFlag.Length && DemodulationSeriesActiveFlag[_Index];
        }

        private void Set_Chart_Series_Active(AxTeeChart.AxTChart _TeeChart, bool _Status)
        {
            for (int i = 0; i < _TeeChart.SeriesCount; i++)
            {
                _TeeChart.Series(i).Active = _Status;
            }
        }

        /// <summary>
        /// RMS and peak of the absolute values; false for an empty list.
        /// </summary>
        private static bool Return_RMS_And_Peak(IList<double> _Values, out double _RMS, out double _Peak)
        {
            _RMS = 0;
            _Peak = 0;
            if (_Values == null || _Values.Count == 0)
            {
                return false;
            }
            foreach (double value in _Values)
            {
                _RMS += value * value;
                _Peak = Math.Max(_Peak, Math.Abs(value));
            }
            _RMS = Math.Sqrt(_RMS / _Values.Count);
            return true;
        }

        /// <summary>
        /// Writes the lines into a display-area shape and sizes it by the spectrum chart rule: a
        /// tenth of the bottom increment per character, one left increment high.
        /// </summary>
        private Size Write_Display_Area_Text(AxTeeChart.AxTChart _TeeChart, int _SeriesIndex, params string[] _Lines)
        {
            int maxWidth = 0;
            _TeeChart.Series(_SeriesIndex).asShape.Text.Clear();
            foreach (string line in _Lines)
            {
                _TeeChart.Series(_SeriesIndex).asShape.Text.Add((object)line);
                maxWidth = Math.Max(maxWidth, line.Length);
            }
            return new Size(Convert.ToInt32((double)_TeeChart.Axis.Bottom.Increment * maxWidth / 10.0), Convert.ToInt32((double)_TeeChart.Axis.Left.Increment));
        }

        /// <summary>
        /// Shows RMS and peak of the module EVM (series 0, left display area 2) and of the phase
        /// error (series 1, right display area 3).
        /// </summary>
        private void Update_EVM_TeeChart_Display_Area(List<double> _EVMOfModule, List<double> _EVMOfPhase)
        {
            List<double>[] values = { _EVMOfModule, _EVMOfPhase };
            for (int i = 0; i < values.Length; i++)
            {
                double rms, peak;
                if (!Return_RMS_And_Peak(values[i], out rms, out peak))
                {
                    tchEVM.Series(i + 2).asShape.Text.Clear();
                    continue;
                }
                Size size = Write_Display_Area_Text(tchEVM, i + 2, tchEVM.Series(i).Name, "RMS: " + rms.ToString("0.00"), "Peak: " + peak.ToString("0.00"));
                Locate_Demod_DisplayArea(tchEVM, size, i + 2, (i == 0) ? 1 : 0);
            }
        }

        /// <summary>
        /// Shows RMS and peak EVM of the points Calculate_EVM marked visible in the constellation's
        /// display area (its last series).
        /// </summary>
        private void Update_Constellation_TeeChart_Display_Area()
        {
            List<double> visibleEVM = new List<double>();
            for (int i = 0; i < EVM.Length; i++)
            {
                if (EVMPointVisible[i])
                {
                    visibleEVM.Add(EVM[i]);
                }
            }
            int seriesIndex = tchConstellation.SeriesCount - 1;
            double rms, peak;
            if (!Return_RMS_And_Peak(visibleEVM, out rms, out peak))
            {
                tchConstellation.Series(seriesIndex).asShape.Text.Clear();
                return;
            }
            Size size = Write_Display_Area_Text(tchConstellation, seriesIndex, "EVM RMS: " + rms.ToString("0.00"), "EVM Peak: " + peak.ToString("0.00"));
            Locate_Demod_DisplayArea(tchConstellation, size, seriesIndex, 0);
        }

        /// <summary>
        /// Display-area shapes (series 2 and up) carry no point marks.
        /// </summary>
        private void tchEVM_OnGetSeriesMark(object sender, AxTeeChart.ITChartEvents_OnGetSeriesMarkEvent e)
        {
            if (e.seriesIndex >= 2)
            {
                e.markText = string.Empty;
            }
        }

        /// <summary>
        /// A click starts a drag or zoom, so the display areas are anchored again as on scroll.
        /// </summary>
        private void tchEVM_OnMouseDown(object sender, AxTeeChart.ITChartEvents_OnMouseDownEvent e)
        {
            tchEVM_OnScroll(sender, EventArgs.Empty);
        }

        /// <summary>
        /// The display-area shape (last series) carries no point marks.
        /// </summary>
        private void tchConstellation_OnGetSeriesMark(object sender, AxTeeChart.ITChartEvents_OnGetSeriesMarkEvent e)
        {
            if (e.seriesIndex == tchConstellation.SeriesCount - 1)
            {
                e.markText = string.Empty;
            }
        }

        private void tchConstellation_OnMouseDown(object sender, AxTeeChart.ITChartEvents_OnMouseDownEvent e)
        {
            Locate_Demod_DisplayArea(tchConstellation, new Size(0, 0), tchConstellation.SeriesCount - 1, 0);
        }
        #endregion

        #region DORMEVAN2015 Command Area

        /// <summary>
        /// Ack frame: DLE, ID, SubID (2), length 2 (2), error code u16 LE, four 0xAA, DLE, ETX.
        /// </summary>
        private const int DORMEVAN2015AckLength = 14;

        /// <summary>
        /// Writes the frame to the virtual COM handle; returns the bytes written, 0 on failure or
        /// without a device.
        /// </summary>
        private int Send_DORMEVAN2015_Command_Packet(IntPtr _DeviceHandle, byte[] _TxBuffer, ushort _Length)
        {
            if (_DeviceHandle == IntPtr.Zero || _Length == 0)
            {
                return 0;
            }
            try
            {
                using (FileStream stream = new FileStream(new SafeFileHandle(_DeviceHandle, false), FileAccess.ReadWrite, 1))
                {
                    stream.Write(_TxBuffer, 0, _Length);
                    stream.Flush();
                }
                return _Length;
            }
            catch (Exception ex) when (ex is IOException || ex is ArgumentException || ex is UnauthorizedAccessException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Reads the ack frame into _RxBuffer and returns its ErrorType code: Format_Error for a
        /// short or badly framed reply, ID_Error when it answers another command.
        /// </summary>
        private ushort Analyse_Ack_Packet(IntPtr _DeviceHandle, byte _ID, byte[] _RxBuffer)
        {
            int received = 0;
            try
            {
                using (FileStream stream = new FileStream(new SafeFileHandle(_DeviceHandle, false), FileAccess.ReadWrite, 1))
                {
                    while (received < DORMEVAN2015AckLength)
                    {
                        int n = stream.Read(_RxBuffer, received, DORMEVAN2015AckLength - received);
                        if (n <= 0)
                        {
                            break;
                        }
                        received += n;
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ArgumentException || ex is UnauthorizedAccessException)
            {
            }
            if (received < DORMEVAN2015AckLength || _RxBuffer[0] != (byte)Protocol.VSA2017VirtualCOM.RegularByte.DLE ||
                _RxBuffer[received - 2] != (byte)Protocol.VSA2017VirtualCOM.RegularByte.DLE || _RxBuffer[received - 1] != (byte)Protocol.VSA2017VirtualCOM.RegularByte.ETX)
            {
                return (ushort)Protocol.VSA2017VirtualCOM.ErrorType.Format_Error;
            }
            if (_RxBuffer[1] != _ID)
            {
                return (ushort)Protocol.VSA2017VirtualCOM.ErrorType.ID_Error;
            }
            if (_RxBuffer[4] + _RxBuffer[5] * 256 != 2)
            {
                return (ushort)Protocol.VSA2017VirtualCOM.ErrorType.Data_Length_Error;
            }
            return (ushort)(_RxBuffer[6] + _RxBuffer[7] * 256);
        }

        /// <summary>
        /// Sends the mode block (SubID RBW bit) with the run bit 15 of ptlMode cleared; the
        /// dongle's ptlMode itself is left as it was.
        /// </summary>
        private void Stop_DORMEVAN2015_Dongle(DongleParameter.DORMEVANDongleInfo _DORMEVANDongle)
        {
            if (_DORMEVANDongle == null || _DORMEVANDongle.USBDongleInfo == null || _DORMEVANDongle.USBDongleInfo.DeviceHandle == IntPtr.Zero)
            {
                return;
            }
            byte id = (byte)Protocol.VSA2017VirtualCOM.CommandID.ConfigDongle;
            ushort mode = _DORMEVANDongle.VSA2017Para.ptlMode;
            _DORMEVANDongle.VSA2017Para.ptlMode = (ushort)(mode & 0x7FFF);
            ushort length = Protocol.VSA2017VirtualCOM.Make_Command_Packet(_DORMEVANDongle, id, (ushort)Protocol.VSA2017VirtualCOM.SubIDMask.RBWBitMask, ref txBuffer);
            _DORMEVANDongle.VSA2017Para.ptlMode = mode;
            if (Send_DORMEVAN2015_Command_Packet(_DORMEVANDongle.USBDongleInfo.DeviceHandle, txBuffer, length) != 0)
            {
                Analyse_Ack_Packet(_DORMEVANDongle.USBDongleInfo.DeviceHandle, id, rxBuffer);
            }
        }

        /// <summary>
        /// Sends a VSA2017 calibration file (command 0x14). The file holds the 85 × 6 table values
        /// row by row, then the 4 parameters, separated by commas, semicolons or white space, each
        /// 0..CalibrationDataMaxValue; they go out as u16 LE. The result is shown as a message.
        /// </summary>
        private void Send_DORMEVAN2015_Calibration_File_Process(DongleParameter.DORMEVANDongleInfo _DORMEVANDongle, string _FilePath)
        {
            int valueCount = DongleParameter.VSA2017.CalibrationTableColumnCount * DongleParameter.VSA2017.CalibrationTableRowCount + DongleParameter.VSA2017.CalibrationParameterSize;
            string[] fields;
            try
            {
                fields = File.ReadAllText(_FilePath).Split(new char[] { ',', ';', ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException)
            {
                Display_Message("Calibration file error: " + ex.Message);
                return;
            }
            if (fields.Length != valueCount)
            {
                Display_Message(Return_DORMEVAN2015_Error_Text((ushort)Protocol.VSA2017VirtualCOM.ErrorType.Calibration_File_Length_Error));
                return;
            }
            ushort[] values = new ushort[valueCount];
            for (int i = 0; i < valueCount; i++)
            {
                if (!ushort.TryParse(fields[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out values[i]) || values[i] > DongleParameter.VSA2017.CalibrationDataMaxValue)
                {
                    Display_Message(Return_DORMEVAN2015_Error_Text((ushort)Protocol.VSA2017VirtualCOM.ErrorType.Calibration_Data_Error));
                    return;
                }
            }

            Stop_DORMEVAN2015_Dongle(_DORMEVANDongle);
            // Make_Command_Packet writes only the header and trailer of 0x14; the payload starts
            // at byte 6.
            for (int i = 0; i < valueCount; i++)
            {
                txBuffer[6 + i * 2] = (byte)(values[i] & 0xFF);
                txBuffer[7 + i * 2] = (byte)(values[i] >> 8);
            }
            byte id = (byte)Protocol.VSA2017VirtualCOM.CommandID.SendCalibrationTable;
            ushort length = Protocol.VSA2017VirtualCOM.Make_Command_Packet(_DORMEVANDongle, id, 0, ref txBuffer);
            if (Send_DORMEVAN2015_Command_Packet(_DORMEVANDongle.USBDongleInfo.DeviceHandle, txBuffer, length) != 0)
            {
                Display_Message(Return_DORMEVAN2015_Error_Text(Analyse_Ack_Packet(_DORMEVANDongle.USBDongleInfo.DeviceHandle, id, rxBuffer)));
            }
            else
            {
                Display_Message("Send calibration file failed");
            }
        }
        #endregion
    }
}
