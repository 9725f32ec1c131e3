#region Using directive.
using System;
using System.Collections.Generic;
using System.IO;
using DORMEVAN;
#endregion

#region Namespace of CallaZa.
namespace CallaZa
{
    /// <summary>
    /// Signal generator, waveform generator and parameter file of the dongle.
    /// </summary>
    public partial class BELTANIXDongleFunction
    {
        #region SG
        /// <summary>
        /// Builds Protocol from SGBaseParameter: WorkingMode (step kind, pulse, I/Q), start and
        /// step frequency, points, the pulse timing, the level sweep and Aux/clock.
        /// </summary>
        public static void CalculateSGProtocolParam(BELTANIXDongleInfo _BELTANIXDongleInfo)
        {
            SGBaseParameterStruct sg = _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter;
            ProtocolStruct protocol = _BELTANIXDongleInfo.Protocol;
            List<UInt64> hopping = _BELTANIXDongleInfo.SGDongleParameter.Hopping.hopping;

            protocol.StartFreq = sg.StartFreq;
            if (sg.HoppingFreq || (sg.SweepingFreq && sg.LogSweeping))
            {
                // The frequencies go out as the 0x11 table (StartSGHopping); the frame names the first.
                protocol.WorkingMode = (UInt32)CommonUIClass.TSGStepDefine.STEP_3_HOP;
                protocol.StepFreq = 0;
                protocol.SweepingPoints = Convert.ToUInt32(hopping.Count);
                if (hopping.Count > 0)
                {
                    protocol.StartFreq = hopping[0];
                }
            }
            else if (sg.SweepingFreq)
            {
                protocol.WorkingMode = (UInt32)CommonUIClass.TSGStepDefine.STEP_2_LIN;
                protocol.StepFreq = sg.StepFreq;
                protocol.SweepingPoints = sg.FreqScanPoints;
            }
            else
            {
                protocol.WorkingMode = (UInt32)CommonUIClass.TSGStepDefine.STEP_1;
                protocol.StepFreq = 0;
                protocol.SweepingPoints = 1;
            }
            if (sg.WithPulse)
            {
                protocol.WorkingMode |= (UInt32)CommonUIClass.TSGWorkingModeDefine.TSG_PULSE;
            }
            if (sg.WithIQ)
            {
                protocol.WorkingMode |= (UInt32)CommonUIClass.TSGWorkingModeDefine.TSG_RF;
            }

            // Each point is held for one pulse period; with pulse on, the signal is on for the
            // width after the delay and off for the rest of the period.
            protocol.MainInterval = sg.PulsePeriod;
            protocol.SyncInterval = sg.WithPulse ? sg.PulseDelay : 0;
            protocol.SignalOnInterval = sg.WithPulse ? sg.PulseWidth : sg.PulsePeriod;
            protocol.SignalOffInterval = sg.WithPulse ? sg.PulsePeriod - sg.PulseWidth : 0;
            protocol.PulseNumber = sg.PulseNumber;

            protocol.StartAttnValue = sg.StartLevel;
            protocol.AttnStep = sg.AmplDemod ? sg.StepLevel : 0;
            protocol.AttnPoints = sg.AmplDemod ? Math.Max(sg.AmplScanPoints, 1) : 1;

            protocol.Aux = Convert.ToUInt16(getAaux1Value(sg.Aux1Index) + 256 * sg.Aux2Index);
            protocol.ClockIndex = Convert.ToByte(sg.clockIndex);
        }

        /// <summary>
        /// Completes the linear sweep: start and stop kept within FreqMin..FreqMax (stop not below
        /// start), then the point count from the step, or the step from the point count, whichever
        /// was entered last (SetFreqStep).
        /// </summary>
        public static void CalculateSGFreq(BELTANIXDongleInfo _BELTANIXDongleInfo)
        {
            SGBaseParameterStruct sg = _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter;
            sg.StartFreq = Math.Min(Math.Max(sg.StartFreq, sg.FreqMin), sg.FreqMax);
            sg.StopFreq = Math.Min(Math.Max(sg.StopFreq, sg.StartFreq), sg.FreqMax);
            if (sg.SetFreqStep && sg.StepFreq > 0)
            {
                sg.FreqScanPoints = Convert.ToUInt32((sg.StopFreq - sg.StartFreq) / sg.StepFreq) + 1;
            }
            else
            {
                sg.FreqScanPoints = Math.Max(sg.FreqScanPoints, 2);
                sg.StepFreq = (sg.StopFreq - sg.StartFreq) / (sg.FreqScanPoints - 1);
            }
        }

