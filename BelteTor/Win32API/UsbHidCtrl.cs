/*
 * Wraps Win32 kernel32, setupapi, cfgmgr32, hid and user32 calls for USB input devices as static
 * members of one class. Callers open a device path with Open, which returns a raw Int32 handle;
 * every read, write, attribute and feature call takes that handle, and Close releases it.
 * GetUsbVid and GetUsbPid work on the path string alone, parsing the four hex digits after the
 * vid_ or pid_ marker. WriteFileAsync waits as long as needed for a pending write, while
 * ReadFileAsync waits at most 200 ms and reports a timeout. RegisterDevNotification asks Windows
 * to send device-change messages for one interface class to a window, and the event codes in those
 * messages match the DBT_ constants.
 */
using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using BelteTor;

namespace Win32API
{
	/// <summary>
	/// Every member is static, so the class keeps no state between calls; handles live with the
	/// caller, who must close them.
	/// </summary>
	public class UsbHidCtrl
	{
		// Windows message ids
		public const int WM_DEVICECHANGE = 0x0219; // 537
		public const int DBT_DEVICEARRIVAL = 0x8000; // 32768
		public const int DBT_CONFIGCHANGECANCELED = 0x0019; // 25
		public const int DBT_CONFIGCHANGED = 0x0018; // 24
		public const int DBT_CUSTOMEVENT = 0x8006; // 32774
		public const int DBT_DEVICEQUERYREMOVE = 0x8001; // 32769
		public const int DBT_DEVICEQUERYREMOVEFAILED = 0x8002; // 32770
		public const int DBT_DEVICEREMOVECOMPLETE = 0x8004; // 32772
		public const int DBT_DEVICEREMOVEPENDING = 0x8003; // 32771
		public const int DBT_DEVICETYPESPECIFIC = 0x8005; // 32773
		public const int DBT_DEVNODES_CHANGED = 0x0007; // 7
		public const int DBT_QUERYCHANGECONFIG = 0x0017; // 23
		public const int DBT_USERDEFINED = 0xFFFF; // 65535
		/// <summary>
		/// Goes into the filter built by RegisterDevNotification, so that notices are limited to
		/// one device interface class.
		/// </summary>
		public const int DBT_DEVTYP_DEVICEINTERFACE = 5;

		/// <summary>
		/// These bits are combined with OR and passed to SetupDiGetClassDevs to choose which
		/// devices it lists.
		/// </summary>
		[Flags]
		public enum DIGCF : int
		{
			DIGCF_DEFAULT			= 0x00000001,  // only valid with DIGCF_DEVICEINTERFACE
			DIGCF_PRESENT			= 0x00000002,
			DIGCF_ALLCLASSES		= 0x00000004,
			DIGCF_PROFILE			= 0x00000008,
			DIGCF_DEVICEINTERFACE	= 0x00000010
		}

		/// <summary>
		/// Interface class GUIDs that a caller passes to RegisterDevNotification or
		/// SetupDiGetClassDevs to pick the device class.
		/// </summary>
		public static Guid GUID_DEVINTERFACE_USB_DEVICE = new Guid("A5DCBF10-6530-11D2-901F-00C04FB951ED");
		public static Guid GUID_DEVINTERFACE_HID = new Guid("4D1E55B2-F16F-11CF-88CB-001111000030");

		// File I/O flag constants
		public const UInt32 GENERIC_READ = 0x80000000;
		public const UInt32 GENERIC_WRITE = 0x40000000;
		public const UInt32 FILE_SHARE_READ = 0x00000001;
		public const UInt32 FILE_SHARE_WRITE = 0x00000002;
		public const Int32 OPEN_EXISTING = 3;
		public const UInt32 FILE_FLAG_OVERLAPPED = 0x40000000;
		public const Int32 HIDP_STATUS_SUCCESS = 0x00110000;
		public const Int32 SPDRP_PHYSICAL_DEVICE_OBJECT_NAME = 0x0000000E;
		/// <summary>
		/// GetLastError returns this when an overlapped read or write was queued instead of
		/// finishing at once; both async helpers branch on it.
		/// </summary>
		public const Int32  ERROR_IO_PENDING = 997;
		/// <summary>
		/// GetOverlappedResult without a wait fails with this while the operation is still pending.
		/// </summary>
		public const Int32  ERROR_IO_INCOMPLETE = 996;

