/*
 * Declares functions exported by the native DataSource.dll, together with a delegate type through
 * which native code can call back into managed code with one pointer argument. Every import uses
 * the cdecl convention and sets SetLastError, so Marshal.GetLastWin32Error reports the native
 * error code after a call. All members that do work are static.
 */
using System;
using System.Runtime.InteropServices;
using BelteTor;

namespace BelteTor
{
    public class DataSource
    {
        /// <summary>
        /// Constructing an instance has no effect and holds no state.
        /// </summary>
        public DataSource()
        {
        }


        /// <summary>
        /// Cdecl has to match how the native side invokes the callback, since a mismatch corrupts
        /// the stack; pParam arrives as a raw pointer that the callee must interpret itself.
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public delegate void CallbackDelegate(IntPtr pParam);
        /// <summary>
        /// A delegate handed to SetMouseVirturalFunction or SetKeyboardVirturalFunction must stay
        /// reachable for as long as native code may call it. The garbage collector does not see
        /// native references, and a static field like this one keeps the delegate alive.
        /// </summary>
        public static CallbackDelegate callbackFunc;

        [DllImport("DataSource.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "InitOsdDialog", SetLastError = true)]
        public static extern void InitOsdDialog();

        [DllImport("DataSource.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "RegisterRawInputHook", SetLastError = true)]
        public static extern void RegisterRawInputHook(IntPtr hWnd);

        [DllImport("DataSource.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "UnRegisterRawInputHook", SetLastError = true)]
        public static extern void UnRegisterRawInputHook();

        [DllImport("DataSource.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "StopInterception", SetLastError = true)]
        public static extern void StopInterception();

        /// <summary>
        /// The bool return is marshaled as a 4-byte Win32 BOOL by default, as are the results of
        /// IsKyeBindingFn and IsMacroRunning.
        /// </summary>
        [DllImport("DataSource.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "StartInterception", SetLastError = true)]
        public static extern bool StartInterception();

        [DllImport("DataSource.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "InitInterception", SetLastError = true)]
        public static extern void InitInterception();

        /// <summary>
        /// The bool argument also crosses as a 4-byte BOOL, and the EntryPoint string must match
        /// the native export's spelling exactly.
        /// </summary>
        [DllImport("DataSource.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "SetMouseFileter", SetLastError = true)]
        public static extern void SetMouseFileter(bool mouseMove);

        [DllImport("DataSource.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "InitParam", SetLastError = true)]
        public static extern void InitParam();

        /// <summary>
        /// lParam is handed over as an opaque pointer without marshaling, and the int result comes
        /// back unchanged.
        /// </summary>
        [DllImport("DataSource.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "ParseRawInputData", SetLastError = true)]
        public static extern int ParseRawInputData(IntPtr lParam, int device);

        [DllImport("DataSource.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "ParseRawInputHidData", SetLastError = true)]
        public static extern int ParseRawInputHidData(IntPtr lParam, int device);

        [DllImport("DataSource.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "BlockHotKeys", SetLastError = true)]
        public static extern void BlockHotKeys(IntPtr hwnd, bool block);

        [DllImport("DataSource.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "IsKyeBindingFn", SetLastError = true)]
        public static extern bool IsKyeBindingFn(int keyId, int type);

        [DllImport("DataSource.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "DealWithWheel", SetLastError = true)]
        public static extern void DealWithWheel(byte scroll);

        /// <summary>
        /// The byte array is pinned and passed as a pointer to its first element for the duration
        /// of the call; no length goes with it.
        /// </summary>
        [DllImport("DataSource.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "VirtualButtonClick", SetLastError = true)]
        public static extern void VirtualButtonClick(byte[] data, int devId);

        [DllImport("DataSource.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "VirtualKeyPressed", SetLastError = true)]
        public static extern void VirtualKeyPressed(byte[] data, int devId);

        [DllImport("DataSource.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "SetMouseVirturalFunction", SetLastError = true)]
        public static extern void SetMouseVirturalFunction(int virtualFunc, CallbackDelegate pCallback);

        [DllImport("DataSource.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "SetKeyboardVirturalFunction", SetLastError = true)]
        public static extern void SetKeyboardVirturalFunction(int virtualFunc, CallbackDelegate pCallback);

        [DllImport("DataSource.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "VirtualMouseWheel", SetLastError = true)]
        public static extern void VirtualMouseWheel(byte data1, byte data2);

        /// <summary>
        /// Both string arrays are marshaled as arrays of ANSI string pointers, the default CharSet
        /// for DllImport, and these are freed after the call returns.
        /// </summary>
        [DllImport("DataSource.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "SetHookVidPid", SetLastError = true)]
        public static extern void SetHookVidPid(int type, uint vid, uint pid, string[] paths, string[] phNames,int size);

        [DllImport("DataSource.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "SetDongleVidPid", SetLastError = true)]
        public static extern void SetDongleVidPid(int type, uint vid, uint pid, string[] paths, string[] phNames,int size);

        /// <summary>
        /// pMacro is passed as a raw pointer with len and is not marshaled, so the caller owns and
        /// fills that unmanaged memory.
        /// </summary>
        [DllImport("DataSource.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "ExcuteMacro", SetLastError = true)]
        public static extern void ExcuteMacro(int devId, int keyId, int macroId,IntPtr pMacro, int len, int times,int mode);

        [DllImport("DataSource.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "StopExcuteMacro", SetLastError = true)]
        public static extern void StopExcuteMacro(int devId, int keyId);

        [DllImport("DataSource.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "IsMacroRunning", SetLastError = true)]
        public static extern bool IsMacroRunning(int devId, int keyId);

        [DllImport("DataSource.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "TerminateFunction", SetLastError = true)]
        public static extern void TerminateFunction();

    }
}
