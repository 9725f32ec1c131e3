/*
 * Static signal-processing routines for blocks of I/Q samples: a radix-2 FFT, a windowed
 * sinc-squared kernel, a direct FIR filter, phase rotation, EVM measurement against PSK/MSK
 * constellations, carrier-phase search, and AM/PM/FM demodulation. For digital modes, raw Int16
 * I/Q goes to Get_Phase_Of_Digital_Demodulation. It rotates the block by each whole degree in a
 * mode-dependent range and scores each rotation with Calculate_EVM_Minimum_Sum. The winning angle
 * has the same rotation formula as Make_IQ_Dephasing, whose double output can then be passed to
 * the public Calculate_EVM. Two pieces of state are shared: the static
 * CoefficientOfFMDemodulation, which scales FM output, and
 * DongleParameter.VSA2017.FFTCaculationPoints, which sets the length of the FFT kernel and the EVM
 * template.
 */
using System;
using System.Numerics;
using DongleParameter;
using DemodulationMode = DongleParameter.VSA2017.DemodulationMode;

namespace DSP {
    class VSA2017 {
        /// <summary>
        /// Low-pass kernel for Excute_FIR_Module. It has 51 taps, symmetric about index 25, which
        /// holds the peak of 0.1587301587. Because it is symmetric, the filter's correlation-style
        /// sum gives the same result as a true convolution.
        /// </summary>
        public static double[] AnalogDemodulationFIRCoefficient = new double[] { 0, 9.7619e-05, 0.0002865079, 0.0004698413, 0.0004460317, 0, -0.0009230159, -0.0020484127, -0.0027452381, -0.0022301587, 0, 0.0036753968, 0.0074960317, 0.0093595238, 0.0071698413, 0, -0.0108769841, -0.0216571429, -0.0267611111, -0.020631746, 0, 0.0342595238, 0.0765611111, 0.1177555556, 0.1477515873, 0.1587301587, 0.1477515873, 0.1177555556, 0.0765611111, 0.0342595238, 0, -0.020631746, -0.0267611111, -0.0216571429, -0.0108769841, 0, 0.0071698413, 0.0093595238, 0.0074960317, 0.0036753968, 0, -0.0022301587, -0.0027452381, -0.0020484127, -0.0009230159, 0, 0.0004460317, 0.0004698413, 0.0002865079, 9.7619e-05, 0 };
        /// <summary>
        /// Gain applied to every FM output sample. It is static and starts at 0, so FM demodulation
        /// returns all zeros until a caller sets it.
        /// </summary>
        public static double CoefficientOfFMDemodulation = 0;



        /// <summary>
        /// FFT運算式，使用在任意數之數列
        /// </summary>
        /// <param name="sourceData">傳入之複數陣列(一維陣列)</param>
        /// <param name="countN">傳入數列之樣本數(需為2^N ,N為任意自然數) </param>
        /// <returns>傳出複數陣列(一維陣列)</returns>
        public static Complex[] FFT_Formula(Complex[] sourceData, int countN)
        {
            // Number of butterfly stages, log2 of countN rounded to an int; for example, 1024
            // gives 10. countN must be a power of two, and sourceData must hold at least countN
            // entries, or the butterflies index past the data.
            int countM = Convert.ToInt32(Math.Log(countN, 2));//取得幾節

            Complex[] arrData_1 = new Complex[countN];
            Complex[] arrData_2 = new Complex[countN];
            // Clone gives the stages a working copy, so the caller's array is left unchanged.
            arrData_1 = (Complex[])sourceData.Clone();

            #region 建立查表資料
            // Twiddle table: entry k is e^(-j2πk/N) for k < N/2. For N = 8, entry 2 is e^(-jπ/2) =
            // -j. Every stage reads this one table with a stride.
            Complex[] _powerTable = new Complex[countN / 2];
            for (int _loop = 0; _loop < countN / 2; _loop++)
            {
                double _phase = (-1 * _loop * Math.PI * 2) / countN;
                _powerTable[_loop] = new Complex(Math.Cos(_phase), Math.Sin(_phase));
            }
            #endregion

            // Decimation-in-frequency passes. Stage s splits the data into 2^s sub-series of N/2^s
            // elements each. For N = 8: stage 0 has one block of 8 with half-size 4, stage 1 has
            // two blocks of 4, and stage 2 has four blocks of 2.
            for (int _loop = 0; _loop < countM; _loop++)
            {
                int _numberOfSubSeries = 1 << _loop;//取得子級數
                int _numberOfDataElementPerSubSeries = 1 << (countM - _loop);//取得每一子項中數據元素量
                for (int _subSeriesIndex = 0; _subSeriesIndex < _numberOfSubSeries; _subSeriesIndex++)
                {
                    int _subSeriesBeginPosition = _subSeriesIndex * _numberOfDataElementPerSubSeries;

                    for (int _loopDataElement = 0; _loopDataElement < _numberOfDataElementPerSubSeries / 2; _loopDataElement++)
                    {
                        #region New Formula
                        // Each butterfly pairs element k with element k + half in the same block.
                        // The sum goes to the upper slot with no twiddle.
                        arrData_2[_loopDataElement + _subSeriesBeginPosition] = arrData_1[_loopDataElement + _subSeriesBeginPosition] + arrData_1[_loopDataElement + _subSeriesBeginPosition + (_numberOfDataElementPerSubSeries / 2)];
                        // The difference is multiplied by twiddle k × 2^s. In later stages the
                        // blocks are shorter, so stepping by 2^s reads the matching
                        // e^(-j2πk/(block length)) from the full-length table. In the last stage
                        // the block length is 2 and k is 0, so the twiddle is 1.
                        arrData_2[_loopDataElement + _subSeriesBeginPosition + (_numberOfDataElementPerSubSeries / 2)] = (arrData_1[_loopDataElement + _subSeriesBeginPosition] - arrData_1[_loopDataElement + _subSeriesBeginPosition + (_numberOfDataElementPerSubSeries / 2)]) * _powerTable[_loopDataElement * _numberOfSubSeries];
                        #endregion
                    }
                }
                // Copies the stage output back as the next stage's input. If both names referred
                // to one array, the upper-slot write on the line above would overwrite a value
                // that the lower-slot difference still needs to read.
                arrData_1 = (Complex[])arrData_2.Clone();
            }
            #region 反排序
            // Decimation-in-frequency leaves the spectrum in bit-reversed order, so this loop
            // moves each element to the reversed index. With N = 8 (three bits), index 1 (001)
            // goes to 4 (100) and index 3 (011) goes to 6 (110). Reading from arrData_1 while
            // writing arrData_2 keeps the permutation from overwriting unread values.
            for (uint _loop = 0; _loop < countN; _loop++)
            {
                uint temp = 0;
                uint temp2 = _loop;
                // Reverses the lowest countM bits one at a time: it shifts the result left, takes
                // the lowest bit of the source, then shifts the source right.
                for (int tempCount = 0; tempCount < countM; tempCount++)
                {
                    temp <<= 1;
                    temp = temp | (temp2 & 1);
                    temp2 >>= 1;
                }
                arrData_2[temp] = arrData_1[_loop];
            }
            #endregion

            return arrData_2;
        }

