using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using System.Diagnostics;

namespace DORMEVAN
{
    partial class MainForm
    {
        #region Open InputComboBox

        /// <summary>
        /// 開啟InputComboBox
        /// </summary>
        /// <param name="_senderButton"></param>
        private void Open_Input_ComboBox(Button _senderButton)
        {
            // The button's info travels with the combo box, so later handlers know which function
            // the choice belongs to.
            cboInput.Tag = _senderButton.Tag;

            Locate_Input_Controls(_senderButton, ((CustomizeButtons.SecondFunctionButtonInfo)(_senderButton.Tag)).ButtonFunction);

            int ID = ((CustomizeButtons.SecondFunctionButtonInfo)(_senderButton.Tag)).ID;

            // Items have to be built for this ID before any SelectedIndex below is set. Each index
            // must lie inside those items, or setting SelectedIndex throws.
            Make_Input_ComboBox(ID);

            if (ID == CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012ResolutionBandWidthSecondFunctionButtons[0].ID)  //"Resolution BandWidth"
            {
                cboInput.SelectedIndex = (int)(curDORMEVANDongle.DORMEVAN2012Para.ResolutionBandWidth);
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012AmplitudeSecondFunctionButtons[0].ID)  //"Amplitude"  
            {
                cboInput.SelectedIndex = curDORMEVANDongle.DORMEVAN2012Para.Amplitude;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012SweepTimeSecondFunctionButtons[0].ID) //"Sweep Time" 
            {
                cboInput.SelectedIndex = (int)curDORMEVANDongle.DORMEVAN2012Para.SweepTime;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012AdapterSecondFunctionButtons[1].ID)  //"COM" 
            {
                int intIndex;
                intIndex = Get_this_SerialPort_Name_Index(serialPort.PortName);

                // If the open port name is not among the items, the selection is left as it was
                // built.
                if (intIndex != -1)
                {
                    cboInput.SelectedIndex = intIndex;
                }
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012AmplitudeSecondFunctionButtons[1].ID) //Amplitude Unit;  
            {
                cboInput.SelectedIndex = curDORMEVANDongle.DORMEVAN2012Para.AmplitudeUnitIndex;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AmplitudeSecondFunctionButtons[1].ID)  //"Amplitude Unit"
            {
                cboInput.SelectedIndex = curDORMEVANDongle.VSA2017Para.AmplitudeUnitIndex;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.SGAmplitudeSecondFunctionButtons[1].ID)  //"Amplitude Unit"
            {
                cboInput.SelectedIndex = curDORMEVANDongle.VSA2017Para.AmplitudeUnitIndex;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[1].ID)  //"Delta Mark 1 Start"
            {
                cboInput.SelectedIndex = SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[0].StartMarkerIndex;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[2].ID)  //"Delta Mark 1 End"
            {
                cboInput.SelectedIndex = SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[0].EndMarkerIndex;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[4].ID)  //"Delta Mark 2 Start"
            {
                cboInput.SelectedIndex = SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[1].StartMarkerIndex;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[5].ID)  //"Delta Mark 2 End"
            {
                cboInput.SelectedIndex = SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[1].EndMarkerIndex;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[7].ID)  //"Delta Mark 3 Start"
            {
                cboInput.SelectedIndex = SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[2].StartMarkerIndex;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[8].ID)  //"Delta Mark 3 End"
            {
                cboInput.SelectedIndex = SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[2].EndMarkerIndex;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[10].ID)  //"Delta Mark 4 Start"
            {
                cboInput.SelectedIndex = SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[3].StartMarkerIndex;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[11].ID)  //"Delta Mark 4 End"
            {
                cboInput.SelectedIndex = SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer[3].EndMarkerIndex;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017PLLResolutionBandWidthSecondFunctionButtons[1].ID)  //"Resolution BandWidth"
            {
                cboInput.SelectedIndex = curDORMEVANDongle.VSA2017Para.RBWIndexOfPLL;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017FFTResolutionBandWidthSecondFunctionButtons[1].ID)  //"Resolution BandWidth"
            {
                // The stored window parameter starts at 1 while item indexes start at 0.
                cboInput.SelectedIndex = Convert.ToInt32(curDORMEVANDongle.VSA2017Para.RBWWindowParameterOfFFT) - 1;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017VideoBandWidthSecondFunctionButtons[1].ID)  //"Video BandWidth"
            {
                // The stored value is offset from the combo box index by a fixed table offset.
                cboInput.SelectedIndex = curDORMEVANDongle.VSA2017Para.ptlVBWTableIndex - DongleParameter.VSA2017.VBWTableIndexOffset;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSetupSecondFunctionButtons[0].ID
                     || ID == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017SetAxisSecondFunctionButtons[0].ID//"Set Axis"
                     || ID == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSetupSecondFunctionButtons[0].ID
                )  //"Digital Sy . . ."
            {
                cboInput.SelectedIndex = (int)curDORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.IQSelectionSecondFunctionButtons[0].ID)   //"External IQ"
            {
                cboInput.SelectedIndex = Convert.ToInt32(curDORMEVANDongle.VSA2017Para.ExternalIQ);
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.IQSelectionSecondFunctionButtons[1].ID)   //"LPF bandwidth"
            {
                // Items start at the filter's minimum register value, so that minimum maps to
                // index 0.
                cboInput.SelectedIndex = Convert.ToInt32(curDORMEVANDongle.VSA2017Para.ptlMax2112LowpassFilterRegister - DongleParameter.VSA2017.Max2112LPFMinValue);
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.GeneralSettingsOfVSA2017SecondFunctionButtons[1].ID)  //"Density":
            {
                cboInput.SelectedIndex = curDORMEVANDongle.VSA2017Para.DensityEscapeFactorCoefficientIndex;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.GeneralSettingsOfDORMEVAN2012SecondFunctionButtons[0].ID)
            {
                cboInput.SelectedIndex = curDORMEVANDongle.DORMEVAN2012Para.DensityEscapeFactorCoefficientIndex;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[0].ID)  //"Marker Number"
            {
                cboInput.SelectedIndex = CurrentMarksIndex;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[2].ID)  //"Marker Trace"
            {
                cboInput.SelectedIndex = SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].SeriesIndex;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.PeakSecondFunctionButtons[4].ID)
            {
                cboInput.SelectedIndex = SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[CurrentMarksIndex].AutomaticTrackingFunctionIndex;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.OccupiedBandwidthSecondFunctionButtons[1].ID)  //"Occ Bw Trace"
            {
                cboInput.SelectedIndex = SpectrumAnalyzer.OccupiedBandwidth.OccupiedBandwidthFunction.OccupiedBandwidth.SeriesIndex;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.ChannelPowerSecondFunctionButtons[1].ID)  //"ChPower Trace"
            {
                cboInput.SelectedIndex = SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.SeriesIndex;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.ChannelPowerSecondFunctionButtons[2].ID)  //"Ch Number"
            {
                int intIndex = 0;
                // The combo box index is the position of the current channel number in the channel
                // list. If that number is not in the list, the selection is left unchanged.
                foreach (int tmp in SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelNumber)
                {
                    if (tmp == SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelPower.ChannelNumber)
                    {
                        cboInput.SelectedIndex = intIndex;
                        break;
                    }

                    intIndex++;
                }
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.SAResolutionBandWidthSecondFunctionButtons[3].ID)  //"RBW FIR"
            {
                // The stored FIR index starts at 1 while item indexes start at 0.
                cboInput.SelectedIndex = CurrentBELTANIXDongle.SADongleParameter.FftFir.FirIndex - 1;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.AWGChannelSecondFunctionButtons[0].ID)  //"Channel BaseBand 1~2"
            {
                cboInput.SelectedIndex = CurrentBELTANIXDongle.AWGDongleParameter.Channel;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.ScopeTriggerSecondFunctionButtons[1].ID) //"Trigger Mode"
            {
                cboInput.SelectedIndex = (int)CurrentBELTANIXDongle.SADongleParameter.Scope.TriggerMode;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.SAFreqTimeSecondFunctionButtons[0].ID)  //"STFT"
            {
                cboInput.SelectedIndex = CurrentBELTANIXDongle.SADongleParameter.FreqTime.STFTModeIndex;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.SAFreqTimeSecondFunctionButtons[1].ID)  //"FFT/STFT Points"
            {
                cboInput.SelectedIndex = CurrentBELTANIXDongle.SADongleParameter.FreqTime.fftPointsIndex;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.ScopePositionRangeSecondFunctionButtons[2].ID) //"Cutting Freq."
            {
                cboInput.SelectedIndex = CurrentBELTANIXDongle.SADongleParameter.Scope.cuttingFreqIndex;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.ScopeProbeSecondFunctionButtons[0].ID) //"Probe"
            {
                cboInput.SelectedIndex = CurrentBELTANIXDongle.SADongleParameter.Scope.ProbeIndex;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.ScopeProbeSecondFunctionButtons[1].ID) //"DC/AC"
            {
                cboInput.SelectedIndex = CurrentBELTANIXDongle.SADongleParameter.Scope.DcAcIndex;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.VoltsDivSecondFunctionButtons[0].ID) //"Y axis (Volts/div)"
            {
                cboInput.SelectedIndex = CurrentBELTANIXDongle.SADongleParameter.Scope.VoltsDivIndex;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.ClockSelectionSecondFunctionButtons[1].ID)  //"Trigger Source"
            {
                cboInput.SelectedIndex = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.TriggerSource;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.ClockSelectionSecondFunctionButtons[2].ID)  //"Trigger Mode"
            {
                cboInput.SelectedIndex = CurrentBELTANIXDongle.Protocol.TriggerMothed - 3;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.SASpanSecondFunctionButtons[3].ID)  //"Setting"
            {
                cboInput.SelectedIndex = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SpanParamIndex;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.AuxSecondFunctionButtons[0].ID)  //"Aux 1"
            {
                cboInput.SelectedIndex = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.Aux1Index;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.AuxSecondFunctionButtons[1].ID)  //"Aux 2"
            {
                cboInput.SelectedIndex = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.Aux2Index;
            }
            else if (ID == CustomizeButtons.SecondFunctionButtonsDefine.AuxSecondFunctionButtons[2].ID)  //"Ref. Clock Out"
            {
                cboInput.SelectedIndex = CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.clockIndex;
            }
            // Focus goes to the list so that the keys and Enter/Esc handled in cboInput_KeyPress
            // reach it.
            cboInput.Focus();
        }

