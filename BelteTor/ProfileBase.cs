/*
 * Device profile model: notifying identity properties plus lists of key-button, Fn-layer, LED and
 * Hykey parameters, serialized to XML under the element names given in the attributes. A profile
 * can start from an embedded DefaultProfile.xml resource and can be overwritten from another
 * profile through Copy and its helpers. It can also be compared with another profile and flattened
 * by Standardization into a plain ProfileBase. Key-button copies only happen between profiles of
 * the same DevType, so DevType has to be set before copying.
 */
using System;
using KeyboardDriver;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using ToolLibrary;

namespace BelteTor
{
    /// <summary>
    /// XmlInclude lets XmlSerializer handle TgKeyboardProfile instances where a ProfileBase is
    /// expected.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(TgKeyboardProfile))]
    public class ProfileBase : NotificationBase
    {
        private int _id;
        /// <summary>
        /// 配置ID
        /// </summary>
        public int ID
        {
            get => _id;
            set
            {
                SetValue(ref _id, value, true, "ID");
            }
        }

        private byte _profileId;
        /// <summary>
        /// 调节器参数ID
        /// </summary>
        public byte ProfileId
        {
            get => _profileId;
            set
            {
                SetValue(ref _profileId, value, true, "ProfileId");
            }
        }

        private string _name;
        /// <summary>
        /// 配置名称
        /// </summary>
        public string Name
        {
            get => _name;
            set
            {
                SetValue(ref _name, value, true, "Name");
            }
        }

        private bool _isMacMode;
        public bool IsMacMode
        {
            get => _isMacMode;
            set => SetValue(ref _isMacMode, value, true, "IsMacMode");
        }

        private bool _isOnBoard;
        /// <summary>
        /// 当前配置是否为板载配置
        /// </summary>
        public bool IsOnBoard
        {
            get => _isOnBoard;
            set
            {
                SetValue(ref _isOnBoard, value, true, "IsOnBoard");
            }
        }

        private byte _globalTravel;

        /// <summary>
        /// Unlike the other properties, this setter assigns the field directly instead of calling
        /// SetValue.
        /// </summary>
        public byte GlobalTravel//单位mil
        {
            get => _globalTravel;
            set => _globalTravel = value;
        }

        /// <summary>
        /// 设备类型（键盘，鼠标，其他设备）
        /// </summary>
        [XmlElement("Type")]
        public virtual DeviceType DevType { get; set; }

        /// <summary>
        /// 固件类型
        /// </summary>
        [XmlElement("FW")]
        public virtual FirmwareType FwType { get; set; }

        /// <summary>
        /// 功能键信息
        /// </summary>
        [XmlElement("KeyFunctionParameters")]
        public List<ProfileKeyButtonParam> ButtonsParam = new List<ProfileKeyButtonParam>();

        /// <summary>
        /// Fn层功能键信息
        /// </summary>
        [XmlElement("FnLayerFunctionParameters")]
        public List<ProfileKeyButtonParam> FnButtonsParam = new List<ProfileKeyButtonParam>();

        /// <summary>
        /// 灯光信息
        /// </summary>
        public List<ProfileLedParam> LedParams = new List<ProfileLedParam>();

        /// <summary>
        /// Hykey信息
        /// </summary>
        public List<HyKeyParam> HyKeyParams = new List<HyKeyParam>();

        /// <summary>
        /// XmlIgnore keeps these defaults out of the XML, and subclasses can override them.
        /// </summary>
        [XmlIgnore]
        public virtual int DEFAULT_LED_REGION_COUNT { get => 1; }

        private byte[] _defaultLedIds = [1];
        [XmlIgnore]
        public virtual byte[] DEFAULT_LED_REGION_ID { get => _defaultLedIds; }
        [XmlIgnore]
        public static readonly string FILE_EXT = "hyprofile";

