/*
 * Routes traffic between the application and a local gateway, which is either a fake-device link
 * or a network link to the given address and port, depending on an app setting. Incoming messages
 * go through DeviceMsgDispatcher, which derives a key and a device ID for each message, filters a
 * shared list of registered handler nodes, and calls each matching handler directly or through its
 * control. ConnectToLocalGateway sends a login and waits on an event that the dispatcher sets when
 * the login reply is seen. Log writes need SetupFileLogger first, and they need ConfigReader
 * whenever an app ID is given.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

using SELMERIA.Systems.Util;
using SELMERIA.Systems.Util.Logging;
using System.Windows.Forms;
using System.Diagnostics;
using SELMERIA.Systems.DMP.Comm.Properties;

namespace SELMERIA.Systems.DMP.Comm
{
    public class CommonDeviceManager
    {
        /// <summary>
        /// Gateway link chosen in the constructor. Every send and the dispatcher registration go
        /// through it.
        /// </summary>
        AbstractDmpComm mDmpComm = null;
        /// <summary>
        /// Created fresh for each login attempt and set by the dispatcher on MSG_USERAPP_LOGIN_OK.
        /// </summary>
        AutoResetEvent mWaitLoginFwdServerDone;

        /// <summary>
        /// One registration. DeviceID and ContentKey are stored as "" rather than null, so they can
        /// be compared without null checks.
        /// </summary>
        private class DeviceMsgHandlerNode
        {
            public String DeviceID;
            public string ContentKey;
            public DeviceAppMsgParser MsgParser;
            public Control FormControl;
            public String HandlerName;
            public RecvDeviceMsgHandler DeviceMsgHandler;
        }
        /// <summary>
        /// Static, so all instances share one list, and each constructor call replaces it with an
        /// empty one.
        /// </summary>
        static List<DeviceMsgHandlerNode> mRegisteredHandlers = null;

        Control mRecvLogCtrl;
        RecvDeviceMsgHandler mLogRecvMsgHandler;
        Control mSendLogCtrl;
        SendMsgHandler mLogSendMsgHandler;

        /// <summary>
        /// One object reused for every dispatched message, so a handler sees its fields overwritten
        /// by the next match.
        /// </summary>
        DeviceAppMsgObj mRecvDeviceAppMsg;

        XmlLogger mXmlLogger = null;
        DmpConfigReader mConfigReader = null;

        public CommonDeviceManager(String aFwdServerIP, int aFwdServerPort)
        {
            // Any exception during setup is traced and swallowed, so the caller still gets an
            // instance.
            using (MxTrace xTrace = new MxTrace())
            {
                try
                {
                    // The setting defaults to false, which selects the networked DmpComm.
                    if (MxUtil.GetAppSettingInAppConfig("UsingFakeDevice", false) == true)
                        mDmpComm = new DmpComm4FakeDevice();
                    else
                        mDmpComm = new DmpComm(aFwdServerIP, aFwdServerPort);

                    // The list must exist before the dispatcher is registered, because the
                    // dispatcher iterates it.
                    mRegisteredHandlers = new List<DeviceMsgHandlerNode>();
                    mDmpComm.RegisterMsgHandler(DeviceMsgDispatcher);
                    mRecvLogCtrl = null;
                    mLogRecvMsgHandler = null;
                    mSendLogCtrl = null;
                    mLogSendMsgHandler = null;

                    mRecvDeviceAppMsg = new DeviceAppMsgObj();
                    mXmlLogger = null;
                }
                catch (Exception ex)
                {
                    xTrace.WriteErrorLine("exception:" + ex.ToString() + "\nexceptoin stack:" + ex.StackTrace);
                }
            }
        }

        public void SetupFileLogger(String aFilename)
        {
            mXmlLogger = new XmlLogger(aFilename);
        }

        /// <summary>
        /// Returns true only if the MSG_USERAPP_LOGIN_OK reply arrives within 5000 ms. The
        /// dispatcher sets the event when that reply is seen.
        /// </summary>
        public Boolean ConnectToLocalGateway()
        {
            //try to connect to local gateway
            if (mDmpComm.ConnectToLocalGateway() == false) 
                return false;

            //and login to local gateway
            if (mWaitLoginFwdServerDone != null)
                mWaitLoginFwdServerDone.Close();
            // The event is created before the login is sent, so a reply that arrives quickly is
            // still caught.
            mWaitLoginFwdServerDone = new AutoResetEvent(false);
            mDmpComm.SendMsgToLocalGateway((int)EnumDmpMessageID.MSG_USERAPP_LOGIN, "MNGR");
            // A timeout returns false. The second argument makes no synchronization-context exit.
            return mWaitLoginFwdServerDone.WaitOne(5000, false);
        }

        public void DisconnectFromLocalGateway()
        {
            mDmpComm.DisconnectFromLocalGateway();
        }

        public void RegisterGuiHandler(String aDeviceID, String aContentKey, DeviceAppMsgParser aMsgParser, 
                                       Control aCtrl, RecvDeviceMsgHandler aHandler, Boolean aReplaceOldHanlder)
        {
            using (MxTrace xTrace = new MxTrace())
            {
                // Normalizing to "" means the Equals call below never runs on a null, because
                // stored IDs are never null.
                if (aDeviceID == null)
                    aDeviceID = "";
                String xContentKey = aContentKey;
                if (xContentKey == null)
                    xContentKey = "";

                String xHandlerTag = aHandler == null ? "" : aHandler.Method.Name;
                String xParserName = aMsgParser == null ? "" : aMsgParser.Method.Name;
                String xCtrlName = aCtrl == null ? "" : aCtrl.Name;

                // The scan runs from the end, so the newest registration for a device is checked
                // first.
                for (int i = mRegisteredHandlers.Count; i > 0; i--)
                {
                    DeviceMsgHandlerNode xNode = mRegisteredHandlers[i - 1];
                    if (xNode.DeviceID.Equals(aDeviceID) == true)
                    {
                        // A null key is compared as "", the form it is stored in.
                        if (xNode.FormControl == aCtrl &&
                            xNode.DeviceMsgHandler == aHandler &&
                            xNode.ContentKey == xContentKey &&
                            xNode.MsgParser == aMsgParser)
                        {
                            //reuse old handler
                                xTrace.WriteInfoLine("Reuse old handler.  DeviceID=" + aDeviceID + ",Handler=" + xHandlerTag + ",FormControl=" + xCtrlName + ",ContentKey=" + xContentKey + ",MsgParser=" + xParserName);                            
                            return;
                        }
                        else if (aReplaceOldHanlder == true)
                        {
                            // Only the handler and control are replaced. The node keeps its
                            // ContentKey and MsgParser. For example, with node (A, "5", F1, h1), a
                            // call with (A, "7", F2, h2, true) updates it to (A, "5", F2, h2), and
                            // no node for "7" is added.
                            xNode.DeviceMsgHandler = aHandler;
                            xNode.FormControl = aCtrl;
                            xTrace.WriteInfoLine("Update old handler. DeviceID=" + aDeviceID + ",Handler=" + xHandlerTag + ",FormControl=" + xCtrlName + ",ContentKey=" + xContentKey + ",MsgParser=" + xParserName);
                            return;
                        }
                    }
                }

                //create a new handler
                DeviceMsgHandlerNode xNewNode = new DeviceMsgHandlerNode();
                xNewNode.DeviceID = aDeviceID;
                xNewNode.DeviceMsgHandler = aHandler;
                // The dispatcher uses HandlerName only when a control is set and DeviceMsgHandler
                // is null.
                xNewNode.HandlerName = null;
                xNewNode.FormControl = aCtrl;
                xNewNode.ContentKey = xContentKey;
                xNewNode.MsgParser = aMsgParser;
                mRegisteredHandlers.Add(xNewNode);
                
                xTrace.WriteInfoLine("New DeviceID=" + aDeviceID + ",Handler=" + xHandlerTag + ",FormControl=" + xCtrlName + ",ContentKey=" + xContentKey + ",MsgParser=" + xParserName);
            }
        }

        public void UnregisterHandlersByDevice(String aDeviceID)
        {
            using (MxTrace xTrace = new MxTrace())
            {
                for (int i = mRegisteredHandlers.Count; i > 0; i--)
                {
                    DeviceMsgHandlerNode xNode = mRegisteredHandlers[i - 1];
                    // The ID is not normalized here, so a null aDeviceID matches no stored node.
                    if (xNode.DeviceID == aDeviceID)
                    {
                        // Walking backwards keeps the remaining indices valid after each removal.
                        mRegisteredHandlers.Remove(xNode);
                    }
                }
            }
        }

        /// <summary>
        /// Removes only registrations that match all five fields. As in RegisterGuiHandler, a null
        /// aContentKey matches a key stored as "".
        /// </summary>
        public void UnregisterGuiHandler(String aDeviceID, String aContentKey, DeviceAppMsgParser aMsgParser,
                                         Control aCtrl, RecvDeviceMsgHandler aHandler)
        {
            using (MxTrace xTrace = new MxTrace())
            {
                if (aDeviceID == null)
                    aDeviceID = "";
                String xContentKey = aContentKey;
                if (xContentKey == null)
                    xContentKey = "";

                String xHandlerTag = aHandler == null ? "" : aHandler.Method.Name;
                String xParserName = aMsgParser == null ? "" : aMsgParser.Method.Name;
                String xCtrlName = aCtrl == null ? "" : aCtrl.Name;

                for (int i = mRegisteredHandlers.Count; i > 0; i--)
                {
                    DeviceMsgHandlerNode xNode = mRegisteredHandlers[i - 1];
                    if (xNode.DeviceID.Equals(aDeviceID) == true &&
                        xNode.FormControl == aCtrl &&
                        xNode.DeviceMsgHandler == aHandler &&                        
                        xNode.ContentKey == xContentKey &&
                        xNode.MsgParser == aMsgParser)
                    {
                        // Every matching duplicate is removed, because the backward loop continues
                        // after a removal.
                        mRegisteredHandlers.RemoveAt(i - 1);
                    }
                }
            }
        }

        /// <summary>
        /// The send log records the message under aMsgID.
        /// </summary>
        public void SendToLocalGateway(int aMsgID, String aParam)
        {
            using (MxTrace xTrace = new MxTrace())
            {
                mDmpComm.SendMsgToLocalGateway(aMsgID, aParam);

                if (mSendLogCtrl != null)
                {
                    // The log callback is passed by its method name on the control, with the ID
                    // and parameter as arguments.
                    SafeInvokeHelper.Invoke(mSendLogCtrl, mLogSendMsgHandler.Method.Name, new Object[] { aMsgID, aParam });
                }
            }
        }

        public void SendToDevice(String aDeviceID, String aAppID, String aMsg)
        {
            using (MxTrace xTrace = new MxTrace())
            {
                // The device ID is quoted and followed by a space and the message, so ("D1",
                // "PING") becomes "\"D1\" PING".
                String xParam = "\"" + aDeviceID + "\"" + " " + aMsg;

                int xMsgID = (int)EnumDmpMessageID.MSG_AGENT_TO_PROXY;
                mDmpComm.SendMsgToLocalGateway(xMsgID, xParam);

                if (mSendLogCtrl != null)
                {
                    SafeInvokeHelper.Invoke(mSendLogCtrl, mLogSendMsgHandler.Method.Name, new Object[] { xMsgID, xParam });
                }
            }
        }

        /*** for log ***/
        public Log WriteLog(LogType aType, String aAppID, String aDeviceID, DateTime aTime, String aMsg, LogStatus aStatus, String aDetail)
        {
            if (mXmlLogger == null)
                return null;

            String xAppName;
            // With no app ID, the name is the DMP resource name in parentheses. Otherwise it is
            // the app's "Show" attribute from mConfigReader, or "" if that attribute is missing.
            if (aAppID == null || aAppID.Length < 1)
            {
                xAppName = "(" + Resources.DVSCOMM_LOG_DMP_NAME + ")";
            } 
            else
            {
                xAppName = mConfigReader.GetDmpAppAttrByAppID(aAppID, "Show");
                if (xAppName == null)
                    xAppName = "";
            }

            String xDeviceID = aDeviceID;
            if (aDeviceID == null || aDeviceID.Length < 1)
            {
                // A missing device is shown as the localhost resource name in parentheses.
                xDeviceID = "(" + Resources.DVSCOMM_LOG_LOCALHOST_NAME + ")";
            }

            Log xLog = new Log();
            // The result has the form "name:device", for example "(DMP name):D1" when the app ID
            // is null.
            xLog.Application = xAppName + ":" + xDeviceID;
            xLog.LogTime = aTime;
            xLog.LogType = aType;
            xLog.Message = aMsg;
            xLog.Details = aDetail;
            xLog.Status = aStatus;
            mXmlLogger.Log(xLog);
            return xLog;
        }

        public List<Log> ReadLogs()
        {
            if (mXmlLogger == null)
                return null;

            return mXmlLogger.GetLogs();
        }

        public int GetLogSize()
        {
            if (mXmlLogger == null)
                return 0;

            // The size is found by fetching the whole log list and counting it.
            return mXmlLogger.GetLogs().Count;
        }

        public DmpConfigReader ConfigReader
        {
            get { return mConfigReader; }
            set { mConfigReader = value; }
        }


        /** Private **/
        void DeviceMsgDispatcher(Object aSender, DmpCommMessage aRecvMsg)
        {
            using (MxTrace xTrace = new MxTrace())
            {
                try
                {

                    DeviceMsgHandlerNode xDmhn = null;
                    String xDevID = "";
                    // By default the numeric message ID serves as the content key.
                    String xMessageKey = "" + aRecvMsg.MsgID;
                    String xMessageContent = aRecvMsg.Content;
                    ArrayList xParams = null;

                    xTrace.WriteInfoLine("aRecvMsg=" + aRecvMsg.MsgID + ", aRecvMsg.Content=" + aRecvMsg.Content);
                    // Message 99 carries the device ID and the payload in its content. The key is
                    // cleared so that handler parsers can derive one.
                    if (aRecvMsg.MsgID == 99)
                    {                        
                        // The content is split into at most two parameters: the device ID and the
                        // remaining payload.
                        xParams = DvsMsgUtil.GetParamsArray(aRecvMsg.Content, 2);
                        if (xParams.Count < 2)
                        {
                            xTrace.WriteErrorLine(" **** the message format is wrong, the number of arguments should be at least 2");
                            return;
                        }

                        xDevID = (String)xParams[0];
                        xMessageContent = (String)xParams[1];
                        xMessageKey = "";
                    }
                    for (int i = 0; i < mRegisteredHandlers.Count; i++)
                    {
                        xDmhn = mRegisteredHandlers[i];
                        // A parser runs only while the key is still empty. Once one sets a key,
                        // its key and rewritten content apply to every later node.
                        if (xMessageKey.Length < 1 && xDmhn.MsgParser != null)
                        {
                            xDmhn.MsgParser(xMessageContent, ref xMessageKey, ref xMessageContent);
                        }
                        // Nodes stored with key "" receive only messages whose key is still empty
                        // at this point.
                        if (xDmhn.ContentKey != xMessageKey)
                        {
                            continue;
                        }
                        // The device filter applies only when both the message and the node carry
                        // a device ID. Non-99 messages have an empty ID, so they reach every node
                        // with the matching key.
                        if (xDevID != null && xDevID.Length > 0)
                        {
                            if (xDmhn.DeviceID != null && xDmhn.DeviceID.Length > 0)
                            {
                                if (xDmhn.DeviceID != xDevID)
                                {
                                    continue;
                                }
                            }
                        }

                        DeviceAppMsgObj xDevAppMsg = mRecvDeviceAppMsg;
                        xDevAppMsg.DeviceID = xDevID;
                        xDevAppMsg.Key = xMessageKey;
                        xDevAppMsg.Content = xMessageContent;

                        String xStrMsgKey = "";
                        // The trace label adds the key and its enum name, for example "(5<enum
                        // name>) ".
                        if (xMessageKey != null && xMessageKey.Length > 0)
                        {
                            xStrMsgKey = "(" + xMessageKey + "<" + ((EnumDmpMessageID)Convert.ToInt32(xMessageKey)).ToString() + ">) ";
                        }
                        xTrace.WriteInfoLine("aRecvmsg.MsgID=(" + aRecvMsg.MsgID + ") " + ((EnumDmpMessageID)(aRecvMsg.MsgID)).ToString() + ", content=" + xStrMsgKey + aRecvMsg.Content);

                        // A node without a control has its handler called on the thread that
                        // raised the message.
                        if (xDmhn.FormControl == null)
                        {
                            if (xDmhn.DeviceMsgHandler != null)
                                xDmhn.DeviceMsgHandler(this, xDevAppMsg);
                            continue;
                        }
                        else
                        {
                            if (xDmhn.DeviceMsgHandler != null)
                            {
                                xTrace.WriteInfoLine("invoke callback, dmhn.FormControl=" + xDmhn.FormControl.Name + ", dmhn.DeviceMsgHandler.Method.Name=" + xDmhn.DeviceMsgHandler.Method.Name);
                                // The control receives the handler's method name and the arguments
                                // rather than the delegate itself.
                                SafeInvokeHelper.Invoke(xDmhn.FormControl, xDmhn.DeviceMsgHandler.Method.Name, new Object[] { this, xDevAppMsg });
                            }
                            else
                            {
                                xTrace.WriteInfoLine("invoke callback, dmhn.FormControl=" + xDmhn.FormControl.Name + ", dmhn.HandlerName=" + xDmhn.HandlerName);
                                SafeInvokeHelper.Invoke(xDmhn.FormControl, xDmhn.HandlerName, new Object[] { this, xDevAppMsg });
                            }
                            // Received messages are logged only for nodes bound to a control.
                            if (mRecvLogCtrl != null)
                            {
                                SafeInvokeHelper.Invoke(mRecvLogCtrl, mLogRecvMsgHandler.Method.Name, new Object[] { this, xDevAppMsg });
                            }
                        }
                    }

                    // The login signal fires only after all handlers have run for this message.
                    switch (aRecvMsg.MsgID)
                    {
                        case (int)EnumDmpMessageID.MSG_USERAPP_LOGIN_OK:
                            mWaitLoginFwdServerDone.Set();
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // An exception from any handler lands here. It ends the loop and skips the
                    // login signal.
                    xTrace.WriteErrorLine("exception:" + ex.ToString() + "\nexceptoin stack:" + ex.StackTrace);
                }
            }
        }
    }
}
