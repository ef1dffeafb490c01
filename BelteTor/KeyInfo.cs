/*
 * Represents one macro step, either a key event with a key id and press flag or a delay, together
 * with its readable description. GetInforString fills InforString from language texts, looking the
 * key name up in KeyStringMacro.KeyButtonString_VK. Clone makes a copy of the step.
 */
using LangLibrary;
using System;
using System.Collections.Generic;

namespace BelteTor
{
    [Serializable]
    public class KeyInfo : ICloneable
    {
        public MacroEventType Type; //Macro operating type 
        public Int32 KeyId; //keyid corresponding with the keycode
        public Int32 Flag; //key flag
        public Int32 Delay; //delay time
        public string InforString { get; set; }

        public void GetInforString()
        {
            GetKeyInforString(this);
        }

        /// <summary>
        /// Ë¢ÐÂhtmlÖÐËÄ²½µÄÓÒ±ßÐÅÏ¢
        /// </summary>
        /// <param name="info"></param>
        private void GetKeyInforString(KeyInfo info)
        {
            if (info == null)
            {
                return;
            }

            if (info.Type == MacroEventType.KeyEvent)
            {
                // Every entry whose key equals KeyId rewrites the text, so with several matches
                // the last one wins. No match, or a Flag other than 1 or 0, leaves InforString
                // unchanged.
                foreach (KeyValuePair<short, string> keyValuePair in KeyStringMacro.KeyButtonString_VK)
                {
                    if (keyValuePair.Key == info.KeyId)
                    {
                        if (info.Flag == 1)
                        {
                            InforString = Language.GetText(LangKey.MACRO_PRESS) + " " + keyValuePair.Value + " " + Language.GetText(LangKey.MACRO_DOWN);
                        }
                        else if (info.Flag == 0)
                        {
                            InforString = Language.GetText(LangKey.MACRO_PRESS) + " " + keyValuePair.Value + " " + Language.GetText(LangKey.MACRO_UP);
                        }
                    }
                }
            }
            else if (info.Type == MacroEventType.DelayEvent)
            {
                // A delay of 50 gives the delay text followed by " 50ms"; any other event type
                // leaves InforString unchanged.
                InforString = string.Format("{0} {1}ms", Language.GetText(LangKey.MACRO_DELAY), info.Delay);
            }
        }

        public object Clone()
        {
            // MemberwiseClone copies each field value as it stands into a new KeyInfo.
            return this.MemberwiseClone();
        }
    }
}
