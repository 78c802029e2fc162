namespace SELMERIA.Systems.DMP.Dvs.GUI
{
    /// <summary>
    /// Message keys of the serial port function (FrmSerialPort); the numbers are those of the
    /// MSG_SERIPORTMGR_* members of EnumDmpMessageID.
    /// </summary>
    public enum SerialMessage
    {
        SERI_QUERY = 541,
        SERI_QUERY_STR = 542,
        SERI_QUERY_END = 543,
        SERI_SET_ATTR = 544,
    }
}
