/*
 * Maps gradient offsets to colours and back, and defines small WPF control subclasses.
 * GetRelativeColor reads a colour at any offset of a GradientStopCollection by linear
 * interpolation between the nearest stops. GetRelativeOffset goes the other way for hue-like
 * colours, using a caller-supplied list of six key colours. ImgButton, KeyRadioButton and
 * KeyRadioButtonText only add a bindable dependency property each. InputTextBox filters typed text
 * through a selectable regex slot, raises InputFinished on Enter, and selects all its text when
 * focused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace KeyboardDriver
{
    public static class GradientStopCollectionExtensions
    {
        /// <summary>
        /// An exact stop match returns that stop's colour unchanged, alpha included. Otherwise each
        /// RGB channel is interpolated between the closest stop below and the closest stop above
        /// the offset. The result always has alpha 0xFF.
        /// </summary>
        public static Color GetRelativeColor(this GradientStopCollection gsc, double offset)
        {
            var fnd = gsc.FirstOrDefault(f => f.Offset == offset);

            if (fnd != null)
            {
                return fnd.Color;
            }
            else
            {
                // Both bounds start at the outermost stops and the loop narrows them. With stops
                // 0, 0.5 and 1 and offset 0.7, lower ends at 0.5 and high at 1. Each channel is
                // then computed as (0.7-0.5)/(1-0.5) of the way from lower's value to high's.
                GradientStop lower = gsc.Where(w => w.Offset == gsc.Min(m => m.Offset)).First();
                GradientStop high = gsc.Where(w => w.Offset == gsc.Max(m => m.Offset)).First();
                foreach (GradientStop gs in gsc)
                {
                    if (gs.Offset < offset && gs.Offset > lower.Offset)//下限幅采样
                    {
                        lower = gs;
                    }
                    if (gs.Offset > offset && gs.Offset < high.Offset)//上限幅采样
                    {
                        high = gs;
                    }
                }
                Color c = new System.Windows.Media.Color()
                {
                    A = 0xFF,
                    R = (Byte)((offset - lower.Offset) * (high.Color.R - lower.Color.R) / (high.Offset - lower.Offset) + lower.Color.R),
                    G = (Byte)((offset - lower.Offset) * (high.Color.G - lower.Color.G) / (high.Offset - lower.Offset) + lower.Color.G),
                    B = (Byte)((offset - lower.Offset) * (high.Color.B - lower.Color.B) / (high.Offset - lower.Offset) + lower.Color.B)
                };

                return c;
            }

        }

        /// <summary>
        /// A colour equal to an existing stop returns that stop's offset. Pure greys (R=G=B) return
        /// 1.0. Any other colour is placed on a six-segment wheel, where the segment comes from
        /// listColor's order and the position inside the segment comes from the middle channel.
        /// </summary>
        public static double GetRelativeOffset(this GradientStopCollection gsc, Color color, List<Color> listColor)
        {
            GradientStop lower = gsc.Where(w => w.Offset == gsc.Min(m => m.Offset)).First();
            GradientStop high = gsc.Where(w => w.Offset == gsc.Max(m => m.Offset)).First();
            double offset = 0.0;
            foreach (GradientStop gs in gsc)
            {
                if (gs.Color == color)
                {
                    return gs.Offset;
                }
            }
            if (color.R == color.G && color.G == color.B)
            {
                offset = 1.0;
            }
            else
            {
                List<int> listTmp = new List<int>();
                listTmp.Add(color.R);
                listTmp.Add(color.G);
                listTmp.Add(color.B);
                listTmp.Sort();
                Byte r1 = 0, g1 = 0, b1 = 0, r2 = 0, g2 = 0, b2 = 0;
                // Channels at the maximum become 0xFF and channels at the minimum become 0 in both
                // neighbours. The middle channel is 0xFF in color1 and 0 in color2, so the two
                // neighbours bracket the input colour. For (255,128,0) this gives color1
                // (255,255,0) and color2 (255,0,0).
                if (color.R == listTmp[2])
                {
                    r1 = r2 = 0xFF;
                }
                else if (color.R == listTmp[0])
                {
                    r1 = r2 = 0;
                }
                else
                {
                    r1 = 0xFF;
                    r2 = 0;
                }
                if (color.G == listTmp[2])
                {
                    g1 = g2 = 0xFF;
                }
                else if (color.G == listTmp[0])
                {
                    g1 = g2 = 0;
                }
                else
                {
                    g1 = 0xFF;
                    g2 = 0;
                }
                if (color.B == listTmp[2])
                {
                    b1 = b2 = 0xFF;
                }
                else if (color.B == listTmp[0])
                {
                    b1 = b2 = 0;
                }
                else
                {
                    b1 = 0xFF;
                    b2 = 0;
                }
                // This is the middle channel's distance from the minimum, scaled to 0..255. For
                // (255,128,0) it is 255*(0-128)/(0-255) = 128 after truncation. A tie with the
                // maximum gives 255, and a tie with the minimum gives 0.
                var b = (int)((0xFF) * (listTmp[0] - listTmp[1]) / Convert.ToDouble(listTmp[0] - listTmp[2]));
                var color1 = Color.FromRgb(r1, g1, b1);
                var color2 = Color.FromRgb(r2, g2, b2);
                var th1 = listColor.FindIndex(x => x.Equals(color1));
                var th2 = listColor.FindIndex(x => x.Equals(color2));
                // When the middle channel ties with the maximum or the minimum, both neighbours
                // are the same colour. The next index is then taken as the upper neighbour.
                if (color1 == color2)
                {
                    th2 = th1 + 1;
                }
                // The pair (5,0) is treated as ascending so the last segment wraps to the first.
                // When the brighter neighbour (larger channel sum) is the start, b is mirrored.
                // For (255,128,0), color1 sums to 510 and color2 to 255, so b becomes 127 and
                // th1/6 + 127/1530 is added.
                if (th1 <= th2 || (th1 == 5 && th2 == 0))
                {
                    offset = th1 / 6.0;
                    if ((color1.R + color1.G + color1.B) > (color2.R + color2.G + color2.B))
                    {
                        b = 255 - b;
                    }
                    offset += b / 255.0 / 6.0;//255:255/255为两个颜色差值量，6为6个渐变色，6为offset取值从0-1，除以6得出相对浮点数
                }
                else
                {
                    offset = th2 / 6.0;
                    if ((color2.R + color2.G + color2.B) > (color1.R + color1.G + color1.B))
                    {
                        b *= -1;
                    }
                    offset += b / 255.0 / 6.0;//255:255/255为两个颜色差值量，6为6个渐变色，6为offset取值从0-1，除以6得出相对浮点数
                }
                // Results past 1 wrap back into range by subtracting 1. Negative results are
                // mirrored to their absolute value.
                if (offset > 1)
                {
                    offset--;
                }
                else if (offset < 0)
                {
                    offset = 0 - offset;
                }

            }
            return offset;

        }
    }
    public class ImgButton : Button
    {
        //定义单个的“图片路径”属性
        public static readonly DependencyProperty ImagePathProperty =
                        DependencyProperty.Register("ImagePath",
                        typeof(ImageSource), typeof(ImgButton), new PropertyMetadata(null));
        public ImageSource ImagePath
        {
            get { return (ImageSource)GetValue(ImagePathProperty); }
            set { SetValue(ImagePathProperty, value); }
        }
    }
    public partial class InputTextBox : TextBox
    {
        public enum RegexIndex
        {
            Number = 0,
            Custom = 255,
        }
        public static readonly RoutedEvent InputFinishedEvent;
        private readonly string[] _regexArray = new string[]
        {
            "^[0-9]$",
            "^[0-9]$",
            "^[0-9]$",
            "^[0-9]$",
            "^[0-9]$"
        };
        private RegexIndex _regId;

        /// <summary>
        /// The routed event is registered once per type and bubbles, so ancestors can listen for
        /// InputFinished.
        /// </summary>
        static InputTextBox()
        {
            InputFinishedEvent = EventManager.RegisterRoutedEvent("InputFinished", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(InputTextBox));
        }

        public InputTextBox()
        {
            InitializeComponent();

            InitControl();

            this.Loaded += InputTextBox_Loaded;
            this.Unloaded += InputTextBox_Unloaded;
        }

        /// <summary>
        /// Handlers are attached on Loaded and removed on Unloaded, so a control that is loaded
        /// again does not end up with duplicate subscriptions.
        /// </summary>
        private void InputTextBox_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            PreviewTextInput += TbInput_PreviewTextInput;
            this.GotFocus += TbInput_GotFocus;
            this.PreviewMouseDown += TbInput_PreviewMouseDown;
        }

        private void InputTextBox_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            PreviewTextInput -= TbInput_PreviewTextInput;
            this.GotFocus -= TbInput_GotFocus;
            this.PreviewMouseDown -= TbInput_PreviewMouseDown;
        }
        private void InitControl()
        {
        }
        public event RoutedEventHandler InputFinished
        {
            add { this.AddHandler(InputFinishedEvent, value); }
            remove { this.RemoveHandler(InputFinishedEvent, value); }
        }
        /// <summary>
        /// Enter arrives as "\r" and raises InputFinished without being filtered. Any other text is
        /// blocked when it fails the current pattern. The pattern index is clamped, so Number uses
        /// slot 0 and Custom (255) uses slot 4. Every slot starts with the single-digit pattern.
        /// </summary>
        private void TbInput_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            string text = e.Text;

            if ("\r" == text)
            {
                System.Windows.RoutedEventArgs args = new System.Windows.RoutedEventArgs(InputFinishedEvent);
                this.RaiseEvent(args);
                return;
            }

            e.Handled = !System.Text.RegularExpressions.Regex.IsMatch(text, _regexArray[Math.Min((int)_regId, _regexArray.Length - 1)]);
        }
        private void TbInput_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            if (sender is System.Windows.Controls.TextBox tmp)
            {
                tmp.SelectAll();
            }
        }

        /// <summary>
        /// The first click on an unfocused box only focuses it and swallows the mouse press. This
        /// keeps the select-all from GotFocus from being replaced by a caret placement.
        /// </summary>
        private void TbInput_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (sender is System.Windows.Controls.TextBox tb)
            {
                if (tb.IsFocused == false)
                {
                    tb.Focus();
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Only picks which slot the filter reads; the slot's pattern is unchanged.
        /// </summary>
        public void SetRegex(RegexIndex id)
        {
            _regId = id;
        }

        /// <summary>
        /// Overwrites a slot's pattern but does not switch the active index, so SetRegex(id) is
        /// also needed to use it.
        /// </summary>
        public void SetRegex(RegexIndex id, string regex)
        {
            // Custom (255) keeps its pattern in the last slot.
            _regexArray[Math.Min((int)id, _regexArray.Length - 1)] = regex;
        }
    }
    public class KeyRadioButton : RadioButton
    {
        //定义单个的“图片路径”属性
        public static readonly DependencyProperty ImagePathProperty =
                       DependencyProperty.Register("ImagePath",
                       typeof(ImageSource), typeof(KeyRadioButton), new PropertyMetadata(null));
        public ImageSource ImagePath
        {
            get { return (ImageSource)GetValue(ImagePathProperty); }
            set { SetValue(ImagePathProperty, value); }
        }
    }
    public class KeyRadioButtonText : RadioButton
    {
        /// <summary>
        /// Unlike the ImagePath properties, which default to null, this string defaults to empty.
        /// </summary>
        public static readonly DependencyProperty ContextProperty =
                       DependencyProperty.Register("Context",
                       typeof(string), typeof(KeyRadioButtonText), new PropertyMetadata(""));
        public string Context
        {
            get { return (string)GetValue(ContextProperty); }
            set { SetValue(ContextProperty, value); }
        }
    }
}
