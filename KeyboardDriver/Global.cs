/*
 * Keeps the program's shared device state in static fields and runs device discovery and hot-plug
 * handling. CheckDevice fills AllDevices at start-up and keeps only devices whose hardware details
 * and profiles both load. WaitForDeviceArrival and WaitForDeviceRemove only queue plug and unplug
 * events under s_lock. A BackgroundWorker started by StartMonitorDevice reports the queue length
 * every 100 ms. Its progress handler starts a helper thread that drains the queue, runs each event
 * on the main window through its Dispatcher, and then asks the window to reselect the current
 * device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Diagnostics;
using System.Threading;

using ToolLibrary;
using LangLibrary;
using BelteTor;

namespace KeyboardDriver
{
    public class Global
    {
        public static IniOperator Ini;
        public static int ExitMode;

        /// <summary>
        /// Full path of the running executable, read once when the class is first used; AppRunDir
        /// reduces it to the containing folder.
        /// </summary>
        public static string AppPath = Process.GetCurrentProcess().MainModule.FileName;

        public static string AppRunDir
        {
            get
            {
                return Path.GetDirectoryName(Global.AppPath);
            }
        }

        /// <summary>
        /// AllDevices holds keyboards whose details loaded and WirelessDongles holds receivers;
        /// both are passed by ref into the DeviceBase scan, arrival and removal calls, which
        /// receive the collections themselves.
        /// </summary>
        public static ObservableCollection<DeviceBase> AllDevices = new ObservableCollection<DeviceBase>();
        public static ObservableCollection<DeviceBase> WirelessDongles = new ObservableCollection<DeviceBase>();
        public static List<uint> AllVidPid = new List<uint>();
        public static List<DeviceBriefInfo> ActiveDeviceInfo = new List<DeviceBriefInfo>();
        public static List<Type> DeviceTypes = new List<Type>();
        public static List<Type> WlDeviceTypes = new List<Type>();
        /// <summary>
        /// Only handed to ScanDevice by reference, together with the device type lists.
        /// </summary>
        private static List<int> s_unsupportedVidPid = new List<int>();

        public static string ProductDllDir
        {
            get
            {
                return Path.Combine(Global.AppRunDir, "Product");
            }
        }

        private static List<string> s_productsDllPaths;

        /// <summary>
        /// Pending plug and unplug events; the Wait methods enqueue under s_lock and the worker
        /// reads the count under the same lock.
        /// </summary>
        public static Queue<DeviceChangeParam> queueDevChangedParam = new Queue<DeviceChangeParam>();
        private static object s_lock = new object();

        private static BackgroundWorker bkgwDeviceChange = new BackgroundWorker();

        /// <summary>
        /// Opens the program's Config.ini beside the executable, applies the language stored
        /// there and hands the keyboard model DLLs in ProductDllDir to the DeviceBase scan that
        /// CheckDevice runs. The program's folder becomes the current directory, which the macro
        /// files are kept under, also when Windows starts the program at logon. A macro change
        /// is written to the current keyboard, which re-binds its macro keys.
        /// </summary>
        public static void Init()
        {
            Environment.CurrentDirectory = AppRunDir;
            Ini = new IniOperator(Path.Combine(AppRunDir, "Config.ini"));
            Language.SetLanguage(Ini.GetValue("System", "Language", "0") == "1" ? LanguageIndex.EN : LanguageIndex.CN);
            s_productsDllPaths = Directory.GetFiles(ProductDllDir, "*.dll").OrderBy(p => p).ToList();
            DeviceBase.SetDllPath(s_productsDllPaths);
            MacroChanged = () => (CurrentDevice as HyOHIDKeyboard)?.UpdateHyKeyMacroParam();
        }

        /// <summary>
        /// Each scanned device loads its hardware details and, only if that works, its profiles; a
        /// device that fails either step is dropped. CurrentDevice ends as the last device that
        /// loaded. The return value tests only CurrentDevice, so a device chosen earlier also
        /// counts as success.
        /// </summary>
        public static bool CheckDevice()
        {
            DeviceBase.ScanDevice(ref AllDevices, ref WirelessDongles, ref AllVidPid, ref DeviceTypes, ref WlDeviceTypes, ref s_unsupportedVidPid);

            // Looping over a copy lets failed devices be removed from AllDevices without breaking
            // the enumeration.
            foreach (var dev in AllDevices.ToList())
            {
                bool flag = true;
                if (flag)
                    flag = dev.GetHardWare();
                if (flag)
                    dev.CreateDataDirectory(AppRunDir);
                if(flag)
                    flag = dev.GetProfiles();

                if (!flag)
                {
                    AllDevices.Remove(dev);
                }
                else
                {
                    CurrentDevice = dev;
                }
            }

            return CurrentDevice != null;
        }

        /// <summary>
        /// Returns at once after queuing an arrival event with change type 0; win is not used here,
        /// and the monitor loop does the actual handling later.
        /// </summary>
        public static void WaitForDeviceArrival(MainWindow win, uint vid, uint pid, int type)
        {
            lock (s_lock)
            {
                queueDevChangedParam.Enqueue(new DeviceChangeParam(0, vid, pid, type));
            }
        }

        /// <summary>
        /// Queues a removal event with change type 1, in the same way as an arrival.
        /// </summary>
        public static void WaitForDeviceRemove(MainWindow win, uint vid, uint pid, int type)
        {
            lock (s_lock)
            {
                queueDevChangedParam.Enqueue(new DeviceChangeParam(1, vid, pid, type));
            }
        }

        private static bool s_exit = false;
        private static bool s_deviceChanging = false;
        /// <summary>
        /// Attaches the handlers and starts the polling loop. It is meant to be called once,
        /// because a second call adds the handlers again and RunWorkerAsync throws while the worker
        /// is busy.
        /// </summary>
        public static void StartMonitorDevice()
        {
            bkgwDeviceChange.WorkerSupportsCancellation = true;
            bkgwDeviceChange.WorkerReportsProgress = true;
            bkgwDeviceChange.DoWork += DeviceChangeWorker_DoWork;
            bkgwDeviceChange.ProgressChanged += DeviceChangeWorker_ProgressChanged;
            bkgwDeviceChange.RunWorkerCompleted += DeviceChangeWorker_RunWorkerCompleted;

            bkgwDeviceChange.RunWorkerAsync();
        }

        /// <summary>
        /// Requests cancellation and then blocks, checking every 100 ms, until the loop has ended;
        /// it does nothing when the worker is not running.
        /// </summary>
        public static void StopMonitorDevice()
        {
            if (bkgwDeviceChange != null && bkgwDeviceChange.IsBusy)
            {
                if (bkgwDeviceChange.WorkerSupportsCancellation)
                {
                    bkgwDeviceChange.CancelAsync();
                }

                while (bkgwDeviceChange.IsBusy)
                {
                    TimerEx.Delay(100);
                }
            }
        }

        private static ObservableCollection<DeviceBase> s_historyDevices = new ObservableCollection<DeviceBase>();

        /// <summary>
        /// Runs on a pool thread, and the reported progress value is the number of pending events.
        /// ReportProgress raises ProgressChanged on the thread that started the worker. The loop
        /// ends on cancellation or when s_exit is set.
        /// </summary>
        private static void DeviceChangeWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var bkgw = sender as BackgroundWorker;
            while (!(bkgw.CancellationPending || s_exit))
            {
                int count = 0;
                lock (s_lock)
                {
                    count = queueDevChangedParam.Count;
                }
                bkgw.ReportProgress(count, 0);
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// One queued device event; ChangeType is 0 for arrival and 1 for removal, as set by the
        /// Wait methods, and DevType is passed on to the window unchanged.
        /// </summary>
        public struct DeviceChangeParam
        {
            public int ChangeType;
            public uint Vid;
            public uint Pid;
            public int DevType;

            public DeviceChangeParam(int changeType, uint vid, uint pid, int type)
            {
                ChangeType = changeType;
                Vid = vid;
                Pid = pid;
                DevType = type;
            }

            /// <summary>
            /// DevType is ignored, so two events that differ only in type count as duplicates.
            /// </summary>
            public bool Compare(DeviceChangeParam param)
            {
                return (ChangeType == param.ChangeType) && (Vid == param.Vid) && (Pid == param.Pid);
            }
        }

        public static ObservableCollection<DeviceBase> PreviousDevices = new ObservableCollection<DeviceBase>();

        /// <summary>
        /// Reports with an empty queue, or that arrive while s_deviceChanging is set, are skipped.
        /// AllDevices is copied into PreviousDevices before the events change it.
        /// </summary>
        private static void DeviceChangeWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 0 || s_deviceChanging)
                return;

            s_deviceChanging = true;

            PreviousDevices = new ObservableCollection<DeviceBase>(AllDevices);

            var th = new Thread(new ThreadStart(() =>
            {
                // Each pass first removes duplicates from the queue, keeping first occurrences in
                // their order, under the lock that the Wait methods queue with. It then handles one
                // event synchronously on the UI thread. Example: [arrive A, arrive A, remove B]
                // becomes [arrive A, remove B]; A is handled now and B on the next pass.
                while (queueDevChangedParam.Count > 0)
                {
                    DeviceChangeParam tempNv;
                    lock (s_lock)
                    {
                        List<DeviceChangeParam> tmpDeviceChangedArray = new List<DeviceChangeParam>();
                        foreach (var param in queueDevChangedParam)
                        {
                            bool flag = false;
                            foreach (var tmpParam in tmpDeviceChangedArray)
                            {
                                if (param.Compare(tmpParam))
                                {
                                    flag = true;
                                    break;
                                }
                            }
                            if (!flag)
                            {
                                tmpDeviceChangedArray.Add(param);
                            }
                        }

                        // The queue is replaced by a new one built from the distinct events.
                        queueDevChangedParam = new Queue<DeviceChangeParam>(tmpDeviceChangedArray);

                        tempNv = queueDevChangedParam.Dequeue();
                    }

                    MainWndHandle.Dispatcher.Invoke(new Action(delegate
                    {
                        MainWndHandle.WelverenDeviceChanged(tempNv.ChangeType, tempNv.Vid, tempNv.Pid, tempNv.DevType);
                    }));
                }

                // Runs once after the queue is empty, so several changes lead to only one
                // reselection.
                MainWndHandle.Dispatcher.Invoke(new Action(delegate
                {
                    MainWndHandle.SetCurrentDevice();
                }));
                // Only now may the next report start a new drain thread.
                s_deviceChanging = false;
            }))
            {
                IsBackground = true,
            };

            th.SetApartmentState(ApartmentState.STA);
            th.Start();

        }

        private static void DeviceChangeWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Waits 500 ms, then tries DeviceArrival about every 500 ms until it produces a device or
        /// more time has passed than the limit. The limit is 2000 ms for type 1 and 2500 ms for
        /// other types. Ready is returned on every path, including when no device appears.
        /// </summary>
        public static int CheckDeviceArrival(uint vid, uint pid, int type)
        {
            int ms = type == 1 ? 2000 : 2500;
            TimerEx.GetCurrentTime(out long timeStart);

            DeviceBase newDevice = null;
            TimerEx.Sleep(500);
            while (newDevice == null)
            {
                DeviceBase.DeviceArrival(ref AllDevices, ref WirelessDongles, DeviceTypes, WlDeviceTypes, ref newDevice, vid, pid, type);
                TimerEx.GetTimeCost(timeStart, out int cost, false);
                if (cost > ms)
                    break;

                TimerEx.Delay(500);
            }

            if (newDevice != null)
            {
                // A device without a serial number that reports OHID_DRIVER mode is added right
                // away with its driver functions turned off, and its hardware and profiles are not
                // loaded.
                if (newDevice.SerialNumber == null || newDevice.SerialNumber.Length == 0)
                {
                    if (newDevice is HyOHIDDevice device)
                    {
                        if (device.QueryOHIDDeviceMode() == HyOHIDDevice.OHIDDeviceMode.OHID_DRIVER)
                        {
                            AllDevices.Add(newDevice);
                            device.IsSupportDriverFunc = false;
                            device.IsFirstInSupportDriver = false;
                            return (int)DeviceCheckIndex.Ready;
                        }

                    }
                }

                // A device seen before with the same serial number has its history entry replaced
                // by the new object.
                var lastDevice = s_historyDevices.FirstOrDefault(d => d.SerialNumber?.CompareTo(newDevice.SerialNumber) == 0);
                if (lastDevice != null)
                {
                    s_historyDevices.Remove(lastDevice);
                    s_historyDevices.Add(newDevice);
                }

                bool isSuccess = newDevice.GetHardWare();
                if (isSuccess)
                    newDevice.CreateDataDirectory(AppRunDir);
                if (isSuccess)
                    isSuccess = newDevice.GetProfiles();

                if (isSuccess && lastDevice == null)
                {
                    s_historyDevices.Add(newDevice);
                }

                // An existing entry is replaced when its serial number matches, or, for entries
                // without a serial number, when Vid, Pid and product name all match. If several
                // entries match, the last one is replaced. The new device always goes to the end
                // of AllDevices.
                if (isSuccess)
                {
                    newDevice.IsNewPlug = true;
                    DeviceBase removeDevice = null;
                    foreach (DeviceBase dev in AllDevices)
                    {
                        if (dev.SerialNumber == null || dev.SerialNumber.Length == 0)
                        {
                            if ((dev.Vid == newDevice.Vid) && (dev.Pid == newDevice.Pid) && (dev.ProductName == newDevice.ProductName))
                            {
                                removeDevice = dev;
                            }
                        }
                        else if (dev.SerialNumber == newDevice.SerialNumber)
                        {
                            removeDevice = dev;
                        }
                    }

                    if (removeDevice != null)
                    {
                        AllDevices.Remove(removeDevice);
                        AllDevices.Add(newDevice);
                    }
                    else
                    {
                        AllDevices.Add(newDevice);
                    }
                }
            }

            return (int)DeviceCheckIndex.Ready;
        }

        /// <summary>
        /// Notes both collection counts and calls DeviceRemove until one of the counts changes or
        /// the elapsed-time check ends the loop. When no keyboards are left, CurrentDevice is
        /// cleared.
        /// </summary>
        public static int CheckDeviceRemove(uint vid, uint pid, int type)
        {
            TimerEx.GetCurrentTime(out long timeStart);

            int count = AllDevices.Count;
            int wlCnt = WirelessDongles.Count;

            while ((count == AllDevices.Count) && (wlCnt == WirelessDongles.Count))
            {
                DeviceBase.DeviceRemove(ref AllDevices, ref WirelessDongles, DeviceTypes, WlDeviceTypes, vid, pid, type);
                TimerEx.GetTimeCost(timeStart, out int cost, false);
                if (cost > 0)
                    break;

                TimerEx.Delay(50);
            }

            if (AllDevices.Count <= 0)
            {
                CurrentDevice = null;
            }

            return (int)DeviceCheckIndex.Ready;
        }

        public static DeviceBase CurrentDevice;
        /// <summary>
        /// The change thread reaches the window through this field, so it must be set before device
        /// monitoring starts.
        /// </summary>
        public static MainWindow MainWndHandle;
        public static int SelectedDeviceId;

        /// <summary>
        /// Static delegates used as application-wide notifications; listeners attach handlers and
        /// senders invoke them.
        /// </summary>
        public delegate void LanguageChange();
        public static LanguageChange LanguageChanged;

        public delegate void NavigationBtnSelectEvent(PageIndex pageIndex);
        public static NavigationBtnSelectEvent NavigationBtnSelectChanged;

        public delegate void MacroDataChangedEvent();
        public static MacroDataChangedEvent MacroChanged;

        /// <summary>
        /// Result codes of the arrival and removal checks.
        /// </summary>
        public enum DeviceCheckIndex : int
        {
            Fail = 0,
            Ready,
            Exsit
        }

        public delegate void IsSettingCheckStatus(bool status);
        public static IsSettingCheckStatus IsSettingCheck;

        /// <summary>
        /// Finds CurrentDevice in AllDevices by serial number, moves it to index 0 and makes the
        /// first entry current. It returns 0 only when the list is empty. If CurrentDevice is null,
        /// has no serial number or is not found, the first device becomes current. Example: [A, B,
        /// C] with current B gives index 1, and Move(1, 0) yields [B, A, C].
        /// </summary>
        public static int SetCurrentDevice()
        {
            if (AllDevices.Count == 0)
                return 0;

            SelectedDeviceId = 0;
            if (CurrentDevice != null)
            {
                int index = 0;
                foreach (var dev in AllDevices)
                {
                    if (CurrentDevice.SerialNumber != null && CurrentDevice.SerialNumber.Length != 0)
                    {
                        if (CurrentDevice.SerialNumber.CompareTo(dev.SerialNumber) == 0)
                        {
                            SelectedDeviceId = index;
                            break;
                        }
                        index++;
                    }
                }
            }

            // Move keeps the other devices in their relative order and raises a single move
            // notification for bound views.
            if (SelectedDeviceId != 0)
            {
                AllDevices.Move(SelectedDeviceId, 0);
                SelectedDeviceId = 0;
            }

            CurrentDevice = AllDevices[SelectedDeviceId];
            return 1;
        }
    }
}
