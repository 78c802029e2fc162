/*
 * Callback type that takes a message text and returns a key and value by reference.
 */
using System;
using SELMERIA.Systems.Util;
using SELMERIA.Systems.DMP.Comm.Properties;


namespace SELMERIA.Systems.DMP.Comm
{
    public delegate void DeviceAppMsgParser(String aMsg, ref String aKey, ref String aValue);
}
