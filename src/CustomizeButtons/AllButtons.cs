/*
 * Builds the multi-line captions shown on the instrument's buttons: a title on the first line,
 * then an optional value scaled to a display unit on the next line. SecondFunctionButtons fills an
 * array of buttons from SecondFunctionButtonInfo entries and stores each entry in the button's
 * Tag. Get_Second_Function_Button later finds a button again through that Tag, so the fill step
 * must run before any lookup. AllButtons holds the fixed caption tables and the formatting routine
 * that every caption path goes through. For each value, UnitConversion.ReturnPerfertUnit picks the
 * unit and UnitConversion.ReturnValueWithUnit scales the number to it.
 */
using SpectrumAnalyzer;
using System;

namespace CustomizeButtons
{
    /// <summary>
    /// Static helpers that treat a Button array as a set of second-level function keys, each
    /// described by the SecondFunctionButtonInfo held in its Tag.
    /// </summary>
    internal class SecondFunctionButtons
    {
        #region 回傳指定的二階鍵
        public static System.Windows.Forms.Button Get_Second_Function_Button(System.Windows.Forms.Button[] _SecondFunctionButtons, int _ButtonID)
        {
            // The loop runs from the lower bound up to Length, which covers the whole array for
            // the usual zero-based arrays.
            for (int i = _SecondFunctionButtons.GetLowerBound(0); i < _SecondFunctionButtons.Length; i++)
            {
                // The && short-circuits, so hidden buttons are skipped before their Tag is cast. A
                // visible button whose Tag is null throws NullReferenceException here. If two
                // visible buttons share an ID, the one with the lower index wins.
                if ((_SecondFunctionButtons[i].Visible == true) && (((SecondFunctionButtonInfo)_SecondFunctionButtons[i].Tag).ID == _ButtonID))
                {
                    return _SecondFunctionButtons[i];
                }
            }

            // Reached when no visible button carries the ID, including for an empty array. Callers
            // must check for null.
            return null;
        }
        #endregion 回傳指定的二階鍵

        #region 設定二階鍵和標籤內容
        /// <summary>
        /// Iterates over the info array, so the button, value and enable arrays must be at least
        /// that long, or IndexOutOfRangeException is thrown. Buttons beyond the info length keep
        /// their old text, Tag and visibility.
        /// </summary>
        public static void Return_Second_Function_Button_Text(System.Windows.Forms.Button[] _SecondFunctionButtons, SecondFunctionButtonInfo[] _SecondFunctionButtonsInfo, object[] _InputValue, bool[] _enable)
        {
            for (int i = _SecondFunctionButtonsInfo.GetLowerBound(0); i < _SecondFunctionButtonsInfo.Length; i++)
            {
                // Storing the info in Tag is what lets Get_Second_Function_Button find this button
                // by ID afterwards.
                _SecondFunctionButtons[i].Tag = _SecondFunctionButtonsInfo[i];
                // Example: a Description of "Center", a ulong value of 2400000000 and a Frequency
                // unit type give "GHz" from ReturnPerfertUnit. Return_Button_Text then scales the
                // value to 2.4, producing "Center" + NewLine + "2.4GHz".
                _SecondFunctionButtons[i].Text = AllButtons.Return_Button_Text(_SecondFunctionButtonsInfo[i].Description, _InputValue[i], Unit.UnitConversion.ReturnPerfertUnit(_SecondFunctionButtonsInfo[i].InputUnit, _InputValue[i]));
                _SecondFunctionButtons[i].Visible = true;
                _SecondFunctionButtons[i].Enabled = _enable[i];
            }
        }

        /// <summary>
        /// Same as the overload above, but visibility comes from a fifth array, which must also be
        /// as long as the info array. A button set hidden here is then skipped by
        /// Get_Second_Function_Button.
        /// </summary>
        public static void Return_Second_Function_Button_Text(System.Windows.Forms.Button[] _SecondFunctionButtons, SecondFunctionButtonInfo[] _SecondFunctionButtonsInfo, object[] _InputValue, bool[] _enable, bool[] _visible)
        {
            for (int i = _SecondFunctionButtonsInfo.GetLowerBound(0); i < _SecondFunctionButtonsInfo.Length; i++)
            {
                _SecondFunctionButtons[i].Tag = _SecondFunctionButtonsInfo[i];
                _SecondFunctionButtons[i].Text = AllButtons.Return_Button_Text(_SecondFunctionButtonsInfo[i].Description, _InputValue[i], Unit.UnitConversion.ReturnPerfertUnit(_SecondFunctionButtonsInfo[i].InputUnit, _InputValue[i]));
                _SecondFunctionButtons[i].Visible = _visible[i];
                _SecondFunctionButtons[i].Enabled = _enable[i];
            }
        }
        #endregion 設定二階鍵和標籤內容
    }

