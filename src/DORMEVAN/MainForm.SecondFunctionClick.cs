/*
 * Turns a press on any second-function soft key into changes of instrument state and, where
 * needed, a device command and a screen refresh. Most branches edit the parameter tree of
 * CurrentBELTANIXDongle, the curDORMEVANDongle structure, or the static marker, limit-line,
 * reference-line and demodulation objects, which the later SendCommand and redraw calls read. A
 * few branches act at once instead: they open file or folder dialogs, start or stop worker
 * threads, or send the first calibration or SRAM package and leave the counter for the next one.
 * Several branches return early when a dialog is cancelled, so none of the deferred follow-up work
 * runs for them.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using CustomizeButtons;
using System.Threading;
using System.Linq;
using Common;

namespace DORMEVAN
{
    public partial class MainForm : Form
    {
        #region "Click Event"

        #region "Second Function Buttons Click"

        /// <summary>
        /// This handles every second-function soft key. It dispatches on the ID in the button's
        /// SecondFunctionButtonInfo Tag. Branches record follow-up work in four flags, which run at
        /// the end in this order: master switch text, panel refresh, the device command, then the
        /// spectral redraw, which reads what the command has rebuilt.
        /// </summary>
        private void btnSecondFunction_Click(object sender, EventArgs e)
        {
            // Each flag starts false, and a branch sets only what its change needs. A branch that
            // sets none, such as the ATE thread starters, does its work itself, and nothing runs
            // at the end.
            Boolean bSendCommand = false;
            Boolean bUpdateSpectralArea = false;
            Boolean bUpdatePanel = false;
            // Set only by preset recall, recall choice and reset, the three branches that can
            // replace the settings the master switch text is built from.
            Boolean bUpdateMasterSwitch = false;

            // Hides any text box or combo box left open by an earlier press before dispatching, so
            // a control opened for another button does not stay on screen while this one is
            // handled.
            Set_Input_Controls_Invisible();

            // SecondFunctionButtonInfo for Text Input Function Button
            if (((SecondFunctionButtonInfo)((Button)sender).Tag).ButtonFunction == SecondFunctionButtonInfo.Function.TextBox)
            {
                // Buttons whose Function is TextBox or ComboBox are handled only by opening an
                // editor. They never reach the ID checks below and set no flag, so nothing is
                // redrawn or sent from this press.
                Open_Input_TextBox((Button)sender);
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ButtonFunction == SecondFunctionButtonInfo.Function.ComboBox)
            {
                // Same as the text box case, with a drop-down list as the editor.
                Open_Input_ComboBox((Button)sender);
            }
            else if ((((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAModeSecondFunctionButtons[0].ID) ||
                     (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAModeSecondFunctionButtons[1].ID) ||
                     (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAModeSecondFunctionButtons[2].ID) ||
                     (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAModeSecondFunctionButtons[3].ID) ||
                     (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAModeSecondFunctionButtons[4].ID) ||
                     (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAModeSecondFunctionButtons[5].ID) ||
                     (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAModeSecondFunctionButtons[6].ID) ||
                     (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAModeSecondFunctionButtons[7].ID) ||
                     (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAModeSecondFunctionButtons[8].ID) )
            {

                /***** Initialize SADongleParameter *****/
                CurrentBELTANIXDongle.SADongleParameter = new CallaZa.SADongleParameterInfo();
                // Every SA mode button starts from new SA, SG and AWG parameter objects filled by
                // SetDefaultValue, keeping only the serial number and COM port. Settings from the
                // previous mode, including signal generator ones, are dropped. The hopping branch
                // below can still return after this reset without sending a command.
                CurrentBELTANIXDongle.SGDongleParameter = new CallaZa.SGDongleParameterInfo();
                CurrentBELTANIXDongle.AWGDongleParameter = new CallaZa.AWGDongleParameterInfo();
                CallaZa.BELTANIXDongleFunction.SetDefaultValue(ref CurrentBELTANIXDongle, CurrentBELTANIXDongle.SerialNumber, CurrentBELTANIXDongle.ComPort);
                // ScopeMode is cleared here, so among the mode buttons only [6] and [8] leave it
                // set.
                CurrentBELTANIXDongle.SADongleParameter.Scope.ScopeMode = false;

                // Button [0] picks its centre and span by which device status label reads
                // Connected, checking label 0 before label 2. If neither does, the centre and span
                // set by SetDefaultValue stay, and only start and stop are recomputed from them.
                if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAModeSecondFunctionButtons[0].ID)
                {
                    if (lblDeviceStatus[0].Text.Equals("Connected"))
                    {
                        // Start and stop follow from centre ± span/2: 1000000000000 ∓ 5000000000
                        // gives 995000000000 and 1005000000000.
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq = 1000000000000;
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq = 10000000000;
                    }
                    else if (lblDeviceStatus[2].Text.Equals("Connected"))
                    {
                        // Here start = 10000000 − 7500000 = 2500000 and stop = 10000000 + 7500000
                        // = 17500000.
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq = 10000000;
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq = 15000000;
                    }


                    // Derived after the label check, so start and stop match whichever centre and
                    // span were chosen, or the defaults if no label matched.
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StartFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 2;
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StopFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 2;
                }
                else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAModeSecondFunctionButtons[1].ID)
                {
                    // Button [1] uses the same centre and span as the label 0 case of button [0],
                    // with no status check, so start and stop again become 995000000000 and
                    // 1005000000000.
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq = 1000000000000;
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq = 10000000000;

                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StartFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 2;
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StopFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 2;
                }
                else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAModeSecondFunctionButtons[2].ID)
                {
                    // Buttons [2] and [3] fix start and stop and derive the rest the other way
                    // round: span = stop − start, centre = start + span/2. For [2], span =
                    // 6000000000000 − 30000000000 = 5970000000000 and centre = 30000000000 +
                    // 2985000000000 = 3015000000000.
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StartFreq = 30000000000;
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StopFreq = 6000000000000;

                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StopFreq - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StartFreq;
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 2 + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StartFreq;
                }
                else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAModeSecondFunctionButtons[3].ID)
                {
                    // For [3], span = 30000000000 − 150000000 = 29850000000 and centre = 150000000
                    // + 14925000000 = 15075000000.
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StartFreq = 150000000;
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StopFreq = 30000000000;

                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StopFreq - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StartFreq;
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 2 + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StartFreq;
                }
                else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAModeSecondFunctionButtons[4].ID)
                {
                    // Button [4] loads a hopping list from a .txt file chosen in the hopping
                    // folder. Cancelling the dialog returns at once, skipping the mode index,
                    // chart switch and all deferred work, even though the parameter reset above
                    // has already been applied to CurrentBELTANIXDongle.
                    OpenFileDialog fd_DialogTitleResource = SystemFolder.FoldersOperation.OpenFileDialog_Initialize(SystemFolder.FoldersOperation.HoppingFolderPath, "Text File|*.txt");
                    if (fd_DialogTitleResource.ShowDialog() == DialogResult.OK)
                    {
                        ReadHoppingFile(fd_DialogTitleResource.FileName);
                        // A file that gives no frequency (rejected or empty) is taken as a cancel.
                        if (CurrentBELTANIXDongle.SADongleParameter.Hopping.hopping.Count == 0)
                        {
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAModeSecondFunctionButtons[6].ID)// oscilloscope
                {
                    // Button [6] sets up the oscilloscope with the same label-driven choice as
                    // button [0], except that the label 2 case uses centre 10000000000 and span
                    // 10000000000, giving start 5000000000 and stop 15000000000.
                    if (lblDeviceStatus[0].Text.Equals("Connected"))
                    {
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq = 1000000000000;
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq = 10000000000;
                    }
                    else if (lblDeviceStatus[2].Text.Equals("Connected"))
                    {
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq = 10000000000;
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq = 10000000000;
                    }

                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StartFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 2;
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StopFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 2;

                    // Once ScopeMode is set, the timebase starts at 0.0001, inside the range
                    // TimeBaseMin to TimeBaseMax, and the display runs from 0 to 4000 with
                    // DemodMode 0. The analog demodulation buttons further down switch DemodMode
                    // between 0 and the values 1 to 4.
                    CurrentBELTANIXDongle.SADongleParameter.Scope.ScopeMode = true;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode = 0;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBase = 0.0001;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBaseMax = 0.199;
                    // 33.0 is a double literal, so the division keeps its fraction and gives
                    // 3.3e-8; written as 33 / 1000000000 it would be integer division and yield 0.
                    CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBaseMin = 33.0 / 1000000000;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.LowbandClockParaIndex = 0;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay = 4000;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay = 0;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.Deviation = 10000000;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.MovingAvgCount = 8;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.MovingAvgIndex = 1;
                }
                else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAModeSecondFunctionButtons[8].ID)// vsg oscilloscope
                {
                    // Button [8] repeats the oscilloscope set-up of button [6] but uses centre
                    // 1000000000000 and span 10000000000 whatever the status labels say, so start
                    // and stop become 995000000000 and 1005000000000.
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq = 1000000000000;
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq = 10000000000;

                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StartFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 2;
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StopFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 2;

                    CurrentBELTANIXDongle.SADongleParameter.Scope.ScopeMode = true;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode = 0;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBase = 0.0001;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBaseMax = 0.199;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBaseMin = 33.0 / 1000000000;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.LowbandClockParaIndex = 0;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay = 4000;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay = 0;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.Deviation = 10000000;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.MovingAvgCount = 8;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.MovingAvgIndex = 1;
                }

                // Buttons [5] and [7] have no branch of their own above, so they keep the default
                // frequencies from SetDefaultValue and get only the common steps below.
                int iTemp1;
                // mode becomes the position of the pressed button in SAModeSecondFunctionButtons,
                // from 0 to 8. There is no break, so if two entries shared an ID the later index
                // would be kept. The frequency-limit branch below treats mode 0 specially.
                for (iTemp1 = 0; iTemp1 < SecondFunctionButtonsDefine.SAModeSecondFunctionButtons.Length; iTemp1++)
                {
                    if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAModeSecondFunctionButtons[iTemp1].ID)
                    {
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode = iTemp1;
                    }
                }

                // Every mode other than [0] switches the reference line and both limit lines off,
                // hiding series 7, 5 and 6 through Set_Series_Active_And_Flag, and sets the
                // spectral redraw flag so the hidden series disappear from the chart.
                if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID != SecondFunctionButtonsDefine.SAModeSecondFunctionButtons[0].ID)
                {
                    SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.ReferenceLine.Enable = false;
                    Set_Series_Active_And_Flag(7, SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.ReferenceLine.Enable);
                    bUpdateSpectralArea = true;

                    SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.Enable = false;
                    // Enable was cleared on the line above, so this block runs and the upper and
                    // lower limit series are turned off with it.
                    if (!SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.Enable)
                    {
                        SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineUpperLimitEnable = false;
                        Set_Series_Active_And_Flag(5, SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineUpperLimitEnable);
                        SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineLowerLimitEnable = false;
                        Set_Series_Active_And_Flag(6, SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineLowerLimitEnable);
                    }
                }

                // Button [5] starts the 3D waterfall chart and brings both it and its parent
                // container to the front. Every other mode stops that chart and sets the
                // demodulation chart name back to Spectrum before set_chart applies it.
                if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAModeSecondFunctionButtons[5].ID)
                {
                    Start3dChart();
                    tchWaterfall.Parent.BringToFront();
                    tchWaterfall.BringToFront();
                }
                else
                {
                    Stop3dChart();
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CurrentChartName = Constant.DemodulationChartType.Spectrum.ToString();
                    set_chart(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CurrentChartName);
                }

                // Any running demodulation is stopped on a mode change; the demodulation
                // start/stop buttons further down toggle this flag back on.
                CallaZa.Demodulation.demodRun = false;

                // Every mode press that gets this far refreshes the panel and sends a command.
                bUpdatePanel = true;
                bSendCommand = true;
            }
            else if ((((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAFrequencySecondFunctionButtons[3].ID))
            {
                //frequency start/center/stop limit
                if ((CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode == 0)
                && (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.DCMode == false))
                {
                    // Limits are enforced only in mode 0 with DCMode off: start is raised to at
                    // least 8000000, stop lowered to at most 6400000000000, and the range cut to
                    // 70000000000. Example: start 5000000 and stop 100000000000 become start
                    // 8000000, and since 99992000000 exceeds the cap, stop becomes 8000000 +
                    // 70000000000 = 70008000000.
                    if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StartFreq < 8000000)
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StartFreq = 8000000;
                    if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StopFreq > 6400000000000)
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StopFreq = 6400000000000;
                    // The width check runs after both clamps, so it measures from the corrected
                    // start; it moves stop and never start.
                    if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StopFreq - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StartFreq
                        > 70000000000)
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StopFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StartFreq + 70000000000;
                }

                // Span and centre are rebuilt from start and stop in every mode, whether or not a
                // clamp fired. With the example above, span = 70000000000 and centre = 8000000 +
                // 35000000000 = 35008000000.
                CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StopFreq - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StartFreq;
                CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 2 + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StartFreq;
                bUpdatePanel = true;
                bSendCommand = true;
            }
            else if ((((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SASpanSecondFunctionButtons[2].ID))
            {
                // This span button sets a fixed wide range: start = 3200000000000 − 3180000000000
                // = 20000000000 and stop = 3200000000000 + 3180000000000 = 6380000000000. It then
                // forces mode 1, so the mode-0 limits of the frequency button no longer apply, and
                // stops demodulation.
                CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq = 3200000000000;
                CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq = 6360000000000;
                CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StartFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 2;
                CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StopFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 2;
                CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.mode = 1;
                CallaZa.Demodulation.demodRun = false;
                bUpdatePanel = true;
                bSendCommand = true;
            }
            else if ((((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SADemodulationSecondFunctionButtons[2].ID))
            {
                // Only raises triggerFreq; demodRun is left as it is, unlike the
                // frequency-correction branch further down, which also stops a running
                // demodulation.
                CallaZa.Demodulation.triggerFreq = true;
                bUpdatePanel = true;
                bSendCommand = true;
            }
            else if ((((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SADemodulationSecondFunctionButtons[4].ID) ||
                (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAPhaseDemodulationSecondFunctionButtons[4].ID))
            {
                // Pressing the same button again flips demodRun back off. Each press resets
                // ChartIndex to 0 and shows the constellation chart, whether demodulation is being
                // started or stopped.
                CallaZa.Demodulation.demodRun = !CallaZa.Demodulation.demodRun;
                CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex = 0;
                CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CurrentChartName = Constant.DemodulationChartType.Constellation.ToString();
                set_chart(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CurrentChartName);
                bUpdatePanel = true;
                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SADigitalDemodulationSecondFunctionButtons[3].ID)
            {
                // The digital start/stop toggles demodRun the same way but shows the IQ raw data
                // chart. Its header is cleared and replaced with Freq Table after set_chart, and
                // setFreqTableChart then draws with the current deviation.
                CallaZa.Demodulation.demodRun = !CallaZa.Demodulation.demodRun;
                CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex = 0;
                CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CurrentChartName = Constant.DemodulationChartType.IQRawData.ToString();
                set_chart(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CurrentChartName);
                tchIQRawData.Header.Text.Clear();
                tchIQRawData.Header.Text.Add("Freq Table");
                setFreqTableChart(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.deviation);
                bUpdatePanel = true;
                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SADemodulationSecondFunctionButtons[10].ID ||
                ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAPhaseDemodulationSecondFunctionButtons[0].ID)
            {
                // Loads a pattern file from the IQ file folder. LoadPatternFile returns a
                // System.Tuple with more than seven items, so the items after the seventh sit in
                // the nested Rest tuple: Rest.Item1 holds the feature points and Rest.Item2 the
                // display point. Cancelling sets no flag, so nothing is redrawn or sent.
                OpenFileDialog OpenDialog = SystemFolder.FoldersOperation.OpenFileDialog_Initialize(SystemFolder.FoldersOperation.IQFileFolderPath, "Text File|*.txt");
                if (OpenDialog.ShowDialog() == DialogResult.OK)
                {
                    var freqParam = CallaZa.Demodulation.LoadPatternFile(OpenDialog.FileName);
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.K1 = freqParam.Item1;
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.K2 = freqParam.Item2;
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.K3 = freqParam.Item3;
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.offsetCount = freqParam.Item4;
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.featureValue = freqParam.Item5;
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ComparePhase = freqParam.Item6;
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.pf = freqParam.Item7;
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.featurePoints = freqParam.Rest.Item1;
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.displayPoint = freqParam.Rest.Item2;
                    // pf must be stored before this call, since getDemodulationClock takes it
                    // together with DataRate. Its six results become Clock, ClockDiv, CsiWidth,
                    // Symbol, Combin and Decrease, in that order.
                    var demParam = CallaZa.Demodulation.getDemodulationClock(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.DataRate,
                        CurrentBELTANIXDongle.SADongleParameter.SADemodulation.pf);
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Clock = demParam.Item1;
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ClockDiv = demParam.Item2;
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CsiWidth = demParam.Item3;
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Symbol = demParam.Item4;
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Combin = demParam.Item5;
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Decrease = demParam.Item6;
                    // The eye diagram is reset to mode index 0 with eyeNumber 40 whenever a new
                    // pattern is loaded.
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeModeIndex = 0;
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.eyeNumber = 40;
                    // setDemodChart(1) runs before the feature points are plotted, and series 1 of
                    // the constellation is cleared first, so only the new file's points remain on
                    // it.
                    setDemodChart(1);
                    tchConstellation.Series(1).Clear();
                    foreach (Tuple<double, double> feaVal in CurrentBELTANIXDongle.SADongleParameter.SADemodulation.featurePoints)
                    {
                        // Each point is plotted at its (Item1, Item2) pair with no label and one
                        // fixed colour value for all points.
                        tchConstellation.Series(1).AddXY(feaVal.Item1, feaVal.Item2, string.Empty, Convert.ToUInt32(0x009768ED));
                    }
                    // featvalues joins the feature values with a space after each one, each
                    // formatted with the current culture; for 1.5 and 2 it holds 1.5, a space, 2
                    // and a trailing space. It is built on every load but written out only when
                    // outputEnable is set.
                    string featvalues = "";
                    foreach (double feaVal in CurrentBELTANIXDongle.SADongleParameter.SADemodulation.featureValue)
                    {
                        var tempVal = (double)feaVal;
                        featvalues += tempVal + " ";
                    }
                    // With outputEnable set, the loaded and derived values are written as
                    // name:value lines to demoParam.txt in the master folder; this StreamWriter
                    // constructor replaces any existing file of that name.
                    if (outputEnable)
                    {
                        StreamWriter paramsFile = new StreamWriter(SystemFolder.FoldersOperation.MasterFolderPath +
                        "/demoParam.txt");
                        paramsFile.WriteLine("K1:" + CurrentBELTANIXDongle.SADongleParameter.SADemodulation.K1);
                        paramsFile.WriteLine("K2:" + CurrentBELTANIXDongle.SADongleParameter.SADemodulation.K2);
                        paramsFile.WriteLine("K3:" + CurrentBELTANIXDongle.SADongleParameter.SADemodulation.K3);
                        paramsFile.WriteLine("offsetCount:" + CurrentBELTANIXDongle.SADongleParameter.SADemodulation.offsetCount);
                        paramsFile.WriteLine("featureValue:" + featvalues);
                        paramsFile.WriteLine("ComparePhase:" + CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ComparePhase);
                        paramsFile.WriteLine("Clock:" + CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Clock);
                        paramsFile.WriteLine("ClockDiv:" + CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ClockDiv);
                        paramsFile.WriteLine("CsiWidth:" + CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CsiWidth);
                        paramsFile.WriteLine("Symbol:" + CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Symbol);
                        paramsFile.WriteLine("Decrease:" + CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Decrease);
                        paramsFile.Close();
                    }
                    // The branch ends with demodulation stopped, ChartIndex 0 and the chart name
                    // set to Constellation; the panel refresh and a command follow.
                    CallaZa.Demodulation.demodRun = false;
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex = 0;
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CurrentChartName = Constant.DemodulationChartType.Constellation.ToString();
                    bUpdatePanel = true;
                    bSendCommand = true;
                }

            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SADemodulationSecondFunctionButtons[5].ID)
            {
                // Only raises saveRaw; no panel refresh or command is flagged.
                saveRaw = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SADigitalDemodulationSecondFunctionButtons[6].ID)
            {
                // Vector lines are a display toggle: the panel refreshes to show the new state,
                // but no command is sent. The digital and phase buttons toggle the same VectorLine
                // flag.
                CurrentBELTANIXDongle.SADongleParameter.SADemodulation.VectorLine = !CurrentBELTANIXDongle.SADongleParameter.SADemodulation.VectorLine;
                bUpdatePanel = true;

            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAPhaseDemodulationSecondFunctionButtons[6].ID)
            {
                CurrentBELTANIXDongle.SADongleParameter.SADemodulation.VectorLine = !CurrentBELTANIXDongle.SADongleParameter.SADemodulation.VectorLine;
                bUpdatePanel = true;
            }
            else if ((((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SADigitalDemodulationSecondFunctionButtons[7].ID)
                     || (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAPhaseDemodulationSecondFunctionButtons[7].ID))
            {
                // AutoUpdate and the constellation chart timer are kept in step, so the timer runs
                // only while AutoUpdate is on.
                CurrentBELTANIXDongle.SADongleParameter.SADemodulation.AutoUpdate = !CurrentBELTANIXDongle.SADongleParameter.SADemodulation.AutoUpdate;
                if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.AutoUpdate)
                {
                    tchConstellation.TimerEnabled = true;
                }
                else
                {
                    tchConstellation.TimerEnabled = false;
                }
                bUpdatePanel = true;
            }
            else if ((((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SADemodulationSecondFunctionButtons[6].ID) ||
                     (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SADigitalDemodulationSecondFunctionButtons[1].ID) ||
                    (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAPhaseDemodulationSecondFunctionButtons[2].ID))
            {
                // Frequency correction, shared by the demodulation, digital and phase panels: if
                // demodulation is running, correctFreq is raised and demodulation stopped in the
                // same step; triggerFreq is raised either way.
                if (CallaZa.Demodulation.demodRun)
                {
                    CallaZa.Demodulation.correctFreq = true;
                    CallaZa.Demodulation.demodRun = false;
                }
                CallaZa.Demodulation.triggerFreq = true;
                bUpdatePanel = true;
                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAFreqTimeSecondFunctionButtons[5].ID)
            {
                // Each of these four toggles flips one FreqTime flag and shows or hides the
                // matching waterfall series: showI drives series 3, showQ series 4, showRaw series
                // 1, and showIQ drives series 5, 7 and 8 together. Only the panel is refreshed.
                CurrentBELTANIXDongle.SADongleParameter.FreqTime.showI = !CurrentBELTANIXDongle.SADongleParameter.FreqTime.showI;
                tchWaterfall.Series(3).Active = CurrentBELTANIXDongle.SADongleParameter.FreqTime.showI;
                bUpdatePanel = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAFreqTimeSecondFunctionButtons[6].ID)
            {
                CurrentBELTANIXDongle.SADongleParameter.FreqTime.showQ = !CurrentBELTANIXDongle.SADongleParameter.FreqTime.showQ;
                tchWaterfall.Series(4).Active = CurrentBELTANIXDongle.SADongleParameter.FreqTime.showQ;
                bUpdatePanel = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAFreqTimeSecondFunctionButtons[7].ID)
            {
                CurrentBELTANIXDongle.SADongleParameter.FreqTime.showIQ = !CurrentBELTANIXDongle.SADongleParameter.FreqTime.showIQ;
                tchWaterfall.Series(5).Active = CurrentBELTANIXDongle.SADongleParameter.FreqTime.showIQ;
                tchWaterfall.Series(7).Active = CurrentBELTANIXDongle.SADongleParameter.FreqTime.showIQ;
                tchWaterfall.Series(8).Active = CurrentBELTANIXDongle.SADongleParameter.FreqTime.showIQ;
                bUpdatePanel = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAFreqTimeSecondFunctionButtons[8].ID)
            {
                CurrentBELTANIXDongle.SADongleParameter.FreqTime.showRaw = !CurrentBELTANIXDongle.SADongleParameter.FreqTime.showRaw;
                tchWaterfall.Series(1).Active = CurrentBELTANIXDongle.SADongleParameter.FreqTime.showRaw;
                bUpdatePanel = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.ClockSelectionSecondFunctionButtons[0].ID)
            {
                // PulseTrigger flips and the new state goes out with the command.
                CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.PulseTrigger = !CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.PulseTrigger;
                bUpdatePanel = true;
                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SGHoppingSecondFunctionButtons[0].ID)
            {
                // The signal generator hopping file is read from the same hopping folder.
                // Cancelling returns before any flag is set; the loaded list is not checked here,
                // so a confirmed dialog always leads to a panel refresh and command.
                OpenFileDialog fd_DialogTitleResource = SystemFolder.FoldersOperation.OpenFileDialog_Initialize(SystemFolder.FoldersOperation.HoppingFolderPath, "Text File|*.txt");
                if (fd_DialogTitleResource.ShowDialog() == DialogResult.OK)
                {
                    ReadHoppingFileSG(fd_DialogTitleResource.FileName);
                }
                else
                {
                    return;
                }
                bUpdatePanel = true;
                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SGPulseGenSecondFunctionButtons[0].ID)
            {
                // Turning pulse generation on forces a single-frequency set-up with pulse output,
                // no amplitude demodulation and no IQ, and sets Aux1Index to 5. Turning it off
                // changes nothing else, so those settings stay as they were.
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.PulseGen = !CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.PulseGen;
                if (CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.PulseGen)
                {
                    CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.SingleFreq = true;
                    CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.SweepingFreq = false;
                    CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.HoppingFreq = false;
                    CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.WithPulse = true;
                    CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.AmplDemod = false;
                    CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.WithIQ = false;
                    CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.Aux1Index = 5;
                }
                bUpdatePanel = true;
                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SGModeSecondFunctionButtons[0].ID)//single freq
            {
                // The three SG frequency modes are exclusive: each of these buttons sets its own
                // flag and clears the other two. The sweeping button also selects linear over log
                // sweep.
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.SingleFreq = true;
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.SweepingFreq = false;
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.HoppingFreq = false;
                bUpdatePanel = true;
                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SGModeSecondFunctionButtons[1].ID)//sweeping freq
            {
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.SingleFreq = false;
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.SweepingFreq = true;
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.HoppingFreq = false;
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.LinearSweeping = true;
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.LogSweeping = false;
                bUpdatePanel = true;
                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SGModeSecondFunctionButtons[2].ID)//hopping freq
            {
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.SingleFreq = false;
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.SweepingFreq = false;
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.HoppingFreq = true;
                bUpdatePanel = true;
                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SGModeSecondFunctionButtons[3].ID)//pulsed RF
            {
                // Pulsed RF and IQ modulation toggle on their own, independent of the frequency
                // mode.
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.WithPulse = !CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.WithPulse;
                bUpdatePanel = true;
                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SGModeSecondFunctionButtons[4].ID)//amplitude demod
            {
                // When amplitude demodulation is turned off, AmplScanPoints falls back to 1;
                // turning it on leaves the count as it was.
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.AmplDemod = !CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.AmplDemod;
                if (!CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.AmplDemod)
                    CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.AmplScanPoints = 1;
                bUpdatePanel = true;
                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SGModeSecondFunctionButtons[5].ID)//amplitude modulation (iq)
            {
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.WithIQ = !CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.WithIQ;
                bUpdatePanel = true;
                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SGModeSecondFunctionButtons[6].ID)//FM
            {
                // FM, AM, FSK and Chirp are exclusive: each button sets its own flag and clears
                // the other three, so pressing the active one again leaves it on.
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.FM = true;
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.AM = false;
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.FSK = false;
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.Chirp = false;
                bUpdatePanel = true;
                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SGModeSecondFunctionButtons[7].ID)//AM
            {
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.FM = false;
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.AM = true;
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.FSK = false;
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.Chirp = false;
                bUpdatePanel = true;
                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SGModeSecondFunctionButtons[8].ID)//FSK
            {
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.FM = false;
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.AM = false;
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.FSK = true;
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.Chirp = false;
                bUpdatePanel = true;
                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SGModeSecondFunctionButtons[9].ID)//Chirp
            {
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.FM = false;
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.AM = false;
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.FSK = false;
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.Chirp = true;
                bUpdatePanel = true;
                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SADemodulationSecondFunctionButtons[7].ID ||
                    ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SADigitalDemodulationSecondFunctionButtons[8].ID||
                    ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAPhaseDemodulationSecondFunctionButtons[8].ID)
            {
                // The FIR toggle is shared by the analog, digital and phase demodulation panels.
                // On enabling, the cut-off fc is set to 5.0 / Symbol: Symbol 20 gives 0.25. With
                // Symbol 0 the double division gives positive infinity rather than an exception.
                // Disabling leaves fc as it was.
                CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.FirEnable = !CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.FirEnable;
                if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.FirEnable)
                {
                    CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Fir.fc = 5.0 / Convert.ToDouble(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.Symbol);
                }
                bUpdatePanel = true;
                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons[5].ID)// AMOsc
            {
                // AM oscilloscope: when DemodMode is not already 1 it becomes 1, with centre, span
                // and display range picked by the status labels. Pressing again while in mode 1
                // returns to DemodMode 0 with TriggerThreshold 2048. Coming from another mode, for
                // example 3, the press switches straight to 1 rather than off.
                if (CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode != 1)
                {
                    if (lblDeviceStatus[0].Text.Equals("Connected"))
                    {
                        // Label 0 gives a display range of 0 to 400 and label 2 gives 0 to 1000;
                        // with neither connected, centre, span and display range keep their
                        // current values.
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq = 1000000000000;
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq = 10000000000;
                        CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay = 0;
                        CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay = 400;
                    }
                    else if (lblDeviceStatus[2].Text.Equals("Connected"))
                    {
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq = 10000000000;
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq = 10000000000;
                        CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay = 0;
                        CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay = 1000;
                    }
                    // Start and stop are rebuilt after the label choice; for the label 2 case that
                    // is 5000000000 and 15000000000.
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StartFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 2;
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StopFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 2;

                    CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode = 1;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBaseMax = 0.199;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBaseMin = 33.0 / 1000000000;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBase = 0.0001;
                    // TriggerThreshold is 120 in AM mode, while leaving any of the four
                    // demodulation modes restores 2048.
                    CurrentBELTANIXDongle.SADongleParameter.Scope.TriggerThreshold = 120;
                }
                else
                {
                    CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode = 0;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.TriggerThreshold = 2048;
                }
               
                bUpdatePanel = true;
                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons[7].ID)// PMOsc
            {
                // PM oscilloscope works the same way with DemodMode 2, but its display range
                // follows the attenuation instead of a fixed pair.
                if (CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode != 2)
                {
                    if (lblDeviceStatus[0].Text.Equals("Connected"))
                    {
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq = 1000000000000;
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq = 10000000000;
                    }
                    else if (lblDeviceStatus[2].Text.Equals("Connected"))
                    {
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq = 10000000000;
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq = 10000000000;
                    }
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StartFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 2;
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StopFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 2;

                    CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode = 2;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBaseMax = 0.199;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBaseMin = 33.0 / 1000000000;
                    // The display spans 100 below Attn up to Attn: with Attn 20 it runs from −80
                    // to 20. TriggerThreshold is then set to −20.
                    CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn - 100;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBase = 0.0001;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.TriggerThreshold = -20;
                }
                else
                {
                    CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode = 0;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.TriggerThreshold = 2048;
                }
                bUpdatePanel = true;
                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons[6].ID)///FMOsc
            {
                // FM oscilloscope uses DemodMode 3, a shorter TimeBaseMax of 0.007, a display from
                // −100 to 450 and threshold 120.
                if (CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode != 3)
                {
                    if (lblDeviceStatus[0].Text.Equals("Connected"))
                    {
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq = 1000000000000;
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq = 10000000000;
                    }
                    else if (lblDeviceStatus[2].Text.Equals("Connected"))
                    {
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq = 10000000000;
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq = 10000000000;
                    }
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StartFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 2;
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StopFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 2;

                    CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode = 3;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBaseMax = 0.007;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBaseMin = 33.0 / 1000000000;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay = -100;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay = 450;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBase = 0.0001;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.TriggerThreshold = 120;
                }
                else
                {
                    CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode = 0;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.TriggerThreshold = 2048;
                }
                bUpdatePanel = true;
                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons[8].ID)
            {
                // FSK oscilloscope uses DemodMode 4 and sets Deviation to 1000000 in either
                // connected case. With no device connected, Deviation keeps its last value, and
                // every limit derived below uses that value.
                if (CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode != 4) ///FSKOsc
                {
                    if (lblDeviceStatus[0].Text.Equals("Connected"))
                    {
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq = 1000000000000;
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq = 10000000000;
                        CurrentBELTANIXDongle.SADongleParameter.Scope.Deviation = 1000000;
                    }
                    else if (lblDeviceStatus[2].Text.Equals("Connected"))
                    {
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq = 10000000000;
                        CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq = 10000000000;
                        CurrentBELTANIXDongle.SADongleParameter.Scope.Deviation = 1000000;
                    }
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StartFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq - CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 2;
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.StopFreq = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq + CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq / 2;

                    // LowbandClockParaIndex is reset to 0 before the timebase limits are computed,
                    // and CenterFreq has just been set, so both inputs of the following threshold
                    // test are current.
                    CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode = 4;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.LowbandClockParaIndex = 0;
                    // The branches differ only in the factor (4·index + 1) in TimeBaseMin, which
                    // with index 0 gives the same value. For Deviation 1000000 the denominator is
                    // 1000000·4·10 = 40000000, so TimeBaseMin = 120 / 40000000 = 0.000003 and
                    // TimeBaseMax = 131072 / 40000000 = 0.0032768.
                    if (CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq <= CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.LowLowBandFreqThreshold)
                    {
                        CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBaseMin = (4 * CurrentBELTANIXDongle.SADongleParameter.Scope.LowbandClockParaIndex + 1) * 120.0 / (CurrentBELTANIXDongle.SADongleParameter.Scope.Deviation * 4.0 * 10.0);
                        CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBaseMax = 131072.0 / (CurrentBELTANIXDongle.SADongleParameter.Scope.Deviation * 4.0 * 10.0);
                    }
                    else
                    {
                        CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBaseMin = 120.0 / (CurrentBELTANIXDongle.SADongleParameter.Scope.Deviation * 4.0 * 10.0);
                        CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBaseMax = 131072.0 / (CurrentBELTANIXDongle.SADongleParameter.Scope.Deviation * 4.0 * 10.0);
                    }

                    // The display is symmetric around 0 at ±Deviation·0.001/4, which is −250 to
                    // 250 for Deviation 1000000; TriggerThreshold is 0 in this mode.
                    CurrentBELTANIXDongle.SADongleParameter.Scope.MinDisplay = -CurrentBELTANIXDongle.SADongleParameter.Scope.Deviation * (0.001) / 4;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.MaxDisplay = CurrentBELTANIXDongle.SADongleParameter.Scope.Deviation * (0.001) / 4;

                    CurrentBELTANIXDongle.SADongleParameter.Scope.TimeBase = 0.0001;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.TriggerThreshold = 0;
                }
                else
                {
                    CurrentBELTANIXDongle.SADongleParameter.Scope.DemodMode = 0;
                    CurrentBELTANIXDongle.SADongleParameter.Scope.TriggerThreshold = 2048;
                }
                bUpdatePanel = true;
                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons[11].ID)
            {
                // Opens the SCOPE18 sub-panel in place of the current one. The Tag must be set
                // before Update_Second_Function_Panel reads it; the scroll state is then
                // recomputed and the index reset to 0 before relocating, so the new panel starts
                // at its first button. bUpdatePanel stays false because the panel has just been
                // rebuilt.
                Set_All_SecondFunctionButtons_Invisible();
                Set_Input_Controls_Invisible();

                pnlSecondFunctionButtons.Tag = "SCOPE18";
                // The corner label shows the pressed button's own text.
                lblCornerUnit.Text = ((Button)sender).Text;

                Update_Second_Function_Panel(Convert.ToString(pnlSecondFunctionButtons.Tag));

                Set_ScrollButton_EnableStatus(btnSecondFunction, ref btnVerticalScroll);
                VerticalScrollButtonIndex = 0;
                Relocate_SecondFunction_Button(VerticalScrollButtonIndex);
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SGFrequencySecondFunctionButtons[4].ID)
            {
                // Log and linear sweep are kept opposite, so exactly one is set afterwards.
                // Switching log on replaces the SG hopping list with the points from
                // getSGLogSweep; switching it off leaves the list as it is. No command is sent
                // from here.
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.LogSweeping = !CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.LogSweeping;
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.LinearSweeping = !CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.LogSweeping;
                if (CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.LogSweeping)
                {
                    CurrentBELTANIXDongle.SGDongleParameter.Hopping.hopping.Clear();
                    CurrentBELTANIXDongle.SGDongleParameter.Hopping.hopping.AddRange(CallaZa.BELTANIXDongleFunction.getSGLogSweep(CurrentBELTANIXDongle));
                }
                bUpdatePanel = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SGFrequencySecondFunctionButtons[5].ID)
            {
                // The linear button flips linear and sets log to the opposite, without rebuilding
                // the hopping list.
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.LinearSweeping = !CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.LinearSweeping;
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.LogSweeping = !CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.LinearSweeping;
                bUpdatePanel = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SGFrequencySecondFunctionButtons[6].ID)
            {
                // Apply: CalculateSGFreq runs only in linear mode; in log mode nothing is
                // recalculated here. Both cases refresh the panel and send a command.
                if (CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.LinearSweeping)
                {
                    CallaZa.BELTANIXDongleFunction.CalculateSGFreq(CurrentBELTANIXDongle);
                }
                bUpdatePanel = true;

                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SGPulseSecondFunctionButtons[4].ID)
            {
                // The pulse settings are sent only if IsPulseLegal accepts them; otherwise a
                // message is shown and nothing is sent. The panel is not refreshed in either case.
                if (CallaZa.BELTANIXDongleFunction.IsPulseLegal(CurrentBELTANIXDongle))
                {
                    bSendCommand = true;
                }
                else
                {
                    Display_Message("Pulse setting is wrong");
                }
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SGAmplitudeSecondFunctionButtons[5].ID)
            {
                // CalculateSGAmpl runs on the current dongle before the panel refresh and command,
                // so both see its results.
                CallaZa.BELTANIXDongleFunction.CalculateSGAmpl(CurrentBELTANIXDongle);
                bUpdatePanel = true;
                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SASweepTimeSecondFunctionButtons[2].ID)//Scan mode
            {
                // Scan mode toggles tempFlag in the SA parameters and sends it.
                CurrentBELTANIXDongle.SADongleParameter.tempFlag = !CurrentBELTANIXDongle.SADongleParameter.tempFlag;
                bUpdatePanel = true;
                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SGATESecondFunctionButtons[0].ID)
            {
                // ate is flipped with a panel refresh only.
                ate = !ate;
                bUpdatePanel = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SGATESecondFunctionButtons[1].ID)
            {
                // The status label is set to Start before the TSG or VSG ATE thread is started,
                // while the stop button stops first and then shows Stop. None of these set a flag.
                lblTSGInfoContent[10].Text = "Start";
                StartTSGATEThread();
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SGATESecondFunctionButtons[2].ID)
            {
                lblTSGInfoContent[10].Text = "Start";
                StartVSGATEThread();
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SGATESecondFunctionButtons[3].ID)
            {
                stopSGATE();
                lblTSGInfoContent[10].Text = "Stop";
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SGATESecondFunctionButtons[4].ID)
            {
                // Writes the current position for freqPoint[0], so freqPoint must hold at least
                // one entry.
                BELTANIX.SGATE.writeCurrentPos(BELTANIX.SGATE.freqPoint[0]);
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SGATESecondFunctionButtons[5].ID)
            {
                sgSingleTest = !sgSingleTest;
                bUpdatePanel = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SGATESecondFunctionButtons[6].ID)
            {
                BELTANIX.SGATE.load_default_sg_oapwr();
                Display_Message("load successfully");
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SGATESecondFunctionButtons[7].ID)
            {
                // Starts a calibration upload: the TSG file for this serial number is read, the
                // buffer is built for type 0 and package 0 is sent. The post-increment leaves
                // currentCaliSeq at 1 for the next package. The VSG button below does the same
                // with type 1.
                BELTANIX.SGATE.readTSGCalibrationFile(CurrentBELTANIXDongle.SerialNumber);
                currentCaliSeq = 0;
                currentCaliType = 0;
                makeCalibrationBuffer(currentCaliType);
                sendCalibrationPackage(currentCaliType, currentCaliSeq++);
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SGATESecondFunctionButtons[8].ID)
            {
                BELTANIX.SGATE.readVSGCalibrationFile(CurrentBELTANIXDongle.SerialNumber);
                currentCaliSeq = 0;
                currentCaliType = 1;
                makeCalibrationBuffer(currentCaliType);
                sendCalibrationPackage(currentCaliType, currentCaliSeq++);
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.AWGSendIQSecondFunctionButtons[0].ID)
            {
                // The AWG SRAM upload follows the same pattern: the data file is read,
                // packageTotalIndex is set to 31, and package 0 is sent with currentPackageIndex
                // left at 1.
                readAD9106SramDataFile();
                packageTotalIndex = 31;
                currentPackageIndex = 0;
                sendAD9106SramPackage(packageTotalIndex, currentPackageIndex++);

            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.ScopeTriggerSecondFunctionButtons[0].ID)//trigger
            {
                // Trigger and denoise are panel-only toggles; no command is sent.
                CurrentBELTANIXDongle.SADongleParameter.Scope.IsTrigger = !CurrentBELTANIXDongle.SADongleParameter.Scope.IsTrigger;
                bUpdatePanel = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.ScopeTriggerSecondFunctionButtons[4].ID)
            {
                CurrentBELTANIXDongle.SADongleParameter.Scope.UseDenoise = !CurrentBELTANIXDongle.SADongleParameter.Scope.UseDenoise;
                bUpdatePanel = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.ScopeTriggerSecondFunctionButtons[6].ID)
            {
                // Hands the press to btnFunction[3] by raising its click, so that button's handler
                // does the work.
                btnFunction[3].PerformClick();
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017SpanSecondFunctionButtons[1].ID)// center freq to span freq
            {
                // Toggles whether the span is set together with the centre frequency; only the
                // panel refreshes.
                curDORMEVANDongle.VSA2017Para.SetSpanWithCenterFrequency = !curDORMEVANDongle.VSA2017Para.SetSpanWithCenterFrequency;
                bUpdatePanel = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017SpanSecondFunctionButtons[2].ID)// full span
            {
                // Full span for the VSA2017: start goes to FullSpanFrequencyMinValue and span to
                // Frequency6GHzMaxValue minus that start, with the centre not treated as the key
                // value and automatic RBW and VBW turned on.
                curDORMEVANDongle.VSA2017Para.CenterFrequencyIsKey = false;// default value
                curDORMEVANDongle.VSA2017Para.AutoRBWOfPLL = true;
                curDORMEVANDongle.VSA2017Para.AutoVBW = true;

                curDORMEVANDongle.VSA2017Para.StartFrequency = DongleParameter.VSA2017.FullSpanFrequencyMinValue;
                curDORMEVANDongle.VSA2017Para.SpanFrequency = DongleParameter.VSA2017.Frequency6GHzMaxValue - curDORMEVANDongle.VSA2017Para.StartFrequency;
                curDORMEVANDongle.VSA2017Para.SetSpanWithCenterFrequency = false;

                // Set_Parameter_from_Frequency is called with StartFreq as the updated type, after
                // both start and span are in place; the amplitude is then set with index 0.
                DongleParameter.VSA2017.Set_Parameter_from_Frequency(ref curDORMEVANDongle, DongleParameter.VSA2017.UpdatedFrequencyType.StartFreq);
                DongleParameter.VSA2017.Set_Amplitude(ref curDORMEVANDongle, 0);

                bUpdatePanel = true;

                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017SpanSecondFunctionButtons[3].ID)// full cctv
            {
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.DORMEVAN2012AmplitudeSecondFunctionButtons[4].ID)// external attenuator SW1
            {
                // The external attenuator flag toggles for every product, but the amplitude array
                // is rebuilt, the amplitude index adjusted and the change sent only when the
                // product name matches ProductName[0]. For other products the toggle is stored
                // without a refresh or command.
                curDORMEVANDongle.DORMEVAN2012Para.ExternalAttenuator = !curDORMEVANDongle.DORMEVAN2012Para.ExternalAttenuator;
                if (SpectrumAnalyzer.Model.Return_Product_Name(curDORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[0])
                {
                    DongleParameter.DORMEVAN2012.AmplitudeArray = DongleParameter.DORMEVAN2012.Make_Amplitude_Array(curDORMEVANDongle, DongleParameter.DORMEVAN2012.FrequencyBand);
                    DongleParameter.DORMEVAN2012.Adjust_Amplitude_Index(ref curDORMEVANDongle);
                    bUpdatePanel = true;

                    bSendCommand = true;
                }
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.DORMEVAN2012SweepTimeSecondFunctionButtons[1].ID)// fast frequency sweep
            {
                // bPointsChanged is raised and bFastScan toggled for every product; only
                // ProductName[0] recomputes its frequency plan.
                bPointsChanged = true;

                bFastScan = !bFastScan;

                if (SpectrumAnalyzer.Model.Return_Product_Name(curDORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[0])
                {
                    // StartFrequency is scaled by 10 for Calculate_Frequency and divided by 10
                    // when written back. span = Step·(Points − 1) and centre = start + span/2:
                    // start 100000 (1000000 after scaling), step 5000 and 401 points give span
                    // 2000000 and centre 2000000. Points must be at least 1 for the subtraction.
                    UInt64 startFrequency = Convert.ToUInt64(curDORMEVANDongle.DORMEVAN2012Para.StartFrequency) * 10;

                    UInt64 outputCenterFrequency = 0;
                    UInt64 outputStep = Convert.ToUInt64(curDORMEVANDongle.DORMEVAN2012Para.Step);
                    UInt32 outputPoints = curDORMEVANDongle.DORMEVAN2012Para.Points;

                    UInt64 span = outputStep * (outputPoints - 1);
                    UInt64 centerFrequency = startFrequency + span / 2;

                    // The point count is replaced by the fast or normal count from Return_Points
                    // before Calculate_Frequency, which updates start, step and points by ref.
                    outputPoints = DongleParameter.DORMEVAN2012.Return_Points(bFastScan);
                    DongleParameter.DORMEVAN2012.Calculate_Frequency(ref startFrequency, ref outputCenterFrequency, ref centerFrequency, ref span, ref outputStep, ref outputPoints, DongleParameter.DORMEVAN2012.FrequencyBand);
                    // Convert.ToUInt32 throws OverflowException if start / 10 or the step exceeds
                    // UInt32.MaxValue.
                    curDORMEVANDongle.DORMEVAN2012Para.StartFrequency = Convert.ToUInt32(startFrequency / 10);
                    curDORMEVANDongle.DORMEVAN2012Para.Step = Convert.ToUInt32(outputStep);
                    curDORMEVANDongle.DORMEVAN2012Para.Points = outputPoints;
                    
                }

                bUpdatePanel = true;

                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.ReferenceLineSecondFunctionButtons[0].ID ||
                     ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.ReferenceLineSecondFunctionButtons[1].ID)// reference line
            {
                // Reference line controls act only when neither two-to-one sweep, hopping nor log
                // sweep is in use; otherwise the press changes nothing, not even the panel.
                if (!CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.UseSweepTwoToOne &&
                    !CurrentBELTANIXDongle.SADongleParameter.Hopping.UseHopping &&
                    !CurrentBELTANIXDongle.SADongleParameter.LogSweep.UseLogSweep)
                {
                    if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.ReferenceLineSecondFunctionButtons[0].ID)// on/off switch
                    {
                        // On/off flips Enable, shows or hides series 7 accordingly and redraws the
                        // spectral area.
                        SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.ReferenceLine.Enable = !SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.ReferenceLine.Enable;
                        Set_Series_Active_And_Flag(7, SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.ReferenceLine.Enable);
                        bUpdateSpectralArea = true;

                    }
                    else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.ReferenceLineSecondFunctionButtons[1].ID)//source
                    {
                        // Source steps SourceSeriesIndex by 1 between 0 and the last index of
                        // SeriesNameWhereReferenceLineComeFrom through
                        // Variable_Increament_with_Loop; only the panel refreshes.
                        SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.ReferenceLine.SourceSeriesIndex = Common.Function.Variable_Increament_with_Loop(SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.ReferenceLine.SourceSeriesIndex, 0, SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.SeriesNameWhereReferenceLineComeFrom.Length - 1, 1);
                    }
                    bUpdatePanel = true;
                }
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.ReferenceLineSecondFunctionButtons[2].ID)// follow trace
            {
                // Follow trace copies the chosen source into the reference line, but only while
                // series 7 is active and none of the special sweeps is on.
                if (!CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.UseSweepTwoToOne &&
                    !CurrentBELTANIXDongle.SADongleParameter.Hopping.UseHopping &&
                    !CurrentBELTANIXDongle.SADongleParameter.LogSweep.UseLogSweep &&
                    tchSpectralAnalysis.Series(7).Active)
                {
                    // Source 0 takes DataSequence[0]; source 1 takes aveData and source 2 maxData,
                    // each only when its series flag, 3 or 4, is set. When the flag is off, the
                    // data array is not updated and the AddArray below redraws the previous data.
                    if (SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.ReferenceLine.SourceSeriesIndex == 0)
                    {
                        SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.Update_ReferenceLine_DataArray(ref SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.ReferenceLine, DataSequence[0], CurrentBELTANIXDongle.SADongleParameter.Figure.SeriesArraySize);
                    }
                    else if (SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.ReferenceLine.SourceSeriesIndex == 1)
                    {
                        if (SpectralAnalysisNormalSeriesActiveFlag[3])
                        {
                            SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.Update_ReferenceLine_DataArray(ref SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.ReferenceLine, aveData.ToArray(), CurrentBELTANIXDongle.SADongleParameter.Figure.SeriesArraySize);
                        }
                    }
                    else if (SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.ReferenceLine.SourceSeriesIndex == 2)
                    {
                        if (SpectralAnalysisNormalSeriesActiveFlag[4])
                        {
                            SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.Update_ReferenceLine_DataArray(ref SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.ReferenceLine, maxData.ToArray(), CurrentBELTANIXDongle.SADongleParameter.Figure.SeriesArraySize);
                        }
                    }
                    // AddArray is given the line's own DataArray length, so the series shows
                    // exactly what the array holds.
                    tchSpectralAnalysis.Series(7).AddArray(SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.ReferenceLine.DataArray.Length, SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.ReferenceLine.DataArray, System.Reflection.Missing.Value);
                }
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.ReferenceLineSecondFunctionButtons[3].ID)// save reference line
            {
                // The save dialog proposes a random .txt name in the reference line folder for
                // this dongle.
                SaveFileDialog fd_DialogTitleResource = SystemFolder.FoldersOperation.SaveFileDialog_Initialize(Common.Function.Random_File_Name() + ".txt", SystemFolder.FoldersOperation.ReferenceLineFolderPath + SystemFolder.FoldersOperation.Get_SubDirectory_Path(string.Empty, CurrentBELTANIXDongle), "Text File|*.txt");
                if (fd_DialogTitleResource.ShowDialog() == DialogResult.OK)
                {
                    // StartPosition and EndPosition are the same bounds marker stepping uses as
                    // its visible range; here EndPosition + 1 is handed over as the upper bound.
                    // The confirmation message appears only when the dialog is confirmed.
                    SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.Save_ReferenceLine_To_File(fd_DialogTitleResource.FileName, SpectrumAnalyzer.ReferenceLine.ReferenceLineFunction.ReferenceLine, CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition, CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition + 1);
                    Display_Message(Constant.MessageText[0]);
                }
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[1].ID ||
                     ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[7].ID)// on/off for single marker or all markers
            {
                if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[1].ID)// single marker
                {
                    // The single-marker button toggles the marker at CurrentMarksIndex; the
                    // all-markers button turns every marker off rather than toggling.
                    SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].Enable = !SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].Enable;
                }
                else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[7].ID)// all markers
                {
                    // GetLowerBound(0) and GetLength(0) cover the whole array for an ordinary
                    // zero-based array.
                    for (int iTemp1 = SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer.GetLowerBound(0); iTemp1 < SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer.GetLength(0); iTemp1++)
                    {
                        SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[iTemp1].Enable = false;
                    }
                }

                // Both marker buttons redraw the chart and refresh the panel; no command is sent.
                bUpdateSpectralArea = true;
                bUpdatePanel = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[3].ID ||
                     ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[4].ID)// shift left/right
            {
                // Markers move only when the current one is visible.
                if (Is_Marks_Visible(CurrentMarksIndex))
                {
                    int iSeriesArraySize = 0;

                    if (SpectrumAnalyzer.Model.Return_Product_Name(curDORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[0])
                    {
                        iSeriesArraySize = Math.Max(DataArrayMaxLength, 1);
                    }
                    else if (SpectrumAnalyzer.Model.Return_Product_Name(curDORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[1])
                    {
                        DongleParameter.VSA2017.Get_Points(curDORMEVANDongle);
                    }

                    if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[3].ID)// left
                    {
                        // Left and right step ValueIndex by −1 or +1, with StartPosition and
                        // EndPosition passed as the bounds of Variable_Increament_without_Loop;
                        // the chart is redrawn afterwards.
                        SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].ValueIndex = Common.Function.Variable_Increament_without_Loop(SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].ValueIndex, CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition, CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition, -1);
                    }
                    else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[4].ID)// right
                    {
                        SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].ValueIndex = Common.Function.Variable_Increament_without_Loop(SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].ValueIndex, CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition, CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition, 1);
                    }

                    bUpdateSpectralArea = true;
                }
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[5].ID)// search
            {
                // Opens the marker search sub-panel, using the button's Description both as the
                // panel Tag and as the corner text, with the same Tag-then-refresh order as the
                // other sub-panel buttons.
                Set_All_SecondFunctionButtons_Invisible();
                Set_Input_Controls_Invisible();
                pnlSecondFunctionButtons.Tag = SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[5].Description;
                lblCornerUnit.Text = SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[5].Description;

                Update_Second_Function_Panel(Convert.ToString(pnlSecondFunctionButtons.Tag));

                Set_ScrollButton_EnableStatus(btnSecondFunction, ref btnVerticalScroll);
                VerticalScrollButtonIndex = 0;
                Relocate_SecondFunction_Button(VerticalScrollButtonIndex);

            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[6].ID)// → center
            {
                // Marker to centre: for ProductName[0] the marker frequency from FrequencyArray
                // becomes the centre passed to Calculate_Frequency, with span passed as
                // UInt64.MaxValue; start is scaled by 10 as in the fast scan branch.
                if (SpectrumAnalyzer.Model.Return_Product_Name(curDORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[0])
                {
                    UInt64 startFrequency = Convert.ToUInt64(curDORMEVANDongle.DORMEVAN2012Para.StartFrequency) * 10;

                    UInt64 outputCenterFrequency = 0;
                    UInt64 outputStep = Convert.ToUInt64(curDORMEVANDongle.DORMEVAN2012Para.Step);
                    UInt32 outputPoints = curDORMEVANDongle.DORMEVAN2012Para.Points;

                    UInt64 span = UInt64.MaxValue;
                    UInt64 centerFrequency = FrequencyArray[SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].ValueIndex];

                    DongleParameter.DORMEVAN2012.Calculate_Frequency(ref startFrequency, ref outputCenterFrequency, ref centerFrequency, ref span, ref outputStep, ref outputPoints, DongleParameter.DORMEVAN2012.FrequencyBand);
                    curDORMEVANDongle.DORMEVAN2012Para.StartFrequency = Convert.ToUInt32(startFrequency / 10);
                    curDORMEVANDongle.DORMEVAN2012Para.Step = Convert.ToUInt32(outputStep);
                    curDORMEVANDongle.DORMEVAN2012Para.Points = outputPoints;
                }
                else if (SpectrumAnalyzer.Model.Return_Product_Name(curDORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[1])
                {
                    // For ProductName[1] the centre is the marker frequency divided by
                    // FrequencyResolutionRatio, and the parameters are then derived with the
                    // centre as the updated value.
                    curDORMEVANDongle.VSA2017Para.CenterFrequency = FrequencyArray[SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].ValueIndex] / DongleParameter.VSA2017.FrequencyResolutionRatio;
                    curDORMEVANDongle.VSA2017Para.SetSpanWithCenterFrequency = true;

                    DongleParameter.VSA2017.Set_Parameter_from_Frequency(ref curDORMEVANDongle, DongleParameter.VSA2017.UpdatedFrequencyType.CenterFreq);
                }
                // freqMarks is indexed relative to the visible start: ValueIndex 250 with
                // StartPosition 50 reads freqMarks[200], so ValueIndex must not be below
                // StartPosition. This SA centre update runs for every product. Only a command
                // follows; the panel is not refreshed.
                CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq = Convert.ToUInt64(freqMarks[SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].ValueIndex - CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition]);
                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.PeakSecondFunctionButtons[1].ID)// peak search
            {
                // Calculate_Peak recomputes the peaks of the marker's series on every press, so
                // the search reflects the current trace; the marker then moves to the index
                // Get_Peak_Index returns for the top peak.
                Calculate_Peak(SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].SeriesIndex);
                SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].ValueIndex = Get_Peak_Index(SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].SeriesIndex, 0);

                bUpdateSpectralArea = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.PeakSecondFunctionButtons[2].ID)// next peak
            {
                // Next and previous peak pass true or false, with the marker's current index, to
                // Get_Peak_Index after the same recomputation.
                Calculate_Peak(SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].SeriesIndex);
                SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].ValueIndex = Get_Peak_Index(SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].SeriesIndex, true, SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].ValueIndex);

                bUpdateSpectralArea = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.PeakSecondFunctionButtons[3].ID)// prev peak
            {
                Calculate_Peak(SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].SeriesIndex);
                SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].ValueIndex = Get_Peak_Index(SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].SeriesIndex, false, SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].ValueIndex);
                bUpdateSpectralArea = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.PeakSecondFunctionButtons[5].ID)// peak → center
            {
                // Peak to centre reuses the handler of btnFunction[9] by raising its click.
                btnFunction[9].PerformClick();
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[0].ID ||
                     ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[3].ID ||
                     ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[6].ID ||
                     ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[9].ID) // on/off delta marker
            {
                // Only the low byte of the ID enters the integer division. The toggle refreshes
                // the panel and the chart but sends no command.
                int iTemp1 = (((SecondFunctionButtonInfo)((Button)sender).Tag).ID & 0xFF) / 3; // Convert "SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[0 | 3 | 6 | 9].ID" to "0 | 1 | 2 | 3"
                SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[iTemp1].Enable = !SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[iTemp1].Enable;
                bUpdatePanel = true;
                bUpdateSpectralArea = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.LimitLineSecondFunctionButtons[0].ID ||
                     ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.LimitLineSecondFunctionButtons[1].ID ||
                     ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.LimitLineSecondFunctionButtons[3].ID ||
                     ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.LimitLineSecondFunctionButtons[5].ID ||
                     ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.LimitLineSecondFunctionButtons[7].ID ||
                     ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.LimitLineSecondFunctionButtons[8].ID)// on/off
            {

                // Turning all limit lines off also turns the upper and lower lines off and hides
                // series 5 and 6; turning it on leaves the two lines as they were, so each must be
                // switched on by its own button.
                if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.LimitLineSecondFunctionButtons[0].ID)// on/off all limit line
                {
                    SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.Enable = !SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.Enable;
                    if (!SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.Enable)
                    {
                        SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineUpperLimitEnable = false;
                        Set_Series_Active_And_Flag(5, SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineUpperLimitEnable);
                        SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineLowerLimitEnable = false;
                        Set_Series_Active_And_Flag(6, SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineLowerLimitEnable);
                    }
                }
                else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.LimitLineSecondFunctionButtons[1].ID)// on/off upper limit line
                {
                    // The upper and lower buttons each toggle one line and its series, 5 or 6,
                    // independently of the group Enable.
                    SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineUpperLimitEnable = !SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineUpperLimitEnable;
                    Set_Series_Active_And_Flag(5, SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineUpperLimitEnable);
                }
                else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.LimitLineSecondFunctionButtons[3].ID)// on/off lower limit line
                {
                    SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineLowerLimitEnable = !SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineLowerLimitEnable;
                    Set_Series_Active_And_Flag(6, SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineLowerLimitEnable);
                }
                else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.LimitLineSecondFunctionButtons[5].ID)// on/off limit line source
                {
                    // DetectorMode steps by 1 between 0 and the last index of
                    // LimitLineDetectorMode through Variable_Increament_with_Loop.
                    SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.DetectorMode = Common.Function.Variable_Increament_with_Loop(SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.DetectorMode, 0, SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLineDetectorMode.Length - 1, 1);
                }
                else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.LimitLineSecondFunctionButtons[7].ID)// on/off limit line alarm sound
                {
                    // Alarm sound and auto stop are stored flags only; like every button in this
                    // group, the panel refresh is the only follow-up.
                    SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.AlarmSound = !SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.AlarmSound;
                }
                else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.LimitLineSecondFunctionButtons[8].ID)// on/off limit line auto stop
                {
                    SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.AutoStop = !SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.AutoStop;
                }
                bUpdatePanel = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.LimitLineSecondFunctionButtons[2].ID)
            {
                // Input_LimitLineArray fills the upper source and destination arrays by ref and
                // returns a message; the upper line is then redrawn on series 5 and the message
                // shown. The lower-limit branch below does the same with series 6. No flag is set,
                // since the series is redrawn directly.
                string strTemp1 = Input_LimitLineArray(ref SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineUpperLimitSourceArray, ref SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineUpperLimitDestinationArray);
                SpectrumAnalyzer.LimitLine.LimitLineFunction.Redraw_LimitLine(tchSpectralAnalysis.Series(5), SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines, SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLineType.UpperLimit);
                Display_Message(strTemp1);
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.LimitLineSecondFunctionButtons[4].ID)
            {
                string strTemp1 = Input_LimitLineArray(ref SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineLowerLimitSourceArray, ref SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines.LimitLineLowerLimitDestinationArray);
                SpectrumAnalyzer.LimitLine.LimitLineFunction.Redraw_LimitLine(tchSpectralAnalysis.Series(6), SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines, SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLineType.LowerLimit);
                Display_Message(strTemp1);
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.LimitLineSecondFunctionButtons[6].ID)// reset alarm
            {
                // Reset alarm: Play_Sound_File is called with null, bAlarmSoundRunning is cleared
                // and the limit-line failure text emptied before Update_Header_Text redraws the
                // header.
                Common.Function.Play_Sound_File(null, false, false);
                bAlarmSoundRunning = false;

                LimitLineFailInfoString = string.Empty;
                Update_Header_Text();
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.OccupiedBandwidthSecondFunctionButtons[0].ID)
            {
                // Occupied bandwidth and channel power are exclusive. Turning occupied bandwidth
                // on or off also turns channel power off and resets its variables if it was on; in
                // that case no command is sent and the spectral area is redrawn instead.
                SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.Enable = !SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.Enable;
                if (SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.Enable)
                {
                    SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.Enable = false;
                    SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower_Variable_Initialize(SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower);
                    // bUpdateSpectralArea is derived from bSendCommand so that exactly one of the
                    // two runs.
                    bSendCommand = false;
                    bUpdateSpectralArea = !bSendCommand;
                }
                if (SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.Enable)
                {
                    // When enabled, occupied bandwidth is initialised for the current dongle, and
                    // the mark areas are replaced by one area over the whole bottom axis, Minimum
                    // to Maximum, using the font of series 1's marks. Disabling only deletes the
                    // mark areas.
                    SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth_Initialize(SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth, CurrentBELTANIXDongle);

                    Delete_Marks_Areas(tchSpectralAnalysis);
                    Make_One_Mark_Area(tchSpectralAnalysis, tchSpectralAnalysis.Axis.Bottom.Minimum, tchSpectralAnalysis.Axis.Bottom.Maximum, false, 0, 0, tchSpectralAnalysis.Series(1).Marks.Font, "");
                }
                else
                {
                    Delete_Marks_Areas(tchSpectralAnalysis);
                }
                bUpdatePanel = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.ChannelPowerSecondFunctionButtons[0].ID)
            {
                // The channel power button toggles its own function and turns occupied bandwidth
                // off. Control_ChannelPower decides whether a device command is needed; if not,
                // the spectral area is redrawn instead.
                SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.Enable = !SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.Enable;

                SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.Enable = false;
                bUpdatePanel = true;
                bSendCommand = Control_ChannelPower(tchSpectralAnalysis, ref CurrentBELTANIXDongle);
                bUpdateSpectralArea = !bSendCommand;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSecondFunctionButtons[0].ID ||
                     ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSecondFunctionButtons[1].ID ||
                     ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017PhaseDemodulationSecondFunctionButtons[0].ID ||
                     ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017PhaseDemodulationSecondFunctionButtons[1].ID ||
                     ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017PhaseDemodulationSecondFunctionButtons[2].ID ||
                     ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSecondFunctionButtons[0].ID ||
                     ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSecondFunctionButtons[1].ID ||
                     ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSecondFunctionButtons[2].ID)//demodulation
            {
                // The VSA2017 demodulation buttons act only for ProductName[1]. Each one chooses a
                // mode plus default samples per symbol and symbol rate: the digital defaults for
                // MSK, GMSK, BPSK, QPSK and 8PSK, and the analog defaults for AM, FM and PM.
                if (SpectrumAnalyzer.Model.Return_Product_Name(curDORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[1])
                {
                    byte bDemodulationMode = Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.Null);
                    // Frequencies are re-derived from start by default; AM and FM switch this to
                    // the centre.
                    DongleParameter.VSA2017.UpdatedFrequencyType vFrequencyTypeTemp = DongleParameter.VSA2017.UpdatedFrequencyType.StartFreq;

                    if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSecondFunctionButtons[0].ID)
                    {
                        bDemodulationMode = Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.MSK);
                        curDORMEVANDongle.VSA2017Para.SamplesDividedBySymbol = DongleParameter.VSA2017.DefaultSamplesDividedBySymbolOfDigitalDemodulation;
                        curDORMEVANDongle.VSA2017Para.SymbolRate = DongleParameter.VSA2017.DefaultSampleRateOfDigitalDemodulation;
                    }
                    else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSecondFunctionButtons[1].ID)
                    {
                        bDemodulationMode = Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.GMSK);
                        curDORMEVANDongle.VSA2017Para.SamplesDividedBySymbol = DongleParameter.VSA2017.DefaultSamplesDividedBySymbolOfDigitalDemodulation;
                        curDORMEVANDongle.VSA2017Para.SymbolRate = DongleParameter.VSA2017.DefaultSampleRateOfDigitalDemodulation;
                    }
                    else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017PhaseDemodulationSecondFunctionButtons[0].ID)
                    {
                        bDemodulationMode = Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.BPSK);
                        curDORMEVANDongle.VSA2017Para.SamplesDividedBySymbol = DongleParameter.VSA2017.DefaultSamplesDividedBySymbolOfDigitalDemodulation;
                        curDORMEVANDongle.VSA2017Para.SymbolRate = DongleParameter.VSA2017.DefaultSampleRateOfDigitalDemodulation;
                    }
                    else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017PhaseDemodulationSecondFunctionButtons[1].ID)
                    {
                        bDemodulationMode = Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.QPSK);
                        curDORMEVANDongle.VSA2017Para.SamplesDividedBySymbol = DongleParameter.VSA2017.DefaultSamplesDividedBySymbolOfDigitalDemodulation;
                        curDORMEVANDongle.VSA2017Para.SymbolRate = DongleParameter.VSA2017.DefaultSampleRateOfDigitalDemodulation;
                    }
                    else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017PhaseDemodulationSecondFunctionButtons[2].ID)
                    {
                        bDemodulationMode = Convert.ToByte(DongleParameter.VSA2017.DemodulationMode._8PSK);
                        curDORMEVANDongle.VSA2017Para.SamplesDividedBySymbol = DongleParameter.VSA2017.DefaultSamplesDividedBySymbolOfDigitalDemodulation;
                        curDORMEVANDongle.VSA2017Para.SymbolRate = DongleParameter.VSA2017.DefaultSampleRateOfDigitalDemodulation;
                    }
                    else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSecondFunctionButtons[0].ID)
                    {
                        bDemodulationMode = Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.AM);
                        curDORMEVANDongle.VSA2017Para.SamplesDividedBySymbol = DongleParameter.VSA2017.DefaultSamplesDividedBySymbolOfAnalogDemodulation;
                        curDORMEVANDongle.VSA2017Para.SymbolRate = DongleParameter.VSA2017.DefaultSampleRateOfAnalogDemodulation;
                        vFrequencyTypeTemp = DongleParameter.VSA2017.UpdatedFrequencyType.CenterFreq;
                    }
                    else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSecondFunctionButtons[1].ID)
                    {
                        bDemodulationMode = Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.FM);
                        curDORMEVANDongle.VSA2017Para.SamplesDividedBySymbol = DongleParameter.VSA2017.DefaultSamplesDividedBySymbolOfAnalogDemodulation;
                        curDORMEVANDongle.VSA2017Para.SymbolRate = DongleParameter.VSA2017.DefaultSampleRateOfAnalogDemodulation;
                        vFrequencyTypeTemp = DongleParameter.VSA2017.UpdatedFrequencyType.CenterFreq;
                    }
                    else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSecondFunctionButtons[2].ID)
                    {
                        bDemodulationMode = Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.PM);
                        curDORMEVANDongle.VSA2017Para.SamplesDividedBySymbol = DongleParameter.VSA2017.DefaultSamplesDividedBySymbolOfAnalogDemodulation;
                        curDORMEVANDongle.VSA2017Para.SymbolRate = DongleParameter.VSA2017.DefaultSampleRateOfAnalogDemodulation;
                    }

                    // Automatic phase shift is turned off on every demodulation button press.
                    curDORMEVANDongle.VSA2017Para.AutoPhaseShift = false;

                    // Pressing the button of the active mode sets the mode to Null, turning
                    // demodulation off. Choosing a new mode stores it and, for every button except
                    // AM and FM, copies CenterFrequency into StartFrequency before the frequencies
                    // are re-derived.
                    if (bDemodulationMode != curDORMEVANDongle.VSA2017Para.DemodulationMode)
                    {
                        curDORMEVANDongle.VSA2017Para.DemodulationMode = bDemodulationMode;

                        if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSecondFunctionButtons[0].ID)
                        {
                            curDORMEVANDongle.VSA2017Para.StartFrequency = curDORMEVANDongle.VSA2017Para.CenterFrequency;
                        }
                        else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSecondFunctionButtons[1].ID)
                        {
                            curDORMEVANDongle.VSA2017Para.StartFrequency = curDORMEVANDongle.VSA2017Para.CenterFrequency;
                        }
                        else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017PhaseDemodulationSecondFunctionButtons[0].ID)
                        {
                            curDORMEVANDongle.VSA2017Para.StartFrequency = curDORMEVANDongle.VSA2017Para.CenterFrequency;
                        }
                        else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017PhaseDemodulationSecondFunctionButtons[1].ID)
                        {
                            curDORMEVANDongle.VSA2017Para.StartFrequency = curDORMEVANDongle.VSA2017Para.CenterFrequency;
                        }
                        else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017PhaseDemodulationSecondFunctionButtons[2].ID)
                        {
                            curDORMEVANDongle.VSA2017Para.StartFrequency = curDORMEVANDongle.VSA2017Para.CenterFrequency;
                        }
                        else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSecondFunctionButtons[2].ID)
                        {
                            curDORMEVANDongle.VSA2017Para.StartFrequency = curDORMEVANDongle.VSA2017Para.CenterFrequency;
                        }
                    }
                    else
                    {
                        curDORMEVANDongle.VSA2017Para.DemodulationMode = Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.Null);
                    }

                    // Runs both when a mode is selected and when it is cleared, using StartFreq or
                    // CenterFreq as chosen above.
                    DongleParameter.VSA2017.Set_Parameter_from_Frequency(ref curDORMEVANDongle, vFrequencyTypeTemp);

                    // The first demodulation chart is selected, the series flags set for it, and
                    // the IQ raw data chart brought to the front.
                    curDORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation = 0;
                    Set_Demodulation_Series_Active_Flag(1);
                    Set_Demodulation_Series_Active();
                    tchIQRawData.BringToFront();
                    bUpdatePanel = true;

                    bSendCommand = true;
                }
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017TriggerSecondFunctionButtons[0].ID)
            {
                if (SpectrumAnalyzer.Model.Return_Product_Name(curDORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[1])
                {
                    // The VSA2017 trigger toggle recomputes the RBW with Set_RBW before the panel
                    // refresh and command.
                    curDORMEVANDongle.VSA2017Para.TriggerIsOn = !curDORMEVANDongle.VSA2017Para.TriggerIsOn;
                    DongleParameter.VSA2017.Set_RBW(ref curDORMEVANDongle);
                    bUpdatePanel = true;

                    bSendCommand = true;
                }
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSetupSecondFunctionButtons[3].ID ||
                     ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSetupSecondFunctionButtons[3].ID)
            {
                // Automatic phase shift toggles here with only a panel refresh; choosing a
                // demodulation mode turns it off again.
                curDORMEVANDongle.VSA2017Para.AutoPhaseShift = !curDORMEVANDongle.VSA2017Para.AutoPhaseShift;
                bUpdatePanel = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSetupSecondFunctionButtons[9].ID)
            {
                // These two buttons open a setup sub-panel named by the button's Description, in
                // the same Tag-first order as the other sub-panel buttons.
                Set_All_SecondFunctionButtons_Invisible();
                Set_Input_Controls_Invisible();

                pnlSecondFunctionButtons.Tag = SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSetupSecondFunctionButtons[9].Description;
                lblCornerUnit.Text = SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSetupSecondFunctionButtons[9].Description;

                Update_Second_Function_Panel(Convert.ToString(pnlSecondFunctionButtons.Tag));

                Set_ScrollButton_EnableStatus(btnSecondFunction, ref btnVerticalScroll);
                VerticalScrollButtonIndex = 0;
                Relocate_SecondFunction_Button(VerticalScrollButtonIndex);
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSetupSecondFunctionButtons[8].ID)
            {
                Set_All_SecondFunctionButtons_Invisible();
                Set_Input_Controls_Invisible();

                pnlSecondFunctionButtons.Tag = SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSetupSecondFunctionButtons[8].Description;
                lblCornerUnit.Text = SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSetupSecondFunctionButtons[8].Description;

                Update_Second_Function_Panel(Convert.ToString(pnlSecondFunctionButtons.Tag));

                Set_ScrollButton_EnableStatus(btnSecondFunction, ref btnVerticalScroll);
                VerticalScrollButtonIndex = 0;
                Relocate_SecondFunction_Button(VerticalScrollButtonIndex);
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.PresetSecondFunctionButtons[0].ID ||
                    ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.PresetSecondFunctionButtons[1].ID ||
                    ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.PresetSecondFunctionButtons[2].ID ||
                    ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.PresetSecondFunctionButtons[3].ID ||
                    ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.PresetSecondFunctionButtons[4].ID ||
                    ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.PresetSecondFunctionButtons[5].ID)// recall function
            {
                // The six recall buttons share one branch: the ID's low byte selects the entry of
                // PresetSubFolderPath, which is appended to the dongle's preset folder.
                string strTemp1 = SystemFolder.FoldersOperation.SettingsFolderPath + SystemFolder.FoldersOperation.PresetFolderPath + SystemFolder.FoldersOperation.Get_SubDirectory_Path(string.Empty, CurrentBELTANIXDongle) + SystemFolder.FoldersOperation.PresetSubFolderPath[((SecondFunctionButtonInfo)((Button)sender).Tag).ID & 0xFF];
                // All four parts, dongle parameters, markers, delta markers and limit lines, are
                // offered to Read_Preset_File regardless of the save options; the option object is
                // passed by ref.
                PresetFiles.PresetFilesOption PresetFilesOptionTemp1 = new PresetFiles.PresetFilesOption();
                PresetFilesOptionTemp1.DORMEVANDongle = CurrentBELTANIXDongle;
                PresetFilesOptionTemp1.Marker = SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer;
                PresetFilesOptionTemp1.DeltaMarker = SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer;
                PresetFilesOptionTemp1.LimitLine = SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines;

                int LoadFilesCount;
                LoadFilesCount = PresetFiles.LoadPresetFiles.General.Read_Preset_File(strTemp1, ref PresetFilesOptionTemp1);

                // Set_After_Preset runs after the files are read, so the screen reflects the
                // loaded values. bUpdateMasterSwitch refreshes the master switch text.
                Set_After_Preset();

                // The message reports the count Read_Preset_File returned, which can be 0.
                Display_Message("Loaded " + LoadFilesCount + " file(s) successfully!");
                bUpdateMasterSwitch = true;
                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.PresetSecondFunctionButtons[6].ID)// recall choice
            {
                // Recall choice loads from a folder the user picks; if no folder is returned,
                // nothing is loaded, shown or sent.
                string strTemp1 = SystemFolder.FoldersOperation.Get_Selected_Folder(SystemFolder.FoldersOperation.FolderBrowserDialogTitleDescriptionString[1], CurrentBELTANIXDongle);
                if (strTemp1 != string.Empty)
                {
                    PresetFiles.PresetFilesOption PresetFilesOptionTemp1 = new PresetFiles.PresetFilesOption();
                    PresetFilesOptionTemp1.DORMEVANDongle = CurrentBELTANIXDongle;
                    PresetFilesOptionTemp1.Marker = SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer;
                    PresetFilesOptionTemp1.DeltaMarker = SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer;
                    PresetFilesOptionTemp1.LimitLine = SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines;

                    int LoadFilesCount;
                    LoadFilesCount = PresetFiles.LoadPresetFiles.General.Read_Preset_File(strTemp1, ref PresetFilesOptionTemp1);
                    Set_After_Preset();

                    Display_Message("Loaded " + LoadFilesCount + " file(s) successfully!");
                    bUpdateMasterSwitch = true;
                    bSendCommand = true;

                }
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.PresetSecondFunctionButtons[7].ID)// reset
            {
                // Reset calls New_Dongle_Initialize and then replaces the SA, SG and AWG
                // parameters with defaults, keeping the serial number and COM port. The panel flag
                // is not set; the master switch text and a command follow.
                New_Dongle_Initialize();
                CurrentBELTANIXDongle.SADongleParameter = new CallaZa.SADongleParameterInfo();
                CurrentBELTANIXDongle.SGDongleParameter = new CallaZa.SGDongleParameterInfo();
                CurrentBELTANIXDongle.AWGDongleParameter = new CallaZa.AWGDongleParameterInfo();
                CallaZa.BELTANIXDongleFunction.SetDefaultValue(ref CurrentBELTANIXDongle, CurrentBELTANIXDongle.SerialNumber, CurrentBELTANIXDongle.ComPort);
             
                bUpdateMasterSwitch = true;
                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.PresetSecondFunctionButtons[8].ID)// auto save preset switch
            {
                // The auto-save setting is written to the global settings file in the dongle's
                // preset folder as soon as it is toggled.
                bLastSetting = !bLastSetting;
                GlobalSettingsFile.Function.Write_Global_Settings_File(SystemFolder.FoldersOperation.SettingsFolderPath + SystemFolder.FoldersOperation.PresetFolderPath + SystemFolder.FoldersOperation.Get_SubDirectory_Path(string.Empty, CurrentBELTANIXDongle), bLastSetting);
                bUpdatePanel = true;

            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SaveConfigSecondFunctionButtons[0].ID)// save
            {
                // The device is stopped before the folder dialog opens. bSendCommand is set even when
                // the dialog is cancelled, so SendCommand always follows.
                StopDongle();

                // Save: only the parts whose SaveOption flag is set are placed in the option
                // object; the rest stay at their defaults in the new PresetFilesOption when
                // Save_Preset_Files runs.
                string strTemp1 = SystemFolder.FoldersOperation.Get_Selected_Folder(SystemFolder.FoldersOperation.FolderBrowserDialogTitleDescriptionString[2], CurrentBELTANIXDongle);
                if (strTemp1 != string.Empty)
                {
                    PresetFiles.PresetFilesOption PresetFilesOptionTemp1 = new PresetFiles.PresetFilesOption();
                    if (SaveOption.ParameterOption)
                    {
                        PresetFilesOptionTemp1.DORMEVANDongle = CurrentBELTANIXDongle;
                    }
                    if (SaveOption.MarksOption)
                    {
                        PresetFilesOptionTemp1.Marker = SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer;
                    }
                    if (SaveOption.DeltaMarksOption)
                    {
                        PresetFilesOptionTemp1.DeltaMarker = SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer;
                    }
                    if (SaveOption.LimitLineOption)
                    {
                        PresetFilesOptionTemp1.LimitLine = SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines;
                    }
                    PresetFiles.SavePresetFiles.General.Save_Preset_Files(PresetFilesOptionTemp1, strTemp1);
                    Display_Message(Constant.MessageText[0]);

                }
                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SaveConfigSecondFunctionButtons[1].ID)// all options
            {
                // All options flips bAllOption, and Set_SaveOption applies it to the option flags;
                // the next four buttons each toggle one flag.
                bAllOption = !bAllOption;
                Set_SaveOption(bAllOption);
                bUpdatePanel = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SaveConfigSecondFunctionButtons[2].ID)// parameter
            {
                SaveOption.ParameterOption = !SaveOption.ParameterOption;
                bUpdatePanel = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SaveConfigSecondFunctionButtons[3].ID)// mark
            {
                SaveOption.MarksOption = !SaveOption.MarksOption;
                bUpdatePanel = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SaveConfigSecondFunctionButtons[4].ID)// Δmark
            {
                SaveOption.DeltaMarksOption = !SaveOption.DeltaMarksOption;
                bUpdatePanel = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SaveConfigSecondFunctionButtons[5].ID)// limit line
            {
                SaveOption.LimitLineOption = !SaveOption.LimitLineOption;
                bUpdatePanel = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.RecordSecondFunctionButtons[0].ID)// Rec switch
            {
                // When the current dongle info equals a freshly constructed USBDongleInfo, the
                // record switch can only be turned off; otherwise it toggles. The record directory
                // is created before the thread starts, and turning recording off closes the
                // thread.
                if (DeviceManagement.USBDongle.Is_USBDongle_Same(curDORMEVANDongle.USBDongleInfo, new DeviceManagement.USBDongleInfo()))
                {
                    if (bRecordSwitch)
                    {
                        bRecordSwitch = !bRecordSwitch;
                    }
                }
                else
                {
                    bRecordSwitch = !bRecordSwitch;
                }

                if (bRecordSwitch)
                {
                    Create_Record_Directory();
                    Start_Record_Thread();
                }
                else
                {
                    Close_Record_Thread();
                }
                bUpdatePanel = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.RecordSecondFunctionButtons[1].ID)// recall file
            {
                // Collects the .tee files of the chosen folder into PlayFileList, rewinds playback
                // to index 0 and reports the count.
                string strTemp1 = SystemFolder.FoldersOperation.Get_Selected_Folder(SystemFolder.FoldersOperation.FolderBrowserDialogTitleDescriptionString[0], CurrentBELTANIXDongle);
                if (strTemp1 != string.Empty)
                {
                    Get_File_with_Same_Extension(strTemp1, ".tee", PlayFileList);
                    PlayFileIndex = 0;
                    Display_Message("this folder has " + PlayFileList.Count + " record(s)!");
                }
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.RecordSecondFunctionButtons[2].ID)// stop replay
            {
                // Stop replay runs only when a file list has been loaded.
                if (PlayFileList.Count != 0)
                {
                    Stop_for_Replay();
                }
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.RecordSecondFunctionButtons[3].ID)// pause
            {
                // Pause stops the spectral chart timer, which the step buttons below check.
                tchSpectralAnalysis.TimerEnabled = false;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.RecordSecondFunctionButtons[4].ID ||
                     ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.RecordSecondFunctionButtons[5].ID)// Rew/+1
            {
                int iTemp1 = 1;

                // Button [4] leaves the step at +1 and sets bBackward to false; button [5] sets
                // the step to −1 and bBackward to true.
                if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.RecordSecondFunctionButtons[4].ID)// rew
                {
                    bBackward = false;
                }
                else
                {
                    bBackward = true;
                    iTemp1 = -1;
                }

                // Stepping works only while the chart timer is off and a file list exists. The
                // index moves by the step times the speed value, with 0 and Count − 1 passed as
                // the bounds, and the selected file is loaded into the chart.
                if (!tchSpectralAnalysis.TimerEnabled && PlayFileList.Count != 0)
                {
                    Stop_for_Replay();

                    PlayFileIndex = Common.Function.Variable_Increament_without_Loop(PlayFileIndex, 0, PlayFileList.Count - 1, iTemp1 * Get_Speed_Value(Constant.RecordSpeedDescriptionText[PlaySpeedIndex]));
                    Load_TeeFile_to_Chart(PlayFileIndex);
                }
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.RecordSecondFunctionButtons[6].ID)// speed
            {
                // Speed steps PlaySpeedIndex through the entries of RecordSpeedDescriptionText,
                // and the timer interval becomes 1200 divided by the speed value in integer
                // division: a value of 4 gives 300, a value of 5 gives 240.
                PlaySpeedIndex = Common.Function.Variable_Increament_with_Loop(PlaySpeedIndex, 0, Constant.RecordSpeedDescriptionText.Length - 1, 1);
                tchSpectralAnalysis.TimerInterval = 1200 / Get_Speed_Value(Constant.RecordSpeedDescriptionText[PlaySpeedIndex]);

                bUpdatePanel = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.GeneralSettingsOfVSA2017SecondFunctionButtons[0].ID)// calibration table 00
            {
                // The file path is the calibration folder, then the first 10 characters of the
                // serial number as a sub-folder, then a name made of three constant parts with
                // those 10 characters after the first. The serial number needs at least 10
                // characters, or Substring throws.
                string strTemp1 = curDORMEVANDongle.USBDongleInfo.SerialNumber.Substring(0, 10);
                string strTemp2 = Constant.DORMEVAN2015_CalibrationFileName[0] + strTemp1 + Constant.DORMEVAN2015_CalibrationFileName[1] + Constant.DORMEVAN2015_CalibrationFileName[2];
                string strTemp3 = SystemFolder.FoldersOperation.CalibrationFolderPath + "\\" + strTemp1 + "\\" + strTemp2;
                Send_DORMEVAN2015_Calibration_File_Process(curDORMEVANDongle, strTemp3);
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.DORMEVAN2012AdapterSecondFunctionButtons[0].ID)// interface
            {
                // Switching the interface resets the dongle; the capture thread restarts only in
                // local mode, and Change_SerialPort is then called with the current port name and
                // the new mode.
                bRemote = !bRemote;

                Reset_DORMEVANDongle();
                if (!bRemote)
                {
                    Start_Dongle_Capture_Thread();
                }

                Change_SerialPort(serialPort.PortName, bRemote);
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.DORMEVAN2012AdapterSecondFunctionButtons[2].ID)// calibration
            {
                // The adapter buttons act only in remote mode with the serial port open.
                // Calibration and update also need the device idle: the dongle info equals a
                // freshly constructed USBDongleInfo, or its Run flag is off; otherwise the user is
                // asked to stop it.
                if (bRemote && Is_SerialPort_Open(serialPort))
                {
                    if (DeviceManagement.USBDongle.Is_USBDongle_Same(curDORMEVANDongle.USBDongleInfo, new DeviceManagement.USBDongleInfo()) ||
                        (!DeviceManagement.USBDongle.Is_USBDongle_Same(curDORMEVANDongle.USBDongleInfo, new DeviceManagement.USBDongleInfo()) && !curDORMEVANDongle.DORMEVAN2012Para.Run))
                    {
                        CommandString = Protocol.DORMEVAN2012Adapter.CommandString[2];
                        Send_Uart_Packet_Command(UartTxBuffer, Protocol.DORMEVAN2012Adapter.CommandID.ReceiveCalibrationData, null);
                    }
                    else
                    {
                        Display_Message("Please stop device!");
                    }
                }
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.DORMEVAN2012AdapterSecondFunctionButtons[3].ID)// update
            {
                if (bRemote && Is_SerialPort_Open(serialPort))
                {
                    if (DeviceManagement.USBDongle.Is_USBDongle_Same(curDORMEVANDongle.USBDongleInfo, new DeviceManagement.USBDongleInfo()) ||
                        (!DeviceManagement.USBDongle.Is_USBDongle_Same(curDORMEVANDongle.USBDongleInfo, new DeviceManagement.USBDongleInfo()) && !curDORMEVANDongle.DORMEVAN2012Para.Run))
                    {
                        // Update sends amplitude calibration table 00 only if
                        // Read_Calibration_File succeeds; otherwise the
                        // CalibrationFile_Inexistence error text is shown.
                        if (CalibrationFile.DORMEVAN2012.Read_Calibration_File(ref CalibrationFile.DORMEVAN2012.CalibrationData))
                        {
                            CommandString = Protocol.DORMEVAN2012Adapter.CommandString[3];
                            Send_Uart_Packet_Command(UartTxBuffer, Protocol.DORMEVAN2012Adapter.CommandID.SendCalibrationData, new object[] { Protocol.DORMEVAN2012Adapter.SendCalibrationDataCommandSubID.AmplitudeCalibrationTable00, CalibrationFile.DORMEVAN2012.CalibrationData });
                        }
                        else
                        {
                            Display_Message(Return_DORMEVAN2012_Error_Text(Protocol.DORMEVAN2012.ErrorType.CalibrationFile_Inexistence));
                        }
                    }
                    else
                    {
                        Display_Message("Please stop device!");
                    }
                }
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.DORMEVAN2012AdapterSecondFunctionButtons[4].ID)// connect
            {
                if (bRemote && Is_SerialPort_Open(serialPort))
                {
                    // Connect sends the Stop command only when the dongle info equals a freshly
                    // constructed USBDongleInfo; otherwise it reports that a device already
                    // exists.
                    if (DeviceManagement.USBDongle.Is_USBDongle_Same(curDORMEVANDongle.USBDongleInfo, new DeviceManagement.USBDongleInfo()))
                    {
                        CommandString = Protocol.DORMEVAN2012Adapter.CommandString[1];
                        Send_Uart_Packet_Command(UartTxBuffer, Protocol.DORMEVAN2012Adapter.CommandID.Stop, null);
                    }
                    else
                    {
                        Display_Message("Device has existed!");
                    }
                }
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017PLLResolutionBandWidthSecondFunctionButtons[0].ID)
            {
                // Each auto-bandwidth toggle recalculates and sends only when the setting is
                // turned on; turning it off just refreshes the panel and keeps the current value.
                // Auto PLL RBW also recomputes VBW.
                curDORMEVANDongle.VSA2017Para.AutoRBWOfPLL = !curDORMEVANDongle.VSA2017Para.AutoRBWOfPLL;
                if (curDORMEVANDongle.VSA2017Para.AutoRBWOfPLL)
                {
                    DongleParameter.VSA2017.Set_PLL_RBW(ref curDORMEVANDongle);
                    DongleParameter.VSA2017.Set_VBW(ref curDORMEVANDongle);
                    bSendCommand = true;
                }
                bUpdatePanel = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017FFTResolutionBandWidthSecondFunctionButtons[0].ID)
            {
                curDORMEVANDongle.VSA2017Para.AutoRBWOfFFT = !curDORMEVANDongle.VSA2017Para.AutoRBWOfFFT;
                if (curDORMEVANDongle.VSA2017Para.AutoRBWOfFFT)
                {
                    // Auto FFT RBW restores the default window parameter, rebuilds the FFT filter
                    // with Make_FFT_FIR, keeps its returned value in dblRBW, and then recomputes
                    // the RBW.
                    curDORMEVANDongle.VSA2017Para.RBWWindowParameterOfFFT = DongleParameter.VSA2017.DefaultRBWWindowParameterOfFFT;
                    dblRBW = DSP.VSA2017.Make_FFT_FIR(curDORMEVANDongle.VSA2017Para.RBWWindowParameterOfFFT);
                    DongleParameter.VSA2017.Set_RBW(ref curDORMEVANDongle);
                    bSendCommand = true;
                }
                bUpdatePanel = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017VideoBandWidthSecondFunctionButtons[0].ID)
            {
                curDORMEVANDongle.VSA2017Para.AutoVBW = !curDORMEVANDongle.VSA2017Para.AutoVBW;
                if (curDORMEVANDongle.VSA2017Para.AutoVBW)
                {
                    DongleParameter.VSA2017.Set_VBW(ref curDORMEVANDongle);
                    bSendCommand = true;
                }
                bUpdatePanel = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017DetectorTypeSecondFunctionButtons[0].ID ||
                     ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017DetectorTypeSecondFunctionButtons[1].ID ||
                     ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017DetectorTypeSecondFunctionButtons[2].ID ||
                     ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017DetectorTypeSecondFunctionButtons[3].ID ||
                     ((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017DetectorTypeSecondFunctionButtons[4].ID)// detector type
            {
                if (SpectrumAnalyzer.Model.Return_Product_Name(curDORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[1])
                {
                    // The detector type sits in bits 12 to 14: masking with 0x8FFF clears them
                    // while keeping bit 15 and the low 12 bits, and the OR writes a value from 1
                    // to 5 into the field. Example: 0x3ABC & 0x8FFF = 0x0ABC, then the peak button
                    // gives 0x0ABC | 0x4000 = 0x4ABC.
                    curDORMEVANDongle.VSA2017Para.DetectorType = Convert.ToUInt16(curDORMEVANDongle.VSA2017Para.DetectorType & 0x8FFF);
                    if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017DetectorTypeSecondFunctionButtons[0].ID)// positive
                    {
                        curDORMEVANDongle.VSA2017Para.DetectorType = Convert.ToUInt16(curDORMEVANDongle.VSA2017Para.DetectorType | 0x1000);
                    }
                    else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017DetectorTypeSecondFunctionButtons[1].ID)// negative
                    {
                        curDORMEVANDongle.VSA2017Para.DetectorType = Convert.ToUInt16(curDORMEVANDongle.VSA2017Para.DetectorType | 0x2000);
                    }

                    // when switch to positive ↘ negative, sample/peak/normal still exist, so no need to add any condition.
                    if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017DetectorTypeSecondFunctionButtons[2].ID)// sample
                    {
                        curDORMEVANDongle.VSA2017Para.DetectorType = Convert.ToUInt16(curDORMEVANDongle.VSA2017Para.DetectorType | 0x3000);
                    }
                    if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017DetectorTypeSecondFunctionButtons[3].ID)// peak
                    {
                        curDORMEVANDongle.VSA2017Para.DetectorType = Convert.ToUInt16(curDORMEVANDongle.VSA2017Para.DetectorType | 0x4000);
                    }
                    if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017DetectorTypeSecondFunctionButtons[4].ID)// normal
                    {
                        curDORMEVANDongle.VSA2017Para.DetectorType = Convert.ToUInt16(curDORMEVANDongle.VSA2017Para.DetectorType | 0x5000);
                    }

                    // Bits 9 and 10 of ptlMode, taken with 0x0600, go to Return_Final_Mode
                    // together with the old mode, the new detector type and the external IQ flag.
                    // The panel always refreshes, but a command is sent only when the resulting
                    // mode differs from the stored one.
                    UInt16 u16TempValue3 = Convert.ToUInt16(curDORMEVANDongle.VSA2017Para.ptlMode & 0x0600);
                    UInt16 u16TempValue4 = DongleParameter.VSA2017.Return_Final_Mode(curDORMEVANDongle.VSA2017Para.ptlMode, curDORMEVANDongle.VSA2017Para.DetectorType, u16TempValue3, curDORMEVANDongle.VSA2017Para.ExternalIQ);

                    bUpdatePanel = true;
                    if (u16TempValue4 != curDORMEVANDongle.VSA2017Para.ptlMode)
                    {
                        curDORMEVANDongle.VSA2017Para.ptlMode = u16TempValue4;
                        bSendCommand = true;
                    }
                }
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017SetAxisSecondFunctionButtons[7].ID)//set x-axis
            {
                // The x-axis set-up picks the analog or digital diagram by the active demodulation
                // mode; with Null or any other mode nothing happens.
                if (curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.AM) ||
                   curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.PM) ||
                   curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.FM))
                {
                    Set_Analog_Demodulation_Diagram_Axis(Get_Analog_Demodulation_Chart(curDORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation), curDORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation);
                }
                else if (curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.BPSK) ||
                         curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.QPSK) ||
                         curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode._8PSK) ||
                         curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.GMSK) ||
                         curDORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.MSK))
                {
                    Set_Digital_Demodulation_Diagram_Axis(Get_Digital_Demodulation_Chart(curDORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation), curDORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation);
                }
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.VSA2017SetAxisSecondFunctionButtons[8].ID)// common
            {
                // Common hands the press to btnFunction[19] by raising its click.
                btnFunction[19].PerformClick();
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAATESecondFunctionButtons[0].ID)
            {
                // The SA ATE button calls SendCommand directly, right after setting the frequency
                // points and isATE, instead of through the flag; if the connect check returns
                // false only a message is shown.
                if (!BELTANIX.SAATE.connetSSG6400HS())
                {
                    Display_Message("please connect SSG-6400HS");
                }
                else
                {
                    BELTANIX.SAATE.setFreqPoint(CurrentBELTANIXDongle);
                    isATE = true;
                    SendCommand();
                }
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAATESecondFunctionButtons[1].ID)//set spur
            {
                // Set spur resets the calibration data, then refreshes the panel and sends.
                CallaZa.BELTANIXDongleFunction.resetCalibrationData();
                bUpdatePanel = true;
                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAATESecondFunctionButtons[2].ID)//auto load
            {
                // Turning AutoLoad on clears LoadCalFile; turning it off leaves LoadCalFile as it
                // was.
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.AutoLoad = !CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.AutoLoad;
                if (CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.AutoLoad)
                    CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.LoadCalFile = false;
                bUpdatePanel = true;
                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAATESecondFunctionButtons[3].ID)//load&save
            {
                // Load and save reads calibration data from a chosen .txt file and clears
                // LoadCalFile; cancelling returns before the panel refresh and command.
                OpenFileDialog OpenDialog = SystemFolder.FoldersOperation.OpenFileDialog_Initialize(SystemFolder.FoldersOperation.CalibrationFolderPath, "Text File|*.txt");

                if (OpenDialog.ShowDialog() == DialogResult.OK)
                {
                    CallaZa.BELTANIXDongleFunction.readToCalibrationData(OpenDialog.FileName);
                    CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.LoadCalFile = false;
                }
                else
                {
                    return;
                }
                bUpdatePanel = true;
                bSendCommand = true;
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAATESecondFunctionButtons[4].ID)
            {
                // Writing SA calibration stops the dongle and waits 100 ms on the UI thread before
                // building the type 2 buffer and sending package 0, leaving currentCaliSeq at 1.
                StopDongle();
                Thread.Sleep(100);

                currentCaliSeq = 0;
                currentCaliType = 2;
                makeCalibrationBuffer(currentCaliType);
                sendCalibrationPackage(currentCaliType, currentCaliSeq++);
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAATESecondFunctionButtons[5].ID)
            {
                // Querying SA calibration clears the buffer and resets the sequence and
                // packageTotal to 0 before the query package goes out.
                StopDongle();
                Thread.Sleep(100);

                CalibrationBuffer.Clear();
                currentCaliSeq = 0;
                currentCaliType = 2;
                packageTotal = 0;
                sendQueryCaliPackage();
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.SAATESecondFunctionButtons[6].ID)
            {
                // Serial number set-up: the query is sent, the UI thread waits 100 ms, and then
                // the panel for setting the serial number opens.
                querySN();
                Thread.Sleep(100);

                Display_SetSN_Pannel();
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.ScopeProbeSecondFunctionButtons[6].ID)//auto ask
            {
                // The probe buttons repeat the SA calibration query and write with type 3 instead
                // of 2.
                StopDongle();
                Thread.Sleep(100);

                CalibrationBuffer.Clear();
                currentCaliSeq = 0;
                currentCaliType = 3;
                packageTotal = 0;
                sendQueryCaliPackage();
            }
            else if (((SecondFunctionButtonInfo)((Button)sender).Tag).ID == SecondFunctionButtonsDefine.ScopeProbeSecondFunctionButtons[7].ID)//write
            {
                StopDongle();
                Thread.Sleep(100);

                currentCaliSeq = 0;
                currentCaliType = 3;
                makeCalibrationBuffer(currentCaliType);
                sendCalibrationPackage(currentCaliType, currentCaliSeq++);
            }

            /*********** Update_Second_Function_Panel ***********/
            if (bUpdateMasterSwitch)
                btnSystem[btnSystem.Length - 1].Text = AllButtons.Return_Master_Switch_Button_Text(curDORMEVANDongle);
            // The panel is rebuilt from whatever Tag it holds now; branches that switched to a
            // sub-panel rebuilt it themselves and leave this flag unset.
            if (bUpdatePanel)
                Update_Second_Function_Panel(Convert.ToString(pnlSecondFunctionButtons.Tag));

            /*********** SendCommand ***********/
            // The command goes first: it rebuilds the frequency list and re-bases the markers for
            // a new sweep, which the display update below reads.
            if (bSendCommand)
                SendCommand();

            /*********** Update_Spectral ***********/
            if (bUpdateSpectralArea)
                Update_Spectral_Analysis_TeeChart_Display_Area();
        }

        #endregion

        #endregion
    }
}
