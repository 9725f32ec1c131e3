/*
 * Pushes buffered measurement data into the form's chart controls for the spectrum,
 * frequency-time, scope and demodulation views. A background thread started by Start3dChart loops
 * while flgChartRun is set. Whenever the shared refreshChart flag is set in frequency-time mode,
 * it clears the flag and queues _Refresh3dChart onto the UI thread with BeginInvoke. The other
 * refresh methods are called directly and share the showChart and single flags: they draw while
 * showChart is set, or once when single is set, which they clear. Lists are copied with ToArray
 * before being handed to the charts, and most methods catch exceptions so a failed frame is
 * dropped.
 */
#define Use_Dck_Chart
using System;
using System.Threading;
using System.Windows.Forms;
using CallaZa;
using System.Collections.Generic;
using SpectrumAnalyzer.Density;
using System.Security.Cryptography.X509Certificates;
using SpectrumAnalyzer.LimitLine;
using SpectrumAnalyzer.Waterfall;

namespace DORMEVAN
{
    public partial class MainForm : Form
    {
        public void testDem()
        {
        }

        /// <summary>
        /// Body of the background thread; the do-while runs the check at least once and keeps
        /// looping until Stop3dChart clears flgChartRun.
        /// </summary>
        private void Refresh3DChart()
        {
            do
            {
                if(CurrentBELTANIXDongle.SADongleParameter.FreqTime.UseFreqTime &&(refreshChart))
                {
                    // Clearing the flag before queuing means one UI update is queued per time
                    // refreshChart is set; the producer has to set it again for the next frame.
                    refreshChart = false;
                    // BeginInvoke returns without waiting, so the chart update runs later on the
                    // UI thread that owns tchWaterfall.
                    this.BeginInvoke(new _Refresh3dChartInvoke(_Refresh3dChart));
                }
            } while (flgChartRun);
        }
        /// <summary>
        /// Runs on the UI thread via BeginInvoke. STFT mode 0 draws the buffers as a waterfall in
        /// series 0; mode 1 draws 3D point series 1, 3, 4, 5, 7 and 8, and any other mode index
        /// draws nothing.
        /// </summary>
        private void _Refresh3dChart()
        {
            try
            {
                if (showChart || single)
                {
                    single = false;


                    if (CurrentBELTANIXDongle.SADongleParameter.FreqTime.STFTModeIndex == 0)
                    {
                        // AddArrayXYZ pairs entries by index, so the frame is only drawn when X, Y
                        // and Z have equal counts; otherwise the series keeps its previous
                        // contents.
                        if((waterfallX.Count == waterfallY.Count) && (waterfallY.Count == waterfallZ.Count))
                        {
                            tchWaterfall.Series(0).asWaterfall.AddArrayXYZ(waterfallX.ToArray(), waterfallY.ToArray(), waterfallZ.ToArray());
                        }
                    }
                    else if(CurrentBELTANIXDongle.SADongleParameter.FreqTime.STFTModeIndex == 1)
                    {
                        if ((waterfallX.Count == waterfallY.Count) && (waterfallY.Count == waterfallZ.Count))
                        {
                            tchWaterfall.Series(1).asPoint3D.AddArrayXYZ(waterfallX.ToArray(), waterfallY.ToArray(), waterfallZ.ToArray());
                        }
                        if (waterfallI.Count == waterfallSide.Count)
                        {
                            tchWaterfall.Series(3).asPoint3D.AddArrayXYZ(waterfallI.ToArray(), waterfallSide.ToArray(), waterfallZ.ToArray());
                        }
                        if (waterfallQ.Count == waterfallSide.Count)
                        {
                            tchWaterfall.Series(4).asPoint3D.AddArrayXYZ(waterfallSide.ToArray(), waterfallQ.ToArray(), waterfallZ.ToArray());
                        }
                        // Unlike series 1, 3 and 4, series 5, 7 and 8 are cleared when their set
                        // is empty or mismatched, e.g. waterfallZ1 with count 0 empties Series(5)
                        // rather than leaving the old frame.
                        if (waterfallI1.Count == waterfallQ1.Count && waterfallQ1.Count == waterfallZ1.Count && waterfallZ1.Count != 0)
                        {
                            tchWaterfall.Series(5).asPoint3D.AddArrayXYZ(waterfallI1.ToArray(), waterfallQ1.ToArray(), waterfallZ1.ToArray());
                        }
                        else
                        {
                            tchWaterfall.Series(5).Clear();
                        }

                        if (waterfallI2.Count == waterfallQ2.Count && waterfallQ2.Count == waterfallZ2.Count && waterfallZ2.Count != 0)
                        {
                            tchWaterfall.Series(7).asPoint3D.AddArrayXYZ(waterfallI2.ToArray(), waterfallQ2.ToArray(), waterfallZ2.ToArray());
                        }
                        else
                        {
                            tchWaterfall.Series(7).Clear();
                        }

                        if (waterfallI3.Count == waterfallQ3.Count && waterfallQ3.Count == waterfallZ3.Count && waterfallZ3.Count != 0)
                        {
                            tchWaterfall.Series(8).asPoint3D.AddArrayXYZ(waterfallI3.ToArray(), waterfallQ3.ToArray(), waterfallZ3.ToArray());
                        }
                        else
                        {
                            tchWaterfall.Series(8).Clear();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The exception message is written to the console and the rest of this frame is
                // skipped.
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Sets the run flag before checking the thread, so a thread that is still alive after a
        /// Stop keeps running instead of a second one being started.
        /// </summary>
        private void Start3dChart()
        {
            flgChartRun = true;
            if(thread3dChart == null || !thread3dChart.IsAlive)
            {
                thread3dChart = new Thread(new ThreadStart(Refresh3DChart));
                // A background thread does not keep the process alive once the form's foreground
                // threads end.
                thread3dChart.IsBackground = true;
                thread3dChart.Start();
            }
        }

        /// <summary>
        /// Only clears the flag; the loop exits after its current pass and the thread is not
        /// joined.
        /// </summary>
        private void Stop3dChart()
        {
            flgChartRun = false;
        }

        /// <summary>
        /// Draws the spectrum chart only while useColor is false. The two-to-one, log and hopping
        /// sweep modes write DataSequence[2] into series 2 once per set of refreshChart.
        /// Frequency-time mode only clears the flag here. The normal sweep draws the current,
        /// average and max traces plus density and waterfall grids.
        /// </summary>
        private void RefreshChart()
        {
            try
            {
                if (showChart || single)
                {
                    single = false;

                    if (!useColor)
                    {
                        if (CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.UseSweepTwoToOne)
                        {
                            if (refreshChart)
                            {
                                refreshChart = false;
                                tchSpectralAnalysis.Series(2).AddArray(CurrentBELTANIXDongle.SADongleParameter.Figure.SeriesArraySize, DataSequence[2], Type.Missing);
                            }
                        }
                        else if (CurrentBELTANIXDongle.SADongleParameter.LogSweep.UseLogSweep)
                        {
                            if (refreshChart)
                            {
                                refreshChart = false;
                                tchSpectralAnalysis.Series(2).AddArray(CurrentBELTANIXDongle.SADongleParameter.Figure.SeriesArraySize, DataSequence[2], Type.Missing);
                            }
                        }
                        else if (CurrentBELTANIXDongle.SADongleParameter.Hopping.UseHopping)
                        {
                            if (refreshChart)
                            {
                                refreshChart = false;
                                tchSpectralAnalysis.Series(2).AddArray(CurrentBELTANIXDongle.SADongleParameter.Figure.SeriesArraySize, DataSequence[2], Type.Missing);
                            }
                        }
                        else if(CurrentBELTANIXDongle.SADongleParameter.FreqTime.UseFreqTime)
                        {
                            if(refreshChart)
                            {
                                refreshChart = false;
                            }
                        }
                        else
                        {
                            // Normal sweep: series 2 gets the current trace DataSequence[0],
                            // series 3 the average and series 4 the max, each only when that
                            // series is active.
                            if (tchSpectralAnalysis.Series(2).Active)
                            {
                                tchSpectralAnalysis.Series(2).AddArray(CurrentBELTANIXDongle.SADongleParameter.Figure.SeriesArraySize, DataSequence[0], Type.Missing);
                            }
                            if (tchSpectralAnalysis.Series(3).Active)
                            {
                                tchSpectralAnalysis.Series(3).AddArray(CurrentBELTANIXDongle.SADongleParameter.Figure.SeriesArraySize, aveData.ToArray(), Type.Missing);
                            }
                            if (tchSpectralAnalysis.Series(4).Active)
                            {
                                tchSpectralAnalysis.Series(4).AddArray(CurrentBELTANIXDongle.SADongleParameter.Figure.SeriesArraySize, maxData.ToArray(), Type.Missing);
                            }

                            // The header text is refreshed only when the limit lines are valid and
                            // active flag 2 is set.
                            if (LimitLineFunction.IsLimitLineValid(LimitLineFunction.LimitLines) && SpectralAnalysisNormalSeriesActiveFlag[2])
                            {
                                Update_Header_Text();
                            }

                            long line8StartTime, line9StartTime;
                            if (SpectralAnalysisNormalSeriesActiveFlag[1])
                            {
                                DensityFunction.Assign_to_yDensityObject();
                                // Throttles the density grid using elapsed ticks (100 ns each)
                                // since oldTime. After a draw taking 50,000 ticks (5 ms), the
                                // delay becomes 100,000 ticks, so the next draw waits more than 10
                                // ms. The density object is still rebuilt on every call, even when
                                // the draw is skipped.
                                if (DateTime.Now.Ticks - oldTime.Ticks > waterfallDensityDelay)
                                {
                                    oldTime = DateTime.Now;
                                    line8StartTime = DateTime.Now.Ticks;
                                    tchSpectralAnalysis.Series(1).asColorGrid.AddArrayXYZ(DensityFunction.xDensityObject, DensityFunction.yDensityObject, DensityFunction.zDensityObject);
                                    waterfallDensityDelay = (DateTime.Now.Ticks - line8StartTime) * 2;
                                }
                            }
                            if (SpectralAnalysisNormalSeriesActiveFlag[8])
                            {
                                WaterfallFunction.Assign_to_WaterfallObject();
                                // Density and waterfall share oldTime and waterfallDensityDelay,
                                // so drawing one of them also postpones the other.
                                if (DateTime.Now.Ticks - oldTime.Ticks > waterfallDensityDelay)
                                {
                                    oldTime = DateTime.Now;
                                    line9StartTime = DateTime.Now.Ticks;
                                    tchSpectralAnalysis.Series(8).asColorGrid.AddArrayXYZ(WaterfallFunction.xWaterfallObject, WaterfallFunction.yWaterfallObject, WaterfallFunction.zWaterfallObject);
                                    // The waterfall backs off by five times its draw time, e.g. a
                                    // 5 ms draw sets a 25 ms delay.
                                    waterfallDensityDelay = (DateTime.Now.Ticks - line9StartTime) * 5;
                                }
                            }
                        }
                        // Runs on every call while useColor is false, whichever sweep mode was
                        // taken above.
                        Update_Spectral_Analysis_TeeChart_Display_Area();
                    }
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Has no exception handler, so a failure in AddArray reaches the caller.
        /// </summary>
        private void RefreshScopeChart()
        {
            if (showChart || single)
            {
                single = false;
                tchSpectralAnalysis.Series(2).AddArray(CurrentBELTANIXDongle.SADongleParameter.Figure.SeriesArraySize, DataSequence[0], Type.Missing);
            }
        }

        /// <summary>
        /// Each demodulation view is gated by its own DemodulationSeriesActiveFlag entry: 0 I/Q raw
        /// data or phase shift, 1 phase tree, 2 EVM, 3 eye, 4 constellation.
        /// </summary>
        private void refreshDemodulationChart()
        {
            try
            {
                if (showChart || single)
                {
                    single = false;

                    #region I/Q Raw Data or I/Q Phase Shift
                    if (DemodulationSeriesActiveFlag[0])
                    {
                        if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 1)
                        {
                            #region IQ Phase Shift
                            // ChartIndex 1 draws fmValue alone as the phase-shift trace;
                            // ChartIndex 0 draws the raw I/Q view below.
                            tchIQPhaseShift.Series(1).AddArray(fmValue.Count, fmValue.ToArray(), Type.Missing);
                            #endregion
                        }
                        else if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.ChartIndex == 0)
                        {
                            #region I/Q Raw Data
                            // Both raw-data series are cleared first because the sample points are
                            // appended one at a time below.
                            tchIQRawData.Series(1).Clear();
                            tchIQRawData.Series(2).Clear();

                            // Passes fmY as the first array and fmValue as the second, with
                            // fmValue.Count as the point count.
                            tchIQRawData.Series(1).AddArray(fmValue.Count, fmY.ToArray(), fmValue.ToArray());

                            foreach (double value1 in fmSpValue)
                            {
                                double value = (double)value1;
                                try
                                {
                                        // Each sample value is added at Y 0 with an empty label
                                        // and a fixed colour value; the inner catch drops only the
                                        // failing point.
                                        tchIQRawData.Series(2).AddXY(value, 0, String.Empty, System.Convert.ToUInt32(65535));
                                }
                                catch (Exception)
                                {}
                            }
                            #endregion
                        }
                    }
#endregion

#region Phase Tree
                    if (DemodulationSeriesActiveFlag[1])
                    {
                        try
                        {
                            // All ten phase-tree series are cleared first, so branches no longer
                            // in phaseTree do not keep old lines.
                            for(int i = 0; i < 10; i++)
                            {
                                tchPhaseTree.Series(i).Clear();
                            }

                            int begin = 0;
                            // Series are filled from index 0 in dictionary enumeration order, one
                            // series per entry.
                            foreach(KeyValuePair<int, List<double>> kv in phaseTree)
                            {
                                int key = kv.Key;
                                tchPhaseTree.Series(begin++).AddArray(phaseTree[key].Count, phaseTree[key].ToArray(), Type.Missing);
                            }
                        }
                        catch (Exception)
                        { }
                    }
                    #endregion

                    #region EVM
                    if (DemodulationSeriesActiveFlag[2])
                    {
                        // Module EVM goes to series 0 and phase EVM to series 1; both lists are
                        // then passed to Update_EVM_TeeChart_Display_Area.
                        tchEVM.Series(0).AddArray(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.evmOfModule.Count, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.evmOfModule.ToArray(), Type.Missing);
                        tchEVM.Series(1).AddArray(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.evmOfPhase.Count, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.evmOfPhase.ToArray(), Type.Missing);
                        Update_EVM_TeeChart_Display_Area(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.evmOfModule, CurrentBELTANIXDongle.SADongleParameter.SADemodulation.evmOfPhase);
                    }

                    #endregion

                #region EYE
                        if (DemodulationSeriesActiveFlag[3])
                        {
                            try
                            {
                                int begin = 0;
                                foreach (KeyValuePair<int, List<double>> kv in iEyeDic)
                                {
                                    int key = kv.Key;
                                    tchEye.Series(begin++).AddArray(iEyeDic[key].Count, iEyeDic[key].ToArray(), Type.Missing);
                                    tchEye.Series(begin++).AddArray(qEyeDic[key].Count, qEyeDic[key].ToArray(), Type.Missing);

                                    if (begin >= CurrentBELTANIXDongle.SADongleParameter.SADemodulation.lineNumber)
                                    {
                                        break;
                                    }
                                }

                                // Series beyond those just filled are cleared, so fewer traces
                                // than the previous frame leave no stale lines.
                                for(int i = begin; i < tchEye.SeriesCount; i++)
                                {
                                    tchEye.Series(i).Clear();
                                }
                            }
                            catch (Exception)
                            { }
                        }
#endregion

#region constellation

                        if (DemodulationSeriesActiveFlag[4])
                        {
                            // With no points, both series keep the previous constellation.
                            if (iPointPhaseList.Count > 0)
                            {
                                tchConstellation.Series(2).Clear();
                                tchConstellation.Series(3).Clear();
                                if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.demodMode == 0)
                                {
                                    tchConstellation.Series(3).AddArray(iPointPhaseList.Count, qPointPhaseList.ToArray(), iPointPhaseList.ToArray());
                                    if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.VectorLine)
                                    {
                                        tchConstellation.Series(2).AddArray(iPointReduceList.Count, qPointReduceList.ToArray(), iPointReduceList.ToArray());
                                    }
                                }
                                else if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.demodMode == 1)
                                {
                                    if (CurrentBELTANIXDongle.SADongleParameter.SADemodulation.VectorLine)
                                    {
                                        tchConstellation.Series(2).AddArray(iPointPhaseList.Count, qPointPhaseList.ToArray(), iPointPhaseList.ToArray());
                                    }
                                    tchConstellation.Series(3).AddArray(iPointPhaseList.Count, qPointPhaseList.ToArray(), iPointPhaseList.ToArray());
                                }
                            }
                        }
                        #endregion
                    }
                }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The bottom axis spans 0 to eyeCount * symbol. The tick increment is a tenth of the span
        /// when the span divides by 10, otherwise symbol. E.g. 2 and 5 give span 10 and increment
        /// 1; 3 and 7 give span 21 and increment 7.
        /// </summary>
        private void Make_Eye_Chart(int eyeCount, int symbol)
        {
            tchEye.Axis.Bottom.Increment = (double)((eyeCount * symbol) % 10 == 0 ? (eyeCount * symbol) / 10 : symbol);
            tchEye.Axis.Bottom.SetMinMax(0, (eyeCount * symbol));
        }

        private void refreshTempDemodulationChart()
        {
            CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CurrentChartName = "Constellation";
            this.set_chart(CurrentBELTANIXDongle.SADongleParameter.SADemodulation.CurrentChartName);
            if (DemodulationSeriesActiveFlag[4])
            {
                if (qPointList.Count > 0)
                {
                        tchConstellation.Series(1).Clear();
                        tchConstellation.Series(1).AddArray(qPointList.Count, iPointList.ToArray(), qPointList.ToArray());
                }
            }
        }
    }
}
