/*
 * Holds the brightness, speed and direction bytes for one light position, all set once through the
 * constructor.
 */
namespace BelteTor
{
    public class HySingleLedParam
    {
        public byte Id;//id为灯光位置，为ARGB数组的index
        public byte Bright;
        public byte Speed;
        public byte Direction;

        public HySingleLedParam(byte id,byte bright ,byte speed ,byte direction)
        {
            Id = id;
            Bright = bright;
            Speed = speed;
            Direction = direction;
        }
    }
}
