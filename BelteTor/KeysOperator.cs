using System;
using KeyboardDriver;
using ToolLibrary;
using System.Windows.Forms;

namespace BelteTor
{
    public class KeysOperator
    {
        public const int USAGE_PAGE_NA = -1;
        public const int USAGE_PAGE_KEY = 0x07;
        public const int USAGE_PAGE_CONSUMER = 0x0C;
        public const int USAGE_PAGE_BTN = 0x09;
        public const int USAGE_PAGE_SYS_CTRL = 0x01;

        static bool s_isPauseKey = false;

        public static int VirtualKeyCorrection(int vkCode, bool isE0BitSet, int makeCode, ref bool isHotKey, UInt16 flags)
        {
            int correctVkCode = vkCode;

            isHotKey = false;

            //获取数字锁定键
            Win32.GetKeyState(144);

            switch ((Keys)vkCode)
            {
                case Keys.ControlKey:
                case Keys.LControlKey:
                    if (flags == 4 || flags == 5)
                    {
                        correctVkCode = (int)Keys.Pause;
                        s_isPauseKey = true;
                        isHotKey = true;
                    }
                    else
                    {
                        correctVkCode = isE0BitSet ? (int)Keys.RControlKey : (int)Keys.LControlKey;
                        isHotKey = true;
                    }
                    break;
                case Keys.NumLock: //NumLock
                    if (s_isPauseKey)
                    {
                        correctVkCode = 255;
                        if (flags == 1) s_isPauseKey = false;
                    }
                    break;
                case Keys.Menu:
                case Keys.LMenu:
                    correctVkCode = isE0BitSet ? (int)Keys.RMenu : (int)Keys.LMenu;
                    isHotKey = true;
                    break;
                case Keys.ShiftKey:
                case Keys.LShiftKey:
                    correctVkCode = !isE0BitSet ? (makeCode == 0x36 ? (int)Keys.RShiftKey : (int)Keys.LShiftKey) : 255;
                    isHotKey = true;
                    break;
                case (Keys)0xF1:
                    correctVkCode = isE0BitSet ? (int)Keys.LWin : (int)Keys.RWin;
                    isHotKey = true;
                    break;
                case Keys.LWin:
                    correctVkCode = vkCode;
                    isHotKey = true;
                    break;
                case Keys.RWin:
                    correctVkCode = vkCode;
                    isHotKey = true;
                    break;
                case Keys.OemQuestion:
                    correctVkCode = !isE0BitSet ? vkCode : (int)Keys.Divide;
                    break;
                case Keys.Delete:
                    if (!isE0BitSet)
                        correctVkCode = (int)Keys.Decimal; // 110
                    break;
                case Keys.Insert:
                    if (!isE0BitSet)
                        correctVkCode = (int)Keys.NumPad0; // 96
                    break;
                case Keys.End:
                    if (!isE0BitSet)
                        correctVkCode = (int)Keys.NumPad1; // 97
                    break;
                case Keys.Down:
                    if (!isE0BitSet)
                        correctVkCode = (int)Keys.NumPad2; // 98
                    break;
                case Keys.Next:
                    if (!isE0BitSet)
                        correctVkCode = (int)Keys.NumPad3; // 99
                    break;
                case Keys.Left:
                    if (!isE0BitSet)
                        correctVkCode = (int)Keys.NumPad4; // 100
                    break;
                case Keys.Clear:
                    if (!isE0BitSet)
                        correctVkCode = (int)Keys.NumPad5; // 101
                    break;
                case Keys.Right:
                    if (!isE0BitSet)
                        correctVkCode = (int)Keys.NumPad6; // 102
                    break;
                case Keys.Home:
                    if (!isE0BitSet)
                        correctVkCode = (int)Keys.NumPad7; // 103
                    break;
                case Keys.Up:
                    if (!isE0BitSet)
                        correctVkCode = (int)Keys.NumPad8; // 104
                    break;
                case Keys.Prior:
                    if (!isE0BitSet)
                        correctVkCode = (int)Keys.NumPad9; // 105
                    break;
                case Keys.Multiply:
                    correctVkCode = isE0BitSet ? (int)Keys.PrintScreen : (int)Keys.Multiply;
                    break;
                default:
                    correctVkCode = vkCode;
                    isHotKey = false;
                    break;
            }
            return correctVkCode;
        }

