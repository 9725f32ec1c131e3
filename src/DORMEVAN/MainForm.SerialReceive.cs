using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CallaZa;
using System.Management;
using DSP; 
using System.Numerics; 


namespace DORMEVAN
{
    public partial class MainForm : Form
    {
         
        /// <summary>
        /// SerialPort raises DataReceived on a worker thread, so every field used here is shared
        /// with the UI thread, and all chart work is posted with BeginInvoke. Each call reads all
        /// pending bytes into temp at offset. The package is processed only when success becomes
        /// true: either continueRevc is set, or offset has reached exactly PackageLength. A package
        /// that ends past PackageLength is dropped, and assembly starts again at offset 0.
        /// </summary>
        private void mySerialPort_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            int n = mySerialPort.BytesToRead;
            Console.WriteLine("rec:" + n);
            // Read copies n bytes into temp starting at offset, so temp must have room for offset
            // + n bytes. A package usually arrives over several events, and each one moves offset
            // forward.
            mySerialPort.Read(temp, offset, n);
            // stopCount counts every event that arrives while stop is set, including empty reads,
            // before any package check is made.
            if (stop)
            {
                stopCount++;
            }
            if (n > 0)
            {
                // With continueRevc set, no header or length check is made. Any non-empty read
                // marks the buffer for processing, and offset is left where it was.
                if (continueRevc)
                {
                    success = true;
                }
                else
                {
                    // IsPackageHeader gets only temp, not offset or n, so its answer depends on
                    // what the buffer holds, not on which bytes just arrived. When it fails and
                    // the bytes are not a command acknowledgement, offset does not move, and the
                    // next read writes over the same region.
                    if (IsPackageHeader(temp))
                    {
                        offset += n;
                    }
                    else if (IsCommandAck(temp, offset, n))
                    {
                        offset = 0;
                        return;
                    }
                    // Reaching exactly PackageLength completes a package. Going past it skips the
                    // inner block, so the reset below discards the bytes without setting success.
                    // Example: with PackageLength 1036, offset 1000 plus a 40-byte fragment gives
                    // 1040, and that package is dropped.
                    if (offset >= CurrentBELTANIXDongle.SADongleParameter.PackageLength)
                    {
                        if (offset == CurrentBELTANIXDongle.SADongleParameter.PackageLength)
                        {
                            // Returning here also skips the offset reset below, so offset stays at
                            // PackageLength while stop is set.
                            if (stop)
                            {
                                return;
                            }
                            Console.WriteLine("time:" + (DateTime.Now - lastPackageTime));
                            lastPackageTime = DateTime.Now;
                            // The package index is 12 bits built from the last two header bytes:
                            // the low byte, plus the low nibble of the next byte times 256.
                            // Example: bytes 0x05 and 0xF1 give 5 + 1 * 256 = 261, and the high
                            // nibble is ignored. Later stages use packageIndex to pick per-package
                            // tables, calibration data and the DataSequence slot.
                            packageIndex = temp[BELTANIXDongleFunction.PackageHeaderLength - 2] + (temp[BELTANIXDongleFunction.PackageHeaderLength - 1] & 0x0F) * 256;
                            Console.WriteLine("packageIndex:" + packageIndex);
                            // The group index uses the same 12-bit layout, taken from the two
                            // header bytes just before the package index.
                            int group_index = temp[BELTANIXDongleFunction.PackageHeaderLength - 4] + (temp[BELTANIXDongleFunction.PackageHeaderLength - 3] & 0x0F) * 256;
                            Console.WriteLine("group_index:" + group_index);
                            // raw, rawX, groupI and groupQ are emptied only here. So samples from
                            // packages with group index 2, 3 and so on are appended after those of
                            // the group-1 package, until the next group-1 package arrives.
                            if (group_index == 1)
                            {
                                raw.Clear();
                                rawX.Clear();
                                groupI.Clear();
                                groupQ.Clear();
                            }
                            success = true;
                        }

                        offset = 0;
                    }
                }

            }
            // Everything below runs inside one try, so an exception in any stage is printed and
            // the rest of this package is skipped. In the header path offset has already been
            // reset, so assembly of the next package is not affected.
            if (success)
            {
                Console.WriteLine("success recv");
                try
                {

                    // success is cleared before any processing. If it were cleared afterwards, an
                    // exception would leave it true, and the next event would process the buffer
                    // again.
                    success = false;
                    // The timer and Cal Frequency clear demodRun on the UI thread, so it is read once:
                    // a demodulation package is not finished, and frequency-corrected, as a spectrum.
                    bool demodRun = Demodulation.demodRun;
                    // Samples start right after the header and take two bytes each: the low byte
                    // plus the low nibble of the second byte shifted left by 8, which gives
                    // 0..4095. Example: bytes 0x34 and 0x12 give 0x34 + (0x2 << 8) = 564. The byte
                    // count after the header must be even, or temp[i + 1] reads the first byte
                    // past the package.
                    for (int i = BELTANIXDongleFunction.PackageHeaderLength; i < CurrentBELTANIXDongle.SADongleParameter.PackageLength; i += 2)
                    {

                        // In the demodulation path only raw is filled. The DC offset is removed
                        // later, inside the demodulation mixer.
                        if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 0x07 && demodRun)
                        {
                            raw.Add(temp[i] + ((temp[i + 1] & 0x0F) << 8));
                        }
                        else
                        {
                            int value = temp[i] + ((temp[i + 1] & 0x0F) << 8);
                            raw.Add(value);
                            // rawX holds the same sample with DC subtracted and feeds the mixers
                            // and the raw FIR. raw keeps the unshifted value for group combining,
                            // scope processing and the moving average used in frequency
                            // correction.
                            value -= CurrentBELTANIXDongle.SADongleParameter.DC;
                            rawX.Add(value);
                            if (CurrentBELTANIXDongle.Protocol.Group > 1)
                            {
                                // With several packages per group, raw stops taking samples once
                                // it holds one package's sample count times Group, and the rest of
                                // the current package is ignored. Example: a 1036-byte package
                                // with a 12-byte header gives (1036 - 12) / 2 = 512 samples, so
                                // Group 4 caps raw at 2048.
                                if (raw.Count >= (CurrentBELTANIXDongle.SADongleParameter.PackageLength - BELTANIXDongleFunction.PackageHeaderLength) / 2 * CurrentBELTANIXDongle.Protocol.Group)
                                {
                                    Console.WriteLine("packet count：" + raw.Count);
                                    break;
                                }
                            }
                        }
                    }

                    if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 0x07 && demodRun)
                    {
                        //demod fsk
                        double dcValue = raw.AsQueryable().Average();
                        iPointList.Clear();
                        qPointList.Clear();
                        for (int i = 0; i < raw.Count; i++)
                        {
                            iPointList.Add(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.iq_coff * Math.Sin(2 * Math.PI * i / CurrentBELTANIXDongle.Protocol.ClockDiv) * (raw[i] - CurrentBELTANIXDongle.SADongleParameter.DC));
                            qPointList.Add(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.iq_coff * Math.Cos(2 * Math.PI * i / CurrentBELTANIXDongle.Protocol.ClockDiv) * (raw[i] - CurrentBELTANIXDongle.SADongleParameter.DC));
                            // With ClockDiv 4 the sine is zero, up to rounding, at even indexes,
                            // and the cosine at odd ones. Those slots are refilled with the mean
                            // of their two neighbours once the next sample exists. At i = 3, I[2]
                            // becomes (I[3] + I[1]) / 2, and at i = 4, Q[3] becomes (Q[4] + Q[2])
                            // / 2. I[0] and the final such slot have only one neighbour and keep
                            // their computed value.
                            if (CurrentBELTANIXDongle.Protocol.ClockDiv == 4)
                            {
                                if (i % 2 == 1 && i >= 2)
                                {
                                    iPointList[i - 1] = (iPointList[i] + iPointList[i - 2]) / 2;
                                }
                                if (i % 2 == 0 && i >= 2)
                                {
                                    qPointList[i - 1] = (qPointList[i] + qPointList[i - 2]) / 2;
                                }
                            }
                        }
                    }
                    else if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 0x00 && CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.LowLowBand)
                    {
                        if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.DCMode && CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq < 8e6)
                        {
                            
                        }
                        else
                        {
                            int j = 0;
                            int k = 0;
                            iPointList.Clear();
                            qPointList.Clear();
                            for (int i = 0; i < rawX.Count; i++)
                            {
                                iPointList.Add(Convert.ToInt64(rawX[i] * BELTANIXDongleFunction.cosValues[k]));
                                if (j % 2 == 0 && j >= 2)
                                {
                                    iPointList[j - 1] = (iPointList[j] + iPointList[j - 2]) / 2;
                                }
                                qPointList.Add(Convert.ToInt64(rawX[i] * BELTANIXDongleFunction.sinValues[k]));
                                if (j % 2 == 1 && j >= 2)
                                {
                                    qPointList[j - 1] = (qPointList[j] + qPointList[j - 2]) / 2;
                                }
                                j++;
                                k++;
                                if (k >= BELTANIXDongleFunction.cosValues.Count)
                                {
                                    k = 0;
                                }
                            }
                        }
                    }
                    else if (CurrentBELTANIXDongle.SADongleParameter.LogSweep.UseLogSweep && CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq < CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.LowLowBandFreqThreshold)
                    {
                        // Same mixing as above, but each package index has its own table pair in
                        // LogSweep. packageIndex must therefore be a valid index into
                        // cosValuesOfLowLowBand and sinValuesOfLowLowBand, and k wraps at the
                        // length of that package's cosine table.
                        int j = 0;
                        int k = 0;
                        iPointList.Clear();
                        qPointList.Clear();
                        for (int i = 0; i < rawX.Count; i++)
                        {
                            iPointList.Add(Convert.ToInt64(rawX[i] * CurrentBELTANIXDongle.SADongleParameter.LogSweep.cosValuesOfLowLowBand[packageIndex][k]));
                            if (j % 2 == 0 && j >= 2)
                            {
                                iPointList[j - 1] = (iPointList[j] + iPointList[j - 2]) / 2;
                            }
                            qPointList.Add(Convert.ToInt64(rawX[i] * CurrentBELTANIXDongle.SADongleParameter.LogSweep.sinValuesOfLowLowBand[packageIndex][k]));
                            if (j % 2 == 1 && j >= 2)
                            {
                                qPointList[j - 1] = (qPointList[j] + qPointList[j - 2]) / 2;
                            }
                            j++;
                            k++;
                            if (k >= CurrentBELTANIXDongle.SADongleParameter.LogSweep.cosValuesOfLowLowBand[packageIndex].Count)
                            {
                                k = 0;
                            }
                        }
                    }
                    else if (CurrentBELTANIXDongle.SADongleParameter.FreqTime.UseFreqTime)
                    {
                        double sample = 0;
                        iPointList.Clear();
                        qPointList.Clear();
                        int j = 0;
                        int k = 0;
                        for (int i = 0; i < rawX.Count; i++)
                        {
                            sample = rawX[i];
                            iPointList.Add(sample * BELTANIXDongleFunction.Cos[k]);
                            if (j % 2 == 0 && j >= 2)
                            {
                                iPointList[j - 1] = (iPointList[j] + iPointList[j - 2]) / 2;
                            }
                            qPointList.Add(sample * BELTANIXDongleFunction.Sin[k]);
                            if (j % 2 == 1 && j >= 2)
                            {
                                qPointList[j - 1] = (qPointList[j] + qPointList[j - 2]) / 2;
                            }
                            j++;
                            k++;
                            if (k > 3)
                            {
                                k = 0;
                            }
                        }
                        waterfallY.Clear();
                        if (CurrentBELTANIXDongle.SADongleParameter.FreqTime.STFTModeIndex == 1)
                        {
                            waterfallX.Clear();
                        }
                        // firList holds one row of displayPoints dB values for each of the divider
                        // * 2 - 1 windows. firList2 holds a single row that each window
                        // overwrites. Example: divider 2 and displayPoints 400 give 3 windows and
                        // 1200 values.
                        double[] firList = new double[(CurrentBELTANIXDongle.SADongleParameter.FreqTime.divider * 2 - 1) * CurrentBELTANIXDongle.SADongleParameter.FreqTime.displayPoints];
                        double[] firList2 = new double[CurrentBELTANIXDongle.SADongleParameter.FreqTime.displayPoints];
                        waterfallI.Clear();
                        waterfallQ.Clear();
                        points.Clear();
                        // Window d starts at d times half the FFT size. The last window starts at
                        // (divider - 1) * N and ends at divider * N, so the IQ lists need at least
                        // divider * FFTCaculationPoints entries. With fewer, the index runs past
                        // the list and the outer catch ends this package. Example: N 1024 and
                        // divider 2 give windows at 0, 512 and 1024, which need 2048 points.
                        for (int d = 0; d < CurrentBELTANIXDongle.SADongleParameter.FreqTime.divider * 2 - 1; d++)
                        {
                            Complex[] FFTList = new Complex[CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints];
                            for (int i = 0; i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints; i++)
                            {
                                FFTList[i] = new Complex(qPointList[i + d * (CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2)] * CurrentBELTANIXDongle.SADongleParameter.FftFir.FftFirList[i], iPointList[i + d * (CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2)] * CurrentBELTANIXDongle.SADongleParameter.FftFir.FftFirList[i]);
                            }
                            Complex[] FFTList2 = VSA2017.FFT_Formula(FFTList, CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints);
                            if (CurrentBELTANIXDongle.SADongleParameter.FreqTime.STFTModeIndex == 0)
                            {
                                for (int i = 0; i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints; i++)
                                {
                                    // Inside these loops temp is a local double that hides the
                                    // receive-buffer field of the same name. A bin magnitude of 0
                                    // gives negative infinity here.
                                    double temp = 20 * Math.Log10(FFTList2[i].Magnitude);
                                    int index = 0;
                                    // Bins are rotated by half the FFT length: bin i below N/2
                                    // goes to position N/2 + i, and the rest go to i - N/2. Only
                                    // positions in [startPos, endPos) are kept, shifted down by
                                    // startPos. Example: with N 1024 and startPos 256, bin 10 goes
                                    // to position 522, which is column 266 of row d. Bin 600 goes
                                    // to position 88 and is skipped.
                                    if (i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2)
                                    {
                                        if (CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i >= CurrentBELTANIXDongle.SADongleParameter.FreqTime.startPos && CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i < CurrentBELTANIXDongle.SADongleParameter.FreqTime.endPos)
                                        {
                                            index = d * CurrentBELTANIXDongle.SADongleParameter.FreqTime.displayPoints + CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i - CurrentBELTANIXDongle.SADongleParameter.FreqTime.startPos;
                                            // The dB value is corrected by subtracting AmplOffset
                                            // and this package's getCalData value, then adding
                                            // freqCaliValue. freqCaliValue is indexed by the
                                            // rotated position, not by the raw bin.
                                            firList[index] = temp - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AmplOffset - BELTANIXDongleFunction.getCalData(CurrentBELTANIXDongle, HoppingFreq, packageIndex) + freqCaliValue[CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i];
                                        }
                                    }
                                    else if (i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 >= CurrentBELTANIXDongle.SADongleParameter.FreqTime.startPos && i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 < CurrentBELTANIXDongle.SADongleParameter.FreqTime.endPos)
                                    {
                                        index = d * CurrentBELTANIXDongle.SADongleParameter.FreqTime.displayPoints + i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 - CurrentBELTANIXDongle.SADongleParameter.FreqTime.startPos;
                                        firList[index] = temp - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AmplOffset - BELTANIXDongleFunction.getCalData(CurrentBELTANIXDongle, HoppingFreq, packageIndex) + freqCaliValue[i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2];

                                    }

                                }
                            }
                            else if (CurrentBELTANIXDongle.SADongleParameter.FreqTime.STFTModeIndex == 1)
                            {
                                // Mode 1 applies the same rotation and corrections into firList2.
                                // It then shifts each value by Attn - 100 and floors it at 0; for
                                // example Attn 30 adds 70 dB. real and imag start at 0 for every
                                // window, so a window whose middle column is not captured yields
                                // the point (0, 0).
                                double real = 0, imag = 0;
                                for (int i = 0; i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints; i++)
                                {
                                    double temp = 20 * Math.Log10(FFTList2[i].Magnitude);
                                   
                                    int index = 0;
                                    if (i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2)
                                    {
                                        if (CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i >= CurrentBELTANIXDongle.SADongleParameter.FreqTime.startPos && CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i < CurrentBELTANIXDongle.SADongleParameter.FreqTime.endPos)
                                        {
                                            index = CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i - CurrentBELTANIXDongle.SADongleParameter.FreqTime.startPos;
                                            firList2[index] = temp - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AmplOffset - BELTANIXDongleFunction.getCalData(CurrentBELTANIXDongle, HoppingFreq, packageIndex) + freqCaliValue[CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i];
                                            firList2[index] = firList2[index] - (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn-100);
                                            if (firList2[index] < 0)
                                            {
                                                firList2[index] = 0;
                                            }
                                            // The capture sits only in the lower-half branch, so
                                            // it happens only when the middle column,
                                            // displayPoints / 2, comes from a bin below N/2.
                                            if (index == CurrentBELTANIXDongle.SADongleParameter.FreqTime.displayPoints / 2)
                                            {
                                                real = FFTList2[i].Real;
                                                imag = FFTList2[i].Imaginary;
                                            }
                                            
                                        }
                                    }
                                    else if (i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 >= CurrentBELTANIXDongle.SADongleParameter.FreqTime.startPos && i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 < CurrentBELTANIXDongle.SADongleParameter.FreqTime.endPos)
                                    {
                                        index = i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 - CurrentBELTANIXDongle.SADongleParameter.FreqTime.startPos;
                                        firList2[index] = temp - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AmplOffset - BELTANIXDongleFunction.getCalData(CurrentBELTANIXDongle, HoppingFreq, packageIndex) + freqCaliValue[i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2];
                                        firList2[index] = firList2[index] - (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn - 100);
                                        if (firList2[index] < 0)
                                        {
                                            firList2[index] = 0;
                                        }

                                    }
                                }
                                // Each window contributes one point: the captured bin scaled by
                                // phaseCoff. It is added as a PointD to points and to all four
                                // waterfall lists.
                                double temp_real = real * CurrentBELTANIXDongle.SADongleParameter.FreqTime.phaseCoff;
                                double temp_imag = imag * CurrentBELTANIXDongle.SADongleParameter.FreqTime.phaseCoff;
                                points.Add(new PointD(temp_real, temp_imag));
                                waterfallI.Add(temp_real);
                                waterfallQ.Add(temp_imag);
                                waterfallX.Add(temp_real);
                                waterfallY.Add(temp_imag);
                            }
                        }
                        // Mode 0 appends every window row to waterfallY in window order. Mode 1
                        // passes the collected points, one per window, to ListAllGridPoints with
                        // 20.
                        if (CurrentBELTANIXDongle.SADongleParameter.FreqTime.STFTModeIndex == 0)
                        {
                            waterfallY.AddRange(firList.ToList());
                        }
                        else if (CurrentBELTANIXDongle.SADongleParameter.FreqTime.STFTModeIndex == 1)
                        {
                            ListAllGridPoints(points, 20);
                        }
                    }
                    else
                    {
                        // fir filiter raw data
                        if (CurrentBELTANIXDongle.SADongleParameter.RawFir.FirEnable)
                        {
                            FIR fir = new FIR();
                            rawX = fir.Excute_FIR_Module(CurrentBELTANIXDongle.SADongleParameter.RawFir.FirList, rawX);
                        }


                        // Integer division: ClockDiv 8 gives clockRatio 2, and ClockDiv 16 gives
                        // 4. Any ClockDiv below 8 gives 0 or 1, which turns the block averaging
                        // off, so every sample goes straight to the mixer.
                        int clockRatio = CurrentBELTANIXDongle.Protocol.ClockDiv / 4;
                        double temp = 0.0;
                        double value = 0.0;
                        iPointList.Clear();
                        qPointList.Clear();
                        int j = 0;
                        int k = 0;
                        for (int i = 0; i < rawX.Count; i++)
                        {
                            // mean
                            if (clockRatio > 1)
                            {
                                // A block's average is emitted when the first sample of the next
                                // block arrives, and that sample starts the new sum; the last
                                // block is emitted after the loop. Example: with clockRatio 2 and
                                // rawX [a, b, c, d], a and b are summed. At c, (a + b) / 2 is
                                // mixed and temp restarts at c. d is added, and (c + d) / 2 is
                                // mixed after the loop. j and k advance only for emitted values.
                                if (i % clockRatio == 0 && i != 0)
                                {

                                    value = temp / clockRatio;
                                    temp = rawX[i];
                                }
                                else
                                {
                                    temp += rawX[i];
                                    // Samples that only add to the running sum skip the mixer, so
                                    // the Cos and Sin tables step once per averaged value, not
                                    // once per input sample.
                                    continue;
                                }
                            }
                            else
                            {
                                value = rawX[i];
                            }

                            iPointList.Add(value * BELTANIXDongleFunction.Cos[k]);
                            if (j % 2 == 0 && j >= 2)
                            {
                                iPointList[j - 1] = (iPointList[j] + iPointList[j - 2]) / 2;
                            }
                            qPointList.Add(value * BELTANIXDongleFunction.Sin[k]);
                            if (j % 2 == 1 && j >= 2)
                            {
                                qPointList[j - 1] = (qPointList[j] + qPointList[j - 2]) / 2;
                            }
                            j++;
                            k++;
                            if (k > 3)
                            {
                                k = 0;
                            }
                        }
                        // Flushes the last block through the mixer with the current j and k. If
                        // rawX was empty, this still emits one point with value 0.
                        if (clockRatio > 1)
                        {
                            value = temp / clockRatio;
                            iPointList.Add(value * BELTANIXDongleFunction.Cos[k]);
                            if (j % 2 == 0 && j >= 2)
                            {
                                iPointList[j - 1] = (iPointList[j] + iPointList[j - 2]) / 2;
                            }
                            qPointList.Add(value * BELTANIXDongleFunction.Sin[k]);
                            if (j % 2 == 1 && j >= 2)
                            {
                                qPointList[j - 1] = (qPointList[j] + qPointList[j - 2]) / 2;
                            }
                        }
                    }
                    // In zero-span mode none of the branches below run, so this handler posts no
                    // chart refresh for the package.
                    if (!CurrentBELTANIXDongle.SADongleParameter.ZeroSpan.IsZeroSpan)
                    {
                        if (CurrentBELTANIXDongle.SADongleParameter.FreqTime.UseFreqTime)
                        {
                            // The FreqTime path only sets refreshChart. No BeginInvoke is made
                            // from this handler in that mode.
                            refreshChart = true;
                        }
                        else
                        {
                            if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 0x07 && demodRun)
                            {
                                //make decimation
                                double tempI = 0, tempQ = 0;
                                // A moving average over ClockDiv points, computed in place. The
                                // running sum holds the last ClockDiv values. When the window is
                                // full, its mean is written over the window's first slot, after
                                // that slot's value has been taken out of the sum. So no
                                // overwritten slot is ever read again, and slot p ends up holding
                                // the mean of p..p + ClockDiv - 1.
                                int decimationRatio = CurrentBELTANIXDongle.Protocol.ClockDiv;
                                int removeAreaStart = 0;
                                for (int i = 0; i < iPointList.Count; i++)
                                {
                                    // Example with ClockDiv 4: slots 0..2 are only added. At i = 3
                                    // the sum of 0..3 is averaged, element 0 is subtracted from
                                    // the sum, and the mean is stored in slot 0. At i = 4 slot 4
                                    // is added, and the mean of 1..4 goes into slot 1.
                                    if (i >= decimationRatio - 1)
                                    {
                                        tempI += iPointList[i];
                                        tempQ += qPointList[i];
                                        double avgI = tempI / decimationRatio;
                                        double avgQ = tempQ / decimationRatio;
                                        removeAreaStart = i - (decimationRatio - 1);
                                        tempI -= iPointList[removeAreaStart];
                                        tempQ -= qPointList[removeAreaStart];
                                        iPointList[removeAreaStart] = avgI;
                                        qPointList[removeAreaStart] = avgQ;
                                    }
                                    else
                                    {
                                        tempI += iPointList[i];
                                        tempQ += qPointList[i];
                                    }
                                }
                                // The last ClockDiv - 1 slots never got a full window and are
                                // removed. Example: 10 points with ClockDiv 4 end with
                                // removeAreaStart 6, so slots 7..9 go and 7 points remain. With
                                // fewer points than ClockDiv, the range runs past the list, and
                                // the exception ends the package at the outer catch.
                                iPointList.RemoveRange(removeAreaStart + 1, decimationRatio - 1);
                                qPointList.RemoveRange(removeAreaStart + 1, decimationRatio - 1);

                                // Non-overlapping block averages of Combin points are written to
                                // the front of the lists, and a partial block at the end is
                                // dropped. Example: Combin 3 with 10 points gives the means of
                                // 0..2, 3..5 and 6..8, and the lists are cut to 3. dtr always
                                // stays below i, so a slot is written only after it has been read.
                                if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Combin > 1)
                                {
                                    List<double> itemp = new List<double>();
                                    List<double> qtemp = new List<double>();
                                    int dtr = 0;
                                    for (int i = 0; i < iPointList.Count; i++)
                                    {
                                        itemp.Add(iPointList[i]);
                                        qtemp.Add(qPointList[i]);
                                        if (itemp.Count >= CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Combin)
                                        {
                                            iPointList[dtr] = itemp.Average();
                                            qPointList[dtr] = qtemp.Average();
                                            dtr++;
                                            itemp.Clear();
                                            qtemp.Clear();
                                        }

                                    }
                                    iPointList.RemoveRange(dtr, iPointList.Count - dtr);
                                    qPointList.RemoveRange(dtr, qPointList.Count - dtr);
                                }

                                //demod
                                if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.FirEnable)
                                {
                                    // The demodulation FIR replaces both list fields with newly
                                    // filtered lists. Q is filtered first, but the two are
                                    // independent.
                                    qPointList = new FIR().Excute_FIR_Module(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.FirList, qPointList);
                                    iPointList = new FIR().Excute_FIR_Module(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.FirList, iPointList);
                                }
                                // In demodMode 1 the IQ lists and Symbol go to dealWithIQ together
                                // with the reduce lists. Its return value and the five items of
                                // dealPhase's tuple are passed on unchanged to getEyeLines.
                                // getEyeLines runs only when DemodulationSeriesActiveFlag[3] is
                                // set.
                                if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.demodMode == 1)
                                {

                                    int displayPoint = Demodulation.dealWithIQ(iPointList, qPointList, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Symbol, iPointReduceList, qPointReduceList);
                                    Tuple<int, double, double, double, List<double>> freqInfo = Demodulation.dealPhase(iPointReduceList, qPointReduceList, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.featureValue, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.featurePoints, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ComparePhase, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.K1, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.K2, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.K3, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.offsetCount, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.abandonCount, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.displayPoint, iPointPhaseList, qPointPhaseList, saveRaw, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.evmOfModule, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.evmOfPhase);
                                    if (DemodulationSeriesActiveFlag[3])
                                    {
                                        Demodulation.getEyeLines(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeCount, iPointList, qPointList, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Symbol, displayPoint, freqInfo.Item1, freqInfo.Item2, freqInfo.Item3, freqInfo.Item4, freqInfo.Item5, iEyeDic, qEyeDic, saveRaw);
                                    }
                                }
                                else if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.demodMode == 0)
                                {

                                    // In demodMode 0, getBasicParaByDigtal's whole tuple is passed
                                    // into dealWithIQByDigtal. Three flags come from ChartIndex:
                                    // index 4, FSK or FSK4, and APSK. Unlike mode 1, the eye lines
                                    // here are drawn from the reduce lists, not the full IQ lists.
                                    Tuple<int, Dictionary<int, double>, Dictionary<int, double>, double, Tuple<double, double>> basicInfo = Demodulation.getBasicParaByDigtal(iPointList, qPointList, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Symbol);
                                    Demodulation.dealWithIQByDigtal(basicInfo, iPointList, qPointList, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Symbol, iPointReduceList, qPointReduceList, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Symbol / 2, iPointPhaseList, qPointPhaseList, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.evmOfModule, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.evmOfPhase, fmValue, fmY, fmSpValue, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.displayPointByDigtal + 1, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Clock, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Combin, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 4 ? true : false, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == (int)Demodulation.DemodMode.FSK || CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == (int)Demodulation.DemodMode.FSK4 ? true : false,
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == (int)Demodulation.DemodMode.APSK ? true : false, phaseTree, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.phaseTreeCount);
                                    if (DemodulationSeriesActiveFlag[3])
                                    {
                                        Demodulation.getEyeLines(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeCount, iPointReduceList, qPointReduceList, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Symbol, iEyeDic, qEyeDic);
                                    }

                                }
                                //refresh chart
                                this.BeginInvoke(new RefreshConstellationChartInvoke(refreshDemodulationChart));
                            }

                            else if (CurrentBELTANIXDongle.SADongleParameter.Scope.ScopeMode)
                            {
                                // Scope mode replaces DataSequence[0] with the result that
                                // SAAnalogDemodulationProcession builds from raw and the iLo and
                                // qLo fields, then posts RefreshScopeChart.
                                DataSequence[0] = BELTANIXDongleFunction.SAAnalogDemodulationProcession(CurrentBELTANIXDongle, raw, iLo, qLo);
                                this.BeginInvoke(new RefreshConstellationChartInvoke(RefreshScopeChart));
                            }
                            else
                            {
                                List<double> groupdata = new List<double>();

                                // Each FFT input point is the mean of CombinePoint consecutive raw
                                // samples, with DC not yet removed. raw therefore needs
                                // FFTCaculationPoints * CombinePoint samples, or the index throws
                                // into the outer catch. Example: N 1024 and CombinePoint 2 average
                                // raw[0..1], raw[2..3], and so on up to raw[2046..2047].
                                if (CurrentBELTANIXDongle.Protocol.Group != 1)
                                {
                                    //combine points
                                    for (int i = 0; i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints; i++)
                                    {
                                        double data_ = 0;
                                        for (int j = 0; j < CurrentBELTANIXDongle.SADongleParameter.CombinePoint; j++)
                                        {
                                            data_ += raw[i * CurrentBELTANIXDongle.SADongleParameter.CombinePoint + j];
                                        }
                                        groupdata.Add(data_ / CurrentBELTANIXDongle.SADongleParameter.CombinePoint);
                                    }
                                    // DCMode mixes the unshifted averages with cosValues and
                                    // sinValues and rounds them, like the LowLowBand mixer. The
                                    // other branch subtracts DC first and uses the four-entry Cos
                                    // and Sin tables.
                                    if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.DCMode)
                                    {
                                        int j = 0;
                                        int k = 0;
                                        groupI.Clear();
                                        groupQ.Clear();
                                        for (int i = 0; i < groupdata.Count; i++)
                                        {
                                            groupI.Add(Convert.ToInt64(groupdata[i] * BELTANIXDongleFunction.cosValues[k]));
                                            if (j % 2 == 0 && j >= 2)
                                            {
                                                groupI[j - 1] = (groupI[j] + groupI[j - 2]) / 2;
                                            }
                                            groupQ.Add(Convert.ToInt64(groupdata[i] * BELTANIXDongleFunction.sinValues[k]));
                                            if (j % 2 == 1 && j >= 2)
                                            {
                                                groupQ[j - 1] = (groupQ[j] + groupQ[j - 2]) / 2;
                                            }
                                            j++;
                                            k++;
                                            if (k >= BELTANIXDongleFunction.cosValues.Count)
                                            {
                                                k = 0;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        int j = 0;
                                        int k = 0;
                                        for (int i = 0; i < groupdata.Count; i++)
                                        {
                                            double sample = groupdata[i] - CurrentBELTANIXDongle.SADongleParameter.DC;
                                            groupI.Add(sample * BELTANIXDongleFunction.Cos[k]);
                                            if (j % 2 == 0 && j >= 2)
                                            {
                                                groupI[j - 1] = (groupI[j] + groupI[j - 2]) / 2;
                                            }
                                            groupQ.Add(sample * BELTANIXDongleFunction.Sin[k]);
                                            if (j % 2 == 1 && j >= 2)
                                            {
                                                groupQ[j - 1] = (groupQ[j] + groupQ[j - 2]) / 2;
                                            }
                                            j++;
                                            k++;
                                            if (k > 3)
                                            {
                                                k = 0;
                                            }
                                        }
                                    }
                                }

                                if (CurrentBELTANIXDongle.SADongleParameter.Fir.FirEnable)
                                {
                                    if (CurrentBELTANIXDongle.Protocol.Group == 1)
                                    {
                                        groupI = new FIR().Excute_FIR_Module(CurrentBELTANIXDongle.SADongleParameter.Fir.FirList, iPointList);
                                        groupQ = new FIR().Excute_FIR_Module(CurrentBELTANIXDongle.SADongleParameter.Fir.FirList, qPointList);
                                    }
                                    else
                                    {
                                        groupQ = new FIR().Excute_FIR_Module(CurrentBELTANIXDongle.SADongleParameter.Fir.FirList, groupQ);
                                        groupI = new FIR().Excute_FIR_Module(CurrentBELTANIXDongle.SADongleParameter.Fir.FirList, groupI);
                                    }
                                }
                                int mmm = 0;
                                Complex[] vComplex = new Complex[CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints];
                                // This inner try drops any exception from the FFT through
                                // Function_Processing without logging it. The ATE stepping,
                                // frequency correction and chart refresh below still run for this
                                // package, with whatever DataSequence holds at that point.
                                try
                                {
                                    for (int i = 0; i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints; i++)
                                    {
                                        if (CurrentBELTANIXDongle.SADongleParameter.Fir.FirEnable)
                                        {
                                            vComplex[i] = new Complex(groupQ[i] * CurrentBELTANIXDongle.SADongleParameter.FftFir.FftFirList[i], (groupI[i]) * CurrentBELTANIXDongle.SADongleParameter.FftFir.FftFirList[i]);
                                        }
                                        else
                                        {
                                            if (CurrentBELTANIXDongle.Protocol.Group == 1)
                                            {
                                                vComplex[i] = new Complex(qPointList[i] * CurrentBELTANIXDongle.SADongleParameter.FftFir.FftFirList[i], (iPointList[i]) * CurrentBELTANIXDongle.SADongleParameter.FftFir.FftFirList[i]);
                                            }
                                            else
                                            {
                                                vComplex[i] = new Complex(groupQ[i] * CurrentBELTANIXDongle.SADongleParameter.FftFir.FftFirList[i], (groupI[i]) * CurrentBELTANIXDongle.SADongleParameter.FftFir.FftFirList[i]);
                                            }

                                        }
                                    }

                                    Complex[] Result = VSA2017.FFT_Formula(vComplex, CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints);

                                    // When outputEnable is set, every bin magnitude is written,
                                    // one per line, to fft.txt in the master folder. StreamWriter
                                    // replaces the file on each package.
                                    if (outputEnable)
                                    {
                                        StreamWriter textWriter = new StreamWriter(SystemFolder.FoldersOperation.MasterFolderPath + "/fft.txt");
                                        for (int i = 0; i < Result.Count(); i++)
                                        {
                                            textWriter.WriteLine(Result[i].Magnitude);
                                        }
                                        textWriter.Close();
                                    }
                                    // Above the LowLowBand threshold, each log-sweep package is
                                    // rotated, corrected and stored in DataSequence slot
                                    // packageIndex % 2: even packages go to slot 0 and odd ones to
                                    // slot 1. A pair is merged when its odd package arrives.
                                    if (CurrentBELTANIXDongle.SADongleParameter.LogSweep.UseLogSweep)
                                    {
                                        if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq > CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.LowLowBandFreqThreshold)
                                        {
                                            for (int i = 0; i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints; i++)
                                            {
                                                mmm = i;
                                                double temp = Result[mmm].Magnitude;
                                                //进行log幅度赋值
                                                if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 0x07)
                                                {
                                                    // In mode 0x07, 0.1 is added to the magnitude, so an
                                                    // empty bin gives 20 * log10(0.1) = -20 dB instead
                                                    // of negative infinity.
                                                    temp += 0.1;
                                                }
                                                double temp2 = 20 * Math.Log10(temp);
                                                if (i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2)
                                                {
                                                    // Same half-length rotation and corrections as the
                                                    // windowed FFT path, plus AdditionalValueForUnit.
                                                    DataSequence[packageIndex % 2][CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i] = temp2 - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AmplOffset - BELTANIXDongleFunction.getCalData(CurrentBELTANIXDongle, HoppingFreq, packageIndex) + freqCaliValue[CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i] + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AdditionalValueForUnit;
                                                }
                                                else
                                                {
                                                    DataSequence[packageIndex % 2][i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2] = temp2 - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AmplOffset - BELTANIXDongleFunction.getCalData(CurrentBELTANIXDongle, HoppingFreq, packageIndex) + freqCaliValue[i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2]+ CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AdditionalValueForUnit; 
                                                }
                                            }
                                            // Pairs merge only from packageIndex 3 on
                                            // (packageIndex / 2 > 0), so packages 0 and 1 only
                                            // fill the slots. rate scales the hopping step of this
                                            // pair over the previous pair's by IntervalPoints /
                                            // EndStep. Above 0.5 it is rounded into a step over
                                            // the source positions; otherwise its reciprocal is
                                            // rounded into a repeat count. Example: 2.4 reads
                                            // every 2nd position once, and 0.3 writes each
                                            // position 3 times. A rate of 0 makes the reciprocal
                                            // infinite, and Convert.ToInt32 throws.
                                            if (packageIndex % 2 == 1 && packageIndex / 2 > 0)
                                            {
                                                double rate = (CurrentBELTANIXDongle.SADongleParameter.LogSweep.hopping[packageIndex / 2] - CurrentBELTANIXDongle.SADongleParameter.LogSweep.hopping[packageIndex / 2 - 1]) / CurrentBELTANIXDongle.SADongleParameter.LogSweep.EndStep * CurrentBELTANIXDongle.SADongleParameter.LogSweep.IntervalPoints;
                                                int tempRate = 1, tempRate2 = 1;
                                                if (rate > 0.5)
                                                {
                                                    tempRate = Convert.ToInt32(Math.Round(rate));
                                                }
                                                else
                                                {
                                                    tempRate2 = Convert.ToInt32(Math.Round(1 / rate));
                                                }
                                                // Pair p / 2 writes its frame after p / 2 - 1
                                                // earlier frames. Example: packageIndex 5 is pair 2
                                                // and starts at PointsOfEveryFrame.
                                                PointCurrentPosition = (packageIndex / 2 - 1) * CurrentBELTANIXDongle.SADongleParameter.LogSweep.PointsOfEveryFrame;
                                                Console.WriteLine("pos:" + PointCurrentPosition);
                                                int count = 0;
                                                bool c = false;
                                                for (int i = CurrentBELTANIXDongle.SADongleParameter.LogSweep.StartPosition; i < CurrentBELTANIXDongle.SADongleParameter.LogSweep.StartPosition + CurrentBELTANIXDongle.SADongleParameter.LogSweep.Points; i += tempRate)
                                                {
                                                    double value = 0;

                                                    // Slot-0 position i is paired with slot-1 position
                                                    // StartPosition + Points - (i - StartPosition), so
                                                    // the two spectra are walked in opposite directions.
                                                    // Example: StartPosition 100 and Points 200 pair 100
                                                    // with 300, and 150 with 250. When the two differ by
                                                    // more than CompareValue the lower value is kept;
                                                    // otherwise their mean is used.
                                                    if (Math.Abs(DataSequence[0][i] - DataSequence[1][CurrentBELTANIXDongle.SADongleParameter.LogSweep.StartPosition + CurrentBELTANIXDongle.SADongleParameter.LogSweep.Points - (i - CurrentBELTANIXDongle.SADongleParameter.LogSweep.StartPosition)]) > CurrentBELTANIXDongle.SADongleParameter.LogSweep.CompareValue)
                                                    {
                                                        value = Math.Min(DataSequence[0][i], DataSequence[1][CurrentBELTANIXDongle.SADongleParameter.LogSweep.StartPosition + CurrentBELTANIXDongle.SADongleParameter.LogSweep.Points - (i - CurrentBELTANIXDongle.SADongleParameter.LogSweep.StartPosition)]);
                                                    }
                                                    else
                                                    {
                                                        value = (DataSequence[0][i] + DataSequence[1][CurrentBELTANIXDongle.SADongleParameter.LogSweep.StartPosition + CurrentBELTANIXDongle.SADongleParameter.LogSweep.Points - (i - CurrentBELTANIXDongle.SADongleParameter.LogSweep.StartPosition)]) / 2;
                                                    }
                                                    // At most PointsOfEveryFrame values are written per
                                                    // frame. Once the frame is full, c stops both loops.
                                                    for (int f = 0; f < tempRate2; f++)
                                                    {
                                                        DataSequence[2][PointCurrentPosition++] = value;
                                                        count++;
                                                        if (count >= CurrentBELTANIXDongle.SADongleParameter.LogSweep.PointsOfEveryFrame)
                                                        {
                                                            c = true;
                                                            break;
                                                        }
                                                    }
                                                    if (c)
                                                    {
                                                        break;
                                                    }
                                                }
                                                refreshChart = true;
                                            }
                                        }
                                        else
                                        {
                                            // At or below the threshold every package is stored in
                                            // slot 0 only. Every corrected value is also added to
                                            // SumValue and Count, which the package-0 branch turns
                                            // into llbandThreshold.
                                            for (int i = 0; i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints; i++)
                                            {
                                                mmm = i;
                                                double temp = Result[mmm].Magnitude;
                                                //进行log幅度赋值
                                                if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 0x07)
                                                {
                                                    temp += 0.1;
                                                }
                                                double temp2 = 20 * Math.Log10(temp);
                                                double value = 0;
                                                if (i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2)
                                                {
                                                    value = temp2 - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AmplOffset - BELTANIXDongleFunction.getCalData(CurrentBELTANIXDongle, HoppingFreq, packageIndex) + freqCaliValue[CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i] + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AdditionalValueForUnit;
                                                    DataSequence[0][CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i] = value;
                                                }
                                                else
                                                {
                                                    value = temp2 - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AmplOffset - BELTANIXDongleFunction.getCalData(CurrentBELTANIXDongle, HoppingFreq, packageIndex) + freqCaliValue[i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2] + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AdditionalValueForUnit; 
                                                    DataSequence[0][i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2] = value;
                                                }
                                                CurrentBELTANIXDongle.SADongleParameter.LogSweep.SumValue += value;
                                                CurrentBELTANIXDongle.SADongleParameter.LogSweep.Count++;
                                            }
                                            if (packageIndex > 0)
                                            {

                                                PointCurrentPosition = (packageIndex - 1) * CurrentBELTANIXDongle.SADongleParameter.LogSweep.PointsOfEveryFrame;
                                                Console.WriteLine("pos:" + PointCurrentPosition);
                                                int count = CurrentBELTANIXDongle.SADongleParameter.LogSweep.samplePoints[packageIndex];
                                                // The window covers samplePoints[packageIndex] bins
                                                // centred on N/2, from tempC to tempC + count
                                                // inclusive, which is count + 1 positions. Example:
                                                // N 1024 and count 300 give 362..662. With
                                                // PointsOfEveryFrame 100, count 300 gives rate 3,
                                                // while count 40 gives rate2 = Math.Round(2.5) = 2,
                                                // because rounding goes to even.
                                                int tempC = (CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 - count / 2);
                                                int tempC2 = tempC + count;
                                                int rate = 1, rate2 = 1;
                                                if (count > CurrentBELTANIXDongle.SADongleParameter.LogSweep.PointsOfEveryFrame)
                                                {
                                                    rate = Convert.ToInt32(Math.Round(Convert.ToDouble(count) / CurrentBELTANIXDongle.SADongleParameter.LogSweep.PointsOfEveryFrame));

                                                }
                                                else
                                                {
                                                    rate2 = Convert.ToInt32(Math.Round(Convert.ToDouble(CurrentBELTANIXDongle.SADongleParameter.LogSweep.PointsOfEveryFrame) / count));
                                                }
                                                int num = 0;
                                                bool c = false;
                                                double temp = 0, temp2 = 0, max = -100000, actualF = 0, f = 0;
                                                // The first position only adds to the sum, because i
                                                // equals tempC. Each later multiple of rate closes
                                                // the previous group and starts a new one, with temp
                                                // and max restarting at the current bin. The group
                                                // that is still open when the loop ends is not
                                                // emitted.
                                                for (int i = tempC; i <= tempC2; i++)
                                                {
                                                    if ((i - tempC) % rate == 0 && i != tempC)
                                                    {
                                                        temp2 = temp / rate;
                                                        // When llbandThreshold is 0 the group mean is always
                                                        // used. Otherwise a group whose mean is more than 30
                                                        // dB below the threshold keeps its mean, and any
                                                        // other group shows its maximum. Example: with a
                                                        // threshold of -60, a mean of -95 gives -65 < -60,
                                                        // so the mean is kept. A mean of -80 gives -50, so
                                                        // the group maximum is used.
                                                        if (llbandThreshold == 0 || temp2 + 30 < llbandThreshold)
                                                        {
                                                            actualF = temp2;
                                                        }
                                                        else
                                                        {
                                                            actualF = max;
                                                        }
                                                        temp = DataSequence[0][i];
                                                        max = DataSequence[0][i];
                                                    }
                                                    else
                                                    {
                                                        temp += DataSequence[0][i];
                                                        max = Math.Max(max, DataSequence[0][i]);
                                                        continue;
                                                    }

                                                    double value = actualF;
                                                    f = value;
                                                    for (int f2 = 0; f2 < rate2; f2++)
                                                    {
                                                        DataSequence[2][PointCurrentPosition++] = value;
                                                        num++;
                                                        if (num >= CurrentBELTANIXDongle.SADongleParameter.LogSweep.PointsOfEveryFrame)
                                                        {
                                                            c = true;
                                                            break;
                                                        }
                                                    }
                                                    if (c)
                                                    {
                                                        break;
                                                    }
                                                }
                                                // If the groups filled less than a frame, the rest
                                                // is padded with the last emitted value f, which
                                                // stays 0 if no group was emitted. Example: count 40
                                                // with rate 1 and rate2 2 emits 40 groups, that is
                                                // 80 values, and pads the remaining 20.
                                                if (num < CurrentBELTANIXDongle.SADongleParameter.LogSweep.PointsOfEveryFrame)
                                                {
                                                    for (int i = 0; i < CurrentBELTANIXDongle.SADongleParameter.LogSweep.PointsOfEveryFrame - num; i++)
                                                    {
                                                        DataSequence[2][PointCurrentPosition++] = f;
                                                    }
                                                }
                                                refreshChart = true;
                                            }
                                            else
                                            {
                                                // Package 0 updates llbandThreshold, except on the
                                                // first package 0 seen while firstData is set. The
                                                // average covers every bin added since the last
                                                // reset, including this package's own spectrum from
                                                // the loop above. The sums are then cleared for the
                                                // next sweep.
                                                if (firstData)
                                                {
                                                    firstData = false;
                                                }
                                                else
                                                {
                                                    llbandThreshold = CurrentBELTANIXDongle.SADongleParameter.LogSweep.SumValue / CurrentBELTANIXDongle.SADongleParameter.LogSweep.Count;
                                                }
                                                CurrentBELTANIXDongle.SADongleParameter.LogSweep.SumValue = 0;
                                                CurrentBELTANIXDongle.SADongleParameter.LogSweep.Count = 0;
                                            }
                                        }
                                    }
                                    else if (CurrentBELTANIXDongle.SADongleParameter.Hopping.UseHopping)
                                    {
                                        // Hopping adds no 0.1 offset, so a zero magnitude becomes
                                        // negative infinity dB. Otherwise packages fill slots 0
                                        // and 1 as in the log sweep.
                                        for (int i = 0; i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints; i++)
                                        {
                                            mmm = i;
                                            double temp = Result[mmm].Magnitude;
                                            //进行log幅度赋值
                                            double temp2 = 20 * Math.Log10(temp);
                                            if (i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2)
                                            {
                                                DataSequence[packageIndex % 2][CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i] = temp2 - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AmplOffset - BELTANIXDongleFunction.getCalData(CurrentBELTANIXDongle, HoppingFreq, packageIndex) + freqCaliValue[CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i] + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AdditionalValueForUnit;
                                            }
                                            else
                                            {
                                                DataSequence[packageIndex % 2][i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2] = temp2 - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AmplOffset - BELTANIXDongleFunction.getCalData(CurrentBELTANIXDongle, HoppingFreq, packageIndex) + freqCaliValue[i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2] + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AdditionalValueForUnit; 
                                            }
                                        }
                                        //拼接完成之后
                                        if (packageIndex % 2 == 1)
                                        {

                                            // Every odd package merges its pair, starting with
                                            // packages 0 and 1, into DataSequence[2] at
                                            // (packageIndex / 2) * Points. Example: packageIndex 5
                                            // writes at 2 * Points. Exactly Points values are
                                            // written, using the same mirrored min-or-mean rule
                                            // with Hopping.CompareValue.
                                            PointCurrentPosition = (packageIndex / 2) * CurrentBELTANIXDongle.SADongleParameter.Hopping.Points;
                                            Console.WriteLine("pos:" + PointCurrentPosition);
                                            bool c = false;
                                            for (int i = CurrentBELTANIXDongle.SADongleParameter.Hopping.StartPosition; i < CurrentBELTANIXDongle.SADongleParameter.Hopping.StartPosition + CurrentBELTANIXDongle.SADongleParameter.Hopping.Points; i++)
                                            {

                                                if (Math.Abs(DataSequence[0][i] - DataSequence[1][CurrentBELTANIXDongle.SADongleParameter.Hopping.StartPosition + CurrentBELTANIXDongle.SADongleParameter.Hopping.Points - (i - CurrentBELTANIXDongle.SADongleParameter.Hopping.StartPosition)]) > CurrentBELTANIXDongle.SADongleParameter.Hopping.CompareValue)
                                                {
                                                    DataSequence[2][PointCurrentPosition++] = Math.Min(DataSequence[0][i], DataSequence[1][CurrentBELTANIXDongle.SADongleParameter.Hopping.StartPosition + CurrentBELTANIXDongle.SADongleParameter.Hopping.Points - (i - CurrentBELTANIXDongle.SADongleParameter.Hopping.StartPosition)]);
                                                }
                                                else
                                                {
                                                    DataSequence[2][PointCurrentPosition++] = (DataSequence[0][i] + DataSequence[1][CurrentBELTANIXDongle.SADongleParameter.Hopping.StartPosition + CurrentBELTANIXDongle.SADongleParameter.Hopping.Points - (i - CurrentBELTANIXDongle.SADongleParameter.Hopping.StartPosition)]) / 2;
                                                }
                                                if (c)
                                                {
                                                    break;
                                                }
                                            }
                                            refreshChart = true;
                                        }
                                    }
                                    else
                                    {
                                        // The default two-package sweep works like the hopping
                                        // path, but uses the SweepTwoToOne settings for the
                                        // position, range and CompareValue, and applies the 0.1
                                        // offset in mode 0x07.
                                        for (int i = 0; i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints; i++)
                                        {
                                            mmm = i;
                                            double temp = Result[mmm].Magnitude;
                                            //进行log幅度赋值
                                            if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 0x07)
                                            {
                                                temp += 0.1;
                                            }
                                            double temp2 = 20 * Math.Log10(temp);
                                            if (i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2)
                                            {
                                                DataSequence[packageIndex % 2][CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i] = temp2 - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AmplOffset - BELTANIXDongleFunction.getCalData(CurrentBELTANIXDongle, HoppingFreq, packageIndex) + freqCaliValue[CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i] + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AdditionalValueForUnit;
                                            }
                                            else
                                            {
                                                DataSequence[packageIndex % 2][i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2] = temp2 - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AmplOffset - BELTANIXDongleFunction.getCalData(CurrentBELTANIXDongle, HoppingFreq, packageIndex) + freqCaliValue[i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2] + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AdditionalValueForUnit; 
                                            }
                                        }
                                        //拼接完成之后
                                        if (packageIndex % 2 == 1)
                                        {

                                            PointCurrentPosition = (packageIndex / 2) * CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.Points;
                                            for (int i = CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.StartPosition; i < CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.StartPosition + CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.Points; i++)
                                            {

                                                if (Math.Abs(DataSequence[0][i] - DataSequence[1][CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.StartPosition + CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.Points - (i - CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.StartPosition)]) > CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.CompareValue)
                                                {
                                                    DataSequence[2][PointCurrentPosition++] = Math.Min(DataSequence[0][i], DataSequence[1][CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.StartPosition + CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.Points - (i - CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.StartPosition)]);
                                                }
                                                else
                                                {
                                                    DataSequence[2][PointCurrentPosition++] = (DataSequence[0][i] + DataSequence[1][CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.StartPosition + CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.Points - (i - CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.StartPosition)]) / 2;
                                                }
                                            }

                                            refreshChart = true;
                                        }
                                    }
                                    // GrandI is fixed at 0, so every detector below reads
                                    // DataSequence[0], while the merged sweep traces are kept in
                                    // DataSequence[2].
                                    int GrandI = 0;
                                    bool isFirst = true;
                                    if (isFirst)
                                    {
                                        // The detector block runs only if 峰值检波, 平均检波, 保存最值 or 瀑布图
                                        // is active, or if a valid limit line is set together with
                                        // 线限制. Function_Processing runs in every case.
                                        if (SpectralAnalysisNormalSeriesActiveFlag[(int)SpectralAnalysisNormalActiveEnum.峰值检波]
                                            || SpectralAnalysisNormalSeriesActiveFlag[(int)SpectralAnalysisNormalActiveEnum.平均检波]
                                            || SpectralAnalysisNormalSeriesActiveFlag[(int)SpectralAnalysisNormalActiveEnum.保存最值]
                                            || SpectralAnalysisNormalSeriesActiveFlag[(int)SpectralAnalysisNormalActiveEnum.瀑布图]
                                            || (SpectrumAnalyzer.LimitLine.LimitLineFunction.IsLimitLineValid(SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines)) && SpectralAnalysisNormalSeriesActiveFlag[(int)SpectralAnalysisNormalActiveEnum.线限制])
                                        {
                                            //average

                                            List<double> averageBuf = new List<double>();
                                            // When averageDPTR already has a stored list,
                                            // averageBuf is that same list, so the writes below
                                            // change the stored buffer directly. A new list is
                                            // stored only after the loop.
                                            if (SpectralAnalysisNormalSeriesActiveFlag[(int)SpectralAnalysisNormalActiveEnum.平均检波])
                                            {
                                                if (dicAverageArray.ContainsKey(averageDPTR))
                                                {
                                                    averageBuf = dicAverageArray[averageDPTR];
                                                }

                                            }
                                            // DataSequence[0] must hold at least SeriesArraySize
                                            // points, because every j indexes it directly.
                                            for (int j = 0; j < CurrentBELTANIXDongle.SADongleParameter.Figure.SeriesArraySize; j++)
                                            {
                                                if (SpectralAnalysisNormalSeriesActiveFlag[(int)SpectralAnalysisNormalActiveEnum.保存最值])
                                                {

                                                    // With 峰值检波 also active, the value is raised by 100
                                                    // - Attn before the comparison; Attn 30 adds 70.
                                                    // maxData grows to SeriesArraySize and then keeps a
                                                    // running maximum that this handler never resets.
                                                    double temp = DataSequence[GrandI][j];
                                                    if (SpectralAnalysisNormalSeriesActiveFlag[(int)SpectralAnalysisNormalActiveEnum.峰值检波])
                                                    {
                                                        temp += 100 - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn;
                                                    }

                                                    if (maxData.Count <= j)
                                                    {
                                                        maxData.Add(temp);
                                                    }
                                                    else
                                                    {
                                                        maxData[j] = Math.Max(temp, maxData[j]);
                                                    }

                                                }
                                                if (SpectralAnalysisNormalSeriesActiveFlag[(int)SpectralAnalysisNormalActiveEnum.平均检波])
                                                {
                                                    if (averageBuf.Count <= j)
                                                    {
                                                        averageBuf.Add(DataSequence[GrandI][j]);
                                                    }
                                                    else
                                                    {
                                                        averageBuf[j] = DataSequence[GrandI][j];
                                                    }

                                                    // Point j is averaged over all 16 slots that hold a
                                                    // buffer, including the current slot when it is
                                                    // already stored. Example: buffers holding -50, -52
                                                    // and -54 at j give -52. Before any buffer is
                                                    // stored, tavgCount is 0 and the double division
                                                    // gives NaN. A stored buffer shorter than j + 1
                                                    // throws, and the exception is caught at the inner
                                                    // catch.
                                                    double tavg = 0;
                                                    int tavgCount = 0;
                                                    for (int andNum = 0; andNum < 16; andNum++)
                                                    {
                                                        List<double> aa = new List<double>();
                                                        if (dicAverageArray.ContainsKey(andNum))
                                                        {

                                                            aa = dicAverageArray[andNum];
                                                            tavg += aa[j];
                                                            tavgCount++;
                                                        }
                                                    }
                                                    double tempAvg = tavg / tavgCount;

                                                    if (aveData.Count <= j)
                                                    {
                                                        aveData.Add(tempAvg);
                                                    }
                                                    else
                                                    {
                                                        aveData[j] = tempAvg;
                                                    }
                                                }

                                                //update limit line
                                                if ((SpectrumAnalyzer.LimitLine.LimitLineFunction.IsLimitLineValid(SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines)) && SpectralAnalysisNormalSeriesActiveFlag[(int)SpectralAnalysisNormalActiveEnum.线限制] && (CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition <= j) && (CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition >= j))
                                                {
                                                    // The limit-line check is made only between
                                                    // StartPosition and EndPosition. A non-empty result
                                                    // replaces LimitLineFailInfoString, and an empty one
                                                    // leaves it as it was, so the string keeps the last
                                                    // failure reported.
                                                    string temp = "";
                                                    temp = Get_LimitLine_Result_String(DataSequence[GrandI][j], j, SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines);
                                                    if (temp != string.Empty)
                                                        LimitLineFailInfoString = temp;
                                                }

                                                //密度图,PREAMP -90，没有加上
                                                if (SpectralAnalysisNormalSeriesActiveFlag[(int)SpectralAnalysisNormalActiveEnum.峰值检波]
                                                    && (j >= CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition)
                                                    && (j <= CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition))
                                                {
                                                    // The density map gets the value minus Attn, at the
                                                    // column j - StartPosition, with width EndPosition -
                                                    // StartPosition + 1 converted to UInt16. Example:
                                                    // StartPosition 100 and EndPosition 899 put j = 150
                                                    // in column 50 of 800.
                                                    SpectrumAnalyzer.Density.DensityFunction.Make_yDensity((DataSequence[GrandI][j] - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn), j - CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition, Convert.ToUInt16(CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition - CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition + 1), CurrentBELTANIXDongle.SADongleParameter.densityCoff);
                                                    //对原本数据进行修正
                                                    if (SpectralAnalysisNormalSeriesActiveFlag[(int)SpectralAnalysisNormalActiveEnum.线限制])
                                                    {
                                                        DataSequence[GrandI][j] += 100 - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn;
                                                    }
                                                    if (SpectralAnalysisNormalSeriesActiveFlag[(int)SpectralAnalysisNormalActiveEnum.平均检波])
                                                    {
                                                        aveData[j] += 100 - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn;
                                                    }
                                                }
                                                //瀑布图, PREAMP -100
                                                if (SpectralAnalysisNormalSeriesActiveFlag[(int)SpectralAnalysisNormalActiveEnum.瀑布图]
                                                    && (j >= CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition)
                                                    && (j <= CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition))
                                                {
                                                    SpectrumAnalyzer.Waterfall.WaterfallFunction.Make_yWaterfall((DataSequence[GrandI][j] - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn), j - CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition, Convert.ToUInt16(CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition - CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition + 1));
                                                }
                                            }
                                            // The waterfall index moves forward once per frame,
                                            // after every column has been written.
                                            if (SpectralAnalysisNormalSeriesActiveFlag[(int)SpectralAnalysisNormalActiveEnum.瀑布图])
                                            {
                                                SpectrumAnalyzer.Waterfall.WaterfallFunction.Update_CurrentWaterfallIndex();
                                            }


                                            // The buffers form a ring of 16. The current buffer is
                                            // stored at averageDPTR, which wraps from 15 back to
                                            // 0, so the next frame overwrites the oldest buffer.
                                            if (SpectralAnalysisNormalSeriesActiveFlag[(int)SpectralAnalysisNormalActiveEnum.平均检波])
                                            {
                                                if (dicAverageArray.ContainsKey(averageDPTR))
                                                {
                                                    dicAverageArray[averageDPTR] = averageBuf;
                                                }
                                                else
                                                {
                                                    dicAverageArray.Add(averageDPTR, averageBuf);
                                                }
                                                averageDPTR++;
                                                if (averageDPTR >= 16)
                                                {
                                                    averageDPTR = 0;
                                                }
                                            }
                                        }
                                        Function_Processing();
                                    }
                                }
                                catch (Exception)
                                {
                                }

                            // ateCount goes up on every spectrum package. From ateInorCountMax on,
                            // the peak of DataSequence[0] is added to the sum, and at ateCountMax
                            // the calibration is calculated and the counter reset. Example: with 5
                            // and 10, packages 5 through 10 add six values. Then the next
                            // frequency is set and sent, or the run ends and the result is saved
                            // under SerialNumber.
                            if (isATE)
                            {
                                ateCount++;
                                if (ateCount >= ateInorCountMax)
                                {
                                    BELTANIX.SAATE.sum(DataSequence[0].Max());
                                }
                                if (ateCount >= BELTANIX.SAATE.ateCountMax)
                                {
                                    BELTANIX.SAATE.calculateCalibrationData();
                                    ateCount = 0;
                                    if (BELTANIX.SAATE.calculateNextFreq())
                                    {
                                        BELTANIX.SAATE.setFreqPoint(CurrentBELTANIXDongle);
                                        isATE = true;
                                        SendCommand();
                                    }
                                    else
                                    {
                                        isATE = false;
                                        BELTANIX.SAATE.saveToCalibarationFile(CurrentBELTANIXDongle.SerialNumber);
                                    }
                                }
                            }
                            // This block runs only on the spectrum path in mode 0x07, that is,
                            // while demodRun was false when it was read. Each triggerFreq request
                            // is consumed once. correctFreq sets demodRun, so the following
                            // packages take the demodulation path, and this package still computes
                            // the correction below.
                            if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 0x07 && Demodulation.triggerFreq)
                            {
                                Demodulation.triggerFreq = false;
                                if (Demodulation.correctFreq)
                                {
                                    Demodulation.correctFreq = false;
                                    Demodulation.demodRun = true;
                                }
                                if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.demodMode == 0)
                                {
                                    // When isThisMode(DataRateByFreq) is false, the offset is
                                    // estimated from zero crossings of smoothed raw samples.
                                    // Otherwise it is read from the spectrum with getFreqOffset.
                                    if (!Demodulation.isThisMode(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.DataRateByFreq))
                                    {
                                        if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.MovingAvg != 0)
                                        {
                                            // A sliding mean of raw - DC over MovingAvg samples,
                                            // which produces raw.Count - MovingAvg + 1 values.
                                            // Example: MovingAvg 3 over [3, 6, 9, 12] gives [6,
                                            // 9]. When MovingAvg is 0 the whole estimate is
                                            // skipped, but SendCommand below is still called.
                                            double tempMoving = 0;
                                            int movingAvgPoints = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.MovingAvg;
                                            int pos = 0;
                                            List<double> movingAvg = new List<double>();
                                            for (int i = 0; i < raw.Count; i++)
                                            {
                                                if (i >= movingAvgPoints - 1)
                                                {
                                                    tempMoving += raw[i] - CurrentBELTANIXDongle.SADongleParameter.DC;
                                                    double avgmovingAvgPoints = tempMoving / movingAvgPoints;
                                                    pos = i - (movingAvgPoints - 1);
                                                    tempMoving -= raw[pos] - CurrentBELTANIXDongle.SADongleParameter.DC;
                                                    movingAvg.Add(avgmovingAvgPoints);
                                                }
                                                else
                                                {
                                                    tempMoving += raw[i] - CurrentBELTANIXDongle.SADongleParameter.DC;
                                                }
                                            }
                                            //计算曲线差值
                                            List<int> zeroCrossings = new List<int>();
                                            // A crossing is recorded at the later sample when the
                                            // sign goes from positive to zero or below, or from
                                            // negative to zero or above. Example: [2, 0, -1]
                                            // records index 1 only, because the 0 does not count
                                            // as a sign for the next step.
                                            for (int i = 1; i < movingAvg.Count; i++)
                                            {
                                                if ((movingAvg[i - 1] > 0 && movingAvg[i] <= 0) || (movingAvg[i - 1] < 0 && movingAvg[i] >= 0))
                                                {
                                                    zeroCrossings.Add(i);
                                                }
                                            }
                                            double waveCount = Convert.ToDouble(zeroCrossings.Count - 1) / 2;
                                            // Each period has two sign changes, so the span from
                                            // the first to the last crossing, divided by half the
                                            // number of intervals between crossings, is the period
                                            // in samples. Example: crossings at 10, 30, 50, 70 and
                                            // 90 give waveCount 2 and periodCount 81/2 = 40.5.
                                            // With no crossings the index access throws and the
                                            // outer catch ends the package.
                                            double periodCount = (zeroCrossings[zeroCrossings.Count - 1] - zeroCrossings[0] + 1) / waveCount;
                                            // The measured cycles per sample, 1 / periodCount,
                                            // minus the expected 1 / ClockDiv, scaled by
                                            // ClockFreq. Example: ClockDiv 4 and periodCount 3.9
                                            // give ClockFreq * (0.25641 - 0.25) = ClockFreq *
                                            // 0.00641. CenterFreq then moves by errorFreq * 1000,
                                            // and a negative total makes the UInt64 conversion
                                            // throw.
                                            double errorFreq = CurrentBELTANIXDongle.Protocol.ClockFreq * (1 / periodCount - (1 / Convert.ToDouble(CurrentBELTANIXDongle.Protocol.ClockDiv)));
                                            CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq = Convert.ToUInt64(CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq + errorFreq * 1000);
                                            // saveRaw is a one-shot flag and is cleared even when
                                            // outputEnable is off, in which case nothing is
                                            // written. test_raw.txt gets the three results
                                            // followed by the raw samples, and test_freq.txt gets
                                            // the calcPhaseFreq values.
                                            if (saveRaw)
                                            {
                                                saveRaw = false;
                                                List<double> phase = Demodulation.calcPhaseFreq(iPointList, qPointList);
                                                if (outputEnable)
                                                {
                                                    StreamWriter test_rawWriter = new StreamWriter(SystemFolder.FoldersOperation.MasterFolderPath + "/test_raw.txt");
                                                    test_rawWriter.WriteLine("result");
                                                    test_rawWriter.WriteLine("waveCount:" + waveCount);
                                                    test_rawWriter.WriteLine("periodCount:" + periodCount);
                                                    test_rawWriter.WriteLine("errorFreq:" + errorFreq);
                                                    test_rawWriter.WriteLine("raw");
                                                    for (int i = 0; i < raw.Count; i++)
                                                    {
                                                        test_rawWriter.WriteLine(raw[i]);
                                                    }
                                                    test_rawWriter.Close();
                                                    test_rawWriter = new StreamWriter(SystemFolder.FoldersOperation.MasterFolderPath + "/test_freq.txt");
                                                    for (int i = 0; i < phase.Count; i++)
                                                    {
                                                        test_rawWriter.WriteLine(phase[i]);
                                                    }
                                                    test_rawWriter.Close();
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // getFreqOffset reads slot 0 between the figure positions,
                                        // with Decrease, the FFT size and ClockFreq * 4 /
                                        // ClockDiv. CenterFreq moves by 1000 times its result.
                                        double errorFreqByFFT = Demodulation.getFreqOffset(DataSequence[0], CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition, CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Decrease, CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints, CurrentBELTANIXDongle.Protocol.ClockFreq * 4 / CurrentBELTANIXDongle.Protocol.ClockDiv);
                                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq = Convert.ToUInt64(CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq + errorFreqByFFT * 1000);
                                    }

                                }
                                else if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.demodMode == 1)
                                {
                                    if (!Demodulation.isThisMode(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.DataRate))
                                    {
                                        //filter
                                        if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.FirEnable)
                                        {
                                            qPointList = new FIR().Excute_FIR_Module(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.FirList, qPointList);
                                            iPointList = new FIR().Excute_FIR_Module(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.FirList, iPointList);
                                        }
                                        //计算过0点线性矫正值
                                        double limit = 200e3 / 40;
                                        List<double> fm = new List<double>();
                                        List<double> peakValue = new List<double>();

                                        for (int i = 1; i < iPointList.Count; i++)
                                        {
                                            // The cross product of consecutive IQ vectors divided
                                            // by their dot product is the tangent of the phase
                                            // step between them, with the sign set by the operand
                                            // order. Scaled by ClockFreq / 2π, it gives the
                                            // frequency for each sample step.
                                            fm.Add((CurrentBELTANIXDongle.Protocol.ClockFreq * (iPointList[i] * qPointList[i - 1] - iPointList[i - 1] * qPointList[i]) / (iPointList[i] * iPointList[i - 1] + qPointList[i] * qPointList[i - 1])) / (Math.PI * 2));
                                            if (Math.Abs(fm[fm.Count - 1]) < limit)
                                            {
                                                peakValue.Add(fm[fm.Count - 1]);
                                            }
                                        }
                                        //计算峰值平均值
                                        double avgPeak = peakValue.Average();
                                        //计算最小偏移方向
                                        Dictionary<double, List<double>> waveList = new Dictionary<double, List<double>>();
                                        List<double> waveLineInt = new List<double>();
                                        double offsetHZ = 0;
                                        // Builds 21 candidate offsets, from avgPeak + 100 down to
                                        // avgPeak - 100 in steps of 10. The i = 0 candidate is
                                        // avgPeak itself and is kept as offsetHZ. Example: avgPeak
                                        // 37 gives 137, 127, ..., 37, ..., -63.
                                        for (int i = -10; i <= 10; i++)
                                        {
                                            double temp = -10 * i + avgPeak;
                                            waveLineInt.Add(temp);
                                            waveList.Add(temp, new List<double>());
                                            if (i == 0)
                                            {
                                                offsetHZ = temp;
                                            }
                                        }
                                        for (int i = 0; i < peakValue.Count(); i++)
                                        {
                                            foreach (var k in waveLineInt)
                                            {
                                                double key = (double)k;
                                                // (p - key) / (|p - key| + 100) is a bounded sign in
                                                // (-1, 1). Example: 100 gives 0.5 and -20 gives
                                                // -0.1667. Averaged over all peaks, it shows how far
                                                // the samples sit above or below each candidate.
                                                double value = (peakValue[i] - key) / (Math.Abs((peakValue[i] - key)) + 100);
                                                List<double> temp = waveList[key];
                                                temp.Add(value);
                                                waveList[key] = temp;
                                            }
                                        }
                                        //计算双曲线乘积
                                        Dictionary<double, double> sumWave = new Dictionary<double, double>();
                                        foreach (var k in waveList.Keys)
                                        {
                                            double key = (double)k;
                                            sumWave.Add(key, waveList[key].Average());
                                        }
                                        //计算增益
                                        List<double> gainValue = new List<double>();
                                        // The slope between neighbouring candidates. The keys fall
                                        // by 10 at each step, so each difference is divided by
                                        // -10, and ggg is the mean slope.
                                        for (int i = 1; i < waveLineInt.Count(); i++)
                                        {
                                            gainValue.Add((sumWave[waveLineInt[i]] - sumWave[waveLineInt[i - 1]]) / (waveLineInt[i] - waveLineInt[i - 1]));
                                        }
                                        double ggg = gainValue.Average();
                                        //矫正后的偏移
                                        double actualFreq = offsetHZ - sumWave[offsetHZ] / ggg;
                                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq = Convert.ToUInt64(CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq + actualFreq * 1000);
                                        if (saveRaw)
                                        {
                                            // This dump to test_fm.txt and test_peak.txt happens
                                            // whenever saveRaw is set, regardless of outputEnable,
                                            // unlike the demodMode 0 dump.
                                            saveRaw = false;
                                            StreamWriter test_rawWriter = new StreamWriter(SystemFolder.FoldersOperation.MasterFolderPath + "/test_fm.txt");
                                            for (int i = 0; i < fm.Count; i++)
                                            {
                                                test_rawWriter.WriteLine(fm[i]);
                                            }
                                            test_rawWriter.Close();
                                            test_rawWriter = new StreamWriter(SystemFolder.FoldersOperation.MasterFolderPath + "/test_peak.txt");
                                            for (int i = 0; i < peakValue.Count(); i++)
                                            {
                                                test_rawWriter.WriteLine(peakValue[i]);
                                            }
                                            test_rawWriter.WriteLine("average");
                                            test_rawWriter.WriteLine(peakValue.Average());
                                            test_rawWriter.Close();
                                        }
                                    }
                                    else
                                    {
                                        double errorFreqByFFT = Demodulation.getFreqOffset(DataSequence[0], CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition, CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Decrease, CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints, CurrentBELTANIXDongle.Protocol.ClockFreq * 4 / CurrentBELTANIXDongle.Protocol.ClockDiv);
                                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq = Convert.ToUInt64(CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq + errorFreqByFFT * 1000);
                                    }

                                }
                                // SendCommand is called once per handled trigger, after CenterFreq
                                // may have changed, including when no estimate was made.
                                SendCommand();
                            }
                            // The spectrum refresh is posted for every spectrum package, whatever
                            // the refreshChart flag, because the inner catch lets processing reach
                            // this line.
                            this.BeginInvoke(new RefreshChartInvoke(RefreshChart));
                            }
                        }
                    }
                    
                   
                }
                catch (Exception ex)
                {
                    // Exceptions are only printed, and the package is lost. success is already
                    // false, so the next completed package is processed normally.
                    Console.WriteLine(ex.ToString());
                }
            }
            
        }
    }
}
