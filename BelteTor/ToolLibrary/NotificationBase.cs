/*
 * The property-change base of the device models (devices, profiles, key and label parameters,
 * texts). NotifyPropertyChanged raises PropertyChanged; SetValue assigns a backing field and raises
 * it under the calling property's name, always, or with setIfDiff only when the value changes.
 * The event is not serialized, so profiles can still be deep-copied.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ToolLibrary
{
    [Serializable]
    public class NotificationBase : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void SetValue<T>(ref T field, T value, bool setIfDiff = false, [CallerMemberName] string propertyName = "")
        {
            if (setIfDiff && Equals(field, value))
            {
                return;
            }
            field = value;
            NotifyPropertyChanged(propertyName);
        }
    }
}
