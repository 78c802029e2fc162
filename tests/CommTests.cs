/*
 * Exercises the communication layer end to end and in parts. A gateway process started on port
 * 7199 answers a login over TCP, and its reply parses into a DeviceInfo. The parameter splitter is
 * checked for quoting, limits and padding, and the config reader for built-in defaults, the
 * shipped file and lookups that stay inside one application's section. Handler registration with
 * null keys is checked against a device manager on port 7111, and the gateway starter against a
 * missing program.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using SELMERIA.Systems.DMP.Comm;
using Xunit;

namespace SELMERIA.Systems.DMP.Tests
{
    public class CommTests
    {
        [Fact]
        public void GatewayStandInAnswersOverTcp()
        {
            // The gateway runs under mono from the test's own directory, with standard output
            // redirected so the test can read it.
            Process lGateway = Process.Start(new ProcessStartInfo("mono", "APPSONPC.exe 7199")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Application.StartupPath
            });
            try
            {
                // Blocks until the gateway prints its first line, so the connection is tried only
                // after that.
                lGateway.StandardOutput.ReadLine();
                DmpComm lComm = new DmpComm("127.0.0.1", 7199);
                List<DmpCommMessage> lReceived = new List<DmpCommMessage>();
                // The handler may run on another thread than the assertions, so every use of
                // lReceived takes the same lock.
                lComm.RegisterMsgHandler((s, m) => { lock (lReceived) lReceived.Add(m); });
                Assert.True(lComm.ConnectToLocalGateway());
                Assert.True(lComm.SendMsgToLocalGateway((int)EnumDmpMessageID.MSG_USERAPP_LOGIN, "MNGR"));
                // The wait ends on message 92 with content "\"PTCV\""; the checks below then read
                // the first two messages by index, so they rely on 202 and 91 arriving before it.
                MainWindow.Assert(() => { lock (lReceived) return lReceived.Exists(m => m.MsgID == 92 && m.Content == "\"PTCV\""); }, "device list");
                lComm.DisconnectFromLocalGateway();

                Assert.Equal(202, lReceived[0].MsgID);
                Assert.Equal(91, lReceived[1].MsgID);
                // The 91 message's content is parsed through a DeviceAppMsgObj; the device ID
                // joins the host name and the login application ID, FakeID_153 and MNGR giving
                // FakeID_153:MNGR.
                DeviceInfo lInfo = new DeviceInfo(new DeviceAppMsgObj { Content = lReceived[1].Content });
                Assert.Equal("FakeID_153:MNGR", lInfo.DeviceID);
                Assert.Equal("V1.2.3", lInfo.FirmwareVersion);
                Assert.Equal("FakeID_153", lInfo.HostName);
                // Length carries the content's length in characters.
                Assert.Equal(lReceived[1].Content.Length, lReceived[1].Length);
            }
            finally
            {
                // Killed in finally, so a failed assertion still leaves port 7199 free for the
                // next run.
                lGateway.Kill();
            }
        }

        [Fact]
        public void ParamsArrayQuotingAndLimit()
        {
            // Double quotes group words and are removed: 5 "a b" c gives three items.
            Assert.Equal(new ArrayList { "5", "a b", "c" }, DvsMsgUtil.GetParamsArray("5 \"a b\" c"));
            // With a limit of 3 the third item takes the rest of the line, spaces included: "3 4".
            Assert.Equal(new ArrayList { "1", "2", "3 4" }, DvsMsgUtil.GetParamsArray("1 2 3 4", 3));
            // An empty quoted pair still yields an empty item in its place.
            Assert.Equal(new ArrayList { "x", "", "y" }, DvsMsgUtil.GetParamsArray("x \"\" y"));
            // Blank input with a limit gives one empty item, while an empty string gives none at
            // all.
            Assert.Equal(new ArrayList { "" }, DvsMsgUtil.GetParamsArray("  ", 2));
            Assert.Empty(DvsMsgUtil.GetParamsArray(""));
            // The fixed-size form pads with empty strings: one word asked for as 3 gives a, "" and
            // "".
            Assert.Equal(new ArrayList { "a", "", "" }, DvsMsgUtil.GetParamsArrayFixSize("a", 3));
        }

        [Fact]
        public void ConfigReaderDefaultsAndFile()
        {
            // With no such file the reader answers from its built-in defaults, and a tag it has no
            // default for gives null.
            DmpConfigReader lMissing = new DmpConfigReader("no-such-config.xml");
            Assert.Equal("SELMERIA.Systems.DMP.GUI.FrmDeviceManager", lMissing.GetDmpAttrByTag("formclassname"));
            Assert.Equal("MNGR", lMissing.GetDmpAttrByTag("LoginAppID"));
            Assert.Null(lMissing.GetDmpAttrByTag("NoSuchTag"));
            // For an ID with no entry the DLL path is built from the startup path, \DLL\, the ID
            // and .dll, and the entry point as DMP.<ID>.EntryPoint.
            Assert.Equal(Application.StartupPath + "\\DLL\\ABC.dll", lMissing.GetDmpAppAttrByAppID("ABC", "DLL"));
            Assert.Equal("DMP.ABC.EntryPoint", lMissing.GetDmpAppAttrByAppID("ABC", "EntryPointClass"));
            Assert.Equal("SELMERIA.Systems.DMP.Dvs.GUI.FrmDesktop", lMissing.GetDmpAppFormAttrByAppID("MNGR", "ClassName"));

            // The shipped file names a PTCV DLL that must exist in the test's output directory.
            DmpConfigReader lShipped = new DmpConfigReader("DMPConfig.xml");
            Assert.EndsWith("DMP.MPC.dll", lShipped.GetDmpAppAttrByAppID("PTCV", "DLL"));
            Assert.True(System.IO.File.Exists(lShipped.GetDmpAppAttrByAppID("PTCV", "DLL")));
            Assert.Equal("DMP.MPC.EntryPoint", lShipped.GetDmpAppAttrByAppID("PTCV", "EntryPointClass"));
            Assert.EndsWith("SELMERIA.Systems.DMP.Dvs.GUI.dll", lShipped.GetDmpAppAttrByAppID("MNGR", "DLL"));

            // A lookup in one application's section stays inside that section.
            string lFile = System.IO.Path.Combine(Application.StartupPath, "comm-test-config.xml");
            // AAA's section has only a ReleaseHandler and BBB's only an InitHandler.
            System.IO.File.WriteAllText(lFile, "<DmpConfig><DeviceApplication ID=\"AAA\"><ReleaseHandler Handler=\"AaaRelease\" /></DeviceApplication>"
                + "<DeviceApplication ID=\"BBB\"><InitHandler Handler=\"BbbInit\" /></DeviceApplication></DmpConfig>");
            try
            {
                DmpConfigReader lSections = new DmpConfigReader("comm-test-config.xml");
                Assert.Equal("AaaRelease", lSections.GetDmpAppHandlerNameByAppID("AAA", "ReleaseHandler"));
                // AAA has no InitHandler of its own, so the default Init is given, not BBB's
                // BbbInit.
                Assert.Equal("Init", lSections.GetDmpAppHandlerNameByAppID("AAA", "InitHandler"));
                Assert.Equal("BbbInit", lSections.GetDmpAppHandlerNameByAppID("BBB", "InitHandler"));
            }
            finally
            {
                // Deleted in finally, so a failed check leaves no file in the startup directory.
                System.IO.File.Delete(lFile);
            }
        }

        [Fact]
        public void NullKeyHandlersAndDeviceById()
        {
            DmpDeviceManager lManager = new DmpDeviceManager("127.0.0.1", 7111);
            Assert.True(lManager.ConnectToLocalGateway());
            DeviceAppManager lApp = lManager.AddOrGetAppManagerByAppID("TEST");
            int lCount = 0, lEnds = 0;
            RecvDeviceMsgHandler lHandler = (s, m) => Interlocked.Increment(ref lCount);
            RecvDeviceMsgHandler lEnd = (s, m) => { if (m.Content == "250") Interlocked.Increment(ref lEnds); };
            // A null content key registered twice is one registration, and it is removed by the same key.
            lApp.RegisterGuiHandler("FakeID_153:MNGR", null, null, lHandler, false);
            lApp.RegisterGuiHandler("FakeID_153:MNGR", null, null, lHandler, false);
            lApp.RegisterGuiHandler("FakeID_153:MNGR", null, null, lEnd, false);
            lApp.SendToDevice("FakeID_153:MNGR", "248");
            MainWindow.Assert(() => lEnds == 1, "group list");
            // A count of 4 after one request means lHandler ran once per message, not twice as two
            // registrations would make it.
            Assert.Equal(4, lCount);
            // Removed by the same null keys and delegate; the second request still reaches lEnd
            // while lCount stays 4, so only lHandler was removed.
            lApp.UnregisterHandlers("FakeID_153:MNGR", null, null, lHandler);
            lApp.SendToDevice("FakeID_153:MNGR", "248");
            MainWindow.Assert(() => lEnds == 2, "group list again");
            Assert.Equal(4, lCount);

            // A simulated device made from its ID alone.
            FakeDevice lLocal = new FakeDevice("LocalHost");
            // The ID alone serves as the DeviceID.
            Assert.Equal("LocalHost", lLocal.DeviceInfo.DeviceID);
            Assert.True(new FakeDevice("dev1").AuthenticateFakeUser("admin", "admin"));
        }

        [Fact]
        public void GatewayStarterReportsMissingProgram()
        {
            // For a program that does not exist, Start returns an error text rather than an empty
            // one.
            String lError = new LocalGatewayStarter("no-such-gateway.exe", "1").Start();
            Assert.False(String.IsNullOrEmpty(lError));
        }
    }
}
