/*
 * Lists that the pages read from an instance: LedSideEffect is the side light effect list of
 * KeyString in the current language.
 */
using System.Collections.Generic;

namespace KeyboardDriver
{
    public class CurrentDevice
    {
        public Dictionary<byte, string> LedSideEffect
        {
            get { return KeyString.LedSideEffect; }
        }
    }
}
