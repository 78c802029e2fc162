/*
 * Stands in for a device link without any network traffic. The constructor seeds the device list
 * with one default XpDevice. Sending only records each message as text, and registering only
 * stores the handler.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Shell32;

using SELMERIA.Systems.Util;
using SELMERIA.Systems.DMP.Comm.Properties;

namespace SELMERIA.Systems.DMP.Comm
{
    public class XpDeviceMngr
    {
        private List<XpDevice> mXpDeviceList;
        private List<string> mSendMsgList;
        private RecvMsgHandler mMsgHandler;

        public XpDeviceMngr()
        {
            mXpDeviceList = new List<XpDevice>();
            mSendMsgList = new List<string>();
            // AddFakeDevice;
            XpDevice aXpDevice = new XpDevice();
            // The list always starts with exactly this one device.
            mXpDeviceList.Add(aXpDevice);
        }


        public void FakeMsgDispatch()
        {
            using (MxTrace aTrace = new MxTrace())
            {

            }
        }

        public void ConnectToMsgFwdServer()
        {
            // This starts FakeMsgDispatch by name on a separate thread. Renaming that method
            // breaks this call.
            SELMERIA.Systems.Util.SafeInvokeHelper.StartThread(this, "FakeMsgDispatch");
        }

        public void SendMsgToFwdServer(int aSendMsgType, string aMsgString)
        {
            using (MxTrace aTrace = new MxTrace())
            {
                // The type and text are joined with one space; for example, type 12 with "a b" is
                // stored as "12 a b".
                String aSendMsg = aSendMsgType + " " + aMsgString;
                // The list is never drained, so it grows with every message sent.
                this.mSendMsgList.Add(aSendMsg);            // 這是由Device方送出去的msg,就只是單純的存起來而已.
            }
        }

        public void RegisterMsgHandler(RecvMsgHandler aMsgHandler)
        {
            using (MxTrace aTrace = new MxTrace())
            {
                mMsgHandler = aMsgHandler;       // 這個address是裝置發出的.處理完一切事情後,應該把相對應的訊息帶回給GUI,這個就是handler會帶的.
            }
        }
    }
}
