/*
 * Describes one keyboard model for the HyOHIDKeyboard base: an on-screen layout of 87 keys with
 * positions and sizes, a group of LED effect modes, and two default key-assignment tables, one for
 * plain presses and one for presses made while holding Fn. Each key is identified by a code that
 * equals the HID keyboard usage ID of its label, except Fn, which uses 0xF000 (61440). That code
 * is the first argument of every layout entry and every profile entry, and all three tables list
 * the same 87 codes in the same order. The class holds no logic of its own. It passes a fixed pair
 * of constants to the base constructor and exposes its tables through overridden properties. Each
 * instance builds its own layout from the static row and size values, while both key maps are
 * static and shared by every instance.
 */
using System.Collections.ObjectModel;

namespace BelteTor
{
    /// <summary>
    /// Keyboard model whose behaviour is set entirely by the data tables below. The base
    /// constructor receives the same two constants from both constructors.
    /// </summary>
    public class M90_RT : HyOHIDKeyboard, ITravel, ILed
    {
        /// <summary>
        /// Y coordinates of the six key rows. They step by 50, which is the key HEIGHT of 40 plus a
        /// 10-unit gap. These fields are public and writable, and the layout initializer reads them
        /// each time an instance is constructed. A change made before construction therefore moves
        /// the keys of every instance created afterwards, but not of instances that already exist.
        /// </summary>
        public static double Row1 = 10;
        public static double Row2 = 60;
        public static double Row3 = 110;
        public static double Row4 = 160;
        public static double Row5 = 210;
        public static double Row6 = 260;
        /// <summary>
        /// Size of a standard key. Wider keys in the layout are written as WIDTH plus an extra
        /// amount, so changing WIDTH resizes all keys but leaves their X positions where they are.
        /// </summary>
        public static double HEIGHT = 40;
        public static double WIDTH = 40;
        public static double OFFSET = 2;

