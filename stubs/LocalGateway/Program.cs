// Stand-in for the local gateway program (APPSONPC.exe): a console program that listens on
// 127.0.0.1 and hands every message it receives to the project's simulated device set
// (FakeDeviceMngr), writing back each message the simulated devices send.
using System;
using System.Net;
using System.Net.Sockets;
using SELMERIA.Systems.DMP.Comm;

namespace LocalGateway
{
    internal static class Program
    {
        private static NetworkStream mClientStream;
        private static readonly object mSendLock = new object();

        private static void Main(string[] aArgs)
        {
            int lPort = aArgs.Length > 0 ? Convert.ToInt32(aArgs[0]) : 7111;
            FakeDeviceMngr lDevices = new FakeDeviceMngr();
            lDevices.RegisterMsgHandler(SendToClient);
            lDevices.ConnectToMsgFwdServer();

            TcpListener lListener = new TcpListener(IPAddress.Loopback, lPort);
            lListener.Start();
            Console.WriteLine("Local gateway stand-in listening on 127.0.0.1:" + lPort);
            while (true)
            {
                using (TcpClient lClient = lListener.AcceptTcpClient())
                {
                    mClientStream = lClient.GetStream();
                    try
                    {
                        DmpCommMessage lMsg;
                        while ((lMsg = DmpComm.ReadMessage(mClientStream)) != null)
                        {
                            lDevices.SendMsgToFwdServer(lMsg.MsgID, lMsg.Content);
                        }
                    }
                    catch (Exception lEx)
                    {
                        Console.WriteLine("Connection closed: " + lEx.Message);
                    }
                    mClientStream = null;
                }
            }
        }

        private static void SendToClient(object aSender, DmpCommMessage aMsg)
        {
            lock (mSendLock)
            {
                if (mClientStream != null)
                {
                    DmpComm.WriteMessage(mClientStream, aMsg.MsgID, aMsg.Content);
                }
            }
        }
    }
}
