/*
 * Maps a key's assigned function and its raw data bytes to a small integer category, with -1
 * meaning no category applies. GetSelectedFunctionItem switches on the function id cast to
 * FunctionIndex. Many cases return a fixed number, and the rest hand the data bytes to one of the
 * protected virtual Parse methods, so a derived class can change the result for those functions
 * alone. The two constructors only forward their arguments to KeyButtonParamBase, and no state is
 * kept here beyond what the base holds.
 */
using System;

namespace BelteTor
{
    [Serializable]
    public class KeyParam : KeyButtonParamBase
    {
        /// <summary>
        /// Passes only the device, so every other value stays at whatever the base constructor
        /// sets.
        /// </summary>
        public KeyParam(DeviceBase device)
            : base(device)
        {

        }

        /// <summary>
        /// Forwards every argument unchanged to the base; isCustom and fnLayer default to false
        /// when omitted.
        /// </summary>
        public KeyParam(int id, int keyId, byte functionId, byte[] data, DeviceBase device,bool isCustom = false, bool fnLayer = false)
            : base(id, keyId, functionId, data, device, isCustom, fnLayer)
        {

        }

        /// <summary>
        /// The leading-byte branches are tried in order, and the first one whose leading byte
        /// matches and whose third byte is zero returns at once. If the third byte is nonzero,
        /// control falls through to the general checks at the end. data needs at least two bytes,
        /// and three whenever data[0] is one of the listed leading values.
        /// </summary>
        protected virtual int ParseCombineKeyFunction(byte[] data)
        {
            int selectedFunctionItem = -1;
            // For leading byte 0x01 or 0x10, a listed second byte gives 8, any other nonzero byte
            // gives 1, and zero keeps -1: {0x01, 0x06, 0x00} gives 8, {0x01, 0x05, 0x00} gives 1
            // and {0x01, 0x00, 0x00} gives -1.
            if (data[0] == 0x01 || data[0] == 0x10)
            {
                if (data[2] == 0x00)
                {
                    int num = data[1];
                    if ((num == 0x1b) || (num == 0x06) ||
                        (num == 0x19) || (num == 0x16) ||
                        (num == 0x13) | (num == 0x1d) ||
                        (num == 0x1c) || (num == 0x04) ||
                        (num == 0x2e) || (num == 0x2d))
                    {
                        selectedFunctionItem = 8;
                    }
                    else if (num != 0x00)
                    {
                        selectedFunctionItem = 1;
                    }
                    return selectedFunctionItem;
                }
            }
            // Same three-way rule as above for leading byte 0x08 or 0x80, with its own larger list
            // of second bytes that give 8.
            if (data[0] == 0x08 || data[0] == 0x80)
            {
                if (data[2] == 0x00)
                {
                    int num = data[1];
                    if ((num == 0x16) || (num == 0x52) ||
                        (num == 0x10) || (num == 0x15) ||
                        (num == 0x07) || (num == 0x0F) ||
                        (num == 0x37) || (num == 0x2b) ||
                        (num == 0x13) || (num == 0x36) ||
                        (num == 0x1b) || (num == 0x0a) ||
                        (num == 0x2e) || (num == 0x0b) ||
                        (num == 0x16) || (num == 0x29) ||
                        (num == 0x08))
                    {
                        selectedFunctionItem = 8;
                    }
                    else if (num != 0x00)
                    {
                        selectedFunctionItem = 1;
                    }
                    return selectedFunctionItem;
                }
            }
            // Unlike the other branches, a second byte outside the list leaves -1 even when
            // nonzero, so {0x09, 0x05, 0x00} gives -1.
            if (data[0] == 0x09)
            {
                if (data[2] == 0x00)
                {
                    int num = data[1];
                    if ((num == 0x12) || (num == 0x07) ||
                        (num == 0x50) || (num == 0x4f) ||
                        (num == 0x3d))
                    {
                        selectedFunctionItem = 8;
                    }
                    return selectedFunctionItem;
                }
            }
            // Here zero is not special: 0x29 gives 8 and every other second byte, including 0x00,
            // gives 1.
            if (data[0] == 0x03)
            {
                if (data[2] == 0x00)
                {
                    int num = data[1];
                    if ((num == 0x29))
                    {
                        selectedFunctionItem = 8;
                    }
                    else
                    {
                        selectedFunctionItem = 1;
                    }
                    return selectedFunctionItem;
                }
            }
            // Same rule as the 0x03 branch, with 0x16 as the only second byte that gives 8.
            if (data[0] == 0x0A)
            {
                if (data[2] == 0x00)
                {
                    int num = data[1];
                    if ((num == 0x16))
                    {
                        selectedFunctionItem = 8;
                    }
                    else
                    {
                        selectedFunctionItem = 1;
                    }
                    return selectedFunctionItem;
                }
            }
            // Because 0x04 and 0x40 with a zero third byte return here, the KeyId 99 and KeyId 106
            // pairs below are only reached when the third byte is nonzero.
            if (data[0] == 0x04 || data[0] == 0x40)
            {
                if (data[2] == 0x00)
                {
                    int num = data[1];
                    if ((num == 0x2b) || (num == 0x3d))
                    {
                        selectedFunctionItem = 8;
                    }
                    else if (num != 0x00)
                    {
                        selectedFunctionItem = 1;
                    }
                    return selectedFunctionItem;
                }
            }
            // Fallback for a set leading byte with a zero second byte: only the four KeyId and
            // leading-byte pairs give 0. For example, KeyId 78 with {0x02, 0x00} gives 0, while
            // the same data on KeyId 79 gives 1.
            if (data[0] != 0x00 && data[1] == 0x00)
            {
                if (((KeyId == 78) && (data[0] == 0x02)) ||
                    ((KeyId == 91) && (data[0] == 0x20)) ||
                    ((KeyId == 99) && (data[0] == 0x04)) ||
                    ((KeyId == 106) && (data[0] == 0x40)))
                {
                    selectedFunctionItem = 0;
                }
                else
                {
                    selectedFunctionItem = 1;
                }
            }
            else if (data[0] != 0x00 || data[1] != 0x00)
            {
                selectedFunctionItem = 1;
            }
            return selectedFunctionItem;
        }

