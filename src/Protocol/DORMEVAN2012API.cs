/*
 * Bridges managed code to DORMEVAN2012.dll through P/Invoke declarations plus two wrappers.
 * Run_Dongle builds the start arguments and checks the serial number read from the master folder
 * against the attached dongle. Only after that check does it call Start_Dongle with a
 * zero-terminated ASCII folder path. The Stop_Dongle overload stops the device and, if that
 * succeeds, waits and flushes the HID input queue for the handle.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Protocol
{
    /// <summary>
    /// Wrapper over DORMEVAN2012.dll. Native byte results are cast straight to DORMEVAN2012.ErrorType.
    /// </summary>
    class DORMEVAN2012API
    {
        [DllImport("DORMEVAN2012.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr Get_Hid_Handle();
        /// <summary>
        /// Strings cross as a reference to the first element of a byte array, which gives the
        /// native side a pointer to the buffer. FolderPath must carry its own terminating zero, and
        /// SerialNumber must be large enough for what the library writes.
        /// </summary>
        [DllImport("DORMEVAN2012.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern byte Output_Serial_Number(ref byte FolderPath, ref byte SerialNumber);
        [DllImport("DORMEVAN2012.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern byte Stop_Dongle(IntPtr DongleHandler);
        [DllImport("DORMEVAN2012.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern byte Start_Dongle(IntPtr DongleHandler, double CenterFreq, UInt32 Step, byte iRBW,
                                               ushort Points, byte iAmplitude, byte iSweepTime, byte ExATT,ref byte FolderPath);

        /// <summary>
        /// ID, Data and DataLength are passed by reference so the native side can write results
        /// into them.
        /// </summary>
        [DllImport("DORMEVAN2012.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern byte Receive_Data_From_Dongle(IntPtr DongleHandler, ref int ID, ref double Data, ref int DataLength);

        public static DORMEVAN2012.ErrorType Stop_Dongle(DongleParameter.DORMEVANDongleInfo _DORMEVANDongle)
        {            
            DORMEVAN2012.ErrorType Result = (DORMEVAN2012.ErrorType)Stop_Dongle(_DORMEVANDongle.USBDongleInfo.DeviceHandle);
            if (Result == DORMEVAN2012.ErrorType.Everything_OK)
            {
                // After a successful stop, Delay(10) and HidD_FlushQueue discard input reports
                // still buffered for the handle, so later reads start from a clean queue. On
                // failure the queue is left untouched.
                Common.Function.Delay(10);
                DeviceManagement.USBAPI.HidD_FlushQueue(_DORMEVANDongle.USBDongleInfo.DeviceHandle);
            }
            return Result;
        }
        /// <summary>
        /// Compares characters 2–4 of the serial number reported by Output_Serial_Number with the
        /// same characters of the dongle's USB serial number. Any nonzero result byte is taken as
        /// success here, and zero as failure.
        /// </summary>
        private static bool Match_Serial_Number(DongleParameter.DORMEVANDongleInfo _DORMEVANDongle)
        {
            byte[] FolderPath = System.Text.Encoding.ASCII.GetBytes(SystemFolder.FoldersOperation.MasterFolderPath + "\0");
            byte[] SerialNumber = new byte[10];
            byte Result = Output_Serial_Number(ref FolderPath[0], ref SerialNumber[0]);
            if (Result != 0)
            {
                string strSerialNumber = (System.Text.Encoding.ASCII.GetString(SerialNumber, 0, SerialNumber.Length)).TrimEnd();
                // Substring throws if the USB serial number has fewer than five characters. The
                // decoded string cannot cause this, because ten bytes in ASCII always decode to
                // ten characters.
                if (_DORMEVANDongle.USBDongleInfo.SerialNumber.Substring(2, 3) == strSerialNumber.Substring(2, 3))
                {
                    return true;
                }
            }
            return false;
        }
        public static DORMEVAN2012.ErrorType Run_Dongle(DongleParameter.DORMEVANDongleInfo _DORMEVANDongle)
        {
            double CenterFreq = 0;
            UInt32 Step = 0;
            byte iRBW = 0;
            ushort Points = 0;
            byte Amplitude = 0;
            byte iSweepTime = 0;
            byte ExternalAttenuator = 0;
            // Parameters are converted before the serial check, so an out-of-range setting throws
            // even when the serial number would not match.
            DORMEVAN2012.Get_Run_Command_Parameter(_DORMEVANDongle, ref CenterFreq, ref Step, ref iRBW, ref Points, ref Amplitude, ref iSweepTime, ref ExternalAttenuator);
            if (Match_Serial_Number(_DORMEVANDongle) == false)
            {
                // A failed read or a mismatch is reported as CalibrationFile_Inexistence without
                // sending anything to the device.
                return DORMEVAN2012.ErrorType.CalibrationFile_Inexistence;
            }

            // The path is encoded again with a trailing zero so the native side gets a terminated
            // string; characters outside ASCII become '?'.
            byte[] FolderPath = System.Text.Encoding.ASCII.GetBytes(SystemFolder.FoldersOperation.MasterFolderPath + "\0");
            return (DORMEVAN2012.ErrorType)Start_Dongle(_DORMEVANDongle.USBDongleInfo.DeviceHandle, CenterFreq, Step, iRBW, Points, Amplitude, iSweepTime, ExternalAttenuator, ref FolderPath[0]);
        }
    }
}
