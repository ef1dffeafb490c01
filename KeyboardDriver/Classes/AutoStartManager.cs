/*
 * Adds or removes this program from the current user's Windows Run registry key so that it starts
 * at logon, and reports whether it is registered there. SetStartup makes sure the Run key exists,
 * then writes or deletes a value named by AppName that holds the quoted executable path.
 * IsStartupEnabled only checks that the value exists, not which path it holds. Both methods
 * swallow every exception.
 */
using Microsoft.Win32;

namespace KeyboardDriver.Classes
{
    public static class AutoStartManager
    {
        /// <summary>
        /// The path is relative to HKEY_CURRENT_USER, so the setting applies only to the current
        /// user.
        /// </summary>
        private static readonly string RegistryRunPath = @"Software\Microsoft\Windows\CurrentVersion\Run";
        private static readonly string AppName = "KeyboardDriver";

        /// <summary>
        /// 设置或取消开机自启
        /// </summary>
        /// <param name="enable">true = 开机自启，false = 取消开机自启</param>
        public static void SetStartup(bool enable)
        {
            // Any failure, such as a key that cannot be opened for writing, is ignored and the
            // caller gets no signal; IsStartupEnabled can confirm the result.
            try
            {
                // This first open only checks that the key exists and creates it if not; the
                // second open below gets a writable handle either way.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryRunPath, true))
                {
                    if (key == null)
                    {
                        // 若不存在 Run 注册表项则尝试创建
                        Registry.CurrentUser.CreateSubKey(RegistryRunPath);
                    }
                }
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryRunPath, writable: true))
                {
                    // The path is wrapped in quotes so that a path containing spaces is read as
                    // one command.
                    if (enable)
                    {
                        // 获取当前程序执行路径
                        string appPath = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
                        // 注册程序路径到开机启动项
                        key.SetValue(AppName, $"\"{appPath}\"");
                    }
                    else
                    {
                        // 取消开机启动
                        if (key.GetValue(AppName) != null)
                        {
                            // Deleting only when the value exists avoids the exception DeleteValue
                            // throws for a missing name.
                            key.DeleteValue(AppName);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 检查程序是否已经设置为开机自启
        /// </summary>
        /// <returns>是否已设为开机自启</returns>
        public static bool IsStartupEnabled()
        {
            // A missing Run key or any read error counts as not enabled.
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryRunPath, false))
                {
                    if (key == null)
                    {
                        return false;
                    }
                    return key.GetValue(AppName) != null;
                }
            }
            catch
            {
                return false;
            }
        }

    }
}
