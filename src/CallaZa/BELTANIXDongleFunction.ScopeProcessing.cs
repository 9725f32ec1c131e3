/*
 * Turns one block of raw dongle samples into the points of a scope trace, storing them in
 * Scope.Data on the passed info object and returning them as an array. Samples are first decimated
 * in place. Bands 0 and 1 then either take one sample per group of Scale or mix the samples into
 * I/Q lists, while band 2 reduces the block to one averaged volts value in a rolling VoltData
 * buffer. I/Q is then turned into amplitude, dB power, unwrapped phase or frequency. Undemodulated
 * traces may be FIR-smoothed, band 0 traces may be shifted to a trigger edge, and the result is
 * cut to SeriesArraySize. Scope.Data, VoltData and GroupIndex persist on the info object between
 * calls, and the static trigger toggle is shared by every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DORMEVAN;

namespace CallaZa
{
    public partial class BELTANIXDongleFunction
    {
        /// <summary>
        /// Holds the alternating edge for trigger mode 2 between calls; it is static, so every info
        /// object processed here shares one toggle.
        /// </summary>
        private static int scopeTriggerSeq = 0;

        /// <summary>
        /// Bytes before the samples of a data package: 12 sync bytes alternating 0x7E, 0xE7, then
        /// the 12-bit group index and the 12-bit package index, two bytes each.
        /// </summary>
        public const int PackageHeaderLength = 16;

        /// <summary>
        /// Runs the stages in fixed order: decimate, band-specific extraction, optional
        /// demodulation, optional FIR, optional trigger alignment, final trim. Note that raw is
        /// shortened in place by decimation, and Scope.Data is replaced or mutated rather than
        /// copied, so the returned array and the stored trace match.
        /// </summary>
        public static double[] SAAnalogDemodulationProcession(BELTANIXDongleInfo _BELTANIXDongleInfo, List<double> raw, List<double> iLo, List<double> qLo)
        {
            // Keeps every Sample-th value by compacting to the front of raw and cutting the tail.
            // Example: Sample 4 and 1000 values keep indices 0, 4, ..., 996, leaving 250.
            if (_BELTANIXDongleInfo.SADongleParameter.Scope.Sample > 1)
            {
                int k = 0;
                for (int i = 0; i < raw.Count; i++)
                {
                    if (i % _BELTANIXDongleInfo.SADongleParameter.Scope.Sample == 0)
                    {
                        raw[k++] = raw[i];
                    }
                }
                raw.RemoveRange(k, raw.Count - k);
            }
            // Each group of Scale consecutive samples is represented by the sample at offset
            // Scale/2. Example: Scale 5 gives offset 2, and Scale 4 also gives 2.
            int centerIndex = _BELTANIXDongleInfo.SADongleParameter.Scope.Scale / 2;
            List<double> iList = new List<double>();
            List<double> qList = new List<double>();
            // Band 0 rebuilds the trace from scratch on every call, so Data is cleared before
            // anything is appended.
            if (_BELTANIXDongleInfo.SADongleParameter.Scope.ScopeBand == 0)
            {
                _BELTANIXDongleInfo.SADongleParameter.Scope.Data.Clear();
                if (_BELTANIXDongleInfo.SADongleParameter.Scope.DemodMode == 0)
                {
                    // kk counts the position in the current group. A group is written only when
                    // the first sample of the next group arrives, which also restarts the count at
                    // 1. Example: Scale 4 and 12 samples write two points, raw[2] and raw[6].
                    // Samples 8 to 11 fill a third group that this call never writes.
                    int kk = 0;
                    double val = 0.0;
                    for (int j = 0; j < raw.Count; j++)
                    {
                        if (kk < _BELTANIXDongleInfo.SADongleParameter.Scope.Scale)
                        {
                            if (kk == centerIndex)
                            {
                                val = raw[j];
                            }
                            kk++;
                        }
                        else
                        {
                            // Only in mode 8 is the picked sample converted to volts; otherwise it
                            // is appended unscaled.
                            if(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.mode == 8)
                            {
                                double ratio = 0.0;
                                // The ratio depends on the probe and the volts/div index. A
                                // non-zero probe index uses ten times the table of probe 0, and
                                // any index above 3 falls to the last entry.
                                if(_BELTANIXDongleInfo.SADongleParameter.Scope.ProbeIndex == 0)
                                {
                                    if(_BELTANIXDongleInfo.SADongleParameter.Scope.VoltsDivIndex == 0)
                                    {
                                        ratio = 100.0;
                                    }else if(_BELTANIXDongleInfo.SADongleParameter.Scope.VoltsDivIndex == 1)
                                    {
                                        ratio = 50.0;
                                    }else if (_BELTANIXDongleInfo.SADongleParameter.Scope.VoltsDivIndex == 2)
                                    {
                                        ratio = 30.0;
                                    }else if (_BELTANIXDongleInfo.SADongleParameter.Scope.VoltsDivIndex == 3)
                                    {
                                        ratio = 20.0;
                                    }else
                                    {
                                        ratio = 10.0;
                                    }
                                }else
                                {
                                    if (_BELTANIXDongleInfo.SADongleParameter.Scope.VoltsDivIndex == 0)
                                    {
                                        ratio = 1000.0;
                                    }else if (_BELTANIXDongleInfo.SADongleParameter.Scope.VoltsDivIndex == 1)
                                    {
                                        ratio = 500.0;
                                    }else if(_BELTANIXDongleInfo.SADongleParameter.Scope.VoltsDivIndex == 2)
                                    {
                                        ratio = 300.0;
                                    }else if (_BELTANIXDongleInfo.SADongleParameter.Scope.VoltsDivIndex == 3)
                                    {
                                        ratio = 200.0;
                                    }else
                                    {
                                        ratio = 100.0;
                                    }
                                }
                                // Subtracts centerValue, then scales by ratio·10/m. Example: val
                                // 0.52, centerValue 0.5, ratio 100, m 2 gives 0.02·100·10/2 = 10.
                                _BELTANIXDongleInfo.SADongleParameter.Scope.Data.Add((val-_BELTANIXDongleInfo.SADongleParameter.Scope.centerValue) * ratio * 10.0/ _BELTANIXDongleInfo.SADongleParameter.Scope.m);
                            }else
                            {
                                _BELTANIXDongleInfo.SADongleParameter.Scope.Data.Add(val);
                            }
                            // The new group starts with its first sample as val; the centre sample
                            // replaces it unless centerIndex is 0.
                            val = raw[j];
                            kk = 1;
                        }
                    }
                }
                else
                {
                    // index is the position in iList/qList, while cnt is the position in the
                    // local-oscillator table and wraps independently.
                    int index = 0;
                    int cnt = 0;
                    // Below 1 GHz with LowLowBand the cosValues/sinValues tables are used with
                    // their own length; otherwise Cos/Sin are cycled over four entries.
                    if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.LowLowBand && _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq < 1000000000)
                    {
                        for (int i = 0; i < raw.Count; i++)
                        {
                            double val = raw[i] - _BELTANIXDongleInfo.SADongleParameter.DC;
                            iList.Add(val * cosValues[cnt]);
                            if (index % 2 == 0 && index >= 2)
                            {
                                iList[index - 1] = (iList[index] + iList[index - 2]) / 2;
                            }
                            qList.Add(val * sinValues[cnt]);
                            // Q is refilled the other way: on each odd index from 3, the even slot
                            // behind it gets the mean of its odd neighbours, so qList[2] =
                            // (qList[3] + qList[1]) / 2. qList[0] is never refilled.
                            if (index % 2 == 1 && index >= 2)
                            {
                                qList[index - 1] = (qList[index] + qList[index - 2]) / 2;
                            }
                            index++;
                            cnt++;
                            // The wrap uses the cosine table's length, so sinValues must hold at
                            // least as many entries.
                            if(cnt >= cosValues.Count)
                            {
                                cnt = 0;
                            }
                        }
                    }else
                    {
                        for (int i = 0; i < raw.Count; i++)
                        {
                            double val = raw[i] - _BELTANIXDongleInfo.SADongleParameter.DC;
                            iList.Add(val * Cos[cnt]);
                            if (index % 2 == 0 && index >= 2)
                            {
                                iList[index - 1] = (iList[index] + iList[index - 2]) / 2;
                            }
                            qList.Add(val * Sin[cnt]);
                            if (index % 2 == 1 && index >= 2)
                            {
                                qList[index - 1] = (qList[index] + qList[index - 2]) / 2;
                            }
                            index++;
                            cnt++;
                            // Cos and Sin are indexed 0 to 3 only, so each must hold at least four
                            // entries.
                            if (cnt > 3)
                            {
                                cnt = 0;
                            }
                        }
                    }
                    
                }
            }
            else if (_BELTANIXDongleInfo.SADongleParameter.Scope.ScopeBand == 1)
            {
                // Band 1 processes only a block the size of one package's samples after
                // decimation: payload bytes past the 16-byte header, halved, divided by Sample.
                // Example: PackageLength 4112 and Sample 4 give 4096/2/4 = 512. Any other size
                // leaves Data uncleared, so later stages work on the previous trace.
                if (raw.Count == (_BELTANIXDongleInfo.SADongleParameter.PackageLength - CallaZa.BELTANIXDongleFunction.PackageHeaderLength) / 2 / _BELTANIXDongleInfo.SADongleParameter.Scope.Sample)
                {
                    _BELTANIXDongleInfo.SADongleParameter.Scope.Data.Clear();
                    if (_BELTANIXDongleInfo.SADongleParameter.Scope.DemodMode == 0)
                    {
                        double val = 0.0;
                        int cnt = 0;
                        // Unlike band 0, a group is written in the same iteration its count
                        // reaches Scale, so every full group is emitted and only a trailing
                        // partial group is dropped. Example: 512 samples and Scale 4 give 128
                        // points, each the sample at offset 2.
                        for (int i = 0; i < raw.Count; i++)
                        {
                            if (cnt < _BELTANIXDongleInfo.SADongleParameter.Scope.Scale)
                            {
                                if (cnt == centerIndex)
                                {
                                    val = raw[i];
                                }
                                cnt++;
                            }
                            if (cnt == _BELTANIXDongleInfo.SADongleParameter.Scope.Scale)
                            {
                                // Band 1 converts to volts when DCMode is set as well as in mode
                                // 8.
                                if(_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.DCMode || _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.mode == 8)
                                {
                                    double ratio = 0.0;
                                    if (_BELTANIXDongleInfo.SADongleParameter.Scope.ProbeIndex == 0)
                                    {
                                        if (_BELTANIXDongleInfo.SADongleParameter.Scope.VoltsDivIndex == 0)
                                        {
                                            ratio = 100.0;
                                        }
                                        else if (_BELTANIXDongleInfo.SADongleParameter.Scope.VoltsDivIndex == 1)
                                        {
                                            ratio = 50.0;
                                        }
                                        else if (_BELTANIXDongleInfo.SADongleParameter.Scope.VoltsDivIndex == 2)
                                        {
                                            ratio = 30.0;
                                        }
                                        else if (_BELTANIXDongleInfo.SADongleParameter.Scope.VoltsDivIndex == 3)
                                        {
                                            ratio = 20.0;
                                        }
                                        else
                                        {
                                            ratio = 10.0;
                                        }
                                    }
                                    else
                                    {
                                        if (_BELTANIXDongleInfo.SADongleParameter.Scope.VoltsDivIndex == 0)
                                        {
                                            ratio = 1000.0;
                                        }
                                        else if (_BELTANIXDongleInfo.SADongleParameter.Scope.VoltsDivIndex == 1)
                                        {
                                            ratio = 500.0;
                                        }
                                        else if (_BELTANIXDongleInfo.SADongleParameter.Scope.VoltsDivIndex == 2)
                                        {
                                            ratio = 300.0;
                                        }
                                        else if (_BELTANIXDongleInfo.SADongleParameter.Scope.VoltsDivIndex == 3)
                                        {
                                            ratio = 200.0;
                                        }
                                        else
                                        {
                                            ratio = 100.0;
                                        }
                                    }
                                    _BELTANIXDongleInfo.SADongleParameter.Scope.Data.Add((val-_BELTANIXDongleInfo.SADongleParameter.Scope.centerValue) * ratio * 10.0 / _BELTANIXDongleInfo.SADongleParameter.Scope.m);
                                }else
                                {
                                    _BELTANIXDongleInfo.SADongleParameter.Scope.Data.Add(val);
                                }
                                // Both are reset so the next group starts empty; val stays 0 if
                                // the centre sample is never reached.
                                val = 0.0;
                                cnt = 0;
                            }
                        }
                    }
                    else
                    {
                        // Band 1 mixes each sample with its own entry of iLo and qLo, so both must
                        // hold at least raw.Count values; no neighbour interpolation is done here.
                        for (int i = 0; i < raw.Count; i++)
                        {
                            double val = raw[i] - _BELTANIXDongleInfo.SADongleParameter.DC;
                            iList.Add(val * iLo[i]);
                            qList.Add(val * qLo[i]);
                        }
                    }
                }
            }
            else
            {
                // Band 2 reduces the whole block to its mean. With an empty raw the mean is 0/0,
                // which is NaN in double arithmetic.
                double initValue = 0.0;
                for (int j = 0; j < raw.Count; j++)
                {
                    initValue += raw[j];
                }
                double ratio = 0.0;
                if (_BELTANIXDongleInfo.SADongleParameter.Scope.ProbeIndex == 0)
                {
                    if (_BELTANIXDongleInfo.SADongleParameter.Scope.VoltsDivIndex == 0)
                    {
                        ratio = 100.0;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.Scope.VoltsDivIndex == 1)
                    {
                        ratio = 50.0;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.Scope.VoltsDivIndex == 2)
                    {
                        ratio = 30.0;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.Scope.VoltsDivIndex == 3)
                    {
                        ratio = 20.0;
                    }
                    else
                    {
                        ratio = 10.0;
                    }
                }else
                {
                    if (_BELTANIXDongleInfo.SADongleParameter.Scope.VoltsDivIndex == 0)
                    {
                        ratio = 1000.0;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.Scope.VoltsDivIndex == 1)
                    {
                        ratio = 500.0;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.Scope.VoltsDivIndex == 2)
                    {
                        ratio = 300.0;
                    }
                    else if (_BELTANIXDongleInfo.SADongleParameter.Scope.VoltsDivIndex == 3)
                    {
                        ratio = 200.0;
                    }
                    else
                    {
                        ratio = 100.0;
                    }
                }

                // Same volts conversion as the other bands, applied to the block mean.
                double val = (initValue / raw.Count-_BELTANIXDongleInfo.SADongleParameter.Scope.centerValue) * ratio * 10.0 / _BELTANIXDongleInfo.SADongleParameter.Scope.m;
                // VoltData works as a ring of Group + 1 slots: it grows by appending until
                // GroupIndex wraps, then overwrites in place. Example: Group 3 writes slots 0, 1,
                // 2, 3, then returns to 0.
                if (_BELTANIXDongleInfo.SADongleParameter.Scope.GroupIndex >= _BELTANIXDongleInfo.SADongleParameter.Scope.VoltData.Count)
                {
                    _BELTANIXDongleInfo.SADongleParameter.Scope.VoltData.Add(val);
                }
                else
                {
                    _BELTANIXDongleInfo.SADongleParameter.Scope.VoltData[_BELTANIXDongleInfo.SADongleParameter.Scope.GroupIndex] = val;
                }
                _BELTANIXDongleInfo.SADongleParameter.Scope.GroupIndex++;
                if (_BELTANIXDongleInfo.SADongleParameter.Scope.GroupIndex > _BELTANIXDongleInfo.SADongleParameter.Scope.Group)
                {
                    _BELTANIXDongleInfo.SADongleParameter.Scope.GroupIndex = 0;
                }
                // The trace starts as a copy of the accumulated volts, so demodulation overwrites
                // the copy and the next call reads the volts again.
                _BELTANIXDongleInfo.SADongleParameter.Scope.Data = new List<double>(_BELTANIXDongleInfo.SADongleParameter.Scope.VoltData);
                // Demodulation in band 2 mixes the whole volts buffer, one entry per earlier call,
                // with the four-entry Cos/Sin tables and the same neighbour interpolation as band
                // 0.
                if (_BELTANIXDongleInfo.SADongleParameter.Scope.DemodMode != 0)
                {
                    int index = 0;
                    int cnt = 0;
                    for (int i = 0; i < _BELTANIXDongleInfo.SADongleParameter.Scope.Data.Count; i++)
                    {
                        double V = _BELTANIXDongleInfo.SADongleParameter.Scope.Data[i] - _BELTANIXDongleInfo.SADongleParameter.DC;
                        iList.Add(V * Cos[cnt]);
                        if (index % 2 == 0 && index >= 2)
                        {
                            iList[index - 1] = (iList[index] + iList[index - 2]) / 2;
                        }
                        qList.Add(V * Sin[cnt]);
                        if (index % 2 == 1 && index >= 2)
                        {
                            qList[index - 1] = (qList[index] + qList[index - 2]) / 2;
                        }
                        index++;
                        cnt++;
                        if (cnt > 3)
                        {
                            cnt = 0;
                        }
                    }
                }
            }
            if (_BELTANIXDongleInfo.SADongleParameter.Scope.DemodMode != 0)
            {
                // The sliding sum adds sample i and, once the window is full, writes the mean of
                // samples del..i into slot del, then subtracts the old value. Example: 10 samples
                // with MovingAvgCount 4 write means into slots 0 to 6, and the trim below leaves
                // 7.
                if (_BELTANIXDongleInfo.SADongleParameter.Scope.MovingAvg)
                {
                    double iSum = 0.0;
                    double qSum = 0.0;
                    int del = 0;
                    for (int i = 0; i < iList.Count; i++)
                    {
                        if (i < _BELTANIXDongleInfo.SADongleParameter.Scope.MovingAvgCount - 1)
                        {
                            iSum += iList[i];
                            qSum += qList[i];
                        }
                        else
                        {
                            iSum += iList[i];
                            qSum += qList[i];
                            double iVal = iSum / _BELTANIXDongleInfo.SADongleParameter.Scope.MovingAvgCount;
                            double qVal = qSum / _BELTANIXDongleInfo.SADongleParameter.Scope.MovingAvgCount;
                            del = i - (_BELTANIXDongleInfo.SADongleParameter.Scope.MovingAvgCount - 1);
                            iSum -= iList[del];
                            qSum -= qList[del];
                            iList[del] = iVal;
                            qList[del] = qVal;
                        }
                    }
                    // Drops the MovingAvgCount - 1 tail slots that were never overwritten. This
                    // needs at least MovingAvgCount samples. With fewer, nothing is dropped.
                    if (iList.Count >= _BELTANIXDongleInfo.SADongleParameter.Scope.MovingAvgCount)
                    {
                        iList.RemoveRange(del + 1, _BELTANIXDongleInfo.SADongleParameter.Scope.MovingAvgCount - 1);
                        qList.RemoveRange(del + 1, _BELTANIXDongleInfo.SADongleParameter.Scope.MovingAvgCount - 1);
                    }
                }

                // count walks each group of Scale I/Q points, validCount counts points written
                // this call, and amp holds the value picked at the group centre.
                int count = 0;
                int validCount = 0;
                double amp = 0.0;
                if (_BELTANIXDongleInfo.SADongleParameter.Scope.DemodMode == 1)
                {
                    // Mode 1 writes the magnitude √(I² + Q²) of the centre point of each full
                    // group of Scale.
                    for (int i = 0; i < iList.Count; i++)
                    {
                        if (count < _BELTANIXDongleInfo.SADongleParameter.Scope.Scale)
                        {
                            if (count == centerIndex)
                            {
                                amp = Math.Sqrt(iList[i] * iList[i] + qList[i] * qList[i]);
                            }
                            count++;
                        }
                        if (count == _BELTANIXDongleInfo.SADongleParameter.Scope.Scale)
                        {
                            if (_BELTANIXDongleInfo.SADongleParameter.Scope.ScopeBand == 2)
                            {
                                // Band 2 overwrites Data, its copy of the accumulated volts, from
                                // the front so the trace keeps the buffer's length. The other bands
                                // append to the list cleared earlier.
                                _BELTANIXDongleInfo.SADongleParameter.Scope.Data[validCount++] = amp;
                            }
                            else
                            {
                                _BELTANIXDongleInfo.SADongleParameter.Scope.Data.Add(amp);
                            }
                            count = 0;
                        }
                    }
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.Scope.DemodMode == 2)
                {
                    for (int i = 0; i < iList.Count; i++)
                    {
                        if (count < _BELTANIXDongleInfo.SADongleParameter.Scope.Scale)
                        {
                            if (count == centerIndex)
                            {
                                amp = 10.0 * Math.Log10(iList[i] * iList[i] + qList[i] * qList[i]);
                            }
                            count++;
                        }
                        if (count == _BELTANIXDongleInfo.SADongleParameter.Scope.Scale)
                        {
                            // The dB value is offset by a fixed 42.7, the result of getCalData and
                            // zeroSpanCal, all subtracted, and by Attn, added.
                            if (_BELTANIXDongleInfo.SADongleParameter.Scope.ScopeBand == 2)
                            {
                                _BELTANIXDongleInfo.SADongleParameter.Scope.Data[validCount++] = amp - 42.7 - getCalData(_BELTANIXDongleInfo, null, 0) + _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.Attn - _BELTANIXDongleInfo.SADongleParameter.Scope.zeroSpanCal;
                            }
                            else
                            {
                                _BELTANIXDongleInfo.SADongleParameter.Scope.Data.Add(amp - 42.7 - getCalData(_BELTANIXDongleInfo, null, 0) + _BELTANIXDongleInfo.SADongleParameter.SABaseParameter.Attn - _BELTANIXDongleInfo.SADongleParameter.Scope.zeroSpanCal);
                            }
                            count = 0;
                        }
                    }
                }
                else if (_BELTANIXDongleInfo.SADongleParameter.Scope.DemodMode == 3)
                {
                    // Mode 3 builds a wrapped phase list in degrees from 0 to 360, then an
                    // unwrapped list that may step past 360 or below 0 to keep neighbouring points
                    // continuous.
                    List<double> wrappedPhaseList = new List<double>();
                    List<double> unwrappedPhaseList = new List<double>();
                    for (int i = 0; i < iList.Count; i++)
                    {
                        // Point 0 is skipped, so phase starts from the second I/Q point.
                        if (i != 0)
                        {
                            // Atan of Q/I gives −90 to 90 degrees; the quadrant offsets below move
                            // it onto 0 to 360. Example: I 1 and Q −1 give −45 + 360 = 315.
                            amp = Math.Atan(qList[i] / iList[i]) * 180.0 / Math.PI;
                            if (iList[i] != 0 && qList[i] != 0)
                            {
                                double del = 0.0;
                                if (iList[i] > 0 && qList[i] < 0)
                                {
                                    del = 360.0;
                                }
                                else if (iList[i] > 0 && qList[i] > 0)
                                {
                                    del = 0.0;
                                }
                                else if (iList[i] < 0 && qList[i] > 0)
                                {
                                    del = 180.0;
                                }
                                else
                                {
                                    del = 180.0;
                                }
                                amp += del;
                                wrappedPhaseList.Add(amp);
                                if (unwrappedPhaseList.Count == 0)
                                {
                                    unwrappedPhaseList.Add(wrappedPhaseList[wrappedPhaseList.Count - 1]);
                                }
                                else
                                {
                                    // The jump is the previous unwrapped value minus the new
                                    // wrapped one. Within ±330 the point is kept as is, and from
                                    // 330 to 690 it gains a turn. Example: previous 350, new 5
                                    // gives 345, so 365 is stored. A jump beyond ±690 adds no
                                    // point.
                                    double iDel = unwrappedPhaseList[unwrappedPhaseList.Count - 1] - wrappedPhaseList[wrappedPhaseList.Count - 1];
                                    if (iDel >= -330 && iDel <= 330)
                                    {
                                        unwrappedPhaseList.Add(wrappedPhaseList[wrappedPhaseList.Count - 1]);
                                    }
                                    else
                                    {
                                        if (iDel > 330 && iDel <= 690)
                                        {
                                            unwrappedPhaseList.Add(wrappedPhaseList[wrappedPhaseList.Count - 1] + 360.0);
                                        }
                                        else if (iDel >= -690 && iDel < -330)
                                        {
                                            unwrappedPhaseList.Add(wrappedPhaseList[wrappedPhaseList.Count - 1] - 360.0);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The unwrapped phase is sampled at each group centre as in the other modes,
                    // and sum collects the written values for the mean.
                    double sum = 0.0;
                    for (int i = 0; i < unwrappedPhaseList.Count; i++)
                    {
                        if (count < _BELTANIXDongleInfo.SADongleParameter.Scope.Scale)
                        {
                            if (count == centerIndex)
                            {
                                amp = unwrappedPhaseList[i];
                            }
                            count++;
                        }
                        if (count == _BELTANIXDongleInfo.SADongleParameter.Scope.Scale)
                        {
                            if (_BELTANIXDongleInfo.SADongleParameter.Scope.ScopeBand == 2)
                            {
                                _BELTANIXDongleInfo.SADongleParameter.Scope.Data[validCount++] = amp;
                            }
                            else
                            {
                                _BELTANIXDongleInfo.SADongleParameter.Scope.Data.Add(amp);
                                validCount++;
                            }
                            sum += amp;
                            count = 0;
                        }
                    }
                    // The written points are shifted so their mean sits at 180. Example: 170, 190
                    // and 200 have mean 186.67, so each drops by 6.67. In band 2 the divisor and
                    // the shift cover the whole buffer, including slots this call did not write.
                    double sumVal = sum / _BELTANIXDongleInfo.SADongleParameter.Scope.Data.Count;
                    if (validCount > 0)
                    for (int i = 0; i < _BELTANIXDongleInfo.SADongleParameter.Scope.Data.Count; i++)
                    {
                        _BELTANIXDongleInfo.SADongleParameter.Scope.Data[i] += (180.0 - sumVal);
                    }
                }else if (_BELTANIXDongleInfo.SADongleParameter.Scope.DemodMode == 4) {
                    // Mode 4 takes consecutive I/Q pairs: the cross product over the dot product
                    // is the tangent of the phase step between them. It is halved, multiplied by
                    // π, and scaled by ClockFreq·TimeBase/(10·Sample). A zero dot product gives an
                    // infinite or NaN entry.
                    List<double> fnumList = new List<double>();
                    for (int i = 0; i < iList.Count; i++)
                    {
                        if (i != 0)
                        {
                            fnumList.Add((qList[i] * iList[i - 1] - qList[i - 1] * iList[i]) / (iList[i] * iList[i - 1] + qList[i] * qList[i - 1]) / 2 * Math.PI *
                                (_BELTANIXDongleInfo.Protocol.ClockFreq * _BELTANIXDongleInfo.SADongleParameter.Scope.TimeBase / (10 * _BELTANIXDongleInfo.SADongleParameter.Scope.Sample)));
                        }
                    }
                    // The frequency list, one shorter than iList, is sampled at group centres like
                    // the other modes.
                    for (int i = 0; i < fnumList.Count; i++)
                    {
                        if (count < _BELTANIXDongleInfo.SADongleParameter.Scope.Scale)
                        {
                            if (count == centerIndex)
                            {
                                amp = fnumList[i];
                            }
                            count++;
                        }
                        if (count == _BELTANIXDongleInfo.SADongleParameter.Scope.Scale)
                        {
                            if(_BELTANIXDongleInfo.SADongleParameter.Scope.ScopeBand == 2)
                            {
                                _BELTANIXDongleInfo.SADongleParameter.Scope.Data[validCount++] = amp;
                            }else
                            {
                                _BELTANIXDongleInfo.SADongleParameter.Scope.Data.Add(amp);
                                validCount++;
                            }
                            count = 0;
                        }
                    }
                    // Below 1 GHz a further 16-point moving average is applied in place to the
                    // points emitted by this call, and outside band 2 the last 15 slots are
                    // dropped. Example: 100 points become 85. It runs only when at least 16
                    // points were emitted.
                    if (_BELTANIXDongleInfo.SADongleParameter.SABaseParameter.CenterFreq < 1000000000 && validCount >= 16)
                    {
                        // The window is 16 points, so after the loop del is validCount − 16 and
                        // the removal starts at validCount − 15. Outside band 2 Data was cleared
                        // earlier, so Data.Count equals validCount and exactly the tail is
                        // removed.
                        double fnumSum = 0.0;
                        int del = 0;
                        for (int i = 0; i < validCount; i++)
                        {
                            if (i >= 15)
                            {
                                fnumSum += _BELTANIXDongleInfo.SADongleParameter.Scope.Data[i];
                                double fval = fnumSum / 16;
                                del = i - 15;
                                fnumSum -= _BELTANIXDongleInfo.SADongleParameter.Scope.Data[del];
                                _BELTANIXDongleInfo.SADongleParameter.Scope.Data[del] = fval;
                            }
                            else
                            {
                                fnumSum += _BELTANIXDongleInfo.SADongleParameter.Scope.Data[i];
                            }
                        }

                        if (_BELTANIXDongleInfo.SADongleParameter.Scope.ScopeBand != 2)
                            _BELTANIXDongleInfo.SADongleParameter.Scope.Data.RemoveRange(del + 1, 15);
                    }

                }
            }
            // The FIR path runs only on undemodulated traces. Its averaging length comes from the
            // cut-off index: index 0 gives 4, index 2 gives 12.
            if(_BELTANIXDongleInfo.SADongleParameter.Scope.IsFir && _BELTANIXDongleInfo.SADongleParameter.Scope.DemodMode == 0)
            {
                _BELTANIXDongleInfo.SADongleParameter.Scope.Data = getListAfterScopeFir(_BELTANIXDongleInfo.SADongleParameter.Scope.ScopeFir, (_BELTANIXDongleInfo.SADongleParameter.Scope.cuttingFreqIndex + 1) * 4, _BELTANIXDongleInfo.SADongleParameter.Scope.Data);
            }
            // Trigger alignment applies only to band 0, so the band 1 and band 2 traces keep their
            // order.
            if (_BELTANIXDongleInfo.SADongleParameter.Scope.ScopeBand == 0 && _BELTANIXDongleInfo.SADongleParameter.Scope.IsTrigger)
            {
                int temp = 0;
                int seq = scopeTriggerSeq;
                // seq carries over between calls, so trigger mode 2 alternates its edge.
                temp = GetStartPointIndex(_BELTANIXDongleInfo.SADongleParameter.Scope.TriggerStartPosition, _BELTANIXDongleInfo.SADongleParameter.Scope.Data.Count, _BELTANIXDongleInfo.SADongleParameter.Scope.TriggerThreshold, _BELTANIXDongleInfo.SADongleParameter.Scope.TriggerMode, ref seq, _BELTANIXDongleInfo.SADongleParameter.Scope.Data, _BELTANIXDongleInfo.SADongleParameter.Scope.UseDenoise, _BELTANIXDongleInfo.SADongleParameter.Scope.DelayOfDenoise);
                scopeTriggerSeq = seq;
                // The window starting at the trigger point is moved to the front only when a full
                // SeriesArraySize points exist from there. The copy reads ahead of where it
                // writes, so a forward loop does not overwrite unread values.
                if (temp + _BELTANIXDongleInfo.SADongleParameter.Figure.SeriesArraySize <= _BELTANIXDongleInfo.SADongleParameter.Scope.Data.Count)
                {
                    for (int i = 0; i < _BELTANIXDongleInfo.SADongleParameter.Figure.SeriesArraySize; i++)
                    {
                        _BELTANIXDongleInfo.SADongleParameter.Scope.Data[i] = _BELTANIXDongleInfo.SADongleParameter.Scope.Data[temp + i];
                    }
                }
            }
            // Whatever the path, the trace never exceeds the display series size; shorter traces
            // are returned as they are.
            if (_BELTANIXDongleInfo.SADongleParameter.Scope.Data.Count > _BELTANIXDongleInfo.SADongleParameter.Figure.SeriesArraySize)
            {
                _BELTANIXDongleInfo.SADongleParameter.Scope.Data.RemoveRange(_BELTANIXDongleInfo.SADongleParameter.Figure.SeriesArraySize, _BELTANIXDongleInfo.SADongleParameter.Scope.Data.Count - _BELTANIXDongleInfo.SADongleParameter.Figure.SeriesArraySize);
            }
            return _BELTANIXDongleInfo.SADongleParameter.Scope.Data.ToArray();
        }

        /// <summary>
        /// Runs data through FIR().Excute_FIR_Module1 with fir twice, each time interleaving kept
        /// inputs from index 7 on with successive outputs. A MovingAvgCount-point moving average is
        /// then applied in place and the unfilled tail slots are dropped.
        /// </summary>
        private static List<double> getListAfterScopeFir(List<double> fir, int MovingAvgCount, List<double> data)
        {
            List<double> futureData = new FIR().Excute_FIR_Module1(fir, data);
            List<double> itemList = new List<double>();
            // The output pairs input i with filter output k for i from 7 while outputs last, so
            // its length is twice the smaller of data.Count − 7 and the output count. Example: 100
            // inputs and enough outputs give 186 points.
            int k = 0;
            for (int i = 0; i < data.Count; i++)
            {
                if (i >= 7)
                {
                    if (k < futureData.Count)
                    {
                        itemList.Add(data[i]);
                        itemList.Add(futureData[k++]);
                    }
                }
            }
            // The second pass repeats the interleave on the already doubled list, so 186 points
            // become at most 2·179 = 358.
            futureData = new FIR().Excute_FIR_Module1(fir, itemList);
            List<double> futureDataList = new List<double>();
            k = 0;
            for (int i = 0; i < itemList.Count; i++)
            {
                if (i >= 7)
                {
                    if (k < futureData.Count)
                    {
                        futureDataList.Add(itemList[i]);
                        futureDataList.Add(futureData[k++]);
                    }
                }
            }

            // Same in-place sliding mean as the demodulation path: slot del receives the mean of
            // points del to del + MovingAvgCount − 1.
            double item = 0.0;
            int del = 0;
            for (int i = 0; i < futureDataList.Count; i++)
            {
                if (i >= MovingAvgCount - 1)
                {
                    item += futureDataList[i];
                    double val = item / MovingAvgCount;
                    del = i - (MovingAvgCount - 1);
                    item -= futureDataList[del];
                    futureDataList[del] = val;
                }
                else
                {
                    item += futureDataList[i];
                }
            }
            // This trim has no length check. List.RemoveRange throws unless the list holds at
            // least MovingAvgCount points.
            futureDataList.RemoveRange(del + 1, MovingAvgCount - 1);
            return futureDataList;
        }

        /// <summary>
        /// Scans data from triggerFront to triggerLength for a threshold crossing and returns its
        /// index. Modes 0 and 1 fix the direction, while mode 2 alternates via seq, which is
        /// flipped on every call. If no crossing completes, the last candidate index is returned,
        /// which is 0 when nothing qualified.
        /// </summary>
        private static int GetStartPointIndex(int triggerFront, int triggerLength, double triggerThreshold, int triggerMode, ref int seq, List<double> data, bool useDenoise, int delayOfDenoise)
        {
            bool denoise = false;
            int idenoise = 0;
            int startpointTemp = 0;
            for (int ik = triggerFront; ik < triggerLength; ik++)
            {
                // This branch finds a rise: each sample below the threshold becomes the candidate,
                // and the first sample at or above it after one is the trigger. Example: below at
                // 10 to 49 and above at 50 returns 50.
                if (triggerMode == 0 || (triggerMode == 2 && seq == 0))
                {
                    if (data[ik] < triggerThreshold)
                    {
                        startpointTemp = ik;
                        if (useDenoise)
                        {
                            if (denoise)
                            {
                                denoise = false;
                                idenoise = 0;
                            }
                        }
                    }
                    else
                    {
                        // A candidate of 0 means no low sample has been seen, so high samples
                        // before one are skipped. A low sample exactly at index 0 is therefore not
                        // recognised as a start.
                        if (startpointTemp != 0)
                        {
                            if (useDenoise)
                            {
                                // With denoise, the crossing sample is held and the signal must
                                // stay high for delayOfDenoise more samples. A low sample
                                // meanwhile restarts the search. Example: delay 3, crossing at 50,
                                // and 51 to 53 high returns 50.
                                if (!denoise)
                                {
                                    startpointTemp = ik;
                                    denoise = true;
                                }
                                else
                                {
                                    idenoise++;
                                    if (idenoise >= delayOfDenoise)
                                    {
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                startpointTemp = ik;
                                break;
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
                else if (triggerMode == 1 || (triggerMode == 2 && seq == 1))
                {
                    if (data[ik] > triggerThreshold)
                    {
                        startpointTemp = ik;
                        if (useDenoise)
                        {
                            if (denoise)
                            {
                                denoise = false;
                                idenoise = 0;
                            }
                        }
                    }
                    else
                    {
                        if (startpointTemp != 0)
                        {
                            if (useDenoise)
                            {
                                if (!denoise)
                                {
                                    startpointTemp = ik;
                                    denoise = true;
                                }
                                else
                                {
                                    idenoise++;
                                    if (idenoise >= delayOfDenoise)
                                    {
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                startpointTemp = ik;
                                break;
                            }
                        }
                    }
                }
            }
            // Only mode 2 advances seq, toggling 0 and 1 once per call rather than once per
            // crossing. Any mode other than 0, 1 or 2 matches nothing and returns 0.
            if (triggerMode == 2)
            {
                seq++;
                if (seq > 1)
                {
                    seq = 0;
                }
            }

            return startpointTemp;
        }

        /// <summary>
        /// Maps an amplitude to a gain step from 0 to 4 by descending thresholds. For a non-zero
        /// probe each threshold is 20 higher than for probe 0, so −14/−18/−21/−23 become 6/2/−1/−3.
        /// Example: ampl −16 gives 1 for probe 0 and 4 otherwise.
        /// </summary>
        public static byte GetScopeGain(double ampl, int probe)
        {
            if (probe == 0)
            {
                if (ampl > -14)
                {
                    return 0;
                }
                else if (ampl > -18)
                {
                    return 1;
                }
                else if (ampl > -21)
                {
                    return 2;
                }
                else if (ampl > -23)
                {
                    return 3;
                }
                else
                {
                    return 4;
                }
            }
            else
            {
                if (ampl > 6)
                {
                    return 0;
                }
                else if (ampl > 2)
                {
                    return 1;
                }
                else if (ampl > -1)
                {
                    return 2;
                }
                else if (ampl > -3)
                {
                    return 3;
                }
                else
                {
                    return 4;
                }
            }
        }
    }
}
