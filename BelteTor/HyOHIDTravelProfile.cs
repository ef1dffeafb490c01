/*
 * Builds preset per-key travel profiles for a set of game ProfileType values and converts their
 * travel figures into byte units chosen by RTType. GetGameProfile does not change the instance it
 * is called on. It creates a fresh HyOHIDTravelProfile, fills KeyTravelParams from a fixed table
 * for the requested type, then rewrites PressTravel and ReleaseTravel for every entry in one pass,
 * plus InitTrigger for TriggerType 1. XmlSerializer writes the public fields, and Reset returns an
 * instance to the Normal type with no keys and a GlobalTravel of 0.
 */
namespace BelteTor
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [Serializable]
    [XmlInclude(typeof(ProfileType))]
    public class HyOHIDTravelProfile
    {
        [XmlElement("GmType")]
        public ProfileType GmType;

        /// <summary>
        /// Because the List carries XmlElement, XmlSerializer writes each entry as a repeated
        /// KeyTravelParams element with no wrapping element. The initializer keeps the list
        /// non-null for instances built through the parameterless constructor.
        /// </summary>
        [XmlElement("KeyTravelParams")]
        public List<KeyTravelParam> KeyTravelParams = new List<KeyTravelParam>();

        /// <summary>
        /// GetGameProfile never sets this, so preset profiles carry 0 here, and Reset also sets it
        /// back to 0.
        /// </summary>
        public byte GlobalTravel;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to rebuild instances when
        /// reading. The field initializers still run, so KeyTravelParams starts as an empty list.
        /// </summary>
        public HyOHIDTravelProfile()
        {

        }

        /// <summary>
        /// Returns a new profile. The table values are unscaled and only become device units in the
        /// loop at the end, so a newly added preset must use the same unscaled figures. A type with
        /// no case here, such as Normal, yields an empty KeyTravelParams, and the loop then does
        /// nothing.
        /// </summary>
        public HyOHIDTravelProfile GetGameProfile(ProfileType type,byte RTType)
        {
            HyOHIDTravelProfile item = new HyOHIDTravelProfile();

            item.GmType = type;

            
            switch (type)
            {
                // In every preset the first four codes are 26, 4, 22 and 7 with second argument 1,
                // and every later entry uses 2. These are the same four codes that HyTravelProfile
                // puts in QuickTravelList.
                case ProfileType.Game_WLDL:
                    // note:the value is as usb message.(SetKeyPressedTorelease)
                    item.KeyTravelParams = new List<KeyTravelParam>
                    {
                        new KeyTravelParam(26,1,5,5,0),
                        new KeyTravelParam(4,1,5,5,0),
                        new KeyTravelParam(22,1,5,5,0),
                        new KeyTravelParam(7,1,5,5,0),
                        new KeyTravelParam(30,2,10,10,0),
                        new KeyTravelParam(31,2,10,10,0),
                        new KeyTravelParam(32,2,10,10,0),
                        new KeyTravelParam(33,2,10,10,0),
                        new KeyTravelParam(20,2,10,10,0),
                        new KeyTravelParam(8,2,10,10,0),
                        new KeyTravelParam(10,2,10,10,0),
                        new KeyTravelParam(225,2,10,10,0),
                        new KeyTravelParam(227,2,30,30,0),
                        new KeyTravelParam(44,2,10,10,0),
                        new KeyTravelParam(27,2,10,10,0),
                        new KeyTravelParam(6,2,10,10,0),
                        new KeyTravelParam(224,2,10,10,0),
                    };

                    break;
                // The BASIC presets are short: 7 entries here and 8 for CSGO_BASIC, against 17 to
                // 25 entries for the full presets.
                case ProfileType.Game_WLLT_BASIC:
                    item.KeyTravelParams = new List<KeyTravelParam>
                    {
                        new KeyTravelParam(26,1,5,5,0),
                        new KeyTravelParam(4,1,5,5,0),
                        new KeyTravelParam(22,1,5,5,0),
                        new KeyTravelParam(7,1,5,5,0),
                        new KeyTravelParam(224,2,10,10,0),
                        new KeyTravelParam(228,2,10,10,0),
                        new KeyTravelParam(227,2,35,35,0),
                    };
                    break;
                case ProfileType.Game_CSGO_BASIC:
                    item.KeyTravelParams = new List<KeyTravelParam>
                    {
                        new KeyTravelParam(26,1,8,8,0),
                        new KeyTravelParam(4,1,8,8,0),
                        new KeyTravelParam(22,1,8,8,0),
                        new KeyTravelParam(7,1,8,8,0),
                        new KeyTravelParam(224,2,10,10,0),
                        new KeyTravelParam(228,2,10,10,0),
                        new KeyTravelParam(227,2,35,35,0),
                        new KeyTravelParam(33,2,10,10,0),
                    };
                    break;
                case ProfileType.Game_CSGO:
                    item.KeyTravelParams = new List<KeyTravelParam>
                    {
                        new KeyTravelParam(26,1,5,5,0),
                        new KeyTravelParam(4,1,5,5,0),
                        new KeyTravelParam(22,1,5,5,0),
                        new KeyTravelParam(7,1,5,5,0),
                        new KeyTravelParam(30,2,12,12,0),
                        new KeyTravelParam(31,2,12,12,0),
                        new KeyTravelParam(32,2,12,12,0),
                        new KeyTravelParam(33,2,8,8,0),
                        new KeyTravelParam(34,2,8,8,0),
                        new KeyTravelParam(35,2,12,12,0),
                        new KeyTravelParam(36,2,12,12,0),
                        new KeyTravelParam(37,2,12,12,0),
                        new KeyTravelParam(38,2,12,12,0),
                        new KeyTravelParam(39,2,12,12,0),
                        new KeyTravelParam(20,2,10,10,0),
                        new KeyTravelParam(8,2,10,10,0),
                        new KeyTravelParam(21,2,10,10,0),
                        new KeyTravelParam(10,2,10,10,0),
                        new KeyTravelParam(225,2,10,10,0),
                        new KeyTravelParam(227,2,30,30,0),
                        new KeyTravelParam(44,2,12,12,0),
                        new KeyTravelParam(27,2,10,10,0),
                        new KeyTravelParam(224,2,10,10,0),
                    };
                    break;
                case ProfileType.Game_APEX:
                    item.KeyTravelParams = new List<KeyTravelParam>
                    {
                        new KeyTravelParam(26,1,5,5,0),
                        new KeyTravelParam(4,1,5,5,0),
                        new KeyTravelParam(22,1,5,5,0),
                        new KeyTravelParam(7,1,5,5,0),
                        new KeyTravelParam(30,2,12,12,0),
                        new KeyTravelParam(31,2,12,12,0),
                        new KeyTravelParam(32,2,12,12,0),
                        new KeyTravelParam(33,2,8,8,0),
                        new KeyTravelParam(43,2,10,10,0),
                        new KeyTravelParam(20,2,10,10,0),
                        new KeyTravelParam(8,2,10,10,0),
                        new KeyTravelParam(21,2,10,10,0),
                        new KeyTravelParam(28,2,10,10,0),
                        new KeyTravelParam(9,2,10,10,0),
                        new KeyTravelParam(10,2,10,10,0),
                        new KeyTravelParam(11,2,10,10,0),
                        new KeyTravelParam(225,2,10,10,0),
                        new KeyTravelParam(29,2,10,10,0),
                        new KeyTravelParam(27,2,10,10,0),
                        new KeyTravelParam(6,2,5,5,0),
                        new KeyTravelParam(25,2,10,10,0),
                        new KeyTravelParam(16,2,10,10,0),
                        new KeyTravelParam(224,2,10,10,0),
                        new KeyTravelParam(227,2,30,30,0),
                        new KeyTravelParam(44,2,8,8,0),
                    };
                    break;
                case ProfileType.Game_Rainbow:
                    item.KeyTravelParams = new List<KeyTravelParam>
                    {
                        new KeyTravelParam(26,1,5,5,0),
                        new KeyTravelParam(4,1,5,5,0),
                        new KeyTravelParam(22,1,5,5,0),
                        new KeyTravelParam(7,1,5,5,0),
                        new KeyTravelParam(30,2,12,12,0),
                        new KeyTravelParam(31,2,12,12,0),
                        new KeyTravelParam(32,2,8,8,0),
                        new KeyTravelParam(34,2,12,12,0),
                        new KeyTravelParam(35,2,12,12,0),
                        new KeyTravelParam(20,2,10,10,0),
                        new KeyTravelParam(8,2,10,10,0),
                        new KeyTravelParam(21,2,10,10,0),
                        new KeyTravelParam(9,2,10,10,0),
                        new KeyTravelParam(10,2,10,10,0),
                        new KeyTravelParam(225,2,10,10,0),
                        new KeyTravelParam(6,2,10,10,0),
                        new KeyTravelParam(25,2,10,10,0),
                        new KeyTravelParam(224,2,10,10,0),
                        new KeyTravelParam(227,2,30,30,0),
                        new KeyTravelParam(226,2,10,10,0),
                        new KeyTravelParam(44,2,12,12,0),
                    };
                    break;
            }

            // Scaling happens in place on the new list after the switch, so all presets share one
            // conversion. Dividing by 0.2 multiplies by 5, dividing by 0.1 multiplies by 10, and
            // the cast to byte drops any fraction.
            foreach (var kt in item.KeyTravelParams)
            {
                // RTType 0 scales every entry by 5 whatever its trigger type. Example: a table
                // value of 5 becomes 25, and for TriggerType 1 InitTrigger becomes 25 / 2 = 12
                // under integer division.
                if (RTType == 0)
                {
                    kt.PressTravel = (byte)(kt.PressTravel / 0.2);
                    kt.ReleaseTravel = (byte)(kt.ReleaseTravel / 0.2);
                    // InitTrigger is derived from the already scaled PressTravel, so it must stay
                    // after the two scaling lines; moved above them, it would halve the unscaled
                    // value.
                    if (kt.TriggerType == 1)
                    {
                        kt.InitTrigger = (byte)(kt.PressTravel / 2);
                    }
                }
                else
                {
                    // Any nonzero RTType scales TriggerType 1 entries by 10 and all other entries
                    // by 5. Example: a TriggerType 1 value of 5 becomes 50 with InitTrigger 25,
                    // while a value of 10 on another trigger type also becomes 50.
                    if (kt.TriggerType == 1)
                    {
                        kt.PressTravel = (byte)(kt.PressTravel / 0.1);
                        kt.ReleaseTravel = (byte)(kt.ReleaseTravel / 0.1);
                        kt.InitTrigger = (byte)(kt.PressTravel / 2);
                    }
                    else
                    {
                        kt.PressTravel = (byte)(kt.PressTravel / 0.2);
                        kt.ReleaseTravel = (byte)(kt.ReleaseTravel / 0.2);
                    }
                }
            }
            return item;
        }

        public void GetKeyParamValueParam()
        {
        }

        /// <summary>
        /// Replaces the list rather than clearing it, so a list handed out earlier keeps its
        /// entries.
        /// </summary>
        public void Reset()
        {
            GmType = ProfileType.Normal;
            KeyTravelParams = new List<KeyTravelParam>();
            GlobalTravel = 0;
        }

    }
}
