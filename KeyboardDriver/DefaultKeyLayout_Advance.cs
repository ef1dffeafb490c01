/*
 * Defines a more compact variant of the same kind of layout: one static list of key entries built
 * on first use, each giving a numeric code, a label and position and size values drawn from the
 * constants above. Keys here are 35 wide and the blocks sit closer together, with navigation from
 * x 600 and the keypad from x 735. The row constants keep the other layout's six rows 50 apart, so
 * vertical gaps are wider. Entries mix two heights, 35 and 45, chosen per key by HEIGHT or
 * HEIGHT_S.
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
    /// As in the other layout, the class has only constants and a shared static list. The label "-"
    /// appears for both codes 45 and 86, so only the number tells those keys apart.
    /// </summary>
    public class DefaultKeyLayout_Advance
    {
        /// <summary>
        /// Base size is 35. Function, navigation and keypad keys step by 40 (F1 at 75, F2 at 115),
        /// leaving 5 between them. Groups are split by 55 (F4 at 195, F5 at 250).
        /// </summary>
        public const double WIDTH = 35;
        /// <summary>
        /// Rows stay 50 apart, so a HEIGHT key leaves 15 below it. The two-row keypad keys use
        /// HEIGHT*2+5 = 75; for example, Num + runs from 110 to 185.
        /// </summary>
        public const double HEIGHT = 35;
        /// <summary>
        /// WIDTH_S is 33. The digit, A and Z rows step by WIDTH_S + 5 = 38, leaving 5 between
        /// neighbours, so changing WIDTH shifts both width and step.
        /// </summary>
        public const double WIDTH_S = (WIDTH - 2);
        /// <summary>
        /// WIDTH_L is 40. The bottom-row modifiers are placed 45 apart (20, 65, 110), which is this
        /// width plus 5.
        /// </summary>
        public const double WIDTH_L = (WIDTH + 5);
        /// <summary>
        /// Fixed at 45 rather than derived from HEIGHT, so here it is 10 taller than HEIGHT and
        /// leaves only 5 before the next row. The digit row, Q to E, A to Enter, Z to Right Shift,
        /// Delete and Left use it; the other keys use HEIGHT.
        /// </summary>
        public const double HEIGHT_S = 45;

        /// <summary>
        /// Same six values as the other layout, from 10 to 260 in steps of 50. Each entry passes
        /// one of them as its fourth argument.
        /// </summary>
        public const double ROW_1 = 10;
        /// <summary>
        /// Shared by the digit row, the Insert/Home/Page Up group and the keypad's Num Lock row.
        /// </summary>
        public const double ROW_2 = 60;
        /// <summary>
        /// Top letter row. Q sits at 73 and later keys add literal steps of 38, so these x values
        /// do not follow WIDTH changes. Tab is WIDTH + 15 = 50 wide, ending at 70.
        /// </summary>
        public const double ROW_3 = 110;
        /// <summary>
        /// CapsLock is WIDTH_S + 13 + 10 + 4 = 60 wide and ends at 80, before A at 58 + 25 = 83.
        /// Enter sits at 58 + 38 * 11 + 25 = 501 with width WIDTH * 2 - 2 = 68, ending at 569.
        /// Nothing is placed at keypad x 855 in this row.
        /// </summary>
        public const double ROW_4 = 160;
        /// <summary>
        /// Left Shift is WIDTH * 2 + 5 = 75 wide and ends at 95, before Z at 98. Right Shift sits
        /// at 58 + 38 * 10 + 40 = 478 and is WIDTH * 3 - 4 = 101 wide, ending at 579. Up at 640
        /// lines up with Down below it.
        /// </summary>
        public const double ROW_5 = 210;
        /// <summary>
        /// Space at 155 is 219 wide and ends at 374, before Right Alt at 378. Num 0 at 735 is 75
        /// wide and ends at 810, so Num . sits at 815 and x 855 is left to Num Enter from ROW_5.
        /// </summary>
        public const double ROW_6 = 260;

        /// <summary>
        /// Digit-row trace: "1" sits at 58 and each key adds 38, so "=" lands at 58 + 38 * 11 = 476
        /// and Backspace at 514 with width WIDTH + 21 = 56, ending at 570. The |\ key at 529 plus
        /// WIDTH + 5 = 40 ends at 569, so the main block's right edge stays clear of the navigation
        /// keys at 600. The list is one static instance, so any change made through it is seen by
        /// every reader.
        /// </summary>
        public static List<KeyButtonInformation> DefaultKeys = new List<KeyButtonInformation>
            {
                new KeyButtonInformation(41, "Esc", 20, ROW_1, WIDTH, HEIGHT),

                new KeyButtonInformation(58, "F1", 75, ROW_1, WIDTH, HEIGHT),
                new KeyButtonInformation(59, "F2", 115, ROW_1, WIDTH, HEIGHT),
                new KeyButtonInformation(60, "F3", 155, ROW_1, WIDTH, HEIGHT),
                new KeyButtonInformation(61, "F4", 195, ROW_1, WIDTH, HEIGHT),

                new KeyButtonInformation(62, "F5", 250, ROW_1, WIDTH, HEIGHT),
                new KeyButtonInformation(63, "F6", 290, ROW_1, WIDTH, HEIGHT),
                new KeyButtonInformation(64, "F7", 330, ROW_1, WIDTH, HEIGHT),
                new KeyButtonInformation(65, "F8", 370, ROW_1, WIDTH, HEIGHT),

                new KeyButtonInformation(66, "F9", 425, ROW_1, WIDTH, HEIGHT),
                new KeyButtonInformation(67, "F10", 465, ROW_1, WIDTH, HEIGHT),
                new KeyButtonInformation(68, "F11", 505, ROW_1, WIDTH, HEIGHT),
                new KeyButtonInformation(69, "F12", 545, ROW_1, WIDTH, HEIGHT),

                new KeyButtonInformation(70, "Print Screen", 600, ROW_1, WIDTH, HEIGHT),
                new KeyButtonInformation(71, "Scroll Lock", 640, ROW_1, WIDTH, HEIGHT),
                new KeyButtonInformation(72, "Pause Break", 680, ROW_1, WIDTH, HEIGHT),


                new KeyButtonInformation(53, "~", 20, ROW_2, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(30, "1", 58, ROW_2, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(31, "2", 58 + (WIDTH_S + 5) * 1, ROW_2, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(32, "3", 58 + (WIDTH_S + 5) * 2, ROW_2, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(33, "4", 58 + (WIDTH_S + 5) * 3, ROW_2, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(34, "5", 58 + (WIDTH_S + 5) * 4, ROW_2, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(35, "6", 58 + (WIDTH_S + 5) * 5, ROW_2, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(36, "7", 58 + (WIDTH_S + 5) * 6, ROW_2, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(37, "8", 58 + (WIDTH_S + 5) * 7, ROW_2, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(38, "9", 58 + (WIDTH_S + 5) * 8, ROW_2, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(39, "0", 58 + (WIDTH_S + 5) * 9, ROW_2, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(45, "-", 58 + (WIDTH_S + 5) * 10, ROW_2, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(46, "=", 58 + (WIDTH_S + 5) * 11, ROW_2, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(42, "Backspace", 58 + (WIDTH_S + 5) * 12, ROW_2, WIDTH + 21, HEIGHT_S),

                new KeyButtonInformation(73, "Insert", 600, ROW_2, WIDTH, HEIGHT),
                new KeyButtonInformation(74, "Home", 640, ROW_2, WIDTH, HEIGHT),
                new KeyButtonInformation(75, "Page Up", 680, ROW_2, WIDTH, HEIGHT),

                new KeyButtonInformation(83, "Num Lock", 735, ROW_2, WIDTH, HEIGHT),
                new KeyButtonInformation(84, "/", 775, ROW_2, WIDTH, HEIGHT),
                new KeyButtonInformation(85, "*", 815, ROW_2, WIDTH, HEIGHT),
                new KeyButtonInformation(86, "-", 855, ROW_2, WIDTH, HEIGHT),


                new KeyButtonInformation(43, "Tab", 20, ROW_3, WIDTH + 15, HEIGHT),
                new KeyButtonInformation(20, "Q", 73, ROW_3, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(26, "W", 111, ROW_3, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(8, "E", 149, ROW_3, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(21, "R", 187, ROW_3, WIDTH_S, HEIGHT),
                new KeyButtonInformation(23, "T", 225, ROW_3, WIDTH_S, HEIGHT),
                new KeyButtonInformation(28, "Y", 263, ROW_3, WIDTH_S, HEIGHT),
                new KeyButtonInformation(24, "U", 301, ROW_3, WIDTH_S, HEIGHT),
                new KeyButtonInformation(12, "I", 339, ROW_3, WIDTH_S, HEIGHT),
                new KeyButtonInformation(18, "O", 377, ROW_3, WIDTH_S, HEIGHT),
                new KeyButtonInformation(19, "P", 415, ROW_3, WIDTH_S, HEIGHT),
                new KeyButtonInformation(47, "{[", 453, ROW_3, WIDTH_S, HEIGHT),
                new KeyButtonInformation(48, "]}", 491, ROW_3, WIDTH_S, HEIGHT),
                new KeyButtonInformation(49, "|\\", 529, ROW_3, WIDTH + 5, HEIGHT),


                new KeyButtonInformation(76, "Delete", 600, ROW_3, WIDTH, HEIGHT_S),
                new KeyButtonInformation(77, "End", 640, ROW_3, WIDTH, HEIGHT),
                new KeyButtonInformation(78, "Page Down", 680, ROW_3, WIDTH, HEIGHT),

                new KeyButtonInformation(95, "Num 7", 735, ROW_3, WIDTH, HEIGHT),
                new KeyButtonInformation(96, "Num 8", 775, ROW_3, WIDTH, HEIGHT),
                new KeyButtonInformation(97, "Num 9", 815, ROW_3, WIDTH, HEIGHT),
                new KeyButtonInformation(87, "Num +", 855, ROW_3, WIDTH, HEIGHT*2+5),

                new KeyButtonInformation(57, "CapsLock", 20, ROW_4, WIDTH_S + 13 + 10 + 4, HEIGHT),
                new KeyButtonInformation(4,  "A", 58 + 25, ROW_4, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(22, "S", 58 + (WIDTH_S + 5) * 1 + 25, ROW_4, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(7,  "D", 58 + (WIDTH_S + 5) * 2 + 25, ROW_4, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(9,  "F", 58 + (WIDTH_S + 5) * 3 + 25, ROW_4, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(10, "G", 58 + (WIDTH_S + 5) * 4 + 25, ROW_4, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(11, "H", 58 + (WIDTH_S + 5) * 5 + 25, ROW_4, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(13, "J", 58 + (WIDTH_S + 5) * 6 + 25, ROW_4, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(14, "K", 58 + (WIDTH_S + 5) * 7 + 25, ROW_4, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(15, "L", 58 + (WIDTH_S + 5) * 8 + 25, ROW_4, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(51, ";", 58 + (WIDTH_S + 5) * 9 + 25, ROW_4, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(52, "\"", 58 + (WIDTH_S + 5) * 10 + 25, ROW_4, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(40, "Enter", 58 + (WIDTH_S + 5) * 11 + 25, ROW_4, WIDTH * 2-2, HEIGHT_S),

                new KeyButtonInformation(92, "Num 4", 735, ROW_4, WIDTH, HEIGHT),
                new KeyButtonInformation(93, "Num 5", 775, ROW_4, WIDTH, HEIGHT),
                new KeyButtonInformation(94, "Num 6", 815, ROW_4, WIDTH, HEIGHT),

                new KeyButtonInformation(225, "Left Shift", 20, ROW_5, WIDTH * 2+5, HEIGHT),
                new KeyButtonInformation(29, "Z", 58 + 40, ROW_5, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(27, "X", 58 + (WIDTH_S + 5) * 1 + 40, ROW_5, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(6, "C", 58 + (WIDTH_S + 5) * 2 + 40, ROW_5, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(25, "V", 58 + (WIDTH_S+5) * 3 + 40, ROW_5, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(5, "B", 58 + (WIDTH_S + 5) * 4 + 40, ROW_5, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(17, "N", 58 + (WIDTH_S + 5) * 5 + 40, ROW_5, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(16, "M", 58 + (WIDTH_S + 5) * 6 + 40, ROW_5, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(54, "<", 58 + (WIDTH_S + 5) * 7 + 40, ROW_5, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(55, ">", 58 + (WIDTH_S + 5) * 8 + 40, ROW_5, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(56, "?", 58 + (WIDTH_S + 5) * 9 + 40, ROW_5, WIDTH_S, HEIGHT_S),
                new KeyButtonInformation(229, "Right Shift", 58 + (WIDTH_S + 5) * 10 + 40, ROW_5, WIDTH * 3 - 4, HEIGHT_S),

                new KeyButtonInformation(82, "Up", 640, ROW_5, WIDTH, HEIGHT),

                new KeyButtonInformation(89, "Num 1", 735, ROW_5, WIDTH, HEIGHT),
                new KeyButtonInformation(90, "Num 2", 775, ROW_5, WIDTH, HEIGHT),
                new KeyButtonInformation(91, "Num 3", 815, ROW_5, WIDTH, HEIGHT),
                new KeyButtonInformation(88, "Num Enter", 855, ROW_5, WIDTH, HEIGHT*2+5),

                new KeyButtonInformation(224, "Left Ctrl",  20,  ROW_6, WIDTH_L, HEIGHT),
                new KeyButtonInformation(227, "Left Win",   65,  ROW_6, WIDTH_L, HEIGHT),
                new KeyButtonInformation(226, "Left Alt",   110, ROW_6, WIDTH_L, HEIGHT),
                new KeyButtonInformation(44,  "Space",      155, ROW_6, 219, HEIGHT),
                new KeyButtonInformation(230, "Right Alt",  378, ROW_6, WIDTH_L, HEIGHT),
                new KeyButtonInformation(231, "Right Win",  423, ROW_6, WIDTH_L, HEIGHT),
                new KeyButtonInformation(101, "Menu",       468, ROW_6, WIDTH_L, HEIGHT),
                new KeyButtonInformation(228, "Right Ctrl", 513, ROW_6, WIDTH_L, HEIGHT),


                new KeyButtonInformation(80, "Left", 600, ROW_6, WIDTH, HEIGHT_S),
                new KeyButtonInformation(81, "Down", 640, ROW_6, WIDTH, HEIGHT),
                new KeyButtonInformation(79, "Right", 680, ROW_6, WIDTH, HEIGHT),

                new KeyButtonInformation(98, "Num 0", 735, ROW_6, WIDTH*2+5, HEIGHT),
                new KeyButtonInformation(99, "Num .", 815, ROW_6, WIDTH, HEIGHT)
            };
    }
}
