/*
 * Simulates a managed device on this machine. Each public method answers one request by appending
 * DmpCommMessage replies to the caller's ArrayList, and most replies go through
 * GenerateDeviceMsgAndStore, which puts the quoted device ID and a reply number at the front of
 * the content. List requests answer one record per item, then an end record, and failures answer
 * 100 with a text. User groups and the adapter, DNS, serial, auto-launch, time and fallback
 * service settings live only in this object's fields, so later reads return what earlier sets
 * stored. Processes, files, shell commands and services with a working controller act on this
 * machine itself. Both constructors call Init, which builds the user groups and the shell root
 * folder that later calls rely on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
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
        /// <summary>
        /// Only the ID is set, and aDid must not be null because Init builds user names from it.
        /// The other info fields stay null, which string concatenation in GetDeviceInfoReply turns
        /// into empty quotes.
        /// </summary>
        public FakeDevice( String aDid)
        {
            mDeviceInfo = new DeviceInfo();
            mDeviceInfo.DeviceID = aDid;

            Init();

        }
        public DeviceInfo DeviceInfo
        {            
            get { return mDeviceInfo; }
        }

        /// <summary>
        /// Runs once from each constructor after DeviceID is set. It rebuilds the groups from
        /// nothing, so running it again would drop every group and user added since.
        /// </summary>
        private void Init()
        {
            mFakeUserGroup = new ArrayList();
            InitUserGroupList(mFakeUserGroup);

            InitDirectory();
            
        }

        private void InitUserGroupList(ArrayList aUgList)
        {
            String aIDSuffix = mDeviceInfo.DeviceID.Substring(mDeviceInfo.DeviceID.LastIndexOf('.') + 1);

            // Every password starts equal to its user name. "admin" and the fake user sit in all
            // three groups, so a password change touches the same name in several groups.
            FakeUserGroupElement aUG = new FakeUserGroupElement();
            aUG.GroupName = "ftpd";
            aUG.AddUserName("admin", "admin");
            aUG.AddUserName("ftpuser", "ftpuser");
            aUG.AddUserName("fake" + aIDSuffix, "fake" + aIDSuffix);

            mFakeUserGroup.Add(aUG);

            aUG = new FakeUserGroupElement();
            aUG.GroupName = "telnetd";
            aUG.AddUserName("admin", "admin");
            aUG.AddUserName("teluser", "teluser");
            aUG.AddUserName("fake" + aIDSuffix, "fake" + aIDSuffix);
            mFakeUserGroup.Add(aUG);

            aUG = new FakeUserGroupElement();
            aUG.GroupName = "administrators";
            aUG.AddUserName("admin", "admin");
            aUG.AddUserName("fake" + aIDSuffix, "fake" + aIDSuffix);
            mFakeUserGroup.Add(aUG);
        }
        private void InitDirectory()
        {
            // Shell32 COM object. mRootFolder is the drives namespace that BrowseDir lists for the
            // path "\".
            mShell = new Shell32.Shell();
            mRootFolder = mShell.NameSpace(ShellSpecialFolderConstants.ssfDRIVES);
        }
        public String GetDeviceInfoReply()
        {
            String aStr;
            // Seven quoted fields joined by single spaces, in the same order DeviceInfo.init reads
            // them back.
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
            // Only the first group named "administrators" decides. Being in ftpd or telnetd alone
            // never authenticates, and with no such group the answer is false.
            foreach (FakeUserGroupElement aUG in mFakeUserGroup)
            {
                if (aUG.GroupName.Equals("administrators"))
                {
                    return aUG.IsValidPassword(aUname, aPwd);
                }
            }
            return false;
        }
        public void GetClockInfo(ArrayList aArray)
        {
            // Unlike GetSystemTime, this uses the machine clock without mTimeOffset. Date and time
            // follow the current culture's short formats.
            GenerateDeviceMsgAndStore(98, "\"" + System.DateTime.Today.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString() + "\"", aArray);
        }
        public void GetSystemInfo(ArrayList aArray)
        {
            DmpCommMessage aMsg = null;
            // ComputerInfo comes from the Visual Basic runtime library and reports physical memory
            // in bytes, which is turned into K below.
            Microsoft.VisualBasic.Devices.ComputerInfo aMemory = new Microsoft.VisualBasic.Devices.ComputerInfo();

            aMsg = new DmpCommMessage();
            aMsg.MsgID = 99;
            // Each 422 record is "id" 422 "label" "value". Length is set here by hand to the
            // trimmed content length, since GenerateDeviceMsgAndStore leaves it 0.
            aMsg.Content = "\"" + mDeviceInfo.DeviceID + "\" 422 \"Firmware Version\" \"" + mDeviceInfo.FirmwareVersion + "\"";
            aMsg.Length = aMsg.Content.Trim().Length;
            aArray.Add(aMsg);

            aMsg = new DmpCommMessage();
            aMsg.MsgID = 99;
            aMsg.Content = "\"" + mDeviceInfo.DeviceID + "\" 422 \"CPUIDe\" \"" + mDeviceInfo.CpuType + "\"";
            aMsg.Length = aMsg.Content.Trim().Length;
            aArray.Add(aMsg);

            aMsg = new DmpCommMessage();
            aMsg.MsgID = 99;
            // System Time adds mTimeOffset and appends the device zone name, while RTC Time below
            // adds the separate mRtcOffset. Both use zero-padded 24-hour fields.
            aMsg.Content = "\"" + mDeviceInfo.DeviceID + "\" 422 \"System Time\" \"" + (DateTime.Now + mTimeOffset).ToString("yyyy-MM-dd HH:mm:ss") + " " + mTimeZoneName + "\"";
            aMsg.Length = aMsg.Content.Trim().Length;
            aArray.Add(aMsg);

            aMsg = new DmpCommMessage();
            aMsg.MsgID = 99;
            aMsg.Content = "\"" + mDeviceInfo.DeviceID + "\" 422 \"RTC Time\" \"" + (DateTime.Now + mRtcOffset).ToString("yyyy-MM-dd HH:mm:ss") + "\"";
            aMsg.Length = aMsg.Content.Trim().Length;
            aArray.Add(aMsg);

            aMsg = new DmpCommMessage();
            aMsg.MsgID = 99;
            // Available and total memory, each as bytes divided by 1024 with integer division,
            // e.g. 3145728 bytes gives 3072.
            aMsg.Content = "\"" + mDeviceInfo.DeviceID + "\" 422 \"RAM Memory(K)\" \"" + aMemory.AvailablePhysicalMemory / 1024 + "/" + aMemory.TotalPhysicalMemory / 1024 + "\"";
            aMsg.Length = aMsg.Content.Trim().Length;
            aArray.Add(aMsg);

            aMsg = new DmpCommMessage();
            aMsg.MsgID = 99;
            // RAM Disk measures the drive holding the temp directory, and Flash Disk the drive
            // holding mWorkingDir. A cd to another drive through ExecShellCmd therefore changes
            // the Flash Disk figure.
            aMsg.Content = "\"" + mDeviceInfo.DeviceID + "\" 422 \"RAM Disk(K)\" \"" + GetDriveSpace(System.IO.Path.GetTempPath()) + "\"";
            aMsg.Length = aMsg.Content.Trim().Length;
            aArray.Add(aMsg);

            aMsg = new DmpCommMessage();
            aMsg.MsgID = 99;
            aMsg.Content = "\"" + mDeviceInfo.DeviceID + "\" 422 \"Flash Disk(K)\" \"" + GetDriveSpace(mWorkingDir) + "\"";
            aMsg.Length = aMsg.Content.Trim().Length;
            aArray.Add(aMsg);

            aMsg = new DmpCommMessage();
            aMsg.MsgID = 99;
            // 426 ends the list, and this record's Length stays 0.
            aMsg.Content = "\"" + mDeviceInfo.DeviceID + "\" 426";
            aArray.Add(aMsg);
        }

        /// <summary>
        /// Every reply made here has outer MsgID 99, and the given number goes into the content
        /// after the quoted ID. For example, 241 with "user1" gives "\"dev\" 241 user1". The
        /// message is returned as well as appended, and its Length stays 0.
        /// </summary>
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
            // Each 211 record is a function number and a quoted name. A 212 with empty rest ends
            // the list, so its content ends in a space after 212.
            GenerateDeviceMsgAndStore(211, "26 \"User Management\"", aArray);
            GenerateDeviceMsgAndStore(211, "22 \"File Manager\"", aArray);
            GenerateDeviceMsgAndStore(211, "24 \"Process Manager\"", aArray);
            GenerateDeviceMsgAndStore(211, "1 \"Network Manager\"", aArray);
            GenerateDeviceMsgAndStore(211, "2 \"Shell\"", aArray);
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
                aMsg.MsgID = 99;
                aMsg.Content = "\"" + this.DeviceInfo.DeviceID + "\" 249 \"" + aUG.GroupName + "\"";
                aArray.Add(aMsg);
            }
            aMsg = new DmpCommMessage();
            aMsg.MsgID = 99;
            aMsg.Content = "\"" + this.DeviceInfo.DeviceID + "\" 250";
            aArray.Add(aMsg);
        }

        public void GetUserList(String aGname, ArrayList aArray)
        {
            DmpCommMessage aMsg = null;
            //user to list
            foreach (FakeUserGroupElement aUG in mFakeUserGroup)
            {
                // Only the first group with this name is listed. With no match the reply is only
                // the 244 end record, with no error.
                if (aUG.GroupName.Equals(aGname))
                {
                    foreach (String aUN in aUG.GetUsersArray())
                    {
                        aMsg = new DmpCommMessage();
                        aMsg.MsgID = 99;
                        aMsg.Content = "\"" + this.DeviceInfo.DeviceID + "\" 243 \"" + aGname + "\" \"" + aUN + "\"";
                        aArray.Add(aMsg);
                    }
                    break;
                }

            }
            aMsg = new DmpCommMessage();
            aMsg.MsgID = 99;
            aMsg.Content = "\"" + this.DeviceInfo.DeviceID + "\" 244";
            aArray.Add(aMsg);
        }

        public void AddGroup(String aGname, ArrayList aArray)
        {
            DmpCommMessage aMsg = null;
            // There is no check for an existing name, so a duplicate group can be added. Lookups
            // elsewhere stop at the first match, so a later duplicate stays hidden. The reply puts
            // the name unquoted.
            FakeUserGroupElement aUsergp = new FakeUserGroupElement();
            aUsergp.GroupName = aGname;
            mFakeUserGroup.Add(aUsergp);

            aMsg = new DmpCommMessage();
            aMsg.MsgID = 99;
            aMsg.Content = "\"" + this.DeviceInfo.DeviceID + "\" 246 " + aGname;
            aArray.Add(aMsg);

        }

        public void DeleteGroup(String aGname, ArrayList aArray)
        {
            DmpCommMessage aMsg = null;

            // Only the first group with this name is considered. It is removed only when it has no
            // users, otherwise the reply is a 100 error.
            foreach (FakeUserGroupElement aUG in mFakeUserGroup)
            {
                if (aUG.GroupName.Equals(aGname))
                {
                    if (aUG.EmptyUserList())
                    {
                        // The return right after Remove is needed, since going on with the foreach
                        // over the changed ArrayList would throw.
                        mFakeUserGroup.Remove(aUG);
                        aMsg = new DmpCommMessage();
                        aMsg.MsgID = 99;
                        aMsg.Content = "\"" + this.DeviceInfo.DeviceID + "\" 247 " + aGname;
                        aArray.Add(aMsg);
                        return;

                    }
                    else
                    {
                        aMsg = new DmpCommMessage();
                        aMsg.MsgID = 99;
                        aMsg.Content = "\"" + this.DeviceInfo.DeviceID + "\" 100 \"Cannot delete non-empty group:" + aGname + "\"";
                        aArray.Add(aMsg);
                        return;

                    }

                }

            }//end for
            // Reached only when no group has this name.
            aMsg = new DmpCommMessage();
            aMsg.MsgID = 99;
            aMsg.Content = "\"" + this.DeviceInfo.DeviceID + "\" 100 \"Group (" + aGname + ") does not exist. \"";
            aArray.Add(aMsg);

        }
        public void AddUser(String aUname, String aGname, ArrayList aArray)
        {
            DmpCommMessage aMsg = null;
            foreach (FakeUserGroupElement aUG in mFakeUserGroup)
            {
                if (aUG.GroupName.Equals(aGname))
                {
                    // The new user's password is its name, and the reply is "id" 240 user group.
                    aUG.AddUserName(aUname, aUname);
                    GenerateDeviceMsgAndStore(240, aUname + " " + aGname, aArray);
                    return;
                }
            }
            aMsg = new DmpCommMessage();
            aMsg.MsgID = 99;
            aMsg.Content = "\"" + this.DeviceInfo.DeviceID + "\" 100 \"Group (" + aGname + ") does not exist. \"";
            aArray.Add(aMsg);
        }

        public void DeleteUser(String aUname, String aGname, ArrayList aArray)
        {
            DmpCommMessage aMsg = null;
            foreach (FakeUserGroupElement aUG in mFakeUserGroup)
            {
                // Every group with this name gets DeleteUser, not just the first.
                if (aUG.GroupName.Equals(aGname))
                    aUG.DeleteUser(aUname);

            }
            aMsg = new DmpCommMessage();
            aMsg.MsgID = 99;
            aMsg.Content = "\"" + this.DeviceInfo.DeviceID + "\" 241 " + aUname;
            aArray.Add(aMsg);

        }

        public void ChangeUserPwd(String aUname, String aOldPwd, String aNewPwd, ArrayList aArray)
        {
            DmpCommMessage aMsg = null;
            bool aOk = true;
            // ChangePwd is called on every group, even after one has failed, so the password
            // changes in each group where it succeeds. The 251 reply needs all groups to return
            // true.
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
                aMsg.MsgID = 99;
                aMsg.Content = "\"" + this.DeviceInfo.DeviceID + "\" 251 " + aUname;
                aArray.Add(aMsg);
            }
            else
            {
                aMsg = new DmpCommMessage();
                aMsg.MsgID = 99;
                aMsg.Content = "\"" + this.DeviceInfo.DeviceID + "\" 100 \"Failed to change password for user:" + aUname + "\"";
                aArray.Add(aMsg);
            }
        }
        /// <summary>
        /// This machine's adapters that have an IPv4 address (502), then 503 with no advanced
        /// attributes: DNS servers are kept per adapter.
        /// </summary>
        public void GetAdapterNames(ArrayList aArray)
        {
            // The id in each 502 is the NetworkInterface.Id that GetAdapterInfo and SetAdapterInfo
            // match on.
            foreach (NetworkInterface aNic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (GetIPv4Address(aNic) != null)
                    GenerateDeviceMsgAndStore(502, aNic.Id + " \"" + aNic.Name + "\"", aArray);
            }
            GenerateDeviceMsgAndStore(503, "0", aArray);
        }

        public void GetAdapterInfo(String aAdapterID, ArrayList aArray)
        {
            foreach (NetworkInterface aNic in NetworkInterface.GetAllNetworkInterfaces())
            {
                // Adapters are matched by Id, not Name. The reply gives address, mask and gateway
                // quoted and the DHCP flag unquoted.
                if (aNic.Id == aAdapterID)
                {
                    string[] aSetting = GetAdapterSetting(aNic);
                    GenerateDeviceMsgAndStore(505, aNic.Id + " \"" + aNic.Name + "\" \"" + aSetting[0] + "\" \""
                        + aSetting[1] + "\" \"" + aSetting[2] + "\" " + aSetting[3], aArray);
                    return;
                }
            }
            GenerateDeviceMsgAndStore(100, "\"Adapter (" + aAdapterID + ") does not exist.\"", aArray);
        }

        /// <summary>
        /// Keeps the new settings and answers them as the network comes back (505). With DHCP the
        /// adapter keeps the addresses it has.
        /// </summary>
        public void SetAdapterInfo(String aAdapterID, String aAddr, String aMask, String aGateway, String aDhcp, ArrayList aArray)
        {
            foreach (NetworkInterface aNic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (aNic.Id == aAdapterID)
                {
                    // With aDhcp "1" the current settings are kept and only their flag set to "1",
                    // and if they came from mAdapterSettings that stored array is changed in
                    // place. Any other value replaces all four, e.g. "0" stores address, mask,
                    // gateway, "0".
                    string[] aSetting = GetAdapterSetting(aNic);
                    if (aDhcp != "1")
                        aSetting = new string[] { aAddr, aMask, aGateway, aDhcp };
                    aSetting[3] = aDhcp;
                    mAdapterSettings[aAdapterID] = aSetting;
                }
            }
            // If no adapter has this id, nothing is stored and GetAdapterInfo answers 100.
            GetAdapterInfo(aAdapterID, aArray);
        }

        /// <summary>
        /// The network is back: the first adapter's settings (505).
        /// </summary>
        public void RestartNetwork(ArrayList aArray)
        {
            // Only the first adapter with an IPv4 address is answered. With none, nothing is added
            // to aArray.
            foreach (NetworkInterface aNic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (GetIPv4Address(aNic) != null)
                {
                    GetAdapterInfo(aNic.Id, aArray);
                    return;
                }
            }
        }

        /// <summary>
        /// The adapter's DNS servers as one space-separated token (511): those set by 512, else
        /// this machine's.
        /// </summary>
        public void GetDnsList(String aAdapterName, ArrayList aArray)
        {
            string aDnsList;
            // Stored lists are keyed by adapter Name, while adapter settings use Id. A list set by
            // SetDnsList is returned as given, even if empty.
            if (!mDnsLists.TryGetValue(aAdapterName, out aDnsList))
            {
                aDnsList = "";
                foreach (NetworkInterface aNic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (aNic.Name != aAdapterName)
                        continue;
                    foreach (IPAddress aDns in aNic.GetIPProperties().DnsAddresses)
                    {
                        if (aDns.AddressFamily == AddressFamily.InterNetwork)
                            aDnsList = (aDnsList + " " + aDns).Trim();
                    }
                }
            }
            GenerateDeviceMsgAndStore(511, "\"" + aAdapterName + "\" \"" + aDnsList + "\"", aArray);
        }

        public void SetDnsList(String aAdapterName, String aDnsList, ArrayList aArray)
        {
            // The text is stored without being parsed or checked, and replaces any earlier list
            // for the name.
            mDnsLists[aAdapterName] = aDnsList;
            GenerateDeviceMsgAndStore(512, "\"" + aAdapterName + "\" \"" + aDnsList + "\"", aArray);
        }

        /// <summary>
        /// One 542 a port: id, name, then operation mode, baud rate, data bits, parity, stop bits,
        /// flow control, DTR and RTS, as set by 544 or the defaults.
        /// </summary>
        public void GetSerialPorts(ArrayList aArray)
        {
            for (int i = 0; i < mSerialPortNames.Length; i++)
            {
                string aSetting;
                // Port ids are 1-based positions in mSerialPortNames, written as strings. A
                // setting stored under "01" never matches port 1.
                if (!mSerialSettings.TryGetValue("" + (i + 1), out aSetting))
                    aSetting = "0 9600 8 0 1 0 1 1";
                GenerateDeviceMsgAndStore(542, (i + 1) + " \"" + mSerialPortNames[i] + "\" " + aSetting, aArray);
            }
            GenerateDeviceMsgAndStore(543, "", aArray);
        }

        public void SetSerialPort(String aPortID, String aSetting, ArrayList aArray)
        {
            // The setting text is kept whole and returned unchanged in later 542 records.
            mSerialSettings[aPortID] = aSetting;
            GenerateDeviceMsgAndStore(544, aPortID, aArray);
        }

        /// <summary>
        /// Runs the command on this machine in the device's working directory and answers its
        /// output (371) and the working directory after it (377), which the shell prints last.
        /// </summary>
        public void ExecShellCmd(String aCmd, ArrayList aArray)
        {
            // On Windows the command runs under cmd /c with " & cd" appended, so the directory
            // prints last. On Unix the command and pwd are written to /bin/sh's standard input.
            bool aUnix = Environment.OSVersion.Platform == PlatformID.Unix;
            System.Diagnostics.ProcessStartInfo aInfo = new System.Diagnostics.ProcessStartInfo(
                aUnix ? "/bin/sh" : "cmd.exe", aUnix ? "" : "/c " + aCmd + " & cd");
            aInfo.UseShellExecute = false;
            aInfo.CreateNoWindow = true;
            aInfo.RedirectStandardInput = true;
            aInfo.RedirectStandardOutput = true;
            aInfo.RedirectStandardError = true;
            aInfo.WorkingDirectory = mWorkingDir;
            System.Diagnostics.Process aProc = System.Diagnostics.Process.Start(aInfo);
            if (aUnix)
                aProc.StandardInput.Write(aCmd + "\npwd\n");
            // Closing standard input lets the shell reach end of input and exit.
            aProc.StandardInput.Close();
            // Standard error is read asynchronously while standard output is read to the end, so
            // neither pipe can fill up and block the process.
            System.Threading.Tasks.Task<string> aErr = aProc.StandardError.ReadToEndAsync();
            string aOut = aProc.StandardOutput.ReadToEnd().TrimEnd();
            aProc.WaitForExit();
            // The last output line becomes mWorkingDir only if it is a rooted, existing directory.
            // For example, "a.txt\r\nC:\work" sets C:\work and leaves "a.txt\r". When the path is
            // the only line, aLast is -1 and no output remains.
            int aLast = aOut.LastIndexOf('\n');
            if (System.IO.Path.IsPathRooted(aOut.Substring(aLast + 1)) && System.IO.Directory.Exists(aOut.Substring(aLast + 1)))
            {
                mWorkingDir = aOut.Substring(aLast + 1);
                aOut = aLast < 0 ? "" : aOut.Substring(0, aLast);
            }
            // Standard error follows the output on its own line. Trimming CR and LF at both ends
            // removes the blank line when either part is empty, and 371 is skipped when both are.
            aOut = (aOut + "\n" + aErr.Result.TrimEnd()).Trim('\r', '\n');
            if (aOut.Length > 0)
                GenerateDeviceMsgAndStore(371, aOut, aArray);
            // 377 is sent every time, even when the directory did not change.
            GenerateDeviceMsgAndStore(377, mWorkingDir, aArray);
        }

        /// <summary>
        /// Free and total K of the drive that holds the path, e.g. "15555/16456".
        /// </summary>
        private static string GetDriveSpace(string aPath)
        {
            // GetPathRoot picks the drive of the path, e.g. "/" on Unix. Free space is the space
            // available to the current user.
            System.IO.DriveInfo aDrive = new System.IO.DriveInfo(System.IO.Path.GetPathRoot(aPath));
            return aDrive.AvailableFreeSpace / 1024 + "/" + aDrive.TotalSize / 1024;
        }

        private static UnicastIPAddressInformation GetIPv4Address(NetworkInterface aNic)
        {
            // Returns the first IPv4 unicast address, or null when the adapter has only IPv6 or no
            // address. Callers use null to skip such adapters.
            foreach (UnicastIPAddressInformation aAddr in aNic.GetIPProperties().UnicastAddresses)
            {
                if (aAddr.Address.AddressFamily == AddressFamily.InterNetwork)
                    return aAddr;
            }
            return null;
        }

        /// <summary>
        /// Address, mask, gateway and DHCP (1 or 0): those set by 506, else this machine's.
        /// </summary>
        private string[] GetAdapterSetting(NetworkInterface aNic)
        {
            string[] aSetting;
            // A stored array is returned itself, not a copy, so SetAdapterInfo can change it in
            // place.
            if (mAdapterSettings.TryGetValue(aNic.Id, out aSetting))
                return aSetting;

            IPInterfaceProperties aProps = aNic.GetIPProperties();
            UnicastIPAddressInformation aAddr = GetIPv4Address(aNic);
            string aGateway = "";
            // When several IPv4 gateways exist the last one wins, and with none the gateway is
            // empty.
            foreach (GatewayIPAddressInformation aGw in aProps.GatewayAddresses)
            {
                if (aGw.Address.AddressFamily == AddressFamily.InterNetwork)
                    aGateway = aGw.Address.ToString();
            }
            // Needs an IPv4 unicast address on the adapter, since without one aAddr is null and
            // this line throws.
            return new string[] { aAddr.Address.ToString(), aAddr.IPv4Mask.ToString(), aGateway,
                aProps.GetIPv4Properties().IsDhcpEnabled ? "1" : "0" };
        }

        /// <summary>
        /// This machine's serial ports; when it has none, COM1 and COM2.
        /// </summary>
        private static string[] GetSerialPortNames()
        {
            string[] aNames = System.IO.Ports.SerialPort.GetPortNames();
            // Called once per object through the mSerialPortNames field initializer.
            return aNames.Length > 0 ? aNames : new string[] { "COM1", "COM2" };
        }

        public void GetProcList(ArrayList aArray)
        {
            using (MxTrace aTrace = new MxTrace())
            {
                int aCount = 1;

                System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcesses();

                // Walks the array from its end while numbering from 1. Three processes give
                // records 1, 2 and 3 for the last, middle and first.
                for (int loopCnt = processes.Length; loopCnt > 0; loopCnt--)
                {
                    System.Diagnostics.Process proc = processes[loopCnt - 1];

                    // Each record is the count, process id, thread count, name and quoted working
                    // set in K, e.g. 8192000 bytes gives "8000 KB".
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
                // A non-numeric id throws FormatException, and an id with no running process
                // throws ArgumentException. Both give the same 100 reply.
                proc = System.Diagnostics.Process.GetProcessById(Convert.ToInt32(aProcID));
            }
            catch (ArgumentException)
            {
                proc = null;
            }
            catch (FormatException)
            {
                proc = null;
            }
            if (proc == null)
            {
                //error
                GenerateDeviceMsgAndStore(100, "Process:" + aProcID + " is not there.", aArray);
                return;
            }

            try
            {
                // Any exception from Kill is answered as 100 with its message, and 405 only
                // follows a Kill that returned.
                proc.Kill();
            }
            catch (Exception aEx)
            {
                GenerateDeviceMsgAndStore(100, aEx.Message, aArray);
                return;
            }
            GenerateDeviceMsgAndStore(405, "", aArray);

        }
        public void GetServiceList(ArrayList aArray)
        {
            System.ServiceProcess.ServiceController[] svcs = null;
            String aFlag;
            String aContent;

            try
            {
                // Where the platform's ServiceController does not implement GetServices, the
                // services come from GetServiceStates, with the name also used as the display
                // name.
                svcs = System.ServiceProcess.ServiceController.GetServices();
            }
            catch (NotImplementedException)
            {
                // e.g. Mono: this machine's services as this device keeps them
                foreach (KeyValuePair<string, string> aSvc in GetServiceStates())
                    GenerateDeviceMsgAndStore(472, "\"" + aSvc.Key + "\" \"" + aSvc.Key + "\" " + aSvc.Value, aArray);
                GenerateDeviceMsgAndStore(473, "", aArray);
                return;
            }
            foreach (System.ServiceProcess.ServiceController svc in svcs)
            {
                // Running gives "1" and Stopped "0". Any other status is sent by its enum name,
                // e.g. "StartPending".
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
        public void SetServiceState(String aServiceName, String aState, ArrayList aArray)
        {
            System.ServiceProcess.ServiceController[] svcs = null;

            try
            {
                svcs = System.ServiceProcess.ServiceController.GetServices();
            }
            catch (NotImplementedException)
            {
                // The state is set in this device only, never on this machine.
                if (GetServiceStates().ContainsKey(aServiceName))
                {
                    // Only services already known are stored. From then on the stored state wins
                    // over the parsed flag in every GetServiceStates call.
                    mServiceStates[aServiceName] = aState;
                    GenerateDeviceMsgAndStore(475, "\"" + aServiceName + "\" " + aState, aArray);
                }
                else
                    GenerateDeviceMsgAndStore(100, "Service:" + aServiceName + " is not there.", aArray);
                return;
            }
            foreach (System.ServiceProcess.ServiceController svc in svcs)
            {
                if (svc.ServiceName == aServiceName)
                {
                    try
                    {
                        // Only "1" starts the service and any other state stops it. The reply is
                        // sent once Start or Stop returns, without waiting for the new status.
                        if (aState == "1")
                            svc.Start();
                        else
                            svc.Stop();
                    }
                    catch (Exception aEx)
                    {
                        GenerateDeviceMsgAndStore(100, aEx.Message, aArray);
                        return;
                    }
                    GenerateDeviceMsgAndStore(475, "\"" + aServiceName + "\" " + aState, aArray);
                    return;
                }
            }
            GenerateDeviceMsgAndStore(100, "Service:" + aServiceName + " is not there.", aArray);
        }
        /// <summary>
        /// This machine's services from "service --status-all" (lines "[ + ]  name"): "1" running,
        /// "0" stopped, any other flag as given; the states set by 474 on this device replace them.
        /// </summary>
        private Dictionary<string, string> GetServiceStates()
        {
            // 2>&1 merges error text into the output read below.
            System.Diagnostics.ProcessStartInfo aInfo = new System.Diagnostics.ProcessStartInfo("/bin/sh", "-c \"service --status-all 2>&1\"");
            aInfo.UseShellExecute = false;
            aInfo.RedirectStandardOutput = true;
            Dictionary<string, string> aStates = new Dictionary<string, string>();
            using (System.Diagnostics.Process aProc = System.Diagnostics.Process.Start(aInfo))
            {
                foreach (string aLine in aProc.StandardOutput.ReadToEnd().Split('\n'))
                {
                    // Splitting "[ + ]  svc" on both brackets gives " ", " + " and "  svc". Lines
                    // with fewer than three parts, such as the empty last line, are skipped, and a
                    // later line with the same name replaces an earlier one.
                    string[] aFields = aLine.Split('[', ']');
                    if (aFields.Length < 3)
                        continue;
                    string aName = aFields[2].Trim();
                    string aFlag = aFields[1].Trim();
                    aStates[aName] = mServiceStates.ContainsKey(aName) ? mServiceStates[aName] : aFlag == "+" ? "1" : aFlag == "-" ? "0" : aFlag;
                }
                aProc.WaitForExit();
            }
            return aStates;
        }
        private string getValidPath(string aPath)
        {
            // With ":)" the character before ':' is the drive and the rest is the directory, e.g.
            // "X:)\dir" gives "X:\dir" and "X:)" gives "X:\".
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
                // The first name is the drive, as this machine's "/" in "\/\tmp".
                string[] aNames = aPath.Substring(1).Split(new char[] { '\\' }, 2);
                // The first character is dropped and the rest split once at a backslash, e.g.
                // "\/\tmp" gives Combine("/", "tmp") = "/tmp". aPath must hold at least one
                // character.
                aDir = System.IO.Path.Combine(aNames[0], aNames.Length > 1 ? aNames[1] : "");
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
                    // Only the exact path "\" lists the shell's drives namespace. Every other path
                    // goes through getValidPath.
                    if (aPath == @"\")
                    {
      
                        aFolder = mRootFolder;
                        FolderItems aItems = aFolder.Items();
                        foreach (FolderItem aItem in aItems)
                        {
                            // Folders come first. The shell treats .zip files as folders, so they
                            // are listed with the files instead.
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
                            // The file pass leaves out items outside the file system, such as
                            // virtual shell folders.
                            if (aItem.IsFileSystem)
                            {
                                if (!aItem.IsFolder || aItem.Path.EndsWith(".zip"))// for file
                                {
                                    // File records are 0, size, quoted name and quoted yyyy/MM/dd
                                    // date, while folder records start with "1 0". 302 ends the
                                    // list.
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

                        // Subdirectories come first, then files, in the same record formats.
                        // Info.Name is the last part of the path.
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
                    // Any failure, such as a missing directory, ends the listing with one 100
                    // carrying the full exception text instead of 302. Records already appended
                    // stay in aArray.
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

                    // File.Delete does not throw for a missing file, so 308 is answered then too.
                    // Replies echo the device path, not the local one.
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

                    // Without recursion, Directory.Delete fails on a non-empty directory, and that
                    // failure is answered as 100.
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

                    // CreateDirectory also creates missing parents and succeeds when the directory
                    // already exists.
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
                    // Both paths are mapped the same way. Directory.Move also moves a file, and it
                    // fails when the target already exists.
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
            foreach (string[] aApp in mAutoLaunchList)
            {
                // Each entry is { order, path, parameters }. The 572 record puts the order
                // unquoted and the other two quoted, and 573 ends the list.
                GenerateDeviceMsgAndStore(572, aApp[0] + " \"" + aApp[1] + "\" \"" + aApp[2] + "\"", aArray);
            }
            GenerateDeviceMsgAndStore(573, "", aArray);
        }

        /// <summary>
        /// Sets the order and parameters of the listed program with this path.
        /// </summary>
        public void UpdateAutoLaunch(String aOrder, String aPath, String aParam, ArrayList aArray)
        {
            // Only the first entry with exactly this path is changed, in place.
            foreach (string[] aApp in mAutoLaunchList)
            {
                if (aApp[1] == aPath)
                {
                    aApp[0] = aOrder;
                    aApp[2] = aParam;
                    GenerateDeviceMsgAndStore(575, "", aArray);
                    return;
                }
            }
            GenerateDeviceMsgAndStore(100, "Program:" + aPath + " is not in the list.", aArray);
        }

        public void AddAutoLaunch(String aOrder, String aPath, String aParam, ArrayList aArray)
        {
            // There is no duplicate check, so UpdateAutoLaunch reaches only the first of equal
            // paths.
            mAutoLaunchList.Add(new string[] { aOrder, aPath, aParam });
            GenerateDeviceMsgAndStore(575, "", aArray);
        }

        public void Reboot(ArrayList aArray)
        {
            // Only the reply is made; nothing restarts and no stored state is reset.
            GenerateDeviceMsgAndStore(425, "", aArray);
        }

        /// <summary>
        /// This machine's time plus the offset last set, as "year month day hour minute second".
        /// </summary>
        public void GetSystemTime(ArrayList aArray)
        {
            // Fields are unpadded, e.g. hour 9 and minute 7 give "9 7". SetSystemTime's ToDateTime
            // reads the same six numbers back.
            GenerateDeviceMsgAndStore(431, (DateTime.Now + mTimeOffset).ToString("yyyy M d H m s"), aArray);
        }

        public void SetSystemTime(ArrayList aTime, ArrayList aArray)
        {
            // The offset is the gap from the machine clock at this moment. A time one hour ahead
            // stores +1 hour, so later reads keep moving with the clock and stay one hour ahead.
            mTimeOffset = ToDateTime(aTime) - DateTime.Now;
            GetSystemTime(aArray);
        }

        public void GetRtcTime(ArrayList aArray)
        {
            GenerateDeviceMsgAndStore(438, (DateTime.Now + mRtcOffset).ToString("yyyy M d H m s"), aArray);
        }

        public void SetRtcTime(ArrayList aTime, ArrayList aArray)
        {
            // Same scheme as SetSystemTime, for the separate RTC offset.
            mRtcOffset = ToDateTime(aTime) - DateTime.Now;
            GetRtcTime(aArray);
        }

        private DateTime ToDateTime(ArrayList aTime)
        {
            // Entries are year, month, day, hour, minute and second, each converted with
            // Convert.ToInt32. Fewer than six entries or an impossible date throws to the caller,
            // and nothing is stored.
            return new DateTime(Convert.ToInt32(aTime[0]), Convert.ToInt32(aTime[1]), Convert.ToInt32(aTime[2]),
                                Convert.ToInt32(aTime[3]), Convert.ToInt32(aTime[4]), Convert.ToInt32(aTime[5]));
        }

        /// <summary>
        /// The device's time zone first, then one zone of this machine for each other offset; the
        /// end message names the device's time zone.
        /// </summary>
        public void GetTimeZoneList(ArrayList aArray)
        {
            // Biases seen so far, starting with the device's, so each offset appears once.
            // Contains compares the strings by value.
            ArrayList aBiasList = new ArrayList();
            aBiasList.Add(mTimeZoneBias);
            GenerateDeviceMsgAndStore(434, "\"" + mTimeZoneBias + "\" \"" + mTimeZoneName + "\"", aArray);
            foreach (TimeZoneInfo aZone in TimeZoneInfo.GetSystemTimeZones())
            {
                // Only the base offset counts, so daylight saving is ignored, and the first system
                // zone with each offset names it.
                String aBias = GetBiasString(aZone.BaseUtcOffset);
                if (aBiasList.Contains(aBias))
                    continue;
                aBiasList.Add(aBias);
                GenerateDeviceMsgAndStore(434, "\"" + aBias + "\" \"" + aZone.Id + "\"", aArray);
            }
            GenerateDeviceMsgAndStore(435, "\"" + mTimeZoneBias + "\" \"" + mTimeZoneName + "\"", aArray);
        }

        public void SetTimeZone(String aBias, String aZoneName, ArrayList aArray)
        {
            // Both strings are stored as given, without any check against a real zone. They show
            // in later 434, 435 and 422 System Time replies, while mTimeOffset stays unchanged.
            mTimeZoneBias = aBias;
            mTimeZoneName = aZoneName;
            GenerateDeviceMsgAndStore(435, "\"" + mTimeZoneBias + "\" \"" + mTimeZoneName + "\"", aArray);
        }

        /// <summary>
        /// e.g. "GMT+08:00"
        /// </summary>
        private static string GetBiasString(TimeSpan aOffset)
        {
            // Duration makes the offset positive for formatting, e.g. minus 5:30 gives "GMT-05:30"
            // and zero gives "GMT+00:00".
            return "GMT" + (aOffset < TimeSpan.Zero ? "-" : "+") + aOffset.Duration().ToString(@"hh\:mm");
        }

        /// <summary>
        /// Copies the local file into the device directory and reports this device's upload
        /// progress (332) from none to all of it. Returns the file size, or -1 after an "FTP
        /// Failed!" error.
        /// </summary>
        public long UploadFile(String aDeviceDir, String aFilename, String aLocalDir, ArrayList aArray)
        {
            using (MxTrace aTrace = new MxTrace())
            {
                try
                {
                    string aLocalFile = System.IO.Path.Combine(aLocalDir, aFilename);
                    // The size is read before the copy, so a missing local file throws here and
                    // nothing is copied. Copy overwrites an existing target.
                    long aSize = new System.IO.FileInfo(aLocalFile).Length;
                    System.IO.File.Copy(aLocalFile, System.IO.Path.Combine(getValidPath(aDeviceDir), aFilename), true);

                    DmpCommMessage aMsg = new DmpCommMessage();
                    // These two replies use MsgID 332 directly, not 99. Their fields are id, key
                    // 0, state 0 then 1, total, sent and name, the order FTPFileStatusElement
                    // reads them in.
                    aMsg.MsgID = 332;
                    aMsg.Content = "\"" + mDeviceInfo.DeviceID + "\" 0 0 " + aSize + " 0 \"" + aFilename + "\"";
                    aArray.Add(aMsg);

                    aMsg = new DmpCommMessage();
                    aMsg.MsgID = 332;
                    aMsg.Content = "\"" + mDeviceInfo.DeviceID + "\" 0 1 " + aSize + " " + aSize + " \"" + aFilename + "\"";
                    aArray.Add(aMsg);
                    return aSize;
                }
                catch (Exception aEx)
                {
                    aTrace.WriteErrorLine("exception:" + aEx.ToString() + "\nexceptoin stack:" + aEx.StackTrace);
                    // Any failure answers this 100 instead of the 332 pair.
                    GenerateDeviceMsgAndStore(100, "\"FTP Failed!\" \"" + aEx.Message + "\"", aArray);
                    return -1;
                }
            }
        }

        /// <summary>
        /// Firmware upgrade request 50: answers 51 with the device directory the firmware file is
        /// uploaded to (this machine's temporary directory) and the batch ID.
        /// </summary>
        public void GetUpfirmTarget(String aUpfirmID, ArrayList aArray)
        {
            // The leading backslash and trimmed separators let getValidPath map the path back,
            // e.g. on Unix "/tmp/" becomes "\/tmp", which getValidPath turns back into "/tmp".
            string aDir = "\\" + System.IO.Path.GetTempPath().TrimEnd('\\', '/');
            GenerateDeviceMsgAndStore(51, "\"" + aDir + "\" " + aUpfirmID, aArray);
        }

        /// <summary>
        /// Firmware upgrade start 52: the device reads the file (53) and answers 54 with "1" if the
        /// file is there, otherwise "0".
        /// </summary>
        public void StartUpfirm(String aPath, ArrayList aArray)
        {
            GenerateDeviceMsgAndStore(53, "", aArray);
            // The path goes through getValidPath, and the file is only checked for existence,
            // never read.
            bool aFound = System.IO.File.Exists(getValidPath(aPath));
            GenerateDeviceMsgAndStore(54, aFound ? "1" : "0", aArray);
        }

        /// <summary>
        /// Set by the constructors. The DeviceInfo property returns this same object, so changes
        /// made by callers show in later replies.
        /// </summary>
        private DeviceInfo mDeviceInfo;
        /// <summary>
        /// FakeUserGroupElement entries in insertion order; name searches stop at the first match.
        /// </summary>
        private ArrayList mFakeUserGroup;
        /// <summary>
        /// Network settings set by 506, by adapter id.
        /// </summary>
        private Dictionary<string, string[]> mAdapterSettings = new Dictionary<string, string[]>();
        /// <summary>
        /// DNS servers set by 512, by adapter name.
        /// </summary>
        private Dictionary<string, string> mDnsLists = new Dictionary<string, string>();
        /// <summary>
        /// GetSerialPorts numbers these from 1 in this order.
        /// </summary>
        private string[] mSerialPortNames = GetSerialPortNames();
        /// <summary>
        /// Serial port settings set by 544, by port id.
        /// </summary>
        private Dictionary<string, string> mSerialSettings = new Dictionary<string, string>();
        /// <summary>
        /// Starts as the process's current directory and follows directory changes made through
        /// ExecShellCmd. Shell commands run here, and Flash Disk is measured on its drive.
        /// </summary>
        private string mWorkingDir = Environment.CurrentDirectory;
        /// <summary>
        /// Three demo entries of { order, path, parameters }. UpdateAutoLaunch changes these arrays
        /// in place.
        /// </summary>
        private ArrayList mAutoLaunchList = new ArrayList(new string[][] {
            new string[] { "1", "demoFolder\\demo\\testProgram1.exe", "" },
            new string[] { "1", "demoFolder\\demo\\testProgram2.exe", "arg1" },
            new string[] { "1", "demoFolder\\demo\\testProgram3.exe", "arg2" } });
        /// <summary>
        /// Service states set by 474, by service name.
        /// </summary>
        private Dictionary<string, string> mServiceStates = new Dictionary<string, string>();
        /// <summary>
        /// Zero makes the device clock equal the machine clock. The RTC offset below is set
        /// separately.
        /// </summary>
        private TimeSpan mTimeOffset = TimeSpan.Zero;
        private TimeSpan mRtcOffset = TimeSpan.Zero;
        /// <summary>
        /// Starts with this machine's base offset and zone id, and SetTimeZone replaces both.
        /// </summary>
        private string mTimeZoneBias = GetBiasString(TimeZoneInfo.Local.BaseUtcOffset);
        private string mTimeZoneName = TimeZoneInfo.Local.Id;
        /// <summary>
        /// Kept for the object's life; BrowseDir lists mRootFolder's items for "\".
        /// </summary>
        Shell mShell;
        Folder mRootFolder;
       

    }
}