        /// <summary>
        /// Completes the level sweep like CalculateSGFreq: the point count from the step or the
        /// step (to the attenuator resolution) from the point count (SetAmplStep).
        /// </summary>
        public static void CalculateSGAmpl(BELTANIXDongleInfo _BELTANIXDongleInfo)
        {
            SGBaseParameterStruct sg = _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter;
            double range = Math.Abs(sg.StopLevel - sg.StartLevel);
            if (sg.SetAmplStep && sg.StepLevel != 0)
            {
                sg.StepLevel = Math.Abs(sg.StepLevel) * Math.Sign(sg.StopLevel - sg.StartLevel == 0 ? 1 : sg.StopLevel - sg.StartLevel);
                sg.AmplScanPoints = Convert.ToUInt32(Math.Floor(range / Math.Abs(sg.StepLevel) + 1e-9)) + 1;
            }
            else
            {
                sg.AmplScanPoints = Math.Max(sg.AmplScanPoints, 2);
                sg.StepLevel = CalculateAttnValue((sg.StopLevel - sg.StartLevel) / (sg.AmplScanPoints - 1));
            }
        }

        /// <summary>
        /// A level (dB) on the attenuator grid of 0.25 dB, the nearest step.
        /// </summary>
        public static double CalculateAttnValue(double value)
        {
            return Math.Round(value * 4, MidpointRounding.AwayFromZero) / 4;
        }

        /// <summary>
        /// True when the pulse fits its period: period within the limits the entry allows (1 ms,
        /// with the pulse generator 20 µs, to 10 s), a positive width, and delay plus width not
        /// past the period less the 0.63 ms switching time (none with the pulse generator), and
        /// at least one pulse.
        /// </summary>
        public static bool IsPulseLegal(BELTANIXDongleInfo _BELTANIXDongleInfo)
        {
            SGBaseParameterStruct sg = _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter;
            double minPeriod = sg.PulseGen ? 0.00002 : 0.001;
            double switching = sg.PulseGen ? 0 : 0.00063;
            return sg.PulsePeriod >= minPeriod && sg.PulsePeriod <= 10
                && sg.PulseWidth > 0 && sg.PulseDelay >= 0
                && sg.PulseDelay + sg.PulseWidth <= sg.PulsePeriod - switching
                && sg.PulseNumber >= 1;
        }

        /// <summary>
        /// FreqScanPoints frequencies (mHz) spaced evenly on a log scale from StartFreq to StopFreq.
        /// </summary>
        public static IEnumerable<UInt64> getSGLogSweep(BELTANIXDongleInfo _BELTANIXDongleInfo)
        {
            SGBaseParameterStruct sg = _BELTANIXDongleInfo.SGDongleParameter.SGBaseParameter;
            List<UInt64> list = new List<UInt64>();
            UInt32 points = Math.Max(sg.FreqScanPoints, 2);
            double ratio = Convert.ToDouble(sg.StopFreq) / Convert.ToDouble(sg.StartFreq);
            for (int i = 0; i < points; i++)
            {
                list.Add(Convert.ToUInt64(sg.StartFreq * Math.Pow(ratio, Convert.ToDouble(i) / (points - 1))));
            }
            return list;
        }
        #endregion

        #region AWG
        /// <summary>
        /// AWG channels; AWGDongleParameter.Channel indexes it (0 is DAC1).
        /// </summary>
        public static string[] awgChannel = { "CH1", "CH2", "CH3", "CH4" };

