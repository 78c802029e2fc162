namespace SELMERIA.Systems.DMP.GUI.Util
{
    /// <summary>
    /// Requests the shell window (FrmShell) sends; the number is that of MSG_SHELL_CMD_EXEC in
    /// EnumDmpMessageID.
    /// </summary>
    public enum FrmMsgCmds
    {
        CONSOLE_EXEC_REQ = 370,
    }

    /// <summary>
    /// Device replies the shell window (FrmShell) handles; the numbers are those of
    /// MSG_SHELL_CMD_RESULT and MSG_SHELL_WORKING_DIR in EnumDmpMessageID.
    /// </summary>
    public enum FrmMsgAppCmds
    {
        CONSOLE_RESULT_DLG_INFO = 371,
        CURRENT_DEVICE_PATH_INFO = 377,
    }
}
