/*
 * Adapts a FakeDeviceMngr to the AbstractDmpComm contract by passing connect, send and handler
 * registration straight to it. Each send is also written to the trace, with message names looked
 * up through EnumDmpMessageID. Disconnect does nothing, and apart from the manager type the code
 * matches DmpComm4XpDevice.
 */
using System;
using System.Collections;
using SELMERIA.Systems.Util;

namespace SELMERIA.Systems.DMP.Comm
{
    class DmpComm4FakeDevice : AbstractDmpComm
    {
        private FakeDeviceMngr mFakeDeviceMgr;

        public DmpComm4FakeDevice()
        {
            mFakeDeviceMgr = new FakeDeviceMngr();
        }

        /// <summary>
        /// Reports true whenever ConnectToMsgFwdServer returns; an exception from it propagates to
        /// the caller.
        /// </summary>
        public override bool ConnectToLocalGateway()
        {
            using (MxTrace aTrace = new MxTrace())
            {
                mFakeDeviceMgr.ConnectToMsgFwdServer();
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
                mFakeDeviceMgr.SendMsgToFwdServer(aSendMsgType, aMsgString);

                // A MSG_AGENT_TO_PROXY payload wraps another message. It is split into at most
                // three parts, so "7 12 x y" gives ["7","12","x y"], with the inner ID at index 1
                // and its parameters at index 2.
                if (aSendMsgType == (int)EnumDmpMessageID.MSG_AGENT_TO_PROXY)
                {
                    string aInfoParam = "";
                    ArrayList aMsgList = DvsMsgUtil.GetParamsArray(aMsgString, 3);
                    int aMsgId = Convert.ToInt32(aMsgList[1]);
                    // A payload with no parameters after the inner ID leaves the logged parameter
                    // text empty.
                    if (aMsgList.Count > 2)
                    {
                        aInfoParam = (string)aMsgList[2];
                    }
                    aTrace.WriteInfoLine("Send:(" + aSendMsgType + ") " + ((EnumDmpMessageID)aSendMsgType).ToString()
                        + ", content=(" + aMsgId + ":" + ((EnumDmpMessageID)aMsgId).ToString() + ") " + aInfoParam);
                }
                else
                {
                    aTrace.WriteInfoLine("Send:(" + aSendMsgType + ") " + ((EnumDmpMessageID)aSendMsgType).ToString()
                        + ", content=" + aMsgString);
                }
                
                // The result is true once the forward call returns; a failure only ever shows up
                // as an exception.
                return true;
            }
        }

        public override void RegisterMsgHandler(RecvMsgHandler aMsgHandler)
        {
            mFakeDeviceMgr.RegisterMsgHandler(aMsgHandler);
        }
        


    }
}
