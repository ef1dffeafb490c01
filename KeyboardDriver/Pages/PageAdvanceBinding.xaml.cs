/*
 * Advanced-key page. It draws the keyboard's keys; for the key picked it opens the DKS, SOCD, MT
 * or TGL page in frameAdvance, and the key-test page lists the keys that already carry one of
 * them. Those pages hand their result back through PageTravelBase.SaveAdvance and DeleteAdvance,
 * which this page writes to the keyboard before it reads the key modes back.
 */
using BelteTor;
using KeyboardDriver.Pages.PageAdvance;
using System.Windows;
using System.Windows.Controls;

namespace KeyboardDriver.Pages
{
    public partial class PageAdvanceBinding : PageAdvanceBase
    {
        private HyKeyParam _selKey = null;

        public PageAdvanceBinding(DeviceBase device) : base(device)
        {
            InitializeComponent();
            PageTravelBase.SaveAdvance = SaveAdvance;
            PageTravelBase.DeleteAdvance = DeleteAdvance;
            PageTravelBase.CheckAdvanceBtn = ShowAdvance;
            if (Kbd != null)
            {
                InitButtonInfo();
            }
        }

        public void InitButtonInfo()
        {
            cvsButtons.Children.Clear();
            foreach (TravelLabelParam param in Kbd.KeyParamToKeyTravelLabelParam())
            {
                RadioButton rbtn = new RadioButton();
                rbtn.GroupName = "Keys";
                rbtn.Content = param.KeyText;
                rbtn.DataContext = param;
                rbtn.Width = param.Width;
                rbtn.Height = param.Height;
                rbtn.IsChecked = _selKey != null && _selKey.KeyId == (short)(param.KeyId & 0xFFFF);
                rbtn.SetValue(Canvas.LeftProperty, param.Left);
                rbtn.SetValue(Canvas.TopProperty, param.Top);
                rbtn.Checked += Key_Checked;
                cvsButtons.Children.Add(rbtn);
            }
        }

        private void Key_Checked(object sender, RoutedEventArgs e)
        {
            SelectKey((short)(((sender as RadioButton).DataContext as TravelLabelParam).KeyId & 0xFFFF));
            ShowPage();
        }

        /// <summary>
        /// Picks the key and reads the DKS, MT or TGL binding it carries from the keyboard.
        /// </summary>
        private void SelectKey(short keyId)
        {
            _selKey = Kbd.HyKeyParams.Find(k => k.KeyId == keyId);
            if (_selKey != null)
                PageKeyTest.ReadBinding(Kbd, _selKey);
        }

        private void Function_Checked(object sender, RoutedEventArgs e)
        {
            ShowPage();
        }

        private void ShowPage()
        {
            if (Kbd == null)
                return;
            if (rbtnKeyTest.IsChecked == true)
                frameAdvance.Navigate(new PageKeyTest(Kbd));
            else if (_selKey == null)
                return;
            else if (rbtnDKS.IsChecked == true)
                frameAdvance.Navigate(new PageDKS(_selKey));
            else if (rbtnSocd.IsChecked == true)
                frameAdvance.Navigate(new PageSocd(_selKey, Kbd));
            else if (rbtnMT.IsChecked == true)
                frameAdvance.Navigate(new PageMT(_selKey));
            else if (rbtnTGL.IsChecked == true)
                frameAdvance.Navigate(new PageTGL(_selKey));
        }

        /// <summary>
        /// A key-test button opens the page of the function that its key carries.
        /// </summary>
        private void ShowAdvance(HyKeyParam keyParam)
        {
            _selKey = keyParam;
            RadioButton rbtn = keyParam.FunctionId == HyKeyTravelFunctionIndex.MT ? rbtnMT
                : keyParam.FunctionId == HyKeyTravelFunctionIndex.TGL ? rbtnTGL
                : keyParam.FunctionId == HyKeyTravelFunctionIndex.ST ? rbtnSocd : rbtnDKS;
            if (rbtn.IsChecked == true)
                ShowPage();
            else
                rbtn.IsChecked = true;
            InitButtonInfo();
        }

        private void SaveAdvance(HyKeyParam keyParam)
        {
            if (Kbd == null)
                return;
            bool rtn = true;
            switch (keyParam.FunctionId)
            {
                case HyKeyTravelFunctionIndex.DKS:
                    rtn = Kbd.SetTdksFunction(keyParam.KeyId, new byte[] {
                        (byte)keyParam.DKS_Key1, (byte)(keyParam.DKS_Key1 >> 8), (byte)keyParam.DKS_Key2, (byte)(keyParam.DKS_Key2 >> 8),
                        (byte)keyParam.DKS_Key3, (byte)(keyParam.DKS_Key3 >> 8), (byte)keyParam.DKS_Key4, (byte)(keyParam.DKS_Key4 >> 8),
                        keyParam.TriggerCondition1, keyParam.TriggerCondition2, keyParam.TriggerCondition3, keyParam.TriggerCondition4,
                        keyParam.Sensitivity_DKS });
                    break;
                case HyKeyTravelFunctionIndex.MT:
                    short delay = (short)(keyParam.Delay_MT / 10);
                    rtn = Kbd.SetMtFunction(keyParam.KeyId, new byte[] {
                        (byte)keyParam.DKS_Key2, (byte)(keyParam.DKS_Key2 >> 8), (byte)keyParam.DKS_Key1, (byte)(keyParam.DKS_Key1 >> 8),
                        (byte)delay, (byte)(delay >> 8) });
                    break;
                case HyKeyTravelFunctionIndex.TGL:
                    rtn = Kbd.SetTglFunction(keyParam.KeyId, new byte[] {
                        (byte)keyParam.DKS_Key1, (byte)(keyParam.DKS_Key1 >> 8), (byte)keyParam.Delay_TGL, (byte)(keyParam.Delay_TGL >> 8) });
                    break;
                case HyKeyTravelFunctionIndex.ST:
                    rtn = Kbd.SetSTFunction(keyParam.STKey, keyParam.STMode);
                    break;
            }
            // Layout 4 of a key holds its work mode, as ReadLayoutInfo reads it.
            if (rtn)
                rtn = Kbd.SetKeyFunction(keyParam.KeyId, new byte[] { 4, keyParam.WorkMode, 0 });
            if (rtn)
                SaveProfiles();
            Kbd.ReloadModeLayout();
            SelectKey(keyParam.KeyId);
            InitButtonInfo();
            ShowPage();
        }

        private void DeleteAdvance(HyKeyParam keyParam)
        {
            keyParam.FunctionId = HyKeyTravelFunctionIndex.None;
            keyParam.WorkMode = (byte)OHIDWorkModeParam.NORMAL;
            SaveAdvance(keyParam);
        }
    }
}
