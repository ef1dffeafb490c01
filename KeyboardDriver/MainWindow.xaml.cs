/*
 * Main window of a frameless keyboard configuration tool that shows device pages when a supported
 * keyboard is present and a disconnected message otherwise. The constructor sets
 * Global.MainWndHandle and starts device monitoring. Once the Win32 handle exists, USB
 * device-change messages are routed through WndProc into Global's arrival and removal helpers.
 * WelverenDeviceChanged and SetCurrentDevice decide whether to rebuild the pages or show the
 * disconnected view. Navigation events from Global swap a freshly built page into frameFunction. A
 * tray icon, together with ExitMode, decides whether closing or minimising hides the window or
 * shuts the application down.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Forms;

using Win32API;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;
using Window = System.Windows.Window;
using Icon = System.Drawing.Icon;
using BelteTor;
using KeyboardDriver.Pages;
using KeyboardDriver.Windows;
using LangLibrary;

namespace KeyboardDriver
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            // Must run first so the named XAML elements exist before InitWnd and
            // SystemButtonBinding touch them.
            this.InitializeComponent();
            this.StateChanged += new EventHandler(this.MainWindow_StateChanged);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MainWindow_Closing);
            this.Loaded += new RoutedEventHandler(this.MainWindow_Loaded);
            this.Unloaded += new RoutedEventHandler(this.MainWindow_Unloaded);
            this.SourceInitialized += new EventHandler(this.MainWindow_SourceInitialized);
            // The window registers itself in Global before device monitoring starts.
            Global.MainWndHandle = this;
            Global.StartMonitorDevice();
            this.SystemButtonBinding();
            // InitWnd calls Global.Init before InitTray reads Global.Ini, so this order is kept.
            this.InitWnd();
            this.InitTray();
        }

        #region field
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        //WindowInteropHelper类提供了处理WPF窗口与Win32窗口句柄交互的方法
        private IntPtr Handle;

        private PageKeyboard _pageKeyboard;

        private PageLed _pageLed;

        private PageTravel _pageTravel;
        private PageAdvanceBinding _pageAdvanceBinding;
        private PageMacro _pageMacro;

        private Windows.SettingWnd _settingWnd;

        /// <summary>
        /// Set by WelverenDeviceChanged and SetCurrentDevice from Global's arrival, removal and
        /// selection results. SetCurrentDevice acts only while it is true.
        /// </summary>
        public bool IsDeviceReady = false;

        //托盘定义
        private NotifyIcon trayIcon;

        /// <summary>
        /// Macro list loaded from disk by GetDiskMacroInfors. SaveMacros writes it back in list
        /// order.
        /// </summary>
        public List<MacroInfo> MacroInfos;

        /// <summary>
        /// app name defined by the author
        /// </summary>
        private readonly string AppRealName = "KB Driver";

        #endregion

        #region 托盘功能

        /// <summary>
        /// init tray function
        /// </summary>
        private void InitTray()
        {
            // The tray icon is created and kept visible for the whole run. Minimising or closing
            // in ExitMode 1 only hides the window behind it.
            this.trayIcon = new NotifyIcon();
            //创建托盘图标
            this.trayIcon.Icon = System.Drawing.Icon.ExtractAssociatedIcon(System.Windows.Forms.Application.ExecutablePath);
            this.trayIcon.Text = this.AppRealName;

            this.trayIcon.Visible = true;

            //设置托盘消息
            this.trayIcon.MouseClick +=
                new System.Windows.Forms.MouseEventHandler(this.TrayIcon_MouseClick);

            this.trayIcon.ContextMenuStrip = new ContextMenuStrip();
            this.trayIcon.ContextMenuStrip.Items.Add(LangLibrary.Language.GetText(LangKey.TRAY_RESTORE), null,
                this.OnRestoreClick);
            this.trayIcon.ContextMenuStrip.Items.Add(LangLibrary.Language.GetText(LangKey.TRAY_EXIT), null, this.OnExitClick);
            this.trayIcon.Visible = true;


            //检查退出方式,默认为退出
            if (Global.Ini.GetValue("System", "ExitMode", "0") == "0")
            {
                Global.ExitMode = 0;
            }
            else
            {
                Global.ExitMode = 1;
            }
        }

        private void TrayIcon_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only a left click restores. The right button is left to the context menu.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            // The restore runs on the WPF dispatcher. The window is shown before un-minimising,
            // then activated, focused and pushed to the foreground through Win32.
            Application.Current.Dispatcher.Invoke(() =>
            {
                //show the form when its hiden
                if (!this.IsVisible)
                {
                    this.Show();
                }

                //mini normal
                if (this.WindowState == WindowState.Minimized)
                {
                    this.WindowState = WindowState.Normal;
                }

                //active
                this.Activate();
                //获得焦点
                this.Focus();
                //置顶
                //关键代码：设置此窗体为顶端窗体
                SetForegroundWindow(new WindowInteropHelper(this).Handle);
            });
        }

        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // In mode 1 the close is cancelled and the window is hidden. It can be restored from
            // the tray.
            if (Global.ExitMode == 1)
            {
                e.Cancel = true;
                this.Hide();

                this.trayIcon.Visible = true;
            }
        }

        private void MainWindow_SourceInitialized(object sender, EventArgs e)
        {
            // The Win32 handle first exists here, so device notification registration and the
            // WndProc hook cannot be done in the constructor.
            WindowInteropHelper intptr = new WindowInteropHelper(this);
            this.Handle = intptr.Handle;
            UsbHidCtrl.RegisterDevNotification(this.Handle, UsbHidCtrl.GUID_DEVINTERFACE_USB_DEVICE);
            HwndSource hwndSource = HwndSource.FromHwnd(this.Handle);
            hwndSource.AddHook(WndProc);
        }


        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The subscription is added on Loaded and removed on Unloaded, so navigation events
            // reach the window only while it is in the visual tree.
            Global.NavigationBtnSelectChanged +=
                new Global.NavigationBtnSelectEvent(NavigationSelectChanged);
        }

        private void MainWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            Global.NavigationBtnSelectChanged -=
                new Global.NavigationBtnSelectEvent(NavigationSelectChanged);
            this.trayIcon.Visible = false;
            this.trayIcon.Dispose();
        }
        #endregion
        #region 用户自定义

        /// <summary>
        /// 微小页面初始化
        /// </summary>
        public void InitWnd()
        {
            Global.Init();
            this.tbkDisConnected.Text = LangLibrary.Language.GetText(LangKey.NoDevice);

            // Macros are read from disk before the device check, so MacroInfos is set even when no
            // keyboard is connected.
            GetDiskMacroInfors();
            if (Global.CheckDevice())
            {
                LoadPage();
            }
            else
            {
                // No device: the navigation and function frames are collapsed and only the
                // disconnected text is shown.
                this.frameNavigation.Visibility = Visibility.Collapsed;
                this.tbkDisConnected.Visibility = Visibility.Visible;

                this.frameFunction.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Loading Page
        /// </summary>
        public void LoadPage()
        {
            this.frameFunction.Visibility = Visibility.Visible;
            this.tbkDisConnected.Visibility = Visibility.Collapsed;

            this.frameNavigation.Visibility = Visibility.Visible;

            // A new navigation page is built for the current device each time. Its selection is
            // set to the key page, and NavigationSelectChanged is called directly so the function
            // frame matches that selection.
            var pageNavigation = new PageNavigation(Global.CurrentDevice);
            this.frameNavigation.Navigate(pageNavigation);
            pageNavigation.SetSelectFunc(PageIndex.KeyButton);
            NavigationSelectChanged(PageIndex.KeyButton);
        }
        #endregion
        #region System Button

        /// <summary>
        /// 自定义按钮的样式绑定
        /// </summary>
        public void SystemButtonBinding()
        {
            var pathRoot = System.Reflection.Assembly.GetExecutingAssembly().GetName();

            // FindResource throws if the "ButtonSystem" style is not defined in reachable
            // resources.
            this.btnMin.Style = this.btnExit.Style = (Style)this.FindResource("ButtonSystem");

            // The button images come from pack URIs into this assembly's embedded Images folder.
            var uri = new System.Uri($"pack://application:,,,/{pathRoot.Name};component/Images/Exit.png");
            BitmapImage bitmapImage = new BitmapImage(uri);
            this.btnExit.ImagePath = bitmapImage;

            uri = new System.Uri($"pack://application:,,,/{pathRoot.Name};component/Images/Minimized.png");
            bitmapImage = new BitmapImage(uri);
            this.btnMin.ImagePath = bitmapImage;
        }

        /// <summary>
        /// 点击关闭按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            // Close runs through OnClosing, so ExitMode decides between hiding and shutting down.
            this.Close();
        }

        private void btnMin_Click(object sender, RoutedEventArgs e)
        {
            // Minimising raises StateChanged, which hides the window to the tray.
            this.WindowState = WindowState.Minimized;
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // With WindowStyle None there is no title bar, so this border acts as the drag area.
            // DragMove is only valid while the left button is held.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }
        #endregion

        public void NavigationSelectChanged(PageIndex pageIndex)
        {
            // Every selection builds a new page from Global.CurrentDevice instead of reusing the
            // stored field, so each visit starts from current device state.
            switch (pageIndex)
            {
                case PageIndex.KeyButton:

                    // Unchecking the radio button lets a later click raise Checked again, since
                    // Checked fires only on the transition to checked.
                    this.btnSetting.IsChecked = false;
                    _pageKeyboard = new PageKeyboard(this, Global.CurrentDevice);
                    frameFunction.Navigate(_pageKeyboard);
                    break;
                case PageIndex.Travel:
                    this.btnSetting.IsChecked = false;
                    _pageTravel = new PageTravel(Global.CurrentDevice);
                    frameFunction.Navigate(_pageTravel);
                    break;
                case PageIndex.Advance:
                    this.btnSetting.IsChecked = false;
                    _pageAdvanceBinding = new PageAdvanceBinding(Global.CurrentDevice);
                    this.frameFunction.Navigate(_pageAdvanceBinding);
                    break;
                case PageIndex.Led:
                    this.btnSetting.IsChecked = false;
                    _pageLed = new PageLed(Global.CurrentDevice, this);
                    frameFunction.Navigate(_pageLed);
                    break;
                case PageIndex.Macro:
                    this.btnSetting.IsChecked = false;
                    this._pageMacro = new PageMacro(this);
                    this.frameFunction.Navigate(_pageMacro);
                    break;
                case PageIndex.Setting:
                    // The Setting case leaves btnSetting checked and forces frameFunction visible.
                    Global.IsSettingCheck?.Invoke(true);
                    this._settingWnd = new Windows.SettingWnd();
                    this.frameFunction.Visibility = Visibility.Visible;
                    this.frameFunction.Navigate(_settingWnd);
                    break;
                default: break;
            }
        }

        /// <param name="changeType"></param>
        /// <param name="vid"></param>
        /// <param name="pid"></param>
        /// <param name="devType"></param>
        public void WelverenDeviceChanged(int changeType, uint vid, uint pid, int devType)
        {
            // devType 0x02 is ignored here. WndProc passes 2 for devices outside Global.AllVidPid
            // and 0 for listed ones.
            if (0x02 != devType)
            {
                // changeType 0 runs the arrival check and 1 runs the removal check. In both cases
                // IsDeviceReady becomes true only when the Global call returns a value above zero.
                if (0 == changeType)
                {
                    this.IsDeviceReady = Global.CheckDeviceArrival(vid, pid, devType) > 0;
                }
                else if (1 == changeType)
                {
                    IsDeviceReady = Global.CheckDeviceRemove(vid, pid, devType) > 0;
                }
            }
        }

        public void SetCurrentDevice()
        {
            if (this.IsDeviceReady)
            {
                // The ready flag is re-evaluated from Global.SetCurrentDevice. Success rebuilds
                // the pages through LoadPage, and failure switches to the disconnected view.
                this.IsDeviceReady = Global.SetCurrentDevice() > 0;
                if (this.IsDeviceReady)
                {
                    this.LoadPage();
                }
                else
                {
                    this.frameNavigation.Visibility = Visibility.Collapsed;
                    this.tbkDisConnected.Visibility = Visibility.Visible;

                    this.frameFunction.Visibility = Visibility.Collapsed;
                }
            }
        }
        #region WindowsMessage

        /// <summary>
        /// 监听Windows消息的处理事件
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="msg"></param>
        /// <param name="wparam"></param>
        /// <param name="lparam"></param>
        /// <param name="handled"></param>
        /// <returns></returns>
        private unsafe IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam, ref bool handled)
        {
            // handled is never set and the result is always zero, so every message also continues
            // to WPF's default processing.
            IntPtr result = IntPtr.Zero;
            if (msg == UsbHidCtrl.WM_DEVICECHANGE)
            {
                if (wparam.ToInt32() == UsbHidCtrl.DBT_DEVICEARRIVAL
                    || wparam.ToInt32() == UsbHidCtrl.DBT_DEVICEREMOVECOMPLETE)
                {
                    // For arrival and removal, lparam points to a broadcast header. The same
                    // address is read as a handle broadcast once the device type matches.
                    UsbHidCtrl.DEV_BROADCAST_HDR* hdrPtr = (UsbHidCtrl.DEV_BROADCAST_HDR*)lparam.ToPointer();
                    var p1 = (UsbHidCtrl.DEV_BROADCAST_HANDLE*)hdrPtr;
                    //得到USB设备路径，用来判断是哪一个USB
                    if ((UInt64)p1 != 0
                        && hdrPtr->dbch_devicetype == 5)
                    {
                        string path = UsbHidCtrl.GetDevPath(p1);

                        //获取VID和PID，用于确认是哪一个设备
                        uint vid = UsbHidCtrl.GetUsbVid(path);
                        uint pid = UsbHidCtrl.GetUsbPid(path);
                        // VID and PID are packed into one key for the lookup. For example, vid
                        // 0x1234 and pid 0x5678 give 0x12345678.
                        uint vidPid = (vid << 16) | pid;
                        if (Global.AllVidPid.Contains(vidPid))
                        {
                            if (wparam.ToInt32() == UsbHidCtrl.DBT_DEVICEREMOVECOMPLETE)
                            {
                                Global.WaitForDeviceRemove(this, vid, pid, 0);
                                return result;
                            }

                            if (wparam.ToInt32() == UsbHidCtrl.DBT_DEVICEARRIVAL)
                            {
                                Global.WaitForDeviceArrival(this, vid, pid, 0);
                                return result;
                            }
                        }
                        else
                        {
                            if (wparam.ToInt32() == UsbHidCtrl.DBT_DEVICEREMOVECOMPLETE)
                            {
                                Global.WaitForDeviceRemove(this, vid, pid, 2);
                                return result;
                            }

                            // Only arrival and removal reach this point, so anything that is not a
                            // removal is treated as an arrival.
                            Global.WaitForDeviceArrival(this, vid, pid, 2);
                        }
                    }
                }
            }

            return result;
        }
        #endregion
        private void btnSetting_Checked(object sender, RoutedEventArgs e)
        {
            NavigationSelectChanged(PageIndex.Setting);
        }

        private void MainWindow_StateChanged(object sender, EventArgs e)
        {
            // Minimising always hides the window to the tray, whatever ExitMode is.
            if (this.WindowState == WindowState.Minimized)
            {
                this.Hide();
                if (this.trayIcon != null)
                {
                    this.trayIcon.Visible = true;
                }
            }
        }

        private void OnRestoreClick(object sender, EventArgs e)
        {
            // Restoring reuses the click handler with a synthetic left-button event, because that
            // handler ignores other buttons.
            TrayIcon_MouseClick(null, new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left,1,0,0,0));
        }

        private void OnExitClick(object sender, EventArgs e)
        {
            trayIcon.Visible = false;
            // Tray Exit shuts down regardless of ExitMode.
            Application.Current.Shutdown();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Closing is raised from base.OnClosing, so MainWindow_Closing runs only in mode 1. In
            // mode 0 the tray icon is disposed and the application shuts down.
            if (Global.ExitMode == 1)
            {
                e.Cancel = true;
                this.Hide();
                base.OnClosing(e);
            }
            else
            {
                trayIcon.Visible = false;
                trayIcon.Dispose();

                Application.Current.Shutdown();
            }
        }

        #region MacroInfor
        public void GetDiskMacroInfors()
        {
            this.MacroInfos = new List<MacroInfo>();
            this.MacroInfos = MacroFileOperate.GetMacroFile();
        }

        public void SaveMacros()
        {
            // All macro files are deleted and rewritten. IDs are renumbered 0..n-1 in list order,
            // so after removing the middle of three macros the remaining two are saved as IDs 0
            // and 1.
            MacroFileOperate.DeleteAllMacro();
            int count = 0;
            foreach (var info in this.MacroInfos)
            {
                info.ID = count;
                MacroFileOperate.SaveSerialMacroFile(info);

                ++count;
            }

            // The keyboard gets them through Global.MacroChanged, which PageMacro raises after
            // this: a HyOHIDKeyboard writes them and moves its macro keys to the new addresses.
        }

        public void GetMemoryMacro()
        {

        }
        #endregion
    }
}
