/*
 * Holds a key binding in compact form: a byte slot, a byte function code and a data array, with no
 * change notification or derived display state. KeyButtonParamBase.ToKeyButtonParam creates one.
 */
using System;

namespace BelteTor
{
    [Serializable]
    public class KeyButtonUnit
    {
        private byte _keyId;
        public byte KeyId
        {
            get
            {
                return _keyId;
            }
            set
            {
                _keyId = value;
            }
        }

        private byte _functionId;
        public byte FunctionId
        {
            get
            {
                return _functionId;
            }
            set
            {
                _functionId = value;
            }
        }


        private byte[] _data;
        public byte[] Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
            }
        }

        /// <summary>
        /// ¹¹Ô캯Êý
        /// </summary>
        public KeyButtonUnit()
        {
            KeyId = 0;
            FunctionId = 0;
            // Five bytes, matching KeyButtonParamBase.Data; the setter accepts any array,
            // including null.
            Data = new byte[5];
        }

    }
}
