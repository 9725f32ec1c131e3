using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DORMEVAN.CalibrationFile
{
    /// <summary>
    /// The DORMEVAN2012 calibration file that the adapter panel uploads slice by slice
    /// (Protocol.DORMEVAN2012Adapter.Make_Command_Packet, SendCalibrationData). The file is the raw
    /// calibration image: frequency offset (4 bytes at 0), serial number (10 ASCII bytes at 4),
    /// seven amplitude tables of 272 bytes from 14, then the linearity table (160 bytes from 1918).
    /// </summary>
    static class DORMEVAN2012
    {
        public const string FileName = "DORMEVAN2012_Calibration.bin";
        public const int SerialNumberStartIndex = 4;
        public const int SerialNumberLength = 10;
        /// <summary>
        /// 14 header bytes + 7 × 272 amplitude bytes + 160 linearity bytes.
        /// </summary>
        public const int CalibrationDataLength = 14 + 7 * 272 + 160;

        /// <summary>
        /// The image last read by Read_Calibration_File; the upload and the readback check use it.
        /// </summary>
        public static List<byte> CalibrationData = new List<byte>();

        /// <summary>
        /// Reads AdapterFolderPath\FileName into _CalibrationData. False, with _CalibrationData
        /// left as it was, when the file is missing, unreadable or not CalibrationDataLength bytes.
        /// </summary>
        public static bool Read_Calibration_File(ref List<byte> _CalibrationData)
        {
            return Read_Calibration_File(SystemFolder.FoldersOperation.AdapterFolderPath + "\\" + FileName, ref _CalibrationData);
        }

        public static bool Read_Calibration_File(string _FilePath, ref List<byte> _CalibrationData)
        {
            byte[] Data;
            try
            {
                Data = File.ReadAllBytes(_FilePath);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                return false;
            }
            if (Data.Length != CalibrationDataLength)
            {
                return false;
            }
            _CalibrationData = new List<byte>(Data);
            return true;
        }

        /// <summary>
        /// The 10 ASCII serial-number bytes of the calibration image.
        /// </summary>
        public static string Get_Serial_Number_from_Calibration_Data(List<byte> _CalibrationData)
        {
            return Encoding.ASCII.GetString(_CalibrationData.GetRange(SerialNumberStartIndex, SerialNumberLength).ToArray());
        }
    }
}
