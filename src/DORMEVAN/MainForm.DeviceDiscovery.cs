/*
 * Keeps the form in step with the attached dongles. A background thread polls the system's serial
 * port names every 3 seconds and adds or removes entries in BELTANIXDongleList to match. When the
 * list changes, the UI thread rebuilds the four serial-number combo boxes. Framed byte packets
 * sent over mySerialPort ask for calibration data, ask for the serial number or write one.
 * getCalibrationData and getSN decode bytes already held in a buffer. The rest loads a text file
 * of sample values into ad9106SramData, maps chart indices to demodulation chart names, restarts
 * demodulation from a timer and sorts constellation points into three density groups.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Linq;
using System.IO;
using System.Drawing.Drawing2D;
using System.Management;
using System.IO.Ports;
using CallaZa;
using SystemFolder;
using static Common.Constant;


namespace DORMEVAN 
{    
    public partial class MainForm : Form
    {        
      
        #region Define{Type,SEquence,buffers,port}
        /// <summary>
        /// Frame buffer shared by sendSN and querySN. Each writes its frame from index 0 over
        /// whatever the previous frame left. It must hold at least snDataLength + 14 bytes: an
        /// 8-byte header, the payload and a 6-byte trailer.
        /// </summary>
        byte[] snBuffer = new byte[70000];       
        #endregion
        #region ReadUploadData
        public void readAD9106SramDataFile()
        {
            // Opens in the default folder and shows text files only. Cancelling skips the read, so
            // ad9106SramData keeps its old contents.
            OpenFileDialog ofd = FoldersOperation.OpenFileDialog_Initialize(FoldersOperation.DefaultFolderPath, "Text File|*.txt");
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                readAD9106SramDataFromFile(ofd.FileName);
            }
        }

        /// <summary>
        /// Reads a RAM pattern file (one value, or "I,Q", per line) into ad9106SramData, repeated
        /// to 4096 words.
        /// </summary>
        public void readAD9106SramDataFromFile(string fileName)
        {
            {
                List<UInt16> list1 = new List<UInt16>();
                List<UInt16> list2i = new List<UInt16>();
                List<UInt16> list2q = new List<UInt16>();
                StreamReader b1s = new StreamReader(fileName);
                // The catch wraps the whole loop, so the first line that fails to parse ends the
                // read and keeps only the values read before it. A line fails if it is not a
                // number, is negative, is above 65535 or has nothing after its comma. An empty
                // file fails at once on the null line and leaves all three lists empty.
                try
                {
                    do
                    {
                        string data = b1s.ReadLine();
                        // A line with a comma is an I,Q pair and any other line is a single value.
                        // One file may hold both kinds, and then both blocks below run.
                        if (!data.Contains(",")) 
                        {
                            list1.Add(Convert.ToUInt16(data));//bpsk                      
                        }
                        else
                        {
                            string[] strarr = data.Split(',');
                            list2i.Add(Convert.ToUInt16(strarr[0]));
                            list2q.Add(Convert.ToUInt16(strarr[1]));//DQpsk I Q                            
                        }
                    }
                    while (!b1s.EndOfStream);
                }
                catch (Exception)
                {
                   
                }
                b1s.Close();
                // Cleared even when nothing was parsed, so an unreadable or empty file leaves
                // ad9106SramData empty.
                ad9106SramData.Clear();

                // The Count checks keep the do-while loops below from spinning forever on an empty
                // list.
                if (list2i.Count != 0 && list2q.Count != 0)
                {     //2048    
                    do
                    {
                        ad9106SramData.AddRange(list2i);    //range  在list中复制添加    list对象
                    }
                    while (ad9106SramData.Count < 2048);//状态为真时循环
                    if (ad9106SramData.Count > 2048)//删除指定位置为止所有数2048开始移除空间为2048- ad9106SramData.Count
                    {
                        ad9106SramData.RemoveRange(2048, ad9106SramData.Count - 2048);
                    }           //4096
                    // Q values are appended after word 2047 until the count is at least 4096 and
                    // are not trimmed. With 3 Q values the list ends at 4097 words.
                    do
                    {
                        ad9106SramData.AddRange(list2q);
                    }
                    while (ad9106SramData.Count < 4096);
                }
                // Also runs after the I/Q block when the file held both kinds of line. Being a
                // do-while, it then appends list1 at least once even if 4096 words are already
                // there.
                if (list1.Count != 0) 
                {          //4096
                    do
                    {
                        ad9106SramData.AddRange(list1);
                    }
                    while (ad9106SramData.Count < 4096);
                }
            }
        }

        #endregion
        #region COunication/Serial_Port_Common_Functions
        /// <summary>
        /// Sends a 14-byte request, command 0x17, that carries currentCaliType, packageTotal and
        /// currentCaliSeq with no payload. The layout is an 8-byte header, four 0xAA bytes, then
        /// the 0x10 0x03 end marker.
        /// </summary>
        private void sendQueryCaliPackage()
        {
            int position = 0;

            CalibrationTxBuffer[position] = 0x10;
            position++;
            CalibrationTxBuffer[position] = 0x17;
            position++;
            CalibrationTxBuffer[position] = currentCaliType;
            position++;
            CalibrationTxBuffer[position] = packageTotal;
            position++;
            CalibrationTxBuffer[position] = currentCaliSeq;
            position++;
            CalibrationTxBuffer[position] = 0;//status
            position++;
            // position is 6 here and 7 on the next line, so both length bytes come out as 0,
            // matching the empty payload.
            CalibrationTxBuffer[position] = Convert.ToByte((position - 6) & 0xFF);
            position++;
            CalibrationTxBuffer[position] = Convert.ToByte(((position - 6) >> 8) & 0xFF);
            position++;
            CalibrationTxBuffer[position] = 0XAA;//EEP Address
            position++;
            CalibrationTxBuffer[position] = 0XAA;
            position++;
            CalibrationTxBuffer[position] = 0XAA;
            position++;
            CalibrationTxBuffer[position] = 0XAA;
            position++;
            CalibrationTxBuffer[position] = 0x10;//last data
            position++;
            CalibrationTxBuffer[position] = 0x03;
            position++;
            mySerialPort.Write(CalibrationTxBuffer, 0, position);
        }

        /// <summary>
        /// Decodes a calibration block already in CalibrationBuffer; the type is passed in and byte
        /// 0 is not read. Type 0x02 writes calData only after every count and axis value matches
        /// the expected tables; any mismatch returns with calData untouched. Type 0x03 sets four
        /// scope values, and any other type does nothing.
        /// </summary>
        private void getCalibrationData(byte type)
        {
            if (type == 0x02)
            {
                // Bytes 1-2 hold the frequency count as a little-endian 16-bit number; for example
                // 0x2C 0x01 gives 300.
                Int32 freqPointLen = CalibrationBuffer[1] + CalibrationBuffer[2] * 256;
                if (BELTANIXDongleFunction.calFreqRef.Length != freqPointLen)
                {
                    return;
                }
                Int32 amplPointLen = CalibrationBuffer[3];
                if (BELTANIXDongleFunction.calAmplLevel.Length != amplPointLen)
                {
                    return;
                }
                Int32 position = 4;

                List<Int32> freqPoint = new List<Int32>();
                for (int cnt = 0; cnt < freqPointLen; cnt++)
                {
                    freqPoint.Add(CalibrationBuffer[position] + CalibrationBuffer[position + 1] * 256);
                    position += 2;

                    // Each frequency is a 16-bit whole number of GHz. calFreqRef is divided by
                    // 10^9 with integer division, so 2500000000 must arrive as 2.
                    if (freqPoint[freqPoint.Count - 1] != Convert.ToInt32(BELTANIXDongleFunction.calFreqRef[cnt] / 1000000000UL))
                    {
                        return;
                    }
                }

                List<Int32> attPoint = new List<Int32>();
                for (int cnt = 0; cnt < amplPointLen; cnt++)
                {
                    // Each amplitude level is an 8-byte double in the machine's byte order.
                    // Convert.ToInt32 rounds it to the nearest integer, halves to even, before the
                    // comparison.
                    attPoint.Add(Convert.ToInt32(BitConverter.ToDouble(CalibrationBuffer.ToArray(), position)));
                    position += 8;

                    if (attPoint[attPoint.Count - 1] != BELTANIXDongleFunction.calAmplLevel[cnt])
                    {
                        return;
                    }
                }

                // The table starts right after the axes, at 4 + 2·freqCount + 8·amplCount; for
                // example 3 frequencies and 2 levels give offset 26. It is read one double per
                // cell with the second index changing fastest. BitConverter throws if the buffer
                // ends before the last cell.
                for (int column = 0; column < BELTANIXDongleFunction.calData.GetLongLength(0); column++)
                {
                    for (int row = 0; row < BELTANIXDongleFunction.calData.GetLongLength(1); row++)
                    {
                        BELTANIXDongleFunction.calData[column, row] = BitConverter.ToDouble(CalibrationBuffer.ToArray(), position);
                        position += 8;
                    }
                }
            }
            else if (type == 0x03)
            {
                // Four doubles stored back to back fill bytes 1 to 32.
                CurrentBELTANIXDongle.SADongleParameter.Scope.cal[0] = BitConverter.ToDouble(CalibrationBuffer.ToArray(), 1);
                CurrentBELTANIXDongle.SADongleParameter.Scope.cal[1] = BitConverter.ToDouble(CalibrationBuffer.ToArray(), 9);
                CurrentBELTANIXDongle.SADongleParameter.Scope.cal[2] = BitConverter.ToDouble(CalibrationBuffer.ToArray(), 17);
                CurrentBELTANIXDongle.SADongleParameter.Scope.cal[3] = BitConverter.ToDouble(CalibrationBuffer.ToArray(), 25);
            }
        }
        /// <summary>
        /// Writes SN in a frame with command 0x14, 0x80 in the status byte and snDataLength as the
        /// little-endian payload length. The frame is 8 + snDataLength + 6 bytes long, so a length
        /// of 16 gives 30.
        /// </summary>
        private void sendSN()
        {
            int position = 0;

            snBuffer[position] = 0x10;
            position++;
            snBuffer[position] = 0x14;
            position++;
            snBuffer[position] = 0;
            position++;
            snBuffer[position] = 0;
            position++;
            snBuffer[position] = 0;
            position++;
            snBuffer[position] = 0X80;
            position++;
            snBuffer[position] = Convert.ToByte((snDataLength) & 0xFF);
            position++;
            snBuffer[position] = Convert.ToByte(((snDataLength) >> 8) & 0xFF);
            position++;

            // SN is encoded with the system default encoding. Bytes past snDataLength are dropped.
            // If there are fewer, the out-of-range read is caught and the copy stops, and the
            // remaining payload bytes keep what an earlier frame left in snBuffer.
            Byte[] snbyteArr = System.Text.Encoding.Default.GetBytes(SN);
            int Length = 8;
            for (int cnt = 0; cnt < snDataLength; cnt++)
            {
                try
                {
                    snBuffer[Length++] = snbyteArr[cnt];
                }
                catch (Exception)
                {
                    break;
                }
            }

            // position always advances by the full payload length, whether or not the copy
            // finished, so the trailer always starts at 8 + snDataLength.
            position += snDataLength;

            snBuffer[position] = 0XAA;
            position++;
            snBuffer[position] = 0XAA;
            position++;
            snBuffer[position] = 0XAA;
            position++;
            snBuffer[position] = 0XAA;
            position++;
            snBuffer[position] = 0x10;//data end
            position++;
            snBuffer[position] = 0x03;
            position++;
            mySerialPort.Write(snBuffer, 0, position);
        }
        /// <summary>
        /// Sends the 14-byte serial-number request, command 0x19, with every header field and both
        /// length bytes set to zero.
        /// </summary>
        private void querySN()
        {
            int position = 0;

            snBuffer[position] = 0x10;
            position++;
            snBuffer[position] = 0x19;
            position++;
            snBuffer[position] = 0;
            position++;
            snBuffer[position] = 0;
            position++;
            snBuffer[position] = 0;
            position++;
            snBuffer[position] = 0;
            position++;
            snBuffer[position] = 0;
            position++;
            snBuffer[position] = 0;
            position++;
            snBuffer[position] = 0XAA;//EEP Address
            position++;
            snBuffer[position] = 0XAA;
            position++;
            snBuffer[position] = 0XAA;
            position++;
            snBuffer[position] = 0XAA;
            position++;
            snBuffer[position] = 0x10;//last data
            position++;
            snBuffer[position] = 0x03;
            position++;
            mySerialPort.Write(snBuffer, 0, position);
        }
        /// <summary>
        /// snBytes must hold at least SNLength bytes. A 0xFF anywhere in them returns the fixed
        /// fallback serial without decoding. Otherwise exactly SNLength bytes are decoded with the
        /// default encoding and nothing is trimmed.
        /// </summary>
        private string getSN(byte[] snBytes)
        {
            for (int cnt = 0; cnt < SNLength; cnt++)
            {
                if (snBytes[cnt] == 0xff)
                {
                    return "CN61900001001";
                }
            }

            return System.Text.Encoding.Default.GetString(snBytes, 0, SNLength);
        }
        #endregion
        #region LANRABEX  parameters initialized
        /// <summary>
        /// Worker-thread loop. Ports not yet in BELTANIXDongleList get a new entry with default
        /// values, and entries whose port is gone are dropped. It runs at least once even if
        /// bFindLANRABEXThreadRunning is already false.
        /// </summary>
        private void FindLanraBex()
        {
            do
            {
                string[] comArr = System.IO.Ports.SerialPort.GetPortNames();
                List<string> AddportList = new List<string>();
                List<BELTANIXDongleInfo> removePortList = new List<BELTANIXDongleInfo>();
                
                bool portExists;
                // A port already bound to a dongle is skipped, so each port has at most one entry
                // across polls.
                foreach (string port in comArr)
                {
                    portExists = false;
                    foreach (BELTANIXDongleInfo BELTANIXDongle in BELTANIXDongleList)
                    {
                        if (BELTANIXDongle.ComPort == port)
                        {
                            portExists = true;
                            break;
                        }
                    }
                    if (!portExists)
                    {
                        AddportList.Add(port);
                    }
                }

                {
                    bool bUpdateLanraBex = false;
                    // Vanished entries are collected first and removed in a second pass, because
                    // removing from a List inside its own foreach throws.
                    foreach (BELTANIXDongleInfo BELTANIXDongle in BELTANIXDongleList)
                    {
                        if (!comArr.Contains(BELTANIXDongle.ComPort))
                        {
                            removePortList.Add(BELTANIXDongle);
                            bUpdateLanraBex = true;
                        }
                    }

                    foreach (BELTANIXDongleInfo BELTANIXDongle in removePortList)
                    {
                        BELTANIXDongleList.Remove(BELTANIXDongle);
                    }

                    if (AddportList.Count != 0)
                    {
                        foreach (string port in AddportList)
                        {
                            BELTANIXDongleInfo BELTANIXDongle = new BELTANIXDongleInfo();

                            BELTANIXDongleFunction.SetDefaultValue(ref BELTANIXDongle, port, port);
                            bUpdateLanraBex = true;

                            BELTANIXDongleList.Add(BELTANIXDongle);
                        }
                    }

                    if (bUpdateLanraBex)
                    {
                        // BELTANIXDongleList is changed on this worker thread; the combo boxes are
                        // rebuilt on the UI thread through BeginInvoke, and only when a port
                        // appeared or vanished.
                        this.BeginInvoke(new UpdateLanraBexInvoke(refreshSerialNumberComboBox));
                    }

                    // Ports are polled every 3 s; clearing bFindLANRABEXThreadRunning ends the loop
                    // only after the current sleep finishes.
                    Thread.Sleep(3000);
                }
            } while (bFindLANRABEXThreadRunning);
        }
        /// <summary>
        /// The flag is set before the liveness check. A loop told to stop but still sleeping then
        /// keeps running, and no second thread is started. As a background thread it does not hold
        /// the process open at exit.
        /// </summary>
        private void StartFindLanraBexThread()
        {
            bFindLANRABEXThreadRunning = true;
            if (FindLanraBexThread == null || (FindLanraBexThread.IsAlive == false))
            {
                FindLanraBexThread = new Thread(new ThreadStart(FindLanraBex));
                FindLanraBexThread.IsBackground = true;
                FindLanraBexThread.Start();
            }
        }
        /// <summary>
        /// Must run on the UI thread, which is why FindLanraBex reaches it through BeginInvoke. All
        /// four boxes get identical items, and clearing them drops any selection.
        /// </summary>
        private void refreshSerialNumberComboBox()
        {
            cboDeviceSerialNumber[0].Items.Clear();
            cboDeviceSerialNumber[1].Items.Clear();
            cboDeviceSerialNumber[2].Items.Clear();
            cboDeviceSerialNumber[3].Items.Clear();

            foreach (BELTANIXDongleInfo BELTANIXDongle in BELTANIXDongleList)
            {
                // Dongles with no serial are left out, so an item's index in the boxes does not
                // match its index in BELTANIXDongleList; serials are cut to their first 10 characters.
                if (!String.IsNullOrEmpty(BELTANIXDongle.SerialNumber))
                {
                    cboDeviceSerialNumber[0].Items.Add((BELTANIXDongle.SerialNumber.Length >= 10) ? BELTANIXDongle.SerialNumber.Substring(0, 10) : BELTANIXDongle.SerialNumber);
                    cboDeviceSerialNumber[1].Items.Add((BELTANIXDongle.SerialNumber.Length >= 10) ? BELTANIXDongle.SerialNumber.Substring(0, 10) : BELTANIXDongle.SerialNumber);
                    cboDeviceSerialNumber[2].Items.Add((BELTANIXDongle.SerialNumber.Length >= 10) ? BELTANIXDongle.SerialNumber.Substring(0, 10) : BELTANIXDongle.SerialNumber);
                    cboDeviceSerialNumber[3].Items.Add((BELTANIXDongle.SerialNumber.Length >= 10) ? BELTANIXDongle.SerialNumber.Substring(0, 10) : BELTANIXDongle.SerialNumber);
                }
            }
        }
        /// <summary>
        /// Replaces the current dongle's entry in box index with its serial number, keeps it at the
        /// same position and selects it, then rebuilds the other three boxes.
        /// CurrentBELTANIXDongle's ComPort and SerialNumber must be non-null for the Length checks.
        /// </summary>
        private void updateSerialNumberComboBox(int index)
        {
            // The index stays -1 for an empty box, and the Insert below then throws. If no item
            // matches, it ends at the last index and the last item is the one replaced.
            int connectedindex = -1;
            foreach (var com in cboDeviceSerialNumber[index].Items)
            {
                connectedindex++;
                // The items show the first 10 characters of the port name, or of the serial number
                // once the dongle has been connected.
                if (com.Equals((CurrentBELTANIXDongle.ComPort.Length >= 10) ? CurrentBELTANIXDongle.ComPort.Substring(0, 10) : CurrentBELTANIXDongle.ComPort) ||
                    com.Equals((CurrentBELTANIXDongle.SerialNumber.Length >= 10) ? CurrentBELTANIXDongle.SerialNumber.Substring(0, 10) : CurrentBELTANIXDongle.SerialNumber))
                {
                    break;
                }
            }

            // Example: with items {COM3, COM4} and the dongle on COM4, the serial is inserted at 1
            // and selected. COM4, pushed to index 2, is then removed.
            cboDeviceSerialNumber[index].Items.Insert(connectedindex, (CurrentBELTANIXDongle.SerialNumber.Length >= 10) ? CurrentBELTANIXDongle.SerialNumber.Substring(0, 10) : CurrentBELTANIXDongle.SerialNumber);
            int selectedindex = cboDeviceSerialNumber[index].SelectedIndex;
            cboDeviceSerialNumber[index].SelectedIndex = connectedindex;
            // Mono keeps the selected index when an item is inserted before it, so selecting the new
            // item at that same index raises no change there: the handler is called as Windows would
            // call it (only then, or it runs twice and reconnects without end).
            if (Type.GetType("Mono.Runtime") != null && selectedindex == connectedindex)
            {
                cboDeviceSerialNumber_SelectedIndexChanged(cboDeviceSerialNumber[index], EventArgs.Empty);
            }
            cboDeviceSerialNumber[index].Items.RemoveAt(connectedindex + 1);

            // The other boxes list only dongles that have a serial, the same rule
            // refreshSerialNumberComboBox uses.
            for (int i = 0; i < 4; i++)
            {
                if (i != index)
                {
                    cboDeviceSerialNumber[i].Items.Clear();
                    
                    foreach (BELTANIXDongleInfo BELTANIXDongle in BELTANIXDongleList)
                    {
                        if (!String.IsNullOrEmpty(BELTANIXDongle.SerialNumber))
                        {
                            cboDeviceSerialNumber[i].Items.Add((BELTANIXDongle.SerialNumber.Length >= 10) ? BELTANIXDongle.SerialNumber.Substring(0, 10) : BELTANIXDongle.SerialNumber);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only labels that read exactly "Connected" (case-sensitive) become "Disconnected"; labels
        /// with any other text stay as they are.
        /// </summary>
        private void closePort()
        {
            Set_All_SecondFunctionButtons_Invisible();

            for (int cnt = 0; cnt < lblDeviceStatus.Length; cnt++)
            {
                if (lblDeviceStatus[cnt].Text.Equals("Connected"))
                {
                    lblDeviceStatus[cnt].Text = "Disconnected";
                }
            }
        }
        #endregion
     
        #region chart_colculation_api
        /// <summary>
        /// The series flag and activation are applied even when no chart by that name exists; only
        /// bringing it to the front depends on the chart. The parent is raised first so the chart's
        /// container is on top, then the chart within it.
        /// </summary>
        private void set_chart(string chartName)
        {
            AxTeeChart.AxTChart chart = Get_Chart(chartName);
            Set_Demodulation_Series_Active_Flag(Get_chart_flag(chartName));
            Set_Demodulation_Series_Active();
            if (chart != null)
            {
                chart.Parent.BringToFront();
                chart.BringToFront();
            }
        }
        /// <summary>
        /// Index map: 0 IQRawData, 1 IQPhaseShift, 2 PhaseTree, 3 Constellation, 4 EVM, 5 and 6
        /// EyeDiagram. Any other value, 7 and up or negative, gives Spectrum.
        /// </summary>
        public static string getChartName(int chartIndex)
        {
            if (chartIndex == 3)
            {
                return DemodulationChartType.Constellation.ToString();
            }
            else if (chartIndex == 4)
            {
                return DemodulationChartType.EVM.ToString();
            }
            else if (chartIndex == 5)
            {
                return DemodulationChartType.EyeDiagram.ToString();
            }
            else if (chartIndex == 6)
            {
                return DemodulationChartType.EyeDiagram.ToString();
            }
            else if (chartIndex == 0)
            {
                return DemodulationChartType.IQRawData.ToString();
            }
            else if (chartIndex == 1)
            {
                return DemodulationChartType.IQPhaseShift.ToString();
            }
            else if (chartIndex == 2)
            {
                return DemodulationChartType.PhaseTree.ToString();
            }
            else
            {
                return DemodulationChartType.Spectrum.ToString();
            }
        }
        /// <summary>
        /// For every index from 0 up this returns the same name as getChartName(chartIndex + 3): 0
        /// Constellation, 1 EVM, 2 and 3 EyeDiagram, 4 and up Spectrum. Negative values also give
        /// Spectrum.
        /// </summary>
        public static string getChartName1(int chartIndex)
        {
            if (chartIndex == 0)
            {
                return DemodulationChartType.Constellation.ToString();
            }
            else if (chartIndex == 1)
            {
                return DemodulationChartType.EVM.ToString();
            }
            else if (chartIndex == 2)
            {
                return DemodulationChartType.EyeDiagram.ToString();
            }
            else if (chartIndex == 3)
            {
                return DemodulationChartType.EyeDiagram.ToString();
            }
            else
            {
                return DemodulationChartType.Spectrum.ToString();
            }
        }
        /// <summary>
        /// Acts only while demodRun is set and clears it before sending. Each time demodRun is set,
        /// this timer therefore sends one SendCommand, with the frequency-correction and trigger
        /// flags raised for it.
        /// </summary>
        private void tchConstellation_OnTimer(object sender, EventArgs e)
        {
            if (Demodulation.demodRun == true)
            {
                Demodulation.correctFreq = true;
                Demodulation.demodRun = false;
                Demodulation.triggerFreq = true;
                SendCommand();
            }
        }     

        /// <summary>
        /// Sorts points into three waterfall series by how crowded their grid cell is. All nine
        /// lists are cleared first, so each call replaces the previous result. gridSize must be
        /// positive.
        /// </summary>
        private void ListAllGridPoints(List<PointD> points, int gridSize)
        {
            waterfallI1.Clear();
            waterfallQ1.Clear();
            waterfallZ1.Clear();

            waterfallI2.Clear();
            waterfallQ2.Clear();
            waterfallZ2.Clear();

            waterfallI3.Clear();
            waterfallQ3.Clear();
            waterfallZ3.Clear();

            // 计算每个方格的大小  
            double gridCellSize = 100.0 / gridSize;

            // 创建一个二维数组来存储点的计数  
            int[,] occurrences = new int[gridSize, gridSize];
            List<PointD>[,] pointLists = new List<PointD>[gridSize, gridSize];

            // 初始化每个方格的 List  
            for (int i = 0; i < gridSize; i++)
            {
                for (int j = 0; j < gridSize; j++)
                {
                    pointLists[i, j] = new List<PointD>();
                }
            }

            // 统计每个点所在的方格  
            foreach (PointD p in points)
            {
                // 根据坐标计算所属的方格  
                int xIndex = (int)((p.X + 50) / gridCellSize);
                // The grid spans -50 to 50 on both axes. With gridSize 10 each cell is 10 wide, so
                // X = -50 lands in cell 0, 49.9 in cell 9 and 50 in cell 10. The clamps below fold
                // that point, and any point outside the square, into the nearest edge cell.
                int yIndex = (int)((p.Y + 50) / gridCellSize);

                // 确保 x 和 y 索引在有效范围内  
                xIndex = Math.Min(xIndex, gridSize - 1); // 限制索引不超过最大值  
                yIndex = Math.Min(yIndex, gridSize - 1); // 限制索引不超过最大值  
                xIndex = Math.Max(xIndex, 0); // 限制索引不小于 0  
                yIndex = Math.Max(yIndex, 0); // 限制索引不小于 0  

                // 累加出现次数  
                occurrences[xIndex, yIndex]++;
                pointLists[xIndex, yIndex].Add(p); // 将符合条件的点添加到对应的 List 中  
            }

            // 输出每个方格的点  
            for (int i = 0; i < gridSize; i++)
            {
                for (int j = 0; j < gridSize; j++)
                {
                    int counts = occurrences[i, j];

                    // Checked in this order, so a cell above IQThreshold1 goes to set 1 even
                    // though it is also above IQThreshold2. Cells at or below IQThreshold2 go to
                    // set 3. Points keep their own coordinates, not the cell centre.
                    if (counts > CurrentBELTANIXDongle.SADongleParameter.FreqTime.IQThreshold1)
                    {
                        foreach (PointD p in pointLists[i, j])
                        {
                            waterfallI1.Add(p.X);
                            waterfallQ1.Add(p.Y);
                            // Every point in all three sets gets the same Z, 2·divider − 2; a
                            // divider of 5 gives 8.
                            waterfallZ1.Add(2*CurrentBELTANIXDongle.SADongleParameter.FreqTime.divider-2);
                        }
                    }
                    else if (counts > CurrentBELTANIXDongle.SADongleParameter.FreqTime.IQThreshold2)
                    {
                        foreach (PointD p in pointLists[i, j])
                        {
                            waterfallI2.Add(p.X);
                            waterfallQ2.Add(p.Y);
                            waterfallZ2.Add(2* CurrentBELTANIXDongle.SADongleParameter.FreqTime.divider - 2);
                        }
                    }
                    else                    
                    {
                        foreach (PointD p in pointLists[i, j])
                        {
                            waterfallI3.Add(p.X);
                            waterfallQ3.Add(p.Y);
                            waterfallZ3.Add(2 * CurrentBELTANIXDongle.SADongleParameter.FreqTime.divider - 2);
                        }
                    }                                        
                }
            }  
        }
        #endregion

      
    }

}
