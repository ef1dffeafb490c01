/*
 * Edits and records keyboard macros for MainWindow. The page works on a copy of
 * MainWindow.MacroInfos held in _macroInfos and shown in lvMarcoItem, and keeps the events of the
 * selected macro in _keyInformation, shown in lvKeyContent; changing the selection moves events
 * between the two. While the page is loaded, a keyboard hook adds key presses to _keyInformation
 * when recording is on, with delay events between them, and the context menu inserts or deletes
 * events by hand. On unload, the selected macro's edits are stored, each macro is normalised by
 * CheckMacroEvent, and the list is written back to MainWindow and saved on a background thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using BelteTor;
using KeyboardDriver.Windows;
using ToolLibrary;
using LangLibrary;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Threading;
using System.Windows.Media;
using System.Windows.Input;
using System.Text.RegularExpressions;
using Hook_Function;
using System.Linq;
using System.Collections.Specialized;
namespace KeyboardDriver.Pages
{
    /// <summary>
    /// PageMacro.xaml 的交互逻辑
    /// </summary>
    public partial class PageMacro : Page
    {
        MainWindow _mainWnd = null;
        public IntPtr Handle;
        /// <summary>
        /// Handle returned by InstallKeyBoardHook; it is passed to every CallNextHookEx call.
        /// </summary>
        IntPtr _hook;
        /// <summary>
        /// Index in _macroInfos of the macro whose events _keyInformation holds, or -1;
        /// SelectionChanged writes the list back into this macro before it loads the next one.
        /// </summary>
        int _selectIndex = -1;
        ObservableCollection<MacroInfo> _macroInfos = null;
        /// <summary>
        /// One instance for the page's lifetime, bound to lvKeyContent and carrying a
        /// CollectionChanged handler; only its contents are replaced, never the instance.
        /// </summary>
        ObservableCollection<KeyInfo> _keyInformation = null;
        /// <summary>
        /// Set and cleared by btnStartRecord; the hook records only while it is true.
        /// </summary>
        bool _recordFlag = false;
        List<string> _keyItem = null;
        List<KeyInfo> _keyInfors = null;
        /// <summary>
        /// New MacroInfo created when recording starts; it replaces the selected macro when
        /// recording stops.
        /// </summary>
        MacroInfo _macroInfo = null;
        /// <summary>
        /// Limit on counted key-down and key-up events per recording; delay events and system-key
        /// messages do not count toward it.
        /// </summary>
        private const int MAX_MAC_LEN = 70;
        /// <summary>
        /// Previous hook event, compared so that repeats of the same key and direction are dropped.
        /// </summary>
        KeyInfo _lastKeyInfo;
        /// <summary>
        /// True from the start of recording until the first hook event, so that event gets no
        /// leading delay and starts the timer instead.
        /// </summary>
        bool _isFirstIn = false;
        /// <summary>
        /// TimerEx timestamp of the last recorded event, the base for the next measured delay.
        /// </summary>
        long _currentTime;
        /// <summary>
        /// Number of counted events in the current recording, reset when recording starts.
        /// </summary>
        int _currentLen = 0;
        public PageMacro(MainWindow mainWindow)
        {
            InitializeComponent();
            _mainWnd = mainWindow;
            // The hook is installed on Loaded and removed on Unloaded, so it is active only while
            // the page is shown.
            Loaded += PageMacro_Loaded;
            Unloaded += PageMacro_Unloaded;
            InitWnd();
        }

        private void PageMacro_Unloaded(object sender, RoutedEventArgs e)
        {
            // ExitPage runs before the hook is removed; it stores the selected macro's edits and
            // starts the background save.
            ExitPage();
            HookClass.UninstallHook();
        }

        private void PageMacro_Loaded(object sender, RoutedEventArgs e)
        {
            // Read on Loaded because WindowInteropHelper.Handle is zero until the window's native
            // handle exists.
            WindowInteropHelper help = new WindowInteropHelper(_mainWnd);
            Handle = help.Handle;
            _hook = HookClass.InstallKeyBoardHook((IntPtr)this.Handle, new HookClass.HookProc(KeyBoardHookProc));
        }

        public void InitWnd()
        {
            // Recorded delay is the starting delay mode.
            cbxRecordDelay.IsChecked = true;
            _macroInfos = new ObservableCollection<MacroInfo>();
            _keyInformation = new ObservableCollection<KeyInfo>();
            _keyInfors = new List<KeyInfo>();
            _currentTime = 0;
            _keyItem = new List<string>();
            // With no stored macros there is nothing to record into, so recording stays disabled
            // until btnAdd creates one.
            if (_mainWnd.MacroInfos.Count==0)
            {
                btnStartRecord.IsEnabled = false;
            }
            if (_mainWnd.MacroInfos.Count!=0)
            {
                // The page edits its own list; MainWindow.MacroInfos is replaced only when the
                // page saves.
                _macroInfos = new ObservableCollection<MacroInfo>(_mainWnd.MacroInfos);
            }
            _lastKeyInfo = new KeyInfo();
            SetDeviceMacroInformation();
            InitControl();
        }
        public void InitControl()
        {
            btnStartRecord.Content = LangLibrary.Language.GetText(LangKey.StartRecord);
            lbRecordDelay.Text = LangLibrary.Language.GetText(LangKey.RecordDelay);
            lbFixedDelay.Text = LangLibrary.Language.GetText(LangKey.FixDelay);
            lbDelay.Content = LangLibrary.Language.GetText(LangKey.Delay);
            lbms.Content = LangLibrary.Language.GetText(LangKey.MS);
            // Default fixed delay; tbkDelay_PreviewTextInput then limits typed input to 1 through
            // 99999.
            tbkDelay.Text = "10";
            btnAdd.Content = LangLibrary.Language.GetText(LangKey.NewMacro);
            btnDelete.Content = LangLibrary.Language.GetText(LangKey.Delete);
            ((MenuItem)cmItem.Items[0]).Header = LangLibrary.Language.GetText(LangKey.InsertKbdKey);
            ((MenuItem)cmItem.Items[1]).Header = LangLibrary.Language.GetText(LangKey.InsertDelay);
            ((MenuItem)cmItem.Items[2]).Header = LangLibrary.Language.GetText(LangKey.Delete);
        }

        private void ExitPage()
        {
            // Stores the list being edited back into the selected macro, skipping an index that no
            // longer fits after a deletion.
            if (_keyInformation != null&&_selectIndex!=-1&&_selectIndex<_macroInfos.Count)
            {
                _macroInfos[_selectIndex].KeyInfors = _keyInformation.ToList<KeyInfo>();
            }
            // Every macro is normalised before saving: adjacent delays are merged and adjacent
            // keys are separated.
            foreach (MacroInfo macro in _macroInfos)
                CheckMacroEvent(ref macro.KeyInfors);
            // The save runs on a new thread, so unloading does not wait for SaveMacros; that
            // thread reads _macroInfos after this method returns.
            new Thread(SaveAllMacros).Start();
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            string name = string.Empty;
            MacroNameWnd macroNameWnd = new MacroNameWnd(name);
            if ((bool)macroNameWnd.ShowDialog())
            {
                name = macroNameWnd.MacroText;
                // Empty names and names already in the list are dropped without a message.
                if (name != null && name != string.Empty && !CheckMacroName(name))
                {
                    MacroInfo macroInfo = new MacroInfo();
                    macroInfo.Name = name;
                    // The ID is the new entry's position at the end of the list, for example 3
                    // when three macros already exist.
                    macroInfo.ID = _macroInfos.Count;
                    _macroInfos.Add(macroInfo);
                    // Selecting the new entry runs lvMarcoItem_SelectionChanged, which stores the
                    // previous macro's events and loads this one's.
                    lvMarcoItem.SelectedIndex = _macroInfos.Count - 1;
                    btnStartRecord.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// 检查宏是否已经存在
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool CheckMacroName(string name)
        {
            // Returns true when the name is already taken; string == compares exactly, so case
            // matters.
            bool flag = false;
            foreach (MacroInfo item in _macroInfos)
            {
                if (item.Name == name)
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }
        //检查单个快捷键配置完后，再重新检查一次所有快捷键配置
        public void CheckAllMacros()
        {
            // Macros without events are collected first and removed afterwards, because removing
            // inside the index loop would skip the following entry.
            ObservableCollection<MacroInfo> removeList = new ObservableCollection<MacroInfo>();
            for (int i = 0; i < _macroInfos.Count; i++)
            {
                if (_macroInfos[i].KeyInfors==null || _macroInfos[i].KeyInfors.Count==0)
                {
                    removeList.Add(_macroInfos[i]);
                }
                else
                {
                    CheckMacroEvent(ref _macroInfos[i].KeyInfors);
                }
            }
            for (int i = 0; i < removeList.Count; i++)
            {
                _macroInfos.Remove(removeList[i]);
            }
            // In both branches the cleaned list replaces MainWindow.MacroInfos, is saved, and
            // MacroChanged is raised for listeners.
            if (_mainWnd.MacroInfos.Count!=_macroInfos.Count)
            {
                _mainWnd.MacroInfos = new List<MacroInfo>(_macroInfos);
                _mainWnd.SaveMacros();
                if (Global.MacroChanged!=null)
                {
                    Global.MacroChanged();
                    
                }
               
            }
            else
            {
                CompareMacro(_mainWnd.MacroInfos, new List<MacroInfo>(_macroInfos));
                _mainWnd.MacroInfos = new List<MacroInfo>(_macroInfos);
                _mainWnd.SaveMacros();
                if (Global.MacroChanged != null)
                {
                    Global.MacroChanged();

                }
            }
        }
        public void SaveAllMacros()
        {
            // MainWindow gets a new list that holds the same MacroInfo objects; SaveMacros then
            // stores it and MacroChanged notifies listeners.
            _mainWnd.MacroInfos = new List<MacroInfo>(_macroInfos);
            _mainWnd.SaveMacros();
            if (Global.MacroChanged != null)
            {
                Global.MacroChanged();

            }
        }
        /// <summary>
        /// Returns true when each source macro has an equally named destination macro with an equal
        /// event sequence, and the number of name matches equals the source count. For example,
        /// source {A, B} and destination {A, B} with identical events give two matches and true; if
        /// the destination lacks B, one match against a count of two gives false.
        /// </summary>
        public bool CompareMacro(List<MacroInfo> sourceMacro,List<MacroInfo> destMacro)
        {
            bool flag = true;
            int i = 0;
            foreach (MacroInfo macro1 in sourceMacro)
            {
                foreach (MacroInfo item in destMacro)
                {
                    if (macro1.Name==item.Name)
                    {
                        i++;
                        // SequenceEqual compares using KeyInfo equality; a mismatch leaves the
                        // inner loop, and the result stays false whatever the other macros hold.
                        if (!macro1.KeyInfors.SequenceEqual(item.KeyInfors))
                        {
                            flag = false;
                            break;
                        }
                    }
                }
            }
            if (flag)
            {
                flag = sourceMacro.Count == i;
            }
            return flag;
        }
        public void DeleteMacroFromList()
        {

        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            int index=lvMarcoItem.SelectedIndex;
            if (index==-1||index>=_macroInfos.Count)
            {
                return;
            }
            // The deleted macro's events are not kept: SelectionChanged would store them in the next one.
            _selectIndex = -1;
            _macroInfos.RemoveAt(index);
            // Items.Count is read after the removal, since the ListView shows _macroInfos.
            if (lvMarcoItem.Items.Count > 0)
            {
                // Deleting the first macro leaves nothing selected and empties the event view
                // instead of moving to the new first entry.
                if (index == 0)
                {
                    lvMarcoItem.SelectedIndex = -1;
                    _keyInformation.Clear();
                }
                else
                {
                    // Selecting the previous macro loads its events through SelectionChanged;
                    // because _selectIndex is -1, nothing is written back first.
                    lvMarcoItem.SelectedIndex = index - 1;
                }
            }
            else
            {
                _keyInformation.Clear();
            }
        }
        #region 按键映射事件
        /// <summary>
        /// Keyboard hook callback. A negative nCode, recording being off, or a full recording each
        /// pass the message on untouched, and every path ends in CallNextHookEx, so keys still
        /// reach other programs.
        /// </summary>
        public int KeyBoardHookProc(int nCode, int wParam, IntPtr lparam)
        {
            if (nCode<0)
            {
                return HookClass.CallNextHookEx(_hook, nCode, wParam, lparam);
            }
            if (_recordFlag==false)
            {
                return HookClass.CallNextHookEx(_hook, nCode, wParam, lparam);
            }
            if (_currentLen>=MAX_MAC_LEN)
            {
                return HookClass.CallNextHookEx(_hook, nCode, wParam, lparam);
            }
           
            // lparam points to the hook's KBDLLHOOKSTRUCT, which is copied here to read the
            // virtual key and flags.
            HookClass.KBDLLHOOKSTRUCT st = (HookClass.KBDLLHOOKSTRUCT)Marshal.PtrToStructure(lparam, typeof(HookClass.KBDLLHOOKSTRUCT));
            KeyInfo keyInfo = new KeyInfo();
            // Added only when a new event is recorded and it is not the first one.
            KeyInfo keyDelayInfo = new KeyInfo();
            switch (wParam)
            {
                case HookClass.WM_KEYDOWN:
                    // Key-down is recorded with Flag 1 and key-up with Flag 0.
                    keyInfo.KeyId = st.vkCode;
                    keyInfo.Type = MacroEventType.Key;
                    keyInfo.Flag = 1;
                    // Virtual key 13 with flags 1 on key-down, or flags 129 on key-up, is stored
                    // under key id 0xfd instead of 13.
                    if (st.flags == 1&&st.vkCode==13)
                    {
                        keyInfo.KeyId = 0xfd;
                    }
                    // Only WM_KEYDOWN and WM_KEYUP count toward MAX_MAC_LEN; system-key messages
                    // are recorded but not counted.
                    _currentLen++;
                    break;
                case HookClass.WM_SYSKEYDOWN:
                    keyInfo.KeyId = st.vkCode;
                    keyInfo.Type = MacroEventType.Key;
                    keyInfo.Flag = 1;
                    break;
                case HookClass.WM_KEYUP:
                    keyInfo.KeyId = st.vkCode;
                    keyInfo.Type = MacroEventType.Key;
                    keyInfo.Flag = 0;
                    if (st.flags == 129 && st.vkCode == 13)
                    {
                        keyInfo.KeyId = 0xfd;
                    }
                    _currentLen++;
                    break;
                case HookClass.WM_SYSKEYUP:
                    keyInfo.KeyId = st.vkCode;
                    keyInfo.Type = MacroEventType.Key;
                    keyInfo.Flag = 0;
                    break;
                default:
                    break;
            }
            // A held key repeats its key-down message with the same id and flag, so the repeats
            // are skipped. For example, holding A gives down, down, down, then up, but only one
            // down and one up are recorded.
            if (keyInfo.KeyId!=_lastKeyInfo.KeyId||keyInfo.Flag!=_lastKeyInfo.Flag)
            {
                // Each recorded event except the first gets a delay event placed before it.
                if (_isFirstIn==false)
                {
                    // Fixed mode uses the number in tbkDelay for every gap; recorded mode measures
                    // the time since the previous recorded event and then restarts the timer.
                    if (cbxFixedDelay.IsChecked.Value)
                    {
                        // An emptied delay box counts as no delay.
                        int.TryParse(tbkDelay.Text, out keyDelayInfo.Delay);
                        keyDelayInfo.Type = MacroEventType.Delay;
                        keyDelayInfo.GetInforString();
                        _keyInformation.Add(keyDelayInfo);
                    }
                    else
                    {
                        int subTime;
                        TimerEx.GetTimeCost(_currentTime, out subTime);
                        keyDelayInfo.Delay = subTime;
                        keyDelayInfo.Type = MacroEventType.Delay;
                        keyDelayInfo.GetInforString();
                        _keyInformation.Add(keyDelayInfo);
                        TimerEx.GetCurrentTime(out _currentTime);
                    }
                }
                else
                {
                    // For the first event no delay is added; only the timer starts.
                    TimerEx.GetCurrentTime(out _currentTime);
                }
                keyInfo.GetInforString();
                _keyInformation.Add(keyInfo);
            }
            // Cleared on every call that gets past the early exits, including a call that records
            // nothing.
            _isFirstIn = false;
            // Updated even when the event was skipped, so the next comparison is against the
            // latest message.
            _lastKeyInfo=keyInfo;
            return HookClass.CallNextHookEx(_hook, nCode, wParam, lparam);
        }
        private void btnStartRecord_Click(object sender, RoutedEventArgs e)
        {
            // A single button toggles between starting and stopping.
            _recordFlag = !_recordFlag;
            if (_recordFlag)
            {
                btnStartRecord.Content = LangLibrary.Language.GetText(LangKey.StopRecord);
                btnStartRecord.Focusable = false;
                // Delay mode and delay value are locked while recording, so one recording uses one
                // mode.
                lbDelay.Foreground = lbRecordDelay.Foreground = lbFixedDelay.Foreground = tbkDelay.Background = lbms.Foreground = new SolidColorBrush(Color.FromArgb(0xFF, 0xBB, 0xBB, 0xBB));
                tbkDelay.IsEnabled = false;
                cbxRecordDelay.IsEnabled = false;
                cbxFixedDelay.IsEnabled = false;
                _isFirstIn = true;
                // _keyInformation is not cleared here, so recorded events are appended after
                // whatever the list already shows.
                _macroInfo = new MacroInfo();
                _currentLen = 0;
            }
            else
            {
                btnStartRecord.Content = LangLibrary.Language.GetText(LangKey.StartRecord);
                lbRecordDelay.Foreground = lbFixedDelay.Foreground = lbDelay.Foreground = tbkDelay.Background = lbms.Foreground = new SolidColorBrush(Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF));
                tbkDelay.IsEnabled = true;
                cbxRecordDelay.IsEnabled = true;
                cbxFixedDelay.IsEnabled = true;
                // Nothing is stored when the list is empty or no macro is selected.
                if  (_keyInformation.Count > 0 && _selectIndex != -1)
                {
                    KeyInfo firstKeyInfo = new KeyInfo();
                    // A closing zero delay is appended after the last event.
                    firstKeyInfo.Delay = 0;
                    firstKeyInfo.Type = MacroEventType.Delay;
                    firstKeyInfo.GetInforString();
                    _keyInformation.Add(firstKeyInfo);
                    // The macro gets a snapshot of the list, so later edits to _keyInformation
                    // reach it only when SelectionChanged writes them back.
                    _macroInfo.KeyInfors = new List<KeyInfo>(_keyInformation);
                    // Replacing the selected macro clears the selection, so its index is kept first.
                    int index = _selectIndex;
                    _macroInfo.Name = _macroInfos[index].Name;
                    _macroInfos[index] = _macroInfo;
                    // Reselecting loads the stored events back into _keyInformation.
                    lvMarcoItem.SelectedIndex = index;
                }
            }
        }
        #endregion
        /// <summary>
        /// The two delay checkboxes work as a pair: checking one unchecks the other, and unchecking
        /// one checks the other, so one of them is on after each change.
        /// </summary>
        private void cbxRecordDelay_Checked(object sender, RoutedEventArgs e)
        {
            cbxFixedDelay.IsChecked = false;
            // Recorded mode ignores the fixed value, so its input is greyed out and disabled.
            lbDelay.Foreground = tbkDelay.Background = lbms.Foreground = new SolidColorBrush(Color.FromArgb(0xFF, 0xBB, 0xBB, 0xBB));
            tbkDelay.IsEnabled = false;
        }

        private void cbxFixedDelay_Checked(object sender, RoutedEventArgs e)
        {
            cbxRecordDelay.IsChecked = false;
            lbDelay.Foreground = tbkDelay.Background = lbms.Foreground = new SolidColorBrush(Colors.White);
            tbkDelay.IsEnabled = true;
        }

        private void cbxRecordDelay_Unchecked(object sender, RoutedEventArgs e)
        {
            cbxFixedDelay.IsChecked = true;
        }

        private void cbxFixedDelay_Unchecked(object sender, RoutedEventArgs e)
        {
            cbxRecordDelay.IsChecked = true;
        }
        //设置按键映射列表显示
        /// <summary>
        /// 设置设备功能映射列表的显示
        /// </summary>
        public void SetDeviceMacroInformation()
        {
            // Both ItemsSource values point to collections that are never reassigned after this
            // point.
            lvMarcoItem.ItemsSource = _macroInfos;
            lvKeyContent.ItemsSource = _keyInformation;
            _keyInformation.CollectionChanged += _keyInformation_CollectionChanged;
        }

        /// <summary>
        /// 这里用于添加自动刷新到最后一项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _keyInformation_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // After any change the last event is selected and scrolled into view; with an empty
            // list the index is -1, which clears the selection. As a result, the selection also
            // moves to the end after a context-menu insert.
            int index = _keyInformation.Count - 1;
            lvKeyContent.SelectedIndex = index;
            if (index>=0)
            {
                KeyInfo keyInfo = _keyInformation[index];
                lvKeyContent.ScrollIntoView(keyInfo);
            }
        }
        #region 按键映射发生改变
        private void lvMarcoItem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int cIndex = lvMarcoItem.SelectedIndex;
            // Writes the displayed events into the previously selected macro as a new list, before
            // _selectIndex moves on.
            if (_selectIndex!=-1&&_selectIndex<lvMarcoItem.Items.Count)
            {
                ObservableCollection<KeyInfo> keys = new ObservableCollection<KeyInfo>();
                CopyKeyInfo(_keyInformation, ref keys);
                _macroInfos[_selectIndex].KeyInfors = keys.ToList();
            }
            _selectIndex = cIndex;
            if (cIndex!=-1&&cIndex<_macroInfos.Count)
            {
                ObservableCollection<KeyInfo> keys = new ObservableCollection<KeyInfo>(_macroInfos[cIndex].KeyInfors);
                // Contents are copied into the existing _keyInformation instead of assigning a new
                // collection, so the lvKeyContent binding and the CollectionChanged handler keep
                // working.
                CopyKeyInfo(keys, ref _keyInformation);
            }
            // If recording has started but no key has been hooked yet, the list is emptied and the
            // record button is enabled.
            if (_isFirstIn)
            {
                _keyInformation.Clear();
                btnStartRecord.IsEnabled = true;
            }
        }
        #endregion

        /// <summary>
        /// Clears dest and adds the source items one at a time; the KeyInfo objects are shared, not
        /// cloned, and each Add raises dest's CollectionChanged.
        /// </summary>
        public void CopyKeyInfo(ObservableCollection<KeyInfo> source,ref ObservableCollection<KeyInfo> dest)
        {
            dest.Clear();
            foreach (KeyInfo item in source)
            {
                dest.Add(item);
            }
        }
        
        private void tbkDelay_PreviewKeyUp(object sender, KeyEventArgs e)
        {
        }

        #region 输入值控制
        private void tbkDelay_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The text as it would look with the typed characters appended must be 1 to 5 digits
            // with no leading zero, that is 1 to 99999; otherwise the input is rejected. For
            // example, typing 0 into an empty box fails, while typing 5 after 1234 gives 12345 and
            // passes.
            bool flag = Regex.IsMatch((sender as TextBox).Text + e.Text, "^[1-9]\\d{0,4}$");
            //不匹配
            if (flag == false)
            {
                e.Handled = true;
            }
        }
        #endregion

        
        #region 拖动窗口
        private void StackPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }
        #endregion
        #region 右键增加按键
        //添加按键事件
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Each menu item's Tag holds 0 for insert key, 1 for insert delay or 2 for delete.
            int index = int.Parse((sender as MenuItem).Tag.ToString());
            switch (index)
            {
                case 0:
                    AddMacroEventWnd wndKey= new AddMacroEventWnd(0);
                    // Inserts only when the dialog is confirmed with a nonzero KeyId.
                    if ((bool)wndKey.ShowDialog()&&wndKey.KeyId!=0)
                    {
                        AddKeyEvent(wndKey.KeyCode);
                    }
                    break;
                case 1:
                    AddMacroEventWnd wndDelay = new AddMacroEventWnd(1);
                    // A zero delay from the dialog inserts nothing.
                    if ((bool)wndDelay.ShowDialog()&&wndDelay.Delay!=0)
                    {
                        AddDelayEvent(wndDelay.Delay);
                    }
                    break;
                case 2:
                    DeleteEvent();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 添加按键
        /// </summary>
        /// <param name="keyid"></param>
        private void AddKeyEvent(int keyid)
        {
            // Inserts after the selected event, or at the start when nothing is selected, since
            // SelectedIndex -1 gives 0.
            int index = lvKeyContent.SelectedIndex + 1;
            KeyInfo keyInfo = new KeyInfo();
            KeyInfo keyInfoUp = new KeyInfo();
            KeyInfo delayEvent = new KeyInfo();
            keyInfo.KeyId = keyInfoUp.KeyId = keyid;
            keyInfo.Flag = 1;
            keyInfoUp.Flag = 0;
            keyInfo.Delay = keyInfoUp.Delay = 0;
            keyInfo.Type = keyInfoUp.Type = MacroEventType.Key;
            delayEvent.Delay = 0;
            delayEvent.Type = MacroEventType.Delay;
            keyInfo.GetInforString();
            keyInfoUp.GetInforString();
            delayEvent.GetInforString();
            // Inserts key-down, zero delay, key-up and a second zero delay. For example, with
            // event 2 selected they land at 3, 4, 5 and 6. The index is read once, so the
            // selection jumps caused by CollectionChanged do not shift the later inserts, and the
            // last delay is a clone so the list never holds the same object twice.
            _keyInformation.Insert(index, keyInfo);
            _keyInformation.Insert(index+1, delayEvent);
            _keyInformation.Insert(index+2, keyInfoUp);
            _keyInformation.Insert(index+3, (KeyInfo)delayEvent.Clone());
        }
        /// <summary>
        /// 添加延时
        /// </summary>
        /// <param name="delay"></param>
        private void AddDelayEvent(int delay)
        {
            // Same position rule as AddKeyEvent: after the selected event, or first when nothing
            // is selected.
            int index = lvKeyContent.SelectedIndex + 1;
            KeyInfo keyInfo = new KeyInfo();
            keyInfo.Delay = delay;
            keyInfo.Type = MacroEventType.Delay;
            keyInfo.GetInforString();
            _keyInformation.Insert(index, keyInfo);
        }

        /// <summary>
        /// 删除事件
        /// </summary>
        private void DeleteEvent()
        {
            int index = lvKeyContent.SelectedIndex;
            // With no selection nothing is removed.
            if (index < 0)
            {
                return;
            }
            _keyInformation.RemoveAt(index);
        }
        #endregion
        //检查当前录制宏情况,
        public void CheckMacroEvent(ref List<KeyInfo> keyInfos)
        {
            // Normalises an event list in place: runs of delays are summed into one, and a zero
            // delay is put between two adjacent key events. For example, [A down, A up, 5, 10]
            // becomes [A down, 0, A up, 15].
            for (int i = 0; i < keyInfos.Count; i++)
            {
                //检查两个延时后，加延时合并
                if (i + 1 < keyInfos.Count)
                {
                    if (keyInfos[i].Type==MacroEventType.Delay && keyInfos[i+1].Type==MacroEventType.Delay)
                    {
                        // The first delay object is changed in place, so any other list holding
                        // that object sees the new sum.
                        keyInfos[i].Delay = keyInfos[i].Delay + keyInfos[i + 1].Delay;
                        keyInfos[i].GetInforString();
                        keyInfos.RemoveAt(i + 1);
                        // i-- followed by continue keeps i on the merged delay, so a third delay
                        // in a row is merged as well.
                        i--;
                        continue;
                    }
                    //检查两个按键指令之间加入延时
                    if (keyInfos[i].Type==MacroEventType.Key&& keyInfos[i + 1].Type == MacroEventType.Key)
                    {
                        KeyInfo keyInfo = new KeyInfo();
                        keyInfo.Type = MacroEventType.Delay;
                        keyInfo.Delay = 0;
                        keyInfo.GetInforString();
                        // The inserted delay is visited next against a key event, so no further
                        // change follows from it.
                        keyInfos.Insert(i + 1, keyInfo);
                    }
                }
            }
        }
    }
}
