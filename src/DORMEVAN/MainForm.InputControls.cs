/*
 * Shows and fills the on-screen input controls that edit a second-function button's value. The
 * editor is either a text box with a unit label or a drop-down list, laid over the button that was
 * pressed. Display_Second_Function_Panel swaps in a new set of second-function buttons and first
 * hides any open input control. Open_Input_TextBox splits the pressed button's caption into number
 * and unit, writes them into txtInput and lblInputUnit, and then positions both; that order
 * matters because the label is sized from its text. Make_Input_ComboBox refills cboInput from the
 * list that matches a button ID, and Get_Virtual_Key_Code maps on-screen key captions to Windows
 * key codes.
 */
using Common;

namespace DORMEVAN
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Switches the panel to the button set of the pressed menu button. The sender must be a
        /// Button, or the casts throw. Its Tag selects the set and its caption becomes the corner
        /// label. The old buttons and any open input control are hidden first, so nothing from the
        /// previous set stays on screen.
        /// </summary>
        private void Display_Second_Function_Panel(System.Object sender)
        {
            Set_All_SecondFunctionButtons_Invisible();
            Set_Input_Controls_Invisible();

            // The Tag is kept on the panel, and its string form picks the set that
            // Update_Second_Function_Panel builds.
            pnlSecondFunctionButtons.Tag = ((System.Windows.Forms.Button)sender).Tag;
            lblCornerUnit.Text = ((System.Windows.Forms.Button)sender).Text;
            Update_Second_Function_Panel(System.Convert.ToString(pnlSecondFunctionButtons.Tag));
            // Runs after the update, so the scroll button's enabled state reflects the new set
            // rather than the old one.
            Set_ScrollButton_EnableStatus(btnSecondFunction, ref btnVerticalScroll);

            // A new set starts at scroll position 0. The index is reset before the buttons are
            // relocated, so they are laid out from the first one.
            VerticalScrollButtonIndex = 0;
            Relocate_SecondFunction_Button(VerticalScrollButtonIndex);
        }

        /// <summary>
        /// Hides all three input controls together, so neither a text box nor a drop-down list
        /// stays open from an earlier button.
        /// </summary>
        private void Set_Input_Controls_Invisible()
        {
            txtInput.Visible = false;
            lblInputUnit.Visible = false;
            cboInput.Visible = false;
        }

        /// <summary>
        /// Maps an on-screen key caption to a Windows virtual key code by comparing it, in order,
        /// with the configured key descriptions. Indices 0 to 9 give the digit keys, 10 the decimal
        /// separator, 11 the minus sign, and 12 to 17 Escape, Backspace and the four arrows. Index
        /// 4 of the separate Enter descriptions gives Return. The first equal description wins, and
        /// Int32.MaxValue is returned when nothing matches, so callers must treat that value as "no
        /// key".
        /// </summary>
        private int Get_Virtual_Key_Code(string KeyString)
        {
            //0~9
            if (KeyString == CustomizeButtons.AllButtons.KeyButtonsDescription[0])
                return System.Convert.ToInt32(System.Windows.Forms.Keys.D0);
            else if (KeyString == CustomizeButtons.AllButtons.KeyButtonsDescription[1])
                return System.Convert.ToInt32(System.Windows.Forms.Keys.D1);
            else if (KeyString == CustomizeButtons.AllButtons.KeyButtonsDescription[2])
                return System.Convert.ToInt32(System.Windows.Forms.Keys.D2);
            else if (KeyString == CustomizeButtons.AllButtons.KeyButtonsDescription[3])
                return System.Convert.ToInt32(System.Windows.Forms.Keys.D3);
            else if (KeyString == CustomizeButtons.AllButtons.KeyButtonsDescription[4])
                return System.Convert.ToInt32(System.Windows.Forms.Keys.D4);
            else if (KeyString == CustomizeButtons.AllButtons.KeyButtonsDescription[5])
                return System.Convert.ToInt32(System.Windows.Forms.Keys.D5);
            else if (KeyString == CustomizeButtons.AllButtons.KeyButtonsDescription[6])
                return System.Convert.ToInt32(System.Windows.Forms.Keys.D6);
            else if (KeyString == CustomizeButtons.AllButtons.KeyButtonsDescription[7])
                return System.Convert.ToInt32(System.Windows.Forms.Keys.D7);
            else if (KeyString == CustomizeButtons.AllButtons.KeyButtonsDescription[8])
                return System.Convert.ToInt32(System.Windows.Forms.Keys.D8);
            else if (KeyString == CustomizeButtons.AllButtons.KeyButtonsDescription[9])
                return System.Convert.ToInt32(System.Windows.Forms.Keys.D9);

            else if (KeyString == CustomizeButtons.AllButtons.KeyButtonsDescription[10])
            {
                // The separator key depends on which character is configured: "." gives OemPeriod
                // and "," gives Oemcomma. Any other caption matched at index 10 leaves the chain
                // and ends at the Int32.MaxValue result below.
                if (CustomizeButtons.AllButtons.KeyButtonsDescription[10] == ".")
                    return System.Convert.ToInt32(System.Windows.Forms.Keys.OemPeriod);
                else if (CustomizeButtons.AllButtons.KeyButtonsDescription[10] == ",")
                    return System.Convert.ToInt32(System.Windows.Forms.Keys.Oemcomma);
            }
            else if (KeyString == CustomizeButtons.AllButtons.KeyButtonsDescription[11])
            {
                // Only a "-" caption maps to OemMinus. Any other caption at index 11 also falls
                // through to Int32.MaxValue.
                if (CustomizeButtons.AllButtons.KeyButtonsDescription[11] == "-")
                    return System.Convert.ToInt32(System.Windows.Forms.Keys.OemMinus);
            }

            //Escape
            else if (KeyString == CustomizeButtons.AllButtons.KeyButtonsDescription[12])
                return System.Convert.ToInt32(System.Windows.Forms.Keys.Escape);

            //Back; 退格
            else if (KeyString == CustomizeButtons.AllButtons.KeyButtonsDescription[13])
                return System.Convert.ToInt32(System.Windows.Forms.Keys.Back);

            //Up
            else if (KeyString == CustomizeButtons.AllButtons.KeyButtonsDescription[14])
                return System.Convert.ToInt32(System.Windows.Forms.Keys.Up);

            //Down
            else if (KeyString == CustomizeButtons.AllButtons.KeyButtonsDescription[15])
                return System.Convert.ToInt32(System.Windows.Forms.Keys.Down);

            //Left
            else if (KeyString == CustomizeButtons.AllButtons.KeyButtonsDescription[16])
                return System.Convert.ToInt32(System.Windows.Forms.Keys.Left);

            //Right
            else if (KeyString == CustomizeButtons.AllButtons.KeyButtonsDescription[17])
                return System.Convert.ToInt32(System.Windows.Forms.Keys.Right);

            //Enter
            else if (KeyString == CustomizeButtons.AllButtons.EnterButtonsDescription[4])
                return System.Convert.ToInt32(System.Windows.Forms.Keys.Return);

            // Reached when no branch returned, including the separator and minus cases with other
            // captions. Int32.MaxValue is the "not found" result.
            return System.Int32.MaxValue;
        }

        /// <summary>
        /// Places the input control for the button's type over the pressed button, inside its 3D
        /// border, and makes it visible. For a text box, the unit label must already hold its text,
        /// since its width comes from PreferredWidth. Button types other than TextBox and ComboBox
        /// leave all controls as they are.
        /// </summary>
        private void Locate_Input_Controls(System.Windows.Forms.Button _ParentButton, CustomizeButtons.SecondFunctionButtonInfo.Function _TypeOfButton)
        {
            System.Drawing.Size _BorderSize = this.Return_Border_Size(System.Windows.Forms.BorderStyle.Fixed3D);

            // Textbox
            if (_TypeOfButton == CustomizeButtons.SecondFunctionButtonInfo.Function.TextBox)
            {

                // Create value unit label
                this.lblInputUnit.Refresh();
                // The width fits the unit text that is already set, and the height equals the text
                // box's preferred height, so the two controls share one line.
                this.lblInputUnit.Size = new System.Drawing.Size(this.lblInputUnit.PreferredWidth, this.txtInput.PreferredHeight);

                // Calculate the remaining size after subtracting two sides of SecondFunctionButton._ParentButton.Size.Width
                this.txtInput.Size = new System.Drawing.Size(_ParentButton.Size.Width - (2 * _BorderSize.Width) - (this.lblInputUnit.Size.Width), 0);
                // The text box width set just above is the button width less both border sides and
                // the label width. For example, a 120-pixel button with a 2-pixel border and a
                // 30-pixel label gives 120 − 4 − 30 = 86. The box starts just inside the left
                // border and at half the button height, which leaves the upper half of the button
                // uncovered. The label then starts at the box's right edge, X + 86, and is centred
                // vertically on the box.
                this.txtInput.Location = new System.Drawing.Point(_ParentButton.Location.X + _BorderSize.Width, _ParentButton.Location.Y + (_ParentButton.Size.Height / 2));

                // Label aligns the input box
                this.lblInputUnit.Location = new System.Drawing.Point(this.txtInput.Location.X + this.txtInput.Size.Width, this.txtInput.Location.Y + (this.txtInput.Height - this.lblInputUnit.Height) / 2);

                // Layout order, Sequence of layers (operation and access order)
                this.txtInput.Visible = true;
                // Both controls are made visible only after their size and position are final.
                this.lblInputUnit.Visible = true;

                // Both controls are brought in front of the button so they are not drawn beneath
                // it. The label goes last, so it ends on top if the two overlap.
                this.txtInput.BringToFront();
                this.lblInputUnit.BringToFront();
            }

            // ComboBox
            else if (_TypeOfButton == CustomizeButtons.SecondFunctionButtonInfo.Function.ComboBox)
            {
                // Calculate the remaining size after subtracting two sides of SecondFunctionButton._ParentButton.Size.Width
                this.cboInput.Size = new System.Drawing.Size(_ParentButton.Size.Width - (2 * _BorderSize.Width), 0);
                // The list takes the full inner width, which is the button width minus both border
                // sides, and uses the same half-height top as the text box. No unit label is shown
                // with it.
                this.cboInput.Location = new System.Drawing.Point(_ParentButton.Location.X + _BorderSize.Width, _ParentButton.Location.Y + (_ParentButton.Size.Height / 2));

                // Layout order, Sequence of layers (operation and access order)
                this.cboInput.Visible = true;
                // Brought to the front so it is drawn over the button it edits.
                this.cboInput.BringToFront();
            }
        }

        /// <summary>
        /// Splits a button caption of the form "label, new line, value with unit" into number and
        /// unit. The caption must contain Environment.NewLine, or Substring gets a negative length
        /// and throws. For the five unit types handled, each unit string of the matching table is
        /// tested with Contains in table order, and the number is the text before the unit, taken
        /// as sitting at the end. When no unit matches, both ref arguments keep the values passed
        /// in.
        /// </summary>
        private void Return_Value_And_Unit(System.String _Text, CustomizeButtons.SecondFunctionButtonInfo.Unit _TypeOfUnit, ref System.String _Number, ref System.String _Unit)
        {
            // Retrieve the value text of the button, like 'xxx | GHz|'
            System.String _Value = _Text.Substring(0, _Text.IndexOf(System.Environment.NewLine));

            // Put together and strip content
            System.String _ValueContent = _Text.Substring(_Text.IndexOf(System.Environment.NewLine) + System.Environment.NewLine.Length);

            // Frequency
            if (_TypeOfUnit == CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency)
            {
                // Example: value text "2.4GHz" with "GHz" matched gives unit "GHz" and number
                // "2.4", since 6 − 3 = 3 characters are kept. Because Contains matches substrings,
                // a shorter unit placed earlier in the table would match first, so the order of
                // the unit table decides the split.
                for (System.Int32 _Index = Unit.UnitConversion.FrequencyUnit.GetLowerBound(0); _Index < Unit.UnitConversion.FrequencyUnit.Length; _Index++)
                {
                    if (_ValueContent.Contains(Unit.UnitConversion.FrequencyUnit[_Index]))
                    {
                        _Unit = Unit.UnitConversion.FrequencyUnit[_Index];
                        _Number = _ValueContent.Substring(0, _ValueContent.Length - (_Unit.Length));
                        // Stops at the first matching unit.
                        break;
                    }
                }
            }

            // Time
            else if (_TypeOfUnit == CustomizeButtons.SecondFunctionButtonInfo.Unit.Time)
            {
                // This loop has no break, so when several time units are contained in the text,
                // the last matching one in table order is kept.
                for (System.Int32 _Index = Unit.UnitConversion.TimeUnit.GetLowerBound(0); _Index < Unit.UnitConversion.TimeUnit.Length; _Index++)
                {
                    if (_ValueContent.Contains(Unit.UnitConversion.TimeUnit[_Index]))
                    {
                        _Unit = Unit.UnitConversion.TimeUnit[_Index];
                        _Number = _ValueContent.Substring(0, _ValueContent.Length - (_Unit.Length));
                    }
                }
            }

            // AntennaFactor
            else if (_TypeOfUnit == CustomizeButtons.SecondFunctionButtonInfo.Unit.AntennaFactor)
            {
                // Same first-match split, against the antenna factor units.
                for (System.Int32 _Index = Unit.UnitConversion.AntennaFactorUnit.GetLowerBound(0); _Index < Unit.UnitConversion.AntennaFactorUnit.Length; _Index++)
                {
                    if (_ValueContent.Contains(Unit.UnitConversion.AntennaFactorUnit[_Index]))
                    {
                        _Unit = Unit.UnitConversion.AntennaFactorUnit[_Index];
                        _Number = _ValueContent.Substring(0, _ValueContent.Length - (_Unit.Length));
                        break;
                    }
                }
            }

            // AntennaGain
            else if (_TypeOfUnit == CustomizeButtons.SecondFunctionButtonInfo.Unit.AntennaGain)
            {
                // Same first-match split, against the antenna gain units.
                for (System.Int32 _Index = Unit.UnitConversion.AntennaGainUnit.GetLowerBound(0); _Index < Unit.UnitConversion.AntennaGainUnit.Length; _Index++)
                {
                    if (_ValueContent.Contains(Unit.UnitConversion.AntennaGainUnit[_Index]))
                    {
                        _Unit = Unit.UnitConversion.AntennaGainUnit[_Index];
                        _Number = _ValueContent.Substring(0, _ValueContent.Length - (_Unit.Length));
                        break;
                    }
                }
            }
            else if (_TypeOfUnit == CustomizeButtons.SecondFunctionButtonInfo.Unit.Gain)
            {
                // Same first-match split, against the gain units.
                for (System.Int32 i = Unit.UnitConversion.GainUnit.GetLowerBound(0); i < Unit.UnitConversion.GainUnit.Length; i++)
                {
                    if (_ValueContent.Contains(Unit.UnitConversion.GainUnit[i]))
                    {
                        _Unit = Unit.UnitConversion.GainUnit[i];
                        _Number = _ValueContent.Substring(0, _ValueContent.Length - (_Unit.Length));
                        break;
                    }
                }
            }
            else
            {
                // Unit types not listed above are not split. The number is the whole value text,
                // and _Unit keeps what the caller passed, which is an empty string when called
                // from Set_InputTextBox_Content.
                _Number = _ValueContent;
            }
        }

        /// <summary>
        /// Fills the text box with the number and the unit label with the unit from a caption. Both
        /// start empty, so a caption whose unit is not found leaves the text box and the label
        /// empty.
        /// </summary>
        private void Set_InputTextBox_Content(System.String _Text, CustomizeButtons.SecondFunctionButtonInfo.Unit _TypeOfUnit)
        {
            System.String _Number = System.String.Empty;
            System.String _Unit = System.String.Empty;

            // Retrieve the value text of the button, like 'xxx | GHz|'
            this.Return_Value_And_Unit(_Text, _TypeOfUnit, ref _Number, ref _Unit);

            this.txtInput.Text = _Number;
            this.lblInputUnit.Text = _Unit;
        }

        /// <summary>
        /// Opens the text box editor for a second-function button. The button's Tag must be a
        /// SecondFunctionButtonInfo, or the casts throw. The Tag is copied to txtInput, so the text
        /// box carries the info of the button it edits. The content is set before positioning
        /// because Locate_Input_Controls sizes the unit label from its text. Focusing and then
        /// selecting at the text length puts the caret after the last character.
        /// </summary>
        private void Open_Input_TextBox(System.Windows.Forms.Button _senderButton)
        {
            // Put the button filling
            this.txtInput.Tag = _senderButton.Tag;

            // Set the content of the input box
            this.Set_InputTextBox_Content(_senderButton.Text, ((CustomizeButtons.SecondFunctionButtonInfo)_senderButton.Tag).InputUnit);

            // Set the display position of the input box
            this.Locate_Input_Controls(_senderButton, ((CustomizeButtons.SecondFunctionButtonInfo)_senderButton.Tag).ButtonFunction);

            // Moving the cursor to the TextBox
            this.txtInput.Focus();

            // Moving the cursor to the end of the last letter of the TextBox
            this.txtInput.Select(this.txtInput.Text.Length, 0);
        }

        /// <summary>
        /// Refills cboInput with the choices of the button that has the given ID. The items are
        /// cleared first, so the list only holds one set at a time. IDs are checked in the order
        /// below and the first matching branch fills the list; an ID that matches none leaves the
        /// list empty. Lists come from static tables, from the current dongle parameters, or from
        /// enums, and enum-based lists add enum values rather than strings.
        /// </summary>
        private void Make_Input_ComboBox(System.Int32 _ButtonID)
        {
            this.cboInput.Items.Clear();


            // Resolution bandWidth
            if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012ResolutionBandWidthSecondFunctionButtons[0].ID)
            {
                // Copies the resolution bandwidth table as it is, from its lower bound up to its
                // length.
                for (System.Int32 _Index = DongleParameter.DORMEVAN2012.ResolutionBandWidth.GetLowerBound(0); _Index < DongleParameter.DORMEVAN2012.ResolutionBandWidth.Length; _Index++)
                {
                    this.cboInput.Items.Add(DongleParameter.DORMEVAN2012.ResolutionBandWidth[_Index]);
                }
            }

            // DORMEVAN2012 Amplitude    
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012AmplitudeSecondFunctionButtons[0].ID)
            {
                // Amplitudes use the "0.##" format, which gives at most two decimals and drops
                // trailing zeros: 3.456 shows as "3.46" and 10.0 as "10".
                for (System.Int32 _Index = 0; _Index < DongleParameter.DORMEVAN2012.AmplitudeArray.Count; _Index++)
                {
                    this.cboInput.Items.Add(DongleParameter.DORMEVAN2012.AmplitudeArray[_Index].ToString("0.##"));
                }
            }

            // DORMEVAN2012 SweepTime
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012SweepTimeSecondFunctionButtons[0].ID)
            {
                // Sweep times are added as stored, without formatting.
                for (System.Int32 _Index = DongleParameter.DORMEVAN2012.SweepTime.GetLowerBound(0); _Index < DongleParameter.DORMEVAN2012.SweepTime.Length; _Index++)
                {
                    this.cboInput.Items.Add(DongleParameter.DORMEVAN2012.SweepTime[_Index]);
                }
            }

            // ConnectStringBox
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012AdapterSecondFunctionButtons[1].ID)
            {
                System.String[] _getPortName;
                // GetPortNames lists the serial ports present at the moment the list is built.
                // With none, the list stays empty.
                _getPortName = System.IO.Ports.SerialPort.GetPortNames();
                if (_getPortName != null && _getPortName.Length != 0)
                {
                    for (System.Int32 _Index = _getPortName.GetLowerBound(0); _Index < _getPortName.GetLength(0); _Index++)
                        this.cboInput.Items.Add(_getPortName[_Index]);
                }
            }

            // Amplitude    
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.DORMEVAN2012AmplitudeSecondFunctionButtons[1].ID
                || _ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AmplitudeSecondFunctionButtons[1].ID
                || _ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.SAAmplitudeSecondFunctionButtons[1].ID)
            {
                // One amplitude unit list serves the matching button in the DORMEVAN2012, VSA2017
                // and SA sets. Index 0 of the DORMEVAN2012 amplitude set is caught earlier and
                // gets numeric values; index 1 gets these unit names.
                for (System.Int32 _Index = Unit.UnitConversion.AmplitudeUnit.GetLowerBound(0); _Index < Unit.UnitConversion.AmplitudeUnit.Length; _Index++)
                {
                    this.cboInput.Items.Add(Unit.UnitConversion.AmplitudeUnit[_Index]);
                }
            }

            // Marker List
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[1].ID
                || _ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[2].ID
                || _ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[4].ID
                || _ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[5].ID
                || _ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[7].ID
                || _ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[8].ID
                || _ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[10].ID
                || _ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.DeltaMarkerSecondFunctionButtons[11].ID)
            {
                // Eight delta-marker buttons share this list of marker names.
                for (System.Int32 _Index = SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer.GetLowerBound(0); _Index < SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer.Length; _Index++)
                {
                    this.cboInput.Items.Add(SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[_Index].Name);
                }
            }

            // VBW List
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017VideoBandWidthSecondFunctionButtons[1].ID)
            {
                // VBW is two-dimensional. The row is the dongle's current VBWIndex, and each
                // column of that row becomes one item. For each value, ReturnPerfertUnit chooses a
                // frequency unit and ReturnValueWithUnit gives the value in that unit, after which
                // the unit name is appended.
                for (System.Int32 _Index = DongleParameter.VSA2017.VBW.GetLowerBound(1); _Index < DongleParameter.VSA2017.VBW.GetLength(1); _Index++)
                {
                    System.String _Unit = Unit.UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, DongleParameter.VSA2017.VBW[this.curDORMEVANDongle.VSA2017Para.VBWIndex, _Index]);
                    this.cboInput.Items.Add(Unit.UnitConversion.ReturnValueWithUnit(System.Convert.ToUInt64(DongleParameter.VSA2017.VBW[this.curDORMEVANDongle.VSA2017Para.VBWIndex, _Index]), _Unit) + _Unit);
                }
            }

            // PLL RBW List
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017PLLResolutionBandWidthSecondFunctionButtons[1].ID)
            {
                for (System.Int32 _Index = DongleParameter.VSA2017.PLLRBW.GetLowerBound(0); _Index < DongleParameter.VSA2017.PLLRBW.Length; _Index++)
                {
                    // Same unit formatting as the VBW list. Each value passes through
                    // Convert.ToUInt64, which throws OverflowException for a negative value.
                    System.String _Unit = Unit.UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, DongleParameter.VSA2017.PLLRBW[_Index]);
                    this.cboInput.Items.Add(Unit.UnitConversion.ReturnValueWithUnit(System.Convert.ToUInt64(DongleParameter.VSA2017.PLLRBW[_Index]), _Unit) + _Unit);
                }
            }

            // FFT RBW List
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017FFTResolutionBandWidthSecondFunctionButtons[1].ID)
            {
                for (System.Int32 _Index = DongleParameter.VSA2017.FFTRBW.GetLowerBound(0); _Index < DongleParameter.VSA2017.FFTRBW.Length; _Index++)
                {
                    System.String _Unit = Unit.UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, DongleParameter.VSA2017.FFTRBW[_Index]);
                    // Here the value is passed without the UInt64 conversion used by the two lists
                    // above.
                    this.cboInput.Items.Add(Unit.UnitConversion.ReturnValueWithUnit(DongleParameter.VSA2017.FFTRBW[_Index], _Unit) + _Unit);
                }
            }

            // VSA2017 Digital Demodulation Setup
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017DigitalDemodulationSetupSecondFunctionButtons[0].ID)
            {
                // Enum.GetValues adds the enum values themselves. The list shows their names, and
                // SelectedItem is an enum value rather than a string.
                System.Array _Types = System.Enum.GetValues(typeof(Constant.DigitalDemodulationChartType));
                for (System.Int32 _Index = 0; _Index < _Types.Length; _Index++)
                {
                    this.cboInput.Items.Add(_Types.GetValue(_Index));
                }
            }

            // VSA2017 Analog Demodulation Setup
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017AnalogDemodulationSetupSecondFunctionButtons[0].ID)
            {
                // Same as the digital setup, using the analog chart types.
                System.Array _Types = System.Enum.GetValues(typeof(Constant.AnalogDemodulationChartType));
                for (System.Int32 _Index = 0; _Index < _Types.Length; _Index++)
                {
                    this.cboInput.Items.Add(_Types.GetValue(_Index));
                }
            }

            // VSA2017 SetAxis
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.VSA2017SetAxisSecondFunctionButtons[0].ID)
            {
                // The axis choices follow the current demodulation mode. AM, PM and FM give analog
                // chart types; BPSK, QPSK, 8PSK, GMSK and MSK give digital ones; any other mode
                // leaves the list empty.
                if (this.curDORMEVANDongle.VSA2017Para.DemodulationMode == System.Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.AM) ||
                    this.curDORMEVANDongle.VSA2017Para.DemodulationMode == System.Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.PM) ||
                    this.curDORMEVANDongle.VSA2017Para.DemodulationMode == System.Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.FM))
                {
                    System.Array _Types = System.Enum.GetValues(typeof(Constant.AnalogDemodulationChartType));
                    for (System.Int32 _Index = 0; _Index < _Types.Length; _Index++)
                    {
                        this.cboInput.Items.Add(_Types.GetValue(_Index));
                    }
                }
                else if (this.curDORMEVANDongle.VSA2017Para.DemodulationMode == System.Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.BPSK) ||
                            this.curDORMEVANDongle.VSA2017Para.DemodulationMode == System.Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.QPSK) ||
                            this.curDORMEVANDongle.VSA2017Para.DemodulationMode == System.Convert.ToByte(DongleParameter.VSA2017.DemodulationMode._8PSK) ||
                            this.curDORMEVANDongle.VSA2017Para.DemodulationMode == System.Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.GMSK) ||
                            this.curDORMEVANDongle.VSA2017Para.DemodulationMode == System.Convert.ToByte(DongleParameter.VSA2017.DemodulationMode.MSK))
                {
                    System.Array _Types = System.Enum.GetValues(typeof(Constant.DigitalDemodulationChartType));
                    for (System.Int32 _Index = 0; _Index < _Types.Length; _Index++)
                    {
                        this.cboInput.Items.Add(_Types.GetValue(_Index));
                    }
                }
            }

            // VSA2017 IQSelection Setup
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.IQSelectionSecondFunctionButtons[0].ID)
            {
                // AddRange copies the whole description array in one call.
                this.cboInput.Items.AddRange(DongleParameter.VSA2017.IQModeDescription);
            }

            //Lowpass_Filter_BW
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.IQSelectionSecondFunctionButtons[1].ID)
            {
                // The filter bandwidths come from a method call each time the list is built.
                this.cboInput.Items.AddRange(DongleParameter.VSA2017.Get_Lowpass_Filter_Bandwidth_Array());
            }

            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.ClockSelectionSecondFunctionButtons[1].ID)
            {
                // Trigger sources, and the trigger methods in the next branch, come from the
                // BELTANIX dongle function tables.
                for (System.Byte _Index = 0; _Index < CallaZa.BELTANIXDongleFunction.TriggerSource.Length; _Index++)
                {
                    this.cboInput.Items.Add(CallaZa.BELTANIXDongleFunction.TriggerSource[_Index]);
                }
            }
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.ClockSelectionSecondFunctionButtons[2].ID)
            {
                for (System.Byte _Index = 0; _Index < CallaZa.BELTANIXDongleFunction.TriggerMothed.Length; _Index++)
                {
                    this.cboInput.Items.Add(CallaZa.BELTANIXDongleFunction.TriggerMothed[_Index]);
                }
            }
            // General Settings Of DORMEVAN Density - VSA2017
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.GeneralSettingsOfVSA2017SecondFunctionButtons[1].ID
                || _ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.GeneralSettingsOfDORMEVAN2012SecondFunctionButtons[0].ID)
            {
                // One density list serves both the VSA2017 and the DORMEVAN2012 general settings
                // button.
                this.cboInput.Items.AddRange(SpectrumAnalyzer.Density.DensityFunction.DensityDescription);
            }

            // General Settings Of SA marker
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[0].ID)
            {
                // Gives the same marker names as the delta-marker lists, read here with foreach.
                foreach (SpectrumAnalyzer.Marker.MarkerInfo _MarkerInfo in SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer)
                {
                    this.cboInput.Items.Add(_MarkerInfo.Name);
                }
            }

            // Marker Trace
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.MarkerSecondFunctionButtons[2].ID
                || _ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.OccupiedBandwidthSecondFunctionButtons[1].ID
                || _ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.ChannelPowerSecondFunctionButtons[1].ID)
            {
                // Three buttons, in the marker, occupied bandwidth and channel power sets, choose
                // among the series that can hold a marker.
                this.cboInput.Items.AddRange(SpectrumAnalyzer.Marker.MarkFunction.SeriesNameWhereMarkerCanLive);
            }

            // Marker Automatic Tracking
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.PeakSecondFunctionButtons[4].ID)
            {
                // Automatic tracking choices come from the marker function's description table.
                this.cboInput.Items.AddRange(SpectrumAnalyzer.Marker.MarkFunction.MarkerAutomaticTrackingFunctionDescription);
            }

            // Channel Power
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.ChannelPowerSecondFunctionButtons[2].ID)
            {
                // Create N CDMA channel data, Channel Number
                foreach (System.Int32 _ChannelNumber in SpectrumAnalyzer.ChannelPower.ChannelPowerFunction.ChannelNumber)
                {
                    // Channel numbers are added as boxed Int32 values, so SelectedItem is an int,
                    // not a string.
                    this.cboInput.Items.Add(_ChannelNumber);
                }
            }

            // Trace RBW Filter
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.SAResolutionBandWidthSecondFunctionButtons[3].ID)
            {
                // These are FIR filter type names; the frequency lists below use FIR.FirList
                // instead.
                foreach (System.String _RBWFilter in FIR.FirTypeList)
                {
                    cboInput.Items.Add(_RBWFilter);
                }
            }

            // AWG Channel
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.AWGChannelSecondFunctionButtons[0].ID)
            {
                // AWG channel names come from the BELTANIX dongle function table.
                foreach (System.String _awgChannel in CallaZa.BELTANIXDongleFunction.awgChannel)
                {
                    cboInput.Items.Add(_awgChannel);
                }
            }

            // Scope Trigger Mode
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.ScopeTriggerSecondFunctionButtons[1].ID)
            {
                // Scope trigger modes come from the button definitions class rather than a device
                // table.
                foreach (System.String _TriggerMode in CustomizeButtons.SecondFunctionButtonsDefine.TriggerMode)
                {
                    cboInput.Items.Add(_TriggerMode);
                }
            }

            //Freq
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.SADigitalDemodulationSecondFunctionButtons[9].ID
                || _ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.SADemodulationSecondFunctionButtons[8].ID
                || _ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.SAPhaseDemodulationSecondFunctionButtons[9].ID)
            {
                // Three demodulation sets share the FIR frequency list for their frequency button.
                foreach (System.String _Freq in FIR.FirList)
                {
                    cboInput.Items.Add(_Freq);
                }
            }

            //Constellation Chart
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.SAPhaseDemodulationSecondFunctionButtons[5].ID)
            {
                // Chart names for the phase demodulation set; the digital set uses the separate
                // frequency chart names below.
                foreach (System.String _String in CallaZa.Demodulation.ChartName)
                {
                    cboInput.Items.Add(_String);
                }
            }

            //Freq Chart
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.SADigitalDemodulationSecondFunctionButtons[5].ID)
            {
                foreach (System.String _String in CallaZa.Demodulation.FreqChartName)
                {
                    cboInput.Items.Add(_String);
                }
            }

            //Symbol
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.SADemodulationSecondFunctionButtons[11].ID
                || _ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.SAPhaseDemodulationSecondFunctionButtons[6].ID
                || _ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.SADigitalDemodulationSecondFunctionButtons[6].ID)
            {
                // Three demodulation sets share the eye diagram symbol counts.
                foreach (System.String _String in CallaZa.Demodulation.EyeDiagramSymbolNumber)
                {
                    cboInput.Items.Add(_String);
                }
            }

            //Real-Time MODE
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.SAFreqTimeSecondFunctionButtons[0].ID)
            {
                // Real-time STFT modes and, in the next branch, FFT sizes are fixed BELTANIX
                // tables.
                foreach (System.String _String in CallaZa.BELTANIXDongleFunction.STFTMode)
                {
                    cboInput.Items.Add(_String);
                }
            }

            //FFT
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.SAFreqTimeSecondFunctionButtons[1].ID)
            {
                foreach (System.String _String in CallaZa.BELTANIXDongleFunction.FFTNumber)
                {
                    cboInput.Items.Add(_String);
                }
            }

            //BWFilter
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons[10].ID)
            {
                // Unlike the static lists around it, this list comes from the current BELTANIX dongle's
                // parameters. It can therefore differ with the connected device.
                foreach (System.String _String in this.CurrentBELTANIXDongle.SADongleParameter.Scope.BWFilter)
                {
                    cboInput.Items.Add(_String);
                }
            }

            //LowbandDeviationRange
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.SAAnalogDemodulationSecondFunctionButtons[9].ID)
            {
                // This list also depends on the current BELTANIX dongle.
                foreach (System.String _String in this.CurrentBELTANIXDongle.SADongleParameter.Scope.LowbandDeviationRange)
                {
                    cboInput.Items.Add(_String);
                }
            }

            //ScopePositionCuttingFreq
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.ScopePositionRangeSecondFunctionButtons[2].ID)
            {
                // This branch and the remaining scope, aux, clock, span and FM lists are fixed
                // tables of the BELTANIX dongle function and demodulation classes, added item by
                // item.
                foreach (System.String _String in CallaZa.BELTANIXDongleFunction.ScopeCuttingFreq)
                {
                    cboInput.Items.Add(_String);
                }
            }

            //ScopeProbe
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.ScopeProbeSecondFunctionButtons[0].ID)
            {
                foreach (System.String _String in CallaZa.BELTANIXDongleFunction.ScopeProbe)
                {
                    cboInput.Items.Add(_String);
                }
            }

            //ScopeDcAc
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.ScopeProbeSecondFunctionButtons[1].ID)
            {
                foreach (System.String _String in CallaZa.BELTANIXDongleFunction.ScopeDcAc)
                {
                    cboInput.Items.Add(_String);
                }
            }

            //VoltsDiv
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.VoltsDivSecondFunctionButtons[0].ID)
            {
                // This list also depends on the current BELTANIX dongle.
                foreach (System.String _String in this.CurrentBELTANIXDongle.SADongleParameter.Scope.VoltsDiv)
                {
                    cboInput.Items.Add(_String);
                }
            }

            //Aux1
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.AuxSecondFunctionButtons[0].ID)
            {
                foreach (System.String _String in CallaZa.BELTANIXDongleFunction.Aux1)
                {
                    cboInput.Items.Add(_String);
                }
            }

            //Aux2
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.AuxSecondFunctionButtons[1].ID)
            {
                foreach (System.String _String in CallaZa.BELTANIXDongleFunction.Aux2)
                {
                    cboInput.Items.Add(_String);
                }
            }

            //ClockFreq
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.AuxSecondFunctionButtons[2].ID)
            {
                foreach (System.String _String in CallaZa.BELTANIXDongleFunction.clockFreq)
                {
                    cboInput.Items.Add(_String);
                }
            }

            //Status Inter
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.SASpanSecondFunctionButtons[3].ID)
            {
                foreach (System.String _Status in CallaZa.BELTANIXDongleFunction.spanParamString)
                {
                    cboInput.Items.Add(_Status);
                }
            }

            //FM Type
            else if (_ButtonID == CustomizeButtons.SecondFunctionButtonsDefine.SADigitalDemodulationSecondFunctionButtons[4].ID)
            {
                foreach (System.String _FM in CallaZa.Demodulation.fmType)
                {
                    cboInput.Items.Add(_FM);
                }
            }

        }


    }
}
