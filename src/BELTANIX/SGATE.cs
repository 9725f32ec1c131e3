/*
 * Keeps the frequency and level grids, the per-point calibration tables and the default power
 * tables for a generator calibration. It reads and writes them as comma-separated text files and
 * takes averaged peak readings through RSA306. RSA306_Setting_Init must run before ReadFromRSA306
 * so that traceLength sizes the trace buffer. freq_point_init must run before readCurrentPos,
 * load_default_sg_oapwr, the calibration-file methods or getATEValue, because they all index or
 * compare freqPoint. Every [9,127] table is indexed [level row, frequency column], with rows
 * following amplPoint and columns following freqPoint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;

namespace BELTANIX
{
    public class SGATE
    {

        private static int countMax = 5;

        /// <summary>
        /// This one settings object is shared by setRSA306, which applies it, and ReadFromRSA306,
        /// which sizes its buffer from traceLength.
        /// </summary>
        private static RSA306.SpectrumSettings RSA306_Settings = new RSA306.SpectrumSettings();

        public static void RSA306_Setting_Init()
        {
            RSA306_Settings.enableVBW = false;
            RSA306_Settings.rbw = 20 * 1000;
            RSA306_Settings.span = 200 * 1000;
            // Each trace holds 801 points, and ReadFromRSA306 keeps only the largest of them per
            // read.
            RSA306_Settings.traceLength = 801;
            RSA306_Settings.vbw = 300 * 1000;
            RSA306_Settings.verticalUnit = RSA306.VerticalUnit.dBm;
            RSA306_Settings.window = RSA306.Window.Kaiser;
        }

        public static void setRSA306(double centerFrequency, double referenceLevel)
        {
            RSA306.SetCenterFreq(centerFrequency);
            RSA306.SetSettings(RSA306_Settings);
            RSA306.SetReferenceLevel(referenceLevel);
            RSA306.SetEnable(true);
        }

        /// <summary>
        /// Waits delay milliseconds, then repeats Run, a wait of up to 10000 for data, and GetTrace
        /// until countMax traces succeed. It returns the mean of their peaks; for example, peaks of
        /// -20.2 and -19.8 over two reads average to -20.0. A timeout or a nonzero GetTrace status
        /// returns 0 at once and drops the readings already summed, so a 0 result also stands for
        /// failure.
        /// </summary>
        public static float ReadFromRSA306(int delay)
        {
            float[] array = new float[RSA306_Settings.traceLength];
            float tempValue = 0;
            int count = 0;
            Thread.Sleep(delay);
            do
            {
                bool ready = false;
                RSA306.Run();
                RSA306.WaitForDataReady(10000, ref ready);
                int outIndex = 0;
                if (ready)
                {
                    // Passing ref array[0] gives GetTrace the start of the buffer to fill with
                    // traceLength points.
                    int getStatus = RSA306.GetTrace(0, RSA306_Settings.traceLength, ref array[0], ref outIndex);
                    if (getStatus == 0)
                    {
                        tempValue += array.Max();
                        count++;
                    }
                    else
                        return 0;
                }
                else
                    return 0;
            }
            while (count < countMax);

            return tempValue / count;
        }



        /// <summary>
        /// Returns the position in freqPoint of the value stored in sgCurrentPos.txt by counting
        /// the non-matching entries before the match. For example, a stored freqPoint[3] gives 3,
        /// and a value absent from freqPoint gives 127. pos is not reset per line, so extra lines
        /// add to the count. A missing or unparsable file is replaced by one holding freqPoint[0],
        /// and 0 is returned.
        /// </summary>
        public static int readCurrentPos()
        {
            int pos = 0;
            try
            {
                using (StreamReader textFile = new StreamReader(SystemFolder.FoldersOperation.MasterFolderPath + "\\sgCurrentPos.txt"))
                {
                string sValue;
                do
                {
                    sValue = textFile.ReadLine();
                    foreach (ulong freq in freqPoint)
                    {
                        if (freq == Convert.ToUInt64(sValue))
                            break;
                        else
                            pos++;
                    }
                } while (textFile.EndOfStream != true);
                textFile.Close();
                }
            }
            catch (System.Exception)
            {
                pos = 0;
                StreamWriter otw = new StreamWriter(SystemFolder.FoldersOperation.MasterFolderPath + "\\sgCurrentPos.txt");
                otw.WriteLine(freqPoint[pos]);
                otw.Close();
            }
            return pos;
        }

        /// <summary>
        /// Overwrites sgCurrentPos.txt with the single value that readCurrentPos looks up.
        /// </summary>
        public static void writeCurrentPos(ulong freq)
        {
            StreamWriter otw = new StreamWriter(SystemFolder.FoldersOperation.MasterFolderPath + "\\sgCurrentPos.txt");
            otw.WriteLine(freq);
            otw.Close();
        }

        /// <summary>
        /// Loads default_sg_oapwr and then default_sg_oapwr_step from two files, one
        /// comma-separated row per level. If either file is missing or any line fails, the catch
        /// rebuilds both tables from fixed rules and rewrites both files, replacing any rows
        /// already read.
        /// </summary>
        public static void load_default_sg_oapwr()
        {
            try
            {
                StreamReader textFile = new StreamReader(SystemFolder.FoldersOperation.MasterFolderPath + "\\defaultSgOapwr.txt");
                try
                {

                int i = 0;
                string sValue;

                do
                {
                    sValue = textFile.ReadLine();
                    string[] ifo = sValue.Split(new char[] { ',' });
                    // Only the first 127 fields of a line are used. A shorter line, a value
                    // outside 0–255, or more than 9 lines throws and leads to the rebuild.
                    for (int j = 0; j < default_sg_oapwr.GetLength(1); j++)
                    {
                        default_sg_oapwr[i, j] = Convert.ToByte(ifo[j]);
                    }
                    i++;
                }
                while (textFile.EndOfStream != true);

                textFile.Close();

                // The same variable is reused for the second reader, so the finally closes this
                // reader; the first was closed just above.
                textFile = new StreamReader(SystemFolder.FoldersOperation.MasterFolderPath + "\\defaultSgOapwrStep.txt");

                i = 0;

                do
                {
                    sValue = textFile.ReadLine();
                    string[] ifo = sValue.Split(new char[] { ',' });
                    for (int j = 0; j < default_sg_oapwr_step.GetLength(1); j++)
                    {
                        default_sg_oapwr_step[i, j] = Convert.ToByte(ifo[j]);
                    }
                    i++;
                }
                while (textFile.EndOfStream != true);
                }
                finally
                {
                    textFile.Close();
                }
            }
            catch (System.Exception)
            {
                for (int i = 0; i < default_sg_oapwr.GetLongLength(0); i++)
                {
                    for (int j = 0; j < default_sg_oapwr.GetLongLength(1); j++)
                    {
                        // Below highFreq, rows 0–6 get value 7 and step 8, and rows 7–8 get 0 and
                        // 1. At or above highFreq, rows 0–5 get 7 and 8, rows 6–7 get 3 and 3, and
                        // row 8 gets 0 and 1. Rows follow amplPoint, so row 6 is the -50 level.
                        if (freqPoint[j] < highFreq)
                        {
                            if (i < 7)
                            {
                                default_sg_oapwr[i, j] = 7;
                                default_sg_oapwr_step[i, j] = 8;
                            }
                            else
                            {
                                default_sg_oapwr[i, j] = 0;
                                default_sg_oapwr_step[i, j] = 1;
                            }
                        }
                        else
                        {
                            if (i < 6)
                            {
                                default_sg_oapwr[i, j] = 7;
                                default_sg_oapwr_step[i, j] = 8;
                            }
                            else if (i == 6 || i == 7)
                            {
                                default_sg_oapwr[i, j] = 3;
                                default_sg_oapwr_step[i, j] = 3;
                            }
                            else
                            {
                                default_sg_oapwr[i, j] = 0;
                                default_sg_oapwr_step[i, j] = 1;
                            }
                        }
                    }
                }
                // Each rebuilt table is written in the same layout the try block parses, so the
                // next call loads it instead of rebuilding.
                StreamWriter textFile = new StreamWriter(SystemFolder.FoldersOperation.MasterFolderPath + "\\defaultSgOapwr.txt");
                for (int i = 0; i < default_sg_oapwr.GetLongLength(0); i++)
                {
                    string outPut = string.Empty;
                    for (int j = 0; j < default_sg_oapwr.GetLongLength(1); j++)
                    {
                        outPut += default_sg_oapwr[i, j] + ",";
                    }
                    textFile.WriteLine(outPut.Substring(0, outPut.Length - 1));
                }
                textFile.Close();


                textFile = new StreamWriter(SystemFolder.FoldersOperation.MasterFolderPath + "\\defaultSgOapwrStep.txt");
                for (int i = 0; i < default_sg_oapwr_step.GetLongLength(0); i++)
                {
                    string outPut = string.Empty;
                    for (int j = 0; j < default_sg_oapwr_step.GetLongLength(1); j++)
                    {
                        outPut += default_sg_oapwr_step[i, j] + ",";
                    }
                    textFile.WriteLine(outPut.Substring(0, outPut.Length - 1));
                }
                textFile.Close();
            }
        }

        public static double error = 0.13;//可接受的误差
        public static double max_cali_error = 11.25;

        public static int testMaxCount = 100;
        /// <summary>
        /// freq_point_init fills this array with four fixed points plus 123 values from
        /// 100000000000 to 6200000000000 in steps of 50000000000, exactly 127 in all.
        /// </summary>
        public static ulong[] freqPoint = new ulong[127];
        public static double[] amplPoint = new double[9] { 
                                                10, //0
                                                0, //1
                                                -10, //2 
                                                -20, //3 
                                                -30, //4 
                                                -40, //5 
                                                -50, //6
                                                -60, //7
                                                -70}; //8 
        public static ushort default_sg_dac = 512;
        public static double[,] sg_cali_ampl_value = new double[9, 127];
        public static byte[,] sg_oapwr = new byte[9, 127];
        public static ushort[,] sg_dac1 = new ushort[9, 127];
        public static ushort[,] sg_dac2 = new ushort[9, 127];
        public static byte[,] default_sg_oapwr = new byte[9, 127];
        public static byte[,] default_sg_oapwr_step = new byte[9, 127];

        /// <summary>
        /// Default-table rows change at this column threshold, which is compared against freqPoint
        /// values.
        /// </summary>
        public static UInt64 highFreq = 3500000000000;
        public static UInt64 maxFreq = 6200000000000;

        public static List<UInt64> freqPointToTest = new List<UInt64>();
        /// <summary>
        /// Appends each line to freqPointToTest without clearing it first, so a second call
        /// duplicates the entries. Any exception is swallowed, and values added before the failing
        /// line stay in the list.
        /// </summary>
        public static void readFreqToTest()
        {
            try
            {
                StreamReader textFile = new StreamReader(SystemFolder.FoldersOperation.MasterFolderPath + "\\freqToTest.txt");
                do
                {
                    string sValue = textFile.ReadLine();
                    freqPointToTest.Add(Convert.ToUInt64(sValue));
                }
                while (textFile.EndOfStream != true);
                textFile.Close();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Writes four fixed points, then 64 values from 100000000000 to 6400000000000 in steps of
        /// 100000000000, for 68 lines. This list runs past freqPoint's top value and uses twice its
        /// step.
        /// </summary>
        public static void writeFreqToTest()
        {
            StreamWriter otw = new StreamWriter(SystemFolder.FoldersOperation.MasterFolderPath + "\\freqToTest.txt");
            UInt64 freq = 1000000000;
            otw.WriteLine(freq);
            freq = 5000000000;
            otw.WriteLine(freq);
            freq = 10000000000;
            otw.WriteLine(freq);
            freq = 50000000000;
            otw.WriteLine(freq);
            for (freq = 100000000000; freq <= 6400000000000; freq += 100000000000)
            {
                otw.WriteLine(freq);
            }
            otw.Close();

        }

        public static void freq_point_init()
        {
            freqPoint[0] = 1000000000;
            freqPoint[1] = 5000000000;
            freqPoint[2] = 10000000000;
            freqPoint[3] = 50000000000;
            int index = 4;
            // The loop runs for 123 values and stops at index 126. A higher end or a smaller step
            // would write past the 127-entry array.
            for (UInt64 freq = 100000000000; freq <= 6200000000000; freq += 50000000000)
            {
                freqPoint[index++] = freq;
            }
        }

        public static bool readTSGCalibrationFile(string serialNumber)
        {
            try
            {
                string sfile = SystemFolder.FoldersOperation.CalibrationFolderPath + "\\" + serialNumber;
                DirectoryInfo folder = new DirectoryInfo(sfile);

                // The serial-number folder is created even when only reading, so a missing file
                // fails at the StreamReader.
                if (!folder.Exists)
                {
                    System.IO.Directory.CreateDirectory(sfile);
                }

                using (StreamReader textFile = new StreamReader(sfile + "\\tsg_calibration.txt"))
                {
                int line = 0;
                do
                {
                    string lineText = textFile.ReadLine();
                    if (line != 0)
                    {
                        string[] sValue = lineText.Split(new char[] { ',' });
                        if (line % 2 == 1)
                        {
                            for (int i = 0; i < sg_cali_ampl_value.GetLength(1); i++)
                            {
                                sg_cali_ampl_value[line / 2, i] = Convert.ToDouble(sValue[i]);
                            }
                        }
                        else
                        {
                            for (int i = 0; i < sg_oapwr.GetLength(1); i++)
                            {
                                sg_oapwr[line / 2 - 1, i] = Convert.ToByte(sValue[i]);
                            }
                        }
                    }
                    line++;
                }
                while (textFile.EndOfStream != true);
                textFile.Close();
                }
                return true;
            }
            catch (System.Exception)
            {
                writeCurrentPos(freqPoint[0]);
            }
            return false;
        }

        /// <summary>
        /// The header holds each freqPoint divided by 1000000000 using integer division. For
        /// example, 5000000000 becomes 5 and 150000000000 becomes 150. The readers skip this line.
        /// </summary>
        public static void SaveTSGCalibrationFile(string serialNumber)
        {
            string sfile = SystemFolder.FoldersOperation.CalibrationFolderPath + "\\" + serialNumber;
            DirectoryInfo folder = new DirectoryInfo(sfile);

            if (!folder.Exists)
            {
                System.IO.Directory.CreateDirectory(sfile);
            }
            StreamWriter textFile = new StreamWriter(sfile + "\\tsg_calibration.txt");
            string outPut = string.Empty;

            for (int i = 0; i < freqPoint.Length; i++)
            {
                outPut += freqPoint[i] / 1000000000 + ",";
            }

            textFile.WriteLine(outPut.Substring(0, outPut.Length - 1));
            // Each level row writes a value line followed by an sg_oapwr line, giving 1 + 2·9 = 19
            // lines. That odd/even pairing is what readTSGCalibrationFile decodes.
            for (int i = 0; i < sg_cali_ampl_value.GetLongLength(0); i++)
            {
                outPut = string.Empty;
                string OApwrString = string.Empty;

                for (int j = 0; j < sg_cali_ampl_value.GetLongLength(1); j++)
                {

                    outPut += sg_cali_ampl_value[i, j] + ",";
                    OApwrString += sg_oapwr[i, j] + ",";
                }
                textFile.WriteLine(outPut.Substring(0, outPut.Length - 1));
                textFile.WriteLine(OApwrString.Substring(0, OApwrString.Length - 1));
            }
            textFile.Close();
        }

        /// <summary>
        /// Same layout and failure handling as the tsg reader. The even lines are parsed as ushort
        /// into sg_dac1 and copied into sg_dac2, so the two tables match after loading.
        /// </summary>
        public static bool readVSGCalibrationFile(string serialNumber)
        {
            try
            {
                string sfile = SystemFolder.FoldersOperation.CalibrationFolderPath + "\\" + serialNumber;
                DirectoryInfo folder = new DirectoryInfo(sfile);

                if (!folder.Exists)
                {
                    System.IO.Directory.CreateDirectory(sfile);
                }
                using (StreamReader textFile = new StreamReader(sfile + "\\vsg_calibration.txt"))
                {
                int line = 0;
                do
                {
                    string lineText = textFile.ReadLine();
                    if (line != 0)
                    {
                        string[] sValue = lineText.Split(new char[] { ',' });
                        if (line % 2 == 1)
                        {
                            for (int i = 0; i < sg_cali_ampl_value.GetLength(1); i++)
                            {
                                sg_cali_ampl_value[line / 2, i] = Convert.ToDouble(sValue[i]);
                            }
                        }
                        else
                        {
                            for (int i = 0; i < sg_dac1.GetLength(1); i++)
                            {
                                sg_dac1[line / 2 - 1, i] = Convert.ToUInt16(sValue[i]);
                                sg_dac2[line / 2 - 1, i] = sg_dac1[line / 2 - 1, i];
                            }
                        }
                    }
                    line++;
                }
                while (textFile.EndOfStream != true);
                textFile.Close();
                }
                return true;
            }
            catch (System.Exception)
            {
                writeCurrentPos(freqPoint[0]);
            }
            return false;
        }

        /// <summary>
        /// Only sg_dac1 is written alongside sg_cali_ampl_value; readVSGCalibrationFile fills
        /// sg_dac2 from those same values.
        /// </summary>
        public static void SaveVSGCalibrationFile(string serialNumber)
        {
            string sfile = SystemFolder.FoldersOperation.CalibrationFolderPath + "\\" + serialNumber;
            DirectoryInfo folder = new DirectoryInfo(sfile);

            if (!folder.Exists)
            {
                System.IO.Directory.CreateDirectory(sfile);
            }
            StreamWriter textFile = new StreamWriter(sfile + "\\vsg_calibration.txt");
            string outPut = string.Empty;

            for (int i = 0; i < freqPoint.Length; i++)
            {
                outPut += freqPoint[i] / 1000000000 + ",";
            }

            textFile.WriteLine(outPut.Substring(0, outPut.Length - 1));
            for (int i = 0; i < sg_cali_ampl_value.GetLongLength(0); i++)
            {
                outPut = string.Empty;
                string TSGMCGCString = string.Empty;

                for (int j = 0; j < sg_cali_ampl_value.GetLongLength(1); j++)
                {

                    outPut += sg_cali_ampl_value[i, j] + ",";
                    TSGMCGCString += sg_dac1[i, j] + ",";
                }
                textFile.WriteLine(outPut.Substring(0, outPut.Length - 1));
                textFile.WriteLine(TSGMCGCString.Substring(0, TSGMCGCString.Length - 1));
            }
            textFile.Close();
        }

        /// <summary>
        /// Returns (amplPoint index, freqPoint index) when both values are matched exactly, and
        /// null otherwise. The level uses double equality, so -10.0 finds row 2 but -10.0001 finds
        /// nothing. Both loops stop at the first match.
        /// </summary>
        public static Tuple<int, int> getATEValue(UInt64 freq, double ampl)
        {
            int seq = 0;
            int freqSeq = 0;
            bool is_ampl_exist = false,
                is_freq_exist = false;

            for (int i = 0; i < amplPoint.GetLength(0); i++)
            {
                if (ampl == amplPoint[i])
                {
                    seq = i;
                    is_ampl_exist = true;
                    break;
                }
            }

            for (int i = 0; i < freqPoint.GetLength(0); i++)
            {
                if (freq == freqPoint[i])
                {
                    freqSeq = i;
                    is_freq_exist = true;
                    break;
                }
            }

            if (is_ampl_exist)
            {
                if (is_freq_exist)
                {
                    
                    return new Tuple<int, int>(seq, freqSeq);
                }
            }

            return null;
        }

        /// <summary>
        /// Rounds to the nearest 0.25 by multiplying by 4, rounding to an int and dividing by 4.
        /// For example, 1.13 → 4.52 → 5 → 1.25. Convert.ToInt32 rounds halves to even, so 0.125 →
        /// 0.5 → 0 → 0 and 0.375 → 1.5 → 2 → 0.5.
        /// </summary>
        public static double formatCaliValue(double value)
        {
            return Convert.ToDouble(Convert.ToInt32(value * 4d)) / 4d;
        }
    }
}
