/*
 * Builds a DFU-mode device object from a HID device handle, reading its firmware version and
 * product names. The second constructor copies VID, PID and path from the HID device, then reads
 * the device information and stops there if that read fails. Otherwise it loads each assembly in
 * ProductDllPaths and instantiates every eligible DeviceBase subclass. The first one whose VID and
 * PID match supplies ProductName and FwProductName.
 */
using System;
using System.Reflection;

namespace BelteTor
{
    public class HyOHIDDFU : HyOHIDDeviceBase
    {
        public override string FwProductName => _fwProductName;
        /// <summary>
        /// Stays null unless a matching product type is found.
        /// </summary>
        private string _fwProductName;
        public HyOHIDDFU()
        {
            DevType = DeviceType.Dfu;
        }

        public HyOHIDDFU(object deviceObject)
        {
            DevType = DeviceType.Dfu;
            HidDevice = deviceObject as UsbHidDevice.HyUsbHidDeviceOHID;
            Vid = HidDevice.Vid;
            Pid = HidDevice.Pid;
            DevicePath = HidDevice.FilePath;

            if (!HidDevice.GetDeviceInformation(out var information))
                return;

            HidDevice.AnalyzeInformationData(information, out var fwVer, out _, out var fwSignValid);
            // FwVersion is set only when the signature flag is nonzero; bytes 1, 2, 3 give 65536 +
            // 512 + 3 = 66051.
            if (0 != fwSignValid)
                FwVersion = (fwVer[0] << 16) + (fwVer[1] << 8) + fwVer[2];

            //加载设备库，识别键盘类型
            var finded = false;
            foreach (var collect in ProductDllPaths)
            {
                try
                {
                    Assembly assembly = null;
                    assembly = Assembly.LoadFrom(collect); //加载dll文件
                    if (null == assembly) continue;
                    var types = assembly.GetTypes();
                    foreach (var type in types)
                    {
                        var t = type;
                        // Walks up the base types, stopping at DeviceBase or at any type
                        // implementing IWireless or IBluetooth, so wireless and Bluetooth branches
                        // never pass the DeviceBase test below.
                        while (null != t.BaseType)
                        {
                            if (t == typeof(DeviceBase)
                                || null != t.GetInterface(nameof(IWireless))
                                || null != t.GetInterface(nameof(IBluetooth)))
                                break;

                            t = t.BaseType;
                        }
                        // Abstract types and types without a parameterless constructor cannot be
                        // created by Activator.CreateInstance, so they are skipped.
                        if (t == typeof(DeviceBase) && !type.IsAbstract && null != type.GetConstructor(Type.EmptyTypes))
                        {
                            var obj = Activator.CreateInstance(type) as DeviceBase;
                            if (obj.Vid == Vid && obj.Pid == Pid)
                            {
                                ProductName = obj.ProductName ?? "";
                                _fwProductName = obj.FwProductName ?? "";
                                finded = true;
                                break;
                            }
                        }

                    }

                    if (finded)
                        break;
                }
                catch (Exception e)
                {
                    DebugString(e.Message ?? "");
                    // Logs the message and rethrows, so one failing assembly ends the whole search
                    // and the constructor.
                    throw;
                }
            }
        }
    }
}
