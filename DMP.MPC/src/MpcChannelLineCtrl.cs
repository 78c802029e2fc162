/*
 * Draws a channel between two port controls as up to three thin label lines, and places one driver
 * control for each driver of the channel along those lines. RedrawByNewData is the entry point. It
 * stores the ports and the board panel, then lays out the lines with ReLocateLines, which sorts
 * the ports and picks a LayoutType. Finally it rebuilds the driver controls from the channel's
 * Drivers list and positions them by that layout. Mouse-down events record a point that later
 * decides where Add Driver inserts, and menu and mouse events are passed to the owner through the
 * handler delegates held in fields. The driver controls are kept in the same order as the Drivers
 * list, so one index means the same driver in both.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using SELMERIA.Systems.DMP;

namespace DMP.MPC
{
    public partial class MpcChannelLineCtrl : MpcBaseCtrl
    {
        #region Local Definition

        #region protected Definition

        /// <summary>
        /// Used as the BackColor of all three line labels; the lines are solid-colored labels, so
        /// this is their visible color.
        /// </summary>
        private Color mLineColor = Color.DarkGray;
        private BorderStyle mLineBorderStyle = BorderStyle.None;
        /// <summary>
        /// Stays None until ReLocateLines picks a shape; while it is None,
        /// ReLocateDriversByCtrlList places nothing and, for a channel with drivers,
        /// getDriverIndexByLocation shows a message and returns -1.
        /// </summary>
        private LayoutType mLayoutType = LayoutType.None;

        /// <summary>
        /// After ensurePortCtrlOrder, mPortCtrl1 is the left port, or the upper one when both share
        /// an X. Both fields may hold the same control, which the code treats as its independent
        /// driver case.
        /// </summary>
        private MpcBaseCtrl mPortCtrl1;
        private MpcBaseCtrl mPortCtrl2;

        private PtcvTrunk mChannelObject;
        /// <summary>
        /// Kept parallel to mChannelObject.Drivers: redrawDriversByChannelObjects rebuilds it so
        /// that entry i shows Drivers[i], and tsmiAddDriver_Click relies on that to find the new
        /// control by index.
        /// </summary>
        private List<MpcDriverCtrl> mDriverCtrlList = new List<MpcDriverCtrl>();
        /// <summary>
        /// Handed to FrmConfigDriver when a new driver is configured.
        /// </summary>
        private List<PtcvDriver> mBuiltInDriverList = new List<PtcvDriver>();
        /// <summary>
        /// Board panel whose width sets the width of the U-shaped layouts (one fifth of it);
        /// ReLocateLines does nothing while it is null.
        /// </summary>
        private System.Windows.Forms.Panel mBoardCtrl;

        /// <summary>
        /// Callbacks supplied by the owner; each is checked for null before it is called, so unset
        /// ones are skipped.
        /// </summary>
        private ChannelLineConfigHandler mLineConfigHandler;
        private ChannelLineDeleteHandler mLineDeleteHandler;
        private ChannelLineMouseEnterHandler mLineMouseEnterHandler;
        private ChannelLineMouseLeaveHandler mLineMouseLeaveHandler;
        private ChannelLineMouseDownHandler mLineMouseDownHandler;

        private DriverConfigHandler mDriverConfigHandler;
        private DriverMouseDownHandler mDriverMouseDownHandler;
        private DriverAfterDeleteHandler mDriverAfterDeleteHandler;
        private DriverAfterAddHandler mDriverAfterAddHandler;

        /// <summary>
        /// Driver last pressed with the mouse; the Delete and Properties items of the driver
        /// context menu act on it, and it is cleared after a delete or by CleanData.
        /// </summary>
        private MpcDriverCtrl mLastMouseDownDriver;
        /// <summary>
        /// Coordinates of the last mouse-down, relative to whichever control raised it (this
        /// control, a line label or a driver); getDriverIndexByLocation reads it when Add Driver is
        /// chosen.
        /// </summary>
        private Point mMouseDownPoint;

        #endregion

        #region private Definition
        /// <summary>
        /// Line thickness is 2/17 of the first port's height: a 34-pixel port gives 34 * 2 / 17 = 4
        /// pixels.
        /// </summary>
        private const int mLineWidthNominator = 2;
        private const int mLineWidthDenominator = 17;
        private const int mRectPointNominator = 1;
        private const int mRectPointDenominator = 5;
        #endregion

        #endregion

        /// <summary>
        /// InitializeComponent must run first, because resetLinesAttributes writes to the line
        /// labels it creates.
        /// </summary>
        public MpcChannelLineCtrl( List<PtcvDriver> builtInDrvList, ToolTip parentTooltip )
        {
            InitializeComponent();
            mBuiltInDriverList = builtInDrvList;
            resetLinesAttributes();
            mParentTooltip = parentTooltip;
        }


        #region Local Properties

        /// <summary>
        /// Setting the color applies it to all three labels at once.
        /// </summary>
        public Color LineColor
        {
            set
            {
                mLineColor = value;
                resetLineColor( mLineColor );
            }
            get
            {
                return mLineColor;
            }
        }

        /// <summary>
        /// Setting a port does not relayout anything; ReLocateLines or RedrawByNewData applies the
        /// change.
        /// </summary>
        public MpcBaseCtrl PortCtrl1
        {
            set
            {
                mPortCtrl1 = value;
            }
            get
            {
                return mPortCtrl1;
            }
        }

        public MpcBaseCtrl PortCtrl2
        {
            set
            {
                mPortCtrl2 = value;
            }
            get
            {
                return mPortCtrl2;
            }
        }

        /// <summary>
        /// Returns the live list itself; changing it directly bypasses both the Drivers data and
        /// this control's Controls collection.
        /// </summary>
        public List<MpcDriverCtrl> DriverCtrlList
        {
            get
            {
                return mDriverCtrlList;
            }
        }

        /// <summary>
        /// Setting the channel does not redraw drivers; RedrawByNewData does both.
        /// </summary>
        public PtcvTrunk ChannelObject
        {
            set
            {
                mChannelObject = value;
            }
            get
            {
                return mChannelObject;
            }
        }

        /// <summary>
        /// Read-only here; SetLineBorderStyle changes it together with the labels.
        /// </summary>
        public BorderStyle LineBorderStyle
        {
            get
        {
            return mLineBorderStyle;
            }
        }

        public List<PtcvDriver> BuiltInDriverList
        {
            set
            {
                mBuiltInDriverList = value;
            }
            get
            {
                return mBuiltInDriverList;
            }
        }

        public ChannelLineDeleteHandler LineDeleteHandler
        {
            set
            {
                mLineDeleteHandler = value;
            }
            get
            {
                return mLineDeleteHandler;
            }
        }

        public ChannelLineConfigHandler LineConfigHandler
        {
            set
            {
                mLineConfigHandler = value;
            }
            get
            {
                return mLineConfigHandler;
            }
        }

        public ChannelLineMouseEnterHandler LineMouseEnterHandler
        {
            set
            {
                mLineMouseEnterHandler = value;
            }
            get
            {
                return mLineMouseEnterHandler;
            }
        }

        public ChannelLineMouseLeaveHandler LineMouseLeaveHandler
        {
            set
            {
                mLineMouseLeaveHandler = value;
            }
            get
            {
                return mLineMouseLeaveHandler;
            }
        }

        public ChannelLineMouseDownHandler LineMouseDownHandler
        {
            set
            {
                mLineMouseDownHandler = value;
            }
            get
            {
                return mLineMouseDownHandler;
            }
        }

        public DriverConfigHandler DriverConfigHandler
        {
            set
            {
                mDriverConfigHandler = value;
            }
            get
            {
                return mDriverConfigHandler;
            }
        }

        public DriverAfterDeleteHandler DriverAfterDeleteHandler
        {
            set
            {
                mDriverAfterDeleteHandler = value;
            }
            get
            {
                return mDriverAfterDeleteHandler;
            }
        }

        public DriverAfterAddHandler DriverAfterAddHandler
        {
            set
            {
                mDriverAfterAddHandler = value;
            }
            get
            {
                return mDriverAfterAddHandler;
            }
        }

        public DriverMouseDownHandler DriverMouseDownHandler
        {
            set
            {
                mDriverMouseDownHandler = value;
            }
            get
            {
                return mDriverMouseDownHandler;
            }
        }


        #endregion
        #region private Methods

        private void resetLineColor( Color lineColor )
        {
            this.lblHorizontalLine1.BackColor = lineColor;
            this.lblHorizontalLine2.BackColor = lineColor;
            this.lblVerticalLine.BackColor = lineColor;
        }

        /// <summary>
        /// Returns the lines to no border and the stored color; called from the constructor and
        /// again on every RedrawByNewData.
        /// </summary>
        private void resetLinesAttributes()
        {
            SetLineBorderStyle( BorderStyle.None );
            resetLineColor( mLineColor );
        }

        /// <summary>
        /// Keeps mLineBorderStyle in step with the three labels, so LineBorderStyle reports what is
        /// shown.
        /// </summary>
        public void SetLineBorderStyle(BorderStyle bstyle)
        {
            this.mLineBorderStyle = bstyle;
            this.lblHorizontalLine1.BorderStyle = bstyle;
            this.lblHorizontalLine2.BorderStyle = bstyle;
            this.lblVerticalLine.BorderStyle = bstyle;
        }


        /// <summary>
        /// Swaps the two port fields so that the layout math can assume mPortCtrl1 is left of
        /// mPortCtrl2, or above it when both share an X. Example: ports at (300, 50) and (100, 80)
        /// differ in X, so they swap and mPortCtrl1 becomes the one at X 100. Both fields must be
        /// non-null; ReLocateLines checks this before calling. When both fields hold the same
        /// control, nothing changes.
        /// </summary>
        private void ensurePortCtrlOrder()
        {
            MpcBaseCtrl ctrl1 = mPortCtrl1;
            MpcBaseCtrl ctrl2 = mPortCtrl2;
            if (ctrl1.Location.X == ctrl2.Location.X)
            { //Ctrl vertical
                if (ctrl1.Location.Y < ctrl2.Location.Y)
                {
                    mPortCtrl1 = ctrl1;
                    mPortCtrl2 = ctrl2;
                }
                else
                {
                    mPortCtrl1 = ctrl2;
                    mPortCtrl2 = ctrl1;
                }
            }
            else
            { //Uart-Ethernet or horizontal
                if (ctrl1.Location.X < ctrl2.Location.X)
                {
                    mPortCtrl1 = ctrl1;
                    mPortCtrl2 = ctrl2;
                }
                else
                {
                    mPortCtrl1 = ctrl2;
                    mPortCtrl2 = ctrl1;
                }
            }
        }

        /// <summary>
        /// Builds the control for driverList[index], hidden until a draw method sets its position
        /// and makes it visible. It gets the cursor and mouse-down handlers, the driver context
        /// menu and the Applied status. It is appended to both mDriverCtrlList and Controls, so
        /// callers must create drivers in list order to keep the list aligned with Drivers.
        /// </summary>
        private void createAndAddNewDriverCtrl( List<PtcvDriver> driverList, int index )
        {
            string[] imageNames = { "driver.gif", "driver.gif", "driver.gif",  "driver_sel.gif" };

            MpcDriverCtrl driverCtrl = new MpcDriverCtrl( driverList, index, imageNames, mParentTooltip );
            driverCtrl.Visible = false;

            driverCtrl.MouseEnter += new EventHandler( driverCtrl_MouseEnter );
            driverCtrl.MouseLeave += new EventHandler( driverCtrl_MouseLeave );
            driverCtrl.MouseDown += new MouseEventHandler( driverCtrl_MouseDown );
            driverCtrl.ContextMenuStrip = this.cmsDriver;
            driverCtrl.CtrlStatus = MpcCtrlStatus.Applied;

            mDriverCtrlList.Add( driverCtrl );
            this.Controls.Add( driverCtrl );
        }

        /// <summary>
        /// Returns true for every layout, so MpcChannelLineCtrl_MouseDown forwards a press whenever
        /// a handler is set.
        /// </summary>
        private bool isLocInLabelRange( int x, int y )
        {
            switch( mLayoutType )
            {
                case LayoutType.Horizontal: return true;
                case LayoutType.OpenLeft: return true;
                case LayoutType.OpenRight: return true;
                default: return true;
            }
        }

        /// <summary>
        /// Checks by reference whether the port object is the one held by an Ethernet or UART
        /// control. Any other control type shows a message box and returns false, which leads
        /// RefreshPortA to mark the second port.
        /// </summary>
        private bool IsPortObjectInCtrl( Object portObj, MpcBaseCtrl portCtrl )
        {
            if( portCtrl is MpcEthernetCtrl )
            {
                object ethObj = ( ( MpcEthernetCtrl )portCtrl ).EthernetObject;
                if( ethObj == portObj )
                {
                    return true;
                }
                return false;
            }
            else if( portCtrl is MpcUartCtrl )
            {
                PtcvUart uartObj = ( ( MpcUartCtrl )portCtrl ).UartObject;
                if( uartObj == portObj )
                {
                    return true;
                }
                return false;
            }
            MessageBox.Show( "Should not happen at IsPortObjectInCtrl()" );
            return false;
        }

        /// <summary>
        /// Maps mMouseDownPoint to the position in Drivers where a new driver is inserted, by
        /// comparing it with the placed driver controls. A channel with no drivers always gets 0.
        /// Example for Horizontal: drivers with left edges at X 40 and 80 and a click at X 60 give
        /// 1, which inserts the new driver between them; a click right of both gives Count, which
        /// appends it.
        /// </summary>
        private int getDriverIndexByLocation( Point loc )
        {
            if( mChannelObject.Drivers.Count < 1 )
                return 0; //Independent drvier

            switch( mLayoutType )
            {
                case LayoutType.Horizontal:
                    for( int i = 0; i < mDriverCtrlList.Count; i++ )
                    {
                        if( loc.X < mDriverCtrlList[i].Location.X )
                        {
                            return i;
                        }
                    }
                    return mDriverCtrlList.Count;

                case LayoutType.OpenLeft:
                    // The top/bottom split must match drawHorseshoeDriversBySize: the top row
                    // holds indices below Count / 2, with at least one there. For example, 3
                    // drivers put index 0 on top and indices 1 and 2 on the bottom.
                    int leftCount = mDriverCtrlList.Count / 2;
                    if( leftCount < 1 )
                        leftCount = 1;
                    // A click in the upper half of the control picks a slot in the top row, and
                    // any other click picks one in the bottom row.
                    if( loc.Y <= this.Height / 2 )
                    {
                        for( int i = 0; i < leftCount; i++ )
                        {
                            if( loc.X < mDriverCtrlList[i].Location.X )
                            {
                                return i;
                            }
                        }
                        return leftCount;
                    }
                    else
                    {
                        // The bottom row starts at index leftCount and runs left to right; a click
                        // past its last driver appends at the end.
                        for( int i = leftCount; i < mDriverCtrlList.Count; i++ )
                        {
                            if( loc.X < mDriverCtrlList[i].Location.X )
                            {
                                return i;
                            }
                        }
                        return mDriverCtrlList.Count;
                    }

                case LayoutType.OpenRight:
                    int rightCount = mDriverCtrlList.Count / 2;
                    if( rightCount < 1 )
                        rightCount = 1;
                    // The top row runs right to left here (see drawHorseshoeDriversBySize), so its
                    // slot is the first driver whose right edge lies left of the click.
                    if( loc.Y <= this.Height / 2 )
                    {
                        for( int i = 0; i < rightCount; i++ )
                        {
                            if( loc.X > mDriverCtrlList[i].Location.X + mDriverCtrlList[i].Width )
                            {
                                return i;
                            }
                        }
                        return rightCount;
                    }
                    else
                    {
                        // The bottom row runs left to right as in OpenLeft, since
                        // drawHorseshoeDriversBySize shifts it past the vertical line on the left.
                        for( int i = rightCount; i < mDriverCtrlList.Count; i++ )
                        {
                            if( loc.X < mDriverCtrlList[i].Location.X )
                            {
                                return i;
                            }
                        }
                        return mDriverCtrlList.Count;
                    }

                // Reached only while mLayoutType is None.
                default:
                    MessageBox.Show( "Should not happen! in getDriverIndexByLocation()" );
                    return -1;//should no happen!
            }
        }

        /// <summary>
        /// Spaces the drivers evenly over the middle three fifths of the first line, less 10
        /// pixels, and centers each one on the first port's row. Example: a 200-pixel line gives a
        /// span of 110 starting at X 40. With 2 drivers the step is 110 / 3 = 36, found by integer
        /// division before the float store, so driver 0 is centered near X 40 + 5 + 36 = 81 and
        /// driver 1 near 117.
        /// </summary>
        private void drawHorizontalDriversBySize( int drvSize )
        {
            int horiLineLen = lblHorizontalLine1.Width * 3 / 5 - 10;
            int horiLineStartX = lblHorizontalLine1.Width / 5;
            float drvDist = horiLineLen / ( mDriverCtrlList.Count + 1 );
            for( int i = 0; i < mDriverCtrlList.Count; i++ )
            {
                mDriverCtrlList[i].Width = drvSize;
                mDriverCtrlList[i].Height = drvSize;
                // The Y turns the first port's position into this control's coordinates, so in the
                // Z layout, whose top is the higher port, the drivers stay on the first port's
                // line.
                mDriverCtrlList[i].Location = new Point( ( int )( horiLineStartX + 5 + ( i + 1 ) * drvDist - drvSize / 2 ), mPortCtrl1.Location.Y - this.Location.Y + ( mPortCtrl1.Height - drvSize ) / 2 );
                mDriverCtrlList[i].Visible = true;
                mDriverCtrlList[i].BringToFront();
            }
        }

        /// <summary>
        /// Splits the drivers between the two arms of the U. The top arm gets Count / 2, with at
        /// least one, and the bottom arm gets the rest, so 1 driver goes on top and 3 drivers go 1
        /// on top and 2 below. Each arm spreads its drivers evenly over the line length minus the
        /// vertical line's width. In OpenRight the top arm is filled from the right edge leftward.
        /// </summary>
        private void drawHorseshoeDriversBySize( int drvSize )
        {
            int leftCount = mDriverCtrlList.Count / 2;
            if( leftCount < 1 )
                leftCount = 1;
            int rightCount = mDriverCtrlList.Count - leftCount;

            // Integer division happens before the float store: a 60-pixel span with 2 top drivers
            // gives a step of 60 / 3 = 20.
            float leftDrvDist = ( lblHorizontalLine1.Width - lblVerticalLine.Width ) / ( leftCount + 1 );
            float rightDrvDist = ( lblHorizontalLine1.Width - lblVerticalLine.Width ) / ( rightCount + 1 );

            // OpenRight has its vertical line at X 0, so bottom-arm positions start after it;
            // OpenLeft's vertical line is on the right and needs no shift.
            int offsetX = 0;
            if( mLayoutType == LayoutType.OpenRight )
            {
                offsetX = lblVerticalLine.Width;
            }

            for( int i = 0; i < mDriverCtrlList.Count; i++ )
            {
                mDriverCtrlList[i].Width = drvSize;
                mDriverCtrlList[i].Height = drvSize;
                if( i < leftCount )
                {
                    int locationX;
                    if( mLayoutType == LayoutType.OpenRight )
                    {
                        locationX = ( int )( this.Width - ( i + 1 ) * leftDrvDist - drvSize / 2 );
                    }
                    else
                    {
                        locationX = ( int )( offsetX + ( i + 1 ) * leftDrvDist - drvSize / 2 );
                    }

                    // A single-port channel fills the port's height, so its arms sit at the top
                    // and bottom edges instead of being centered on a port's row.
                    if( mPortCtrl1 == mPortCtrl2 ) //Independent driver
                    {
                        mDriverCtrlList[i].Location = new Point( locationX, 0 );
                    }
                    else
                    {
                        mDriverCtrlList[i].Location = new Point( locationX, ( mPortCtrl1.Height - drvSize ) / 2 );
                    }
                }
                else
                {
                    int locationX = ( int )( offsetX + ( i - leftCount + 1 ) * rightDrvDist - drvSize / 2 );
                    if( mPortCtrl1 == mPortCtrl2 ) //Independent driver
                    {
                        mDriverCtrlList[i].Location = new Point( locationX, this.Height - mDriverCtrlList[i].Height );
                    }
                    else
                    {
                        // Centered vertically on the lower line.
                        mDriverCtrlList[i].Location = new Point( locationX, lblHorizontalLine2.Location.Y + ( lblHorizontalLine2.Height - mDriverCtrlList[i].Height ) / 2 );
                    }
                }
                mDriverCtrlList[i].Visible = true;
                mDriverCtrlList[i].BringToFront();
            }
        }

        /// <summary>
        /// Removes and disposes every driver control and empties the list; the channel's Drivers
        /// data is left as it is. Update repaints the freed area before new controls are added.
        /// </summary>
        private void cleanAndWipeGuiDrivers()
        {
            foreach( MpcDriverCtrl dc in mDriverCtrlList )
            {
                this.Controls.Remove( dc );
                dc.Dispose();
            }
            this.Update();
            mDriverCtrlList.Clear();
        }


        /// <summary>
        /// Rebuilds all driver controls from mChannelObject.Drivers in order and places them, so
        /// after any change to Drivers, index i of mDriverCtrlList again matches Drivers[i].
        /// mChannelObject must be set and the lines laid out before this runs.
        /// </summary>
        private void redrawDriversByChannelObjects()
        {
            cleanAndWipeGuiDrivers();
            if( mChannelObject.Drivers.Count > 0 )
            {
                for( int i = 0; i < mChannelObject.Drivers.Count; i++ )
                {
                    createAndAddNewDriverCtrl( mChannelObject.Drivers, i );
                }
            }
            this.ReLocateDriversByCtrlList();
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Adds WS_EX_TRANSPARENT so that what lies beneath shows through; together with the empty
        /// OnPaintBackground, only the line labels and the drivers cover the board.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x20; // WS_EX_TRANSPARENT
                return cp;
            }
        }

        /// <summary>
        /// Invalidates this control's rectangle on the parent, children included, so the
        /// see-through area is redrawn from what lies beneath; does nothing without a parent.
        /// </summary>
        public void InvalidateEx()
        {
            if( this.Parent == null )
                return;
            Rectangle rc = new Rectangle( this.Location, this.Size );
            this.Parent.Invalidate( rc, true );
        }

        /// <summary>
        /// Left empty so that no background is drawn over the parent, which keeps the transparent
        /// style visible.
        /// </summary>
        protected override void OnPaintBackground( PaintEventArgs e )
        {
        }

        /// <summary>
        /// Sets this control's tooltip to the channel name, then refreshes the tips of both ports
        /// and of every driver. It is skipped while there is no channel; once a channel is set,
        /// both port fields must be set as well.
        /// </summary>
        public override void RefreshTipString()
        {
            if( mChannelObject == null )
                return;
            mParentTooltip.SetToolTip( this, mChannelObject.Name + "\n" );
            mPortCtrl1.RefreshTipString();
            mPortCtrl2.RefreshTipString();
            foreach( MpcDriverCtrl drvCtrl in mDriverCtrlList )
            {
                drvCtrl.RefreshTipString();
            }
        }

        /// <summary>
        /// Marks exactly one of the two port controls as port A. If the first control holds the
        /// channel's PortA object, the first is marked; otherwise the second is marked. The flags
        /// live on the controls, so the order of the port fields does not change the result.
        /// </summary>
        public void RefreshPortA()
        {
            if( IsPortObjectInCtrl( mChannelObject.PortA, mPortCtrl1 ) )
            {
                mPortCtrl1.IsPortA = true;
                mPortCtrl2.IsPortA = false;
            }
            else
            {
                mPortCtrl1.IsPortA = false;
                mPortCtrl2.IsPortA = true;
            }
        }

        /// <summary>
        /// The order of steps matters here. Both ports and the board must be stored before
        /// ReLocateLines, which sorts the ports and chooses mLayoutType. The channel must be stored
        /// before RefreshPortA and the tooltip refresh read it. The drivers are rebuilt last,
        /// because their placement uses the layout and line sizes just set. Both ports are also
        /// flagged as being in a channel.
        /// </summary>
        public void RedrawByNewData( List<PtcvDriver> builtInDriverList, System.Windows.Forms.Panel boardCtrl, PtcvTrunk channelObj, MpcBaseCtrl portCtrl1, MpcBaseCtrl portCtrl2 )
        {
            this.mBuiltInDriverList = builtInDriverList;
            this.mBoardCtrl = boardCtrl;
            this.mPortCtrl1 = portCtrl1;
            this.mPortCtrl2 = portCtrl2;

            mPortCtrl1.IsInChannel = true;
            mPortCtrl2.IsInChannel = true;

            this.resetLinesAttributes();
            this.ReLocateLines();
            this.mChannelObject = channelObj;
            this.RefreshPortA();
            this.RefreshTipString();
            this.redrawDriversByChannelObjects();
        }


        /// <summary>
        /// Sizes and places this control and its three lines from the two port positions, and
        /// records the layout that places the drivers. It handles four cases. One port serving both
        /// ends gives a U beside the port. Ports on one row give a single straight line. Ports in
        /// one column give a U joining them. Any other placement gives a Z of two half lines joined
        /// by the vertical line. It returns at once if either port or the board is null.
        /// </summary>
        public void ReLocateLines()
        {
            if( ( mPortCtrl1 == null ) || ( mPortCtrl2 == null ) || ( mBoardCtrl == null ) )
            {
                return;
            }

            ensurePortCtrlOrder();
            // Example: a 500-pixel board gives a 100-pixel-wide U, and a 34-pixel port gives
            // 4-pixel lines.
            int standardHeight = mBoardCtrl.Width / 5;
            int standardLineWidth = mPortCtrl1.Height * mLineWidthNominator / mLineWidthDenominator;

            if( mPortCtrl1 == mPortCtrl2 )
            {//Independent driver
                this.Width = standardHeight;
                this.Height = mPortCtrl1.Height;
                lblHorizontalLine1.Visible = true;
                lblHorizontalLine2.Visible = true;
                lblVerticalLine.Visible = true;

                // The U is as tall as the port, with the horizontal lines inset 3 pixels from the
                // top and bottom.
                lblHorizontalLine1.Height = standardLineWidth;
                lblHorizontalLine2.Height = standardLineWidth;
                lblVerticalLine.Height = this.Height - 6;
                lblHorizontalLine1.Width = this.Width;
                lblHorizontalLine2.Width = this.Width;
                lblVerticalLine.Width = standardLineWidth;

                lblHorizontalLine1.Location = new Point( 0, 3 );
                lblHorizontalLine2.Location = new Point( 0, this.Height - standardLineWidth - 3 );
                // A UART port gets the U on its left, with the vertical line at X 0; an Ethernet
                // port gets it on its right. Any other port type keeps the previous location and
                // layout.
                if( mPortCtrl1 is MpcUartCtrl )
                {
                    lblVerticalLine.Location = new Point( 0, 3 );
                    this.Location = new Point( mPortCtrl1.Location.X - standardHeight, mPortCtrl1.Location.Y );
                    mLayoutType = LayoutType.OpenRight;
                }
                else if( mPortCtrl1 is MpcEthernetCtrl )
                {
                    lblVerticalLine.Location = new Point( this.Width - standardLineWidth, 3 );
                    this.Location = new Point( mPortCtrl1.Location.X + mPortCtrl1.Width, mPortCtrl1.Location.Y );
                    mLayoutType = LayoutType.OpenLeft;
                }
            }
            else if( mPortCtrl1.Location.Y == mPortCtrl2.Location.Y )
            {
                lblHorizontalLine1.Visible = true;
                lblHorizontalLine2.Visible = false;
                lblVerticalLine.Visible = false;

                lblHorizontalLine1.Height = standardLineWidth;
                this.Height = mPortCtrl1.Height;
                // The width is the gap from the first port's right edge to the second port's left
                // edge, and this control starts at that right edge. Example: ports at X 100 and
                // 300, each 60 wide, give a width of 140 starting at X 160.
                this.Width = mPortCtrl2.Location.X - mPortCtrl1.Location.X - mPortCtrl1.Width;

                lblHorizontalLine1.Width = this.Width;
                lblHorizontalLine1.Location = new Point( 0, ( this.Height - standardLineWidth ) / 2 );
                this.Location = new Point( mPortCtrl1.Location.X + mPortCtrl1.Width, mPortCtrl1.Location.Y );
                mLayoutType = LayoutType.Horizontal;
            }
            else if( mPortCtrl1.Location.X == mPortCtrl2.Location.X )
            {
                this.Width = standardHeight;
                // The height runs from the upper port's top to the lower port's bottom, since
                // ensurePortCtrlOrder put the upper port first.
                this.Height = mPortCtrl2.Location.Y - mPortCtrl1.Location.Y + mPortCtrl1.Height;

                lblHorizontalLine1.Visible = true;
                lblHorizontalLine2.Visible = true;
                lblVerticalLine.Visible = true;

                lblHorizontalLine1.Height = standardLineWidth;
                lblHorizontalLine2.Height = standardLineWidth;
                // Spans from the top of the upper line to the bottom of the lower line, which are
                // centered on the two ports' rows.
                lblVerticalLine.Height = this.Height - ( mPortCtrl1.Height - standardLineWidth );
                lblHorizontalLine1.Width = this.Width;
                lblHorizontalLine2.Width = this.Width;
                lblVerticalLine.Width = standardLineWidth;

                lblHorizontalLine1.Location = new Point( 0, ( mPortCtrl1.Height - standardLineWidth ) / 2 );
                lblHorizontalLine2.Location = new Point( 0, this.Height - ( standardLineWidth + mPortCtrl1.Height ) / 2 );
                if( mPortCtrl1 is MpcUartCtrl )
                {
                    lblVerticalLine.Location = new Point( 0, ( mPortCtrl1.Height - standardLineWidth ) / 2 );
                    this.Location = new Point( mPortCtrl1.Location.X - standardHeight, mPortCtrl1.Location.Y );
                    mLayoutType = LayoutType.OpenRight;
                }
                else if( mPortCtrl1 is MpcEthernetCtrl )
                {
                    lblVerticalLine.Location = new Point( this.Width - standardLineWidth, ( mPortCtrl1.Height - standardLineWidth ) / 2 );
                    this.Location = new Point( mPortCtrl1.Location.X + mPortCtrl1.Width, mPortCtrl1.Location.Y );
                    mLayoutType = LayoutType.OpenLeft;
                }
            }
            else
            { //not vertical or horizontal , It is Z type
                // Here the ports are sorted by X, so the second port may lie above or below the
                // first; the height uses the absolute difference, and the control's top is the
                // higher port. Example: ports at Y 200 and 80, each 40 high, give a height of 160
                // with the top at Y 80.
                this.Width = mPortCtrl2.Location.X - mPortCtrl1.Location.X - mPortCtrl1.Width;
                this.Height = Math.Abs( mPortCtrl2.Location.Y - mPortCtrl1.Location.Y ) + mPortCtrl1.Height;

                lblHorizontalLine1.Visible = true;
                lblHorizontalLine2.Visible = true;
                lblVerticalLine.Visible = true;

                lblHorizontalLine1.Height = standardLineWidth;
                lblHorizontalLine2.Height = standardLineWidth;
                lblVerticalLine.Height = this.Height;
                // The first half line starts at the left edge on the first port's row, the second
                // starts at the middle on the second port's row, and the vertical line joins them
                // in the center over the full height.
                lblHorizontalLine1.Width = this.Width / 2;
                lblHorizontalLine2.Width = this.Width / 2;
                lblVerticalLine.Width = standardLineWidth;

                int halfLineWidth = ( mPortCtrl1.Height - standardLineWidth ) / 2;
                // Each line sits at its port's offset from this control's top, the upper port's Y.
                int topY = Math.Min( mPortCtrl1.Location.Y, mPortCtrl2.Location.Y );
                lblHorizontalLine1.Location = new Point( 0, mPortCtrl1.Location.Y - topY + halfLineWidth );
                lblHorizontalLine2.Location = new Point( this.Width / 2, mPortCtrl2.Location.Y - topY + halfLineWidth );
                lblVerticalLine.Location = new Point( ( this.Width - standardLineWidth ) / 2, 0 );
                this.Location = new Point( mPortCtrl1.Location.X + mPortCtrl1.Width, Math.Min( mPortCtrl1.Location.Y, mPortCtrl2.Location.Y ) );
                // Drivers are drawn and placed along the first line, as on a horizontal channel.
                mLayoutType = LayoutType.Horizontal;
            }
        }

        /// <summary>
        /// Sets the driver size from the first line's thickness and places the drivers by
        /// mLayoutType, so it must follow ReLocateLines. Example: a 4-pixel line gives 4 * 26 / 4 =
        /// 26 pixels, cut to 26 * 4 / 5 = 20 in the U layouts. With no drivers, or while the layout
        /// is None, it does nothing.
        /// </summary>
        public void ReLocateDriversByCtrlList()
        {
            if( mDriverCtrlList.Count < 1 )
                return;
            int driverSize = lblHorizontalLine1.Height * 26 / 4;
            switch( mLayoutType )
            {
                default:
                    return; //should not happen
                case LayoutType.Horizontal:
                    drawHorizontalDriversBySize( driverSize );
                    break;
                case LayoutType.OpenLeft:
                    driverSize = driverSize * 4 / 5;
                    drawHorseshoeDriversBySize( driverSize );
                    break;
                case LayoutType.OpenRight:
                    driverSize = driverSize * 4 / 5;
                    drawHorseshoeDriversBySize( driverSize );
                    break;
            }//switch
            return;

        }

        /// <summary>
        /// Removes the control from Controls and from the list, removes its driver from the channel
        /// data, then rebuilds every driver control so the remaining indices line up again.
        /// </summary>
        public void DeleteDriverCtrl( MpcDriverCtrl driverCtrl )
        {
            this.Controls.Remove( driverCtrl );
            mDriverCtrlList.Remove( driverCtrl );
            mChannelObject.Drivers.Remove( driverCtrl.DriverObject );
            this.redrawDriversByChannelObjects();
        }


        /// <summary>
        /// Drops the ports, channel and board, and disposes every driver control. Afterwards
        /// ReLocateLines returns at once and RefreshTipString does nothing until RedrawByNewData
        /// supplies new data.
        /// </summary>
        public void CleanData()
        {
            this.mPortCtrl1 = null;
            this.mPortCtrl2 = null;
            this.mChannelObject = null;
            this.mBoardCtrl = null;
            foreach( MpcDriverCtrl dc in mDriverCtrlList )
            {
                this.Controls.Remove( dc );
                dc.Dispose();
            }
            mDriverCtrlList.Clear();
            this.mLastMouseDownDriver = null;
        }

        #endregion

        #region Events
        /// <summary>
        /// Wired to all three line labels; shows the hand cursor and forwards the event with this
        /// control as the sender.
        /// </summary>
        private void labelLine1_MouseEnter( object sender, EventArgs e )
        {
            this.Cursor = Cursors.Hand;
            if( mLineMouseEnterHandler != null )
                mLineMouseEnterHandler( this, e );
        }

        private void labelLine1_MouseLeave( object sender, EventArgs e )
        {
            this.Cursor = Cursors.Default;
            if( mLineMouseLeaveHandler != null )
                mLineMouseLeaveHandler( this, e );
        }

        private void driverCtrl_MouseEnter( object sender, EventArgs e )
        {
            this.Cursor = Cursors.Hand;
        }

        private void driverCtrl_MouseLeave( object sender, EventArgs e )
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Records the press point relative to the driver and notifies the owner. It then remembers
        /// the driver so that the Delete and Properties items of the driver context menu know which
        /// driver to act on.
        /// </summary>
        private void driverCtrl_MouseDown( object sender, MouseEventArgs e )
        {
            mMouseDownPoint.X = e.X;
            mMouseDownPoint.Y = e.Y;
            if( mDriverMouseDownHandler != null )
                mDriverMouseDownHandler( this, ( MpcDriverCtrl )sender );
            mLastMouseDownDriver = ( MpcDriverCtrl )sender;
        }

        /// <summary>
        /// Opens the driver dialog at the cursor for a new driver. On OK it inserts the driver into
        /// Drivers at the slot found from the last mouse-down point, rebuilds the driver controls
        /// and passes the owner the control built for it. Because the rebuild keeps mDriverCtrlList
        /// parallel to Drivers, mDriverCtrlList[index] is the new driver's control.
        /// </summary>
        private void tsmiAddDriver_Click( object sender, EventArgs e )
        {
            Point dlgLocation = MousePosition;
            PtcvDriver newDriver = new PtcvDriver();
            FrmConfigDriver dlg = new FrmConfigDriver( newDriver, mBuiltInDriverList, null );
            dlg.Location = dlgLocation;
            dlg.ShowDialog();
            if( dlg.PressCancel == true )
                return;
            int index = getDriverIndexByLocation( mMouseDownPoint );
            mChannelObject.Drivers.Insert( index, newDriver );
            this.redrawDriversByChannelObjects();
            if( mDriverAfterAddHandler != null )
            {
                mDriverAfterAddHandler( this, mDriverCtrlList[index] );
            }
        }

        /// <summary>
        /// Asks for confirmation, deletes the last-pressed driver, then tells the owner; the
        /// handler receives a control that has already been removed from Controls and from the
        /// list.
        /// </summary>
        private void tsmiDeleteDriver_Click( object sender, EventArgs e )
        {
            if( mLastMouseDownDriver == null )
                return;
            if( MpcUtil.ConfirmContinue( this, "Are you sure to remove the driver?", "Deleting Driver" ) == false )
                return;
            this.DeleteDriverCtrl( mLastMouseDownDriver );
            if( mDriverAfterDeleteHandler != null )
            {
                mDriverAfterDeleteHandler( this, mLastMouseDownDriver );
            }
            mLastMouseDownDriver = null;
        }

        /// <summary>
        /// Passes the last-pressed driver to the owner; nothing happens if no driver was pressed or
        /// no handler is set.
        /// </summary>
        private void tsmiDriverProperties_Click( object sender, EventArgs e )
        {
            if( mLastMouseDownDriver == null )
                return;
            if( mDriverConfigHandler != null )
                mDriverConfigHandler( this, mLastMouseDownDriver );
        }

        private void MpcChannelLineCtrl_Click( object sender, EventArgs e )
        {
            //empty , let channelBoardCtrl catch this event and do unselect
        }

        private void MpcChannelLineCtrl_MouseEnter( object sender, EventArgs e )
        {
            this.Cursor = Cursors.Hand;
        }

        private void MpcChannelLineCtrl_MouseLeave( object sender, EventArgs e )
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Records the press point in this control's coordinates for getDriverIndexByLocation, then
        /// forwards the press to the owner.
        /// </summary>
        private void MpcChannelLineCtrl_MouseDown( object sender, MouseEventArgs e )
        {
            mMouseDownPoint.X = e.X;
            mMouseDownPoint.Y = e.Y;
            if( isLocInLabelRange( e.X, e.Y ) && ( mLineMouseDownHandler != null ) )
            {
                mLineMouseDownHandler( this, e );
            }
        }

        private void tsmiDeleteChannel_Click( object sender, EventArgs e )
        {
            if( mLineDeleteHandler != null )
                mLineDeleteHandler( this );
        }

        private void tsmiConfigChannel_Click( object sender, EventArgs e )
        {
            if( mLineConfigHandler != null )
                mLineConfigHandler( this );
        }

        /// <summary>
        /// Wired to the MouseClick of both horizontal line labels; a click on a line reaches the
        /// owner through the same handler as a press on this control.
        /// </summary>
        private void lblLine_MouseClick( object sender, MouseEventArgs e )
        {
            if( mLineMouseDownHandler != null )
            {
                mLineMouseDownHandler( this, e );
            }
        }
        /// <summary>
        /// Only records the point, in the coordinates of the label that was pressed.
        /// </summary>
        private void lblLine_MouseDown( object sender, MouseEventArgs e )
        {
            mMouseDownPoint.X = e.X;
            mMouseDownPoint.Y = e.Y;

        }

        private void timer1_Tick( object sender, EventArgs e )
        {
        }
        #endregion

        /// <summary>
        /// The shape chosen by ReLocateLines. Horizontal covers both the straight and the Z
        /// channels, with drivers on the first line. OpenLeft is a U with its vertical line on the
        /// right, placed right of the port. OpenRight is a U with its vertical line on the left,
        /// placed left of the port.
        /// </summary>
        private enum LayoutType
        {
            None = 0,
            Horizontal = 1,
            OpenLeft = 2,
            OpenRight = 3,
        }
    }
}
