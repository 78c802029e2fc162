/*
 * Frames and unframes messages for the local gateway over one TCP connection.
 * ConnectToLocalGateway opens the socket and starts a background reader thread. That thread loops
 * on ReadMessage and hands each decoded message to whatever handler is registered at that moment.
 * SendMsgToLocalGateway writes frames with WriteMessage under a lock, so calls from different
 * threads cannot interleave their bytes. Connect must succeed before Send. Disconnect closes the
 * socket, and this also ends the reader loop.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SELMERIA.Systems.Util;

namespace SELMERIA.Systems.DMP.Comm
{
    /// <summary>
    /// TCP link to the local gateway program. A message is an Int32 MsgID and an Int32 Length
    /// (both little-endian) followed by Length bytes of ASCII content.
    /// </summary>
    public class DmpComm : AbstractDmpComm
    {
        private String mIP;
        private int mPort;
        private TcpClient mClient;
        /// <summary>
        /// A new thread is created for every successful connect, and it holds its own reference to
        /// the client it was started with.
        /// </summary>
        private Thread mReaderThread;
        private RecvMsgHandler mMsgHandler;
        /// <summary>
        /// All writes go through this lock, so each frame's header and content bytes reach the
        /// stream together.
        /// </summary>
        private readonly object mSendLock = new object();

        public DmpComm(String aIP, int aPort)
        {
            mIP = aIP;
            mPort = aPort;
        }

        public override bool ConnectToLocalGateway()
        {
            // The TcpClient constructor connects synchronously, so an unreachable gateway fails
            // here. That failure leaves mClient null and returns false without starting a reader.
            using (MxTrace aTrace = new MxTrace())
            {
                try
                {
                    mClient = new TcpClient(mIP, mPort);
                    mReaderThread = new Thread(ReadMessages);
                    // As a background thread, the reader does not keep the process alive after the
                    // other threads end.
                    mReaderThread.IsBackground = true;
                    // The client is passed in rather than read from mClient, so Disconnect setting
                    // the field to null does not affect the running reader.
                    mReaderThread.Start(mClient);
                    return true;
                }
                catch (Exception ex)
                {
                    aTrace.WriteErrorLine("Failed to connect to the local gateway " + mIP + ":" + mPort + ": " + ex.Message);
                    mClient = null;
                    return false;
                }
            }
        }

        public override void DisconnectFromLocalGateway()
        {
            if (mClient != null)
            {
                // Closing the client also ends its stream. The reader's pending read then fails or
                // reaches end of stream, and its loop stops.
                mClient.Close();
                mClient = null;
            }
        }

        public override bool SendMsgToLocalGateway(int aSendMsgType, string aMsgString)
        {
            using (MxTrace aTrace = new MxTrace())
            {
                try
                {
                    lock (mSendLock)
                    {
                        // When not connected, mClient is null and this line throws inside the try,
                        // so the method logs the error and returns false.
                        WriteMessage(mClient.GetStream(), aSendMsgType, aMsgString);
                    }
                    // The cast only affects logging; an ID not defined in EnumDmpMessageID prints
                    // as its number.
                    aTrace.WriteInfoLine("Send:(" + aSendMsgType + ") " + ((EnumDmpMessageID)aSendMsgType).ToString() + ", content=" + aMsgString);
                    return true;
                }
                catch (Exception ex)
                {
                    aTrace.WriteErrorLine("Failed to send to the local gateway: " + ex.Message);
                    return false;
                }
            }
        }

        public override void RegisterMsgHandler(RecvMsgHandler aMsgHandler)
        {
            mMsgHandler = aMsgHandler;
        }

        /// <summary>
        /// Writes one message in the gateway's wire format.
        /// </summary>
        public static void WriteMessage(Stream aStream, int aMsgID, String aContent)
        {
            // A null content is sent as an empty body with Length 0. Characters outside ASCII are
            // replaced by '?', so Length always equals the number of bytes written. For example,
            // ID 5 with "AB" gives 10 bytes: 4 for the ID, 4 for the length 2, then 2 content
            // bytes.
            byte[] lContent = Encoding.ASCII.GetBytes(aContent == null ? "" : aContent);
            // The writer is not disposed, because disposing a BinaryWriter closes its underlying
            // stream, which is the shared socket stream.
            BinaryWriter lWriter = new BinaryWriter(aStream);
            lWriter.Write(aMsgID);
            lWriter.Write(lContent.Length);
            lWriter.Write(lContent);
            lWriter.Flush();
        }

        /// <summary>
        /// Reads one message; returns null when the stream has ended.
        /// </summary>
        public static DmpCommMessage ReadMessage(Stream aStream)
        {
            BinaryReader lReader = new BinaryReader(aStream);
            DmpCommMessage lMsg = new DmpCommMessage();
            try
            {
                lMsg.MsgID = lReader.ReadInt32();
                lMsg.Length = lReader.ReadInt32();
            }
            catch (EndOfStreamException)
            {
                // End of stream during the 8-byte header counts as the link ending, not as an
                // error.
                return null;
            }
            byte[] lContent = lReader.ReadBytes(lMsg.Length);
            // ReadBytes returns fewer bytes only when the stream ended mid-body, so a truncated
            // frame is treated the same as a closed link.
            if (lContent.Length < lMsg.Length)
                return null;
            lMsg.Content = Encoding.ASCII.GetString(lContent);
            return lMsg;
        }

        private void ReadMessages(object aClient)
        {
            using (MxTrace aTrace = new MxTrace())
            {
                try
                {
                    NetworkStream lStream = ((TcpClient)aClient).GetStream();
                    DmpCommMessage lMsg;
                    // Runs until ReadMessage returns null. The handler is called on this reader
                    // thread, not on a UI thread.
                    while ((lMsg = ReadMessage(lStream)) != null)
                    {
                        // The field is read for every message, so a handler registered after
                        // connecting still receives later messages. Messages that arrive while no
                        // handler is set are dropped.
                        if (mMsgHandler != null)
                        {
                            mMsgHandler(this, lMsg);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Closing the socket from DisconnectFromLocalGateway ends up here as well, so
                    // this warning also appears on a normal disconnect.
                    aTrace.WriteWarningLine("The local gateway link is closed: " + ex.Message);
                }
            }
        }
    }
}