        /// <summary>
        /// Per-instance on-screen layout, with arguments of key code, label, X, Y, width, height
        /// and a trailing 1 that every entry shares. Standard keys sit 45 apart, which is a 40-unit
        /// key plus a 5-unit gap. After a wide key the next one starts 5 past its right edge, so
        /// Tab at 10 with width 60 ends at 70 and Q starts at 75. The F-keys form clusters of four
        /// with larger gaps: F4 at 225 to F5 at 280, and F8 at 415 to F9 at 480. The navigation
        /// keys share the columns 660, 705 and 750, which puts Up at 705 directly above Down. The
        /// //0, //16, //33, //50 and //63 markers give each row's starting index, and row 6 starts
        /// at index 76.
        /// </summary>
        private ObservableCollection<KeyButtonInformation> _keyButtonInformations = new ObservableCollection<KeyButtonInformation>()
        {
            //0 Row 1
            new KeyButtonInformation(41, "ESC", 10, Row1, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(58, "F1", 90, Row1, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(59, "F2", 135, Row1, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(60, "F3", 180, Row1, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(61, "F4", 225, Row1, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(62, "F5", 280, Row1, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(63, "F6", 325, Row1, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(64, "F7", 370, Row1, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(65, "F8", 415, Row1, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(66, "F9", 480, Row1, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(67, "F10", 525, Row1, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(68, "F11", 570, Row1, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(69, "F12", 615, Row1, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(70, "Print", 660, Row1, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(71, "Scroll", 705, Row1, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(72, "Pause", 750, Row1, WIDTH, HEIGHT, 1),
            
            //16 Row 2
            new KeyButtonInformation(53, "~", 10, Row2, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(30, "1", 55, Row2, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(31, "2", 100, Row2, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(32, "3", 145, Row2, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(33, "4", 190, Row2, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(34, "5", 235, Row2, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(35, "6", 280, Row2, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(36, "7", 325, Row2, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(37, "8", 370, Row2, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(38, "9", 415, Row2, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(39, "0", 460, Row2, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(45, "-", 505, Row2, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(46, "+", 550, Row2, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(42, "Backspace", 595, Row2, WIDTH + 20, HEIGHT, 1),
            new KeyButtonInformation(73, "Insert", 660, Row2, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(74, "Home", 705, Row2, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(75, "PgUp", 750, Row2, WIDTH, HEIGHT, 1),

            //33 Row 3
            new KeyButtonInformation(43, "Tab", 10, Row3, WIDTH + 20, HEIGHT, 1),
            new KeyButtonInformation(20, "Q", 75, Row3, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(26, "W", 120, Row3, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(8, "E", 165, Row3, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(21, "R", 210, Row3, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(23, "T", 255, Row3, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(28, "Y", 300, Row3, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(24, "U", 345, Row3, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(12, "I", 390, Row3, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(18, "O", 435, Row3, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(19, "P", 480, Row3, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(47, "[", 525, Row3, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(48, "]", 570, Row3, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(49, @"\", 615, Row3, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(76, "Del", 660, Row3, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(77, "End", 705, Row3, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(78, "PgDn", 750, Row3, WIDTH, HEIGHT, 1),

            //50 Row 4
            new KeyButtonInformation(57, "Caps Lock", 10, Row4, WIDTH + 30, HEIGHT, 1),
            new KeyButtonInformation(4, "A", 85, Row4, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(22, "S", 130, Row4, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(7, "D", 175, Row4, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(9, "F", 220, Row4, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(10, "G", 265, Row4, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(11, "H", 310, Row4, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(13, "J", 355, Row4, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(14, "K", 400, Row4, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(15, "L", 445, Row4, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(51, ";", 490, Row4, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(52, "'", 535, Row4, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(40, "Enter", 580, Row4, WIDTH + 35, HEIGHT, 1),

            //63 Row 5
            new KeyButtonInformation(225, "Left Shift", 10, Row5, WIDTH + 50, HEIGHT, 1),
            new KeyButtonInformation(29, "Z", 105, Row5, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(27, "X", 150, Row5, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(6, "C", 195, Row5, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(25, "V", 240, Row5, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(5, "B", 285, Row5, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(17, "N", 330, Row5, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(16, "M", 375, Row5, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(54, ",", 420, Row5, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(55, ".", 465, Row5, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(56, "/", 510, Row5, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(229, "Right Shift", 555, Row5, WIDTH + 60, HEIGHT, 1),
            new KeyButtonInformation(82, "Up", 705, Row5, WIDTH, HEIGHT, 1),

            new KeyButtonInformation(224, "Left Ctrl", 10, Row6, WIDTH + 10, HEIGHT, 1),
            new KeyButtonInformation(227, "Left Win", 65, Row6, WIDTH + 10, HEIGHT, 1),
            new KeyButtonInformation(226, "Left Alt", 120, Row6, WIDTH + 10, HEIGHT, 1),
            new KeyButtonInformation(44, "Space", 175, Row6, WIDTH + 260, HEIGHT, 1),

            new KeyButtonInformation(230, "Right Alt", 480, Row6, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(0XF000, "Fn", 525, Row6, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(101, "Menu", 570, Row6, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(228, "Right Ctrl", 615, Row6, WIDTH, HEIGHT, 1),

            new KeyButtonInformation(80, "Left", 660, Row6, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(81, "Down", 705, Row6, WIDTH, HEIGHT, 1),
            new KeyButtonInformation(79, "Right", 750, Row6, WIDTH, HEIGHT, 1),
        };

        /// <summary>
        /// Creates the device with no device object. Instance field initializers run before this
        /// body, so the layout and LED tables are already filled when it runs.
        /// </summary>
        public M90_RT() : base(0x2E3C, 0x5745)
        {

        }

        /// <summary>
        /// Same constants as the parameterless constructor, with the given device object forwarded
        /// to the base. The object is not checked here.
        /// </summary>
        public M90_RT(object deviceObject) : base(0x2E3C, 0x5745, deviceObject)
        {
        }

        /// <summary>
        /// Returns this instance's own collection object on every call. A caller that adds, removes
        /// or replaces keys therefore changes the layout for the life of the instance and fires the
        /// collection's change notifications. Other instances keep their own separate layouts.
        /// </summary>
        public override ObservableCollection<KeyButtonInformation> KeyButtonInformations => _keyButtonInformations;

        /// <summary>
        /// Jagged array with a single inner group of 15 effect modes, starting with None. Each enum
        /// value is cast to byte, so a mode whose value is above 255 would keep only its low byte
        /// in an unchecked context.
        /// </summary>
        private byte[][] _ledEffects = new byte[][]
        {

            new byte [] {(byte)EffectsMode.None, (byte)EffectsMode.FullColor, (byte)EffectsMode.Starry, (byte)EffectsMode.Rainbow, (byte)EffectsMode.RainDrop, (byte)EffectsMode.Curl, (byte)EffectsMode.RaindBow,
                                (byte)EffectsMode.Line, (byte)EffectsMode.Ripple, (byte)EffectsMode.Scan, (byte)EffectsMode.Spark, (byte)EffectsMode.Twinkle, (byte)EffectsMode.Wave, (byte)EffectsMode.Snake,
                                (byte)EffectsMode.Wiving}
        };

        /// <summary>
        /// Returns the same array on every call, so any edits a caller makes to it persist for this
        /// instance.
        /// </summary>
        public override byte[][] LedEffects => _ledEffects;

        /// <summary>
        /// Default assignments for plain key presses. The array is static, so every instance
        /// returns the same object.
        /// </summary>
        public override ProfileKeyButtonParam[] KeyButtonDefaultProfiles => s_keyMap;

		/// <summary>
		/// Default assignments while Fn is held. Like the plain map, this array is static and
		/// shared by all instances.
		/// </summary>
		public override ProfileKeyButtonParam[] FnKeyButtonDefaultProfiles => s_fnKeyMap;

		/// <summary>
		/// Plain-press defaults, 87 entries in layout order, each holding a key code, a type value
		/// and five parameter bytes. The readonly modifier only stops the field from being
		/// reassigned. Its entries can still be changed, and any change is seen by every M90_RT.
		/// Ordinary keys use type 6 with the bytes {0, code, 0, 0, 0}, so each key sends its own
		/// code: A (4) gives {0,4,0,0,0}. Modifier keys also use type 6 but put a single bit in the
		/// first byte and 0 in the second. Codes 224 through 230 give 1, 2, 4, 8, 16, 32 and 64,
		/// which is bit (code − 224), the order of the HID modifier byte. For example, Right Shift
		/// (229) is 229 − 224 = 5, which gives 32. Fn (61440) is the only entry here with a type
		/// other than 6: it uses type 10 with 64 in the first byte. Right Alt (230) also carries 64
		/// in its first byte, but under type 6.
		/// </summary>
		private static readonly ProfileKeyButtonParam[] s_keyMap = new ProfileKeyButtonParam[]
		{

			new ProfileKeyButtonParam(41, 6, new byte [] { 0,41,0,0,0 }),        new ProfileKeyButtonParam(58, 6, new byte [] { 0,58,0,0,0 }),
			new ProfileKeyButtonParam(59, 6, new byte [] { 0,59,0,0,0 }),        new ProfileKeyButtonParam(60, 6, new byte [] { 0,60,0,0,0 }),
			new ProfileKeyButtonParam(61, 6, new byte [] { 0,61,0,0,0 }),        new ProfileKeyButtonParam(62, 6, new byte [] { 0,62,0,0,0 }),
			new ProfileKeyButtonParam(63, 6, new byte [] { 0,63,0,0,0 }),        new ProfileKeyButtonParam(64, 6, new byte [] { 0,64,0,0,0 }),
			new ProfileKeyButtonParam(65, 6, new byte [] { 0,65,0,0,0 }),        new ProfileKeyButtonParam(66, 6, new byte [] { 0,66,0,0,0 }),
			new ProfileKeyButtonParam(67, 6, new byte [] { 0,67,0,0,0 }),        new ProfileKeyButtonParam(68, 6, new byte [] { 0,68,0,0,0 }),
			new ProfileKeyButtonParam(69, 6, new byte [] { 0,69,0,0,0 }),        new ProfileKeyButtonParam(70, 6, new byte [] { 0,70,0,0,0 }),
			new ProfileKeyButtonParam(71, 6, new byte [] { 0,71,0,0,0 }),        new ProfileKeyButtonParam(72, 6, new byte [] { 0,72,0,0,0 }),
			new ProfileKeyButtonParam(53, 6, new byte [] { 0,53,0,0,0 }),        new ProfileKeyButtonParam(30, 6, new byte [] { 0,30,0,0,0 }),
			new ProfileKeyButtonParam(31, 6, new byte [] { 0,31,0,0,0 }),        new ProfileKeyButtonParam(32, 6, new byte [] { 0,32,0,0,0 }),
			new ProfileKeyButtonParam(33, 6, new byte [] { 0,33,0,0,0 }),        new ProfileKeyButtonParam(34, 6, new byte [] { 0,34,0,0,0 }),
			new ProfileKeyButtonParam(35, 6, new byte [] { 0,35,0,0,0 }),        new ProfileKeyButtonParam(36, 6, new byte [] { 0,36,0,0,0 }),
			new ProfileKeyButtonParam(37, 6, new byte [] { 0,37,0,0,0 }),        new ProfileKeyButtonParam(38, 6, new byte [] { 0,38,0,0,0 }),
			new ProfileKeyButtonParam(39, 6, new byte [] { 0,39,0,0,0 }),        new ProfileKeyButtonParam(45, 6, new byte [] { 0,45,0,0,0 }),
			new ProfileKeyButtonParam(46, 6, new byte [] { 0,46,0,0,0 }),        new ProfileKeyButtonParam(42, 6, new byte [] { 0,42,0,0,0 }),
			new ProfileKeyButtonParam(73, 6, new byte [] { 0,73,0,0,0 }),        new ProfileKeyButtonParam(74, 6, new byte [] { 0,74,0,0,0 }),
			new ProfileKeyButtonParam(75, 6, new byte [] { 0,75,0,0,0 }),        new ProfileKeyButtonParam(43, 6, new byte [] { 0,43,0,0,0 }),
			new ProfileKeyButtonParam(20, 6, new byte [] { 0,20,0,0,0 }),        new ProfileKeyButtonParam(26, 6, new byte [] { 0,26,0,0,0 }),
			new ProfileKeyButtonParam(8, 6, new byte [] { 0,8,0,0,0 }),        new ProfileKeyButtonParam(21, 6, new byte [] { 0,21,0,0,0 }),
			new ProfileKeyButtonParam(23, 6, new byte [] { 0,23,0,0,0 }),        new ProfileKeyButtonParam(28, 6, new byte [] { 0,28,0,0,0 }),
			new ProfileKeyButtonParam(24, 6, new byte [] { 0,24,0,0,0 }),        new ProfileKeyButtonParam(12, 6, new byte [] { 0,12,0,0,0 }),
			new ProfileKeyButtonParam(18, 6, new byte [] { 0,18,0,0,0 }),        new ProfileKeyButtonParam(19, 6, new byte [] { 0,19,0,0,0 }),
			new ProfileKeyButtonParam(47, 6, new byte [] { 0,47,0,0,0 }),        new ProfileKeyButtonParam(48, 6, new byte [] { 0,48,0,0,0 }),
			new ProfileKeyButtonParam(49, 6, new byte [] { 0,49,0,0,0 }),        new ProfileKeyButtonParam(76, 6, new byte [] { 0,76,0,0,0 }),
			new ProfileKeyButtonParam(77, 6, new byte [] { 0,77,0,0,0 }),        new ProfileKeyButtonParam(78, 6, new byte [] { 0,78,0,0,0 }),
			new ProfileKeyButtonParam(57, 6, new byte [] { 0,57,0,0,0 }),        new ProfileKeyButtonParam(4, 6, new byte [] { 0,4,0,0,0 }),
			new ProfileKeyButtonParam(22, 6, new byte [] { 0,22,0,0,0 }),        new ProfileKeyButtonParam(7, 6, new byte [] { 0,7,0,0,0 }),
			new ProfileKeyButtonParam(9, 6, new byte [] { 0,9,0,0,0 }),        new ProfileKeyButtonParam(10, 6, new byte [] { 0,10,0,0,0 }),
			new ProfileKeyButtonParam(11, 6, new byte [] { 0,11,0,0,0 }),        new ProfileKeyButtonParam(13, 6, new byte [] { 0,13,0,0,0 }),
			new ProfileKeyButtonParam(14, 6, new byte [] { 0,14,0,0,0 }),        new ProfileKeyButtonParam(15, 6, new byte [] { 0,15,0,0,0 }),
			new ProfileKeyButtonParam(51, 6, new byte [] { 0,51,0,0,0 }),        new ProfileKeyButtonParam(52, 6, new byte [] { 0,52,0,0,0 }),
			new ProfileKeyButtonParam(40, 6, new byte [] { 0,40,0,0,0 }),        new ProfileKeyButtonParam(225, 6, new byte [] { 2,0,0,0,0 }),
			new ProfileKeyButtonParam(29, 6, new byte [] { 0,29,0,0,0 }),        new ProfileKeyButtonParam(27, 6, new byte [] { 0,27,0,0,0 }),
			new ProfileKeyButtonParam(6, 6, new byte [] { 0,6,0,0,0 }),        new ProfileKeyButtonParam(25, 6, new byte [] { 0,25,0,0,0 }),
			new ProfileKeyButtonParam(5, 6, new byte [] { 0,5,0,0,0 }),        new ProfileKeyButtonParam(17, 6, new byte [] { 0,17,0,0,0 }),
			new ProfileKeyButtonParam(16, 6, new byte [] { 0,16,0,0,0 }),        new ProfileKeyButtonParam(54, 6, new byte [] { 0,54,0,0,0 }),
			new ProfileKeyButtonParam(55, 6, new byte [] { 0,55,0,0,0 }),        new ProfileKeyButtonParam(56, 6, new byte [] { 0,56,0,0,0 }),
			new ProfileKeyButtonParam(229, 6, new byte [] { 32,0,0,0,0 }),        new ProfileKeyButtonParam(82, 6, new byte [] { 0,82,0,0,0 }),
			new ProfileKeyButtonParam(224, 6, new byte [] { 1,0,0,0,0 }),        new ProfileKeyButtonParam(227, 6, new byte [] { 8,0,0,0,0 }),
			new ProfileKeyButtonParam(226, 6, new byte [] { 4,0,0,0,0 }),        new ProfileKeyButtonParam(44, 6, new byte [] { 0,44,0,0,0 }),
			new ProfileKeyButtonParam(230, 6, new byte [] { 64,0,0,0,0 }),        new ProfileKeyButtonParam(61440, 10, new byte [] { 64,0,0,0,0 }),
			new ProfileKeyButtonParam(101, 6, new byte [] { 0,101,0,0,0 }),        new ProfileKeyButtonParam(228, 6, new byte [] { 16,0,0,0,0 }),
			new ProfileKeyButtonParam(80, 6, new byte [] { 0,80,0,0,0 }),        new ProfileKeyButtonParam(81, 6, new byte [] { 0,81,0,0,0 }),
			new ProfileKeyButtonParam(79, 6, new byte [] { 0,79,0,0,0 })
		};

		/// <summary>
		/// Fn-layer defaults, covering the same 87 codes in the same order as the plain map. Most
		/// entries are identical to the plain map. Esc (41) sends 53, which is the code of the
		/// layout's "~" key. The number row sends the F-key codes in sequence: 30 through 39, then
		/// 45 and 46, map to 58 through 69. So "5" (34) gives 62, the code labelled F5, and "+"
		/// (46) gives 69 (F12). The F-keys themselves keep their own codes. Several keys switch to
		/// type values other than 6, with their own parameter bytes: Home, Tab, Q, Del, PgDn, A, Z,
		/// X, C, N, M, Up, Down, Left, Right, Left Win and Right Ctrl. These come in related sets.
		/// Left and Right share type 48 and differ only in the second byte, 0 versus 1. Up and Down
		/// share type 54 and differ in the third byte. Z, X and C share type 55, with third bytes
		/// 0, 1 and 2. N and M share type 220 with all-zero bytes. Right Ctrl changes from type 6
		/// with 16 to type 10 with 65, the same type that Fn uses.
		/// </summary>
		private static readonly ProfileKeyButtonParam[] s_fnKeyMap = new ProfileKeyButtonParam[]
		{

			new ProfileKeyButtonParam(41, 6, new byte [] { 0,53,0,0,0 }),        new ProfileKeyButtonParam(58, 6, new byte [] { 0,58,0,0,0 }),
			new ProfileKeyButtonParam(59, 6, new byte [] { 0,59,0,0,0 }),        new ProfileKeyButtonParam(60, 6, new byte [] { 0,60,0,0,0 }),
			new ProfileKeyButtonParam(61, 6, new byte [] { 0,61,0,0,0 }),        new ProfileKeyButtonParam(62, 6, new byte [] { 0,62,0,0,0 }),
			new ProfileKeyButtonParam(63, 6, new byte [] { 0,63,0,0,0 }),        new ProfileKeyButtonParam(64, 6, new byte [] { 0,64,0,0,0 }),
			new ProfileKeyButtonParam(65, 6, new byte [] { 0,65,0,0,0 }),        new ProfileKeyButtonParam(66, 6, new byte [] { 0,66,0,0,0 }),
			new ProfileKeyButtonParam(67, 6, new byte [] { 0,67,0,0,0 }),        new ProfileKeyButtonParam(68, 6, new byte [] { 0,68,0,0,0 }),
			new ProfileKeyButtonParam(69, 6, new byte [] { 0,69,0,0,0 }),        new ProfileKeyButtonParam(70, 6, new byte [] { 0,70,0,0,0 }),
			new ProfileKeyButtonParam(71, 6, new byte [] { 0,71,0,0,0 }),        new ProfileKeyButtonParam(72, 6, new byte [] { 0,72,0,0,0 }),
			new ProfileKeyButtonParam(53, 6, new byte [] { 0,53,0,0,0 }),        new ProfileKeyButtonParam(30, 6, new byte [] { 0,58,0,0,0 }),
			new ProfileKeyButtonParam(31, 6, new byte [] { 0,59,0,0,0 }),        new ProfileKeyButtonParam(32, 6, new byte [] { 0,60,0,0,0 }),
			new ProfileKeyButtonParam(33, 6, new byte [] { 0,61,0,0,0 }),        new ProfileKeyButtonParam(34, 6, new byte [] { 0,62,0,0,0 }),
			new ProfileKeyButtonParam(35, 6, new byte [] { 0,63,0,0,0 }),        new ProfileKeyButtonParam(36, 6, new byte [] { 0,64,0,0,0 }),
			new ProfileKeyButtonParam(37, 6, new byte [] { 0,65,0,0,0 }),        new ProfileKeyButtonParam(38, 6, new byte [] { 0,66,0,0,0 }),
			new ProfileKeyButtonParam(39, 6, new byte [] { 0,67,0,0,0 }),        new ProfileKeyButtonParam(45, 6, new byte [] { 0,68,0,0,0 }),
			new ProfileKeyButtonParam(46, 6, new byte [] { 0,69,0,0,0 }),        new ProfileKeyButtonParam(42, 6, new byte [] { 0,42,0,0,0 }),
			new ProfileKeyButtonParam(73, 6, new byte [] { 0,73,0,0,0 }),        new ProfileKeyButtonParam(74, 30, new byte [] { 1,1,0,0,0 }),
			new ProfileKeyButtonParam(75, 6, new byte [] { 0,75,0,0,0 }),        new ProfileKeyButtonParam(43, 44, new byte [] { 0,3,0,0,0 }),
			new ProfileKeyButtonParam(20, 221, new byte [] { 0,20,0,0,0 }),        new ProfileKeyButtonParam(26, 6, new byte [] { 0,26,0,0,0 }),
			new ProfileKeyButtonParam(8, 6, new byte [] { 0,8,0,0,0 }),        new ProfileKeyButtonParam(21, 6, new byte [] { 0,21,0,0,0 }),
			new ProfileKeyButtonParam(23, 6, new byte [] { 0,23,0,0,0 }),        new ProfileKeyButtonParam(28, 6, new byte [] { 0,28,0,0,0 }),
			new ProfileKeyButtonParam(24, 6, new byte [] { 0,24,0,0,0 }),        new ProfileKeyButtonParam(12, 6, new byte [] { 0,12,0,0,0 }),
			new ProfileKeyButtonParam(18, 6, new byte [] { 0,18,0,0,0 }),        new ProfileKeyButtonParam(19, 6, new byte [] { 0,19,0,0,0 }),
			new ProfileKeyButtonParam(47, 6, new byte [] { 0,47,0,0,0 }),        new ProfileKeyButtonParam(48, 6, new byte [] { 0,48,0,0,0 }),
			new ProfileKeyButtonParam(49, 6, new byte [] { 0,49,0,0,0 }),        new ProfileKeyButtonParam(76, 30, new byte [] { 0,0,0,0,0 }),
			new ProfileKeyButtonParam(77, 6, new byte [] { 0,77,0,0,0 }),        new ProfileKeyButtonParam(78, 222, new byte [] { 0,0,0,0,0 }),
			new ProfileKeyButtonParam(57, 6, new byte [] { 0,57,0,0,0 }),        new ProfileKeyButtonParam(4, 45, new byte [] { 0,0,0,0,0 }),
			new ProfileKeyButtonParam(22, 6, new byte [] { 0,22,0,0,0 }),        new ProfileKeyButtonParam(7, 6, new byte [] { 0,7,0,0,0 }),
			new ProfileKeyButtonParam(9, 6, new byte [] { 0,9,0,0,0 }),        new ProfileKeyButtonParam(10, 6, new byte [] { 0,10,0,0,0 }),
			new ProfileKeyButtonParam(11, 6, new byte [] { 0,11,0,0,0 }),        new ProfileKeyButtonParam(13, 6, new byte [] { 0,13,0,0,0 }),
			new ProfileKeyButtonParam(14, 6, new byte [] { 0,14,0,0,0 }),        new ProfileKeyButtonParam(15, 6, new byte [] { 0,15,0,0,0 }),
			new ProfileKeyButtonParam(51, 6, new byte [] { 0,51,0,0,0 }),        new ProfileKeyButtonParam(52, 6, new byte [] { 0,52,0,0,0 }),
			new ProfileKeyButtonParam(40, 6, new byte [] { 0,40,0,0,0 }),        new ProfileKeyButtonParam(225, 6, new byte [] { 2,0,0,0,0 }),
			new ProfileKeyButtonParam(29, 55, new byte [] { 2,0,0,0,0 }),        new ProfileKeyButtonParam(27, 55, new byte [] { 2,2,1,0,0 }),
			new ProfileKeyButtonParam(6, 55, new byte [] { 2,2,2,0,0 }),        new ProfileKeyButtonParam(25, 6, new byte [] { 0,25,0,0,0 }),
			new ProfileKeyButtonParam(5, 6, new byte [] { 0,5,0,0,0 }),        new ProfileKeyButtonParam(17, 220, new byte [] { 0,0,0,0,0 }),
			new ProfileKeyButtonParam(16, 220, new byte [] { 0,0,0,0,0 }),        new ProfileKeyButtonParam(54, 6, new byte [] { 0,54,0,0,0 }),
			new ProfileKeyButtonParam(55, 6, new byte [] { 0,55,0,0,0 }),        new ProfileKeyButtonParam(56, 6, new byte [] { 0,56,0,0,0 }),
			new ProfileKeyButtonParam(229, 6, new byte [] { 32,0,0,0,0 }),        new ProfileKeyButtonParam(82, 54, new byte [] { 1,0,1,0,0 }),
			new ProfileKeyButtonParam(224, 6, new byte [] { 1,0,0,0,0 }),        new ProfileKeyButtonParam(227, 47, new byte [] { 0,0,0,0,0 }),
			new ProfileKeyButtonParam(226, 6, new byte [] { 4,0,0,0,0 }),        new ProfileKeyButtonParam(44, 6, new byte [] { 0,44,0,0,0 }),
			new ProfileKeyButtonParam(230, 6, new byte [] { 64,0,0,0,0 }),        new ProfileKeyButtonParam(61440, 10, new byte [] { 64,0,0,0,0 }),
			new ProfileKeyButtonParam(101, 6, new byte [] { 0,101,0,0,0 }),        new ProfileKeyButtonParam(228, 10, new byte [] { 65,0,0,0,0 }),
			new ProfileKeyButtonParam(80, 48, new byte [] { 0,0,0,0,0 }),        new ProfileKeyButtonParam(81, 54, new byte [] { 1,0,0,0,0 }),
			new ProfileKeyButtonParam(79, 48, new byte [] { 0,1,0,0,0 })
		};
	}
}
