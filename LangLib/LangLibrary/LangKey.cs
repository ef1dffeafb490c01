/*
 * Lists every interface label that Language.GetText can translate. GetKeyString turns a member
 * into its resource key by prefixing its name with "LangKey.", so each name must match an entry in
 * both per-language XAML dictionaries character for character, because the lookup compares keys
 * with ==. The numeric values take no part in the shown lookups; they only follow declaration
 * order.
 */
using System;
using System.Windows.Resources;

namespace LangLibrary
{
    /// <summary>
    /// The underlying type is the default int. Only Null and OK get explicit values, so each later
    /// member is one more than the one before and no two members share a value, which keeps
    /// Enum.ToString, and with it the built key, unambiguous; an explicit value repeating an
    /// earlier one would leave ToString free to return either name.
    /// </summary>
    public enum LangKey
    {
        /// <summary>
        /// Null is -1 and still produces a key, "LangKey.Null"; GetText returns "keyError" for it
        /// unless the active dictionary defines that entry, and the joining overload leaves it out.
        /// </summary>
        Null = -1,
        /// <summary>
        /// Pinning OK to 0 gives the same number it would get anyway, -1 plus 1, and makes the
        /// start of the count explicit.
        /// </summary>
        OK = 0,
        /// <summary>
        /// Counting from OK: Cancel is 1, Delete 2, Save 4, Reset 7 and Low 14.
        /// </summary>
        Cancel,
        Delete, Add, Save, Saving, Rename, Reset,
        Reseting, ON, OFF, Mode, High, Middle, Low,
        Slow, Normal, Fast, Brightness, Speed, Direction,
        Forward, Reverse, New, Edit, Undo, Redo, Browse,
        Preview, Size, Font, Select, Selected, SelectAll, IGotIt,
        NotReminding, Delay, Begin, Finished, Retry,
        Parameter, Parameters,
        /// <summary>
        /// Continuing the count, Red is 42 and Gray is 50.
        /// </summary>
        Red, Green, Yellow, Blue, Purple, Aqua, Black, White, Gray,
        MS, Millisecond, Insert, Load, Loading, Reload,
        Import, Export, Successed, Failed, Mouse, Keyboard,
        Copy, Restore, Value, Language, Software, Setting, Settings,
        /// <summary>
        /// Names are used exactly as written, so this entry is looked up as "LangKey.Lanuch";
        /// renaming the member without renaming the XAML key makes GetText return "keyError".
        /// AboutUs is 74.
        /// </summary>
        General, ResetUpdate, Lanuch, About, AboutUs,

        /****************** MainWindow ******************/

        Home, Function, KeyTravel, KeyBinding, Dpi, Led, Lcd, Energy, Macro, Profile, Text, Calibration,
        /// <summary>
        /// Home starts this group at 75 and Other ends it at 89; inserting a member anywhere above
        /// shifts these numbers by one each, while the names, and so the looked-up text, stay the
        /// same.
        /// </summary>
        Advance, Others, Other,

        //页面说明
        HomePage, KeyFunctionSetting, KeyTravelSetting, TravelSetting,
        KeyBindingSetting, DpiSetting, LedSetting, LcdSetting,
        MacroManager, TextTemplateManager, SensorCalibration, AdvanceSetting,

        //主程序Command
        Minimize, Maximize, Close, Exit, DriverProgram, MinimizeToTray,
        NoDevice, DeviceChanged, BatteryWarning,
        //功能说明
        PowerManage, KeyPressedContinuously, RunMacro, SwithProfileTo, SwitchTo, BluetoothPairing, WirelessPairing,
        NoFunction, SwitchProgramWindow, FactoryReset, WinMacSwitch,
        ShowBatteryLevel, Dial, DialRotation, DialButton, LightingSpeedSwitching,
        LightingSpeedUp, LightingSpeedDown,
        LockWin, UnlockWin,
        Receiver, NewVersion,
        LockFnMode, UnLockFnMode,
        SleepTime, IndicatorSleepTime,
        /// <summary>
        /// ConnectionWired, ConnectionWireless, ConnectionBluetooth and ConnectionNearLink each
        /// resolve to their own key, and NearLink alone is a separate member with its own key too.
        /// </summary>
        ConnectionWired, ConnectionWireless, ConnectionBluetooth, NearLink, ConnectionNearLink,

