/*
 * Drives one family of HID keyboards and mice that share a protocol, through a HyUsbHidDeviceOHID
 * handle. On construction with a device object it queries the serial number and firmware version,
 * and CreateDataDirectory succeeds only once that serial number is known. GetProfiles reads the
 * profiles saved on disk, compares them with the profile held in each device slot, writes the disk
 * copy back whenever the two differ, and then rebuilds the observable profile lists used by the
 * UI. SaveMacros packs the macro files into device memory back to back and records where each one
 * went in _finalMacros, which every macro address and id lookup reads. Subclasses supply the
 * layout, profile reading, key encoding and capability flags through virtual members that do
 * nothing here.
 */
using System;
using KeyboardDriver;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Media;
using ToolLibrary;
using System.Text.RegularExpressions;

namespace BelteTor
{
    /// <summary>
    /// Base for concrete models: most hooks return false, 0 or an empty list, so profile syncing
    /// and key writes do nothing until a subclass overrides GetMemorryProfile,
    /// SetAllConfigByProfile, ReadLayoutInfo and KeyDataToKeyCode.
    /// </summary>
    public class HyOHIDDeviceBase : DeviceBase
    {
        /// <summary>
        /// Sets the length of the three per-key arrays below; a setter can swap in an array of
        /// another length.
        /// </summary>
        protected const int MAX_KEY = 256;
        protected const int MAX_PARAM_COUNT = 4;
        protected const int MAX_REGION = 256;
        /// <summary>
        /// Upper bound on attempts in GetOHIDDeviceMode and QueryOHIDDeviceMode, with a 50 ms wait
        /// after a failed attempt.
        /// </summary>
        protected const int RETRY_TIME = 5;

        private const int INFO_ID_LAYOUT = 1;
        private const int INFO_ID_TYPE = 2;
        private const int INFO_ID_INDEX = 3;
        private const int INFO_ID_FW_SIZE = 5;
        private const int INFO_ID_RUN_MODE = 6;
        private const int INFO_ID_SN = 7;
        private const int INFO_ID_FW_VER = 25;
        private const int INFO_ID_TIME = 43;
        private const int INFO_SIZE = 17;

        public const int MAX_READ_LEN = 12;

        /// <summary>
        /// Set only by Initialize; while false, CreateDataDirectory builds no folders and returns
        /// false.
        /// </summary>
        private bool _isSNReady;
        /// <summary>
        /// Filled by an as-cast in Initialize, so it is null for the two shorter constructors or
        /// when the device object is of another type; some methods test for null and others call it
        /// directly.
        /// </summary>
        public UsbHidDevice.HyUsbHidDeviceOHID HidDevice;
        public HyOHIDTravelProfile HyTravelProfileParam;
        public List<HyKeyParam> HyKeyParams;
        private OHIDDeviceMode _deviceMode;

        private UInt32 m_KeyButtonCount;
        public UInt32 KeyButtonCount
        {
            get { return m_KeyButtonCount; }
            set { m_KeyButtonCount = value; }
        }
        private Int16[] m_KeyButtonIdList = new Int16[MAX_KEY];
        public Int16[] KeyButtonIdList
        {
            get { return m_KeyButtonIdList; }
            set { m_KeyButtonIdList = value; }
        }

        private bool[] m_KeyFnState = new bool[MAX_KEY];
        public bool[] KeyFnState
        {
            get { return m_KeyFnState; }
            set { m_KeyFnState = value; }
        }

        private bool[] m_IsPressed = new bool[MAX_KEY];
        public bool[] IsPressed
        {
            get { return m_IsPressed; }
            set { m_IsPressed = value; }
        }

        public override string FwUpdateTool
        {
            get { return "LANBERIO_Device_FirmwareUpdater_OHID.exe"; }
        }

        /// <summary>
        /// Function codes have three parts: 0xF in the top nibble (HID_UT_ID_FK), a group id in
        /// bits 8 to 11, and the code in the low byte. HID_FK_ID_FN is group 0, SYS is 0x100, RGB
        /// is 0x200 and MODE is 0x300.
        /// </summary>
        protected static int HID_FK_ID_FN = 0;
        protected static int HID_FK_ID_SYS = 1 << 8;
        protected static int HID_FK_ID_RGB = 1 << 9;
        protected static int HID_FK_ID_MODE = 3 << 8;

        /// <summary>
        /// Evaluates to 0xF000, the prefix that HID_FK_CODE ORs into every function code.
        /// </summary>
        protected static int HID_UT_ID_FK = (0xF << 12);

                //function id
        //fn
        protected static int HID_FK_FN0 { get { return HID_FK_CODE(HID_FK_ID_FN, 0); } }
        /// <summary>
        /// With group 0 the code is just the prefix plus the index: FN0 is 0xF000, FN1 is 0xF001
        /// and FN2 is 0xF002.
        /// </summary>
        protected static int HID_FK_FN1 { get { return HID_FK_CODE(HID_FK_ID_FN, 1); } }
        protected static int HID_FK_FN2 { get { return HID_FK_CODE(HID_FK_ID_FN, 2); } }

        //system helper function 
        protected static int HID_FK_SYS_FACTORY { get { return HID_FK_CODE(HID_FK_ID_SYS, 0); } }
        /// <summary>
        /// SYS group codes start at 0xF100, so HID_FK_SYS_WIN is 0xF101.
        /// </summary>
        protected static int HID_FK_SYS_WIN { get { return HID_FK_CODE(HID_FK_ID_SYS, 1); } }
        protected static int HID_FK_SYS_UNLOCKWIN { get { return HID_FK_CODE(HID_FK_ID_SYS, 2); } }

        //模式切换
        protected static int HID_FK_FACTORY { get { return HID_FK_CODE(HID_FK_ID_MODE, 0); } }
        /// <summary>
        /// Each mode entry takes the group id written in its own line, so mode entries built from
        /// HID_FK_ID_SYS land at 0xF1xx and those built from HID_FK_ID_MODE at 0xF3xx; for example
        /// MODE_USB is 0xF106 and MODE_BLE is 0xF302.
        /// </summary>
        protected static int HID_FK_MODE_USB { get { return HID_FK_CODE(HID_FK_ID_SYS, 6); } }
        protected static int HID_FK_MODE_BLE { get { return HID_FK_CODE(HID_FK_ID_MODE, 2); } }
        protected static int HID_FK_MODE_RF { get { return HID_FK_CODE(HID_FK_ID_MODE, 3); } }
        protected static int HID_FK_MODE_PAIR_RF { get { return HID_FK_CODE(HID_FK_ID_SYS, 7); } }
        protected static int HID_FK_MODE_PAIR_BLE1 { get { return HID_FK_CODE(HID_FK_ID_SYS, 8); } }
        protected static int HID_FK_MODE_PAIR_BLE2 { get { return HID_FK_CODE(HID_FK_ID_SYS, 9); } }
        protected static int HID_FK_MODE_PAIR_BLE3 { get { return HID_FK_CODE(HID_FK_ID_SYS, 10); } }
        protected static int HID_FK_MODE_PAIR_BLE4 { get { return HID_FK_CODE(HID_FK_ID_SYS, 11); } }

        /// <summary>
        /// The numbers in this run are not consecutive (13 to 21, then 24), so each code has to be
        /// read from its own line.
        /// </summary>
        protected static int HID_FK_WIN_C_ALT { get { return HID_FK_CODE(HID_FK_ID_SYS, 13); } }
        protected static int HID_FK_BATT_QUERY { get { return HID_FK_CODE(HID_FK_ID_SYS, 14); } }
        protected static int HID_FK_RATE_CHANGE { get { return HID_FK_CODE(HID_FK_ID_SYS, 15); } }
        protected static int HID_FK_PARAM_1 { get { return HID_FK_CODE(HID_FK_ID_SYS, 16); } }
        protected static int HID_FK_PARAM_2 { get { return HID_FK_CODE(HID_FK_ID_SYS, 17); } }
        protected static int HID_FK_PARAM_3 { get { return HID_FK_CODE(HID_FK_ID_SYS, 18); } }
        protected static int HID_FK_PARAM_4 { get { return HID_FK_CODE(HID_FK_ID_SYS, 19); } }
        protected static int HID_FK_RF_TEST { get { return HID_FK_CODE(HID_FK_ID_SYS, 20); } }
        protected static int HID_FK_QUICK_SCAN { get { return HID_FK_CODE(HID_FK_ID_SYS, 21); } }
        protected static int HID_FK_WIN_SHORT { get { return HID_FK_CODE(HID_FK_ID_SYS, 24); } }

        //ST
        protected static int HID_FK_LIGHT_RED { get { return HID_FK_CODE(HID_FK_ID_SYS, 241); } }
        /// <summary>
        /// HID_FK_CODE keeps only the low byte of the code, so 241 to 249 fit, giving LIGHT_RED
        /// 0xF1F1 and GAME_MODE 0xF1F9; a code above 255 would wrap.
        /// </summary>
        protected static int HID_FK_LIGHT_GREEN { get { return HID_FK_CODE(HID_FK_ID_SYS, 242); } }
        protected static int HID_FK_LIGHT_BLUE { get { return HID_FK_CODE(HID_FK_ID_SYS, 243); } }
        protected static int HID_FK_TRAVEL_LOOP { get { return HID_FK_CODE(HID_FK_ID_SYS, 244); } }
        protected static int HID_FK_GAME_MODE { get { return HID_FK_CODE(HID_FK_ID_SYS, 249); } }
        /// <summary>
        /// Unlike its neighbours this one is in the MODE group, which makes it 0xF309.
        /// </summary>
        protected static int HID_FK_LOCK_WIN { get { return HID_FK_CODE(HID_FK_ID_MODE, 9); } }

