using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace SELMERIA.Systems.Util
{
    /// <summary>
    /// Calls a method by name on the thread that owns a control, or on a new background thread.
    /// </summary>
    public static class SafeInvokeHelper
    {
        const BindingFlags mMethodFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Runs the named method of aCtrl on aCtrl's UI thread and waits for it; returns the
        /// method's return value.
        /// </summary>
        public static Object Invoke(Control aCtrl, String aMethodName, Object[] aArgs)
        {
            MethodInfo lMethod = aCtrl.GetType().GetMethod(aMethodName, mMethodFlags);
            if (aCtrl.InvokeRequired)
            {
                return aCtrl.Invoke(new Func<Object>(delegate { return lMethod.Invoke(aCtrl, aArgs); }));
            }
            return lMethod.Invoke(aCtrl, aArgs);
        }

        /// <summary>
        /// Runs the named parameterless method of aObj on a new background thread.
        /// </summary>
        public static Thread StartThread(Object aObj, String aMethodName)
        {
            MethodInfo lMethod = aObj.GetType().GetMethod(aMethodName, mMethodFlags);
            Thread lThread = new Thread(delegate() { lMethod.Invoke(aObj, null); });
            lThread.IsBackground = true;
            lThread.Start();
            return lThread;
        }
    }
}
