/*
 * Static lookup tables turn numeric codes into display text for a keyboard settings UI. They cover
 * HID keyboard usage IDs and Windows Forms key values mapped to key names, HID consumer-control
 * codes mapped to media functions, and the lists and tables that feed function, layout, mouse and
 * lighting selectors. KeyStringDict, KeyButtonString_VK and SpecialFuncDict hold literal text that
 * never changes. Every other table is filled from Language.GetText when the type is first used,
 * and ReLoadString rebuilds them. Because ReLoadString assigns new instances to the public static
 * fields, code holding a reference to an old list or dictionary keeps the old text and must read
 * the field again.
 */
using LangLibrary;
using System.Collections.Generic;

namespace KeyboardDriver
{
    /// <summary>
    /// Holds only public static fields, none of them readonly, so any caller can replace or mutate
    /// a table for the whole process. Every dictionary is built from a collection initializer,
    /// which calls Add for each entry. A duplicated key in any table therefore throws while the
    /// type is initialized and makes the whole class unusable, not just that table. Lookups through
    /// the indexer throw KeyNotFoundException for codes that are not listed, so use TryGetValue or
    /// ContainsKey where a code may be absent. SpecialFuncDict reuses keys 47, 49 and 53 from
    /// KeyStringDict with different text, so the label shown depends on which table a caller checks
    /// first.
    /// </summary>
    public class KeyString
    {
        //HID
        /// <summary>
        /// 鍵盤按鍵
        /// </summary>
        public static Dictionary<short, string> KeyStringDict = new Dictionary<short, string>()
        {
            { 41, "ESC" },
            { 58, "F1" },{ 59, "F2" },{ 60, "F3" },{ 61, "F4" },{ 62, "F5" },{ 63, "F6" },{ 64, "F7" },{ 65, "F8" },{ 66, "F9" },{ 67, "F10" },{ 68, "F11" },{ 69, "F12" },
            { 70, "Print Screen" },
            { 71, "Scroll Lock"},
            { 72, "Pause Break" },

            { 53, "`" },{ 30, "1" },{ 31, "2" },{ 32, "3" },{ 33, "4" },{ 34, "5" },{ 35, "6" },{ 36, "7" },{ 37, "8" },{ 38, "9" },{ 39, "0" },
            { 45, "-" },{ 46, "=" },{ 42, "Backspace" },
            { 73, "Insert" },{ 74, "Home" },{ 75, "Page Up" },
            { 83, "Num Lock" },{ 84, "/" },{ 85, "*" },{ 86, "-" },

            { 43, "Tab" },{ 20, "Q" },{ 26, "W" },{ 8, "E" },{ 21, "R" },{ 23, "T" },{ 28, "Y" },{ 24, "U" },{ 12, "I" },{ 18, "O" },{ 19, "P" },{ 47, "[" },{ 48, "]" },
            { 49, "\\" },
            {76 , "Delete" },{ 77, "End" },{ 78, "Page Down" },
            { 95, "Num 7" },{ 96, "Num 8" },{ 97, "Num 9" },
            { 87, "Num +" },

            { 57, "Caps Lock" },{ 4, "A" },{ 22, "S" },{ 7, "D" },{ 9, "F" },{ 10, "G" },{ 11, "H" },{ 13, "J" },{ 14, "K" },{ 15, "L" },
            { 51, ";" },{ 52, "'" },{ 40, "Enter" },
            { 92, "Num 4" },{ 93, "Num 5"},{ 94, "Num 6" },

            { 225, "Left Shift" },{ 29, "Z" },{ 27, "X" },{ 6, "C" },{ 25, "V" },{ 5, "B" },{ 17, "N" },{ 16, "M" },
            { 54, "<" },{ 55, ">" },{ 56, "?" },{ 229, "Right Shift" },
            { 82, "Up" },
            {89, "Num 1" },{ 90, "Num 2" },{ 91, "Num 3"},
            { 88, "Num Enter" },

            {224, "Left Ctrl" },{ 227, "Left Win" },{ 226, "Left Alt" },{ 44, "Space" },{ 230, "Right Alt" },{ 231, "Fn" },
            { 101, "Menu" },{ 228, "Right Ctrl" },
            {80,  "Left" },{ 81, "Down" },{ 79, "Right" },
            { 98, "Num 0" },{ 99, "Num ." },
        };

