/*
 * Defines two enumerations: the states a device can be in and numbered identifiers for device
 * functions.
 */
namespace SELMERIA.Systems.DMP.Dvs.GUI {
    /// <summary>
    /// Each state is a separate single-bit value, so states can be combined and tested with bitwise
    /// masks.
    /// </summary>
    public enum DeviceStatus
    {
        Close = 1,
        WaitLogin = 2,
        Open = 4,
        DisConnecting = 0x10,
        OnFirmwareUpgrading = 0x20,
        FirmwareUpgraded = 0x40,
    }

    public enum DvsFunctionID
    {
        FID_NETWORK_MGR = 1,
        FID_SHELL = 2,
        FID_SYSTEM_MGR = 21,
        FID_FILE_MGR = 22,
        FID_FTP_MGR = 23,
        FID_PROCESS_MGR = 24,
        FID_SERVICE_MGR = 25,
        FID_USER_MGR = 26,
        FID_SYSTEM_TIME = 27,
        FID_SERIAL_MGR = 28,
        FID_AUTOLAUNCH_MGR = 29,
    }
}