        /// <summary>
        /// ID stays 0 and IsOnBoard false. The Assembly overload does not chain here, so it starts
        /// with ProfileId 0 and Name null until a resource is found.
        /// </summary>
        public ProfileBase()
        {
            ProfileId = 1;
            Name = "default";
        }

        public ProfileBase(Assembly assembly)
        {
            GetDefaultParam(assembly);
        }

        public ProfileBase(int id, byte profileId, string name, bool isOnBoard)
        {
            ID = id;
            ProfileId = profileId;
            Name = name;
            IsOnBoard = isOnBoard;
        }

        /// <summary>
        /// Uses the first manifest resource whose name contains DefaultProfile.xml and that yields
        /// a stream. It decodes that resource as ProfileBase and passes it to the virtual Copy.
        /// When no such resource exists, nothing changes.
        /// </summary>
        protected void GetDefaultParam(Assembly assm)
        {
            string[] names = assm.GetManifestResourceNames();
            foreach (string resFileName in names)
            {
                if (resFileName.Contains("DefaultProfile.xml"))
                {
                    Stream stream = assm.GetManifestResourceStream(resFileName);
                    if (stream != null)
                    {
                        Copy(XmlHelper.DecodeXmlFromResource<ProfileBase>(stream)!);
                        break;
                    }
                }
            }
        }

        public virtual void SetDefaultParam()
        {
        }

        public virtual ProfileKeyButtonParam GetDefaultKeyButtonParam(int Id, bool fnLayer)
        {
            return new ProfileKeyButtonParam();
        }

        /// <summary>
        /// Takes ID, ProfileId, Name, IsOnBoard, the key buttons and the LEDs. IsMacMode, DevType,
        /// FwType, GlobalTravel and HyKeyParams are left as they are.
        /// </summary>
        public virtual void Copy(ProfileBase profile)
        {
            ID = profile.ID;
            ProfileId = profile.ProfileId;
            Name = profile.Name;
            IsOnBoard = profile.IsOnBoard;
            CopyKeyButtonParam(profile);
            CopyLedParam(profile);
        }

        public virtual void CopyFunctionParam(ProfileBase profile)
        {
            CopyKeyButtonParam(profile);
            CopyLedParam(profile);
        }

        public virtual void SetWinMacStatus()
        {
        }

