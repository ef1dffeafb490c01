/*
 * Declares MacroHelper, an empty class with no members or behaviour.
 */
namespace BelteTor
{
    public class MacroHelper
    {
    }
}
