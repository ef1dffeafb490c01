/*
 * Defines the abstract device base class that other device classes extend, and the static logic
 * that finds and tracks the devices and dongles that are plugged in. SetDllPath fills
 * ProductDllPaths. ScanDevice then loads each assembly by reflection, sorts the DeviceBase
 * subclasses it finds into wired and wireless type lists, and has UsbHidDeviceBase and each dongle
 * create the live instances. DeviceArrival and DeviceRemove match a VID/PID against those same
 * type lists to add or drop entries. Setting sel_profile_id runs ProfileSelectedChangedFunc, which
 * writes Ini, switches the hardware profile and then raises ProfileSelectedChanged.
 * ObscProfileBackup mirrors ObscProfiles by index as deep clones, which are also saved to numbered
 * profile files.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Media.Imaging;
using LangLibrary;
using ToolLibrary;
using KeyboardDriver;
using UsbHidDevice;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;
using System.CodeDom.Compiler;

namespace BelteTor
{
    /// <summary>
    /// 設備基類，所有設備類都需要繼承此類
    /// </summary>
    [Serializable]
    public abstract class DeviceBase : NotificationBase
    {
        #region 性质
        /// <summary>
        /// Shared by every device instance; CheckTextFunction matches each Text button's Data[0]
        /// against TextBase.ID here and increments Binding on a hit.
        /// </summary>
        public static ObservableCollection<TextBase> ObscTexts = new ObservableCollection<TextBase>();
        /// <summary>
        /// Read by ScanDevice, which loads one assembly per entry; SetDllPath replaces the whole
        /// list with a copy.
        /// </summary>
        private static List<String> s_productDllPaths = new List<String>();     //設備類庫對應的文件路徑
        private ushort _vid;                                                    //Device的VID值
        private ushort _pid;                                                    //Device的PID值
        /// <summary>
        /// Starts as an empty string rather than null, so the SerialNumber.CompareTo calls in
        /// DeviceArrival have an object to run on unless something assigns null.
        /// </summary>
        private String _serialNumber = "";                                      //Device的SerialNumber;

        private String _devicePath;                                             //设备路径
        /// <summary>
        /// Filled in the three-argument constructor as a new list copied from the HID object's
        /// Paths, so later changes to either list do not affect the other.
        /// </summary>
        private List<String> _devicePaths;                                      //设备路径集合(UsbHidDeviceBase*x)
        private List<String> _physicalNames;                                    //设备路径集合(UsbHidDeviceBase*x)
        private bool _isFnButtonPressed;
        private bool _isNewPlug;
        private BitmapImage _productImage;                                      //产品图片
        private String _productName;                                            //产品名称
        private String _productInfo;                                           //产品简介
        private String _productLink = "https://www.vendor.example/";            //专属连结
        private Int32 _fwVersion;                                               //设备的固件版本号
        private DeviceType _deviceType;

        private FirmwareType _fwType;                                           //固件类型 SPE, 等等
        private IniOperator _ini;                                               //Ini操作器

        /// <summary>
        /// Used by SetProfileActive to read and write the active hardware profile, and by
        /// CloseDevice to close the handle.
        /// </summary>
        private UsbHidDeviceBase _hidDevice;

        // 图片
        bool _isActive = true;                                      //此设备是否还有效
        private int _picWidthFront;
        private int _picHeightFront;
        private int _picWidthSide;
        private int _picHeightSide;
        //设备是否支援support led
        private bool _isSupportNotification;                                      //是否support led（true/false）
        //設備是否支援響應時間
        private bool _isSupportResponseTime;                                      //是否支援響應時間（true/false）

        // 資料夾路徑
        public string dataDirectory;                                            //允许写入的文件夹位置
        public string profileDirectory;                                         //profiles位置
        public string macroDirectory;                                           //macros位置
        public string configFilePath;                                           //配置文件位置

        /// <summary>
        /// Raises a change notification through SetValue when assigned, unlike most plain
        /// properties here.
        /// </summary>
        private KeyButtonParamBase _currentButton;
        /// <summary>
        /// Keeps the backup profile that SetFunctionDefault overwrote, so SetFunctionBackup can put
        /// it back; null means nothing to restore.
        /// </summary>
        protected ProfileBase _profileTemp;                                     //恢復用的暫存Profile
        public byte sel_fn_layer;
        /// <summary>
        /// Set by the sel_profile_id setter only while _isProactive is true when the change
        /// happens.
        /// </summary>
        protected int _proactiveSelProfileId;
        /// <summary>
        /// Index into ObscProfiles, not a profile ID; it starts at 0 and a negative value makes
        /// CurrentProfile return null.
        /// </summary>
        protected int _sel_profile_id;
        private ProfileBase _profileDefault;
        /// <summary>
        /// Same collection the ObscProfiles property exposes; assigning this field directly skips
        /// the ObscProfiles change notification.
        /// </summary>
        public ObservableCollection<ProfileBase> _obscProfiles = new ObservableCollection<ProfileBase>();
        private ObservableCollection<ProfileInfomation> _obscProfileInfo = new ObservableCollection<ProfileInfomation>();
        /// <summary>
        /// DeviceArrival keeps a HyOHIDDevice whose flag is false in the device list, whatever its
        /// serial number.
        /// </summary>
        public bool IsSupportDriverFunc = true;
        public bool IsFirstInSupportDriver = true;
        #endregion
        #region 介面

        #region 硬體相關
        public abstract void SetDeviceMode(DeviceMode mode);
        public abstract void GetDeviceMode(ref byte mode);
        public abstract bool GetHardWare();                                     //把板子資料寫入此類
        public abstract bool CopyHardWare(DeviceBase device);                   //把device硬體資訊拷貝到自身
        public abstract bool SetKeyButtonFunction(KeyButtonParamBase Param, bool saveImmediately = false);

        #endregion

        #region profile 相關
        /// <summary>
        /// Layer selects the key table: CheckTextFunction passes 0 for normal buttons and 1 for Fn
        /// buttons.
        /// </summary>
        public abstract bool SetKeyButtonFunction(KeyButtonParamBase Param, ProfileBase profile, byte layer, bool saveImmediately = false);
        public abstract bool GetProfiles();                                     //把板子資料寫入此類
        public abstract bool CopyProfiles(DeviceBase device);                   //把device的Profile拷貝到自身
        public abstract bool SaveProfiles();                                    //把自身Profile存档
        public abstract bool ResetProfile(byte profileId);
        public abstract bool NoticeResetProfile(byte profileId);                //Profile1重置后,会使所有profile驱动参数重置
        public abstract bool IsUnstorability(KeyButtonUnit Param, ProfileBase profile);
        #endregion

        #region macro 相關

        #endregion
        #endregion
        #region Property
        public ushort Vid { get { return _vid; } set { _vid = value; } }           //设备的VID值
        public ushort Pid { get { return _pid; } set { _pid = value; } }           //设备的PID值
        //设备路径
        public string DevicePath { get { return _devicePath; } set { _devicePath = value; } }   //设备路径
        public List<String> DevicePaths { get { return _devicePaths; } set { _devicePaths = value; } }//设备路径集合(UsbHidDeviceBase*x)
        public List<String> PhysicalNames { get { return _physicalNames; } set { _physicalNames = value; } }//设备路径集合(UsbHidDeviceBase*x)
        public bool IsFnButtonPressed { get { return _isFnButtonPressed; } set { _isFnButtonPressed = value; } }
        public bool IsNewPlug { get { return _isNewPlug; } set { _isNewPlug = value; } }
        public BitmapImage ProductImage                                         //产品图片
        {
            get { return _productImage; }
            set { _productImage = value; }
        }
        public virtual string ProductName                                       //产品名称
        {
            get { return _productName; }
            set { _productName = value; }
        }
        /// <summary>
        /// Falls back to ProductName, so it differs only when a subclass overrides it.
        /// </summary>
        public virtual string FwProductName                                       //产品名称
        {
            //子类继承时重载即可
            get { return ProductName; }
        }

        public virtual string FwUpdateTool                                       //FwUpdateTool的名称
        {
            // Returns a fixed executable file name; a subclass overrides it to use a different
            // updater.
            get { return "LANBERIO_Device_FirmwareUpdater.exe"; }
        }
        public String ProductInfo                                              //产品简介
        {
            get { return _productInfo; }
            set { _productInfo = value; }
        }
        public Int32 FwVersion                                                  //设备的固件版本号
        {
            get { return _fwVersion; }
            set { _fwVersion = value; }
        }
        /// <summary>
        /// Getter-only auto-property with no initializer, so it reads 0 unless a subclass overrides
        /// it.
        /// </summary>
        public virtual Int32 SwVersion { get; }                                  //设备的软件版本号
        public String SerialNumber { get { return _serialNumber; } set { _serialNumber = value; } } //Device的SerialNumber;

        public DeviceType DevType                                               //设备类型
        {
            get { return _deviceType; }
            set { _deviceType = value; }
        }

        #region generic device class
        public FirmwareType FwType                                               //固件类型 SPE, 等等
        {
            get { return _fwType; }
            set { _fwType = value; }
        }

        public IniOperator Ini                                                   //Ini操作器
        {
            get { return _ini; }
            set { _ini = value; }
        }

        public UsbHidDeviceBase HidDevice                                        //此设备的HidDevice类型
        {
            get { return _hidDevice; }
            set { _hidDevice = value; }
        }
        #endregion

        public int PicWidthFront
        {
            get { return _picWidthFront; }
            set { _picWidthFront = value; }
        }

        public int PicHeightFront
        {
            get { return _picHeightFront; }
            set { _picHeightFront = value; }
        }

        public int PicWidthSide
        {
            get { return _picWidthSide; }
            set { _picWidthSide = value; }
        }

        public int PicHeightSide
        {
            get { return _picHeightSide; }
            set { _picHeightSide = value; }
        }

        //是否是支援LED灯类型
        public bool IsSupportLed                                                 //是否support led（true/false）
        {
            get
            {
                // A Bluetooth device that also implements ILed reports false here, while
                // IsLedDevice still reports true for it.
                return this is ILed && !(this is IBluetooth);
            }
            
        }
        //是否是支援LED灯类型
        public bool IsLedDevice
        {
            get
            {
                return this is ILed;
            }
        }
        //設備是否是無線設備
        public bool IsWirelessDevice
        {
            get
            {
                return this is IWireless;
            }
        }
        public bool IsBtDevice
        {
            get { return this is IBluetooth; }
            
        }
        //設備是否有電池
        public bool HasBattery
        {
            get { return this is IBattery; }
        }
        public virtual bool IsSupprotLongDistanceMode { get; set; }//是否支援長距離玩，子類不需要求的話設定此false



        /// <summary>
        /// 是否支援LED Switch
        /// </summary>
        public bool IsSupportNotification                                        //是否support led（true/false）
        {
            get { return _isSupportNotification; }
            set { _isSupportNotification = value; }
        }
        public virtual bool IsEnableReportRateEdit
        {
            get { return true; }
        }
        /// <summary>
        /// 是否支援反應時間
        /// </summary>
        public virtual bool IsSupportResponseTime                                 //是否支援響應時間（true/false）
        {
            get
            { return _isSupportResponseTime; }
            set { _isSupportResponseTime = value; }
        }
        public virtual bool IsJxFirmware => true;//是否为Jx固件

        public string ProductLink { get { return _productLink; } }//產品連結
        /// <summary>
        /// 是否支援LCD開關
        /// </summary>
        public virtual bool IsSupportLcdOpenSwitch { get { return false; }  }

        public bool IsActive { get { return _isActive; } set { _isActive = value; } }
        /// <summary>
        /// Null by default. CheckTextFunction indexes this array by button position when a Text
        /// binding has no matching text, so a subclass whose profiles hold Text buttons needs an
        /// entry for every button position.
        /// </summary>
        public virtual ProfileKeyButtonParam[] KeyButtonDefaultProfiles { get { return null; } }
        public virtual ProfileKeyButtonParam[] FnKeyButtonDefaultProfiles { get { return null; } }
        /// <summary>
        /// 設備類庫對應的文件路徑
        /// </summary>
        public static List<String> ProductDllPaths { get { return s_productDllPaths; } set { s_productDllPaths = value; } }

        //以下是刚出的键盘加入的属性
        public ObservableCollection<KeyButtonParamBase> ObscKeyButtons = new ObservableCollection<KeyButtonParamBase>();
        public ObservableCollection<KeyButtonParamBase> ObscFnKeyButtons = new ObservableCollection<KeyButtonParamBase>();
        public List<LabelParamBase> ListLabelParams = new List<LabelParamBase>();
        public List<LabelParamBase> ListFnLabelParams = new List<LabelParamBase>();

        public KeyButtonParamBase CurrentButton
        {
            get
            {
                return _currentButton;
            }
            set
            {
                SetValue(ref _currentButton, value);
            }
        }
        /// <summary>
        /// The base value of 6 holds until a subclass overrides it.
        /// </summary>
        public virtual uint MAX_MEMORY_PROFILE { get { return 6; } }             //固件最大memory Profile数量
        /// <summary>
        /// 当前选择的profile,从1开始编号
        /// </summary>
        public virtual byte sel_profile
        {
            // Gives the 1-based profile ID of CurrentProfile and falls back to 1 when there is no
            // current profile or its ProfileId is 0.
            get { return (CurrentProfile!=null && CurrentProfile.ProfileId > 0) ? CurrentProfile.ProfileId:(byte)1; }
        }
        private bool _isProactive = true;
        /// <summary>
        /// Setting the same value returns at once with no notification. A non-negative value is
        /// stored first, so sel_profile already reflects the new selection when
        /// ProfileSelectedChangedFunc runs. For example, going from index 0 to 2 calls
        /// ProfileSelectedChangedFunc(ObscProfiles[2].ProfileId or 1, 2, 0). A negative value is
        /// stored without notifying or calling anything.
        /// </summary>
        public virtual int sel_profile_id                                        //当前选择的profile ID，在Profile集合中的序列号
        {
            get
            {
                return _sel_profile_id;
            }
            set
            {
                if (_sel_profile_id==value)
                {
                    return;
                }
                if (value >= 0)
                {
                    int oldId = _sel_profile_id;
                    _sel_profile_id = value;
                    if (_isProactive)
                    {
                        _proactiveSelProfileId = value;
                    }
                    _isProactive = true;
                    NotifyPropertyChanged("sel_profile_id");
                    ProfileSelectedChangedFunc(sel_profile, value, oldId);
                    DebugEx.DebugString(string.Format("sleProfile ={0} _sel_profile_id{1}", sel_profile ,value));
                }
                else
                {
                    _sel_profile_id = value;
                }
            }
        }

        /// <summary>
        /// 当前选择的Profle
        /// </summary>
        public ProfileBase CurrentProfile
        {
            get
            {
                // Returns null rather than throwing for an empty collection or an index out of
                // range, for example sel_profile_id of -1 or equal to Count.
                if (ObscProfiles == null || ObscProfiles.Count == 0)
                {
                    return null;
                }
                if ((sel_profile_id < 0 || sel_profile_id >= ObscProfiles.Count))
                {
                    return null;
                }
                return ObscProfiles[this.sel_profile_id];
            }
        }
        /// <summary>
        /// 當前選擇的跟機軟體記憶的Profile
        /// </summary>
        public ProfileBase CurrentProfileBackup
        {
            get
            {
                // Indexes ObscProfileBackup directly, so the backup collection must already hold
                // an entry at sel_profile_id.
                return ObscProfileBackup[this.sel_profile_id];
            }
        }
        /// <summary>
        /// 加载进来初始化的default Profile
        /// </summary>
        public virtual ProfileBase ProfileDefalut
        {
            get
            {
                return _profileDefault;
            }
            set
            {
                _profileDefault = value;
            }
        }
        public ObservableCollection<ProfileBase> ObscProfiles //Profiles的集合，一般在屏幕上显示
        {
            get { return _obscProfiles; }
            set
            {
                // Replacing the whole collection notifies bindings; changes made through the field
                // _obscProfiles do not.
                _obscProfiles = value;
                this.NotifyPropertyChanged("ObscProfiles");
            }
        }

        public ObservableCollection<ProfileInfomation> ObscProfileInfo //Profiles基本資訊的集合
        {
            get { return _obscProfileInfo; }
            set
            {
                _obscProfileInfo = value;
                this.NotifyPropertyChanged("ObscProfileInfo");
            }
        }
        public virtual int BootAnimationTime => 0;
        public virtual bool IsSupportMouseVirtualLed => true;
        public virtual ObservableCollection<KeyButtonInformation> KeyButtonInformations
        {
            get
            {
                return null;
            }
        }
        #endregion
        #region 构造
        public DeviceBase()
        {
        }

        public DeviceBase(ushort vid, ushort pid)
        {
            Vid = vid;
            Pid = pid;
        }

        /// <summary>
        /// deviceObject must be a non-null UsbHidDeviceBase, since the result of the as-cast is
        /// dereferenced at once. The chained assignment stores it in HidDevice and in the local
        /// variable. Path and name lists are copied, and both Fn state and the new-plug flag start
        /// false.
        /// </summary>
        public DeviceBase(ushort vid, ushort pid, object deviceObject)
        {
            Vid = vid;
            Pid = pid;
            UsbHidDeviceBase hidDevice = HidDevice = deviceObject as UsbHidDeviceBase;
            DevicePath = hidDevice.FilePath;
            DevicePaths = new List<String>(hidDevice.Paths);
            PhysicalNames = new List<String>(hidDevice.phNames);
            IsFnButtonPressed = IsNewPlug = false;
        }

        ~DeviceBase()
        {
        }
        #endregion
        #region 设备扫描及插拔
        public static void DebugString(string value)
        {
            DebugEx.DebugString("DeviceBase", value);
        }

        /// <summary>
        /// 比较两个byte数组内容是否相同
        /// </summary>
        public static bool EqualsBytes(byte[] obj, byte[] target)
        {
            if (obj == null && target != null)
            {
                return false;
            }
            if (obj != null && target == null)
            {
                return false;
            }
            if (obj == null && target == null)
            {
                return false;
            }
            if (obj.Length != target.Length)
            {
                return false;
            }
            for (int i = 0; i < obj.Length; i++)
            {
                if (obj[i] != target[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Copies the list, so later edits to the caller's list do not change what ScanDevice
        /// loads.
        /// </summary>
        public static void SetDllPath(List<String> dllPaths)
        {
            ProductDllPaths = new List<String>(dllPaths);
        }

        /// <summary>
        /// 从类库中找出设备类型并扫描已连接的设备和接收器
        /// </summary>
        public static void ScanDevice(ref ObservableCollection<DeviceBase> devices, ref ObservableCollection<DeviceBase> dongles, ref List<uint> vidPids, ref List<Type> types, ref List<Type> wlTypes, ref List<int> listNotSupport)
        {
            foreach (DeviceBase device in devices)
            {
                device.CloseDevice();
            }
            devices.Clear();
            // Counted before the dongles are cleared. Later each dongle learns, through
            // dongleCount == 0, whether no dongles were known before this scan.
            int dongleCount = dongles.Count();
            foreach (DeviceBase dongle in dongles)
            {
                dongle.CloseDevice();
            }
            dongles.Clear();
            List<DeviceBase> scannedDevices = new List<DeviceBase>();
            vidPids.Clear();
            types.Clear();
            wlTypes.Clear();
            foreach (string dllPath in ProductDllPaths)
            {
                try
                {
                    // Failures from LoadFrom or GetTypes are caught per assembly and logged, and
                    // scanning moves on to the next path.
                    Assembly assembly = Assembly.LoadFrom(dllPath);
                    if (assembly == null)
                    {
                        continue;
                    }
                    foreach (Type devType in assembly.GetTypes())
                    {
                        if (devType.IsSubclassOf(typeof(DeviceBase)))
                        {
                            // Wireless types are only recorded and never instantiated here; the
                            // dongles create them later in ScanDevice.
                            if (typeof(IWireless).IsAssignableFrom(devType))
                            {
                                wlTypes.Add(devType);
                            }
                            else
                            {
                                // Each type needs a public parameterless constructor, because
                                // Activator.CreateInstance builds a probe instance here.
                                DeviceBase instance = Activator.CreateInstance(devType) as DeviceBase;
                                //只能连接PID为0的接收器不参与扫描
                                if (!(instance is IDongle) || ((IDongle)instance).ConnectablePid.Length != 1 || ((IDongle)instance).ConnectablePid[0] != 0)
                                {
                                    types.Add(devType);
                                    // A second instance, made through the assembly, supplies
                                    // GetVidPid by reflection; the boxed result is (Vid << 16) |
                                    // Pid as a uint.
                                    object typeInstance = assembly.CreateInstance(devType.FullName);
                                    object vidPid = devType.GetMethod("GetVidPid").Invoke(typeInstance, null);
                                    vidPids.Add((uint)vidPid);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    DebugString(ex.Message + ", dll path =" + dllPath);
                }
            }
            // Builds live device objects for the types found among connected HID devices;
            // listNotSupport is passed through for it to fill.
            UsbHidDeviceBase.ScanDevice(ref scannedDevices, types, ref listNotSupport);
            List<DeviceBase> normalDevices = new List<DeviceBase>();
            foreach (DeviceBase scanned in scannedDevices)
            {
                if (scanned is IDongle)
                {
                    dongles.Add(scanned);
                }
                else
                {
                    normalDevices.Add(scanned);
                }
            }
            // Each dongle adds the wireless devices it reaches to normalDevices, using the
            // wireless types gathered above.
            foreach (DeviceBase dongle in dongles)
            {
                ((IDongle)dongle).ScanDevice(ref normalDevices, wlTypes, dongleCount == 0);
            }
            // The caller's reference is pointed at a new collection, so code still holding the
            // old, cleared collection object does not see the results.
            devices = new ObservableCollection<DeviceBase>(normalDevices);
        }

        /// <summary>
        /// 设备插入
        /// </summary>
        /// <param name="type">0:有线设备类型, 1:无线设备类型</param>
        public static void DeviceArrival(ref ObservableCollection<DeviceBase> devices, ref ObservableCollection<DeviceBase> dongles, List<Type> devTypes, List<Type> wlTypes, ref DeviceBase newDevice, uint vid, uint pid, int type)
        {
            List<Type> matchedTypes = new List<Type>();
            List<Type> candidateTypes;
            switch (type)
            {
                case 0:
                    candidateTypes = devTypes;
                    break;
                case 1:
                    candidateTypes = wlTypes;
                    break;
                default:
                    return;
            }
            foreach (Type devType in candidateTypes)
            {
                Type baseType = devType;
                // GetInterface also reports inherited interfaces, so a type that implements
                // IWireless or IBluetooth stops the walk at itself. Any other type climbs to
                // DeviceBase. A type that implements IBluetooth without IWireless therefore
                // matches neither branch below and is skipped.
                while (baseType.BaseType != null && baseType != typeof(DeviceBase) && baseType.GetInterface("IWireless") == null && baseType.GetInterface("IBluetooth") == null)
                {
                    baseType = baseType.BaseType;
                }
                if (baseType == typeof(DeviceBase))
                {
                    DeviceBase instance = Activator.CreateInstance(devType) as DeviceBase;
                    // The same PID-0-only dongle exclusion as ScanDevice applies, so arrival of
                    // such a dongle matches nothing here.
                    if (instance.Vid == vid && instance.Pid == pid && (!(instance is IDongle) || ((IDongle)instance).ConnectablePid.Length != 1 || ((IDongle)instance).ConnectablePid[0] != 0))
                    {
                        matchedTypes.Add(devType);
                    }
                }
                else if (baseType.GetInterface("IWireless") != null)
                {
                    DeviceBase instance = Activator.CreateInstance(devType) as DeviceBase;
                    if (instance.Vid == vid && instance.Pid == pid)
                    {
                        matchedTypes.Add(devType);
                        break;
                    }
                }
            }
            if (matchedTypes.Count <= 0)
            {
                return;
            }
            // Each dongle in turn gets a chance to build newDevice. When one succeeds, other
            // wireless entries with the same serial number and the same IsActive state are removed
            // from devices, leaving only the latest object for a re-plugged wireless device.
            if (matchedTypes.Count == 1 && matchedTypes[0].GetInterface("IWireless") != null)
            {
                foreach (IDongle dongle in dongles)
                {
                    if (dongle != null)
                    {
                        dongle.DeviceArrival(ref newDevice, matchedTypes[0]);
                        if (newDevice != null)
                        {
                            List<DeviceBase> keptDevices = new List<DeviceBase>();
                            foreach (DeviceBase device in devices)
                            {
                                //同一个无线设备重插后,移除旧的对象
                                if (device.IsWirelessDevice && device != newDevice && device.SerialNumber.CompareTo(newDevice.SerialNumber) == 0 && device.IsActive == newDevice.IsActive)
                                {
                                    DebugString("------------------------------------>Pos1 : device=" + device.ToString());
                                }
                                else
                                {
                                    keptDevices.Add(device);
                                }
                            }
                            devices = new ObservableCollection<DeviceBase>(keptDevices);
                        }
                    }
                }
                return;
            }
            // devices is passed by value, so this call can change its contents but cannot replace
            // the collection.
            UsbHidDevice.UsbHidDeviceBase.DeviceArrival(devices, matchedTypes, ref newDevice);
            if (newDevice == null)
            {
                return;
            }
            // Keeps an entry if it is a HyOHIDDevice without driver support, if it is newDevice
            // itself, or if its serial number or IsActive state differs. For example, an old
            // active entry with the same serial as an active newDevice is dropped.
            List<DeviceBase> remainDevices = new List<DeviceBase>();
            foreach (DeviceBase device in devices)
            {
                if (device is HyOHIDDevice && !((HyOHIDDevice)device).IsSupportDriverFunc)
                {
                    remainDevices.Add(device);
                }
                else if (device == newDevice || device.SerialNumber.CompareTo(newDevice.SerialNumber) != 0 || device.IsActive != newDevice.IsActive)
                {
                    remainDevices.Add(device);
                }
            }
            devices = new ObservableCollection<DeviceBase>(remainDevices);
        }

        /// <summary>
        /// 设备移除
        /// </summary>
        /// <param name="type">0:有线设备类型, 1:无线设备类型</param>
        public static void DeviceRemove(ref ObservableCollection<DeviceBase> devices, ref ObservableCollection<DeviceBase> dongles, List<Type> devTypes, List<Type> wlTypes, uint vid, uint pid, int type)
        {
            List<Type> matchedTypes = new List<Type>();
            List<Type> candidateTypes;
            switch (type)
            {
                case 0:
                    candidateTypes = devTypes;
                    break;
                case 1:
                    candidateTypes = wlTypes;
                    break;
                default:
                    return;
            }
            foreach (Type devType in candidateTypes)
            {
                Type baseType = devType;
                while (baseType.BaseType != null && baseType != typeof(DeviceBase) && baseType.GetInterface("IWireless") == null && baseType.GetInterface("IBluetooth") == null)
                {
                    baseType = baseType.BaseType;
                }
                if (baseType == typeof(DeviceBase))
                {
                    DeviceBase instance = Activator.CreateInstance(devType) as DeviceBase;
                    if (instance.Vid == vid && instance.Pid == pid)
                    {
                        if (!(instance is IDongle))
                        {
                            matchedTypes.Add(devType);
                            break;
                        }
                        if (((IDongle)instance).ConnectablePid.Length != 1 || ((IDongle)instance).ConnectablePid[0] != 0)
                        {
                            matchedTypes.Add(devType);
                        }
                    }
                }
                else if (baseType.GetInterface("IWireless") != null)
                {
                    DeviceBase instance = Activator.CreateInstance(devType) as DeviceBase;
                    if (instance.Vid == vid && instance.Pid == pid)
                    {
                        matchedTypes.Add(devType);
                        break;
                    }
                }
            }
            if (matchedTypes.Count > 0)
            {
                if (matchedTypes.Count == 1 && matchedTypes[0].GetInterface("IWireless") != null)
                {
                    foreach (DeviceBase dongle in dongles)
                    {
                        ((IDongle)dongle).DeviceRemove(ref devices, matchedTypes[0]);
                    }
                }
                else
                {
                    foreach (Type devType in matchedTypes)
                    {
                        if (typeof(IDongle).IsAssignableFrom(devType))
                        {
                            // Enumerates a copy because UsbHidDeviceBase.DeviceRemove can change
                            // or replace the dongles collection inside the loop.
                            foreach (IDongle dongle in new List<DeviceBase>(dongles))
                            {
                                if (devType == dongle.GetType())
                                {
                                    // Snapshot taken before the removal call, so comparing it with
                                    // the updated dongles shows which dongle objects vanished.
                                    List<DeviceBase> oldDongles = new List<DeviceBase>(dongles);
                                    UsbHidDeviceBase.DeviceRemove(ref dongles);
                                    List<DeviceBase> removedDongles = new List<DeviceBase>();
                                    foreach (DeviceBase oldDongle in oldDongles)
                                    {
                                        bool isExist = false;
                                        foreach (DeviceBase curDongle in dongles)
                                        {
                                            // Compares references, so a dongle counts as still
                                            // present only if the exact same object remains in the
                                            // list.
                                            if (oldDongle == curDongle)
                                            {
                                                isExist = true;
                                            }
                                        }
                                        if (!isExist)
                                        {
                                            // A dongle no longer in the list has its handle closed
                                            // before its devices are pruned.
                                            oldDongle.CloseDevice();
                                            removedDongles.Add(oldDongle);
                                        }
                                    }
                                    //移除被拔出的接收器对应的设备
                                    List<DeviceBase> oldDevices = new List<DeviceBase>(devices);
                                    foreach (DeviceBase removed in removedDongles)
                                    {
                                        // Only a removed dongle with the reported VID/PID prunes
                                        // devices. A device goes when its DevicePath equals that
                                        // dongle's path; for example, a wireless device that
                                        // shares the dongle's path is removed along with it.
                                        if (removed != null && removed.Vid == vid && removed.Pid == pid)
                                        {
                                            foreach (DeviceBase device in oldDevices)
                                            {
                                                if (device.DevicePath.CompareTo(removed.DevicePath) == 0)
                                                {
                                                    devices.Remove(device);
                                                }
                                            }
                                        }
                                    }
                                    // Only the first dongle object of the matching type triggers
                                    // the re-check, since the whole dongle list is refreshed at
                                    // once.
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // The first wired type ends the loop; UsbHidDeviceBase.DeviceRemove
                            // updates devices through the ref.
                            UsbHidDeviceBase.DeviceRemove(ref devices);
                            break;
                        }
                    }
                }
            }
        }
        #endregion
        #region 数据目录及功能备份
        /// <summary>
        /// The base version creates nothing and reports success; subclasses set the directory
        /// fields.
        /// </summary>
        public virtual bool CreateDataDirectory(string homeDirectory)
        {
            return true;
        }

        /// <summary>
        /// Shares the other device's folders and builds a new IniOperator on the same config file.
        /// Ini must be set this way or another way before a selection change with a valid old
        /// index, since ProfileSelectedChangedFunc writes to it.
        /// </summary>
        public virtual bool CopyDataDirectory(DeviceBase device)
        {
            dataDirectory = device.dataDirectory;
            profileDirectory = device.profileDirectory;
            macroDirectory = device.macroDirectory;
            configFilePath = device.configFilePath;
            Ini = new IniOperator(configFilePath);
            return true;
        }

        /// <summary>
        /// The base versions leave time unchanged and report success without talking to the device.
        /// </summary>
        public virtual bool GetKeyResponseTime(ProfileBase profile, ref byte time)
        {
            return true;
        }

        public virtual bool SetKeyResponseTime(ProfileBase profile, byte time)
        {
            return true;
        }

        /// <summary>
        /// 把当前Profile设为软件记忆的Profile并存档
        /// </summary>
        public virtual bool SetFunctionDefault()
        {
            _profileTemp = this.Clone<ProfileBase>(ObscProfileBackup[sel_profile_id]);
            ObscProfileBackup[sel_profile_id] = this.Clone<ProfileBase>(ObscProfiles[sel_profile_id]);
            BackupHarddiskProfile(sel_profile_id, ObscProfileBackup[sel_profile_id]);
            return true;
        }

        /// <summary>
        /// 恢复SetFunctionDefault之前的记忆Profile
        /// </summary>
        public virtual bool SetFunctionBackup()
        {
            if (_profileTemp != null)
            {
                ObscProfileBackup[sel_profile_id] = this.Clone<ProfileBase>(_profileTemp);
                _profileTemp = null;
            }
            return true;
        }
        #endregion
        #region 选择处理
        /// <summary>
        /// Parallel to ObscProfiles by index and holds independent deep clones; CheckTextFunction
        /// and CheckMacroFunction replace it with a fresh clone.
        /// </summary>
        public ObservableCollection<ProfileBase> ObscProfileBackup = new ObservableCollection<ProfileBase>();
        /// <summary>
        /// SetProfileActive sets this to true just before telling the hardware to switch profiles;
        /// the DPI and LED flags are not set anywhere in this class.
        /// </summary>
        public bool IsManualSetProfile = false;
        public bool IsManualSetDpi = false;
        public bool IsManualSetLed = false;

        /// <summary>
        /// Arguments are the new profile ID, the new selection index and the previous index, in the
        /// order ProfileSelectedChangedFunc passes them.
        /// </summary>
        public delegate void ProfileSelectedChangedEvent(byte profileID, int selectedId, int oldId);
        public ProfileSelectedChangedEvent ProfileSelectedChanged;
        /// <summary>
        /// Starts at -1 before any button position has been recorded.
        /// </summary>
        public int PreHidButtonFlag = -1;//记录上一次点击的位置




        /// <summary>
        /// 根据selectedId转换成当前的profileId
        /// </summary>
        /// <param name="selectedId"></param>
        /// <returns></returns>
        public byte SelectedIdToProfileId(int selectedId)
        {
            // No range check: selectedId must be a valid index into ObscProfiles.
            return ObscProfiles[selectedId].ProfileId;
        }

        /// <summary>
        /// Profile切换
        /// </summary>
        /// <param name="profileId">切换后Profile的ID</param>
        /// <param name="selectedId">Profile的已选择位置</param>
        /// <param name="oldSelId">切换前Profile的已选择位置</param>
		protected virtual void ProfileSelectedChangedFunc(byte profileId, int selectedId, int oldSelId)
        {
            if (selectedId < 0)
            {
                return;
            }
            this.sel_fn_layer = 0;//此值是用来判断是否切了profile的，此值不能放到 oldSelId>=0里面
            byte oldId = 0;
            if (oldSelId >= 0)
            {
                //save Ini
                this.Ini.SetValue("Profile", "ID", selectedId.ToString());

                //不同profile下有不同dpi值,所以不是相同profile才检查dpi是否要设置一遍
                if (selectedId != oldSelId)
                {
                    //檢查dpi及設定
                    CheckAndSetSensor(ObscProfiles[selectedId]);
                    //檢查led及設定
                    CheckAndSetLed(ObscProfiles[selectedId]);
                }

                // The previous index must still be valid in ObscProfiles, because the old
                // ProfileId is read from it here.
                oldId = ObscProfiles[oldSelId].ProfileId;
            }
            //设置当前激活的Profile(现在为集合中的第几项对应Device中的Profile1，这样需要改成固定识别ID，如Selected[0] 为profile1)
            this.SetProfileActive(profileId, oldId);

            //此过程必须放在上面几项之后执行
            if (this.ProfileSelectedChanged != null)
            {
                this.ProfileSelectedChanged(profileId, selectedId, oldSelId);
            }

        }

        /// <summary>
        /// Does nothing and returns true when the IDs match. Otherwise it reads the hardware's
        /// active profile and returns false without writing if that read fails. It writes only when
        /// the hardware differs; for example, profileId 2, oldId 1 and hardware already on 2
        /// returns true with no write. HidDevice must be set whenever the IDs differ.
        /// </summary>
        protected virtual bool SetProfileActive(byte profileId, byte oldId)
        {
            bool ret = true;
            //Selected Item只有在不相同的时候才执行改变Profile操作
            if (profileId != oldId)
            {
                byte mode = 0x00;
                ret = HidDevice.GetProfileActive(ref mode);
                if (ret)
                {
                    if (mode != profileId)
                    {
                        IsManualSetProfile = true;
                        ret = HidDevice.SetProfileActive( profileId);
                    }
                }
            }
            return ret;
        }
        #endregion
        #region 其他对象相关函数集
        /// <summary>
		/// 从Xml文件获取默认参数，每个继承类都需要实现
		/// </summary>
		/// <param name="assm">此设备类库对象</param>
		/// <returns></returns>
		protected ProfileBase GetDefaultParam(Assembly assm)
        {
            //定义Profile对象并初始化相关值
            ProfileBase profile = new ProfileBase();
            //取得类库文件内的资源
            foreach (string manifestResourceName in assm.GetManifestResourceNames())
            {
                if (manifestResourceName.Contains("DefaultProfile.xml"))
                {
                    Stream manifestResourceStream = assm.GetManifestResourceStream(manifestResourceName);
                    if (null != manifestResourceStream)
                    {
                        profile = XmlHelper.DecodeXmlFromResource<ProfileBase>(manifestResourceStream);
                        break;
                    }
                }
            }
            return profile;
        }
        /// <summary>
        /// 把HardDisk 的Profile加载到Profile集合中
        /// </summary>
        /// <param name="hdProfiles">HarDisk中的Profile集合</param>
        protected void GetHardDiskProfile(out ObservableCollection<ProfileBase> hdProfiles)
        {
            hdProfiles = new ObservableCollection<ProfileBase>();
            //1.获取硬盘中.pf文件
            List<String> files;
            FileOperator.FindFiles(out files, profileDirectory, ProfileBase.FILE_EXT);

            foreach (string file in files)
            {
                try
                {
                    //解析pf档,获取Profile
                    ProfileBase profile = XmlHelper.DecodeXml<ProfileBase>(file);
                    hdProfiles.Add(CreateProfile(profile));
                    TimerEx.Delay(1);
                }
                catch
                {
                    File.Delete(file);//trash file
                    //saving default profile to hd
                    ProfileBase profile = CreateProfile(ProfileDefalut);
                    hdProfiles.Add(profile);
                    XmlHelper.SaveObjectAsXml(profile.Standardization(), file);
                }
            }
        }

        /// <summary>
        /// The base versions apply nothing and report success; ProfileSelectedChangedFunc calls
        /// them on each real selection change.
        /// </summary>
        public virtual bool CheckAndSetSensor(ProfileBase Param)
        {
            return true;
        }

        public virtual bool CheckAndSetLed(ProfileBase Param)
        {
            return true;
        }

        /// <summary>
        /// 在 HD _Profile 文件中，保存指定 Profile
        /// </summary>
        /// <param name="selectedId">Profile的已选择位置</param>
        /// <param name="profile">要保存的Profile</param>
        public void BackupHarddiskProfile(int selectedId, ProfileBase profile)
        {
            string filePath = $"{profileDirectory}\\{selectedId:D2}.{ProfileBase.FILE_EXT}";
            XmlHelper.SaveObjectAsXml(profile.Standardization(), filePath);
        }

        /// <summary>
		/// 在 HD _Profile 文件中，保存所有指定 Profile
		/// </summary>
		/// <param name="profiles">要保存的Profile集合</param>
		public void BackupHarddiskProfiles(ObservableCollection<ProfileBase> profiles)
        {
            foreach (ProfileBase profile in profiles)
            {
                string filePath = $"{profileDirectory}\\{profile.ID:D2}.{ProfileBase.FILE_EXT}";
                XmlHelper.SaveObjectAsXml(profile.Standardization(), filePath);
            }
        }
        /// <summary>
        /// 仅删除文件,刚卸载时用到
        /// </summary>
        /// <param name="id"></param>
        public void DeleteHarddiskProfile(int id)
        {
            string filePath = $"{profileDirectory}\\{id:D2}.{ProfileBase.FILE_EXT}";
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }
        /// <summary>
        /// Deletes every profile-extension file in whatever folder is given, not only
        /// profileDirectory.
        /// </summary>
        public void DeleteAllHarddiskProfile(string dirPath)
        {
            List<string> files;
            FileOperator.FindFiles(out files, dirPath, ProfileBase.FILE_EXT);
            foreach (string file in files)
            {
                File.Delete(file);
            }
        }
        /// <summary>
        /// 创建Profile,由子类实现
        /// </summary>
        /// <param name="id">序号</param>
        /// <param name="profileId">ID</param>
        /// <param name="name">Profile名称</param>
        /// <param name="isOnBoard">是否板载Profile</param>
        /// <returns>新的Profile</returns>
        public virtual ProfileBase CreateProfile(int id, byte profileId, string name, bool isOnBoard)
        {
            return null;
        }
        public virtual ProfileBase CreateProfile(ProfileBase profile)
        {
            return null;
        }
        /// <summary>
        /// 更新已绑定文字按键的文本信息,文本不存在时恢复默认功能
        /// </summary>
        public void CheckTextFunction()
        {
            foreach (ProfileBase profile in ObscProfiles)
            {
                int cnt = 0;
                //Check文本信息
                foreach (ProfileKeyButtonParam keyButtonParam in profile.ButtonsParam)
                {
                    if (keyButtonParam.FunctionId == (byte)FunctionIndex.Text)
                    {
                        bool isExist = false;
                        foreach (TextBase text in ObscTexts)
                        {
                            if (text.ID == keyButtonParam.Data[0])
                            {
                                isExist = true;
                                keyButtonParam.Context = text.Text;
                                keyButtonParam.Name = text.Name;
                                keyButtonParam.Data[1] = (text.SendText == true) ? (byte)1 : (byte)0;
                                text.Binding++;
                                break;
                            }
                        }
                        if (!isExist)
                        {
                            keyButtonParam.Copy(KeyButtonDefaultProfiles[cnt]);
                            SetKeyButtonFunction(keyButtonParam.ToKeyButtonParamBase(cnt, this), profile, 0);
                        }
                    }
                    cnt++;
                }
                cnt = 0;
                //Check文本信息
                foreach (ProfileKeyButtonParam keyButtonParam in profile.FnButtonsParam)
                {
                    if (keyButtonParam.FunctionId == (byte)FunctionIndex.Text)
                    {
                        bool isExist = false;
                        foreach (TextBase text in ObscTexts)
                        {
                            if (text.ID == keyButtonParam.Data[0])
                            {
                                isExist = true;
                                keyButtonParam.Context = text.Text;
                                keyButtonParam.Name = text.Name;
                                keyButtonParam.Data[1] = (text.SendText == true) ? (byte)1 : (byte)0;
                                text.Binding++;
                                break;
                            }
                        }
                        if (!isExist)
                        {
                            keyButtonParam.Copy(FnKeyButtonDefaultProfiles[cnt]);
                            SetKeyButtonFunction(keyButtonParam.ToKeyButtonParamBase(cnt, this), profile, 1);
                        }
                    }
                    cnt++;
                }
            }
            // Replaced with a deep clone so later edits to the live profiles do not reach the
            // backup.
            ObscProfileBackup = Clone(_obscProfiles);
        }
        /// <summary>
        /// 清空每个文字信息的绑定数
        /// </summary>
        public static void ClearTextBindingCount()
        {
            foreach (TextBase text in ObscTexts)
            {
                text.Binding = 0;
            }
        }
        /// <summary>
        /// 获取已绑定Macro按键的Macro信息
        /// </summary>
        public virtual void CheckMacroFunction()
        {
            ObscProfileBackup = Clone(_obscProfiles);
        }
        /// <summary>
        /// 清空每个Macro信息的绑定数
        /// </summary>
        public static void ClearMacroBindingCount()
        {
        }

        /// <summary>
        /// The base version returns a parameter built from -1, false and -1; CheckHidData likewise
        /// rejects every packet with false.
        /// </summary>
        public virtual HidKeyParameter GetHidKeyParam(byte[] values)
        {
            return new HidKeyParameter(-1, false, -1);
        }

        public virtual bool CheckHidData(byte[] values)
        {
            return false;
        }

        /// <summary>
        /// Only a wired device with a HidDevice closes its handle here; a wireless device leaves
        /// the handle open.
        /// </summary>
        public virtual void CloseDevice()
        {
            if (HidDevice != null && !IsWirelessDevice)
            {
                HidDevice.CloseDeviceHandle();
            }
        }

        protected virtual void Release()
        {
        }

        public virtual void Free()
        {
            CloseDevice();
        }

        /// <summary>
        /// Vid is cast to uint before shifting, so its bits move into the high half. For example,
        /// Vid 0x1234 and Pid 0x5678 give 0x12345678. ScanDevice unboxes this result as uint.
        /// </summary>
        public uint GetVidPid()
        {
            return ((uint)Vid << 16) | Pid;
        }

        public string GetProductName()
        {
            return ProductName;
        }

        /// <summary>
        /// 深拷贝对象
        /// </summary>
        public T Clone<T>(T realObject)
        {
            using (Stream stream = new MemoryStream())
            {
                IFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, realObject);
                formatter.Binder = newBinder();
                stream.Seek(0, SeekOrigin.Begin);
                return (T)formatter.Deserialize(stream);
            }
        }

        /// <summary>
        /// On any failure, shows the exception message in a message box and returns null instead of
        /// throwing.
        /// </summary>
        public byte[] ObjectToBytes(object obj)
        {
            try
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    IFormatter formatter = new BinaryFormatter();
                    formatter.Binder = newBinder();
                    formatter.Serialize(stream, obj);
                    return stream.ToArray();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// A null array makes the MemoryStream constructor throw; like any failure while reading,
        /// that is caught, a message box is shown and null is returned.
        /// </summary>
        public object BytesToObject(byte[] Bytes)
        {
            try
            {
                using (MemoryStream stream = new MemoryStream(Bytes))
                {
                    IFormatter formatter = new BinaryFormatter();
                    formatter.Binder = newBinder();
                    return formatter.Deserialize(stream);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Casts the integer straight to LangKey, so the number must match a LangKey value for
        /// Language.GetText.
        /// </summary>
        public string GetLanguageString(int langKey)
        {
            return Language.GetText((LangKey)langKey);
        }

        /// <summary>
        /// Overridable, so a subclass can change the binder used by Clone, ObjectToBytes and
        /// BytesToObject.
        /// </summary>
        public virtual SerializationBinder newBinder()
        {
            return new UBinder();
        }

        /// <summary>
        /// The base version does nothing for either the normal or Fn layer.
        /// </summary>
        public virtual void GetKeyButtonStringInfor(bool isFn)
        {
        }
        #endregion
    }
}
