/*
 * Handles a selection change in the form's shared input combo box. It finds which second-function
 * button the box is serving, writes the chosen entry into the matching setting, and then runs
 * follow-up actions. The button ID comes from the sender's Tag and is matched against IDs from
 * SecondFunctionButtonsDefine in one long else-if chain, so at most one branch runs per call.
 * Branches write into curDORMEVANDongle, CurrentBELTANIXDongle, the marker and measurement objects
 * or chart headers, and otherwise only raise four local flags. The hide, layout, command and
 * panel-refresh steps then run once at the end in a fixed order, and most branches act only when
 * the form's bInputComboBoxClicked flag is set.
 */
using System;
using System.Management;
using System.IO.Ports;
using System.Resources;
using System.Windows.Forms;
using Message = System.Windows.Forms.Message;
using DevComponents.Instrumentation;
using TeeChart;
using CustomizeButtons;
using SpectrumAnalyzer;
using SpectrumAnalyzer.Marker;
using SpectrumAnalyzer.OccupiedBandwidth;
using SpectrumAnalyzer.ChannelPower;
using Common;

namespace DORMEVAN
{
    public partial class MainForm
    {
        /// <summary>
        /// when input combobox index change, write value to variable of current dongle
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboInput_SelectedIndexChanged(object sender, EventArgs e)
        {
            // These four flags hold back side effects until the chosen branch has finished writing
            // its settings: bSetInputInvisible triggers Set_Input_Controls_Invisible,
            // bUpdateSpectralAnalysisLayout triggers the chart display-area update, bControl
            // triggers SendCommand and bUpdateSecondFunctionPanel triggers the panel rebuild. A
            // branch that matches but finds nothing to change leaves all four false, so the call
            // has no visible effect.
            bool bSetInputInvisible = false;
            bool bUpdateSecondFunctionPanel = false;
            bool bUpdateSpectralAnalysisLayout = false;
            bool bControl = false;
            // The ID is read through two casts, so the handler requires sender to be a ComboBox
            // whose Tag holds a SecondFunctionButtonInfo; any other sender or Tag makes the cast
            // throw before any branch runs. The Tag must describe the button currently using the
            // box, because it alone decides which branch is taken.
            int IDOfSecondFunctionButton = ((SecondFunctionButtonInfo)(((ComboBox)(sender)).Tag)).ID;

            // This branch and the other DORMEVAN2012 ones store a value only when it differs from
            // SelectedIndex. Reselecting the current entry therefore leaves every flag false, and
            // no command is sent.
            if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.DORMEVAN2012ResolutionBandWidthSecondFunctionButtons[0].ID)
            {
                if (curDORMEVANDongle.DORMEVAN2012Para.ResolutionBandWidth != ((ComboBox)(sender)).SelectedIndex)
                {
                    // The list position is itself the stored setting, cast to unsigned, so entry 3
                    // of the box stores 3.
                    curDORMEVANDongle.DORMEVAN2012Para.ResolutionBandWidth = (uint)((ComboBox)(sender)).SelectedIndex;
                    bUpdateSecondFunctionPanel = true;
                    bControl = true;

                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.DORMEVAN2012AmplitudeSecondFunctionButtons[0].ID || IDOfSecondFunctionButton == SecondFunctionButtonsDefine.DORMEVAN2012AmplitudeSecondFunctionButtons[1].ID)
            {
                // Two amplitude buttons share this branch. The first stores the amplitude index
                // directly, while the second changes the amplitude unit and may rebuild the
                // amplitude table.
                if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.DORMEVAN2012AmplitudeSecondFunctionButtons[0].ID)
                {
                    if (curDORMEVANDongle.DORMEVAN2012Para.Amplitude != ((ComboBox)(sender)).SelectedIndex)
                    {
                        curDORMEVANDongle.DORMEVAN2012Para.Amplitude = ((ComboBox)(sender)).SelectedIndex;
                        bUpdateSecondFunctionPanel = true;
                        bControl = true;

                    }
                }
                else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.DORMEVAN2012AmplitudeSecondFunctionButtons[1].ID)
                {
                    if (curDORMEVANDongle.DORMEVAN2012Para.AmplitudeUnitIndex != ((ComboBox)(sender)).SelectedIndex)
                    {
                        curDORMEVANDongle.DORMEVAN2012Para.AmplitudeUnitIndex = ((ComboBox)(sender)).SelectedIndex;
                        // The new unit index is always stored. The table rebuild, the panel
                        // refresh and the command follow only when the product name derived from
                        // the dongle's serial number equals the first entry of Model.ProductName;
                        // for any other product the unit is stored with every flag left false.
                        if (Model.Return_Product_Name(curDORMEVANDongle.USBDongleInfo.SerialNumber) == Model.ProductName[0])
                        {
                            // The amplitude array is rebuilt from the dongle and its frequency
                            // band before the index adjustment runs. Adjust_Amplitude_Index takes
                            // curDORMEVANDongle by ref, so the callee can reassign that form field
                            // itself, not only change its contents.
                            DongleParameter.DORMEVAN2012.AmplitudeArray = DongleParameter.DORMEVAN2012.Make_Amplitude_Array(curDORMEVANDongle, DongleParameter.DORMEVAN2012.FrequencyBand);
                            DongleParameter.DORMEVAN2012.Adjust_Amplitude_Index(ref curDORMEVANDongle);
                            bUpdateSecondFunctionPanel = true;
                            bControl = true;

                        }
                    }
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.VSA2017AmplitudeSecondFunctionButtons[1].ID)
            {
                // For the VSA2017 unit, this branch stores the unit and redraws the left axis but
                // raises no bControl. Changing this unit therefore only hides the inputs and
                // refreshes the panel; no SendCommand follows.
                if (bInputComboBoxClicked && curDORMEVANDongle.VSA2017Para.AmplitudeUnitIndex != ((ComboBox)(sender)).SelectedIndex)
                {
                    curDORMEVANDongle.VSA2017Para.AmplitudeUnitIndex = ((ComboBox)(sender)).SelectedIndex;

                    // The additive unit offset is recomputed from the new unit index and the
                    // antenna factor. It is written before the axis call below, so that call
                    // receives a dongle whose unit and offset are both already updated.
                    curDORMEVANDongle.VSA2017Para.AdditionalValueForUnit = Unit.UnitConversion.Amplitude_Unit_Conversion(curDORMEVANDongle.VSA2017Para.AmplitudeUnitIndex, curDORMEVANDongle.VSA2017Para.AntennaFactor);

                    Set_Spectral_Analysis_Left_Axis(tchSpectralAnalysis, curDORMEVANDongle); // sometimes, the left axis scale value doesn't change after change amplitude unit, so we add this code sentence.


                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.SAAmplitudeSecondFunctionButtons[1].ID) {
                // This is the same unit change for the BELTANIX spectrum analyzer: the offset is
                // recomputed from unit and antenna factor. No axis call is made here, and unlike
                // the VSA2017 branch bControl is raised, so SendCommand runs.
                if (bInputComboBoxClicked && CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AmplitudeUnitIndex != ((ComboBox)(sender)).SelectedIndex)
                {
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AmplitudeUnitIndex = ((ComboBox)(sender)).SelectedIndex;

                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AdditionalValueForUnit = Unit.UnitConversion.Amplitude_Unit_Conversion(CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AmplitudeUnitIndex, CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.AntennaFactor);


                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                    bControl = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.VSA2017PLLResolutionBandWidthSecondFunctionButtons[1].ID)
            {
                if (bInputComboBoxClicked && curDORMEVANDongle.VSA2017Para.RBWIndexOfPLL != ((ComboBox)(sender)).SelectedIndex)
                {
                    // The index is stored first and applied by Set_PLL_RBW. Set_VBW is then called
                    // without an index, so whatever it derives is taken from the dongle after the
                    // new PLL bandwidth has been applied.
                    curDORMEVANDongle.VSA2017Para.RBWIndexOfPLL = ((ComboBox)(sender)).SelectedIndex;

                    DongleParameter.VSA2017.Set_PLL_RBW(ref curDORMEVANDongle, curDORMEVANDongle.VSA2017Para.RBWIndexOfPLL);

                    DongleParameter.VSA2017.Set_VBW(ref curDORMEVANDongle);

                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                    bControl = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.VSA2017FFTResolutionBandWidthSecondFunctionButtons[1].ID)
            {
                // The window parameter is one-based while the list is zero-based: entry 0 stores 1
                // and entry 2 stores 3. The stored value goes through Convert.ToInt32 so both
                // sides of the comparison are whole numbers.
                if (bInputComboBoxClicked && Convert.ToInt32(curDORMEVANDongle.VSA2017Para.RBWWindowParameterOfFFT) != ((ComboBox)(sender)).SelectedIndex + 1)
                {
                    curDORMEVANDongle.VSA2017Para.RBWWindowParameterOfFFT = ((ComboBox)(sender)).SelectedIndex + 1;

                    // Make_FFT_FIR's result goes into the form field dblRBW rather than into the
                    // dongle. Afterwards the dongle's frequency parameters are recomputed from the
                    // updated frequency type.
                    dblRBW = DSP.VSA2017.Make_FFT_FIR(curDORMEVANDongle.VSA2017Para.RBWWindowParameterOfFFT);

                    DongleParameter.VSA2017.Set_Parameter_from_Frequency(ref curDORMEVANDongle, DongleParameter.VSA2017.Return_Updated_Frequency_Type(curDORMEVANDongle));

                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                    bControl = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.VSA2017VideoBandWidthSecondFunctionButtons[1].ID)
            {
                // List position and VBW table index differ by VBWTableIndexOffset in both
                // directions: the stored index minus the offset gives the position, and the
                // position plus the offset gives the index. With an offset of 4, entry 1 maps to
                // table index 5. Convert.ToByte throws OverflowException when the sum falls
                // outside 0 to 255.
                if (bInputComboBoxClicked && curDORMEVANDongle.VSA2017Para.ptlVBWTableIndex - DongleParameter.VSA2017.VBWTableIndexOffset != ((ComboBox)(sender)).SelectedIndex)
                {
                    DongleParameter.VSA2017.Set_VBW(ref curDORMEVANDongle, Convert.ToByte(((ComboBox)(sender)).SelectedIndex + DongleParameter.VSA2017.VBWTableIndexOffset));

                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                    bControl = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.DORMEVAN2012SweepTimeSecondFunctionButtons[0].ID)
            {
                if (curDORMEVANDongle.DORMEVAN2012Para.SweepTime != ((ComboBox)(sender)).SelectedIndex)
                {
                    // Sweep time follows the resolution-bandwidth pattern: the list position is
                    // cast to unsigned and stored only when it differs.
                    curDORMEVANDongle.DORMEVAN2012Para.SweepTime = (uint)((ComboBox)(sender)).SelectedIndex;
                    bUpdateSecondFunctionPanel = true;
                    bControl = true;

                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[1].ID || IDOfSecondFunctionButton == SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[2].ID || IDOfSecondFunctionButton == SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[4].ID || IDOfSecondFunctionButton == SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[5].ID || IDOfSecondFunctionButton == SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[7].ID || IDOfSecondFunctionButton == SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[8].ID || IDOfSecondFunctionButton == SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[10].ID || IDOfSecondFunctionButton == SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[11].ID)
            {
                // Eight delta-marker buttons share this branch in pairs. Buttons 1 and 2 set the
                // start and end marker of delta marker 0, buttons 4 and 5 those of delta marker 1,
                // buttons 7 and 8 those of delta marker 2, and buttons 10 and 11 those of delta
                // marker 3. The branch redraws the chart area but sends no command.
                if (bInputComboBoxClicked)
                {
                    if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[1].ID)
                    {
                        MarkFunction.DeltaMarkerOfSpectrumAnalyzer[0].StartMarkerIndex = ((ComboBox)(sender)).SelectedIndex;
                    }
                    else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[2].ID)
                    {
                        MarkFunction.DeltaMarkerOfSpectrumAnalyzer[0].EndMarkerIndex = ((ComboBox)(sender)).SelectedIndex;
                    }
                    else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[4].ID)
                    {
                        MarkFunction.DeltaMarkerOfSpectrumAnalyzer[1].StartMarkerIndex = ((ComboBox)(sender)).SelectedIndex;
                    }
                    else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[5].ID)
                    {
                        MarkFunction.DeltaMarkerOfSpectrumAnalyzer[1].EndMarkerIndex = ((ComboBox)(sender)).SelectedIndex;
                    }
                    else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[7].ID)
                    {
                        MarkFunction.DeltaMarkerOfSpectrumAnalyzer[2].StartMarkerIndex = ((ComboBox)(sender)).SelectedIndex;
                    }
                    else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[8].ID)
                    {
                        MarkFunction.DeltaMarkerOfSpectrumAnalyzer[2].EndMarkerIndex = ((ComboBox)(sender)).SelectedIndex;
                    }
                    else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[10].ID)
                    {
                        MarkFunction.DeltaMarkerOfSpectrumAnalyzer[3].StartMarkerIndex = ((ComboBox)(sender)).SelectedIndex;
                    }
                    else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[11].ID)
                    {
                        MarkFunction.DeltaMarkerOfSpectrumAnalyzer[3].EndMarkerIndex = ((ComboBox)(sender)).SelectedIndex;
                    }

                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                    bUpdateSpectralAnalysisLayout = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.DORMEVAN2012AdapterSecondFunctionButtons[1].ID)
            {
                if (bInputComboBoxClicked)
                {
                    // The port name is taken from the box's Text, not its index, and is written to
                    // file before Change_SerialPort switches to it. The dongle is reset afterwards
                    // only in remote mode, and this branch sends no command.
                    Write_SerialPort_Name_to_File(((ComboBox)(sender)).Text);

                    Change_SerialPort(((ComboBox)(sender)).Text, bRemote);

                    if (bRemote) { Reset_DORMEVANDongle(); }

                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSetupSecondFunctionButtons[0].ID || IDOfSecondFunctionButton == SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSetupSecondFunctionButtons[0].ID || IDOfSecondFunctionButton == SecondFunctionButtonsDefine.VSA2017SetAxisSecondFunctionButtons[0].ID)
            {
                if (bInputComboBoxClicked)
                {
                    // The chart index is read from cboInput directly rather than from sender. It
                    // is stored before the mode check, so it is kept even when the mode is Null
                    // and no chart is raised.
                    curDORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation = Convert.ToByte(cboInput.SelectedIndex); // ChartIndex:(0,1,2,3,4,5,6,7)

                    if (curDORMEVANDongle.VSA2017Para.DemodulationMode != Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.Null))
                    {
                        AxTeeChart.AxTChart curAnalysisChart = null;

                        // The chart comes from the digital or the analog getter, depending on
                        // which button opened the box. For the set-axis button the current
                        // demodulation mode decides instead.
                        if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSetupSecondFunctionButtons[0].ID)
                        {
                            curAnalysisChart = Get_Digital_Demodulation_Chart(curDORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation);
                        }
                        else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSetupSecondFunctionButtons[0].ID)
                        {
                            curAnalysisChart = Get_Analog_Demodulation_Chart(curDORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation);
                        }
                        else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.VSA2017SetAxisSecondFunctionButtons[0].ID)
                        {
                            // AM, PM and FM use the analog charts, and BPSK, QPSK, 8PSK, GMSK and
                            // MSK use the digital ones. Any other mode leaves curAnalysisChart
                            // null, so the series flags are still updated but no chart is brought
                            // forward.
                            if (curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.AM) || curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.PM) || curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.FM))
                            {
                                curAnalysisChart = Get_Analog_Demodulation_Chart(curDORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation);
                            }
                            else if (curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.BPSK) || curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.QPSK) || curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode._8PSK) || curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.GMSK) || curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.MSK))
                            {
                                curAnalysisChart = Get_Digital_Demodulation_Chart(curDORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation);
                            }
                        }

                        // The series flag is a one-bit mask for the chosen chart: index 0 gives 1,
                        // index 3 gives 8 and index 7 gives 128, which fits in UInt16.
                        Set_Demodulation_Series_Active_Flag(Convert.ToUInt16(Math.Pow(2, curDORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation)));

                        Set_Demodulation_Series_Active();

                        if (curAnalysisChart != null)
                        {
                            // The parent container is raised before the chart. The chart then ends
                            // up on top inside a container that is itself above its siblings.
                            curAnalysisChart.Parent.BringToFront();

                            curAnalysisChart.BringToFront();
                        }
                    }

                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.IQSelectionSecondFunctionButtons[0].ID)
            {
                if (bInputComboBoxClicked)
                {
                    // Entry 0 selects internal IQ and also resets the low-pass filter register to
                    // its default. Any other entry selects external IQ and keeps the current
                    // register value. Set_IQ_Mode is applied in both cases.
                    if (((ComboBox)(sender)).SelectedIndex == 0)
                    {
                        curDORMEVANDongle.VSA2017Para.ExternalIQ = false;

                        curDORMEVANDongle.VSA2017Para.ptlMax2112LowpassFilterRegister = DongleParameter.VSA2017.Max2112LPFDefaultValue;
                    }
                    else
                    {
                        curDORMEVANDongle.VSA2017Para.ExternalIQ = true;
                    }

                    DongleParameter.VSA2017.Set_IQ_Mode(curDORMEVANDongle);

                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                    bControl = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.IQSelectionSecondFunctionButtons[1].ID)
            {
                if (bInputComboBoxClicked)
                {
                    // The register value is the list position plus Max2112LPFMinValue, so entry 0
                    // stores the minimum and each later entry one more. Convert.ToByte throws
                    // OverflowException if the sum exceeds 255.
                    curDORMEVANDongle.VSA2017Para.ptlMax2112LowpassFilterRegister = Convert.ToByte(((ComboBox)(sender)).SelectedIndex + DongleParameter.VSA2017.Max2112LPFMinValue);

                    DongleParameter.VSA2017.Set_IQ_Mode(curDORMEVANDongle);

                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                    bControl = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.GeneralSettingsOfVSA2017SecondFunctionButtons[1].ID)
            {
                if (bInputComboBoxClicked)
                {
                    // The two general-settings buttons write the same coefficient index to
                    // different parameter sets: button 1 to the VSA2017 parameters and button 0 to
                    // the DORMEVAN2012 parameters. Neither sends a command.
                    curDORMEVANDongle.VSA2017Para.DensityEscapeFactorCoefficientIndex = ((ComboBox)(sender)).SelectedIndex;

                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.GeneralSettingsOfVSA2017SecondFunctionButtons[0].ID)
            {
                if (bInputComboBoxClicked)
                {
                    curDORMEVANDongle.DORMEVAN2012Para.DensityEscapeFactorCoefficientIndex = ((ComboBox)(sender)).SelectedIndex;

                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[0].ID)
            {
                if (bInputComboBoxClicked)
                {
                    // CurrentMarksIndex decides which marker the marker-series and peak-tracking
                    // branches below write to. A later selection in those branches changes
                    // whichever marker it names at that time.
                    CurrentMarksIndex = ((ComboBox)(sender)).SelectedIndex;

                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[2].ID)
            {
                if (bInputComboBoxClicked)
                {
                    // The array position comes from CurrentMarksIndex, not from this box. The
                    // box's position becomes that marker's series index.
                    MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].SeriesIndex = ((ComboBox)(sender)).SelectedIndex;

                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.PeakSecondFunctionButtons[4].ID)
            {
                if (bInputComboBoxClicked)
                {
                    MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].AutomaticTrackingFunctionIndex = ((ComboBox)(sender)).SelectedIndex;

                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                    // The chart area is redrawn only for a nonzero tracking index. Selecting entry
                    // 0 updates the panel alone.
                    bUpdateSpectralAnalysisLayout = (MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].AutomaticTrackingFunctionIndex != 0);
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.OccupiedBandwidthSecondFunctionButtons[1].ID)
            {
                if (bInputComboBoxClicked)
                {
                    // The occupied-bandwidth and channel-power series selections store the list
                    // position and only refresh the panel. No command or chart redraw follows
                    // either one.
                    OccupiedBandwidthFunction.OccupiedBandwidth.SeriesIndex = ((ComboBox)(sender)).SelectedIndex;

                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.ChannelPowerSecondFunctionButtons[1].ID)
            {
                if (bInputComboBoxClicked)
                {
                    ChannelPowerFunction.ChannelPower.SeriesIndex = ((ComboBox)(sender)).SelectedIndex;

                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.ChannelPowerSecondFunctionButtons[2].ID)
            {
                if (bInputComboBoxClicked)
                {
                    // The channel count is read from ChannelPowerFunction.ChannelNumber at the
                    // list position, not taken from the position itself. Control_ChannelPower's
                    // result becomes bControl, and the chart area is redrawn only when it returns
                    // false, so exactly one of SendCommand and the layout update runs.
                    ChannelPowerFunction.ChannelPower.ChannelNumber = ChannelPowerFunction.ChannelNumber[((ComboBox)(sender)).SelectedIndex];

                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                    bControl = Control_ChannelPower(tchSpectralAnalysis, ref CurrentBELTANIXDongle);
                    bUpdateSpectralAnalysisLayout = !bControl;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.SAResolutionBandWidthSecondFunctionButtons[3].ID)
            {
                if (bInputComboBoxClicked)
                {
                    // The FIR index is one-based: entry 0 stores 1 and entry 4 stores 5.
                    CurrentBELTANIXDongle.SADongleParameter.FftFir.FirIndex = ((ComboBox)(sender)).SelectedIndex + 1;

                    bControl = true;
                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                }

            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.AWGChannelSecondFunctionButtons[0].ID)
            {
                if (bInputComboBoxClicked)
                {
                    // The AWG channel is stored and the panel refreshed, but bControl stays false,
                    // so no command is sent.
                    CurrentBELTANIXDongle.AWGDongleParameter.Channel = ((ComboBox)(sender)).SelectedIndex;

                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.ScopeTriggerSecondFunctionButtons[1].ID)
            {
                if (bInputComboBoxClicked)
                {
                    // The trigger mode is stored as a byte, and bControl is raised so SendCommand
                    // runs after the store.
                    CurrentBELTANIXDongle.SADongleParameter.Scope.TriggerMode = Convert.ToByte(((ComboBox)(sender)).SelectedIndex);

                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                    bControl = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons[10].ID)
            {
                if (bInputComboBoxClicked)
                {
                    // The average count is 2 raised to the index plus 2: entry 0 gives 4, entry 1
                    // gives 8 and entry 3 gives 32. Index and count are stored together, so the
                    // two always match after a selection.
                    CurrentBELTANIXDongle.SADongleParameter.Scope.MovingAvgIndex = Convert.ToByte(((ComboBox)(sender)).SelectedIndex);
                    CurrentBELTANIXDongle.SADongleParameter.Scope.MovingAvgCount = Convert.ToInt32(Math.Pow(2, CurrentBELTANIXDongle.SADongleParameter.Scope.MovingAvgIndex + 2));
                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                    bControl = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons[9].ID)
            {
                if (bInputComboBoxClicked)
                {
                    // The low-band clock parameter is stored as the list position and sent with
                    // SendCommand.
                    CurrentBELTANIXDongle.SADongleParameter.Scope.LowbandClockParaIndex = Convert.ToByte(((ComboBox)(sender)).SelectedIndex);

                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                    bControl = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.SADemodulationSecondFunctionButtons[8].ID || IDOfSecondFunctionButton == SecondFunctionButtonsDefine.SADigitalDemodulationSecondFunctionButtons[9].ID || IDOfSecondFunctionButton == SecondFunctionButtonsDefine.SAPhaseDemodulationSecondFunctionButtons[9].ID)
            {
                if (bInputComboBoxClicked)
                {
                    // The three demodulation screens share one FIR mode field, so a change made
                    // from any of them shows on all three.
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.mode = Convert.ToByte(((ComboBox)(sender)).SelectedIndex);

                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                    bControl = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.SAPhaseDemodulationSecondFunctionButtons[5].ID)
            {
                if (bInputComboBoxClicked)
                {
                    // The chart index picks the header of tchEye: index 2 gets the eye-diagram
                    // title and index 3 gets "PhaseDiagram", while other indices leave the header
                    // as it was. The chart name then comes from getChartName1, the same mapping
                    // used for demodulation mode 1 below, and set_chart switches to it.
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex = Convert.ToByte(((ComboBox)(sender)).SelectedIndex);

                    if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 2)
                    {
                        tchEye.Header.Text.Clear();
                        tchEye.Header.Text.Add(Constant.DigitalDemodulationChartType.EyeDiagram.ToString());

                    }
                    else if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 3)
                    {
                        tchEye.Header.Text.Clear();
                        tchEye.Header.Text.Add(("PhaseDiagram"));

                    }
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CurrentChartName = getChartName1(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex);
                    set_chart(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CurrentChartName);
                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                    bControl = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.SADigitalDemodulationSecondFunctionButtons[5].ID)
            {
                if (bInputComboBoxClicked)
                {
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex = Convert.ToByte(((ComboBox)(sender)).SelectedIndex);

                    // Chart handling depends on the demodulation mode. Mode 0 has its own index
                    // layout and uses getChartName, and mode 1 repeats the phase-demodulation
                    // layout with getChartName1. For any other mode only the index is stored, yet
                    // the command is still sent.
                    if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.demodMode == 0)
                    {
                        // In mode 0, indices 5 and 6 retitle tchEye. Index 1 retitles
                        // tchIQPhaseShift and calls setFMChart with deviation, symbol count and
                        // symbol. Indices 0 and 2 both retitle tchIQRawData, so the latest of the
                        // two decides its title. Indices 3 and 4 change no header.
                        if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 5)
                        {
                            tchEye.Header.Text.Clear();
                            tchEye.Header.Text.Add(Constant.DigitalDemodulationChartType.EyeDiagram.ToString());

                        }
                        else if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 6)
                        {
                            tchEye.Header.Text.Clear();
                            tchEye.Header.Text.Add(("PhaseDiagram"));

                        }
                        else if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 1)
                        {
                            tchIQPhaseShift.Header.Text.Clear();
                            tchIQPhaseShift.Header.Text.Add(("FM"));
                            setFMChart(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.deviation, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.symbolNumber, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Symbol);

                        }
                        else if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 0)
                        {
                            tchIQRawData.Header.Text.Clear();
                            tchIQRawData.Header.Text.Add(("Freq Table"));
                            setFreqTableChart(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.deviation);

                        }
                        else if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 2)
                        {
                            tchIQRawData.Header.Text.Clear();
                            tchIQRawData.Header.Text.Add(("Phase Tree"));
                            setPhaseTreeChart(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Symbol, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.phaseTreeCount, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.phaseTreeLeftMax);
                        }
                        // The mode-0 chart name comes from getChartName, a different mapping from
                        // the getChartName1 used by the phase branch and by mode 1.
                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CurrentChartName = getChartName(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex);
                        set_chart(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CurrentChartName);

                    }
                    else if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.demodMode == 1)
                    {
                        if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 2)
                        {
                            tchEye.Header.Text.Clear();
                            tchEye.Header.Text.Add(Constant.DigitalDemodulationChartType.EyeDiagram.ToString());

                        }
                        else if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 3)
                        {
                            tchEye.Header.Text.Clear();
                            tchEye.Header.Text.Add(("PhaseDiagram"));

                        }
                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CurrentChartName = getChartName1(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex);
                        set_chart(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CurrentChartName);

                    }
                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                    bControl = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.SADemodulationSecondFunctionButtons[11].ID || IDOfSecondFunctionButton == SecondFunctionButtonsDefine.SADigitalDemodulationSecondFunctionButtons[6].ID || IDOfSecondFunctionButton == SecondFunctionButtonsDefine.SAPhaseDemodulationSecondFunctionButtons[6].ID)
            {
                if (bInputComboBoxClicked)
                {
                    // Eye mode, like the FIR mode above, is one field shared by three demodulation
                    // screens.
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeModeIndex = Convert.ToByte(((ComboBox)(sender)).SelectedIndex);

                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                    bControl = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.SAFreqTimeSecondFunctionButtons[1].ID)
            {
                if (bInputComboBoxClicked)
                {
                    // The FFT size is looked up in BELTANIXDongleFunction.FFTNumber, and the
                    // divider is capped so that size times divider stays within 1024*1024/4 =
                    // 262144. For a size of 1024 the cap is 256, so a divider of 400 becomes 256
                    // while 100 stays. The table entry must be nonzero, or the division throws.
                    CurrentBELTANIXDongle.SADongleParameter.FreqTime.fftPointsIndex = Convert.ToByte(((ComboBox)(sender)).SelectedIndex);
                    int fftnumber = Convert.ToInt32(CallaZa.BELTANIXDongleFunction.FFTNumber[CurrentBELTANIXDongle.SADongleParameter.FreqTime.fftPointsIndex]);
                    int n = 1024 * 1024 / 4 / fftnumber;
                    CurrentBELTANIXDongle.SADongleParameter.FreqTime.divider = Math.Min(n, CurrentBELTANIXDongle.SADongleParameter.FreqTime.divider);
                    CurrentBELTANIXDongle.SADongleParameter.FreqTime.setFftNumber = true;
                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                    bControl = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.SAFreqTimeSecondFunctionButtons[0].ID)
            {
                if (bInputComboBoxClicked)
                {
                    // Mode 1, marked as STFT only, resets the FFT-size index to 0 and raises the
                    // divider to at least 1000: 250 becomes 1000, while 1500 stays. Other modes
                    // change neither value.
                    CurrentBELTANIXDongle.SADongleParameter.FreqTime.STFTModeIndex = Convert.ToByte(((ComboBox)(sender)).SelectedIndex);
                    if (CurrentBELTANIXDongle.SADongleParameter.FreqTime.STFTModeIndex == 1)//chose STFT only
                    {
                        CurrentBELTANIXDongle.SADongleParameter.FreqTime.fftPointsIndex = 0;
                        if (CurrentBELTANIXDongle.SADongleParameter.FreqTime.divider < 1000)
                        {
                            CurrentBELTANIXDongle.SADongleParameter.FreqTime.divider = 1000;
                        }

                    }
                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                    bControl = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.ScopePositionRangeSecondFunctionButtons[2].ID)
            {
                if (bInputComboBoxClicked)
                {
                    // The cutting-frequency index is stored as the list position, and SendCommand
                    // follows.
                    CurrentBELTANIXDongle.SADongleParameter.Scope.cuttingFreqIndex = Convert.ToByte(((ComboBox)(sender)).SelectedIndex);
                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                    bControl = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.VoltsDivSecondFunctionButtons[0].ID)
            {
                if (bInputComboBoxClicked)
                {
                    // The volts-per-division index is stored before getScopeParam is called with
                    // the dongle, so that call receives the new index.
                    CurrentBELTANIXDongle.SADongleParameter.Scope.VoltsDivIndex = Convert.ToByte(((ComboBox)(sender)).SelectedIndex);
                    CallaZa.BELTANIXDongleFunction.getScopeParam(CurrentBELTANIXDongle);
                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                    bControl = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.ScopeProbeSecondFunctionButtons[0].ID)
            {
                if (bInputComboBoxClicked)
                {
                    // The probe choice rebuilds the five-entry VoltsDiv list and sets the
                    // attenuation. Entry 0 lists 100mV down to 10mV with Attn -10, and any other
                    // entry lists 1V down to 100mV with Attn 10. VoltsDivIndex is left as it was,
                    // so it now indexes the new list. In eye-diagram mode the display spans Attn
                    // down to Attn - 100, for example -10 to -110.
                    CurrentBELTANIXDongle.SADongleParameter.Scope.ProbeIndex = Convert.ToByte(((ComboBox)(sender)).SelectedIndex);//0:10X, 1:1X;0:-10db,1:10db
                    CurrentBELTANIXDongle.SADongleParameter.Scope.VoltsDiv.Clear();
                    if (CurrentBELTANIXDongle.SADongleParameter.Scope.ProbeIndex == 0) //10x
                    {
                        CurrentBELTANIXDongle.SADongleParameter.Scope.VoltsDiv.Add("100mV");
                        CurrentBELTANIXDongle.SADongleParameter.Scope.VoltsDiv.Add("50mV");
                        CurrentBELTANIXDongle.SADongleParameter.Scope.VoltsDiv.Add("30mV");
                        CurrentBELTANIXDongle.SADongleParameter.Scope.VoltsDiv.Add("20mV");
                        CurrentBELTANIXDongle.SADongleParameter.Scope.VoltsDiv.Add("10mV");
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn = -10.0;
                        if (CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 2)//eye diagram
                        {
                            CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn;
                            CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn - 100;
                        }
                    }	    
                    else  //1X	       
                    {
                        CurrentBELTANIXDongle.SADongleParameter.Scope.VoltsDiv.Add("1V");
                        CurrentBELTANIXDongle.SADongleParameter.Scope.VoltsDiv.Add("500mV");
                        CurrentBELTANIXDongle.SADongleParameter.Scope.VoltsDiv.Add("300mV");
                        CurrentBELTANIXDongle.SADongleParameter.Scope.VoltsDiv.Add("200mV");
                        CurrentBELTANIXDongle.SADongleParameter.Scope.VoltsDiv.Add("100mV");
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn = 10.0;
                        if (CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode == 2)//eye diagram
                        {
                            CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn;
                            CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn - 100;
                        }
                    }  
                    // getScopeParam runs after the list, attenuation and display limits are all
                    // set, so it receives the complete new probe state.
                    CallaZa.BELTANIXDongleFunction.getScopeParam(CurrentBELTANIXDongle);
                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                    bControl = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.ScopeProbeSecondFunctionButtons[1].ID)
            {
                if (bInputComboBoxClicked)
                {
                    // As with the volts setting, getScopeParam is called only after the coupling
                    // index has been stored.
                    CurrentBELTANIXDongle.SADongleParameter.Scope.DcAcIndex = Convert.ToByte(((ComboBox)(sender)).SelectedIndex);//0:DC, 1:AC
                    CallaZa.BELTANIXDongleFunction.getScopeParam(CurrentBELTANIXDongle);
                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                    bControl = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.AuxSecondFunctionButtons[0].ID)
            {
                if (bInputComboBoxClicked)
                {
                    // The signal generator's two aux settings and its clock setting each store the
                    // list position as a byte and send a command.
                    CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.Aux1Index = Convert.ToByte(((ComboBox)(sender)).SelectedIndex);
                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                    bControl = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.AuxSecondFunctionButtons[1].ID)
            {
                if (bInputComboBoxClicked)
                {
                    CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.Aux2Index = Convert.ToByte(((ComboBox)(sender)).SelectedIndex);
                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                    bControl = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.AuxSecondFunctionButtons[2].ID)
            {
                if (bInputComboBoxClicked)
                {
                    CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.clockIndex = Convert.ToByte(((ComboBox)(sender)).SelectedIndex);
                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                    bControl = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.ClockSelectionSecondFunctionButtons[1].ID)
            {
                if (bInputComboBoxClicked)
                {
                    // The trigger source is stored as the list position itself, with no offset.
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.TriggerSource = Convert.ToByte(((ComboBox)(sender)).SelectedIndex);
                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                    bControl = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.ClockSelectionSecondFunctionButtons[2].ID)
            {
                if (bInputComboBoxClicked)
                {
                    // The trigger method is the list position plus 3: entry 0 stores 3 and entry 2
                    // stores 5.
                    CurrentBELTANIXDongle.Protocol.TriggerMothed = Convert.ToByte(((ComboBox)(sender)).SelectedIndex + 3);
                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                    bControl = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.SASpanSecondFunctionButtons[3].ID)
            {
                if (bInputComboBoxClicked)
                {
                    // The span parameter index is stored as the list position, and SendCommand
                    // follows.
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanParamIndex = Convert.ToByte(((ComboBox)(sender)).SelectedIndex);
                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                    bControl = true;
                }
            }
            else if (IDOfSecondFunctionButton == SecondFunctionButtonsDefine.SADigitalDemodulationSecondFunctionButtons[4].ID)
            {
                if (bInputComboBoxClicked)
                {
                    // The FM mode and the data rate select the demodulation clock setup.
                    // getDemodulationClockByFreq returns seven values, which are copied in tuple
                    // order into Clock, ClockDiv, CsiWidth, Symbol, Combin, Decrease and Fir.fc.
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.fm_mode = Convert.ToByte(((ComboBox)(sender)).SelectedIndex);//0:normal,1:preset
                    Tuple<double, int, int, int, int, int, double> ret = CallaZa.Demodulation.getDemodulationClockByFreq(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.fm_mode, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.DataRateByFreq);
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Clock = ret.Item1;
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ClockDiv = ret.Item2;
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CsiWidth = ret.Item3;
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Symbol = ret.Item4;
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Combin = ret.Item5;
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Decrease = ret.Item6;
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.fc = ret.Item7;
                    // Both derived values read fields copied from the tuple just above, so they
                    // must follow those copies. CalSpan is Decrease times freqConstant, rounded by
                    // Convert.ToInt32 to the nearest integer with ties to even, then doubled: 3
                    // times 1.5 is 4.5, which rounds to 4, giving 8. FirFreq is Fir.fc multiplied
                    // by Clock.
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CalSpan = Convert.ToInt32(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Decrease * CurrentBELTANIXDongle.SADongleParameter.SADemodulation.freqConstant) * 2;
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.FirFreq = CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.fc * CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Clock;
                    bSetInputInvisible = true;
                    bUpdateSecondFunctionPanel = true;
                    bControl = true;
                }
            }
            // The deferred actions run in a fixed order: the inputs are hidden, the chart area is
            // laid out, SendCommand runs, and the panel is rebuilt from the string form of
            // pnlSecondFunctionButtons.Tag. The rebuild therefore shows the values the branch has
            // just stored.
            if (bSetInputInvisible) { Set_Input_Controls_Invisible(); }
            if (bUpdateSpectralAnalysisLayout) { Update_Spectral_Analysis_TeeChart_Display_Area(); }
            if (bControl) { SendCommand(); }
            if (bUpdateSecondFunctionPanel) { Update_Second_Function_Panel(Convert.ToString(pnlSecondFunctionButtons.Tag)); }
            // The click flag is cleared after every call, even one that matched no branch. A later
            // index change that is not preceded by a click setting this flag is then ignored by
            // every branch that checks it. The DORMEVAN2012 branches do not check the flag, so they
            // react to any index change.
            bInputComboBoxClicked = false;
        }
    }
}
