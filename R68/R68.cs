/*
 * Describes one keyboard model for the HyOHIDKeyboard base: a drawn layout of 68 keys, two default
 * key-assignment tables (plain and Fn layer) and one LED effect table, each exposed through a
 * base-class override. The layout pairs every key code with a label and a rectangle placed on five
 * rows, using the static row and size fields below. Both assignment tables list the same 68 key
 * codes in the same order as the layout, so a key's index matches across all three lists. The
 * layout is built per instance, while the assignment tables are static and shared by every
 * instance.
 */
using System.Collections.ObjectModel;

namespace BelteTor
{
    /// <summary>
    /// Adds no logic of its own: every member is either fixed data or a property that returns that
    /// data, so changing this model means editing the tables and keeping their key codes and order
    /// in step.
    /// </summary>
    public class R68 : HyOHIDKeyboard, ITravel, ILed
    {
        /// <summary>
        /// Each entry is key code, label, x, y, width, height, then a constant 1. Standard keys are
        /// 40 wide on a 45 pitch, which leaves a 5-unit gap, and a wider key pushes later keys
        /// right by its extra width. For example, Tab sits at x 10 and is 60 wide, so it ends at 70
        /// and Q starts at 10+65 = 75. Every row's last key sits at x 660 and ends at 700, giving
        /// all rows one right edge. Backspace, for instance, starts at 10+45*13 = 595 and is 60
        /// wide, ending at 655 with the 5 gap before Home.
        /// </summary>
        private ObservableCollection<KeyButtonInformation> _keyButtonInformations =
           new ObservableCollection<KeyButtonInformation>
           {
                    new KeyButtonInformation(0x00000029,"ESC", 10, Row1, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x0000001E,"F1", 10+45, Row1, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x0000001F,"F2", 10+45*2, Row1, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000020,"F3", 10+45*3, Row1, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000021,"F4", 10+45*4, Row1, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000022,"F5", 10+45*5, Row1, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000023,"F6", 10+45*6, Row1, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000024,"F7", 10+45*7, Row1, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000025,"F8", 10+45*8, Row1, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000026,"F9", 10+45*9, Row1, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000027,"F10", 10+45*10, Row1, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x0000002D,"F11", 10+45*11, Row1, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x0000002E,"F12", 10+45*12, Row1, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x0000002A,"Backspace", 10+45*13,Row1, WIDTH+20,HEIGHT, 1),
                    new KeyButtonInformation(0x0000004A,"Home", 660,Row1, WIDTH,HEIGHT, 1),


                    new KeyButtonInformation(0x0000002B,"Tab", 10,Row2, WIDTH+20,HEIGHT, 1),
                    new KeyButtonInformation(0x00000014,"Q", 10+65,Row2, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x0000001A,"W", 10+65+45,Row2, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000008,"E", 10+65+45*2,Row2, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000015,"R", 10+65+45*3,Row2, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000017,"T", 10+65+45*4,Row2, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x0000001C,"Y", 10+65+45*5,Row2, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000018,"U", 10+65+45*6,Row2, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x0000000C,"I", 10+65+45*7,Row2, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000012,"O", 10+65+45*8,Row2, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000013,"P", 10+65+45*9,Row2, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x0000002F,"[", 10+65+45*10,Row2, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000030,"]",10+65+45*11,Row2, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000031,"\\",10+65+45*12,Row2, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x0000004c,"Delete", 660,Row2, WIDTH,HEIGHT, 1),


                    new KeyButtonInformation(0x00000039,"Caps Lock", 10, Row3, WIDTH+30,HEIGHT, 1),
                    new KeyButtonInformation(0x00000004,"A",10+30+45*1,Row3, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000016,"S",10+30+45*2,Row3, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000007,"D",10+30+45*3,Row3, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000009,"F",10+30+45*4,Row3, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x0000000A,"G",10+30+45*5,Row3, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x0000000B,"H",10+30+45*6,Row3, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x0000000D,"J",10+30+45*7,Row3, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x0000000E,"K",10+30+45*8,Row3, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x0000000F,"L",10+30+45*9,Row3, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000033,";",10+30+45*10,Row3, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000034,"'",10+30+45*11,Row3, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000028,"Enter",10+30+45*12,Row3, WIDTH+35,HEIGHT, 1),
                    new KeyButtonInformation(0x0000004b,"Page Up", 660,Row3, WIDTH,HEIGHT, 1),



                    new KeyButtonInformation(0x000000e1,"Left Shift", 10,Row4, WIDTH+50,HEIGHT, 1),
                    new KeyButtonInformation(0x0000001D,"Z", 105,Row4, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x0000001B,"X", 150,Row4, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000006,"C", 195,Row4, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000019,"V", 240,Row4, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000005,"B", 285,Row4, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000011,"N", 330,Row4, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000010,"M", 375,Row4, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000036,",", 420,Row4, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000037,".", 465,Row4, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000038,"/", 510,Row4, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x000000e5,"Right Shift",555,Row4, WIDTH+15,HEIGHT, 1),
                    new KeyButtonInformation(0x00000052,"Up",615,Row4, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x0000004E,"Page Dn",660,Row4, WIDTH,HEIGHT, 1),



                    new KeyButtonInformation(0x000000E0,"Left Ctrl",10,Row5, WIDTH+10,HEIGHT, 1),
                    new KeyButtonInformation(0x000000E3,"Left Win",65,Row5, WIDTH+10,HEIGHT, 1),
                    new KeyButtonInformation(0x000000E2,"Left Alt", 120,Row5, WIDTH+10,HEIGHT, 1),
                    new KeyButtonInformation(0x0000002C,"Space",175,Row5, WIDTH + 215,HEIGHT, 1),
                    new KeyButtonInformation(0x000000E6,"Right Alt",435,Row5, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x0000F000,"Fn", 480,Row5, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x000000E4,"Right Ctrl",525,Row5, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000050,"Left", 570,Row5, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x00000051,"Down", 615,Row5, WIDTH,HEIGHT, 1),
                    new KeyButtonInformation(0x0000004f,"Right", 660,Row5, WIDTH,HEIGHT, 1),

           };


