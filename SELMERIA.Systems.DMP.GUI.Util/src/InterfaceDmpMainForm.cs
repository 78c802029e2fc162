/*
 * Contract for main forms: report the previous window state, register handlers, fill the log
 * viewer from a list, and release.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using SELMERIA.Systems.DMP.Comm;
using SELMERIA.Systems.Util;
using SELMERIA.Systems.Util.Logging;

namespace SELMERIA.Systems.DMP.GUI.Util
{
    public interface InterfaceDmpMainForm
    {
        FormWindowState GetOldState();
        void RegisterHandlers();
        void InitLogViewer(List<Log> aLogList);
        void Release();
    }
}
