/*
 * Two data types filled from device replies. FTPFileStatusElement takes six fields of an upload
 * progress reply, and DeviceInfo takes seven fields of a device info reply. Both read them in
 * order from the string list that DvsMsgUtil.GetParamsArray makes of the message content.
 * DeviceInfo also copies itself field by field, sorts by device ID and formats its fields for
 * display, tool tips and list columns.
 */
using System;
using System.Collections;
using SELMERIA.Systems.DMP.Comm.Properties;
using SELMERIA.Systems.Util;

namespace SELMERIA.Systems.DMP.Comm
{
    public class FTPFileStatusElement
    {
        public string DeviceID;
        public string FtpKey;
        public string FtpState;
        public string TotalSize;
        public string SentSize;
        public string Filename;
        /// <summary>
        /// Needs at least six entries, taken in order. Fewer throws ArgumentOutOfRangeException,
        /// and an entry that is not a string throws InvalidCastException.
        /// </summary>
        void init(ArrayList strAry)
        {
            int aCount = 0;

            DeviceID = (String)strAry[aCount++];
            FtpKey = (String)strAry[aCount++];
            FtpState = (String)strAry[aCount++];
            TotalSize = (String)strAry[aCount++];
            SentSize = (String)strAry[aCount++];
            Filename = (String)strAry[aCount++];
        }
        public FTPFileStatusElement( ArrayList strAry)
        {
            init(strAry);
        }

        /// <summary>
        /// Leaves every field null.
        /// </summary>
        public FTPFileStatusElement()
        {
        }

        public FTPFileStatusElement(DeviceAppMsgObj aRecvMsg)
        {
            init(DvsMsgUtil.GetParamsArray(aRecvMsg.Content));
        }
    }
    public class DeviceInfo:IComparable
    {
        public String DeviceID;
        public String Model;
        public String CpuType;
        public String TotalMem;
        public String TotalStorage;
        public String FirmwareVersion;
        public String OS;
        public String MacAddr;
        public String HostName;
        public String ExtraInfo;
        public String TimeOffset;
        public int Status;
        public bool LoginNeeded;
        
        /// <summary>
        /// Orders by DeviceID with String.CompareTo, which is culture-sensitive. Any other type,
        /// null included, throws ArgumentException.
        /// </summary>
        public int CompareTo(Object obj)
        {
            if (obj is DeviceInfo)
            {
                DeviceInfo aDI = (DeviceInfo)obj;
                return DeviceID.CompareTo(aDI.DeviceID);
            }
            throw new System.ArgumentException("object is not a DeviceInfo");
        }
        /// <summary>
        /// Reads seven trimmed strings in the order FakeDevice.GetDeviceInfoReply writes them;
        /// CpuType, memory and storage are not among them. An error is logged and swallowed,
        /// keeping the fields read so far. Status and LoginNeeded then stay 0 and false, since this
        /// path never runs the parameterless constructor.
        /// </summary>
        void init(ArrayList aStrAry)
        {
            using (MxTrace aTrace = new MxTrace())
            {

                try
                {
                    int aCount = 0;

                    DeviceID = ((String)aStrAry[aCount++]).Trim();
                    Model = ((String)aStrAry[aCount++]).Trim();
                    FirmwareVersion = ((String)aStrAry[aCount++]).Trim();
                    OS = ((String)aStrAry[aCount++]).Trim();
                    MacAddr = ((String)aStrAry[aCount++]).Trim();
                    HostName = ((String)aStrAry[aCount++]).Trim();
                    ExtraInfo = ((String)aStrAry[aCount++]).Trim();
                    Status = 1;
                    LoginNeeded = true;
                }
                catch (Exception aEx)
                {
                    aTrace.WriteErrorLine("exception:" + aEx.ToString() + "\nexceptoin stack:" + aEx.StackTrace);
                }
            }

        }
        public DeviceInfo()
        {
            Status = 1;
            LoginNeeded = true;
        }
        public DeviceInfo(DeviceAppMsgObj aDMO)
        {
            init(DvsMsgUtil.GetParamsArray(aDMO.Content));
        }
        public DeviceInfo(DeviceInfo aDI)
        {
            // Goes through UpdateDeviceInfo, which copies all thirteen fields, so the new object
            // starts equal to aDI.
            UpdateDeviceInfo(aDI);
        }
        public void UpdateDeviceInfo(DeviceInfo aDI)
        {
            DeviceID = aDI.DeviceID;
            Model = aDI.Model;
            FirmwareVersion = aDI.FirmwareVersion;
            OS = aDI.OS;
            MacAddr = aDI.MacAddr;
            HostName = aDI.HostName;
            CpuType = aDI.CpuType;
            TotalMem = aDI.TotalMem;
            TotalStorage = aDI.TotalStorage;
            ExtraInfo = aDI.ExtraInfo;
            TimeOffset = aDI.TimeOffset;
            Status = aDI.Status;
            LoginNeeded = aDI.LoginNeeded;
        }
        public String GetDisplayString()
        {            
            String aStr = "";
            // One "label : value" line each, with labels from resource strings. DeviceID, MAC
            // address and host name are not shown.
            aStr += Resources.DVSCOMM_SHOW_LABEL_MODEL + " : " + Model + "\n";
            aStr += Resources.DVSCOMM_SHOW_LABEL_CPU_TYPE + " : " + CpuType + "\n";
            aStr += Resources.DVSCOMM_SHOW_LABEL_MEMORY + " : " + TotalMem + "\n";            
            aStr += Resources.DVSCOMM_SHOW_LABEL_STORAGE + " : " + TotalStorage + "\n";
            aStr += Resources.DVSCOMM_SHOW_LABEL_FIRMWARE + " : " + FirmwareVersion + "\n";
            aStr += Resources.DVSCOMM_SHOW_LABEL_OS + " : " + OS + "\n";
            
            return aStr;
        }

        public String GetToolTipString()
        {
            String aStr = "";

            // For example "dev, M1, arm, 512KB, 1024KB, Linux(1.0)".
            aStr += DeviceID;
            aStr += ", " + Model;
            aStr += ", " + CpuType;
            aStr += ", " + TotalMem + "KB";
            aStr += ", " + TotalStorage + "KB";
            aStr += ", " + OS;
            aStr += "(" + FirmwareVersion + ")";
            return aStr;
        }

        public String GetMacShowString()
        {
            return MacAddr;
        }

        public String[] GetDMShowStringArray()
        {
            // Seven columns in the same order as the device info reply fields.
            String[] aCols = new String[7];
            int i = 0;

            aCols[i++] = DeviceID;
            aCols[i++] = Model;
            aCols[i++] = FirmwareVersion;
            aCols[i++] = OS;
            aCols[i++] = GetMacShowString();
            aCols[i++] = HostName;
            aCols[i++] = ExtraInfo;

            return aCols;

        }

    }
        
}
