using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace ScreenCapture
{
    /// <summary>
    /// Saves the picture of a window of this program to a file (the hard copy button).
    /// </summary>
    public static class ScreenCapture
    {
        /// <summary>
        /// Copies the control whose window handle is handle, at its current size, and writes the
        /// picture to filename in format. The folder must exist. A handle that belongs to no
        /// control of this program, or a control of zero size, writes nothing.
        /// </summary>
        public static void CaptureWindowToFile(int handle, string filename, ImageFormat format)
        {
            Control control = Control.FromHandle(new IntPtr(handle));
            if (control == null || control.Width <= 0 || control.Height <= 0)
            {
                return;
            }

            using (Bitmap bitmap = new Bitmap(control.Width, control.Height))
            {
                // Copied from the screen, as the window shows it with all its child controls
                // (Mono's DrawToBitmap paints the control alone).
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.CopyFromScreen(control.PointToScreen(Point.Empty), Point.Empty, control.Size);
                }
                // Written through a FileStream so the path goes through the same file layer as
                // the program's other files.
                using (FileStream stream = new FileStream(filename, FileMode.Create, FileAccess.Write))
                {
                    bitmap.Save(stream, format);
                }
            }
        }
    }
}
