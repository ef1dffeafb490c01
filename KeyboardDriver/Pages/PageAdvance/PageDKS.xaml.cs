/*
 * Edits one key's dual-key-trigger binding: four target key slots and a 4 by 7 grid of
 * trigger-condition checkboxes, one row of bit flags per slot. The constructor clones the incoming
 * HyKeyParam, builds the checkbox grid and the on-screen keyboard, then shows the clone's slot
 * keys and trigger bytes. Slot edits take effect when a slot radio button and a keyboard key are
 * both selected, in either order. Saving packs the checked boxes back into the four trigger bytes
 * and hands the clone to PageTravelBase.SaveAdvance.
 */
using BelteTor;
using ToolLibrary;
using System.Windows;
using System.Windows.Controls;

namespace KeyboardDriver.Pages.PageAdvance
{
    /// <summary>
    /// PageDKS.xaml 的交互逻辑
    /// </summary>
    public partial class PageDKS : Page
    {
        /// <summary>
        /// Working copy of the key being edited; every slot edit and the save write into it, never
        /// into the caller's object.
        /// </summary>
        HyKeyParam _keyParam = null;
        /// <summary>
        /// Key last picked on the keyboard canvas; its KeyText stays null until a key is picked,
        /// which is how the slot handler tells whether there is anything to assign yet.
        /// </summary>
        PageAdvanceBase.KeyCodeParam _selKeyParam = new PageAdvanceBase.KeyCodeParam();
        /// <summary>
        /// Slot radio button (Tag 0 to 3) currently selected, so a later key pick knows which
        /// DKS_Key field to fill.
        /// </summary>
        RadioButton _radbtn = null;
        /// <summary>
        /// One bit mask per checkbox column j; a row's trigger byte is the OR of the masks of its
        /// checked columns.
        /// </summary>
        private byte[] DKS_FLAG = { 0x01, 0x02, 0x04, 0x18, 0x01 << 5, 0x01 << 6, 0x01 << 7 };
        /// <summary>
        /// Trigger bytes loaded from the key, one per slot row, read by GetDksCheckFlag to set the
        /// checkboxes.
        /// </summary>
        private byte[] DKS = new byte[4];

