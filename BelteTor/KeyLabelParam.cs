/*
 * Builds the display data for one key label: its size, position and styling, plus two localized
 * texts. Description names the kind of function bound to the key, and Context names the specific
 * action. SetKeyLabelParam copies layout from a KeyButtonInformation and flags from a
 * KeyButtonParamBase, clears Context, and then calls GetContextDescription. That method casts the
 * key's FunctionId to FunctionIndex and switches on it. It reads bytes of keyParam.Data to choose
 * Language texts, key names from KeysOperator, mouse button names from MouseBase or shortcut names
 * from KeyButtonParamBase. Property setters pass the property name to the base class's SetValue or
 * to NotifyPropertyChanged, so changes can be observed.
 */
using LangLibrary;
using System.Windows.Controls;
using ToolLibrary;

namespace BelteTor
{
    /// <summary>
    /// ID, Width, Height, Left, Top, IsEnabled, IsCustom, Content and KeyId are assigned or read
    /// here but are not declared in this class, so they come from the LabelParamBase chain. This
    /// class adds the two descriptive texts and the background and border styling.
    /// </summary>
    public class KeyLabelParam :LabelParamBase
    {
        /// <summary>
        /// Backing fields for the properties below. The two strings stay null until a setter runs,
        /// and the two doubles start at 0.
        /// </summary>
        private string _context;
        private string _description;
        private string _backColor;
        private double _cornerRadius;
        private double _borderThickness;

        /// <summary>
        /// Specific action text for the bound function, such as a key combination, a macro name or
        /// a wheel direction. SetKeyLabelParam sets it to an empty string before
        /// GetContextDescription rebuilds it.
        /// </summary>
        public string Context
        {
            get { return _context; }
            set { SetValue(ref _context, value, false, "Context"); }
        }

        /// <summary>
        /// Category text for the bound function, such as the mouse, macro or lighting group. Unlike
        /// Context, it is never cleared before GetContextDescription runs, so any case that leaves
        /// it unassigned keeps the previous text.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { SetValue(ref _description, value, false, "Description"); }
        }


        /// <summary>
        /// Colour kept as a string rather than a brush, so the constructor can give it a named
        /// value such as "Transparent".
        /// </summary>
        public string BackColor
        {
            get
            {
                return _backColor;
            }
            set
            {
                SetValue(ref _backColor, value,false,"BackColor");
            }
        }

        /// <summary>
        /// Unlike the other properties, this setter writes the field and calls
        /// NotifyPropertyChanged itself instead of going through SetValue. It therefore raises the
        /// notification on every assignment, even when the value is unchanged.
        /// </summary>
        public double CornerRadius
        {
            get
            {
                return _cornerRadius;
            }
            set
            {
                _cornerRadius = value;
                NotifyPropertyChanged("CornerRadius");
            }
        }


        /// <summary>
        /// SetKeyLabelParam overwrites this value only when it is passed a non-zero thickness.
        /// </summary>
        public double BorderThickness
        {
            get
            {
                return _borderThickness;
            }
            set
            {
                SetValue(ref _borderThickness, value, false, "BorderThickness");
            }
        }



        /// <summary>
        /// A fresh label is 40 by 40 with a transparent background, and its corner radius and
        /// border thickness stay 0 until something sets them.
        /// </summary>
        public KeyLabelParam()
        {
            Width = 40;
            Height = 40;
            BackColor = "Transparent";
        }

        /// <summary>
        /// Fills the label for one key. The radius and border arguments default to 0, which means
        /// "keep the current value". Size and position always come from buttonInformation, and the
        /// enabled and custom flags always come from keyParam. keyStr becomes the displayed
        /// Content, and then the two descriptive texts are rebuilt from the key's function.
        /// </summary>
        public void SetKeyLabelParam(int id,KeyButtonParamBase keyParam, string keyStr, KeyButtonInformation buttonInformation, DeviceBase device, double radius = 0, double borderThickness = 0, System.Windows.Media.PointCollection points = null)
        {
            this.ID = id;

            // A radius of 0 counts as "not supplied", so this method never resets CornerRadius
            // back to 0; the same rule applies to borderThickness below.
            if(radius != 0)
            {
                CornerRadius = radius;
            }

            if(borderThickness != 0)
            {
                BorderThickness = borderThickness;
            }

            // keyParam and buttonInformation are dereferenced here with no null check, so both
            // must be non-null when this method is called.
            this.IsEnabled = keyParam.IsEnabled;
            // The int casts truncate toward zero, so a button width of 40.7 becomes 40; Left and
            // Top are copied with no cast.
            this.Width = (int)buttonInformation.Width;
            this.Height = (int)buttonInformation.Height;
            this.Left = buttonInformation.Left;
            this.Top = buttonInformation.Top;
            this.IsCustom = keyParam.IsCustom;
            this.IsEnabled = keyParam.IsEnabled;
            this.Content = keyStr;
            // Context must be emptied here because many cases in GetContextDescription set only
            // Description. The TurboKey branch also tests for an empty Context, without clearing
            // it itself, to decide whether to build a name from the raw modifier bits.
            this.Context = "";
            // Runs last so that it can overwrite the empty Context that was just set.
            GetContextDescription(keyParam,device);
        }

