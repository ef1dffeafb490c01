using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UsbHidDevice;
using Win32API;
using Xunit;

namespace KeyboardDriver.Tests
{
    /// <summary>
    /// Device jobs through HyUsbHidDeviceOHID, against the keyboard stand-in in stubs/.
    /// </summary>
    public class DeviceTests
    {
        /// <summary>
        /// Finds the keyboard the way UsbHidDeviceBase.EnumDevice and ParseDeviceInfo do and opens
        /// it (those two and GetUsbVid/GetUsbPid reach DeviceBase, which cannot load without WPF).
        /// </summary>
        private static HyUsbHidDeviceOHID OpenKeyboard()
        {
            Guid hidGuid;
            UsbHidCtrl.HidD_GetHidGuid(out hidGuid);
            Assert.Equal(UsbHidCtrl.GUID_DEVINTERFACE_HID, hidGuid);
            IntPtr set = UsbHidCtrl.SetupDiGetClassDevs(ref hidGuid, 0, IntPtr.Zero, UsbHidCtrl.DIGCF.DIGCF_PRESENT | UsbHidCtrl.DIGCF.DIGCF_DEVICEINTERFACE);
            UsbHidCtrl.SP_DEVICE_INTERFACE_DATA data = new UsbHidCtrl.SP_DEVICE_INTERFACE_DATA();
            UsbHidCtrl.SP_DEVINFO_DATA info = new UsbHidCtrl.SP_DEVINFO_DATA();
            Assert.True(UsbHidCtrl.SetupDiEnumDeviceInterfaces(set, IntPtr.Zero, ref hidGuid, 0, ref data));
            Assert.False(UsbHidCtrl.SetupDiEnumDeviceInterfaces(set, IntPtr.Zero, ref hidGuid, 1, ref data));
            Assert.Equal(259u, UsbHidCtrl.GetLastError());
            int size = 0;
            UsbHidCtrl.SetupDiGetDeviceInterfaceDetail(set, ref data, IntPtr.Zero, 0, ref size, ref info);
            IntPtr detail = Marshal.AllocHGlobal(size);
            Assert.True(UsbHidCtrl.SetupDiGetDeviceInterfaceDetail(set, ref data, detail, size, ref size, ref info));
            string path = Marshal.PtrToStringAuto(detail + 4).ToUpperInvariant();
            Marshal.FreeHGlobal(detail);
            UsbHidCtrl.SetupDiDestroyDeviceInfoList(set);

            Assert.Contains("VID_2E3C&PID_5745", path);
            HyUsbHidDeviceOHID device = new HyUsbHidDeviceOHID();
            device.Handle = UsbHidCtrl.Open(path);
            UsbHidCtrl.HIDD_ATTRIBUTES attributes = new UsbHidCtrl.HIDD_ATTRIBUTES();
            Assert.True(UsbHidCtrl.GetAttributes(device.Handle, ref attributes));
            Assert.Equal(0x2E3C, attributes.VendorID);
            Assert.Equal(0x5745, attributes.ProductID);
            uint preparsed = 0;
            UsbHidCtrl.HIDP_CAPS caps = new UsbHidCtrl.HIDP_CAPS();
            Assert.True(UsbHidCtrl.HidD_GetPreparsedData(device.Handle, ref preparsed));
            Assert.Equal(UsbHidCtrl.HIDP_STATUS_SUCCESS, UsbHidCtrl.HidP_GetCaps(preparsed, ref caps));
            Assert.Equal(HyUsbHidDeviceOHID.REPORT_SIZE, caps.InputReportByteLength);
            Assert.Equal(HyUsbHidDeviceOHID.USAGE_PAGE, caps.UsagePage);
            Assert.True(device.SetProfileReset(0));
            return device;
        }

        [Fact]
        public void KeyAssignmentIsReadBackUntilFactoryReset()
        {
            HyUsbHidDeviceOHID device = OpenKeyboard();
            short code = 0;

            Assert.True(device.SetKeyAssign(0, 0x2C, 0, 0x0005));
            Assert.True(device.SetKeyAssign(0, 0x2D, 1, 0x00E0));
            Assert.True(device.GetKeyAssign(0, 0, 0x2C, ref code));
            Assert.Equal(0x0005, code);
            Assert.True(device.GetKeyAssign(0, 1, 0x2D, ref code));
            Assert.Equal(0x00E0, code);

            Assert.True(device.SetProfileReset(0));
            Assert.True(device.GetKeyAssign(0, 0, 0x2C, ref code));
            Assert.Equal(0, code);

            device.CloseDeviceHandle();
            Assert.False(device.SetKeyAssign(0, 0x2C, 0, 0x0005));
        }
    }
}
