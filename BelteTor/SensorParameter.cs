/*
 * Serializable description of a sensor: ids, a DPI range and step, capability flags and a function
 * mode, plus enums for the model byte and the function modes.
 */
using System;

namespace BelteTor
{
    [Serializable]
    public class SensorParameter
    {
        public byte Id;
        public byte ModelId;
        public uint MinDpi;
        public uint MaxDpi;
        public byte StepDpi;
        public bool IsSupportLifted;
        public bool IsSeparetXY;
        public bool IsSupportSensorAdjust;
        /// <summary>
        /// Stored as a byte although SensorFnMode is int-based, so a cast is needed in each
        /// direction. The value 0 corresponds to SensorFnMode.Default.
        /// </summary>
        public byte FnMode = 0;

        /// <summary>
        /// Byte-backed, so a model value fits ModelId directly.
        /// </summary>
        public enum SensorModelIndex : byte
        {
            Unkown = 0,
            PMW3050 = 0x01,
            PMW4095 = 0x02,
            PMW3336 = 0x03,
            PMW3337 = 0x04,
            PMW3360 = 0x05,
            PMW3389 = 0x06,
            PMW3390 = 0x07,
            PMW3335 = 0x08,
            PMW3330 = 0x09,
            PMW3327 = 0x0A,
            PMW3325 = 0x0B,
            PAW3395 = 0x0C,
        }

        public enum SensorFnMode
        {
            Default = 0,
            // 线性模式
            Sensor_Line_Mode = 0x01,
            // 垂直模式
            Wheel_VH_Mode = 0x02,
            // 手势模式
            Gesture_Mode = 0x03,
            // 垂直滚轮模式
            Wheel_V_Mode = 0x04,
            // 水平滚轮模式
            Wheel_H_Mode = 0x05,
        }

    }
}
