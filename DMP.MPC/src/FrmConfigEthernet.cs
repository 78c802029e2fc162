/*
 * Form logic that loads one MpcEthernetCtrl's EthernetObject into text boxes and, on OK, writes
 * validated text back. The constructor picks server or client mode from the object's runtime type,
 * then runs enableCtrlsByType and fillDataToGui. The radio buttons repeat those two steps on a
 * per-mode working object held in mTcpServerObject or mTcpClientObject. On OK,
 * checkInputAndShowWarning runs first, then copyGuiToData, then the port's RefreshTipString. Port
 * number and RT timeout use one pair of text boxes for both modes, so the two modes share them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SELMERIA.Systems.DMP.Comm;

namespace DMP.MPC
{
	/// <summary>
	/// Dialog that edits one Ethernet port as either a TCP server or a TCP client. It checks the
	/// input, fills empty optional fields with defaults, and writes the result back to the port's
	/// EthernetObject only when OK passes validation.
	/// </summary>
	public class FrmConfigEthernet : System.Windows.Forms.Form
	{
		#region Private Members

		/// <summary>
		/// The port being edited. Its EthernetObject is read in the constructor and replaced by
		/// copyGuiToData on OK.
		/// </summary>
		private MpcEthernetCtrl mEthernetCtrl;		
		/// <summary>
		/// Working objects, one per mode. The constructor sets the one that matches the port's
		/// current object. The other stays null until its radio button is clicked, which creates a
		/// fresh instance. copyGuiToData writes into whichever one matches the checked radio
		/// button.
		/// </summary>
		private PtcvTcpClient mTcpClientObject;
		private PtcvTcpServer mTcpServerObject;	
		/// <summary>
		/// True only after OK passed validation and saved. Callers read IsOK after the dialog
		/// closes to know whether the port changed.
		/// </summary>
		private bool mIsOK;
		private System.ComponentModel.IContainer components;		

		#endregion
		
		#region GUI Ctrls private Members

		private System.Windows.Forms.Panel pnlEthernet;
		
		// For TCP Server
		private System.Windows.Forms.RichTextBox rchAcceptIP;
		private System.Windows.Forms.Label lblBroadcast;
		private System.Windows.Forms.ComboBox cboTcpsBroadcast;		
		private System.Windows.Forms.Label lblMaxConn;
		private System.Windows.Forms.TextBox txtMaxConn;
		private System.Windows.Forms.Label lblAcceptedIP;
		
		// For TCP Client
		private System.Windows.Forms.TextBox txtRetryInterval;
		private System.Windows.Forms.Label lblRetryInterval;
		private System.Windows.Forms.TextBox txtRTTimeout;
		private System.Windows.Forms.Label lblRTTimeout;

		// General
		private System.Windows.Forms.TextBox txtPortNumber;
		private System.Windows.Forms.Label lblPort;
		private System.Windows.Forms.TextBox txtTcpcSvrIp;
		private System.Windows.Forms.Label lblIpAddress;		
		private System.Windows.Forms.RadioButton rdbTcpServer;
		private System.Windows.Forms.RadioButton rdbTcpClient;

		private System.Windows.Forms.Panel pnlButton;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		private MyGroupBox myGroupBox1;
		private MyGroupBox myGroupBox3;
		private MyGroupBox myGroupBox2;
		private System.Windows.Forms.Label lblRetryTimes;
		private System.Windows.Forms.TextBox txtRetryTimes;

		#endregion

		#region Constructor

		public FrmConfigEthernet( MpcEthernetCtrl portCtrl )
		{
			InitializeComponent();			
			mEthernetCtrl = portCtrl;

			// When EthernetObject is neither type, both working objects stay null.
			// enableCtrlsByType and fillDataToGui then change nothing, and the form keeps the
			// designer defaults.
			if( mEthernetCtrl.EthernetObject is PtcvTcpServer )
			{
				mTcpServerObject = (PtcvTcpServer)mEthernetCtrl.EthernetObject;
			}
			else if( mEthernetCtrl.EthernetObject is PtcvTcpClient )
			{
				mTcpClientObject = (PtcvTcpClient)mEthernetCtrl.EthernetObject;
			}

			// Enabling must come before filling. enableCtrlsByType blanks the other mode's boxes,
			// and fillDataToGui then writes this mode's values, including the shared port and RT
			// timeout boxes.
			enableCtrlsByType( mEthernetCtrl.EthernetObject );
			fillDataToGui( mEthernetCtrl.EthernetObject );
		}
		#endregion	
          
		#region Public Properties
		/// <summary>
		/// Returns the same control passed to the constructor. After a successful OK, its
		/// EthernetObject is the object copyGuiToData assigned.
		/// </summary>
		public MpcEthernetCtrl EthernetCtrl
		{
			get { return mEthernetCtrl; }
		}

		public bool IsOK
		{
			get { return mIsOK; }
		}
		#endregion		

		#region Private Methods		
		/// <summary>
		/// Cancel leaves the port's EthernetObject untouched, because copyGuiToData runs only from
		/// btnOK_Click.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			mIsOK = false;
			Close();
		}
		/// <summary>
		/// Fields of the inactive mode are disabled and cleared. checkInputAndShowWarning only
		/// reads fields of the checked mode, so the cleared fields never fail validation.
		/// </summary>
		private void enableCtrlsByType( object ethernetObject )
		{
			// txtPortNumber and txtRTTimeout are not touched here because both modes use them.
			// Their contents are replaced by the fillDataToGui call that follows in every caller.
			if( ethernetObject is PtcvTcpServer )
			{
				// Setting Checked from code does not raise Click, so this does not re-enter
				// rdbTcpServer_Click or rdbTcpClient_Click.
				rdbTcpServer.Checked = true;

				// Disable the tcp client, friendly disable to programmer
				txtTcpcSvrIp.Enabled = false;
				txtTcpcSvrIp.Text = "";
				txtRetryInterval.Enabled = false;
				txtRetryInterval.Text = "";
				txtRetryTimes.Enabled = false;
				txtRetryTimes.Text = "";

				// Enable the tcp server
				txtMaxConn.Enabled = true;
				cboTcpsBroadcast.Enabled = true;
				rchAcceptIP.Enabled = true;
			}
			else if( ethernetObject is PtcvTcpClient )
			{
				rdbTcpClient.Checked = true;

				// Enable the tcp client
				txtTcpcSvrIp.Enabled = true;
				txtRetryInterval.Enabled = true;
				txtRetryTimes.Enabled = true;
				
				// Disable the tcp server, friendly disable to programmer
				txtMaxConn.Enabled = false;
				txtMaxConn.Text = "";
				cboTcpsBroadcast.Enabled = false;
				cboTcpsBroadcast.Text = "";
				rchAcceptIP.Enabled = false;
				rchAcceptIP.Text = "";
			}
		}

		/// <summary>
		/// Dispatches on runtime type. Any other type leaves every control unchanged.
		/// </summary>
		private void fillDataToGui( object ethernetObject )
		{
			if( ethernetObject is PtcvTcpServer )
			{
				copyTcpsDataToServerGui( (PtcvTcpServer)ethernetObject );
			}
			else if( ethernetObject is PtcvTcpClient )
			{
				copyTcpcDataToClientGui( (PtcvTcpClient)ethernetObject );
			}
		}

		private void copyTcpcDataToClientGui( PtcvTcpClient tcpcObject )
		{
            // A client's Port holds server IP and port in one string as "ip:port". Element 0 is
            // the IP and element 1 the port number. copyGuiToData rebuilds the same form.
            string[] serverIpPort = tcpcObject.Port.Split(':');
            txtTcpcSvrIp.Text = serverIpPort[0].Trim();

            txtPortNumber.Text = serverIpPort[1].Trim();
            txtRTTimeout.Text = tcpcObject.RTTimeout;
            txtRetryInterval.Text = tcpcObject.RetryInterval;
			txtRetryTimes.Text = tcpcObject.RetryTimes;
		}

		private void copyTcpsDataToServerGui( PtcvTcpServer tcpsObject )
		{
			// Unlike the client, a server's Port is only the port number, with no IP part.
			txtPortNumber.Text = tcpsObject.Port;
			txtMaxConn.Text = tcpsObject.MaxConnections;
			txtRTTimeout.Text = tcpsObject.RTTimeout;
			cboTcpsBroadcast.Text = tcpsObject.Broadcast;			
			
			// One accepted IP a line, as checkInputAndShowWarning and copyGuiToData read them.
			rchAcceptIP.Text = tcpsObject.GetAcceptedIpsXmlString().Replace( ' ', '\n' );
		}

		/// <summary>
		/// The server object is created only on first use and then kept. Switching modes back and
		/// forth redisplays its stored values, not what was typed before switching.
		/// </summary>
		private void rdbTcpServer_Click(object sender, System.EventArgs e)
		{
			if( mTcpServerObject == null )
			{
				// Create one to prevent from null reference exception
				mTcpServerObject = new PtcvTcpServer();
			}
			// The shared port and RT timeout boxes are overwritten with this object's values, so
			// numbers typed under the other mode are lost. A newly created object shows whatever
			// its constructor sets.
			enableCtrlsByType( mTcpServerObject );
			fillDataToGui( mTcpServerObject );
		}

		private void rdbTcpClient_Click(object sender, System.EventArgs e)
		{
			if( mTcpClientObject == null )
			{
				// Create one to prevent from null reference exception
				mTcpClientObject = new PtcvTcpClient();
			}

			enableCtrlsByType( mTcpClientObject );
			fillDataToGui( mTcpClientObject );
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Validation must run before copyGuiToData. It also writes defaults into empty text
			// boxes, and those defaults are what gets saved.
			if( !checkInputAndShowWarning() )
			{
				return;
			}
						
			// The object actually saved is the working object of the checked mode, chosen inside
			// copyGuiToData from the radio buttons.
			copyGuiToData( mEthernetCtrl.EthernetObject );

			if( mEthernetCtrl != null )
			{
				// Runs only after the new object has been assigned, so the port control works from
				// the saved values.
				mEthernetCtrl.RefreshTipString();
			}

			// The only place mIsOK becomes true. A failed validation returns early and leaves it
			// unchanged.
			mIsOK = true;
			Close();
		}

		/// <summary>
		/// Checks run in a fixed order: port, RT timeout, then the checked mode's fields. The first
		/// failure shows one message box and returns false. Defaults written into empty boxes
		/// before a later failure stay in those boxes. For example, with RT timeout empty and max
		/// connections "-1", the RT box keeps the default while the max connections check fails.
		/// </summary>
		private bool checkInputAndShowWarning()
		{
			string portNumber = txtPortNumber.Text.Trim();
			string rtTimeout = txtRTTimeout.Text.Trim();

			// The port is checked before any default is written, so an empty port fails with every
			// other box left as typed.
			if( portNumber.Length < 1 )
			{
				MessageBox.Show( "Please input port number.");
				return false;
			}
			
			if( rtTimeout.Length < 1 )
			{
				// The default is written back into the text box so that copyGuiToData, which reads
				// the controls rather than this local, saves it.
				rtTimeout = txtRTTimeout.Text = PtcvDefaultValues.TCPS_RTTIMEOUT;
			}

			try
			{
				// Convert.ToInt32/ToInt16 throw for non-numeric text and for values out of their
				// range, and the catch below turns both into "Invalid value.". So the port is
				// accepted in 1..65535, as the port objects take it, and the RT timeout only in
				// 0..32767.
				int port = Convert.ToInt32( portNumber );
				// For example, "70000" parses as Int32 but fails the range test, giving the port
				// number message rather than the generic one.
				if( port < 1 || port > 65535 )
				{
					MessageBox.Show( "Invalid value of port number.");
					return false;
				}

				// For example, "40000" overflows Int16. Convert throws, and the catch shows
				// "Invalid value." instead of the RT timeout message. "-5" parses and reaches the
				// timeout < 0 check.
				int timeout = Convert.ToInt16( rtTimeout );
				if( timeout < 0 )
				{
					MessageBox.Show( "Invalid value of RT timeout.");
					return false;
				}
			}
			catch( Exception )
			{
				MessageBox.Show( "Invalid value." );
				return false;
			}			

			// Only the checked mode's fields are validated. The other mode's boxes were blanked by
			// enableCtrlsByType and are ignored.
			if( rdbTcpServer.Checked )
			{
				string maxConn = txtMaxConn.Text.Trim();
				if( maxConn.Length < 1 )
				{
					// As with RT timeout, the default goes into the box so copyGuiToData saves it.
					maxConn = txtMaxConn.Text = PtcvDefaultValues.TCPS_MAXCONN;
				}

				try
				{
					// Zero is accepted; only negative values or values outside the Int16 range are
					// rejected.
					int iMaxConn = Convert.ToInt16( maxConn );
					if( iMaxConn < 0 )
					{
						MessageBox.Show( "Invalid value of Max connections.");
						return false;
					}
				}
				catch( Exception )
				{
					MessageBox.Show( "Invalid value of Max connections." );
					return  false;
				}

				// Blank lines are skipped. Any other line is rejected when
				// MpcUtil.GetValidIPv4String returns an empty string for it.
				foreach( string ipLine in rchAcceptIP.Lines )
				{
					if( ipLine.Trim().Length > 0 && 
						MpcUtil.GetValidIPv4String( ipLine.Trim() ).Length < 1 )
					{
						MessageBox.Show( "Invalid value of accepted ip: " + ipLine );
						return false;
					}
				}
			}
			else if( rdbTcpClient.Checked )
			{
				// An empty server IP has no default and fails with its own message before the IPv4
				// check runs.
				string serverIP = txtTcpcSvrIp.Text.Trim();

				if( serverIP.Length < 1 )
				{
					MessageBox.Show( "Please give server IP." );
					return false;
				}

				if( MpcUtil.GetValidIPv4String( txtTcpcSvrIp.Text.Trim() ).Length < 1 )
				{
					MessageBox.Show( "Invalid value of server IP." );
					return false;
				}

				// Retry interval
				string retryInterval = txtRetryInterval.Text.Trim();
				if( retryInterval.Length < 1 )
				{
					// Written back to the box for the same reason as the RT timeout default:
					// copyGuiToData reads the box, not this local.
					retryInterval = txtRetryInterval.Text = PtcvDefaultValues.TCPC_RETRYINTERVAL;
				}


				if( retryInterval.Length > 0 )
				{
					try
					{
						// Reconnect period in seconds, accepted in 0..32767.
						int period = Convert.ToInt16( retryInterval );
						if( period < 0 )
						{
							MessageBox.Show( "Invalid value of reconnect period.");
							return false;
						}
					}
					catch( Exception )
					{
						MessageBox.Show( "Invalid value of reconnect period." );
						return  false;
					}
				}

				// Retry times
				string retryTimes = txtRetryTimes.Text.Trim();
				if( retryTimes.Length < 1 )
				{
					retryTimes = txtRetryTimes.Text = PtcvDefaultValues.TCPC_RETRYTIMES;
				}


				if( retryTimes.Length > 0 )
				{
					try
					{
						// Reconnect times, accepted in 0..32767.
						int times = Convert.ToInt16( retryTimes );
						if( times < 0 )
						{
							MessageBox.Show( "Invalid value of reconnect times.");
							return false;
						}
					}
					catch( Exception )
					{
						MessageBox.Show( "Invalid value of reconnect times." );
						return  false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Every value is taken from the controls after trimming. These are the same boxes into
		/// which validation wrote its defaults.
		/// </summary>
		private void copyGuiToData( object ethernetObject )
		{
			if( rdbTcpServer.Checked )
			{
				PtcvTcpServer tcpsObj = mTcpServerObject;
				tcpsObj.Port = txtPortNumber.Text.Trim();
				tcpsObj.RTTimeout = txtRTTimeout.Text.Trim();
				// Max connections and broadcast are stored as trimmed text exactly as entered.
				// Broadcast can only be "YES", "NO" or empty, because the combo box is a drop-down
				// list.
				tcpsObj.MaxConnections = txtMaxConn.Text.Trim();
				tcpsObj.Broadcast = cboTcpsBroadcast.Text.Trim();
				// The list is rebuilt from the text box on every save, so removed lines do not
				// survive.
				tcpsObj.AcceptedIPs.Clear();
				foreach ( string acceptedIpAdd in rchAcceptIP.Lines )
				{
					if( acceptedIpAdd.Trim().Length > 0 )
					{
						// Only non-blank trimmed lines are kept, so blank lines between entries
						// leave no empty items.
						tcpsObj.AcceptedIPs.Add( acceptedIpAdd.Trim() );
					}
				}
				// Only the object of the checked mode is assigned back. The other object is
				// dropped when the dialog closes.
				mEthernetCtrl.EthernetObject = tcpsObj;
			}
			else if( rdbTcpClient.Checked )
			{				
				PtcvTcpClient tcpcObj = mTcpClientObject;                
				// This joins the IP and port into the "ip:port" form that copyTcpcDataToClientGui
				// splits.
				tcpcObj.Port = txtTcpcSvrIp.Text.Trim() + ":" + txtPortNumber.Text.Trim();                                
				// RT timeout, retry interval and retry times are stored as the trimmed text, not
				// as the parsed numbers.
				tcpcObj.RTTimeout = txtRTTimeout.Text.Trim();
				tcpcObj.RetryInterval = txtRetryInterval.Text.Trim();
				tcpcObj.RetryTimes = txtRetryTimes.Text.Trim();
				mEthernetCtrl.EthernetObject = tcpcObj;				
			}
		}
		#endregion		

		#region Disposed Constructor
		/// <summary>
		/// components is disposed only when disposing is true, then the base Form releases its
		/// controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Creates and lays out every control and wires the Click handlers of both radio buttons
		/// and both buttons. rdbTcpServer starts checked here. The constructor's enableCtrlsByType
		/// call then sets the real mode.
		/// </summary>
		private void InitializeComponent()
		{
            this.pnlEthernet = new System.Windows.Forms.Panel();
            this.myGroupBox1 = new MyGroupBox();
            this.myGroupBox3 = new MyGroupBox();
            this.lblRetryTimes = new System.Windows.Forms.Label();
            this.txtRetryTimes = new System.Windows.Forms.TextBox();
            this.lblRTTimeout = new System.Windows.Forms.Label();
            this.txtRTTimeout = new System.Windows.Forms.TextBox();
            this.rchAcceptIP = new System.Windows.Forms.RichTextBox();
            this.lblRetryInterval = new System.Windows.Forms.Label();
            this.lblBroadcast = new System.Windows.Forms.Label();
            this.txtRetryInterval = new System.Windows.Forms.TextBox();
            this.cboTcpsBroadcast = new System.Windows.Forms.ComboBox();
            this.lblAcceptedIP = new System.Windows.Forms.Label();
            this.lblMaxConn = new System.Windows.Forms.Label();
            this.txtMaxConn = new System.Windows.Forms.TextBox();
            this.txtPortNumber = new System.Windows.Forms.TextBox();
            this.myGroupBox2 = new MyGroupBox();
            this.rdbTcpServer = new System.Windows.Forms.RadioButton();
            this.rdbTcpClient = new System.Windows.Forms.RadioButton();
            this.lblPort = new System.Windows.Forms.Label();
            this.lblIpAddress = new System.Windows.Forms.Label();
            this.txtTcpcSvrIp = new System.Windows.Forms.TextBox();
            this.pnlButton = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlEthernet.SuspendLayout();
            this.myGroupBox1.SuspendLayout();
            this.myGroupBox3.SuspendLayout();
            this.myGroupBox2.SuspendLayout();
            this.pnlButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlEthernet
            // 
            this.pnlEthernet.BackColor = System.Drawing.Color.Gainsboro;
            this.pnlEthernet.Controls.Add(this.myGroupBox1);
            this.pnlEthernet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlEthernet.Location = new System.Drawing.Point(0, 0);
            this.pnlEthernet.Name = "pnlEthernet";
            this.pnlEthernet.Size = new System.Drawing.Size(319, 466);
            this.pnlEthernet.TabIndex = 1;
            // 
            // myGroupBox1
            // 
            this.myGroupBox1.BackgroundColor = System.Drawing.Color.Gainsboro;
            this.myGroupBox1.BackgroundGradientColor = System.Drawing.Color.Transparent;
            this.myGroupBox1.BackgroundGradientMode = MyGroupBox.GroupBoxGradientMode.None;
            this.myGroupBox1.BorderColor = System.Drawing.Color.DarkGray;
            this.myGroupBox1.BorderThickness = 1F;
            this.myGroupBox1.Controls.Add(this.myGroupBox3);
            this.myGroupBox1.Controls.Add(this.txtPortNumber);
            this.myGroupBox1.Controls.Add(this.myGroupBox2);
            this.myGroupBox1.Controls.Add(this.lblPort);
            this.myGroupBox1.Controls.Add(this.lblIpAddress);
            this.myGroupBox1.Controls.Add(this.txtTcpcSvrIp);
            this.myGroupBox1.CustomGroupBoxColor = System.Drawing.Color.White;
            this.myGroupBox1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.myGroupBox1.GroupImage = null;
            this.myGroupBox1.GroupTitle = "TCP/IP Settings:";
            this.myGroupBox1.Location = new System.Drawing.Point(12, 6);
            this.myGroupBox1.Name = "myGroupBox1";
            this.myGroupBox1.Padding = new System.Windows.Forms.Padding(20);
            this.myGroupBox1.PaintGroupBox = false;
            this.myGroupBox1.PaintTileBorder = false;
            this.myGroupBox1.RoundCorners = 3;
            this.myGroupBox1.ShadowColor = System.Drawing.Color.DarkGray;
            this.myGroupBox1.ShadowControl = false;
            this.myGroupBox1.ShadowThickness = 3;
            this.myGroupBox1.Size = new System.Drawing.Size(294, 419);
            this.myGroupBox1.TabIndex = 1;
            // 
            // myGroupBox3
            // 
            this.myGroupBox3.BackgroundColor = System.Drawing.Color.Gainsboro;
            this.myGroupBox3.BackgroundGradientColor = System.Drawing.Color.Transparent;
            this.myGroupBox3.BackgroundGradientMode = MyGroupBox.GroupBoxGradientMode.None;
            this.myGroupBox3.BorderColor = System.Drawing.Color.DarkGray;
            this.myGroupBox3.BorderThickness = 1F;
            this.myGroupBox3.Controls.Add(this.lblRetryTimes);
            this.myGroupBox3.Controls.Add(this.txtRetryTimes);
            this.myGroupBox3.Controls.Add(this.lblRTTimeout);
            this.myGroupBox3.Controls.Add(this.txtRTTimeout);
            this.myGroupBox3.Controls.Add(this.rchAcceptIP);
            this.myGroupBox3.Controls.Add(this.lblRetryInterval);
            this.myGroupBox3.Controls.Add(this.lblBroadcast);
            this.myGroupBox3.Controls.Add(this.txtRetryInterval);
            this.myGroupBox3.Controls.Add(this.cboTcpsBroadcast);
            this.myGroupBox3.Controls.Add(this.lblAcceptedIP);
            this.myGroupBox3.Controls.Add(this.lblMaxConn);
            this.myGroupBox3.Controls.Add(this.txtMaxConn);
            this.myGroupBox3.CustomGroupBoxColor = System.Drawing.Color.White;
            this.myGroupBox3.GroupImage = null;
            this.myGroupBox3.GroupTitle = "Extra Settings:";
            this.myGroupBox3.Location = new System.Drawing.Point(9, 131);
            this.myGroupBox3.Name = "myGroupBox3";
            this.myGroupBox3.Padding = new System.Windows.Forms.Padding(20);
            this.myGroupBox3.PaintGroupBox = false;
            this.myGroupBox3.PaintTileBorder = false;
            this.myGroupBox3.RoundCorners = 3;
            this.myGroupBox3.ShadowColor = System.Drawing.Color.DarkGray;
            this.myGroupBox3.ShadowControl = false;
            this.myGroupBox3.ShadowThickness = 3;
            this.myGroupBox3.Size = new System.Drawing.Size(275, 278);
            this.myGroupBox3.TabIndex = 1;
            // 
            // lblRetryTimes
            // 
            this.lblRetryTimes.AutoSize = true;
            this.lblRetryTimes.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRetryTimes.ForeColor = System.Drawing.Color.Black;
            this.lblRetryTimes.Location = new System.Drawing.Point(14, 85);
            this.lblRetryTimes.Name = "lblRetryTimes";
            this.lblRetryTimes.Size = new System.Drawing.Size(103, 15);
            this.lblRetryTimes.TabIndex = 32;
            this.lblRetryTimes.Text = "Reconnect times:";
            // 
            // txtRetryTimes
            // 
            this.txtRetryTimes.AcceptsReturn = true;
            this.txtRetryTimes.Location = new System.Drawing.Point(144, 84);
            this.txtRetryTimes.Margin = new System.Windows.Forms.Padding(0);
            this.txtRetryTimes.Name = "txtRetryTimes";
            this.txtRetryTimes.Size = new System.Drawing.Size(111, 21);
            this.txtRetryTimes.TabIndex = 33;
            // 
            // lblRTTimeout
            // 
            this.lblRTTimeout.AutoSize = true;
            this.lblRTTimeout.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRTTimeout.ForeColor = System.Drawing.Color.Black;
            this.lblRTTimeout.Location = new System.Drawing.Point(14, 29);
            this.lblRTTimeout.Name = "lblRTTimeout";
            this.lblRTTimeout.Size = new System.Drawing.Size(99, 15);
            this.lblRTTimeout.TabIndex = 19;
            this.lblRTTimeout.Text = "RT timeout (ms):";
            // 
            // txtRTTimeout
            // 
            this.txtRTTimeout.AcceptsReturn = true;
            this.txtRTTimeout.Location = new System.Drawing.Point(144, 28);
            this.txtRTTimeout.Margin = new System.Windows.Forms.Padding(0);
            this.txtRTTimeout.Name = "txtRTTimeout";
            this.txtRTTimeout.Size = new System.Drawing.Size(111, 21);
            this.txtRTTimeout.TabIndex = 20;
            // 
            // rchAcceptIP
            // 
            this.rchAcceptIP.AcceptsTab = true;
            this.rchAcceptIP.Location = new System.Drawing.Point(144, 181);
            this.rchAcceptIP.Name = "rchAcceptIP";
            this.rchAcceptIP.Size = new System.Drawing.Size(111, 86);
            this.rchAcceptIP.TabIndex = 29;
            this.rchAcceptIP.Text = "";
            // 
            // lblRetryInterval
            // 
            this.lblRetryInterval.AutoSize = true;
            this.lblRetryInterval.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRetryInterval.ForeColor = System.Drawing.Color.Black;
            this.lblRetryInterval.Location = new System.Drawing.Point(14, 57);
            this.lblRetryInterval.Name = "lblRetryInterval";
            this.lblRetryInterval.Size = new System.Drawing.Size(128, 15);
            this.lblRetryInterval.TabIndex = 21;
            this.lblRetryInterval.Text = "Reconnect period (s) :";
            // 
            // lblBroadcast
            // 
            this.lblBroadcast.AutoSize = true;
            this.lblBroadcast.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBroadcast.ForeColor = System.Drawing.Color.Black;
            this.lblBroadcast.Location = new System.Drawing.Point(14, 146);
            this.lblBroadcast.Name = "lblBroadcast";
            this.lblBroadcast.Size = new System.Drawing.Size(66, 15);
            this.lblBroadcast.TabIndex = 28;
            this.lblBroadcast.Text = "Broadcast:";
            // 
            // txtRetryInterval
            // 
            this.txtRetryInterval.AcceptsReturn = true;
            this.txtRetryInterval.Location = new System.Drawing.Point(144, 56);
            this.txtRetryInterval.Margin = new System.Windows.Forms.Padding(0);
            this.txtRetryInterval.Name = "txtRetryInterval";
            this.txtRetryInterval.Size = new System.Drawing.Size(111, 21);
            this.txtRetryInterval.TabIndex = 22;
            // 
            // cboTcpsBroadcast
            // 
            this.cboTcpsBroadcast.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTcpsBroadcast.FormattingEnabled = true;
            this.cboTcpsBroadcast.Items.AddRange(new object[] {
            "YES",
            "NO"});
            this.cboTcpsBroadcast.Location = new System.Drawing.Point(144, 146);
            this.cboTcpsBroadcast.Margin = new System.Windows.Forms.Padding(0);
            this.cboTcpsBroadcast.Name = "cboTcpsBroadcast";
            this.cboTcpsBroadcast.Size = new System.Drawing.Size(111, 23);
            this.cboTcpsBroadcast.TabIndex = 27;
            // 
            // lblAcceptedIP
            // 
            this.lblAcceptedIP.AutoSize = true;
            this.lblAcceptedIP.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAcceptedIP.ForeColor = System.Drawing.Color.Black;
            this.lblAcceptedIP.Location = new System.Drawing.Point(14, 181);
            this.lblAcceptedIP.Name = "lblAcceptedIP";
            this.lblAcceptedIP.Size = new System.Drawing.Size(81, 15);
            this.lblAcceptedIP.TabIndex = 23;
            this.lblAcceptedIP.Text = "Accepted IPs:";
            // 
            // lblMaxConn
            // 
            this.lblMaxConn.AutoSize = true;
            this.lblMaxConn.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMaxConn.ForeColor = System.Drawing.Color.Black;
            this.lblMaxConn.Location = new System.Drawing.Point(14, 114);
            this.lblMaxConn.Name = "lblMaxConn";
            this.lblMaxConn.Size = new System.Drawing.Size(101, 15);
            this.lblMaxConn.TabIndex = 25;
            this.lblMaxConn.Text = "Max connections:";
            // 
            // txtMaxConn
            // 
            this.txtMaxConn.AcceptsReturn = true;
            this.txtMaxConn.Location = new System.Drawing.Point(144, 113);
            this.txtMaxConn.Margin = new System.Windows.Forms.Padding(0);
            this.txtMaxConn.Name = "txtMaxConn";
            this.txtMaxConn.Size = new System.Drawing.Size(111, 21);
            this.txtMaxConn.TabIndex = 24;
            // 
            // txtPortNumber
            // 
            this.txtPortNumber.AcceptsReturn = true;
            this.txtPortNumber.Location = new System.Drawing.Point(153, 106);
            this.txtPortNumber.Margin = new System.Windows.Forms.Padding(0);
            this.txtPortNumber.Name = "txtPortNumber";
            this.txtPortNumber.Size = new System.Drawing.Size(111, 21);
            this.txtPortNumber.TabIndex = 18;
            // 
            // myGroupBox2
            // 
            this.myGroupBox2.BackgroundColor = System.Drawing.Color.Gainsboro;
            this.myGroupBox2.BackgroundGradientColor = System.Drawing.Color.Transparent;
            this.myGroupBox2.BackgroundGradientMode = MyGroupBox.GroupBoxGradientMode.None;
            this.myGroupBox2.BorderColor = System.Drawing.Color.DarkGray;
            this.myGroupBox2.BorderThickness = 1F;
            this.myGroupBox2.Controls.Add(this.rdbTcpServer);
            this.myGroupBox2.Controls.Add(this.rdbTcpClient);
            this.myGroupBox2.CustomGroupBoxColor = System.Drawing.Color.White;
            this.myGroupBox2.GroupImage = null;
            this.myGroupBox2.GroupTitle = "TCP/IP Mode:";
            this.myGroupBox2.Location = new System.Drawing.Point(9, 19);
            this.myGroupBox2.Name = "myGroupBox2";
            this.myGroupBox2.Padding = new System.Windows.Forms.Padding(20);
            this.myGroupBox2.PaintGroupBox = false;
            this.myGroupBox2.PaintTileBorder = false;
            this.myGroupBox2.RoundCorners = 3;
            this.myGroupBox2.ShadowColor = System.Drawing.Color.DarkGray;
            this.myGroupBox2.ShadowControl = false;
            this.myGroupBox2.ShadowThickness = 3;
            this.myGroupBox2.Size = new System.Drawing.Size(275, 47);
            this.myGroupBox2.TabIndex = 0;
            // 
            // rdbTcpServer
            // 
            this.rdbTcpServer.AutoSize = true;
            this.rdbTcpServer.BackColor = System.Drawing.Color.Transparent;
            this.rdbTcpServer.Checked = true;
            this.rdbTcpServer.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdbTcpServer.Location = new System.Drawing.Point(13, 19);
            this.rdbTcpServer.Name = "rdbTcpServer";
            this.rdbTcpServer.Size = new System.Drawing.Size(87, 19);
            this.rdbTcpServer.TabIndex = 7;
            this.rdbTcpServer.TabStop = true;
            this.rdbTcpServer.Text = "TCP Server";
            this.rdbTcpServer.UseVisualStyleBackColor = false;
            this.rdbTcpServer.Click += new System.EventHandler(this.rdbTcpServer_Click);
            // 
            // rdbTcpClient
            // 
            this.rdbTcpClient.AutoSize = true;
            this.rdbTcpClient.BackColor = System.Drawing.Color.Transparent;
            this.rdbTcpClient.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdbTcpClient.Location = new System.Drawing.Point(119, 19);
            this.rdbTcpClient.Name = "rdbTcpClient";
            this.rdbTcpClient.Size = new System.Drawing.Size(84, 19);
            this.rdbTcpClient.TabIndex = 8;
            this.rdbTcpClient.Text = "TCP Client";
            this.rdbTcpClient.UseVisualStyleBackColor = false;
            this.rdbTcpClient.Click += new System.EventHandler(this.rdbTcpClient_Click);
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPort.ForeColor = System.Drawing.Color.Black;
            this.lblPort.Location = new System.Drawing.Point(19, 107);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(118, 15);
            this.lblPort.TabIndex = 17;
            this.lblPort.Text = "TCP/IP port number:";
            // 
            // lblIpAddress
            // 
            this.lblIpAddress.AutoSize = true;
            this.lblIpAddress.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIpAddress.ForeColor = System.Drawing.Color.Black;
            this.lblIpAddress.Location = new System.Drawing.Point(19, 78);
            this.lblIpAddress.Name = "lblIpAddress";
            this.lblIpAddress.Size = new System.Drawing.Size(70, 15);
            this.lblIpAddress.TabIndex = 11;
            this.lblIpAddress.Text = "IP address:";
            // 
            // txtTcpcSvrIp
            // 
            this.txtTcpcSvrIp.AcceptsReturn = true;
            this.txtTcpcSvrIp.Location = new System.Drawing.Point(153, 77);
            this.txtTcpcSvrIp.Margin = new System.Windows.Forms.Padding(0);
            this.txtTcpcSvrIp.Name = "txtTcpcSvrIp";
            this.txtTcpcSvrIp.Size = new System.Drawing.Size(111, 21);
            this.txtTcpcSvrIp.TabIndex = 16;
            // 
            // pnlButton
            // 
            this.pnlButton.BackColor = System.Drawing.Color.Gainsboro;
            this.pnlButton.Controls.Add(this.btnOK);
            this.pnlButton.Controls.Add(this.btnCancel);
            this.pnlButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButton.Location = new System.Drawing.Point(0, 432);
            this.pnlButton.Name = "pnlButton";
            this.pnlButton.Size = new System.Drawing.Size(319, 34);
            this.pnlButton.TabIndex = 7;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(181, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(60, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(247, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FrmConfigEthernet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(319, 466);
            this.Controls.Add(this.pnlButton);
            this.Controls.Add(this.pnlEthernet);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmConfigEthernet";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configuring a TCP/IP Port";
            this.pnlEthernet.ResumeLayout(false);
            this.myGroupBox1.ResumeLayout(false);
            this.myGroupBox1.PerformLayout();
            this.myGroupBox3.ResumeLayout(false);
            this.myGroupBox3.PerformLayout();
            this.myGroupBox2.ResumeLayout(false);
            this.myGroupBox2.PerformLayout();
            this.pnlButton.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		
	}
}
