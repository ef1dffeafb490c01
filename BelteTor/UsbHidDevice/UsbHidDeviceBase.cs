/*
 * Enumerates present Windows HID interfaces through SetupAPI and turns those whose vendor and
 * product IDs match a registered DeviceBase type into device objects. EnumDevice walks the
 * interface list and hands each path to a callback. The scan and arrival callbacks collect
 * DevicePathInfo records keyed by the grandparent devnode ID. ParseDeviceInfo then opens each
 * path, reads HID attributes and capabilities, and builds one DeviceBase per group. DeviceRemove
 * reuses the same walk to mark which known devices are still present, and ScanDfuDevice runs its
 * own walk limited to fixed DFU vendor and product lists.
 */
using BelteTor;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using ToolLibrary;

namespace UsbHidDevice
{
    /// <summary>
    /// One opened HID interface of a device: its Win32 handle, USB identity, strings read from the
    /// device, and the sibling interface paths that share its parent. The profile and macro methods
    /// are defaults that report failure, so a derived device class overrides only what its firmware
    /// supports.
    /// </summary>
    public class UsbHidDeviceBase
    {
        /// <summary>
        /// Win32 handle from CreateFile, or -1 when no handle is open. CloseDeviceHandle resets it
        /// to -1.
        /// </summary>
        public int Handle;
        public UInt16 Vid;
        public UInt16 Pid;
        public UInt16 Ver;
        public int Port;
        public string ProductName;
        public string Manufacturer;
        public string SerialNumber;
        public int ReportId;
        /// <summary>
        /// Interface path this object was opened on. It is upper-cased when it comes from
        /// ParseDeviceInfo.
        /// </summary>
        public string FilePath;
        /// <summary>
        /// Upper-cased device ID of the grandparent devnode. Interfaces with the same value are
        /// treated as one physical device.
        /// </summary>
        public string ParentPath;
        public virtual BelteTor.FirmwareType FwType { get; set; }

        /// <summary>
        /// Filled by ParseDeviceInfo with every collected interface path that shares ParentPath,
        /// including FilePath itself. phNames holds the physical device object name at the same
        /// index.
        /// </summary>
        public List<string> Paths;
        public List<string> phNames;

        /// <summary>
        /// Handle starts at -1 so CloseDeviceHandle does nothing until a handle is assigned.
        /// SerialNumber, Paths and phNames stay null until filled.
        /// </summary>
        public UsbHidDeviceBase()
        {
            this.Handle = -1;
            this.Manufacturer = "";
            this.ProductName = "";
            this.FilePath = "";
        }

        ~UsbHidDeviceBase()
        {
        }


        /// <summary>
        /// Closes only an open handle and sets it back to -1, so repeated calls are harmless.
        /// </summary>
        public virtual void CloseDeviceHandle()
        {
            if (this.Handle != -1)
            {

                Win32API.UsbHidCtrl.CloseHandle(Handle);
                this.Handle = -1;
            }
        }

        /// <summary>
        /// Base default: returns false without talking to the device. The profile and macro
        /// defaults below behave the same way.
        /// </summary>
        public virtual bool SetProfileCreate(byte profileId)
        {
            return false;
        }
        public virtual bool SetProfileDelete(byte profileId)
        {
            return false;
        }
        public virtual bool GetProfileActive(ref byte profileId)
        {
            return false;
        }
        public virtual bool SetProfileActive(byte profileId)
        {
            return false;
        }
        public virtual bool SetMacroName(byte macroId,byte[] buf, byte nameSize)
        {
            return false;
        }
        public virtual bool SetMacroName(byte macroId,string name)
        {
            return false;
        }
        public virtual bool CreatMacro(byte macroId,ref byte[] name, byte nameSize, ref byte[] buf, uint bufSize)
        {
            return false;
        }
        public virtual bool WriteMacroData(byte macroId, ref byte[] buf, uint bufSize)
        {
            return false;
        }
        public virtual bool DeleteMacro(byte macroId)
        {
            return false;
        }
        /// <summary>
        /// Base default: returns null and leaves size unchanged.
        /// </summary>
        public virtual byte[] ReadMacroData(byte macroId, ref uint size)
        {
            return null;
        }

        /// <summary>
        /// One HID interface collected during enumeration: its upper-cased path, the upper-cased
        /// grandparent device ID used for grouping, its physical device object name, and the
        /// firmware type of the DeviceBase type whose VID/PID matched.
        /// </summary>
        public class DevicePathInfo
        {
            public string DevicePath;
            public string ParentPath;
            public string PhysicalName;
            public BelteTor.FirmwareType FwType;
            public DevicePathInfo(string device, string parent, string physicalName, FirmwareType fwType)
            {
                DevicePath = device;
                ParentPath = parent;
                PhysicalName = physicalName;
                this.FwType = fwType;
            }
        }

