/*
 * The kinds a device class declares by the interfaces it implements; DeviceBase and the scan read
 * them with "is" and GetInterface: a keyboard, a travel (magnetic-switch) keyboard, a mouse, a
 * device with lighting, battery, wireless or Bluetooth link, and a dongle that finds, adds and
 * removes the wireless devices behind it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace BelteTor
{
    public interface IKeyboard { }

    public interface ITravel { }

    public interface IMouse { }

    public interface ILed { }

    public interface IBattery { }

    public interface IWireless { }

    public interface IBluetooth { }

    public interface IDongle
    {
        uint[] ConnectablePid { get; }

        void ScanDevice(ref List<DeviceBase> devices, List<Type> wlTypes, bool isFirst);

        void DeviceArrival(ref DeviceBase newDevice, Type devType);

        void DeviceRemove(ref ObservableCollection<DeviceBase> devices, Type devType);
    }
}