        //功能配置项
        Default, Custom, ShowButtonFunction, ShowGestureFunction,
        StandardMode, FnMode, FnTip, Assignment, Profiles,
        KeyIsNotEditable,

        SensorFnMode, SensorLineMode, WheelVHMode, WheelVMode, WheelHMode, GestureMode,

        UnknowFunction, FunctionUnstoreTip, ButtonSetting, KeySetting, AllButtons, AllKeys, CustomButtons, CustomKeys,
        KeyboardFunction, MouseFunction, SwitchLighting, SwitchProfile, Multimedia, WindowsShortcut,

        Disable, FnButton, FnExternButton, DigitizerTouch, AILink,

        //Key功能分组
        KeysRecording, LettersNumbers, NumberKeyPad, ControlKey, AssistanceKey, Symbol,

        VolumeUp, VolumeDown, Mute,
        MicVolumeUp, MicVolumeDown, MicMute,

        PlayPause, Stop, PreviousTrack, NextTrack,

        ScreenBrightnessUp, ScreenBrightnessDown,

        /// <summary>
        /// DesignatedProfile and DesignatedProfileTip are separate keys; the prefix and suffix
        /// overload can decorate either, so suffix ":" turns entry text X into "X:".
        /// </summary>
        ProfileSwitchMode, NextProfile, PreviousProfile, NextProfileLoop, PreviousProfileLoop, DesignatedProfile, DesignatedProfileTip,
        ProfileAlreadyDelete,

        DpiSwitchMode,

        Sniper,
        /// <summary>
        /// The cycle and step DPI members differ only in name, and GetText resolves each
        /// independently; none derives its text from another.
        /// </summary>
        DpiStageCycleUp, DpiStageCycleDown, DpiStageUp, DpiStageDown, DpiClutch,
        DpiSettings, Sensitivity,
        ToppingOrCancel, BottomButton, Bottom,

        VirtualCursorLeft, VirtualCursorRight, VirtualCursorUp, VirtualCursorDown,

        //运行前检查文本
        DesignatedProfileDosNotExsit,

        MouseClickContinuously,
        VerticalScrollWheel,
        HorizontalScrollWheel,
        ScrollContinuously,

        CursorMoveContinuously, CursorMoveUpContinuously,
        CursorMoveDownContinuously, CursorMoveLeftContinuously,
        CursorMoveRightContinuously,
        CursorLineMode, CursorGestureMode, CursorWheelMode,

        ReportRateChange,

        SwitchWin, SwitchMac, SwitchLayout,

        CheckRGB, StripMode,
        /// <summary>
        /// Param1 to Param4 are four distinct keys with consecutive numbers; each needs its own
        /// entry in every language file.
        /// </summary>
        Param1, Param2, Param3, Param4,

        RFTest, QuickScan,

        GameMode,

        Backlight, Sidelight,

        NextLightEffect, PreviousLightEffect, LightEffectSwitch,

        LightEffectLoopUp, LightEffectLoopDown, LightEffectLoop,

        LightColorSwitch,
        LightColorUp, LightColorDown,
        LightColorLoopUp, LightColorLoopDown, LightColorLoop,

        BrightnessAdjust, BrightUp, BrightDown, BrightCycleUp, BrightCycleDown,
        BrightCycleChange, LightsAllOn, LightsAllOff, LightsAllWhite,

        MacTaskCenter, MacStartupConsole,

        TempLedStatic, LightRed, LightGreen, LightBlue, LightOnOff,

        TravelAdiust, LightSingleAdjust,

        LeftButtonClick, RightButtonClick, MiddleButtonClick,
        ForwardButtonClick, BackwardButtonClick,
        DoubleClick, ScrollUp, ScrollDown, ScrollLeft, ScrollRight,
        CursorMoveUp, CursorMoveDown, CursorMoveLeft, CursorMoveRight,
        SuperRepeat, RepeatSpeed, RepeatTip, SnapShot,

        Options,

        PlaybackTime, PlayWhilePressed, TogglePlay, StepPlay,

        TextFunction, Diameter, Opacity, LongPressed, SwitchByPressed,