        /// <summary>
        /// Fills the AD9106 registers from AWGDongleParameter: per channel the waveform selection
        /// (WAVx_yCONFIG), digital offset (DOF), constant (CST) and gain (DGAIN), and the DDS
        /// tuning word of Freq at Clock. Mode 0-3 are the prestored sine (DDS), sawtooth,
        /// pseudo-random and constant, 4-7 the same pulsed, 8 the RAM waveform and 9 the sine
        /// modulated by the RAM waveform. Offset and constant are 12-bit DAC codes, gain is in dB.
        /// </summary>
        public static void CalculateAWGParam(BELTANIXDongleInfo _BELTANIXDongleInfo)
        {
            AWGDongleParameterInfo awg = _BELTANIXDongleInfo.AWGDongleParameter;
            ProtocolStruct protocol = _BELTANIXDongleInfo.Protocol;
            int[] prestore = { 3, 1, 2, 0 };
            UInt16[] config = new UInt16[4];
            UInt16[] offset = new UInt16[4];
            UInt16[] constant = new UInt16[4];
            UInt16[] gain = new UInt16[4];
            for (int i = 0; i < awg.AwgParameterArray.Length; i++)
            {
                AWGSingleChannelParameterStruct channel = awg.AwgParameterArray[i];
                int waveSelect = 0;
                int prestoreSelect = 0;
                if (channel.Mode < 4)
                {
                    waveSelect = 1;
                    prestoreSelect = prestore[Math.Max(channel.Mode, 0)];
                }
                else if (channel.Mode < 8)
                {
                    waveSelect = 2;
                    prestoreSelect = prestore[channel.Mode - 4];
                }
                else if (channel.Mode == 9)
                {
                    waveSelect = 3;
                    prestoreSelect = 3;
                }
                config[i] = Convert.ToUInt16((prestoreSelect << 4) | waveSelect);
                offset[i] = getAD9106Word(channel.Offset);
                constant[i] = getAD9106Word(channel.Constant);
                gain[i] = getAD9106Word(1024 * Math.Pow(10, channel.Gain / 20));
            }
            // Registers run from DAC4 down to DAC1; the configuration registers hold two channels.
            protocol.Ad9106Reg22 = offset[3];
            protocol.Ad9106Reg23 = offset[2];
            protocol.Ad9106Reg24 = offset[1];
            protocol.Ad9106Reg25 = offset[0];
            protocol.Ad9106Reg26 = Convert.ToUInt16((config[3] << 8) | config[2]);
            protocol.Ad9106Reg27 = Convert.ToUInt16((config[1] << 8) | config[0]);
            protocol.Ad9106Reg2E = constant[3];
            protocol.Ad9106Reg2F = constant[2];
            protocol.Ad9106Reg30 = constant[1];
            protocol.Ad9106Reg31 = constant[0];
            protocol.Ad9106Reg32 = gain[3];
            protocol.Ad9106Reg33 = gain[2];
            protocol.Ad9106Reg34 = gain[1];
            protocol.Ad9106Reg35 = gain[0];
            // 24-bit tuning word: Freq = word × Clock / 2^24.
            UInt32 tuningWord = Convert.ToUInt32(Math.Min(Math.Round(Convert.ToDouble(awg.Freq) / Convert.ToDouble(awg.Clock) * 16777216), 16777215));
            protocol.Ad9106Reg3E = Convert.ToUInt16(tuningWord >> 8);
            protocol.Ad9106Reg3F = Convert.ToUInt16((tuningWord & 0xFF) << 8);
            protocol.ClockFreq = awg.Clock;
            protocol.WorkingMode = 1;
        }

        /// <summary>
        /// A 12-bit two's complement value (clamped to -2048..2047) in bits 15:4 of a register.
        /// </summary>
        private static UInt16 getAD9106Word(double value)
        {
            int code = Convert.ToInt32(Math.Max(-2048, Math.Min(2047, Math.Round(value))));
            return Convert.ToUInt16((code & 0xFFF) << 4);
        }
        #endregion

