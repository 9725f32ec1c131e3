using System;
using System.IO;
using Common;

namespace GlobalSettingsFile
{
    /// <summary>
    /// The global settings file of a dongle's preset folder. It holds one line,
    /// "Last settings" + Constant.SplitChar + 0/1: whether the settings are saved on exit
    /// (into the preset sub folder Constant.PRESET_SUB_FOLDER.SUB_LAST_SET).
    /// </summary>
    public static class Function
    {
        /// <summary>
        /// Name of the file inside the preset folder.
        /// </summary>
        public const string GlobalSettingsFileName = "GlobalSettings.txt";
        private const string LastSettingDescription = "Last settings";

        /// <summary>
        /// Reads the "save last settings" switch from _FolderPath; a missing or unreadable file
        /// gives false.
        /// </summary>
        public static void Read_Global_Settings_File(string _FolderPath, ref bool _LastSetting)
        {
            _LastSetting = false;
            string _FilePath = Return_File_Path(_FolderPath);
            if (!File.Exists(_FilePath))
            {
                return;
            }
            try
            {
                using (StreamReader _Reader = new StreamReader(_FilePath))
                {
                    string _Line;
                    while ((_Line = _Reader.ReadLine()) != null)
                    {
                        string[] _Fields = _Line.Split(Constant.SplitChar);
                        if (_Fields.Length == 2 && _Fields[0] == LastSettingDescription)
                        {
                            _LastSetting = (_Fields[1].Trim() == "1");
                            return;
                        }
                    }
                }
            }
            catch (Exception)
            {
                _LastSetting = false;
            }
        }

        /// <summary>
        /// Writes the "save last settings" switch into _FolderPath, creating the folder if needed.
        /// </summary>
        public static void Write_Global_Settings_File(string _FolderPath, bool _LastSetting)
        {
            string _FilePath = Return_File_Path(_FolderPath);
            Directory.CreateDirectory(Path.GetDirectoryName(_FilePath));
            using (StreamWriter _Writer = new StreamWriter(_FilePath, false))
            {
                _Writer.WriteLine(LastSettingDescription + Constant.SplitChar + Convert.ToInt32(_LastSetting));
            }
        }

        private static string Return_File_Path(string _FolderPath)
        {
            return Path.Combine(_FolderPath.Replace('\\', Path.DirectorySeparatorChar), GlobalSettingsFileName);
        }
    }
}
