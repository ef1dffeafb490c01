/*
 * Models a keyboard remapped over a vendor HID channel: each key has base-layer and Fn-layer
 * codes, a travel work mode and trigger distances, plus device-wide Win-lock, Mac and sensitivity
 * states. Reads go from the device into HyKeyParams (ReadLayoutInfo), into each profile's
 * ButtonsParam and FnButtonsParam (GetKeyFunctionParamList, KeyCodeToKeyData), then into
 * ObscKeyButtons and ObscFnKeyButtons (GetFunctionParam or ProfileButtonToParam).
 * SetKeyButtonFunction runs the other way, updating the profile and its backups before encoding
 * with KeyDataToKeyCode for HidDevice.SetKeyAssign. Trigger writers send keys in fixed-size
 * batches and mirror successes into HyKeyParams and HyTravelProfileParam. ReadLayoutInfo loads
 * KeySensitivities before GetKeyModeParam reads Dt_dB.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using static BelteTor.HyOHIDDeviceBase;
using static ToolLibrary.DebugEx;

namespace BelteTor
{
    /// <summary>
    /// 标准键盘物理设备
    /// </summary>
    public class HyOHIDKeyboard : HyOHIDDevice, IKeyboard
    {
        //是否锁WIN
        private bool _isWinLock = false;
        //是否是MAC模式
        private bool _isMacMode = false;
        /// <summary>
        /// 磁轴全局设置
        /// </summary>
        public HyKeySensitivity KeySensitivities;
        //写键值的大小
        private const int MAX_WRITE_LEN = 12;
        //写触发的大小
        private const int MAX_WRITE_TRIGGER_LEN = 15;
        //写Rt的大小
        private const int MAX_WRITE_RT = 12;
        //写宏的大小
        public const int MAX_NORMAL_COUNT = 30;
        //写Rt的大小
        public const int MAX_RT_COUNT = 15;
        //写保存键值的大小
        public const int MAX_SINGLE_COUNT = 15;
        /// <summary>
        /// 分辨模式
        /// </summary>
        public int TravelMode = 0;
        //避免不满16进制单位的报告出现
        public const int MAX_REPORT_LEN = 0x41;
        //记录每个单个按键最初是谁按下
        private bool[] _keyFirstDown = new bool[256];
        /// <summary>
        /// 每个按键第一次按下记录
        /// 作为灯光的动态表效时使用
        /// </summary>
        public bool[] KeyFirstDown { get => _keyFirstDown; set => _keyFirstDown = value; }

        /// <summary>
        /// Getter-only auto-properties that nothing in this class assigns, so on this base type
        /// they read null; a derived keyboard that needs a key map has to override them with its
        /// own table.
        /// </summary>
        public virtual ProfileKeyButtonParam[] KeyMap { get; }
        public virtual ProfileKeyButtonParam[] FnKeyMap { get; }
        //实现是否要开启WINLOCK
        public virtual bool IsSuportWinLock { get => true; }
        /// <summary>
        /// Raises a change notification only when the value really changes, so re-assigning the
        /// same state from GetHardWare, CopyHardWare or SetWinMacStatus does not fire redundant
        /// events. GetFunctionParam reads it while building the base layer to decide whether one
        /// key position is flagged as custom.
        /// </summary>
        public bool IsWinLock
        {
            get => _isWinLock;
            set
            {
                if (value != _isWinLock)
                {
                    _isWinLock = value;
                    NotifyPropertyChanged("IsWinLock");
                }
            }
        }
        /// <summary>
        /// Same change-only notification as IsWinLock. It only matters while Win-lock is on:
        /// GetFunctionParam then uses it to choose which of its two fixed positions gets the custom
        /// flag.
        /// </summary>
        public bool IsMacMode
        {
            get => _isMacMode;
            set
            {
                if (value != _isMacMode)
                {
                    _isMacMode = value;
                    NotifyPropertyChanged("IsMacMode");
                }
            }
        }

        /// <summary>
        /// 键盘Led列表
        /// </summary>
        private byte[] _regionIds = new byte[1] { 0x01 };
        /// <summary>
        /// 每个区域的动态
        /// </summary>
        public virtual byte[] RegionIds => _regionIds;

        /// <summary>
        /// GetHardWare indexes this array in step with RegionIds, LedRegionType and
        /// RegionNameLangId, so a derived device must supply one effect row per entry of RegionIds;
        /// the row is copied into a new List&lt;byte&gt; for each HyLedRegion.
        /// </summary>
        public virtual byte[][] LedEffects { get; }

        /// <summary>
        /// Exposes the index-to-value table held in _dictHighSpeed; it is virtual so a derived
        /// keyboard can publish a different table.
        /// </summary>
        public virtual Dictionary<int, int> DictHighSpeed => _dictHighSpeed;

        /// <summary>
        /// Lookup table from the internal key id to a display name, searched linearly by
        /// GetKeyString. From 0x00 to 0x76 the ids run without gaps, so the array index equals the
        /// id there; beyond that the ids jump (0x86 onward, 0x96 onward, 0xAA onward). Entry 0 must
        /// remain the first element because GetKeyString falls back to index 0 for any id that is
        /// not listed.
        /// </summary>
        public readonly KeyIdString[] KEY_ID_STRING_ARRAY = new KeyIdString[]
{//HSKBC1
                        new KeyIdString(0x00, "NUL"), new KeyIdString(0x01, "ESC"), new KeyIdString(0x02, "F1"), new KeyIdString(0x03, "F2"), new KeyIdString(0x04, "F3"), new KeyIdString(0x05, "F4"), new KeyIdString(0x06, "F5"), new KeyIdString(0x07, "F6"),
                        new KeyIdString(0x08, "F7"), new KeyIdString(0x09, "F8"), new KeyIdString(0x0A, "F9"), new KeyIdString(0x0B, "F10"), new KeyIdString(0x0C, "F11"), new KeyIdString(0x0D, "F12"), new KeyIdString(0x0E, "PrintScreen"),
                        new KeyIdString(0x0F, "Scroll Lock"), new KeyIdString(0x10, "Pause Break"),
                        new KeyIdString(0x11, "`"), new KeyIdString(0x12, "1"), new KeyIdString(0x13, "2"), new KeyIdString(0x14, "3"), new KeyIdString(0x15, "4"), new KeyIdString(0x16, "5"), new KeyIdString(0x17, "6"), new KeyIdString(0x18, "7"),
                        new KeyIdString(0x19, "8"), new KeyIdString(0x1A, "9"), new KeyIdString(0x1B, "0"), new KeyIdString(0x1C, "-"), new KeyIdString(0x1D, "="),new KeyIdString(0x1E,"JP1"), new KeyIdString(0x1F, "Backspace"),
                        new KeyIdString(0x20, "Insert"), new KeyIdString(0x21, "Home"), new KeyIdString(0x22, "Page Up"),
                        new KeyIdString(0x23, "Num Lock"), new KeyIdString(0x24, "Num /"), new KeyIdString(0x25, "Num *"), new KeyIdString(0x26, "Num -"),
                        new KeyIdString(0x27, "Tab"), new KeyIdString(0x28, "Q"), new KeyIdString(0x29, "W"), new KeyIdString(0x2A, "E"), new KeyIdString(0x2B, "R"), new KeyIdString(0x2C, "T"), new KeyIdString(0x2D, "Y"),
                        new KeyIdString(0x2E, "U"), new KeyIdString(0x2F, "I"), new KeyIdString(0x30, "O"), new KeyIdString(0x31, "P"), new KeyIdString(0x32, "["), new KeyIdString(0x33, "]"), new KeyIdString(0x34, "\\"),
                        new KeyIdString(0x35, "Delete"), new KeyIdString(0x36, "End"), new KeyIdString(0x37, "Page Down"),
                        new KeyIdString(0x38, "Num 7"), new KeyIdString(0x39, "Num 8"), new KeyIdString(0x3A, "Num 9"), new KeyIdString(0x3B, "Num +"),
                        new KeyIdString(0x3C, "Caps Lock"), new KeyIdString(0x3D, "A"), new KeyIdString(0x3E, "S"), new KeyIdString(0x3F, "D"), new KeyIdString(0x40, "F"), new KeyIdString(0x41, "G"), new KeyIdString(0x42, "H"),
                        new KeyIdString(0x43, "J"), new KeyIdString(0x44, "K"), new KeyIdString(0x45, "L"), new KeyIdString(0x46, ";"), new KeyIdString(0x47, "'"),
                        new KeyIdString(0x48, "EU1"), new KeyIdString(0x49, "Enter"), new KeyIdString(0x4A, "Num 4"), new KeyIdString(0x4B, "Num 5"), new KeyIdString(0x4C, "Num 6"),new KeyIdString(0x4D,"BZ2"),
                        new KeyIdString(0x4E, "Left Shift"), new KeyIdString(0x4F, "EU2"), new KeyIdString(0x50, "Z"),new KeyIdString(0x51, "X"), new KeyIdString(0x52, "C"), new KeyIdString(0x53, "V"), new KeyIdString(0x54, "B"), new KeyIdString(0x55, "N"),
                        new KeyIdString(0x56, "M"), new KeyIdString(0x57, ","), new KeyIdString(0x58, "."), new KeyIdString(0x59, "/"), new KeyIdString(0x5A, "JP2"), new KeyIdString(0x5B, "Right Shift"), new KeyIdString(0x5C, "Up Arrow"),
                        new KeyIdString(0x5D, "Num 1"), new KeyIdString(0x5E, "Num 2"), new KeyIdString(0x5F, "Num 3"), new KeyIdString(0x60, "Num Enter"), new KeyIdString(0x61, "Left Ctrl"), new KeyIdString(0x62, "Left Win"), new KeyIdString(0x63, "Left Alt"),new KeyIdString(0x64,"KR2"),
                        new KeyIdString(0x65, "JP3"), new KeyIdString(0x66, "Space"),new KeyIdString(0x67,"JP4"),new KeyIdString(0x68,"KR1"),new KeyIdString(0x69,"JP5"), new KeyIdString(0x6A, "Right Alt"), new KeyIdString(0x6B, "Fn"), new KeyIdString(0x6C, "Menu"), new KeyIdString(0x6D, "Right Ctrl"), new KeyIdString(0x6E, "Left Arrow"), new KeyIdString(0x6F, "Down Arrow"), new KeyIdString(0x70, "Right Arrow"),
                        new KeyIdString(0x71, "Num 0"), new KeyIdString(0x72, "Num Delete"),new KeyIdString(0x73, "Vol-"), new KeyIdString(0x74, "Player"), new KeyIdString(0x75, "Play/Pause"), new KeyIdString(0x76, "Vol+"),
                        new KeyIdString(0x86, "V05 Vendor Key 05"),//绑定Wheel  Up
                        new KeyIdString(0x87, "V06 Vendor Key 06"),//绑定Wheel  Right
                        new KeyIdString(0x88, "V07 Vendor Key 07"),//绑定Wheel  Down
                        new KeyIdString(0x89, "V08 Vendor Key 08"),//绑定Wheel  Left
                        new KeyIdString(0x8A, "V09 Vendor Key 09"),//绑定Mouse 1
                        new KeyIdString(0x8B, "V10 Vendor Key 10"),//绑定Mouse 2
                        new KeyIdString(0x8C, "V11 Vendor Key 11"),//绑定Mouse 3
                        new KeyIdString(0x8D, "V12 Vendor Key 12"),//绑定Mouse 4
                        new KeyIdString(0x8E, "V13 Vendor Key 13"),//绑定Mouse 5
                        new KeyIdString(0x8F, "V14 Vendor Key 14"),//绑定Win Lock
                        new KeyIdString(0x90, "V15 Vendor Key 15"),//绑定Profile
                        new KeyIdString(0x91, "V16 Vendor Key 16"),//RF
                        new KeyIdString(0x92, "V17 Vendor Key 17"),//绑定遥控器信号源
                        new KeyIdString(0x93, "V18 Vendor Key 18"),//Calculator
                        new KeyIdString(0x96, "M01 Macro Key 01"),//宏键1 = 宏1
                        new KeyIdString(0x97, "M02 Macro Key 02"),//宏键2 = 宏2
                        new KeyIdString(0x98, "M03 Macro Key 03"),//宏键3 = 宏3
                        new KeyIdString(0x99, "M04 Macro Key 04"),//宏键4 = 宏4
                        new KeyIdString(0x9A, "M05 Macro Key 05"),//宏键5 = 宏5
                        new KeyIdString(0x9B, "M06 Macro Key 06"),//宏键6 = 宏6
                        new KeyIdString(0x9C, "M07 Macro Key 07"),//宏键7 = 宏7
                        new KeyIdString(0x9D, "M08 Macro Key 08"),//宏键8 = 宏8
                        new KeyIdString(0x9E, "M09 Macro Key 09"),//宏键9 = 宏9
                        new KeyIdString(0x9F, "M10 Macro Key 10"),//宏键10 = 宏10
                        new KeyIdString(0xA0, "M11 Macro Key 11"),//宏键11 = 宏11
                        new KeyIdString(0xA1, "M12 Macro Key 12"),//宏键12 = 宏12
                        new KeyIdString(0xA2, "M13 Macro Key 13"),//宏键13 = 宏13
                        new KeyIdString(0xA3, "M14 Macro Key 14"),//宏键14 = 宏14
                        new KeyIdString(0xA4, "M15 Macro Key 15"),//宏键15 = 宏15
                        new KeyIdString(0xA5, "M16 Macro Key 16"),//宏键16 = 宏16
                        new KeyIdString(0xAA, "Mute"),// 静音
                        new KeyIdString(0xAB, "Vol +"),//音量加
                        new KeyIdString(0xAC, "Vol -")//音量减
};
        /// <summary>
        /// Each index n maps to 8000 shifted right by n: 0 gives 8000, 3 gives 1000, and 6 gives
        /// 125. Keys outside 0 to 6 are absent, so an indexer lookup with such a key throws
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<int, int> _dictHighSpeed = new Dictionary<int, int> {{0,8000 },{ 1,4000} ,{ 2,2000} ,{ 3,1000 },
                                                                  {4,500 },{ 5,250 },{ 6,125} };
        /// <summary>
        /// This constructor does not call Initialize, unlike the overload that takes a device
        /// object, so a keyboard created this way has no HID report setup from Initialize.
        /// </summary>
        public HyOHIDKeyboard(ushort vid, ushort pid) : base(vid, pid)
        {
            //默认键盘的方式
            DevType = DeviceType.Keyboard;
        }

        /// <summary>
        /// Initialize is virtual and called from the base constructor, so a derived override runs
        /// before the derived constructor body; such an override can rely on field initializers but
        /// not on anything that constructor sets.
        /// </summary>
        public HyOHIDKeyboard(ushort vid, ushort pid, object deviceObject) : base(vid, pid, deviceObject)
        {
            DevType = DeviceType.Keyboard;
            Initialize();
        }
        //初始化HID报告
        protected virtual void Initialize()
        { }


        /// <summary>
        /// 根据库值查询按键字符串
        /// </summary>
        /// <param name="keyId">按键编号</param>
        /// <returns>返回字符串编号</returns>
        public virtual string GetKeyString(int keyId)
        {
            // Starts at index 0 so that an id with no entry resolves to the first table entry.
            // Example: keyId 0x28 matches at index 0x28 and returns "Q", while 0x80 matches
            // nothing, leaves keyCode at 0 and returns "NUL". Only the first match is used.
            int keyCode = 0x00;
            for (int i = 0; i < KEY_ID_STRING_ARRAY.Length; i++)
            {
                if (KEY_ID_STRING_ARRAY[i].Value == keyId)
                {
                    keyCode = i;
                    break;
                }
            }
            return KEY_ID_STRING_ARRAY[keyCode].KeyString;
        }
        //创建键值对象
        public virtual KeyParam NewKeyParam(int id, int keyId, byte functionId, byte[] data, DeviceBase device, bool isCustom = false, bool fnLayer = false)
        {
            // Factory hook used by GetFunctionParam and RefreshFunctionParam for every key entry;
            // a derived keyboard can override it to return a KeyParam subtype without touching
            // those loops.
            return new KeyParam(id, keyId, functionId, data, device, isCustom, fnLayer);
        }
        //重写同步键值（两层一起读出来）
        public void GetFunctionParam()
        {
            // These two values are compared with the running position counter id, not with a key
            // id or usage id. Only one of them is used, and only while IsWinLock is true.
            int toggleCapsLockId = 0xE2;
            int toggleWinLockId = 0xE3;
            //准备FN层
            ObscFnKeyButtons.Clear();
            // The Fn layer is rebuilt first on purpose: the base-layer loop below writes into
            // ObscFnKeyButtons[id] for TMKEY entries, so building the layers the other way round
            // would index an empty collection. Both loops read the profile selected by
            // sel_profile_id.
            var listFnKeyButton = ObscProfiles[sel_profile_id].FnButtonsParam;
            int id = 0;
            // id is the position counter shared by FnButtonsParam, FnKeyButtonDefaultProfiles and
            // the rebuilt ObscFnKeyButtons, so the default list must be at least as long as the
            // profile list. An entry counts as custom when Compare reports a difference from the
            // default at the same position, and every entry here is created with the Fn-layer flag
            // set.
            foreach (var item in listFnKeyButton)
            {
                //创建
                var temp = NewKeyParam(id, item.KeyId, item.FunctionId, item.Data, this, !item.Compare(FnKeyButtonDefaultProfiles[id]), true);
                string name;
                // For a profile-switch key, Data[0] holds the target profile id. Context and Name
                // come from the first ObscProfileInfo entry with that ProfileId; if none matches,
                // both keep whatever NewKeyParam gave them.
                if ((byte)DCS.PROFILE_SWITCH == item.FunctionId)//配置切换键
                {
                    foreach (var profile in ObscProfileInfo)
                    {
                        if (item.Data[0] == profile.ProfileId)//更新配置名称
                        {
                            name = temp.Context = profile.Name;
                            temp.Name = name;
                            break;
                        }
                    }
                }
                else if ((byte)DCS.DOS == item.FunctionId || (byte)DCS.WINDOWS == item.FunctionId || (byte)DCS.MACOS == item.FunctionId || (byte)DCS.OTHER_OS == item.FunctionId)//配置名称
                {
                    // The four operating-system function ids copy the stored name only when it is
                    // non-empty, so an empty or null name leaves the label produced by NewKeyParam
                    // unchanged.
                    if (item.Name != null && item.Name.Length > 0)
                    {
                        temp.Name = item.Name ?? "";
                    }
                }
                else if ((byte)DCS.LAUNCH_APP == item.FunctionId)
                {
                    // An app-launch key keeps its target in Context, with null mapped to an empty
                    // string; Name is copied as is and may be null.
                    temp.Context = item.Context ?? "";
                    temp.Name = item.Name;
                }
                else if ((byte)DCS.AUDIO_MARCO == item.FunctionId)
                {
                    // An audio macro has no separate label: the context string, or an empty string
                    // when null, serves as both Context and Name.
                    string audioMarco = item.Context ?? "";
                    temp.Context = audioMarco;
                    temp.Name = audioMarco;
                }
                else if ((byte)DCS.LT_MARCO == item.FunctionId)
                {
                    // Both Context and Name are normalised so that null becomes an empty string.
                    temp.Context = item.Context ?? "";
                    temp.Name = item.Name ?? "";
                }
                //添加
                ObscFnKeyButtons.Add(temp);
                ++id;
            }

            //准备默认层
            ObscKeyButtons.Clear();
            // The base layer walks ButtonsParam with a fresh position counter; each entry is
            // compared with KeyButtonDefaultProfiles at the same position, so that list must be at
            // least as long.
            var listKeyButton = ObscProfiles[sel_profile_id].ButtonsParam;
            id = 0;
            foreach (var item in listKeyButton)
            {
                //判断当前的按键键值是否是默认按键键值
                bool isCustom = !item.Compare(KeyButtonDefaultProfiles[id]);
                //判断是否是Winlock模式下的大写灯
                bool isCapsLock = false;
                // With Win-lock on, exactly one position is forced to show as custom:
                // toggleCapsLockId in Mac mode, toggleWinLockId otherwise. With Win-lock off,
                // isCapsLock stays false and the flag comes only from the default comparison.
                if (IsWinLock)
                {
                    if (!IsMacMode)
                    {
                        isCapsLock = id == toggleWinLockId;
                    }
                    else
                    {
                        isCapsLock = id == toggleCapsLockId;
                    }
                }
                //创建
                var temp = NewKeyParam(id, item.KeyId, item.FunctionId, item.Data, this, isCustom | isCapsLock);
                //如果是配置切换
                if ((byte)DCS.PROFILE_SWITCH == item.FunctionId)
                {
                    foreach (var profile in ObscProfileInfo)
                    {
                        if (item.Data[0] == profile.ProfileId)//更新配置名称
                        {
                            temp.Context = profile.Name;
                            temp.Name = profile.Name;
                            break;
                        }
                    }
                }
                else if ((byte)DCS.DOS == item.FunctionId || (byte)DCS.WINDOWS == item.FunctionId || (byte)DCS.MACOS == item.FunctionId || (byte)DCS.OTHER_OS == item.FunctionId)//配置名称
                {
                    if (item.Name != null && item.Name.Length > 0)
                    {
                        temp.Name = item.Name ?? "";
                    }
                }
                else if ((byte)DCS.LAUNCH_APP == item.FunctionId)
                {
                    temp.Context = item.Context ?? "";
                    temp.Name = item.Name;
                }
                else if ((byte)DCS.AUDIO_MARCO == item.FunctionId)
                {
                    string audioMarco = item.Context ?? "";
                    temp.Context = audioMarco;
                    temp.Name = audioMarco;
                }
                else if ((byte)DCS.LT_MARCO == item.FunctionId)
                {
                    temp.Context = item.Context ?? "";
                    temp.Name = item.Name ?? "";
                }
                // A TMKEY entry with Data[0] 0x40 is the form KeyCodeToKeyData gives to code
                // 0xFFFE and KeyDataToKeyCode turns into HID_FK_FN1. When a base key holds it, the
                // Fn-layer entry at the same position is disabled, and it is also marked custom
                // unless the key id is 0x6B, which the table lists as "Fn".
                if (temp.FunctionId == (byte)DCS.TMKEY)
                {
                    if (temp.Data[0] == 0x40)
                    {
                        this.ObscFnKeyButtons[id].IsEnabled = false;
                        if (temp.KeyId != 0x6b)
                            this.ObscFnKeyButtons[id].IsCustom = true;
                    }
                }
                //添加
                ObscKeyButtons.Add(temp);
                ++id;
            }
        }
        /// <summary>
        /// Incremental form of GetFunctionParam: it rebuilds an entry only when its FunctionId or
        /// Data differ from what the observable collection already holds, so unchanged entries keep
        /// their objects and flags. Both collections must already hold one entry per profile key,
        /// which GetFunctionParam or ProfileButtonToParam provide.
        /// </summary>
        public void RefreshFunctionParam()
        {
            var listFnKeyButton = ObscProfiles[sel_profile_id].FnButtonsParam;
            int id = 0;
            foreach (var item in listFnKeyButton)
            {
                // A difference in either the function id or any data byte counts as a change; name
                // and context alone do not trigger a rebuild.
                if (item.FunctionId != ObscFnKeyButtons[id].FunctionId ||
                   !EqualsBytes(item.Data, ObscFnKeyButtons[id].Data))
                {
                    //判断当前的按键键值是否是默认按键键值
                    bool isCustom = !item.Compare(FnKeyButtonDefaultProfiles[id]);
                    //创建
                    var temp = NewKeyParam(id, item.KeyId, item.FunctionId, item.Data, this, isCustom, true);
                    string name;
                    if ((byte)DCS.PROFILE_SWITCH == item.FunctionId)//配置切换键
                    {
                        foreach (var profile in ObscProfileInfo)
                        {
                            if (item.Data[0] == profile.ProfileId)//更新配置名称
                            {
                                name = temp.Context = profile.Name;
                                temp.Name = name;
                                break;
                            }
                        }
                    }
                    else if ((byte)DCS.DOS == item.FunctionId || (byte)DCS.WINDOWS == item.FunctionId || (byte)DCS.MACOS == item.FunctionId || (byte)DCS.OTHER_OS == item.FunctionId)//配置名称
                    {
                        if (item.Name != null && item.Name.Length > 0)
                        {
                            temp.Name = item.Name ?? "";
                        }

                    }
                    else if ((byte)DCS.LAUNCH_APP == item.FunctionId)
                    {
                        temp.Context = item.Context ?? "";
                        temp.Name = item.Name;
                    }
                    else if ((byte)DCS.AUDIO_MARCO == item.FunctionId)
                    {
                        string audioMarco = item.Context ?? "";
                        temp.Context = audioMarco;
                        temp.Name = audioMarco;
                    }
                    else if ((byte)DCS.LT_MARCO == item.FunctionId)
                    {
                        temp.Context = item.Context ?? "";
                        temp.Name = item.Name ?? "";
                    }
                    //添加
                    ObscFnKeyButtons[id] = temp;
                    // id advances in both branches so that the position stays aligned with the
                    // default list and the observable collection.
                    ++id;
                }
                else
                {
                    ++id;
                }
            }

            //准备默认层
            var listKeyButton = ObscProfiles[sel_profile_id].ButtonsParam;
            id = 0;
            foreach (var item in listKeyButton)
            {
                if (item.FunctionId != ObscKeyButtons[id].FunctionId ||
                !EqualsBytes(item.Data, ObscKeyButtons[id].Data))
                {
                    //判断当前的按键键值是否是默认按键键值
                    bool isCustom = !item.Compare(KeyButtonDefaultProfiles[id]);
                    // isCapsLock is always false here, so in the refresh the custom flag comes
                    // only from comparing with the default entry at the same position.
                    bool isCapsLock = false;
                    //创建
                    var temp = NewKeyParam(id, item.KeyId, item.FunctionId, item.Data, this, isCustom | isCapsLock);
                    //如果是配置切换
                    if ((byte)DCS.PROFILE_SWITCH == item.FunctionId)
                    {
                        foreach (var profile in ObscProfileInfo)
                        {
                            if (item.Data[0] == profile.ProfileId)//更新配置名称
                            {
                                temp.Context = profile.Name;
                                temp.Name = profile.Name;
                                break;
                            }
                        }
                    }
                    else if ((byte)DCS.DOS == item.FunctionId || (byte)DCS.WINDOWS == item.FunctionId || (byte)DCS.MACOS == item.FunctionId || (byte)DCS.OTHER_OS == item.FunctionId)//配置名称
                    {
                        if (item.Name != null && item.Name.Length > 0)
                        {
                            temp.Name = item.Name ?? "";
                        }
                    }
                    else if ((byte)DCS.LAUNCH_APP == item.FunctionId)
                    {
                        temp.Context = item.Context ?? "";
                        temp.Name = item.Name;
                    }
                    else if ((byte)DCS.AUDIO_MARCO == item.FunctionId)
                    {
                        string audioMarco = item.Context ?? "";
                        temp.Context = audioMarco;
                        temp.Name = audioMarco;
                    }
                    else if ((byte)DCS.LT_MARCO == item.FunctionId)
                    {
                        temp.Context = item.Context ?? "";
                        temp.Name = item.Name ?? "";
                    }
                    // The TMKEY rule is rechecked only for base entries that changed; the Fn-layer
                    // entry at the same position is updated in place.
                    if (temp.FunctionId == (byte)DCS.TMKEY)
                    {
                        if (temp.Data[0] == 0x40)
                        {
                            this.ObscFnKeyButtons[id].IsEnabled = false;
                            if (temp.KeyId != 0x6b)
                                this.ObscFnKeyButtons[id].IsCustom = true;
                        }
                    }
                    //添加
                    ObscKeyButtons[id] = temp;
                    ++id;
                }
                else
                {
                    ++id;
                }
            }
        }
        /// <summary>
        /// Resolves the key's display name through GetKeyString and hands the button at position id
        /// to the label object; the overload below does the same with a single button instead of a
        /// collection.
        /// </summary>
        public virtual void SetKeyLabelParam(ObservableCollection<KeyButtonParamBase> listButtons, KeyLabelParam keyLabelParam, KeyButtonInformation buttonInformation, int id, int keyId)
        {
            keyLabelParam.SetKeyLabelParam(id, listButtons[id], GetKeyString(keyId), buttonInformation, this);
        }
        public virtual void SetKeyLabelParam(KeyButtonParamBase listButton, KeyLabelParam keyLabelParam, KeyButtonInformation buttonInformation, int id, int keyId)
        {
            keyLabelParam.SetKeyLabelParam(id, listButton, GetKeyString(keyId), buttonInformation, this);
        }
        /// <summary>
        /// Builds a new travel label filled from one key's layout information and its HyKeyParam.
        /// </summary>
        public virtual TravelLabelParam SetTravelLabelParam(KeyButtonInformation keyButton, HyKeyParam keyParam)
        {
            TravelLabelParam travelInfomationParam = new TravelLabelParam();

            travelInfomationParam.SetTravelLabelParam(keyButton, keyParam);

            return travelInfomationParam;
        }
        /// <summary>
        /// Builds one label per button, pairing button index with KeyButtonInformations[index], so
        /// the information list must be at least as long as the buttons. Only the first five Data
        /// bytes are copied, so every button needs at least five. SetUneditableKey runs first and
        /// may change IsEnabled on the source button before the label reads it.
        /// </summary>
        public virtual ObservableCollection<KeyLabelParam> KeyParamToKeyLabelParam(ObservableCollection<KeyButtonParamBase> listButtons)
        {
            ObservableCollection<KeyLabelParam> list = new ObservableCollection<KeyLabelParam>();
            int count = listButtons.Count;
            for (int index = 0; index < count; index++)
            {
                KeyLabelParam tmp = new KeyLabelParam();
                var keyButton = KeyButtonInformations[index];
                tmp.FunctionId = (byte)(listButtons[index].FunctionId);
                tmp.Data = new byte[5];
                Buffer.BlockCopy(listButtons[index].Data, 0, tmp.Data, 0, 5);
                tmp.KeyId = (short)(listButtons[index].KeyId);
                int keyId = listButtons[index].KeyId;
                SetUneditableKey(keyId, listButtons[index]);
                SetKeyLabelParam(listButtons, tmp, keyButton, index, keyId);
                list.Add(tmp);
            }
            return list;
        }
        /// <summary>
        /// For each layout key, takes the first HyKeyParam whose KeyId matches in its low 16 bits.
        /// A layout key without a match adds nothing, so the result can be shorter than
        /// KeyButtonInformations and its indexes need not line up with it.
        /// </summary>
        public ObservableCollection<TravelLabelParam> KeyParamToKeyTravelLabelParam()
        {
            ObservableCollection<TravelLabelParam> list = new ObservableCollection<TravelLabelParam>();
            int count = KeyButtonInformations.Count;
            for (int index = 0; index < count; index++)
            {
                TravelLabelParam tmp = new TravelLabelParam();
                var keyButton = KeyButtonInformations[index];
                foreach (var item in HyKeyParams)
                {
                    if (keyButton.KeyId == (item.KeyId & 0xFFFF))
                    {
                        tmp.SetTravelLabelParam(keyButton, item);
                        list.Add(tmp);
                        break;
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// Decides editability in three tiers. The Fn key (0x6B) and any system, lighting,
        /// connection or test function listed first are disabled. The RGB, RGB_SIDE, RGB_LED and
        /// LTR functions return with IsEnabled untouched. Everything else is judged by its usage
        /// id; a key no rule matches keeps its current IsEnabled.
        /// </summary>
        public virtual void SetUneditableKey(int keyId, KeyButtonParamBase keyButton)
        {
            if (keyId == 0x6B || keyButton.FunctionId == (byte)DCS.RADICAL || keyButton.FunctionId == (byte)DCS.RGB_ADD_BANK || keyButton.FunctionId == (byte)DCS.SWITCH_BLUETOOTH || keyButton.FunctionId == (byte)DCS.CHANGE_COMBINATION
                 || keyButton.FunctionId == (byte)DCS.RGB_LIGHTH || keyButton.FunctionId == (byte)DCS.RGB_LIGHTL || keyButton.FunctionId == (byte)DCS.CONTINER
                 || keyButton.FunctionId == (byte)DCS.PROFILE_NAME || keyButton.FunctionId == (byte)DCS.RT_SENSITIVE || keyButton.FunctionId == (byte)DCS.RGB_SPEED
                 || keyButton.FunctionId == (byte)DCS.LOCK_WIN || keyButton.FunctionId == (byte)DCS.FACTORY || keyButton.FunctionId == (byte)DCS.WIN_C_ATL
                  || keyButton.FunctionId == (byte)DCS.WIN_LOCK || keyButton.FunctionId == (byte)DCS.RATE_TEST
                    || keyButton.FunctionId == (byte)DCS.SPEED || keyButton.FunctionId == (byte)DCS.RGB_STRIP_MODE || keyButton.FunctionId == (byte)DCS.RECEIVER
                      || keyButton.FunctionId == (byte)DCS.NANRF_TEST || keyButton.FunctionId == (byte)DCS.QUICK_SCAN
                      || keyButton.FunctionId == (byte)DCS.GAME_MODE || keyButton.FunctionId == (byte)DCS.TRAVEL_LOOP || keyButton.FunctionId == (byte)DCS.RGB_TURN_ON
                      )
            {
                keyButton.IsEnabled = false;
            }
            else if (keyButton.FunctionId == (byte)DCS.RGB || keyButton.FunctionId == (byte)DCS.RGB_SIDE
                 || keyButton.FunctionId == (byte)DCS.RGB_LED || keyButton.FunctionId == (byte)DCS.LTR)
            {
                return;
            }
            else
            {
                // The key id is truncated to a byte before conversion, so only its low eight bits
                // select the usage id.
                int usageId = KeyIdToKeyUsageId((byte)keyButton.KeyId);
                DebugString(string.Format("KeyId ={0:X4}", usageId));
                // Usage ids 0x3A to 0x45 follow the function-key range of the HID keyboard page.
                // Example: a key whose usage id is 0x3C stays editable only when
                // IsSupportFBtnEnabled is true and is disabled otherwise.
                if ((usageId >= 0x3A) && (usageId <= 0x45))//f1-f12键
                {
                    if (!IsSupportFBtnEnabled)
                    {
                        keyButton.IsEnabled = false;
                        return;
                    }
                    keyButton.IsEnabled = true;
                    return;
                }
                if ((usageId == 0xE2) || (usageId == 0xE6))//left and right alt
                {
                    keyButton.IsEnabled = false;
                    return;
                }
                if ((usageId == 0xE3) || (usageId == 0xE7))//left and right win
                {
                    keyButton.IsEnabled = false;
                    return;
                }
                // Like the function-key range, this pair follows IsSupportFBtnEnabled instead of
                // being disabled outright.
                if ((usageId == 0xE4) || (usageId == 0xE8))//left and right ctrl
                {
                    if (!IsSupportFBtnEnabled)
                        keyButton.IsEnabled = false;
                    else
                        keyButton.IsEnabled = true;
                    return;
                }
                if (((usageId & 0xFFFF) == 0xF000) ||
                    ((usageId & 0xFFFF) == 0xF001) ||
                    (0xFFFE == (usageId & 0xFFFF)))
                {
                    keyButton.IsEnabled = false;
                    return;
                }
                // A zero low word means the key id has no usage id, so there is nothing to remap
                // and the key is locked.
                if ((usageId & 0xFFFF) == 0)
                {
                    keyButton.IsEnabled = false;
                    return;
                }
            }
        }
        /// <summary>
        /// Probes the device's static shape. The key id list is rebuilt from KeyButtonInformations
        /// as the low 16 bits of each key id, the LED region list is rebuilt, the Win-lock and Mac
        /// states are read, and travel data is loaded for ITravel devices. rtn is never changed, so
        /// the method always returns true whatever the device calls report.
        /// </summary>
        public override bool GetHardWare()
        {
            bool rtn = true;
            KeyButtonCount = (uint)KeyButtonInformations.Count;
            KeyButtonIdList = new short[KeyButtonCount];
            for (int i = 0; i < KeyButtonCount; ++i)
            {
                KeyButtonIdList[i] = (short)(KeyButtonInformations[i].KeyId & 0xFFFF);
            }

            // This class implements IKeyboard, so the cast always succeeds and the region list is
            // rebuilt for every instance. Regions are numbered by their position in RegionIds, and
            // each takes its type, name id and effect list from the parallel arrays at that
            // position.
            if (this as IKeyboard != null)
            {
                byte[] ledIds = RegionIds;
                int count = ledIds.Length;
                RegionList.Clear();
                for (int i = 0; i < count; i++)
                {
                    HyLedRegion region = new HyLedRegion();
                    region.LedId = ledIds[i];
                    region.LedType = LedRegionType[i];
                    region.ID = i;
                    region.NameId = RegionNameLangId[i];
                    region.EffectList = new List<byte>(LedEffects[i]);
                    RegionList.Add(region);
                }
            }

            // The ref variables start false and the methods' return values are ignored, so a state
            // the device does not report reads as false. Setting the properties afterwards raises
            // change notifications only for real changes.
            if (IsSuportWinLock)
            {
                bool isWinLock = false;
                bool isMacMode = false;
                //获得winLock状态
                GetWinLockStatus(ref isWinLock);
                GetWinMacStatus(ref isMacMode);
                IsWinLock = isWinLock;
                IsMacMode = isMacMode;
            }

            // Only keyboards that also implement ITravel load sensitivity and travel mode here.
            if (this is ITravel)
            {
                GetTravelInformation();
            }
            return rtn;
        }
        /// <summary>
        /// Takes the probed shape from another keyboard of this type instead of querying the
        /// device. If the source has no keys, nothing is copied and false is returned. Otherwise
        /// the result is true only for an LED device whose source has at least one region; a
        /// non-LED keyboard returns false even though its key ids were copied.
        /// </summary>
        public override bool CopyHardWare(DeviceBase device)
        {
            bool rtn = false;
            var hardwareDevice = device as HyOHIDKeyboard;
            if (hardwareDevice != null)
            {
                KeyButtonCount = hardwareDevice.KeyButtonCount;
                if (KeyButtonCount != 0)
                {
                    KeyButtonIdList = new short[KeyButtonCount];
                    // KeyButtonIdList is allocated fresh and filled element by element, so later
                    // changes to the source's id array do not reach this keyboard.
                    Array.Copy(hardwareDevice.KeyButtonIdList, KeyButtonIdList, KeyButtonCount);

                    if (IsLedDevice)
                    {
                        rtn = hardwareDevice.RegionList.Count > 0;
                        if (rtn)
                        {
                            // The new list is separate from the source list but holds the same
                            // HyLedRegion objects, so changing a region's properties affects both
                            // keyboards.
                            RegionList = new List<HyLedRegion>(hardwareDevice.RegionList);
                        }
                    }
                    //操作winlock
                    if (IsSuportWinLock)
                    {
                        IsWinLock = hardwareDevice.IsWinLock;
                        IsMacMode = hardwareDevice.IsMacMode;
                    }

                    if (this is ITravel)
                    {
                        GetTravelInformation();
                    }
                }
            }
            return rtn;
        }
        /// <summary>
        /// Builds a plain profile header with empty key and LED lists; GetMemorryProfile fills
        /// those lists afterwards.
        /// </summary>
        public override ProfileBase CreateProfile(int id, byte profileId, string name, bool isOnBoard)
        {
            return new ProfileBase()
            {
                ProfileId = profileId,
                Name = name,
                IsOnBoard = isOnBoard,
                ID = id
            };
        }
        //把数据数据给顶层数据
        public override bool GetMemorryProfile(int selId, out ProfileBase profile)
        {
            // rtn first records whether selId lies inside the on-board range and becomes the
            // profile's IsOnBoard flag. With multi-profile support the device profile id equals
            // selId; otherwise it is selId + 1 inside the range and 1 outside it. Example:
            // single-profile mode with selId 0 gives profile id 1 and the name "Profile 1";
            // multi-profile mode with selId 2 gives id 2 and "Profile 2".
            bool rtn = selId < MAX_MEMORY_PROFILE;
            byte profileId = 0x00;
            //如果当前是多配置结构则返回对应的配置值，如果不是则返回对应的值
            profileId = IsSupportMultiProfiles ? (byte)(selId) : (byte)(rtn ? (selId + 1) : 1);

            string name = string.Format("Profile {0}", profileId);
            profile = CreateProfile(selId, profileId, name, rtn);
            //读取hyKeyParam
            if (IsSupportMultiProfiles)
                ReadLayoutInfo(out HyKeyParams);
            else
                ReadLayoutInfo(out profile.HyKeyParams);
            //创建好对应的Key值
            rtn = GetKeyFunctionParamList(profileId, HyKeyParams, KeyButtonIdList, ref profile.ButtonsParam, ref profile.FnButtonsParam);
            if (rtn && IsSupportLed)
            {
                //灯光数据
                LedInterface.GetLedParam(this, profileId, ref profile.LedParams);
            }
            return rtn;
        }
        /// <summary>
        /// Rebuilds both observable layers straight from the selected profile through
        /// ToKeyButtonParamBase; unlike GetFunctionParam it does not fill in profile-switch names
        /// or the custom flags.
        /// </summary>
        public void ProfileButtonToParam()
        {
            ObscKeyButtons.Clear();
            ObscFnKeyButtons.Clear();
            int id = 0;
            foreach (var buttonParam in ObscProfiles[sel_profile_id].ButtonsParam)
            {
                ObscKeyButtons.Add(buttonParam.ToKeyButtonParamBase(id, this));
                ++id;
            }
            id = 0;
            foreach (var buttonParam in ObscProfiles[sel_profile_id].FnButtonsParam)
            {
                ObscFnKeyButtons.Add(buttonParam.ToKeyButtonParamBase(id, this));
                ++id;
            }
        }
        /// <summary>
        /// Produces one base entry and one Fn entry per HyKeyParam, pairing position i with
        /// idList[i], so idList must have at least as many entries as keyParams. Both lists are
        /// cleared first, so the profile ends up holding exactly count entries per layer. Always
        /// returns true.
        /// </summary>
        public bool GetKeyFunctionParamList(byte profileId, List<HyKeyParam> keyParams, short[] idList, ref List<ProfileKeyButtonParam> listKeyParam, ref List<ProfileKeyButtonParam> listFnKeyParam)
        {
            listKeyParam.Clear();
            listFnKeyParam.Clear();
            var isOk = true;
            int count = keyParams.Count;
            for (int i = 0; i < count; i++)
            {

                short keyId = idList[i];
                byte functionId = 0;
                byte[] data = new byte[5];
                // KeyCodeToKeyData assigns a new array to data on every call, so the Fn-layer
                // decode below does not overwrite the bytes already handed to the base-layer
                // entry.
                KeyCodeToKeyData(keyParams[i], 0, ref functionId, ref data);

                ProfileKeyButtonParam keyParam = new ProfileKeyButtonParam(keyId, functionId, data);
                listKeyParam.Add(keyParam);

                KeyCodeToKeyData(keyParams[i], 1, ref functionId, ref data);

                ProfileKeyButtonParam fnKeyParam = new ProfileKeyButtonParam(keyId, functionId, data);
                listFnKeyParam.Add(fnKeyParam);
            }
            return isOk;
        }
        /// <summary>
        /// Encodes a function id and its data bytes into the 16-bit code the device stores per
        /// layer; it is the inverse of KeyCodeToKeyData for the codes both handle. A function id
        /// without a case, or a sub-value no branch matches, yields 0.
        /// </summary>
        protected override short KeyDataToKeyCode(byte functionId, byte[] data)
        {
            short showData = 0;
            switch ((DCS)functionId)
            {
                case DCS.MOUSE_BUTTON:
                    // Button numbers 1 to 5 map to left, right, middle, forward and back, the same
                    // numbering KeyCodeToKeyData writes; any other value leaves 0.
                    if (data[0] == 0x01)
                        showData = (short)HID_MOUSE_BT_LEFT;
                    else if (data[0] == 0x02)
                        showData = (short)HID_MOUSE_BT_RIGHT;
                    else if (data[0] == 0x03)
                        showData = (short)HID_MOUSE_BT_MIDDLE;
                    else if (data[0] == 0x05)
                        showData = (short)HID_MOUSE_BT_BACK;
                    else if (data[0] == 0x04)
                        showData = (short)HID_MOUSE_BT_FORWARD;
                    break;
                // data[0] 0 means a plain key whose code is data[1]; otherwise data[0] must hold
                // exactly one modifier bit, and bit n becomes code 0xE0 + n. Example: data[0] 0x04
                // gives 0xE2, while 0x05, with two bits set, matches no branch and gives 0.
                case DCS.COMBINED://如果是组合键
                    if (data[0] == 0X00)
                    {
                        showData = (short)(data[1] & 0xFF);
                    }
                    else if (data[0] == 0x01)
                    {
                        showData = 0xE0;
                    }
                    else if (data[0] == 0x02)
                    {
                        showData = 0xE1;
                    }
                    else if (data[0] == 0x04)
                    {
                        showData = 0xE2;
                    }
                    else if (data[0] == 0x08)
                    {
                        showData = 0xE3;
                    }
                    else if (data[0] == 0x10)
                    {
                        showData = 0xE4;
                    }
                    else if (data[0] == 0x20)
                    {
                        showData = 0xE5;
                    }
                    else if (data[0] == 0x40)
                    {
                        showData = 0xE6;
                    }
                    else if (data[0] == 0x80)
                    {
                        showData = 0xE7;
                    }
                    break;
                case DCS.CONSUMER:
                    // data[0] is the high byte and data[1] the low byte, with 0x1100 OR-ed in.
                    // Example: data {0x00, 0xE9} gives 0x11E9.
                    showData = (short)((data[1]) | ((data[0]) << 8) | 0x1100);
                    break;
                case DCS.MUSIC:
                    // The high byte is data[0] with its top two bits forced on. Example: data
                    // {0x00, 0xCD} gives 0xC0CD, negative as a short but with the same bit
                    // pattern; KeyCodeToKeyData recovers data[0] from the low nibble of the high
                    // byte and data[1] from the low byte, so values of data[0] up to 0x0F survive
                    // the round trip.
                    showData = (short)((data[1]) | ((data[0] | 0xC0) << 8));
                    break;
                case DCS.RGB:
                    showData = (short)HID_FK_RGB;
                    break;
                case DCS.LOCK_WIN:
                    showData = (short)HID_FK_LOCK_WIN;
                    break;

                case DCS.WHEEL:
                    // Direction is carried by data[0]: 0xFF selects one direction and any other
                    // value the opposite, matching the 0xFF and 0x01 that KeyCodeToKeyData writes.
                    // The horizontal wheel below follows the same rule.
                    showData = (short)(data[0] == 0xFF ? HID_MOUSE_BT_ZVL : HID_MOUSE_BT_ZVR);
                    break;
                case DCS.HORIZON_WHEEL:
                    showData = (short)((data[0] == 0xFF) ? HID_MOUSE_BT_ZHL : HID_MOUSE_BT_ZHR);
                    break;
                case DCS.CHANGE_COMBINATION://如果是模式切换
                    // Only data[0] equal to 1 selects the USB code; every other value, including
                    // the 0 that KeyCodeToKeyData leaves for the RF code, selects RF pairing.
                    showData = (short)(data[0] == 0x01 ? HID_FK_MODE_USB : HID_FK_MODE_PAIR_RF);
                    break;
                case DCS.SWITCH_BLUETOOTH:
                    // Bluetooth slots 0, 1 and 2 map to the three pairing codes; any other slot
                    // leaves 0.
                    if (data[0] == 0x00)
                        showData = (short)HID_FK_MODE_PAIR_BLE1;
                    else if (data[0] == 0x01)
                        showData = (short)HID_FK_MODE_PAIR_BLE2;
                    else if (data[0] == 0x02)
                        showData = (short)HID_FK_MODE_PAIR_BLE3;
                    break;
                case DCS.RGB_SPEED:
                    // The speed direction is read from data[1], not data[0]: 1 selects the high
                    // code and anything else the low code, matching KeyCodeToKeyData, which sets
                    // data[1] only for the high code.
                    showData = (short)((data[1] == 0x01) ? HID_FK_RGB_SPEEDH : HID_FK_RGB_SPEEDL);
                    break;

                case DCS.LTR:
                    // With data[0] 1, data[1] 1 selects the light code and otherwise data[2] 1
                    // selects high and anything else low. With any other data[0], data[2] 0
                    // selects side high and anything else side low. Example: the side entries
                    // KeyCodeToKeyData writes, data[0] 0x04 with data[2] 0 or 1, decode back to
                    // SIDE_LIGHTH or SIDE_LIGHTL.
                    showData = (short)(data[0] == 0x01 ? (data[1] == 0x01 ? HID_FK_RGB_LIGHT : (data[2] == 0x01 ? HID_FK_RGB_LIGHTH : HID_FK_RGB_LIGHTL)) : (data[2] == 0x00 ? HID_FK_RGB_SIDE_LIGHTH : HID_FK_RGB_SIDE_LIGHTL));
                    break;
                case DCS.RGB_LED:
                    // data[0] 1 gives the colour code unless data[1] is 0xFF, which gives the
                    // write-all code; data[0] 0 gives the side colour; data[0] 2 picks red, green
                    // or blue from data[2] 0, 1 or 2. Any other combination leaves 0.
                    if (data[0] == 0x01)
                        showData = (short)(data[1] != 0xFF ? HID_FK_RGB_COLOR : HID_FK_RGB_ALL_WRITE);
                    else if (data[0] == 0x00)
                        showData = (short)(HID_FK_RGB_SIDE_COLOR);
                    else if (data[0] == 0x02)
                    {
                        if (data[2] == 0x00)
                        {
                            showData = (short)(HID_FK_LIGHT_RED);
                        }
                        else if (data[2] == 0x01)
                        {
                            showData = (short)(HID_FK_LIGHT_GREEN);
                        }
                        else if (data[2] == 0x02)
                        {
                            showData = (short)(HID_FK_LIGHT_BLUE);
                        }
                    }
                    break;
                case DCS.SPEED:
                    showData = (short)(HID_FK_RATE_CHANGE);
                    break;
                case DCS.RGB_STRIP_MODE:
                    showData = (short)(HID_FK_RGB_STRIP_MODE);
                    break;
                case DCS.RECEIVER:
                    {
                        // Receiver parameters 1 to 4 map to the four parameter codes; other values
                        // leave 0.
                        switch (data[0])
                        {
                            case 0x01:
                                showData = (short)HID_FK_PARAM_1;
                                break;
                            case 0x02:
                                showData = (short)HID_FK_PARAM_2;
                                break;
                            case 0x03:
                                showData = (short)HID_FK_PARAM_3;
                                break;
                            case 0x04:
                                showData = (short)HID_FK_PARAM_4;
                                break;
                        }
                    }
                    break;
                case DCS.NANRF_TEST:
                    showData = (short)(HID_FK_RF_TEST);
                    break;
                case DCS.QUICK_SCAN:
                    showData = (short)(HID_FK_QUICK_SCAN);
                    break;
                case DCS.GAME_MODE:
                    showData = (short)(HID_FK_GAME_MODE);
                    break;
                case DCS.RGB_SUB_COLOR:
                    showData = (byte)HID_FK_RGB_SUB_COLOR;
                    break;
                case DCS.TRAVEL_LOOP:
                    showData = (short)(HID_FK_TRAVEL_LOOP);
                    break;
                case DCS.RGB_TURN_ON:
                    showData = (byte)HID_FK_RGB_TURN_ON;
                    break;
                case DCS.WIN_SHORT:
                    showData = (byte)HID_FK_WIN_SHORT;
                    break;
                case DCS.TMKEY:
                    {
                        // Data[0] 0x40 gives the Fn code and 0x41 the extension-layer code, the
                        // pair KeyCodeToKeyData builds from 0xFFFE and 0xF002.
                        if (data[0] == 0X40)
                        {
                            showData = (short)HID_FK_FN1;//功能键
                        }
                        else if (data[0] == 0X41)
                        {
                            showData = (short)HID_FK_FN2;//拓展层
                        }
                        break;
                    }
            }
            return showData;
        }
        /// <summary>
        /// Decodes one layer of a key's device code into a function id and five data bytes. data is
        /// always replaced by a new zeroed array and the function id starts as NONE, so an
        /// unrecognised code yields NONE with zero data. A key in macro work mode ignores both
        /// layer codes and yields MARCO with the macro index in data[0].
        /// </summary>
        protected void KeyCodeToKeyData(HyKeyParam param, byte layer, ref byte functionId, ref byte[] data)
        {
            functionId = (byte)DCS.NONE;
            data = new byte[5];
            if (OHIDWorkModeParam.MACRO == (OHIDWorkModeParam)param.WorkMode)//如果是宏
            {
                functionId = (byte)DCS.MARCO;
                data[0] = MacroAdreesToIndex(param.MacroAddress);
                return;
            }
            short code = 0;
            // On layer 0 the raw value 0x01 stands for the Fn function. On layer 1 the same value
            // means the key repeats its layer-0 code. Example: Key_Id_F0 0x04 with Key_Id_F1 0x01
            // decodes layer 1 from 0x04, giving COMBINED with data[1] 0x04.
            if (layer == 0)
            {
                code = param.Key_Id_F0 == 0x01 ? (short)HID_FK_FN1 : param.Key_Id_F0;
            }
            if (layer == 1)
            {
                code = param.Key_Id_F1 == 0x01 ? param.Key_Id_F0 : param.Key_Id_F1;
            }
            // Mouse codes are recognised by their top nibble; a mouse-group code that none of the
            // branches below names leaves NONE.
            if ((code & 0xF000) == HID_UT_ID_MOUSE)//如果是鼠标
            {
                if (code == (short)HID_MOUSE_BT_LEFT)
                {
                    functionId = (byte)DCS.MOUSE_BUTTON;
                    data[0] = 0x01;
                }
                else if (code == (short)HID_MOUSE_BT_RIGHT)
                {
                    functionId = (byte)DCS.MOUSE_BUTTON;
                    data[0] = 0x02;
                }
                else if (code == (short)HID_MOUSE_BT_MIDDLE)
                {
                    functionId = (byte)DCS.MOUSE_BUTTON;
                    data[0] = 0x03;
                }
                else if (code == (short)HID_MOUSE_BT_FORWARD)
                {
                    functionId = (byte)DCS.MOUSE_BUTTON;
                    data[0] = 0x04;
                }
                else if (code == (short)HID_MOUSE_BT_BACK)
                {
                    functionId = (byte)DCS.MOUSE_BUTTON;
                    data[0] = 0x05;
                }
                else if (code == (short)HID_MOUSE_BT_ZVR)
                {
                    //如果是滚轮
                    functionId = (byte)DCS.WHEEL;
                    data[0] = 0x01;
                }
                else if (code == (short)HID_MOUSE_BT_ZVL)
                {
                    //如果是滚轮
                    functionId = (byte)DCS.WHEEL;
                    data[0] = 0xFF;
                }
                else if (code == (short)HID_MOUSE_BT_ZHR)
                {
                    functionId = (byte)DCS.HORIZON_WHEEL;
                    data[0] = 0x01;
                }
                else if (code == (short)HID_MOUSE_BT_ZHL)
                {
                    functionId = (byte)DCS.HORIZON_WHEEL;
                    data[0] = 0xFF;
                }
            }
            else
            {
                // These exact-code tests must stay ahead of the 0xC000 mask test further down:
                // 0xFFFE, for one, has both top bits set and would otherwise be decoded as MUSIC.
                if (code == (short)HID_FK_SYS_FACTORY)
                {
                    functionId = (byte)DCS.FACTORY;
                    data[1] = 0x03;
                }
                else if (code == (short)HID_FK_SYS_WIN || code == (short)HID_FK_LOCK_WIN)
                {
                    functionId = (byte)DCS.LOCK_WIN;
                }
                else if (code == (short)HID_FK_WIN_C_ALT)
                {
                    functionId = (byte)DCS.WIN_C_ATL;
                    data[1] = 0x03;
                }
                else if (code == (short)HID_FK_RGB)
                {
                    functionId = (byte)DCS.RGB;
                }
                else if (code == (short)HID_FK_RGB_LIGHTH)
                {
                    functionId = (byte)DCS.RGB_LIGHTH;
                }
                else if (code == (short)HID_FK_RGB_LIGHTL)
                {
                    functionId = (byte)DCS.RGB_LIGHTL;
                }
                else if (code == (short)HID_FK_RGB_SPEEDH)
                {
                    functionId = (byte)DCS.RGB_SPEED;
                    data[1] = 0x01;
                }
                else if (code == (short)HID_FK_RGB_SPEEDL)
                {
                    functionId = (byte)DCS.RGB_SPEED;
                }
                else if (code == (short)HID_FK_RGB_COLOR)
                {
                    functionId = (byte)DCS.CONTINER;
                }
                else if (code == (short)HID_FK_RGB_SIDE)
                {
                    functionId = (byte)DCS.RGB_SIDE;
                    data[0] = 0x04;
                    data[1] = 0x01;
                }
                else if (code == (short)HID_FK_RGB_SIDE_LIGHTH)
                {
                    functionId = (byte)DCS.LTR;
                    data[0] = 0x04;
                    data[2] = 0x00;
                }
                else if (code == (short)HID_FK_RGB_SIDE_LIGHTL)
                {
                    functionId = (byte)DCS.LTR;
                    data[0] = 0x04;
                    data[2] = 0x01;
                }
                else if (code == (short)HID_FK_RGB_SIDE_COLOR)
                {
                    functionId = (byte)DCS.RGB_LED;
                    data[0] = 0x00;
                    data[1] = 0x01;
                }
                else if (code == (short)HID_FK_RGB_ALL_WRITE)
                {
                    functionId = (byte)DCS.RGB_LED;
                    data[0] = 0x01;
                    data[1] = 0xFF;
                }
                else if ((code & 0xFFFF) == 0xFFFE)
                {
                    functionId = (byte)DCS.TMKEY;
                    data[0] = 0x40;
                }
                else if ((code & 0xFFFF) == 0xF002)
                {
                    functionId = (byte)DCS.TMKEY;
                    data[0] = 0x41;
                }
                else if (code == (short)HID_FK_MODE_USB)
                {
                    functionId = (byte)DCS.CHANGE_COMBINATION;
                    data[0] = 0x01;
                }
                else if (code == (short)HID_FK_MODE_PAIR_RF)
                {
                    functionId = (byte)DCS.CHANGE_COMBINATION;
                }
                else if (code == (short)HID_FK_MODE_PAIR_BLE1)
                {
                    functionId = (byte)DCS.SWITCH_BLUETOOTH;
                }
                else if (code == (short)HID_FK_MODE_PAIR_BLE2)
                {
                    functionId = (byte)DCS.SWITCH_BLUETOOTH;
                    data[0] = 0x01;
                }
                else if (code == (short)HID_FK_MODE_PAIR_BLE3)
                {
                    functionId = (byte)DCS.SWITCH_BLUETOOTH;
                    data[0] = 0x02;
                }
                else if ((code & 0xFFFF) == (HID_FK_RATE_CHANGE & 0XFFFF))
                {
                    functionId = (byte)DCS.SPEED;
                }
                else if ((code & 0xFFFF) == (HID_FK_RGB_LIGHT & 0XFFFF))
                {
                    functionId = (byte)DCS.LTR;
                    data[0] = 0x01;
                    data[1] = 0x01;
                }
                else if (code == (short)HID_FK_RGB_STRIP_MODE)
                {
                    functionId = (byte)DCS.RGB_STRIP_MODE;
                }
                else if (code == (short)HID_FK_PARAM_1)
                {
                    functionId = (byte)DCS.RECEIVER;
                    data[0] = 0x01;
                }
                else if (code == (short)HID_FK_PARAM_2)
                {
                    functionId = (byte)DCS.RECEIVER;
                    data[0] = 0x02;
                }
                else if (code == (short)HID_FK_PARAM_3)
                {
                    functionId = (byte)DCS.RECEIVER;
                    data[0] = 0x03;
                }
                else if (code == (short)HID_FK_PARAM_4)
                {
                    functionId = (byte)DCS.RECEIVER;
                    data[0] = 0x04;
                }
                else if (code == (short)HID_FK_RF_TEST)
                {
                    functionId = (byte)DCS.NANRF_TEST;
                }
                else if (code == (short)HID_FK_QUICK_SCAN)
                {
                    functionId = (byte)DCS.QUICK_SCAN;
                }
                else if (code == (short)HID_FK_GAME_MODE)
                {
                    functionId = (byte)DCS.GAME_MODE;
                }
                else if (code == (short)HID_FK_LIGHT_RED)
                {
                    functionId = (byte)DCS.RGB_LED;
                    data[0] = 0x02;
                    data[1] = 0x02;
                    data[2] = 0x00;
                }
                else if (code == (short)HID_FK_LIGHT_GREEN)
                {
                    functionId = (byte)DCS.RGB_LED;
                    data[0] = 0x02;
                    data[1] = 0x02;
                    data[2] = 0x01;
                }
                else if (code == (short)HID_FK_LIGHT_BLUE)
                {
                    functionId = (byte)DCS.RGB_LED;
                    data[0] = 0x02;
                    data[1] = 0x02;
                    data[2] = 0x02;
                }
                else if (code == (short)HID_FK_RGB_SUB_COLOR)
                {
                    functionId = (byte)DCS.RGB_SUB_COLOR;
                }
                else if (code == (short)HID_FK_TRAVEL_LOOP)
                {
                    functionId = (byte)DCS.TRAVEL_LOOP;
                }
                else if (code == (short)HID_FK_RGB_TURN_ON)
                {
                    functionId = (byte)DCS.RGB_TURN_ON;
                }
                else if (code == (short)HID_FK_WIN_SHORT)
                {
                    functionId = (byte)DCS.WIN_SHORT;
                }
                else if (code == (short)HID_INVALID)
                {
                    functionId = (byte)DCS.NONE;
                }
                else if ((code & 0xC000) == 0xC000)
                {
                    functionId = (byte)DCS.MUSIC;
                    data[0] = (byte)((code >> 8) & 0xF);
                    data[1] = (byte)(code & 0xFF);
                }
                else
                {
                    // Every remaining code becomes a combined key. The modifier codes 0xE0 to 0xE7
                    // set the single bit 1 << (code - 0xE0) in data[0], so 0xE3 gives 0x08; any
                    // other code keeps only its low byte in data[1], so 0x04 gives data[1] 0x04
                    // and bits above the low byte are dropped.
                    functionId = (byte)DCS.COMBINED;
                    switch (code)
                    {
                        case 0xE0:
                            data[0] = 0x01;
                            break;
                        case 0xE1:
                            data[0] = 0x02;
                            break;
                        case 0xE2:
                            data[0] = 0x04;
                            break;
                        case 0xE3:
                            data[0] = 0x08;
                            break;
                        case 0xE4:
                            data[0] = 0x10;
                            break;
                        case 0xE5:
                            data[0] = 0x20;
                            break;
                        case 0xE6:
                            data[0] = 0x40;
                            break;
                        case 0xE7:
                            data[0] = 0x80;
                            break;
                        default:
                            data[1] = (byte)(code & 0xFF);
                            break;
                    }
                }
            }

        }
        /// <summary>
        /// Applies one edited key to the current profile's layer chosen by sel_fn_layer. The
        /// profile list, ObscProfileBackup and the disk backup are updated before any device write,
        /// so they change even when the device rejects the key. Device writes happen only for
        /// on-board profiles, and the result is whatever the last device step or SaveProfiles
        /// reports. With no current profile nothing changes and false is returned.
        /// </summary>
        public override bool SetKeyButtonFunction(KeyButtonParamBase Param, bool saveImmediately = false)
        {

            bool retVal = false;
            if (this.CurrentProfile != null)
            {
                var listKeyParam = sel_fn_layer == 0 ? CurrentProfile.ButtonsParam : CurrentProfile.FnButtonsParam;
                {
                    // Param.ID is the key's position, used to index the profile list here and
                    // HyKeyParams below, so both must share the layout order.
                    int w = Param.ID;
                    listKeyParam[w].FunctionId = Param.FunctionId;
                    listKeyParam[w].KeyId = Param.KeyId;
                    listKeyParam[w].Context = Param.Context ?? "";
                    listKeyParam[w].Name = Param.Name ?? "";
                    listKeyParam[w].CopyParam(Param.Data);
                    ObscProfileBackup[sel_profile_id] = Clone(CurrentProfile);
                    this.BackupHarddiskProfile(sel_profile_id, CurrentProfile);
                    retVal = true;
                }
                //同时设置设备参数
                if (CurrentProfile.IsOnBoard)
                {
                    byte usageId = KeyIdToKeyUsageId((byte)Param.KeyId);
                    // Any function id numerically between DCS.MARCO and DCS.OTHER_OS is written as
                    // a macro binding with Data[0] as its index, and the layout is re-read
                    // afterwards so HyKeyParams shows the new macro address and length.
                    if (Param.FunctionId >= (byte)DCS.MARCO
                    && Param.FunctionId <= (byte)DCS.OTHER_OS)//如果是宏
                    {
                        retVal = SetKeyFunctionToMacro(usageId, Param.Data[0]);
                        ReloadModeLayout();
                    }
                    else
                    {
                        // A key whose travel function is None or MACRO first has its local
                        // function set to None and receives the fixed three-byte assignment; other
                        // travel functions skip this step. retVal is already true here, so a
                        // skipped step still lets the layer code be written below.
                        if (HyKeyParams[Param.ID].FunctionId == HyKeyTravelFunctionIndex.None
                        || HyKeyParams[Param.ID].FunctionId == HyKeyTravelFunctionIndex.MACRO)
                        {
                            HyKeyParams[Param.ID].FunctionId = HyKeyTravelFunctionIndex.None;
                            byte[] data = new byte[3] { 0x04, 0, 0 };
                            byte keycode = usageId;
                            retVal = HidDevice.SetKeyAssign(sel_profile, keycode, data);
                        }
                        if (retVal)
                        {
                            var data = KeyDataToKeyCode(Param.FunctionId, Param.Data);
                            // The layer code goes to the device profile sel_profile and the layer
                            // sel_fn_layer, keyed by usage id.
                            retVal = HidDevice.SetKeyAssign(sel_profile, usageId, (byte)sel_fn_layer, data);

                            if (retVal)
                            {
                                if (sel_fn_layer == 0)
                                {
                                    // The observable entry is matched by KeyId rather than
                                    // position, only the first match is replaced, and it is
                                    // replaced with the caller's Param object itself, enabled.
                                    for (int i = 0; i < ObscKeyButtons.Count; ++i)
                                    {
                                        if (ObscKeyButtons[i].KeyId == Param.KeyId)
                                        {
                                            Param.IsEnabled = true;
                                            ObscKeyButtons[i] = Param;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    for (int i = 0; i < ObscFnKeyButtons.Count; ++i)
                                    {
                                        if (ObscFnKeyButtons[i].KeyId == Param.KeyId)
                                        {
                                            Param.IsEnabled = true;
                                            ObscFnKeyButtons[i] = Param;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (retVal)
                    {
                        retVal = SaveProfiles();
                    }
                }
            }
            return retVal;
        }
        /// <summary>
        /// Variant for an explicit profile and layer. It updates the profile and its backups under
        /// profile.ID, and writes to the device under profile.ProfileId only when the profile is
        /// on-board. Unlike the variant above, it does not touch ObscKeyButtons or
        /// ObscFnKeyButtons.
        /// </summary>
        public override bool SetKeyButtonFunction(KeyButtonParamBase Param, ProfileBase profile, byte layer, bool saveImmediately = false)
        {
            var listKeyParam = layer == 0 ? profile.ButtonsParam : profile.FnButtonsParam;
            int w = Param.ID;
            listKeyParam[w].FunctionId = Param.FunctionId;
            listKeyParam[w].KeyId = Param.KeyId;
            listKeyParam[w].Context = Param.Context ?? "";
            listKeyParam[w].Name = Param.Name ?? "";
            listKeyParam[w].CopyParam(Param.Data);
            ObscProfileBackup[profile.ID] = Clone(profile);
            this.BackupHarddiskProfile(profile.ID, profile);
            bool retVal = true;
            //同时设置设备参数
            if (profile.IsOnBoard)
            {
                byte usageId = KeyIdToKeyUsageId((byte)Param.KeyId);
                if (Param.FunctionId >= (byte)DCS.MARCO
                    && Param.FunctionId <= (byte)DCS.OTHER_OS)//如果是宏
                {
                    retVal = SetKeyFunctionToMacro(usageId, Param.Data[0]);
                    ReloadModeLayout();
                }
                else
                {
                    if (HyKeyParams[Param.ID].FunctionId == HyKeyTravelFunctionIndex.None
                        || HyKeyParams[Param.ID].FunctionId == HyKeyTravelFunctionIndex.MACRO)
                    {
                        HyKeyParams[Param.ID].FunctionId = HyKeyTravelFunctionIndex.None;
                        byte[] data = new byte[3] { 0x04, 0, 0 };
                        // When VirtualUsageId2KeyCode returns a non-zero key code, that code
                        // addresses the key on the device; zero means the plain usage id is used.
                        // The layer write below follows the same rule.
                        var keycode = VirtualUsageId2KeyCode(usageId);
                        retVal = keycode == 0 ? HidDevice.SetKeyAssign(profile.ProfileId, usageId, data) :
                            HidDevice.SetKeyAssign(profile.ProfileId, (short)keycode, data);

                    }
                    if (retVal)
                    {
                        var data = KeyDataToKeyCode(Param.FunctionId, Param.Data);
                        var keycode = VirtualUsageId2KeyCode(usageId);

                        retVal = keycode == 0 ? HidDevice.SetKeyAssign(profile.ProfileId, usageId, layer, data) :
                            HidDevice.SetKeyAssign(profile.ProfileId, (short)keycode, layer, data);
                    }
                }
                if (retVal)
                {
                    retVal = SaveProfiles();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Local-only counterpart of SetKeyButtonFunction: it updates the profile list,
        /// ObscProfileBackup and the disk backup but sends nothing to the device, and always
        /// returns true.
        /// </summary>
        public bool SaveKeyButtonFunction(KeyButtonParamBase Param, ProfileBase profile, byte layer)
        {
            var listKeyParam = layer == 0 ? profile.ButtonsParam : profile.FnButtonsParam;
            int w = Param.ID;
            listKeyParam[w].FunctionId = Param.FunctionId;
            listKeyParam[w].KeyId = Param.KeyId;
            listKeyParam[w].Context = Param.Context ?? "";
            listKeyParam[w].Name = Param.Name ?? "";
            listKeyParam[w].CopyParam(Param.Data);
            ObscProfileBackup[profile.ID] = Clone(profile);
            this.BackupHarddiskProfile(profile.ID, profile);
            return true;
        }
        /// <summary>
        /// The device byte must be exactly 1 to mean Mac mode; any other value, including an
        /// untouched 0, reads as not Mac. The return value reports only whether the device call
        /// succeeded.
        /// </summary>
        public virtual bool GetWinMacStatus(ref bool isMac)
        {
            byte isMacData = 0;
            var rtn = HidDevice.GetWinMacStatus(ref isMacData);
            isMac = isMacData == 1;
            return rtn;
        }
        /// <summary>
        /// 刷新Windows锁定和Mac模式状态，并重新读取键参
        /// </summary>
        public virtual void SetWinMacStatus(bool isLock, bool isMac, ref ProfileBase profile)
        {
            bool isWinLock = false;
            bool isMacMode = false;
            //获得winLock状态
            GetWinLockStatus(ref isWinLock);
            GetWinMacStatus(ref isMacMode);
            IsWinLock = isWinLock;
            IsMacMode = isMacMode;
            //重新读取键参
            ReadLayoutInfo(out HyKeyParams);
            GetKeyFunctionParamList(profile.ProfileId, HyKeyParams, KeyButtonIdList, ref profile.ButtonsParam, ref profile.FnButtonsParam);


        }


        /// <summary>
        /// Same convention as GetWinMacStatus: only a device byte of 1 means locked, and the return
        /// value is the device call's result.
        /// </summary>
        public virtual bool GetWinLockStatus(ref bool isLock)
        {
            byte isLockData = 0;
            var rtn = HidDevice.GetWinLockStatus(ref isLockData);
            isLock = isLockData == 1;
            return rtn;
        }
        /// <summary>
        /// Turns one raw input report into a single key event by comparing it with the previous
        /// report, which is kept packed as an int in PreHidButtonFlag. Byte i is shifted left by
        /// 8i, so {0x40, 0x1E} packs to 0x1E40. A report starting with 0x4D returns index -1 at
        /// once and leaves PreHidButtonFlag untouched; every other report replaces it.
        /// </summary>
        public override HidKeyParameter GetHidKeyParam(byte[] values)
        {
            if (0x4D == values[0])
                return new HidKeyParameter(-1, false, 0);
            int index = 0;
            int keyId = 0x00;
            bool isPressed = false;
            int keyValue = 0;
            for (int i = 0; i < values.Length; i++)
            {
                keyValue |= (values[i] << i * 8);
            }
            // First byte 0x40 with a zero second byte: after an empty report it is a press of
            // 0x40; otherwise the released key is the previous value without 0x40, shifted down to
            // one byte. Example: previous 0x1E40 gives 0x1E00, then 0x1E, released. With a
            // non-zero second byte after 0x40 alone, the new key is found the same way: 0x1E40 XOR
            // 0x40 is 0x1E00, shifted to 0x1E, pressed.
            if (0x40 == values[0])//如果同时按下了组合键
            {
                if (values[1] == 0)//如果释放
                {
                    if (0 == PreHidButtonFlag)
                    {
                        isPressed = true;
                        keyId = 0x40;
                    }
                    else
                    {
                        isPressed = false;
                        keyId = PreHidButtonFlag ^ 0x40;
                        while ((keyId & 0xFF00) != 0)
                        {
                            keyId >>= 0x08;
                        }
                    }
                }
                else//按下的时候
                {
                    if (PreHidButtonFlag == 0x40)
                    {
                        isPressed = true;
                        keyId = (keyValue) ^ PreHidButtonFlag;
                        while ((keyId & 0xFF) == 0)
                        {
                            keyId >>= 0x08;
                        }
                    }
                }
            }
            else if (values[0] != 0x00)
            {
                // After an empty report the first byte is reported as pressed. Otherwise the code
                // looks for a shift at which the new packed value equals the previous one shifted
                // right, and XOR yields the key that disappeared. Example: previous 0x0504 and
                // report {0x05}: at shift 8, 0x0504 >> 8 is 5, so keyId is 0x0500 XOR 0x0504, that
                // is 0x04, released. With no matching shift keyId stays 0.
                if (PreHidButtonFlag == 0)
                {
                    isPressed = true;
                    keyId = values[0];
                }
                else
                {
                    for (int i = 0; i < 4; i++)
                    {
                        if (keyValue == (PreHidButtonFlag >> i * 8))
                        {
                            keyId = (keyValue << i * 8) ^ PreHidButtonFlag;
                            break;
                        }
                    }
                }
            }
            else
            {
                // An empty report releases whatever was held: 0x40 directly, or otherwise the
                // previous value shifted down until it fits a byte, so previous 0x0504 reports
                // 0x05 released.
                if (PreHidButtonFlag == 0x40)
                {
                    isPressed = false;
                    keyId = 0x40;
                }
                else
                {
                    keyId = PreHidButtonFlag;
                    while ((keyId & 0xFF00) != 0)
                    {
                        keyId >>= 0x08;
                    }
                }
            }
            PreHidButtonFlag = keyValue;
            return new HidKeyParameter(index, isPressed, keyId);
        }
        /// <summary>
        /// Reads layers 0, 1 and 4 for one batch of key ids and appends a HyKeyParam for each
        /// non-zero id, taking the work mode from the low byte of the layer-4 value. If any of the
        /// three reads returns null the whole batch is skipped. The list is appended to, not
        /// cleared, so the caller must start with the list it wants extended.
        /// </summary>
        public void GetKeyParamFromLayout(short[] keyInputIds, ref List<HyKeyParam> hyKeyParams)
        {
            //获得0层的数据
            short[] fnData = GetKeyParam(0, keyInputIds);
            //获得1层的数据
            short[] tfData = GetKeyParam(1, keyInputIds);
            //获得模式数据
            short[] modeData = GetKeyParam(4, keyInputIds);
            if (fnData == null || tfData == null || modeData == null)
            {
                return;
            }
            for (int i = 0; i < keyInputIds.Length; ++i)
            {
                // Zero ids are the padding ReadLayoutInfo leaves in its last slice, so they
                // produce no entry.
                if (keyInputIds[i] != 0)
                {
                    HyKeyParam hyKeyParam = new HyKeyParam();
                    hyKeyParam.KeyId = keyInputIds[i];
                    hyKeyParam.WorkMode = (byte)(modeData[i] & 0xFF);
                    hyKeyParam.Key_Id_F0 = fnData[i];
                    hyKeyParam.Key_Id_F1 = tfData[i];
                    hyKeyParams.Add(hyKeyParam);
                }
            }


        }
        /// <summary>
        /// Two passes over the keys. The first sorts them by work mode: NORMAL and NN take the
        /// global travel, SINGLE, DT and RT are collected for batch reads, macro keys are collected
        /// for address reads, and the remaining modes only set FunctionId (ST modes also record
        /// STMode). The second pass copies the batch results back, which requires each device
        /// result list to follow the order of its id list.
        /// </summary>
        public void GetKeyModeParam(ref List<HyKeyParam> hyKeyParams)
        {
            List<short> singleTrggerIds = new List<short>();
            List<short> RtTrggerIds = new List<short>();
            List<short> DtTrggerIds = new List<short>();
            List<short> macroIds = new List<short>();
            foreach (var hyKeyParam in hyKeyParams)
            {
                switch ((OHIDWorkModeParam)hyKeyParam.WorkMode)
                {
                    case OHIDWorkModeParam.NORMAL:
                    case OHIDWorkModeParam.NN:
                        {
                            // Reads KeySensitivities.Dt_dB, so KeySensitivities must already be
                            // loaded; ReadLayoutInfo calls GetDeviceSensitivity first for this
                            // reason.
                            hyKeyParam.Global_Travel = KeySensitivities.Dt_dB;
                            break;
                        }
                    case OHIDWorkModeParam.SINGLE:
                        {
                            singleTrggerIds.Add(hyKeyParam.KeyId);
                            break;
                        }
                    case OHIDWorkModeParam.DT:
                        {
                            DtTrggerIds.Add(hyKeyParam.KeyId);
                            break;
                        }
                    case OHIDWorkModeParam.RT:
                        {
                            // Without RT version 2 support an RT key is treated as DT, both in the
                            // read list and in its stored work mode, so later code sees it as DT.
                            if (!IsRTTriggerV2)
                            {
                                DtTrggerIds.Add(hyKeyParam.KeyId);
                                hyKeyParam.WorkMode = (byte)OHIDWorkModeParam.DT;
                            }
                            else
                            {
                                RtTrggerIds.Add(hyKeyParam.KeyId);
                            }
                            break;
                        }
                    case OHIDWorkModeParam.MT:
                        {
                            hyKeyParam.FunctionId = HyKeyTravelFunctionIndex.MT;
                            break;
                        }
                    case OHIDWorkModeParam.TGL:
                        {
                            hyKeyParam.FunctionId = HyKeyTravelFunctionIndex.TGL;
                            break;
                        }
                    case OHIDWorkModeParam.MACRO:
                        {
                            hyKeyParam.FunctionId = HyKeyTravelFunctionIndex.MACRO;
                            macroIds.Add(hyKeyParam.KeyId);
                            break;
                        }
                    case OHIDWorkModeParam.DKS:
                        {
                            hyKeyParam.FunctionId = HyKeyTravelFunctionIndex.DKS;
                            break;
                        }
                    case OHIDWorkModeParam.STMode1:
                        {
                            hyKeyParam.FunctionId = HyKeyTravelFunctionIndex.ST;
                            hyKeyParam.STMode = (byte)OHIDWorkModeParam.STMode1;
                            break;
                        }
                    case OHIDWorkModeParam.STMode2:
                        {
                            hyKeyParam.FunctionId = HyKeyTravelFunctionIndex.ST;
                            hyKeyParam.STMode = (byte)OHIDWorkModeParam.STMode2;
                            break;
                        }
                    case OHIDWorkModeParam.STMode3:
                        {
                            hyKeyParam.FunctionId = HyKeyTravelFunctionIndex.ST;
                            hyKeyParam.STMode = (byte)OHIDWorkModeParam.STMode3;
                            break;
                        }
                    case OHIDWorkModeParam.STMode4:
                        {
                            hyKeyParam.FunctionId = HyKeyTravelFunctionIndex.ST;
                            hyKeyParam.STMode = (byte)OHIDWorkModeParam.STMode4;
                            break;
                        }
                }
            }

            //单键触发
            List<short> outputSingKeyTriggers = new List<short>();

            HidDevice.GetSingleTrggerKeysParam(singleTrggerIds, ref outputSingKeyTriggers);

            List<int> outputRtKeyTriggers = new List<int>();
            HidDevice.GetRtKeysParam(RtTrggerIds, ref outputRtKeyTriggers);


            List<short> outputDTKeyTriggers = new List<short>();
            HidDevice.GetDtKeysParam(DtTrggerIds, ref outputDTKeyTriggers);


            foreach (var item in hyKeyParams)
            {
                // i, j and k are the positions within the single, RT and DT id lists, and each
                // indexes the matching device result. A single result packs trigger in the low
                // byte and release in the high byte; an RT result packs initial, press and release
                // in bytes 0, 1 and 2, so 0x0A0805 gives 5, 8 and 10; a DT result packs press low
                // and release high.
                int i = 0, j = 0, k = 0;
                foreach (var trggerId in singleTrggerIds)
                {
                    if (item.KeyId == trggerId)
                    {
                        item.SingleTriggerTravel = (byte)(outputSingKeyTriggers[i] & 0xFF);
                        item.SingleReleaseTravel = (byte)(outputSingKeyTriggers[i] >> 8 & 0xFF);
                    }
                    ++i;
                }
                foreach (var trggerId in RtTrggerIds)
                {
                    if (item.KeyId == trggerId)
                    {
                        item.InitTriggerTravel = (byte)(outputRtKeyTriggers[j] & 0xFF);
                        item.QuickTriggerPressTravel = (byte)(outputRtKeyTriggers[j] >> 8 & 0xFF);
                        item.QuickTriggerReleaseTravel = (byte)(outputRtKeyTriggers[j] >> 16 & 0xFF);
                    }
                    ++j;
                }
                foreach (var trggerId in DtTrggerIds)
                {
                    if (item.KeyId == trggerId)
                    {
                        item.QuickTriggerPressTravel = (byte)(outputDTKeyTriggers[k] & 0xFF);
                        item.QuickTriggerReleaseTravel = (byte)(outputDTKeyTriggers[k] >> 8 & 0xFF);
                    }
                    ++k;
                }
                // Macro keys are read one key at a time; when GetKeyMacro fails, the key keeps its
                // existing length and address.
                foreach (var trggerId in macroIds)
                {
                    if (item.KeyId == trggerId)//如果是宏
                    {
                        short macroLen = 0; short macroStartAddress = 0;
                        if (HidDevice.GetKeyMacro(trggerId, ref macroLen, ref macroStartAddress))
                        {

                            item.MacroLen = macroLen;
                            item.MacroAddress = macroStartAddress;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Snapshots the macro list, calls SaveMacros and compares the snapshot with _finalMacros
        /// entry by entry. If the count or any macro's data differ, every macro-bound key is
        /// re-pointed by name to its macro's new start address and length and the device is told.
        /// If only names changed, the key's MacroName is refreshed by matching start address. Keys
        /// whose old macro has no name match keep their settings.
        /// </summary>
        public override void UpdateHyKeyMacroParam()
        {
            var oldMacro = Clone(_finalMacros);
            SaveMacros();
            bool isEqual = oldMacro.Count == _finalMacros.Count;
            bool isNeedReloadMacroName = false;
            if (isEqual)
            {
                int i = 0;
                foreach (var macro in oldMacro)
                {
                    isEqual = _finalMacros[i].ComparerData(macro);
                    if (!isEqual)
                    {
                        break;
                    }
                    else
                    {
                        if (_finalMacros[i].Name.CompareTo(macro.Name) != 0)
                        {
                            isNeedReloadMacroName = true;
                        }
                    }
                    i++;
                }
            }
            if (!isEqual)//如果宏长度或者宏详情不相同则必须匹配更新
            {
                foreach (var item in HyKeyParams)
                {
                    if (item.FunctionId == HyKeyTravelFunctionIndex.MACRO)
                    {
                        // The old name is looked up by the key's current start address in the
                        // snapshot, so the match uses the layout before the macros were saved.
                        string macroName = oldMacro.Find(m => m.StartAddress == item.MacroAddress)?.Name;
                        //检查是否再次设置宏地址
                        foreach (var macro in _finalMacros)
                        {
                            if (macro.Name == macroName)
                            {
                                // Only a macro whose length or address actually moved is written
                                // back, saving device traffic for macros that did not shift.
                                if (macro.MacroLen == item.MacroLen && macro.StartAddress == item.MacroAddress)
                                {

                                }
                                else
                                {
                                    item.MacroLen = macro.MacroLen;
                                    item.MacroAddress = (short)macro.StartAddress;
                                    short keyId = item.KeyId;
                                    short macroLen = item.MacroLen;
                                    short startAddress = item.MacroAddress;
                                    HidDevice.SetKeyMacro(keyId, macroLen, startAddress);
                                }
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                if (isNeedReloadMacroName)
                {
                    foreach (var item in HyKeyParams)
                    {
                        if (item.FunctionId == HyKeyTravelFunctionIndex.MACRO)
                        {
                            foreach (var macro in _finalMacros)
                            {
                                if (macro.StartAddress == item.MacroAddress)
                                {
                                    item.MacroName = macro.Name;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 获得设备信息(全局设置和键值对象)
        /// </summary>
        public void GetTravelInformation()
        {
            // Loads global sensitivity before the travel mode; both write shared state
            // (KeySensitivities and TravelMode).
            GetDeviceSensitivity();
            GetTravelMode();
        }

        /// <summary>
        /// Maps a function id and data back to a keyboard usage id. COMBINED uses the same
        /// one-modifier-bit rule as KeyDataToKeyCode, so data[0] 0x10 gives 0xE4; TMKEY with 0x40
        /// gives 0x01; MUSIC looks up MediaKeyMap by the two data bytes combined big-endian. Any
        /// other input gives 0.
        /// </summary>
        private byte KeyDataToUsageId(byte functionId, byte[] data)
        {
            byte usageId = 0;
            switch ((DCS)functionId)
            {
                case DCS.COMBINED:
                    if (data[0] == 0X00)
                    {
                        usageId = data[1];
                    }
                    else if (data[0] == 0x01)
                    {
                        usageId = 0xE0;
                    }
                    else if (data[0] == 0x02)
                    {
                        usageId = 0xE1;
                    }
                    else if (data[0] == 0x04)
                    {
                        usageId = 0xE2;
                    }
                    else if (data[0] == 0x08)
                    {
                        usageId = 0xE3;
                    }
                    else if (data[0] == 0x10)
                    {
                        usageId = 0xE4;
                    }
                    else if (data[0] == 0x20)
                    {
                        usageId = 0xE5;
                    }
                    else if (data[0] == 0x40)
                    {
                        usageId = 0xE6;
                    }
                    else if (data[0] == 0x80)
                    {
                        usageId = 0xE7;
                    }
                    break;
                case DCS.TMKEY:
                    if (data[0] == 0X40)
                    {
                        usageId = 0x01;//就FN1
                    }
                    break;
                case DCS.MUSIC:
                    var value = (ushort)(data[0] << 8 | data[1]);
                    // When no entry matches, FirstOrDefault returns the default item whose Key is
                    // 0, and the check below then leaves the usage id at 0.
                    var item = MediaKeyMap.FirstOrDefault(v => value == v.Value);
                    if (item.Key != 0)
                        usageId = item.Key;
                    break;
            }
            return usageId;
        }

        /// <summary>
        /// 读取layout
        /// </summary>
        public override void ReadLayoutInfo(out List<HyKeyParam> hyKeyParams)
        {
            hyKeyParams = new List<HyKeyParam>();

            //读取全局灵敏度
            GetDeviceSensitivity();
            hyKeyParams = new List<HyKeyParam>();
            int len = 12;//3x4
            // Ceiling division into slices of 12 ids. Example: 100 ids give 9 slices; the last
            // holds ids 96 to 99 and eight zero slots that GetKeyParamFromLayout skips. The break
            // at the final id keeps the last slice from reading past the end of KeyButtonIdList.
            int segmentCount = KeyButtonIdList.Length % len == 0 ? KeyButtonIdList.Length / len : KeyButtonIdList.Length / len + 1;

            for (int i = 0; i < segmentCount; ++i)
            {
                //切片
                short[] tmpArray = new short[len];
                for (int j = 0; j < len; ++j)
                {
                    tmpArray[j] = KeyButtonIdList[i * len + j];
                    if (i * len + j == KeyButtonIdList.Length - 1)
                    {
                        break;
                    }
                }
                GetKeyParamFromLayout(tmpArray, ref hyKeyParams);
            }

            GetKeyModeParam(ref hyKeyParams);
        }

        /// <summary>
        /// Writes single-trigger travel for parallel lists of key ids and travel bytes in batches
        /// of MAX_SINGLE_COUNT (15); 32 keys go as two full batches and one batch of 2. Each travel
        /// byte is repeated in both halves of a short, so 0x14 is sent as 0x1414. A batch the
        /// device rejects leaves its keys unchanged locally.
        /// </summary>
        public void SaveSingleKeyTriggerParam(List<short> checkIds, List<byte> travels, bool isLoadProfile = true)
        {
            int segment_count = checkIds.Count / MAX_SINGLE_COUNT;//段数
            int len = (checkIds.Count) % MAX_SINGLE_COUNT;//不足15位的段长
            int i = 0, j = 0;
            for (i = 0; i < segment_count; ++i)
            {
                List<short> keyChecks = new List<short>();
                List<short> travelsShort = new List<short>();
                for (j = 0; j < MAX_SINGLE_COUNT; ++j)
                {
                    keyChecks.Add(checkIds[j + i * MAX_SINGLE_COUNT]);
                    travelsShort.Add((short)(travels[j + i * MAX_SINGLE_COUNT] << 8 | travels[j + i * MAX_SINGLE_COUNT]));
                }
                if (HidDevice.SetSingleTrigger(keyChecks, travelsShort))
                {
                    foreach (var hyKeyParam in HyKeyParams)
                    {
                        int index = 0;
                        foreach (var checkId in keyChecks)
                        {
                            if (checkId == hyKeyParam.KeyId)
                            {
                                // On success a key becomes SINGLE with the low byte as its trigger
                                // travel. With isLoadProfile, the travel profile entry for that
                                // key is updated to trigger type 2 with press and release both
                                // equal to that travel, or added if none exists.
                                hyKeyParam.WorkMode = (byte)OHIDWorkModeParam.SINGLE;
                                hyKeyParam.SingleTriggerTravel = (byte)(travelsShort[index] & 0xFF);
                                if (isLoadProfile)
                                {
                                    bool isExist = false;
                                    foreach (var item in HyTravelProfileParam.KeyTravelParams)
                                    {
                                        if (item.KeyId == checkId)
                                        {
                                            isExist = true;
                                            item.TriggerType = 2;
                                            item.PressTravel = item.ReleaseTravel = hyKeyParam.SingleTriggerTravel;
                                        }
                                    }
                                    if (!isExist)
                                    {
                                        HyTravelProfileParam.KeyTravelParams.Add(new KeyTravelParam(checkId, (byte)2, hyKeyParam.SingleTriggerTravel, hyKeyParam.SingleTriggerTravel));
                                    }
                                }
                            }
                            index++;
                        }
                    }
                }
            }
            // The remainder batch, shorter than 15, is handled with the same rules as a full
            // batch.
            if (len != 0)
            {
                List<short> keyChecks = new List<short>();
                List<short> travelsShort = new List<short>();
                for (j = 0; j < len; ++j)
                {
                    keyChecks.Add(checkIds[j + segment_count * MAX_SINGLE_COUNT]);
                    travelsShort.Add((short)(travels[j + segment_count * MAX_SINGLE_COUNT] << 8 | travels[j + segment_count * MAX_SINGLE_COUNT]));
                }
                if (HidDevice.SetSingleTrigger(keyChecks, travelsShort))
                {
                    foreach (var hyKeyParam in HyKeyParams)
                    {
                        int index = 0;
                        foreach (var checkId in keyChecks)
                        {
                            if (checkId == hyKeyParam.KeyId)
                            {
                                hyKeyParam.WorkMode = (byte)OHIDWorkModeParam.SINGLE;
                                hyKeyParam.SingleTriggerTravel = (byte)(travelsShort[index] & 0xFF);
                                if (isLoadProfile)
                                {
                                    bool isExist = false;
                                    foreach (var item in HyTravelProfileParam.KeyTravelParams)
                                    {
                                        if (item.KeyId == checkId)
                                        {
                                            isExist = true;
                                            item.TriggerType = 2;
                                            item.PressTravel = item.ReleaseTravel = hyKeyParam.SingleTriggerTravel;
                                        }
                                    }
                                    if (!isExist)
                                    {
                                        HyTravelProfileParam.KeyTravelParams.Add(new KeyTravelParam(checkId, (byte)2, hyKeyParam.SingleTriggerTravel, hyKeyParam.SingleTriggerTravel));
                                    }
                                }
                            }
                            index++;
                        }
                    }
                }
            }
            // The travel profile and the key profiles are saved once after all batches, and only
            // when isLoadProfile is true.
            if (isLoadProfile)
            {
                SaveTravelProfile();
                SaveProfiles();
            }
        }
        /// <summary>
        /// Splits a travel profile into per-key writes. Trigger type 2 sends the press travel as a
        /// single trigger; type 1 is packed both ways, as a short (press low, release high) for DT
        /// and an int (init, press, release in bytes 0 to 2) for RT; other types are ignored.
        /// Example: press 8, release 10, init 5 gives DT 0x0A08 and RT 0x0A0805. RT or DT is chosen
        /// by IsRTTriggerV2, and single triggers are written last.
        /// </summary>
        public void SaveTriggerParam(HyOHIDTravelProfile hyOHIDTravel, bool isLoadProfile = false)
        {
            List<short> singleTriggerCheckDownIds = new List<short>();
            List<short> dtTriggerCheckDownIds = new List<short>();
            List<byte> singleInitOrTriggers = new List<byte>();
            List<short> dtTravels = new List<short>();
            List<int> rsTravels = new List<int>();
            foreach (var item in hyOHIDTravel.KeyTravelParams)
            {
                if (item.TriggerType == 2)
                {
                    singleTriggerCheckDownIds.Add(item.KeyId);
                    singleInitOrTriggers.Add(item.PressTravel);
                }
                else if (item.TriggerType == 1)
                {
                    dtTriggerCheckDownIds.Add(item.KeyId);
                    dtTravels.Add((short)(item.PressTravel | item.ReleaseTravel << 8));
                    rsTravels.Add((item.InitTrigger | item.PressTravel << 8 | item.ReleaseTravel << 16));
                }
            }
            if (IsRTTriggerV2)
                SaveRTTrigger(dtTriggerCheckDownIds, rsTravels, isLoadProfile);
            else
                SaveDTTrigger(dtTriggerCheckDownIds, dtTravels, isLoadProfile);
            SaveSingleKeyTriggerParam(singleTriggerCheckDownIds, singleInitOrTriggers, isLoadProfile);
        }
        /// <summary>
        /// Sends DT travel in batches of MAX_WRITE_TRIGGER_LEN (15), each key's short holding press
        /// in the low byte and release in the high byte. On success, keys switch to DT locally and,
        /// with isLoadProfile, the travel profile entry is set or added with trigger type 1.
        /// </summary>
        public void SaveDTTrigger(List<short> checkIds, List<short> travels, bool isLoadProfile = true)
        {
            int i = 0, j = 0;
            int segment_count = checkIds.Count / MAX_WRITE_TRIGGER_LEN;
            int len = (checkIds.Count) % MAX_WRITE_TRIGGER_LEN;
            for (i = 0; i < segment_count; ++i)
            {
                List<short> keyChecks = new List<short>();
                List<short> travelsShort = new List<short>();
                for (j = 0; j < MAX_WRITE_TRIGGER_LEN; ++j)
                {
                    keyChecks.Add(checkIds[j + i * MAX_WRITE_TRIGGER_LEN]);
                    travelsShort.Add(travels[j + i * MAX_WRITE_TRIGGER_LEN]);
                }
                if (HidDevice.SetDtFunctionMulti(keyChecks, travelsShort))
                {
                    foreach (var hyKeyParam in HyKeyParams)
                    {
                        int index = 0;
                        foreach (var checkId in checkIds)
                        {
                            if (checkId == hyKeyParam.KeyId)
                            {
                                hyKeyParam.WorkMode = (byte)OHIDWorkModeParam.DT;
                                hyKeyParam.QuickTriggerPressTravel = (byte)(travels[index] & 0xFF);
                                hyKeyParam.QuickTriggerReleaseTravel = (byte)(travels[index] >> 8 & 0xFF);
                                if (isLoadProfile)
                                {
                                    bool isExist = false;
                                    foreach (var item in HyTravelProfileParam.KeyTravelParams)
                                    {
                                        if (item.KeyId == checkId)
                                        {
                                            isExist = true;
                                            item.TriggerType = 1;
                                            item.PressTravel = hyKeyParam.QuickTriggerPressTravel;
                                            item.ReleaseTravel = hyKeyParam.QuickTriggerReleaseTravel;
                                        }
                                    }
                                    if (!isExist)
                                    {
                                        HyTravelProfileParam.KeyTravelParams.Add(new KeyTravelParam(checkId, (byte)1, hyKeyParam.QuickTriggerPressTravel, hyKeyParam.QuickTriggerReleaseTravel));
                                    }
                                }
                            }
                            index++;
                        }
                    }
                }
            }
            if (len != 0)
            {
                List<short> keyChecks = new List<short>();
                List<short> travelsShort = new List<short>();
                for (j = 0; j < len; ++j)
                {
                    keyChecks.Add(checkIds[j + segment_count * MAX_WRITE_TRIGGER_LEN]);
                    travelsShort.Add(travels[j + segment_count * MAX_WRITE_TRIGGER_LEN]);
                }
                if (HidDevice.SetDtFunctionMulti(keyChecks, travelsShort))
                {
                    foreach (var hyKeyParam in HyKeyParams)
                    {
                        int index = 0;
                        foreach (var checkId in checkIds)
                        {
                            if (checkId == hyKeyParam.KeyId)
                            {
                                hyKeyParam.WorkMode = (byte)OHIDWorkModeParam.DT;
                                hyKeyParam.QuickTriggerPressTravel = (byte)(travels[index] & 0xFF);
                                hyKeyParam.QuickTriggerReleaseTravel = (byte)(travels[index] >> 8 & 0xFF);
                                if (isLoadProfile)
                                {
                                    bool isExist = false;
                                    foreach (var item in HyTravelProfileParam.KeyTravelParams)
                                    {
                                        if (item.KeyId == checkId)
                                        {
                                            isExist = true;
                                            item.TriggerType = 1;
                                            item.PressTravel = hyKeyParam.QuickTriggerPressTravel;
                                            item.ReleaseTravel = hyKeyParam.QuickTriggerReleaseTravel;
                                        }
                                    }
                                    if (!isExist)
                                    {
                                        HyTravelProfileParam.KeyTravelParams.Add(new KeyTravelParam(checkId, (byte)1, hyKeyParam.QuickTriggerPressTravel, hyKeyParam.QuickTriggerReleaseTravel));
                                    }
                                }
                            }
                            index++;
                        }
                    }
                }
            }
            if (isLoadProfile)
            {
                SaveTravelProfile();
                SaveProfiles();
            }
        }
        /// <summary>
        /// RT counterpart of SaveDTTrigger in batches of MAX_WRITE_RT (12), each int carrying
        /// initial, press and release travel in bytes 0, 1 and 2. Keys switch to RT locally, and
        /// the travel profile entry records all three values with trigger type 1.
        /// </summary>
        public void SaveRTTrigger(List<short> checkIds, List<int> travels, bool isLoadProfile = true)
        {
            int i = 0, j = 0;
            int segment_count = checkIds.Count / MAX_WRITE_RT;
            int len = (checkIds.Count) % MAX_WRITE_RT;
            for (i = 0; i < segment_count; ++i)
            {
                List<short> keyChecks = new List<short>();
                List<int> travelsShort = new List<int>();
                for (j = 0; j < MAX_WRITE_RT; ++j)
                {
                    keyChecks.Add(checkIds[j + i * MAX_WRITE_RT]);
                    travelsShort.Add(travels[j + i * MAX_WRITE_RT]);
                }
                if (HidDevice.SetRtFunctionMulti(keyChecks, travelsShort))
                {
                    foreach (var hyKeyParam in HyKeyParams)
                    {
                        int index = 0;
                        foreach (var checkId in checkIds)
                        {
                            if (checkId == hyKeyParam.KeyId)
                            {
                                hyKeyParam.WorkMode = (byte)OHIDWorkModeParam.RT;
                                hyKeyParam.InitTriggerTravel = (byte)(travels[index] & 0xFF);
                                hyKeyParam.QuickTriggerPressTravel = (byte)(travels[index] >> 8 & 0xFF);
                                hyKeyParam.QuickTriggerReleaseTravel = (byte)(travels[index] >> 16 & 0xFF);
                                if (isLoadProfile)
                                {
                                    bool isExist = false;
                                    foreach (var item in HyTravelProfileParam.KeyTravelParams)
                                    {
                                        if (item.KeyId == checkId)
                                        {
                                            isExist = true;
                                            item.TriggerType = 1;
                                            item.InitTrigger = hyKeyParam.InitTriggerTravel;
                                            item.PressTravel = hyKeyParam.QuickTriggerPressTravel;
                                            item.ReleaseTravel = hyKeyParam.QuickTriggerReleaseTravel;
                                        }
                                    }
                                    if (!isExist)
                                    {
                                        HyTravelProfileParam.KeyTravelParams.Add(new KeyTravelParam(checkId, (byte)1, hyKeyParam.QuickTriggerPressTravel, hyKeyParam.QuickTriggerReleaseTravel, hyKeyParam.InitTriggerTravel));
                                    }
                                }
                            }
                            index++;
                        }
                    }
                }
            }
            if (len != 0)
            {
                List<short> keyChecks = new List<short>();
                List<int> travelsValue = new List<int>();
                for (j = 0; j < len; ++j)
                {
                    keyChecks.Add(checkIds[j + segment_count * MAX_WRITE_RT]);
                    travelsValue.Add(travels[j + segment_count * MAX_WRITE_RT]);
                }
                if (HidDevice.SetRtFunctionMulti(keyChecks, travelsValue))
                {
                    foreach (var hyKeyParam in HyKeyParams)
                    {
                        int index = 0;
                        foreach (var checkId in checkIds)
                        {
                            if (checkId == hyKeyParam.KeyId)
                            {
                                hyKeyParam.WorkMode = (byte)OHIDWorkModeParam.RT;
                                hyKeyParam.InitTriggerTravel = (byte)(travels[index] & 0xFF);
                                hyKeyParam.QuickTriggerPressTravel = (byte)(travels[index] >> 8 & 0xFF);
                                hyKeyParam.QuickTriggerReleaseTravel = (byte)(travels[index] >> 16 & 0xFF);
                                if (isLoadProfile)
                                {
                                    bool isExist = false;
                                    foreach (var item in HyTravelProfileParam.KeyTravelParams)
                                    {
                                        if (item.KeyId == checkId)
                                        {
                                            isExist = true;
                                            item.TriggerType = 1;
                                            item.InitTrigger = hyKeyParam.InitTriggerTravel;
                                            item.PressTravel = hyKeyParam.QuickTriggerPressTravel;
                                            item.ReleaseTravel = hyKeyParam.QuickTriggerReleaseTravel;
                                        }
                                    }
                                    if (!isExist)
                                    {
                                        HyTravelProfileParam.KeyTravelParams.Add(new KeyTravelParam(checkId, (byte)1, hyKeyParam.QuickTriggerPressTravel, hyKeyParam.QuickTriggerReleaseTravel, hyKeyParam.InitTriggerTravel));
                                    }
                                }
                            }
                            index++;
                        }
                    }
                }
            }
            if (isLoadProfile)
            {
                SaveTravelProfile();
                SaveProfiles();
            }
        }

        /// <summary>
        /// Applies one packed RT travel to every listed key, in batches of 12. The byte ids are
        /// compared with each HyKeyParam's KeyId, so only keys with ids up to 0xFF can match.
        /// Profiles are saved at the end even if every batch fails.
        /// </summary>
        public void SaveRTTrigger(List<byte> checkIds, int travel)
        {
            int i = 0, j = 0;
            int segment_count = checkIds.Count / MAX_WRITE_RT;
            int len = (checkIds.Count) % MAX_WRITE_RT;
            for (i = 0; i < segment_count; ++i)
            {
                List<byte> keyChecks = new List<byte>();
                for (j = 0; j < MAX_WRITE_RT; ++j)
                {
                    keyChecks.Add(checkIds[j + i * MAX_WRITE_RT]);
                }
                if (HidDevice.SetRtFunction(keyChecks, travel))
                {
                    foreach (var hyKeyParam in HyKeyParams)
                    {
                        foreach (var checkId in checkIds)
                        {
                            if (checkId == hyKeyParam.KeyId)
                            {

                                hyKeyParam.WorkMode = (byte)OHIDWorkModeParam.RT;
                                hyKeyParam.InitTriggerTravel = (byte)(travel & 0xFF);
                                hyKeyParam.QuickTriggerPressTravel = (byte)(travel >> 8 & 0xFF);
                                hyKeyParam.QuickTriggerReleaseTravel = (byte)(travel >> 16 & 0xFF);
                            }
                        }
                    }
                }
            }
            if (len != 0)
            {
                List<byte> keyChecks = new List<byte>();
                for (j = 0; j < len; ++j)
                {
                    keyChecks.Add(checkIds[j + segment_count * MAX_WRITE_RT]);
                }
                if (HidDevice.SetRtFunction(keyChecks, travel))
                {
                    foreach (var hyKeyParam in HyKeyParams)
                    {
                        foreach (var checkId in checkIds)
                        {
                            if (checkId == hyKeyParam.KeyId)
                            {
                                hyKeyParam.WorkMode = (byte)OHIDWorkModeParam.RT;
                                hyKeyParam.InitTriggerTravel = (byte)(travel & 0xFF);
                                hyKeyParam.QuickTriggerPressTravel = (byte)(travel >> 8 & 0xFF);
                                hyKeyParam.QuickTriggerReleaseTravel = (byte)(travel >> 16 & 0xFF);
                            }
                        }
                    }
                }
            }
            SaveProfiles();
        }
        /// <summary>
        /// DT counterpart with one shared travel, batches of 15, press in the low byte and release
        /// in the high byte, and the same unconditional SaveProfiles at the end.
        /// </summary>
        public void SaveDTTrigger(List<byte> checkIds, short travel)
        {
            int i = 0, j = 0;
            int segment_count = checkIds.Count / MAX_WRITE_TRIGGER_LEN;
            int len = (checkIds.Count) % MAX_WRITE_TRIGGER_LEN;
            for (i = 0; i < segment_count; ++i)
            {
                List<byte> keyChecks = new List<byte>();
                for (j = 0; j < MAX_WRITE_TRIGGER_LEN; ++j)
                {
                    keyChecks.Add(checkIds[j + i * MAX_WRITE_TRIGGER_LEN]);
                }
                if (HidDevice.SetDtFunction(keyChecks, travel))
                {
                    foreach (var hyKeyParam in HyKeyParams)
                    {
                        foreach (var checkId in checkIds)
                        {
                            if (checkId == hyKeyParam.KeyId)
                            {

                                hyKeyParam.WorkMode = (byte)OHIDWorkModeParam.DT;
                                hyKeyParam.QuickTriggerPressTravel = (byte)(travel & 0xFF);
                                hyKeyParam.QuickTriggerReleaseTravel = (byte)(travel >> 8 & 0xFF);
                            }
                        }
                    }
                }
            }
            if (len != 0)
            {
                List<byte> keyChecks = new List<byte>();
                for (j = 0; j < len; ++j)
                {
                    keyChecks.Add(checkIds[j + segment_count * MAX_WRITE_TRIGGER_LEN]);
                }
                if (HidDevice.SetDtFunction(keyChecks, travel))
                {
                    foreach (var hyKeyParam in HyKeyParams)
                    {
                        foreach (var checkId in checkIds)
                        {
                            if (checkId == hyKeyParam.KeyId)
                            {
                                hyKeyParam.WorkMode = (byte)OHIDWorkModeParam.DT;
                                hyKeyParam.QuickTriggerPressTravel = (byte)(travel & 0xFF);
                                hyKeyParam.QuickTriggerReleaseTravel = (byte)(travel >> 8 & 0xFF);
                            }
                        }
                    }
                }
            }
            SaveProfiles();
        }
        /// <summary>
        /// Collects every key in SINGLE mode and hands them to SaveKeysGlobalTrigger, which
        /// switches them to NORMAL on success. With no such keys nothing is sent.
        /// </summary>
        public void ResetAllSingKeyTriggerParam()
        {
            List<short> onlineKeyIds = new List<short>();
            foreach (var param in HyKeyParams)
            {
                if (param.WorkMode == (byte)OHIDWorkModeParam.SINGLE)
                {
                    onlineKeyIds.Add(param.KeyId);
                    param.WorkMode = (byte)OHIDWorkModeParam.SINGLE;

                }
            }
            if ((onlineKeyIds.Count != 0) && (onlineKeyIds != null))
            {
                SaveKeysGlobalTrigger(onlineKeyIds);
            }
        }
        /// <summary>
        /// Like the method above but covering SINGLE, DT and RT keys; SaveKeysGlobalTrigger returns
        /// them to NORMAL with the global travel on success.
        /// </summary>
        public void ResetAllKeyTriggerParam()
        {
            List<short> onlineKeyIds = new List<short>();
            foreach (var param in HyKeyParams)
            {
                if ((param.WorkMode == (byte)OHIDWorkModeParam.SINGLE) || (param.WorkMode == (byte)OHIDWorkModeParam.DT) || (param.WorkMode == (byte)OHIDWorkModeParam.RT))
                {
                    onlineKeyIds.Add(param.KeyId);
                    param.WorkMode = (byte)OHIDWorkModeParam.SINGLE;
                }
            }
            if ((onlineKeyIds.Count != 0) && (onlineKeyIds != null))
            {
                SaveKeysGlobalTrigger(onlineKeyIds);
            }
        }
        /// <summary>
        /// 获取清楚设备触发键灵敏度信息
        /// </summary>
        /// <returns>返回结果</returns>
        public bool GetDeviceSensitivity()
        {
            KeySensitivities = new HyKeySensitivity();
            bool rtn = HidDevice.GetDbFunction(ref KeySensitivities.Dt_dB, ref KeySensitivities.Dt_RdB);
            if (HyTravelProfileParam != null)
            {
                HyTravelProfileParam.GlobalTravel = KeySensitivities.Dt_dB;
            }
            return rtn;
        }
        /// <summary>
        /// 将触发行程和灵敏度同步到设备
        /// </summary>
        public void SetDeviceSensitivity()
        {
            bool rtn = HidDevice.SetDbFunction(KeySensitivities.Dt_dB, KeySensitivities.Dt_RdB);
            if (rtn)
            {
                //全部键都重置
                foreach (var param in HyKeyParams)
                {
                    param.Global_Travel = KeySensitivities.Dt_dB;
                }
            }
        }

        /// <summary>
        /// Thin pass-throughs to the HID layer for the per-key function payloads; they add no state
        /// of their own.
        /// </summary>
        public bool GetTdksFunction(short key, out byte[] data)
        {
            return HidDevice.GetTdksFunction(key, out data);
        }
        public bool SetTdksFunction(short key, byte[] data)
        {
            return HidDevice.SetTdksFunction(key, data);
        }
        public bool GetMtFunction(short key, out byte[] data)
        {
            return HidDevice.GetMtFunction(key, out data);
        }
        public bool SetMtFunction(short key, byte[] data)
        {
            return HidDevice.SetMtFunction(key, data);
        }
        public bool GetTglFunction(short key, out byte[] data)
        {
            return HidDevice.GetTglFunction(key, out data);
        }
        public bool SetTglFunction(short key, byte[] data)
        {
            return HidDevice.SetTglFunction(key, data);
        }
        /// <summary>
        /// A usage id with a non-zero virtual key code is addressed by that code; otherwise the raw
        /// usage id is sent. GetSTFunction below uses the same rule.
        /// </summary>
        public bool SetSTFunction(byte key, byte mode)
        {
            int keyCode = VirtualUsageId2KeyCode(key);
            if (keyCode != 0)
            {
                return HidDevice.SetKeyST((short)keyCode, mode);
            }
            return HidDevice.SetKeyST(key, mode);
        }

        public bool GetSTFunction(byte key, ref byte mode)
        {
            int keyCode = VirtualUsageId2KeyCode(key);
            if (keyCode != 0)
            {
                return HidDevice.GetKeyST((short)keyCode, ref mode);
            }
            return HidDevice.GetKeyST(key, ref mode);
        }
        public bool SetKeyFunction(short key, byte[] data)
        {
            return HidDevice.SetKeyFunction(key, data);
        }
        /// <summary>
        /// 重新读取layout参数
        /// </summary>
        public void ReloadModeLayout()
        {
            ReadLayoutInfo(out HyKeyParams);
        }
        /// <summary>
        /// 设置指定按键全局行程
        /// </summary>
        /// <param name="checkIds"></param>
        public void SaveKeysGlobalTrigger(List<short> checkIds)
        {
            bool rtn = false;
            int segment_count = checkIds.Count / MAX_NORMAL_COUNT;
            int len = (checkIds.Count) % MAX_NORMAL_COUNT;
            for (int i = 0; i < segment_count; ++i)
            {
                List<short> keyChecks = new List<short>();
                for (int j = 0; j < MAX_NORMAL_COUNT; ++j)
                {
                    keyChecks.Add(checkIds[i * MAX_NORMAL_COUNT + j]);
                }
                rtn = HidDevice.SetSingleGlobalTrigger(keyChecks);
            }
            if (len != 0)
            {
                List<short> keyChecks = new List<short>();
                for (int j = 0; j < len; ++j)
                {
                    keyChecks.Add(checkIds[j + segment_count * MAX_NORMAL_COUNT]);
                }
                rtn = HidDevice.SetSingleGlobalTrigger(keyChecks);
            }
            if (rtn)
            {
                //全部键都重置
                foreach (var param in HyKeyParams)
                {
                    foreach (var checkId in checkIds)
                    {
                        if (checkId == param.KeyId)
                        {
                            param.WorkMode = (byte)OHIDWorkModeParam.NORMAL;
                            param.Global_Travel = KeySensitivities.Dt_dB;
                        }
                    }
                }
                SaveProfiles();
            }
        }
        /// <summary>
        /// 设置指定按键行程
        /// </summary>
        /// <param name="checkIds"></param>
        public void SaveKeysSingleTrigger(List<byte> checkIds, short travel)
        {
            bool rtn = false;
            int segment_count = checkIds.Count / 15;
            int len = (checkIds.Count) % 15;
            for (int i = 0; i < segment_count; ++i)
            {
                List<byte> keyChecks = new List<byte>();
                for (int j = 0; j < 15; ++j)
                {
                    keyChecks.Add(checkIds[i * 15 + j]);
                }
                rtn = HidDevice.SetSingleTrigger(keyChecks, travel);
            }
            if (len != 0)
            {
                List<byte> keyChecks = new List<byte>();
                for (int j = 0; j < len; ++j)
                {
                    keyChecks.Add(checkIds[j + segment_count * 15]);
                }
                rtn = HidDevice.SetSingleTrigger(keyChecks, travel);
            }

            if (rtn)
            {
                //全部键都重置
                foreach (var param in HyKeyParams)
                {
                    foreach (var checkId in checkIds)
                    {
                        if (checkId == param.KeyId)
                        {
                            param.WorkMode = (byte)OHIDWorkModeParam.SINGLE;
                            param.SingleTriggerTravel = (byte)(travel & 0xFF);
                        }
                    }
                }
                SaveProfiles();
            }
        }
        /// <summary>
        /// Lists the layout labels of keys in SINGLE, DT or RT mode, in HyKeyParams order; a key id
        /// that several layout entries share adds a label for each.
        /// </summary>
        public List<string> GetAllChangeKeyString()
        {
            List<string> listString = new List<string>();
            foreach (var item in HyKeyParams)
            {
                if ((item.WorkMode == (byte)OHIDWorkModeParam.SINGLE) || (item.WorkMode == (byte)OHIDWorkModeParam.DT) || (item.WorkMode == (byte)OHIDWorkModeParam.RT))
                {
                    foreach (var temp in KeyButtonInformations)
                    {
                        if (temp.KeyId == item.KeyId)
                        {
                            listString.Add(temp.KeyText);
                        }
                    }
                }
            }
            return listString;
        }
        /// <summary>
        /// Byte 7 of the 65-byte reply selects the mode: exactly 1 gives TravelMode 1 and any other
        /// value 0. If the read fails, TravelMode keeps its previous value.
        /// </summary>
        public void GetTravelMode()
        {
            byte[] buf = new byte[65];
            if (HidDevice.GetTravelMode(ref buf))
            {
                if (buf[7] == 0x01)
                    TravelMode = 1;
                else
                {
                    TravelMode = 0;
                }
            }
        }
        /// <summary>
        /// Converts the flag to 1 or 0 and sends it with the delay; the device call's result is not
        /// returned.
        /// </summary>
        public void SetDynamicTravelStatus(bool open, byte delay)
        {
            byte openValue = (byte)(open ? 0x01 : 0x00);
            HidDevice.SetKeyMonitor(openValue, delay);
        }
        public bool GetDynamicTravel(ref byte[] data)
        {
            return HidDevice.GetKeyTravel(ref data);
        }

        /// <summary>
        /// Switches between the saved normal travel setup and a preset. Leaving normal mode first
        /// snapshots the current per-key travel into HyTravelProfileParam. A non-zero type resets
        /// customised keys to global travel and applies a preset chosen for the RT or DT format;
        /// type 0 resets them and reapplies the saved profile and its global sensitivity. The
        /// travel profile is saved in both cases.
        /// </summary>
        public virtual void SetGameMode(ProfileType type)
        {
            //如果之前是普通模式要先保存当前行程
            if (ProfileType.Normal == HyTravelProfileParam.GmType && ProfileType.Normal != type)
            {
                GetCurrentTravelInfo();
            }
            HyTravelProfileParam.GmType = type;
            if ((int)type != 0)
            {
                HyOHIDTravelProfile hyOHIDTravel = new HyOHIDTravelProfile();
                if (!IsRTTriggerV2)
                    hyOHIDTravel = hyOHIDTravel.GetGameProfile(type, 0);
                else
                    hyOHIDTravel = hyOHIDTravel.GetGameProfile(type, 1);
                List<short> checkIds = new List<short>();
                foreach (var item in HyKeyParams)
                {
                    if ((item.WorkMode == (int)OHIDWorkModeParam.SINGLE) || (item.WorkMode == (int)OHIDWorkModeParam.DT) || (item.WorkMode == (int)OHIDWorkModeParam.RT))
                    {
                        checkIds.Add(item.KeyId);
                    }
                }
                SaveKeysGlobalTrigger(checkIds);
                SaveTriggerParam(hyOHIDTravel);
                SaveProfiles();
            }
            else
            {
                List<short> checkIds = new List<short>();
                foreach (var item in HyKeyParams)
                {
                    if ((item.WorkMode == (int)OHIDWorkModeParam.SINGLE) || (item.WorkMode == (int)OHIDWorkModeParam.DT) || (item.WorkMode == (int)OHIDWorkModeParam.RT))
                    {
                        checkIds.Add(item.KeyId);
                    }
                }
                SaveKeysGlobalTrigger(checkIds);
                SaveTriggerParam(HyTravelProfileParam);
                SetDBProfile(HyTravelProfileParam);
            }
            SaveTravelProfile();
        }
        /// <summary>
        /// Both branches call SetGameMode with the stored GmType, so this re-applies whatever mode
        /// the travel profile records.
        /// </summary>
        public override void SaveTravelProfileToDevice()
        {
            if (ProfileType.Normal == HyTravelProfileParam.GmType)
            {
                SetGameMode(ProfileType.Normal);
            }
            else
            {
                SetGameMode(HyTravelProfileParam.GmType);
            }
        }
        /// <summary>
        /// Resets the stored travel profile and saves it; nothing is sent to the device here.
        /// </summary>
        public override void ResetTravel()
        {
            if (HyTravelProfileParam != null)
            {
                HyTravelProfileParam.Reset();
                SaveTravelProfile();
            }
        }
        /// <summary>
        /// The profile's GlobalTravel is used for both trigger and release sensitivity before they
        /// are written to the device.
        /// </summary>
        public void SetDBProfile(HyOHIDTravelProfile HyTravelProfileParam)
        {
            KeySensitivities.Dt_dB = HyTravelProfileParam.GlobalTravel;
            KeySensitivities.Dt_RdB = HyTravelProfileParam.GlobalTravel;
            SetDeviceSensitivity();
        }
        /// <summary>
        /// Rebuilds the travel profile's key list from HyKeyParams: SINGLE keys as type 2 with
        /// trigger and release, DT as type 1 with press and release, RT as type 1 with the initial
        /// travel added. Keys in other modes are left out. Returns early if either source is null.
        /// </summary>
        public void GetCurrentTravelInfo()
        {
            if ((HyKeyParams == null) || (HyTravelProfileParam == null))
                return;
            HyTravelProfileParam.KeyTravelParams = new List<KeyTravelParam>();
            HyTravelProfileParam.GlobalTravel = KeySensitivities.Dt_dB;
            foreach (var item in HyKeyParams)
            {
                if (item.WorkMode == (int)OHIDWorkModeParam.SINGLE)
                {
                    HyTravelProfileParam.KeyTravelParams.Add(new KeyTravelParam(item.KeyId, (byte)2, item.SingleTriggerTravel, item.SingleReleaseTravel));
                }
                else if (item.WorkMode == (int)OHIDWorkModeParam.DT)
                {
                    HyTravelProfileParam.KeyTravelParams.Add(new KeyTravelParam(item.KeyId, (byte)1, item.QuickTriggerPressTravel, item.QuickTriggerReleaseTravel));
                }
                else
                    if (item.WorkMode == (int)OHIDWorkModeParam.RT)
                {
                    HyTravelProfileParam.KeyTravelParams.Add(new KeyTravelParam(item.KeyId, (byte)1, item.QuickTriggerPressTravel, item.QuickTriggerReleaseTravel, item.InitTriggerTravel));
                }
            }
            SaveTravelProfile();
        }
        /// <summary>
        /// Pass-throughs to the HID layer for report rate and rate testing.
        /// </summary>
        public bool SetReportRate(byte rateId)
        {
            return HidDevice.SetReportRate(rateId);
        }
        public bool GetReportRate(ref byte rateId)
        {
            return HidDevice.GetReportRate(ref rateId);
        }
        public bool SetRateTest()
        {

            return HidDevice.SetRateTest();
        }
        //直接给掉底层的软件
        public override bool GetProfiles()
        {
            SaveMacros();
            byte profileId = 0;
            List<HyKeyParam> hyKeyParam = new List<HyKeyParam>();
            //备份下读到的HyKeyParam
            ReadLayoutInfo(out HyKeyParams);
            hyKeyParam = HyKeyParams;
            bool isOk = true;
            // The active profile id is read first, profiles 0 to 3 are switched and reloaded one
            // by one, and the active one is restored at the end. When a cached profile with the
            // same ID differs from the device, the cached one is pushed to the device; a profile
            // not yet cached is added. isOk keeps only the last assignment's result.
            if (IsSupportMultiProfiles)
            {
                isOk = HidDevice.GetProfileId(ref profileId);
                for (int p = 0; p < 4; p++)//遍历配置
                {
                    isOk = HidDevice.SetProfileId((byte)p);
                    isOk = HidDevice.ReloadProfile();
                    ProfileBase basicProfile;
                    if (GetMemorryProfile(p, out basicProfile))
                    {
                        bool find = false;
                        foreach (var oldProfile in _obscProfiles)
                        {
                            if (oldProfile.ID == p)
                            {
                                find = true;
                                if (!oldProfile.CompareProfileParam(basicProfile))
                                {
                                    //就需要下发配置到键盘了
                                    isOk = SetAllConfigByProfile(oldProfile);
                                    BackupHarddiskProfile(p, oldProfile);
                                }
                            }
                        }
                        if (!find)
                        {
                            _obscProfiles.Add(Clone(basicProfile));
                            BackupHarddiskProfile(basicProfile.ID, basicProfile);
                        }
                    }
                }
                isOk = HidDevice.SetProfileId(profileId);
                HidDevice.ReloadProfile();
                //只有是多配置需要获取
                GetDeviceSensitivity();
                ToolLibrary.TimerEx.Delay(1000);
                HyKeyParams = hyKeyParam;

            }
            else
            {
                // Single-profile devices use slot 0 only: an empty cache is seeded from the
                // device, otherwise a differing cached profile is written to the device.
                ProfileBase basicProfile;
                isOk = GetMemorryProfile(0, out basicProfile);
                if (isOk)
                {
                    if (_obscProfiles.Count == 0)
                    {
                        _obscProfiles.Add(Clone(basicProfile));
                        BackupHarddiskProfile(0, basicProfile);
                    }
                    else
                    {
                        ProfileBase oldProfile = _obscProfiles[0];
                        if (!oldProfile.CompareProfileParam(basicProfile))
                        {
                            //就需要下发配置到键盘了
                            isOk = SetAllConfigByProfile(oldProfile);
                            BackupHarddiskProfile(0, oldProfile);
                        }
                    }
                }
            }
            ObscProfiles = Clone(_obscProfiles);
            ObscProfileBackup = Clone(ObscProfiles);
            // profileId is only read from the device in multi-profile mode, so a single-profile
            // device selects 0 here.
            _sel_profile_id = _proactiveSelProfileId = profileId;
            CheckMacroFunction();
            ProfileButtonToParam();
            ObservableCollection<ProfileInfomation> tmpInfo = new ObservableCollection<ProfileInfomation>();
            // Profile IDs are renumbered to their list positions, and the info list is rebuilt to
            // match.
            for (int i = 0; i < ObscProfiles.Count; ++i)
            {
                ObscProfiles[i].ID = i;
                ProfileInfomation info = new ProfileInfomation(i, ObscProfiles[i].ProfileId, ObscProfiles[i].Name);
                tmpInfo.Add(info);
            }
            ObscProfileInfo = tmpInfo;
            return isOk;
        }
        /// <summary>
        /// Each layout key computes its own label for the base layer or, when isFn is true, the Fn
        /// layer.
        /// </summary>
        public override void GetKeyButtonStringInfor(bool isFn)
        {
            foreach (var item in KeyButtonInformations)
            {
                item.GetLabelText(this, isFn);
            }
        }
    }
}