        EditOperation, AdvanceOffice, WindowOperation, SystemManage, SystemAssist, VirtualDesktop,
        Cut, Paste, Print, Search, ScreenProjection, ZoomIn, ZoomOut, WindowsScreenshot, VoiceInput,
        WWW, MyComputer, WindowsExplorer, Run, ShowDesktop, TemporaryDesktop, MultitaskWindowSwitch, CloseWindow,
        LockPC, TaskManager, SystemSleep, QuickToolbar, OnScreenKeyboard, Magnifier, GammingToolbar, Focusing,
        CreateVirtualDesktop, VirtualDesktopViewLeft, VirtualDesktopViewRight, CloseVirtualDesktop, BrowseVirtualDesktop,
        CloseOpenMonitor, TimingShutdown,
        Email, Calculator, Player,
        LanchProgram, OpenWebsite, OpenFolder, SelectProgram, ProgramName, ProgramPath,
        OnBoardProfile, LinkAPP, UnLink, ToOnBoard, NoOnBoard, InputProfileName, ExportSucceed, ReplaceProfileConfirm,
        NewProfile, DeleteProfileConfirm, NewCopy,

        NoProfileToDelete,

        SingleTrigger, GlobalTrigger, QuickTrigger, QuickTriggerAnnotate,
        BasicCharacter, ExtendCharacter, SpecialCharacter,

        DksTriggerPointTip, AnyKeyBindingTip, SetTriggerStroke,
        TriggerExplain, NotIncluded, SetSingleKeyStroke,
        QuickExplain, SensitivityExplain,
        PressButtonStroke, ReleaseButtonStroke, ResetStroke, SetSingleKeyQucikTrigger,
        CompetitiveMode, CompetitiveModeExplain, CompetitiveModeTips,

        SingleTriggerExplain, ResetAllKeyGlobal, SetQuickTrigger, QuickTriggerExplain, CancelAll,

        /// <summary>
        /// Short upper-case names map to keys such as "LangKey.DKS", while their tips map to
        /// "LangKey.DksTip"; since the comparison is case-sensitive, an entry named "LangKey.Dks"
        /// would not be found for DKS.
        /// </summary>
        DKS, DksTip, MT, MtTip, TGL, TglTip, MPT, MptTip, END, EndTip, MacroInstruction, MacroTip,
        ST, STTip, STInformation, STSetTip, STGroup, STBindingGroup1, STBindingGroup2, STBindingGroup3, STBindingGroup4,
        AdvanceKey, AdvanceKeyTip, Pressed, Click,
        MacroSelectTip, CurrentBindingItem, FnLayer,
        KeyBindingTest, KeyBindingDelete, KeyBindingDeleteTip, KeyBindingClear, KeyBindingClearTip,
        DeleteConfirm, ClearConfirm,

        //Keyboard series
        Keyboard_WorkMode, AdjustableTravelMode, StandardModeTips, AdjustableTravelModeTips, AdjustableTravel,
        TravelModeTips, TravelTips, TravelTips1, TravelTips2, TravelTips3, TravelTips4,
        KeyTravelValue, PressTravel, ReleaseTravel, LightingDiretionSwitching,
        GotoKeyBinding, GameRecommend,
        WLDLGame, CSGOGame, APEXGame, RAINBOWGame,
        RTSensitivity, KeyAShutdown, KeyDShutdown, KeyWShutdown, KeySShutdown, PresetsFunc,
        BasicVersion, AdvancedVersion, SetSelectKeyReset,
        TurboMode, TurboModeTips, TurboModeTips2,
        KeyboardMode, StandardModeDesc, StandardModeDesc2, EsportModeDesc, EsportModeDesc2, EsportMode,
        ModeChangedTips, StandardModeHy, ModeSwitchTips, TurboSwitchTips,
        InitTriggerTips, InitTravel, SetAllKeyGlobalTrigger, TriggerTravel, DKSFunction, DKSTips,

