/*
 * Adapts an XpDeviceMngr to AbstractDmpComm, forwarding connect, send and handler registration to
 * it and tracing every outgoing message by enum name. Disconnect is empty; the code otherwise
 * matches DmpComm4FakeDevice.
 */
using System;
using System.Collections;
using SELMERIA.Systems.Util;

namespace SELMERIA.Systems.DMP.Comm
{
    class DmpComm4XpDevice : AbstractDmpComm
    {
        private XpDeviceMngr mXpDeviceManager;

        public DmpComm4XpDevice()
        {
            mXpDeviceManager = new XpDeviceMngr();
        }

        /// <summary>
        /// True whenever ConnectToMsgFwdServer returns; exceptions from it are not caught here.
        /// </summary>
        public override bool ConnectToLocalGateway()
        {
            using (MxTrace aTrace = new MxTrace())
            {
                mXpDeviceManager.ConnectToMsgFwdServer();
                return true;
            }
        }

        public override void DisconnectFromLocalGateway()
        {
        }

        public override bool SendMsgToLocalGateway(int aSendMsgType, string aMsgString)
        {
            using (MxTrace aTrace = new MxTrace())
            {
                mXpDeviceManager.SendMsgToFwdServer(aSendMsgType, aMsgString);

                // The proxy envelope carries an inner message ID as its second token, and
                // everything after that token stays together as a third element. The trace
                // therefore shows both the outer and the inner message names.
                if (aSendMsgType == (int)EnumDmpMessageID.MSG_AGENT_TO_PROXY)
                {
                    string aInfoParam = "";
                    ArrayList aMsgList = DvsMsgUtil.GetParamsArray(aMsgString, 3);
                    int aMsgId = Convert.ToInt32(aMsgList[1]);
                    if (aMsgList.Count > 2)
                    {
                        aInfoParam = (string)aMsgList[2];
                    }
                    aTrace.WriteInfoLine("Send:(" + aSendMsgType + ") " + ((EnumDmpMessageID)aSendMsgType).ToString()
                        + ", content=(" + aMsgId + ":" + ((EnumDmpMessageID)aMsgId).ToString() + ") " + aInfoParam);
                }
                else
                {
                    // Other message types are logged with their raw text unparsed.
                    aTrace.WriteInfoLine("Send:(" + aSendMsgType + ") " + ((EnumDmpMessageID)aSendMsgType).ToString()
                        + ", content=" + aMsgString);
                }

                return true;
            }

        }

        public override void RegisterMsgHandler(RecvMsgHandler aMsgHandler)
        {
            mXpDeviceManager.RegisterMsgHandler(aMsgHandler);
        }
    }
}
