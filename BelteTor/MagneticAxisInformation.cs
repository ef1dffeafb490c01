/*
 * Serializable data holder with no behaviour: a key id and function index, a global travel, four
 * trigger keys each with its own condition byte, and single-trigger and RT travel settings.
 */
using System;

namespace BelteTor
{
    [Serializable]
    public class MagneticAxisInformation
    {
        public short KeyId;
        public byte KeyFunctionIndex;
        public int GlobalTravel;
        public short KeyTrigger1;
        public short KeyTrigger2;
        public short KeyTrigger3;
        public short KeyTrigger4;
        public byte TriggerCondition1;
        public byte TriggerCondition2;
        public byte TriggerCondition3;
        public byte TriggerCondition4;
        public byte SingleTriggerTravel;
        public byte RTInitTriggerTravel;
        public byte RTPressedTravel;
        public byte RTReleaseTravel;
    }
}
