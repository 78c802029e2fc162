using System;
using System.Collections;
using SELMERIA.Systems.DMP.Comm;
using Microsoft.Win32;
using Shell32; // We need to add Reference to Microsoft Shell Controls
using SELMERIA.Systems.Util.Logging;
using SELMERIA.Systems.DMP.Comm.Properties;
using SELMERIA.Systems.Util;

namespace SELMERIA.Systems.DMP.Comm
{
    public class FakeDevice
    {
        public FakeDevice(String aDid, String aPort, String aModel, String aCPU,
                          int aMem, int aStorage, String aFirm, String aOS, String aExtra)
        {
            mDeviceInfo = new DeviceInfo();
            mDeviceInfo.DeviceID = aDid;
            mDeviceInfo.Model = aModel;
            mDeviceInfo.CpuType = aCPU;
            mDeviceInfo.TotalMem = Convert.ToString(aMem);
            mDeviceInfo.TotalStorage = Convert.ToString(aStorage);
            mDeviceInfo.FirmwareVersion = aFirm;
            mDeviceInfo.OS = aOS;
            mDeviceInfo.ExtraInfo = aExtra;
            mDeviceInfo.MacAddr = "";
            mDeviceInfo.HostName = aDid.Split(':')[0];

            Init();

        }
        public FakeDevice( String aDid)
        {
            if (aDid == "LocalHost")
            {
                mDeviceInfo = new DeviceInfo();

                Init();
            }

        }
        public DeviceInfo DeviceInfo
        {            
            get { return mDeviceInfo; }
        }

        private void Init()
        {
            mFakeUserGroup = new ArrayList();
            InitUserGroupList(mFakeUserGroup);

            InitDirectory();
            
        }

        private void InitUserGroupList(ArrayList aUgList)
        {
            String aCount = mDeviceInfo.DeviceID.Substring(mDeviceInfo.DeviceID.LastIndexOf('.') + 1);

            FakeUserGroupElement aUG = new FakeUserGroupElement();
            aUG.GroupName = "ftpd";
            aUG.AddUserName("admin", "admin");
            aUG.AddUserName("ftpuser", "ftpuser");
            aUG.AddUserName("fake" + aCount, "fake" + aCount);

            mFakeUserGroup.Add(aUG);

            aUG = new FakeUserGroupElement();
            aUG.GroupName = "telnetd";
            aUG.AddUserName("admin", "admin");
            aUG.AddUserName("teluser", "teluser");
            aUG.AddUserName("fake" + aCount, "fake" + aCount);
            mFakeUserGroup.Add(aUG);

            aUG = new FakeUserGroupElement();
            aUG.GroupName = "administrators";
            aUG.AddUserName("admin", "admin");
            aUG.AddUserName("fake" + aCount, "fake" + aCount);
            mFakeUserGroup.Add(aUG);
        }
        private void InitDirectory()
        {
            mShell = new Shell32.Shell();
            mRootShell = mShell.NameSpace(ShellSpecialFolderConstants.ssfDRIVES);
        }
        public String GetDeviceInfoReply()
        {
            String aStr;
            aStr = "\"" + mDeviceInfo.DeviceID + "\" "
                   + "\"" + mDeviceInfo.Model + "\" "
                   + "\"" + mDeviceInfo.FirmwareVersion + "\" "
                   + "\"" + mDeviceInfo.OS + "\" "
                   + "\"" + mDeviceInfo.MacAddr + "\" "
                   + "\"" + mDeviceInfo.HostName + "\" "
                   + "\"" + mDeviceInfo.ExtraInfo + "\"";

            return aStr;
        }
        public bool AuthenticateFakeUser(String aUname, String aPwd)
        {
            foreach (FakeUserGroupElement aUser in mFakeUserGroup)
            {
                if (aUser.GroupName.Equals("administrators"))
                {
                    return aUser.IsValidPassword(aUname, aPwd);
                }
            }
            return false;
        }
        public void GetClockInfo(ArrayList aArray)
        {
            GenerateDeviceMsgAndStore(98, "\"" + System.DateTime.Today.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString() + "\"", aArray);
        }
        public void GetSystemInfo(ArrayList aArray)
        {
            DmpCommMessage aMsg = null;

            aMsg = new DmpCommMessage();
            aMsg.MsgID = 422;
            aMsg.Content = mDeviceInfo.DeviceID + " \"Firmware Version\" \"V1.2\"";
            aMsg.Length = aMsg.Content.Trim().Length;
            aArray.Add(aMsg);

            aMsg = new DmpCommMessage();
            aMsg.MsgID = 422;
            aMsg.Content = mDeviceInfo.DeviceID + " \"CPUIDe\" \"INTEL_IXP_422\"";
            aMsg.Length = aMsg.Content.Trim().Length;
            aArray.Add(aMsg);

            aMsg = new DmpCommMessage();
            aMsg.MsgID = 422;
            aMsg.Content = mDeviceInfo.DeviceID + " \"System Time\" \"2006-07-04 18:48:49 Pacific Standard Time\"";
            aMsg.Length = aMsg.Content.Trim().Length;
            aArray.Add(aMsg);

            aMsg = new DmpCommMessage();
            aMsg.MsgID = 422;
            aMsg.Content = mDeviceInfo.DeviceID + " \"RTC Time\" \"2006-07-04 18:49:09\"";
            aMsg.Length = aMsg.Content.Trim().Length;
            aArray.Add(aMsg);

            aMsg = new DmpCommMessage();
            aMsg.MsgID = 422;
            aMsg.Content = mDeviceInfo.DeviceID + " \"RAM Memory(K)\" \"16234/16880\"";
            aMsg.Length = aMsg.Content.Trim().Length;
            aArray.Add(aMsg);

            aMsg = new DmpCommMessage();
            aMsg.MsgID = 422;
            aMsg.Content = mDeviceInfo.DeviceID + " \"RAM Disk(K)\" \"15555/16456\"";
            aMsg.Length = aMsg.Content.Trim().Length;
            aArray.Add(aMsg);

            aMsg = new DmpCommMessage();
            aMsg.MsgID = 422;
            aMsg.Content = mDeviceInfo.DeviceID + " \"Flash Disk(K)\" \"7834/8000\"";
            aMsg.Length = aMsg.Content.Trim().Length;
            aArray.Add(aMsg);

            aMsg = new DmpCommMessage();
            aMsg.MsgID = 426;
            aMsg.Length = aMsg.Content.Trim().Length;
            aMsg.Content = mDeviceInfo.DeviceID;
            aArray.Add(aMsg);
        }

