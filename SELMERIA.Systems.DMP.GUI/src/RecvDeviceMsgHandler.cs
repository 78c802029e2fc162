/*
 * Declares a callback type that receives a sender and a DeviceAppMsgObj.
 */
using SELMERIA.Systems.DMP.Comm;

namespace SELMERIA.Systems.DMP.GUI
{
    public delegate void RecvDeviceMsgHandler(object aSender, DeviceAppMsgObj aRecvDeviceMsg);
    
}
