/*
 * Static lookup tables turn numeric codes into display labels: key usage codes, media codes, extra
 * function codes and LED effect numbers. Two helper methods scan the key and media tables and
 * return a label or an empty string. Callers read the other tables directly.
 */
using System;
using System.Collections.Generic;

namespace BelteTor
{
    public class KeyString
    {
        /// <summary>
        /// Maps each key usage code to its label, e.g. 4 gives "A" and 41 gives "ESC". Keys must
        /// stay unique: the collection initializer calls Add, which throws on a repeated key while
        /// the static field is being set up, and that makes the whole class unusable.
        /// </summary>
        public static Dictionary<short, string> KeyStringDict = new Dictionary<short, string>
        {
            {41 ,"ESC" },
            {58,"F1" }, {59,"F2" }, {60,"F3" }, {61 ,"F4"}, {62,"F5" },{ 63,"F6"},
            {64,"F7"},{ 65,"F8"},{ 66,"F9"},{ 67,"F10"},{ 68,"F11"},{ 69,"F12"},{ 70,"Print Screen"} ,
            {71,"Scroll Lock" },{ 72,"Pause Break"}, 
             { 53,"`"}, { 30,"1"},{ 31,"2"},{ 32,"3"},{33,"4"},{34,"5"},{ 35,"6"},{ 36,"7"},{37,"8"},{38,"9"},{39,"0"},{45,"-"},{46,"="},{42,"Backspace" }, 
           { 73,"Insert"},{74,"Home"}, {75, "Page Up"},{83,"Num Lock"}, {84,"/"}, {85,"*"}, { 86,"-"},
            {43,"Tab" },{20,"Q"},{26,"W"},{8,"E"},{21,"R"},{23,"T"},{28,"Y"},{24,"U"},{12,"I"},{18,"O"},{19,"P"},{47,"["},{48,"]"},{49,"\\"},
            { 76,"Delete"},{77,"End"},{78,"Page Down"},{95,"Num 7"},{96,"Num 8"},{97,"Num 9"},{ 87,"Num +"},
            {57,"Caps Lock" },{4, "A"},{22, "S"},{7, "D"},{9, "F"},{10, "G"},{11, "H"},{13, "J"},{14, "K"},{15, "L"},{51, ";"},{52, "\'"},{40, "Enter"},
            {92,"Num 4"},{93,"Num 5"},{94,"Num 6"},
            {225,"Left Shift"},{29,"Z"},{ 27,"X"},{6,"C"},{25,"V"},{5,"B"},{17,"N"},{16,"M"},{54,"<"},{55,">"},{56,"?"},{ 229,"Right Shift"},
            {82,"Up"}, {89,"Num 1"},{90,"Num 2"},{91,"Num 3"},{ 88,"Num Enter"},
            {224,"Left Ctrl"}, {227,"Left Win"},{ 226,"Left Alt"},{44,"Space"},{ 230,"Right Alt"},{ 231,"Fn"},{101,"Menu"},{ 228,"Right Ctrl"},
            { 80,"Left"},{81,"Down"},{ 79,"Right"},{ 98,"Num 0"},{99,"Num ."}
        };

        /// <summary>
        /// Returns the label for a usage code, or an empty string when the code is not in
        /// KeyStringDict; for example 3 is absent and yields "", while 44 yields "Space".
        /// </summary>
        public static string GetStringByUsageId(short usageid)
        {
            string str = "";
            // Walks the entries in order rather than using the indexer; since dictionary keys are
            // unique, at most one entry can match, and the loop stops there.
            foreach (KeyValuePair<short, string> item in KeyStringDict)
            {
                if (item.Key == usageid)
                {
                    str = item.Value;
                    break;
                }
            }
            return str;
        }


        /// <summary>
        /// Uses its own numbering, so one number can mean different keys in different tables: 226
        /// is "Mute" here but "Left Alt" in KeyStringDict. Callers must pick the matching lookup
        /// method.
        /// </summary>
        public static Dictionary<short, string> MediaDict = new Dictionary<short, string>
        {
            { 183,"Stop"},
            {226,"Mute"},
            {205,"Play/Pause"},
            {233,"Volume Up"},
            {234,"Volume Down" },
            {338,"Bass Up" },
            {339,"Base Down" },
            {387,"Player"},
            {394,"Email"},
            { 402,"Calculator"},
            {404,"My Computer" },
            {545,"Web Search"},
            {547,"Web Home"},
            {548,"Web Back"},
            {549,"Web Forward"},
            {550,"Web Stop"},
            {551,"Web Refresh"},
            {554,"Web Favorites" }
        };

        /// <summary>
        /// Does the same linear lookup as GetStringByUsageId, but over MediaDict, and returns an
        /// empty string for codes such as 100 that are not listed.
        /// </summary>
        public static string GetStringByMediaCode(short mediaCode)
        {
            string str = "";
            foreach (KeyValuePair<short, string> item in MediaDict)
            {
                if (item.Key == mediaCode)
                {
                    str = item.Value;
                    break;
                }
            }

            return str;
        }

        public static Dictionary<short, String> OtherFuncDict = new Dictionary<short, String>() 
        {
        {1,"Led Effect Loop"},
        {2,"Disabled"},
        {3,"Led Light Up"},
        {4,"Led Light Down"}
        };

        /// <summary>
        /// The effect names repeat in a cycle of nine, so different codes such as 0, 9 and 18 share
        /// the same label.
        /// </summary>
        public static Dictionary<byte, string> LedBacklitEffect = new Dictionary<byte, string>()
        {
            {0 ,"静态"},
            {1,"呼吸"},
            {2,"波浪"},
            {3,"跑马"},
            {4,"正弦曲线"},
            { 5,"双正弦曲线"},
            { 6,"磁力感应"},
            { 7,"流光"},
            { 8,"堆砌"},
            { 9,"静态"},
            { 10,"呼吸"},
            { 11,"波浪"},
            { 12,"跑马"},
            { 13,"正弦曲线"},
            { 14,"双正弦曲线"},
            { 15,"磁力感应"},
            { 16,"流光"},
            { 17,"堆砌"},
            {  18,"静态"},
            {  19,"呼吸"},
            {  20,"波浪"},
            {  21,"跑马"},
            {  22,"正弦曲线"},
            {  23,"双正弦曲线"},
            {  24,"磁力感应"},
            {  25,"流光"},
            {  32,"堆砌"},
            {  33,"静态"},
            {  34,"呼吸"},
            {  35,"波浪"},
            {  36,"跑马"},
            {  37,"正弦曲线"},
            {  38,"双正弦曲线"},
            {  39,"磁力感应"},
            {  40,"流光"},
            { 41,"堆砌"}
        };

        public static Dictionary<byte, string> LedSideEffect = new Dictionary<byte, string>()
        {
            { 0,"静态"},
            { 1, "呼吸"},
            {2,"波浪"},
            {3,"跑马"}
        };
    }
}
