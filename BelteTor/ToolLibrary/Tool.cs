/*
 * Byte-array equality helper that compares the lengths and then each element in order.
 */
namespace ToolLibrary
{
    public static class Tool
    {
        /// <summary>
        /// 比较byte数组， true=相等 false不想等， 保证顺序
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        public static bool EqualsBytes(byte[] obj, byte[] target)
        {
            // Two null arrays count as unequal, as does a single null; {1,2} against {2,1} is also
            // false, because order matters.
            if (obj == null && target != null)
            {
                return false;
            }
            else if (obj != null && target == null)
            {
                return false;
            }
            else if (obj == null && target == null)
            {
                return false;
            }

            // Lengths are checked first, so the loop never indexes past the end of target.
            if (obj.Length != target.Length)
            {
                return false;
            }

            for (int i = 0; i < obj.Length; i++)
            {
                if (obj[i] != target[i])
                {
                    return false;
                }
            }
            return true;
        }

    }
}
