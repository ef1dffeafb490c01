/*
 * Holds the settings of one programmable key or button: its slot (ID, KeyId), the assigned
 * function code (FunctionId) with five parameter bytes (Data), and the display state derived from
 * them (Index, IconID, Name and image paths). Setting FunctionId drives a chain: the virtual
 * GetSelectedFunctionItem turns code and Data into an icon id, and the IconID setter calls
 * RefreshIconAndName, which picks a localized name and image from that id, the code and the bytes.
 * Because the chain reads Data, KeyId, TrueName, Context and Name, the full constructor and Copy
 * assign FunctionId after those values. The static tables with GetShortcutLanguageId and
 * GetShortcutName turn byte combinations into shortcut names. Compare, CompareFunction and
 * ToKeyButtonParam relate the object to the compact KeyButtonUnit form.
 */
using System;
using System.Linq;
using LangLibrary;
using ToolLibrary;

namespace BelteTor
{
    /// <summary>
    /// Serializable, so every field except the NonSerialized s_device goes into a serialized copy;
    /// SetValue and NotifyPropertyChanged, used by the setters, are inherited from
    /// NotificationBase.
    /// </summary>
    [Serializable]
    public class KeyButtonParamBase : NotificationBase
    {
        #region ²ÎÊýÊôÐÔ
        /// <summary>
        /// Display index text. In this class it is only written by the ID setter: ID plus one, with
        /// an "Fn-" prefix when FnLayer is set.
        /// </summary>
        private String _index;
        /// <summary>
        /// °´¼üÐòºÅ
        /// </summary>
        public String Index
        {
            get
            {
                return _index;
            }
            set
            {
                SetValue<String>(ref _index, value, true, "Index");
            }
        }

        /// <summary>
        /// Display name. RefreshIconAndName rewrites it whenever IconID is assigned, so a value set
        /// directly lasts only until the next FunctionId or IconID change, unless the icon case
        /// keeps Name as it is (Macro, Program, Text) or the code is one the case does not list.
        /// </summary>
        private String _name;
        /// <summary>
        /// ×ÔÖÆÃû³Æ
        /// </summary>
        public String Name
        {
            get
            {
                return _name;
            }
            set
            {
                SetValue<String>(ref _name, value, true, "Name");
            }
        }

        /// <summary>
        /// Name shown for DefaultMode and for icon ids that RefreshIconAndName does not list; Copy
        /// sets it before FunctionId so the refresh uses the copied value.
        /// </summary>
        private String _trueName;

        public String TrueName
        {
            get
            {
                return _trueName;
            }
            set
            {
                SetValue<String>(ref _trueName, value, true, "TrueName");
            }
        }

        /// <summary>
        /// Five parameter bytes whose meaning depends on FunctionId. Within this class the array is
        /// only filled in place with Buffer.BlockCopy of exactly five bytes, never replaced, so
        /// anyone holding the array reference sees later changes.
        /// </summary>
        public byte[] Data = new byte[5];
        private Int32 _id;
        /// <summary>
        /// Ãû³Æ
        /// </summary>
        public Int32 ID
        {
            get
            {
                return _id;
            }
            set
            {
                // FnLayer is read here, so it has to be assigned before ID; for example value 0
                // gives Index "1", or "Fn-1" on the Fn layer.
                if (FnLayer)
                {
                    Index = string.Format("Fn-{0}", value + 1);
                }
                else
                {
                    Index = string.Format("{0}", value + 1);
                }

                // Stored after Index is rebuilt, and Index is rewritten even when the ID does not
                // change.
                SetValue<Int32>(ref _id, value, true, "ID");
            }
        }

        /// <summary>
        /// Physical slot number. Compare matches on it, ToKeyButtonParam narrows it to a byte, and
        /// RefreshIconAndName appends the Fn text for slot 15 on a ButtonParam.
        /// </summary>
        private Int32 _keyId;
        /// <summary>
        /// ²åÅÅ
        /// </summary>
        public Int32 KeyId
        {
            get
            {
                return _keyId;
            }
            set
            {
                SetValue<Int32>(ref _keyId, value, true, "KeyId");
            }
        }

        /// <summary>
        /// Function code that decides how Data is read and which branch of RefreshIconAndName and
        /// the shortcut lookups applies.
        /// </summary>
        private byte _functionId;
        public byte FunctionId
        {
            get
            {
                return _functionId;
            }
            set
            {
                SetValue<byte>(ref _functionId, value, true, "FunctionId");
                // Storing the code first and then deriving IconID starts the refresh:
                // GetSelectedFunctionItem maps code and Data to an icon id, and the IconID setter
                // rebuilds Name and images. Data must already hold the matching bytes, or the name
                // is built from stale bytes.
                IconID = GetSelectedFunctionItem(value, Data);
            }
        }

        /// <summary>
        /// Free text; RefreshIconAndName shows it as the name for profile code 0x19, and Copy
        /// stores a null Context as an empty string.
        /// </summary>
        private String _context;
        /// <summary>
        /// ±¸×¢
        /// </summary>
        public String Context
        {
            get
            {
                return _context;
            }
            set
            {
                SetValue<String>(ref _context, value, true, "Context");
            }
        }

        /// <summary>
        /// Icon category id; RefreshIconAndName casts it to FunctionItem to choose the name and
        /// image.
        /// </summary>
        private Int32 _iconId;
        /// <summary>
        /// Í¼±êË÷Òý
        /// </summary>
        public Int32 IconID
        {
            get
            {
                return _iconId;
            }
            set
            {
                // The refresh runs with the incoming value before _iconId is stored, so during it
                // the IconID property still returns the previous id; the refresh only uses its
                // iconId argument. It runs on every assignment, even when the id is unchanged.
                RefreshIconAndName(value, FunctionId, Data);
                SetValue<Int32>(ref _iconId, value, true, "IconID");
            }
        }

