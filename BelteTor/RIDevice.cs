/*
 * Raw-input device record: a handle and device type, vid, pid and ver numbers, a 256-character
 * path stored inline as an unsafe fixed buffer, and per-type mouse, keyboard and HID data.
 */
namespace BelteTor;
public struct RIDevice
{
    public nint Handle { get; set; }
    public RIDeviceType DeviceType { get; set; }
    public uint vid;
    public uint pid;
    public uint ver;
    public int  devId;
    public unsafe fixed char DevicePath[256];
    public RIMouseData mouseData;
    public RIKeyboardData kbData;
    public RIHidData HidData;
}
