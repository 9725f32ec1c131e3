using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace DORMEVAN {
    public partial class MainForm : Form {
        /// <summary>
        /// Returns true when the bytes from offset to offset+length-1 form a reply framed by 0x10
        /// at the start and 0x10, 0x03 at the end, whatever its content, and false otherwise. Byte
        /// offset+1 selects the reply kind and byte offset+5 its status, which is 0x00 for success
        /// on most kinds. Several kinds answer by sending the next outgoing packet, so multi-packet
        /// transfers move forward one reply at a time. Fields up to offset+8 are read without
        /// checking length, so the caller passes only complete frames.
        /// </summary>
        private bool IsCommandAck(byte[] rxBuffer, int offset, int length)
        {
            // The trailer test needs length of at least 2, and with length 2 the last two bytes
            // are offset and offset+1.
            if (rxBuffer[offset] == 0x10 && rxBuffer[offset + length - 1] == 0x03 && rxBuffer[offset + length - 2] == 0x10)
            {
                if (rxBuffer[offset + 1] == 0x91)
                {
                    if (rxBuffer[offset + 5] == 0x00)
                    {
                        // The limit is the number of 62-frequency chunks, rounded up: with 130
                        // frequencies, 130 / 62 = 2 plus 1 for the remainder 6 gives 3. So chunks
                        // 1 to 3 are sent, one per acknowledgement.
                        if (HoppingIndex <= HoppingFreqAmount / 0x3E + ((HoppingFreqAmount % 0x3E) == 0 ? 0 : 1))
                        {
                            Console.WriteLine("hopping index：" + HoppingIndex);
                            // MakeHoppingPacket fills HoppingTxBuffer and returns how many bytes
                            // of it to write.
                            mySerialPort.Write(HoppingTxBuffer, 0, MakeHoppingPacket(HoppingIndex));
                            // Moving the index forward only after the write means the next
                            // acknowledgement sends the following chunk. Once the index passes the
                            // chunk count, further acknowledgements send nothing.
                            HoppingIndex++;
                        }
                    }
                }
                else if (rxBuffer[offset + 1] == 0x90)
                {
                    if (rxBuffer[offset + 5] == 0x00)
                    {
                        Console.WriteLine("Command ok");
                        if (ate)
                            readFromRSA306 = true;
                    }

                }
                else if (rxBuffer[offset + 1] == 0x92)
                {
                    if (rxBuffer[offset + 5] == 0x00)
                    {
                        // Byte 3 acts as the last sequence of the transfer and byte 4 as the one
                        // just acknowledged. While more remain, the next calibration package goes
                        // out with the current currentCaliSeq, which is then advanced. When the
                        // two are equal, the upload is complete.
                        if (rxBuffer[offset+3] > rxBuffer[offset + 4])
                        {
                            sendCalibrationPackage(currentCaliType, currentCaliSeq++);
                        }
                        else if (rxBuffer[offset + 3] == rxBuffer[offset + 4])
                        {
                            // BeginInvoke queues the message onto the form's UI thread and returns
                            // at once, so this handler does not wait for the panel to update.
                            this.BeginInvoke(new DisplayMessagePanelInvoke(this.Display_Message), "Upload File successfully");
                        }
                    }
                }
                else if (rxBuffer[offset + 1] == 0x93)
                {
                    if (rxBuffer[offset + 5] == 0x00)
                    {

                        if (rxBuffer[offset + 3] > rxBuffer[offset + 4])
                        {
                            // Same hand-off as the calibration upload, driven by
                            // currentPackageIndex, with packageTotalIndex passed along each time.
                            sendAD9106SramPackage(packageTotalIndex, currentPackageIndex++);
                        }
                        else if (rxBuffer[offset + 3] == rxBuffer[offset + 4])
                        {
                            this.BeginInvoke(new DisplayMessagePanelInvoke(this.Display_Message), "Load File successfully");
                        }
                    }
                }
                else if (rxBuffer[offset + 1] == 0x94)
                {
                    // For this reply kind, success is reported with status 0x80 rather than 0x00.
                    if (rxBuffer[offset + 5] == 0x80)
                    {
                        this.BeginInvoke(new DisplayMessagePanelInvoke(this.Display_Message), "Send serial number successfully");
                    }
                }
                else if (rxBuffer[offset + 1] == 0x99)
                {
                    if (rxBuffer[offset + 5] == 0x00)
                    {
                        Byte[] SerialNumber = new Byte[snDataLength];

                        for (int i = 0; i < snDataLength; i++)
                        {
                            SerialNumber[i] = rxBuffer[8 + i];
                        }

                        // getSN turns the raw bytes into the value kept both in SN and on
                        // CurrentBELTANIXDongle.
                        SN = getSN(SerialNumber);

                        CurrentBELTANIXDongle.SerialNumber = SN;
                    }
                }
                else if (rxBuffer[offset + 1] == 0x97)
                {
                    if (rxBuffer[offset + 5] == 0x00)
                    {
                        // The payload length is 16-bit little-endian. Bytes 0x2C, 0x01 give 0x2C +
                        // 0x01 * 256 = 300.
                        int length_ = rxBuffer[offset + 6] + rxBuffer[offset + 7] * 0x100;
                        // A reply with sequence 0 of 0 and a single data byte carries the last
                        // package index, so packageTotal is that index plus one. For example, 4
                        // gives 5. The value 0xFF leaves packageTotal unchanged, which also keeps
                        // Convert.ToByte away from 256, which would throw OverflowException.
                        if (rxBuffer[offset + 3] == 0x00 && rxBuffer[offset + 4] == 0x00 && length_ == 1)
                        {
                            // Blocks this thread for 10 ms before the next query is sent.
                            Thread.Sleep(10);
                            if (rxBuffer[offset + 8] != 0xFF)
                            {
                                packageTotal = Convert.ToByte(rxBuffer[offset + 8] + 1);
                            }
                            currentCaliSeq++;
                            sendQueryCaliPackage();
                        }
                        else if (rxBuffer[offset + 3] > rxBuffer[offset + 4])
                        {
                            // Payload bytes are appended, so CalibrationBuffer holds the packages
                            // in the order they arrive. Nothing here clears it between transfers.
                            for (int i = 0; i < length_; i++)
                                CalibrationBuffer.Add(rxBuffer[offset + 8 + i]);

                            Thread.Sleep(10);
                            currentCaliSeq++;
                            sendQueryCaliPackage();
                        }
                        else if (rxBuffer[offset + 3] == rxBuffer[offset + 4])
                        {
                            // The last package is appended before getCalibrationData reads the
                            // buffer for currentCaliType, so the parse sees the full data.
                            for (int i = 0; i < length_; i++)
                                CalibrationBuffer.Add(rxBuffer[offset + 8 + i]);

                            getCalibrationData(currentCaliType);
                            this.BeginInvoke(new DisplayMessagePanelInvoke(this.Display_Message), "Download data successfully");

                            // Only replies whose byte 2 is 0x03 also refresh the second function
                            // panel. That refresh is queued on the UI thread as well.
                            if (rxBuffer[offset + 2] == 0x03)
                            {
                                this.BeginInvoke(new UpdateSecondFunctionPanelInvoke(this.UpdateSecondFunctionPanel));
                            }
                        }
                    }
                }

                // Reaching here means the frame was well formed. Unknown kinds and failed statuses
                // still return true.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rebuilds the panel from the panel's Tag read as a string; Convert.ToString turns a null
        /// Tag into an empty string. Any exception is swallowed, so a failed refresh does not
        /// escape from the queued UI call.
        /// </summary>
        void UpdateSecondFunctionPanel()
        {
            try
            {
                Update_Second_Function_Panel(Convert.ToString(pnlSecondFunctionButtons.Tag));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds one chunk of the hopping table in HoppingTxBuffer. The layout is: 0x10 0x11, the
        /// total frequency count as 16-bit little-endian, the 1-based chunk number, 0x00, a 16-bit
        /// payload length at bytes 6 and 7, up to 62 frequencies of 8 little-endian bytes each from
        /// byte 8, then four 0xAA bytes and 0x10 0x03. It returns the number of bytes written.
        /// </summary>
        private int MakeHoppingPacket(byte seq)
        {
            int i = 0;
            int j = 0;

            HoppingTxBuffer[i++] = 0x10;
            HoppingTxBuffer[i++] = 0x11;
            HoppingTxBuffer[i++] = Convert.ToByte(HoppingFreqAmount & 0xFF);
            HoppingTxBuffer[i++] = Convert.ToByte((HoppingFreqAmount >> 8) & 0xFF);
            HoppingTxBuffer[i++] = seq;
            HoppingTxBuffer[i++] = 0x00;

            // The payload starts at byte 8, which leaves bytes 6 and 7 for the length once it is
            // known. Both i and j advance per byte, and i ends at 6 plus the payload size.
            j = 8;

            // Chunk seq covers HoppingFreq from index (seq - 1) * 62, so seq must be at least 1.
            // Chunk 2 starts at index 62.
            for (int k = 0; k < 0x3E; k++)
            {
                HoppingTxBuffer[j++] = Convert.ToByte((HoppingFreq[(seq - 1) * 0x3E + k] >> 0) & 0xFF);
                i++;
                HoppingTxBuffer[j++] = Convert.ToByte((HoppingFreq[(seq - 1) * 0x3E + k] >> 8) & 0xFF);
                i++;
                HoppingTxBuffer[j++] = Convert.ToByte((HoppingFreq[(seq - 1) * 0x3E + k] >> 16) & 0xFF);
                i++;
                HoppingTxBuffer[j++] = Convert.ToByte((HoppingFreq[(seq - 1) * 0x3E + k] >> 24) & 0xFF);
                i++;
                HoppingTxBuffer[j++] = Convert.ToByte((HoppingFreq[(seq - 1) * 0x3E + k] >> 32) & 0xFF);
                i++;
                HoppingTxBuffer[j++] = Convert.ToByte((HoppingFreq[(seq - 1) * 0x3E + k] >> 40) & 0xFF);
                i++;
                HoppingTxBuffer[j++] = Convert.ToByte((HoppingFreq[(seq - 1) * 0x3E + k] >> 48) & 0xFF);
                i++;
                HoppingTxBuffer[j++] = Convert.ToByte((HoppingFreq[(seq - 1) * 0x3E + k] >> 56) & 0xFF);
                i++;

                // The loop stops after the last frequency, so the final chunk can be short. With
                // 130 frequencies, chunk 3 starts at 124 and stops after index 129, which makes 6
                // frequencies and 48 bytes.
                if ((seq - 1) * 0x3E + k + 1 >= HoppingFreqAmount)
                {
                    break;

                }
            }

            // The length counts only the frequency bytes, 8 per frequency. For 62 frequencies that
            // is 496 = 0x1F0, so byte 6 is 0xF0 and byte 7 is 0x01. The extra i++ does not change
            // the high byte, because 8n + 1 never crosses a 256 boundary.
            HoppingTxBuffer[6] = Convert.ToByte((i - 6) & 0xFF);
            i++;
            HoppingTxBuffer[7] = Convert.ToByte(((i - 6) >> 8) & 0xFF);
            i++;
            // The trailer ends with 0x10 0x03, the same end marker IsCommandAck expects on
            // replies.
            HoppingTxBuffer[i] = 0xAA;
            i++;
            HoppingTxBuffer[i] = 0xAA;
            i++;
            HoppingTxBuffer[i] = 0xAA;
            i++;
            HoppingTxBuffer[i] = 0xAA;
            i++;
            HoppingTxBuffer[i] = 0x10;
            i++;
            HoppingTxBuffer[i] = 0x03;
            i++;

            // The total is 14 + 8n bytes for n frequencies, which is 510 for a full chunk of 62.
            return i;
        }

        /// <summary>
        /// Sends a fixed 19-byte frame with command 0x10 0x10, five zero payload bytes at 8 to 12,
        /// and the usual 0xAA and 0x10 0x03 trailer. Nothing is sent, and no flag is set, when the
        /// port is closed.
        /// </summary>
        private void StopDongle()
        {
            if (mySerialPort.IsOpen)
            {
                Byte[] TxBuffer = new Byte[512];

                int j = 0;

                TxBuffer[0] = 0x10;
                j++;
                TxBuffer[1] = 0x10;
                j++;
                TxBuffer[2] = 0x00;
                j++;
                TxBuffer[3] = 0x00;
                j++;
                TxBuffer[4] = 0x00;
                j++;
                TxBuffer[5] = 0x00;
                j++;
                // Bytes 6 and 7 are skipped here and filled with the length after the payload is
                // counted.
                TxBuffer[8] = 0x00;
                j++;
                TxBuffer[9] = 0x00;
                j++;
                TxBuffer[10] = 0x00;
                j++;
                TxBuffer[11] = 0x00;
                j++;
                TxBuffer[12] = 0x00; // dummy clock
                j++;

                // Eleven bytes have been counted, so the length is 11 - 6 = 5, the five payload
                // bytes. The high byte is 6 >> 8 = 0.
                TxBuffer[6] = Convert.ToByte((j - 6) & 0xFF);
                j++;
                TxBuffer[7] = Convert.ToByte(((j - 6) >> 8) & 0xFF);
                j++;

                TxBuffer[j] = 0xAA;
                j++;
                TxBuffer[j] = 0xAA;
                j++;
                TxBuffer[j] = 0xAA;
                j++;
                TxBuffer[j] = 0xAA;
                j++;
                TxBuffer[j] = 0x10;
                j++;
                TxBuffer[j] = 0x03;
                j++;

                // The stop flag is set and stopCount reset before the write.
                this.stop = true;
                this.stopCount = 0;
                mySerialPort.Write(TxBuffer, 0, j);
            }
        }

        /// <summary>
        /// Scans data from triggerFront up to but not including triggerLength for a threshold
        /// crossing. Mode 0 looks for a sample at or above the threshold after one below it. Mode 1
        /// looks for a sample at or below it after one above it. Mode 2 uses mode 0 when seq is 0
        /// and mode 1 when seq is 1, then flips seq for the next call. Any other mode returns 0.
        /// </summary>
        int GetStartPointIndex(int triggerFront, int triggerLength, double triggerThreshold, int triggerMode, ref int seq, List<int> data, bool useDenoise, int delayOfDenoise)
        {
            bool denoise = false;
            int count = 0;
            int startPointIndex = 0;

            // Without denoise, threshold 5 and data 9, 3, 4, 6 from index 0 give the following.
            // Index 0 is not yet armed, indexes 1 and 2 track the below-threshold run, and index 3
            // at 6 is returned.
            for (int i = triggerFront; i < triggerLength; i++)
            {
                if (triggerMode == 0 || (triggerMode == 2 && seq == 0))
                {
                    if (data[i] < triggerThreshold)
                    {
                        // While on the pre-crossing side, startPointIndex follows the latest such
                        // sample, and a nonzero value arms the search. A qualifying sample at
                        // index 0 alone does not arm it, because it leaves the value at 0.
                        startPointIndex = i;
                        // A return to the pre-crossing side cancels a pending crossing, so the
                        // hold has to start again from zero.
                        if (useDenoise && denoise)
                        {
                            denoise = false;
                            count = 0;
                        }
                    }
                    else
                    {
                        if (startPointIndex != 0)
                        {
                            if (useDenoise)
                            {
                                if (!denoise)
                                {
                                    // With denoise, the first crossing sample is remembered and
                                    // the scan goes on to confirm it.
                                    startPointIndex = i;
                                    denoise = true;
                                }
                                else
                                {
                                    // The crossing is accepted once delayOfDenoise further samples
                                    // stay past the threshold, and the first crossing index is
                                    // then returned. With delayOfDenoise 2 and data 3, 6, 7, 8,
                                    // the result is 1. If the data ends first, the pending index
                                    // is still returned.
                                    count++;
                                    if (count >= delayOfDenoise)
                                        break;
                                }
                            }
                            else
                            {
                                startPointIndex = i;
                                break;
                            }
                        }
                    }
                }
                else if (triggerMode == 1 || (triggerMode == 2 && seq == 1))
                {
                    if (data[i] > triggerThreshold)
                    {
                        startPointIndex = i;
                        if (useDenoise)
                        {
                            if (denoise)
                            {
                                denoise = false;
                                count = 0;
                            }
                        }
                    }
                    else
                    {
                        if (startPointIndex != 0)
                        {
                            if (useDenoise)
                            {
                                if (!denoise)
                                {
                                    startPointIndex = i;
                                    denoise = true;
                                }
                                else
                                {
                                    count++;
                                    if (count >= delayOfDenoise)
                                        break;
                                }
                            }
                            else
                            {
                                startPointIndex = i;
                                break;
                            }
                        }
                    }
                }
            }

            // In mode 2, seq alternates 0, 1, 0 on every call, even when no crossing was found.
            if (triggerMode == 2)
            {
                seq = seq + 1;
                if (seq > 1)
                    seq = 0;
            }
            // The result is 0 when the search never armed. If the data ends on the pre-crossing
            // side, it is the last index on that side.
            return startPointIndex;
        }

        /// <summary>
        /// Same scan and seq handling as the List&lt;int&gt; overload, over a List&lt;double&gt;.
        /// </summary>
        int GetStartPointIndex(int triggerFront, int triggerLength, double triggerThreshold, int triggerMode, ref int seq, List<double> data, bool useDenoise, int delayOfDenoise)
        {
            bool denoise = false;
            int count = 0;
            int startPointIndex = 0;

            for (int i = triggerFront; i < triggerLength; i++)
            {
                if (triggerMode == 0 || (triggerMode == 2 && seq == 0))
                {
                    if (data[i] < triggerThreshold)
                    {
                        startPointIndex = i;
                        if (useDenoise && denoise)
                        {
                            denoise = false;
                            count = 0;
                        }
                    }
                    else
                    {
                        if (startPointIndex != 0)
                        {
                            if (useDenoise)
                            {
                                if (!denoise)
                                {
                                    startPointIndex = i;
                                    denoise = true;
                                }
                                else
                                {
                                    count++;
                                    if (count >= delayOfDenoise)
                                        break;
                                }
                            }
                            else
                            {
                                startPointIndex = i;
                                break;
                            }
                        }
                    }
                }
                else if (triggerMode == 1 || (triggerMode == 2 && seq == 1))
                {
                    if (data[i] > triggerThreshold)
                    {
                        startPointIndex = i;
                        if (useDenoise)
                        {
                            if (denoise)
                            {
                                denoise = false;
                                count = 0;

                            }
                        }
                    }
                    else
                    {
                        if (startPointIndex != 0)
                        {
                            if (useDenoise)
                            {
                                if (!denoise)
                                {
                                    startPointIndex = i;
                                    denoise = true;
                                }
                                else
                                {
                                    count++;
                                    if (count >= delayOfDenoise)
                                        break;
                                }
                            }
                            else
                            {
                                startPointIndex = i;
                                break;
                            }
                        }
                    }
                }
            }

            if (triggerMode == 2)
            {
                seq = seq + 1;
                if (seq > 1)
                    seq = 0;
            }
            return startPointIndex;
        }

        /// <summary>
        /// Same scan and seq handling as the List&lt;int&gt; overload, over a double array.
        /// </summary>
        int GetStartPointIndex(int triggerFront, int triggerLength, double triggerThreshold, int triggerMode, ref int seq, double[] data, bool useDenoise, int delayOfDenoise)
        {
            bool denoise = false;
            int count = 0;
            int startPointIndex = 0;

            for (int i = triggerFront; i < triggerLength; i++)
            {
                if (triggerMode == 0 || (triggerMode == 2 && seq == 0))
                {
                    if (data[i] < triggerThreshold)
                    {
                        startPointIndex = i;
                        if (useDenoise && denoise)
                        {
                            denoise = false;
                            count = 0;
                        }
                    }
                    else
                    {
                        if (startPointIndex != 0)
                        {
                            if (useDenoise)
                            {
                                if (!denoise)
                                {
                                    startPointIndex = i;
                                    denoise = true;
                                }
                                else
                                {
                                    count++;
                                    if (count >= delayOfDenoise)
                                        break;
                                }
                            }
                            else
                            {
                                startPointIndex = i;
                                break;
                            }
                        }
                    }
                }
                else if (triggerMode == 1 || (triggerMode == 2 && seq == 1))
                {
                    if (data[i] > triggerThreshold)
                    {
                        startPointIndex = i;
                        if (useDenoise)
                        {
                            if (denoise)
                            {
                                denoise = false;
                                count = 0;

                            }
                        }
                    }
                    else
                    {
                        if (startPointIndex != 0)
                        {
                            if (useDenoise)
                            {
                                if (!denoise)
                                {
                                    startPointIndex = i;
                                    denoise = true;
                                }
                                else
                                {
                                    count++;
                                    if (count >= delayOfDenoise)
                                        break;
                                }
                            }
                            else
                            {
                                startPointIndex = i;
                                break;
                            }
                        }
                    }
                }
            }

            if (triggerMode == 2)
            {
                seq = seq + 1;
                if (seq > 1)
                    seq = 0;
            }
            return startPointIndex;
        }

        /// <summary>
        /// Same scan and seq handling as the List&lt;int&gt; overload. Each long sample is
        /// converted to double for the comparison with the threshold.
        /// </summary>
        int GetStartPointIndex(int triggerFront, int triggerLength, double triggerThreshold, int triggerMode, ref int seq, long[] point, bool useDenoise, int delayOfDenoise)
        {
            bool denoise = false;
            int count = 0;
            int startPointIndex = 0;

            for (int i = triggerFront; i < triggerLength; i++)
            {
                if (triggerMode == 0 || (triggerMode == 2 && seq == 0))
                {
                    if (point[i] < triggerThreshold)
                    {
                        startPointIndex = i;
                        if (useDenoise && denoise)
                        {
                            denoise = false;
                            count = 0;
                        }
                    }
                    else
                    {
                        if (startPointIndex != 0)
                        {
                            if (useDenoise)
                            {
                                if (!denoise)
                                {
                                    startPointIndex = i;
                                    denoise = true;
                                }
                                else
                                {
                                    count++;
                                    if (count >= delayOfDenoise)
                                        break;
                                }
                            }
                            else
                            {
                                startPointIndex = i;
                                break;
                            }
                        }
                    }
                }
                else if (triggerMode == 1 || (triggerMode == 2 && seq == 1))
                {
                    if (point[i] > triggerThreshold)
                    {
                        startPointIndex = i;
                        if (useDenoise)
                        {
                            if (denoise)
                            {
                                denoise = false;
                                count = 0;
                            }
                        }
                    }
                    else
                    {
                        if (startPointIndex != 0)
                        {
                            if (useDenoise)
                            {
                                if (!denoise)
                                {
                                    startPointIndex = i;
                                    denoise = true;
                                }
                                else
                                {
                                    count++;
                                    if (count >= delayOfDenoise)
                                        break;
                                }
                            }
                            else
                            {
                                startPointIndex = i;
                                break;
                            }
                        }
                    }
                }
            }

            if (triggerMode == 2)
            {
                seq = seq + 1;
                if (seq > 1)
                    seq = 0;
            }
            return startPointIndex;
        }

        /// <summary>
        /// Returns true when data[pos] is a strict local peak or trough at each distance 1 to
        /// delay. At each distance it must be above both neighbours or below both. The caller keeps
        /// pos - delay and pos + delay inside the array.
        /// </summary>
        bool IsPhaseExtraValue(double[] data, int pos, int delay)
        {
            for (int i = 1; i <= delay; i++)
            {
                if (!((data[pos] > data[pos - i] && data[pos] > data[pos + i])
                    || (data[pos] < data[pos - i] && data[pos] < data[pos + i])))
                {
                    return false;
                }
            }

            // Peaks closer than delay to the last accepted one are rejected. With delay 2 and
            // LastPos 10, position 11 fails. LastPos changes only on acceptance, so it carries
            // state between calls. With delay 0, every position is accepted.
            if (Math.Abs(pos - LastPos) < delay)
            {
                return false;
            }
            LastPos = pos;
            return true;
        }

        /// <summary>
        /// Looks for a header run that starts at a 0x7E byte. At even counts another 0x7E extends
        /// the run, and at odd counts the run continues when the byte after the current one is
        /// 0xE7. Any other byte resets the count without starting a new run.
        /// </summary>
        public int IsPackageHeader(byte[] rxBuffer, int length)
        {
            bool isHeader = false;
            int headerLength = 0;

            for (Int32 i = 0; i < length; i++)
            {
                if (!isHeader)
                {
                    if (rxBuffer[i] == 0x7E)
                    {
                        isHeader = true;
                        headerLength++;
                    }
                }
                else
                {
                    if (rxBuffer[i] == 0x7E && (headerLength % 2) == 0)
                    {
                        headerLength++;
                    }
                    else if (rxBuffer[i+1] == 0xE7 && (headerLength % 2) == 1)
                    {
                        headerLength++;
                    }
                    else
                    {
                        isHeader = false;
                        headerLength = 0;
                    }

                    // When the run reaches PackageHeaderLength - 4, the result is a 12-bit value
                    // from temp: the next byte plus the low nibble of the one after times 256.
                    // Bytes 0x34 and 0x12 give 0x34 + 0x2 * 256 = 564. Without a header the result
                    // is 0.
                    if (headerLength == CallaZa.BELTANIXDongleFunction.PackageHeaderLength - 4)
                    {
                        //Get Data Length
                        return temp[i+1] + ((temp[i+2] & 0x0F) * 0x100);
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Splits a received buffer into packages and appends their payloads to rawData. The state
        /// alternates between searching for the 0x7E/0xE7 header and collecting bytes, and rawData
        /// persists across calls. Group 1 clears it, so a full transfer runs from group 1 to
        /// Protocol.Group.
        /// </summary>
        public void DealPacket(byte[] rxBuffer, int length)
        {
            bool isHeader = false;
            bool isSucess = false;

            int headerLength = 0;

            int packageHeaderoffset = 0;

            int index = 0;

            for (Int32 i = 0; i < length; i++)
            {
                if (!isSucess)
                {
                    if (!isHeader)
                    {
                        if (rxBuffer[i] == 0x7E)
                        {
                            isHeader = true;
                            headerLength++;
                        }
                    }
                    else
                    {
                        // The same header pattern as IsPackageHeader, except that both the 0x7E
                        // and the 0xE7 tests here look at the current byte.
                        if (rxBuffer[i] == 0x7E && (headerLength % 2) == 0)
                        {
                            headerLength++;
                        }
                        else if (rxBuffer[i] == 0xE7 && (headerLength % 2) == 1)
                        {
                            headerLength++;
                        }
                        else
                        {
                            isHeader = false;
                            headerLength = 0;
                        }

                        if (headerLength == CallaZa.BELTANIXDongleFunction.PackageHeaderLength - 4)
                        {
                            // The group number is a 12-bit value built from the next byte and the
                            // low nibble of the one after it.
                            index = temp[i + 1] + ((temp[i + 2] & 0x0F) * 0x100);
                            packageHeaderoffset = i;
                            Console.WriteLine("group:" + index);
                            // Group 1 starts a new transfer, so any earlier data in rawData is
                            // discarded.
                            if (index == 1)
                            {
                                rawData.Clear();
                            }
                            isSucess = true;
                            isHeader = false;
                        }
                    }
                }
                else
                {
                    //package length
                    if (i > (packageHeaderoffset + 4))
                    {
                        // The four bytes after the header run are skipped. Together with the
                        // PackageHeaderLength - 4 counted bytes, that makes PackageHeaderLength
                        // bytes of header per package.
                        rawData .Add(rxBuffer[i]);
                 
                        // Each package carries PackageLength - PackageHeaderLength payload bytes.
                        // Whenever rawData reaches a multiple of that size, the package is
                        // complete. With 1024 and 16, this happens at 1008, 2016 and so on.
                        if (rawData.Count%(CurrentBELTANIXDongle.SADongleParameter.PackageLength - CallaZa.BELTANIXDongleFunction.PackageHeaderLength) == 0)
                        {
                            // Clearing isSucess resumes the header search for the next package in
                            // the same buffer.
                            isSucess = false;
                            if (!isSucess)
                            {
                                // After the last group completes, the rest of the buffer is
                                // ignored.
                                if (index == CurrentBELTANIXDongle.Protocol.Group)
                                {
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