        #region 初始加载
        public PageDKS(HyKeyParam hyKeyParam)
        {
            InitializeComponent();
            // Cloning keeps unsaved edits off the shared key until SaveAdvance is called.
            _keyParam = hyKeyParam.Clone() as HyKeyParam;
            // InitPage must run first, because SetBindingKeyParam sets checkboxes that InitPage
            // adds to gdDKS.
            InitPage();
            SetBindingKeyParam();
        }
        private void SetBindingKeyParam()
        {
            if (_keyParam == null)
                return;
            foreach (var item in Global.CurrentDevice.KeyButtonInformations)
            {
                // The mask keeps only the low 16 bits, so the key id is compared with the 16-bit
                // slot value.
                if (_keyParam.DKS_Key1 == (short)(item.KeyId & 0xffff))
                {
                    rbtnKey1.Content = item.KeyText;
                }
                if (_keyParam.DKS_Key2 == (short)(item.KeyId & 0xffff))
                {
                    rbtnKey2.Content = item.KeyText;
                }
                if (_keyParam.DKS_Key3 == (short)(item.KeyId & 0xffff))
                {
                    rbtnKey3.Content = item.KeyText;
                }
                if (_keyParam.DKS_Key4 == (short)(item.KeyId & 0xffff))
                {
                    rbtnKey4.Content = item.KeyText;
                }
            }
            // DKS must be filled before GetDksCheckFlag, which reads these bytes rather than the
            // key directly.
            DKS[0] = _keyParam.TriggerCondition1;
            DKS[1] = _keyParam.TriggerCondition2;
            DKS[2] = _keyParam.TriggerCondition3;
            DKS[3] = _keyParam.TriggerCondition4;
            GetDksCheckFlag(_keyParam);
            // Delete is offered only when the key already holds a DKS binding.
            if (_keyParam.FunctionId == HyKeyTravelFunctionIndex.DualKeyTrigger)
                btnDelete.Visibility = System.Windows.Visibility.Visible;
            else
                btnDelete.Visibility = System.Windows.Visibility.Hidden;
        }
        public void InitPage()
        {
            #region DKS选项初始化

            // Builds 28 checkboxes, tagged 7 * row + column; for example row i=2, column j=3 gets
            // Tag 17 and sits at grid row 3, column 4.
            for (int j = 0; j < 7; j++)
            {
                for (int i = 0; i < 4; i++)
                {

                    CheckBox checkBox = new CheckBox();
                    checkBox.Tag = 7 * i + j;
                    checkBox.Style = FindResource("DKSFlagsStyle") as Style;
                    // Rows and columns start at 1, leaving grid row 0 and column 0 free of
                    // checkboxes.
                    Grid.SetRow(checkBox, i + 1);
                    Grid.SetColumn(checkBox, j + 1);
                    checkBox.Checked += Flags_Checked;
                    gdDKS.Children.Add(checkBox);
                }
            }
            #endregion

            #region 触发按键
            // One radio button per device key, placed at the key's Left/Top on the canvas; Tag
            // holds KeyId, which KeyBindingButton_Checked parses back into a key code.
            foreach (var item in Global.CurrentDevice.KeyButtonInformations)
            {
                RadioButton btn = new RadioButton();
                btn.Content = item.KeyText;
                btn.Width = item.Width;
                btn.Height = item.Height;
                btn.Tag = item.KeyId;
                btn.FontSize = 10f;
                btn.SetValue(Canvas.LeftProperty, item.Left);
                btn.SetValue(Canvas.TopProperty, item.Top);
                btn.Checked += KeyBindingButton_Checked;
                btn.Style = FindResource("RadioButtonStyle_Key_Normal") as Style;
                btn.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                btn.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                cvsDefButtons.Children.Add(btn);
            }
            #endregion
        }

        /// <summary>
        /// Runs when a slot (Tag 0 to 3) is selected: if a key was already picked it goes straight
        /// into that slot, and the slot becomes the target for later picks.
        /// </summary>
        private void KeyFlags_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (rb != null)
            {
                switch (int.Parse(rb.Tag.ToString()))
                {
                    case 0:
                        if (_selKeyParam.KeyText != null)
                            _keyParam.DKS_Key1 = _selKeyParam.KeyCode;
                        break;
                    case 1:
                        if (_selKeyParam.KeyText != null)
                            _keyParam.DKS_Key2 = _selKeyParam.KeyCode;
                        break;
                    case 2:
                        if (_selKeyParam.KeyText != null)
                            _keyParam.DKS_Key3 = _selKeyParam.KeyCode;
                        break;
                    case 3:
                        if (_selKeyParam.KeyText != null)
                            _keyParam.DKS_Key4 = _selKeyParam.KeyCode;
                        break;
                }
                // With no key picked yet, the slot keeps its current text and value.
                if (_selKeyParam.KeyText != null)
                    rb.Content = _selKeyParam.KeyText;
            }
            // Stored even when no key was picked, so the next key pick fills this slot.
            _radbtn = rb;
        }

        private void Flags_Checked(object sender, System.Windows.RoutedEventArgs e)
        {


        }

