/*
 * LED settings for one region: effect, speed, brightness, AVS and sleep bytes, two color lists and
 * a HyLedParam. It has a copy constructor, a field-by-field copy and an equality check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace BelteTor
{
    [Serializable]
    public class ProfileLedParam
    {
        /// <summary>
        /// Not serialized and not set by Copy, so copies start with ID 0.
        /// ProfileBase.CompareLedParam uses it as an index into LedParams.
        /// </summary>
        [XmlIgnore]
        public int ID;
        /// <summary>
        /// True whenever ColorList is empty; the value is derived and never stored.
        /// </summary>
        [XmlIgnore]
        public bool IsRandom
        {
            get => ColorList.Count == 0;
        }
        public byte RegionId;
        public byte ActiveEffect;
        public byte Flag;
        public byte Speed;
        public byte Brightness;
        public byte AvsMode;
        public bool IsAvsBgSynced;
        public byte ControlCode;
        public byte SleepTime;
        public byte SleepOn;
        public byte LedOn;
        public List<byte> ColorList = new List<byte>();
        public List<byte> CustomColorList = new List<byte>();
        public HyLedParam HyLed = new HyLedParam();

        public ProfileLedParam()
        {
        }

        public ProfileLedParam(ProfileLedParam param)
        {
            Copy(param);
        }

        /// <summary>
        /// RegionId, Brightness, ControlCode, SleepTime, SleepOn, LedOn and ID take no part in the
        /// comparison.
        /// </summary>
        public bool Compare(ProfileLedParam param)
        {
            return
                this.ColorList.SequenceEqual(param.ColorList) &&
                this.CustomColorList.SequenceEqual(param.CustomColorList) &&
                this.ActiveEffect == param.ActiveEffect &&
                this.Flag == param.Flag &&
                this.Speed == param.Speed &&
                this.AvsMode == param.AvsMode &&
                this.IsAvsBgSynced == param.IsAvsBgSynced &&
                this.HyLed.Compare(param.HyLed);
        }

        /// <summary>
        /// HyLed is copied into the existing object, while both color lists are replaced by new
        /// lists, so no list is shared with param.
        /// </summary>
        public void Copy(ProfileLedParam param)
        {
            RegionId = param.RegionId;
            ActiveEffect = param.ActiveEffect;
            Flag = param.Flag;
            Speed = param.Speed;
            Brightness = param.Brightness;
            AvsMode = param.AvsMode;
            IsAvsBgSynced = param.IsAvsBgSynced;
            ControlCode = param.ControlCode;
            SleepTime = param.SleepTime;
            SleepOn = param.SleepOn;
            LedOn = param.LedOn;
            this.HyLed.Copy(param.HyLed);
            CopyColorList(param.ColorList);
            CopyCustomColorList(param.CustomColorList);
        }

        public void CopyColorList(List<byte> colorList)
        {
            ColorList = new List<byte>(colorList);
        }

        public void CopyCustomColorList(List<byte> colorList)
        {
            CustomColorList = new List<byte>(colorList);
        }
    }
}
