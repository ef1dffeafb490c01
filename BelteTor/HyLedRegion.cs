using LangLibrary;
using System.Collections.Generic;
using System.Windows.Media;

namespace BelteTor
{
    public class HyLedRegion
    {
        protected static readonly Dictionary<byte, string> HY_OHID_LED_EFFECT_IMAGES = new Dictionary<byte, string>()
        {
              
                {  160, "LED_OFF"},
                {   9, "LED_Static"},
                {  11, "LED_Breathing"},
                {  14, "LED_Raindrop"},
                {  13, "LED_Wave"},
                {  10, "LED_Other"},
                {   8, "LED_SingleLightUp"},
                {  12, "LED_Ripple"},
                {  15, "LED_RunningLight"},
                {  16, "LED_LightWave"},
                {  17, "LED_Diffusion"},
                {  18, "LED_Other"},
                {  19, "LED_Other"},
                {  20, "LED_Scanning"},
                {  21, "LED_Other"},
                {  22, "LED_Collision"},
                {  23, "LED_Other"},
                {  24, "LED_Other"},
                {  25, "LED_Other"},
                {  26, "LED_WindowShades"},
                {  27, "LED_Neon"},
                {  28, "LED_Other"},
                {  29, "LED_Starlit"},
                {  30, "LED_Other"},
                {  31, "LED_Other"},
                {  32, "LED_Other"},
                {  33, "LED_Other"},
                {  34, "LED_Diffusion"},
                {  35, "LED_Fluctuate"},
                {  36, "LED_Other"},
                {  37, "LED_Other"},
                {  38, "LED_Rainbow"},
                {  39, "LED_Other"},
                {  40, "LED_Other"},
                {  41, "LED_Other"},
                {  42, "LED_FlowersBloom"},
                {  43, "LED_Other"},
                {  44, "LED_Breathing"},
                {  45, "LED_Other"},
                {  46, "LED_SteadyStream"},
                {  47, "LED_Other"},
                {  48, "LED_Other"},
                {  49, "LED_Other"},
                {  50, "LED_Other"},
                {  51, "LED_Other"},
                {161, "LED_Other"},
        };

        public byte LedId;

        public int ID = 0;
        public int NameId = 0;
        public byte ActiveEffect;
        public byte Flag;
        public byte Speed;
        public byte Brightness;
        public byte LedType;
        public byte Fps;

        public List<byte> EffectList = new List<byte>();
        public List<byte> ColorList = new List<byte>();

        public byte MatrixX;
        public byte MatrixY;

        private Color[,] _ledMatrix;
        public Color[,] LedFramMatrix { get { return _ledMatrix; } }

        public virtual string GetHyOHIDEffectImage(byte effect)
        {
            return HY_OHID_LED_EFFECT_IMAGES[effect];
        }

