/*
 * Stores a TCP client port's settings as strings, with the server address kept as one "ip:port"
 * value in mPort. ServerIP and ServerPort split that value on ':' each time they are read.
 * HasValidAttributes checks the fields by converting or parsing them and turns any exception into
 * false. The copy constructor copies each string field, so reassigning a field on the copy leaves
 * the source unchanged.
 */
using System;
using System.Net;

namespace DMP.MPC
{
    public class PtcvTcpClient
    {
        #region Member

        /// <summary>
        /// The default follows the "ip:port" form that ServerIP, ServerPort and HasValidAttributes
        /// split on ':'.
        /// </summary>
        private string mPort = "127.0.0.1:6002";
        private string mRTTimeout = PtcvDefaultValues.TCPC_RTTIMEOUT;
        private string mRetryInterval = PtcvDefaultValues.TCPC_RETRYINTERVAL;
        private string mRetryTimes = PtcvDefaultValues.TCPC_RETRYTIMES;

        #endregion

        #region Property

        public string RTTimeout
        {
            get { return mRTTimeout; }
            set { mRTTimeout = value; }
        }

        public string Port
        {
            get { return mPort; }
            set { mPort = value; }
        }
        public string RetryInterval
        {
            get { return mRetryInterval; }
            set { mRetryInterval = value; }
        }
        public string RetryTimes
        {
            get { return mRetryTimes; }
            set { mRetryTimes = value; }
        }
        public string TypeString
        {
            get { return "TCP Client"; }
        }
        public string ServerIP
        {
            get
            {
                String[] ipPort = mPort.Split(new Char[] { ':' });
                return ipPort[0];
            }
        }
        public string ServerPort
        {
            get
            {
                String[] ipPort = mPort.Split(new Char[] { ':' });
                // A value with no ':' leaves only one element, so reading index 1 throws
                // IndexOutOfRangeException.
                return ipPort[1];
            }
        }

        #endregion


        public PtcvTcpClient()
        {
        }

        /// <summary>
        /// 拷贝构造函数
        /// </summary>
        public PtcvTcpClient(PtcvTcpClient aObj)
        {
            mPort = aObj.Port;
            mRTTimeout = aObj.RTTimeout;
            mRetryInterval = aObj.RetryInterval;
            mRetryTimes = aObj.RetryTimes;
        }

        /// <summary>
        /// 获取类型的名称
        /// </summary>
        public static String GetTypeShowString()
        {
            return "TCP_CLIENT";
        }

        /// <summary>
        /// 检查属性值是否合法
        /// </summary>
        public bool HasValidAttributes()
        {
            // check port
            if (mPort == null || mPort.Length < 1 || mPort == "0.0.0.0:0")
                return false;

            // check values
            try
            {
                // Convert.ToInt16 throws OverflowException above 32767 and FormatException on
                // non-numeric text. The catch below turns both into false, so the upper bound of
                // these timeouts is 32767.
                int number = 0;
                // check RTTIMEOUT
                number = Convert.ToInt16(mRTTimeout);
                if (number < 0)
                    return false;
                // check RETRYINTERVAL
                number = Convert.ToInt16(mRetryInterval);
                if (number < 0)
                    return false;
                // check port
                String[] ip_port = mPort.Split(new char[] { ':' });
                // portNumber
                number = Convert.ToInt32(ip_port[1]);
                if (number < 0 || number > 65535)
                    return false;
                // ip
                IPAddress.Parse(ip_port[0]);
            }
            catch (Exception)
            {
                // Any failure here returns false: a missing ':', bad numbers, overflow or an
                // unparsable IP.
                return false;
            }

            return true;
        }
    }
}
