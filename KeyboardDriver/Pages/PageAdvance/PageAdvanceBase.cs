/*
 * Base for advanced-function pages: holds the device as an HyOHIDKeyboard, numbers the four
 * advanced functions, and saves profiles through that keyboard.
 */
using BelteTor;
using KeyboardDriver.Windows;
using System.Windows;
using System.Windows.Controls;

namespace KeyboardDriver.Pages.PageAdvance
{
    public class PageAdvanceBase : NotifyPage
    {
        public HyOHIDKeyboard Kbd;
        public enum AdvanceFunctionIndex : int
        {
            DKS = 0,
            TGL,
            MT,
            ST,
        }
       public PageAdvanceBase(DeviceBase device)
        {
            // The as cast leaves Kbd null when the device is not an HyOHIDKeyboard.
            Kbd = device as HyOHIDKeyboard;
        }
        //保存数据
        public virtual bool SaveProfiles()
        {
            return Kbd.SaveProfiles();
        }
        public class KeyCodeParam
        {
            public short KeyCode = 0;
            public string KeyText = null;
        }
    }
}
