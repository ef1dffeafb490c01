using BelteTor;
using Xunit;

namespace KeyboardDriver.Tests
{
    public class MacroInfoTests
    {
        [Fact]
        public void KeyAndDelayEventsBecomeTwoBytesEachAndAnOddListIsPadded()
        {
            // The kinds PageMacro writes when it records or inserts events.
            MacroInfo macro = new MacroInfo();
            macro.KeyInfors.Add(new KeyInfo { Type = MacroEventType.Key, KeyId = 0x41, Flag = 1 });
            macro.KeyInfors.Add(new KeyInfo { Type = MacroEventType.Delay, Delay = 300 });
            macro.KeyInfors.Add(new KeyInfo { Type = MacroEventType.Key, KeyId = 0x41, Flag = 0 });
            macro.KeyInfo2MacroData();

            Assert.Equal(4, macro.KeyInfors.Count);
            Assert.Equal(new byte[] { macro.MacroData[0], 1, 0x01, 0x2C, macro.MacroData[0], 0, 0, 0 }, macro.MacroData);
            Assert.Equal(0x04, macro.MacroData[0]);
        }
    }
}
