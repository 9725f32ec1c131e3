using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace DeviceManagement
{
    /// <summary>
    /// Buffer sizes of the dongle data exchanged with DORMEVAN2012.dll.
    /// </summary>
    public enum DataSize
    {
        /// <summary>Serial number written by Output_Serial_Number: 10 ASCII bytes.</summary>
        SerialNumber = 10
    }

    /// <summary>
    /// USB IDs of the supported dongles and the checks the capture thread runs on the list of
    /// captured dongles.
    /// </summary>
    public static class USBDongle
    {
        /// <summary>
        /// Index 0 is the DORMEVAN2012 HID dongle, index 1 the VSA2017 virtual COM dongle. The makers'
        /// IDs are not known here; 0 matches no device.
        /// </summary>
        public static readonly ushort[] VendorID = { 0x0000, 0x0000 };
        public static readonly ushort[] ProductID = { 0x0000, 0x0000 };

        /// <summary>
        /// Wait between two polls of the capture thread, which calls this method in a loop.
        /// </summary>
        private const int PollInterval = 500;

        public static bool Is_USBDongle_Same(USBDongleInfo _USBDongle1, USBDongleInfo _USBDongle2)
        {
            return _USBDongle1.DeviceHandle == _USBDongle2.DeviceHandle &&
                   _USBDongle1.SerialNumber == _USBDongle2.SerialNumber &&
                   _USBDongle1.VID == _USBDongle2.VID &&
                   _USBDongle1.PID == _USBDongle2.PID;
        }

        /// <summary>
        /// Compares, per VID/PID pair, the number of attached devices with the number of captured
        /// ones. Bit 0x01 is set when the HID dongles (pair 0) changed, bit 0x02 when the virtual
        /// COM dongles (pair 1) changed. Waits PollInterval first.
        /// </summary>
        public static byte Need_To_Recapture_Dongle(ushort[] _VendorID, ushort[] _ProductID, List<USBDongleInfo> _USBDongle)
        {
            Thread.Sleep(PollInterval);
            byte Flag = 0;
            for (int i = 0; i < 2; i++)
            {
                int Attached = USBAPI.Get_Device_Paths(i == 0, _VendorID[i], _ProductID[i]).Count;
                int Captured = _USBDongle.Count(_usbDongle => _usbDongle.VID == _VendorID[i] && _usbDongle.PID == _ProductID[i]);
                if (Attached != Captured)
                {
                    Flag |= (byte)(1 << i);
                }
            }
            return Flag;
        }

        /// <summary>
        /// Closes and removes the captured entries of one VID/PID pair and inserts _NewDongle at
        /// _Position (clamped to the list).
        /// </summary>
        internal static void Replace_Dongles(List<USBDongleInfo> _USBDongle, ushort _VID, ushort _PID, List<USBDongleInfo> _NewDongle, int _Position)
        {
            foreach (USBDongleInfo _Old in _USBDongle.Where(_usbDongle => _usbDongle.VID == _VID && _usbDongle.PID == _PID))
            {
                Win32.Kernel.CloseHandle(_Old.DeviceHandle);
            }
            _USBDongle.RemoveAll(_usbDongle => _usbDongle.VID == _VID && _usbDongle.PID == _PID);
            _USBDongle.InsertRange(Math.Min(Math.Max(_Position, 0), _USBDongle.Count), _NewDongle);
        }
    }
}
