/*
 * Builds one styled radio button per navigation string, tags each with its index, and on check
 * raises Global.NavigationBtnSelectChanged with that index cast to PageIndex. While the page is
 * loaded it listens to Global.IsSettingCheck, which clears every check when the settings item is
 * chosen, and to Global.LanguageChanged, which reloads the strings and rebuilds the buttons.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using BelteTor;
namespace KeyboardDriver.Pages
{
    /// <summary>
    /// PageNavigation.xaml 的交互逻辑
    /// </summary>
    public partial class PageNavigation : Page
    {
        private List<RadioButton_Navigation> _navigations;

        public PageNavigation(DeviceBase device)
        {
            InitializeComponent();
            Loaded+=PageNavigation_Loaded;
            Unloaded+=PageNavigation_Unloaded;
            // InitPage runs in the constructor, so the buttons exist before Loaded subscribes to
            // the global events.
            InitPage();
        }

        private void PageNavigation_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removing with a new delegate instance works because delegates with the same target
            // and method compare equal.
            Global.IsSettingCheck -= new Global.IsSettingCheckStatus(IsSettingChecked);
            Global.LanguageChanged -= new Global.LanguageChange(LanguageChange);
        }

        private void PageNavigation_Loaded(object sender, RoutedEventArgs e)
        {
            Global.IsSettingCheck += new Global.IsSettingCheckStatus(IsSettingChecked);
            Global.LanguageChanged += new Global.LanguageChange(LanguageChange);
        }

        public void InitPage()
        {
            // Clearing first lets InitPage run again on a language change without doubling the
            // buttons.
            wpContent.Children.Clear();
            _navigations = new List<RadioButton_Navigation>();
            for (int i = 0; i < KeyString.NavigationStrings.Count; i++)
            {
                RadioButton_Navigation fd = new RadioButton_Navigation(@"pack://application:,,,/Images/Controls/Navigation/Setting.png");
                RadioButton rb = new RadioButton();
                rb.Width = 180;
                rb.Height = 80;
                // Only Japanese gets font size 16; other languages keep the size from the style.
                if (LangLibrary.Language.LangId== LangLibrary.LanguageIndex.JP)
                {
                    rb.FontSize = 16;
                }
               
                rb.Style = (Style)this.FindResource("RadioButtonStyle_Navigation");
                rb.Content = KeyString.NavigationStrings[i];
                rb.FontWeight = FontWeights.Bold;
                // The Tag is the button's position, which RadioButton_Checked and SetSelectFunc
                // parse back, so the i-th navigation string maps to PageIndex value i.
                rb.Tag = i;
                rb.VerticalContentAlignment =VerticalAlignment.Center;
                // Radio buttons in the same parent form one group, so checking one unchecks the
                // others.
                rb.Checked += RadioButton_Checked;
                rb.DataContext = fd;
                wpContent.Children.Add(rb);
            }
        }

        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            int index = int.Parse((sender as RadioButton).Tag.ToString());
            if (Global.NavigationBtnSelectChanged!=null)
            {
                Global.NavigationBtnSelectChanged((PageIndex)index);
            }
        }

        //设置选中的
        public void SetSelectFunc(PageIndex index)
        {
            foreach (RadioButton item in wpContent.Children)
            {
                if (int.Parse(item.Tag.ToString())==(int)index)
                {
                    // Setting IsChecked raises Checked, which raises NavigationBtnSelectChanged
                    // again for this index.
                    item.IsChecked = true;
                }
            }
        }
        //清除所有选中状态
        public void ClearCheck()
        {
            foreach (RadioButton item in wpContent.Children)
            {
                if ((bool)item.IsChecked)
                {
                    item.IsChecked = false;
                }
            }
        }

        //设置是否选中设置项
        public void IsSettingChecked(bool isCheck)
        {
            if (isCheck==true)
            {
                ClearCheck();
            }
        }
        /// <summary>
        /// 语言发生改变，重新初始化界面
        /// </summary>
        public void LanguageChange()
        {
            KeyString.ReLoadString();
            // The rebuilt buttons start with none checked.
            InitPage();
        }
    }
}
