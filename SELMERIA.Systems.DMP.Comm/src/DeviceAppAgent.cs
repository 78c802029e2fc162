/*
 * Stands for one device within one application's DeviceAppManager and passes its work on to that
 * manager. Handler registration, device sends and handler removal all supply this agent's
 * DeviceID. SendToLocalGateway passes no device at all. The agent holds no connection of its own.
 * LastSendTime and LastRecvTime are settable timestamps that both start at construction time.
 */
using System;
using System.Windows.Forms;
using SELMERIA.Systems.Util;

namespace SELMERIA.Systems.DMP.Comm
{
    public class DeviceAppAgent : IComparable
    {
        private DeviceInfo mDeviceInfo;
        private DeviceAppManager mDeviceManager;
        private DateTime mLastSendTime;
        private DateTime mLastRecvTime;

        public DeviceAppAgent( DeviceAppManager aDM, DeviceInfo aDI)
        {
            mDeviceManager = aDM;
            mDeviceInfo = aDI;
            mLastRecvTime = DateTime.Now;
            mLastSendTime = DateTime.Now;
        }

        /// <summary>
        /// Orders agents by their DeviceID string. Null or any other type fails the is test and
        /// throws ArgumentException.
        /// </summary>
        public int CompareTo(Object obj)
        {
            if (obj is DeviceAppAgent)
            {
                DeviceAppAgent anotherAgent = (DeviceAppAgent)obj;
                return this.mDeviceInfo.DeviceID.CompareTo(anotherAgent.DeviceInfo.DeviceID);
            }
            throw new ArgumentException("object is not a DeviceAgent");
        }

        public DeviceInfo DeviceInfo
        {
            get { return mDeviceInfo; }
        }

        public DateTime LastRecvTime
        {
            get { return mLastRecvTime; }
            set { this.mLastRecvTime = value; }
        }

        public DateTime LastSendTime
        {
            get { return mLastSendTime; }
            set { mLastSendTime = value; }
        }

        public void RegisterGuiHandler(string aContentKey, Control aCtrl, RecvDeviceMsgHandler aRecvMsgHandler, bool aReplaceOldHanlder)
        {
            mDeviceManager.RegisterGuiHandler(mDeviceInfo.DeviceID, aContentKey, aCtrl, aRecvMsgHandler, aReplaceOldHanlder);
        }

        /// <summary>
        /// Returns once the manager's SendToDevice returns; nothing here waits for a reply.
        /// </summary>
        public void SendMsgToDeviceNoWait(int aMsgID, string aParams)
        {
            using (MxTrace aTrace = new MxTrace())
            {
                // The message text is the ID, one space, then the parameters. For example, 42 and
                // "a b" give "42 a b". This is the layout DvsMsgUtil.GetParamsArray splits, with
                // the ID as element 0.
                String aSendMsg = aMsgID + " " + aParams;
                mDeviceManager.SendToDevice(mDeviceInfo.DeviceID, aSendMsg);
            }
        }

        public void SendToLocalGateway(int aMsgID, string aParam)
        {
            mDeviceManager.SendToLocalGateway(aMsgID, aParam);
        }

        public void ClearAllRegisteredHandlers()
        {
            mDeviceManager.UnregisterHandlersByDevice(mDeviceInfo.DeviceID);
        }

        public DeviceAppManager DeviceAppManager
        {
            get
            {
                return mDeviceManager;
            }
        }
    }
}
