using BelteTor;
using Xunit;

namespace KeyboardDriver.Tests
{
    public class KeyParamTests
    {
        /// <summary>Opens the function item parse that the key page runs on a key's data.</summary>
        private class ComboKey : KeyParam
        {
            public ComboKey() : base(0, 0x04, (byte)DCS.COMBINED, new byte[5], null) { }
            public int Item(params byte[] data) { return ParseCombineKeyFunction(data); }
        }

        [Fact]
        public void CombineKeyDataGivesItsFunctionItem()
        {
            ComboKey key = new ComboKey();
            Assert.Equal(1, key.Item(0x00, 0x04, 0x00));   // a plain key
            Assert.Equal(-1, key.Item(0x00, 0x00, 0x00));  // nothing mapped
            Assert.Equal(8, key.Item(0x01, 0x06, 0x00));   // Ctrl+C shortcut
            Assert.Equal(1, key.Item(0x02, 0x00, 0x00));   // a lone modifier
        }
    }
}
