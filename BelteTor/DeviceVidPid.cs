namespace BelteTor
{
    public struct DeviceVidPid
    {
        private int _vid;
        public int Vid
        {
            get
            {
                return _vid;
            }
            set
            {
                _vid = value;
            }
        }

        private int _pid;
        public int Pid
        {
            get
            {
                return _pid;
            }
            set
            {
                _pid = value;
            }
        }
    }
}