        /// <summary>
        /// Maps the key's function and its parameter bytes to the Description and Context texts.
        /// Each case reads only the Data indexes it needs, so keyParam.Data must hold enough
        /// entries for the chosen function, up to index 3 for the cursor cases and index 2 for key
        /// combinations. The method is public, so it can be called on its own; in that case Context
        /// is not cleared first, and cases that do not assign it keep the earlier text.
        /// </summary>
        public void GetContextDescription(KeyButtonParamBase keyParam,DeviceBase device)
        {
            // FunctionId is cast straight to FunctionIndex, so a number with no matching case
            // falls through to the default branch.
            FunctionIndex keyID = (FunctionIndex)keyParam.FunctionId;
            switch (keyID)
            {
                //无
                case FunctionIndex.Off:
                    // The chained assignment gives both fields the same Off text.
                    this.Context = this.Description = Language.GetText(LangKey.Off);
                    break; 
                //鼠标左，右，中，侧前，侧后
                case FunctionIndex.MouseButton:
                    Description = LangLibrary.Language.GetText(LangKey.Mouse);
                    // Data[0] holds the mouse button code, which MouseBase.GetMouseButtonString
                    // turns into a name; the DoubleClick case below reads no Data at all.
                    this.Context = MouseBase.GetMouseButtonString(keyParam.Data[0]);
                    break;
                //双击
                case FunctionIndex.DoubleClick:
                    Description = LangLibrary.Language.GetText(LangKey.Mouse);
                    Context = Language.GetText(LangKey.DoubleClick);
                    break;
                //单键连发
                case FunctionIndex.TurboButton:
                    Description = Language.GetText(LangKey.TrubleButton);
                    // Same button decoding as the MouseButton case, under the TrubleButton
                    // Description instead of Mouse.
                    this.Context = MouseBase.GetMouseButtonString(keyParam.Data[0]);
                    break;
                //滚轮上下
                case FunctionIndex.Wheel:
                    Description = Language.GetText(LangKey.WheelKey);
                    // Only the exact value 0xFF selects WheelDown; every other value, including 0
                    // and 0x01, shows WheelUp.
                    if (keyParam.Data[0] == 0xFF)
                        Context = Language.GetText(LangKey.WheelDown);
                    else
                        Context = Language.GetText(LangKey.WheelUp);
                    break;
                //滚轮连发
                case FunctionIndex.TurboWheel:
                    Description = Language.GetText(LangKey.TrubleWheel);
                    // Same direction rule as the plain Wheel case: 0xFF means down and anything
                    // else means up.
                    if (keyParam.Data[0] == 0xFF)
                        Context = Language.GetText(LangKey.WheelDown);
                    else
                        Context = Language.GetText(LangKey.WheelUp);
                    break;
                //光标上下左右
                case FunctionIndex.Cursor:
                    Description = Language.GetText(LangKey.Cursor);
                    // Data[0] and Data[1], then Data[2] and Data[3], are each combined into one
                    // value by DataConvert.ByteToShort. The checks below treat the two results as
                    // signed x and y offsets, with negative y meaning Up and positive y meaning
                    // Down.
                    int x = DataConvert.ByteToShort(keyParam.Data[0], keyParam.Data[1]);
                    int y = DataConvert.ByteToShort(keyParam.Data[2], keyParam.Data[3]);
                    // Only a purely vertical or purely horizontal move gets a name. A diagonal
                    // such as x = 5, y = -5, or x = y = 0, matches no branch and leaves Context
                    // unchanged, which is empty after SetKeyLabelParam.
                    if (x == 0 && y < 0)
                        Context = Language.GetText(LangKey.Up);//光标上
                    else if (x == 0 && y > 0)
                        Context = Language.GetText(LangKey.Down);//光标下
                    else if (x < 0 && y == 0)
                        Context = Language.GetText(LangKey.Left);//光标左
                    else if (x > 0 && y == 0)
                        Context = Language.GetText(LangKey.Right);//光标右
                    break;
                //光标连发
                case FunctionIndex.TurboCursor:
                    Description = Language.GetText(LangKey.MacroTurboCursor);
                    // Same byte layout and sign rules as the Cursor case, mapped to the
                    // TurboCursor texts.
                    int turboCursorX = DataConvert.ByteToShort(keyParam.Data[0], keyParam.Data[1]);
                    int turboCursorY = DataConvert.ByteToShort(keyParam.Data[2], keyParam.Data[3]);
                    if (turboCursorX == 0 && turboCursorY < 0)
                        Context = Language.GetText(LangKey.TurboCursorUp);//光标上
                    else if (turboCursorX == 0 && turboCursorY > 0)
                        Context = Language.GetText(LangKey.TurboCursorDown);//光标下
                    else if (turboCursorX < 0 && turboCursorY == 0)
                        Context = Language.GetText(LangKey.TurboCursorLeft);//光标左
                    else if (turboCursorX > 0 && turboCursorY == 0)
                        Context = Language.GetText(LangKey.TurboCursorRight);//光标右
                    break;
                //光标趋向
                case FunctionIndex.CursorLineMode:
                    // CursorLineMode, CursorWheelMode, CursorGestureMode and CombineMouseKey set
                    // only Description and leave Context as it was.
                    Description = Language.GetText(LangKey.Cursor);
                    break;
                //滚轮左右
                case FunctionIndex.HorizontalWheel:
                    Description = Language.GetText(LangKey.HorizontalWheel);
                    // Only 0x01 gives LeftKey; any other byte gives RightKey.
                    if (keyParam.Data[0] == 0x01)
                        Context = Language.GetText(LangKey.LeftKey);
                    else
                        Context = Language.GetText(LangKey.RightKey);
                    break;
                case FunctionIndex.CursorWheelMode:
                    Description = Language.GetText(LangKey.MoveType);
                    break;
                case FunctionIndex.CursorGestureMode:
                    Description = Language.GetText(LangKey.CursorGesture);
                    break;
                //组合鼠标键
                case FunctionIndex.CombineMouseKey:
                    this.Description = LangLibrary.Language.GetText(LangKey.Mouse);
                    break;
                case FunctionIndex.CombineKey:
                    {
                        // Context is cleared here as well, so the empty-string checks below also
                        // work when this method is called without SetKeyLabelParam.
                        this.Context = "";
                        this.Description = LangLibrary.Language.GetText(LangKey.CombineKey);
                        bool isUnnamed = false;
                        //组合键自带快捷键
                        if (keyParam.Data[0] == 0)
                        {
                            // With no modifier bits in Data[0], a non-zero Data[2] is first
                            // offered to GetShortcutName, so a known combination shows its
                            // shortcut name instead of raw key names.
                            if (keyParam.Data[2] != 0)
                            {
                                Description = Language.GetText(LangKey.ShortCutKey);//快捷键
                                Context = KeyButtonParamBase.GetShortcutName(keyParam.FunctionId, keyParam.Data);
                            }
                            // Falls back to plain key names when Data[2] is 0 or the shortcut
                            // lookup gave an empty string: the name of Data[1] alone, or the names
                            // of Data[1] and Data[2] joined by " + ".
                            if (Context == "")
                            {
                                Description = LangLibrary.Language.GetText(LangKey.CombineKey);
                                // Passes the label's KeyId, formatted as four hex digits, to
                                // DebugEx.DebugString; it does not touch Description or Context.
                                ToolLibrary.DebugEx.DebugString(string.Format("KeyId ={0:X4}", KeyId));

                                // The ?? "" keeps Context an empty string when Data[1] has no
                                // name, so the empty check further down still catches it.
                                Context = KeysOperator.GetKeyString(keyParam.Data[1]) ?? "";
                                if (keyParam.Data[2] != 0)
                                {
                                    Context += " + " + KeysOperator.GetKeyString(keyParam.Data[2]);
                                }
                            }

                        }
                        else if(keyParam.Data[1] != 0)
                        {

                                // When modifiers are present and Data[1] holds a key, the whole
                                // combination is offered to GetShortcutName first.
                                Description = Language.GetText(LangKey.ShortCutKey);//快捷键
                                Context = KeyButtonParamBase.GetShortcutName(keyParam.FunctionId,keyParam.Data);
                        }
                        // An empty Context at this point means no name was found. That includes
                        // the case of modifiers with Data[1] equal to 0, where neither branch
                        // above ran, so the name is then built from the modifier bits.
                        if (Context == "")
                        {
                            isUnnamed = true;

                        }

                        // Description is forced back to CombineKey because the shortcut branch
                        // above may have switched it to ShortCutKey before the lookup came back
                        // empty.
                        if (isUnnamed)
                        {
                            Description = LangLibrary.Language.GetText(LangKey.CombineKey);
                            int keyCode = 0;
                            // Data[0] is a bit mask of modifiers: bit i maps to key code 0xE0 + i.
                            // Going by the codes' own comments, bits 0 to 3 are the left-hand keys
                            // and bits 4 to 7 the right-hand ones.
                            int mods = keyParam.Data[0];
                            string comboName = "";
                            // Walks the bits from 0 to 7, so modifier names always appear in bit
                            // order. For Data[0] = 0x05, bits 0 and 2 are set, giving the names
                            // for 0xE0 and then 0xE2; the names of Data[1] and Data[2] are
                            // appended afterwards if they are non-zero.
                            for (int i = 0; i != 8; ++i)
                            {
                                if (((1 & (mods >> i)) == 1))
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            keyCode = 0xE0;//LCTRL
                                            break;
                                        case 1:
                                            keyCode = 0xE1;//LSHIFT
                                            break;
                                        case 2:
                                            keyCode = 0xE2;//LALT
                                            break;
                                        case 3:
                                            keyCode = 0xE3;//LSUPER
                                            break;
                                        case 4:
                                            keyCode = 0xE4;//RCTRL
                                            break;
                                        case 5:
                                            keyCode = 0xE5;//RSHIFT
                                            break;
                                        case 6:
                                            keyCode = 0xE6;//RALT
                                            break;
                                        case 7:
                                            keyCode = 0xE7;//RSUPER
                                            break;
                                    }
                                    // The first name found starts the string, and later ones are
                                    // joined with " + ". If the first lookup returns null, the ??
                                    // leaves the string empty, so the next name found is treated
                                    // as the first.
                                    if (comboName == "")
                                        comboName = KeysOperator.GetKeyString((byte)keyCode) ?? "";
                                    else
                                        comboName += " + " + KeysOperator.GetKeyString((byte)keyCode);
                                }
                            }
                            // Data[1] and Data[2] are appended after the modifiers, each only when
                            // non-zero, with the same " + " separator.
                            if (keyParam.Data[1] != 0)
                                comboName += " + " + KeysOperator.GetKeyString(keyParam.Data[1]);
                            if (keyParam.Data[2] != 0)
                                comboName += " + " + KeysOperator.GetKeyString(keyParam.Data[2]);
                            Context = comboName;
                        }
                    }
                    break;
                //音量功能外设功能
                case FunctionIndex.PowerKeys:
                    Description = Language.GetText(LangKey.VolumeFun);
                    Context = KeyButtonParamBase.GetShortcutName(keyParam.FunctionId, keyParam.Data);
                    break;
                //连发键盘上的按键
                case FunctionIndex.TurboKey:
                    {
                        // TurboKey uses the same decoding scheme as CombineKey. Unlike it, this
                        // case does not clear Context first, so it depends on SetKeyLabelParam
                        // having emptied it.
                        Description = Language.GetText(LangKey.TrubleKey);//连发键
                        bool isUnnamed = false;
                        //组合键自带快捷键
                        if (keyParam.Data[0] == 0)
                        {
                            // Without modifiers, only Data[1] is named; Data[2] is not read on
                            // this path.
                            Context = KeysOperator.GetKeyString(keyParam.Data[1]) ?? "";
                        }
                        else if (keyParam.Data[1] != 0)
                        {

                                // With modifiers and a key in Data[1], the combination is looked
                                // up as a shortcut. With modifiers but Data[1] = 0, neither branch
                                // runs and Context keeps its incoming value.
                                Description = Language.GetText(LangKey.ShortCutKey);//快捷键
                                Context = KeyButtonParamBase.GetShortcutName(keyParam.FunctionId, keyParam.Data);
                        }
                        // This branch is reached when the single key has no name, when the
                        // shortcut lookup returned an empty string, or when modifiers came with no
                        // key.
                        if (Context == "")
                        {
                            isUnnamed = true;

                        }
                        if (isUnnamed)
                        {
                            // An unnamed combination is shown under the CombineKey Description,
                            // replacing the TrubleKey text set at the top of this case.
                            Description = Language.GetText(LangKey.CombineKey);
                            int keyCode = 0;
                            int mods = keyParam.Data[0];
                            string comboName = "";
                            // Same mapping as in the CombineKey case: bit i of Data[0] gives code
                            // 0xE0 + i, and names are joined in bit order.
                            for (int i = 0; i != 8; ++i)
                            {
                                if (((1 & (mods >> i)) == 1))
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            keyCode = 0xE0;//LCTRL
                                            break;
                                        case 1:
                                            keyCode = 0xE1;//LSHIFT
                                            break;
                                        case 2:
                                            keyCode = 0xE2;//LALT
                                            break;
                                        case 3:
                                            keyCode = 0xE3;//LSUPER
                                            break;
                                        case 4:
                                            keyCode = 0xE4;//RCTRL
                                            break;
                                        case 5:
                                            keyCode = 0xE5;//RSHIFT
                                            break;
                                        case 6:
                                            keyCode = 0xE6;//RALT
                                            break;
                                        case 7:
                                            keyCode = 0xE7;//RSUPER
                                            break;
                                    }
                                    if (comboName == "")
                                        comboName = KeysOperator.GetKeyString((byte)keyCode) ?? "";
                                    else
                                        comboName += " + " + KeysOperator.GetKeyString((byte)keyCode);
                                }
                            }
                            if (keyParam.Data[1] != 0)
                                comboName += " + " + KeysOperator.GetKeyString(keyParam.Data[1]);
                            if (keyParam.Data[2] != 0)
                                comboName += " + " + KeysOperator.GetKeyString(keyParam.Data[2]);
                            Context = comboName;
                        }
                        break;
                    }
                //多媒体功能
                case FunctionIndex.MediaKeys:
                    {
                        Description = Language.GetText(LangKey.MultiMedia);//多媒体
                        // Data[0] is the high byte and Data[1] the low byte of one code, so
                        // Data[0] = 0x01 and Data[1] = 0x92 give 0x192, which selects the Calc
                        // text.
                        int mediaCode = (keyParam.Data[0] << 8) + keyParam.Data[1];
                        switch (mediaCode)
                        {
                            // These three codes are shown as shortcuts: Description switches to
                            // ShortCutKey, and the name comes from GetShortcutName with the full
                            // Data.
                            case 0x194:
                            case 0x223:
                            case 0x221:
                                Description = LangLibrary.Language.GetText(LangKey.ShortCutKey);//快捷键
                                Context = KeyButtonParamBase.GetShortcutName(keyParam.FunctionId, keyParam.Data);
                                break;
                            case 0x18A:
                                Context = Language.GetText(LangKey.BossKey);
                                break;
                            case 0x192:
                                Context = Language.GetText(LangKey.Calc);
                                break;
                            case 0xE9:
                                Context = Language.GetText(LangKey.VoulmeAdd);//音量+
                                break;
                            case 0xEA:
                                Context = Language.GetText(LangKey.VoulmeDes);//音量-
                                break;
                            case 0xE2:
                                Context = Language.GetText(LangKey.MuteKey);//静音
                                break;
                            case 0xCD:
                                Context = Language.GetText(LangKey.PlayPauseKey);//播放/暂停
                                break;
                            // Two different codes map to the same StopKey text.
                            case 0xB7:
                            case 0x226:
                                Context = Language.GetText(LangKey.StopKey);//停止
                                break;
                            case 0xB6:
                                Context = Language.GetText(LangKey.ScanPreviousTrackKey);//扫描上一首曲目
                                break;
                            case 0xB5:
                                Context = Language.GetText(LangKey.ScanNextTrackKey);//扫描下一首曲目
                                break;
                            //亮度加
                            case 0x6F:
                                Context = Language.GetText(LangKey.AddBrightess);
                                break;
                            //亮度减小
                            case 0x70:
                                Context = Language.GetText(LangKey.DecBrightess);
                                break;
                            // The codes from 0xFF01 to 0xFF03 can only be reached when Data[0] is
                            // 0xFF.
                            case 0xFF01:
                                Context = Language.GetText(LangKey.Play);//播放
                                break;
                            case 0xFF02:
                                Context = Language.GetText(LangKey.Pause);//暂停
                                break;
                            case 0xFF03:
                                Context = Language.GetText(LangKey.UserFunctionKey);
                                break;
                            //P键设置
                            case 0x183:
                                Context = Language.GetText(LangKey.PsetKey);
                                break;
                            case 0x29F:
                                Context = Language.GetText(LangKey.ShowAllWindows);
                                break;
                            case 0x2A2:
                                Context = Language.GetText(LangKey.ShowAllApps);
                                break;
                            // Unlisted media codes show the DefaultKey text while Description
                            // stays MultiMedia, whereas the outer default branch uses UnknownKey
                            // for both fields.
                            default:
                                Context = LangLibrary.Language.GetText(LangKey.DefaultKey);//"Unknow Key";
                                break;
                        }
                        break;
                    }
                //厂家定义
                case FunctionIndex.VendorKey:
                    {

                        // Data[0] selects the vendor function. The values 0x40, 0x4D and 0x41 all
                        // show TrajectoryFastPosition, and the break inside this block leaves the
                        // outer switch directly.
                        if (keyParam.Data[0] == 0x40 || keyParam.Data[0] == 0x4D || keyParam.Data[0] == 0x41)//轨迹快速定位
                        {
                            Description = Language.GetText(LangKey.TrajectoryCtrl);//轨迹控制
                            Context = Language.GetText(LangKey.TrajectoryFastPosition);
                            // 0x41 is told apart from the other two values only by a "1" appended
                            // to the same text.
                            if (keyParam.Data[0] == 0x41)
                            {
                                Context = Language.GetText(LangKey.TrajectoryFastPosition) + "1";
                            }
                            break;
                        }
                        else if (keyParam.Data[0] == 0xA3 || keyParam.Data[0] == 0xA4 || keyParam.Data[0] == 0xA5)
                        {
                            // 0xA3, 0xA4 and 0xA5 pick the Bright, Half and Dark variants under a
                            // TrackingStart Description; this branch leaves through the break
                            // after the block.
                            Description = Language.GetText(LangKey.TrackingStart);
                            if (keyParam.Data[0] == 0xA3)
                                Context = Language.GetText(LangKey.TrackingStart_Bright);
                            else if (keyParam.Data[0] == 0xA4)
                                Context = Language.GetText(LangKey.TrackingStart_Half);
                            else if (keyParam.Data[0] == 0xA5)
                                Context = Language.GetText(LangKey.TrackingStart_Dark);
                        }
                        else
                        {
                            // Any other vendor byte shows the DefaultKey text under the
                            // TrajectoryCtrl Description.
                            Description = Language.GetText(LangKey.TrajectoryCtrl);
                            Context = Language.GetText(LangKey.DefaultKey);//"Unknow Key";
                            break;
                        }
                    }
                    break;
                //宏指定鼠标键循环_鼠标
                case FunctionIndex.MacroType1:
                    {
                        // Data[1] is the high byte and Data[2] the low byte of the loop count, so
                        // 0x01 and 0x2C give 300. That count is shown in the Description after the
                        // CircleTimes text.
                        int count = (keyParam.Data[1] << 8)| keyParam.Data[2];
                        Description = string.Format("{0}({1}:{2})", LangLibrary.Language.GetText(LangKey.Macro), LangLibrary.Language.GetText(LangKey.CircleTimes), count);//宏(循环:次数)
                        // Context is the ID text followed by the macro number in Data[0], written
                        // in decimal, so Data[0] = 3 appends "3".
                        Context = string.Format("{0}{1}", LangLibrary.Language.GetText(LangKey.ID), keyParam.Data[0]);//宏ID:

                    }
                    break;
                //宏一阶
                case FunctionIndex.MacroType2:
                    // Macro types 2 to 4 differ only in the bracketed Description suffix; all
                    // three show keyParam.Name as Context.
                    Description = Language.GetText(LangKey.Macro) + "(" + LangLibrary.Language.GetText(LangKey.ShortMacro) + ")";//宏（一阶）
                    Context = keyParam.Name;
                    break;
                //宏二阶
                case FunctionIndex.MacroType3:
                    Description = Language.GetText(LangKey.Macro) + "(" + LangLibrary.Language.GetText(LangKey.SecondMacro) + ")";//宏（二阶）
                    Context = keyParam.Name;
                    break;
                //宏快捷键
                case FunctionIndex.MacroType4:
                    Description = Language.GetText(LangKey.Macro)  + "(" + LangLibrary.Language.GetText(LangKey.ShortcutMacro) + ")";//宏（快捷键）
                    Context = keyParam.Name;
                    break;
                //灵敏度up
                case FunctionIndex.DpiStageUp:
                case FunctionIndex.DpiStageDown:
                case FunctionIndex.DpiStageN:
                case FunctionIndex.DpiStageCycleUp:
                case FunctionIndex.DpiStageCycleDown:
                    // All five DPI stage functions share the DPIStage Description and set no
                    // Context, so the label shows an empty Context after SetKeyLabelParam.
                    Description = LangLibrary.Language.GetText(LangKey.DPIStage);//灵敏度
                    break;
                //灵敏度up按下时下一档-default
                case FunctionIndex.DpiOTF1:
                case FunctionIndex.DpiOTF2:
                    // Both on-the-fly DPI functions set only Description.
                    Description = LangLibrary.Language.GetText(LangKey.Dpi);//DPI
                    break;
                //配置方案up
                case FunctionIndex.ProfileUp:
                    Description = LangLibrary.Language.GetText(LangKey.Group);
                    Context = LangLibrary.Language.GetText(LangKey.GroupUp);
                    break;
                //配置方案Down
                case FunctionIndex.ProfileDown:
                    Description = LangLibrary.Language.GetText(LangKey.Group);
                    Context = LangLibrary.Language.GetText(LangKey.GroupDown);
                    break;
                //配置方案n
                case FunctionIndex.ProfileN:
                    Description = LangLibrary.Language.GetText(LangKey.Group);
                    // The profile's Name is wrapped in double quotes after the GoToGroup text;
                    // because the left operand is already a string, adding the char '"' yields
                    // text rather than a number.
                    Context = LangLibrary.Language.GetText(LangKey.GoToGroup) + '"' + keyParam.Name + '"';
                    break;
                //配置方案循环上调
                case FunctionIndex.ProfileCycleUp:
                    Description = LangLibrary.Language.GetText(LangKey.Group);
                    Context = LangLibrary.Language.GetText(LangKey.LoopUp);
                    break;
                //配置方案循环下降
                case FunctionIndex.ProfileCycleDown:
                    Description = LangLibrary.Language.GetText(LangKey.Group);

                    Context = LangLibrary.Language.GetText(LangKey.LoopDown);
                    break;

                //亮度加
                case FunctionIndex.BrightnessUp:
                    {
                        Context = Description = Language.GetText(LangKey.BrightnessUp);
                        break;
                    }
                //亮度加按下时更改下一档
                case FunctionIndex.BrightnessStageUp:
                    {
                        // The stage variant shares the BrightnessUp text, so BrightnessUp and
                        // BrightnessStageUp produce identical labels; the same holds for the two
                        // Down variants below.
                        Context = Description = Language.GetText(LangKey.BrightnessUp);
                        break;
                    }
                //亮度加按下时循环上调
                case FunctionIndex.BrightnessCycleUp:
                    {
                        Context = Description = Language.GetText(LangKey.BrightnessLoopUp);
                        break;
                    }
                //亮度减
                case FunctionIndex.BrightnessDown:
                    {
                        Context = Description = Language.GetText(LangKey.BrightnessDown);
                        break;
                    }
                //亮度减按下时下一档
                case FunctionIndex.BrightnessStageDown:
                    {
                        Context = Description = Language.GetText(LangKey.BrightnessDown);
                        break;
                    }
                //亮度减按下时循环下调
                case FunctionIndex.BrightnessCycleDown:
                    {
                        Context = Description = Language.GetText(LangKey.BrightnessLoopDown);
                        break;
                    }

                //灯光(Up Dowm)
                case FunctionIndex.LightingMode:
                    Description = Language.GetText(LangKey.Light);//灯光
                    // Only Data[0] = 0 gives a Context (LightOnoff); any other value leaves
                    // Context as it was.
                    if (keyParam.Data[0] == 0x00)
                        Context = LangLibrary.Language.GetText(LangKey.LightOnoff);//灯光开/关
                    break;
                //功能类按键
                case FunctionIndex.Controller:
                    // Uses a fixed English string rather than a Language lookup, and sets no
                    // Context.
                    Description = "Controller";
                    break;
                //数位板
                case FunctionIndex.Digitizer:
                    Description = Language.GetText(LangKey.Tablet);//数位板
                    Context = LangLibrary.Language.GetText(LangKey.Tablet);
                    break;
                //打开程序
                case FunctionIndex.Program:
                    Description = Language.GetText(LangKey.Menu_OpenApp);//打开程序;
                    Context = keyParam.Name;
                    break;
                //打开网站
                case FunctionIndex.Website:
                    Description = Language.GetText(LangKey.Menu_OpenWebsite);//打开网站
                    // Program and Text show keyParam.Name as Context, while Website shows
                    // keyParam.Context.
                    Context = keyParam.Context;
                    break;
                //文本
                case FunctionIndex.Text:
                    Description = LangLibrary.Language.GetText(LangKey.MacroType5);//文本
                    Context = keyParam.Name;
                    break;
                //快捷键按下时鼠标聚焦于某个窗口
                case FunctionIndex.Focus:
                    Description = LangLibrary.Language.GetText(LangKey.ShortCutKey);//快捷键
                    // Focus reuses the shortcut naming, passing FunctionId and all of Data to
                    // GetShortcutName.
                    Context = KeyButtonParamBase.GetShortcutName(keyParam.FunctionId, keyParam.Data);
                    break;
                //滚轮开关
                case FunctionIndex.DialRotation:
                    Description = Language.GetText(LangKey.KVMFuncs);//滚轮功能
                    // DialRotation and DialButton share the KVMFuncs Description and differ only
                    // in Context.
                    Context = Language.GetText(LangKey.KVMRotation);//滚轮开关
                    break;
                //滚轮按钮开关
                case FunctionIndex.DialButton:
                    Description = Language.GetText(LangKey.KVMFuncs);//滚轮功能
                    Context = Language.GetText(LangKey.KVMPressDial);
                    break;
                //蓝牙配对
                case FunctionIndex.BlueToothPair:
                    Description = Language.GetText(LangKey.BTPair);//蓝牙模式
                    // Data[0] is zero-based but shown one-based: Data[0] = 0 appends 1 to the
                    // BTPair text, and Data[0] = 2 appends 3.
                    Context = string.Format("{0}{1}", LangLibrary.Language.GetText(LangKey.BTPair), keyParam.Data[0] + 0x01);//蓝牙配对
                    break;
                //无线配对
                case FunctionIndex.WirelessPair:
                    // Only the values 0x00 and 0x01 are handled; any other value assigns neither
                    // field, so Description keeps its previous text.
                    if (keyParam.Data[0] == 0x00)
                    {
                        Description =
                        Language.GetText(LangKey.WirelessPair);//无线模式
                        Context = LangLibrary.Language.GetText(LangKey.WirelessPair);//无线配对
                    }
                    else if (keyParam.Data[0] == 0x01)
                    {
                        Description =
                        Language.GetText(LangKey.WirelessPower);
                        Context = LangLibrary.Language.GetText(LangKey.WirelessPower);//无线电源开关
                    }
                    break;
                //恢复默认设置
                case FunctionIndex.SettingReset:
                    Description = Language.GetText(LangKey.DefaultProfile);//恢复默认配置
                    Context = LangLibrary.Language.GetText(LangKey.DefaultProfile);
                    break;
                //切换win/mac模式
                case FunctionIndex.WinMacSwitch:
                    Description = Language.GetText(LangKey.WinAndMacMode);//切换win/mac模式
                    Context = LangLibrary.Language.GetText(LangKey.WinAndMacMode);
                    break;
                //电池电量显示监听
                case FunctionIndex.ShowBatteryLevel:
                    Description = LangLibrary.Language.GetText(LangKey.ShowBatteryLevel);//电池电量显示
                    Context = LangLibrary.Language.GetText(LangKey.ShowBatteryLevel);//"电池电量显示监听";
                    break;
                //win锁定开关
                case FunctionIndex.LockWin:
                    Description = Language.GetText(LangKey.WinLockOnoff);//win锁定开关
                    Context = LangLibrary.Language.GetText(LangKey.WinLockOnoff);//win键锁定开关;
                    break;
                //灯光功能
                case FunctionIndex.LightingSpeed:
                    Description = Language.GetText(LangKey.Light);//灯光
                    // Backlight text needs Data[0] = 0 together with Data[1] of 0 (LightBackOff)
                    // or 1 (LightBackOn); any other combination leaves Context unassigned.
                    if (keyParam.Data[0] == 0x00)
                    {
                        if (keyParam.Data[1] == 0x00)
                            Context = LangLibrary.Language.GetText(LangKey.LightBackOff);//背光关
                        else if (0x01 == keyParam.Data[1])
                            Context = LangLibrary.Language.GetText(LangKey.LightBackOn);//背光开
                    }
                    break;
                //灯光方向
                case FunctionIndex.LightingDirection:
                    Description = Language.GetText(LangKey.Light);//灯光
                    // Same byte rule as the LightingSpeed case: Data[0] must be 0, then Data[1] =
                    // 0 gives backward and Data[1] = 1 gives forward.
                    if (keyParam.Data[0] == 0x00)
                    {
                        if (keyParam.Data[1] == 0x00)
                            Context = LangLibrary.Language.GetText(LangKey.LightDirBackward);//灯光后退
                        else if (0x01 == keyParam.Data[1])
                            Context = LangLibrary.Language.GetText(LangKey.LightDirForward);
                    }
                    break;
                //灯光模式
                case FunctionIndex.LightingModeV2:
                    // Data[0] = 1 selects the Light Description, and every other value selects
                    // SixColor.
                    if (1 == keyParam.Data[0])
                        Description = Language.GetText(LangKey.Light);//灯光;
                    else
                        Description = Language.GetText(LangKey.SixColor);//灯光灯光6色灯;
                    // Data[1] and Data[2] are each read only as zero or non-zero, which gives four
                    // texts; for example, Data[1] = 0 and Data[2] = 5 selects LightingModeEffect.
                    if (keyParam.Data[1] == 0x00)
                    {
                        if (keyParam.Data[2] == 0x00)
                            Context = LangLibrary.Language.GetText(LangKey.LightingMode);//灯光模式
                        else
                            Context = LangLibrary.Language.GetText(LangKey.LightingModeEffect);//灯效
                    }
                    else
                    {
                        if (keyParam.Data[2] == 0x00)
                            Context = LangLibrary.Language.GetText(LangKey.LightingModeBrightness);//灯光模式亮度
                        else
                            Context = LangLibrary.Language.GetText(LangKey.LightingModeColor);//灯效颜色
                    }
                    break;
                //灯光亮度
                case FunctionIndex.BrightnessAdjust:
                    // Same Description rule as the LightingModeV2 case: 1 gives Light and anything
                    // else gives SixColor.
                    if (1 == keyParam.Data[0])
                        Description = Language.GetText(LangKey.Light);//灯光;
                    else
                        Description = Language.GetText(LangKey.SixColor);//灯光灯光6色灯;
                    // With Data[1] = 0, Data[2] picks BrightnessUp when it is 0 and BrightnessDown
                    // when it is non-zero; any non-zero Data[1] gives BrightnessCircular whatever
                    // Data[2] holds.
                    if (keyParam.Data[1] == 0x00)
                    {
                        if (keyParam.Data[2] == 0x00)
                            Context = LangLibrary.Language.GetText(LangKey.BrightnessUp);//亮度加
                        else
                            Context = LangLibrary.Language.GetText(LangKey.BrightnessDown);//亮度减
                    }
                    else
                    {
                        Context = LangLibrary.Language.GetText(LangKey.BrightnessCircular);//循环亮度
                    }
                    break;
                //光效颜色
                case FunctionIndex.LightingColorAdjustV2:
                    // A Data[0] of 1 or 0 only chooses the Description before the colour logic
                    // below. Values of 3 or more assign no Description but still reach that logic.
                    if (1 == keyParam.Data[0])
                        Description = Language.GetText(LangKey.Light);//灯光;
                    else if (0 == keyParam.Data[0])
                        Description = Language.GetText(LangKey.SixColor);//灯光灯光6色灯;
                    else if (2 == keyParam.Data[0])
                    {
                        //先切换后更改
                        if (keyParam.Data[2] == 0x00)//切换到静态模式
                            Context = LangLibrary.Language.GetText(LangKey.LightingModeStatic);//光效静态
                        else if (keyParam.Data[2] == 0x01)
                            Context = LangLibrary.Language.GetText(LangKey.LightingModeBreath);//光效呼吸
                        else if (keyParam.Data[2] == 0x02)
                            Context = LangLibrary.Language.GetText(LangKey.SwitchLightingModeGradient);//渐变模式切换
                        // This break leaves the whole outer switch, so for Data[0] = 2 the colour
                        // texts below are skipped and Description is not assigned. A Data[2] above
                        // 2 also leaves Context unassigned.
                        break;
                    }
                    // Data[1] = 0 steps through the colours: Data[2] = 0 shows the previous-colour
                    // text, and any other value shows the next-colour text.
                    if (keyParam.Data[1] == 0x00)
                    {
                        if (keyParam.Data[2] == 0x00)
                            Context = LangLibrary.Language.GetText(LangKey.PreLightingModeColor);//光效颜色前一个
                        else
                            Context = LangLibrary.Language.GetText(LangKey.NextLightingModeColor);//光效颜色下一个
                    }
                    else
                    {

                        // Among non-zero Data[1] values, only 0xFF selects the lock text; every
                        // other one, such as 0x01, shows LightingModeColorChange.
                        if (keyParam.Data[1] == 0xFF)
                            Context = LangLibrary.Language.GetText(LangKey.LightingModeColorLock);//光效颜色锁定或解除
                        else
                            Context = LangLibrary.Language.GetText(LangKey.LightingModeColorChange);//光效颜色循环改变
                    }
                    break;

                //HighPerformanceStatus
                case FunctionIndex.HighPerformanceStatus:
                    // From here on, most cases give Context and Description the same localized
                    // text.
                    Context = LangLibrary.Language.GetText(LangKey.HighPerformanceStatus);//高性能状态切换
                    Description = Context;
                    break;
                //SnapShot
                case FunctionIndex.SnapShot:
                    Context = LangLibrary.Language.GetText(LangKey.SnapShot);//轴体测试
                    Description = Context;
                    break;
                //ReportRateChange
                case FunctionIndex.ReportRateChange:
                    Context = LangLibrary.Language.GetText(LangKey.ReportRateChange);//回报率
                    Description = Context;
                    break;
                //SwitchLayout
                case FunctionIndex.SwitchLayout:
                    // A Data[2] of 0, 1 or 2 picks one of three layout-state texts; any other
                    // value assigns neither field.
                    if (keyParam.Data[2] == 0x00)
                    {
                        Context = LangLibrary.Language.GetText(LangKey.SwitchLayoutStateOne);//切换布局状态1
                        Description = Context;
                        break;
                    }
                    else if ((keyParam.Data[2] == 0x01))
                    {
                        Context = LangLibrary.Language.GetText(LangKey.SwitchLayoutStateTwo);//切换布局状态2
                        Description = Context;
                        break;
                    }
                    else if ((keyParam.Data[2] == 0x02))
                    {
                        Context = LangLibrary.Language.GetText(LangKey.SwitchLayoutStateThree);//切换布局状态3
                        Description = Context;
                        break;
                    }
                    break;
                //CheckRGB
                case FunctionIndex.CheckRGB:
                    Context = LangLibrary.Language.GetText(LangKey.FirmWareTest);//固件检测
                    Description = Context;
                    break;
                //StripMode
                case FunctionIndex.StripMode:
                    Context = LangLibrary.Language.GetText(LangKey.OpenLightRightAway);//打开发光条立马进入发光条模式
                    Description = Context;
                    break;
                //SwitchParam
                case FunctionIndex.SwitchParam:
                    // A Data[0] from 1 to 4 selects JumpUp, JumpDown, JumpLoopUp or JumpLoopDown;
                    // any other value shows UnknownKey in both fields.
                    if (keyParam.Data[0] == 0x01)
                    {
                        Context = LangLibrary.Language.GetText(LangKey.JumpUp);//按下后参数加
                        Description = Context;
                        break;
                    }
                    else if (keyParam.Data[0] == 0x02)
                    {
                        Context = LangLibrary.Language.GetText(LangKey.JumpDown);//按下后参数减
                        Description = Context;
                        break;
                    }
                    else if (keyParam.Data[0] == 0x03)
                    {
                        Context = LangLibrary.Language.GetText(LangKey.JumpLoopUp);//按下后参数循环加
                        Description = Context;
                        break;
                    }
                    else if (keyParam.Data[0] == 0x04)
                    {
                        Context = LangLibrary.Language.GetText(LangKey.JumpLoopDown);//按下后参数循环减
                        Description = Context;
                        break;
                    }
                    else
                    {
                        Context = Description = Language.GetText(LangKey.UnknownKey);//"Unknow Key";
                        break;
                    }
                //RFTest
                case FunctionIndex.RFTest:
                    Context = LangLibrary.Language.GetText(LangKey.RFTest);//RF测试
                    Description = Context;
                    break;
                //QuickScan
                case FunctionIndex.QuickScan:
                    Context = LangLibrary.Language.GetText(LangKey.QuickScan);//快速扫描
                    Description = Context;
                    break;
                //GameMode
                case FunctionIndex.GameMode:
                    Context = LangLibrary.Language.GetText(LangKey.GameMode);//游戏模式
                    Description = Context;
                    break;
                //电竞模式
                case FunctionIndex.GamingMode:
                    // GamingMode reuses the GameMode text, so the two functions show identical
                    // labels.
                    Context = LangLibrary.Language.GetText(LangKey.GameMode);//游戏模式
                    Description = Context;
                    break;

                //PollingRateSwitch
                case FunctionIndex.PollingRateSwitch:
                    // PollingRateSwitch shares the ReportRateChange text with the ReportRateChange
                    // case above.
                    Context = LangLibrary.Language.GetText(LangKey.ReportRateChange);//回报率切换
                    Description = Context;
                    break;

                //WhiteLedTest
                case FunctionIndex.WhiteLedTest:
                    // WhiteLedTest shows the LightingModeColorLock text that LightingColorAdjustV2
                    // also uses.
                    Context = LangLibrary.Language.GetText(LangKey.LightingModeColorLock);
                    Description = Context;
                    break;
                //TempLedStatic
                case FunctionIndex.TempLedStatic:
                    Context = LangLibrary.Language.GetText(LangKey.TempLedStatic);//临时灯光静态
                    Description = Context;
                    break;
                //TriggerTravelChange
                case FunctionIndex.TriggerTravelChange:
                    Context = LangLibrary.Language.GetText(LangKey.TriggerTravelChange);//触发行程切换
                    Description = Context;
                    break;
                //LightOnOff
                case FunctionIndex.LightOnOff:
                    Context = LangLibrary.Language.GetText(LangKey.LightOnOff);//灯光总开关
                    Description = Context;
                    break;
                //StaticColor
                case FunctionIndex.StaticColor:
                    Context = LangLibrary.Language.GetText(LangKey.StaticColor);//静态颜色设置
                    Description = Context;
                    break;

                case FunctionIndex.ShortWin:
                    // ShortWin shares the WinLockOnoff text with the LockWin case.
                    Context = LangLibrary.Language.GetText(LangKey.WinLockOnoff);//短Win锁定开关
                    Description = Context;
                    break;
                // Covers every FunctionIndex value without its own case, and any number outside
                // the enum, by giving both fields the UnknownKey text; MediaKeys and VendorKey use
                // DefaultKey for their own unknown values instead.
                default:
                    {
                        Description = LangLibrary.Language.GetText(LangKey.UnknownKey);//"Unknow Key";
                        Context = LangLibrary.Language.GetText(LangKey.UnknownKey);//"Unknow Key";
                        break;
                    }
            }
        }
    }
}
