/*
 * Holds the unit name tables and the arithmetic that moves values between raw numbers and display
 * units. Frequency is handled in Hz and time in microseconds, judging by the scale factors.
 * ReturnPerfertUnit picks a unit from a value's magnitude, and ReturnValueWithUnit divides the raw
 * value into that unit for display. ReturnValueWithoutUnit multiplies typed input back to the raw
 * scale. The remaining methods add amplitude offsets, antenna-factor/gain relations and a second
 * set of scale factors with different bases. The unit strings are compared by value throughout, so
 * their spelling and order in the arrays drive every branch.
 */
using System;
using CustomizeButtons;

namespace Unit
{
    internal class UnitConversion
    {
        #region 常數
        public static readonly string[] FrequencyUnit = { "GHz", "MHz", "KHz", "Hz" };
        public static readonly string[] AmplitudeUnit = { "dBm", "dBmV", "dBuV", "dBuV/m", "dBmW/m2" };
        public static readonly string[] TimeUnit = { "s", "ms", "us" };
        public static readonly string[] GainUnit = { "dB"};
        public static readonly string[] AntennaGainUnit = { "dBi" };
        public static readonly string[] AntennaFactorUnit = { "dB/m" };
        public static readonly string[] ScopeUnit = { "dBVpp" };
        #endregion 常數

        #region 振幅單位換算
        /// <summary>
        /// Returns an additive offset for AmplitudeUnit index _UintIndex. Index 0 ("dBm") and any
        /// unlisted index return 0. Index 1 returns 47 and index 2 returns 107. Index 3 returns 107
        /// plus the antenna factor, so a factor of 10 gives 117. Index 4 returns the antenna factor
        /// minus 8.8, so 10 gives 1.2.
        /// </summary>
        public static double Amplitude_Unit_Conversion(int _UintIndex, double _AntennaFactor)
        {
            double _Conversion = 0;

            if (_UintIndex == 1) //單位為dBmV
            {
                // The float literals 47.0f and 107.0f are whole numbers, so widening them to
                // double keeps them exact.
                _Conversion = 47.0f;
            }
            else if (_UintIndex == 2) //單位為dBuV
            {
                _Conversion = 107.0f;
            }
            else if (_UintIndex == 3) //單位為dBuV/m
            {
                _Conversion = 107.0 + _AntennaFactor;
            }
            else if (_UintIndex == 4) //dBmW/m2
            {
                _Conversion = _AntennaFactor - (8.8);
            }

            return _Conversion;
        }

        #endregion 振幅單位換算

        #region 計算天線參數
        /// <summary>
        /// 自動計算天線參數
        /// </summary>
        /// <param name="_AntennaFactor"></param>
        /// <param name="_AntennaGain"></param>
        /// <param name="_Frequency"></param>
        public static void Calculate_Antenna_Parameter(ref double _AntennaFactor, ref double _AntennaGain, ulong _Frequency)
        {
            // double.MaxValue marks an unknown parameter, which is solved from the other one with
            // 20·log10(f in MHz) − 29.79 − other. Example: 100000000 Hz with a gain of 0 gives
            // 20·2 − 29.79 = 10.21. The factor is checked first, so a gain solved below already
            // sees the new factor. A frequency of 0 makes Log10 return negative infinity.
            if (_AntennaFactor == double.MaxValue)
            {
                _AntennaFactor = 20.0f * Math.Log10(_Frequency / 1000000.0) - 29.79 - _AntennaGain;
            }

            if (_AntennaGain == double.MaxValue)
            {
                _AntennaGain = 20.0f * Math.Log10(_Frequency / 1000000.0) - 29.79 - _AntennaFactor;
            }
        }
        #endregion 計算天線參數

