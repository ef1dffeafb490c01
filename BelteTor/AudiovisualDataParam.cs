/*
 * Groups an offset, a count and a float compensation value into one value-type record that its
 * constructor fills in.
 */
using ToolLibrary;

namespace BelteTor
{
    public struct AudiovisualDataParam
    {
        public int Offset;
        public int Count;
        public float Compense;

        public AudiovisualDataParam(int offset, int count, float compense)
        {
            Offset = offset;
            Count = count;
            Compense = compense;
        }
    }
}
