using System;
using System.IO;
using System.Windows.Forms;

namespace SystemFolder
{
    /// <summary>
    /// The program's folder tree under one data folder in the user's application data, and the
    /// file and folder dialogs that start in it. Paths are joined with "\\" like the rest of the
    /// program; they are turned into local paths only where this class touches the disk.
    /// Files of one dongle go to a sub folder named after its serial number (Get_SubDirectory_Path).
    /// </summary>
    public static class FoldersOperation
    {
        #region 路徑
        /// <summary>
        /// Data folder: configuration, calibration tables and debug dumps are read and written here.
        /// </summary>
        public static readonly string MasterFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DORMEVAN");
        public static readonly string SettingsFolderPath = MasterFolderPath + "\\Settings";
        /// <summary>
        /// Preset folder, relative to SettingsFolderPath.
        /// </summary>
        public static readonly string PresetFolderPath = "\\Preset";
        /// <summary>
        /// Sub folders of a preset folder: the six recall keys, then the settings saved on exit
        /// (Constant.PRESET_SUB_FOLDER.SUB_LAST_SET).
        /// </summary>
        public static readonly string[] PresetSubFolderPath = { "\\Preset1", "\\Preset2", "\\Preset3", "\\Preset4", "\\Preset5", "\\Preset6", "\\LastSet" };
        public static readonly string CalibrationFolderPath = MasterFolderPath + "\\Calibration";
        public static readonly string HardcopyFolderPath = MasterFolderPath + "\\Hardcopy";
        public static readonly string RecordFolderPath = MasterFolderPath + "\\Record";
        public static readonly string LimitLineFolderPath = MasterFolderPath + "\\LimitLine";
        public static readonly string ReferenceLineFolderPath = MasterFolderPath + "\\ReferenceLine";
        public static readonly string HoppingFolderPath = MasterFolderPath + "\\Hopping";
        public static readonly string IQFileFolderPath = MasterFolderPath + "\\IQFile";
        public static readonly string AdapterFolderPath = MasterFolderPath + "\\Adapter";
        /// <summary>
        /// Sub folder used instead of a dongle's folder while no dongle is known.
        /// </summary>
        public static readonly string DefaultFolderPath = "\\Default";
        /// <summary>
        /// Titles of the folder dialog: 0 record folder to replay, 1 preset folder to recall, 2
        /// folder to save the configuration into.
        /// </summary>
        public static readonly string[] FolderBrowserDialogTitleDescriptionString = { "Select the record folder to replay",
                                                                                      "Select the preset folder to recall",
                                                                                      "Select the folder to save the configuration into" };
        #endregion 路徑

        #region 建立資料夾
        /// <summary>
        /// Creates the data folder and its feature folders, the preset sub folders and the default
        /// hardcopy folder used without a dongle.
        /// </summary>
        public static void Directories_Initialize()
        {
            string[] _Folders = { MasterFolderPath, SettingsFolderPath, SettingsFolderPath + PresetFolderPath, CalibrationFolderPath, HardcopyFolderPath,
                                  HardcopyFolderPath + DefaultFolderPath, RecordFolderPath, LimitLineFolderPath, ReferenceLineFolderPath,
                                  HoppingFolderPath, IQFileFolderPath, AdapterFolderPath };
            foreach (string _Folder in _Folders)
            {
                Directory.CreateDirectory(Return_Local_Path(_Folder));
            }
            Create_Preset_SubDirectories(SettingsFolderPath + PresetFolderPath);
        }

        /// <summary>
        /// Creates the folders of one dongle (named after its serial number) in the preset,
        /// hardcopy, record, limit-line and reference-line folders.
        /// </summary>
        public static void Dongle_SubDirectories_Initialize(string _SerialNumber)
        {
            string _SubDirectory = Return_SubDirectory(_SerialNumber);
            if (_SubDirectory == null)
            {
                return;
            }
            string[] _Folders = { HardcopyFolderPath, RecordFolderPath, LimitLineFolderPath, ReferenceLineFolderPath };
            foreach (string _Folder in _Folders)
            {
                Directory.CreateDirectory(Return_Local_Path(_Folder + _SubDirectory));
            }
            Create_Preset_SubDirectories(SettingsFolderPath + PresetFolderPath + _SubDirectory);
        }

        /// <summary>
        /// The dongle's sub folder ("\\" + folder name of its serial number), to be appended to a
        /// feature folder; _DefaultSubDirectory while the dongle has no serial number.
        /// </summary>
        public static string Get_SubDirectory_Path(string _DefaultSubDirectory, CallaZa.BELTANIXDongleInfo _BELTANIXDongle)
        {
            string _SubDirectory = (_BELTANIXDongle == null) ? null : Return_SubDirectory(_BELTANIXDongle.SerialNumber);
            return _SubDirectory ?? _DefaultSubDirectory;
        }

