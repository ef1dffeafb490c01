using System;

namespace BelteTor
{
    public struct DeviceBriefInfo
    {
        public uint Vidpid;
        public uint Version;
        public uint FwVersion;

        public DeviceBriefInfo(uint vidpid, uint version, uint fwVersion)
        {
            this.Vidpid = vidpid;
            this.Version = version;
            this.FwVersion = fwVersion;
        }
    }
}
