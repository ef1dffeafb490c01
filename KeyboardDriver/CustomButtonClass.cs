/*
 * Button for one key on the key test page. It carries the key's label as a dependency property
 * that BindingBtnStyle binds to, and its binding type and up to four parameter texts.
 */
using System.Windows;
using System.Windows.Controls;

namespace KeyboardDriver
{
    public class CustomButtonClass : Button
    {
        public string KeyText
        {
            get { return (string)this.GetValue(KeyTextProperty); }
            set { this.SetValue(KeyTextProperty, value); }
        }
        public static readonly DependencyProperty KeyTextProperty = DependencyProperty.Register("KeyText", typeof(string), typeof(CustomButtonClass), new PropertyMetadata(""));

        public string BindingType { get; set; }
        public string KeyParam_One { get; set; }
        public string KeyParam_Two { get; set; }
        public string KeyParam_Three { get; set; }
        public string KeyParam_Four { get; set; }
    }
}
