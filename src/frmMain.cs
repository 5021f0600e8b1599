/*
 * Locks the keyboard behind a password, from a small window that can hide in the system tray.
 * Locking installs a system-wide low-level keyboard hook, and the hook's callback swallows key
 * messages while bKeyboardIsLocked is set. At the same time the form swaps panMain for
 * panInsertPassword, so the way back is typing the password into txtPassword, whose focus events
 * drop and re-install the hook. The lock flag, the hook handle intLLKey and the two panels'
 * visibility are shared state that nearly every handler reads or changes, and callers must set
 * bKeyboardIsLocked before calling LockKeyboard. The password lives in sPassword and in Config.axi
 * beside the executable; LoadPassword reads it on load and SavePasswordToFile writes it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;

namespace AntiShaya
{
	/// <summary>
	/// AntiShaya is a keyboard locker utility.
	/// </summary>
	public class frmMain: System.Windows.Forms.Form
	{
		#region Windows Form Designer generated code
		/// <summary>
		/// Handle returned by the latest SetWindowsHookEx call; every unhook and CallNextHookEx
		/// uses it, and each re-hook overwrites it.
		/// </summary>
		private int intLLKey;
		
		// <summary>
		// Required designer variable.
		// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Per-key data that Windows hands to the hook callback by reference; the fields are
		/// declared in the order the native structure lays them out.
		/// </summary>
		public struct KBDLLHOOKSTRUCT
		{
			public int vkCode;
			public int scanCode;
			public int flags;
			public int time;
			public int dwExtraInfo;
		}
		/// <summary>
		/// Signature of the hook callback; the form keeps one instance of it in
		/// objLowLevelKeyboardProc.
		/// </summary>
		public delegate int LowLevelKeyboardProcDelegate(int nCode, int wParam, ref KBDLLHOOKSTRUCT lParam);
		private const int WH_KEYBOARD_LL = 13;
		private const int WM_KEYDOWN = 256;
		private const int WM_KEYUP = 257;
		private const int WM_SYSKEYDOWN = 260;
		private const int WM_SYSKEYUP = 261;
		private const int VK_HOME = 36;
		private frmAbout OBJfrmAbout;
		/// <summary>
		/// Current unlock password, compared case-sensitively; it stays "changeme" unless
		/// LoadPassword finds a config file or the user applies a new one.
		/// </summary>
		private string sPassword;
		/// <summary>
		/// True while keys should be swallowed; the hook callback does nothing special unless this
		/// is set, and LockKeyboard refuses to act unless it is already true.
		/// </summary>
		private bool bKeyboardIsLocked;
		/// <summary>
		/// Held in a field so the delegate passed to native code stays reachable for as long as the
		/// hook may call it; a temporary delegate could be garbage-collected while Windows still
		/// holds the callback.
		/// </summary>
		private LowLevelKeyboardProcDelegate objLowLevelKeyboardProc;
		private System.Windows.Forms.Panel _panMain;
		internal virtual System.Windows.Forms.Panel panMain
		{
			get
			{
				return this._panMain;
			}
			set
			{
				if (this._panMain != null)
				{
				}
				this._panMain = value;
				if (this._panMain != null)
				{
				}
			}
		}
		private System.Windows.Forms.Button _btnLockKeyboard;
		/// <summary>
		/// Assigning this property moves the Click handler from the old button to the new one, so
		/// the handler stays attached exactly once; the other properties with handlers follow the
		/// same pattern.
		/// </summary>
		internal virtual System.Windows.Forms.Button btnLockKeyboard
		{
			get
			{
				return this._btnLockKeyboard;
			}
			set
			{
				if (this._btnLockKeyboard != null)
				{
					this._btnLockKeyboard.Click -= new System.EventHandler(this.btnLockKeyboard_Click);
				}
				this._btnLockKeyboard = value;
				if (this._btnLockKeyboard != null)
				{
					this._btnLockKeyboard.Click += new System.EventHandler(this.btnLockKeyboard_Click);
				}
			}
		}
		private System.Windows.Forms.StatusBar _StatusBar;
		internal virtual System.Windows.Forms.StatusBar StatusBar
		{
			get
			{
				return this._StatusBar;
			}
			set
			{
				if (this._StatusBar != null)
				{
				}
				this._StatusBar = value;
				if (this._StatusBar != null)
				{
				}
			}
		}
		private System.Windows.Forms.StatusBarPanel _panMessages;
		internal virtual System.Windows.Forms.StatusBarPanel panMessages
		{
			get
			{
				return this._panMessages;
			}
			set
			{
				if (this._panMessages != null)
				{
				}
				this._panMessages = value;
				if (this._panMessages != null)
				{
				}
			}
		}
		private System.Windows.Forms.PictureBox _picBackground;
		internal virtual System.Windows.Forms.PictureBox picBackground
		{
			get
			{
				return this._picBackground;
			}
			set
			{
				if (this._picBackground != null)
				{
				}
				this._picBackground = value;
				if (this._picBackground != null)
				{
				}
			}
		}
		private System.Windows.Forms.NotifyIcon _NotifyIcon;
		internal virtual System.Windows.Forms.NotifyIcon NotifyIcon
		{
			get
			{
				return this._NotifyIcon;
			}
			set
			{
				if (this._NotifyIcon != null)
				{
					this._NotifyIcon.Click -= new System.EventHandler(this.NotifyIcon_Click);
				}
				this._NotifyIcon = value;
				if (this._NotifyIcon != null)
				{
					this._NotifyIcon.Click += new System.EventHandler(this.NotifyIcon_Click);
				}
			}
		}
		private System.Windows.Forms.ContextMenu _mnuTray;
		internal virtual System.Windows.Forms.ContextMenu mnuTray
		{
			get
			{
				return this._mnuTray;
			}
			set
			{
				if (this._mnuTray != null)
				{
				}
				this._mnuTray = value;
				if (this._mnuTray != null)
				{
				}
			}
		}
		private System.Windows.Forms.MenuItem _mnuRestore;
		internal virtual System.Windows.Forms.MenuItem mnuRestore
		{
			get
			{
				return this._mnuRestore;
			}
			set
			{
				if (this._mnuRestore != null)
				{
					this._mnuRestore.Click -= new System.EventHandler(this.mnuRestore_Click);
				}
				this._mnuRestore = value;
				if (this._mnuRestore != null)
				{
					this._mnuRestore.Click += new System.EventHandler(this.mnuRestore_Click);
				}
			}
		}
		private System.Windows.Forms.Label _lblT1;
		internal virtual System.Windows.Forms.Label lblT1
		{
			get
			{
				return this._lblT1;
			}
			set
			{
				if (this._lblT1 != null)
				{
				}
				this._lblT1 = value;
				if (this._lblT1 != null)
				{
				}
			}
		}
		private System.Windows.Forms.TextBox _txtPass;
		internal virtual System.Windows.Forms.TextBox txtPass
		{
			get
			{
				return this._txtPass;
			}
			set
			{
				if (this._txtPass != null)
				{
					this._txtPass.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.txtPass_KeyDown);
				}
				this._txtPass = value;
				if (this._txtPass != null)
				{
					this._txtPass.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPass_KeyDown);
				}
			}
		}
		private System.Windows.Forms.Panel _panInsertPassword;
		internal virtual System.Windows.Forms.Panel panInsertPassword
		{
			get
			{
				return this._panInsertPassword;
			}
			set
			{
				if (this._panInsertPassword != null)
				{
				}
				this._panInsertPassword = value;
				if (this._panInsertPassword != null)
				{
				}
			}
		}
		private System.Windows.Forms.Label _lblT2;
		internal virtual System.Windows.Forms.Label lblT2
		{
			get
			{
				return this._lblT2;
			}
			set
			{
				if (this._lblT2 != null)
				{
				}
				this._lblT2 = value;
				if (this._lblT2 != null)
				{
				}
			}
		}
		private System.Windows.Forms.TextBox _txtPassword;
		internal virtual System.Windows.Forms.TextBox txtPassword
		{
			get
			{
				return this._txtPassword;
			}
			set
			{
				if (this._txtPassword != null)
				{
					this._txtPassword.GotFocus -= new System.EventHandler(this.txtPassword_GotFocus);
					this._txtPassword.LostFocus -= new System.EventHandler(this.txtPassword_LostFocus);
					this._txtPassword.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.txtPassword_KeyDown);
				}
				this._txtPassword = value;
				if (this._txtPassword != null)
				{
					this._txtPassword.GotFocus += new System.EventHandler(this.txtPassword_GotFocus);
					this._txtPassword.LostFocus += new System.EventHandler(this.txtPassword_LostFocus);
					this._txtPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPassword_KeyDown);
				}
			}
		}
		private System.Windows.Forms.PictureBox _picCat;
		internal virtual System.Windows.Forms.PictureBox picCat
		{
			get
			{
				return this._picCat;
			}
			set
			{
				if (this._picCat != null)
				{
				}
				this._picCat = value;
				if (this._picCat != null)
				{
				}
			}
		}
		private System.Windows.Forms.Label _lblT3;
		internal virtual System.Windows.Forms.Label lblT3
		{
			get
			{
				return this._lblT3;
			}
			set
			{
				if (this._lblT3 != null)
				{
				}
				this._lblT3 = value;
				if (this._lblT3 != null)
				{
				}
			}
		}
		private System.Windows.Forms.Button _btnApplyPassword;
		internal virtual System.Windows.Forms.Button btnApplyPassword
		{
			get
			{
				return this._btnApplyPassword;
			}
			set
			{
				if (this._btnApplyPassword != null)
				{
					this._btnApplyPassword.Click -= new System.EventHandler(this.btnApplyPassword_Click);
				}
				this._btnApplyPassword = value;
				if (this._btnApplyPassword != null)
				{
					this._btnApplyPassword.Click += new System.EventHandler(this.btnApplyPassword_Click);
				}
			}
		}
		private System.Windows.Forms.ToolTip _ToolTip;
		internal virtual System.Windows.Forms.ToolTip ToolTip
		{
			get
			{
				return this._ToolTip;
			}
			set
			{
				if (this._ToolTip != null)
				{
				}
				this._ToolTip = value;
				if (this._ToolTip != null)
				{
				}
			}
		}
		private System.Windows.Forms.PictureBox _picCatSmallLogo;
		internal virtual System.Windows.Forms.PictureBox picCatSmallLogo
		{
			get
			{
				return this._picCatSmallLogo;
			}
			set
			{
				if (this._picCatSmallLogo != null)
				{
					this._picCatSmallLogo.Click -= new System.EventHandler(this.picCatSmallLogo_Click);
				}
				this._picCatSmallLogo = value;
				if (this._picCatSmallLogo != null)
				{
					this._picCatSmallLogo.Click += new System.EventHandler(this.picCatSmallLogo_Click);
				}
			}
		}
		private System.Windows.Forms.MenuItem _mnuUnlock;
		internal virtual System.Windows.Forms.MenuItem mnuUnlock
		{
			get
			{
				return this._mnuUnlock;
			}
			set
			{
				if (this._mnuUnlock != null)
				{
					this._mnuUnlock.Click -= new System.EventHandler(this.mnuUnlock_Click);
				}
				this._mnuUnlock = value;
				if (this._mnuUnlock != null)
				{
					this._mnuUnlock.Click += new System.EventHandler(this.mnuUnlock_Click);
				}
			}
		}
		private System.Windows.Forms.MenuItem _mnuExit;
		internal virtual System.Windows.Forms.MenuItem mnuExit
		{
			get
			{
				return this._mnuExit;
			}
			set
			{
				if (this._mnuExit != null)
				{
					this._mnuExit.Click -= new System.EventHandler(this.mnuExit_Click);
				}
				this._mnuExit = value;
				if (this._mnuExit != null)
				{
					this._mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
				}
			}
		}
		private System.Windows.Forms.MenuItem _MenuItem3;
		internal virtual System.Windows.Forms.MenuItem MenuItem3
		{
			get
			{
				return this._MenuItem3;
			}
			set
			{
				if (this._MenuItem3 != null)
				{
				}
				this._MenuItem3 = value;
				if (this._MenuItem3 != null)
				{
				}
			}
		}
		private System.Windows.Forms.MenuItem _mnuLock;
		internal virtual System.Windows.Forms.MenuItem mnuLock
		{
			get
			{
				return this._mnuLock;
			}
			set
			{
				if (this._mnuLock != null)
				{
					this._mnuLock.Click -= new System.EventHandler(this.mnuLock_Click);
				}
				this._mnuLock = value;
				if (this._mnuLock != null)
				{
					this._mnuLock.Click += new System.EventHandler(this.mnuLock_Click);
				}
			}
		}
		private System.Windows.Forms.MenuItem _MenuItem2;
		internal virtual System.Windows.Forms.MenuItem MenuItem2
		{
			get
			{
				return this._MenuItem2;
			}
			set
			{
				if (this._MenuItem2 != null)
				{
				}
				this._MenuItem2 = value;
				if (this._MenuItem2 != null)
				{
				}
			}
		}
		[System.Runtime.InteropServices.DllImport("user32", EntryPoint = "SetWindowsHookExA", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
		public static extern int SetWindowsHookEx(int idHook, LowLevelKeyboardProcDelegate lpfn, int hMod, int dwThreadId);
		[System.Runtime.InteropServices.DllImport("user32", EntryPoint="UnhookWindowsHookEx", ExactSpelling = true, CharSet=System.Runtime.InteropServices.CharSet.Ansi, SetLastError=true)]
		public static extern int UnhookWindowsHookEx(int hHook);
		[System.Runtime.InteropServices.DllImport("user32", EntryPoint="CallNextHookEx", ExactSpelling = true, CharSet=System.Runtime.InteropServices.CharSet.Ansi, SetLastError=true)]
		public static extern int CallNextHookEx(int hHook, int nCode, int wParam, ref KBDLLHOOKSTRUCT lParam);
		#endregion
		
		// <summary>
		// The main entry point for the application.
		// </summary>
		[System.STAThread]
		public static void Main()
		{
			System.Windows.Forms.Application.Run(new frmMain());
		}

		/// <summary>
		/// Event wiring and the delegate are set up before InitializeComponent, because its
		/// assignments through the properties attach the control handlers.
		/// </summary>
		public frmMain()
		{
			base.Closing += new System.ComponentModel.CancelEventHandler(frmMain_Closing);
			base.Resize += new System.EventHandler(frmMain_Resize);
			base.Load += new System.EventHandler(frmMain_Load);
			sPassword = "changeme";
			bKeyboardIsLocked = false;
			objLowLevelKeyboardProc = new LowLevelKeyboardProcDelegate(LowLevelKeyboardProc);
			InitializeComponent();
		}

		#region " Windows Form Designer generated code "

		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmMain));
			this.btnLockKeyboard = new System.Windows.Forms.Button();
			this.StatusBar = new System.Windows.Forms.StatusBar();
			this.panMessages = new System.Windows.Forms.StatusBarPanel();
			this.picBackground = new System.Windows.Forms.PictureBox();
			this.NotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.mnuTray = new System.Windows.Forms.ContextMenu();
			this.mnuRestore = new System.Windows.Forms.MenuItem();
			this.MenuItem2 = new System.Windows.Forms.MenuItem();
			this.mnuLock = new System.Windows.Forms.MenuItem();
			this.mnuUnlock = new System.Windows.Forms.MenuItem();
			this.MenuItem3 = new System.Windows.Forms.MenuItem();
			this.mnuExit = new System.Windows.Forms.MenuItem();
			this.lblT1 = new System.Windows.Forms.Label();
			this.txtPass = new System.Windows.Forms.TextBox();
			this.panInsertPassword = new System.Windows.Forms.Panel();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.lblT2 = new System.Windows.Forms.Label();
			this.lblT3 = new System.Windows.Forms.Label();
			this.picCat = new System.Windows.Forms.PictureBox();
			this.panMain = new System.Windows.Forms.Panel();
			this.picCatSmallLogo = new System.Windows.Forms.PictureBox();
			this.btnApplyPassword = new System.Windows.Forms.Button();
			this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.panMessages)).BeginInit();
			this.panInsertPassword.SuspendLayout();
			this.panMain.SuspendLayout();
			this.SuspendLayout();
			//
			//btnLockKeyboard
			//
			this.btnLockKeyboard.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(237)), ((System.Byte)(196)), ((System.Byte)(251)));
			this.btnLockKeyboard.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnLockKeyboard.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(177)));
			this.btnLockKeyboard.Location = new System.Drawing.Point(67, 60);
			this.btnLockKeyboard.Name = "btnLockKeyboard";
			this.btnLockKeyboard.Size = new System.Drawing.Size(64, 30);
			this.btnLockKeyboard.TabIndex = 0;
			this.btnLockKeyboard.Text = "Lock";
			//
			//StatusBar
			//
			this.StatusBar.Location = new System.Drawing.Point(0, 199);
			this.StatusBar.Name = "StatusBar";
			this.StatusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {this.panMessages});
			this.StatusBar.ShowPanels = true;
			this.StatusBar.Size = new System.Drawing.Size(202, 24);
			this.StatusBar.SizingGrip = false;
			this.StatusBar.TabIndex = 1;
			//
			//panMessages
			//
			this.panMessages.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.panMessages.Width = 202;
			//
			//picBackground
			//
			this.picBackground.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picBackground.BackgroundImage")));
			this.picBackground.Location = new System.Drawing.Point(24, 0);
			this.picBackground.Name = "picBackground";
			this.picBackground.Size = new System.Drawing.Size(152, 136);
			this.picBackground.TabIndex = 2;
			this.picBackground.TabStop = false;
			//
			//NotifyIcon
			//
			this.NotifyIcon.ContextMenu = this.mnuTray;
			this.NotifyIcon.Text = "Anti-Shaya";
			this.NotifyIcon.Visible = true;
			//
			//mnuTray
			//
			this.mnuTray.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.mnuRestore, this.MenuItem2, this.mnuLock, this.mnuUnlock, this.MenuItem3, this.mnuExit});
			//
			//mnuRestore
			//
			this.mnuRestore.Index = 0;
			this.mnuRestore.Text = "Restore";
			//
			//MenuItem2
			//
			this.MenuItem2.Index = 1;
			this.MenuItem2.Text = "-";
			//
			//mnuLock
			//
			this.mnuLock.Index = 2;
			this.mnuLock.Text = "Lock Keyboard";
			//
			//mnuUnlock
			//
			this.mnuUnlock.Enabled = false;
			this.mnuUnlock.Index = 3;
			this.mnuUnlock.Text = "Unlock Keyboard";
			//
			//MenuItem3
			//
			this.MenuItem3.Index = 4;
			this.MenuItem3.Text = "-";
			//
			//mnuExit
			//
			this.mnuExit.Index = 5;
			this.mnuExit.Text = "Exit";
			//
			//lblT1
			//
			this.lblT1.BackColor = System.Drawing.Color.Transparent;
			this.lblT1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(177)));
			this.lblT1.ForeColor = System.Drawing.Color.Black;
			this.lblT1.Location = new System.Drawing.Point(8, 152);
			this.lblT1.Name = "lblT1";
			this.lblT1.Size = new System.Drawing.Size(144, 16);
			this.lblT1.TabIndex = 3;
			this.lblT1.Text = "Password";
			this.lblT1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			//txtPass
			//
			this.txtPass.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtPass.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(177)));
			this.txtPass.ForeColor = System.Drawing.Color.Red;
			this.txtPass.Location = new System.Drawing.Point(8, 168);
			this.txtPass.MaxLength = 8;
			this.txtPass.Name = "txtPass";
			this.txtPass.Size = new System.Drawing.Size(144, 15);
			this.txtPass.TabIndex = 5;
			this.txtPass.Text = "changeme";
			this.txtPass.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			//
			//panInsertPassword
			//
			this.panInsertPassword.Controls.Add(this.txtPassword);
			this.panInsertPassword.Controls.Add(this.lblT2);
			this.panInsertPassword.Controls.Add(this.lblT3);
			this.panInsertPassword.Controls.Add(this.picCat);
			this.panInsertPassword.Location = new System.Drawing.Point(0, 0);
			this.panInsertPassword.Name = "panInsertPassword";
			this.panInsertPassword.Size = new System.Drawing.Size(208, 200);
			this.panInsertPassword.TabIndex = 6;
			this.panInsertPassword.Visible = false;
			//
			//txtPassword
			//
			this.txtPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(177)));
			this.txtPassword.Location = new System.Drawing.Point(20, 40);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(152, 26);
			this.txtPassword.TabIndex = 1;
			this.txtPassword.Text = "";
			//
			//lblT2
			//
			this.lblT2.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(177)));
			this.lblT2.ForeColor = System.Drawing.Color.Gray;
			this.lblT2.Location = new System.Drawing.Point(3, 8);
			this.lblT2.Name = "lblT2";
			this.lblT2.Size = new System.Drawing.Size(184, 23);
			this.lblT2.TabIndex = 0;
			this.lblT2.Text = "Enter Password";
			this.lblT2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			//lblT3
			//
			this.lblT3.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(177)));
			this.lblT3.ForeColor = System.Drawing.Color.Red;
			this.lblT3.Location = new System.Drawing.Point(2, 2);
			this.lblT3.Name = "lblT3";
			this.lblT3.Size = new System.Drawing.Size(184, 23);
			this.lblT3.TabIndex = 0;
			this.lblT3.Text = "Enter Password";
			this.lblT3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			//picCat
			//
			this.picCat.Image = ((System.Drawing.Image)(resources.GetObject("picCat.Image")));
			this.picCat.Location = new System.Drawing.Point(0, 0);
			this.picCat.Name = "picCat";
			this.picCat.Size = new System.Drawing.Size(208, 200);
			this.picCat.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picCat.TabIndex = 2;
			this.picCat.TabStop = false;
			//
			//panMain
			//
			this.panMain.ContextMenu = this.mnuTray;
			this.panMain.Controls.Add(this.picCatSmallLogo);
			this.panMain.Controls.Add(this.btnApplyPassword);
			this.panMain.Controls.Add(this.txtPass);
			this.panMain.Controls.Add(this.lblT1);
			this.panMain.Controls.Add(this.btnLockKeyboard);
			this.panMain.Controls.Add(this.picBackground);
			this.panMain.Location = new System.Drawing.Point(0, 0);
			this.panMain.Name = "panMain";
			this.panMain.Size = new System.Drawing.Size(208, 192);
			this.panMain.TabIndex = 7;
			//
			//picCatSmallLogo
			//
			this.picCatSmallLogo.Image = ((System.Drawing.Image)(resources.GetObject("picCatSmallLogo.Image")));
			this.picCatSmallLogo.Location = new System.Drawing.Point(8, 104);
			this.picCatSmallLogo.Name = "picCatSmallLogo";
			this.picCatSmallLogo.Size = new System.Drawing.Size(32, 32);
			this.picCatSmallLogo.TabIndex = 7;
			this.picCatSmallLogo.TabStop = false;
			//
			//btnApplyPassword
			//
			this.btnApplyPassword.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnApplyPassword.Image = ((System.Drawing.Image)(resources.GetObject("btnApplyPassword.Image")));
			this.btnApplyPassword.Location = new System.Drawing.Point(160, 152);
			this.btnApplyPassword.Name = "btnApplyPassword";
			this.btnApplyPassword.Size = new System.Drawing.Size(32, 31);
			this.btnApplyPassword.TabIndex = 6;
			this.ToolTip.SetToolTip(this.btnApplyPassword, "Set new password");
			//
			//frmMain
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(202, 223);
			this.Controls.Add(this.StatusBar);
			this.Controls.Add(this.panMain);
			this.Controls.Add(this.panInsertPassword);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "frmMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Anti-Shaya";
			this.TransparencyKey = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(192)), ((System.Byte)(255)));
			((System.ComponentModel.ISupportInitialize)(this.panMessages)).EndInit();
			this.panInsertPassword.ResumeLayout(false);
			this.panMain.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		/// <summary>
		/// Runs on every keyboard event system-wide while the hook is installed. When locked, each
		/// of the four key messages returns 1, which stops the key from reaching any application.
		/// The one exception is a message whose flags equal exactly 1 and whose vkCode is VK_HOME:
		/// it falls through, as does any other wParam value, to HotKeyPressed, which brings up the
		/// password panel. A negative nCode, or an unlocked state, passes straight on to the next
		/// hook.
		/// </summary>
		private int LowLevelKeyboardProc(int nCode, int wParam, ref KBDLLHOOKSTRUCT lParam)
		{
			if (nCode >= 0 & bKeyboardIsLocked)
			{
				bool bReturn = false;
				switch (wParam)
				{
					case WM_KEYDOWN:
					case WM_KEYUP:
					case WM_SYSKEYDOWN:
					case WM_SYSKEYUP:
						// Both conditions use the non-short-circuit &, so both sides are always
						// evaluated; only the exact pair flags 1 with VK_HOME escapes being
						// blocked.
						if (lParam.flags == 1 & lParam.vkCode == VK_HOME)
						{
							bReturn = false;
						}
						else
						{
							bReturn = true;
						}
						break;
				}
				if (bReturn)
				{
					return 1;
				}
				HotKeyPressed();
			}
			// Reached when not locked, when nCode is negative, or after HotKeyPressed; the event
			// is then handed on to the rest of the hook chain.
			return CallNextHookEx(intLLKey, nCode, wParam, ref lParam);
		}
		/// <summary>
		/// Shows the password panel, flips the tray menu to allow only unlocking, and replaces any
		/// existing hook with a fresh one. The hook is global because the thread id is 0, with the
		/// module handle taken from the first module of the running assembly. Nothing happens
		/// unless bKeyboardIsLocked was set first.
		/// </summary>
		public void LockKeyboard()
		{
			if (bKeyboardIsLocked)
			{
				panMain.Visible = false;
				panInsertPassword.Visible = true;
				mnuLock.Enabled = false;
				mnuUnlock.Enabled = true;
				// Removing the old handle before installing a new one keeps at most one hook from
				// this form active.
				UnhookWindowsHookEx(intLLKey);
				intLLKey = SetWindowsHookEx(WH_KEYBOARD_LL, objLowLevelKeyboardProc, (int) Marshal.GetHINSTANCE(Assembly.GetExecutingAssembly().GetModules()[0]), 0);
				panMessages.Text = Microsoft.VisualBasic.DateAndTime.Now.ToShortTimeString() + " Keyboard is Locked !";
			}
		}
		/// <summary>
		/// Drops the hook and clears the password box but leaves bKeyboardIsLocked unchanged;
		/// HotKeyPressed clears the flag right after calling this.
		/// </summary>
		public void UnlockKeyboard()
		{
			panMain.Visible = false;
			panInsertPassword.Visible = true;
			txtPassword.Text = "";
			UnhookWindowsHookEx(intLLKey);
		}
		/// <summary>
		/// Minimizing runs frmMain_Resize first; the password panel is still hidden then, so no
		/// hook is installed there, and LockKeyboard installs it afterwards.
		/// </summary>
		private void btnLockKeyboard_Click(object sender, System.EventArgs e)
		{
			this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
			this.ShowInTaskbar = false;
			bKeyboardIsLocked = true;
			LockKeyboard();
		}
		/// <summary>
		/// Minimized means tray only. If the password panel is showing, which is the locked view,
		/// minimizing also sets the flag again and re-installs the hook. Minimizing can come from
		/// the lock actions or from a cancelled close, so this keeps a hidden, locked window
		/// locked. Any other state puts the window back on the taskbar and hides the tray icon.
		/// </summary>
		private void frmMain_Resize(object sender, System.EventArgs e)
		{
			if (this.WindowState == System.Windows.Forms.FormWindowState.Minimized)
			{
				NotifyIcon.Visible = true;
				ShowInTaskbar = false;
				if (panInsertPassword.Visible)
				{
					bKeyboardIsLocked = true;
					UnhookWindowsHookEx(intLLKey);
					intLLKey = SetWindowsHookEx(WH_KEYBOARD_LL, objLowLevelKeyboardProc, (int) Marshal.GetHINSTANCE(Assembly.GetExecutingAssembly().GetModules()[0]), 0);
				}
			}
			else
			{
				ShowInTaskbar = true;
				NotifyIcon.Visible = false;
			}
		}
		/// <summary>
		/// Clicking the tray icon lifts the block and shows the window with the password box
		/// focused and selected. That focus also runs txtPassword_GotFocus, which unhooks again, so
		/// the user can type the password.
		/// </summary>
		private void NotifyIcon_Click(object sender, System.EventArgs e)
		{
			bKeyboardIsLocked = false;
			UnhookWindowsHookEx(intLLKey);
			this.Show();
			this.WindowState = System.Windows.Forms.FormWindowState.Normal;
			txtPassword.Focus();
			txtPassword.SelectAll();
		}
		private void mnuRestore_Click(object sender, System.EventArgs e)
		{
			NotifyIcon_Click(null, null);
		}
		/// <summary>
		/// Enter applies the typed text as the new password; Escape puts sPassword back into the
		/// box by setting the sender's text property late-bound.
		/// </summary>
		private void txtPass_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Enter)
			{
				btnApplyPassword_Click(null, null);
			}
			else if (e.KeyCode == System.Windows.Forms.Keys.Escape)
			{
				panMessages.Text = Microsoft.VisualBasic.DateAndTime.Now.ToShortTimeString() + " Old password restored";
				Microsoft.VisualBasic.CompilerServices.LateBinding.LateSet(sender, null, "text", new object[] {sPassword}, null);
			}
		}
		/// <summary>
		/// LoadPassword runs first so txtPass shows the stored password. The labels and the small
		/// logo are then reparented onto the pictures, so their transparent backgrounds show the
		/// image behind them; lblT3 sits inside lblT2 at a 2-pixel offset.
		/// </summary>
		private void frmMain_Load(object sender, System.EventArgs e)
		{
			LoadPassword();
			lblT2.Parent = picCat; lblT3.Parent = lblT2; lblT2.BackColor = Color.Transparent; lblT3.BackColor = Color.Transparent;
			picCatSmallLogo.Parent = picBackground;
			picCatSmallLogo.BackColor = Color.Transparent;
			// The tray icon reuses the form's icon.
			NotifyIcon.Icon = this.Icon;
			panMessages.Text = Microsoft.VisualBasic.DateAndTime.Now.ToShortTimeString() + " Welcome to AntiShaya";
		}
		/// <summary>
		/// Shared by the hook callback and the Unlock menu item. It unhooks and clears the lock
		/// flag, then restores a minimized window and shows the empty, focused password box. Losing
		/// that focus while panMain is hidden re-locks through txtPassword_LostFocus.
		/// </summary>
		private void HotKeyPressed()
		{
			UnlockKeyboard();
			bKeyboardIsLocked = false;
			if (this.WindowState == System.Windows.Forms.FormWindowState.Minimized)
			{
				this.WindowState = System.Windows.Forms.FormWindowState.Normal;
				ShowInTaskbar = true;
			}
			txtPassword.Text = "";
			panMain.Visible = false;
			panInsertPassword.Visible = true;
			txtPassword.Focus();
		}
		/// <summary>
		/// Only Enter is handled. A binary, case-sensitive match returns to the main panel and
		/// re-enables locking. A wrong password beeps and selects the text for retyping; the panel
		/// stays up, so leaving the box re-locks.
		/// </summary>
		private void txtPassword_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Enter)
			{
				if (Microsoft.VisualBasic.CompilerServices.StringType.StrCmp(txtPassword.Text, sPassword, false) == 0)
				{
					bKeyboardIsLocked = false;
					txtPassword.Text = "";
					panInsertPassword.Visible = false;
					panMain.Visible = true;
					btnLockKeyboard.Enabled = true;
					mnuLock.Enabled = true;
					mnuUnlock.Enabled = false;
					panMessages.Text = Microsoft.VisualBasic.DateAndTime.Now.ToShortTimeString() + " Keyboard is Unlocked";
				}
				else
				{
					Microsoft.VisualBasic.Interaction.Beep();
					txtPassword.SelectAll();
					panMessages.Text = Microsoft.VisualBasic.DateAndTime.Now.ToShortTimeString() + " Wrong Password !";
				}
			}
		}
		/// <summary>
		/// Applies txtPass only when its trimmed text is not empty and differs exactly from the
		/// current password. For example, with "changeme" stored, entering "changeme" or "   "
		/// changes nothing, while "Tiger1" is stored and saved.
		/// </summary>
		private void btnApplyPassword_Click(object sender, System.EventArgs e)
		{
			if (Microsoft.VisualBasic.CompilerServices.StringType.StrCmp(Microsoft.VisualBasic.Strings.Trim(txtPass.Text), "", false) != 0 && Microsoft.VisualBasic.CompilerServices.StringType.StrCmp(sPassword, txtPass.Text, false) != 0)
			{
				sPassword = txtPass.Text;
				SavePasswordToFile();
				panMessages.Text = Microsoft.VisualBasic.DateAndTime.Now.ToShortTimeString() + " Password changed";
			}
		}
		public void SavePasswordToFile()
		{
			if (Microsoft.VisualBasic.CompilerServices.StringType.StrCmp(Microsoft.VisualBasic.Strings.Trim(sPassword), "", false) == 0 | Microsoft.VisualBasic.CompilerServices.StringType.StrCmp(Microsoft.VisualBasic.Strings.Trim(txtPass.Text), "", false) == 0)
			{
				return;
			}

			int y, intOffset;
			StreamWriter swConfig = new StreamWriter(System.Windows.Forms.Application.StartupPath + "\\Config.axi");
			intOffset = Microsoft.VisualBasic.DateAndTime.Now.Second;
			swConfig.WriteLine(intOffset);
			for (y = 0; y <= (sPassword.Length - 1); y++)
			{
				swConfig.WriteLine(Microsoft.VisualBasic.Strings.Asc(sPassword[y]) + intOffset);
			}
			swConfig.Close();
		}
		/// <summary>
		/// While the password panel is showing, closing is cancelled and the window is minimized
		/// instead, which re-installs the hook through frmMain_Resize.
		/// </summary>
		private void frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (panInsertPassword.Visible)
			{
				e.Cancel = true;
				this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
			}
		}
		private void picCatSmallLogo_Click(object sender, System.EventArgs e)
		{
			OBJfrmAbout = new frmAbout();
			OBJfrmAbout.ShowDialog();
		}
		/// <summary>
		/// Leaving the password box while the main panel is hidden re-locks at once, so keys are
		/// only free while that box has focus.
		/// </summary>
		private void txtPassword_LostFocus(object sender, System.EventArgs e)
		{
			if (!panMain.Visible)
			{
				bKeyboardIsLocked = true;
				LockKeyboard();
			}
		}
		/// <summary>
		/// Unhooks so keystrokes can reach the password box; the hook callback would otherwise
		/// swallow the typing.
		/// </summary>
		private void txtPassword_GotFocus(object sender, System.EventArgs e)
		{
			bKeyboardIsLocked = false;
			UnhookWindowsHookEx(intLLKey);
		}
		private void mnuUnlock_Click(object sender, System.EventArgs e)
		{
			HotKeyPressed();
		}
		/// <summary>
		/// Removes the hook before ending the application.
		/// </summary>
		private void mnuExit_Click(object sender, System.EventArgs e)
		{
			UnlockKeyboard();
			Microsoft.VisualBasic.CompilerServices.ProjectData.EndApp();
		}
		/// <summary>
		/// The lock is installed before minimizing. Because the password panel is visible by then,
		/// the resulting resize replaces the hook once more.
		/// </summary>
		private void mnuLock_Click(object sender, System.EventArgs e)
		{
			bKeyboardIsLocked = true;
			LockKeyboard();
			this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
			ShowInTaskbar = false;
		}
		private void mnuChangeHotKey_Click(object sender, System.EventArgs e)
		{
			txtPass.Enabled = false;
			btnApplyPassword.Enabled = false;
			btnLockKeyboard.Enabled = false;
			this.Focus();
		}
		private void LoadPassword()
		{
			if (!File.Exists(System.Windows.Forms.Application.StartupPath + "\\Config.axi"))
			{
				return;
			}

			int intOffset;
			string strTmp;
			StreamReader srConfig = new StreamReader(System.Windows.Forms.Application.StartupPath + "\\Config.axi");
			intOffset = Microsoft.VisualBasic.CompilerServices.IntegerType.FromString(srConfig.ReadLine());
			strTmp = srConfig.ReadLine();
			sPassword = "";
			while (Microsoft.VisualBasic.CompilerServices.StringType.StrCmp(strTmp, "", false) != 0)
			{
				sPassword = sPassword + Microsoft.VisualBasic.CompilerServices.StringType.FromChar(System.Convert.ToChar(((int) Math.Round(Microsoft.VisualBasic.CompilerServices.DoubleType.FromString(strTmp) - intOffset))));
				strTmp = srConfig.ReadLine();
			}
			srConfig.Close();
			// The loaded password is shown in txtPass so the Escape restore and the apply
			// comparison start from it.
			txtPass.Text = sPassword;
		}
	}
}