        public static int ASCallToUsageId(Keys vkCode, ref int usageId, bool isE0BitSet = false)
        {
            int usagePage = USAGE_PAGE_NA;

            switch (vkCode)
            {
                case Keys.A: usagePage = USAGE_PAGE_KEY; usageId = 0X04; break;
                case Keys.Add: usagePage = USAGE_PAGE_KEY; usageId = 0x57; break;
                case Keys.Apps: usagePage = USAGE_PAGE_KEY; usageId = 0x65; break;
                case Keys.B: usagePage = USAGE_PAGE_KEY; usageId = 0X05; break;
                case Keys.Back: usagePage = USAGE_PAGE_KEY; usageId = 0x2A; break;
                case Keys.BrowserBack: usagePage = USAGE_PAGE_CONSUMER; usageId = 0x224; break;
                case Keys.BrowserFavorites: usagePage = USAGE_PAGE_CONSUMER; usageId = 0x22A; break;
                case Keys.BrowserForward: usagePage = USAGE_PAGE_CONSUMER; usageId = 0x225; break;
                case Keys.BrowserHome: usagePage = USAGE_PAGE_CONSUMER; usageId = 0x223; break;
                case Keys.BrowserRefresh: usagePage = USAGE_PAGE_CONSUMER; usageId = 0x227; break;
                case Keys.BrowserSearch: usagePage = USAGE_PAGE_CONSUMER; usageId = 0x221; break;
                case Keys.BrowserStop: usagePage = USAGE_PAGE_CONSUMER; usageId = 0x226; break;
                case Keys.C: usagePage = USAGE_PAGE_KEY; usageId = 0X06; break;
                case Keys.Capital: usagePage = USAGE_PAGE_KEY; usageId = 0x39; break;
                case Keys.Clear: usageId = 0x53; break;
                case Keys.D: usagePage = USAGE_PAGE_KEY; usageId = 0X07; break;
                case Keys.D0: usagePage = USAGE_PAGE_KEY; usageId = 0x27; break;
                case Keys.D1: usagePage = USAGE_PAGE_KEY; usageId = 0X1E; break;
                case Keys.D2: usagePage = USAGE_PAGE_KEY; usageId = 0x1F; break;
                case Keys.D3: usagePage = USAGE_PAGE_KEY; usageId = 0x20; break;
                case Keys.D4: usagePage = USAGE_PAGE_KEY; usageId = 0x21; break;
                case Keys.D5: usagePage = USAGE_PAGE_KEY; usageId = 0x22; break;
                case Keys.D6: usagePage = USAGE_PAGE_KEY; usageId = 0x23; break;
                case Keys.D7: usagePage = USAGE_PAGE_KEY; usageId = 0x24; break;
                case Keys.D8: usagePage = USAGE_PAGE_KEY; usageId = 0x25; break;
                case Keys.D9: usagePage = USAGE_PAGE_KEY; usageId = 0x26; break;
                case Keys.Decimal: usagePage = USAGE_PAGE_KEY; usageId = 0x63; break;
                case Keys.Delete: usagePage = USAGE_PAGE_KEY; usageId = 0x4C; break;
                case Keys.Divide: usagePage = USAGE_PAGE_KEY; usageId = 0x54; break;
                case Keys.Down: usagePage = USAGE_PAGE_KEY; usageId = 0x51; break;
                case Keys.E: usagePage = USAGE_PAGE_KEY; usageId = 0X08; break;
                case Keys.End: usagePage = USAGE_PAGE_KEY; usageId = 0x4D; break;
                case Keys.Return: usagePage = USAGE_PAGE_KEY; usageId = isE0BitSet ? 0x58 : 0x28; break;
                case Keys.Escape: usagePage = USAGE_PAGE_KEY; usageId = 0X29; break;
                case Keys.F: usagePage = USAGE_PAGE_KEY; usageId = 0X09; break;
                case Keys.F1: usagePage = USAGE_PAGE_KEY; usageId = 0x3A; break;
                case Keys.F10: usagePage = USAGE_PAGE_KEY; usageId = 0x43; break;
                case Keys.F11: usagePage = USAGE_PAGE_KEY; usageId = 0x44; break;
                case Keys.F12: usagePage = USAGE_PAGE_KEY; usageId = 0x45; break;
                case Keys.F13: usagePage = USAGE_PAGE_KEY; usageId = 0x68; break;
                case Keys.F14: usagePage = USAGE_PAGE_KEY; usageId = 0x69; break;
                case Keys.F15: usagePage = USAGE_PAGE_KEY; usageId = 0x6A; break;
                case Keys.F16: usagePage = USAGE_PAGE_KEY; usageId = 0x6B; break;
                case Keys.F17: usagePage = USAGE_PAGE_KEY; usageId = 0x6C; break;
                case Keys.F18: usagePage = USAGE_PAGE_KEY; usageId = 0x6D; break;
                case Keys.F19: usagePage = USAGE_PAGE_KEY; usageId = 0x6E; break;
                case Keys.F2: usagePage = USAGE_PAGE_KEY; usageId = 0x3B; break;
                case Keys.F20: usagePage = USAGE_PAGE_KEY; usageId = 0x6F; break;
                case Keys.F21: usagePage = USAGE_PAGE_KEY; usageId = 0x70; break;
                case Keys.F22: usagePage = USAGE_PAGE_KEY; usageId = 0x71; break;
                case Keys.F23: usagePage = USAGE_PAGE_KEY; usageId = 0x72; break;
                case Keys.F24: usagePage = USAGE_PAGE_KEY; usageId = 0x73; break;
                case Keys.F3: usagePage = USAGE_PAGE_KEY; usageId = 0x3C; break;
                case Keys.F4: usagePage = USAGE_PAGE_KEY; usageId = 0x3D; break;
                case Keys.F5: usagePage = USAGE_PAGE_KEY; usageId = 0x3E; break;
                case Keys.F6: usagePage = USAGE_PAGE_KEY; usageId = 0x3F; break;
                case Keys.F7: usagePage = USAGE_PAGE_KEY; usageId = 0x40; break;
                case Keys.F8: usagePage = USAGE_PAGE_KEY; usageId = 0x41; break;
                case Keys.F9: usagePage = USAGE_PAGE_KEY; usageId = 0x42; break;
                case Keys.G: usagePage = USAGE_PAGE_KEY; usageId = 0X0A; break;
                case Keys.H: usagePage = USAGE_PAGE_KEY; usageId = 0X0B; break;
                case Keys.Home: usagePage = USAGE_PAGE_KEY; usageId = 0x4A; break;
                case Keys.I: usagePage = USAGE_PAGE_KEY; usageId = 0X0C; break;
                case Keys.Insert: usagePage = USAGE_PAGE_KEY; usageId = 0x49; break;
                case Keys.J: usagePage = USAGE_PAGE_KEY; usageId = 0X0D; break;
                case Keys.K: usagePage = USAGE_PAGE_KEY; usageId = 0X0E; break;
                case Keys.L: usagePage = USAGE_PAGE_KEY; usageId = 0X0F; break;
                case Keys.LaunchMail: usagePage = USAGE_PAGE_CONSUMER; usageId = 0x18A; break;
                case Keys.LButton: usagePage = USAGE_PAGE_BTN; usageId = 0X01; break;
                case Keys.LControlKey: usagePage = USAGE_PAGE_KEY; usageId = 0xE0; break;
                case Keys.Left: usagePage = USAGE_PAGE_KEY; usageId = 0x50; break;
                case Keys.LMenu: usagePage = USAGE_PAGE_KEY; usageId = 0xE2; break;
                case Keys.LShiftKey: usagePage = USAGE_PAGE_KEY; usageId = 0xE1; break;
                case Keys.LWin: usagePage = USAGE_PAGE_KEY; usageId = 0xE3; break;
                case Keys.M: usagePage = USAGE_PAGE_KEY; usageId = 0X10; break;
                case Keys.MButton: usagePage = USAGE_PAGE_BTN; usageId = 0X03; break;
                case Keys.MediaNextTrack: usagePage = USAGE_PAGE_CONSUMER; usageId = 0XB5; break;
                case Keys.MediaPlayPause: usagePage = USAGE_PAGE_CONSUMER; usageId = 0xCD; break;
                case Keys.MediaPreviousTrack: usagePage = USAGE_PAGE_CONSUMER; usageId = 0xB6; break;
                case Keys.MediaStop: usagePage = USAGE_PAGE_CONSUMER; usageId = 0xB7; break;
                case Keys.Multiply: usagePage = USAGE_PAGE_KEY; usageId = 0x55; break;
                case Keys.N: usagePage = USAGE_PAGE_KEY; usageId = 0X11; break;
                case Keys.None: usagePage = USAGE_PAGE_KEY; usageId = 0x00; break;
                case Keys.NumLock: usagePage = USAGE_PAGE_KEY; usageId = 0x53; break;
                case Keys.NumPad0: usagePage = USAGE_PAGE_KEY; usageId = 0x62; break;
                case Keys.NumPad1: usagePage = USAGE_PAGE_KEY; usageId = 0x59; break;
                case Keys.NumPad2: usagePage = USAGE_PAGE_KEY; usageId = 0x5A; break;
                case Keys.NumPad3: usagePage = USAGE_PAGE_KEY; usageId = 0x5B; break;
                case Keys.NumPad4: usagePage = USAGE_PAGE_KEY; usageId = 0x5C; break;
                case Keys.NumPad5: usagePage = USAGE_PAGE_KEY; usageId = 0x5D; break;
                case Keys.NumPad6: usagePage = USAGE_PAGE_KEY; usageId = 0x5E; break;
                case Keys.NumPad7: usagePage = USAGE_PAGE_KEY; usageId = 0x5F; break;
                case Keys.NumPad8: usagePage = USAGE_PAGE_KEY; usageId = 0x60; break;
                case Keys.NumPad9: usagePage = USAGE_PAGE_KEY; usageId = 0x61; break;
                case Keys.O: usagePage = USAGE_PAGE_KEY; usageId = 0X12; break;
                case Keys.OemSemicolon: usagePage = USAGE_PAGE_KEY; usageId = 0x33; break;
                case Keys.OemQuestion: usagePage = USAGE_PAGE_KEY; usageId = 0x38; break;
                case Keys.Oemtilde: usagePage = USAGE_PAGE_KEY; usageId = 0x35; break;
                case Keys.OemOpenBrackets: usagePage = USAGE_PAGE_KEY; usageId = 0x2F; break;
                case Keys.OemPipe: usagePage = USAGE_PAGE_KEY; usageId = 0x31; break;
                case Keys.OemCloseBrackets: usagePage = USAGE_PAGE_KEY; usageId = 0x30; break;
                case Keys.OemQuotes: usagePage = USAGE_PAGE_KEY; usageId = 0x34; break;
                case Keys.Oemcomma: usagePage = USAGE_PAGE_KEY; usageId = 0x36; break;
                case Keys.OemMinus: usagePage = USAGE_PAGE_KEY; usageId = 0x2D; break;
                case Keys.OemPeriod: usagePage = USAGE_PAGE_KEY; usageId = 0x37; break;
                case Keys.Oemplus: usagePage = USAGE_PAGE_KEY; usageId = 0x2E; break;
                case Keys.P: usagePage = USAGE_PAGE_KEY; usageId = 0X13; break;
                case Keys.Next: usagePage = USAGE_PAGE_KEY; usageId = 0x4E; break;
                case Keys.Prior: usagePage = USAGE_PAGE_KEY; usageId = 0x4B; break;
                case Keys.Pause: usagePage = USAGE_PAGE_KEY; usageId = 0x48; break;
                case Keys.Snapshot: usagePage = USAGE_PAGE_KEY; usageId = 0x46; break;
                case Keys.Q: usagePage = USAGE_PAGE_KEY; usageId = 0X14; break;
                case Keys.R: usagePage = USAGE_PAGE_KEY; usageId = 0X15; break;
                case Keys.RButton: usagePage = USAGE_PAGE_BTN; usageId = 0X02; break;
                case Keys.RControlKey: usagePage = USAGE_PAGE_KEY; usageId = 0xE4; break;
                case Keys.Right: usagePage = USAGE_PAGE_KEY; usageId = 0x4F; break;
                case Keys.RMenu: usagePage = USAGE_PAGE_KEY; usageId = 0xE6; break;
                case Keys.RShiftKey: usagePage = USAGE_PAGE_KEY; usageId = 0xE5; break;
                case Keys.RWin: usagePage = USAGE_PAGE_KEY; usageId = 0xE7; break;
                case Keys.S: usagePage = USAGE_PAGE_KEY; usageId = 0X16; break;
                case Keys.Scroll: usagePage = USAGE_PAGE_KEY; usageId = 0x47; break;
                case Keys.Select: usagePage = USAGE_PAGE_KEY; usageId = 0x49; break;
                case Keys.ShiftKey: usagePage = USAGE_PAGE_KEY; usageId = 0xE1; break;
                case Keys.Sleep: usagePage = USAGE_PAGE_SYS_CTRL; usageId = 0x82; break;
                case Keys.Space: usagePage = USAGE_PAGE_KEY; usageId = 0x2C; break;
                case Keys.Subtract: usagePage = USAGE_PAGE_KEY; usageId = 0x56; break;
                case Keys.T: usagePage = USAGE_PAGE_KEY; usageId = 0X17; break;
                case Keys.Tab: usagePage = USAGE_PAGE_KEY; usageId = 0x2B; break;
                case Keys.U: usagePage = USAGE_PAGE_KEY; usageId = 0X18; break;
                case Keys.Up: usagePage = USAGE_PAGE_KEY; usageId = 0x52; break;
                case Keys.V: usagePage = USAGE_PAGE_KEY; usageId = 0X19; break;
                case Keys.VolumeDown: usagePage = USAGE_PAGE_CONSUMER; usageId = 0XEA; break;
                case Keys.VolumeMute: usagePage = USAGE_PAGE_CONSUMER; usageId = 0xE2; break;
                case Keys.VolumeUp: usagePage = USAGE_PAGE_CONSUMER; usageId = 0XE9; break;
                case Keys.W: usagePage = USAGE_PAGE_KEY; usageId = 0X1A; break;
                case Keys.X: usagePage = USAGE_PAGE_KEY; usageId = 0X1B; break;
                case Keys.XButton1: usagePage = USAGE_PAGE_BTN; usageId = 0X01; break;
                case Keys.XButton2: usagePage = USAGE_PAGE_BTN; usageId = 0X03; break;
                case Keys.Y: usagePage = USAGE_PAGE_KEY; usageId = 0X1C; break;
                case Keys.Z: usagePage = USAGE_PAGE_KEY; usageId = 0X1D; break;
                default: break;
            }
            return usagePage;
        }

