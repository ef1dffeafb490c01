/*
 * Edits one key's HyToggle setting, which consists of the target key stored in DKS_Key1 and a
 * delay in milliseconds. InitPage draws every key of Global.CurrentDevice as a radio button on a
 * canvas and sets the slider defaults. SetBindingKeyParam then loads the clone's current key and
 * delay over those defaults, so the order in the constructor matters. Picking a key button records
 * it in _selKeyParam, and checking the target button applies that key; the two can happen in
 * either order. Saving stamps HyToggle and TGL onto the clone and hands it to
 * PageTravelBase.SaveAdvance.
 */
using BelteTor;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace KeyboardDriver.Pages.PageAdvance
{
    /// <summary>
    /// PageTGL.xaml 的交互逻辑
    /// </summary>
    public partial class PageTGL : Page
    {

        // 用于记录单击的键位按钮信息
        private PageAdvanceBase.KeyCodeParam _selKeyParam = new PageAdvanceBase.KeyCodeParam();
        private HyKeyParam _keyParam = null;
        private RadioButton _radioButton = null;

        public PageTGL(HyKeyParam keyParam)
        {
            InitializeComponent();
            _keyParam = (HyKeyParam)keyParam.Clone();
            InitPage();
            SetBindingKeyParam();
        }

        private void SetBindingKeyParam()
        {
            if (_keyParam == null) return;
            foreach (var item in Global.CurrentDevice.KeyButtonInformations)
            {
                // Only the low 16 bits of KeyId are compared, as a short; for example, 0x10004
                // would match a DKS_Key1 of 4.
                if (_keyParam.DKS_Key1 == (short)((item.KeyId) & 0xFFFF))
                {
                    rbtTgl.Content = item.KeyText;
                }
            }

            // The slider coerces a stored delay outside its 100–1000 range into that range, so the
            // shown and later saved value can differ from the stored one.
            sldSTGLDelay.Value = _keyParam.Delay_TGL;
            sldSTGLDelay.Tag = $"{sldSTGLDelay.Value}ms";

            // Delete is shown only when the key already holds a HyToggle setting.
            if (_keyParam.FunctionId == HyKeyTravelFunctionIndex.HyToggle)
            {
                btnDelete.Visibility = Visibility.Visible;
            }
            else
            {
                btnDelete.Visibility = Visibility.Hidden;
            }
        }

        public void InitPage()
        {
            foreach (var item in Global.CurrentDevice.KeyButtonInformations)
            {
                RadioButton radioButton = new RadioButton();
                radioButton.Content = item.KeyText;
                radioButton.Width = item.Width;
                radioButton.Height = item.Height;
                radioButton.Tag = item.KeyId;
                radioButton.FontSize = 10;
                radioButton.SetValue(Canvas.LeftProperty, item.Left);
                radioButton.SetValue(Canvas.TopProperty, item.Top);
                radioButton.Checked += KeyBindingButton_Checked;
                radioButton.Style = (Style)this.FindResource("RadioButtonStyle_Key_Normal");
                radioButton.VerticalContentAlignment = VerticalAlignment.Center;
                radioButton.HorizontalContentAlignment = HorizontalAlignment.Center;
                cvsDefButtons.Children.Add(radioButton);
            }

            sldSTGLDelay.Minimum = 100;
            sldSTGLDelay.Maximum = 1000;
            sldSTGLDelay.Value = 120;
            sldSTGLDelay.Tag = $"{sldSTGLDelay.Value}ms";
        }

        private void KeyBindingButton_Checked(object sender, RoutedEventArgs e)
        {
            // 获取当前选中的RadioButton并显示其Content
            RadioButton selectedRadioButton = sender as RadioButton;
            if (selectedRadioButton != null)
            {
                // Tag holds the KeyId; parsing it as an int and casting to short keeps its low 16
                // bits, matching the comparison in SetBindingKeyParam.
                _selKeyParam.KeyCode = (short)int.Parse(selectedRadioButton.Tag.ToString());
                _selKeyParam.KeyText = selectedRadioButton.Content.ToString();
            }

            // Applies the key at once only if the target button was checked earlier; otherwise
            // RadioButton_Checked applies it later.
            if (_radioButton != null)
            {
                _radioButton.Content = _selKeyParam.KeyText;
                _keyParam.DKS_Key1 = _selKeyParam.KeyCode;
            }
        }

        /// <summary>
        /// Sets the target and applies any key already picked; before any pick, KeyText is null and
        /// nothing changes.
        /// </summary>
        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            _radioButton = sender as RadioButton;
            if (_selKeyParam.KeyText != null)
            {
                rbtTgl.Content = _selKeyParam.KeyText;
                _keyParam.DKS_Key1 = _selKeyParam.KeyCode;
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (_keyParam != null)
            {
                _keyParam.FunctionId = HyKeyTravelFunctionIndex.HyToggle;
                _keyParam.WorkMode = (byte)OHIDWorkModeParam.TGL;
                // The cast drops any fraction of the slider value, so 150.7 would save as 150.
                _keyParam.Delay_TGL = (short)sldSTGLDelay.Value;
                if (PageTravelBase.SaveAdvance != null)
                {
                    PageTravelBase.SaveAdvance((HyKeyParam)_keyParam);
                }
            }
        }

        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            // 120 ms is the same default that InitPage sets.
            sldSTGLDelay.Value = 120;
        }

        private void sldSTGLDelay_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            sldSTGLDelay.Tag = $"{sldSTGLDelay.Value}ms";
        }
        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            if (PageTravelBase.DeleteAdvance != null)
            {
                PageTravelBase.DeleteAdvance((HyKeyParam)_keyParam);
            }
        }
    }
}
