/*
 * P/Invoke declarations for the native TgFunction.dll, all using the cdecl convention with
 * SetLastError, so Marshal.GetLastWin32Error can read the native error after a call. The DLL is
 * loaded on the first call, and that call throws DllNotFoundException if the DLL cannot be found.
 */
using System;
using System.Runtime.InteropServices;

namespace BelteTor;

public class TgFunction
{
    /// <summary>
    /// The native side writes the result's location and its length into the ref arguments.
    /// </summary>
    [DllImport("TgFunction.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern void GetAppDirectory(ref IntPtr dst, ref int len);

    /// <summary>
    /// src is passed as an array with its length given separately, and the output arrives through
    /// dst.
    /// </summary>
    [DllImport("TgFunction.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern void Encrypt(byte[] src, int len, ref IntPtr dst);

    [DllImport("TgFunction.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern void Decrypt(byte[] src, int len, ref IntPtr dst);

    /// <summary>
    /// A bool return is marshaled as a four-byte Win32 BOOL by default.
    /// </summary>
    [DllImport("TgFunction.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern bool GetForgroundProcessPath(ref IntPtr dst, ref int len);

    /// <summary>
    /// CharSet.Unicode marshals the string argument as UTF-16, as in Splash.
    /// </summary>
    [DllImport("TgFunction.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern bool CheckProgress(string name);

    [DllImport("TgFunction.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern bool SetMousePrecision(bool bSet);

    [DllImport("TgFunction.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern int GetAutoLanchMode(IntPtr key);

    [DllImport("TgFunction.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern bool SetAutoLanchMode(int mode, IntPtr key, IntPtr path);

    [DllImport("TgFunction.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern int sleep(int nfds, IntPtr readfds, IntPtr writefds, IntPtr exceptfds, int timeout);

    [DllImport("TgFunction.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern bool isValidAddress(int lp, UInt32 nBytes);

    [DllImport("TgFunction.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern void Splash(string exePath, bool show, int theme);
}