        private Boolean _isCustom;
        public Boolean IsCustom
        {
            get
            {
                return _isCustom;
            }
            set
            {
                SetValue<Boolean>(ref _isCustom, value, true, "IsCustom");
            }
        }

        /// <summary>
        /// Path of the normal image; its setter keeps ImgSelected in step.
        /// </summary>
        private String _imgNormal;
        /// <summary>
        /// ³¡¾°¹ØÁªÍ¼è¡å°Â·Ö
        /// </summary>
        public String ImgNormal
        {
            get
            {
                return _imgNormal;
            }
            set
            {
                // Only a changed path does anything: it is stored, the hover path is derived by
                // replacing every "Normal" with "Hover" (".../Fn_Normal.png" becomes
                // ".../Fn_Hover.png"), and ImgNormal is notified after ImgSelected has already
                // changed.
                if (value != _imgNormal)
                {
                    _imgNormal = value;
                    ImgSelected = value.Replace("Normal", "Hover");
                    NotifyPropertyChanged("ImgNormal");
                }
            }
        }

        /// <summary>
        /// Hover image path, normally derived by the ImgNormal setter, though it can also be set on
        /// its own.
        /// </summary>
        private String _imgSelected;
        public String ImgSelected
        {
            get
            {
                return _imgSelected;
            }
            set
            {
                SetValue<String>(ref _imgSelected, value, true, "ImgSelected");
            }
        }

        /// <summary>
        /// Row height of the key entry; the full constructor sets 36 and Copy takes the source
        /// value.
        /// </summary>
        private Int32 _itemHight;
        /// <summary>
        /// °´¼ü¾ØÐÎÕ¼¾Ý¸ßè¡å°ÂÈÝ
        /// </summary>
        public Int32 ItemHight
        {
            get
            {
                return _itemHight;
            }
            set
            {
                SetValue<Int32>(ref _itemHight, value, true, "ItemHight");
            }
        }

