namespace SELMERIA.Systems.DMP.Dvs.GUI
{
    /// <summary>
    /// Message keys of the network function (FrmNetwork); the numbers are those of the
    /// MSG_NETMGR_* members of EnumDmpMessageID.
    /// </summary>
    public enum NetworkMsgKey
    {
        CMD_NET_RESTART = 500,
        QUERY_ADAPTER_NAME = 501,
        RET_ADAPTER_NAME = 502,
        QUERY_ADAPTER_END = 503,
        QUERY_ADAPTER_INFO = 504,
        RET_ADAPTER_INFO = 505,
        SET_ADAPTER_INFO = 506,
        WARN_NET_RESTART = 507,
    }
}
