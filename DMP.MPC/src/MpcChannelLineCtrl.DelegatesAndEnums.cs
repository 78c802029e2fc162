/*
 * Declares callback signatures for channel line and driver controls, plus enums for control status
 * and port type. Line callbacks pass the line control; driver callbacks also pass the driver
 * control.
 */
using System;
using System.Windows.Forms;
using SELMERIA.Systems.Util;
using SELMERIA.Systems.DMP.Comm;

namespace DMP.MPC
{
    public delegate void ChannelLineConfigHandler(MpcChannelLineCtrl sender);
    public delegate void ChannelLineDeleteHandler(MpcChannelLineCtrl sender);
    public delegate void ChannelLineAddedHandler(MpcChannelLineCtrl channelCtrl);
    public delegate void ChannelLineMouseDownHandler(MpcChannelLineCtrl sender, EventArgs e);
    public delegate void ChannelLineMouseEnterHandler(MpcChannelLineCtrl sender, EventArgs e);
    public delegate void ChannelLineMouseLeaveHandler(MpcChannelLineCtrl sender, EventArgs e);
    public delegate void DriverAfterAddHandler(MpcChannelLineCtrl channelCtrl, MpcDriverCtrl driverCtrl);
    public delegate void DriverAfterDeleteHandler(MpcChannelLineCtrl channelCtrl, MpcDriverCtrl driverCtrl);
    public delegate void DriverConfigHandler(MpcChannelLineCtrl channelCtrl, MpcDriverCtrl driverCtrl);
    public delegate void DriverMouseDownHandler(MpcChannelLineCtrl channelCtrl, MpcDriverCtrl driverCtrl);
    /// <summary>
    /// Unlike the other delegates, this one returns a bool to the code that raises it.
    /// </summary>
    public delegate bool PortCtrlConfigHandler(object sender, EventArgs e);

    public enum MpcCtrlStatus
    {
        /// <summary>
        /// Empty is zero, so it is the default for an unassigned status.
        /// </summary>
        Empty,
        NonApplied,
        Applied,
        Selected
    }

    public enum PtcvPortType
    {
        /// <summary>
        /// NONE is the enum's zero value, so an unset port type reads NONE.
        /// </summary>
        NONE,
        TCP_SERVER,
        TCP_CLIENT,
        UART
    }    
}
