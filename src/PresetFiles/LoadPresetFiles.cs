/*
 * Loads a saved preset from a folder of text files into a PresetFilesOption, one file per section.
 * Read_Preset_File builds each file path from the folder's last name and
 * Constant.PresetFileNameSuffix. It then hands each existing file to a reader by index: 0 dongle
 * parameters, 1 markers, 2 delta markers, 3 limit line. Each section reader splits lines on
 * Constant.SplitChar into the passed ref object and checks names and index ranges; on any failure
 * it resets that whole section to defaults and returns false. When a section file is missing, the
 * shared MarkFunction and LimitLineFunction objects are switched off instead. The nested
 * DORMEVAN2012 and VSA2017 classes read the two dongle parameter layouts that SavePresetFiles
 * writes.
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
    /// <summary>
    /// Holds the readers; the private DORMEVAN2012 and VSA2017 classes can be reached only from
    /// code inside LoadPresetFiles.
    /// </summary>
    class LoadPresetFiles
    {
        /// <summary>
        /// Section readers for markers, delta markers and the limit line, plus the entry point that
        /// walks all preset files in suffix order.
        /// </summary>
        public class General
        {
            #region Markers
            /// <summary>
            /// Read the Markers file through system.
            /// </summary>
            /// <param name="_FilePath">A string variable represents the Marker file path.</param>
            /// <param name="_Marker">A MarkerInfo[] array.</param>
            /// <returns>A bool variable represents whether read is success.</returns>
            private static bool Read_Markers_File(string _FilePath, ref MarkerInfo[] _Marker)
            {
                // Starts true and only ever turns false. The loop does not stop on a bad line, so
                // every line is still parsed before the single decision to reset at the end.
                bool blIsParameterValid = true;

                // The reader is opened outside the try, so an open failure is not caught here and
                // reaches the caller; Read_Preset_File checks File.Exists before calling.
                StreamReader srMarkerFileStream = new StreamReader(_FilePath);

                try
                {
                    // The line number is also the marker index: line i fills _Marker[i]. A file
                    // with more lines than the array throws IndexOutOfRangeException on
                    // _Marker[i], which the catch turns into an invalid read. A file with fewer
                    // lines leaves the later markers as they were and can still return true.
                    int i = 0;
                    do
                    {
                        // On an empty file ReadLine returns null and Split throws, so an empty
                        // marker file counts as invalid.
                        string strReadLine = srMarkerFileStream.ReadLine();
                        string[] strSplitLine = strReadLine.Split(Constant.SplitChar);

                        // The name already stored in the array must equal the first field, so the
                        // array has to carry its names before the call, such as the "Marker1" at
                        // index 0 that the reset below produces.
                        if (_Marker[i].Name == strSplitLine[0])
                        {
                            // Fields follow the order Write_Markers_File uses: name, tracking
                            // function index, enable flag, series index, value index. A line with
                            // fewer than five fields throws IndexOutOfRangeException and is
                            // caught.
                            _Marker[i].AutomaticTrackingFunctionIndex = Convert.ToInt32(strSplitLine[1]);
                            // The flag goes through Convert.ToInt32 first, so "0" gives false and
                            // any other integer gives true; text such as "True" throws
                            // FormatException and makes the file invalid.
                            _Marker[i].Enable = Convert.ToBoolean(Convert.ToInt32(strSplitLine[2]));
                            _Marker[i].SeriesIndex = Convert.ToInt32(strSplitLine[3]);
                            _Marker[i].ValueIndex = Convert.ToInt32(strSplitLine[4]);

                            // Both indexes select entries in MarkFunction tables, so a value at or
                            // past the table length marks the file invalid. For example, with a
                            // table of 4 descriptions, an index of 4 fails and 3 passes.
                            if (_Marker[i].AutomaticTrackingFunctionIndex >= MarkFunction.MarkerAutomaticTrackingFunctionDescription.Length)
                            {
                                blIsParameterValid = false;
                            }
                            if (_Marker[i].SeriesIndex >= MarkFunction.SeriesNameWhereMarkerCanLive.Length)
                            {
                                blIsParameterValid = false;
                            }
                        }
                        else
                        {
                            blIsParameterValid = false;
                        }
                        i++;

                    } while (!srMarkerFileStream.EndOfStream);
                }
                catch
                {
                    // Parse, overflow and index exceptions all land here and only change the flag.
                    // Fields already assigned from earlier lines stay until the reset below
                    // replaces them.
                    blIsParameterValid = false;
                }

                // Reached after both the try and the catch, so the file handle is released whether
                // the parse succeeded or not.
                srMarkerFileStream.Close();

                if (blIsParameterValid == false)
                {
                    // On failure every marker is replaced by a fresh MarkerInfo named by position,
                    // so index 2 becomes "Marker3". Values parsed from good lines are discarded
                    // too.
                    for (int i = _Marker.GetLowerBound(0); i < _Marker.Length; i++)
                    {
                        _Marker[i] = new MarkerInfo("Marker" + Convert.ToString(i + 1));
                    }
                }

                // True only when no line failed the name match, the parse or the range checks.
                return blIsParameterValid;
            }
            #endregion

            #region Delta Markers
            /// <summary>
            /// Read the Delta Markers file through system.
            /// </summary>
            /// <param name="_FilePath">A string variable represents the DeltaMarker file path.</param>
            /// <param name="_DeltaMarker">A DeltaMarkerInfo[] array.</param>
            /// <returns>A bool variable represents whether read is success.</returns>
            private static bool Read_DeltaMarkers_File(string _FilePath, ref DeltaMarkerInfo[] _DeltaMarker)
            {
                // Same scheme as Read_Markers_File: the flag only turns false, all lines are read,
                // and a failure resets the whole array.
                bool blIsParameterValid = true;

                StreamReader srDeltaMarkerFileStream = new StreamReader(_FilePath);

                try
                {
                    // i is both the line number and the delta marker index; a file longer than the
                    // array throws on _DeltaMarker[i] and is caught.
                    int i = 0;
                    do
                    {
                        string strReadLine = srDeltaMarkerFileStream.ReadLine();
                        string[] strSplitLine = strReadLine.Split(Constant.SplitChar);

                        if (strSplitLine[0] == (AllButtons.SAFunctionButtonsDescription[13] + Convert.ToString(i + 1)))
                        {
                            // Field order is enable flag as 0/1, start marker index, end marker
                            // index; "1" gives true, and text such as "True" throws.
                            _DeltaMarker[i].Enable = Convert.ToBoolean(Convert.ToInt32(strSplitLine[1]));
                            _DeltaMarker[i].StartMarkerIndex = Convert.ToInt32(strSplitLine[2]);
                            _DeltaMarker[i].EndMarkerIndex = Convert.ToInt32(strSplitLine[3]);

                            // Start and end must each point at an existing entry of
                            // MarkFunction.MarkerOfSpectrumAnalyzer. An index equal to its length
                            // fails.
                            if (_DeltaMarker[i].StartMarkerIndex >= MarkFunction.MarkerOfSpectrumAnalyzer.Length)
                            {
                                blIsParameterValid = false;
                            }
                            if (_DeltaMarker[i].EndMarkerIndex >= MarkFunction.MarkerOfSpectrumAnalyzer.Length)
                            {
                                blIsParameterValid = false;
                            }
                        }
                        else
                        {
                            blIsParameterValid = false;
                        }
                        i++;

                    } while (!srDeltaMarkerFileStream.EndOfStream);
                }
                catch
                {
                    // A null line from an empty file, missing fields, non-numeric text or an index
                    // past the array all end here.
                    blIsParameterValid = false;
                }

                srDeltaMarkerFileStream.Close();

                if (blIsParameterValid == false)
                {
                    for (int i = _DeltaMarker.GetLowerBound(0); i < _DeltaMarker.Length; i++)
                    {
                        // Each element gets a new default DeltaMarkerInfo. Unlike the marker
                        // reset, no per-index name is needed, because the delta name is rebuilt
                        // from the position on save and load.
                        _DeltaMarker[i] = new DeltaMarkerInfo();
                    }                    
                }

                return blIsParameterValid;
            }
            #endregion

            #region Limit Line
            /// <summary>
            /// Read the LimitLine file through system.
            /// </summary>
            /// <param name="_FilePath">A string variable represents the LimitLine file path.</param>
            /// <param name="_LimitLine">A LimitLineInfo variable.</param>
            /// <returns>A bool variable represents whether the read is success.</returns>
            private static bool Read_LimitLine_File(string _FilePath, ref LimitLineInfo _LimitLine)
            {
                // The limit line is one record, but every line in the file is checked against the
                // same name and written into the same fields, so the last valid line wins.
                bool blIsParameterValid = true;

                // Opened outside the try like the other readers, so the caller's File.Exists check
                // is what keeps a missing path away from this constructor.
                StreamReader srLimitLineFileStream = new StreamReader(_FilePath);
                try
                {
                    int i = 0;
                    do
                    {
                        string strReadLine = srLimitLineFileStream.ReadLine();
                        string[] strSplitLine = strReadLine.Split(Constant.SplitChar);

                        // Each line must start with SAFunctionButtonsDescription[6], the name
                        // Write_LimitLine_File writes first.
                        if (strSplitLine[0] == AllButtons.SAFunctionButtonsDescription[6])
                        {
                            // Field order matches the writer: enable, lower-limit enable,
                            // upper-limit enable, alarm sound and auto stop as 0/1, then the
                            // detector mode index. A line with fewer than seven fields throws and
                            // is caught.
                            _LimitLine.Enable = Convert.ToBoolean(Convert.ToInt32(strSplitLine[1]));
                            _LimitLine.LimitLineLowerLimitEnable = Convert.ToBoolean(Convert.ToInt32(strSplitLine[2]));
                            _LimitLine.LimitLineUpperLimitEnable = Convert.ToBoolean(Convert.ToInt32(strSplitLine[3]));
                            _LimitLine.AlarmSound = Convert.ToBoolean(Convert.ToInt32(strSplitLine[4]));
                            _LimitLine.AutoStop = Convert.ToBoolean(Convert.ToInt32(strSplitLine[5]));
                            _LimitLine.DetectorMode = Convert.ToInt32(strSplitLine[6]);

                            // DetectorMode selects an entry of
                            // LimitLineFunction.LimitLineDetectorMode, so a value at or past its
                            // length fails.
                            if (_LimitLine.DetectorMode >= LimitLineFunction.LimitLineDetectorMode.Length)
                            {
                                blIsParameterValid = false;
                            }
                        }
                        else
                        {
                            blIsParameterValid = false;
                        }
                        i++;

                    } while (!srLimitLineFileStream.EndOfStream);
                }
                catch
                {
                    blIsParameterValid = false;
                }

                srLimitLineFileStream.Close();

                if (blIsParameterValid == false)
                {
                    // Because _LimitLine is passed by ref, the caller's field is replaced with a
                    // new default LimitLineInfo rather than having its fields cleared.
                    _LimitLine = new LimitLineInfo();
                }

                return blIsParameterValid;
            }
            #endregion

            #region Read all Files
            /// <summary>
            /// Read the Preset Files.
            /// </summary>
            /// <param name="_FolderPath">A string variable represents the folder path.</param>
            /// <param name="_LoadPresetFilesOption">data.</param>
            /// <returns>A int variable represents whether the read is success.</returns>
            public static int Read_Preset_File(string _FolderPath, ref PresetFilesOption _LoadPresetFilesOption)
            {
                // The last path segment names the files. For "D:\Presets\Scan1" it is "Scan1".
                // With no separator, LastIndexOfAny returns -1, the +1 makes 0, and the whole
                // string is used.
                string strEndFolder = _FolderPath.Substring(_FolderPath.LastIndexOfAny(new char[] { '\\', '/' }) + 1);

                string[] strPresetFilePath;
                // One path per suffix; the loop index is the section slot that both this loader
                // and Save_Preset_Files use.
                strPresetFilePath = new string[Constant.PresetFileNameSuffix.Length];

                bool blIsParameterValid = false;
                int iNumber = 0;

                for (int i = strPresetFilePath.GetLowerBound(0); i < strPresetFilePath.Length; i++)
                {
                    // Builds folder + "\" + last segment + "_" + suffix + ".txt", the same names
                    // Save_Preset_Files writes. For the example above, slot i gives
                    // D:\Presets\Scan1\Scan1_ followed by PresetFileNameSuffix[i] and .txt.
                    strPresetFilePath[i] = _FolderPath + "\\" + strEndFolder + "_" + Constant.PresetFileNameSuffix[i] + ".txt";

                    // Only existing files reach a reader, which keeps the readers' StreamReader
                    // constructors, opened outside their try blocks, from seeing a missing path.
                    if (File.Exists(strPresetFilePath[i]))
                    {
                        if (i == 0)
                        {
                            // Slot 0 is the dongle parameter file, read through
                            // CallaZa.BELTANIXDongleFunction.Read_Parameter_File into the option's
                            // DORMEVANDongle.
                            CallaZa.BELTANIXDongleFunction.Read_Parameter_File(strPresetFilePath[0], ref _LoadPresetFilesOption.DORMEVANDongle);
                        }
                        else if (i == 1)
                        {
                            blIsParameterValid = Read_Markers_File(strPresetFilePath[1], ref _LoadPresetFilesOption.Marker);
                        }
                        else if (i == 2)
                        {
                            blIsParameterValid = Read_DeltaMarkers_File(strPresetFilePath[2], ref _LoadPresetFilesOption.DeltaMarker);
                        }
                        else if (i == 3)
                        {
                            blIsParameterValid = Read_LimitLine_File(strPresetFilePath[3], ref _LoadPresetFilesOption.LimitLine);
                        }

                        // The flag starts false and carries over between iterations. iNumber rises
                        // for an existing file only when the flag, as last set by a section
                        // reader, is true at this point.
                        if (blIsParameterValid)
                        {
                            iNumber++;
                        }
                    }
                    else
                    {
                        if (i == 1)
                        {
                            // For a missing file, the live objects in MarkFunction and
                            // LimitLineFunction are disabled directly; the passed option is left
                            // as it was for that section.
                            foreach (MarkerInfo iMarkerIndex in MarkFunction.MarkerOfSpectrumAnalyzer)
                            {
                                iMarkerIndex.Enable = false;
                            }
                        }
                        else if (i == 2)
                        {
                            foreach (DeltaMarkerInfo iDeltaMarkerIndex in MarkFunction.DeltaMarkerOfSpectrumAnalyzer)
                            {
                                iDeltaMarkerIndex.Enable = false;
                            }
                        }
                        else if (i == 3)
                        {
                            // Without a limit line file the shared limit line is switched off as a
                            // whole.
                            LimitLineFunction.LimitLines.Enable = false;
                        }
                        else if (i == 4)
                        {
                            // Slots 4 and 5 are the upper and lower limit array files that
                            // Save_Preset_Files writes. When one is absent, only that limit's
                            // enable flag is cleared.
                            LimitLineFunction.LimitLines.LimitLineUpperLimitEnable = false;
                        }
                        else if (i == 5)
                        {
                            LimitLineFunction.LimitLines.LimitLineLowerLimitEnable = false;
                        }
                    }
                }

                // Returns the count; 0 means no iteration raised it, not that the folder was
                // missing.
                return iNumber;
            }
            #endregion
        }

        /// <summary>
        /// Reads the eleven-value DORMEVAN2012 layout that SavePresetFiles.DORMEVAN2012 writes into
        /// DORMEVAN2012Para, one described value per line.
        /// </summary>
        private class DORMEVAN2012
        {
            #region DORMEVANDongle parameter
            /// <summary>
            /// DORMEVANDongle parameter settings and storage.
            /// </summary>
            /// <param name="_FilePath">A string variable represents the DORMEVAN_DNG file path.</param>
            /// <param name="_DORMEVANDongle">A DongleParameter.DORMEVANDongleInfo variable.</param>
            public static bool Read_Parameter_File(string _FilePath, ref DORMEVANDongleInfo _DORMEVANDongle)
            {
                // Unlike the section readers, the loop stops at the first bad line, because the
                // while condition also tests this flag.
                bool blIsParameterValid = true;

                // Line counter and index into ParameterTableDescription; line k must carry
                // description k.
                int iReadPresetFileLine = 0;

                StreamReader srDORMEVANDongleFileStream = new StreamReader(_FilePath);
                try
                {
                    do
                    {
                        string strReadLine = srDORMEVANDongleFileStream.ReadLine();

                        // An empty line, including the null that ReadLine returns for an empty
                        // file, marks the read invalid rather than being skipped.
                        if (!string.IsNullOrEmpty(strReadLine))
                        {
                            string[] strSplitLine = strReadLine.Split(Constant.SplitChar);

                            // More lines than the description table fail here instead of throwing.
                            if (iReadPresetFileLine < DongleParameter.DORMEVAN2012.ParameterTableDescription.Length)
                            {
                                // Exactly two fields are required, so a line missing its value, or
                                // a value that itself contains Constant.SplitChar, fails.
                                if (strSplitLine[0] == DongleParameter.DORMEVAN2012.ParameterTableDescription[iReadPresetFileLine] && strSplitLine.Length == 2)
                                {
                                    if (iReadPresetFileLine == 0)
                                    {
                                        // Each index sets one field. Convert.ToUInt32 throws
                                        // OverflowException on a negative value such as "-5" and
                                        // FormatException on non-numeric text; both are caught
                                        // below and lead to defaults.
                                        _DORMEVANDongle.DORMEVAN2012Para.StartFrequency = Convert.ToUInt32(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 1)
                                    {
                                        _DORMEVANDongle.DORMEVAN2012Para.Step = Convert.ToUInt32(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 2)
                                    {
                                        _DORMEVANDongle.DORMEVAN2012Para.Points = Convert.ToUInt32(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 3)
                                    {
                                        _DORMEVANDongle.DORMEVAN2012Para.Amplitude = Convert.ToInt32(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 4)
                                    {
                                        _DORMEVANDongle.DORMEVAN2012Para.ResolutionBandWidth = Convert.ToUInt32(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 5)
                                    {
                                        _DORMEVANDongle.DORMEVAN2012Para.SweepTime = Convert.ToUInt32(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 6)
                                    {
                                        _DORMEVANDongle.DORMEVAN2012Para.AmplitudeUnitIndex = Convert.ToInt32(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 7)
                                    {
                                        _DORMEVANDongle.DORMEVAN2012Para.AntennaFactor = Convert.ToDouble(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 8)
                                    {
                                        // Both booleans in this layout are 0/1 text; "1" gives
                                        // true, "0" gives false, and "True" throws
                                        // FormatException.
                                        _DORMEVANDongle.DORMEVAN2012Para.ExternalAttenuator = Convert.ToBoolean(Convert.ToInt32(strSplitLine[1]));
                                    }
                                    else if (iReadPresetFileLine == 9)
                                    {
                                        _DORMEVANDongle.DORMEVAN2012Para.Run = Convert.ToBoolean(Convert.ToInt32(strSplitLine[1]));
                                    }
                                    else if (iReadPresetFileLine == 10)
                                    {
                                        _DORMEVANDongle.DORMEVAN2012Para.DensityEscapeFactorCoefficientIndex = Convert.ToInt32(strSplitLine[1]);
                                    }
                                }
                                else
                                {
                                    blIsParameterValid = false;
                                }
                            }
                            else
                            {
                                blIsParameterValid = false;
                            }
                        }
                        else
                        {
                            blIsParameterValid = false;
                        }
                        // Counts every line read, valid or not, so the next line is matched
                        // against the next description.
                        iReadPresetFileLine++;

                    } while (!srDORMEVANDongleFileStream.EndOfStream && blIsParameterValid != false);
                }
                catch
                {
                    blIsParameterValid = false;   
                }

                srDORMEVANDongleFileStream.Close();

                // DongleParameter.DORMEVAN2012.IsParameterValid runs only after a clean parse. A
                // short file that parsed cleanly still goes through it, with the unread fields
                // holding their earlier values.
                if (blIsParameterValid == true)
                {
                    blIsParameterValid = DongleParameter.DORMEVAN2012.IsParameterValid(_DORMEVANDongle);
                }

                if (blIsParameterValid == false)
                {
                    // Reached on a parse failure or a failed range check. The dongle's current
                    // USBDongleInfo is passed to Set_Default_Value together with the ref dongle.
                    DongleParameter.DORMEVAN2012.Set_Default_Value(ref _DORMEVANDongle, _DORMEVANDongle.USBDongleInfo);

                }

                return blIsParameterValid;
            }
            #endregion
        }

        /// <summary>
        /// Reads the 31-value VSA2017 layout written by SavePresetFiles.VSA2017 into VSA2017Para,
        /// one described value per line in ParameterTableDescription order.
        /// </summary>
        private class VSA2017
        {
            #region DORMEVANDongle parameter
            /// <summary>
            /// DORMEVANDongle parameter settings and storage.
            /// </summary>
            /// <param name="_FilePath">A string variable represents the DORMEVAN_DNG file path.</param>
            /// <param name="_DORMEVANDongle">A DongleParameter.DORMEVANDongleInfo variable.</param>
            public static bool Read_Parameter_File(string _FilePath, ref DORMEVANDongleInfo _DORMEVANDongle)
            {
                // The line rules are the same as in the DORMEVAN2012 reader, but booleans are parsed as
                // "True"/"False" text. A "1" or "0" there throws FormatException, and the read
                // counts as invalid. No separate range check runs after a successful read.
                bool blIsParameterValid = true;

                // Line counter and index into DongleParameter.VSA2017.ParameterTableDescription.
                int iReadPresetFileLine = 0;

                StreamReader srDORMEVANDongleFileStream = new StreamReader(_FilePath);
                try
                {
                    do
                    {
                        string strReadLine = srDORMEVANDongleFileStream.ReadLine();

                        // An empty line, or the null from an empty file, stops the read as
                        // invalid.
                        if (!string.IsNullOrEmpty(strReadLine))
                        {
                            string[] strSplitLine = strReadLine.Split(Constant.SplitChar);

                            if (iReadPresetFileLine < DongleParameter.VSA2017.ParameterTableDescription.Length)
                            {
                                // Same rule as the DORMEVAN2012 reader: the first field must equal
                                // description k, and the line must split into exactly two fields.
                                if (strSplitLine[0] == DongleParameter.VSA2017.ParameterTableDescription[iReadPresetFileLine] && strSplitLine.Length == 2)
                                {
                                    if (iReadPresetFileLine == 0)
                                    {
                                        // The three register bytes parse with Convert.ToByte, so a
                                        // value above 255 such as "300" throws OverflowException,
                                        // and the whole file falls back to defaults.
                                        _DORMEVANDongle.VSA2017Para.ptlMax2112XTALDividerRegister = Convert.ToByte(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 1)
                                    {
                                        _DORMEVANDongle.VSA2017Para.ptlMax2112LowpassFilterRegister = Convert.ToByte(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 2)
                                    {
                                        _DORMEVANDongle.VSA2017Para.ptlMax2112ControlRegister = Convert.ToByte(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 3)
                                    {
                                        _DORMEVANDongle.VSA2017Para.DetectorType = Convert.ToUInt16(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 4)
                                    {
                                        _DORMEVANDongle.VSA2017Para.AutoRBWOfPLL = Convert.ToBoolean(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 5)
                                    {
                                        _DORMEVANDongle.VSA2017Para.AutoRBWOfFFT = Convert.ToBoolean(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 6)
                                    {
                                        _DORMEVANDongle.VSA2017Para.AutoVBW = Convert.ToBoolean(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 7)
                                    {
                                        _DORMEVANDongle.VSA2017Para.RBWIndexOfPLL = Convert.ToInt32(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 8)
                                    {
                                        // Doubles parse with the current culture, as the writer
                                        // formats them.
                                        _DORMEVANDongle.VSA2017Para.RBWWindowParameterOfFFT = Convert.ToDouble(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 9)
                                    {
                                        _DORMEVANDongle.VSA2017Para.VBWIndex = Convert.ToInt32(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 10)
                                    {
                                        // Frequencies parse as UInt64, so a negative value throws
                                        // OverflowException and is caught.
                                        _DORMEVANDongle.VSA2017Para.StartFrequency = Convert.ToUInt64(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 11)
                                    {
                                        _DORMEVANDongle.VSA2017Para.CenterFrequency = Convert.ToUInt64(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 12)
                                    {
                                        _DORMEVANDongle.VSA2017Para.SpanFrequency = Convert.ToUInt64(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 13)
                                    {
                                        _DORMEVANDongle.VSA2017Para.CenterFrequencyIsKey = Convert.ToBoolean(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 14)
                                    {
                                        _DORMEVANDongle.VSA2017Para.SetSpanWithCenterFrequency = Convert.ToBoolean(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 15)
                                    {
                                        _DORMEVANDongle.VSA2017Para.Amplitude = Convert.ToDouble(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 16)
                                    {
                                        _DORMEVANDongle.VSA2017Para.AmplitudeUnitIndex = Convert.ToInt32(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 17)
                                    {
                                        _DORMEVANDongle.VSA2017Para.AntennaFactor = Convert.ToDouble(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 18)
                                    {
                                        _DORMEVANDongle.VSA2017Para.DemodulationMode = Convert.ToByte(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 19)
                                    {
                                        _DORMEVANDongle.VSA2017Para.SamplesDividedBySymbol = Convert.ToDouble(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 20)
                                    {
                                        _DORMEVANDongle.VSA2017Para.SymbolRate = Convert.ToUInt64(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 21)
                                    {
                                        _DORMEVANDongle.VSA2017Para.FramePeriod = Convert.ToUInt32(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 22)
                                    {
                                        _DORMEVANDongle.VSA2017Para.AutoPhaseShift = Convert.ToBoolean(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 23)
                                    {
                                        _DORMEVANDongle.VSA2017Para.ShiftPhase = Convert.ToDouble(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 24)
                                    {
                                        _DORMEVANDongle.VSA2017Para.SymbolDisplayNumberOfDigitalDemodulation = Convert.ToInt32(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 25)
                                    {
                                        _DORMEVANDongle.VSA2017Para.TriggerIsOn = Convert.ToBoolean(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 26)
                                    {
                                        _DORMEVANDongle.VSA2017Para.DensityEscapeFactorCoefficientIndex = Convert.ToInt32(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 27)
                                    {
                                        // FrequencyOffset parses as a signed Int32, so unlike the
                                        // frequencies above it accepts negative values.
                                        _DORMEVANDongle.VSA2017Para.FrequencyOffset = Convert.ToInt32(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 28)
                                    {
                                        _DORMEVANDongle.VSA2017Para.AmplitudeOffset = Convert.ToDouble(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 29)
                                    {
                                        _DORMEVANDongle.VSA2017Para.ExternalIQ = Convert.ToBoolean(strSplitLine[1]);
                                    }
                                    else if (iReadPresetFileLine == 30)
                                    {
                                        _DORMEVANDongle.VSA2017Para.ptlVBWTableIndex = Convert.ToByte(strSplitLine[1]);
                                    }
                                }
                                else
                                {
                                    blIsParameterValid = false;
                                }
                            }
                            else
                            {
                                blIsParameterValid = false;
                            }
                        }
                        else
                        {
                            blIsParameterValid = false;
                        }
                        // Advances to the next description whether or not the line matched; the
                        // loop condition then ends the read on the first failure.
                        iReadPresetFileLine++;

                    } while (!srDORMEVANDongleFileStream.EndOfStream && blIsParameterValid != false);
                }
                catch
                {
                    blIsParameterValid = false;
                }

                srDORMEVANDongleFileStream.Close();

                if (blIsParameterValid == false)
                {
                    // A failure at any line replaces the whole VSA2017 setup with defaults built
                    // around the dongle's current USBDongleInfo.
                    DongleParameter.VSA2017.Set_Default_Value(ref _DORMEVANDongle, _DORMEVANDongle.USBDongleInfo);
                }
                else
                {
                    // On success, the working mode is set to Int32.MaxValue first, then parameters
                    // are recomputed from the center frequency, and then the amplitude is applied.
                    // Both Set_ calls receive the dongle by ref with this new mode value already
                    // stored.
                    _DORMEVANDongle.VSA2017Para.DongleWorkingMode = Int32.MaxValue;
                    // UpdatedFrequencyType.CenterFreq is passed, so the recomputation is asked to
                    // work from the loaded CenterFrequency.
                    DongleParameter.VSA2017.Set_Parameter_from_Frequency(ref _DORMEVANDongle, DongleParameter.VSA2017.UpdatedFrequencyType.CenterFreq);
                    // The amplitude argument is read from VSA2017Para after
                    // Set_Parameter_from_Frequency returns, so it is whatever value that call left
                    // in the field.
                    DongleParameter.VSA2017.Set_Amplitude(ref _DORMEVANDongle, _DORMEVANDongle.VSA2017Para.Amplitude);
                }

                return blIsParameterValid;
            }
            #endregion
        }
    }
}