        //Mouse series
        DpiStages, DpiStage, Stage, EnableXY, ReportRate, HighReportRateTip, MouseProperties, OpenMouseProperties, RippleControl, AngleSnapping,
        LightingMode, DpiLightingMode,
        MotionSync, MotionSyncTip,
        ModeSelect, ModeSelectTip, PowerSaveMode, PerformanceMode, NormalPerformanceMode,
        PerformanceModeSwitch, PerformanceModeSwitchTo,
        TrackingDistance, TrackingDistanceTip, LongDistanceMode, LongDistanceModeTip, ResponseTime, ResponseTimeTip,

        //Energy settings
        BatteryLevel, BatteryManage, Second, Seconds, Minute, Minutes, Never,
        RemainingBattery, LowBatteryLevel, MiddleBatteryLevel, HighBatteryLevel,
        BatteryLevelTip, BatteryManageTip, Charging, FullyCharged,

        ColorOption, HighPerformanceMode, LedHighPerformanceModeTip, LedChargingTip,
        LightsSleep, AdvanceOptions,

        SetSelectedLedOff,

        //Led Effect name
        Static, Breathing, Neon, Reactive, Wave, Raindrop, Gather, Ripple, RunningLight,
        /// <summary>
        /// CustomFrame1 to CustomFrame5 are distinct members; keys are built from whole names, not
        /// from the trailing digit, so each frame needs its own XAML entry. StreamingFream is
        /// looked up as written.
        /// </summary>
        Diffusion, Starlit, Heatup, CustomFrame1, CustomFrame2, CustomFrame3, CustomFrame4, CustomFrame5, StreamingFream, Lap,
        RainbowW, LightWave, SteadyStream, StrartUp,
        AreaReactive, LineReactive, Waterfall, Scanning, Heartbeat, Fluxay, HeartBreath, MoonBreath, StarBreath,
        AudioVisualizer, Environment, RainScene, Fireworks, Collision, SingleLightUp,
        Snake, Cartoon, FlowersBloom, Vortex, WindowShades,
        Fluctuate, Rainbow, Spread, Traceless, ElasticBall, Bubble,
        SineCurve, SingleSine, DoubleSine, GradientWave, SmoothFlicker,
        Windmill, VortexCircle,
        WaveForm, CrossBeam, RotatingBeam, Hypoload, NoiseMap, RadialRainbow, RotatingRainbow,
        SpectralCycling, Lightning, BreathingLoop, Comet, Overspread, Mosaic, Seesaw, MotionPoint, Heap,
        SunVisor, MagneticInduction, Roc, Synchro, SynchroLighting, TopView, SideView, RandomColor, CustomColor, ColorMode, BackgroundSynchro,
        LightTip, LedModeHiddentTips, LcdWirelessTip,

        //Lcd Series
        Frame, FrameCount, Pen, Eraser, TextInput, Image, Effect,
        ImageEdit, EffectPreview, RestoreLcd, UploadToDevice, LoadingImage, Current,
        Video, MaxFrame, ComfirmRestoreVideo, BaseParameter, VideoLiberary,
        LcdControl, LcdEnter, LcdLeft, LcdRight, LcdTextInputTip, LcdSwitch, LcdSwitchTips,
        BlackColor, WhiteColor, GrayColor,

        //Sensor Calibration
        Figure, Sensor, Calibrate, BeginCalibrate, MouseMat,
        Surface, Rage, Distance, Lifted, Landing, ReCalibrate, InputName,
        CalibrateReady, CalibratePrepare, CalibrateBegin, CalibrateFinished, CalibrateFail,
        GlassMaterialTip,

        //Macro editor
        StartRecording, RecordingPrepareing, StopRecording, StopRecordingKey,
        RecordDelay, FixDelay, RandomDelay, DelayRange, RecordMouseCursor,

        //Macro Manager
        MacroList, NewMacro, InputMacroName, CopySelectedItem, DeleteSeletedItem, ClearAllItems,
        LeftButton, RightButton, MiddleButton, ForwardButton, BackwardButton, MouseMove, MoveUpward, MoveDownward,
        MacroUnstoreTip, InsertEvents, InsertBefore, InsertAfter, KeyboardEvent, MouseEvent,
        /// <summary>
        /// Bingding here and Binding in the text-template group are two different members with two
        /// different keys.
        /// </summary>
        CursorPosition, ClearMacroConfirm, DeleteMacroConfirm,Bingding,Item,MacroOverLengthTip,

