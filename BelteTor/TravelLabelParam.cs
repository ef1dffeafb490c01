/*
 * One key of the travel page: its place and text from the keyboard layout, and its trigger travel,
 * rapid-trigger press and release distances from the key's HyKeyParam, shown in millimetres
 * (travel in 0.02 mm units, rapid-trigger distances in 0.01 mm units, as PageTravel writes them).
 */
namespace BelteTor
{
    public class TravelLabelParam : LabelParamBase
    {
        private string _keyText;
        private string _keyFuncText;

        public string KeyText { get { return _keyText; } set { SetValue(ref _keyText, value); } }

        public string KeyFuncText { get { return _keyFuncText; } set { SetValue(ref _keyFuncText, value); } }

        public bool IsSingleTrigger { get; set; }

        public string KeyTravelTrigger { get; set; }

        public string KeyTravelRTTrigger { get; set; }

        public string KeyTravelRTRelease { get; set; }

        public string BackColor { get; set; } = "Transparent";

        public void SetTravelLabelParam(KeyButtonInformation keyButton, HyKeyParam keyParam)
        {
            KeyId = keyParam.KeyId;
            KeyText = keyButton.KeyText;
            Width = (int)keyButton.Width;
            Height = (int)keyButton.Height;
            Left = keyButton.Left;
            Top = keyButton.Top;
            bool isRT = keyParam.WorkMode == (byte)OHIDWorkModeParam.RT;
            IsSingleTrigger = keyParam.WorkMode == (byte)OHIDWorkModeParam.SINGLE;
            byte travel = IsSingleTrigger ? keyParam.SingleTriggerTravel : isRT ? keyParam.InitTriggerTravel : keyParam.Global_Travel;
            KeyTravelTrigger = (travel * 0.02).ToString("0.00");
            KeyTravelRTTrigger = isRT ? (keyParam.QuickTriggerPressTravel * 0.01).ToString("0.00") : "";
            KeyTravelRTRelease = isRT ? (keyParam.QuickTriggerReleaseTravel * 0.01).ToString("0.00") : "";
        }
    }
}
