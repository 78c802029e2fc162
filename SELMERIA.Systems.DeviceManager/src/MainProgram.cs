/*
 * Starts the device manager desktop application. It refuses to run a second copy in the same
 * session, can launch a local gateway process, and reads an XML config that names a form DLL and
 * class. It then builds a DmpDeviceManager for the gateway address and port from app settings,
 * gives it the build string, config reader and logger, and loads and runs the main form from the
 * DLL. Each setup failure shows a message box and stops any gateway it started, while exceptions
 * are written to the trace.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Net.Sockets;
using System.Diagnostics;
using SELMERIA.Systems.Util;
using SELMERIA.Systems.Util.Logging;
using SELMERIA.Systems.DMP.Comm;
using SELMERIA.Systems.DMP.GUI.Util;
using SELMERIA.Systems.DeviceManager.Properties;

namespace SELMERIA.Systems.DeviceManager
{
    internal static class MainProgram
    {
        /// <summary>
        /// Replaced by GetBuildString in Main before the device manager ever reads it.
        /// </summary>
        private static String mBuildVersion = "07042512";
        private static SELMERIA.Systems.DMP.Comm.DmpDeviceManager mDeviceManager = null;
        /// <summary>
        /// Kept in a static field so the named mutex object stays reachable for the whole run.
        /// </summary>
        private static Mutex mMutex = null;

        public static String GetBuildString()
        {
            //We can get the version number of the assembly from System.Version class.
            Assembly lAssembly = Assembly.GetExecutingAssembly();
            Version lVersion = lAssembly.GetName().Version;

            //However, the information about the build date is not directly embedded 
            //in the assembly but we can get it from file's last write time.
            DateTime lBuildTime = File.GetLastWriteTime(lAssembly.Location);

            // The "b" is literal text, and the build stamp uses two-digit year, month, day and
            // hour, so minutes are dropped; version 2.1 gives "(Version:2.1b Build:" followed by
            // eight digits and ")".
            return "(Version:" + lVersion.Major + "." + lVersion.Minor + "b" +
                 " Build:" + lBuildTime.ToString("yyMMddHH") + ")";
        }

        [STAThread]
        static void Main()
        {
            // Disposing the tracer through using also covers the early returns below.
            using (MxTrace lTracer = new MxTrace())
            {
                LocalGatewayStarter lGatewayStarter = null;
                InterfaceDmpMainForm lDmpForm = null;
                try
                {
                    // Start Selmeria Device Manager
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Boolean lNew;
                    // The "Local\" prefix scopes the name to the current session, so lNew is false
                    // when another instance in that session already created it.
                    mMutex = new Mutex(false, @"Local\" + "SELMERIA.Systems.DMP.Main", out lNew);
                    if (!lNew)
                    {
                        MessageBox.Show(Resources.ERROR_DMP_RUNNING_ALREADY);
                        return;
                    }

                    // auto launch local gateway
                    String lAutoStartLocalGateway = MxUtil.GetAppSettingInAppConfig("AutoStartLocalGateway", "1");
                    // Only the exact string "1" enables auto start; any other value skips the
                    // gateway and leaves lGatewayStarter null.
                    if (lAutoStartLocalGateway == "1")
                    {
                        // Path and name are joined with no separator, so a configured
                        // LocalGatewayPath needs its own trailing backslash.
                        lGatewayStarter = new LocalGatewayStarter(
                                          MxUtil.GetAppSettingInAppConfig("LocalGatewayPath", "") +
                                          MxUtil.GetAppSettingInAppConfig("LocalGatewayName", "APPSONPC.exe"),
                                          MxUtil.GetAppSettingInAppConfig("HideLocalGateway", "1"));

                        String lError = lGatewayStarter.Start();
                        // A non-empty string means the start failed; nothing else has been set up
                        // yet, so there is nothing to stop.
                        if (lError != null && lError.Length > 0)
                        {
                            MessageBox.Show(lError);
                            return;
                        }
                    }

                    DmpConfigReader lConfig = new DmpConfigReader(
                        MxUtil.GetAppSettingInAppConfig("DmpConfigFilename", "DMPConfig.xml"));
                    String lFormDLL = lConfig.GetDmpAttrByTag("FormDLL");
                    
                    // A relative FormDLL value is checked against the process's current directory.
                    if (!File.Exists(lFormDLL))
                    {
                        MessageBox.Show(Resources.ERROR_DMP_MAIN_FORM_DLL_NOT_FOUND + " (" + lFormDLL + ")");
                        if (lGatewayStarter != null) lGatewayStarter.Stop();
                        return;
                    }                                        

                    // A non-numeric LocalGatewayPort makes Convert.ToInt32 throw, which the catch
                    // below handles by stopping the gateway.
                    mDeviceManager = new DmpDeviceManager(
                                     MxUtil.GetAppSettingInAppConfig("LocalGatewayIP", "127.0.0.1"),
                                     Convert.ToInt32(MxUtil.GetAppSettingInAppConfig("LocalGatewayPort", "7111")));

                    // Set the build time into device manager
                    mBuildVersion = MainProgram.GetBuildString();
                    mDeviceManager.BuildNumber = mBuildVersion;

                    // Set the config reader into device manager
                    mDeviceManager.ConfigReader = lConfig;

                    // Log Init                    
                    /*
                     * Define Device Manger trace log file path:
                     * (It is recommended that use the location relative to the Environment.CurrentDirectory) 
                     */
                    String lLogFilePath = Environment.CurrentDirectory + @"\SelmeriaDeviceManager.xml";
                    // The DmpLogFilename setting, when present, overrides the default file in the
                    // current directory.
                    mDeviceManager.SetupFileLogger(MxUtil.GetAppSettingInAppConfig("DmpLogFilename", lLogFilePath));
                    mDeviceManager.WriteLog(LogType.SYSTEM, "", "", DateTime.Now, Resources.LOG_DMP_STARTED,
                                            LogStatus.SUCCESS, "");

                    // Init the main form of Device Manager
                    Form lForm = null;
                    // Reads FormDLL again from the same config reader checked above.
                    String lFormDLL2 = mDeviceManager.ConfigReader.GetDmpAttrByTag("FormDLL");
                    String lFormClassName = mDeviceManager.ConfigReader.GetDmpAttrByTag("FormClassName");
                    MxUtil.DllInvokeStatus lStatus =
                        DmpGuiUtil.InitDmpMainFormByDLL(lFormDLL2, mDeviceManager, lFormClassName, out lForm);
                    
                    if (lStatus != MxUtil.DllInvokeStatus.OK)
                    {
                        MessageBox.Show(Resources.ERROR_DMP_INIT_MAIN_FORM_FAILED + " (Error:" + lStatus.ToString() +
                                        ", DLL:" + lFormDLL2 + ", FormName:" + lFormClassName + ")");
                        if (lGatewayStarter != null) lGatewayStarter.Stop();
                        return;
                    }

                    // Register handlers for events in user defined part.
                    lDmpForm = (InterfaceDmpMainForm)lForm;
                    lDmpForm.RegisterHandlers();

                    // load log from file and init log viewer.
                    List<Log> lLogList = mDeviceManager.ReadLogs();
                    lDmpForm.InitLogViewer(lLogList);

                    // Record environment info
                    lTracer.WriteInfoLine("OS Version:" + Environment.OSVersion.ToString());

                    // Run main form
                    Application.Run(lForm);

                    // stop local gateway for HostMode when UI quit
                    if (lGatewayStarter != null) lGatewayStarter.Stop();

                    // Reached only after the form closes, because Application.Run blocks until
                    // then.
                    mDeviceManager.WriteLog(
                                LogType.SYSTEM, "", "", DateTime.Now, Resources.LOG_DMP_STOPPED,
                                 LogStatus.SUCCESS, "");

                }
                catch (Exception lException)
                {
                    // Exceptions are only traced, not shown to the user.
                    lTracer.WriteErrorLine("exception:" + lException.ToString() + "\nexceptoin stack:" + lException.StackTrace);
                    if (lDmpForm != null)
                    {
                        lDmpForm.Release();
                    }

                    if (lGatewayStarter != null) lGatewayStarter.Stop();

                }

                // The second Collect reclaims objects whose finalizers ran during the wait; these
                // lines run after normal exit or a caught exception, but not after the early
                // returns inside try.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
        }

    }
}