        //FN_RGB
        protected static int HID_FK_RGB { get { return HID_FK_CODE(HID_FK_ID_RGB, 0); } }
        /// <summary>
        /// RGB group codes are 0xF200 plus the index, so RGB_COLOR is 0xF201 and RGB_LIGHT (index
        /// 15) is 0xF20F.
        /// </summary>
        protected static int HID_FK_RGB_COLOR { get { return HID_FK_CODE(HID_FK_ID_RGB, 1); } }
        protected static int HID_FK_RGB_LIGHTH { get { return HID_FK_CODE(HID_FK_ID_RGB, 2); } }
        protected static int HID_FK_RGB_LIGHTL { get { return HID_FK_CODE(HID_FK_ID_RGB, 3); } }
        protected static int HID_FK_RGB_SPEEDH { get { return HID_FK_CODE(HID_FK_ID_RGB, 4); } }
        protected static int HID_FK_RGB_SPEEDL { get { return HID_FK_CODE(HID_FK_ID_RGB, 5); } }
        protected static int HID_FK_RGB_PREVIEW { get { return HID_FK_CODE(HID_FK_ID_RGB, 6); } }
        protected static int HID_FK_RGB_TURN_ON { get { return HID_FK_CODE(HID_FK_ID_RGB, 7); } }
        protected static int HID_FK_RGB_USER1 { get { return HID_FK_CODE(HID_FK_ID_RGB, 8); } }
        protected static int HID_FK_RGB_USER2 { get { return HID_FK_CODE(HID_FK_ID_RGB, 9); } }
        protected static int HID_FK_RGB_USER3 { get { return HID_FK_CODE(HID_FK_ID_RGB, 10); } }
        protected static int HID_FK_RGB_USER4 { get { return HID_FK_CODE(HID_FK_ID_RGB, 11); } }
        protected static int HID_FK_RGB_USER5 { get { return HID_FK_CODE(HID_FK_ID_RGB, 12); } }
        protected static int HID_FK_RGB_USER_RECORD { get { return HID_FK_CODE(HID_FK_ID_RGB, 13); } }
        protected static int HID_FK_RGB_LIGHT { get { return HID_FK_CODE(HID_FK_ID_RGB, 15); } }
        protected static int HID_FK_RGB_SIDE { get { return HID_FK_CODE(HID_FK_ID_RGB, 16); } }
        protected static int HID_FK_RGB_SIDE_LIGHTH { get { return HID_FK_CODE(HID_FK_ID_RGB, 17); } }
        protected static int HID_FK_RGB_SIDE_LIGHTL { get { return HID_FK_CODE(HID_FK_ID_RGB, 18); } }
        protected static int HID_FK_RGB_SIDE_COLOR { get { return HID_FK_CODE(HID_FK_ID_RGB, 19); } }
        protected static int HID_FK_RGB_ALL_WRITE { get { return HID_FK_CODE(HID_FK_ID_RGB, 20); } }
        protected static int HID_FK_RGB_STRIP_MODE { get { return HID_FK_CODE(HID_FK_ID_RGB, 21); } }

        /// <summary>
        /// Index 31 gives 0xF21F.
        /// </summary>
        protected static int HID_FK_RGB_SUB_COLOR { get { return HID_FK_CODE(HID_FK_ID_RGB, 31); } }

        // MAC Function Define
        protected static int HID_MAC_TASK_CENTER { get { return 671; } }
        /// <summary>
        /// Plain numbers returned as is, without the 0xF000 prefix or any group bits.
        /// </summary>
        protected static int HID_MAC_STARTUP_CONSOLE { get { return 674; } }

        /// <summary>
        /// Mouse codes use 0x6 in the top nibble (0x6000) in place of 0xF, with the button id in
        /// bits 8 to 11.
        /// </summary>
        protected static int HID_UT_ID_MOUSE { get { return (0x6 << 12); } }
        protected static int HID_MOUSE_ID_FREE { get { return 0; } }
        /// <summary>
        /// Button ids shift the button number into bits 8 to 11: BT1L is 0x100 and BT5 is 0x500.
        /// </summary>
        protected static int HID_MOUSE_ID_BT1L { get { return 1 << 8; } }
        protected static int HID_MOUSE_ID_BT2R { get { return 2 << 8; } }
        protected static int HID_MOUSE_ID_BT3M { get { return 3 << 8; } }
        protected static int HID_MOUSE_ID_BT4 { get { return 4 << 8; } }
        protected static int HID_MOUSE_ID_BT5 { get { return 5 << 8; } }
        /// <summary>
        /// The two wheel ids take the top values of the id nibble, 0xE00 and 0xF00.
        /// </summary>
        protected static int HID_MOUSE_ID_WHEELV { get { return 0xE << 8; } }
        protected static int HID_MOUSE_ID_WHEELH { get { return 0xF << 8; } }

        protected static int HID_MOUSE_BT_FREE { get { return HID_MOUSE_CODE(HID_MOUSE_ID_FREE, 0); } }
        /// <summary>
        /// With code 0 a button code is just prefix plus id: HID_MOUSE_BT_LEFT is 0x6100 and
        /// HID_MOUSE_BT_BACK is 0x6500.
        /// </summary>
        public  static int HID_MOUSE_BT_LEFT { get { return HID_MOUSE_CODE(HID_MOUSE_ID_BT1L, 0); } }
        public static int HID_MOUSE_BT_RIGHT { get { return HID_MOUSE_CODE(HID_MOUSE_ID_BT2R, 0); } }
        public static int HID_MOUSE_BT_MIDDLE { get { return HID_MOUSE_CODE(HID_MOUSE_ID_BT3M, 0); } }
        public static int HID_MOUSE_BT_FORWARD { get { return HID_MOUSE_CODE(HID_MOUSE_ID_BT4, 0); } }
        public static int HID_MOUSE_BT_BACK { get { return HID_MOUSE_CODE(HID_MOUSE_ID_BT5, 0); } }
        /// <summary>
        /// The wheel entries put a value in the low byte: ZVR is 0x6000 | 0xE00 | 0x0A = 0x6E0A,
        /// and ZHL is 0x6000 | 0xF00 | 0xF6 = 0x6FF6.
        /// </summary>
        protected static int HID_MOUSE_BT_ZHR { get { return HID_MOUSE_CODE(HID_MOUSE_ID_WHEELH, 10); } }
        protected static int HID_MOUSE_BT_ZHL { get { return HID_MOUSE_CODE(HID_MOUSE_ID_WHEELH, 246); } }
        protected static int HID_MOUSE_BT_ZVR { get { return HID_MOUSE_CODE(HID_MOUSE_ID_WHEELV, 10); } }
        protected static int HID_MOUSE_BT_ZVL { get { return HID_MOUSE_CODE(HID_MOUSE_ID_WHEELV, 246); } }

        /// <summary>
        /// All sixteen bits set, so it does not collide with the group ids used by the shown codes.
        /// </summary>
        public static int HID_INVALID { get { return 0xFFFF;} }

        /// <summary>
        /// Read in Initialize: when true, the toggle mode is queried before the serial number, and
        /// the serial number is skipped if that query yields Esport.
        /// </summary>
        public virtual bool IsSupportQueryMode { get { return false; } }

        private Dictionary<int, int> m_MacroKeys = new Dictionary<int, int>();
        public Dictionary<int, int> MacroKeys
        {
            get { return m_MacroKeys; }
            set { m_MacroKeys = value; }
        }

        public virtual byte LowLevel { get { return 20; } }

        public byte BatteryLevel { get; set; }
        public byte BatteryStatus { get; set; }

        /// <summary>
        /// Capability flags that subclasses override. IsStripLed chooses the V2 side LED mapping in
        /// CheckAndSetLed, and IsSupportMultiProfiles chooses the four-slot path in GetProfiles,
        /// GetProfilesMulti, ResetProfile and CopyProfiles.
        /// </summary>
        public virtual bool IsSupportReport { get { return false; } }
        public virtual bool IsStripLed { get { return false; } }
        public virtual bool IsSupportMultiProfiles { get { return false; } }
        public virtual bool IsSupportSTFunc { get { return false; } }
        public virtual bool IsSupportFBtnEnabled { get { return false; } }
        public virtual bool IsBigKeyBoard { get { return false; } }
        public virtual bool IsRTTriggerV2 { get { return true; } }

        /// <summary>
        /// Plain stored value: the setter only assigns when the value changes and sends nothing to
        /// the device.
        /// </summary>
        public OHIDDeviceMode DeviceMode
        {
            get { return _deviceMode; }
            set
            {
                if (value != _deviceMode)
                {
                    _deviceMode = value;
                }
            }
        }

        /// <summary>
        /// Layout of the macros last written by SaveMacros: id, length, start address and name of
        /// each. Empty until SaveMacros runs, so the lookups return 0, an empty name or false
        /// before that.
        /// </summary>
        protected List<HyFwMarco> _finalMacros = new List<HyFwMarco>();

        /// <summary>
        /// Sets no handle and reads no serial number, so _isSNReady stays false and
        /// CreateDataDirectory returns false for such an instance.
        /// </summary>
        public HyOHIDDeviceBase()
        {
            FwType = FirmwareType.HyOHID;
        }

