using System.IO;
using BelteTor;
using KeyboardDriver;
using Xunit;

namespace KeyboardDriver.Tests
{
    public class XmlHelperTests
    {
        [Fact]
        public void SavedTravelParamReadsBackAndMissingFileGivesDefault()
        {
            string file = Path.Combine(Path.GetTempPath(), "travel_" + Path.GetRandomFileName() + ".xml");
            Assert.True(XmlHelper.SaveObjectAsXml(new KeyTravelParam(0x2C, 2, 40, 25, 7), file));

            KeyTravelParam back = XmlHelper.DecodeXml<KeyTravelParam>(file);
            Assert.Equal(0x2C, back.KeyId);
            Assert.Equal(2, back.TriggerType);
            Assert.Equal(40, back.PressTravel);
            Assert.Equal(25, back.ReleaseTravel);
            Assert.Equal(7, back.InitTrigger);

            File.Delete(file);
            Assert.Null(XmlHelper.DecodeXml<KeyTravelParam>(file));
        }
    }
}
