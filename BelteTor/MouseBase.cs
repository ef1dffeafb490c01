/*
 * Turns a mouse button id into localized text. A linear search of a static id-to-LangKey table
 * picks the key, and Language.GetText resolves it. Ids missing from the table fall back to the
 * NONE key, the same key ids 32–39 map to. The table is built once in the static initializer and
 * is not changed afterwards.
 */
using LangLibrary;

namespace BelteTor
{
    public static class MouseBase
    {
        /// <summary>
        /// The first match wins. Ids not in the table, such as 20–31 or negatives, return
        /// US_KEYBOARD_STRING_NONE.
        /// </summary>
        private static LangKey GetMouseButtonStringLanguageId(int keyId)
        {
            LangKey languageId = LangKey.US_KEYBOARD_STRING_NONE;
            for (int i = 0; i < s_buttonIdStringList.Length; i++)
            {
                if (s_buttonIdStringList[i].KeyId == keyId)
                {
                    languageId = (LangKey)s_buttonIdStringList[i].LangId;
                    break;
                }
            }

            return languageId;
        }

        public static string GetMouseButtonString(int keyId)
        {
            return Language.GetText(GetMouseButtonStringLanguageId(keyId));
        }

        /// <summary>
        /// The ids are not contiguous: they run 0–19 and 32–39. Ids 4 and 6 share UP, and 5 and 7
        /// share DOWN. Ids 32–39 all map to NONE, so they give the same text as an unknown id.
        /// </summary>
        private static ButtonIdString[] s_buttonIdStringList = new ButtonIdString[]
        {
            new ButtonIdString(0,(int)LangKey.US_KEYBOARD_STRING_NONE),
            new ButtonIdString(1,(int)LangKey.US_KEYBOARD_STRING_LEFT_MOUSE),
            new ButtonIdString(2,(int)LangKey.US_KEYBOARD_STRING_RIGHT_MOUSE),
            new ButtonIdString(3,(int)LangKey.US_KEYBOARD_STRING_MIDDLE_MOUSE),
            new ButtonIdString(4,(int)LangKey.US_KEYBOARD_STRING_UP),

            new ButtonIdString(5,(int)LangKey.US_KEYBOARD_STRING_DOWN),
            new ButtonIdString(6,(int)LangKey.US_KEYBOARD_STRING_UP),
            new ButtonIdString(7,(int)LangKey.US_KEYBOARD_STRING_DOWN),
            new ButtonIdString(8,(int)LangKey.US_KEYBOARD_STRING_HOROZITAL_RIGHT),
            new ButtonIdString(9,(int)LangKey.US_KEYBOARD_STRING_HORIZONTAL_LEFT),

            new ButtonIdString(10,(int)LangKey.US_KEYBOARD_STRING_FORWARD_KEY),
            new ButtonIdString(11,(int)LangKey.US_KEYBOARD_STRING_BACK_KEY),
            new ButtonIdString(12,(int)LangKey.US_KEYBOARD_STRING_Page_Down),
            new ButtonIdString(13,(int)LangKey.US_KEYBOARD_STRING_DPI_KEY),

            new ButtonIdString(14,(int)LangKey.US_KEYBOARD_STRING_MUTEDCLICK),
            new ButtonIdString(15,(int)LangKey.US_KEYBOARD_STRING_SLEEP),
            new ButtonIdString(16,(int)LangKey.US_KEYBOARD_STRING_PLAY),
            new ButtonIdString(17,(int)LangKey.US_KEYBOARD_STRING_STOP),
            new ButtonIdString(18,(int)LangKey.US_KEYBOARD_STRING_BACKSPACE),
            new ButtonIdString(19,(int)LangKey.US_KEYBOARD_STRING_FORWARD),

            new ButtonIdString(32,(int)LangKey.US_KEYBOARD_STRING_NONE),
            new ButtonIdString(33,(int)LangKey.US_KEYBOARD_STRING_NONE),
            new ButtonIdString(34,(int)LangKey.US_KEYBOARD_STRING_NONE),
            new ButtonIdString(35,(int)LangKey.US_KEYBOARD_STRING_NONE),
            new ButtonIdString(36,(int)LangKey.US_KEYBOARD_STRING_NONE),
            new ButtonIdString(37,(int)LangKey.US_KEYBOARD_STRING_NONE),

            new ButtonIdString(38,(int)LangKey.US_KEYBOARD_STRING_NONE),
            new ButtonIdString(39,(int)LangKey.US_KEYBOARD_STRING_NONE),
        };
    }
}
