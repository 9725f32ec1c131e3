/*
 * Checks the program's static helpers directly, without the main form: choosing and converting
 * display units, soft-key caption text, loading and spreading limit lines, limit-line validity,
 * and the per-dongle folder tree. Each test compares results against literal values, so any change
 * in rounding, interpolation or path layout fails here. The limit-line file test writes to a temp
 * file and deletes it in finally. The folder test creates real directories and passes the
 * program's backslash paths through Local before checking them on disk.
 */
using System;
using System.IO;
using CustomizeButtons;
using SpectrumAnalyzer.LimitLine;
using SystemFolder;
using Unit;
using Xunit;

namespace DORMEVAN.Tests
{
    /// <summary>
    /// Soft-key captions and unit handling, limit-line files and the program's folder tree.
    /// </summary>
    public class CommonTests
    {
        [Fact]
        public void Display_unit_follows_the_value_type_and_size()
        {
            // The expected unit follows the value's size: 2500000 Hz gives MHz, and exactly
            // 1000000000 already gives GHz. A negative value of -1500 gives KHz, so the sign does
            // not change the choice.
            Assert.Equal("MHz", UnitConversion.ReturnPerfertUnit(SecondFunctionButtonInfo.Unit.Frequency, 2500000));
            Assert.Equal("GHz", UnitConversion.ReturnPerfertUnit(SecondFunctionButtonInfo.Unit.Frequency, 1000000000UL));
            Assert.Equal("KHz", UnitConversion.ReturnPerfertUnit(SecondFunctionButtonInfo.Unit.Frequency, -1500));
            // The "New" variant steps one unit lower for ulong values (milli-hertz of the BELTANIX dongles).
            Assert.Equal("MHz", UnitConversion.ReturnPerfertUnitNew(SecondFunctionButtonInfo.Unit.Frequency, 1000000000000UL));
            // Time values are in microseconds, so 2500 is shown in ms.
            Assert.Equal("ms", UnitConversion.ReturnPerfertUnit(SecondFunctionButtonInfo.Unit.Time, 2500));
            Assert.Equal("dB/m", UnitConversion.ReturnPerfertUnit(SecondFunctionButtonInfo.Unit.AntennaFactor, 1.0));
            Assert.Equal(string.Empty, UnitConversion.ReturnPerfertUnit(SecondFunctionButtonInfo.Unit.Null, 1.0));
        }

        [Fact]
        public void Values_convert_to_and_from_a_unit()
        {
            Assert.Equal(2.5, UnitConversion.ReturnValueWithUnit(2500000, "MHz"));
            // 1234567 microseconds is 1.234567 s, which is expected rounded to four decimals as
            // 1.2346.
            Assert.Equal(1.2346, UnitConversion.ReturnValueWithUnit(1234567, "s"));
            // For dBm the expected result is double.MaxValue, not a scaled number.
            Assert.Equal(double.MaxValue, UnitConversion.ReturnValueWithUnit(1, "dBm"));
            // The reverse conversion gives back base units: 2.5 MHz is 2500000 and 1.5 s is
            // 1500000 microseconds.
            Assert.Equal(2500000, UnitConversion.ReturnValueWithoutUnit(2.5, "MHz"));
            Assert.Equal(1500000, UnitConversion.ReturnValueWithoutUnit(1.5, "s"));
            // Dongle frequencies are milli-hertz: 1 GHz is 1e12.
            Assert.Equal(1e12, UnitConversion.GetValueWithoutUnit(1, "GHz"));
            Assert.Equal(119, UnitConversion.Amplitude_Unit_Conversion(3, 12));
        }

