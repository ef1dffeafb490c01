/*
 * Value type carrying a connection status plus Vid and Pid integers, each behind a get/set
 * property with no checks; a default instance holds zeros.
 */
namespace BelteTor
{
    /// <summary>
    /// 连接设备时候需要传入匹配的参数的结构
    /// </summary>
    public struct ConnectParameter
    {
        /// <summary>
        /// 连接状态
        /// </summary>
        private int _status;
        private int _vid;
        private int _pid;

        public int Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public int Vid
        {
            get { return _vid; }
            set { _vid = value; }
        }
        public int Pid
        {
            get { return _pid; }
            set { _pid = value; }
        }
    }
    
}