        /// <summary>
        /// With no local buttons, both lists are replaced by clones of the source's lists.
        /// Otherwise each local button takes the first source button with the same KeyId, unmatched
        /// local buttons keep their values and extra source buttons are ignored: local {1,2} with
        /// source {2,3} updates key 2 only. The Fn list is merged only in that second branch.
        /// </summary>
        public void CopyKeyButtonParam(ProfileBase profile)
        {
            if (profile == null) return;

            if (DevType == profile.DevType)
            {
                if (ButtonsParam.Count != 0)
                {
                    foreach (ProfileKeyButtonParam button in ButtonsParam)
                    {
                        foreach (ProfileKeyButtonParam protButton in profile.ButtonsParam)
                        {
                            if (button.KeyId == protButton.KeyId)
                            {
                                button.Copy(protButton);
                                break;
                            }
                        }
                    }

                    foreach (ProfileKeyButtonParam button in FnButtonsParam)
                    {
                        foreach (ProfileKeyButtonParam protButton in profile.FnButtonsParam)
                        {
                            if (button.KeyId == protButton.KeyId)
                            {
                                button.Copy(protButton);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    ButtonsParam = ObjectOperator.Clone(profile.ButtonsParam);
                    FnButtonsParam = ObjectOperator.Clone(profile.FnButtonsParam);
                }
            }
        }

        /// <summary>
        /// Unlike CopyKeyButtonParam, this ignores DevType and rebuilds both lists entry by entry,
        /// each entry with its own Data array.
        /// </summary>
        public void CloneKeyButtonParam(ProfileBase profile)
        {
            if (profile == null) return;
            ButtonsParam.Clear();
            foreach (ProfileKeyButtonParam param in profile.ButtonsParam)
            {
                ButtonsParam.Add(new ProfileKeyButtonParam(param));
            }
            FnButtonsParam.Clear();
            foreach (ProfileKeyButtonParam param in profile.FnButtonsParam)
            {
                FnButtonsParam.Add(new ProfileKeyButtonParam(param));
            }
        }

        /// <summary>
        /// Clears the local list first, so a null profile throws only after LedParams has been
        /// emptied.
        /// </summary>
        public void CopyLedParam(ProfileBase profile)
        {
            LedParams.Clear();
            foreach (ProfileLedParam param in profile.LedParams)
            {
                LedParams.Add(new ProfileLedParam(param));
            }
        }

        public virtual bool CompareProfileParam(ProfileBase profile)
        {
            return false;
        }

        /// <summary>
        /// Looks up the local entry at each source param's ID, so every ID must be a valid index
        /// into LedParams or ArgumentOutOfRangeException is thrown. The result starts false, so a
        /// source with no LED params compares unequal.
        /// </summary>
        public bool CompareLedParam(ProfileBase profile)
        {
            bool bRet = false;

            foreach (ProfileLedParam param in profile.LedParams)
            {
                bRet = param.Compare(LedParams[param.ID]);
                if (!bRet)
                {
                    break;
                }
            }

            return bRet;
        }

        /// <summary>
        /// Compares by position, not by KeyId. An empty source list counts as equal, extra local
        /// entries are ignored, and a source longer than the local list throws
        /// ArgumentOutOfRangeException. The Fn list is checked only if the main list matched.
        /// </summary>
        public bool CompareKeyButtonParam(ProfileBase profile)
        {
            bool bRet = true;
            int i = 0;
            foreach (ProfileKeyButtonParam param in profile.ButtonsParam)
            {
                if (!param.Compare(ButtonsParam[i]))
                {
                    bRet = false;
                    break;
                }
                i++;
            }

            if (bRet)
            {
                i = 0;
                foreach (ProfileKeyButtonParam param in profile.FnButtonsParam)
                {
                    if (!param.Compare(FnButtonsParam[i]))
                    {
                        bRet = false;
                        break;
                    }
                    i++;
                }
            }

            return bRet;
        }

        /// <summary>
        /// Runs the same positional comparison as CompareKeyButtonParam, through
        /// ProfileKeyButtonParam.Compare.
        /// </summary>
        public bool CompareKeyButtonParamWithoutResponseTime(ProfileBase profile)
        {
            bool bRet = true;
            int i = 0;
            foreach (ProfileKeyButtonParam param in profile.ButtonsParam)
            {
                if (!param.Compare(ButtonsParam[i]))
                {
                    bRet = false;
                    break;
                }
                i++;
            }

            if (bRet)
            {
                i = 0;
                foreach (ProfileKeyButtonParam param in profile.FnButtonsParam)
                {
                    if (!param.Compare(FnButtonsParam[i]))
                    {
                        bRet = false;
                        break;
                    }
                    i++;
                }
            }

            return bRet;
        }

        /// <summary>
        /// Always returns a plain ProfileBase, even when called on a subclass. It carries the
        /// types, identity fields and IsMacMode, plus independent copies of the key buttons and
        /// LEDs. GlobalTravel and HyKeyParams are not carried.
        /// </summary>
        public ProfileBase Standardization()
        {
            ProfileBase profileBase = new ProfileBase();
            profileBase.FwType = FwType;
            profileBase.DevType = DevType;
            profileBase.ID = ID;
            profileBase.ProfileId = ProfileId;
            profileBase.Name = Name;
            profileBase.IsOnBoard = IsOnBoard;
            profileBase.IsMacMode = IsMacMode;
            profileBase.CloneKeyButtonParam(this);
            profileBase.CopyLedParam(this);
            return profileBase;
        }

    }
}
