/*
 * Lists every key of the given keyboard that holds a DKS, MT or TGL binding as a button showing
 * the key and its target keys. InitPage first reads each key's binding from the device into its
 * HyKeyParam with ReadBinding, then turns the DKS, MT and TGL keys into BindingParam rows and
 * builds one CustomButtonClass per row. Clicking a button looks up the matching HyKeyParam and
 * hands it to PageTravelBase.CheckAdvanceBtn. ReadBinding decodes the device replies as
 * little-endian 16-bit key codes followed by condition and delay values.
 */
using BelteTor;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace KeyboardDriver.Pages.PageAdvance
{
    /// <summary>
    /// PageKeyTest.xaml 的交互逻辑
    /// </summary>
    public partial class PageKeyTest : Page
    {
        /// <summary>
        /// Keyboard whose HyKeyParams are read and listed; Btn_Click searches it again on every
        /// click.
        /// </summary>
        HyOHIDKeyboard _keyboard = null;
        /// <summary>
        /// One row per bound key, in the order of HyKeyParams; each button keeps its row as
        /// DataContext.
        /// </summary>
        public ObservableCollection<BindingParam> BindingParams;

        #region 初始加载
        public PageKeyTest(HyOHIDKeyboard keyboard)
        {
            InitializeComponent();
            _keyboard = keyboard;
            InitPage();
        }
        public void InitPage()
        {
            // Recreated on every InitPage call; with a null keyboard it stays empty and no buttons
            // are built.
            BindingParams = new ObservableCollection<BindingParam>();

            #region 设置自定义按键
            if (_keyboard == null)
                return;
            for (int i = 0; i < _keyboard.HyKeyParams.Count; i++)
            {
                // Refreshes the key from the device before its FunctionId and slot codes are read
                // below; a failed read leaves the key as it was.
                ReadBinding(_keyboard, _keyboard.HyKeyParams[i]);
                if (_keyboard.HyKeyParams[i].FunctionId == HyKeyTravelFunctionIndex.DualKeyTrigger)
                {
                    BindingParam bd = new BindingParam();
                    bd.KeyBindingType = "DKS";
                    bd.KeyCode = _keyboard.HyKeyParams[i].KeyId;
                    foreach (var item in Global.CurrentDevice.KeyButtonInformations)
                    {
                        // The else-if chain gives each device key at most one slot, so when two
                        // slots hold the same code only the earlier slot gets its text.
                        if ((_keyboard.HyKeyParams[i].DKS_Key1 & 0xffff) == item.KeyId)
                        {
                            bd.KeyParam_One = item.KeyText;
                        }
                        else if ((_keyboard.HyKeyParams[i].DKS_Key2 & 0xffff) == item.KeyId)
                        {
                            bd.KeyParam_Two = item.KeyText;
                        }
                        else if ((_keyboard.HyKeyParams[i].DKS_Key3 & 0xffff) == item.KeyId)
                        {
                            bd.KeyParam_Three = item.KeyText;
                        }
                        else if ((_keyboard.HyKeyParams[i].DKS_Key4 & 0xffff) == item.KeyId)
                        {
                            bd.KeyParam_Four = item.KeyText;
                        }
                        // Checked separately from the slot chain, so the same device key can
                        // supply both the bound key's text and a slot's text.
                        if ((_keyboard.HyKeyParams[i].KeyId & 0xffff) == item.KeyId)
                        {
                            bd.KeyText = item.KeyText;
                        }
                    }
                    BindingParams.Add(bd);
                }
                else if (_keyboard.HyKeyParams[i].FunctionId == HyKeyTravelFunctionIndex.MT)
                {
                    BindingParam bd = new BindingParam();
                    bd.KeyBindingType = "MT";
                    bd.KeyCode = _keyboard.HyKeyParams[i].KeyId;
                    foreach (var item in Global.CurrentDevice.KeyButtonInformations)
                    {
                        if ((_keyboard.HyKeyParams[i].DKS_Key1 & 0xffff) == item.KeyId)
                        {
                            bd.KeyParam_One = item.KeyText;
                        }
                        else if ((_keyboard.HyKeyParams[i].DKS_Key2 & 0xffff) == item.KeyId)
                        {
                            bd.KeyParam_Two = item.KeyText;
                        }
                        if ((_keyboard.HyKeyParams[i].KeyId & 0xffff) == item.KeyId)
                        {
                            bd.KeyText = item.KeyText;
                        }
                    }

                    BindingParams.Add(bd);
                }
                else if (_keyboard.HyKeyParams[i].FunctionId == HyKeyTravelFunctionIndex.TGL)
                {
                    BindingParam bd = new BindingParam();
                    bd.KeyBindingType = "TGL";
                    bd.KeyCode = _keyboard.HyKeyParams[i].KeyId;
                    foreach (var item in Global.CurrentDevice.KeyButtonInformations)
                    {
                        if ((_keyboard.HyKeyParams[i].DKS_Key1 & 0xffff) == item.KeyId)
                        {
                            bd.KeyParam_One = item.KeyText;
                        }
                        if ((_keyboard.HyKeyParams[i].KeyId & 0xffff) == item.KeyId)
                        {
                            bd.KeyText = item.KeyText;
                        }
                    }

                    BindingParams.Add(bd);
                }
            }

            #endregion
            #region 创建并添加按键
            // DataContext holds the row so Btn_Click can recover its KeyCode; the other fields are
            // copied for display.
            foreach (var item in BindingParams)
            {
                CustomButtonClass bd = new CustomButtonClass();
                bd.DataContext = item;
                bd.KeyParam_One = item.KeyParam_One;
                bd.KeyParam_Two = item.KeyParam_Two;
                bd.KeyParam_Three = item.KeyParam_Three;
                bd.KeyParam_Four = item.KeyParam_Four;
                bd.KeyText = item.KeyText;
                bd.BindingType = item.KeyBindingType;
                bd.Style = FindResource("BindingBtnStyle") as Style;
                bd.Click += Btn_Click;
                wpContent.Children.Add(bd);
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// Reads the DKS, MT or TGL binding that the keyboard holds for the key into its HyKeyParam.
        /// </summary>
        public static void ReadBinding(HyOHIDKeyboard keyboard, HyKeyParam key)
        {
            byte[] rxdata;
            // A DKS reply needs at least 13 bytes: four 16-bit key codes, four trigger bytes, then
            // sensitivity.
            if (key.FunctionId == HyKeyTravelFunctionIndex.DualKeyTrigger)
            {
                if (keyboard.GetTdksFunction(key.KeyId, out rxdata))
                {
                    // Low byte first: bytes 0x04, 0x00 give code 4.
                    key.DKS_Key1 = (short)(rxdata[0] | (rxdata[1] << 8));
                    key.DKS_Key2 = (short)(rxdata[2] | (rxdata[3] << 8));
                    key.DKS_Key3 = (short)(rxdata[4] | (rxdata[5] << 8));
                    key.DKS_Key4 = (short)(rxdata[6] | (rxdata[7] << 8));
                    key.TriggerCondition1 = rxdata[8];
                    key.TriggerCondition2 = rxdata[9];
                    key.TriggerCondition3 = rxdata[10];
                    key.TriggerCondition4 = rxdata[11];
                    key.Sensitivity_DKS = rxdata[12];
                }
            }
            else if (key.FunctionId == HyKeyTravelFunctionIndex.MT)
            {
                if (keyboard.GetMtFunction(key.KeyId, out rxdata))
                {
                    // The MT reply stores the second key first: bytes 2 and 3 go to DKS_Key1,
                    // bytes 0 and 1 to DKS_Key2.
                    key.DKS_Key1 = (short)(rxdata[2] | (rxdata[3] << 8));
                    key.DKS_Key2 = (short)(rxdata[0] | (rxdata[1] << 8));
                    // The device value counts tens of milliseconds: a raw 12 becomes a Delay_MT of
                    // 120.
                    key.Delay_MT = (short)((rxdata[4] | (rxdata[5] << 8)) * 10);
                }
            }
            else if (key.FunctionId == HyKeyTravelFunctionIndex.TGL)
            {
                if (keyboard.GetTglFunction(key.KeyId, out rxdata))
                {
                    // TGL reply: bytes 0 and 1 are the key code, bytes 2 and 3 the delay, used
                    // unscaled.
                    key.DKS_Key1 = (short)(rxdata[0] | (rxdata[1] << 8));
                    key.Delay_TGL = (short)(rxdata[2] | (rxdata[3] << 8));
                }
            }
        }

        private void Btn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Hands the live HyKeyParam from the keyboard list, not a copy, to CheckAdvanceBtn; if
            // no key matches, nothing is called.
            BindingParam param = ((sender as CustomButtonClass).DataContext) as BindingParam;
            HyKeyParam keyParam = new HyKeyParam();
            foreach (var item in _keyboard.HyKeyParams)
            {
                // The first key with this KeyId wins.
                if (item.KeyId == param.KeyCode)
                {
                    keyParam = item;
                    if (PageTravelBase.CheckAdvanceBtn != null)
                        PageTravelBase.CheckAdvanceBtn(keyParam);
                    break;
                }
            }
        }

        /// <summary>
        /// Display row for one bound key; the KeyParam fields hold key texts, not codes, and stay
        /// null for slots the binding type does not use.
        /// </summary>
        public class BindingParam
        {
            public short KeyCode;
            public string KeyText;
            public string KeyBindingType;
            public string KeyParam_One;
            public string KeyParam_Two;
            public string KeyParam_Three;
            public string KeyParam_Four;
        }
    }
}
