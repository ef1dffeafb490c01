/*
 * Converts a macro between a list of KeyInfo events and raw bytes. KeyInfo2MacroData packs the
 * list at two bytes per event. MacroData2KeyInfo parses a buffer holding a name, a record count
 * and five-byte records into key/delay pairs. Key codes move between the two forms through the
 * KeyStringMacro tables, which are joined on their shared display string.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace BelteTor;
[Serializable]
public class MacroInfo : ICloneable
{
    public int ID;
    public int NameLen;
    public int MacroDataEventLen;
    /// <summary>
    /// NonSerialized, so a deserialized instance gets no buffer back from the stream.
    /// </summary>
    [NonSerialized]
    public byte[] MacroData;
    public string Name { get; set; }
    public List<KeyInfo> KeyInfors;
    /// <summary>
    /// Size of the buffer the constructor allocates. The largest input MacroData2KeyInfo accepts,
    /// 32 + 70 × 5 = 382 bytes, fits in it.
    /// </summary>
    public const int MAX_MACRO_LEN = 384;

    public MacroInfo()
    {
        KeyInfors = new List<KeyInfo>();
        MacroData = new byte[MAX_MACRO_LEN];
    }

    /// <summary>
    /// Pads the list to an even event count with a zero delay, which stays in KeyInfors, then
    /// writes two bytes per event: 3 events become 4 and an 8-byte buffer. An event of any other
    /// type writes nothing and does not advance j, so its slot stays zero at the end of the buffer.
    /// </summary>
    public void KeyInfo2MacroData()
    {
        if (KeyInfors.Count % 2 != 0)
        {
            KeyInfo delayInfo = new()
            {
                Type = MacroEventType.DelayEvent,
                Delay = 0
            };
            KeyInfors.Add(delayInfo);
        }
        MacroData = new byte[KeyInfors.Count * 2];

        int j = 0;
        for (int i = 0; i < KeyInfors.Count; i++)
        {
            if (KeyInfors[i].Type == MacroEventType.KeyEvent)
            {
                short vk = VKCode2UsageId(KeyInfors[i].KeyId);
                if (KeyInfors[i].Flag == 1)//KEYPRESS
                {
                    MacroData[j] = (byte)(vk & 0xff);
                    MacroData[j + 1] = (byte)KeyInfors[i].Flag;
                }
                else
                {
                    MacroData[j] = (byte)(vk & 0xff);
                    MacroData[j + 1] = (byte)KeyInfors[i].Flag;
                }
                j += 2;
            }
            else if (KeyInfors[i].Type == MacroEventType.DelayEvent)
            {
                // Delays are written high byte first: 300 (0x012C) gives 0x01, 0x2C.
                MacroData[j] = (byte)(((KeyInfors[i].Delay & 0xff00) >> 8));
                MacroData[j + 1] = (byte)(KeyInfors[i].Delay & 0xff);
                j += 2;
            }
        }
    }

    /// <summary>
    /// Reads byte 0 as the name length, the name from offset 1, byte 31 as the record count and
    /// five-byte records from offset 32. Events are appended to KeyInfors without clearing it. The
    /// buffer must hold 32 + 5 × count bytes or Array.Copy throws.
    /// </summary>
    public bool MacroData2KeyInfo()
    {
        NameLen = MacroData[0];
        byte[] nameByte = new byte[NameLen];
        Array.Copy(MacroData, 1, nameByte, 0, NameLen);
        Name = Encoding.Default.GetString(nameByte);
        int infoCount = MacroData[31];
        // Name and NameLen are already set when more than 70 records cause the false return.
        if (infoCount > 70)
        {
            return false;
        }
        byte[] infoData = new byte[infoCount * 5];
        Array.Copy(MacroData, 32, infoData, 0, infoCount * 5);

        for (int i = 0; i < infoCount; i++)
        {
            KeyInfo key = new();
            KeyInfo delay = new();
            key.Type = MacroEventType.KeyEvent;
            // Bytes 1 and 2 are OR-ed, so 0x00 and 0x04 give usage id 0x04, which UsageId2VKCode
            // then remaps to 0x78.
            key.KeyId = UsageId2VKCode((infoData[i * 5 + 1] | infoData[i * 5 + 2]));
            key.Flag = GetKeyFlag(infoData[i * 5]);
            key.GetInforString();
            KeyInfors.Add(key);

            delay.Type = MacroEventType.DelayEvent;
            delay.Delay = (infoData[i * 5 + 3] << 8) | (infoData[i * 5 + 4]);
            delay.GetInforString();
            KeyInfors.Add(delay);
        }
        return true;
    }

    /// <summary>
    /// Goes from VK code to display string to usage id, and returns 0 if either lookup fails.
    /// </summary>
    public short VKCode2UsageId(int vkCode)
    {
        short b = 0;
        foreach (KeyValuePair<short, string> vkItor in KeyStringMacro.KeyButtonString_VK)
        {
            if (vkItor.Key == vkCode)
            {
                foreach (KeyValuePair<short, string> usageItor in KeyStringMacro.KeyButtonString)
                {
                    if (usageItor.Value == vkItor.Value)
                    {
                        b = usageItor.Key;
                        break;
                    }
                }
                break;
            }
        }
        return b;
    }

    public short UsageId2VKCode(int usageid)
    {
        short b = 0;
        //  滚轮  
        switch (usageid)
        {
            // 0x01, 0x02, 0x04 and 0x08 become 0x76, 0x74, 0x78 and 0x46 before the lookup. Other
            // values, 0x03 included, are looked up as given.
            case 0x01:
                usageid = 0x76;
                break;
            case 0x02:
                usageid = 0x74;
                break;
            case 0x04:
                usageid = 0x78;
                break;
            case 0x08:
                usageid = 0x46;
                break;
            case 0x03:
                break;
        }

        foreach (KeyValuePair<short, string> usageItor in KeyStringMacro.KeyButtonString)
        {
            if (usageItor.Key == usageid)
            {
                foreach (KeyValuePair<short, string> vkItor in KeyStringMacro.KeyButtonString_VK)
                {
                    if (vkItor.Value == usageItor.Value)
                    {
                        b = vkItor.Key;
                        break;
                    }
                }
                break;
            }
        }
        return b;
    }

    /// <summary>
    /// Only the upper nibble counts: 0x81 gives 1, 0x41 gives 0, and anything else gives -1.
    /// </summary>
    public int GetKeyFlag(byte keyData)
    {
        int rtn = -1;
        if ((keyData & 0xf0) == 0x80)
        {
            rtn = 1;
        }
        else if ((keyData & 0xf0) == 0x40)
        {
            rtn = 0; ;
        }
        return rtn;
    }

    /// <summary>
    /// Returns usageid unchanged. For 0x74–0x79, 0x46 and 0x47, flag becomes 0x80 when keyPressFlag
    /// is 1 and 0x40 otherwise. Other ids get 0x81 for 1 and 0x41 for 0, and keep the passed-in
    /// flag for any other keyPressFlag.
    /// </summary>
    public int AnalyKeyData(int usageid, int keyPressFlag, ref byte flag)
    {
        if (usageid == 0x76 || usageid == 0x77)
        {
            if (keyPressFlag == 1)
            {
                flag = 0x80;
            }
            else
            {
                flag = 0x40;
            }
        }
        else if (usageid == 0x74 || usageid == 0x75)
        {
            if (keyPressFlag == 1)
            {
                flag = 0x80;
            }
            else
            {
                flag = 0x40;
            }
        }
        else if (usageid == 0x78 || usageid == 0x79)
        {
            if (keyPressFlag == 1)
            {
                flag = 0x80;
            }
            else
            {
                flag = 0x40;
            }
        }
        else if (usageid == 0x46 || usageid == 0x47)
        {
            if (keyPressFlag == 1)
            {
                flag = 0x80;
            }
            else
            {
                flag = 0x40;
            }
        }
        else
        {
            if (keyPressFlag == 0)
            {
                flag = 0x41;
            }
            else if (keyPressFlag == 1)
            {
                flag = 0x81;
            }
        }
        return usageid;
    }

    public object Clone()
    {
        // The copy is shallow: the clone shares KeyInfors and MacroData with this instance, so a
        // change through one shows in the other.
        return MemberwiseClone();
    }
}
