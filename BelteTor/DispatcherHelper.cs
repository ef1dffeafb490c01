using System.Windows.Threading;

namespace BelteTor
{
    public static class DispatcherHelper
    {
        public static void DoEvents()
        {
            System.Windows.Forms.Application.DoEvents();
        }
    }
}
