/*
 * Sweeps a grid of frequency and level indices, sets SSG6400HS and the dongle to each point,
 * averages the readings taken there and stores that average minus the nominal level in calData,
 * then writes calData to a text file. freqSeq and amplSeq are shared cursors that setFreqPoint,
 * sum and calculateCalibrationData all index by. So a caller must finish summing and calculating
 * for a point before calculateNextFreq moves on. connetSSG6400HS resets the cursors and sums
 * through init once the generator reports a status of 1.
 */
using System;
using System.IO;
using CallaZa;

namespace BELTANIX
{
    public class SAATE
    {
        public static int freqSeq = 0, amplSeq = 0;
        /// <summary>
        /// Sums and reading counts are kept per [level, frequency] cell. The size is fixed at 5 by
        /// 79, so longer calAmplLevel or calFreqRef arrays make sum throw IndexOutOfRangeException.
        /// </summary>
        public static double[,] ateSum = new double[5, 79];
        public static int[,] ateSumCount = new int[5, 79];
        public static int ateCountMax = 100;

        public static bool connetSSG6400HS()
        {
            if (SSG6400HS.getStatus() == 0)
            {
                SSG6400HS.ConnectSSG6400HS();
            }
            if (SSG6400HS.getStatus() == 1)
            {
                SSG6400HS.SetPower(true);
                init();
                return true;
            }
            return false;
        }

        public static void setFreqPoint(BELTANIXDongleInfo _BELTANIXDongle)
        {
            // The generator gets the frequency divided by 1e9, while the dongle's CenterFreq below
            // gets the undivided value. For example, an entry of 2e9 is passed here as 2.
            double saFreq = Convert.ToDouble(BELTANIXDongleFunction.calFreqRef[freqSeq]) / 1e9;
            float amplSaAmpl = BELTANIXDongleFunction.calAmplLevel[amplSeq];
            SSG6400HS.SetFreqAndPower(ref saFreq, ref amplSaAmpl);
            Console.WriteLine("freq:" + saFreq.ToString() + " ampl:" + amplSaAmpl);

            _BELTANIXDongle.SADongleParameter.SABaseParameter.CenterFreq = BELTANIXDongleFunction.calFreqRef[freqSeq];
            _BELTANIXDongle.SADongleParameter.SABaseParameter.SpanFreq = 10000000000;
            _BELTANIXDongle.SADongleParameter.SABaseParameter.setRbw = false;
            _BELTANIXDongle.SADongleParameter.SABaseParameter.Attn = BELTANIXDongleFunction.calAmplLevel[amplSeq];
        }


        /// <summary>
        /// 计算下一个要测试的频率点
        /// </summary>
        /// <returns>false:没有下一个频率需要测试。</returns>
        public static bool calculateNextFreq()
        {
            // Frequency moves fastest. With 3 frequencies and 2 levels, the cell (amplSeq 0,
            // freqSeq 2) wraps to (1, 0) and returns true. From (1, 2) both cursors wrap to 0 and
            // it returns false, so the next sweep starts at the first cell.
            freqSeq++;
            if (freqSeq >= BELTANIXDongleFunction.calFreqRef.Length)
            {
                freqSeq = 0;
                amplSeq++;
                if (amplSeq >= BELTANIXDongleFunction.calAmplLevel.Length)
                {
                    amplSeq = 0;
                    return false;
                }
            }
            return true;
        }

        public static void init()
        {
            freqSeq = 0;
            amplSeq = 0;
            ateSum = new double[5, 79];
            ateSumCount = new int[5, 79];
        }

        public static void sum(double value)
        {
            ateSum[amplSeq, freqSeq] += value;
            ateSumCount[amplSeq, freqSeq]++;
        }

        public static void calculateCalibrationData()
        {
            // The result is the mean reading minus the nominal level. For example, sums of 9.6
            // over 2 readings at level 5 give -0.2.
            BELTANIXDongleFunction.calData[amplSeq, freqSeq] = (ateSum[amplSeq, freqSeq] / ateSumCount[amplSeq, freqSeq]) - BELTANIXDongleFunction.calAmplLevel[amplSeq];
        }

        public static void saveToCalibarationFile(string serialNumber)
        {
            string sfile = SystemFolder.FoldersOperation.CalibrationFolderPath + "\\" + serialNumber;

            System.IO.DirectoryInfo folder = new DirectoryInfo(sfile);


            if (!folder.Exists)
            {
                folder.Create();
            }

            StreamWriter textFile = new StreamWriter(sfile + "/calibration.txt");
            for (int i = BELTANIXDongleFunction.calData.GetLowerBound(0); i <= BELTANIXDongleFunction.calData.GetUpperBound(0); i++)
            {
                string outPut = string.Empty;
                for (int j = BELTANIXDongleFunction.calData.GetLowerBound(1); j <= BELTANIXDongleFunction.calData.GetUpperBound(1); j++)
                {
                    outPut += BELTANIXDongleFunction.calData[i, j] + ",";

                }
                textFile.WriteLine(outPut.Substring(0, outPut.Length - 1));
            }
            textFile.Close();
        }
    }
}