        /// <summary>
        /// Keys are System.Windows.Forms.Keys values narrowed to short. Every member listed here is
        /// below 256, so each fits without loss. Modifier flags in Keys sit above bit 15, so the
        /// cast drops them: Keys.A is 65, and Keys.A | Keys.Shift is 0x10041, which also casts to
        /// 65. The generic modifier values Keys.ShiftKey (16), ControlKey (17) and Menu (18) are
        /// not keys here; only the left and right variants such as LShiftKey (160) are, so a lookup
        /// with 16 finds nothing. Some labels differ from KeyStringDict for the same physical key,
        /// for example "PrintScreen" against "Print Screen" and "Num /" against "/", so the two
        /// tables are not interchangeable for display.
        /// </summary>
        public static Dictionary<short, string> KeyButtonString_VK = new Dictionary<short, string>()
        {
            { (short)System.Windows.Forms.Keys.Escape, "ESC" },
            { (short)System.Windows.Forms.Keys.F1, "F1" },{ (short)System.Windows.Forms.Keys.F2, "F2" },{ (short)System.Windows.Forms.Keys.F3, "F3" },{ (short)System.Windows.Forms.Keys.F4, "F4" },
            { (short)System.Windows.Forms.Keys.F5, "F5" },{ (short)System.Windows.Forms.Keys.F6, "F6" },{ (short)System.Windows.Forms.Keys.F7, "F7" },{ (short)System.Windows.Forms.Keys.F8, "F8" },
            { (short)System.Windows.Forms.Keys.F9, "F9" },{ (short)System.Windows.Forms.Keys.F10, "F10" },{ (short)System.Windows.Forms.Keys.F11, "F11" },{ (short)System.Windows.Forms.Keys.F12, "F12" },
            { (short)System.Windows.Forms.Keys.PrintScreen, "PrintScreen" },
            { (short)System.Windows.Forms.Keys.Scroll, "Scroll Lock"},
            { (short)System.Windows.Forms.Keys.Pause, "Pause Break" },

            { (short)System.Windows.Forms.Keys.Oemtilde, "`" },{ (short)System.Windows.Forms.Keys.D1, "1" },{ (short)System.Windows.Forms.Keys.D2, "2" },{ (short)System.Windows.Forms.Keys.D3, "3" },{ (short)System.Windows.Forms.Keys.D4, "4" },
            { (short)System.Windows.Forms.Keys.D5, "5" },{ (short)System.Windows.Forms.Keys.D6, "6" },{ (short)System.Windows.Forms.Keys.D7, "7" },{ (short)System.Windows.Forms.Keys.D8, "8" },
            { (short)System.Windows.Forms.Keys.D9, "9" },{ (short)System.Windows.Forms.Keys.D0, "0" },{ (short)System.Windows.Forms.Keys.OemMinus, "-" },{ (short)System.Windows.Forms.Keys.Oemplus, "=" },
            { (short)System.Windows.Forms.Keys.Back, "Backspace" },
            { (short)System.Windows.Forms.Keys.Insert, "Insert" }, { (short)System.Windows.Forms.Keys.Home, "Home" }, { (short)System.Windows.Forms.Keys.Prior, "Page Up" },
            { (short)System.Windows.Forms.Keys.NumLock, "Num Lock" },{ (short)System.Windows.Forms.Keys.Divide, "Num /" }, { (short)System.Windows.Forms.Keys.Multiply, "Num *" }, { (short)System.Windows.Forms.Keys.Subtract, "Num -" },
            
            { (short)System.Windows.Forms.Keys.Tab, "Tab" },{ (short)System.Windows.Forms.Keys.Q, "Q" },{ (short)System.Windows.Forms.Keys.W, "W" },{ (short)System.Windows.Forms.Keys.E, "E" },{ (short)System.Windows.Forms.Keys.R, "R" },
            { (short)System.Windows.Forms.Keys.T, "T" },{ (short)System.Windows.Forms.Keys.Y, "Y" },{ (short)System.Windows.Forms.Keys.U, "U" },{ (short)System.Windows.Forms.Keys.I, "I" },{ (short)System.Windows.Forms.Keys.O, "O" },
            { (short)System.Windows.Forms.Keys.P, "P" },{ (short)System.Windows.Forms.Keys.OemOpenBrackets, "[" },{ (short)System.Windows.Forms.Keys.OemCloseBrackets, "]" },{ (short)System.Windows.Forms.Keys.OemPipe, "\\" },

            { (short)System.Windows.Forms.Keys.Delete, "Delete" }, { (short)System.Windows.Forms.Keys.End, "End" }, { (short)System.Windows.Forms.Keys.Next, "Page Down" },
            { (short)System.Windows.Forms.Keys.NumPad7, "Num 7" },{ (short)System.Windows.Forms.Keys.NumPad8, "Num 8" },{ (short)System.Windows.Forms.Keys.NumPad9, "Num 9" },
            { (short)System.Windows.Forms.Keys.Add, "Num +" },

            { (short)System.Windows.Forms.Keys.CapsLock, "Caps Lock" },{ (short)System.Windows.Forms.Keys.A, "A" },{ (short)System.Windows.Forms.Keys.S, "S" },{ (short)System.Windows.Forms.Keys.D, "D" },
            { (short)System.Windows.Forms.Keys.F, "F" },{ (short)System.Windows.Forms.Keys.G, "G" },{ (short)System.Windows.Forms.Keys.H, "H" },{ (short)System.Windows.Forms.Keys.J, "J" },{ (short)System.Windows.Forms.Keys.K, "K" },{ (short)System.Windows.Forms.Keys.L, "L" },
            { (short)System.Windows.Forms.Keys.OemSemicolon, ";" },{ (short)System.Windows.Forms.Keys.OemQuotes, "'" },{ (short)System.Windows.Forms.Keys.Enter, "Enter" },
            { (short)System.Windows.Forms.Keys.NumPad4, "Num 4" },{ (short)System.Windows.Forms.Keys.NumPad5, "Num 5" },{ (short)System.Windows.Forms.Keys.NumPad6, "Num 6" },

            { (short)System.Windows.Forms.Keys.LShiftKey, "Left Shift" },{ (short)System.Windows.Forms.Keys.Z, "Z" },{ (short)System.Windows.Forms.Keys.X, "X" },{ (short)System.Windows.Forms.Keys.C, "C" },{ (short)System.Windows.Forms.Keys.V, "V" },
            { (short)System.Windows.Forms.Keys.B, "B" },{ (short)System.Windows.Forms.Keys.N, "N" },{ (short)System.Windows.Forms.Keys.M, "M" },{ (short)System.Windows.Forms.Keys.Oemcomma, "," },{ (short)System.Windows.Forms.Keys.OemPeriod, "." },
            { (short)System.Windows.Forms.Keys.OemQuestion, "/" },{ (short)System.Windows.Forms.Keys.RShiftKey, "Right Shift" },
            { (short)System.Windows.Forms.Keys.Up, "Up" },{ (short)System.Windows.Forms.Keys.NumPad1, "Num 1" },{ (short)System.Windows.Forms.Keys.NumPad2, "Num 2" },{ (short)System.Windows.Forms.Keys.NumPad3, "Num 3" }, 
            { (short)System.Windows.Forms.Keys.Pa1, "Num Enter" },

            { (short)System.Windows.Forms.Keys.LControlKey, "Left Ctrl" },{ (short)System.Windows.Forms.Keys.LWin, "Left Win" },{ (short)System.Windows.Forms.Keys.LMenu, "Left Alt" },{ (short)System.Windows.Forms.Keys.Space, "Space" },
            { (short)System.Windows.Forms.Keys.RMenu, "Right Alt" },
            { (short)System.Windows.Forms.Keys.Apps, "Menu" },{ (short)System.Windows.Forms.Keys.RControlKey, "Right Ctrl" },
            { (short)System.Windows.Forms.Keys.Left, "Left" }, { (short)System.Windows.Forms.Keys.Down, "Down" }, { (short)System.Windows.Forms.Keys.Right, "Right" },
            { (short)System.Windows.Forms.Keys.NumPad0, "Num 0"},{ (short)System.Windows.Forms.Keys.Decimal, "Num Delete"},
        };
        /// <summary>
        /// 導航功能
        /// </summary>
        public static List<string> NavigationStrings = new List<string>()
        {
            Language.GetText(LangKey.NAME_ENTER),Language.GetText(LangKey.NAME_PAGEUP),Language.GetText(LangKey.NAME_PAGEDOWN),Language.GetText(LangKey.NAME_MOUSE2),Language.GetText(LangKey.NAME_ZOOMCTRL)
        };
        /// <summary>
        /// 多媒體功能
        /// </summary>
        public static Dictionary<short, string> MediaDict = new Dictionary<short, string>()
        {
            { 0xB7, Language.GetText(LangKey.NAME_STOP)},{ 0xE2, Language.GetText(LangKey.NAME_MUTE)},{ 0xCD, Language.GetText(LangKey.NAME_PLAY)},
            { 0xE9, Language.GetText(LangKey.NAME_VOLUP)},{ 0xEA, Language.GetText(LangKey.NAME_VOLDN)},{ 0x183, Language.GetText(LangKey.NAME_MEDIA)},{ 0x18A, Language.GetText(LangKey.NAME_MAIL)},
            { 0x192, Language.GetText(LangKey.NAME_CALCULATOR)},{ 0x194, Language.GetText(LangKey.NAME_COMPUTER)},{ 0x221, Language.GetText(LangKey.NAME_WEBSEARCH)},
            { 0x223, Language.GetText(LangKey.NAME_HOME)},
        };
        /// <summary>
        /// 其他功能
        /// </summary>
        public static Dictionary<short, string> OtherFuncDict = new Dictionary<short, string>()
        {
            { 0, Language.GetText(LangKey.NAME_NON)},{ 1, Language.GetText(LangKey.NAME_SINGLE_KEY)},{ 2, Language.GetText(LangKey.NAME_MULTI_KEY) },{ 3, Language.GetText(LangKey.NAME_MUSIC)},{ 4,Language.GetText(LangKey.NAME_CMD)},
        };
        /// <summary>
        /// 其他(HID需要特別定義的特徵鍵)
        /// </summary>
        public static Dictionary<short, string> SpecialFuncDict = new Dictionary<short, string>()
        {
            {47,"` ~" },{49,"§ °" },{50,"# ~" },{53,"´ `"},{100,"\\ |" },{133,"." },{135,"ろ"},{137,"¥"},{136,"かな"},{138,"変換"},{139,"無変換"}
        };
        /// <summary>
        /// 滑鼠模式
        /// </summary>
        public static Dictionary<short, string> MouseFuncDict = new Dictionary<short, string>()
        {
            { 1, Language.GetText(LangKey.NAME_MLEFT)},{ 2, Language.GetText(LangKey.NAME_MRIGHT)},{ 3, Language.GetText(LangKey.NAME_MMID)},
            {5,Language.GetText(LangKey.NAME_MSLEFT) },{4,Language.GetText(LangKey.NAME_MSRIGHT) },{3841,Language.GetText(LangKey.NAME_MSUP) },{4095,Language.GetText(LangKey.NAME_MSDOWN) }
        };
        /// <summary>
        /// 主功能鍵
        /// </summary>
        public static List<string> FuncStrings = new List<string>()
        {
            Language.GetText(LangKey.NAME_LIGHT),Language.GetText(LangKey.NAME_OTHERFUNC),Language.GetText(LangKey.NAME_GAMEMODE),
            Language.GetText(LangKey.NAME_NAVIGATIONKEY),Language.GetText(LangKey.NAME_HYPERFIRE),Language.GetText(LangKey.NAME_MACRO)
        };
        /// <summary>
        /// 鍵盤排列
        /// </summary>
        public static List<string> ButtonLayout = new List<string>()
        {
            Language.GetText(LangKey.NAME_LAYOUT_104),Language.GetText(LangKey.NAME_LAYOUT_87),
        };
        /// <summary>
        /// 鍵帽功效
        /// </summary>
        public static Dictionary<byte, string> LedBacklitEffect = new Dictionary<byte, string>()
        {
            { 0, Language.GetText(LangKey.NAME_130_STATIC) }, { 1, Language.GetText(LangKey.NAME_130_BREATH) }, { 2, Language.GetText(LangKey.NAME_130_SPECTRUM) }, { 3, Language.GetText(LangKey.NAME_130_OUTWARD) },
            { 4, Language.GetText(LangKey.NAME_130_SCROLLING) }, { 5, Language.GetText(LangKey.NAME_130_RAINBOW) }, { 6, Language.GetText(LangKey.NAME_130_RIPPLE) }, { 7, Language.GetText(LangKey.NAME_130_STAR) },
            { 8, Language.GetText(LangKey.NAME_130_LIGHTNING) }, { 9, Language.GetText(LangKey.NAME_130_STATIC) }, { 10, Language.GetText(LangKey.NAME_130_BREATH) }, { 11, Language.GetText(LangKey.NAME_130_SPECTRUM) },
            { 12, Language.GetText(LangKey.NAME_130_OUTWARD) }, {13, Language.GetText(LangKey.NAME_130_SCROLLING) }, { 14, Language.GetText(LangKey.NAME_130_RAINBOW) }, { 15, Language.GetText(LangKey.NAME_130_RIPPLE) },
            { 16, Language.GetText(LangKey.NAME_130_STAR) }, {17, Language.GetText(LangKey.NAME_130_LIGHTNING) }, { 18, Language.GetText(LangKey.NAME_130_STATIC) }, { 19, Language.GetText(LangKey.NAME_130_BREATH) },
            { 20, Language.GetText(LangKey.NAME_130_SPECTRUM) }, { 21, Language.GetText(LangKey.NAME_130_OUTWARD) }, { 22, Language.GetText(LangKey.NAME_130_SCROLLING) }, { 23, Language.GetText(LangKey.NAME_130_RAINBOW) },
            { 24, Language.GetText(LangKey.NAME_130_RIPPLE) },{ 25, Language.GetText(LangKey.NAME_130_STAR) }, { 32, Language.GetText(LangKey.NAME_130_LIGHTNING) },{ 33, Language.GetText(LangKey.NAME_130_STATIC) },
            { 34, Language.GetText(LangKey.NAME_130_BREATH) }, { 35, Language.GetText(LangKey.NAME_130_SPECTRUM) }, { 36, Language.GetText(LangKey.NAME_130_OUTWARD) }, { 37, Language.GetText(LangKey.NAME_130_SCROLLING) },
            { 38, Language.GetText(LangKey.NAME_130_RAINBOW) }, { 39, Language.GetText(LangKey.NAME_130_RIPPLE) }, { 40, Language.GetText(LangKey.NAME_130_STAR) }, { 41, Language.GetText(LangKey.NAME_130_LIGHTNING) }
        };
        /// <summary>
        /// 側面指示燈功能
        /// </summary>
        public static Dictionary<byte, string> LedSideEffect = new Dictionary<byte, string>()
        {
            { 0, Language.GetText(LangKey.NAME_130_STATIC) }, { 1, Language.GetText(LangKey.NAME_130_BREATH) }, { 2, Language.GetText(LangKey.NAME_130_SPECTRUM) }, { 3, Language.GetText(LangKey.NAME_130_OUTWARD) },
        };

