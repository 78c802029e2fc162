/*
 * Represents one driver in a shared list by holding the list and an index into it, not the driver
 * itself, so DriverObject and the tooltip read whatever entry sits at that index when called. The
 * constructor passes four default background images to SetupBackImages, the fourth being
 * driver_sel.
 */
using System.Collections.Generic;

namespace DMP.MPC
{
    public partial class MpcDriverCtrl : MpcBaseCtrl
    {
        private List<PtcvDriver> mDriverList;
        private int mDriverIndex = -1;

        public MpcDriverCtrl(List<PtcvDriver> driverList, int driverIndex, string[] backImageNameArray, System.Windows.Forms.ToolTip parentTooltip)
        {
            //程式碼--Begin
            InitializeComponent();
            // The list is stored by reference, so later changes to it show through this control.
            mDriverList = driverList;
            mDriverIndex = driverIndex;
            System.Drawing.Image[] defaultBackImage = new System.Drawing.Image[4] {  Properties.Resources.driver, Properties.Resources.driver, Properties.Resources.driver, Properties.Resources.driver_sel };
            SetupBackImages(backImageNameArray, mBackImageList, defaultBackImage);
            mParentTooltip = parentTooltip;
            //程式碼--End
        }
        //Property--Begin
        public PtcvDriver DriverObject
        {
            get
            {
                return mDriverList[mDriverIndex];
            }
        }
        public int DriverIndex
        {
            get { return mDriverIndex; }
            set { mDriverIndex = value; }
        }
        public List<PtcvDriver> DriverList
        {
            get { return mDriverList; }
            set { mDriverList = value; }
        }
        //Property--End
        //方法--Begin
        public override void RefreshTipString()
        {
            // With no list or a negative index, the tooltip is cleared instead of reading the
            // list.
            if (mDriverList == null || mDriverIndex < 0)
            {
                mParentTooltip.SetToolTip(this, "");
                return;
            }
            PtcvDriver driverObject = mDriverList[mDriverIndex];
            // For DLL "a.dll" and Prefix "X", the tooltip shows two lines: "Path: a.dll" and
            // "Prefix: X".
            mParentTooltip.SetToolTip(this, "Path: " + driverObject.DLL + "\nPrefix: " + driverObject.Prefix);
        }

        //方法--End
    }
}
