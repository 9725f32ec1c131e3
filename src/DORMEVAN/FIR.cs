/*
 * Builds window and filter coefficient lists and applies them to sample sequences by sliding
 * multiply-and-sum. Every window comes from the cosine-sum basicFormula with Blackman-Harris,
 * flat-top, Hamming or Hann coefficients. The generators multiply a window by a sinc or
 * Hilbert-style kernel and often divide by the mean, so the taps average 1. The Excute_FIR_Module
 * overloads return only positions where all taps overlap the data.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace DORMEVAN
{
    public class FIR
    {
        public static string[] FirTypeList = new string[3];
        public static string[] FirList = new string[3];

        public static void FirTypeInitialize()
        {

            FirTypeList[0] = "blackman";
            FirTypeList[1] = "flat top";
            FirTypeList[2] = "hann";


            FirList[0] = "blackman";
            FirList[1] = "flat top";
            FirList[2] = "hammer";
        }




        /// <summary>
        /// Computes a − b·cos(2πn/(N−1)) + c·cos(4πn/(N−1)) − d·cos(6πn/(N−1)) + e·cos(8πn/(N−1)).
        /// For n from 0 to N−1 the value is smallest at the ends and largest in the middle. With
        /// Hann's 0.5 and 0.5, n = 0 gives 0 and n = (N−1)/2 gives 1.
        /// </summary>
        private double basicFormula(double a, double b, double c, double d, double e, double n, int N)
        {
            return a - b * (Math.Cos(2 * Math.PI * n / (N - 1))) +
                                    c * (Math.Cos(4 * Math.PI * n / (N - 1))) -
                                    d * (Math.Cos(6 * Math.PI * n / (N - 1))) +
                                    e * (Math.Cos(8 * Math.PI * n / (N - 1)));
        }
        private double blackmanHarris(double n, int N)
        {
            double 
                a = 0.35875, 
                b = 0.48829, 
                c = 0.14128, 
                d = 0.01168,
                e = 0;
            return basicFormula(a, b, c, d,e, n,N);
        }
        /// <summary>
        /// This is the only set that uses e. The edges come out slightly negative: n = 0 gives
        /// about −0.0004, which getFlatTopWindow keeps real when raising to powers.
        /// </summary>
        private double flatTopWindow(double n, int N)
        {
            double
                a = 0.21557895,
                b = 0.41663158,
                c = 0.277263158,
                d = 0.083578947,
                e = 0.006947368;
            return basicFormula(a, b, c, d, e, n, N);
        }
        private double hamming(double n, int N)
        {

            double
                a = 0.54,
                b = 0.46,
                c = 0,
                d = 0,
                e = 0;
            return basicFormula(a, b, c, d, e, n, N);
        }
        private double hann(double n, int N)
        {
            double
                a = 0.5,
                b = 0.5,
                c = 0,
                d = 0,
                e = 0;
            return basicFormula(a, b, c, d, e, n, N);
        }

        /// <summary>
        /// Uses m = n − (N−1)/2 and returns sin(2π·fc·m)/(π·m)/(2·fc). The 1/(2fc) factor makes
        /// values near the centre approach 1, since sin(2πfc·m)/(πm) tends to 2fc.
        /// </summary>
        private double sinc(double fc, double n, int N)
        {
            return 1 / (2 * fc) * (Math.Sin(2 * Math.PI * fc * (n - Convert.ToDouble(N - 1) / 2)) / (Math.PI * (n - Convert.ToDouble(N - 1) / 2)));
        }



        /// <summary>
        /// Kernel taps are 2/(πi) at odd i and 0 at even i, including i = 0. Each tap is multiplied
        /// by a weight, and the product is scaled by 9.4. An even N gives N+1 taps from −N/2 to
        /// N/2, and an odd N gives N taps because of integer division.
        /// </summary>
        public List<double> getHiberltFir(int N)
        {
            List<double> FirList = new List<double>();
            List<double> windowList = new List<double>();
            double x = 0;

            for (int i = -N / 2; i <= N / 2; i++)
            {
                x = 0;
                // For negative odd i, i % 2 is −1, so Abs keeps those taps. i = −1 gives −2/π and
                // i = 1 gives 2/π, making the kernel odd-symmetric.
                if (Math.Abs(i % 2) == 1)
                {
                    x = 2 / Convert.ToDouble(Math.PI * i);
                }
                FirList.Add(x);
                if (i != 0)
                {
                    // With length N+1, the cosines use 2πk/N, which repeats every N in k. So k = i
                    // − N/2, from −N to 0, gives the same values as 0 to N: i = −N/2 gets the edge
                    // and i = 0 would get the centre. The sinc factor has zeros where i·115/N is a
                    // whole half-step, i.e. at i = N/230 multiples. i = 0 is set to 1 because both
                    // parts would give 0/0 there.
                    windowList.Add((blackmanHarris((i - N / 2), N + 1) * (Math.Sin(2 * Math.PI * i * 115 / N) / (2 * Math.PI * i * 115 / N))));
                }
                else
                {
                    windowList.Add(1);
                }
            }
            // Dividing by the mean makes the weights average exactly 1.
            double avg = windowList.Average();

            for (int i = 0; i < windowList.Count; i++)
            {
                windowList[i] = windowList[i] / avg;
            }
            for (int i = 0; i < FirList.Count; i++)
            {
                FirList[i] = FirList[i] * windowList[i] * 9.4;
            }
            return FirList;
        }

        /// <summary>
        /// Same kernel and the same 9.4 scale as getHiberltFir, without the window weights.
        /// </summary>
        public List<double> getHiberltOnly(int N)
        {
            List<double> FirList = new List<double>();
            double x = 0;
            for (int i = -N / 2; i <= N / 2; i++)
            {
                x = 0;
                if (Math.Abs(i % 2) == 1)
                {
                    x = 2 / Convert.ToDouble(Math.PI * i);
                }
                FirList.Add(x * 9.4);
            }
            return FirList;
        }
        /// <summary>
        /// Returns the same normalised weights that getHiberltFir multiplies into its kernel.
        /// </summary>
        public List<double> getFirX(int N)
        {
            List<double> windowList = new List<double>();


            for (int i = -N / 2; i <= N / 2; i++)
            {
                if (i != 0)
                {
                    windowList.Add((blackmanHarris((i - N / 2), N + 1) * (Math.Sin(2 * Math.PI * i * 115 / N) / (2 * Math.PI * i * 115 / N))));
                }
                else
                {
                    windowList.Add(1);
                }
            }
            double avg = windowList.Average();

            for (int i = 0; i < windowList.Count; i++)
            {
                windowList[i] = windowList[i] / avg;
            }

            return windowList;
        }


        /// <summary>
        /// fc = (N−1)/(Div/2) with integer Div/2, so the sinc argument reduces to 2π·m/(Div/2). For
        /// example, N = 101 and Div = 10 give fc = 20 and sin(2πm/5)/(2πm/5), with zeros every 2.5
        /// taps from the centre.
        /// </summary>
        public List<double> getRawFir(int N, int Div)
        {
            List<double> windowList = new List<double>();

            double fc = 1 * Convert.ToDouble(N - 1) / (Div / 2);
            for (double i = 0; i < N; i++)
            {
                // An exact centre m = 0 exists only for odd N. It is set to 1, the limit of sin x
                // / x.
                if ((i - Convert.ToDouble(N - 1) / 2) != 0)
                {
                    windowList.Add((blackmanHarris((i), N) * (Math.Sin(2 * Math.PI * (i - Convert.ToDouble(N - 1) / 2) * fc / (N - 1)) / (2 * Math.PI * (i - Convert.ToDouble(N - 1) / 2) * fc / (N - 1)))));
                }
                else
                {
                    windowList.Add(1);
                }
            }
            double avg = windowList.Average();

            for (int i = 0; i < windowList.Count; i++)
            {
                windowList[i] = windowList[i] / avg;
            }

            return windowList;
        }



        /// <summary>
        /// rbwRef = (N−1)·fc/clock, so the sinc argument reduces to 2π·m·fc/clock. fc = 1e6 and
        /// clock = 1e8 put zeros every 50 taps from the centre.
        /// </summary>
        public List<double> getRawFir(int N,double clock,double fc)
        {
            List<double> windowList = new List<double>();

            double rbwRef = Convert.ToDouble(N - 1) * (fc/ clock);

            for (double i = 0; i < N; i++)
            {
                if ((i - Convert.ToDouble(N - 1) / 2) != 0)
                {
                    windowList.Add((blackmanHarris((i), N) * (Math.Sin(2 * Math.PI * (i - Convert.ToDouble(N - 1) / 2) * rbwRef / (N - 1)) / (2 * Math.PI * (i - Convert.ToDouble(N - 1) / 2) * rbwRef / (N - 1)))));
                }
                else
                {
                    windowList.Add(1);
                }
            }
            double avg = windowList.Average();

            for (int i = 0; i < windowList.Count; i++)
            {
                windowList[i] = windowList[i] / avg;
            }

            return windowList;
        }

        /// <summary>
        /// mode 0 uses Blackman-Harris, 1 flat-top and 2 Hamming, each times sinc; any other mode
        /// gives all ones. A nonzero type divides by the mean so the taps average 1, and type 0
        /// keeps the raw sinc scaling.
        /// </summary>
        public List<double> getFIR(int mode, double fc, int N, int type)
        {
            List<double> XList = new List<double>();
            for (int i = 0; i < N; i++)
            {
                if (mode == 0)
                {
                    XList.Add(blackmanHarris((i), N) * sinc(fc, i, N));
                }
                else if (mode == 1)
                {
                    XList.Add(flatTopWindow((i), N) * sinc(fc, i, N));
                }
                else if (mode == 2)
                {
                    XList.Add(hamming((i), N) * sinc(fc, i, N));
                }
                else
                {
                    XList.Add(1);
                }

            }
            if (type != 0)
            {
                double avg = XList.Average();
                for (int i = 0; i < N; i++)
                {
                    XList[i] = XList[i] / avg;
                }
            }
            return XList;
        }

        /// <summary>
        /// Computes the squared sinc (sin x / x)² with x = rbw·π·(input − length/2)/length, where
        /// length/2 is integer division.
        /// </summary>
        private double getSinc(double input, double rbw, int length)
        {
            return (Math.Sin(rbw * Math.PI * (input - (length / 2)) / length) / (rbw * Math.PI * (input - (length / 2)) / length) * (Math.Sin(rbw * Math.PI * (input - (length / 2)) / length) / (rbw * Math.PI * (input - (length / 2)) / length)));
        }

        /// <summary>
        /// Rounds to three decimals, scales by 1000, and lowers the last digit by one when it is
        /// odd. For example, 1.237 → 1237 → 1236 → 1.236.
        /// </summary>
        private double getOdd(double value)
        {
            int tempValue = Convert.ToInt32(Math.Round(value, 3) * 1000);

            int mod = tempValue - (tempValue / 10) * 10;
            if (mod % 2 == 1)
            {
                tempValue--;
            }
            return Convert.ToDouble(tempValue) / 1000;
        }
        /// <summary>
        /// A non-negative rbw is used directly as the exponent, and rbw = 0 makes every tap 1. A
        /// negative rbw takes the 1/|rbw| root, so −2 gives the square root.
        /// </summary>
        private double getBlackmanHarris(double input, double rbw, int length)
        {
            double outValue = blackmanHarris(input, length);

            if (rbw >= 0)
            {
                return Math.Pow(outValue, rbw);
            }
            else
            {
                return Math.Pow(outValue, Math.Abs(1 / rbw));
            }
        }

        /// <summary>
        /// A non-negative rbw is rounded to a whole exponent, e.g. 2.4 → 2, so negative edge values
        /// stay real. For a negative rbw, the root of the magnitude is taken and the sign is
        /// restored.
        /// </summary>
        private double getFlatTopWindow(double input, double rbw, int length)
        {
            double outValue = flatTopWindow(input, length);

            if (rbw >= 0)
            {
                return Math.Pow(outValue, Convert.ToInt32(Math.Round(rbw)));
            }
            else if (outValue < 0)
            {
                return -Math.Pow(Math.Abs(outValue), Math.Abs(1 / rbw));
            }
            else
            {
                return Math.Pow(Math.Abs(outValue), Math.Abs(1 / rbw));
            }
        }

        private double getHannWindow(double input, double rbw, int length)
        {
            double outValue = hann(input, length);

            if (rbw >= 0)
            {
                return Math.Pow(outValue, rbw);
            }
            else
            {
                return Math.Pow(outValue, Math.Abs(1 / rbw));
            }
        }


        /// <summary>
        /// rbw is a power for modes 1–3 and a width factor for mode 4. Mode 0 gives all ones, and
        /// any unlisted mode leaves every tap at 0.
        /// </summary>
        public List<double> getFir(int windowMode, double rbw, int length)
        {

            List<double> firval = new List<double>();
            double outValue = 0;

            for (int i = 0; i < length; i++)
            {
                // The 0.01 offset keeps getSinc's x off exactly 0 when input would hit the centre,
                // which would give 0/0.
                double input = 0.01 + i;

                if (windowMode == 0)
                {
                    outValue = 1;
                }
                else if (windowMode == 1)
                {
                    outValue = getBlackmanHarris(input, rbw, length);
                }
                else if (windowMode == 2)
                {
                    outValue = getFlatTopWindow(input, rbw, length);
                }
                else if (windowMode == 3)
                {
                    outValue = getHannWindow(input, rbw, length);
                }
                else if (windowMode == 4)
                {
                    outValue = getSinc(input, rbw, length);
                }
                firval.Add(outValue);
            }
            return firval;
        }


        /// <summary>
        /// For each k from 0 to data.Count − FirList.Count − 1, computes Σ FirList[c]·data[k+c]
        /// divided by the tap count. The taps are not reversed. For example, 10 samples and 3 taps
        /// give 7 outputs. Data no longer than the taps gives an empty list.
        /// </summary>
        public List<double> Excute_FIR_Module(List<double> FirList, List<double> data)
        {
            List<double> firout = new List<double>();

            for (int _FirOut_Length = 0; _FirOut_Length < data.Count - FirList.Count; _FirOut_Length++)
            {
                double psum = 0;
                for (int _FirOut_c_Length = 0; _FirOut_c_Length < FirList.Count; _FirOut_c_Length++)
                {
                    psum = psum + FirList[_FirOut_c_Length] * data[_FirOut_Length + _FirOut_c_Length];
                }
                firout.Add(psum / FirList.Count);
            }

            return firout;


        }
        /// <summary>
        /// Same sliding sum as the averaging overload, but each output is left undivided.
        /// </summary>
        public List<double> Excute_FIR_Module1(List<double> FirList, List<double> data)
        {
            List<double> firout = new List<double>();

            for (int _FirOut_Length = 0; _FirOut_Length < data.Count - FirList.Count; _FirOut_Length++)
            {
                double psum = 0;
                for (int _FirOut_c_Length = 0; _FirOut_c_Length < FirList.Count; _FirOut_c_Length++)
                {
                    psum = psum + FirList[_FirOut_c_Length] * data[_FirOut_Length + _FirOut_c_Length];
                }
                firout.Add(psum);
            }

            return firout;


        }
        /// <summary>
        /// Same as the double version; each int sample is widened to double in the product.
        /// </summary>
        public List<double> Excute_FIR_Module(List<double> FirList, List<int> data)
        {
            List<double> firout = new List<double>();

            for (int _FirOut_Length = 0; _FirOut_Length < data.Count - FirList.Count; _FirOut_Length++)
            {
                double psum = 0;
                for (int _FirOut_c_Length = 0; _FirOut_c_Length < FirList.Count; _FirOut_c_Length++)
                {
                    psum = psum + FirList[_FirOut_c_Length] * data[_FirOut_Length + _FirOut_c_Length];
                }
                firout.Add(psum / FirList.Count);
            }

            return firout;


        }

        /// <summary>
        /// Only the first data_length elements are read, so the array must hold at least that many.
        /// </summary>
        public List<double> Excute_FIR_Module(List<double> FirList, long[] data, int data_length)
        {
            List<double> firout = new List<double>();

            for (int _FirOut_Length = 0; _FirOut_Length < data_length - FirList.Count; _FirOut_Length++)
            {
                double psum = 0;
                for (int _FirOut_c_Length = 0; _FirOut_c_Length < FirList.Count; _FirOut_c_Length++)
                {
                    psum = psum + FirList[_FirOut_c_Length] * data[_FirOut_Length + _FirOut_c_Length];
                }
                firout.Add(psum / FirList.Count);
            }

            return firout;


        }


    }
}
