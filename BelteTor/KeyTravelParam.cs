/*
 * Plain data record of one key's trigger settings, kept as public fields with a parameterless
 * constructor so XmlSerializer can write and read it.
 */
using System;
using System.Xml.Serialization;

namespace BelteTor
{
    [XmlInclude(typeof(KeyTravelParam)), Serializable]
    public class KeyTravelParam
    {
        public KeyTravelParam()
        {
        }

        /// <summary>
        /// Argument order differs from field order: trigger type comes before the two travel
        /// values, and initTrigger defaults to 0.
        /// </summary>
        public KeyTravelParam(short keyId, byte triggerType, byte pressTravel, byte releaseTravel, byte initTrigger = 0)
        {
            KeyId = keyId;
            PressTravel = pressTravel;
            ReleaseTravel = releaseTravel;
            TriggerType = triggerType;
            InitTrigger = initTrigger;
        }

        public byte InitTrigger;

        public short KeyId;

        public byte PressTravel;

        public byte ReleaseTravel;

        public byte TriggerType;
    }
}
