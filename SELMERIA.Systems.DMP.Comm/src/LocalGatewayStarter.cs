/*
 * Launches the local gateway executable at a set path and later kills it. Start first kills every
 * running process named like the executable's file name without extension. It then starts a new
 * one and keeps its Process handle, which Stop kills and disposes. Start returns null on success
 * and an error message otherwise, instead of throwing.
 */
using System;
using System.Diagnostics;
using System.Threading;
using SELMERIA.Systems.Util;

namespace SELMERIA.Systems.DMP.Comm
{
    public class LocalGatewayStarter
    {
        private Process mLocalGatewayProc;
        private String mPath;
        /// <summary>
        /// True only when the constructor's aHide is exactly "1"; the window is then hidden instead
        /// of minimized.
        /// </summary>
        private bool mHide;

        public LocalGatewayStarter(String aPath, String aHide)
        {
            using (MxTrace aTrace = new MxTrace())
            {
                mPath = aPath;
                if (aHide.Equals("1"))
                    mHide = true;
                else
                    mHide = false;
            }
        }

        public String Start()
        {
            using (MxTrace aTrace = new MxTrace())
            {
                try
                {
                    // The process name is the text after the last backslash, cut before the last
                    // dot, so C:\gw\Fwd.exe gives Fwd. A file name without a dot makes Substring
                    // throw, and the catch turns that into the returned message.
                    int aNamePos = mPath.LastIndexOf('\\');
                    String aName = mPath.Substring(aNamePos+1);
                    aNamePos = aName.LastIndexOf('.');
                    aName = aName.Substring(0, aNamePos);

                    // kill process if already running
                    Process[] aLocalGatewayProcs = Process.GetProcessesByName(aName);
                    if (aLocalGatewayProcs != null &&
                        aLocalGatewayProcs.Length > 0 &&
                        aLocalGatewayProcs[0] != null)
                    {
                        // Every matching instance is killed. Kill does not wait for the process to
                        // exit, so each one is followed by a one-second pause before its handle is
                        // disposed.
                        foreach (Process p in aLocalGatewayProcs)
                        {
                            aTrace.WriteWarningLine("Fwd Server instance is already running!");
                            p.Kill();
                            Thread.Sleep(1000);
                            p.Dispose();
                        }
                        this.mLocalGatewayProc = null;
                    }

                    ProcessStartInfo aStartInfo = new ProcessStartInfo(this.mPath);
                    if (aStartInfo == null)
                    {
                        aTrace.WriteWarningLine("Faild to find the fwd server!");
                        this.mLocalGatewayProc = null;
                        return "Failed to find the fwd server!";
                    }

                    aStartInfo.WindowStyle = ProcessWindowStyle.Minimized;
                    if (mHide)
                        aStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    // The handle kept here is the only process Stop acts on.
                    this.mLocalGatewayProc = Process.Start(aStartInfo);

                    return null;
                }
                catch (Exception e)
                {
                    aTrace.WriteErrorLine("exception:" + e.ToString() + "\nexceptoin stack:" + e.StackTrace);
                    // The error text is the exception message followed by the path in parentheses.
                    return e.Message + "(" + mPath + ")";
                }
            }
        }

        public void Stop()
        {
            using (MxTrace aTrace = new MxTrace())
            {
                try
                {
                    // Only the process from the last successful Start is killed; Stop before any
                    // Start does nothing.
                    if (this.mLocalGatewayProc != null)
                    {
                        this.mLocalGatewayProc.Kill();
                    }
                }
                catch (Exception e)
                {
                    aTrace.WriteErrorLine("exception:" + e.ToString() + "\nexceptoin stack:" + e.StackTrace);
                }
                // The handle is disposed and cleared even if Kill fails; a later Stop does nothing.
                if (this.mLocalGatewayProc != null)
                    this.mLocalGatewayProc.Dispose();
                this.mLocalGatewayProc = null;
            }
        }
    }
}