		/// <summary>
		/// Outcome returned by ReadFileAsync; Timeout means the read was still pending after its
		/// wait.
		/// </summary>
		public enum ReadWriteResult
		{
			Error = -1,
			OK = 0,
			Timeout = 1,
			DataError = 2,
		};

		/// <summary>
		/// The two CreateFile overloads differ only in how the security and template arguments are
		/// passed; Open uses this one with zeros.
		/// </summary>
		[DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)] public static extern Int32 CreateFile(string fileName, UInt32 desiredAccess, UInt32 shareMode, UInt32 securityAttributes, UInt32 creationDisposition, UInt32 flagsAndAttributes, UInt32 templateFile);

		[DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)] public static extern Int32 CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)] public static extern Boolean WriteFile(Int32 hFile, Byte[] lpBuffer, UInt32 nNumberOfBytesToRead, ref UInt32 lpNumberOfBytesRead, IntPtr lpOverlapped);
		/// <summary>
		/// The overloads that take a ref NativeOverlapped are the ones the async helpers call, so
		/// the event in that structure can be waited on.
		/// </summary>
		[DllImport("kernel32.dll", SetLastError = true)]	internal static extern bool WriteFile(Int32 hFile, byte[] lpBuffer, UInt32 nNumberOfBytesToRead, ref UInt32 lpNumberOfBytesRead, [In] ref System.Threading.NativeOverlapped lpOverlapped);
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)] public static extern Boolean ReadFile(Int32 hFile, Byte[] lpBuffer, UInt32 nNumberOfBytesToRead, ref UInt32 lpNumberOfBytesRead, IntPtr lpOverlapped);
		[DllImport("kernel32.dll", SetLastError = true)]	internal static extern bool ReadFile(Int32 hFile, byte[] lpBuffer, UInt32 nNumberOfBytesToRead, ref UInt32 lpNumberOfBytesRead, [In] ref System.Threading.NativeOverlapped lpOverlapped);

		[DllImport("Kernel32.dll", SetLastError = true)] public static extern Boolean GetOverlappedResult(Int32 hFile, ref System.Threading.NativeOverlapped lpOverlapped, ref UInt32 lpNumberOfBytesTransferred, Boolean bWait);

		[DllImport("kernel32.dll", SetLastError = true)] public static extern Int32 WaitForSingleObject(Int32 hHandle, Int32 dwMilliseconds);
		[DllImport("kernel32.dll", SetLastError = true)] public static extern Boolean CancelIo(Int32 hFile);
		/// <summary>
		/// The Int32 arguments stand for Win32 BOOL values, which is why callers pass
		/// Convert.ToInt32(false).
		/// </summary>
		[DllImport("kernel32.dll")] internal static extern IntPtr CreateEvent(IntPtr securityAttributes, Int32 bManualReset, Int32 bInitialState, string lpName);


		// API function declarations
		[DllImport("kernel32.dll", CharSet = CharSet.Auto)] public static extern Int32 CloseHandle(Int32 hObject);
		[DllImport("kernel32.dll")] public static extern UInt32 GetLastError();
    
		[DllImport("user32.dll", CharSet = CharSet.Auto)] public static extern IntPtr RegisterDeviceNotification(IntPtr hRecipient, IntPtr NotificationFilter, UInt32 Flags);
		[DllImport("user32.dll", CharSet = CharSet.Auto)] public static extern UInt32 UnregisterDeviceNotification(System.IntPtr hHandle);

		// GUID, Flags, hwndParent
		[DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)] public static extern IntPtr SetupDiGetClassDevs(ref Guid ClassGuid, UInt32 Enumerator, IntPtr HwndParent, DIGCF Flags);
		[DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)] public static extern Boolean SetupDiEnumDeviceInterfaces(IntPtr deviceInfoSet, IntPtr deviceInfoData, ref Guid interfaceClassGuid, UInt32 memberIndex, ref SP_DEVICE_INTERFACE_DATA deviceInterfaceData);
		[DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)] public static extern Boolean SetupDiGetDeviceInterfaceDetail(IntPtr deviceInfoSet, ref SP_DEVICE_INTERFACE_DATA deviceInterfaceData, IntPtr deviceInterfaceDetailData, Int32 deviceInterfaceDetailDataSize, ref Int32 requiredSize, ref SP_DEVINFO_DATA deviceInfoData);
		[DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)] public static extern Boolean SetupDiGetDeviceRegistryProperty(IntPtr DeviceInfoSet, ref SP_DEVINFO_DATA DeviceInfoData, Int32 Property, ref Int32 PropertyRegDataType, IntPtr PropertyBuffer, Int32 PropertyBufferSize, ref Int32 RequiredSize);
		[DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)] public static extern Boolean SetupDiDestroyDeviceInfoList(IntPtr deviceInfoSet);
		[DllImport("CfgMgr32.dll", SetLastError = true)] public static extern int CM_Get_Parent(ref int pdnDevInst, int dnDevInst, uint ulFlags);
		[DllImport("CfgMgr32.dll", SetLastError = true)] public static extern int CM_Get_Device_ID(int dnDevInst, IntPtr Buffer, uint BufferLen, uint ulFlags);
		[DllImport("cfgmgr32.dll", CharSet = CharSet.Auto, SetLastError = true)] public static extern int CM_Get_Device_Interface_List(ref Guid InterfaceClassGuid, ref uint pDeviceID, ref uint Buffer, uint BufferLen, uint ulFlags);
		[DllImport("cfgmgr32.dll", CharSet = CharSet.Auto, SetLastError = true)] public static extern int CM_Get_Device_Interface_List_Size(ref uint pulLen, ref Guid InterfaceClassGuid, ref ushort pDeviceID, uint ulFlags);

		[DllImport("hid.dll")] public static extern Boolean HidD_GetAttributes(Int32 HidDeviceObject, ref HIDD_ATTRIBUTES Attributes);
		[DllImport("hid.dll")] public static extern void HidD_GetHidGuid(out Guid HidGuid);
		[DllImport("hid.dll", SetLastError = true)] public static extern Int32 HidP_GetCaps(uint pPHIDP_PREPARSED_DATA, ref HIDP_CAPS myPHIDP_CAPS);
		/// <summary>
		/// The value filled in here is what HidP_GetCaps takes, and it must be handed back to
		/// HidD_FreePreparsedData once the caps have been read.
		/// </summary>
		[DllImport("hid.dll", SetLastError = true)] public static extern Boolean HidD_GetPreparsedData(Int32 hObject, ref UInt32 pPHIDP_PREPARSED_DATA);
		[DllImport("hid.dll")] public static extern Boolean HidD_FreePreparsedData(UInt32 PreparsedData);
		/// <summary>
		/// The feature and report calls take ref byte, so callers pass the first element of their
		/// array; by HID convention that byte is the report ID.
		/// </summary>
		[DllImport("hid.dll")] public static extern Boolean HidD_GetFeature(Int32 HidDeviceObject, ref byte ReportBuffer, UInt32 ReportBufferLength);
		[DllImport("hid.dll")] public static extern Boolean HidD_SetFeature(Int32 HidDeviceObject, ref byte ReportBuffer, UInt32 ReportBufferLength);
		[DllImport("Kernel32.dll")] public static extern Boolean DeviceIoControl( Int32 hDevice, uint dwIoControlCode, byte[] lpInBuffer, UInt32 nInBufferSize,byte[] lpOutbuffer,Int32 nOutBufferSize,ref Int32 lpByteReturned, IntPtr lpOverlapped);
		[DllImport("hid.dll")] public static extern Boolean HidD_GetInputReport(Int32 HidDeviceObject, ref byte ReportBuffer, UInt32 ReportBufferLength);
		[DllImport("hid.dll")] public static extern Boolean HidD_SetOutputReport(Int32 HidDeviceObject, ref byte ReportBuffer, UInt32 ReportBufferLength);

		/// <summary>
		/// The string getters write into an unmanaged buffer that the caller allocates, with
		/// BufferLength given in bytes.
		/// </summary>
		[DllImport("hid.dll")] public static extern Boolean HidD_GetManufacturerString(Int32 HidDeviceObject, [In]IntPtr Buffer, uint BufferLength);
        
		[DllImport("hid.dll")] public static extern Boolean HidD_GetSerialNumberString(Int32 HidDeviceObject, [In]IntPtr Buffer, uint BufferLength);
		[DllImport("hid.dll")] public static extern Boolean HidD_GetProductString(Int32 HidDeviceObject, [In]IntPtr Buffer, uint BufferLength);

		// IOCTL
		static public readonly UInt32 IOCTL_HID_SET_FEATURE = 721297;

		/// <summary>
		/// Common header of device-change broadcast records; dbch_devicetype tells which full
		/// record follows it.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)] public struct DEV_BROADCAST_HDR
		{
			public int dbch_size;
			public int dbch_devicetype;
			public int dbch_reserved;
		}

		/// <summary>
		/// Laid out as a device-interface record (size, type, reserved, class GUID, name); the
		/// fixed 256-char name makes Marshal.SizeOf include room for the path.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)] public unsafe struct DEV_BROADCAST_HANDLE
		{
			public Int32 dbcc_size;
			public Int32 dbcc_devicetype;
			public Int32 dbcc_reserved;
			public Guid dbcc_classguid;
			public fixed char dbch_name[256];
		}

		[StructLayout(LayoutKind.Explicit)] public struct HIDD_ATTRIBUTES {
			[FieldOffset(0)]
			public UInt64 Size;
			[FieldOffset(4)]
			public UInt16 VendorID;
			[FieldOffset(6)]
			public UInt16 ProductID;
			[FieldOffset(8)]
			public UInt16 VersionNumber;
		}

		/// <summary>
		/// The 17 reserved words keep the count fields at the offsets the native structure uses,
		/// and HidP_GetCaps fills the structure in place.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)] public struct HIDP_CAPS {
			public UInt16 Usage;
			public UInt16 UsagePage;
			public UInt16 InputReportByteLength;
			public UInt16 OutputReportByteLength;
			public UInt16 FeatureReportByteLength;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 17)]
			public UInt16[] Reserved;
			public UInt16 NumberLinkCollectionNodes;
			public UInt16 NumberInputButtonCaps;
			public UInt16 NumberInputValueCaps;
			public UInt16 NumberInputDataIndices;
			public UInt16 NumberOutputButtonCaps;
			public UInt16 NumberOutputValueCaps;
			public UInt16 NumberOutputDataIndices;
			public UInt16 NumberFeatureButtonCaps;
			public UInt16 NumberFeatureValueCaps;
			public UInt16 NumberFeatureDataIndices;
		}

		/// <summary>
		/// cbSize must be set to Marshal.SizeOf of this struct before SetupDiEnumDeviceInterfaces
		/// will accept it.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)] public struct SP_DEVICE_INTERFACE_DATA
		{
			public Int32 cbSize;
			public Guid interfaceClassGuid;
			public Int32 flags;
			public System.IntPtr reserved;
		}

		/// <summary>
		/// devicePath only marks where the variable-length path begins; the real buffer is
		/// allocated larger, and cbSize holds the size of the fixed part.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)] internal struct SP_DEVICE_INTERFACE_DETAIL_DATA
		{
			internal int cbSize;
			internal short devicePath;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)] public struct SP_DEVINFO_DATA
		{
			public Int32 cbSize;
			public Guid classGuid;
			public Int32 devInst;
			public System.IntPtr reserved;
		}


		/// <summary>
		/// Builds a device-interface filter for the given class GUID in unmanaged memory and
		/// registers the window handle with it; flags 0 tells Windows that the recipient is a
		/// window handle. Returns the notification handle that UnregisterDevNotification takes.
		/// </summary>
		public static IntPtr RegisterDevNotification(IntPtr handle, Guid guid)
		{
			UsbHidCtrl.DEV_BROADCAST_HANDLE data = new UsbHidCtrl.DEV_BROADCAST_HANDLE();
			data.dbcc_devicetype = UsbHidCtrl.DBT_DEVTYP_DEVICEINTERFACE;
			data.dbcc_classguid = guid;
			// The size is read after the other fields are set and covers the full record with its
			// name array, which is the length Windows reads from the buffer.
			data.dbcc_size = Marshal.SizeOf(data);

			IntPtr devBroadcastDeviceInterfaceBuffer = Marshal.AllocHGlobal( data.dbcc_size);
			Marshal.StructureToPtr(data, devBroadcastDeviceInterfaceBuffer, true);
        
			IntPtr notification = UsbHidCtrl.RegisterDeviceNotification(handle, devBroadcastDeviceInterfaceBuffer, 0);
			Marshal.FreeHGlobal(devBroadcastDeviceInterfaceBuffer);
			return notification;
		}

		/// <summary>
		/// Reads the device path from the name field of a device-interface broadcast.
		/// </summary>
		public static unsafe string GetDevPath(DEV_BROADCAST_HANDLE* p)
		{
			return new string(p->dbch_name);
		}

		/// <summary>
		/// Expects the notification handle that RegisterDeviceNotification returned, not the window
		/// handle.
		/// </summary>
		public static void UnregisterDevNotification(IntPtr handle)
		{
			UnregisterDeviceNotification(handle);
		}

		/// <summary>
		/// Tries a read/write open first and falls back to write-only if that fails; both attempts
		/// share read and write so other processes can keep the device open, and both are
		/// overlapped, as ReadFileAsync and WriteFileAsync need. Returns -1 when both attempts fail.
		/// </summary>
		public static Int32 Open(String lpFileName)
		{
			int handleOrg = CreateFile(lpFileName, UsbHidCtrl.GENERIC_READ | UsbHidCtrl.GENERIC_WRITE, UsbHidCtrl.FILE_SHARE_READ | UsbHidCtrl.FILE_SHARE_WRITE, 0, UsbHidCtrl.OPEN_EXISTING, UsbHidCtrl.FILE_FLAG_OVERLAPPED, 0);
			if (handleOrg == -1) {
				handleOrg = CreateFile(lpFileName, UsbHidCtrl.GENERIC_WRITE, UsbHidCtrl.FILE_SHARE_READ | UsbHidCtrl.FILE_SHARE_WRITE, 0, UsbHidCtrl.OPEN_EXISTING, UsbHidCtrl.FILE_FLAG_OVERLAPPED, 0);
			}
			
			return handleOrg;
		}

		/// <summary>
		/// Returns nonzero on success, following CloseHandle.
		/// </summary>
		public static Int32 Close(Int32 hObject)
		{
			return UsbHidCtrl.CloseHandle(hObject);
		}

		public static Boolean GetAttributes(Int32 HidDeviceObject, ref HIDD_ATTRIBUTES Attributes)
		{
			return UsbHidCtrl.HidD_GetAttributes(HidDeviceObject, ref Attributes);
		}

		/// <summary>
		/// Searches for lowercase "vid_" first and then uppercase "VID_", so a mixed-case marker
		/// such as "Vid_" yields 0. For the path in the trailing comment, the four characters after
		/// "vid_" are "08f0", which parse as hex 0x08F0 = 2288.
		/// </summary>
		static public UInt32 GetUsbVid(String path) // aa = "\\\\?\\hid#vid_08f0&pid_3100#6&1f23c4c7&0&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}"; 
		{
			const int VID_DIGIT = 4;
			Int32 i;
			String s;
			UInt32 vid = 0;

			if (path == null) return vid;

			i = path.IndexOf("vid_");
			if (i == -1)
			{
				i = path.IndexOf("VID_");
			}
			if (i != -1) {
				// Takes exactly four characters after the marker, skipping the four characters of
				// "vid_" itself.
				s = path.Substring(i+4, VID_DIGIT);
				// Only four hex digits are converted; anything else leaves vid at 0 and is logged.
				if (Regex.IsMatch(s, @"^[A-Fa-f0-9]{4}$"))
				{
					vid =  Convert.ToUInt32(s,16);
				}
				else
				{
					if (s.Length > 0)
					{
						DeviceBase.DebugString("VID = " + s);
					}
				}
			}
			return vid;
		}

		/// <summary>
		/// Works like GetUsbVid with the "pid_"/"PID_" marker: for the sample path, "2313" becomes
		/// 0x2313 = 8979, and a missing marker or digits that are not hex give 0.
		/// </summary>
		static public UInt32 GetUsbPid(String path) // aa = "\\\\?\\hid#vid_24d3&pid_2313#6&10828639&0&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}"; 
		{
            const int PID_DIGIT = 4;
			Int32 i;
			String s;
			UInt32 pid = 0;

			if (path == null) return pid;

			i = path.IndexOf("pid_");
			if (i == -1)
			{
				i = path.IndexOf("PID_");
			}
			if (i != -1)
			{
				s = path.Substring(i + 4, PID_DIGIT);
				if (Regex.IsMatch(s, @"^[A-Fa-f0-9]{4}$"))
				{
					pid =  Convert.ToUInt32(s,16);
				}
				else
				{
					if (s.Length > 0)
					{
						DeviceBase.DebugString("PID = " + s);
					}
				}
				return pid;
			}
			return pid;
		}

		// Using overlapped structure in which it contains information
		//  used in asynchronous (or overlapped) input and output (I/O).
		static public bool WriteFileAsync(Int32 hFile, Byte[] lpBuffer, UInt32 nNumberOfBytesToWrite, ref UInt32 lpNumberOfBytesWrite) {
			// Each call builds its own overlapped block with an auto-reset, unsignaled event, and
			// releases it before returning; both offsets are 0 because a device has no file
			// position.
			NativeOverlapped stOverlapped = new NativeOverlapped();
			stOverlapped.OffsetLow = 0;
			stOverlapped.OffsetHigh = 0;
			stOverlapped.EventHandle = CreateEvent(IntPtr.Zero, Convert.ToInt32(false), Convert.ToInt32(false), String.Empty);
			bool retDeviceInfoList = WriteFile(hFile, lpBuffer, nNumberOfBytesToWrite, ref lpNumberOfBytesWrite, ref stOverlapped);
	
			// A pending write is not a failure: GetOverlappedResult with bWait true blocks until
			// the write ends, fills in the byte count, and decides the result.
			if (!retDeviceInfoList && Marshal.GetLastWin32Error() == ERROR_IO_PENDING) {
				if (GetOverlappedResult(hFile, ref stOverlapped, ref lpNumberOfBytesWrite, true))
				{
					retDeviceInfoList = true;
				}
			}
			// The event handle is closed on every path, after any wait has finished with it.
			CloseHandle((Int32)stOverlapped.EventHandle);
			return retDeviceInfoList;
		}

		/// <summary>
		/// Returns OK if the read completes at once or within about 200 ms, Timeout if it is still
		/// pending after that, and Error for any other failure. A read still pending is cancelled
		/// and waited for, and the buffer stays pinned until then, so nothing is written into it
		/// after the call returns.
		/// </summary>
		static public UsbHidCtrl.ReadWriteResult ReadFileAsync(Int32 hFile, Byte[] lpBuffer, UInt32 nNumberOfBytesToRead, ref UInt32 lpNumberOfBytesRead) {
			GCHandle pinnedBuffer = GCHandle.Alloc(lpBuffer, GCHandleType.Pinned);
			NativeOverlapped stOverlapped = new NativeOverlapped();
			stOverlapped.OffsetLow = 0;
			stOverlapped.OffsetHigh = 0;
			stOverlapped.EventHandle = CreateEvent(IntPtr.Zero, Convert.ToInt32(false), Convert.ToInt32(false), String.Empty);
			ReadWriteResult retDeviceInfoList = ReadWriteResult.Error;

			// An immediate completion fills lpNumberOfBytesRead directly, so no wait is needed.
			if (ReadFile(hFile, lpBuffer, nNumberOfBytesToRead, ref lpNumberOfBytesRead, ref stOverlapped)) {
				retDeviceInfoList = ReadWriteResult.OK;
				CloseHandle((Int32)stOverlapped.EventHandle);
			}
			else if (Marshal.GetLastWin32Error() == ERROR_IO_PENDING) {
				// The wait result is not checked; the non-blocking GetOverlappedResult call below
				// decides the outcome. For example, if no report arrives within 200 ms, that call
				// fails with ERROR_IO_INCOMPLETE and the result is Timeout.
				WaitForSingleObject((Int32)stOverlapped.EventHandle, 200);

				if (GetOverlappedResult(
					hFile, ref stOverlapped, ref lpNumberOfBytesRead, false) ) {
					retDeviceInfoList = ReadWriteResult.OK;
				}
				else if (Marshal.GetLastWin32Error() == ERROR_IO_INCOMPLETE) {
					CancelIo(hFile);
					retDeviceInfoList = GetOverlappedResult(hFile, ref stOverlapped, ref lpNumberOfBytesRead, true) ? ReadWriteResult.OK : ReadWriteResult.Timeout;
				}
                else {
					retDeviceInfoList = ReadWriteResult.Error;
				}

				CloseHandle((Int32)stOverlapped.EventHandle);
			}
			else {
				// Any error other than ERROR_IO_PENDING means the read never started, so the
				// result is Error.
				retDeviceInfoList = ReadWriteResult.Error;
				CloseHandle((Int32)stOverlapped.EventHandle);
			}
			pinnedBuffer.Free();
			return retDeviceInfoList;
		}

	}
}
