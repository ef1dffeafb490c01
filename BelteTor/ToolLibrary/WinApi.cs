/*
 * Win32 messaging helpers: message id constants, the COPYDATASTRUCT layout, and user32 imports
 * that take window handles as int.
 */
using System;
using System.Runtime.InteropServices;

namespace ToolLibrary
{
    public static class WinApi
    {
        public static int WM_USER = 0x0400;
        public static int WM_COPYDATA = 0x004A;
        /// <summary>
        /// WM_USER starts the range of application-defined message ids, so these become 0x0401 and
        /// 0x0402; the fields are static but not readonly.
        /// </summary>
        public static int UM_CHECK_STATE = WM_USER + 1;
        public static int UM_SET_COMMAND = WM_USER + 2;
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            /// <summary>
            /// lpData crosses as a pointer to an ANSI copy of the string; cbData is not computed
            /// here and must be set by the caller.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)] public string lpData;
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int SendMessage(int hWnd,int Msg, IntPtr wParam, IntPtr lParam);
       

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int PostMessage(int hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// WM_COPYDATA cannot be posted, so the copy is sent; the block is freed once it is handled.
        /// </summary>
        public static int PostMessage(int hWnd, IntPtr wParam, ref COPYDATASTRUCT cds)
        {
            return SendMessage(hWnd, wParam, ref cds);
        }

        public static int SendMessage(int hWnd, IntPtr wParam, ref COPYDATASTRUCT cds)
        {
            // The struct is marshaled into unmanaged memory, and SendMessage waits until the
            // target window has handled the message. DestroyStructure must run before FreeHGlobal,
            // because it reads the string pointer from the block to free the marshaled string.
            IntPtr copyData = Marshal.AllocHGlobal(Marshal.SizeOf(cds));
            Marshal.StructureToPtr(cds, copyData, false);
            int result = SendMessage(hWnd, WM_COPYDATA, wParam, copyData);
            Marshal.DestroyStructure(copyData, typeof(COPYDATASTRUCT));
            Marshal.FreeHGlobal(copyData);
            return result;
        }

        [DllImport("User32.dll",EntryPoint = "FindWindow")]
        public static extern int   FindWindow(string   lpClassName, string   lpWindowName);

        [DllImport("kernel32.dll")]
        public static extern uint GetLastError();


    }
}
