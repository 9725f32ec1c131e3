using Common;
using DongleParameter;
using SpectrumAnalyzer;
using System;
using System.IO;
using TeeChart;

namespace SpectrumAnalyzer.LimitLine
{
    /// <summary>
    /// Limit Line Object
    /// </summary>
    public class LimitLineInfo
    {
        #region Common Of Limit Line
        /// <summary>
        /// Limit Line for Spectrum, True: Enable Limit Line; False: Disable Limit Line
        /// </summary>
        public Boolean Enable;
        /// <summary>
        /// Fail then Alarm Sound
        /// </summary>
        public Boolean AlarmSound;
        /// <summary>
        /// Fail then Stop meas Spectrum
        /// </summary>
        public Boolean AutoStop;
        /// <summary>
        /// Detector Mode: 0: Above Lower Limit; 1: Below Upper Limit; 2: Above Lower Limit And Below Upper Limit  
        /// </summary>
        public Int32 DetectorMode;
        #endregion

        #region Limit Line Of Low and High Limit
        /// <summary>
        /// Enable upper limit line.
        /// </summary>
        public Boolean LimitLineUpperLimitEnable;
        /// <summary>
        /// Original limit line values
        /// </summary>
        public Double[] LimitLineUpperLimitSourceArray;
        /// <summary>
        /// Destination limit line values
        /// </summary>
        public Double[] LimitLineUpperLimitDestinationArray;
        /// <summary>
        /// Enable lower limit line
        /// </summary>
        public Boolean LimitLineLowerLimitEnable;
        /// <summary>
        /// Original limit line values
        /// </summary>
        public Double[] LimitLineLowerLimitSourceArray;
        /// <summary>
        /// Destination limit line values
        /// </summary>
        public Double[] LimitLineLowerLimitDestinationArray;
        #endregion


        /// <summary>
        /// The source and destination arrays stay null until a file is loaded; IsLimitLineValid
        /// treats null as not ready.
        /// </summary>
        public LimitLineInfo()
        {
            Enable = false;
            DetectorMode = 0;
            AlarmSound = false;
            AutoStop = false;

            LimitLineUpperLimitEnable = false;
            LimitLineLowerLimitEnable = false;
        }
    }
    //****************************
    // Function of Limit Line
    //****************************
    /// <summary>
    /// Function of Limit Line
    /// </summary>
    public class LimitLineFunction
    {
        #region Field
        /// <summary>
        /// Limit Line of Spectrum
        /// </summary>
        public static LimitLineInfo LimitLines = new LimitLineInfo();

        /// <summary>
        /// Detected mode of limit line  
        /// </summary>
        public static readonly String[] LimitLineDetectorMode = new String[] { ">low limit", "< up limit", "up and low" };
        /// <summary>
        /// Text to alarm when limit line fail
        /// </summary>
        public static readonly String LimitLineAlarmText = "Limit Line: Fail!!!";
        #endregion
        /// <summary>
        /// Limit Line Type 
        /// </summary>
        public enum LimitLineType { UpperLimit = 0, LowerLimit };