        /// <summary>
        /// C# runs instance field initializers before the base constructor call. If the base
        /// constructor reads KeyButtonInformations, it therefore already sees the full 68-key list.
        /// Both constructors hand the same two fixed values to the base.
        /// </summary>
        public R68():base(0x2e3c, 0x5745) { }
        /// <summary>
        /// Same fixed values as the parameterless constructor. deviceObject is only forwarded, and
        /// this class never stores or reads it.
        /// </summary>
        public R68(object deviceObject) : base(0x2e3c, 0x5745, deviceObject) { }
        /// <summary>
        /// Static initializers run in textual order before any instance exists, which is why the
        /// instance layout initializer above can read these fields. That order yields Row1 10, Row2
        /// 60, Row3 110, Row4 160, Row5 210. If Row2 were moved above Row1, it would read Row1's
        /// default 0 and land at 50.
        /// </summary>
        public static double Row1 = 10;
        /// <summary>
        /// Row2 to Row5 are computed once, so assigning Row1 later moves none of them. Keys already
        /// created also keep the numbers they were given.
        /// </summary>
        public static double Row2 = Row1 + 50;
        public static double Row3 = Row2 + 50;
        public static double Row4 = Row3 + 50;
        /// <summary>
        /// A 50 step against HEIGHT 40 leaves a 10-unit gap between rows. With the 10 top margin,
        /// Row5's keys end at 210+40 = 250, the layout's bottom edge.
        /// </summary>
        public static double Row5 = Row4 + 50;

        /// <summary>
        /// Every key in the layout uses this height unchanged. Only widths vary between keys.
        /// </summary>
        public static double HEIGHT = 40;
        /// <summary>
        /// Wider keys are written as WIDTH plus an extra. Space is WIDTH + 215 = 255 wide and spans
        /// x 175 to 430, so Right Alt at 435 keeps the 5 gap. Left Shift at WIDTH + 50 ends at 100,
        /// so Z starts at 105.
        /// </summary>
        public static double WIDTH = 40;
        public static double OFFSET = 2;

