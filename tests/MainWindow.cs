using System;
using System.IO;
using System.Windows.Forms;
using SELMERIA.Systems.DMP.Comm;
using SELMERIA.Systems.DMP.GUI.Util;
using SELMERIA.Systems.Util;
using SELMERIA.Systems.Util.Logging;

namespace SELMERIA.Systems.DMP.Tests
{
    /// <summary>
    /// Creates the main window the way MainProgram does (config, device manager, logger, the form
    /// from its DLL) over the simulated devices, and pumps the message loop while waiting.
    /// </summary>
    internal sealed class MainWindow : IDisposable
    {
        public DmpDeviceManager Manager;
        public Form Form;
        public string LogFile = Path.Combine(Path.GetTempPath(), "dmp-test-log-" + Guid.NewGuid() + ".xml");

        public MainWindow(bool aShow = true, string aLogFile = null)
        {
            if (aLogFile != null)
                LogFile = aLogFile;
            DmpConfigReader lConfig = new DmpConfigReader("DMPConfig.xml");
            Manager = new DmpDeviceManager("127.0.0.1", 7111);
            Manager.ConfigReader = lConfig;
            Manager.SetupFileLogger(LogFile);
            MxUtil.DllInvokeStatus lStatus = DmpGuiUtil.InitDmpMainFormByDLL(lConfig.GetDmpAttrByTag("FormDLL"), Manager,
                lConfig.GetDmpAttrByTag("FormClassName"), out Form);
            if (lStatus != MxUtil.DllInvokeStatus.OK)
                throw new Exception("main form: " + lStatus);
            InterfaceDmpMainForm lDmpForm = (InterfaceDmpMainForm)Form;
            lDmpForm.RegisterHandlers();
            lDmpForm.InitLogViewer(Manager.ReadLogs());
            if (aShow)
            {
                Form.Show();
                Assert(() => Group("MNGR") != null && Group("MNGR").Nodes.Count == 3, "device tree");
            }
        }

        public T Find<T>(string aName) where T : Control
        {
            return (T)Form.Controls.Find(aName, true)[0];
        }

        public TreeView Tree
        {
            get { return Find<TreeView>("tvwDevices"); }
        }

        public TreeNode Group(string aAppID)
        {
            foreach (TreeNode lNode in Tree.Nodes)
                if (aAppID == lNode.Tag as string)
                    return lNode;
            return null;
        }

        /// <summary>
        /// Pumps the message loop until the condition holds or the time is up.
        /// </summary>
        public static bool WaitFor(Func<bool> aCondition, int aMilliseconds = 15000)
        {
            DateTime lEnd = DateTime.Now.AddMilliseconds(aMilliseconds);
            while (DateTime.Now < lEnd)
            {
                Application.DoEvents();
                if (aCondition())
                    return true;
                System.Threading.Thread.Sleep(20);
            }
            return aCondition();
        }

        public static void Assert(Func<bool> aCondition, string aWhat, int aMilliseconds = 15000)
        {
            if (!WaitFor(aCondition, aMilliseconds))
                throw new Xunit.Sdk.XunitException("timed out waiting for " + aWhat);
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
            WaitFor(() => false, 200);
            File.Delete(LogFile);
        }
    }
}