        #region Make Limit Line - By File
        /// <summary>
        /// Make and convert the limit line destination array depend on.
        ///    1. _FilePath:   the path of file
        ///    2. _StartPos
        ///    3. _EndPos
        ///    4. _TotalPoints
        /// </summary>
        /// <param name="_FilePath"></param>
        /// <param name="_LimitLineSourceArray"></param>
        /// <param name="_LimitLineDestinationArray"></param>
        /// <param name="_StartPos"></param>
        /// <param name="_EndPos"></param>
        /// <param name="_TotalPoints"></param>
        /// <returns></returns>
        public static Boolean Make_LimitLine_Array_From_File(String _FilePath, ref Double[] _LimitLineSourceArray, ref Double[] _LimitLineDestinationArray, Int32 _StartPos, Int32 _EndPos, Int32 _TotalPoints)
        {

            // The destination is rebuilt only when the whole file parses. On a format error both
            // ref arrays keep their contents and false is returned. A missing file throws from
            // StreamReader instead.
            if (Read_LimitLineArray_From_File(_FilePath, ref _LimitLineSourceArray))
            {
                Convert_LimitLine_Array(_LimitLineSourceArray, ref _LimitLineDestinationArray, _StartPos, _EndPos, _TotalPoints);
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Read limit line array from the file.
        /// </summary>
        /// <param name="_FilePath"></param>
        /// <param name="_LimitLineArray"></param>
        /// <returns></returns>
        static Boolean Read_LimitLineArray_From_File(String _FilePath, ref Double[] _LimitLineArray)
        {
            // Two passes: the first checks every line and counts them, the second parses. Nothing
            // is allocated unless the whole file passes.
            Boolean _decideRightFormat = true;
            Int32 _countOfLineArray = 0;
            Int32 _lineOfLineArray = 0;


            #region 讀檔
            StreamReader _fileStreamReader = new StreamReader(_FilePath);

            do
            {
                String _fileValues = _fileStreamReader.ReadLine();
                _countOfLineArray++;

                #region 格式判斷
                // An empty file or any blank line rejects the whole file.
                if (!String.IsNullOrEmpty(_fileValues))
                {
                    // A trailing comma marks the comma layout. The comma is stripped and the
                    // remaining commas are treated as decimal points for the check, e.g. "-30,5,"
                    // is checked as "-30.5".
                    if (_fileValues.Substring(_fileValues.Length - 1, 1) == ",")
                    {
                        String _newFileValues = _fileValues.Substring(0, _fileValues.Length - 1);
                        _newFileValues = _newFileValues.Replace(",", ".");
                        if (!Function.IsNumber(_newFileValues)) _decideRightFormat = false;//格式偵測
                    }
                    else
                    {
                        // One line without a trailing comma switches the whole file to one value
                        // per line for the second pass; the flag is never reset.
                        _lineOfLineArray = 1;
                        if (!Function.IsNumber(_fileValues)) _decideRightFormat = false;//格式偵測
                    }
                }
                else
                {
                    _decideRightFormat = false;//格式偵測
                }
                #endregion
            } while (!_fileStreamReader.EndOfStream);

            _fileStreamReader.Close();
            #endregion
            #region 若檔案讀取無誤
            if (_decideRightFormat)
            {
                // One array slot per line counted in the first pass.
                _LimitLineArray = new Double[_countOfLineArray];//初始化陣列
                _countOfLineArray = 0;//行數先歸0




                #region 讀取並寫入實際資料
                _fileStreamReader = new StreamReader(_FilePath);
                do
                {
                    String _fileValues = _fileStreamReader.ReadLine();

                    // The trailing comma is dropped here; in one-value-per-line mode the next line
                    // restores the full text.
                    String _newFileValues = _fileValues.Substring(0, _fileValues.Length - 1);

                    if (_lineOfLineArray == 1) _newFileValues = _fileValues;//格式為：每一行一個數據

                    if (System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == ",")
                    {
                        _newFileValues = _newFileValues.Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                    }
                    else if (System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == ".")
                    {
                        _newFileValues = _newFileValues.Replace(",", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                    }

                    _LimitLineArray[_countOfLineArray] = Convert.ToDouble(_newFileValues);
                    _countOfLineArray++;
                } while (!_fileStreamReader.EndOfStream);
                _fileStreamReader.Close();

                #endregion
            }
            #endregion

            return _decideRightFormat;

        }
        /// <summary>
        /// Convert limit line integration array function.
        ///     1. _StartPos
        ///     2. _EndPos
        ///     3. _TotalPoints
        /// </summary>
        /// <param name="_LimitLineSourceArray"></param>
        /// <param name="_LimitLineDestinationArray"></param>
        /// <param name="_StartPos"></param>
        /// <param name="_EndPos"></param>
        /// <param name="_TotalPoints"></param>
        static void Convert_LimitLine_Array(Double[] _LimitLineSourceArray, ref Double[] _LimitLineDestinationArray, Int32 _StartPos, Int32 _EndPos, Int32 _TotalPoints)
        {
            // A null source leaves the destination untouched.
            if (_LimitLineSourceArray != null)
            {
                Int32 _loop;
                // The destination spans the whole trace. With more than one source value, points
                // outside _StartPos.._EndPos stay 0.
                _LimitLineDestinationArray = new Double[_TotalPoints];//設定輸出長度

                #region 若傳入之Limit Line陣列長度為1，則直填滿CS之陣列值
                // A single value fills every point, ignoring _StartPos and _EndPos.
                if (_LimitLineSourceArray.Length == 1)
                {
                    for (_loop = _LimitLineDestinationArray.GetLowerBound(0); _loop < _LimitLineDestinationArray.GetLength(0); _loop++)
                    {
                        _LimitLineDestinationArray[_loop] = _LimitLineSourceArray[0];
                    }
                }
                #endregion
                else
                {

                    // Source intervals per destination point. E.g. 3 values over _StartPos 0 and
                    // _EndPos 100 give 0.02, so point 50 maps to source position 1.0.
                    Double _continuousDivisionBAandCS = Convert.ToDouble((_LimitLineSourceArray.Length - 1)) / (Convert.ToDouble(_EndPos - _StartPos));
                    #region 將Band Adjust之陣列轉換為CS另計之SR之陣列
                    for (_loop = 0; _loop < (_EndPos - _StartPos); _loop++)
                    {
                        // Linear interpolation between the two bracketing source values. The loop
                        // stops before _EndPos, so _tempBAValue + 1 stays inside the source.
                        int _tempBAValue = Convert.ToInt32(Math.Floor(Convert.ToDecimal(_continuousDivisionBAandCS * _loop)));
                        _LimitLineDestinationArray[_loop + _StartPos] = _LimitLineSourceArray[_tempBAValue] + (_LimitLineSourceArray[_tempBAValue + 1] - _LimitLineSourceArray[_tempBAValue]) * (_continuousDivisionBAandCS * _loop - _tempBAValue);
                    }
                    // The last point is pinned to the final source value; this needs _StartPos <
                    // _EndPos < _TotalPoints.
                    _LimitLineDestinationArray[_EndPos] = _LimitLineSourceArray[_LimitLineSourceArray.Length - 1];
                    #endregion
                }
            }
        }

        #endregion

        #region Algorithm
        /// <summary>
        /// Is limit line valid? we need have one of two limit lines input from user when enable
        ///    >=:  _LimitLine.DetectorMode = 0;
        ///    <=:  _LimitLine.DetectorMode = 1;
        ///    >= &&<=: _LimitLine.DetectorMode = 2
        ///         _LimitLine.LimitLineUpperLimitDestinationArray must to be not null 
        ///         _LimitLine.LimitLineLowerLimitDestinationArray must to be not null
        ///        
        /// </summary>
        /// <param name="_LimitLine"></param>
        /// <returns></returns>
        public static Boolean IsLimitLineValid(LimitLineInfo _LimitLine)
        {
            // Only the lines the chosen detector uses must be enabled and loaded, and mode 2 needs
            // both. Any other DetectorMode, or Enable false, gives false.
            if (_LimitLine.Enable)
            {
                if (_LimitLine.DetectorMode == 0)
                {
                    if (_LimitLine.LimitLineLowerLimitEnable && _LimitLine.LimitLineLowerLimitDestinationArray != null)
                    {
                        return true;
                    }
                }
                else if (_LimitLine.DetectorMode == 1)
                {
                    if (_LimitLine.LimitLineUpperLimitEnable && _LimitLine.LimitLineUpperLimitDestinationArray != null)
                    {
                        return true;
                    }

                }
                else if (_LimitLine.DetectorMode == 2)
                {
                    if (_LimitLine.LimitLineUpperLimitEnable && _LimitLine.LimitLineUpperLimitDestinationArray != null)
                    {
                        if (_LimitLine.LimitLineLowerLimitEnable && _LimitLine.LimitLineLowerLimitDestinationArray != null)
                        {
                            return true;
                        }
                    }
                }

            }
            return false;
        }
        /// <summary>
        /// Draw limit line
        /// </summary>
        /// <param name="_Series"></param>
        /// <param name="_LimitLine"></param>
        /// <param name="_LimitLineType"></param>
        public static void Redraw_LimitLine(ISeries _Series, LimitLineInfo _LimitLine, LimitLineType _LimitLineType)
        {
            // The whole destination array is passed to the series; a null array draws nothing.
            if (_LimitLineType == LimitLineType.UpperLimit)
            {
                if (_LimitLine.LimitLineUpperLimitDestinationArray != null)
                {
                    _Series.AddArray(_LimitLine.LimitLineUpperLimitDestinationArray.Length, _LimitLine.LimitLineUpperLimitDestinationArray, System.Reflection.Missing.Value);
                }
            }else if (_LimitLineType == LimitLineType.LowerLimit)
            {
                if (_LimitLine.LimitLineLowerLimitDestinationArray != null)
                {
                    _Series.AddArray(_LimitLine.LimitLineLowerLimitDestinationArray.Length, _LimitLine.LimitLineLowerLimitDestinationArray, System.Reflection.Missing.Value);
                }
            }
        }

        /// <summary>
        /// Rebuilds each loaded limit line over the new number of points, as a file load does, and
        /// redraws the upper and lower series.
        /// </summary>
        public static void Update_LimitLine(LimitLineInfo _LimitLine, UInt32 _DestinationArrayLength, ISeries _UpperLimitSeries, ISeries _LowerLimitSeries)
        {
            Int32 _points = Convert.ToInt32(_DestinationArrayLength);
            Convert_LimitLine_Array(_LimitLine.LimitLineUpperLimitSourceArray, ref _LimitLine.LimitLineUpperLimitDestinationArray, 0, _points - 1, _points);
            Convert_LimitLine_Array(_LimitLine.LimitLineLowerLimitSourceArray, ref _LimitLine.LimitLineLowerLimitDestinationArray, 0, _points - 1, _points);
            Redraw_LimitLine(_UpperLimitSeries, _LimitLine, LimitLineType.UpperLimit);
            Redraw_LimitLine(_LowerLimitSeries, _LimitLine, LimitLineType.LowerLimit);
        }
        #endregion

    }
}
