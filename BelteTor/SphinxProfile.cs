using LangLibrary;
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Xml.Serialization;

namespace BelteTor
{
    [Serializable]
    public class HyKeyboardProfile : TgLedKeyboardProfile
    {
        [XmlElement("MacKeyFunctionParameters")]
        public List<ProfileKeyButtonParam> MacButtonsParam = new List<ProfileKeyButtonParam>();

        [XmlElement("MacFnLayerFunctionParameters")]
        public List<ProfileKeyButtonParam> MacFnButtonsParam = new List<ProfileKeyButtonParam>();

        public HyKeyboardProfile()
        {

        }

        public HyKeyboardProfile(System.Reflection.Assembly assembly)
            : base(assembly)
        {

        }

        public HyKeyboardProfile(int id, byte profileId, string name, bool isOnBoard)
            : base(id, profileId, name, isOnBoard)
        {

        }

        public HyKeyboardProfile(ProfileBase profile)
        {
            Copy(profile);
        }

        public override ProfileKeyButtonParam GetDefaultKeyButtonParam(int id, bool isMacMode)
        {
            if (isMacMode)
            {
                return MacButtonsParam[id];
            }
            else
            {
                return ButtonsParam[id];
            }
        }

        public override void SetWinMacStatus()
        {
        }
    }

    [Serializable]
    public class HyKeyboardTravelProfile : HyKeyboardProfile
    {
        public HyKeyboardTravelProfile()
        {

        }

        public HyKeyboardTravelProfile(System.Reflection.Assembly assembly)
            : base(assembly)
        {

        }

        public HyKeyboardTravelProfile(int id, byte profileId, string name, bool isOnBoard)
            : base(id, profileId, name, isOnBoard)
        {

        }

        public HyKeyboardTravelProfile(ProfileBase profile)
        {
            Copy(profile);
        }
    }

    [Serializable]
    public class HyKeyParam : ICloneable
    {
        byte _global_Travel;

        short _keyId = 0;
        short _key_Id_F0 = 0;
        short _key_Id_F1 = 0;
        short _key_Id_F2 = 0;
        short _key_Id_F3 = 0;
        byte _workMode;
        short _macroAddress;
        short _macroLen;
        HyKeyTravelFunctionIndex _functionId;

        short _dks_key1;
        short _dks_key2;
        short _dks_key3;
        short _dks_key4;

        byte _triggerCondition1;
        byte _triggerCondition2;
        byte _triggerCondition3;
        byte _triggerCondition4;

        short _delay_MT;
        short _delay_TGL;
        byte _sensitivity_DKS;

        byte _singleTriggerTravel;//单键触发行程
        byte _quickTriggerPressTravel;//快速触发按下行程
        byte _quickTriggerReleaseTravel;//快速触发释放行程

        byte _ohidWorkParam;

        byte _initTriggerTravel;//初始触发行程
        byte _singleReleaseTravel;//单键释放行程

        byte _stKey;
        byte _stMode;

        byte _macroId;
        public byte MacroId
        {
            get
            {
                return _macroId;
            }
            set
            {
                _macroId = value;
            }
        }

        string _macroName;
        public string MacroName
        {
            get
            {
                return _macroName;
            }
            set
            {
                _macroName = value;
            }
        }

        public byte STMode
        {
            get
            {
                return _stMode;
            }
            set
            {
                _stMode = value;
            }
        }

