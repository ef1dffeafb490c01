/*
 * Bindable parameter object for one on-screen key label: its id, key code, text, position, size,
 * visibility flags, tooltips and the function data assigned to it. Most properties store their
 * value through the inherited SetValue. Some setters also update a second property: setting Index
 * changes ID, and setting IsCustom changes ShowCustomIcon.
 */
using System;
using System.Windows;
using ToolLibrary;

namespace BelteTor
{
    public class LabelParamBase : NotificationBase
    {
        /// <summary>
        /// IsCustom is set to false before ShowCustomIcon is set, and the IsCustom setter already
        /// hides the icon, so both steps leave it Hidden.
        /// </summary>
        public LabelParamBase()
        {
            ID = 0;
            PosX = 0;
            PosY = 0;
            Left = 0;
            Top = 0;
            Content = "";
            IsCustom = false;
            IsEnabled = true;
            ShowCustomIcon = Visibility.Hidden;
            IsVisiblity = Visibility.Visible;
        }

        /// <summary>
        /// Width, Height, Right, Bottom and these position fields are plain fields, not properties,
        /// so assigning them does not go through SetValue.
        /// </summary>
        public int PosX;

        public int PosY;

        public int Width = 0;

        public int Height = 0;

        public double Left = 0;

        public double Top = 0;

        public double Right = 0;

        public double Bottom = 0;

        private int _id;

        public int ID
        {
            get
            {
               
                return _id;
            }
            set
            {
                SetValue(ref _id, value);
            }
        }

        private int _keyId;

        public int KeyId
        {
            get
            {

                return _keyId;
            }
            set
            {
                SetValue(ref _keyId, value);
            }
        }

        private string _index;

        public string Index
        {
            get
            {
               
                return _index;
            }
            // Parses the text into ID after storing it: "12" sets ID to 12, while a non-numeric or
            // null string makes int.Parse throw.
            set
            {
                SetValue(ref _index, value, true);
                ID = int.Parse(value);
            }
        }

        private string _content;

        public string Content
        {
            get
            {
                
                return _content;
            }
            set
            {
                SetValue(ref _content, value);
            }
        }

        private bool _isEnabled;

        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            // Calls SetValue only on a real change; the backing field starts false, so the
            // constructor's true still goes through.
            set
            {
                if (value != _isEnabled)
                {
                    SetValue(ref _isEnabled, value);
                }
            }
        }

        private bool _isCustom;

        public bool IsCustom
        {
            get
            {
               
              
                return _isCustom;
            }
            // Keeps the icon in step with the flag: true makes ShowCustomIcon Visible, and false
            // makes it Hidden.
            set
            {
                
                SetValue(ref _isCustom, value, true);
                ShowCustomIcon = value == false ? Visibility.Hidden : Visibility.Visible;
            }
        }

        private Visibility _isVisiblity;

        public Visibility IsVisiblity
        {
            get
            {
                
                return _isVisiblity;
            }
            set
            {
                SetValue(ref _isVisiblity, value);
            }
        }

        private Visibility _showCustomIcon;

        public Visibility ShowCustomIcon
        {
            get
            {
                
                return _showCustomIcon;
            }
            set
            {
                SetValue(ref _showCustomIcon, value);
            }
        }


        private string _disableTip;

        public string DisableTip
        {
            get
            {
                
                return _disableTip;
            }
            set
            {
                SetValue(ref _disableTip, value);
            }
        }

        private string _toolTipUnstorability;

        public string ToolTipUnstorability
        {
            get
            {
                return _toolTipUnstorability;
            }
            set
            {
                SetValue(ref _toolTipUnstorability, value);
            }
        }

        private string _toolTipTurbo;

        public string ToolTipTurbo
        {
            get
            {
                return _toolTipTurbo;

            }
            set
            {
                SetValue(ref _toolTipTurbo, value);

            }
        }

        public byte FunctionId = 0;

        public byte[] Data;

        public bool IsLockWin = false;

        /// <summary>
        /// Sets size, text and position in one call and, through the IsCustom setter, the icon
        /// visibility. KeyId, Index, FunctionId and Data keep their current values.
        /// </summary>
        public virtual void SetButtonParam(int id, string content, int width, int height, double left, double top, bool isCustom)
        {
            ID = id;
            Width = width;
            Height = height;
            Content = content;
            Left = left;
            Top = top;
            IsCustom = isCustom;
        }

        /// <summary>
        /// Treats two labels as equal when ID, KeyId, FunctionId and the Data bytes match, ignoring
        /// text, position and visibility. A null param throws on the first member access.
        /// </summary>
        public virtual bool Compare(KeyLabelParam param)
        {
            return param.ID == ID && param.KeyId == KeyId && param.FunctionId == this.FunctionId && DeviceBase.EqualsBytes(param.Data, this.Data);
        }
    }
}
