/*
 * Pairs an integer key value with its display string.
 */
namespace BelteTor
{
    public struct KeyIdString
    {
        public string KeyString;
        public int Value;
        public KeyIdString(int value, string keyString)
        {
            Value = value;
            KeyString = keyString;
        }
    }
}
