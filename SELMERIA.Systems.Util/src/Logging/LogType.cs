namespace SELMERIA.Systems.Util.Logging
{
    /// <summary>
    /// Kind of a log entry; the log viewer shows an icon for Info, Warning and Error only.
    /// </summary>
    public enum LogType
    {
        Info,
        Warning,
        Error,
        Message,
        SYSTEM,
        AGENT
    }
}
