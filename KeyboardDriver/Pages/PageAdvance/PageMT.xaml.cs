/*
 * Edits one key's MT binding: two target keys and a delay chosen on a slider. The constructor
 * clones the incoming HyKeyParam, builds the on-screen keyboard and sets up the slider, then shows
 * the clone's two keys and delay. A slot radio button and a keyboard key, picked in either order,
 * fill DKS_Key1 or DKS_Key2. Saving marks the clone as MT, stores the slider delay and hands it to
 * PageTravelBase.SaveAdvance.
 */
using BelteTor;
using System.Windows;
using System.Windows.Controls;

namespace KeyboardDriver.Pages.PageAdvance
{
    /// <summary>
    /// PageMT.xaml 的交互逻辑
    /// </summary>
    public partial class PageMT : Page
    {
        /// <summary>
        /// Working copy of the edited key; the caller's object changes only through SaveAdvance.
        /// </summary>
        HyKeyParam _keyParam = null;
        /// <summary>
        /// Last key picked on the keyboard; KeyText stays null until a pick, which
        /// RadioButton_Checked checks.
        /// </summary>
        PageAdvanceBase.KeyCodeParam _selKeyParam = new PageAdvanceBase.KeyCodeParam();
        /// <summary>
        /// Selected slot (Tag 0 or 1) that later key picks are written into.
        /// </summary>
        RadioButton _radioButton = null;

        #region 初始加载
        public PageMT(HyKeyParam keyParam)
        {
            InitializeComponent();
            // InitPage must run before SetBindingKeyParam, which overrides the slider default of
            // 120.
            _keyParam = keyParam.Clone() as HyKeyParam;
            InitPage();
            SetBindingKeyParam();
        }
        private void SetBindingKeyParam()
        {
            if (_keyParam == null)
                return;
            foreach (var item in Global.CurrentDevice.KeyButtonInformations)
            {
                if (_keyParam.DKS_Key1 == (short)(item.KeyId & 0xffff))
                {
                    rdBtnMT1.Content = item.KeyText;
                }
                if (_keyParam.DKS_Key2 == (short)(item.KeyId & 0xffff))
                {
                    rdBtnMT2.Content = item.KeyText;
                }
            }
            // A Slider coerces values outside its 100 to 1000 range, so a stored delay of 0 shows
            // as 100.
            sldMtDelay.Value = _keyParam.Delay_MT;
            sldMtDelay.Tag = string.Format("{0}ms", sldMtDelay.Value);
            // Delete is offered only when the key already holds an MT binding.
            if (_keyParam.FunctionId == HyKeyTravelFunctionIndex.MT)
                btnDelete.Visibility = System.Windows.Visibility.Visible;
            else
                btnDelete.Visibility = System.Windows.Visibility.Hidden;
        }
        public void InitPage()
        {
            #region 触发按键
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

            #region MT延时
            // The default of 120 applies only until SetBindingKeyParam loads the key's own delay.
            sldMtDelay.Minimum = 100;
            sldMtDelay.Maximum = 1000;
            sldMtDelay.Value = 120;
            sldMtDelay.TickFrequency = 1;
            sldMtDelay.Tag = string.Format("{0}ms", sldMtDelay.Value);
            #endregion
        }
        /// <summary>
        /// Records the picked key, then writes it into the selected slot and updates both the slot
        /// and its display button.
        /// </summary>
        private void KeyBindingButton_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (rb != null)
            {
                _selKeyParam.KeyCode = (short)int.Parse(rb.Tag.ToString());
                _selKeyParam.KeyText = rb.Content.ToString();
            }
            if (_radioButton != null)
            {
                // Slot tags other than 0 and 1 change nothing.
                switch (int.Parse(_radioButton.Tag.ToString()))
                {
                    case 0:
                        if (_selKeyParam != null)
                        {
                            _keyParam.DKS_Key1 = _selKeyParam.KeyCode;
                            rdBtnMT1.Content = _radioButton.Content = _selKeyParam.KeyText;
                        }

                        break;
                    case 1:
                        if (_selKeyParam != null)
                        {

                            _keyParam.DKS_Key2 = _selKeyParam.KeyCode;
                            rdBtnMT2.Content = _radioButton.Content = _selKeyParam.KeyText;

                        }
                        break;
                }
            }
        }

        #endregion

        /// <summary>
        /// Runs when a slot is selected: an earlier key pick goes straight into it, and the slot is
        /// remembered for later picks.
        /// </summary>
        private void RadioButton_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            switch (int.Parse(rb.Tag.ToString()))
            {
                case 0:
                    if (_selKeyParam.KeyText != null)
                    {
                        rdBtnMT1.Content = rb.Content = _selKeyParam.KeyText;
                        _keyParam.DKS_Key1 = _selKeyParam.KeyCode;
                    }
                    break;
                case 1:
                    if (_selKeyParam.KeyText != null)
                    {
                        rdBtnMT2.Content = rb.Content = _selKeyParam.KeyText;
                        _keyParam.DKS_Key2 = _selKeyParam.KeyCode;
                    }
                    break;
            }
            // Stored even without a pick, so the next key pick fills this slot.
            _radioButton = rb;
        }

        /// <summary>
        /// Only the delay is read here; the two keys were already written into the working copy
        /// when picked.
        /// </summary>
        private void btnSave_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_keyParam != null)
            {

                _keyParam.FunctionId = HyKeyTravelFunctionIndex.MT;
                _keyParam.WorkMode = (byte)OHIDWorkModeParam.MT;
                // The double is truncated: 250.7 is saved as 250.
                _keyParam.Delay_MT = (short)sldMtDelay.Value;
                if (PageTravelBase.SaveAdvance != null)
                {
                    PageTravelBase.SaveAdvance(_keyParam);
                }
            }
        }

        /// <summary>
        /// Keeps the shown text such as "120ms" in step with the slider.
        /// </summary>
        private void sldMtDelay_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            sldMtDelay.Tag = string.Format("{0}ms", sldMtDelay.Value);
        }

        /// <summary>
        /// Passes the working copy, including slot edits not yet saved.
        /// </summary>
        private void DeleteButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (PageTravelBase.DeleteAdvance != null)
            {
                PageTravelBase.DeleteAdvance(_keyParam);
            }
        }
    }
}
