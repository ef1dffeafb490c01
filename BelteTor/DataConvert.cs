/*
 * Converts between bytes and 16-bit values, with opposite byte orders in its two methods.
 */
namespace BelteTor
{
    public class DataConvert
    {
         /// <summary>
         /// byte1 is the low byte: (0x34, 0x12) gives 0x1234.
         /// </summary>
         public static short ByteToShort(byte byte1, byte byte2)
        {
            return (short)((byte2 << 8) + byte1);
        }

        /// <summary>
        /// x,y转化为2个byte的数据
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static void ByteFromShort(short x, short y,ref byte[] param)
        {                            
            // Writes x then y, each high byte first, so param needs four elements; an x of 0x0102
            // fills {0x01, 0x02}.
            param[0] = (byte)(x >> 8);
            param[1] = (byte)(x & 0xFF);
            param[2] = (byte)(y >> 8);
            param[3] = (byte)(y & 0xFF);

        }
    }
}
