/*
 * Turns DORMEVAN2012 sweep settings into a consistent frequency plan, amplitude list and RBW
 * choice, and checks whether a stored parameter set is usable. The three serial-number characters
 * after the first two pick a band table. Calculate_Frequency derives start, step, span, stop and
 * center from whichever inputs are given, then Match_Frequency_Band moves the window off band
 * edges. Make_Amplitude_Array and Return_Amplitude_Value apply the same 10-unit ladder and
 * compensations, one as a list and one for a single index. IsParameterValid runs these on local
 * copies and rejects the set when the plan would move the start or alter the step.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DongleParameter
{
    class DORMEVAN2012
    {
        /// <summary>
        /// Index 0 is the normal point count and index 1 the fast-scan count; IsFastScan,
        /// Return_Points and IsParameterValid accept only these two.
        /// </summary>
        public static readonly UInt32[] ScanningPoints = new UInt32[] { 501, 251 };

        /// <summary>
        /// Band tables are in the units of the scaled start (StartFrequency times 10) and ascend;
        /// Match_Frequency_Band treats the first and last entries as outer limits and the others as
        /// inner boundaries.
        /// </summary>
        public static readonly UInt64[] BandOf12GHz = new UInt64[] { 4900000000, 11100000000, 14400000000 };
        public static readonly UInt64[] BandOf8GHz = new UInt64[] { 0, 5000000000, 8150000000 };
        public static readonly UInt64[] BandOf6GHz = new UInt64[] { 0, 5000000000, 6150000000 };
        public static readonly UInt64[] BandOf5GHz = new UInt64[] { 0, 5350000000 };
        public static readonly UInt64[] BandOf4GHz = new UInt64[] { 0, 4150000000 };

        public static readonly UInt32[] Span = new UInt32[] { 0, 1000000000 };
        /// <summary>
        /// Only an index into these strings is stored; IsParameterValid rejects indices at or past
        /// their length, and RBW index 0 makes Return_RBW_Index choose from the step.
        /// </summary>
        public static readonly string[] ResolutionBandWidth = new string[] { "Auto", " 50 kHz", "100 kHz", "200 kHz", "500 kHz" };
        public static readonly string[] SweepTime = new string[] { "x1", "x1.5", "x2", "x4", "x8", "x16", "x32" };
        public static readonly string[] ParameterTableDescription = new string[] { "StartFrequence", "Step", "Points", "Amplitude", "RBW", "SweepTime",
                                                                            "AmplitudeUnit", "AntennaFactor", "ExternalAttenuator", "Power", "DensityEscapeFactorCoefficientIndex" };

        /// <summary>
        /// Shared mutable lists that Adjust_Amplitude_Index and Return_Amplitude_Value read
        /// directly, so their results depend on what was last stored here.
        /// </summary>
        public static List<UInt64> FrequencyBand = new List<UInt64>();
        public static List<Double> AmplitudeArray = new List<Double>();

        #region 根据序列号获得设备支持频率值
        /// <summary>
        /// Picks a table by the characters at positions 2 to 4 of the serial; a serial shorter than
        /// five characters makes Substring throw, and an unmatched code gives an empty list, while
        /// Make_Amplitude_Array needs at least two entries.
        /// </summary>
        public static List<UInt64> Frequency_Band_Initialize(string _SerialNumber)
        {
            List<UInt64> Frequency_Band = new List<UInt64>();
            Frequency_Band.Clear();

            if (_SerialNumber.Substring(2, 3) == "418")
            {
                for (int i = DORMEVAN2012.BandOf4GHz.GetLowerBound(0); i < DORMEVAN2012.BandOf4GHz.Length; i++)
                {
                    Frequency_Band.Add(DORMEVAN2012.BandOf4GHz[i]);
                }
            }
            else if (_SerialNumber.Substring(2, 3) == "518")
            {
                for (int i = DORMEVAN2012.BandOf5GHz.GetLowerBound(0); i < DORMEVAN2012.BandOf5GHz.Length; i++)
                {
                    Frequency_Band.Add(DORMEVAN2012.BandOf5GHz[i]);
                }
            }
            else if (_SerialNumber.Substring(2, 3) == "618")
            {
                for (int i = DORMEVAN2012.BandOf6GHz.GetLowerBound(0); i < DORMEVAN2012.BandOf6GHz.Length; i++)
                {
                    Frequency_Band.Add(DORMEVAN2012.BandOf6GHz[i]);
                }
            }
            else if (_SerialNumber.Substring(2, 3) == "818")
            {
                for (int i = DORMEVAN2012.BandOf8GHz.GetLowerBound(0); i < DORMEVAN2012.BandOf8GHz.Length; i++)
                {
                    Frequency_Band.Add(DORMEVAN2012.BandOf8GHz[i]);
                }
            }
            else if (_SerialNumber.Substring(2, 3) == "218")
            {
                for (int i = DORMEVAN2012.BandOf12GHz.GetLowerBound(0); i < DORMEVAN2012.BandOf12GHz.Length; i++)
                {
                    Frequency_Band.Add(DORMEVAN2012.BandOf12GHz[i]);
                }
            }

            return Frequency_Band;
        }
        #endregion

        #region 根据Key和设备序列号设置参数默认值
        /// <summary>
        /// Acts only when a device record is given: it attaches it and sets density index 1, Run
        /// true and scan mode 0, leaving every other field as it was.
        /// </summary>
        public static void Set_Default_Value(ref DongleParameter.DORMEVANDongleInfo _DORMEVANDongle, DeviceManagement.USBDongleInfo _USBDongle)
        {
            if (_USBDongle != null)
            {
                _DORMEVANDongle.USBDongleInfo = _USBDongle;
                
                _DORMEVANDongle.DORMEVAN2012Para.DensityEscapeFactorCoefficientIndex = 1;
                _DORMEVANDongle.DORMEVAN2012Para.Run = true;
                _DORMEVANDongle.DORMEVAN2012Para.ScanMode = 0;
            }
        }
        #endregion

        #region 匹配频带
        /// <summary>
        /// Slides the start-stop window, keeping its span, when it straddles a boundary, lies
        /// wholly below the first entry or wholly above the last. At the first entry the start
        /// snaps to it, at the last the stop does, and at an inner boundary the window moves to the
        /// side holding more of it. Example, 6 GHz table: 4.9e9 to 5.3e9 crosses 5e9 with 1e8 below
        /// and 3e8 above, so it becomes 5.0e9 to 5.4e9.
        /// </summary>
        private static void Match_Frequency_Band(ref UInt64 _StartFrequency, ref UInt64 _StopFrequency, List<UInt64> _FrequencyBand)
        {
            UInt64 Span_Frequency = _StopFrequency - _StartFrequency;

            // Each boundary is tested against the window as already moved, so a shift at one
            // boundary changes the tests at the next.
            for (int i = 0; i < _FrequencyBand.Count; i++)
            {
                if ((_StartFrequency < _FrequencyBand[i]) && (_StopFrequency > _FrequencyBand[i])
                    || ((i == 0) && (_StartFrequency < _FrequencyBand[i]) && (_StopFrequency < _FrequencyBand[i]))
                    || ((i == (_FrequencyBand.Count - 1)) && (_StartFrequency > _FrequencyBand[i]) && (_StopFrequency > _FrequencyBand[i])))
                {
                    if (i == 0)
                    {
                        _StartFrequency = _FrequencyBand[i];
                        _StopFrequency = _StartFrequency + Span_Frequency;
                    }
                    else if (i == (_FrequencyBand.Count - 1))
                    {
                        _StopFrequency = _FrequencyBand[i];
                        _StartFrequency = _StopFrequency - Span_Frequency;
                    }
                    else
                    {
                        if ((_FrequencyBand[i] - _StartFrequency) > (_StopFrequency - _FrequencyBand[i]))
                        {
                            _StopFrequency = _FrequencyBand[i];
                            _StartFrequency = _StopFrequency - Span_Frequency;
                        }
                        else
                        {
                            _StartFrequency = _FrequencyBand[i];
                            _StopFrequency = _StartFrequency + Span_Frequency;
                        }
                    }
                }
            }
        }
        #endregion

        #region 根据起始频率计算中心频率
        /// <summary>
        /// Odd counts add (Points − 1)/2 steps, e.g. 501 points at step 1000 gives start + 250000;
        /// even counts add Points/2 steps, e.g. 4 points at step 10 gives start + 20.
        /// </summary>
        private static UInt64 Calculate_Center_Frequency(UInt64 _StartFrequency, UInt64 _StepFrequency, UInt32 _Points)
        {
            UInt64 Center_Frequency = 0;

            if ((_Points % 2) == 1)
            {
                Center_Frequency = _StartFrequency + (_StepFrequency * (_Points - 1) / 2);
            }
            else
            {
                Center_Frequency = _StartFrequency + (_StepFrequency * _Points / 2);
            }

            return Center_Frequency;
        }
        #endregion

        #region 根据中心频率计算起始频率
        /// <summary>
        /// Same odd and even offsets as Calculate_Center_Frequency, subtracted; when the center
        /// does not exceed the offset the start is set to 0, since unsigned subtraction would wrap.
        /// </summary>
        private static UInt64 Calculate_Start_Frequency(UInt64 _CenterFrequency, UInt64 _StepFrequency, UInt32 _Points)
        {
            UInt64 Start_Frequency = 0;

            if ((_Points % 2) == 1)
            {
                if (_CenterFrequency > (_StepFrequency * (_Points - 1) / 2))
                {
                    Start_Frequency = _CenterFrequency - (_StepFrequency * (_Points - 1) / 2);
                }
                else
                {
                    Start_Frequency = 0;
                }
            }
            else
            {
                if (_CenterFrequency > (_StepFrequency * _Points / 2))
                {
                    Start_Frequency = _CenterFrequency - (_StepFrequency * _Points / 2);
                }
                else
                {
                    Start_Frequency = 0;
                }
            }

            return Start_Frequency;
        }
        #endregion

        #region 计算Span
        private static UInt64 Calculate_Span_Frequency(UInt64 _StartFrequency, UInt64 _StopFrequency)
        {
            UInt64 Span_Frequency = _StopFrequency - _StartFrequency;

            if (Span_Frequency < DORMEVAN2012.Span[0])
            {
                Span_Frequency = DORMEVAN2012.Span[0];
            }
            else if (Span_Frequency > DORMEVAN2012.Span[1])
            {
                Span_Frequency = DORMEVAN2012.Span[1];
            }

            return Span_Frequency;
        }
        #endregion

        #region 计算起始频率、终止频率、步进、中心频率、Span单点数
        /// <summary>
        /// Updates the plan in place. Span equal to UInt64.MaxValue, stop 0 and center 0 mean not
        /// given. With 3 or fewer points nothing changes.
        /// </summary>
        public static void Calculate_Frequency(ref UInt64 _StartFrequency, ref UInt64 _StopFrequency, ref UInt64 _CenterFrequency, ref UInt64 _SpanFrequency, ref UInt64 _StepFrequency, ref UInt32 _Points, List<UInt64> _FrequencyBand)
        {
            if (_Points > 3)
            {
                // A given span sets the step; a missing center is first fixed from the start with
                // the old step, so the new span is laid out around it.
                if (_SpanFrequency != UInt64.MaxValue)
                {                   
                    if (_CenterFrequency == 0)
                    {
                        _CenterFrequency = Calculate_Center_Frequency(_StartFrequency, _StepFrequency, _Points);
                    }

                    _StepFrequency = _SpanFrequency / (_Points - 1);
                }

                // A given stop wins: the stop−start span, capped at 1000000000, sets the step.
                if (_StopFrequency != 0)
                {
                    _SpanFrequency = Calculate_Span_Frequency(_StartFrequency, _StopFrequency);

                    _StepFrequency = _SpanFrequency / (_Points - 1);
                }

                // Rebuilds the span from the integer step as an exact multiple: span 1001 over 251
                // points gives step 4 and span 1000.
                _SpanFrequency = _StepFrequency * (_Points - 1);

                if (_CenterFrequency == 0)
                {
                    _CenterFrequency = Calculate_Center_Frequency(_StartFrequency, _StepFrequency, _Points);
                }
                else
                {
                    _StartFrequency = Calculate_Start_Frequency(_CenterFrequency, _StepFrequency, _Points);
                }

                _StopFrequency = _StartFrequency + _SpanFrequency;

                // The band fit can move start and stop, so the center is recomputed from the final
                // start.
                Match_Frequency_Band(ref _StartFrequency, ref _StopFrequency, _FrequencyBand);
                _CenterFrequency = Calculate_Center_Frequency(_StartFrequency, _StepFrequency, _Points);
            }
        }
        #endregion

        #region 创建幅度列表
        /// <summary>
        /// Builds amplitude levels in steps of 10: −50 to −20 for serial code 218, otherwise −60 to
        /// 0, cut to −60 to −20 with the attenuator on and start at or above band[1]/10. Each level
        /// adds the unit offset, 30 for the attenuator and 20 for such a start. Example: non-218,
        /// attenuator on, high start: −60…−20 become −10…30 plus the offset.
        /// </summary>
        public static List<double> Make_Amplitude_Array(DongleParameter.DORMEVANDongleInfo _DORMEVANDongle, List<UInt64> _FrequencyBand)
        {
            int Attenuator_Compensation_Value = 0;
            if (_DORMEVANDongle.DORMEVAN2012Para.ExternalAttenuator)
            {
                Attenuator_Compensation_Value = 30;
            }

            int Low_Frequency_Compensation_Value = 0;
            // StartFrequency is unscaled here, so the band value is divided by 10 to match it.
            if (_DORMEVANDongle.DORMEVAN2012Para.StartFrequency >= _FrequencyBand[1] / 10)
            {
                Low_Frequency_Compensation_Value = 20;
            }

            double Amplitude_Unit_Converted_Value = Unit.UnitConversion.Amplitude_Unit_Conversion(_DORMEVANDongle.DORMEVAN2012Para.AmplitudeUnitIndex,
                                                                                    _DORMEVANDongle.DORMEVAN2012Para.AntennaFactor);

            int Amplitude_dBm_Value_Min = 0;
            int Amplitude_dBm_Value_Max = 0;
            if (_DORMEVANDongle.USBDongleInfo.SerialNumber.Substring(2, 3) == "218")
            {
                Amplitude_dBm_Value_Min = -50;
                Amplitude_dBm_Value_Max = -20;
            }
            else
            {
                Amplitude_dBm_Value_Min = -60;
                Amplitude_dBm_Value_Max = 0;
                if (_DORMEVANDongle.DORMEVAN2012Para.ExternalAttenuator)
                {
                    if (_DORMEVANDongle.DORMEVAN2012Para.StartFrequency >= _FrequencyBand[1] / 10)
                    {
                        Amplitude_dBm_Value_Max = -20;
                    }
                }
            }

            List<double> Amplitude = new List<double>();
            for (int i = Amplitude_dBm_Value_Min; i <= Amplitude_dBm_Value_Max; i = i + 10)
            {
                Amplitude.Add(i + Amplitude_Unit_Converted_Value + Attenuator_Compensation_Value + Low_Frequency_Compensation_Value);
            }

            return Amplitude;
        }
        #endregion

        #region                 
        /// <summary>
        /// Clamps the stored index to the last entry of the shared AmplitudeArray; with an empty
        /// list it becomes −1.
        /// </summary>
        public static void Adjust_Amplitude_Index(ref DongleParameter.DORMEVANDongleInfo _DORMEVANDongle)
        {
            if (DORMEVAN2012.AmplitudeArray.Count <= _DORMEVANDongle.DORMEVAN2012Para.Amplitude)
            {
                _DORMEVANDongle.DORMEVAN2012Para.Amplitude = DORMEVAN2012.AmplitudeArray.Count - 1;
            }
        }
        #endregion

        #region 返回幅度实际值
        /// <summary>
        /// Level for the stored index without the unit offset: minimum plus index × 10 plus the
        /// same compensations. Example: non-218, index 3, attenuator on, high start: −60 + 30 + 30
        /// + 20 = 20. The 20 is skipped while the shared FrequencyBand is empty.
        /// </summary>
        public static Int32 Return_Amplitude_Value(DongleParameter.DORMEVANDongleInfo _DORMEVANDongle)
        {
            int Attenuator_Compensation_Value = 0;
            if (_DORMEVANDongle.DORMEVAN2012Para.ExternalAttenuator)
            {
                Attenuator_Compensation_Value = 30;
            }

            int Low_Frequency_Compensation_Value = 0;
            if (FrequencyBand.Count != 0)
            {
                if (_DORMEVANDongle.DORMEVAN2012Para.StartFrequency >= FrequencyBand[1] / 10)
                {
                    Low_Frequency_Compensation_Value = 20;
                }
            }

            int Amplitude_dBm_Value_Min = 0;
            if (_DORMEVANDongle.USBDongleInfo.SerialNumber.Substring(2, 3) == "218")
            {
                Amplitude_dBm_Value_Min = -50;
            }
            else
            {
                Amplitude_dBm_Value_Min = -60;
            }

            Int32 Amplitude_Value = Amplitude_dBm_Value_Min + _DORMEVANDongle.DORMEVAN2012Para.Amplitude * 10 + Attenuator_Compensation_Value + Low_Frequency_Compensation_Value;

            return Amplitude_Value;
        }
        #endregion

        #region 返回RBW
        /// <summary>
        /// Indices 1 to 4 map to fixed values, any other to 0. Without the real value only the
        /// leading digit is kept, scaled by 10 to the digit count minus one: 58035 gives 5 × 10^4 =
        /// 50000, 541666 gives 500000, 0 stays 0.
        /// </summary>
        public static UInt32 Return_RBW_Value(Int32 _Index, bool _bRealValue)
        {
            UInt32 RBW = 0;

            if (_Index == 1)
            {
                RBW = 58035;
            }
            else if (_Index == 2)
            {
                RBW = 101563;
            }
            else if (_Index == 3)
            {
                RBW = 203125;
            }
            else if (_Index == 4)
            {
                RBW = 541666;
            }

            if (_bRealValue)
            {
                return RBW;
            }
            else
            {
                string RBWString = Convert.ToString(RBW);
                return Convert.ToUInt32((Math.Pow(10, ((double)RBWString.Length - 1))) * Convert.ToUInt32(RBWString.Substring(0, 1)));
            }
        }
        #endregion

        #region 根据Span返回RBW Index
        /// <summary>
        /// With RBW 0 (Auto) the step chooses: up to 10000 gives 1, up to 20000 gives 2, up to
        /// 60000 gives 3, otherwise 4, including a step of 0. Any other stored index is returned
        /// unchecked.
        /// </summary>
        public static Int32 Return_RBW_Index(DongleParameter.DORMEVANDongleInfo _DORMEVANDongle)
        {
            UInt32 Span = 0;

            if (_DORMEVANDongle.DORMEVAN2012Para.ResolutionBandWidth == 0)
            {
                Span = _DORMEVANDongle.DORMEVAN2012Para.Step;

                if (Span > 0 && Span <= 10000)
                {
                    return 1;
                }
                else if (Span > 10000 && Span <= 20000)
                {
                    return 2;
                }
                else if (Span > 20000 && Span <= 60000)
                {
                    return 3;
                }
                else
                {
                    return 4;
                }
            }
            else
            {
                return (Int32)_DORMEVANDongle.DORMEVAN2012Para.ResolutionBandWidth;
            }
        }
        #endregion

        #region 
        /// <summary>
        /// Any count other than the normal one, invalid counts included, counts as fast.
        /// </summary>
        public static bool IsFastScan(UInt32 _Points)
        {
            if (_Points == DORMEVAN2012.ScanningPoints[0])
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion

        #region
        public static UInt32 Return_Points(bool _bFastScan)
        {
            if (_bFastScan)
            {
                return DORMEVAN2012.ScanningPoints[1];
            }
            else
            {
                return DORMEVAN2012.ScanningPoints[0];
            }
        }
        #endregion

        #region 检测TSA2012参数是否合法
        /// <summary>
        /// Returns false at the first failed check: table indices, a point count other than the two
        /// allowed, a plan Calculate_Frequency would change, or an amplitude index past the
        /// generated list.
        /// </summary>
        public static bool IsParameterValid(DongleParameter.DORMEVANDongleInfo _DORMEVANDongle)
        {
            if (_DORMEVANDongle.DORMEVAN2012Para.SweepTime >= DORMEVAN2012.SweepTime.Length)
            {
                return false;
            }

            if (_DORMEVANDongle.DORMEVAN2012Para.ResolutionBandWidth >= DORMEVAN2012.ResolutionBandWidth.Length)
            {
                return false;
            }

            if (_DORMEVANDongle.DORMEVAN2012Para.AmplitudeUnitIndex >= Unit.UnitConversion.AmplitudeUnit.Length)
            {
                return false;
            }

            if (_DORMEVANDongle.DORMEVAN2012Para.Points != DORMEVAN2012.ScanningPoints[0] && _DORMEVANDongle.DORMEVAN2012Para.Points != DORMEVAN2012.ScanningPoints[1])
            {
                return false;
            }

            List<UInt64> Frequency_Band = Frequency_Band_Initialize(_DORMEVANDongle.USBDongleInfo.SerialNumber);

            // Only start, step and points are given, so span becomes step × (points − 1) and the
            // window is fitted to the band.
            UInt64 StartFrequency = Convert.ToUInt64(_DORMEVANDongle.DORMEVAN2012Para.StartFrequency) * 10;
            UInt64 StopFrequency = 0;
            UInt64 CenterFrequency = 0;
            UInt64 SpanFrequency = UInt64.MaxValue;
            UInt64 StepFrequency = Convert.ToUInt64(_DORMEVANDongle.DORMEVAN2012Para.Step);
            UInt32 Points = _DORMEVANDongle.DORMEVAN2012Para.Points;

            Calculate_Frequency(ref StartFrequency, ref StopFrequency, ref CenterFrequency, ref SpanFrequency, ref StepFrequency, ref Points, Frequency_Band);
            // A changed start means the window crossed a band edge. Example, 4 GHz table: start
            // 4.14e9, step 100000, 251 points reach 4.165e9, past 4.15e9, so start moves to
            // 4.125e9 and the set fails.
            if ((StartFrequency != Convert.ToUInt64(_DORMEVANDongle.DORMEVAN2012Para.StartFrequency) * 10) ||
                (StepFrequency != Convert.ToUInt64(_DORMEVANDongle.DORMEVAN2012Para.Step)) ||
                (Points != _DORMEVANDongle.DORMEVAN2012Para.Points))
            {
                return false;
            }

            List<double> Amplitude = Make_Amplitude_Array(_DORMEVANDongle, Frequency_Band);
            // Checked against this freshly built list, not the shared AmplitudeArray.
            if (_DORMEVANDongle.DORMEVAN2012Para.Amplitude > Amplitude.Count - 1)
            {
                return false;
            }

            return true;
        }
        #endregion
    }
}