        public virtual LangKey GetHyOHIDLanguageId(byte effect)
        {
            LangKey languageIndex = LangKey.Keyboard;
            switch ((HyOHIDLedEffectIndex)effect)
            {
                case HyOHIDLedEffectIndex.Static:
                    languageIndex = LangKey.Static;
                    break;

                case HyOHIDLedEffectIndex.Ripple:
                    languageIndex = LangKey.Ripple;
                    break;

                case HyOHIDLedEffectIndex.Wave:
                    languageIndex = LangKey.Wave;
                    break;

                case HyOHIDLedEffectIndex.SingleUp:
                    languageIndex = LangKey.SingleUp;
                    break;

                case HyOHIDLedEffectIndex.Traceless:
                    languageIndex = LangKey.Traceless;
                    break;

                case HyOHIDLedEffectIndex.Raindrop:
                    languageIndex = LangKey.Raindrop;
                    break;

                case HyOHIDLedEffectIndex.Spiral:
                    languageIndex = LangKey.Spiral;
                    break;

                case HyOHIDLedEffectIndex.Full:
                    languageIndex = LangKey.Full;
                    break;

                case HyOHIDLedEffectIndex.Stacks:
                    languageIndex = LangKey.Stacks;
                    break;

                case HyOHIDLedEffectIndex.Swap:
                    languageIndex = LangKey.Swap;
                    break;

                case HyOHIDLedEffectIndex.Running:
                    languageIndex = LangKey.Running;
                    break;

                case HyOHIDLedEffectIndex.Sine:
                    languageIndex = LangKey.Sine;
                    break;

                case HyOHIDLedEffectIndex.Breathing:
                    languageIndex = LangKey.Breathing;
                    break;

                case HyOHIDLedEffectIndex.GradientWave:
                    languageIndex = LangKey.GradientWave;
                    break;

                case HyOHIDLedEffectIndex.ElasticBall:
                    languageIndex = LangKey.ElasticBall;
                    break;

                case HyOHIDLedEffectIndex.Bubble:
                    languageIndex = LangKey.Bubble;
                    break;

                case HyOHIDLedEffectIndex.SineCurve:
                    languageIndex = LangKey.SineCurve;
                    break;

                case HyOHIDLedEffectIndex.Windmill:
                    languageIndex = LangKey.Windmill;
                    break;

                case HyOHIDLedEffectIndex.StarrySky:
                    languageIndex = LangKey.StarrySky;
                    break;

                case HyOHIDLedEffectIndex.VortexCircle:
                    languageIndex = LangKey.VortexCircle;
                    break;

                case HyOHIDLedEffectIndex.WaveForm:
                    languageIndex = LangKey.WaveForm;
                    break;

                case HyOHIDLedEffectIndex.CrossBeam:
                    languageIndex = LangKey.CrossBeam;
                    break;

                case HyOHIDLedEffectIndex.RotatingBeam:
                    languageIndex = LangKey.RotatingBeam;
                    break;

                case HyOHIDLedEffectIndex.ColorWheel:
                    languageIndex = LangKey.ColorWheel;
                    break;

                case HyOHIDLedEffectIndex.DoubleRotatingRainbow:
                    languageIndex = LangKey.DoubleRotatingRainbow;
                    break;

                case HyOHIDLedEffectIndex.Hypoload:
                    languageIndex = LangKey.Hypoload;
                    break;

                case HyOHIDLedEffectIndex.NoiseMap:
                    languageIndex = LangKey.NoiseMap;
                    break;

                case HyOHIDLedEffectIndex.RainbowWave:
                    languageIndex = LangKey.RainbowWave;
                    break;

                case HyOHIDLedEffectIndex.RadialRainbow:
                    languageIndex = LangKey.RadialRainbow;
                    break;

                case HyOHIDLedEffectIndex.RotatingRainbow:
                    languageIndex = LangKey.RotatingRainbow;
                    break;

                case HyOHIDLedEffectIndex.SpectralCycling:
                    languageIndex = LangKey.SpectralCycling;
                    break;

                case HyOHIDLedEffectIndex.Flower:
                    languageIndex = LangKey.Flower;
                    break;

                case HyOHIDLedEffectIndex.Lightning:
                    languageIndex = LangKey.Lightning;
                    break;

                case HyOHIDLedEffectIndex.BreathingLoop:
                    languageIndex = LangKey.BreathingLoop;
                    break;

                case HyOHIDLedEffectIndex.Comet:
                    languageIndex = LangKey.Comet;
                    break;

                case HyOHIDLedEffectIndex.Marquee:
                    languageIndex = LangKey.Marquee;
                    break;

                case HyOHIDLedEffectIndex.Mosaic:
                    languageIndex = LangKey.Mosaic;
                    break;

                case HyOHIDLedEffectIndex.MotionPoint:
                    languageIndex = LangKey.MotionPoint;
                    break;

                case HyOHIDLedEffectIndex.MotionPoint2:
                    languageIndex = LangKey.MotionPoint2;
                    break;

                case HyOHIDLedEffectIndex.SunVisor:
                    languageIndex = LangKey.SunVisor;
                    break;

                case HyOHIDLedEffectIndex.Magnetic:
                    languageIndex = LangKey.Magnetic;
                    break;

                case HyOHIDLedEffectIndex.Smoothflicker:
                    languageIndex = LangKey.SmoothFlicker;
                    break;

                case HyOHIDLedEffectIndex.MovePane:
                    languageIndex = LangKey.MovePane;
                    break;

                case HyOHIDLedEffectIndex.DoubleSine:
                    languageIndex = LangKey.DoubleSine;
                    break;

                case HyOHIDLedEffectIndex.Roc:
                    languageIndex = LangKey.Roc;
                    break;
            }
            return languageIndex;
        }

        public void CopyColorList(List<byte> colorList)
        {
            ColorList = new List<byte>(colorList);
        }

        public void InitLedDynamicParam()
        {
            _ledMatrix = new Color[MatrixX, MatrixY];
        }
    }
}