        #region Parameter file
        /// <summary>
        /// Line k of a parameter file carries ParameterTableDescription[k], the separator and the
        /// value (booleans as 0/1).
        /// </summary>
        private static readonly string[] ParameterTableDescription =
        {
            "SA Mode", "SA Center Freq", "SA Span Freq", "SA RBW", "SA Set RBW", "SA Attn", "SA Sweep Time", "SA Fixed Sweep Time",
            "SA Amplitude Unit", "SA Antenna Factor", "SA FFT Window", "SA Span Param", "SA Pulse Trigger", "SA Trigger Source", "SA Trigger Method",
            "SG Freq Mode", "SG Log Sweeping", "SG Start Freq", "SG Stop Freq", "SG Step Freq", "SG Freq Points",
            "SG Level Sweep", "SG Start Level", "SG Stop Level", "SG Step Level", "SG Level Points",
            "SG Pulse", "SG Pulse Period", "SG Pulse Width", "SG Pulse Delay", "SG Pulse Number", "Aux1", "Aux2", "Clock",
            "Scope Time Base", "Scope Volts Div", "Scope Probe", "Scope DC/AC",
            "AWG Channel", "AWG Freq", "AWG Clock",
            "AWG CH1 Mode", "AWG CH1 Gain", "AWG CH1 Offset", "AWG CH1 Const", "AWG CH2 Mode", "AWG CH2 Gain", "AWG CH2 Offset", "AWG CH2 Const",
            "AWG CH3 Mode", "AWG CH3 Gain", "AWG CH3 Offset", "AWG CH3 Const", "AWG CH4 Mode", "AWG CH4 Gain", "AWG CH4 Offset", "AWG CH4 Const"
        };

        /// <summary>
        /// Writes the user settings of the dongle, one "description + separator + value" line per
        /// ParameterTableDescription entry.
        /// </summary>
        /// <param name="_BELTANIXDongle">The dongle whose settings are saved.</param>
        /// <param name="_FilePath">A string variable represents the parameter file path.</param>
        public static void Write_Parameter_to_File(BELTANIXDongleInfo _BELTANIXDongle, string _FilePath)
        {
            SABaseParameterStruct sa = _BELTANIXDongle.SADongleParameter.SABaseParameter;
            SGBaseParameterStruct sg = _BELTANIXDongle.SGDongleParameter.SGBaseParameter;
            ScopeStruct scope = _BELTANIXDongle.SADongleParameter.Scope;
            AWGDongleParameterInfo awg = _BELTANIXDongle.AWGDongleParameter;
            List<object> values = new List<object>
            {
                sa.mode, sa.CenterFreq, sa.SpanFreq, sa.RbwValue, Convert.ToInt32(sa.setRbw), sa.Attn, sa.SweepTime, Convert.ToInt32(_BELTANIXDongle.SADongleParameter.tempFlag),
                sa.AmplitudeUnitIndex, sa.AntennaFactor, _BELTANIXDongle.SADongleParameter.FftFir.FirIndex, sa.SpanParamIndex, Convert.ToInt32(sa.PulseTrigger), sa.TriggerSource, _BELTANIXDongle.Protocol.TriggerMothed,
                sg.SingleFreq ? 0 : (sg.SweepingFreq ? 1 : 2), Convert.ToInt32(sg.LogSweeping), sg.StartFreq, sg.StopFreq, sg.StepFreq, sg.FreqScanPoints,
                Convert.ToInt32(sg.AmplDemod), sg.StartLevel, sg.StopLevel, sg.StepLevel, sg.AmplScanPoints,
                Convert.ToInt32(sg.WithPulse), sg.PulsePeriod, sg.PulseWidth, sg.PulseDelay, sg.PulseNumber, sg.Aux1Index, sg.Aux2Index, sg.clockIndex,
                scope.TimeBase, scope.VoltsDivIndex, scope.ProbeIndex, scope.DcAcIndex,
                awg.Channel, awg.Freq, awg.Clock
            };
            foreach (AWGSingleChannelParameterStruct channel in awg.AwgParameterArray)
            {
                values.AddRange(new object[] { channel.Mode, channel.Gain, channel.Offset, channel.Constant });
            }

            StreamWriter swBELTANIXDongleFileStream = new StreamWriter(_FilePath);
            for (int i = 0; i < ParameterTableDescription.Length; i++)
            {
                swBELTANIXDongleFileStream.WriteLine(ParameterTableDescription[i] + Common.Constant.SplitChar + Convert.ToString(values[i]));
            }
            swBELTANIXDongleFileStream.Close();
        }