        /// <summary>
        /// 重新載入多語系字串
        /// </summary>
        public static void ReLoadString()
        {
            // The rebuilt text is whatever Language.GetText returns at the moment of the call, so
            // the language must already be switched before this runs. Each assignment in this
            // method repeats the matching field initializer entry for entry. If an entry is edited
            // in one place but not the other, the text shown before the first reload will differ
            // from the text shown after it. For lists, the order of entries is kept the same as in
            // the initializer so that any position a caller relies on means the same function
            // after a reload.
            NavigationStrings = new List<string>()
            {
                Language.GetText(LangKey.NAME_ENTER),Language.GetText(LangKey.NAME_PAGEUP),Language.GetText(LangKey.NAME_PAGEDOWN),Language.GetText(LangKey.NAME_MOUSE2),Language.GetText(LangKey.NAME_ZOOMCTRL)
            };
            // The keys are HID Consumer page usage IDs, for example 0xE9 for volume increment and
            // 0xEA for volume decrement. The largest key, 0x223 (547), fits easily in short. Codes
            // outside these eleven have no entry, so a caller reading a code from the device needs
            // TryGetValue to avoid an exception. Only the text is re-read here; the set of codes
            // stays fixed and must match the initializer above.
            MediaDict = new Dictionary<short, string>()
            {
                { 0xB7, Language.GetText(LangKey.NAME_STOP)},{ 0xE2, Language.GetText(LangKey.NAME_MUTE)},{ 0xCD, Language.GetText(LangKey.NAME_PLAY)},
                { 0xE9, Language.GetText(LangKey.NAME_VOLUP)},{ 0xEA, Language.GetText(LangKey.NAME_VOLDN)},{ 0x183, Language.GetText(LangKey.NAME_MEDIA)},{ 0x18A, Language.GetText(LangKey.NAME_MAIL)},
                { 0x192, Language.GetText(LangKey.NAME_CALCULATOR)},{ 0x194, Language.GetText(LangKey.NAME_COMPUTER)},{ 0x221, Language.GetText(LangKey.NAME_WEBSEARCH)},
                { 0x223, Language.GetText(LangKey.NAME_HOME)},
            };
            // The keys run contiguously from 0 to 4, with 0 standing for no assigned function. A
            // caller can therefore treat any value from 0 to 4 as present and any other value as
            // absent. Adding a new function type means adding the key both here and in the field
            // initializer; otherwise it will exist only before the first reload or only after it.
            OtherFuncDict = new Dictionary<short, string>()
            {
                { 0, Language.GetText(LangKey.NAME_NON)},{ 1, Language.GetText(LangKey.NAME_SINGLE_KEY)},{ 2, Language.GetText(LangKey.NAME_MULTI_KEY) },{ 3, Language.GetText(LangKey.NAME_MUSIC)},{ 4,Language.GetText(LangKey.NAME_CMD)},
            };
            // The keys are not contiguous: 1 to 5 are small values, with 5 and 4 listed in that
            // order, and the other two keys are 3841 and 4095. A caller cannot derive a key from a
            // position in this table and must look codes up exactly as written. Listing 5 before 4
            // has no effect on lookups by key.
            MouseFuncDict = new Dictionary<short, string>()
            {
                { 1, Language.GetText(LangKey.NAME_MLEFT)},{ 2, Language.GetText(LangKey.NAME_MRIGHT)},{ 3, Language.GetText(LangKey.NAME_MMID)},
                {5,Language.GetText(LangKey.NAME_MSLEFT) },{4,Language.GetText(LangKey.NAME_MSRIGHT) },{3841,Language.GetText(LangKey.NAME_MSUP) },{4095,Language.GetText(LangKey.NAME_MSDOWN) }
            };
            // Holds six function names in a fixed order. Because this is a list and not a
            // dictionary, callers can only address an entry by its position, so inserting or
            // reordering an entry shifts the meaning of every later index. The same change must be
            // made in the field initializer so that positions agree before and after a reload.
            FuncStrings = new List<string>()
            {
                Language.GetText(LangKey.NAME_LIGHT),Language.GetText(LangKey.NAME_OTHERFUNC),Language.GetText(LangKey.NAME_GAMEMODE),
                Language.GetText(LangKey.NAME_NAVIGATIONKEY),Language.GetText(LangKey.NAME_HYPERFIRE),Language.GetText(LangKey.NAME_MACRO)
            };
            // Holds two layout names, the 104-key entry at index 0 and the 87-key entry at index
            // 1. Any code that maps a selected index back to a layout depends on this order.
            // Swapping the entries here without also swapping them in the initializer would make
            // the same index name a different layout once ReLoadString has run.
            ButtonLayout = new List<string>()
            {
                Language.GetText(LangKey.NAME_LAYOUT_104),Language.GetText(LangKey.NAME_LAYOUT_87),
            };
            // Holds 36 byte keys: 0 to 25 and 32 to 41, with 26 to 31 left out. The labels cycle
            // through nine effect names (static, breath, spectrum, outward, scrolling, rainbow,
            // ripple, star, lightning) and repeat every nine codes. For example, 20 is 18 + 2, so
            // it reads spectrum, like code 2. The cycle continues across the gap: 25 is star and
            // 32 is lightning. Since many codes share one label, text cannot be mapped back to a
            // unique code.
            LedBacklitEffect = new Dictionary<byte, string>()
            {
                { 0, Language.GetText(LangKey.NAME_130_STATIC) }, { 1, Language.GetText(LangKey.NAME_130_BREATH) }, { 2, Language.GetText(LangKey.NAME_130_SPECTRUM) }, { 3, Language.GetText(LangKey.NAME_130_OUTWARD) },
                { 4, Language.GetText(LangKey.NAME_130_SCROLLING) }, { 5, Language.GetText(LangKey.NAME_130_RAINBOW) }, { 6, Language.GetText(LangKey.NAME_130_RIPPLE) }, { 7, Language.GetText(LangKey.NAME_130_STAR) },
                { 8, Language.GetText(LangKey.NAME_130_LIGHTNING) }, { 9, Language.GetText(LangKey.NAME_130_STATIC) }, { 10, Language.GetText(LangKey.NAME_130_BREATH) }, { 11, Language.GetText(LangKey.NAME_130_SPECTRUM) },
                { 12, Language.GetText(LangKey.NAME_130_OUTWARD) }, {13, Language.GetText(LangKey.NAME_130_SCROLLING) }, { 14, Language.GetText(LangKey.NAME_130_RAINBOW) }, { 15, Language.GetText(LangKey.NAME_130_RIPPLE) },
                { 16, Language.GetText(LangKey.NAME_130_STAR) }, {17, Language.GetText(LangKey.NAME_130_LIGHTNING) }, { 18, Language.GetText(LangKey.NAME_130_STATIC) }, { 19, Language.GetText(LangKey.NAME_130_BREATH) },
                { 20, Language.GetText(LangKey.NAME_130_SPECTRUM) }, { 21, Language.GetText(LangKey.NAME_130_OUTWARD) }, { 22, Language.GetText(LangKey.NAME_130_SCROLLING) }, { 23, Language.GetText(LangKey.NAME_130_RAINBOW) },
                { 24, Language.GetText(LangKey.NAME_130_RIPPLE) },{ 25, Language.GetText(LangKey.NAME_130_STAR) }, { 32, Language.GetText(LangKey.NAME_130_LIGHTNING) },{ 33, Language.GetText(LangKey.NAME_130_STATIC) },
                { 34, Language.GetText(LangKey.NAME_130_BREATH) }, { 35, Language.GetText(LangKey.NAME_130_SPECTRUM) }, { 36, Language.GetText(LangKey.NAME_130_OUTWARD) }, { 37, Language.GetText(LangKey.NAME_130_SCROLLING) },
                { 38, Language.GetText(LangKey.NAME_130_RAINBOW) }, { 39, Language.GetText(LangKey.NAME_130_RIPPLE) }, { 40, Language.GetText(LangKey.NAME_130_STAR) }, { 41, Language.GetText(LangKey.NAME_130_LIGHTNING) }
            };
            // Holds the same first four effect labels as the backlight table, under keys 0 to 3.
            // Its entries must stay in step with the field initializer, like every other table
            // this method rebuilds.
            LedSideEffect = new Dictionary<byte, string>()
            {
                { 0, Language.GetText(LangKey.NAME_130_STATIC) }, { 1, Language.GetText(LangKey.NAME_130_BREATH) }, { 2, Language.GetText(LangKey.NAME_130_SPECTRUM) }, { 3, Language.GetText(LangKey.NAME_130_OUTWARD) },
            };
        }
    }
}