        /// <summary>
        /// True after the full constructor; the device-only constructor leaves the default false,
        /// and Copy does not copy it.
        /// </summary>
        private Boolean _isEnabled;
        /// <summary>
        /// ÊÇ·ñ¿É¼ü¼üÄü
        /// </summary>
        public Boolean IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                SetValue(ref _isEnabled, value, true, "IsEnabled");
            }
        }

        /// <summary>
        /// Device the key belongs to, available to derived classes. Being NonSerialized, it is null
        /// in a deserialized instance until assigned again.
        /// </summary>
        [NonSerialized]
        protected DeviceBase s_device;

        /// <summary>
        /// Set only by the full constructor and not copied by Copy, so a copied ID is formatted
        /// with this object's own layer.
        /// </summary>
        protected Boolean FnLayer = false;
        #endregion ²ÎÊýÊôÐÔ
        #region ¹¹Ô캯Êý
        /// <summary>
        /// ¹¹Ô캯Êý
        /// </summary>
        public KeyButtonParamBase(DeviceBase device)
        {
            // Stores only the device: Data stays all zero, IsEnabled false, and no Index, Name,
            // icon or image is derived until the properties are set.
            s_device = device;
        }

        /// <summary>
        /// ¹¹Ô캯Êý
        /// </summary>
        public KeyButtonParamBase(Int32 id, Int32 keyId, byte functionId, byte[] data, DeviceBase device, Boolean isCustom = false, Boolean fnLayer = false)
        {
            // The order of these assignments matters: FnLayer before ID because the ID setter
            // builds Index from it, and Data and KeyId before FunctionId because setting
            // FunctionId derives the icon and name from them.
            IsEnabled = true;
            s_device = device;
            FnLayer = fnLayer;
            ID = id;
            KeyId = keyId;
            // Copies exactly the first five bytes; a data array shorter than five bytes, or null,
            // makes Buffer.BlockCopy throw.
            Buffer.BlockCopy(data, 0, Data, 0, 5);
            IsCustom = isCustom;
            ItemHight = 36;
            // Assigned last, so the icon and name refresh sees the final Data and KeyId.
            FunctionId = functionId;
        }

        #endregion ¹¹Ô캯Êý
        #region ¹«¹²·½·¨

        /// <summary>
        /// ï¿½ï¿½ï¿½È£ï¿½è¡å°Â»ñè¨å°ÂÒ»ï¿½ï¿½¼ï¿½é¬å°ÂÊý¾Ý
        /// </summary>
        /// <returns></returns>
        public static LangKey GetShortcutLanguageId(byte functionId, byte[] data)
        {
            // Starts from the sentinel key -1, which comes back whenever nothing matches. The
            // method reads data[0] to data[2], so data needs at least three bytes.
            LangKey result = (LangKey)(-1);
            // When both the first and third bytes are nonzero the sentinel is returned at once;
            // the third byte is therefore only free to vary when data[0] is zero, as the
            // zero-first-byte group below relies on.
            if (data[0] != 0 && data[2] != 0)
            {
                return result;
            }
            // Only codes 8, 7, 6 and 0xD3 can produce a key; any other code returns the sentinel.
            switch (functionId)
            {
                case 8:
                    // Joins the first byte as high part and the second as low part into one 16-bit
                    // code: bytes 0x01 and 0x94 give 0x194, which selects
                    // SHORTCUT_OFFICE_LANG_ID[8]. Any other code keeps the sentinel.
                    int key = (data[0] << 8) | data[1];
                    if (0x194 == key)
                    {
                        result = SHORTCUT_OFFICE_LANG_ID[8];
                    }
                    else if (0x223 == key)
                    {
                        result = SHORTCUT_OFFICE_LANG_ID[7];
                    }
                    else if (0x221 == key)
                    {
                        result = SHORTCUT_OFFICE_LANG_ID[0];
                    }
                    break;
                case 7:
                    // Either of the first two bytes may carry 0x82, so their order does not
                    // matter.
                    if (0x82 == data[0] || 0x82 == data[1])
                    {
                        result = SHORTCUT_SYSTEM_LANG_ID[2];
                    }
                    break;
                case 6:

                    // For code 6 the first byte picks a group and the second byte the entry within
                    // it. Each group ends with a break out of the outer switch, so a matched group
                    // never falls into the next test, even when its entry is not found. Example:
                    // bytes 0x01, 0x06 give SHORTCUT_EDIT_LANG_ID[1].
                    int key0 = data[1];
                    if (data[0] == 0X01)
                    {
                        switch (key0)
                        {
                            case 0x1B:
                                result = SHORTCUT_EDIT_LANG_ID[0];
                                break;
                            case 0x06:
                                result = SHORTCUT_EDIT_LANG_ID[1];
                                break;
                            case 0x19:
                                result = SHORTCUT_EDIT_LANG_ID[2];
                                break;
                            case 0x16:
                                result = SHORTCUT_EDIT_LANG_ID[3];
                                break;
                            case 0x13:
                                result = SHORTCUT_EDIT_LANG_ID[4];
                                break;
                            case 0x1D:
                                result = SHORTCUT_EDIT_LANG_ID[5];
                                break;
                            case 0x1C:
                                result = SHORTCUT_EDIT_LANG_ID[6];
                                break;
                            case 0x04:
                                result = SHORTCUT_EDIT_LANG_ID[7];
                                break;
                            case 0x2E:
                                result = SHORTCUT_OFFICE_LANG_ID[2];
                                break;
                            case 0x2D:
                                result = SHORTCUT_OFFICE_LANG_ID[3];
                                break;
                            default:
                                break;
                        }
                        break;
                    }
                    // This group has fifteen entries drawn from five of the tables below.
                    if (data[0] == 0X08)//Windows¿ÉèÐ..
                    {
                        switch (key0)
                        {
                            case 0x16:
                                result = SHORTCUT_OFFICE_LANG_ID[0];
                                break;
                            case 0x52:
                                result = SHORTCUT_WINDOWS_LANG_ID[4];
                                break;
                            case 0x10:
                                result = SHORTCUT_WINDOWS_LANG_ID[5];
                                break;
                            case 0x15:
                                result = SHORTCUT_OFFICE_LANG_ID[10];
                                break;
                            case 0x07:
                                result = SHORTCUT_WINDOWS_LANG_ID[0];
                                break;
                            case 0x0F:
                                result = SHORTCUT_SYSTEM_LANG_ID[0];
                                break;
                            case 0x37:
                                result = SHORTCUT_OFFICE_LANG_ID[5];
                                break;
                            case 0x13:
                                result = SHORTCUT_OFFICE_LANG_ID[1];
                                break;
                            case 0x36:
                                result = SHORTCUT_WINDOWS_LANG_ID[1];
                                break;
                            case 0x1B:
                                result = SHORTCUT_SYSTEM_LANG_ID[3];
                                break;
                            case 0x0A:
                                result = SHORTCUT_ASSIST_LANG_ID[2];
                                break;
                            case 0x2E:
                                result = SHORTCUT_ASSIST_LANG_ID[1];
                                break;
                            case 0x0B:
                                result = SHORTCUT_OFFICE_LANG_ID[6];
                                break;
                            case 0x2B:
                                result = SHORTCUT_VIRTUAL_DESKTOP_LANG_ID[4];
                                break;
                            case 0x08:
                                result = SHORTCUT_OFFICE_LANG_ID[9];
                                break;
                            default:
                                break;
                        }
                        break;
                    }

                    // This group maps only into the assist and virtual desktop tables.
                    if (data[0] == 0X09)//Windows¸ß¼¶
                    {
                        switch (key0)
                        {
                            case 0x12:
                                result = SHORTCUT_ASSIST_LANG_ID[0];
                                break;
                            case 0x07:
                                result = SHORTCUT_VIRTUAL_DESKTOP_LANG_ID[0];
                                break;
                            case 0x50:
                                result = SHORTCUT_VIRTUAL_DESKTOP_LANG_ID[1];
                                break;
                            case 0x4f:
                                result = SHORTCUT_VIRTUAL_DESKTOP_LANG_ID[2];
                                break;
                            case 0x3d:
                                result = SHORTCUT_VIRTUAL_DESKTOP_LANG_ID[3];
                                break;
                            default:
                                break;
                        }
                        break;
                    }
                    // Groups 0x03 and 0x0A each recognise a single second byte.
                    if (data[0] == 0X03)
                    {
                        if (key0 == 0x29)
                        {
                            result = SHORTCUT_SYSTEM_LANG_ID[1];
                        }
                        break;
                    }
                    if (data[0] == 0X0A)
                    {
                        if (key0 == 0x16)
                        {
                            result = SHORTCUT_OFFICE_LANG_ID[4];
                        }
                        break;
                    }
                    // Group 0x04 is the last one with its own break; the zero-first-byte branch
                    // reaches the shared break after its if chain.
                    if (data[0] == 0X04)
                    {
                        switch (key0)
                        {
                            case 0x2B:
                                result = SHORTCUT_WINDOWS_LANG_ID[2];
                                break;
                            case 0x3D:
                                result = SHORTCUT_WINDOWS_LANG_ID[3];
                                break;
                            default:
                                break;
                        }
                        break;
                    }
                    else if (data[0] == 0X00)
                    {
                        // With a zero first byte the second byte must be 0xE3 and the third byte
                        // decides the entry. This is the only place the third byte decides a
                        // match, possible because the early return fires only when data[0] is
                        // nonzero.
                        if (data[1] == 0xE3 && data[2] == 0x0F)
                        {
                            result = SHORTCUT_SYSTEM_LANG_ID[0];
                        }
                        if (data[1] == 0xE3 && data[2] == 0x13)
                        {
                            result = SHORTCUT_OFFICE_LANG_ID[1];
                        }
                        if (data[1] == 0xE3 && data[2] == 0x2B)
                        {
                            result = LangKey.KB_SHORTCUT_WINDOW_MODE;
                        }
                    }
                    break;
                // 0xD3 gives SHORTCUT_ASSIST_LANG_ID[3] whatever the data bytes are, once past the
                // early return.
                case 0xD3:
                    result = SHORTCUT_ASSIST_LANG_ID[3];
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Lookup tables that GetShortcutLanguageId indexes by position, shared by all instances;
        /// reordering or inserting entries changes which name a stored byte combination shows.
        /// </summary>
        public static LangKey[] SHORTCUTCLASS_LANG_ID = new LangKey[] { LangKey.KB_EDIT, LangKey.KB_ADV_OFFICE, LangKey.KB_WINDOW_MODE, LangKey.KB_SYSTEM_OPTIONS, LangKey.KB_ASSIST_TOOLS, LangKey.KB_VIRTUAL_DESKTOP };
        public static LangKey[] SHORTCUT_EDIT_LANG_ID = new LangKey[] { LangKey.SC_UNDO, LangKey.SC_COPY, LangKey.SC_CUT, LangKey.SC_PASTE, LangKey.SC_SELECT_ALL, LangKey.SC_REFRESH_PAGE, LangKey.SC_PRINT, LangKey.SC_SAVE };
        public static LangKey[] SHORTCUT_OFFICE_LANG_ID = new LangKey[] { LangKey.SC_NEXT_PAGE, LangKey.SC_PROV_PAGE, LangKey.SC_SEARCH, LangKey.SC_OPEN, LangKey.SC_NEW, LangKey.SC_ZHONG_SHURU, LangKey.SC_TASK_MANAGE, LangKey.SC_FIND_MATCH, LangKey.SC_FIND_BY_WEB, LangKey.SC_FULL_SCREEN, LangKey.SC_TASK_VIEW };
        public static LangKey[] SHORTCUT_WINDOWS_LANG_ID = new LangKey[] { LangKey.SC_VIEW_DESKTOP, LangKey.SC_MINIMIZE_WIN, LangKey.SC_MINIMIZE_ALL_WIN, LangKey.SC_RESTORE_WIN, LangKey.SC_MAX_WIN, LangKey.SC_RESTORE_READ_WIN };
        public static LangKey[] SHORTCUT_SYSTEM_LANG_ID = new LangKey[] { LangKey.SC_OPN_SYSTEM_ATTRI, LangKey.SC_COMPUTER, LangKey.SC_RUN_CMD, LangKey.SC_LOCK };
        public static LangKey[] SHORTCUT_ASSIST_LANG_ID = new LangKey[] { LangKey.SC_STOP_RECORD, LangKey.SC_OPN_GAME_PLATFORM, LangKey.SC_OPN_SCREEN_SHOT, LangKey.SC_OPN_VOLUME_MIXER };
        public static LangKey[] SHORTCUT_VIRTUAL_DESKTOP_LANG_ID = new LangKey[] { LangKey.SC_DEL_VIRTUAL_DESKTOP, LangKey.SC_REMOVE_VIRTUAL_DESKTOP, LangKey.SC_ADD_VIRTUAL_DESKTOP, LangKey.SC_SWITCH_VIRTUAL_DESKTOP, LangKey.SC_SWITCH_VTURAL_DESKTOP };
        public static LangKey[] SHORTCUT_OTHERS_LANG_ID = new LangKey[] { LangKey.SC_SEARCH_BY_GOOGLE, LangKey.SC_OPEN_TIANMAO_WEBSITE, LangKey.SC_OPEN_STEELSERIES_WEBSITE };

        public enum ShortcutClass
        {
            Edit = 0,
            AdvOffice = 1,
            WinManage = 2,
            SysManage = 3,
            Assist = 4,
            VirtualDesktop = 5,
            Others = 6
        }

        /// <summary>
        /// ï¿½ï¿½ï¿½Èï¿½è·½è·ï¿½è¡å°Â»ñè¨å°Â¿Ý·ÖÊÖ°ï¿½ï¿½èÄ¸îÐï¿½è··ï¿½è¡å°ÂÈÝ
        /// </summary>
        /// <param name="functionId"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string GetShortcutName(byte functionId, byte[] data)
        {
            // Code 6 with first byte 2 or 32 is answered from the fixed character list below and
            // never reaches the language lookup. An unlisted second byte returns an empty string,
            // which RefreshIconAndName takes as no shortcut name. Example: bytes 2, 30 give "!".
            string result = string.Empty;
            if (functionId == 6 && (data[0] == 2 || data[0] == 32))
            {
                byte key = data[1];
                switch (key)
                {
                    case 53:
                        result = "~";
                        return result;
                    case 30:
                        result = "!";
                        return result;
                    case 31:
                        result = "@";
                        return result;
                    case 32:
                        result = "#";
                        return result;
                    case 33:
                        result = "$";
                        return result;
                    case 34:
                        result = "%";
                        return result;
                    case 35:
                        result = "^";
                        return result;
                    case 36:
                        result = "&";
                        return result;
                    case 37:
                        result = "*";
                        return result;
                    case 38:
                        result = "(";
                        return result;
                    case 39:
                        result = ")";
                        return result;
                    case 45:
                        result = "_";
                        return result;
                    case 46:
                        result = "+";
                        return result;
                    case 47:
                        result = "{";
                        return result;
                    case 48:
                        result = "}";
                        return result;
                    case 49:
                        result = "|";
                        return result;
                    case 51:
                        result = ":";
                        return result;
                    case 52:
                        result = "\"";
                        return result;
                    case 54:
                        result = "<";
                        return result;
                    case 55:
                        result = ">";
                        return result;
                    case 56:
                        result = "?";
                        return result;
                    default:
                        return result;
                }
            }
            // Every other input goes through GetShortcutLanguageId, so a combination without an
            // entry asks Language.GetText for the sentinel key -1; the text that comes back then
            // depends on Language.
            result = Language.GetText(GetShortcutLanguageId(functionId, data));
            return result;
        }

        /// <summary>
        /// ¸´ÖÆ
        /// </summary>
        public void Copy(KeyButtonParamBase paramBase)
        {
            // Copies in the order the setters need: ID first rebuilds Index with this object's
            // FnLayer, and KeyId, Data, Name, TrueName and Context come before FunctionId, whose
            // setter reruns the refresh that reads them and may overwrite Name. Index and IconID
            // are re-derived rather than copied, the images change only where the refresh sets
            // them, and IsEnabled is not copied.
            ID = paramBase.ID;
            KeyId = paramBase.KeyId;
            Buffer.BlockCopy(paramBase.Data, 0, Data, 0, 5);
            Name = paramBase.Name;
            TrueName = paramBase.TrueName;
            IsCustom = paramBase.IsCustom;
            ItemHight = paramBase.ItemHight;
            // A null Context is stored as an empty string.
            Context = paramBase.Context ?? "";
            FunctionId = paramBase.FunctionId;
        }

        /// <summary>
        /// ±È½Ï
        /// </summary>
        public Boolean Compare(KeyButtonParamBase paramBase)
        {
            // Equal only when slot, function code and every Data byte match. SequenceEqual also
            // requires equal lengths, and a null paramBase throws.
            Boolean result = false;
            if (KeyId == paramBase.KeyId && FunctionId == paramBase.FunctionId)
            {
                result = Data.SequenceEqual(paramBase.Data);
            }
            return result;
        }

        /// <summary>
        /// ±È½Ï
        /// </summary>
        public Boolean CompareFunction(KeyButtonParamBase paramBase)
        {
            // Same test as Compare without KeyId, so two different keys with the same function and
            // bytes count as equal.
            Boolean result = false;
            if (FunctionId == paramBase.FunctionId)
            {
                result = Data.SequenceEqual(paramBase.Data);
            }
            return result;
        }

        /// <summary>
        /// ±È½Ï
        /// </summary>
        public Boolean Compare(KeyButtonUnit param)
        {
            // The unit's byte KeyId widens to int for the test. A unit whose Data is null makes
            // SequenceEqual throw, and one of another length never matches.
            Boolean result = false;
            if (KeyId == param.KeyId && FunctionId == param.FunctionId)
            {
                result = Data.SequenceEqual(param.Data);
            }
            return result;
        }

        /// <summary>
        /// ¸üÐÂÍ¼±ê¡¢Ãû³Æ¡¢±³¾°
        /// </summary>
        public void RefreshIconAndName(Int32 iconId, byte functionId, byte[] data)
        {
            // Chooses the name and image from the icon id cast to FunctionItem, then uses
            // functionId and data to refine the name within that category. Cases that set
            // ImgNormal also change ImgSelected through its setter, while None and Media leave
            // both images as they were.
            switch ((FunctionItem)iconId)
            {
                case FunctionItem.None:
                    // None names the key from the function code alone; codes not listed keep the
                    // previous Name.
                    switch (functionId)
                    {
                        case 0x27:
                            Name = Language.GetText(LangKey.NewString_STR_BACKGROUND_MODE);
                            break;
                        case 0x28:
                            Name = Language.GetText(LangKey.NewString_STR_FRONTGROUND_MODE);
                            break;
                        case 0x29:
                            Name = Language.GetText(LangKey.NewString_STR_SLEEP);
                            break;
                        case 0x2a:
                            // 0x2a depends on the first byte: 0 and 1 give two different names,
                            // and any other value keeps the old Name.
                            if (data[0] == 0x00)
                            {
                                Name = Language.GetText(LangKey.KB_SLEEP);
                            }
                            else if (data[0] == 0x01)
                            {
                                Name = Language.GetText(LangKey.NewString_STR_LIGHT);
                            }
                            break;
                        case 0x2b:
                            Name = Language.GetText(LangKey.KB_ONACE_KEY_SCAN);
                            break;
                        case 0x30:
                            // 0x30 and 0x31 share one rule: first byte 0 with second byte 0 or 1
                            // selects the lock or unlock text, and anything else keeps Name.
                            if (data[0] == 0x00 && data[1] == 0x00)
                            {
                                Name = Language.GetText(LangKey.KB_LOCK_WIN_KEY);
                            }
                            else if (data[0] == 0x00 && data[1] == 0x01)
                            {
                                Name = Language.GetText(LangKey.NewString_STR_UNDERLOCK_WIN_KEY);
                            }
                            break;
                        case 0x31:
                            if (data[0] == 0x00 && data[1] == 0x00)
                            {
                                Name = Language.GetText(LangKey.KB_LOCK_WIN_KEY);
                            }
                            else if (data[0] == 0x00 && data[1] == 0x01)
                            {
                                Name = Language.GetText(LangKey.NewString_STR_UNDERLOCK_WIN_KEY);
                            }
                            break;
                        case 0x2f:
                            Name = Language.GetText(LangKey.NewString_TEXT_DISABLE_PERFORMANCE_KEY);
                            break;
                        case 0x2c:
                            Name = Language.GetText(LangKey.NewString_TEXT_ENABLE_PERFORMANCE_KEY);
                            break;
                        case 0x2d:
                            Name = Language.GetText(LangKey.NewString_TEXT_QUERY_PERFORMANCE_STATE);
                            break;
                        case 0x2e:
                            Name = Language.GetText(LangKey.KB_TURN_OFF_MONITOR);
                            break;
                        case 0x0A:
                            // The first byte falls into one of three cases: 0x40, 0x4D or 0x41;
                            // 0xA0 through 0xA5; or any other value, which gets the
                            // STR_IS_DEFAULTS text.
                            if (data[0] == 0x40 || data[0] == 0x4D || data[0] == 0x41)
                            {
                                Name = Language.GetText(LangKey.KB_UNKNOWN);
                            }
                            else if (data[0] >= 0xA0 && data[0] <= 0xA5)
                            {
                                Name = Language.GetText(LangKey.NewString_STR_UNKOWN_VIDEO_VOLUME_PLAY);
                            }
                            else
                            {
                                Name = Language.GetText(LangKey.STR_IS_DEFAULTS);
                            }
                            break;

                        default:
                            break;
                    }
                    break;
                case FunctionItem.DefaultMode:
                    Name = TrueName;
                    ImgNormal = "/Images/ButtonFunction/Default_Normal.png";
                    break;
                case FunctionItem.Keboard:
                    ImgNormal = "/Images/ButtonFunction/KbFunction_Normal.png";
                    // For codes 6 and 11 the name is built in stages: a shortcut name, then plain
                    // key names, and last a combination spelled out from the bits of the first
                    // byte. Other function codes keep the previous Name and only the image
                    // changes.
                    if (functionId == 6 || functionId == 11)
                    {
                        Name = "";
                        Boolean isNotShortcut = false;
                        // With a zero first byte a shortcut name is tried only when a third byte
                        // is present. If none comes back (empty or the text "NULL"), the name is
                        // the second byte's key, plus " + " and the third byte's key when that
                        // byte is nonzero.
                        if (data[0] == 0)
                        {
                            if (data[2] != 0)
                            {
                                Name = KeyButtonParamBase.GetShortcutName(functionId, data);
                            }
                            if (Name == "" || Name == "NULL")
                            {
                                Name = KeysOperator.GetKeyString(data[1]) ?? "";
                                if (data[2] != 0)
                                {
                                    Name = Name + " + " + KeysOperator.GetKeyString(data[2]);
                                }
                            }
                        }
                        else if (data[1] != 0)
                        {
                            // A nonzero first byte with a nonzero second byte tries the shortcut
                            // lookup; a zero second byte skips it and leads straight to the
                            // spelled-out form.
                            Name = KeyButtonParamBase.GetShortcutName(functionId, data);
                        }
                        // Only an empty name switches to the spelled-out form below.
                        if (Name == "")
                        {
                            isNotShortcut = true;
                        }
                        if (isNotShortcut)
                        {
                            int keyValue = 0;
                            int shortcutValue = (int)data[0];
                            string buff = "";
                            // Each set bit i of the first byte adds the key name for code 224 + i,
                            // lowest bit first; the second and third bytes follow when nonzero.
                            // Example: first byte 0x05 sets bits 0 and 2, so with second byte 0x04
                            // the name joins the key names for 224, 226 and 4 in that order.
                            for (int i = 0; i < 8; i++)
                            {
                                if ((1 & (shortcutValue >> i)) == 1)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            keyValue = 224;
                                            break;
                                        case 1:
                                            keyValue = 225;
                                            break;
                                        case 2:
                                            keyValue = 226;
                                            break;
                                        case 3:
                                            keyValue = 227;
                                            break;
                                        case 4:
                                            keyValue = 228;
                                            break;
                                        case 5:
                                            keyValue = 229;
                                            break;
                                        case 6:
                                            keyValue = 230;
                                            break;
                                        case 7:
                                            keyValue = 231;
                                            break;
                                    }
                                    // The first name found starts the text, with a null key name
                                    // turned into an empty string; later names are added after " +
                                    // ".
                                    buff = buff == "" ? (KeysOperator.GetKeyString((byte)keyValue) ?? "") : buff + " + " + KeysOperator.GetKeyString((byte)keyValue);
                                }
                            }
                            if (data[1] != 0)
                            {
                                buff = buff + " + " + KeysOperator.GetKeyString(data[1]);
                            }
                            if (data[2] != 0)
                            {
                                buff = buff + " + " + KeysOperator.GetKeyString(data[2]);
                            }
                            Name = buff;
                        }
                    }
                    break;
                case FunctionItem.Mouse:
                    // Mouse functions take their name from the function code and the bytes of
                    // Data; codes not listed keep the previous Name.
                    ImgNormal = "/Images/ButtonFunction/MouseFunction_Normal.png";
                    if (functionId == 0x01 || functionId == 0x03)
                    {
                        Name = MouseBase.GetMouseButtonString(Data[0]);
                    }
                    else if (functionId == 0x02)
                    {
                        Name = Language.GetText(LangKey.MOUSE_SCENARIO_LIGHT);
                    }
                    else if (functionId == 0x04 || functionId == 0x05)
                    {
                        // Codes 4 and 5 use one name when the first byte is 0xFF and the other
                        // name for any other value.
                        if (Data[0] == 0xFF)
                        {
                            Name = Language.GetText(LangKey.STR_MOUSE_PERFORMANCE_DOWN);
                        }
                        else
                        {
                            Name = Language.GetText(LangKey.STR_MOUSE_PERFORMANCE_UP);
                        }
                    }
                    else if (functionId == 0x22 || functionId == 0x05)
                    {
                        if (Data[0] == 0x01)
                        {
                            Name = Language.GetText(LangKey.STR_MOUSE_SCENARIO_DOWN);
                        }
                        else
                        {
                            Name = Language.GetText(LangKey.STR_MOUSE_SCENARIO_UP);
                        }
                    }
                    else if (functionId == 0x1F || functionId == 0x20)
                    {
                        // Reads two 16-bit values from bytes 0-1 and 2-3. Only movement along one
                        // axis gets a name, chosen by sign: x 0 with negative y is up, positive y
                        // down, negative x with y 0 left, positive x right. Diagonal or zero moves
                        // keep the previous Name.
                        int x = DataConvert.ByteToShort(Data[0], Data[1]);
                        int y = DataConvert.ByteToShort(Data[2], Data[3]);
                        if (x == 0x00 && y < 0x00)
                        {
                            Name = Language.GetText(LangKey.STR_MOUSE_MOVE_UP);
                        }
                        else if (x == 0x00 && y > 0x00)
                        {
                            Name = Language.GetText(LangKey.STR_MOUSE_MOVE_DOWN);
                        }
                        else if (x < 0x00 && y == 0x00)
                        {
                            Name = Language.GetText(LangKey.STR_MOUSE_MOVE_LEFT);
                        }
                        else if (x > 0x00 && y == 0x00)
                        {
                            Name = Language.GetText(LangKey.STR_MOUSE_MOVE_RIGHT);
                        }
                    }
                    else if (functionId == 0x39)
                    {
                        Name = Language.GetText(LangKey.STR_MOUSE_MOVE_SLEWING);
                    }
                    break;
                case FunctionItem.Dpi:
                    ImgNormal = "/Images/ButtonFunction/DPI_Normal.png";
                    // Five DPI codes have names; any other code keeps Name.
                    switch (functionId)
                    {
                        case 0x16:
                            Name = Language.GetText(LangKey.DPI_Cycle0);
                            break;
                        case 0x13:
                            Name = Language.GetText(LangKey.DPI_Cycle_UP);
                            break;
                        case 0x14:
                            Name = Language.GetText(LangKey.DPI_Cycle_DOWN);
                            break;
                        case 0x10:
                            Name = Language.GetText(LangKey.STR_CLICK_DPI_DOWN);
                            break;
                        case 0x11:
                            Name = Language.GetText(LangKey.STR_CLICK_DPI_UP);
                            break;
                    }
                    break;
                case FunctionItem.Macro:
                    // Macro, Program and Text keep the Name they already have and only switch the
                    // image.
                    ImgNormal = "/Images/ButtonFunction/Macro_Normal.png";
                    Name = Name;
                    break;
                case FunctionItem.Led:
                    Name = Language.GetText(LangKey.KB_CHANGE_RGB);
                    ImgNormal = "/Images/ButtonFunction/ChangeLed_Normal.png";
                    break;
                case FunctionItem.Profile:
                    ImgNormal = "/Images/ButtonFunction/ChangeConfig_Normal.png";
                    // 0x17, 0x18, 0x1A and 0x1B map to the four configuration names. 0x19 shows
                    // Context, so Context must be set before FunctionId for it to appear; any
                    // other code keeps Name.
                    switch (functionId)
                    {
                        case 0x17:
                            Name = Language.GetText(LangKey.KB_CONFIG_1);
                            break;
                        case 0x18:
                            Name = Language.GetText(LangKey.KB_CONFIG_2);
                            break;
                        case 0x1A:
                            Name = Language.GetText(LangKey.KB_CONFIG_3);
                            break;
                        case 0x1B:
                            Name = Language.GetText(LangKey.KB_CONFIG_4);
                            break;
                        case 0x19:
                            Name = Context;
                            break;
                    }
                    break;
                case FunctionItem.Media:
                    // Only code 8 is named here. The first two bytes form a 16-bit code as in
                    // GetShortcutLanguageId: 0x194, 0x223 and 0x221 go to the shortcut lookup, the
                    // others to fixed media names, and an unknown code gets the STR_IS_DEFAULTS
                    // text. Other codes keep Name, and neither image changes.
                    if (functionId == 0x08)
                    {
                        int x = (data[0] << 8) | data[1];
                        if (0x194 == x)
                        {
                            Name = KeyButtonParamBase.GetShortcutName(functionId, Data);
                        }
                        else if (0x223 == x)
                        {
                            Name = KeyButtonParamBase.GetShortcutName(functionId, Data);
                        }
                        else if (0x221 == x)
                        {
                            Name = KeyButtonParamBase.GetShortcutName(FunctionId, Data);
                        }
                        else if (0x18A == x)
                        {
                            Name = Language.GetText(LangKey.MEDIA_NEXT_PAGE);
                        }
                        else if (0x192 == x)
                        {
                            Name = Language.GetText(LangKey.MEDIA_PROV_PAGE);
                        }
                        else if (0xE9 == x)
                        {
                            Name = Language.GetText(LangKey.MEDIA_VOLUMEUP);
                        }
                        else if (0xEA == x)
                        {
                            Name = Language.GetText(LangKey.MEDIA_VOLUMEDOWN);
                        }
                        else if (0xE2 == x)
                        {
                            Name = Language.GetText(LangKey.MEDIA_MUTE);
                        }
                        else if (0xCD == x)
                        {
                            Name = Language.GetText(LangKey.MEDIA_PLAY);
                        }
                        else if (0xB7 == x)
                        {
                            Name = Language.GetText(LangKey.MEDIA_STOP);
                        }
                        else if (0xB6 == x)
                        {
                            Name = Language.GetText(LangKey.MEDIA_PREV);
                        }
                        else if (0xB5 == x)
                        {
                            Name = Language.GetText(LangKey.MEDIA_NEXT);
                        }
                        else if (0x6F == x)
                        {
                            Name = Language.GetText(LangKey.MEDIA_LIGHT_UP);
                        }
                        else if (0x70 == x)
                        {
                            Name = Language.GetText(LangKey.MEDIA_LIGHT_DOWN);
                        }
                        else if (0xFF01 == x)
                        {
                            Name = Language.GetText(LangKey.MEDIA_MICROPHONE_UP);
                        }
                        else if (0xFF02 == x)
                        {
                            Name = Language.GetText(LangKey.MEDIA_MICROPHONE_DOWN);
                        }
                        else if (0xFF03 == x)
                        {
                            Name = Language.GetText(LangKey.MEDIA_MICROPHONE_MUTE);
                        }
                        else if (0x226 == x)
                        {
                            Name = Language.GetText(LangKey.MEDIA_STOP);
                        }
                        else if (0x183 == x)
                        {
                            Name = Language.GetText(LangKey.MEDIA_LOOP_PLAY);
                        }
                        else
                        {
                            Name = Language.GetText(LangKey.STR_IS_DEFAULTS);
                        }
                    }
                    break;
                case FunctionItem.Shortcut:
                    // GetShortcutName can return an empty string here when no entry matches.
                    Name = KeyButtonParamBase.GetShortcutName(functionId, data);
                    ImgNormal = "/Images/ButtonFunction/WindowsKey_Normal.png";
                    break;
                case FunctionItem.Fn:
                    Name = Language.GetText(LangKey.FN_NAME);
                    ImgNormal = "/Images/ButtonFunction/Fn_Normal.png";
                    break;
                case FunctionItem.Disable:
                    Name = Language.GetText(LangKey.KB_DISABLE_KEY);
                    ImgNormal = "/Images/ButtonFunction/Disable_Normal.png";
                    break;
                case FunctionItem.Program:
                    Name = Name;
                    ImgNormal = "/Images/ButtonFunction/RunProgram_Normal.png";
                    break;
                case FunctionItem.Text:
                    Name = Name;
                    ImgNormal = "/Images/ButtonFunction/TextFunction_Normal.png";
                    break;
                case FunctionItem.DigitizerTouch:
                    Name = Language.GetText(LangKey.DIGITIZER_TOUCH_NAME);
                    ImgNormal = "/Images/ButtonFunction/Digitizer_Normal.png";
                    break;
                case FunctionItem.Advance:
                    Name = Language.GetText(LangKey.ADVANCED_NAME);
                    ImgNormal = "/Images/ButtonFunction/Advance_Normal.png";
                    break;
                default:
                    // Ids not listed get the same TrueName and default image as DefaultMode.
                    Name = TrueName;
                    ImgNormal = "/Images/ButtonFunction/Default_Normal.png";
                    break;
            }

            // Makes sure Name is not null after the refresh; TrueName and Context start out null
            // and can supply it.
            if (Name == null)
            {
                Name = "";
            }

            //µ÷ÕûÍ¼±ê£ºÇáÔØÄ£Ê½¿Õ¹¦ÄÜ¼ü
            if (KeyId == 15 && this is ButtonParam)
            {
                // For slot 15 on a ButtonParam, or a type derived from it, the Fn key text is
                // appended in parentheses: a name "Copy" becomes "Copy (" plus that text plus ")".
                Name = string.Format("{0} ({1})", Name, Language.GetText(LangKey.STR_FN_KEY));
            }
        }



        /// <summary>
        /// Maps a function code and its data to an icon id; the base version returns -1 for any
        /// input, and derived classes can override it. The FunctionId setter calls it, so during
        /// the full constructor an override runs before the derived constructor body.
        /// </summary>
        public virtual int GetSelectedFunctionItem(int functionId, byte[] data)
        {
            return -1;
        }

        /// <summary>
        /// Builds the compact form, which holds only slot, function code and data.
        /// </summary>
        public KeyButtonUnit ToKeyButtonParam()
        {
            KeyButtonUnit keyButtonParam = new KeyButtonUnit();
            // The byte cast keeps only the low 8 bits of KeyId, so 260 becomes 4.
            keyButtonParam.KeyId = (byte)KeyId;
            keyButtonParam.FunctionId = FunctionId;
            // The five bytes go into the unit's own new array, so later edits on either side do
            // not affect the other.
            Buffer.BlockCopy(Data, 0, keyButtonParam.Data, 0, 5);
            return keyButtonParam;
        }
        #endregion ¹«¹²·½·¨
    }
}
