/*
 * Drives the Preset, Save, Hardcopy, REC. and Config system keys through the one MainForm shared
 * by the whole collection. Open connects the analyser, then clicks a system key and optionally a
 * soft key. The preset test saves two settings, recalls each one and uses Tone_At_Its_Frequency to
 * check that the dongle sweeps with the recalled values. The other tests check the files Hardcopy
 * writes, the values Config stores and the state of the REC. panel. F.Errors gathers exceptions
 * raised on the UI thread.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CustomizeButtons;
using Xunit;

namespace DORMEVAN.Tests
{
    /// <summary>
    /// The jobs of the system keys Preset, Save, Hardcopy, REC. and Config, through MainForm
    /// against the dongle stand-in. Where a key opens a folder dialog, the test hands the folder
    /// to the code the key runs after the dialog.
    /// </summary>
    [Collection("MainForm")]
    public class FileJobsTests
    {
        private readonly MainFormFixture F;

        public FileJobsTests(MainFormFixture fixture)
        {
            F = fixture;
        }

        /// <summary>
        /// Read through the fixture on every access, so it returns whatever dongle object MainForm
        /// holds at that moment.
        /// </summary>
        private CallaZa.BELTANIXDongleInfo Dongle
        {
            get { return F.Get<CallaZa.BELTANIXDongleInfo>("CurrentBELTANIXDongle"); }
        }

        /// <summary>
        /// Connects the analyser and clicks a system key, then the soft key named key (if any).
        /// </summary>
        private Button[] Open(string system, string key = null)
        {
            F.Connect(0);
            Button[] soft = F.Get<Button[]>("btnSecondFunction");
            // The system key is found by its description's position in SystemButtonsDescription,
            // which must follow the order of btnSystem; an unknown description gives index -1 and
            // an out-of-range exception.
            F.Run(() => F.Get<Button[]>("btnSystem")[System.Array.IndexOf(AllButtons.SystemButtonsDescription, system)].PerformClick());
            if (key != null)
            {
                // Only visible soft keys are matched, by the Description in their tag; First
                // throws when the panel has no such key.
                F.Run(() => soft.First(b => b.Visible && ((SecondFunctionButtonInfo)b.Tag).Description == key).PerformClick());
            }
            return soft;
        }

        /// <summary>
        /// Whether the swept trace shows the stand-in's tone where the current centre and span put
        /// it, i.e. the dongle runs with the settings the program holds.
        /// </summary>
        private bool Tone_At_Its_Frequency()
        {
            // Polls every 100 ms for up to 15 s, so a trace still drawn with the old settings only
            // delays the answer.
            return MainFormFixture.WaitFor(() => F.Run(() =>
            {
                double[] trace = F.Get<AxTeeChart.AxTChart>("tchSpectralAnalysis").Series(2).YValues.ToArray();
                CallaZa.SADongleParameterInfo sa = Dongle.SADongleParameter;
                // The highest point's index becomes a frequency: left edge centre − span/2, plus
                // that point's share of StartPosition..EndPosition times the span, divided by 1000
                // because these frequencies count thousandths of a hertz. E.g. centre 1e12, span
                // 1e10, window 0..1000 and peak 550 give (995e9 + 5.5e9)/1000 = 1000.5e6 Hz. On an
                // empty trace DefaultIfEmpty makes Max return 0 instead of throwing, and the poll
                // retries.
                double hz = (sa.SABaseParameter.CenterFreq - sa.SABaseParameter.SpanFreq / 2.0 + (System.Array.IndexOf(trace, trace.DefaultIfEmpty().Max()) - sa.Figure.StartPosition)
                    * (double)sa.SABaseParameter.SpanFreq / (sa.Figure.EndPosition - sa.Figure.StartPosition)) / 1000;
                return System.Math.Abs(hz - MainFormFixture.ToneHz) < 50e3;
            }), 15000);
        }

        /// <summary>
        /// The parts the "Save Config" key hands to Save_Preset_Files, as the save options choose.
        /// </summary>
        private PresetFiles.PresetFilesOption Save_Option()
        {
            // A part whose save option is off is passed as null.
            Common.SaveConfigInfo option = F.Get<Common.SaveConfigInfo>("SaveOption");
            return new PresetFiles.PresetFilesOption
            {
                DORMEVANDongle = option.ParameterOption ? Dongle : null,
                Marker = option.MarksOption ? SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer : null,
                DeltaMarker = option.DeltaMarksOption ? SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer : null,
                LimitLine = option.LimitLineOption ? SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines : null
            };
        }

        /// <summary>
        /// The two settings the presets are told apart by: the centre in thousandths of a hertz,
        /// and whether the second marker (index 1) is on.
        /// </summary>
        private void Settings(ulong centre, bool marker)
        {
            F.Run(() => Dongle.SADongleParameter.SABaseParameter.CenterFreq = centre);
            F.Run(() => SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[1].Enable = marker);
        }

        private void Assert_Settings(ulong centre, bool marker)
        {
            Assert.Equal(centre, F.Run(() => Dongle.SADongleParameter.SABaseParameter.CenterFreq));
            Assert.Equal(marker, F.Run(() => SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer[1].Enable));
            Assert.True(Tone_At_Its_Frequency());
        }

        [Fact]
        public void Saved_configuration_is_recalled_by_preset_key_custom_folder_and_default_and_reaches_the_dongle()
        {
            Open("Save");
            // ALL is clicked only while bAllOption is false, so the save options are expected to
            // include every part; the _Marker.txt check below depends on the marker part being
            // saved.
            if (!F.Get<bool>("bAllOption"))
            {
                Open("Save", "ALL");
            }
            // The path comes from FoldersOperation with backslashes; the last-settings check cuts
            // it at its last backslash to get the preset folder itself.
            string preset1 = F.Run(() => SystemFolder.FoldersOperation.SettingsFolderPath + SystemFolder.FoldersOperation.PresetFolderPath
                + SystemFolder.FoldersOperation.Get_SubDirectory_Path(string.Empty, Dongle) + SystemFolder.FoldersOperation.PresetSubFolderPath[0]);
            // A folder picked in the dialog has this system's separators.
            string custom = Path.Combine(Path.GetTempPath(), "dormevan-custom-preset");
            // 1002 MHz with marker 2 on is saved as Preset1, then 998 MHz with it off goes to the
            // custom folder. Each recall below then differs from the other and from the 1000 MHz
            // default.
            Settings(1002000000000, true);
            F.Run(() => PresetFiles.SavePresetFiles.General.Save_Preset_Files(Save_Option(), preset1));
            Settings(998000000000, false);
            F.Run(() => PresetFiles.SavePresetFiles.General.Save_Preset_Files(Save_Option(), custom));
            Assert.True(File.Exists(Path.Combine(custom, "dormevan-custom-preset_Marker.txt")));

            // Default is recalled first, so the Preset1 recall has to change both the centre and
            // the marker.
            Open("Preset", "Default");
            Assert_Settings(1000000000000, false);
            Open("Preset", "Preset1");
            Assert_Settings(1002000000000, true);
            // What the "Custom" key runs with the folder picked.
            F.Run(() =>
            {
                PresetFiles.PresetFilesOption option = new PresetFiles.PresetFilesOption { DORMEVANDongle = Dongle, Marker = SpectrumAnalyzer.Marker.MarkFunction.MarkerOfSpectrumAnalyzer,
                    DeltaMarker = SpectrumAnalyzer.Marker.MarkFunction.DeltaMarkerOfSpectrumAnalyzer, LimitLine = SpectrumAnalyzer.LimitLine.LimitLineFunction.LimitLines };
                PresetFiles.LoadPresetFiles.General.Read_Preset_File(custom, ref option);
            });
            // Read_Preset_File only fills the objects in option; the two private calls that follow
            // finish the Custom recall, and Assert_Settings checks the result, the swept tone
            // included.
            F.Call("Set_After_Preset");
            F.Call("SendCommand");
            Assert_Settings(998000000000, false);

            // The last-settings switch is kept in the dongle's preset folder and read back on connecting.
            bool last = F.Get<bool>("bLastSetting");
            Open("Preset", "Last settings");
            // stored starts at the current value, so the assertion holds only if the file read
            // really carries the toggled switch.
            bool stored = last;
            GlobalSettingsFile.Function.Read_Global_Settings_File(preset1.Substring(0, preset1.LastIndexOf('\\')), ref stored);
            Assert.Equal(!last, stored);
            // Toggles the switch back, since the shared window and its preset folder stay in use
            // by later tests.
            Open("Preset", "Last settings");
            Assert.Empty(F.Errors);
        }

        [Fact]
        public void Hardcopy_writes_the_picture_of_the_display_and_its_data_files()
        {
            F.Connect(0);
            // Backslashes are turned into '/', so Directory.GetFiles gets this system's separator.
            string folder = F.Run(() => (SystemFolder.FoldersOperation.HardcopyFolderPath + SystemFolder.FoldersOperation.Get_SubDirectory_Path(SystemFolder.FoldersOperation.DefaultFolderPath, Dongle)).Replace('\\', '/'));
            string[] before = Directory.GetFiles(folder);
            Open("Hardcopy");
            // Only files that did not exist before the click are checked, whatever earlier runs
            // left in the folder.
            string[] written = Directory.GetFiles(folder).Except(before).ToArray();
            string picture = written.Single(f => f.EndsWith(".jpg"));
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(picture))
            {
                // More than the panel's background: the chart with its grid and trace.
                Assert.True(Enumerable.Range(0, bitmap.Width).Select(x => bitmap.GetPixel(x, bitmap.Height / 2)).Distinct().Count() > 10);
            }
            Assert.Contains(picture.Replace(".jpg", "_data.txt"), written);
            Assert.Empty(F.Errors);
        }

        [Fact]
        public void Config_panel_sets_the_frequency_offset_DAC_and_the_density_decay()
        {
            // Enter is the last key of btnEnter, which takes the typed number without a unit.
            Button[] soft = Open("Config", "Freq Offset");
            Button enter = F.Get<Button[]>("btnEnter").Last();
            TextBox input = F.Get<TextBox>("txtInput");
            F.Run(() => input.Text = "88");
            F.Run(() => enter.PerformClick());
            // The offset is checked where it lands, in DacData2 of the dongle's protocol data, and
            // not in the text box.
            Assert.Equal(600, F.Run(() => (int)Dongle.Protocol.DacData2));
            F.Run(() => soft.First(b => ((SecondFunctionButtonInfo)b.Tag).Description == "Density Decay").PerformClick());
            F.Run(() => input.Text = "3");
            F.Run(() => enter.PerformClick());
            Assert.Equal(3.0, F.Run(() => Dongle.SADongleParameter.densityCoff));
            // The first soft key's first caption line still reads Freq Offset, so both entries
            // left the Config panel open.
            Assert.Equal("Freq Offset", F.Run(() => soft[0].Text.Split('\n')[0].Trim()));
            Assert.True(Tone_At_Its_Frequency());
            Assert.Empty(F.Errors);
        }

        [Fact]
        public void Record_panel_opens_with_its_keys_disabled()
        {
            Button[] soft = Open("REC.");
            // The visible keys' IDs must equal RecordSecondFunctionButtons in order, so the panel
            // shows exactly those keys.
            Assert.Equal(SecondFunctionButtonsDefine.RecordSecondFunctionButtons.Select(k => k.ID), F.Run(() => soft.Where(b => b.Visible).Select(b => ((SecondFunctionButtonInfo)b.Tag).ID).ToArray()));
            Assert.False(F.Run(() => soft.Any(b => b.Visible && b.Enabled)));
            Assert.Empty(F.Errors);
        }
    }
}
