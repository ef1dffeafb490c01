/*
 * Extension methods on any IBattery type for reading charge status and levels, and for getting or
 * setting a sleep time per profile byte; as written, each one returns false without touching its
 * ref arguments.
 */
using ToolLibrary;

namespace BelteTor
{
    public static class BatteryInterface
    {
        /// <summary>
        /// 读取电池信息功能
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="battery"></param>
        /// <param name="status">充电状态</param>
        /// <param name="currLevel">当前电量</param>
        /// <param name="maxLevel">最大电量</param>
        /// <param name="criticalLevel">临界电量</param>
        /// <returns></returns>
        public static bool GetBattery<T>(this T battery, ref byte status, ref byte currLevel, ref byte maxLevel, ref byte criticalLevel) where T : IBattery
        {
            // Treat false as no data: status and the three levels keep whatever values the caller
            // passed in.
            return false;
        }

        public static bool GetBatteryTime2Sleep<T>(this T battery, byte profileId, ref int time2sleep) where T : IBattery
        {
            return false;
        }

        public static bool SetBatteryTime2Sleep<T>(this T battery, byte profileId, int time2sleep) where T : IBattery
        {
            return false;
        }
    }
}
