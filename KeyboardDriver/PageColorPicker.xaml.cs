/*
 * Builds a colour picker page from a hue slider, a 256×256 shade panel and three RGB text boxes,
 * all kept in step through one shared ColorData instance. The panel image blends a precomputed
 * white-to-black mask with the base colour taken from the slider's gradient. Each render also
 * rewrites a byte buffer that turns panel points into colours and colours back into points. Flags
 * set during slider drags, panel drags and UI-only updates make the text-box handler and the
 * reverse mapping stand aside, so one change does not echo back. Finished choices go to the
 * confirm callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
namespace KeyboardDriver
{
    public partial class PageColorPicker : NotifyPage
    {
        /// <summary>
        /// Matches the Win32 POINT layout of two 32-bit ints, so GetCursorPos can fill it with
        /// screen coordinates.
        /// </summary>
        public struct POINT
        {
            public int X;
            public int Y;
            public POINT(int x, int y)
            {
                this.X = x;
                this.Y = y;
            }
        }
        /// <summary>
        /// Reads the mouse position in screen pixels; colorPickerUnit_MouseMove uses it only to
        /// choose which cursor to show.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern bool GetCursorPos(out POINT pt);
        /// <summary>
        /// Frees the GDI bitmap handle that ChangeBitmapToImageSource gets from Bitmap.GetHbitmap.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);
        /// <summary>
        /// Returned by GetPointColor when the computed index falls outside the panel buffer.
        /// </summary>
        private readonly Color DEFAULT_COLOR = Color.FromRgb(0, 0, 0);
        private Window _window;
        private LinearGradientBrush _linearGradientBrush = new LinearGradientBrush();
        private List<Color> _gradientColors = new List<Color>();
        private PickColorChangedEvent _pickColorConfirm;
        /// <summary>
        /// Edge length of the shade panel in pixels; the mask, alpha and buffer arrays all hold
        /// PIX_SIZE*PIX_SIZE entries.
        /// </summary>
        private const int PIX_SIZE = 256;
        /// <summary>
        /// Per-pixel weight of the mask colour against the base colour, indexed column-major as
        /// i*PIX_SIZE+j.
        /// </summary>
        private double[] _alphaArray;
        private System.Windows.Media.Color[] _colorMask;
        /// <summary>
        /// RGB bytes of the panel as last rendered, three per pixel at (i*PIX_SIZE+j)*3, with i as
        /// x and j as y; GetPointColor and GetColorPoint both read it.
        /// </summary>
        private byte[] _colorPanelBuf;
        /// <summary>
        /// True while the left button is held on the slider; tbRgbValue_TextChanged does nothing
        /// while it is set.
        /// </summary>
        private bool _sliderButtonDown = false;
        /// <summary>
        /// True while the left button is held on the panel; SetColorPosition and
        /// tbRgbValue_TextChanged then do nothing, so the stylus is not snapped back to a searched
        /// pixel mid-drag.
        /// </summary>
        private bool _colorPickUnitButtonDown = false;
        /// <summary>
        /// Set only for the span of SetColorUiOnly, so text changes raised during that update do
        /// not call the confirm callback.
        /// </summary>
        private bool _isSetColorUiOnly = false;
        /// <summary>
        /// Last picked point in panel coordinates; the slider drag re-reads the colour at this
        /// point after the hue changes.
        /// </summary>
        private Point _currentPt = new Point();
        private Cursor _darkCursor;
        private Cursor _lightCursor;
        private ColorData CurrentColorData = new ColorData();
        /// <summary>
        /// Initialisation runs in the constructor, but positioning the stylus waits for Loaded,
        /// when the panel's size and layout are in place.
        /// </summary>
        public PageColorPicker(Window window, System.Windows.Media.Color color, PickColorChangedEvent pickColorChanged, PickColorChangedEvent pickColorConfirm)
        {
            InitializeComponent();
            InitPage(window, color, pickColorChanged, pickColorConfirm);
            this.Loaded += PageColorPicker_Loaded;
            this.Unloaded += PageColorPicker_Unloaded;
        }

        /// <summary>
        /// Handlers are added here and removed in Unloaded, so a page that is loaded again does not
        /// get duplicate subscriptions.
        /// </summary>
        private void PageColorPicker_Loaded(object sender, RoutedEventArgs e)
        {
            SetColorPosition(CurrentColorData.ColorValue);
            tbRed.TextChanged += tbRgbValue_TextChanged;
            tbRed.LostFocus += tbHex_LostFocus;
            tbRed.InputFinished += TbRgbValue_InputFinished;
            tbGreen.TextChanged += tbRgbValue_TextChanged;
            tbGreen.LostFocus += tbHex_LostFocus;
            tbGreen.InputFinished += TbRgbValue_InputFinished;
            tbBlue.TextChanged += tbRgbValue_TextChanged;
            tbBlue.LostFocus += tbHex_LostFocus;
            // The final true (handledEventsToo) makes these handlers fire even when the slider has
            // already marked the mouse event handled.
            sliderColorSelect.AddHandler(Slider.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(sliderColorSelect_PreviewMouseLeftButtonDown), true);
            sliderColorSelect.AddHandler(Slider.PreviewMouseLeftButtonUpEvent, new MouseButtonEventHandler(sliderColorSelect_PreviewMouseLeftButtonUp), true);
        }
        private void PageColorPicker_Unloaded(object sender, RoutedEventArgs e)
        {
            tbRed.TextChanged -= tbRgbValue_TextChanged;
            tbRed.LostFocus -= tbHex_LostFocus;
            tbRed.InputFinished -= TbRgbValue_InputFinished;
            tbGreen.TextChanged -= tbRgbValue_TextChanged;
            tbGreen.LostFocus -= tbHex_LostFocus;
            tbGreen.InputFinished -= TbRgbValue_InputFinished;
            tbBlue.TextChanged -= tbRgbValue_TextChanged;
            tbBlue.LostFocus -= tbHex_LostFocus;
            sliderColorSelect.RemoveHandler(Slider.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(sliderColorSelect_PreviewMouseLeftButtonDown));
            sliderColorSelect.RemoveHandler(Slider.PreviewMouseLeftButtonUpEvent, new MouseButtonEventHandler(sliderColorSelect_PreviewMouseLeftButtonUp));
        }

        /// <summary>
        /// Moves keyboard focus to the next control once a red or green box reports that input is
        /// finished.
        /// </summary>
        private void TbRgbValue_InputFinished(object sender, RoutedEventArgs e)
        {
            InputTextBox tb = sender as InputTextBox;
            TraversalRequest request = new TraversalRequest(FocusNavigationDirection.Next);
            tb.MoveFocus(request);
        }

        /// <summary>
        /// Updates the data and every visual part; any text change this causes can reach the
        /// confirm callback through tbRgbValue_TextChanged.
        /// </summary>
        public void SetColor(Color color)
        {
            CurrentColorData.ColorValue = color;
            SetColorPosition(color);
        }

        /// <summary>
        /// Same as SetColor, but while _isSetColorUiOnly is true tbRgbValue_TextChanged ignores all
        /// changes, so the confirm callback is not called.
        /// </summary>
        public void SetColorUiOnly(Color color)
        {
            _isSetColorUiOnly = true;
            CurrentColorData.ColorValue = color;
            SetColorPosition(color);
            _isSetColorUiOnly = false;
        }

        #region 页面初始化
        /// <summary>
        /// Order matters: InitColorMask allocates _colorPanelBuf and the mask arrays, which
        /// GetColorPanelImage then needs. The slider covers 1 to 240, and the text boxes take at
        /// most three characters.
        /// </summary>
        private void InitPage(Window window, Color color, PickColorChangedEvent pickColorChanged, PickColorChangedEvent pickColorConfirm)
        {
            this._window = window;
            CurrentColorData.PickColorChanged = pickColorChanged;
            this._pickColorConfirm = pickColorConfirm;
            sliderColorSelect.BorderBrush = new SolidColorBrush(Color.FromRgb(255, 255, 255));
            CurrentColorData.ColorValue = color;
            tbRed.DataContext = tbGreen.DataContext = tbBlue.DataContext = CurrentColorData;
            sliderColorSelect.Minimum = 1;
            sliderColorSelect.Maximum = 240;
            tbRed.MaxLength = tbGreen.MaxLength = tbBlue.MaxLength = 3;
            AddColorSelectorGradient();
            InitColorMask();
            // Renders a first panel for pure red so the image and buffer exist before Loaded calls
            // SetColorPosition with the real colour.
            this.imgMask.Source = GetColorPanelImage(Color.FromRgb(255, 0, 0));
            var sri = Application.GetResourceStream(new Uri("pack://application:,,,/KeyboardDriver;Component/Images/PickColor/PickColorCursor_White.cur"));
            // The cursor from the white file is shown over the lower, darker half of the panel and
            // the gray one over the upper half.
            _darkCursor = new Cursor(sri.Stream);
            sri = Application.GetResourceStream(new Uri("pack://application:,,,/KeyboardDriver;Component/Images/PickColor/PickColorCursor_Gray.cur"));
            _lightCursor = new Cursor(sri.Stream);
        }
        #endregion

        #region 注意方法必须写着所有事件的上面
        /// <summary>
        /// Fills the slider background with a horizontal gradient through six colours at steps of
        /// about 1/6. It ends on red again at offset 1, so both ends of the slider give the same
        /// colour.
        /// </summary>
        private void AddColorSelectorGradient()
        {
            _gradientColors.Add(Color.FromRgb(255, 0, 0));
            _gradientColors.Add(Color.FromRgb(255, 255, 0));
            _gradientColors.Add(Color.FromRgb(0, 255, 0));
            _gradientColors.Add(Color.FromRgb(0, 255, 255));
            _gradientColors.Add(Color.FromRgb(0, 0, 255));
            _gradientColors.Add(Color.FromRgb(255, 0, 255));
            _linearGradientBrush.StartPoint = new Point(0, 0.5);
            _linearGradientBrush.EndPoint = new Point(1, 0.5);
            _linearGradientBrush.GradientStops.Add(new GradientStop(_gradientColors[0], 0));
            _linearGradientBrush.GradientStops.Add(new GradientStop(_gradientColors[1], 0.167));
            _linearGradientBrush.GradientStops.Add(new GradientStop(_gradientColors[2], 0.334));
            _linearGradientBrush.GradientStops.Add(new GradientStop(_gradientColors[3], 0.501));
            _linearGradientBrush.GradientStops.Add(new GradientStop(_gradientColors[4], 0.668));
            _linearGradientBrush.GradientStops.Add(new GradientStop(_gradientColors[5], 0.835));
            _linearGradientBrush.GradientStops.Add(new GradientStop(_gradientColors[0], 1));
            sliderColorSelect.Background = _linearGradientBrush;
        }

        /// <summary>
        /// Precomputes the colour and weight for each panel pixel. At i=0 the weight is 1 and the
        /// colour runs from white down to black as j grows. Example: i=0, j=128 gives
        /// 255*(1-0.5)=127.5, which the byte cast cuts to 127. At i=255, j=0 the weight is 1/256,
        /// so the result is almost pure base colour. The weight is at least 1/256, because
        /// (i/256)*(1-j/256) never goes above 255/256, so the division cannot be by zero.
        /// </summary>
        private void InitColorMask()
        {
            int mask_w = PIX_SIZE;
            int mask_h = PIX_SIZE;
            Color color1 = Color.FromRgb(255, 255, 255);
            Color color2 = Color.FromRgb(0, 0, 0);
            double s_w = 1.0 / mask_w;
            double s_h = 1.0 / mask_h;
            _alphaArray = new double[mask_w * mask_h];
            _colorMask = new System.Windows.Media.Color[mask_w * mask_h];
            for (int i = 0; i < mask_w; i++)
            {
                for (int j = 0; j < mask_h; j++)
                {
                    int index = i * mask_h + j;
                    double alpha_x = 1.0 - i * s_w;
                    double alpha_y = j * s_h;
                    // The alpha-over combination of a white weight (alpha_x) and a black weight
                    // (alpha_y); dividing by it below brings the mask colour back to
                    // un-premultiplied form.
                    double alpha = 1.0 - ((1.0 - alpha_x) * (1.0 - alpha_y));
                    _alphaArray[index] = alpha;
                    byte rValue = (byte)(((color2.R * alpha_y + color1.R * (1.0 - alpha_y) * alpha_x) / alpha));
                    byte gValue = (byte)(((color2.G * alpha_y + color1.G * (1.0 - alpha_y) * alpha_x) / alpha));
                    byte bValue = (byte)(((color2.B * alpha_y + color1.B * (1.0 - alpha_y) * alpha_x) / alpha));
                    _colorMask[index] = System.Windows.Media.Color.FromRgb(rValue, gValue, bValue);
                }
            }
            this._colorPanelBuf = new byte[mask_w * mask_h * 3];
        }

        /// <summary>
        /// Blends each mask pixel with colorBase by its weight; as a convex mix each channel stays
        /// within 0 to 255. It writes two layouts: a row-major buffer for the bitmap and the
        /// column-major _colorPanelBuf for lookups. Every call overwrites _colorPanelBuf, so point
        /// and colour lookups always follow the base colour rendered last.
        /// </summary>
        private ImageSource GetColorPanelImage(Color colorBase)
        {
            int mask_w = PIX_SIZE;
            int mask_h = PIX_SIZE;
            int[] comR = new int[mask_w * mask_h];
            int[] comG = new int[mask_w * mask_h];
            int[] comB = new int[mask_w * mask_h];
            byte[] rgbBuf = new byte[mask_w * mask_h * 3];
            for (int i = 0; i < mask_w; i++)
            {
                for (int j = 0; j < mask_h; j++)
                {
                    int index = i * mask_h + j;
                    comR[index] = Convert.ToInt32((_colorMask[index].R * _alphaArray[index]) + (colorBase.R * (1.0 - _alphaArray[index])));
                    comG[index] = Convert.ToInt32((_colorMask[index].G * _alphaArray[index]) + (colorBase.G * (1.0 - _alphaArray[index])));
                    comB[index] = Convert.ToInt32((_colorMask[index].B * _alphaArray[index]) + (colorBase.B * (1.0 - _alphaArray[index])));
                    rgbBuf[GetRgbPos(mask_w, mask_h, i, j)] = (byte)comR[index];
                    rgbBuf[GetRgbPos(mask_w, mask_h, i, j) + 1] = (byte)comG[index];
                    rgbBuf[GetRgbPos(mask_w, mask_h, i, j) + 2] = (byte)comB[index];
                    _colorPanelBuf[index * 3] = (byte)comR[index];
                    _colorPanelBuf[index * 3 + 1] = (byte)comG[index];
                    _colorPanelBuf[index * 3 + 2] = (byte)comB[index];
                }
            }
            // The GDI+ bitmap is only a step on the way; it is disposed once its pixels have been
            // copied into the WPF image.
            var bitmap = Rgb24ToBitmap(mask_w, mask_h, rgbBuf);
            ImageSource imgSrc = ChangeBitmapToImageSource(bitmap);
            bitmap.Dispose();
            return imgSrc;
        }

        /// <summary>
        /// Row-major byte offset with i as column and j as row; for example, i=2, j=1 gives
        /// (2+256)*3=774.
        /// </summary>
        private int GetRgbPos(int w, int h, int i, int j)
        {
            return (i + j * h) * 3;
        }

        /// <summary>
        /// A 24bpp GDI+ bitmap keeps its bytes in B,G,R order, so each triple is swapped before the
        /// copy. A 256-pixel row is 768 bytes, a multiple of 4, so the stride has no padding and
        /// one flat copy fills every row.
        /// </summary>
        private System.Drawing.Bitmap Rgb24ToBitmap(int vW, int vH, byte[] imgBGR)
        {
            System.Drawing.Bitmap img = new System.Drawing.Bitmap(vW, vH, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            if (imgBGR != null)
            {
                byte[] newBGR = new byte[imgBGR.Length];
                for (int i = 0; i < newBGR.Length; i += 3)
                {
                    newBGR[i] = imgBGR[i + 2];
                    newBGR[i + 1] = imgBGR[i + 1];
                    newBGR[i + 2] = imgBGR[i];
                }

                System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, img.Width, img.Height);
                System.Drawing.Imaging.BitmapData bmpData = img.LockBits(rect,
                    System.Drawing.Imaging.ImageLockMode.ReadWrite, img.PixelFormat);
                IntPtr ptr = bmpData.Scan0;
                System.Runtime.InteropServices.Marshal.Copy(newBGR, 0, ptr, imgBGR.Length);
                img.UnlockBits(bmpData);
            }

            return img;
        }

        /// <summary>
        /// Scales a point from a w×h control to panel pixels and reads _colorPanelBuf. Example:
        /// w=200 and pt.X=100 give 100*1.28=128. pt.X=200 gives 256, clamped to 255, and pt.X=0
        /// gives 0, raised to 1, so column and row 0 are never read.
        /// </summary>
        private Color GetPointColor(int w, int h, Point pt)
        {
            Color color = DEFAULT_COLOR;
            double scalingFactorW = 256.0 / w;
            double scalingFactorH = 256.0 / h;
            Point point = new Point();
            point.X = Math.Round((pt.X * scalingFactorW));
            if (point.X >= 256)
            {
                point.X = 255;
            }
            point.X = point.X <= 0 ? 1 : point.X;
            point.Y = Math.Round((pt.Y * scalingFactorH));
            if (point.Y >= 256)
            {
                point.Y = 255;
            }
            point.Y = point.Y <= 0 ? 1 : point.Y;

            
            int index = ((int)point.X * PIX_SIZE + (int)point.Y) * 3;
            if (index >= 0 && index < this._colorPanelBuf.Length)
            {
                color = Color.FromRgb(this._colorPanelBuf[index], this._colorPanelBuf[index + 1], this._colorPanelBuf[index + 2]);
            }
            return color;
        }

        /// <summary>
        /// Maps a colour back onto the controls. Slider value = percent*240, so 0.5 gives 120. The
        /// panel must be re-rendered for the new base colour before GetColorPoint searches
        /// _colorPanelBuf. The stylus is then centred on the point found.
        /// </summary>
        private void SetColorPosition(Color color)
        {
            if (!_colorPickUnitButtonDown)
            {
                //回算Slider坐标，背景
                double percent = _linearGradientBrush.GradientStops.GetRelativeOffset(color, _gradientColors);
                sliderColorSelect.Value = percent * (sliderColorSelect.Maximum + 1 - sliderColorSelect.Minimum);
                Color baseColor = _linearGradientBrush.GradientStops.GetRelativeColor(percent);
                this.cvBaseColor.Background = new SolidColorBrush(baseColor);
                this.imgMask.Source = GetColorPanelImage(baseColor);
                //回算"取色单元"坐标，小套子
                this._currentPt = GetColorPoint((int)this.colorPickerUnit.Width, (int)this.colorPickerUnit.Height, color);
                // Both offsets use the stylus width, so the stylus is treated as square when
                // centred.
                double x = _currentPt.X - this.pickerStylus.Width / 2;
                double y = _currentPt.Y - this.pickerStylus.Width / 2;
                this.pickerStylus.Margin = new Thickness(x, y, 0, 0);
            }
        }

        /// <summary>
        /// Scans columns, then rows, for an exact RGB match and stops both loops at the first one.
        /// If there is none, it keeps the first pixel with the smallest sum of absolute channel
        /// differences. A gap must be strictly below 255 to count, so if nothing is that close the
        /// result stays (0,0). Pixel coordinates are scaled to the control with integer division:
        /// i=128, w=200 gives 25600/256=100.
        /// </summary>
        private Point GetColorPoint(int w, int h, Color color)
        {
            //回算"取色单元"坐标，小套子
            Point pt = new Point(0, 0);
            int lastGap = 255;
            bool finded = false;
            for (int i = 0; i < PIX_SIZE; i++)
            {
                if (finded)
                    break;
                for (int j = 0; j < PIX_SIZE; j++)
                {
                    if (this._colorPanelBuf[(i * PIX_SIZE + j) * 3] == color.R &&
                        this._colorPanelBuf[(i * PIX_SIZE + j) * 3 + 1] == color.G &&
                        this._colorPanelBuf[(i * PIX_SIZE + j) * 3 + 2] == color.B)
                    {
                        pt.X = i * w / PIX_SIZE;
                        pt.Y = j * h / PIX_SIZE;
                        finded = true;
                        break;
                    }
                    else
                    {
                        int gap = Math.Abs(this._colorPanelBuf[(i * PIX_SIZE + j) * 3] - color.R) + Math.Abs(this._colorPanelBuf[(i * PIX_SIZE + j) * 3 + 1] - color.G) + Math.Abs(this._colorPanelBuf[(i * PIX_SIZE + j) * 3 + 2] - color.B);
                        if (gap < lastGap)
                        {
                            lastGap = gap;
                            pt.X = i * w / PIX_SIZE;
                            pt.Y = j * h / PIX_SIZE;
                        }
                    }
                }
            }
            return pt;
        }


        #endregion

        #region 事件回调
               

        /// <summary>
        /// Runs only when no drag or UI-only update is in progress. Text that is not one to six
        /// digits becomes "0", and values above 255 become "255". Writing tb.Text raises
        /// TextChanged again, and that nested call then sees valid text. The copied colour struct
        /// is changed in one channel and assigned back. The confirm callback then fires, and the
        /// slider, panel and stylus move to match.
        /// </summary>
        private void tbRgbValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            string value = tb.Text;
            if (!_sliderButtonDown && !_colorPickUnitButtonDown && !_isSetColorUiOnly)
            {
                //输入值处理区
                if (!System.Text.RegularExpressions.Regex.IsMatch(value, "^[0-9]{1,6}$"))
                {
                    value = tb.Text = "0";
                }
                int iValue = Convert.ToInt32(value);
                if (iValue > 255)
                {
                    iValue = 255;
                    tb.Text = "255";
                }
                //数值变更区
                Color color = CurrentColorData.ColorValue;
                if (tb == tbRed)
                {
                    color.R = (byte)iValue;
                }
                else if (tb == tbGreen)
                {
                    color.G = (byte)iValue;
                }
                else if (tb == tbBlue)
                {
                    color.B = (byte)iValue;
                }
                CurrentColorData.ColorValue = color;

                if (_pickColorConfirm != null)
                {
                    _pickColorConfirm(color);
                }



                SetColorPosition(color);
            }
        }
        /// <summary>
        /// Runs the same validation when a box loses focus; the null event args go unused by
        /// tbRgbValue_TextChanged.
        /// </summary>
        private void tbHex_LostFocus(object sender, RoutedEventArgs e)
        {
            tbRgbValue_TextChanged(sender, null);
        }
        private void sliderColorSelect_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _sliderButtonDown = true;
        }
        /// <summary>
        /// Ending a slider drag confirms the colour as it stands at release.
        /// </summary>
        private void sliderColorSelect_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _sliderButtonDown = false;
            if (_pickColorConfirm != null)
            {
                _pickColorConfirm(CurrentColorData.ColorValue);
            }
        }

        /// <summary>
        /// While the button is held, turns the slider value back into a gradient position using the
        /// inverse of the formula in SetColorPosition. It re-renders the panel for that base colour
        /// and re-reads the colour at the last picked point, so the shade stays while the base
        /// colour changes.
        /// </summary>
        private void sliderColorSelect_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            Slider slider = sender as Slider;
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                double percent = slider.Value / (slider.Maximum + 1 - slider.Minimum);
                Color baseColor = _linearGradientBrush.GradientStops.GetRelativeColor(percent);
                this.cvBaseColor.Background = new SolidColorBrush(baseColor);
                this.imgMask.Source = GetColorPanelImage(baseColor);
                CurrentColorData.ColorValue = GetPointColor((int)colorPickerUnit.Width, (int)colorPickerUnit.Height, this._currentPt);
            }
        }

        /// <summary>
        /// The cursor is chosen by comparing a vertical offset from the Win32 cursor position with
        /// half the border height.
        /// </summary>
        private void colorPickerUnit_MouseMove(object sender, MouseEventArgs e)
        {
            Border border = sender as Border;
            POINT pointTemp = new POINT();
            GetCursorPos(out pointTemp);
            Point ptCur = new Point(pointTemp.X, pointTemp.Y);
            GeneralTransform generalTransform = border.TransformToAncestor(_window);
            Point ptSrc = generalTransform.Transform(this._window.PointToScreen(new Point(0, 0)));
            double x = ptCur.X - ptSrc.X;
            double y = ptCur.Y - ptSrc.Y;
            if (y > border.Height / 2)
            {
                colorPickerUnit.Cursor = _darkCursor;
            }
            else
            {
                colorPickerUnit.Cursor = _lightCursor;
            }
            // While dragging, _currentPt keeps the raw position, but the stylus and colour use a
            // copy clamped to the panel. Once the pointer has left the panel, each move confirms
            // the clamped colour at once, since the release may not come back to this element.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                ptCur = this._currentPt = e.GetPosition(border);
                bool outside = ptCur.X < 0 || ptCur.Y < 0 || (ptCur.X > border.Width) || (ptCur.Y > border.Width);
                ptCur.X = ptCur.X < 0 ? 0 : ptCur.X;
                ptCur.X = ptCur.X > border.Width ? border.Width : ptCur.X;
                ptCur.Y = ptCur.Y < 0 ? 0 : ptCur.Y;
                ptCur.Y = ptCur.Y > border.Width ? border.Width : ptCur.Y;
                x = ptCur.X - this.pickerStylus.Width / 2;
                y = ptCur.Y - this.pickerStylus.Width / 2;
                this.pickerStylus.Margin = new Thickness(x, y, 0, 0);
                CurrentColorData.ColorValue = GetPointColor((int)border.Width, (int)border.Height, ptCur);
                if (_pickColorConfirm != null & outside)
                {
                    _pickColorConfirm(CurrentColorData.ColorValue);
                }


            }
        }

        /// <summary>
        /// Setting the flag first keeps SetColorPosition and the text handler from acting on
        /// changes caused by the new colour during the drag. The base colour comes from
        /// cvBaseColor, which SetColorPosition and the slider drag set as a SolidColorBrush.
        /// </summary>
        private void colorPickerUnit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            _colorPickUnitButtonDown = true;
            Border border = sender as Border;
            Point ptCur = this._currentPt = e.GetPosition(border);
            double x = ptCur.X - this.pickerStylus.Width / 2;
            double y = ptCur.Y - this.pickerStylus.Width / 2;
            this.pickerStylus.Margin = new Thickness(x, y, 0, 0);
            Color baseColor = ((SolidColorBrush)this.cvBaseColor.Background).Color;
            this.imgMask.Source = GetColorPanelImage(baseColor);
            CurrentColorData.ColorValue = GetPointColor((int)border.Width, (int)border.Height, ptCur);
        }

        /// <summary>
        /// Clears the drag flag, places the stylus and colour at the release point, and confirms
        /// the result; GetPointColor clamps a release point outside the panel to its edge pixels.
        /// </summary>
        private void colorPickerUnit_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _colorPickUnitButtonDown = false;
            Border border = sender as Border;
            Point ptCur = this._currentPt = e.GetPosition(border);
            double x = ptCur.X - this.pickerStylus.Width / 2;
            double y = ptCur.Y - this.pickerStylus.Width / 2;
            this.pickerStylus.Margin = new Thickness(x, y, 0, 0);
            Color baseColor = ((SolidColorBrush)this.cvBaseColor.Background).Color;
            this.imgMask.Source = GetColorPanelImage(baseColor);
            CurrentColorData.ColorValue = GetPointColor((int)border.Width, (int)border.Height, ptCur);
            if (_pickColorConfirm != null)
            {
                _pickColorConfirm(CurrentColorData.ColorValue);
            }
        }

        //BitmapSource 和 Bitmap 转化方法
        public static ImageSource ChangeBitmapToImageSource(System.Drawing.Bitmap bitmap)
        {
            // GetHbitmap creates a separate GDI handle. The pixels are copied into the
            // BitmapSource, and the handle is then deleted so it does not stay allocated.
            IntPtr ip = bitmap.GetHbitmap();  //从GDI+ Bitmap创建GDI位图对象
            BitmapSource bitmapSource = null;
            bitmapSource = Imaging.CreateBitmapSourceFromHBitmap(
                  ip, IntPtr.Zero, Int32Rect.Empty, //从GDI位图对象创建 BitmapSource对象
                   BitmapSizeOptions.FromEmptyOptions());
            // A failed DeleteObject is reported by throwing instead of being ignored.
            if (!DeleteObject(ip))
            {
                throw new Win32Exception();
            }
            return bitmapSource;
        }
        #endregion

    }
}