        /// <summary>
        /// ESC/Enter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboInput_KeyPress(object sender, KeyPressEventArgs e)
        {
            //ESC
            if ((e.KeyChar == Convert.ToInt32(Keys.Escape)))
            {
                Set_Input_Controls_Invisible();
            }

            //Enter
            if ((e.KeyChar == Convert.ToInt32(Keys.Return)))
            {
                // Enter always goes through the Enter button at index 4, whatever unit is shown.
                btnEnter[4].PerformClick();
            }
        }

        /// <summary>
        /// 取得符合指定單位的"Enter"按鈕
        /// </summary>
        /// <param name="_Unit">指定單位</param>
        private Button Get_Enter_Button(string _Unit)
        {
            // Returns the first button whose caption contains the unit, not one that equals it. If
            // none matches, the last button is returned, so a button is always given back.
            for (int intIndex = btnEnter.GetLowerBound(0); intIndex < btnEnter.Length; intIndex++)
            {
                if (btnEnter[intIndex].Text.IndexOf(_Unit) != -1)
                {
                    return btnEnter[intIndex];
                }
            }

            return btnEnter[btnEnter.GetUpperBound(0)];
        }

        /// <summary>
        /// 數字鍵
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnKey_Click(object sender, EventArgs e)
        {
            if (txtInput.Visible)
            {
                txtInput.Focus();
            }
            else if (cboInput.Visible)
            {
                cboInput.Focus();
            }
            // The button Tag holds a key code, which is sent as a synthesized key press. The
            // visible input is focused first so that the key lands in it.
            Win32.User.keybd_event(Convert.ToByte(((Button)sender).Tag), 0, 0, 0);
        }