        /// <summary>
        /// Builds a kernel of FFTCaculationPoints values: a window multiplied by a squared sinc.
        /// Both formulas use a fixed period of 1024 with the centre at 512, whatever
        /// FFTCaculationPoints is set to.
        /// </summary>
        public static double[] Make_FFT_FIR(double _factor) {
            double[] _hamming = new double[DongleParameter.VSA2017.FFTCaculationPoints];
            double[] _hammingTime = new double[DongleParameter.VSA2017.FFTCaculationPoints];
            double[] _sincTime = new double[DongleParameter.VSA2017.FFTCaculationPoints];
            double deltaF = 1;
            for (Int32 _loop = 0; _loop < _hamming.Length; _loop++) {

                // The 1e-12 offset keeps the sample at index 512 from producing 0/0 in the sinc
                // below. At 512 the offset survives double precision, so the argument is tiny but
                // nonzero and the sinc evaluates to about 1.
                _hamming[_loop] = deltaF * 1e-12 + _loop;
                // Four-term Blackman-Harris window with a period of 1024 samples. It is near zero
                // at index 0 and peaks near 1 at index 512.
                _hammingTime[_loop] = 0.35875 - 0.48829 * Math.Cos(2 * Math.PI * _hamming[_loop] / 1024) + 0.14128 * Math.Cos(2 * Math.PI * _hamming[_loop] * 2 / 1024) - 0.01168 * Math.Cos(2 * Math.PI * _hamming[_loop] * 3 / 1024);

                // Squared sinc centred on 512. _factor sets the width of the main lobe: zeros fall
                // where _factor·(n−512)/1024 is a nonzero integer. For example, _factor = 4 puts a
                // zero every 256 samples from the centre. A negative lobe becomes positive once
                // squared.
                _sincTime[_loop] = Math.Sin(_factor * Math.PI * (_hamming[_loop] - 512) / 1024) / (_factor * Math.PI * (_hamming[_loop] - 512) / 1024) * (Math.Sin(_factor * Math.PI * (_hamming[_loop] - 512) / 1024) / (_factor * Math.PI * (_hamming[_loop] - 512) / 1024));

                // Reuses the index array to hold the final product of window and sinc, which is
                // returned.
                _hamming[_loop] = _hammingTime[_loop] * _sincTime[_loop];
            }

            return _hamming;
        }


        /// <summary>
        /// 將Int16型態之I/Q資料。轉換為複數型態
        /// </summary>
        /// <param name="_iPoint"></param>
        /// <param name="_qPoint"></param>
        /// <param name="_dataLength"></param>
        /// <returns></returns>
        private static Complex[] Make_IQ_Complex(Int16[] _iPoint, Int16[] _qPoint, int _dataLength)
        {
            Complex[] _iqComplex = new Complex[_dataLength];

            #region 將資料寫入IComplex
            for (int _loop = 0; _loop < _dataLength; _loop++)
            {
                _iqComplex[_loop] = new Complex(Convert.ToDouble(_iPoint[_loop]), Convert.ToDouble(_qPoint[_loop]));
            }
            #endregion
            return _iqComplex;
        }
        /// <summary>
        /// 將Double型態之I/Q資料。轉換為複數型態
        /// </summary>
        /// <param name="_iPoint"></param>
        /// <param name="_qPoint"></param>
        /// <param name="_dataLength"></param>
        /// <returns></returns>
        private static Complex[] Make_IQ_Complex(double[] _iPoint, double[] _qPoint, int _dataLength)
        {
            // Same pairing as the Int16 overload, for double inputs that have already been rotated
            // or filtered.
            Complex[] _iqComplex = new Complex[_dataLength];

            #region 將資料寫入IComplex
            for (int _loop = 0; _loop < _dataLength; _loop++)
            {
                _iqComplex[_loop] = new Complex(_iPoint[_loop], _qPoint[_loop]);
            }
            #endregion
            return _iqComplex;
        }

