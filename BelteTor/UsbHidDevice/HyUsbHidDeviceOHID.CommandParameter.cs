/*
 * Carries one request/reply exchange with the device as a nested helper of HyUsbHidDeviceOHID. The
 * outer class's CmdProcess or CmdGetProcess builds an instance around a copy of the caller's
 * report. It then calls Cmd_Process (write, then read) or CmdGet (read only) and copies Report and
 * Result back out. Report starts as the outgoing request and is overwritten in place by a
 * successful reply, so afterwards it holds the device's answer in the same 65-byte layout.
 * CommandInfo builds a readable label for a class/command byte pair and is not called by either
 * I/O method.
 */
using System;
using System.Threading;
using Win32API;

namespace UsbHidDevice
{
    public partial class HyUsbHidDeviceOHID: UsbHidDeviceBase
    {
        /// <summary>
        /// Holds one exchange's buffer and outcome; the outer class creates a new instance for
        /// every call, so nothing carries over between exchanges.
        /// </summary>
        private class CommandParameter
        {
            /// <summary>
            /// Milliseconds Cmd_Process sleeps between the write and the first read; zero or a
            /// negative value skips the sleep.
            /// </summary>
            private int _waitTime;
            /// <summary>
            /// Owning device whose Handle is used for every read and write.
            /// </summary>
            private HyUsbHidDeviceOHID _hyDevice;
            /// <summary>
            /// Request bytes on entry, replaced by the reply bytes when a read succeeds; its length
            /// is the size given to the constructor.
            /// </summary>
            public byte[] Report;
            /// <summary>
            /// True only if the last write or read step succeeded and, in Cmd_Process, the reply
            /// did not carry CMD_FAIL in its command byte.
            /// </summary>
            public bool Result;

