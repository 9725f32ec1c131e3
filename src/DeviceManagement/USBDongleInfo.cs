using System;

namespace DeviceManagement
{
    /// <summary>
    /// One captured USB dongle: its open handle, serial number and USB IDs. A default instance
    /// (no handle, empty serial, zero IDs) stands for "no dongle"; USBDongle.Is_USBDongle_Same
    /// compares against it.
    /// </summary>
    public class USBDongleInfo
    {
        public IntPtr DeviceHandle = IntPtr.Zero;
        public string SerialNumber = string.Empty;
        public ushort VID = 0;
        public ushort PID = 0;

        public USBDongleInfo()
        {
        }

        public USBDongleInfo(IntPtr _DeviceHandle, string _SerialNumber, ushort _VID, ushort _PID)
        {
            this.DeviceHandle = _DeviceHandle;
            this.SerialNumber = _SerialNumber;
            this.VID = _VID;
            this.PID = _PID;
        }
    }
}