        /// <summary>
        /// 透過鍵盤方向鍵增減InputTextBox
        /// </summary>
        /// <param name="_multiple">倍數</param>
        private void Write_to_Input_TextBox(TextBox _InputTextBox, bool _blnIncreasment, int _multiple)
        {
            // An empty box is treated as "0" so the conversion below has a number to parse.
            if (_InputTextBox.Text == "")
            {
                _InputTextBox.Text = "0";
            }

            //游標位置
            int selectStart = _InputTextBox.SelectionStart;
            //小數點位置
            int indexDecimal = _InputTextBox.Text.IndexOf(CustomizeButtons.AllButtons.KeyButtonsDescription[10]);
            //負號位置
            int indexNegative = _InputTextBox.Text.IndexOf(CustomizeButtons.AllButtons.KeyButtonsDescription[11]);

            // No step is made when the caret is at 0, just after a leading sign, or just after the
            // decimal point. In these places no digit lies to the left of the caret.
            if (selectStart != 0)
            {
                //游標在行首負號後
                if (indexNegative == 0 && selectStart == 1)
                {
                    return;
                }

                //游標在小數點後
                if (selectStart == (indexDecimal + 1))
                {
                    return;
                }
            }
            else
            {
                return;
            }

            //小數位數
            int numberOfDecimal = 0;
            //需提升位數
            int numberOfRising = 0;
            //若有小數點
            if (indexDecimal != -1)
            {
                numberOfDecimal = _InputTextBox.TextLength - indexDecimal - 1;
                numberOfRising = indexDecimal - selectStart;
            }
            else
            {
                numberOfRising = _InputTextBox.TextLength - selectStart;
            }

            // Right of the decimal point the raw difference counts the point itself, so one is
            // added back. A caret at 5 in "123.45" gives -2 here and becomes -1, which is the
            // tenths place of the '4'.
            if (numberOfRising < 0)
            {
                numberOfRising++;
            }
            //增加倍數
            double dblMultiple = Math.Pow(10, numberOfRising) * _multiple;

            double dblText = 0;
            if (_blnIncreasment)
            {
                dblText = Convert.ToDouble(_InputTextBox.Text) + dblMultiple;
            }
            else
            {
                dblText = Convert.ToDouble(_InputTextBox.Text) - dblMultiple;
            }

            int intIsDecimal = 0;
            int intIsNegative = 0;
            //是否有小數點
            if (indexDecimal != -1)
            {
                intIsDecimal = 1;
            }

            //是否有負號
            if (indexNegative != -1)
            {
                intIsNegative = 1;
            }



            // Integer digit count of the old text, leaving out the fraction, the point and the
            // sign. It is used as the zero padding of the format so digit positions stay put. For
            // "123.45" this is 6 - 2 - 1 - 0 = 3, giving the format "000.00".
            int tmp = _InputTextBox.TextLength - numberOfDecimal - intIsDecimal - intIsNegative;
            string stText = string.Empty;


            int i;
            for (i = 0; i < tmp; i++)
            {
                stText += "0";
            }

            stText += ".";
            int j;
            for (j = 0; j < numberOfDecimal; j++)
            {
                stText += "0";
            }


            // The format keeps the old number of decimals and pads the integer part with leading
            // zeros. Stepping "100" down by 100 gives "000", not "0", so the caret stays on a real
            // digit.
            _InputTextBox.Text = dblText.ToString(stText);

            //小數點位置
            indexDecimal = _InputTextBox.Text.IndexOf(CustomizeButtons.AllButtons.KeyButtonsDescription[10]);

            // If the formatted text has no decimal point, its end is taken as the decimal position
            // for placing the caret.
            if (indexDecimal == -1)
            {
                indexDecimal = _InputTextBox.TextLength;
            }


            // The caret is placed again by counting from the new decimal point, not by its old
            // position. This keeps it on the same power of ten even when the integer part grows,
            // as when "999" rises to "1099". The extra step for a negative rise undoes the
            // adjustment made at the step calculation.
            selectStart = indexDecimal - numberOfRising;
            if (numberOfRising < 0)
            {
                selectStart++;
            }

            if (selectStart < 0)
            {
                selectStart = 0;
            }

            _InputTextBox.SelectionStart = selectStart;


            //改變單位
            Button btnEnter = Get_Enter_Button(lblInputUnit.Text);
            btnEnter.PerformClick();
        }

