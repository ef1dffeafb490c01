/*
 * Settings page shown in MainWindow's function frame: interface language (stored in Config.ini
 * as "System", "Language", 0 Chinese and 1 English), start with Windows, what closing the main
 * window does (ExitMode 0 exits, 1 hides to the tray) and the factory reset of the current
 * keyboard.
 */
using System.Windows;
using System.Windows.Controls;
using KeyboardDriver.Classes;
using LangLibrary;

namespace KeyboardDriver.Windows
{
    /// <summary>
    /// SettingWnd.xaml 的交互逻辑
    /// </summary>
    public partial class SettingWnd : Page
    {
        private bool _isInit = true;

        public SettingWnd()
        {
            InitializeComponent();
            foreach (LanguageIndex item in LangLibrary.Language.AllLanguages)
            {
                cbxLanguage.Items.Add(LangLibrary.Language.LanguageName(item));
            }
            cbxLanguage.SelectedIndex = LangLibrary.Language.AllLanguages.IndexOf(LangLibrary.Language.LangId);
            cbxStartupAuto.IsChecked = AutoStartManager.IsStartupEnabled();
            rbtnExitMode1.IsChecked = Global.ExitMode == 0;
            rbtnExitMode2.IsChecked = Global.ExitMode == 1;
            LoadString();
            _isInit = false;
        }

        private void LoadString()
        {
            tbLanguage.Text = LangLibrary.Language.GetText(LangKey.Language);
            cbxStartupAuto.Content = LangLibrary.Language.GetText(LangKey.StartupAuto);
            tbWhileClosing.Text = LangLibrary.Language.GetText(LangKey.WhileClosing);
            rbtnExitMode1.Content = LangLibrary.Language.GetText(LangKey.ExitDriverMode1);
            rbtnExitMode2.Content = LangLibrary.Language.GetText(LangKey.ExitDriverMode2);
            btnFactoryReset.Content = LangLibrary.Language.GetText(LangKey.FactoryReset);
        }

        private void cbxLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_isInit || cbxLanguage.SelectedIndex < 0) return;
            LanguageIndex langId = LangLibrary.Language.AllLanguages[cbxLanguage.SelectedIndex];
            LangLibrary.Language.SetLanguage(langId);
            Global.Ini.SetValue("System", "Language", ((int)langId).ToString());
            LoadString();
            Global.LanguageChanged?.Invoke();
        }

        private void cbxStartupAuto_Changed(object sender, RoutedEventArgs e)
        {
            if (_isInit) return;
            AutoStartManager.SetStartup(cbxStartupAuto.IsChecked == true);
        }

        private void ExitMode_Checked(object sender, RoutedEventArgs e)
        {
            if (_isInit) return;
            Global.ExitMode = int.Parse((sender as RadioButton).Tag.ToString());
            Global.Ini.SetValue("System", "ExitMode", Global.ExitMode.ToString());
        }

        private void btnFactoryReset_Click(object sender, RoutedEventArgs e)
        {
            if (Global.CurrentDevice == null) return;
            if (MessageBox.Show(LangLibrary.Language.GetText(LangKey.ComfirmReset), LangLibrary.Language.GetText(LangKey.FactoryReset), MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                if (Global.CurrentDevice.ResetProfile(0))
                {
                    // GetProfiles writes stored profiles that differ back to the keyboard, so they
                    // are dropped before the reset keyboard's profiles are read in.
                    Global.CurrentDevice.ObscProfiles.Clear();
                    Global.CurrentDevice.GetProfiles();
                }
            }
        }
    }
}