        /// <summary>
        /// Records the picked key, then writes it into the selected slot, if any; together with
        /// KeyFlags_Checked this lets slot and key be chosen in either order.
        /// </summary>
        private void KeyBindingButton_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (rb != null)
            {
                // Tag holds the device KeyId; it is parsed and narrowed to the 16-bit code the
                // slot fields use.
                _selKeyParam.KeyCode = (short)int.Parse(rb.Tag.ToString());
                _selKeyParam.KeyText = rb.Content.ToString();
            }
            if (_radbtn != null)
            {
                switch (int.Parse(_radbtn.Tag.ToString()))
                {
                    case 0:
                        if (_selKeyParam != null)
                            _keyParam.DKS_Key1 = _selKeyParam.KeyCode;
                        break;
                    case 1:
                        if (_selKeyParam != null)
                            _keyParam.DKS_Key2 = _selKeyParam.KeyCode;
                        break;
                    case 2:
                        if (_selKeyParam != null)
                            _keyParam.DKS_Key3 = _selKeyParam.KeyCode;
                        break;
                    case 3:
                        if (_selKeyParam != null)
                            _keyParam.DKS_Key4 = _selKeyParam.KeyCode;
                        break;
                }
                if (_selKeyParam != null)
                    _radbtn.Content = _selKeyParam.KeyText;
            }
        }

        /// <summary>
        /// Rebuilds the four trigger bytes from the checkbox grid: for row 0 with columns 0 and 2
        /// checked, the byte is 0x01 | 0x04 = 0x05.
        /// </summary>
        public void AnalyseDKS(ref HyKeyParam keyParam)
        {
            byte[] dksAnalysed = new byte[4];
            for (int j = 0; j < 7; j++)
            {
                for (int i = 0; i < 4; i++)
                {
                    foreach (var item in gdDKS.Children)
                    {
                        if (item is CheckBox)
                        {
                            CheckBox cb = item as CheckBox;
                            if (7 * i + j == int.Parse(cb.Tag.ToString()))
                            {
                                // Unchecked boxes leave the byte unchanged, so each byte holds
                                // only the masks of its checked columns.
                                dksAnalysed[i] = cb.IsChecked.Value == true ? (byte)(dksAnalysed[i] | DKS_FLAG[j]) : dksAnalysed[i];

                            }
                        }
                    }
                }
            }
            // Overwrites all four trigger conditions, so a row with nothing checked is saved as 0.
            keyParam.TriggerCondition1 = dksAnalysed[0];
            keyParam.TriggerCondition2 = dksAnalysed[1];
            keyParam.TriggerCondition3 = dksAnalysed[2];
            keyParam.TriggerCondition4 = dksAnalysed[3];
        }
        /// <summary>
        /// Sets each checkbox from the DKS field bytes, the reverse of AnalyseDKS: DKS[0] = 0x05
        /// checks row 0, columns 0 and 2.
        /// </summary>
        public void GetDksCheckFlag(HyKeyParam keyParam)
        {
            for (int j = 0; j < 7; j++)
            {
                for (int i = 0; i < 4; i++)
                {
                    foreach (var item in gdDKS.Children)
                    {
                        if (item is CheckBox)
                        {
                            CheckBox cb = item as CheckBox;
                            if (7 * i + j == int.Parse(cb.Tag.ToString()))
                            {
                                // A box is checked only when all bits of its column mask are set,
                                // which matters for the column whose mask has two bits.
                                cb.IsChecked = (DKS[i] & DKS_FLAG[j]) == DKS_FLAG[j];
                                DebugEx.DebugString(string.Format("Checkbox id={0},ischecked={1}", cb.Tag.ToString(), cb.IsChecked));
                            }
                        }
                    }
                }
            }
        }
        #endregion


        private void btnSave_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_keyParam != null)
            {

                // Marks the key as DKS before the trigger bytes are packed and the key is handed
                // on.
                _keyParam.FunctionId = HyKeyTravelFunctionIndex.DualKeyTrigger;
                _keyParam.WorkMode = (byte)OHIDWorkModeParam.DKS;
                // Pulls the current checkbox state into the working copy right before saving.
                AnalyseDKS(ref _keyParam);
                if (PageTravelBase.SaveAdvance != null)
                {
                    PageTravelBase.SaveAdvance(_keyParam);
                }
            }
        }

        private void DeleteButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (PageTravelBase.DeleteAdvance != null)
            {
                // Passes the working copy, including any slot edits not yet saved.
                PageTravelBase.DeleteAdvance(_keyParam);
            }
        }
    }
}
