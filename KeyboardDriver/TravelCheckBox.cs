/*
 * Check box for one key on the travel page. It carries the key's label, trigger and rapid-trigger
 * texts, a color string and a special-mode tag as dependency properties that a style template can
 * bind to. Setting IsSingleTrigger through its property also sets two Visibility properties, so
 * only one of the single-trigger and rapid-trigger parts shows. The Browsable, Category and
 * Description attributes only affect how the properties appear in a designer's property grid.
 */
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Media.Animation;

namespace KeyboardDriver
{
    /// <summary>
    /// ToolboxItem(true) lets a designer list the control in its toolbox.
    /// </summary>
    [Description("按键设置")]
    [ToolboxItem(true)]
    public class TravelCheckBox : CheckBox
    {

        #region keytext
        //原值按键本身显示文字
        [Browsable(true)]
        [Category("自定义")]
        [Description("C按键说明")]

        public string KeyText
        {
            get
            {
                return (string)this.GetValue(KeyTextProperty);
            }
            set
            {
                this.SetValue(KeyTextProperty, value);
            }
        }
        /// <summary>
        /// Registered with an empty-string default, so an unset label reads as empty rather than
        /// null.
        /// </summary>
        public static readonly DependencyProperty KeyTextProperty = DependencyProperty.Register("KeyText", typeof(string), typeof(TravelCheckBox), new PropertyMetadata("")); 
        #endregion

        #region keytravel
        //现值按键行程显示文字
        [Browsable(true)]
        [Category("自定义")]
        [Description("C按键行程")]

        public string KeyTravelTrigger
        {
            get
            {
                return (string)this.GetValue(KeyTravelTriggerProperty);
            }
            set
            {
                this.SetValue(KeyTravelTriggerProperty, value);
            }
        }
        public static readonly DependencyProperty KeyTravelTriggerProperty = DependencyProperty.Register("KeyTravelTrigger", typeof(string), typeof(TravelCheckBox), new PropertyMetadata("")); 
        #endregion

        //快速触发行程的按下显示文字
        [Browsable(true)]
        [Category("自定义")]
        [Description("C快速触发按下行程")]

        public string KeyTravelRTTrigger
        {
            get
            {
                return (string)this.GetValue(KeyTravelRTTriggerProperty);
            }
            set
            {
                this.SetValue(KeyTravelRTTriggerProperty, value);
            }
        }
        public static readonly DependencyProperty KeyTravelRTTriggerProperty = DependencyProperty.Register("KeyTravelRTTrigger", typeof(string), typeof(TravelCheckBox), new PropertyMetadata(""));
        #region keytravelrtrelease
        //快速触发行程的抬起显示文字
        [Browsable(true)]
        [Category("自定义")]
        [Description("C快速触发抬起行程")]
        public string KeyTravelRTRelease
        {
            get
            {
                return (string)this.GetValue(KeyTravelRTReleaseProperty);
            }
            set
            {
                this.SetValue(KeyTravelRTReleaseProperty, value);
            }
        }
        /// <summary>
        /// All four text properties are plain strings the page copies from its key parameters; the
        /// control does no formatting.
        /// </summary>
        public static readonly DependencyProperty KeyTravelRTReleaseProperty = DependencyProperty.Register("KeyTravelRTRelease", typeof(string), typeof(TravelCheckBox), new PropertyMetadata(""));
        #endregion
        #region 单次触发的显示选项相关
        /// <summary>
        /// 单次触发按键
        /// </summary>
        [Browsable(true)]
        [Category("自定义")]
        [Description("C单次触发按键")]
        public bool IsSingleTrigger
        {
            get
            {
                return (bool)this.GetValue(IsSingleTriggerProperty);
            }
            // The visibility pair is updated only when IsSingleTrigger is assigned through this
            // wrapper, as the page does. A binding or a direct SetValue on IsSingleTriggerProperty
            // skips this code, because WPF writes the dependency property without calling the CLR
            // setter.
            set
            {
                this.SetValue(IsSingleTriggerProperty, value);
                // Reads back the effective value just stored: true shows the single-trigger part
                // and hides the rapid-trigger part, and false does the opposite.
                IsSingleTriggerVisible = IsSingleTrigger ? Visibility.Visible : Visibility.Collapsed;
                IsRTTriggerVisible = IsSingleTrigger ? Visibility.Collapsed : Visibility.Visible;
            }
        }
        [Browsable(false)]
        [Category("自定义")]
        [Description("C是单次触发")]
        public static readonly DependencyProperty IsSingleTriggerProperty = DependencyProperty.Register("IsSingleTrigger", typeof(bool), typeof(TravelCheckBox), new PropertyMetadata(false));

