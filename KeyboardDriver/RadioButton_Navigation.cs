/*
 * Holds one image path, given at construction, in a public field.
 */
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace KeyboardDriver
{
    public class RadioButton_Navigation
    {
        public string ImgPath;

        public RadioButton_Navigation(string path)
        {
            ImgPath = path;
        }
    }
}
