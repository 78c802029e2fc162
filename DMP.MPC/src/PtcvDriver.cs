/*
 * Holds one driver's settings as plain strings: the library it names, a prefix, and two timer
 * interval strings named for the A-to-B and B-to-A directions. ShowString joins the prefix and the
 * library for display.
 */
namespace DMP.MPC
{
    public class PtcvDriver
    {
        #region Member

        private string mDLL = "";
        private string mPrefix = "";
        private string mTimerIntervalA2B = "";
        private string mTimerIntervalB2A = "";

        #endregion

        #region Property

        public string DLL
        {
            get { return mDLL; }
            set { mDLL = value; }
        }
        public string Prefix
        {
            get { return mPrefix; }
            set { mPrefix = value; }
        }
        public string TimerIntervalA2B
        {
            get { return mTimerIntervalA2B; }
            set { mTimerIntervalA2B = value; }
        }
        public string TimerIntervalB2A
        {
            get { return mTimerIntervalB2A; }
            set { mTimerIntervalB2A = value; }
        }

        /// <summary>
        /// Built on each read, so it follows later edits. For example, prefix "MB" and DLL "mb.dll"
        /// give "MB [mb.dll]".
        /// </summary>
        public string ShowString
        {
            get { return mPrefix + " [" + mDLL + "]"; }
        }

        #endregion

        public PtcvDriver()
        {
        }
    }
}