        /// <summary>
        /// 拿到全數之均方根(Amplitude)之平均值
        /// </summary>
        /// <param name="_iqComplex"></param>
        /// <returns></returns>
        private static double Get_Amplitude_Average(Complex[] _iqComplex)
        {
            double _amplitudeAverage = 0;//結果
            #region 取得Amplitude平均值
            // Mean magnitude over the whole array. An empty array gives 0/0, which is NaN.
            for (int _loop = _iqComplex.GetLowerBound(0); _loop < _iqComplex.Length; _loop++)
            {
                _amplitudeAverage += _iqComplex[_loop].Magnitude;//取得所有Amplitude加總
            }
            _amplitudeAverage /= _iqComplex.Length;
            #endregion
            return _amplitudeAverage;
        }

        /// <summary>
        /// 取得全數之均方根(Amplitude)之最大值
        /// </summary>
        /// <param name="_iqComplex"></param>
        /// <returns></returns>
        private static double Get_Amplitude_Max(Complex[] _iqComplex)
        {
            // Starting at double.MinValue means an empty array returns double.MinValue. Otherwise
            // the result is the largest magnitude, which is never negative.
            double _amplitudeMax = double.MinValue;
            #region 取得Amplitude最大值
            for (int _loop = _iqComplex.GetLowerBound(0); _loop < _iqComplex.Length; _loop++)
            {
                if (_amplitudeMax < _iqComplex[_loop].Magnitude) _amplitudeMax = _iqComplex[_loop].Magnitude;
            }
            #endregion
            return _amplitudeMax;
        }

        /// <summary>
        /// 用於執行數位解調FIR
        /// </summary>
        /// <param name="_coefficient">提供FIR濾波使用之係數</param>
        /// <param name="_coefficientNumbers">係數個數</param>
        /// <param name="_InputBuffer">FIR之原始訊號陣列</param>
        /// <param name="_InputBufferSize">FIR之原始訊號長度</param>
        /// <returns></returns>
        public static double[] Excute_FIR_Module(double[] _coefficient, int _coefficientNumbers, double[] _InputBuffer, int _InputBufferSize)
        {
            // Valid-only FIR: output i is the dot product of the coefficients with inputs i
            // through i+M−1, so N inputs give N−M+1 outputs. For example, 100 samples through the
            // 51-tap table give 50 outputs. Fewer than M inputs leave no valid output position.
            double[] _OutputBuffer = new double[_InputBufferSize - _coefficientNumbers + 1];
            double _total = 0;

            for (int _i = 0; _i < _InputBufferSize - _coefficientNumbers + 1; _i++)
            {
                // Reset per output sample. Without it the sums would carry over from one output to
                // the next.
                _total = 0.0;

                for (int _j = 0; _j < _coefficientNumbers; _j++)
                {
                    _total = _total + _coefficient[_j] * _InputBuffer[_j + _i];
                }

                _OutputBuffer[_i] = _total;

            }

            return _OutputBuffer;

        }
        /// <summary>
        /// 去同相
        /// </summary>
        /// <param name="_iPoint"></param>
        /// <param name="_qPoint"></param>
        /// <param name="_dataLength"></param>
        /// <param name="_Dephasing"></param>
        /// <param name="_iPointAfterDemodulation"></param>
        /// <param name="_qPointAfterDemodulation"></param>
        public static void Make_IQ_Dephasing(Int16[] _iPoint, Int16[] _qPoint, int _dataLength, double _Dephasing,
            ref double[] _iPointAfterDemodulation, ref double[] _qPointAfterDemodulation)
        {
            // Rotates each sample by _Dephasing degrees, which multiplies I + jQ by e^(jθ). At
            // 90°, I' = −Q and Q' = I. Both output arrays must already be allocated with at least
            // _dataLength entries. Get_Phase_Of_Digital_Demodulation uses the same formula, so the
            // angle it returns can be passed here directly.
            for (int _loop = 0; _loop < _dataLength; _loop++)
            {
                _iPointAfterDemodulation[_loop] = _iPoint[_loop] * Math.Cos(2 * Math.PI * _Dephasing / 360) - _qPoint[_loop] * Math.Sin(2 * Math.PI * _Dephasing / 360);
                _qPointAfterDemodulation[_loop] = _qPoint[_loop] * Math.Cos(2 * Math.PI * _Dephasing / 360) + _iPoint[_loop] * Math.Sin(2 * Math.PI * _Dephasing / 360);
            }
        }
        /// <summary>
        /// 建立MSK模板EVM
        /// </summary>
        /// <param name="_DemodulationMode"></param>
        /// <param name="_SamplesDividedBySymbol"></param>
        /// <param name="_InitPhase"></param>
        /// <param name="_Amplitude"></param>
        /// <returns></returns>
        private static double[] Make_Templete_EVM(DemodulationMode _DemodulationMode, double _SamplesDividedBySymbol,
            double _InitPhase, double _Amplitude)
        {


            // Any mode other than MSK returns this array of FFTCaculationPoints zeros unchanged.
            double[] _TempleteEVM = new double[DongleParameter.VSA2017.FFTCaculationPoints];
            if (_DemodulationMode == DemodulationMode.MSK)
            {
                for (int _loop = 0; _loop < _TempleteEVM.Length; _loop++)
                {
                    // The cosine argument works out to 2π·loop/_SamplesDividedBySymbol −
                    // _InitPhase in radians, so the template repeats every _SamplesDividedBySymbol
                    // samples. For example, with 8 samples per symbol, loop 4 gives cos(π − init).
                    // The higher harmonic terms are multiplied by zero, so only the first cosine
                    // shapes the template.
                    _TempleteEVM[_loop] = _Amplitude * 0.765 * (0.5 - 0.4052847345693511 *
                        (Math.Cos(Math.PI * ((_loop * 360) / _SamplesDividedBySymbol - _InitPhase) / 180) +
                        0.000000000000000 * Math.Cos(3 * Math.PI * ((_loop * 360) / _SamplesDividedBySymbol - _InitPhase) / 180) +
                        0.000000000000000 * Math.Cos(5 * Math.PI * ((_loop * 360) / _SamplesDividedBySymbol - _InitPhase) / 180) +
                        0.000000000000000 * Math.Cos(7 * Math.PI * ((_loop * 360) / _SamplesDividedBySymbol - _InitPhase) / 180) +
                        0.000000000000000 * Math.Cos(9 * Math.PI * ((_loop * 360) / _SamplesDividedBySymbol - _InitPhase) / 180) +
                        0.000000000000000 * Math.Cos(11 * Math.PI * ((_loop * 360) / _SamplesDividedBySymbol - _InitPhase) / 180)));
                }
            }

            return _TempleteEVM;
        }


