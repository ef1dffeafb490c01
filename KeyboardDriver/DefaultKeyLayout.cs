/*
 * Holds a fixed on-screen keyboard layout as one static list of key entries, each pairing a
 * numeric code and a display label with position and size values taken from the constants above
 * it. Because the size and row constants feed every entry, changing one moves or resizes all keys
 * that use it. The static field initializer builds the list on first use of the class, and every
 * reader shares that one list. Keys run left to right in three blocks: the main block, the
 * navigation block from x 730, and the keypad from x 895.
 */
using BelteTor;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;

namespace KeyboardDriver
{
    /// <summary>
    /// The class has only constants and one shared static list. Labels repeat (for example "-" for
    /// codes 45 and 86), so the number, not the label, tells keys apart.
    /// </summary>
    public class DefaultKeyLayout
    {
        /// <summary>
        /// Base key size is 45. Function, navigation and keypad keys step by 50, leaving a gap of 5
        /// between neighbours. Groups are split by 65 (F4 at 235, F5 at 300).
        /// </summary>
        public const double WIDTH = 45;
        /// <summary>
        /// Rows are 50 apart, so a 45-tall key leaves 5 of space below it. Keypad keys that span
        /// two rows use HEIGHT*2+5 = 95, which reaches the bottom of the next row: Num + runs from
        /// 110 to 205, and ROW_4 + 45 is also 205.
        /// </summary>
        public const double HEIGHT = 45;
        /// <summary>
        /// Letter, digit and punctuation keys are 43 wide. The digit, A and Z rows step by WIDTH +
        /// 3 = 48, so adjacent keys sit 5 apart, and changing WIDTH changes both width and step
        /// together.
        /// </summary>
        public const double WIDTH_S = WIDTH - 2;
        /// <summary>
        /// Bottom-row modifiers (Ctrl, Win, Alt, Menu) are placed 58 apart (20, 78, 136), which is
        /// this width of 53 plus a gap of 5.
        /// </summary>
        public const double WIDTH_L = 53;
        /// <summary>
        /// Equal to HEIGHT in this layout, so entries using HEIGHT_S are the same height as those
        /// using HEIGHT.
        /// </summary>
        public const double HEIGHT_S = 45;

        /// <summary>
        /// Six row tops, 50 apart starting at 10. Each entry passes one of them as its fourth
        /// argument, so a key's row comes only from which constant it uses.
        /// </summary>
        public const double ROW_1 = 10;
        /// <summary>
        /// Shared by the digit row, the Insert/Home/Page Up group and the keypad's Num Lock row, so
        /// those three blocks line up.
        /// </summary>
        public const double ROW_2 = 60;
        /// <summary>
        /// Top letter row. Q starts at 83 and each next key adds 48, but as literal numbers, so
        /// unlike the digit row these positions do not follow changes to WIDTH. Tab is WIDTH + 15 =
        /// 60 wide, ending at 80.
        /// </summary>
        public const double ROW_3 = 110;
        /// <summary>
        /// The keypad has only Num 4 to Num 6 in this row, because Num + from ROW_3 covers the cell
        /// at x 1045. No navigation key sits in this row.
        /// </summary>
        public const double ROW_4 = 160;
        /// <summary>
        /// Up at 780 is the only arrow here, directly above Down (also at 780). Num Enter starts
        /// here at 1045 with height 95 and covers that cell in ROW_6.
        /// </summary>
        public const double ROW_5 = 210;
        /// <summary>
        /// Space at 194 is 284 wide and ends at 478, before Right Alt at 482. Num 0 is WIDTH*2+5 =
        /// 95 wide and spans 895 to 990, so Num . follows at 995 and x 1045 stays empty.
        /// </summary>
        public const double ROW_6 = 260;

