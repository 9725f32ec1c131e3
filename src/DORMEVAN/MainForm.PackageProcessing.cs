using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Windows.Forms;
using Func = System.Func<double, double>;
using System.IO;
using System.Timers;
using DSP;

namespace DORMEVAN
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// datapackage处理
        /// </summary>
        private void dealData()
        {
                // rawData keeps the unpacked samples with no DC removed; it feeds the mode-7
                // mixer, the group averaging, scope mode and the later zero-crossing frequency
                // estimate, while rawX receives a DC-corrected copy.
                System.Collections.Generic.List<double> rawData = new System.Collections.Generic.List<double>();
                // The loop walks the package body two bytes per sample, starting after the header;
                // for example a PackageLength of 1032 with a header length of 8 yields (1032 - 8)
                // / 2 = 512 samples.
                for (int i = CallaZa.BELTANIXDongleFunction.PackageHeaderLength; i < CurrentBELTANIXDongle.SADongleParameter.PackageLength; i += 2)
                {
                    // While mode-7 demodulation runs, only rawData is filled and rawX is left as
                    // it is, because that branch mixes straight from rawData.
                    if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 7 && CallaZa.Demodulation.demodRun)
                    {
                        // Each sample takes the first byte plus the low four bits of the second
                        // byte as the upper part; the second byte's upper four bits are dropped,
                        // so temp[i] = 0x34 and temp[i + 1] = 0xA2 give 0x34 + 2 * 256 = 564.
                        rawData.Add(temp[i] + ((temp[i + 1] & 0xf) * 256));
                    }
                    else
                    {
                        int adcValue = temp[i] + ((temp[i + 1] & 0xf) * 256);
                        rawData.Add(adcValue);
                        // DC is subtracted only for the rawX copy, so rawData stays in raw counts
                        // and the branches that read it subtract DC themselves where they need to.
                        adcValue -= CurrentBELTANIXDongle.SADongleParameter.DC;
                        this.rawX.Add(adcValue);
                        // The stop threshold is the per-package sample count multiplied by Group,
                        // and the check only applies when Group is above 1.
                        if (CurrentBELTANIXDongle.Protocol.Group > 1 && rawData.Count >= (CurrentBELTANIXDongle.SADongleParameter.PackageLength - CallaZa.BELTANIXDongleFunction.PackageHeaderLength) / 2 * CurrentBELTANIXDongle.Protocol.Group)
                        {
                            Console.WriteLine("packet count：" + rawData.Count);
                            break;
                        }
                    }
                }

                // Each branch of this chain rebuilds iPointList and qPointList in its own way and
                // only the first matching condition runs, so mode-7 demodulation takes precedence
                // over the low-low band mixer, the low-band log sweep, frequency-time and the
                // default mixer.
                if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 7 && CallaZa.Demodulation.demodRun)
                {
                    iPointList.Clear();
                    qPointList.Clear();
                    for (int i = 0; i < rawData.Count; i++)
                    {
                        iPointList.Add(Math.Sin(2 * Math.PI * (i) / (CurrentBELTANIXDongle.Protocol.ClockDiv)) * (rawData[i] - CurrentBELTANIXDongle.SADongleParameter.DC));
                        qPointList.Add(Math.Cos(2 * Math.PI * (i) / (CurrentBELTANIXDongle.Protocol.ClockDiv)) * (rawData[i] - CurrentBELTANIXDongle.SADongleParameter.DC));
                        if (CurrentBELTANIXDongle.Protocol.ClockDiv == 4)
                        {
                            if (i % 2 == 1 && i >= 2)
                                iPointList[i - 1] = (iPointList[i] + iPointList[i - 2]) / 2;
                            // Likewise an odd Q slot is filled once the following even sample
                            // exists: at i = 4, Q[3] becomes (Q[4] + Q[2]) / 2.
                            if (i % 2 == 0 && i >= 2)
                                qPointList[i - 1] = (qPointList[i] + qPointList[i - 2]) / 2;
                        }
                    }

                }
                else if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 0 && CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.LowLowBand)
                {
                    if ((!CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.DCMode) || (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq >= 8000000))
                    {
                        int indexCountCos = 0;
                        int indexCos = 0;
                        iPointList.Clear();
                        qPointList.Clear();

                        for (int i = 0; i < rawX.Count; i++)
                        {
                            // The mixer walks cosValues and sinValues cyclically, wrapping
                            // indexCos at the table length, and Convert.ToInt64 rounds each
                            // product to the nearest whole number, halves to even, before storing
                            // it as a double.
                            iPointList.Add(Convert.ToInt64(rawX[i] * CallaZa.BELTANIXDongleFunction.cosValues[indexCos]));
                            if (indexCountCos % 2 == 0 && indexCountCos >= 2)
                                iPointList[indexCountCos - 1] = (iPointList[indexCountCos] + iPointList[indexCountCos - 2]) / 2;
                            qPointList.Add(Convert.ToInt64(rawX[i] * CallaZa.BELTANIXDongleFunction.sinValues[indexCos]));
                            if (indexCountCos % 2 == 1 && indexCountCos >= 2)
                                qPointList[indexCountCos - 1] = (qPointList[indexCountCos] + qPointList[indexCountCos - 2]) / 2;
                            indexCountCos++;
                            indexCos++;
                            if (indexCos >= CallaZa.BELTANIXDongleFunction.cosValues.Count)
                                indexCos = 0;
                        }

                    }
                }
                else if (CurrentBELTANIXDongle.SADongleParameter.LogSweep.UseLogSweep && CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq < CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.LowLowBandFreqThreshold)
                {
                    {
                        // Below the low-low threshold in log sweep, each package uses its own
                        // tables, cosValuesOfLowLowBand[packageIndex] and the matching sine table,
                        // and indexCos wraps at that table's length, so packages may differ in
                        // pattern and length.
                        int indexCountCos = 0;
                        int indexCos = 0;
                        iPointList.Clear();
                        qPointList.Clear();
                        for (int i = 0; i < rawX.Count; i++)
                        {
                            // Same mixing, rounding and neighbour fill-in as the low-low band
                            // branch, only with the per-package tables.
                            iPointList.Add(Convert.ToInt64(rawX[i] * CurrentBELTANIXDongle.SADongleParameter.LogSweep.cosValuesOfLowLowBand[packageIndex][indexCos]));
                            if (indexCountCos % 2 == 0 && indexCountCos >= 2)
                                iPointList[indexCountCos - 1] = (iPointList[indexCountCos] + iPointList[indexCountCos - 2]) / 2;
                            qPointList.Add(Convert.ToInt64(rawX[i] * CurrentBELTANIXDongle.SADongleParameter.LogSweep.sinValuesOfLowLowBand[packageIndex][indexCos]));
                            if (indexCountCos % 2 == 1 && indexCountCos >= 2)
                                qPointList[indexCountCos - 1] = (qPointList[indexCountCos] + qPointList[indexCountCos - 2]) / 2;
                            indexCountCos++;
                            indexCos++;
                            if (indexCos >= CurrentBELTANIXDongle.SADongleParameter.LogSweep.cosValuesOfLowLowBand[packageIndex].Count)
                                indexCos = 0;
                        }
                    }

                }
                else if (CurrentBELTANIXDongle.SADongleParameter.FreqTime.UseFreqTime)
                {
                    // Frequency-time mode mixes every rawX sample with the four-entry Cos and Sin
                    // tables, index wrapping after 3, without rounding, and then cuts the result
                    // into overlapping FFT segments.
                    double source = 0.0;
                    iPointList.Clear();
                    qPointList.Clear();
                    int indexCountCos = 0;
                    int index = 0;
                    for (int i = 0; i < rawX.Count; i++)
                    {
                        source = rawX[i];
                        iPointList.Add(source * CallaZa.BELTANIXDongleFunction.Cos[index]);
                        if (indexCountCos % 2 == 0 && indexCountCos >= 2)
                        {
                            iPointList[indexCountCos - 1] = (iPointList[indexCountCos] + iPointList[indexCountCos - 2]) / 2;
                        }
                        qPointList.Add(source * CallaZa.BELTANIXDongleFunction.Sin[index]);
                        if (indexCountCos % 2 == 1 && indexCountCos >= 2)
                        {
                            qPointList[indexCountCos - 1] = (qPointList[indexCountCos] + qPointList[indexCountCos - 2]) / 2;
                        }
                        indexCountCos++;
                        index++;
                        if (index >= 4)
                            index = 0;
                    }
                    // waterfallY is rebuilt for each package; waterfallX is cleared only in STFT
                    // mode 1, where both axes receive one point per segment.
                    waterfallY.Clear();
                    if (CurrentBELTANIXDongle.SADongleParameter.FreqTime.STFTModeIndex == 1)
                    {
                        waterfallX.Clear();
                    }
                    // The spectrum buffer holds one row of displayPoints values per segment; with
                    // divider 4 there are 2 * 4 - 1 = 7 rows.
                    double[] spectrum = new double[(2 * CurrentBELTANIXDongle.SADongleParameter.FreqTime.divider - 1) * CurrentBELTANIXDongle.SADongleParameter.FreqTime.displayPoints];
                    double[] phaseLine = new double[CurrentBELTANIXDongle.SADongleParameter.FreqTime.displayPoints];
                    waterfallI.Clear();
                    waterfallQ.Clear();
                    points.Clear();
                    for (int segment = 0; segment < 2 * CurrentBELTANIXDongle.SADongleParameter.FreqTime.divider - 1; segment++)
                    {
                        Complex[] segmentMag = new Complex[CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints];
                        for (int i = 0; i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints; i++)
                            {
                                segmentMag[i] = new Complex(qPointList[i + segment * (CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2)] * CurrentBELTANIXDongle.SADongleParameter.FftFir.FftFirList[i], iPointList[i + segment * (CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2)] * CurrentBELTANIXDongle.SADongleParameter.FftFir.FftFirList[i]);
                            }
                        Complex[] _fftData = VSA2017.FFT_Formula(segmentMag, CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints);
                        if (CurrentBELTANIXDongle.SADongleParameter.FreqTime.STFTModeIndex == 0)
                        {
                            for (int i = 0; i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints; i++)
                            {
                                double mag = 20 * Math.Log10(_fftData[i].Magnitude);
                                int pos = 0;
                                // Bins below N/2 move to N/2 + i and the rest to i - N/2, which
                                // puts the zero-frequency bin in the middle; with N = 1024, bin 0
                                // lands at 512 and bin 600 at 88; only shifted bins in [startPos,
                                // endPos) are kept.
                                if (i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2)
                                {
                                    if (CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i >= CurrentBELTANIXDongle.SADongleParameter.FreqTime.startPos && CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i < CurrentBELTANIXDongle.SADongleParameter.FreqTime.endPos)
                                    {
                                        // pos is the shifted bin minus startPos inside this
                                        // segment's row; with displayPoints 400, startPos 312 and
                                        // segment 2, shifted bin 512 goes to 2 * 400 + 200 = 1000.
                                        pos = segment * CurrentBELTANIXDongle.SADongleParameter.FreqTime.displayPoints + CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i - CurrentBELTANIXDongle.SADongleParameter.FreqTime.startPos;
                                        // Calibration is the dB value minus AmplOffset minus
                                        // getCalData for the current HoppingFreq and package, plus
                                        // freqCaliValue read at the shifted bin index.
                                        spectrum[pos] = mag - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AmplOffset - CallaZa.BELTANIXDongleFunction.getCalData(CurrentBELTANIXDongle, HoppingFreq, packageIndex) + freqCaliValue[CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i];
                                    }
                                }
                                else
                                {
                                    if (i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 >= CurrentBELTANIXDongle.SADongleParameter.FreqTime.startPos && i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 < CurrentBELTANIXDongle.SADongleParameter.FreqTime.endPos)
                                    {
                                        pos = segment * CurrentBELTANIXDongle.SADongleParameter.FreqTime.displayPoints + i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 - CurrentBELTANIXDongle.SADongleParameter.FreqTime.startPos;
                                        spectrum[pos] = mag - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AmplOffset - CallaZa.BELTANIXDongleFunction.getCalData(CurrentBELTANIXDongle, HoppingFreq, packageIndex) + freqCaliValue[i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2];
                                    }
                                }
                            }
                        }
                        else if (CurrentBELTANIXDongle.SADongleParameter.FreqTime.STFTModeIndex == 1)
                        {
                            // x and y keep the complex value of the bin that lands at display
                            // position displayPoints / 2; only the branch for bins below N/2
                            // records them, and they stay 0 otherwise.
                            double x = 0, y = 0;
                            for (int i = 0; i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints; i++)
                            {
                                double mag = 20 * Math.Log10(_fftData[i].Magnitude);
                                int pos = 0;
                                if (i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2)
                                {
                                    if (CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i >= CurrentBELTANIXDongle.SADongleParameter.FreqTime.startPos && CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i < CurrentBELTANIXDongle.SADongleParameter.FreqTime.endPos)
                                    {
                                        pos = CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i - CurrentBELTANIXDongle.SADongleParameter.FreqTime.startPos;
                                        phaseLine[pos] = mag - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AmplOffset - CallaZa.BELTANIXDongleFunction.getCalData(CurrentBELTANIXDongle, HoppingFreq, packageIndex) + freqCaliValue[CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i];

                                        // phaseLine is shifted by 100 - Attn and then clipped at
                                        // 0; for Attn 30 a value of -75 becomes -75 - (30 - 100) =
                                        // -5 and is clipped to 0.
                                        phaseLine[pos] = phaseLine[pos] - (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn - 100);
                                        if (phaseLine[pos] < 0)
                                        {
                                            phaseLine[pos] = 0;
                                        }

                                        if (pos == CurrentBELTANIXDongle.SADongleParameter.FreqTime.displayPoints / 2)
                                        {
                                            x = _fftData[i].Real;
                                            y = _fftData[i].Imaginary;
                                        }
                                    }
                                }
                                else
                                {
                                    if (i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 >= CurrentBELTANIXDongle.SADongleParameter.FreqTime.startPos && i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 < CurrentBELTANIXDongle.SADongleParameter.FreqTime.endPos)
                                    {
                                        pos = i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 - CurrentBELTANIXDongle.SADongleParameter.FreqTime.startPos;
                                        phaseLine[pos] = mag - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AmplOffset - CallaZa.BELTANIXDongleFunction.getCalData(CurrentBELTANIXDongle, HoppingFreq, packageIndex) + freqCaliValue[i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2];

                                        phaseLine[pos] = phaseLine[pos] - (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn - 100);
                                        if (phaseLine[pos] < 0)
                                        {
                                            phaseLine[pos] = 0;
                                        }
                                    }
                                }
                            }

                            // Each segment adds one point, the centre bin scaled by phaseCoff, to
                            // points and to all four waterfall lists, so a package yields 2 *
                            // divider - 1 points.
                            double sourceX = x * CurrentBELTANIXDongle.SADongleParameter.FreqTime.phaseCoff;
                            double sourceY = y * CurrentBELTANIXDongle.SADongleParameter.FreqTime.phaseCoff;
                            points.Add(new PointD(sourceX, sourceY));
                            waterfallI.Add(sourceX);
                            waterfallQ.Add(sourceY);
                            waterfallX.Add(sourceX);
                            waterfallY.Add(sourceY);
                        }
                    }
                        // Mode 0 publishes the whole spectrum matrix into waterfallY in row order;
                        // mode 1 passes the collected points to ListAllGridPoints with 20 as its
                        // second argument.
                        if (CurrentBELTANIXDongle.SADongleParameter.FreqTime.STFTModeIndex == 0)
                        {
                            waterfallY.AddRange(spectrum.ToList());
                        }
                        else if (CurrentBELTANIXDongle.SADongleParameter.FreqTime.STFTModeIndex == 1)
                        {
                            ListAllGridPoints(points, 20);
                        }
                }
                else
                {
                    // The default mixer can filter rawX first; the filtered list replaces rawX
                    // itself, so anything later reading rawX sees the filtered data.
                    if (CurrentBELTANIXDongle.SADongleParameter.RawFir.FirEnable)
                    {
                        rawX = new FIR().Excute_FIR_Module(CurrentBELTANIXDongle.SADongleParameter.RawFir.FirList, rawX);
                    }
                    // div is the decimation factor from the clock divider: ClockDiv 8 gives 2,
                    // while ClockDiv 4 or less gives 1 or 0 and turns averaging off.
                    int div = CurrentBELTANIXDongle.Protocol.ClockDiv / 4;
                    double sum = 0, val = 0;
                    iPointList.Clear();
                    qPointList.Clear();
                    int indexCount = 0;
                    int index = 0;
                    for (int i = 0; i < rawX.Count; i++)
                    {
                        if (div > 1)
                        {
                            if (i % div == 0 && i != 0)
                            {
                                val = sum / div;
                                sum = rawX[i];
                            }
                            else
                            {
                                sum += rawX[i];
                                continue;
                            }
                        }
                        else
                        {
                            val = rawX[i];
                        }
                        iPointList.Add(val * CallaZa.BELTANIXDongleFunction.Cos[index]);
                        if (indexCount % 2 == 0 && indexCount >= 2)
                            iPointList[indexCount - 1] = (iPointList[indexCount] + iPointList[indexCount - 2]) / 2;
                        qPointList.Add(val * CallaZa.BELTANIXDongleFunction.Sin[index]);
                        if (indexCount % 2 == 1 && indexCount >= 2)
                            qPointList[indexCount - 1] = (qPointList[indexCount] + qPointList[indexCount - 2]) / 2;
                        indexCount++;
                        index++;
                        // index cycles 0..3 through the four-entry Cos and Sin tables, one step
                        // per emitted value rather than per raw sample.
                        if (index > 3)
                            index = 0;
                    }
                    // The last block is still in sum when the loop ends, so it is mixed here under
                    // the same fill-in rules; it is divided by div even if the block holds fewer
                    // samples.
                    if (div > 1)
                    {
                        val = sum / div;
                        iPointList.Add(val * CallaZa.BELTANIXDongleFunction.Cos[index]);
                        if (indexCount % 2 == 0 && indexCount >= 2)
                            iPointList[indexCount - 1] = (iPointList[indexCount] + iPointList[indexCount - 2]) / 2;
                        qPointList.Add(val * CallaZa.BELTANIXDongleFunction.Sin[index]);
                        if (indexCount % 2 == 1 && indexCount >= 2)
                            qPointList[indexCount - 1] = (qPointList[indexCount] + qPointList[indexCount - 2]) / 2;
                    }
                }

                if (CurrentBELTANIXDongle.SADongleParameter.ZeroSpan.IsZeroSpan)
                {
                    return;
                }
                else if (CurrentBELTANIXDongle.SADongleParameter.FreqTime.UseFreqTime)
                {
                    refreshChart = true;
                    return;
                }
                else if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 7 && CallaZa.Demodulation.demodRun)
                {
                    double srcLogI = 0, srcLogQ = 0;
                    int div = CurrentBELTANIXDongle.Protocol.ClockDiv;
                    int index = 0;
                    for (int i = 0; i < iPointList.Count; i++)
                    {
                        if (i >= div - 1)
                        {
                            srcLogI += iPointList[i];
                            srcLogQ += qPointList[i];
                            double tmpI = srcLogI / div;
                            double tmpQ = srcLogQ / div;
                            index = i - (div - 1);
                            srcLogI -= iPointList[index];
                            srcLogQ -= qPointList[index];
                            iPointList[index] = tmpI;
                            qPointList[index] = tmpQ;
                        }
                        else
                        {
                            srcLogI += iPointList[i];
                            srcLogQ += qPointList[i];
                        }
                    }
                    // The last div - 1 entries never head a full window and are removed; with 10
                    // samples and div 4 the averages sit at 0..6 and RemoveRange(7, 3) leaves 7
                    // entries.
                    iPointList.RemoveRange(index + 1, div - 1);
                    qPointList.RemoveRange(index + 1, div - 1);

                    // Combin above 1 averages non-overlapping groups of Combin values and compacts
                    // them to the front; with 10 values and Combin 3 three averages remain and the
                    // tenth value is dropped.
                    if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Combin > 1)
                    {
                        List<double> SrcLogIForCombin = new List<double>();
                        List<double> SrcLogQForCombin = new List<double>();
                        int cgCount = 0;
                        for (int i = 0; i < iPointList.Count; i++)
                        {
                            SrcLogIForCombin.Add(iPointList[i]);
                            SrcLogQForCombin.Add(qPointList[i]);
                            if (SrcLogIForCombin.Count >= CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Combin)
                            {
                                iPointList[cgCount] = SrcLogIForCombin.Average();
                                qPointList[cgCount] = SrcLogQForCombin.Average();
                                cgCount++;
                                SrcLogIForCombin.Clear();
                                SrcLogQForCombin.Clear();
                            }
                        }
                        iPointList.RemoveRange(cgCount, iPointList.Count - cgCount);
                        qPointList.RemoveRange(cgCount, qPointList.Count - cgCount);
                    }

                    // The demodulation FIR replaces both lists with the lists returned by
                    // Excute_FIR_Module, so later steps read the filtered data.
                    if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.FirEnable)
                    {
                        qPointList = new FIR().Excute_FIR_Module(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.FirList, qPointList);
                        iPointList = new FIR().Excute_FIR_Module(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.FirList, iPointList);
                    }

                    if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.demodMode == 1)
                    {
                        // demodMode 1 lets dealWithIQ fill the reduce lists and return r, which is
                        // passed with all five items of dealPhase's tuple to getEyeLines when
                        // series 3 is active.
                        int r = CallaZa.Demodulation.dealWithIQ(iPointList, qPointList, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Symbol, iPointReduceList, qPointReduceList);
                        var tuple = CallaZa.Demodulation.dealPhase(iPointReduceList, qPointReduceList, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.featureValue, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.featurePoints, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ComparePhase,
                                      CurrentBELTANIXDongle.SADongleParameter.SADemodulation.K1, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.K2, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.K3, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.offsetCount,
                                      CurrentBELTANIXDongle.SADongleParameter.SADemodulation.abandonCount, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.displayPoint, iPointPhaseList, qPointPhaseList, saveRaw, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.evmOfModule, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.evmOfPhase);
                        if (DemodulationSeriesActiveFlag[3])
                        {
                            CallaZa.Demodulation.getEyeLines(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeCount, iPointList, qPointList, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Symbol, r, tuple.Item1, tuple.Item2, tuple.Item3, tuple.Item4, tuple.Item5, iEyeDic, qEyeDic, saveRaw);
                        }
                    }
                    else if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.demodMode == 0)
                    {
                        // demodMode 0 passes the getBasicParaByDigtal result to dealWithIQByDigtal
                        // with half of Symbol, displayPointByDigtal + 1 and three flags taken from
                        // ChartIndex values 4, 0 or 1, and 2.
                        var res = CallaZa.Demodulation.getBasicParaByDigtal(iPointList, qPointList, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Symbol);
                        CallaZa.Demodulation.dealWithIQByDigtal(res, iPointList, qPointList, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Symbol, iPointReduceList, qPointReduceList, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Symbol/2, iPointPhaseList, qPointPhaseList, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.evmOfModule,
                            CurrentBELTANIXDongle.SADongleParameter.SADemodulation.evmOfPhase,fmValue,fmY,fmSpValue, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.displayPointByDigtal + 1, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Clock, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Combin,
                            CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 4, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 0 || CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 1,
                            CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 2, phaseTree, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.phaseTreeCount);
                        if (DemodulationSeriesActiveFlag[3])
                        {
                            CallaZa.Demodulation.getEyeLines(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeCount, iPointReduceList, qPointReduceList, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Symbol,iEyeDic, qEyeDic);
                        }
                    }
                    // BeginInvoke queues the demodulation chart refresh on the form's UI thread
                    // and returns at once, and the method ends here without the spectrum path.
                    this.BeginInvoke(new RefreshConstellationChartInvoke(refreshDemodulationChart));
                    return;
                }

                if (CurrentBELTANIXDongle.SADongleParameter.Scope.ScopeMode)
                {
                    // Scope mode hands the raw samples, without DC removed, and the iLo and qLo
                    // fields to SAAnalogDemodulationProcession and stores its result in slot 0.
                    DataSequence[0] = CallaZa.BELTANIXDongleFunction.SAAnalogDemodulationProcession(CurrentBELTANIXDongle, rawData, iLo, qLo);
                    this.BeginInvoke(new RefreshConstellationChartInvoke(RefreshScopeChart));
                    return;
                }

                // For Group other than 1 the spectrum uses groupI and groupQ built from averages
                // of CombinePoint consecutive raw samples instead of iPointList and qPointList.
                System.Collections.Generic.List<double> GroupTempData = new System.Collections.Generic.List<double>();
                if (CurrentBELTANIXDongle.Protocol.Group != 1)
                {
                    // This produces FFTCaculationPoints averages and reads rawData up to index
                    // FFTCaculationPoints * CombinePoint - 1; with 1024 points and CombinePoint 4
                    // rawData needs 4096 samples.
                    for (int i = 0; i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints; i++)
                    {
                        double tmp = 0;
                        for (int k = 0; k < CurrentBELTANIXDongle.SADongleParameter.CombinePoint; k++)
                        {
                            tmp += rawData[i * CurrentBELTANIXDongle.SADongleParameter.CombinePoint + k];
                        }
                        GroupTempData.Add(tmp / CurrentBELTANIXDongle.SADongleParameter.CombinePoint);
                    }

                    // In DCMode the group averages are mixed with the cosValues tables without
                    // removing DC and rounded by Convert.ToInt64; otherwise DC is subtracted and
                    // the four-entry Cos and Sin tables are used unrounded.
                    if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.DCMode)
                    {
                        {
                            int indexCountCos = 0;
                            int indexCos = 0;

                            groupI.Clear();
                            groupQ.Clear();

                            for (int i = 0; i < GroupTempData.Count; i++)
                            {
                                groupI.Add(Convert.ToInt64(GroupTempData[i] * CallaZa.BELTANIXDongleFunction.cosValues[indexCos]));
                                if (indexCountCos % 2 == 0 && indexCountCos >= 2)
                                    groupI[indexCountCos - 1] = (groupI[indexCountCos] + groupI[indexCountCos - 2]) / 2;
                                groupQ.Add(Convert.ToInt64(GroupTempData[i] * CallaZa.BELTANIXDongleFunction.sinValues[indexCos]));
                                if (indexCountCos % 2 == 1 && indexCountCos >= 2)
                                    groupQ[indexCountCos - 1] = (groupQ[indexCountCos] + groupQ[indexCountCos - 2]) / 2;
                                indexCountCos++;
                                indexCos++;
                                if (indexCos >= CallaZa.BELTANIXDongleFunction.cosValues.Count)
                                    indexCos = 0;
                            }

                        }
                    }
                    else
                    {
                        int indexCount = 0;
                        int index = 0;

                        groupI.Clear();
                        groupQ.Clear();

                        for (int i = 0; i < GroupTempData.Count; i++)
                        {
                            double source = GroupTempData[i] - CurrentBELTANIXDongle.SADongleParameter.DC;
                            groupI.Add(source * CallaZa.BELTANIXDongleFunction.Cos[index]);
                            if (indexCount % 2 == 0 && indexCount >= 2)
                            {
                                groupI[indexCount - 1] = (groupI[indexCount] + groupI[indexCount - 2]) / 2;
                            }
                            groupQ.Add(source * CallaZa.BELTANIXDongleFunction.Sin[index]);
                            if (indexCount % 2 == 1 && indexCount >= 2)
                            {
                                groupQ[indexCount - 1] = (groupQ[indexCount] + groupQ[indexCount - 2]) / 2;
                            }
                            indexCount++;
                            index++;
                            if (index > 3)
                                index = 0;
                        }
                    }
                }

                // With Group 1 the FIR reads iPointList and qPointList and writes groupI and
                // groupQ, so whenever the FIR is on, the FFT input below comes from the group
                // lists.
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

                int j = 0;
                Complex[] FFT_Mag = new Complex[CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints];

                try
                {
                    for (int i = 0; i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints; i++)
                    {
                        if (CurrentBELTANIXDongle.SADongleParameter.Fir.FirEnable)
                        {
                            FFT_Mag[i] = new Complex(groupQ[i] * CurrentBELTANIXDongle.SADongleParameter.FftFir.FftFirList[i], groupI[i] * CurrentBELTANIXDongle.SADongleParameter.FftFir.FftFirList[i]);
                        }
                        else
                        {
                            if (CurrentBELTANIXDongle.Protocol.Group == 1)
                            {
                                FFT_Mag[i] = new Complex(qPointList[i] * CurrentBELTANIXDongle.SADongleParameter.FftFir.FftFirList[i], iPointList[i] * CurrentBELTANIXDongle.SADongleParameter.FftFir.FftFirList[i]);
                            }
                            else
                                FFT_Mag[i] = new Complex(groupQ[i] * CurrentBELTANIXDongle.SADongleParameter.FftFir.FftFirList[i], groupI[i] * CurrentBELTANIXDongle.SADongleParameter.FftFir.FftFirList[i]);
                        }
                    }

                    Complex[] _fftData = VSA2017.FFT_Formula(FFT_Mag, CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints);
                    // When outputEnable is set, every magnitude of this FFT is written, one per
                    // line, to fft.txt in the master folder, replacing any earlier file of that
                    // name.
                    if (outputEnable)
                    {
                        StreamWriter sw = new StreamWriter(SystemFolder.FoldersOperation.MasterFolderPath + "/fft.txt");
                        for (int i = 0; i < _fftData.Count(); i++)
                        {
                            sw.WriteLine(_fftData[i].Magnitude);
                        }
                        sw.Close();
                    }


                    // Above the low-low threshold, log sweep alternates packages between slots 0
                    // and 1 and merges each pair; at or below it, every package lands in slot 0
                    // and is resampled straight into slot 2.
                    if (CurrentBELTANIXDongle.SADongleParameter.LogSweep.UseLogSweep)
                    {
                        if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq > CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.LowLowBandFreqThreshold)
                        {
                            for (int i = 0; i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints; i++)
                            {
                                j = i;
                                double resValue = _fftData[j].Magnitude;
                                // In mode 7 0.1 is added before the logarithm, so a zero bin gives
                                // 20 * log10(0.1) = -20 instead of negative infinity.
                                if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 7)
                                {
                                    resValue += 0.1;
                                }
                                double dv = 20 * Math.Log10(resValue);

                                if (i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2)
                                {
                                    // Bins are moved to the swapped half as above, calibrated,
                                    // offset by AdditionalValueForUnit and stored in slot
                                    // packageIndex % 2.
                                    DataSequence[packageIndex % 2][CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i] = dv - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AmplOffset - CallaZa.BELTANIXDongleFunction.getCalData(CurrentBELTANIXDongle, HoppingFreq, packageIndex) + freqCaliValue[CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i] + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AdditionalValueForUnit;
                                }
                                else
                                    DataSequence[packageIndex % 2][i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2] = dv - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AmplOffset - CallaZa.BELTANIXDongleFunction.getCalData(CurrentBELTANIXDongle, HoppingFreq, packageIndex) + freqCaliValue[i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2] + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AdditionalValueForUnit;

                            }

                            // A pair is merged when its second, odd package arrives, except the
                            // first pair, packages 0 and 1, which is not merged.
                            if (packageIndex % 2 == 1 && packageIndex / 2 > 0)
                            {
                                // step is the hop width divided by EndStep and scaled by
                                // IntervalPoints: above 0.5 it is rounded into a stride through
                                // the source bins, otherwise 1 / step is rounded into a repeat
                                // count; step 2.4 reads every second bin, step 0.25 writes each
                                // value four times.
                                double step = (CurrentBELTANIXDongle.SADongleParameter.LogSweep.hopping[packageIndex / 2] - CurrentBELTANIXDongle.SADongleParameter.LogSweep.hopping[packageIndex / 2 - 1]) / CurrentBELTANIXDongle.SADongleParameter.LogSweep.EndStep * CurrentBELTANIXDongle.SADongleParameter.LogSweep.IntervalPoints;
                                int forValue1 = 1;
                                int forValue2 = 1;
                                if (step > 0.5)
                                {
                                    forValue1 = Convert.ToInt32(Math.Round(step));
                                }
                                else
                                {
                                    forValue2 = Convert.ToInt32(Math.Round(1 / step));
                                }
                                // Pair k = packageIndex / 2 writes from (k - 1) *
                                // PointsOfEveryFrame, so pair 1 fills the first frame of slot 2.
                                PointCurrentPosition = (packageIndex / 2 - 1) * CurrentBELTANIXDongle.SADongleParameter.LogSweep.PointsOfEveryFrame;
                                Console.WriteLine("pos:" + PointCurrentPosition);
                                int pointNumber = 0;
                                bool breakFor1 = false;

                                for (int i = CurrentBELTANIXDongle.SADongleParameter.LogSweep.StartPosition; i < CurrentBELTANIXDongle.SADongleParameter.LogSweep.StartPosition + CurrentBELTANIXDongle.SADongleParameter.LogSweep.Points; i++)
                                {
                                    double tmp = 0;
                                    // Bin i of slot 0 is paired with the mirrored bin
                                    // StartPosition + Points - (i - StartPosition) of slot 1, so
                                    // the first bin meets the bin Points above StartPosition and
                                    // the last meets StartPosition + 1; a difference above
                                    // CompareValue keeps the lower value, otherwise their mean.
                                    if (Math.Abs(DataSequence[0][i] - DataSequence[1][CurrentBELTANIXDongle.SADongleParameter.LogSweep.StartPosition + CurrentBELTANIXDongle.SADongleParameter.LogSweep.Points - (i - CurrentBELTANIXDongle.SADongleParameter.LogSweep.StartPosition)]) > CurrentBELTANIXDongle.SADongleParameter.LogSweep.CompareValue)
                                    {
                                        tmp = Math.Min(DataSequence[0][i], DataSequence[1][CurrentBELTANIXDongle.SADongleParameter.LogSweep.StartPosition + CurrentBELTANIXDongle.SADongleParameter.LogSweep.Points - (i - CurrentBELTANIXDongle.SADongleParameter.LogSweep.StartPosition)]);
                                    }
                                    else
                                    {
                                        tmp = (DataSequence[0][i] + DataSequence[1][CurrentBELTANIXDongle.SADongleParameter.LogSweep.StartPosition + CurrentBELTANIXDongle.SADongleParameter.LogSweep.Points - (i - CurrentBELTANIXDongle.SADongleParameter.LogSweep.StartPosition)]) / 2;
                                    }
                                    // Writing stops after exactly PointsOfEveryFrame values, so
                                    // one pair never spills into the next frame of slot 2.
                                    for (int k = 0; k < forValue2; k++)
                                    {
                                        DataSequence[2][PointCurrentPosition++] = tmp;
                                        pointNumber++;
                                        if (pointNumber >= CurrentBELTANIXDongle.SADongleParameter.LogSweep.PointsOfEveryFrame)
                                        {
                                            breakFor1 = true;
                                            break;
                                        }
                                    }
                                    if (breakFor1)
                                    {
                                        break;
                                    }
                                    // Together with the loop's own i++, this advances i by
                                    // forValue1 source bins.
                                    i += forValue1 - 1;
                                }
                                refreshChart = true;
                            }
                        }
                        else
                        {

                            // In the low band every package goes to slot 0, and each calibrated
                            // value is also added to SumValue and Count, which later give
                            // llbandThreshold.
                            for (int i = 0; i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints; i++)
                            {
                                j = i;
                                double resValue = _fftData[j].Magnitude;
                                if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 7)
                                {
                                    resValue += 0.1;
                                }
                                double dv = 20 * Math.Log10(resValue);
                                double calibratedValue = 0;
                                if (i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2)
                                {
                                    calibratedValue = dv - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AmplOffset - CallaZa.BELTANIXDongleFunction.getCalData(CurrentBELTANIXDongle, HoppingFreq, packageIndex) + freqCaliValue[CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i] + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AdditionalValueForUnit;
                                    DataSequence[0][CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i] = calibratedValue;
                                }
                                else
                                {
                                    calibratedValue = dv - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AmplOffset - CallaZa.BELTANIXDongleFunction.getCalData(CurrentBELTANIXDongle, HoppingFreq, packageIndex) + freqCaliValue[i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2] + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AdditionalValueForUnit;
                                    DataSequence[0][i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2] = calibratedValue;
                                }
                                CurrentBELTANIXDongle.SADongleParameter.LogSweep.SumValue += calibratedValue;
                                CurrentBELTANIXDongle.SADongleParameter.LogSweep.Count++;
                            }
                            if (packageIndex > 0)
                            {
                                // Package p writes frame p - 1 of slot 2 from samplePoints[p] bins
                                // centred on the middle bin; with 1024 points and value 200 the
                                // bins run from 412 to 612 inclusive.
                                PointCurrentPosition = (packageIndex - 1) * CurrentBELTANIXDongle.SADongleParameter.LogSweep.PointsOfEveryFrame;
                                Console.WriteLine("pos:" + PointCurrentPosition);
                                int value = CurrentBELTANIXDongle.SADongleParameter.LogSweep.samplePoints[packageIndex];
                                int start = CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 - value / 2;
                                int end = start + value;
                                int intervalCount = 1;
                                int forValue = 1;

                                // More bins than frame points are reduced by blocks of
                                // intervalCount bins, fewer are stretched by writing each value
                                // forValue times: value 2000 with 500 frame points gives blocks of
                                // 4, value 250 gives each value twice.
                                if (value > CurrentBELTANIXDongle.SADongleParameter.LogSweep.PointsOfEveryFrame)
                                {
                                    intervalCount = Convert.ToInt32(Math.Round(Convert.ToDouble(value) / CurrentBELTANIXDongle.SADongleParameter.LogSweep.PointsOfEveryFrame));
                                }
                                else
                                {
                                    forValue = Convert.ToInt32(Math.Round(Convert.ToDouble(CurrentBELTANIXDongle.SADongleParameter.LogSweep.PointsOfEveryFrame) / value));
                                }
                                int pointNumber = 0;
                                bool breakFor = false;

                                double tmp = 0, peak = 0;
                                // tmp2 starts far below any dB value, so the first comparison
                                // adopts the first bin as the block maximum.
                                double tmp2 = -100000, peak2 = 0;
                                double last = 0;
                                for (int i = start; i <= end; i++)
                                {
                                    // A block is emitted when the next one begins, at each
                                    // multiple of intervalCount past start; the current bin then
                                    // seeds both the sum and the maximum of the new block, and a
                                    // block still open when the loop ends is not emitted.
                                    if ((i - start) % intervalCount == 0 && i != start)
                                    {
                                        peak2 = tmp / intervalCount;
                                        // The block mean is used while no threshold exists or
                                        // while it lies more than 30 below llbandThreshold,
                                        // otherwise the block maximum; with threshold -60 a mean
                                        // of -95 is kept, while a mean of -85 gives way to the
                                        // block's peak.
                                        if (llbandThreshold == 0 || (peak2 + 30) < llbandThreshold)
                                            peak = peak2;
                                        else
                                            peak = tmp2;
                                        tmp = DataSequence[0][i];
                                        tmp2 = DataSequence[0][i];
                                    }
                                    else
                                    {
                                        tmp += DataSequence[0][i];
                                        tmp2 = Math.Max(tmp2, DataSequence[0][i]);
                                        continue;
                                    }

                                    last = peak;
                                    for (int k = 0; k < forValue; k++)
                                    {
                                        DataSequence[2][PointCurrentPosition++] = peak;
                                        pointNumber++;
                                        if (pointNumber >= CurrentBELTANIXDongle.SADongleParameter.LogSweep.PointsOfEveryFrame)
                                        {
                                            breakFor = true;
                                            break;
                                        }
                                    }
                                    if (breakFor)
                                    {
                                        break;
                                    }
                                }
                                // If the bins run out before the frame is full, the rest is padded
                                // with the last emitted value, so each frame receives
                                // PointsOfEveryFrame entries.
                                if (pointNumber < CurrentBELTANIXDongle.SADongleParameter.LogSweep.PointsOfEveryFrame)
                                {
                                    for (int i = 0; i < CurrentBELTANIXDongle.SADongleParameter.LogSweep.PointsOfEveryFrame - pointNumber; i++)
                                    {
                                        DataSequence[2][PointCurrentPosition++] = last;
                                    }
                                }
                                refreshChart = true;

                            }
                            else
                            {
                                // Package 0 closes a sweep: except on the very first pass, the
                                // mean of everything accumulated since the last reset, the
                                // previous sweep's later packages plus this package, becomes
                                // llbandThreshold, and the sums are then cleared.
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
                        // Hopping stores packages alternately in slots 0 and 1 without the mode-7
                        // floor and, on each odd package, merges the pair into slot 2 at
                        // (packageIndex / 2) * Points, so pair 0 fills positions 0 to Points - 1.
                        for (int i = 0; i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints; i++)
                        {
                            j = i;
                            double resValue = _fftData[j].Magnitude;
                            double dv = 20 * Math.Log10(resValue);
                            if (i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2)
                            {
                                DataSequence[packageIndex % 2][CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i] = dv - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AmplOffset - CallaZa.BELTANIXDongleFunction.getCalData(CurrentBELTANIXDongle, HoppingFreq, packageIndex) + freqCaliValue[CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i] + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AdditionalValueForUnit;
                            }
                            else
                                DataSequence[packageIndex % 2][i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2] = dv - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AmplOffset - CallaZa.BELTANIXDongleFunction.getCalData(CurrentBELTANIXDongle, HoppingFreq, packageIndex) + freqCaliValue[i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2] + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AdditionalValueForUnit;
                        }

                        if (packageIndex % 2 == 1)
                        {
                            PointCurrentPosition = packageIndex / 2 * CurrentBELTANIXDongle.SADongleParameter.Hopping.Points;
                            Console.WriteLine("pos:" + PointCurrentPosition);
                            bool breakFor = false;
                            for (int i = CurrentBELTANIXDongle.SADongleParameter.Hopping.StartPosition; i < CurrentBELTANIXDongle.SADongleParameter.Hopping.StartPosition + CurrentBELTANIXDongle.SADongleParameter.Hopping.Points; i++)
                            {
                                // Same mirrored pairing as the log sweep merge: a difference above
                                // CompareValue keeps the lower value, otherwise their mean is
                                // written.
                                if (Math.Abs(DataSequence[0][i] - DataSequence[1][CurrentBELTANIXDongle.SADongleParameter.Hopping.StartPosition + CurrentBELTANIXDongle.SADongleParameter.Hopping.Points - (i - CurrentBELTANIXDongle.SADongleParameter.Hopping.StartPosition)]) > CurrentBELTANIXDongle.SADongleParameter.Hopping.CompareValue)
                                {
                                    DataSequence[2][PointCurrentPosition++] = Math.Min(DataSequence[0][i], DataSequence[1][CurrentBELTANIXDongle.SADongleParameter.Hopping.StartPosition + CurrentBELTANIXDongle.SADongleParameter.Hopping.Points - (i - CurrentBELTANIXDongle.SADongleParameter.Hopping.StartPosition)]);
                                }
                                else
                                {
                                    DataSequence[2][PointCurrentPosition++] = (DataSequence[0][i] + DataSequence[1][CurrentBELTANIXDongle.SADongleParameter.Hopping.StartPosition + CurrentBELTANIXDongle.SADongleParameter.Hopping.Points - (i - CurrentBELTANIXDongle.SADongleParameter.Hopping.StartPosition)]) / 2;
                                }
                                if (breakFor)
                                {
                                    break;
                                }
                            }
                            refreshChart = true;
                        }
                    }
                    else
                    {

                        // Without log sweep or hopping, the same alternate-and-merge scheme runs
                        // with the SweepTwoToOne settings, and here the mode-7 floor applies.
                        for (int i = 0; i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints; i++)
                        {
                            j = i;
                            double resValue = _fftData[j].Magnitude;
                            if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 7)
                            {
                                resValue += 0.1;
                            }
                            double dv = 20 * Math.Log10(resValue);

                            if (i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2)
                            {
                                DataSequence[packageIndex % 2][CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i] = dv - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AmplOffset - CallaZa.BELTANIXDongleFunction.getCalData(CurrentBELTANIXDongle, HoppingFreq, packageIndex) + freqCaliValue[CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2 + i] + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AdditionalValueForUnit;
                            }
                            else
                                DataSequence[packageIndex % 2][i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2] = dv - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AmplOffset - CallaZa.BELTANIXDongleFunction.getCalData(CurrentBELTANIXDongle, HoppingFreq, packageIndex) + freqCaliValue[i - CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints / 2] + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AdditionalValueForUnit;
                        }

                        if (packageIndex % 2 == 1)
                        {
                            PointCurrentPosition = packageIndex / 2 * CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.Points;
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

                    // data_input picks slot 0 as the source trace for the display functions below.
                    int data_input = 0;
                    bool if_chart = true;

                    if (if_chart)
                    {
                        // The per-bin pass runs only when density (1), averaging (3), max hold
                        // (4), waterfall (8) or a valid limit line with flag 2 is active, as the
                        // flags are used in the loop.
                        if (SpectralAnalysisNormalSeriesActiveFlag[1] || SpectralAnalysisNormalSeriesActiveFlag[3] || SpectralAnalysisNormalSeriesActiveFlag[4] || SpectralAnalysisNormalSeriesActiveFlag[8] || (SpectrumAnalyzer.LimitLine.LimitLineFunction.IsLimitLineValid(SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines) && SpectralAnalysisNormalSeriesActiveFlag[2]))
                        {
                            List<double> tempAver = new List<double>();
                            // tempAver starts as the list already stored for the current ring
                            // slot, so writing into it changes the dictionary entry in place; for
                            // a new slot it is a fresh list added after the loop.
                            if (SpectralAnalysisNormalSeriesActiveFlag[3] && dicAverageArray.ContainsKey(averageDPTR))
                            {
                                tempAver = dicAverageArray[averageDPTR];
                            }
                            // SeriesArraySize sets how many bins of slot 0 are processed, so
                            // DataSequence[0] must be at least that long.
                            for (int data_num = 0; data_num < CurrentBELTANIXDongle.SADongleParameter.Figure.SeriesArraySize; data_num++)
                            {
                                if (SpectralAnalysisNormalSeriesActiveFlag[4])
                                {
                                    double tmpValue = DataSequence[data_input][data_num];
                                    // With density on, max hold compares values shifted by 100 -
                                    // Attn, the same shift applied further down to the average
                                    // and, with flag 2, to the trace; maxData grows on first use.
                                    if (SpectralAnalysisNormalSeriesActiveFlag[1])
                                    {
                                        tmpValue += 100 - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn;
                                    }
                                    if (maxData.Count <= data_num)
                                    {
                                        maxData.Add(tmpValue);
                                    }
                                    else
                                    {
                                        maxData[data_num] = Math.Max(tmpValue, maxData[data_num]);
                                    }
                                }

                                if (SpectralAnalysisNormalSeriesActiveFlag[3])
                                {
                                    if (tempAver.Count <= data_num)
                                    {
                                        tempAver.Add(DataSequence[data_input][data_num]);
                                    }
                                    else
                                    {
                                        tempAver[data_num] = DataSequence[data_input][data_num];
                                    }

                                    // The mean covers every ring slot 0..15 that currently exists;
                                    // on a new slot's first pass this package's value is not yet
                                    // in the dictionary and so not in the mean.
                                    double temAvg = 0;
                                    int cntAvg = 0;
                                    for (int i = 0; i < 16; i++)
                                    {
                                        List<double> tmpAver = new List<double>();
                                        if (dicAverageArray.ContainsKey(i))
                                        {
                                            tmpAver = dicAverageArray[i];
                                            temAvg += tmpAver[data_num];
                                            cntAvg++;
                                        }
                                    }
                                    double avg = temAvg / cntAvg;
                                    if (aveData.Count <= data_num)
                                    {
                                        aveData.Add(avg);
                                    }
                                    else
                                    {
                                        aveData[data_num] = avg;
                                    }
                                }

                                // Limit lines are checked only between the figure's start and end
                                // positions; each non-empty result replaces
                                // LimitLineFailInfoString, so the text of the last failing bin
                                // remains.
                                if ((SpectrumAnalyzer.LimitLine.LimitLineFunction.IsLimitLineValid(SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines) && SpectralAnalysisNormalSeriesActiveFlag[2]) &&
                                (CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition <= data_num && CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition >= data_num))
                                {
                                    string Ret = Get_LimitLine_Result_String(DataSequence[data_input][data_num], data_num, SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines);
                                    if (Ret != string.Empty)
                                        LimitLineFailInfoString = Ret;
                                }

                                if (SpectralAnalysisNormalSeriesActiveFlag[1] && (data_num >= CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition) && (data_num <= CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition))
                                {
                                    // Density gets the value minus Attn and a zero-based index
                                    // within the figure range; the width is EndPosition -
                                    // StartPosition + 1 as UInt16, so positions 100..499 give 400.
                                    SpectrumAnalyzer.Density.DensityFunction.Make_yDensity(DataSequence[data_input][data_num] - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn, data_num - CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition, Convert.ToUInt16(CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition - CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition + 1), CurrentBELTANIXDongle.SADongleParameter.densityCoff);
                                    if (SpectralAnalysisNormalSeriesActiveFlag[2])
                                    {
                                        // The 100 - Attn shift comes after the density call, so
                                        // density sees the unshifted value; for Attn 30 a bin of
                                        // -80 becomes -10.
                                        DataSequence[data_input][data_num] += 100 - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn;
                                    }
                                    if (SpectralAnalysisNormalSeriesActiveFlag[3])
                                    {
                                        aveData[data_num] += 100 - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn;
                                    }
                                }

                                if (SpectralAnalysisNormalSeriesActiveFlag[8] && (data_num >= CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition) && (data_num <= CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition))
                                {
                                    SpectrumAnalyzer.Waterfall.WaterfallFunction.Make_yWaterfall((DataSequence[data_input][data_num] - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn), data_num - CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition, Convert.ToUInt16(CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition - CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition + 1));
                                }

                            }

                            // The waterfall index moves on once per package, after all bins of
                            // this package are written.
                            if (SpectralAnalysisNormalSeriesActiveFlag[8])
                            {
                                SpectrumAnalyzer.Waterfall.WaterfallFunction.Update_CurrentWaterfallIndex();

                            }

                            // The edited tempAver is stored for the current slot and averageDPTR
                            // moves on, wrapping after 15, so at most 16 traces enter the average.
                            if (SpectralAnalysisNormalSeriesActiveFlag[3])
                            {
                                if (dicAverageArray.ContainsKey(averageDPTR))
                                {
                                    dicAverageArray[averageDPTR] = tempAver;
                                }
                                else
                                {
                                    dicAverageArray.Add(averageDPTR, tempAver);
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
                catch (Exception e1)
                {
                }

                // In ATE mode each package is counted; from ateInorCountMax on, the peak of slot 0
                // goes to SAATE.sum, and at ateCountMax the calibration is computed, the count
                // reset and either the next frequency is set and sent or the calibration is saved
                // under the dongle's serial number and ATE ends.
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

                // The frequency correction runs once per trigger in mode 7: triggerFreq is cleared
                // first, a pending correctFreq turns demodRun on, and SendCommand is called at the
                // end even if neither demodMode matches.
                if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 7 && CallaZa.Demodulation.triggerFreq)
                {
                    CallaZa.Demodulation.triggerFreq = false;
                    if (CallaZa.Demodulation.correctFreq)
                    {
                        CallaZa.Demodulation.correctFreq = false;
                        CallaZa.Demodulation.demodRun = true;
                    }
                    if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.demodMode == 0)
                    {
                        // When isThisMode rejects DataRateByFreq and MovingAvg is non-zero, the
                        // offset is estimated from zero crossings of the smoothed raw signal.
                        if (!CallaZa.Demodulation.isThisMode(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.DataRateByFreq))
                        {
                            if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.MovingAvg != 0)
                            {
                                double avg = 0;
                                int interval = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.MovingAvg;
                                int index = 0;
                                List<double> realTime = new List<double>();

                                // Moving average of rawData minus DC over MovingAvg samples;
                                // realTime ends up with rawData.Count - MovingAvg + 1 values.
                                for (int i = 0; i < rawData.Count; i++)
                                {
                                    if (i >= interval - 1)
                                    {
                                        avg += rawData[i] - CurrentBELTANIXDongle.SADongleParameter.DC;
                                        double averageRealTime = avg / interval;
                                        index = i - (interval - 1);
                                        avg -= rawData[index] - CurrentBELTANIXDongle.SADongleParameter.DC;
                                        realTime.Add(averageRealTime);
                                    }
                                    else
                                        avg += rawData[i] - CurrentBELTANIXDongle.SADongleParameter.DC;
                                }

                                List<int> changeIndex = new List<int>();
                                // A crossing is recorded at i whenever the sign changes between i
                                // - 1 and i; reaching exactly zero from either side also counts.
                                for (int i = 1; i < realTime.Count; i++)
                                {
                                    if (realTime[i - 1] > 0 && realTime[i] <= 0 || realTime[i - 1] < 0 && realTime[i] >= 0)
                                    {
                                        changeIndex.Add(i);
                                    }
                                }

                                // Two crossings make one cycle, so tmp is the cycle count and tmp2
                                // the samples per cycle over the crossing span; 8 crossings
                                // spanning indices 1..20 give tmp = 4 and tmp2 = 20 / 4 = 5.
                                double tmp = Convert.ToDouble(changeIndex.Count) / 2;
                                double tmp2 = (changeIndex[changeIndex.Count - 1] - changeIndex[0] + 1) / tmp;
                                // The measured rate 1 / tmp2 is compared with the expected 1 /
                                // ClockDiv and scaled by ClockFreq: ClockFreq 1000, ClockDiv 4 and
                                // tmp2 5 give 1000 * (0.2 - 0.25) = -50, so CenterFreq moves by
                                // -50 * 1000 = -50000.
                                double offset = CurrentBELTANIXDongle.Protocol.ClockFreq * (1 / tmp2 - 1 / Convert.ToDouble(CurrentBELTANIXDongle.Protocol.ClockDiv));
                                CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq = Convert.ToUInt64(CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq + offset * 1000);
                            }
                        }
                        else
                        {
                            // Otherwise getFreqOffset works on the slot-0 spectrum between the
                            // figure positions, with Decrease, the FFT size and ClockFreq * 4 /
                            // ClockDiv, and its result also moves CenterFreq times 1000.
                            var x = CallaZa.Demodulation.getFreqOffset(DataSequence[0], CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition,
                                                                    CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition,
                                                                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Decrease, CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints,
                                                                    CurrentBELTANIXDongle.Protocol.ClockFreq * 4 / CurrentBELTANIXDongle.Protocol.ClockDiv);
                            CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq = Convert.ToUInt64(CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq + x * 1000);
                        }
                    }
                    else if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.demodMode == 1)
                    {
                        if (!CallaZa.Demodulation.isThisMode(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.DataRate))
                        {

                            if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.FirEnable)
                            {
                                qPointList = new FIR().Excute_FIR_Module(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.FirList, qPointList);
                                iPointList = new FIR().Excute_FIR_Module(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.FirList, iPointList);
                            }
                            double Limit = 5000;
                            List<double> tempFreq = new List<double>();
                            List<double> tempFreqData = new List<double>();
                            for (int i = 1; i < iPointList.Count; i++)
                            {
                                // For the complex sample Q + jI used by the FFT, cross product
                                // over dot product of consecutive samples is the tangent of the
                                // phase step, close to the step itself when it is small, and
                                // ClockFreq / (2 * PI) turns it into a frequency.
                                tempFreq.Add(CurrentBELTANIXDongle.Protocol.ClockFreq * ((iPointList[i] * qPointList[i - 1] - iPointList[i - 1] * qPointList[i])
                                                                / (iPointList[i] * iPointList[i - 1] + qPointList[i] * qPointList[i - 1]))
                                                                / (2 * Math.PI));
                                // Estimates with magnitude 5000 or more are left out of
                                // tempFreqData and so out of the average.
                                if (Math.Abs(tempFreq[tempFreq.Count - 1]) < Limit)
                                {
                                    tempFreqData.Add(tempFreq[tempFreq.Count - 1]);
                                }
                            }
                            double tempAvg = tempFreqData.Average();
                            Dictionary<double, List<double>> dicFreqDataSrc = new Dictionary<double, List<double>>();
                            List<double> fitFreq = new List<double>();
                            double desireValue = 0;
                            // Twenty-one candidates run from tempAvg + 100 down to tempAvg - 100
                            // in steps of 10; i = 0 gives tempAvg itself, kept as desireValue.
                            for (int i = -10; i <= 10; i++)
                            {
                                double tmpDesireValue = -10 * i + tempAvg;
                                fitFreq.Add(tmpDesireValue);
                                dicFreqDataSrc.Add(tmpDesireValue, new List<double>());
                                if (i == 0)
                                {
                                    desireValue = tmpDesireValue;
                                }
                            }
                            for (int i = 0; i < tempFreqData.Count(); i++)
                            {
                                foreach (var item in fitFreq)
                                {
                                    double desireValue2 = (double)item;
                                    // Each estimate adds a soft sign of its distance to each
                                    // candidate, d / (|d| + 100): an estimate 100 above a
                                    // candidate gives 0.5, one far below nears -1.
                                    double desireData = (tempFreqData[i] - desireValue2) / (Math.Abs(tempFreqData[i] - desireValue2) + 100);
                                    List<double> tmp2List = dicFreqDataSrc[desireValue2];
                                    tmp2List.Add(desireData);
                                    dicFreqDataSrc[desireValue2] = tmp2List;
                                }
                            }
                            Dictionary<double, double> dicFreqData = new Dictionary<double, double>();
                            foreach (var dicKey in dicFreqDataSrc.Keys)
                            {
                                double desireValue2 = (double)dicKey;
                                // Each candidate's score is the mean soft sign over all kept
                                // estimates; it falls as the candidate rises.
                                dicFreqData.Add(desireValue2, dicFreqDataSrc[desireValue2].Average());
                            }

                            List<double> slopeData = new List<double>();
                            for (int i = 1; i < fitFreq.Count; i++)
                            {
                                // The slope between neighbouring candidates is averaged; since the
                                // candidates descend, fitFreq[i] - fitFreq[i - 1] is always -10.
                                slopeData.Add((dicFreqData[fitFreq[i]] - dicFreqData[fitFreq[i - 1]]) / (fitFreq[i] - fitFreq[i - 1]));
                            }
                            double slope = slopeData.Average();
                            // One Newton step from tempAvg toward the frequency where the mean
                            // soft sign is zero: with a score of 0.2 and a slope of -0.004 the
                            // estimate is tempAvg + 50.
                            double freqExecStart = desireValue - dicFreqData[desireValue] / slope;

                            // The estimate moves CenterFreq by 1000 times its value, as in the
                            // other correction branches.
                            CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq = Convert.ToUInt64(CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq + freqExecStart * 1000);

                        }
                        else
                        {
                            var x = CallaZa.Demodulation.getFreqOffset(DataSequence[0], CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition,
                                                                    CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition,
                                                                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Decrease, CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints,
                                                                    CurrentBELTANIXDongle.Protocol.ClockFreq * 4 / CurrentBELTANIXDongle.Protocol.ClockDiv);
                            CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq = Convert.ToUInt64(CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq + x * 1000);
                        }
                    }
                    // The corrected CenterFreq is handed on through SendCommand after either
                    // demodMode branch.
                    SendCommand();
                }

                // Each path that did not return early queues RefreshChart on the UI thread; the
                // paths that return early are zero span, frequency-time, mode-7 demodulation and
                // scope.
                this.BeginInvoke(new RefreshChartInvoke(RefreshChart));
        }
    }
}
