/*
 * Shared WPF colors: a settable theme color and secondary color, held in static fields for the
 * whole process, plus fixed black, white and gray.
 */
using System.Windows.Media;

namespace BelteTor
{
    /// <summary>
    /// 自定义颜色
    /// </summary>
    public static class CustomColor
    {
        /// <summary>
        /// Until assigned, both hold default(Color), whose four channels, alpha included, are zero,
        /// so they draw fully transparent.
        /// </summary>
        private static Color s_color_theme;
        private static Color s_color_secondary;

        /// <summary>
        /// 当前设备配色
        /// </summary>
        public static Color COLOR_THEME
        {
            set { s_color_theme = value; }
            get { return s_color_theme; }
        }

        /// <summary>
        /// 当前设备的辅助色
        /// </summary>
        public static Color COLOR_SECONDARY
        {
            set { s_color_secondary = value; }
            get { return s_color_secondary; }
        }

        /// <summary>
        /// 黑色
        /// </summary>
        public static readonly Color COLOR_BLACK = Color.FromRgb(0, 0, 0);

        /// <summary>
        /// 白色
        /// </summary>
        public static readonly Color COLOR_WHITE = Color.FromRgb(255, 255, 255);

        /// <summary>
        /// 灰色
        /// </summary>
        public static readonly Color COLOR_GRAY = Color.FromRgb(128, 128, 128);


    }


}
