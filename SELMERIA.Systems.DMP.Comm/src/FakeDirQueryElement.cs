using System;

namespace SELMERIA.Systems.DMP.Comm
{
    /// <summary>
    /// One entry of a fake device's directory tree, kept as the strings of a directory-listing
    /// reply: device ID, type, size, name and date.
    /// </summary>
    public class FakeDirQueryElement
    {
        public string DeviceID;
        public string FileType;
        public string FileSize;
        public string ElementName;
        public string ModifiedDate;

        public FakeDirQueryElement()
        {
        }

        public FakeDirQueryElement(string aMsg)
        {
            System.Collections.ArrayList lParams = DvsMsgUtil.GetParamsArray(aMsg);
            DeviceID = (string)lParams[0];
            FileType = (string)lParams[1];
            FileSize = (string)lParams[2];
            ElementName = (string)lParams[3];
            ModifiedDate = (string)lParams[4];
        }

        /// <summary>
        /// An odd FileType marks a folder.
        /// </summary>
        public bool IsFolder()
        {
            return Convert.ToInt16(FileType) % 2 == 1;
        }

        public string ToMsgString()
        {
            return DeviceID + " " + FileType + " " + FileSize + " " +
                   "\"" + ElementName + "\"" + " " + "\"" + ModifiedDate + "\"";
        }
    }
}
