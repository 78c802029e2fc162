using System;
using System.IO;
using System.Reflection;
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
            FreshPlugIns();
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

        /// <summary>
        /// MxUtil keeps one plug-in instance per process, bound to the first main window: they are
        /// loaded fresh, as at a program start.
        /// </summary>
        public static void FreshPlugIns()
        {
            ((System.Collections.IDictionary)typeof(MxUtil).GetField("mControlInstances",
                BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        }

        public T Find<T>(string aName) where T : Control
        {
            return Get<T>(Form, aName);
        }

        public static T Get<T>(Control aParent, string aName) where T : Control
        {
            return (T)aParent.Controls.Find(aName, true)[0];
        }

        /// <summary>
        /// The desktop's form of the function, as a double-click on it opens it.
        /// </summary>
        public static Form Open(Form aDesktop, int aFuncID)
        {
            return (Form)aDesktop.GetType().GetMethod("CreateOrRecallFuncForm").Invoke(aDesktop, new object[] { aFuncID });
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

        public DataGridViewCell Cell(string aDeviceID, string aColumn)
        {
            foreach (DataGridViewRow lRow in Find<DataGridView>("dgvDevices").Rows)
                if (aDeviceID == (string)lRow.Cells[0].Value)
                    return lRow.Cells[aColumn];
            return null;
        }

        /// <summary>
        /// Selects the device and double-clicks it, as a user does; Dialogs answer the login.
        /// </summary>
        public void LogIn(string aDeviceID)
        {
            string lAppID = aDeviceID.Substring(aDeviceID.LastIndexOf(':') + 1);
            foreach (TreeNode lNode in Group(lAppID).Nodes)
            {
                if (lNode.Text != aDeviceID)
                    continue;
                Tree.SelectedNode = lNode;
                typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Tree,
                    new object[] { new TreeNodeMouseClickEventArgs(lNode, MouseButtons.Left, 2, 0, 0) });
            }
        }

        /// <summary>
        /// Logs in to an MNGR device with admin/admin and returns its desktop.
        /// </summary>
        public Form OpenDesktop(string aDeviceID)
        {
            using (Dialogs lDialogs = new Dialogs())
            {
                LogIn(aDeviceID);
                Assert(() => "Open" == (string)Cell(aDeviceID, "dicolStatus").Value && Desktop() != null, "desktop");
            }
            return Desktop();
        }

        public static Form OpenForm(string aTypeName)
        {
            foreach (Form lForm in Application.OpenForms)
                if (lForm.GetType().Name == aTypeName && lForm.Visible)
                    return lForm;
            return null;
        }

        public static Form Desktop()
        {
            return OpenForm("FrmDesktop");
        }

        /// <summary>
        /// While it lives, answers the login dialog with the given password and message boxes with
        /// Yes where they ask, else closes them, counting them and noting their texts.
        /// </summary>
        public sealed class Dialogs : IDisposable
        {
            public string Password = "admin";
            public int MessageBoxes;
            System.Collections.Generic.List<string> mTexts = new System.Collections.Generic.List<string>();
            Timer mTimer = new Timer { Interval = 50 };

            public Dialogs()
            {
                mTimer.Tick += delegate
                {
                    foreach (Form lForm in Application.OpenForms)
                    {
                        if (lForm.GetType().Name == "subfrmLogin" && lForm.Visible)
                        {
                            Get<Control>(lForm, "txtUserID").Text = "admin";
                            Get<Control>(lForm, "txtPassword").Text = Password;
                            Get<Button>(lForm, "btnOK").PerformClick();
                            return;
                        }
                        if (lForm.GetType().Name.Contains("MessageBox") && lForm.Visible)
                        {
                            MessageBoxes++;
                            mTexts.Add((string)lForm.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(lForm));
                            foreach (Control lButton in lForm.Controls)
                                if (lButton.Text.Replace("&", "") == "Yes")
                                    ((Button)lButton).PerformClick();
                            lForm.Close();
                            return;
                        }
                    }
                };
                mTimer.Start();
            }

            /// <summary>
            /// True once a message box with this text was answered; each box counts once.
            /// </summary>
            public bool Answered(string aText)
            {
                int lIndex = mTexts.FindIndex(t => t.Contains(aText));
                if (lIndex >= 0)
                    mTexts.RemoveAt(lIndex);
                return lIndex >= 0;
            }

            public void Dispose()
            {
                mTimer.Dispose();
            }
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
            foreach (Form lOpen in new System.Collections.ArrayList(Application.OpenForms))
                if (lOpen != Form)
                    lOpen.Dispose();
            Form.Close();
            Form.Dispose();
            WaitFor(() => false, 200);
            File.Delete(LogFile);
        }
    }
}
