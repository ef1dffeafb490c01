/*
 * Holds one device's lighting and key settings and forwards each change to HidDevice. Lighting
 * setters follow one chain: map the LED region ID to a list index, send the command, call
 * SaveProfiles, then copy the updated ProfileLedParam into CurrentProfileBackup, write it with
 * BackupHarddiskProfile, and mirror it into RegionList. Each step runs only if the previous one
 * returned true. Regions 0 and 1 take the full effect command, built from the stored HyLed state.
 * Higher regions use the separate side-LED commands. Ranges, steps and levels are exposed as
 * virtual properties so subclasses can override them per model.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using LangLib;

namespace BelteTor
{
    public class HyOHIDDevice : HyOHIDDeviceBase
    {
        private List<HyLedRegion> _regionList = new List<HyLedRegion>();

        /// <summary>
        /// Starts with a single entry, 1.
        /// </summary>
        private List<byte> _ledRegionType = new List<byte>() { 1 };

        public virtual List<HyLedRegion> RegionList
        {
            get
            {
                return _regionList;
            }
            set
            {
                _regionList = value;
            }
        }

        public virtual List<byte> LedRegionType
        {
            get
            {
                return _ledRegionType; 
            }
            set
            {
                _ledRegionType = value;
            }
        }
        /// <summary>
        /// 主区
        /// </summary>
        public HyLedRegion MainRegion
        {
            get
            {
                // Index 0 is the main region; this throws if RegionList is empty.
                return RegionList[0];
            }
        }

        public bool IsCompetitiveModeOn;

        /// <summary>
        /// 氛围灯区域名称
        /// </summary>
        private int[] _regionNameLangId = new int[] { 485 };
        public virtual int[] RegionNameLangId
        {
            get
            {
                return _regionNameLangId;
            }
        }

        /// <summary>
        /// 亮度级数(0, 64, 128, 192, 255)
        /// </summary>
        private byte[] _brightnessLevel = new byte[] { 0, 64, 128, 192, 255 };
        public virtual byte[] BrightnessLevel
        {
            get
            {
                return _brightnessLevel;
            }
        }

        public int Matrix_X;
        public int Matrix_Y;

        /// <summary>
        /// Each range array is a two-element [minimum, maximum] pair in the same units as
        /// TravelStep.
        /// </summary>
        private double[] _travelArray = new double[]{ 0.1,3.5};
        /// <summary>
        /// 设备触发行程（已修改为单按键差异触发）
        /// </summary>
        public virtual double[] TravelArray
        {
            get
            {
                return _travelArray;
            }
        }

        /// <summary>
        /// 灵敏度范围
        /// </summary>
        private double[] _defaultSensitivities = new double[] { 1, 1, 1 };
        public virtual double[] DefaultSensitivities
        {
            get
            {
                return _defaultSensitivities;
            }
        }

        /// <summary>
        /// 单点触发行程范围
        /// </summary>
        private double[] _singleTriggerTravel = new double[] { 0.1, 3.5 };
        public virtual double[] SingleTriggerTravel
        {
            get
            {
                return _singleTriggerTravel;
            }
        }

        /// <summary>
        /// 交错触发-设置按压行程范围
        /// </summary>
        private double[] _pressTravel = new double[] { 0.1, 3.5 };
        public virtual double[] PressTravel
        {
            get
            {
                return _pressTravel;
            }
        }

        /// <summary>
        /// 交错触发-设置释放行程范围
        /// </summary>
        private double[] _releaseTravel = new double[] { 0.1, 3.5 };
        public virtual double[] ReleaseTravel
        {
            get
            {
                return _releaseTravel;
            }
        }

        // 按键行程单位 0.02
        private double _travelStep = 0.02;
        public virtual double TravelStep { get { return this._travelStep; } }
        private double _rtTravelStep = 0.01;
        public virtual double RTTravelStep
        {
            get
            {
                return _rtTravelStep;
            }
        }

        // RT快速键(速度)范围 0.01 ~ 2.5，滚动0.01一格
        private double[] _rtTravel = new double[] { 0.01, 2.5 };
        public virtual double[] RTTravel
        {
            get
            {
                return _rtTravel;
            }
        }

        public HyOHIDDevice()
        {
        }

        public HyOHIDDevice(ushort vid, ushort pid) : base( vid,  pid)
        {
        }

        public HyOHIDDevice(ushort vid, ushort pid, object deviceObject) : base(vid, pid, deviceObject)
        {

        }

        public int RegionIdToSelectedId(byte regionId)
        {
            // Stays 0 when no region matches, so an unknown LED ID resolves to the first entry.
            int selectedId = 0;
            // Linear search on LedId; the first match wins when LedIds repeat.
            for(int i = 0; i < RegionList.Count; i++)
            {
                if(RegionList[i].LedId == regionId)
                {
                    selectedId = RegionList[i].ID;
                    break;
                }
            }
            return selectedId;
        }

        public byte SelectedIdToRegionId(int selectedId)
        {
            // Treats selectedId as a list position, so it matches RegionIdToSelectedId only while
            // each region's ID equals its index.
            return RegionList[selectedId].LedId;
        }

        /// <summary>
        /// 设置氛围灯参数
        /// </summary>
        /// <param name="regionId">区域Id</param>
        /// <param name="effectId">灯效Id</param>
        /// <param name="flag">HyOHIDDeviceBase.LED_Flag 效果标识 0 预览 / 1 设置 / 255 复原</param>
        /// <param name="speed">速度</param>
        /// <param name="colorList">颜色</param>
        /// <param name="setCmd">区分是否设置效果命令</param>
        public bool SetLedEffect(byte regionId, byte effectId, byte flag, byte speed, List<byte> colorList, bool setCmd = true)
        {
            // Both lookups index by selectedId, so CurrentProfile.LedParams and RegionList must be
            // ordered the same way.
            int selectedId = RegionIdToSelectedId(regionId);
            ProfileLedParam ledParams = CurrentProfile.LedParams[selectedId];
            bool result = true;
            // Stays equal to effectId for regions 0 and 1; only the side-LED branch replaces it
            // with a converted ID.
            byte setEffectId = effectId;
            if (regionId <= 1)
            {
                // Captured before the updates below and written back at the end, so ControlByte
                // leaves this method with the value it had on entry.
                byte controlByte = ledParams.HyLed.ControlByte;
                // Effect 255 clears every LedOn bit; any other effect only sets bit 0 and keeps
                // the other bits.
                if (setEffectId == 255)
                {
                    ledParams.HyLed.LedOn = 0;
                }
                else
                {
                    ledParams.HyLed.LedOn |= 1;
                }

                // With setCmd false, nothing is sent, but the state below is still written and the
                // result stays true, so saving and backup still run.
                if (setCmd)
                {
                    IsManualSetLed = true;

                    byte colorFlag = 0;
                    // GetStaticColor picks a four-byte slot in Colors; slot n starts at n * 4.
                    HidDevice.GetStaticColor(ref colorFlag);
                    // Colors are written in reverse order, colorList[2] first. For example, {0x10,
                    // 0x20, 0x30} with slot 1 puts 0x30, 0x20, 0x10 at offsets 4, 5, 6. Lists
                    // shorter than three leave Colors untouched.
                    if(colorList.Count >= 3)
                    {
                        ledParams.HyLed.Colors[colorFlag * 4] = colorList[2];
                        ledParams.HyLed.Colors[colorFlag * 4 + 1] = colorList[1];
                        ledParams.HyLed.Colors[colorFlag * 4 + 2] = colorList[0];
                    }
                    result = HidDevice.SetLedEffect(sel_profile, regionId, setEffectId, ledParams.Brightness, speed, ledParams.HyLed.SleepTime, ledParams.HyLed.LedOn, ledParams.HyLed.SleepOn, flag, ledParams.HyLed.BackColor, ledParams.HyLed.Colors);
                }
                // These fields change even when the device call failed; only the backup and
                // RegionList wait for success.
                ledParams.Flag = flag;
                ledParams.Speed = speed;
                ledParams.ActiveEffect = setEffectId;
                ledParams.HyLed.ControlByte = controlByte;
            }
            else
            {
                if (setCmd)
                {
                    // Side LEDs use their own effect numbering; the strip flag chooses which
                    // conversion applies.
                    setEffectId = IsStripLed ? HyOHIDLedEffectConvertToHyOHIDSideLedEffectV2(effectId) : HyOHIDLedEffectConvertToHyOHIDSideLedEffect(effectId);
                    result = HidDevice.SetSideLedEffect(sel_profile, regionId, setEffectId);
                }
            }

            if (result)
            {
                result = SaveProfiles();
            }
            if (result)
            {
                // Stores the caller's effectId, not the converted side-LED ID.
                ledParams.ActiveEffect = effectId;
                ledParams.CopyColorList(ledParams.ColorList);
                // A clone goes into the backup, so later edits to ledParams do not reach the saved
                // copy.
                CurrentProfileBackup.LedParams[selectedId] = this.Clone(ledParams);
                BackupHarddiskProfile(this.sel_profile_id, CurrentProfileBackup);

                RegionList[selectedId].ActiveEffect = effectId;
                RegionList[selectedId].Flag = flag;
                RegionList[selectedId].Speed = speed;
                RegionList[selectedId].CopyColorList(ledParams.ColorList);
            }
            return result;
        }

        public bool GetSideLedEffect(byte profileId, byte ledId, ref byte efxId, ref byte brightness)
        {
            // Passes the call through; the device fills efxId and brightness.
            return HidDevice.GetSideLedEffect(profileId, ledId, ref efxId, ref brightness);
        }

        public bool SetLedEffectByProfile(int selectedId)
        {
            bool result = true;

            return result;
        }


        /// <summary>
        /// 设置氛围灯亮度
        /// </summary>
        public virtual bool SetLedBrightness(byte profileId, byte regionId, byte brightness)
        {
            // Regions 0 and 1 resend the whole effect with only brightness replaced. Other regions
            // use the dedicated side-LED brightness command.
            int selectedId = RegionIdToSelectedId(regionId);
            ProfileLedParam ledParams = CurrentProfile.LedParams[selectedId];
            bool result;
            if(regionId <= 1)
            {
                byte setEffectId = ledParams.ActiveEffect;
                result = HidDevice.SetLedEffect(sel_profile, regionId, setEffectId,
                    brightness, ledParams.Speed,
                    ledParams.HyLed.SleepTime,
                    ledParams.HyLed.LedOn,
                    ledParams.HyLed.SleepOn,
                    ledParams.Flag,
                    ledParams.HyLed.BackColor,
                    ledParams.HyLed.Colors
                    );
            }
            else
            {
                result = HidDevice.SetSideLedBright(sel_profile, regionId, brightness);
            }
            if (result)
            {
                result = SaveProfiles();
            }
            if (result)
            {
                // Brightness is stored only after the device call and the save both succeed, so a
                // failure leaves the stored value unchanged.
                ledParams.Brightness = brightness;
                CurrentProfileBackup.LedParams[selectedId] = this.Clone(ledParams); 

                BackupHarddiskProfile(this.sel_profile_id, CurrentProfileBackup);

                RegionList[selectedId].Brightness = brightness;
            }
            return result;
        }

        /// <summary>
        /// 设置氛围灯速度
        /// </summary>
        public virtual bool SetLedSpeed(byte profileId, byte regionId, byte speed)
        {
            int selectedId = RegionIdToSelectedId(regionId);
            ProfileLedParam ledParams = CurrentProfile.LedParams[selectedId];
            // Starts false, so regions above 1 send nothing, skip saving and return false.
            bool result = false;
            if (regionId <= 1)
            {
                byte setEffectId = ledParams.ActiveEffect;
                result = HidDevice.SetLedEffect(sel_profile, regionId, setEffectId,
                    ledParams.Brightness, speed,
                    ledParams.HyLed.SleepTime,
                    ledParams.HyLed.LedOn,
                    ledParams.HyLed.SleepOn,
                    ledParams.Flag,
                    ledParams.HyLed.BackColor,
                    ledParams.HyLed.Colors
                    );
            }
            if (result)
            {
                result = SaveProfiles();
            }
            if (result)
            {
                ledParams.Speed = speed;
                CurrentProfileBackup.LedParams[selectedId] = this.Clone(ledParams);

                BackupHarddiskProfile(this.sel_profile_id, CurrentProfileBackup);

                RegionList[selectedId].Speed = speed;
            }
            return result;
        }

        /// <summary>
        /// 设置氛围灯方向
        /// </summary>
        public virtual bool SetLedFlag(byte profileId, byte regionId, byte flag)
        {
            int selectedId = RegionIdToSelectedId(regionId);
            ProfileLedParam ledParams = CurrentProfile.LedParams[selectedId];
            // Same pattern as SetLedSpeed: only regions 0 and 1 are sent, and every other region
            // returns false.
            bool result = false;
            if (regionId <= 1)
            {
                byte setEffectId = ledParams.ActiveEffect;
                result = HidDevice.SetLedEffect(sel_profile, regionId, setEffectId,
                    ledParams.Brightness, ledParams.Speed,
                    ledParams.HyLed.SleepTime,
                    ledParams.HyLed.LedOn,
                    ledParams.HyLed.SleepOn,
                    flag,
                    ledParams.HyLed.BackColor,
                    ledParams.HyLed.Colors
                    );
            }

            if (result)
            {
                result = SaveProfiles();
            }
            if (result)
            {
                ledParams.Flag = flag;
                CurrentProfileBackup.LedParams[selectedId] = this.Clone(ledParams); 

                BackupHarddiskProfile(this.sel_profile_id, CurrentProfileBackup);

                RegionList[selectedId].Flag = flag;
            }

            return result;
        }
        public virtual bool SetLedSleepTime(byte profileId, byte regionId, byte sleepTime)
        {
            // Unlike the other setters, this always sends the full effect command, whatever the
            // region.
            int selectedId = RegionIdToSelectedId(regionId);
            ProfileLedParam ledParams = CurrentProfile.LedParams[selectedId];
            byte setEffectId = ledParams.ActiveEffect;
            bool result = HidDevice.SetLedEffect(sel_profile, regionId, setEffectId,
                    ledParams.Brightness, ledParams.Speed,
                    sleepTime,
                    ledParams.HyLed.LedOn,
                    ledParams.HyLed.SleepOn,
                    ledParams.Flag,
                    ledParams.HyLed.BackColor,
                    ledParams.HyLed.Colors
                    );

            if (result)
            {
                result = SaveProfiles();
            }
            if (result)
            {
                ledParams.HyLed.SleepTime = sleepTime;
                CurrentProfileBackup.LedParams[selectedId] = this.Clone(ledParams);

                // RegionList is not touched here, because HyLedRegion is not given a sleep time.
                BackupHarddiskProfile(this.sel_profile_id, CurrentProfileBackup);
            }
            return result;
        }

        /// <summary>
        /// 亮度值保存成os文件 未使用
        /// </summary>
        public virtual bool SaveBrightnessParam(byte profileId, byte ledId, byte brightness)
        {

            return true;
        }

        /// <summary>
        /// 修改电竞开关状态
        /// </summary>
        public virtual bool SetCompetitiveFlag(bool flag)
        {
            // The in-memory flag changes only after the device accepts it. A save failure returns
            // false, but IsCompetitiveModeOn keeps the new value.
            bool result = HidDevice.SetCompetitiveFlag(flag);
            if(result)
            {
                IsCompetitiveModeOn = flag;
                result = SaveProfiles();
            }
            return result;

        }

        public bool GetCompetitiveFlag()
        {
            bool flag = false;
            // When the read fails, IsCompetitiveModeOn is left as it was and false is returned.
            if(HidDevice.GetCompetitiveFlag(ref flag))
            {
                IsCompetitiveModeOn = flag;
                 return flag;
            }
            return flag;
        }


        public short[] GetKeyParam(byte layoutId, short[] keyIds)
        {
            // The result buffer and the layout array hold 12 entries each, whatever the length of
            // keyIds.
            short[] keys = new short[12];
            byte[] layoutIds = new byte[12];
            short[] keyids = new short[keyIds.Length];
            // Every slot gets the same layout ID, so all queried keys are read from one layout.
            for (int i = 0; i < layoutIds.Length; i++)
            {
                layoutIds[i] = layoutId;
            }
            // Copies keyIds into a separate array, so the caller's array is not the one handed to
            // GetSingleKey.
            for (int i = 0; i < keyIds.Length; i++)
            {
                keyids[i] = keyIds[i];
            }
            if (HidDevice.GetSingleKey(keyids, layoutIds, ref keys))
            {
                return keys;
            }
            // Null, not an empty array, signals a failed read, so callers must check for it.
            return null;
        }
        public bool SetKeyParam(byte layoutId, byte[] keyIds, short[] keyCode)
        {
            // Same 12-slot layout array as GetKeyParam, but keyIds and keyCode are passed on as
            // given.
            byte[] layoutIds = new byte[12];
            for (int i = 0; i < layoutIds.Length; i++)
            {
                layoutIds[i] = layoutId;
            }
            return HidDevice.SetSingleKey(keyIds, layoutIds, keyCode);
        }

        public byte GetCurrentProfileId()
        {
            // 0xFF is the starting value, so it is what comes back unless the call writes a new
            // ID.
            byte id = 0xFF;
            HidDevice.GetProfileId(ref id);
            return id;
        }

        public void SetProfileId(byte id)
        {
            // Whatever the device call returns is not passed back to the caller.
            HidDevice.SetProfileId(id);
        }
    }
}
