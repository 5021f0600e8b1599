/*
 * Shows a small fixed dialog with one text label and an OK button. InitializeComponent builds the
 * controls and assigns them through the wrapper properties. The btnOK setter hooks the button's
 * Click to btnOK_Click, which closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AntiShaya
{
	/// <summary>
	/// The About dialog: says what the program is.
	/// </summary>
	public class frmAbout: System.Windows.Forms.Form
	{
		#region Windows Form Designer generated code
		// <summary>
		// Required designer variable.
		// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label _lblAbout;
		internal virtual System.Windows.Forms.Label lblAbout
		{
			get
			{
				return this._lblAbout;
			}
			set
			{
				if (this._lblAbout != null)
				{
				}
				this._lblAbout = value;
				if (this._lblAbout != null)
				{
				}
			}
		}
		private System.Windows.Forms.Button _btnOK;
		/// <summary>
		/// Setting this property detaches btnOK_Click from the previous button and attaches it to
		/// the new one, so only the currently assigned button closes the form.
		/// </summary>
		internal virtual System.Windows.Forms.Button btnOK
		{
			get
			{
				return this._btnOK;
			}
			set
			{
				if (this._btnOK != null)
				{
					this._btnOK.Click -= new System.EventHandler(this.btnOK_Click);
				}
				this._btnOK = value;
				if (this._btnOK != null)
				{
					this._btnOK.Click += new System.EventHandler(this.btnOK_Click);
				}
			}
		}
		#endregion

		public frmAbout()
		{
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
					// Releases the components container only on an explicit dispose, not from the
					// finalizer path.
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
			this.lblAbout = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			//lblAbout
			//
			this.lblAbout.Location = new System.Drawing.Point(8, 8);
			this.lblAbout.Name = "lblAbout";
			this.lblAbout.Size = new System.Drawing.Size(184, 40);
			this.lblAbout.TabIndex = 0;
			this.lblAbout.Text = "Anti-Shaya\r\nA keyboard locker utility.";
			this.lblAbout.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			//btnOK
			//
			this.btnOK.Location = new System.Drawing.Point(68, 56);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(64, 24);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			//
			//frmAbout
			//
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(200, 88);
			this.Controls.Add(this.lblAbout);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAbout";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About Anti-Shaya";
			this.ResumeLayout(false);
		}
		#endregion
		/// <summary>
		/// Reached by clicking OK, and also by pressing Enter because AcceptButton points at this
		/// button.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
