/*
 * Edits one key's SOCD travel mode setting. The page shows the key being edited, offers four
 * mutually exclusive mode check boxes, and lists every key on the device already set to
 * GameSocdMode, grouped by mode. The constructor works on a clone of the passed HyKeyParam, so the
 * original is untouched until SaveBindingParam hands the clone to PageTravelBase.SaveAdvance.
 * AddSTMode turns the stored STMode value 0x0B–0x0E into a check box index, the check handlers
 * keep _stModeChcbIndex matched to the single checked box, and SaveBindingParam turns that index
 * back into STMode and WorkMode.
 */
using BelteTor;
using LangLibrary;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using static KeyboardDriver.Pages.PageAdvance.PageAdvanceBase;

namespace KeyboardDriver.Pages.PageAdvance
{
    /// <summary>
    /// PageSocd.xaml 的交互逻辑
    /// </summary>
    public partial class PageSocd : Page
    {
        public HyKeyParam _keyParam = null;
        public DeviceBase _device = null;
        private List<GameRecommendParam> STModes = null;
        private List<CheckBox> checkBoxes = null;
        public int _stModeChcbIndex = -1;

        public PageSocd(HyKeyParam keyParam, DeviceBase device)
        {
            InitializeComponent();
            this._device = device;
            // Cloning keeps edits off the caller's object until save; InitPage still reads the
            // original, which has the same KeyId.
            _keyParam = (HyKeyParam)keyParam.Clone();
            InitPage(keyParam);
            ShowKeys();
        }

        /// <summary>
        /// Fills the fixed check box chbx with the text of the key whose id matches KeyId, and
        /// disables it so it only displays the key; if no id matches, chbx keeps its XAML settings.
        /// </summary>
        public void InitPage(HyKeyParam param)
        {
            foreach(var c in KeyString.KeyStringDict)
            {
                if(c.Key == param.KeyId)
                {
                    chbx.Style = (Style)this.FindResource("KeyCheckboxStyle");
                    chbx.Width = 44;
                    chbx.Height = 44;
                    chbx.IsEnabled = false;

                    chbx.Tag = c.Value;
                    chbx.Content = c.Value ?? "";
                    chbx.DataContext = c;
                }
            }

            AddSTMode();
        }

        /// <summary>
        /// Builds the four mode check boxes in spSTMode, with Type 0–3 and localized labels
        /// numbered 1–4, then checks one based on the stored STMode.
        /// </summary>
        public void AddSTMode()
        {
            SolidColorBrush bdBrush = new SolidColorBrush();
            // The same dark gray is used for the border and text brushes of all four entries.
            bdBrush = new SolidColorBrush(Color.FromRgb(64, 64, 64));

            STModes = new List<GameRecommendParam>();
            STModes.Add(new GameRecommendParam(0, LangLibrary.Language.GetText(LangKey.SocdTravelMode) + " 1", bdBrush, bdBrush));
            STModes.Add(new GameRecommendParam(1, LangLibrary.Language.GetText(LangKey.SocdTravelMode) + " 2", bdBrush, bdBrush));
            STModes.Add(new GameRecommendParam(2, LangLibrary.Language.GetText(LangKey.SocdTravelMode) + " 3", bdBrush, bdBrush));
            STModes.Add(new GameRecommendParam(3, LangLibrary.Language.GetText(LangKey.SocdTravelMode) + " 4", bdBrush, bdBrush));

            checkBoxes = new List<CheckBox>();

            spSTMode.Children.Clear();
            foreach (GameRecommendParam stMode in STModes)
            {
                CheckBox chbx = new CheckBox();
                chbx.Style = (Style)this.FindResource("STModeCheckBoxStyle");

                chbx.Tag = stMode.Type;
                chbx.DataContext = stMode;
                chbx.Width = 100;
                chbx.Height = 25;

                // Compares FunctionId with the box's Type as an enum value; the handlers are not
                // attached yet, so checking a box here runs no handler.
                if (_keyParam.FunctionId == (HyKeyTravelFunctionIndex)stMode.Type)
                {
                    chbx.IsChecked = true;
                }

                chbx.Checked += CheckBox_Checked;
                chbx.Unchecked += CheckBox_UnChecked;

                spSTMode.Children.Add(chbx);

                checkBoxes.Add(chbx);
            }

            // STMode 11–14 (0x0B–0x0E) selects box 0–3, and any other value falls back to box 0;
            // for example, STMode 13 checks checkBoxes[2] and sets the index to 2. The handlers
            // are attached by now, so this check also runs CheckBox_Checked, which clears any box
            // checked by the FunctionId test above.
            if(_keyParam.STMode == 11)
            {
                checkBoxes[0].IsChecked = true;
                _stModeChcbIndex = 0;
            }
            else if (_keyParam.STMode == 12)
            {
                checkBoxes[1].IsChecked = true;
                _stModeChcbIndex = 1;
            }
            else if (_keyParam.STMode == 13)
            {
                checkBoxes[2].IsChecked = true;
                _stModeChcbIndex = 2;
            }
            else if (_keyParam.STMode == 14)
            {
                checkBoxes[3].IsChecked = true;
                _stModeChcbIndex = 3;
            }
            else
            {
                checkBoxes[0].IsChecked = true;
                _stModeChcbIndex = 0;
            }
        }

