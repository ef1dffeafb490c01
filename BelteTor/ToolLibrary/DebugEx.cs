/*
 * Writes one line to an attached debugger through Debugger.Log, prefixed with a bracketed tag that
 * is "Tg" by default.
 */
namespace ToolLibrary
{
    public class DebugEx
    {
        public static void DebugString(string value)
        {
            System.Diagnostics.Debugger.Log(0, null, "[Tg] " + value + "\n");
        }

        public static void DebugString(string keyWord, string value)
        {
            System.Diagnostics.Debugger.Log(0, null, "[" + keyWord + "] " + value + "\n");
        }
    }
}