        /// <summary>
        /// 上下鍵調增數值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtInput_KeyDown(object sender, KeyEventArgs e)
        {
            // 38 and 40 are the Up and Down key codes. Marking them handled stops the caret from
            // moving, and the value is stepped by one unit of the digit left of the caret.
            if ((e.KeyValue == 38) || (e.KeyValue == 40))
            {
                e.Handled = true;
                bool blnIncreasment = false;
                if ((e.KeyValue == 38))
                {
                    blnIncreasment = true;
                }

                Write_to_Input_TextBox((TextBox)sender, blnIncreasment, 1);

                return;
            }

            if (e.KeyValue == Convert.ToInt32(Keys.Left))
            {
                //當沒有負號
                if (((TextBox)sender).Text.IndexOf(CustomizeButtons.AllButtons.KeyButtonsDescription[11]) < 0)
                {
                    // The caret is never allowed to reach 0, because stepping is refused there.
                    // Pressing Left at position 1 instead inserts a leading zero and keeps the
                    // caret at 1, which opens a new higher digit for Up/Down.
                    if (((TextBox)sender).SelectionStart == 1)
                    {
                        e.Handled = true;

                        ((TextBox)sender).Text = "0" + ((TextBox)sender).Text;
                        ((TextBox)sender).SelectionStart = 1;

                        return;
                    }
                }
                else
                {

                    // The same as above, but with a leading sign the first digit starts at
                    // position 2, so the zero goes after the sign.
                    if (((TextBox)sender).SelectionStart == 2)
                    {
                        e.Handled = true;

                        ((TextBox)sender).Text = ((TextBox)sender).Text.Substring(0, 1) + "0" + ((TextBox)sender).Text.Substring(1);
                        ((TextBox)sender).SelectionStart = 2;

                        return;
                    }
                }
            }//Left
            else if (e.KeyValue == Convert.ToInt32(Keys.Right))
            {

                // At the end of the text, Right appends a zero and moves the caret after it,
                // giving a new lowest digit to step.
                if (((TextBox)sender).SelectionStart == ((TextBox)sender).Text.Length)
                {
                    e.Handled = true;

                    ((TextBox)sender).Text = ((TextBox)sender).Text + "0";
                    ((TextBox)sender).SelectionStart = ((TextBox)sender).Text.Length;

                    return;
                }
            }//Right

        }