        #region 回傳適合的顯示單位
        /// <summary>
        /// 回傳適合的顯示單位
        /// </summary>
        /// <param name="_Value"></param>
        /// <param name="_UnitType"></param>
        /// <returns></returns>
        public static string ReturnPerfertUnitNew(SecondFunctionButtonInfo.Unit _UnitType, Object _Value)
        {
            if (_UnitType == SecondFunctionButtonInfo.Unit.Frequency)
            {
                if (_Value is int)
                {
                    if (Math.Abs(Convert.ToInt32(_Value)) >= 1000000000)
                    {
                        return FrequencyUnit[0];
                    }
                    else if (Math.Abs(Convert.ToInt32(_Value)) >= 1000000)
                    {
                        return FrequencyUnit[1];
                    }
                    else if (Math.Abs(Convert.ToInt32(_Value)) >= 1000)
                    {
                        return FrequencyUnit[2];
                    }
                    else
                    {
                        return FrequencyUnit[3];
                    }
                }
                else if (_Value is UInt64)
                {
                    if (Convert.ToUInt64(_Value) >= 1000000000)
                    {
                        return FrequencyUnit[1];
                    }
                    else if (Convert.ToUInt64(_Value) >= 1000000)
                    {
                        return FrequencyUnit[2];
                    }
                    else
                    {
                        return FrequencyUnit[3];
                    }
                }
                else
                {
                    if (Convert.ToDouble(_Value) >= 1e9)
                    {
                        return FrequencyUnit[0];
                    }
                    else if (Convert.ToDouble(_Value) >= 1e6)
                    {
                        return FrequencyUnit[1];
                    }
                    else if (Convert.ToDouble(_Value) >= 1e3)
                    {
                        return FrequencyUnit[2];
                    }
                    else
                    {
                        return FrequencyUnit[3];
                    }
                }
            }
            else if (_UnitType == SecondFunctionButtonInfo.Unit.Time)
            {
                // Time values are read as unsigned, so a negative time throws OverflowException
                // from Convert.ToUInt64. Example: 2500000 gives "s".
                if (Convert.ToUInt64(_Value) >= 1000000)
                {
                    return TimeUnit[0];
                }
                else if (Convert.ToUInt64(_Value) >= 1000)
                {
                    return TimeUnit[1];
                }
                else
                {
                    return TimeUnit[2];
                }
            }
            else if (_UnitType == SecondFunctionButtonInfo.Unit.Amplitude)
            {
                return AmplitudeUnit[0];
            }
            else if (_UnitType == SecondFunctionButtonInfo.Unit.Gain)
            {
                return GainUnit[0];
            }
            else if (_UnitType == SecondFunctionButtonInfo.Unit.AntennaFactor)
            {
                return AntennaFactorUnit[0];
            }
            else if (_UnitType == SecondFunctionButtonInfo.Unit.AntennaGain)
            {
                return AntennaGainUnit[0];
            }

            // Any unit type not listed above returns an empty unit, which Return_Button_Text
            // formats without scaling.
            return string.Empty;
        }

        /// <summary>
        /// 回傳單位對應的除數
        /// </summary>
        /// <param name="_unit"></param>
        /// <returns></returns>
        public static double ReturnDivNew(string _unit)
        {
            // Mapping is "MHz" to 1e9, "KHz" to 1e6 and "Hz" to 1e3. "GHz" and any other string
            // give 1. A null _unit throws NullReferenceException from Equals.
            if (_unit.Equals(UnitConversion.FrequencyUnit[1]))
            {
                return Convert.ToDouble(1E+9);
            }
            else if(_unit.Equals(UnitConversion.FrequencyUnit[2]))
            {
                return Convert.ToDouble(1E+6);
            }
            else if (_unit.Equals(UnitConversion.FrequencyUnit[3]))
            {
                return Convert.ToDouble(1E+3);
            }
            else
            {
                return Convert.ToDouble(1);
            } 
        }