            /// <summary>
            /// Copies the first size bytes of report into a fresh array, so the caller's buffer is
            /// untouched until the outer class copies Report back; report must hold at least size
            /// bytes or BlockCopy throws.
            /// </summary>
            public CommandParameter(HyUsbHidDeviceOHID device, byte[] report, UInt32 size, int waitTime)
            {
                _hyDevice = device;
                _waitTime = waitTime;
                Report = new byte[size];
                Buffer.BlockCopy(report, 0, Report, 0, (int)size);
            }
            /// <summary>
            /// Turns a class id and command byte into text; for example, classId 3 with cmd 0x82
            /// gives "Action=Get, Class=Lighting, Command=LED Effect". A class id above 10, or a
            /// command code not listed for its class, leaves that part as "Unknow".
            /// </summary>
            private string CommandInfo(byte classId, byte cmd)
            {
                string strClass = "Unknow";
                string strCmd = "Unknow";
                string strAction = "";

                // The high bit selects the action label: set means "Get" and clear means "Set".
                // The else-if test is the exact complement, so one of the two branches always
                // runs.
                if ((cmd & 0x80) == 0x80)
                {
                    strAction = "Get";
                    // Clears the high bit so the switch below sees only the command code, e.g.
                    // 0x82 becomes 0x02.
                    cmd ^= 0x80;
                }
                else if ((cmd & 0x80) == 0x00)
                {
                    strAction = "Set";
                }

                // Each class block is a separate if, but classId can equal only one of the
                // constants, so at most one block sets the names.
                if (classId == 0)
                {
                    strClass = "Device Information";
                    switch (cmd)
                    {
                        case 0x00:
                            strCmd = "Firmware Version";
                            break;
                        case 0x01:
                            strCmd = "HW version";
                            break;
                        case 0x02:
                            strCmd = "Serial Number";
                            break;
                        case 0x03:
                            strCmd = "Device Mode";
                            break;
                        case 0x04:
                            strCmd = "Device Polling Period";
                            break;
                        case 0x05:
                            strCmd = "Device Edition";
                            break;
                        case 0x06:
                            strCmd = "Device MID Code";
                            break;
                        case 0x07:
                            strCmd = "Device Name";
                            break;
                        case 0x08:
                            strCmd = "Device Reset";
                            break;
                        case 0x10:
                            strCmd = "Dock Firmware Version";
                            break;
                        case 0x11:
                            strCmd = "Dock Serial Number";
                            break;
                        case 0x12:
                            strCmd = "Dock Edition";
                            break;
                        case 0x13:
                            strCmd = "Dock MID Code";
                            break;
                        case 0x20:
                            strCmd = "Device wireless connection Status";
                            break;
                        case 0x21:
                            strCmd = "Device Wireless RSSI";
                            break;
                        case 0x22:
                            strCmd = "Device RF Protocol Version";
                            break;
                        case 0x23:
                            strCmd = "Device Wireless Pairing Operation";
                            break;
                    }
                }
                //key
                if (1 == classId)
                {
                    strClass = "Key";
                    switch (cmd)
                    {
                        case 0x00:
                            strCmd = "Key ID List";
                            break;
                        case 0x01:
                            strCmd = "Key Attribute";
                            break;
                        case 0x02:
                            strCmd = "Key Debounce Time";
                            break;
                        case 0x03:
                            strCmd = "Key Assignment";
                            break;
                        case 0x04:
                            strCmd = "Key Analog Actuation Point";
                            break;
                        case 0x05:
                            strCmd = "Key Fn Lock";
                            break;
                        case 0x06:
                            strCmd = "Win Lock and Mac Status";
                            break;
                    }
                }
                //Buttons
                if (2 == classId)
                {
                    strClass = "Button";
                    switch (cmd)
                    {
                        case 0x00:
                            strCmd = "Button ID List";
                            break;
                        case 0x01:
                            strCmd = "Button Attribute";
                            break;
                        case 0x02:
                            strCmd = "Button Debounce Time";
                            break;
                        case 0x03:
                            strCmd = "Button Assignment";
                            break;
                    }
                }
                //Lighting
                if (3 == classId)
                {
                    strClass = "Lighting";
                    switch (cmd)
                    {
                        case 0x00:
                            strCmd = "LED ID List";
                            break;
                        case 0x01:
                            strCmd = "LED Attribute";
                            break;
                        case 0x02:
                            strCmd = "LED Effect";
                            break;
                        case 0x03:
                            strCmd = "LED Brightness";
                            break;
                        case 0x04:
                            strCmd = "LED Frame";
                            break;
                        case 0x05:
                            strCmd = "LED Calibration Data";
                            break;
                        case 0x06:
                            strCmd = "LED Charging Effect Control";
                            break;
                    }
                }
                //Sensor
                if (4 == classId)
                {
                    strClass = "Sensor";
                    switch (cmd)
                    {
                        case 0x00:
                            strCmd = "Sensor Attribute";
                            break;
                        case 0x01:
                            strCmd = "Sensor Status";
                            break;
                        case 0x02:
                            strCmd = "Sensor Lifted LED indicator Control";
                            break;
                        case 0x03:
                            strCmd = "DPI Configure";
                            break;
                        case 0x04:
                            strCmd = "DPI Active";
                            break;
                        case 0x05:
                            strCmd = "Sensor FN Mode";
                            break;
                        case 0x06:
                            strCmd = "Sensor Lifted Setting";
                            break;
                        case 0x07:
                            strCmd = "Sensor Manual Calibration";
                            break;
                        case 0x08:
                            strCmd = "Sensor Lifted Setting V2";
                            break;
                        case 0x09:
                            strCmd = "DPI Temporary";
                            break;
                    }
                }
                //Profile
                if (5 == classId)
                {
                    strClass = "Profile";
                    switch (cmd)
                    {
                        case 0x00:
                            strCmd = "Profile ID List";
                            break;
                        case 0x01:
                            strCmd = "Profile Create";
                            break;
                        case 0x02:
                            strCmd = "Profile Delete";
                            break;
                        case 0x03:
                            strCmd = "Profile Active";
                            break;
                        case 0x04:
                            strCmd = "Profile Name";
                            break;
                        case 0x05:
                            strCmd = "Profile Reset";
                            break;
                    }
                }
                //Macro
                if (6 == classId)
                {
                    strClass = "Macro";
                    switch (cmd)
                    {
                        case 0x00:
                            strCmd = "Macro Storage Information";
                            break;
                        case 0x01:
                            strCmd = "Macro ID List";
                            break;
                        case 0x02:
                            strCmd = "Macro Create";
                            break;
                        case 0x03:
                            strCmd = "Macro Delete";
                            break;
                        case 0x04:
                            strCmd = "Macro Name";
                            break;
                        case 0x05:
                            strCmd = "Macro Memory";
                            break;
                        case 0x06:
                            strCmd = "Macro Minimum Delay";
                            break;
                    }
                }
                //Power Management
                if (7 == classId)
                {
                    strClass = "Power Management";
                    switch (cmd)
                    {
                        case 0x00:
                            strCmd = "Battery Status";
                            break;
                        case 0x01:
                            strCmd = "Time to Dim";
                            break;
                        case 0x02:
                            strCmd = "Time to Sleep";
                            break;
                        case 0x03:
                            strCmd = "Battery Low Level Indicator Controle";
                            break;
                        case 0x04:
                            strCmd = "Battery Mode Max LED Brightness";
                            break;
                    }
                }
                //Audio
                if (8 == classId)
                {
                    strClass = "Audio";
                    switch (cmd)
                    {
                        case 0x00:
                            strCmd = "Audio Attribute";
                            break;
                        case 0x01:
                            strCmd = "Speaker Volume";
                            break;
                        case 0x02:
                            strCmd = "Speaker Mute Status";
                            break;
                        case 0x03:
                            strCmd = "Speaker EQ";
                            break;
                        case 0x04:
                            strCmd = "Mic Volume";
                            break;
                        case 0x05:
                            strCmd = "Mic Mute State";
                            break;
                        case 0x06:
                            strCmd = "Mic EQ";
                            break;
                        case 0x07:
                            strCmd = "Mic Boost Gain";
                            break;
                        case 0x08:
                            strCmd = "Playback";
                            break;
                    }
                }
                //DFU
                if (9 == classId)
                {
                    strClass = "DFU";
                    switch (cmd)
                    {
                        case 0x00:
                            strCmd = "DFU Attribute";
                            break;
                        case 0x01:
                            strCmd = "DFU Prepare";
                            break;
                        case 0x02:
                            strCmd = "DFU File";
                            break;
                        case 0x03:
                            strCmd = "DFU CRC";
                            break;
                        case 0x04:
                            strCmd = "DFU Exit";
                            break;
                        case 0x05:
                            strCmd = "DFU Entry";
                            break;
                    }
                }
                //Test
                if (10 == classId)
                {
                    strClass = "Test";
                    switch (cmd)
                    {
                        case 0x00:
                            strCmd = "USB VID PID";
                            break;
                        case 0x01:
                            strCmd = "USB iManufacturer String";
                            break;
                        case 0x02:
                            strCmd = "USB iProduct String";
                            break;
                        case 0x03:
                            strCmd = "USB Reset";
                            break;
                        case 0x04:
                            strCmd = "USB Report";
                            break;
                        case 0x10:
                            strCmd = "Keyboard";
                            break;
                        case 0x20:
                            strCmd = "Mouse";
                            break;
                        case 0x30:
                            strCmd = "Test Signal Generator";
                            break;
                        case 0x31:
                            strCmd = "RF test";
                            break;
                        case 0x40:
                            strCmd = "Factory Default Settings";
                            break;
                        case 0x41:
                            strCmd = "Production Timestamp";
                            break;
                    }
                }
                return "Action=" + strAction + ", Class=" + strClass + ", Command=" + strCmd;
            }