        /// <summary>
        /// 拿到全數之均方根(Amplitude)之平均值
        /// </summary>
        /// <param name="_iqComplex">傳入原始I/Q資料</param>
        /// <param name="SamplesDividedBySymbol">每編碼的點數</param>
        /// <returns></returns>
        private static double Get_Amplitude_Average(Complex[] _iqComplex, int SamplesDividedBySymbol)
        {
            double _amplitudeAverage = 0;//結果
            #region 取得Amplitude平均值
            // Averages in blocks of two symbols (2·S samples), then averages the block means. With
            // 100 samples and S = 8, there are 6 blocks of 16, so 96 samples are used and the last
            // 4 are ignored. Fewer than 2·S samples gives 0/0, which is NaN, and S = 0 throws on
            // the integer division.
            double[] AverageAmplitude = new double[_iqComplex.Length / (SamplesDividedBySymbol * 2)];

            int loop = 0;

            for (int AverageAmplitudeCount = 0; AverageAmplitudeCount < _iqComplex.Length / (SamplesDividedBySymbol * 2); AverageAmplitudeCount++)
            {
                for (int Count = 0; Count < SamplesDividedBySymbol * 2; Count++)
                {
                    AverageAmplitude[AverageAmplitudeCount] += _iqComplex[loop++].Magnitude;//取得所有Amplitude加總
                }


                _amplitudeAverage += AverageAmplitude[AverageAmplitudeCount] / (SamplesDividedBySymbol * 2);
            }


            _amplitudeAverage /= AverageAmplitude.Length;
            #endregion
            return _amplitudeAverage;
        }


