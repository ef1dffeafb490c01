/*
 * Button for one key on the key test page. It carries the key's label, its binding type and up to
 * four parameter texts as dependency properties that the BindingBtnStyle template binds to.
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

        public string BindingType
        {
            get { return (string)this.GetValue(BindingTypeProperty); }
            set { this.SetValue(BindingTypeProperty, value); }
        }
        public static readonly DependencyProperty BindingTypeProperty = DependencyProperty.Register("BindingType", typeof(string), typeof(CustomButtonClass), new PropertyMetadata(""));

        public string KeyParam_One
        {
            get { return (string)this.GetValue(KeyParam_OneProperty); }
            set { this.SetValue(KeyParam_OneProperty, value); }
        }
        public static readonly DependencyProperty KeyParam_OneProperty = DependencyProperty.Register("KeyParam_One", typeof(string), typeof(CustomButtonClass), new PropertyMetadata(""));

        public string KeyParam_Two
        {
            get { return (string)this.GetValue(KeyParam_TwoProperty); }
            set { this.SetValue(KeyParam_TwoProperty, value); }
        }
        public static readonly DependencyProperty KeyParam_TwoProperty = DependencyProperty.Register("KeyParam_Two", typeof(string), typeof(CustomButtonClass), new PropertyMetadata(""));

        public string KeyParam_Three
        {
            get { return (string)this.GetValue(KeyParam_ThreeProperty); }
            set { this.SetValue(KeyParam_ThreeProperty, value); }
        }
        public static readonly DependencyProperty KeyParam_ThreeProperty = DependencyProperty.Register("KeyParam_Three", typeof(string), typeof(CustomButtonClass), new PropertyMetadata(""));

        public string KeyParam_Four
        {
            get { return (string)this.GetValue(KeyParam_FourProperty); }
            set { this.SetValue(KeyParam_FourProperty, value); }
        }
        public static readonly DependencyProperty KeyParam_FourProperty = DependencyProperty.Register("KeyParam_Four", typeof(string), typeof(CustomButtonClass), new PropertyMetadata(""));
    }
}
