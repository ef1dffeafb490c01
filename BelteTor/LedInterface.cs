/*
 * Reads LED settings from the device and provides random-colour and byte-to-colour helpers.
 * GetLedParam rebuilds the caller's list with one entry per LED region, reading each region's
 * static colour index and effect data. It handles regions with LedId up to 1 differently from the
 * rest. The colour helpers share one Random instance and a fixed palette of 28 colours.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using ToolLibrary;

namespace BelteTor
{
    public static class LedInterface
    {
        /// <summary>
        /// 进入灯效页面时更新
        /// </summary>
        /// <typeparam name="T">device类型</typeparam>
        /// <param name="device">device类型</param>
        /// <param name="profileId">配置序号</param>
        /// <param name="ledParams">灯效参数列表</param>
        public static void GetLedParam<T>(this T device, byte profileId,ref List<ProfileLedParam> ledParams) where T : DeviceBase
        {
            // Only HyOHIDDevice is handled; any other device returns at once and leaves ledParams
            // untouched.
            if(!(device is HyOHIDDevice))
            {
                return;
            }

            ObjectOperator.Clone(ledParams);
            // The list is emptied and then refilled in RegionList order, so afterwards it holds
            // exactly one entry per region.
            ledParams.Clear();
            var hyDevice = device as HyOHIDDevice;
          
            foreach (var region in hyDevice.RegionList)
            {
                ProfileLedParam temp = new ProfileLedParam();
                temp.RegionId = region.LedId;
                temp.ID = region.ID;
                byte effectIndex = 0;
                byte colorIndex = 0;

                //预先获取静态颜色编号，防止静态颜色获取延时
                hyDevice.HidDevice.GetStaticColor(ref colorIndex);

                // Fills the remaining settings through ref arguments straight into temp and
                // temp.HyLed; the raw effect number lands in effectIndex and is translated below.
                hyDevice.HidDevice.GetLedEffect(profileId, temp.RegionId, ref effectIndex, ref temp.Brightness,
                    ref temp.Speed, ref temp.HyLed.SleepTime, ref temp.HyLed.LedOn, ref temp.HyLed.SleepOn,
                    ref temp.Flag, ref temp.HyLed.BackColor, ref temp.HyLed.Colors);

                // For LedId 0 or 1, the raw effect number is kept as it is, an all-zero BackColor
                // is replaced with a fixed default, and ColorList is built from the static colour
                // slot.
                if (region.LedId <= 1)
                {
                    
                    temp.ActiveEffect = effectIndex;

                    int count = 0;
                    for(int i = 0; i < temp.HyLed.BackColor.Length; i++)
                    {
                        if (temp.HyLed.BackColor[i] == 0)
                        {
                            count++;
                        }
                    }
                    if (count == temp.HyLed.BackColor.Length)
                    {
                        temp.HyLed.BackColor = new byte[] { 0x00, 0x00, 0xff, 0xff };
                    }

                    count = 0;
                    for (int i = 0; i < temp.HyLed.Colors.Length; i++)
                    {
                        if (temp.HyLed.Colors[i] == 0)
                        {
                            count++;
                        }
                    }

                    // Each colour takes four bytes in Colors, and the three bytes used are read in
                    // reverse: colorIndex 2 gives Colors[10], Colors[9], Colors[8]. Colors must
                    // hold at least colorIndex * 4 + 3 bytes.
                    temp.ColorList = new List<byte>() { temp.HyLed.Colors[colorIndex * 4 + 2],
                        temp.HyLed.Colors[colorIndex * 4 + 1],
                        temp.HyLed.Colors[colorIndex * 4] };
                }
                else
                {
                    // Other regions convert the raw effect number with the strip converter or the
                    // side converter, depending on IsStripLed, and get no ColorList here.
                    if(hyDevice.IsStripLed)
                    {
                        temp.ActiveEffect = HyOHIDDeviceBase.HyOHIDSideLedEffectConvertToHyLedEffectV2(effectIndex);
                    }
                    else
                    {
                        temp.ActiveEffect = HyOHIDDeviceBase.HySideLedEffectConvertToHyLedEffect(effectIndex);
                    }
                   
                }

                ledParams.Add(temp);
            }
        }

        public static readonly Color[] RAND_COLOR_ARRAY = new Color[]{ Color.FromRgb(255,0,0),Color.FromRgb(255,80,0),
            Color.FromRgb(255,160,0),Color.FromRgb(255,255,0),Color.FromRgb(255,0,80),Color.FromRgb(255,0,160),
            Color.FromRgb(255,0,255),Color.FromRgb(0,255,255),Color.FromRgb(0,255,160),Color.FromRgb(0,255,80),
            Color.FromRgb(80,255,0),Color.FromRgb(160,255,0),Color.FromRgb(80,0,255),Color.FromRgb(160,0,255),
            Color.FromRgb(0,80,255),Color.FromRgb(0,160,255),Color.FromRgb(80,160,255),Color.FromRgb(160,80,255),
            Color.FromRgb(80,255,160),Color.FromRgb(160,255,80),Color.FromRgb(255,160,80),Color.FromRgb(255,80,160),
            Color.FromRgb(80,160,0),Color.FromRgb(160,80,0),Color.FromRgb(80,0,160),Color.FromRgb(160,0,80),Color.FromRgb(0,160,80),
            Color.FromRgb(0,80,160)};

        private static readonly Random random = new Random();

        public static Color GetRandColor()
        {
            // Next returns 0 to 9999, and the remainder picks a palette slot, e.g. 30 % 28 = 2.
            // The colour is rebuilt from its channels, so it comes back fully opaque.
            int randIndex = random.Next(0, 10000) % RAND_COLOR_ARRAY.Length;
            return Color.FromRgb(RAND_COLOR_ARRAY[randIndex].R, RAND_COLOR_ARRAY[randIndex].G, RAND_COLOR_ARRAY[randIndex].B);
        }

        public static Color GetRandColor(Color[] colors)
        {
            // Null or empty input falls back to white instead of reaching a modulo by zero.
            if(colors == null || colors.Length == 0)
            {
                return Color.FromRgb(255, 255, 255);
            }
            int randIndex = random.Next(0, 10000) % colors.Length;
            return colors[randIndex];
        }

        /// <summary>
        /// Makes the same pick as GetRandColor but returns three bytes in R, G, B order, the layout
        /// DataToColorArray reads.
        /// </summary>
        public static List<byte> GetRandColorData()
        {
            List<byte> result = new List<byte>();
            int randIndex = random.Next(0, 10000) % RAND_COLOR_ARRAY.Length;
            result.Add(RAND_COLOR_ARRAY[randIndex].R);
            result.Add(RAND_COLOR_ARRAY[randIndex].G);
            result.Add(RAND_COLOR_ARRAY[randIndex].B);
            return result;
        }

        /// <summary>
        /// Reads consecutive three-byte groups as R, G, B, so [255,0,0,0,0,255] gives red then
        /// blue. The count must be a multiple of three so that every group is complete.
        /// </summary>
        public static List<Color> DataToColorArray(List<byte> colorData)
        {
            List<Color> result = new List<Color>();
            for(int i = 0; i <colorData.Count; i++)
            {
                if(i % 3 == 0)
                {
                    Color tColor = Color.FromRgb(colorData[i], colorData[i+1], colorData[i+2]);
                    result.Add(tColor);
                }
            }
            return result;
        }
    }
}