        private struct LIST_KEY_STRING_PARAM
        {
            public int usageId;
            public string str;

            public LIST_KEY_STRING_PARAM(int value, string str)
            {
                this.usageId = value;
                this.str = str;
            }
        };
        
        static LIST_KEY_STRING_PARAM[] usage_id_str_list = new LIST_KEY_STRING_PARAM[] {
            new LIST_KEY_STRING_PARAM(0X04, "A"), new LIST_KEY_STRING_PARAM(0X05, "B"), new LIST_KEY_STRING_PARAM(0X06, "C"),
            new LIST_KEY_STRING_PARAM(0X07, "D"), new LIST_KEY_STRING_PARAM(0X08, "E"), new LIST_KEY_STRING_PARAM(0X09, "F"),
            new LIST_KEY_STRING_PARAM(0X0A, "G"), new LIST_KEY_STRING_PARAM(0X0B, "H"), new LIST_KEY_STRING_PARAM(0X0C, "I"),
            new LIST_KEY_STRING_PARAM(0X0D, "J"), new LIST_KEY_STRING_PARAM(0X0E, "K"), new LIST_KEY_STRING_PARAM(0X0F, "L"),
            new LIST_KEY_STRING_PARAM(0X10, "M"), new LIST_KEY_STRING_PARAM(0X11, "N"), new LIST_KEY_STRING_PARAM(0X12, "O"),
            new LIST_KEY_STRING_PARAM(0X13, "P"), new LIST_KEY_STRING_PARAM(0X14, "Q"), new LIST_KEY_STRING_PARAM(0X15, "R"),
            new LIST_KEY_STRING_PARAM(0X16, "S"), new LIST_KEY_STRING_PARAM(0X17, "T"), new LIST_KEY_STRING_PARAM(0X18, "U"),
            new LIST_KEY_STRING_PARAM(0X19, "V"), new LIST_KEY_STRING_PARAM(0X1A, "W"), new LIST_KEY_STRING_PARAM(0X1B, "X"),
            new LIST_KEY_STRING_PARAM(0X1C, "Y"), new LIST_KEY_STRING_PARAM(0X1D, "Z"),
            new LIST_KEY_STRING_PARAM(0X1E, "1"), new LIST_KEY_STRING_PARAM(0X1F, "2"), new LIST_KEY_STRING_PARAM(0X20, "3"),
            new LIST_KEY_STRING_PARAM(0X21, "4"), new LIST_KEY_STRING_PARAM(0X22, "5"), new LIST_KEY_STRING_PARAM(0X23, "6"),
            new LIST_KEY_STRING_PARAM(0X24, "7"), new LIST_KEY_STRING_PARAM(0X25, "8"), new LIST_KEY_STRING_PARAM(0X26, "9"),
            new LIST_KEY_STRING_PARAM(0X27, "0"), new LIST_KEY_STRING_PARAM(0X28, "Enter"), new LIST_KEY_STRING_PARAM(0X29, "Esc"),
            new LIST_KEY_STRING_PARAM(0X2A, "Backspace"), new LIST_KEY_STRING_PARAM(0X2B, "Tab"), new LIST_KEY_STRING_PARAM(0X2C, "Space"),
            new LIST_KEY_STRING_PARAM(0X2D, "-"), new LIST_KEY_STRING_PARAM(0X2E, "="), new LIST_KEY_STRING_PARAM(0X2F, "["),
            new LIST_KEY_STRING_PARAM(0X30, "]"), new LIST_KEY_STRING_PARAM(0X31, "\\"), new LIST_KEY_STRING_PARAM(0X32, "#"),
            new LIST_KEY_STRING_PARAM(0X33, ";"), new LIST_KEY_STRING_PARAM(0X34, "'"), new LIST_KEY_STRING_PARAM(0X35, "`"),
            new LIST_KEY_STRING_PARAM(0X36, ","), new LIST_KEY_STRING_PARAM(0X37, "."), new LIST_KEY_STRING_PARAM(0X38, "/"),
            new LIST_KEY_STRING_PARAM(0X39, "Caps lock"),
            new LIST_KEY_STRING_PARAM(0x3A, "F1"), new LIST_KEY_STRING_PARAM(0x3B, "F2"), new LIST_KEY_STRING_PARAM(0x3C, "F3"),
            new LIST_KEY_STRING_PARAM(0x3D, "F4"), new LIST_KEY_STRING_PARAM(0x3E, "F5"), new LIST_KEY_STRING_PARAM(0x3F, "F6"),
            new LIST_KEY_STRING_PARAM(0x40, "F7"), new LIST_KEY_STRING_PARAM(0x41, "F8"), new LIST_KEY_STRING_PARAM(0x42, "F9"),
            new LIST_KEY_STRING_PARAM(0x43, "F10"), new LIST_KEY_STRING_PARAM(0x44, "F11"), new LIST_KEY_STRING_PARAM(0x45, "F12"),

            new LIST_KEY_STRING_PARAM(0x68, "F13"), new LIST_KEY_STRING_PARAM(0x69, "F14"), new LIST_KEY_STRING_PARAM(0x6A, "F15"),
            new LIST_KEY_STRING_PARAM(0x6B, "F16"), new LIST_KEY_STRING_PARAM(0x6C, "F17"), new LIST_KEY_STRING_PARAM(0x6D, "F18"),
            new LIST_KEY_STRING_PARAM(0x6E, "F19"), new LIST_KEY_STRING_PARAM(0x6F, "F20"), new LIST_KEY_STRING_PARAM(0x70, "F21"),
            new LIST_KEY_STRING_PARAM(0x71, "F22"), new LIST_KEY_STRING_PARAM(0x72, "F23"), new LIST_KEY_STRING_PARAM(0x73, "F24"),

            new LIST_KEY_STRING_PARAM(0x46, "PrintScreen"), new LIST_KEY_STRING_PARAM(0x47, "Scroll Lock"), new LIST_KEY_STRING_PARAM(0x48, "Pause Break"),
            new LIST_KEY_STRING_PARAM(0x49, "Insert"), new LIST_KEY_STRING_PARAM(0x4A, "Home"), new LIST_KEY_STRING_PARAM(0x4B, "Page Up"),
            new LIST_KEY_STRING_PARAM(0x4E, "Page Down"), new LIST_KEY_STRING_PARAM(0x4C, "Delete"), new LIST_KEY_STRING_PARAM(0x4D, "End"),
            new LIST_KEY_STRING_PARAM(0x4F, "Right"), new LIST_KEY_STRING_PARAM(0x50, "Left"), new LIST_KEY_STRING_PARAM(0x51, "Down"),
            new LIST_KEY_STRING_PARAM(0x52, "Up"), new LIST_KEY_STRING_PARAM(0x65, "Menu"),
            //Modifier Keys
            new LIST_KEY_STRING_PARAM(0xE0, "Left Ctrl"), new LIST_KEY_STRING_PARAM(0xE1, "Left Shift"),
            new LIST_KEY_STRING_PARAM(0xE2, "Left Alt"), new LIST_KEY_STRING_PARAM(0xE2, "LOption"),
            new LIST_KEY_STRING_PARAM(0xE3, "Left Win"), new LIST_KEY_STRING_PARAM(0xE3, "LCommand"),
            new LIST_KEY_STRING_PARAM(0xE4, "Right Ctrl"), new LIST_KEY_STRING_PARAM(0xE5, "Right Shift"),
            new LIST_KEY_STRING_PARAM(0xE6, "Right Alt"), new LIST_KEY_STRING_PARAM(0xE6, "ROption"),
            new LIST_KEY_STRING_PARAM(0xE7, "Right Win"), new LIST_KEY_STRING_PARAM(0xE7, "RCommand"),

            new LIST_KEY_STRING_PARAM(0x7F, "KBMute"),new LIST_KEY_STRING_PARAM(0x80, "KBVolume up"),
            new LIST_KEY_STRING_PARAM(0x81, "KBVolume down"),

            new LIST_KEY_STRING_PARAM(0x82,"LockCapslock"),new LIST_KEY_STRING_PARAM(0x83,"LockNumlock"),
            new LIST_KEY_STRING_PARAM(0x84,"LockScrolllock"),

            //keypad
            new LIST_KEY_STRING_PARAM(0x53, "Num Lock"), new LIST_KEY_STRING_PARAM(0x53, "Clear"), new LIST_KEY_STRING_PARAM(0x54, "Num /"),
            new LIST_KEY_STRING_PARAM(0x55, "Num *"), new LIST_KEY_STRING_PARAM(0x56, "Num -"), new LIST_KEY_STRING_PARAM(0x57, "Num +"),
            new LIST_KEY_STRING_PARAM(0x58, "Num Enter"), new LIST_KEY_STRING_PARAM(0x59, "Num 1"), new LIST_KEY_STRING_PARAM(0x5A, "Num 2"),
            new LIST_KEY_STRING_PARAM(0x5B, "Num 3"), new LIST_KEY_STRING_PARAM(0x5C, "Num 4"), new LIST_KEY_STRING_PARAM(0x5D, "Num 5"),
            new LIST_KEY_STRING_PARAM(0x5E, "Num 6"), new LIST_KEY_STRING_PARAM(0x5F, "Num 7"), new LIST_KEY_STRING_PARAM(0x60, "Num 8"),
            new LIST_KEY_STRING_PARAM(0x61, "Num 9 "), new LIST_KEY_STRING_PARAM(0x62, "Num 0"), new LIST_KEY_STRING_PARAM(0x63, "Num ."),
            new LIST_KEY_STRING_PARAM(0x67, "Num ="),
            new LIST_KEY_STRING_PARAM(0x00, "No key"),

            //HID_Keyboard_Keypad_Page
            new LIST_KEY_STRING_PARAM(0x087, "Braziliankey1"), new LIST_KEY_STRING_PARAM(0x085, "Braziliankey2"),
            new LIST_KEY_STRING_PARAM(0x32, "Europeankey1"), new LIST_KEY_STRING_PARAM(0x64, "Europeankey2"),
            new LIST_KEY_STRING_PARAM(0x89, "Japanesekey1"), new LIST_KEY_STRING_PARAM(0x87, "Japanesekey2"),
            new LIST_KEY_STRING_PARAM(0x8B, "Japanesekey3"), new LIST_KEY_STRING_PARAM(0x8A, "Japanesekey4"),
            new LIST_KEY_STRING_PARAM(0x88, "Japanesekey5"), new LIST_KEY_STRING_PARAM(0x8C, "PC9800keypad,"),

            new LIST_KEY_STRING_PARAM(0x90, "Koreankey1"), new LIST_KEY_STRING_PARAM(0x91, "Koreankey2"),
            new LIST_KEY_STRING_PARAM(0x92, "Katakana"), new LIST_KEY_STRING_PARAM(0x93,"Hiagana"),

            new LIST_KEY_STRING_PARAM(0x31, "U.S.key1"),new LIST_KEY_STRING_PARAM(0XF000,"Fn"),
        };

        public static string GetKeyString(byte usageId)
        {
            int i = 0;
            for (; i < usage_id_str_list.Length && usage_id_str_list[i].usageId != usageId; i++) ;
            return i < usage_id_str_list.Length ? usage_id_str_list[i].str : "";
        }
    }
}
