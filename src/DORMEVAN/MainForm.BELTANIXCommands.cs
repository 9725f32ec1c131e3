/*
 * Turns the current settings of CurrentBELTANIXDongle into one framed binary packet, writes it to
 * mySerialPort, and first prepares the form for the data that will follow. SendCommand picks a
 * path from the lblDeviceStatus labels: index 0 or 2 takes the analyzer path, 1 the generator path
 * and 3 the AWG path, and each path has BELTANIXDongleFunction fill the Protocol fields. It then
 * adjusts WorkingMode bits and demodulation settings, and serializes Protocol as tag-then-value
 * fields between a fixed header and trailer. Charts, filter lists, markers and eye-diagram series
 * are reset to match, and the packet is written as the very last step. A generator whose PowerOn
 * is false is stopped and gets no packet, and the Thread.Sleep calls can block the calling thread
 * for several seconds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.IO;
using System.Threading;
using Unit;
using System.Numerics;
using Microsoft.Win32;
using System.Text;
using CallaZa;
using SystemFolder;
using Common;

namespace DORMEVAN
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Reads and mutates CurrentBELTANIXDongle and many form fields in place and returns
        /// nothing; the caller sees its effects only through Protocol, SADongleParameter, the
        /// charts and the bytes sent. The label checks run in order 0/2, then 1, then 3, so only
        /// one calculation path runs per call. If no label reads "Connected", none of the Calculate
        /// methods run and the packet is built from Protocol as it already stands.
        /// </summary>
        private void SendCommand()
        {
            // Connection state is taken from the label text, so this compares against the exact
            // string "Connected". Index 2 also switches DCMode on further down in this branch.
            if (lblDeviceStatus[0].Text.Equals("Connected") || lblDeviceStatus[2].Text.Equals("Connected"))
            {
                // StopDongle runs before the recalculation and before the wait loop below.
                // CalculateSAProtocolParam then fills Protocol from SADongleParameter, and the
                // later calls in this branch overwrite parts of what it wrote.
                StopDongle();
                BELTANIXDongleFunction.CalculateSAProtocolParam(CurrentBELTANIXDongle);
                // Exit flag of the wait loop: it becomes true only on a pass where stopCount
                // matches the value recorded on the pass before.
                bool iss = false;
                do
                {
                    // The loop waits for stopCount to settle. Example: prevStopCount 5 and
                    // stopCount 7 on entry gives a first pass that records 7 and sleeps; if the
                    // next pass still sees 7 it sets iss, sleeps once more and exits. Even a count
                    // that is stable on entry costs one sleep, because the sleep runs after the
                    // comparison on every pass.
                    if (prevStopCount != stopCount)
                    {
                        prevStopCount = stopCount;
                        iss = false;
                    }
                    else
                    {
                        iss = true;
                    }
                    // Two-to-one sweep, log sweep, frequency-time and scope modes wait 1000 ms per
                    // pass, and all other modes wait 100 ms. A stable stopCount therefore costs at
                    // least 1 s or 0.1 s respectively.
                    if (CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.UseSweepTwoToOne || CurrentBELTANIXDongle.SADongleParameter.LogSweep.UseLogSweep || CurrentBELTANIXDongle.SADongleParameter.FreqTime.UseFreqTime || CurrentBELTANIXDongle.SADongleParameter.Scope.ScopeMode)
                    {
                        Thread.Sleep(1000);
                    }
                    else
                    {
                        Thread.Sleep(100);
                    }
                } while (iss == false);

                // The sweep start routines below are independent ifs, not an else chain. More than
                // one can run in a single call, and their pauses add up, up to 2 s + 3 s + 2 s.
                if (CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.UseSweepTwoToOne)//Sweep Two To One
                {
                    // The start frequency is the centre of the first of FrameNumber equal frames
                    // across the span. Example: centre 1,000,000,000, span 100,000,000 and
                    // FrameNumber 4 give 0.5 × 100,000,000 × 0.75 = 37,500,000, so the start is
                    // 962,500,000, the middle of the first 25,000,000-wide frame. Convert.ToUInt64
                    // rounds to the nearest integer and throws OverflowException for a negative or
                    // non-finite result, which is what FrameNumber 0 produces.
                    UInt64 startFrequency = System.Convert.ToUInt64(CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq - 0.5 * CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq * (1 - 1.0000 / System.Convert.ToDouble(CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.FrameNumber)));
                    // Passes the small step, large step and frame count unchanged.
                    // PointCurrentPosition goes back to 0 once the sweep has been started, and the
                    // 2 s pause follows.
                    StartSweepTwoToOne(startFrequency, CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.SmallStep, CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.LargeStep, CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.FrameNumber);
                    PointCurrentPosition = 0;
                    Thread.Sleep(2000);
                }
                if (CurrentBELTANIXDongle.SADongleParameter.LogSweep.UseLogSweep)//Log Sweep
                {
                    // Log sweep is started from the same centre and span, followed by a 3 s pause.
                    StartLogSweep(CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq, CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq);
                    Thread.Sleep(3000);
                }
                if (CurrentBELTANIXDongle.SADongleParameter.Hopping.UseHopping)//Hopping
                {
                    // Hopping sweep takes its settings from the dongle state and is followed by a
                    // 2 s pause.
                    StartHoppingSweep();
                    Thread.Sleep(2000);
                }
                // DCMode is overwritten on every analyzer call from label 2 alone, so any stored
                // value is discarded. It later drives WorkingMode bit 11 and the choice of SGain
                // and Attn.
                if (lblDeviceStatus[2].Text.Equals("Connected"))
                {
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.DCMode = true;
                }
                else
                {
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.DCMode = false;
                }
                // The scope calculations run after CalculateSAProtocolParam, so the Protocol
                // values they write replace the spectrum ones. The order of precedence is
                // LowLowBand first, then DemodMode 4 (the FM variant), then the generic scope
                // calculation.
                if (CurrentBELTANIXDongle.SADongleParameter.Scope.ScopeMode)
                {
                    if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.LowLowBand)
                    {
                        BELTANIXDongleFunction.CalculateLowLowBandScopeProtocolParam(CurrentBELTANIXDongle);
                    }
                    else
                    {
                        if (CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 4)
                        {
                            BELTANIXDongleFunction.CalculateFMScopeProtocolParam(CurrentBELTANIXDongle);
                        }
                        else
                        {
                            BELTANIXDongleFunction.CalculateScopeProtocolParam(CurrentBELTANIXDongle);
                        }
                    }
                }
            }
            else if (lblDeviceStatus[1].Text.Equals("Connected"))
            {
                // With the generator powered off, the device is stopped and the method returns
                // before any packet is built. Nothing is written to the serial port, and none of
                // the chart or filter resets below run.
                if (!CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.PowerOn)
                {
                    StopDongle();
                    return;
                }
                // Hopping and log sweeping both go through StartSGHopping and share the same 3 s
                // pause.
                BELTANIXDongleFunction.CalculateSGProtocolParam(CurrentBELTANIXDongle);
                if (CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.HoppingFreq || CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.LogSweeping)
                {
                    StartSGHopping();
                    Thread.Sleep(3000);
                }
            }
            else if (lblDeviceStatus[3].Text.Equals("Connected"))
            {
                // The AWG path only recalculates Protocol. It has no wait loop and no pause.
                BELTANIXDongleFunction.CalculateAWGParam(CurrentBELTANIXDongle);
            }
            // Everything from here on runs for every path that did not return. WorkingMode is
            // treated as a bit field: ate sets bit 30 (0x40000000), and this method ORs that bit
            // in but never clears it.
            if (ate)
            {
                CurrentBELTANIXDongle.Protocol.WorkingMode |= 0x40000000;
            }

            // Bit 7 (0x80) is set for two-to-one or log sweeps. Like bit 30, it is only ever set
            // here, never cleared.
            if (CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.UseSweepTwoToOne || CurrentBELTANIXDongle.SADongleParameter.LogSweep.UseLogSweep)
            {
                CurrentBELTANIXDongle.Protocol.WorkingMode |= 0x00000080;
            }
            // Bit 15 (0x8000) mirrors Group == 1. It is set when Group is 1, and cleared with the
            // mask 0xFFFF7FFF for any other Group, including 0.
            if (CurrentBELTANIXDongle.Protocol.Group == 1)
            {
                CurrentBELTANIXDongle.Protocol.WorkingMode |= 0x00008000;
            }
            else
            {
                CurrentBELTANIXDongle.Protocol.WorkingMode = CurrentBELTANIXDongle.Protocol.WorkingMode & 0xFFFF7FFF;
            }
            // Bit 11 (0x800) mirrors DCMode in the same set-or-clear way, so the packet always
            // agrees with the DCMode flag computed above.
            if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.DCMode)
            {
                CurrentBELTANIXDongle.Protocol.WorkingMode |= 0x00000800;
            }
            else
            {
                CurrentBELTANIXDongle.Protocol.WorkingMode = CurrentBELTANIXDongle.Protocol.WorkingMode & 0xFFFFF7FF;
            }

            if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.DCMode)
            {
                // In DC mode, mode 8 uses VoltsDivIndex directly as the gain byte, and
                // Convert.ToByte throws OverflowException outside 0–255. Every other mode gets
                // gain 0 and an Attn of −10 for probe index 0 or +10 for any other index. Attn
                // later sets the top of the waterfall's level axis.
                if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode== 8)
                {
                    CurrentBELTANIXDongle.SADongleParameter.Scope.SGain = System.Convert.ToByte(CurrentBELTANIXDongle.SADongleParameter.Scope.VoltsDivIndex);
                }
                else
                {
                    if (CurrentBELTANIXDongle.SADongleParameter.Scope.ProbeIndex == 0)
                    {
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn = -10;
                    }
                    else
                    {
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn = 10;
                    }
                    CurrentBELTANIXDongle.SADongleParameter.Scope.SGain = 0;
                }
            }
            // The gain and DAC value are copied from the scope settings on every call, even when
            // DCMode is false. They are what goes out under tags 0x1F and 0x17.
            CurrentBELTANIXDongle.Protocol.SGain = CurrentBELTANIXDongle.SADongleParameter.Scope.SGain;
            CurrentBELTANIXDongle.Protocol.DacData = CurrentBELTANIXDongle.SADongleParameter.Scope.DacData;
            // Trigger source 0 clears bits 24–27 through the mask 0xF0FFFFFF. Any other source
            // sets only bit 24 and leaves bits 25–27 as they were.
            if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.TriggerSource == 0)
            {
                CurrentBELTANIXDongle.Protocol.WorkingMode = CurrentBELTANIXDongle.Protocol.WorkingMode & 0xF0FFFFFF;
            }
            else
            {
                CurrentBELTANIXDongle.Protocol.WorkingMode |= 0x01000000;
            }


            // Mode 7 with demodRun true takes its clock, divider and width from SADemodulation.
            // With demodRun false, a fixed capture setup is built when isThisMode returns false,
            // and otherwise the plain analyzer parameters are recomputed with a 4 MHz span.
            if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 7)
            {
                if (CallaZa.Demodulation.demodRun)
                {
                    // The divider sent is four times the stored demodulation divider, so 25
                    // becomes 100. Convert.ToUInt16 throws OverflowException above 65535.
                    CurrentBELTANIXDongle.Protocol.ClockFreq = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Clock;
                    CurrentBELTANIXDongle.Protocol.ClockDiv = System.Convert.ToUInt16(4 * CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ClockDiv);
                    CurrentBELTANIXDongle.Protocol.CsiWidth = System.Convert.ToUInt16(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CsiWidth);
                    // FFT points here are width × height with no Group factor, unlike the two
                    // fixed-capture branches below.
                    CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints = CurrentBELTANIXDongle.Protocol.CsiWidth * CurrentBELTANIXDongle.Protocol.CsiHeight;
                    // SyncInterval comes from getVtime for the new clock and point count. It is
                    // computed before MainInterval and does not depend on it.
                    CurrentBELTANIXDongle.Protocol.SyncInterval = BELTANIXDongleFunction.getVtime(0, CurrentBELTANIXDongle.Protocol.ClockFreq, CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints);
                    // MainInterval scales with the point count. Example: 32768 points give 32768 /
                    // 1024 × 5 / 1000 × 1.6 = 0.256, and SweepTime copies that value.
                    CurrentBELTANIXDongle.Protocol.MainInterval = System.Convert.ToDouble(CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints) / 1024 * 5 / 1000 * 1.6;
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SweepTime = CurrentBELTANIXDongle.Protocol.MainInterval;
                    // The cutoff is normalised to the sample clock. Example: FirFreq 100,000 with
                    // ClockFreq 4,000,000 gives fc 0.025. getFIR then receives fc × Combin with
                    // Symbol × 4 taps, and the old list is cleared first so coefficients never
                    // accumulate across calls.
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.fc = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.FirFreq / CurrentBELTANIXDongle.Protocol.ClockFreq;
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.FirList.Clear();
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.FirList.AddRange(new FIR().getFIR(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.mode, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.fc * CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Combin, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Symbol * 4, 1));
                    // Debug dump controlled by outputEnable. new StreamWriter(path) overwrites
                    // demoFir.txt on each call and writes one coefficient per line.
                    if (outputEnable)
                    {
                        StreamWriter writer1 = new StreamWriter(FoldersOperation.MasterFolderPath + "/demoFir.txt");
                        for (int i = 0; i < CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.FirList.Count; i++)
                        {
                            writer1.WriteLine(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.FirList[i]);
                        }
                        writer1.Close();
                    }
                }
                else
                {
                    // demodMode 0 keys everything off DataRateByFreq. The demodMode 1 branch below
                    // mirrors it with DataRate, ClockDiv 4, an unscaled clock and no FirEnable
                    // change; any other demodMode value changes nothing here.
                    if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.demodMode == 0)
                    {
                        if (CallaZa.Demodulation.isThisMode(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.DataRateByFreq) == false)
                        {
                            // This resets freqTestIndex and disables SADongleParameter.Fir, which
                            // is a different filter from the SADemodulation.Fir list rebuilt
                            // further down.
                            freqTestIndex = 0; CurrentBELTANIXDongle.SADongleParameter.Fir.FirEnable = false;
                            CurrentBELTANIXDongle.Protocol.ClockDiv = 100;
                            CurrentBELTANIXDongle.Protocol.CsiWidth = 32768;
                            // The clock is the fixed base value scaled by whatever
                            // getFromDeviation returns for this data rate and the 0.25 argument.
                            CurrentBELTANIXDongle.Protocol.ClockFreq = 3711333.55 * CallaZa.Demodulation.getFromDeviation(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.DataRateByFreq, 0.25);
                            CurrentBELTANIXDongle.SADongleParameter.SADemodulation.MovingAvg = 10;
                            CurrentBELTANIXDongle.Protocol.Group = 1;
                            // The display window is centred on half of one block. With CsiWidth
                            // 32768 and CsiHeight 1, temp is 16384, and a Decrease of 89 gives
                            // positions 16295 to 16473. These two lines use the Decrease already
                            // stored, because Decrease is recomputed only after
                            // FFTCaculationPoints is set.
                            int temp = CurrentBELTANIXDongle.Protocol.CsiWidth * CurrentBELTANIXDongle.Protocol.CsiHeight / 2;
                            CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition = temp - CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Decrease;
                            CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition = temp + CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Decrease;
                            // The point count includes Group, which was set to 1 a few lines up,
                            // so here it equals width × height.
                            CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints = CurrentBELTANIXDongle.Protocol.CsiWidth * CurrentBELTANIXDongle.Protocol.CsiHeight * CurrentBELTANIXDongle.Protocol.Group;
                            // Decrease is the number of FFT bins covering half of CalSpan, where a
                            // bin is ClockFreq / (points − 1) wide. Example: clock 3711333.55 and
                            // 32768 points give about 113.26 Hz per bin, so CalSpan 20,000 gives
                            // 10,000 / 113.26 ≈ 88.3, which rounds up to 89.
                            CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Decrease = System.Convert.ToInt32(Math.Ceiling(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CalSpan / 2.0 / (CurrentBELTANIXDongle.Protocol.ClockFreq / (CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints - 1))));
                            // The sync interval is twice the getVtime value, and the main interval
                            // and sweep time are fixed at 1.5 instead of being derived from the
                            // point count.
                            CurrentBELTANIXDongle.Protocol.SyncInterval = BELTANIXDongleFunction.getVtime(0, CurrentBELTANIXDongle.Protocol.ClockFreq, CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints) * 2;
                            CurrentBELTANIXDongle.Protocol.MainInterval = 1.5;
                            CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SweepTime = CurrentBELTANIXDongle.Protocol.MainInterval;
                            CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.FirList.Clear();
                            // Here the filter has 200 taps and a cutoff of three times the data
                            // rate over the clock. Example: 9600 with clock 3711333.55 gives
                            // 28,800 / 3711333.55 ≈ 0.00776.
                            CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.FirList.AddRange(new FIR().getFIR(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.mode, 3 * CurrentBELTANIXDongle.SADongleParameter.SADemodulation.DataRateByFreq / CurrentBELTANIXDongle.Protocol.ClockFreq, 200, 1));
                            if (outputEnable)
                            {
                                StreamWriter writer1 = new StreamWriter(FoldersOperation.MasterFolderPath + "/demoFir.txt");
                                for (int i = 0; i < CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.FirList.Count; i++)
                                {
                                    writer1.WriteLine(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.FirList[i]);
                                }
                                writer1.Close();
                            }
                        }
                        else
                        {
                            // This branch forces the span to 4,000,000 and recalculates the
                            // analyzer parameters. That replaces the Protocol values set earlier
                            // in the call, including any scope values.
                            CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq = 4000000;
                            BELTANIXDongleFunction.CalculateSAProtocolParam(CurrentBELTANIXDongle);
                        }
                    }
                    else if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.demodMode == 1)
                    {
                        if (CallaZa.Demodulation.isThisMode(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.DataRate) == false)
                        {
                            freqTestIndex = 0;
                            CurrentBELTANIXDongle.Protocol.ClockDiv = 4;
                            CurrentBELTANIXDongle.Protocol.CsiWidth = 32768;
                            // The demodMode 1 setup uses the base clock unscaled and ClockDiv 4
                            // instead of 100. Otherwise it repeats the demodMode 0 steps,
                            // including the order in which Decrease is read and then recomputed.
                            CurrentBELTANIXDongle.Protocol.ClockFreq = 3711333.55;
                            CurrentBELTANIXDongle.SADongleParameter.SADemodulation.MovingAvg = 10;
                            CurrentBELTANIXDongle.Protocol.Group = 1;
                            int temp = CurrentBELTANIXDongle.Protocol.CsiWidth * CurrentBELTANIXDongle.Protocol.CsiHeight / 2;
                            CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition = temp - CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Decrease;
                            CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition = temp + CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Decrease;
                            CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints = CurrentBELTANIXDongle.Protocol.CsiWidth * CurrentBELTANIXDongle.Protocol.CsiHeight * CurrentBELTANIXDongle.Protocol.Group;
                            CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Decrease = System.Convert.ToInt32(Math.Ceiling(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CalSpan / 2.0 / (CurrentBELTANIXDongle.Protocol.ClockFreq / (CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints - 1))));
                            CurrentBELTANIXDongle.Protocol.SyncInterval = BELTANIXDongleFunction.getVtime(0, CurrentBELTANIXDongle.Protocol.ClockFreq, CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints) * 2;
                            CurrentBELTANIXDongle.Protocol.MainInterval = 1.5;
                            CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SweepTime = CurrentBELTANIXDongle.Protocol.MainInterval;
                            CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.FirList.Clear();
                            // The cutoff is 3 × DataRate / ClockFreq with 200 taps, the same form
                            // as in the demodMode 0 branch.
                            CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.FirList.AddRange(new FIR().getFIR(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.mode, 3 * CurrentBELTANIXDongle.SADongleParameter.SADemodulation.DataRate / CurrentBELTANIXDongle.Protocol.ClockFreq, 200, 1));
                            if (outputEnable)
                            {
                                StreamWriter writer2 = new StreamWriter(FoldersOperation.MasterFolderPath + "/demoFir.txt");
                                for (int i = 0; i < CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.FirList.Count; i++)
                                {
                                    writer2.WriteLine(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.FirList[i]);
                                }
                                writer2.Close();
                            }
                        }
                        else
                        {
                            // Same fallback as demodMode 0: the span is set to 4,000,000 and the
                            // analyzer protocol is recalculated.
                            CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq = 4000000;
                            BELTANIXDongleFunction.CalculateSAProtocolParam(CurrentBELTANIXDongle);
                        }
                    }
                }
            }

            // length is the write cursor into a 512-byte buffer, and only the first length bytes
            // are sent. Bytes 0–5 are a fixed header: 0x10, 0x10 and four zeros.
            UInt16 length = 0;
            byte[] command = new byte[0x200];
            command[length++] = 0x10;
            command[length++] = 0x10;
            command[length++] = 0x00;
            command[length++] = 0x00;
            command[length++] = 0x00;
            command[length++] = 0x00;
            ////command length
            length += 2;
            // Bytes 6–7 are skipped here and filled with the body length once the end is known.
            // The 0x00 at index 8 is the tag of the working-mode field, which follows the same
            // tag-then-value layout as every field after it.
            command[length++] = 0x00;
            ////working mode
            command[length++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.WorkingMode & 0xFF);
            // Integer values are written least significant byte first by shifting and masking.
            // Masking with 0xFF keeps every Convert.ToByte in range. WorkingMode occupies bytes
            // 9–12.
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.WorkingMode >> 8) & 0xFF);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.WorkingMode >> 16) & 0xFF);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.WorkingMode >> 24) & 0xFF);
            ////start frequency
            command[length++] = 0x01;
            // Tag 0x01 sits at byte 13, followed by all eight bytes of StartFreq at 14–21, low
            // byte first.
            command[length++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.StartFreq & 0xFF);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.StartFreq >> 8) & 0xFF);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.StartFreq >> 16) & 0xFF);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.StartFreq >> 24) & 0xFF);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.StartFreq >> 32) & 0xFF);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.StartFreq >> 40) & 0xFF);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.StartFreq >> 48) & 0xFF);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.StartFreq >> 56) & 0xFF);
            ////step frequency
            command[length++] = 0x02;
            // Tag 0x02 sits at byte 22, and StepFreq takes eight bytes at 23–30.
            command[length++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.StepFreq & 0xFF);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.StepFreq >> 8) & 0xFF);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.StepFreq >> 16) & 0xFF);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.StepFreq >> 24) & 0xFF);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.StepFreq >> 32) & 0xFF);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.StepFreq >> 40) & 0xFF);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.StepFreq >> 48) & 0xFF);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.StepFreq >> 56) & 0xFF);
            ////sweeppoints
            command[length++] = 0x03;
            // Tag 0x03 sits at byte 31. Only the low 32 bits of SweepingPoints are sent, at bytes
            // 32–35.
            command[length++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.SweepingPoints & 0xff);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.SweepingPoints >> 8) & 0xff);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.SweepingPoints >> 16) & 0xff);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.SweepingPoints >> 24) & 0xff);
            ////one decades value
            command[length++] = 0x04;
            // Tag 0x04 sits at byte 36, and the first four bytes of BitConverter.GetBytes go to
            // 37–40. BitConverter uses the machine's byte order, which is little-endian on x86 and
            // x64 and matches the shifted fields.
            byte[] onceValue = System.BitConverter.GetBytes(CurrentBELTANIXDongle.Protocol.OneDecadesValue);
            command[length++] = onceValue[0];
            command[length++] = onceValue[1];
            command[length++] = onceValue[2];
            command[length++] = onceValue[3];
            ////Decades Value
            command[length++] = 0x05;
            // Tag 0x05 sits at byte 41, and the value takes bytes 42–45. Tag 0x06 is not used, so
            // the next tag is 0x07.
            byte[] decadesValue = System.BitConverter.GetBytes(CurrentBELTANIXDongle.Protocol.DecadesValue);
            command[length++] = decadesValue[0];
            command[length++] = decadesValue[1];
            command[length++] = decadesValue[2];
            command[length++] = decadesValue[3];
            ////Pulse Number
            command[length++] = 0x07;
            // Unlike the masked fields, PulseNumber is converted without a mask, so values outside
            // 0–255 throw OverflowException. It lands at byte 47.
            command[length++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.PulseNumber);
            ////MainInterval
            command[length++] = 0x08;
            // Doubles go out as their eight BitConverter bytes. MainInterval sits at 49–56, and
            // the array `by` is reused for the next doubles.
            byte[] by = System.BitConverter.GetBytes(CurrentBELTANIXDongle.Protocol.MainInterval);
            command[length++] = by[0];
            command[length++] = by[1];
            command[length++] = by[2];
            command[length++] = by[3];
            command[length++] = by[4];
            command[length++] = by[5];
            command[length++] = by[6];
            command[length++] = by[7];
            ////SignalOnInterval
            command[length++] = 0x09;
            by = System.BitConverter.GetBytes(CurrentBELTANIXDongle.Protocol.SignalOnInterval);
            // SignalOnInterval occupies bytes 58–65, after tag 0x09 at byte 57.
            command[length++] = by[0];
            command[length++] = by[1];
            command[length++] = by[2];
            command[length++] = by[3];
            command[length++] = by[4];
            command[length++] = by[5];
            command[length++] = by[6];
            command[length++] = by[7];
            ////SignalOffInterval
            command[length++] = 0x0A;
            by = System.BitConverter.GetBytes(CurrentBELTANIXDongle.Protocol.SignalOffInterval);
            // SignalOffInterval occupies bytes 67–74, after tag 0x0A at byte 66.
            command[length++] = by[0];
            command[length++] = by[1];
            command[length++] = by[2];
            command[length++] = by[3];
            command[length++] = by[4];
            command[length++] = by[5];
            command[length++] = by[6];
            command[length++] = by[7];
            ////CsiWidth
            command[length++] = 0x0B;
            // CsiWidth is two bytes at 76–77. For example, 32768 goes out as 0x00 then 0x80.
            command[length++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.CsiWidth & 0xff);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.CsiWidth >> 8) & 0xff);
            ////CsiHeight
            command[length++] = 0x0C;
            // CsiHeight occupies bytes 79–80, and Group follows at 82–83.
            command[length++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.CsiHeight & 0xff);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.CsiHeight >> 8) & 0xff);
            ////Group
            command[length++] = 0x0D;
            command[length++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.Group & 0xff);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.Group >> 8) & 0xff);
            ////CSI Sync Interval
            command[length++] = 0x0E;
            by = System.BitConverter.GetBytes(CurrentBELTANIXDongle.Protocol.SyncInterval);
            // The sync interval double occupies bytes 85–92, after tag 0x0E.
            command[length++] = by[0];
            command[length++] = by[1];
            command[length++] = by[2];
            command[length++] = by[3];
            command[length++] = by[4];
            command[length++] = by[5];
            command[length++] = by[6];
            command[length++] = by[7];
            ////clock pll5 div
            command[length++] = 0x0F;
            // ClkPll5Div is already a byte and is copied without conversion to byte 94.
            command[length++] = CurrentBELTANIXDongle.Protocol.ClkPll5Div;
            ////clock pll5 num
            command[length++] = 0x10;
            // The PLL numerator occupies bytes 96–99, and the denominator below takes 101–104.
            command[length++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.ClkPll5Num & 0xff);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.ClkPll5Num >> 8) & 0xff);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.ClkPll5Num >> 16) & 0xff);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.ClkPll5Num >> 24) & 0xff);
            ////clock pll5 denom
            command[length++] = 0x11;
            command[length++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.ClkPll5Denom & 0xff);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.ClkPll5Denom >> 8) & 0xff);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.ClkPll5Denom >> 16) & 0xff);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.ClkPll5Denom >> 24) & 0xff);
            ////clock pll5 post div
            command[length++] = 0x12;
            // The post divider and video divider are single raw bytes at 106 and 108.
            command[length++] = CurrentBELTANIXDongle.Protocol.ClkPll5PostDiv;
            ////clock video div
            command[length++] = 0x13;
            command[length++] = CurrentBELTANIXDongle.Protocol.ClkVideoDiv;
            ////gpio toggle Interval
            command[length++] = 0x14;
            by = System.BitConverter.GetBytes(CurrentBELTANIXDongle.Protocol.GpioToggleInterval);
            // GpioToggleInterval is eight bytes at 110–117.
            command[length++] = by[0];
            command[length++] = by[1];
            command[length++] = by[2];
            command[length++] = by[3];
            command[length++] = by[4];
            command[length++] = by[5];
            command[length++] = by[6];
            command[length++] = by[7];
            ////clock div
            command[length++] = 0x15;
            // ClockDiv is two bytes at 119–120. For example, 100 goes out as 0x64 then 0x00.
            command[length++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.ClockDiv & 0xff);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.ClockDiv >> 8) & 0xff);
            ////Clock Freq
            command[length++] = 0x16;
            // ClockFreq is a double in eight bytes at 122–129.
            byte[] doubleBytes = BitConverter.GetBytes(CurrentBELTANIXDongle.Protocol.ClockFreq);
            command[length++] = doubleBytes[0];
            command[length++] = doubleBytes[1];
            command[length++] = doubleBytes[2];
            command[length++] = doubleBytes[3];
            command[length++] = doubleBytes[4];
            command[length++] = doubleBytes[5];
            command[length++] = doubleBytes[6];
            command[length++] = doubleBytes[7];
            // This 0x17 is the tag of the DacData field written next at bytes 131–132. It is
            // placed before the DAC comment, not after it.
            command[length++] = 0x17;
            ////DAC AD9767 DATA
            command[length++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.DacData & 0xff);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.DacData >> 8) & 0xff);
            ////DAC AD9360 DATA
            command[length++] = 0x18;
            // DacData2 occupies bytes 134–135, after tag 0x18, and Aux follows at 137–138.
            command[length++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.DacData2 & 0xff);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.DacData2 >> 8) & 0xff);
            ////AUX
            command[length++] = 0x19;
            command[length++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.Aux & 0xff);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.Aux >> 8) & 0xff);

            ////Start Attn Value
            command[length++] = 0x1A;
            // StartAttnValue is a double at bytes 140–147, and the same array is reused for
            // AttnStep.
            byte[] doubleAttnvalue = System.BitConverter.GetBytes(CurrentBELTANIXDongle.Protocol.StartAttnValue);
            command[length++] = doubleAttnvalue[0];
            command[length++] = doubleAttnvalue[1];
            command[length++] = doubleAttnvalue[2];
            command[length++] = doubleAttnvalue[3];
            command[length++] = doubleAttnvalue[4];
            command[length++] = doubleAttnvalue[5];
            command[length++] = doubleAttnvalue[6];
            command[length++] = doubleAttnvalue[7];
            ////Attn Step
            command[length++] = 0x1B;
            // AttnStep is a double at bytes 149–156.
            doubleAttnvalue = System.BitConverter.GetBytes(CurrentBELTANIXDongle.Protocol.AttnStep);
            command[length++] = doubleAttnvalue[0];
            command[length++] = doubleAttnvalue[1];
            command[length++] = doubleAttnvalue[2];
            command[length++] = doubleAttnvalue[3];
            command[length++] = doubleAttnvalue[4];
            command[length++] = doubleAttnvalue[5];
            command[length++] = doubleAttnvalue[6];
            command[length++] = doubleAttnvalue[7];
            ////Attn Points
            command[length++] = 0x1C;
            // AttnPoints occupies bytes 158–161, which leaves the cursor at 162 (0xA2) for
            // whichever tail follows.
            command[length++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.AttnPoints & 0xff);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.AttnPoints >> 8) & 0xff);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.AttnPoints >> 16) & 0xff);
            command[length++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.AttnPoints >> 24) & 0xff);

            // The tail depends on ate. ATE writes calibration fields at the cursor, while the
            // other branch writes scope and analog fields from index 0xA2, which is the same
            // position, 162. Either way the tail starts right after AttnPoints.
            if (ate)
            {
                ////ate cali ampl				
                command[length++] = 0x1D;
                // sg_cali_ampl is eight bytes at 163–170, after tag 0x1D at 162. Tag 0x1E and the
                // raw byte sg_oapwr follow at 171–172, leaving length at 173.
                byte[] sg_cali_ampl_t = System.BitConverter.GetBytes(sg_cali_ampl);
                command[length++] = sg_cali_ampl_t[0];
                command[length++] = sg_cali_ampl_t[1];
                command[length++] = sg_cali_ampl_t[2];
                command[length++] = sg_cali_ampl_t[3];
                command[length++] = sg_cali_ampl_t[4];
                command[length++] = sg_cali_ampl_t[5];
                command[length++] = sg_cali_ampl_t[6];
                command[length++] = sg_cali_ampl_t[7];
                ////ate sg_oapwr				
                command[length++] = 0x1E;
                command[length++] = sg_oapwr;
            }
            else
            {
                // now_index is a separate cursor, so length does not move while these fields are
                // written and is set from now_index afterwards.
                int now_index = 0xA2;
                ////Scope Gain
                command[now_index++] = 0x1F;
                // The scope gain lands at byte 163, the trigger method at 165 and the clock index
                // at 167.
                command[now_index++] = CurrentBELTANIXDongle.Protocol.SGain;
                ////TriggerMothed
                command[now_index++] = 0x20;
                command[now_index++] = CurrentBELTANIXDongle.Protocol.TriggerMothed;
                ////ClockIndex
                command[now_index++] = 0x21;
                command[now_index++] = CurrentBELTANIXDongle.Protocol.ClockIndex;

                #region analog
                // Each register is a tag followed by its 16-bit value, low byte first. Tags
                // 0x28–0x2D carry Reg22–Reg27 and fill bytes 168–185.
                command[now_index++] = 0x28;
                command[now_index++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.Ad9106Reg22 & 0xff);
                command[now_index++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.Ad9106Reg22 >> 8) & 0xff);
                command[now_index++] = 0x29;
                command[now_index++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.Ad9106Reg23 & 0xff);
                command[now_index++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.Ad9106Reg23 >> 8) & 0xff);
                command[now_index++] = 0x2A;
                command[now_index++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.Ad9106Reg24 & 0xff);
                command[now_index++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.Ad9106Reg24 >> 8) & 0xff);
                command[now_index++] = 0x2B;
                command[now_index++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.Ad9106Reg25 & 0xff);
                command[now_index++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.Ad9106Reg25 >> 8) & 0xff);
                command[now_index++] = 0x2C;
                command[now_index++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.Ad9106Reg26 & 0xff);
                command[now_index++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.Ad9106Reg26 >> 8) & 0xff);
                command[now_index++] = 0x2D;
                command[now_index++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.Ad9106Reg27 & 0xff);
                command[now_index++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.Ad9106Reg27 >> 8) & 0xff);

                // From here each tag is not the register number: Reg2E goes under tag 0x2F, up to
                // Reg35 under tag 0x36. Tags 0x2E and 0x37 are not written.
                command[now_index++] = 0x2F;
                command[now_index++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.Ad9106Reg2E & 0xff);
                command[now_index++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.Ad9106Reg2E >> 8) & 0xff);
                command[now_index++] = 0x30;
                command[now_index++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.Ad9106Reg2F & 0xff);
                command[now_index++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.Ad9106Reg2F >> 8) & 0xff);
                command[now_index++] = 0x31;
                command[now_index++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.Ad9106Reg30 & 0xff);
                command[now_index++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.Ad9106Reg30 >> 8) & 0xff);
                command[now_index++] = 0x32;
                command[now_index++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.Ad9106Reg31 & 0xff);
                command[now_index++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.Ad9106Reg31 >> 8) & 0xff);
                command[now_index++] = 0x33;
                command[now_index++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.Ad9106Reg32 & 0xff);
                command[now_index++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.Ad9106Reg32 >> 8) & 0xff);
                command[now_index++] = 0x34;
                command[now_index++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.Ad9106Reg33 & 0xff);
                command[now_index++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.Ad9106Reg33 >> 8) & 0xff);
                command[now_index++] = 0x35;
                command[now_index++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.Ad9106Reg34 & 0xff);
                command[now_index++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.Ad9106Reg34 >> 8) & 0xff);
                command[now_index++] = 0x36;
                command[now_index++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.Ad9106Reg35 & 0xff);
                command[now_index++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.Ad9106Reg35 >> 8) & 0xff);

                // Reg3E and Reg3F go under tags 0x38 and 0x39.
                command[now_index++] = 0x38;
                command[now_index++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.Ad9106Reg3E & 0xff);
                command[now_index++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.Ad9106Reg3E >> 8) & 0xff);
                command[now_index++] = 0x39;
                command[now_index++] = System.Convert.ToByte(CurrentBELTANIXDongle.Protocol.Ad9106Reg3F & 0xff);
                command[now_index++] = System.Convert.ToByte((CurrentBELTANIXDongle.Protocol.Ad9106Reg3F >> 8) & 0xff);
                #endregion analog
                // The six bytes for tags 0x1F–0x21 plus sixteen registers of three bytes each
                // leave now_index at 162 + 6 + 48 = 216.
                length = System.Convert.ToUInt16(now_index);
            }
            ////Command length	
            command[6] = System.Convert.ToByte((length - 8) & 0xff);
            // Together with byte 6 set just above, this stores the body length. A non-ATE length
            // of 216 gives 216 − 8 = 208 (0xD0) and (209 >> 8) = 0, and an ATE length of 173 gives
            // 165 (0xA5) and 0. The count excludes the eight header bytes and the six trailer
            // bytes added next.
            command[7] = System.Convert.ToByte(((length - 7) >> 8) & 0xff);
            ////end 4 byte
            command[length++] = 0xAA;
            // The trailer is four 0xAA bytes followed by 0x10 0x03, which brings the final length
            // to 222 without ATE or 179 with it, well inside the 512-byte buffer.
            command[length++] = 0xAA;
            command[length++] = 0xAA;
            command[length++] = 0xAA;
            command[length++] = 0x10;
            command[length++] = 0x03;

            if (outputEnable)
            {
                // Debug dump that overwrites command.txt with a readable subset of the Protocol
                // values. The register, attenuation and DAC fields are not included.
                StreamWriter writer = new StreamWriter(FoldersOperation.MasterFolderPath + "/command.txt");
                writer.WriteLine("mode:" + CurrentBELTANIXDongle.Protocol.WorkingMode);
                writer.WriteLine("start freq:" + CurrentBELTANIXDongle.Protocol.StartFreq);
                writer.WriteLine("step:" + CurrentBELTANIXDongle.Protocol.StepFreq);
                writer.WriteLine("points:" + CurrentBELTANIXDongle.Protocol.SweepingPoints);
                writer.WriteLine("one decade:" + CurrentBELTANIXDongle.Protocol.OneDecadesValue);
                writer.WriteLine("decades:" + CurrentBELTANIXDongle.Protocol.DecadesValue);
                writer.WriteLine("pulse number:" + CurrentBELTANIXDongle.Protocol.PulseNumber);
                writer.WriteLine("main interval:" + CurrentBELTANIXDongle.Protocol.MainInterval);
                writer.WriteLine("signal on interval:" + CurrentBELTANIXDongle.Protocol.SignalOnInterval);
                writer.WriteLine("signal off interval:" + CurrentBELTANIXDongle.Protocol.SignalOffInterval);
                writer.WriteLine("csi width:" + CurrentBELTANIXDongle.Protocol.CsiWidth);
                writer.WriteLine("csi height:" + CurrentBELTANIXDongle.Protocol.CsiHeight);
                writer.WriteLine("csi group:" + CurrentBELTANIXDongle.Protocol.Group);
                writer.WriteLine("csi sync interval:" + CurrentBELTANIXDongle.Protocol.SyncInterval);
                writer.WriteLine("clock pll5 div:" + CurrentBELTANIXDongle.Protocol.ClkPll5Div);
                writer.WriteLine("clock pll5 num:" + CurrentBELTANIXDongle.Protocol.ClkPll5Num);
                writer.WriteLine("clock pll5 deom:" + CurrentBELTANIXDongle.Protocol.ClkPll5Denom);
                writer.WriteLine("clock pll5 post div:" + CurrentBELTANIXDongle.Protocol.ClkPll5PostDiv);
                writer.WriteLine("clock video div:" + CurrentBELTANIXDongle.Protocol.ClkVideoDiv);
                writer.WriteLine("clock div:" + CurrentBELTANIXDongle.Protocol.ClockDiv);
                writer.WriteLine("gpio toggle interval:" + CurrentBELTANIXDongle.Protocol.GpioToggleInterval);
                writer.WriteLine("clock freq:" + CurrentBELTANIXDongle.Protocol.ClockFreq);
                writer.Close();
            }
            // WorkingMode bit 20, which this method never sets or clears, decides whether Group
            // multiplies the expected package size, at two bytes per point. Example: width 32768,
            // height 1 and Group 4 give 65,536 + header with the bit clear, or 262,144 + header
            // with it set.
            if ((CurrentBELTANIXDongle.Protocol.WorkingMode & 0x00100000) == 0)
            {
                CurrentBELTANIXDongle.SADongleParameter.PackageLength = CurrentBELTANIXDongle.Protocol.CsiWidth * CurrentBELTANIXDongle.Protocol.CsiHeight * 2 + BELTANIXDongleFunction.PackageHeaderLength;
            }
            else
            {
                CurrentBELTANIXDongle.SADongleParameter.PackageLength = CurrentBELTANIXDongle.Protocol.CsiWidth * CurrentBELTANIXDongle.Protocol.CsiHeight * CurrentBELTANIXDongle.Protocol.Group * 2 + BELTANIXDongleFunction.PackageHeaderLength;
            }
            
            // The first matching mode wins: zero span, then two-to-one, log, hopping and scope,
            // with FFT points as the default. The scope case leaves SeriesArraySize unchanged and
            // only resets both group indexes to 0.
            if (CurrentBELTANIXDongle.SADongleParameter.ZeroSpan.IsZeroSpan)
            {
                CurrentBELTANIXDongle.SADongleParameter.Figure.SeriesArraySize = CurrentBELTANIXDongle.SADongleParameter.ZeroSpan.TriggerLength;
            }
            else if (CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.UseSweepTwoToOne)
            {
                // Example: 4 frames of 1024 points give a series size of 4096.
                CurrentBELTANIXDongle.SADongleParameter.Figure.SeriesArraySize = CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.FrameNumber * CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.Points;
            }
            else if (CurrentBELTANIXDongle.SADongleParameter.LogSweep.UseLogSweep)
            {
                CurrentBELTANIXDongle.SADongleParameter.Figure.SeriesArraySize = CurrentBELTANIXDongle.SADongleParameter.LogSweep.FrameNumber * CurrentBELTANIXDongle.SADongleParameter.LogSweep.PointsOfEveryFrame;
            }
            else if (CurrentBELTANIXDongle.SADongleParameter.Hopping.UseHopping)
            {
                // The hopping series size is Points times the number of hopping entries, so an
                // empty hopping list gives 0.
                CurrentBELTANIXDongle.SADongleParameter.Figure.SeriesArraySize = CurrentBELTANIXDongle.SADongleParameter.Hopping.Points * CurrentBELTANIXDongle.SADongleParameter.Hopping.hopping.Count;
            }
            else if (CurrentBELTANIXDongle.SADongleParameter.Scope.ScopeMode)
            {
                CurrentBELTANIXDongle.SADongleParameter.Scope.GroupIndex = 0;
                scopeGroupIndex = 0;
            }
            else
            {
                // Default: one series point per FFT point, using the count as the mode-specific
                // code above left it.
                CurrentBELTANIXDongle.SADongleParameter.Figure.SeriesArraySize = CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints;
            }

            CurrentBELTANIXDongle.SADongleParameter.FftFir.FftFirList.Clear();
            // The FFT window filter is rebuilt on every call from FirIndex, RbwCoff and the final
            // point count, so it always matches the current FFT size.
            CurrentBELTANIXDongle.SADongleParameter.FftFir.FftFirList.AddRange(new FIR().getFir(CurrentBELTANIXDongle.SADongleParameter.FftFir.FirIndex, CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.RbwCoff, CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints));
            CurrentBELTANIXDongle.SADongleParameter.Fir.FirList.Clear();
            // The general filter is rebuilt with 64 taps from its own mode and fc. On the
            // demodulation paths this fc is not the normalised demod cutoff, which lives in
            // SADemodulation.Fir.
            CurrentBELTANIXDongle.SADongleParameter.Fir.FirList.AddRange(new FIR().getFIR(CurrentBELTANIXDongle.SADongleParameter.Fir.mode, CurrentBELTANIXDongle.SADongleParameter.Fir.fc, 64, 1));
            try
            {
                // Clear runs before getRawFir is evaluated, so if getRawFir throws, the empty
                // catch leaves RawFir.FirList empty and the method carries on.
                if (CurrentBELTANIXDongle.SADongleParameter.RawFir.FirEnable)
                {
                    CurrentBELTANIXDongle.SADongleParameter.RawFir.FirList.Clear();
                    CurrentBELTANIXDongle.SADongleParameter.RawFir.FirList.AddRange(new FIR().getRawFir(CurrentBELTANIXDongle.SADongleParameter.RawFir.firLength, System.Convert.ToInt32(CurrentBELTANIXDongle.Protocol.ClockDiv)));
                }
            }
            catch (Exception ex)
            {
            }
            // These two values are reset on every command, before any chart is reinitialised.
            firstData = true;
            llbandThreshold = 0;

            // When ckickAuxButton is true, this chart init and the auxiliary re-clicks near the
            // end are skipped. The flag is then cleared, so it affects only one call.
            if (!ckickAuxButton)
            {
                SpectralAnalysisChartInit(tchSpectralAnalysis);
            }
            // Frequency-time mode clears all nine waterfall series, 0 to 8, before the axes are
            // set up again.
            if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == (UInt16)Mode.FreqTime)
            {
                tchWaterfall.Series(0).Clear();
                tchWaterfall.Series(1).Clear();
                tchWaterfall.Series(2).Clear();
                tchWaterfall.Series(3).Clear();
                tchWaterfall.Series(4).Clear();
                tchWaterfall.Series(5).Clear();
                tchWaterfall.Series(6).Clear();
                tchWaterfall.Series(7).Clear();
                tchWaterfall.Series(8).Clear();
                // STFT index 0 is a spectrum-over-time view: the level axis runs from Attn down to
                // Attn − 100 dB in steps of 10. The bottom axis spans the figure's start and end
                // bin positions in ten equal increments.
                if (CurrentBELTANIXDongle.SADongleParameter.FreqTime.STFTModeIndex == 0)
                {
                    tchWaterfall.Axis.Bottom.Labels.Style = TeeChart.EAxisLabelStyle.talText;
                    tchWaterfall.Axis.Left.Increment = 10;
                    tchWaterfall.Axis.Left.SetMinMax(CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn, CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn - 100);
                    tchWaterfall.Axis.Bottom.Increment = System.Convert.ToDouble(CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition - CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition) / 10;
                    tchWaterfall.Axis.Bottom.SetMinMax(CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition, CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition);
                    tchWaterfall.Axis.Left.Title.Caption = "Ref [dBm]";
                    string tempString = Unit.UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq);
                    // Edge labels are in units of 10^9 Hz, rounded to one decimal, with realSpan
                    // rounded to an integer and then multiplied by 1000. Example: centre
                    // 2,400,000,000 and realSpan 20,000 give a half span of 10,000,000 and a left
                    // edge of 2,390,000,000, which is shown as "2.4", the same label as the
                    // centre.
                    UInt64 temp1 = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq - System.Convert.ToUInt64(CurrentBELTANIXDongle.SADongleParameter.FreqTime.realSpan) * 1000 / 2;
                    UInt64 temp2 = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq + System.Convert.ToUInt64(CurrentBELTANIXDongle.SADongleParameter.FreqTime.realSpan) * 1000 / 2;
                    UInt64 temp3 = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq;
                    // Series 6 receives eleven null points that act as text labels. Only the
                    // first, middle and last carry text, and the others get " " so the tick
                    // spacing stays even.
                    tchWaterfall.Series(6).AddNullXY(tchWaterfall.Axis.Bottom.Minimum, 0, System.Convert.ToString(System.Math.Round(System.Convert.ToDouble(temp1) / 1000000000, 1)));
                    tchWaterfall.Series(6).AddNullXY(tchWaterfall.Axis.Bottom.Minimum + tchWaterfall.Axis.Bottom.Increment, 0, " ");
                    tchWaterfall.Series(6).AddNullXY(tchWaterfall.Axis.Bottom.Minimum + tchWaterfall.Axis.Bottom.Increment * 2, 0, " ");
                    tchWaterfall.Series(6).AddNullXY(tchWaterfall.Axis.Bottom.Minimum + tchWaterfall.Axis.Bottom.Increment * 3, 0, " ");
                    tchWaterfall.Series(6).AddNullXY(tchWaterfall.Axis.Bottom.Minimum + tchWaterfall.Axis.Bottom.Increment * 4, 0, " ");
                    tchWaterfall.Series(6).AddNullXY((tchWaterfall.Axis.Bottom.Maximum - tchWaterfall.Axis.Bottom.Minimum) / 2, 0, System.Convert.ToString(System.Math.Round(System.Convert.ToDouble(temp3) / 1000000000, 1)));
                    tchWaterfall.Series(6).AddNullXY(tchWaterfall.Axis.Bottom.Maximum - tchWaterfall.Axis.Bottom.Increment * 4, 0, " ");
                    tchWaterfall.Series(6).AddNullXY(tchWaterfall.Axis.Bottom.Maximum - tchWaterfall.Axis.Bottom.Increment * 3, 0, " ");
                    tchWaterfall.Series(6).AddNullXY(tchWaterfall.Axis.Bottom.Maximum - tchWaterfall.Axis.Bottom.Increment * 2, 0, " ");
                    tchWaterfall.Series(6).AddNullXY(tchWaterfall.Axis.Bottom.Maximum - tchWaterfall.Axis.Bottom.Increment, 0, " ");
                    tchWaterfall.Series(6).AddNullXY(tchWaterfall.Axis.Bottom.Maximum, 0, System.Convert.ToString(System.Math.Round(System.Convert.ToDouble(temp2) / 1000000000, 1)));
                    tchWaterfall.Axis.Bottom.Title.Caption = Constant.SpectralAnalysisAxisTitle[(int)AxisTitle.CenterFrequency] + "[" + tempString + "]";
                }
                else if (CurrentBELTANIXDongle.SADongleParameter.FreqTime.STFTModeIndex == 1)
                {
                    // STFT index 1 is an I/Q scatter. Both axes run from −50 to 50 and are
                    // captioned Q and I, and series 2 gets the stored X, Y and Z lists.
                    tchWaterfall.Axis.Bottom.Labels.Style = TeeChart.EAxisLabelStyle.talValue;
                    tchWaterfall.Axis.Left.Increment = 10;
                    tchWaterfall.Axis.Left.SetMinMax(50, -50);
                    tchWaterfall.Axis.Bottom.Increment = 10;
                    tchWaterfall.Axis.Bottom.SetMinMax(50, -50);
                    tchWaterfall.Axis.Left.Title.Caption = "Q data";
                    tchWaterfall.Axis.Bottom.Title.Caption = "I data";
                    tchWaterfall.Series(2).asPoint3D.AddArrayXYZ((Object)waterfallX.ToArray(), (Object)waterfallY.ToArray(), (Object)waterfallZ.ToArray());
                }

                // The time axis unit is scaled down at most twice. Example: 0.0005 s becomes 0.5,
                // which is still below 1, so it becomes 500 us; 2.5 stays in seconds. The result
                // is rounded to three decimals.
                double totalTime = CurrentBELTANIXDongle.SADongleParameter.FreqTime.totalTime;
                string unit = "s";
                if (totalTime < 1)
                {
                    totalTime *= 1000;
                    unit = "ms";
                }
                if (totalTime < 1)
                {
                    totalTime *= 1000;
                    unit = "us";
                }
                totalTime = Math.Round(totalTime, 3);
                tchWaterfall.Axis.DepthTop.Increment = totalTime / 2;
                tchWaterfall.Axis.DepthTop.SetMinMax(0, totalTime);
                tchWaterfall.Axis.DepthTop.Title.Caption = "total time(" + unit + ")";
            }
            // Each demodMode has two eye-type chart indexes: 2 and 3 for mode 1, and 5 and 6 for
            // mode 0. Any other combination leaves eyeCount as it is.
            bool isChangedEyeCount = false;
            if ((CurrentBELTANIXDongle.SADongleParameter.SADemodulation.demodMode == 1 && CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 2) || (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.demodMode == 0 && CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 5))
            {
                // The first chart type takes its symbol count from the EyeDiagramSymbolNumber
                // entry at eyeModeIndex. The chart is rebuilt only when that count differs from
                // the stored one.
                if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeCount != System.Convert.ToInt32(CallaZa.Demodulation.EyeDiagramSymbolNumber[CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeModeIndex]))
                {
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeCount = System.Convert.ToInt32(CallaZa.Demodulation.EyeDiagramSymbolNumber[CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeModeIndex]);
                    isChangedEyeCount = true;
                }
            }
            else if ((CurrentBELTANIXDongle.SADongleParameter.SADemodulation.demodMode == 1 && CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 3) || (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.demodMode == 0 && CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 6))
            {
                // The second chart type uses eyeNumber directly, again triggering a rebuild only
                // on a change.
                if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeCount != CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeNumber)
                {
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeCount = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeNumber;
                    isChangedEyeCount = true;
                }
            }
            if (isChangedEyeCount)
            {
                // A rebuild clears every eye series up to EyeChartSeriesMaxValue before
                // Make_Eye_Chart recreates them.
                for (int i = 0; i < Constant.EyeChartSeriesMaxValue; i++)
                {
                    tchEye.Series(i).Clear();
                }
                int number = 0;
                if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.demodMode == 0 && CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 5)
                {
                    // Lines per eye are the series budget divided by eyeCount, halved for mode 0
                    // chart 5, which also passes twice the symbol count. Example: 64 series and
                    // eyeCount 4 give 16 lines, or 8 in the halved case.
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.lineNumber = System.Convert.ToInt32(Constant.EyeChartSeriesMaxValue / CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeCount) / 2;
                    number = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Symbol * 2;
                }
                else
                {
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.lineNumber = System.Convert.ToInt32(Constant.EyeChartSeriesMaxValue / CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeCount);
                    number = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Symbol;
                }
                Make_Eye_Chart(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeCount, number);
            }
            // DataSequenceInit runs after the series sizes, filters and eye setup above have been
            // settled.
            DataSequenceInit();
            
            // This check is not tied to frequency-time mode: whenever STFTModeIndex is 1, series 2
            // gets zeroed X and Y arrays paired with the current waterfallZ values. Any failure is
            // swallowed.
            if (CurrentBELTANIXDongle.SADongleParameter.FreqTime.STFTModeIndex == 1)//I/Q
            {
                try
                {
                    double[] temp1 = new double[waterfallZ.Count];
                    double[] temp2 = new double[waterfallZ.Count];
                    tchWaterfall.Series(2).asPoint3D.AddArrayXYZ((Object)temp1, (Object)temp2, (Object)waterfallZ.ToArray());
                }
                catch (Exception ex)
                {
                }
            }
            // The frequency calibration uses the final point count, display window, span and
            // centre, so it has to run after all the mode-specific changes above.
            makFreqCaliValue(CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints, CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition, CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition, CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq, CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq);
            refresh_TSG_Info(CurrentBELTANIXDongle);
            mark_init();
            // The panel, marker and info refreshes run after calibration, in this order, and read
            // the same CurrentBELTANIXDongle instance.
            Write_to_Panel(CurrentBELTANIXDongle);
            // Scope band 1 rebuilds the in-phase and quadrature reference tables, one entry per
            // FFT point, starting from empty lists.
            if (CurrentBELTANIXDongle.SADongleParameter.Scope.ScopeBand == 1)
            {
                iLo.Clear();
                qLo.Clear();
                // The gap inserted between blocks is ceil(ClockFreq × TimeBase × 10) samples,
                // unless UseTempPoint supplies a stored value. When it does not, the computed
                // value is saved back into TempPoints.
                int temp1 = System.Convert.ToInt32(Math.Ceiling(CurrentBELTANIXDongle.Protocol.ClockFreq * CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBase * 10));
                if (CurrentBELTANIXDongle.SADongleParameter.Scope.UseTempPoint)
                {
                    temp1 = CurrentBELTANIXDongle.SADongleParameter.Scope.TempPoints;
                }
                else
                {
                    CurrentBELTANIXDongle.SADongleParameter.Scope.TempPoints = temp1;
                }
                int temp2 = 0;
                int index = -1;
                // Indices run consecutively within each block of CsiWidth × CsiHeight points and
                // jump forward by the gap at each block boundary. Example: a block of 4 and a gap
                // of 10 give indices 0, 1, 2, 3, then 3 + 10 + 1 = 14, 15, 16, 17.
                for (int i = 0; i < CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints; i++)
                {
                    if ((i % (CurrentBELTANIXDongle.Protocol.CsiWidth * CurrentBELTANIXDongle.Protocol.CsiHeight) == 0) && (i != 0))
                    {
                        index = temp2 + temp1 + 1;
                    }
                    else
                    {
                        index++;
                    }
                    temp2 = index;
                    // Each table entry is a sine or cosine of amplitude 2 with a period of
                    // ClockDiv samples. Example: with ClockDiv 4, index 0 gives (2, 0), index 1
                    // gives about (0, 2) and index 2 gives about (−2, 0). A ClockDiv of 0 produces
                    // NaN entries instead of an exception.
                    iLo.Add(2 * Math.Cos(2 * Math.PI * index / CurrentBELTANIXDongle.Protocol.ClockDiv));
                    qLo.Add(2 * Math.Sin(2 * Math.PI * index / CurrentBELTANIXDongle.Protocol.ClockDiv));
                }
            }
            if (!ckickAuxButton)
            {
                // Density and waterfall are switched back on by activating their series and
                // clicking their auxiliary buttons programmatically, which runs those buttons'
                // click handlers.
                if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.isDensity)
                {
                    tchSpectralAnalysis.Series(1).Active = true;
                    btnAuxiliaryFuction[(int)AuxiliaryFunctionButtonIndex.Density].PerformClick();
                }
                if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.isWaterfall)
                {
                    tchSpectralAnalysis.Series(8).Active = true;
                    btnAuxiliaryFuction[(int)AuxiliaryFunctionButtonIndex.Waterfall].PerformClick();
                }
            }
            else
            {
                ckickAuxButton = false;
            }
            // Channel power is restarted against the spectral chart whenever its shared enable
            // flag is set.
            if (SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.Enable)
            {
                Start_ChannelPower_Function(tchSpectralAnalysis, CurrentBELTANIXDongle, SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower);
            }
            // The labels are read again here, and the second-function panel is refreshed only on
            // the analyzer paths and only when isATE is false.
            if (lblDeviceStatus[0].Text.Equals("Connected") || lblDeviceStatus[2].Text.Equals("Connected"))
            {
                if (!isATE)
                {
                    Update_Second_Function_Panel(System.Convert.ToString(pnlSecondFunctionButtons.Tag));
                }
            }
            // stop is cleared immediately before the write, and only the first length bytes of the
            // buffer, 222 or 179, are sent.
            stop = false;
            mySerialPort.Write(command, 0, length);
        }
    }
}
