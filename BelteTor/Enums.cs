/*
 * The enums the device library, the keyboard models and the program share: firmware and device
 * kinds, the device work modes, profile kinds, macro event kinds, the per-key travel functions and
 * work modes kept in HyKeyParam, the key function ids of the key assignment (FunctionIndex) and the
 * function codes written to the keyboard (DCS) with the key page's names for some of them
 * (FunctionIds, MouseButtonMapHeight). Values the pages write as numbers (work modes 1, 2,
 * 0x0B-0x0E, 0x20; text function 210) are kept. DCS takes the codes the model tables write: 6 keys
 * and modifiers, 10 the Fn layers, and from the Fn tables 47 Win lock, 48 lighting speed, 54
 * brightness, 55 lighting colour; MARCO to OTHER_OS holds the macro kinds only. DCS codes that have
 * a FunctionIndex twin share its value so a key read back from the keyboard is named by the same
 * function. FunctionItem numbers
 * the function groups of the key page (as KeyParam returns them), HyOHIDLedEffectIndex the effects
 * the lighting page names by their firmware codes, and EffectsMode the M90_RT effect list, which
 * holds the same fifteen codes in the same order as the R68 list. The raw-input device record's
 * kind and data parts (RIDevice) close the file.
 */
namespace BelteTor
{
    public enum FirmwareType { HyOHID }

    public enum DeviceType { Keyboard, Dfu }

    public enum DeviceMode { Standard = 0, Esport = 1, Turbo = 2, Invalid = 3 }

    public enum ProfileType { Normal, Game_WLDL, Game_WLLT_BASIC, Game_CSGO_BASIC, Game_CSGO, Game_APEX, Game_Rainbow }

    public enum MacroEventType { Key, Delay, KeyEvent = Key, DelayEvent = Delay }

    // The pages name the advanced functions as DualKeyTrigger, GameSocdMode and HyToggle; the layout read names them DKS, ST and TGL.
    public enum HyKeyTravelFunctionIndex { None, DKS, ST, TGL, MACRO, MT, DualKeyTrigger = DKS, GameSocdMode = ST, HyToggle = TGL }

    public enum OHIDWorkModeParam
    {
        NORMAL = 0, MT = 1, TGL = 2, NN = 3, SINGLE = 4, DT = 5, RT = 6, MACRO = 7,
        STMode1 = 0x0B, STMode2 = 0x0C, STMode3 = 0x0D, STMode4 = 0x0E, DKS = 0x20
    }

    public enum FunctionIndex
    {
        Off = 0, MouseButton, DoubleClick, DoubleClickLeft, TurboButton, Wheel, CombineKey, HorizontalWheel, TurboHorizontalWheel,
        TurboWheel, CombineMouseKey, PowerKeys, MediaKeys, VendorKey, TurboKey, MacroType1, MacroType2, MacroType3, MacroType4,
        DpiStageUp, DpiStageDown, DpiStageN, DpiStageCycleUp, DpiStageCycleDown, DpiOTF1, DpiOTF2,
        ProfileUp, ProfileDown, ProfileN, ProfileCycleUp, ProfileCycleDown,
        BrightnessUp, BrightnessDown, BrightnessCycleUp, BrightnessCycleDown, BrightnessStageUp, BrightnessStageDown, BrightnessAdjust,
        LightingMode, LightingModeV2, Cursor, LightingDirection, LightingColorAdjustV2, LightOnOff, StaticColor, TempLedStatic, StripMode, LockWin,
        LightingSpeed, TurboCursor, CursorLineMode, CursorWheelMode, CursorGestureMode, Digitizer, Controller, DialRotation, DialButton,
        Program, Website, Focus, SnapShot, BlueToothPair, WirelessPair, SettingReset, WinMacSwitch, ShowBatteryLevel, CheckRGB, ShortWin,
        GameMode, GamingMode, HighPerformanceStatus, PollingRateSwitch, ReportRateChange, QuickScan, RFTest, WhiteLedTest,
        SwitchLayout, SwitchParam, TriggerTravelChange,
        Text = 210
    }