        public HyOHIDDeviceBase(ushort vid, ushort pid) : base(vid, pid)
        {
            FwType = FirmwareType.HyOHID;
        }

        /// <summary>
        /// This is the only constructor that talks to the device; FwType is set inside Initialize.
        /// </summary>
        public HyOHIDDeviceBase(ushort vid, ushort pid, object deviceObject) : base(vid, pid, deviceObject)
        {
            Initialize(deviceObject);
        }

        /// <summary>
        /// Masks the group to bits 8 to 11 and the code to the low byte, then adds the 0xF000
        /// prefix. Example: HID_FK_CODE(0x200, 6) = 0xF000 | 0x200 | 0x06 = 0xF206 (RGB_PREVIEW).
        /// </summary>
        protected static int HID_FK_CODE(int hidFkId, int code)
        {
            return HID_UT_ID_FK | (hidFkId & 0xF00) | (code & 0xFF);
        }

        /// <summary>
        /// Same packing under the 0x6000 prefix. Example: HID_MOUSE_CODE(0x300, 0) = 0x6300 (middle
        /// button).
        /// </summary>
        protected static int HID_MOUSE_CODE(int hidMouseId, int code)
        {
            return HID_UT_ID_MOUSE | (hidMouseId & 0xF00) | (code & 0xFF);
        }

        /// <summary>
        /// Reads the identity of the device. The serial number decides whether data folders can be
        /// created, and the firmware version is read only when the serial number was obtained.
        /// </summary>
        private void Initialize(object deviceObject)
        {
            FwType = FirmwareType.HyOHID;
            HidDevice = deviceObject as UsbHidDevice.HyUsbHidDeviceOHID;
            string serialNumber = "";
            // QueryOHIDDeviceMode also reports Esport when every retry fails, so in that case the
            // serial number is not queried either and _isSNReady stays false.
            if (IsSupportQueryMode)
            {
                if (QueryOHIDDeviceMode() != OHIDDeviceMode.Esport)
                {
                    _isSNReady = HidDevice.QuerySN(ref serialNumber);
                }
            }
            else
            {
                _isSNReady = HidDevice.QuerySN(ref serialNumber);
            }

            if (_isSNReady)
            {
                SerialNumber = serialNumber;
                // A serial number made of anything but ASCII letters and digits, including an
                // empty one, since the pattern needs at least one character, is replaced by VID
                // and PID as four hex digits each; VID 0x1234 and PID 0xABCD give "1234ABCD".
                if (!Regex.IsMatch(SerialNumber, "^[A-Za-z0-9]+$"))
                {
                    SerialNumber = string.Format("{0:X4}{1:X4}", HidDevice.Vid, HidDevice.Pid);
                }
                byte[] version = new byte[3];
                if (HidDevice.QueryFirmwareVersion(ref version))
                {
                    // The three bytes are packed most significant first: {1, 2, 3} gives 0x010203.
                    // If the query fails, FwVersion keeps its previous value.
                    FwVersion = version[0] << 16 | version[1] << 8 | version[2];
                }
            }
            else
            {
                DebugString(string.Format("XXXXXXXXX Get SN Fail!!! Device={0}", this));
            }
        }

        /// <summary>
        /// Builds the per-device folder tree under homeDirectory and opens config.dat. It returns
        /// the serial number state whether or not a handle exists, and touches no folder when
        /// either check fails.
        /// </summary>
        public override bool CreateDataDirectory(string homeDirectory)
        {
            if (HidDevice != null && _isSNReady)
            {
                string folderName;
                // Same VID and PID fallback as in Initialize, for a serial number emptied after
                // construction.
                if (SerialNumber.CompareTo("") != 0)
                {
                    // The folder name is the serial number followed by the PID in four hex digits:
                    // serial "AB12" with PID 0x00FE gives "AB1200FE".
                    folderName = string.Format("{0}{1:X4}", SerialNumber, Pid);
                }
                else
                {
                    SerialNumber = string.Format("{0:X4}{1:X4}", HidDevice.Vid, HidDevice.Pid);
                    folderName = string.Format("{0}{1:X4}", SerialNumber, Pid);
                }

                dataDirectory = homeDirectory + "\\" + folderName;
                if (!Directory.Exists(dataDirectory))
                {
                    Directory.CreateDirectory(dataDirectory);
                }
                profileDirectory = dataDirectory + "\\Profile";
                if (!Directory.Exists(profileDirectory))
                {
                    Directory.CreateDirectory(profileDirectory);
                }
                // The macro folder sits directly under homeDirectory, not under the device folder,
                // so every device shares it.
                macroDirectory = homeDirectory + "\\Macro";
                if (!Directory.Exists(macroDirectory))
                {
                    Directory.CreateDirectory(macroDirectory);
                }
                // The base call runs after the three folders exist. Ini is assigned after it;
                // ProfileSelectedChangedFunc later stores the selected profile id through it.
                base.CreateDataDirectory(homeDirectory);
                configFilePath = dataDirectory + "\\config.dat";
                Ini = new IniOperator(configFilePath);
            }
            return _isSNReady;
        }

        /// <summary>
        /// Base version hands back an empty list. Callers assign the result to HyKeyParams after
        /// every slot change or reset.
        /// </summary>
        public virtual void ReadLayoutInfo(out List<HyKeyParam> hyKeyParams)
        {
            hyKeyParams = new List<HyKeyParam>();
        }

        /// <summary>
        /// Resets and reloads the slot first. Only when the reload succeeds does it refresh the
        /// host side: the current slot id (multi-profile only), a memory save, the layout, the
        /// travel settings and the macros. The result of SetProfileReset is not checked.
        /// </summary>
        public override bool ResetProfile(byte profileId)
        {
            HidDevice.SetProfileReset(profileId);
            bool result = HidDevice.ReloadProfile();
            if (result)
            {
                if (IsSupportMultiProfiles)
                {
                    byte currentId = 0;
                    HidDevice.GetProfileId(ref currentId);
                    sel_profile_id = currentId;
                }
                HidDevice.SaveMemorryConfig();
                ReadLayoutInfo(out HyKeyParams);
                ResetTravel();
                SaveMacros();
            }
            return result;
        }

        /// <summary>
        /// Runs the host-side refresh of ResetProfile without sending any reset or reload command,
        /// and always returns true.
        /// </summary>
        public override bool NoticeResetProfile(byte profileId)
        {
            ReadLayoutInfo(out HyKeyParams);
            ResetTravel();
            SaveMacros();
            return true;
        }

        /// <summary>
        /// No hardware data is read in the base, so this and CopyHardWare return false unless
        /// overridden.
        /// </summary>
        public override bool GetHardWare()
        {
            return false;
        }

        public override bool CopyHardWare(DeviceBase device)
        {
            return GetHardWare();
        }

        public override void CloseDevice()
        {
            // Wireless devices keep their handle open here.
            if (HidDevice != null && !IsWirelessDevice)
            {
                HidDevice.CloseDeviceHandle();
            }
        }

        /// <summary>
        /// Saves before closing, because SaveProfiles sends its save command through the handle
        /// that CloseDevice releases.
        /// </summary>
        public override void Free()
        {
            SaveProfiles();
            CloseDevice();
        }

        /// <summary>
        /// The buffer is always 256 bytes, whatever the device fills; the return value is passed
        /// through from the handle.
        /// </summary>
        public uint GetProfileIdList(out byte[] id_list)
        {
            id_list = new byte[256];
            return HidDevice.GetProfileIdList(ref id_list, 256);
        }

        /// <summary>
        /// Hook with no body in the base.
        /// </summary>
        public virtual void SaveTravelProfileToDevice()
        {
        }

