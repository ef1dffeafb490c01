/*
 * Maps a button's stored function id and its data bytes to an integer item number.
 * GetSelectedFunctionItem casts the id to FunctionIndex, then either returns a fixed number or
 * calls a virtual Parse method, which a subclass can override for its device. Those Parse methods
 * test the bytes passed in, the instance's KeyId and FnLayer, and in two cases the instance's own
 * Data bytes. The result is -1 when no case assigns a value. The two small structs pair an id with
 * a key id, and a key id with a language id.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using LangLib;

namespace BelteTor
{
    /// <summary>
    /// Pairs a button id with its key id; the constructor only stores both.
    /// </summary>
    public struct ButtonKeyIndex
    {
        public int Id;
        public int KeyId;

        public ButtonKeyIndex(int id, int keyId)
        {
            Id = id;
            KeyId = keyId;
        }
    }

    /// <summary>
    /// Pairs a one-byte key id with an int language id.
    /// </summary>
    public struct ButtonIdString
    {        
        public byte KeyId;
        public int LangId;

        public ButtonIdString(byte keyId, int langId)
        {
            KeyId = keyId;
            LangId = langId;
        }
    }

    /// <summary>
    /// Button setting whose constructors pass every argument straight to KeyButtonParamBase,
    /// including the optional isCustom and fnLayer flags, which default to false.
    /// </summary>
    [Serializable]
    public class ButtonParam : KeyButtonParamBase
    {
        public ButtonParam(DeviceBase device) : base(device)
        {
        }

        public ButtonParam(int id, int keyId, byte functionId, byte[] data, DeviceBase device,
            bool isCustom = false, bool fnLayer = false) : base(id, keyId, functionId, data, device, isCustom, fnLayer)
        { 
        }

        /// <summary>
        /// Returns 0 when the first data byte equals this button's KeyId and 2 otherwise; data must
        /// hold at least one byte.
        /// </summary>
        protected virtual int ParseMouseButtonFunction(byte[] data)
        {
            if (KeyId == data[0])
                return 0;
            else
                return 2;
        }

        /// <summary>
        /// Reads the instance's Data rather than the data argument. It returns 0 for key 0x0A with
        /// Data[0] 0x01, or key 0x0B with Data[0] 0xFF, both only outside the Fn layer; anything
        /// else gives 2.
        /// </summary>
        protected virtual int ParseWheelFunction(byte[] data)
        {
            if ((KeyId == 0x0A && Data[0] == 0x01 && FnLayer == false) || 
                (KeyId == 0x0B && Data[0] == 0xFF && FnLayer == false))
                return 0;
            else
                return 2;
        }

        /// <summary>
        /// Returns 0 only for key 0x0E whose stored Data starts 0x01, 0x90; Data[1] is read only
        /// once both earlier tests pass, and any other key or bytes gives 3.
        /// </summary>
        protected virtual int ParseDpiOTFFunction(byte[] data)
        {
            if (KeyId == 0x0E && Data[0] == 0x01 && Data[1] == 0x90)
                return 0;
            else
                return 3;
        }

        /// <summary>
        /// data[0] selects a group and data[2] must be 0. Within a group, a data[1] on that group's
        /// list gives 0x08 and any other gives 0x01, so {0x01, 0x06, 0x00} gives 0x08 and {0x01,
        /// 0x05, 0x00} gives 0x01. Any other first byte, or a nonzero third byte, falls through to
        /// 0x01. data[2] is read only when data[0] matches a group, so three bytes are needed then.
        /// </summary>
        protected virtual int ParseCombineKeyFunction(byte[] data)
        {
            int item = -1;
           
            if ((data[0] == 0x01 || data[0] == 0x10) && data[2] == 0x00)
            {
                int val = data[1];
                item = (val == 0x1b || val == 0x06 || val == 0x19 || val == 0x16 || val == 0x13
                              || val == 0x1d || val == 0x1c || val == 0x04 || val == 0x2e || val == 0x2d)
                    ? 0x08 : 0x01;
            }
            else if ((data[0] == 0x08 || data[0] == 0x80) && data[2] == 0x00)
            {
                int val = data[1];
                item = (val == 0x16 || val == 0x52 ||
                   val == 0x10 || val == 0x15
                   || val == 0x07 || val == 0x0f
                   || val == 0x37 || val == 0x2b || val == 0x13
                   || val == 0x36 || val == 0x1b || val == 0x0a
                   || val == 0x2e || val == 0x0b || val == 0x16
                   || val == 0x29 || val == 0x08 ) ? 0x08 : 0x01;
            }
            else if ((data[0] == 0x09) && data[2] == 0x00)
            {
                // Unlike the other groups, a second byte outside this list leaves item at -1, so
                // {0x09, 0x05, 0x00} returns -1.
                int val = data[1];
                if (val == 0x12 || val == 0x07 || val == 0x50 || val == 0x4F || val == 0x3D)
                {
                    item = 0x08;
                }
            }
            else if (data[0] == 0x03 && data[2] == 0x00)
            {
                item = (data[1] == 0x29) ? 0x08 : 0x01;
            }
            else if (data[0] == 0x0A && data[2] == 0x00)
            {
                item = (data[1] == 0x16) ? 0x08 : 0x01;
            }
            else if ((data[0] == 0x04 || data[0] == 0x40) && data[2] == 0x00)
            {
                int val = data[1];                    
                item = (val == 0x2b || val == 0x3d) ? 0x08 : 0x01;
            }
            else
            {                                          
                item = 0x01;
            }

            return item;
        }

        /// <summary>
        /// The non-short-circuit | reads both bytes every time, so data needs two of them; 0x82 in
        /// either position gives 0x08, otherwise -1.
        /// </summary>
        protected virtual int ParsePowerKeysFunction(byte[] data)
        {
            if ((0x82 == data[0]) | (0x82 == data[1]))
            {
                return 0x08;
            }
            return -1;
        }

        protected virtual int ParseMediaKeysFunction(byte[] data)
        {
            // Joins the first two bytes big-endian: {0x01, 0x94} gives 0x0194, one of the three
            // codes that return 8; every other code returns 7.
            int key = (data[0] << 8) | data[1];

            if (0x0194 == key)
                return 8;

            if (0x0223 == key)
                return 8;

            if (0x0221 == key)
                return 8;

            return 7;
        }

        /// <summary>
        /// Returns -1 for any array holding at least one byte.
        /// </summary>
        protected virtual int ParseVendorKeysFunction(byte[] data)
        {
            int item = -1;
            int mode = data[0];
          
            return item;
        }

        /// <summary>
        /// 0 for key 0x09, otherwise 3; the data bytes are not consulted.
        /// </summary>
        protected virtual int ParseDpiUpFunction(byte[] data)
        {
            if (KeyId == 0x09)
                return 0;
            else
                return 3;
        }

        /// <summary>
        /// Same test, using key 0x08.
        /// </summary>
        protected virtual int ParseDpiDownFunction(byte[] data)
        {
            if (KeyId == 0x08)
                return 0;
            else
                return 3;
        }

        /// <summary>
        /// Shared by BrightnessUp, BrightnessDown and LightingMode: 0 for key 0x0F, otherwise 5.
        /// </summary>
        protected virtual int ParseLightingModeFunction(byte[] data)
        {
            if (KeyId == 0x0F)
                return 0;
            else
                return 5;
        }

        /// <summary>
        /// Cases that only break, and any id outside the listed FunctionIndex values, return the
        /// initial -1. MacroType3, for example, gives 0x04 without reading data, while DpiStageUp
        /// depends on KeyId.
        /// </summary>
        public override int GetSelectedFunctionItem(int functionId, byte[] data)
        {
            int item = -1;
            switch ((FunctionIndex)functionId)
            {
                // The fixed-number cases ignore data, so a null array passes there; the Parse
                // cases index into it.
                case FunctionIndex.Off:
                    item = 0x09;
                    break;

                case FunctionIndex.MouseButton:
                    item = ParseMouseButtonFunction(data);
                    break;

                case FunctionIndex.DoubleClick:
                    item = 0x02;
                    break;

                case FunctionIndex.TurboButton:
                    item = 0x02;
                    break;

                case FunctionIndex.Wheel:
                    item = ParseWheelFunction(data);
                    break;

                case FunctionIndex.TurboWheel:
                    item = 0x02;
                    break;

                case FunctionIndex.CombineKey:
                    item = ParseCombineKeyFunction(data);
                    break;

                case FunctionIndex.PowerKeys:
                    item = ParsePowerKeysFunction(data);
                    break;

                case FunctionIndex.MediaKeys:
                    item = ParseMediaKeysFunction(data);
                    break;

                case FunctionIndex.VendorKey:
                    item = ParseVendorKeysFunction(data);
                    break;

                case FunctionIndex.TurboKey:
                    item = 0x01;
                    break;

                case FunctionIndex.MacroType1:
                case FunctionIndex.MacroType2:
                case FunctionIndex.MacroType3:
                case FunctionIndex.MacroType4:
                    item = 0x04;
                    break;

                case FunctionIndex.DpiStageUp:
                    item = ParseDpiUpFunction(data);
                    break;

                case FunctionIndex.DpiStageDown:
                    item = ParseDpiDownFunction(data);
                    break;

                case FunctionIndex.DpiStageN:
                case FunctionIndex.DpiStageCycleUp:
                case FunctionIndex.DpiStageCycleDown:
                    item = 0x03;
                    break;

                case FunctionIndex.DpiOTF1:
                case FunctionIndex.DpiOTF2:
                    item = ParseDpiOTFFunction(data);
                    break;

                case FunctionIndex.ProfileUp:
                case FunctionIndex.ProfileDown:
                case FunctionIndex.ProfileN:
                case FunctionIndex.ProfileCycleUp:
                case FunctionIndex.ProfileCycleDown:
                    item = 0x06;
                    break;

                case FunctionIndex.BrightnessUp:
                case FunctionIndex.BrightnessDown:
                case FunctionIndex.LightingMode:
                    item = ParseLightingModeFunction(data);
                    break;

                case FunctionIndex.Cursor:
                    item = 0x02;
                    break;

                case FunctionIndex.TurboCursor:
                    item = 0x02;
                    break;

                case FunctionIndex.HorizontalWheel:
                    item = 0x02;
                    break;

                case FunctionIndex.Digitizer:
                    item = 0x0D;
                    break;

                case FunctionIndex.Program:
                    item = 0x0B;
                    break;

                case FunctionIndex.Website:
                    item = 0x0B;
                    break;

                case FunctionIndex.Text:
                    item = 0x0C;
                    break;

                case FunctionIndex.Focus:
                    item = 0x08;
                    break;

                case FunctionIndex.SnapShot:
                    item = 0x02;
                    break;

                // This case and those after it, through HighPerformanceStatus, assign nothing, so
                // they return -1.
                case FunctionIndex.DoubleClickLeft:
                    break;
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
                case FunctionIndex.WinMacSwitch:
                case FunctionIndex.ShowBatteryLevel:
                case FunctionIndex.LockWin:
                case FunctionIndex.LightingSpeed:
                case FunctionIndex.LightingDirection:
                case FunctionIndex.BrightnessCycleDown:
                case FunctionIndex.BrightnessStageUp:
                case FunctionIndex.BrightnessStageDown:
                case FunctionIndex.LightingModeV2:
                case FunctionIndex.BrightnessAdjust:
                case FunctionIndex.LightingColorAdjustV2:
                case FunctionIndex.HighPerformanceStatus:
                    break;

            }

            return item;
        }

    }
}
