/*
 * Keeps a static map from integer id to ShareMemorryWrite. WriteData forwards to the writer
 * registered under id and does nothing for unknown ids.
 */
using System.Collections.Generic;
using System.Security.Cryptography;

namespace ToolLibrary
{
    public static class CustomShareMemorryWrite
    {
        private static Dictionary<int, ShareMemorryWrite> _WriteCollection = new Dictionary<int, ShareMemorryWrite>();
        public static void Add(int id, ShareMemorryWrite write)
        {
            // Dictionary.Add throws on a duplicate id.
            _WriteCollection.Add(id, write);
        }

        public static void WriteData(int id,byte[] data, int len)
        {
            if (_WriteCollection.ContainsKey(id))
            {
                _WriteCollection[id].WriteData(data, len);
            }
        }
    }
}