        /// <summary>
        /// Reconciles profiles on disk with those in device memory, with the disk copy winning.
        /// Macros are written first so that _finalMacros is ready for CheckMacroFunction at the
        /// end.
        /// </summary>
        public override bool GetProfiles()
        {
            byte currentId = 0;
            SaveMacros();
            GetHardDiskProfile(out _obscProfiles);
            // This new object is replaced at once by the out parameter of GetTravelProfile, which
            // makes its own default when no file exists.
            HyTravelProfileParam = new HyOHIDTravelProfile();
            GetTravelProfile(out HyTravelProfileParam);
            List<HyKeyParam> keyParams = new List<HyKeyParam>();
            ReadLayoutInfo(out HyKeyParams);
            // Keeps the layout list read before the slot walk; the multi-profile branch puts it
            // back into HyKeyParams once the original slot is selected again.
            keyParams = HyKeyParams;
            bool result;

            // Walks slots 0 to 3, selecting and reloading each and reading it from memory. A disk
            // profile with the same ID that differs is written to the device and backed up. A slot
            // with no disk profile is added to the disk list and backed up.
            if (IsSupportMultiProfiles)
            {
                result = HidDevice.GetProfileId(ref currentId);
                for (int id = 0; id < 4; id++)
                {
                    result = HidDevice.SetProfileId((byte)id);
                    result = HidDevice.ReloadProfile();
                    ProfileBase memProfile;
                    if (GetMemorryProfile(id, out memProfile))
                    {
                        bool found = false;
                        foreach (ProfileBase diskProfile in _obscProfiles)
                        {
                            if (diskProfile.ID == id)
                            {
                                found = true;
                                if (!diskProfile.CompareProfileParam(memProfile))
                                {
                                    result = SetAllConfigByProfile(diskProfile);
                                    BackupHarddiskProfile(id, diskProfile);
                                }
                            }
                        }
                        if (!found)
                        {
                            _obscProfiles.Add(this.Clone<ProfileBase>(memProfile));
                            BackupHarddiskProfile(memProfile.ID, memProfile);
                        }
                    }
                }
                // In this branch the returned result is the result of selecting the original slot
                // again; the results inside the loop are overwritten.
                result = HidDevice.SetProfileId(currentId);
                HidDevice.ReloadProfile();
                // Waits one second after reloading the original slot before the lists are rebuilt.
                TimerEx.Delay(1000);
                HyKeyParams = keyParams;
            }
            else
            {
                // Single-profile devices only compare slot 0. An empty disk list adopts the memory
                // profile, and otherwise the first disk profile wins when they differ. With the
                // base GetMemorryProfile this branch does nothing and returns false.
                ProfileBase memProfile;
                result = GetMemorryProfile(0, out memProfile);
                if (result)
                {
                    if (_obscProfiles.Count == 0)
                    {
                        _obscProfiles.Add(this.Clone<ProfileBase>(memProfile));
                        BackupHarddiskProfile(0, memProfile);
                    }
                    else
                    {
                        ProfileBase diskProfile = _obscProfiles[0];
                        if (!diskProfile.CompareProfileParam(memProfile))
                        {
                            result = SetAllConfigByProfile(diskProfile);
                            BackupHarddiskProfile(0, diskProfile);
                        }
                    }
                }
            }

            ObscProfiles = this.Clone<ObservableCollection<ProfileBase>>(_obscProfiles);
            // ObscProfileBackup is the list that SetFunctionBackup restores buttons from.
            ObscProfileBackup = this.Clone<ObservableCollection<ProfileBase>>(ObscProfiles);
            // In single-profile mode currentId is never read from the device, so the selection
            // starts at 0.
            _sel_profile_id = _proactiveSelProfileId = currentId;
            CheckMacroFunction();

            ObservableCollection<ProfileInfomation> profileInfos = new ObservableCollection<ProfileInfomation>();
            // IDs are renumbered to list position, so ObscProfiles[i].ID equals i;
            // ProfileSelectedChangedFunc indexes ObscProfiles by the selected id and depends on
            // this.
            for (int i = 0; i < ObscProfiles.Count; i++)
            {
                ObscProfiles[i].ID = i;
                ProfileInfomation info = new ProfileInfomation(i, ObscProfiles[i].ProfileId, ObscProfiles[i].Name);
                profileInfos.Add(info);
            }
            ObscProfileInfo = profileInfos;
            return result;
        }

        /// <summary>
        /// Same reconciliation as GetProfiles, with these differences: slots are selected but not
        /// reloaded, disk and memory profiles are matched on ProfileId rather than ID, and after
        /// the walk the layout is read again for the restored slot. There is no one-second wait.
        /// </summary>
        public bool GetProfilesMulti()
        {
            byte currentId = 0;
            SaveMacros();
            GetHardDiskProfile(out _obscProfiles);
            HyTravelProfileParam = new HyOHIDTravelProfile();
            GetTravelProfile(out HyTravelProfileParam);
            ReadLayoutInfo(out HyKeyParams);
            bool result;

            if (IsSupportMultiProfiles)
            {
                result = HidDevice.GetProfileId(ref currentId);
                for (int id = 0; id < 4; id++)
                {
                    result = HidDevice.SetProfileId((byte)id);
                    ProfileBase memProfile;
                    if (GetMemorryProfile(id, out memProfile))
                    {
                        bool found = false;
                        foreach (ProfileBase diskProfile in _obscProfiles)
                        {
                            if (diskProfile.ProfileId == id)
                            {
                                found = true;
                                if (!diskProfile.CompareProfileParam(memProfile))
                                {
                                    result = SetAllConfigByProfile(diskProfile);
                                    BackupHarddiskProfile(id, diskProfile);
                                }
                            }
                        }
                        if (!found)
                        {
                            _obscProfiles.Add(this.Clone<ProfileBase>(memProfile));
                            BackupHarddiskProfile(id, memProfile);
                        }
                    }
                }
                // In the multi-profile branch this is the value returned, as in GetProfiles.
                result = HidDevice.SetProfileId(currentId);
                ReadLayoutInfo(out HyKeyParams);
            }
            else
            {
                ProfileBase memProfile;
                result = GetMemorryProfile(0, out memProfile);
                if (result)
                {
                    if (_obscProfiles.Count == 0)
                    {
                        _obscProfiles.Add(this.Clone<ProfileBase>(memProfile));
                        BackupHarddiskProfile(0, memProfile);
                    }
                    else
                    {
                        ProfileBase diskProfile = _obscProfiles[0];
                        if (!diskProfile.CompareProfileParam(memProfile))
                        {
                            result = SetAllConfigByProfile(diskProfile);
                            BackupHarddiskProfile(0, diskProfile);
                        }
                    }
                }
            }

            ObscProfiles = this.Clone<ObservableCollection<ProfileBase>>(_obscProfiles);
            ObscProfileBackup = this.Clone<ObservableCollection<ProfileBase>>(ObscProfiles);
            _sel_profile_id = _proactiveSelProfileId = currentId;
            CheckMacroFunction();

            ObservableCollection<ProfileInfomation> profileInfos = new ObservableCollection<ProfileInfomation>();
            for (int i = 0; i < ObscProfiles.Count; i++)
            {
                ObscProfiles[i].ID = i;
                ProfileInfomation info = new ProfileInfomation(i, ObscProfiles[i].ProfileId, ObscProfiles[i].Name);
                profileInfos.Add(info);
            }
            ObscProfileInfo = profileInfos;
            return result;
        }

        /// <summary>
        /// Base writes nothing and returns false, so in the single-profile path a differing disk
        /// profile makes GetProfiles return false unless a subclass writes it.
        /// </summary>
        public virtual bool SetAllConfigByProfile(ProfileBase profile)
        {
            return false;
        }

        /// <summary>
        /// Takes the profiles and travel settings of another device of this family. The cast throws
        /// InvalidCastException for any other DeviceBase. Nothing is copied unless this device's
        /// slot 0 can be read from memory.
        /// </summary>
        public override bool CopyProfiles(DeviceBase device)
        {
            HyTravelProfileParam = this.Clone<HyOHIDTravelProfile>(((HyOHIDDeviceBase)device).HyTravelProfileParam);
            ProfileBase memProfile;
            bool result = GetMemorryProfile(0, out memProfile);
            if (result)
            {
                ObscProfiles = this.Clone<ObservableCollection<ProfileBase>>(device.ObscProfiles);
                // The backup is cloned from this device's own _obscProfiles, not from the list
                // just copied in.
                ObscProfileBackup = this.Clone<ObservableCollection<ProfileBase>>(_obscProfiles);
                if (IsSupportMultiProfiles)
                {
                    // The selected slot follows the source device only for multi-profile models;
                    // others are pinned to 0.
                    _sel_profile_id = _proactiveSelProfileId = device.sel_profile_id;
                    DebugEx.DebugString(string.Format("CopyPrfiles selId= {0}", device.sel_profile_id));
                }
                else
                {
                    _sel_profile_id = _proactiveSelProfileId = 0;
                }
                CheckMacroFunction();

                ObservableCollection<ProfileInfomation> profileInfos = new ObservableCollection<ProfileInfomation>();
                for (int i = 0; i < ObscProfiles.Count; i++)
                {
                    ObscProfiles[i].ID = i;
                    ProfileInfomation info = new ProfileInfomation(i, ObscProfiles[i].ProfileId, ObscProfiles[i].Name);
                    profileInfos.Add(info);
                }
                ObscProfileInfo = profileInfos;
            }
            return result;
        }

        /// <summary>
        /// Negative ids are ignored. A real change, meaning a valid old id that differs from the
        /// new one, is stored in config.dat, sent to the device and reloaded, and the new profile's
        /// LEDs are applied; example: 0 to 2 writes "2" under Profile/ID and selects slot 2. The
        /// first selection, with oldSelId -1, only reads the layout and raises the event.
        /// </summary>
        protected override void ProfileSelectedChangedFunc(byte profileId, int selectedId, int oldSelId)
        {
            if (selectedId < 0)
            {
                return;
            }
            // Every selection goes back to Fn layer 0.
            sel_fn_layer = 0;
            if (oldSelId >= 0 && oldSelId != selectedId)
            {
                DebugString(string.Format("ProfileId= {0},selectedId={1},oldSelId={2}", profileId, selectedId, oldSelId));
                Ini.SetValue("Profile", "ID", selectedId.ToString());
                HidDevice.SetProfileId((byte)selectedId);
                HidDevice.ReloadProfile();
                CheckAndSetLed(ObscProfiles[selectedId]);
            }
            ReadLayoutInfo(out HyKeyParams);
            if (ProfileSelectedChanged != null)
            {
                ProfileSelectedChanged(profileId, selectedId, oldSelId);
            }
        }

        /// <summary>
        /// Only three main effects have side codes; any other effect id falls through to 0, the
        /// same code as Side_Off.
        /// </summary>
        public static byte HyOHIDLedEffectConvertToHyOHIDSideLedEffect(byte effectId)
        {
            byte sideEffect = 0;
            switch ((HyOHIDLedEffectIndex)effectId)
            {
                case HyOHIDLedEffectIndex.Static:
                    sideEffect = 1;
                    break;
                case HyOHIDLedEffectIndex.Breathing:
                    sideEffect = 2;
                    break;
                case HyOHIDLedEffectIndex.Side_Off:
                    sideEffect = 0;
                    break;
            }
            return sideEffect;
        }

