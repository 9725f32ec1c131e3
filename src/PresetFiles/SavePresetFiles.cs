/*
 * Writes a PresetFilesOption to a folder as plain text files that LoadPresetFiles reads back.
 * Save_Preset_Files clears the folder and builds the same last-folder_suffix.txt names as the
 * loader. It writes each non-null section to its slot: 0 dongle parameters, 1 markers, 2 delta
 * markers, 3 limit line, 4 upper and 5 lower limit arrays. Each line joins fields with
 * Constant.SplitChar in the order the matching reader expects, with section booleans written as 0
 * or 1. The nested DORMEVAN2012 and VSA2017 classes write the two dongle parameter layouts, one
 * described value per line.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Common;
using CustomizeButtons;
using DongleParameter;
using SpectrumAnalyzer;
using SpectrumAnalyzer.Marker;
using SpectrumAnalyzer.LimitLine;

namespace PresetFiles
{
    class SavePresetFiles
    {
        /// <summary>
        /// Section writers and the Save_Preset_Files entry point; each writer creates or overwrites
        /// its file and closes it before returning.
        /// </summary>
        public class General
        {
            #region Markers
            /// <summary>
            /// Save the Markers file to system.
            /// </summary>
            /// <param name="_Marker">A MarkerInfo[] array.</param>
            /// <param name="_FilePath">A string variable represents the file path.</param>
            private static void Write_Markers_File(MarkerInfo[] _Marker, string _FilePath)
            {
                // StreamWriter on a path creates or overwrites the file, so a shorter array leaves
                // no stale lines behind for the reader to reject.
                StreamWriter swMarkerFileStream = new StreamWriter(_FilePath);
                for (int i = _Marker.GetLowerBound(0); i < _Marker.Length; i++)
                {
                    // One line per marker, in the field order Read_Markers_File parses. An enabled
                    // "Marker2" with tracking index 0, series 1 and value 250 gives
                    // Marker2<sep>0<sep>1<sep>1<sep>250. The name is written from the object, and
                    // the reader compares it with the name already stored at the same index.
                    swMarkerFileStream.WriteLine(_Marker[i].Name + Constant.SplitChar + _Marker[i].AutomaticTrackingFunctionIndex + Constant.SplitChar + Convert.ToInt32(_Marker[i].Enable)
                        + Constant.SplitChar + _Marker[i].SeriesIndex + Constant.SplitChar + _Marker[i].ValueIndex);
                }
                // Close flushes the buffered lines. Without it the file could end early, and the
                // reader would leave later markers unchanged.
                swMarkerFileStream.Close();
            }
            #endregion

            #region Delta Markers
            /// <summary>
            /// Save the Delta Markers file to system.
            /// </summary>
            /// <param name="_DeltaMarker">A DeltaMarkerInfo[] array.</param>
            /// <param name="_FilePath">A string variable represents the file path.</param>
            private static void Write_DeltaMarkers_File(DeltaMarkerInfo[] _DeltaMarker, string _FilePath)
            {
                // Lines are written in array order, which the reader relies on because it rebuilds
                // each expected name from the line position.
                StreamWriter swDeltaMarkerFileStream = new StreamWriter(_FilePath);
                for (int i = _DeltaMarker.GetLowerBound(0); i < _DeltaMarker.Length; i++)
                {
                    // The name is not taken from DeltaMarkerInfo; it is rebuilt from
                    // SAFunctionButtonsDescription[13] and the 1-based position, so index 0 gets
                    // suffix "1". Then come the enable flag as 1/0 and the start and end marker
                    // indexes.
                    swDeltaMarkerFileStream.WriteLine(AllButtons.SAFunctionButtonsDescription[13] + Convert.ToString(i + 1) + Constant.SplitChar + Convert.ToInt32(_DeltaMarker[i].Enable)
                                    + Constant.SplitChar + _DeltaMarker[i].StartMarkerIndex + Constant.SplitChar + _DeltaMarker[i].EndMarkerIndex);
                }
                swDeltaMarkerFileStream.Close();
            }
            #endregion

            #region Limit Lines
            /// <summary>
            /// Save the LimitLine file to system.
            /// </summary>
            /// <param name="_LimitLine">A LimitLineInfo variable.</param>
            /// <param name="_FilePath">A string variable represents the file path.</param>
            private static void Write_LimitLine_File(LimitLineInfo _LimitLine, string _FilePath)
            {
                // A single record: the reader accepts any number of lines but keeps the last, and
                // this writer writes exactly one.
                StreamWriter swLimitLineFileStream = new StreamWriter(_FilePath);
                // The limit line name, then five flags as 1/0 in the order enable, lower, upper,
                // alarm sound, auto stop, then the detector mode index, matching
                // Read_LimitLine_File.
                swLimitLineFileStream.WriteLine(AllButtons.SAFunctionButtonsDescription[6] + Constant.SplitChar + Convert.ToInt32(_LimitLine.Enable) + Constant.SplitChar
                                + Convert.ToInt32(_LimitLine.LimitLineLowerLimitEnable) + Constant.SplitChar + Convert.ToInt32(_LimitLine.LimitLineUpperLimitEnable) + Constant.SplitChar
                                + Convert.ToInt32(_LimitLine.AlarmSound) + Constant.SplitChar + Convert.ToInt32(_LimitLine.AutoStop) + Constant.SplitChar + _LimitLine.DetectorMode);
                swLimitLineFileStream.Close();
            }

            /// <summary>
            /// Save the LimitLine array file to system.
            /// </summary>
            /// <param name="_LimitLineArray">A double[] array represents the limit line.</param>
            /// <param name="_FilePath">A string variable represents the file path.</param>
            private static void Write_LimitLine_Array_File(double[] _LimitLineArray, string _FilePath)
            {
                // Writes one limit-line array; Save_Preset_Files calls this twice, once for each
                // limit, with different slot paths.
                StreamWriter swLimitLineFileStream = new StreamWriter(_FilePath);
                for (int i = _LimitLineArray.GetLowerBound(0); i < _LimitLineArray.Length; i++)
                {
                    // One value per line followed by a trailing separator, so splitting a line
                    // gives the number and an empty last field. Convert.ToString formats the
                    // double with the current culture.
                    swLimitLineFileStream.WriteLine(Convert.ToString(_LimitLineArray[i]) + Constant.SplitChar);
                }
                swLimitLineFileStream.Close();
            }
            #endregion

            #region Save all Files
            /// <summary>
            /// Save all the Preset Files to system.
            /// </summary>
            /// <param name="_SavePresetFilesOption">data.</param>
            /// <param name="_FolderPath">A string variable represents the folder path.</param>
            public static void Save_Preset_Files(PresetFilesOption _SavePresetFilesOption, string _FolderPath)
            {
                // SystemFolder.FoldersOperation.Delete_All_Folders_And_Files is called on the
                // folder before any file is written. A section that is null below gets no file,
                // and Read_Preset_File handles a missing file by disabling that feature.
                SystemFolder.FoldersOperation.Delete_All_Folders_And_Files(_FolderPath);

                // Same last-segment rule as the loader: "D:\Presets\Scan1" gives "Scan1", and a
                // path with no separator is used whole.
                string strEndFolder = _FolderPath.Substring(_FolderPath.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
                string[] strPresetFilePath;
                strPresetFilePath = new string[Constant.PresetFileNameSuffix.Length];
                for (int i = strPresetFilePath.GetLowerBound(0); i < strPresetFilePath.Length; i++)
                {
                    // Builds the same names Read_Preset_File looks for; the two loops must agree
                    // on the folder, segment, suffix order and ".txt" extension.
                    strPresetFilePath[i] = _FolderPath + "\\" + strEndFolder + "_" + Constant.PresetFileNameSuffix[i] + ".txt";
                }

                // Each section is written only when present; slot 0 goes through
                // CallaZa.BELTANIXDongleFunction.Write_Parameter_to_File.
                if (_SavePresetFilesOption.DORMEVANDongle != null)
                {
                    CallaZa.BELTANIXDongleFunction.Write_Parameter_to_File(_SavePresetFilesOption.DORMEVANDongle, strPresetFilePath[0]);
                }
                if (_SavePresetFilesOption.Marker != null)
                {
                    Write_Markers_File(_SavePresetFilesOption.Marker, strPresetFilePath[1]);
                }
                if (_SavePresetFilesOption.DeltaMarker != null)
                {
                    Write_DeltaMarkers_File(_SavePresetFilesOption.DeltaMarker, strPresetFilePath[2]);
                }
                if (_SavePresetFilesOption.LimitLine != null)
                {
                    Write_LimitLine_File(_SavePresetFilesOption.LimitLine, strPresetFilePath[3]);
                    // The arrays are written only when the limit line itself is non-null. Slot 5
                    // takes the lower array and slot 4 the upper, the same slots whose absence
                    // clears the lower and upper enable flags on load. PresetFileNameSuffix needs
                    // at least six entries, or strPresetFilePath[5] throws
                    // IndexOutOfRangeException.
                    if (_SavePresetFilesOption.LimitLine.LimitLineLowerLimitSourceArray != null)
                    {
                        Write_LimitLine_Array_File(_SavePresetFilesOption.LimitLine.LimitLineLowerLimitSourceArray, strPresetFilePath[5]);
                    }
                    if (_SavePresetFilesOption.LimitLine.LimitLineUpperLimitSourceArray != null)
                    {
                        Write_LimitLine_Array_File(_SavePresetFilesOption.LimitLine.LimitLineUpperLimitSourceArray, strPresetFilePath[4]);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Writes one "description + separator + value" line per DORMEVAN2012Para field. Line k must
        /// carry ParameterTableDescription[k], because the reader checks each line against the
        /// entry at the same index and stops at the first mismatch.
        /// </summary>
        private class DORMEVAN2012
        {
            #region DORMEVANDongle parameter
            /// <summary>
            /// DORMEVANDongle parameter settings and storage.
            /// </summary>
            /// <param name="_DORMEVANDongle">A DongleParameter.DORMEVANDongleInfo variable.</param>
            /// <param name="_FilePath">A string variable represents the DORMEVAN_DNG file path.</param>
            public static void Write_Parameter_to_File(DORMEVANDongleInfo _DORMEVANDongle, string _FilePath)
            {
                // Creates or overwrites the file, so no lines from an earlier save remain to be
                // matched against the description table.
                StreamWriter swDORMEVANDongleFileStream = new StreamWriter(_FilePath);

                swDORMEVANDongleFileStream.WriteLine(DongleParameter.DORMEVAN2012.ParameterTableDescription[0] + Constant.SplitChar + _DORMEVANDongle.DORMEVAN2012Para.StartFrequency);
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.DORMEVAN2012.ParameterTableDescription[1] + Constant.SplitChar + _DORMEVANDongle.DORMEVAN2012Para.Step);
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.DORMEVAN2012.ParameterTableDescription[2] + Constant.SplitChar + _DORMEVANDongle.DORMEVAN2012Para.Points);
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.DORMEVAN2012.ParameterTableDescription[3] + Constant.SplitChar + _DORMEVANDongle.DORMEVAN2012Para.Amplitude);
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.DORMEVAN2012.ParameterTableDescription[4] + Constant.SplitChar + _DORMEVANDongle.DORMEVAN2012Para.ResolutionBandWidth);
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.DORMEVAN2012.ParameterTableDescription[5] + Constant.SplitChar + _DORMEVANDongle.DORMEVAN2012Para.SweepTime);
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.DORMEVAN2012.ParameterTableDescription[6] + Constant.SplitChar + _DORMEVANDongle.DORMEVAN2012Para.AmplitudeUnitIndex);
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.DORMEVAN2012.ParameterTableDescription[7] + Constant.SplitChar + _DORMEVANDongle.DORMEVAN2012Para.AntennaFactor);
                // Booleans are written as 0 or 1 in this format, and the DORMEVAN2012 reader converts
                // them through Convert.ToInt32.
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.DORMEVAN2012.ParameterTableDescription[8] + Constant.SplitChar + Convert.ToInt32(_DORMEVANDongle.DORMEVAN2012Para.ExternalAttenuator));
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.DORMEVAN2012.ParameterTableDescription[9] + Constant.SplitChar + Convert.ToInt32(_DORMEVANDongle.DORMEVAN2012Para.Run));
                // DensityEscapeFactorCoefficientIndex is also passed through Convert.ToInt32, and
                // the reader parses it back with Convert.ToInt32.
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.DORMEVAN2012.ParameterTableDescription[10] + Constant.SplitChar + Convert.ToInt32(_DORMEVANDongle.DORMEVAN2012Para.DensityEscapeFactorCoefficientIndex));
                // Close flushes the writer. A file cut short would still parse, but the reader
                // would keep the previous values for the missing fields.
                swDORMEVANDongleFileStream.Close();
            }
            #endregion
        }

        /// <summary>
        /// The line layout matches DORMEVAN2012, one line per ParameterTableDescription entry in index
        /// order. Booleans, however, are written with their default text "True"/"False", which the
        /// VSA2017 reader parses with Convert.ToBoolean. Files of the two formats therefore cannot
        /// be swapped.
        /// </summary>
        private class VSA2017
        {
            #region DORMEVANDongle parameter
            /// <summary>
            /// DORMEVANDongle parameter settings and storage.
            /// </summary>
            /// <param name="_DORMEVANDongle">A DongleParameter.DORMEVANDongleInfo variable.</param>
            /// <param name="_FilePath">A string variable represents the DORMEVAN_DNG file path.</param>
            public static void Write_Parameter_to_File(DORMEVANDongleInfo _DORMEVANDongle, string _FilePath)
            {
                // Creates or overwrites the file; the reader stops at the first line that does not
                // match its description index.
                StreamWriter swDORMEVANDongleFileStream = new StreamWriter(_FilePath);

                // Register bytes are written as decimal text from 0 to 255, which Convert.ToByte
                // in the reader accepts.
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[0] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.ptlMax2112XTALDividerRegister);
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[1] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.ptlMax2112LowpassFilterRegister);
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[2] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.ptlMax2112ControlRegister);

                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[3] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.DetectorType);
                // The bool is concatenated as "True" or "False", the text Convert.ToBoolean in the
                // VSA2017 reader expects.
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[4] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.AutoRBWOfPLL);
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[5] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.AutoRBWOfFFT);
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[6] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.AutoVBW);
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[7] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.RBWIndexOfPLL);
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[8] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.RBWWindowParameterOfFFT);
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[9] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.VBWIndex);
                // The UInt64 frequencies are written as plain decimal digits and parsed back with
                // Convert.ToUInt64.
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[10] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.StartFrequency);
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[11] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.CenterFrequency);
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[12] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.SpanFrequency);
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[13] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.CenterFrequencyIsKey);
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[14] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.SetSpanWithCenterFrequency);
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[15] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.Amplitude);
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[16] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.AmplitudeUnitIndex);
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[17] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.AntennaFactor);

                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[18] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.DemodulationMode);
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[19] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.SamplesDividedBySymbol);
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[20] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.SymbolRate);
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[21] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.FramePeriod);
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[22] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.AutoPhaseShift);
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[23] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.ShiftPhase);
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[24] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.SymbolDisplayNumberOfDigitalDemodulation);

                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[25] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.TriggerIsOn);

                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[26] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.DensityEscapeFactorCoefficientIndex);

                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[27] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.FrequencyOffset);
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[28] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.AmplitudeOffset);
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[29] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.ExternalIQ);
                // Index 30 is the last field the reader assigns, so new fields must be added here
                // and in the reader at the same description index.
                swDORMEVANDongleFileStream.WriteLine(DongleParameter.VSA2017.ParameterTableDescription[30] + Constant.SplitChar + _DORMEVANDongle.VSA2017Para.ptlVBWTableIndex);

                // Close flushes the buffered lines before the file is read again.
                swDORMEVANDongleFileStream.Close();
            }
            #endregion
        }
    }
}