        /// <summary>
        /// Gives 8 when either of the first two bytes is 0x82, else -1; the non-short-circuit |
        /// reads both bytes, so data needs two.
        /// </summary>
        protected virtual int ParsePowerKeysFunction(byte[] data)
        {
            if ((0x82 == data[0]) | (0x82 == data[1]))
                return 8;
            return -1;
        }

        /// <summary>
        /// Starts at 7, so this method never returns -1; only the three listed codes raise it to 8.
        /// </summary>
        protected virtual int ParseMediaKeysFunction(byte[] data)
        {
            int selectedFunctionItem = 7;
            // Joins the first two bytes high byte first: {0x01, 0x94} becomes 0x194, which gives
            // 8.
            int num = (data[0] << 8) | data[1];
            if (0x194 == num)
            {
                selectedFunctionItem = 8;
            }
            else if (0x223 == num)
            {
                selectedFunctionItem = 8;
            }
            else if (0x221 == num)
            {
                selectedFunctionItem = 8;
            }

            return selectedFunctionItem;
        }

        /// <summary>
        /// Always returns -1, whatever the data holds, though data[0] is still read, so an empty
        /// array throws.
        /// </summary>
        protected virtual int ParseVendorKeysFunction(byte[] data)
        {
            int selectedFunctionItem = -1;
            int num = data[0];
            return selectedFunctionItem;
        }

        /// <summary>
        /// Returns 5 without reading data, so it accepts any array, including null.
        /// </summary>
        protected virtual int ParseLightingModeFunction(byte[] data)
        {
            return 5;
        }

