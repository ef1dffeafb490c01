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

            // A read that times out is cancelled, so the next command's reply is not lost to it.
            byte[] buffer = new byte[HyUsbHidDeviceOHID.REPORT_SIZE];
            uint length = 0;
            Assert.Equal(UsbHidCtrl.ReadWriteResult.Timeout, UsbHidCtrl.ReadFileAsync(device.Handle, buffer, HyUsbHidDeviceOHID.REPORT_SIZE, ref length));
            Assert.True(device.SetKeyAssign(0, 0x2C, 0, 0x0005));
            Assert.True(device.SetKeyAssign(0, 0x2D, 1, 0x00E0));
            Assert.True(device.GetKeyAssign(0, 0, 0x2C, ref code));
            Assert.Equal(0x0005, code);
            Assert.True(device.GetKeyAssign(0, 1, 0x2D, ref code));
            Assert.Equal(0x00E0, code);

            short[] layout = new short[2];
            Assert.True(device.SetLayout(new byte[] { 0x04, 0x05 }, 2, new short[] { 0x0102, 0x0304 }));
            Assert.True(device.GetLayout(new byte[] { 0x05, 0x04 }, 2, ref layout));
            Assert.Equal(new short[] { 0x0304, 0x0102 }, layout);

            Assert.True(device.SetProfileReset(0));
            Assert.True(device.GetKeyAssign(0, 0, 0x2C, ref code));
            Assert.Equal(0, code);

            device.CloseDeviceHandle();
            Assert.False(device.SetKeyAssign(0, 0x2C, 0, 0x0005));
        }

        [Fact]
        public void LedEffectAndColoursAreReadBack()
        {
            HyUsbHidDeviceOHID device = OpenKeyboard();
            foreach (byte effect in new byte[] { 3, 9 })
            {
                byte[] back = { effect, 2, 3, 4 }, colors = new byte[32];
                for (int i = 0; i < colors.Length; i++) colors[i] = (byte)(i * effect);
                Assert.True(device.SetLedEffect(0, 0, effect, (byte)(effect + 1), 2, 5, 1, 0, 1, back, colors));

                byte efx = 0, brightness = 0, speed = 0, sleep = 0, open = 0, rgbSleep = 0, reverse = 0;
                byte[] backRead = new byte[4], colorsRead = new byte[32];
                Assert.True(device.GetLedEffect(0, 0, ref efx, ref brightness, ref speed, ref sleep, ref open, ref rgbSleep, ref reverse, ref backRead, ref colorsRead));
                Assert.Equal(new byte[] { effect, (byte)(effect + 1), 2, 5, 1, 0x02 }, new[] { efx, brightness, speed, sleep, open, reverse });
                Assert.Equal(back, backRead);
                Assert.Equal(colors, colorsRead);
            }
        }

        [Fact]
        public void TravelAndRapidTriggerAreReadBackPerKey()
        {
            HyUsbHidDeviceOHID device = OpenKeyboard();
            List<short> keys = new List<short> { 0x2C, 0x2D, 0x12 };
            Assert.True(device.SetSingleTrigger(keys, new List<short> { 120, 200, 340 }));
            Assert.True(device.SetRtFunctionMulti(keys, new List<int> { 0x010203, 30, 70000 }));

            List<short> travels = new List<short>();
            List<int> rapid = new List<int>();
            Assert.True(device.GetSingleTrigger(new List<short> { 0x12, 0x2C }, ref travels));
            Assert.True(device.GetRtFunction(keys, ref rapid));
            Assert.Equal(new short[] { 340, 120 }, travels);
            Assert.Equal(new[] { 0x010203, 30, 70000 }, rapid);
        }

        [Fact]
        public void AdvancedKeysAreReadBackPerKey()
        {
            HyUsbHidDeviceOHID device = OpenKeyboard();
            byte[] dks = { 0x04, 0x05, 0x06, 0x07, 0x01, 0x20, 0x04, 0x80, 0, 0, 0, 0, 0 };
            Assert.True(device.SetTdksFunction((short)0x2C, dks));
            Assert.True(device.SetMtFunction((short)0x2D, new byte[] { 4, 0, 5, 0, 20, 0 }));
            Assert.True(device.SetMtFunction((short)0x2E, new byte[] { 6, 0, 7, 0, 30, 0 }));
            Assert.True(device.SetTglFunction((short)0x2F, new byte[] { 8, 0, 200, 0 }));
            Assert.True(device.SetTglFunction(new short[] { 0x30 }, new short[] { 9 }, new short[] { 300 }));

            byte[] read;
            Assert.True(device.GetTdksFunction((short)0x2C, out read));
            Assert.Equal(dks, read);
            Assert.True(device.GetMtFunction((short)0x2E, out read));
            Assert.Equal(new byte[] { 6, 0, 7, 0, 30, 0 }, read);
            Assert.True(device.GetMtFunction((short)0x2D, out read));
            Assert.Equal(new byte[] { 4, 0, 5, 0, 20, 0 }, read);
            Assert.True(device.GetTglFunction((short)0x2F, out read));
            Assert.Equal(new byte[] { 8, 0, 200, 0 }, read);
            Assert.True(device.GetTglFunction((short)0x30, out read));
            Assert.Equal(new byte[] { 9, 0, 0x2C, 1 }, read);
        }

        [Fact]
        public void DksRecordOfThirteenBytesKeepsItsSensitivityAndACopyOfTheKeyIsIndependent()
        {
            HyUsbHidDeviceOHID device = OpenKeyboard();
            // Four keys (two bytes each), four trigger conditions and the DKS sensitivity, as the
            // advanced page sends them.
            byte[] dks = { 0x04, 0, 0x05, 0, 0x06, 0, 0x07, 0, 0x01, 0x02, 0x04, 0x08, 0x30 };
            Assert.True(device.SetTdksFunction((short)0x2C, dks));

            List<BelteTor.HyKeyParam> keys = new List<BelteTor.HyKeyParam>();
            device.GetDKSKeysParam(new List<byte> { 0x2C }, keys);
            BelteTor.HyKeyParam key = Assert.Single(keys);
            Assert.Equal(new short[] { 0x2C, 4, 5, 6, 7 }, new[] { key.KeyId, key.DKS_Key1, key.DKS_Key2, key.DKS_Key3, key.DKS_Key4 });
            Assert.Equal(new byte[] { 1, 2, 4, 8, 0x30 }, new[] { key.TriggerCondition1, key.TriggerCondition2, key.TriggerCondition3, key.TriggerCondition4, key.Sensitivity_DKS });

            // The advanced pages edit a clone: the key read from the keyboard stays as it was.
            BelteTor.HyKeyParam edited = (BelteTor.HyKeyParam)key.Clone();
            edited.DKS_Key1 = 9;
            Assert.Equal(4, key.DKS_Key1);

            // A keyboard that does not answer gives no keys rather than empty records.
            device.CloseDeviceHandle();
            device.GetDKSKeysParam(new List<byte> { 0x2C }, keys);
            Assert.Empty(keys);
        }

        [Fact]
        public void MacroDataAndProfileAreReadBack()
        {
            HyUsbHidDeviceOHID device = OpenKeyboard();
            byte[] events = { 0x04, 0x01, 0x10, 0x00, 0x04, 0x00, 0x20, 0x00 };
            Assert.True(device.WriteMarco(0x0100, 2, events));
            Assert.True(device.SetKeyMacro(0x2C, 2, 0x0100));

            byte[] read = null;
            short len = 0, address = 0;
            Assert.True(device.ReadMarco(0x0100, 2, ref read));
            Assert.Equal(events, read);
            Assert.True(device.GetKeyMacro(0x2C, ref len, ref address));
            Assert.Equal(2, len);
            Assert.Equal(0x0100, address);

            byte profile = 0;
            foreach (byte id in new byte[] { 2, 1 })
            {
                Assert.True(device.SwitchProfile(id));
                Assert.True(device.GetProfileId(ref profile));
                Assert.Equal(id, profile);
            }

            // The status byte follows the echoed order id.
            byte winLock = 0xFF;
            Assert.True(device.GetWinLockStatus(ref winLock));
            Assert.Equal(0, winLock);
        }
    }
}
