/*
 * One key's assignment: a key id, a function id and a fixed five-byte data block. It can copy
 * itself from and compare itself with other instances, and it converts to the driver's
 * KeyButtonUnit and KeyButtonParamBase types.
 */
using System;
using System.Linq;

namespace BelteTor
{
    [Serializable]
    public class ProfileKeyButtonParam
    {
        private int _keyId;

        public int KeyId
        {
            get => _keyId;
            set => _keyId = value;
        }

        private byte _functionId;
        public byte FunctionId
        {
            get => _functionId;
            set => _functionId = value;
        }

        private string _context;

        public string Context
        {
            get => _context;
            set => _context = value;
        }

        private string _name;

        public string Name
        {
            get => _name;
            set => _name = value;
        }

        /// <summary>
        /// Always five bytes. Every copy path in this class writes into this array rather than
        /// replacing it.
        /// </summary>
        public byte[] Data = new byte[5];

        public ProfileKeyButtonParam()
        {
        }

        public ProfileKeyButtonParam(ProfileKeyButtonParam param)
        {
            Copy(param);
        }

        /// <summary>
        /// Copies the first five bytes of data. A shorter array makes Buffer.BlockCopy throw
        /// ArgumentException.
        /// </summary>
        public ProfileKeyButtonParam(int keyId, byte functionId, byte[] data)
        {
            KeyId = keyId;
            Buffer.BlockCopy(data, 0, Data, 0, 5);
            FunctionId = functionId;
        }

        public void Copy(ProfileKeyButtonParam param)
        {
            KeyId = param.KeyId;
            FunctionId = param.FunctionId;
            Context = param.Context ?? "";
            Name = param.Name ?? "";
            CopyParam(param.Data);
        }

        public void CopyParam(byte[] data)
        {
            Buffer.BlockCopy(data, 0, Data, 0, 5);
        }

        /// <summary>
        /// Context and Name are ignored. KeyId and FunctionId must match before the data bytes are
        /// compared.
        /// </summary>
        public bool Compare(ProfileKeyButtonParam param)
        {
            bool ret = false;
            if (FunctionId == param.FunctionId && KeyId == param.KeyId)
            {
                ret = Data.SequenceEqual(param.Data);
            }

            return ret;
        }

        /// <summary>
        /// SequenceEqual also compares length, so an array of any size other than five never
        /// matches.
        /// </summary>
        public bool CompareParam(byte[] data)
        {
            return Data.SequenceEqual(data);
        }

        public KeyButtonUnit ToKeyButtonParam()
        {
            KeyButtonUnit keyButton = new KeyButtonUnit();
            // The key id is truncated to its low byte: KeyId 300 becomes 44.
            keyButton.KeyId = (byte)KeyId;
            keyButton.FunctionId = FunctionId;
            Buffer.BlockCopy(Data, 0, keyButton.Data, 0, 5);
            return keyButton;
        }

        public KeyButtonParamBase ToKeyButtonParamBase(int id, DeviceBase device)
        {
            KeyButtonParamBase keyButton = new KeyButtonParamBase(id, KeyId, _functionId, Data, device, false,false);
            return keyButton;
        }
    }
}
