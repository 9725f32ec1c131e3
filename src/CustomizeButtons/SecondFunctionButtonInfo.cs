namespace CustomizeButtons
{
    /// <summary>
    /// One soft key of a second-function panel: caption, kind of control it opens, unit of its
    /// value and the command ID that the click handlers compare against.
    /// </summary>
    public class SecondFunctionButtonInfo
    {
        #region 列舉
        /// <summary>
        /// What a click on the key does: a plain action, a value typed into the input box, a
        /// choice from a list, or an on/off toggle.
        /// </summary>
        public enum Function { Button, TextBox, ComboBox, Switch };

        /// <summary>
        /// Unit of the value shown under the caption; picks the display unit in
        /// Unit.UnitConversion.ReturnPerfertUnit.
        /// </summary>
        public enum Unit { Null, Frequency, Time, Amplitude, Gain, AntennaFactor, AntennaGain };
        #endregion 列舉

        #region 欄位
        /// <summary>
        /// Caption shown on the key.
        /// </summary>
        public string Description;
        /// <summary>
        /// Kind of control the key opens.
        /// </summary>
        public Function ButtonFunction;
        /// <summary>
        /// Unit of the key's value.
        /// </summary>
        public Unit InputUnit;
        /// <summary>
        /// Command ID (panel base ID plus the key's position).
        /// </summary>
        public int ID;
        #endregion 欄位

        public SecondFunctionButtonInfo(string _Description, Function _ButtonFunction, Unit _InputUnit, int _ID)
        {
            Description = _Description;
            ButtonFunction = _ButtonFunction;
            InputUnit = _InputUnit;
            ID = _ID;
        }

        /// <summary>
        /// Changes caption, control kind and unit of a key whose meaning depends on the current
        /// mode; the ID stays, so the click handlers still recognise the key.
        /// </summary>
        public void UpdateSecondFunctionButtonInfo(string _Description, Function _ButtonFunction, Unit _InputUnit)
        {
            Description = _Description;
            ButtonFunction = _ButtonFunction;
            InputUnit = _InputUnit;
        }
    }
}
