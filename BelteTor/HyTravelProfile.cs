/*
 * Builds preset travel settings for game ProfileType values and keeps them in a form XmlSerializer
 * can write. Per-key travels are built in SingleTravelDict, but that dictionary is excluded from
 * binary and XML serialization. The parallel SingleTravelKeys and SingleTravels lists therefore
 * carry the data, matched by index. GetKeyParamValueParam copies the dictionary into those lists,
 * so it has to run after the dictionary changes and before saving.
 */
namespace BelteTor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;

    [Serializable]
    [XmlInclude(typeof(ProfileType))]
    public class HyTravelProfile
    {
        /// <summary>
        /// After deserialization this is only the empty dictionary from the initializer, since
        /// neither serializer fills it; the two lists below hold the persisted copy.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        public Dictionary<byte, byte> SingleTravelDict = new Dictionary<byte, byte>();

        [XmlElement("GmType")]
        public ProfileType GmType;

        /// <summary>
        /// SingleTravelKeys[i] pairs with SingleTravels[i]. Both lists must keep the same length
        /// and order, or a key gets the wrong travel.
        /// </summary>
        public List<byte> SingleTravelKeys = new List<byte>();
        public List<byte> SingleTravels = new List<byte>();

        /// <summary>
        /// Each preset fills this list together with the two QuickT bytes below. No preset also
        /// puts one of these keys in SingleTravelDict.
        /// </summary>
        public List<byte> QuickTravelList = new List<byte>();
        public byte QuickTPressedTravel;
        public byte QuickTReleaseTravel;

        public byte GlobalTravel;

        /// <summary>
        /// Returns a new profile and leaves this instance untouched. Travel values are stored
        /// exactly as written, with no RTType scaling. A type without a case, such as Normal, gives
        /// empty lists, an empty dictionary and quick travels of 0.
        /// </summary>
        public HyTravelProfile GetGameProfile(ProfileType type)
        {
            HyTravelProfile item = new HyTravelProfile();

            switch (type)
            {
                case ProfileType.Game_WLDL:
                    //游戏快速键
                    item.QuickTravelList = new List<byte>() { 26, 4, 22, 7 };

                    //游戏单独键
                    item.SingleTravelDict = new Dictionary<byte, byte>
                    {
                        [0x1E] = 10,
                        [0x1F] = 10,
                        [0x20] = 10,
                        [0x21] = 10,

                        [0x14] = 10,
                        [0x08] = 10,
                        [0x0A] = 10,

                        [0xe1] = 10,

                        [0x1b] = 10,
                        [0x06] = 10,
                        [0xe0] = 10,

                        [0xe3] = 30,

                        [0x2C] = 10,
                    };
                    // The lists start empty from their initializers, so appending here fills them
                    // in the dictionary's enumeration order, with each key at the same index as
                    // its travel.
                    foreach (KeyValuePair<byte, byte> item2 in item.SingleTravelDict)
                    {
                        item.SingleTravelKeys.Add(item2.Key);
                        item.SingleTravels.Add(item2.Value);
                    }

                    item.QuickTPressedTravel = 5;
                    item.QuickTReleaseTravel = 5;

                    break;
                case ProfileType.Game_WLLT_BASIC:
                    //游戏常规模式
                    item.QuickTravelList = new List<byte>() { 26, 4, 22, 7 };

                    //游戏单独键
                    item.SingleTravelDict = new Dictionary<byte, byte>
                    {
                        [0xe0] = 10,
                        [0xe4] = 10,
                        [0xe3] = 35,
                    };
                    // The BASIC presets write the lists by hand in the same order as the
                    // dictionary entries, so editing one of these presets means changing the
                    // dictionary and both lists together.
                    item.SingleTravelKeys = new List<byte>() { 0xe0, 0xe4, 0xe3 };
                    item.SingleTravels = new List<byte>() { 10, 10, 35 };

                    item.QuickTPressedTravel = 8;
                    item.QuickTReleaseTravel = 8;

                    break;
                case ProfileType.Game_CSGO_BASIC:
                    //游戏常规模式
                    item.QuickTravelList = new List<byte>() { 26, 4, 22, 7 };

                    //游戏单独键
                    item.SingleTravelDict = new Dictionary<byte, byte>
                    {
                        [0xe0] = 10,
                        [0xe4] = 10,
                        [0xe3] = 35,
                        [0x21] = 10,
                    };
                    item.SingleTravelKeys = new List<byte>() { 0xe0, 0xe4, 0xe3, 0x21 };
                    item.SingleTravels = new List<byte>() { 10, 10, 35, 10 };

                    item.QuickTPressedTravel = 8;
                    item.QuickTReleaseTravel = 8;

                    break;
                case ProfileType.Game_CSGO:
                    //游戏快速键
                    item.QuickTravelList = new List<byte>() { 26, 4, 22, 7 };

                    //游戏单独键
                    item.SingleTravelDict = new Dictionary<byte, byte>
                    {
                        [0x1e] = 12,
                        [0x1F] = 12,
                        [0x20] = 12,
                        [0x21] = 8,
                        [0x22] = 8,
                        [0x23] = 12,
                        [0x24] = 12,
                        [0x25] = 12,
                        [0x26] = 12,
                        [0x27] = 12,

                        [0x14] = 10,
                        [0x08] = 10,
                        [0x15] = 10,


                        [0x0A] = 10,

                        [0xe1] = 10,

                        [0xe0] = 10,
                        [0xe3] = 30,

                        [0x2c] = 12
                    };
                    foreach (KeyValuePair<byte, byte> item2 in item.SingleTravelDict)
                    {
                        item.SingleTravelKeys.Add(item2.Key);
                        item.SingleTravels.Add(item2.Value);
                    }

                    item.QuickTPressedTravel = 5;
                    item.QuickTReleaseTravel = 5;

                    break;
                case ProfileType.Game_APEX:
                    //游戏常规模式
                    item.QuickTravelList = new List<byte>() { 26, 4, 22, 7 };

                    //游戏单独键
                    item.SingleTravelDict = new Dictionary<byte, byte>
                    {
                        [0x1E] = 12,
                        [0x1F] = 12,
                        [0x20] = 12,
                        [0x21] = 8,
                        [0x2B] = 10,
                        [0x14] = 10,
                        [0x08] = 10,
                        [0x15] = 10,
                        [0x1C] = 10,
                        [0x09] = 10,
                        [0x0A] = 10,
                        [0x0B] = 10,

                        [0xe1] = 10,

                        [0x1D] = 10,
                        [0x1B] = 10,

                        [0x06] = 5,

                        [0x19] = 10,
                        [0x10] = 10,

                        [0xe0] = 10,

                        [0xe3] = 30,

                        [0x2C] = 8
                    };
                    foreach (KeyValuePair<byte, byte> item2 in item.SingleTravelDict)
                    {
                        item.SingleTravelKeys.Add(item2.Key);
                        item.SingleTravels.Add(item2.Value);
                    }

                    item.QuickTPressedTravel = 5;
                    item.QuickTReleaseTravel = 5;

                    break;
                case ProfileType.Game_Rainbow:
                    //游戏常规模式
                    item.QuickTravelList = new List<byte>() { 26, 4, 22, 7 };

                    //游戏单独键
                    item.SingleTravelDict = new Dictionary<byte, byte>
                    {
                        [0x1E] = 12,
                        [0x1F] = 12,
                        [0x20] = 8,
                        [0x22] = 12,
                        [0x23] = 12,
                        [0x14] = 10,
                        [0x08] = 10,
                        [0x15] = 10,
                        [0x09] = 10,
                        [0x0A] = 10,

                        [0xe1] = 10,

                        [0x06] = 10,
                        [0x19] = 10,

                        [0xe0] = 10,

                        [0xe3] = 30,

                        [0xe2] = 10,

                        [0x2C] = 12
                    };
                    foreach (KeyValuePair<byte, byte> item2 in item.SingleTravelDict)
                    {
                        item.SingleTravelKeys.Add(item2.Key);
                        item.SingleTravels.Add(item2.Value);
                    }

                    item.QuickTPressedTravel = 5;
                    item.QuickTReleaseTravel = 5;

                    break;
            }
            return item;
        }

        /// <summary>
        /// Keys and Values of a Dictionary enumerate in the same order, so index i of the two new
        /// lists still pairs a key with its travel. Earlier list contents are replaced, including
        /// keys that were added only to the lists.
        /// </summary>
        public void GetKeyParamValueParam()
        {
            SingleTravelKeys = SingleTravelDict.Keys.ToList();
            SingleTravels = SingleTravelDict.Values.ToList();


        }

        /// <summary>
        /// Clears only the type and the three lists. SingleTravelDict, the two QuickT bytes and
        /// GlobalTravel keep their values, so a later GetKeyParamValueParam brings the old per-key
        /// entries back.
        /// </summary>
        public void Reset()
        {

            GmType = ProfileType.Normal;

            SingleTravelKeys = new List<byte>();
            SingleTravels = new List<byte>();

            QuickTravelList = new List<byte>();

        }

    }
}
