using System;
using System.Collections.Generic;
using System.Text;

namespace DeviceManagement
{
    /// <summary>
    /// Captures the DORMEVAN2012 HID dongles: opens every present HID interface with the given IDs
    /// and reads its USB serial number string.
    /// </summary>
    public static class HIDDevice
    {
        /// <summary>
        /// Replaces the captured entries with _VID/_PID by the dongles present now, inserted at
        /// _Position.
        /// </summary>
        public static void Catch_HID_Handle(ushort _VID, ushort _PID, List<USBDongleInfo> _USBDongle, int _Position)
        {
            List<USBDongleInfo> Captured = new List<USBDongleInfo>();
            foreach (string Path in USBAPI.Get_Device_Paths(true, _VID, _PID))
            {
                IntPtr Handle = Win32.Kernel.Open_Device(Path);
                if (Handle == IntPtr.Zero)
                {
                    continue;
                }
                // The serial number string is UTF-16, at most 126 characters plus the terminator.
                byte[] Buffer = new byte[254];
                string SerialNumber = string.Empty;
                if (USBAPI.HidD_GetSerialNumberString(Handle, Buffer, Buffer.Length))
                {
                    SerialNumber = Encoding.Unicode.GetString(Buffer).TrimEnd('\0');
                }
                Captured.Add(new USBDongleInfo(Handle, SerialNumber, _VID, _PID));
            }
            USBDongle.Replace_Dongles(_USBDongle, _VID, _PID, Captured, _Position);
        }
    }
}