        /// <summary>
        /// Reads a file written by Write_Parameter_to_File. Every line must carry its description
        /// and one value, and every list index must fit its list; otherwise the dongle gets its
        /// default values.
        /// </summary>
        /// <param name="_FilePath">A string variable represents the parameter file path.</param>
        /// <param name="_BELTANIXDongle">The dongle that receives the settings.</param>
        /// <returns>A bool variable represents whether the read is valid.</returns>
        public static bool Read_Parameter_File(string _FilePath, ref BELTANIXDongleInfo _BELTANIXDongle)
        {
            bool blIsParameterValid = true;
            string[] v = new string[ParameterTableDescription.Length];
            int iReadPresetFileLine = 0;

            StreamReader srBELTANIXDongleFileStream = new StreamReader(_FilePath);
            try
            {
                while (!srBELTANIXDongleFileStream.EndOfStream && blIsParameterValid)
                {
                    string[] strSplitLine = srBELTANIXDongleFileStream.ReadLine().Split(Common.Constant.SplitChar);
                    if (iReadPresetFileLine < v.Length && strSplitLine.Length == 2 && strSplitLine[0] == ParameterTableDescription[iReadPresetFileLine])
                    {
                        v[iReadPresetFileLine++] = strSplitLine[1];
                    }
                    else
                    {
                        blIsParameterValid = false;
                    }
                }
                blIsParameterValid = blIsParameterValid && iReadPresetFileLine == v.Length;

                if (blIsParameterValid)
                {
                    SABaseParameterStruct sa = _BELTANIXDongle.SADongleParameter.SABaseParameter;
                    SGBaseParameterStruct sg = _BELTANIXDongle.SGDongleParameter.SGBaseParameter;
                    ScopeStruct scope = _BELTANIXDongle.SADongleParameter.Scope;
                    AWGDongleParameterInfo awg = _BELTANIXDongle.AWGDongleParameter;

                    sa.mode = Convert.ToInt32(v[0]);
                    sa.CenterFreq = Convert.ToUInt64(v[1]);
                    sa.SpanFreq = Convert.ToUInt64(v[2]);
                    sa.StartFreq = sa.CenterFreq - sa.SpanFreq / 2;
                    sa.StopFreq = sa.CenterFreq + sa.SpanFreq / 2;
                    sa.RbwValue = Convert.ToDouble(v[3]);
                    sa.setRbw = Convert.ToBoolean(Convert.ToInt32(v[4]));
                    sa.Attn = Convert.ToDouble(v[5]);
                    sa.SweepTime = Convert.ToDouble(v[6]);
                    _BELTANIXDongle.SADongleParameter.tempFlag = Convert.ToBoolean(Convert.ToInt32(v[7]));
                    sa.AmplitudeUnitIndex = Convert.ToInt32(v[8]);
                    sa.AntennaFactor = Convert.ToDouble(v[9]);
                    _BELTANIXDongle.SADongleParameter.FftFir.FirIndex = Convert.ToInt32(v[10]);
                    sa.SpanParamIndex = Convert.ToInt32(v[11]);
                    sa.PulseTrigger = Convert.ToBoolean(Convert.ToInt32(v[12]));
                    sa.TriggerSource = Convert.ToInt32(v[13]);
                    _BELTANIXDongle.Protocol.TriggerMothed = Convert.ToByte(v[14]);

                    int freqMode = Convert.ToInt32(v[15]);
                    sg.SingleFreq = freqMode == 0;
                    sg.SweepingFreq = freqMode == 1;
                    sg.HoppingFreq = freqMode == 2;
                    sg.LogSweeping = Convert.ToBoolean(Convert.ToInt32(v[16]));
                    sg.LinearSweeping = !sg.LogSweeping;
                    sg.StartFreq = Convert.ToUInt64(v[17]);
                    sg.StopFreq = Convert.ToUInt64(v[18]);
                    sg.StepFreq = Convert.ToUInt64(v[19]);
                    sg.FreqScanPoints = Convert.ToUInt32(v[20]);
                    sg.AmplDemod = Convert.ToBoolean(Convert.ToInt32(v[21]));
                    sg.StartLevel = Convert.ToDouble(v[22]);
                    sg.StopLevel = Convert.ToDouble(v[23]);
                    sg.StepLevel = Convert.ToDouble(v[24]);
                    sg.AmplScanPoints = Convert.ToUInt32(v[25]);
                    sg.WithPulse = Convert.ToBoolean(Convert.ToInt32(v[26]));
                    sg.PulsePeriod = Convert.ToDouble(v[27]);
                    sg.PulseWidth = Convert.ToDouble(v[28]);
                    sg.PulseDelay = Convert.ToDouble(v[29]);
                    sg.PulseNumber = Convert.ToByte(v[30]);
                    sg.Aux1Index = Convert.ToInt32(v[31]);
                    sg.Aux2Index = Convert.ToInt32(v[32]);
                    sg.clockIndex = Convert.ToInt32(v[33]);

                    scope.TimeBase = Convert.ToDouble(v[34]);
                    scope.VoltsDivIndex = Convert.ToInt32(v[35]);
                    scope.ProbeIndex = Convert.ToInt32(v[36]);
                    scope.DcAcIndex = Convert.ToInt32(v[37]);

                    awg.Channel = Convert.ToInt32(v[38]);
                    awg.Freq = Convert.ToUInt64(v[39]);
                    awg.Clock = Convert.ToUInt64(v[40]);
                    for (int i = 0; i < awg.AwgParameterArray.Length; i++)
                    {
                        awg.AwgParameterArray[i].Mode = Convert.ToInt32(v[41 + i * 4]);
                        awg.AwgParameterArray[i].Gain = Convert.ToDouble(v[42 + i * 4]);
                        awg.AwgParameterArray[i].Offset = Convert.ToDouble(v[43 + i * 4]);
                        awg.AwgParameterArray[i].Constant = Convert.ToDouble(v[44 + i * 4]);
                    }

                    // Indices into the soft-key lists must fit them, or the panels would fail.
                    blIsParameterValid = sa.mode >= 0 && sa.mode <= 8 && sa.SpanFreq > 0 && sa.CenterFreq >= sa.SpanFreq / 2
                        && sa.SpanParamIndex >= 0 && sa.SpanParamIndex < spanParam.Length
                        && sa.TriggerSource >= 0 && sa.TriggerSource < TriggerSource.Length
                        && _BELTANIXDongle.Protocol.TriggerMothed >= 3 && _BELTANIXDongle.Protocol.TriggerMothed - 3 < TriggerMothed.Length
                        && freqMode >= 0 && freqMode <= 2
                        && sg.Aux1Index >= 0 && sg.Aux1Index < Aux1.Length && sg.Aux2Index >= 0 && sg.Aux2Index < Aux2.Length
                        && sg.clockIndex >= 0 && sg.clockIndex < clockFreq.Length
                        && scope.VoltsDivIndex >= 0 && scope.VoltsDivIndex < scope.VoltsDiv.Count
                        && scope.ProbeIndex >= 0 && scope.ProbeIndex < ScopeProbe.Length && scope.DcAcIndex >= 0 && scope.DcAcIndex < ScopeDcAc.Length
                        && awg.Channel >= 0 && awg.Channel < awgChannel.Length && awg.Clock > 0;
                }
            }
            catch
            {
                blIsParameterValid = false;
            }

            srBELTANIXDongleFileStream.Close();

            if (blIsParameterValid)
            {
                getScopeParam(_BELTANIXDongle);
            }
            else
            {
                SetDefaultValue(ref _BELTANIXDongle, _BELTANIXDongle.SerialNumber, _BELTANIXDongle.ComPort);
            }

            return blIsParameterValid;
        }
        #endregion
    }
}
#endregion
