/*
 * The colour the colour picker holds. Setting ColorValue stores it, refreshes the red, green and
 * blue values its three text boxes show, and hands the colour to PickColorChanged (the LED page,
 * which writes it to the keyboard).
 */
using System.ComponentModel;
using System.Windows.Media;

namespace KeyboardDriver
{
    public delegate void PickColorChangedEvent(Color color);

    public class ColorData : INotifyPropertyChanged
    {
        private Color _colorValue;

        public event PropertyChangedEventHandler PropertyChanged;

        public PickColorChangedEvent PickColorChanged;

        public Color ColorValue
        {
            get { return _colorValue; }
            set
            {
                _colorValue = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(""));
                PickColorChanged?.Invoke(value);
            }
        }

        public byte Red => _colorValue.R;

        public byte Green => _colorValue.G;

        public byte Blue => _colorValue.B;
    }
}
