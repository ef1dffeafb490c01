/*
 * Builds a canvas of key check boxes from the keyboard's key parameters. The user picks keys by
 * clicking, by dragging across them, or with the select-all and clear buttons, and the chosen key
 * ids are collected into SelectKeys as boxes are checked and unchecked, and again when the mouse
 * button is released on the canvas. The global
 * slider and the three apply buttons convert the page's travel values to device units, send them
 * through the keyboard object, save profiles, then rebuild the canvas. Keys whose device WorkMode
 * is 32, 1, 2 or 11 to 14 get a tag and a locked special style. PageTravelBase holds the bound
 * values, the selection and change notification.
 */
using BelteTor;
using LangLibrary;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace KeyboardDriver
{
    /// <summary>
    /// 行程、触发设置
    /// </summary>
    public partial class PageTravel : PageTravelBase
    {
        /// <summary>
        /// Set only when the device passed in is an HyOHIDKeyboard. While it is null the page
        /// builds no keys, leaves the slider ranges unset, and every device-writing handler does
        /// nothing.
        /// </summary>
        private HyOHIDKeyboard _keyboard=null;
        /// <summary>
        /// Runs the parameterless base constructor first, which creates SelectKeys, so the list
        /// exists before any handler can fire.
        /// </summary>
        public PageTravel(DeviceBase device)
        {
            InitializeComponent();
            CurrentDev = device;
            if (device is HyOHIDKeyboard)
            {
                _keyboard = device as HyOHIDKeyboard; 
            }
            else 
            {
                _keyboard = null;
            }
           
            // InitPage sets the slider ranges and starting values, and InitButtonInfo draws the
            // keys; both dereference _keyboard, so they run only inside this check.
            if (_keyboard != null)
            {
                InitPage();
                InitButtonInfo();
            }
        }

        /// <summary>
        /// 初始化键盘键的信息，主要用到每个按键本身的名称，位置和宽高。
        /// </summary>
        public void InitButtonInfo()
        {
            // Called again after every write to the device. The old boxes, their check marks and
            // their handlers are discarded and rebuilt from fresh parameters, so any selection
            // shown before is lost.
            cvsButtons.Children.Clear();
            //读入按键配置信息
            ObservableCollection<TravelLabelParam> kparams = _keyboard.KeyParamToKeyTravelLabelParam();
            for (int i = 0; i < kparams.Count; i++)
            {
                TravelCheckBox chkbox = new TravelCheckBox();
                // This is the normal key style; the scan below swaps in the special style when the
                // device reports a listed WorkMode for this key.
                chkbox.Style = (Style)FindResource("CheckBoxStyle_Key");
                chkbox.Margin = new Thickness(10, 0, 0, 0);
                //赋值
                chkbox.IsSingleTrigger = kparams[i].IsSingleTrigger;
                chkbox.KeyText = kparams[i].KeyText;
                chkbox.KeyTravelTrigger = kparams[i].KeyTravelTrigger;
                chkbox.KeyTravelRTTrigger = kparams[i].KeyTravelRTTrigger;
                chkbox.KeyTravelRTRelease = kparams[i].KeyTravelRTRelease;
                chkbox.Back = kparams[i].BackColor;
                chkbox.VerticalContentAlignment = VerticalAlignment.Center;
                chkbox.HorizontalContentAlignment = HorizontalAlignment.Center;
                chkbox.Checked += KeyCheckBox_Checked;
                chkbox.Unchecked += KeyCheckBox_Unchecked;
                chkbox.PreviewMouseMove += KeyCheckBox_PreviewMouseMove;
                // The parameter object is kept as DataContext so the selection handlers can read
                // KeyId back from the box.
                chkbox.DataContext = kparams[i];
                chkbox.Width = kparams[i].Width;
                chkbox.Height = kparams[i].Height;
                // Position and size come straight from the parameter, so the canvas layout is
                // whatever the keyboard object reports.
                chkbox.SetValue(Canvas.LeftProperty, kparams[i].Left);
                chkbox.SetValue(Canvas.TopProperty, kparams[i].Top);

                // 从设备参数中查询当前按键是否有特殊功能。有特殊功能则用另一个样式 
                // 如果有特殊功能 灰色不可点
                foreach (var k in _keyboard.HyKeyParams)
                {
                    // Only the low 16 bits of the label's KeyId, read as a short, are compared.
                    // The loop stops at the first matching entry with a listed mode; a match with
                    // any other WorkMode changes nothing and the scan goes on.
                    if (k.KeyId == (short)(kparams[i].KeyId & 0xFFFF))
                    {
                        // Each listed mode sets a short tag on both the parameter and the box, the
                        // special style and a semi-transparent blue background. It also sets
                        // IsEnabled false, which in WPF stops the box from taking mouse input, so
                        // it cannot be toggled by click or drag.
                        if (k.WorkMode == (byte)OHIDWorkModeParam.DKS)
                        {
                            kparams[i].KeyFuncText = "DKS";
                            chkbox.Style = (Style)FindResource("CheckBoxStyle_Key_Spec");
                            chkbox.KeyFunc = kparams[i].KeyFuncText;
                            chkbox.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0x80,85,147,255));
                            chkbox.IsEnabled = false;
                            break;
                        }
                        else if (k.WorkMode == (byte)OHIDWorkModeParam.MT)
                        {
                            kparams[i].KeyFuncText = "MT";
                            chkbox.Style = (Style)FindResource("CheckBoxStyle_Key_Spec");
                            chkbox.KeyFunc = kparams[i].KeyFuncText;
                            chkbox.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0x80, 85, 147, 255));
                            chkbox.IsEnabled = false;
                            break;
                        }
                        else if (k.WorkMode == (byte)OHIDWorkModeParam.TGL)
                        {
                            kparams[i].KeyFuncText = "TGL";
                            chkbox.Style = (Style)FindResource("CheckBoxStyle_Key_Spec");
                            chkbox.KeyFunc = kparams[i].KeyFuncText;
                            chkbox.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0x80, 85, 147, 255));
                            chkbox.IsEnabled = false;
                            break;
                        }
                        else if (k.WorkMode == (byte)OHIDWorkModeParam.STMode1
                                || k.WorkMode == (byte)OHIDWorkModeParam.STMode2
                                || k.WorkMode == (byte)OHIDWorkModeParam.STMode3
                                || k.WorkMode == (byte)OHIDWorkModeParam.STMode4)
                        {
                            kparams[i].KeyFuncText = "SOCD";
                            chkbox.Style = (Style)FindResource("CheckBoxStyle_Key_Spec");
                            chkbox.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0x80, 85, 147, 255));
                            chkbox.KeyFunc = kparams[i].KeyFuncText;
                            chkbox.IsEnabled = false;
                            break;
                        }
                    }
                }
                cvsButtons.Children.Add(chkbox);
            }

            // Only the English language id changes the three apply buttons' widths; other
            // languages keep their default widths.
            if(LangLibrary.Language.LangId == LanguageIndex.English)
            {
                btnSetGlobal.Width = 150;
                btnSetSingle.Width = 120;
                btnSetRt.Width = 120;
            }
        }


        /// <summary>
        /// Drag selection works here. While the left button is held, the first mouse move over a
        /// box flips its check state and turns off its hit testing, so further moves over the same
        /// box cannot flip it back; the canvas mouse-up handler turns hit testing on again.
        /// </summary>
        private void KeyCheckBox_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                CheckBox chkBox = sender as CheckBox;
                if (chkBox.IsChecked == true)
                {
                    chkBox.IsHitTestVisible = false;
                    chkBox.IsChecked = false;
                }
                else
                {
                    chkBox.IsHitTestVisible = false;
                    chkBox.IsChecked = true;
                }
            }
        }
        private void KeyCheckBox_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            SelectKeys.Remove((short)((sender as TravelCheckBox).DataContext as TravelLabelParam).KeyId);
        }
        private void KeyCheckBox_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            short keyId = (short)((sender as TravelCheckBox).DataContext as TravelLabelParam).KeyId;
            if (!SelectKeys.Contains(keyId))
                SelectKeys.Add(keyId);
        }


        /// <summary>
        /// 初始化滑块参数
        /// </summary>
        public void InitPage()
        {
            // Index 0 of TravelArray and RTTravel is used as each slider's minimum and index 1 as
            // its maximum; the step values set TickFrequency.
            if (_keyboard != null)
            {
                //步长和范围根据键盘读取到的来
                sldInit.Minimum = sldSingle.Minimum = sldGlobal.Minimum = _keyboard.TravelArray[0];
                sldInit.Maximum = sldSingle.Maximum = sldGlobal.Maximum = _keyboard.TravelArray[1];
                sldRelease.Minimum = sldIPress.Minimum = _keyboard.RTTravel[0];
                sldRelease.Maximum = sldIPress.Maximum = _keyboard.RTTravel[1];
                sldRelease.TickFrequency = sldIPress.TickFrequency = _keyboard.RTTravelStep;
                sldInit.TickFrequency = sldSingle.TickFrequency = sldGlobal.TickFrequency = _keyboard.TravelStep;
                //根据键盘各种值确定页面上显示的数值
                GlobalTravel = _keyboard.KeySensitivities.Dt_dB * 0.02;
                // GlobalTravel above is the device's Dt_dB times 0.02. The per-key and
                // rapid-trigger values start at 1 on every page load, not from the device.
                SingleTravel = InitTravel = RTRelease = RTPress = 1;

                //页面界面的滑块绑定到该页面的这四个的值
                sldSingle.DataContext = this;
                // The markup binds these sliders and text boxes to the page properties by path, so
                // each control is given the page as its binding source here.
                tbkSingleTravel.DataContext = this;
                sldGlobal.DataContext = this;
                tbkGlobalTravel.DataContext = this;
                sldInit.DataContext = this;
                sldIPress.DataContext = this;
                sldRelease.DataContext = this;
                tbkInit.DataContext = this;
                tbkRelease.DataContext = this;
                tbkPress.DataContext = this;
            }
        }

        /// <summary>
        /// 对键盘上的每一个按键判断是否点选,如果选中将选中的按键的值添加到集合SelectKeys中
        /// </summary>

        private void cvsButtons_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Rebuilds the selection from scratch on every left-button release over the canvas,
            // which covers the end of a drag; a clicked box toggles after this, and its Checked or
            // Unchecked handler adds or removes its id. Keys are added in canvas order, and
            // with no box checked the list ends empty.
            SelectKeys.Clear();
            // Every child is cast to TravelCheckBox, so the canvas must hold only these boxes.
            foreach (TravelCheckBox item in cvsButtons.Children)
            {
                // Undoes the hit-test lock set during a drag.
                item.IsHitTestVisible = true;
                if (item.IsChecked == true)
                {
                    TravelLabelParam label = item.DataContext as TravelLabelParam;
                    // KeyId is narrowed to short, the form the device save calls receive.
                    SelectKeys.Add((short)label.KeyId);
                }
            }
        }
        private void sldGlobal_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
        }
        /// <summary>
        /// 最大行程滑动条事件 保存全局触发到文件 设备
        /// </summary>
        private void sldGlobal_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The device is written only when the left button is released on the slider, not on
            // each value change during a drag.
            GlobalTravel = sldGlobal.Value;
            if (_keyboard != null)
            {
                // Converts to device units by dividing by 0.02 and rounding: 2.0 gives 100, and
                // InitPage reads back 100 × 0.02 = 2.0. A fraction of a unit is rounded, and a
                // quotient above 255 does not fit the byte.
                _keyboard.KeySensitivities.Dt_dB = (byte)Math.Round(GlobalTravel / 0.02);
                // The order is device write, then profile save, then a redraw so the key labels
                // show the new values.
                _keyboard.SetDeviceSensitivity();
                _keyboard.SaveProfiles();
                InitButtonInfo();
            }
        }

        private void btnSetSingle_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // An empty selection still reaches the device call, with two empty lists.
            if (_keyboard != null && SelectKeys != null)
            {
                List<byte> list = new List<byte>();
                for (int i = 0; i < SelectKeys.Count; i++)
                {
                    // Every selected key gets the same value, SingleTravel / 0.02 rounded to a
                    // byte, so the list runs parallel to SelectKeys; with SingleTravel 1 each
                    // entry is 50.
                    list.Add((byte)Math.Round(SingleTravel / 0.02));
                }
                _keyboard.SaveSingleKeyTriggerParam(SelectKeys, list, false);
                _keyboard.SaveProfiles();
                InitButtonInfo();
                // The rebuilt canvas has no checked boxes, so the list is cleared to match.
                SelectKeys.Clear();
            }
        }

        private void btnSetRt_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_keyboard != null && SelectKeys != null)
            {
                List<int> list = new List<int>();
                for (int i = 0; i < SelectKeys.Count; i++)
                {
                    // Each key's value packs three bytes. Bits 0-7 hold the start travel from
                    // InitTravel in 0.02 units; bits 8-15 hold the press distance and bits 16-23
                    // the release distance, both in 0.01 units. With all three at 1: 50 | 100 << 8
                    // | 100 << 16 = 50 + 25600 + 6553600 = 6579250.
                    byte travel = (byte)Math.Round(InitTravel / 0.02);
                    byte press = (byte)Math.Round(RTPress / 0.01);
                    byte release = (byte)Math.Round(RTRelease / 0.01);
                    list.Add(travel | (press<<8) | (release<<16));
                }
                // One packed value per key id, in the same order as SelectKeys.
                _keyboard.SaveRTTrigger(SelectKeys, list, false);
                _keyboard.SaveProfiles();
                InitButtonInfo();
                SelectKeys.Clear();

            }
        }
        private void btnSelectAll_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Checks every box, including disabled special-mode ones, and lists their ids
            // directly, because boxes that are checked already raise no Checked event.
            SelectKeys.Clear();
            foreach (TravelCheckBox item in cvsButtons.Children)
            {
                TravelLabelParam label = item.DataContext as TravelLabelParam;
                SelectKeys.Add((short)label.KeyId);
                item.IsChecked = true;
            }
        }

        private void btnCancelSelect_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            foreach (TravelCheckBox item in cvsButtons.Children)
            {
                // Unchecks only boxes whose id appears in SelectKeys, comparing each box against
                // each selected key.
                foreach (var key in SelectKeys.ToArray())
                {
                    TravelLabelParam label = item.DataContext as TravelLabelParam;
                    if (key == label.KeyId)
                    {
                        item.IsChecked = false;
                    }
                }
            }
            SelectKeys.Clear();
        }

        private void btnSetGlobal_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_keyboard != null && SelectKeys != null)
            {
                List<int> list = new List<int>();
                for (int i = 0; i < SelectKeys.Count; i++)
                {
                    byte travel = (byte)Math.Round(SingleTravel / 0.02);
                    byte press = (byte)Math.Round(RTPress / 0.01);
                    byte release = (byte)Math.Round(RTRelease / 0.01);
                    list.Add(travel | (press << 8) | (release << 16));
                }
                // Only the key ids are passed here, followed by the same save, redraw and clear
                // sequence as the other apply buttons.
                _keyboard.SaveKeysGlobalTrigger(SelectKeys);
                _keyboard.SaveProfiles();
                InitButtonInfo();
                SelectKeys.Clear();
            }
        }

        private void btnSave_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Saves profiles on Global.CurrentDevice rather than through _keyboard, so it runs
            // even when this page holds no keyboard.
            Global.CurrentDevice.SaveProfiles();
        }
    }

    /// <summary>
    /// Base page holding the values the XAML binds to, the selection list and property-change
    /// notification; PageTravel fills it and reads from it.
    /// </summary>
    public class PageTravelBase : Page, INotifyPropertyChanged
    {
        // Define the delegate
        public delegate void SaveAdvanceFunction(HyKeyParam hyKeyParam);

        // Define the event
        public static SaveAdvanceFunction SaveAdvance;
        // Define the event
        public static SaveAdvanceFunction DeleteAdvance;
        /// <summary>
        /// The device the page was built for, set on either constructor path.
        /// </summary>
        public DeviceBase CurrentDev;

        public PageTravelBase(DeviceBase device)
        {
            CurrentDev = device;

            SelectKeys = new List<short>();
        }
        /// <summary>
        /// PageTravel reaches this constructor implicitly, so SelectKeys is created here too.
        /// </summary>
        public PageTravelBase()
        {
            SelectKeys = new List<short>();
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// An empty name, the default, tells WPF bindings that every property on the page may have
        /// changed.
        /// </summary>
        public void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Generic setter for backing fields; the compiler fills in the calling property's name.
        /// Without setIfDiff it always assigns and notifies.
        /// </summary>
        protected void SetValue<T>(ref T field, T value, bool setIfDiff = false, [CallerMemberName] string propertyName = "")
        {
            if (setIfDiff)
            {
                // If the field is null, Equals is skipped and the value is assigned only when it
                // is not null; otherwise it is assigned when Equals reports a difference. For
                // example, a null field and a null value give no assignment and no event.
                if (!field?.Equals(value) ?? value != null)//为了判空
                {
                    field = value;
                    NotifyPropertyChanged(propertyName); //注意自己加入的参数是不加的
                }
            }
            else
            {
                field = value;
                NotifyPropertyChanged(propertyName); //注意自己加入的参数是不加的
            }
        }
        #region 三个滑动部分
        private double _globalTravel;
        public double GlobalTravel
        {
            get { return _globalTravel; }
            set
            {
                // Setting the same value again raises nothing; the other four values follow the
                // same pattern, with an exact double comparison.
                if (value != _globalTravel)
                {
                    _globalTravel = value;
                    NotifyPropertyChanged("GlobalTravel");
                }
            }
        }
        private double _singleTravel;
        public double SingleTravel
        {
            get { return _singleTravel; }
            set
            {
                if (value != _singleTravel)
                {
                    _singleTravel = value;
                    NotifyPropertyChanged("SingleTravel");
                }
            }
        }

        private double _initTravel;
        public double InitTravel
        {
            get { return _initTravel; }
            set
            {
                if (value != _initTravel)
                {
                    _initTravel = value;
                    NotifyPropertyChanged("InitTravel");
                }
            }
        }

        private double _rtPress;
        public double RTPress
        {
            get { return _rtPress; }
            set
            {
                if (value != _rtPress)
                {
                    _rtPress = value;
                    NotifyPropertyChanged("RTPress");
                }
            }
        }

        private double _rtRelease;
        public double RTRelease
        {
            get { return _rtRelease; }
            set
            {
                if (value != _rtRelease)
                {
                    _rtRelease = value;
                    NotifyPropertyChanged("RTRelease");
                }
            }
        }
        #endregion
        /// <summary>
        /// Key ids chosen on the canvas, as shorts. The mouse-up and select-all handlers fill it,
        /// and every apply button clears it.
        /// </summary>
        public List<short> SelectKeys;
        #region 触发设置界面功能
        // Define the delegate
        public delegate void DeleteAdvanceFunction(HyKeyParam hyKeyParam);
        // Define the delegate
        public delegate void CheckAdvanceButton(HyKeyParam hyKeyParam);
        // Define the event
        public static CheckAdvanceButton CheckAdvanceBtn;
        #endregion
    }
}
