/*
 * Stores a TCP server port's settings as strings, plus a list of accepted client IP addresses.
 * SetAcceptedIpsByString appends entries parsed from a space-separated string.
 * GetAcceptedIpsXmlString writes the list back as one space-separated string, so "a b" goes in and
 * comes back as "a b". HasValidAttributes range-checks the numbers and requires Broadcast to be
 * exactly "YES" or "NO". It also parses each non-empty IP and returns false on the first failure.
 * The copy constructor fills the new object's own list instead of sharing the source's.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace DMP.MPC
{
    public class PtcvTcpServer
    {
        #region Member

        private string mPort = "6001";
        private string mMaxConnections = PtcvDefaultValues.TCPS_MAXCONN;
        private string mBroadcast = PtcvDefaultValues.TCPS_BROADCAST;
        private string mRTTimeout = PtcvDefaultValues.TCPS_RTTIMEOUT;
        /// <summary>
        /// Starts as an empty list, so a new server has no accepted IPs and validation of the list
        /// passes trivially.
        /// </summary>
        private List<string> mAcceptedIPs = new List<string>();

        #endregion

        #region Property

        public string Port
        {
            get { return mPort; }
            set { mPort = value; }
        }
        public string MaxConnections
        {
            get { return mMaxConnections; }
            set { mMaxConnections = value; }
        }
        public string Broadcast
        {
            get { return mBroadcast; }
            set { mBroadcast = value; }
        }
        public string RTTimeout
        {
            get { return mRTTimeout; }
            set { mRTTimeout = value; }
        }
        public List<string> AcceptedIPs
        {
            get { return mAcceptedIPs; }
            set { mAcceptedIPs = value; }
        }
        public string TypeString
        {
            get { return "TCP Server"; }
        }

        #endregion



        public PtcvTcpServer()
        {
        }

        /// <summary>
        /// 拷贝构造函数
        /// </summary>
        public PtcvTcpServer(PtcvTcpServer aObj)
        {
            mPort = aObj.Port;
            mMaxConnections = aObj.MaxConnections;
            mBroadcast = aObj.Broadcast;
            mRTTimeout = aObj.RTTimeout;
            // Entries are copied one by one into this object's own list, so adding or removing
            // entries on either object does not affect the other.
            foreach (String _ip in aObj.AcceptedIPs)
                mAcceptedIPs.Add(_ip);
        }

        /// <summary>
        /// 根据字符串加入允许的 IP 列表
        /// </summary>
        public void SetAcceptedIpsByString(String aStr)
        {
            char[] separator = new char[] { ' ' };
            String[] ipList = aStr.Trim().Split(separator, StringSplitOptions.RemoveEmptyEntries);
            foreach (String ipStr in ipList)
            {
                // Appends without clearing, so earlier entries and any duplicates remain in the
                // list.
                AcceptedIPs.Add(ipStr);
            }
        }

        /// <summary>
        /// 获取类型的名称
        /// </summary>
        public static String GetTypeShowString()
        {
            return "TCP_SERVER";
        }

        /// <summary>
        /// 获取允许 IP 的 xml 字符串
        /// </summary>
        public String GetAcceptedIpsXmlString()
        {
            // Each entry is added with a leading space, giving " a b". The final Trim removes that
            // space, and an empty list yields "".
            String result = "";
            foreach (String _ip in mAcceptedIPs)
                result = result + " " + _ip.Trim();
            return result.Trim();
        }



        /// <summary>
        /// 检查属性值是否合法
        /// </summary>
        public bool HasValidAttributes()
        {
            // check port
            if (mPort == null || mPort.Length < 1 || mPort == "0")
                return false;

            // check values
            try
            {
                int number = 0;
                // check port
                number = Convert.ToInt32(mPort);
                // Accepts 1 to 65535. The string "0" is already rejected above, and "00" converts
                // to 0 and fails here.
                if (number < 1 || number > 65535)
                    return false;
                // check max connections
                number = Convert.ToInt32(mMaxConnections);
                // The maximum connection count uses the same 1 to 65535 range as the port.
                if (number < 1 || number > 65535)
                    return false;
                // check RTTIMEOUT
                number = Convert.ToInt16(mRTTimeout);
                if (number < 0)
                    return false;
                // check broadcast
                if (mBroadcast == null || (mBroadcast != "YES" && mBroadcast != "NO"))
                    return false;
                // check ips
                foreach (String ipStr in mAcceptedIPs)
                {
                    // Null and empty entries are skipped rather than rejected. Any other entry
                    // that IPAddress.Parse cannot read throws and makes the whole check false.
                    if (ipStr != null && ipStr.Length > 0)
                    {
                        IPAddress.Parse(ipStr);
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
    }
}