        /// <summary>
        /// Empties a folder (files and sub folders), creating it if it does not exist.
        /// </summary>
        public static void Delete_All_Folders_And_Files(string _FolderPath)
        {
            DirectoryInfo _Folder = new DirectoryInfo(Return_Local_Path(_FolderPath));
            if (!_Folder.Exists)
            {
                _Folder.Create();
                return;
            }
            foreach (FileInfo _File in _Folder.GetFiles())
            {
                _File.Delete();
            }
            foreach (DirectoryInfo _SubFolder in _Folder.GetDirectories())
            {
                _SubFolder.Delete(true);
            }
        }

        private static void Create_Preset_SubDirectories(string _PresetFolder)
        {
            foreach (string _PresetSubFolder in PresetSubFolderPath)
            {
                Directory.CreateDirectory(Return_Local_Path(_PresetFolder + _PresetSubFolder));
            }
        }

        /// <summary>
        /// "\\" + the serial number with every character that a folder name cannot hold replaced
        /// by '_' (a port name such as "/dev/ttyUSB0" gives "\\_dev_ttyUSB0"); null for an empty one.
        /// </summary>
        private static string Return_SubDirectory(string _SerialNumber)
        {
            if (string.IsNullOrWhiteSpace(_SerialNumber))
            {
                return null;
            }
            char[] _Name = _SerialNumber.Trim().ToCharArray();
            char[] _InvalidChars = Path.GetInvalidFileNameChars();
            for (int i = 0; i < _Name.Length; i++)
            {
                if (Array.IndexOf(_InvalidChars, _Name[i]) >= 0 || _Name[i] == '\\' || _Name[i] == '/' || _Name[i] == ':')
                {
                    _Name[i] = '_';
                }
            }
            return "\\" + new string(_Name);
        }

        /// <summary>
        /// The path with this system's directory separator.
        /// </summary>
        private static string Return_Local_Path(string _Path)
        {
            return _Path.Replace('\\', Path.DirectorySeparatorChar);
        }
        #endregion 建立資料夾

        #region 對話框
        /// <summary>
        /// Open dialog starting in _InitialDirectory (in the data folder if that does not exist).
        /// </summary>
        public static OpenFileDialog OpenFileDialog_Initialize(string _InitialDirectory, string _Filter)
        {
            OpenFileDialog _Dialog = new OpenFileDialog();
            _Dialog.InitialDirectory = Return_Existing_Folder(_InitialDirectory);
            _Dialog.Filter = _Filter;
            _Dialog.RestoreDirectory = true;
            return _Dialog;
        }

        /// <summary>
        /// Save dialog proposing _FileName in _InitialDirectory (in the data folder if that does not exist).
        /// </summary>
        public static SaveFileDialog SaveFileDialog_Initialize(string _FileName, string _InitialDirectory, string _Filter)
        {
            SaveFileDialog _Dialog = new SaveFileDialog();
            _Dialog.FileName = _FileName;
            _Dialog.InitialDirectory = Return_Existing_Folder(_InitialDirectory);
            _Dialog.Filter = _Filter;
            _Dialog.RestoreDirectory = true;
            return _Dialog;
        }

        /// <summary>
        /// Lets the user pick a folder, starting in the dongle's record folder (title 0) or preset
        /// folder (other titles). Returns the folder, or an empty string if the dialog is cancelled.
        /// </summary>
        public static string Get_Selected_Folder(string _Description, CallaZa.BELTANIXDongleInfo _BELTANIXDongle)
        {
            string _StartFolder = (_Description == FolderBrowserDialogTitleDescriptionString[0]) ? RecordFolderPath : SettingsFolderPath + PresetFolderPath;
            using (FolderBrowserDialog _Dialog = new FolderBrowserDialog())
            {
                _Dialog.Description = _Description;
                _Dialog.SelectedPath = Return_Existing_Folder(_StartFolder + Get_SubDirectory_Path(string.Empty, _BELTANIXDongle));
                _Dialog.ShowNewFolderButton = true;
                if (_Dialog.ShowDialog() == DialogResult.OK)
                {
                    return _Dialog.SelectedPath;
                }
            }
            return string.Empty;
        }

        private static string Return_Existing_Folder(string _FolderPath)
        {
            string _LocalPath = Return_Local_Path(_FolderPath);
            return Directory.Exists(_LocalPath) ? _LocalPath : Return_Local_Path(MasterFolderPath);
        }
        #endregion 對話框
    }
}
