/*
 * One outgoing message: a message ID, a length and content, empty by default.
 */
using System;
using SELMERIA.Systems.Util;

namespace SELMERIA.Systems.DMP.Comm
{
    public class DmpCommMessage
    {
        public int MsgID;
        public int Length;
        public String Content = "";
    }
}