    internal class AllButtons
    {
        #region 常數
        /// <summary>
        /// Indexed by a 0/1 status, so 0 yields "OFF" and 1 yields "ON".
        /// </summary>
        public static readonly string[] SwitchStatusText = { "OFF", "ON" };
        /// <summary>
        /// Index 0 is "Run" and 1 is "Stop". Both Return_Master_Switch_Button_Text overloads index
        /// this array directly.
        /// </summary>
        public static readonly string[] MasterSwitchStatusText = { "Run", "Stop" };
        public static readonly string[] ScanMode = { "Single", "Repeat" };

        public static readonly string[] SAFunctionButtonsDescription = {"Mode", "Sweep Time", "Reference", "Analog Demod", "Frequency", "STFT", "Limit Line",
                                                                       "Frequency Demod", "Span", "Marker", "Occupied Bandwidth", "Phase Demod", "Amplitude", "△Marker",
                                                                       "Trigger", "OFDM", "RBW", "Channel Power", "AUX", "ATE" };

        public static readonly string[] TSGFunctionButtonsDescription = { "Main Block"+Environment.NewLine+"Diagram", "Freq Hopping"+Environment.NewLine+"Setting",
                                                                    "I＆Q Streaming"+Environment.NewLine+"Raw Data", "I＆Q Pattern"+Environment.NewLine+"Image",
                                                                    "I＆Q Constellation"+Environment.NewLine+"Diagram", "IFFT Input Data"+Environment.NewLine+"OFDM Mapping" };

        public static readonly string[] TSGInfoLabelDescription = {"Start Freq:", "Stop Freq:", "Step freq:", "Start Amp:", "Stop Amp:", "Step Amp:", "Pulse period:", "Pulse width:",
                                                                 "Pulse number:", "Mode:", "Symbol rate:" };

        public static readonly string[] SGFunctionButtonsDescription = { "Mode", "AM Mod", "Analog Mod", "I&Q Sel", "Frequency", "FM Mod", "Frequency Mod", "Phase Sync",  "Pulse",
                                                                 "ASK Mod", "Phase Mod", "Trigger", "Amplitude", "FSK Mod", "Chrip Mod", "OFDM", "Hopping", "Pulse Gen","AUX",
                                                                 "ATE" };

        public static readonly string[] AWGFunctionButtonsDescription = { "SIN", "SIN with pulse", "Freq", "Send IQ", "Sawtooth", "Sawtooth with pulse", "Channel", "Pattern",
                                                                    "Pseudorandom", "Pseudorandom with pulse", "Gain", "Clock", "Constant", "Constant with pulse", "Offset",
                                                                    "Trigger", "Waveform from RAM", " Waveform modulated from RAM", "Const", "AUX" };

        public static readonly string[] ScopeFunctionButtonsDescription = { "Mode", "Sweep Time", "AM Demod", "Measure", "Frequency", "Time Base", "PM Demod", "Cursor", "Span",
                                                                    "VOLTS DIV", "Zero span", "Maker", "Amplitude", "Position", "FM Demod", "AUX", "RBW", "Position Range",
                                                                  "Trigger Mode", "Probe" };

        /// <summary>
        /// The decimal separator and minus sign are read from CurrentCulture once, when the type is
        /// initialized. A later culture change is not reflected in these captions.
        /// </summary>
        public static readonly string[] KeyButtonsDescription = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9",
                                                         System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator,
                                                         System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NegativeSign, "Esc", "Back\r\nSpace", "↑", "↓", "←", "→" };

        /// <summary>
        /// Each caption pairs a frequency unit with the time unit at the same index on two lines.
        /// "Hz" has no time partner and stands alone. Reading UnitConversion's arrays here triggers
        /// that class's static initialization first.
        /// </summary>
        public static readonly string[] EnterButtonsDescription = { Unit.UnitConversion.FrequencyUnit[0]+System.Environment.NewLine+ Unit.UnitConversion.TimeUnit[0],
                                                             Unit.UnitConversion.FrequencyUnit[1]+System.Environment.NewLine+ Unit.UnitConversion.TimeUnit[1],
                                                             Unit.UnitConversion.FrequencyUnit[2]+System.Environment.NewLine+ Unit.UnitConversion.TimeUnit[2], Unit.UnitConversion.FrequencyUnit[3],"Enter" };

        /// <summary>
        /// Static fields initialize in textual order, so ScanMode and MasterSwitchStatusText must
        /// stay declared above this array. Otherwise they would still be null here and the type
        /// initializer would fail.
        /// </summary>
        public static readonly string[] SystemButtonsDescription = { "Preset", "Save", "Hardcopy", "REC.", "Config", "Firmware update",
                                                              "Power", ScanMode[0], MasterSwitchStatusText[0] };

        public static readonly string[] SpectralAnalysisAuxiliaryFuctionButtonsDescription = { "Current", "Average", "Max", "Density", "WaterFall" };
        public static readonly string[] DirectionButtonsDescription = { "‹", "›", "▲", "▼" };
        #endregion 常數