        private DmpCommMessage GenerateDeviceMsgAndStore(int aMsgID, String aContent, ArrayList aArray)
        {
            DmpCommMessage aOut = new DmpCommMessage();
            aOut.MsgID = 99;
            aOut.Content = "\"" + mDeviceInfo.DeviceID + "\" " + aMsgID + " " + aContent;
            aArray.Add(aOut);
            return aOut;
        }
        public void GetFuncList(ArrayList aArray)
        {
            GenerateDeviceMsgAndStore(211, "26 \"User Management\"", aArray);
            GenerateDeviceMsgAndStore(211, "22 \"File Manager\"", aArray);
            GenerateDeviceMsgAndStore(211, "24 \"Process Manager\"", aArray);
            GenerateDeviceMsgAndStore(211, "1 \"Network Manager\"", aArray);
            GenerateDeviceMsgAndStore(211, "25 \"Serivice Manager\"", aArray);
            GenerateDeviceMsgAndStore(211, "21 \"System Manager\"", aArray);
            GenerateDeviceMsgAndStore(211, "27 \"Time Manager\"", aArray);
            GenerateDeviceMsgAndStore(211, "28 \"SerialPort Manager\"", aArray);
            GenerateDeviceMsgAndStore(211, "29 \"AutoLaunch Manager\"", aArray);
            GenerateDeviceMsgAndStore(212, "", aArray);
        }
        public void GetGroupList(ArrayList aArray)
        {
            DmpCommMessage aMsg = null;
            //group to list
            foreach (FakeUserGroupElement aUG in mFakeUserGroup)
            {
                aMsg = new DmpCommMessage();
                aMsg.MsgID = 249;
                aMsg.Content = this.DeviceInfo.DeviceID + " \"" + aUG.GroupName + "\"";
                aArray.Add(aMsg);
            }
            aMsg = new DmpCommMessage();
            aMsg.MsgID = 250;
            aMsg.Content = this.DeviceInfo.DeviceID;
            aArray.Add(aMsg);
        }

        public void GetUserList(String aGname, ArrayList aArray)
        {
            DmpCommMessage aMsg = null;
            //user to list
            foreach (FakeUserGroupElement aUG in mFakeUserGroup)
            {
                if (aUG.GroupName.Equals(aGname))
                {
                    foreach (String aUN in aUG.GetUsersArray())
                    {
                        aMsg = new DmpCommMessage();
                        aMsg.MsgID = 243;
                        aMsg.Content = this.DeviceInfo.DeviceID + " \"" + aGname + "\" \"" + aUN + "\"";
                        aArray.Add(aMsg);
                    }
                    break;
                }

            }
            aMsg = new DmpCommMessage();
            aMsg.MsgID = 244;
            aMsg.Content = this.DeviceInfo.DeviceID;
            aArray.Add(aMsg);
        }