        /// <summary>
        /// 轉換為EVM公式運算之結果
        /// </summary>
        /// <param name="_iqComplex"></param>
        /// <param name="_ReferenceAmplitude"></param>
        /// <param name="_PhaseOfConstellation"></param>
        /// <returns></returns>
        private static double EVM_Formula(Complex _iqComplex, double _ReferenceAmplitude, double _PhaseOfConstellation)
        {
            // Euclidean distance from the sample to the ideal point at _ReferenceAmplitude and
            // _PhaseOfConstellation degrees. For example, the sample (1,1) measured against
            // amplitude √2 at 45° gives 0.
            return Math.Sqrt(Math.Pow(_iqComplex.Real - _ReferenceAmplitude * Math.Cos(2 * Math.PI * _PhaseOfConstellation / 360), 2)
                           + Math.Pow(_iqComplex.Imaginary - _ReferenceAmplitude * Math.Sin(2 * Math.PI * _PhaseOfConstellation / 360), 2));
        }
        /// <summary>
        /// 判斷解調方式，以便決定星象圖phase個數
        /// </summary>
        /// <param name="_DemodulationMode"></param>
        /// <returns></returns>
        private static double[] Get_Constellation_Phase(DemodulationMode _DemodulationMode)
        {
            // MSK, GMSK and QPSK share four points at 45°, 135°, 225° and 315°. BPSK uses 0° and
            // 180°, and 8PSK uses every 45° from 0°. Any other mode returns null, so the EVM
            // routines only work for these modes.
            if (_DemodulationMode == DemodulationMode.MSK || _DemodulationMode == DemodulationMode.GMSK || _DemodulationMode == DemodulationMode.QPSK)
            {
                double[] _PhaseOfConstellation = new double[4];
                #region 設定星座圖相位(Constellation Phase)
                _PhaseOfConstellation[0] = 45;
                _PhaseOfConstellation[1] = _PhaseOfConstellation[0] + 90;
                _PhaseOfConstellation[2] = _PhaseOfConstellation[1] + 90;
                _PhaseOfConstellation[3] = _PhaseOfConstellation[2] + 90;
                #endregion
                return _PhaseOfConstellation;
            }
            else if (_DemodulationMode == DemodulationMode.BPSK)
            {
                double[] _PhaseOfConstellation = new double[2];
                #region 設定星座圖相位(Constellation Phase)
                _PhaseOfConstellation[0] = 0;
                _PhaseOfConstellation[1] = _PhaseOfConstellation[0] + 180;
                #endregion
                return _PhaseOfConstellation;
            }
            else if (_DemodulationMode == DemodulationMode._8PSK)
            {
                double[] _PhaseOfConstellation = new double[8];
                #region 設定星座圖相位(Constellation Phase)
                _PhaseOfConstellation[0] = 0;
                _PhaseOfConstellation[1] = _PhaseOfConstellation[0] + 45;
                _PhaseOfConstellation[2] = _PhaseOfConstellation[1] + 45;
                _PhaseOfConstellation[3] = _PhaseOfConstellation[2] + 45;
                _PhaseOfConstellation[4] = _PhaseOfConstellation[3] + 45;
                _PhaseOfConstellation[5] = _PhaseOfConstellation[4] + 45;
                _PhaseOfConstellation[6] = _PhaseOfConstellation[5] + 45;
                _PhaseOfConstellation[7] = _PhaseOfConstellation[6] + 45;
                #endregion
                return _PhaseOfConstellation;
            }
            return null;
        }

        /// <summary>
        /// 取得解調方式之參考振幅
        /// </summary>
        /// <param name="_DemodulationMode"></param>
        /// <returns></returns>
        private static double Get_Reference_Amplitude(DemodulationMode _DemodulationMode, Complex[] _iqComplex)
        {
            // Sets the ideal constellation radius from the data. The PSK modes and MSK use the
            // whole-block mean magnitude, GMSK uses 95% of the peak magnitude, and any other mode
            // gives NaN, which makes every later EVM distance NaN.
            switch (_DemodulationMode)
            {
                case DemodulationMode.MSK:
                case DemodulationMode.BPSK:
                case DemodulationMode.QPSK:
                case DemodulationMode._8PSK:
                    return Get_Amplitude_Average(_iqComplex);//依照平均Amplitude求出。
                case DemodulationMode.GMSK:
                    return Get_Amplitude_Max(_iqComplex) * 0.95;//依照最高Amplitude*0.95求出。
                default:
                    break;
            }

            return double.NaN;
        }



        /// <summary>
        /// 取得解調方式之參考振幅
        /// </summary>
        /// <param name="_DemodulationMode"></param>
        /// <param name="SamplesDividedBySymbol">每編碼點數</param>
        /// <returns></returns>
        private static double Get_Reference_Amplitude(DemodulationMode _DemodulationMode, Complex[] _iqComplex, int SamplesDividedBySymbol)
        {
            // Same mode split as the overload above, except the mean is taken as an average of
            // two-symbol block means, with any trailing partial block dropped.
            switch (_DemodulationMode)
            {
                case DemodulationMode.MSK:
                case DemodulationMode.BPSK:
                case DemodulationMode.QPSK:
                case DemodulationMode._8PSK:
                    return Get_Amplitude_Average(_iqComplex, SamplesDividedBySymbol);//依照平均Amplitude求出。
                case DemodulationMode.GMSK:
                    return Get_Amplitude_Max(_iqComplex) * 0.95;//依照最高Amplitude*0.95求出。
                default:
                    break;
            }

            return double.NaN;
        }


