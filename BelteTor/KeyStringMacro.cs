/*
 * Holds label tables used on the macro side: one keyed by the same key usage codes as KeyString,
 * one keyed by a second code set, and one of report-rate labels. All of them are static
 * dictionaries that callers read directly; the class has no behaviour of its own.
 */
using System.Collections.Generic;

namespace BelteTor
{
    public  class KeyStringMacro
    {
        /// <summary>
        /// Has no setup; every member is static, so instances carry no state.
        /// </summary>
        public KeyStringMacro()
        {

        }

        /// <summary>
        /// Uses the same codes as KeyString.KeyStringDict but with some different labels: 54 gives
        /// "," here and "&lt;" there, 84 gives "Num /", and code 231 has no entry.
        /// </summary>
        public static Dictionary<short, string> KeyButtonString = new Dictionary<short, string>
        {
            {41 ,"ESC" },
            {58,"F1" }, {59,"F2" }, {60,"F3" }, {61 ,"F4"}, {62,"F5" },{ 63,"F6"},
            {64,"F7"},{ 65,"F8"},{ 66,"F9"},{ 67,"F10"},{ 68,"F11"},{ 69,"F12"},{ 70,"PrintScreen"} ,
            {71,"Scroll Lock" },{ 72,"Pause Break"}, 
             { 53,"`"}, { 30,"1"},{ 31,"2"},{ 32,"3"},{33,"4"},{34,"5"},{ 35,"6"},{ 36,"7"},{37,"8"},{38,"9"},{39,"0"},{45,"-"},{46,"="},{42,"Backspace" }, 
           { 73,"Insert"},{74,"Home"}, {75, "Page Up"},{83,"Num Lock"}, {84,"Num /"}, {85,"Num *"}, { 86,"Num -"},
            {43,"Tab" },{20,"Q"},{26,"W"},{8,"E"},{21,"R"},{23,"T"},{28,"Y"},{24,"U"},{12,"I"},{18,"O"},{19,"P"},{47,"["},{48,"]"},{49,"\\"},
            { 76,"Delete"},{77,"End"},{78,"Page Down"},{95,"Num 7"},{96,"Num 8"},{97,"Num 9"},{ 87,"Num +"},
            {57,"Caps Lock" },{4, "A"},{22, "S"},{7, "D"},{9, "F"},{10, "G"},{11, "H"},{13, "J"},{14, "k"},{15, "L"},{51, ";"},{52, "\'"},{40, "Enter"},
            {92,"Num 4"},{93,"Num 5"},{94,"Num 6"},
            {225,"Left Shift"},{29,"Z"},{ 27,"X"},{6,"C"},{25,"V"},{5,"B"},{17,"N"},{16,"M"},{54,","},{55,"."},{56,"/"},{ 229,"Right Shift"},
            {82,"Up"}, {89,"Num 1"},{90,"Num 2"},{91,"Num 3"},{ 88,"Num Enter"},
            {224,"Left Ctrl"}, {227,"Left Win"},{ 226,"Left Alt"},{44,"Space"},{ 230,"Right Alt"},{101,"Menu"},{ 228,"Right Ctrl"},
            { 80,"Left"},{81,"Down"},{ 79,"Right"},{ 98,"Num 0"},{99,"Num Delete"}
        };

        /// <summary>
        /// Gives the same key names under a second numbering, e.g. 65 for "A", 13 for "Enter" and 8
        /// for "Backspace". A name found in one table can therefore be matched to its code in the
        /// other by comparing labels.
        /// </summary>
        public static Dictionary<short, string> KeyButtonString_VK = new Dictionary<short, string>
        {
            { 27,"ESC"},
            {112, "F1"},{113,"F2"},{114,"F3"},{115,"F4"},{ 116,"F5"},{117,"F6"},
            {118,"F7"},{ 119,"F8"},{ 120,"F9"},{ 121,"F10"},{ 122,"F11"},{ 123,"F12"},{ 44,"PrintScreen"} ,
            {145,"Scroll Lock"},{ 19,"Pause Break"}, 
             { 192,"`"}, { 49,"1"},{ 50,"2"},{ 51,"3"},{52,"4"},{53,"5"},{54,"6"},{ 55 ,"7"},{56,"8"},{57,"9"},{48,"0"},{189,"-"},{187,"="},{8,"Backspace"}, 
           { 45,"Insert"},{36,"Home"}, {33,"Page Up"},{ 144,"Num Lock"}, {111,"Num /"}, {106,"Num *"}, { 109,"Num -"},
            {9,"Tab"},{ 81, "Q"},{87,"W"},{69,"E"},{82,"R"},{ 84,"T"},{89,"Y"},{85,"U"},{73,"I"},{79,"O"},{80,"P"},{ 219,"["},{ 221,"]"},{ 220,"\\"},
            { 46,"Delete"},{35,"End"},{34,"Page Down"},{ 103,"Num 7"},{104,"Num 8"},{105,"Num 9"},{107,"Num +"},
            {20, "Caps Lock"},{ 65, "A"},{83, "S"},{68, "D"},{70, "F"},{71, "G"},{72, "H"},{ 74, "J"},{75, "k"},{76, "L"},{186, ";"},{ 222, "\'"},{13, "Enter"},
            { 100, "Num 4"},{101, "Num 5"},{102, "Num 6"},
            {160, "Left Shift"},{90,"Z"},{88 ,"X"},{67, "C"},{ 86,"V"},{66,"B"},{ 78,"N"},{ 77,"M"},{ 188, ","},{190,"."},{191,"/"},
            {161, "Right Shift"},
            { 38,"Up"}, {97,"Num 1"},{98,"Num 2"},{99,"Num 3"},{253,"Num Enter"},
            {162, "Left Ctrl"}, { 91, "Left Win"},{ 164, "Left Alt"},{ 32,"Space"},{165, "Right Alt"}, {93,"Menu"},{ 163, "Right Ctrl"},
            {37,"Left"}, {40,"Down"},{ 39, "Right"}, { 96,"Num 0"},{110,"Num Delete"}
        };

        /// <summary>
        /// Maps a setting byte to its report-rate label. The byte times the rate is always 1000,
        /// e.g. 8 × 125 and 1 × 1000, so the byte matches the interval in milliseconds shown in
        /// each label.
        /// </summary>
        public static Dictionary<byte, string> ReportRateDict = new Dictionary<byte, string>()
        {
            { 8,"125Hz/ms"},
            {4,"250Hz/ms" },
            {2,"500Hz/ms"},
            {1,"1000Hz/ms" }
        };
    }
}
