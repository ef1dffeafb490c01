using System.Windows.Forms;
using BelteTor;
using Xunit;

namespace KeyboardDriver.Tests
{
    public class KeysOperatorTests
    {
        [Fact]
        public void VirtualKeysMapToUsagePagesAndIdsAndIdsToNames()
        {
            int usageId = 0;
            Assert.Equal(KeysOperator.USAGE_PAGE_KEY, KeysOperator.ASCallToUsageId(Keys.B, ref usageId));
            Assert.Equal(0x05, usageId);
            Assert.Equal(KeysOperator.USAGE_PAGE_CONSUMER, KeysOperator.ASCallToUsageId(Keys.BrowserBack, ref usageId));
            Assert.Equal(0x224, usageId);

            Assert.Equal("\\", KeysOperator.GetKeyString(0x31));
            Assert.Equal("", KeysOperator.GetKeyString(0xFE));
        }
    }
}
