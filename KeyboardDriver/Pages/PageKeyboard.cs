/*
 * Lets the user remap the keys of a keyboard device, one layer at a time. Layer buttons set
 * _isFnLayer and rebuild the page through InitPage, which lists the function tabs and draws the
 * device's current key layout. Choosing a tab sets _funcIndex and fills the panel of bindable
 * codes through WpContentBinding. Binding needs two clicks in order: first a key on the layout,
 * which KeyBtn_Checked records in KeySelectBtnInfor and _keyBtnText, then a code, which
 * KeyBindingButton_Checked encodes by tab into FunctionId and Data and writes with
 * SetKeyButtonFunction. The reset buttons rebuild keys from the device's default profiles, and the
 * key layout is only drawn when the device is an HyOHIDKeyboard.
 */
using BelteTor;
using LangLibrary;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Media = System.Windows.Media;

namespace KeyboardDriver.Pages
{
    public partial class PageKeyboard : PageProduct
    {
        /// <summary>
        /// Source of MacroInfos, which fills the macro tab; when it is null that tab stays empty.
        /// </summary>
        private MainWindow _mainWnd;
        /// <summary>
        /// Device whose keys are shown and written; the layout, binding and reset code casts it to
        /// HyOHIDKeyboard.
        /// </summary>
        private DeviceBase _device;

        /// <summary>
        /// Index of the checked function tab, 0 to 5, as set through WpContentBinding;
        /// KeyBindingButton_Checked picks its encoding from it, so it must match the panel the
        /// clicked code came from.
        /// </summary>
        private int _funcIndex = 0;
        /// <summary>
        /// 是否是Fn层
        /// </summary>
        private bool _isFnLayer = false;
        /// <summary>
        /// 选中的键值
        /// </summary>
        private KeyRadioButtonText _keyBtnText;

        /// <summary>
        /// Fields are stored before AddLayer because checking the first layer button there raises
        /// ButtonLayer_Checked, which reads _device and runs InitPage while still inside the
        /// constructor.
        /// </summary>
        public PageKeyboard(MainWindow mainWindow,DeviceBase device)
        {
            InitializeComponent();
            _mainWnd = mainWindow;
            _device = device;
            _isFnLayer = false;
            AddLayer();
        }

        /// <summary>
        /// 添加层
        /// </summary>
        public void AddLayer()
        {
            // One button per entry in KeyString.ButtonLayout; its Tag is the index, and
            // ButtonLayer_Checked treats 0 as the main layer and any other index as the Fn layer.
            for (int i = 0; i < KeyString.ButtonLayout.Count; i++)
            {
                RadioButton rbLayer = new RadioButton();
                rbLayer.Width = 150;
                rbLayer.Height = 30;
                rbLayer.Style = (Style)FindResource("RadioButtonStyle_Func");
                rbLayer.Content = KeyString.ButtonLayout[i];
                rbLayer.FontWeight = FontWeights.Bold;
                rbLayer.Tag = i;
                rbLayer.VerticalContentAlignment = VerticalAlignment.Center;
                rbLayer.HorizontalContentAlignment = HorizontalAlignment.Center;
                rbLayer.Checked += ButtonLayer_Checked;

                // Checked is subscribed above before this runs, so selecting index 0 immediately
                // fires ButtonLayer_Checked and builds the page for the main layer.
                if (i == 0)
                {
                    rbLayer.IsChecked = true;
                }

                // Radio buttons added to the same panel form one group, so checking one layer
                // unchecks the other.
                wpFn.Children.Add(rbLayer);
            }
           
            if (LangLibrary.Language.LangId == LanguageIndex.BrazilianPortuguese)
            {
                bdDefault.Width = 180;
                btnResetOneKey.Width = 150;
            }
        }
        /// <summary>
        /// 初始化页面
        /// </summary>
        public void InitPage()
        {
            // Clearing first keeps repeated calls, one per layer switch, from stacking duplicate
            // tab buttons.
            wpContent.Children.Clear();

            for (int i = 0; i < KeyString.FuncStrings.Count; i++)
            {
                RadioButton rbtn = new RadioButton();
                rbtn.Width = 150;
                rbtn.Height = 40;
                rbtn.Style = (Style)FindResource("RadioButtonStyle_Func");
                rbtn.Content = KeyString.FuncStrings[i];
                rbtn.FontWeight = FontWeights.Bold;
                // IsChecked is set here before Checked is subscribed, so no event fires; the
                // explicit WpContentBinding call after the loop is what fills the first tab.
                if (i == 0)
                {
                    rbtn.IsChecked = true;
                }
                rbtn.Tag = i;
                rbtn.VerticalContentAlignment = VerticalAlignment.Center;
                rbtn.HorizontalContentAlignment = HorizontalAlignment.Center;
                rbtn.Checked += RadioButton_Checked;

                wpContent.Children.Add(rbtn);
            }
            //初始化功能块
            WpContentBinding(_funcIndex = 0);
            //初始化键值
            InitButtonInfo();
        }
        /// <summary>
        /// 单击Fn层
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonLayer_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            // Tag holds the int index set in AddLayer; ToString and Parse turn it back into a
            // number, e.g. 1 gives the Fn layer.
            _isFnLayer = int.Parse(rb.Tag.ToString()) == 0 ? false : true;

