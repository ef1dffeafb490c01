/*
 * Declares static P/Invoke entry points into the native TgFunction.dll, and no managed logic runs
 * here. Every entry uses the Cdecl calling convention and sets SetLastError, so
 * Marshal.GetLastWin32Error can be read right after a call. Results come back either as return
 * values or, for entries taking ref IntPtr dst, as a pointer the native side writes.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace ToolLibrary
{
    public class CppLib
    {
        /// <summary>
        /// dst and len are passed by reference so the native code can write back both a pointer and
        /// a length. CharSet.Ansi changes nothing on entries like this one, which take no string.
        /// </summary>
        [DllImport("TgFunction.dll", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetAppDirectory(ref IntPtr dst, ref int len);
        [DllImport("TgFunction.dll", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void Encrypt(byte[] src, int len, ref IntPtr dst);
        [DllImport("TgFunction.dll", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void Decrypt(byte[] src, int len, ref IntPtr dst);
        [DllImport("TgFunction.dll", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool GetForgroundProcessPath(ref IntPtr dst, ref int len);
        /// <summary>
        /// CharSet.Unicode makes name marshal as a UTF-16 wide string. Splash below does the same
        /// for exePath.
        /// </summary>
        [DllImport("TgFunction.dll", CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool CheckProgress(string name);
        [DllImport("TgFunction.dll", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool SetMousePrecision(bool bSet);
        [DllImport("TgFunction.dll", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool GetMousePrecision();
        [DllImport("TgFunction.dll", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetAutoLanchMode(IntPtr key);
        [DllImport("TgFunction.dll", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool SetAutoLanchMode(int mode,IntPtr key,IntPtr path);
        [DllImport("TgFunction.dll", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int sleep(int nfds, IntPtr readfds, IntPtr writefds, IntPtr exceptfds, int timeout);
        [DllImport("TgFunction.dll", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool isValidAddress(int lp, uint nBytes);
        [DllImport("TgFunction.dll", CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void Splash(string exePath,bool show, int theme);
    }
}