        //Text Template
        TextTemplateList,Emoji,EmojiPanel,WechatEmoji,WechatEmojiTip,QQEmoji,QQEmojiTip,WeiboEmoji,WeiboEmojiTip,CharacterMap,
        Send,TextIsTooLong,Binding,Length,NewText,InputTextNameTip,DeleteTextConfirm,

        //Setting
        WhileClosing, DoNotExit, ExitProgram,Theme,Dark,Light,StartupAuto,StartupMinimize,OpenMinimize,
        ResetAndUpdate,SoftwareUpdate,FirmwareUpdate,SoftwareVersion,FirmwareVersion,CheckUpdate,Update,NoUpdate,
        ComfirmReset,FirmwareUpdateTip,

        //Package
        Notification,NotificationTip,DpiChangedNotice,HighEnergyConsumptionNotice,SleepNotice,HighReportRateNotice,
        LowEnergyNotice,LongDistanceModeNotice,UpdateNotice,WaitForSaveNotice,
        /// <summary>
        /// OfficialWebsit is looked up as written, as "LangKey.OfficialWebsit".
        /// </summary>
        HighEnergyConsumption,HighReportRate,LowEnergy,DoNotRemind,OfficialWebsit,OfficialWechat,SinaWeibo,
        CopyrightWrangler,CopyrightLanbeRio,
        ManualSetPosition, PickPosition,StartPickPosition,PickPositionTip,
        UpdateNow,UpdateConfirm,
        DisconnectServer,NetworkUnavailable,WirelessUpdateTip,
        UnknownError,ErrorCode,NoAccess,JmFwSaveTip,InputInformationTip,MaxBrightnessTip,
        MouseSleepTip,KeyboardSleepTip,

        //Input App name
        AppName,WranglerAppName,HyModeTips,
        //Mouse More Buttin Menu
        RecordNumber, Per, LeftMove, RightMove, ForwardMove, BackwardMove, MoveDistance,
        DPICalibration, StartRecord, StopRecord, ConnectStatus,  DisConnect,Offline,MouseDisConnectTip,
        DPISensitivity,Write,MouseRecord, AngleAdjustment, AdjustmentFunction,
        AngleValue, Open,VWheelForward,VWheelBackward,Scroll,

        //TopToolbar
        KeyFuncTestTips,KeyBindingDesc,KeyReset,
        SingleTriggerTips, RTTriggerTips, GlobalTips, SingleTips, SetKeyGlobal,
        /// <summary>
        /// Each of these tooltip members is looked up independently; several can be passed to the
        /// params overload to build one sentence, in which any member missing from the dictionary
        /// is dropped without a marker.
        /// </summary>
        SetSingleKeyTrigger, SetRtTigger, InitTrigger, RTPTigger, RTRTigger,
        SetRTTgger,
        LedParam,ColorPicker,SpecialKeys,
        AutoRun,AutoRunMode1,AutoRunMode2,
        ExitDriver,ExitDriverMode1,ExitDriverMode2,
        RestoreFactory,ShowWindows,

        //Macro Tip
        Tips,
        Key,Release,InsertDelay,InsertKbdKey,
        MacroInfo,

        Operate,
        SOCD,SOCDTips,SOCDGroup,
        SOCDBindingGroup1,SOCDBindingGroup2,SOCDBindingGroup3,SOCDBindingGroup4,