        public void AddGroup(String aGname, ArrayList aArray)
        {
            DmpCommMessage aMsg = null;
            FakeUserGroupElement aUsergp = new FakeUserGroupElement();
            aUsergp.GroupName = aGname;
            mFakeUserGroup.Add(aUsergp);

            aMsg = new DmpCommMessage();
            aMsg.MsgID = 246;
            aMsg.Content = this.DeviceInfo.DeviceID + " " + aGname;
            aArray.Add(aMsg);

        }

        public void DeleteGroup(String aGname, ArrayList aArray)
        {
            DmpCommMessage aMsg = null;

            foreach (FakeUserGroupElement aUG in mFakeUserGroup)
            {
                if (aUG.GroupName.Equals(aGname))
                {
                    if (aUG.EmptyUserList())
                    {
                        mFakeUserGroup.Remove(aUG);
                        aMsg = new DmpCommMessage();
                        aMsg.MsgID = 247;
                        aMsg.Content = this.DeviceInfo.DeviceID + " " + aGname;
                        aArray.Add(aMsg);
                        return;

                    }
                    else
                    {
                        aMsg = new DmpCommMessage();
                        aMsg.MsgID = 100;
                        aMsg.Content = this.DeviceInfo.DeviceID + " \"Cannot delete non-empty group:" + aGname + "\"";
                        aArray.Add(aMsg);
                        return;

                    }

                }

            }//end for
            aMsg = new DmpCommMessage();
            aMsg.MsgID = 100;
            aMsg.Content = this.DeviceInfo.DeviceID + " \"Group (" + aGname + ") does not exist. \"";
            aArray.Add(aMsg);

        }
        public void AddUser(String aUname, String aGname, ArrayList aArray)
        {
            DmpCommMessage aMsg = null;
            foreach (FakeUserGroupElement aUG in mFakeUserGroup)
            {
                if (aUG.GroupName.Equals(aGname))
                {
                    aUG.AddUserName(aUname, aUname);
                    break;
                }
            }
            aMsg = new DmpCommMessage();
            aMsg.MsgID = 240;
            aMsg.Content = this.DeviceInfo.DeviceID + " " + aUname + " " + aGname;
            aArray.Add(aMsg);
        }

        public void DeleteUser(String aUname, ArrayList aArray)
        {
            DmpCommMessage aMsg = null;
            foreach (FakeUserGroupElement aUG in mFakeUserGroup)
            {
                aUG.DeleteUser(aUname);

            }
            aMsg = new DmpCommMessage();
            aMsg.MsgID = 241;
            aMsg.Content = this.DeviceInfo.DeviceID + " " + aUname;
            aArray.Add(aMsg);

        }

