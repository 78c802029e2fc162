/*
 * Holds one device message: its device ID, key and content text.
 */
using System;
using SELMERIA.Systems.Util;

namespace SELMERIA.Systems.DMP.Comm
{
    public class DeviceAppMsgObj
    {
        public String DeviceID;
        public String Key;
        public String Content;
    }
}