        /// <summary>
        /// The members after HighKeyTips were appended, which leaves every earlier number
        /// unchanged, whereas inserting earlier shifts all following values.
        /// </summary>
        HighKeyTips,
        ADVANCED_NAME, AddBrightess, BTPair, BossKey, BrightnessCircular, BrightnessDown,
        BrightnessLoopDown, BrightnessLoopUp, BrightnessUp, Calc, CircleTimes, ColorWheel,
        CombineKey, Cursor, CursorGesture, DIGITIZER_TOUCH_NAME, DPIStage, DPI_Cycle0,
        DPI_Cycle_DOWN, DPI_Cycle_UP, DecBrightess, DefaultKey, DefaultProfile, Dks,
        DoubleRotatingRainbow, Down, FN_NAME, FirmWareTest, Flower, Full,
        GoToGroup, Group, GroupDown, GroupUp, HighPerformanceStatus, HorizontalWheel,
        ID, JumpDown, JumpLoopDown, JumpLoopUp, JumpUp, KB_ADV_OFFICE,
        KB_ASSIST_TOOLS, KB_CHANGE_RGB, KB_CONFIG_1, KB_CONFIG_2, KB_CONFIG_3, KB_CONFIG_4,
        KB_DISABLE_KEY, KB_EDIT, KB_LOCK_WIN_KEY, KB_ONACE_KEY_SCAN, KB_SHORTCUT_WINDOW_MODE, KB_SLEEP,
        KB_SYSTEM_OPTIONS, KB_TURN_OFF_MONITOR, KB_UNKNOWN, KB_VIRTUAL_DESKTOP, KB_WINDOW_MODE, KVMFuncs,
        KVMPressDial, KVMRotation, Left, LeftKey, LightBackOff, LightBackOn,
        LightDirBackward, LightDirForward, LightOnoff, LightingModeBreath, LightingModeBrightness, LightingModeColor, LightingModeColorChange,
        LightingModeColorLock, LightingModeEffect, LightingModeStatic, LoopDown, LoopUp, MACRO_DELAY,
        MACRO_DOWN, MACRO_PRESS, MACRO_UP, MCrecord, MEDIA_LIGHT_DOWN, MEDIA_LIGHT_UP,
        MEDIA_LOOP_PLAY, MEDIA_MICROPHONE_DOWN, MEDIA_MICROPHONE_MUTE, MEDIA_MICROPHONE_UP, MEDIA_MUTE, MEDIA_NEXT,
        MEDIA_NEXT_PAGE, MEDIA_PLAY, MEDIA_PREV, MEDIA_PROV_PAGE, MEDIA_STOP, MEDIA_VOLUMEDOWN,
        MEDIA_VOLUMEUP, MOUSE_SCENARIO_LIGHT, MacroTurboCursor, MacroType5, Magnetic, Marquee,
        Menu_OpenApp, Menu_OpenWebsite, MotionPoint2, MovePane, MoveType, MultiMedia,
        MuteKey, NAME_130_BREATH, NAME_130_LIGHTNING, NAME_130_OUTWARD, NAME_130_RAINBOW, NAME_130_RIPPLE,
        NAME_130_SCROLLING, NAME_130_SPECTRUM, NAME_130_STAR, NAME_130_STATIC, NAME_CALCULATOR, NAME_CMD,
        NAME_COMPUTER, NAME_ENTER, NAME_GAMEMODE, NAME_HOME, NAME_HYPERFIRE, NAME_LAYOUT_104,
        NAME_LAYOUT_87, NAME_LIGHT, NAME_MACRO, NAME_MAIL, NAME_MEDIA, NAME_MLEFT,
        NAME_MMID, NAME_MOUSE2, NAME_MRIGHT, NAME_MSDOWN, NAME_MSLEFT, NAME_MSRIGHT,
        NAME_MSUP, NAME_MULTI_KEY, NAME_MUSIC, NAME_MUTE, NAME_NAVIGATIONKEY, NAME_NON,
        NAME_OTHERFUNC, NAME_PAGEDOWN, NAME_PAGEUP, NAME_PLAY, NAME_SINGLE_KEY, NAME_STOP,
        NAME_VOLDN, NAME_VOLUP, NAME_WEBSEARCH, NAME_ZOOMCTRL, NewString_STR_BACKGROUND_MODE, NewString_STR_FRONTGROUND_MODE,
        NewString_STR_LIGHT, NewString_STR_SLEEP, NewString_STR_UNDERLOCK_WIN_KEY, NewString_STR_UNKOWN_VIDEO_VOLUME_PLAY, NewString_TEXT_DISABLE_PERFORMANCE_KEY, NewString_TEXT_ENABLE_PERFORMANCE_KEY,
        NewString_TEXT_QUERY_PERFORMANCE_STATE, NextLightingModeColor, Off, OpenLightRightAway, Pause, Play,
        PlayPauseKey, PreLightingModeColor, PsetKey, RainbowWave, Right, RightKey,
        Running, SC_ADD_VIRTUAL_DESKTOP, SC_COMPUTER, SC_COPY, SC_CUT, SC_DEL_VIRTUAL_DESKTOP,
        SC_FIND_BY_WEB, SC_FIND_MATCH, SC_FULL_SCREEN, SC_LOCK, SC_MAX_WIN, SC_MINIMIZE_ALL_WIN,
        SC_MINIMIZE_WIN, SC_NEW, SC_NEXT_PAGE, SC_OPEN, SC_OPEN_STEELSERIES_WEBSITE, SC_OPEN_TIANMAO_WEBSITE,
        SC_OPN_GAME_PLATFORM, SC_OPN_SCREEN_SHOT, SC_OPN_SYSTEM_ATTRI, SC_OPN_VOLUME_MIXER, SC_PASTE, SC_PRINT,
        SC_PROV_PAGE, SC_REFRESH_PAGE, SC_REMOVE_VIRTUAL_DESKTOP, SC_RESTORE_READ_WIN, SC_RESTORE_WIN, SC_RUN_CMD,
        SC_SAVE, SC_SEARCH, SC_SEARCH_BY_GOOGLE, SC_SELECT_ALL, SC_STOP_RECORD, SC_SWITCH_VIRTUAL_DESKTOP,
        SC_SWITCH_VTURAL_DESKTOP, SC_TASK_MANAGE, SC_TASK_VIEW, SC_UNDO, SC_VIEW_DESKTOP, SC_ZHONG_SHURU,
        STR_CLICK_DPI_DOWN, STR_CLICK_DPI_UP, STR_FN_KEY, STR_IS_DEFAULTS, STR_MOUSE_MOVE_DOWN, STR_MOUSE_MOVE_LEFT,
        STR_MOUSE_MOVE_RIGHT, STR_MOUSE_MOVE_SLEWING, STR_MOUSE_MOVE_UP, STR_MOUSE_PERFORMANCE_DOWN, STR_MOUSE_PERFORMANCE_UP, STR_MOUSE_SCENARIO_DOWN,
        STR_MOUSE_SCENARIO_UP, ScanNextTrackKey, ScanPreviousTrackKey, SecondMacro, ShortCutKey, ShortMacro,
        ShortcutMacro, ShowAllApps, ShowAllWindows, Sine, SingleUp, SixColor,
        SocdTravelMode, Spiral, Stacks, StarrySky, StaticColor, StopKey,
        Swap, SwitchLayoutStateOne, SwitchLayoutStateThree, SwitchLayoutStateTwo, SwitchLightingModeGradient, TRAY_EXIT,
        TRAY_RESTORE, Tablet, TrackingStart, TrackingStart_Bright, TrackingStart_Dark, TrackingStart_Half,
        TrajectoryCtrl, TrajectoryFastPosition, TriggerTravelChange, TrubleButton, TrubleKey, TrubleWheel,
        TurboCursorDown, TurboCursorLeft, TurboCursorRight, TurboCursorUp, US_KEYBOARD_STRING_BACKSPACE, US_KEYBOARD_STRING_BACK_KEY,
        US_KEYBOARD_STRING_DOWN, US_KEYBOARD_STRING_DPI_KEY, US_KEYBOARD_STRING_FORWARD, US_KEYBOARD_STRING_FORWARD_KEY, US_KEYBOARD_STRING_HORIZONTAL_LEFT, US_KEYBOARD_STRING_HOROZITAL_RIGHT,
        US_KEYBOARD_STRING_LEFT_MOUSE, US_KEYBOARD_STRING_MIDDLE_MOUSE, US_KEYBOARD_STRING_MUTEDCLICK, US_KEYBOARD_STRING_NONE, US_KEYBOARD_STRING_PLAY, US_KEYBOARD_STRING_Page_Down,
        US_KEYBOARD_STRING_RIGHT_MOUSE, US_KEYBOARD_STRING_SLEEP, US_KEYBOARD_STRING_STOP, US_KEYBOARD_STRING_UP, UnknownKey, Up,
        UserFunctionKey, VolumeFun, VoulmeAdd, VoulmeDes, WheelDown, WheelKey,
        WheelUp, WinAndMacMode, WinLockOnoff, WirelessPair, WirelessPower
    }
}
