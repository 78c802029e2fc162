/*
 * Stores a serial port's settings as strings. Each setting starts from PtcvDefaultValues except
 * the port number, which starts at "0". ResetToDefault restores every setting except Port, so a
 * chosen port survives a reset. HasValidAttributes checks the fields in order, numbers by
 * conversion and range and text against fixed lists, and any conversion error becomes false. The
 * copy constructor copies all eight fields.
 */
using System;

namespace DMP.MPC
{
    public class PtcvUart
    {
        #region Member

        /// <summary>
        /// HasValidAttributes rejects "0", so a new UART stays invalid until Port is set.
        /// </summary>
        private string mPort = "0";
        private string mBaudRate = PtcvDefaultValues.UART_BAUDRATE;
        private string mDataBit = PtcvDefaultValues.UART_DATABITS;
        private string mParity = PtcvDefaultValues.UART_PARITY;
        private string mStopBits = PtcvDefaultValues.UART_STOPBITS;
        private string mInterface = PtcvDefaultValues.UART_INTERFACE;
        private string mFlowControl = PtcvDefaultValues.UART_FLOWCONTROL;
        private string mTimeout = PtcvDefaultValues.UART_TIMEOUT;

        #endregion

        #region Property

        public string Port
        {
            get { return mPort; }
            set { mPort = value; }
        }
        public string BaudRate
        {
            get { return mBaudRate; }
            set { mBaudRate = value; }
        }
        public string DataBit
        {
            get { return mDataBit; }
            set { mDataBit = value; }
        }
        public string Parity
        {
            get { return mParity; }
            set { mParity = value; }
        }
        public string StopBits
        {
            get { return mStopBits; }
            set { mStopBits = value; }
        }
        public string Interface
        {
            get { return mInterface; }
            set { mInterface = value; }
        }
        public string FlowControl
        {
            get { return mFlowControl; }
            set { mFlowControl = value; }
        }
        public string Timeout
        {
            get { return mTimeout; }
            set { mTimeout = value; }
        }

        #endregion

        public PtcvUart()
        {
        }

        public void ResetToDefault()
        {
            mBaudRate = PtcvDefaultValues.UART_BAUDRATE;
            mDataBit = PtcvDefaultValues.UART_DATABITS;
            mParity = PtcvDefaultValues.UART_PARITY;
            mStopBits = PtcvDefaultValues.UART_STOPBITS;
            mInterface = PtcvDefaultValues.UART_INTERFACE;
            mFlowControl = PtcvDefaultValues.UART_FLOWCONTROL;
            mTimeout = PtcvDefaultValues.UART_TIMEOUT;
        }

        /// <summary>
        /// 拷贝构造函数
        /// </summary>
        public PtcvUart(PtcvUart aObj)
        {
            mPort = aObj.Port;
            mBaudRate = aObj.BaudRate;
            mDataBit = aObj.DataBit;
            mParity = aObj.Parity;
            mStopBits = aObj.StopBits;
            mInterface = aObj.Interface;
            mFlowControl = aObj.FlowControl;
            // Reads the field directly, which gives the same value as the Timeout property since
            // that property only returns it.
            mTimeout = aObj.mTimeout;
        }

        /// <summary>
        /// 返回类型的字符串
        /// </summary>
        public static String GetTypeShowString()
        {
            return "UART";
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
                number = Convert.ToInt16(mPort);
                if (number < 1)
                    return false;
                // check baudrate
                number = Convert.ToInt32(mBaudRate);
                // Baud rate must lie in 50 to 921600 inclusive. For example, 115200 passes and 25
                // fails.
                if (number < 50 || number > 921600)
                    return false;
                // check DataBit
                number = Convert.ToInt16(mDataBit);
                // Data bits must be 5, 6, 7 or 8. The parity check that follows compares text
                // case-sensitively, so "none" fails.
                if (number < 5 || number > 8)
                    return false;
                // check Parity
                if (mParity != "None" && mParity != "Even" &&
                    mParity != "Odd" && mParity != "Mark" &&
                    mParity != "Space")
                    return false;
                // check StopBit
                number = Convert.ToInt16(mStopBits);
                // Only 1 or 2 stop bits pass. Text such as "1.5" throws in conversion and yields
                // false. The interface and flow control checks after this are exact,
                // case-sensitive matches.
                if (number < 1 || number > 2)
                    return false;
                // check interface
                if (mInterface != "RS232" && mInterface != "RS422" &&
                    mInterface != "RS485-2WIRE" && mInterface != "RS485-4WIRE")
                    return false;
                // check flow control
                if (mFlowControl != "None" && mFlowControl != "Hardware" &&
                    mFlowControl != "Software")
                    return false;
                // check timeout
                number = Convert.ToInt16(mTimeout);
                // Timeout must be 0 to 32767. Larger values overflow ToInt16 and are caught as
                // false.
                if (number < 0)
                    return false;
            }
            catch (Exception)
            {
                // Any conversion failure above ends validation with false.
                return false;
            }

            return true;
        }
    }
}