        /// <summary>
        /// 餐考數位解調之phase範圍
        /// </summary>
        /// <param name="_DemodulationMode"></param>
        /// <returns></returns>
        private static double[] Get_Phase_Range_Of_Digital_Demodulation(DemodulationMode _DemodulationMode)
        {
            double[] _phaseRange;
            #region 預設值為0~90(Degree)
            // Modes not listed below keep the default range of 0 to 90 degrees.
            _phaseRange = new double[2];
            _phaseRange[1] = 90;
            #endregion

            #region 依照解調方式取得參考相位之範圍
            // The upper bound equals the spacing between constellation points: 90° for the
            // four-point set, 180° for BPSK and 45° for 8PSK. Rotating by one spacing maps the set
            // onto itself, so searching one sector covers every distinct alignment.
            if (_DemodulationMode == DemodulationMode.MSK || _DemodulationMode == DemodulationMode.GMSK || _DemodulationMode == DemodulationMode.QPSK)
            {
                _phaseRange[0] = 0;
                _phaseRange[1] = 90;
            }
            else if (_DemodulationMode == DemodulationMode.BPSK)
            {
                _phaseRange[0] = 0;
                _phaseRange[1] = 180;
            }
            else if (_DemodulationMode == DemodulationMode._8PSK)
            {
                _phaseRange[0] = 0;
                _phaseRange[1] = 45;
            }
            #endregion
            return _phaseRange;
        }
        /// <summary>
        /// 計算每個星象圖(Constellation)之所有EVM最小值之加總。
        /// </summary>
        /// <param name="_DemodulationMode"></param>
        /// <param name="_iPoint"></param>
        /// <param name="_qPoint"></param>
        /// <param name="_dataLength"></param>
        /// <param name="_ReferenceAmplitude"></param>
        /// <returns></returns>
        private static double Calculate_EVM_Minimum_Sum(DemodulationMode _DemodulationMode, double[] _iPoint, double[] _qPoint, int _dataLength, double _ReferenceAmplitude)
        {

            // Each sample first gets its distance to the nearest constellation point. The score is
            // then the sum of the local minima of that distance sequence, which are the instants
            // where the trace comes closest to an ideal point.
            Complex[] _iqComplex = Make_IQ_Complex(_iPoint, _qPoint, _dataLength);
            double[] _PhaseOfConstellation = Get_Constellation_Phase(_DemodulationMode);
            double[] _EVM = new double[_iqComplex.Length];

            double _sumOfEvmMin = 0;

            #region 計算每個星象圖(Constellation)之所有EVM最小值之加總。
            for (int _loop = _EVM.GetLowerBound(0); _loop < _EVM.GetLength(0); _loop++)
            {
                #region 先設定此點EVM為最大值
                // Starting at MaxValue lets the first Math.Min below take any real distance.
                _EVM[_loop] = double.MaxValue;
                #endregion

                #region 找出此點屬於哪個星象圖(Constellation)。
                for (int _loop2 = _PhaseOfConstellation.GetLowerBound(0); _loop2 < _PhaseOfConstellation.GetLength(0); _loop2++)
                {
                    double _EVM_Result = EVM_Formula(_iqComplex[_loop], _ReferenceAmplitude, _PhaseOfConstellation[_loop2]);
                    _EVM[_loop] = Math.Min(_EVM_Result, _EVM[_loop]);
                }
                #endregion

                #region 將此點星象圖(Constellation)EVM最小值與上一點EVM最小值相比較，判斷是否為上一個星象圖(Constellation)之EVM最小值。
                // A sample at index i−1 counts only when it is strictly lower than both
                // neighbours. For example, distances 5, 3, 4 add 3 to the sum when i = 2. Equal
                // neighbours, such as 3, 3, never count, and the first and last samples can never
                // be minima.
                if (_loop != _EVM.GetLowerBound(0) && _loop != _EVM.GetLowerBound(0) + 1)//不處理第一點與第二點
                {
                    if (_EVM[_loop] > _EVM[_loop - 1] && _EVM[_loop - 1] < _EVM[_loop - 2])//判斷是否為相位EVM之最小EVM點
                    {
                        _sumOfEvmMin += _EVM[_loop - 1];
                    }
                }
                #endregion
            }
            #endregion
            return _sumOfEvmMin;
        }
        /// <summary>
        /// 計算每點iq所對應星像圖(Constellation)之最小值之EVM，並同時紀錄該EVM是否為最小值EVM
        /// </summary>
        /// <param name="_DemodulationMode"></param>
        /// <param name="_iqComplex"></param>
        /// <param name="_PhaseOfConstellation"></param>
        /// <param name="_EVM"></param>
        /// <param name="_MinimumOfEVM"></param>
        /// <param name="_ReferenceAmplitudeArray"></param>
        private static void Calculate_EVM(DemodulationMode _DemodulationMode, Complex[] _iqComplex, double[] _PhaseOfConstellation,
            ref double[] _EVM, ref Boolean[] _MinimumOfEVM, ref double[] _ReferenceAmplitudeArray)
        {
            // The reference amplitude is the whole-block mean, or the peak for GMSK. Every output
            // slot records the same value.
            double _ReferenceAmplitude = Get_Reference_Amplitude(_DemodulationMode, _iqComplex);
            // The loop length comes from _EVM, not from the sample count. _iqComplex,
            // _MinimumOfEVM and _ReferenceAmplitudeArray must each be at least as long as _EVM,
            // and the caller allocates all three output arrays.
            for (Int32 _loop = _EVM.GetLowerBound(0); _loop < _EVM.GetLength(0); _loop++)
            {
                #region 預設EVM值為最大值
                _EVM[_loop] = double.MaxValue;
                _MinimumOfEVM[_loop] = false;
                _ReferenceAmplitudeArray[_loop] = _ReferenceAmplitude;
                #endregion

                #region 計算此iq對應星象圖(Constellation)之EVM                
                for (int _loop2 = _PhaseOfConstellation.GetLowerBound(0); _loop2 < _PhaseOfConstellation.GetLength(0); _loop2++)
                {
                    #region 套入公式計算EVM
                    double _EVM_Result = EVM_Formula(_iqComplex[_loop], _ReferenceAmplitude, _PhaseOfConstellation[_loop2]);
                    #endregion

                    #region 尋找最小的EVM值
                    _EVM[_loop] = Math.Min(_EVM_Result, _EVM[_loop]);
                    #endregion
                }
                #endregion

                #region 將此點EVM最小值與上一點EVM最小值相比較，若是表示先前點EVM為最小值，則將先前點EVM最小值設定為Ture，並結束。
                // Marks the previous sample when it is a strict local minimum of the nearest-point
                // distance. Flags are set one step late, so the last sample is always left false.
                if (_loop != _EVM.GetLowerBound(0) && _loop != _EVM.GetLowerBound(0) + 1)//不處理第一點與第二點
                {
                    if (_EVM[_loop] > _EVM[_loop - 1] && _EVM[_loop - 1] < _EVM[_loop - 2])//判斷是否為相位EVM之最小EVM點
                    {
                        _MinimumOfEVM[_loop - 1] = true;
                    }
                }
                #endregion
            }
        }