        public byte STKey
        {
            get
            {
                return _stKey;
            }
            set
            {
                _stKey = value;
            }
        }
        public byte SingleReleaseTravel
        {
            get
            {
                return _singleReleaseTravel;
            }
            set
            {
                _singleReleaseTravel = value;
            }
        }
        public byte InitTriggerTravel
        {
            get
            {
                return _initTriggerTravel;
            }
            set
            {
                _initTriggerTravel = value;
            }
        }
        public byte OHIDWorkParam
        {
            get
            {
                return _ohidWorkParam;
            }
            set
            {
                _ohidWorkParam = value;
            }
        }
        public byte Global_Travel
        {
            get
            {
                return _global_Travel;
            }
            set
            {
                _global_Travel = value;
            }
        }
        public byte SingleTriggerTravel
        {
            get
            {
                return _singleTriggerTravel;
            }
            set
            {
                _singleTriggerTravel = value;
            }
        }
        public byte QuickTriggerPressTravel
        {
            get
            {
                return _quickTriggerPressTravel;
            }
            set
            {
                _quickTriggerPressTravel = value;
            }
        }
        public byte QuickTriggerReleaseTravel
        {
            get
            {
                return _quickTriggerReleaseTravel;
            }
            set
            {
                _quickTriggerReleaseTravel = value;
            }
        }
        public short KeyId
        {
            get
            {
                return _keyId;
            }
            set
            {
                _keyId = value;
            }
        }
        public short Key_Id_F0
        {
            get
            {
                return _key_Id_F0;
            }
            set
            {
                _key_Id_F0 = value;
            }
        }
        public short Key_Id_F1
        {
            get
            {
                return _key_Id_F1;
            }
            set
            {
                _key_Id_F1 = value;
            }
        }
        public short Key_Id_F2
        {
            get
            {
                return _key_Id_F2;
            }
            set
            {
                _key_Id_F2 = value;
            }
        }
        public short Key_Id_F3
        {
            get
            {
                return _key_Id_F3;
            }
            set
            {
                _key_Id_F3 = value;
            }
        }
        public short MacroAddress
        {
            get
            {
                return _macroAddress;
            }
            set
            {
                _macroAddress = value;
            }
        }
        public short MacroLen
        {
            get
            {
                return _macroLen;
            }
            set
            {
                _macroLen = value;
            }
        }
        public byte WorkMode
        {
            get
            {
                return _workMode;
            }
            set
            {
                _workMode = value;
            }
        }
        public HyKeyTravelFunctionIndex FunctionId
        {
            get
            {
                return _functionId;
            }
            set
            {
                _functionId = value;
            }
        }
        public short DKS_Key1
        {
            get
            {
                return _dks_key1;
            }
            set
            {
                _dks_key1 = value;
            }
        }
        public short DKS_Key2
        {
            get
            {
                return _dks_key2;
            }
            set
            {
                _dks_key2 = value;
            }
        }
        public short DKS_Key3
        {
            get
            {
                return _dks_key3;
            }
            set
            {
                _dks_key3 = value;
            }
        }
        public short DKS_Key4
        {
            get
            {
                return _dks_key4;
            }
            set
            {
                _dks_key4 = value;
            }
        }
        public byte TriggerCondition1
        {
            get
            {
                return _triggerCondition1;
            }
            set
            {
                _triggerCondition1 = value;
            }
        }
        public byte TriggerCondition2
        {
            get
            {
                return _triggerCondition2;
            }
            set
            {
                _triggerCondition2 = value;
            }
        }
        public byte TriggerCondition3
        {
            get
            {
                return _triggerCondition3;
            }
            set
            {
                _triggerCondition3 = value;
            }
        }
        public byte TriggerCondition4
        {
            get
            {
                return _triggerCondition4;
            }
            set
            {
                _triggerCondition4 = value;
            }
        }

        public short Delay_MT
        {
            get
            {
                return _delay_MT;
            }
            set
            {
                _delay_MT = value;
            }
        }
        public short Delay_TGL
        {
            get
            {
                return _delay_TGL;
            }
            set
            {
                _delay_TGL = value;
            }
        }
        public byte Sensitivity_DKS
        {
            get
            {
                return _sensitivity_DKS;
            }
            set
            {
                _sensitivity_DKS = value;
            }
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    public class HyKeySensitivity
    {
        public short Ticks;
        public byte Dbi;
        public byte Dt_dB;
        public byte Dt_RdB;
        public byte DB1;
        public byte DB2;
        public byte DB3;

        public HyKeySensitivity(short ticks, byte dbi, byte dt_dB, byte dt_RdB, byte dB1, byte dB2, byte dB3)
        {
            Ticks = ticks;
            Dbi = dbi;
            Dt_dB = dt_dB;
            Dt_RdB = dt_RdB;
            DB1 = dB1;
            DB2 = dB2;
            DB3 = dB3;
        }

        public HyKeySensitivity()
        {

        }
    }

    [Serializable]
    public class HyLedParam
    {
        public byte ControlByte;
        public byte SleepTime;

        public byte[] BackColor;
        public byte[] Colors;
        public byte ColorId;
        public byte LedOn;
        public byte SleepOn;

        public HyLedParam()
        {
            BackColor = new byte[4];
            Colors = new byte[32];
        }

        public void Copy(HyLedParam param)
        {
            ControlByte = param.ControlByte;
            SleepTime = param.SleepTime;
            LedOn = param.LedOn;
            SleepOn = param.SleepOn;

            System.Buffer.BlockCopy(param.BackColor, 0, BackColor, 0, 4);
            System.Buffer.BlockCopy(param.Colors, 0, Colors, 0, 32);
        }

        public bool Compare(HyLedParam param)
        {
            return ControlByte == param.ControlByte && SleepTime == param.SleepTime;
        }
    }
}