        /// <summary>
        /// data reaches only the Parse methods, so for every other case it is never read. The
        /// bare-break cases and default all return -1.
        /// </summary>
        public override int GetSelectedFunctionItem(int functionId, byte[] data)
        {
            int selectedFunctionItem = -1;
            // Casting an int to an enum does not check it, so a functionId with no named member
            // falls to default and gives -1.
            switch ((FunctionIndex)functionId)
            {
                case FunctionIndex.Off:
                    selectedFunctionItem = 9;
                    break;
                case FunctionIndex.MouseButton:
                case FunctionIndex.DoubleClick:
                case FunctionIndex.TurboButton:
                case FunctionIndex.Wheel:
                case FunctionIndex.TurboWheel:
                    selectedFunctionItem = 2;
                    break;
                // CombineKey, PowerKeys, MediaKeys, VendorKey and the lighting cases go through
                // virtual methods, so their numbers here are only this class's defaults.
                case FunctionIndex.CombineKey:
                    selectedFunctionItem = ParseCombineKeyFunction(data);
                    break;

                case FunctionIndex.PowerKeys:
                    selectedFunctionItem = ParsePowerKeysFunction(data);
                    break;

                case FunctionIndex.MediaKeys:
                    selectedFunctionItem = ParseMediaKeysFunction(data);
                    break;

                case FunctionIndex.VendorKey:
                    selectedFunctionItem = ParseVendorKeysFunction(data);
                    break;

                case FunctionIndex.TurboKey:
                    selectedFunctionItem = 1;
                    break;

                case FunctionIndex.MacroType1:
                case FunctionIndex.MacroType2:
                case FunctionIndex.MacroType3:
                case FunctionIndex.MacroType4:
                    selectedFunctionItem = 4;
                    break;

                case FunctionIndex.DpiStageUp:
                case FunctionIndex.DpiStageDown:
                case FunctionIndex.DpiStageN:
                case FunctionIndex.DpiStageCycleUp:
                case FunctionIndex.DpiStageCycleDown:
                case FunctionIndex.DpiOTF1:
                case FunctionIndex.DpiOTF2:
                    selectedFunctionItem = 3;
                    break;

                case FunctionIndex.ProfileUp:
                case FunctionIndex.ProfileDown:
                case FunctionIndex.ProfileN:
                case FunctionIndex.ProfileCycleUp:
                case FunctionIndex.ProfileCycleDown:
                    selectedFunctionItem = 6;
                    break;

                // All three share ParseLightingModeFunction, which in this class gives 5 whatever
                // the data.
                case FunctionIndex.BrightnessUp:
                case FunctionIndex.BrightnessDown:
                case FunctionIndex.LightingMode:
                    selectedFunctionItem = ParseLightingModeFunction(data);
                    break;

                case FunctionIndex.Cursor:
                case FunctionIndex.TurboCursor:
                    selectedFunctionItem = 2;
                    break;

                case FunctionIndex.HorizontalWheel:
                    selectedFunctionItem = 2;
                    break;

                case FunctionIndex.Digitizer:
                    selectedFunctionItem = 13;
                    break;

                case FunctionIndex.Program:
                    selectedFunctionItem = 11;
                    break;

                case FunctionIndex.Website:
                    selectedFunctionItem = 11;
                    break;

                case FunctionIndex.Text:
                    selectedFunctionItem = 12;
                    break;

                case FunctionIndex.Focus:
                    selectedFunctionItem = 8;
                    break;

                case FunctionIndex.SnapShot:
                    selectedFunctionItem = 2;
                    break;
                // These cases, down to HighPerformanceStatus, assign nothing and so return -1, the
                // same as an unlisted value.
                case FunctionIndex.CursorLineMode:
                    break;

                case FunctionIndex.CursorWheelMode:
                    break;

                case FunctionIndex.CursorGestureMode:
                    break;

                case FunctionIndex.CombineMouseKey:
                    break;

                case FunctionIndex.TurboHorizontalWheel:
                    break;

                case FunctionIndex.DialRotation:
                    break;

                case FunctionIndex.DialButton:
                    break;

                case FunctionIndex.BlueToothPair:
                    break;

                case FunctionIndex.WirelessPair:
                    break;

                case FunctionIndex.BrightnessCycleUp:
                    break;

                case FunctionIndex.SettingReset:
                    break;

                case FunctionIndex.WinMacSwitch:
                    break;

                case FunctionIndex.ShowBatteryLevel:
                    break;

                case FunctionIndex.LockWin:
                    break;

                case FunctionIndex.LightingSpeed:
                    break;

                case FunctionIndex.LightingDirection:
                    break;

                case FunctionIndex.BrightnessCycleDown:
                    break;

                case FunctionIndex.BrightnessStageUp:
                    break;

                case FunctionIndex.BrightnessStageDown:
                    break;

                case FunctionIndex.LightingModeV2:
                    break;

                case FunctionIndex.BrightnessAdjust:
                    break;

                case FunctionIndex.LightingColorAdjustV2:
                    break;

                case FunctionIndex.HighPerformanceStatus:
                    break;
                default:
                    break;
            }

            return selectedFunctionItem;
        }
    }
}