        public void ChangeUserPwd(String aUname, String aOldPwd, String aNewPwd, ArrayList aArray)
        {
            DmpCommMessage aMsg = null;
            bool aOk = true;
            foreach (FakeUserGroupElement aUG in mFakeUserGroup)
            {
                if (!aUG.ChangePwd(aUname, aOldPwd, aNewPwd))
                {
                    aOk = false;
                }
            }
            if (aOk)
            {
                aMsg = new DmpCommMessage();
                aMsg.MsgID = 251;
                aMsg.Content = this.DeviceInfo.DeviceID + " " + aUname;
                aArray.Add(aMsg);
            }
            else
            {
                aMsg = new DmpCommMessage();
                aMsg.MsgID = 100;
                aMsg.Content = this.DeviceInfo.DeviceID + " \"Failed to change password for user:" + aUname + "\"";
                aArray.Add(aMsg);
            }
        }
        public void GetProcList(ArrayList aArray)
        {
            using (MxTrace aTrace = new MxTrace())
            {
                int aCount = 1;

                System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcesses();

                for (int loopCnt = processes.Length - 1; loopCnt > 0; loopCnt--)
                {
                    System.Diagnostics.Process proc = processes[loopCnt - 1];

                    string outStr = "" + (aCount++) + " " + proc.Id + " " + proc.Threads.Count + " " + proc.ProcessName + " \"" + proc.WorkingSet64 / 1024 + " KB\"";
                    aTrace.WriteInfoLine(outStr);

                    GenerateDeviceMsgAndStore(402, outStr, aArray);
                }
                aTrace.WriteInfoLine("add reply_end msg");
                GenerateDeviceMsgAndStore(403, mDeviceInfo.DeviceID, aArray);
            }
        }
        public void KillProc(String aProcID, ArrayList aArray)
        {

            System.Diagnostics.Process proc = null;
            try
            {
                proc = System.Diagnostics.Process.GetProcessById(Convert.ToInt32(aProcID));
            }
            catch (ArgumentException)
            {
                proc = null;
            }
            if (proc == null)
            {
                //error
                GenerateDeviceMsgAndStore(100, "Process:" + aProcID + " is not there.", aArray);
                return;
            }

            proc.Kill();
            GenerateDeviceMsgAndStore(405, "", aArray);

        }
        public void GetServiceList(ArrayList aArray)
        {
            System.ServiceProcess.ServiceController[] svcs = System.ServiceProcess.ServiceController.GetServices();
            String aFlag;
            String aContent;

            foreach (System.ServiceProcess.ServiceController svc in svcs)
            {
                if (svc.Status == System.ServiceProcess.ServiceControllerStatus.Running)
                {
                    aFlag = "1";
                }
                else if (svc.Status == System.ServiceProcess.ServiceControllerStatus.Stopped)
                {
                    aFlag = "0";
                }
                else
                {
                    aFlag = "" + svc.Status;
                }
                aContent = "\"" + svc.ServiceName + "\" \"" + svc.DisplayName + "\" " + aFlag;
                GenerateDeviceMsgAndStore(472, aContent, aArray);
            }
            GenerateDeviceMsgAndStore(473, "", aArray);
        }
        public void SetServiceState(String aPrefix, String aState, ArrayList aArray)
        {
            System.ServiceProcess.ServiceController[] svcs = System.ServiceProcess.ServiceController.GetServices();

            foreach (System.ServiceProcess.ServiceController svc in svcs)
            {
                if (svc.ServiceName == aPrefix)
                {
                    if (aState == "1")
                        svc.Start();
                    else
                        svc.Stop();
                }
            }
        }
        private string getValidPath(string aPath)
        {
            String aDir="\\";
            if (aPath.Contains(":)"))
            {
                int extraIdx = aPath.IndexOf(":)");
                aDir = aPath.Substring(extraIdx + 2);

                if (aDir == "")
                    aDir = @"\";

                aDir = aPath[extraIdx - 1] + ":" + aDir; 
            }
            else
            {
                aDir = aPath.Substring(1) + @"\";
            }

            return aDir;
        }

