/*
 * Describes one on-screen key: its position, its size and the label it shows. GetLabelText fills
 * that label from the device's selected profile. It looks up this key's entry in either the
 * Fn-layer or normal button list of device.ObscProfiles[device.sel_profile_id] and turns its
 * function id and data bytes into text. Only KeyText raises a change notification through
 * NotificationBase; the layout fields are plain fields set once in the constructor.
 */
namespace BelteTor
{
    using ToolLibrary;

    public class KeyButtonInformation : NotificationBase
    {
        public int KeyId;
        private string _keyText;
        public double Width;
        public double Height;
        public double Left;
        public double Top;
        public double BorderThickness;

        public bool IsEnabled;


        public string KeyText
        {
            get { return _keyText; }
            set
            {
                // Skipping equal values avoids a change notice when GetLabelText sets the same
                // label again.
                if (value != _keyText)
                {
                    _keyText = value;
                    NotifyPropertyChanged("KeyText");
                }
            }
        }


        public KeyButtonInformation(int keyid, string keyText, double left, double top, double width, double height,
            double borderThickness = 1)
        {
            KeyId = keyid;
            KeyText = keyText;
            Width = width;
            Height = height;
            Left = left;
            Top = top;
            BorderThickness = borderThickness;
        }

        /// <summary>
        /// A null device leaves KeyText unchanged, and so does a list with no entry for this KeyId.
        /// Only the first matching entry is used, because the break after the switch ends the loop.
        /// </summary>
        public void GetLabelText(DeviceBase device,
         bool isFnMode)
        {
            if (device == null)
            {
                return;
            }
            var temp = isFnMode
                ? device.ObscProfiles[device.sel_profile_id].FnButtonsParam
                : device.ObscProfiles[device.sel_profile_id].ButtonsParam;

            foreach (var configItem in temp)
            {
                if (configItem.KeyId == KeyId)
                {
                    switch ((FunctionIndex)configItem.FunctionId)
                    {
                        case FunctionIndex.BrightnessStageDown:
                            KeyText = "Brightness Down";
                            break;
                        case FunctionIndex.BrightnessStageUp:
                            KeyText = "Brightness Up";
                            break;
                        case FunctionIndex.BrightnessCycleUp:
                            KeyText = "Brightness Cycle Up";
                            break;
                        case FunctionIndex.LightingMode:
                            KeyText = "Effect Mode";
                            break;
                        case FunctionIndex.SettingReset:
                            KeyText = "Reset";
                            break;
                        case FunctionIndex.LightingColorAdjustV2:
                            KeyText = "Effect Color";
                            break;
                        case FunctionIndex.MediaKeys:
                            // Data[0] is the high byte and Data[1] the low byte of the media code.
                            // Example: Data {0x01, 0x02} gives (1 << 8) | 2 = 258. A high byte of
                            // 0x80 or more gives a negative short.
                            short mediaCode = (short)((configItem.Data[0] << 8) | (configItem.Data[1]));
                            KeyText = KeyString.GetStringByMediaCode(mediaCode);
                            break;
                        case FunctionIndex.CombineKey:

                            // A Data[0] with exactly one bit set maps bit n to usage id 224 + n;
                            // for example, 4 (bit 2) gives 226. Any other Data[0], including 0 or
                            // several bits such as 3, falls through to Data[1] read as a usage id.
                            if (configItem.Data[0] == 1)
                            {
                                KeyText = KeyString.GetStringByUsageId(224);
                                break;
                            }
                            else if (configItem.Data[0] == 2)
                            {
                                KeyText = KeyString.GetStringByUsageId(225);
                                break;
                            }
                            else if (configItem.Data[0] == 4)
                            {
                                KeyText = KeyString.GetStringByUsageId(226);
                                break;
                            }
                            else if (configItem.Data[0] == 8)
                            {
                                KeyText = KeyString.GetStringByUsageId(227);
                                break;
                            }
                            else if (configItem.Data[0] == 16)
                            {
                                KeyText = KeyString.GetStringByUsageId(228);
                                break;
                            }
                            else if (configItem.Data[0] == 32)
                            {
                                KeyText = KeyString.GetStringByUsageId(229);
                                break;
                            }
                            else if (configItem.Data[0] == 64)
                            {
                                KeyText = KeyString.GetStringByUsageId(230);
                                break;
                            }
                            else if (configItem.Data[0] == 128)
                            {
                                KeyText = KeyString.GetStringByUsageId(231);
                                break;
                            }
                            else
                            {
                                KeyText = KeyString.GetStringByUsageId(configItem.Data[1]);
                                break;
                            }

                        case FunctionIndex.ReportRateChange:
                            KeyText = "Report Rate";
                            break;
                        case FunctionIndex.Off:
                            KeyText = "None";
                            break;
                        // Function ids without a case here show Unknown instead of keeping the old
                        // label.
                        default:
                            KeyText = "Unknown";
                            break;
                    }
                    break;
                }
            }
        }
    }
}
