/*
 * Drives a keyboard's lighting settings. The constructor builds a colour picker, then reads the
 * current profile's LED parameters to create one radio button per backlight effect, fill the
 * brightness and speed bars and tick a direction. The minus and plus buttons step brightness or
 * speed within 0 to 4 and send the new level to the device, and the bars are repainted only when
 * the send succeeds. The effect and direction radio buttons send their Tag values. Choosing an
 * effect sets CurrentEffectId, which enables or disables the colour panel. Picker colours replace
 * the first entry of CurrentColorList and are packed back into the profile as R, G, B bytes.
 */
using BelteTor;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace KeyboardDriver
{
    /// <summary>
    /// PageLed.xaml 的交互逻辑
    /// </summary>
    public partial class PageLed : Page, INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// Every command path casts this to HyOHIDKeyboard and does nothing when the cast fails.
        /// </summary>
        private DeviceBase _device;
        private MainWindow _mainWindow;
        /// <summary>
        /// Holds the brightness level 0 to 4, matching the Tag values of the five brightness
        /// Borders.
        /// </summary>
        private int _brightness;
        private int _speed;
        /// <summary>
        /// Holds the direction value from the RadioButton Tags: 0 for right, 2 for left.
        /// </summary>
        private int _flag;
        /// <summary>
        /// Stays false while InitButtonInfo sets up controls, so ticking a direction during loading
        /// does not send a command; it is set true once loading ends.
        /// </summary>
        private bool _isManual = false;
        /// <summary>
        /// The first PickColorChanged call only sets this to true and saves nothing to the device;
        /// every later call saves.
        /// </summary>
        private bool _isColorManual = false;
        private PageColorPicker _pageColorPicker;
        private Color _color;

        /// <summary>
        /// Colours of the region-1 LED parameter from the current profile. PickColorChanged,
        /// PickColorConfirm and RefreshPickColor all index entry 0, so they rely on the list
        /// holding at least one colour.
        /// </summary>
        public ObservableCollection<Color> CurrentColorList;
        private byte _cuEffectId = 0;
        /// <summary>
        /// 当前选中的灯效
        /// </summary>
        public byte CurrentEffectId
        {
            get {
                return _cuEffectId;
            }
            set {
                // The panel refreshes only when the id actually changes; because the field starts
                // at 0, a first selection of effect 0 triggers no refresh.
                if (value != _cuEffectId)
                {
                    _cuEffectId = value;
                    RefreshPickColor();
                }
            }
        }

        /// <summary>
        /// 当前选中的颜色项
        /// </summary>
        public Color PickColor
        {
            get { return _color; }
            // SetValue is called without setIfDiff, so PropertyChanged fires on every assignment,
            // even when the colour is the same.
            set { this.SetValue<Color>(ref _color, value); }
        }
        #endregion

        public PageLed(DeviceBase device, MainWindow mainWnd)
        {
            // InitColorPicker must run before InitButtonInfo, because selecting the active effect
            // there calls RefreshPickColor, which uses _pageColorPicker. At this point PickColor
            // still holds the default Color.
            InitializeComponent();
            _device = device;
            _mainWindow = mainWnd;
            InitColorPicker();
            InitButtonInfo();        
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// With setIfDiff false the field is always assigned and a notification always sent; with
        /// true, Equals decides, and null is compared by reference first so it never throws.
        /// </summary>
        protected void SetValue<T>(ref T field, T value, bool setIfDiff = false, [CallerMemberName] string propertyName = "")
        {
            if (setIfDiff)
            {
                if ((field != null && !field.Equals(value)) || (field == null && value != null))
                {
                    field = value;
                    NotifyPropertyChanged(propertyName);
                }
            }
            else
            {
                field = value;
                NotifyPropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// 初始化按键信息
        /// </summary>
        public void InitButtonInfo()
        {
            // Clearing the canvas first stops the key buttons from being duplicated when this runs
            // again.
            cvsButtons.Children.Clear();

            HyOHIDKeyboard kb = _device as HyOHIDKeyboard;
            if (kb != null)
            {
                _isManual = false;
                // With one region or none, the side-effect column is collapsed to zero width.
                if (kb.RegionList.Count <= 1)
                {
                    gdRegion.ColumnDefinitions[2].Width = new GridLength(0);
                }

                CurrentColorList = new ObservableCollection<Color>();
                foreach (ProfileLedParam profile in kb.CurrentProfile.LedParams)
                {
                    // If several parameters have region 1, the last one wins. PickColor is rebuilt
                    // with FromRgb, so the first colour is always shown fully opaque.
                    if (profile.RegionId == 1)
                    {
                        CurrentColorList = ColorByteToCollection(profile.ColorList);
                        PickColor = Color.FromRgb(CurrentColorList[0].R, CurrentColorList[0].G, CurrentColorList[0].B);
                        bdPickColor.Background = new SolidColorBrush(PickColor);
                    }
                }

                //初始化背光灯效的按钮
                foreach (HyLedRegion region in kb.RegionList)
                {
                    // Only region 0's effects become backlight buttons; each button's Tag carries
                    // its effect id for MainRadioButton_Checked.
                    if (region.ID == 0)
                    {
                        foreach (byte key in region.EffectList)
                        {
                            KeyRadioButtonText eff = new KeyRadioButtonText();
                            eff.Style = (Style)FindResource("RadioButtonStyle_Key_Led");
                            eff.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                            eff.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                            eff.FontSize = 12;
                            eff.Width = 58;
                            eff.Height = 58;
                            eff.Tag = key;
                            //将当前灯效下出现的按键以选中显示
                            if (kb.ObscProfiles[kb.sel_profile_id].LedParams[0].ActiveEffect == key)
                            {
                                // Assigning CurrentEffectId here also enables or disables the
                                // colour panel for the active effect.
                                eff.IsChecked = true;
                                CurrentEffectId = key;
                            }
                            // The handler is attached after IsChecked is set, so the initial
                            // selection does not send SetLedEffect to the device.
                            eff.Checked += MainRadioButton_Checked;
                            eff.Context = LangLibrary.Language.GetText(region.GetHyOHIDLanguageId((byte)key));
                            wpContentBacklit.Children.Add(eff);
                        }
                    }
                }

                // Brightness, speed and direction come from the selected profile in ObscProfiles,
                // whereas the colours above came from CurrentProfile.
                foreach (ProfileLedParam profile in kb.ObscProfiles[kb.sel_profile_id].LedParams)
                {
                    if (profile.RegionId == 1)
                    {
                        _brightness = profile.Brightness;
                        _speed = profile.Speed;
                        _flag = profile.Flag;
                        RefreshSpeed(profile.Speed);
                        RefreshBrightness(profile.Brightness);
                        // RefreshDire ticks a radio button, which fires cbkDire_Checked, but
                        // _isManual is still false, so nothing is sent.
                        RefreshDire(profile.Flag);
                    }
                }
                _isManual = true;
            }

            // This instance is used only for its LedSideEffect list below.
            CurrentDevice dc = new CurrentDevice();
            foreach (KeyButtonInformation kbi in Global.CurrentDevice.KeyButtonInformations)
            {
                // The key buttons are disabled and only show the layout, placed and sized from the
                // KeyButtonInformation entries.
                KeyRadioButtonText rbt = new KeyRadioButtonText();
                rbt.Style = (Style)FindResource("RadioButtonStyle_Key_Led");
                cvsButtons.Children.Add(rbt);
                rbt.SetValue(Canvas.LeftProperty, kbi.Left);
                rbt.SetValue(Canvas.TopProperty, kbi.Top);
                rbt.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                rbt.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                rbt.FontSize = 10;
                rbt.Width = kbi.Width;
                rbt.Height = kbi.Height;
                rbt.IsEnabled = false;
                rbt.Margin = new Thickness(10, 0, 0, 0);
                rbt.Context = kbi.KeyText;
            }

            foreach (KeyValuePair<byte, string> eft in dc.LedSideEffect)
            {
                // Side-effect buttons get no Tag and no Checked handler, so choosing one sends
                // nothing.
                KeyRadioButtonText eff = new KeyRadioButtonText();
                eff.Style = (Style)FindResource("RadioButtonStyle_Key");
                eff.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                eff.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                eff.FontSize = 12;
                eff.Width = 58;
                eff.Height = 58;
                eff.Content = eft.Value;
                wpContentSide.Children.Add(eff);
            }

            //防止英文繁体模糊
            if (LangLibrary.Language.LangId == LangLibrary.LanguageIndex.EN_US)
            {
                // English labels get a fixed width of 80.
                lbBrigtness.Width = 80;
                lbDirect.Width = 80;
                lbSpeed.Width = 80;
            }
        }

        /// <summary>
        /// 将裸数据转换为Color类表数据
        /// </summary>
        private ObservableCollection<Color> ColorByteToCollection(List<byte> _colorList)
        {
            // Groups the bytes into R, G, B triples, and one or two trailing bytes are dropped.
            // For example, 7 bytes give two colours, from bytes 0 to 2 and 3 to 5, and byte 6 is
            // ignored.
            ObservableCollection<Color> listColor = new ObservableCollection<Color>();

            int n = 0;
            foreach (byte b in _colorList)
            {
                if (n % 3 == 0 && _colorList.Count - n >= 3)
                {
                    Color c = Color.FromRgb(_colorList[n], _colorList[n + 1], _colorList[n + 2]);
                    listColor.Add(c);
                }
                n++;
            }

            return listColor;
        }

        /// <summary>
        /// 初始化取色面板的信息
        /// </summary>
        public void InitColorPicker()
        {
            bdPickColor.Background = new SolidColorBrush(PickColor);

            // The picker reports live changes through PickColorChanged and confirmations through
            // PickColorConfirm, and it is shown inside the Frame.
            _pageColorPicker = new PageColorPicker(_mainWindow, PickColor, PickColorChanged, PickColorConfirm);
            frameColorPicker.Navigate(_pageColorPicker);
        }

        /// <summary>
        /// 明亮度减少
        /// </summary>
        private void btnLightnessDel_Click(object sender, RoutedEventArgs e)
        {
            if (_device != null)
            {
                HyOHIDKeyboard hk = _device as HyOHIDKeyboard;
                if (hk != null)
                {
                    // At level 0 nothing is sent; otherwise the level drops by one, clamped at 0,
                    // before the device call.
                    if (_brightness != 0)
                    {
                        _brightness = (_brightness - 1) > 0 ? (int)(_brightness - 1) : 0;
                        // The bars are repainted only when the device reports success.
                        if (hk.SetLedBrightness(0, 1, (byte)_brightness))
                        {
                            RefreshBrightness(_brightness);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 明亮度增加
        /// </summary>
        private void IncreaseBtn_Click(object sender, RoutedEventArgs e)
        {
            if (_device != null)
            {
                HyOHIDKeyboard hk = _device as HyOHIDKeyboard;
                if (hk != null)
                {
                    // At level 4 nothing is sent; for example, 3 becomes 4, and the clamp keeps
                    // the level from going past 4.
                    if (_brightness != 4)
                    {
                        _brightness = (_brightness + 1) >= 4 ? 4 : (int)(_brightness + 1);
                        if (hk.SetLedBrightness(0, 1, (byte)_brightness))
                        {
                            RefreshBrightness(_brightness);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 速度减少
        /// </summary>
        private void btnSpeedDel_Click(object sender, RoutedEventArgs e)
        {
            if (_device != null)
            {
                HyOHIDKeyboard hk = _device as HyOHIDKeyboard;
                if (hk != null)
                {
                    // Works like the brightness handlers: at 0 nothing is sent, and the bars
                    // repaint only on success.
                    if (_speed != 0)
                    {
                        _speed = (_speed - 1) > 0 ? (int)(_speed - 1) : 0;
                        if (hk.SetLedSpeed(0, 1, (byte)_speed))
                        {
                            RefreshSpeed(_speed);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 速度增加
        /// </summary>
        private void btnSpeedInc_Click(object sender, RoutedEventArgs e)
        {
            if (_device != null)
            {
                HyOHIDKeyboard hk = _device as HyOHIDKeyboard;
                if (hk != null)
                {
                    // At level 4 nothing is sent; 3 becomes 4, and the bars repaint only on
                    // success.
                    if (_speed != 4)
                    {
                        _speed = (_speed + 1) >= 4 ? 4 : (int)(_speed + 1);
                        if (hk.SetLedSpeed(0, 1, (byte)_speed))
                        {
                            RefreshSpeed(_speed);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 刷新速度按钮区
        /// </summary>
        public void RefreshSpeed(int value)
        {
            // Lights every Border whose Tag is at most the value and greys the rest. For example,
            // a value of 2 lights Tags 0, 1 and 2 of the five, and a value below 0 lights none.
            // The label and buttons fail the type check and are left alone.
            foreach (object o in spSpeed.Children)
            {
                if (o is System.Windows.Controls.Border)
                {
                    System.Windows.Controls.Border bd = (System.Windows.Controls.Border)o;
                    if (int.Parse(bd.Tag.ToString()) <= value)
                    {
                        bd.Background = new SolidColorBrush(Color.FromRgb(85, 147, 255));
                    }
                    else
                    {
                        bd.Background = new SolidColorBrush(Color.FromRgb(187, 187, 187));
                    }
                }
            }
        }

        /// <summary>
        /// 刷新亮度按钮区
        /// </summary>
        public void RefreshBrightness(int value)
        {
            // Uses the same Tag rule as RefreshSpeed, applied to the brightness bars.
            foreach (object o in spBrightness.Children)
            {
                if (o is System.Windows.Controls.Border)
                {
                    System.Windows.Controls.Border bd = (System.Windows.Controls.Border)o;
                    if (int.Parse(bd.Tag.ToString()) <= value)
                    {
                        bd.Background = new SolidColorBrush(Color.FromRgb(85, 147, 255));
                    }
                    else
                    {
                        bd.Background = new SolidColorBrush(Color.FromRgb(187, 187, 187));
                    }
                }
            }
        }

        /// <summary>
        /// 刷新方向
        /// </summary>
        public void RefreshDire(int flag)
        {
            // Any flag other than 0 or 2 unchecks both buttons.
            cbkRight.IsChecked = (flag == 0);
            cbkLeft.IsChecked = (flag == 2);
        }

        private void cbkDire_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            if (rb != null)
            {
                // Ticks made while loading are ignored. The flag comes from the button's Tag and
                // is sent without checking the result.
                if (_isManual)
                {
                    HyOHIDKeyboard hk = _device as HyOHIDKeyboard;
                    if (hk != null)
                    {
                        int flag = int.Parse(rb.Tag.ToString());
                        _flag = flag;
                        hk.SetLedFlag(0, 1, (byte)_flag);
                    }
                }
            }
        }

        /// <summary>
        /// 主颜色颜色点击的事件
        /// </summary>
        private void MainRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            KeyRadioButtonText rd = sender as KeyRadioButtonText;
            if (rd != null)
            {
                // The effect id is parsed from the Tag. It is sent for region 1 together with the
                // flag, speed and colour list of the selected profile's first LED parameter, and
                // CurrentEffectId changes only when the device accepts it.
                byte effectId = byte.Parse(rd.Tag.ToString());
                HyOHIDKeyboard hyKeyboard = _device as HyOHIDKeyboard;
                if (hyKeyboard != null)
                {
                    bool suc = hyKeyboard.SetLedEffect(0x01, effectId, hyKeyboard.ObscProfiles[hyKeyboard.sel_profile_id].LedParams[0].Flag, hyKeyboard.ObscProfiles[hyKeyboard.sel_profile_id].LedParams[0].Speed, hyKeyboard.ObscProfiles[hyKeyboard.sel_profile_id].LedParams[0].ColorList);
                    if (suc)
                    {
                        CurrentEffectId = effectId;
                    }
                }
            }
        }

        /// <summary>
        /// 取色面板发生变化后改变键盘灯效
        /// </summary>
        private void PickColorChanged(Color color)
        {
            if (_isColorManual)
            {
                PickColor = color;
                bdPickColor.Background = new SolidColorBrush(color);
                // Only entry 0 is replaced; the whole list is then packed into bytes and sent.
                CurrentColorList[0] = color;
                SaveColorToDevice(CurrentColorList);
            }
            else
            {
                // The first callback is swallowed and neither recolours the swatch nor writes to
                // the device.
                _isColorManual = true;
            }
        }

        /// <summary>
        /// 取色面板颜色点击确定之后
        /// </summary>
        private void PickColorConfirm(Color color)
        {
            // Updates the swatch and the list only; nothing is sent to the device here.
            PickColor = color;
            bdPickColor.Background = new SolidColorBrush(color);
            CurrentColorList[0] = color;
        }

        /// <summary>
        /// 当前灯效改变后，根据灯效刷新取色面板
        /// </summary>
        private void RefreshPickColor()
        {
            //有这个效果的才可选要选择颜色的设置
            if (CurrentEffectId == 9 ||
                CurrentEffectId == 15 ||
                CurrentEffectId == 11 ||
                CurrentEffectId == 16 ||
                CurrentEffectId == 21 ||
                CurrentEffectId == 17 ||
                CurrentEffectId == 10 ||
                CurrentEffectId == 18 ||
                CurrentEffectId == 19)
            {
                // The panel is enabled only for the effect ids listed above. It shows
                // CurrentColorList[0] in the swatch and pushes that colour into the picker.
                bdColorPicker.IsEnabled = true;
                bdPickColor.Background = new SolidColorBrush(CurrentColorList[0]);
                _pageColorPicker.SetColor(CurrentColorList[0]);
            }
            else
            {
                // For other effects the panel is disabled, and the stored colours stay unchanged.
                bdColorPicker.IsEnabled = false;
            }
        }

        /// <summary>
        /// Performs the reverse of ColorByteToCollection. It rewrites the first LED parameter's
        /// ColorList as flat R, G, B bytes, so two colours become six bytes, then resends that
        /// parameter's region, effect, flag and speed with setCmd passed through. It returns the
        /// device result, or false when the device is not a keyboard.
        /// </summary>
        private bool SaveColorToDevice(ObservableCollection<Color> listColor, bool setCmd = true)
        {
            bool ret = false;

            HyOHIDDevice hyKeyboard = _device as HyOHIDKeyboard;
            if (hyKeyboard != null)
            {
                ProfileLedParam profile = hyKeyboard.CurrentProfile.LedParams[0];
                if (hyKeyboard != null && profile != null)
                {
                    profile.ColorList.Clear();
                    foreach (Color c in listColor)
                    {
                        profile.ColorList.Add(c.R);
                        profile.ColorList.Add(c.G);
                        profile.ColorList.Add(c.B);
                    }

                    ret = hyKeyboard.SetLedEffect(profile.RegionId, profile.ActiveEffect, profile.Flag, profile.Speed, profile.ColorList, setCmd);
                }
            }

            return ret;
        }
    }
}
