/*
 * Dialog that adds one event to a macro. Type 0 asks for a key: the next key pressed in the box is
 * taken, and KeyId and KeyCode hold its virtual-key code, as the recording hook stores it. Type 1
 * asks for a delay in milliseconds, which Delay holds. Both stay 0 when nothing valid was given.
 */
using System.Windows;
using System.Windows.Input;
using LangLibrary;

namespace KeyboardDriver.Windows
{
    /// <summary>
    /// AddMacroEventWnd.xaml 的交互逻辑
    /// </summary>
    public partial class AddMacroEventWnd : Window
    {
        private int _type;

        public int KeyId { get { return KeyCode; } }
        public int KeyCode { get; private set; }
        public int Delay { get; private set; }

        public AddMacroEventWnd(int type)
        {
            InitializeComponent();
            _type = type;
            Title = LangLibrary.Language.GetText(type == 0 ? LangKey.InsertKbdKey : LangKey.InsertDelay);
            btnOK.Content = LangLibrary.Language.GetText(LangKey.OK);
            btnCancel.Content = LangLibrary.Language.GetText(LangKey.Cancel);
        }

        private void tbxValue_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (_type != 0) return;
            Key key = e.Key == Key.System ? e.SystemKey : e.Key;
            KeyCode = KeyInterop.VirtualKeyFromKey(key);
            tbxValue.Text = key.ToString();
            e.Handled = true;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (_type == 1)
            {
                int delay;
                int.TryParse(tbxValue.Text, out delay);
                Delay = delay;
            }
            DialogResult = true;
        }
    }
}