            if (_device != null)
            {
                // The layer is also written to the device as a byte flag, 1 for Fn and 0 for main,
                // before the page is rebuilt.
                _device.sel_fn_layer = (byte)(_isFnLayer == true ? 1 : 0);
            }
            // Rebuilding resets the function tab to 0 and redraws the keys of the newly chosen
            // layer.
            InitPage();
        }
        /// <summary>
        /// 选中一个按键方式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            // The assignment inside the argument both records the tab in _funcIndex and passes it
            // on, so the later encoding matches the codes on show.
            WpContentBinding(_funcIndex = int.Parse((sender as RadioButton).Tag.ToString()));
        }
        /// <summary>
        /// 选择
        /// </summary>
        public void WpContentBinding(int id)
        {
            // Both panels are cleared on every call so only the chosen tab's codes remain.
            wpContentBtn.Children.Clear();
            cvsDefButtons.Children.Clear();
            // Starts empty, so an id outside 0 to 5 shows the code panel with no buttons.
            Dictionary<Int16, string> dict = new Dictionary<Int16, string>();

            switch (id)
            {
                case 0:
                    bdOthers.Visibility = Visibility.Hidden;
                    bdButtons.Visibility = Visibility.Visible;
                    // Tab 0 draws a full key layout on a canvas instead of a list; each button
                    // sits at its DefaultKeys position and carries the KeyId as Tag, which becomes
                    // the code written as a fixed key.
                    foreach (var key in DefaultKeyLayout.DefaultKeys)
                    {
                        RadioButton rb = new RadioButton();
                        rb.Content = key.KeyText;
                        rb.Width = key.Width;
                        rb.Height = key.Height;
                        rb.Tag = key.KeyId;
                        rb.FontSize = 11;
                        rb.SetValue(Canvas.LeftProperty, key.Left);
                        rb.SetValue(Canvas.TopProperty, key.Top);
                        rb.Checked += KeyBindingButton_Checked;
                        rb.Style = (Style)FindResource("RadioButtonStyle_Key_Normal");
                        rb.VerticalContentAlignment = VerticalAlignment.Center;
                        rb.HorizontalContentAlignment = HorizontalAlignment.Center;

                        cvsDefButtons.Children.Add(rb);
                    }
                    // Returns early so the list panel below stays hidden for this tab.
                    return;
                case 1:
                    // Cases 1 to 4 copy a fixed KeyString table; the key of each entry is the code
                    // later encoded for that tab.
                    dict = new Dictionary<short, string>(KeyString.MediaDict);
                    break;
                case 2:
                    dict = new Dictionary<short, string>(KeyString.MouseFuncDict);
                    break;
                case 3:
                    dict = new Dictionary<short, string>(KeyString.OtherFuncDict);
                    break;
                case 4:
                    dict = new Dictionary<short, string>(KeyString.SpecialFuncDict);
                    break;
                case 5:
                    // Macro entries are built from the main window's current macro list each time
                    // the tab is shown.
                    dict = CheckMacroItem();
                    break;
                default:
                    break;
            }
            bdButtons.Visibility = Visibility.Hidden;
            bdOthers.Visibility = Visibility.Visible;

            int index = 0;
            // Each entry becomes a 54 by 54 button whose Tag is the short code and whose text is
            // the label; KeyBindingButton_Checked parses the Tag back into FunctionKeySelectIndex.
            foreach (var code in dict)
            {
                RadioButton rb = new RadioButton();
                rb.Content = code.Value;
                rb.Width = 54;
                rb.Height = 54;
                rb.Tag = code.Key;
                rb.FontSize = 11;
                rb.Checked += KeyBindingButton_Checked;
                rb.Style = (Style)FindResource("RadioButtonStyle_Key_Normal");
                rb.VerticalContentAlignment = VerticalAlignment.Center;
                rb.HorizontalContentAlignment = HorizontalAlignment.Center;
                wpContentBtn.Children.Add(rb);
                index++;
            }
        }
        /// <summary>
        /// 检查是否有宏
        /// </summary>
        /// <returns></returns>
        public Dictionary<short, string> CheckMacroItem()
        {
            // Keys are macro IDs cast to short; two macros with the same ID would make
            // Dictionary.Add throw.
            Dictionary<short, string> dict = new Dictionary<short, string>();
            if (_mainWnd != null)
            {
                foreach (MacroInfo macro in _mainWnd.MacroInfos)
                {
                    // The label is the localized record text followed by the ID, e.g. ID 3 appends
                    // 3 to that text.
                    dict.Add((short)macro.ID, string.Format("{0}{1}", LangLibrary.Language.GetText(LangKey.MCrecord), macro.ID));//宏录制number
                }
            }
            return dict;
        }
        /// <summary>
        /// 初始化键值
        /// </summary>
        public override void InitButtonInfo()
        {
            // The canvas is cleared before the type check, so a device that is not an
            // HyOHIDKeyboard leaves it empty.
            cvsButtons.Children.Clear();

            HyOHIDKeyboard hyDevice = _device as HyOHIDKeyboard;
            if (hyDevice == null)
            {
                return;
            }

            // Called before the key lists are read and converted to labels.
            hyDevice.GetFunctionParam();
            // The layer flag picks which list is drawn: ObscFnKeyButtons for Fn, ObscKeyButtons
            // otherwise.
            IList<KeyLabelParam> keyInfos = _isFnLayer ? hyDevice.KeyParamToKeyLabelParam(hyDevice.ObscFnKeyButtons) : hyDevice.KeyParamToKeyLabelParam(hyDevice.ObscKeyButtons);
            foreach (KeyLabelParam info in keyInfos)
            {
                KeyRadioButtonText rb = new KeyRadioButtonText();

                rb.Style = (Style)FindResource("RadioButtonStyle_Key");
                rb.SetValue(Canvas.LeftProperty, info.Left);
                rb.SetValue(Canvas.TopProperty, info.Top);
                rb.VerticalContentAlignment = VerticalAlignment.Center;
                rb.HorizontalContentAlignment = HorizontalAlignment.Center;
                rb.FontSize = 10;

                // Brazilian Portuguese labels use size 9 instead of 10, except on keys whose
                // function is fixkey.
                if (LangLibrary.Language.LangId == LanguageIndex.BrazilianPortuguese
                    && info.FunctionId != (byte)FunctionIds.fixkey)
                {
                    rb.FontSize = 9;
                }
                rb.Width = info.Width;
                rb.Height = info.Height;
                rb.IsEnabled = info.IsEnabled;
                rb.Margin = new Thickness(10, 0, 0, 0);
                rb.Context = info.Context;
                // DataContext keeps the KeyLabelParam so KeyBtn_Checked can recover it when the
                // key is picked.
                rb.DataContext = info;
                rb.Checked += KeyBtn_Checked;
                cvsButtons.Children.Add(rb);
            }
        }

        private void KeyBtn_Checked(object sender, RoutedEventArgs e)
        {
            // Only KeyRadioButtonText senders are handled; any other sender leaves the current
            // selection as it was.
            KeyRadioButtonText _rbt = sender as KeyRadioButtonText;
            if (_rbt == null)
            {
                return;
            }

            // Both the button and its label data are kept: binding and reset change the data's
            // Context and copy it to this button's Context.
            _keyBtnText = _rbt;
            KeySelectBtnInfor = (KeyLabelParam)_rbt.DataContext;

            HyOHIDKeyboard hid = _device as HyOHIDKeyboard;

            //找出具体的按键参数
            KeyButtonParamBase btn = new KeyButtonParamBase(_device);

            foreach (KeyButtonParamBase key in hid.ObscKeyButtons)
            {
                if (KeySelectBtnInfor.KeyId == key.KeyId)
                {
                    break;
                }
            }
        }
        /// <summary>
        /// 单击绑定某个键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KeyBindingButton_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton _rbcontent = sender as RadioButton;
            // The Tag is parsed even when no key is selected, so FunctionKeySelectIndex always
            // holds the last code clicked.
            FunctionKeySelectIndex = Int16.Parse(_rbcontent.Tag.ToString());
            // A code click before any key click writes nothing.
            if (KeySelectBtnInfor == null)
            {
                return;
            }
            HyOHIDKeyboard hid = _device as HyOHIDKeyboard;
            KeyButtonParamBase keyparam = new KeyButtonParamBase(_device);

            // The parameter object is looked up by KeyId in the list of the current layer; if no
            // entry matches, keyparam stays the new KeyButtonParamBase made from _device.
            if (!_isFnLayer)
            {

                foreach (KeyButtonParamBase key in hid.ObscKeyButtons)
                {
                    if (KeySelectBtnInfor.KeyId == key.KeyId)
                    {
                        keyparam = key;
                        break;
                    }
                }
            }
            else
            {
                foreach (KeyButtonParamBase key in hid.ObscFnKeyButtons)
                {
                    if (KeySelectBtnInfor.KeyId == key.KeyId)
                    {
                        keyparam = key;
                        break;
                    }
                }
            }
            // A code of -1 stops here before any field is changed.
            if (FunctionKeySelectIndex == -1)
            {
                return;
            }
            // Tabs 0 and 4 both write a fixed key with only the low byte in Data[1]; e.g. code
            // 0x0104 gives Data[0] = 0 and Data[1] = 0x04.
            if (_funcIndex == 0 || _funcIndex == 4)  //通用键 或者特殊键
            {
                keyparam.FunctionId = (byte)BelteTor.FunctionIds.fixkey;
                keyparam.Data[0] = 0;
                keyparam.Data[1] = (byte)(FunctionKeySelectIndex & 0xFF);
            }
            else if (_funcIndex == 1) //媒体键
            {
                keyparam.FunctionId = (byte)BelteTor.FunctionIds.media;
                keyparam.Data[1] = (byte)(FunctionKeySelectIndex & 0xFF);
                // Media codes keep both bytes, high in Data[0] and low in Data[1]; e.g. 0x01B5
                // gives 0x01 and 0xB5.
                keyparam.Data[0] = (byte)((FunctionKeySelectIndex >> 8) & 0xFF);
            }
            else if (_funcIndex == 2) //鼠标键
            {
                //鼠标按键的value是连续的，故处理时就要分开
                short hiByte = (short)((FunctionKeySelectIndex >> 8) & 0xFF);

                // The high byte selects wheel versus button: if it equals
                // MouseButtonMapHeight.mouse_wheel the function is mouse_wheel, otherwise
                // mouse_button, and in both cases only the low byte goes to Data[0].
                if (hiByte == (short)BelteTor.MouseButtonMapHeight.mouse_wheel)// 鼠标滚轮键
                {
                    keyparam.FunctionId = (byte)BelteTor.FunctionIds.mouse_wheel;
                    keyparam.Data[0] = (byte)(FunctionKeySelectIndex & 0xFF);
                }
                else
                {
                    keyparam.FunctionId = (byte)BelteTor.FunctionIds.mouse_button;
                    keyparam.Data[0] = (byte)(FunctionKeySelectIndex & 0xFF);
                }
            }
            else if (_funcIndex == 3) //其他功能
            {
                // Codes 0 to 4 each map to a fixed setting; codes 1 and 2 share the dpi function
                // and differ only in Data[2], 1 or 0. Any other code leaves FunctionId and Data as
                // they were.
                if (FunctionKeySelectIndex == 0) //关闭按键
                {
                    keyparam.FunctionId = (byte)BelteTor.FunctionIds.unused;
                }
                else if (FunctionKeySelectIndex == 1) //dpi 加
                {
                    keyparam.FunctionId = (byte)BelteTor.FunctionIds.dpi;
                    keyparam.Data[0] = 1;
                    keyparam.Data[2] = 1;
                }
                else if (FunctionKeySelectIndex == 2) //dpi 减
                {
                    keyparam.FunctionId = (byte)BelteTor.FunctionIds.dpi;
                    keyparam.Data[0] = 1;
                    keyparam.Data[2] = 0;
                }
                else if (FunctionKeySelectIndex == 3)  //轴灯一键设置
                {
                    keyparam.FunctionId = (byte)BelteTor.FunctionIds.Light_OptimalMode;
                    keyparam.Data[0] = 1;
                }
                else if (FunctionKeySelectIndex == 4) // 恢复灯光
                {
                    keyparam.FunctionId = (byte)BelteTor.FunctionIds.Light_OptimalMode;
                    keyparam.Data[0] = 0; // 0 是恢复   1是一键设置
                }
            }
            else if (_funcIndex == 5) //宏录制
            {
                // The macro ID is written as one byte, so an ID of 257 is stored as 1.
                keyparam.FunctionId = (byte)BelteTor.FunctionIds.macro;
                keyparam.Data[0] = (byte)(FunctionKeySelectIndex & 0xFF);
            }

            //执行
            if (hid.SetKeyButtonFunction(keyparam))
            {
                // The label text is updated only after the device accepts the write; on failure
                // the shown text stays as before.
                KeySelectBtnInfor.Context = (string)_rbcontent.Content;
                _keyBtnText.Context = KeySelectBtnInfor.Context;
            }
        }
        /// <summary>
        /// 恢复选中键值默认键值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnResetOneKey_Click(object sender, RoutedEventArgs e)
        {
                // Needs a key chosen on the layout first.
                if (KeySelectBtnInfor == null)
                {
                    return;
                }
            
                HyOHIDKeyboard hid = _device as HyOHIDKeyboard;

                //是否是fn
                if (!_isFnLayer)
                {
                    // Finds the default entry for the selected KeyId in the main layer's default
                    // profiles; the first match is used and the loop always ends after it.
                    foreach (var keydef in hid.KeyButtonDefaultProfiles)
                    {
                        if (KeySelectBtnInfor.KeyId == keydef.KeyId)
                        {
                            //找出真实id
                            int realId = FindRealButtonId(hid, KeySelectBtnInfor.KeyId, false);
                            // KeyId alone is not enough: the rebuilt parameter needs the ID of the
                            // matching entry in the current key list, and a missing entry abandons
                            // the reset.
                            if (realId < 0) break;

                            // The new parameter takes the slot ID from the current list and the
                            // function and data from the default entry.
                            KeyButtonParamBase key = new KeyButtonParamBase(realId,
                                                                 keydef.KeyId,
                                                                 keydef.FunctionId,
                                                                 keydef.Data,
                                                                 _device);
                            key.IsEnabled = true;

                            // 根据默认配置生成具体的键值文本
                            KeyLabelParam infor = new KeyLabelParam();
                            // GetContextDescription derives the label text from the default
                            // function; it becomes the key's Context and, after a successful
                            // write, the shown label.
                            infor.GetContextDescription(key, _device);
                            key.Context = infor.Context;

                            // A refused write leaves both the label and the selection unchanged.
                            if (!hid.SetKeyButtonFunction(key))
                            {
                                break;
                            }

                            KeySelectBtnInfor.Context = key.Context;
                            _keyBtnText.Context = KeySelectBtnInfor.Context;
                            break;
                        }
                    }
                }
                else
                {
                    // Same steps as above, but against the Fn layer's defaults and key list.
                    foreach (var keydef in hid.FnKeyButtonDefaultProfiles)
                    {
                        if (KeySelectBtnInfor.KeyId == keydef.KeyId)
                        {
                            //找出真实id
                            int realId = FindRealButtonId(hid, KeySelectBtnInfor.KeyId, true);
                            if (realId < 0) break;

                            KeyButtonParamBase key = new KeyButtonParamBase(realId,
                                                                            keydef.KeyId,
                                                                            keydef.FunctionId,
                                                                            keydef.Data,
                                                                            _device);
                            key.IsEnabled = true;


                            // 根据默认配置生成具体的键值文本
                            KeyLabelParam infor = new KeyLabelParam();
                            infor.GetContextDescription(key, _device);
                            key.Context = infor.Context;

                            if (!hid.SetKeyButtonFunction(key))
                            {
                                break;
                            }

                            KeySelectBtnInfor.Context = key.Context;
                            _keyBtnText.Context = KeySelectBtnInfor.Context;
                            break;
                        }
                    }
                }
        }
        /// <summary>
        /// 找出真是keyId
        /// </summary>
        /// <param name="keyboard"></param>
        /// <param name="keyId"></param>
        /// <returns></returns>
        private int FindRealButtonId(HyOHIDKeyboard keyboard,int keyId,bool isFnLayer)
        {
            // Linear search returning the ID of the first entry whose KeyId matches, so duplicates
            // resolve to the earliest one.
            if (isFnLayer)
            {
                foreach (var key in keyboard.ObscFnKeyButtons)
                {
                    if (key.KeyId == keyId)
                    {
                        return key.ID;
                    }
                }
            }
            else
            {
                foreach (var key in keyboard.ObscKeyButtons)
                {
                    if (key.KeyId == keyId)
                    {
                        return key.ID;
                    }
                }
            }
            // -1 means the KeyId is not in the chosen layer's list; callers test for a negative
            // value.
            return -1;
        }
        /// <summary>
        /// 恢复所有默认键值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnResetAllKey_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing for devices that are not an HyOHIDKeyboard.
            HyOHIDKeyboard hid = _device as HyOHIDKeyboard;
            if (hid == null)
            {
                return;
            }

            // Main layer first, then Fn; each key is reset on its own, so a key with no default
            // entry keeps its current function.
            foreach (KeyButtonParamBase key in hid.ObscKeyButtons)
            {
                ResetKeyToDefault(hid, key, false);
            }

            foreach (KeyButtonParamBase fnKey in hid.ObscFnKeyButtons)
            {
                ResetKeyToDefault(hid, fnKey, true);
            }

            // Redraws the canvas for the layer that is currently selected.
            InitButtonInfo();
        }
        private void ResetKeyToDefault(HyOHIDKeyboard keyboard, KeyButtonParamBase key, bool isFnLayer)
        {
            // The default list is chosen by the layer flag, matching the list the key came from in
            // btnResetAllKey_Click.
            var defaults = isFnLayer ? keyboard.FnKeyButtonDefaultProfiles : keyboard.KeyButtonDefaultProfiles;

            foreach (var keydef in defaults)
            {
                if (keydef.KeyId == key.KeyId)
                {
                    // The key's own ID is reused, so unlike the single-key reset no
                    // FindRealButtonId lookup is needed.
                    KeyButtonParamBase newKey = new KeyButtonParamBase(key.ID, keydef.KeyId, keydef.FunctionId, keydef.Data, _device);
                    newKey.IsEnabled = true;

                    KeyLabelParam infor = new KeyLabelParam();
                    infor.GetContextDescription(newKey, _device);
                    newKey.Context = infor.Context;

                    // Writes to the current profile and passes the layer as a byte, 1 for Fn and 0
                    // for main; only the first matching default is applied.
                    keyboard.SetKeyButtonFunction(newKey, keyboard.CurrentProfile, (byte)(isFnLayer ? 1 : 0));
                    break;
                }
            }
        }

        /// <summary>
        /// 保存配置档到硬件上
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Saves through Global.CurrentDevice, not through the page's _device field.
            Global.CurrentDevice.SaveProfiles();
        }
    }
}