        /// <summary>
        /// 回傳適合的顯示單位
        /// </summary>
        /// <param name="_Value"></param>
        /// <param name="_UnitType"></param>
        /// <returns></returns>
        public static string ReturnPerfertUnit(SecondFunctionButtonInfo.Unit _UnitType, Object _Value)
        {
            if (_UnitType == SecondFunctionButtonInfo.Unit.Frequency)
            {
                // Thresholds step by 1000: ≥1e9 gives GHz, ≥1e6 MHz, ≥1e3 KHz, otherwise Hz.
                // Example: an int 2400000 gives "MHz".
                if (_Value is int)
                {
                    if (Math.Abs(Convert.ToInt32(_Value)) >= 1000000000)
                    {
                        return FrequencyUnit[0];
                    }
                    else if (Math.Abs(Convert.ToInt32(_Value)) >= 1000000)
                    {
                        return FrequencyUnit[1];
                    }
                    else if (Math.Abs(Convert.ToInt32(_Value)) >= 1000)
                    {
                        return FrequencyUnit[2];
                    }
                    else
                    {
                        return FrequencyUnit[3];
                    }
                }
                else if (_Value is UInt64)
                {
                    if (Convert.ToUInt64(_Value) >= 1000000000)
                    {
                        return FrequencyUnit[0];
                    }
                    else if (Convert.ToUInt64(_Value) >= 1000000)
                    {
                        return FrequencyUnit[1];
                    }
                    else if (Convert.ToUInt64(_Value) >= 1000)
                    {
                        return FrequencyUnit[2];
                    }
                    else
                    {
                        return FrequencyUnit[3];
                    }
                }
                else
                {
                    // Covers double, uint, long and any other convertible type. Unlike the int
                    // branch, no absolute value is taken, so a negative double always yields "Hz".
                    if (Convert.ToDouble(_Value) >= 1e9)
                    {
                        return FrequencyUnit[0];
                    }
                    else if (Convert.ToDouble(_Value) >= 1e6)
                    {
                        return FrequencyUnit[1];
                    }
                    else if (Convert.ToDouble(_Value) >= 1e3)
                    {
                        return FrequencyUnit[2];
                    }
                    else
                    {
                        return FrequencyUnit[3];
                    }
                }
            }
            else if (_UnitType == SecondFunctionButtonInfo.Unit.Time)
            {
                // Time thresholds assume microseconds: ≥1000000 gives seconds, ≥1000 milliseconds,
                // otherwise microseconds. Negative values throw OverflowException.
                if (Convert.ToUInt64(_Value) >= 1000000)
                {
                    return TimeUnit[0];
                }
                else if (Convert.ToUInt64(_Value) >= 1000)
                {
                    return TimeUnit[1];
                }
                else
                {
                    return TimeUnit[2];
                }
            }
            else if (_UnitType == SecondFunctionButtonInfo.Unit.Amplitude)
            {
                return AmplitudeUnit[0];
            }
            else if (_UnitType == SecondFunctionButtonInfo.Unit.Gain)
            {
                return GainUnit[0];
            }
            else if (_UnitType == SecondFunctionButtonInfo.Unit.AntennaFactor)
            {
                return AntennaFactorUnit[0];
            }
            else if (_UnitType == SecondFunctionButtonInfo.Unit.AntennaGain)
            {
                return AntennaGainUnit[0];
            }
            
            return string.Empty;
        }
        #endregion 回傳適合的顯示單位

        #region 回傳特定單位的數值
        /// <summary>
        /// Divides a raw value (Hz or microseconds) into the given unit. Example: 2400000000 with
        /// "GHz" gives 2.4, and 1234567 with "s" gives 1.2346.
        /// </summary>
        public static double ReturnValueWithUnit(Object _Value, string _Unit)
        {
            if (_Unit == FrequencyUnit[0])
            {
                return ((Convert.ToDouble(_Value) / 1000) / 1000) / 1000;
            }
            else if (_Unit == FrequencyUnit[1])
            {
                return (Convert.ToDouble(_Value) / 1000) / 1000;
            }
            else if (_Unit == FrequencyUnit[2])
            {
                return Convert.ToDouble(_Value) / 1000;
            }
            else if (_Unit == FrequencyUnit[3])
            {
                return Convert.ToDouble(_Value);
            }
            else if (_Unit == TimeUnit[0])
            {
                // Only time results are rounded, to four decimals. Frequency results keep full
                // double precision.
                return Math.Round((Convert.ToDouble(_Value) / 1000) / 1000, 4);
            }
            else if (_Unit == TimeUnit[1])
            {
                return Math.Round(Convert.ToDouble(_Value) / 1000, 4);
            }
            else if (_Unit == TimeUnit[2])
            {
                return Math.Round(Convert.ToDouble(_Value), 4);
            }
            else
            {
                // double.MaxValue signals a unit string that matches no known frequency or time
                // unit.
                return double.MaxValue;
            }
        }
        #endregion 回傳特定單位的數值

