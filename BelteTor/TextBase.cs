/*
 * Named text entry with notifying properties, plus a binary file format for it. TextBaseToByte
 * writes a six-byte magic, the three s_textVer bytes, a zero byte, the ID, a send flag, the name's
 * byte length, the UTF-16 name, a big-endian four-byte text length and the UTF-16 text.
 * ByteToTextBase validates that layout and reads it back.
 */
using System.Text;
using ToolLibrary;

namespace BelteTor
{
    public class TextBase : NotificationBase
    {
        private string _index;
        /// <summary>
        /// Index 序列
        /// </summary>
        public string Index
        {
            get => _index;
            set
            {
                SetValue(ref _index, value, true, "Index");
            }
        }

        private string _name;
        /// <summary>
        /// Text名称
        /// </summary>
        public string Name
        {
            get => _name;
            set
            {
                SetValue(ref _name, value, true, "Name");
            }
        }

        private string _text = "";
        /// <summary>
        /// Text内容
        /// </summary>
        public string Text
        {
            get => _text;
            set
            {
                SetValue(ref _text, value, true, "Text");
            }
        }

        private int _id;
        /// <summary>
        /// hytext存储的Id
        /// id位置，如果该地址不为0xff，则按该索引进行排序
        /// 如果该地址为0xff，则按顺序地址进行
        /// hylock键Id通过映射关系映射到该Id
        /// </summary>
        public int ID
        {
            get => _id;
            set
            {

                // Index is rewritten as ID + 1 on every set, even when the value is unchanged, so
                // ID 0 shows as "1". The ID notification fires only on a change.
                Index = $"{value + 1}";
                if (value != _id)
                {
                    _id = value;
                    NotifyPropertyChanged(nameof(ID));
                }
            }
        }

        private bool _sendText;

        public bool SendText
        {
            get { return _sendText; }
            set { SetValue(ref _sendText, value, false, "SendText"); }
        }

        private int _binding;
        public int Binding
        {
            get => _binding;
            set
            {
                SetValue(ref _binding, value, true, "Binding");
            }
        }

        private string _bindingKey;
        public string BindingKey
        {
            get => _bindingKey;
            set
            {
                SetValue(ref _bindingKey, value, true, "BindingKey");
            }
        }

        private int _length;
        /// <summary>
        /// 字数
        /// </summary>
        public int Length
        {
            get => _length;
            set
            {
                SetValue(ref _length, value, true, "Length");
            }
        }

        private string _lengthKey;
        public string LengthKey
        {
            get => _lengthKey;
            set
            {
                SetValue(ref _lengthKey, value, true, "LengthKey");
            }
        }


        public static readonly string FILE_EXT = "tgtext";

        /// <summary>
        /// Written at bytes 6–8 and required to match exactly when reading.
        /// </summary>
        private static byte[] s_textVer = [1, 0, 0];

        public TextBase()
        {
            
        }

        public TextBase(int id, string name)
        {
            ID = id;
            Name = name;
        }

        /// <summary>
        /// The buffer size is 13 header bytes + name + 4 + text. Name "Ab" (4 bytes) and text "Hi!"
        /// (6 bytes) give 27 bytes. A null Name makes GetBytes throw.
        /// </summary>
        public static byte[] TextBaseToByte(TextBase textBase)
        {
            byte[] nameBuffer = Encoding.Unicode.GetBytes(textBase.Name);
            byte[] textBuffer = Encoding.Unicode.GetBytes(textBase.Text);
            int nameCount = nameBuffer.Length;
            int textCount = textBuffer.Length;

            byte[] buffer = new byte[13 + nameCount + 4 + textCount];
            buffer[0] = 0x54;//T
            buffer[1] = 0x47;//G
            buffer[2] = 0x54;//T
            buffer[3] = 0x65;//e
            buffer[4] = 0x78;//x
            buffer[5] = 0x74;//t
            buffer[6] = s_textVer[0];
            buffer[7] = s_textVer[1];
            buffer[8] = s_textVer[2];
            buffer[9] = buffer[10] = 0;
            // ID is cut to its low byte, so 256 is stored as 0; only IDs 0–255 round-trip.
            buffer[10] = (byte)textBase.ID;
            buffer[11] = (byte)(textBase.SendText ? 1 : 0);
            // The name length is held in a single byte, so a name must stay within 255 bytes (127
            // UTF-16 characters) to read back intact.
            buffer[12] = (byte)nameCount;
            for (int i = 0; i < nameCount; i++)
            {
                buffer[13 + i] = nameBuffer[i];
            }
            // The text length is stored big-endian: 6 is written as 00 00 00 06.
            buffer[13 + nameCount + 0] = (byte)(textCount >> 24);
            buffer[13 + nameCount + 1] = (byte)(textCount >> 16);
            buffer[13 + nameCount + 2] = (byte)(textCount >> 8);
            buffer[13 + nameCount + 3] = (byte)(textCount & 0xff);
            for (int i = 0; i < textCount; i++)
            {
                buffer[13 + nameCount + 4 + i] = textBuffer[i];
            }
            return buffer;
        }

        /// <summary>
        /// 0:解码成功
        /// 1:magic错误
        /// 2:版本不一致
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="textBase"></param>
        /// <returns></returns>
        public static uint ByteToTextBase(byte[] buf, ref TextBase textBase)
        {
            // Returns 1 for a short buffer or bad magic and 2 for a version mismatch. It also
            // returns 1 when the name or text length reaches past the end. textBase is left
            // untouched on every failure.
            if (buf.Length < 10 ||
                buf[0] != 0x54 || buf[1] != 0x47 || buf[2] != 0x54 ||
                buf[3] != 0x65 || buf[4] != 0x78 || buf[5] != 0x74)
                return (uint)1;
            if (buf[6] != s_textVer[0] || buf[7] != s_textVer[1] || buf[8] != s_textVer[2])
                return (uint)2;

            if (buf.Length < 13)
                return (uint)1;
            int nameCount = buf[12];
            if (buf.Length - 13 - 4 < nameCount)
                return (uint)1;
            int textCount = (buf[13 + buf[12] + 0] << 24) |
                                (buf[13 + buf[12] + 1] << 16) |
                                (buf[13 + buf[12] + 2] << 8) |
                                (buf[13 + buf[12] + 3]);
            // A set top bit makes textCount negative, which is rejected. Bytes after the text are
            // allowed and ignored.
            if (textCount < 0 || textCount > buf.Length - 13 - nameCount - 4)
                return (uint)1;

            if (textBase == null)
            {
                // With a null reference, a new TextBase is created and handed back through the ref
                // parameter.
                textBase = new TextBase();
            }
            // ID goes through its setter, so Index is updated too. _sendText and _text are written
            // on the fields, skipping SetValue. Length counts characters, so 6 text bytes give 3.
            textBase.ID = buf[10];
            textBase._sendText = buf[11] == 1;
            textBase.Name = Encoding.Unicode.GetString(buf, 13, buf[12]);
            textBase._text = Encoding.Unicode.GetString(buf, 13 + nameCount + 4, textCount);
            textBase.Length = textBase._text.Length;
            return (uint)0x00;
        }

    }
}
