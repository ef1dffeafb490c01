/*
 * Stores a key's default assignment: its id, a function index and a data buffer, which is six
 * bytes when built empty. Copy clones the buffer so the copy can be edited on its own, while the
 * three-argument constructor keeps the caller's array.
 */
namespace BelteTor
{
    public class KeyButtonDefaultProfile
    {
        public short KeyId;
        public byte FunctionIndex;
        public byte[] Data;

        public KeyButtonDefaultProfile()
        {
            Data = new byte[6];
        }

        public KeyButtonDefaultProfile(short keyId, byte functionIndex, byte[] data)
        {
            KeyId = keyId;
            FunctionIndex = functionIndex;
            Data = data;
        }
        public KeyButtonDefaultProfile Copy()
        {
            return new KeyButtonDefaultProfile
            {
                KeyId = KeyId,
                FunctionIndex = FunctionIndex,
                Data = (byte[])Data?.Clone()
            };
        }
    }
}
