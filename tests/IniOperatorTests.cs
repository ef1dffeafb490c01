using System.IO;
using Xunit;

namespace KeyboardDriver.Tests
{
    public class IniOperatorTests
    {
        [Fact]
        public void SettingsAreWrittenReplacedAndDeletedBySection()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ini");
            IniOperator ini = new IniOperator(file);
            Assert.Equal("0", ini.GetValue("System", "Language", "0"));

            ini.SetValue("System", "Language", "1");
            ini.SetValue("System", "ExitMode", "1");
            ini.SetValue("Other", "Language", "中文");
            ini.SetValue("System", "Language", "0");
            Assert.Equal("0", ini.GetValue("System", "Language", "1"));
            Assert.Equal("1", ini.GetValue("System", "ExitMode"));
            Assert.Equal("中文", ini.GetValue("Other", "Language"));

            ini.DeleteSection("System");
            Assert.Equal("", ini.GetValue("System", "ExitMode"));
            Assert.Equal("中文", ini.GetValue("Other", "Language"));
            File.Delete(file);
        }
    }
}
