/*
 * Runs signal-generator calibration on a background worker and packs calibration tables for
 * transfer over the serial port. executeTSGATE and executeVSGATE walk the SGATE frequency and
 * amplitude grids. For each point they send the current parameters through SendCommand on the UI
 * thread, wait for readFromRSA306 to turn true, read the RSA306 level and search for a coarse
 * setting plus a quarter-step correction, storing results in tables indexed [amplitude,
 * frequency]. The shared flag sgATEStart is set by the Start methods and cleared by stopSGATE to
 * pause a run; either way the tables are saved and ATE_End runs on the UI thread.
 * makeCalibrationBuffer must run before sendCalibrationPackage, which slices CalibrationBuffer
 * into framed packages, while the chart and DataSequence helpers reset axes and buffers.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Collections.Generic;
using TeeChart;
using mcl_gen64;
using System.Management;
using System.Numerics;
using System.Threading;
using Unit;
using CustomizeButtons;
using System.Text;
using DevComponents.Instrumentation;
using Common;

namespace DORMEVAN
{
    public partial class MainForm : Form
    {
        #region ATE

        /// <summary>
        /// Calibrates the single-frequency, non-IQ output on TSGATEThread. For each frequency
        /// column i from readCurrentPos onward and each amplitude row j, it searches for the
        /// sg_oapwr value and a correction in 0.25 steps that bring the measured level to
        /// amplPoint[j]. It writes them to sg_oapwr[j, i] and sg_cali_ampl_value[j, i]. Cells the
        /// loop skips are not written here, so they keep whatever the tables held after
        /// readTSGCalibrationFile.
        /// </summary>
        private void executeTSGATE()
        {
            BELTANIX.SGATE.RSA306_Setting_Init();
            // Sets only the single-frequency mode before the loop; StartFreq and StartLevel are
            // then changed for each point.
            CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.WithPulse = false;
            CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.SingleFreq = true;
            CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.SweepingFreq = false;
            CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.HoppingFreq = false;
            CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.AmplDemod = false;
            CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.WithIQ = false;
            // An empty list means every frequency point is calibrated; only when sgSingleTest is
            // set does readFreqToTest get a chance to fill it and restrict the run to the listed
            // frequencies.
            BELTANIX.SGATE.freqPointToTest = new List<ulong>();

            if (sgSingleTest)
            {
                BELTANIX.SGATE.readFreqToTest();
            }

            BELTANIX.SGATE.readTSGCalibrationFile(CurrentBELTANIXDongle.SerialNumber);
            // Index of the first frequency column to process, so a run can begin partway through
            // freqPoint rather than at 0.
            int start = BELTANIX.SGATE.readCurrentPos();

            // The RSA306 stays connected for the whole sweep and is disconnected once after the
            // loop, whether the run finished or was paused.
            BELTANIX.RSA306.Connect(0);

            for (int i = start; i < BELTANIX.SGATE.freqPoint.Length; i++)
            {
                // Records the frequency of the column about to be processed, before any of its
                // amplitude rows are measured.
                BELTANIX.SGATE.writeCurrentPos((UInt64)BELTANIX.SGATE.freqPoint[i]);

                for (int j = 0; j < BELTANIX.SGATE.amplPoint.Length; j++)
                {
                    // A zero entry in freqPoint means nothing is measured or written for that
                    // column.
                    if (BELTANIX.SGATE.freqPoint[i] == 0)
                        continue;

                    // The amplitude row of 10 is skipped at and above highFreq, leaving its table
                    // entries untouched there.
                    if (BELTANIX.SGATE.amplPoint[j] == 10)
                    {
                        if (BELTANIX.SGATE.freqPoint[i] >= BELTANIX.SGATE.highFreq)
                        {
                            continue;
                        }
                    }

                    // Above maxFreq nothing is measured: the entries are copied from column i - 1,
                    // which exists only when i > 0, so a run of such columns carries the last
                    // measured values forward.
                    if (BELTANIX.SGATE.freqPoint[i] > BELTANIX.SGATE.maxFreq)
                    {
                        BELTANIX.SGATE.sg_cali_ampl_value[j, i] = BELTANIX.SGATE.sg_cali_ampl_value[j, i - 1];
                        BELTANIX.SGATE.sg_oapwr[j, i] = BELTANIX.SGATE.sg_oapwr[j, i - 1];
                    }
                    else
                    {
                        // With a non-empty test list, a column whose frequency is not in the list
                        // is skipped for this row.
                        if (BELTANIX.SGATE.freqPointToTest.Count != 0)
                        {
                            bool find = false;
                            foreach (ulong testFreq in BELTANIX.SGATE.freqPointToTest)
                            {
                                if (testFreq == BELTANIX.SGATE.freqPoint[i])
                                {
                                    find = true;
                                    break;
                                }
                            }
                            if (find == false)
                                continue;
                        }

                        CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.StartFreq = BELTANIX.SGATE.freqPoint[i];
                        CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.StartLevel = BELTANIX.SGATE.amplPoint[j];
                        // The RSA306 is set up for the point before SendCommand runs; the
                        // frequency is passed divided by 1000.
                        BELTANIX.SGATE.setRSA306(CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.StartFreq / 1000, CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.StartLevel);

                        double value = 0;
                        sg_cali_ampl = 0;
                        // The search starts from this cell's default coarse power; the previous_*
                        // values hold the last setting that measured too low, for the fallback
                        // below.
                        sg_oapwr = BELTANIX.SGATE.default_sg_oapwr[j, i];
                        previous_sg_cali_ampl = 0;
                        previous_sg_oapwr = sg_oapwr;

                        // Search loop. Example with target -20 and a step of 1: sg_oapwr 30 reads
                        // -21.3, giving error -1.3, so 30 is remembered and 31 tried. Setting 31
                        // reads -19.6, giving error 0.4, and because the earlier error is larger
                        // in size the current one is kept. Convert.ToInt32(1.6) is 2, giving a
                        // correction of 0.5 at sg_oapwr 31.
                        int testCount = 0;
                        double error = 0;
                        double previous_error = 0;
                        do
                        {
                            // Cleared before each trigger so the wait below does not pass on a
                            // flag left true from the previous pass.
                            readFromRSA306 = false;
                            // EndInvoke on the BeginInvoke result blocks this worker until
                            // SendCommand has finished on the UI thread.
                            this.EndInvoke(this.BeginInvoke(new SendCommandInvoke(SendCommand), new Object[] { }));
                            // Spins until readFromRSA306 turns true; nothing in this method sets
                            // it, so the change must come from elsewhere.
                            do
                            {

                            } while (readFromRSA306 == false);
                            value = BELTANIX.SGATE.ReadFromRSA306(500);
                            Console.WriteLine("value:" + value);
                            // A negative error means the level measured below the target.
                            error = value - CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.StartLevel;
                            if (error < 0)
                            {
                                previous_sg_cali_ampl = sg_cali_ampl;
                                previous_sg_oapwr = sg_oapwr;
                                previous_error = error;
                                sg_cali_ampl = 0;
                                // Too low: remember this setting and error, then raise the coarse
                                // power by this cell's step and measure again.
                                sg_oapwr += BELTANIX.SGATE.default_sg_oapwr_step[j, i];
                                // 63 is the ceiling for sg_oapwr. At the ceiling the remaining
                                // shortfall becomes the correction, rounded to 0.25: error -1.1
                                // gives -4.4, then -4, then -1.0. It is clamped to -max_cali_error
                                // if larger in size, and the search ends either way.
                                if (sg_oapwr > 63)
                                {
                                    sg_oapwr = 63;
                                    sg_cali_ampl = Convert.ToDouble(Convert.ToInt32(error * 4)) / 4;
                                    if (Math.Abs(sg_cali_ampl) <= BELTANIX.SGATE.max_cali_error) break;
                                    sg_cali_ampl = -BELTANIX.SGATE.max_cali_error;
                                    break;
                                }
                            }
                            else
                            {
                                // On the first pass there is no earlier reading to compare. Later,
                                // the previous setting wins when its error was smaller in size and
                                // the current overshoot exceeds max_cali_error. For example,
                                // previous -0.3 and current +1.7 with a limit of 1 restores the
                                // previous sg_oapwr and gives a correction of -0.25, since
                                // Convert.ToInt32(-1.2) is -1.
                                if (testCount != 0)
                                {
                                    if (Math.Abs(previous_error) < Math.Abs(error) && Math.Abs(error) > BELTANIX.SGATE.max_cali_error)
                                    {
                                        sg_cali_ampl = Convert.ToDouble(Convert.ToInt32(previous_error * 4)) / 4;
                                        error = previous_error;
                                        sg_oapwr = previous_sg_oapwr;
                                    }
                                    else
                                    {
                                        sg_cali_ampl = Convert.ToDouble(Convert.ToInt32(error * 4)) / 4;
                                    }
                                }
                                else
                                {
                                    sg_cali_ampl = Convert.ToDouble(Convert.ToInt32(error * 4)) / 4;
                                }

                                // The correction is clamped to plus or minus max_cali_error, and a
                                // non-negative error always ends the search here, with or without
                                // clamping.
                                if (sg_cali_ampl > BELTANIX.SGATE.max_cali_error) { sg_cali_ampl = BELTANIX.SGATE.max_cali_error; }
                                if (sg_cali_ampl < -BELTANIX.SGATE.max_cali_error)
                                {
                                    sg_cali_ampl = -BELTANIX.SGATE.max_cali_error;
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            // If every pass reads low and 63 is never reached, the loop stops
                            // after testMaxCount passes with sg_cali_ampl still 0 and sg_oapwr at
                            // its last raised value.
                            testCount++;
                        } while (testCount < BELTANIX.SGATE.testMaxCount);
                        // Results are stored at [amplitude row, frequency column].
                        BELTANIX.SGATE.sg_cali_ampl_value[j, i] = sg_cali_ampl;
                        BELTANIX.SGATE.sg_oapwr[j, i] = sg_oapwr;

                        Console.WriteLine("freq:" + BELTANIX.SGATE.freqPoint[i] + " ampl:" + BELTANIX.SGATE.amplPoint[j] + " cali:" + sg_cali_ampl + " oa pwr:" + sg_oapwr + " error:" + error + " count:" + testCount);

                        // The RSA306 is stopped and disabled after each measured point; the next
                        // point calls setRSA306 again before measuring.
                        BELTANIX.RSA306.Stop();
                        BELTANIX.RSA306.SetEnable(false);

                        // The pause flag is checked after each measured point; this break only
                        // leaves the amplitude loop, and the check after the loop leaves the
                        // frequency loop.
                        if (sgATEStart == false)
                        {
                            System.Console.WriteLine("ATE Pause");
                            break;
                        }
                    }
                }

                // Also checked after every column, including columns where nothing was measured.
                if (sgATEStart == false)
                {
                    System.Console.WriteLine("ATE Pause");
                    break;
                }
            }

            // Reached after a full sweep or a pause; in both cases the tables are saved, so a
            // paused run still writes the values measured so far.
            BELTANIX.RSA306.Disconnect();

            BELTANIX.SGATE.SaveTSGCalibrationFile(CurrentBELTANIXDongle.SerialNumber);

            // ATE_End updates controls, so it is marshalled to the UI thread, and the worker waits
            // for it before exiting.
            this.EndInvoke(this.BeginInvoke(new ATEEndInvoke(ATE_End), new Object[] { }));
        }

        /// <summary>
        /// Runs the same sweep as executeTSGATE for the IQ output, but the coarse setting searched
        /// is sg_dac1, with sg_dac2 kept equal. The correction is the average of three accepted
        /// readings. The loop has no pass limit: it ends only after three readings within the upper
        /// bound, or when sg_dac1 reaches 0 while the level is still too high.
        /// </summary>
        private void executeVSGATE()
        {
            BELTANIX.SGATE.RSA306_Setting_Init();
            CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.WithPulse = false;
            CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.SingleFreq = true;
            CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.SweepingFreq = false;
            CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.HoppingFreq = false;
            CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.AmplDemod = false;
            CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.WithIQ = true;
            BELTANIX.SGATE.freqPointToTest = new List<ulong>();

            if (sgSingleTest)
            {
                BELTANIX.SGATE.readFreqToTest();
            }

            BELTANIX.SGATE.readVSGCalibrationFile(CurrentBELTANIXDongle.SerialNumber);
            int start = BELTANIX.SGATE.readCurrentPos();

            BELTANIX.RSA306.Connect(0);

            for (int i = start; i < BELTANIX.SGATE.freqPoint.Length; i++)
            {
                BELTANIX.SGATE.writeCurrentPos((UInt64)BELTANIX.SGATE.freqPoint[i]);

                for (int j = 0; j < BELTANIX.SGATE.amplPoint.Length; j++)
                {
                    if (BELTANIX.SGATE.freqPoint[i] == 0)
                        continue;

                    if (BELTANIX.SGATE.amplPoint[j] == 10)
                    {
                        if (BELTANIX.SGATE.freqPoint[i] >= BELTANIX.SGATE.highFreq)
                        {
                            continue;
                        }
                    }

                    if (BELTANIX.SGATE.freqPoint[i] > BELTANIX.SGATE.maxFreq)
                    {
                        BELTANIX.SGATE.sg_cali_ampl_value[j, i] = BELTANIX.SGATE.sg_cali_ampl_value[j, i - 1];
                        BELTANIX.SGATE.sg_oapwr[j, i] = BELTANIX.SGATE.sg_oapwr[j, i - 1];
                    }
                    else
                    {
                        if (BELTANIX.SGATE.freqPointToTest.Count != 0)
                        {
                            bool find = false;
                            foreach (ulong testFreq in BELTANIX.SGATE.freqPointToTest)
                            {
                                if (testFreq == BELTANIX.SGATE.freqPoint[i])
                                {
                                    find = true;
                                    break;
                                }
                            }
                            if (find == false)
                                continue;
                        }

                        CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.StartFreq = BELTANIX.SGATE.freqPoint[i];
                        CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.StartLevel = BELTANIX.SGATE.amplPoint[j];
                        BELTANIX.SGATE.setRSA306(CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.StartFreq / 1000, CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.StartLevel);

                        double value = 0;
                        sg_cali_ampl = 0;
                        // Both DAC values start from the same default and stay equal throughout
                        // the search.
                        sg_dac1 = BELTANIX.SGATE.default_sg_dac;
                        sg_dac2 = BELTANIX.SGATE.default_sg_dac;

                        // Divisor applied to sg_dac1 each time the level reads too high.
                        int minusDac = 4;
                        int testCount = 0;
                        double error = 0;
                        // Sum of the accepted errors, averaged once testCount reaches 3.
                        double errorSum = 0;
                        bool dacAtMinimum = false;

                        while (true)
                        {
                            readFromRSA306 = false;
                            this.EndInvoke(this.BeginInvoke(new SendCommandInvoke(SendCommand), new Object[] { }));
                            do
                            {

                            } while (readFromRSA306 == false);

                            double delay=0.8;
                            //between -40dBm and -70dBm, delay more time
                            if ((BELTANIX.SGATE.amplPoint[j] <= -40) && (BELTANIX.SGATE.amplPoint[j] >= -70))
                                delay = 3;

                            
                            // The value passed to ReadFromRSA306 is 800 normally and 3000 for
                            // targets from -70 to -40 inclusive.
                            value = BELTANIX.SGATE.ReadFromRSA306((int)(1000 * delay));
                            Console.WriteLine("value:" + value);
                            error = value - CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.StartLevel;
                            // Only an overshoot beyond max_cali_error changes the DAC; any reading
                            // below the target, however far, counts as accepted.
                            if (error > BELTANIX.SGATE.max_cali_error)
                            {
                                // When the DAC is already 0 and the level is still too high, the
                                // current error rounded to 0.25 becomes the correction and the
                                // averaging is skipped.
                                if (sg_dac1 == 0)
                                {
                                    sg_cali_ampl = Convert.ToDouble(Convert.ToInt32(error * 4)) / 4;
                                    dacAtMinimum = true;
                                    break;
                                }
                                else
                                {
                                    // Each overshoot divides the DAC by 4 but keeps errorSum, so
                                    // readings accepted before a reduction are still included in
                                    // the average.
                                    sg_dac1 = Convert.ToUInt16(sg_dac1 / minusDac);
                                    sg_dac2 = sg_dac1;
                                }
                            }
                            else
                            {
                                errorSum += error;
                                testCount++;
                                if (testCount == 3)
                                    break;
                            }
                        }
                        // Example: accepted errors 0.3, 0.5 and 0.2 sum to 1.0. 1.0 / 3 * 4 is
                        // about 1.33, Convert.ToInt32 gives 1, and the correction is 0.25.
                        if (!dacAtMinimum)
                            sg_cali_ampl = Convert.ToDouble(Convert.ToInt32(errorSum / testCount * 4)) / 4;
                        BELTANIX.SGATE.sg_cali_ampl_value[j, i] = sg_cali_ampl;
                        // sg_dac2 always equals sg_dac1 here, so both tables receive the same
                        // value.
                        BELTANIX.SGATE.sg_dac1[j, i] = sg_dac1;
                        BELTANIX.SGATE.sg_dac2[j, i] = sg_dac2;

                        Console.WriteLine("freq:" + BELTANIX.SGATE.freqPoint[i] + " ampl:" + BELTANIX.SGATE.amplPoint[j] + " cali:" + sg_cali_ampl + " dac1:" + sg_dac1 + " dac2:" + sg_dac2 + " error:" + error + " count:" + testCount);

                        BELTANIX.RSA306.Stop();
                        BELTANIX.RSA306.SetEnable(false);

                        // As in executeTSGATE, a pause leaves the amplitude loop here and the
                        // frequency loop below, and the partial table is still saved.
                        if (sgATEStart == false)
                        {
                            System.Console.WriteLine("ATE Pause");
                            break;
                        }
                    }
                }

                if (sgATEStart == false)
                {
                    System.Console.WriteLine("ATE Pause");
                    break;
                }
            }

            BELTANIX.RSA306.Disconnect();

            BELTANIX.SGATE.SaveVSGCalibrationFile(CurrentBELTANIXDongle.SerialNumber);
            this.EndInvoke(this.BeginInvoke(new ATEEndInvoke(ATE_End), new Object[] { }));
        }

        /// <summary>
        /// Runs on the UI thread, invoked by either worker at the end of a full or paused run;
        /// label 10 shows the stopped state.
        /// </summary>
        private void ATE_End()
        {
            lblTSGInfoContent[10].Text = "Stop";
            Display_Message("ATE Completely");
        }

        /// <summary>
        /// Sets sgATEStart before the thread check, so calling this while a paused worker is still
        /// finishing its current point lets that worker carry on rather than starting a second one.
        /// A new background thread is created only when none exists or the last one has exited;
        /// being a background thread, it does not keep the process alive.
        /// </summary>
        private void StartTSGATEThread()
        {
            sgATEStart = true;
            if (TSGATEThread == null || TSGATEThread.IsAlive == false)
            {
                TSGATEThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.executeTSGATE));
                TSGATEThread.IsBackground = true;
                TSGATEThread.Start();
            }
        }

        /// <summary>
        /// Follows the same start rule as StartTSGATEThread for executeVSGATE; the two workers
        /// share sgATEStart, so starting either one sets the flag for both.
        /// </summary>
        private void StartVSGATEThread()
        {
            sgATEStart = true;
            if (VSGATEThread == null || VSGATEThread.IsAlive == false)
            {
                VSGATEThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.executeVSGATE));
                VSGATEThread.IsBackground = true;
                VSGATEThread.Start();
            }
        }

        /// <summary>
        /// Only requests a pause: the running worker sees the cleared flag after its current point
        /// or column, then disconnects, saves and calls ATE_End. This method does not wait for it.
        /// </summary>
        private void stopSGATE()
        {
            sgATEStart = false;
        }
        #endregion ATE

        #region LanraBex

        #region Set Parameter And Chart

        /// <summary>
        /// Sets the bottom axis of the IQ raw-data chart to plus or minus deviation in ten steps
        /// and fills series 0 with null points labelled with the scaled frequency at each step.
        /// deviation * 2 / 10 is integer division: deviation 5000 gives increment 1000 and eleven
        /// points from -5000 to 5000.
        /// </summary>
        private void setFreqTableChart(UInt64 deviation)
        {
            tchIQRawData.Axis.Bottom.Increment = deviation * 2 / 10;
            tchIQRawData.Axis.Bottom.SetMinMax(-Convert.ToInt64(deviation), deviation);
            // Picks one display unit from the deviation so every label and the axis title share
            // it.
            string freqUnit = UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, deviation);

            tchIQRawData.Series(0).Clear();
            for (double i = tchIQRawData.Axis.Bottom.Minimum; i <= tchIQRawData.Axis.Bottom.Maximum; i += tchIQRawData.Axis.Bottom.Increment)
            {
                tchIQRawData.Series(0).AddNullXY(i, 0, UnitConversion.ReturnValueWithUnit(i, freqUnit).ToString());
            }
            tchIQRawData.Axis.Bottom.Title.Caption = Constant.SpectralAnalysisAxisTitle[1] + "[" + freqUnit + "]";
        }

        /// <summary>
        /// Prepares the phase-shift chart. The bottom axis spans symbolNumber * symbol in ten steps
        /// and the left axis spans plus or minus deviation in ten steps. Series 0 gets null points
        /// at x = 0 labelled with each left-axis frequency, and the unit goes into the sub-header
        /// rather than an axis title.
        /// </summary>
        private void setFMChart(UInt64 deviation, int symbolNumber, int symbol)
        {
            tchIQPhaseShift.Axis.Bottom.SetMinMax(0, symbolNumber * symbol);
            tchIQPhaseShift.Axis.Bottom.Increment = (tchIQPhaseShift.Axis.Bottom.Maximum - tchIQPhaseShift.Axis.Bottom.Minimum) / 10;
            tchIQPhaseShift.Axis.Left.Increment = deviation * 2 / 10;
            tchIQPhaseShift.Axis.Left.SetMinMax(-Convert.ToInt64(deviation), deviation);
            string freqUnit = UnitConversion.ReturnPerfertUnit(CustomizeButtons.SecondFunctionButtonInfo.Unit.Frequency, deviation);
            tchIQPhaseShift.Series(0).Clear();
            for (double i = tchIQPhaseShift.Axis.Left.Minimum; i <= tchIQPhaseShift.Axis.Left.Maximum; i += tchIQPhaseShift.Axis.Left.Increment)
            {
                tchIQPhaseShift.Series(0).AddNullXY(0, i, UnitConversion.ReturnValueWithUnit(i, freqUnit).ToString());
            }
            tchIQPhaseShift.SubHeader.Text[0] = Constant.SpectralAnalysisAxisTitle[1] + "[" + freqUnit + "]";
        }

        /// <summary>
        /// Scales the phase-tree chart to symbol * phaseTreeCount across and plus or minus
        /// phaseTreeLeftValue up, each axis in ten steps.
        /// </summary>
        private void setPhaseTreeChart(int symbol, int phaseTreeCount, int phaseTreeLeftValue)
        {
            tchPhaseTree.Axis.Bottom.SetMinMax(0, symbol * phaseTreeCount);
            tchPhaseTree.Axis.Bottom.Increment = (tchPhaseTree.Axis.Bottom.Maximum - tchPhaseTree.Axis.Bottom.Minimum) / 10;
            tchPhaseTree.Axis.Left.SetMinMax(-phaseTreeLeftValue, phaseTreeLeftValue);
            tchPhaseTree.Axis.Left.Increment = (tchPhaseTree.Axis.Left.Maximum - tchPhaseTree.Axis.Left.Minimum) / 10;
        }

        #endregion Set Parameter And Chart

        #region DataSequenc Support

        /// <summary>
        /// Resets DataSequence and its index, then allocates buffers for the first mode that
        /// applies, in this order: colour, two-to-one sweep, log sweep, hopping, frequency-time,
        /// plain. The three sweep modes allocate alike: two buffers of FFTCaculationPoints and a
        /// third of SeriesArraySize. Only the plain mode clears the max and average state.
        /// </summary>
        private void DataSequenceInit()
        {
            DataSequence.Initialize();
            DataSequenceIndex = 0;
            // Colour mode gets one buffer per series (SeriesAmount), each SeriesArraySize long.
            if (useColor)
            {
                for (int i = 0; i < CurrentBELTANIXDongle.SADongleParameter.Figure.SeriesAmount; i++)
                {
                    DataSequence[i] = new double[CurrentBELTANIXDongle.SADongleParameter.Figure.SeriesArraySize];
                }
            }
            else if (CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.UseSweepTwoToOne == true)
            {
                DataSequence[0] = new double[CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints];
                DataSequence[1] = new double[CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints];
                DataSequence[2] = new double[CurrentBELTANIXDongle.SADongleParameter.Figure.SeriesArraySize];
            }
            else if (CurrentBELTANIXDongle.SADongleParameter.LogSweep.UseLogSweep == true)
            {
                DataSequence[0] = new double[CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints];
                DataSequence[1] = new double[CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints];
                DataSequence[2] = new double[CurrentBELTANIXDongle.SADongleParameter.Figure.SeriesArraySize];
            }
            else if (CurrentBELTANIXDongle.SADongleParameter.Hopping.UseHopping == true)
            {
                DataSequence[0] = new double[CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints];
                DataSequence[1] = new double[CurrentBELTANIXDongle.SADongleParameter.FFTCaculationPoints];
                DataSequence[2] = new double[CurrentBELTANIXDongle.SADongleParameter.Figure.SeriesArraySize];
            }
            else if (CurrentBELTANIXDongle.SADongleParameter.FreqTime.UseFreqTime == true)
            {
                waterfallX.Clear();
                waterfallY.Clear();
                waterfallZ.Clear();
                waterfallSide.Clear();
                waterfallBottom.Clear();

                // STFT mode 0 builds 2 * divider - 1 rows. For each row k it adds one X entry per
                // bin from startPos to endPos - 1, shifted to start at 0, with k in Z. With
                // divider 4, startPos 10 and endPos 20, that is 7 rows of 10 points, or 70 entries
                // each in X and Z.
                if (CurrentBELTANIXDongle.SADongleParameter.FreqTime.STFTModeIndex == 0)
                {
                    for (int k = 0; k < (2 * CurrentBELTANIXDongle.SADongleParameter.FreqTime.divider - 1); k++)
                    {
                        for (int i = CurrentBELTANIXDongle.SADongleParameter.FreqTime.startPos; i < CurrentBELTANIXDongle.SADongleParameter.FreqTime.endPos; i++)
                        {
                            waterfallX.Add(i - CurrentBELTANIXDongle.SADongleParameter.FreqTime.startPos);
                            waterfallZ.Add(k);
                        }
                    }
                }
                else
                {
                    // Other STFT modes store one entry per row: its index in Z, a side value of
                    // -50, and the last row index (2 * divider - 2) as the bottom value.
                    for (int k = 0; k < (2 * CurrentBELTANIXDongle.SADongleParameter.FreqTime.divider - 1); k++)
                    {
                        waterfallZ.Add(k);
                        waterfallSide.Add(-50);
                        waterfallBottom.Add(2 * CurrentBELTANIXDongle.SADongleParameter.FreqTime.divider - 2);
                    }
                }
            }
            else
            {
                DataSequence[0] = new double[CurrentBELTANIXDongle.SADongleParameter.Figure.SeriesArraySize];
                maxData.Clear();
                dicAverageArray.Clear();
                averageDPTR = 0;
                aveData.Clear();
            }

        }

        #endregion DataSequenc Support

        #endregion LanraBex

        /// <summary>
        /// Serializes one set of calibration tables into CalibrationBuffer for
        /// sendCalibrationPackage; byte 0 is a placeholder later set to the package count minus
        /// one. Types 0 to 2 then write the frequency count as two little-endian bytes and the
        /// amplitude count as one byte (low 8 bits only). Next come each frequency as a 16-bit
        /// little-endian value, each amplitude as an 8-byte double, and the tables row-major. Type
        /// 3 writes only Scope.cal values, and any other type leaves only byte 0.
        /// </summary>
        private void makeCalibrationBuffer(byte type)
        {
            CalibrationBuffer.Clear();
            CalibrationBuffer.Add(0);
            if (type == 0)
            {
                CalibrationBuffer.Add(Convert.ToByte(BELTANIX.SGATE.freqPoint.Length & 255));
                CalibrationBuffer.Add(Convert.ToByte(BELTANIX.SGATE.freqPoint.Length >> 8 & 255));
                CalibrationBuffer.Add(Convert.ToByte(BELTANIX.SGATE.amplPoint.Length & 255));
                foreach (ulong freq in BELTANIX.SGATE.freqPoint)
                {
                    // Integer division keeps only whole units of 1000000000: 2500000000 becomes 2,
                    // and anything below 1000000000 becomes 0.
                    CalibrationBuffer.Add(Convert.ToByte(freq / 1000000000UL & 255UL));
                    CalibrationBuffer.Add(Convert.ToByte(freq / 1000000000UL >> 8 & 255UL));
                }
                foreach (double ampl in BELTANIX.SGATE.amplPoint)
                {
                    // BitConverter.GetBytes follows the host's byte order, so the eight bytes are
                    // in the machine's endianness.
                    byte[] bytes = BitConverter.GetBytes(ampl);
                    CalibrationBuffer.Add(bytes[0]);
                    CalibrationBuffer.Add(bytes[1]);
                    CalibrationBuffer.Add(bytes[2]);
                    CalibrationBuffer.Add(bytes[3]);
                    CalibrationBuffer.Add(bytes[4]);
                    CalibrationBuffer.Add(bytes[5]);
                    CalibrationBuffer.Add(bytes[6]);
                    CalibrationBuffer.Add(bytes[7]);
                }
                // The correction table is written row by row, so all frequency columns of
                // amplitude row 0 come first; sg_oapwr follows as one byte per cell.
                for (int row = 0; row < BELTANIX.SGATE.sg_cali_ampl_value.GetLongLength(0); row++)
                {
                    for (int col = 0; col < BELTANIX.SGATE.sg_cali_ampl_value.GetLongLength(1); col++)
                    {
                        byte[] bytes = BitConverter.GetBytes(BELTANIX.SGATE.sg_cali_ampl_value[row, col]);
                        CalibrationBuffer.Add(bytes[0]);
                        CalibrationBuffer.Add(bytes[1]);
                        CalibrationBuffer.Add(bytes[2]);
                        CalibrationBuffer.Add(bytes[3]);
                        CalibrationBuffer.Add(bytes[4]);
                        CalibrationBuffer.Add(bytes[5]);
                        CalibrationBuffer.Add(bytes[6]);
                        CalibrationBuffer.Add(bytes[7]);
                    }
                }
                for (int row = 0; row < BELTANIX.SGATE.sg_oapwr.GetLongLength(0); row++)
                {
                    for (int col = 0; col < BELTANIX.SGATE.sg_oapwr.GetLongLength(1); col++)
                    {
                        CalibrationBuffer.Add(BELTANIX.SGATE.sg_oapwr[row, col]);
                    }
                }
            }
            else if (type == 1)
            {
                // Uses the same header, point lists and correction table as type 0; the coarse
                // table is sg_dac1 as 16-bit little-endian values, and sg_dac2 is not sent.
                CalibrationBuffer.Add(Convert.ToByte(BELTANIX.SGATE.freqPoint.Length & 255));
                CalibrationBuffer.Add(Convert.ToByte(BELTANIX.SGATE.freqPoint.Length >> 8 & 255));
                CalibrationBuffer.Add(Convert.ToByte(BELTANIX.SGATE.amplPoint.Length & 255));
                foreach (ulong freq in BELTANIX.SGATE.freqPoint)
                {
                    CalibrationBuffer.Add(Convert.ToByte(freq / 1000000000UL & 255UL));
                    CalibrationBuffer.Add(Convert.ToByte(freq / 1000000000UL >> 8 & 255UL));
                }
                foreach (double ampl in BELTANIX.SGATE.amplPoint)
                {
                    byte[] bytes = BitConverter.GetBytes(ampl);
                    CalibrationBuffer.Add(bytes[0]);
                    CalibrationBuffer.Add(bytes[1]);
                    CalibrationBuffer.Add(bytes[2]);
                    CalibrationBuffer.Add(bytes[3]);
                    CalibrationBuffer.Add(bytes[4]);
                    CalibrationBuffer.Add(bytes[5]);
                    CalibrationBuffer.Add(bytes[6]);
                    CalibrationBuffer.Add(bytes[7]);
                }
                for (int row = 0; row < BELTANIX.SGATE.sg_cali_ampl_value.GetLongLength(0); row++)
                {
                    for (int col = 0; col < BELTANIX.SGATE.sg_cali_ampl_value.GetLongLength(1); col++)
                    {
                        byte[] bytes = BitConverter.GetBytes(BELTANIX.SGATE.sg_cali_ampl_value[row, col]);
                        CalibrationBuffer.Add(bytes[0]);
                        CalibrationBuffer.Add(bytes[1]);
                        CalibrationBuffer.Add(bytes[2]);
                        CalibrationBuffer.Add(bytes[3]);
                        CalibrationBuffer.Add(bytes[4]);
                        CalibrationBuffer.Add(bytes[5]);
                        CalibrationBuffer.Add(bytes[6]);
                        CalibrationBuffer.Add(bytes[7]);
                    }
                }
                for (int row = 0; row < BELTANIX.SGATE.sg_dac1.GetLongLength(0); row++)
                {
                    for (int col = 0; col < BELTANIX.SGATE.sg_dac1.GetLongLength(1); col++)
                    {
                        CalibrationBuffer.Add(Convert.ToByte(BELTANIX.SGATE.sg_dac1[row, col] & 255));
                        CalibrationBuffer.Add(Convert.ToByte(BELTANIX.SGATE.sg_dac1[row, col] >> 8 & 255));
                    }
                }
            }
            else if (type == 2)
            {
                // Type 2 takes its grids from CallaZa.BELTANIXDongleFunction. The calAmplLevel
                // integers are widened to double before encoding so the layout matches types 0 and
                // 1, and calData follows row-major.
                CalibrationBuffer.Add(Convert.ToByte(CallaZa.BELTANIXDongleFunction.calFreqRef.Length & 255));
                CalibrationBuffer.Add(Convert.ToByte(CallaZa.BELTANIXDongleFunction.calFreqRef.Length >> 8 & 255));
                CalibrationBuffer.Add(Convert.ToByte(CallaZa.BELTANIXDongleFunction.calAmplLevel.Length & 255));
                foreach (ulong freq in CallaZa.BELTANIXDongleFunction.calFreqRef)
                {
                    CalibrationBuffer.Add(Convert.ToByte(freq / 1000000000UL & 255UL));
                    CalibrationBuffer.Add(Convert.ToByte(freq / 1000000000UL >> 8 & 255UL));
                }
                foreach (int level in CallaZa.BELTANIXDongleFunction.calAmplLevel)
                {
                    byte[] bytes = BitConverter.GetBytes(Convert.ToDouble(level));
                    CalibrationBuffer.Add(bytes[0]);
                    CalibrationBuffer.Add(bytes[1]);
                    CalibrationBuffer.Add(bytes[2]);
                    CalibrationBuffer.Add(bytes[3]);
                    CalibrationBuffer.Add(bytes[4]);
                    CalibrationBuffer.Add(bytes[5]);
                    CalibrationBuffer.Add(bytes[6]);
                    CalibrationBuffer.Add(bytes[7]);
                }
                for (int row = 0; row < CallaZa.BELTANIXDongleFunction.calData.GetLongLength(0); row++)
                {
                    for (int col = 0; col < CallaZa.BELTANIXDongleFunction.calData.GetLongLength(1); col++)
                    {
                        byte[] bytes = BitConverter.GetBytes(CallaZa.BELTANIXDongleFunction.calData[row, col]);
                        CalibrationBuffer.Add(bytes[0]);
                        CalibrationBuffer.Add(bytes[1]);
                        CalibrationBuffer.Add(bytes[2]);
                        CalibrationBuffer.Add(bytes[3]);
                        CalibrationBuffer.Add(bytes[4]);
                        CalibrationBuffer.Add(bytes[5]);
                        CalibrationBuffer.Add(bytes[6]);
                        CalibrationBuffer.Add(bytes[7]);
                    }
                }
            }
            else if (type == 3)
            {
                // Type 3 has no counts or grids, only every Scope.cal value as eight bytes.
                for (int index = 0; index < CurrentBELTANIXDongle.SADongleParameter.Scope.cal.GetLength(0); index++)
                {
                    byte[] bytes = BitConverter.GetBytes(CurrentBELTANIXDongle.SADongleParameter.Scope.cal[index]);
                    CalibrationBuffer.Add(bytes[0]);
                    CalibrationBuffer.Add(bytes[1]);
                    CalibrationBuffer.Add(bytes[2]);
                    CalibrationBuffer.Add(bytes[3]);
                    CalibrationBuffer.Add(bytes[4]);
                    CalibrationBuffer.Add(bytes[5]);
                    CalibrationBuffer.Add(bytes[6]);
                    CalibrationBuffer.Add(bytes[7]);
                }
            }

            // Ceiling division over the whole buffer, including byte 0: 1000 bytes with
            // everyCaliDataLength 256 gives 3 with remainder 232, so 4 packages and byte 0 = 3.
            // Convert.ToByte throws OverflowException if more than 256 packages are needed.
            int packageCount = CalibrationBuffer.Count / everyCaliDataLength;
            if (CalibrationBuffer.Count % everyCaliDataLength != 0)
            {
                packageCount++;
            }
            CalibrationBuffer[0] = Convert.ToByte(packageCount - 1);
        }

        /// <summary>
        /// Sends package seq of the buffer built by makeCalibrationBuffer. The payload is up to
        /// everyCaliDataLength bytes starting at seq * everyCaliDataLength, so package 0 also
        /// carries the count byte. seq values from 0 to CalibrationBuffer[0] cover the whole
        /// buffer.
        /// </summary>
        private void sendCalibrationPackage(byte type, byte seq)
        {
            int length = 0;
            // The header holds two fixed bytes, the type, the last package index, seq and a zero
            // byte; bytes 6 and 7 are filled after the payload.
            CalibrationTxBuffer[0] = 16;
            length++;
            CalibrationTxBuffer[1] = 18;
            length++;
            CalibrationTxBuffer[2] = type;
            length++;
            CalibrationTxBuffer[3] = CalibrationBuffer[0];
            length++;
            CalibrationTxBuffer[4] = seq;
            length++;
            CalibrationTxBuffer[5] = 0;
            length++;
            // The payload starts at offset 8, and length counts it on top of the six header bytes
            // already written.
            int position = 8;
            for (int i = seq * everyCaliDataLength; i < CalibrationBuffer.Count; i++)
            {
                CalibrationTxBuffer[position++] = CalibrationBuffer[i];
                length++;
                if (position >= everyCaliDataLength + 8)
                {
                    break;
                }
            }
            // Here length is 6 + n for n payload bytes, so byte 6 gets the low byte of n; after
            // one increment, byte 7 gets the high byte of n. A payload of 256 bytes gives 0 and 1.
            CalibrationTxBuffer[6] = Convert.ToByte(length - 6 & 255);
            length++;
            CalibrationTxBuffer[7] = Convert.ToByte(length - 7 >> 8 & 255);
            length++;
            // The trailer is four 170 bytes and two fixed bytes. The frame written is n + 14 bytes
            // long, so CalibrationTxBuffer must hold at least everyCaliDataLength + 14.
            CalibrationTxBuffer[length] = 170;
            length++;
            CalibrationTxBuffer[length] = 170;
            length++;
            CalibrationTxBuffer[length] = 170;
            length++;
            CalibrationTxBuffer[length] = 170;
            length++;
            CalibrationTxBuffer[length] = 16;
            length++;
            CalibrationTxBuffer[length] = 3;
            length++;
            mySerialPort.Write(CalibrationTxBuffer, 0, length);
        }

        /// <summary>
        /// Sends one package of ad9106SramData in the same frame layout with a different second
        /// byte. Each package carries up to 128 16-bit values, low byte first, starting at
        /// currentPackageIndex * 128. The payload therefore stops at 256 bytes (offset 264), and
        /// the last package may be shorter.
        /// </summary>
        private void sendAD9106SramPackage(byte packageTotalIndex, byte currentPackageIndex)
        {
            int length = 0;
            CalibrationTxBuffer[0] = 16;
            length++;
            CalibrationTxBuffer[1] = 19;
            length++;
            CalibrationTxBuffer[2] = 0;
            length++;
            CalibrationTxBuffer[3] = packageTotalIndex;
            length++;
            CalibrationTxBuffer[4] = currentPackageIndex;
            length++;
            CalibrationTxBuffer[5] = 0;
            length++;
            int position = 8;
            for (int i = currentPackageIndex * 256 / 2; i < ad9106SramData.Count; i++)
            {
                CalibrationTxBuffer[position++] = Convert.ToByte(ad9106SramData[i] & 255);
                length++;
                CalibrationTxBuffer[position++] = Convert.ToByte(ad9106SramData[i] >> 8 & 255);
                length++;
                if (position >= 264)
                {
                    break;
                }
            }
            // The payload length n is always even here; byte 6 holds its low byte and byte 7 its
            // high byte, so 256 bytes give 0 and 1.
            CalibrationTxBuffer[6] = Convert.ToByte(length - 6 & 255);
            length++;
            CalibrationTxBuffer[7] = Convert.ToByte(length - 6 >> 8 & 255);
            length++;
            CalibrationTxBuffer[length] = 170;
            length++;
            CalibrationTxBuffer[length] = 170;
            length++;
            CalibrationTxBuffer[length] = 170;
            length++;
            CalibrationTxBuffer[length] = 170;
            length++;
            CalibrationTxBuffer[length] = 16;
            length++;
            CalibrationTxBuffer[length] = 3;
            length++;
            // Written synchronously to mySerialPort; no reply is read here.
            mySerialPort.Write(CalibrationTxBuffer, 0, length);
        }
    }
}