        /// <summary>
        /// Per-interface callback invoked by EnumDevice with the interface path and the SetupAPI
        /// data. The lists are passed through untouched so each callback can collect into its own.
        /// </summary>
        public delegate bool EnumCallbackFunc(string devPath, IntPtr deviceInfoSet,
            Win32API.UsbHidCtrl.SP_DEVINFO_DATA devInfoData,
            List<BelteTor.DeviceBase> devices, List<DevicePathInfo> listPathGroup,
            List<Type> listType, ref List<int> notSupportVidPid, ref List<bool> listFind);

        /// <summary>
        /// Calls callbackFunc once for each present HID interface whose detail data could be read,
        /// and ignores the callback's return value. The device info set is destroyed after the
        /// walk, so a callback must not keep deviceInfoSet or devInfoData.
        /// </summary>
        public static void EnumDevice(EnumCallbackFunc callbackFunc, List<BelteTor.DeviceBase> devices, List<DevicePathInfo> listPathGroup,
            List<Type> listType, ref List<int> notSupportVidPid, ref List<bool> listFind)
        {
            Guid hidGuid;
            // get the hid device's GUID : {4d1e55b2-f16f-11cf-88cb-001111000030}
            Win32API.UsbHidCtrl.HidD_GetHidGuid(out hidGuid);

            // DIGCF_PRESENT limits the set to connected devices. DIGCF_DEVICEINTERFACE makes the
            // GUID an interface class, which SetupDiEnumDeviceInterfaces needs.
            IntPtr deviceInfoSet = Win32API.UsbHidCtrl.SetupDiGetClassDevs(
                ref hidGuid,
                0,
                IntPtr.Zero,
                Win32API.UsbHidCtrl.DIGCF.DIGCF_PRESENT | Win32API.UsbHidCtrl.DIGCF.DIGCF_DEVICEINTERFACE);

            if (deviceInfoSet != IntPtr.Zero)
            {
                Win32API.UsbHidCtrl.SP_DEVICE_INTERFACE_DATA deviceInterfaceData = new Win32API.UsbHidCtrl.SP_DEVICE_INTERFACE_DATA();
                // SetupAPI rejects these structures unless cbSize holds their marshalled size.
                deviceInterfaceData.cbSize = Marshal.SizeOf(deviceInterfaceData);

                Win32API.UsbHidCtrl.SP_DEVINFO_DATA devInfoData = new Win32API.UsbHidCtrl.SP_DEVINFO_DATA();
                devInfoData.cbSize = Marshal.SizeOf(devInfoData);

                // Interface index. It advances only after a successful enumeration call.
                uint index = 0;

                for (; ; )
                {

                    // Each successful call fills deviceInterfaceData for the interface at index.
                    if (Win32API.UsbHidCtrl.SetupDiEnumDeviceInterfaces(deviceInfoSet, IntPtr.Zero, ref hidGuid, index, ref deviceInterfaceData))
                    {
                        int Result = 0;
                        // The first call passes no buffer and only reports the required detail
                        // size in Result. It fails by design, so its return value is not checked.
                        Win32API.UsbHidCtrl.SetupDiGetDeviceInterfaceDetail(deviceInfoSet, ref deviceInterfaceData, IntPtr.Zero, Result, ref Result, ref devInfoData);
                        IntPtr detailDataBuffer = Marshal.AllocHGlobal(Result);
                        Win32API.UsbHidCtrl.SP_DEVICE_INTERFACE_DETAIL_DATA deviceInterfaceDetailData = new Win32API.UsbHidCtrl.SP_DEVICE_INTERFACE_DETAIL_DATA();
                        // cbSize must be the size of the fixed part of
                        // SP_DEVICE_INTERFACE_DETAIL_DATA, not of the allocated buffer. That is 8
                        // on 64-bit because of padding, and 4 plus one character (6 with UTF-16)
                        // on 32-bit.
                        if (IntPtr.Size == 8)
                        {
                            deviceInterfaceDetailData.cbSize = 8;
                        }
                        else
                        {
                            deviceInterfaceDetailData.cbSize = 4 + Marshal.SystemDefaultCharSize;
                        }
                        Marshal.StructureToPtr(deviceInterfaceDetailData, detailDataBuffer, false);
                        if (Win32API.UsbHidCtrl.SetupDiGetDeviceInterfaceDetail(deviceInfoSet, ref deviceInterfaceData,
                            detailDataBuffer, Result, ref Result, ref devInfoData))
                        {
                            // The path string starts right after the 4-byte cbSize field of the
                            // detail buffer.
                            IntPtr pdevicePath = (IntPtr)((long)detailDataBuffer + 4L);
                            string devPath = Marshal.PtrToStringAuto(pdevicePath);

                            if (callbackFunc != null)
                            {
                                callbackFunc(devPath, deviceInfoSet, devInfoData, devices, listPathGroup,
                                    listType, ref notSupportVidPid, ref listFind);
                            }
                        }

                        // Freed on every iteration, whether or not the second call succeeded. The
                        // path has already been copied into a managed string.
                        Marshal.FreeHGlobal(detailDataBuffer);
                        index++;
                    }
                    else
                    {
                        // ERROR_NO_MORE_ITEMS means index has passed the last interface, and only
                        // this error ends the loop. The low 32 bits are compared because the value
                        // is widened to ulong.
                        ulong ERROR_NO_MORE_ITEMS = 259;
                        ulong lastError = Win32API.UsbHidCtrl.GetLastError();
                        if ((lastError & 0xFFFFFFFF) == ERROR_NO_MORE_ITEMS)
                        {
                            break;
                        }
                    }
                }
            }
            Win32API.UsbHidCtrl.SetupDiDestroyDeviceInfoList(deviceInfoSet);
        }
        /// <summary>
        /// Opens each collected path, reads its attributes and capabilities, and builds a
        /// UsbHidDeviceBase carrying every sibling path with the same parent. The first accepted
        /// interface of a parent is offered to the registered types, and a matching type is
        /// constructed around it and takes over the handle. Later interfaces of the same parent,
        /// and interfaces no type claims, have their handles closed. With findOne set, the method
        /// returns after the first interface whose parent was new.
        /// </summary>
        private static void ParseDeviceInfo(List<DevicePathInfo> listPathGroup,
            ref List<BelteTor.DeviceBase> newDevices, List<Type> listType, bool findOne)
        {
            //筛选设备的原则：不要比设备版本号。找到设备自己的父路径，只有父路径的路径才属于一个设备的路径。
            List<UsbHidDeviceBase> findDevices = new List<UsbHidDeviceBase>();
            foreach (DevicePathInfo info in listPathGroup)
            {
                // This first handle is non-overlapped and is used only to query attributes and
                // capabilities.
                int h = Win32API.UsbHidCtrl.CreateFile(info.DevicePath,
                                     Win32API.UsbHidCtrl.GENERIC_WRITE | Win32API.UsbHidCtrl.GENERIC_READ,
                                     Win32API.UsbHidCtrl.FILE_SHARE_WRITE | Win32API.UsbHidCtrl.FILE_SHARE_READ,
                                     IntPtr.Zero,
                                     Win32API.UsbHidCtrl.OPEN_EXISTING,
                                      0,
                                      IntPtr.Zero);
                if (h != -1)
                {
                    bool needClose = true;
                    Win32API.UsbHidCtrl.HIDD_ATTRIBUTES attribute = new Win32API.UsbHidCtrl.HIDD_ATTRIBUTES();
                    if (Win32API.UsbHidCtrl.HidD_GetAttributes(h, ref attribute))
                    {
                        uint preparsedata = 0;
                        Win32API.UsbHidCtrl.HIDP_CAPS Capabilities = new Win32API.UsbHidCtrl.HIDP_CAPS();
                        if (Win32API.UsbHidCtrl.HidD_GetPreparsedData(h, ref preparsedata) &&
                            Win32API.UsbHidCtrl.HidP_GetCaps(preparsedata, ref Capabilities) == Win32API.UsbHidCtrl.HIDP_STATUS_SUCCESS)
                        {
                            UsbHidDeviceBase thisDev = null;
                            // For HyOHID firmware, only the interface whose input report length,
                            // usage page and usage match the OHID constants is kept, and the
                            // device's other interfaces yield no object. Other firmware types
                            // accept every interface that gets this far.
                            if (info.FwType == FirmwareType.HyOHID)
                            {
                                if (Capabilities.InputReportByteLength == HyUsbHidDeviceOHID.REPORT_SIZE &&
                                    Capabilities.UsagePage == HyUsbHidDeviceOHID.USAGE_PAGE &&
                                    Capabilities.Usage == HyUsbHidDeviceOHID.USAGE)
                                {
                                    // The matching interface is reopened with FILE_FLAG_OVERLAPPED
                                    // so the handle the device object keeps supports overlapped
                                    // I/O. The query handle is closed first.
                                    Win32API.UsbHidCtrl.CloseHandle(h);
                                    h = Win32API.UsbHidCtrl.CreateFile(info.DevicePath,
                                     Win32API.UsbHidCtrl.GENERIC_WRITE | Win32API.UsbHidCtrl.GENERIC_READ,
                                     Win32API.UsbHidCtrl.FILE_SHARE_WRITE | Win32API.UsbHidCtrl.FILE_SHARE_READ,
                                     IntPtr.Zero,
                                     Win32API.UsbHidCtrl.OPEN_EXISTING,
                                     Win32API.UsbHidCtrl.FILE_FLAG_OVERLAPPED,
                                     IntPtr.Zero);
                                    thisDev = new HyUsbHidDeviceOHID();
                                }
                            }
                            else
                            {
                                thisDev = new UsbHidDeviceBase();
                            }
                            // Interfaces rejected above release their preparsed data and handle
                            // here before moving on.
                            if (thisDev == null)
                            {
                                Win32API.UsbHidCtrl.HidD_FreePreparsedData(preparsedata);
                                Win32API.UsbHidCtrl.CloseHandle(h);
                                continue;
                            }
                            thisDev.Vid = attribute.VendorID;
                            thisDev.Pid = attribute.ProductID;
                            thisDev.Ver = attribute.VersionNumber;
                            thisDev.Paths = new List<string>();
                            thisDev.phNames = new List<string>();
                            // Collects every interface whose ParentPath equals this one's,
                            // including this one, in listPathGroup order.
                            foreach (DevicePathInfo childpath in listPathGroup)
                            {
                                if (childpath.ParentPath.CompareTo(info.ParentPath) == 0)
                                {
                                    thisDev.Paths.Add(childpath.DevicePath);
                                    thisDev.phNames.Add(childpath.PhysicalName);
                                }
                            }


                            thisDev.FilePath = info.DevicePath;
                            thisDev.ParentPath = info.ParentPath;
                            thisDev.FwType = info.FwType;
                            // h is the reopened overlapped handle for HyOHID interfaces and the
                            // original query handle otherwise.
                            thisDev.Handle = h;
                            // 获取描述
                            IntPtr BufferSetreport = Marshal.AllocHGlobal((Int32)128);
                            // 获取描述
                            if (Win32API.UsbHidCtrl.HidD_GetProductString(h, BufferSetreport, 128) == true)
                            {
                                // Each string is stored only when its HidD call succeeds, so a
                                // failed read leaves the constructor default: empty for product
                                // and manufacturer, null for serial. The same 128-byte buffer
                                // serves all three reads and is read as a native string.
                                thisDev.ProductName = Marshal.PtrToStringAuto(BufferSetreport);
                            }

                            if (Win32API.UsbHidCtrl.HidD_GetManufacturerString(h, BufferSetreport, 128) == true)
                            {
                                thisDev.Manufacturer = Marshal.PtrToStringAuto(BufferSetreport);
                            }

                            if (Win32API.UsbHidCtrl.HidD_GetSerialNumberString(h, BufferSetreport, 128) == true)
                            {
                                thisDev.SerialNumber = Marshal.PtrToStringAuto(BufferSetreport);
                            }
                            Marshal.FreeHGlobal(BufferSetreport);

                            // Preparsed data is needed only for HidP_GetCaps, so it is released
                            // once the object is built.
                            Win32API.UsbHidCtrl.HidD_FreePreparsedData(preparsedata);


                            // Deduplicates by parent path, so only the first accepted interface of
                            // a physical device is offered to the types. For example, three
                            // interfaces under one parent with a non-OHID firmware produce at most
                            // one DeviceBase, and the other two handles are closed below.
                            UsbHidDeviceBase findDevice = findDevices.Where(device => device.ParentPath.CompareTo(thisDev.ParentPath) == 0).FirstOrDefault();
                            if (findDevice == null)
                            {
                                findDevices.Add(thisDev);
                                foreach (Type type in listType)
                                {
                                    // A parameterless instance is created only to read the VID and
                                    // PID the type declares. The matching type is then constructed
                                    // again, this time around thisDev.
                                    DeviceBase baseDevice = Activator.CreateInstance(type) as DeviceBase;
                                    if (baseDevice.Vid == thisDev.Vid && baseDevice.Pid == thisDev.Pid)
                                    {
                                        DeviceBase newDev = Activator.CreateInstance(type, thisDev) as DeviceBase;
                                        // Ownership of h passes to the new device, so it must not
                                        // be closed below.
                                        needClose = false;
                                        newDev.HidDevice.Handle = h;
                                        newDevices.Add(newDev);
                                        break;
                                    }
                                }
                                // Only an interface with a new parent reaches this check.
                                if (newDevices != null & findOne == true)
                                {
                                    return;
                                }
                            }
                        }
                    }

                    if (needClose == true)
                    {
                        // Reached for failed attribute or capability reads, duplicate parents, and
                        // interfaces no type claimed.
                        Win32API.UsbHidCtrl.Close(h);
                    }
                }
            }
        }
        /// <summary>
        /// Scan-time callback. If the VID and PID parsed from the path match a registered type, it
        /// records a DevicePathInfo keyed by the grandparent devnode; otherwise it records the
        /// packed VID/PID as unsupported. It always returns true.
        /// </summary>
        private static bool ScanDeviceEnumFunc(string devPath, IntPtr deviceInfoSet,
            Win32API.UsbHidCtrl.SP_DEVINFO_DATA devInfoData,
            List<BelteTor.DeviceBase> devices, List<DevicePathInfo> listPathGroup,
            List<Type> listType, ref List<int> notSupportVidPid, ref List<bool> listFind)
        {
            uint vid = Win32API.UsbHidCtrl.GetUsbVid(devPath);
            uint pid = Win32API.UsbHidCtrl.GetUsbPid(devPath);
            bool bFind = false;
            foreach (Type type in listType)
            {
                // A throwaway instance is created per type and per interface, only to compare VID
                // and PID.
                DeviceBase baseDevice = Activator.CreateInstance(type) as DeviceBase;

                if (baseDevice.Vid == vid && baseDevice.Pid == pid)
                {
                    IntPtr buffer = Marshal.AllocHGlobal(260);
                    int devParents = 0, rootParents = 0;
                    // Walks up two devnode levels: the interface's parent, then that parent's
                    // parent. The buffer is reused, so only the grandparent's device ID survives.
                    // Interfaces under the same grandparent share this ID, which is what
                    // ParseDeviceInfo groups on.
                    Win32API.UsbHidCtrl.CM_Get_Parent(ref devParents, devInfoData.devInst, 0);
                    Win32API.UsbHidCtrl.CM_Get_Device_ID(devParents, buffer, 260, 0);
                    Win32API.UsbHidCtrl.CM_Get_Parent(ref rootParents, devParents, 0);
                    Win32API.UsbHidCtrl.CM_Get_Device_ID(rootParents, buffer, 260, 0);
                    string strRootParents = Marshal.PtrToStringAnsi(buffer);


                    IntPtr devInfo = IntPtr.Zero;
                    int len = 0;

                    int regType = 0;
                    string physicalName = null;

                    devInfo = Marshal.AllocHGlobal(260);
                    // Reads the physical device object name into a 260-byte buffer, read back as
                    // UTF-16.
                    Win32API.UsbHidCtrl.SetupDiGetDeviceRegistryProperty(deviceInfoSet, ref devInfoData,
                            Win32API.UsbHidCtrl.SPDRP_PHYSICAL_DEVICE_OBJECT_NAME, ref len, devInfo, 260, ref regType);
                    physicalName = Marshal.PtrToStringUni(devInfo);

                    // Path and parent ID are upper-cased with the invariant culture, so later
                    // comparisons against stored paths do not depend on letter case or locale.
                    listPathGroup.Add(new DevicePathInfo(devPath.ToUpper(System.Globalization.CultureInfo.InvariantCulture),
                        strRootParents.ToUpper(System.Globalization.CultureInfo.InvariantCulture), physicalName, baseDevice.FwType));
                    Marshal.FreeHGlobal(buffer);
                    Marshal.FreeHGlobal(devInfo);

                    bFind = true;
                    break;
                }
            }
            // Interfaces with a zero VID or PID are not recorded. The pair is packed with VID in
            // the high 16 bits and PID in the low 16; for example, VID 0x1234 and PID 0x5678 give
            // 0x12345678. Pairs already in the list are not added again.
            if (bFind == false && vid != 0 && pid != 0)
            {
                int vp = (Int32)vid << 16 | (Int32)pid;
                if (notSupportVidPid.Contains(vp) == false)
                {
                    notSupportVidPid.Add(vp);
                }
            }
            return true;
        }