        /// <summary>
        /// 計算每點iq所對應星像圖(Constellation)之最小值之EVM，並同時紀錄該EVM是否為最小值EVM
        /// </summary>
        /// <param name="_DemodulationMode"></param>
        /// <param name="_iPoint"></param>
        /// <param name="_qPoint"></param>
        /// <param name="_dataLength"></param>
        /// <param name="_EVM"></param>
        /// <param name="_MinimumOfEVM"></param>
        /// <param name="_ReferenceAmplitudeArray"></param>
        public static void Calculate_EVM(DemodulationMode _DemodulationMode, double[] _iPoint, double[] _qPoint, int _dataLength,
                ref double[] _EVM, ref Boolean[] _MinimumOfEVM, ref double[] _ReferenceAmplitudeArray)
        {

            Complex[] _iqComplex = Make_IQ_Complex(_iPoint, _qPoint, _dataLength);
            double[] _PhaseOfConstellation = Get_Constellation_Phase(_DemodulationMode);

            Calculate_EVM(_DemodulationMode, _iqComplex, _PhaseOfConstellation, ref _EVM, ref _MinimumOfEVM, ref _ReferenceAmplitudeArray);

        }
        /// <summary>
        /// 經由其他資訊計算取得數位解調之相位值
        /// </summary>
        /// <param name="_DemodulationMode"></param>
        /// <param name="_iPoint"></param>
        /// <param name="_qPoint"></param>
        /// <param name="_dataLength"></param>
        /// <returns></returns>
        public static double Get_Phase_Of_Digital_Demodulation(DemodulationMode _DemodulationMode, Int16[] _iPoint, Int16[] _qPoint, int _dataLength)
        {
            Complex[] _iqComplex = Make_IQ_Complex(_iPoint, _qPoint, _dataLength);
            // Rotation does not change magnitude, so this reference is computed once from the
            // unrotated samples and stays valid for every trial angle below.
            double _ReferenceAmplitude = Get_Reference_Amplitude(_DemodulationMode, _iqComplex);//決定參考Amplitude，以利後續計算之輔助值。
            double _Phase = 0;
            double _IncrementOfSumOfEvmMin = double.MaxValue;

            double[] _iBuffer = new double[_dataLength];
            double[] _qBuffer = new double[_dataLength];

            double[] _phaseRange = Get_Phase_Range_Of_Digital_Demodulation(_DemodulationMode);//決定相位角度範圍
            #region 從phase 0搜尋, 直到搜尋到最後一個phase
            // Brute-force search in whole-degree steps. For QPSK this means 90 trials, each
            // costing _dataLength × 4 distance evaluations. Because the comparison is strictly
            // less than, ties keep the smaller angle, and if no trial scores lower than MaxValue
            // the result stays 0.
            for (double _ph = _phaseRange[0]; _ph < _phaseRange[1]; _ph++)
            {
                #region 依照phase值，將iq去同相分解開來。
                for (int _loop = 0; _loop < _dataLength; _loop++)
                {
                    // Same rotation as Make_IQ_Dephasing, written into reused buffers so the loop
                    // does not allocate per angle.
                    _iBuffer[_loop] = _iPoint[_loop] * Math.Cos(2 * Math.PI * _ph / 360) - _qPoint[_loop] * Math.Sin(2 * Math.PI * _ph / 360);
                    _qBuffer[_loop] = _qPoint[_loop] * Math.Cos(2 * Math.PI * _ph / 360) + _iPoint[_loop] * Math.Sin(2 * Math.PI * _ph / 360);
                }
                #endregion
                double _returnValue = Calculate_EVM_Minimum_Sum(_DemodulationMode, _iBuffer, _qBuffer, _dataLength, _ReferenceAmplitude);//計算EVM公式。
                #region 判斷是否為最佳之相位角度值
                // The best rotation is the one where the local-minimum distances add up to the
                // least, meaning the samples pass closest to the ideal constellation points.
                if (_returnValue < _IncrementOfSumOfEvmMin)
                {
                    _IncrementOfSumOfEvmMin = _returnValue;
                    _Phase = _ph;
                }
                #endregion
            }
            #endregion
            return _Phase;//回傳最佳相位角度值
        }
        /// <summary>
        /// 經由其他資訊計算取得數位解調之相位值
        /// </summary>
        /// <param name="_DemodulationMode"></param>
        /// <param name="_iPoint"></param>
        /// <param name="_qPoint"></param>
        /// <param name="_dataLength"></param>
        /// <param name="SamplesDividedBySymbol">每編碼可收到之點數</param>
        /// <returns></returns>
        public static double Get_Phase_Of_Digital_Demodulation(DemodulationMode _DemodulationMode, Int16[] _iPoint, Int16[] _qPoint, int _dataLength, int SamplesDividedBySymbol)
        {
            Complex[] _iqComplex = Make_IQ_Complex(_iPoint, _qPoint, _dataLength);
            // The only difference from the overload above is that the reference amplitude is
            // averaged over two-symbol blocks, so a trailing partial block does not affect it.
            double _ReferenceAmplitude = Get_Reference_Amplitude(_DemodulationMode, _iqComplex, SamplesDividedBySymbol);//決定參考Amplitude，以利後續計算之輔助值。
            double _Phase = 0;
            double _IncrementOfSumOfEvmMin = double.MaxValue;

            double[] _iBuffer = new double[_dataLength];
            double[] _qBuffer = new double[_dataLength];

            double[] _phaseRange = Get_Phase_Range_Of_Digital_Demodulation(_DemodulationMode);//決定相位角度範圍
            #region 從phase 0搜尋, 直到搜尋到最後一個phase
            for (double _ph = _phaseRange[0]; _ph < _phaseRange[1]; _ph++)
            {
                #region 依照phase值，將iq去同相分解開來。
                for (int _loop = 0; _loop < _dataLength; _loop++)
                {
                    _iBuffer[_loop] = _iPoint[_loop] * Math.Cos(2 * Math.PI * _ph / 360) - _qPoint[_loop] * Math.Sin(2 * Math.PI * _ph / 360);
                    _qBuffer[_loop] = _qPoint[_loop] * Math.Cos(2 * Math.PI * _ph / 360) + _iPoint[_loop] * Math.Sin(2 * Math.PI * _ph / 360);
                }
                #endregion
                // The score passes the double buffers, so Calculate_EVM_Minimum_Sum rebuilds the
                // complex samples for each trial angle.
                double _returnValue = Calculate_EVM_Minimum_Sum(_DemodulationMode, _iBuffer, _qBuffer, _dataLength, _ReferenceAmplitude);//計算EVM公式。
                #region 判斷是否為最佳之相位角度值
                if (_returnValue < _IncrementOfSumOfEvmMin)
                {
                    _IncrementOfSumOfEvmMin = _returnValue;
                    _Phase = _ph;
                }
                #endregion
            }
            #endregion
            return _Phase;//回傳最佳相位角度值
        }

