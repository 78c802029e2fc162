/*
 * Holds the caption and a set of drawing settings for a group box. GroupTitle passes straight
 * through to the control's Text. Each drawing property only stores its value in its backing field,
 * and this class never reads any of them back, so changing one has no visible effect here. The
 * defaults are a white background, a one-pixel black border, a dark gray shadow of thickness 0, no
 * rounded corners, and PaintGroupBox off.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DMP.MPC
{
    /// <summary>
    /// Group box of the configuration dialogs. GroupTitle is the caption; the drawing settings
    /// are kept for the designer, and with PaintGroupBox false the box draws as a plain GroupBox.
    /// </summary>
    public class MyGroupBox : GroupBox
    {
        /// <summary>
        /// Has a single member, so BackgroundGradientMode can only ever be None.
        /// </summary>
        public enum GroupBoxGradientMode
        {
            None
        }

        /// <summary>
        /// These defaults are what a box shows when the designer never sets a property. Every field
        /// stays as set, with no range checks, so a negative BorderThickness or RoundCorners is
        /// stored as given.
        /// </summary>
        private Color mBackgroundColor = Color.White;
        private Color mBackgroundGradientColor = Color.White;
        private GroupBoxGradientMode mBackgroundGradientMode = GroupBoxGradientMode.None;
        private Color mBorderColor = Color.Black;
        private float mBorderThickness = 1F;
        private Color mCustomGroupBoxColor = Color.White;
        private Image mGroupImage = null;
        private bool mPaintGroupBox = false;
        private bool mPaintTileBorder = false;
        private int mRoundCorners = 0;
        private Color mShadowColor = Color.DarkGray;
        private bool mShadowControl = false;
        private int mShadowThickness = 0;

        /// <summary>
        /// Reading or writing GroupTitle is the same as reading or writing Text, so a caption set
        /// either way shows through both.
        /// </summary>
        public string GroupTitle
        {
            get { return this.Text; }
            set { this.Text = value; }
        }
        public Color BackgroundColor
        {
            get { return mBackgroundColor; }
            set { mBackgroundColor = value; }
        }
        public Color BackgroundGradientColor
        {
            get { return mBackgroundGradientColor; }
            set { mBackgroundGradientColor = value; }
        }
        public GroupBoxGradientMode BackgroundGradientMode
        {
            get { return mBackgroundGradientMode; }
            set { mBackgroundGradientMode = value; }
        }
        public Color BorderColor
        {
            get { return mBorderColor; }
            set { mBorderColor = value; }
        }
        public float BorderThickness
        {
            get { return mBorderThickness; }
            set { mBorderThickness = value; }
        }
        public Color CustomGroupBoxColor
        {
            get { return mCustomGroupBoxColor; }
            set { mCustomGroupBoxColor = value; }
        }
        public Image GroupImage
        {
            get { return mGroupImage; }
            set { mGroupImage = value; }
        }
        public bool PaintGroupBox
        {
            get { return mPaintGroupBox; }
            set { mPaintGroupBox = value; }
        }
        public bool PaintTileBorder
        {
            get { return mPaintTileBorder; }
            set { mPaintTileBorder = value; }
        }
        public int RoundCorners
        {
            get { return mRoundCorners; }
            set { mRoundCorners = value; }
        }
        public Color ShadowColor
        {
            get { return mShadowColor; }
            set { mShadowColor = value; }
        }
        public bool ShadowControl
        {
            get { return mShadowControl; }
            set { mShadowControl = value; }
        }
        public int ShadowThickness
        {
            get { return mShadowThickness; }
            set { mShadowThickness = value; }
        }
    }
}