        public void BrowseDir(String aPath, ArrayList aArray)
        {
            using (MxTrace aTrace = new MxTrace())
            {

                try
                {
                    Folder aFolder = null;
                    String aStrTemp = "";
                    if (aPath == @"\")
                    {
      
                        aFolder = mRootShell;
                        FolderItems aItems = aFolder.Items();
                        foreach (FolderItem aItem in aItems)
                        {
                            if (aItem.IsFolder && !aItem.Path.EndsWith(".zip"))//for subDir
                            {
                                aStrTemp = "1 0 \"" +
                                           aItem.Name + "\" \"" +
                                           aItem.ModifyDate.ToString("yyyy/MM/dd") +
                                           "\"";

                                GenerateDeviceMsgAndStore(301, aStrTemp, aArray);
                            }
                        }
                        foreach (FolderItem aItem in aItems)
                        {
                            if (aItem.IsFileSystem)
                            {
                                if (!aItem.IsFolder || aItem.Path.EndsWith(".zip"))// for file
                                {
                                    aStrTemp = "0 " + aItem.Size + " \"" +
                                                aItem.Name + "\" \"" +
                                                aItem.ModifyDate.ToString("yyyy/MM/dd") +
                                                "\"";
                                    GenerateDeviceMsgAndStore(301, aStrTemp, aArray);
                                }

                            }
                        }//end for

                        GenerateDeviceMsgAndStore(302, "", aArray);
                    }//end if
                    else
                    {

                        string aDir = getValidPath(aPath);

                        string[] dirs = System.IO.Directory.GetDirectories(aDir);

                        foreach (string aLoopDir in dirs)
                        {                            
                            System.IO.DirectoryInfo aInfo = new System.IO.DirectoryInfo(aLoopDir);
                            aStrTemp = "1 0 \"" +
                                       aInfo.Name + "\" \"" +
                                       aInfo.LastWriteTime.ToString("yyyy/MM/dd") +
                                       "\"";

                            GenerateDeviceMsgAndStore(301, aStrTemp, aArray);
                        }

                        string[] files = System.IO.Directory.GetFiles(aDir);
                        foreach (string aFile in files)
                        {
                            System.IO.FileInfo aInfo = new System.IO.FileInfo(aFile);
                            aStrTemp = "0 " + aInfo.Length + " \"" +
                                        aInfo.Name + "\" \"" +
                                        aInfo.LastWriteTime.ToString("yyyy/MM/dd") +
                                        "\"";
                            GenerateDeviceMsgAndStore(301, aStrTemp, aArray);                        
                        }

                        GenerateDeviceMsgAndStore(302, "", aArray);
                    }
                }
                catch (Exception aEx)
                {
                    aTrace.WriteErrorLine("exception:" + aEx.ToString() + "\nexceptoin stack:" + aEx.StackTrace);
                    GenerateDeviceMsgAndStore(100, aEx.ToString(), aArray);
                }
            }
        }

        public void DeleteFile(String aPath, ArrayList aArray)
        {
            using (MxTrace aTrace = new MxTrace())
            {

                try
                {
                    string aDir = getValidPath(aPath);

                    System.IO.File.Delete(aDir);
                    GenerateDeviceMsgAndStore(308, aPath, aArray);
                }
                catch (Exception aEx)
                {
                    aTrace.WriteErrorLine("exception:" + aEx.ToString() + "\nexceptoin stack:" + aEx.StackTrace);
                    GenerateDeviceMsgAndStore(100, aEx.ToString(), aArray);
                }
            }
        }
        public void RemoveDir(String aPath, ArrayList aArray)
        {
            using (MxTrace aTrace = new MxTrace())
            {

                try
                {
                    string aDir = getValidPath(aPath);

                    System.IO.Directory.Delete(aDir);
                    GenerateDeviceMsgAndStore(306, aPath, aArray);
                }
                catch (Exception aEx)
                {
                    aTrace.WriteErrorLine("exception:" + aEx.ToString() + "\nexceptoin stack:" + aEx.StackTrace);
                    GenerateDeviceMsgAndStore(100, aEx.ToString(), aArray);
                }
            }
        }
        public void MakeDir(String aPath, ArrayList aArray)
        {
            using (MxTrace aTrace = new MxTrace())
            {

                try
                {
                    string aDir = getValidPath(aPath);

                    System.IO.Directory.CreateDirectory(aDir);
                    GenerateDeviceMsgAndStore(304, aPath, aArray);
                }
                catch (Exception aEx)
                {
                    aTrace.WriteErrorLine("exception:" + aEx.ToString() + "\nexceptoin stack:" + aEx.StackTrace);
                    GenerateDeviceMsgAndStore(100, aEx.ToString(), aArray);
                }
            }
        }
        public void RenamePath(String aOldPath, String aNewPath, ArrayList aArray)
        {
            using (MxTrace aTrace = new MxTrace())
            {

                try
                {
                    string aOldDir = getValidPath(aOldPath);
                    string aNewDir = getValidPath(aNewPath);
                    System.IO.Directory.Move(aOldDir, aNewDir);
                    GenerateDeviceMsgAndStore(310, aNewPath, aArray);
                }
                catch (Exception aEx)
                {
                    aTrace.WriteErrorLine("exception:" + aEx.ToString() + "\nexceptoin stack:" + aEx.StackTrace);
                    GenerateDeviceMsgAndStore(100, aEx.ToString(), aArray);
                }
            }
        }
        public bool IsAppIDContained(String aAppID)
        {
            string[] aArr = this.DeviceInfo.DeviceID.Split(':');
            if (aArr[1] == aAppID)
                return true;

            return false;
        }
        public void GetAutoLaunch(ArrayList aArray)
        {
            GenerateDeviceMsgAndStore(572, "1  \"demoFolder\\demo\\testProgram1.exe\" \"\"", aArray);
            GenerateDeviceMsgAndStore(572, "1  \"demoFolder\\demo\\testProgram2.exe\" \"arg1\"", aArray);
            GenerateDeviceMsgAndStore(572, "1  \"demoFolder\\demo\\testProgram3.exe\" \"arg2\"", aArray);
            GenerateDeviceMsgAndStore(573, "", aArray);
        }

        private DeviceInfo mDeviceInfo;
        private ArrayList mFakeUserGroup;
        Shell mShell;
        Folder mRootShell;
       

    }
}
