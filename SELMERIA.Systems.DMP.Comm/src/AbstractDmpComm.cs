using System;

namespace SELMERIA.Systems.DMP.Comm
{
    /// <summary>
    /// Transport to the local gateway: DmpComm talks to the gateway program over TCP, the other
    /// subclasses to in-process simulated devices.
    /// </summary>
    public abstract class AbstractDmpComm
    {
        /// <summary>
        /// Opens the link; messages received afterwards go to the registered handler.
        /// </summary>
        public abstract bool ConnectToLocalGateway();

        public abstract void DisconnectFromLocalGateway();

        public abstract bool SendMsgToLocalGateway(int aSendMsgType, string aMsgString);

        /// <summary>
        /// Must be called before ConnectToLocalGateway, so the first replies are not lost.
        /// </summary>
        public abstract void RegisterMsgHandler(RecvMsgHandler aMsgHandler);
    }
}
