/*
 * Holds process-wide text defaults for serial, TCP server, TCP client and driver settings behind
 * plain static get/set pairs. The setters store any value without checking it. A bad default only
 * shows up later, when an object built or reset from it fails its own HasValidAttributes.
 */
using System;

namespace DMP.MPC
{
    /// <summary>
    /// Process-wide defaults, read by the port classes' field initializers and by
    /// PtcvUart.ResetToDefault. Setting one changes only objects built or reset afterwards;
    /// existing objects keep their values.
    /// </summary>
    public class PtcvDefaultValues
    {
        /// <summary>
        /// Kept as text to match the string properties they seed.
        /// </summary>
        private static String mUART_BAUDRATE = "9600";
        /// <summary>
        /// The serial defaults all pass PtcvUart.HasValidAttributes: 9600 lies within 50 to 921600,
        /// 8 within 5 to 8, 1 within 1 to 2, and the timeout 100 is not negative.
        /// </summary>
        private static String mUART_DATABITS = "8";
        private static String mUART_PARITY = "None";
        private static String mUART_STOPBITS = "1";
        private static String mUART_INTERFACE = "RS232";
        private static String mUART_FLOWCONTROL = "Hardware";
        private static String mUART_TIMEOUT = "100";
        private static String mTCPS_MAXCONN = "4";
        /// <summary>
        /// PtcvTcpServer accepts only "YES" or "NO", matched exactly, so setting "no" makes every
        /// server built afterwards fail validation.
        /// </summary>
        private static String mTCPS_BROADCAST = "NO";
        private static String mTCPS_RTTIMEOUT = "2000";
        private static String mTCPC_RTTIMEOUT = "2000";
        /// <summary>
        /// "0" passes because the client check rejects only negatives. The retry count is never
        /// parsed by that check, so its empty default does not fail it.
        /// </summary>
        private static String mTCPC_RETRYINTERVAL = "0";
        private static String mTCPC_RETRYTIMES = "";
        private static String mDRV_TIMERINTERVAL = "";

        public static String UART_BAUDRATE
        {
            // For example, setting "abc" here makes each PtcvUart built or reset afterwards throw
            // inside its check and report invalid.
            set { mUART_BAUDRATE = value; }
            get { return mUART_BAUDRATE; }
        }
        public static String UART_DATABITS
        {
            set { mUART_DATABITS = value; }
            get { return mUART_DATABITS; }
        }
        public static String UART_PARITY
        {
            set { mUART_PARITY = value; }
            get { return mUART_PARITY; }
        }
        public static String UART_STOPBITS
        {
            set { mUART_STOPBITS = value; }
            get { return mUART_STOPBITS; }
        }
        public static String UART_INTERFACE
        {
            set { mUART_INTERFACE = value; }
            get { return mUART_INTERFACE; }
        }
        public static String UART_FLOWCONTROL
        {
            set { mUART_FLOWCONTROL = value; }
            get { return mUART_FLOWCONTROL; }
        }
        public static String UART_TIMEOUT
        {
            set { mUART_TIMEOUT = value; }
            get { return mUART_TIMEOUT; }
        }

        public static String TCPS_MAXCONN
        {
            set { mTCPS_MAXCONN = value; }
            get { return mTCPS_MAXCONN; }
        }
        public static String TCPS_BROADCAST
        {
            set { mTCPS_BROADCAST = value; }
            get { return mTCPS_BROADCAST; }
        }
        public static String TCPS_RTTIMEOUT
        {
            // Both timeouts are parsed as Int16, so a value above 32767 fails every object that
            // takes it.
            set { mTCPS_RTTIMEOUT = value; }
            get { return mTCPS_RTTIMEOUT; }
        }

        public static String TCPC_RTTIMEOUT
        {
            set { mTCPC_RTTIMEOUT = value; }
            get { return mTCPC_RTTIMEOUT; }
        }
        public static String TCPC_RETRYINTERVAL
        {
            set { mTCPC_RETRYINTERVAL = value; }
            get { return mTCPC_RETRYINTERVAL; }
        }
        public static String TCPC_RETRYTIMES
        {
            set { mTCPC_RETRYTIMES = value; }
            get { return mTCPC_RETRYTIMES; }
        }

        public static String DRV_TIMERINTERVAL
        {
            set { mDRV_TIMERINTERVAL = value; }
            get { return mDRV_TIMERINTERVAL; }
        }

        public static String NO_GIVEN = "<NONE>";
    }
}