        #region 輸入的數值依照單位換算 傳給SiggenFrmDLL.dll
        public static double ReturnValueWithoutUnit(double _Value, string _Unit)
        {
            // The inverse of ReturnValueWithUnit: typed input is turned back into Hz or
            // microseconds. For example, 2.5 with "ms" gives 2500 and 1.2 with "GHz" gives
            // 1200000000. Unknown units and "us" return the value unchanged.
            try
            {
                if (_Unit == FrequencyUnit[0])
                {
                    return (_Value * 1E+9);
                }
                else if (_Unit == FrequencyUnit[1])
                {
                    return (_Value * 1E+6);
                }
                else if (_Unit == FrequencyUnit[2])
                {
                    return (_Value * 1E+3);
                }
                else if (_Unit == FrequencyUnit[3])
                {
                    return Convert.ToDouble(_Value);
                }
                else if (_Unit == TimeUnit[0])
                {
                    return _Value * 1E+6;
                }
                else if (_Unit == TimeUnit[1])
                {
                    return _Value * 1E+3;
                }
                else if (_Unit == TimeUnit[2])
                {
                    return _Value;
                }
                else
                {
                    return _Value;
                }
            }
            catch
            {
                // Any exception returns ulong.MaxValue widened to double, about 1.8447e19.
                return ulong.MaxValue;
            }
        }
        #endregion 輸入的數值依照單位換算 傳給SiggenFrmDLL.dll

        /// <summary>
        /// 回傳適合單位換算
        /// </summary>
        /// <param name="_Value"></param>
        /// <param name="_Unit"></param>
        /// <returns></returns>
        public static double GetValueWithoutUnit(double _Value, string _Unit)
        {
            // Uses different bases from ReturnValueWithoutUnit. "GHz" multiplies by 1e12, "MHz" by
            // 1e9, "KHz" by 1e6 and "Hz" by 1000. Time goes to seconds: 2.5 "ms" gives 0.0025 and
            // 500 "us" gives 0.0005. Any other unit returns the value unchanged.
            try
            {
                if (_Unit == FrequencyUnit[0])
                {
                    return (Convert.ToDouble(_Value) * 1E+12);
                }
                else if (_Unit == FrequencyUnit[1])
                {
                    return (Convert.ToDouble(_Value) * 1E+9);
                }
                else if (_Unit == FrequencyUnit[2])
                {
                    return (Convert.ToDouble(_Value) * 1E+6);
                }
                else if (_Unit == FrequencyUnit[3])
                {
                    return (Convert.ToDouble(_Value) * 1000);
                }
                else if (_Unit == TimeUnit[0])
                {
                    return Convert.ToDouble(_Value);
                }
                else if (_Unit == TimeUnit[1])
                {
                    return Convert.ToDouble(_Value) / 1000;
                }
                else if (_Unit == TimeUnit[2])
                {
                    return Convert.ToDouble(_Value) / 1E+6;
                }
                else
                {
                    return Convert.ToDouble(_Value);
                }
            }
            catch
            {
                // As in ReturnValueWithoutUnit, an exception returns ulong.MaxValue converted to
                // double.
                return ulong.MaxValue;
            }
        }
    }
}
