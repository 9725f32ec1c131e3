/*
 * Two click handlers for the main form's system panel, both dispatching on the clicked Button.
 * btnAuxiliaryFuction_Click compares the button's Text with
 * SpectralAnalysisAuxiliaryFuctionButtonsDescription entries and switches chart series on or off
 * through Set_Series_Active_And_Flag. It keeps the density view (series 1) and the waterfall view
 * (series 8) exclusive, rebuilds the left-axis labels for whichever view is shown, and then either
 * redraws the chart or sends a command. btnSystem_Click hides the input controls and then compares
 * the button's Tag with SystemButtonsDescription entries to run, scan, power, capture or open a
 * second-function panel. Both handlers read and change the shared dongle parameter objects, series
 * flags and switch fields kept on the form.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Text.RegularExpressions;
using System.IO;
using Common;

namespace DORMEVAN
{
    public partial class MainForm : Form
    {
        #region pnlSystem top function: ckbAuxiliaryFuction

        #region pnlSystem top function sub function: CheckBox.CheckedChanged

        /// <summary>
        /// Entries 0 to 2 of the description array toggle one ordinary series, entry 3 toggles
        /// density and entry 4 toggles waterfall; text that matches none of them changes nothing
        /// except resetting ckickAuxButton.
        /// </summary>
        private void btnAuxiliaryFuction_Click(object sender, System.EventArgs e)
        {
            // Only the plain spectral branch sets UpdateChart, and only the density and waterfall
            // branches set SendComm, so each click either redraws the display area or sends a
            // command, never both.
            bool UpdateChart = false;
            bool SendComm = false;

            // ckickAuxButton is used to divide auxiliary functions button between like spectral analysis or waterfall analysi
            ckickAuxButton = false;

            // Spectral analysis
            if ((Convert.ToString(((Button)sender).Text) == CustomizeButtons.AllButtons.SpectralAnalysisAuxiliaryFuctionButtonsDescription[0]) ||
                (Convert.ToString(((Button)sender).Text) == CustomizeButtons.AllButtons.SpectralAnalysisAuxiliaryFuctionButtonsDescription[1]) ||
                (Convert.ToString(((Button)sender).Text) == CustomizeButtons.AllButtons.SpectralAnalysisAuxiliaryFuctionButtonsDescription[2]))
            {
                // While sweep two-to-one, hopping or log sweep is enabled, the first three buttons
                // are ignored entirely, and neither the chart update nor a command follows.
                if (!CurrentBELTANIXDongle.SADongleParameter.SweepTwoToOne.UseSweepTwoToOne &&
                    !CurrentBELTANIXDongle.SADongleParameter.Hopping.UseHopping &&
                    !CurrentBELTANIXDongle.SADongleParameter.LogSweep.UseLogSweep)
                {
                    // Any open waterfall is closed first: series 8 is turned off and the waterfall
                    // chart is pushed behind the main chart.
                    Set_Series_Active_And_Flag(8, false);
                    tchWaterfallSpectralAnalysis.Series(0).Active = false;
                    tchWaterfallSpectralAnalysis.SendToBack();
                    UpdateChart = true;

                    // The button's Tag plus 2 gives the series index, so Tag 1 selects series 3;
                    // the new state is the opposite of that series' current Active value.
                    bool isOn = !tchSpectralAnalysis.Series(Convert.ToInt32(((Button)sender).Tag) + 2).Active;
                    Set_Series_Active_And_Flag(Convert.ToInt32(((Button)sender).Tag) + 2, isOn);
                }
            }
            else if (Convert.ToString(((Button)sender).Text) == CustomizeButtons.AllButtons.SpectralAnalysisAuxiliaryFuctionButtonsDescription[3])  // Density
            {
                // Series 5 to 8 are turned off before density is toggled, so density never shares
                // the chart with them.
                Set_Series_Active_And_Flag(5, false);
                Set_Series_Active_And_Flag(6, false);
                Set_Series_Active_And_Flag(7, false);
                Set_Series_Active_And_Flag(8, false);

                tchWaterfallSpectralAnalysis.Series(0).Active = false;
                tchWaterfallSpectralAnalysis.SendToBack();
                // display is the state density moves to: true when series 1 is inactive now, which
                // means this click switches density on.
                bool display = !tchSpectralAnalysis.Series(1).Active;
                SendComm = true;
                // ckickAuxButton is true only after the density or waterfall button, which
                // separates these from the ordinary spectral buttons.
                ckickAuxButton = true;
                if (display)
                {
                    // isDensity and isWaterfall are always set as a pair here, so at most one of
                    // them is true after a density click.
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.isDensity = true;
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.isWaterfall = false;

                    // Old density points are dropped so the new density map starts empty.
                    tchSpectralAnalysis.Series(1).Clear();

                    // The left axis must be set before Density_Parameter_Initialize, because that
                    // call receives the axis maximum read on the next lines.
                    Set_Spectral_Analysis_Left_Axis(tchSpectralAnalysis, CurrentBELTANIXDongle);

                    SpectrumAnalyzer.Density.DensityFunction.Density_Parameter_Initialize(
                                          CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition,
                                          CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition,
                                          tchSpectralAnalysis.Axis.Left.Maximum);

                    tchSpectralAnalysis.Axis.Left.Labels.Clear();
                    // Eleven labels are placed at i times Increment and show Attn plus (i minus
                    // 10) times Increment; with Attn 0 and Increment 10, position 0 reads "-100"
                    // and position 100 reads "0".
                    for (int i = 0; i < 11; i++)
                    {
                        tchSpectralAnalysis.Axis.Left.Labels.Add(i * tchSpectralAnalysis.Axis.Left.Increment, Convert.ToString((CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn) + (i - 10) * tchSpectralAnalysis.Axis.Left.Increment));
                        tchSpectralAnalysis.Axis.Left.Labels[tchSpectralAnalysis.Axis.Left.Labels.Count() - 1].Font.Size = tchSpectralAnalysis.Axis.Left.Labels.Font.Size;
                    }

                    // Vertical scrolling and mouse-wheel scrolling are turned off because the
                    // hand-made labels would no longer match the axis if it moved.
                    tchSpectralAnalysis.Scroll.Enable = TeeChart.EChartScroll.pdNone;
                    tchSpectralAnalysis.Environment.MouseWheelScroll = false;
                }
                else
                {
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.isDensity = false;

                    // Turning density off restores the normal amplitude axis, Attn minus 100 up to
                    // Attn; with Attn -20 the axis runs from -120 to -20.
                    LeftAxisMaxValueOfSpectralAnalysis[0] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn;
                    tchSpectralAnalysis.Axis.Left.SetMinMax(LeftAxisMaxValueOfSpectralAnalysis[0] - 100, LeftAxisMaxValueOfSpectralAnalysis[0]);
                    tchSpectralAnalysis.Axis.Left.Increment = LeftAxisIncrementOfSpectralAnalysis[0];
                    tchSpectralAnalysis.Axis.Left.Labels.Clear();
                    tchSpectralAnalysis.Axis.Left.Labels.Automatic = true;


                    // The average and maximum buffers are cleared so that traces resumed after
                    // density do not mix in earlier data.
                    aveData.Clear();
                    maxData.Clear();

                    tchSpectralAnalysis.Scroll.Enable = TeeChart.EChartScroll.pdVertical;
                    tchSpectralAnalysis.Environment.MouseWheelScroll = true;
                }
                // Series 1 is switched last, after the axis and the flags already match the new
                // state.
                Set_Series_Active_And_Flag(1, display);
            }
            else if (Convert.ToString(((Button)sender).Text) == CustomizeButtons.AllButtons.SpectralAnalysisAuxiliaryFuctionButtonsDescription[4])  // Waterfall
            {
                // Waterfall clears series 1 and 3 to 7 here; series 2 is handled separately below,
                // hidden when waterfall opens and restored when it closes.
                Set_Series_Active_And_Flag(1, false);
                Set_Series_Active_And_Flag(3, false);
                Set_Series_Active_And_Flag(4, false);
                Set_Series_Active_And_Flag(5, false);
                Set_Series_Active_And_Flag(6, false);
                Set_Series_Active_And_Flag(7, false);
                // display is true when series 8 is inactive now, so this click opens the
                // waterfall.
                bool display = !tchSpectralAnalysis.Series(8).Active;
                SendComm = true;
                ckickAuxButton = true;
                if (display)
                {
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.isWaterfall = true;
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.isDensity = false;

                    Set_Series_Active_And_Flag(2, false);
                    // The average and maximum arrays are reinitialised while the waterfall opens,
                    // and scrolling is turned off as in the density case.
                    AverageDataArray_Initialize();
                    MaxDataArray_Initialize();
                    tchSpectralAnalysis.Scroll.Enable = TeeChart.EChartScroll.pdNone;
                    tchSpectralAnalysis.Environment.MouseWheelScroll = false;

                    tchSpectralAnalysis.Series(8).Clear();

                    // The axis is set before Waterfall_Parameter_Initialize, and the labels
                    // written below use the resulting Increment.
                    Set_Spectral_Analysis_Left_Axis(tchSpectralAnalysis, CurrentBELTANIXDongle);

                    SpectrumAnalyzer.Waterfall.WaterfallFunction.
                    Waterfall_Parameter_Initialize(
                        CurrentBELTANIXDongle.SADongleParameter.Figure.StartPosition,
                        CurrentBELTANIXDongle.SADongleParameter.Figure.EndPosition);

                    string[] CommentLeft = new string[11];
                    string unitAxis = string.Empty;
                    // Sweep time is multiplied by 1e6 and converted to UInt64, so 0.5 becomes
                    // 500000; Make_Left_Axis_Labels fills the 11 label strings and the unit text
                    // through its ref arguments.
                    SpectrumAnalyzer.Waterfall.WaterfallFunction.Make_Left_Axis_Labels(Convert.ToUInt64(CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.SweepTime * 1e6), ref CommentLeft, ref unitAxis);

                    tchSpectralAnalysis.Axis.Left.Labels.Clear();
                    for (int i = 0; i < CommentLeft.Length; i++)
                    {
                        // Each label sits at i times Increment and copies the axis label font
                        // size, matching the density layout.
                        tchSpectralAnalysis.Axis.Left.Labels.Add(i * tchSpectralAnalysis.Axis.Left.Increment, CommentLeft[i]);
                        tchSpectralAnalysis.Axis.Left.Labels[tchSpectralAnalysis.Axis.Left.Labels.Count() - 1].Font.Size = tchSpectralAnalysis.Axis.Left.Labels.Font.Size;
                    }

                    // The subheader names the waterfall's vertical quantity with the unit returned
                    // by Make_Left_Axis_Labels.
                    tchSpectralAnalysis.SubHeader.Text[0] = "Sweep Time [" + unitAxis + "]";
                }
                else
                {
                    CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.isWaterfall = false;

                    // Closing the waterfall turns series 2 back on and restores the Attn-based
                    // amplitude axis, as density does.
                    Set_Series_Active_And_Flag(2, true);

                    LeftAxisMaxValueOfSpectralAnalysis[0] = CurrentBELTANIXDongle.SADongleParameter.SABaseParameter.Attn;
                    tchSpectralAnalysis.Axis.Left.SetMinMax(LeftAxisMaxValueOfSpectralAnalysis[0] - 100, LeftAxisMaxValueOfSpectralAnalysis[0]);
                    tchSpectralAnalysis.Axis.Left.Increment = LeftAxisIncrementOfSpectralAnalysis[0];
                    tchSpectralAnalysis.Axis.Left.Labels.Clear();
                    tchSpectralAnalysis.Axis.Left.Labels.Automatic = true;

                    // The subheader is rebuilt from the axis maximum formatted with "0.##", so a
                    // maximum of -20 appears as "-20" and -20.456 appears as "-20.46".
                    tchSpectralAnalysis.SubHeader.Text[0] = Constant.SpectralAnalysisAxisTitle[0] + tchSpectralAnalysis.Axis.Left.Maximum.ToString("0.##") + " [" + Unit.UnitConversion.AmplitudeUnit[0] + "]";

                    aveData.Clear();
                    maxData.Clear();
                    tchSpectralAnalysis.Scroll.Enable = TeeChart.EChartScroll.pdVertical;
                    tchSpectralAnalysis.Environment.MouseWheelScroll = true;
                }
                // Series 8 is switched last so its state matches the flags and axis already set.
                Set_Series_Active_And_Flag(8, display);
            }

            // The display area is redrawn only when a plain spectral series was toggled.
            if (UpdateChart)
            {
                Update_Spectral_Analysis_TeeChart_Display_Area();
            }

            // Density and waterfall changes reach the device here, after isDensity and isWaterfall
            // have been updated.
            if (SendComm)
            {
                SendCommand();
            }
        }
        #endregion

        #endregion

        #region pnlSystem right function: Return_ControlPanel_Buttons_Status

        #region pnlSystem right function sub function: Return_ControlPanel_Buttons_Status

        #region pnlSystem right function, Return_ControlPanel_Buttons_Status sub function: btnSystem_Click

        // Function: Set DORMEVAN's action: Set_Input_Controls_Invisible(), Display masterswitch button, Runon/off button, Capture button
        private void btnSystem_Click(object sender, System.EventArgs e)
        {
            // Input controls are hidden on every click, including tags that match no branch below.
            Set_Input_Controls_Invisible();

            // Mannual switch status 
            if (Convert.ToString(((Button)sender).Tag) == CustomizeButtons.AllButtons.SystemButtonsDescription[CustomizeButtons.AllButtons.SystemButtonsDescription.Length - 1])
            {
                // The product is resolved from the dongle's serial number; ProductName[1] works
                // with VSA2017Para, ProductName[0] with DORMEVAN2012Para, and any other product
                // only toggles showChart.
                if (SpectrumAnalyzer.Model.Return_Product_Name(curDORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[1])  // LightDORMEVAN
                {
                    // In scan mode 0 the click starts or stops running; in scan mode 1 it only
                    // requests a single scan through SingleScanSwitchOn and sends nothing.
                    if (curDORMEVANDongle.VSA2017Para.ScanMode == 0)
                    {
                        // Bit 15 of ptlMode holds the run state: 0x0003 becomes 0x8003 when set,
                        // 0x8003 becomes 0x0003 when cleared, and the lower 15 bits are kept.
                        UInt16 ptlRun = Convert.ToUInt16(curDORMEVANDongle.VSA2017Para.ptlMode & 0x8000);
                        if (ptlRun == 0)
                        {
                            curDORMEVANDongle.VSA2017Para.ptlMode = Convert.ToUInt16(curDORMEVANDongle.VSA2017Para.ptlMode | 0x8000);
                        }
                        else
                        {
                            curDORMEVANDongle.VSA2017Para.ptlMode = Convert.ToUInt16(curDORMEVANDongle.VSA2017Para.ptlMode & 0x7FFF);
                        }
                        ((Button)sender).Text = CustomizeButtons.AllButtons.Return_Master_Switch_Button_Text(curDORMEVANDongle);
                        // The button text is updated from the new parameters before the command is
                        // sent.
                        Send_Command_Process(curDORMEVANDongle);
                    }
                    else if (curDORMEVANDongle.VSA2017Para.ScanMode == 1)
                    {
                        SingleScanSwitchOn = true;
                    }
                }
                else if (SpectrumAnalyzer.Model.Return_Product_Name(curDORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[0])
                {
                    if (curDORMEVANDongle.DORMEVAN2012Para.ScanMode == 0)
                    {
                        curDORMEVANDongle.DORMEVAN2012Para.Run = !curDORMEVANDongle.DORMEVAN2012Para.Run;
                        ((Button)sender).Text = CustomizeButtons.AllButtons.Return_Master_Switch_Button_Text(curDORMEVANDongle);
                        Send_Command_Process(curDORMEVANDongle);
                    }
                    else if (curDORMEVANDongle.DORMEVAN2012Para.ScanMode == 1)
                    {
                        SingleScanSwitchOn = true;
                    }
                }
                else
                {
                    // Without a recognised product, the button only flips the showChart flag and
                    // its caption.
                    showChart = !showChart;

                    if (showChart)
                    {
                        ((Button)sender).Text = "Run" + Environment.NewLine + "On";
                    }
                    else
                    {
                        ((Button)sender).Text = "Run" + Environment.NewLine + "Off";
                    }
                }
            }
            // Auto switch status
            else if (Convert.ToString(((Button)sender).Tag) == CustomizeButtons.AllButtons.SystemButtonsDescription[CustomizeButtons.AllButtons.SystemButtonsDescription.Length - 2])
            {
                if (SpectrumAnalyzer.Model.Return_Product_Name(curDORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[1])  // LightDORMEVAN
                {
                    // Changing the scan mode requires run bit 15 to be set; otherwise the mode
                    // stays as it is and a message is shown.
                    UInt16 ptlRun = Convert.ToUInt16(curDORMEVANDongle.VSA2017Para.ptlMode & 0x8000);
                    if (ptlRun != 0)
                    {
                        // ScanMode is stepped by 1 through Variable_Increament_with_Loop, bounded
                        // by the lower and upper index of the ScanMode array.
                        curDORMEVANDongle.VSA2017Para.ScanMode = Convert.ToByte(Common.Function.Variable_Increament_with_Loop(curDORMEVANDongle.VSA2017Para.ScanMode,
                                                                                                                          CustomizeButtons.AllButtons.ScanMode.GetLowerBound(0),
                                                                                                                          CustomizeButtons.AllButtons.ScanMode.GetUpperBound(0), 1));

                        // A nonzero scan mode requests a single scan and sets the master switch
                        // button, the last btnSystem entry, to MasterSwitchStatusText[0]; mode 0
                        // clears the request and shows MasterSwitchStatusText[1].
                        if (curDORMEVANDongle.VSA2017Para.ScanMode != 0)
                        {
                            SingleScanSwitchOn = true;
                            btnSystem[CustomizeButtons.AllButtons.SystemButtonsDescription.Length - 1].Text =
                                CustomizeButtons.AllButtons.MasterSwitchStatusText[0];
                        }
                        else
                        {
                            SingleScanSwitchOn = false;
                            btnSystem[CustomizeButtons.AllButtons.SystemButtonsDescription.Length - 1].Text =
                                CustomizeButtons.AllButtons.MasterSwitchStatusText[1];
                        }
                        ((Button)sender).Text = CustomizeButtons.AllButtons.Return_Scan_Mode_Button_Text(curDORMEVANDongle);
                    }
                    else
                    {
                        Display_Message("Please run the dongle first!");
                    }
                }
                else if (SpectrumAnalyzer.Model.Return_Product_Name(curDORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[0])
                {
                    // For this product the Run boolean plays the role that bit 15 of ptlMode plays
                    // above.
                    if (curDORMEVANDongle.DORMEVAN2012Para.Run)
                    {
                        curDORMEVANDongle.DORMEVAN2012Para.ScanMode = Convert.ToByte(Common.Function.Variable_Increament_with_Loop(curDORMEVANDongle.DORMEVAN2012Para.ScanMode,
                                                                                                                          CustomizeButtons.AllButtons.ScanMode.GetLowerBound(0),
                                                                                                                          CustomizeButtons.AllButtons.ScanMode.GetUpperBound(0), 1));

                        // The same rule as the other product: nonzero mode requests a single scan
                        // and relabels the master switch with status text 0, and mode 0 uses
                        // status text 1.
                        if (curDORMEVANDongle.DORMEVAN2012Para.ScanMode != 0)
                        {
                            SingleScanSwitchOn = true;
                            btnSystem[CustomizeButtons.AllButtons.SystemButtonsDescription.Length - 1].Text =
                                CustomizeButtons.AllButtons.MasterSwitchStatusText[0];
                        }
                        else
                        {
                            SingleScanSwitchOn = false;
                            btnSystem[CustomizeButtons.AllButtons.SystemButtonsDescription.Length - 1].Text =
                                CustomizeButtons.AllButtons.MasterSwitchStatusText[1];
                        }
                        ((Button)sender).Text = CustomizeButtons.AllButtons.Return_Scan_Mode_Button_Text(curDORMEVANDongle);
                    }
                    else
                    {
                        Display_Message("Please run the dongle first!");
                    }
                }
                else
                {
                    // Any other product only sets single, and no dongle parameter changes.
                    single = true;
                }
            }
            // Power on/off
            else if (Convert.ToString(((Button)sender).Tag) == CustomizeButtons.AllButtons.SystemButtonsDescription[CustomizeButtons.AllButtons.SystemButtonsDescription.Length - 3])
            {
                // Power toggles the signal generator's PowerOn flag, relabels the button and sends
                // the command immediately.
                CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.PowerOn = !CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.PowerOn;

                if (CurrentBELTANIXDongle.SGDongleParameter.SGBaseParameter.PowerOn)
                {
                    ((Button)sender).Text = "Power" + System.Environment.NewLine + "On";
                }
                else
                {
                    ((Button)sender).Text = "Power" + System.Environment.NewLine + "Off";
                }
                SendCommand();

            }
            // Hard copy
            else if (Convert.ToString(((Button)sender).Tag) == CustomizeButtons.AllButtons.SystemButtonsDescription[2])
            {
                // Every capture file shares one base path: the hardcopy folder, the dongle's
                // subdirectory and a random file name, so the image and data files of one capture
                // sit together.
                string hardcopyFolderTail = SystemFolder.FoldersOperation.Get_SubDirectory_Path(SystemFolder.FoldersOperation.DefaultFolderPath,
                                                                                               CurrentBELTANIXDongle);
                string strSaveFileName = Common.Function.Random_File_Name();
                string strPath = SystemFolder.FoldersOperation.HardcopyFolderPath + hardcopyFolderTail + @"\" + strSaveFileName + ".jpg";

                // DORMEVAN's form is capture and save in jpeg format
                ScreenCapture.ScreenCapture.CaptureWindowToFile((int)pnlMainDisplay.Handle, strPath, System.Drawing.Imaging.ImageFormat.Jpeg);

                // Capture DORMEVAN's active data then save as .txt format
                uint pointAmount = DongleParameter.DORMEVAN.Return_Point_Amount(curDORMEVANDongle);


                // Flag 2 writes the raw trace to "_data.txt", one value per line, each followed by
                // a comma.
                if (SpectralAnalysisNormalSeriesActiveFlag[2])
                {
                    System.IO.StreamWriter EvadeCallBackRecord = new System.IO.StreamWriter(SystemFolder.FoldersOperation.HardcopyFolderPath + hardcopyFolderTail + @"\" + strSaveFileName + "_data.txt");
                    for (int i = 0; i < pointAmount; i++)
                    {
                        EvadeCallBackRecord.WriteLine(dblRawData[i] + ",");
                    }
                    EvadeCallBackRecord.Close();
                }

                // Flag 3 writes the average trace to "_ave.txt" in the same per-line format.
                if (SpectralAnalysisNormalSeriesActiveFlag[3])
                {
                    System.IO.StreamWriter EvadeCallBackRecord = new System.IO.StreamWriter(SystemFolder.FoldersOperation.HardcopyFolderPath + hardcopyFolderTail + @"\" + strSaveFileName + "_ave.txt");
                    for (int i = 0; i < pointAmount; i++)
                    {
                        EvadeCallBackRecord.WriteLine(dblAverageData[i] + ",");
                    }
                    EvadeCallBackRecord.Close();
                }

                // Flag 4 writes the maximum trace to "_max.txt"; traces whose flag is off produce
                // no file.
                if (SpectralAnalysisNormalSeriesActiveFlag[4])
                {
                    System.IO.StreamWriter EvadeCallBackRecord = new System.IO.StreamWriter(SystemFolder.FoldersOperation.HardcopyFolderPath + hardcopyFolderTail + @"\" + strSaveFileName + "_max.txt");
                    for (int i = 0; i < pointAmount; i++)
                    {
                        EvadeCallBackRecord.WriteLine(dblMaxData[i] + ",");
                    }
                    EvadeCallBackRecord.Close();
                }
                // The confirmation message appears only after the image and all selected data
                // files have been written.
                Display_Message(Constant.MessageText[0]);
            }
            // Features with second function, Sweep, FREQ/DIST, Display and Trace
            else if (Convert.ToString(((Button)sender).Tag) == CustomizeButtons.AllButtons.SystemButtonsDescription[0] ||
                Convert.ToString(((Button)sender).Tag) == CustomizeButtons.AllButtons.SystemButtonsDescription[1] ||
                Convert.ToString(((Button)sender).Tag) == CustomizeButtons.AllButtons.SystemButtonsDescription[3] ||
                Convert.ToString(((Button)sender).Tag) == CustomizeButtons.AllButtons.SystemButtonsDescription[4] ||
                Convert.ToString(((Button)sender).Tag) == CustomizeButtons.AllButtons.SystemButtonsDescription[5])
            {
                // Sweep, FREQ/DIST, Display and Trace open a second-function panel, which receives
                // the clicked button.
                Display_Second_Function_Panel(sender);
            }
        }
        #endregion

        #endregion

        #endregion
    }
}
