/*
 * Runs an interactive console that sends typed commands to a device and shows its replies. On
 * Enter, KeyDown takes the text after the "path> " prompt on the last line, sends it without
 * waiting and sets mInRecvResult, which blocks further keys. Replies come back through
 * CmdExecHandler: each output message is appended as a line, and a path message sets the new
 * prompt path, prints the prompt and clears the flag. Reply handlers are registered only once the
 * form has been shown.
 */
using System;
using System.Windows.Forms;

using SELMERIA.Systems.DMP.Comm;
using SELMERIA.Systems.Util;

namespace SELMERIA.Systems.DMP.GUI.Util
{
    public partial class FrmShell : Form
    {
        #region Constant/Variable declarations
        bool mReadonly = false;
        /// <summary>
        /// True from sending a command until the path reply arrives; while set, every key is
        /// swallowed.
        /// </summary>
        bool mInRecvResult = false;
        DeviceAppAgent mDeviceAgent = null;
        /// <summary>
        /// A single backslash, used as the prompt path until the device reports one.
        /// </summary>
        string mCurrentDevicePath = "\\";

        #endregion

        #region Constructorsand Destructors
        public FrmShell(bool aReadonly, DeviceAppAgent aDA)
        {
            InitializeComponent();
            mDeviceAgent = aDA;
            mReadonly = aReadonly;

            // The first prompt is written before any reply handler is registered.
            ShowPrompt();
        }
        #endregion

        #region Public/Protected Methods
        public void RegisterHandlers()
        {
            // register handler to receive one atom msg
            mDeviceAgent.RegisterGuiHandler("" + (int)FrmMsgAppCmds.CONSOLE_RESULT_DLG_INFO,
                                   this, new SELMERIA.Systems.DMP.Comm.RecvDeviceMsgHandler(CmdExecHandler), false);
            mDeviceAgent.RegisterGuiHandler("" + (int)FrmMsgAppCmds.CURRENT_DEVICE_PATH_INFO,
                                   this, new SELMERIA.Systems.DMP.Comm.RecvDeviceMsgHandler(CmdExecHandler), false);
        }
        public void Reload()
        {
            // Clears all earlier output, then writes the banner and a fresh prompt with the
            // current path.
            rtxtShell.Clear();
            rtxtShell.AppendText("SELMERIA Systems DVS Console\n\n");
            ShowPrompt();
        }
        public void CmdExecHandler(Object aSender, DeviceAppMsgObj aRecvMsg)
        {
            using (MxTrace trc = new MxTrace())
            {
                try
                {
                    // On receive SELMERIA message event
                    switch ((FrmMsgAppCmds)Convert.ToInt32(aRecvMsg.Key))
                    {
                        case FrmMsgAppCmds.CONSOLE_RESULT_DLG_INFO:
                            rtxtShell.AppendText(aRecvMsg.Content + "\n");
                            rtxtShell.ScrollToCaret();
                            rtxtShell.Refresh();

                            break;

                        case FrmMsgAppCmds.CURRENT_DEVICE_PATH_INFO:
                            // The path reply closes a command: it updates the prompt path and
                            // prints the prompt, and clearing the flag afterwards unblocks typing.
                            mCurrentDevicePath = aRecvMsg.Content;
                            ShowPrompt();
                            mInRecvResult = false;
                            break;

                        default:
                            // This and any other failure are caught below and only traced, so a
                            // bad message never reaches the caller.
                            throw new Exception("Received unexpected message");
                    }
                }
                catch (Exception e)
                {
                    trc.WriteErrorLine("exception:" + e.ToString() + "\nexceptoin stack:" + e.StackTrace);
                }
            }
        }

        #endregion

        #region Private Methods
        private void ShowPrompt()
        {
            rtxtShell.AppendText(mCurrentDevicePath + "> ");
        }

        private void SendCmdExecMsg(string aCmd)
        {
            mDeviceAgent.SendMsgToDeviceNoWait((int)(FrmMsgCmds.CONSOLE_EXEC_REQ), aCmd);
        }
        #endregion

        #region Event Handlers
        private void rtxtShell_KeyPress(object sender, KeyPressEventArgs e)
        {
            using (MxTrace trc = new MxTrace())
            {
                // Typing is already blocked in KeyDown while a command is pending.
                if (mInRecvResult)
                    return;

                switch (e.KeyChar)
                {
                    // KeyDown runs before KeyPress. After a command is sent the flag is already
                    // set, so a new prompt is shown here only for an Enter that sent nothing, once
                    // the box has put in the Enter's line break. For a sent command, the prompt
                    // comes with the path reply.
                    case '\r':
                        if (!mInRecvResult)
                            BeginInvoke(new MethodInvoker(ShowPrompt));
                        break;
                    default:
                        break;
                }
            }
        }

        private void rtxtShell_KeyDown(object sender, KeyEventArgs e)
        {
            using (MxTrace trc = new MxTrace())
            {
                // Suppressing the key press stops the box from taking typed text while a reply is
                // awaited.
                if (mInRecvResult)
                {
                    e.SuppressKeyPress = true;
                    e.Handled = true;
                    return;
                }

                switch (e.KeyCode)
                {
                    case Keys.Enter:
                        // Prompt length is the path plus "> ", e.g. 3 for "\> ".
                        int nSkipStartPromptLength = mCurrentDevicePath.Length + 2;
                        string[] textLines = rtxtShell.Lines;
                        // Only the last line is read, wherever the caret is; trimming drops the
                        // prompt's trailing space, so a bare "\> " becomes "\>" (length 2), fails
                        // the check below and nothing is sent.
                        string textLastLine = textLines[textLines.Length - 1].Trim();

                        // With the "\> " prompt, "\> a" (length 4) is the shortest line that gets
                        // sent.
                        if ((textLastLine.Length - nSkipStartPromptLength) < 1)
                        {                            
                            break;
                        }

                        // Starts one character before the prompt length, at the space just after
                        // '>'.
                        string sCmd = textLastLine.Substring(nSkipStartPromptLength-1);

                        mInRecvResult = true;
                        SendCmdExecMsg(sCmd);
                        break;


                    //following lines are prevent user to delete the "path>" and continue user operation
                    case Keys.Back:
                        // Index just past the prompt on the current line, e.g. 103 for a line
                        // starting at 100 with "\> ".
                        int nFirstCharIdx = rtxtShell.GetFirstCharIndexOfCurrentLine() + mCurrentDevicePath.Length + 2;
                        // This compares the length of the whole text, not the caret position,
                        // against the index past the prompt.
                        if (rtxtShell.Text.Length > nFirstCharIdx)
                        {
                            break;
                        }
                        // Back space pressed
                        // Shows user cannot delete/overwrite the greeting text
                        e.SuppressKeyPress = true;
                        e.Handled = true;
                        break;

                    default:
                        break;
                }
            }
        }
        private void FrmShell_Shown(object sender, EventArgs e)
        {
            RegisterHandlers();
        }
        #endregion
    }
}
