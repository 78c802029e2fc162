/*
 * Keeps one DeviceAppManager per application ID and sends everything else to a single
 * CommonDeviceManager built from the forward server address and port. Each DeviceAppManager it
 * creates is handed that same CommonDeviceManager instance. Device agents are reached in two
 * steps: find the manager for the AppID, then ask that manager for the device. Only
 * AddOrGetAppManagerByAppID and AddOrUpdateDeviceAgent create managers; the plain lookups return
 * null or do nothing for an unknown AppID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using SELMERIA.Systems.Util;
using SELMERIA.Systems.Util.Logging;

namespace SELMERIA.Systems.DMP.Comm {
    public class DmpDeviceManager {
        /// <summary>
        /// Searched one by one by AppID. AddOrGetAppManagerByAppID keeps it to one entry per AppID,
        /// since AddAppManagerByAppID itself does not check.
        /// </summary>
        private List<DeviceAppManager> mAppManagerList;
        private CommonDeviceManager mCommonManager;
        private String mBuildNumber = "";
        private String mStartupPath = "";

        public DmpDeviceManager(String aFwdServerIP, int aFwdServerPort) {
            mAppManagerList = new List<DeviceAppManager>();
            mCommonManager = new CommonDeviceManager(aFwdServerIP, aFwdServerPort);
            // Starts as the process's current working directory at construction time; the
            // StartupPath setter can replace it.
            mStartupPath = System.Environment.CurrentDirectory;
        }

        public DmpConfigReader ConfigReader {
            set { mCommonManager.ConfigReader = value; }
            get { return mCommonManager.ConfigReader; }
        }

        public String BuildNumber {
            set { mBuildNumber = value; }
            get { return mBuildNumber; }
        }

        public String StartupPath {
            set { mStartupPath = value; }
            get { return mStartupPath; }
        }

        public void SendToLocalGateway(int aMsgID, String aArgs) {
            mCommonManager.SendToLocalGateway(aMsgID, aArgs);
        }

        public bool ConnectToLocalGateway() {
            return mCommonManager.ConnectToLocalGateway();
        }

        public void DisconnectFromLocalGateway() {
            mCommonManager.DisconnectFromLocalGateway();
        }


        private DeviceAppManager GetAppManagerByAppID(String aAppID) {
            // Returns the first manager whose AppID equals aAppID by string value, or null when
            // none matches.
            return mAppManagerList.Find(delegate(DeviceAppManager arg) { return arg.AppID == aAppID; });
        }

        public DeviceAppManager AddOrGetAppManagerByAppID(String aAppID) {
            DeviceAppManager aDM = GetAppManagerByAppID(aAppID);
            if (aDM != null) {
                return aDM;
            }

            return AddAppManagerByAppID(aAppID);
        }

        /// <summary>
        /// Appends without looking for an existing AppID, so it is called only after a failed
        /// lookup.
        /// </summary>
        private DeviceAppManager AddAppManagerByAppID(String aAppID) {
            DeviceAppManager aNewDM = new DeviceAppManager(aAppID, mCommonManager);
            this.mAppManagerList.Add(aNewDM);

            return aNewDM;
        }

        public DeviceAppAgent GetDeviceAppAgent(String aAppID, String aDeviceID) {
            DeviceAppManager aDM = GetAppManagerByAppID(aAppID);
            // An unknown AppID yields null rather than creating a manager, so callers must check
            // the result.
            if (aDM == null)
                return null;

            return aDM.GetDeviceAgentByDeviceID(aDeviceID);
        }

        public DeviceAppAgent AddOrUpdateDeviceAgent(String aAppID, DeviceInfo aDI) {
            //Just accept any AppID...
            DeviceAppManager aDM = AddOrGetAppManagerByAppID(aAppID);
            // The manager is created on demand first, so this always reaches a DeviceAppManager
            // whatever AppID is given.
            return aDM.AddOrUpdateDeviceAgent(aDI);
        }

        public void RemoveUnusedAgent(String aAppID, ArrayList aDeviceInfoList) {
            DeviceAppManager aDM = GetAppManagerByAppID(aAppID);
            // With no manager for this AppID there are no agents to prune.
            if (aDM == null)
                return;
            
            aDM.RemoveUnusedAgentByDeviceList(aDeviceInfoList);
        }

        // Variant Message Handler(for GUI)
        public void RegisterGuiHandler(int aMsgID, Control aCtrl, RecvDeviceMsgHandler aHandler, bool aReplaceOldHanlder) {
            // The message ID is passed as its decimal text, for example 15 becomes "15". An empty
            // string and null fill the other two identifier arguments.
            this.mCommonManager.RegisterGuiHandler("", aMsgID + "", null, aCtrl, aHandler, aReplaceOldHanlder);
        }

        public void SetupFileLogger(String aFilename)
        {
            mCommonManager.SetupFileLogger(aFilename);
        }

        public Log WriteLog(LogType aType, String aAppID, String aDeviceID, DateTime aTime, String aMsg, LogStatus aStatus, String aDetail)
        {
            return mCommonManager.WriteLog(aType,aAppID,aDeviceID,aTime,aMsg,aStatus,aDetail);
        }

        public List<Log> ReadLogs()
        {
            return mCommonManager.ReadLogs();
        }

        public int GetLogSize()
        {
            return mCommonManager.GetLogSize();
        }

    }
}