        /// <summary>
        /// Full scan: collects matching interfaces, builds devices from them, and appends each new
        /// device to devices without clearing it. notSupportVidPid is only appended to, so
        /// unsupported pairs accumulate across calls.
        /// </summary>
        public static void ScanDevice(ref List<BelteTor.DeviceBase> devices, List<Type> types, ref List<Int32> notSupportVidPid)
        {
            List<DevicePathInfo> lstPathGroup = new List<DevicePathInfo>();
            List<bool> findDevices = new List<bool>();

            EnumDevice(ScanDeviceEnumFunc,
                devices, lstPathGroup, types, ref notSupportVidPid, ref findDevices);

            List<DeviceBase> newDevices = new List<DeviceBase>();
            // findOne is false, so every physical device found that a type claims becomes a
            // DeviceBase.
            ParseDeviceInfo(lstPathGroup, ref newDevices, types, false);

            if (newDevices.Count <= 0)
            {
                return;
            }

            foreach (DeviceBase device in newDevices)
            {
                devices.Add(device);
            }
        }




        /// <summary>
        /// Arrival callback. It works like the scan callback but first skips any interface whose
        /// upper-cased path equals the DevicePath of a device already in devices, returning false
        /// for it.
        /// </summary>
        private static bool DeviceArrivalEnumFunc(string devPath, IntPtr deviceInfoSet,
            Win32API.UsbHidCtrl.SP_DEVINFO_DATA devInfoData,
            List<BelteTor.DeviceBase> devices, List<DevicePathInfo> listPathGroup,
            List<Type> listType, ref List<Int32> notSupportVidPid, ref List<bool> listFind)
        {
            bool bAdd = true;
            foreach (DeviceBase device in devices)
            {
                if ((devPath.ToUpper(System.Globalization.CultureInfo.InvariantCulture).CompareTo(device.DevicePath) == 0))
                {
                    bAdd = false;
                    break;
                }
            }

            if (bAdd == false)
            {
                return false;
            }

            uint vid = Win32API.UsbHidCtrl.GetUsbVid(devPath);
            uint pid = Win32API.UsbHidCtrl.GetUsbPid(devPath);
            bool bFind = false;
            foreach (Type type in listType)
            {
                DeviceBase baseDevice = Activator.CreateInstance(type) as DeviceBase;

                if (baseDevice.Vid == vid && baseDevice.Pid == pid)
                {
                    IntPtr buffer = Marshal.AllocHGlobal(260);
                    int devParents = 0, rootParents = 0;
                    Win32API.UsbHidCtrl.CM_Get_Parent(ref devParents, devInfoData.devInst, 0);
                    Win32API.UsbHidCtrl.CM_Get_Device_ID(devParents, buffer, 260, 0);
                    Win32API.UsbHidCtrl.CM_Get_Parent(ref rootParents, devParents, 0);
                    Win32API.UsbHidCtrl.CM_Get_Device_ID(rootParents, buffer, 260, 0);
                    string strRootParents = Marshal.PtrToStringAnsi(buffer);


                    IntPtr devInfo = IntPtr.Zero;
                    int len = 0;

                    int regType = 0;
                    string physicalName = null;

                    devInfo = Marshal.AllocHGlobal(260);
                    Win32API.UsbHidCtrl.SetupDiGetDeviceRegistryProperty(deviceInfoSet, ref devInfoData,
                            Win32API.UsbHidCtrl.SPDRP_PHYSICAL_DEVICE_OBJECT_NAME, ref len, devInfo, 260, ref regType);
                    physicalName = Marshal.PtrToStringUni(devInfo);

                    listPathGroup.Add(new DevicePathInfo(devPath.ToUpper(System.Globalization.CultureInfo.InvariantCulture),
                        strRootParents.ToUpper(System.Globalization.CultureInfo.InvariantCulture), physicalName, baseDevice.FwType));
                    Marshal.FreeHGlobal(buffer);
                    Marshal.FreeHGlobal(devInfo);

                    bFind = true;
                    break;
                }
            }

            if (bFind == false && vid != 0 && pid != 0)
            {
                int vp = (Int32)vid << 16 | (Int32)pid;
                if (notSupportVidPid.Contains(vp) == false)
                {
                    notSupportVidPid.Add(vp);
                }
            }

            return true;
        }

