/*
 * Models a channel that links two ports, A and B, each held as an untyped object that code here
 * handles as a PtcvUart, PtcvTcpClient or PtcvTcpServer. It also holds an ordered list of drivers.
 * Type checks with 'is' decide how a port's number is read. The same checks build the short alias
 * used in the default channel name and the integer PortA_Port and PortB_Port values. Two message
 * classes split a text message into five fields with MpcUtil.GetParamsArrayFixSize and keep each
 * field trimmed: one for a channel's ports, one for a driver.
 */
using System;
using System.Collections.Generic;

namespace DMP.MPC
{
    public class PtcvTrunk
    {
        #region Member
        private String mName = "";
        private List<PtcvDriver> mDrivers = new List<PtcvDriver>();

        #region PortA

        // pay attention: It can be: PtcvUart, PtcvTcpClient, or PtcvTcpServer
        private Object mPortA;

        #endregion

        #region PortB

        // pay attention: It can be: PtcvUart, PtcvTcpClient, or PtcvTcpServer
        private Object mPortB;

        #endregion

        #endregion

        #region Property

        // trunk basic
        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }
        public Object PortA
        {
            get { return mPortA; }
            set { mPortA = value; }
        }
        public Object PortB
        {
            get { return mPortB; }
            set { mPortB = value; }
        }
        public List<PtcvDriver> Drivers
        {
            get { return mDrivers; }
            set { mDrivers = value; }
        }

        /// <summary>
        /// Joins driver prefixes with newlines in list order. For example, prefixes "A" and "B"
        /// give "A\nB". A null or empty list gives "".
        /// </summary>
        public String DriversString
        {
            get
            {
                if (Drivers == null || Drivers.Count < 1)
                    return "";
                String result = Drivers[0].Prefix;
                for (int i = 1; i < Drivers.Count; i++)
                {
                    result = result + "\n" + Drivers[i].Prefix;
                }
                return result;
            }
        }

        #endregion


        /// <summary>
        /// The letter marks the port type: "P" for UART, "S" for server and "C" for client. A
        /// client uses the port of the server it connects to. UART port "3" gives "P3". A null or
        /// any other object gives "".
        /// </summary>
        public static String GetPortAlias(Object port)
        {
            if (port is PtcvUart)
            {
                return "P" + ((PtcvUart)port).Port;
            }
            else if (port is PtcvTcpServer)
            {
                return "S" + ((PtcvTcpServer)port).Port;
            }
            else if (port is PtcvTcpClient)
            {
                return "C" + ((PtcvTcpClient)port).ServerPort;
            }
            return "";
        }

        public String GetDefaultNameByPorts()
        {
            // If either port is unset, a fixed placeholder text is returned instead of a name.
            if (mPortA == null || mPortB == null)
                return "- broken channel -";
            String portAAlias = GetPortAlias(mPortA);
            String portBAlias = GetPortAlias(mPortB);
            // For example, UART port 3 and server port 6001 give "P3_S6001".
            return portAAlias + "_" + portBAlias;
        }

        /// <summary>
        /// Returns 0 for null or for any type not listed. Non-numeric text throws FormatException.
        /// A client port with no ':' throws from ServerPort. A UART port is read with ToInt16, so
        /// values above 32767 overflow.
        /// </summary>
        private int getPortNum(Object portObj)
        {
            int portNum = 0;
            if (portObj is PtcvTcpServer)
            {
                portNum = Convert.ToInt32(((PtcvTcpServer)portObj).Port);
            }
            else if (portObj is PtcvTcpClient)
            {
                portNum = Convert.ToInt32(((PtcvTcpClient)portObj).ServerPort);
            }
            else if (portObj is PtcvUart)
            {
                portNum = Convert.ToInt16(((PtcvUart)portObj).Port);
            }
            return portNum;
        }

        public int PortA_Port
        {
            get
            {
                return getPortNum(mPortA);
            }
        }
        public int PortB_Port
        {
            get
            {
                return getPortNum(mPortB);
            }
        }

        public PtcvTrunk()
        {
        }
    }

    public class PtcvMsgChannelInfo
    {
        public String ChannelName;
        public String PortAType;
        public String PortAPort;
        public String PortBType;
        public String PortBPort;

        /// <summary>
        /// The fixed size 5 matches the five fields read in order: channel name, port A type, port
        /// A port, port B type, port B port.
        /// </summary>
        public PtcvMsgChannelInfo(String aMsg)
        {
            int paramIdx = 0;
            String[] parameterArray = MpcUtil.GetParamsArrayFixSize(aMsg, 5);

            ChannelName = parameterArray[paramIdx++].Trim();
            PortAType = parameterArray[paramIdx++].Trim();
            PortAPort = parameterArray[paramIdx++].Trim();
            PortBType = parameterArray[paramIdx++].Trim();
            PortBPort = parameterArray[paramIdx++].Trim();
        }
    }

    public class PtcvMsgDriverInfo
    {
        public String DriverName;
        public String DLL;
        public String Prefix;
        public String BytesA2B;
        public String BytesB2A;

        /// <summary>
        /// Reads five fields in this order: driver name, library, prefix, then the A-to-B and
        /// B-to-A values.
        /// </summary>
        public PtcvMsgDriverInfo(String aMsg)
        {
            int paramIdx = 0;
            String[] parameterArray = MpcUtil.GetParamsArrayFixSize(aMsg, 5);

            DriverName = parameterArray[paramIdx++].Trim();
            DLL = parameterArray[paramIdx++].Trim();
            Prefix = parameterArray[paramIdx++].Trim();
            BytesA2B = parameterArray[paramIdx++].Trim();
            BytesB2A = parameterArray[paramIdx++].Trim();
        }
    }
}