            /// <summary>
            /// Sends Report, optionally waits, then reads the reply, trying the read up to three
            /// times in all. Result ends false if the write fails, if every read fails, or if an OK
            /// read carries CMD_FAIL in the command byte.
            /// </summary>
            public void Cmd_Process()
            {
                int timeOut = 0;
                UInt32 length = 0;

                // The write always sends REPORT_SIZE bytes, and every caller in the outer class
                // builds Report with that size. A failed write returns at once without any read.
                Result = UsbHidCtrl.WriteFileAsync(_hyDevice.Handle, Report, REPORT_SIZE, ref length);

                if (!Result)
                {
                    return;
                }
                // Delays the first read by the caller's waitTime after a successful write.
                if (_waitTime > 0)
                {
                    Thread.Sleep(_waitTime);
                }

                #region 读取
                // timeOut counts read attempts. After attempts 1 and 2 it is still at most 2, so a
                // failed read loops again; after the third it is 3 and the loop ends, giving at
                // most three reads. A successful read also ends the loop.
                do
                {
                    timeOut++;

                    // A fresh buffer per attempt, copied into Report only when the read is OK, so
                    // a failed attempt leaves Report as it was.
                    byte[] data = new byte[REPORT_SIZE];
                    Win32API.UsbHidCtrl.ReadWriteResult readResult = UsbHidCtrl.ReadFileAsync(_hyDevice.Handle, data, REPORT_SIZE, ref length);
                    Result = (readResult == UsbHidCtrl.ReadWriteResult.OK);
                    if (Result)
                    {
                        // A rejection from the device ends the exchange immediately with no retry.
                        // Report keeps the request bytes because the copy below is skipped.
                        if (data[IDX_COMMAND] == (byte)CommandIndex.CMD_FAIL)
                        {
                            Result = false;
                            return;
                        }

                        // On success the reply replaces the request in Report, which the outer
                        // class then copies back to the caller.
                        Buffer.BlockCopy(data, 0, Report, 0, (int)REPORT_SIZE);
                    }
                }
                while ((timeOut <= 2) && (!Result));
                #endregion
            }

            /// <summary>
            /// Reads one report without writing anything first. There is no retry and no CMD_FAIL
            /// check, so Result reflects only whether this single read returned OK.
            /// </summary>
            public void CmdGet()
            {
                // Initial value passed by reference to ReadFileAsync; the buffer handed to the
                // read is REPORT_SIZE long.
                uint length = 41;
                byte[] data = new byte[REPORT_SIZE];

                Result = (Win32API.UsbHidCtrl.ReadFileAsync(_hyDevice.Handle, data, REPORT_SIZE, ref length) == UsbHidCtrl.ReadWriteResult.OK);
                if (Result)
                {
                    // Copied only when the read is OK; on failure Report still holds the bytes
                    // given to the constructor.
                    Buffer.BlockCopy(data, 0, Report, 0, (int)REPORT_SIZE);
                }
            }
        }
    }
}