        /// <summary>
        /// 单一触发栅格 是否可见
        /// </summary>
        [Browsable(false)]
        [Category("自定义")]
        [Description("C单一触发栅格可见")]
        public Visibility IsSingleTriggerVisible
        {
            get
            {
                return (Visibility)this.GetValue(IsSingleTriggerVisibleProperty);
            }
            set
            {
                this.SetValue(IsSingleTriggerVisibleProperty, value);
            }
        }
        [Browsable(false)]
        [Category("自定义")]
        [Description("C是单次触发可见")]
        public static readonly DependencyProperty IsSingleTriggerVisibleProperty = DependencyProperty.Register("IsSingleTriggerVisible", typeof(Visibility), typeof(TravelCheckBox), new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// 快速触发栅格 是否可见
        /// </summary>
        [Browsable(false)]
        [Category("自定义")]
        [Description("C快速触发栅格可见")]
        public Visibility IsRTTriggerVisible
        {
            get
            {
                return (Visibility)this.GetValue(IsRTTriggerVisibleProperty);
            }
            set
            {
                this.SetValue(IsRTTriggerVisibleProperty, value);
            }
        }
        /// <summary>
        /// Both visibility properties default to Visible, so until IsSingleTrigger is first set
        /// through its wrapper, both parts show.
        /// </summary>
        public static readonly DependencyProperty IsRTTriggerVisibleProperty = DependencyProperty.Register("IsRTTriggerVisible", typeof(Visibility), typeof(TravelCheckBox), new PropertyMetadata(Visibility.Visible));

        #endregion
        #region 背景色
        /// <summary>
        /// Back holds the color as a string with a null default; the page copies it from the key's
        /// BackColor.
        /// </summary>
        [Browsable(false)]
        [Category("自定义")]
        [Description("背景色")]
        public static readonly DependencyProperty BackProperty = DependencyProperty.Register("Back", typeof(string), typeof(TravelCheckBox), new PropertyMetadata(null));
        /// <summary>
        /// 按键背景色(字符)
        /// </summary>
        [Browsable(false)]
        [Category("自定义")]
        [Description("背景色")]
        public string Back
        {
            get
            {
                return (string)this.GetValue(BackProperty);
            }
            set
            {
                this.SetValue(BackProperty, value);
            }
        }
        #endregion

		#region 特别的功能的简称
		/// <summary>
		/// KeyFunc carries the short special-mode tag. It defaults to empty, and the page sets it
		/// only for keys locked by a listed WorkMode.
		/// </summary>
		[Browsable(false)]
		[Category("自定义")]
		[Description("简称")]
		public static readonly DependencyProperty KeyFuncProperty = DependencyProperty.Register("KeyFunc", typeof(string), typeof(TravelCheckBox), new PropertyMetadata(""));
		/// <summary>
		/// 按键特殊功能的简称
		/// </summary>
		[Browsable(false)]
		[Category("自定义")]
		[Description("按键本身具备特殊功能时简称显示")]
		public string KeyFunc
		{
			get
			{
				return (string)this.GetValue(KeyFuncProperty);
			}
			set
			{
				this.SetValue(KeyFuncProperty, value);
			}
		}
		#endregion
	}
}