        /// <summary>
        /// Finds one newly connected device that is not already in devices. The collection is
        /// copied to a List because the callback takes one, and unsupported VID/PID pairs go to a
        /// local list that is then dropped. newDevice is set to the first device built and left
        /// unchanged if none is.
        /// </summary>
        public static void DeviceArrival(ObservableCollection<BelteTor.DeviceBase> devices,
            List<Type> types, ref BelteTor.DeviceBase newDevice)
        {
            List<DevicePathInfo> lstPathGroup = new List<DevicePathInfo>();
            List<BelteTor.DeviceBase> copyDevs = new List<BelteTor.DeviceBase>(devices);
            List<bool> findDevices = new List<bool>();
            List<Int32> notSupportVidPid = new List<Int32>();
            EnumDevice(DeviceArrivalEnumFunc,
                copyDevs, lstPathGroup, types, ref notSupportVidPid, ref findDevices);

            List<DeviceBase> newDevices = new List<DeviceBase>();
            // findOne is true, so ParseDeviceInfo stops after the first interface with a new
            // parent and at most one device comes back.
            ParseDeviceInfo(lstPathGroup, ref newDevices, types, true);

            if (newDevices.Count > 0)
            {
                newDevice = newDevices[0];
            }
        }

        /// <summary>
        /// Sets listFind at the index of the known device whose DevicePath equals the upper-cased
        /// interface path. The indexes line up with the devices list passed to EnumDevice.
        /// </summary>
        private static bool DeviceRemovedEnumFunc(string devPath, IntPtr deviceInfoSet,
            Win32API.UsbHidCtrl.SP_DEVINFO_DATA devInfoData,
            List<BelteTor.DeviceBase> devices, List<DevicePathInfo> listPathGroup,
            List<Type> listType, ref List<int> notSupportVidPid, ref List<bool> listFind)
        {
            for (int i = 0; i < devices.Count; ++i)
            {
                if (devPath.ToUpper(System.Globalization.CultureInfo.InvariantCulture).CompareTo(devices[i].DevicePath) == 0)
                {
                    listFind[i] = true;
                    break;
                }
            }
            return true;
        }