        /// <summary>
        /// Inverse for side codes 0, 1 and 2 (160, 9 and 11). Any other code gives 0.
        /// </summary>
        public static byte HySideLedEffectConvertToHyLedEffect(byte effectId)
        {
            byte ledEffect = 0;
            switch (effectId)
            {
                case 0:
                    ledEffect = 160;
                    break;
                case 1:
                    ledEffect = 9;
                    break;
                case 2:
                    ledEffect = 11;
                    break;
            }
            return ledEffect;
        }

        /// <summary>
        /// V2 maps twelve effects onto side codes 0 to 11 in order. An unlisted effect also yields
        /// 0, so it cannot be told apart from Static.
        /// </summary>
        public static byte HyOHIDLedEffectConvertToHyOHIDSideLedEffectV2(byte effectId)
        {
            byte sideEffect = 0;
            switch ((HyOHIDLedEffectIndex)effectId)
            {
                case HyOHIDLedEffectIndex.Static:
                    sideEffect = 0;
                    break;
                case HyOHIDLedEffectIndex.Breathing:
                    sideEffect = 1;
                    break;
                case HyOHIDLedEffectIndex.Ripple:
                    sideEffect = 2;
                    break;
                case HyOHIDLedEffectIndex.Wave:
                    sideEffect = 3;
                    break;
                case HyOHIDLedEffectIndex.Raindrop:
                    sideEffect = 4;
                    break;
                case HyOHIDLedEffectIndex.Running:
                    sideEffect = 5;
                    break;
                case HyOHIDLedEffectIndex.Sine:
                    sideEffect = 6;
                    break;
                case HyOHIDLedEffectIndex.Spiral:
                    sideEffect = 7;
                    break;
                case HyOHIDLedEffectIndex.Full:
                    sideEffect = 8;
                    break;
                case HyOHIDLedEffectIndex.Stacks:
                    sideEffect = 9;
                    break;
                case HyOHIDLedEffectIndex.Swap:
                    sideEffect = 10;
                    break;
                case HyOHIDLedEffectIndex.Roc:
                    sideEffect = 11;
                    break;
            }
            return sideEffect;
        }

        /// <summary>
        /// Inverse of the V2 map: code 0 gives 9, codes 1 to 10 give 11 to 20 (so 3 gives 13), and
        /// 11 gives 161; any other code gives 0.
        /// </summary>
        public static byte HyOHIDSideLedEffectConvertToHyLedEffectV2(byte effectId)
        {
            byte ledEffect = 0;
            switch (effectId)
            {
                case 0:
                    ledEffect = 9;
                    break;
                case 1:
                    ledEffect = 11;
                    break;
                case 2:
                    ledEffect = 12;
                    break;
                case 3:
                    ledEffect = 13;
                    break;
                case 4:
                    ledEffect = 14;
                    break;
                case 5:
                    ledEffect = 15;
                    break;
                case 6:
                    ledEffect = 16;
                    break;
                case 7:
                    ledEffect = 17;
                    break;
                case 8:
                    ledEffect = 18;
                    break;
                case 9:
                    ledEffect = 19;
                    break;
                case 10:
                    ledEffect = 20;
                    break;
                case 11:
                    ledEffect = 161;
                    break;
            }
            return ledEffect;
        }

        /// <summary>
        /// Reads the array as 4-byte entries and counts those whose bytes 1 to 3 are all zero; more
        /// than one such entry marks the list as an error. DefaultColorList has one such entry (its
        /// last), so it passes. The length has to be a multiple of 4, since a trailing partial
        /// entry makes the index run past the end and throws.
        /// </summary>
        public static bool IsErrorColorList(byte[] colors)
        {
            int blackCount = 0;
            for (int index = 0; index < colors.Length; index += 4)
            {
                if (colors[index + 1] == 0 && colors[index + 2] == 0 && colors[index + 3] == 0)
                {
                    blackCount++;
                }
            }
            return blackCount > 1;
        }