        /// <summary>
        /// 檢查是否符合"0-9"、"Back"、"Enter"、"小數點"、"負號"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtInput_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Keys.D0 to Keys.D9, Back, Return and Escape have the same numeric values as the
            // matching characters, so they can be compared with KeyChar. Any other character is
            // dropped unless it is the decimal point or the sign key.
            if ((e.KeyChar < Convert.ToInt32(Keys.D0)) || (e.KeyChar > Convert.ToInt32(Keys.D9)))
            {
                if ((e.KeyChar != Convert.ToInt32(Keys.Back))
                    && (e.KeyChar != Convert.ToInt32(Keys.Return))
                    && (e.KeyChar != Convert.ToInt32(Keys.Escape))
                    && (e.KeyChar != Encoding.ASCII.GetBytes(CustomizeButtons.AllButtons.KeyButtonsDescription[10])[0])
                    && (e.KeyChar != Encoding.ASCII.GetBytes(CustomizeButtons.AllButtons.KeyButtonsDescription[11])[0])
                    )
                {
                    e.Handled = true;
                }
            }

            //負號
            if (e.KeyChar == Encoding.ASCII.GetBytes(CustomizeButtons.AllButtons.KeyButtonsDescription[11])[0])
            {
                // The sign key never inserts at the caret. It toggles a single leading sign, and
                // the caret moves by one so it stays on the same digit.
                e.Handled = true;
                //游標位置
                int intSelectionStart = ((TextBox)sender).SelectionStart;
                //負號位置
                if (((TextBox)sender).Text.IndexOf(CustomizeButtons.AllButtons.KeyButtonsDescription[11]) >= 0)
                {
                    ((TextBox)sender).Text = ((TextBox)sender).Text.Substring(1);
                    ((TextBox)sender).SelectionStart = (intSelectionStart - 1) < 0 ? 0 : (intSelectionStart - 1);
                }
                else if (((TextBox)sender).Text.IndexOf(CustomizeButtons.AllButtons.KeyButtonsDescription[11]) < 0)
                {
                    ((TextBox)sender).Text = Convert.ToString(CustomizeButtons.AllButtons.KeyButtonsDescription[11]) + ((TextBox)sender).Text;
                    ((TextBox)sender).SelectionStart = intSelectionStart + 1;
                }
            }//負號

