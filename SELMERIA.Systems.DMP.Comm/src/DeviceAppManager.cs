/*
 * Keeps, for one application ID, a list of per-device agents, and forwards GUI handler
 * registration, sending, logging and configuration calls to a shared CommonDeviceManager, adding
 * this application's ID or message parser to each. Every lookup, add and update goes through
 * GetOrAddDeviceAgentByDeviceInfo, which re-sorts the agent list and binary-searches it with a
 * probe agent, so callers never keep the list in any order. Agents are added only by
 * AddOrUpdateDeviceAgent. They are removed only on request: one agent at a time, or every agent
 * whose device is absent from a list the GUI supplies. Each register or unregister call passes on
 * the parser in place at that moment.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using SELMERIA.Systems.Util;
using SELMERIA.Systems.Util.Logging;

namespace SELMERIA.Systems.DMP.Comm
{
    public class DeviceAppManager
    {
        private string mAppID;
        private CommonDeviceManager mDeviceManager;
        /// <summary>
        /// Agents known to this application; the list is re-sorted in place on every lookup, so its
        /// order between calls carries no meaning.
        /// </summary>
        private List<DeviceAppAgent> mRecvDeviceAgentList;
        private DeviceAppMsgParser mMsgParser;

        public DeviceAppManager(string aAppID, CommonDeviceManager aDeviceManager)
        {
            mAppID = aAppID;
            mDeviceManager = aDeviceManager;
            mRecvDeviceAgentList = new List<DeviceAppAgent>();
            // Null until the MsgParser setter runs; the handler forwarding methods pass it on as
            // it stands, null included.
            mMsgParser = null;
        }

        public string AppID
        {
            get
            {
                return mAppID;
            }
        }

        public DeviceAppMsgParser MsgParser
        {
            get
            {
                return mMsgParser;
            }
            set
            {
                mMsgParser = value;
            }
        }

        /// <summary>
        /// let GUI function to call this function -- remove agent by using aDiList.
        /// </summary>
        /// <param name="aDiList"></param>
        public void RemoveUnusedAgentByDeviceList(ArrayList aDiList)
        {
            // Walks backward so that RemoveAt only shifts entries already visited.
            for (int i = mRecvDeviceAgentList.Count; i > 0; --i)
            {
                DeviceAppAgent dag = mRecvDeviceAgentList[i-1];
                // ArrayList.BinarySearch needs a sorted list, so the caller's list is sorted in
                // place and the caller sees it reordered afterwards.
                aDiList.Sort();
                int aFoundIdx = aDiList.BinarySearch(dag.DeviceInfo);
                // A negative index means the agent's device is not in the list, so the agent is
                // dropped.
                if (aFoundIdx < 0)
                {
                    mRecvDeviceAgentList.RemoveAt(i - 1);
                }
            }
        }

        /// <summary>
        /// Remove one DeviceAppAgent from the list.
        /// </summary>
        /// <param name="aDA"></param>
        public void RemoveDeviceAgent(DeviceAppAgent aDA)
        {
            mRecvDeviceAgentList.Remove(aDA);
        }

        public DeviceAppAgent GetDeviceAgentByDeviceID(string aDID)
        {
            // A probe carrying only the device ID; it is never stored, because this lookup passes
            // false for adding.
            DeviceInfo di = new DeviceInfo();
            di.DeviceID = aDID;
            return GetOrAddDeviceAgentByDeviceInfo(di, false, false);
        }

        private DeviceAppAgent GetDeviceAgentByDeviceInfo(DeviceInfo aDI)
        {
            return GetOrAddDeviceAgentByDeviceInfo(aDI, false, false);
        }

        public DeviceAppAgent AddOrUpdateDeviceAgent(DeviceInfo aDI)
        {
            return GetOrAddDeviceAgentByDeviceInfo(aDI, true, true);
        }

        /// <summary>
        /// Changes only an agent that already exists and returns null otherwise; an unknown device
        /// ID is not added.
        /// </summary>
        public DeviceAppAgent UpdateDeviceStatus(string aDID, int aStatus)
        {
            DeviceAppAgent dag = GetDeviceAgentByDeviceID(aDID);
            if (dag != null)
            {
                dag.DeviceInfo.Status = aStatus;
            }
            return dag;
        }

        public void RegisterGuiHandler(string aDeviceID, string aContentKey,
            Control aCtrl, RecvDeviceMsgHandler aHandler, bool aReplaceOldHanlder)
        {
            mDeviceManager.RegisterGuiHandler(aDeviceID, aContentKey, mMsgParser, aCtrl, aHandler, aReplaceOldHanlder);
        }

        public void SendToDevice(string aDeviceID, string aMsg)
        {
            // The message goes out tagged with this manager's application ID.
            mDeviceManager.SendToDevice(aDeviceID, mAppID, aMsg);
        }

        public void UnregisterHandlers(string aDeviceID, string aContentKey, Control aCtrl, RecvDeviceMsgHandler aHandler)
        {
            mDeviceManager.UnregisterGuiHandler(aDeviceID, aContentKey, mMsgParser, aCtrl, aHandler);
        }

        public void UnregisterHandlersByDevice(string aDeviceID)
        {
            mDeviceManager.UnregisterHandlersByDevice(aDeviceID);
        }

        public void SendToLocalGateway(int aMsgID, string aParam)
        {
            mDeviceManager.SendToLocalGateway(aMsgID, aParam);
        }

        public Log WriteLog(LogType aType, string aDeviceID, DateTime aTime,
            string aMsg, LogStatus aStatus, string aDetail)
        {
            return mDeviceManager.WriteLog(aType, mAppID, aDeviceID, aTime, aMsg, aStatus, aDetail);
        }

        public int GetLogSize()
        {
            return mDeviceManager.GetLogSize();
        }

        public string GetDmpAppFormAttrConfig(string aAttrName)
        {
            return mDeviceManager.ConfigReader.GetDmpAppFormAttrByAppID(mAppID, aAttrName);
        }

        public string GetDmpAppFuncFormAttrConfig(string aKey, string aAttrName)
        {
            return mDeviceManager.ConfigReader.GetDmpAppFuncFormAttrByIDs(mAppID, aKey, aAttrName);
        }

        private int GetAgentIndex(DeviceInfo aDI)
        {
            // The probe agent exists only to be compared; BinarySearch returns a negative number
            // when no equal agent is found.
            DeviceAppAgent dagCmp = new DeviceAppAgent(this, aDI);
            mRecvDeviceAgentList.Sort(); // sort by DeviceID
            return mRecvDeviceAgentList.BinarySearch(dagCmp);
        }

        private DeviceAppAgent GetOrAddDeviceAgentByDeviceInfo(DeviceInfo aDI,
            bool aAddNew, bool aUpdateWholeData)
        {
            // Both flags false gives a pure lookup and both true gives add-or-refresh; the callers
            // in this class never mix them.
            int fIdx = GetAgentIndex(aDI);
            if (fIdx < 0)
            {
                if (aAddNew)
                {
                    // The new agent gets its own DeviceInfo constructed from aDI rather than aDI
                    // itself.
                    DeviceInfo di = new DeviceInfo(aDI);
                    DeviceAppAgent da = new DeviceAppAgent(this, di);
                    // Appended unsorted; the next GetAgentIndex call sorts the list again before
                    // searching.
                    mRecvDeviceAgentList.Add(da);
                    return da;
                }
                else
                    return null;
            }
            else
            {
                DeviceAppAgent da = mRecvDeviceAgentList[fIdx];
                // With aUpdateWholeData the existing agent's DeviceInfo takes in aDI through
                // UpdateDeviceInfo, so the agent object itself is kept.
                if (aUpdateWholeData) da.DeviceInfo.UpdateDeviceInfo(aDI);
                return da;
            }
        }

    }
}
