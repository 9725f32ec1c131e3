using DevComponents.Instrumentation;
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using System.Timers;
using Common;

namespace DORMEVAN
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Dispatches on _PanelTitle through a single else-if chain with exact, case-sensitive
        /// string equality, so the first matching branch wins and the rest are skipped. A title
        /// that matches nothing leaves the panel untouched. Titles are tested in source order, so a
        /// description-table entry that happened to equal an earlier literal such as "SA2" would be
        /// served by the earlier branch. Each branch sizes its arrays to the definition array it
        /// passes on, and any slot it does not assign stays null (values) or false (flags).
        /// </summary>
        private void Update_Second_Function_Panel(string _PanelTitle)
        {
            // Captures curDORMEVANDongle once under a local name; the VSA2017 and DORMEVAN2012
            // branches read product name, demodulation mode and related settings through this
            // local. The SA, SG, scope and AWG branches read CurrentBELTANIXDongle instead.
            DongleParameter.DORMEVANDongleInfo _DORMEVANDongle = curDORMEVANDongle;

            // Frequency panel shared by the spectrum analyzer and scope modes: slots 0 to 2 show
            // centre, start and stop frequency, and slot 3 is enabled with no value supplied.
            if (_PanelTitle == "SA4"
            || _PanelTitle == "SCOPE4")
            {
                // Value array for the panel, one slot per defined button. Slots never assigned
                // stay null and are passed on as null. The array length must be at least 3 here,
                // or the index writes below throw.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.SAFrequencySecondFunctionButtons.Length];

                // Each frequency is converted to double before dividing, so fractions survive. For
                // example, a CenterFreq of 2,400,500 becomes 2400.5, not 2400.
                temp[0] = Convert.ToDouble(CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq) / 1000;
                temp[1] = Convert.ToDouble(CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StartFreq) / 1000;
                temp[2] = Convert.ToDouble(CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StopFreq) / 1000;

                // Availability flags default to false in a new bool array, so only the indices set
                // below are enabled. Setting index 3 requires the definition to have at least four
                // buttons.
                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SAFrequencySecondFunctionButtons.Length];
                available[0] = true;
                available[1] = true;
                available[2] = true;
                available[3] = true;
                // Hands the definition array, the value array and the flags to the shared
                // renderer, which fills btnSecondFunction. The same call shape ends nearly every
                // branch below.
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.SAFrequencySecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "SG4")
            {
                // Signal generator frequency panel. Start, stop and step frequency are scaled down
                // by 1000, followed by scan-point count and two On/Off switches for log and linear
                // sweeping.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.SGFrequencySecondFunctionButtons.Length];

                temp[0] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.StartFreq / 1000;
                temp[1] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.StopFreq / 1000;
                temp[2] = (CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.StepFreq) / 1000;
                temp[3] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.FreqScanPoints;
                // The sweep flags become the literal strings "On" and "Off" rather than
                // SwitchStatusText entries, so these two slots display exactly these words.
                if (CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.LogSweeping)
                {
                    temp[4] = "On";
                }
                else
                {
                    temp[4] = "Off";
                }

                if (CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.LinearSweeping)
                {
                    temp[5] = "On";
                }
                else
                {
                    temp[5] = "Off";
                }

                // Slot 6 has no value assigned above, but its flag is set from SweepingFreq below,
                // so it is enabled with a null value whenever sweeping is on.
                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SGFrequencySecondFunctionButtons.Length];
                // The first slot is usable in either single-frequency or sweeping mode. If both
                // flags are false, for example in hopping mode, every slot of this panel is
                // disabled.
                available[0] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.SingleFreq || CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.SweepingFreq;
                available[1] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.SweepingFreq;
                // The step frequency is editable only for a linear sweep. With SweepingFreq true
                // and LinearSweeping false, slots 1, 3, 4, 5 and 6 are enabled while slot 2 stays
                // disabled.
                available[2] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.SweepingFreq && CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.LinearSweeping;
                available[3] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.SweepingFreq;
                available[4] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.SweepingFreq;
                available[5] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.SweepingFreq;
                available[6] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.SweepingFreq;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.SGFrequencySecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "SA8"
                || _PanelTitle == "SCOPE8")
            {
                // Span panel for SA and scope modes. Slot 0 shows a span range built from the
                // minimum and maximum span, slot 1 the current span, slot 3 a span parameter
                // string, and slot 2 is left null.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.SASpanSecondFunctionButtons.Length];

                // setSpanRange builds the range value from MinSpan and MaxSpan; this slot is
                // displayed but disabled just below, so the range is read-only here.
                temp[0] = CallaZa.BELTANIXDongleFunction.setSpanRange(CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.MinSpan, CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.MaxSpan);
                temp[1] = Convert.ToDouble(CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq) / 1000;
                // SpanParamIndex must lie inside spanParamString's bounds, or the lookup throws
                // before the panel is rebuilt.
                temp[3] = CallaZa.BELTANIXDongleFunction.spanParamString[CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanParamIndex];

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SASpanSecondFunctionButtons.Length];
                // The span range in slot 0 is display-only; slot 2 is enabled with no value
                // supplied.
                available[0] = false;
                available[1] = true;
                available[2] = true;
                // Slot 3 is enabled only when the centre frequency is strictly above
                // LowLowBandFreqThreshold. A centre frequency equal to the threshold disables it;
                // this is the same threshold the analog demodulation panels use with <= for their
                // low-band case.
                available[3] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq > CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.LowLowBandFreqThreshold;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.SASpanSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "SG8")
            {
                // Pulse panel of the signal generator. Period, width and delay are scaled by one
                // million, followed by the pulse count.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.SGPulseSecondFunctionButtons.Length];

                // Scaling example: a PulsePeriod of 0.0005 is displayed as 500. PulseWidth and
                // PulseDelay are scaled the same way, while PulseNumber is shown unscaled.
                temp[0] = (CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.PulsePeriod) * 1e+6;
                temp[1] = (CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.PulseWidth) * 1e+6;
                temp[2] = (CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.PulseDelay) * 1e+6;
                temp[3] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.PulseNumber;

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SGPulseSecondFunctionButtons.Length];
                available[0] = true;
                // Only the period stays editable when pulse output is off. Slots 1 to 4, including
                // slot 4 which has no value, follow WithPulse.
                available[1] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.WithPulse;
                available[2] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.WithPulse;
                available[3] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.WithPulse;
                available[4] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.WithPulse;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.SGPulseSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "SA12")
            {
                // Amplitude panel for SA mode. It shows attenuation, the amplitude unit, and an
                // antenna factor and field strength that come back from a unit conversion helper.
                double _Factor = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AntennaFactor;
                // Field strength starts at Double.MaxValue before being passed by reference. If
                // Calculate_Antenna_Parameter leaves it unchanged, that initial value is what
                // appears in slot 3.
                double _FieldStrength = Double.MaxValue;
                // Both _Factor and _FieldStrength are passed by reference, so whatever the helper
                // writes back is what slots 2 and 3 show. The centre frequency is scaled down by
                // 1000 for the call.
                Unit.UnitConversion.Calculate_Antenna_Parameter(ref _Factor, ref _FieldStrength, CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq / 1000);

                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.SAAmplitudeSecondFunctionButtons.Length];

                // The displayed attenuation is the stored Attn plus AdditionalValueForUnit. For
                // example, Attn 10 with an additional value of 3 shows 13; the stored Attn itself
                // is not changed.
                temp[0] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AdditionalValueForUnit;
                // AmplitudeUnitIndex selects the unit name from the shared unit table and must be
                // within its range.
                temp[1] = Unit.UnitConversion.AmplitudeUnit[CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AmplitudeUnitIndex];
                temp[2] = _Factor;
                temp[3] = _FieldStrength;

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SAAmplitudeSecondFunctionButtons.Length];
                available[0] = true;
                available[1] = true;
                available[2] = true;
                available[3] = true;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.SAAmplitudeSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "SCOPE12")
            {
                // The scope version of the amplitude panel reuses the SA amplitude definition but
                // fills only slot 0 with the raw Attn, without the unit offset.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.SAAmplitudeSecondFunctionButtons.Length];

                temp[0] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn;

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SAAmplitudeSecondFunctionButtons.Length];
                // Every flag in this panel is false, so the attenuation is shown read-only and the
                // other slots are blank and disabled.
                available[0] = false;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.SAAmplitudeSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "SG12")
            {
                // Amplitude panel of the signal generator: start, stop and step level, scan-point
                // count and the unit name.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.SGAmplitudeSecondFunctionButtons.Length];

                temp[0] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.StartLevel;
                temp[1] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.StopLevel;
                temp[2] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.StepLevel;
                temp[3] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.AmplScanPoints;
                temp[4] = Unit.UnitConversion.AmplitudeUnit[CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.UnitIndex];

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SGAmplitudeSecondFunctionButtons.Length];
                // Slots 0 and 4 (start level and unit) are always enabled. The remaining
                // level-sweep slots, including slot 5 which has no value, depend on AmplDemod.
                available[0] = true;
                available[1] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.AmplDemod;
                available[2] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.AmplDemod;
                available[3] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.AmplDemod;
                available[4] = true;
                available[5] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.AmplDemod;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.SGAmplitudeSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "SG16")
            {
                // Hopping panel. No values are supplied, so every slot is null and only the first
                // button is enabled.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.SGHoppingSecondFunctionButtons.Length];

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SGHoppingSecondFunctionButtons.Length];
                available[0] = true;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.SGHoppingSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "SG17")
            {
                // Pulse generator panel with a single On/Off switch read from PulseGen.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.SGPulseGenSecondFunctionButtons.Length];
                temp[0] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.PulseGen ? "On" : "Off";

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SGPulseGenSecondFunctionButtons.Length];
                available[0] = true;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.SGPulseGenSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "SG18")
            {
                // Aux panel. The two aux selections and the clock frequency are looked up by index
                // in the BELTANIXDongleFunction tables. This same code appears in the SA18, AWG19
                // and SCOPE15 branches, all reading SGBaseParameter, so these panels show one
                // shared set of aux settings.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.AuxSecondFunctionButtons.Length];
                temp[0] = CallaZa.BELTANIXDongleFunction.Aux1[CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.Aux1Index];
                temp[1] = CallaZa.BELTANIXDongleFunction.Aux2[CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.Aux2Index];
                temp[2] = CallaZa.BELTANIXDongleFunction.clockFreq[CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.clockIndex];

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.AuxSecondFunctionButtons.Length];
                available[0] = true;
                available[1] = true;
                available[2] = true;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.AuxSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "SA16"
            || _PanelTitle == "SCOPE16")
            {
                // Resolution-bandwidth panel for SA and scope: minimum and maximum RBW, the
                // current RBW and the FFT FIR type name.
                Object[] temp1 = new Object[CustomizeButtons.SecondFunctionButtonsDefine.SAResolutionBandWidthSecondFunctionButtons.Length];
                // Minimum and maximum RBW are rounded to five decimals for display only. For
                // example, 0.1234567 becomes 0.12346; the stored values are untouched.
                temp1[0] = Math.Round(CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.MinRbw, 5);
                temp1[1] = Math.Round(CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.MaxRbw, 5);
                temp1[2] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.RbwValue;
                // FirIndex is treated as one-based here: FirIndex 1 selects FirTypeList[0]. A
                // FirIndex of 0 would produce index -1 and throw.
                temp1[3] = FIR.FirTypeList[CurrentBELTANIXDongle.SADongleParameter.FftFir.FirIndex - 1];

                bool[] available1 = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SAResolutionBandWidthSecondFunctionButtons.Length];
                // The RBW limits are display-only; only the current RBW and the FIR type can be
                // changed.
                available1[0] = false;
                available1[1] = false;
                available1[2] = true;
                available1[3] = true;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.SAResolutionBandWidthSecondFunctionButtons, temp1, available1);
            }
            else if (_PanelTitle == "SA0")
            {
                // Mode selection panel in SA mode. Slot n shows "On" when SABaseParameter.mode
                // equals n, for slots 0 to 5 and 7. Only one of these reads "On" at a time,
                // because each compares the same mode value.
                Object[] temp1 = new object[CustomizeButtons.SecondFunctionButtonsDefine.SAModeSecondFunctionButtons.Length];
                temp1[0] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 0 ? "On" : "Off";
                temp1[1] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 1 ? "On" : "Off";
                temp1[2] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 2 ? "On" : "Off";
                temp1[3] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 3 ? "On" : "Off";
                temp1[4] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 4 ? "On" : "Off";
                temp1[5] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 5 ? "On" : "Off";
                // Slot 6 does not compare mode with 6 as the other slots do. It reads the separate
                // Scope.ScopeMode flag, so slot 6 and a mode-based slot can both show "On".
                temp1[6] = CurrentBELTANIXDongle.SADongleParameter.Scope.ScopeMode ? "On" : "Off";
                temp1[7] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 7 ? "On" : "Off";

                // All eight first-array flags are enabled, and index 8, if present, stays false.
                bool[] available_option1 = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SAModeSecondFunctionButtons.Length];
                available_option1[0] = true;
                available_option1[1] = true;
                available_option1[2] = true;
                available_option1[3] = true;
                available_option1[4] = true;
                available_option1[5] = true;
                available_option1[6] = true;
                available_option1[7] = true;

                // A second flag array is filled for the five-argument overload. It writes index 8,
                // so SAModeSecondFunctionButtons must have at least nine entries or this line
                // throws.
                bool[] available_option2 = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SAModeSecondFunctionButtons.Length];
                available_option2[0] = true;
                available_option2[1] = true;
                available_option2[2] = true;
                available_option2[3] = true;
                available_option2[4] = true;
                available_option2[5] = true;
                available_option2[6] = true;
                available_option2[7] = true;
                available_option2[8] = false;
                // Uses the overload that takes two flag arrays; the second array only reaches the
                // renderer in branches that call this overload.
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.SAModeSecondFunctionButtons, temp1, available_option1, available_option2);
            }
            else if (_PanelTitle == "SCOPE0")
            {
                // Scope mode selection panel on the same definition as SA0. Here slot 6 compares
                // mode with 6 like the others, and slot 8 is filled too, for modes 0 to 8.
                Object[] temp1 = new object[CustomizeButtons.SecondFunctionButtonsDefine.SAModeSecondFunctionButtons.Length];
                temp1[0] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 0 ? "On" : "Off";
                temp1[1] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 1 ? "On" : "Off";
                temp1[2] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 2 ? "On" : "Off";
                temp1[3] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 3 ? "On" : "Off";
                temp1[4] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 4 ? "On" : "Off";
                temp1[5] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 5 ? "On" : "Off";
                temp1[6] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 6 ? "On" : "Off";
                temp1[7] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 7 ? "On" : "Off";
                // Mode 8 fills slot 8, which the SA0 branch leaves null.
                temp1[8] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 8 ? "On" : "Off";

                bool[] available_option1 = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SAModeSecondFunctionButtons.Length];
                available_option1[0] = true;
                available_option1[1] = true;
                available_option1[2] = true;
                available_option1[3] = true;
                available_option1[4] = true;
                available_option1[5] = true;
                available_option1[6] = true;
                available_option1[7] = true;
                available_option1[8] = true;

                // In the second flag array only slots 0, 6 and 8 are true, while the first array
                // enables all nine. The two arrays therefore differ only at 1 to 5 and 7.
                bool[] available_option2 = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SAModeSecondFunctionButtons.Length];
                available_option2[0] = true;
                available_option2[1] = false;
                available_option2[2] = false;
                available_option2[3] = false;
                available_option2[4] = false;
                available_option2[5] = false;
                available_option2[6] = true;
                available_option2[7] = false;
                available_option2[8] = true;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.SAModeSecondFunctionButtons, temp1, available_option1, available_option2);
            }
            else if (_PanelTitle == "SA2")
            {
                // Reference-line panel. Convert.ToInt32 turns the Enable bool into 0 or 1, so
                // SwitchStatusText[0] is shown when the line is disabled and SwitchStatusText[1]
                // when enabled. This bool-to-index pattern recurs throughout the method.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.ReferenceLineSecondFunctionButtons.Length];
                temp[0] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.ReferenceLine.Enable)];
                // SourceSeriesIndex selects the source series name and must be a valid index into
                // SeriesNameWhereReferenceLineComeFrom.
                temp[1] = SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.SeriesNameWhereReferenceLineComeFrom[SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.ReferenceLine.SourceSeriesIndex];

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.ReferenceLineSecondFunctionButtons.Length];
                available[0] = true;
                // With the reference line off, only the switch in slot 0 is usable. Slots 1 to 3,
                // including 2 and 3 which have no values, follow Enable.
                available[1] = SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.ReferenceLine.Enable;
                available[2] = SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.ReferenceLine.Enable;
                available[3] = SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.ReferenceLine.Enable;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.ReferenceLineSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "SA3")
            {
                // Analog demodulation panel for SA mode: time base with its minimum and maximum,
                // display bounds, four demodulation selectors, a deviation or range slot, and a
                // filter entry.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons.Length];
                // The three time-base values are scaled by one million. For example, a TimeBase of
                // 0.00002 is shown as 20.
                temp[0] = CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBase * 1e+6;
                temp[1] = CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBaseMin * 1e+6;
                temp[2] = CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBaseMax * 1e+6;
                temp[3] = CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay;
                temp[4] = CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay;
                // Selector slots 5 to 8 are not in DemodMode order: slot 5 is mode 1, slot 6 is
                // mode 3, slot 7 is mode 2 and slot 8 is mode 4. At most one of them reads "On". A
                // DemodMode outside 1 to 4 turns all four "Off".
                temp[5] = CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 1 ? "On" : "Off";
                temp[6] = CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 3 ? "On" : "Off";
                temp[7] = CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 2 ? "On" : "Off";
                temp[8] = CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 4 ? "On" : "Off";

                // Low-band window: the centre frequency must be at least 1,000,000,000 and no
                // higher than LowLowBandFreqThreshold, both ends inclusive. For example, with a
                // threshold of 1,500,000,000, a centre of 1,200,000,000 takes this branch, while
                // 900,000,000 or 1,600,000,000 takes the else branch.
                if ((CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq <= CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.LowLowBandFreqThreshold) && (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq >= (1000 * 1000 * 1000)))
                {
                    // Rewrites button 9 of the shared definition array into a combo box, labelled
                    // "Deviation" when DemodMode is 4 and "TB Range Sel" otherwise. The change
                    // stays on that definition entry for later calls until another branch rewrites
                    // it.
                    CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons[9].UpdateSecondFunctionButtonInfo(CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 4 ? "Deviation" : "TB Range Sel", CustomizeButtons.SecondFunctionButtonInfo.Function.ComboBox, CustomizeButtons.SecondFunctionButtonInfo.Unit.Null);

                    // If LowbandDeviationRange is empty, slot 9 is left null rather than indexed.
                    // LowbandClockParaIndex must be within the list's count when the list is not
                    // empty.
                    if (CurrentBELTANIXDongle.SADongleParameter.Scope.LowbandDeviationRange.Count > 0)
                    {
                        temp[9] = CurrentBELTANIXDongle.SADongleParameter.Scope.LowbandDeviationRange[CurrentBELTANIXDongle.SADongleParameter.Scope.LowbandClockParaIndex];
                    }
                }
                else
                {
                    // Outside the low-band window, button 9 is turned back into a frequency text
                    // box labelled "Deviation", undoing whatever the low-band branch set on an
                    // earlier call.
                    CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons[9].UpdateSecondFunctionButtonInfo("Deviation", CustomizeButtons.SecondFunctionButtonInfo.Function.TextBox, CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency);
                    // The stored Deviation is halved for display. For example, 10,000 shows as
                    // 5000. If Deviation is an integer type, an odd value such as 10,001 also
                    // shows as 5000.
                    temp[9] = CurrentBELTANIXDongle.SADongleParameter.Scope.Deviation / 2;
                }

                // MovingAvgIndex picks the bandwidth filter entry and must be in range for
                // BWFilter.
                temp[10] = CurrentBELTANIXDongle.SADongleParameter.Scope.BWFilter[CurrentBELTANIXDongle.SADongleParameter.Scope.MovingAvgIndex];

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons.Length];
                available[0] = true;
                available[1] = false;
                available[2] = false;
                // Display minimum and maximum are disabled only when DemodMode is 2; every other
                // mode leaves them editable. The time-base minimum and maximum are always
                // read-only.
                available[3] = CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 2 ? false : true;
                available[4] = CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 2 ? false : true;
                available[5] = true;
                available[6] = true;
                available[7] = true;
                available[8] = true;
                available[9] = true;
                available[10] = true;
                available[11] = true;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "SA18")
            {
                // Aux panel in SA mode. It reads the signal generator's aux and clock indices, as
                // the SG18 branch does, so both panels show the same values.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.AuxSecondFunctionButtons.Length];
                temp[0] = CallaZa.BELTANIXDongleFunction.Aux1[CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.Aux1Index];
                temp[1] = CallaZa.BELTANIXDongleFunction.Aux2[CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.Aux2Index];
                temp[2] = CallaZa.BELTANIXDongleFunction.clockFreq[CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.clockIndex];

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.AuxSecondFunctionButtons.Length];
                available[0] = true;
                available[1] = true;
                available[2] = true;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.AuxSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "SA19")
            {
                // ATE panel for SA mode. Only slot 2 receives a value, and all seven flags are
                // enabled.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.SAATESecondFunctionButtons.Length];
                // The switch text is inverted relative to the flag: AutoLoad true displays "Off"
                // and false displays "On".
                temp[2] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.AutoLoad ? "Off" : "On";

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SAATESecondFunctionButtons.Length];
                available[0] = true;
                available[1] = true;
                available[2] = true;
                available[3] = true;
                available[4] = true;
                available[5] = true;
                available[6] = true;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.SAATESecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "SA6")
            {
                // Limit-line panel. Switch texts fill slots 0, 1, 3, 7 and 8 and the detector mode
                // fills slot 5, while slots 2, 4 and 6 stay null.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.LimitLineSecondFunctionButtons.Length];
                temp[0] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.Enable)];
                temp[1] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineUpperLimitEnable)];
                temp[3] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineLowerLimitEnable)];
                temp[5] = SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLineDetectorMode[SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.DetectorMode];
                temp[7] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.AlarmSound)];
                temp[8] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.AutoStop)];

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.LimitLineSecondFunctionButtons.Length];
                available[0] = true;
                available[1] = SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.Enable;
                // Slot 2 requires both the master limit-line switch and the upper-limit switch.
                // For example, with Enable true and LimitLineUpperLimitEnable false, slot 1 is
                // enabled but slot 2 is not.
                available[2] = (SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.Enable) && (SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineUpperLimitEnable);
                available[3] = SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.Enable;
                // Slot 4 mirrors slot 2 for the lower limit, requiring Enable and
                // LimitLineLowerLimitEnable together.
                available[4] = (SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.Enable) && (SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineLowerLimitEnable);
                available[5] = SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.Enable;
                available[6] = SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.Enable;
                available[7] = SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.Enable;
                available[8] = SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.Enable;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.LimitLineSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "SA7")
            {
                // Opening this digital demodulation panel has side effects: it forces demodMode to
                // 0 and calls setDemodChart(2) before any value is read. Every time the panel is
                // shown, the demodulator is switched into this mode.
                CurrentBELTANIXDongle.SADongleParameter.SADemodulation.demodMode = 0;
                setDemodChart(2);
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.SADigitalDemodulationSecondFunctionButtons.Length];
                // Slot 0 shows DataRateByFreq, slot 2 CalSpan, slot 3 whether demodulation is
                // running, slot 4 the FM type and slot 5 the chart name; slot 1 stays null.
                temp[0] = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.DataRateByFreq;
                temp[2] = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CalSpan;
                temp[3] = CallaZa.Demodulation.demodRun ? "On" : "Off";
                // fm_mode indexes fmType and ChartIndex indexes FreqChartName; both must be within
                // range. The SA11 branch uses a different chart name table.
                temp[4] = CallaZa.Demodulation.fmType[CurrentBELTANIXDongle.SADongleParameter.SADemodulation.fm_mode];
                temp[5] = CallaZa.Demodulation.FreqChartName[CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex];

                // Button 6 of the shared definition is rebuilt according to ChartIndex: chart 3
                // gives a vector-line switch, 4 an empty plain button, 5 an eye-number combo, 6 a
                // phase-number text box, 0 a deviation frequency box and 1 a symbol-number box.
                // Any ChartIndex outside 0 to 6 leaves button 6 as the last call configured it.
                if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 3)
                {
                    CustomizeButtons.SecondFunctionButtonsDefine.SADigitalDemodulationSecondFunctionButtons[6].UpdateSecondFunctionButtonInfo("Vector Line", CustomizeButtons.SecondFunctionButtonInfo.Function.Switch, CustomizeButtons.SecondFunctionButtonInfo.Unit.Null);
                    temp[6] = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.VectorLine ? "On" : "Off";
                }
                else if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 4)
                {
                    // Chart 4 blanks button 6's label and assigns no value. Slot 6 is also
                    // disabled for chart 4 further down.
                    CustomizeButtons.SecondFunctionButtonsDefine.SADigitalDemodulationSecondFunctionButtons[6].UpdateSecondFunctionButtonInfo("", CustomizeButtons.SecondFunctionButtonInfo.Function.Button, CustomizeButtons.SecondFunctionButtonInfo.Unit.Null);
                }
                else if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 5)
                {
                    // eyeModeIndex selects the symbol count from EyeDiagramSymbolNumber. The SA11
                    // and SA25 branches share the same table and index.
                    CustomizeButtons.SecondFunctionButtonsDefine.SADigitalDemodulationSecondFunctionButtons[6].UpdateSecondFunctionButtonInfo("Eye Number", CustomizeButtons.SecondFunctionButtonInfo.Function.ComboBox, CustomizeButtons.SecondFunctionButtonInfo.Unit.Null);
                    temp[6] = CallaZa.Demodulation.EyeDiagramSymbolNumber[CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeModeIndex];
                }
                else if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 6)
                {
                    CustomizeButtons.SecondFunctionButtonsDefine.SADigitalDemodulationSecondFunctionButtons[6].UpdateSecondFunctionButtonInfo("Phase Number", CustomizeButtons.SecondFunctionButtonInfo.Function.TextBox, CustomizeButtons.SecondFunctionButtonInfo.Unit.Null);
                    temp[6] = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeNumber;
                }
                else if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 0)
                {
                    // Chart 0 shows the demodulation deviation in a frequency-unit text box.
                    CustomizeButtons.SecondFunctionButtonsDefine.SADigitalDemodulationSecondFunctionButtons[6].UpdateSecondFunctionButtonInfo("Deviation", CustomizeButtons.SecondFunctionButtonInfo.Function.TextBox, CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency);
                    temp[6] = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.deviation;
                }
                else if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 1)
                {
                    CustomizeButtons.SecondFunctionButtonsDefine.SADigitalDemodulationSecondFunctionButtons[6].UpdateSecondFunctionButtonInfo("Symbol Number", CustomizeButtons.SecondFunctionButtonInfo.Function.TextBox, CustomizeButtons.SecondFunctionButtonInfo.Unit.Null);
                    temp[6] = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.symbolNumber;
                }
                else if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 2)
                {
                    // Chart 2 shows phaseTreeLeftMax in a text box labelled "Phase Axis".
                    CustomizeButtons.SecondFunctionButtonsDefine.SADigitalDemodulationSecondFunctionButtons[6].UpdateSecondFunctionButtonInfo("Phase Axis", CustomizeButtons.SecondFunctionButtonInfo.Function.TextBox, CustomizeButtons.SecondFunctionButtonInfo.Unit.Null);
                    temp[6] = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.phaseTreeLeftMax;
                }
                // Slots 7 to 11 are filled for every chart: auto update, FIR enable, FIR mode
                // name, FIR frequency and a scaled IQ coefficient.
                temp[7] = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.AutoUpdate ? "On" : "Off";
                temp[8] = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.FirEnable ? "On" : "Off";
                temp[9] = FIR.FirList[CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.mode];
                temp[10] = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.FirFreq;
                // The IQ coefficient is multiplied by 100 for display. After the SA11 branch has
                // set iq_coff to 1, this slot shows 100.
                temp[11] = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.iq_coff * 100;

                bool[] available_option1 = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SADigitalDemodulationSecondFunctionButtons.Length];
                available_option1[0] = true;
                available_option1[1] = true;
                available_option1[2] = true;
                available_option1[3] = true;
                available_option1[4] = true;
                available_option1[5] = true;
                // Slot 6 is disabled only for chart 4, matching the empty button configured for
                // that chart above.
                available_option1[6] = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 4 ? false : true;
                available_option1[7] = true;
                available_option1[8] = true;
                available_option1[9] = true;
                available_option1[10] = true;
                available_option1[11] = true;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.SADigitalDemodulationSecondFunctionButtons, temp, available_option1);
            }
            else if (_PanelTitle == "SA11")
            {
                // Opening this phase demodulation panel resets iq_coff to 1 and sets demodMode to
                // 1 before anything is displayed. Any coefficient the user set earlier in the SA7
                // panel is discarded.
                CurrentBELTANIXDongle.SADongleParameter.SADemodulation.iq_coff = 1;
                CurrentBELTANIXDongle.SADongleParameter.SADemodulation.demodMode = 1;
                // This panel knows only charts 0 to 3, so any larger ChartIndex is reset to 0. For
                // example, ChartIndex 5 left over from the SA7 panel becomes 0 here. The reset
                // changes the stored value, not just the display.
                if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex > 3)
                {
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex = 0;
                }
                // setDemodChart is called after the ChartIndex reset, so it sees the corrected
                // index. SA7 passes 2 where this branch passes 1.
                setDemodChart(1);
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.SAPhaseDemodulationSecondFunctionButtons.Length];
                // This panel shows DataRate in slot 1, where SA7 shows DataRateByFreq in slot 0.
                // CalSpan moves to slot 3 and slot 2 stays null.
                temp[1] = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.DataRate;
                temp[3] = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CalSpan;
                temp[4] = CallaZa.Demodulation.demodRun ? "On" : "Off";
                // Chart names come from ChartName, not the FreqChartName table SA7 uses, so the
                // same ChartIndex can display a different name in the two panels.
                temp[5] = CallaZa.Demodulation.ChartName[CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex];

                // The chart numbering differs from SA7: here chart 0 is the vector-line switch, 1
                // the empty button, 2 the eye-number combo and 3 the phase-number box. The same
                // button 6 definition is rewritten in each case.
                if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 0)
                {
                    CustomizeButtons.SecondFunctionButtonsDefine.SAPhaseDemodulationSecondFunctionButtons[6].UpdateSecondFunctionButtonInfo("Vector Line", CustomizeButtons.SecondFunctionButtonInfo.Function.Switch, CustomizeButtons.SecondFunctionButtonInfo.Unit.Null);
                    temp[6] = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.VectorLine ? "On" : "Off";
                }
                else if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 1)
                {
                    CustomizeButtons.SecondFunctionButtonsDefine.SAPhaseDemodulationSecondFunctionButtons[6].UpdateSecondFunctionButtonInfo("", CustomizeButtons.SecondFunctionButtonInfo.Function.Button, CustomizeButtons.SecondFunctionButtonInfo.Unit.Null);
                }
                else if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 2)
                {
                    CustomizeButtons.SecondFunctionButtonsDefine.SAPhaseDemodulationSecondFunctionButtons[6].UpdateSecondFunctionButtonInfo("Eye Number", CustomizeButtons.SecondFunctionButtonInfo.Function.ComboBox, CustomizeButtons.SecondFunctionButtonInfo.Unit.Null);
                    temp[6] = CallaZa.Demodulation.EyeDiagramSymbolNumber[CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeModeIndex];
                }
                else if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 3)
                {
                    CustomizeButtons.SecondFunctionButtonsDefine.SAPhaseDemodulationSecondFunctionButtons[6].UpdateSecondFunctionButtonInfo("Phase Number", CustomizeButtons.SecondFunctionButtonInfo.Function.TextBox, CustomizeButtons.SecondFunctionButtonInfo.Unit.Null);
                    temp[6] = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeNumber;
                }
                temp[7] = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.AutoUpdate ? "On" : "Off";
                temp[8] = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.FirEnable ? "On" : "Off";
                temp[9] = FIR.FirList[CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.mode];
                temp[10] = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.FirFreq;

                bool[] available_option1 = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SAPhaseDemodulationSecondFunctionButtons.Length];
                available_option1[0] = true;
                available_option1[1] = true;
                available_option1[2] = true;
                available_option1[3] = true;
                available_option1[4] = true;
                available_option1[5] = true;
                // Slot 6 is disabled for chart 1, the chart whose button 6 was blanked above.
                available_option1[6] = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 1 ? false : true;
                available_option1[7] = true;
                available_option1[8] = true;
                available_option1[9] = true;
                available_option1[10] = true;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.SAPhaseDemodulationSecondFunctionButtons, temp, available_option1);
            }
            else if (_PanelTitle == "SA14")
            {
                // Pulse-trigger panel for SA mode. It reuses the clock selection definition and
                // shows the trigger switch, the trigger source and the trigger method.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.ClockSelectionSecondFunctionButtons.Length];
                temp[0] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.PulseTrigger ? "On" : "Off";
                temp[1] = CallaZa.BELTANIXDongleFunction.TriggerSource[CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.TriggerSource];
                // TriggerMothed is offset by 3 before indexing: a value of 3 selects entry 0 and 4
                // selects entry 1. Values below 3 give a negative index and the lookup throws.
                temp[2] = CallaZa.BELTANIXDongleFunction.TriggerMothed[CurrentBELTANIXDongle.Protocol.TriggerMothed - 3];
                bool[] available_option1 = new bool[CustomizeButtons.SecondFunctionButtonsDefine.ClockSelectionSecondFunctionButtons.Length];
                available_option1[0] = true;
                // Trigger source and trigger method are editable only while PulseTrigger is on.
                available_option1[1] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.PulseTrigger;
                available_option1[2] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.PulseTrigger;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.ClockSelectionSecondFunctionButtons, temp, available_option1);
            }
            else if (_PanelTitle == "SA25")
            {
                // Demodulation settings panel: moving average, decrease, data rate, run state, FIR
                // settings and the two eye-diagram settings. Slots 2, 5, 6 and 10 stay null.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.SADemodulationSecondFunctionButtons.Length];
                temp[0] = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.MovingAvg;
                temp[1] = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Decrease;
                temp[3] = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.DataRate;
                temp[4] = CallaZa.Demodulation.demodRun ? "On" : "Off";
                temp[7] = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.FirEnable ? "On" : "Off";
                temp[8] = FIR.FirList[CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.mode];
                temp[9] = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.fc;
                temp[11] = CallaZa.Demodulation.EyeDiagramSymbolNumber[CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeModeIndex];
                temp[12] = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeNumber;

                bool[] available_option1 = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SADemodulationSecondFunctionButtons.Length];
                available_option1[0] = true;
                available_option1[1] = true;
                available_option1[2] = true;
                available_option1[3] = true;
                available_option1[4] = true;
                available_option1[5] = true;
                available_option1[6] = true;
                available_option1[7] = true;
                available_option1[8] = true;
                available_option1[9] = true;
                available_option1[10] = true;

                // Slot 11 (eye symbol count) is enabled only for chart 2 and slot 12 (eyeNumber)
                // only for chart 3. Any other chart leaves both disabled, and no chart enables
                // both.
                if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 2)
                {
                    available_option1[11] = true;
                }
                else
                {
                    available_option1[11] = false;
                }

                if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 3)
                {
                    available_option1[12] = true;
                }
                else
                {
                    available_option1[12] = false;
                }

                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.SADemodulationSecondFunctionButtons, temp, available_option1);
            }
            else if (_PanelTitle == "SA5")
            {
                // Time-frequency panel: STFT mode, FFT size, two derived odd numbers, a scaled
                // time step and four display switches.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.SAFreqTimeSecondFunctionButtons.Length];
                temp[0] = CallaZa.BELTANIXDongleFunction.STFTMode[CurrentBELTANIXDongle.SADongleParameter.FreqTime.STFTModeIndex];
                temp[1] = CallaZa.BELTANIXDongleFunction.FFTNumber[CurrentBELTANIXDongle.SADongleParameter.FreqTime.fftPointsIndex];
                // Slot 2 is derived from the divider as 2 × divider − 1. For example, a divider of
                // 4 shows 7 and a divider of 1 shows 1.
                temp[2] = (2 * CurrentBELTANIXDongle.SADongleParameter.FreqTime.divider - 1);
                // Slot 3 uses integer division of 262144 by the selected FFT size, then doubles
                // the result and subtracts one. For example, an FFT size of 1024 gives 256 and
                // then 511. The FFTNumber entry must convert to a non-zero integer, or
                // Convert.ToInt32 or the division throws.
                temp[3] = (2 * ((262144) / Convert.ToInt32(CallaZa.BELTANIXDongleFunction.FFTNumber[CurrentBELTANIXDongle.SADongleParameter.FreqTime.fftPointsIndex])) - 1);
                temp[4] = CurrentBELTANIXDongle.SADongleParameter.FreqTime.timeStep * 1e+6;
                temp[5] = CurrentBELTANIXDongle.SADongleParameter.FreqTime.showI ? "On" : "Off";
                temp[6] = CurrentBELTANIXDongle.SADongleParameter.FreqTime.showQ ? "On" : "Off";
                temp[7] = CurrentBELTANIXDongle.SADongleParameter.FreqTime.showIQ ? "On" : "Off";
                temp[8] = CurrentBELTANIXDongle.SADongleParameter.FreqTime.showRaw ? "On" : "Off";
                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SAFreqTimeSecondFunctionButtons.Length];
                available[0] = true;
                // STFT mode index 0 enables the FFT size and disables the four display switches;
                // any other index does the reverse. Slots 3 and 4 are never enabled, so the
                // derived value and the time step are display-only.
                available[1] = CurrentBELTANIXDongle.SADongleParameter.FreqTime.STFTModeIndex == 0 ? true : false;
                available[2] = true;
                available[5] = CurrentBELTANIXDongle.SADongleParameter.FreqTime.STFTModeIndex == 0 ? false : true;
                available[6] = CurrentBELTANIXDongle.SADongleParameter.FreqTime.STFTModeIndex == 0 ? false : true;
                available[7] = CurrentBELTANIXDongle.SADongleParameter.FreqTime.STFTModeIndex == 0 ? false : true;
                available[8] = CurrentBELTANIXDongle.SADongleParameter.FreqTime.STFTModeIndex == 0 ? false : true;

                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.SAFreqTimeSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "SG19")
            {
                // ATE panel of the signal generator. It reads the form's ate and sgSingleTest
                // flags rather than any dongle parameter.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.SGATESecondFunctionButtons.Length];
                temp[0] = ate ? "On" : "Off";
                temp[5] = sgSingleTest ? "On" : "Off";

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SGATESecondFunctionButtons.Length];
                available[0] = true;
                // Slots 1 to 5 follow the ate flag, so turning ATE off leaves only slot 0 and
                // slots 6 to 8 usable.
                available[1] = ate;
                available[2] = ate;
                available[3] = ate;
                available[4] = ate;
                available[5] = ate;
                available[6] = true;
                available[7] = true;
                available[8] = true;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.SGATESecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "SG0")
            {
                // Signal generator mode panel. Each of ten mode flags becomes an On/Off string.
                // Several flags can read "On" together, because each comes from its own field.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.SGModeSecondFunctionButtons.Length];
                temp[0] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.SingleFreq ? "On" : "Off";
                temp[1] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.SweepingFreq ? "On" : "Off";
                temp[2] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.HoppingFreq ? "On" : "Off";
                temp[3] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.WithPulse ? "On" : "Off";
                temp[4] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.AmplDemod ? "On" : "Off";
                temp[5] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.WithIQ ? "On" : "Off";
                temp[6] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.FM ? "On" : "Off";
                temp[7] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.AM ? "On" : "Off";
                temp[8] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.FSK ? "On" : "Off";
                temp[9] = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.Chirp ? "On" : "Off";

                // Only the first five modes are selectable. WithIQ, FM, AM, FSK and Chirp are
                // shown but disabled regardless of their state.
                bool[] status = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SGModeSecondFunctionButtons.Length];
                status[0] = true;
                status[1] = true;
                status[2] = true;
                status[3] = true;
                status[4] = true;
                status[5] = false;
                status[6] = false;
                status[7] = false;
                status[8] = false;
                status[9] = false;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.SGModeSecondFunctionButtons, temp, status);
            }
            else if (_PanelTitle == "AWG0")
            {
                // The AWG mode branches do not rebuild the panel. They set Mode on the parameter
                // entry of the currently selected channel and send it at once. The title suffix is
                // not the mode number: AWG0, AWG4, AWG8 and AWG12 map to modes 0 to 3, AWG1, AWG5,
                // AWG9 and AWG13 to 4 to 7, and AWG16 and AWG17 to 8 and 9.
                CurrentBELTANIXDongle.AWGDongleParameter.AwgParameterArray[CurrentBELTANIXDongle.AWGDongleParameter.Channel].Mode = 0;
                // SendCommand runs after Mode is written, so it sees the new mode. Swapping these
                // two lines would send the previous mode.
                SendCommand();
            }
            else if (_PanelTitle == "AWG4")
            {
                CurrentBELTANIXDongle.AWGDongleParameter.AwgParameterArray[CurrentBELTANIXDongle.AWGDongleParameter.Channel].Mode = 1;
                SendCommand();
            }
            else if (_PanelTitle == "AWG8")
            {
                CurrentBELTANIXDongle.AWGDongleParameter.AwgParameterArray[CurrentBELTANIXDongle.AWGDongleParameter.Channel].Mode = 2;
                SendCommand();
            }
            else if (_PanelTitle == "AWG12")
            {
                CurrentBELTANIXDongle.AWGDongleParameter.AwgParameterArray[CurrentBELTANIXDongle.AWGDongleParameter.Channel].Mode = 3;
                SendCommand();
            }
            else if (_PanelTitle == "AWG1")
            {
                // AWG1 is the fifth entry of the mapping and sets mode 4, not 1.
                CurrentBELTANIXDongle.AWGDongleParameter.AwgParameterArray[CurrentBELTANIXDongle.AWGDongleParameter.Channel].Mode = 4;
                SendCommand();
            }
            else if (_PanelTitle == "AWG5")
            {
                CurrentBELTANIXDongle.AWGDongleParameter.AwgParameterArray[CurrentBELTANIXDongle.AWGDongleParameter.Channel].Mode = 5;
                SendCommand();
            }
            else if (_PanelTitle == "AWG9")
            {
                CurrentBELTANIXDongle.AWGDongleParameter.AwgParameterArray[CurrentBELTANIXDongle.AWGDongleParameter.Channel].Mode = 6;
                SendCommand();
            }
            else if (_PanelTitle == "AWG13")
            {
                CurrentBELTANIXDongle.AWGDongleParameter.AwgParameterArray[CurrentBELTANIXDongle.AWGDongleParameter.Channel].Mode = 7;
                SendCommand();
            }
            else if (_PanelTitle == "AWG16")
            {
                CurrentBELTANIXDongle.AWGDongleParameter.AwgParameterArray[CurrentBELTANIXDongle.AWGDongleParameter.Channel].Mode = 8;
                SendCommand();
            }
            else if (_PanelTitle == "AWG17")
            {
                CurrentBELTANIXDongle.AWGDongleParameter.AwgParameterArray[CurrentBELTANIXDongle.AWGDongleParameter.Channel].Mode = 9;
                SendCommand();
            }
            else if (_PanelTitle == "AWG6")
            {
                // AWG channel panel. The current Channel value must index awgChannel; that same
                // Channel selects the AwgParameterArray entry in the mode, gain, offset and
                // constant branches.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.AWGChannelSecondFunctionButtons.Length];
                temp[0] = CallaZa.BELTANIXDongleFunction.awgChannel[CurrentBELTANIXDongle.AWGDongleParameter.Channel];

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.AWGChannelSecondFunctionButtons.Length];
                available[0] = true;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.AWGChannelSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "AWG2")
            {
                // AWG frequency panel. Freq and Clock are read directly from AWGDongleParameter,
                // not from the per-channel array, so they do not change when the channel changes.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.AWGFreqSecondFunctionButtons.Length];
                temp[0] = CurrentBELTANIXDongle.AWGDongleParameter.Freq;
                temp[1] = CurrentBELTANIXDongle.AWGDongleParameter.Clock;

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.AWGFreqSecondFunctionButtons.Length];
                available[0] = true;
                available[1] = true;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.AWGFreqSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "AWG10")
            {
                // Gain is read from the selected channel's entry, so switching Channel and
                // reopening this panel shows that channel's gain.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.AWGGainSecondFunctionButtons.Length];
                temp[0] = CurrentBELTANIXDongle.AWGDongleParameter.AwgParameterArray[CurrentBELTANIXDongle.AWGDongleParameter.Channel].Gain;

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.AWGGainSecondFunctionButtons.Length];
                available[0] = true;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.AWGGainSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "AWG14")
            {
                // Offset of the selected channel, shown in a single enabled slot.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.AWGOffsetSecondFunctionButtons.Length];
                temp[0] = CurrentBELTANIXDongle.AWGDongleParameter.AwgParameterArray[CurrentBELTANIXDongle.AWGDongleParameter.Channel].Offset;

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.AWGGainSecondFunctionButtons.Length];
                available[0] = true;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.AWGOffsetSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "AWG18")
            {
                // Constant value of the selected channel, shown in a single enabled slot.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.AWGConstSecondFunctionButtons.Length];
                temp[0] = CurrentBELTANIXDongle.AWGDongleParameter.AwgParameterArray[CurrentBELTANIXDongle.AWGDongleParameter.Channel].Constant;

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.AWGConstSecondFunctionButtons.Length];
                available[0] = true;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.AWGConstSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "AWG19")
            {
                // Aux panel in AWG mode. It reads the same signal generator aux and clock indices
                // as the SG18, SA18 and SCOPE15 branches.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.AuxSecondFunctionButtons.Length];
                temp[0] = CallaZa.BELTANIXDongleFunction.Aux1[CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.Aux1Index];
                temp[1] = CallaZa.BELTANIXDongleFunction.Aux2[CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.Aux2Index];
                temp[2] = CallaZa.BELTANIXDongleFunction.clockFreq[CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.clockIndex];

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.AuxSecondFunctionButtons.Length];
                available[0] = true;
                available[1] = true;
                available[2] = true;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.AuxSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "AWG3")
            {
                // IQ send panel. It passes an all-null value array, with only button 0 enabled.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.AWGSendIQSecondFunctionButtons.Length];

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.AWGSendIQSecondFunctionButtons.Length];
                available[0] = true;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.AWGSendIQSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == CustomizeButtons.AllButtons.SAFunctionButtonsDescription[5])
            {
                // Detector type panel, built only when the connected dongle's serial number
                // resolves to the VSA2017 product name. For any other product this branch matches
                // the title but leaves the panel unchanged.
                if (SpectrumAnalyzer.Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[(int)Constant.SpectrumAnalyzerProductIndex.VSA2017])
                {
                    Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DetectorTypeSecondFunctionButtons.Length];
                    // GetLowerBound(0) is 0 for an ordinary single-dimension array, so this walks
                    // every detector button from the first.
                    for (int i = CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DetectorTypeSecondFunctionButtons.GetLowerBound(0); i < CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DetectorTypeSecondFunctionButtons.Length; i++)
                    {
                        // The current detector type is turned into a string and compared with each
                        // button's Description. The matching button gets SwitchStatusText[1] and
                        // all others SwitchStatusText[0]; if nothing matches, every button shows
                        // SwitchStatusText[0].
                        if (Convert.ToString(DongleParameter.VSA2017.Get_Detector_Type(_DORMEVANDongle)) == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DetectorTypeSecondFunctionButtons[i].Description)
                        {
                            temp[i] = CustomizeButtons.AllButtons.SwitchStatusText[1];
                        }
                        else
                        {
                            temp[i] = CustomizeButtons.AllButtons.SwitchStatusText[0];
                        }
                    }
                    bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DetectorTypeSecondFunctionButtons.Length];
                    // Each detector button's availability comes from CanModifyDetectorTypeOrNot
                    // for its own DetectorType. Slots 0 to 4 map to Sample, Average, Max, Min and
                    // Normal in that order.
                    available[0] = DongleParameter.VSA2017.CanModifyDetectorTypeOrNot(_DORMEVANDongle, DongleParameter.VSA2017.DetectorType.Sample);
                    available[1] = DongleParameter.VSA2017.CanModifyDetectorTypeOrNot(_DORMEVANDongle, DongleParameter.VSA2017.DetectorType.Average);
                    available[2] = DongleParameter.VSA2017.CanModifyDetectorTypeOrNot(_DORMEVANDongle, DongleParameter.VSA2017.DetectorType.Max);
                    available[3] = DongleParameter.VSA2017.CanModifyDetectorTypeOrNot(_DORMEVANDongle, DongleParameter.VSA2017.DetectorType.Min);
                    available[4] = DongleParameter.VSA2017.CanModifyDetectorTypeOrNot(_DORMEVANDongle, DongleParameter.VSA2017.DetectorType.Normal);
                    CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DetectorTypeSecondFunctionButtons, temp, available);
                }
            }
            else if (_PanelTitle == "SA1" || _PanelTitle == "SCOPE1")
            {
                // Sweep time panel for SA and scope: total sweep time, sync interval and an On/Off
                // flag.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.SASweepTimeSecondFunctionButtons.Length];
                // Only one multiplier applies, chosen in this order: log sweep frame count, then
                // the number of hopping entries, then the two-to-one frame count. The plain sweep
                // time is used when none of these is active. With both log sweep and hopping on,
                // the log sweep frame count wins.
                if (CurrentBELTANIXDongle.SADongleParameter.LogSweep.UseLogSweep)
                {
                    // The per-frame sweep time is scaled by one million and multiplied by the
                    // frame count. For example, a SweepTime of 0.002 with 5 frames shows 10000.
                    temp[0] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SweepTime * 1e+6 * CurrentBELTANIXDongle.SADongleParameter.LogSweep.FrameNumber;
                }
                else if (CurrentBELTANIXDongle.SADongleParameter.Hopping.UseHopping)
                {
                    // In hopping mode the multiplier is the count of the hopping list. An empty
                    // list makes the displayed sweep time 0.
                    temp[0] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SweepTime * 1e+6 * CurrentBELTANIXDongle.SADongleParameter.Hopping.hopping.Count;
                }
                else if (CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.UseSweepTwoToOne)
                {
                    temp[0] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SweepTime * 1e+6 * CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.FrameNumber;
                }
                else
                {
                    temp[0] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SweepTime * 1e+6;
                }
                // SyncInterval comes from the protocol settings, not the SA parameters, and is
                // scaled by one million like the sweep time.
                temp[1] = CurrentBELTANIXDongle.Protocol.SyncInterval * 1e+6;
                temp[2] = CurrentBELTANIXDongle.SADongleParameter.tempFlag ? "On" : "Off";

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SASweepTimeSecondFunctionButtons.Length];
                available[0] = true;
                available[1] = true;
                available[2] = true;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.SASweepTimeSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "SCOPE2")
            {
                // Scope analog demodulation panel. It fills the same slots as the SA3 branch, but
                // gates slots 5 to 10 on SA mode 6 and passes a second flag array.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons.Length];
                temp[0] = CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBase * 1e+6;
                temp[1] = CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBaseMin * 1e+6;
                temp[2] = CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBaseMax * 1e+6;
                temp[3] = CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay;
                temp[4] = CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay;
                temp[5] = CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 1 ? "On" : "Off";
                temp[6] = CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 3 ? "On" : "Off";
                temp[7] = CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 2 ? "On" : "Off";
                temp[8] = CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 4 ? "On" : "Off";
                // Same inclusive low-band window as SA3: centre frequency from 1,000,000,000 up to
                // LowLowBandFreqThreshold.
                if ((CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq <= CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.LowLowBandFreqThreshold) && (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq >= (1000 * 1000 * 1000)))
                {
                    // In scope panels the non-mode-4 combo label is "BT_range Sel", while SA3 uses
                    // "TB Range Sel". Whichever branch ran last decides the label stored on the
                    // shared definition.
                    CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons[9].UpdateSecondFunctionButtonInfo(CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 4 ? "Deviation" : "BT_range Sel", CustomizeButtons.SecondFunctionButtonInfo.Function.ComboBox, CustomizeButtons.SecondFunctionButtonInfo.Unit.Null);

                    if (CurrentBELTANIXDongle.SADongleParameter.Scope.LowbandDeviationRange.Count > 0)
                    {
                        temp[9] = CurrentBELTANIXDongle.SADongleParameter.Scope.LowbandDeviationRange[CurrentBELTANIXDongle.SADongleParameter.Scope.LowbandClockParaIndex];
                    }
                }
                else
                {
                    CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons[9].UpdateSecondFunctionButtonInfo("Deviation", CustomizeButtons.SecondFunctionButtonInfo.Function.TextBox, CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency);
                    temp[9] = CurrentBELTANIXDongle.SADongleParameter.Scope.Deviation / 2;
                }
                temp[10] = CurrentBELTANIXDongle.SADongleParameter.Scope.BWFilter[CurrentBELTANIXDongle.SADongleParameter.Scope.MovingAvgIndex];

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons.Length];
                available[0] = true;
                available[1] = false;
                available[2] = false;
                available[3] = CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 2 ? false : true;
                available[4] = CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 2 ? false : true;
                // Selector slots 5 to 10 are enabled only while SABaseParameter.mode is 6. In any
                // other mode the whole demodulation group, including deviation and filter, is
                // read-only. Slot 11 is always enabled.
                available[5] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 6 ? true : false;
                available[6] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 6 ? true : false;
                available[7] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 6 ? true : false;
                available[8] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 6 ? true : false;
                available[9] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 6 ? true : false;
                available[10] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 6 ? true : false;
                available[11] = true;

                // The second flag array is true at slot 5 and slots 9 and 10. Slot 5 is the
                // selector for DemodMode 1, and only this panel marks it. SCOPE6, SCOPE10 and
                // SCOPE14 each mark one other selector instead.
                bool[] available_option = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons.Length];
                available_option[0] = false;
                available_option[1] = false;
                available_option[2] = false;
                available_option[3] = false;
                available_option[4] = false;
                available_option[5] = true;
                available_option[6] = false;
                available_option[7] = false;
                available_option[8] = false;
                available_option[9] = true;
                available_option[10] = true;
                available_option[11] = false;

                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons, temp, available, available_option);
            }
            else if (_PanelTitle == "SCOPE6")
            {
                // Same as SCOPE2 except the second flag array, which marks slot 6 (DemodMode 3)
                // instead of slot 5.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons.Length];
                temp[0] = CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBase * 1e+6;
                temp[1] = CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBaseMin * 1e+6;
                temp[2] = CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBaseMax * 1e+6;
                temp[3] = CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay;
                temp[4] = CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay;
                temp[5] = CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 1 ? "On" : "Off";
                temp[6] = CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 3 ? "On" : "Off";
                temp[7] = CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 2 ? "On" : "Off";
                temp[8] = CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 4 ? "On" : "Off";
                if ((CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq <= CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.LowLowBandFreqThreshold) && (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq >= (1000 * 1000 * 1000)))
                {
                    CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons[9].UpdateSecondFunctionButtonInfo(CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 4 ? "Deviation" : "BT_range Sel", CustomizeButtons.SecondFunctionButtonInfo.Function.ComboBox, CustomizeButtons.SecondFunctionButtonInfo.Unit.Null);

                    if (CurrentBELTANIXDongle.SADongleParameter.Scope.LowbandDeviationRange.Count > 0)
                    {
                        temp[9] = CurrentBELTANIXDongle.SADongleParameter.Scope.LowbandDeviationRange[CurrentBELTANIXDongle.SADongleParameter.Scope.LowbandClockParaIndex];
                    }
                }
                else
                {
                    CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons[9].UpdateSecondFunctionButtonInfo("Deviation", CustomizeButtons.SecondFunctionButtonInfo.Function.TextBox, CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency);
                    temp[9] = CurrentBELTANIXDongle.SADongleParameter.Scope.Deviation / 2;
                }
                temp[10] = CurrentBELTANIXDongle.SADongleParameter.Scope.BWFilter[CurrentBELTANIXDongle.SADongleParameter.Scope.MovingAvgIndex];

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons.Length];
                available[0] = true;
                available[1] = false;
                available[2] = false;
                available[3] = CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 2 ? false : true;
                available[4] = CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 2 ? false : true;
                available[5] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 6 ? true : false;
                available[6] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 6 ? true : false;
                available[7] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 6 ? true : false;
                available[8] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 6 ? true : false;
                available[9] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 6 ? true : false;
                available[10] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 6 ? true : false;
                available[11] = true;

                bool[] available_option = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons.Length];
                available_option[0] = false;
                available_option[1] = false;
                available_option[2] = false;
                available_option[3] = false;
                available_option[4] = false;
                // Of the selector slots only slot 6 is true here; 9 and 10 stay true as in the
                // other scope demodulation panels.
                available_option[5] = false;
                available_option[6] = true;
                available_option[7] = false;
                available_option[8] = false;
                available_option[9] = true;
                available_option[10] = true;
                available_option[11] = false;

                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons, temp, available, available_option);
            }
            else if (_PanelTitle == "SCOPE10")
            {
                // Same as SCOPE2 except the second flag array, which marks slot 7 (DemodMode 2).
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons.Length];
                temp[0] = CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBase * 1e+6;
                temp[1] = CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBaseMin * 1e+6;
                temp[2] = CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBaseMax * 1e+6;
                temp[3] = CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay;
                temp[4] = CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay;
                temp[5] = CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 1 ? "On" : "Off";
                temp[6] = CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 3 ? "On" : "Off";
                temp[7] = CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 2 ? "On" : "Off";
                temp[8] = CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 4 ? "On" : "Off";
                if ((CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq <= CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.LowLowBandFreqThreshold) && (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq >= (1000 * 1000 * 1000)))
                {
                    CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons[9].UpdateSecondFunctionButtonInfo(CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 4 ? "Deviation" : "BT_range Sel", CustomizeButtons.SecondFunctionButtonInfo.Function.ComboBox, CustomizeButtons.SecondFunctionButtonInfo.Unit.Null);

                    if (CurrentBELTANIXDongle.SADongleParameter.Scope.LowbandDeviationRange.Count > 0)
                    {
                        temp[9] = CurrentBELTANIXDongle.SADongleParameter.Scope.LowbandDeviationRange[CurrentBELTANIXDongle.SADongleParameter.Scope.LowbandClockParaIndex];
                    }
                }
                else
                {
                    CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons[9].UpdateSecondFunctionButtonInfo("Deviation", CustomizeButtons.SecondFunctionButtonInfo.Function.TextBox, CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency);
                    temp[9] = CurrentBELTANIXDongle.SADongleParameter.Scope.Deviation / 2;
                }
                temp[10] = CurrentBELTANIXDongle.SADongleParameter.Scope.BWFilter[CurrentBELTANIXDongle.SADongleParameter.Scope.MovingAvgIndex];

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons.Length];
                available[0] = true;
                available[1] = false;
                available[2] = false;
                available[3] = CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 2 ? false : true;
                available[4] = CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 2 ? false : true;
                available[5] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 6 ? true : false;
                available[6] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 6 ? true : false;
                available[7] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 6 ? true : false;
                available[8] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 6 ? true : false;
                available[9] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 6 ? true : false;
                available[10] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 6 ? true : false;
                available[11] = true;

                bool[] available_option = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons.Length];
                available_option[0] = false;
                available_option[1] = false;
                available_option[2] = false;
                available_option[3] = false;
                available_option[4] = false;
                available_option[5] = false;
                available_option[6] = false;
                // Slot 7 is the only selector marked true in this panel's second array.
                available_option[7] = true;
                available_option[8] = false;
                available_option[9] = true;
                available_option[10] = true;
                available_option[11] = false;

                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons, temp, available, available_option);
            }

            else if (_PanelTitle == "SCOPE14")
            {
                // Same as SCOPE2 except the second flag array, which marks slot 8 (DemodMode 4).
                // Across the four scope panels, each of selector slots 5 to 8 is marked by exactly
                // one panel.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons.Length];
                temp[0] = CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBase * 1e+6;
                temp[1] = CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBaseMin * 1e+6;
                temp[2] = CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBaseMax * 1e+6;
                temp[3] = CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay;
                temp[4] = CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay;
                temp[5] = CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 1 ? "On" : "Off";
                temp[6] = CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 3 ? "On" : "Off";
                temp[7] = CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 2 ? "On" : "Off";
                temp[8] = CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 4 ? "On" : "Off";
                if ((CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq <= CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.LowLowBandFreqThreshold) && (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq >= (1000 * 1000 * 1000)))
                {
                    CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons[9].UpdateSecondFunctionButtonInfo(CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 4 ? "Deviation" : "BT_range Sel", CustomizeButtons.SecondFunctionButtonInfo.Function.ComboBox, CustomizeButtons.SecondFunctionButtonInfo.Unit.Null);

                    if (CurrentBELTANIXDongle.SADongleParameter.Scope.LowbandDeviationRange.Count > 0)
                    {
                        temp[9] = CurrentBELTANIXDongle.SADongleParameter.Scope.LowbandDeviationRange[CurrentBELTANIXDongle.SADongleParameter.Scope.LowbandClockParaIndex];
                    }
                }
                else
                {
                    CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons[9].UpdateSecondFunctionButtonInfo("Deviation", CustomizeButtons.SecondFunctionButtonInfo.Function.TextBox, CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency);
                    temp[9] = CurrentBELTANIXDongle.SADongleParameter.Scope.Deviation / 2;
                }
                temp[10] = CurrentBELTANIXDongle.SADongleParameter.Scope.BWFilter[CurrentBELTANIXDongle.SADongleParameter.Scope.MovingAvgIndex];

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons.Length];
                available[0] = true;
                available[1] = false;
                available[2] = false;
                available[3] = CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 2 ? false : true;
                available[4] = CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 2 ? false : true;
                available[5] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 6 ? true : false;
                available[6] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 6 ? true : false;
                available[7] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 6 ? true : false;
                available[8] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 6 ? true : false;
                available[9] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 6 ? true : false;
                available[10] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 6 ? true : false;
                available[11] = true;

                bool[] available_option = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons.Length];
                available_option[0] = false;
                available_option[1] = false;
                available_option[2] = false;
                available_option[3] = false;
                available_option[4] = false;
                available_option[5] = false;
                available_option[6] = false;
                available_option[7] = false;
                // Slot 8 is the only selector marked true in this panel's second array.
                available_option[8] = true;
                available_option[9] = true;
                available_option[10] = true;
                available_option[11] = false;

                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons, temp, available, available_option);
            }

            else if (_PanelTitle == "SCOPE15")
            {
                // Scope aux panel. It reads the signal generator aux and clock indices, so it
                // shows the same settings as the other aux panels.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.AuxSecondFunctionButtons.Length];
                temp[0] = CallaZa.BELTANIXDongleFunction.Aux1[CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.Aux1Index];
                temp[1] = CallaZa.BELTANIXDongleFunction.Aux2[CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.Aux2Index];
                temp[2] = CallaZa.BELTANIXDongleFunction.clockFreq[CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.clockIndex];

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.AuxSecondFunctionButtons.Length];
                available[0] = true;
                available[1] = true;
                available[2] = true;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.AuxSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "SCOPE5")
            {
                // Time base panel with one enabled slot, scaled by one million; for example, 0.001
                // shows as 1000.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.TimeBaseSecondFunctionButtons.Length];
                temp[0] = CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBase * 1e+6;

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.TimeBaseSecondFunctionButtons.Length];
                available[0] = true;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.TimeBaseSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "SCOPE9")
            {
                // Volts-per-division panel. VoltsDivIndex selects the displayed entry from the
                // VoltsDiv list and must be within its bounds.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.VoltsDivSecondFunctionButtons.Length];
                temp[0] = CurrentBELTANIXDongle.SADongleParameter.Scope.VoltsDiv[CurrentBELTANIXDongle.SADongleParameter.Scope.VoltsDivIndex];

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.VoltsDivSecondFunctionButtons.Length];
                available[0] = true;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.VoltsDivSecondFunctionButtons, temp, available);
            }

            else if (_PanelTitle == "SCOPE13")
            {
                // Scope position panel showing posValue in one enabled slot.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.ScopePositionSecondFunctionButtons.Length];
                temp[0] = CurrentBELTANIXDongle.SADongleParameter.Scope.posValue;

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.ScopePositionSecondFunctionButtons.Length];
                available[0] = true;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.ScopePositionSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "SCOPE17")
            {
                // Display range panel: minimum and maximum display plus a cutting frequency chosen
                // by cuttingFreqIndex.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.ScopePositionRangeSecondFunctionButtons.Length];
                temp[0] = CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay;
                temp[1] = CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay;
                temp[2] = CallaZa.BELTANIXDongleFunction.ScopeCuttingFreq[CurrentBELTANIXDongle.SADongleParameter.Scope.cuttingFreqIndex];

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.ScopePositionRangeSecondFunctionButtons.Length];
                available[0] = true;
                available[1] = true;
                // The cutting frequency is editable only when the scope FIR is on; the value is
                // shown either way.
                available[2] = CurrentBELTANIXDongle.SADongleParameter.Scope.IsFir;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.ScopePositionRangeSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "SCOPE18")
            {
                // Scope trigger panel: trigger switch, trigger mode, start position, threshold,
                // denoise switch and denoise delay.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.ScopeTriggerSecondFunctionButtons.Length];
                temp[0] = CurrentBELTANIXDongle.SADongleParameter.Scope.IsTrigger ? "On" : "Off";
                // TriggerMode is cast to int to index the TriggerMode name table, so its numeric
                // value must be a valid index.
                temp[1] = CustomizeButtons.SecondFunctionButtonsDefine.TriggerMode[(int)CurrentBELTANIXDongle.SADongleParameter.Scope.TriggerMode];
                temp[2] = CurrentBELTANIXDongle.SADongleParameter.Scope.TriggerStartPosition;
                temp[3] = CurrentBELTANIXDongle.SADongleParameter.Scope.TriggerThreshold;
                temp[4] = CurrentBELTANIXDongle.SADongleParameter.Scope.UseDenoise ? "On" : "Off";
                temp[5] = CurrentBELTANIXDongle.SADongleParameter.Scope.DelayOfDenoise;

                bool[] available1 = new bool[CustomizeButtons.SecondFunctionButtonsDefine.ScopeTriggerSecondFunctionButtons.Length];
                available1[0] = true;
                available1[1] = CurrentBELTANIXDongle.SADongleParameter.Scope.IsTrigger;
                available1[2] = CurrentBELTANIXDongle.SADongleParameter.Scope.IsTrigger;
                available1[3] = CurrentBELTANIXDongle.SADongleParameter.Scope.IsTrigger;
                available1[4] = CurrentBELTANIXDongle.SADongleParameter.Scope.IsTrigger;
                // The non-short-circuit & gives the same result as && for two bools. Denoise delay
                // is enabled only when both triggering and denoise are on, for example disabled
                // when IsTrigger is true but UseDenoise is false.
                available1[5] = CurrentBELTANIXDongle.SADongleParameter.Scope.IsTrigger & CurrentBELTANIXDongle.SADongleParameter.Scope.UseDenoise;
                available1[6] = true;
                // The second flag array enables slots 0 to 5 unconditionally; slot 6 depends on
                // which fixture labels read "Connected".
                bool[] available2 = new bool[CustomizeButtons.SecondFunctionButtonsDefine.ScopeTriggerSecondFunctionButtons.Length];
                available2[0] = true;
                available2[1] = true;
                available2[2] = true;
                available2[3] = true;
                available2[4] = true;
                available2[5] = true;
                // The check uses exact, case-sensitive text "Connected". The OneDLo label is
                // tested first, so if both fixtures show connected, slot 6 is true. If neither
                // does, slot 6 keeps its default of false.
                if (lblDeviceStatus[(int)OneDFixtureAddresses.OneDLo].Text.Equals("Connected"))
                {
                    available2[6] = true;
                }
                else if (lblDeviceStatus[(int)OneDFixtureAddresses.OneRfEx].Text.Equals("Connected"))
                {
                    available2[6] = false;
                }
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.ScopeTriggerSecondFunctionButtons, temp, available1, available2);
            }
            else if (_PanelTitle == "SCOPE19")
            {
                // Probe panel: probe type, DC/AC coupling and four calibration values.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.ScopeProbeSecondFunctionButtons.Length];
                temp[0] = CallaZa.BELTANIXDongleFunction.ScopeProbe[CurrentBELTANIXDongle.SADongleParameter.Scope.ProbeIndex];
                temp[1] = CallaZa.BELTANIXDongleFunction.ScopeDcAc[CurrentBELTANIXDongle.SADongleParameter.Scope.DcAcIndex];
                // Reads cal[0] to cal[3], so the cal collection must hold at least four entries.
                temp[2] = CurrentBELTANIXDongle.SADongleParameter.Scope.cal[0];
                temp[3] = CurrentBELTANIXDongle.SADongleParameter.Scope.cal[1];
                temp[4] = CurrentBELTANIXDongle.SADongleParameter.Scope.cal[2];
                temp[5] = CurrentBELTANIXDongle.SADongleParameter.Scope.cal[3];

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.ScopeProbeSecondFunctionButtons.Length];
                available[0] = true;
                available[1] = true;
                available[2] = true;
                available[3] = true;
                available[4] = true;
                available[5] = true;
                // Slots 6 and 7 are enabled with no value supplied, so they act as plain buttons.
                available[6] = true;
                available[7] = true;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.ScopeProbeSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == CustomizeButtons.AllButtons.SAFunctionButtonsDescription[2])
            {
                // Reference-line panel matched by SAFunctionButtonsDescription[2]. It fills
                // exactly the same slots as the "SA2" branch, and is reached only when that
                // description differs from the literal "SA2" and from every title tested earlier.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.ReferenceLineSecondFunctionButtons.Length];
                temp[0] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.ReferenceLine.Enable)];
                temp[1] = SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.SeriesNameWhereReferenceLineComeFrom[SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.ReferenceLine.SourceSeriesIndex];

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.ReferenceLineSecondFunctionButtons.Length];
                available[0] = true;
                available[1] = SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.ReferenceLine.Enable;
                available[2] = SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.ReferenceLine.Enable;
                available[3] = SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.ReferenceLine.Enable;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.ReferenceLineSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "SA9")
            {
                // Marker panel for the marker selected by CurrentMarksIndex, which must be a valid
                // index into MarkerOfSpectrumAnalyzer.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.MarkerSecondFunctionButtons.Length];
                temp[0] = SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].Name;
                temp[1] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].Enable)];
                // SeriesIndex picks the trace name the marker sits on; the same name table is used
                // by the channel power and occupied bandwidth panels.
                temp[2] = SpectrumAnalyzer.Marker.MarkFunction.SeriesNameWhereMarkerCanLive[SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].SeriesIndex];

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.MarkerSecondFunctionButtons.Length];
                available[0] = true;
                available[1] = true;
                available[2] = SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].Enable;
                // Slots 3 and 4 need the marker enabled and its automatic tracking index at 0.
                // With tracking active, for example index 1, they are disabled even when the
                // marker is on.
                available[3] = SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].Enable && SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].AutomaticTrackingFunctionIndex == 0;
                available[4] = SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].Enable && SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].AutomaticTrackingFunctionIndex == 0;
                available[5] = SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].Enable;
                available[6] = SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].Enable;
                available[7] = true;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.MarkerSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "SA13")
            {
                // Delta-marker panel for four fixed delta markers, indices 0 to 3. Each uses three
                // consecutive slots: a switch, then the names of its start and end markers.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons.Length];
                temp[0] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[0].Enable)];
                // Start and end marker names are found by using the delta marker's
                // StartMarkerIndex and EndMarkerIndex as indices into MarkerOfSpectrumAnalyzer, so
                // both must be valid marker indices even while the delta marker is off.
                temp[1] = SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[0].StartMarkerIndex].Name;
                temp[2] = SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[0].EndMarkerIndex].Name;
                temp[3] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[1].Enable)];
                temp[4] = SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[1].StartMarkerIndex].Name;
                temp[5] = SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[1].EndMarkerIndex].Name;
                temp[6] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[2].Enable)];
                temp[7] = SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[2].StartMarkerIndex].Name;
                temp[8] = SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[2].EndMarkerIndex].Name;
                temp[9] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[3].Enable)];
                temp[10] = SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[3].StartMarkerIndex].Name;
                temp[11] = SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[3].EndMarkerIndex].Name;

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons.Length];
                available[0] = true;
                // For each delta marker k, slot 3k is always enabled and slots 3k+1 and 3k+2
                // follow its Enable flag. For example, with delta marker 1 off, slots 4 and 5 are
                // disabled and slot 3 stays usable.
                available[1] = SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[0].Enable;
                available[2] = SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[0].Enable;
                available[3] = true;
                available[4] = SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[1].Enable;
                available[5] = SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[1].Enable;
                available[6] = true;
                available[7] = SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[2].Enable;
                available[8] = SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[2].Enable;
                available[9] = true;
                available[10] = SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[3].Enable;
                available[11] = SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[3].Enable;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == CustomizeButtons.AllButtons.SAFunctionButtonsDescription[6])
            {
                // Limit-line panel matched by SAFunctionButtonsDescription[6]. It repeats the
                // "SA6" branch and only runs if that description differs from every title tested
                // before it.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.LimitLineSecondFunctionButtons.Length];
                temp[0] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.Enable)];
                temp[1] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineUpperLimitEnable)];
                temp[3] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineLowerLimitEnable)];
                temp[5] = SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLineDetectorMode[SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.DetectorMode];
                temp[7] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.AlarmSound)];
                temp[8] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.AutoStop)];

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.LimitLineSecondFunctionButtons.Length];
                available[0] = true;
                available[1] = SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.Enable;
                available[2] = (SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.Enable) && (SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineUpperLimitEnable);
                available[3] = SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.Enable;
                available[4] = (SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.Enable) && (SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineLowerLimitEnable);
                available[5] = SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.Enable;
                available[6] = SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.Enable;
                available[7] = SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.Enable;
                available[8] = SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.Enable;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.LimitLineSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == "SA17")
            {
                // Channel power panel: enable switch, trace name, channel count, channel bandwidth
                // and signal bandwidth.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.ChannelPowerSecondFunctionButtons.Length];
                temp[0] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.Enable)];
                // The trace name uses the marker series name table with the channel power's own
                // SeriesIndex.
                temp[1] = SpectrumAnalyzer.Marker.MarkFunction.SeriesNameWhereMarkerCanLive[SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.SeriesIndex];
                temp[2] = SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.ChannelNumber;
                temp[3] = SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.ChannelBandWidth;
                temp[4] = SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.SignalBandWidth;

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.ChannelPowerSecondFunctionButtons.Length];
                available[0] = true;
                // Every setting after the switch follows the channel power Enable flag.
                available[1] = SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.Enable;
                available[2] = SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.Enable;
                available[3] = SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.Enable;
                available[4] = SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.Enable;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.ChannelPowerSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == CustomizeButtons.AllButtons.SAFunctionButtonsDescription[14])
            {
                // IQ selection panel, built only for a VSA2017 dongle; other products leave the
                // panel unchanged.
                if (SpectrumAnalyzer.Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[(int)Constant.SpectrumAnalyzerProductIndex.VSA2017])
                {
                    Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.IQSelectionSecondFunctionButtons.Length];
                    temp[0] = DongleParameter.VSA2017.Get_IQ_Mode_Description(_DORMEVANDongle);
                    // The lowpass bandwidth is computed from the raw
                    // ptlMax2112LowpassFilterRegister value by Get_Lowpass_Filter_Bandwidth.
                    temp[1] = DongleParameter.VSA2017.Get_Lowpass_Filter_Bandwidth(_DORMEVANDongle.VSA2017Para.ptlMax2112LowpassFilterRegister);

                    bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.IQSelectionSecondFunctionButtons.Length];
                    available[0] = true;
                    // The lowpass bandwidth can be changed only when external IQ is selected.
                    available[1] = _DORMEVANDongle.VSA2017Para.ExternalIQ;
                    CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.IQSelectionSecondFunctionButtons, temp, available);
                }
            }
            else if (_PanelTitle == CustomizeButtons.AllButtons.SAFunctionButtonsDescription[18])
            {
                if (SpectrumAnalyzer.Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[(int)Constant.SpectrumAnalyzerProductIndex.VSA2017])
                {
                    // Clock panel for VSA2017, showing the XTAL divider description in a single
                    // enabled slot.
                    Object[] temp1 = new Object[CustomizeButtons.SecondFunctionButtonsDefine.ClockSelectionSecondFunctionButtons.Length];
                    temp1[0] = DongleParameter.VSA2017.Get_XTAL_Divider_Setting_Description(_DORMEVANDongle);
                    bool[] available1 = new bool[CustomizeButtons.SecondFunctionButtonsDefine.ClockSelectionSecondFunctionButtons.Length];
                    available1[0] = true;
                    CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.ClockSelectionSecondFunctionButtons, temp1, available1);
                }
            }
            else if (_PanelTitle == CustomizeButtons.AllButtons.SAFunctionButtonsDescription[3])
            {
                if (SpectrumAnalyzer.Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[(int)Constant.SpectrumAnalyzerProductIndex.VSA2017])
                {
                    // Analog demodulation mode list for VSA2017. Each button whose Description
                    // equals the name of the current DemodulationMode shows the "on" text and
                    // every other button the "off" text.
                    Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSecondFunctionButtons.Length];
                    for (int i = 0; i < CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSecondFunctionButtons.Length; i++)
                    {
                        // The byte DemodulationMode is cast to the enum and turned into a name
                        // once per loop pass. If no button's Description matches, as when a
                        // digital mode is active, every button reads "off".
                        if (CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSecondFunctionButtons[i].Description == DongleParameter.VSA2017.Return_Demodulation_Name((DongleParameter.VSA2017.DemodulationMode)_DORMEVANDongle.VSA2017Para.DemodulationMode))
                        {
                            temp[i] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(true)];
                        }
                        else
                        {
                            temp[i] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(false)];
                        }
                    }

                    bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSecondFunctionButtons.Length];
                    for (int i = 0; i < CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSecondFunctionButtons.Length; i++)
                    {
                        // Every demodulation mode button is enabled, so any mode can be chosen
                        // from this list.
                        available[i] = true;
                    }
                    CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSecondFunctionButtons, temp, available);
                }
            }
            else if (_PanelTitle == CustomizeButtons.AllButtons.SAFunctionButtonsDescription[7])
            {
                if (SpectrumAnalyzer.Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[(int)Constant.SpectrumAnalyzerProductIndex.VSA2017])
                {
                    // Digital demodulation mode list, built the same way against the digital
                    // button definitions.
                    Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSecondFunctionButtons.Length];
                    for (int i = 0; i < CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSecondFunctionButtons.Length; i++)
                    {
                        if (CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSecondFunctionButtons[i].Description == DongleParameter.VSA2017.Return_Demodulation_Name((DongleParameter.VSA2017.DemodulationMode)_DORMEVANDongle.VSA2017Para.DemodulationMode))
                        {
                            temp[i] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(true)];
                        }
                        else
                        {
                            temp[i] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(false)];
                        }
                    }

                    bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSecondFunctionButtons.Length];
                    for (int i = 0; i < CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSecondFunctionButtons.Length; i++)
                    {
                        available[i] = true;
                    }
                    CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSecondFunctionButtons, temp, available);
                }
            }
            else if (_PanelTitle == CustomizeButtons.AllButtons.SAFunctionButtonsDescription[11])
            {
                if (SpectrumAnalyzer.Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[(int)Constant.SpectrumAnalyzerProductIndex.VSA2017])
                {
                    // Phase demodulation mode list, built the same way against the phase button
                    // definitions.
                    Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.VSA2017PhaseDemodulationSecondFunctionButtons.Length];
                    for (int i = 0; i < CustomizeButtons.SecondFunctionButtonsDefine.VSA2017PhaseDemodulationSecondFunctionButtons.Length; i++)
                    {
                        if (CustomizeButtons.SecondFunctionButtonsDefine.VSA2017PhaseDemodulationSecondFunctionButtons[i].Description == DongleParameter.VSA2017.Return_Demodulation_Name((DongleParameter.VSA2017.DemodulationMode)_DORMEVANDongle.VSA2017Para.DemodulationMode))
                        {
                            temp[i] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(true)];
                        }
                        else
                        {
                            temp[i] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(false)];
                        }
                    }

                    bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.VSA2017PhaseDemodulationSecondFunctionButtons.Length];
                    for (int i = 0; i < CustomizeButtons.SecondFunctionButtonsDefine.VSA2017PhaseDemodulationSecondFunctionButtons.Length; i++)
                    {
                        available[i] = true;
                    }
                    CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.VSA2017PhaseDemodulationSecondFunctionButtons, temp, available);
                }
            }
            else if (_PanelTitle == CustomizeButtons.AllButtons.SAFunctionButtonsDescription[15])
            {
                if (SpectrumAnalyzer.Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[(int)Constant.SpectrumAnalyzerProductIndex.VSA2017])
                {
                    // VSA2017 trigger panel. TriggerIsOn becomes SwitchStatusText index 1 when
                    // true and 0 when false.
                    Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.VSA2017TriggerSecondFunctionButtons.Length];
                    temp[0] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(_DORMEVANDongle.VSA2017Para.TriggerIsOn)];

                    bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.VSA2017TriggerSecondFunctionButtons.Length];
                    available[0] = true;
                    CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.VSA2017TriggerSecondFunctionButtons, temp, available);
                }
            }
            else if (_PanelTitle == "SA10")
            {
                // Occupied bandwidth panel: enable switch, trace name and power ratio.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.OccupiedBandwidthSecondFunctionButtons.Length];
                temp[0] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.Enable)];
                temp[1] = SpectrumAnalyzer.Marker.MarkFunction.SeriesNameWhereMarkerCanLive[SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.SeriesIndex];
                // Ratio is shown as stored; this branch applies no scaling.
                temp[2] = SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.Ratio;

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.OccupiedBandwidthSecondFunctionButtons.Length];
                available[0] = true;
                available[1] = SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.Enable;
                available[2] = SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.Enable;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.OccupiedBandwidthSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == CustomizeButtons.AllButtons.SAFunctionButtonsDescription[19])
            {
                // Demodulation setup panel. Its layout depends on the VSA2017 demodulation family:
                // AM, PM or FM uses the analog setup definition, the five PSK and MSK modes use
                // the digital one, and any other mode leaves the panel unchanged.
                if (_DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.AM) ||
                    _DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.PM) ||
                    _DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.FM))
                {
                    // Enum.GetValues returns the chart type values in ascending numeric order.
                    // GetValue with CurrentChartIndexOfDemodulation then yields the name of that
                    // chart, and the index must be smaller than the number of chart types.
                    Array Array_DemodSplitGraph = Enum.GetValues(typeof(Constant.AnalogDemodulationChartType));
                    Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSetupSecondFunctionButtons.Length];
                    temp[0] = Array_DemodSplitGraph.GetValue(_DORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation).ToString();
                    temp[1] = _DORMEVANDongle.VSA2017Para.StartFrequency;
                    temp[2] = _DORMEVANDongle.VSA2017Para.CenterFrequency;
                    temp[3] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(_DORMEVANDongle.VSA2017Para.AutoPhaseShift)];
                    temp[4] = _DORMEVANDongle.VSA2017Para.ShiftPhase;
                    temp[5] = _DORMEVANDongle.VSA2017Para.SamplesDividedBySymbol;
                    // For analog modes, slot 6 shows SymbolRate converted by Get_MsDiv_Value with
                    // 10 as its second argument. The digital branch shows SymbolRate unconverted.
                    temp[6] = DongleParameter.VSA2017.Get_MsDiv_Value(_DORMEVANDongle.VSA2017Para.SymbolRate, 10);
                    temp[7] = _DORMEVANDongle.VSA2017Para.FramePeriod;

                    bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSetupSecondFunctionButtons.Length];
                    available[0] = true;
                    // AM and FM make the centre frequency editable and the start frequency
                    // read-only; PM does the reverse. Slots 3 and 5 (auto phase shift and samples
                    // per symbol) are read-only for all analog modes.
                    if (_DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.AM) ||
                        _DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.FM))
                    {
                        available[1] = false;
                        available[2] = true;
                    }
                    else
                    {
                        available[1] = true;
                        available[2] = false;
                    }
                    available[3] = false;
                    available[4] = true;
                    available[5] = false;
                    available[6] = true;
                    available[7] = true;
                    // Slot 8 is enabled although no value is assigned to it, so it appears as a
                    // plain button.
                    available[8] = true;
                    CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSetupSecondFunctionButtons, temp, available);
                }
                else if (_DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.BPSK) ||
                         _DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.QPSK) ||
                         _DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode._8PSK) ||
                         _DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.GMSK) ||
                         _DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.MSK))
                {
                    // Digital setup panel. It has the same first eight slots as the analog one
                    // plus the symbol display count in slot 8.
                    Array Array_DemodSplitGraph = Enum.GetValues(typeof(Constant.DigitalDemodulationChartType));
                    Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSetupSecondFunctionButtons.Length];
                    temp[0] = Array_DemodSplitGraph.GetValue(_DORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation).ToString();
                    temp[1] = _DORMEVANDongle.VSA2017Para.StartFrequency;
                    temp[2] = _DORMEVANDongle.VSA2017Para.CenterFrequency;
                    temp[3] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(_DORMEVANDongle.VSA2017Para.AutoPhaseShift)];
                    temp[4] = _DORMEVANDongle.VSA2017Para.ShiftPhase;
                    temp[5] = _DORMEVANDongle.VSA2017Para.SamplesDividedBySymbol;
                    temp[6] = _DORMEVANDongle.VSA2017Para.SymbolRate;
                    temp[7] = _DORMEVANDongle.VSA2017Para.FramePeriod;
                    temp[8] = _DORMEVANDongle.VSA2017Para.SymbolDisplayNumberOfDigitalDemodulation;

                    bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSetupSecondFunctionButtons.Length];
                    available[0] = true;
                    // FrequencyOfDigitalDemodulationIsCenterFrequency decides which of start or
                    // centre frequency is editable; exactly one of slots 1 and 2 is enabled.
                    if (DongleParameter.VSA2017.FrequencyOfDigitalDemodulationIsCenterFrequency(_DORMEVANDongle) == false)
                    {
                        available[1] = true;
                        available[2] = false;
                    }
                    else
                    {
                        available[2] = true;
                        available[1] = false;
                    }
                    available[3] = true;
                    available[4] = true;
                    available[5] = true;
                    available[6] = true;
                    available[7] = true;
                    available[8] = true;
                    available[9] = true;
                    CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSetupSecondFunctionButtons, temp, available);
                }
            }
            else if (_PanelTitle == CustomizeButtons.AllButtons.SystemButtonsDescription[0])
            {
                // Preset panel. Only slot 8 carries a value, the bLastSetting switch text, and the
                // nine flags are all enabled.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.PresetSecondFunctionButtons.Length];
                temp[8] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(bLastSetting)];

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.PresetSecondFunctionButtons.Length];
                available[0] = true;
                available[1] = true;
                available[2] = true;
                available[3] = true;
                available[4] = true;
                available[5] = true;
                available[6] = true;
                available[7] = true;
                available[8] = true;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.PresetSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == CustomizeButtons.AllButtons.SystemButtonsDescription[1])
            {
                // Save configuration panel: an all-options switch in slot 1 and one switch for
                // each SaveOption category in slots 2 to 5, with slot 0 left null.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.SaveConfigSecondFunctionButtons.Length];
                temp[1] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(bAllOption)];
                temp[2] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(SaveOption.ParameterOption)];
                temp[3] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(SaveOption.MarksOption)];
                temp[4] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(SaveOption.DeltaMarksOption)];
                temp[5] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(SaveOption.LimitLineOption)];

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SaveConfigSecondFunctionButtons.Length];
                available[0] = true;
                available[1] = true;
                available[2] = true;
                available[3] = true;
                available[4] = true;
                available[5] = true;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.SaveConfigSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == CustomizeButtons.AllButtons.SystemButtonsDescription[3])
            {
                // Record panel. It shows the record switch and the playback speed text from
                // PlaySpeedIndex, but every flag is false, so all seven buttons are disabled.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.RecordSecondFunctionButtons.Length];
                temp[0] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(bRecordSwitch)];
                temp[6] = Constant.RecordSpeedDescriptionText[PlaySpeedIndex];

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.RecordSecondFunctionButtons.Length];
                available[0] = false;
                available[1] = false;
                available[2] = false;
                available[3] = false;
                available[4] = false;
                available[5] = false;
                available[6] = false;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.RecordSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == CustomizeButtons.AllButtons.SystemButtonsDescription[4])
            {
                // A three-way split by product: DORMEVAN2012, VSA2017, or the generic system panel for
                // any other name.
                if (SpectrumAnalyzer.Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[(int)Constant.SpectrumAnalyzerProductIndex.DORMEVAN2012])
                {
                    // DORMEVAN2012 general settings show only the density description chosen by
                    // DensityEscapeFactorCoefficientIndex.
                    Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.GeneralSettingsOfDORMEVAN2012SecondFunctionButtons.Length];
                    temp[0] = SpectrumAnalyzer.Density.DensityFunction.DensityDescription[_DORMEVANDongle.DORMEVAN2012Para.DensityEscapeFactorCoefficientIndex];

                    bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.GeneralSettingsOfDORMEVAN2012SecondFunctionButtons.Length];
                    available[0] = true;
                    CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.GeneralSettingsOfDORMEVAN2012SecondFunctionButtons, temp, available);
                }
                else if (SpectrumAnalyzer.Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[(int)Constant.SpectrumAnalyzerProductIndex.VSA2017])
                {
                    // VSA2017 general settings start at slot 1, with density, frequency offset and
                    // amplitude offset; slot 0 is left null but enabled.
                    Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.GeneralSettingsOfVSA2017SecondFunctionButtons.Length];
                    temp[1] = SpectrumAnalyzer.Density.DensityFunction.DensityDescription[_DORMEVANDongle.VSA2017Para.DensityEscapeFactorCoefficientIndex];
                    temp[2] = _DORMEVANDongle.VSA2017Para.FrequencyOffset;
                    temp[3] = _DORMEVANDongle.VSA2017Para.AmplitudeOffset;

                    bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.GeneralSettingsOfVSA2017SecondFunctionButtons.Length];
                    available[0] = true;
                    available[1] = true;
                    available[2] = true;
                    available[3] = true;
                    CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.GeneralSettingsOfVSA2017SecondFunctionButtons, temp, available);
                }
                else
                {
                    Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.SystemSecondFunctionButtons.Length];
                    // Any other product shows DacData2 shifted down by 512. For example, 600 shows
                    // as 88 and 512 shows as 0, so values below 512 appear negative.
                    temp[0] = CurrentBELTANIXDongle.Protocol.DacData2 - 512;
                    temp[1] = CurrentBELTANIXDongle.SADongleParameter.densityCoff;

                    bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.SystemSecondFunctionButtons.Length];
                    available[0] = true;
                    available[1] = true;
                    CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.SystemSecondFunctionButtons, temp, available);
                }
            }
            else if (_PanelTitle == CustomizeButtons.AllButtons.SystemButtonsDescription[5])
            {
                // Remote adapter panel: the bRemote switch and the current serial port name.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012AdapterSecondFunctionButtons.Length];
                temp[0] = CustomizeButtons.AllButtons.SwitchStatusText[Convert.ToInt32(bRemote)];
                temp[1] = serialPort.PortName;

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012AdapterSecondFunctionButtons.Length];
                available[0] = true;
                // Every adapter setting after the switch is enabled only while remote mode is on.
                available[1] = bRemote;
                available[2] = bRemote;
                available[3] = bRemote;
                available[4] = bRemote;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012AdapterSecondFunctionButtons, temp, available);
            }
            else if (_PanelTitle == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSetupSecondFunctionButtons[CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSetupSecondFunctionButtons.Length - 1].Description)
            {
                if (_DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.AM) ||
                    _DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.PM) ||
                    _DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.FM))
                {
                    // Axis settings panel, matched by the Description of the last digital setup
                    // button. For analog modes, each axis value comes from the analog axis arrays
                    // indexed by the current chart index, which must be valid for all six arrays.
                    Array Array_DemodSplitGraph = Enum.GetValues(typeof(Constant.AnalogDemodulationChartType));
                    Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.VSA2017SetAxisSecondFunctionButtons.Length];
                    temp[0] = Array_DemodSplitGraph.GetValue(_DORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation).ToString();
                    temp[1] = LeftAxisMaxValueOfAnalogDemodulation[_DORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation];
                    temp[2] = LeftAxisIncrementOfAnalogDemodulation[_DORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation];
                    temp[3] = LeftAxisGridPenCountOfAnalogDemodulation[_DORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation];
                    temp[4] = BottomAxisMinValueOfAnalogDemodulation[_DORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation];
                    temp[5] = BottomAxisIncrementOfAnalogDemodulation[_DORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation];
                    temp[6] = BottomAxisGridPenCountOfAnalogDemodulation[_DORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation];

                    bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.VSA2017SetAxisSecondFunctionButtons.Length];
                    available[0] = true;
                    available[1] = true;
                    available[2] = true;
                    available[3] = true;
                    // For analog charts slots 4 to 6 (the bottom axis settings) are shown but
                    // never enabled, while slots 7 and 8 are enabled with no values.
                    available[7] = true;
                    available[8] = true;
                    CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.VSA2017SetAxisSecondFunctionButtons, temp, available);
                }
                else if (_DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.BPSK) ||
                         _DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.QPSK) ||
                         _DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode._8PSK) ||
                         _DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.GMSK) ||
                         _DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.MSK))
                {
                    Array Array_DemodSplitGraph = Enum.GetValues(typeof(Constant.DigitalDemodulationChartType));
                    Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.VSA2017SetAxisSecondFunctionButtons.Length];
                    temp[0] = Array_DemodSplitGraph.GetValue(_DORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation).ToString();
                    temp[1] = LeftAxisMaxValueOfDigitalDemodulation[_DORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation];
                    temp[2] = LeftAxisIncrementOfDigitalDemodulation[_DORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation];
                    temp[3] = LeftAxisGridPenCountOfDigitalDemodulation[_DORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation];
                    temp[4] = BottomAxisMinValueOfDigitalDemodulation[_DORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation];
                    temp[5] = BottomAxisIncrementOfDigitalDemodulation[_DORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation];
                    temp[6] = BottomAxisGridPenCountOfDigitalDemodulation[_DORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation];

                    bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.VSA2017SetAxisSecondFunctionButtons.Length];
                    // This check reads curDORMEVANDongle directly while the rest of the branch
                    // uses the local _DORMEVANDongle. If the mode is Null, every flag stays false
                    // and the axis values are shown read-only.
                    if (curDORMEVANDongle.VSA2017Para.DemodulationMode != Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.Null))
                    {
                        available[0] = true;
                        available[1] = true;
                        available[2] = true;
                        available[3] = true;
                        // Bottom axis slots 4 to 6 are enabled only for digital chart index 4; for
                        // every other chart only the left axis and slots 7 and 8 are editable.
                        if (_DORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation == 4)
                        {
                            available[4] = true;
                            available[5] = true;
                            available[6] = true;
                        }
                        available[7] = true;
                        available[8] = true;
                    }
                    CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.VSA2017SetAxisSecondFunctionButtons, temp, available);
                }
            }
            else if (_PanelTitle == CustomizeButtons.SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[5].Description)
            {
                // Peak search panel for the current marker. Slot 0 shows the marker name read-only
                // and slot 4 the automatic tracking mode description.
                Object[] temp = new Object[CustomizeButtons.SecondFunctionButtonsDefine.PeakSecondFunctionButtons.Length];
                temp[0] = SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].Name;
                temp[4] = SpectrumAnalyzer.Marker.MarkFunction.MarkerAutomaticTrackingFunctionDescription[SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].AutomaticTrackingFunctionIndex];

                bool[] available = new bool[CustomizeButtons.SecondFunctionButtonsDefine.PeakSecondFunctionButtons.Length];
                available[0] = false;
                // Slots 1 to 3 are enabled only while automatic tracking is off (index 0), the
                // same condition the marker panel uses for its slots 3 and 4. Slots 4 and 5 stay
                // enabled so tracking can be changed.
                available[1] = SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].AutomaticTrackingFunctionIndex == 0;
                available[2] = SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].AutomaticTrackingFunctionIndex == 0;
                available[3] = SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].AutomaticTrackingFunctionIndex == 0;
                available[4] = true;
                available[5] = true;
                CustomizeButtons.SecondFunctionButtons.Return_Second_Function_Button_Text(btnSecondFunction, CustomizeButtons.SecondFunctionButtonsDefine.PeakSecondFunctionButtons, temp, available);
            }
        }
    }
}
