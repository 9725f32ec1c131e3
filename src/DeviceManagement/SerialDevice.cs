using System;
using System.Collections.Generic;

namespace DeviceManagement
{
    /// <summary>
    /// Captures the VSA2017 dongles, which show up as USB virtual COM ports.
    /// </summary>
    public static class SerialDevice
    {
        /// <summary>
        /// Replaces the captured entries with _VID/_PID by the virtual COM ports present now,
        /// inserted at _Position. The serial number is the instance part of the device path
        /// ("\\?\usb#vid_xxxx&amp;pid_xxxx#SERIAL#{guid}").
        /// </summary>
        public static void Get_Virtual_SerialPort_Handle(ushort _VID, ushort _PID, List<USBDongleInfo> _USBDongle, int _Position)
        {
            List<USBDongleInfo> Captured = new List<USBDongleInfo>();
            foreach (string Path in USBAPI.Get_Device_Paths(false, _VID, _PID))
            {
                IntPtr Handle = Win32.Kernel.Open_Device(Path);
                if (Handle != IntPtr.Zero)
                {
                    Captured.Add(new USBDongleInfo(Handle, Path.Split('#')[2].ToUpperInvariant(), _VID, _PID));
                }
            }
            USBDongle.Replace_Dongles(_USBDongle, _VID, _PID, Captured, _Position);
        }
    }
}
