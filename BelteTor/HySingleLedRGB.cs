/*
 * Pairs one light position with a WPF Color for a single LED.
 */
namespace BelteTor
{
    using System.Windows.Media;

    public class HySingleLedRGB
    {
        public byte Id;//id为灯光位置，为ARGB数组的index

        public Color Icolor;

        public HySingleLedRGB(byte id,Color color)
        {
            Id = id;
            Icolor = color;
        }
    }
}
