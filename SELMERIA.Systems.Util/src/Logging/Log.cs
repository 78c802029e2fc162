/*
 * Holds one log entry as six fields behind plain get/set properties, with no checks and no
 * defaults beyond those of the field types. The strings start null, LogTime starts at
 * DateTime.MinValue, and both enum fields start at their zero value.
 */
using System;

namespace SELMERIA.Systems.Util.Logging
{
    /// <summary>
    /// One log entry, as stored by XmlLogger.
    /// </summary>
    public class Log
    {
        String mApplication;
        /// <summary>
        /// No time zone is applied here; the DateTime keeps whatever Kind the setter gave it.
        /// </summary>
        DateTime mLogTime;
        LogType mLogType;
        String mMessage;
        String mDetails;
        LogStatus mStatus;

        public String Application
        {
            get { return mApplication; }
            set { mApplication = value; }
        }

        public DateTime LogTime
        {
            get { return mLogTime; }
            set { mLogTime = value; }
        }

        public LogType LogType
        {
            get { return mLogType; }
            set { mLogType = value; }
        }

        public String Message
        {
            get { return mMessage; }
            set { mMessage = value; }
        }

        public String Details
        {
            get { return mDetails; }
            set { mDetails = value; }
        }

        public LogStatus Status
        {
            get { return mStatus; }
            set { mStatus = value; }
        }
    }
}