    public enum DCS
    {
        NONE = (int)FunctionIndex.Off, MOUSE_BUTTON = (int)FunctionIndex.MouseButton, WHEEL = (int)FunctionIndex.Wheel,
        HORIZON_WHEEL = (int)FunctionIndex.HorizontalWheel, COMBINED = (int)FunctionIndex.CombineKey, CONSUMER = (int)FunctionIndex.MediaKeys,
        MARCO = (int)FunctionIndex.MacroType1, DOS, WINDOWS, MACOS, OTHER_OS, LOCK_WIN = (int)FunctionIndex.LockWin,
        FACTORY = (int)FunctionIndex.SettingReset, RGB = (int)FunctionIndex.LightingMode, RGB_SPEED = (int)FunctionIndex.LightingSpeed,
        GAME_MODE = (int)FunctionIndex.GameMode, QUICK_SCAN = (int)FunctionIndex.QuickScan, WIN_SHORT = (int)FunctionIndex.ShortWin,
        TMKEY = 10, LTR = 54, RGB_LED = 55,
        MUSIC = 0x80, PROFILE_SWITCH, LAUNCH_APP, AUDIO_MARCO, LT_MARCO, RADICAL,
        RGB_ADD_BANK, SWITCH_BLUETOOTH, CHANGE_COMBINATION, RGB_LIGHTH, RGB_LIGHTL, CONTINER, PROFILE_NAME, RT_SENSITIVE,
        WIN_C_ATL, WIN_LOCK, RATE_TEST, SPEED, RGB_STRIP_MODE, RECEIVER, NANRF_TEST, TRAVEL_LOOP, RGB_TURN_ON, RGB_SIDE,
        RGB_SUB_COLOR
    }

    // The key page's names of the functions it assigns, valued as the DCS codes KeyDataToKeyCode
    // turns into key codes. The keyboard has no DPI or light-optimal code of its own.
    public enum FunctionIds
    {
        unused = (int)DCS.NONE, mouse_button = (int)DCS.MOUSE_BUTTON, mouse_wheel = (int)DCS.WHEEL, fixkey = (int)DCS.COMBINED, media = (int)DCS.MUSIC,
        macro = (int)DCS.MARCO, dpi = (int)FunctionIndex.DpiStageN, Light_OptimalMode = (int)DCS.LTR
    }

    // High byte of the key page's mouse codes: 0x0F01 and 0x0FFF are the wheel, 1 to 5 the buttons.
    public enum MouseButtonMapHeight { mouse_button = 0, mouse_wheel = 0x0F }

    public enum FunctionItem
    {
        None = -1, DefaultMode = 0, Keboard = 1, Mouse = 2, Dpi = 3, Macro = 4, Led = 5, Profile = 6, Media = 7, Shortcut = 8,
        Disable = 9, Fn = 10, Program = 11, Text = 12, DigitizerTouch = 13, Advance = 14
    }

    // The firmware's effect codes, as the side-light conversions and HyLedRegion's image table use
    // them; the effects neither shows follow from 21 on.
    public enum HyOHIDLedEffectIndex
    {
        Static = 9, Ripple = 12, Wave = 13, SingleUp = 8, Raindrop = 14, Spiral = 17, Full = 18, Stacks = 19, Swap = 20,
        Running = 15, Sine = 16, Breathing = 11, Traceless = 21, GradientWave, ElasticBall, Bubble, SineCurve, Windmill,
        StarrySky, VortexCircle, WaveForm, CrossBeam, RotatingBeam, ColorWheel,
        DoubleRotatingRainbow, Hypoload, NoiseMap, RainbowWave, RadialRainbow, RotatingRainbow, SpectralCycling, Flower, Lightning,
        BreathingLoop, Comet, Marquee, Mosaic, MotionPoint, MotionPoint2, SunVisor, Magnetic, Smoothflicker, MovePane, DoubleSine,
        Roc = 161, Side_Off = 160
    }

    public enum EffectsMode
    {
        None = 0x09, FullColor = 0x0B, Starry = 0x0C, Rainbow = 0x0D, RainDrop = 0x0E, Curl = 0x10, RaindBow = 0x0F, Line = 0x08,
        Ripple = 0x11, Scan = 0x14, Spark = 0x0A, Twinkle = 0x12, Wave = 0x13, Snake = 0x15, Wiving = 0x17
    }

    public enum RIDeviceType { Mouse, Keyboard, Hid }

    public struct RIMouseData { }

    public struct RIKeyboardData { }

    public struct RIHidData { }
}
