using System;
using System.Runtime.InteropServices;

namespace Win32
{
    /// <summary>
    /// OVERLAPPED of the Windows file API. The dongle handles are opened for synchronous I/O, so
    /// a zeroed instance is enough.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct OVERLAPPED
    {
        public IntPtr Internal;
        public IntPtr InternalHigh;
        public int Offset;
        public int OffsetHigh;
        public IntPtr hEvent;
    }

    /// <summary>
    /// kernel32 calls on the dongle handles (Windows only).
    /// </summary>
    public static class Kernel
    {
        private const uint GENERIC_READ = 0x80000000;
        private const uint GENERIC_WRITE = 0x40000000;
        private const uint FILE_SHARE_READ_WRITE = 0x03;
        private const uint OPEN_EXISTING = 3;

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool ReadFile(IntPtr hFile, IntPtr lpBuffer, int nNumberOfBytesToRead, ref int lpNumberOfBytesRead, ref OVERLAPPED lpOverlapped);
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool CloseHandle(IntPtr hObject);
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        /// <summary>
        /// Opens a device path for synchronous reading and writing. Returns IntPtr.Zero on failure.
        /// </summary>
        public static IntPtr Open_Device(string _DevicePath)
        {
            IntPtr Handle = CreateFile(_DevicePath, GENERIC_READ | GENERIC_WRITE, FILE_SHARE_READ_WRITE, IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero);
            return Handle == new IntPtr(-1) ? IntPtr.Zero : Handle;
        }
    }
}
