/*
 * Holds one image path, given at construction, in a public field.
 */
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace KeyboardDriver
{
    public class RadioButton_Navigtion
    {
        public string ImgPath;

        public RadioButton_Navigtion(string path)
        {
            ImgPath = path;
        }
    }
}
