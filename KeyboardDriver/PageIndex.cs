/*
 * The pages MainWindow shows: the five navigation buttons in their order (their Tag is the index)
 * and the settings page behind its own button.
 */
namespace KeyboardDriver
{
    public enum PageIndex
    {
        KeyButton = 0,
        Travel = 1,
        Advance = 2,
        Led = 3,
        Macro = 4,
        Setting = 5
    }
}
