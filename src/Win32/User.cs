using System;
using System.Runtime.InteropServices;

namespace Win32
{
    /// <summary>
    /// user32 keyboard input. Where user32 is absent (Mono on Linux) the key goes through
    /// Win32Standin.Keyboard to the focused control.
    /// </summary>
    public static class User
    {
        [DllImport("user32.dll", EntryPoint = "keybd_event")]
        private static extern void Native_keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

        /// <summary>
        /// Sends the virtual key _Vk (for example Keys.D5) as if typed on the keyboard.
        /// </summary>
        public static void keybd_event(byte _Vk, byte _Scan, int _Flags, int _ExtraInfo)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                Native_keybd_event(_Vk, _Scan, _Flags, _ExtraInfo);
            }
            else
            {
                Win32Standin.Keyboard.Send_Virtual_Key(_Vk);
            }
        }
    }
}
