/*
 * Applies a number typed into the on-screen entry box when its Enter button is pressed. The text
 * is parsed as a double and the pressed button's caption picks a unit. The ID stored in
 * txtInput.Tag selects one branch, which writes the value into curDORMEVANDongle,
 * CurrentBELTANIXDongle, the channel-power or occupied-bandwidth settings, or the form's axis
 * arrays, often after clamping it or recomputing related settings through the DongleParameter and
 * Unit helpers. Branches say what should follow by setting four local flags. A shared tail then
 * restores the unit label and input controls and acts on the flags in a fixed order: refresh the
 * panel, reopen the input box, redraw the chart, and last send the command to the hardware.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Windows.Forms;
using System.Linq;

namespace DORMEVAN
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Does work only while txtInput is visible and holds text. Three casts must hold or they
        /// throw: sender must be a Button whose Text Return_Enter_Button_Index maps to a unit
        /// index, and txtInput.Tag must be a CustomizeButtons.SecondFunctionButtonInfo. An ID that
        /// matches no branch stores nothing, but the unit label, the input controls and the focus
        /// are still reset.
        /// </summary>
        private void btnEnter_Click(object sender, EventArgs e)
        {
            // ValidationValue refreshes the panel. NoPauseValue redraws the chart area.
            // NoPauseControl sends the command. RangeOutMessageDisplay reopens the input box
            // showing the stored value.
            bool ValidationValue = false;
            // Only the channel-power branch assigns this flag, as the inverse of
            // Control_ChannelPower's result. The chart area is therefore redrawn in exactly the
            // cases where that branch sends no command.
            bool NoPauseValue = false;
            // Checked last in the tail, so the panel refresh, the reopened input box and the chart
            // redraw all happen before SendCommand. Branches that leave it false change stored
            // settings without sending anything to the device.
            bool NoPauseControl = false;
            // Branches set this flag in two ways. Some set it when the value kept after helper
            // calls or clamping differs from what was typed. Others set it every time because
            // their conversion or clamping may change the value. Reopening the box with the stored
            // value then shows the user what was actually applied.
            bool RangeOutMessageDisplay = false;

            // The text box and the drop-down are used as alternatives. If neither is visible, the
            // click does nothing at all.
            if (txtInput.Visible == true)
            {
                // An empty box skips every step, including the label reset and the refocus, so
                // pressing Enter with no text leaves the controls untouched.
                if (txtInput.Text != string.Empty)
                {
                    double InputValue = Convert.ToDouble(txtInput.Text);
                    // The caption of the pressed Enter button becomes a unit index. Each branch
                    // checks that index against the bounds of its own unit table. An index outside
                    // that table keeps the unit text currently shown in lblInputUnit.
                    int InputUnitIndex = Return_Enter_Button_Index(((Button)sender).Text);
                    // Starts as the label's current text and is written back to the label in the
                    // tail. A branch that does not look up a unit therefore leaves the label
                    // unchanged.
                    string InputUnit = lblInputUnit.Text;
                    // Every branch below compares this ID against fixed entries of the
                    // SecondFunctionButtonsDefine tables. The low byte of the same ID is later
                    // used to find the button whose input box is reopened.
                    int Id = ((CustomizeButtons.SecondFunctionButtonInfo)txtInput.Tag).ID;

                    // This group holds IDs whose input is a frequency. It shares one
                    // frequency-unit lookup and one conversion, then splits again by device family
                    // below. The general-settings entry is in the group, yet its branch stores the
                    // typed number unconverted.
                    if ((Id == CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012FrequencySecondFunctionButtons[0].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012FrequencySecondFunctionButtons[1].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012FrequencySecondFunctionButtons[2].ID) ||
                    (Id == CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012SpanSecondFunctionButtons[0].ID) ||
                    (Id == CustomizeButtons.SecondFunctionButtonsDefine.ChannelPowerSecondFunctionButtons[3].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.ChannelPowerSecondFunctionButtons[4].ID) ||
                    (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017FrequencySecondFunctionButtons[0].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017FrequencySecondFunctionButtons[1].ID) ||
                    (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017SpanSecondFunctionButtons[0].ID) ||
                    (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSetupSecondFunctionButtons[1].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSetupSecondFunctionButtons[2].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSetupSecondFunctionButtons[6].ID) ||
                    (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSetupSecondFunctionButtons[1].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSetupSecondFunctionButtons[2].ID) ||
                    (Id == CustomizeButtons.SecondFunctionButtonsDefine.GeneralSettingsOfVSA2017SecondFunctionButtons[2].ID))
                    {
                        // GetLowerBound(0) and GetUpperBound(0) give the valid index range of the
                        // frequency-unit array's first dimension, so an out-of-range index from
                        // the button caption never reaches the array access.
                        if ((InputUnitIndex >= Unit.UnitConversion.FrequencyUnit.GetLowerBound(0)) && (InputUnitIndex <= Unit.UnitConversion.FrequencyUnit.GetUpperBound(0)))
                        {
                            InputUnit = Unit.UnitConversion.FrequencyUnit[InputUnitIndex];
                        }

                        // Value holds the input with its unit removed. The checks after each
                        // helper call compare the device's stored result against this Value, not
                        // against the raw text.
                        double Value = Unit.UnitConversion.ReturnValueWithoutUnit(InputValue, InputUnit);

                        // DORMEVAN2012 start, stop, center and span are not stored separately. The
                        // stored start, step and points go in, the entered quantity replaces one
                        // of the seeds, and Calculate_Frequency returns all four by reference.
                        if ((Id == CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012FrequencySecondFunctionButtons[0].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012FrequencySecondFunctionButtons[1].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012FrequencySecondFunctionButtons[2].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012SpanSecondFunctionButtons[0].ID))
                        {
                            // DORMEVAN2012 keeps StartFrequency in units of 10, so it is multiplied
                            // here and divided again when stored. A StartFrequency of 150,000
                            // becomes 1,500,000. On the way back, the division drops the last
                            // digit of whatever Calculate_Frequency returns.
                            UInt64 Start = Convert.ToUInt64(curDORMEVANDongle.DORMEVAN2012Para.StartFrequency) * 10;
                            // Center and Stop begin at 0 and Span at ulong.MaxValue. Only the one
                            // matching the pressed button is overwritten with the typed value
                            // before the calculation.
                            UInt64 Center = 0;
                            UInt64 Stop = 0;
                            UInt64 Span = ulong.MaxValue;
                            // Step and Points are also passed by reference, so Calculate_Frequency
                            // may change them; both are written back to the dongle afterward.
                            UInt64 Step = Convert.ToUInt64(curDORMEVANDongle.DORMEVAN2012Para.Step);
                            uint Points = curDORMEVANDongle.DORMEVAN2012Para.Points;

                            // Button [0] of the frequency table sets Stop, [1] sets Start and [2]
                            // sets Center. The result checks further down follow the same mapping.
                            if (Id == CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012FrequencySecondFunctionButtons[0].ID)
                            {
                                // Convert.ToUInt64 rounds the double to the nearest integer, ties
                                // to even, and throws OverflowException for a value below -0.5. A
                                // negative frequency therefore ends the handler here.
                                Stop = Convert.ToUInt64(Value);
                            }
                            else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012FrequencySecondFunctionButtons[1].ID)
                            {
                                Start = Convert.ToUInt64(Value);
                            }
                            else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012FrequencySecondFunctionButtons[2].ID)
                            {
                                Center = Convert.ToUInt64(Value);
                                // Editing center or span switches channel power off. Editing start
                                // or stop leaves it as it was.
                                SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.Enable = false;
                            }
                            else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012SpanSecondFunctionButtons[0].ID)
                            {
                                Span = Convert.ToUInt64(Value);
                                SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.Enable = false;
                            }

                            // The helper also receives DongleParameter.DORMEVAN2012.FrequencyBand,
                            // so the band setting in effect limits the numbers it returns.
                            DongleParameter.DORMEVAN2012.Calculate_Frequency(ref Start, ref Center, ref Stop, ref Span, ref Step, ref Points, DongleParameter.DORMEVAN2012.FrequencyBand);

                            // Only start, step and points are stored back; center, stop and span
                            // are recomputed from these the next time they are needed.
                            curDORMEVANDongle.DORMEVAN2012Para.StartFrequency = Convert.ToUInt32(Start / 10);
                            curDORMEVANDongle.DORMEVAN2012Para.Step = Convert.ToUInt32(Step);
                            curDORMEVANDongle.DORMEVAN2012Para.Points = Points;

                            // Runs after the new frequency settings are stored, so the amplitude
                            // array is built from the updated start, step and points. The
                            // amplitude index is adjusted only once that array is in place.
                            DongleParameter.DORMEVAN2012.AmplitudeArray = DongleParameter.DORMEVAN2012.Make_Amplitude_Array(curDORMEVANDongle, DongleParameter.DORMEVAN2012.FrequencyBand);
                            DongleParameter.DORMEVAN2012.Adjust_Amplitude_Index(ref curDORMEVANDongle);

                            // Each comparison promotes the UInt64 result to double. For example,
                            // typing 100.4 gives a Value of 100.4 while the stored Stop is at most
                            // the integer 100, so the flag is raised even if the helper kept the
                            // input.
                            if (Id == CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012FrequencySecondFunctionButtons[0].ID)
                            {
                                if (Stop != Value)
                                {
                                    RangeOutMessageDisplay = true;
                                }
                            }
                            else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012FrequencySecondFunctionButtons[1].ID)
                            {
                                if (Start != Value)
                                {
                                    RangeOutMessageDisplay = true;
                                }
                            }
                            else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012FrequencySecondFunctionButtons[2].ID)
                            {
                                if (Center != Value)
                                {
                                    RangeOutMessageDisplay = true;
                                }
                            }
                            else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012SpanSecondFunctionButtons[0].ID)
                            {
                                if (Span != Value)
                                {
                                    RangeOutMessageDisplay = true;
                                }
                            }

                            // Both flags are set whether or not the value was adjusted. The panel
                            // shows the result and the new frequencies go to the device.
                            ValidationValue = true;
                            NoPauseControl = true;
                        }
                        else if ((Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017FrequencySecondFunctionButtons[0].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017FrequencySecondFunctionButtons[1].ID) ||
                        (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSetupSecondFunctionButtons[1].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSetupSecondFunctionButtons[2].ID) ||
                        (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSetupSecondFunctionButtons[1].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSetupSecondFunctionButtons[2].ID))
                        {
                            // The typed frequency is replaced by Get_LoFrequency's result before
                            // anything is stored. Later comparisons check against this adjusted
                            // number, so the mapping done here never raises the range message by
                            // itself.
                            Value = DongleParameter.VSA2017.Get_LoFrequency(Convert.ToUInt64(Value), ref curDORMEVANDongle);

                            // Center is the default. The start-frequency buttons switch it to
                            // StartFreq so Set_Parameter_from_Frequency knows which value was
                            // edited.
                            DongleParameter.VSA2017.UpdatedFrequencyType FrequencyType = DongleParameter.VSA2017.UpdatedFrequencyType.CenterFreq;

                            // Button [0] of the frequency table and entry [2] of both demodulation
                            // setups set the center. Button [1] and entry [1] set the start.
                            if ((Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017FrequencySecondFunctionButtons[0].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSetupSecondFunctionButtons[2].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSetupSecondFunctionButtons[2].ID))
                            {
                                curDORMEVANDongle.VSA2017Para.CenterFrequency = Convert.ToUInt64(Value);
                                // SetSpanWithCenterFrequency records which frequency the span is
                                // anchored on. It is true after a center edit and false after a
                                // start edit.
                                curDORMEVANDongle.VSA2017Para.SetSpanWithCenterFrequency = true;
                            }
                            else if ((Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017FrequencySecondFunctionButtons[1].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSetupSecondFunctionButtons[1].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSetupSecondFunctionButtons[1].ID))
                            {
                                curDORMEVANDongle.VSA2017Para.StartFrequency = Convert.ToUInt64(Value);
                                curDORMEVANDongle.VSA2017Para.SetSpanWithCenterFrequency = false;
                                FrequencyType = DongleParameter.VSA2017.UpdatedFrequencyType.StartFreq;
                            }

                            // Derives the remaining frequency settings from the edited one. It may
                            // move CenterFrequency or StartFrequency, and the checks below detect
                            // that.
                            DongleParameter.VSA2017.Set_Parameter_from_Frequency(ref curDORMEVANDongle, FrequencyType);

                            // The current amplitude is applied again after the frequency change,
                            // passing the stored Amplitude back to Set_Amplitude.
                            DongleParameter.VSA2017.Set_Amplitude(ref curDORMEVANDongle, curDORMEVANDongle.VSA2017Para.Amplitude);

                            if ((Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017FrequencySecondFunctionButtons[0].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSetupSecondFunctionButtons[2].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSetupSecondFunctionButtons[2].ID))
                            {
                                // If the center or start kept by the device differs from the
                                // adjusted Value, the input box is reopened to show the stored
                                // number.
                                if (curDORMEVANDongle.VSA2017Para.CenterFrequency != Value)
                                {
                                    RangeOutMessageDisplay = true;
                                }
                            }
                            else if ((Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017FrequencySecondFunctionButtons[1].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSetupSecondFunctionButtons[1].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSetupSecondFunctionButtons[1].ID))
                            {
                                if (curDORMEVANDongle.VSA2017Para.StartFrequency != Value)
                                {
                                    RangeOutMessageDisplay = true;
                                }
                            }

                            ValidationValue = true;
                            NoPauseControl = true;
                        }
                        else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017SpanSecondFunctionButtons[0].ID)
                        {
                            // The span is stored before Update_Span runs, so that helper works on
                            // the new value. Unlike the center and start branch, this input does
                            // not pass through Get_LoFrequency.
                            curDORMEVANDongle.VSA2017Para.SpanFrequency = Convert.ToUInt64(Value);
                            DongleParameter.VSA2017.Update_Span(ref curDORMEVANDongle);
                            // Return_Updated_Frequency_Type reads the dongle state to choose
                            // whether the span is applied around the center or from the start.
                            DongleParameter.VSA2017.Set_Parameter_from_Frequency(ref curDORMEVANDongle, DongleParameter.VSA2017.Return_Updated_Frequency_Type(curDORMEVANDongle));

                            // The range message appears when Update_Span or the recalculation
                            // changed the span. A fractional input such as 1000.5 is also enough,
                            // because the stored span is an integer.
                            if (curDORMEVANDongle.VSA2017Para.SpanFrequency != Value)
                            {
                                RangeOutMessageDisplay = true;
                            }

                            ValidationValue = true;
                            NoPauseControl = true;
                        }
                        else if ((Id == CustomizeButtons.SecondFunctionButtonsDefine.ChannelPowerSecondFunctionButtons[3].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.ChannelPowerSecondFunctionButtons[4].ID))
                        {
                            // Entry [3] of the channel-power table sets the channel bandwidth and
                            // entry [4] the signal bandwidth. Convert.ToUInt32 rounds the value
                            // and throws for a negative value or one above the UInt32 range.
                            if (Id == CustomizeButtons.SecondFunctionButtonsDefine.ChannelPowerSecondFunctionButtons[3].ID)
                            {
                                SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.ChannelBandWidth = Convert.ToUInt32(Value);
                            }
                            else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.ChannelPowerSecondFunctionButtons[4].ID)
                            {
                                SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.SignalBandWidth = Convert.ToUInt32(Value);
                            }

                            ValidationValue = true;
                            // Control_ChannelPower decides whether a command is sent. When it
                            // returns false, the chart display area is redrawn instead.
                            NoPauseControl = Control_ChannelPower(tchSpectralAnalysis, ref CurrentBELTANIXDongle);
                            NoPauseValue = !NoPauseControl;
                        }
                        else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSetupSecondFunctionButtons[6].ID)
                        {
                            // The span is the symbol rate times SamplesDividedBySymbol, rounded to
                            // an integer. For example, 250,000 symbols with 2.5 samples per symbol
                            // give a span of 625,000.
                            curDORMEVANDongle.VSA2017Para.SymbolRate = Convert.ToUInt64(Value);
                            curDORMEVANDongle.VSA2017Para.SpanFrequency = Convert.ToUInt64(curDORMEVANDongle.VSA2017Para.SymbolRate * curDORMEVANDongle.VSA2017Para.SamplesDividedBySymbol);

                            DongleParameter.VSA2017.UpdatedFrequencyType FrequencyType = DongleParameter.VSA2017.UpdatedFrequencyType.CenterFreq;

                            // FrequencyOfDigitalDemodulationIsCenterFrequency picks the anchor for
                            // digital modes. When it returns false, the span is set from the start
                            // frequency instead.
                            if (DongleParameter.VSA2017.FrequencyOfDigitalDemodulationIsCenterFrequency(curDORMEVANDongle))
                            {
                                curDORMEVANDongle.VSA2017Para.SetSpanWithCenterFrequency = true;
                            }
                            else
                            {
                                curDORMEVANDongle.VSA2017Para.SetSpanWithCenterFrequency = false;
                                FrequencyType = DongleParameter.VSA2017.UpdatedFrequencyType.StartFreq;
                            }

                            DongleParameter.VSA2017.Set_Parameter_from_Frequency(ref curDORMEVANDongle, FrequencyType);

                            ValidationValue = true;
                            NoPauseControl = true;
                        }
                        else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.GeneralSettingsOfVSA2017SecondFunctionButtons[2].ID)
                        {
                            // Stores the typed number as entered, without the unit conversion done
                            // above. Convert.ToInt32 rounds it to an int.
                            curDORMEVANDongle.VSA2017Para.FrequencyOffset = Convert.ToInt32(InputValue);
                            ValidationValue = true;
                            NoPauseControl = true;
                        }
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSetupSecondFunctionButtons[6].ID)
                    {
                        // This analog-demodulation entry uses the time-unit table, so the caption
                        // index is checked against TimeUnit and not FrequencyUnit.
                        if ((InputUnitIndex >= Unit.UnitConversion.TimeUnit.GetLowerBound(0)) && (InputUnitIndex <= Unit.UnitConversion.TimeUnit.GetUpperBound(0)))
                        {
                            InputUnit = Unit.UnitConversion.TimeUnit[InputUnitIndex];
                        }

                        double Value = Unit.UnitConversion.ReturnValueWithoutUnit(InputValue, InputUnit);

                        // Get_SymbolRate_Value turns the converted value into a symbol rate, with
                        // 10 as its second argument. The clamping below then applies to the
                        // result.
                        curDORMEVANDongle.VSA2017Para.SymbolRate = DongleParameter.VSA2017.Get_SymbolRate_Value(Value, 10);

                        // The result is kept between SampleRateOfAnalogDemodulation[0] and [1],
                        // inclusive. A value outside that range is set to the nearer limit and the
                        // input box is reopened.
                        if (curDORMEVANDongle.VSA2017Para.SymbolRate > DongleParameter.VSA2017.SampleRateOfAnalogDemodulation[1])
                        {
                            curDORMEVANDongle.VSA2017Para.SymbolRate = DongleParameter.VSA2017.SampleRateOfAnalogDemodulation[1];
                            RangeOutMessageDisplay = true;
                        }
                        else if (curDORMEVANDongle.VSA2017Para.SymbolRate < DongleParameter.VSA2017.SampleRateOfAnalogDemodulation[0])
                        {
                            curDORMEVANDongle.VSA2017Para.SymbolRate = DongleParameter.VSA2017.SampleRateOfAnalogDemodulation[0];
                            RangeOutMessageDisplay = true;
                        }

                        // The span follows the possibly clamped symbol rate, multiplied by the
                        // same SamplesDividedBySymbol factor used in the digital branch.
                        curDORMEVANDongle.VSA2017Para.SpanFrequency = Convert.ToUInt64(curDORMEVANDongle.VSA2017Para.SymbolRate * curDORMEVANDongle.VSA2017Para.SamplesDividedBySymbol);

                        DongleParameter.VSA2017.UpdatedFrequencyType FrequencyType = DongleParameter.VSA2017.UpdatedFrequencyType.CenterFreq;

                        // AM and FM anchor the span on the center and PM on the start. Any other
                        // mode keeps the CenterFreq type and leaves SetSpanWithCenterFrequency as
                        // it was.
                        if ((curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.AM)) || (curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.FM)))
                        {
                            curDORMEVANDongle.VSA2017Para.SetSpanWithCenterFrequency = true;
                        }
                        else if (curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.PM))
                        {
                            curDORMEVANDongle.VSA2017Para.SetSpanWithCenterFrequency = false;
                            FrequencyType = DongleParameter.VSA2017.UpdatedFrequencyType.StartFreq;
                        }

                        DongleParameter.VSA2017.Set_Parameter_from_Frequency(ref curDORMEVANDongle, FrequencyType);

                        ValidationValue = true;
                        NoPauseControl = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017SweepTimeSecondFunctionButtons[0].ID)
                    {
                        // A sweep-time entry. The new main period is computed first and then
                        // compared with the stored one to decide whether anything changes.
                        if ((InputUnitIndex >= Unit.UnitConversion.TimeUnit.GetLowerBound(0)) && (InputUnitIndex <= Unit.UnitConversion.TimeUnit.GetUpperBound(0)))
                        {
                            InputUnit = Unit.UnitConversion.TimeUnit[InputUnitIndex];
                        }

                        double Value = Unit.UnitConversion.ReturnValueWithoutUnit(InputValue, InputUnit);

                        // Set_RBW runs before Get_Main_Period, so the period is computed with the
                        // resolution bandwidth that matches the current settings.
                        DongleParameter.VSA2017.Set_RBW(ref curDORMEVANDongle);

                        uint ptlMainPeriod = DongleParameter.VSA2017.Get_Main_Period(curDORMEVANDongle, Value);
                        // The ratio of the new period to the stored one decides the update. For
                        // example, 2000 over 1000 gives 2, so the period is stored. A ratio of 1
                        // or less keeps the stored period and sample buffer.
                        double MagnificationMainPeriod = Convert.ToDouble(ptlMainPeriod) / curDORMEVANDongle.VSA2017Para.ptlMainPeriod;

                        if (MagnificationMainPeriod > 1)
                        {
                            // In FFT working mode the sample buffer is resized by the same ratio
                            // before the new period is stored. Other modes change only the period.
                            if (DongleParameter.VSA2017.Get_Dongle_Working_Mode(curDORMEVANDongle) == DongleParameter.VSA2017.DongleWorkingMode.FFT)
                            {
                                curDORMEVANDongle.VSA2017Para.ptlSampleBufferSize = DongleParameter.VSA2017.Get_Sample_Buffer_Size(curDORMEVANDongle, MagnificationMainPeriod);
                            }

                            curDORMEVANDongle.VSA2017Para.ptlMainPeriod = ptlMainPeriod;
                        }

                        // The range message is raised every time, because the period kept may
                        // differ from the time that was typed.
                        RangeOutMessageDisplay = true;
                        ValidationValue = true;
                        NoPauseControl = true;
                    }
                    else if ((Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSetupSecondFunctionButtons[7].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSetupSecondFunctionButtons[7].ID))
                    {
                        // Frame period uses the time units. Convert.ToUInt32 rounds the converted
                        // value to an integer before it is stored.
                        if ((InputUnitIndex >= Unit.UnitConversion.TimeUnit.GetLowerBound(0)) && (InputUnitIndex <= Unit.UnitConversion.TimeUnit.GetUpperBound(0)))
                        {
                            InputUnit = Unit.UnitConversion.TimeUnit[InputUnitIndex];
                        }

                        curDORMEVANDongle.VSA2017Para.FramePeriod = Convert.ToUInt32(Unit.UnitConversion.ReturnValueWithoutUnit(InputValue, InputUnit));
                        // After the frame period changes, the frequency parameters are recomputed
                        // with the start frequency as the edited value.
                        DongleParameter.VSA2017.Set_Parameter_from_Frequency(ref curDORMEVANDongle, DongleParameter.VSA2017.UpdatedFrequencyType.StartFreq);

                        ValidationValue = true;
                        NoPauseControl = true;
                    }
                    else if ((Id == CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012AmplitudeSecondFunctionButtons[2].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012AmplitudeSecondFunctionButtons[3].ID))
                    {
                        // Both values start at double.MaxValue. Entry [2] stores the typed number
                        // directly as the antenna factor. Entry [3] derives the factor from a
                        // typed unit amplitude.
                        double AntennaFactor = double.MaxValue;
                        double UnitAmplitude = double.MaxValue;

                        if (Id == CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012AmplitudeSecondFunctionButtons[2].ID)
                        {
                            AntennaFactor = InputValue;
                        }
                        else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012AmplitudeSecondFunctionButtons[3].ID)
                        {
                            // The current frequencies are recalculated only so that Stop can be
                            // passed to Calculate_Antenna_Parameter. None of the values computed
                            // here are stored back.
                            UInt64 Start = Convert.ToUInt64(curDORMEVANDongle.DORMEVAN2012Para.StartFrequency) * 10;
                            UInt64 Center = 0;
                            UInt64 Stop = 0;
                            UInt64 Span = ulong.MaxValue;
                            UInt64 Step = Convert.ToUInt64(curDORMEVANDongle.DORMEVAN2012Para.Step);
                            uint Points = curDORMEVANDongle.DORMEVAN2012Para.Points;

                            DongleParameter.DORMEVAN2012.Calculate_Frequency(ref Start, ref Center, ref Stop, ref Span, ref Step, ref Points, DongleParameter.DORMEVAN2012.FrequencyBand);

                            UnitAmplitude = InputValue;
                            // UnitAmplitude and AntennaFactor go in by reference, and the
                            // resulting AntennaFactor is what gets stored. For entry [2], this
                            // call is skipped and the typed factor is stored unchanged.
                            Unit.UnitConversion.Calculate_Antenna_Parameter(ref AntennaFactor, ref UnitAmplitude, Stop);
                        }

                        curDORMEVANDongle.DORMEVAN2012Para.AntennaFactor = AntennaFactor;

                        // Only when the serial number maps to ProductName[0] is the amplitude
                        // array rebuilt and the amplitude index adjusted to the new antenna
                        // factor.
                        if (SpectrumAnalyzer.Model.Return_Product_Name(curDORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[0])
                        {
                            DongleParameter.DORMEVAN2012.AmplitudeArray = DongleParameter.DORMEVAN2012.Make_Amplitude_Array(curDORMEVANDongle, DongleParameter.DORMEVAN2012.FrequencyBand);
                            DongleParameter.DORMEVAN2012.Adjust_Amplitude_Index(ref curDORMEVANDongle);
                        }

                        ValidationValue = true;
                        NoPauseControl = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AmplitudeSecondFunctionButtons[0].ID)
                    {
                        // AdditionalValueForUnit is removed before Set_Amplitude, so the stored
                        // Amplitude excludes the offset of the chosen amplitude unit.
                        InputValue = InputValue - curDORMEVANDongle.VSA2017Para.AdditionalValueForUnit;
                        DongleParameter.VSA2017.Set_Amplitude(ref curDORMEVANDongle, InputValue);

                        // The typed text is compared as a string with the stored amplitude. A
                        // clamped value, a non-zero unit offset or a different spelling such as
                        // "-20.0" against "-20" all reopen the input box.
                        if (txtInput.Text != Convert.ToString(curDORMEVANDongle.VSA2017Para.Amplitude))
                        {
                            RangeOutMessageDisplay = true;
                        }

                        ValidationValue = true;
                        NoPauseControl = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AmplitudeSecondFunctionButtons[4].ID)
                    {
                        // The increment is rounded to an int and kept between 1 and 10. For
                        // example, 15 becomes 10 and 2.5 becomes 2, because Convert.ToInt32 rounds
                        // ties to even.
                        LeftAxisIncrementOfSpectralAnalysis[0] = Math.Min(10, Math.Max(1, Convert.ToInt32(InputValue)));

                        // The left axis of the spectral chart is redrawn at once with the new
                        // increment. No command is sent for this setting.
                        Set_Spectral_Analysis_Left_Axis(tchSpectralAnalysis, curDORMEVANDongle);

                        // Compared as text against the stored integer, so any clamped or rounded
                        // input, such as "2.5" kept as "2", reopens the box.
                        if (txtInput.Text != Convert.ToString(Convert.ToInt32(LeftAxisIncrementOfSpectralAnalysis[0])))
                        {
                            RangeOutMessageDisplay = true;
                        }

                        ValidationValue = true;
                    }
                    else if ((Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AmplitudeSecondFunctionButtons[2].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AmplitudeSecondFunctionButtons[3].ID))
                    {
                        // As in the DORMEVAN2012 branch, the value that was not typed stays at
                        // double.MaxValue. Set_AntennaFactor receives both by reference together
                        // with the dongle.
                        double AntennaFactor = double.MaxValue;
                        double UnitAmplitude = double.MaxValue;

                        if (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AmplitudeSecondFunctionButtons[2].ID)
                        {
                            AntennaFactor = InputValue;
                        }
                        else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AmplitudeSecondFunctionButtons[3].ID)
                        {
                            UnitAmplitude = InputValue;
                        }

                        // The left axis is redrawn right after the new factor is applied. This
                        // branch sends no command.
                        DongleParameter.VSA2017.Set_AntennaFactor(ref AntennaFactor, ref UnitAmplitude, ref curDORMEVANDongle);
                        Set_Spectral_Analysis_Left_Axis(tchSpectralAnalysis, curDORMEVANDongle);

                        ValidationValue = true;
                    }
                    else if ((Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017SetAxisSecondFunctionButtons[1].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017SetAxisSecondFunctionButtons[2].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017SetAxisSecondFunctionButtons[3].ID) ||
                    (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017SetAxisSecondFunctionButtons[4].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017SetAxisSecondFunctionButtons[5].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017SetAxisSecondFunctionButtons[6].ID))
                    {
                        // Axis limits are kept per demodulation chart, indexed by
                        // CurrentChartIndexOfDemodulation. AM, PM and FM write to the analog
                        // arrays and the five listed digital modes write to the digital arrays.
                        // Any other mode stores nothing but still refreshes the panel.
                        if ((curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.AM)) || (curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.PM)) || (curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.FM)))
                        {
                            if (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017SetAxisSecondFunctionButtons[1].ID)
                            {
                                // Entry [1] sets the left axis maximum, [2] its increment and [3]
                                // its grid count. Entries [4] to [6] do the same for the bottom
                                // axis minimum, increment and grid count.
                                LeftAxisMaxValueOfAnalogDemodulation[curDORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation] = InputValue;
                            }
                            else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017SetAxisSecondFunctionButtons[2].ID)
                            {
                                // Increments are stored as absolute values, so a typed -5 becomes
                                // 5. Grid counts are also absolute, then rounded to UInt32.
                                LeftAxisIncrementOfAnalogDemodulation[curDORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation] = Math.Abs(InputValue);
                            }
                            else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017SetAxisSecondFunctionButtons[3].ID)
                            {
                                LeftAxisGridPenCountOfAnalogDemodulation[curDORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation] = Convert.ToUInt32(Math.Abs(InputValue));
                            }
                            else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017SetAxisSecondFunctionButtons[4].ID)
                            {
                                BottomAxisMinValueOfAnalogDemodulation[curDORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation] = InputValue;
                            }
                            else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017SetAxisSecondFunctionButtons[5].ID)
                            {
                                BottomAxisIncrementOfAnalogDemodulation[curDORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation] = Math.Abs(InputValue);
                            }
                            else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017SetAxisSecondFunctionButtons[6].ID)
                            {
                                BottomAxisGridPenCountOfAnalogDemodulation[curDORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation] = Convert.ToUInt32(Math.Abs(InputValue));
                            }
                        }
                        else if ((curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.BPSK)) || (curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.QPSK)) || (curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode._8PSK)) || (curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.GMSK)) || (curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.MSK)))
                        {
                            // Same mapping of entries [1] to [6] as for the analog arrays, written
                            // to the digital-demodulation arrays.
                            if (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017SetAxisSecondFunctionButtons[1].ID)
                            {
                                LeftAxisMaxValueOfDigitalDemodulation[curDORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation] = InputValue;
                            }
                            else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017SetAxisSecondFunctionButtons[2].ID)
                            {
                                LeftAxisIncrementOfDigitalDemodulation[curDORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation] = Math.Abs(InputValue);
                            }
                            else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017SetAxisSecondFunctionButtons[3].ID)
                            {
                                LeftAxisGridPenCountOfDigitalDemodulation[curDORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation] = Convert.ToUInt32(Math.Abs(InputValue));
                            }
                            else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017SetAxisSecondFunctionButtons[4].ID)
                            {
                                BottomAxisMinValueOfDigitalDemodulation[curDORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation] = InputValue;
                            }
                            else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017SetAxisSecondFunctionButtons[5].ID)
                            {
                                BottomAxisIncrementOfDigitalDemodulation[curDORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation] = Math.Abs(InputValue);
                            }
                            else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017SetAxisSecondFunctionButtons[6].ID)
                            {
                                BottomAxisGridPenCountOfDigitalDemodulation[curDORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation] = Convert.ToUInt32(Math.Abs(InputValue));
                            }
                        }
                        // Axis changes only refresh the panel. Nothing is sent to the device.
                        ValidationValue = true;
                    }
                    else if ((Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSetupSecondFunctionButtons[5].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSetupSecondFunctionButtons[5].ID))
                    {
                        // Samples per symbol is stored as typed, without unit conversion. The span
                        // is then recomputed as SymbolRate times this factor and rounded, so 4
                        // samples at 100,000 symbols gives 400,000.
                        curDORMEVANDongle.VSA2017Para.SamplesDividedBySymbol = InputValue;
                        curDORMEVANDongle.VSA2017Para.SpanFrequency = Convert.ToUInt64(curDORMEVANDongle.VSA2017Para.SymbolRate * curDORMEVANDongle.VSA2017Para.SamplesDividedBySymbol);

                        DongleParameter.VSA2017.UpdatedFrequencyType FrequencyType = DongleParameter.VSA2017.UpdatedFrequencyType.CenterFreq;

                        // The analog entry picks the span anchor from the demodulation mode. The
                        // digital entry asks FrequencyOfDigitalDemodulationIsCenterFrequency, the
                        // same test used for the symbol-rate entry.
                        if (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSetupSecondFunctionButtons[5].ID)
                        {
                            if ((curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.AM)) || (curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.FM)))
                            {
                                curDORMEVANDongle.VSA2017Para.SetSpanWithCenterFrequency = true;
                            }
                            else if (curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.PM))
                            {
                                curDORMEVANDongle.VSA2017Para.SetSpanWithCenterFrequency = false;
                                FrequencyType = DongleParameter.VSA2017.UpdatedFrequencyType.StartFreq;
                            }
                        }
                        else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSetupSecondFunctionButtons[5].ID)
                        {
                            FrequencyType = DongleParameter.VSA2017.UpdatedFrequencyType.CenterFreq;

                            if (DongleParameter.VSA2017.FrequencyOfDigitalDemodulationIsCenterFrequency(curDORMEVANDongle))
                            {
                                curDORMEVANDongle.VSA2017Para.SetSpanWithCenterFrequency = true;
                            }
                            else
                            {
                                curDORMEVANDongle.VSA2017Para.SetSpanWithCenterFrequency = false;
                                FrequencyType = DongleParameter.VSA2017.UpdatedFrequencyType.StartFreq;
                            }
                        }

                        // Runs for both entries with the anchor chosen above, so the new span is
                        // applied around the center or from the start.
                        DongleParameter.VSA2017.Set_Parameter_from_Frequency(ref curDORMEVANDongle, FrequencyType);

                        ValidationValue = true;
                        NoPauseControl = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSetupSecondFunctionButtons[8].ID)
                    {
                        // The number of displayed symbols is rounded to an int. The frequency
                        // parameters are then recomputed with the start frequency as the edited
                        // value.
                        curDORMEVANDongle.VSA2017Para.SymbolDisplayNumberOfDigitalDemodulation = Convert.ToInt32(InputValue);
                        DongleParameter.VSA2017.Set_Parameter_from_Frequency(ref curDORMEVANDongle, DongleParameter.VSA2017.UpdatedFrequencyType.StartFreq);
                        ValidationValue = true;
                        NoPauseControl = true;
                    }
                    else if ((Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSetupSecondFunctionButtons[4].ID) || (Id == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSetupSecondFunctionButtons[4].ID))
                    {
                        // The phase shift is stored as typed, and both setup tables share it. No
                        // command is sent.
                        curDORMEVANDongle.VSA2017Para.ShiftPhase = InputValue;
                        ValidationValue = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.GeneralSettingsOfVSA2017SecondFunctionButtons[3].ID)
                    {
                        // The amplitude offset is stored as typed. Only the panel is refreshed.
                        curDORMEVANDongle.VSA2017Para.AmplitudeOffset = InputValue;
                        ValidationValue = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.OccupiedBandwidthSecondFunctionButtons[2].ID)
                    {
                        // The ratio must lie between 0 and 100, both included. Inside that range
                        // the value is stored without any message.
                        if ((InputValue >= 0) && (InputValue <= 100))
                        {
                            SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.Ratio = InputValue;
                        }
                        else
                        {
                            // The message depends on the ratio stored before clamping. For
                            // example, typing 120 with a stored 90 raises it, and the ratio
                            // becomes 100.
                            if (InputValue != SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.Ratio)
                            {
                                RangeOutMessageDisplay = true;
                            }

                            if (InputValue > 100)
                            {
                                SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.Ratio = 100;
                            }
                            else if (InputValue < 0)
                            {
                                SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.Ratio = 0;
                            }
                        }

                        ValidationValue = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SAFrequencySecondFunctionButtons[0].ID || Id == CustomizeButtons.SecondFunctionButtonsDefine.SASpanSecondFunctionButtons[1].ID)
                    {
                        // Spectrum analyzer center and span share this branch. Both end by
                        // recomputing start and stop from center and span.
                        if ((InputUnitIndex >= Unit.UnitConversion.FrequencyUnit.GetLowerBound(0)) && (InputUnitIndex <= Unit.UnitConversion.FrequencyUnit.GetUpperBound(0)))
                        {
                            InputUnit = Unit.UnitConversion.FrequencyUnit[InputUnitIndex];
                        }

                        // The SA branches use GetValueWithoutUnit, while the DORMEVAN and VSA branches
                        // use ReturnValueWithoutUnit.
                        double Value = Unit.UnitConversion.GetValueWithoutUnit(InputValue, InputUnit);

                        if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SAFrequencySecondFunctionButtons[0].ID)
                        {
                            // Change Center Frequency
                            CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq = Convert.ToUInt64(Value);
                            // What follows a center change depends on the analyzer mode. Mode 0
                            // and mode 1 adjust the span. Any other mode stores only the new
                            // center before start and stop are recomputed.
                            if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 0)
                            {
                                // At or below LowLowBandFreqThreshold, the span becomes 1.5 times
                                // the center. For example, a center of 2,000,000 gives a span of
                                // 3,000,000, so the start is 500,000 and the stop 3,500,000.
                                if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq <= CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.LowLowBandFreqThreshold)
                                {
                                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq = Convert.ToUInt64(CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq * 1.5);
                                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.setRbw = false;
                                }
                                else
                                {
                                    // SpanParamIndex starts at 0 and is then chosen by the band
                                    // the center falls in. For example, a center of 50e9 is at
                                    // most 53e9 and gets 2, while 56e9 gets 0. Centers above 120e9
                                    // keep the 0.
                                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanParamIndex = 0;
                                    if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq <= 120000000000)
                                    {
                                        if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq <= 42000000000)
                                        {
                                            CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanParamIndex = 1;
                                        }
                                        else if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq <= 53000000000)
                                        {
                                            CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanParamIndex = 2;
                                        }
                                        else if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq <= 57000000000)
                                        {
                                            CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanParamIndex = 0;
                                        }
                                        else if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq <= 61000000000)
                                        {
                                            CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanParamIndex = 2;
                                        }
                                        else if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq <= 67000000000)
                                        {
                                            CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanParamIndex = 0;
                                        }
                                        else if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq <= 86000000000)
                                        {
                                            CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanParamIndex = 1;
                                        }
                                        else if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq <= 94000000000)
                                        {
                                            CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanParamIndex = 2;
                                        }
                                        else if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq <= 99000000000)
                                        {
                                            CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanParamIndex = 1;
                                        }
                                        else if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq <= 103000000000)
                                        {
                                            CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanParamIndex = 2;
                                        }
                                        else if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq <= 111000000000)
                                        {
                                            CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanParamIndex = 1;
                                        }
                                        else
                                        {
                                            CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanParamIndex = 2;
                                        }
                                        // For every center up to 120e9, the span is forced to 2e9,
                                        // so the start is 1e9 below the center and the stop 1e9
                                        // above it.
                                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq = 2000000000;
                                    }
                                    else
                                    {
                                        // Above 120e9, the current span is kept unless it is at
                                        // most 3,500,000 or at least 70e9, in which case it is
                                        // reset to 10e9.
                                        if ((CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq <= 3500000) || (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq >= 70000000000))
                                        {
                                            CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq = 10000000000;
                                        }
                                    }

                                    // Clearing setRbw after a center change in mode 0 hands the
                                    // resolution bandwidth back to automatic handling. Manual
                                    // entry of a resolution bandwidth sets it true again.
                                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.setRbw = false;
                                }
                            }
                            else if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 1)
                            {
                                // Mode 1 keeps the start frequency at or above 20,000,000,000 by
                                // shrinking the span to twice the distance from center to that
                                // floor. For example, center 25e9 with span 12e9 gives a start of
                                // 19e9. The span becomes 10e9, so the start lands on 20e9. Note
                                // that SpanFreq / 2 is an integer division done before the
                                // conversion to double. A center at or below the floor leaves no
                                // span, so it is refused and the center of start and stop is kept.
                                if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq <= 20000000000)
                                {
                                    // StartFreq and StopFreq still hold the values from before
                                    // this entry, because they are recomputed only after this
                                    // block. The refused center therefore returns to the midpoint
                                    // of the previous sweep.
                                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq = (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StartFreq + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StopFreq) / 2;
                                    RangeOutMessageDisplay = true;
                                }
                                if ((Convert.ToDouble(CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq) - Convert.ToDouble(CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 2)) < 20000000000)
                                {
                                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq = (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq > 20000000000) ? ((CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq - 20000000000) * 2) : CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq;
                                }
                            }
                        }
                        else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SASpanSecondFunctionButtons[1].ID)
                        {
                            // In mode 1, a requested span that would put the start below 20e9 is
                            // reduced. For example, center 25e9 with a requested 12e9 gives 25e9 -
                            // 6e9 = 19e9, so the span becomes 10e9. A center at or below 20e9
                            // keeps the old span.
                            if ((CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 1) && ((CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq - (Value / 2)) < 20000000000))
                            {
                                Value = (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq > 20000000000) ? ((CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq - 20000000000) * 2) : CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq;
                            }
                            // Change SPAN Frequency
                            CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq = Convert.ToUInt64(Value);
                            // Clearing setRbw after a span change hands the resolution bandwidth
                            // back to automatic handling, as with center changes in mode 0.
                            CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.setRbw = false;
                        }

                        // calculate the startFreq and stopFreq
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StartFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq - (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 2);
                        // Start and stop both use SpanFreq / 2 with integer division. An odd span
                        // therefore loses one unit: a center of 10 with a span of 3 gives a start
                        // of 9 and a stop of 11.
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StopFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq + (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 2);

                        ValidationValue = true;
                        NoPauseControl = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SAFrequencySecondFunctionButtons[1].ID || Id == CustomizeButtons.SecondFunctionButtonsDefine.SAFrequencySecondFunctionButtons[2].ID)
                    {
                        if ((InputUnitIndex >= Unit.UnitConversion.FrequencyUnit.GetLowerBound(0)) && (InputUnitIndex <= Unit.UnitConversion.FrequencyUnit.GetUpperBound(0)))
                        {
                            InputUnit = Unit.UnitConversion.FrequencyUnit[InputUnitIndex];
                        }

                        double Value = Unit.UnitConversion.GetValueWithoutUnit(InputValue, InputUnit);

                        // Start and stop are stored as typed. Center and span are not recomputed
                        // here, and no command is sent, so the new edge only refreshes the panel.
                        if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SAFrequencySecondFunctionButtons[1].ID)
                        {
                            // Change Start Frequency
                            CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StartFreq = Convert.ToUInt64(Value);
                        }
                        else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SAFrequencySecondFunctionButtons[2].ID)
                        {
                            // Change End Frequency
                            CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StopFreq = Convert.ToUInt64(Value);
                        }

                        ValidationValue = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SASweepTimeSecondFunctionButtons[0].ID)
                    {
                        if ((InputUnitIndex >= Unit.UnitConversion.TimeUnit.GetLowerBound(0)) && (InputUnitIndex <= Unit.UnitConversion.TimeUnit.GetUpperBound(0)))
                        {
                            InputUnit = Unit.UnitConversion.TimeUnit[InputUnitIndex];
                        }

                        double Value = Unit.UnitConversion.GetValueWithoutUnit(InputValue, InputUnit);

                        // The typed time covers the whole sweep and is split across frames. Log
                        // sweep is checked first, then hopping, then two-to-one sweep. For
                        // example, 1 second with 4 log-sweep frames stores 0.25.
                        if (CurrentBELTANIXDongle.SADongleParameter.LogSweep.UseLogSweep)
                        {
                            Value /= CurrentBELTANIXDongle.SADongleParameter.LogSweep.FrameNumber;
                        }
                        else if (CurrentBELTANIXDongle.SADongleParameter.Hopping.UseHopping)
                        {
                            // Hopping divides by the number of entries in the hopping list, not by
                            // a frame count.
                            Value /= CurrentBELTANIXDongle.SADongleParameter.Hopping.hopping.Count;
                        }
                        else if (CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.UseSweepTwoToOne)
                        {
                            Value /= CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.FrameNumber;
                        }

                        // Change Sweep Time
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SweepTime = Value;

                        // The box is always reopened, because the stored sweep time may be a
                        // per-frame share of what was typed.
                        RangeOutMessageDisplay = true;
                        ValidationValue = true;
                        NoPauseControl = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SASweepTimeSecondFunctionButtons[1].ID)
                    {
                        if ((InputUnitIndex >= Unit.UnitConversion.TimeUnit.GetLowerBound(0)) && (InputUnitIndex <= Unit.UnitConversion.TimeUnit.GetUpperBound(0)))
                        {
                            InputUnit = Unit.UnitConversion.TimeUnit[InputUnitIndex];
                        }

                        // The sync interval is stored on the dongle's Protocol object after
                        // time-unit conversion, with no clamping here.
                        double Value = Unit.UnitConversion.GetValueWithoutUnit(InputValue, InputUnit);

                        // Change Sync Time
                        CurrentBELTANIXDongle.Protocol.SyncInterval = Value;

                        RangeOutMessageDisplay = true;
                        ValidationValue = true;
                        NoPauseControl = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SAAmplitudeSecondFunctionButtons[0].ID)
                    {
                        // Change Y Axis Reference Level

                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn = Convert.ToDouble(InputValue - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AdditionalValueForUnit);

                        // In scope mode with DemodMode 2, the display window becomes 100 below the
                        // new reference level. For example, a reference of -10 gives a window from
                        // -110 to -10, and the left axis is set at once.
                        if (CurrentBELTANIXDongle.SADongleParameter.Scope.ScopeMode && CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 2)
                        {
                            CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn;
                            CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn - 100;
                            tchSpectralAnalysis.Axis.Left.SetMinMax(CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay, CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay);
                        }

                        RangeOutMessageDisplay = true;
                        ValidationValue = true;
                        NoPauseControl = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SAAmplitudeSecondFunctionButtons[2].ID || Id == CustomizeButtons.SecondFunctionButtonsDefine.SAAmplitudeSecondFunctionButtons[3].ID)
                    {
                        // Entry [2] supplies the antenna factor and entry [3] a unit amplitude.
                        // The one not typed stays at double.MaxValue going into
                        // Calculate_Antenna_Parameter.
                        double AntennaFactor = double.MaxValue;
                        double UnitAmplitude = double.MaxValue;
                        if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SAAmplitudeSecondFunctionButtons[2].ID)
                        {
                            AntennaFactor = InputValue;
                        }
                        else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SAAmplitudeSecondFunctionButtons[3].ID)
                        {
                            UnitAmplitude = InputValue;
                        }
                        // CenterFreq / 1000 is integer division on the stored center. For example,
                        // 1,234,567 is passed as 1234.
                        Unit.UnitConversion.Calculate_Antenna_Parameter(ref AntennaFactor, ref UnitAmplitude, CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq / 1000);
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AntennaFactor = AntennaFactor;
                        // AdditionalValueForUnit is recomputed from the amplitude unit and the new
                        // antenna factor. The reference-level branch subtracts this offset from
                        // typed amplitudes.
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AdditionalValueForUnit = Unit.UnitConversion.Amplitude_Unit_Conversion(CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AmplitudeUnitIndex, CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AntennaFactor);

                        ValidationValue = true;
                        NoPauseControl = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SAResolutionBandWidthSecondFunctionButtons[2].ID)
                    {
                        // The resolution bandwidth is converted with ReturnValueWithoutUnit,
                        // unlike the center and span entries, which use GetValueWithoutUnit.
                        if ((InputUnitIndex >= Unit.UnitConversion.FrequencyUnit.GetLowerBound(0)) && (InputUnitIndex <= Unit.UnitConversion.FrequencyUnit.GetUpperBound(0)))
                        {
                            InputUnit = Unit.UnitConversion.FrequencyUnit[InputUnitIndex];
                        }

                        double Value = Unit.UnitConversion.ReturnValueWithoutUnit(InputValue, InputUnit);

                        // The floor of 25 is skipped only when DC mode is on and the center is
                        // below 8,000,000. For example, DC mode at a center of 5,000,000 accepts
                        // 10, while any other case raises 10 to 25.
                        if ((CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq >= 8000000) || (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.DCMode == false))
                        {
                            if (Value < 25)
                            {
                                Value = 25;
                            }
                        }

                        // Change Reaslution Bandwidth
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.RbwValue = Convert.ToDouble(Value);
                        // Setting setRbw marks the bandwidth as chosen by hand. Center and span
                        // changes clear it again.
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.setRbw = true;

                        RangeOutMessageDisplay = true;
                        ValidationValue = true;
                        NoPauseControl = true;
                    }

                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SADemodulationSecondFunctionButtons[3].ID || Id == CustomizeButtons.SecondFunctionButtonsDefine.SAPhaseDemodulationSecondFunctionButtons[1].ID)
                    {
                        // The data rate is used directly to look up the demodulation clock
                        // settings. The rest of this block derives the filter and span values from
                        // that lookup.
                        if ((InputUnitIndex >= Unit.UnitConversion.FrequencyUnit.GetLowerBound(0)) && (InputUnitIndex <= Unit.UnitConversion.FrequencyUnit.GetUpperBound(0)))
                        {
                            InputUnit = Unit.UnitConversion.FrequencyUnit[InputUnitIndex];
                        }

                        double Value = Unit.UnitConversion.ReturnValueWithoutUnit(InputValue, InputUnit);

                        // Change DataRate
                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.DataRate = Convert.ToDouble(Value);
                        // get the clock
                        Tuple<double, int, int, int, int, int> tempStr = CallaZa.Demodulation.getDemodulationClock(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.DataRate, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.pf);
                        // The six items of the returned tuple are stored in order as Clock,
                        // ClockDiv, CsiWidth, Symbol, Combin and Decrease. Changing the tuple's
                        // order would shift every field.
                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Clock = tempStr.Item1;
                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ClockDiv = tempStr.Item2;
                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CsiWidth = tempStr.Item3;
                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Symbol = tempStr.Item4;
                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Combin = tempStr.Item5;
                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Decrease = tempStr.Item6;

                        // CalSpan is Decrease times freqConstant times 2, without the integer
                        // rounding used in the frequency-based data-rate branch. FirFreq then
                        // scales the existing filter factor by the new clock.
                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CalSpan = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Decrease * CurrentBELTANIXDongle.SADongleParameter.SADemodulation.freqConstant * 2;
                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.FirFreq = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.fc * CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Clock;

                        // The feature values are joined with a space after each one, so the string
                        // ends with a trailing space.
                        String str = "";
                        foreach (double d in CurrentBELTANIXDongle.SADongleParameter.SADemodulation.featureValue)
                        {
                            double v = (double)d;
                            str += v + " ";
                        }
                        // When outputEnable is set, demoParam.txt in the master folder is replaced
                        // on each entry with the current demodulation parameters, one name:value
                        // pair per line.
                        if (outputEnable)
                        {
                            StreamWriter sw = new StreamWriter(SystemFolder.FoldersOperation.MasterFolderPath + "/demoParam.txt");
                            sw.WriteLine("K1:" + CurrentBELTANIXDongle.SADongleParameter.SADemodulation.K1);
                            sw.WriteLine("K2:" + CurrentBELTANIXDongle.SADongleParameter.SADemodulation.K2);
                            sw.WriteLine("K3:" + CurrentBELTANIXDongle.SADongleParameter.SADemodulation.K3);
                            sw.WriteLine("offsetCount:" + CurrentBELTANIXDongle.SADongleParameter.SADemodulation.offsetCount);
                            sw.WriteLine("featureValue:" + str);
                            sw.WriteLine("ComparePhase:" + CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ComparePhase);
                            sw.WriteLine("Clock:" + CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Clock);
                            sw.WriteLine("ClockDiv:" + CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ClockDiv);
                            sw.WriteLine("CsiWidth:" + CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CsiWidth);
                            sw.WriteLine("Symbol:" + CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Symbol);
                            sw.WriteLine("Decrease:" + CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Decrease);
                            sw.Close();
                        }

                        RangeOutMessageDisplay = true;
                        ValidationValue = true;
                        NoPauseControl = true;

                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SADigitalDemodulationSecondFunctionButtons[0].ID)
                    {
                        // Change DataRate
                        if ((InputUnitIndex >= Unit.UnitConversion.FrequencyUnit.GetLowerBound(0)) && (InputUnitIndex <= Unit.UnitConversion.FrequencyUnit.GetUpperBound(0)))
                        {
                            InputUnit = Unit.UnitConversion.FrequencyUnit[InputUnitIndex];
                        }

                        double Value = Unit.UnitConversion.ReturnValueWithoutUnit(InputValue, InputUnit);

                        // This data-rate entry uses getDemodulationClockByFreq with fm_mode. It
                        // returns a seventh item that also replaces the filter factor Fir.fc.
                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.DataRateByFreq = Convert.ToDouble(Value);

                        // get the clock
                        Tuple<double, int, int, int, int, int, double> tempStr = CallaZa.Demodulation.getDemodulationClockByFreq(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.fm_mode, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.DataRateByFreq);
                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Clock = tempStr.Item1;
                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ClockDiv = tempStr.Item2;
                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CsiWidth = tempStr.Item3;
                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Symbol = tempStr.Item4;
                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Combin = tempStr.Item5;
                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Decrease = tempStr.Item6;
                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.fc = tempStr.Item7;

                        // The product of Decrease and freqConstant is rounded to an int before
                        // doubling. For example, 3 times 14.2 gives 42.6, which rounds to 43, so
                        // CalSpan becomes 86.
                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CalSpan = Convert.ToInt32(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Decrease * CurrentBELTANIXDongle.SADongleParameter.SADemodulation.freqConstant) * 2;
                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.FirFreq = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.fc * CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Clock;

                        RangeOutMessageDisplay = true;
                        ValidationValue = true;
                        NoPauseControl = true;

                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SADemodulationSecondFunctionButtons[0].ID)
                    {
                        // Change MovingAvg
                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.MovingAvg = Convert.ToInt32(InputValue);

                        // The moving-average length is rounded to an int. The box is reopened but
                        // no command is sent.
                        ValidationValue = true;
                        RangeOutMessageDisplay = true;

                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SADemodulationSecondFunctionButtons[1].ID)
                    {
                        // Change Decrease
                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Decrease = Convert.ToInt32(InputValue);

                        // Decrease is set directly here, and CalSpan is not recomputed from it,
                        // unlike the bandwidth entry.
                        ValidationValue = true;
                        RangeOutMessageDisplay = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SADemodulationSecondFunctionButtons[12].ID || Id == CustomizeButtons.SecondFunctionButtonsDefine.SAPhaseDemodulationSecondFunctionButtons[6].ID)
                    {
                        // Change eyepattern number
                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeNumber = Convert.ToInt32(InputValue);
                        // The eye-pattern count is kept between 10 and 100, inclusive. For
                        // example, 5 becomes 10 and 250 becomes 100.
                        if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeNumber < 10)
                        {
                            CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeNumber = 10;
                        }
                        if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeNumber > 100)
                        {
                            CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeNumber = 100;
                        }
                        ValidationValue = true;
                        RangeOutMessageDisplay = true;
                        NoPauseControl = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SADigitalDemodulationSecondFunctionButtons[6].ID)
                    {

                        // The meaning of this entry follows the current demodulation chart.
                        // ChartIndex 6 sets the eye count, 0 the frequency deviation, 1 the symbol
                        // count and 2 the phase-tree limit. Any other index stores nothing, but
                        // the flags below are still set.
                        if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 6)
                        {
                            CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeNumber = Convert.ToInt32(InputValue);
                            if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeNumber < 10)
                            {
                                CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeNumber = 10;
                            }
                            if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeNumber > 100)
                            {
                                CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeNumber = 100;
                            }
                        }
                        else if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 0)
                        {
                            if ((InputUnitIndex >= Unit.UnitConversion.FrequencyUnit.GetLowerBound(0)) && (InputUnitIndex <= Unit.UnitConversion.FrequencyUnit.GetUpperBound(0)))
                            {
                                InputUnit = Unit.UnitConversion.FrequencyUnit[InputUnitIndex];
                            }

                            double Value = Unit.UnitConversion.ReturnValueWithoutUnit(InputValue, InputUnit);

                            // The deviation is converted with the frequency units, rounded to
                            // UInt64, and drawn at once by setFreqTableChart.
                            CurrentBELTANIXDongle.SADongleParameter.SADemodulation.deviation = Convert.ToUInt64(Value);

                            setFreqTableChart(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.deviation);

                        }
                        else if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 1)
                        {
                            // The symbol count is kept between 1 and 50 before setFMChart redraws
                            // with the deviation, the count and the current Symbol.
                            CurrentBELTANIXDongle.SADongleParameter.SADemodulation.symbolNumber = Convert.ToInt32(InputValue);
                            if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.symbolNumber < 1)
                            {
                                CurrentBELTANIXDongle.SADongleParameter.SADemodulation.symbolNumber = 1;
                            }
                            if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.symbolNumber > 50)
                            {
                                CurrentBELTANIXDongle.SADongleParameter.SADemodulation.symbolNumber = 50;
                            }
                            setFMChart(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.deviation, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.symbolNumber, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Symbol);
                        }
                        else if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 2)
                        {
                            // The phase-tree maximum is rounded to an int, and the phase-tree
                            // chart is redrawn from Symbol, phaseTreeCount and the new maximum.
                            CurrentBELTANIXDongle.SADongleParameter.SADemodulation.phaseTreeLeftMax = Convert.ToInt32(InputValue);
                            // set Left axis left, right
                            setPhaseTreeChart(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Symbol,
                            CurrentBELTANIXDongle.SADongleParameter.SADemodulation.phaseTreeCount,
                            CurrentBELTANIXDongle.SADongleParameter.SADemodulation.phaseTreeLeftMax
                            );
                        }

                        ValidationValue = true;
                        RangeOutMessageDisplay = true;
                        NoPauseControl = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SADigitalDemodulationSecondFunctionButtons[2].ID || Id == CustomizeButtons.SecondFunctionButtonsDefine.SAPhaseDemodulationSecondFunctionButtons[3].ID)
                    {
                        // Change BandWidth

                        if ((InputUnitIndex >= Unit.UnitConversion.FrequencyUnit.GetLowerBound(0)) && (InputUnitIndex <= Unit.UnitConversion.FrequencyUnit.GetUpperBound(0)))
                        {
                            InputUnit = Unit.UnitConversion.FrequencyUnit[InputUnitIndex];
                        }

                        double Value = Unit.UnitConversion.ReturnValueWithoutUnit(InputValue, InputUnit);

                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CalSpan = Convert.ToDouble(Value);
                        // The typed bandwidth becomes a Decrease by rounding half the bandwidth,
                        // divided by the bin width ClockFreq / (FFTCaculationPoints - 1), up to an
                        // integer. For example, a bandwidth of 1000 with ClockFreq 100 and 11
                        // points gives 500 / 10 = 50.
                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Decrease = Convert.ToInt32(Math.Ceiling(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CalSpan / 2 / (CurrentBELTANIXDongle.Protocol.ClockFreq / (CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints - 1))));
                        // Decrease is limited between the results of getDecrease for 100000.0 and
                        // 500000.0, each with the same other two fixed arguments. The upper limit
                        // is applied first.
                        if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Decrease > CallaZa.Demodulation.getDecrease(500000.0, 3.71133355e+06, 262143))
                        {
                            CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Decrease = CallaZa.Demodulation.getDecrease(500000.0, 3.71133355e+06, 262143);
                        }
                        if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Decrease < CallaZa.Demodulation.getDecrease(100000.0, 3.71133355e+06, 262143))
                        {
                            CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Decrease = CallaZa.Demodulation.getDecrease(100000.0, 3.71133355e+06, 262143);
                        }
                        // CalSpan is rebuilt from the clamped Decrease, so the stored bandwidth
                        // moves to Decrease times freqConstant, rounded, times 2, and can differ
                        // from what was typed.
                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CalSpan = Convert.ToInt32(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Decrease * CurrentBELTANIXDongle.SADongleParameter.SADemodulation.freqConstant) * 2;

                        RangeOutMessageDisplay = true;
                        ValidationValue = true;
                        NoPauseControl = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SGFrequencySecondFunctionButtons[0].ID || Id == CustomizeButtons.SecondFunctionButtonsDefine.SGFrequencySecondFunctionButtons[1].ID || Id == CustomizeButtons.SecondFunctionButtonsDefine.SGFrequencySecondFunctionButtons[2].ID)
                    {
                        // The three signal-generator frequency entries share one conversion. Only
                        // the start frequency can lead to a command being sent.
                        if ((InputUnitIndex >= Unit.UnitConversion.FrequencyUnit.GetLowerBound(0)) && (InputUnitIndex <= Unit.UnitConversion.FrequencyUnit.GetUpperBound(0)))
                        {
                            InputUnit = Unit.UnitConversion.FrequencyUnit[InputUnitIndex];
                        }

                        double Value = Unit.UnitConversion.GetValueWithoutUnit(InputValue, InputUnit);


                        if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SGFrequencySecondFunctionButtons[0].ID)
                        {
                            // Change Start Frequency
                            CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.StartFreq = Convert.ToUInt64(Value);

                            // With ate set, calibration values are looked up for the new start
                            // frequency together with the current start level. If no table entry
                            // is found, sg_cali_ampl and sg_oapwr get fixed defaults and the two
                            // DAC values keep their previous contents.
                            if (ate)
                            {
                                Tuple<int, int> ATEValueIndex;
                                ATEValueIndex = BELTANIX.SGATE.getATEValue(CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.StartFreq, CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.StartLevel);
                                if (ATEValueIndex != null)
                                {
                                    sg_cali_ampl = BELTANIX.SGATE.sg_cali_ampl_value[ATEValueIndex.Item1, ATEValueIndex.Item2];
                                    sg_oapwr = BELTANIX.SGATE.sg_oapwr[ATEValueIndex.Item1, ATEValueIndex.Item2];
                                    sg_dac1 = BELTANIX.SGATE.sg_dac1[ATEValueIndex.Item1, ATEValueIndex.Item2];
                                    sg_dac2 = BELTANIX.SGATE.sg_dac2[ATEValueIndex.Item1, ATEValueIndex.Item2];
                                }
                                else
                                {
                                    sg_cali_ampl = 0;
                                    sg_oapwr = 28;
                                }
                            }

                            // A command is sent only in single-frequency mode. In sweep mode the
                            // new start waits for the other sweep settings.
                            if (CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.SingleFreq)
                            {
                                NoPauseControl = true;
                            }
                        }
                        else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SGFrequencySecondFunctionButtons[1].ID)
                        {
                            // Change Stop Frequency
                            CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.StopFreq = Convert.ToUInt64(Value);
                        }
                        else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SGFrequencySecondFunctionButtons[2].ID)
                        {
                            // Change Step Frequency
                            CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.StepFreq = Convert.ToUInt64(Value);
                            // SetFreqStep true means the step drives the sweep. Entering scan
                            // points sets it false, so whichever was entered last wins.
                            CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.SetFreqStep = true;

                        }


                        ValidationValue = true;

                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SGFrequencySecondFunctionButtons[3].ID)
                    {
                        // Change Frequency Scan Pionts
                        CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.FreqScanPoints = Convert.ToUInt32(InputValue);
                        // The number of points is rounded to UInt32. Clearing SetFreqStep makes
                        // the point count, not the step, define the frequency sweep.
                        CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.SetFreqStep = false;
                        ValidationValue = true;

                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SGPulseSecondFunctionButtons[0].ID)
                    {
                        if ((InputUnitIndex >= Unit.UnitConversion.TimeUnit.GetLowerBound(0)) && (InputUnitIndex <= Unit.UnitConversion.TimeUnit.GetUpperBound(0)))
                        {
                            InputUnit = Unit.UnitConversion.TimeUnit[InputUnitIndex];
                        }

                        double Value = Unit.UnitConversion.GetValueWithoutUnit(InputValue, InputUnit);
                        // Pulse period limits depend on PulseGen. Without it the range is 0.001 to
                        // 10; with it the range is 0.00002 to 10. For example, 0.0005 with
                        // PulseGen off is raised to 0.001.
                        if (CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.PulseGen == false)
                        {
                            if (Value > 10)
                            {
                                Value = 10;
                            }
                            if (Value < 0.001)
                            {
                                Value = 0.001;
                            }
                        }
                        else
                        {
                            if (Value > 10)
                            {
                                Value = 10;
                            }
                            if (Value < 0.000020)
                            {
                                Value = 0.000020;
                            }
                        }
                        // Change Pulse Period
                        CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.PulsePeriod = Value;

                        RangeOutMessageDisplay = true;
                        ValidationValue = true;
                        NoPauseControl = true;

                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SGPulseSecondFunctionButtons[1].ID)
                    {
                        if ((InputUnitIndex >= Unit.UnitConversion.TimeUnit.GetLowerBound(0)) && (InputUnitIndex <= Unit.UnitConversion.TimeUnit.GetUpperBound(0)))
                        {
                            InputUnit = Unit.UnitConversion.TimeUnit[InputUnitIndex];
                        }

                        double Value = Unit.UnitConversion.GetValueWithoutUnit(InputValue, InputUnit);
                        // With PulseGen, the width is kept between 0.000005 and 5. Without it, the
                        // upper limit follows the current period minus 0.00063 and the lower limit
                        // is 0.0001.
                        if (CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.PulseGen)
                        {
                            if (Value > 5)
                            {
                                Value = 5;
                            }
                            if (Value < 0.000005)
                            {
                                Value = 0.000005;
                            }
                        }
                        else
                        {
                            if (Value > (CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.PulsePeriod - 0.00063))
                            {
                                Value = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.PulsePeriod - 0.00063;
                            }
                            // The lower limit is applied after the upper one, so it wins when the
                            // period is short. For example, a period of 0.0005 gives an upper
                            // limit of -0.00013, and the width is then raised to 0.0001.
                            if (Value < 0.0001)
                            {
                                Value = 0.0001;
                            }
                        }
                        // Change Pulse Width
                        CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.PulseWidth = Value;

                        RangeOutMessageDisplay = true;
                        ValidationValue = true;

                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SGPulseSecondFunctionButtons[2].ID)
                    {
                        if ((InputUnitIndex >= Unit.UnitConversion.TimeUnit.GetLowerBound(0)) && (InputUnitIndex <= Unit.UnitConversion.TimeUnit.GetUpperBound(0)))
                        {
                            InputUnit = Unit.UnitConversion.TimeUnit[InputUnitIndex];
                        }

                        double Value = Unit.UnitConversion.GetValueWithoutUnit(InputValue, InputUnit);
                        // The pulse delay uses the same limits as the width, including the bound
                        // tied to the current PulsePeriod when PulseGen is off.
                        if (CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.PulseGen)
                        {
                            if (Value > 5)
                            {
                                Value = 5;
                            }
                            if (Value < 0.000005)
                            {
                                Value = 0.000005;
                            }
                        }
                        else
                        {
                            if (Value > (CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.PulsePeriod - 0.00063))
                            {
                                Value = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.PulsePeriod - 0.00063;
                            }
                            if (Value < 0.0001)
                            {
                                Value = 0.0001;
                            }
                        }
                        // Change Pulse Delay
                        CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.PulseDelay = Value;

                        RangeOutMessageDisplay = true;
                        ValidationValue = true;

                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SGPulseSecondFunctionButtons[3].ID)
                    {
                        // Change Pulse Number
                        CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.PulseNumber = Convert.ToByte(InputValue);

                        // Convert.ToByte rounds the typed count and throws OverflowException
                        // outside the range of about -0.5 to 255.5.
                        ValidationValue = true;
                        RangeOutMessageDisplay = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SGAmplitudeSecondFunctionButtons[0].ID || Id == CustomizeButtons.SecondFunctionButtonsDefine.SGAmplitudeSecondFunctionButtons[1].ID || Id == CustomizeButtons.SecondFunctionButtonsDefine.SGAmplitudeSecondFunctionButtons[2].ID)
                    {
                        // The amplitude unit is looked up only to update the label. The value
                        // itself comes from CalculateAttnValue applied to the raw number, without
                        // that unit.
                        if ((InputUnitIndex >= Unit.UnitConversion.AmplitudeUnit.GetLowerBound(0)) && (InputUnitIndex <= Unit.UnitConversion.AmplitudeUnit.GetUpperBound(0)))
                        {
                            InputUnit = Unit.UnitConversion.AmplitudeUnit[InputUnitIndex];
                        }


                        double Value = CallaZa.BELTANIXDongleFunction.CalculateAttnValue(InputValue);

                        // With AmplDemod on, start and stop levels are kept between -50 and 10.
                        // For example, -60 becomes -50. The step level is never clamped.
                        if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SGAmplitudeSecondFunctionButtons[0].ID)
                        {
                            // change start level
                            if (CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.AmplDemod)
                            {
                                if (Value < -50)
                                {
                                    Value = -50;
                                }
                                if (Value > 10)
                                {
                                    Value = 10;
                                }
                            }
                            // The level is stored before the ate lookup, so the calibration table
                            // is searched with the new level and the stored start frequency.
                            CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.StartLevel = Value;
                            if (ate)
                            {
                                Tuple<int, int> ATEValueIndex;
                                ATEValueIndex = BELTANIX.SGATE.getATEValue(CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.StartFreq, CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.StartLevel);
                                if (ATEValueIndex != null)
                                {
                                    sg_cali_ampl = BELTANIX.SGATE.sg_cali_ampl_value[ATEValueIndex.Item1, ATEValueIndex.Item2];
                                    sg_oapwr = BELTANIX.SGATE.sg_oapwr[ATEValueIndex.Item1, ATEValueIndex.Item2];
                                    sg_dac1 = BELTANIX.SGATE.sg_dac1[ATEValueIndex.Item1, ATEValueIndex.Item2];
                                    sg_dac2 = BELTANIX.SGATE.sg_dac2[ATEValueIndex.Item1, ATEValueIndex.Item2];
                                }
                                else
                                {
                                    sg_cali_ampl = 0;
                                    sg_oapwr = 28;
                                }
                            }
                            // A command is sent for a start-level change only when amplitude
                            // demodulation is off.
                            if (CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.AmplDemod == false)
                            {
                                NoPauseControl = true;
                            }
                        }
                        else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SGAmplitudeSecondFunctionButtons[1].ID)
                        {
                            // Change stop level
                            if (CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.AmplDemod)
                            {
                                if (Value < -50)
                                {
                                    Value = -50;
                                }
                                if (Value > 10)
                                {
                                    Value = 10;
                                }
                            }
                            CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.StopLevel = Value;

                        }
                        else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SGAmplitudeSecondFunctionButtons[2].ID)
                        {
                            // Change step level
                            CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.StepLevel = Value;
                            // SetAmplStep works like SetFreqStep: entering a step makes the step
                            // drive the amplitude sweep, and entering scan points clears it.
                            CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.SetAmplStep = true;
                        }

                        ValidationValue = true;
                        RangeOutMessageDisplay = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SGAmplitudeSecondFunctionButtons[3].ID)
                    {
                        // Change Amplitude Scan Pionts
                        CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.AmplScanPoints = Convert.ToUInt32(InputValue);
                        // The amplitude point count is rounded to UInt32 and becomes the quantity
                        // that defines the amplitude sweep.
                        CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.SetAmplStep = false;
                        ValidationValue = true;
                        RangeOutMessageDisplay = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.AWGFreqSecondFunctionButtons[0].ID)
                    {
                        // AWG frequency and clock use ReturnValueWithoutUnit, rounded to UInt64,
                        // and each change is sent right away.
                        if ((InputUnitIndex >= Unit.UnitConversion.FrequencyUnit.GetLowerBound(0)) && (InputUnitIndex <= Unit.UnitConversion.FrequencyUnit.GetUpperBound(0)))
                        {
                            InputUnit = Unit.UnitConversion.FrequencyUnit[InputUnitIndex];
                        }

                        double Value = Unit.UnitConversion.ReturnValueWithoutUnit(InputValue, InputUnit);

                        // Change Frequency
                        CurrentBELTANIXDongle.AWGDongleParameter.Freq = Convert.ToUInt64(Value);

                        ValidationValue = true;
                        NoPauseControl = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.AWGFreqSecondFunctionButtons[1].ID)
                    {
                        if ((InputUnitIndex >= Unit.UnitConversion.FrequencyUnit.GetLowerBound(0)) && (InputUnitIndex <= Unit.UnitConversion.FrequencyUnit.GetUpperBound(0)))
                        {
                            InputUnit = Unit.UnitConversion.FrequencyUnit[InputUnitIndex];
                        }

                        double Value = Unit.UnitConversion.ReturnValueWithoutUnit(InputValue, InputUnit);

                        // Change Clock
                        CurrentBELTANIXDongle.AWGDongleParameter.Clock = Convert.ToUInt64(Value);

                        ValidationValue = true;
                        NoPauseControl = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.AWGGainSecondFunctionButtons[0].ID)
                    {
                        // Change Gain
                        double Value = InputValue;
                        // Gain, offset and constant apply only to the channel selected by
                        // AWGDongleParameter.Channel, which indexes AwgParameterArray.
                        CurrentBELTANIXDongle.AWGDongleParameter.AwgParameterArray[CurrentBELTANIXDongle.AWGDongleParameter.Channel].Gain = Value;

                        ValidationValue = true;
                        RangeOutMessageDisplay = true;
                        NoPauseControl = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.AWGOffsetSecondFunctionButtons[0].ID)
                    {
                        // Change Offset
                        double Value = InputValue;
                        CurrentBELTANIXDongle.AWGDongleParameter.AwgParameterArray[CurrentBELTANIXDongle.AWGDongleParameter.Channel].Offset = Value;

                        ValidationValue = true;
                        RangeOutMessageDisplay = true;
                        NoPauseControl = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.AWGConstSecondFunctionButtons[0].ID)
                    {
                        // Change Sample Const
                        double Value = InputValue;
                        CurrentBELTANIXDongle.AWGDongleParameter.AwgParameterArray[CurrentBELTANIXDongle.AWGDongleParameter.Channel].Constant = Value;

                        ValidationValue = true;
                        RangeOutMessageDisplay = true;
                        NoPauseControl = true;
                    }

                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.TimeBaseSecondFunctionButtons[0].ID || Id == CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons[0].ID)
                    {
                        // The time base is shared by the scope entry and the analog-demodulation
                        // entry and stored after time-unit conversion.
                        if ((InputUnitIndex >= Unit.UnitConversion.TimeUnit.GetLowerBound(0)) && (InputUnitIndex <= Unit.UnitConversion.TimeUnit.GetUpperBound(0)))
                        {
                            InputUnit = Unit.UnitConversion.TimeUnit[InputUnitIndex];
                        }

                        double Value = Unit.UnitConversion.GetValueWithoutUnit(InputValue, InputUnit);
                        // Change Time Base
                        CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBase = Value;
                        // In DemodMode 4, the display window is recentred symmetrically from the
                        // stored deviation. For example, a deviation of 20,000 gives a range from
                        // -5 to 5.
                        if (CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 4)
                        {
                            CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay = -CurrentBELTANIXDongle.SADongleParameter.Scope.Deviation * 0.001 / 4;
                            CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay = CurrentBELTANIXDongle.SADongleParameter.Scope.Deviation * 0.001 / 4;
                        }

                        ValidationValue = true;
                        RangeOutMessageDisplay = true;
                        NoPauseControl = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.ScopePositionSecondFunctionButtons[0].ID)
                    {
                        // The position is rounded to an int, and getScopeParam recomputes the
                        // scope parameters from the dongle so the change takes effect.
                        CurrentBELTANIXDongle.SADongleParameter.Scope.posValue = Convert.ToInt32(InputValue);
                        CallaZa.BELTANIXDongleFunction.getScopeParam(CurrentBELTANIXDongle);
                        ValidationValue = true;
                        RangeOutMessageDisplay = true;
                        NoPauseControl = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.ScopeProbeSecondFunctionButtons[2].ID)
                    {
                        // Probe entries [2] to [5] write cal[0] to cal[3], in that order, each
                        // followed by the same getScopeParam recalculation.
                        CurrentBELTANIXDongle.SADongleParameter.Scope.cal[0] = Convert.ToInt32(InputValue);
                        CallaZa.BELTANIXDongleFunction.getScopeParam(CurrentBELTANIXDongle);
                        ValidationValue = true;
                        RangeOutMessageDisplay = true;
                        NoPauseControl = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.ScopeProbeSecondFunctionButtons[3].ID)
                    {
                        CurrentBELTANIXDongle.SADongleParameter.Scope.cal[1] = Convert.ToInt32(InputValue);
                        CallaZa.BELTANIXDongleFunction.getScopeParam(CurrentBELTANIXDongle);
                        ValidationValue = true;
                        RangeOutMessageDisplay = true;
                        NoPauseControl = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.ScopeProbeSecondFunctionButtons[4].ID)
                    {
                        CurrentBELTANIXDongle.SADongleParameter.Scope.cal[2] = Convert.ToInt32(InputValue);
                        CallaZa.BELTANIXDongleFunction.getScopeParam(CurrentBELTANIXDongle);
                        ValidationValue = true;
                        RangeOutMessageDisplay = true;
                        NoPauseControl = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.ScopeProbeSecondFunctionButtons[5].ID)
                    {
                        CurrentBELTANIXDongle.SADongleParameter.Scope.cal[3] = Convert.ToInt32(InputValue);
                        CallaZa.BELTANIXDongleFunction.getScopeParam(CurrentBELTANIXDongle);
                        ValidationValue = true;
                        RangeOutMessageDisplay = true;
                        NoPauseControl = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.ScopePositionRangeSecondFunctionButtons[0].ID || Id == CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons[3].ID)
                    {
                        // Setting the minimum in DemodMode 4 also mirrors the maximum to its
                        // negative. Dividing by divider there multiplies the limits by TimeBase
                        // times 1000.
                        CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay = Convert.ToDouble(InputValue);
                        double divider = 1;

                        if (CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 4)
                        {
                            CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay = -CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay;
                            divider = 1 / (CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBase * 1000);
                        }

                        double Step = ((CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay / divider) - (CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay / divider)) / 10;
                        // The increment is one tenth of the shown range, rounded to a multiple of
                        // 10. For example, a range from -115 to 115 gives a step of 23, so the
                        // increment is 20.
                        tchSpectralAnalysis.Axis.Left.Increment = Convert.ToInt32(Step / 10) * 10;
                        tchSpectralAnalysis.Axis.Left.SetMinMax(CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay / divider, CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay / divider);
                        ValidationValue = true;
                        RangeOutMessageDisplay = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.ScopePositionRangeSecondFunctionButtons[1].ID || Id == CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons[4].ID)
                    {
                        // Setting the maximum mirrors the minimum in DemodMode 4, using the same
                        // divider as the minimum entry.
                        CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay = Convert.ToDouble(InputValue);

                        double divider = 1;

                        if (CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 4)
                        {
                            CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay = -CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay;
                            divider = 1 / (CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBase * 1000);
                        }

                        double Step = ((CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay / divider) - (CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay / divider)) / 10;
                        // The increment is the unrounded tenth of the shown range, whereas the
                        // minimum entry rounds it to a multiple of 10.
                        tchSpectralAnalysis.Axis.Left.Increment = Step;
                        tchSpectralAnalysis.Axis.Left.SetMinMax(CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay / divider, CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay / divider);
                        ValidationValue = true;
                        RangeOutMessageDisplay = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SADemodulationSecondFunctionButtons[9].ID)
                    {
                        //Change firFactor
                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.fc = Convert.ToDouble(InputValue);
                        ValidationValue = true;
                        RangeOutMessageDisplay = true;
                        NoPauseControl = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SADigitalDemodulationSecondFunctionButtons[10].ID || Id == CustomizeButtons.SecondFunctionButtonsDefine.SAPhaseDemodulationSecondFunctionButtons[10].ID)
                    {
                        if ((InputUnitIndex >= Unit.UnitConversion.FrequencyUnit.GetLowerBound(0)) && (InputUnitIndex <= Unit.UnitConversion.FrequencyUnit.GetUpperBound(0)))
                        {
                            InputUnit = Unit.UnitConversion.FrequencyUnit[InputUnitIndex];
                        }

                        // FirFreq is set directly from the converted frequency. Fir.fc is not
                        // updated to match.
                        double Value = Unit.UnitConversion.ReturnValueWithoutUnit(InputValue, InputUnit);
                        //Change FirFreq
                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.FirFreq = Convert.ToDouble(Value);
                        ValidationValue = true;
                        RangeOutMessageDisplay = true;
                        NoPauseControl = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SADigitalDemodulationSecondFunctionButtons[11].ID)
                    {
                        //Change IQ coff
                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.iq_coff = InputValue / 100;
                        // The IQ coefficient just stored is the typed number divided by 100, so 25
                        // becomes 0.25. A command is sent so it takes effect.
                        ValidationValue = true;
                        RangeOutMessageDisplay = true;
                        NoPauseControl = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.ScopeTriggerSecondFunctionButtons[2].ID)
                    {
                        //Change startTrigger
                        CurrentBELTANIXDongle.SADongleParameter.Scope.TriggerStartPosition = Convert.ToInt32(InputValue);
                        // The trigger start position is rounded to an int. Trigger settings
                        // refresh the panel without sending a command.
                        ValidationValue = true;
                        RangeOutMessageDisplay = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.ScopeTriggerSecondFunctionButtons[3].ID)
                    {
                        //Change Trigger Thre
                        CurrentBELTANIXDongle.SADongleParameter.Scope.TriggerThreshold = Convert.ToDouble(InputValue);
                        ValidationValue = true;
                        RangeOutMessageDisplay = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons[9].ID)
                    {
                        if ((InputUnitIndex >= Unit.UnitConversion.FrequencyUnit.GetLowerBound(0)) && (InputUnitIndex <= Unit.UnitConversion.FrequencyUnit.GetUpperBound(0)))
                        {
                            InputUnit = Unit.UnitConversion.FrequencyUnit[InputUnitIndex];
                        }

                        double Value = Unit.UnitConversion.ReturnValueWithoutUnit(InputValue, InputUnit);

                        //Change Freq Deviation
                        CurrentBELTANIXDongle.SADongleParameter.Scope.Deviation = Convert.ToDouble(Value) * 2;
                        // Deviation is stored as twice the typed frequency, and the display window
                        // is set to plus or minus Deviation times 0.001 over 4. For example,
                        // 10,000 gives a deviation of 20,000 and a range from -5 to 5.
                        CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay = -CurrentBELTANIXDongle.SADongleParameter.Scope.Deviation * 0.001 / 4;
                        CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay = CurrentBELTANIXDongle.SADongleParameter.Scope.Deviation * 0.001 / 4;


                        ValidationValue = true;
                        RangeOutMessageDisplay = true;
                        NoPauseControl = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SAFreqTimeSecondFunctionButtons[2].ID)
                    {
                        // Zero or negative input counts as 1.
                        if (InputValue <= 0)
                        {
                            InputValue = 1;
                        }
                        // The limit is 262144 divided by the FFT size chosen by fftPointsIndex.
                        // For example, an FFT size of 65536 gives 4.
                        int fftDataNumber1 = 262144 / Convert.ToInt32(CallaZa.BELTANIXDongleFunction.FFTNumber[CurrentBELTANIXDongle.SADongleParameter.FreqTime.fftPointsIndex]);
                        // The divider is (input + 1) / 2, rounded to UInt16 with ties to even,
                        // then capped by that limit. For example, an input of 6 gives 3.5, which
                        // rounds to 4.
                        CurrentBELTANIXDongle.SADongleParameter.FreqTime.divider = Math.Min(fftDataNumber1, (int)Convert.ToUInt16(((InputValue + 1) / 2)));
                        ValidationValue = true;
                        RangeOutMessageDisplay = true;
                        NoPauseControl = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SystemSecondFunctionButtons[0].ID)
                    {
                        // The calibration value is kept between -512 and 511 and shifted by 512
                        // into the range 0 to 1023. For example, -100 is stored as 412.
                        if (InputValue < -512)
                        {
                            InputValue = -512;
                        }
                        if (InputValue > 511)
                        {
                            InputValue = 511;
                        }

                        //set calibration value
                        CurrentBELTANIXDongle.Protocol.DacData2 = Convert.ToUInt16(InputValue + 512);

                        ValidationValue = true;
                        RangeOutMessageDisplay = true;
                        NoPauseControl = true;
                    }
                    else if (Id == CustomizeButtons.SecondFunctionButtonsDefine.SystemSecondFunctionButtons[1].ID)
                    {
                        // The density coefficient is stored as typed. No command is sent.
                        CurrentBELTANIXDongle.SADongleParameter.densityCoff = InputValue;

                        ValidationValue = true;
                        RangeOutMessageDisplay = true;
                    }

                    // Writes back the unit used by the branch, so the next entry starts from the
                    // same unit. Branches that use no unit leave the label unchanged.
                    lblInputUnit.Text = InputUnit;
                    // Repositions the input controls for the button that owns the entry. That
                    // button is found by the ID in txtInput.Tag.
                    Locate_Input_Controls(CustomizeButtons.SecondFunctionButtons.Get_Second_Function_Button(btnSecondFunction, ((CustomizeButtons.SecondFunctionButtonInfo)txtInput.Tag).ID), ((CustomizeButtons.SecondFunctionButtonInfo)txtInput.Tag).ButtonFunction);

                    // Focus returns to the text box, so the user can type the next value right
                    // away.
                    txtInput.Focus();

                    if (ValidationValue)
                    {
                        // The panel is rebuilt from the name kept in pnlSecondFunctionButtons.Tag,
                        // so it shows the values just stored.
                        Update_Second_Function_Panel(Convert.ToString(pnlSecondFunctionButtons.Tag));
                    }

                    // Id & 0x00FF keeps the low byte of the ID as the index into
                    // btnSecondFunction. For example, an ID of 0x0203 reopens the box of button 3.
                    if (RangeOutMessageDisplay)
                    {
                        // Display Second Function Button's text when Value it out range of function
                        Open_Input_TextBox(btnSecondFunction[(Id & 0x00FF)]);
                    }

                    // The channel-power branch sets this when Control_ChannelPower returns false.
                    // The chart area is then redrawn without sending a command.
                    if (NoPauseValue)
                    {
                        // Update Spectral Analysis Teechart Display Area
                        Update_Spectral_Analysis_TeeChart_Display_Area();
                    }

                    // Sending the command is the last action. Every flag-driven update above has
                    // already run when it is reached.
                    if (NoPauseControl)
                    {
                        // Send Command to Dongle System
                        SendCommand();
                        return;
                    }
                }
            }
            else if (cboInput.Visible == true)
            {
                // When the drop-down is showing, Enter only hides the input controls. No value is
                // read from the drop-down here.
                Set_Input_Controls_Invisible();
            }
        }
    }
}
