/*
 * Implements a vendor command protocol for one HID device over 65-byte reports. Each operation
 * calls InitCmd to reset the shared _package, fills Package.Data with fields (multi-byte values
 * mostly low byte first), and sets Len and the checksum from GetCheckSum. It then flattens the
 * package with ComboReportData and hands it to CmdProcess, which serializes the exchange on _mutex
 * and returns the device's reply in the same buffer. Reads send the plain CommandIndex value,
 * while writes pass it through CmdWrite to set the high bit, and CMD_ORDER requests carry an
 * OrderIndex in their first data byte. Bulk getters split key lists into chunks whose entries fit
 * the 60 data bytes one report holds, and every reply is parsed from fixed offsets after IDX_DATA.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Media;
using BelteTor;
using ToolLibrary;

namespace UsbHidDevice
{
    public partial class HyUsbHidDeviceOHID : UsbHidDeviceBase
    {
        /// <summary>
        /// Full report length, including the leading byte ComboReportData writes at index 0; every
        /// exchange in this class writes and reads this many bytes.
        /// </summary>
        public static readonly UInt32 REPORT_SIZE = 65;
        /// <summary>
        /// This is 61 bytes (65 − 4): the size of the Data array made by InitCmd and the bound
        /// GetCheckSum compares Len against. ComboReportData places data from index 5, so at most
        /// 60 of these bytes reach a report.
        /// </summary>
        public static readonly UInt32 DATA_SIZE = REPORT_SIZE - 4;

        #region COMMANDS
        /// <summary>
        /// Command byte values. Read requests send the value as is; write requests send
        /// CmdWrite(value), so CMD_KEY 0x10 goes out as 0x90 for a write. A reply whose command
        /// byte equals CMD_FAIL is treated as failed by Cmd_Process.
        /// </summary>
        private enum CommandIndex : byte
        {
            CMD_FAIL = 0xFF,
            CMD_ORDER = 0x00,
            CMD_SYNC = 0x01,
            CMD_KEY = 0x10,
            CMD_MT = 0x11,
            CMD_TGL = 0x12,
            CMD_DKS = 0x13,
            CMD_AKS = 0x14,
            CMD_TRIGGER = 0x15,
            CMD_LED_EFFECT = 0x16,
            CMD_RGB_KEY = 0x17,
            CMD_RGB_MATRIX = 0x18,
            CMD_MACRO_DATA = 0x19,
            CMD_KEY_DATA_REPORT = 0x1A,
            CMD_CURVE = 0x1B,
            CMD_NORMAL = 0x1C,
            CMD_SINGLE = 0x1D,
            CMD_RT = 0x1E,
            CMD_DT = 0x1F,
            CMD_MACRO = 0x20,
            CMD_APPEND = 0x21,
            /// <summary>
            /// Members without a value follow the previous one, so CMD_MTP is 0x22 and CMD_QUICK,
            /// used by the ST key methods, is 0x23.
            /// </summary>
            CMD_MTP,
            CMD_QUICK,
        };
        /// <summary>
        /// Sub-commands placed in the first data byte of CMD_ORDER requests by SetOrder, QueueOrder
        /// and the side-LED setters. Members without a value continue from the one before, e.g.
        /// ORDER_QUERY_SN is 0x09 and ORDER_RGB_IDX is 0x19.
        /// </summary>
        private enum OrderIndex
        {
            ORDER_MANUFACTURER = 0x00,
            ORDER_BULLD,
            ORDER_SAVE_USER,
            ORDER_RELOAD,
            ORDER_RESET,
            ORDER_FACTORY,
            ORDER_GRAY_WRITE,
            ORDER_QUERY_VERSION_HEX,
            ORDER_QUERY_VERSION_STR,
            ORDER_QUERY_SN,
            ORDER_QUERY_SNPRODUCT_SN,
            ORDER_QUICK_MODE = 0x10,
            ORDER_REPORT_RATE,
            ORDER_RGB_ON,
            ORDER_RGB_BACK,
            ORDER_RGB_COLOR,
            ORDER_RGB_REVERSE,
            ORDER_RGB_SUB_GRAY,
            ORDER_RGB_SUB_MODE,
            ORDER_RGB_SUB_READ,
            ORDER_RGB_IDX,
            ORDER_QS_LOCKWIN = 0x20,
            ORDER_QS_WIN = 0x21,
            ORDER_QS_MAC = 0x22,
            ORDER_QS_BASE = 0x23,
            ORDER_QS_LINEAR = 0x24,
            ORDER_QS_SWICTH = 0x26,
            ORDER_AUTO_RP_HH = 0x30,
            ORDER_TRIGGER = 0x31,
            ORDER_PROFILE_TAB = 0x32,
            ORDER_RATE_TEST = 0xFD,
        }
        /// <summary>
        /// Flag values, each on its own bit except Flag_Bottom_Hold, whose 0x18 covers two bits.
        /// </summary>
        public enum DKSKeyFlag
        {
            Flag_Press = 0x01,
            Flag_Press_Hold = 0x02,
            Flag_Bottom = 0x04,
            Flag_Bottom_Hold = 0x18,
            Flag_Up = 0x20,
            Flag_Up_Hold = 0x40,
            Flag_Free = 0x80,
        };
        #endregion
        public enum PageIndex
        {
            PageFn0 = 0x00,
            PageFn1 = 0x01,
            PageFn2 = 0x02,
            PageFn3 = 0x03,
            PageMode = 0x04,
            PageMM = 0x05,
        };
        #region 数据包定义
        /// <summary>
        /// In-memory form of one request: header bytes plus a Data buffer that ComboReportData lays
        /// out into a report. Len counts the Data bytes that are sent, not the size of the Data
        /// array.
        /// </summary>
        public class Package
        {
            public byte Head;
            public byte Len;
            public byte Cmd;
            public byte CheckSum;

            public byte[] Data;
            public Package(byte head, byte len, byte cmd, byte checkSum, byte[] data)
            {
                Head = head;
                Len = len;
                Cmd = cmd;
                CheckSum = checkSum;
                Data = data;
            }
            public Package()
            {

            }
            /// <summary>
            /// Builds the 65-byte report. Index 0 is 0x05, then Head, Len, Cmd and CheckSum sit at
            /// indexes 1–4 (the IDX_ constants), then Len bytes of Data start at index 5. Data must
            /// hold at least Len bytes and Len may be at most 60, since 5 + 60 fills the buffer;
            /// otherwise Array.Copy throws. Bytes after the payload stay zero.
            /// </summary>
            public byte[] ComboReportData()
            {
                byte[] buffer = new byte[REPORT_SIZE];
                buffer[0] = 0x05;
                buffer[1] = Head;
                buffer[2] = Len;
                buffer[3] = Cmd;
                buffer[4] = CheckSum;
                Array.Copy(Data, 0, buffer, 5, Len);

                return buffer;
            }
        }
        #endregion

        /// <summary>
        /// Marks a command as a write by forcing the high bit and keeping the low seven bits, e.g.
        /// 0x1E becomes 0x9E.
        /// </summary>
        private byte CmdWrite(byte cmd)
        {
            return (byte)((byte)0x80 | (byte)(cmd & 0x7f));
        }

        /// <summary>
        /// Adds each header byte plus a fixed offset (Head + 1, Len + 2, Cmd + 3) and each data
        /// byte plus its index plus 4, wrapping modulo 256. Example: Head 0xAA, Len 0 and Cmd 0x01
        /// give 0xAB + 0x02 + 0x04 = 0xB1. Data bytes count only when Len is 1–60 and Data is set.
        /// CheckSum applies the same rule to a flat report, so both give the same byte for the same
        /// content.
        /// </summary>
        public byte GetCheckSum(Package package)
        {
            byte checkSum = 0;
            byte len = package.Len;
            checkSum += (byte)(package.Head + 1);
            checkSum += (byte)(package.Len + 2);
            checkSum += (byte)(package.Cmd + 3);

            if ((len > 0) && (len < HyUsbHidDeviceOHID.DATA_SIZE) && (package.Data != null))
            {
                // A byte counter is enough because Len is below 61 inside this branch.
                for (byte i = 0; i < len; i++)
                {
                    checkSum += (byte)(package.Data[i] + i + 4);
                }
            }
            return checkSum;
        }

        /// <summary>
        /// Replaces _package with a new one (Head 0xAA, Len 0, 61 zeroed Data bytes), so no field
        /// from the previous command carries over. Most callers then swap in their own Data array
        /// sized to the payload.
        /// </summary>
        private void InitCmd(byte cmdIndex)
        {
            _package = new Package();
            _package.Head = 0xAA;
            _package.Cmd = cmdIndex;
            _package.Data = new byte[DATA_SIZE];
            _package.Len = 0;
        }

        /// <summary>
        /// Byte offsets of the header fields and the data start inside a report. They match the
        /// layout ComboReportData writes and are used both to build raw requests and to read
        /// replies.
        /// </summary>
        public const byte IDX_HEAD = 0x01;
        public const byte IDX_LENGTH = 0x02;
        public const byte IDX_COMMAND = 0x03;
        public const byte IDX_CHECK_SUM = 0x04;
        public const byte IDX_DATA = 0x05;
        public static int USAGE { get { return 0x01; } }
        public static int USAGE_PAGE { get { return 0xFFA0; } }
        public static int USAGE_PAGE_DFU { get { return 0xFF00; } }

        /// <summary>
        /// Scratch request rebuilt by InitCmd at the start of every command method; its contents
        /// only hold until the next InitCmd call.
        /// </summary>
        private Package _package = new Package();
        /// <summary>
        /// Held by CmdProcess and CmdGetProcess for one whole write/read exchange, so concurrent
        /// callers do not interleave their reports on the handle.
        /// </summary>
        private Mutex _mutex = new Mutex();

        public HyUsbHidDeviceOHID()
        {
            Handle = -1;
            Manufacturer = "";
            ProductName = "";
            FilePath = "";
        }

        /// <summary>
        /// Copies identification and path fields from another instance. Paths and phNames go into
        /// new lists, so later changes to one list do not show in the other, while Handle is copied
        /// as the same value.
        /// </summary>
        public HyUsbHidDeviceOHID(HyUsbHidDeviceOHID hidDevice)
        {
            Handle = hidDevice.Handle;
            Vid = hidDevice.Vid;
            Pid = hidDevice.Pid;
            Manufacturer = hidDevice.Manufacturer;
            ProductName = hidDevice.ProductName;
            Paths = new List<string>(hidDevice.Paths);
            phNames = new List<string>(hidDevice.phNames);
            ParentPath = hidDevice.ParentPath;
            FilePath = hidDevice.FilePath;
        }

        /// <summary>
        /// Checksum over a raw report laid out by the IDX_ offsets, using the same rule as
        /// GetCheckSum. The data loop runs only for a length of 1–60 (65 − IDX_DATA), so a zero
        /// length sums just the three header terms.
        /// </summary>
        public byte CheckSum(byte[] data)
        {
            byte checkSum = 0;
            byte len = data[IDX_LENGTH];
            checkSum += (byte)(data[IDX_HEAD] + 1);
            checkSum += (byte)(len + 2);
            checkSum += (byte)(data[IDX_COMMAND] + 3);

            if ((len > 0) && (len <= ((REPORT_SIZE) - IDX_DATA)))
            {
                for (byte i = 0; i < len; i++)
                {
                    checkSum += (byte)(data[IDX_DATA + i] + i + IDX_CHECK_SUM);
                }
            }
            return checkSum;
        }

        /// <summary>
        /// Runs one write-then-read exchange under _mutex. The request is copied into a
        /// CommandParameter; after Cmd_Process, the first size bytes of its Report (the reply when
        /// the read succeeded) are copied back into report. Returns the exchange's Result.
        /// </summary>
        public bool CmdProcess(ref byte[] report, uint size, int waitTime = 0)
        {
            _mutex.WaitOne();
            CommandParameter cp = new CommandParameter(this, report, size, waitTime);
            cp.Cmd_Process();
            Buffer.BlockCopy(cp.Report, 0, report, 0, (int)size);
            _mutex.ReleaseMutex();
            return cp.Result;
        }


        /// <summary>
        /// Offsets into the information block read by AnalyzeInformationData: the run mode byte, a
        /// 17-byte serial number and 17 bytes of firmware version text.
        /// </summary>
        private const int INFO_ID_BOARD_ID = 0;
        private const int INFO_ID_FW_SIZE = 4;
        private const int INFO_ID_RUN_MODE = 6;
        private const int INFO_ID_SN = 7;
        private const int INFO_ID_FW_VER = 24;
        private const int SN_LENGTH = 17;
        private const int FW_LENGTH = 17;

        /// <summary>
        /// Splits an information block into mode, serial bytes and a three-part version. The 17
        /// version bytes are read as ASCII and split on NUL; exactly 2 or 3 pieces are required,
        /// otherwise fwVer stays {0,0,0}. The first piece must contain exactly one 'V' followed by
        /// three dot-separated numbers: "ABCDEFGV1.20.3", one NUL and two more bytes give {1,20,3}.
        /// Convert.ToByte throws on a piece that is not a number from 0 to 255.
        /// </summary>
        public void AnalyzeInformationData(byte[] data, out byte[] fwVer, out byte[] sn, out byte mode)
        {
            // data must hold at least 41 bytes (24 + 17) for the version read below.
            mode = data[INFO_ID_RUN_MODE];
            sn = new byte[SN_LENGTH];
            Buffer.BlockCopy(data, INFO_ID_SN, sn, 0, SN_LENGTH);
            fwVer = new byte[3];
            var vers = System.Text.Encoding.ASCII.GetString(data, INFO_ID_FW_VER, 17).Split(new char[] { '\0' });
            if (vers.Length != 2 && vers.Length != 3) { return; }
            vers = vers[0].Split(new char[] { 'V' });
            if (vers.Length == 2)
            {
                vers = vers[1].Split(new char[] { '.' });
                if (vers.Length == 3)
                {
                    fwVer[0] = Convert.ToByte(vers[0]);
                    fwVer[1] = Convert.ToByte(vers[1]);
                    fwVer[2] = Convert.ToByte(vers[2]);
                }
            }
        }

        public bool CmdGetProcess(ref byte[] report, uint size, int waitTime = 0)
        {
            _mutex.WaitOne();
            CommandParameter cp = new CommandParameter(this, report, size, waitTime);
            cp.CmdGet();
            Buffer.BlockCopy(cp.Report, 0, report, 0, report.Length);
            _mutex.ReleaseMutex();
            return cp.Result;
        }

        /// <summary>
        /// Sends CMD_SYNC with an empty payload, built on a raw report with CheckSum instead of
        /// through _package. On success it returns the 60 bytes that follow the reply header.
        /// </summary>
        public bool GetDeviceInformation(out byte[] data)
        {
            int len = (int)(REPORT_SIZE - 5);
            data = new byte[len];
            byte[] report = new byte[REPORT_SIZE];
            report[IDX_HEAD] = 0xAA;
            report[IDX_LENGTH] = 0;
            report[IDX_COMMAND] = (byte)CommandIndex.CMD_SYNC;
            // The checksum is taken after the header fields are filled; here it is 0xAB + 0x02 +
            // 0x04 = 0xB1.
            report[IDX_CHECK_SUM] = CheckSum(report);
            bool result = CmdProcess(ref report, REPORT_SIZE);
            if (result)
            {
                Buffer.BlockCopy(report, 5, data, 0, len);
            }
            return result;
        }

        /// <summary>
        /// Takes the version from the inherited Ver value without a device request. Bits 8–15 go to
        /// ver[0] and bits 0–7 to ver[1], so 0x0102 gives {1, 2}; ver needs at least two elements.
        /// </summary>
        public bool GetFirmwareVer(ref byte[] ver)
        {
            ver[0] = (byte)(((Ver & 0xFFFF) >> 8) & 0xFF);
            ver[1] = (byte)(Ver & 0xFF);
            return true;
        }

        /// <summary>
        /// Writes one mode value per key with CMD_KEY in write form. Each 5-byte entry is key, 0,
        /// mode, then the low and high byte of modeData[i]. modeData must be as long as keys, and
        /// at most 12 keys fit the 60 data bytes.
        /// </summary>
        public bool SetLayout(byte[] keys, byte mode, short[] modeData)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_KEY));

            _package.Data = new byte[keys.Length * 5];
            int j = 0;
            for (int i = 0; i < keys.Length; i++)
            {
                _package.Data[j] = keys[i];
                _package.Data[j + 1] = 0x00;
                _package.Data[j + 2] = mode;
                _package.Data[j + 3] = (byte)(modeData[i] & 0xFF);
                _package.Data[j + 4] = (byte)((modeData[i] >> 8) & 0xFF);
                j = j + 5;
            }

            // Len is the entry count times five; 13 keys would give 65, beyond what
            // ComboReportData can place.
            _package.Len = (byte)(keys.Length * 5);
            _package.CheckSum = GetCheckSum(_package);
            byte[] report = _package.ComboReportData();

            return CmdProcess(ref report, REPORT_SIZE);
        }

        /// <summary>
        /// Asks for each key's current value under mode, using the same 5-byte entries with zero
        /// value bytes. Key i's value is read back from reply indexes 8 + 5i (low) and 9 + 5i
        /// (high). modeData must be at least as long as keys and is written only on success.
        /// </summary>
        public bool GetLayout(byte[] keys, byte mode, ref short[] modeData)
        {
            InitCmd(((byte)CommandIndex.CMD_KEY));

            _package.Data = new byte[keys.Length * 5];
            int j = 0;
            for (int i = 0; i < keys.Length; i++)
            {
                _package.Data[j] = keys[i];
                _package.Data[j + 1] = 0x00;
                _package.Data[j + 2] = mode;
                _package.Data[j + 3] = 0x00;
                _package.Data[j + 4] = 0x00;
                j = j + 5;
            }

            _package.Len = (byte)(keys.Length * 5);
            _package.CheckSum = GetCheckSum(_package);
            byte[] report = _package.ComboReportData();
            bool result = CmdProcess(ref report, REPORT_SIZE);
            if (result)
            {
                for (int i = 0; i < keys.Length; i++)
                {
                    modeData[i] = (short)(report[8 + 5 * i] | (report[9 + 5 * i] << 8));
                }
            }

            return result;
        }

        /// <summary>
        /// Same read as GetLayout but with 16-bit key ids and one layout per key. Each result comes
        /// from reply indexes IDX_DATA + 3 + 5i and IDX_DATA + 4 + 5i, so key 0 is read from
        /// indexes 8 and 9.
        /// </summary>
        public bool GetSingleKey(short[] keys, byte[] layouts, ref short[] newKeys)
        {
            InitCmd(((byte)CommandIndex.CMD_KEY));

            _package.Data = new byte[keys.Length * 5];

            int j = 0;
            for (int i = 0; i < keys.Length; i++)
            {
                _package.Data[j] = (byte)(keys[i] & 0x00ff);
                _package.Data[j + 1] = (byte)((keys[i] >> 8) & 0x00ff);
                _package.Data[j + 2] = layouts[i];
                _package.Data[j + 3] = 0x00;
                _package.Data[j + 4] = 0x00;
                j = j + 5;
            }

            _package.Len = (byte)_package.Data.Length;
            _package.CheckSum = GetCheckSum(_package);

            byte[] report = _package.ComboReportData();
            bool result = CmdProcess(ref report, REPORT_SIZE);
            if (result)
            {
                for (int i = 0; i < keys.Length; i++)
                {
                    byte[] buffer = new byte[] { report[3 + 5 * i + IDX_DATA], report[4 + 5 * i + IDX_DATA] };
                    // BitConverter uses the machine's byte order; on little-endian hosts this
                    // matches the low-then-high order used to build the request.
                    newKeys[i] = BitConverter.ToInt16(buffer, 0);
                }
            }
            return result;
        }

        /// <summary>
        /// Writes a new code per key in 5-byte entries: key, 0, layout, then the code from
        /// BitConverter.GetBytes in machine byte order. keys, layouts and newKeys must be the same
        /// length, and at most 12 entries fit one report.
        /// </summary>
        public bool SetSingleKey(byte[] keys, byte[] layouts, short[] newKeys)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_KEY));

            _package.Data = new byte[keys.Length * 5];
            int j = 0;
            for (int i = 0; i < keys.Length; i++)
            {
                _package.Data[j] = keys[i];
                _package.Data[j + 1] = 0x00;
                _package.Data[j + 2] = layouts[i];
                byte[] buffer = BitConverter.GetBytes(newKeys[i]);
                _package.Data[j + 3] = buffer[0];
                _package.Data[j + 4] = buffer[1];
                j = j + 5;
            }

            _package.Len = (byte)_package.Data.Length;
            _package.CheckSum = GetCheckSum(_package);
            byte[] report = _package.ComboReportData();
            return CmdProcess(ref report, REPORT_SIZE);
        }

        /// <summary>
        /// Batch DKS read: each key gets a 15-byte entry with only its id set, so 4 keys fill the
        /// 60 data bytes. On success paramData receives 15 bytes per key copied from reply index 5,
        /// entry key bytes included; GetDKSKeysParam parses that layout.
        /// </summary>
        public bool GetTdksFunction(List<byte> keys, out byte[] paramData)
        {
            paramData = new byte[(15) * (keys.Count)];
            InitCmd(((byte)CommandIndex.CMD_DKS));

            _package.Data = new byte[(15) * (keys.Count)];
            for (int j = 0; j < keys.Count; j++)
            {
                _package.Data[j * 15] = keys[j];
                _package.Data[(j * 15) + 1] = 0;
            }
            _package.Len = (byte)_package.Data.Length;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();
            var result = CmdProcess(ref report, REPORT_SIZE);
            if (result)
            {
                Buffer.BlockCopy(report, 5, paramData, 0, paramData.Length);
            }
            return result;

        }
        /// <summary>
        /// Single-key DKS read with a 13-byte request. The 13 result bytes are copied from reply
        /// index 7, two bytes after IDX_DATA.
        /// </summary>
        public bool GetTdksFunction(byte key, out byte[] paramData)
        {
            paramData = new byte[13];
            InitCmd(((byte)CommandIndex.CMD_DKS));

            _package.Data = new byte[13];
            _package.Data[0] = key;
            _package.Data[1] = 0;
            _package.Len = (byte)_package.Data.Length;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();
            var result = CmdProcess(ref report, REPORT_SIZE);
            if (result)
            {
                Buffer.BlockCopy(report, 7, paramData, 0, paramData.Length);
            }
            return result;
        }

        /// <summary>
        /// Writes a key's DKS parameters: key id and a zero byte, then paramData as given.
        /// paramData may hold at most 58 bytes so that Len stays within 60.
        /// </summary>
        public bool SetTdksFunction(byte key, byte[] paramData)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_DKS));

            _package.Data = new byte[paramData.Length + 2];
            _package.Data[0] = key;
            _package.Data[1] = 0x00;
            Buffer.BlockCopy(paramData, 0, _package.Data, 2, paramData.Length);
            _package.Len = (byte)_package.Data.Length;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();
            return CmdProcess(ref report, REPORT_SIZE);
        }

        /// <summary>
        /// Same as the byte overload, but the request carries a 16-bit key id, low byte first.
        /// </summary>
        public bool GetTdksFunction(short key, out byte[] paramData)
        {
            paramData = new byte[13];
            InitCmd(((byte)CommandIndex.CMD_DKS));

            _package.Data = new byte[13];
            _package.Data[0] = (byte)(key & 0xff);
            _package.Data[1] = (byte)((key >> 8) & 0xff);


            _package.Len = (byte)_package.Data.Length;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();
            var result = CmdProcess(ref report, REPORT_SIZE);
            if (result)
            {
                Buffer.BlockCopy(report, 7, paramData, 0, paramData.Length);
            }
            return result;
        }

        /// <summary>
        /// 16-bit key form of SetTdksFunction; the key is split low byte then high byte ahead of
        /// paramData.
        /// </summary>
        public bool SetTdksFunction(short key, byte[] paramData)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_DKS));

            _package.Data = new byte[paramData.Length + 2];
            _package.Data[0] = (byte)(key & 0xff);
            _package.Data[1] = (byte)((key >> 8) & 0xff);
            Buffer.BlockCopy(paramData, 0, _package.Data, 2, paramData.Length);
            _package.Len = (byte)_package.Data.Length;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();
            return CmdProcess(ref report, REPORT_SIZE);
        }

        /// <summary>
        /// Reads a key's MT parameters: only the 2-byte key field is sent, and 6 bytes are copied
        /// from reply index 7.
        /// </summary>
        public bool GetMtFunction(byte key, out byte[] paramData)
        {
            paramData = new byte[6];

            InitCmd(((byte)CommandIndex.CMD_MT));

            _package.Data = new byte[2];
            _package.Data[0] = key;
            _package.Data[1] = 0;
            _package.Len = (byte)_package.Data.Length;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            var result = CmdProcess(ref report, REPORT_SIZE);
            if (result)
            {
                Buffer.BlockCopy(report, 7, paramData, 0, paramData.Length);
            }
            return result;
        }
        /// <summary>
        /// Batch MT read with 8-byte entries that carry only the key id, so 7 keys use 56 bytes and
        /// 8 would exceed 60. keys.Count × 8 bytes are copied from reply index 7.
        /// </summary>
        public bool GetMtFunction(List<byte> keys, out byte[] paramData)
        {
            paramData = new byte[keys.Count * 8];

            InitCmd(((byte)CommandIndex.CMD_MT));
            _package.Data = new byte[keys.Count * 8];

            for (int j = 0; j < keys.Count; j++)
            {
                _package.Data[j * 8] = keys[j];
                _package.Data[(j * 8) + 1] = 0;
            }
            _package.Len = (byte)_package.Data.Length;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            var result = CmdProcess(ref report, REPORT_SIZE);
            if (result)
            {
                Buffer.BlockCopy(report, 7, paramData, 0, paramData.Length);
            }
            return result;
        }
        /// <summary>
        /// 16-bit key form of the single MT read, with the same 6-byte result from reply index 7.
        /// </summary>
        public bool GetMtFunction(short key, out byte[] paramData)
        {
            paramData = new byte[6];

            InitCmd(((byte)CommandIndex.CMD_MT));

            _package.Data = new byte[2];
            _package.Data[0] = (byte)(key & 0xff);
            _package.Data[1] = (byte)((key >> 8) & 0xff);
            _package.Len = (byte)_package.Data.Length;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            var result = CmdProcess(ref report, REPORT_SIZE);
            if (result)
            {
                Buffer.BlockCopy(report, 7, paramData, 0, paramData.Length);
            }
            return result;
        }

        /// <summary>
        /// Writes exactly 6 parameter bytes after the key id and a zero byte; paramData must hold
        /// at least 6 bytes or Array.Copy throws.
        /// </summary>
        public bool SetMtFunction(byte key, byte[] paramData)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_MT));

            _package.Data = new byte[8];
            _package.Data[0] = key;
            _package.Data[1] = 0;
            Array.Copy(paramData, 0, _package.Data, 2, 6);
            _package.Len = (byte)_package.Data.Length;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            return CmdProcess(ref report, REPORT_SIZE);
        }

        /// <summary>
        /// 16-bit key form of SetMtFunction with the same 8-byte payload.
        /// </summary>
        public bool SetMtFunction(short key, byte[] paramData)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_MT));

            _package.Data = new byte[8];
            _package.Data[0] = (byte)(key & 0xff);
            _package.Data[1] = (byte)((key >> 8) & 0xff);
            Array.Copy(paramData, 0, _package.Data, 2, 6);
            _package.Len = (byte)_package.Data.Length;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            var result = CmdProcess(ref report, REPORT_SIZE);

            return result;
        }

        /// <summary>
        /// Reads a key's TGL parameters: a 2-byte key request, with 4 bytes copied from reply index
        /// 7.
        /// </summary>
        public bool GetTglFunction(byte key, out byte[] paramData)
        {
            paramData = new byte[4];
            InitCmd(((byte)CommandIndex.CMD_TGL));

            _package.Data = new byte[2];
            _package.Data[0] = key;
            _package.Data[1] = 0;
            _package.Len = (byte)_package.Data.Length;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();
            var result = CmdProcess(ref report, REPORT_SIZE);
            if (result)
            {
                Buffer.BlockCopy(report, 7, paramData, 0, paramData.Length);
            }
            return result;

        }

        /// <summary>
        /// 16-bit key form of the TGL read with the same 4-byte result.
        /// </summary>
        public bool GetTglFunction(short key, out byte[] paramData)
        {
            paramData = new byte[4];
            InitCmd(((byte)CommandIndex.CMD_TGL));

            _package.Data = new byte[2];
            _package.Data[0] = (byte)(key & 0xff);
            _package.Data[1] = (byte)((key >> 8) & 0xff);
            _package.Len = (byte)_package.Data.Length;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();
            var result = CmdProcess(ref report, REPORT_SIZE);
            if (result)
            {
                Buffer.BlockCopy(report, 7, paramData, 0, paramData.Length);
            }
            return result;

        }

        /// <summary>
        /// Writes several 6-byte TGL entries built from key1[i], key2[i] and delay[i] as raw 2-byte
        /// values. Buffer.BlockCopy offsets count bytes, so i * 2 picks the i-th short, and the
        /// bytes keep the machine's byte order. All three arrays need key1.Length elements, and 10
        /// entries fill the 60-byte limit.
        /// </summary>
        public bool SetTglFunction(short[] key1, short[] key2, short[] delay)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_TGL));

            _package.Data = new byte[key1.Length * 6];
            for (int i = 0; i < key1.Length; i++)
            {
                Buffer.BlockCopy(key1, i * 2, _package.Data, (i * 6), 2);
                Buffer.BlockCopy(key2, i * 2, _package.Data, (i * 6) + 2, 2);
                Buffer.BlockCopy(delay, i * 2, _package.Data, (i * 6) + 4, 2);
            }
            _package.Len = (byte)_package.Data.Length;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            return CmdProcess(ref report, REPORT_SIZE);
        }

        /// <summary>
        /// Writes one TGL entry: key id, a zero byte, then the first 4 bytes of paramData.
        /// </summary>
        public bool SetTglFunction(byte key1, byte[] paramData)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_TGL));

            _package.Data = new byte[6];
            _package.Data[0] = key1;
            _package.Data[1] = 0;
            _package.Data[2] = paramData[0];
            _package.Data[3] = paramData[1];
            _package.Data[4] = paramData[2];
            _package.Data[5] = paramData[3];
            _package.Len = (byte)_package.Data.Length;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            return CmdProcess(ref report, REPORT_SIZE);
        }

        /// <summary>
        /// 16-bit key form of the single TGL write; paramData still needs at least 4 bytes.
        /// </summary>
        public bool SetTglFunction(short key, byte[] paramData)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_TGL));

            _package.Data = new byte[6];
            _package.Data[0] = (byte)(key & 0xff);
            _package.Data[1] = (byte)((key >> 8) & 0xff);
            _package.Data[2] = paramData[0];
            _package.Data[3] = paramData[1];
            _package.Data[4] = paramData[2];
            _package.Data[5] = paramData[3];
            _package.Len = (byte)_package.Data.Length;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            return CmdProcess(ref report, REPORT_SIZE);
        }

        /// <summary>
        /// Generic CMD_KEY write: key id, a zero byte, then paramData unchanged, which may hold up
        /// to 58 bytes.
        /// </summary>
        public bool SetKeyFunction(byte key, byte[] paramData)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_KEY));

            _package.Data = new byte[paramData.Length + 2];
            _package.Data[0] = key;
            _package.Data[1] = 0;
            Array.Copy(paramData, 0, _package.Data, 2, paramData.Length);
            _package.Len = (byte)_package.Data.Length;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            return CmdProcess(ref report, REPORT_SIZE);
        }

        /// <summary>
        /// Same as the byte overload with the key split into low and high bytes.
        /// </summary>
        public bool SetKeyFunction(short key, byte[] paramData)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_KEY));

            _package.Data = new byte[paramData.Length + 2];
            _package.Data[0] = (byte)(key & 0xff);
            _package.Data[1] = (byte)((key >> 8) & 0xff);
            Array.Copy(paramData, 0, _package.Data, 2, paramData.Length);
            _package.Len = (byte)_package.Data.Length;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            return CmdProcess(ref report, REPORT_SIZE);
        }

        /// <summary>
        /// Writes macro bytes at a 16-bit address. The header is address low, address high and a
        /// count byte capped at 14. The whole macroData array is appended regardless of that count,
        /// so Len is macroData.Length + 3 and macroData may hold at most 57 bytes.
        /// </summary>
        public bool WriteMarco(short address, byte len, byte[] macroData)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_MACRO_DATA));

            _package.Data = new byte[macroData.Length + 3];
            _package.Data[0] = (byte)(address & 0xff);
            _package.Data[1] = (byte)((address >> 8) & 0xff);
            if (len > 14)
            {
                len = 14;
            }
            _package.Data[2] = len;
            Array.Copy(macroData, 0, _package.Data, 3, macroData.Length);

            _package.Len = (byte)_package.Data.Length;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            return CmdProcess(ref report, REPORT_SIZE);
        }
        /// <summary>
        /// Reads macro data at an address, asking for at most 14 units. On success the count comes
        /// from reply index 7, and count × 4 bytes are copied from index 8; a count of 14 gives 56
        /// bytes ending at index 63 of the 65-byte report.
        /// </summary>
        public bool ReadMarco(short address, byte len, ref byte[] macroData)
        {
            InitCmd(((byte)CommandIndex.CMD_MACRO_DATA));

            _package.Data = new byte[3];
            _package.Data[0] = (byte)(address & 0xff);
            _package.Data[1] = (byte)((address >> 8) & 0xff);
            if (len > 14)
            {
                len = 14;
            }
            _package.Data[2] = len;
            _package.Len = (byte)_package.Data.Length;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            var result = CmdProcess(ref report, REPORT_SIZE);
            if (result)
            {
                address = (byte)((report[4 + 2] << 8) + report[4 + 1]);
                len = report[4 + 3];
                macroData = new byte[len * 4];
                Array.Copy(report, (8), macroData, 0, (len * 4));
            }


            return result;
        }

        /// <summary>
        /// Write form of CMD_ORDER with only the order id as data (Len 1).
        /// </summary>
        private bool SetOrder(OrderIndex orderId)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_ORDER));

            _package.Data = new byte[1];
            _package.Data[0] = (byte)orderId;
            _package.Len = 1;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            return CmdProcess(ref report, REPORT_SIZE);
        }

        /// <summary>
        /// CMD_ORDER write with the order id and one parameter byte (Len 2).
        /// </summary>
        private bool SetOrder(OrderIndex orderId, byte param)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_ORDER));

            _package.Data = new byte[2];
            _package.Data[0] = (byte)orderId;
            _package.Data[1] = param;
            _package.Len = 2;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            return CmdProcess(ref report, REPORT_SIZE);
        }

        /// <summary>
        /// CMD_ORDER write with the order id followed by all of param, which may hold up to 59
        /// bytes.
        /// </summary>
        private bool SetOrder(OrderIndex orderId, byte[] param)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_ORDER));

            _package.Data = new byte[param.Length + 1];
            _package.Data[0] = (byte)orderId;
            Buffer.BlockCopy(param, 0, _package.Data, 1, param.Length);
            _package.Len = (byte)(param.Length + 1);
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            return CmdProcess(ref report, REPORT_SIZE);
        }

        /// <summary>
        /// Read form of CMD_ORDER: sends just the order id and, on success, returns the whole
        /// 65-byte reply. Callers read their values from index 6 onward, one past the first data
        /// byte at IDX_DATA. On failure bytes is left as a zeroed array.
        /// </summary>
        private bool QueueOrder(OrderIndex orderId, out byte[] bytes)
        {
            bytes = new byte[REPORT_SIZE];
            InitCmd(((byte)CommandIndex.CMD_ORDER));

            _package.Data = new byte[1];
            _package.Data[0] = (byte)(orderId);
            _package.Len = 1;
            _package.CheckSum = GetCheckSum(_package);
            var report = _package.ComboReportData();
            var result = CmdProcess(ref report, REPORT_SIZE);

            if (result)
            {
                // Copies the reply with its header, so index 6 of bytes is index 6 of the report.
                Array.Copy(report, bytes, report.Length);
            }
            return result;
        }

        /// <summary>
        /// The ref array is passed as the out parameter, so data is replaced by a new 65-byte array
        /// whether or not the query succeeds.
        /// </summary>
        public bool GetTravelMode(ref byte[] data)
        {
            return QueueOrder(OrderIndex.ORDER_QS_LINEAR, out data);
        }

        public bool SaveMemorryConfig()
        {
            return SetOrder(OrderIndex.ORDER_SAVE_USER);
        }

        public bool SetSN(byte[] sn)
        {
            return false;
        }

        /// <summary>
        /// Reads one key's code for a layout with a 3-byte request; the code comes from reply
        /// indexes 8 (low) and 9 (high). profileId is not sent.
        /// </summary>
        public bool GetKeyAssign(byte profileId, byte layout, byte key, ref short keyCode)
        {
            InitCmd(((byte)CommandIndex.CMD_KEY));

            _package.Data = new byte[3];
            _package.Data[0] = key;
            _package.Data[1] = 0;
            _package.Data[2] = layout;
            _package.Len = (byte)_package.Data.Length;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            var result = CmdProcess(ref report, REPORT_SIZE);
            if (result)
            {
                keyCode = (short)(report[8] | (report[9] << 8));
            }
            return result;
        }

        /// <summary>
        /// Keys per request for the chunked methods; each limit times its entry size stays within
        /// 60 bytes: 15 × 4 for single and DT, 12 × 5 for RT, 4 × 15 for DKS, 7 × 8 for MT.
        /// </summary>
        private const int MAX_SINGLE_KEY = 15;
        private const int MAX_RT_KEY = 12;
        private const int MAX_DT_KEY = 15;
        private const int MAX_DKS_KEY = 4;
        private const int MAX_MT_KEY = 7;
        private const int MAX_ST_KEY = 30;

        /// <summary>
        /// Reads codes for up to 12 keys in one request, using the same 5-byte entries and reply
        /// positions as GetLayout, and writes them into codeList starting at offset.
        /// </summary>
        private bool GetKeysAssignUnit(byte profileId, byte layout, byte[] keys, ref short[] codeList, int offset)
        {
            InitCmd(((byte)CommandIndex.CMD_KEY));

            _package.Data = new byte[keys.Length * 5];
            for (int i = 0; i < keys.Length; ++i)
            {
                _package.Data[5 * i + 0] = keys[i];
                _package.Data[5 * i + 1] = 0;
                _package.Data[5 * i + 2] = layout;
                _package.Data[5 * i + 3] = 0;
                _package.Data[5 * i + 4] = 0;
            }
            _package.Len = (byte)_package.Data.Length;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            var result = CmdProcess(ref report, REPORT_SIZE);
            if (result)
            {
                for (int i = 0; i < keys.Length; ++i)
                {
                    codeList[offset + i] = (short)(report[8 + i * 5] | (report[9 + i * 5] << 8));
                }
            }
            return result;
        }

        /// <summary>
        /// Splits keys into chunks of MAX_RT_KEY (12), reads each with GetKeysAssignUnit and pauses
        /// 5 ms between requests; 30 keys are read as 12, 12 and 6. It stops at the first failed
        /// chunk, leaving later codeList slots zero, and returns false for an empty keys array
        /// since no request is sent.
        /// </summary>
        public bool GetKeysAssign(byte profileId, byte layout, byte[] keys, out short[] codeList)
        {
            bool result = false;
            int len = keys.Length;
            codeList = new short[len];
            int count;
            int offset = 0;
            while (offset < len)
            {
                // count is the smaller of 12 and the number of keys still left.
                count = (len - offset >= MAX_RT_KEY) ? MAX_RT_KEY : (len - offset);
                byte[] buffer = new byte[count];
                Buffer.BlockCopy(keys, offset, buffer, 0, count);

                result = GetKeysAssignUnit(profileId, layout, buffer, ref codeList, offset);
                if (!result)
                {
                    break;
                }
                TimerEx.Delay(5);
                offset += count;
            }

            return result;
        }

        /// <summary>
        /// Writes one key's code: the 16-bit key, the layout, then the 16-bit code, each low byte
        /// first.
        /// </summary>
        public bool SetKeyAssign(byte profileId, short key, byte layout, short keyCode)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_KEY));

            _package.Data = new byte[5];
            _package.Data[0] = (byte)(key & 0xff);
            _package.Data[1] = (byte)((key >> 8) & 0xff);
            _package.Data[2] = layout;
            _package.Data[3] = (byte)(keyCode & 0xff);
            _package.Data[4] = (byte)((keyCode >> 8) & 0xff);
            _package.Len = (byte)_package.Data.Length;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            return CmdProcess(ref report, REPORT_SIZE);
        }

        /// <summary>
        /// Writes a 16-bit key followed by paramData unchanged; paramData may hold up to 58 bytes.
        /// </summary>
        public bool SetKeyAssign(byte profileId, short key, byte[] paramData)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_KEY));

            _package.Data = new byte[2 + paramData.Length];
            _package.Data[0] = (byte)(key & 0xff);  // Low
            _package.Data[1] = (byte)((key >> 8) & 0xff);  // High

            for (int i = 0; i < paramData.Length; i++)
            {
                _package.Data[2 + i] = paramData[i];
            }
            _package.Len = (byte)_package.Data.Length;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            return CmdProcess(ref report, REPORT_SIZE);
        }

        public bool SetButtonAssign(byte profileId, byte button_id, byte fn, byte func_id, byte[] buf, int buf_size)
        {
            return false;
        }

        /// <summary>
        /// LED ids 0 and 1 use CMD_LED_EFFECT with a single zero data byte; higher ids go to
        /// GetSideLedEffect, which fills only efxId and brightness. backColor needs 4 elements and
        /// colors 32.
        /// </summary>
        public bool GetLedEffect(byte profileId, byte ledId, ref byte efxId, ref byte brightness, ref byte speed,
            ref byte sleepTime, ref byte open, ref byte rgbSleep, ref byte reserve, ref byte[] backColor, ref byte[] colors)
        {
            bool result;
            if (ledId <= 0X01 )
            {
                InitCmd(((byte)CommandIndex.CMD_LED_EFFECT));

                _package.Len = 1;
                _package.Data = new byte[1];
                _package.Data[0] = 0;
                _package.CheckSum = GetCheckSum(_package);

                var report = _package.ComboReportData();

                result = CmdProcess(ref report, REPORT_SIZE);
                if (result)
                {
                    int j = 5;
                    // Offsets start at IDX_DATA and advance by each field's size: 4 background
                    // bytes at 5, 32 color bytes at 9, then brightness, effect, speed, sleep time,
                    // open, rgbSleep and reserve at indexes 41–47.
                    Buffer.BlockCopy(report, j, backColor, 0, 4);
                    j = j + 4;
                    Buffer.BlockCopy(report, j, colors, 0, 32);
                    j = j + 32;
                    brightness = report[j++];
                    efxId = report[j++];
                    speed = report[j++];
                    sleepTime = report[j++];
                    open = report[j++];
                    rgbSleep = report[j++];
                    reserve = report[j++];
                }
            }
            else
            {
                result = GetSideLedEffect(profileId, ledId, ref efxId, ref brightness);
            }
            return result;
        }

        /// <summary>
        /// For LED ids 0 and 1, builds a 43-byte payload in the same order GetLedEffect reads: 4
        /// background bytes, 32 color bytes, then seven setting bytes. The payload is written
        /// straight into the 61-byte Data made by InitCmd. Other ids go to SetSideLedEffect, which
        /// sends only the effect id.
        /// </summary>
        public bool SetLedEffect(byte profileId, byte ledId, byte efxId, byte brightness, byte speed, byte sleepTime, byte open,
            byte rgbSleep, byte reverse, byte[] backColor, byte[] colors)
        {
            if (ledId <= 0x01)
            { 
            InitCmd(CmdWrite((byte)CommandIndex.CMD_LED_EFFECT));

            Buffer.BlockCopy(backColor, 0, _package.Data, 0, 4);
            int j = 4;
            Buffer.BlockCopy(colors, 0, _package.Data, j, 32);
            j = j + 32;
            _package.Data[j++] = brightness;
            _package.Data[j++] = efxId;
            _package.Data[j++] = speed;
            _package.Data[j++] = sleepTime;
            _package.Data[j++] = open;
            _package.Data[j++] = rgbSleep;
            // Any nonzero reverse is sent as 0x02, and zero as 0x00.
            _package.Data[j++] = (byte)(reverse != 0 ? 0x02 : 0x00);
            _package.Len = (byte)j;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            return CmdProcess(ref report, REPORT_SIZE);
            }
            else
            {
                return SetSideLedEffect(profileId, ledId, efxId);
            }
        }

        #region LED Side
        /// <summary>
        /// Side LED state comes from the ORDER_RGB_SUB_READ query: brightness from reply index 6
        /// and effect from index 7. profileId and ledId are not sent.
        /// </summary>
        public bool GetSideLedEffect(byte profileId, byte ledId, ref byte efxId, ref byte brightness)
        {
            byte[] result;
            bool bReturn = QueueOrder(OrderIndex.ORDER_RGB_SUB_READ, out result);
            if (bReturn)
            {
                brightness = result[6];
                efxId = result[7];
            }
            return bReturn;
        }

        /// <summary>
        /// Sends ORDER_RGB_SUB_MODE with the effect id; profileId and ledId are not sent.
        /// </summary>
        public bool SetSideLedEffect(byte profileId, byte ledId, byte efxId)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_ORDER));

            _package.Data = new byte[2];
            _package.Data[0] = (byte)OrderIndex.ORDER_RGB_SUB_MODE;
            _package.Data[1] = efxId;
            _package.Len = 2;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            return CmdProcess(ref report, REPORT_SIZE);
        }

        /// <summary>
        /// Sends ORDER_RGB_SUB_GRAY with the brightness; Len is 3, so the zero third byte is sent
        /// as well.
        /// </summary>
        public bool SetSideLedBright(byte profileId, byte ledId, byte brightness)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_ORDER));

            _package.Data = new byte[3];
            _package.Data[0] = (byte)OrderIndex.ORDER_RGB_SUB_GRAY;
            _package.Data[1] = brightness;
            _package.Len = 3;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            return CmdProcess(ref report, REPORT_SIZE);
        }

        #endregion

        #region Colors Matrix Controll

        /// <summary>
        /// Sets one color per key with 5-byte entries (key, 0, R, G, B). color must have at least
        /// as many elements as key, and at most 12 keys fit one report.
        /// </summary>
        public bool SetKeyColor(byte profileId, byte ledId, byte[] key, Color[] color)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_RGB_KEY));

            _package.Data = new byte[key.Length * 5];
            for (int i = 0; i < key.Length; ++i)
            {
                _package.Data[5 * i + 0] = key[i];
                _package.Data[5 * i + 1] = 0;
                _package.Data[5 * i + 2] = color[i].R;
                _package.Data[5 * i + 3] = color[i].G;
                _package.Data[5 * i + 4] = color[i].B;
            }
            _package.Len = (byte)_package.Data.Length;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            return CmdProcess(ref report, REPORT_SIZE);
        }

        /// <summary>
        /// Same entry layout as SetKeyColor, with every key given the same color.
        /// </summary>
        public bool SetKeyOneColor(byte profileId, byte ledId, byte[] key, Color color)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_RGB_KEY));

            _package.Data = new byte[key.Length * 5];
            for (int i = 0; i < key.Length; ++i)
            {
                _package.Data[5 * i + 0] = key[i];
                _package.Data[5 * i + 1] = 0;
                _package.Data[5 * i + 2] = color.R;
                _package.Data[5 * i + 3] = color.G;
                _package.Data[5 * i + 4] = color.B;
            }
            _package.Len = (byte)_package.Data.Length;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            return CmdProcess(ref report, REPORT_SIZE);
        }

        /// <summary>
        /// Covers any number of keys by sending chunks of 12 through SetKeyOneColor with a 5 ms
        /// pause. It stops at the first failure and returns false for an empty key array.
        /// </summary>
        public bool SetAllKeysOneColor(byte profileId, byte ledId, byte[] key, Color color)
        {
            bool result = false;
            int len = key.Length;
            int count;
            int offset = 0;
            while (offset < len)
            {
                count = (len - offset >= MAX_RT_KEY) ? MAX_RT_KEY : (len - offset);
                byte[] buffer = new byte[count];
                Buffer.BlockCopy(key, offset, buffer, 0, count);

                result = SetKeyOneColor(profileId, ledId, buffer, color);
                if (!result)
                {
                    break;
                }
                TimerEx.Delay(5);
                offset += count;
            }

            return result;
        }

        /// <summary>
        /// Reads key colors. The request entries carry the current key and color values, and on
        /// success key[i] and the R, G, B of color[i] are overwritten from reply entry i at index 5
        /// + 5i. Color is a struct, so these assignments change the array elements in place.
        /// </summary>
        public bool GetKeyRgb(ref byte[] key, ref Color[] color)
        {
            InitCmd((byte)CommandIndex.CMD_RGB_KEY);

            _package.Data = new byte[key.Length * 5];
            for (int i = 0; i < key.Length; ++i)
            {
                _package.Data[5 * i + 0] = key[i];
                _package.Data[5 * i + 1] = 0;
                _package.Data[5 * i + 2] = color[i].R;
                _package.Data[5 * i + 3] = color[i].G;
                _package.Data[5 * i + 4] = color[i].B;
            }
            _package.Len = (byte)_package.Data.Length;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();
            var result = CmdProcess(ref report, REPORT_SIZE);
            if (result)
            {
                var j = 5;
                for (int i = 0; i < key.Length; ++i)
                {
                    key[i] = report[(i * 5 + j) + 0];
                    color[i].R = report[(i * 5 + j) + 2];
                    color[i].G = report[(i * 5 + j) + 3];
                    color[i].B = report[(i * 5 + j) + 4];
                }
            }
            return result;
        }

        #endregion

        #region Profile
        /// <summary>
        /// Reports a single profile id 1 without sending a request; buf must have at least one
        /// element.
        /// </summary>
        public UInt32 GetProfileIdList(ref byte[] buf, int size)
        {
            buf[0] = 0x01;

            return 1;
        }

        /// <summary>
        /// Answers profile 1 without a request; GetProfileId is the method that queries the device.
        /// </summary>
        public override bool GetProfileActive(ref byte profileId)
        {
            profileId = 1;
            return true;
        }

        public override bool SetProfileActive(byte profileId)
        {
            return true;
        }

        /// <summary>
        /// Sends ORDER_FACTORY; profileId is not sent.
        /// </summary>
        public bool SetProfileReset(byte profileId)
        {
            return SetOrder(OrderIndex.ORDER_FACTORY);
        }

        /// <summary>
        /// Status comes from the ORDER_QS_MAC query at reply index 6 and is left unchanged on
        /// failure.
        /// </summary>
        public bool GetWinMacStatus(ref byte status)
        {
            byte[] result;
            bool bReturn = QueueOrder(OrderIndex.ORDER_QS_MAC, out result);
            if (bReturn)
            {
                status = result[6];
            }
            return bReturn;
        }
       
        /// <summary>
        /// Status comes from the ORDER_QS_LOCKWIN query at reply index 6 and is left unchanged on
        /// failure.
        /// </summary>
        public bool GetWinLockStatus(ref byte status)
        {
            byte[] result;
            bool bReturn = QueueOrder(OrderIndex.ORDER_QS_LOCKWIN, out result);
            if (bReturn)
            {
                status = result[6];
            }
            return bReturn;
        }

        /// <summary>
        /// CMD_ORDER write whose first data byte is open itself rather than an OrderIndex, followed
        /// by delay.
        /// </summary>
        public bool SetKeyMonitor(byte open, byte delay)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_ORDER));

            _package.Data = new byte[2];
            _package.Data[0] = open;
            _package.Data[1] = delay;
            _package.Len = 2;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            return CmdProcess(ref report, REPORT_SIZE);
        }

        /// <summary>
        /// Collects one report through CmdGetProcess without sending a request. data is replaced by
        /// a new 65-byte array, and success also requires byte 6 of the report to be zero.
        /// </summary>
        public bool GetKeyTravel(ref byte[] data)
        {
            data = new byte[REPORT_SIZE];
            var result = CmdGetProcess(ref data, REPORT_SIZE);
            if (result)
            {
                result = (data[6] == 0x00);
            }
            return result;
        }
        #endregion

        #region Color Static
        /// <summary>
        /// The colour index comes from the ORDER_RGB_IDX query at reply index 6; Set_Static_Color
        /// writes the same order with one byte.
        /// </summary>
        public bool GetStaticColor(ref byte colorId)
        {
            byte[] result;
            bool bret = QueueOrder(OrderIndex.ORDER_RGB_IDX, out result);
            if (bret)
            {
                colorId = result[6];
            }
            return bret;
        }

        public bool Set_Static_Color(byte colorId)
        {
            return SetOrder(OrderIndex.ORDER_RGB_IDX, colorId);
        }
        #endregion

        #region Device Configuration

        /// <summary>
        /// ORDER_TRIGGER query: press travel comes from reply index 6 and reset travel from index
        /// 7; SetDbFunction writes the same pair.
        /// </summary>
        public bool GetDbFunction(ref byte pressTravel, ref byte resetTravel)
        {
            byte[] result;
            bool bReturn = QueueOrder(OrderIndex.ORDER_TRIGGER, out result);
            if (bReturn)
            {
                pressTravel = result[6];
                resetTravel = result[7];
            }
            return bReturn;
        }

        public bool SetDbFunction(byte pressTravel, byte resetTravel)
        {
            return SetOrder(OrderIndex.ORDER_TRIGGER, new byte[] { pressTravel, resetTravel });
        }

        #endregion

        #region Keys Parameters

        /// <summary>
        /// Reads per-key travel for up to 15 keys with 4-byte entries (16-bit key, two zero bytes).
        /// Each travel comes from bytes 2 and 3 of reply entry i at index 5 + 4i. Results are
        /// appended, so travels is not cleared first.
        /// </summary>
        public bool GetSingleTrigger(List<short> keys, ref List<short> travels)
        {
            InitCmd(((byte)CommandIndex.CMD_SINGLE));
            _package.Data = new byte[keys.Count * 4];
            int j = 0;
            for (int i = 0; i < keys.Count; i++)
            {
                _package.Data[j] = (byte)(keys[i] & 0x00ff);
                _package.Data[j + 1] = (byte)((keys[i] >> 8) & 0x00ff);
                _package.Data[j + 2] = 0x00;
                _package.Data[j + 3] = 0x00;
                j = j + 4;
            }

            _package.Len = (byte)(keys.Count * 4);
            _package.CheckSum = GetCheckSum(_package);

            byte[] report = _package.ComboReportData();

            var result = CmdProcess(ref report, REPORT_SIZE);
            if (result)
            {
                j = 5;
                for (int i = 0; i < keys.Count; i++)
                {
                    travels.Add((short)(report[j + 2] | (report[j + 3] << 8)));           // (the last two bytes): single key manual travel.
                    j = j + 4;
                }
            }
            return result;
        }

        /// <summary>
        /// Writes 16-bit key and travel pairs, 4 bytes per key, low byte first; travels needs as
        /// many items as keys, and at most 15 keys fit.
        /// </summary>
        public bool SetSingleTrigger(List<short> keys, List<short> travels)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_SINGLE));

            _package.Data = new byte[keys.Count * 4];
            int j = 0;
            for (int i = 0; i < keys.Count; i++)
            {
                _package.Data[j] = (byte)(keys[i] & 0x00ff);
                _package.Data[j + 1] = (byte)((keys[i] >> 8) & 0x00ff);
                _package.Data[j + 2] = (byte)(travels[i] & 0x00ff);
                _package.Data[j + 3] = (byte)((travels[i] >> 8) & 0x00ff);
                j = j + 4;
            }

            _package.Len = (byte)(keys.Count * 4);
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            return CmdProcess(ref report, REPORT_SIZE);
        }

        /// <summary>
        /// Same entry layout with one travel value for every key and 8-bit key ids.
        /// </summary>
        public bool SetSingleTrigger(List<byte> keys, short travels)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_SINGLE));

            _package.Data = new byte[keys.Count * 4];
            int j = 0;
            for (int i = 0; i < keys.Count; i++)
            {
                _package.Data[j] = (byte)(keys[i] & 0x00ff);        // Key is LSB, IC need MSB=0, no problem.
                _package.Data[j + 1] = 0x00;
                _package.Data[j + 2] = (byte)(travels & 0x00ff);
                _package.Data[j + 3] = (byte)((travels >> 8) & 0x00ff);
                j = j + 4;
            }

            _package.Len = (byte)(keys.Count * 4);
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            return CmdProcess(ref report, REPORT_SIZE);
        }

        /// <summary>
        /// Reads RT values; command byte 30 equals CMD_RT (0x1E) in read form. Entries are 5 bytes,
        /// and each value is 24 bits from entry bytes 2–4; for example, 0x10, 0x27, 0x00 gives
        /// 0x002710 = 10000. At most 12 keys fit, and results are appended to travels.
        /// </summary>
        public bool GetRtFunction(List<short> keys, ref List<int> travels)
        {
            InitCmd(30);
            _package.Data = new byte[keys.Count * 5];
            int j = 0;
            for (int i = 0; i < keys.Count; i++)
            {
                _package.Data[j] = (byte)(keys[i] & 0x00ff);
                _package.Data[j + 1] = (byte)((keys[i] >> 8) & 0x00ff);
                _package.Data[j + 2] = 0x00;
                _package.Data[j + 3] = 0x00;
                _package.Data[j + 4] = 0x00;
                j = j + 5;
            }

            _package.Len = (byte)(keys.Count * 5);
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            var result = CmdProcess(ref report, REPORT_SIZE);
            if (result)
            {
                j = 5;
                for (int i = 0; i < keys.Count; i++)
                {
                    int buff = report[j + 2] | (report[j + 3] << 8) | (report[j + 4] << 16);
                    travels.Add(buff);
                    j = j + 5;
                }
            }
            return result;
        }

        /// <summary>
        /// Reads DT travel with 4-byte entries, taking each value from entry bytes 2 and 3 and
        /// appending it to travels.
        /// </summary>
        public bool GetDtFunction(List<short> keys, ref List<short> travels)
        {
            InitCmd(((byte)CommandIndex.CMD_DT));
            _package.Data = new byte[keys.Count * 4];
            int j = 0;
            for (int i = 0; i < keys.Count; i++)
            {
                _package.Data[j] = (byte)(keys[i] & 0x00ff);
                _package.Data[j + 1] = (byte)((keys[i] >> 8) & 0x00ff);
                _package.Data[j + 2] = 0x00;
                _package.Data[j + 3] = 0x00;
                j = j + 4;
            }

            _package.Len = (byte)(keys.Count * 4);
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            var result = CmdProcess(ref report, REPORT_SIZE);
            if (result)
            {
                j = 5;
                for (int i = 0; i < keys.Count; i++)
                {
                    short buff = (short)(report[j + 2] | report[j + 3] << 8);
                    travels.Add(buff);
                    j = j + 4;
                }
            }
            return result;
        }

        /// <summary>
        /// Writes a 24-bit value per key from the low three bytes of travels[i]; bits above 23 are
        /// dropped. At most 12 keys fit per call.
        /// </summary>
        public bool SetRtFunction(List<byte> keys, List<int> travels)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_RT));
            _package.Data = new byte[keys.Count * 5];
            int j = 0;
            for (int i = 0; i < keys.Count; i++)
            {
                _package.Data[j] = keys[i];                                 // Key is LSB, IC need MSB=0, no problem.
                _package.Data[j + 1] = 0;
                _package.Data[j + 2] = (byte)(travels[i] & 0x00ff);
                _package.Data[j + 3] = (byte)((travels[i] >> 8) & 0x00ff);
                _package.Data[j + 4] = (byte)((travels[i] >> 16) & 0x00ff);
                j = j + 5;
            }

            _package.Len = (byte)(keys.Count * 5);
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            return CmdProcess(ref report, REPORT_SIZE);
        }

        /// <summary>
        /// Same as the list form, with one shared 24-bit value for every key.
        /// </summary>
        public bool SetRtFunction(List<byte> keys, int travels)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_RT));
            _package.Data = new byte[keys.Count * 5];
            int j = 0;
            for (int i = 0; i < keys.Count; i++)
            {
                _package.Data[j] = keys[i];                                 // Key is LSB, IC need MSB=0, no problem.
                _package.Data[j + 1] = 0;
                _package.Data[j + 2] = (byte)(travels & 0x00ff);
                _package.Data[j + 3] = (byte)((travels >> 8) & 0x00ff);
                _package.Data[j + 4] = (byte)((travels >> 16) & 0x00ff);
                j = j + 5;
            }

            _package.Len = (byte)(keys.Count * 5);
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            return CmdProcess(ref report, REPORT_SIZE);
        }
        /// <summary>
        /// Writes one 16-bit DT value for every key with 8-bit ids; at most 15 keys fit.
        /// </summary>
        public bool SetDtFunction(List<byte> keys, short travels)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_DT));

            _package.Data = new byte[keys.Count * 4];
            int j = 0;
            for (int i = 0; i < keys.Count; i++)
            {
                _package.Data[j] = keys[i];
                _package.Data[j + 1] = 0;
                _package.Data[j + 2] = (byte)(travels & 0x00ff);
                _package.Data[j + 3] = (byte)((travels >> 8) & 0x00ff);
                j = j + 4;
            }
            _package.Len = (byte)(keys.Count * 4);

            _package.CheckSum = GetCheckSum(_package);
            var report = _package.ComboReportData();

            return CmdProcess(ref report, REPORT_SIZE);
        }

        /// <summary>
        /// Per-key DT values with 16-bit key ids, 4 bytes per key.
        /// </summary>
        public bool SetDtFunctionMulti(List<short> keys, List<short> travels)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_DT));

            _package.Data = new byte[keys.Count * 4];
            int j = 0;
            for (int i = 0; i < keys.Count; i++)
            {
                _package.Data[j] = (byte)(keys[i] & 0x00ff);
                _package.Data[j + 1] = (byte)(keys[i] >> 8 & 0x00ff);
                _package.Data[j + 2] = (byte)(travels[i] & 0x00ff);
                _package.Data[j + 3] = (byte)((travels[i] >> 8) & 0x00ff);
                j = j + 4;
            }
            _package.Len = (byte)(keys.Count * 4);

            _package.CheckSum = GetCheckSum(_package);
            var report = _package.ComboReportData();

            return CmdProcess(ref report, REPORT_SIZE);
        }

        /// <summary>
        /// Per-key 24-bit RT values with 16-bit key ids, 5 bytes per key.
        /// </summary>
        public bool SetRtFunctionMulti(List<short> keys, List<int> travels)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_RT));
            _package.Data = new byte[keys.Count * 5];
            int j = 0;
            for (int i = 0; i < keys.Count; i++)
            {
                _package.Data[j] = (byte)(keys[i] & 0x00ff);                                 // Key is LSB, IC need MSB=0, no problem.
                _package.Data[j + 1] = (byte)(keys[i] >> 8 & 0x00ff);
                _package.Data[j + 2] = (byte)(travels[i] & 0x00ff);
                _package.Data[j + 3] = (byte)((travels[i] >> 8) & 0x00ff);
                _package.Data[j + 4] = (byte)((travels[i] >> 16) & 0x00ff);
                j = j + 5;
            }

            _package.Len = (byte)(keys.Count * 5);
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            return CmdProcess(ref report, REPORT_SIZE);
        }

        /// <summary>
        /// Sends CMD_NORMAL with only the 16-bit key ids, 2 bytes each, so up to 30 keys fit in one
        /// report.
        /// </summary>
        public bool SetSingleGlobalTrigger(List<short> keys)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_NORMAL));

            _package.Data = new byte[keys.Count * 2];
            int j = 0;
            for (int i = 0; i < keys.Count; i++)
            {
                _package.Data[j] = (byte)(keys[i] & 0x00ff);  // new key is LSB
                _package.Data[j + 1] = (byte)(keys[i] >> 8 & 0x00ff);
                    j = j + 2;
            }

            _package.Len = (byte)(keys.Count * 2);
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            return CmdProcess(ref report, REPORT_SIZE);
        }

        /// <summary>
        /// Reads single-trigger travel for any number of keys in chunks of 15, appending results in
        /// key order. count is reduced before each chunk: for 20 keys it becomes 5, so 15 keys are
        /// read, then −10, so the last −10 + 15 = 5 keys are read and the loop ends. An empty list
        /// still sends one request with no keys.
        /// </summary>
        public void GetSingleTrggerKeysParam(List<short> keys, ref List<short> travels)
        {
            travels = new List<short>();
            var count = keys.Count;
            var offset = 0;
            do
            {
                List<short> _keys = new List<short>();
                count -= MAX_SINGLE_KEY;
                if (count <= 0)
                {
                    for (int i = 0; i < count + MAX_SINGLE_KEY; i++)
                    {
                        _keys.Add(keys[offset + i]);
                    }
                }
                else
                {
                    for (int i = 0; i < MAX_SINGLE_KEY; i++)
                    {
                        _keys.Add(keys[offset + i]);
                    }
                }
                List<short> _travels = new List<short>();
                GetSingleTrigger(_keys, ref _travels);

                foreach (var m in _travels)
                {
                    travels.Add(m);
                }
                offset += MAX_SINGLE_KEY;
            }
            while (count > 0);
        }

        /// <summary>
        /// Same chunking as GetSingleTrggerKeysParam with chunks of 12 for RT values; 25 keys are
        /// read as 12, 12 and 1.
        /// </summary>
        public void GetRtKeysParam(List<short> keys, ref List<int> travels)
        {
            travels = new List<int>();
            var count = keys.Count;
            var offset = 0;
            do
            {
                List<short> _keys = new List<short>();
                count -= MAX_RT_KEY;
                if (count <= 0)
                {
                    for (int i = 0; i < count + MAX_RT_KEY; i++)
                    {
                        _keys.Add(keys[offset + i]);
                    }
                }
                else
                {
                    for (int i = 0; i < MAX_RT_KEY; i++)
                    {
                        _keys.Add(keys[offset + i]);
                    }
                }
                List<int> _travels = new List<int>();
                GetRtFunction(_keys, ref _travels);

                foreach (var m in _travels)
                {
                    travels.Add(m);
                }
                offset += MAX_RT_KEY;
            }
            while (count > 0);
        }

        /// <summary>
        /// Same chunking with chunks of 15 for DT travel.
        /// </summary>
        public void GetDtKeysParam(List<short> keys, ref List<short> travels)
        {
            travels = new List<short>();
            var count = keys.Count;
            var offset = 0;
            do
            {
                List<short> _keys = new List<short>();
                count -= MAX_DT_KEY;
                if (count <= 0)
                {
                    for (int i = 0; i < count + MAX_DT_KEY; i++)
                    {
                        _keys.Add(keys[offset + i]);
                    }
                }
                else
                {
                    for (int i = 0; i < MAX_DT_KEY; i++)
                    {
                        _keys.Add(keys[offset + i]);
                    }
                }
                List<short> _travels = new List<short>();
                GetDtFunction(_keys, ref _travels);

                foreach (var m in _travels)
                {
                    travels.Add(m);
                }
                offset += MAX_DT_KEY;
            }
            while (count > 0);
        }

        /// <summary>
        /// Reads DKS settings in chunks of 4 keys (4 × 15 = 60 bytes) and turns each 15-byte entry
        /// into a HyKeyParam. The key id is at byte 0, the four DKS keys at bytes 2, 4, 6 and 8,
        /// the trigger conditions at bytes 10–13 and the sensitivity at byte 14. A failed chunk
        /// stops the loop and keeps the entries already added.
        /// </summary>
        public void GetDKSKeysParam(List<byte> keys, List<HyKeyParam> hyKeyParams)
        {
            if (hyKeyParams == null)
            {
                hyKeyParams = new List<HyKeyParam>();
            }
            else
            {
                // The caller's list is cleared and refilled in place, which is how the results
                // reach the caller.
                hyKeyParams.Clear();
            }
            var count = keys.Count;
            var offset = 0;
            do
            {
                List<byte> _keys = new List<byte>();
                count -= MAX_DKS_KEY;
                if (count <= 0)
                {
                    for (int i = 0; i < count + MAX_DKS_KEY; i++)
                    {
                        _keys.Add(keys[offset + i]);
                    }
                }
                else
                {
                    for (int i = 0; i < MAX_DKS_KEY; i++)
                    {
                        _keys.Add(keys[offset + i]);
                    }
                }
                byte[] _travel;
                if (!GetTdksFunction(_keys, out _travel))
                {
                    break;
                }

                for (int i = 0; i < _travel.Length; i++)
                {
                    // Every 15th byte starts a new entry, so i steps from entry to entry and the
                    // fields are read relative to it.
                    if (i % 15 == 0)
                    {
                        HyKeyParam keyParam = new HyKeyParam();
                        keyParam.KeyId = _travel[i];
                        keyParam.DKS_Key1 = _travel[i + 2];
                        keyParam.DKS_Key2 = _travel[i + 4];
                        keyParam.DKS_Key3 = _travel[i + 6];
                        keyParam.DKS_Key4 = _travel[i + 8];
                        keyParam.TriggerCondition1 = _travel[i + 10];
                        keyParam.TriggerCondition2 = _travel[i + 11];
                        // MAX_RT_KEY is 12, so this reads entry byte 12, between conditions 2 and
                        // 4.
                        keyParam.TriggerCondition3 = _travel[i + MAX_RT_KEY];
                        keyParam.TriggerCondition4 = _travel[i + 13];
                        keyParam.Sensitivity_DKS = _travel[i + 14];

                        hyKeyParams.Add(keyParam);
                    }
                }


                offset += MAX_DKS_KEY;
            }
            while (count > 0);
        }

        #endregion

        #region Macro
        /// <summary>
        /// Assigns a macro to a key: key at bytes 0–1, macro address at 2–3 and length at 4–5, each
        /// low byte first.
        /// </summary>
        public bool SetKeyMacro(short key, short len, short address)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_MACRO));

            _package.Data = new byte[6];

            _package.Data[0] = (byte)(key & 0xff);                  // KeyMatrix Low
            _package.Data[1] = (byte)((key >> 8) & 0xff);           // KeyMatrix high
            _package.Data[4] = (byte)(len & 0xff);                  // new len Low  
            _package.Data[5] = (byte)((len >> 8) & 0xff);           // new len High

            _package.Data[2] = (byte)(address & 0xff);              // new add Low
            _package.Data[3] = (byte)((address >> 8) & 0xff);       // new add High

            _package.Len = 0x06;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            return CmdProcess(ref report, REPORT_SIZE);
        }

        /// <summary>
        /// Len is 2, so only the key bytes are sent. The reply gives the address at indexes 7–8 and
        /// the length at 9–10, low byte first.
        /// </summary>
        public bool GetKeyMacro(short key, ref short len, ref short address)
        {
            InitCmd(((byte)CommandIndex.CMD_MACRO));

            _package.Data = new byte[6];

            _package.Data[0] = (byte)(key & 0xff);
            _package.Data[1] = (byte)((key >> 8) & 0xff);

            _package.Len = 2;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            var result = CmdProcess(ref report, REPORT_SIZE);
            if (result)
            {
                address = (short)(report[4 + 3] | (report[4 + 4] << 8));
                len = (short)(report[4 + 5] | (report[4 + 6] << 8));
            }
            return result;
        }
        #endregion

        #region Competitive Mode
        /// <summary>
        /// ORDER_QUICK_MODE query: the flag is on when the low four bits of reply index 6 are
        /// nonzero, so 0x01 gives true and 0x10 gives false.
        /// </summary>
        public bool GetCompetitiveFlag(ref bool open)
        {
            byte[] result;
            bool bReturn = QueueOrder(OrderIndex.ORDER_QUICK_MODE, out result);
            if (bReturn)
            {
                open = ((result[6] & 0x00F) != 0x00) ? true : false;
            }
            return bReturn;
        }

        /// <summary>
        /// Sends 0x01 for on and 0x00 for off.
        /// </summary>
        public bool SetCompetitiveFlag(bool open)
        {
            return SetOrder(OrderIndex.ORDER_QUICK_MODE, (byte)(open ? 0x01 : 0x00));
        }

        #endregion

        #region Report Rate

        /// <summary>
        /// Sends ORDER_REPORT_RATE with the rate id as its one parameter byte.
        /// </summary>
        public bool SetReportRate(byte rateId)
        {
            return SetOrder(OrderIndex.ORDER_REPORT_RATE, rateId);
        }

        /// <summary>
        /// The rate id comes from the ORDER_REPORT_RATE query at reply index 6.
        /// </summary>
        public bool GetReportRate(ref byte rateId)
        {
            byte[] result;
            bool bReturn = QueueOrder(OrderIndex.ORDER_REPORT_RATE, out result);
            if (bReturn)
            {
                rateId = result[6];
            }
            return bReturn;
        }

        #endregion

        #region Firmware Version

        /// <summary>
        /// Reads three version bytes from reply indexes 6–8 of the ORDER_QUERY_VERSION_HEX query;
        /// ver needs at least three elements.
        /// </summary>
        public bool QueryFirmwareVersion(ref byte[] ver)
        {
            byte[] result;
            bool bReturn = QueueOrder(OrderIndex.ORDER_QUERY_VERSION_HEX, out result);
            if (bReturn)
            {
                ver[0] = result[6];
                ver[1] = result[7];
                ver[2] = result[8];
            }
            return bReturn;
        }
        #endregion

        #region Serial Number
        /// <summary>
        /// Decodes 16 bytes from reply index 6 as UTF-8; any NUL padding stays in the string as
        /// '\0' characters.
        /// </summary>
        public bool QuerySN(ref string SN)
        {
            byte[] result;
            bool bReturn = QueueOrder(OrderIndex.ORDER_QUERY_SN, out result);
            if (bReturn)
            {
                var tmp = new byte[16];
                Array.Copy(result, 6, tmp, 0, 16);
                SN = System.Text.Encoding.UTF8.GetString(tmp);
            }
            return bReturn;
        }
        #endregion

        #region Switch Profile
        /// <summary>
        /// SwitchProfile and SetProfileId send the same ORDER_PROFILE_TAB write with the profile
        /// id.
        /// </summary>
        public bool SwitchProfile(byte profileId)
        {
            return SetOrder(OrderIndex.ORDER_PROFILE_TAB, profileId);
        }

        /// <summary>
        /// The profile id comes from the ORDER_PROFILE_TAB query at reply index 6.
        /// </summary>
        public bool GetProfileId(ref byte profileId)
        {
            byte[] result;
            bool bReturn = QueueOrder(OrderIndex.ORDER_PROFILE_TAB, out result);
            if (bReturn)
            {
                profileId = result[6];
            }
            return bReturn;
        }

        public bool SetProfileId(byte profileId)
        {
            return SetOrder(OrderIndex.ORDER_PROFILE_TAB, profileId);
        }

        #endregion

        #region ST KEYS
        /// <summary>
        /// Sets a key's ST mode with CMD_QUICK: key id, a zero byte left from the new array, then
        /// mode.
        /// </summary>
        public bool SetKeyST(byte key, byte mode)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_QUICK));

            _package.Data = new byte[3];
            _package.Data[0] = key;
            _package.Data[2] = mode;
            _package.Len = 3;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            return CmdProcess(ref report, REPORT_SIZE);
        }

        /// <summary>
        /// Reads the ST mode for a key from reply index 7.
        /// </summary>
        public bool GetKeyST(byte key, ref byte mode)
        {
            InitCmd(((byte)CommandIndex.CMD_QUICK));

            _package.Data = new byte[3];
            _package.Data[0] = key;
            _package.Data[1] = 0;
            _package.Data[2] = 0;
            _package.Len = 3;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            var result = CmdProcess(ref report, REPORT_SIZE);
            if (result)
            {
                mode = report[7];
            }
            return result;
        }

        /// <summary>
        /// 16-bit key form, with the key split low byte then high byte before mode.
        /// </summary>
        public bool SetKeyST(short key, byte mode)
        {
            InitCmd(CmdWrite((byte)CommandIndex.CMD_QUICK));

            _package.Data = new byte[3];
            _package.Data[0] = (byte)(key & 0xff);              // 2-Bytes Cover
            _package.Data[1] = (byte)(key >> 8 & 0xff);
            _package.Data[2] = mode;
            _package.Len = 3;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            return CmdProcess(ref report, REPORT_SIZE);
        }

        /// <summary>
        /// 16-bit key form of the ST read, again taking the mode from reply index 7.
        /// </summary>
        public bool GetKeyST(short key, ref byte mode)
        {
            InitCmd(((byte)CommandIndex.CMD_QUICK));

            _package.Data = new byte[3];
            _package.Data[0] = (byte)(key & 0xff);
            _package.Data[1] = (byte)(key >> 8 & 0xff);
            _package.Data[2] = 0;
            _package.Len = 3;
            _package.CheckSum = GetCheckSum(_package);

            var report = _package.ComboReportData();

            var result = CmdProcess(ref report, REPORT_SIZE);
            if (result)
            {
                mode = report[7];
            }
            return result;
        }
        #endregion


        /// <summary>
        /// Sends ORDER_RELOAD with no parameter.
        /// </summary>
        public bool ReloadProfile()
        {
            return SetOrder(OrderIndex.ORDER_RELOAD);
        }
        /// <summary>
        /// Sends ORDER_RATE_TEST followed by the three fixed bytes in buffer.
        /// </summary>
        public bool SetRateTest()
        {
            byte[] buffer = new byte[] { 1, 232, 3 };
            return SetOrder(OrderIndex.ORDER_RATE_TEST, buffer);
        }
        /// <summary>
        /// The mode comes from the ORDER_QS_SWICTH query at reply index 6.
        /// </summary>
        public bool QueryToggleMode(ref byte mode)
        {
            byte[] result;
            bool bret = QueueOrder(OrderIndex.ORDER_QS_SWICTH, out result);
            if (bret)
            {
                mode = result[6];
            }
            return bret;
        }
    }
}
