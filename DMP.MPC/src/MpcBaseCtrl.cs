/*
 * Provides a WinForms base control whose background image and border follow a status value.
 * Background images are loaded from files by SetupBackImages, either through the image-taking
 * constructor or a direct call, and a default image stands in for any file that cannot be used.
 * Setting CtrlStatus uses the status's integer value as an index into that list, so the list's
 * order must match the order of the status values.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace DMP.MPC
{
    public class MpcBaseCtrl : UserControl
    {
        #region {==========  VARIABLE DECLARATION  ==========}

        /// <summary>
        /// Indexed by the integer value of MpcCtrlStatus, so it needs an entry for each status the
        /// control is set to.
        /// </summary>
        protected List<Image> mBackImageList = new List<Image>();
        protected bool mIsInChannel = false; // true: in channel, false: in compose ctrl (group object).

        protected bool mIsPortA = true; // object port (A or B port).

        protected MpcCtrlStatus mCtrlStatus = MpcCtrlStatus.Empty;

        /// <summary>
        /// Stored for derived controls; RefreshTipString is their hook for updating tips.
        /// </summary>
        protected ToolTip mParentTooltip = null;

        private IContainer components = null;
        #endregion

        #region {==========  CONSTRUCTORS  ==========}

        public MpcBaseCtrl()
        {
            InitializeComponent();
        }

        public MpcBaseCtrl(string[] backImageNameArray, Image[] defaultImageArray, ToolTip parentTooltip)
        {
            InitializeComponent();

            SetupBackImages(backImageNameArray, mBackImageList, defaultImageArray);
            this.mParentTooltip = parentTooltip;
        }
        #endregion


        /// <summary>
        /// A missing, empty or null file name takes the default image at the same position, because
        /// the list's current count equals the name's index. For names ["", "b.png"], the first
        /// entry becomes defaultImageArray[0] and the second is loaded from b.png if it exists.
        /// defaultImageArray therefore needs at least as many entries as there are names.
        /// </summary>
        public void SetupBackImages(string[] backImageNameArray, List<Image> backImageList, Image[] defaultImageArray)
        {
            Image tempImg = null;
            if (backImageList == null)
            {
                backImageList = new List<Image>();
            }
            backImageList.Clear();
            foreach (string imgFileName in backImageNameArray)
            {
                if (imgFileName == null || imgFileName.Length < 1 || File.Exists(imgFileName) == false)
                {
                    tempImg = null;
                }
                else
                {
                    tempImg = Image.FromFile(imgFileName, true);
                }
                if (tempImg == null)
                {
                    tempImg = defaultImageArray[backImageList.Count];
                }
                backImageList.Add(tempImg);
            }
        }

        public virtual void RefreshTipString()
        {

        }
       

        #region {==========  GET / SET  ==========}

        /// <summary>
        /// Right edge in the parent's coordinates: at X 10 with Width 50 this is 60.
        /// </summary>
        public int EndX
        {
            get
            {
                return (this.Location.X + this.Width);
            }
        }

        public int EndY
        {
            get
            {
                return (this.Location.Y + this.Height);
            }
        }
        
        public bool IsInChannel
        {
            get
            {
                return this.mIsInChannel;
            }
            set
            {
                this.mIsInChannel = value;
            }
        }

        public virtual MpcCtrlStatus CtrlStatus
        {
            get
            {
                return this.mCtrlStatus;
            }
            // An empty list leaves the background unchanged. Selected also draws a border and
            // keeps the current image if its slot is null, while any other status clears the
            // border and assigns its slot as is, so a null slot removes the background.
            set
            {
                this.mCtrlStatus = value;
                if (this.mCtrlStatus == MpcCtrlStatus.Selected)
                {
                    this.BorderStyle = BorderStyle.FixedSingle;
                    if (mBackImageList.Count > 0 && mBackImageList[(int)this.mCtrlStatus] != null)
                    {
                        this.BackgroundImage = mBackImageList[(int)this.mCtrlStatus];
                    }
                }
                else
                {
                    this.BorderStyle = BorderStyle.None;
                    if (mBackImageList.Count > 0)
                    {
                        this.BackgroundImage = mBackImageList[(int)this.mCtrlStatus];
                    }
                }
            }
        }

        public bool IsPortA
        {
            get
            {
                return this.mIsPortA;
            }
            set
            {
                this.mIsPortA = value;
            }
        }
        #endregion

        #region {==========  OVERRIDE WINDOW PROCESS  ==========}

        /// <summary>
        /// Releases the designer container before the base control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// A transparent background lets the parent show through areas the background image does
        /// not cover.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Name = "MpcBaseCtrl";
            this.ResumeLayout(false);
        }
    }
}
