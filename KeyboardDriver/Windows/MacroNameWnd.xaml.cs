/*
 * Dialog that asks for a macro name. ShowDialog returns true on OK, and MacroText then holds the
 * text typed in.
 */
using System.Windows;
using LangLibrary;

namespace KeyboardDriver.Windows
{
    /// <summary>
    /// MacroNameWnd.xaml 的交互逻辑
    /// </summary>
    public partial class MacroNameWnd : Window
    {
        public string MacroText { get; private set; }

        public MacroNameWnd(string name)
        {
            InitializeComponent();
            Title = LangLibrary.Language.GetText(LangKey.InputMacroName);
            btnOK.Content = LangLibrary.Language.GetText(LangKey.OK);
            btnCancel.Content = LangLibrary.Language.GetText(LangKey.Cancel);
            tbxName.Text = name;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            MacroText = tbxName.Text;
            DialogResult = true;
        }
    }
}