        /// <summary>
        /// Enumerates present interfaces, then closes and removes from the collection each device
        /// whose path was not seen.
        /// </summary>
        public static void DeviceRemove(ref ObservableCollection<BelteTor.DeviceBase> devices)
        {
            // Flags start false, one per device and at least five, so listFind[i] is valid for
            // every index of copyDevs.
            List<bool> findDevices = new List<bool>(new bool[Math.Max(5, devices.Count)]);
            // Iterating over a copy lets devices.Remove run inside the loop without shifting the
            // indexes being checked.
            List<BelteTor.DeviceBase> copyDevs = new List<BelteTor.DeviceBase>(devices);
            List<Int32> notSupportVidPid = new List<Int32>();
            EnumDevice(DeviceRemovedEnumFunc,
               copyDevs, null, null, ref notSupportVidPid, ref findDevices);

            for (int i = 0; i < copyDevs.Count; ++i)
            {
                if (findDevices[i] == false)
                {
                    // The device is closed before it leaves the collection.
                    copyDevs[i].CloseDevice();
                    devices.Remove(copyDevs[i]);
                }
            }
        }

        #region DFU
        /// <summary>
        /// VID and PID lists for DFU detection. A device passes if its VID is in the first list and
        /// its PID is in the second, in any combination.
        /// </summary>
        private static List<ushort> _dfuVids = new List<ushort>() { 0x2607 };
        private static List<ushort> _dfuPids = new List<ushort>() { 0xfffa, 0x0055 };
        /// <summary>
        /// Returns a new list of opened DFU interfaces in two phases. The first SetupAPI walk
        /// collects paths by the VID/PID parsed from the path text. After the info set is
        /// destroyed, each path is opened and kept only if its HID attributes repeat the VID/PID
        /// match and its capabilities match the OHID report size, the DFU usage page and the OHID
        /// usage.
        /// </summary>
        public static void ScanDfuDevice(out List<UsbHidDeviceBase> list)
        {
            list = new List<UsbHidDeviceBase>();

            List<string> paths = new List<string>();

            Guid hidGuid;
            // get the hid device's GUID : {4d1e55b2-f16f-11cf-88cb-001111000030}
            Win32API.UsbHidCtrl.HidD_GetHidGuid(out hidGuid);

            IntPtr deviceInfoSet = Win32API.UsbHidCtrl.SetupDiGetClassDevs(
                ref hidGuid,
                0,
                IntPtr.Zero,
                Win32API.UsbHidCtrl.DIGCF.DIGCF_PRESENT | Win32API.UsbHidCtrl.DIGCF.DIGCF_DEVICEINTERFACE);

            if (deviceInfoSet != IntPtr.Zero)
            {
                Win32API.UsbHidCtrl.SP_DEVICE_INTERFACE_DATA deviceInterfaceData = new Win32API.UsbHidCtrl.SP_DEVICE_INTERFACE_DATA();
                deviceInterfaceData.cbSize = Marshal.SizeOf(deviceInterfaceData);

                Win32API.UsbHidCtrl.SP_DEVINFO_DATA devInfoData = new Win32API.UsbHidCtrl.SP_DEVINFO_DATA();
                devInfoData.cbSize = Marshal.SizeOf(devInfoData);

                uint index = 0;

                for (; ; )
                {

                    if (Win32API.UsbHidCtrl.SetupDiEnumDeviceInterfaces(deviceInfoSet, IntPtr.Zero, ref hidGuid, index, ref deviceInterfaceData))
                    {
                        int Result = 0;
                        Win32API.UsbHidCtrl.SetupDiGetDeviceInterfaceDetail(deviceInfoSet, ref deviceInterfaceData, IntPtr.Zero, Result, ref Result, ref devInfoData);
                        IntPtr detailDataBuffer = Marshal.AllocHGlobal(Result);
                        Win32API.UsbHidCtrl.SP_DEVICE_INTERFACE_DETAIL_DATA deviceInterfaceDetailData = new Win32API.UsbHidCtrl.SP_DEVICE_INTERFACE_DETAIL_DATA();
                        if (IntPtr.Size == 8)
                        {
                            deviceInterfaceDetailData.cbSize = 8;
                        }
                        else
                        {
                            deviceInterfaceDetailData.cbSize = 4 + Marshal.SystemDefaultCharSize;
                        }
                        Marshal.StructureToPtr(deviceInterfaceDetailData, detailDataBuffer, false);
                        if (Win32API.UsbHidCtrl.SetupDiGetDeviceInterfaceDetail(deviceInfoSet, ref deviceInterfaceData,
                            detailDataBuffer, Result, ref Result, ref devInfoData))
                        {
                            IntPtr pdevicePath = (IntPtr)((long)detailDataBuffer + 4L);
                            string devPath = Marshal.PtrToStringAuto(pdevicePath);
                            // VID and PID come from the path text here. They are checked again
                            // against the device's own attributes after opening.
                            ushort vid = (ushort)Win32API.UsbHidCtrl.GetUsbVid(devPath);
                            ushort pid = (ushort)Win32API.UsbHidCtrl.GetUsbPid(devPath);
                            if (_dfuVids.Contains(vid) && _dfuPids.Contains(pid))
                            {
                                paths.Add(devPath);
                            }
                        }

                        Marshal.FreeHGlobal(detailDataBuffer);
                        index++;
                    }
                    else
                    {
                        ulong ERROR_NO_MORE_ITEMS = 259;
                        ulong lastError = Win32API.UsbHidCtrl.GetLastError();
                        if ((lastError & 0xFFFFFFFF) == ERROR_NO_MORE_ITEMS)
                        {
                            break;
                        }
                    }
                }
            }
            Win32API.UsbHidCtrl.SetupDiDestroyDeviceInfoList(deviceInfoSet);

            foreach (string path in paths)
            {
                bool needclose = true;
                // Opened without FILE_FLAG_OVERLAPPED, unlike the normal OHID handle in
                // ParseDeviceInfo.
                int h = Win32API.UsbHidCtrl.CreateFile(path,
                                     Win32API.UsbHidCtrl.GENERIC_WRITE | Win32API.UsbHidCtrl.GENERIC_READ,
                                     Win32API.UsbHidCtrl.FILE_SHARE_WRITE | Win32API.UsbHidCtrl.FILE_SHARE_READ,
                                     IntPtr.Zero,
                                     Win32API.UsbHidCtrl.OPEN_EXISTING,
                                     0,
                                     IntPtr.Zero);

                if (h != -1)
                {
                    Win32API.UsbHidCtrl.HIDD_ATTRIBUTES attribute =
                        new Win32API.UsbHidCtrl.HIDD_ATTRIBUTES();

                    if (Win32API.UsbHidCtrl.HidD_GetAttributes(h, ref attribute))
                    {
                        if (_dfuVids.Contains(attribute.VendorID) && _dfuPids.Contains(attribute.ProductID))
                        {
                            uint preparsedata = 0;
                            Win32API.UsbHidCtrl.HIDP_CAPS Capabilities = new Win32API.UsbHidCtrl.HIDP_CAPS();
                            if (Win32API.UsbHidCtrl.HidD_GetPreparsedData(h, ref preparsedata) &&
                                Win32API.UsbHidCtrl.HidP_GetCaps(preparsedata, ref Capabilities) == Win32API.UsbHidCtrl.HIDP_STATUS_SUCCESS)
                            {
                                if (Capabilities.InputReportByteLength == HyUsbHidDeviceOHID.REPORT_SIZE &&
                                    Capabilities.UsagePage == HyUsbHidDeviceOHID.USAGE_PAGE_DFU &&
                                    Capabilities.Usage == HyUsbHidDeviceOHID.USAGE)
                                {

                                    HyUsbHidDeviceOHID hidDevice = new HyUsbHidDeviceOHID();
                                    hidDevice.Vid = attribute.VendorID;
                                    hidDevice.Pid = attribute.ProductID;
                                    // The handle stays open and is owned by the returned object.
                                    // ParentPath, Paths and phNames are left unset.
                                    hidDevice.Handle = h;
                                    hidDevice.FwType = BelteTor.FirmwareType.HyOHID;

                                    hidDevice.FilePath = path;

                                    // 获取描述
                                    IntPtr BufferSetreport = Marshal.AllocHGlobal((Int32)128);
                                    // 获取描述
                                    if (Win32API.UsbHidCtrl.HidD_GetProductString(h, BufferSetreport, 128) == true)
                                    {
                                        hidDevice.ProductName = Marshal.PtrToStringAuto(BufferSetreport);
                                    }

                                    if (Win32API.UsbHidCtrl.HidD_GetManufacturerString(h, BufferSetreport, 128) == true)
                                    {
                                        hidDevice.Manufacturer = Marshal.PtrToStringAuto(BufferSetreport);
                                    }

                                    if (Win32API.UsbHidCtrl.HidD_GetSerialNumberString(h, BufferSetreport, 128) == true)
                                    {
                                        hidDevice.SerialNumber = Marshal.PtrToStringAuto(BufferSetreport);
                                    }
                                    Marshal.FreeHGlobal(BufferSetreport);
                                    Win32API.UsbHidCtrl.HidD_FreePreparsedData(preparsedata);
                                    list.Add(hidDevice);
                                    needclose = false;
                                }
                                else
                                {
                                    // Preparsed data is released on both branches. The handle is
                                    // closed below because needclose stays true.
                                    Win32API.UsbHidCtrl.HidD_FreePreparsedData(preparsedata);
                                }
                            }
                       }

                    }
                    // Reached for failed attribute or capability reads, a VID/PID mismatch, and
                    // capabilities that are not the DFU interface.
                    if (needclose == true)
                    {
                        Win32API.UsbHidCtrl.CloseHandle(h);
                    }
                }
            }
        }
        #endregion
    }
}