        #region 按鍵顯示格式設定
        /// <summary>
        /// Returns _Title when no value line applies. Otherwise it returns _Title, a NewLine, the
        /// formatted value, and the unit where one is known.
        /// </summary>
        public static string Return_Button_Text(string _Title, object _Value, string _Unit)
        {
            string _Content = string.Empty;

            // Frequency units are the only branch that checks the boxed type. For a value that is
            // not int, uint, ulong or double, _Content stays empty and only the title is returned.
            if (_Unit == Unit.UnitConversion.FrequencyUnit[0] || _Unit == Unit.UnitConversion.FrequencyUnit[1] || _Unit == Unit.UnitConversion.FrequencyUnit[2] || _Unit == Unit.UnitConversion.FrequencyUnit[3])
            {
                // Boxed types must match exactly: a long or float value falls through every test
                // here and shows no value line.
                if (_Value is int)
                {
                    _Content = Environment.NewLine + Unit.UnitConversion.ReturnValueWithUnit(Convert.ToInt32(_Value), _Unit) + _Unit;
                }
                else if (_Value is ulong || _Value is uint)
                {
                    _Content = Environment.NewLine + Unit.UnitConversion.ReturnValueWithUnit(Convert.ToUInt64(_Value), _Unit) + _Unit;
                }
                else if (_Value is double)
                {
                    _Content = Environment.NewLine + Unit.UnitConversion.ReturnValueWithUnit(_Value, _Unit) + _Unit;
                }

            }
            else if (_Unit == Unit.UnitConversion.TimeUnit[0] || _Unit == Unit.UnitConversion.TimeUnit[1] || _Unit == Unit.UnitConversion.TimeUnit[2])
            {
                // Time values are scaled and rounded to four decimals by ReturnValueWithUnit. For
                // example, 1500 with "ms" shows "1.5ms".
                _Content = Environment.NewLine + Unit.UnitConversion.ReturnValueWithUnit(_Value, _Unit) + _Unit;
            }
            else if (_Unit == Unit.UnitConversion.AntennaFactorUnit[0]
                     || _Unit == Unit.UnitConversion.AntennaGainUnit[0]
                     || _Unit == Unit.UnitConversion.GainUnit[0])
            {
                _Content = Environment.NewLine + Convert.ToDouble(_Value).ToString("0.##") + _Unit;
            }
            else if (_Value != null)
            {
                // This branch covers any other unit string, including empty. A double gets up to
                // four decimals. Any other type uses ToString, and string.Empty still adds the
                // NewLine, so ("Run", "", "") returns "Run" followed by a line break.
                if (_Value is double)
                {
                    _Content = Environment.NewLine + Convert.ToDouble(_Value).ToString("0.####");
                }
                else
                {
                    _Content = Environment.NewLine + _Value.ToString();
                }
            }

            return _Title + _Content;
        }

        /// <summary>
        /// Chooses the status source by product name from the serial number. A product matching
        /// neither name keeps status 0 and so shows "Run".
        /// </summary>
        public static string Return_Master_Switch_Button_Text(DongleParameter.DORMEVANDongleInfo _DORMEVANDongle)
        {
            int _Status = 0;

            if (Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == Model.ProductName[0])
            {
                // Convert.ToInt32 must yield 0 or 1, since the result indexes the two-element
                // MasterSwitchStatusText.
                _Status = Convert.ToInt32(_DORMEVANDongle.DORMEVAN2012Para.Run);
            }
            else if (Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == Model.ProductName[1])
            {
                // The shifted field is used directly as the array index, so it must come out as 0
                // or 1, or IndexOutOfRangeException is thrown.
                _Status = _DORMEVANDongle.VSA2017Para.ptlMode >> 15;
            }

            // The empty value and unit fall into the generic branch of Return_Button_Text, so the
            // caption is the status word followed by a line break.
            return Return_Button_Text(MasterSwitchStatusText[_Status], string.Empty, string.Empty);
        }

        /// <summary>
        /// The if/else only maps false to index 0 ("Run") and true to index 1 ("Stop").
        /// </summary>
        public static string Return_Master_Switch_Button_Text(bool _SwitchStatus)
        {
            int _Status = 0;

            if (_SwitchStatus == false)
            {
                _Status = 0;
            }
            else
            {
                _Status = 1;
            }

            return Return_Button_Text(MasterSwitchStatusText[_Status], string.Empty, string.Empty);
        }

        /// <summary>
        /// As with the master switch, an unmatched product keeps index 0 and shows "Single".
        /// </summary>
        public static string Return_Scan_Mode_Button_Text(DongleParameter.DORMEVANDongleInfo _DORMEVANDongle)
        {
            byte _ScanMode = 0;

            if (Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == Model.ProductName[1])
            {
                _ScanMode = _DORMEVANDongle.VSA2017Para.ScanMode;
            }
            else if (Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == Model.ProductName[0])
            {
                _ScanMode = _DORMEVANDongle.DORMEVAN2012Para.ScanMode;
            }

            // The byte is used as the index into ScanMode, so only 0 ("Single") and 1 ("Repeat")
            // are valid. Any other value throws IndexOutOfRangeException.
            return Return_Button_Text(ScanMode[_ScanMode], string.Empty, string.Empty);
        }
        #endregion 按鍵顯示格式設定
    }
}