        /// <summary>
        /// Returns this instance's own collection on every call, not a copy. Items added or removed
        /// through it show up in later reads and raise the collection's change notifications.
        /// </summary>
        public override ObservableCollection<KeyButtonInformation> KeyButtonInformations => _keyButtonInformations;
        /// <summary>
        /// A jagged array whose only row holds 15 byte values. They are fixed here and handed on as
        /// written, with nothing in this class computing or checking them.
        /// </summary>
        private byte[][] _ledEffects = new byte[][]
        {
            new byte[]
            {
                 0x09,0x0B,0x0C,0x0D, 0x0E,0x10,0x0F, 0x08, 0x11,0x14,0x0A,0x12,0x13,0x15,0x17
            },
        };
        /// <summary>
        /// Hands out the instance's own array. Writes through the returned reference change what
        /// this keyboard reports from then on.
        /// </summary>
        public override byte[][] LedEffects => _ledEffects;

        /// <summary>
        /// Each entry is key code, a type value, then a five-byte payload. Every entry but Fn uses
        /// type 0x06. For ordinary keys byte 0 is zero and byte 1 repeats the key code; for
        /// example, the key labelled A (0x04) maps to {0,0x04,0,0,0}. For the seven Ctrl, Shift,
        /// Alt and Win keys, byte 1 is zero and byte 0 holds one set bit instead: Left Ctrl 0x01,
        /// Left Shift 0x02, Left Alt 0x04, Left Win 0x08, Right Ctrl 0x10, Right Shift 0x20, Right
        /// Alt 0x40. Fn (0xF000) carries the same payload as Right Alt and differs only in type
        /// 0x0a.
        /// </summary>
        private static readonly ProfileKeyButtonParam[] s_keyMap = new ProfileKeyButtonParam[]
        {
                new ProfileKeyButtonParam(0x00000029,0x06,new byte[] { 0,0x29,0,0,0 }),
                new ProfileKeyButtonParam(0x0000001E,0x06,new byte[] { 0,0x1E,0,0,0 }),
                new ProfileKeyButtonParam(0x0000001F,0x06,new byte[] { 0,0x1F,0,0,0 }),
                new ProfileKeyButtonParam(0x00000020,0x06,new byte[] { 0,0x20,0,0,0 }),
                new ProfileKeyButtonParam(0x00000021,0x06,new byte[] { 0,0x21,0,0,0 }),
                new ProfileKeyButtonParam(0x00000022,0x06,new byte[] { 0,0x22,0,0,0 }),
                new ProfileKeyButtonParam(0x00000023,0x06,new byte[] { 0,0x23,0,0,0 }),
                new ProfileKeyButtonParam(0x00000024,0x06,new byte[] { 0,0x24,0,0,0 }),
                new ProfileKeyButtonParam(0x00000025,0x06,new byte[] { 0,0x25,0,0,0 }),
                new ProfileKeyButtonParam(0x00000026,0x06,new byte[] { 0,0x26,0,0,0 }),
                new ProfileKeyButtonParam(0x00000027,0x06,new byte[] { 0,0x27,0,0,0 }),
                new ProfileKeyButtonParam(0x0000002D,0x06,new byte[] { 0,0x2D,0,0,0 }),
                new ProfileKeyButtonParam(0x0000002E,0x06,new byte[] { 0,0x2E,0,0,0 }),
                new ProfileKeyButtonParam(0x0000002A,0x06,new byte[] { 0,0x2A,0,0,0 }),
                new ProfileKeyButtonParam(0x0000004A,0x06,new byte[] { 0,0x4A,0,0,0 }),

                new ProfileKeyButtonParam(0x0000002B,0x06,new byte[] { 0,0x2B,0,0,0 }),
                new ProfileKeyButtonParam(0x00000014,0x06,new byte[] { 0,0x14,0,0,0 }),
                new ProfileKeyButtonParam(0x0000001A,0x06,new byte[] { 0,0x1A,0,0,0 }),
                new ProfileKeyButtonParam(0x00000008,0x06,new byte[] { 0,0x08,0,0,0 }),
                new ProfileKeyButtonParam(0x00000015,0x06,new byte[] { 0,0x15,0,0,0 }),
                new ProfileKeyButtonParam(0x00000017,0x06,new byte[] { 0,0x17,0,0,0 }),
                new ProfileKeyButtonParam(0x0000001C,0x06,new byte[] { 0,0x1C,0,0,0 }),
                new ProfileKeyButtonParam(0x00000018,0x06,new byte[] { 0,0x18,0,0,0 }),
                new ProfileKeyButtonParam(0x0000000C,0x06,new byte[] { 0,0x0C,0,0,0 }),
                new ProfileKeyButtonParam(0x00000012,0x06,new byte[] { 0,0x12,0,0,0 }),
                new ProfileKeyButtonParam(0x00000013,0x06,new byte[] { 0,0x13,0,0,0 }),
                new ProfileKeyButtonParam(0x0000002F,0x06,new byte[] { 0,0x2F,0,0,0 }),
                new ProfileKeyButtonParam(0x00000030,0x06,new byte[] { 0,0x30,0,0,0 }),
                new ProfileKeyButtonParam(0x00000031,0x06,new byte[] { 0,0x31,0,0,0 }),
                new ProfileKeyButtonParam(0x0000004C,0x06,new byte[] { 0,0x4C,0,0,0 }),

                new ProfileKeyButtonParam(0x00000039,0x06,new byte[] { 0,0x39,0,0,0 }),
                new ProfileKeyButtonParam(0x00000004,0x06,new byte[] { 0,0x04,0,0,0 }),
                new ProfileKeyButtonParam(0x00000016,0x06,new byte[] { 0,0x16,0,0,0 }),
                new ProfileKeyButtonParam(0x00000007,0x06,new byte[] { 0,0x07,0,0,0 }),
                new ProfileKeyButtonParam(0x00000009,0x06,new byte[] { 0,0x09,0,0,0 }),
                new ProfileKeyButtonParam(0x0000000A,0x06,new byte[] { 0,0x0A,0,0,0 }),
                new ProfileKeyButtonParam(0x0000000B,0x06,new byte[] { 0,0x0B,0,0,0 }),
                new ProfileKeyButtonParam(0x0000000D,0x06,new byte[] { 0,0x0D,0,0,0 }),
                new ProfileKeyButtonParam(0x0000000E,0x06,new byte[] { 0,0x0E,0,0,0 }),
                new ProfileKeyButtonParam(0x0000000F,0x06,new byte[] { 0,0x0F,0,0,0 }),
                new ProfileKeyButtonParam(0x00000033,0x06,new byte[] { 0,0x33,0,0,0 }),
                new ProfileKeyButtonParam(0x00000034,0x06,new byte[] { 0,0x34,0,0,0 }),
                new ProfileKeyButtonParam(0x00000028,0x06,new byte[] { 0,0x28,0,0,0 }),
                new ProfileKeyButtonParam(0x0000004B,0x06,new byte[] { 0,0x4B,0,0,0 }),

                new ProfileKeyButtonParam(0x000000E1,0x06,new byte[] { 0x02,0,0,0,0 }),
                new ProfileKeyButtonParam(0x0000001D,0x06,new byte[] { 0,0x1D,0,0,0 }),
                new ProfileKeyButtonParam(0x0000001B,0x06,new byte[] { 0,0x1B,0,0,0 }),
                new ProfileKeyButtonParam(0x00000006,0x06,new byte[] { 0,0x06,0,0,0 }),
                new ProfileKeyButtonParam(0x00000019,0x06,new byte[] { 0,0x19,0,0,0 }),
                new ProfileKeyButtonParam(0x00000005,0x06,new byte[] { 0,0x05,0,0,0 }),
                new ProfileKeyButtonParam(0x00000011,0x06,new byte[] { 0,0x11,0,0,0 }),
                new ProfileKeyButtonParam(0x00000010,0x06,new byte[] { 0,0x10,0,0,0 }),
                new ProfileKeyButtonParam(0x00000036,0x06,new byte[] { 0,0x36,0,0,0 }),
                new ProfileKeyButtonParam(0x00000037,0x06,new byte[] { 0,0x37,0,0,0 }),
                new ProfileKeyButtonParam(0x00000038,0x06,new byte[] { 0,0x38,0,0,0 }),
                new ProfileKeyButtonParam(0x000000E5,0x06,new byte[] { 0x20,0,0,0,0 }),
                new ProfileKeyButtonParam(0x00000052,0x06,new byte[] { 0,0x52,0,0,0 }),
                new ProfileKeyButtonParam(0x0000004E,0x06,new byte[] { 0,0x4e,0,0,0 }),

                new ProfileKeyButtonParam(0x000000E0,0x06,new byte[] { 0x01,0,0,0,0 }),
                new ProfileKeyButtonParam(0x000000E3,0x06,new byte[] { 0x08,0,0,0,0 }),
                new ProfileKeyButtonParam(0x000000E2,0x06,new byte[] { 0x04,0,0,0,0 }),
                new ProfileKeyButtonParam(0x0000002C,0x06,new byte[] { 0,0x2C,0,0,0 }),
                new ProfileKeyButtonParam(0x000000E6,0x06,new byte[] { 0x40,0x00,0,0,0 }),
                new ProfileKeyButtonParam(0x0000F000,0x000a,new byte[] { 0x40,0x00,0,0,0 }),
                new ProfileKeyButtonParam(0x000000E4,0x06,new byte[] { 0x10,0,0,0,0 }),
                new ProfileKeyButtonParam(0x00000050,0x06,new byte[] { 0,0x50,0,0,0 }),
                new ProfileKeyButtonParam(0x00000051,0x06,new byte[] { 0,0x51,0,0,0 }),
                new ProfileKeyButtonParam(0x0000004f,0x06,new byte[] { 0,0x4f,0,0,0 })
        };
        /// <summary>
        /// Fn-layer defaults, in the same key order as s_keyMap. Most entries repeat the plain
        /// mapping, including Backspace, Space, Enter and the shift keys. Where byte 1 changes
        /// under type 0x06, ESC gets 0x35. The keys with codes 0x1E through 0x2E, labelled F1 to
        /// F12 in the layout, get byte 1 from 0x3A upward by one per key to 0x45. For example, F3
        /// (0x20) is the third of these and gets 0x3C. The remaining changed keys switch to other
        /// type values, with payloads that no longer echo the key code.
        /// </summary>
        private static readonly ProfileKeyButtonParam[] s_fnKeyMap = new ProfileKeyButtonParam[]
        {
                new ProfileKeyButtonParam(0x00000029,0x06,new byte[] { 0,0x35,0,0,0 }),
                new ProfileKeyButtonParam(0x0000001E,0x06,new byte[] { 0,0x3A,0,0,0 }),
                new ProfileKeyButtonParam(0x0000001F,0x06,new byte[] { 0,0x3B,0,0,0 }),
                new ProfileKeyButtonParam(0x00000020,0x06,new byte[] { 0,0x3C,0,0,0 }),
                new ProfileKeyButtonParam(0x00000021,0x06,new byte[] { 0,0x3D,0,0,0 }),
                new ProfileKeyButtonParam(0x00000022,0x06,new byte[] { 0,0x3E,0,0,0 }),
                new ProfileKeyButtonParam(0x00000023,0x06,new byte[] { 0,0x3F,0,0,0 }),
                new ProfileKeyButtonParam(0x00000024,0x06,new byte[] { 0,0x40,0,0,0 }),
                new ProfileKeyButtonParam(0x00000025,0x06,new byte[] { 0,0x41,0,0,0 }),
                new ProfileKeyButtonParam(0x00000026,0x06,new byte[] { 0,0x42,0,0,0 }),
                new ProfileKeyButtonParam(0x00000027,0x06,new byte[] { 0,0x43,0,0,0 }),
                new ProfileKeyButtonParam(0x0000002D,0x06,new byte[] { 0,0x44,0,0,0 }),
                new ProfileKeyButtonParam(0x0000002E,0x06,new byte[] { 0,0x45,0,0,0 }),
                new ProfileKeyButtonParam(0x0000002A,0x06,new byte[] { 0,0x2A,0,0,0 }),
                new ProfileKeyButtonParam(0x0000004A,0x1E,new byte[] { 0x01,0x01,0,0,0 }),

                new ProfileKeyButtonParam(0x0000002B,0x2C,new byte[] { 0,0x03,0,0,0 }),
                new ProfileKeyButtonParam(0x00000014,0xDD,new byte[] { 0,0x14,0,0,0 }),
                new ProfileKeyButtonParam(0x0000001A,0x06,new byte[] { 0,0x1A,0,0,0 }),
                new ProfileKeyButtonParam(0x00000008,0x06,new byte[] { 0,0x08,0,0,0 }),
                new ProfileKeyButtonParam(0x00000015,0x06,new byte[] { 0,0x15,0,0,0 }),
                new ProfileKeyButtonParam(0x00000017,0x06,new byte[] { 0,0x17,0,0,0 }),
                new ProfileKeyButtonParam(0x0000001C,0x06,new byte[] { 0,0x1C,0,0,0 }),
                new ProfileKeyButtonParam(0x00000018,0x06,new byte[] { 0,0x18,0,0,0 }),
                new ProfileKeyButtonParam(0x0000000C,0x06,new byte[] { 0,0x0C,0,0,0 }),
                new ProfileKeyButtonParam(0x00000012,0x06,new byte[] { 0,0x12,0,0,0 }),
                new ProfileKeyButtonParam(0x00000013,0x06,new byte[] { 0,0x13,0,0,0 }),
                new ProfileKeyButtonParam(0x0000002F,0x06,new byte[] { 0,0x2F,0,0,0 }),
                new ProfileKeyButtonParam(0x00000030,0x06,new byte[] { 0,0x30,0,0,0 }),
                new ProfileKeyButtonParam(0x00000031,0x06,new byte[] { 0,0x31,0,0,0 }),
                new ProfileKeyButtonParam(0x0000004C,0x1E,new byte[] { 0x00,0x00,0,0,0 }),

                new ProfileKeyButtonParam(0x00000039,0x06,new byte[] { 0,0x39,0,0,0 }),
                new ProfileKeyButtonParam(0x00000004,0x2D,new byte[] { 0x00,0x00,0,0,0 }),
                new ProfileKeyButtonParam(0x00000016,0x06,new byte[] { 0,0x16,0,0,0 }),
                new ProfileKeyButtonParam(0x00000007,0x06,new byte[] { 0,0x07,0,0,0 }),
                new ProfileKeyButtonParam(0x00000009,0x06,new byte[] { 0,0x09,0,0,0 }),
                new ProfileKeyButtonParam(0x0000000A,0x06,new byte[] { 0,0x0A,0,0,0 }),
                new ProfileKeyButtonParam(0x0000000B,0x06,new byte[] { 0,0x0B,0,0,0 }),
                new ProfileKeyButtonParam(0x0000000D,0x06,new byte[] { 0,0x0D,0,0,0 }),
                new ProfileKeyButtonParam(0x0000000E,0x06,new byte[] { 0,0x0E,0,0,0 }),
                new ProfileKeyButtonParam(0x0000000F,0x06,new byte[] { 0,0x0F,0,0,0 }),
                new ProfileKeyButtonParam(0x00000033,0x06,new byte[] { 0,0x33,0,0,0 }),
                new ProfileKeyButtonParam(0x00000034,0x06,new byte[] { 0,0x34,0,0,0 }),
                new ProfileKeyButtonParam(0x00000028,0x06,new byte[] { 0,0x28,0,0,0 }),
                new ProfileKeyButtonParam(0x0000004B,0x06,new byte[] { 0,0x4B,0,0,0 }),

                new ProfileKeyButtonParam(0x000000E1,0x06,new byte[] { 0x02,0,0,0,0 }),
                new ProfileKeyButtonParam(0x0000001D,0x37,new byte[] { 0x02,0,0,0,0 }),
                new ProfileKeyButtonParam(0x0000001B,0x37,new byte[] { 0x02,0x02,0x01,0,0 }),
                new ProfileKeyButtonParam(0x00000006,0x37,new byte[] { 0x02,0x02,0x02,0,0 }),
                new ProfileKeyButtonParam(0x00000019,0x06,new byte[] { 0x00,0x19,0,0,0 }),
                new ProfileKeyButtonParam(0x00000005,0x06,new byte[] { 0,0x05,0,0,0 }),
                new ProfileKeyButtonParam(0x00000011,0xDC,new byte[] { 0x00,0x00,0,0,0 }),
                new ProfileKeyButtonParam(0x00000010,0xDC,new byte[] { 0x00,0x00,0,0,0 }),
                new ProfileKeyButtonParam(0x00000036,0x06,new byte[] { 0,0x36,0,0,0 }),
                new ProfileKeyButtonParam(0x00000037,0x06,new byte[] { 0,0x37,0,0,0 }),
                new ProfileKeyButtonParam(0x00000038,0x06,new byte[] { 0,0x38,0,0,0 }),
                new ProfileKeyButtonParam(0x000000E5,0x06,new byte[] { 0x20,0,0,0,0 }),
                new ProfileKeyButtonParam(0x00000052,0x36,new byte[] { 0x01,0x00,0x01,0,0 }),
                new ProfileKeyButtonParam(0x0000004E,0xDE,new byte[] { 0x00,0x00,0,0,0 }),

                new ProfileKeyButtonParam(0x000000E0,0x06,new byte[] { 0x01,0,0,0,0 }),
                new ProfileKeyButtonParam(0x000000E3,0x2F,new byte[] { 0x00,0x00,0,0,0 }),
                new ProfileKeyButtonParam(0x000000E2,0x06,new byte[] { 0x04,0,0,0,0 }),
                new ProfileKeyButtonParam(0x0000002C,0x06,new byte[] { 0,0x2C,0,0,0 }),
                new ProfileKeyButtonParam(0x000000E6,0x06,new byte[] { 0x40,0x00,0,0,0 }),
                new ProfileKeyButtonParam(0x0000F000,0x0a,new byte[] { 0x40,0x00,0,0,0 }),
                new ProfileKeyButtonParam(0x000000E4,0x0a,new byte[] { 0x41,0x00,0,0,0 }),
                new ProfileKeyButtonParam(0x00000050,0x30,new byte[] { 0x00,0x00,0,0,0 }),
                new ProfileKeyButtonParam(0x00000051,0x36,new byte[] { 0x01,0x00,0,0,0 }),
                new ProfileKeyButtonParam(0x0000004f,0x30,new byte[] { 0x00,0x01,0,0,0 })
        };
        /// <summary>
        /// Both default-profile properties return the shared static arrays themselves. readonly
        /// only fixes the array reference, so a caller writing into an element changes the defaults
        /// for every instance. Each key code appears exactly once per table, and code 0x0000F000 is
        /// the Fn key in all three lists.
        /// </summary>
        public override ProfileKeyButtonParam[] KeyButtonDefaultProfiles => s_keyMap;
        /// <summary>
        /// Among the type changes in the Fn table, Left and Right share type 0x30 and differ only
        /// in byte 1 (0 versus 1). Up and Down share type 0x36 and differ only in byte 2. Z, X and
        /// C share type 0x37 with byte 0 of 0x02, and bytes 1 and 2 set them apart: Z {0,0}, X
        /// {2,1}, C {2,2}. N and M carry identical 0xDC entries apart from the key code. Home and
        /// Delete share type 0x1E, with Home setting bytes 0 and 1 to 1 and Delete leaving them
        /// zero. Right Ctrl moves from type 0x06 with 0x10 to type 0x0a with 0x41.
        /// </summary>
        public override ProfileKeyButtonParam[] FnKeyButtonDefaultProfiles => s_fnKeyMap;
    }
}
