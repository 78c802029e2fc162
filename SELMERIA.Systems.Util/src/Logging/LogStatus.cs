namespace SELMERIA.Systems.Util.Logging
{
    /// <summary>
    /// State of the action a log entry records.
    /// </summary>
    public enum LogStatus
    {
        Doing,
        Success,
        Failed,
        SUCCESS,
        ERROR,
        WARNING,
        NOTIFICATION
    }
}
