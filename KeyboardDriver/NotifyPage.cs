/*
 * Base page for data-bound pages. It raises PropertyChanged and offers a setter helper that stores
 * a backing field and reports the calling property by name.
 */
namespace KeyboardDriver
{
    using System;
    using System.ComponentModel;
    using System.Windows.Controls;
    using System.Runtime.CompilerServices;

    public  class NotifyPage : Page, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string propertyName = "")
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// CallerMemberName supplies the calling property's name. With setIfDiff, an equal value
        /// (for example "A" over "A") or null over null raises nothing. Without it, every call
        /// assigns and notifies.
        /// </summary>
        protected void SetValue<T>(ref T field, T value, bool setIfDiff = false, [CallerMemberName] string propertyName = "")
        {
            if (setIfDiff)
            {
                if (field != null ? !field.Equals(value) : value != null)
                {
                    field = value;
                    NotifyPropertyChanged(propertyName);
                }
            }
            else
            {
                field = value;
                NotifyPropertyChanged(propertyName);
            }
        }
    }
}