        /// <summary>
        /// For each LED region of the profile it reads the device state into one clone and compares
        /// it with another clone of the profile. Only regions that differ are written, with a
        /// memory save after each region; the first failure stops the walk. The method returns true
        /// when there is no handle or the device has no LEDs.
        /// </summary>
        public override bool CheckAndSetLed(ProfileBase profile)
        {
            bool result = true;
            if (HidDevice != null && IsLedDevice)
            {
                foreach (ProfileLedParam ledParam in profile.LedParams)
                {
                    ProfileLedParam deviceParam = this.Clone<ProfileLedParam>(ledParam);
                    ProfileLedParam targetParam = this.Clone<ProfileLedParam>(ledParam);
                    byte effect = 0;
                    result = HidDevice.GetLedEffect(sel_profile, deviceParam.RegionId, ref effect, ref deviceParam.Brightness, ref deviceParam.Speed, ref deviceParam.HyLed.SleepTime, ref deviceParam.HyLed.LedOn, ref deviceParam.HyLed.SleepOn, ref deviceParam.Flag, ref deviceParam.HyLed.BackColor, ref deviceParam.HyLed.Colors);
                    if (result)
                    {
                        // Regions 0 and 1 use the full effect command. Every higher region goes
                        // through the side LED path, which only sets an effect code.
                        if (targetParam.RegionId <= 1)
                        {
                            deviceParam.ActiveEffect = effect;
                            if (!deviceParam.Compare(targetParam))
                            {
                                effect = targetParam.ActiveEffect;
                                // The static colour id is read into the profile's own ledParam,
                                // not into a clone, so the profile itself is updated.
                                result = HidDevice.GetStaticColor(ref ledParam.HyLed.ColorId);
                                // Effect 0 first sets bit 0 of ControlByte and writes once, then
                                // always writes again. The values mix the profile's brightness,
                                // sleep and colours with the target's speed.
                                if (effect == 0)
                                {
                                    if ((targetParam.HyLed.ControlByte & 1) == 0)
                                    {
                                        targetParam.HyLed.ControlByte |= 1;
                                        result = HidDevice.SetLedEffect(sel_profile, targetParam.RegionId, effect, ledParam.Brightness, targetParam.Speed, ledParam.HyLed.SleepTime, ledParam.HyLed.LedOn, ledParam.HyLed.SleepOn, ledParam.Flag, ledParam.HyLed.BackColor, ledParam.HyLed.Colors);
                                    }
                                    result = HidDevice.SetLedEffect(sel_profile, targetParam.RegionId, effect, ledParam.Brightness, targetParam.Speed, ledParam.HyLed.SleepTime, ledParam.HyLed.LedOn, ledParam.HyLed.SleepOn, ledParam.Flag, ledParam.HyLed.BackColor, ledParam.HyLed.Colors);
                                }
                                else if (effect != 254)
                                {
                                    // Effect 254 leaves this region unwritten; every other
                                    // non-zero effect is written from the target clone.
                                    result = HidDevice.SetLedEffect(sel_profile, targetParam.RegionId, effect, targetParam.Brightness, targetParam.Speed, targetParam.HyLed.SleepTime, ledParam.HyLed.LedOn, ledParam.HyLed.SleepOn, ledParam.Flag, targetParam.HyLed.BackColor, targetParam.HyLed.Colors);
                                }
                            }
                        }
                        else
                        {
                            HidDevice.GetSideLedEffect(sel_profile, deviceParam.RegionId, ref effect, ref deviceParam.Brightness);
                            // The device answers in side LED codes, so the profile's effect is converted before the two are compared.
                            byte sideEffect = !IsStripLed ? HyOHIDLedEffectConvertToHyOHIDSideLedEffect(targetParam.ActiveEffect) : HyOHIDLedEffectConvertToHyOHIDSideLedEffectV2(targetParam.ActiveEffect);
                            // A side region is rewritten when its code differs or when any
                            // compared field differs.
                            if (effect != sideEffect || !deviceParam.Compare(targetParam))
                            {
                                result = HidDevice.SetSideLedEffect(sel_profile, targetParam.RegionId, sideEffect);
                            }
                        }
                    }

                    if (result)
                    {
                        // The save runs once per region, so N regions cost N memory saves.
                        result = SaveProfiles();
                    }
                    if (!result)
                    {
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Base never reads a profile, which is why the syncing branches of GetProfiles do nothing
        /// in this class.
        /// </summary>
        public virtual bool GetMemorryProfile(int selId, out ProfileBase profile)
        {
            profile = null;
            return false;
        }

        public override bool SaveProfiles()
        {
            // The only persistence step: settings sent earlier are committed with the device's
            // memory save command.
            return HidDevice.SaveMemorryConfig();
        }

        /// <summary>
        /// Decides whether a button function cannot be stored on the device. Function 8 with
        /// Data[0] = 255 and Data[1] in 1..3 cannot, and neither can any function id of 208 or
        /// above. Function 25 can only when Data[0] names a profile whose ProfileId matches and
        /// which is on board; an unknown profile counts as not storable.
        /// </summary>
        public override bool IsUnstorability(KeyButtonUnit Param, ProfileBase profile)
        {
            bool result = false;
            if (Param.FunctionId == 8 && Param.Data[0] == 255
                && (Param.Data[1] == 1 || Param.Data[1] == 2 || Param.Data[1] == 3))
            {
                result = true;
            }
            else if (Param.FunctionId >= 208)
            {
                result = true;
            }
            else if (Param.FunctionId == 25)
            {
                result = true;
                foreach (ProfileBase item in ObscProfiles)
                {
                    if (item.ProfileId == Param.Data[0])
                    {
                        result = !item.IsOnBoard;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Base writes nothing for either overload and reports failure.
        /// </summary>
        public override bool SetKeyButtonFunction(KeyButtonParamBase Param, bool saveImmediately = false)
        {
            return false;
        }

        public override bool SetKeyButtonFunction(KeyButtonParamBase Param, ProfileBase profile, byte layer, bool saveImmediately = false)
        {
            return false;
        }

        /// <summary>
        /// The key id is truncated to a byte, so 300 becomes 44.
        /// </summary>
        protected virtual byte KeyIdToKeyUsageId(int keyId)
        {
            return (byte)keyId;
        }

        /// <summary>
        /// Base encodes every function as key code 0.
        /// </summary>
        protected virtual short KeyDataToKeyCode(byte functionId, byte[] data)
        {
            return 0;
        }

        /// <summary>
        /// Media keys found in MediaKeyMap are sent as their mapped code with 0xC000 set, for
        /// example usage 0xE9 gives 234 | 0xC000 = 0xC0EA. FirstOrDefault yields a pair with key 0
        /// for an unknown usage, so 0 means "not a media key".
        /// </summary>
        public virtual int VirtualUsageId2KeyCode(byte usageId)
        {
            int keyCode = 0;
            KeyValuePair<byte, ushort> pair = MediaKeyMap.FirstOrDefault(item => item.Key == usageId);
            if (pair.Key != 0)
            {
                keyCode = pair.Value;
                keyCode |= 0xC000;
            }
            return keyCode;
        }

        /// <summary>
        /// Walks the default button list against the current profile by index, so the profile's
        /// lists need at least as many entries. Each entry that differs is sent to the device and
        /// copied into the profile; Fn-layer entries are only copied. Nothing happens when there is
        /// no handle.
        /// </summary>
        public override bool SetFunctionDefault()
        {
            bool result = false;
            List<ProfileKeyButtonParam> buttons = ObscProfiles[sel_profile_id].ButtonsParam;
            List<ProfileKeyButtonParam> fnButtons = ObscProfiles[sel_profile_id].FnButtonsParam;
            int index = 0;
            if (HidDevice != null)
            {
                foreach (ProfileKeyButtonParam defaultParam in KeyButtonDefaultProfiles)
                {
                    if (!defaultParam.Compare(buttons[index]))
                    {
                        if (this is IKeyboard)
                        {
                            byte usageId = KeyIdToKeyUsageId(defaultParam.KeyId);
                            // For keyboards, function ids 12 to 15 are not sent to the device, but
                            // the model entry below is still overwritten.
                            if (defaultParam.FunctionId < 12 || defaultParam.FunctionId > 15)
                            {
                                short keyCode = KeyDataToKeyCode(defaultParam.FunctionId, defaultParam.Data);
                                int virtualCode = VirtualUsageId2KeyCode(usageId);
                                // Media keys are addressed by their virtual code and other keys by
                                // their usage id. The result holds the most recent device write
                                // and stays false when no entry differs.
                                result = virtualCode == 0
                                    ? HidDevice.SetKeyAssign(sel_profile, (short)usageId, sel_fn_layer, keyCode)
                                    : HidDevice.SetKeyAssign(sel_profile, (short)virtualCode, sel_fn_layer, keyCode);
                            }
                        }
                        else if (this is IMouse)
                        {
                            result = HidDevice.SetButtonAssign(sel_profile, (byte)defaultParam.KeyId, sel_fn_layer, defaultParam.FunctionId, defaultParam.Data, defaultParam.Data.Length);
                        }
                        buttons[index].FunctionId = defaultParam.FunctionId;
                        buttons[index].KeyId = defaultParam.KeyId;
                        buttons[index].Context = defaultParam.Context ?? "";
                        buttons[index].Name = defaultParam.Name ?? "";
                        buttons[index].CopyParam(defaultParam.Data);
                    }
                    index++;
                }

                index = 0;
                foreach (ProfileKeyButtonParam defaultParam in FnKeyButtonDefaultProfiles)
                {
                    if (!defaultParam.Compare(fnButtons[index]))
                    {
                        fnButtons[index].FunctionId = defaultParam.FunctionId;
                        fnButtons[index].KeyId = defaultParam.KeyId;
                        fnButtons[index].Context = defaultParam.Context ?? "";
                        fnButtons[index].Name = defaultParam.Name ?? "";
                        fnButtons[index].CopyParam(defaultParam.Data);
                    }
                    index++;
                }
                // The base runs after the lists are updated.
                base.SetFunctionDefault();
            }
            return result;
        }

        /// <summary>
        /// Reverse of SetFunctionDefault: restores buttons from ObscProfileBackup at the selected
        /// index, runs the base before the comparison, and treats keyboards, mice and the Fn list
        /// the same way.
        /// </summary>
        public override bool SetFunctionBackup()
        {
            bool result = false;
            if (HidDevice != null)
            {
                base.SetFunctionBackup();
                int index = 0;
                List<ProfileKeyButtonParam> buttons = ObscProfiles[sel_profile_id].ButtonsParam;
                List<ProfileKeyButtonParam> fnButtons = ObscProfiles[sel_profile_id].FnButtonsParam;
                List<ProfileKeyButtonParam> backupButtons = ObscProfileBackup[sel_profile_id].ButtonsParam;
                List<ProfileKeyButtonParam> backupFnButtons = ObscProfileBackup[sel_profile_id].FnButtonsParam;

                foreach (ProfileKeyButtonParam backupParam in backupButtons)
                {
                    if (!backupParam.Compare(buttons[index]))
                    {
                        if (this is IKeyboard)
                        {
                            byte usageId = KeyIdToKeyUsageId(backupParam.KeyId);
                            if (backupParam.FunctionId < 12 || backupParam.FunctionId > 15)
                            {
                                short keyCode = KeyDataToKeyCode(backupParam.FunctionId, backupParam.Data);
                                int virtualCode = VirtualUsageId2KeyCode(usageId);
                                result = virtualCode == 0
                                    ? HidDevice.SetKeyAssign(sel_profile, (short)usageId, sel_fn_layer, keyCode)
                                    : HidDevice.SetKeyAssign(sel_profile, (short)virtualCode, sel_fn_layer, keyCode);
                            }
                        }
                        else if (this is IMouse)
                        {
                            result = HidDevice.SetButtonAssign(sel_profile, (byte)backupParam.KeyId, sel_fn_layer, backupParam.FunctionId, backupParam.Data, backupParam.Data.Length);
                        }
                        buttons[index].FunctionId = backupParam.FunctionId;
                        buttons[index].KeyId = backupParam.KeyId;
                        buttons[index].Context = backupParam.Context ?? "";
                        buttons[index].Name = backupParam.Name ?? "";
                        buttons[index].CopyParam(backupParam.Data);
                    }
                    index++;
                }

                index = 0;
                foreach (ProfileKeyButtonParam backupParam in backupFnButtons)
                {
                    if (!backupParam.Compare(fnButtons[index]))
                    {
                        fnButtons[index].FunctionId = backupParam.FunctionId;
                        fnButtons[index].KeyId = backupParam.KeyId;
                        fnButtons[index].Context = backupParam.Context ?? "";
                        fnButtons[index].Name = backupParam.Name ?? "";
                        fnButtons[index].CopyParam(backupParam.Data);
                    }
                    index++;
                }
            }
            return result;
        }

        /// <summary>
        /// A macro header is one 4-byte word: bytes 0 and 1 are 255, the id is the low 6 bits of
        /// byte 2, and the length is byte 3 shifted left 2 plus the top 2 bits of byte 2. Example:
        /// {255, 255, 0x45, 0x03} gives id 5 and length 3 &lt;&lt; 2 | 1 = 13. A zero id or length
        /// does not count as a header, which is how reading stops.
        /// </summary>
        private bool CheckMacroHead(byte[] data, out short macroId, out short len)
        {
            macroId = 0;
            len = 0;
            bool isHead = data != null && data.Length == 4 && data[0] == 255 && data[1] == 255;
            if (isHead)
            {
                macroId = (byte)(data[2] & 0x3F);
                len = (short)(data[3] << 2 | (data[2] & 0xC0) >> 6);
                isHead = macroId > 0 && len > 0;
            }
            return isHead;
        }

        /// <summary>
        /// Addresses count 4-byte words. The header is read at address and the body starts at the
        /// next word, which becomes StartAddress. The body is fetched in 14-word blocks plus a
        /// remainder; a 30-word macro reads 14, 14 and then 2. On success address ends past the
        /// macro, ready for the next header.
        /// </summary>
        private HyFwMarco GetOneHyMacro(ref short address)
        {
            byte[] data = null;
            bool ok = HidDevice.ReadMarco(address, 1, ref data);
            HyFwMarco macro = null;
            if (ok)
            {
                address++;
                short macroId, len;
                if (CheckMacroHead(data, out macroId, out len))
                {
                    macro = new HyFwMarco();
                    macro.MacroId = macroId;
                    macro.MacroLen = len;
                    macro.StartAddress = address;

                    byte remain = (byte)(len % 14);
                    int blockCount = len / 14;
                    for (int block = 0; block < blockCount; block++)
                    {
                        // A failed block read ends the block loop, and the macro is kept with the
                        // bytes read so far.
                        if (!HidDevice.ReadMarco(address, 14, ref data))
                        {
                            break;
                        }
                        foreach (byte value in data)
                        {
                            macro.MacroData.Add(value);
                        }
                        address += 14;
                    }
                    if (remain != 0 && HidDevice.ReadMarco(address, remain, ref data))
                    {
                        foreach (byte value in data)
                        {
                            macro.MacroData.Add(value);
                        }
                        address += remain;
                    }
                }
            }
            return macro;
        }

        /// <summary>
        /// Reads macros one after another from word 0 until a word is not a valid header or a read
        /// fails, naming them "Macro 0", "Macro 1" and so on in order. Without a handle it returns
        /// an empty list.
        /// </summary>
        public void ReadMemorryMacros(out List<HyFwMarco> memMacros)
        {
            memMacros = new List<HyFwMarco>();
            if (HidDevice == null)
            {
                return;
            }
            short address = 0;
            while (true)
            {
                HyFwMarco macro = GetOneHyMacro(ref address);
                if (macro == null)
                {
                    break;
                }
                macro.Name = string.Format("Macro {0}", memMacros.Count);
                memMacros.Add(macro);
            }
        }

        /// <summary>
        /// A separate scan that reads 14-word blocks and walks them in 4-byte items. A 255, 255
        /// item starts a macro. An item starting 0, 0 ends the scan, and so does a non-header item
        /// whose last byte is 255. Read failures, or an end marker before any macro, return null.
        /// </summary>
        public List<HyFwMarco> ReadMemorryMacros_Backup()
        {
            List<HyFwMarco> macros = new List<HyFwMarco>();
            if (HidDevice != null)
            {
                short address = 0;
                byte[] buffer = new byte[56];
                bool isEnd = false;
                int offset = 0;
                HyFwMarco macro = null;
                bool ok;
                do
                {
                    ok = HidDevice.ReadMarco(address, 14, ref buffer);
                    if (ok)
                    {
                        for (int i = 0; i < buffer.Length - 4; i++)
                        {
                            // When the read fills 56 bytes, this check ends the inner loop after
                            // 14 items and resets offset for the next block.
                            if (offset >= buffer.Length)
                            {
                                offset = 0;
                                break;
                            }
                            byte[] item = new byte[4];
                            Array.Copy(buffer, offset, item, 0, 4);
                            if (item[0] == 0 && item[1] == 0)
                            {
                                isEnd = true;
                                if (macro != null)
                                {
                                    macros.Add(macro);
                                    break;
                                }
                                macros = null;
                                break;
                            }
                            if (item[0] == 255 && item[1] == 255)
                            {
                                if (macro != null)
                                {
                                    macros.Add(macro);
                                }
                                macro = new HyFwMarco();
                                // The id takes byte 2 and the low nibble of byte 3, and is then
                                // cast to a byte, so only byte 2 remains.
                                macro.MacroId = (byte)((item[3] & 0x0F) << 8 | item[2]);
                            }
                            else
                            {
                                if (item[3] == 255)
                                {
                                    isEnd = true;
                                    macros.Add(macro);
                                    break;
                                }
                                for (int j = 0; j < 4; j++)
                                {
                                    macro.MacroData.Add(item[j]);
                                }
                            }
                            offset += 4;
                            // MacroLen here counts every item handled while the macro is open,
                            // header included.
                            macro.MacroLen++;
                        }
                        address += 14;
                    }
                } while (ok && !isEnd);
                if (!ok)
                {
                    macros = null;
                }
            }
            return macros;
        }

        /// <summary>
        /// Splits macro data into 4-byte steps: key code, flag and a big-endian 16-bit delay.
        /// Example: {0x04, 0x01, 0x00, 0x64} gives key 4, flag 1 and delay 100. The data length has
        /// to be a multiple of 4, and the list is never null.
        /// </summary>
        public List<HyMacroInfo> MacInfoData2HyFwData(byte[] data)
        {
            List<HyMacroInfo> infos = new List<HyMacroInfo>();
            for (int i = 0; i < data.Length; i += 4)
            {
                HyMacroInfo info = new HyMacroInfo(data[i], data[i + 1], (short)(data[i + 2] << 8 | data[i + 3]));
                infos.Add(info);
            }
            return infos;
        }

        /// <summary>
        /// Builds the device form of a file macro. Each step becomes a 32-bit combo word stored
        /// least significant byte first, so the step in the example above is packed as 0x40640004
        /// and stored as 04 00 64 40. MacroLen counts steps, which are words, and StartAddress is
        /// one past address, leaving room for the header.
        /// </summary>
        public void MacroInfoToHyMacro(MacroInfo macro, out HyFwMarco hyMacro, int address)
        {
            hyMacro = null;
            if (macro == null)
            {
                return;
            }
            List<HyMacroInfo> infos = MacInfoData2HyFwData(macro.MacroData);
            if (infos == null)
            {
                return;
            }
            hyMacro = new HyFwMarco();
            hyMacro.MacroId = (short)macro.ID;
            hyMacro.Name = macro.Name;
            foreach (HyMacroInfo info in infos)
            {
                hyMacro.MacroData.Add((byte)(info.ComboData & 0xFF));
                hyMacro.MacroData.Add((byte)(info.ComboData >> 8 & 0xFF));
                hyMacro.MacroData.Add((byte)(info.ComboData >> 16 & 0xFF));
                hyMacro.MacroData.Add((byte)(info.ComboData >> 24 & 0xFF));
            }
            hyMacro.MacroLen = (short)infos.Count;
            hyMacro.StartAddress = address + 1;
        }

        /// <summary>
        /// Writes the header word, laid out as in CheckMacroHead, plus the body, starting one word
        /// before StartAddress, in chunks of at most 48 bytes (12 words). Example: 13 steps are 52
        /// + 4 = 56 bytes, written as 12 words and then 2 words. A failed chunk stops the write and
        /// leaves the earlier chunks in place.
        /// </summary>
        public void WriteMemorryMacro(HyFwMarco hyFwMarco)
        {
            if (hyFwMarco == null)
            {
                return;
            }
            int written = 0;
            int total = hyFwMarco.MacroData.Count + 4;
            byte[] buffer = new byte[total];
            buffer[0] = 0xFF;
            buffer[1] = 0xFF;
            // Low 2 bits of the length sit above the 6-bit id and the byte cast below keeps length
            // bits 2 to 9, so lengths beyond 1023 words or ids beyond 63 do not survive the round
            // trip.
            buffer[2] = (byte)((hyFwMarco.MacroLen & 0x3) << 6 | hyFwMarco.MacroId & 0x3F);
            buffer[3] = (byte)((hyFwMarco.MacroLen & 0x3FFFF) >> 2);
            Buffer.BlockCopy(hyFwMarco.MacroData.ToArray(), 0, buffer, 4, hyFwMarco.MacroData.Count);

            int address = hyFwMarco.StartAddress - 1;
            while (written < total)
            {
                int size = total - written > 48 ? 48 : total - written;
                byte[] chunk = new byte[size];
                Buffer.BlockCopy(buffer, written, chunk, 0, size);
                int wordCount = size / 4;
                if (!HidDevice.WriteMarco((short)address, (byte)wordCount, chunk))
                {
                    DebugString("fail ========== Save macro!");
                    return;
                }
                written += size;
                address += wordCount;
            }
        }

        /// <summary>
        /// Writes every macro file into device memory back to back from word 0, in the order
        /// GetMacroFile returns them, and records each layout in _finalMacros. Each macro takes its
        /// length plus one header word: a 13-step first macro uses words 0 to 13, and the next
        /// header lands at word 14.
        /// </summary>
        public void SaveMacros()
        {
            int address;
            List<HyFwMarco> memMacros;
            ReadMemorryMacros(out memMacros);
            List<MacroInfo> macroFiles = MacroFileOperate.GetMacroFile();
            _finalMacros.Clear();
            address = 0;
            foreach (MacroInfo macroInfo in macroFiles)
            {
                // Fills MacroData from the key list before the data is packed.
                macroInfo.KeyInfo2MacroData();
                HyFwMarco hyMacro;
                MacroInfoToHyMacro(macroInfo, out hyMacro, address);
                address += hyMacro.MacroLen + 1;
                _finalMacros.Add(hyMacro);
                WriteMemorryMacro(hyMacro);
            }
        }

        public virtual void UpdateHyKeyMacroParam()
        {
        }

        /// <summary>
        /// Reverse lookup by data start address (the word after the header); it returns 0 when no
        /// macro starts there, and ids are cast to a byte.
        /// </summary>
        public byte MacroAdreesToIndex(short address)
        {
            byte index = 0;
            foreach (HyFwMarco macro in _finalMacros)
            {
                if (address == macro.StartAddress)
                {
                    index = (byte)macro.MacroId;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Same lookup returning the name, or an empty string when nothing matches.
        /// </summary>
        public string MacroAdreesToName(short address)
        {
            string name = "";
            foreach (HyFwMarco macro in _finalMacros)
            {
                if (address == macro.StartAddress)
                {
                    name = macro.Name;
                    break;
                }
            }
            return name;
        }

        /// <summary>
        /// Returns 0 for an unknown id. No macro written by SaveMacros starts at 0, because the
        /// first data word is 1.
        /// </summary>
        public int MacroIndexToAddress(int id)
        {
            int address = 0;
            foreach (HyFwMarco macro in _finalMacros)
            {
                if (id == macro.MacroId)
                {
                    address = macro.StartAddress;
                    break;
                }
            }
            return address;
        }

        /// <summary>
        /// Binds a key to a macro by sending the macro's length and data start address. It returns
        /// false when the id is not in _finalMacros.
        /// </summary>
        public bool SetKeyFunctionToMacro(byte usageId, short macroId)
        {
            bool result = false;
            foreach (HyFwMarco macro in _finalMacros)
            {
                if (macroId == macro.MacroId)
                {
                    result = HidDevice.SetKeyMacro(usageId, macro.MacroLen, (short)macro.StartAddress);
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Neither mode method does anything in the base; the ref argument of GetDeviceMode comes
        /// back unchanged.
        /// </summary>
        public override void SetDeviceMode(DeviceMode mode)
        {
        }

        public override void GetDeviceMode(ref byte mode)
        {
        }

        /// <summary>
        /// Serializes to XML; a failure is only logged.
        /// </summary>
        public void SaveTravelProfile(HyOHIDTravelProfile hyTravelProfile, string path)
        {
            if (!XmlHelper.SaveObjectAsXml<HyOHIDTravelProfile>(hyTravelProfile, path))
            {
                DebugString("XXXXX_Save Travel XML Failed!!!!!");
            }
        }

        /// <summary>
        /// Returns null when the file does not exist; otherwise returns whatever the XML decoder
        /// yields.
        /// </summary>
        public HyOHIDTravelProfile DecodeTravelProfile(string path)
        {
            if (!File.Exists(path))
            {
                DebugString("XXXXX_Read Travel XML Failed!!!!!");
                return null;
            }
            return XmlHelper.DecodeXml<HyOHIDTravelProfile>(path);
        }

        /// <summary>
        /// Uses the folder built by CreateDataDirectory, so it has to run after that. With no file
        /// it returns a fresh default profile.
        /// </summary>
        public void GetTravelProfile(out HyOHIDTravelProfile travelProfile)
        {
            travelProfile = new HyOHIDTravelProfile();
            string path = string.Format("{0}\\TravelProfile.{1}", profileDirectory, "xml");
            if (File.Exists(path))
            {
                travelProfile = DecodeTravelProfile(path);
                TimerEx.Delay(1);
            }
        }

        /// <summary>
        /// Writes HyTravelProfileParam to the same TravelProfile.xml that GetTravelProfile reads.
        /// </summary>
        public void SaveTravelProfile()
        {
            string path = string.Format("{0}\\TravelProfile.{1}", profileDirectory, "xml");
            SaveTravelProfile(HyTravelProfileParam, path);
        }

        /// <summary>
        /// Hook for subclasses; called by ResetProfile and NoticeResetProfile.
        /// </summary>
        public virtual void ResetTravel()
        {
        }

        /// <summary>
        /// Up to RETRY_TIME attempts, waiting 50 ms after each failure, so at most about 250 ms. A
        /// successful read gives Turbo or Standard, and failure on every try gives Esport.
        /// </summary>
        public virtual OHIDDeviceMode GetOHIDDeviceMode()
        {
            bool isCompetitive = false;
            bool ok = false;
            int retry = 0;
            do
            {
                ok = HidDevice.GetCompetitiveFlag(ref isCompetitive);
                if (!ok)
                {
                    TimerEx.Delay(50);
                }
                retry++;
            } while (!ok && retry < RETRY_TIME);

            if (ok)
            {
                return isCompetitive ? OHIDDeviceMode.Turbo : OHIDDeviceMode.Standard;
            }
            return OHIDDeviceMode.Esport;
        }

        public virtual OHIDDeviceMode QueryOHIDDeviceMode()
        {
            byte mode = 0;
            bool ok = false;
            int retry = 0;
            do
            {
                ok = HidDevice.QueryToggleMode(ref mode);
                // A successful read of 0 still waits 50 ms, but the loop only repeats on failure,
                // so it ends there.
                if (!ok || mode == 0)
                {
                    TimerEx.Delay(50);
                }
                retry++;
            } while (!ok && retry < RETRY_TIME);

            if (ok)
            {
                // Raw byte 2 gives Turbo, 1 Standard and 255 Invalid; anything else, 0 included,
                // falls to Esport. Esport is also returned when every retry fails.
                switch (mode)
                {
                    case 2:
                        return OHIDDeviceMode.Turbo;
                    case 1:
                        return OHIDDeviceMode.Standard;
                    case 255:
                        return OHIDDeviceMode.Invalid;
                    default:
                        return OHIDDeviceMode.Esport;
                }
            }
            return OHIDDeviceMode.Esport;
        }

        /// <summary>
        /// One macro step. Only the three-argument constructor fills ComboData; the parameterless
        /// one leaves it 0 until GetComboData or GetComboDataOHID is called.
        /// </summary>
        public class HyMacroInfo
        {
            private Int16 _keyCode;
            private Byte _keyFlag;
            private Int16 _delayValue;
            private Int32 _comboData;
            public Int16 KeyCode { get { return _keyCode; } set { _keyCode = value; } }
            public Byte KeyFlag { get { return _keyFlag; } set { _keyFlag = value; } }
            public Int16 DelayValue { get { return _delayValue; } set { _delayValue = value; } }
            public Int32 ComboData { get { return _comboData; } }
            public HyMacroInfo(Byte keyCode, Byte keyFlag, Int16 delay)
            {
                KeyCode = keyCode;
                KeyFlag = keyFlag;
                DelayValue = delay;
                GetComboDataOHID();
            }
            public HyMacroInfo() { }

            /// <summary>
            /// Packs the flag into the top 4 bits, the delay into the next 12 and the key code into
            /// the low 16: flag 1, delay 100 and key 4 give 0x10640004.
            /// </summary>
            public void GetComboData()
            {
                _comboData = (Int32)((this.KeyFlag << 28) & 0xF0000000)
                    | ((this.DelayValue << 16) & 0xFFF0000)
                    | (this.KeyCode & 0xFFFF);
            }
            /// <summary>
            /// Used by the constructor: the flag is shifted to bit 30 and the delay gets 14 bits
            /// under it. Flag 1, delay 100 and key 4 give 0x40000000 | 0x00640000 | 0x0004 =
            /// 0x40640004.
            /// </summary>
            public void GetComboDataOHID()
            {
                _comboData = (Int32)(((this.KeyFlag << 30) & 0xF0000000)
                    | ((this.DelayValue << 16) & 0x3FFF0000)
                    | (this.KeyCode & 0xFFFF));
            }
        }
        /// <summary>
        /// Device-side macro with a 6-bit id, a length in 4-byte words, a data start address in
        /// words and the raw bytes.
        /// </summary>
        [Serializable]
        public class HyFwMarco
        {
            private Int16 _macroId;
            private Int16 _macroLen;
            private Int32 _startAddress;
            private List<Byte> _macroData;
            private string _name;
            public Int16 MacroId { get { return _macroId; } set { _macroId = value; } }
            public Int16 MacroLen { get { return _macroLen; } set { _macroLen = value; } }
            public List<Byte> MacroData { get { return _macroData; } set { _macroData = value; } }
            public Int32 StartAddress { get { return _startAddress; } set { _startAddress = value; } }
            public string Name { get { return _name; } set { _name = value; } }
            public HyFwMarco(Int16 marcoId, Int16 marcoLen, Int32 startAddress, List<Byte> marcoData)
            {
                MacroId = marcoId;
                MacroLen = marcoLen;
                StartAddress = startAddress;
                // A null list becomes an empty one, so MacroData is not left null by either
                // constructor.
                MacroData = marcoData ?? new List<byte>();
            }
            public HyFwMarco()
            {
                MacroData = new List<byte>();
            }

            /// <summary>
            /// Compares address, length and bytes only; id and name are ignored.
            /// </summary>
            public bool ComparerData(HyFwMarco macro)
            {
                return StartAddress == macro.StartAddress
               && MacroLen == macro.MacroLen
               && MacroData.SequenceEqual(macro.MacroData);
            }
        }
        /// <summary>
        /// These values are not the raw bytes from QueryToggleMode: raw 1 maps to Standard (0) and
        /// raw 2 to Turbo (2).
        /// </summary>
        public enum OHIDDeviceMode
        {
            Standard = 0,
            Esport = 1,
            Turbo = 2,
            Invalid = 3,
            OHID_DRIVER = 4,
        }

        /// <summary>
        /// Eight 4-byte entries, the last one all zero.
        /// </summary>
        public static List<Byte> DefaultColorList = new List<Byte>()
        {
            0,0,255,255,
            49,201,251,255,
            0,127,127,255,
            255,0,0,255,
            127,0,127,255,
            127,127,0,255,
            85,85,85,255,
            0,0,0,0
        };
        /// <summary>
        /// Media usage ids mapped to key codes; VirtualUsageId2KeyCode sets 0xC000 on the value it
        /// finds.
        /// </summary>
        protected static Dictionary<Byte, UInt16> MediaKeyMap = new Dictionary<byte, ushort>
        {
            { 0xE9,234},//Volume+
            { 0xEA,387},//Volume-
            { 0xEB,205},//播放
            { 0xEC,233},//静音
        };
    }
}