        /// <summary>
        /// 執行類比解調
        /// </summary>
        /// <param name="_DemodulationMode"></param>
        /// <param name="_iPoint"></param>
        /// <param name="_qPoint"></param>
        /// <param name="_dataLength"></param>
        /// <returns></returns>
        public static double[] Excute_Analog_Demodulation(DemodulationMode _DemodulationMode, double[] _iPoint, double[] _qPoint, int _dataLength)
        {
            // Returns null for any mode other than AM, PM or FM. AM and PM return _dataLength
            // values and FM returns one fewer.
            Complex[] _iqComplex = Make_IQ_Complex(_iPoint, _qPoint, _dataLength);
            double[] _DemodulationFormatValue = null;
            switch (_DemodulationMode)
            {
                case DemodulationMode.AM:
                    _DemodulationFormatValue = new double[_dataLength];
                    for (int tempCount = 0; tempCount < _dataLength; tempCount++)
                    {
                        // AM output is the instantaneous magnitude √(I² + Q²).
                        _DemodulationFormatValue[tempCount] = _iqComplex[tempCount].Magnitude;
                    }
                    break;
                case DemodulationMode.PM:
                    _DemodulationFormatValue = new double[_dataLength];
                    for (int tempCount = 0; tempCount < _dataLength; tempCount++)
                    {
                        // PM output is the sample angle converted from (−π, π] radians to degrees,
                        // then multiplied by the fixed factor 1.29.
                        _DemodulationFormatValue[tempCount] = _iqComplex[tempCount].Phase * 1.29 * 180 / Math.PI;
                    }
                    break;
                case DemodulationMode.FM:
                    _DemodulationFormatValue = new double[_dataLength - 1];
                    for (int tempCount = 0; tempCount < _dataLength - 1; tempCount++)
                    {
                        // FM output is the phase step between consecutive samples: atan of the
                        // cross product over the dot product, scaled by
                        // CoefficientOfFMDemodulation. For example, (1,0) followed by (0,1) gives
                        // 1/0 = +∞, and atan returns π/2. Because it uses atan rather than a
                        // two-argument arctangent, each step is limited to (−π/2, π/2).
                        _DemodulationFormatValue[tempCount] = CoefficientOfFMDemodulation * Math.Atan(Convert.ToDouble(_iPoint[tempCount] * _qPoint[tempCount + 1] - _iPoint[tempCount + 1] * _qPoint[tempCount]) / Convert.ToDouble(_iPoint[tempCount] * _iPoint[tempCount + 1] + _qPoint[tempCount + 1] * _qPoint[tempCount]));
                    }
                    break;
                default:
                    _DemodulationFormatValue = null;
                    break;
            }

            return _DemodulationFormatValue;
        }

    }
}
