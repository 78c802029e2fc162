/*
 * Simulates a device gateway in memory. Requests queued as text are answered by a fixed set of
 * FakeDevice objects, and the answers go out as DmpCommMessage replies to one registered handler.
 * SendMsgToFwdServer appends a request string under a lock, and a background thread started by
 * ConnectToMsgFwdServer runs FakeMsgDispatch. That loop takes the oldest request, parses its
 * parameters and routes it by message ID to the addressed FakeDevice or answers it directly, then
 * delivers the collected replies one by one through callbackMsgHandler. A request wrapped in an
 * agent-to-proxy header names its target device, and that choice persists for later unwrapped
 * requests. While the queue is empty the loop polls and periodically pushes clock info from every
 * device; replies built while no handler is registered are dropped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using SELMERIA.Systems.Util;

namespace SELMERIA.Systems.DMP.Comm
{
    public class FakeDeviceMngr
    {
        /// <summary>
        /// The simulated devices, fixed at construction; every lookup by device ID searches this
        /// list.
        /// </summary>
        List<FakeDevice> mFakeDeviceList;
        /// <summary>
        /// Pending request strings, each the message type, a space, then its parameters;
        /// SendMsgToFwdServer appends under a lock on this list and the dispatch loop consumes the
        /// head.
        /// </summary>
        List<string> mSendMsgList;
        /// <summary>
        /// The devices selected by 121 for the next 122 upload.
        /// </summary>
        List<FakeDevice> mUploadDeviceList = new List<FakeDevice>();
        /// <summary>
        /// Receives every reply; while null, replies are still built and logged but delivered
        /// nowhere.
        /// </summary>
        RecvMsgHandler mMsgHandler;

        public FakeDeviceMngr()
        {
            mFakeDeviceList = new List<FakeDevice>();
            mSendMsgList = new List<string>();

            // The five device IDs are distinct, so the first match found by
            // GetFakeDeviceByDeviceID is the only match.
            mFakeDeviceList.Add(new FakeDevice("FakeID_153:MNGR", "0", "UC-7410-CE", "Intel(R) IXP422", 93772, 15544, "V1.2.3", "Windows CE 5.0", "Additional data"));
            mFakeDeviceList.Add(new FakeDevice("FakeID_154:MNGR", "0", "UC-7420-CE", "Intel(R) IXP422", 91040, 15544, "V1.2.5", "Windows CE 5.0", "Additional data"));
            mFakeDeviceList.Add(new FakeDevice("FakeID_27-1:MNGR", "0", "DA-662-CE", "Intel(R) IXP4XX", 92368, 15544, "V1.1", "Windows CE 5.0", "Additional data"));
            mFakeDeviceList.Add(new FakeDevice("FakeID_153:PTCV", "0", "UC-7410-CE", "Intel(R) IXP422", 93772, 15544, "V1.2.3", "Windows CE 5.0", "Additional data"));
            mFakeDeviceList.Add(new FakeDevice("FakeID_27-1:PTCV", "0", "DA-662-CE", "Intel(R) IXP4XX", 92368, 15544, "V1.1", "Windows CE 5.0", "Additional data"));
        }


        /// <summary>
        /// Runs for the life of the thread started by ConnectToMsgFwdServer; the outer loop has no
        /// exit.
        /// </summary>
        public void FakeMsgDispatch()
        {
            using (MxTrace t = new MxTrace())
            {
                // Idle polling: every empty-queue pass sleeps 250 ms, and after 60 * 1000 / 250 =
                // 240 such passes the clock broadcast below fires.
                int scanFreq_ms = 250;
                int scanAllDeviceStatus = 0;
                int scanAllDeviceStatus_sec = 60;
                DmpCommMessage rmsg;

                string fDID = null;
                string rName = null;
                string rPwd = null;
                string rDirName = null;

                // Holds the DmpCommMessage replies for the request being handled; the FakeDevice
                // methods append to it.
                ArrayList fReplyList = new ArrayList();
                // Declared outside the loop, like fDID, so a request without the agent-to-proxy
                // header acts on the device named by the last header seen, or on null before any
                // header.
                FakeDevice fCurFakeDevice = null;

                // Requests are handled one at a time in arrival order; the head is removed after
                // its replies are sent. A request that throws gets no reply and is removed too.
                while (true)
                {
                    if (mSendMsgList != null && mSendMsgList.Count > 0)
                    {
                        try
                        {
                        int k = 0;
                        // The raw request is split into parameters; k is the read cursor, and
                        // every case below advances it past what it consumes.
                        ArrayList paramList = DvsMsgUtil.GetParamsArray(mSendMsgList[0]);
                        // A non-numeric first parameter throws here and lands in the catch below.
                        int fSendMsgType = Convert.ToInt32(paramList[k++]);
                        // Wrapped form: header ID, device ID, then the real message ID; for
                        // example header, FakeID_153:MNGR, MSG_PROXY_LOGIN, user, password leaves
                        // k at 3, on the user name.
                        if (fSendMsgType == (int)EnumDmpMessageID.MSG_AGENT_TO_PROXY)
                        {
                            fDID = ((string)paramList[k++]).Trim();
                            // The inner ID replaces the header ID, so the switch sees the real
                            // request type.
                            fSendMsgType = Convert.ToInt32(paramList[k++]);
                            // Stays null for an unknown device ID, and the device cases below then
                            // throw on the call and get no reply.
                            fCurFakeDevice = GetFakeDeviceByDeviceID(fDID);
                        }
                        
                        // Cases read their arguments from paramList at k onward; reading past the
                        // end throws, and the request gets no reply.
                        switch (fSendMsgType)
                        {
                            // Login sends one OK reply, then for MNGR and then PTCV a device info
                            // reply for each device whose IsAppIDContained accepts that ID, each
                            // group closed by an end marker.
                            case (int)EnumDmpMessageID.MSG_USERAPP_LOGIN: // login
                                MakeFakeMsgAndAddToList(EnumDmpMessageID.MSG_USERAPP_LOGIN_OK, "\"MNGR\"", fReplyList);
                                foreach (FakeDevice fd in mFakeDeviceList)
                                {
                                    if (fd.IsAppIDContained("MNGR"))
                                    {
                                        MakeFakeMsgAndAddToList(EnumDmpMessageID.MSG_DEVICE_INFO, fd.GetDeviceInfoReply(), fReplyList);
                                    }
                                }
                                MakeFakeMsgAndAddToList(EnumDmpMessageID.MSG_DEVICE_INFO_END, "\"MNGR\"", fReplyList);
                                foreach (FakeDevice fd in mFakeDeviceList)
                                {
                                    if (fd.IsAppIDContained("PTCV"))
                                    {
                                        MakeFakeMsgAndAddToList(EnumDmpMessageID.MSG_DEVICE_INFO, fd.GetDeviceInfoReply(), fReplyList);
                                    }
                                }
                                MakeFakeMsgAndAddToList(EnumDmpMessageID.MSG_DEVICE_INFO_END, "\"PTCV\"", fReplyList);
                                break;
                            // Same device listing as login, without the OK reply.
                            case (int)EnumDmpMessageID.MSG_DEVICE_INFO_GET: // allDevice refresh
                                foreach (FakeDevice fd in mFakeDeviceList)
                                {
                                    if (fd.IsAppIDContained("MNGR"))
                                    {
                                        MakeFakeMsgAndAddToList(EnumDmpMessageID.MSG_DEVICE_INFO, fd.GetDeviceInfoReply(), fReplyList);
                                    }
                                }
                                MakeFakeMsgAndAddToList(EnumDmpMessageID.MSG_DEVICE_INFO_END, "\"MNGR\"", fReplyList);
                                foreach (FakeDevice fd in mFakeDeviceList)
                                {
                                    if (fd.IsAppIDContained("PTCV"))
                                    {
                                        MakeFakeMsgAndAddToList(EnumDmpMessageID.MSG_DEVICE_INFO, fd.GetDeviceInfoReply(), fReplyList);
                                    }
                                }
                                MakeFakeMsgAndAddToList(EnumDmpMessageID.MSG_DEVICE_INFO_END, "\"PTCV\"", fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_PROXY_CONNECT: // connect: the device asks for the password
                                // MakeFakeMsgAndAddToList takes only EnumDmpMessageID values, so
                                // this raw-ID reply is built directly; paramList[1] is the device
                                // ID only in the wrapped form.
                                DmpCommMessage rdtMsg = new DmpCommMessage();
                                rdtMsg.MsgID = 99;
                                // A device reply, as FakeDevice builds them: the device ID, then 29.
                                rdtMsg.Content = "\"" + (string)paramList[1] + "\" 29";
                                fReplyList.Add(rdtMsg);
                                break;
                            case (int)EnumDmpMessageID.MSG_PROXY_LOGIN: // check info and reply auth OK/NG
                                // The user name is required; a missing one throws and the request
                                // gets no reply.
                                rName = ((string)paramList[k++]).Trim();
                                // An empty password leaves no parameter for it.
                                rPwd = k < paramList.Count ? ((string)paramList[k++]).Trim() : "";
                                bool authOK = fCurFakeDevice.AuthenticateFakeUser(rName, rPwd);
                                // Success answers with the function list, failure with a
                                // hand-built raw-ID reply for the device ID.
                                if (authOK)
                                {
                                    fCurFakeDevice.GetFuncList(fReplyList);
                                }
                                else
                                {
                                    rmsg = new DmpCommMessage();
                                    rmsg.MsgID = 99;
                                    rmsg.Content = "\"" + fDID + "\" 27 Failed to login! Invalid User/Password";
                                    fReplyList.Add(rmsg);
                                }

                                // Clock info follows on either outcome, after the function list or
                                // after the failure reply.
                                fCurFakeDevice.GetClockInfo(fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_SYSTEM_HOSTNAME_SET: // set host name
                                // Updates the fake device's host name without adding any reply.
                                fCurFakeDevice.DeviceInfo.HostName = ((string)paramList[k++]).Trim();
                                break;
                            case (int)EnumDmpMessageID.MSG_SYSMGR_QUERY_REQ: // system information
                                fCurFakeDevice.GetSystemInfo(fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_FMENU_QUERY: // get function list
                                fCurFakeDevice.GetFuncList(fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_UMNGR_GROUP_LIST: // get group list
                                fCurFakeDevice.GetGroupList(fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_UMNGR_USER_LIST: // get user string
                                rName = ((string)paramList[k++]).Trim();
                                fCurFakeDevice.GetUserList(rName, fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_UMNGR_GROUP_ADD: // add group
                                rName = ((string)paramList[k++]).Trim();
                                fCurFakeDevice.AddGroup(rName, fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_UMNGR_GROUP_DELETE: // del group
                                rName = ((string)paramList[k++]).Trim();
                                fCurFakeDevice.DeleteGroup(rName, fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_UMNGR_USER_ADD: // add user
                                string rVal1 = ((string)paramList[k++]).Trim(); // user name
                                rName = ((string)paramList[k++]).Trim(); // group name
                                fCurFakeDevice.AddUser(rVal1, rName, fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_UMNGR_USER_DELETE: // del user
                                string rVal2 = ((string)paramList[k++]).Trim(); // user name
                                rName = ((string)paramList[k++]).Trim(); // group name
                                fCurFakeDevice.DeleteUser(rVal2, rName, fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_CHANGE_PASSWORD: // change user pwd
                                string rAccName = ((string)paramList[k++]).Trim();
                                // Missing old or new password parameters become empty strings, the
                                // same rule as for the login password.
                                string rOldPwd = k < paramList.Count ? ((string)paramList[k++]).Trim() : "";
                                string rNewPwd = k < paramList.Count ? ((string)paramList[k++]).Trim() : "";
                                fCurFakeDevice.ChangeUserPwd(rAccName, rOldPwd, rNewPwd, fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_NETMGR_ADAPTER_NAME_GET: // network adapter names
                                fCurFakeDevice.GetAdapterNames(fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_NETMGR_ADAPTER_INFO_GET: // one adapter's settings
                                fCurFakeDevice.GetAdapterInfo(((string)paramList[k++]).Trim(), fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_NETMGR_ADAPTER_INFO_UPDATE: // set an adapter's settings: id, name, address, mask, gateway, DHCP
                                // Reads the adapter id; the k++ after it skips the name, so
                                // SetAdapterInfo gets id, address, mask, gateway and DHCP value.
                                rVal1 = ((string)paramList[k++]).Trim();
                                k++;
                                // C# evaluates arguments left to right, so the k++ reads take
                                // address, mask and gateway in order; these three are passed
                                // untrimmed, unlike the id and the DHCP value.
                                fCurFakeDevice.SetAdapterInfo(rVal1, (string)paramList[k++], (string)paramList[k++],
                                    (string)paramList[k++], ((string)paramList[k++]).Trim(), fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_NETMGR_NETWORK_RESTART: // restart the network
                                fCurFakeDevice.RestartNetwork(fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_NETMGR_DNS_INFO_GET: // an adapter's DNS servers
                                fCurFakeDevice.GetDnsList(((string)paramList[k++]).Trim(), fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_NETMGR_DNS_INFO_UPDATE: // set an adapter's DNS servers
                                rVal1 = ((string)paramList[k++]).Trim();
                                fCurFakeDevice.SetDnsList(rVal1, ((string)paramList[k++]).Trim(), fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_SERIPORTMGR_COM_INFO_GET: // serial ports
                                fCurFakeDevice.GetSerialPorts(fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_SERIPORTMGR_COM_INFO_UPDATE: // set a serial port: id, then the eight settings as 542 gives them
                                rVal1 = ((string)paramList[k++]).Trim();
                                // GetRange throws when fewer than eight parameters follow the id,
                                // so a short request gets no reply; the eight are rejoined with
                                // single spaces.
                                fCurFakeDevice.SetSerialPort(rVal1, String.Join(" ", paramList.GetRange(k, 8).ToArray()), fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_SHELL_CMD_EXEC: // shell command: the rest of the request, as typed
                                // Reads from the raw queued string rather than from paramList,
                                // parsing it again with k + 1 as the second argument and taking
                                // element k.
                                fCurFakeDevice.ExecShellCmd((string)DvsMsgUtil.GetParamsArray(mSendMsgList[0], k + 1)[k], fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_PROCMGR_QUERY_REQ:
                                fCurFakeDevice.GetProcList(fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_PROCMGR_KILL_PROC:
                                rVal2 = ((string)paramList[k++]).Trim();
                                fCurFakeDevice.KillProc(rVal2, fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_SVRICEMGR_QUERY_REQ:
                                fCurFakeDevice.GetServiceList(fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_SVRICEMGR_SETUP_SERVICE:
                                rVal1 = ((string)paramList[k++]).Trim();
                                rVal2 = ((string)paramList[k++]).Trim();
                                fCurFakeDevice.SetServiceState(rVal1, rVal2, fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_FMNGR_REMOTE_BROWSE:
                                rDirName = ((string)paramList[k++]).Trim();
                                fCurFakeDevice.BrowseDir(rDirName, fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_FMNGR_REMOTE_DELETE:
                                string rDstPath = ((string)paramList[k++]).Trim();
                                fCurFakeDevice.DeleteFile(rDstPath, fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_FMNGR_REMOTE_RMDIR:
                                rDstPath = ((string)paramList[k++]).Trim();
                                fCurFakeDevice.RemoveDir(rDstPath, fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_FMNGR_REMOTE_MKDIR:
                                rDstPath = ((string)paramList[k++]).Trim();
                                fCurFakeDevice.MakeDir(rDstPath, fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_FMNGR_REMOTE_RENAME:
                                string rOldPath = ((string)paramList[k++]).Trim();
                                string rNewPath = ((string)paramList[k++]).Trim();                                
                                fCurFakeDevice.RenamePath(rOldPath, rNewPath, fReplyList);                                
                                break;
                            case (int)EnumDmpMessageID.MSG_LAUNCHMGR_INFO_GET:
                                fCurFakeDevice.GetAutoLaunch(fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_LAUNCHMGR_INFO_UPDATE: // update: order "path" "parameters"
                            case (int)EnumDmpMessageID.MSG_LAUNCHMGR_ADD_APP: // add: order "path" "parameters"
                                rVal1 = ((string)paramList[k++]).Trim();
                                rVal2 = ((string)paramList[k++]).Trim();
                                string rParam = ((string)paramList[k++]).Trim();
                                // Both launch cases share the parsing and differ only in the
                                // device method called.
                                if (fSendMsgType == (int)EnumDmpMessageID.MSG_LAUNCHMGR_INFO_UPDATE)
                                    fCurFakeDevice.UpdateAutoLaunch(rVal1, rVal2, rParam, fReplyList);
                                else
                                    fCurFakeDevice.AddAutoLaunch(rVal1, rVal2, rParam, fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_SYSMGR_REBOOT: // reboot
                                fCurFakeDevice.Reboot(fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_SYSTEM_TIME_CPU_GET: // system time
                                fCurFakeDevice.GetSystemTime(fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_SYSTEM_TIME_CPU_SET: // set system time: year month day hour minute second
                                // Passes the six parameters from k onward untrimmed; fewer than
                                // six makes GetRange throw.
                                fCurFakeDevice.SetSystemTime(paramList.GetRange(k, 6), fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_SYSTEM_TIME_ZONE_GET: // time zones
                                fCurFakeDevice.GetTimeZoneList(fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_SYSTEM_TIME_ZONE_SET: // set time zone: "bias" "name"
                                rVal1 = ((string)paramList[k++]).Trim();
                                rVal2 = ((string)paramList[k++]).Trim();
                                fCurFakeDevice.SetTimeZone(rVal1, rVal2, fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_SYSTEM_TIME_RTC_GET: // RTC time
                                fCurFakeDevice.GetRtcTime(fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_SYSTEM_TIME_RTC_SET: // set RTC time: year month day hour minute second
                                // Same six-parameter rule as the CPU time setter.
                                fCurFakeDevice.SetRtcTime(paramList.GetRange(k, 6), fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_MXFTP_UPLOAD_MULTI: // upload: one more target device
                                // Only remembers the device; nothing is sent until the END
                                // message, and an unknown ID adds null.
                                mUploadDeviceList.Add(GetFakeDeviceByDeviceID(((string)paramList[k++]).Trim()));
                                break;
                            case (int)EnumDmpMessageID.MSG_MXFTP_UPLOAD_MULTI_END: // upload: the file goes to each selected device's directory
                                string rDeviceDir = ((string)paramList[k++]).Trim();
                                string rFilename = ((string)paramList[k++]).Trim();
                                string rLocalDir = ((string)paramList[k++]).Trim();
                                string rPurpose = ((string)paramList[k++]).Trim();
                                // rSize starts at -1, so an empty selection skips the completion
                                // message below.
                                long rSize = -1;
                                long rSent = 0;
                                foreach (FakeDevice fd in mUploadDeviceList)
                                {
                                    // Each device uploads the same file from rLocalDir into
                                    // rDeviceDir and may add its own replies before the progress
                                    // reply below.
                                    rSize = fd.UploadFile(rDeviceDir, rFilename, rLocalDir, fReplyList);
                                    // A negative size from any device stops the loop, and the
                                    // completion message is then withheld.
                                    if (rSize < 0)
                                        break;
                                    // 122 is the progress of the whole upload, for the shared window.
                                    rSent += rSize;
                                    // One progress reply per device: total = size × selected
                                    // count, sent = running sum; with three devices each returning
                                    // 1000, the total is 3000 each time and sent goes 1000, 2000,
                                    // 3000.
                                    MakeFakeMsgAndAddToList(EnumDmpMessageID.MSG_MXFTP_UPLOAD_MULTI_END, "\"" + fd.DeviceInfo.DeviceID + "\" 0 1 "
                                        + (rSize * mUploadDeviceList.Count) + " " + rSent + " \"" + rFilename + "\"", fReplyList);
                                }
                                // The selection is used once; the next upload starts from an empty
                                // list.
                                mUploadDeviceList.Clear();
                                if (rSize >= 0)
                                    MakeFakeMsgAndAddToList(EnumDmpMessageID.MSG_MXFTP_UPLOAD_ALL_COMPLETE, "\"" + rFilename + "\" \"" + rPurpose + "\"", fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_UPFIRM_GET_TARGET: // firmware upgrade: where the file goes
                                fCurFakeDevice.GetUpfirmTarget(((string)paramList[k++]).Trim(), fReplyList);
                                break;
                            case (int)EnumDmpMessageID.MSG_UPFIRM_START: // firmware upgrade: read the uploaded file
                                fCurFakeDevice.StartUpfirm(((string)paramList[k++]).Trim(), fReplyList);
                                break;
                            // Unknown IDs produce no reply, and the request is still removed from
                            // the queue.
                            default:
                                break;
                        } // end switch
                        }
                        catch (Exception ex)
                        {
                            t.WriteErrorLine("exception:" + ex.ToString() + "\nexceptoin stack:" + ex.StackTrace);
                            // Drops any replies the failed case had already collected.
                            fReplyList.Clear();
                        }

                        // fReplyList is shared across iterations, so it is cleared after every send to
                        // keep replies from one request out of the next.
                        sendFakeReplyArray(fReplyList);
                        fReplyList.Clear();
                        // The head is removed only after delivery, so a request stays at index 0
                        // throughout its handling; the lock matches the one SendMsgToFwdServer
                        // takes.
                        lock (mSendMsgList) mSendMsgList.RemoveAt(0);
                    }
                    else
                    {
                        // Only idle passes count toward the broadcast; time spent handling
                        // requests does not, and the counter keeps its value across busy periods.
                        Thread.Sleep(scanFreq_ms);
                        scanAllDeviceStatus++;
                        // The counter runs 1 to 240; at 240 the modulo is zero and it resets, so
                        // the first broadcast comes after 240 idle sleeps, not at start.
                        if ((scanAllDeviceStatus % (scanAllDeviceStatus_sec * 1000 / scanFreq_ms)) == 0)
                        {
                            scanAllDeviceStatus = 0;
                        }
                        if (scanAllDeviceStatus == 0)
                        {
                            foreach (FakeDevice fakedev in mFakeDeviceList)
                            {
                                // Every device's clock info is sent, whatever application ID it
                                // answers for.
                                fakedev.GetClockInfo(fReplyList);
                            }
                            sendFakeReplyArray(fReplyList);
                            fReplyList.Clear();
                        }
                    }
                }
            }
        }

        public void RegisterMsgHandler(RecvMsgHandler aMsgHandler)
        {
            // Replaces any earlier handler; only one handler receives replies.
            mMsgHandler = aMsgHandler;
        }

        public FakeDevice GetFakeDeviceByDeviceID(string aDID)
        {
            // Exact, case-sensitive match on DeviceID; returns null when none matches.
            return mFakeDeviceList.Find(fd => fd.DeviceInfo.DeviceID == aDID);
        }

        public void ConnectToMsgFwdServer()
        {
            // Hands this object and the method name FakeMsgDispatch to
            // SafeInvokeHelper.StartThread; nothing here opens a socket.
            SafeInvokeHelper.StartThread(this, "FakeMsgDispatch");
        }

        public void SendMsgToFwdServer(int aSendMsgType, string aMsgString)
        {
            using (MxTrace t = new MxTrace())
            {
                // Builds the queued form: message type, a space, then the caller's string, so type
                // 5 with "abc" gives "5 abc".
                string s = "" + aSendMsgType + " " + aMsgString;
                // Only enqueues; any reply arrives later on the dispatch thread.
                lock (mSendMsgList) mSendMsgList.Add(s);
            }

        }

        private void callbackMsgHandler(DmpCommMessage aMsg)
        {
            using (MxTrace t = new MxTrace())
            {
                try
                {
                    // With no handler registered the message is silently dropped.
                    if (mMsgHandler != null)
                    {
                        mMsgHandler(this, aMsg);
                    }
                }
                catch (Exception ex)
                {
                    // A throwing handler is logged and swallowed, so the dispatch loop keeps
                    // running.
                    t.WriteErrorLine("exception:" + ex.ToString() + "\nexceptoin stack:" + ex.StackTrace);
                }
            }
        }

        private void sendFakeReplyArray(ArrayList aArray)
        {
            using (MxTrace t = new MxTrace())
            {
                foreach (DmpCommMessage dcm in aArray)
                {
                    // Length is set from the character count of Content just before delivery, so
                    // the code that builds replies never sets it.
                    dcm.Length = dcm.Content.Length;
                    t.WriteInfoLine("send msg (" + dcm.MsgID + ") <" + DvsMsgUtil.GetMessageIdString(dcm.MsgID) + ">, content=" + dcm.Content);
                    callbackMsgHandler(dcm);
                    // A 100 ms pause follows every reply, so a list of eight replies takes at
                    // least 800 ms to deliver.
                    Thread.Sleep(100);
                }
            }
        }

        private void MakeFakeMsgAndAddToList(EnumDmpMessageID aMID, string aMsg, ArrayList aList)
        {
            DmpCommMessage rmsg = new DmpCommMessage();
            rmsg.MsgID = (int) aMID;
            rmsg.Content = aMsg;
            aList.Add(rmsg);
        }
    }    
}
