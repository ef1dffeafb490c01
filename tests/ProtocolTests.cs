using UsbHidDevice;
using Xunit;

namespace KeyboardDriver.Tests
{
    public class ProtocolTests
    {
        [Fact]
        public void PackageChecksumMatchesTheChecksumOfItsReport()
        {
            HyUsbHidDeviceOHID device = new HyUsbHidDeviceOHID();
            HyUsbHidDeviceOHID.Package package = new HyUsbHidDeviceOHID.Package(0xAA, 3, 0x90, 0, new byte[] { 0x2C, 0x05, 0xFF });
            package.CheckSum = device.GetCheckSum(package);
            byte[] report = package.ComboReportData();

            Assert.Equal(65, report.Length);
            Assert.Equal(0x05, report[0]);
            Assert.Equal(package.CheckSum, report[HyUsbHidDeviceOHID.IDX_CHECK_SUM]);
            Assert.Equal(package.CheckSum, device.CheckSum(report));

            report[HyUsbHidDeviceOHID.IDX_DATA + 1] = 0x06;
            Assert.NotEqual(package.CheckSum, device.CheckSum(report));
        }
    }
}
