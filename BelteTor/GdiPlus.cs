using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace BelteTor
{
    public class GdiPlus
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct SIZE
        {
            public int cx;
            public int cy;
        }
        // Constants for Blts
        public const int SM_CXSCREEN = 0;
        public const int SM_CYSCREEN = 1;
        // And all those ugly pinvokes...
        [DllImport("user32.dll")]
        public static extern IntPtr GetDesktopWindow();

        [DllImport("user32.dll")]
        public static extern IntPtr GetDC(IntPtr ptr);

        [DllImport("user32.dll")]
        public static extern int GetSystemMetrics(int index);

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowDC(Int32 ptr);

        [DllImport("user32.dll")]
        public static extern IntPtr ReleaseDC(IntPtr hWnd, IntPtr hDc);

        [DllImport("gdi32.dll")]
        public static extern IntPtr DeleteDC(IntPtr hDc);

        [DllImport("gdi32.dll")]
        public static extern IntPtr DeleteObject(IntPtr hDc);

        [DllImport("gdi32.dll")]
        public static extern bool BitBlt(IntPtr hdcDest, int xDest, int yDest, int wDest, int hDest, IntPtr hdcSource, int xSrc, int ySrc, int RasterOp);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int nWidth, int nHeight);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hdc, IntPtr bmp);
        public const Int32 SRCCOPY = 0x00CC0020; // BitBlt dwRop parameter

        public static Bitmap ResizeImage(Bitmap bmp, int newW, int newH, int Mode)
        {
            try
            {
                Bitmap b = new Bitmap(newW, newH);
                Graphics g = Graphics.FromImage((Image)b);
                g.InterpolationMode = InterpolationMode.High;
                g.DrawImage(bmp, new Rectangle(0, 0, newW, newH), new Rectangle(0, 0, bmp.Width, bmp.Height), GraphicsUnit.Pixel);
                g.Dispose();
                return b;
            }
            catch
            {
                return null;
            }    
        }
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool SystemParametersInfo(
          int uAction,
          int uParam,
          ref bool lpvParam,
          int flags
        );

        private const int SPI_GETSCREENSAVERRUNNING = 114;

        public static bool IsScreenSaverRunning()
        {
            bool isRunning = false;
            SystemParametersInfo(SPI_GETSCREENSAVERRUNNING, 0, ref isRunning, 0);
            return isRunning;
        }      

        public static Bitmap GetScreenSnapshot()
        {
            try
            {
                Bitmap bitmap = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.CopyFromScreen(new Point(0, 0), new Point(0, 0), Screen.AllScreens[0].Bounds.Size);
                    g.Dispose();
                }
                return bitmap;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static Bitmap GetVirtualScreenSnapshot()
        {
            Rectangle virtualScreenBounds = SystemInformation.VirtualScreen;
            if (virtualScreenBounds.Width == 0 || virtualScreenBounds.Height == 0)
            {
                return null;
            }
            Bitmap bitmap = new Bitmap(virtualScreenBounds.Width, virtualScreenBounds.Height, PixelFormat.Format32bppRgb);
            if (bitmap != null)
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
                {
                    if (g != null)
                    {
                        g.CopyFromScreen(virtualScreenBounds.X, virtualScreenBounds.Y, 0, 0, virtualScreenBounds.Size, CopyPixelOperation.SourceCopy);
                    }
                    else
                    {
                        DeviceBase.DebugString(string.Format("Graphics g={0}", g));
                    }
                }
            }

            return bitmap;
        }

        public static Bitmap GetDesktopImage()
        {
            IntPtr dc = GetDC(GetDesktopWindow());
            IntPtr memDc = CreateCompatibleDC(dc);
            SIZE size = new SIZE();
            size.cx = GetSystemMetrics(SM_CXSCREEN);
            size.cy = GetSystemMetrics(SM_CYSCREEN);

            IntPtr bmp = CreateCompatibleBitmap(dc, size.cx, size.cy);
            if (bmp != IntPtr.Zero)
            {
                IntPtr previousBmp = SelectObject(memDc, bmp);
                BitBlt(memDc, 0, 0, size.cx, size.cy, dc, 0, 0, SRCCOPY);
                SelectObject(memDc, previousBmp);
                DeleteDC(memDc);
                ReleaseDC(GetDesktopWindow(), dc);
                Bitmap bmpret = Bitmap.FromHbitmap(bmp);
                DeleteObject(bmp);
                GC.Collect();
                return bmpret;
            }
            return null;
        }
    }
}
