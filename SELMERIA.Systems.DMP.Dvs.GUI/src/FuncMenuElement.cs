using System;
using System.Collections;
using SELMERIA.Systems.DMP.Comm;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
    /// <summary>
    /// One function a device offers on its desktop, from message 211 (content
    /// &lt;FuncID&gt; "&lt;FuncName&gt;"). Ordered by FuncID.
    /// </summary>
    public class FuncMenuElement : System.IComparable
    {
        public string DeviceID;
        public int FuncID;
        public string FuncName;

        public int CompareTo(object obj)
        {
            if (obj is FuncMenuElement)
            {
                FuncMenuElement eObj = (FuncMenuElement)obj;
                return FuncID.CompareTo(eObj.FuncID);
            }
            else
            {
                throw new ArgumentException("object is not a FuncMenuElement");
            }
        }

        /// <summary>
        /// The fields are copied out of the message, because the dispatcher reuses the message
        /// object for every message.
        /// </summary>
        public FuncMenuElement(DeviceAppMsgObj aRecvMsg)
        {
            ArrayList strAry = DvsMsgUtil.GetParamsArray(aRecvMsg.Content);
            DeviceID = aRecvMsg.DeviceID;
            FuncID = Convert.ToInt32(strAry[0]);
            FuncName = (string)strAry[1];
        }
    }
}