        [Fact]
        public void Soft_key_caption_shows_the_value_in_its_unit()
        {
            string nl = Environment.NewLine;
            // The caption is the title, a newline, then the value in the given unit: 2500000 in
            // MHz is 2.5.
            Assert.Equal("Span" + nl + "2.5MHz", AllButtons.Return_Button_Text("Span", 2500000, "MHz"));
            Assert.Equal("Gain" + nl + "3.46dB", AllButtons.Return_Button_Text("Gain", 3.456, "dB"));
            Assert.Equal("Alarm" + nl + "On", AllButtons.Return_Button_Text("Alarm", "On", string.Empty));
            // The expected text is built with ToString, so the test uses the current culture's
            // decimal separator.
            Assert.Equal("Level" + nl + (0.12346).ToString("0.####"), AllButtons.Return_Button_Text("Level", 0.123456, string.Empty));
            // A long is not formatted: the caption is the title alone.
            Assert.Equal("Span", AllButtons.Return_Button_Text("Span", 5L, "MHz"));
            // A null value leaves the title alone, with no newline.
            Assert.Equal("Reset", AllButtons.Return_Button_Text("Reset", null, string.Empty));
        }

        [Fact]
        public void Limit_line_file_is_read_and_spread_over_the_trace()
        {
            string file = Path.GetTempFileName();
            try
            {
                // Layout written by SavePresetFiles: one value and a comma per line.
                File.WriteAllLines(file, new[] { "-10,", "-30," });
                double[] source = null;
                double[] destination = null;
                // Source [-10, -30] is spread linearly over indices 0 to 4 of a six-point trace,
                // in steps of (-30 - -10) / 4 = -5. Index 5 lies outside that range and stays 0.
                Assert.True(LimitLineFunction.Make_LimitLine_Array_From_File(file, ref source, ref destination, 0, 4, 6));
                Assert.Equal(new double[] { -10, -30 }, source);
                Assert.Equal(new double[] { -10, -15, -20, -25, -30, 0 }, destination);

                // One value alone fills the whole trace.
                File.WriteAllLines(file, new[] { "-40.5" });
                // With one value, every point of the three-point trace takes it, including index
                // 0, which lies outside the range 1 to 2.
                Assert.True(LimitLineFunction.Make_LimitLine_Array_From_File(file, ref source, ref destination, 1, 2, 3));
                Assert.Equal(new double[] { -40.5, -40.5, -40.5 }, destination);

                // A line that is not a number rejects the file and keeps the arrays.
                File.WriteAllLines(file, new[] { "-10,", "abc," });
                // After the rejected file, source is still the array from the previous successful
                // load.
                Assert.False(LimitLineFunction.Make_LimitLine_Array_From_File(file, ref source, ref destination, 0, 4, 6));
                Assert.Equal(new double[] { -40.5 }, source);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void Limit_lines_are_rebuilt_over_a_new_point_count_and_redrawn()
        {
            // The upper line was loaded over five points; the lower line holds no file.
            LimitLineInfo limitLine = new LimitLineInfo();
            limitLine.LimitLineUpperLimitSourceArray = new double[] { -10, -30 };
            limitLine.LimitLineUpperLimitDestinationArray = new double[] { -10, -15, -20, -25, -30 };
            AxTeeChart.AxTChart chart = new AxTeeChart.AxTChart();
            chart.AddSeries(TeeChart.ESeriesClass.scLine);
            chart.AddSeries(TeeChart.ESeriesClass.scLine);
            // The upper source [-10, -30] is spread again over 3 points, in steps of -10. The
            // result goes into the destination array and into series 0. The lower line has no
            // destination array, so it stays null and series 1 stays empty.
            LimitLineFunction.Update_LimitLine(limitLine, 3, chart.Series(0), chart.Series(1));
            Assert.Equal(new double[] { -10, -20, -30 }, limitLine.LimitLineUpperLimitDestinationArray);
            Assert.Equal(new double[] { -10, -20, -30 }, chart.Series(0).YValues.ToArray());
            Assert.Null(limitLine.LimitLineLowerLimitDestinationArray);
            Assert.Equal(0, chart.Series(1).Count);
        }

        [Fact]
        public void Limit_line_is_checked_only_when_the_lines_its_detector_needs_are_loaded()
        {
            LimitLineInfo limitLine = new LimitLineInfo();
            limitLine.Enable = true;
            limitLine.LimitLineLowerLimitEnable = true;
            limitLine.LimitLineLowerLimitDestinationArray = new double[] { -50 };
            limitLine.DetectorMode = 0;
            // Mode 0 passes with only the lower line loaded. Mode 1 fails until the upper line is
            // loaded too. Once Enable is false, the check fails whatever lines are loaded.
            Assert.True(LimitLineFunction.IsLimitLineValid(limitLine));
            limitLine.DetectorMode = 1;
            Assert.False(LimitLineFunction.IsLimitLineValid(limitLine));
            limitLine.LimitLineUpperLimitEnable = true;
            limitLine.LimitLineUpperLimitDestinationArray = new double[] { -10 };
            Assert.True(LimitLineFunction.IsLimitLineValid(limitLine));
            limitLine.DetectorMode = 2;
            Assert.True(LimitLineFunction.IsLimitLineValid(limitLine));
            limitLine.Enable = false;
            Assert.False(LimitLineFunction.IsLimitLineValid(limitLine));
        }

        [Fact]
        public void Folder_tree_holds_the_files_of_each_dongle()
        {
            // After this call the adapter folder and the default hardcopy folder must exist on
            // disk.
            FoldersOperation.Directories_Initialize();
            Assert.True(Directory.Exists(Local(FoldersOperation.AdapterFolderPath)));
            Assert.True(Directory.Exists(Local(FoldersOperation.HardcopyFolderPath + FoldersOperation.DefaultFolderPath)));

            CallaZa.BELTANIXDongleInfo dongle = new CallaZa.BELTANIXDongleInfo();
            dongle.SerialNumber = "/dev/ttyUSB7";
            FoldersOperation.Dongle_SubDirectories_Initialize(dongle.SerialNumber);
            string sub = FoldersOperation.Get_SubDirectory_Path(string.Empty, dongle);
            // The serial number becomes a sub path: each '/' turns into '_', and a leading
            // backslash is added.
            Assert.Equal("\\_dev_ttyUSB7", sub);
            string preset = FoldersOperation.SettingsFolderPath + FoldersOperation.PresetFolderPath + sub;
            Assert.True(Directory.Exists(Local(preset + FoldersOperation.PresetSubFolderPath[(int)Common.Constant.PRESET_SUB_FOLDER.SUB_LAST_SET])));
            Assert.True(Directory.Exists(Local(FoldersOperation.LimitLineFolderPath + sub)));
            // Without a serial number the caller's default sub folder is used.
            Assert.Equal(FoldersOperation.DefaultFolderPath, FoldersOperation.Get_SubDirectory_Path(FoldersOperation.DefaultFolderPath, new CallaZa.BELTANIXDongleInfo()));

            // The "save last settings" switch is kept per dongle in its preset folder.
            bool lastSetting = false;
            // Writing and then reading back from the same preset folder must return the value that
            // was written.
            GlobalSettingsFile.Function.Write_Global_Settings_File(preset, true);
            GlobalSettingsFile.Function.Read_Global_Settings_File(preset, ref lastSetting);
            Assert.True(lastSetting);

            // Saving a preset empties its folder first.
            string lastSet = preset + FoldersOperation.PresetSubFolderPath[0];
            File.WriteAllText(Path.Combine(Local(lastSet), "old.txt"), "x");
            // The folder's contents are removed, but the folder itself stays, because
            // GetFileSystemEntries on it must still succeed.
            FoldersOperation.Delete_All_Folders_And_Files(lastSet);
            Assert.Empty(Directory.GetFileSystemEntries(Local(lastSet)));
        }

        private static string Local(string path)
        {
            // The program builds its paths with '\\', so each one is switched to the platform
            // separator before the disk checks.
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