        /// <summary>
        /// Writes the chosen mode into the clone and passes it to SaveAdvance; this is the only
        /// place the page commits its edits.
        /// </summary>
        public void SaveBindingParam()
        {
            _keyParam.FunctionId = HyKeyTravelFunctionIndex.GameSocdMode;

            // Index 0–3 maps to STMode 0x0B–0x0E, the same codes AddSTMode reads, along with the
            // matching WorkMode; an index outside 0–3 leaves both unchanged.
            switch (_stModeChcbIndex)
            {
                case 0:
                    _keyParam.STMode = 0x0B;
                    _keyParam.WorkMode = (byte)OHIDWorkModeParam.STMode1;
                    break;
                case 1:
                    _keyParam.STMode = 0x0C;
                    _keyParam.WorkMode = (byte)OHIDWorkModeParam.STMode2;
                    break;
                case 2:
                    _keyParam.STMode = 0x0D;
                    _keyParam.WorkMode = (byte)OHIDWorkModeParam.STMode3;
                    break;
                case 3:
                    _keyParam.STMode = 0x0E;
                    _keyParam.WorkMode = (byte)OHIDWorkModeParam.STMode4;
                    break;

            }

            // STKey is set only when KeyId appears in KeyStringDict; the byte cast keeps only the
            // low 8 bits, so a KeyId of 260 (0x0104) would store 4.
            foreach(KeyValuePair<short, string> kvp in KeyString.KeyStringDict)
            {
                if(kvp.Key == _keyParam.KeyId)
                {
                    _keyParam.STKey = (byte)_keyParam.KeyId;
                    break;
                }
            }

            // SaveAdvance is a static callback that may be unset, in which case saving only
            // updates the clone.
            if(PageTravelBase.SaveAdvance != null)
            {
                PageTravelBase.SaveAdvance((HyKeyParam)_keyParam);
            }
        }

        /// <summary>
        /// Makes the boxes act as a radio group: every other box is cleared and _stModeChcbIndex
        /// becomes the sender's Type.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox chbx = sender as CheckBox;
            foreach (CheckBox c in checkBoxes)
            {
                // Tags are separately boxed ints compared by reference, so only the sender's own
                // Tag matches itself.
                if (c.Tag != chbx.Tag)
                {
                    c.IsChecked = false;
                }
                else
                {
                    if (_stModeChcbIndex != int.Parse(c.Tag.ToString()))
                    {
                        _stModeChcbIndex = int.Parse(c.Tag.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Keeps one mode selected: when the last checked box is cleared, for example by clicking
        /// the selected one, it is checked again, which also runs CheckBox_Checked.
        /// </summary>
        private void CheckBox_UnChecked(object sender, RoutedEventArgs e)
        {
            CheckBox chbx = sender as CheckBox;

            int ucTimes = 0;
            foreach (CheckBox c in checkBoxes)
            {
                if (c.IsChecked == true)
                {
                    ucTimes++;
                }

            }

            if (ucTimes == 0)
            {
                chbx.IsChecked = true;
            }
        }

        /// <summary>
        /// Passes the clone, which carries the same KeyId as the original.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (PageTravelBase.DeleteAdvance != null)
            {
                PageTravelBase.DeleteAdvance(_keyParam);
            }
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            SaveBindingParam();
        }

        /// <summary>
        /// Lists every device key already in GameSocdMode as a disabled, labeled check box in the
        /// panel for its STMode, 0x0B–0x0E; keys with any other STMode are left out. It reads the
        /// device's stored params, so the key being edited appears under its saved mode, not its
        /// unsaved choice.
        /// </summary>
        public void ShowKeys()
        {
            foreach(HyKeyParam p in ((HyOHIDDevice)(this._device as HyOHIDDevice)).HyKeyParams)
            {
                if(p.FunctionId == HyKeyTravelFunctionIndex.GameSocdMode)
                {
                    CheckBox chkbox = new CheckBox();
                    chkbox.Style = (Style)this.FindResource("KeyCheckboxStyle");
                    chkbox.Width = 44;
                    chkbox.Height = 44;
                    chkbox.IsEnabled = false;

                    foreach(KeyValuePair<short, string> kvp in KeyString.KeyStringDict)
                    {
                        if(kvp.Key == p.KeyId)
                        {
                            chkbox.Tag = kvp.Value;
                            chkbox.Content = kvp.Value ?? "";
                            chkbox.DataContext = kvp;
                        }
                    }

                    if(p.STMode == 0x0B)
                    {
                        wpExtendSTMode1.Children.Add(chkbox);
                    }
                    else if(p.STMode == 0x0C)
                    {
                        wpExtendSTMode2.Children.Add(chkbox);
                    }
                    else if(p.STMode == 0x0D)
                    {
                        wpExtendSTMode3.Children.Add(chkbox);
                    }
                    else if (p.STMode == 0x0E)
                    {
                        wpExtendSTMode4.Children.Add(chkbox);
                    }
                }
            }
        }

        /// <summary>
        /// Item data for one mode check box; Type serves as both the check box Tag and its list
        /// index.
        /// </summary>
        public class GameRecommendParam
        {
            public int Type { get; set; }
            public string Text { get; set; }
            public SolidColorBrush BdBrush { get; set; }
            public SolidColorBrush TextBrush { get; set; }

            public GameRecommendParam(int type, string text, SolidColorBrush bdBrush, SolidColorBrush textBrush)
            {
                this.Type = type;
                this.Text = text;
                this.BdBrush = bdBrush;
                this.TextBrush = textBrush;
            }
        }
    }
}
