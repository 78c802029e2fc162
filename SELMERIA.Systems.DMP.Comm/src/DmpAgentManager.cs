/*
 * Assigns each DMP message kind an integer ID and declares the callback signatures that carry
 * those messages. EnumDmpMessageID groups related IDs into numeric bands, such as proxy, firmware
 * upgrade, user and file management, shell, system, network, serial ports and tests.
 * SendMsgHandler takes such an ID as an int plus string content. RecvMsgHandler and
 * RecvDeviceMsgHandler pass a received message object to subscribers along with the object that
 * raised it. Nothing here holds state or requires a call order; the types fix only the shapes
 * other classes share.
 */
using System.ServiceProcess;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace SELMERIA.Systems.DMP.Comm
{
    /// <summary>
    /// Takes the ID as a plain int, so callers cast an enum member, e.g.
    /// (int)EnumDmpMessageID.MSG_DEVICE_INFO_GET gives 90; any int is accepted, including values
    /// that match no member.
    /// </summary>
    public delegate void SendMsgHandler(int aMsgID, string aMsgContent);
    /// <summary>
    /// The signature does not restrict aSender or aRecvMsg to non-null, so handlers must cope with
    /// whatever the raiser passes.
    /// </summary>
    public delegate void RecvMsgHandler(object aSender, DmpCommMessage aRecvMsg);
    /// <summary>
    /// Same shape as RecvMsgHandler but carries a DeviceAppMsgObj, so a class can expose general
    /// messages and device messages as separate events with distinct handler types.
    /// </summary>
    public delegate void RecvDeviceMsgHandler(object aSender, DeviceAppMsgObj aRecvDeviceMsg);

    /// <summary>
    /// Members use the default int underlying type with explicit values, so declaration order has
    /// no effect but renumbering changes the integer every cast produces. Each _OK member is one
    /// above the member without the suffix, e.g. MSG_FMNGR_LOCAL_MKDIR 283 and
    /// MSG_FMNGR_LOCAL_MKDIR_OK 284, and MSG_PROXY_LOGIN 25 and MSG_PROXY_LOGIN_OK 26.
    /// </summary>
    public enum EnumDmpMessageID
    { 
        /// <summary>
        /// Shares the value 99 with MSG_AGENT_TO_PROXY, so the two compare equal at runtime. A
        /// switch cannot use both as case labels, and converting 99 back with ToString or
        /// Enum.GetName may yield either name.
        /// </summary>
        MSG_USERAPP_FORWARD_LOCAL_DATA             = 99, 
        /// <summary>
        /// 66 breaks the ascending order of the list; position in the declaration does not affect
        /// the value.
        /// </summary>
        MSG_USERAPP_FORWARD_REMOTE_DATA            = 66,
        MSG_UDP_SERVER_INFO_GET                    = 1,
        MSG_UDP_SERVER_INFO                        = 2,
        MSG_SERVER_HANDLE_LIST                     = 9,
        MSG_CIPHER_HANDSHK_ERROR                   = 10,
        MSG_CIPHER_HANDSHK_1ST                     = 11,
        MSG_CIPHER_HANDSHK_2ND                     = 12,
        MSG_CIPHER_HANDSHK_3RD                     = 13,
        MSG_CIPHER_HANDSHK_4TH                     = 14,
        MSG_PROXY_CONNECT                          = 20,
        MSG_PROXY_CONNECT_OK                       = 21,
        MSG_PROXY_CONNECT_FAIL                     = 22,
        MSG_PROXY_DISCONNECT                       = 23,
        MSG_PROXY_LOGIN_INFO                       = 24,
        MSG_PROXY_LOGIN                            = 25,
        MSG_PROXY_LOGIN_OK                         = 26,
        MSG_PROXY_LOGIN_FAIL                       = 27,
        MSG_PROXY_REQUIRE_PASSWORD                 = 29,
        MSG_UPFIRM_GET_TARGET                      = 50,
        MSG_UPFIRM_GET_TARGET_REPLY                = 51,
        MSG_UPFIRM_START                           = 52,
        MSG_UPFIRM_REPLY                           = 53,
        MSG_UPFIRM_REPLY_END                       = 54,
        MSG_DEVICE_INFO_GET                        = 90,
        MSG_DEVICE_INFO                            = 91,
        MSG_DEVICE_INFO_END                        = 92,
        MSG_DEVICE_MODEL                           = 93,
        MSG_DEVICE_TIME                            = 98,
        /// <summary>
        /// Equal to MSG_USERAPP_FORWARD_LOCAL_DATA (99); any code branching on one of these names
        /// also matches the other.
        /// </summary>
        MSG_AGENT_TO_PROXY                         = 99,
        MSG_DEVICE_ERROR                           = 100,
        MSG_DEVICE_STATE                           = 101,
        MSG_MXFTP_UPLOAD_ALL                       = 120,
        MSG_MXFTP_UPLOAD_MULTI                     = 121,
        MSG_MXFTP_UPLOAD_MULTI_END                 = 122,
        MSG_MXFTP_UPLOAD_ALL_COMPLETE              = 123,
        MSG_USERAPP_LOGIN                          = 201,
        MSG_USERAPP_LOGIN_OK                       = 202,
        MSG_FMENU_QUERY                            = 210,
        MSG_FMENU_INFO                             = 211,
        MSG_FMENU_INFO_END                         = 212,
        MSG_UMNGR_USER_ADD                         = 240,
        MSG_UMNGR_USER_DELETE                      = 241,
        MSG_UMNGR_USER_LIST                        = 242,
        MSG_UMNGR_USER_INFO                        = 243,
        MSG_UMNGR_USER_INFO_END                    = 244,
        MSG_UMNGR_GROUP_ASSIGN                     = 245,
        MSG_UMNGR_GROUP_ADD                        = 246,
        MSG_UMNGR_GROUP_DELETE                     = 247,
        MSG_UMNGR_GROUP_LIST                       = 248,
        MSG_UMNGR_GROUP_INFO                       = 249,
        MSG_UMNGR_GROUP_INFO_END                   = 250,
        MSG_CHANGE_PASSWORD                        = 251,
        MSG_FMNGR_LOCAL_BROWSE                     = 280,
        MSG_FMNGR_LOCAL_FDIR_INFO                  = 281,
        MSG_FMNGR_LOCAL_FDIR_INFO_END              = 282,
        MSG_FMNGR_LOCAL_MKDIR                      = 283,
        MSG_FMNGR_LOCAL_MKDIR_OK                   = 284,
        MSG_FMNGR_LOCAL_RMDIR                      = 285,
        MSG_FMNGR_LOCAL_RMDIR_OK                   = 286,
        MSG_FMNGR_LOCAL_DELETE                     = 287,
        MSG_FMNGR_LOCAL_DELETE_OK                  = 288,
        MSG_FMNGR_LOCAL_RENAME                     = 289,
        MSG_FMNGR_LOCAL_RENAME_OK                  = 290,
        /// <summary>
        /// The remote file-manager members mirror the local ones at an offset of 20. For example,
        /// MSG_FMNGR_LOCAL_RENAME 289 pairs with MSG_FMNGR_REMOTE_RENAME 309, and the same offset
        /// holds from BROWSE through RENAME_OK.
        /// </summary>
        MSG_FMNGR_REMOTE_BROWSE                    = 300,
        MSG_FMNGR_REMOTE_FDIR_INFO                 = 301,
        MSG_FMNGR_REMOTE_FDIR_INFO_END             = 302,
        MSG_FMNGR_REMOTE_MKDIR                     = 303,
        MSG_FMNGR_REMOTE_MKDIR_OK                  = 304,
        MSG_FMNGR_REMOTE_RMDIR                     = 305,
        MSG_FMNGR_REMOTE_RMDIR_OK                  = 306,
        MSG_FMNGR_REMOTE_DELETE                    = 307,
        MSG_FMNGR_REMOTE_DELETE_OK                 = 308,
        MSG_FMNGR_REMOTE_RENAME                    = 309,
        MSG_FMNGR_REMOTE_RENAME_OK                 = 310,
        MSG_MXFTP_ERROR                            = 330,
        MSG_MXFTP_DNLOAD_REQUEST                   = 331,
        MSG_MXFTP_UPLOAD_REQUEST                   = 332,
        MSG_MXFTP_DNLOAD_LOGIN                     = 333,
        MSG_MXFTP_UPLOAD_LOGIN                     = 334,
        MSG_MXFTP_ACCEPT                           = 335,
        MSG_MXFTP_DNLOAD_GRANT                     = 336,
        MSG_MXFTP_UPLOAD_COMPLETE                  = 337,
        MSG_MXFTP_DNLOAD_COMPLETE                  = 338,
        MSG_MXFTP_DATA                             = 339,
        MSG_SHELL_CMD_EXEC                         = 370,
        MSG_SHELL_CMD_RESULT                       = 371,
        MSG_SHELL_CMD_RESULT_END                   = 372,
        MSG_SHELL_PRG_EXEC                         = 373,
        MSG_SHELL_PRG_RESULT                       = 374,
        MSG_SHELL_PRG_RESULT_END                   = 375,
        MSG_SHELL_WORKING_DIR_GET                  = 376,
        MSG_SHELL_WORKING_DIR                      = 377,
        MSG_PROCMGR_QUERY_REQ                      = 401,
        MSG_PROCMGR_QUERY_REPLY                    = 402,
        MSG_PROCMGR_QUERY_REPLY_END                = 403,
        MSG_PROCMGR_KILL_PROC                      = 404,
        MSG_PROCMGR_KILL_PROC_OK                   = 405,
        MSG_SYSMGR_QUERY_REQ                       = 421,
        MSG_SYSMGR_QUERY_REPLY                     = 422,
        MSG_SYSMGR_REBOOT                          = 424,
        MSG_SYSMGR_REBOOT_OK                       = 425,
        /// <summary>
        /// The system-manager query end marker is 426 rather than 423, because the reboot pair
        /// takes 424 and 425; no member has 423.
        /// </summary>
        MSG_SYSMGR_QUERY_REPLY_END		           = 426,
        MSG_SYSMGR_SET_MDM_AGENT_IP                = 427,
        MSG_SYSTEM_TIME_CPU_GET                    = 430,
        MSG_SYSTEM_TIME_CPU                        = 431,     
        MSG_SYSTEM_TIME_CPU_SET                    = 432,     
        MSG_SYSTEM_TIME_ZONE_GET                   = 433,     
        MSG_SYSTEM_TIME_ZONE                       = 434,     
        MSG_SYSTEM_TIME_ZONE_END                   = 435,     
        MSG_SYSTEM_TIME_ZONE_SET                   = 436,     
        MSG_SYSTEM_TIME_RTC_GET                    = 437,     
        MSG_SYSTEM_TIME_RTC                        = 438,     
        MSG_SYSTEM_TIME_RTC_SET                    = 439,
        MSG_SYSTEM_HOSTNAME_SET                    = 440,
        MSG_SVRICEMGR_QUERY_REQ                    = 471,
        MSG_SVRICEMGR_QUERY_REPLY                  = 472,
        MSG_SVRICEMGR_QUERY_REPLY_END              = 473, 
        MSG_SVRICEMGR_SETUP_SERVICE                = 474,
        MSG_SVRICEMGR_SETUP_SERVICE_OK             = 475,
        MSG_NETMGR_NETWORK_RESTART                 = 500,
        MSG_NETMGR_ADAPTER_NAME_GET                = 501,
        MSG_NETMGR_ADAPTER_NAME                    = 502,
        MSG_NETMGR_ADAPTER_NAME_END                = 503,
        MSG_NETMGR_ADAPTER_INFO_GET                = 504,
        MSG_NETMGR_ADAPTER_INFO                    = 505,
        MSG_NETMGR_ADAPTER_INFO_UPDATE             = 506,
        MSG_NETMGR_NETWORK_NEED_RESTART            = 507,
        MSG_NETMGR_HOST_INFO_GET                   = 508,
        MSG_NETMGR_HOST_INFO                       = 509,
        MSG_NETMGR_DNS_INFO_GET                    = 510,
        MSG_NETMGR_DNS_INFO                        = 511,
        MSG_NETMGR_DNS_INFO_UPDATE                 = 512,
        MSG_SERIPORTMGR_COM_INFO_GET               = 541,
        MSG_SERIPORTMGR_COM_INFO                   = 542,
        MSG_SERIPORTMGR_COM_INFO_END               = 543,
        MSG_SERIPORTMGR_COM_INFO_UPDATE            = 544,
        MSG_LAUNCHMGR_INFO_GET                     = 571,
        MSG_LAUNCHMGR_INFO                         = 572,
        MSG_LAUNCHMGR_INFO_END                     = 573,
        MSG_LAUNCHMGR_INFO_UPDATE                  = 574,
        MSG_LAUNCHMGR_INFO_UPDATE_END              = 575,
        MSG_LAUNCHMGR_ADD_APP                      = 576,
        /// <summary>
        /// The test IDs jump to 1000 and 1051, well above the highest functional band, which ends
        /// at 576.
        /// </summary>
        MSG_AUTOTEST_RUN_TESTCASE                  = 1000,
        MSG_AUTOTEST_RUN_TESTCASE_RESULT	       = 1001,
        MSG_ITEST_NETWORK_DATA_SEND                = 1051,
    };

    /// <summary>
    /// Internal and parameterless, so it is visible only inside this assembly and its targets
    /// receive no message data through the call.
    /// </summary>
    internal delegate void RecvMsgDelegate();
}