        /// <summary>
        /// Main-block trace: "1" sits at 68 and each key adds 48, so "=" lands at 68 + 48 * 11 =
        /// 596 and Backspace at 644 with width WIDTH + 21 = 66, ending at 710. CapsLock (20 + 70 =
        /// 90) and Left Shift (20 + 85 = 105) push A and Z to 93 and 108. Enter (621 + 88) and
        /// Right Shift (588 + 121) both end at 709, keeping the main block clear of the navigation
        /// keys at 730.
        /// </summary>
        public static List<KeyButtonInformation> DefaultKeys = new List<KeyButtonInformation>
            {
                new KeyButtonInformation(41, "Esc", 20, ROW_1, WIDTH, HEIGHT),

                new KeyButtonInformation(58, "F1", 85, ROW_1, WIDTH, HEIGHT),
                new KeyButtonInformation(59, "F2", 135, ROW_1, WIDTH, HEIGHT),
                new KeyButtonInformation(60, "F3", 185, ROW_1, WIDTH, HEIGHT),
                new KeyButtonInformation(61, "F4", 235, ROW_1, WIDTH, HEIGHT),

                new KeyButtonInformation(62, "F5", 300, ROW_1, WIDTH, HEIGHT),
                new KeyButtonInformation(63, "F6", 350, ROW_1, WIDTH, HEIGHT),
                new KeyButtonInformation(64, "F7", 400, ROW_1, WIDTH, HEIGHT),
                new KeyButtonInformation(65, "F8", 450, ROW_1, WIDTH, HEIGHT),

                new KeyButtonInformation(66, "F9", 515, ROW_1, WIDTH, HEIGHT),
                new KeyButtonInformation(67, "F10", 565, ROW_1, WIDTH, HEIGHT),
                new KeyButtonInformation(68, "F11", 615, ROW_1, WIDTH, HEIGHT),
                new KeyButtonInformation(69, "F12", 665, ROW_1, WIDTH, HEIGHT),

                new KeyButtonInformation(70, "Print Screen", 730, ROW_1, WIDTH, HEIGHT),
                new KeyButtonInformation(71, "Scroll Lock", 780, ROW_1, WIDTH, HEIGHT),
                new KeyButtonInformation(72, "Pause Break", 830, ROW_1, WIDTH, HEIGHT),


                new KeyButtonInformation(53, "~", 20, ROW_2, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(30, "1", 68, ROW_2, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(31, "2", 68 + (WIDTH + 3) * 1, ROW_2, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(32, "3", 68 + (WIDTH + 3) * 2, ROW_2, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(33, "4", 68 + (WIDTH + 3) * 3, ROW_2, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(34, "5", 68 + (WIDTH + 3) * 4, ROW_2, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(35, "6", 68 + (WIDTH + 3) * 5, ROW_2, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(36, "7", 68 + (WIDTH + 3) * 6, ROW_2, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(37, "8", 68 + (WIDTH + 3) * 7, ROW_2, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(38, "9", 68 + (WIDTH + 3) * 8, ROW_2, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(39, "0", 68 + (WIDTH + 3) * 9, ROW_2, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(45, "-", 68 + (WIDTH + 3) * 10, ROW_2, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(46, "=", 68 + (WIDTH + 3) * 11, ROW_2, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(42, "Backspace", 68 + (WIDTH + 3) * 12, ROW_2, WIDTH + 21, HEIGHT_S),

                new KeyButtonInformation(73, "Insert", 730, ROW_2, WIDTH, HEIGHT),
                new KeyButtonInformation(74, "Home", 780, ROW_2, WIDTH, HEIGHT),
                new KeyButtonInformation(75, "Page Up", 830, ROW_2, WIDTH, HEIGHT),

                new KeyButtonInformation(83, "Num Lock", 895, ROW_2, WIDTH, HEIGHT),
                new KeyButtonInformation(84, "/", 945, ROW_2, WIDTH, HEIGHT),
                new KeyButtonInformation(85, "*", 995, ROW_2, WIDTH, HEIGHT),
                new KeyButtonInformation(86, "-", 1045, ROW_2, WIDTH, HEIGHT),


                new KeyButtonInformation(43, "Tab", 20, ROW_3, WIDTH + 15, HEIGHT),
                new KeyButtonInformation(20, "Q", 83, ROW_3, WIDTH_S, HEIGHT),
                new KeyButtonInformation(26, "W", 131, ROW_3, WIDTH_S, HEIGHT),
                new KeyButtonInformation(8, "E", 179, ROW_3, WIDTH_S, HEIGHT),
                new KeyButtonInformation(21, "R", 227, ROW_3, WIDTH_S, HEIGHT),
                new KeyButtonInformation(23, "T", 275, ROW_3, WIDTH_S, HEIGHT),
                new KeyButtonInformation(28, "Y", 323, ROW_3, WIDTH_S, HEIGHT),
                new KeyButtonInformation(24, "U", 371, ROW_3, WIDTH_S, HEIGHT),
                new KeyButtonInformation(12, "I", 419, ROW_3, WIDTH_S, HEIGHT),
                new KeyButtonInformation(18, "O", 467, ROW_3, WIDTH_S, HEIGHT),
                new KeyButtonInformation(19, "P", 515, ROW_3, WIDTH_S, HEIGHT),
                new KeyButtonInformation(47, "{[", 563, ROW_3, WIDTH_S, HEIGHT),
                new KeyButtonInformation(48, "]}", 611, ROW_3, WIDTH_S, HEIGHT),
                new KeyButtonInformation(49, "|\\", 659, ROW_3, WIDTH + 5, HEIGHT),


                new KeyButtonInformation(76, "Delete", 730, ROW_3, WIDTH, HEIGHT),
                new KeyButtonInformation(77, "End", 780, ROW_3, WIDTH, HEIGHT),
                new KeyButtonInformation(78, "Page Down", 830, ROW_3, WIDTH, HEIGHT),

                new KeyButtonInformation(95, "Num 7", 895, ROW_3, WIDTH, HEIGHT),
                new KeyButtonInformation(96, "Num 8", 945, ROW_3, WIDTH, HEIGHT),
                new KeyButtonInformation(97, "Num 9", 995, ROW_3, WIDTH, HEIGHT),
                new KeyButtonInformation(87, "Num +", 1045, ROW_3, WIDTH, HEIGHT*2+5),

                new KeyButtonInformation(57, "CapsLock", 20, ROW_4, WIDTH + 25, HEIGHT),
                new KeyButtonInformation(4, "A", 68 + 25, ROW_4, WIDTH_S, HEIGHT),
                new KeyButtonInformation(22, "S", 68 + (WIDTH + 3) * 1 + 25, ROW_4, WIDTH_S, HEIGHT),
                new KeyButtonInformation(7, "D", 68 + (WIDTH + 3) * 2 + 25, ROW_4, WIDTH_S, HEIGHT),
                new KeyButtonInformation(9, "F", 68 + (WIDTH + 3) * 3 + 25, ROW_4, WIDTH_S, HEIGHT),
                new KeyButtonInformation(10, "G", 68 + (WIDTH + 3) * 4 + 25, ROW_4, WIDTH_S, HEIGHT),
                new KeyButtonInformation(11, "H", 68 + (WIDTH + 3) * 5 + 25, ROW_4, WIDTH_S, HEIGHT),
                new KeyButtonInformation(13, "J", 68 + (WIDTH + 3) * 6 + 25, ROW_4, WIDTH_S, HEIGHT),
                new KeyButtonInformation(14, "K", 68 + (WIDTH + 3) * 7 + 25, ROW_4, WIDTH_S, HEIGHT),
                new KeyButtonInformation(15, "L", 68 + (WIDTH + 3) * 8 + 25, ROW_4, WIDTH_S, HEIGHT),
                new KeyButtonInformation(51, ";", 68 + (WIDTH + 3) * 9 + 25, ROW_4, WIDTH_S, HEIGHT),
                new KeyButtonInformation(52, "\"", 68 + (WIDTH + 3) * 10 + 25, ROW_4, WIDTH_S, HEIGHT),
                new KeyButtonInformation(40, "Enter", 68 + (WIDTH + 3) * 11 + 25, ROW_4, WIDTH * 2-2, HEIGHT),

                            
                new KeyButtonInformation(92, "Num 4", 895, ROW_4, WIDTH, HEIGHT),
                new KeyButtonInformation(93, "Num 5", 945, ROW_4, WIDTH, HEIGHT),
                new KeyButtonInformation(94, "Num 6", 995, ROW_4, WIDTH, HEIGHT),

                new KeyButtonInformation(225, "Left Shift", 20, ROW_5, WIDTH * 2 - 5, HEIGHT),
                new KeyButtonInformation(29, "Z", 68 + 40, ROW_5, WIDTH_S, HEIGHT),
                new KeyButtonInformation(27, "X", 68 + (WIDTH + 3) * 1 + 40, ROW_5, WIDTH_S, HEIGHT),
                new KeyButtonInformation(6, "C", 68 + (WIDTH + 3) * 2 + 40, ROW_5, WIDTH_S, HEIGHT),
                new KeyButtonInformation(25, "V", 68 + (WIDTH + 3) * 3 + 40, ROW_5, WIDTH_S, HEIGHT),
                new KeyButtonInformation(5, "B", 68 + (WIDTH + 3) * 4 + 40, ROW_5, WIDTH_S, HEIGHT),
                new KeyButtonInformation(17, "N", 68 + (WIDTH + 3) * 5 + 40, ROW_5, WIDTH_S, HEIGHT),
                new KeyButtonInformation(16, "M", 68 + (WIDTH + 3) * 6 + 40, ROW_5, WIDTH_S, HEIGHT),
                new KeyButtonInformation(54, "<", 68 + (WIDTH + 3) * 7 + 40, ROW_5, WIDTH_S, HEIGHT),
                new KeyButtonInformation(55, ">", 68 + (WIDTH + 3) * 8 + 40, ROW_5, WIDTH_S, HEIGHT),
                new KeyButtonInformation(56, "?", 68 + (WIDTH + 3) * 9 + 40, ROW_5, WIDTH_S, HEIGHT),
                new KeyButtonInformation(229, "Right Shift", 68 + (WIDTH + 3) * 10 + 40, ROW_5, WIDTH * 2 + 31, HEIGHT),

                new KeyButtonInformation(82, "Up", 780, ROW_5, WIDTH, HEIGHT),

                new KeyButtonInformation(89, "Num 1", 895, ROW_5, WIDTH, HEIGHT),
                new KeyButtonInformation(90, "Num 2", 945, ROW_5, WIDTH, HEIGHT),
                new KeyButtonInformation(91, "Num 3", 995, ROW_5, WIDTH, HEIGHT),
                new KeyButtonInformation(88, "Num Enter", 1045, ROW_5, WIDTH, HEIGHT*2+5),

                new KeyButtonInformation(224, "Left Ctrl", 20, ROW_6, WIDTH_L, HEIGHT),
                new KeyButtonInformation(227, "Left Win", 78, ROW_6, WIDTH_L, HEIGHT),
                new KeyButtonInformation(226, "Left Alt", 136, ROW_6, WIDTH_L, HEIGHT),
                new KeyButtonInformation(44, "Space", 194, ROW_6, 284, HEIGHT),
                new KeyButtonInformation(230, "Right Alt", 482, ROW_6, WIDTH_L, HEIGHT),
                new KeyButtonInformation(231, "Right Win", 540, ROW_6, WIDTH_L, HEIGHT),
                new KeyButtonInformation(101, "Menu", 598, ROW_6, WIDTH_L, HEIGHT),
                new KeyButtonInformation(228, "Right Ctrl", 656, ROW_6, WIDTH_L, HEIGHT),


                new KeyButtonInformation(80, "Left", 730, ROW_6, WIDTH, HEIGHT),
                new KeyButtonInformation(81, "Down", 780, ROW_6, WIDTH, HEIGHT),
                new KeyButtonInformation(79, "Right", 830, ROW_6, WIDTH, HEIGHT),

                new KeyButtonInformation(98, "Num 0", 895, ROW_6, WIDTH*2+5, HEIGHT),
                new KeyButtonInformation(99, "Num .", 995, ROW_6, WIDTH, HEIGHT)
            };
    }
}