            //小數點
            if (e.KeyChar == Encoding.ASCII.GetBytes(CustomizeButtons.AllButtons.KeyButtonsDescription[10])[0])
            {
                // Only one decimal point is accepted.
                if (((TextBox)sender).Text.IndexOf(CustomizeButtons.AllButtons.KeyButtonsDescription[10]) >= 0)
                {
                    e.Handled = true;
                }
            }

            //負號前不能輸入數字或小數點
            if ((e.KeyChar == Encoding.ASCII.GetBytes(CustomizeButtons.AllButtons.KeyButtonsDescription[10])[0])
                || ((e.KeyChar >= Convert.ToInt32(Keys.D0)) && (e.KeyChar <= Convert.ToInt32(Keys.D9)))
                )
            {
                // Nothing may be typed in front of a leading sign.
                if ((((TextBox)sender).SelectionStart == 0) && (((TextBox)sender).Text.IndexOf(CustomizeButtons.AllButtons.KeyButtonsDescription[11]) != -1))
                {
                    e.Handled = true;
                }
            }

            //ESC
            if ((e.KeyChar == Convert.ToInt32(Keys.Escape)))
            {
                Set_Input_Controls_Invisible();
            }

            //Enter
            if ((e.KeyChar == Convert.ToInt32(Keys.Return)))
            {
                // Enter always goes through the Enter button at index 4, whatever unit is shown.
                btnEnter[4].PerformClick();
            }
        }

        /// <summary>
        /// 取得符合指定字串的索引值
        /// </summary>
        /// <param name="_ButtonText">指定字串</param>
        private int Return_Enter_Button_Index(string _ButtonText)
        {
            // Unlike Get_Enter_Button, this needs an exact caption match and gives -1 when none is
            // found.
            for (int intIndex = btnEnter.GetLowerBound(0); intIndex < btnEnter.Length; intIndex++)
            {
                if (btnEnter[intIndex].Text == _ButtonText)
                {
                    return intIndex;
                }
            }

            return -1;
        }

        #endregion
    }
}
